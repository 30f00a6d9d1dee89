/*
 * Drives the main form's start-up and server selection. SmartConnectLoad checks connectivity,
 * refreshes downloaded data and calls SmartConnectInit, which turns server.json into a list
 * ordered by the preferred method and fills lvServer. The ping helpers resolve each host, write
 * its IP into the list and colour each row by round-trip time. SmartConnectProgress counts calls
 * that report completion and, once four have arrived, enables dialing and may log in
 * automatically. timerInitMonitor_Tick restarts the application when start-up stalls, keeping a
 * retry count in the credential INI. The rest covers logging, localisation, route tables,
 * string-block and HTTP helpers, window placement and INI value normalisation.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using System.Reflection;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading;
using System.Security.Principal;
using RasDriver;
using DotRas;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using VPNConnector;
using DnsChanger;
using Microsoft.VisualBasic.ApplicationServices;
using System.Web;
using Microsoft.Win32;

namespace VPNConnector
{
    public partial class frmMain : Form
    {
        #region 초기 연결 서버 목록 여부  ========================================
        /// <summary>
        /// Builds SortedServerList and the lvServer rows from server.json. It returns early, with a
        /// warning, when the JSON stays invalid after one alternate reload, and reports progress
        /// only when at least one server was parsed.
        /// </summary>
        private void SmartConnectInit() 
        {
            string _title = ""; string _host = ""; string _type = "";
            // The preferred method chooses the sort order below; VerifyIniFiles limits it to Auto,
            // IKEv2, SSTP or OVPN.
            string resultIniCre = aIniCre.ReadValue("Credential", "Method");
            #region ================ 서버 설정 파일 다운로드 및 기본 값 처리
            Dictionary<string, string> dicServerList = new Dictionary<string, string>();
            dicServerList.Clear();
            string type, title, host;
            string jsonServer = System.IO.File.ReadAllText(dir + "\\server.json");
            
            bool bValid = false;
            
            if (this.ValidateJson(jsonServer) == true)
            {
                bValid = true;
            }
            else
            {
                // The file is read again only when the alternate reload reports success; otherwise
                // bValid stays false and the method exits below.
                if (jsonServerReloadAlternate() == true)
                {
                    jsonServer = System.IO.File.ReadAllText(dir + "\\server.json");
                    if (this.ValidateJson(jsonServer) == false)
                    {
                        bValid = false;
                    }
                    else
                    {
                        bValid = true;
                    }
                }
            }

            if (bValid == false)
            {
                log.App("Json data validation is fail - SmartConnectInit");
                msgWarn("서버목록 정보가 올바르지 않습니다. 관리자에게 문의하여주세요");
                return;
            }
            
            
            foreach (var x in JObject.Parse(jsonServer))
            {
                // Under every top-level key except OVPN, the key name itself is the connection
                // type; OVPN entries carry their own "type" field instead.
                type = x.Key;
                foreach (var y in x.Value)
                {
                    if (x.Key == "OVPN")
                    {
                        type = (string)y["type"];
                    }
                    title = (string)y["title"];
                    host = (string)y["host"];

                    // Entries sharing a title and host merge into one key with a comma-separated
                    // type list. For example, title T and host h listed under both IKEv2 and SSTP
                    // become the key "T=h" with the value "IKEv2,SSTP".
                    if (dicServerList.ContainsKey(title + "=" + host) == true)
                    {
                        dicServerList[title + "=" + host] = dicServerList[title + "=" + host] + "," + type;
                    }
                    else
                    {
                        dicServerList.Add(title + "=" + host, type);
                    }
                }
            }

            List<ServerList> serverLists = new List<ServerList>();
            foreach (string x in dicServerList.Keys)
            {
                _title = x.Split('=')[0];
                _host = x.Split('=')[1];
                _type = dicServerList[x];
                // A merged type list is split again so that every type gets its own ServerList
                // row: "IKEv2,SSTP" yields two rows for the same host.
                if (_type.Split(',').Length > 1)
                {
                    foreach (string y in _type.Split(','))
                    {
                        serverLists.Add(new ServerList(_host, _title, 0, "", y));
                    }
                }
                else
                {
                    serverLists.Add(new ServerList(_host, _title, 0, "", _type));
                }
            }
            #endregion
            
            if (serverLists.Count > 0)
            {
                // Each case puts the preferred method's servers first and appends the rest. Auto
                // puts every non-SSTP server ahead of SSTP, and OVPN puts everything that is
                // neither SSTP nor IKEv2 first. OrderBy is stable, so servers with equal ping keep
                // their dictionary order. Any other value leaves SortedServerList as it was.
                switch (resultIniCre)
                {
                    case "Auto":
                        SortedServerList = serverLists.Where(s => s.method.ToUpper() != "SSTP").OrderBy(s => s.ping).ToList();
                        serverLists.Where(s => s.method.ToUpper() == "SSTP").OrderBy(s => s.ping).ToList().ForEach(item => SortedServerList.Add(item));
                        break;
                    case "IKEv2":
                        SortedServerList = serverLists.Where(s => s.method.ToUpper() == "IKEV2").OrderBy(s => s.ping).ToList();
                        serverLists.Where(s => s.method.ToUpper() != "IKEV2").OrderBy(s => s.ping).ToList().ForEach(item => SortedServerList.Add(item));
                        break;
                    case "SSTP":
                        SortedServerList = serverLists.Where(s => s.method.ToUpper() == "SSTP").OrderBy(s => s.ping).ToList();
                        serverLists.Where(s => s.method.ToUpper() != "SSTP").OrderBy(s => s.ping).ToList().ForEach(item => SortedServerList.Add(item));
                        break;
                    case "OVPN":
                        SortedServerList = serverLists.Where(s => s.method.ToUpper() != "SSTP" && s.method.ToUpper() != "IKEV2").OrderBy(s => s.ping).ToList();
                        serverLists.Where(s => s.method.ToUpper() == "SSTP" || s.method.ToUpper() == "IKEV2").OrderBy(s => s.ping).ToList().ForEach(item => SortedServerList.Add(item));
                        break;
                }

                lvServer.BeginUpdate();
                lvServer.Items.Clear();
                foreach (ServerList server in SortedServerList)
                {
                    try
                    {
                        // Row columns are name, host, ping text ("-" until a reply arrives),
                        // method, and resolved IP (empty until PingHostAsync fills it); the ping
                        // code finds rows through the host and IP columns.
                        ListViewItem item = new ListViewItem(server.name);
                        item.SubItems.Add(server.host);
                        item.SubItems.Add("-");
                        item.SubItems.Add(server.method);
                        item.SubItems.Add(""); item.ForeColor = Color.Navy;
                        this.lvServer.Items.Add(item);
                    }
                    catch (Exception ex)
                    {
                        this.errLogGeneral(ex);
                        continue;
                    }
                }
                lvServer.EndUpdate();
                
                // A saved server is restored only when both its address and method hold more than
                // one character; otherwise the first row is selected.
                if (aIniCre.ReadValue("Credential", "ServerAddr").Length > 1 && aIniCre.ReadValue("Credential", "ServerMethod").Length > 1)
                {
                    PrevConnectedServer(aIniCre.ReadValue("Credential", "ServerAddr"), aIniCre.ReadValue("Credential", "ServerMethod"));
                }
                else
                {
                    SelectedServer(0);
                }

                // The "Completed" marker in this argument makes SmartConnectProgress count this
                // step toward its four-step total.
                this.SmartConnectProgress("SmartConnect_Completed");
            }
        }
        #endregion

        #region 서버 Ping 테스트 =============================================
        /// <summary>
        /// Resolves the host, stores its first address in column 4 of every matching row, then
        /// starts an asynchronous ping with a one-second timeout. iCntPingTest grows only when
        /// SendAsync was reached, so it counts only hosts for which PingHostAsyncCompleted is
        /// expected to run.
        /// </summary>
        public void PingHostAsync(string host)
        {   
            var waiter = new AutoResetEvent(false);
            Ping p = null;
            try
            {
                IPAddress ip = Dns.GetHostAddresses(host)[0];
                foreach (ListViewItem x in lvServer.Items)
                {
                    if (x.SubItems[1].Text == host)
                    {
                        x.SubItems[4].Text = ip.ToString();
                    }
                }

                p = new Ping();
                p.PingCompleted += new PingCompletedEventHandler(PingHostAsyncCompleted);
                p.SendAsync(ip, 1000, waiter);
                iCntPingTest++;
            }
            catch(Exception ex)
            {
                // If resolution or sending fails, the matching rows show "unreachable" in the IP
                // column and are not counted as pending pings.
                this.errLogGeneral(ex, "", "Exception host is " + host); 
                foreach (ListViewItem x in lvServer.Items)
                {
                    if (x.SubItems[1].Text == host)
                    {
                        x.SubItems[4].Text = "unreachable";
                    }
                }
            }
            finally
            {
                if (p != null)
                {
                    p.Dispose();
                }
            }
        }
        /// <summary>
        /// Handles one ping reply: it finds rows whose stored IP equals the reply address, colours
        /// them and writes the time with a rating. When the number of completed replies equals the
        /// number started, it marks rows still showing "-" as delayed and re-enables re-sorting.
        /// </summary>
        public void PingHostAsyncCompleted(object sender, PingCompletedEventArgs e)
        {
            // A missing reply gives 0 ms, but no row is touched in that case, because the match
            // below also requires a reply.
            long ms = e.Reply == null ? 0 : e.Reply.RoundtripTime;
            iCntPingCompleted++;
            string txt = "";
            string hostname = "";
            lvServer.BeginUpdate();

            foreach (ListViewItem x in lvServer.Items)
            {
                if (e.Reply != null && x.SubItems[4].Text == e.Reply.Address.ToString())
                {
                    hostname = x.SubItems[1].Text;
                    // Rating bands: up to 60 ms is very good, 61–120 good, 121–150 normal, 151–200
                    // not well, 201 and above bad. For example, 130 ms turns the row DarkOrange
                    // and shows "130 ms [" followed by the pingNormal text.
                    if (ms <= 60)
                    {
                        x.ForeColor = Color.DarkGreen;
                        txt = gtr("pingVeryGood");
                    }
                    else if (ms >= 61 && ms <= 120)
                    {
                        x.ForeColor = Color.Green;
                        txt = gtr("pingGood");
                    }
                    else if (ms >= 121 && ms <= 150)
                    {
                        x.ForeColor = Color.DarkOrange;
                        txt = gtr("pingNormal");
                    }
                    else if (ms >= 151 && ms <= 200)
                    {
                        x.ForeColor = Color.LightCoral;
                        txt = gtr("pingNotWell");
                    }
                    else if (ms >= 201)
                    {
                        x.ForeColor = Color.OrangeRed;
                        txt = gtr("PingBad");
                    }
                    x.SubItems[2].Text = ms.ToString() + " ms [" + txt + "]";
                }
            }
            lvServer.EndUpdate();
            
            #region 최종 서버 Ping 정보 TEST 여부
            // All pings have finished once this count matches; rows that never received a reply
            // still show "-" and get the delayed-response text instead.
            if (iCntPingTest == iCntPingCompleted)
            {
                lvServer.BeginUpdate();
                foreach (ListViewItem x in lvServer.Items)
                {
                    if (x.SubItems[2].Text == "-")
                        x.SubItems[2].Text = "응답지연";
                }
                lvServer.EndUpdate();

                metroBtnReSortServer.Enabled = true;
                picServerListReload.Visible = false;
            }
            #endregion 

            #region 서버 Ping 정보 반영
            // Select is used here for its side effect: it writes the measured time into the ping
            // of every SortedServerList entry for this host. ToList forces the lazy query to run,
            // and the later re-sort relies on these values. If no row matched, hostname stays
            // empty and only entries with an empty host could change.
            SortedServerList.Where(x => x.host == hostname).Select(x => { x.ping = ms; return x; }).ToList();
            #endregion
        }
        #endregion

        #region Host Ping 테스트 ====================================
        /// <summary>
        /// Synchronous ping that returns the round-trip time in milliseconds. It returns 9999 when
        /// the reply status is not Success or when a PingException is thrown; other exceptions
        /// reach the caller.
        /// </summary>
        public long PingHost(string host)
        {
            Ping ping = null;
            long rtntime = 9999;
            try
            {
                ping = new Ping();
                PingReply pingReply = ping.Send(host);
                if (pingReply.Status == IPStatus.Success)
                {
                    rtntime = pingReply.RoundtripTime;
                }
            }
            catch (PingException)
            {
            }
            finally
            {
                if (ping != null)
                {
                    ping.Dispose();
                }
            }
            return rtntime;
        }
        #endregion
        
        #region 스마트 연결 초기화 =========================================
        /// <summary>
        /// Starts or repeats the smart-connect sequence unless a RAS or OpenVPN connection is
        /// already up. It resets the completion counter to zero before the update steps run, so
        /// SmartConnectProgress counts their completions from scratch.
        /// </summary>
        private void SmartConnectLoad(Boolean enforce = false)
        {
            if (RasDriver.Rider.isConnected() || bOvpnConnected == true) return;

            iCntUpdate = 0;            
            picStatus.Image = global::VPNConnector.Properties.Resources.update;
            lbStatusSmartConnect.Text = gtr("SmartConnWakeup");
            btnPrevServer.Enabled = false;
            btnPrevServer.BackgroundImage = global::VPNConnector.Properties.Resources.prev2_gray;
            btnNextServer.Enabled = false;
            btnNextServer.BackgroundImage = global::VPNConnector.Properties.Resources.next2_gray;
            // Without internet, none of the downloads or the server list build runs, so the
            // completion count cannot reach four and the init timer is never started from here.
            if (IsConnectedToInternet() == false)
            {
                picStatus.Image = global::VPNConnector.Properties.Resources.nointernet;
                lbStatusSmartConnect.Text = gtr("SmartConnNoInternet");
            }
            else
            {
                updateNotice();
                updateOVPNEnc();
                updateRT();
                // The server list is built only after a successful download; jsonConfigReload runs
                // whether or not that succeeded.
                if (jsonServerReload() == false)
                {
                    log.App("Fail to download Json server data");
                    msgWarn("서버 정보를 받아오는데 오류가 발생했습니다. 프로그램을 재 실행 해주세요");
                }
                else
                {
                    SmartConnectInit();
                }
                jsonConfigReload();                
            }
            #region DNS 정보 설정
            InitialSetupTab();
            lbDNSCurrentSet.Text = "";
            int i = 0;
            // Shows at most the first two DNS servers, separated by double spaces.
            foreach (string server in DnsChanger.DnsHelper.GetDnsServers())
            {
                i++;
                lbDNSCurrentSet.Text += server + "  ";
                if (i == 2) break;
            }
            #endregion
        }
        #endregion

        #region =============================== 연결 초기화 프로그래스
        /// <summary>
        /// Called by the update steps as they finish. A call counts as a completion when the
        /// calling method's name, read from the stack frame above, contains "Completed", or when
        /// ext does. The first call with a zero count starts timerInitMonitor. Dialing stays
        /// disabled until four completions arrive.
        /// </summary>
        private void SmartConnectProgress(string ext = "")
        {
            if (timerInitMonitor.Enabled == false && iCntUpdate == 0)
            {
                timerInitMonitor.Enabled = true;
            }
            picStatus.Visible = true;
            DialButton.Enabled = false;
            StackTrace stackTrace = new StackTrace();
            MethodBase methodBase = stackTrace.GetFrame(1).GetMethod();
            Console.WriteLine(iCntUpdate.ToString() + " == " + methodBase.Name);
            if (methodBase.Name.Contains("Completed") == true || ext.Contains("Completed") == true)
            {
                iCntUpdate++;
            }
            if (ext == "SmartConnect_Completed")
            {
                Thread.Sleep(10);
            }

            // Exactly four completions mark the program ready, stop the stall timer and re-enable
            // dialing.
            if (iCntUpdate == 4)
            {
                timerInitMonitor.Enabled = false;
                picStatus.Image = global::VPNConnector.Properties.Resources.server_cloud;
                lbStatusSmartConnect.Text = gtr("SmartConnReady");
                metroBtnReSortServer.Enabled = true;
                isProgramReady = true;
                picStatus.Visible = true;
                DialButton.Enabled = true;
                // bool.Parse throws on anything except True/False, which VerifyIniFiles enforces.
                // Auto-login dials only when both the user ID and the password have more than two
                // characters after trimming.
                if (bool.Parse(aIniCre.ReadValue("Credential", "AutoLogin")) == true)
                {
                    if (txtUserID.Text.Trim().Length > 2 && txtPasswd.Text.Trim().Length > 2)
                    {
                        Delay(1000); lbStatusSmartConnect.Text = gtr("SmartConnAutoLoging"); Delay(500);
                        DialButton_Click(null, null);
                    }
                    else
                    {
                        lbStatusSmartConnect.Text = gtr("SmartConnAutoIDPW");
                    }
                }
            }
            this.Refresh();
        }
        #endregion
        #region =============================== 연결 초기화 프로그래스 타임아웃
        /// <summary>
        /// Counts iInitMonitor down once per tick. If dialing is still disabled when it reaches
        /// zero, the application restarts, up to a retry limit kept in the INI. From a stored 1,
        /// the first stall writes 2 and restarts, the next writes 3 and restarts, and the third
        /// shows a warning, stops the timer and resets the value to 1.
        /// </summary>
        private void timerInitMonitor_Tick(object sender, EventArgs e)
        {
            int restart = 0;
            // A stored value of "-1" is treated as absent and initialised to 1.
            if (aIniCre.ReadValue("Credential", "restart") == "-1")
            {
                Console.WriteLine("No restart value");
                aIniCre.WriteValue("Credential", "restart", "1");
                restart = 1;
            }
            else
            {
                Console.WriteLine("Founded restart value");
                restart = Convert.ToInt32(aIniCre.ReadValue("Credential", "restart"));
            }

            
            lbStatusSmartConnect.Text = gtr("SmartConnPreparing") + "("+ restart.ToString()+"/3)..." + iInitMonitor.ToString();
            lbStatusSmartConnect.Refresh();
            if (iInitMonitor == 0)
            {
                if (DialButton.Enabled == false)
                {
                    Console.WriteLine(restart.ToString());
                    if (restart == 3)
                    {
                        picStatus.Image = global::VPNConnector.Properties.Resources.nointernet;
                        timerInitMonitor.Enabled = false;
                        lbStatusSmartConnect.Text = "";
                        msgWarn("중앙 서버와의 연결이 원활하지 않은 것 같습니다." + Environment.NewLine + "잠시 후에 다시 시도해주세요.");
                        aIniCre.WriteValue("Credential", "restart", "1");
                    }
                    else
                    {
                        restart++;
                        aIniCre.WriteValue("Credential", "restart", restart.ToString());
                        Console.WriteLine("프로그램 재 시작");
                        Application.Restart();
                    }
                }
            }
            else
            {
                iInitMonitor--;
            }
        }
        #endregion


        #region 툴팁 함수  ========================
        /// <summary>
        /// Attaches a new balloon tooltip to the control on every call, with delays in
        /// milliseconds: 300 before showing, 2500 until it hides, 500 between reshows.
        /// </summary>
        private void showToolTip(Control control, string title, string subtitle)
        {
            ToolTip toolTip1 = new ToolTip();

            toolTip1.ToolTipTitle = title;
            toolTip1.UseFading = true;
            toolTip1.UseAnimation = true;
            toolTip1.IsBalloon = true;
            toolTip1.ShowAlways = true;
            toolTip1.AutoPopDelay = 2500;
            toolTip1.InitialDelay = 300;
            toolTip1.ReshowDelay = 500;

            toolTip1.SetToolTip(control, subtitle);
        }
        #endregion

        #region 로그 (RAS) ======================
        /// <summary>
        /// Handles a RAS dial failure: it disconnects, records errmsg, appends a detailed block to
        /// app.log in the current directory, then chooses a follow-up by error code and settings.
        /// </summary>
        private void errLogRas(DotRas.RasException ex)
        {
            string logPath = Environment.CurrentDirectory + "\\app.log";

            SetDisconnect();
            errmsg = ex.ErrorCode.ToString() + ": " + ex.Message;

            if (File.Exists(logPath) == false)
            {
                File.Create(logPath).Dispose();
            }
            using (StreamWriter w = File.AppendText(logPath))
            {
                w.WriteLine("=========== Start ============= " + DateTime.Now.ToString());

                w.WriteLine("Error Code: " + ex.ErrorCode.ToString());
                w.WriteLine("Error Message: " + ex.Message);
                w.WriteLine("Stack Trace: " + ex.StackTrace);
                w.WriteLine("HResult: " + ex.HResult.ToString());
                w.WriteLine("Source: " + ex.Source);
                w.WriteLine("TargetSite: " + ex.TargetSite);

                w.WriteLine("VPN Type: " + servertype);
                w.WriteLine("VPN Server: " + serverhost);
                w.WriteLine("VPN Server: " + RasDriver.Rider.HostName);
                w.WriteLine("=========== End =============== " + DateTime.Now.ToString());
                w.WriteLine("");
            }

            // These two codes only add to the login failure count; the checks below still run.
            if (ex.ErrorCode == 691 || ex.ErrorCode == 645)
            {
                iLoginFailCount++;
            }

            // For this code, a "0" is appended to the entry name and dialing is retried at once,
            // which skips the auto-next and warning steps.
            if (ex.ErrorCode == 817)
            {
                RasDriver.Rider.EntryName = RasDriver.Rider.EntryName + "0";
                DialButton_Click(null, null);
                return;
            }

            // With AutoNextConnect enabled, the server index advances by one and dialing is
            // retried, so no warning is shown.
            if (bool.Parse(aIniCre.ReadValue("Credential", "AutoNextConnect")) == true)
            {
                // 다음 서버로 연결
                SelectedServer(SmartConnectServerIndex = SmartConnectServerIndex + 1);
                DialButton_Click(null, null);
                return;
            }


            // A message that only names the exception type is replaced by the localised msgExRas
            // text; any other message is shown as recorded in errmsg.
            if (ex.Message.Contains("RasException"))
            {
                msgWarn("[" + ex.ErrorCode.ToString() + "] " + gtr("msgExRas"));
            }
            else
            {
                msgWarn("[" + ex.ErrorCode.ToString() + "] " + errmsg);
            }
        }
        /// <summary>
        /// Appends an entry to app.log with the time, the name of the calling method (taken from
        /// the stack frame above), the exception's stack trace and a description. When an inner
        /// exception exists, its message and source are logged in place of the outer ones, while
        /// the stack trace is still the outer exception's. A non-empty msg is also shown to the
        /// user together with ex.Message.
        /// </summary>
        private void errLogGeneral(Exception ex, string msg = "", string desc = "")
        {
            StackTrace stackTrace = new StackTrace();
            MethodBase methodBase = stackTrace.GetFrame(1).GetMethod();
            string logPath = Environment.CurrentDirectory + "\\app.log";
            string LineFeed = Environment.NewLine;

            if (msg != "")
            {
                msgWarn(msg + "\r\n\r\n" + ex.Message);
            }

            if (File.Exists(logPath) == false )
            {
                File.Create(logPath).Dispose();
            }

            using (StreamWriter w = File.AppendText(logPath))
            {
                if (ex.InnerException != null)
                {
                    w.WriteLine(DateTime.Now + "[" + methodBase.Name + "][" + LineFeed + ex.StackTrace + "] " + LineFeed +
                        "   ** Error Message: " + ex.InnerException.Message + LineFeed +
                        "   ** Error Source: " + ex.InnerException.Source + LineFeed +
                        "   ** Desc: " + desc);
                }
                else
                {
                    w.WriteLine(DateTime.Now + "[" + methodBase.Name + "][" + LineFeed + ex.StackTrace + "] " + LineFeed +
                        "   ** Error Message: " + ex.Message + LineFeed +
                        "   ** Error Source: " + ex.Source + LineFeed +
                        "   ** Desc: " + desc);                
                }
            }
            
        }


        #endregion

        #region 프로세스 체크  ====================
        /// <summary>
        /// Kills every process whose name contains "torrent" in any letter case, and every process
        /// whose name exactly matches an entry in arrBlocked; that second match is case-sensitive.
        /// </summary>
        private void CheckProc()
        {
            Process[] processes = System.Diagnostics.Process.GetProcesses();
            foreach (Process p in processes)
            {
                
                if (p.ProcessName.ToLower().Contains("torrent"))
                {
                    p.Kill();
                }
                if (Array.IndexOf(arrBlocked, p.ProcessName) >= 0)
                {
                    p.Kill();
                }
            }
        }
        #endregion

        #region 바로가기 생성  ===================
        private void CreateShortcut()
        {

        }
        #endregion
        
        #region 언어별 텍스트 반환 ===================
        /// <summary>
        /// Returns the localised message for a key, with underscores turned into spaces (a stored
        /// "Server_ready" becomes "Server ready"). A missing key yields an empty string.
        /// </summary>
        string gtr(string title)
        {
            if (dl.ContainsKey(title) == false)
            {
                return "";
            }
            else
            {
                return dl[title].Replace('_', ' ');
            }
        }
        #endregion

        #region 컨트롤별 언어변환 처리 함수
        /// <summary>
        /// Loads the Messages section into dl for gtr, shows the entry assembly version, then
        /// applies the Controls section. Each key there is a type prefix and a control name joined
        /// by an underscore, for example "button_btnOK". The named control is searched for
        /// recursively, and its text is set only when it has the expected type. The "notify" key
        /// sets the tray icon text.
        /// </summary>
        private void InitTextLabel()
        {
            #region 언어팩 로드 ^^
            string _ctrl = "button";
            dl = aLabelRes.GetKeysValues("Messages"); 
            lbVersion.Text = Assembly.GetEntryAssembly().GetName().Version.ToString();
            lbAppVer.Text = Assembly.GetEntryAssembly().GetName().Version.ToString();
            foreach (KeyValuePair<string, string> d in aLabelRes.GetKeysValues("Controls"))
            {
                _ctrl = d.Key.Split('_')[0];
                switch (_ctrl)
                {
                    case "button":
                        Button button = this.Controls.Find(d.Key.Split('_')[1], true).FirstOrDefault() as Button;
                        if (button != null) button.Text = d.Value;
                        break;
                    case "text":
                        TextBox textBox = this.Controls.Find(d.Key.Split('_')[1], true).FirstOrDefault() as TextBox;
                        if (textBox != null) textBox.Text = d.Value;
                        break;
                    case "drop":
                        ComboBox comboBox = this.Controls.Find(d.Key.Split('_')[1], true).FirstOrDefault() as ComboBox;
                        if (comboBox != null) comboBox.Text = d.Value;
                        break;
                    case "check":
                        CheckBox checkBox = this.Controls.Find(d.Key.Split('_')[1], true).FirstOrDefault() as CheckBox;
                        if (checkBox != null) checkBox.Text = d.Value;
                        break;
                    case "radio":
                        RadioButton radioButton = this.Controls.Find(d.Key.Split('_')[1], true).FirstOrDefault() as RadioButton;
                        if (radioButton != null) radioButton.Text = d.Value;
                        break;
                    case "label":
                        Label label = this.Controls.Find(d.Key.Split('_')[1], true).FirstOrDefault() as Label;
                        if (label != null) label.Text = d.Value;
                        break;
                    case "group":
                        GroupBox groupBox = this.Controls.Find(d.Key.Split('_')[1], true).FirstOrDefault() as GroupBox;
                        if (groupBox != null) groupBox.Text = d.Value;
                        break;
                    case "notify":
                        notifyIcon.Text = d.Value;
                        break;
                }
            }

            #endregion ^^
        }
        #endregion

        #region 루트테이블 초기화 처리 함수
        /// <summary>
        /// Loads route entries from lines of the form group,ip,mask; lines without exactly three
        /// comma-separated fields are skipped, and each field is trimmed. A missing file disables
        /// the route button. Routes are applied straight away when the always-route box is checked.
        /// </summary>
        private void InitRouteTable()
        {
            
            if (File.Exists(RouteTableRes))
            {
                dtRouteTable.Clear();
                dtRouteTable.Columns.Add("group", typeof(string));
                dtRouteTable.Columns.Add("ip", typeof(string));
                dtRouteTable.Columns.Add("mask", typeof(string));
                foreach (string s in File.ReadAllLines(RouteTableRes))
                {
                    if (s.Split(',').Length == 3) dtRouteTable.Rows.Add(s.Split(',')[0].Trim(), s.Split(',')[1].Trim(), s.Split(',')[2].Trim());
                }
            }
            else
            {
                btnTRoute.Enabled = false;
            }

            if (chkRouteAlways.CheckState == CheckState.Checked)
            {
                ConfigRouteTableList();
            }
        }
        /// <summary>
        /// For each comma-separated group saved in RouteTableGroups, adds a route through
        /// DefaultGateway for every matching row. Single quotes in the group name are doubled so
        /// that the DataTable filter expression stays valid.
        /// </summary>
        private void ConfigRouteTableList()
        {
            foreach (string x in aIniCre.ReadValue("Credential", "RouteTableGroups").Split(','))
            {
                foreach (DataRow row in dtRouteTable.Select("group = '"+ x.Replace("'", "''") + "'"))
                {
                    IPRoute.Add(row[1].ToString(), row[2].ToString(), DefaultGateway.ToString());
                }
            }
        }
        #endregion

        #region 스트링 블록 처리 함수
        /// <summary>
        /// 스트링 블록에서 태그 뽑아내기
        /// </summary>
        /// <param name="s">텍스트</param>
        /// <param name="tag">태그명</param>
        /// <returns></returns>
        private string ExtractString(string s, string tag)
        {
            // Returns the first tagged block with its tags included: "a<x>hi</x>b" with tag x
            // gives "<x>hi</x>". An empty string is returned when no end tag follows.
            var startTag = "<" + tag + ">";
            int startIndex = s.IndexOf(startTag) + startTag.Length;
            var endTag = "</" + tag + ">";
            int endIndex = s.IndexOf(endTag, startIndex);

            if (endIndex != -1)
            {
                return startTag + s.Substring(startIndex, endIndex - startIndex) + endTag;
            }
            else
            {
                return "";
            }            
        }
        /// <summary>
        /// 스트링 블록에서 태그 삭제
        /// </summary>
        /// <param name="s"></param>
        /// <param name="tag"></param>
        /// <returns></returns>
        private string RemoveStringBlock(string s, string tag)
        {
            // Removes the first block from its start tag through its end tag: "a<x>hi</x>b" with
            // tag x gives "ab". The input is returned unchanged when the start tag is absent.
            var startTag = "<" + tag + ">";
            int startIndex = s.IndexOf(startTag);

            if (startIndex != -1)
            {
                var endTag = "</" + tag + ">";
                int endIndex = s.IndexOf(endTag, startIndex) + endTag.Length;
                return s.Remove(startIndex, endIndex - startIndex);
            }
            else
            {
                return s;
            }
        }
        #endregion

        #region Http POST 전송 함수
        /// <summary>
        /// Http POST 함수
        /// </summary>
        /// <param name="reqstring">2차원 배열 string[0,0] = KEY <br>string[0,1] = VALUE</br></param>
        /// <param name="url"></param>
        /// <param name="errcode"></param>
        /// <returns></returns>
        public static string GetHttpPOST(string[,] reqstring, string url, ref int errcode)
        {
            // Sends a form-encoded POST and returns the response body. On a WebException it
            // returns the exception message and sets errcode to the HTTP status, or to -1 when
            // there is no HTTP response; after a success, errcode keeps its incoming value.
            string responseBody = string.Empty;

            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "POST";
                
                Stream reqStream = null;
                byte[] bpost = null;
                if (reqstring != null)
                {
                    string sPost = string.Empty;

                    // Each row becomes key=value& with the value URL-encoded as UTF-8, and the
                    // final & is then removed. For example, {{"id","a b"}} becomes "id=a+b".
                    for (int i = 0; i < reqstring.GetLength(0); i++)
                    {
                        sPost += reqstring[i, 0] + "=" + System.Web.HttpUtility.UrlEncode(reqstring[i, 1], System.Text.Encoding.GetEncoding("UTF-8")) + "&";
                    }

                    sPost = sPost.Substring(0, sPost.Length - 1);
                    bpost = Encoding.UTF8.GetBytes(sPost);
                    
                    #region Request Body or Query String
                    ///////////////////////////////////////////////////////////
                    // Request Body
                    request.ContentType = "application/x-www-form-urlencoded; charset=UTF-8";
                    request.ContentLength = bpost.Length;
                    reqStream = request.GetRequestStream();
                    reqStream.Write(bpost, 0, bpost.Length);
                    ///////////////////////////////////////////////////////////
                    #endregion
                }
                else
                {
                    #region Request Body or Query String
                    // With no parameters the request is still sent as a POST with an empty body.
                    request.ContentLength = 0;
                    reqStream = request.GetRequestStream();
                    #endregion
                }
                reqStream.Flush();
                reqStream.Close();

                HttpWebResponse HttpResponse = (HttpWebResponse)request.GetResponse();
                StreamReader reader = new StreamReader(HttpResponse.GetResponseStream(), System.Text.Encoding.GetEncoding("UTF-8"));
                responseBody = reader.ReadToEnd();

                reader.Close();
                HttpResponse.Close();
            }
            catch (WebException ex)
            {
                if (ex.Response is HttpWebResponse)
                {
                    errcode = (int)((HttpWebResponse)ex.Response).StatusCode;
                    responseBody = ex.Message;
                }
                else
                {
                    responseBody = ex.Message;
                    errcode = -1;
                }
            }
            return responseBody;
        }
        #endregion == Http POST

        #region 폼 화면표시
        /// <summary>
        /// A form counts as visible when its top-left corner lies inside the working area of any
        /// connected screen.
        /// </summary>
        private bool IsOnScreen(System.Windows.Forms.Form form)
        {
            foreach (System.Windows.Forms.Screen screen in System.Windows.Forms.Screen.AllScreens)
            {
                System.Drawing.Point formTopLeft
                    = new System.Drawing.Point(form.Left, form.Top);

                if (screen.WorkingArea.Contains(formTopLeft))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Restores the saved window state and location. If the restored position is on no screen,
        /// for example after a monitor was removed, the window moves to (150, 150).
        /// </summary>
        private void SetFormPosition()
        {
            if (Properties.Settings.Default.Maximised)
            {
                WindowState = FormWindowState.Maximized;
                Location = Properties.Settings.Default.Location;
            }
            else if (Properties.Settings.Default.Minimised)
            {
                WindowState = FormWindowState.Minimized;
                Location = Properties.Settings.Default.Location;
            }
            else
            {
                Location = Properties.Settings.Default.Location;
            }

            if (IsOnScreen(this) == false)
            {
                Top = 150;
                Left = 150;
            }

        }
        #endregion

        /// <summary>
        /// Resets each credential setting to its default when the stored text is not an exact
        /// allowed value. Later code relies on this: bool.Parse on AutoLogin and AutoNextConnect,
        /// and the Method switch in SmartConnectInit.
        /// </summary>
        private void VerifyIniFiles()
        {
            if (!new string[2] { "True", "False" }.Contains<string>(aIniCre.ReadValue("Credential", "Save")))
            {
                aIniCre.WriteValue("Credential", "Save", "True");
            }
            if (!new string[2] { "True", "False" }.Contains<string>(aIniCre.ReadValue("Credential", "AutoUpdate")))
            {
                aIniCre.WriteValue("Credential", "AutoUpdate", "True");
            }
            if (!new string[2] { "True", "False" }.Contains<string>(aIniCre.ReadValue("Credential", "AutoLogin")))
            {
                aIniCre.WriteValue("Credential", "AutoLogin", "False");
            }
            if (!new string[2] { "True", "False" }.Contains<string>(aIniCre.ReadValue("Credential", "AutoNextConnect")))
            {
                aIniCre.WriteValue("Credential", "AutoNextConnect", "True");
            }
            // The match is case-sensitive, so a stored "ikev2" is reset to Auto.
            if ((!new string[] { "Auto", "IKEv2", "SSTP", "OVPN" }.Contains<string>(aIniCre.ReadValue("Credential", "Method"))))
            {
                aIniCre.WriteValue("Credential", "Method", "Auto");
            }
            if (!new string[2] { "True", "False" }.Contains<string>(aIniCre.ReadValue("Credential", "AutoUpdate")))
            {
                aIniCre.WriteValue("Credential", "AutoUpdate", "True");
            }
            if (!new string[2] { "True", "False" }.Contains<string>(aIniCre.ReadValue("Credential", "RouteTableAutoUp")))
            {
                aIniCre.WriteValue("Credential", "RouteTableAutoUp", "False");
            }
        }
    }
}
