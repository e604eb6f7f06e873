/*
 * Builds one chat message bubble as a WinForms user control: an avatar, a sender name label, and
 * panel2, which holds either a thumbnail picture or one or two read-only TextBoxes cut from the
 * message text at SplitHandler.splitchar. The constructors store their inputs, shrink the image to
 * a 100×100 thumbnail, and (the second one) tune the per-line character and line-height hints from
 * the detected language before calling Init. Init measures text with getSize and gerReturn, builds
 * panel2's children for MsgType.Send or MsgType.Reseave, and sets the control's final size.
 * InitHeight and InitWidth are separate public estimates for the hosting list; MessageLineCount
 * and MessageHanZiLineCount overwrite _lineheight and _hanziheight as side effects, so heights are
 * read only after those calls. panel2 paints a rounded bubble with a pointer, and clicking the
 * picture or the avatar raises OnShowPic or OnUCShowInfo with Uid.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using IMComm;
using IMComm.LanguageAction;
using System.Text.RegularExpressions;
using Glass;




namespace WindowsApplication1.UCControl
{
    /// <summary>
    /// 聊天内容控件（左侧）
    /// </summary>
    public partial class ReseaveChatPanel : UserControl
    {
        public event UCShowPic OnShowPic;
        /// <summary>
        /// Raises OnShowPic only when a handler is attached; it is reached through
        /// pictureBox1_Click on received images.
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
        /// Raises OnUCShowInfo only when a handler is attached; picICO_Click calls it with this
        /// control's Uid.
        /// </summary>
        private void onUCShowInfo(string uid)
        {
            if (OnUCShowInfo != null)
            {
                OnUCShowInfo(uid);
            }
        }

        #region 属性赋值
        /// <summary>
        /// Background colour given to every TextBox that gerReturn builds, so the text blends into
        /// the bubble painted by DrawBackColor.
        /// </summary>
        private Color reseaveColor = Color.FromArgb(202, 207, 211);
        private MsgType msgtype;
        private Image ico;
        private Image imgContext;
        private string username;
        private string msgContext;
        private int ucwidth;


        /// <summary>
        /// Used by InitHeight for the first text part; MessageLineCount overwrites it through
        /// CalLineHeight every time it runs.
        /// </summary>
        private int _lineheight = 22;  //行高 
        /// <summary>
        /// Used by InitHeight for the second text part; MessageHanZiLineCount overwrites it through
        /// CalLineHeight before InitHeight reads it.
        /// </summary>
        private int _hanziheight = 25;  //行高 
        /// <summary>
        /// Divisor that turns an Encoding.Default byte count into a line count; the second
        /// constructor may lower it to 45, 30, 40 or 61.
        /// </summary>
        private int _perlinechar = 70;  //每行字符数
        /// <summary>
        /// Pixels per character; InitWidth multiplies it into its first estimate, which every
        /// branch there then overwrites.
        /// </summary>
        private int charper = 10;

        /// <summary>
        /// Only the second constructor sets this; gerReturn uses it for non-Chinese text and
        /// InitWidth uses it for measuring.
        /// </summary>
        private Font tmpFont;
        /// <summary>
        /// 本控件的用户UID
        /// </summary>
        private string _uid;
        public string Uid
        {
            get { return _uid; }
            set { _uid = value; }
        }
        #endregion

        /// <summary>
        /// UpdateImg forwards to this only while it is non-null.
        /// </summary>
        UChat uchat;
        /// <summary>
        /// Set only in the Reseave image branch of Init; showsuolietu uses it to swap the displayed
        /// image.
        /// </summary>
        PictureBox pic;
        #region 构造函数初始化
        /// <summary>
        /// 默认构造函数
        /// </summary>
        /// <param name="msgtype">聊天消息类型</param>
        /// <param name="imgIco">好友头像</param>
        /// <param name="name">好友名称</param>
        /// <param name="_imgContext">接收到的图片消息</param>
        /// <param name="context">接收到的文字消息</param>
        public ReseaveChatPanel(int width, MsgType _msgtype, Image imgIco, string name, Image _imgContext, string context)
        {
            // The designer controls must exist before Init adds children to panel2 and sets picICO
            // and lblname.
            InitializeComponent();
            // User painting with double buffering keeps the bubble redrawn by panel2_Paint from
            // flickering on resize.
            SetStyle(ControlStyles.UserPaint |
                ControlStyles.ResizeRedraw |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer, true);
            // Unlike the second constructor, this one keeps context as given, leaves tmpFont null
            // and applies no language-based tuning of _perlinechar or _lineheight.
            msgtype = _msgtype;
            ico = imgIco;
            imgContext = ImgThumbnail.GetThumbnail(_imgContext, 100, 100);
            username = name;
            msgContext = context;

            // ucwidth must be set before Init, which uses it as the wrap width for every
            // measurement and may shrink it.
            ucwidth = width;
            this.Init();
           
            lblname.Text = username;
        }
        /// <summary>
        /// 默认构造函数2
        /// </summary>
        /// <param name="msgtype">聊天消息类型</param>
        /// <param name="imgIco">好友头像</param>
        /// <param name="name">好友名称</param>
        /// <param name="_imgContext">接收到的图片消息</param>
        /// <param name="context">接收到的文字消息</param>
        public ReseaveChatPanel(int width, MsgType _msgtype, Image imgIco, string name, Image _imgContext, string context, Font f)
        {
            InitializeComponent();
            SetStyle(ControlStyles.UserPaint |
                ControlStyles.ResizeRedraw |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer, true);
            msgtype = _msgtype;
            ico = imgIco;
            imgContext = ImgThumbnail.GetThumbnail(_imgContext, 100, 100);
            username = name;
            // A null context becomes empty here, so the Split calls below always have a string to
            // work on.
            msgContext = context ?? "";
            try
            {
                // With three or more parts only the first and third are kept: "A sep B sep C"
                // becomes "A sep C", and any parts after the third are dropped as well.
                string[] tmpstring = msgContext.Split(new string[] { SplitHandler.splitchar }, StringSplitOptions.None);
                if (tmpstring.Length > 2)
                {
                    msgContext = tmpstring[0]+SplitHandler.splitchar+tmpstring[2];
                }
                // Index 1 throws when the text has no separator; control then jumps to the catch
                // block, which runs the same checks on part 0 alone.
                if (IsNumeric.IsNumber(msgContext.Split(new string[] { SplitHandler.splitchar }, StringSplitOptions.None)[1]))
                {
                    _perlinechar = 45;
                }
                // The language checks run in order after the numeric check, so a language match
                // overwrites the 45 set for a numeric second part.
                if (LanguageChange2.getLanguageFromText(msgContext.Split(new string[] { SplitHandler.splitchar }, StringSplitOptions.None)[0], LangeuageEnum2.Chinese) == LangeuageEnum2.Chinese)
                {
                    _perlinechar = 30;
                }
                if (LanguageChange2.getLanguageFromText(msgContext.Split(new string[] { SplitHandler.splitchar }, StringSplitOptions.None)[0], LangeuageEnum2.Chinese) == LangeuageEnum2.Korean)
                {
                    _perlinechar = 40;
                    _lineheight = 13;
                }
                if (LanguageChange2.getLanguageFromText(msgContext.Split(new string[] { SplitHandler.splitchar }, StringSplitOptions.None)[0], LangeuageEnum2.Chinese) == LangeuageEnum2.Uyghur)
                {
                    _perlinechar = 61;
                    _lineheight = 13;
                } 
            }
            catch (Exception)
            {
                // Fallback for text without a separator: the numeric test here looks at part 0,
                // since there is no part 1.
                if (IsNumeric.IsNumber(msgContext.Split(new string[] { SplitHandler.splitchar }, StringSplitOptions.None)[0]))
                {
                    _perlinechar = 45;
                }
                if (LanguageChange2.getLanguageFromText(msgContext.Split(new string[] { SplitHandler.splitchar }, StringSplitOptions.None)[0], LangeuageEnum2.Chinese) == LangeuageEnum2.Chinese)
                {
                    _perlinechar = 30;
                }
                if (LanguageChange2.getLanguageFromText(msgContext.Split(new string[] { SplitHandler.splitchar }, StringSplitOptions.None)[0], LangeuageEnum2.Chinese) == LangeuageEnum2.Korean)
                {
                    _perlinechar = 40;
                    _lineheight = 13;
                }
                if (LanguageChange2.getLanguageFromText(msgContext.Split(new string[] { SplitHandler.splitchar }, StringSplitOptions.None)[0], LangeuageEnum2.Chinese) == LangeuageEnum2.Uyghur)
                {
                    _perlinechar = 61;
                    _lineheight = 13;
                }
            }
            // ucwidth and tmpFont must both be set before Init, because getSize and gerReturn read
            // them.
            ucwidth = width;
            tmpFont = f;
            this.Init();
           
            lblname.Text = username;
        }
        /// <summary>
        /// 更新图片显示
        /// </summary>
        /// <param name="img"></param>
        public void UpdateImg(Image img)
        {
            // Replaces the image through uchat when one is set; otherwise the call does nothing.
            if (uchat != null)
            {
                uchat.updateImg(img);
            }
        }
        /// <summary>
        /// Swaps the image in the received-picture box; it has no effect when the message was text
        /// or was sent, since only the Reseave branch stores pic.
        /// </summary>
        public void showsuolietu(Image img)
        {
            if (pic != null)
            {
                pic.Image = img;
            }

        }
        /// <summary>
        /// 初始化控件
        /// </summary>
        private void Init()
        {
           
            // Runs once from a constructor: sets the avatar, picks a width from the image or the
            // text, then fills panel2 for the message direction and sizes the control.
            picICO.Image = ico;

            // An image message is as wide as its thumbnail, but never narrower than the sender
            // name.
            if (imgContext != null)
            {
                this.Width = imgContext.Size.Width;
                if (this.Width < getSize(username).Width)
                {
                    this.Width = getSize(username).Width;
                }
            }

            if (!string.IsNullOrEmpty(msgContext))
            {
                string[] str = msgContext.Split(new string[] { SplitHandler.splitchar }, StringSplitOptions.None);

                // When there is a second part, its length decides how much ucwidth shrinks before
                // the whole message is measured.
                if (str.Length >= 2)
                {
                    // This temporary TextBox is used only to count lines and is disposed below.
                    TextBox txttmp = gerReturn(str[1]);
                   

                    // GetLineFromCharIndex on the end of the text gives the zero-based index of
                    // the last line, so one-line text yields 0 and lint >= 2 means three or more
                    // lines.
                    int lint = txttmp.GetLineFromCharIndex(txttmp.TextLength);

                    // The threshold rises by one for each ASCII letter counted by ischarExists;
                    // "ab中" gives 69 + 2 = 71.
                    int tmpint = 69;
                    if (ischarExists(str[1]) > 0) {
                        tmpint += ischarExists(str[1]);
                    }

                    if (lint >= 2 || txttmp.Text.Length >= tmpint || txttmp.Text.Length >= 36)
                    {
                        // Long second parts shrink the wrap width sharply: with ucwidth 800 this
                        // gives 800 - (300 / 3) - 100 = 600; short ones lose only 20 pixels.
                        ucwidth = ucwidth - (ucwidth - 500) / 3 - 100;
                    }
                    else {
                        ucwidth -= 20;
                    }
                    txttmp.Dispose();
                }

                // getSize now wraps at the reduced ucwidth; its width is clamped to ucwidth and
                // then raised to at least the width of the name.
                this.Width = getSize(msgContext).Width;
                if (this.Width > ucwidth)
                {
                    this.Width = ucwidth;
                }
                if (this.Width < getSize(username).Width)
                {
                    this.Width = getSize(username).Width;
                }              
            }
            // Fixes the avatar at 32×32, replacing the designer's 32×31.
            picICO.Size = new Size(32, 32);

            if (msgtype == MsgType.Send)
            {
                lblname.Text = username;
                if (imgContext != null)
                {
                    // This local shadows the field pic, so showsuolietu never reaches images shown
                    // in the Send branch.
                    PictureBox pic = new PictureBox();
                    pic.BackColor = Color.Transparent;
                    pic.Image = imgContext;
                    pic.SizeMode = PictureBoxSizeMode.StretchImage;
                    pic.Dock = DockStyle.Fill;
                    
                    pic.Location = new Point(panel2.Width - imgContext.Width, 0);
                    panel2.Controls.Add(pic);
                }
                else
                {
                    // Sent text: part 0 is docked at the top and part 1, if present, at the
                    // bottom, both widened to the wider of the two.
                    string[] arraymsg = msgContext.Split(new string[] { SplitHandler.splitchar }, StringSplitOptions.None);

                    TextBox txt = gerReturn(arraymsg[0]);
                    // Right-clicking a sent text selects all of it, through control_MouseDown.
                    txt.MouseDown += new MouseEventHandler(control_MouseDown);
                    txt.Location = new Point(10, 10);
                    int panelheight = txt.Height;
                    txt.Dock = DockStyle.Top;

                    TextBox txt2 = null;
                    if (arraymsg.Length > 1)
                    {
                        txt2 = gerReturn(arraymsg[1]);
                        txt2.MouseDown += new MouseEventHandler(control_MouseDown);
                        if (txt2.Width > txt.Width)
                        {
                            txt.Width = txt2.Width;
                        }
                        else {                         
                            txt2.Width = txt.Width;
                        }
                        panelheight += txt2.Height;
                    }                 

                    // panel2 height is the sum of both text heights; the Send path adds 6 more
                    // when the second part spans three lines or fewer, then 20 of padding.
                    panel2.Height = panelheight;

                    panel2.Controls.Add(txt);
                    if (txt2 != null)
                    {                        
                        txt2.Dock = DockStyle.Bottom;
                        // Zero-based index of the last line, so linecount <= 2 covers up to three
                        // visible lines.
                        int linecount = txt2.GetLineFromCharIndex(txt2.TextLength);

                        if (linecount <= 2) {
                            panelheight += 6;
                        }

                        panel2.Height = panelheight + 20;
                        panel2.Controls.Add(txt2);                     
                    }
                   
                }
            }
            else if (msgtype == MsgType.Reseave)
            {
                // Received messages store the picture in the field pic so that showsuolietu and
                // the click handler can work with it later.
                lblname.Text = username;
                if (imgContext != null)
                {
                    pic = new PictureBox();

                    pic.BackColor = Color.Transparent;

                    pic.Image = imgContext;
                    // Thumbnails narrower than 50 pixels are centred at their own size; wider ones
                    // are zoomed to fit while keeping their aspect ratio.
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
                    pic.Location = new Point(panel2.Width - imgContext.Width, 0);
                    
                    // panel2 takes the thumbnail's height; the final sizing at the end of Init
                    // adds 26 to it.
                    panel2.Height = imgContext.Height;
                    panel2.Controls.Add(pic);
                }
                else
                {
                    string[] arraymsg = msgContext.Split(new string[] { SplitHandler.splitchar }, StringSplitOptions.None);

                    // With a blank text, or both parts blank, a 5×20 placeholder is shown. The early
                    // return skips the final sizing and uses +70 and +30 instead of +50 and +26.
                    if (arraymsg[0].Trim().Length <= 0 && (arraymsg.Length < 2 || arraymsg[1].Trim().Length<=0))
                    {
                        TextBox tmp = gerReturn(arraymsg[0].Trim());
                        tmp.Width = 5;
                        tmp.Height = 20;
                        tmp.Dock = DockStyle.Fill;
                        panel2.Size = tmp.Size;
                        panel2.Controls.Add(tmp);

                        this.Size = new Size(this.Width + 70, panel2.Height + 30);
                        return;
                    }

                    // panelheight starts with part 0's height even when part 0 is blank and later
                    // hidden, so that height still counts in the total.
                    TextBox txt = gerReturn(arraymsg[0]);
                    int panelheight = txt.Height;

                    int txtlinecount = txt.GetLineFromCharIndex(txt.TextLength);

                    // Text with more than three lines gains one pixel per line index; four lines
                    // (index 3) add 3 pixels.
                    if (txtlinecount > 2)
                    {
                        txt.Height += txtlinecount;
                    }

                    txt.Dock = DockStyle.Top;

                    TextBox txt2 = null;

                    if (arraymsg.Length > 1)
                    {
                        // Line breaks and outer spaces are removed from part 1 before it is
                        // measured, so it wraps only at ucwidth.
                        txt2 = gerReturn(arraymsg[1].Replace("\r\n", "").Trim());
                        // When part 1 is wider, part 0 becomes 10 pixels wider than it; otherwise
                        // part 1 is widened to match part 0.
                        if (txt2.Width > txt.Width)
                        {
                            txt.Width = txt2.Width + 10;
                        }
                        else
                        {
                            txt2.Width = txt.Width;
                        }
                        panelheight += txt2.Height;
                    }                  
                    
                    // A blank part 0 is not added to panel2 and its height is set to 0; only part
                    // 1 is shown.
                    if (arraymsg[0].Trim().Length > 0)
                    {
                        panel2.Controls.Add(txt);
                    }
                    else {
                        txt.Height = 0;
                    }
                    
                    if (txt2 != null)
                    {
                        int txt2linecount =  txt2.GetLineFromCharIndex(txt2.TextLength);
                        txt2.Dock = DockStyle.Bottom;
                        
                        // Long second parts with more than six lines and over 36 characters lose 2
                        // pixels per line index: index 8 removes 16 from both the box and the
                        // panel.
                        if (txt2linecount > 5 && txt2.TextLength > 36) {
                            txt2.Height -= txt2linecount *2;
                            panelheight -= txt2linecount*2;
                        }

                        // panel2 height is set here only when there is a second part; with one
                        // part, panel2 keeps whatever height it already has.
                        panel2.Height = panelheight;
                        panel2.Controls.Add(txt2);
                    }
                   
                }
            }
            // Adds 50 pixels of width for the avatar column and 26 of height for the name row
            // above panel2.
            this.Size = new Size(this.Width + 50, panel2.Height + 26);
        }

        /// <summary>
        /// Hooked up only for sent text boxes: a right click selects the whole text.
        /// </summary>
        void control_MouseDown(object sender, MouseEventArgs e)
        {
            TextBox txt = (TextBox)sender;
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                txt.SelectAll();
            }
        }
        /// <summary>
        /// 统计英文字母出现的次数
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public int ischarExists(string str) {
            // Counts ASCII letters only: "Hi 你好 2" gives 2, and an empty string gives 0.
            Regex rex = new Regex("[a-zA-Z]");
            return rex.Matches(str).Count;
        }

        /// <summary>
        /// 聊天时,授权列表显示图片
        /// </summary>
        private void pictureBox1_Click(object sender, EventArgs e)
        {
            // Clicking a received picture raises OnShowPic with this control's Uid.
            uchat_OnShowPic();
        }
        void uchat_OnShowPic()
        {
            onShowPic(Uid);
        }
        /// <summary>
        /// 计算对话框的高度
        /// </summary>
        /// <returns></returns>
        public int InitHeight()
        {
            //计算高度            
            int intheight = 0;
            // MessageLineCount must run before _lineheight is read, since it resets _lineheight
            // for the detected language of part 0.
            this.CreateGraphics().Dispose();
            // Short messages of one or two lines: one line height plus 20, plus the second part's
            // lines. English part 0 with a two-line Chinese part 1 gives 23 + 20 + 2 × 20 + 3 =
            // 86.
            if (MessageLineCount() <= 2)
            {
                intheight = _lineheight + 20;

                // MessageHanZiLineCount is called before _hanziheight is read in the next
                // expression, so that height already matches part 1's language.
                if (MessageHanZiLineCount() > 0)
                {
                    intheight = intheight + MessageHanZiLineCount() * _hanziheight + 3;
                }
            }
            else
            {
                // Longer messages use _lineheight for both parts: four English lines plus two
                // lines in part 1 give 4 × 23 + 2 × 23 = 138, plus 30 because 0 < 2 < 3, so 168.
                intheight = MessageLineCount() * _lineheight + MessageHanZiLineCount() * _lineheight;

                if (MessageHanZiLineCount() < 3 && MessageHanZiLineCount() > 0)
                {
                    intheight = intheight + 30;
                }
            }
            // An image message uses the thumbnail height, replacing any text estimate.
            if (imgContext != null)
            {
                intheight = imgContext.Height;
            }

            return intheight;
        }

        /// <summary>
        /// 计算宽度
        /// </summary>
        /// <returns></returns>
        public int InitWidth()
        {
            // This Graphics is disposed at the end; it is used only for MeasureString with
            // tmpFont, which only the second constructor sets.
            Graphics graph = this.CreateGraphics();
            int intWidth = 0;
            if (MessageLineCount() <= 2)
            {
                // Short text: the byte-count estimate is replaced in every language branch by the
                // measured width of part 0 plus a language-specific margin.
                intWidth = Encoding.Default.GetByteCount(msgContext.Split(new string[] { SplitHandler.splitchar }, StringSplitOptions.None)[0]) * charper;
                SizeF sf1 = graph.MeasureString(msgContext.Split(new string[] { SplitHandler.splitchar }, StringSplitOptions.None)[0], tmpFont);
                string strContext = msgContext.Split(new string[] { SplitHandler.splitchar }, StringSplitOptions.None)[0];
                // English gets 40 pixels of margin under 60 pixels of text and 80 at or above it;
                // Korean 60, Mongolian 10, Uyghur none, and any other language 30.
                if (LanguageChange2.getLanguageFromText(strContext, LangeuageEnum2.Chinese) == LangeuageEnum2.English)
                {
                    if (sf1.Width < 60)
                    {
                        intWidth = (int)(sf1.Width + 40);
                    }
                    else
                    {
                        intWidth = (int)(sf1.Width + 80);
                    }
                }
                else if (LanguageChange2.getLanguageFromText(strContext, LangeuageEnum2.Chinese) == LangeuageEnum2.Korean)
                {
                    intWidth = (int)(sf1.Width + 60);
                }
                else if (LanguageChange2.getLanguageFromText(strContext, LangeuageEnum2.Chinese) == LangeuageEnum2.Mongolian)
                {
                    intWidth = (int)(sf1.Width + 10);
                }
                else if (LanguageChange2.getLanguageFromText(strContext, LangeuageEnum2.Chinese) == LangeuageEnum2.Uyghur)
                {
                    intWidth = (int)(sf1.Width);
                }
                else
                {
                    intWidth = (int)(sf1.Width + 30);
                }
            }
            else
            {
                // Longer text: the width is that of the first _perlinechar characters of part 0
                // plus 10; the product computed here is replaced right after.
                intWidth = _perlinechar * charper;
                SizeF sf2 = graph.MeasureString(msgContext.Split(new string[] { SplitHandler.splitchar }, StringSplitOptions.None)[0].Substring(0, _perlinechar), tmpFont);
                intWidth = (int)(sf2.Width + 10);
            }
            // An image message uses the thumbnail width, capped at the control's current width.
            if (imgContext != null)
            {
                if (imgContext.Width > this.Width)
                {
                    intWidth = this.Width;
                }
                else
                {
                    intWidth = imgContext.Width;
                }
            }
            graph.Dispose();
            return intWidth;

        }

        /// <summary>
        /// 返回但会消息中的换行数量
        /// </summary>
        /// <returns></returns>
        private int MessageLineCount()
        {
            // Estimates the line count of part 0 as ceil(bytes / _perlinechar): 150 bytes with 70
            // per line gives 3, and an empty part gives 0.
            string[] msgcontexts = msgContext.Split(new string[] { SplitHandler.splitchar }, StringSplitOptions.None);
            int LineCount = Encoding.Default.GetByteCount(msgcontexts[0]);
            int LineCounts = (int)Math.Ceiling((LineCount) * 1.0 / _perlinechar);
            LangeuageEnum2 lagEnum = LanguageChange2.getLanguageFromText(msgcontexts[0].TrimStart().TrimEnd(), LangeuageEnum2.Chinese);
            if (lagEnum == LangeuageEnum2.Chinese)
            {
                // Chinese text halves the byte count first: 150 bytes with _perlinechar 30 gives
                // ceil(2.5) = 3.
                LineCounts = (int)Math.Ceiling((LineCount) * 1.0 / 2 / _perlinechar);
            }
            // Side effect that InitHeight depends on: _lineheight now follows part 0's language.
            _lineheight = CalLineHeight(lagEnum);
            return LineCounts;
        }
        /// <summary>
        /// 计算不同语言点的行高
        /// </summary>
        /// <param name="lagEnum"></param>
        /// <returns></returns>
        private int CalLineHeight(LangeuageEnum2 lagEnum)
        {
            // Line height in pixels per detected language; any unlisted language uses 23.
            switch (lagEnum)
            {
                case LangeuageEnum2.Chinese:
                    {
                        return 20;
                    }
                    //中文
                case LangeuageEnum2.Mongolian:
                    {
                        return 15;
                    }
                    //蒙古
                case LangeuageEnum2.Tibetan:
                    {
                        return 20;
                    }
                    //藏语
                case LangeuageEnum2.Uyghur:
                    {
                        return 15;
                    }
                    //维语
                case LangeuageEnum2.Kazakh:
                    {
                        return 22;
                    }
                    //哈萨克语
                case LangeuageEnum2.Korean:
                    {
                        return 16;
                    }
                    //韩文
                case LangeuageEnum2.English:
                    {
                        return 23;
                    }
                    //英文
                case LangeuageEnum2.Yi:
                    {
                        return 22;
                    }
                    //彝文
                default:
                    {
                        return 23;
                    }
            }
        }
        /// <summary>
        /// 信息正文换行数量
        /// </summary>
        /// <returns></returns>
        private int MessageHanZiLineCount()
        {

            // Counts lines of part 1 the same way as MessageLineCount, without the Chinese
            // halving; with no separator it returns 0.
            string[] msgcontexts = msgContext.Split(new string[] { SplitHandler.splitchar }, StringSplitOptions.None);

            if (msgcontexts.Length > 1)
            {
                try
                {
                    // An empty part 1 is replaced by part 2 if there is one; the empty catch
                    // leaves it empty when there is no third part.
                    if (string.IsNullOrEmpty(msgcontexts[1]))
                    {
                        msgcontexts[1] = msgcontexts[2];
                    }
                }
                catch (Exception)
                {
                }
                // Example: 100 bytes with _perlinechar 45 gives ceil(2.22) = 3 lines.
                int LineCount = Encoding.Default.GetByteCount(msgcontexts[1]);
                int LineCounts = (int)Math.Ceiling((LineCount) * 1.0 / _perlinechar);
                LangeuageEnum2 lagEnum = LanguageChange2.getLanguageFromText(msgcontexts[1].TrimStart().TrimEnd(), LangeuageEnum2.Chinese);
                // Side effect: _hanziheight now follows part 1's language, ready for InitHeight.
                _hanziheight = CalLineHeight(lagEnum);
                return LineCounts;
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// 头像点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void picICO_Click(object sender, EventArgs e)
        {
            onUCShowInfo(Uid);
        }

        /// <summary>
        /// 获取文本框长度
        /// </summary>
        /// <param name="tmpcontext"></param>
        /// <returns></returns>
        public Size getSize(string tmpcontext)
        {
            // The throwaway TextBox provides a Graphics for TextRenderer and is disposed before
            // returning; the result is the measured text box size for the given string.
            TextBox txt = new TextBox();
            txt.AutoSize = false;
            txt.WordWrap = true;
            txt.Multiline = true;
            txt.BorderStyle = BorderStyle.None;
            txt.ReadOnly = true;
            Size size= new Size();
            using (Graphics graph = txt.CreateGraphics())
            {
                // With a separator, part 0 is measured at 宋体 10 and part 1 at 10 (Chinese) or 12
                // (other languages), both wrapped at ucwidth.
                string[] strarray = tmpcontext.Split(new string[] { SplitHandler.splitchar }, StringSplitOptions.None);
                if (strarray.Length >= 2)
                {
                    if (LanguageChange2.getLanguageFromText(strarray[0], LangeuageEnum2.Chinese) == LangeuageEnum2.Chinese)
                    {
                        txt.Text = strarray[0];
                        using (Font font = new Font("宋体", 10, FontStyle.Regular)) size = TextRenderer.MeasureText(graph, strarray[0], font, new Size(ucwidth, int.MaxValue), TextFormatFlags.WordBreak | TextFormatFlags.TextBoxControl);                      
                        txt.GetLineFromCharIndex(txt.TextLength);
                        size = new Size(size.Width, size.Height);
                    }
                    else
                    {
                        using (Font font = new Font("宋体", 10, FontStyle.Regular)) size = TextRenderer.MeasureText(graph, strarray[0], font, new Size(ucwidth, int.MaxValue), TextFormatFlags.WordBreak | TextFormatFlags.TextBoxControl);                       
                    }

                    Size size2 = new Size(0, 0);
                    if (LanguageChange2.getLanguageFromText(strarray[1], LangeuageEnum2.Chinese) == LangeuageEnum2.Chinese)
                    {
                        txt.Text = strarray[1];
                        using (Font font = new Font("宋体", 10, FontStyle.Regular)) size2 = TextRenderer.MeasureText(graph, strarray[1], font, new Size(ucwidth, int.MaxValue), TextFormatFlags.WordBreak | TextFormatFlags.TextBoxControl);
                        int linecount = txt.GetLineFromCharIndex(txt.TextLength);
                        size2 = new Size(size2.Width, size2.Height);
                       
                    }
                    else
                    {
                        using (Font font = new Font("宋体", 12, FontStyle.Regular)) size2 = TextRenderer.MeasureText(graph, strarray[1], font, new Size(ucwidth, int.MaxValue), TextFormatFlags.WordBreak | TextFormatFlags.TextBoxControl);                       
                    }

                    // Combines the two parts: the width is the wider one (plus 10 when part 1 is
                    // wider) and the heights add up. Parts 120×20 and 200×40 give 210×60.
                    if (size.Width < size2.Width)
                    {
                        size.Width = size2.Width + 10;
                    }
                    size.Height += size2.Height;
                }
                else
                {
                    // Without a separator the whole text is measured at 宋体 12 whatever its
                    // language.
                    if (LanguageChange2.getLanguageFromText(strarray[0], LangeuageEnum2.Chinese) == LangeuageEnum2.Chinese)
                    {
                        txt.Text = strarray[0];
                        using (Font font = new Font("宋体", 12, FontStyle.Regular)) size = TextRenderer.MeasureText(graph, strarray[0], font, new Size(ucwidth, int.MaxValue), TextFormatFlags.WordBreak | TextFormatFlags.TextBoxControl);
                        int linecount = txt.GetLineFromCharIndex(txt.TextLength);
                        size = new Size(size.Width  , size.Height);
                    }
                    else
                    {
                        using (Font font = new Font("宋体", 12, FontStyle.Regular)) size = TextRenderer.MeasureText(graph, strarray[0], font, new Size(ucwidth, int.MaxValue), TextFormatFlags.WordBreak | TextFormatFlags.TextBoxControl);
                    }
                }

            }
            // The measured size is given to the TextBox and read back as the result.
            txt.Size = size;
            txt.Text = tmpcontext;
            txt.SelectionLength = 0;            
            size = txt.Size;
            txt.Dispose();
            return size;
        }

        /// <summary>
        /// 获取对话框消息对象
        /// </summary>
        /// <param name="msgcontext"></param>
        /// <returns></returns>
        private TextBox gerReturn(string msgcontext)
        {

            // Returns a new TextBox that the caller owns: Init either adds it to panel2 or
            // disposes it.
            TextBox txt = new TextBox();
            txt.AutoSize = true;
            txt.WordWrap = true;
            txt.Multiline = true;
            txt.BorderStyle = BorderStyle.None;
            txt.ReadOnly = true;
            txt.BackColor = reseaveColor;
            Size size;
            using (Graphics graph = txt.CreateGraphics())
            {
                // Chinese text is measured at 宋体 10 but displayed at 宋体 14; other languages are
                // measured at 宋体 12 and displayed with tmpFont.
                if (LanguageChange2.getLanguageFromText(msgcontext, LangeuageEnum2.Chinese) == LangeuageEnum2.Chinese)
                {
                    using (Font font = new Font("宋体", 10, FontStyle.Regular)) size = TextRenderer.MeasureText(graph, msgcontext, font, new Size(ucwidth, int.MaxValue), TextFormatFlags.WordBreak | TextFormatFlags.TextBoxControl);

                    txt.Font = new Font("宋体", 14, FontStyle.Regular);
                    txt.Text = msgcontext;
                }
                else if (LanguageChange2.getLanguageFromText(msgcontext, LangeuageEnum2.Chinese) == LangeuageEnum2.Uyghur)
                {
                    using (Font font = new Font("宋体", 12, FontStyle.Regular)) size = TextRenderer.MeasureText(graph, msgcontext, font, new Size(ucwidth, int.MaxValue), TextFormatFlags.WordBreak | TextFormatFlags.TextBoxControl);
                    txt.Font = tmpFont;
                    txt.Text = msgcontext;
                    // Uyghur text is laid out right to left.
                    txt.RightToLeft = RightToLeft.Yes;
                }
                else
                {
                    using (Font font = new Font("宋体", 12, FontStyle.Regular)) size = TextRenderer.MeasureText(graph, msgcontext, font, new Size(ucwidth, int.MaxValue), TextFormatFlags.WordBreak | TextFormatFlags.TextBoxControl);
                    txt.Font = tmpFont;
                    txt.Text = msgcontext;
                }
            }
            // The box takes the size measured with wrapping at ucwidth, which is why Init adjusts
            // ucwidth before it creates boxes.
            txt.Size = size;
            txt.SelectionLength = 0;

            return txt;
        }
        #endregion


        /// <summary>
        /// Redraws the bubble behind panel2's children on every paint of panel2.
        /// </summary>
        private void panel2_Paint(object sender, PaintEventArgs e)
        {
            DrawBackColor(e.Graphics);
        }
        /// <summary>
        /// Paints a rounded bubble with a triangular pointer: grey pointing left for received
        /// messages, white pointing right for sent ones.
        /// </summary>
        private void DrawBackColor(Graphics g)
        {
            int left = 4;
            int top = 2;
            // Every path disposes this brush: the send branch before replacing it, and the final
            // line after all shapes are drawn.
            Brush brush = new SolidBrush(Color.FromArgb(202, 207, 212));
            Point[] p = new Point[3];
            if (msgtype == MsgType.Reseave)
            {
                // Received pointer: a triangle from x 0 to x 4, spanning y 2 to 8, on the left
                // edge.
                p[0] = new Point(0, top * 2);
                p[1] = new Point(left, top);
                p[2] = new Point(left, top * 4);
            }
            else
            {
                brush.Dispose();
                brush = new SolidBrush(Color.White);
                // Sent pointer: a triangle on the right edge from x Width - 4 to x Width, centred
                // at y 4.
                p[0] = new Point(this.Width - left, top);
                p[1] = new Point(this.Width - left, top * 3);
                p[2] = new Point(this.Width, top * 2);
            }
            // Coordinates use this control's Width and Height rather than panel2's, so anything
            // outside panel2 is clipped by its paint area. Four 4×2 ellipses round the corners.
            g.FillEllipse(brush, left, 0, left, top);
            g.FillEllipse(brush, this.Width - left * 2, 0, left, top);
            g.FillEllipse(brush, this.Width - left * 2, this.Height - top, left, top);
            g.FillEllipse(brush, left, this.Height - top, left, top);
            // Three rectangles fill the body and the top and bottom strips between the corner
            // ellipses.
            g.FillRectangle(brush, left, (int)(1.0 / 2 * top), this.Width - left * 2, this.Height - top);
            g.FillRectangle(brush, (int)(left * 1.5), 0, this.Width - left * 3, (int)(1.0 / 2 * top));
            g.FillRectangle(brush, (int)(left * 1.5), this.Height - (int)(1.0 / 2 * top), this.Width - left * 3, (int)(1.0 / 2 * top));
            g.FillPolygon(brush, p);
            brush.Dispose();
        }

        #region 组件设计器生成的代码
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes designer components when disposing is true; the thumbnail and measuring
            // fonts are not disposed here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReseaveChatPanel));
            this.picICO = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lblname = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.picICO)).BeginInit();
            this.SuspendLayout();
            // 
            // picICO
            // 
            this.picICO.Image = ((System.Drawing.Image)(resources.GetObject("picICO.Image")));
            this.picICO.Location = new System.Drawing.Point(4, 3);
            this.picICO.Name = "picICO";
            this.picICO.Size = new System.Drawing.Size(32, 31);
            this.picICO.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picICO.TabIndex = 0;
            this.picICO.TabStop = false;
            this.picICO.Click += new System.EventHandler(this.picICO_Click);
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(16, 60);
            this.panel1.TabIndex = 1;
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.AutoSize = true;
            this.panel2.BackColor = System.Drawing.Color.Transparent;
            this.panel2.Location = new System.Drawing.Point(50, 21);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(97, 36);
            this.panel2.TabIndex = 2;
            this.panel2.Paint += new System.Windows.Forms.PaintEventHandler(this.panel2_Paint);
            // 
            // lblname
            // 
            this.lblname.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblname.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblname.Location = new System.Drawing.Point(48, 3);
            this.lblname.Name = "lblname";
            this.lblname.Size = new System.Drawing.Size(96, 16);
            this.lblname.TabIndex = 3;
            this.lblname.Text = "张三";
            // 
            // ReseaveChatPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.picICO);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lblname);
            this.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.MinimumSize = new System.Drawing.Size(50, 0);
            this.Name = "ReseaveChatPanel";
            this.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.Size = new System.Drawing.Size(152, 60);
            ((System.ComponentModel.ISupportInitialize)(this.picICO)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #endregion

        /// <summary>
        /// picICO shows the avatar and raises OnUCShowInfo on click; panel2 holds the message
        /// content and paints the bubble.
        /// </summary>
        private System.Windows.Forms.PictureBox picICO;
        /// <summary>
        /// A 16-pixel left-docked spacer with no content.
        /// </summary>
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label lblname;

    }
}
