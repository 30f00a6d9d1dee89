using System;
using System.IO;
using System.Net;
using System.Windows.Forms;
using RasDriver;

namespace VPNConnector
{
    public partial class frmMain : Form
    {
        #region 프로그램 경로 및 설정 파일
        private static string dir = Path.GetDirectoryName(typeof(frmMain).Assembly.Location) + Path.DirectorySeparatorChar;   // 프로그램 폴더 (구분자로 끝남)
        private static string UpdateINI = dir + "update.ini";                                       // 배포 대상 정보
        private static string target = new INIFile(UpdateINI).ReadValue("Settings", "Target");       // 배포 대상 (없으면 "-1")
        private string dtDummy = "dt=" + DateTime.Now.ToString("yyyyMMddHHmmss");                  // 캐시 방지 쿼리
        private INIFile aIniCre = new INIFile(dir + "cre.ini");                                     // 사용자 설정
        private INIFile aLabelRes = new INIFile(dir + "ko-KR.lang");                                // 언어팩
        private string RouteTableRes = dir + "rtable.res";
        private string OvpnServerEnc = dir + "ovpn.enc";
        private string LastUpdate = dir + "LastUpdate";
        private string AppBanner = dir + "banner.png";
        private string AppIcon = dir + "app.ico";
        #endregion

        #region 연결 상태
        private string SmartConnectServerName = "";
        private string SmartConnectServerAddr = "";
        private string SmartConnectServerMethod = "";
        private int SmartConnectServerIndex = 0;
        private string conn_mode = "";                  // vpn / ovpn
        private string mode = "";                       // connect / disconnect
        private string serverhost = "";
        private string servertype = "";
        private string errmsg = "";
        private string lastWarnMessage = "";
        private int iLoginFailCount = 0;
        private IPAddress DefaultGateway = null;
        #endregion

        [STAThread]
        static void Main()
        {
            Preload();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmMain());
        }

        /// <summary>
        /// 사용 중인 리소스 정리 (타이머, 트레이 아이콘 등 components 포함)
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
