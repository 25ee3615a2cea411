namespace TaxRefundTools.Properties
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
                    resourceMan = new System.Resources.ResourceManager("TaxRefundTools.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static Bitmap cancelbutton { get { return (Bitmap)ResourceManager.GetObject("cancelbutton"); } }
        internal static Bitmap canceldownbutton { get { return (Bitmap)ResourceManager.GetObject("canceldownbutton"); } }
        internal static Bitmap cancelmovebutton { get { return (Bitmap)ResourceManager.GetObject("cancelmovebutton"); } }
        internal static Bitmap loginbutton { get { return (Bitmap)ResourceManager.GetObject("loginbutton"); } }
        internal static Bitmap logindownbutton { get { return (Bitmap)ResourceManager.GetObject("logindownbutton"); } }
        internal static Bitmap login1 { get { return (Bitmap)ResourceManager.GetObject("login1"); } }
        internal static Bitmap onekeybutton1 { get { return (Bitmap)ResourceManager.GetObject("onekeybutton1"); } }
        internal static Bitmap onekeybutton2 { get { return (Bitmap)ResourceManager.GetObject("onekeybutton2"); } }
        internal static Bitmap onekeybutton3 { get { return (Bitmap)ResourceManager.GetObject("onekeybutton3"); } }
        internal static Bitmap onekeybutton11 { get { return (Bitmap)ResourceManager.GetObject("onekeybutton11"); } }
        internal static Bitmap onekeybutton12 { get { return (Bitmap)ResourceManager.GetObject("onekeybutton12"); } }
        internal static Bitmap onekeybutton13 { get { return (Bitmap)ResourceManager.GetObject("onekeybutton13"); } }
    }
}
