namespace TaxAssistant.Properties
{
    using System.Drawing;

    /// <summary>
    /// 强类型资源类，用于查找 Resources.resx 中的图像。
    /// </summary>
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new System.Resources.ResourceManager("TaxAssistant.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static Bitmap bgdgl { get { return (Bitmap)ResourceManager.GetObject("bgdgl"); } }
        internal static Bitmap fprz { get { return (Bitmap)ResourceManager.GetObject("fprz"); } }
        internal static Bitmap ydzgl { get { return (Bitmap)ResourceManager.GetObject("ydzgl"); } }
        internal static Bitmap dzswj { get { return (Bitmap)ResourceManager.GetObject("dzswj"); } }
        internal static Bitmap dzka { get { return (Bitmap)ResourceManager.GetObject("dzka"); } }
        internal static Bitmap other { get { return (Bitmap)ResourceManager.GetObject("other"); } }
    }
}
