namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase
{
    using System;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    /// <summary>
    /// Defines the interface that a managed control must provide to be used by the media framework mui system.
    /// </summary>
    [Guid("179771C8-DF78-42cd-8CB5-155F3D3CDEC1")]
    [InterfaceType( ComInterfaceType.InterfaceIsDual )]
    [ComVisible(true)]
    public interface IMAMUIAssetDetailsControl
    {
        #region Base control interface definition
        /// <summary>
        /// Notifies the control that it is to be placed in service.
        /// </summary>
        void Initialize();

        /// <summary>
        /// Prompts the control to unload resources associated with a given asset.
        /// </summary>
        void Unload();

        /// <summary>
        /// Notifies the control that it is to be taken out of service.
        /// </summary>
        void Cleanup();
        #endregion

        #region Optional helper functions
        /// <summary>
        /// Shows an "error panel" that can be used to cover hosted ui.
        /// </summary>
        void ShowErrorPanel( string errorString );

        /// <summary>
        /// Hides an error panel that was previously set.
        /// </summary>
        void HideErrorPanel();
        #endregion
    }
}
