// Stand-in for the host's AssetInfo: the host program is not rebuilt here, and src/ calls no
// member of it. It only gives the asset details panel's drag data a type.
namespace Minerex.MediaFrame.Metadata
{
    /// <summary>
    /// The metadata of one asset of the host, as dragged from its asset browser.
    /// </summary>
    public class AssetInfo
    {
    }
}
