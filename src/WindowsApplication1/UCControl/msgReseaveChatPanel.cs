/*
 * Builds one chat-message bubble for a WinForms chat list. The bubble is a name label above a
 * panel that holds either a thumbnail picture or one or two read-only text boxes, painted over a
 * filled bubble shape. Message text is split into segments by SplitHandler.splitchar: the first
 * segment goes in the upper box and the second in the lower. Each constructor stores its inputs,
 * may tune the per-line character count and line height from the detected language, then calls
 * Init, which sizes the control and creates the child controls. InitHeight and InitWidth are
 * separate estimates a caller can request afterwards; they recount lines and overwrite _lineheight
 * and _hanziheight as they go.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Glass;
using IMComm.LanguageAction;

namespace WindowsApplication1.UCControl
{
    /// <summary>
    /// msgReseaveChatPanel 的摘要说明。
    /// </summary>
    public class msgReseaveChatPanel : UserControl
    {
        #region 自定义变量
        /// <summary>
        /// These are set by the constructors and read by Init and the sizing methods. msgContext
        /// holds the segmented text, and imgContext holds the result of ImgThumbnail.GetThumbnail,
        /// which Init treats as "no picture" when it is null.
        /// </summary>
        MsgType msgtype;
        Image ico;
        Image imgContext;
        string username;
        string msgContext;
        /// <summary>
        /// Starts as the width passed to the constructor. Init narrows it, and getSize and
        /// gerReturn use it as the wrap width when measuring.
        /// </summary>
        int ucwidth;
        string _uid;
        /// <summary>
        /// Stays null in the two constructors that take no Font; gerReturn and InitWidth read it.
        /// </summary>
        Font tmpFont;
        UChat uchat;
        /// <summary>
        /// Assigned only for received messages that carry an image, so showsuolietu can reach that
        /// picture later.
        /// </summary>
        PictureBox pic;

        /// <summary>
        /// Fill colour for the bubble, and also the background of every text box made by gerReturn,
        /// so the text sits on the bubble colour.
        /// </summary>
        System.Drawing.Color reseaveColor = Color.White;

        /// <summary>
        /// 事件
        /// </summary>
        public event UCShowPic OnShowPic;
        /// <summary>
        /// Raises OnShowPic only when there is at least one subscriber, passing whatever Uid the
        /// owner last set, or null if it was never set.
        /// </summary>
        private void onShowPic(string uid)
        {
            if (OnShowPic != null)
            {
                OnShowPic(uid);
            }
        }

        public event UCShowInfo OnUCShowInfo;
        /// <summary>
        /// Raises OnUCShowInfo only when subscribed; it is called from picICO_Click with the
        /// current Uid.
        /// </summary>
        private void onUCShowInfo(string uid)
        {
            if (OnUCShowInfo != null)
            {
                OnUCShowInfo(uid);
            }
        }

        /// <summary>
        /// No constructor assigns this, so the owner sets it after construction for both events to
        /// carry an id.
        /// </summary>
        public string Uid
        {
            get { return _uid; }
            set { _uid = value; }
        }

        /// <summary>
        /// 每行的高
        /// </summary>
        int _lineheight = 22;

        /// <summary>
        /// 每个汉字占用的像素大小
        /// </summary>
        int _hanziheight = 25;

        /// <summary>
        /// 每行显示字符的偏移量
        /// </summary>
        int _perlinechar = 70;

        /// <summary>
        /// 每一个字符占用的字节数
        /// </summary>
        int charper = 10;
        #endregion

        #region 自定义方法
        //对面聊天UC的主要用作
        /// <summary>
        /// 带图片的聊天内容
        /// </summary>
        /// <param name="width"></param>
        /// <param name="_msgtype"></param>
        /// <param name="imgIco"></param>
        /// <param name="name"></param>
        /// <param name="_imgContext"></param>
        public msgReseaveChatPanel(int width, MsgType _msgtype, Image imgIco, string name, Image _imgContext, string context)
        {
            // InitializeComponent must run first because it creates lblname and panel2, which Init
            // and the label assignment below use.
            InitializeComponent();
            this.SetStyle(ControlStyles.UserPaint |
                ControlStyles.ResizeRedraw |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer, true);

            msgtype = _msgtype;
            ico = imgIco;
            // 缩略图
            imgContext = ImgThumbnail.GetThumbnail(_imgContext, 100, 100);
            username = name;
            msgContext = context;
            ucwidth = width;
            // Init reads every field assigned above, so it has to come after them. With no Font
            // given in this constructor, tmpFont is still null here.
            Init();
            lblname.Text = username;
        }

        /// <summary>
        /// 带图片的聊天内容
        /// </summary>
        /// <param name="width"></param>
        /// <param name="_msgtype"></param>
        /// <param name="imgIco"></param>
        /// <param name="name"></param>
        /// <param name="_imgContext"></param>
        public msgReseaveChatPanel(int width, MsgType _msgtype, Image imgIco, string name, Image _imgContext, string context,Color txtcolor)
        {
            InitializeComponent();
            this.SetStyle(ControlStyles.UserPaint |
                ControlStyles.ResizeRedraw |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer, true);

            msgtype = _msgtype;
            // Set after InitializeComponent, which would otherwise leave the label in the
            // designer's fixed blue.
            lblname.ForeColor = txtcolor;
            ico = imgIco;
            // 缩略图
            imgContext = ImgThumbnail.GetThumbnail(_imgContext, 100, 100);
            username = name;
            msgContext = context;
            ucwidth = width;
            Init();
            lblname.Text = username;
        }

        /// <summary>
        /// 不带图片的聊天内容，带字体属性的聊天内容
        /// </summary>
        /// <param name="width"></param>
        /// <param name="_msgtype"></param>
        /// <param name="imgIco"></param>
        /// <param name="name"></param>
        /// <param name="_imgContext"></param>
        /// <param name="context"></param>
        /// <param name="f"></param>

        public msgReseaveChatPanel(int width, MsgType _msgtype, Image imgIco, string name, Image _imgContext, string context, Font f)
        {
            InitializeComponent();
            this.SetStyle(ControlStyles.UserPaint |
                ControlStyles.ResizeRedraw |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer, true);

            msgtype = _msgtype;
            ico = imgIco;
            // 缩略图
            imgContext = ImgThumbnail.GetThumbnail(_imgContext, 100, 100);
            username = name;
            // A null context becomes empty so the splitting below has a string to work on. An
            // empty string splits into one empty segment, so index 1 throws and the catch branch
            // runs instead.
            msgContext = context ?? "";
            // 考虑到每行长度的问题
            try
            {
                string[] tmparray = msgContext.Split(new string[] { SplitHandler.splitchar }, System.StringSplitOptions.None);
                // With three or more segments only the first and third are kept, e.g. segments a,
                // b, c become a and c joined by the separator; anything after the third is
                // dropped.
                if (tmparray.Length > 2)
                {
                    msgContext = tmparray[0] + SplitHandler.splitchar + tmparray[2];
                }

                // 如果 消息内容中含有数字的话
                if (IsNumeric.IsNumber(msgContext.Split(new string[] { SplitHandler.splitchar }, System.StringSplitOptions.None)[1]))
                {
                    // The numeric test looks at the second segment. The language checks below can
                    // still replace this value because each check simply assigns.
                    _perlinechar = 45;
                }
                // Language detection runs on the first segment. The checks run in order and each
                // assigns directly, so the last one that matches decides _perlinechar and
                // _lineheight.
                if (LanguageChange2.getLanguageFromText(msgContext.Split(new string[] { SplitHandler.splitchar }, System.StringSplitOptions.None)[0], LangeuageEnum2.Chinese) == LangeuageEnum2.Chinese)
                {
                    _perlinechar = 30;
                }
                if (LanguageChange2.getLanguageFromText(msgContext.Split(new string[] { SplitHandler.splitchar }, System.StringSplitOptions.None)[0], LangeuageEnum2.Chinese) == LangeuageEnum2.Korean)
                {
                    _perlinechar = 40;
                    // A _lineheight chosen here lasts only until MessageLineCount runs, for
                    // example from InitHeight or InitWidth, because that method resets it through
                    // CalLineHeight.
                    _lineheight = 13;
                }

                if (LanguageChange2.getLanguageFromText(msgContext.Split(new string[] { SplitHandler.splitchar }, System.StringSplitOptions.None)[0], LangeuageEnum2.Chinese) == LangeuageEnum2.Uyghur)
                {
                    _perlinechar = 61;
                    _lineheight = 13;
                }

            }
            catch (Exception)
            {

                // 如果 消息内容中含有数字的话
                if (IsNumeric.IsNumber(msgContext.Split(new string[] { SplitHandler.splitchar }, System.StringSplitOptions.None)[0]))
                {
                    // Reached, for example, when the context has no separator, so index 1 above
                    // throws. The same rules then run with the numeric test on the first segment.
                    _perlinechar = 45;
                }
                // Same language rules as the try block; only the numeric test moved to the first
                // segment.
                if (LanguageChange2.getLanguageFromText(msgContext.Split(new string[] { SplitHandler.splitchar }, System.StringSplitOptions.None)[0], LangeuageEnum2.Chinese) == LangeuageEnum2.Chinese)
                {
                    _perlinechar = 30;
                }
                if (LanguageChange2.getLanguageFromText(msgContext.Split(new string[] { SplitHandler.splitchar }, System.StringSplitOptions.None)[0], LangeuageEnum2.Chinese) == LangeuageEnum2.Korean)
                {
                    _perlinechar = 40;
                    _lineheight = 13;
                }
                if (LanguageChange2.getLanguageFromText(msgContext.Split(new string[] { SplitHandler.splitchar }, System.StringSplitOptions.None)[0], LangeuageEnum2.Chinese) == LangeuageEnum2.Uyghur)
                {
                    _perlinechar = 61;
                    _lineheight = 13;
                }
                
            }

            ucwidth = width;
            // gerReturn uses tmpFont to display the text and InitWidth uses it to measure it.
            tmpFont = f;
            Init();
            lblname.Text = username;
        }
        /// <summary>
        /// 不带图片的聊天内容，带字体属性的聊天内容，带背景的聊天内容
        /// </summary>
        /// <param name="width"></param>
        /// <param name="_msgtype"></param>
        /// <param name="imgIco"></param>
        /// <param name="name"></param>
        /// <param name="_imgContext"></param>
        /// <param name="context"></param>
        /// <param name="f"></param>
        /// <param name="txtColor"></param>
        public msgReseaveChatPanel(int width, MsgType _msgtype, Image imgIco, string name, Image _imgContext, string context, Font f,Color txtColor)
        {
            InitializeComponent();
            // Set straight after InitializeComponent so the designer's default blue is replaced by
            // the caller's colour.
            lblname.ForeColor = txtColor;
            this.SetStyle(ControlStyles.UserPaint |
                ControlStyles.ResizeRedraw |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer, true);

            msgtype = _msgtype;
            ico = imgIco;
            // 缩略图
            imgContext = ImgThumbnail.GetThumbnail(_imgContext, 100, 100); 
            username = name;
            // As in the Font-only constructor, a null context becomes empty before it is split.
            msgContext = context ?? "";
            // 考虑到每行长度的问题
            try
            {
                // Same segment trimming and per-line tuning as the Font-only constructor,
                // including the catch branch for text without a second segment.
                string[] tmparray = msgContext.Split(new string[] { SplitHandler.splitchar }, System.StringSplitOptions.None);
                if (tmparray.Length > 2)
                {
                    msgContext = tmparray[0] + SplitHandler.splitchar + tmparray[2];
                }

                // 如果 消息内容中含有数字的话
                if (IsNumeric.IsNumber(msgContext.Split(new string[] { SplitHandler.splitchar }, System.StringSplitOptions.None)[1]))
                {
                    _perlinechar = 45;
                }
                if (LanguageChange2.getLanguageFromText(msgContext.Split(new string[] { SplitHandler.splitchar }, System.StringSplitOptions.None)[0], LangeuageEnum2.Chinese) == LangeuageEnum2.Chinese)
                {
                    _perlinechar = 30;
                }
                if (LanguageChange2.getLanguageFromText(msgContext.Split(new string[] { SplitHandler.splitchar }, System.StringSplitOptions.None)[0], LangeuageEnum2.Chinese) == LangeuageEnum2.Korean)
                {
                    _perlinechar = 40;
                    _lineheight = 13;
                }
                if (LanguageChange2.getLanguageFromText(msgContext.Split(new string[] { SplitHandler.splitchar }, System.StringSplitOptions.None)[0], LangeuageEnum2.Chinese) == LangeuageEnum2.Uyghur)
                {
                    _perlinechar = 61;
                    _lineheight = 13;
                }
            }
            catch (Exception)
            {
                // 如果 消息内容中含有数字的话
                if (IsNumeric.IsNumber(msgContext.Split(new string[] { SplitHandler.splitchar }, System.StringSplitOptions.None)[0]))
                {
                    _perlinechar = 45;
                }
                if (LanguageChange2.getLanguageFromText(msgContext.Split(new string[] { SplitHandler.splitchar }, System.StringSplitOptions.None)[0], LangeuageEnum2.Chinese) == LangeuageEnum2.Chinese)
                {
                    _perlinechar = 30;
                }
                if (LanguageChange2.getLanguageFromText(msgContext.Split(new string[] { SplitHandler.splitchar }, System.StringSplitOptions.None)[0], LangeuageEnum2.Chinese) == LangeuageEnum2.Korean)
                {
                    _perlinechar = 40;
                    _lineheight = 13;
                }
                if (LanguageChange2.getLanguageFromText(msgContext.Split(new string[] { SplitHandler.splitchar }, System.StringSplitOptions.None)[0], LangeuageEnum2.Chinese) == LangeuageEnum2.Uyghur)
                {
                    _perlinechar = 61;
                    _lineheight = 13;
                }
            }

            ucwidth = width;
            tmpFont = f;
            Init();
            lblname.Text = username;
        }
        public void UpdateImg(Image img)
        {
            if (uchat != null)
            {
                uchat.updateImg(img);
            }
        }

        /// <summary>
        /// Has an effect only when the pic field was set, which happens just for received messages
        /// with an image. Sent pictures are held by a local in Init and are not reached here.
        /// </summary>
        public void showsuolietu(Image img)
        {
            if (pic != null)
            {
                pic.Image = img;
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void Init()
        {
            #region 计算宽度
            // Image case: start from the thumbnail width, widen it to fit the user name, then take
            // 80 off. E.g. a 100-pixel thumbnail with a 60-pixel name gives 100 − 80 = 20.
            if (imgContext != null)
            {
                Width = imgContext.Size.Width;
                if (Width < getSize(username).Width) // 如果宽度比用户名的长度还小，则将宽度设成size的宽度
                {
                    Width = getSize(username).Width;
                }
                Width = Width - 80;
            }
            // When both an image and text are present, the text case below replaces the width set
            // by the image case.
            if (!string.IsNullOrEmpty(msgContext))
            {
                string[] tmparray = msgContext.Split(new string[] { SplitHandler.splitchar }, System.StringSplitOptions.None);

                if (tmparray.Length >= 2)
                {
                    // Builds a measuring box for the second segment with line breaks removed and
                    // disposes it at once; nothing from it is added to the control.
                    TextBox ttest = gerReturn(tmparray[1].Replace("\r\n", ""));
                      int linwdth= ttest.GetLineFromCharIndex(ttest.TextLength);
                      ttest.Dispose();
                      int iheith = 60;
                    // 当前行有包含英文字母的时候
                    if (ischarExists(tmparray[1]) > 0)
                    {
                        iheith += ischarExists(tmparray[1]);
                    }
                    // Takes a third of whatever exceeds 500 off, then 102 more. E.g. ucwidth 800
                    // gives 800 − 100 − 102 = 598, and a second segment of 3 to 10 characters adds
                    // 30 for 628. Below 500 the division is negative, so 440 gives 440 + 20 − 102
                    // = 358.
                    ucwidth = ucwidth - (ucwidth - 500) / 3-102;
                    if (tmparray[1].Length > 2 && tmparray[1].Length <= 10)
                    {
                        ucwidth = ucwidth + 30;
                    }

                }
                // getSize wraps at ucwidth, so the narrowed value above also limits the measured
                // width. The width is then clamped between the user-name width and ucwidth, and
                // the name wins if it is wider.
                this.Width = getSize(msgContext).Width;
                if (this.Width > ucwidth) // 如果比设置的大，则就按比设置的大小显示
                {
                    this.Width = ucwidth;
                }
                if (this.Width < getSize(username).Width) // 如果宽度比用户名的长度还小，则将宽度设成size的宽度
                {
                    this.Width = getSize(username).Width;
                }

            }
            #endregion

            if (msgtype == MsgType.Send)
            {
                lblname.Text = username;
                if (imgContext != null)
                {

                    // This declares a local PictureBox, so the pic field stays null for sent
                    // messages and showsuolietu does not reach this picture.
                    PictureBox pic = new PictureBox();
                    pic.BackColor = System.Drawing.Color.Transparent;
                    pic.Click += new EventHandler(pictureBox1_Click);
                    pic.Image = imgContext;
                    // Thumbnails under 50 pixels wide are centred at their own size; wider ones
                    // are scaled to fit the panel while keeping their aspect ratio.
                    if (imgContext.Width < 50)
                    {
                        pic.SizeMode = PictureBoxSizeMode.CenterImage;
                    }
                    else
                    {
                        pic.SizeMode = PictureBoxSizeMode.Zoom;
                    }
                    pic.BackColor = Color.Transparent;
                    pic.Dock = DockStyle.Fill;
                    panel2.Controls.Add(pic);
                }
                else
                {
                    string[] tmparray = msgContext.Split(new string[] { SplitHandler.splitchar }, System.StringSplitOptions.None);
                    // The text path splits msgContext, so it needs a non-null context. Segment 0
                    // always exists because Split returns at least one element.
                    TextBox tbfirst = gerReturn(tmparray[0]);
                   
                    // Only sent-message boxes get this handler: a right-button press selects all
                    // their text.
                    tbfirst.MouseDown += new MouseEventHandler(control_MouseDown);
                    tbfirst.Location = new Point(10, 10);
                    int itmpHeight = tbfirst.Height;
                    tbfirst.Dock = DockStyle.Top;
                    TextBox tbtwo = null;
                    if (tmparray.Length > 1)
                    {
                        tbtwo = gerReturn(tmparray[1]);
                        tbtwo.MouseDown += new MouseEventHandler(control_MouseDown);
                        // Both boxes end up with the wider of the two widths.
                        if (tbtwo.Width > tbfirst.Width)
                        {
                            tbfirst.Width = tbtwo.Width;
                        }
                        else
                        {
                            tbtwo.Width = tbfirst.Width;
                        }
                        itmpHeight += tbtwo.Height;
                    }
                    // Panel height starts as the sum of the box heights; a second box raises it
                    // again below.
                    panel2.Height = itmpHeight;
                    panel2.Controls.Add(tbfirst);

                    if (tbtwo != null)
                    {

                        tbtwo.Dock = DockStyle.Bottom;
                        tbtwo.Location = new Point(tbfirst.Location.X, tbfirst.Location.Y + tbfirst.Height);
                        // GetLineFromCharIndex at the end of the text gives the zero-based index
                        // of the last line, so 2 or less means at most three lines, which get 6
                        // extra pixels. Every two-box message gets 20 more, e.g. box heights 20
                        // and 40 with two lines give 60 + 6 + 20 = 86.
                        int tmplinechar = tbtwo.GetLineFromCharIndex(tbtwo.TextLength);
                        if (tmplinechar <= 2)
                        {
                            itmpHeight += 6;
                        }
                        panel2.Height = itmpHeight + 20;

                        panel2.Controls.Add(tbtwo);
                    }

                }
            }
            else if (msgtype == MsgType.Reseave)
            {
                lblname.Text = username;
                if (imgContext != null)
                {
                    // Stored in the field rather than a local, so showsuolietu can later swap the
                    // displayed image.
                    pic = new PictureBox();

                    pic.BackColor = System.Drawing.Color.Transparent;
                    pic.Image = imgContext;

                    if (imgContext.Width < 50)
                    {
                        pic.SizeMode = PictureBoxSizeMode.CenterImage;
                    }
                    else
                    {
                        pic.SizeMode = PictureBoxSizeMode.Zoom;
                    }
                    pic.BackColor = Color.Transparent;
                    pic.Dock = DockStyle.Fill;
                    pic.Click += new EventHandler(pictureBox1_Click);

                    // Panel height follows the thumbnail height; the final Size adds 26 to it.
                    panel2.Height = imgContext.Height;

                    panel2.Controls.Add(pic);
                }
                else
                {
                    string[] tmparray = msgContext.Split(new string[] { SplitHandler.splitchar }, System.StringSplitOptions.None);
                    TextBox tbfirst = gerReturn(tmparray[0]);
                    
                    int itmpHeight = tbfirst.Height;
                    tbfirst.Dock = DockStyle.Top;
                    // Puts the caret at the end of the text with nothing selected.
                    tbfirst.Select(tbfirst.Text.Length, 0);

                    TextBox tbtwo = null;
                    if (tmparray.Length > 1)
                    {
                        tbtwo = gerReturn(tmparray[1]);
                        // When the second box is wider, the first gets its width plus 10 pixels;
                        // otherwise the second takes the first box's width.
                        if (tbtwo.Width > tbfirst.Width)
                        {
                            tbfirst.Width = tbtwo.Width+10;
                        }
                        else
                        {
                            tbtwo.Width = tbfirst.Width;
                        }
                        itmpHeight += tbtwo.Height ;
                       
                    }

                    // A first segment that is empty or only white space is left out of the panel,
                    // and its box height is set to 0.
                    if (tmparray[0].Trim().Length>0)
                    {
                        panel2.Controls.Add(tbfirst);
                    }
                    else
                    {
                        tbfirst.Height = 0;
                    }
                    if (tbtwo!=null)
                    {
                        // Boxes whose last line index exceeds 6 lose 2 pixels of height per line,
                        // e.g. index 10 takes 20 pixels off.
                        int lineNum=tbtwo.GetLineFromCharIndex(tbtwo.TextLength);
                        tbtwo.Dock = DockStyle.Bottom;
                        if (lineNum>6)
                        {
                             tbtwo.Height = tbtwo.Height - lineNum*2;
                             itmpHeight = itmpHeight - lineNum * 2;
                        }
                        // panel2 is only ever widened here, to match a wider second box; it is
                        // never narrowed.
                        if (panel2.Width<tbtwo.Width)
                        {
                            panel2.Width=tbtwo.Width;
                        }
                        panel2.Controls.Add(tbtwo);
                    }
                }
            }


            // The final size is 50 pixels wider than the computed Width and 26 taller than panel2,
            // which the designer places 21 pixels down, below the name label.
            Size = new Size(Width + 50, panel2.Height + 26);
        }

        void control_MouseDown(object sender, MouseEventArgs e)
        {
            TextBox tb = (TextBox)sender;
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                tb.SelectAll();
            }
           
        }

        /// <summary>
        /// Counts ASCII letters only, so accented and non-Latin letters are not matched; a null str
        /// throws from Regex.Matches.
        /// </summary>
        public int ischarExists(string str)
        {
            return System.Text.RegularExpressions.Regex.Matches(str, "[a-zA-Z]").Count;

        }


        /// <summary>
        /// A picture click goes through uchat_OnShowPic to onShowPic, so OnShowPic subscribers
        /// receive the current Uid.
        /// </summary>
        void pictureBox1_Click(object sender, EventArgs e)
        {
            uchat_OnShowPic();
        }

        void uchat_OnShowPic()
        {
            onShowPic(Uid);
        }

        /// <summary>
        /// 计算要显示的消息所要占用的高度
        /// </summary>
        /// <returns></returns>
        public int InitHeight()
        {
            // Order matters: MessageLineCount sets _lineheight and MessageHanZiLineCount sets
            // _hanziheight, so each height used below comes from the calls just before it.
            int h = 0;
            this.CreateGraphics().Dispose();
            // Short case, e.g. a Chinese first segment (_lineheight 20) and a two-line Chinese
            // second segment (_hanziheight 20): h = 20 + 20 + 2 × 20 + 3 = 83.
            if (MessageLineCount() <= 2)
            {
                h = _lineheight + 20;
                if (MessageHanZiLineCount() > 0)
                {
                    h += MessageHanZiLineCount() * _hanziheight + 3;
                }
            }
            else
            {
                // Long case multiplies both line counts by _lineheight. E.g. 4 lines at 23 plus 2
                // second-segment lines gives 6 × 23 = 138, plus 30 because the second count is 1
                // or 2, for 168.
                h = MessageLineCount() * _lineheight + MessageHanZiLineCount() * _lineheight;
                if (MessageHanZiLineCount() < 3 && MessageHanZiLineCount() > 0)
                {
                    h += 30;
                }
            }

            // An image replaces the text estimate entirely with the thumbnail height.
            if (imgContext != null)
            {
                h = imgContext.Height;
            }

            return h;
        }

        /// <summary>
        /// 计算要显示的消息所要占用的宽度
        /// </summary>
        /// <returns></returns>
        public int InitWidth()
        {
            Graphics g = this.CreateGraphics();
            int width = 0;
            // Short messages: the byte-count estimate is replaced at once by the measured first
            // segment plus a padding chosen by language. E.g. a Chinese string measuring 50 pixels
            // gives 90, and one measuring 100 gives 180.
            if (MessageLineCount() <= 2)
            {
                width = Encoding.Default.GetByteCount(msgContext.Split(new string[] { SplitHandler.splitchar }, System.StringSplitOptions.None)[0]) * charper;
                SizeF size = g.MeasureString(msgContext.Split(new string[] { SplitHandler.splitchar }, System.StringSplitOptions.None)[0], tmpFont);

                string tmpcontext = msgContext.Split(new string[] { SplitHandler.splitchar }, System.StringSplitOptions.None)[0];
                // Padding by detected language: Chinese 40 or 80 depending on the 60-pixel
                // threshold, Korean 60, Mongolian 10, Uyghur none, all others 30.
                if (LanguageChange2.getLanguageFromText(tmpcontext, LangeuageEnum2.Chinese) == LangeuageEnum2.Chinese)
                {
                    if (size.Width < 60)
                    {
                        width = (int)(size.Width + 40);
                    }
                    else
                    {
                        width = (int)(size.Width + 80);
                    }
                }
                else if (LanguageChange2.getLanguageFromText(tmpcontext, LangeuageEnum2.Chinese) == LangeuageEnum2.Korean)
                {
                    width = (int)(size.Width + 60);
                }
                else if (LanguageChange2.getLanguageFromText(tmpcontext, LangeuageEnum2.Chinese) == LangeuageEnum2.Mongolian)
                {
                    width = (int)(size.Width + 10);
                }
                else if (LanguageChange2.getLanguageFromText(tmpcontext, LangeuageEnum2.Chinese) == LangeuageEnum2.Uyghur)
                {
                    width = (int)(size.Width  );
                }
                else
                {
                    width = (int)(size.Width + 30);
                }
            }
            else
            {
                // Long messages measure the first _perlinechar characters of segment 0 and add 10,
                // replacing the _perlinechar × charper product. Substring needs segment 0 to have
                // at least that many characters.
                width = _perlinechar * charper;
                SizeF size = g.MeasureString(msgContext.Split(new string[] { SplitHandler.splitchar }, System.StringSplitOptions.None)[0].Substring(0, _perlinechar), tmpFont);
                width = (int)(size.Width + 10);
            }
            // With an image, the width is the smaller of the thumbnail width and the control's
            // current Width.
            if (imgContext != null)
            {
                if (imgContext.Width > Width)
                {
                    width = Width;
                }
                else
                {
                    width = imgContext.Width;
                }
            }

            g.Dispose();
            return width;
        }
        /// <summary>
        /// 计算消息占用的行数(除汉字之外)
        /// </summary>
        /// <returns></returns>
        private int MessageLineCount()
        {
            // Counts bytes under Encoding.Default, so multi-byte characters count more than once
            // and the result depends on the system's default encoding.
            string[] arrayStr = msgContext.Split(new string[] { SplitHandler.splitchar }, System.StringSplitOptions.None);
            int charcount = Encoding.Default.GetByteCount(arrayStr[0]);
            // E.g. 100 bytes with _perlinechar 45 gives ceil(2.22) = 3 lines. Text detected as
            // Chinese is halved first, so 130 bytes with _perlinechar 30 gives ceil(2.17) = 3.
            int perlines = (int)Math.Ceiling(charcount * 1.0 / _perlinechar);
            // White space is trimmed from both ends before detection.
            LangeuageEnum2 tmpLan = LanguageChange2.getLanguageFromText(arrayStr[0].TrimStart().TrimEnd(), LangeuageEnum2.Chinese);
            if (tmpLan == LangeuageEnum2.Chinese)
            {
                perlines = (int)Math.Ceiling(charcount * 1.0d / 2 / _perlinechar);
            }
            // Side effect: every call resets _lineheight from the detected language, replacing any
            // value a constructor chose.
            _lineheight = CalLineHeight(tmpLan);
            return perlines;
        }
        /// <summary>
        /// 基于字符的编码类别，来设定每行的高度
        /// </summary>
        /// <param name="lagEnum"></param>
        /// <returns></returns>
        private int CalLineHeight(LangeuageEnum2 lagEnum)
        {

            // The starting 25 is never returned because the default branch assigns 23; the listed
            // languages get values from 15 to 22.
            int height = 25;
            switch (lagEnum)
            {
                case LangeuageEnum2.Chinese:
                    height = 20;
                    break;
                case LangeuageEnum2.Mongolian:
                    height = 15;
                    break;
                case LangeuageEnum2.Tibetan:
                    height = 20;
                    break;
                case LangeuageEnum2.Uyghur:
                    height = 15;
                    break;
                case LangeuageEnum2.Kazakh:
                    height = 22;
                    break;
                case LangeuageEnum2.Korean:
                    height = 16;
                    break;
                case LangeuageEnum2.Yi:
                    height = 22;
                    break;
                default:
                    height = 23;
                    break;
            }
            return height;

        }
        /// <summary>
        /// 消息占用的行数(汉字)
        /// </summary>
        /// <returns></returns>
        private int MessageHanZiLineCount()
        {
            // Counts only the lines of the second segment; a context with a single segment gives
            // 0.
            string[] arrayStr = msgContext.Split(new string[] { SplitHandler.splitchar }, System.StringSplitOptions.None);
            if (arrayStr.Length > 1)
            {
                try
                {
                    // An empty second segment borrows the third. When there is no third, the
                    // IndexOutOfRangeException is swallowed and the empty segment is counted,
                    // giving 0 bytes and 0 lines.
                    if (string.IsNullOrEmpty(arrayStr[1]))
                    {
                        // 回滚方案
                        arrayStr[1] = arrayStr[2];
                    }
                }
                catch (Exception)
                {


                }

                int charcount = Encoding.Default.GetByteCount(arrayStr[1]);
                // Unlike MessageLineCount, Chinese text is not halved here, e.g. 140 bytes at
                // _perlinechar 70 is 2 lines.
                int perlines = (int)Math.Ceiling(charcount * 1.0 / _perlinechar);

                LangeuageEnum2 tmpLan = LanguageChange2.getLanguageFromText(arrayStr[1].TrimStart().TrimEnd(), LangeuageEnum2.Chinese);
                // Side effect: sets _hanziheight, which InitHeight reads right after calling this
                // method.
                _hanziheight = CalLineHeight(tmpLan);
                return perlines;
            }
            else
            {
                return 0;
            }
        }

        private void picICO_Click(object sender, EventArgs e)
        {
            onUCShowInfo(Uid);
        }

        /// <summary>
        /// 计算聊天内容的长和宽
        /// </summary>
        /// <param name="tmpcontext"></param>
        /// <returns></returns>
        public Size getSize(string tmpcontext)
        {
            // A temporary text box with AutoSize off supplies the Graphics for measuring and is
            // disposed before returning.
            TextBox txt = new TextBox();
            txt.AutoSize = false;
            txt.WordWrap = true;
            txt.Multiline = true;
            txt.BorderStyle = BorderStyle.None;
            txt.ReadOnly = true;

            Size result;

            using (Graphics g = txt.CreateGraphics())
            {

               
                // Measurement wraps at ucwidth, so the result depends on ucwidth at the moment of
                // the call; Init narrows ucwidth before measuring the message.
                String[] tmparray = tmpcontext.Split(new string[] { SplitHandler.splitchar }, System.StringSplitOptions.None);


                // Two segments: the first is measured at size 10 and the second at 10 if Chinese
                // or 12 otherwise.
                if (tmparray.Length >= 2)
                {
                    if (LanguageChange2.getLanguageFromText(tmparray[0], LangeuageEnum2.Chinese) == LangeuageEnum2.Chinese)
                    {

                        txt.Text = tmparray[0];
                        using (Font font = new Font("宋体", 10, FontStyle.Regular)) result = TextRenderer.MeasureText(g, tmparray[0], font, new Size(ucwidth, int.MaxValue), TextFormatFlags.TextBoxControl | TextFormatFlags.WordBreak);
                        txt.GetLineFromCharIndex(txt.TextLength);
                        result = new Size(result.Width, result.Height);
                    }
                    else
                    {
                        using (Font font = new Font("宋体", 10, FontStyle.Regular)) result = TextRenderer.MeasureText(g, tmparray[0], font, new Size(ucwidth, int.MaxValue), TextFormatFlags.TextBoxControl | TextFormatFlags.WordBreak);
                    }
                    Size second = new Size(0,0);
                    if (LanguageChange2.getLanguageFromText(tmparray[1], LangeuageEnum2.Chinese) == LangeuageEnum2.Chinese)
                    {
                        txt.Text = tmparray[1];
                        using (Font font = new Font("宋体", 10, FontStyle.Regular)) second = TextRenderer.MeasureText(g, tmparray[1], font, new Size(ucwidth, int.MaxValue), TextFormatFlags.TextBoxControl | TextFormatFlags.WordBreak);
                        txt.GetLineFromCharIndex(txt.TextLength);
                        second = new Size(second.Width, second.Height);
                    }
                    else
                    {
                        using (Font font = new Font("宋体", 12, FontStyle.Regular)) second= TextRenderer.MeasureText(g, tmparray[1], font, new Size(ucwidth, int.MaxValue), TextFormatFlags.TextBoxControl | TextFormatFlags.WordBreak);
                    }
                        // The width becomes the wider of the two, plus 10 when the second is
                        // wider, and the heights add; e.g. 120×16 and 200×19 give 210×35.
                        if (result.Width < second.Width)
                        {
                            result.Width = second.Width + 10;
                        }
                    result.Height += second.Height;
                    

                }
                else
                {
                    // A single segment is measured at size 12 in both language branches.
                    if (LanguageChange2.getLanguageFromText(tmparray[0], LangeuageEnum2.Chinese) == LangeuageEnum2.Chinese)
                    {
                        txt.Text = tmparray[0];
                        using (Font font = new Font("宋体", 12, FontStyle.Regular)) result = TextRenderer.MeasureText(g, tmparray[0], font, new Size(ucwidth, int.MaxValue), TextFormatFlags.TextBoxControl | TextFormatFlags.WordBreak);
                        txt.GetLineFromCharIndex(txt.TextLength);
                        result = new Size(result.Width, result.Height);
                    }
                    else
                    {
                        using (Font font = new Font("宋体", 12, FontStyle.Regular)) result = TextRenderer.MeasureText(g, tmparray[0], font, new Size(ucwidth, int.MaxValue), TextFormatFlags.TextBoxControl | TextFormatFlags.WordBreak);
                    }
                    
                }

            }
            txt.Size = result;
            txt.Text = tmpcontext;
            txt.SelectionLength = 0;
            result = txt.Size;
            txt.Dispose();
            return result;
        }

        private TextBox gerReturn(string msgcontext)
        {
            // Returns a new read-only, borderless, word-wrapping box sized by TextRenderer. The
            // caller owns it and must add it to a parent or dispose it.
            TextBox txt = new TextBox();
            txt.AutoSize = true;
            txt.WordWrap = true;
            txt.Multiline = true;
            txt.BorderStyle = BorderStyle.None;
            txt.ReadOnly = true;
            txt.BackColor = reseaveColor;
            Size result;
            using (Graphics g = txt.CreateGraphics())
            {
                // The measuring font and the display font differ: Chinese is measured in 宋体 10 but
                // shown in 宋体 14, Uyghur is measured at 14 and shown in tmpFont right to left, and
                // other text is measured at 12 and shown in tmpFont.
                if (LanguageChange2.getLanguageFromText(msgcontext, LangeuageEnum2.Chinese) == LangeuageEnum2.Chinese)
                {
                    using (Font font = new Font("宋体", 10, FontStyle.Regular)) result = TextRenderer.MeasureText(g, msgcontext, font, new Size(ucwidth, int.MaxValue), TextFormatFlags.TextBoxControl | TextFormatFlags.WordBreak);
                    txt.Font = new Font("宋体", 14f, FontStyle.Regular);
                    txt.Text = msgcontext;
                    
                }
                else if (LanguageChange2.getLanguageFromText(msgcontext, LangeuageEnum2.Chinese) == LangeuageEnum2.Uyghur)
                {
                    using (Font font = new Font("宋体", 14, FontStyle.Regular)) result = TextRenderer.MeasureText(g, msgcontext, font, new Size(ucwidth, int.MaxValue), TextFormatFlags.TextBoxControl | TextFormatFlags.WordBreak);
                    txt.Font = tmpFont;
                    txt.Text = msgcontext;
                    txt.RightToLeft = RightToLeft.Yes;
                }
                else
                {

                    using (Font font = new Font("宋体", 12, FontStyle.Regular)) result = TextRenderer.MeasureText(g, msgcontext, font, new Size(ucwidth, int.MaxValue), TextFormatFlags.TextBoxControl | TextFormatFlags.WordBreak);
                    txt.Font = tmpFont;
                    txt.Text = msgcontext;
                }

            }
            // The box size comes from the measurement, wrapped at ucwidth, not from the font the
            // box actually displays.
            txt.Size = result;
            txt.SelectionLength = 0;
            return txt;
        }

        /// <summary>
        /// Redraws the bubble on panel2 at every paint; the text boxes and picture are separate
        /// child controls drawn on top of it.
        /// </summary>
        private void panel2_Paint(object sender, PaintEventArgs e)
        {
            DrawBackColor(e.Graphics);
        }

        /// <summary>
        /// Paints the bubble in reseaveColor behind the text boxes, with its pointer on the left
        /// for received messages and on the right for sent ones.
        /// </summary>
        private void DrawBackColor(Graphics g)
        {
            // Two overlapping rectangles give stepped corners: one inset 4 pixels at the sides and
            // 1 at top and bottom, the other inset 6 at the sides and covering the full panel
            // height. Width is this control's width, while heights come from panel2.
            int left = 4;
            int top = 2;
            Brush b = new SolidBrush(reseaveColor);
            // Sent messages get a triangle from x = Width − 4 (y from 2 to 8) pointing out to
            // Width at y 4; received messages mirror it on the left edge.
            Point[] points = new Point[] { new Point(Width - left, top), new Point(Width - left, top * 4), new Point(Width, top * 2) };
            if (msgtype == MsgType.Reseave)
            {
                points = new Point[] { new Point(0, top * 2), new Point(left, top), new Point(left, top * 4) };
            }
            g.FillRectangle(b, left, top / 2, Width - left * 2, panel2.Height - top);
            g.FillRectangle(b, left * 3 / 2, 0, Width - left * 3, panel2.Height);
            g.FillPolygon(b, points);
            b.Dispose();
        }
        #endregion

        #region 自动创建的方法
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器
        /// 修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            panel2 = new System.Windows.Forms.Panel();
            lblname = new System.Windows.Forms.Label();
            this.SuspendLayout();
            //
            // panel2
            //
            panel2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            panel2.AutoSize = true;
            panel2.BackColor = System.Drawing.Color.Transparent;
            panel2.Location = new System.Drawing.Point(0, 21);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(181, 36);
            panel2.TabIndex = 2;
            panel2.Paint += new PaintEventHandler(panel2_Paint);
            //
            // lblname
            //
            lblname.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                            | AnchorStyles.Right)));
            lblname.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            lblname.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(158)))), ((int)(((byte)(255)))));
            lblname.Location = new System.Drawing.Point(-2, 3);
            lblname.Name = "lblname";
            lblname.Size = new System.Drawing.Size(175, 16);
            lblname.TabIndex = 3;
            lblname.Text = "张三";
            // 
            // msgReseaveChatPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(panel2);
            this.Controls.Add(lblname);
            this.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.Name = "msgReseaveChatPanel";
            this.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.Size = new System.Drawing.Size(182, 58);
            this.ResumeLayout(false);
            this.PerformLayout();
        }



        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Hosts the picture or the text boxes; its Paint handler draws the bubble, and its height
        /// drives the control's final height in Init.
        /// </summary>
        private System.Windows.Forms.Panel panel2;
        /// <summary>
        /// Shows the sender name above panel2; constructors may override its designer colour.
        /// </summary>
        private System.Windows.Forms.Label lblname;

        #endregion
        #endregion
    }
}
