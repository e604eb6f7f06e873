/*
 * Paints a label with a vertical white to blue-grey gradient, an optional image and vertically
 * centred text. It then draws a white double chevron at the right edge, pointing up when
 * _arrow_dir is true and down otherwise, unless space is short.
 */
using System.Drawing;
using System.Windows.Forms;


namespace Glass
{
	public class menLabel : System.Windows.Forms.Label
	{

		/// <summary>
		/// Sets the chevron direction; true, the constructor default, draws upward points.
		/// </summary>
		public bool _arrow_dir;
		public menLabel()
		{
			_arrow_dir=true;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			int  width=0;
			Graphics gra=e.Graphics;

			Rectangle rect=this.ClientRectangle;
			System.Drawing.Drawing2D.LinearGradientBrush brush
				=new System.Drawing.Drawing2D.LinearGradientBrush(rect,
				Color.White,Color.FromArgb(199,206,222),
				System.Drawing.Drawing2D.LinearGradientMode.Vertical);

			gra.FillRectangle(brush,rect);
			brush.Dispose();

			if(Image!=null)
			{
				gra.DrawImage(Image,new Point(2,(Height-Image.Height)/2-2));
				width+=2+Image.Width;
			}
			using(SolidBrush fore=new SolidBrush(ForeColor))
				gra.DrawString(Text,Font,fore,new PointF(Image==null?0:Image.Width+10,(Height-gra.MeasureString(Text,Font).Height)/2));
			// With an image, width ends at the text's right edge, because 2 + image width + 8
			// matches the Image.Width + 10 text offset.
			width+=(int)(8+gra.MeasureString(Text,Font).Width);



			Pen p=Pens.White;
			// Keeps 10 pixels free for the chevron; if the content plus that would pass the right
			// edge, no arrow is drawn.
			if(width+10>this.ClientRectangle.Width)
				return;
			// The chevrons fill an 8-pixel-high block starting at (Height - 8) / 2, so shorter
			// controls skip them; for Height 20 they span rows 6 to 13.
			if(this.ClientRectangle.Height<8)
				return;
			if(_arrow_dir)
			{
				// Draws two chevrons 4 pixels apart with the apex on top at Right - 7. Each arm is
				// drawn twice, one pixel lower and shorter, to thicken it.
				for(int i=0;i<2;i++)
				{
					gra.DrawLine(p,new PointF(this.ClientRectangle.Right-7,this.ClientRectangle.Top+(this.ClientRectangle.Height-8)/2+i*4)
						,new PointF(this.ClientRectangle.Right-10,this.ClientRectangle.Top+(this.ClientRectangle.Height-8)/2+3+i*4));
					gra.DrawLine(p,new PointF(this.ClientRectangle.Right-7,this.ClientRectangle.Top+(this.ClientRectangle.Height-8)/2+1+i*4)
						,new PointF(this.ClientRectangle.Right-9,this.ClientRectangle.Top+(this.ClientRectangle.Height-8)/2+3+i*4));
					gra.DrawLine(p,new PointF(this.ClientRectangle.Right-7,this.ClientRectangle.Top+(this.ClientRectangle.Height-8)/2+i*4)
						,new PointF(this.ClientRectangle.Right-4,this.ClientRectangle.Top+(this.ClientRectangle.Height-8)/2+3+i*4));
					gra.DrawLine(p,new PointF(this.ClientRectangle.Right-7,this.ClientRectangle.Top+(this.ClientRectangle.Height-8)/2+1+i*4)
						,new PointF(this.ClientRectangle.Right-5,this.ClientRectangle.Top+(this.ClientRectangle.Height-8)/2+3+i*4));
				}
			}
			else
				for(int i=0;i<2;i++)
				{
					// Mirrored form: the arms start on the upper row and meet at Right - 7 lower
					// down, giving downward points.
					gra.DrawLine(p,new PointF(this.ClientRectangle.Right-10,this.ClientRectangle.Top+(this.ClientRectangle.Height-8)/2+i*4)
						,new PointF(this.ClientRectangle.Right-7,this.ClientRectangle.Top+(this.ClientRectangle.Height-8)/2+3+i*4));
					gra.DrawLine(p,new PointF(this.ClientRectangle.Right-9,this.ClientRectangle.Top+(this.ClientRectangle.Height-8)/2+i*4)
						,new PointF(this.ClientRectangle.Right-7,this.ClientRectangle.Top+(this.ClientRectangle.Height-8)/2+2+i*4));
					gra.DrawLine(p,new PointF(this.ClientRectangle.Right-4,this.ClientRectangle.Top+(this.ClientRectangle.Height-8)/2+i*4)
						,new PointF(this.ClientRectangle.Right-7,this.ClientRectangle.Top+(this.ClientRectangle.Height-8)/2+3+i*4));
					gra.DrawLine(p,new PointF(this.ClientRectangle.Right-5,this.ClientRectangle.Top+(this.ClientRectangle.Height-8)/2+i*4)
						,new PointF(this.ClientRectangle.Right-7,this.ClientRectangle.Top+(this.ClientRectangle.Height-8)/2+2+i*4));
				}

		}



	}
}
