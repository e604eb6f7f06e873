/*
 * Paints a Label as a header strip with a vertical blue gradient, a gray outline, a white right
 * edge, vertically centred text and three white chevrons near the right end. All drawing is done
 * in OnPaint without calling the base, so handlers attached to Paint are not raised.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace Glass
{
    class dockLabel :Label
    {
        public bool _mouse_hover_x = false;
        public bool _mouse_hover_h = false;

        public dockLabel()
        {
            
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics gr = e.Graphics;

            Rectangle ClientRect = this.ClientRectangle;
            // The gradient runs top to bottom, and the fill stops 2 pixels short of the right edge
            // to leave room for the white columns.
            LinearGradientBrush brush = new LinearGradientBrush(ClientRect, Color.FromArgb(186, 205, 226), Color.FromArgb(232, 240, 255), LinearGradientMode.Vertical);
            gr.FillRectangle(brush, new Rectangle(ClientRect.Left, ClientRect.Top, ClientRect.Width-2, ClientRect.Height));
            brush.Dispose();
            // Columns Right-2 and Right-1 together form a 2-pixel white edge.
            gr.DrawLine(Pens.White, new Point(ClientRect.Right - 2, ClientRect.Top), new Point(ClientRect.Right - 2, ClientRect.Bottom));
            gr.DrawLine(Pens.White, new Point(ClientRect.Right - 1, ClientRect.Top), new Point(ClientRect.Right - 1, ClientRect.Bottom));
            // DrawRectangle covers one pixel past its width and height, so Width-3 and Height-1
            // keep the outline inside the gradient.
            Rectangle rect = new Rectangle(ClientRect.Left, ClientRect.Top, ClientRect.Width-3, ClientRect.Height-1);
            gr.DrawRectangle(Pens.Gray, rect);
            // The text top is (Height - text height)/2 + 2, so a height of 20 and text of 14 give
            // y = 5.
            using (SolidBrush fore = new SolidBrush(this.ForeColor))
                gr.DrawString(this.Text, this.Font, fore,
                    new PointF(2, (this.Height - gr.MeasureString(this.Text, this.Font).Height) / 2 + 2));
            // The three chevrons are spaced 4 pixels apart, starting 18 pixels left of the right
            // edge, one row below the middle.
            for (int i = 0; i < 3;i++)
            {
                // Each chevron is two 3-pixel diagonals from a shared left point, each doubled one
                // pixel right; with Right 100 and Height 20, i = 0 gives the point (82, 11) and
                // tips (85, 8) and (85, 14).
                gr.DrawLine(Pens.White, 
                    new Point(ClientRect.Right - 18 + 4*i, ClientRect.Top + ClientRect.Height / 2 + 1),
                    new Point(ClientRect.Right - 18+3 + 4 * i, ClientRect.Top + ClientRect.Height / 2 + 1-3));
                gr.DrawLine(Pens.White,
                    new Point(ClientRect.Right - 18+1 + 4 * i, ClientRect.Top + ClientRect.Height / 2 + 1),
                    new Point(ClientRect.Right - 18+3 + 4 * i, ClientRect.Top + ClientRect.Height / 2 + 1 - 3+1));
                gr.DrawLine(Pens.White,
                    new Point(ClientRect.Right - 18 + 4 * i, ClientRect.Top + ClientRect.Height / 2 + 1),
                    new Point(ClientRect.Right - 18+3 + 4 * i, ClientRect.Top + ClientRect.Height / 2 + 1 + 3));
                gr.DrawLine(Pens.White,
                    new Point(ClientRect.Right - 18+1 + 4 * i, ClientRect.Top + ClientRect.Height / 2 + 1),
                    new Point(ClientRect.Right - 18 + 3 + 4 * i, ClientRect.Top + ClientRect.Height / 2 + 1 + 3-1));
            }
            
        }
    }
}
