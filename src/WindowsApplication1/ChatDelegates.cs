namespace WindowsApplication1
{
    /// <summary>
    /// 查看聊天图片
    /// </summary>
    public delegate void UCShowPic(string uid);

    /// <summary>
    /// 查看用户信息
    /// </summary>
    public delegate void UCShowInfo(string uid);

    /// <summary>
    /// 在界面线程上执行的方法
    /// </summary>
    public delegate void SafeInvoke();
}
