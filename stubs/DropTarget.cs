// Stand-in for the drag-drop helper that hands a window's drag feedback to the Windows shell's
// drag-image helper, which draws the drag image. There is no shell here: it takes the calls that
// the asset details panel makes and draws nothing.
namespace Minerex_MediaFrame_MAMUIPlugins_DragDropUtilities
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Drag feedback for one window, made with that window's handle.
    /// </summary>
    public class DropTarget
    {
        private IntPtr m_hwnd;

        public DropTarget(IntPtr hwnd)
        {
            m_hwnd = hwnd;
        }

        /// <summary>
        /// A drag entered the window at the given client point.
        /// </summary>
        public void DragEnter(Point clientPoint, DragDropEffects effect, IDataObject data)
        {
        }

        /// <summary>
        /// The drag moved to the given client point.
        /// </summary>
        public void DragOver(Point clientPoint, DragDropEffects effect)
        {
        }

        /// <summary>
        /// The data was dropped at the given client point.
        /// </summary>
        public void Drop(Point clientPoint, DragDropEffects effect, IDataObject data)
        {
        }

        /// <summary>
        /// The drag left the window without a drop.
        /// </summary>
        public void DragLeave()
        {
        }
    }
}
