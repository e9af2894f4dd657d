using System.Drawing;
using System.Windows.Forms;

namespace PribeTro
{
    /// <summary>
    /// With OwnerDraw set, draws the column headers in HeadColor (the default look when HeadColor
    /// is Color.Empty) and each sub-item's text in that sub-item's own ForeColor, which the plain
    /// list ignores while UseItemStyleForSubItems is set.
    /// </summary>
    public class ListViewColor : ListView
    {
        public Color HeadColor { get; set; }

        protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
        {
            if (HeadColor == Color.Empty)
                e.DrawDefault = true;
            else
            {
                using (SolidBrush brush = new SolidBrush(HeadColor))
                    e.Graphics.FillRectangle(brush, e.Bounds);
                e.DrawText();
            }
            base.OnDrawColumnHeader(e);
        }

        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {
            e.DrawBackground();
            e.DrawText(TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            base.OnDrawSubItem(e);
        }
    }
}
