namespace Glass.Properties
{
    /// <summary>
    /// 强类型资源类，用于查找本地化的字符串等。
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("Glass.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static System.Drawing.Bitmap icon_7
        {
            get
            {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("icon_7");
            }
        }
    }
}
