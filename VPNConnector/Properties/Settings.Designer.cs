using System.Configuration;
using System.Drawing;

namespace VPNConnector.Properties
{
    /// <summary>
    /// 창 위치 저장 (사용자 설정)
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("150, 150")]
        public Point Location
        {
            get { return (Point)this["Location"]; }
            set { this["Location"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool Maximised
        {
            get { return (bool)this["Maximised"]; }
            set { this["Maximised"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool Minimised
        {
            get { return (bool)this["Minimised"]; }
            set { this["Minimised"] = value; }
        }
    }
}
