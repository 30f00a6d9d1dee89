using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace VPNConnector
{

    public partial class frmMain : Form
    {
        #region 디자이너 생성 코드
        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다.
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            timer = new Timer(components);
            notifyIcon = new NotifyIcon(components);
            contextMenuStrip = new ContextMenuStrip(components);
            toolStripTextBox = new ToolStripTextBox();
            tsmOpen = new ToolStripMenuItem();
            toolStripSeparator2 = new ToolStripSeparator();
            tsmConnect = new ToolStripMenuItem();
            tsmDisconnect = new ToolStripMenuItem();
            toolStripSeparator1 = new ToolStripSeparator();
            tsmExit = new ToolStripMenuItem();
            lbStatusSmartConnect = new Label();
            lbLoginID = new Label();
            lbTLoginID = new Label();
            lbTSvrInfo = new Label();
            lbSvrInfo = new Label();
            DisconnectButton = new Button();
            lbTConnTime = new Label();
            lbConnTime = new Label();
            lbTDataUage = new Label();
            lbDataUage = new Label();
            lbExpire = new Label();
            lbTExpire = new Label();
            lbConnectStatus = new Label();
            lbDNSNewSet = new Label();
            lbTNewDNS = new Label();
            lbDNSCurrentSet = new Label();
            lbTCurrentDNS = new Label();
            chkAutoUpdate = new CheckBox();
            txtNotice = new TextBox();
            bWorker = new BackgroundWorker();
            timerSearch = new Timer(components);
            lbVersion = new Label();
            bOvpnWorker = new BackgroundWorker();
            timerOvpn = new Timer(components);
            timerOvpnConnChecker = new Timer(components);
            lbLinkUrl = new Label();
            panelTop = new Panel();
            lbAppTitle = new Label();
            panelSide = new Panel();
            label2 = new Label();
            lbTNotice = new Label();
            tabControl = new TabControl();
            tabMain = new TabPage();
            lbServerHost = new Label();
            txtPasswd = new TextBox();
            txtUserID = new TextBox();
            chkSaveCre = new CheckBox();
            DialButton = new Button();
            tabAccess = new TabPage();
            tabServerList = new TabPage();
            metroBtnReSortServer = new Button();
            lbTitleServerList = new Label();
            lvServer = new ListView();
            colHeader1 = new ColumnHeader();
            colHeader2 = new ColumnHeader();
            colHeader3 = new ColumnHeader();
            colHeader4 = new ColumnHeader();
            colHeader5 = new ColumnHeader();
            tabDNS = new TabPage();
            btnDNSChange = new Button();
            lbTitleDNS = new Label();
            tabUpdate = new TabPage();
            lbUpdateDesc = new Label();
            btnUpdate = new Button();
            lbCurrentVerTitle = new Label();
            lbAppVer = new Label();
            lbUpdateCheckTitle = new Label();
            lbLastUpateCheck = new Label();
            lbTitleUpdate = new Label();
            tabSetup = new TabPage();
            lbTitleSetup = new Label();
            gbConnCountry = new GroupBox();
            cboSetupPreferredCountry = new ComboBox();
            gbConnType = new GroupBox();
            rdSetupMethodAuto = new RadioButton();
            rdSetupMethodSSR = new RadioButton();
            rdSetupMethodOvpn = new RadioButton();
            rdSetupMethodSSTP = new RadioButton();
            rdSetupMethodIKEv2 = new RadioButton();
            checkAutoConnectNext = new CheckBox();
            chkAutoLogin = new CheckBox();
            chkAutoStart = new CheckBox();
            tabRoute = new TabPage();
            metroBtnRoute = new Button();
            chkRouteAlways = new CheckBox();
            lvRouteTable = new ListView();
            columnHeader4 = new ColumnHeader();
            columnHeader5 = new ColumnHeader();
            columnHeader7 = new ColumnHeader();
            lbTitleRoute = new Label();
            toolTip = new ToolTip(components);
            timerUpdate = new Timer(components);
            timerInitMonitor = new Timer(components);
            picLogo = new PictureBox();
            btnMinimize = new Button();
            pictureBoxLogo = new PictureBox();
            btnExit = new Button();
            btnNextServer = new Button();
            btnPrevServer = new Button();
            picStatus = new PictureBox();
            picPass = new PictureBox();
            picLogin = new PictureBox();
            picLoading = new PictureBox();
            picServerListReload = new PictureBox();
            picUpdateDesc = new PictureBox();
            picUpdateAlert = new PictureBox();
            btnTRoute = new Button();
            btnTServerList = new Button();
            btnMain = new Button();
            btnTUpdate = new Button();
            btnTSetup = new Button();
            btnTDNS = new Button();
            btnTAbout = new Button();
            contextMenuStrip.SuspendLayout();
            panelTop.SuspendLayout();
            panelSide.SuspendLayout();
            tabControl.SuspendLayout();
            tabMain.SuspendLayout();
            tabAccess.SuspendLayout();
            tabServerList.SuspendLayout();
            tabDNS.SuspendLayout();
            tabUpdate.SuspendLayout();
            tabSetup.SuspendLayout();
            gbConnCountry.SuspendLayout();
            gbConnType.SuspendLayout();
            tabRoute.SuspendLayout();
            ((ISupportInitialize)(picLogo)).BeginInit();
            ((ISupportInitialize)(pictureBoxLogo)).BeginInit();
            ((ISupportInitialize)(picStatus)).BeginInit();
            ((ISupportInitialize)(picPass)).BeginInit();
            ((ISupportInitialize)(picLogin)).BeginInit();
            ((ISupportInitialize)(picLoading)).BeginInit();
            ((ISupportInitialize)(picServerListReload)).BeginInit();
            ((ISupportInitialize)(picUpdateDesc)).BeginInit();
            ((ISupportInitialize)(picUpdateAlert)).BeginInit();
            SuspendLayout();
            // 
            // timer
            // 
            timer.Interval = 3000;
            timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // notifyIcon
            // 
            notifyIcon.BalloonTipIcon = ToolTipIcon.Info;
            notifyIcon.BalloonTipText = "연결 해제됨";
            notifyIcon.ContextMenuStrip = contextMenuStrip;
            notifyIcon.Icon = ((Icon)(resources.GetObject("notifyIcon.Icon")));
            notifyIcon.DoubleClick += new System.EventHandler(this.notifyIcon_DoubleClick);
            notifyIcon.MouseClick += new MouseEventHandler(this.notifyIcon_MouseClick);
            // 
            // contextMenuStrip
            // 
            contextMenuStrip.Items.AddRange(new ToolStripItem[] {
            toolStripTextBox,
            tsmOpen,
            toolStripSeparator2,
            tsmConnect,
            tsmDisconnect,
            toolStripSeparator1,
            tsmExit});
            contextMenuStrip.Name = "contextMenuStrip";
            contextMenuStrip.Size = new Size(161, 129);
            // 
            // toolStripTextBox
            // 
            toolStripTextBox.BackColor = SystemColors.Window;
            toolStripTextBox.Font = new Font("맑은 고딕", 9F, FontStyle.Bold);
            toolStripTextBox.Name = "toolStripTextBox";
            toolStripTextBox.ReadOnly = true;
            toolStripTextBox.Size = new Size(100, 23);
            toolStripTextBox.Text = "VPNConnector";
            // 
            // tsmOpen
            // 
            tsmOpen.Name = "tsmOpen";
            tsmOpen.Size = new Size(160, 22);
            tsmOpen.Text = "프로그램 열기";
            tsmOpen.Click += new System.EventHandler(this.tsmOpen_Click);
            // 
            // toolStripSeparator2
            // 
            toolStripSeparator2.Name = "toolStripSeparator2";
            toolStripSeparator2.Size = new Size(157, 6);
            // 
            // tsmConnect
            // 
            tsmConnect.Name = "tsmConnect";
            tsmConnect.Size = new Size(160, 22);
            tsmConnect.Text = "연결";
            tsmConnect.Click += new System.EventHandler(this.tsmConnect_Click);
            // 
            // tsmDisconnect
            // 
            tsmDisconnect.Name = "tsmDisconnect";
            tsmDisconnect.Size = new Size(160, 22);
            tsmDisconnect.Text = "연결끊기";
            tsmDisconnect.Click += new System.EventHandler(this.tsmDisconnect_Click);
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new Size(157, 6);
            // 
            // tsmExit
            // 
            tsmExit.Name = "tsmExit";
            tsmExit.Size = new Size(160, 22);
            tsmExit.Text = "종료";
            tsmExit.Click += new System.EventHandler(this.tsmExit_Click);
            // 
            // lbStatusSmartConnect
            // 
            lbStatusSmartConnect.ForeColor = SystemColors.ControlText;
            lbStatusSmartConnect.Location = new Point(49, 151);
            lbStatusSmartConnect.Name = "lbStatusSmartConnect";
            lbStatusSmartConnect.Size = new Size(228, 20);
            lbStatusSmartConnect.TabIndex = 56;
            lbStatusSmartConnect.Text = "...";
            lbStatusSmartConnect.TextAlign = ContentAlignment.TopCenter;
            // 
            // lbLoginID
            // 
            lbLoginID.ForeColor = Color.ForestGreen;
            lbLoginID.Location = new Point(105, 385);
            lbLoginID.Name = "lbLoginID";
            lbLoginID.Size = new Size(65, 15);
            lbLoginID.TabIndex = 59;
            lbLoginID.Text = "...";
            // 
            // lbTLoginID
            // 
            lbTLoginID.Location = new Point(7, 386);
            lbTLoginID.Name = "lbTLoginID";
            lbTLoginID.Size = new Size(95, 15);
            lbTLoginID.TabIndex = 58;
            lbTLoginID.Text = "loginid";
            // 
            // lbTSvrInfo
            // 
            lbTSvrInfo.AutoSize = true;
            lbTSvrInfo.Font = new Font("Microsoft Sans Serif", 8.249999F, FontStyle.Regular, GraphicsUnit.Point, Convert.ToByte(129));
            lbTSvrInfo.ForeColor = Color.DarkOliveGreen;
            lbTSvrInfo.Location = new Point(12, 220);
            lbTSvrInfo.Name = "lbTSvrInfo";
            lbTSvrInfo.Size = new Size(48, 13);
            lbTSvrInfo.TabIndex = 57;
            lbTSvrInfo.Text = "conninfo";
            // 
            // lbSvrInfo
            // 
            lbSvrInfo.BackColor = Color.Transparent;
            lbSvrInfo.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, Convert.ToByte(0));
            lbSvrInfo.ForeColor = Color.DarkSlateGray;
            lbSvrInfo.Location = new Point(10, 217);
            lbSvrInfo.Name = "lbSvrInfo";
            lbSvrInfo.Size = new Size(336, 35);
            lbSvrInfo.TabIndex = 56;
            lbSvrInfo.Text = "- / -";
            lbSvrInfo.TextAlign = ContentAlignment.MiddleRight;
            // 
            // DisconnectButton
            // 
            DisconnectButton.BackColor = Color.Transparent;
            DisconnectButton.Cursor = Cursors.Hand;
            DisconnectButton.Enabled = false;
            DisconnectButton.ForeColor = SystemColors.ControlText;
            DisconnectButton.Location = new Point(120, 169);
            DisconnectButton.Name = "DisconnectButton";
            DisconnectButton.Size = new Size(116, 35);
            DisconnectButton.TabIndex = 51;
            DisconnectButton.Text = "disconnect";
            DisconnectButton.UseVisualStyleBackColor = false;
            DisconnectButton.Click += new System.EventHandler(this.DisconnectButton_Click);
            // 
            // lbTConnTime
            // 
            lbTConnTime.AutoSize = true;
            lbTConnTime.Font = new Font("Microsoft Sans Serif", 8.249999F, FontStyle.Regular, GraphicsUnit.Point, Convert.ToByte(129));
            lbTConnTime.ForeColor = Color.DarkOliveGreen;
            lbTConnTime.Location = new Point(11, 265);
            lbTConnTime.Name = "lbTConnTime";
            lbTConnTime.Size = new Size(53, 13);
            lbTConnTime.TabIndex = 55;
            lbTConnTime.Text = "uage time";
            // 
            // lbConnTime
            // 
            lbConnTime.BackColor = Color.Transparent;
            lbConnTime.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, Convert.ToByte(0));
            lbConnTime.ForeColor = Color.DarkSlateGray;
            lbConnTime.Location = new Point(10, 264);
            lbConnTime.Name = "lbConnTime";
            lbConnTime.Size = new Size(336, 35);
            lbConnTime.TabIndex = 54;
            lbConnTime.Text = "00일 00시간 00분";
            lbConnTime.TextAlign = ContentAlignment.MiddleRight;
            // 
            // lbTDataUage
            // 
            lbTDataUage.AutoSize = true;
            lbTDataUage.Font = new Font("Microsoft Sans Serif", 8.249999F, FontStyle.Regular, GraphicsUnit.Point, Convert.ToByte(129));
            lbTDataUage.ForeColor = Color.DarkOliveGreen;
            lbTDataUage.Location = new Point(11, 311);
            lbTDataUage.Name = "lbTDataUage";
            lbTDataUage.Size = new Size(60, 13);
            lbTDataUage.TabIndex = 53;
            lbTDataUage.Text = "usage data";
            // 
            // lbDataUage
            // 
            lbDataUage.BackColor = Color.Transparent;
            lbDataUage.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, Convert.ToByte(0));
            lbDataUage.ForeColor = Color.DarkSlateGray;
            lbDataUage.Location = new Point(10, 310);
            lbDataUage.Name = "lbDataUage";
            lbDataUage.Size = new Size(336, 35);
            lbDataUage.TabIndex = 52;
            lbDataUage.Text = "0.000B";
            lbDataUage.TextAlign = ContentAlignment.MiddleRight;
            // 
            // lbExpire
            // 
            lbExpire.ForeColor = Color.ForestGreen;
            lbExpire.Location = new Point(258, 384);
            lbExpire.Name = "lbExpire";
            lbExpire.Size = new Size(80, 15);
            lbExpire.TabIndex = 50;
            lbExpire.Text = "...";
            // 
            // lbTExpire
            // 
            lbTExpire.Location = new Point(172, 386);
            lbTExpire.Name = "lbTExpire";
            lbTExpire.Size = new Size(82, 15);
            lbTExpire.TabIndex = 49;
            lbTExpire.Text = "expire";
            lbTExpire.Visible = false;
            // 
            // lbConnectStatus
            // 
            lbConnectStatus.Location = new Point(10, 132);
            lbConnectStatus.Name = "lbConnectStatus";
            lbConnectStatus.Size = new Size(336, 25);
            lbConnectStatus.TabIndex = 48;
            lbConnectStatus.Text = "연결 중....";
            lbConnectStatus.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lbDNSNewSet
            // 
            lbDNSNewSet.AutoSize = true;
            lbDNSNewSet.Location = new Point(58, 140);
            lbDNSNewSet.Name = "lbDNSNewSet";
            lbDNSNewSet.Size = new Size(24, 15);
            lbDNSNewSet.TabIndex = 8;
            lbDNSNewSet.Text = ". . .";
            // 
            // lbTNewDNS
            // 
            lbTNewDNS.AutoSize = true;
            lbTNewDNS.Location = new Point(46, 119);
            lbTNewDNS.Name = "lbTNewDNS";
            lbTNewDNS.Size = new Size(101, 15);
            lbTNewDNS.TabIndex = 7;
            lbTNewDNS.Text = "dns to be change";
            // 
            // lbDNSCurrentSet
            // 
            lbDNSCurrentSet.AutoSize = true;
            lbDNSCurrentSet.Location = new Point(58, 86);
            lbDNSCurrentSet.Name = "lbDNSCurrentSet";
            lbDNSCurrentSet.Size = new Size(24, 15);
            lbDNSCurrentSet.TabIndex = 6;
            lbDNSCurrentSet.Text = ". . .";
            // 
            // lbTCurrentDNS
            // 
            lbTCurrentDNS.AutoSize = true;
            lbTCurrentDNS.Location = new Point(46, 65);
            lbTCurrentDNS.Name = "lbTCurrentDNS";
            lbTCurrentDNS.Size = new Size(76, 15);
            lbTCurrentDNS.TabIndex = 5;
            lbTCurrentDNS.Text = "Current DNS";
            // 
            // chkAutoUpdate
            // 
            chkAutoUpdate.AutoSize = true;
            chkAutoUpdate.BackColor = Color.Transparent;
            chkAutoUpdate.ForeColor = Color.Black;
            chkAutoUpdate.Location = new Point(30, 155);
            chkAutoUpdate.Name = "chkAutoUpdate";
            chkAutoUpdate.Size = new Size(123, 19);
            chkAutoUpdate.TabIndex = 14;
            chkAutoUpdate.Text = "CheckAutoUpdate";
            chkAutoUpdate.UseVisualStyleBackColor = false;
            chkAutoUpdate.Visible = false;
            chkAutoUpdate.CheckedChanged += new System.EventHandler(this.chkAutoUpdate_CheckedChanged);
            // 
            // txtNotice
            // 
            txtNotice.BackColor = Color.WhiteSmoke;
            txtNotice.Font = new Font("맑은 고딕", 8F, FontStyle.Regular, GraphicsUnit.Point, Convert.ToByte(0));
            txtNotice.Location = new Point(6, 296);
            txtNotice.Multiline = true;
            txtNotice.Name = "txtNotice";
            txtNotice.ReadOnly = true;
            txtNotice.ScrollBars = ScrollBars.Vertical;
            txtNotice.Size = new Size(344, 108);
            txtNotice.TabIndex = 51;
            txtNotice.Text = "Loading..";
            // 
            // bWorker
            // 
            bWorker.DoWork += new DoWorkEventHandler(this.bWorker_DoWork);
            bWorker.ProgressChanged += new ProgressChangedEventHandler(this.bWorker_ProgressChanged);
            bWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bWorker_RunWorkerCompleted);
            // 
            // timerSearch
            // 
            timerSearch.Interval = 60000;
            timerSearch.Tick += new System.EventHandler(this.timerSearch_Tick);
            // 
            // lbVersion
            // 
            lbVersion.Anchor = AnchorStyles.Bottom;
            lbVersion.Font = new Font("Calibri", 8.25F, FontStyle.Regular, GraphicsUnit.Point, Convert.ToByte(0));
            lbVersion.ForeColor = SystemColors.ControlText;
            lbVersion.Location = new Point(258, 590);
            lbVersion.Name = "lbVersion";
            lbVersion.Size = new Size(150, 14);
            lbVersion.TabIndex = 18;
            lbVersion.Text = "...";
            lbVersion.TextAlign = ContentAlignment.MiddleRight;
            lbVersion.MouseDoubleClick += new MouseEventHandler(this.lbVersion_MouseDoubleClick);
            lbVersion.MouseDown += new MouseEventHandler(this.lbVersion_MouseDown);
            // 
            // bOvpnWorker
            // 
            bOvpnWorker.DoWork += new DoWorkEventHandler(this.bOvpnWorker_DoWork);
            bOvpnWorker.ProgressChanged += new ProgressChangedEventHandler(this.bOvpnWorker_ProgressChanged);
            bOvpnWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bOvpnWorker_RunWorkerCompleted);
            // 
            // timerOvpn
            // 
            timerOvpn.Interval = 5000;
            timerOvpn.Tick += new System.EventHandler(this.TimerOvpn_Tick);
            // 
            // timerOvpnConnChecker
            // 
            timerOvpnConnChecker.Interval = 500;
            timerOvpnConnChecker.Tick += new System.EventHandler(this.TimerOvpnConnChecker_Tick);
            // 
            // lbLinkUrl
            // 
            lbLinkUrl.Anchor = AnchorStyles.Bottom;
            lbLinkUrl.Cursor = Cursors.Default;
            lbLinkUrl.Enabled = false;
            lbLinkUrl.Font = new Font("Calibri", 9F, FontStyle.Regular, GraphicsUnit.Point, Convert.ToByte(0));
            lbLinkUrl.ForeColor = Color.Blue;
            lbLinkUrl.Location = new Point(54, 590);
            lbLinkUrl.Name = "lbLinkUrl";
            lbLinkUrl.Size = new Size(211, 15);
            lbLinkUrl.TabIndex = 42;
            lbLinkUrl.Click += new System.EventHandler(this.lbLinkUrl_Click);
            // 
            // panelTop
            // 
            panelTop.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            panelTop.BackColor = Color.SteelBlue;
            panelTop.Controls.Add(btnMinimize);
            panelTop.Controls.Add(pictureBoxLogo);
            panelTop.Controls.Add(lbAppTitle);
            panelTop.Controls.Add(btnExit);
            panelTop.ForeColor = SystemColors.ControlLightLight;
            panelTop.Location = new Point(0, 0);
            panelTop.Name = "panelTop";
            panelTop.Size = new Size(416, 41);
            panelTop.TabIndex = 43;
            panelTop.MouseDown += new MouseEventHandler(panelTop_MouseDown);
            // 
            // lbAppTitle
            // 
            lbAppTitle.BackColor = Color.Transparent;
            lbAppTitle.FlatStyle = FlatStyle.Flat;
            lbAppTitle.Font = new Font("Century Gothic", 12F, FontStyle.Regular, GraphicsUnit.Point, Convert.ToByte(0));
            lbAppTitle.ForeColor = Color.White;
            lbAppTitle.Location = new Point(50, 9);
            lbAppTitle.Name = "lbAppTitle";
            lbAppTitle.Size = new Size(284, 21);
            lbAppTitle.TabIndex = 47;
            lbAppTitle.Text = " app title";
            lbAppTitle.MouseDoubleClick += new MouseEventHandler(this.lbAppTitle_MouseDoubleClick);
            lbAppTitle.MouseDown += new MouseEventHandler(this.lbAppTitle_MouseDown);
            // 
            // panelSide
            // 
            panelSide.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            panelSide.BackColor = Color.FromArgb(224, 224, 224);
            panelSide.Controls.Add(picUpdateAlert);
            panelSide.Controls.Add(btnTRoute);
            panelSide.Controls.Add(btnTServerList);
            panelSide.Controls.Add(btnMain);
            panelSide.Controls.Add(btnTUpdate);
            panelSide.Controls.Add(btnTSetup);
            panelSide.Controls.Add(btnTDNS);
            panelSide.Controls.Add(btnTAbout);
            panelSide.Location = new Point(0, 167);
            panelSide.Name = "panelSide";
            panelSide.Size = new Size(48, 442);
            panelSide.TabIndex = 44;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Font = new Font("Calibri", 12F, FontStyle.Regular, GraphicsUnit.Point, Convert.ToByte(0));
            label2.ForeColor = SystemColors.ControlDarkDark;
            label2.Location = new Point(79, 331);
            label2.Name = "label2";
            label2.Size = new Size(0, 19);
            label2.TabIndex = 46;
            // 
            // lbTNotice
            // 
            lbTNotice.AutoSize = true;
            lbTNotice.Font = new Font("Microsoft Sans Serif", 8.249999F, FontStyle.Regular, GraphicsUnit.Point, Convert.ToByte(129));
            lbTNotice.ForeColor = Color.DarkOliveGreen;
            lbTNotice.Location = new Point(6, 280);
            lbTNotice.Name = "lbTNotice";
            lbTNotice.Size = new Size(57, 13);
            lbTNotice.TabIndex = 52;
            lbTNotice.Text = "debug info";
            // 
            // tabControl
            // 
            tabControl.Appearance = TabAppearance.FlatButtons;
            tabControl.Controls.Add(tabMain);
            tabControl.Controls.Add(tabAccess);
            tabControl.Controls.Add(tabServerList);
            tabControl.Controls.Add(tabDNS);
            tabControl.Controls.Add(tabUpdate);
            tabControl.Controls.Add(tabSetup);
            tabControl.Controls.Add(tabRoute);
            tabControl.ItemSize = new Size(65, 20);
            tabControl.Location = new Point(49, 158);
            tabControl.Name = "tabControl";
            tabControl.SelectedIndex = 0;
            tabControl.Size = new Size(366, 433);
            tabControl.TabIndex = 53;
            // 
            // tabMain
            // 
            tabMain.BackColor = Color.Transparent;
            tabMain.Controls.Add(btnNextServer);
            tabMain.Controls.Add(btnPrevServer);
            tabMain.Controls.Add(lbServerHost);
            tabMain.Controls.Add(txtPasswd);
            tabMain.Controls.Add(txtUserID);
            tabMain.Controls.Add(chkSaveCre);
            tabMain.Controls.Add(DialButton);
            tabMain.Controls.Add(lbTNotice);
            tabMain.Controls.Add(picStatus);
            tabMain.Controls.Add(lbStatusSmartConnect);
            tabMain.Controls.Add(txtNotice);
            tabMain.Controls.Add(picPass);
            tabMain.Controls.Add(picLogin);
            tabMain.Location = new Point(4, 24);
            tabMain.Name = "tabMain";
            tabMain.Padding = new Padding(3);
            tabMain.Size = new Size(358, 405);
            tabMain.TabIndex = 0;
            tabMain.Text = "Main";
            tabMain.Click += new System.EventHandler(this.tabMain_Click);
            // 
            // lbServerHost
            // 
            lbServerHost.BackColor = Color.FromArgb(79, 186, 111);
            lbServerHost.Font = new Font("Calibri", 11.25F, FontStyle.Bold, GraphicsUnit.Point, Convert.ToByte(0));
            lbServerHost.ForeColor = Color.White;
            lbServerHost.Location = new Point(79, 111);
            lbServerHost.Margin = new Padding(3, 3, 3, 0);
            lbServerHost.Name = "lbServerHost";
            lbServerHost.Size = new Size(172, 25);
            lbServerHost.TabIndex = 65;
            lbServerHost.Text = "loading...";
            lbServerHost.TextAlign = ContentAlignment.MiddleCenter;
            lbServerHost.Click += new System.EventHandler(this.lbServerHost_Click);
            // 
            // txtPasswd
            // 
            txtPasswd.Location = new Point(99, 220);
            txtPasswd.Name = "txtPasswd";
            txtPasswd.PasswordChar = '*';
            txtPasswd.Size = new Size(164, 23);
            txtPasswd.TabIndex = 71;
            // 
            // txtUserID
            // 
            txtUserID.Location = new Point(99, 187);
            txtUserID.Name = "txtUserID";
            txtUserID.Size = new Size(164, 23);
            txtUserID.TabIndex = 70;
            // 
            // chkSaveCre
            // 
            chkSaveCre.AutoSize = true;
            chkSaveCre.Location = new Point(99, 249);
            chkSaveCre.Name = "chkSaveCre";
            chkSaveCre.Size = new Size(105, 19);
            chkSaveCre.TabIndex = 69;
            chkSaveCre.Text = "save login info";
            chkSaveCre.UseVisualStyleBackColor = true;
            chkSaveCre.CheckedChanged += new System.EventHandler(this.chkSaveCre_CheckedChanged);
            // 
            // DialButton
            // 
            DialButton.Location = new Point(269, 185);
            DialButton.Name = "DialButton";
            DialButton.Size = new Size(74, 60);
            DialButton.TabIndex = 68;
            DialButton.Text = "dial";
            DialButton.UseVisualStyleBackColor = true;
            DialButton.Click += new System.EventHandler(this.DialButton_Click);
            // 
            // tabAccess
            // 
            tabAccess.Controls.Add(lbTDataUage);
            tabAccess.Controls.Add(lbTConnTime);
            tabAccess.Controls.Add(lbConnectStatus);
            tabAccess.Controls.Add(lbLoginID);
            tabAccess.Controls.Add(lbTExpire);
            tabAccess.Controls.Add(lbTLoginID);
            tabAccess.Controls.Add(lbExpire);
            tabAccess.Controls.Add(lbTSvrInfo);
            tabAccess.Controls.Add(lbDataUage);
            tabAccess.Controls.Add(lbSvrInfo);
            tabAccess.Controls.Add(DisconnectButton);
            tabAccess.Controls.Add(lbConnTime);
            tabAccess.Controls.Add(picLoading);
            tabAccess.Location = new Point(4, 24);
            tabAccess.Name = "tabAccess";
            tabAccess.Padding = new Padding(3);
            tabAccess.Size = new Size(358, 405);
            tabAccess.TabIndex = 1;
            tabAccess.Text = "Access";
            tabAccess.UseVisualStyleBackColor = true;
            // 
            // tabServerList
            // 
            tabServerList.Controls.Add(picServerListReload);
            tabServerList.Controls.Add(metroBtnReSortServer);
            tabServerList.Controls.Add(lbTitleServerList);
            tabServerList.Controls.Add(lvServer);
            tabServerList.Location = new Point(4, 24);
            tabServerList.Name = "tabServerList";
            tabServerList.Padding = new Padding(3);
            tabServerList.Size = new Size(358, 405);
            tabServerList.TabIndex = 5;
            tabServerList.Text = "ServerList";
            tabServerList.UseVisualStyleBackColor = true;
            // 
            // metroBtnReSortServer
            // 
            metroBtnReSortServer.Enabled = false;
            metroBtnReSortServer.Location = new Point(217, 380);
            metroBtnReSortServer.Name = "metroBtnReSortServer";
            metroBtnReSortServer.Size = new Size(135, 35);
            metroBtnReSortServer.TabIndex = 24;
            metroBtnReSortServer.Text = "re-sort";
            metroBtnReSortServer.Click += new System.EventHandler(this.btnPing_Click);
            // 
            // lbTitleServerList
            // 
            lbTitleServerList.BackColor = Color.Transparent;
            lbTitleServerList.Font = new Font("맑은 고딕", 12F, FontStyle.Regular, GraphicsUnit.Point, Convert.ToByte(0));
            lbTitleServerList.ForeColor = Color.FromArgb(0, 0, 64);
            lbTitleServerList.Location = new Point(0, 10);
            lbTitleServerList.Name = "lbTitleServerList";
            lbTitleServerList.Size = new Size(356, 28);
            lbTitleServerList.TabIndex = 23;
            lbTitleServerList.Text = "server list";
            lbTitleServerList.TextAlign = ContentAlignment.TopRight;
            // 
            // lvServer
            // 
            lvServer.Columns.AddRange(new ColumnHeader[] {
            colHeader1,
            colHeader2,
            colHeader3,
            colHeader4,
            colHeader5});
            lvServer.Cursor = Cursors.Hand;
            lvServer.Font = new Font("맑은 고딕", 8F, FontStyle.Regular, GraphicsUnit.Point, Convert.ToByte(0));
            lvServer.FullRowSelect = true;
            lvServer.GridLines = true;
            lvServer.HideSelection = false;
            lvServer.LabelWrap = false;
            lvServer.Location = new Point(6, 47);
            lvServer.MultiSelect = false;
            lvServer.Name = "lvServer";
            lvServer.Size = new Size(346, 327);
            lvServer.TabIndex = 0;
            lvServer.UseCompatibleStateImageBehavior = false;
            lvServer.View = View.Details;
            lvServer.ColumnClick += new ColumnClickEventHandler(this.lvServer_ColumnClick);
            lvServer.ColumnWidthChanging += new ColumnWidthChangingEventHandler(this.lvServer_ColumnWidthChanging);
            lvServer.DoubleClick += new System.EventHandler(this.lvServer_DoubleClick);
            // 
            // colHeader1
            // 
            colHeader1.Text = "서버명";
            colHeader1.Width = 80;
            // 
            // colHeader2
            // 
            colHeader2.Text = "";
            colHeader2.Width = 0;
            // 
            // colHeader3
            // 
            colHeader3.Text = "응답속도";
            colHeader3.Width = 150;
            // 
            // colHeader4
            // 
            colHeader4.Text = "접속방식";
            colHeader4.Width = 90;
            // 
            // colHeader5
            // 
            colHeader5.Text = "";
            colHeader5.Width = 0;
            // 
            // tabDNS
            // 
            tabDNS.Controls.Add(btnDNSChange);
            tabDNS.Controls.Add(lbTitleDNS);
            tabDNS.Controls.Add(lbTCurrentDNS);
            tabDNS.Controls.Add(lbDNSCurrentSet);
            tabDNS.Controls.Add(lbTNewDNS);
            tabDNS.Controls.Add(lbDNSNewSet);
            tabDNS.Location = new Point(4, 24);
            tabDNS.Name = "tabDNS";
            tabDNS.Padding = new Padding(3);
            tabDNS.Size = new Size(358, 405);
            tabDNS.TabIndex = 2;
            tabDNS.Text = "DNS";
            tabDNS.UseVisualStyleBackColor = true;
            // 
            // btnDNSChange
            // 
            btnDNSChange.Location = new Point(45, 195);
            btnDNSChange.Name = "btnDNSChange";
            btnDNSChange.Size = new Size(120, 35);
            btnDNSChange.TabIndex = 23;
            btnDNSChange.Text = "change";
            btnDNSChange.UseVisualStyleBackColor = true;
            btnDNSChange.Click += new System.EventHandler(this.btnDNSChange_Click);
            // 
            // lbTitleDNS
            // 
            lbTitleDNS.BackColor = Color.Transparent;
            lbTitleDNS.Font = new Font("맑은 고딕", 12F, FontStyle.Regular, GraphicsUnit.Point, Convert.ToByte(0));
            lbTitleDNS.ForeColor = Color.FromArgb(0, 0, 64);
            lbTitleDNS.Location = new Point(0, 10);
            lbTitleDNS.Name = "lbTitleDNS";
            lbTitleDNS.Size = new Size(356, 28);
            lbTitleDNS.TabIndex = 22;
            lbTitleDNS.Text = "dns setup";
            lbTitleDNS.TextAlign = ContentAlignment.TopRight;
            // 
            // tabUpdate
            // 
            tabUpdate.Controls.Add(picUpdateDesc);
            tabUpdate.Controls.Add(lbUpdateDesc);
            tabUpdate.Controls.Add(btnUpdate);
            tabUpdate.Controls.Add(lbCurrentVerTitle);
            tabUpdate.Controls.Add(lbAppVer);
            tabUpdate.Controls.Add(lbUpdateCheckTitle);
            tabUpdate.Controls.Add(lbLastUpateCheck);
            tabUpdate.Controls.Add(lbTitleUpdate);
            tabUpdate.Location = new Point(4, 24);
            tabUpdate.Name = "tabUpdate";
            tabUpdate.Padding = new Padding(3);
            tabUpdate.Size = new Size(358, 405);
            tabUpdate.TabIndex = 3;
            tabUpdate.Text = "Update";
            tabUpdate.UseVisualStyleBackColor = true;
            // 
            // lbUpdateDesc
            // 
            lbUpdateDesc.AutoSize = true;
            lbUpdateDesc.Location = new Point(27, 270);
            lbUpdateDesc.Name = "lbUpdateDesc";
            lbUpdateDesc.Size = new Size(222, 30);
            lbUpdateDesc.TabIndex = 28;
            lbUpdateDesc.Text = "업데이트가 진행중입니다...\r\n완료되면 프로그램을 다시 시작 합니다. ";
            lbUpdateDesc.Visible = false;
            // 
            // btnUpdate
            // 
            btnUpdate.Enabled = false;
            btnUpdate.Location = new Point(45, 195);
            btnUpdate.Name = "btnUpdate";
            btnUpdate.Size = new Size(120, 35);
            btnUpdate.TabIndex = 27;
            btnUpdate.Text = "check update";
            btnUpdate.UseVisualStyleBackColor = true;
            btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // lbCurrentVerTitle
            // 
            lbCurrentVerTitle.AutoSize = true;
            lbCurrentVerTitle.Location = new Point(46, 65);
            lbCurrentVerTitle.Name = "lbCurrentVerTitle";
            lbCurrentVerTitle.Size = new Size(72, 15);
            lbCurrentVerTitle.TabIndex = 22;
            lbCurrentVerTitle.Text = "app ver info";
            // 
            // lbAppVer
            // 
            lbAppVer.AutoSize = true;
            lbAppVer.BackColor = Color.Transparent;
            lbAppVer.Location = new Point(57, 86);
            lbAppVer.Name = "lbAppVer";
            lbAppVer.Size = new Size(24, 15);
            lbAppVer.TabIndex = 23;
            lbAppVer.Text = ". . .";
            // 
            // lbUpdateCheckTitle
            // 
            lbUpdateCheckTitle.AutoSize = true;
            lbUpdateCheckTitle.Location = new Point(46, 119);
            lbUpdateCheckTitle.Name = "lbUpdateCheckTitle";
            lbUpdateCheckTitle.Size = new Size(87, 15);
            lbUpdateCheckTitle.TabIndex = 24;
            lbUpdateCheckTitle.Text = "last check date";
            // 
            // lbLastUpateCheck
            // 
            lbLastUpateCheck.AutoSize = true;
            lbLastUpateCheck.Location = new Point(57, 140);
            lbLastUpateCheck.Name = "lbLastUpateCheck";
            lbLastUpateCheck.Size = new Size(24, 15);
            lbLastUpateCheck.TabIndex = 25;
            lbLastUpateCheck.Text = ". . .";
            // 
            // lbTitleUpdate
            // 
            lbTitleUpdate.BackColor = Color.Transparent;
            lbTitleUpdate.Font = new Font("맑은 고딕", 12F, FontStyle.Regular, GraphicsUnit.Point, Convert.ToByte(0));
            lbTitleUpdate.ForeColor = Color.FromArgb(0, 0, 64);
            lbTitleUpdate.Location = new Point(0, 10);
            lbTitleUpdate.Name = "lbTitleUpdate";
            lbTitleUpdate.Size = new Size(356, 28);
            lbTitleUpdate.TabIndex = 21;
            lbTitleUpdate.Text = "update";
            lbTitleUpdate.TextAlign = ContentAlignment.TopRight;
            // 
            // tabSetup
            // 
            tabSetup.Controls.Add(lbTitleSetup);
            tabSetup.Controls.Add(gbConnCountry);
            tabSetup.Controls.Add(gbConnType);
            tabSetup.Controls.Add(checkAutoConnectNext);
            tabSetup.Controls.Add(chkAutoLogin);
            tabSetup.Controls.Add(chkAutoStart);
            tabSetup.Controls.Add(chkAutoUpdate);
            tabSetup.Location = new Point(4, 24);
            tabSetup.Name = "tabSetup";
            tabSetup.Padding = new Padding(3);
            tabSetup.Size = new Size(358, 405);
            tabSetup.TabIndex = 4;
            tabSetup.Text = "Setup";
            tabSetup.UseVisualStyleBackColor = true;
            // 
            // lbTitleSetup
            // 
            lbTitleSetup.BackColor = Color.Transparent;
            lbTitleSetup.Font = new Font("맑은 고딕", 12F, FontStyle.Regular, GraphicsUnit.Point, Convert.ToByte(0));
            lbTitleSetup.ForeColor = Color.FromArgb(0, 0, 64);
            lbTitleSetup.Location = new Point(0, 10);
            lbTitleSetup.Name = "lbTitleSetup";
            lbTitleSetup.Size = new Size(356, 28);
            lbTitleSetup.TabIndex = 20;
            lbTitleSetup.Text = "SetupTitle";
            lbTitleSetup.TextAlign = ContentAlignment.TopRight;
            // 
            // gbConnCountry
            // 
            gbConnCountry.Controls.Add(cboSetupPreferredCountry);
            gbConnCountry.Location = new Point(19, 289);
            gbConnCountry.Name = "gbConnCountry";
            gbConnCountry.Size = new Size(315, 69);
            gbConnCountry.TabIndex = 19;
            gbConnCountry.TabStop = false;
            gbConnCountry.Text = "gbConnCountry";
            gbConnCountry.Visible = false;
            // 
            // cboSetupPreferredCountry
            // 
            cboSetupPreferredCountry.DropDownStyle = ComboBoxStyle.DropDownList;
            cboSetupPreferredCountry.FormattingEnabled = true;
            cboSetupPreferredCountry.Items.AddRange(new object[] {
            "자동선택",
            "한국",
            "일본",
            "홍콩",
            "미국",
            "필리핀",
            "베트남",
            "중국",
            "호주",
            "영국"});
            cboSetupPreferredCountry.Location = new Point(19, 31);
            cboSetupPreferredCountry.Name = "cboSetupPreferredCountry";
            cboSetupPreferredCountry.Size = new Size(121, 23);
            cboSetupPreferredCountry.TabIndex = 0;
            // 
            // gbConnType
            // 
            gbConnType.Controls.Add(rdSetupMethodAuto);
            gbConnType.Controls.Add(rdSetupMethodSSR);
            gbConnType.Controls.Add(rdSetupMethodOvpn);
            gbConnType.Controls.Add(rdSetupMethodSSTP);
            gbConnType.Controls.Add(rdSetupMethodIKEv2);
            gbConnType.Location = new Point(19, 199);
            gbConnType.Name = "gbConnType";
            gbConnType.Size = new Size(315, 69);
            gbConnType.TabIndex = 18;
            gbConnType.TabStop = false;
            gbConnType.Text = "gbConnType";
            // 
            // rdSetupMethodAuto
            // 
            rdSetupMethodAuto.AutoSize = true;
            rdSetupMethodAuto.BackColor = Color.Transparent;
            rdSetupMethodAuto.Location = new Point(19, 20);
            rdSetupMethodAuto.Name = "rdSetupMethodAuto";
            rdSetupMethodAuto.Size = new Size(49, 19);
            rdSetupMethodAuto.TabIndex = 27;
            rdSetupMethodAuto.Text = "auto";
            rdSetupMethodAuto.UseVisualStyleBackColor = false;
            rdSetupMethodAuto.CheckedChanged += new System.EventHandler(this.rdSetupMethodAuto_CheckedChanged);
            // 
            // rdSetupMethodSSR
            // 
            rdSetupMethodSSR.AutoSize = true;
            rdSetupMethodSSR.BackColor = Color.Transparent;
            rdSetupMethodSSR.Enabled = false;
            rdSetupMethodSSR.Location = new Point(195, 41);
            rdSetupMethodSSR.Name = "rdSetupMethodSSR";
            rdSetupMethodSSR.Size = new Size(39, 19);
            rdSetupMethodSSR.TabIndex = 26;
            rdSetupMethodSSR.Text = "ssr";
            rdSetupMethodSSR.UseVisualStyleBackColor = false;
            rdSetupMethodSSR.Visible = false;
            rdSetupMethodSSR.CheckedChanged += new System.EventHandler(this.rdSetupMethodSSR_CheckedChanged);
            // 
            // rdSetupMethodOvpn
            // 
            rdSetupMethodOvpn.AutoSize = true;
            rdSetupMethodOvpn.BackColor = Color.Transparent;
            rdSetupMethodOvpn.Location = new Point(77, 41);
            rdSetupMethodOvpn.Name = "rdSetupMethodOvpn";
            rdSetupMethodOvpn.Size = new Size(52, 19);
            rdSetupMethodOvpn.TabIndex = 25;
            rdSetupMethodOvpn.Text = "ovpn";
            rdSetupMethodOvpn.UseVisualStyleBackColor = false;
            rdSetupMethodOvpn.CheckedChanged += new System.EventHandler(this.rdSetupMethodOvpn_CheckedChanged);
            // 
            // rdSetupMethodSSTP
            // 
            rdSetupMethodSSTP.AutoSize = true;
            rdSetupMethodSSTP.BackColor = Color.Transparent;
            rdSetupMethodSSTP.Location = new Point(143, 41);
            rdSetupMethodSSTP.Name = "rdSetupMethodSSTP";
            rdSetupMethodSSTP.Size = new Size(46, 19);
            rdSetupMethodSSTP.TabIndex = 24;
            rdSetupMethodSSTP.Text = "sstp";
            rdSetupMethodSSTP.UseVisualStyleBackColor = false;
            rdSetupMethodSSTP.CheckedChanged += new System.EventHandler(this.rdSetupMethodSSTP_CheckedChanged);
            // 
            // rdSetupMethodIKEv2
            // 
            rdSetupMethodIKEv2.AutoSize = true;
            rdSetupMethodIKEv2.BackColor = Color.Transparent;
            rdSetupMethodIKEv2.Location = new Point(19, 41);
            rdSetupMethodIKEv2.Name = "rdSetupMethodIKEv2";
            rdSetupMethodIKEv2.Size = new Size(53, 19);
            rdSetupMethodIKEv2.TabIndex = 23;
            rdSetupMethodIKEv2.Text = "ikev2";
            rdSetupMethodIKEv2.UseVisualStyleBackColor = false;
            rdSetupMethodIKEv2.CheckedChanged += new System.EventHandler(this.rdSetupMethodIKEv2_CheckedChanged);
            // 
            // checkAutoConnectNext
            // 
            checkAutoConnectNext.AutoSize = true;
            checkAutoConnectNext.BackColor = Color.Transparent;
            checkAutoConnectNext.ForeColor = Color.Black;
            checkAutoConnectNext.Location = new Point(30, 125);
            checkAutoConnectNext.Name = "checkAutoConnectNext";
            checkAutoConnectNext.Size = new Size(155, 19);
            checkAutoConnectNext.TabIndex = 17;
            checkAutoConnectNext.Text = "CheckAutoConnectNext";
            checkAutoConnectNext.UseVisualStyleBackColor = false;
            checkAutoConnectNext.CheckedChanged += new System.EventHandler(this.chkAutoConnectNext_CheckedChanged);
            // 
            // chkAutoLogin
            // 
            chkAutoLogin.AutoSize = true;
            chkAutoLogin.BackColor = Color.Transparent;
            chkAutoLogin.ForeColor = Color.Black;
            chkAutoLogin.Location = new Point(30, 95);
            chkAutoLogin.Name = "chkAutoLogin";
            chkAutoLogin.Size = new Size(115, 19);
            chkAutoLogin.TabIndex = 16;
            chkAutoLogin.Text = "CheckAutoLogin";
            chkAutoLogin.UseVisualStyleBackColor = false;
            chkAutoLogin.CheckedChanged += new System.EventHandler(this.chkAutoLogin_CheckedChanged);
            // 
            // chkAutoStart
            // 
            chkAutoStart.AutoSize = true;
            chkAutoStart.BackColor = Color.Transparent;
            chkAutoStart.ForeColor = Color.Black;
            chkAutoStart.Location = new Point(30, 65);
            chkAutoStart.Name = "chkAutoStart";
            chkAutoStart.Size = new Size(125, 19);
            chkAutoStart.TabIndex = 15;
            chkAutoStart.Text = "CheckAutoStartUp";
            chkAutoStart.UseVisualStyleBackColor = false;
            chkAutoStart.CheckedChanged += new System.EventHandler(this.chkAutoStart_CheckedChanged);
            // 
            // tabRoute
            // 
            tabRoute.Controls.Add(metroBtnRoute);
            tabRoute.Controls.Add(chkRouteAlways);
            tabRoute.Controls.Add(lvRouteTable);
            tabRoute.Controls.Add(lbTitleRoute);
            tabRoute.Location = new Point(4, 24);
            tabRoute.Name = "tabRoute";
            tabRoute.Padding = new Padding(3);
            tabRoute.Size = new Size(358, 405);
            tabRoute.TabIndex = 6;
            tabRoute.Text = "RouteTable";
            tabRoute.UseVisualStyleBackColor = true;
            // 
            // metroBtnRoute
            // 
            metroBtnRoute.Location = new Point(217, 380);
            metroBtnRoute.Name = "metroBtnRoute";
            metroBtnRoute.Size = new Size(135, 35);
            metroBtnRoute.TabIndex = 27;
            metroBtnRoute.Text = "RouteTable";
            metroBtnRoute.UseVisualStyleBackColor = true;
            metroBtnRoute.Click += new System.EventHandler(this.metroBtnRoute_Click);
            // 
            // chkRouteAlways
            // 
            chkRouteAlways.AutoSize = true;
            chkRouteAlways.BackColor = Color.Transparent;
            chkRouteAlways.ForeColor = Color.Black;
            chkRouteAlways.Location = new Point(7, 377);
            chkRouteAlways.Name = "chkRouteAlways";
            chkRouteAlways.Size = new Size(79, 19);
            chkRouteAlways.TabIndex = 26;
            chkRouteAlways.Text = "always up";
            chkRouteAlways.UseVisualStyleBackColor = false;
            chkRouteAlways.CheckedChanged += new System.EventHandler(this.chkRouteAlways_CheckedChanged);
            // 
            // lvRouteTable
            // 
            lvRouteTable.CheckBoxes = true;
            lvRouteTable.Columns.AddRange(new ColumnHeader[] {
            columnHeader4,
            columnHeader5,
            columnHeader7});
            lvRouteTable.HideSelection = false;
            lvRouteTable.Location = new Point(6, 47);
            lvRouteTable.Name = "lvRouteTable";
            lvRouteTable.OwnerDraw = true;
            lvRouteTable.Size = new Size(346, 327);
            lvRouteTable.TabIndex = 22;
            lvRouteTable.UseCompatibleStateImageBehavior = false;
            lvRouteTable.View = View.Details;
            lvRouteTable.ColumnClick += new ColumnClickEventHandler(this.lvRouteTable_ColumnClick);
            lvRouteTable.DrawColumnHeader += new DrawListViewColumnHeaderEventHandler(this.lvRouteTable_DrawColumnHeader);
            lvRouteTable.DrawItem += new DrawListViewItemEventHandler(this.lvRouteTable_DrawItem);
            lvRouteTable.DrawSubItem += new DrawListViewSubItemEventHandler(this.lvRouteTable_DrawSubItem);
            // 
            // columnHeader4
            // 
            columnHeader4.Text = "";
            columnHeader4.Width = 30;
            // 
            // columnHeader5
            // 
            columnHeader5.Text = "서비스명";
            columnHeader5.Width = 130;
            // 
            // columnHeader7
            // 
            columnHeader7.Text = "규칙 수";
            columnHeader7.TextAlign = HorizontalAlignment.Center;
            // 
            // lbTitleRoute
            // 
            lbTitleRoute.BackColor = Color.Transparent;
            lbTitleRoute.Font = new Font("맑은 고딕", 12F, FontStyle.Regular, GraphicsUnit.Point, Convert.ToByte(0));
            lbTitleRoute.ForeColor = Color.FromArgb(0, 0, 64);
            lbTitleRoute.Location = new Point(0, 10);
            lbTitleRoute.Name = "lbTitleRoute";
            lbTitleRoute.Size = new Size(356, 28);
            lbTitleRoute.TabIndex = 21;
            lbTitleRoute.Text = "RouteTitle";
            lbTitleRoute.TextAlign = ContentAlignment.TopRight;
            // 
            // timerUpdate
            // 
            timerUpdate.Interval = 3000;
            timerUpdate.Tick += new System.EventHandler(this.timerUpdate_Tick);
            // 
            // timerInitMonitor
            // 
            timerInitMonitor.Interval = 1000;
            timerInitMonitor.Tick += new System.EventHandler(this.timerInitMonitor_Tick);
            // 
            // picLogo
            // 
            picLogo.Image = ((Image)(resources.GetObject("picLogo.Image")));
            picLogo.Location = new Point(0, 41);
            picLogo.Name = "picLogo";
            picLogo.Size = new Size(415, 125);
            picLogo.SizeMode = PictureBoxSizeMode.StretchImage;
            picLogo.TabIndex = 5;
            picLogo.TabStop = false;
            picLogo.Click += new System.EventHandler(this.picLogo_Click);
            picLogo.MouseDown += new MouseEventHandler(this.picLogo_MouseDown);
            // 
            // btnMinimize
            // 
            btnMinimize.BackgroundImage = ((Image)(resources.GetObject("btnMinimize.BackgroundImage")));
            btnMinimize.BackgroundImageLayout = ImageLayout.Zoom;
            btnMinimize.FlatAppearance.BorderSize = 0;
            btnMinimize.FlatStyle = FlatStyle.Flat;
            btnMinimize.Location = new Point(360, 10);
            btnMinimize.Name = "btnMinimize";
            btnMinimize.Size = new Size(18, 18);
            btnMinimize.TabIndex = 48;
            toolTip.SetToolTip(btnMinimize, "최소화");
            btnMinimize.UseVisualStyleBackColor = true;
            btnMinimize.Click += new System.EventHandler(this.btnMinimize_Click);
            // 
            // pictureBoxLogo
            // 
            pictureBoxLogo.Image = ((Image)(resources.GetObject("pictureBoxLogo.Image")));
            pictureBoxLogo.Location = new Point(9, 4);
            pictureBoxLogo.Name = "pictureBoxLogo";
            pictureBoxLogo.Size = new Size(32, 32);
            pictureBoxLogo.SizeMode = PictureBoxSizeMode.Zoom;
            pictureBoxLogo.TabIndex = 45;
            pictureBoxLogo.TabStop = false;
            pictureBoxLogo.Click += new System.EventHandler(this.pictureBoxLogo_Click);
            pictureBoxLogo.MouseDown += new MouseEventHandler(this.pictureBoxLogo_MouseDown);
            // 
            // btnExit
            // 
            btnExit.BackgroundImage = ((Image)(resources.GetObject("btnExit.BackgroundImage")));
            btnExit.BackgroundImageLayout = ImageLayout.Zoom;
            btnExit.FlatAppearance.BorderSize = 0;
            btnExit.FlatStyle = FlatStyle.Flat;
            btnExit.Location = new Point(385, 10);
            btnExit.Name = "btnExit";
            btnExit.Size = new Size(18, 18);
            btnExit.TabIndex = 46;
            toolTip.SetToolTip(btnExit, "닫기");
            btnExit.UseVisualStyleBackColor = true;
            btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnNextServer
            // 
            btnNextServer.BackgroundImage = Properties.Resources.next2;
            btnNextServer.BackgroundImageLayout = ImageLayout.Zoom;
            btnNextServer.Cursor = Cursors.Hand;
            btnNextServer.FlatAppearance.BorderSize = 0;
            btnNextServer.FlatStyle = FlatStyle.Flat;
            btnNextServer.Font = new Font("Impact", 9.75F, FontStyle.Regular, GraphicsUnit.Point, Convert.ToByte(0));
            btnNextServer.ForeColor = Color.FromArgb(79, 186, 111);
            btnNextServer.Location = new Point(252, 111);
            btnNextServer.Name = "btnNextServer";
            btnNextServer.Size = new Size(25, 25);
            btnNextServer.TabIndex = 64;
            btnNextServer.TextAlign = ContentAlignment.TopCenter;
            btnNextServer.UseVisualStyleBackColor = true;
            btnNextServer.Click += new System.EventHandler(this.btnNextServer_Click);
            // 
            // btnPrevServer
            // 
            btnPrevServer.BackgroundImage = Properties.Resources.prev2;
            btnPrevServer.BackgroundImageLayout = ImageLayout.Zoom;
            btnPrevServer.Cursor = Cursors.Hand;
            btnPrevServer.FlatAppearance.BorderSize = 0;
            btnPrevServer.FlatStyle = FlatStyle.Flat;
            btnPrevServer.Font = new Font("Impact", 9.75F, FontStyle.Regular, GraphicsUnit.Point, Convert.ToByte(0));
            btnPrevServer.ForeColor = SystemColors.AppWorkspace;
            btnPrevServer.Location = new Point(53, 111);
            btnPrevServer.Name = "btnPrevServer";
            btnPrevServer.Size = new Size(25, 25);
            btnPrevServer.TabIndex = 63;
            btnPrevServer.TextAlign = ContentAlignment.TopCenter;
            btnPrevServer.UseVisualStyleBackColor = true;
            btnPrevServer.Click += new System.EventHandler(this.btnPrevServer_Click);
            // 
            // picStatus
            // 
            picStatus.BackColor = Color.Transparent;
            picStatus.Cursor = Cursors.Hand;
            picStatus.Location = new Point(112, 8);
            picStatus.Name = "picStatus";
            picStatus.Size = new Size(100, 100);
            picStatus.SizeMode = PictureBoxSizeMode.StretchImage;
            picStatus.TabIndex = 55;
            picStatus.TabStop = false;
            picStatus.DoubleClick += new System.EventHandler(this.picUpdate_DoubleClick);
            picStatus.MouseHover += new System.EventHandler(this.picUpdate_MouseHover);
            // 
            // picPass
            // 
            picPass.BackgroundImage = Properties.Resources.lblPassword;
            picPass.BackgroundImageLayout = ImageLayout.Zoom;
            picPass.ErrorImage = null;
            picPass.InitialImage = null;
            picPass.Location = new Point(13, 218);
            picPass.Name = "picPass";
            picPass.Size = new Size(80, 25);
            picPass.TabIndex = 27;
            picPass.TabStop = false;
            // 
            // picLogin
            // 
            picLogin.BackgroundImage = Properties.Resources.lblLogin;
            picLogin.BackgroundImageLayout = ImageLayout.Zoom;
            picLogin.ErrorImage = null;
            picLogin.InitialImage = null;
            picLogin.Location = new Point(13, 187);
            picLogin.Name = "picLogin";
            picLogin.Size = new Size(80, 25);
            picLogin.TabIndex = 26;
            picLogin.TabStop = false;
            // 
            // picLoading
            // 
            picLoading.BackColor = Color.Transparent;
            picLoading.Location = new Point(128, 16);
            picLoading.Name = "picLoading";
            picLoading.Size = new Size(100, 100);
            picLoading.SizeMode = PictureBoxSizeMode.StretchImage;
            picLoading.TabIndex = 47;
            picLoading.TabStop = false;
            // 
            // picServerListReload
            // 
            picServerListReload.BackColor = Color.Transparent;
            picServerListReload.BackgroundImageLayout = ImageLayout.None;
            picServerListReload.Image = Properties.Resources.update;
            picServerListReload.Location = new Point(140, 174);
            picServerListReload.Name = "picServerListReload";
            picServerListReload.Size = new Size(56, 55);
            picServerListReload.SizeMode = PictureBoxSizeMode.Zoom;
            picServerListReload.TabIndex = 25;
            picServerListReload.TabStop = false;
            picServerListReload.Visible = false;
            // 
            // picUpdateDesc
            // 
            picUpdateDesc.BackgroundImageLayout = ImageLayout.Stretch;
            picUpdateDesc.Image = Properties.Resources.update;
            picUpdateDesc.InitialImage = Properties.Resources.update;
            picUpdateDesc.Location = new Point(271, 265);
            picUpdateDesc.Name = "picUpdateDesc";
            picUpdateDesc.Size = new Size(35, 35);
            picUpdateDesc.SizeMode = PictureBoxSizeMode.StretchImage;
            picUpdateDesc.TabIndex = 29;
            picUpdateDesc.TabStop = false;
            picUpdateDesc.Visible = false;
            // 
            // picUpdateAlert
            // 
            picUpdateAlert.BackgroundImage = Properties.Resources.alert1;
            picUpdateAlert.BackgroundImageLayout = ImageLayout.Zoom;
            picUpdateAlert.Cursor = Cursors.Hand;
            picUpdateAlert.ErrorImage = null;
            picUpdateAlert.InitialImage = null;
            picUpdateAlert.Location = new Point(27, 258);
            picUpdateAlert.Name = "picUpdateAlert";
            picUpdateAlert.Size = new Size(18, 18);
            picUpdateAlert.TabIndex = 69;
            picUpdateAlert.TabStop = false;
            picUpdateAlert.Tag = "새 업데이트가 있습니다.";
            picUpdateAlert.Visible = false;
            picUpdateAlert.Click += new System.EventHandler(this.btnTUpdate_Click);
            // 
            // btnTRoute
            // 
            btnTRoute.BackColor = Color.FromArgb(224, 224, 224);
            btnTRoute.BackgroundImage = ((Image)(resources.GetObject("btnTRoute.BackgroundImage")));
            btnTRoute.BackgroundImageLayout = ImageLayout.Zoom;
            btnTRoute.Cursor = Cursors.Hand;
            btnTRoute.Enabled = false;
            btnTRoute.FlatAppearance.BorderColor = Color.Brown;
            btnTRoute.FlatAppearance.BorderSize = 0;
            btnTRoute.FlatStyle = FlatStyle.Flat;
            btnTRoute.Location = new Point(8, 160);
            btnTRoute.Name = "btnTRoute";
            btnTRoute.Size = new Size(32, 32);
            btnTRoute.TabIndex = 51;
            btnTRoute.UseVisualStyleBackColor = false;
            btnTRoute.Click += new System.EventHandler(this.btnTRoute_Click);
            btnTRoute.MouseHover += new System.EventHandler(this.btnTRoute_MouseHover);
            // 
            // btnTServerList
            // 
            btnTServerList.BackgroundImage = ((Image)(resources.GetObject("btnTServerList.BackgroundImage")));
            btnTServerList.BackgroundImageLayout = ImageLayout.Zoom;
            btnTServerList.Cursor = Cursors.Hand;
            btnTServerList.FlatAppearance.BorderSize = 0;
            btnTServerList.FlatStyle = FlatStyle.Flat;
            btnTServerList.Location = new Point(8, 62);
            btnTServerList.Name = "btnTServerList";
            btnTServerList.Size = new Size(32, 32);
            btnTServerList.TabIndex = 50;
            btnTServerList.UseVisualStyleBackColor = true;
            btnTServerList.Click += new System.EventHandler(this.btnTServerList_Click);
            btnTServerList.MouseHover += new System.EventHandler(this.btnTServerList_MouseHover);
            // 
            // btnMain
            // 
            btnMain.BackColor = Color.White;
            btnMain.BackgroundImage = ((Image)(resources.GetObject("btnMain.BackgroundImage")));
            btnMain.BackgroundImageLayout = ImageLayout.Zoom;
            btnMain.Cursor = Cursors.Hand;
            btnMain.FlatAppearance.BorderSize = 0;
            btnMain.Location = new Point(8, 10);
            btnMain.Name = "btnMain";
            btnMain.Size = new Size(32, 32);
            btnMain.TabIndex = 49;
            btnMain.UseVisualStyleBackColor = false;
            btnMain.Click += new System.EventHandler(this.btnMain_Click);
            btnMain.MouseHover += new System.EventHandler(this.btnMain_MouseHover);
            // 
            // btnTUpdate
            // 
            btnTUpdate.BackgroundImage = ((Image)(resources.GetObject("btnTUpdate.BackgroundImage")));
            btnTUpdate.BackgroundImageLayout = ImageLayout.Zoom;
            btnTUpdate.Cursor = Cursors.Hand;
            btnTUpdate.Enabled = false;
            btnTUpdate.FlatAppearance.BorderSize = 0;
            btnTUpdate.FlatStyle = FlatStyle.Flat;
            btnTUpdate.Location = new Point(8, 264);
            btnTUpdate.Name = "btnTUpdate";
            btnTUpdate.Size = new Size(32, 32);
            btnTUpdate.TabIndex = 48;
            btnTUpdate.UseVisualStyleBackColor = true;
            btnTUpdate.Visible = false;
            btnTUpdate.Click += new System.EventHandler(this.btnTUpdate_Click);
            btnTUpdate.MouseHover += new System.EventHandler(this.btnTUpdate_MouseHover);
            // 
            // btnTSetup
            // 
            btnTSetup.BackColor = Color.FromArgb(224, 224, 224);
            btnTSetup.BackgroundImage = ((Image)(resources.GetObject("btnTSetup.BackgroundImage")));
            btnTSetup.BackgroundImageLayout = ImageLayout.Zoom;
            btnTSetup.Cursor = Cursors.Hand;
            btnTSetup.FlatAppearance.BorderSize = 0;
            btnTSetup.FlatStyle = FlatStyle.Flat;
            btnTSetup.Location = new Point(8, 212);
            btnTSetup.Name = "btnTSetup";
            btnTSetup.Size = new Size(32, 32);
            btnTSetup.TabIndex = 47;
            btnTSetup.UseVisualStyleBackColor = false;
            btnTSetup.Click += new System.EventHandler(this.btnTSetup_Click);
            btnTSetup.MouseHover += new System.EventHandler(this.btnTSetup_MouseHover);
            // 
            // btnTDNS
            // 
            btnTDNS.BackgroundImage = ((Image)(resources.GetObject("btnTDNS.BackgroundImage")));
            btnTDNS.BackgroundImageLayout = ImageLayout.Zoom;
            btnTDNS.Cursor = Cursors.Hand;
            btnTDNS.FlatAppearance.BorderSize = 0;
            btnTDNS.FlatStyle = FlatStyle.Flat;
            btnTDNS.Location = new Point(8, 112);
            btnTDNS.Name = "btnTDNS";
            btnTDNS.Size = new Size(32, 32);
            btnTDNS.TabIndex = 46;
            btnTDNS.UseVisualStyleBackColor = true;
            btnTDNS.Click += new System.EventHandler(this.btnDNS_Click);
            btnTDNS.MouseHover += new System.EventHandler(this.btnTDNS_MouseHover);
            // 
            // btnTAbout
            // 
            btnTAbout.BackgroundImage = ((Image)(resources.GetObject("btnTAbout.BackgroundImage")));
            btnTAbout.BackgroundImageLayout = ImageLayout.Zoom;
            btnTAbout.FlatAppearance.BorderSize = 0;
            btnTAbout.FlatStyle = FlatStyle.Flat;
            btnTAbout.Location = new Point(8, 343);
            btnTAbout.Name = "btnTAbout";
            btnTAbout.Size = new Size(32, 32);
            btnTAbout.TabIndex = 45;
            btnTAbout.UseVisualStyleBackColor = true;
            btnTAbout.Visible = false;
            btnTAbout.Click += new System.EventHandler(this.btnTAbout_Click);
            // 
            // frmMain
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            BackgroundImageLayout = ImageLayout.Zoom;
            ClientSize = new Size(415, 611);
            Controls.Add(picLogo);
            Controls.Add(panelTop);
            Controls.Add(tabControl);
            Controls.Add(lbVersion);
            Controls.Add(label2);
            Controls.Add(panelSide);
            Controls.Add(lbLinkUrl);
            DoubleBuffered = true;
            Font = new Font("맑은 고딕", 9F, FontStyle.Regular, GraphicsUnit.Point, Convert.ToByte(0));
            ForeColor = SystemColors.ControlText;
            FormBorderStyle = FormBorderStyle.None;
            HelpButton = true;
            Icon = ((Icon)(resources.GetObject("$this.Icon")));
            MaximizeBox = false;
            Name = "frmMain";
            StartPosition = FormStartPosition.CenterParent;
            TransparencyKey = Color.Purple;
            Activated += new System.EventHandler(this.frmMain_Activated);
            FormClosing += new FormClosingEventHandler(this.frmMain_FormClosing);
            Load += new System.EventHandler(this.MainForm_Load);
            Resize += new System.EventHandler(this.MainForm_Resize);
            contextMenuStrip.ResumeLayout(false);
            contextMenuStrip.PerformLayout();
            panelTop.ResumeLayout(false);
            panelSide.ResumeLayout(false);
            tabControl.ResumeLayout(false);
            tabMain.ResumeLayout(false);
            tabMain.PerformLayout();
            tabAccess.ResumeLayout(false);
            tabAccess.PerformLayout();
            tabServerList.ResumeLayout(false);
            tabDNS.ResumeLayout(false);
            tabDNS.PerformLayout();
            tabUpdate.ResumeLayout(false);
            tabUpdate.PerformLayout();
            tabSetup.ResumeLayout(false);
            tabSetup.PerformLayout();
            gbConnCountry.ResumeLayout(false);
            gbConnType.ResumeLayout(false);
            gbConnType.PerformLayout();
            tabRoute.ResumeLayout(false);
            tabRoute.PerformLayout();
            ((ISupportInitialize)(picLogo)).EndInit();
            ((ISupportInitialize)(pictureBoxLogo)).EndInit();
            ((ISupportInitialize)(picStatus)).EndInit();
            ((ISupportInitialize)(picPass)).EndInit();
            ((ISupportInitialize)(picLogin)).EndInit();
            ((ISupportInitialize)(picLoading)).EndInit();
            ((ISupportInitialize)(picServerListReload)).EndInit();
            ((ISupportInitialize)(picUpdateDesc)).EndInit();
            ((ISupportInitialize)(picUpdateAlert)).EndInit();
            ResumeLayout(false);
            PerformLayout();

        }
        #endregion
    }
}
