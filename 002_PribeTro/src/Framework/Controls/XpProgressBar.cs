/*
 * Owner-drawn progress bar. It paints the background, then a gradient bar whose width is
 * Position's share of the range from PositionMin to PositionMax, then Text centred on top. Setting
 * Position or Text repaints at once. Double buffering and ResizeRedraw let the whole control be
 * redrawn on every change and resize without flicker.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Framework.Controls
{
    /// <summary>
    /// Progress bar: the background, the share of the width that Position takes between
    /// PositionMin and PositionMax as a gradient from ColorBarBorder to ColorBarCenter laid out by
    /// GradientMode, and Text centred in ColorText.
    /// </summary>
    public class XpProgressBar : Control
    {
        private int iPosition = 0;

        public XpProgressBar()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        public Color ColorBackGround { get; set; }
        public Color ColorBarBorder { get; set; }
        public Color ColorBarCenter { get; set; }
        public Color ColorText { get; set; }
        public GradientMode GradientMode { get; set; } = GradientMode.VerticalCenter;
        public int PositionMin { get; set; } = 0;
        public int PositionMax { get; set; } = 100;

        public int Position
        {
            get { return iPosition; }
            // Position is not clamped; the paint step handles values outside the range.
            set { iPosition = value; Invalidate(); }
        }

        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            // Without this call, new text would show only at the next repaint for another reason.
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle rc = ClientRectangle;
            using (SolidBrush brBack = new SolidBrush(ColorBackGround))
                g.FillRectangle(brBack, rc);

            int iWidth = 0;
            // An empty or inverted range draws no bar and avoids a division by zero.
            if (PositionMax > PositionMin)
                iWidth = (int)((long)rc.Width * (iPosition - PositionMin) / (PositionMax - PositionMin));
            // LinearGradientBrush throws on a zero-width or zero-height rectangle, so such a bar
            // is skipped.
            if (iWidth > 0 && rc.Height > 0)
            {
                Rectangle rcBar = new Rectangle(rc.X, rc.Y, iWidth, rc.Height);
                LinearGradientMode mode = LinearGradientMode.Horizontal;
                // Vertical and VerticalCenter use a vertical gradient and Diagonal a forward
                // diagonal; every other mode stays horizontal.
                if (GradientMode == GradientMode.Vertical || GradientMode == GradientMode.VerticalCenter)
                    mode = LinearGradientMode.Vertical;
                else if (GradientMode == GradientMode.Diagonal)
                    mode = LinearGradientMode.ForwardDiagonal;
                using (LinearGradientBrush brBar = new LinearGradientBrush(rcBar, ColorBarBorder, ColorBarCenter, mode))
                {
                    // The centre modes run from the border colour at both sides to the centre colour.
                    if (GradientMode == GradientMode.VerticalCenter || GradientMode == GradientMode.HorizontalCenter)
                        brBar.SetBlendTriangularShape(0.5f);
                    g.FillRectangle(brBar, rcBar);
                }
            }

            using (SolidBrush brText = new SolidBrush(ColorText))
            using (StringFormat sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                g.DrawString(Text, Font, brText, rc, sf);
        }
    }
}
