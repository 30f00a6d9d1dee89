using System.Drawing;
using System.Resources;

namespace VPNConnector.Properties
{
    /// <summary>
    /// 프로그램 이미지 리소스 (Resources.resx)
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("VPNConnector.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static Bitmap alert1
        {
            get { return (Bitmap)ResourceManager.GetObject("alert1"); }
        }

        internal static Bitmap connecting
        {
            get { return (Bitmap)ResourceManager.GetObject("connecting"); }
        }

        internal static Bitmap error
        {
            get { return (Bitmap)ResourceManager.GetObject("error"); }
        }

        internal static Bitmap lblLogin
        {
            get { return (Bitmap)ResourceManager.GetObject("lblLogin"); }
        }

        internal static Bitmap lblPassword
        {
            get { return (Bitmap)ResourceManager.GetObject("lblPassword"); }
        }

        internal static Bitmap next2
        {
            get { return (Bitmap)ResourceManager.GetObject("next2"); }
        }

        internal static Bitmap next2_gray
        {
            get { return (Bitmap)ResourceManager.GetObject("next2_gray"); }
        }

        internal static Bitmap nointernet
        {
            get { return (Bitmap)ResourceManager.GetObject("nointernet"); }
        }

        internal static Bitmap prev2
        {
            get { return (Bitmap)ResourceManager.GetObject("prev2"); }
        }

        internal static Bitmap prev2_gray
        {
            get { return (Bitmap)ResourceManager.GetObject("prev2_gray"); }
        }

        internal static Bitmap server_cloud
        {
            get { return (Bitmap)ResourceManager.GetObject("server_cloud"); }
        }

        internal static Bitmap success
        {
            get { return (Bitmap)ResourceManager.GetObject("success"); }
        }

        internal static Bitmap update
        {
            get { return (Bitmap)ResourceManager.GetObject("update"); }
        }
    }
}
