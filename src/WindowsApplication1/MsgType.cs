/*
 * Kinds of chat message passed to the bubble panels' constructors.
 */
namespace WindowsApplication1
{
    /// <summary>
    /// 聊天消息类型
    /// </summary>
    public enum MsgType
    {
        Send,
        Reseave,
        msg,
        TextType,
        ImageType
    }
}
