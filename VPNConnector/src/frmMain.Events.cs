/*
 * Event handlers for the main VPN client window: startup, connect and disconnect, tray-icon
 * actions, periodic monitoring, self-update checks and a diagnostic report upload. Connecting
 * takes one of two paths chosen by the server method: the RAS path (PPTP, L2TP, SSTP, IKEV2) runs
 * Rider calls on bWorker, and every other method writes an OpenVPN config and runs the openvpn
 * executable on bOvpnWorker. The shared fields mode ("connect"/"disconnect") and conn_mode
 * ("vpn"/"ovpn") must be set before a worker starts, because the workers, the closing handler and
 * the disconnect button all branch on them. Timers poll link state, traffic and elapsed time, and
 * tear the UI down through SetDisconnect when a link drops.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using RasDriver;
using DotRas;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Linq;
using DnsChanger;
using Microsoft.VisualBasic.Devices;
using Newtonsoft.Json.Linq;
using System.Web;



namespace VPNConnector
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Runs the one-time startup sequence with the form hidden, so the window first appears
        /// after settings, URLs, route state and branding have been applied.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {

            this.Hide();

            log.App("******************** Application Initialise... ********************");
            
            log.App("Target: " + target);
            // A target of "-1" means the required startup data is missing; the handler stops here,
            // so no URLs are built and the form is never shown again by this method.
            if (target == "-1")
            {
                msgWarn("실행에 필요한 데이터를 찾을 수 없습니다. 프로그램을 재 설치 해주세요. [target]");
                return;
            }

            InitTextLabel();
            VerifyIniFiles();
            SetFormPosition();

            // Every endpoint is built from LandingServer, and most carry target and dtDummy in the
            // path or query. Both must be set before this point.
            url_expirecheck = LandingServer + "/user/qr.php";
            url_radius_clear = LandingServer + "/user/qr.php";
            url_myip = LandingServer + "/user/myip.php?" + dtDummy;
            url_ovpn_server = LandingServer + "/user/?target=" + target + "&" + dtDummy;
            url_smartupdate = LandingServer + "/AppSmartUpdate/update.ini?" + dtDummy;
            url_notice = LandingServer + "/user/" + target + "/notice.txt?" + dtDummy;
            url_server = LandingServer + "/user/" + target + "/server.ini?" + dtDummy;
            url_rtable = LandingServer + "/AppUpdate/rtable.res?" + dtDummy;
            
            // bool.Parse throws if RouteTableAutoUp is missing or not "True"/"False". That
            // exception, or a failure from the gateway lookup or InitRouteTable, lands in the
            // catch, which disables the route button and clears DefaultGateway.
            try
            { 
                DefaultGateway = RouteTable.GetDefaultGateway();
                if (bool.Parse(aIniCre.ReadValue("Credential","RouteTableAutoUp")) == true)
                {
                    chkRouteAlways.CheckState = CheckState.Checked;
                }
                else
                {
                    chkRouteAlways.CheckState = CheckState.Unchecked;
                }
                InitRouteTable();
                btnTRoute.Enabled = true;
            }
            catch
            {
                btnTRoute.Enabled = false;
                DefaultGateway = null;
            }
            // A fixed item size of (0, 1) makes the tab headers invisible, so pages change only
            // through code that sets SelectedTab.
            tabControl.ItemSize = new Size(0, 1);
            tabControl.SizeMode = TabSizeMode.Fixed;
            
            log.App("******************** Application Starting... ********************");

            // The banner and icon are optional; without these files the designer defaults stay.
            if (System.IO.File.Exists(AppBanner))
            {
                picLogo.ImageLocation = AppBanner;
                picLogo.SizeMode = PictureBoxSizeMode.StretchImage;
                this.Refresh();
            }

            if (System.IO.File.Exists(AppIcon))
            {
                this.Icon = new Icon(AppIcon);
                // The 48x48 icon is converted to a bitmap through its handle so the same file can
                // feed the picture box as well as the window and tray icons.
                pictureBoxLogo.Image = Bitmap.FromHicon(new Icon(AppIcon, new Size(48, 48)).Handle);
                notifyIcon.Icon = new Icon(AppIcon);
                notifyIcon.BalloonTipTitle = "";
                this.Refresh();
            }

          
            this.Show();

            log.App("Update Server : " + LandingServer);
            // Saved credentials are restored only when Save is "True". The password is stored
            // encrypted and decrypted here with StringCipher, the counterpart of saveCredential.
            if (bool.Parse(aIniCre.ReadValue("Credential", "Save")) == true)
            {
                string vUserID = aIniCre.ReadValue("Credential", "UserID");
                string vPassWD = aIniCre.ReadValue("Credential", "Passwd");
                chkSaveCre.CheckState = CheckState.Checked;
                if (vUserID.Length > 0)
                {
                    txtUserID.Text = vUserID;
                }
                if (vPassWD.Length > 0)
                {
                    txtPasswd.Text = StringCipher.Decrypt(vPassWD);
                }
            }

        }

        /// <summary>
        /// Activated fires each time the window gains focus. The isProgramReady flag limits the
        /// status setup to the first activation.
        /// </summary>
        private void frmMain_Activated(object sender, EventArgs e)
        {
            if (!isProgramReady)
            {
                isProgramReady = true;
                picStatus.Image = Properties.Resources.update;
                lbStatusSmartConnect.Text = gtr("SmartConnWakeup");
            }
        }

        /// <summary>
        /// When isForceClose is set, the close proceeds at once and the window position is not
        /// saved.
        /// </summary>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (isForceClose == true)
            {
                return;
            }
            // A live connection of either kind cancels the close and minimises the window instead,
            // so the tunnel keeps running.
            switch (conn_mode)
            {
                case "vpn":
                    if (RasDriver.Rider.isConnected() == true)
                    {
                        e.Cancel = true;
                        this.WindowState = FormWindowState.Minimized;
                    }
                    break;
                case "ovpn":
                    if (bOvpnConnected == true)
                    {
                        e.Cancel = true;
                        this.WindowState = FormWindowState.Minimized;
                    }
                    break;
            }

            // Saves the window placement. After a cancelled close the window has just been
            // minimised, so the last branch runs and records Minimised = true with RestoreBounds
            // as the location.
            if (WindowState == FormWindowState.Maximized)
            {
                Properties.Settings.Default.Location = RestoreBounds.Location;
                Properties.Settings.Default.Maximised = true;
                Properties.Settings.Default.Minimised = false;
            }
            else if (WindowState == FormWindowState.Normal)
            {
                Properties.Settings.Default.Location = Location;
                Properties.Settings.Default.Maximised = false;
                Properties.Settings.Default.Minimised = false;
            }
            else
            {
                Properties.Settings.Default.Location = RestoreBounds.Location;
                Properties.Settings.Default.Maximised = false;
                Properties.Settings.Default.Minimised = true;
            }

            Properties.Settings.Default.Save();
        }

        private void MainForm_Resize(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Validates the selection and credentials, then starts either the RAS connection or the
        /// OpenVPN process. Each failed check shows a message and returns before any state changes.
        /// </summary>
        private void DialButton_Click(object sender, EventArgs e)
        {
            this.iCntConn = 0;

            if(SmartConnectServerMethod == "")
            {
                msgInfo (gtr("msgSelectType"));
                return;
            }
            if (SmartConnectServerAddr == "")
            {
                msgInfo(gtr("msgSelectType"));
                return;
            }
            if (txtUserID.Text.Trim() == "")
            {
                msgInfo(gtr("msgEnterUserID"));
                txtUserID.Focus();
                return;
            }
            if (txtPasswd.Text.Trim() == "")
            {
                msgInfo(gtr("msgEnterPassWD"));
                txtPasswd.Focus();
                return;
            }

            // Credentials are saved or wiped on every dial attempt, following the checkbox.
            if (chkSaveCre.CheckState == CheckState.Checked)
                saveCredential();
            else
                removeCredential();

            // serverhost and servertype keep the values as selected, before the upper-casing and
            // trimming two lines below.
            serverhost = SmartConnectServerAddr;
            servertype = SmartConnectServerMethod;
            lbConnectStatus.Text = gtr("StatusConnecting");
            lbConnTime.Text = "- : - : -";
            lbDataUage.Text = "0.000B";
            tabControl.SelectedTab = tabAccess;
            tabControl.Refresh();
            SmartConnectServerMethod = SmartConnectServerMethod.ToUpper().Trim();
            // Only these four method names use Windows RAS; any other value, after upper-casing,
            // goes to the OpenVPN branch.
            if (SmartConnectServerMethod == "PPTP" || SmartConnectServerMethod == "L2TP" || SmartConnectServerMethod == "SSTP" || SmartConnectServerMethod == "IKEV2")
            {
                // conn_mode must be set here, because FormClosing and DisconnectButton_Click
                // choose the teardown path from it.
                conn_mode = "vpn";
                try
                {
                    RasDriver.Rider.EntryName = "ELRETRA-VPN";
                    RasDriver.Rider.SetVPNInterface(SmartConnectServerMethod);
                }
                catch (RasException rasex)
                {
                    errLogRas(rasex);
                    return;
                }
                // mode is read by bWorker_DoWork on the worker thread, so it must be "connect"
                // before RunWorkerAsync. The user ID and password travel as a two-element array.
                mode = "connect";
                RasDriver.Rider.HostName = SmartConnectServerAddr;
                bWorker.RunWorkerAsync(new string[] { txtUserID.Text, txtPasswd.Text });



            }
            else
            {
                // Without the TAP driver the OpenVPN path cannot run. The handler clears any
                // leftover state and process, resets the UI, stops the RAS timer and aborts.
                if (!this.IsInstalledTAPDriver())
                {
                    log.App("TAP-Windows 설치 취소 됨");
                    bOvpnConnected = false;
                    OvpnKill();
                    SetDisconnect();
                    timer.Enabled = false;
                    MessageBox.Show("TAP-Windows 드라이버 설치에 실패하여 연결할 수 없습니다.", "구성요소 설치 실패", MessageBoxButtons.OK);
                    return;
                }
                else
                {
                    // Any running openvpn process is killed before a new config is written, so
                    // only one tunnel process runs at a time.
                    conn_mode = "ovpn";
                    OvpnKill();
                    // Config lines are looked up by address with dots turned into hyphens, for
                    // example "a.b.c" becomes "a-b-c".
                    if (this.CreateOvpnConfig(SmartConnectServerAddr.Replace('.', '-')))
                    {
                        // The log path is fixed next to the executable. The diagnostic report
                        // later reads the same file.
                        ovpnLogFile = System.AppDomain.CurrentDomain.BaseDirectory + "ovpn_last.log";
                        CreateOvpnUser();
                        // The connection checker timer starts before the worker, so the adapter
                        // state is polled while openvpn is still starting.
                        timerOvpnConnChecker.Enabled = true;
                        mode = "connect";
                        bOvpnWorker.RunWorkerAsync();
                        return;
                    }
                    else
                    {
                        msgWarn(gtr("msgOvpnConfError"));
                        log.App("OVPN 접속 정보 없음 - " + SmartConnectServerAddr);
                        SetDisconnect();
                    }

                }
            }
        }

        /// <summary>
        /// The loading image and stopped timer signal the teardown at once. The actual disconnect
        /// runs on bWorker for RAS and synchronously through OvpnKill for OpenVPN.
        /// </summary>
        private void DisconnectButton_Click(object sender, EventArgs e)
        {
            picLoading.Visible = true;
            timer.Enabled = false;
            
            lbConnectStatus.Text = gtr("StatusDisconnecting");
            mode = "disconnect";
            switch (conn_mode)
            {
                case "vpn":
                    // RunWorkerAsync is called without an argument here, because the disconnect
                    // branch of bWorker_DoWork does not read e.Argument.
                    bWorker.RunWorkerAsync();
                    break;
                case "ovpn":
                    OvpnKill();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Unchecking the box also erases the stored user ID and password at once, not only on the
        /// next dial.
        /// </summary>
        private void chkSaveCre_CheckedChanged(object sender, EventArgs e)
        {
            if (chkSaveCre.CheckState == CheckState.Checked)
            {
                aIniCre.WriteValue("Credential", "Save", "True");
            }
            else
            {
                aIniCre.WriteValue("Credential", "Save", "False");
                aIniCre.WriteValue("Credential", "UserID", "");
                aIniCre.WriteValue("Credential", "Passwd", "");
            }
        }



        /// <summary>
        /// Applies the DNS list in arrDNS through DnsHelper and, on success, shows the current
        /// servers in the label.
        /// </summary>
        private void btnDNSChange_Click(object sender, EventArgs e)
        {
            ReadOnlyCollection<string> DnsList = new ReadOnlyCollection<string>(arrDNS);
            int iCnt = 0;
            lbDNSCurrentSet.Text = "";
            if (DnsHelper.SetDnsServers(DnsList))
            {
                msgInfo(gtr("msgChangedDNS"));
                foreach (var dns in DnsHelper.GetDnsServers())
                {
                    iCnt++;
                    lbDNSCurrentSet.Text += dns + "  ";
                    // Only the first two servers returned are listed; any further entries are
                    // ignored.
                    if (iCnt == 2) break;
                }
            }
        }

        /// <summary>
        /// A left click restores and focuses the window and hides the tray icon. Other buttons
        /// leave both unchanged.
        /// </summary>
        private void notifyIcon_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.Show();
                this.BringToFront();
                this.WindowState = FormWindowState.Normal;
                notifyIcon.Visible = false;
            }
        }

        private void notifyIcon_DoubleClick(object sender, EventArgs e)
        {
            notifyIcon.Visible = false;
        }

        private void tsmOpen_Click(object sender, EventArgs e)
        {
            this.Show();
            this.BringToFront();
            this.WindowState = FormWindowState.Normal;
            notifyIcon.Visible = false;
        }

        /// <summary>
        /// The window is restored first so the status tab that DialButton_Click selects is visible.
        /// </summary>
        private void tsmConnect_Click(object sender, EventArgs e)
        {
            tsmOpen_Click(sender, e);
            DialButton_Click(sender, e);
        }

        private void tsmDisconnect_Click(object sender, EventArgs e)
        {
            DisconnectButton_Click(sender, e);
        }

        /// <summary>
        /// Confirms, then disconnects and exits. isForceClose is set first so FormClosing no longer
        /// cancels the exit.
        /// </summary>
        private void tsmExit_Click(object sender, EventArgs e)
        {
            if (msgAsk(gtr("msgAskForceClose")) == DialogResult.Yes)
            {
                // The busy loop below pumps messages until bWorker finishes, so the RAS disconnect
                // and its completion handler run before Application.Exit. On the OpenVPN path
                // bWorker is idle and the loop ends at once.
                isForceClose = true;
                DisconnectButton_Click(sender, e);
                while (bWorker.IsBusy) Application.DoEvents();
                Application.Exit();
            }
        }

        /// <summary>
        /// Polls the RAS link. While connected it shows the total bytes in both directions and the
        /// link duration; when the link is gone it resets the UI and offers to redial.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            try
            {
                if (RasDriver.Rider.isConnected() == true)
                {
                    RasLinkStatistics vStat = RasDriver.Rider.GetLinkStatistics();
                    lbDataUage.Text = RasDriver.Rider.ByteToString(vStat.BytesReceived + vStat.BytesTransmitted);
                    // Only days, hours and minutes are shown. For example, a duration of 1 day 3
                    // hours 5 minutes 40 seconds displays as 01, 03 and 05, with the seconds
                    // dropped.
                    lbConnTime.Text = string.Format("{0:00}일 {1:00}시간 {2:00}분", vStat.ConnectionDuration.Days, vStat.ConnectionDuration.Hours, vStat.ConnectionDuration.Minutes);
                }
                else
                {
                    // SetDisconnect runs before the question, so the UI already shows disconnected
                    // while the prompt waits. Answering Yes reruns the full dial validation.
                    SetDisconnect();
                    if (msgAsk(gtr("msgAskReConnect")) == DialogResult.Yes)
                    {
                        DialButton_Click(sender, e);
                    }
                }
            }
            catch (Exception ex)
            {
                errLogGeneral(ex, gtr("msgExMonitor"));
            }


        }

        /// <summary>
        /// CheckProc runs only while either kind of tunnel is up. Exceptions are logged so the
        /// timer keeps firing.
        /// </summary>
        private void timerSearch_Tick(object sender, EventArgs e)
        {
            try
            {
                if (RasDriver.Rider.isConnected() || bOvpnConnected) { CheckProc(); }

            }
            catch (Exception ex)
            {
                errLogGeneral(ex);
            }
        }

        /// <summary>
        /// Manages the external updater: it installs a downloaded UpdateService.exe.new over the
        /// old executable, then starts the updater in "update" mode if it is not running and no
        /// patch is ready.
        /// </summary>
        private void timerUpdate_Tick(object sender, EventArgs e)
        {
            // The swap has to happen while the updater is not running, and it runs on every tick
            // before the process check.
            if (System.IO.File.Exists(Environment.CurrentDirectory + "\\UpdateService.exe.new"))
            {
                if (System.IO.File.Exists(Environment.CurrentDirectory + "\\UpdateService.exe")) System.IO.File.Delete(Environment.CurrentDirectory + "\\UpdateService.exe");
                System.IO.File.Move(Environment.CurrentDirectory + "\\UpdateService.exe.new", Environment.CurrentDirectory + "\\UpdateService.exe");
            }

            // A process counts as running only if its executable is UpdateService.exe in the
            // current directory. Stripping the file name from the module path must leave exactly
            // Environment.CurrentDirectory.
            Process[] processes = Process.GetProcessesByName("UpdateService");
            bool notRunning = true;
            foreach (Process p in processes)
            {
                if (p.MainModule.FileName.Replace("\\UpdateService.exe", "") == Environment.CurrentDirectory)
                {
                    notRunning = false;
                    break;
                }
            }

            if (notRunning)
            {
                // When a verified patch is already staged, IsReadyPatch switches the UI to "update
                // now" and stops this timer, so no download is started.
                if (this.IsReadyPatch() == true)
                {
                    log.App("Update is ready to patch!");
                    return;
                }
                else
                {
                    log.App("Trigger to run UpdateService for download");
                    this.UpdateService("update");
                }
                
            }
            else
            {
                log.App("Detect UpdateService is running...");
            }
        }

        /// <summary>
        /// Starts UpdateService.exe from the working directory with the given argument and records
        /// the launch time in cre.ini.
        /// </summary>
        private void UpdateService(string arg)
        {
            System.Diagnostics.Process vRun = new System.Diagnostics.Process
            {
                StartInfo = new System.Diagnostics.ProcessStartInfo
                {
                    CreateNoWindow = false,
                    UseShellExecute = false,
                    FileName = "UpdateService.exe",
                    Arguments = arg
                }
            };


            if (Environment.OSVersion.Version.Major >= 6)
            {
                vRun.StartInfo.Verb = "runas";
            }

            // LastUSRun holds whole seconds since 1970-01-01, counted from the local clock and
            // truncated to int.
            int unixTimestamp = (int)(DateTime.Now.Subtract(new DateTime(1970, 1, 1))).TotalSeconds;
            this.aIniCre.WriteValue("Credential", "LastUSRun", unixTimestamp.ToString());


            vRun.Start();

            // The "patch" argument closes this application right after the updater starts.
            if (arg == "patch")
            {
                Application.Exit();
            }
        }

        /// <summary>
        /// Returns true only when uservice.files lists at least one file and every listed file sits
        /// under the .update folder with a matching CRC32. On success it also switches the UI to
        /// the update-ready state.
        /// </summary>
        private bool IsReadyPatch()
        {
            string cPath = Environment.CurrentDirectory;
            string uservicepath1 = cPath + "\\uservice.AppUpdate";
            string uservicepath2 = cPath + "\\uservice.AppPartner";
            string uservicefiles = Environment.CurrentDirectory + "\\uservice.files";
            bool check = true;

            if (File.Exists(uservicefiles))
            {
                // Each entry in the FILES section needs an '=' and at least four comma-separated
                // fields after it: field 0 is the subfolder and field 3 is the expected CRC32 in
                // lowercase hex.
                List<string> flist = new RasDriver.INIFile(uservicefiles).GetListValues("FILES");

                foreach (string fitem in flist)
                {
                    string fname = fitem.Substring(0, fitem.IndexOf("="));
                    string[] flocs = fitem.Substring(fitem.IndexOf("=") + 1).Split(',');
                    // A folder of "\" maps to the .update root. For example,
                    // "app.exe=\bin,...,...,1a2b3c4d" resolves to <cwd>\.update\bin\app.exe and is
                    // checked against 1a2b3c4d.
                    string floc = flocs[0] == "\\" ? "\\" : (flocs[0] + "\\");
                    string pfile = cPath + "\\.update" + floc + fname;
                    if (File.Exists(pfile))
                    {
                        // The first missing file or checksum mismatch stops the scan and fails the
                        // check.
                        if (checksum(pfile) != flocs[3]) { check = false; break; }
                    }
                    else { check = false; break; }
                }

                // An empty FILES list would pass the loop untouched, so it is rejected here.
                if (flist.Count == 0) { check = false; }

            }
            else
            {
                check = false;
            }

            // Shows that an update is ready, stops timerUpdate and deletes the two uservice marker
            // files, if present.
            if (check)
            {
                lbLastUpateCheck.Text = System.DateTime.Now.ToString("yyyy년 MM월 dd일 HH시 mm분");
                picUpdateAlert.Visible = true;
                btnUpdate.Text = "지금 업데이트 하기";
                timerUpdate.Enabled = false;
                btnUpdate.Enabled = true;
                if (System.IO.File.Exists(uservicepath1))
                {
                    System.IO.File.Delete(uservicepath1);
                }
                if (System.IO.File.Exists(uservicepath2))
                {
                    System.IO.File.Delete(uservicepath2);
                }
                return true;

            }

            return false;

        }

        /// <summary>
        /// Returns the CRC32 of a file as lowercase hex, two characters per hash byte.
        /// </summary>
        static string checksum(string file)
        {
            Crc32 crc32 = new Crc32();
            String hash = String.Empty;

            // Any open or read error is swallowed, and the hash built so far is returned, which is
            // empty if the file could not be opened.
            try
            {
                using (FileStream fs = File.Open(file, FileMode.Open))
                    foreach (byte b in crc32.ComputeHash(fs)) hash += b.ToString("x2").ToLower();
            }
            catch
            {
            }

            return hash;

        }

        /// <summary>
        /// Runs the RAS connect or disconnect off the UI thread. UI changes are marshalled back
        /// with BeginInvoke.
        /// </summary>
        private void bWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                switch (mode)
                {
                    case "connect":
                        this.BeginInvoke((MethodInvoker)(() => picLoading.Image = VPNConnector.Properties.Resources.connecting));
                        // e.Argument is the two-element array built in DialButton_Click: user ID
                        // first, password second.
                        RasDriver.Rider.Connect(((string[])e.Argument)[0], ((string[])e.Argument)[1]);
                        break;
                    case "disconnect":
                        this.BeginInvoke((MethodInvoker)(() => picLoading.Image = VPNConnector.Properties.Resources.connecting));
                        RasDriver.Rider.Disconnect();
                        break;
                }
            }
            catch (RasException ex)
            {
                // A RasException is stored in rasEx instead of failing the worker, so the
                // completion handler reports it through errLogRas. Any other exception reaches the
                // handler as e.Error.
                rasEx = ex;
                return;
            }
        }

        private void bWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        /// <summary>
        /// Runs on the UI thread after bWorker ends. Unexpected errors go back to the main tab;
        /// otherwise the UI is set only once Rider confirms the target state.
        /// </summary>
        private void bWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                picLoading.Image = VPNConnector.Properties.Resources.error;
                errLogGeneral(e.Error, gtr("msgExConnection"));
                tabControl.SelectedTab = tabMain;
                return;
            }

            // rasEx is cleared after logging so the same error is not reported again on the next
            // run.
            if (rasEx != null)
            {
                errLogRas(rasEx);
                rasEx = null;
            }

            // If the confirmation fails, for example connect ended but isConnected() is false, no
            // state method is called and the UI stays as it was.
            switch (mode)
            {
                case "connect":
                    if (RasDriver.Rider.isConnected() == true)
                    {
                        SetConnect();
                    }
                    break;
                case "disconnect":
                    if (RasDriver.Rider.isConnected() == false)
                    {
                        SetDisconnect();
                    }
                    break;
            }
        }

        /// <summary>
        /// Releasing mouse capture and sending WM_NCLBUTTONDOWN with HT_CAPTION makes Windows treat
        /// the press as a title-bar drag, so the window can be moved by this label.
        /// </summary>
        private void lbAppTitle_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                ReleaseCapture();
                SendMessage(Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
            }
        }
        private void lbVersion_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                ReleaseCapture();
                SendMessage(Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
            }
        }

        /// <summary>
        /// After confirmation, builds a plain-text diagnostic report (system info, config files,
        /// recent log lines, openvpn log, file list) and posts it with the target to the support
        /// URL.
        /// </summary>
        private void lbVersion_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            string sendMsg = "";
            string appLogFile = dir + "app.log";
            string credFile = dir + "cre.ini";

            DialogResult dlgResult = MessageBox.Show("프포그램 로그 데이터를 전송 하시겠습니까? \r"
                + "데이터는 문제 분석용으로만 사용됩니다."
                , "오류보고", MessageBoxButtons.YesNo);
            if (dlgResult == DialogResult.Yes)
            {

                try
                {
                    ComputerInfo cInfo = new ComputerInfo();
                    sendMsg += "=========================================================\r";
                    sendMsg += "#### Target : " + target + "\r";
                    sendMsg += "=========================================================\r";
                    sendMsg += "#### OS Version: " + cInfo.OSFullName + "\r";
                    sendMsg += "#### OS Platform: " + cInfo.OSPlatform + "\r";
                    sendMsg += "#### OS Platform: " + cInfo.OSVersion + "\r";
                    sendMsg += "#### OS Culture: " + cInfo.InstalledUICulture?.ToString() + "\r";
                    sendMsg += "#### Build Number: " + Environment.Version?.ToString() + "\r";
                    sendMsg += "#### Machine Name: " + Environment.MachineName + "\r";
                    sendMsg += "#### Logon User Name: " + Environment.UserName + "\r";
                    sendMsg += "#### Physical Memory: " + string.Format("{0:0,0}", cInfo.TotalPhysicalMemory) + "\r";
                    sendMsg += "#### Is 64bit OS?: " + Environment.Is64BitOperatingSystem.ToString() + "\r";
                    sendMsg += "#### Is 64bit Process?:" + Environment.Is64BitProcess.ToString() + "\r";
                    sendMsg += "#### Processor Count: " + Environment.ProcessorCount.ToString() + "\r";
                    sendMsg += "#### Current Folder : " + Environment.CurrentDirectory + "\r";
                    sendMsg += "#### User ID: " + this.txtUserID.Text + "\r";
                    // The password itself is never included; only whether one was entered.
                    sendMsg += "#### Password: " + (this.txtPasswd.Text.Length > 0 ? "********" : "") + "\r";
                    sendMsg += "#### Section(Type): " + SmartConnectServerMethod + "\r";
                    sendMsg += "#### Server: " + SmartConnectServerName + "(" + SmartConnectServerAddr + ")\r";
                    sendMsg += "#### Last Warn msg: " + lastWarnMessage + "\r";
                    sendMsg += "#### Report Date: " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\r";
                    sendMsg += "=========================================================\r";
                    if (File.Exists(UpdateINI))
                    {
                        sendMsg += "\r\r";
                        sendMsg += "=========================================================\r";
                        sendMsg += "##### update.ini                                    #####\r";
                        sendMsg += "=========================================================\r";
                        sendMsg += System.IO.File.ReadAllText(UpdateINI);
                    }
                    if (File.Exists(credFile))
                    {
                        sendMsg += "\r\r";
                        sendMsg += "=========================================================\r";
                        sendMsg += "##### cre.ini                                       #####\r";
                        sendMsg += "=========================================================\r";
                        foreach (string creLine in System.IO.File.ReadAllLines(credFile))
                        {
                            // Masks the value of any Passwd key in cre.ini, with the key trimmed
                            // and matched case-insensitively. For example, "Passwd = abc" becomes
                            // "Passwd =********". Lines with no '=' or with '=' first are copied
                            // as they are.
                            int eqPos = creLine.IndexOf('=');
                            if (eqPos > 0 && creLine.Substring(0, eqPos).Trim().Equals("Passwd", StringComparison.OrdinalIgnoreCase))
                            {
                                sendMsg += creLine.Substring(0, eqPos + 1) + (creLine.Substring(eqPos + 1).Trim().Length > 0 ? "********" : "") + "\r\n";
                            }
                            else
                            {
                                sendMsg += creLine + "\r\n";
                            }
                        }
                    }
                    if (File.Exists(LastUpdate))
                    {
                        sendMsg += "\r\r";
                        sendMsg += "=========================================================\r";
                        sendMsg += "##### LastUpdate                                    #####\r";
                        sendMsg += "=========================================================\r";
                        sendMsg += System.IO.File.ReadAllText(LastUpdate);
                    }
                    if (File.Exists(appLogFile))
                    {
                        string[] appLogs = new string[] { };
                        string logTxt = "";
                        int i = 0;
                        sendMsg += "\r\r";
                        sendMsg += "=========================================================\r";
                        sendMsg += "##### application logs                              #####\r";
                        sendMsg += "=========================================================\r";
                        appLogs = System.IO.File.ReadAllLines(appLogFile);
                        if (appLogs.Count() > 300)
                        {
                            foreach (string item in appLogs.Reverse())
                            {
                                logTxt = item + "\r" + logTxt;
                                i++;
                                if (i > 99) break;
                            }
                            sendMsg += logTxt;
                        }
                        else
                        {
                            foreach (string item in appLogs)
                            {
                                sendMsg += item + "\r";
                            }
                        }
                    }
                    if (File.Exists(ovpnLogFile))
                    {
                        sendMsg += "\r\r";
                        sendMsg += "=========================================================\r";
                        sendMsg += "##### ovpn last access info                         #####\r";
                        sendMsg += "=========================================================\r";
                        sendMsg += System.IO.File.ReadAllText(ovpnLogFile);
                    }

                    // Lists every file under the working directory recursively, with its path
                    // relative to that folder, its size and its creation time.
                    string[] files = Directory.GetFiles(Environment.CurrentDirectory, "*.*", SearchOption.AllDirectories);
                    sendMsg += "\r\r";
                    sendMsg += "=========================================================\r";
                    sendMsg += "##### File List                                     #####\r";
                    sendMsg += "=========================================================\r";
                    foreach (string item in files)
                    {
                        FileInfo fInfo = new FileInfo(item);
                        sendMsg += fInfo.FullName.Replace(Environment.CurrentDirectory, "") + "\t\t" + string.Format("\t\t\t {0:0,0}", fInfo.Length) + "\t\t" + fInfo.CreationTime + "\r";

                    }

                    string strReportUrl = "http://203.0.113.10/support/errReport.php";
                    // The report goes out as two form fields, target and value.
                    string[,] aPostValues = { { "target", target }, { "value", sendMsg } };
                    int iStatusCode = 0;
                    string strResponse = "";

                    strResponse = GetHttpPOST(aPostValues, strReportUrl, ref iStatusCode);
                    // Success is judged only by the response containing "saved"; any other text is
                    // shown to the user.
                    if (strResponse.Contains("saved"))
                        MessageBox.Show("데이터가 전송되었습니다.");
                    else
                        MessageBox.Show("전송에 실패 했습니다. 다시 시도해 주세요\r\r" + "rtn:" + strResponse);
                }
                catch
                {
                    MessageBox.Show("시스템 정보수집에 실패하였습니다. 접속중이시면 연결을 끊고 다시 시도해 보세요");
                }
            }

        }

        private void picLogo_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                ReleaseCapture();
                SendMessage(Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
            }
        }

        private void picLogo_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Reloads the smart-connect data only while the disconnect button is disabled.
        /// </summary>
        private void lbAppTitle_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (DisconnectButton.Enabled == false)
            {
                SmartConnectLoad(false);
            }
        }


        /// <summary>
        /// Finds the encrypted profile line for the server and decrypts it. The four certificate
        /// blocks go into ovpnCnfFile, and the remaining directives become openvpn command-line
        /// options in ovpnServerArguments.
        /// </summary>
        private bool CreateOvpnConfig(string serveraddr)
        {
            string CryptoLine = "";
            string ConfLine = "";
            string TmpCa = "";
            string TmpTlsCrypt = "";
            string TmpCert = "";
            string TmpKey = "";

            if (!System.IO.File.Exists(this.OvpnServerEnc)) { msgWarn("선택하신 서버의 연결을 위한 접속 프로파일을 찾을 수 없습니다. 프로그램을 재시작 하시기 바랍니다. "); return false; }
            // The first line containing the address wins. Its text after the first "||" separator
            // is decrypted with Endy.
            foreach (string linestr in System.IO.File.ReadAllLines(this.OvpnServerEnc))
            {
                if (linestr.Contains(serveraddr))
                {
                    CryptoLine = linestr;
                    Endy crypto = new Endy();
                    ConfLine = crypto.Decrypt(CryptoLine.Split(new string[] { "||" }, StringSplitOptions.None)[1]);
                    break;
                }
            }

            // A decrypted profile of 64 characters or fewer, or no matching line, is treated as
            // missing and returns false.
            if (ConfLine.Length > 64)
            {
                TmpCa = ExtractString(ConfLine, "ca");
                ConfLine = RemoveStringBlock(ConfLine, "ca");
                TmpTlsCrypt = ExtractString(ConfLine, "tls-crypt");
                ConfLine = RemoveStringBlock(ConfLine, "tls-crypt");
                TmpCert = ExtractString(ConfLine, "cert");
                ConfLine = RemoveStringBlock(ConfLine, "cert");
                TmpKey = ExtractString(ConfLine, "key");
                ConfLine = RemoveStringBlock(ConfLine, "key");

                // The ca, tls-crypt, cert and key blocks are written in that order, joined by
                // newlines.
                System.IO.File.WriteAllText(ovpnCnfFile, TmpCa + "\n" + TmpTlsCrypt + "\n" + TmpCert + "\n" + TmpKey);
                // Splitting on CR and LF with empty entries removed copes with both line-ending
                // styles.
                string[] configtmp = ConfLine.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                ovpnServerArguments = "";
                foreach (string configLine in configtmp)
                {
                    // A line containing ';' anywhere is skipped. Each other line becomes an
                    // option, for example "proto udp" becomes " --proto udp".
                    if (configLine.Trim() != "" && !configLine.Contains(';'))
                    {
                        if (!configLine.Contains("auth-user-pass"))
                        {
                            ovpnServerArguments += " --" + configLine;
                        }
                        else
                        {
                            // The auth-user-pass line is replaced to point at the file written by
                            // CreateOvpnUser, with each backslash doubled inside the quoted path.
                            ovpnServerArguments += " --auth-user-pass \"" + ovpnUsrFile.Replace("\\", "\\\\") + "\"";
                        }
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Writes the user ID on the first line and the password on the second, the layout openvpn
        /// reads for auth-user-pass.
        /// </summary>
        private void CreateOvpnUser()
        {
            System.IO.File.WriteAllText(ovpnUsrFile, txtUserID.Text + "\n" + txtPasswd.Text);
        }

        /// <summary>
        /// Overwrites each generated file with a single zero byte and then deletes it. Only
        /// IOException is caught and logged.
        /// </summary>
        private void RemoveOvpnConfig()
        {
            try
            {
                if (System.IO.File.Exists(this.ovpnCnfFile))
                {
                    System.IO.File.WriteAllBytes(ovpnCnfFile, new byte[1]);
                    System.IO.File.Delete(ovpnCnfFile);
                }
                if (System.IO.File.Exists(this.ovpnUsrFile))
                {
                    System.IO.File.WriteAllBytes(ovpnUsrFile, new byte[1]);
                    System.IO.File.Delete(ovpnUsrFile);
                }
            }
            catch (System.IO.IOException e)
            {
                log.App(e.Message);
            }
        }

        /// <summary>
        /// Starts openvpn with the generated options and keeps this worker busy until the process
        /// exits, so the worker's lifetime matches the tunnel's.
        /// </summary>
        private void bOvpnWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            string exepath = ovpnExeFile;
            switch (mode)
            {
                case "connect":
                    this.BeginInvoke((MethodInvoker)(() => picLoading.Image = VPNConnector.Properties.Resources.connecting));

                    // On a 32-bit OS the separate 32-bit executable is used instead.
                    if (!System.Environment.Is64BitOperatingSystem)
                    {
                        exepath = ovpnExeFile32;
                        log.App("Run with 32bit Operating system");
                    }

                    Process ovpnProc = new Process();
                    ProcessStartInfo ovpnStart = new ProcessStartInfo(exepath);
                    ovpnStart.WindowStyle = ProcessWindowStyle.Hidden;
                    ovpnStart.WorkingDirectory = "";
                    // --config points at the certificate file and --log at ovpn_last.log, with
                    // backslashes doubled inside the quotes.
                    ovpnStart.Arguments = ovpnServerArguments + " --config \"" + ovpnCnfFile.Replace("\\", "\\\\") + "\" --log \"" + ovpnLogFile.Replace("\\", "\\\\") + "\"";
                    ovpnStart.Verb = "runas";
                    ovpnProc.StartInfo = ovpnStart;
                    ovpnProc.Start();

                    // Polls every three seconds. When cancellation is requested, the process is
                    // killed and the loop ends once it has exited.
                    while (!ovpnProc.HasExited)
                    {
                        if (bOvpnWorker.CancellationPending)
                        {
                            ovpnProc.Kill();
                        }
                        else
                        {
                            Thread.Sleep(3000);
                        }
                    }

                    break;
                // In disconnect mode the worker kills the openvpn processes directly.
                case "disconnect":
                    picLoading.Image = VPNConnector.Properties.Resources.connecting;
                    OvpnKill();
                    break;
            }
        }

        /// <summary>
        /// Restarts the worker with whatever mode is current.
        /// </summary>
        private void bOvpnWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            this.bOvpnWorker.RunWorkerAsync();
        }

        /// <summary>
        /// In connect mode nothing happens when openvpn exits. The disconnected state comes from
        /// TimerOvpn_Tick or OvpnKill callers; here only disconnect mode resets the UI.
        /// </summary>
        private void bOvpnWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                picLoading.Image = VPNConnector.Properties.Resources.error;
                errLogGeneral(e.Error, gtr("msgExConnection"));
                tabControl.SelectedTab = tabMain;
                return;
            }

            switch (mode)
            {
                case "connect":
                    break;
                case "disconnect":
                    SetDisconnect();
                    
                    break;
            }
        }

        /// <summary>
        /// Watches the TAP adapters. While one is up it shows traffic and elapsed time; if a
        /// matching adapter is down, or none exists, it kills openvpn and resets the UI.
        /// </summary>
        private void TimerOvpn_Tick(object sender, EventArgs e)
        {
            int iCnt = 0;
            foreach (NetworkInterface networkInterface in NetworkInterface.GetAllNetworkInterfaces())
            {
                // Adapters are matched by description substring. Each match counts, and the first
                // one found down ends the scan.
                if (networkInterface.Description.Contains("TAP-Windows Adapter V9"))
                {
                    iCnt++;
                    if (networkInterface.OperationalStatus == OperationalStatus.Up)
                    {
                        bOvpnConnected = true;
                        // The byte counters at the first "up" tick are the baseline, so the
                        // display shows traffic of this session only. For example, a baseline of
                        // 1,000,000 and a later total of 3,500,000 display as 2,500,000 bytes.
                        if (this.isFirstByte)
                        {
                            ovpnFirstByte = networkInterface.GetIPStatistics().BytesReceived + networkInterface.GetIPStatistics().BytesSent;
                            this.isFirstByte = false;
                        }
                        lbDataUage.Text = RasDriver.Rider.ByteToString(
                            networkInterface.GetIPStatistics().BytesReceived + networkInterface.GetIPStatistics().BytesSent - ovpnFirstByte);

                        // Elapsed time is measured from ovpnStartAt, not from adapter statistics.
                        TimeSpan elapsed = DateTime.Now.Subtract(ovpnStartAt);
                        lbConnTime.Text = string.Format("{0:00}일 {1:00}시간 {2:00}분", elapsed.Days, elapsed.Hours, elapsed.Minutes);

                    }
                    else
                    {
                        bOvpnConnected = false;
                        OvpnKill();
                        SetDisconnect();
                        timer.Enabled = false;
                        break;
                    }
                }
            }
            // No matching adapter at all is treated like a dropped link.
            if (iCnt == 0)
            {
                bOvpnConnected = false;
                OvpnKill();
                SetDisconnect();
                timer.Enabled = false;
            }
        }

        private void OvpnDisconnect()
        {
        }


        /// <summary>
        /// Stops both OpenVPN timers and kills every process named openvpn or openvpn32, whether
        /// this application started it or not.
        /// </summary>
        private void OvpnKill()
        {
            picLoading.Image = VPNConnector.Properties.Resources.connecting;
            // The one-second Delay runs before the timers stop, so a tick can still fire during
            // it.
            Delay(1000);
            timerOvpn.Enabled = false;
            timerOvpnConnChecker.Enabled = false;
            // bOvpnConnected is cleared only when a process is found; with no process running the
            // flag keeps its previous value.
            foreach (Process proc in Process.GetProcessesByName("openvpn"))
            {
                proc.Kill();
                bOvpnConnected = false;
            }
            foreach (Process proc in Process.GetProcessesByName("openvpn32"))
            {
                proc.Kill();
                bOvpnConnected = false;
            }


        }

        
    }
}
