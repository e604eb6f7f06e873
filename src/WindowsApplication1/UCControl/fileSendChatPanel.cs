/*
 * A WinForms chat bubble for one message, used here for files as well as for text or picture
 * messages. The constructors store the sender's icon and name, a thumbnail and the message text.
 * The first constructor also picks a per-line character count and a line height from the detected
 * language of the text. Init then sizes the control with getSize and, for MsgType.msg, fills
 * panel2 with either a picture or one or two read-only text boxes, one for each part of the text
 * split on SplitHandler.splitchar. The file-path constructor skips Init and keeps the designer's
 * file layout, where a link opens Explorer on the file. The status methods update label2,
 * pictureBox2 and probar; all of them except setsendpicok post their change to the UI thread.
 */
namespace WindowsApplication1.UCControl
{
    using Glass;
    using IMComm.LanguageAction;
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;

    public class fileSendChatPanel : UserControl
    {
        private IContainer components;
        private Panel panel2;
        private PictureBox picICO;
        private Label lblname;
        private LinkLabel linkopenfile;
        private PictureBox pictureBox1;
        private PictureBox pictureBox2;
        private ProgressBar probar;
        private Label lblfilename;
        private Label label2;
        private Panel panel1;
        private LinkLabel linkLabel1;
        private ProgressBar progressBar1;
        private Panel panel3;
        private LinkLabel linkLabel3;
        /// <summary>
        /// Reseave gets a blue bubble with its tail on the left, and every other value gets a white
        /// one with its tail on the right; only MsgType.msg makes Init add content to panel2.
        /// </summary>
        private MsgType msgtype;
        /// <summary>
        /// A thumbnail bounded to 100x100, made in the first two constructors. When it is non-null
        /// it sets the width in Init and overrides the results of InitHeight and InitWidth.
        /// </summary>
        private Image imgContext;
        /// <summary>
        /// Message text that may hold two parts joined by SplitHandler.splitchar. Part [0] and part
        /// [1] are measured and laid out separately.
        /// </summary>
        private string msgContext;
        /// <summary>
        /// Width bound passed to TextRenderer.MeasureText, so text wraps at this many pixels; the
        /// file-path constructor fixes it at 188.
        /// </summary>
        private int ucwidth;

        /// <summary>
        /// Raised with Uid when the picture added by Init is clicked.
        /// </summary>
        public event UCShowPic OnShowPic;

        /// <summary>
        /// The order matters here: msgContext and the language-based _perlinechar and _lineheight
        /// are set first, and ucwidth and tmpFont must be set before Init, which measures
        /// non-Chinese text with tmpFont.
        /// </summary>
        public fileSendChatPanel(int width, MsgType _msgtype, Image imgIco, string name, Image _imgContext, string context, Font F)
        {
            this.InitializeComponent();
            base.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            this.msgtype = _msgtype;
            this.ico = imgIco;
            this.imgContext = ImgThumbnail.GetThumbnail(_imgContext, 100, 100);
            this.username = name;
            this.msgContext = context ?? "";
            try
            {
                try
                {
                    // A numeric part [1] gives 45 characters per line. With no second part, index
                    // [1] throws, the inner catch swallows it and the default of 70 stays.
                    if (IsNumeric.IsNumber(this.msgContext.Split(new string[] { SplitHandler.splitchar }, StringSplitOptions.None)[1]))
                    {
                        this._perlinechar = 45;
                    }
                }
                catch (Exception)
                {
                }
                // These checks run in order and a later match overwrites an earlier one: Chinese
                // gives 30 per line, Korean 40 with line height 13, and Uyghur 61 with line height
                // 13.
                if (LanguageChange2.getLanguageFromText(this.msgContext.Split(new string[] { SplitHandler.splitchar }, StringSplitOptions.None)[0], LangeuageEnum2.Chinese) == LangeuageEnum2.Chinese)
                {
                    this._perlinechar = 30;
                }
                if (LanguageChange2.getLanguageFromText(this.msgContext.Split(new string[] { SplitHandler.splitchar }, StringSplitOptions.None)[0], LangeuageEnum2.Chinese) == LangeuageEnum2.Korean)
                {
                    this._perlinechar = 40;
                    this._lineheight = 13;
                }
                if (LanguageChange2.getLanguageFromText(this.msgContext.Split(new string[] { SplitHandler.splitchar }, StringSplitOptions.None)[0], LangeuageEnum2.Chinese) == LangeuageEnum2.Uyghur)
                {
                    this._perlinechar = 61;
                    this._lineheight = 13;
                }
            }
            catch (Exception)
            {
                // A null context is kept as an empty one, so Split does not throw here.
                if (IsNumeric.IsNumber(this.msgContext.Split(new string[] { SplitHandler.splitchar }, StringSplitOptions.None)[0]))
                {
                    this._perlinechar = 45;
                }
                if (LanguageChange2.getLanguageFromText(this.msgContext.Split(new string[] { SplitHandler.splitchar }, StringSplitOptions.None)[0], LangeuageEnum2.Chinese) == LangeuageEnum2.Chinese)
                {
                    this._perlinechar = 30;
                }
                if (LanguageChange2.getLanguageFromText(this.msgContext.Split(new string[] { SplitHandler.splitchar }, StringSplitOptions.None)[0], LangeuageEnum2.Chinese) == LangeuageEnum2.Korean)
                {
                    this._perlinechar = 40;
                    this._lineheight = 13;
                }
                if (LanguageChange2.getLanguageFromText(this.msgContext.Split(new string[] { SplitHandler.splitchar }, StringSplitOptions.None)[0], LangeuageEnum2.Chinese) == LangeuageEnum2.Uyghur)
                {
                    this._perlinechar = 61;
                    this._lineheight = 13;
                }
            }
            this.ucwidth = width;
            this.tmpFont = F;
            this.Init();
            this.lblname.Text = this.username;
        }

        /// <summary>
        /// No language tuning or font here, so _perlinechar and _lineheight keep their defaults of
        /// 70 and 23, and tmpFont is left unset for Init's measuring.
        /// </summary>
        public fileSendChatPanel(int width, MsgType _msgtype, Image imgIco, string name, Image _imgContext, string context)
        {
            this.InitializeComponent();
            base.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            this.msgtype = _msgtype;
            this.ico = imgIco;
            this.imgContext = ImgThumbnail.GetThumbnail(_imgContext, 100, 100);
            this.username = name;
            this.msgContext = context;
            this.ucwidth = width;
            this.Init();
            this.lblname.Text = this.username;
        }

        /// <summary>
        /// File-mode constructor. It does not call Init, so the control keeps its designer size and
        /// layout: the file icon in panel1, and the name and status text in panel3. filePath is
        /// kept for the open-file link.
        /// </summary>
        public fileSendChatPanel(string tmpfilepath, MsgType _msgtype, Image imgIco, string name)
        {
            this.InitializeComponent();
            base.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            this.msgtype = _msgtype;
            this.ico = imgIco;
            this.picICO.Image = imgIco;
            this.username = name;
            this.ucwidth = 188;
            this.lblname.Text = this.username;
            this.filePath = tmpfilepath;
            try
            {
                // If GetFileName throws, lblfilename keeps its designer text.
                this.lblfilename.Text = System.IO.Path.GetFileName(tmpfilepath);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Draws the rounded bubble and its tail. With left 4 and top 2, the body is at (4, 1)
        /// sized Width-8 by Height-2, and 1 px strips at x 6 fill the top and bottom rows.
        /// Coordinates come from this control's size even when drawing on panel2 or panel3.
        /// </summary>
        private void DrawBackColor(Graphics g)
        {
            int left = 4;
            int top = 2;
            Brush brush = new SolidBrush(Color.FromArgb(0, 155, 219));
            Point[] points = new Point[3];
            // With top 2, the left tail is the triangle (0,4), (4,3), (4,5).
            if (this.msgtype == MsgType.Reseave)
            {
                points[0] = new Point(0, top * 2);
                points[1] = new Point(left, (int) (top * 1.5));
                points[2] = new Point(left, (int) (top * 2.5));
            }
            else
            {
                // The blue brush is disposed before it is replaced, so only the white one is left
                // to dispose at the end.
                brush.Dispose();
                brush = new SolidBrush(Color.White);
                // For a width of 266, the right tail is (262,2), (262,8), (266,4).
                points[0] = new Point(this.Width - left, top);
                points[1] = new Point(this.Width - left, top * 4);
                points[2] = new Point(this.Width, top * 2);
            }
            g.FillRectangle(brush, left, (int) (top * 0.5), this.Width - (left * 2), this.Height - top);
            g.FillRectangle(brush, (int) (left * 1.5), 0, this.Width - (left * 3), (int) (top * 0.5));
            g.FillRectangle(brush, (int) (left * 1.5), this.Height - ((int) (top * 0.5)), this.Width - (left * 3), (int) (top * 0.5));
            g.FillPolygon(brush, points);
            brush.Dispose();
        }

        /// <summary>
        /// Builds a borderless, read-only, multiline TextBox sized to the measured text, wrapped at
        /// ucwidth and unbounded in height. Chinese text uses a 14-point font, Uyghur is shown
        /// right-to-left, and anything else uses tmpFont.
        /// </summary>
        private TextBox gerReturn(string msgcontext)
        {
            TextBox tb = new TextBox();
            tb.AutoSize = false;
            tb.WordWrap = true;
            tb.Multiline = true;
            tb.BorderStyle = BorderStyle.None;
            tb.ReadOnly = true;
            // The same blue as the Reseave bubble, so the box blends into it.
            tb.BackColor = this.sendColor;
            using (Graphics g = tb.CreateGraphics())
            {
                Size size;
                if (LanguageChange2.getLanguageFromText(msgcontext, LangeuageEnum2.Chinese) == LangeuageEnum2.Chinese)
                {
                    // The font used for measuring is disposed at once; a separate instance is
                    // assigned to the box, so the box owns its own font.
                    using (Font font = new Font("宋体", 14f, FontStyle.Regular)) size = TextRenderer.MeasureText(g, msgcontext, font, new Size(this.ucwidth, int.MaxValue), TextFormatFlags.WordBreak | TextFormatFlags.TextBoxControl);
                    tb.Font = new Font("宋体", 14f, FontStyle.Regular);
                    tb.Text = msgcontext;
                }
                else if (LanguageChange2.getLanguageFromText(msgcontext, LangeuageEnum2.Chinese) == LangeuageEnum2.Uyghur)
                {
                    tb.Font = this.tmpFont;
                    tb.Text = msgcontext;
                    size = TextRenderer.MeasureText(g, msgcontext, this.tmpFont, new Size(this.ucwidth, int.MaxValue), TextFormatFlags.WordBreak | TextFormatFlags.TextBoxControl);
                    tb.RightToLeft = RightToLeft.Yes;
                }
                else
                {
                    tb.Font = this.tmpFont;
                    size = TextRenderer.MeasureText(g, msgcontext, this.tmpFont, new Size(this.ucwidth, int.MaxValue), TextFormatFlags.WordBreak | TextFormatFlags.TextBoxControl);
                    tb.Text = msgcontext;
                }
                // The box takes exactly the measured size; because AutoSize is off, the control
                // does not resize it later.
                tb.Size = size;
                tb.SelectionLength = 0;
            }
            return tb;
        }

        /// <summary>
        /// Width is chosen in steps. The thumbnail width comes first; if there is text, the
        /// measured text width replaces it. Each step is raised to at least the measured width of
        /// username, so when both an image and text are present the text width wins.
        /// </summary>
        private void Init()
        {
            this.picICO.Image = this.ico;
            if (this.imgContext != null)
            {
                this.Width = this.imgContext.Size.Width;
                if (this.Width < this.getSize(this.username).Width)
                {
                    this.Width = this.getSize(this.username).Width;
                }
            }
            if (!string.IsNullOrEmpty(this.msgContext))
            {
                this.Width = this.getSize(this.msgContext).Width;
                if (this.Width < this.getSize(this.username).Width)
                {
                    this.Width = this.getSize(this.username).Width;
                }
            }
            this.picICO.Size = new Size(32, 32);
            if (this.msgtype == MsgType.msg)
            {
                this.lblname.Text = this.username;
                if (this.imgContext != null)
                {
                    PictureBox pic = new PictureBox();
                    pic.BackColor = Color.Transparent;
                    pic.Image = this.imgContext;
                    pic.SizeMode = PictureBoxSizeMode.StretchImage;
                    pic.Dock = DockStyle.Fill;
                    pic.Click += new EventHandler(this.pictureBox1_Click);
                    // Because Dock is Fill, the picture covers panel2 and docking overrides this
                    // Location.
                    pic.Location = new Point(this.panel2.Width - this.imgContext.Width, 0);
                    this.panel2.Controls.Add(pic);
                }
                else
                {
                    // Part [0] goes at (5,10) and part [1] directly below it, and both boxes are
                    // widened to the wider of the two so their edges line up. Example: heights 30
                    // and 40 give a panel2 height of 70 + 20 = 90.
                    string[] strArray = this.msgContext.Split(new string[] { SplitHandler.splitchar }, StringSplitOptions.None);
                    TextBox txt = this.gerReturn(strArray[0]);
                    txt.Location = new Point(5, 10);
                    int height = txt.Height;
                    TextBox txt2 = null;
                    if (strArray.Length > 1)
                    {
                        txt2 = this.gerReturn(strArray[1]);
                        if (txt2.Width > txt.Width)
                        {
                            txt.Width = txt2.Width;
                        }
                        else
                        {
                            txt2.Width = txt.Width;
                        }
                        height += txt2.Height;
                    }
                    this.panel2.Height = height + 20;
                    this.panel2.Controls.Add(txt);
                    if (txt2 != null)
                    {
                        txt2.Location = new Point(txt.Location.X, txt.Location.Y + txt.Height);
                        // GetLineFromCharIndex at TextLength gives the zero-based index of the
                        // last line. Example: a three-line part [1] gives 2, so 6 px are added and
                        // the 90 above becomes 96.
                        int lineFromCharIndex = txt2.GetLineFromCharIndex(txt2.TextLength);
                        // Line index 2 or less means at most three lines, and 6 px are added.
                        if (lineFromCharIndex <= 2)
                        {
                            height += 6;
                        }
                        this.panel2.Height = height + 20;
                        this.panel2.Controls.Add(txt2);
                    }
                }
            }
            // Adds 50 px of width and 30 px below panel2's height. When msgtype is not msg, panel2
            // keeps its designer height of 47, giving a height of 77.
            this.Size = new Size(this.Width + 50, this.panel2.Height + 30);
        }

        /// <summary>
        /// MessageLineCount must run before _lineheight is read, and MessageHanZiLineCount sets
        /// _hanziheight, so these calls cannot be reordered. An image makes the text estimate
        /// irrelevant and returns the image height.
        /// </summary>
        public int InitHeight()
        {
            int height = 0;
            if (this.MessageLineCount() <= 2)
            {
                // Example: a short English part [0] gives 23 + 30 = 53; a part [1] that is
                // detected as Chinese and takes 2 lines adds 2 * 20, giving 93.
                height = this._lineheight + 30;
                if (this.MessageHanZiLineCount() > 0)
                {
                    height += this.MessageHanZiLineCount() * this._hanziheight;
                }
            }
            else
            {
                // Example: 4 lines at 23 give 92; 3 lines of part [1] add 3 * 23 + 20, giving 181.
                height = this.MessageLineCount() * this._lineheight;
                if (this.MessageHanZiLineCount() > 0)
                {
                    height += (this.MessageHanZiLineCount() * this._lineheight) + 20;
                }
            }
            if (this.imgContext != null)
            {
                height = this.imgContext.Height;
            }
            return height;
        }

        /// <summary>
        /// Width estimate from part [0]. It uses a Graphics from this control, which is disposed
        /// before returning, and padding that depends on the language.
        /// </summary>
        public int InitWidth()
        {
            Graphics graphics = this.CreateGraphics();
            int width = 0;
            if (this.MessageLineCount() <= 2)
            {
                width = Encoding.Default.GetByteCount(this.msgContext.Split(new string[] { SplitHandler.splitchar }, StringSplitOptions.None)[0]) * this.charper;
                string str = this.msgContext.Split(new string[] { SplitHandler.splitchar }, StringSplitOptions.None)[0];
                SizeF size = graphics.MeasureString(str, this.tmpFont);
                // Padding by language: Chinese adds 40 when the measured width is under 60 and 80
                // otherwise, so 50 becomes 90 and 100 becomes 180. Korean adds 60, Mongolian 10,
                // Uyghur nothing and other text 30.
                if (LanguageChange2.getLanguageFromText(str, LangeuageEnum2.Chinese) == LangeuageEnum2.Chinese)
                {
                    if (size.Width < 60f)
                    {
                        width = (int) (size.Width + 40f);
                    }
                    else
                    {
                        width = (int) (size.Width + 80f);
                    }
                }
                else if (LanguageChange2.getLanguageFromText(str, LangeuageEnum2.Chinese) == LangeuageEnum2.Korean)
                {
                    width = (int) (size.Width + 60f);
                }
                else if (LanguageChange2.getLanguageFromText(str, LangeuageEnum2.Chinese) == LangeuageEnum2.Mongolian)
                {
                    width = (int) (size.Width + 10f);
                }
                else if (LanguageChange2.getLanguageFromText(str, LangeuageEnum2.Chinese) == LangeuageEnum2.Uyghur)
                {
                    width = (int) size.Width;
                }
                else
                {
                    width = (int) (size.Width + 30f);
                }
            }
            else
            {
                // For longer text, only the first _perlinechar characters of part [0] are
                // measured, plus 10, giving the width of one full line.
                width = this._perlinechar * this.charper;
                width = (int) (graphics.MeasureString(this.msgContext.Split(new string[] { SplitHandler.splitchar }, StringSplitOptions.None)[0].Substring(0, this._perlinechar), this.tmpFont).Width + 10f);
            }
            // With an image, the width is the smaller of the image width and the control's current
            // width.
            if (this.imgContext != null)
            {
                if (this.imgContext.Width > this.Width)
                {
                    width = this.Width;
                }
                else
                {
                    width = this.imgContext.Width;
                }
            }
            graphics.Dispose();
            return width;
        }

        /// <summary>
        /// Designer layout. panel2 at (28,4) holds panel1, docked left with the file icon, and
        /// panel3, docked right with the file name at the top, the status text at the bottom and a
        /// hidden progress bar. Both panel2 and panel3 paint through panel2_Paint, so each draws
        /// the bubble.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(fileSendChatPanel));
            this.panel2 = new Panel();
            this.panel1 = new Panel();
            this.linkLabel1 = new LinkLabel();
            this.progressBar1 = new ProgressBar();
            this.pictureBox1 = new PictureBox();
            this.panel3 = new Panel();
            this.linkLabel3 = new LinkLabel();
            this.lblfilename = new Label();
            this.label2 = new Label();
            this.probar = new ProgressBar();
            this.linkopenfile = new LinkLabel();
            this.picICO = new PictureBox();
            this.lblname = new Label();
            this.pictureBox2 = new PictureBox();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)this.pictureBox1).BeginInit();
            this.panel3.SuspendLayout();
            ((ISupportInitialize)this.picICO).BeginInit();
            ((ISupportInitialize)this.pictureBox2).BeginInit();
            base.SuspendLayout();
            this.panel2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.panel2.BackColor = Color.Transparent;
            this.panel2.Controls.Add(this.panel1);
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Controls.Add(this.linkopenfile);
            this.panel2.Location = new Point(28, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(186, 47);
            this.panel2.TabIndex = 2;
            this.panel2.Paint += new PaintEventHandler(this.panel2_Paint);
            this.panel1.BackColor = Color.Transparent;
            this.panel1.Controls.Add(this.linkLabel1);
            this.panel1.Controls.Add(this.progressBar1);
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Dock = DockStyle.Left;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(43, 47);
            this.panel1.TabIndex = 4;
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new Point(3, 47);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new Size(53, 12);
            this.linkLabel1.TabIndex = 1;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "打开文件";
            this.progressBar1.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.progressBar1.Location = new Point(49, 28);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(10, 13);
            this.progressBar1.TabIndex = 2;
            this.progressBar1.Visible = false;
            this.pictureBox1.Dock = DockStyle.Fill;
            this.pictureBox1.Image = (Image) resources.GetObject("pictureBox1.Image");
            this.pictureBox1.Location = new Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(43, 47);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.panel3.BackColor = Color.Transparent;
            this.panel3.Controls.Add(this.linkLabel3);
            this.panel3.Controls.Add(this.lblfilename);
            this.panel3.Controls.Add(this.label2);
            this.panel3.Controls.Add(this.probar);
            this.panel3.Dock = DockStyle.Right;
            this.panel3.Location = new Point(41, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(145, 47);
            this.panel3.TabIndex = 2;
            this.panel3.Paint += new PaintEventHandler(this.panel2_Paint);
            this.linkLabel3.AutoSize = true;
            this.linkLabel3.Location = new Point(3, 47);
            this.linkLabel3.Name = "linkLabel3";
            this.linkLabel3.Size = new Size(53, 12);
            this.linkLabel3.TabIndex = 1;
            this.linkLabel3.TabStop = true;
            this.linkLabel3.Text = "打开文件";
            this.linkLabel3.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkopenfile_LinkClicked);
            this.lblfilename.Dock = DockStyle.Top;
            this.lblfilename.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lblfilename.ForeColor = Color.FromArgb(51, 51, 51);
            this.lblfilename.Location = new Point(0, 0);
            this.lblfilename.Name = "lblfilename";
            this.lblfilename.Size = new Size(145, 16);
            this.lblfilename.TabIndex = 3;
            this.lblfilename.Text = "web见";
            this.label2.Dock = DockStyle.Bottom;
            this.label2.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.label2.ForeColor = Color.FromArgb(119, 119, 119);
            this.label2.Location = new Point(0, 16);
            this.label2.Name = "label2";
            this.label2.Size = new Size(145, 31);
            this.label2.TabIndex = 3;
            this.label2.Text = "文件发送中...";
            this.probar.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.probar.Location = new Point(0, 21);
            this.probar.Name = "probar";
            this.probar.Size = new Size(152, 13);
            this.probar.TabIndex = 2;
            this.probar.Visible = false;
            this.probar.Click += new EventHandler(this.probar_Click);
            this.linkopenfile.AutoSize = true;
            this.linkopenfile.Location = new Point(3, 47);
            this.linkopenfile.Name = "linkopenfile";
            this.linkopenfile.Size = new Size(53, 12);
            this.linkopenfile.TabIndex = 1;
            this.linkopenfile.TabStop = true;
            this.linkopenfile.Text = "打开文件";
            this.linkopenfile.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkopenfile_LinkClicked);
            this.picICO.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.picICO.Image = (Image) resources.GetObject("picICO.Image");
            this.picICO.Location = new Point(226, 5);
            this.picICO.Name = "picICO";
            this.picICO.Size = new Size(32, 31);
            this.picICO.SizeMode = PictureBoxSizeMode.Zoom;
            this.picICO.TabIndex = 0;
            this.picICO.TabStop = false;
            this.lblname.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblname.Font = new Font("微软雅黑", 14f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lblname.Location = new Point(6, 3);
            this.lblname.Name = "lblname";
            this.lblname.Size = new Size(200, 16);
            this.lblname.TabIndex = 3;
            this.lblname.Text = "用户名";
            this.lblname.TextAlign = ContentAlignment.TopRight;
            this.pictureBox2.Image = (Image) resources.GetObject("pictureBox2.Image");
            this.pictureBox2.Location = new Point(2, 4);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new Size(20, 20);
            this.pictureBox2.TabIndex = 5;
            this.pictureBox2.TabStop = false;
            this.pictureBox2.Visible = false;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.BackColor = Color.White;
            base.Controls.Add(this.pictureBox2);
            base.Controls.Add(this.picICO);
            base.Controls.Add(this.panel2);
            base.Controls.Add(this.lblname);
            base.Name = "fileSendChatPanel";
            base.Size = new Size(266, 55);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((ISupportInitialize)this.pictureBox1).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((ISupportInitialize)this.picICO).EndInit();
            ((ISupportInitialize)this.pictureBox2).EndInit();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Runs Explorer with /e,/select and the quoted filePath, which opens the containing folder
        /// with the file selected; the quotes keep paths with spaces as one argument.
        /// </summary>
        private void linkopenfile_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ProcessStartInfo info = new ProcessStartInfo("Explorer.exe");
            info.Arguments = "/e,/select,\"" + this.filePath + "\"";
            Process.Start(info);
        }

        /// <summary>
        /// Line count of part [1] is ceil(bytes / _perlinechar), with bytes taken from
        /// Encoding.Default. Example: 90 bytes at 30 per line gives 3. It also sets _hanziheight
        /// from the language of the trimmed part [1], and returns 0 when there is no second part.
        /// </summary>
        private int MessageHanZiLineCount()
        {
            string[] strArray = this.msgContext.Split(new string[] { SplitHandler.splitchar }, StringSplitOptions.None);
            if (strArray.Length > 1)
            {
                int byteCount = Encoding.Default.GetByteCount(strArray[1]);
                int linecount = (int)Math.Ceiling(byteCount * 1.0 / this._perlinechar);
                LangeuageEnum2 lagEnum = LanguageChange2.getLanguageFromText(strArray[1].TrimStart().TrimEnd(), LangeuageEnum2.Chinese);
                this._hanziheight = this.CalLineHeight(lagEnum);
                return linecount;
            }
            return 0;
        }

        /// <summary>
        /// Chinese text counts two bytes per character and adds one line. Example: 100 bytes at 30
        /// per line gives ceil(1.67) + 1 = 3. Other text uses bytes / _perlinechar, so 150 bytes at
        /// 70 gives 3.
        /// </summary>
        private int MessageLineCount()
        {
            string[] strArray = this.msgContext.Split(new string[] { SplitHandler.splitchar }, StringSplitOptions.None);
            int byteCount = Encoding.Default.GetByteCount(strArray[0]);
            // _lineheight is set here, and InitHeight reads it right after.
            LangeuageEnum2 lagEnum = LanguageChange2.getLanguageFromText(strArray[0].TrimStart().TrimEnd(), LangeuageEnum2.Chinese);
            this._lineheight = this.CalLineHeight(lagEnum);
            if (lagEnum == LangeuageEnum2.Chinese)
            {
                return (int)Math.Ceiling(byteCount * 1.0 / 2 / this._perlinechar) + 1;
            }
            return (int)Math.Ceiling(byteCount * 1.0 / this._perlinechar);
        }

        /// <summary>
        /// Attached only to the picture that Init creates; it forwards to OnShowPic with Uid.
        /// </summary>
        private void pictureBox1_Click(object sender, EventArgs e)
        {
            this.uchat_OnShowPic();
        }

        /// <summary>
        /// Handles Paint for both panel2 and panel3, drawing the bubble with coordinates taken from
        /// this control's size.
        /// </summary>
        private void panel2_Paint(object sender, PaintEventArgs e)
        {
            this.DrawBackColor(e.Graphics);
        }

        private void probar_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// BeginInvoke queues the change on the UI thread and returns at once, which needs the
        /// control's handle to exist. true sets the text in the first branch and shows pictureBox2,
        /// which is hidden by default; false sets the other text and hides it.
        /// </summary>
        public void setsendpic(bool flag)
        {
            SafeInvoke method = delegate {
                if (flag)
                {
                    this.label2.Text = "文件发送失败";
                }
                else
                {
                    this.label2.Text = "文件发送成功";
                }
                this.pictureBox2.Visible = flag;
            };
            this.BeginInvoke(method);
        }

        /// <summary>
        /// Same effect as setsendpic but applied directly, so it must be called on the UI thread.
        /// </summary>
        public void setsendpicok(bool flag)
        {
            if (flag)
            {
                this.label2.Text = "文件发送失败";
            }
            else
            {
                this.label2.Text = "文件发送成功";
            }
            this.pictureBox2.Visible = flag;
        }

        /// <summary>
        /// The label text is the same whatever the flag; flag only sets whether pictureBox2 is
        /// visible.
        /// </summary>
        public void setsendpicsuccess(bool flag)
        {
            SafeInvoke method = delegate {
                this.label2.Text = "文件发送成功";
                this.pictureBox2.Visible = flag;
            };
            this.BeginInvoke(method);
        }

        /// <summary>
        /// ProgressBar.Value throws on the UI thread for values outside Minimum..Maximum, which
        /// default to 0..100. probar is hidden by default, and setting the value does not show it.
        /// </summary>
        public void setprocessbar(int valuebar)
        {
            SafeInvoke method = delegate {
                this.probar.Value = valuebar;
            };
            this.BeginInvoke(method);
        }

        /// <summary>
        /// Measures text at a wrap width of ucwidth, and two-part text part by part. The width is
        /// that of part [0], or part [1]'s width plus 10 when part [1] is wider. The height is the
        /// sum of both parts plus 10, then 10 more overall. Example: 100x20 and 120x30 give 130
        /// wide and 20 + 30 + 10 + 10 = 70 high.
        /// </summary>
        public Size getSize(string msgcontext)
        {
            TextBox textBox = new TextBox();
            textBox.AutoSize = false;
            textBox.WordWrap = true;
            textBox.Multiline = true;
            textBox.BorderStyle = BorderStyle.None;
            textBox.ReadOnly = true;
            Size size;
            using (Graphics g = textBox.CreateGraphics())
            {
                string[] strArray = msgcontext.Split(new string[] { SplitHandler.splitchar }, StringSplitOptions.None);
                if (strArray.Length >= 2)
                {
                    Size first;
                    if (LanguageChange2.getLanguageFromText(strArray[0], LangeuageEnum2.Chinese) == LangeuageEnum2.Chinese)
                    {
                        textBox.Text = strArray[0];
                        using (Font font = new Font("宋体", 12f, FontStyle.Regular)) first = TextRenderer.MeasureText(g, strArray[0], font, new Size(this.ucwidth, int.MaxValue), TextFormatFlags.WordBreak | TextFormatFlags.TextBoxControl);
                        // For Chinese parts, the last line's zero-based index from the scratch box
                        // is added to the height as extra pixels.
                        int linecount = textBox.GetLineFromCharIndex(textBox.TextLength);
                        first = new Size(first.Width, first.Height + linecount);
                    }
                    else
                    {
                        first = TextRenderer.MeasureText(g, strArray[0], this.tmpFont, new Size(this.ucwidth, int.MaxValue), TextFormatFlags.WordBreak | TextFormatFlags.TextBoxControl);
                    }
                    Size second = new Size(0, 0);
                    if (LanguageChange2.getLanguageFromText(strArray[1], LangeuageEnum2.Chinese) == LangeuageEnum2.Chinese)
                    {
                        textBox.Text = strArray[1];
                        using (Font font = new Font("宋体", 12f, FontStyle.Regular)) second = TextRenderer.MeasureText(g, strArray[1], font, new Size(this.ucwidth, int.MaxValue), TextFormatFlags.WordBreak | TextFormatFlags.TextBoxControl);
                        int linecount = textBox.GetLineFromCharIndex(textBox.TextLength);
                        second = new Size(second.Width, second.Height + linecount);
                    }
                    else
                    {
                        second = TextRenderer.MeasureText(g, strArray[1], this.tmpFont, new Size(this.ucwidth, int.MaxValue), TextFormatFlags.WordBreak | TextFormatFlags.TextBoxControl);
                    }
                    if (second.Width > first.Width)
                    {
                        first.Width = second.Width + 10;
                    }
                    first.Height += second.Height + 10;
                    size = first;
                }
                else if (LanguageChange2.getLanguageFromText(msgcontext, LangeuageEnum2.Chinese) == LangeuageEnum2.Chinese)
                {
                    textBox.Text = msgcontext;
                    using (Font font = new Font("宋体", 12f, FontStyle.Regular)) size = TextRenderer.MeasureText(g, msgcontext, font, new Size(this.ucwidth, int.MaxValue), TextFormatFlags.WordBreak | TextFormatFlags.TextBoxControl);
                    int linecount = textBox.GetLineFromCharIndex(textBox.TextLength);
                    size = new Size(size.Width, size.Height + linecount);
                }
                else
                {
                    size = TextRenderer.MeasureText(g, msgcontext, this.tmpFont, new Size(this.ucwidth, int.MaxValue), TextFormatFlags.WordBreak | TextFormatFlags.TextBoxControl);
                }
                size.Height += 10;
                textBox.Size = size;
                textBox.Text = msgcontext;
                textBox.SelectionLength = 0;
            }
            // The size is read back from the scratch box and the box is disposed, so no control is
            // left behind.
            size = textBox.Size;
            textBox.Dispose();
            return size;
        }

        /// <summary>
        /// Pixel line heights for each language; any value not listed gets 23, which matches
        /// _lineheight's default.
        /// </summary>
        private int CalLineHeight(LangeuageEnum2 lagEnum)
        {
            switch (lagEnum)
            {
                case LangeuageEnum2.Chinese:
                    return 20;

                case LangeuageEnum2.Mongolian:
                    return 15;

                case LangeuageEnum2.Tibetan:
                    return 20;

                case LangeuageEnum2.Uyghur:
                    return 15;

                case LangeuageEnum2.Kazakh:
                    return 22;

                case LangeuageEnum2.Korean:
                    return 16;

                case LangeuageEnum2.Yi:
                    return 22;
            }
            return 23;
        }

        /// <summary>
        /// Forwards the image to uchat when it is set; otherwise nothing happens.
        /// </summary>
        public void update(Image img)
        {
            if (this.uchat != null)
            {
                this.uchat.updateImg(img);
            }
        }

        /// <summary>
        /// The null check means clicks with no subscribers are ignored.
        /// </summary>
        private void onShowPic(string uid)
        {
            if (this.OnShowPic != null)
            {
                this.OnShowPic(uid);
            }
        }

        private void uchat_OnShowPic()
        {
            this.onShowPic(this.Uid);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Pixels per byte, used in InitWidth's byte-based width.
        /// </summary>
        private int charper = 10;
        private Image ico;
        private string filePath;
        private string _uid;
        /// <summary>
        /// Defaults used when no language rule applies: line height 23, second-part line height 25
        /// and 70 characters per line.
        /// </summary>
        private int _lineheight = 23;
        private int _hanziheight = 25;
        private int _perlinechar = 70;
        /// <summary>
        /// The same blue as the Reseave bubble in DrawBackColor.
        /// </summary>
        private Color sendColor = Color.FromArgb(0, 155, 219);
        private Font tmpFont;
        private UChat uchat;
        private string username;

        /// <summary>
        /// The id passed to OnShowPic subscribers when the picture is clicked.
        /// </summary>
        public string Uid
        {
            get
            {
                return this._uid;
            }
            set
            {
                this._uid = value;
            }
        }
    }
}
