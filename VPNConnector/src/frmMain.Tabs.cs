using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using Microsoft.Win32;

namespace VPNConnector
{
    public partial class frmMain : Form
    {
        private const string RunKey = @"Software\Microsoft\Windows\CurrentVersion\Run";
        private bool isRouteAllChecked = false;

        #region 설정 탭 ===================================
        private void InitialSetupTab()
        {
            switch (aIniCre.ReadValue("Credential", "Method"))
            {
                case "IKEv2": rdSetupMethodIKEv2.Checked = true; break;
                case "SSTP": rdSetupMethodSSTP.Checked = true; break;
                case "OVPN": rdSetupMethodOvpn.Checked = true; break;
                default: rdSetupMethodAuto.Checked = true; break;
            }
            checkAutoConnectNext.Checked = bool.Parse(aIniCre.ReadValue("Credential", "AutoNextConnect"));
            chkAutoLogin.Checked = bool.Parse(aIniCre.ReadValue("Credential", "AutoLogin"));
            chkAutoUpdate.Checked = bool.Parse(aIniCre.ReadValue("Credential", "AutoUpdate"));
            using (RegistryKey run = Registry.CurrentUser.OpenSubKey(RunKey))
            {
                chkAutoStart.Checked = run != null && run.GetValue(Application.ProductName) != null;
            }
        }

        private void rdSetupMethodAuto_CheckedChanged(object sender, EventArgs e)
        {
            if (rdSetupMethodAuto.Checked) aIniCre.WriteValue("Credential", "Method", "Auto");
        }

        private void rdSetupMethodIKEv2_CheckedChanged(object sender, EventArgs e)
        {
            if (rdSetupMethodIKEv2.Checked) aIniCre.WriteValue("Credential", "Method", "IKEv2");
        }

        private void rdSetupMethodSSTP_CheckedChanged(object sender, EventArgs e)
        {
            if (rdSetupMethodSSTP.Checked) aIniCre.WriteValue("Credential", "Method", "SSTP");
        }

        private void rdSetupMethodOvpn_CheckedChanged(object sender, EventArgs e)
        {
            if (rdSetupMethodOvpn.Checked) aIniCre.WriteValue("Credential", "Method", "OVPN");
        }

        private void rdSetupMethodSSR_CheckedChanged(object sender, EventArgs e)
        {
            // SSR 은 사용하지 않음 (숨김, 비활성)
        }

        private void chkAutoConnectNext_CheckedChanged(object sender, EventArgs e)
        {
            aIniCre.WriteValue("Credential", "AutoNextConnect", checkAutoConnectNext.Checked.ToString());
        }

        private void chkAutoLogin_CheckedChanged(object sender, EventArgs e)
        {
            aIniCre.WriteValue("Credential", "AutoLogin", chkAutoLogin.Checked.ToString());
        }

        private void chkAutoUpdate_CheckedChanged(object sender, EventArgs e)
        {
            aIniCre.WriteValue("Credential", "AutoUpdate", chkAutoUpdate.Checked.ToString());
            timerUpdate.Enabled = chkAutoUpdate.Checked;
        }

        private void chkAutoStart_CheckedChanged(object sender, EventArgs e)
        {
            using (RegistryKey run = Registry.CurrentUser.CreateSubKey(RunKey))
            {
                if (chkAutoStart.Checked)
                    run.SetValue(Application.ProductName, "\"" + Application.ExecutablePath + "\"");
                else
                    run.DeleteValue(Application.ProductName, false);
            }
        }
        #endregion

        #region 탭 이동 ===================================
        private void btnMain_Click(object sender, EventArgs e)
        {
            tabControl.SelectedTab = (RasDriver.Rider.isConnected() || bOvpnConnected) ? tabAccess : tabMain;
        }

        private void btnTServerList_Click(object sender, EventArgs e)
        {
            tabControl.SelectedTab = tabServerList;
        }

        private void btnDNS_Click(object sender, EventArgs e)
        {
            tabControl.SelectedTab = tabDNS;
        }

        private void btnTSetup_Click(object sender, EventArgs e)
        {
            tabControl.SelectedTab = tabSetup;
        }

        private void btnTUpdate_Click(object sender, EventArgs e)
        {
            tabControl.SelectedTab = tabUpdate;
        }

        private void btnTAbout_Click(object sender, EventArgs e)
        {
            msgInfo(gtr("AppTitle") + " " + lbAppVer.Text);
        }

        private void btnTRoute_Click(object sender, EventArgs e)
        {
            List<string> groups = aIniCre.ReadValue("Credential", "RouteTableGroups").Split(',').ToList();
            Dictionary<string, int> rules = new Dictionary<string, int>();
            foreach (DataRow row in dtRouteTable.Rows)
            {
                string group = row["group"].ToString();
                rules[group] = rules.ContainsKey(group) ? rules[group] + 1 : 1;
            }

            lvRouteTable.BeginUpdate();
            lvRouteTable.Items.Clear();
            foreach (KeyValuePair<string, int> rule in rules)
            {
                ListViewItem item = new ListViewItem("");
                item.SubItems.Add(rule.Key);
                item.SubItems.Add(rule.Value.ToString());
                item.Checked = groups.Contains(rule.Key);
                lvRouteTable.Items.Add(item);
            }
            lvRouteTable.EndUpdate();
            tabControl.SelectedTab = tabRoute;
        }
        #endregion

        #region 툴팁 ======================================
        private void btnMain_MouseHover(object sender, EventArgs e)
        {
            showToolTip(btnMain, "", gtr("tipMain"));
        }

        private void btnTServerList_MouseHover(object sender, EventArgs e)
        {
            showToolTip(btnTServerList, "", gtr("tipServerList"));
        }

        private void btnTDNS_MouseHover(object sender, EventArgs e)
        {
            showToolTip(btnTDNS, "", gtr("tipDNS"));
        }

        private void btnTSetup_MouseHover(object sender, EventArgs e)
        {
            showToolTip(btnTSetup, "", gtr("tipSetup"));
        }

        private void btnTRoute_MouseHover(object sender, EventArgs e)
        {
            showToolTip(btnTRoute, "", gtr("tipRoute"));
        }

        private void btnTUpdate_MouseHover(object sender, EventArgs e)
        {
            showToolTip(btnTUpdate, "", gtr("tipUpdate"));
        }

        private void picUpdate_MouseHover(object sender, EventArgs e)
        {
            showToolTip(picStatus, "", gtr("tipReload"));
        }
        #endregion

        #region 창 이동 / 트레이 ===========================
        private void btnMinimize_Click(object sender, EventArgs e)
        {
            notifyIcon.Visible = true;
            this.Hide();
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void panelTop_MouseDown(object sender, MouseEventArgs e)
        {
            lbAppTitle_MouseDown(sender, e);        // 창 끌기
        }

        private void pictureBoxLogo_MouseDown(object sender, MouseEventArgs e)
        {
            lbAppTitle_MouseDown(sender, e);        // 창 끌기
        }

        private void pictureBoxLogo_Click(object sender, EventArgs e)
        {
        }

        private void tabMain_Click(object sender, EventArgs e)
        {
        }

        private void lbLinkUrl_Click(object sender, EventArgs e)
        {
            try
            {
                Process.Start(lbLinkUrl.Text);
            }
            catch (Exception ex)
            {
                errLogGeneral(ex, "", "Open website " + lbLinkUrl.Text);
            }
        }

        private void picUpdate_DoubleClick(object sender, EventArgs e)
        {
            if (DisconnectButton.Enabled == false)
            {
                SmartConnectLoad(false);
            }
        }
        #endregion

        #region 서버 목록 탭 ================================
        private void btnPing_Click(object sender, EventArgs e)
        {
            metroBtnReSortServer.Enabled = false;
            picServerListReload.Visible = true;
            iCntPingTest = 0;
            iCntPingCompleted = 0;
            foreach (ListViewItem x in lvServer.Items)
            {
                x.SubItems[2].Text = "-";
            }
            foreach (string host in SortedServerList.Select(s => s.host).Distinct().ToList())
            {
                PingHostAsync(host);
            }
            // 보낸 Ping 이 없으면 완료 이벤트가 오지 않음
            if (iCntPingTest == 0)
            {
                metroBtnReSortServer.Enabled = true;
                picServerListReload.Visible = false;
            }
        }

        private void lvServer_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (e.Column != sortColumn)
            {
                sortColumn = e.Column;
                lvServer.Sorting = SortOrder.Ascending;
            }
            else
            {
                lvServer.Sorting = lvServer.Sorting == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
            }
            lvServer.ListViewItemSorter = new ServerListComparer(e.Column, lvServer.Sorting);
            lvServer.Sort();
        }

        private void lvServer_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            e.Cancel = true;
            e.NewWidth = lvServer.Columns[e.ColumnIndex].Width;
        }

        private void lvServer_DoubleClick(object sender, EventArgs e)
        {
            if (lvServer.SelectedItems.Count > 0)
            {
                PrevConnectedServer(lvServer.SelectedItems[0].SubItems[1].Text, lvServer.SelectedItems[0].SubItems[3].Text);
                tabControl.SelectedTab = tabMain;
            }
        }

        /// <summary>
        /// 열 정렬: 응답속도 열은 ms 값으로 (응답 없음은 맨 뒤)
        /// </summary>
        private class ServerListComparer : IComparer
        {
            private int column;
            private SortOrder order;

            public ServerListComparer(int column, SortOrder order)
            {
                this.column = column;
                this.order = order;
            }

            public int Compare(object x, object y)
            {
                string a = ((ListViewItem)x).SubItems[column].Text;
                string b = ((ListViewItem)y).SubItems[column].Text;
                int result = column == 2 ? Milliseconds(a).CompareTo(Milliseconds(b)) : string.Compare(a, b, StringComparison.CurrentCulture);
                return order == SortOrder.Descending ? -result : result;
            }

            private static long Milliseconds(string text)
            {
                long ms;
                return long.TryParse(text.Split(' ')[0], out ms) ? ms : long.MaxValue;
            }
        }
        #endregion

        #region 라우팅 탭 ==================================
        private void metroBtnRoute_Click(object sender, EventArgs e)
        {
            aIniCre.WriteValue("Credential", "RouteTableGroups", string.Join(",", lvRouteTable.Items.Cast<ListViewItem>().Where(i => i.Checked).Select(i => i.SubItems[1].Text)));
            IPRoute.RouteTableRemoveAll();
            IPRoute = new RouteTable();
            ConfigRouteTableList();
            if (RasDriver.Rider.isConnected() || bOvpnConnected)
            {
                IPRoute.RouteTableSetActive();
            }
        }

        private void chkRouteAlways_CheckedChanged(object sender, EventArgs e)
        {
            aIniCre.WriteValue("Credential", "RouteTableAutoUp", chkRouteAlways.Checked.ToString());
        }

        private void lvRouteTable_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (e.Column == 0)
            {
                isRouteAllChecked = !isRouteAllChecked;
                foreach (ListViewItem item in lvRouteTable.Items)
                {
                    item.Checked = isRouteAllChecked;
                }
                lvRouteTable.Invalidate();
            }
        }

        private void lvRouteTable_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            if (e.ColumnIndex == 0)
            {
                e.DrawBackground();
                CheckBoxRenderer.DrawCheckBox(e.Graphics, new Point(e.Bounds.Left + 4, e.Bounds.Top + 4),
                    isRouteAllChecked ? CheckBoxState.CheckedNormal : CheckBoxState.UncheckedNormal);
            }
            else
            {
                e.DrawDefault = true;
            }
        }

        private void lvRouteTable_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            e.DrawDefault = true;
        }

        private void lvRouteTable_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            e.DrawDefault = true;
        }
        #endregion

        #region 업데이트 / OpenVPN =========================
        private void btnUpdate_Click(object sender, EventArgs e)
        {
            if (IsReadyPatch())
            {
                btnUpdate.Enabled = false;
                lbUpdateDesc.Visible = true;
                picUpdateDesc.Visible = true;
                this.Refresh();
                UpdateService("patch");
            }
        }

        /// <summary>
        /// TAP-Windows 어댑터 확인, 없으면 openvpn 폴더의 설치 프로그램 실행 후 다시 확인
        /// </summary>
        private bool IsInstalledTAPDriver()
        {
            if (HasTAPAdapter()) return true;

            string installer = dir + @"ovpn\tap-windows.exe";
            if (!File.Exists(installer)) return false;

            log.App("Install TAP-Windows driver: " + installer);
            using (Process p = Process.Start(new ProcessStartInfo(installer, "/S") { Verb = "runas" }))
            {
                p.WaitForExit();
            }
            return HasTAPAdapter();
        }

        private static bool HasTAPAdapter()
        {
            return NetworkInterface.GetAllNetworkInterfaces().Any(n => n.Description.Contains("TAP-Windows Adapter V9"));
        }

        /// <summary>
        /// openvpn 로그 감시: 연결 완료 / 인증 실패
        /// </summary>
        private void TimerOvpnConnChecker_Tick(object sender, EventArgs e)
        {
            // 이번 접속의 설정 파일보다 오래된 로그는 이전 접속의 것
            if (!File.Exists(ovpnLogFile) || File.GetLastWriteTime(ovpnLogFile) < File.GetLastWriteTime(ovpnCnfFile)) return;

            string logText;
            using (FileStream fs = new FileStream(ovpnLogFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (StreamReader sr = new StreamReader(fs))
            {
                logText = sr.ReadToEnd();
            }

            // 로그가 쓰이면 openvpn 이 설정/계정 파일을 읽은 것
            RemoveOvpnConfig();

            if (logText.Contains("Initialization Sequence Completed"))
            {
                timerOvpnConnChecker.Enabled = false;
                bOvpnConnected = true;
                ovpnStartAt = DateTime.Now;
                log.App("OVPN connected - " + SmartConnectServerAddr);
                SetConnect();
            }
            else if (logText.Contains("AUTH_FAILED"))
            {
                timerOvpnConnChecker.Enabled = false;
                iLoginFailCount++;
                log.App("OVPN AUTH_FAILED - " + SmartConnectServerAddr);
                OvpnKill();
                SetDisconnect();
                msgWarn(gtr("msgOvpnAuthFailed"));
            }
        }
        #endregion
    }
}
