/*
 * Example chat window for the message bubbles of WindowsApplication1.UCControl: it does the chat
 * window's part and no more. It lists a sent two-part text, a received text with a name colour, a
 * received text with the avatar, a received picture and a file transfer, and prints what the
 * bubbles report. 打开文件 starts Explorer.exe, which the start command finds in stubs/.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WindowsApplication1;
using WindowsApplication1.UCControl;

namespace ChatExample
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Font font = new Font("宋体", 12f);
            Bitmap avatar = Picture(32, 32, Color.SteelBlue);

            msgSendChatPanel sent = new msgSendChatPanel(500, MsgType.TextType, null, "我", null,
                "Good morning everyone, the market opens at nine today" + SplitHandler.splitchar + "早上好", font);
            msgReseaveChatPanel named = new msgReseaveChatPanel(500, MsgType.Reseave, null, "李四", null, "今天收盘价是多少？", font, Color.DarkRed);
            ReseaveChatPanel withAvatar = new ReseaveChatPanel(500, MsgType.Reseave, avatar, "王五", null,
                "收到" + SplitHandler.splitchar + "Got it, thanks", font);
            withAvatar.Uid = "wangwu";
            withAvatar.OnUCShowInfo += delegate(string uid) { Console.WriteLine("OnUCShowInfo " + uid); };
            ReseaveChatPanel picture = new ReseaveChatPanel(500, MsgType.Reseave, avatar, "王五", Picture(300, 200, Color.SeaGreen), "");
            picture.Uid = "wangwu";
            picture.OnShowPic += delegate(string uid) { Console.WriteLine("OnShowPic " + uid); };
            fileSendChatPanel file = new fileSendChatPanel(typeof(Program).Assembly.Location, MsgType.Send, avatar, "我");

            Form form = new Form();
            form.Text = "聊天";
            form.Size = new Size(560, 640);
            FlowLayoutPanel list = new FlowLayoutPanel();
            list.Dock = DockStyle.Fill;
            list.FlowDirection = FlowDirection.TopDown;
            list.WrapContents = false;
            list.AutoScroll = true;
            list.BackColor = Color.Gainsboro;
            list.Controls.AddRange(new Control[] { sent, named, withAvatar, picture, file });
            form.Controls.Add(list);
            form.Shown += delegate
            {
                file.setprocessbar(100);
                file.setsendpicsuccess(false);
            };
            Application.Run(form);
        }

        static Bitmap Picture(int width, int height, Color color)
        {
            Bitmap bmp = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(color);
            }
            return bmp;
        }
    }
}
