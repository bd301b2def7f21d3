namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase
{
    using System;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    /// <summary>
    /// Defines the interface that a managed control must provide to be used by the media framework mui system.
    /// </summary>
    [Guid("53530E72-FD38-4bb3-8971-217902721E87")]
    [InterfaceType( ComInterfaceType.InterfaceIsDual )]
    [ComVisible(true)]
    public interface IMAMUIControl
    {
        /// <summary>
        /// Notifies the control that it is to be placed in service.
        /// </summary>
        void Initialize();
        
        /// <summary>
        /// Notifies the control that it is to be taken out of service.
        /// </summary>
        void Cleanup();

        #region Helper functions
        /// <summary>
        /// Shows an "error panel" that can be used to cover hosted ui.
        /// </summary>
        void ShowErrorPanel(string errorString);

        /// <summary>
        /// Hides an error panel that was previously set.
        /// </summary>
        void HideErrorPanel();
        #endregion
    }
}
