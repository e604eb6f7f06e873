namespace Glass
{
    /// <summary>
    /// 功能窗口类
    /// </summary>
    public class FuncForm
    {
        /// <summary>
        /// 功能窗口标题
        /// </summary>
        public string _name;
        /// <summary>
        /// 功能窗口编号
        /// </summary>
        public string _id;
        /// <summary>
        /// 父窗口
        /// </summary>
        public System.Windows.Forms.Control _instance;
        /// <summary>
        /// 构造函数
        /// </summary>
        public FuncForm(string name, string id, System.Windows.Forms.Control instance)
        {
            // Stores the arguments as given, with no null or duplicate checks; _instance may be
            // null if the caller passes null.
            _name = name;
            _id = id;
            _instance = instance;
        }
    }

}
