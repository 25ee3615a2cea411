namespace Belsadex.Business.Properties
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
                    resourceMan = new System.Resources.ResourceManager("Belsadex.Business.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static Bitmap mimaxianshi { get { return (Bitmap)ResourceManager.GetObject("mimaxianshi"); } }
    }
}
