/*
 * Drives the main window of a VPN client. It fetches configuration, the server list, the route
 * table, notices and encoded OpenVPN data from remote endpoints, and keeps fetched copies on disk
 * as fallbacks. It switches the controls, timers and route table between the connected and
 * disconnected states. Startup begins in frmMain_Shown, which initialises registry state and then
 * hands off to SmartConnectLoad. The JSON calls post a small Action/Target document to one API
 * endpoint and retry once on an invalid reply; on failure they fall back to a saved file or an
 * alternate GET request. Asynchronous WebClient downloads finish in *_Completed handlers, and
 * server choice moves through SortedServerList by index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using RasDriver;
using Microsoft.VisualBasic;

using DotRas;

using DnsChanger;


namespace VPNConnector
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Windows message for a mouse press in the non-client area. When it is sent through
        /// SendMessage with HT_CAPTION after ReleaseCapture, Windows treats the press as one on the
        /// title bar and starts moving the window.
        /// </summary>
        public const int WM_NCLBUTTONDOWN = 0xA1;
        public const int HT_CAPTION = 0x2;

        /// <summary>
        /// These endpoints start empty and are used as they are by isInternetReady, updateRT,
        /// updateServerINI and updateNotice. They must hold real URLs before those calls; otherwise
        /// new Uri("") or OpenRead throws, and that exception is caught and logged or retried.
        /// </summary>
        private string url_smartupdate = "";
        private string url_notice = "";
        private string url_server = "";
        private string url_rtable = "";

        private static RasException rasEx;

        private bool isProgramReady;
        /// <summary>
        /// SetDisconnect reads isReconnect to decide whether to switch to the main tab at the start
        /// of its work.
        /// </summary>
        private bool isReconnect;
        private bool isForceClose;
        private int iCntUpdate;
        private int iCntConn;
        private int iCntPingTest;
        private int iCntPingCompleted;
        /// <summary>
        /// SetDisconnect sets bOvpnConnected back to false and isFirstByte (below) back to true, so
        /// each new session starts from a clean state.
        /// </summary>
        private bool bOvpnConnected;
        private DateTime ovpnStartAt;
        private long ovpnFirstByte;

        private System.ComponentModel.IContainer components;
        private System.ComponentModel.BackgroundWorker bOvpnWorker;
        private System.ComponentModel.BackgroundWorker bWorker;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Button btnMain;
        private System.Windows.Forms.Button btnMinimize;
        private System.Windows.Forms.Button btnNextServer;
        private System.Windows.Forms.Button btnPrevServer;
        private System.Windows.Forms.Button btnTAbout;
        private System.Windows.Forms.Button btnTDNS;
        private System.Windows.Forms.Button btnTRoute;
        private System.Windows.Forms.Button btnTServerList;
        private System.Windows.Forms.Button btnTSetup;
        private System.Windows.Forms.Button btnTUpdate;
        private System.Windows.Forms.ColumnHeader colHeader1;
        private System.Windows.Forms.ColumnHeader colHeader2;
        private System.Windows.Forms.ColumnHeader colHeader3;
        private System.Windows.Forms.ColumnHeader colHeader4;
        private System.Windows.Forms.ColumnHeader colHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.ComboBox cboSetupPreferredCountry;
        private System.Windows.Forms.GroupBox gbConnCountry;
        private System.Windows.Forms.GroupBox gbConnType;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lbAppTitle;
        private System.Windows.Forms.Label lbConnTime;
        private System.Windows.Forms.Label lbLinkUrl;
        private System.Windows.Forms.Label lbDataUage;
        private System.Windows.Forms.Label lbSvrInfo;
        private System.Windows.Forms.Label lbTConnTime;
        private System.Windows.Forms.Label lbTDataUage;
        private System.Windows.Forms.Label lbTNotice;
        private System.Windows.Forms.Label lbTSvrInfo;
        private System.Windows.Forms.ListView lvRouteTable;
        private System.Windows.Forms.ListView lvServer;
        private System.Windows.Forms.NotifyIcon notifyIcon;
        private System.Windows.Forms.Panel panelSide;
        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.PictureBox picLoading;
        private System.Windows.Forms.PictureBox picLogin;
        private System.Windows.Forms.PictureBox picPass;
        private System.Windows.Forms.PictureBox picServerListReload;
        private System.Windows.Forms.PictureBox pictureBoxLogo;
        private System.Windows.Forms.PictureBox picStatus;
        private System.Windows.Forms.PictureBox picUpdateAlert;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabAccess;
        private System.Windows.Forms.TabPage tabDNS;
        private System.Windows.Forms.TabPage tabMain;
        private System.Windows.Forms.TabPage tabRoute;
        private System.Windows.Forms.TabPage tabServerList;
        private System.Windows.Forms.TabPage tabSetup;
        private System.Windows.Forms.TabPage tabUpdate;
        private System.Windows.Forms.Timer timer;
        private System.Windows.Forms.Timer timerOvpn;
        private System.Windows.Forms.Timer timerOvpnConnChecker;
        private System.Windows.Forms.Timer timerSearch;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.PictureBox picLogo;
        private System.Windows.Forms.CheckBox checkAutoConnectNext;
        private System.Windows.Forms.CheckBox chkAutoLogin;
        private System.Windows.Forms.CheckBox chkAutoStart;
        private System.Windows.Forms.CheckBox chkAutoUpdate;
        private System.Windows.Forms.CheckBox chkRouteAlways;
        private System.Windows.Forms.Label lbConnectStatus;
        private System.Windows.Forms.Label lbCurrentVerTitle;
        private System.Windows.Forms.Label lbDNSCurrentSet;
        private System.Windows.Forms.Label lbDNSNewSet;
        private System.Windows.Forms.Label lbExpire;
        private System.Windows.Forms.Label lbLastUpateCheck;
        private System.Windows.Forms.Label lbLoginID;
        private System.Windows.Forms.Label lbServerHost;
        private System.Windows.Forms.Label lbStatusSmartConnect;
        private System.Windows.Forms.Label lbTCurrentDNS;
        private System.Windows.Forms.Label lbTExpire;
        private System.Windows.Forms.Label lbTitleDNS;
        private System.Windows.Forms.Label lbTitleRoute;
        private System.Windows.Forms.Label lbTitleServerList;
        private System.Windows.Forms.Label lbTitleSetup;
        private System.Windows.Forms.Label lbTitleUpdate;
        private System.Windows.Forms.Label lbTLoginID;
        private System.Windows.Forms.Label lbTNewDNS;
        private System.Windows.Forms.Label lbUpdateCheckTitle;
        private System.Windows.Forms.Label lbVersion;
        private System.Windows.Forms.RadioButton rdSetupMethodAuto;
        private System.Windows.Forms.RadioButton rdSetupMethodIKEv2;
        private System.Windows.Forms.RadioButton rdSetupMethodOvpn;
        private System.Windows.Forms.RadioButton rdSetupMethodSSR;
        private System.Windows.Forms.RadioButton rdSetupMethodSSTP;
        private System.Windows.Forms.TextBox txtNotice;
        private System.Windows.Forms.Button btnDNSChange;
        private System.Windows.Forms.Button btnUpdate;
        private System.Windows.Forms.Button DisconnectButton;
        private System.Windows.Forms.Button metroBtnReSortServer;
        private System.Windows.Forms.Button metroBtnRoute;
        private System.Windows.Forms.Button DialButton;
        private System.Windows.Forms.CheckBox chkSaveCre;
        private System.Windows.Forms.TextBox txtPasswd;
        private System.Windows.Forms.TextBox txtUserID;
        private System.Windows.Forms.Label lbAppVer;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBox;
        private System.Windows.Forms.ToolStripMenuItem tsmOpen;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem tsmConnect;
        private System.Windows.Forms.ToolStripMenuItem tsmDisconnect;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem tsmExit;
        private System.Windows.Forms.Timer timerUpdate;
        private System.Windows.Forms.Label lbUpdateDesc;
        private System.Windows.Forms.PictureBox picUpdateDesc;
        private System.Windows.Forms.Timer timerInitMonitor;

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        [DllImport("user32.dll", EntryPoint = "ReleaseCapture")]
        public static extern bool ReleaseCapture();

        [DllImport("User32", EntryPoint = "ShowWindow")]
        private static extern int ShowWindow(int hwnd, int nCmdShow);

        /// <summary>
        /// Base address for the JSON API. jsonConfigReload, jsonServerReload,
        /// jsonServerReloadAlternate and jsonRadiusExpire each append "/app.api" to it. The arrDNS
        /// pair below is only joined into the DNS label by SetDefaultDNS.
        /// </summary>
        private string jsonApiServer = "http://dashboard.vpnservice.example";              // jsonApi 서비스 URL
        private string LandingServer = "http://update1.vpnservice.example";
        private string[] arrDNS = { "168.126.63.1", "164.124.101.2" };          // DNS 변경 기본값

        private string[] arrBlocked = new string[] {
            "utweb", "uTorrent", "BitTorrent", "qbittorrent", "Vuze", "deluge", "BitTorrent Delivery Network Accelerator"
        };                  // 연결 시 종료할 앱 

        // [DataTable] routeTable 관련
        private DataTable dtRouteTable = new DataTable();
        /// <summary>
        /// SetConnect calls RouteTableSetActive on this object and SetDisconnect calls
        /// RouteTableRemoveAll, so the managed routes are applied only between those two calls.
        /// </summary>
        private RouteTable IPRoute = new RouteTable();

        /// <summary>
        /// url_expirecheck and url_radius_clear hold the same string. sessionClear builds its
        /// request from url_radius_clear by adding target, mode=session, the trimmed user id and
        /// dtDummy as query parameters.
        /// </summary>
        private string url_expirecheck = "http://update1.vpnservice.example/user/qr.php";

        private string url_radius_clear = "http://update1.vpnservice.example/user/qr.php";

        private string url_myip = "http://update1.vpnservice.example/user/myip.php";

        private string url_ovpn_server = "http://update1.vpnservice.example/user/?target=" + target;

        /* ovpn process */
        private string ovpnExeFile = AppDomain.CurrentDomain.BaseDirectory + @"ovpn\openvpn.exe";
        private string ovpnExeFile32 = AppDomain.CurrentDomain.BaseDirectory + @"ovpn32\openvpn32.exe";
        private string ovpnServerArguments = "";
        private string ovpnCnfFile = AppDomain.CurrentDomain.BaseDirectory + @"ovpn_ocfg";
        private string ovpnUsrFile = AppDomain.CurrentDomain.BaseDirectory + @"ovpn_ousr";
        private string ovpnLogFile = AppDomain.CurrentDomain.BaseDirectory + @"ovpn_last.log";

        /// <summary>
        /// Ordered list that SelectedServer indexes into. SmartConnectServerIndex always points at
        /// the entry last passed to SelectedServer, and the prev/next buttons are enabled or
        /// disabled from its position in this list.
        /// </summary>
        private List<ServerList> SortedServerList = new List<ServerList>();

        private int iAllowedCnt = 60;            // 서버접속후 접속제한 (분단위)
        private int sortColumn = -1;

        // adjust initial delay time
        private int iInitMonitor = 10;

        private bool isFirstByte   = true;

        private System.Collections.Generic.Dictionary<string, string> dl = new Dictionary<string, string>();
        private Logs log = new Logs();

        /// <summary>
        /// The Shown handler is attached after InitializeComponent, so the startup work in
        /// frmMain_Shown runs only once the window has actually been displayed, not while the
        /// constructor runs.
        /// </summary>
        public frmMain()
        {
            InitializeComponent();

            this.Shown += new System.EventHandler(this.frmMain_Shown);
        }


        // After compiling using ILRepack.lib.targets,[VPNConnector.dll] now references the DLLs in Lib Directory
        // So add preload procedure by myself using Assembly.Load() 
        // 
        // For more please refer to this...
        // https://github.com/gluck/il-repack
        // https://github.com/gluck/il-repack/releases
        //
        private static void Preload()
        {
            // Takes the folder of the executing assembly rather than the working directory, so it
            // finds DLLs placed next to the executable even when the process is started from
            // another directory.
            string folderPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);

            foreach (var dllPath in Directory.EnumerateFiles(folderPath, "*.dll"))
            {
                // Setting CodeBase to the full file path loads each *.dll found into the default
                // load context before any code asks for it by name.
                System.Reflection.Assembly.Load(new AssemblyName { CodeBase = dllPath });
            }

            System.Reflection.Assembly.GetExecutingAssembly().GetReferencedAssemblies();
        }

        /// <summary>
        /// DoEvents runs first so pending paint messages are processed and the form appears before
        /// the registry initialisation and SmartConnectLoad(false) block the UI thread.
        /// </summary>
        private void frmMain_Shown(object sender, EventArgs e)
        {
            Application.DoEvents();
            Rider.InitRegistry();

            SmartConnectLoad(false);
        }

        #region "Check Server"

        public bool IsConnectedToInternet()
        {
            return true;
        }

        /// <summary>
        /// Returns true as soon as url_server can be opened. On failure it retries up to four more
        /// times, waiting about one second between tries, so the worst case is five attempts and
        /// roughly four seconds before it returns false.
        /// </summary>
        private bool isInternetReady()
        {
            var i = 0;
            string dmsg = "";
            WebClient t = new WebClient();

            do
            {
                try
                {
                    using (var s = t.OpenRead(url_server))
                    {
                        return true;
                    }
                }
                catch
                {
                    if (i < 4)
                    {
                        i += 1;
                        // The dots add up across passes: pass i adds i dots, so the status text
                        // ends in 1, 3, 6 and then 10 dots after the first, second, third and
                        // fourth failure. When i has reached 4, the fifth failure returns false.
                        for (var w = 0; w <= i - 1; w++)
                        {
                            dmsg = dmsg + ".";
                        }
                        lbStatusSmartConnect.Text = gtr("SmartConnNetTest") + dmsg;    // 네트워크 상태 검사중입니다..
                        // Delay pumps window messages while it waits, so the status label repaints
                        // during the retry pause and the form stays responsive.
                        Delay(1000);
                    }
                    else
                    {
                        return false;
                    }
                }
                finally
                {
                    if (t != null)
                    {
                        t.Dispose();
                    }
                }
            }
            while (true);
        }

        /// <summary>
        /// Starts the route-table download and returns at once. The result arrives later in
        /// updateRT_Completed, so callers cannot rely on RouteTableRes being refreshed when this
        /// method returns.
        /// </summary>
        private void updateRT()
        {
            WebClient wbRT = new WebClient();
            try
            {
                log.App("Download RouteTable Progress... [rtable.res]");
                wbRT.DownloadStringCompleted += new DownloadStringCompletedEventHandler(updateRT_Completed);
                wbRT.DownloadStringAsync(new Uri(url_rtable));
            }
            catch (Exception ex)
            {
                errLogGeneral(ex, "", "Download Exception (RouteTable) ");
            }
            finally
            {
                if (wbRT != null)
                {
                    wbRT.Dispose();
                }
            }
        }

        private void updateRT_Completed(object sender, DownloadStringCompletedEventArgs e)
        {
            try
            {
                // RouteTableRes is overwritten only when the trimmed reply is longer than 64
                // characters, so an empty or short reply keeps the previous file. When the
                // download itself failed, reading e.Result throws and the exception is caught and
                // logged.
                if (e.Result.Trim().Length > 64)
                {
                    File.WriteAllText(RouteTableRes, e.Result);
                    log.App("RouteTable replaced");
                }
            }
            catch (Exception ex)
            {
                errLogGeneral(ex, "", "Download Exception (RouteTable) - on completed event ");
            }
        }

        /// <summary>
        /// Asks the server to clear the sessions of the user id typed in the form. The status label
        /// stays red with the clearing text until sessionClear_Completed resets it.
        /// </summary>
        private void sessionClear()
        {
            WebClient wbSess = new WebClient();
            try
            {
                log.App("Session Clearing in progress... ");
                lbStatusSmartConnect.ForeColor = System.Drawing.Color.Red;
                lbStatusSmartConnect.Text = gtr("SessClearning");    // "세션을 정리 중입니다...";
                wbSess.DownloadStringCompleted += new DownloadStringCompletedEventHandler(sessionClear_Completed);
                wbSess.DownloadStringAsync(new Uri(url_radius_clear + "?target=" + target+ "&mode=session&id=" + txtUserID.Text.Trim()+ "&" + dtDummy));
            }
            catch (Exception ex)
            {
                errLogGeneral(ex, "", "Session Clearing (Radius)");
            }
            finally
            {
                if (wbSess != null)
                {
                    wbSess.Dispose();
                }
            }
        }

        private void sessionClear_Completed(object sender, DownloadStringCompletedEventArgs e)
        {
            try
            {
                // Only a reply that is exactly "ok" after trimming counts as success. Any other
                // reply leaves the red status text in place and shows no message box.
                if (e.Result.Trim() == "ok")
                {
                    log.App("Session Clearing is completed. ");
                    lbStatusSmartConnect.ForeColor = System.Drawing.SystemColors.ControlText;
                    lbStatusSmartConnect.Text = "...";
                    MessageBox.Show(this, "세션 정리요청이 완료되었습니다. 다시 시도해 보시고 문제가 지속하면 관리자에게 연락하십시오.", "세션정리", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                errLogGeneral(ex, ex.Message, ex.InnerException?.Message);
            }
        }

        /// <summary>
        /// Fetches app configuration and caches it in config.json. A non-200 status reads the
        /// cached file, if one exists, without rewriting it. An invalid JSON reply triggers one
        /// retry; if the second reply is also invalid, it falls back to the cache or to an empty
        /// string. The parsed result updates the website link and the AppUpdate setting.
        /// </summary>
        private void jsonConfigReload()
        {
            string jUrl = jsonApiServer + "/app.api";              // 수신 URL
            string jSend = "{\"Action\":\"Config\",\"Target\":\"" + target + "\"}";      // 발신 JSON
            string jRecv = string.Empty;                            // 수신 JSON

            // The path is built from the process working directory, not the executable folder, so
            // config.json lands wherever the process was started from.
            string savedPath = Environment.CurrentDirectory + "\\config.json";          // 저장 경로
            int apiCnt = 0;
            bool firstTryFailed = false;

            try
            {
                do
                {
                    apiCnt += 1;
                    log.App("api call jsonConfigReload(" + apiCnt.ToString() + ")");
                    log.App("Post Data:" + jSend);
                    // http client 만들기
                    var httpWebRequest = (HttpWebRequest)WebRequest.Create(jUrl);
                    httpWebRequest.ContentType = "application/json";
                    httpWebRequest.Method = "POST";

                    // json data 날리기
                    using (var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
                    {
                        streamWriter.Write(jSend);
                        streamWriter.Flush();
                        streamWriter.Close();
                    }

                    HttpWebResponse httpResponse;
                    // A WebException that carries an HTTP response is turned into that response,
                    // so statuses like 404 or 500 reach the status check below. Other failures,
                    // such as DNS errors or timeouts, escape to the outer catch, which only logs
                    // them.
                    try { httpResponse = (HttpWebResponse)httpWebRequest.GetResponse(); }
                    catch (WebException wex) when (wex.Response is HttpWebResponse) { httpResponse = (HttpWebResponse)wex.Response; }
                    if (httpResponse.StatusCode != HttpStatusCode.OK) {
                        httpResponse.Close();
                        log.App("[jsonConfigReload] api call fail for first try");
                        if (File.Exists(savedPath))
                        {
                            jRecv = File.ReadAllText(savedPath);
                        }
                        firstTryFailed = true;
                        break;
                    }
                    else {
                        using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                        {
                            jRecv = streamReader.ReadToEnd();
                            if (!ValidateJson(jRecv))
                            {
                                // continue returns to the loop and sends a fresh request. Trace:
                                // apiCnt is 1 and the reply is invalid, so it retries; apiCnt is 2
                                // and the reply is invalid again, so it falls back to the cached
                                // file.
                                if (apiCnt < 2) { continue; }
                                else {
                                    log.App("[jsonConfigReload] api call fail after multiple try");
                                    jRecv = File.Exists(savedPath) ? File.ReadAllText(savedPath) : string.Empty;
                                    firstTryFailed = true;
                                }
                            }
                            break;
                        }
                    }
                }
                while (true);

                // firstTryFailed means jRecv came from the cache or is empty. The cached copy is
                // then not overwritten with the same or with empty data.
                if (!firstTryFailed)
                {
                    log.App("jsonConfigReload - WriteAllText (" + jRecv.Length + "byte)");
                    File.WriteAllText(savedPath, jRecv);
                }

                if (jRecv != string.Empty)
                {
                    JObject oJson = JObject.Parse(jRecv);
                    // JArray [App_Title, Empty, 1:1 문의, 요금제 확인...]
                    foreach (JToken item in oJson["Text"])
                    {
                        if (item["name"].ToString() == "website")
                        {
                            if (lbLinkUrl.Text.Contains("http"))
                            {
                                lbLinkUrl.Text = item["value"].ToString();
                                lbLinkUrl.Cursor = Cursors.Hand;
                                lbLinkUrl.Enabled = true;
                            }
                            break;
                        }
                    }

                    // If "Custom" or "AppUpdate" is missing, the indexer gives null and the
                    // exception is caught below. By then the website link has already been
                    // applied.
                    if (oJson["Custom"]["AppUpdate"].ToString().Trim() != "")
                    {
                        aIniCre.WriteValue("Settings", "AppUpdate", oJson["Custom"]["AppUpdate"].ToString().Trim());
                    }
                }
            }
            catch (Exception ex)
            {
                log.App("jsonConfigReload Exception ::" + ex.Message);
            }

        }

        /// <summary>
        /// json 서버 갱신 (with server.json)
        /// </summary>
        private bool jsonServerReload()
        {
            string jUrl = jsonApiServer + "/app.api";              // 수신 URL
            string jSend = "{\"Action\":\"Server\",\"Target\":\"" + target + "\"}";      // 발신 JSON
            string jRecv = "empty";                                 // 수신 JSON

            int apiCnt = 0;
            try
            {
                do
                {
                    apiCnt += 1;
                    log.App("api call jsonServerReload(" + apiCnt.ToString() + ")");
                    log.App("Post Data:" + jSend);

                    // http client 만들기
                    var httpWebRequest = (HttpWebRequest)WebRequest.Create(jUrl);
                    httpWebRequest.ContentType = "application/json";
                    httpWebRequest.Method = "POST";

                    // json data 날리기
                    using (var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
                    {
                        streamWriter.Write(jSend);
                        streamWriter.Flush();
                        streamWriter.Close();
                    }


                    HttpWebResponse httpResponse;
                    try { httpResponse = (HttpWebResponse)httpWebRequest.GetResponse(); }
                    catch (WebException wex) when (wex.Response is HttpWebResponse) { httpResponse = (HttpWebResponse)wex.Response; }
                    if (httpResponse.StatusCode != HttpStatusCode.OK) { 
                        httpResponse.Close();
                        log.App("[jsonServerReload] api call fail for first try");
                        // For a non-200 status, the method does not retry the POST. It switches to
                        // the GET-based alternate request and returns that method's result.
                        return jsonServerReloadAlternate();
                    }
                    else
                    {
                        using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                        {
                            jRecv = streamReader.ReadToEnd();
                            if (!ValidateJson(jRecv))
                            {
                                if (apiCnt < 2) { continue; }
                                else {
                                    log.App("[jsonServerReload] api call fail after multiple try");
                                    return false;
                                }
                            }
                            break;
                        }

                    }
                }
                while (true);


                string savedPath = Environment.CurrentDirectory + "\\server.json";          // 저장 경로
                log.App("jsonServerReload - WriteAllText (" + jRecv.Length + "byte)");
                File.WriteAllText(savedPath, jRecv);

                // The default DNS label is refreshed, and progress is reported only after
                // server.json has been written.
                SetDefaultDNS();
                SmartConnectProgress("Completed");

                return true;
            }
            catch (Exception ex)
            {
                log.App("jsonServerReload Exception ::" + ex.Message);
                return false;
            }

        }

        /// <summary>
        /// Sends the same Action/Target JSON as the json query parameter of a GET request. The
        /// reply is written to server.json without passing through ValidateJson, and any exception
        /// makes the method return false.
        /// </summary>
        private bool jsonServerReloadAlternate()
        {
            string jUrl = jsonApiServer + "/app.api";              // 수신 URL
            string jSend = "{\"Action\":\"Server\",\"Target\":\"" + target + "\"}";      // 발신 JSON
            string jRecv = "empty";                                 // 수신 JSON
            
            WebClient wbJson = new WebClient();

            try
            {
                log.App("Load jsonServer data alternately...");
                log.App("Post Data:" + jSend);

                jRecv = wbJson.DownloadString(jUrl + "?json=" + jSend);

                string savedPath = Environment.CurrentDirectory + "\\server.json";          // 저장 경로
                log.App("jsonServerReloadAlternate - WriteAllText (" + jRecv.Length + "byte)");
                File.WriteAllText(savedPath, jRecv);

                SetDefaultDNS();

                return true;
            }
            catch (Exception ex)
            {
                errLogGeneral(ex, "", "Exception jsonServerReloadAlternate process");
                return false;
            } finally
            {
                if (wbJson != null)
                {
                    wbJson.Dispose();
                }
            }
        }

        /// <summary>
        /// Accepts content only if it is non-blank, is wrapped in braces or brackets after
        /// trimming, and parses as a JObject. Because JObject.Parse rejects arrays, input such as
        /// "[1]" passes the bracket check but still returns false through the JsonReaderException
        /// branch.
        /// </summary>
        private bool ValidateJson(string content)
        {
            log.App("Json data validation (" + content.Length + "byte)");
            if (string.IsNullOrWhiteSpace(content))
            {
                return false;
            }

            content = content.Trim();

            if ((content.StartsWith("{") && content.EndsWith("}")) || (content.StartsWith("[") && content.EndsWith("]")))
            {
                try
                {
                    JObject.Parse(content);
                    log.App("Json data validation - pass");
                    return true;
                }
                catch (JsonReaderException jex)
                {
                    errLogGeneral(jex, "", "");
                    log.App("Json data validation - fail (JsonReaderException)");
                    return false;
                }
                catch (Exception ex)
                {
                    errLogGeneral(ex, "", "");
                    log.App("Json data validation - fail (Exception)");
                    return false;
                }
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// NotExpireDate 텍스트박스에 로그인ID 의 만료일을 가져오는 함수
        /// </summary>
        /// <param name="loginid"></param>
        private async void jsonRadiusExpire(string loginid)
        {
            string jUrl = jsonApiServer + "/app.api";              // 수신 URL
            string jSend = "{\"Action\":\"Expire\",\"Target\":\"" + target + "\",\"LoginUser\":\"" + loginid + "\"}";      // 발신 JSON
            string jRecv = "empty";                                 // 수신 JSON


            try
            {
                var httpWebRequest = (HttpWebRequest)WebRequest.Create(jUrl);
                httpWebRequest.ContentType = "application/json";
                httpWebRequest.Method = "POST";

                using (var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
                {
                    streamWriter.Write(jSend);
                    streamWriter.Flush();
                    streamWriter.Close();
                }

                var httpResponse = (HttpWebResponse)(await httpWebRequest.GetResponseAsync());

                using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                {
                    jRecv = streamReader.ReadToEnd();
                }

                JObject oJson = JObject.Parse(jRecv);
                // The expiry label is shown only when status is exactly "success". Any other
                // status leaves the labels as SetDisconnect last set them.
                if (oJson["status"].ToString() == "success")
                {
                    lbTExpire.Visible = true;
                    lbExpire.Text = oJson["expire"].ToString();
                }
            }
            catch (Exception ex)
            {
                log.App(ex.Message);        // ignoring
            }
        }

        /// <summary>
        /// 서버 INI 업데이트
        /// </summary>
        private void updateServerINI()
        {
            SmartConnectProgress("");
            WebClient wbIni = new WebClient();

            try
            {
                log.App("Download ServerINI Progress... [server.ini]");
                wbIni.DownloadStringCompleted += new DownloadStringCompletedEventHandler(updateServerINI_Completed);
                wbIni.DownloadStringAsync(new Uri(url_server));
            }
            catch (Exception ex)
            {
                errLogGeneral(ex, "", "Download Exception (ServerINI) ");
            }
            finally
            {
                if (wbIni != null)
                {
                    wbIni.Dispose();
                }
            }
        }

        private void updateServerINI_Completed(object sender, DownloadStringCompletedEventArgs e)
        {
        }

        /// <summary>
        /// 서버 OVPN(인코딩) 업데이트
        /// </summary>
        private void updateOVPNEnc()
        {
            SmartConnectProgress("");
            WebClient wbOvpn = new WebClient();
            try
            {
                log.App("Download ovpn Progress... [ovpn.enc]");
                wbOvpn.DownloadStringCompleted += new DownloadStringCompletedEventHandler(updateOVPNEnc_Completed);
                wbOvpn.DownloadStringAsync(new Uri(url_ovpn_server));
            }
            catch (Exception ex)
            {
                errLogGeneral(ex, "", "Download Exception (OVPN) ");
            }
            finally
            {
                if (wbOvpn != null)
                {
                    wbOvpn.Dispose();
                }
            }
        }

        private void updateOVPNEnc_Completed(object sender, DownloadStringCompletedEventArgs e)
        {
            try
            {
                // Three outcomes: an error is logged only; a cancelled download or a reply of 64
                // characters or fewer is ignored; anything longer replaces OvpnServerEnc.
                if (e.Error != null)
                {
                    log.App("Download Exception (OVPN) _OnCompleted evnet ");
                }
                else if (!e.Cancelled && e.Result.Trim().Length > 64)
                {
                    File.WriteAllText(OvpnServerEnc, e.Result);
                    log.App("Ovpn Enc Data replaced");
                }
            }
            catch (Exception ex)
            {
                errLogGeneral(ex, "", "Download Exception (OVPN) - on completed event");
            }
            // Placed after the try/catch, so progress is reported once per completion, whether or
            // not the file was written.
            SmartConnectProgress("");
        }

        private void updateNotice()
        {
            SmartConnectProgress("");

            WebClient wbNot = new WebClient();
            try
            {
                log.App("Load Notice..." + url_notice);
                wbNot.DownloadStringCompleted += new DownloadStringCompletedEventHandler(updateNotice_Completed);
                wbNot.DownloadStringAsync(new Uri(url_notice));
            }
            catch (Exception ex)
            {
                errLogGeneral(ex, "", "Exception Notice Loading");
            }
            finally
            {
                if (wbNot != null)
                {
                    wbNot.Dispose();
                }
            }
        }

        /// <summary>
        /// Puts the downloaded text into txtNotice as it is. A failed download makes e.Result
        /// throw, so the notice box keeps its previous text, but progress is still reported.
        /// </summary>
        private void updateNotice_Completed(object sender, DownloadStringCompletedEventArgs e)
        {
            try
            {
                txtNotice.Text = e.Result;
            }
            catch (Exception ex)
            {
                errLogGeneral(ex, "", "");
            }
            SmartConnectProgress("");
        }

        /// <summary>
        /// Busy-waits until MS milliseconds have passed, pumping messages on every pass; for
        /// example, Delay(1000) loops until the clock moves past the start time plus one second.
        /// Clicks and timer ticks can run inside the wait, so code that calls Delay can be
        /// re-entered by event handlers.
        /// </summary>
        private static DateTime Delay(int MS)
        {
            DateTime ThisMoment = DateTime.Now;
            TimeSpan duration = new TimeSpan(0, 0, 0, 0, MS);
            DateTime AfterWards = ThisMoment.Add(duration);

            while (AfterWards >= ThisMoment)
            {
                System.Windows.Forms.Application.DoEvents();
                ThisMoment = DateTime.Now;
            }

            return DateTime.Now;
        }

        #endregion

        #region "System action"
        private void msgInfo(string msg)
        {
            MessageBox.Show(this, msg, gtr("AppTitle"), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Always records the message, with a timestamp, in lastWarnMessage. When iLoginFailCount
        /// is 2 or more, the counter is reset to 0 and a Yes/No question about clearing sessions is
        /// shown instead. In that case the caller's text is kept only in lastWarnMessage, and Yes
        /// starts sessionClear.
        /// </summary>
        private void msgWarn(string msg)
        {
            lastWarnMessage = msg + " [" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "]";

            if (iLoginFailCount > 1)
            {
                iLoginFailCount = 0;
                msg = "로그인 오류가 지속해서 발생하고 있습니다. 전체 세션을 정리하여 불필요한 연결을 끊을 수 있습니다. 세션을 정리하시겠습니까?";
                if (MessageBox.Show(this, msg, gtr("AppTitle"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    sessionClear();
                }
            }
            else
            {
                MessageBox.Show(this, msg, gtr("AppTitle"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private DialogResult msgAsk(string msg)
        {
            return MessageBox.Show(this, msg, gtr("AppTitle"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        /// <summary>
        /// 자동로그인 정보 저장
        /// </summary>
        private void saveCredential()
        {
            aIniCre.WriteValue("Credential", "UserID", txtUserID.Text.Trim());
            aIniCre.WriteValue("Credential", "Passwd", StringCipher.Encrypt(txtPasswd.Text.Trim()));
        }

        /// <summary>
        /// Blanks the two keys rather than removing them, so later reads find empty values instead
        /// of missing keys.
        /// </summary>
        private void removeCredential()
        {
            aIniCre.WriteValue("Credential", "UserID", "");
            aIniCre.WriteValue("Credential", "Passwd", "");
        }

        /// <summary>
        /// Only updates the display: the entries of arrDNS are joined with a comma and three
        /// spaces, for example "a,   b" for two entries.
        /// </summary>
        private void SetDefaultDNS()
        {
            lbDNSNewSet.Text = string.Join(",   ", arrDNS);
        }

        /// <summary>
        /// Puts the form into the connected state: it disables dialing and credential editing and
        /// shows the server. It then starts the timers for the current conn_mode and applies the
        /// route table. Finally it records the server address and method under Credential. A
        /// conn_mode other than "vpn" or "ovpn" changes only the controls, the routes and the
        /// stored settings.
        /// </summary>
        private void SetConnect()
        {
            DisconnectButton.Enabled = true;
            DialButton.Enabled = false;
            txtUserID.Enabled = false;
            txtPasswd.Enabled = false;
            tsmConnect.Enabled = false;
            tsmDisconnect.Enabled = true;
            lbConnectStatus.Text = gtr("StatusConnected");          // 접속되었습니다.
            lbSvrInfo.Text = SmartConnectServerMethod + " / " + SmartConnectServerName;                // 서버정보
            picLoading.Image = Properties.Resources.success;
            toolStripTextBox.Text = "" + gtr("StatusConnected") + "(" + SmartConnectServerMethod + "/" + SmartConnectServerName +")";
            lbLoginID.Text = txtUserID.Text;
            switch (conn_mode)
            {
                case "vpn":
                    timer.Enabled = true;
                    timerSearch.Enabled = true;
                    jsonRadiusExpire(txtUserID.Text.Trim());
                    break;
                case "ovpn":
                    // The OpenVPN path uses timerOvpn where the "vpn" path uses timer. It also
                    // calls setDNS on the adapter identified by the name "TAP-Windows Adapter".
                    timerOvpn.Enabled = true;
                    timerSearch.Enabled = true;
                    jsonRadiusExpire(txtUserID.Text.Trim());

                    // Write DNS
                    NICManager nm = new NICManager();
                    nm.setDNS("TAP-Windows Adapter", "");
                    break;
                default:
                    break;
            }

            IPRoute.RouteTableSetActive();

            aIniCre.WriteValue("Credential", "ServerAddr", SmartConnectServerAddr);
            aIniCre.WriteValue("Credential", "ServerMethod", SmartConnectServerMethod);

        }

        /// <summary>
        /// Returns the form to the disconnected state. It stops timer, timerSearch and timerUpdate,
        /// re-enables dialing and credential editing, clears the server and expiry labels, and
        /// resets the per-session flags before removing the managed routes.
        /// </summary>
        private void SetDisconnect()
        {
            timer.Enabled = false;
            timerSearch.Enabled = false;

            if (!isReconnect)
            {
                tabControl.SelectedTab = tabMain;
            }
            picLoading.Visible = true;
            DialButton.Enabled = true;
            DisconnectButton.Enabled = false;
            txtUserID.Enabled = true;
            txtPasswd.Enabled = true;
            tsmConnect.Enabled = true;
            tsmDisconnect.Enabled = false;
            toolStripTextBox.Text = gtr("StatusNotConnected");
            lbConnectStatus.Text = "";
            lbSvrInfo.Text = "- / -";
            lbTExpire.Visible = false;
            lbExpire.Text = "...";

            bOvpnConnected = false;
            timerUpdate.Enabled = false;
            isFirstByte = true;


            // Undoes the RouteTableSetActive call made in SetConnect.
            IPRoute.RouteTableRemoveAll();

            tabControl.SelectedTab = tabMain;
            DialButton.Focus();
        }

        #endregion

        /// <summary>
        /// The -= changes SmartConnectServerIndex before SelectedServer runs. SelectedServer
        /// disables this button at index 0, which keeps clicks from moving the index below zero.
        /// </summary>
        private void btnPrevServer_Click(object sender, EventArgs e)
        {
            SelectedServer(SmartConnectServerIndex-=1);
        }
        /// <summary>
        /// Selects the first entry whose host and method both match, ignoring case. If nothing
        /// matches, it selects index 0. SortedServerList must not be empty, because
        /// SelectedServer(0) indexes into it.
        /// </summary>
        private void PrevConnectedServer(string Addr, string Method)
        {
            int svrIdx = 0;
            bool IsFind = false;
            foreach (ServerList srv in SortedServerList)
            {
                if (srv.host.ToLower() == Addr.ToLower() && srv.method.ToLower() == Method.ToLower()) {
                    SelectedServer(svrIdx);
                    IsFind = true;
                    break;
                }
                svrIdx += 1;
            }
            if (!IsFind)
            {
                SelectedServer(0);
            }
        }
        /// <summary>
        /// Copies the name, host and method of entry idx into the SmartConnect fields and greys out
        /// a nav button at each end of the list. Example: with 3 servers, idx 2 enables prev and
        /// disables next; with one server, idx 0 disables both. An idx outside the list throws.
        /// </summary>
        private void SelectedServer(int idx = 0)
        {
            SmartConnectServerName = SortedServerList[idx].name;
            SmartConnectServerAddr = SortedServerList[idx].host;
            SmartConnectServerMethod = SortedServerList[idx].method;

            lbServerHost.Text = SmartConnectServerName + " (" + SmartConnectServerMethod + ")";
            if (idx == 0)
            {
                btnPrevServer.Enabled = false;
                btnPrevServer.BackgroundImage = Properties.Resources.prev2_gray;
            }
            else
            {
                btnPrevServer.Enabled = true;
                btnPrevServer.BackgroundImage = Properties.Resources.prev2;
            }

            if (idx == SortedServerList.Count - 1)
            {
                btnNextServer.Enabled = false;
                btnNextServer.BackgroundImage = Properties.Resources.next2_gray;
            }
            else
            {
                btnNextServer.Enabled = true;
                btnNextServer.BackgroundImage = Properties.Resources.next2;
            }
            // 실제 index
            SmartConnectServerIndex = idx;
        }

        /// <summary>
        /// Mirror of btnPrevServer_Click. The += happens before SelectedServer runs, and
        /// SelectedServer disables this button on the last entry, which keeps clicks from moving
        /// the index past the end of the list.
        /// </summary>
        private void btnNextServer_Click(object sender, EventArgs e)
        {
            SelectedServer(SmartConnectServerIndex+=1);
        }

        private void lbServerHost_Click(object sender, EventArgs e)
        {

        }
    }
}
