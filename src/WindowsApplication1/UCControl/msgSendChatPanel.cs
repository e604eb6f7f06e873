/*
 * Builds a chat bubble from a message string that may hold two parts joined by
 * SplitHandler.splitchar, or from an image thumbnail. The constructor picks a per-line byte budget
 * and line height from the script of the text. Init then measures the content, sets the control's
 * width and fills panel2 with read-only TextBoxes or a PictureBox. ucwidth and tmpFont must be set
 * before Init, because its measuring helpers read them. InitHeight and InitWidth are public
 * estimates whose line counters overwrite _lineheight and _hanziheight as they run. panel2's Paint
 * handler draws the white bubble, and clicking the thumbnail raises OnShowPic with Uid.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using IMComm;
using Glass;
using IMComm.LanguageAction;

namespace WindowsApplication1.UCControl
{
    public partial class msgSendChatPanel : UserControl
    {
        /// <summary>
        /// Background of every TextBox built by gerReturn, so the text sits on the same white that
        /// DrawBackColor paints.
        /// </summary>
        Color sendColor = Color.White;
        
        #region 属性
        /// <summary>
        /// Pixel height of one line of the first part; the constructor and MessageLineCount
        /// overwrite it.
        /// </summary>
        int _lineheight = 23;
        /// <summary>
        /// Pixel height of one line of the second part; MessageHanZiLineCount sets it from that
        /// part's script.
        /// </summary>
        int _hanziheight = 25;
        /// <summary>
        /// Bytes per line under Encoding.Default; with 70, a 140-byte part counts as Ceiling(140 /
        /// 70) = 2 lines.
        /// </summary>
        int _perlinechar = 70;
        /// <summary>
        /// Pixels per byte for InitWidth's first width estimate.
        /// </summary>
        int charper = 10;
        /// <summary>
        /// Selects the layout branch in Init and which side DrawBackColor puts the pointer on.
        /// </summary>
        private MsgType msgtype;
        private Image ico;
        /// <summary>
        /// When non-null, Init shows this picture instead of text, and InitHeight and InitWidth
        /// take their values from it.
        /// </summary>
        private Image imgContext;
        private string username;   
        private string msgContext;
        /// <summary>
        /// Wrapping width for text measurement: getSize measures within ucwidth - 100 and gerReturn
        /// within ucwidth, and Init overwrites it with the measured width.
        /// </summary>
        private int ucwidth;
        private string _uid;
        /// <summary>
        /// Passed to OnShowPic when the thumbnail is clicked.
        /// </summary>
        public string Uid
        {
            get { return _uid; }
            set { _uid = value; }
        }

        public event UCShowPic OnShowPic;
        /// <summary>
        /// Invokes the event only when a handler is attached, so a panel with no subscribers does
        /// not throw on click.
        /// </summary>
        private void onShowPic(string uid)
        {
            if (OnShowPic != null)
            {
                OnShowPic(uid);
            }
        }
        #endregion

        #region Font

        #region msgSendChatPanel
        /// <summary>
        /// 文本消息
        /// </summary>
        /// <param name="msgtype"></param>
        /// <param name="ico"></param>
        /// <param name="name"></param>
        /// <param name="context"></param>
        /// <param name="f"></param>
        public msgSendChatPanel(int width, MsgType _msgtype, Image imgIco, string name, Image _imgContext, string context, Font F)
        {
            InitializeComponent();
            // UserPaint with AllPaintingInWmPaint and OptimizedDoubleBuffer paints in one buffered
            // pass, and ResizeRedraw repaints the bubble whenever the size changes.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            msgtype = _msgtype;
            ico = imgIco;
            imgContext = ImgThumbnail.GetThumbnail(_imgContext, 100, 100);
            username = name;
            msgContext = context ?? "";
            try
            {
                // Checks run in order and the last match wins, so a numeric second part (45) is
                // overridden by a Chinese first part (30). With no second part, [1] throws and the
                // empty catch skips only the numeric rule.
                try
                {
                    ///首字为数字
                    if (IsNumeric.IsNumber(msgContext.Split(new string[] { SplitHandler.splitchar }, StringSplitOptions.None)[1]))
                    {
                        // Second part is numeric, so lines are budgeted at 45 bytes.
                        _perlinechar = 45;
                    }
                }
                catch (Exception)
                { }
                ///首字为中英文
                if (LanguageChange2.getLanguageFromText(msgContext.Split(new string[] { SplitHandler.splitchar }, StringSplitOptions.None)[0], LangeuageEnum2.Chinese) == LangeuageEnum2.Chinese)
                {
                    // Chinese first part: 30 bytes per line, and the default line height is kept.
                    _perlinechar = 30;
                }
                ///首字为韩语
                if (LanguageChange2.getLanguageFromText(msgContext.Split(new string[] { SplitHandler.splitchar }, StringSplitOptions.None)[0], LangeuageEnum2.Chinese) == LangeuageEnum2.Korean)
                {
                    // Korean and Uyghur also shrink the line height to 13 pixels.
                    _perlinechar = 40;
                    _lineheight = 13;
                }
                ///首字为维语
                if (LanguageChange2.getLanguageFromText(msgContext.Split(new string[] { SplitHandler.splitchar }, StringSplitOptions.None)[0], LangeuageEnum2.Chinese) == LangeuageEnum2.Uyghur)
                {
                    _perlinechar = 61;
                    _lineheight = 13;
                }
            }
            catch (Exception)
            {
                ///首字为数字
                if (IsNumeric.IsNumber(msgContext.Split(new string[] { SplitHandler.splitchar }, StringSplitOptions.None)[0]))
                {
                    // Reached only if a language check above throws; the same rules are repeated,
                    // but here the numeric test looks at the first part.
                    _perlinechar = 45;
                }
                ///首字为中英文
                if (LanguageChange2.getLanguageFromText(msgContext.Split(new string[] { SplitHandler.splitchar }, StringSplitOptions.None)[0], LangeuageEnum2.Chinese) == LangeuageEnum2.Chinese)
                {
                    _perlinechar = 30;
                }
                ///首字为韩语
                if (LanguageChange2.getLanguageFromText(msgContext.Split(new string[] { SplitHandler.splitchar }, StringSplitOptions.None)[0], LangeuageEnum2.Chinese) == LangeuageEnum2.Korean)
                {
                    _perlinechar = 40;
                    _lineheight = 13;
                }
                ///首字为维语
                if (LanguageChange2.getLanguageFromText(msgContext.Split(new string[] { SplitHandler.splitchar }, StringSplitOptions.None)[0], LangeuageEnum2.Chinese) == LangeuageEnum2.Uyghur)
                {
                    _perlinechar = 61;
                    _lineheight = 13;
                }
            }
            // Set after script detection but before Init, since every measurement in Init wraps
            // within this width.
            ucwidth = width;
            // Needed before Init, because gerReturn assigns it to non-Chinese text boxes.
            tmpFont = F;
            //检索是文字还是图片消息再执行相应的方法
            Init();
            // Runs after Init, so the name is shown whichever message type Init handled.
            lblname.Text = username;
        }

        /// <summary>
        /// Skips script detection and does not take a font, so _perlinechar and _lineheight keep
        /// their defaults of 70 and 23.
        /// </summary>
        public msgSendChatPanel(int width, MsgType _msgtype, Image imgIco, string name, Image _imgContext, string context)
        {
            InitializeComponent();
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            msgtype = _msgtype;
            ico = imgIco;
            imgContext = ImgThumbnail.GetThumbnail(_imgContext, 100, 100);
            username = name;
            msgContext = context;
            ucwidth = width;
            //检索是文字还是图片消息再执行相应的方法
            Init();
            lblname.Text = username;
        }
        #endregion
        #region update
        /// <summary>
        /// restore img's width height(收到图片重载)
        /// </summary>
        /// <param name="img"></param>
        public void update(Image img)
        {
            // Forwards the received image only while uchat is set; otherwise the call does
            // nothing.
            if (this.uchat != null)
            {
                this.uchat.updateImg(img);
            }

        }
        #endregion
        #region 设置控件内容
        /// <summary>
        /// 设置控件内容
        /// </summary>
        private void Init()
        {
            // Image path: width starts at the thumbnail's width and grows to fit the measured
            // sender name.
            if (this.imgContext != null)
            {
                ///根据图片宽度设置控件宽度
                this.Width = imgContext.Size.Width;
                if (this.Width < getSize(this.username).Width)
                {
                    this.Width = getSize(this.username).Width;
                }
            }
            // The text path runs after the image path and replaces any width it set.
            if (!string.IsNullOrEmpty(msgContext))
            {
                this.Width = getSize(msgContext).Width;
                // Stores the measured width as the wrap width, so the text boxes gerReturn builds
                // later wrap within it.
                this.ucwidth = this.Width;
                if (this.Width < getSize(this.username).Width)
                {
                    this.Width = getSize(this.username).Width;
                }
                // Two-part message: the width is adjusted by how long the second part is.
                if (msgContext.Split(new string[] { SplitHandler.splitchar }, StringSplitOptions.None).Length >= 2)
                {
                    // A second part under 3 characters after Trim only adds 20 pixels.
                    if (msgContext.Split(new string[] { SplitHandler.splitchar }, StringSplitOptions.None)[1].Trim().Length < 3)
                    {
                        this.Width = this.Width + 20;
                    }
                    else
                    {
                        string[] strs = msgContext.Split(new string[] { SplitHandler.splitchar }, StringSplitOptions.None);
                        if (strs.Length >= 2)
                        {
                            System.Windows.Forms.TextBox tb = gerReturn(strs[1]);
                            // GetLineFromCharIndex at the end of the text gives the zero-based
                            // index of the last wrapped line.
                            int linwcount = tb.GetLineFromCharIndex(tb.TextLength);
                            int strlength = 69;
                            // The length threshold grows by one for each Latin letter in the
                            // second part.
                            if (ischarExists(strs[1]) > 0)
                            {
                                strlength += ischarExists(strs[1]);
                            }
                            if (linwcount >= 2 || tb.Text.Length >= strlength)
                            {
                                // Shrinks the wrap width by (ucwidth - 500) / 3 + 100 with integer
                                // division: 800 becomes 800 - (100 + 100) = 600, and 500 becomes
                                // 400.
                                ucwidth = ucwidth - ((ucwidth - 500) / 3 + 100);
                            }
                            tb.Dispose();
                        }
                        // The width takes ucwidth whether or not it was shrunk.
                        this.Width = ucwidth;
                    }
                    
                }

            }
            //判断消息是文本类消息还是图片消息
            switch (this.msgtype)
            {
                case MsgType.TextType:
                    {

                        lblname.Text = this.username;
                        // A thumbnail replaces the text; an image narrower than 50 pixels is
                        // centered rather than zoomed.
                        if (imgContext != null)
                        {
                            PictureBox pb = new PictureBox();
                            pb.BackColor = Color.Transparent;
                            pb.Image = imgContext;
                            if (this.imgContext.Width < 50)
                            {
                                pb.SizeMode = PictureBoxSizeMode.CenterImage;
                            }
                            else
                            {
                                pb.SizeMode = PictureBoxSizeMode.Zoom;
                            }
                            pb.Dock = DockStyle.Fill;
                            pb.Click += new EventHandler(pictureBox1_Click);
                            // Dock.Fill lets panel2's layout place the box, so this location does
                            // not decide where it appears.
                            pb.Location = new Point(this.panel2.Width - this.imgContext.Width, 0);
                            // The panel takes the thumbnail's height, and the docked box fills it.
                            panel2.Height = imgContext.Height;
                            panel2.Controls.Add(pb);
                        }
                        else
                        {
                            string[] _msgs = msgContext.Split(new string[] { SplitHandler.splitchar }, StringSplitOptions.None);
                            string strEn = "";
                            // The first part goes into the top box; gerReturn sizes it from its
                            // measured text.
                            System.Windows.Forms.TextBox tb = gerReturn(strEn + _msgs[0].Trim() + strEn);
                            // Right-click selects all of the text through control_MouseDown.
                            tb.MouseDown += new MouseEventHandler(control_MouseDown);
                            int h = tb.Height;
                            tb.Dock = DockStyle.Top;
                            TextBox tb2 = null;
                            if (_msgs.Length > 1)
                            {
                                tb2 = gerReturn(strEn + _msgs[1].Trim() + strEn);
                                tb2.MouseDown += new MouseEventHandler(control_MouseDown);
                                int charIndex = (tb2.GetLineFromCharIndex(tb2.TextLength));
                                // Trims 2 pixels per wrapped line after the first and adds 5: with
                                // a last line index of 2, the height changes by -4 + 5 = +1.
                                tb2.Height = tb2.Height - charIndex * 2 + 5;
                                // Both boxes take the wider of the two widths so their edges line
                                // up.
                                if (tb2.Width > tb.Width)
                                {
                                    tb.Width = tb2.Width;
                                }
                                else
                                {
                                    tb2.Width = tb.Width;
                                }
                                h = h + tb2.Height;
                            }
                            // The panel height is the sum of both box heights, so the top and
                            // bottom docks do not overlap.
                            panel2.Height = h;
                            panel2.Controls.Add(tb);
                            if (tb2 != null)
                            {
                                // The second line is docked to the bottom while the first stays
                                // docked to the top.
                                tb2.Dock = DockStyle.Bottom;
                                panel2.Height = h;
                                panel2.Controls.Add(tb2);
                            }
                        }

                    }
                    break;

                // Image messages add nothing here, so the size below comes from panel2's designer
                // height.
                case MsgType.ImageType:
                    {

                        break;
                    }
            }
            // Adds 50 pixels of width and 30 of height, which leave room for the name label above
            // panel2 and for the bubble's edges.
            this.Size = new Size(this.Width + 50, panel2.Height + 30);

        }

        void control_MouseDown(object sender, MouseEventArgs e)
        {
            // The cast holds because this handler is only attached to the TextBoxes built in Init.
            System.Windows.Forms.TextBox tb = (System.Windows.Forms.TextBox)sender;
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                tb.SelectAll();
            }
        }

        /// <summary>
        /// Counts ASCII Latin letters: "ab1c" gives 3.
        /// </summary>
        public int ischarExists(string str)
        {
            return Regex.Matches(str, @"[a-zA-Z]").Count;
        }
        /// <summary>
        /// 图片单击事件响应
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pictureBox1_Click(object sender, EventArgs e)
        {
            // Routes the click to onShowPic with the current Uid.
            uchat_OnShowPic();
        }
        #region 计算出该字符串的高度及宽度
        /// <summary>
        /// 计算出该字符串的高度及宽度
        /// </summary>
        /// <param name="msgcontext"></param>
        /// <returns></returns>
        Font tmpFont;
        UChat uchat;
        /// <summary>
        /// Builds a read-only, borderless, multiline TextBox sized by TextRenderer within ucwidth.
        /// Chinese text is measured in 10pt 宋体 but shown in 14pt, Uyghur is shown right-to-left in
        /// tmpFont, and other text uses tmpFont.
        /// </summary>
        private System.Windows.Forms.TextBox gerReturn(string msgcontext)
        {
            System.Windows.Forms.TextBox tb = new System.Windows.Forms.TextBox();
            tb.AutoSize = false;
            tb.WordWrap = true;
            tb.Multiline = true;
            tb.BorderStyle = System.Windows.Forms.BorderStyle.None;
            tb.ReadOnly = true;
            tb.BackColor = sendColor;
            Size size;
            // This Graphics is used only for measuring and is disposed when the using block ends.
            using (Graphics g = tb.CreateGraphics())
            {
                if (LanguageChange2.getLanguageFromText(msgcontext, LangeuageEnum2.Chinese) == LangeuageEnum2.Chinese)
                {
                    using (Font font = new Font("宋体", 10f, System.Drawing.FontStyle.Regular)) size = TextRenderer.MeasureText(g, msgcontext, font, new Size(ucwidth, Int32.MaxValue), TextFormatFlags.TextBoxControl | TextFormatFlags.WordBreak);
                    tb.Font = new Font("宋体", 14f, System.Drawing.FontStyle.Regular);
                    tb.Text = msgcontext;
                }
                else if (LanguageChange2.getLanguageFromText(msgcontext, LangeuageEnum2.Chinese) == LangeuageEnum2.Uyghur)
                {
                    using (Font font = new Font("宋体", 12f, System.Drawing.FontStyle.Regular)) size = TextRenderer.MeasureText(g, msgcontext, font, new Size(ucwidth, Int32.MaxValue), TextFormatFlags.TextBoxControl | TextFormatFlags.WordBreak);
                    tb.Font = tmpFont;
                    tb.Text = msgcontext;
                    tb.RightToLeft = System.Windows.Forms.RightToLeft.Yes;

                }
                else
                {
                    using (Font font = new Font("宋体", 12f, System.Drawing.FontStyle.Regular)) size = TextRenderer.MeasureText(g, msgcontext, font, new Size(ucwidth, Int32.MaxValue), TextFormatFlags.TextBoxControl | TextFormatFlags.WordBreak);
                    tb.Font = tmpFont;
                    tb.Text = msgcontext;
                }

            }
            // AutoSize is off, so the box keeps exactly the measured size.
            tb.Size = size;
            // Leaves no text selected in the new box.
            tb.SelectionLength = 0;
            return tb;
        }

        void uchat_OnShowPic()
        {

            onShowPic(Uid);
        }
        #endregion
        /// <summary>
        /// 初始化UC该有的高度
        /// </summary>
        /// <returns></returns>
        public int InitHeight()
        {
            int chatHeight = 0;
            // MessageLineCount sets _lineheight before it is read. Example: with a line height of
            // 20 and two second-part lines of 20 pixels each, the height is 20 + 30 + 40 = 90.
            if (MessageLineCount() <= 2)
            {

                chatHeight = _lineheight + 30;
                if (MessageHanZiLineCount() > 0)
                {
                    // The call on the left runs first, so _hanziheight is updated for the second
                    // part's script before it is read.
                    chatHeight = chatHeight + MessageHanZiLineCount() * _hanziheight;

                }
            }
            else
            {
                chatHeight = MessageLineCount() * _lineheight;
                if (MessageHanZiLineCount() > 0)
                {
                    // Longer messages scale the second part by _lineheight and add 20 pixels.
                    chatHeight = chatHeight + MessageHanZiLineCount() * _lineheight + 20;
                }
            }
            if (imgContext != null)
            {
                // A thumbnail overrides any text estimate with its own height.
                chatHeight = imgContext.Height;
            }
            return chatHeight;

        }
        /// <summary>
        /// 获取需要反转的总行数
        /// </summary>
        /// <returns></returns>
        private int MessageHanZiLineCount()
        {
            string[] _msgs = msgContext.Split(new string[] { SplitHandler.splitchar }, StringSplitOptions.None);
            if (_msgs.Length > 1)
            {
                #region 获取获取字节数
                // Bytes under Encoding.Default, so multi-byte characters count more than once.
                int bylength = System.Text.Encoding.Default.GetByteCount(_msgs[1]);
                #endregion
                // Rounds up: 95 bytes with a budget of 45 give 3 lines.
                int linecount = (int)Math.Ceiling((bylength * 1.00) / _perlinechar);
                LangeuageEnum2 lang = LanguageChange2.getLanguageFromText(_msgs[1].TrimStart().TrimEnd(), LangeuageEnum2.Chinese);
                  // Side effect: InitHeight reads this line height after the call.
                  _hanziheight = CalLineHeight(lang);
                  return linecount;
            }
            return 0;
        }
        #region 计算UC宽度
        /// <summary>
        /// 计算UC宽度
        /// </summary>
        /// <returns></returns>
        public int InitWidth()
        {
            Graphics g = CreateGraphics();
            int UcLength = 0;
            // Short messages are sized from the measured first part plus padding that depends on
            // its script.
            if (MessageLineCount() <= 2)
            {
                UcLength = System.Text.Encoding.Default.GetByteCount(msgContext.Split(new string[] { SplitHandler.splitchar }, StringSplitOptions.None)[0]) * charper;
                string hanzi = msgContext.Split(new string[] { SplitHandler.splitchar }, StringSplitOptions.None)[0];

                SizeF size1 = g.MeasureString(hanzi, tmpFont);

                switch (LanguageChange2.getLanguageFromText(hanzi, LangeuageEnum2.Chinese))
                {
                    ///根据文字排序
                    case LangeuageEnum2.Chinese:
                        // Example: a Chinese first part measuring 50 pixels gives 90, and one
                        // measuring 100 gives 180.
                        if (size1.Width < 60.0)
                        {
                            UcLength = (Int32)(size1.Width + 40);
                        }
                        else
                        {
                            UcLength = (Int32)(size1.Width + 80);
                        }
                        break;
                    case LangeuageEnum2.Korean:
                        UcLength = (Int32)(size1.Width + 60);
                        break;
                    case LangeuageEnum2.Mongolian:
                        UcLength = (Int32)(size1.Width + 10);
                        break;
                    case LangeuageEnum2.Uyghur:
                        UcLength = (Int32)(size1.Width);
                        break;
                    default:
                        UcLength = (Int32)(size1.Width + 30);
                        break;
                }
            }
            else
            {
                UcLength = _perlinechar * charper;
                // Substring needs the first part to hold at least _perlinechar characters; the
                // width is that many characters measured plus 10.
                SizeF size1 = g.MeasureString(msgContext.Split(new string[] { SplitHandler.splitchar }, StringSplitOptions.None)[0].Substring(0, _perlinechar), tmpFont);
                UcLength = (Int32)(size1.Width + 10);
            }
            // With an image, the width is the image width, capped at the control's current width.
            if (imgContext != null)
            {
                if (imgContext.Width > this.Width)
                {
                    UcLength = this.Width;
                }
                else
                {
                    UcLength = imgContext.Width;
                }
            }

            g.Dispose();
            return UcLength;

        }
        #endregion
        //获取该字符的行数
        /// <summary>
        /// //获取该字符的行数
        /// </summary>
        /// <returns></returns>
        private int MessageLineCount()
        {
            string[] _msgs = msgContext.Split(new string[] { SplitHandler.splitchar }, StringSplitOptions.None);
            ///每行最大宽度  （中文在此基础上减1）
            #region 获取获取字节数
            int bylength = System.Text.Encoding.Default.GetByteCount(_msgs[0]);
            #endregion
            LangeuageEnum2 lang = LanguageChange2.getLanguageFromText(_msgs[0].TrimStart().TrimEnd(), LangeuageEnum2.Chinese);
            // Side effect: sets _lineheight, which InitHeight reads right after this call.
            _lineheight = CalLineHeight(lang);
            if (lang == LangeuageEnum2.Chinese)
            {
                // Chinese counts two bytes per character and adds a line: 130 bytes with a budget
                // of 30 give Ceiling(65 / 30) + 1 = 4.
                return (int)Math.Ceiling((bylength * 1.00) / 2d / _perlinechar) + 1;
            }
            else
            {
                // Other scripts divide the raw byte count: 100 bytes with a budget of 70 give 2.
                return (int)Math.Ceiling((bylength * 1.00) / _perlinechar);
            }

        }
        /// <summary>
        ///  计算每行的像素
        /// </summary>
        /// <param name="lagEnum"></param>
        /// <returns></returns>
        private int CalLineHeight(LangeuageEnum2 lagEnum)
        {
            // Maps a script to a line height in pixels; any script not listed gets 23, the same as
            // the field's default.
            LangeuageEnum2 type = lagEnum;
            switch (type)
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
                default:
                    return 23;
            }
        }
        #region 计算文本尺寸
        /// <summary>
        /// 计算文本显示尺寸
        /// </summary>
        /// <returns></returns>
        public Size getSize(string msgcontext)
        {
            System.Windows.Forms.TextBox tb = new System.Windows.Forms.TextBox();
            tb.AutoSize = false;
            tb.WordWrap = true;
            tb.Multiline = true;
            tb.BorderStyle = System.Windows.Forms.BorderStyle.None;
            tb.ReadOnly = true;
            Size size;

            using (Graphics g = tb.CreateGraphics())
            {
                // For a two-part message each part is measured within ucwidth - 100; a Chinese
                // part also adds its last line index to the height.
                string[] strarray = msgcontext.Split(new string[] { SplitHandler.splitchar }, StringSplitOptions.None);
                if (strarray.Length >= 2)
                {
                    if (LanguageChange2.getLanguageFromText(strarray[0], LangeuageEnum2.Chinese) == LangeuageEnum2.Chinese)
                    {
                        tb.Text = strarray[0];
                        using (Font font = new Font("宋体", 10f, System.Drawing.FontStyle.Regular)) size = TextRenderer.MeasureText(g, strarray[0], font, new Size(ucwidth - 100, Int32.MaxValue), TextFormatFlags.TextBoxControl | TextFormatFlags.WordBreak);
                        int line = tb.GetLineFromCharIndex(tb.TextLength);
                        size = new Size(size.Width, size.Height + line);
                    }
                    else
                    {
                        using (Font font = new Font("宋体", 12f, System.Drawing.FontStyle.Regular)) size = TextRenderer.MeasureText(g, strarray[0], font, new Size(ucwidth - 100, Int32.MaxValue), TextFormatFlags.TextBoxControl | TextFormatFlags.WordBreak);
                    }
                    Size size2 = new Size(0, 0);
                    if (LanguageChange2.getLanguageFromText(strarray[1], LangeuageEnum2.Chinese) == LangeuageEnum2.Chinese)
                    {
                        tb.Text = strarray[1];
                        using (Font font = new Font("宋体", 12f, System.Drawing.FontStyle.Regular)) size2 = TextRenderer.MeasureText(g, strarray[1], font, new Size(ucwidth - 100, Int32.MaxValue), TextFormatFlags.TextBoxControl | TextFormatFlags.WordBreak);
                        int line = tb.GetLineFromCharIndex(tb.TextLength);
                        size2 = new Size(size2.Width, size2.Height + line);
                    }
                    else
                    {
                        using (Font font = new Font("宋体", 12f, System.Drawing.FontStyle.Regular)) size2 = TextRenderer.MeasureText(g, strarray[1], font, new Size(ucwidth - 100, Int32.MaxValue), TextFormatFlags.TextBoxControl | TextFormatFlags.WordBreak);
                    }
                    if (size2.Width > size.Width)
                    {
                        size.Width = size2.Width + 10;
                    }
                    // The width is the wider part's, plus 10 when the second part is wider, and the
                    // height is the sum of both parts.
                    size.Height += size2.Height;
                }
                else if (LanguageChange2.getLanguageFromText(msgcontext, LangeuageEnum2.Chinese) == LangeuageEnum2.Chinese)
                {
                    tb.Text = msgcontext;
                    using (Font font = new Font("宋体", 12f, System.Drawing.FontStyle.Regular)) size = TextRenderer.MeasureText(g, msgcontext, font, new Size(ucwidth - 100, Int32.MaxValue), TextFormatFlags.TextBoxControl | TextFormatFlags.WordBreak);
                    int line = tb.GetLineFromCharIndex(tb.TextLength);
                    size = new Size(size.Width, size.Height + line);
                }
                else
                {
                    using (Font font = new Font("宋体", 12f, System.Drawing.FontStyle.Regular)) size = TextRenderer.MeasureText(g, msgcontext, font, new Size(ucwidth - 100, Int32.MaxValue), TextFormatFlags.TextBoxControl | TextFormatFlags.WordBreak);
                }
            }
            // Adds 10 pixels of vertical padding to every result.
            size.Height += 10;
            tb.Size = size;
            tb.Text = msgcontext;
            tb.SelectionLength = 0;
            // AutoSize is off, so setting Text does not change the size assigned just above.
            size = tb.Size;
            tb.Dispose();
            return size;
        }
        #endregion
        #endregion
        #endregion
        #region Paint&draw
        /// <summary>
        /// Paints the bubble on panel2's surface, using the user control's width and height.
        /// </summary>
        private void panel2_Paint(object sender, PaintEventArgs e)
        {
            DrawBackColor(e.Graphics);
        }

        /// <summary>
        /// Fills three overlapping white rectangles, one inset 4 pixels and two inset 6 pixels,
        /// which give the corners a stepped look, then adds a triangle pointer.
        /// </summary>
        private void DrawBackColor(Graphics g)
        {
            int left = 4;
            int top = 2;
            Brush b = new SolidBrush(Color.White);
            Point[] points = new Point[3];
            if (this.msgtype == MsgType.Reseave)
            {
                // Received messages point left: (0,4), (4,3) and (4,5), because top * 3 / 2 = 3
                // and top * 5 / 2 = 5.
                points[0] = new Point(0, top * 2);
                points[1] = new Point(left, top * 3 / 2);
                points[2] = new Point(left, top * 5 / 2);
            }
            else
            {
                b.Dispose();
                b = new SolidBrush(Color.White);
                // Other messages point right: (Width-4,2), (Width-4,8) and (Width,4).
                points[0] = new Point(Width - left, top);
                points[1] = new Point(Width - left, top * 4);
                points[2] = new Point(Width, top * 2);
            }
            g.FillRectangle(b, left, (int)(top * 0.5), this.Width - left * 2, panel2.Height);
            g.FillRectangle(b, (int)(left * 1.5), 0, this.Width - left * 3, panel2.Height);
            // The third rectangle starts one pixel above the control's bottom edge.
            g.FillRectangle(b, (int)(left * 1.5), this.Height - (int)(top * 0.5), this.Width - left * 3, panel2.Height);
            g.FillPolygon(b, points);
            b.Dispose();
        }
        #endregion
    }
}
