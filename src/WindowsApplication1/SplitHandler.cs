namespace WindowsApplication1
{
    /// <summary>
    /// 消息两部分（原文与第二行）之间的分隔符
    /// </summary>
    public class SplitHandler
    {
        /// <summary>
        /// A control character, which typed text does not hold.
        /// </summary>
        public const string splitchar = "\u001E";
    }
}
