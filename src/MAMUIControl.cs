namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    /// <summary>
    /// Provides helper methods and properties to improve the ease of creating managed UI controls.
    /// This is a UI <b>panel</b>... Any controls that are actually added to this control will be hosted
    /// within a managed windows forms user control. The set of controls added to this control determine
    /// <b>what</b> is displayed on the right portion of the control list.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("B3DAF5CC-0647-4f9f-AE2B-1072FCAF1915")]
    [ComVisible(true)]
    [ProgId("MAMUIPlugins.MAMUIControl")]
    public class MAMUIControl : MAMUIManagedMenuControl, IMAMUIControl
    {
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

        public MAMUIControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        /// <summary>
        /// Hook called by the host when the panel is placed in service. The base does nothing.
        /// </summary>
        public virtual void Initialize()
        {
        }

        /// <summary>
        /// Hook called by the host when the panel is taken out of service. The base does nothing.
        /// </summary>
        public virtual void Cleanup()
        {
        }

        /// <summary>
        /// Protected, so subclasses can reach or replace the label. HideErrorPanel only removes and
        /// disposes it while it is still a child of this control.
        /// </summary>
        protected Control m_ErrorPanel;
        /// <summary>
        /// The first call adds a Label docked to fill and brought to front, covering the hosted UI.
        /// Later calls just replace the text. Unlike the asset details panel, the text keeps the
        /// Label's default alignment.
        /// </summary>
        public void ShowErrorPanel(string errorString)
        {
            if (m_ErrorPanel == null)
            {
                m_ErrorPanel = new Label();
                this.Controls.Add(m_ErrorPanel);
                m_ErrorPanel.Dock = DockStyle.Fill;
                m_ErrorPanel.BringToFront();
            }

            m_ErrorPanel.Text = errorString;
        }

        /// <summary>
        /// If the panel was already removed by other code, the reference is kept and nothing is
        /// removed.
        /// </summary>
        public void HideErrorPanel()
        {
            if (m_ErrorPanel == null)
            {
                return;
            }

            bool bFound = false;

            foreach (Control c in this.Controls)
            {
                if (c == m_ErrorPanel)
                {
                    bFound = true;
                    break;
                }
            }

            if (bFound)
            {
                this.Controls.Remove(m_ErrorPanel);
                m_ErrorPanel.Dispose();
                m_ErrorPanel = null;
            }

        }
    }
}
