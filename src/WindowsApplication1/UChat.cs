/*
 * A picture box whose shown image is replaced by calling updateImg.
 */
using System.Drawing;
using System.Windows.Forms;

namespace WindowsApplication1
{
    /// <summary>
    /// 显示聊天图片的控件
    /// </summary>
    public class UChat : PictureBox
    {
        public void updateImg(Image img)
        {
            this.Image = img;
        }
    }
}
