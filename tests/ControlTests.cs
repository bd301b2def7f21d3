/*
 * Unit tests exercise the panel controls' error label, menu notifications, focus events, activity
 * throttling and drag-and-drop. Each test places the controls in a real shown Form and pumps
 * messages with Application.DoEvents, so handles, focus and painting actually happen. Tests run
 * one at a time, so the static drop listener and the message pumping of one test do not overlap
 * with another's.
 */
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    using Minerex.MediaFrame.Asset;
    using Minerex.MediaFrame.Metadata;

    using Xunit;

    /// <summary>
    /// Each test places the controls in a shown Form, as the host does, and talks to them through
    /// the interfaces in src/.
    /// </summary>
    public class ControlTests
    {
        /// <summary>
        /// Lets a test reach the error label.
        /// </summary>
        private class TestControl : MAMUIControl
        {
            /// <summary>
            /// Exposes the base class's protected error label field so tests can compare it by
            /// reference.
            /// </summary>
            public Control ErrorPanel
            {
                get { return m_ErrorPanel; }
            }
        }

        /// <summary>
        /// Lets a test reach the protected drag handlers.
        /// </summary>
        private class TestDetailsControl : MAMUIAssetDetailsControl
        {
            /// <summary>
            /// Runs one drag gesture: enter, over, then either drop or leave. It returns the effect
            /// left in the event arguments at the end.
            /// </summary>
            public DragDropEffects Drag(DataObject data, bool drop)
            {
                // The data arrives at point 0,0 with no key state, with every effect allowed and
                // None as the starting effect.
                DragEventArgs args = new DragEventArgs(data, 0, 0, 0, DragDropEffects.All, DragDropEffects.None);
                OnDragEnter(args);
                DragDropEffects entered = args.Effect;
                OnDragOver(args);
                // DragOver must keep the decision that DragEnter made for the same data.
                Assert.Equal(entered, args.Effect);
                if (drop)
                {
                    OnDragDrop(args);
                }
                else
                {
                    OnDragLeave(EventArgs.Empty);
                }
                return args.Effect;
            }
        }

        private static Form Show(params Control[] controls)
        {
            Form form = new Form();
            foreach (Control c in controls)
            {
                // Top docking stacks the controls so each one gets a visible area.
                c.Dock = DockStyle.Top;
                form.Controls.Add(c);
            }
            form.Show();
            // Processes the messages from showing the form, so the children are laid out before
            // the test uses them.
            Application.DoEvents();
            return form;
        }

        private static DataObject Data(LogicalAsset[] logicalAssets, AssetInfo[] assetInfos)
        {
            DataObject data = new DataObject();
            // A null array adds no format, so Data(null, null) carries nothing.
            if (logicalAssets != null)
            {
                data.SetData(typeof(LogicalAsset[]), logicalAssets);
            }
            if (assetInfos != null)
            {
                data.SetData(typeof(AssetInfo[]), assetInfos);
            }
            return data;
        }

        /// <summary>
        /// Shows, replaces, hides twice and shows again the error panel of a control that hosts a
        /// TextBox, and returns the label that covered it, disposed when hidden.
        /// </summary>
        private static Label ShowAndHideErrorPanel(Control control, Action<string> show, Action hide)
        {
            TextBox hosted = new TextBox();
            control.Controls.Add(hosted);
            using (Show(control))
            {
                // Hiding when nothing is shown leaves just the hosted TextBox.
                hide();
                Assert.Single(control.Controls);

                show("first");
                // A second show replaces the first label rather than adding another, so the count
                // stays at two and the text becomes "second".
                show("second");
                Label label = Assert.IsType<Label>(control.Controls[0]);
                Assert.Equal(2, control.Controls.Count);
                Assert.Equal("second", label.Text);
                Assert.Equal(DockStyle.Fill, label.Dock);

                hide();
                // The second hide must do nothing; the label is already disposed and removed.
                hide();
                Assert.Same(hosted, Assert.Single(control.Controls));
                Assert.True(label.IsDisposed);

                show("again");
                Assert.Equal(2, control.Controls.Count);
                // Returns the disposed label so callers can still check properties such as its
                // alignment.
                return label;
            }
        }

        [Fact]
        public void ErrorPanelCoversHostedUiUntilHidden()
        {
            IMAMUIControl host = new MAMUIControl();
            ShowAndHideErrorPanel((Control)host, host.ShowErrorPanel, host.HideErrorPanel);
        }

        [Fact]
        public void ErrorPanelRemovedByOtherCodeIsKeptAndNothingElseRemoved()
        {
            TestControl control = new TestControl();
            control.Controls.Add(new TextBox());
            control.ShowErrorPanel("error");
            Control label = control.ErrorPanel;
            control.Controls.Remove(label);

            control.HideErrorPanel();

            // Hiding keeps the field pointing at the removed label and must not remove the
            // remaining TextBox.
            Assert.Same(label, control.ErrorPanel);
            Assert.Single(control.Controls);
        }

        [Fact]
        public void AssetDetailsErrorPanelIsCentred()
        {
            IMAMUIAssetDetailsControl host = new MAMUIAssetDetailsControl();
            Label label = ShowAndHideErrorPanel((Control)host, host.ShowErrorPanel, host.HideErrorPanel);
            Assert.Equal(ContentAlignment.MiddleCenter, label.TextAlign);
        }

        [Fact]
        public void BaseMenusAreEmptyAndUpdateIsNotified()
        {
            IMAMUIManagedMenuControl host = new MAMUIControl();
            List<object> updates = new List<object>();
            host.OnMenuUpdate += updates.Add;

            Assert.Equal(MenuGroups.None, host.GetAvailableMenuGroups());
            Assert.Empty(host.GetMenuItems(MenuGroups.File | MenuGroups.Window));

            ((MAMUIControl)host).NotifyMenuUpdate();
            // The control itself is the sender of OnMenuUpdate, and the event is raised exactly
            // once.
            Assert.Equal(new object[] { host }, updates);
        }

        [Fact]
        public void FocusEnteringAndLeavingRaisesActiveAndInactive()
        {
            MAMUIControl first = new MAMUIControl();
            TextBox inFirst = new TextBox();
            first.Controls.Add(inFirst);
            MAMUIAssetDetailsControl second = new MAMUIAssetDetailsControl();
            List<string> events = new List<string>();
            first.OnControlIsActive += sender => events.Add("active");
            first.OnControlIsInactive += sender => events.Add("inactive");
            using (Form form = Show(first, second))
            {
                // Focusing the TextBox inside the first control counts as the first control
                // becoming active.
                form.ActiveControl = inFirst;
                Application.DoEvents();
                Assert.Equal(new[] { "active" }, events);

                // Moving focus to the second control makes the first report inactive.
                form.ActiveControl = second;
                Application.DoEvents();
                Assert.Equal(new[] { "active", "inactive" }, events);
            }
        }

        [Fact]
        public void ActivityIsRaisedAtOnceThenThrottled()
        {
            MAMUIControl control = new MAMUIControl();
            int count = 0;
            control.OnControlActive += sender => count++;
            using (Show(control))
            {
                // Twenty repaints, each one processed, produce a single OnControlActive: the first
                // is raised at once and the rest are held back.
                for (int i = 0; i < 20; i++)
                {
                    control.Invalidate();
                    control.Update();
                    Application.DoEvents();
                }
                Assert.Equal(1, count);
            }
        }

        [Fact]
        public void OneDraggedAssetIsDroppedAndOthersAreRefused()
        {
            TestDetailsControl control = new TestDetailsControl();
            List<object> drops = new List<object>();
            MAMUIAssetDetailsControl.GotAssetDrop listener = drops.Add;
            // The drop event is static, so the listener is removed in finally to keep it from
            // receiving drops in later tests.
            MAMUIAssetDetailsControl.OnGotAssetDrop += listener;
            try
            {
                using (Show(control))
                {
                    Assert.True(control.AllowDrop);
                    LogicalAsset logical = new LogicalAsset();
                    AssetInfo info = new AssetInfo();

                    // Two logical assets, or no asset at all, are refused with None, and nothing
                    // is reported.
                    Assert.Equal(DragDropEffects.None, control.Drag(Data(new[] { logical, logical }, null), false));
                    Assert.Equal(DragDropEffects.None, control.Drag(Data(null, null), false));
                    Assert.Empty(drops);

                    Assert.Equal(DragDropEffects.Move, control.Drag(Data(new[] { logical }, null), true));
                    Assert.Equal(DragDropEffects.Move, control.Drag(Data(null, new[] { info }), true));
                    // When both formats hold one asset, the logical asset is the one reported. The
                    // drops list therefore ends with logical, info, logical.
                    Assert.Equal(DragDropEffects.Move, control.Drag(Data(new[] { logical }, new[] { info }), true));
                    Assert.Equal(new object[] { logical, info, logical }, drops);
                }
            }
            finally
            {
                MAMUIAssetDetailsControl.OnGotAssetDrop -= listener;
            }
        }
    }
}
