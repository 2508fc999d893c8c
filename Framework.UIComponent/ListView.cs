/*
 * Extends the list view with owner drawing of its rows. When IsCustomBackground is on, each cell
 * is filled with one of two colours by row parity, its text is drawn with an ellipsis, and a
 * splitter line is optionally drawn on its right edge. Column headers keep the default drawing.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Framework.UIComponent
{
    /// <summary>
    /// The framework's list: with IsCustomBackground its rows alternate between the two custom
    /// background colours, and with ColumnSplitter a line divides the columns.
    /// </summary>
    public class ListView : System.Windows.Forms.ListView
    {
        private bool isCustomBackground = false;

        public bool ColumnSplitter { get; set; }
        public Color CustomBackgroundColor1 { get; set; }
        public Color CustomBackgroundColor2 { get; set; }

        public bool IsCustomBackground
        {
            get { return isCustomBackground; }
            set
            {
                isCustomBackground = value;
                // OwnerDraw switches the draw handlers below on and off together with the custom
                // background.
                OwnerDraw = value;
            }
        }

        protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
        {
            // Headers are left to the system's default drawing.
            e.DrawDefault = true;
            base.OnDrawColumnHeader(e);
        }

        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {
            // Every cell of a row shares that row's colour: rows 0, 2, 4 use
            // CustomBackgroundColor1, and rows 1, 3, 5 use CustomBackgroundColor2.
            Color back = (e.ItemIndex % 2 == 0) ? CustomBackgroundColor1 : CustomBackgroundColor2;
            using (SolidBrush brush = new SolidBrush(back))
            {
                e.Graphics.FillRectangle(brush, e.Bounds);
            }
            // Text that does not fit the cell is cut with an ellipsis.
            TextRenderer.DrawText(e.Graphics, e.SubItem.Text, Font, e.Bounds, ForeColor,
                                  TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            if (ColumnSplitter)
            {
                using (Pen pen = new Pen(SystemColors.ControlDark))
                {
                    // Drawn one pixel inside the cell's right edge so that it stays within the
                    // cell's bounds.
                    e.Graphics.DrawLine(pen, e.Bounds.Right - 1, e.Bounds.Top, e.Bounds.Right - 1, e.Bounds.Bottom);
                }
            }
            base.OnDrawSubItem(e);
        }
    }
}
