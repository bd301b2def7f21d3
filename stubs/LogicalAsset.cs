// Stand-in for the host's LogicalAsset: the host program is not rebuilt here, and src/ calls no
// member of it. It only gives the asset details panel's drag data a type.
namespace Minerex.MediaFrame.Asset
{
    /// <summary>
    /// A logical asset of the host, as dragged from its asset browser.
    /// </summary>
    public class LogicalAsset
    {
    }
}
