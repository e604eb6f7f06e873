/*
 * A collapsible docked panel: a header label sits over a menu inside a split container. Clicking
 * the label hides the container, and the control then paints a narrow vertical tab showing the
 * label text. Clicking inside that tab brings the container back. Each change raises OnDockSize
 * with the width the host should give the control: 23 when collapsed, _preWdith when restored.
 * _show holds the state; OnPaint sets _btnSize and the click handler reads it for hit-testing.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
namespace Glass
{
    public partial class FDockCtrl : UserControl
    {
       public bool _show = true;
       Point _btnSize = new Point();
       public int _preWdith;
       public delegate void DockSizeChanged(object sender, SizeEventArgs e);
       public  event DockSizeChanged OnDockSize;
        public FDockCtrl()
        {
            InitializeComponent();
            // Taken once, at the designer width of 185, so restoring asks for this width unless a
            // caller changes the field.
            _preWdith = splitContainer1.Width;
        }
        public void InitTree()
        {
            menuCtrl1.InitTree();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            if (!_show) {
                using (SolidBrush back = new SolidBrush(Color.FromArgb(233,236,250)))
                    g.FillRectangle(back,  this.ClientRectangle);
                int h = (int)g.MeasureString("交易", this.Font).Height;
                // Tab height is one line's height times the label's character count, e.g. 4
                // characters at 12 pixels give 48.
                h*=dockLabel1.Text.Length ;
               System.Drawing.Rectangle   rc1 = new Rectangle(1, 1,21, h);
                _btnSize.X = 21;
                // The rectangle starts at y=1, so the extra pixel covers its bottom edge.
                _btnSize.Y = h + 1;
                LinearGradientBrush lsb1 = new LinearGradientBrush(rc1, Color.FromArgb(207,207,207), Color.FromArgb(242, 242, 242), LinearGradientMode.Horizontal);
                g.FillRectangle(lsb1, rc1);
                g.DrawRectangle(Pens.Gray, rc1);
                StringFormat sf = new StringFormat();
                sf.FormatFlags = StringFormatFlags.DirectionVertical;
                using (SolidBrush fore = new SolidBrush(this.ForeColor))
                    g.DrawString(dockLabel1.Text, this.Font, fore, new Point(2, 2), sf);
                lsb1.Dispose();
                sf.Dispose();
                
            }
            base.OnPaint(e);
        }

        private void dockLabel1_MouseClick(object sender, MouseEventArgs e)
        {
            HideCtrl();
        }

        private void FDockCtrl_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.X <= _btnSize.X && e.Y <= _btnSize.Y)
            {
                ShowCtrl();
            }
        }
        void ShowCtrl() {
            if (!_show)
            {
                splitContainer1.Visible = true;
                SizeEventArgs evt = new SizeEventArgs(_preWdith, this.Height);
                OnDockSize(this, evt);
                _show = true;
               
            }
        }
      public  void HideCtrl() { 
            if(_show){
            splitContainer1.Visible = false;
            _show = false;
            // Repaint so the vertical tab appears in place of the hidden container.
            this.Invalidate(this.ClientRectangle, false);
            SizeEventArgs evt = new SizeEventArgs(23, this.Height);
            OnDockSize(this, evt);
            }
        }

        public MenuCtrl getMenuCtrl()
        {
            return menuCtrl1;
        }

        public SplitContainer getSplitCtr()
        {
            return splitContainer1;
        }
        

    }
}
