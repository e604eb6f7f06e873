/*
 * Builds the chat bubble panels of WindowsApplication1.UCControl straight from their constructors
 * and checks what they lay out: the text boxes panel2 holds, its size, the colour painted behind
 * them, the thumbnail of a picture, the events a click raises and the file-transfer labels. Texts
 * and Bubble read panel2 of any panel, so each test treats msgSendChatPanel, msgReseaveChatPanel,
 * ReseaveChatPanel and fileSendChatPanel alike. Tests that click show the panel first. C7 also
 * puts a script named Explorer.exe first on PATH and restores PATH afterwards; PATH is
 * process-wide, so no other test that starts a process should run beside it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using WindowsApplication1;
using WindowsApplication1.UCControl;
using Xunit;

namespace Tests
{
    public class ChatPanelTests
    {
        /// <summary>
        /// Joins the two parts of a message text, which the panels are expected to split into
        /// separate text boxes.
        /// </summary>
        static readonly string Sep = SplitHandler.splitchar;
        /// <summary>
        /// One font for every panel, so the sizes in C6 can be rebuilt with MeasureString on the
        /// same font.
        /// </summary>
        static readonly Font F = new Font("宋体", 12f);

        /// <summary>
        /// Gives the Text of each TextBox in panel2 in control order, which the tests read as the
        /// message parts in order.
        /// </summary>
        static string[] Texts(Control panel)
        {
            return Ui.Field<Panel>(panel, "panel2").Controls.OfType<TextBox>().Select(t => t.Text).ToArray();
        }

        /// <summary>
        /// A blank bitmap; only its size matters to the thumbnail checks.
        /// </summary>
        static Bitmap Picture(int width, int height)
        {
            return new Bitmap(width, height);
        }

        /// <summary>
        /// A point inside the bubble, as panel2 paints it.
        /// </summary>
        static Color Bubble(Control panel)
        {
            Panel panel2 = Ui.Field<Panel>(panel, "panel2");
            // The bitmap has panel2's own size and OnPaint is raised into it directly, so no
            // window has to be shown.
            using (Bitmap bmp = new Bitmap(panel2.Width, panel2.Height))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                    Ui.Raise(panel2, "OnPaint", new PaintEventArgs(g, panel2.ClientRectangle));
                return bmp.GetPixel(6, 6);
            }
        }

        [Fact]
        public void C1_a_sent_text_shows_one_or_two_parts_in_a_bubble_that_fits_both()
        {
            string english = "Good morning everyone, the market opens at nine today";
            msgSendChatPanel one = new msgSendChatPanel(500, MsgType.TextType, null, "我", null, english, F);
            msgSendChatPanel two = new msgSendChatPanel(500, MsgType.TextType, null, "我", null, english + Sep + "See you", F);

            Assert.Equal(new[] { english }, Texts(one));
            Assert.Equal(new[] { english, "See you" }, Texts(two));
            // Two parts must not make the bubble narrower than one: the width has to hold the
            // wider part.
            Assert.True(two.Width >= one.Width, two.Width + " < " + one.Width);
            Assert.True(two.Height > one.Height);

            // fileSendChatPanel also has a text-bubble constructor with width, type and font, and
            // is expected to split the same way.
            fileSendChatPanel file = new fileSendChatPanel(500, MsgType.msg, null, "我", null, "收到" + Sep + "Got it", F);
            Assert.Equal(new[] { "收到", "Got it" }, Texts(file));
            // One part that wraps: the bubble grows to hold it below its 10 px top margin.
            fileSendChatPanel wrapped = new fileSendChatPanel(500, MsgType.msg, null, "我", null, string.Join(" ", Enumerable.Repeat(english, 4)), F);
            TextBox text = Ui.Field<Panel>(wrapped, "panel2").Controls.OfType<TextBox>().Single();
            // The 20 is the 10 px top margin plus 10 px under the wrapped text box.
            Assert.Equal(text.Height + 20, Ui.Field<Panel>(wrapped, "panel2").Height);
        }

        [Fact]
        public void C2_a_received_text_shows_its_parts_with_the_name_colour_and_blank_parts_give_a_placeholder()
        {
            msgReseaveChatPanel plain = new msgReseaveChatPanel(500, MsgType.Reseave, null, "李四", null, "今天收盘价是多少？" + Sep + "Today's close?", F);
            Assert.Equal(new[] { "今天收盘价是多少？", "Today's close?" }, Texts(plain));
            // Without a font, the last argument is the name colour, which lblname is expected to
            // take along with the name.
            msgReseaveChatPanel named = new msgReseaveChatPanel(500, MsgType.Reseave, null, "李四", null, "你好", Color.DarkRed);
            Label name = Ui.Field<Label>(named, "lblname");
            Assert.Equal("李四", name.Text);
            Assert.Equal(Color.DarkRed, name.ForeColor);

            ReseaveChatPanel avatar = new ReseaveChatPanel(500, MsgType.Reseave, Picture(32, 32), "王五", null, "收到" + Sep + "Got it", F);
            Assert.Equal(new[] { "收到", "Got it" }, Texts(avatar));
            // A third part takes the place of the second.
            Assert.Equal(new[] { "a", "c" }, Texts(new ReseaveChatPanel(500, MsgType.Reseave, null, "王五", null, "a" + Sep + "b" + Sep + "c", F)));

            // The bubble is painted behind the parts.
            Assert.Equal(Color.White.ToArgb(), Bubble(plain).ToArgb());
            // The two panels differ in type as well as in avatar, so this checks white for
            // msgReseaveChatPanel and grey (202, 207, 212) for ReseaveChatPanel.
            Assert.Equal(Color.FromArgb(202, 207, 212).ToArgb(), Bubble(avatar).ToArgb());

            // One blank part and two blank parts are both expected to collapse to a single 5 x 20
            // placeholder TextBox.
            foreach (string text in new[] { " " + Sep + " ", " " })
            {
                ReseaveChatPanel blank = new ReseaveChatPanel(500, MsgType.Reseave, null, "王五", null, text, F);
                Assert.Equal(new Size(5, 20), Ui.Field<Panel>(blank, "panel2").Controls.OfType<TextBox>().Single().Size);
            }
        }

        [Fact]
        public void C3_a_received_picture_shows_as_a_thumbnail_that_reports_clicks_and_can_be_swapped()
        {
            // Collects the uids in the order the clicks report them, so the assert also checks the
            // order.
            List<string> shown = new List<string>();
            ReseaveChatPanel panel = new ReseaveChatPanel(500, MsgType.Reseave, null, "王五", Picture(300, 200), "");
            panel.Uid = "wangwu";
            panel.OnShowPic += uid => shown.Add(uid);
            msgReseaveChatPanel other = new msgReseaveChatPanel(500, MsgType.Reseave, null, "李四", Picture(300, 200), "");
            other.Uid = "lisi";
            other.OnShowPic += uid => shown.Add(uid);

            foreach (Control p in new Control[] { panel, other })
            {
                PictureBox pic = Ui.Field<PictureBox>(p, "pic");
                // 300 x 200 fitted into 100 x 100 scales by 1/3 to 100 x 66, and panel2 takes the
                // thumbnail's height.
                Assert.Equal(new Size(100, 66), pic.Image.Size);
                Assert.Equal(66, Ui.Field<Panel>(p, "panel2").Height);
                // The click reports the Uid set after construction, so Uid may be assigned at any
                // time before the click.
                Ui.Raise(pic, "OnClick", EventArgs.Empty);
            }
            Assert.Equal(new[] { "wangwu", "lisi" }, shown);

            Bitmap full = Picture(300, 200);
            // showsuolietu puts the given image itself into pic, not a scaled copy, as Assert.Same
            // shows.
            panel.showsuolietu(full);
            Assert.Same(full, Ui.Field<PictureBox>(panel, "pic").Image);

            // A picture with a null text can be built with a font, in every panel that takes one.
            msgSendChatPanel sent = new msgSendChatPanel(500, MsgType.TextType, null, "我", Picture(300, 300), null, F);
            // 300 x 300 scales by 1/3 on both sides to 100 x 100, and panel2 is 100 high to match.
            Assert.Equal(new Size(100, 100), Ui.Field<Panel>(sent, "panel2").Controls.OfType<PictureBox>().Single().Image.Size);
            Assert.Equal(100, Ui.Field<Panel>(sent, "panel2").Height);
            // These three have no assert: they pass as long as construction does not throw.
            new ReseaveChatPanel(500, MsgType.Reseave, null, "王五", Picture(300, 200), null, F);
            new msgReseaveChatPanel(500, MsgType.Reseave, null, "李四", Picture(300, 200), null, F);
            new fileSendChatPanel(500, MsgType.msg, null, "我", Picture(300, 200), null, F);
        }

        [Fact]
        public void C4_a_click_on_the_avatar_reports_the_user()
        {
            ReseaveChatPanel panel = new ReseaveChatPanel(500, MsgType.Reseave, Picture(32, 32), "王五", null, "你好", F);
            panel.Uid = "wangwu";
            List<string> shown = new List<string>();
            panel.OnUCShowInfo += uid => shown.Add(uid);
            // picICO is the avatar; its click passes the Uid set above to OnUCShowInfo.
            Ui.Raise(Ui.Field<PictureBox>(panel, "picICO"), "OnClick", EventArgs.Empty);
            Assert.Equal(new[] { "wangwu" }, shown);
        }

        [Fact]
        public void C5_a_right_click_selects_all_of_a_messages_text()
        {
            msgSendChatPanel panel = new msgSendChatPanel(500, MsgType.TextType, null, "我", null, "Good morning" + Sep + "See you", F);
            // The panel is shown so the TextBox can take mouse input before the click.
            Ui.Show(panel);
            TextBox second = Ui.Field<Panel>(panel, "panel2").Controls.OfType<TextBox>().Last();
            // Any selection is cleared first, so a full SelectionLength can only come from the
            // right click.
            second.Select(0, 0);
            Ui.Click(second, MouseButtons.Right, 1, 1);
            Assert.Equal("See you".Length, second.SelectionLength);
        }

        [Fact]
        public void C6_the_estimated_size_follows_the_line_height_and_padding_of_each_script()
        {
            // Both builders keep width 500 and F, so only the text changes between cases.
            Func<string, msgSendChatPanel> sent = text => new msgSendChatPanel(500, MsgType.TextType, null, "我", null, text, F);
            Func<string, ReseaveChatPanel> received = text => new ReseaveChatPanel(500, MsgType.Reseave, null, "王五", null, text, F);
            // Chinese lines are 20 high, Latin 23 and Korean 16; the padding is 30 a bubble for a
            // sent one, 20 (and 3 for a second line) for a received one.
            Assert.Equal(50, sent("你好").InitHeight());
            Assert.Equal(53, sent("hello").InitHeight());
            Assert.Equal(66, sent("你好" + Sep + "안녕하세요").InitHeight());
            // Received sums: 20 + 20 = 40, 23 + 20 = 43, and 20 + 16 + 20 + 3 = 59 for the
            // two-line text.
            Assert.Equal(40, received("你好").InitHeight());
            Assert.Equal(43, received("hello").InitHeight());
            Assert.Equal(59, received("你好" + Sep + "안녕하세요").InitHeight());

            // A short sent Chinese text is padded by 40, a Latin one by 30; received, the other way round.
            msgSendChatPanel panel = sent("你好");
            // The expected widths are rebuilt from the same font's measured width plus the
            // padding, then truncated by the int cast.
            using (Graphics g = panel.CreateGraphics())
            {
                Assert.Equal((int)(g.MeasureString("你好", F).Width + 40), panel.InitWidth());
                Assert.Equal((int)(g.MeasureString("hello", F).Width + 30), sent("hello").InitWidth());
                Assert.Equal((int)(g.MeasureString("你好", F).Width + 30), received("你好").InitWidth());
                Assert.Equal((int)(g.MeasureString("hello", F).Width + 40), received("hello").InitWidth());
            }
        }

        [Fact]
        public void C7_a_file_transfer_shows_the_file_its_outcome_and_opens_its_folder()
        {
            // The name holds a space and Chinese characters, which the label must show unchanged
            // and the Explorer arguments must carry whole.
            string path = Path.Combine(Path.GetTempPath(), "报表 1.txt");
            // This constructor takes a file path, and lblfilename is expected to show only its
            // file name.
            fileSendChatPanel panel = new fileSendChatPanel(path, MsgType.Send, null, "我");
            Ui.Show(panel);
            Assert.Equal("报表 1.txt", Ui.Field<Label>(panel, "lblfilename").Text);
            Label outcome = Ui.Field<Label>(panel, "label2");
            PictureBox failed = Ui.Field<PictureBox>(panel, "pictureBox2");

            panel.setprocessbar(60);
            panel.setsendpic(true);
            // Pending window messages are processed before the asserts, so a change queued to the
            // UI thread is already applied.
            Application.DoEvents();
            Assert.Equal(60, Ui.Field<ProgressBar>(panel, "probar").Value);
            Assert.Equal("文件发送失败", outcome.Text);
            Assert.True(failed.Visible);
            panel.setsendpicok(false);
            Assert.Equal("文件发送成功", outcome.Text);
            Assert.False(failed.Visible);
            // setsendpicsuccess(false) after setsendpic(true) is expected to leave the success
            // text and the hidden failure icon.
            panel.setsendpic(true);
            panel.setsendpicsuccess(false);
            Application.DoEvents();
            Assert.Equal("文件发送成功", outcome.Text);
            Assert.False(failed.Visible);

            // An Explorer.exe on PATH that writes down what it was asked to show.
            string dir = Path.Combine(Path.GetTempPath(), "explorer-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string asked = Path.Combine(dir, "asked");
            // The script writes all its arguments, joined by spaces, to the asked file, so the
            // assert reads back what Explorer.exe was given.
            File.WriteAllText(Path.Combine(dir, "Explorer.exe"), "#!/bin/sh\nprintf '%s' \"$*\" > '" + asked + "'\n");
            // Making the script executable needs chmod and a Unix shell, so this part only runs
            // where both exist.
            Process.Start("chmod", "+x " + Path.Combine(dir, "Explorer.exe")).WaitForExit();
            string oldPath = Environment.GetEnvironmentVariable("PATH");
            // Putting dir first makes this Explorer.exe the one found; the finally block restores
            // PATH even when an assert fails.
            Environment.SetEnvironmentVariable("PATH", dir + Path.PathSeparator + oldPath);
            try
            {
                LinkLabel link = Ui.Field<LinkLabel>(panel, "linkLabel3");
                // The link is raised with its first Link, as a click on the label text passes it.
                Ui.Raise(link, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(link.Links[0]));
                // The process runs on its own, so the test polls up to 50 x 100 ms = 5 s for the
                // file.
                for (int i = 0; i < 50 && !File.Exists(asked); i++)
                    Thread.Sleep(100);
                // Expected arguments are /e,/select, followed by the full path, which makes
                // Explorer open the folder with the file selected.
                Assert.Equal("/e,/select," + path, File.ReadAllText(asked));
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", oldPath);
                // Removes the script folder with the asked file inside it.
                Directory.Delete(dir, true);
            }
        }
    }
}
