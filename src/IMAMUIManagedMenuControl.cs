namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase
{
    using System;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    /// <summary>
    /// Defines the event signature to use to indicate that a control should respect the active state of the MUI
    /// </summary>
    public delegate void ControlIsActive(object sender);
    /// <summary>
    /// Defines the event signature to use to indicate that a control should respect the inactive state of the MUI
    /// </summary>
    public delegate void ControlIsInactive(object sender);
    /// <summary>
    /// Defines the event signature to use to indicate that a control's menus are/have been changed.
    /// </summary>
    public delegate void MenuUpdate(object sender);
    /// <summary>
    /// Defines the event signature to use to indicate that a control should respect the activity state of the MUI
    /// </summary>
    public delegate void ControlActive(object sender);

    /// <summary>
    /// Provides access to the menu related information for a given managed control.
    /// </summary>
    [InterfaceType( ComInterfaceType.InterfaceIsDual )]
    [ComVisible(true)]
    [Guid("BC80F85D-BCCD-49ff-83C8-1262592BD346")]
    public interface IMAMUIManagedMenuControl
    {
        /// <summary>
        /// Provides info about the menu groups that the MUI can contributed to.
        /// </summary>
        MenuGroups GetAvailableMenuGroups();

        /// <summary>
        /// Gives the set of menus provided by the MUI.
        /// </summary>
        ToolStripItem[] GetMenuItems(MenuGroups menuGroups);

        /// <summary>
        /// Event raised when the control is deemed active.
        /// </summary>
        event ControlIsActive OnControlIsActive;
        /// <summary>
        /// Event raised when the control is deemed inactive.
        /// </summary>
        event ControlIsInactive OnControlIsInactive;

        /// <summary>
        /// Event raised when the control has updated its menus.
        /// </summary>
        event MenuUpdate OnMenuUpdate;
        
        /// <summary>
        /// Event raised when the control is deamed active.
        /// </summary>
        event ControlActive OnControlActive;
    }

    /// <summary>
    /// Provides menu group information that can be used to control ordering of MUIs within the UI.
    /// </summary>
    [Flags]
    public enum MenuGroups
    {
        /// <summary>
        /// Each group is a distinct bit, so groups combine with |; for example File | View = 1 | 4
        /// = 5. None is 0, so HasFlag(MenuGroups.None) is always true and cannot test for an empty
        /// set. Compare with None directly instead.
        /// </summary>
        None = 0,
        File = 1 << 0,
        Edit = 1 << 1,
        View = 1 << 2,
        Tools = 1 << 3,
        /// <summary>
        /// Window = 16 is the highest bit in use. A new group would take 1 &lt;&lt; 5 = 32.
        /// </summary>
        Window = 1 << 4
    }
}
