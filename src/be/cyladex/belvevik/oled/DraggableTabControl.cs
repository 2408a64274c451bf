using System.Drawing;
using System.Windows.Forms;

namespace be.cyladex.belvevik.oled
{
    /// <summary>
    /// Tells that the tab page at oldIndex was moved to newIndex.
    /// </summary>
    public delegate void TabPageDragged(int oldIndex, int newIndex);

    /// <summary>
    /// A TabControl whose tabs are put in another order by dragging them with the mouse (with
    /// AllowDrop set). While a page is moved mDragging is set, so a SelectedIndexChanged handler
    /// can leave the move alone; each step of the move is told by tabPageDragged.
    /// </summary>
    public class DraggableTabControl : TabControl
    {
        public bool mDragging;

        public event TabPageDragged tabPageDragged;

        private TabPage mDragPage;
        private Point mDragStart;

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            mDragPage = e.Button == MouseButtons.Left ? GetPageAt(e.Location) : null;
            mDragStart = e.Location;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            mDragPage = null;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (mDragPage == null || !AllowDrop || e.Button != MouseButtons.Left)
            {
                return;
            }
            Size dragSize = SystemInformation.DragSize;
            if (System.Math.Abs(e.X - mDragStart.X) > dragSize.Width / 2 || System.Math.Abs(e.Y - mDragStart.Y) > dragSize.Height / 2)
            {
                TabPage page = mDragPage;
                mDragPage = null;
                DoDragDrop(page, DragDropEffects.Move);
            }
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);
            TabPage page = e.Data.GetData(typeof(TabPage)) as TabPage;
            if (page == null || !TabPages.Contains(page))
            {
                e.Effect = DragDropEffects.None;
                return;
            }
            e.Effect = DragDropEffects.Move;
            TabPage target = GetPageAt(PointToClient(new Point(e.X, e.Y)));
            if (target == null || target == page)
            {
                return;
            }
            int oldIndex = TabPages.IndexOf(page);
            int newIndex = TabPages.IndexOf(target);
            mDragging = true;
            try
            {
                TabPages.Remove(page);
                TabPages.Insert(newIndex, page);
                SelectedTab = page;
                if (tabPageDragged != null)
                {
                    tabPageDragged(oldIndex, newIndex);
                }
            }
            finally
            {
                mDragging = false;
            }
        }

        private TabPage GetPageAt(Point point)
        {
            for (int i = 0; i < TabCount; i++)
            {
                if (GetTabRect(i).Contains(point))
                {
                    return TabPages[i];
                }
            }
            return null;
        }
    }
}
