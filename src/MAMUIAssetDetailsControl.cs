namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    using Minerex_MediaFrame_MAMUIPlugins_DragDropUtilities;

    using Minerex.MediaFrame.Asset;
    using Minerex.MediaFrame.Metadata;

    /// <summary>
    /// Provides helper methods and properties to improve the ease of creating managed UI controls.
    /// This is a UI <b>panel</b>... Any controls that are actually added to this control will be hosted
    /// within a managed windows forms user control. The set of controls added to this control determine
    /// <b>what</b> is displayed on the right portion of the control list.
    /// </summary>
    [Guid("1601A2E4-28B8-40da-B517-9E30B2B08BDA")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("MAMUIPlugins.MAMUIAssetDetailsControl")]
    public class MAMUIAssetDetailsControl : MAMUIManagedMenuControl, IMAMUIAssetDetailsControl
    {
        /// <summary>
        /// Listeners receive either a LogicalAsset or an AssetInfo, depending on what was dragged.
        /// </summary>
        public delegate void GotAssetDrop(object asset);
        /// <summary>
        /// The event is static, so every instance raises it to the same listeners. Subscribers stay
        /// referenced until they unsubscribe.
        /// </summary>
        public static event GotAssetDrop OnGotAssetDrop;

        public MAMUIAssetDetailsControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            // A new DropTarget is made each time the handle is created, so a recreated handle gets
            // its own helper. Until then m_dropHelper is null.
            this.m_dropHelper = new DropTarget(this.Handle);
        }

        public virtual void Initialize()
        {
        }

        public virtual void Unload()
        {
        }

        public virtual void Cleanup()
        {
        }

        #region Helper functions
        private Control m_ErrorPanel;
        /// <summary>
        /// The first call adds a centered Label docked to fill and brought to front, covering the
        /// other children. Later calls only replace its text.
        /// </summary>
        public void ShowErrorPanel(string errorString)
        {
            if (m_ErrorPanel == null)
            {
                m_ErrorPanel = new Label();
                this.Controls.Add(m_ErrorPanel);
                m_ErrorPanel.Dock = DockStyle.Fill;
                m_ErrorPanel.BringToFront();

                (m_ErrorPanel as Label).TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            }

            m_ErrorPanel.Text = errorString;
        }

        /// <summary>
        /// The label is removed and disposed only while it is still among this control's children.
        /// If it was removed elsewhere, the reference is kept.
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

        protected DropTarget m_dropHelper;

        /// <summary>
        /// A move is offered only for exactly one asset, as a one-element LogicalAsset[] or
        /// AssetInfo[]. Anything else, including empty or multi-item arrays, gets None.
        /// </summary>
        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            if ((drgevent.Data.GetDataPresent(typeof(LogicalAsset[])) && (drgevent.Data.GetData(typeof(LogicalAsset[])) as LogicalAsset[]).Length == 1) ||
                (drgevent.Data.GetDataPresent(typeof(AssetInfo[])) && (drgevent.Data.GetData(typeof(AssetInfo[])) as AssetInfo[]).Length == 1))
            {
                drgevent.Effect = DragDropEffects.Move;
            }
            else
            {
                drgevent.Effect = DragDropEffects.None;
            }

            this.m_dropHelper.DragEnter(
                this.PointToClient(new Point(drgevent.X, drgevent.Y)),
                drgevent.Effect,
                drgevent.Data);

            base.OnDragEnter(drgevent);
        }

        protected override void OnDragOver(DragEventArgs drgevent)
        {
            if ((drgevent.Data.GetDataPresent(typeof(LogicalAsset[])) && (drgevent.Data.GetData(typeof(LogicalAsset[])) as LogicalAsset[]).Length == 1) ||
                (drgevent.Data.GetDataPresent(typeof(AssetInfo[])) && (drgevent.Data.GetData(typeof(AssetInfo[])) as AssetInfo[]).Length == 1))
            {
                drgevent.Effect = DragDropEffects.Move;
            }
            else
            {
                drgevent.Effect = DragDropEffects.None;
            }

            // DragEventArgs X and Y are screen coordinates; the helper is given client
            // coordinates.
            Point clientDragPoint = this.PointToClient(new Point(drgevent.X, drgevent.Y));

            this.m_dropHelper.DragOver(
                clientDragPoint,
                drgevent.Effect);

            base.OnDragOver(drgevent);
        }

        /// <summary>
        /// Base runs first, so DragDrop handlers see the drop before the helper and OnGotAssetDrop.
        /// LogicalAsset[] wins if both formats are present. Only the first element is passed on.
        /// The length is not checked again here; it relies on DragEnter and DragOver allowing only
        /// single-element arrays.
        /// </summary>
        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            base.OnDragDrop(drgevent);

            Point clientDragPoint = this.PointToClient(new Point(drgevent.X, drgevent.Y));

            this.m_dropHelper.Drop(
                clientDragPoint,
                drgevent.Effect,
                drgevent.Data);

            if (drgevent.Data.GetDataPresent(typeof(LogicalAsset[])))
            {
                LogicalAsset[] dragSelection = drgevent.Data.GetData(typeof(LogicalAsset[])) as LogicalAsset[];

                if (OnGotAssetDrop != null)
                {
                    OnGotAssetDrop(dragSelection[0]);
                }
            }
            else if (drgevent.Data.GetDataPresent(typeof(AssetInfo[])))
            {
                AssetInfo[] dragSelection = drgevent.Data.GetData(typeof(AssetInfo[])) as AssetInfo[];

                if (OnGotAssetDrop != null)
                {
                    OnGotAssetDrop(dragSelection[0]);
                }
            }


        }

        /// <summary>
        /// Keeps the helper's enter and leave calls paired when the drag exits without a drop.
        /// </summary>
        protected override void OnDragLeave(EventArgs e)
        {
            this.m_dropHelper.DragLeave();

            base.OnDragLeave(e);
        }

        #endregion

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
            this.AllowDrop = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion
    }
}
