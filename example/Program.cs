/*
 * A Windows Forms host shows two panels beside a draggable asset list: a plain MAMUIControl and a
 * DetailsPlugin that remembers the last asset dropped on it. Each panel reports which menu groups
 * it offers. The host clears and refills its five top-level menus from those panels whenever one
 * raises OnMenuUpdate. Focus events from the panels set the active panel, which the status bar
 * shows and which the Window menu's error commands act on. Drops reach the host and every
 * initialized DetailsPlugin through the static OnGotAssetDrop event. Both subscriptions are
 * removed again in Cleanup and OnFormClosed.
 */
namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase.Example
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;

    using Minerex.MediaFrame.Asset;
    using Minerex.MediaFrame.Metadata;

    /// <summary>
    /// The one plug-in of the example: an asset details panel that remembers the last asset
    /// dropped on it and offers to unload it.
    /// </summary>
    public class DetailsPlugin : MAMUIAssetDetailsControl
    {
        /// <summary>
        /// Holds the last dropped asset, or null once unloaded. Null decides both the view text and
        /// whether the menu item is enabled.
        /// </summary>
        private object m_asset;
        private TextBox m_view = new TextBox();

        public DetailsPlugin()
        {
            m_view.ReadOnly = true;
            m_view.Width = 200;
            this.Controls.Add(m_view);
            // Sets the starting text. The host attaches its OnMenuUpdate handler only after this
            // constructor has run, so the host does not receive this first notification.
            Hold(null);
        }

        public override void Initialize()
        {
            // The drop event is static, so Hold receives drops made on any details control, not
            // only this one, until Cleanup detaches it.
            OnGotAssetDrop += Hold;
        }

        public override void Unload()
        {
            // Also the click action of the View menu item, so unloading from the menu goes through
            // Hold and refreshes the menus.
            Hold(null);
        }

        public override void Cleanup()
        {
            OnGotAssetDrop -= Hold;
        }

        public override MenuGroups GetAvailableMenuGroups()
        {
            // Only View is offered, so FillMenus asks this panel for items only while filling the
            // View menu.
            return MenuGroups.View;
        }

        /// <summary>
        /// Under View, an item that unloads the asset, enabled only while one is held.
        /// </summary>
        public override ToolStripItem[] GetMenuItems(MenuGroups menuGroups)
        {
            if (menuGroups != MenuGroups.View)
            {
                return base.GetMenuItems(menuGroups);
            }

            // A new item is built on every call, so Enabled reflects the current asset each time
            // the host refills its menus.
            ToolStripMenuItem unload = new ToolStripMenuItem("Unload asset", null, (sender, e) => Unload());
            unload.Enabled = m_asset != null;
            return new ToolStripItem[] { unload };
        }

        private void Hold(object asset)
        {
            m_asset = asset;
            // Uses the runtime type name. For example, dropping a LogicalAsset shows "Holds a
            // LogicalAsset".
            m_view.Text = asset == null ? "(no asset)" : "Holds a " + asset.GetType().Name;
            // Raises OnMenuUpdate, on which the host rebuilds its menus and picks up the new
            // Enabled state.
            NotifyMenuUpdate();
        }
    }

    /// <summary>
    /// Does the host's part: places the panels, fills its menus from them and listens to them.
    /// </summary>
    public class HostForm : Form
    {
        private Dictionary<MenuGroups, ToolStripMenuItem> m_menus = new Dictionary<MenuGroups, ToolStripMenuItem>();
        private ToolStripStatusLabel m_status = new ToolStripStatusLabel("Active: none");
        private ListView m_assets = new ListView();
        private MAMUIControl m_panelOne = new MAMUIControl();
        private DetailsPlugin m_panelTwo = new DetailsPlugin();
        /// <summary>
        /// The order of this array is the order in which each panel's items appear within a menu.
        /// </summary>
        private MAMUIManagedMenuControl[] m_panels;
        /// <summary>
        /// Null until a panel reports focus, and again after the active panel reports losing it.
        /// </summary>
        private MAMUIManagedMenuControl m_active;

        public HostForm()
        {
            this.Text = "Example host";
            this.Width = 640;
            this.Height = 400;
            m_panels = new MAMUIManagedMenuControl[] { m_panelOne, m_panelTwo };

            m_assets.View = View.List;
            m_assets.Dock = DockStyle.Left;
            // Each Tag is a separate instance, so GotAssetDrop can tell two assets of one type
            // apart by reference.
            m_assets.Items.Add(new ListViewItem("Logical asset A") { Tag = new LogicalAsset() });
            m_assets.Items.Add(new ListViewItem("Logical asset B") { Tag = new LogicalAsset() });
            m_assets.Items.Add(new ListViewItem("Asset info C") { Tag = new AssetInfo() });
            m_assets.Items.Add(new ListViewItem("Asset info D") { Tag = new AssetInfo() });
            m_assets.ItemDrag += StartDrag;

            // Gives panel one a child that can take focus and that the error label covers.
            TextBox hosted = new TextBox();
            hosted.Width = 200;
            m_panelOne.Controls.Add(hosted);
            m_panelOne.Dock = DockStyle.Fill;
            m_panelTwo.Dock = DockStyle.Right;
            m_panelTwo.Width = 250;

            MenuStrip menu = new MenuStrip();
            foreach (MenuGroups group in new[] { MenuGroups.File, MenuGroups.Edit, MenuGroups.View, MenuGroups.Tools, MenuGroups.Window })
            {
                m_menus[group] = new ToolStripMenuItem(group.ToString());
                menu.Items.Add(m_menus[group]);
            }
            StatusStrip status = new StatusStrip();
            status.Items.Add(m_status);

            // Docked controls are laid out from the last added back to the first. The menu, status
            // strip, list and right panel therefore take their edges before panel one fills what
            // remains.
            this.Controls.Add(m_panelOne);
            this.Controls.Add(m_panelTwo);
            this.Controls.Add(m_assets);
            this.Controls.Add(menu);
            this.Controls.Add(status);
            this.MainMenuStrip = menu;

            foreach (MAMUIManagedMenuControl panel in m_panels)
            {
                panel.OnMenuUpdate += sender => { Print("OnMenuUpdate", sender); FillMenus(); };
                // The cast gives null for a sender of any other type, which clears the active
                // panel.
                panel.OnControlIsActive += sender => { Print("OnControlIsActive", sender); SetActive(sender as MAMUIManagedMenuControl); };
                // Clears only when the panel that lost focus is the one recorded, so a late report
                // from another panel cannot erase a newer active panel.
                panel.OnControlIsInactive += sender => { Print("OnControlIsInactive", sender); if (m_active == sender) SetActive(null); };
                panel.OnControlActive += sender => Print("OnControlActive", sender);
            }
            // Static subscription, removed in OnFormClosed; otherwise the static event would keep
            // this form reachable.
            MAMUIAssetDetailsControl.OnGotAssetDrop += GotAssetDrop;

            // Panels are initialized after the host's handlers are attached, and the menus are
            // filled only once the panels are ready.
            m_panelOne.Initialize();
            m_panelTwo.Initialize();
            FillMenus();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            m_panelOne.Cleanup();
            m_panelTwo.Cleanup();
            MAMUIAssetDetailsControl.OnGotAssetDrop -= GotAssetDrop;
            base.OnFormClosed(e);
        }

        /// <summary>
        /// Asks each panel again for its groups and items; the Window menu keeps the host's own.
        /// </summary>
        private void FillMenus()
        {
            foreach (KeyValuePair<MenuGroups, ToolStripMenuItem> menu in m_menus)
            {
                // FillMenus runs on every OnMenuUpdate, so each menu is emptied first to avoid
                // duplicating items.
                menu.Value.DropDownItems.Clear();
                if (menu.Key == MenuGroups.Window)
                {
                    menu.Value.DropDownItems.Add("Show error", null, (sender, e) => ShowError());
                    menu.Value.DropDownItems.Add("Hide error", null, (sender, e) => HideError());
                }
                foreach (IMAMUIManagedMenuControl panel in m_panels)
                {
                    // MenuGroups is tested as flags. DetailsPlugin returns View, so only the View
                    // key gives a non-zero result for it.
                    if ((panel.GetAvailableMenuGroups() & menu.Key) != MenuGroups.None)
                    {
                        menu.Value.DropDownItems.AddRange(panel.GetMenuItems(menu.Key));
                    }
                }
            }
        }

        private void SetActive(MAMUIManagedMenuControl panel)
        {
            m_active = panel;
            m_status.Text = "Active: " + NameOf(panel);
        }

        private void ShowError()
        {
            // With no active panel, both checks fail on null and nothing is shown.
            if (m_active is IMAMUIControl)
            {
                ((IMAMUIControl)m_active).ShowErrorPanel("Error shown by the host");
            }
            else if (m_active is IMAMUIAssetDetailsControl)
            {
                ((IMAMUIAssetDetailsControl)m_active).ShowErrorPanel("Error shown by the host");
            }
        }

        private void HideError()
        {
            if (m_active is IMAMUIControl)
            {
                ((IMAMUIControl)m_active).HideErrorPanel();
            }
            else if (m_active is IMAMUIAssetDetailsControl)
            {
                ((IMAMUIAssetDetailsControl)m_active).HideErrorPanel();
            }
        }

        /// <summary>
        /// Drags the selection as the host's asset browser does: the logical assets and the asset
        /// infos each as an array, where some are selected.
        /// </summary>
        private void StartDrag(object sender, ItemDragEventArgs e)
        {
            // Collects the Tag objects of the selected list items.
            IEnumerable<object> selected = m_assets.SelectedItems.Cast<ListViewItem>().Select(item => item.Tag);
            LogicalAsset[] logicalAssets = selected.OfType<LogicalAsset>().ToArray();
            AssetInfo[] assetInfos = selected.OfType<AssetInfo>().ToArray();
            DataObject data = new DataObject();
            // A format is added only for a non-empty array. A selection without asset infos
            // therefore carries no AssetInfo[] entry.
            if (logicalAssets.Length > 0)
            {
                data.SetData(typeof(LogicalAsset[]), logicalAssets);
            }
            if (assetInfos.Length > 0)
            {
                data.SetData(typeof(AssetInfo[]), assetInfos);
            }
            // DoDragDrop does not return until the drag ends with a drop or is cancelled.
            m_assets.DoDragDrop(data, DragDropEffects.Move);
        }

        private void GotAssetDrop(object asset)
        {
            // Matches by reference. First throws InvalidOperationException if the dropped object
            // belongs to no item of this list.
            string name = m_assets.Items.Cast<ListViewItem>().First(item => item.Tag == asset).Text;
            Console.WriteLine("OnGotAssetDrop: " + name);
            m_status.Text = "Dropped: " + name;
        }

        private void Print(string name, object sender)
        {
            Console.WriteLine(name + ": " + NameOf(sender));
        }

        private string NameOf(object panel)
        {
            // Any non-null sender other than panel one is named "panel two".
            return panel == null ? "none" : panel == m_panelOne ? "panel one" : "panel two";
        }

        /// <summary>
        /// OLE drag-and-drop, which DoDragDrop uses, requires a single-threaded apartment.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new HostForm());
        }
    }
}
