namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    /// <summary>
    /// Managed menu control that also provides events to signal when it or its children
    /// are gotten moved into or out of focuse.
    /// </summary>
    [Guid("1F6EAAC7-58B0-47db-B04F-F0CB2B100293")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("MAMUIPlugins.MAMUIManagedMenuControl")]
    public class MAMUIManagedMenuControl : System.Windows.Forms.UserControl, IMAMUIManagedMenuControl
    {
        public event ControlIsActive OnControlIsActive;
        public event ControlIsInactive OnControlIsInactive;
        public event MenuUpdate OnMenuUpdate;
        public event ControlActive OnControlActive;

        /// <summary>
        /// Used to keep track of when we're willing to send out activity events. Without this throttling, the
        /// ContainerControl would do all sorts of stuff that could eventually lock the application up.
        /// </summary>
        private DateTime m_lastActivityUpdate = DateTime.MinValue;

        public MAMUIManagedMenuControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        /// <summary>
        /// Raised before base.OnEnter, so listeners of OnControlIsActive run before any handlers of
        /// the standard Enter event.
        /// </summary>
        protected override void OnEnter(EventArgs e)
        {
            if (OnControlIsActive != null)
            {
                OnControlIsActive(this);
            }

            base.OnEnter(e);
        }

        /// <summary>
        /// Raised before base.OnLeave, so OnControlIsInactive listeners run before handlers of the
        /// standard Leave event.
        /// </summary>
        protected override void OnLeave(EventArgs e)
        {
            if (OnControlIsInactive != null)
            {
                OnControlIsInactive(this);
            }

            base.OnLeave(e);
        }

        /// <summary>
        /// Subclasses call this after changing what GetMenuItems would return, so listeners can
        /// fetch the items again.
        /// </summary>
        public virtual void NotifyMenuUpdate()
        {
            if (OnMenuUpdate != null)
            {
                OnMenuUpdate(this);
            }
        }

        /// <summary>
        /// By default the control contributes to no menu groups. Overrides should report the groups
        /// that GetMenuItems fills.
        /// </summary>
        public virtual MenuGroups GetAvailableMenuGroups()
        {
            return MenuGroups.None;
        }

        /// <summary>
        /// The default returns an empty array rather than null, so callers can enumerate the result
        /// without a null check.
        /// </summary>
        public virtual ToolStripItem[] GetMenuItems(MenuGroups menuGroups)
        {
            return new ToolStripItem[0];
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);

            // This runs for every window message, so OnControlActive is raised at most once every
            // 5 seconds. The first message after a handler is attached fires at once, because the
            // timestamp starts at DateTime.MinValue. The timestamp only advances while a handler
            // is attached.
            if (OnControlActive != null && DateTime.Now - m_lastActivityUpdate > TimeSpan.FromSeconds(5))
            {
                m_lastActivityUpdate = DateTime.Now;
                OnControlActive(this);
            }
        }

        #region Component Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
                components.Dispose();
            base.Dispose( disposing );
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion
    }
}
