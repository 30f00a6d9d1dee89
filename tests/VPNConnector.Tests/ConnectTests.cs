using System;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DotRas;
using RasDriver;
using VPNConnector;
using Xunit;

/// <summary>Connect and disconnect by RAS through frmMain: dial, errors, drop, tray and window, blocked apps.</summary>
public class ConnectTests : IDisposable
{
    static readonly INIFile Cre = new INIFile(Path.Combine(Ui.Dir, "cre.ini"));
    static readonly ApplicationSettingsBase Settings = (ApplicationSettingsBase)typeof(frmMain).Assembly
        .GetType("VPNConnector.Properties.Settings").GetProperty("Default").GetValue(null);

    /// <summary>Fresh folder, no updater run, the given cre.ini [Credential] key=value.</summary>
    static void Reset(params string[] credential)
    {
        Ui.ResetFolder();
        Cre.WriteValue("Credential", "AutoUpdate", "False");
        foreach (string kv in credential) Cre.WriteValue("Credential", kv.Split('=')[0], kv.Split('=')[1]);
    }

    /// <summary>No connection or saved window state is taken over from another test or left for the next.</summary>
    public ConnectTests()
    {
        Dispose();
    }

    public void Dispose()
    {
        Control.CheckForIllegalCrossThreadCalls = false;
        foreach (RasConnection c in RasConnection.GetActiveConnections()) c.HangUp();
        Settings.Reset();
    }

    static bool Connected(frmMain f)
    {
        return Ui.Get<Label>(f, "lbConnectStatus").Text == "접속되었습니다.";
    }

    static string Text(frmMain f, string label)
    {
        return Ui.Get<Label>(f, label).Text;
    }

    static void Login(frmMain f, string id = "tester", string pw = "secret1")
    {
        Ui.Get<TextBox>(f, "txtUserID").Text = id;
        Ui.Get<TextBox>(f, "txtPasswd").Text = pw;
    }

    static frmMain Dial(frmMain f, string handler = "DialButton_Click")
    {
        Login(f);
        Ui.Click(f, handler);
        Ui.WaitUntil(() => Connected(f) || Ui.Messages.Count > 0);
        return f;
    }

    static string Routes()
    {
        string path = Path.Combine(Ui.Dir, "routes.txt");
        return File.Exists(path) ? File.ReadAllText(path) : "";
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void DialConnectsWithRoutesAndDisconnectResets(bool save)
    {
        Reset("Save=" + save, "UserID=old", "RouteTableAutoUp=True", "RouteTableGroups=Office");
        File.WriteAllText(Path.Combine(Ui.Dir, "rtable.res"), "Office,10.10.0.0,255.255.0.0\nGames,198.51.100.0,255.255.255.0\n");
        string gateway = RouteTable.GetDefaultGateway().ToString();
        Ui.Run(() =>
        {
            Control.CheckForIllegalCrossThreadCalls = true;     // the worker must not touch controls
            frmMain f = Dial(Ui.Start());
            Assert.True(Connected(f));
            Assert.Same(Ui.Get<TabPage>(f, "tabAccess"), Ui.Get<TabControl>(f, "tabControl").SelectedTab);
            Assert.Equal("IKEV2 / KR Seoul 1", Text(f, "lbSvrInfo"));
            Assert.Equal("tester", Text(f, "lbLoginID"));
            Assert.True(Ui.WaitUntil(() => Text(f, "lbExpire") == "2026-12-31"));
            Assert.True(Ui.WaitUntil(() => Text(f, "lbConnTime") == "00일 00시간 00분" && Text(f, "lbDataUage") == "0B"));
            Assert.Equal("10.10.0.0 255.255.0.0 " + gateway + "\n", Routes());
            Assert.Equal(save ? "tester" : "", Cre.ReadValue("Credential", "UserID"));
            Assert.Equal("127.0.0.2", Cre.ReadValue("Credential", "ServerAddr"));
            RasPhoneBook book = new RasPhoneBook();
            book.Open(RasPhoneBook.GetPhoneBookPath(RasPhoneBookType.AllUsers));
            Assert.True(book.Entries.Contains("ELRETRA-VPN"));

            Ui.Click(f, "DisconnectButton_Click");
            Assert.True(Ui.WaitUntil(() => Ui.Get<Button>(f, "DialButton").Enabled));
            Assert.Empty(RasConnection.GetActiveConnections());
            Assert.False(book.Entries.Contains("ELRETRA-VPN"));
            Assert.Equal("", Routes());
            Assert.Equal("- / -", Text(f, "lbSvrInfo"));
            Assert.Same(Ui.Get<TabPage>(f, "tabMain"), Ui.Get<TabControl>(f, "tabControl").SelectedTab);
        });
    }

    [Theory]
    [InlineData("", "secret1", "아이디를 입력해 주세요.", "txtUserID")]
    [InlineData("tester", " ", "비밀번호를 입력해 주세요.", "txtPasswd")]
    public void DialWithEmptyFieldShowsMessageAndFocusesIt(string id, string pw, string message, string field)
    {
        Reset();
        Ui.Run(() =>
        {
            frmMain f = Ui.Start();
            Login(f, id, pw);
            Ui.Click(f, "DialButton_Click");
            Assert.True(Ui.WaitUntil(() => Ui.Messages.Count > 0));
            Assert.Equal(new[] { message }, Ui.Messages);
            Assert.True(Ui.Get<TextBox>(f, field).Focused);
            Assert.Empty(RasConnection.GetActiveConnections());
        });
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void UnresolvedServerLogs868AndAutoNextDialsNextServer(bool autoNext)
    {
        Reset("Method=IKEv2", "AutoNextConnect=" + autoNext, "ServerAddr=kr3.vpnservice.invalid", "ServerMethod=IKEv2");
        Ui.Run(() =>
        {
            frmMain f = Ui.Start();
            Assert.Equal("KR Busan 3 (IKEv2)", Text(f, "lbServerHost"));
            Dial(f);
            Assert.Equal(autoNext, Connected(f));
            if (autoNext) Assert.Equal("SSTP / KR Seoul 2", Text(f, "lbSvrInfo"));
            Assert.Equal(autoNext ? new string[0] : new[] { "[868] 868: Error 868: the remote server name did not resolve." }, Ui.Messages);
        });
        Assert.Contains("Error Code: 868", File.ReadAllText(Path.Combine(Ui.Dir, "app.log")));
    }

    [Fact]
    public void Error817RedialsWithoutWarning()
    {
        Reset("AutoNextConnect=False");
        Ui.Run(() =>
        {
            frmMain f = Ui.Start();
            Login(f);
            Ui.Call(f, "errLogRas", new RasException(817, "Error 817"));
            Assert.True(Ui.WaitUntil(() => Connected(f)));
            Assert.Empty(Ui.Messages);
        });
    }

    [Theory]
    [InlineData(691, true)]
    [InlineData(645, true)]
    [InlineData(868, false)]
    public void RepeatedLoginFailuresOfferSessionClear(int code, bool offered)
    {
        Reset("AutoNextConnect=False");
        Ui.Run(() =>
        {
            frmMain f = Ui.Start();
            Login(f);
            Ui.Answer = DialogResult.Yes;
            Ui.Call(f, "errLogRas", new RasException(code, "Error"));
            Ui.Call(f, "errLogRas", new RasException(code, "Error"));
            Assert.True(Ui.WaitUntil(() => Ui.Messages.Count == (offered ? 3 : 2)));
            Assert.Equal("[" + code + "] " + code + ": Error", Ui.Messages[0]);
            Assert.Equal(offered, Ui.Messages[1].StartsWith("로그인 오류가 지속해서 발생하고 있습니다."));
            if (offered) Assert.StartsWith("세션 정리요청이 완료되었습니다.", Ui.Messages[2]);
        });
    }

    [Fact]
    public void CancelledSessionClearWarnsWithoutThrowing()
    {
        Reset();
        Ui.Run(() =>
        {
            frmMain f = Ui.Start();
            object cancelled = Activator.CreateInstance(typeof(System.Net.DownloadStringCompletedEventArgs),
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new object[] { null, null, true, null }, null);
            Ui.Call(f, "sessionClear_Completed", null, cancelled);
            Assert.Single(Ui.Messages);
        });
    }

    [Fact]
    public void DroppedConnectionAsksAndReconnects()
    {
        Reset();
        Ui.Run(() =>
        {
            frmMain f = Dial(Ui.Start());
            Ui.Answer = DialogResult.Yes;
            RasConnection.GetActiveConnections().Single().HangUp();
            Assert.True(Ui.WaitUntil(() => Ui.Messages.Contains("VPN 연결이 끊어졌습니다. 다시 연결하시겠습니까?")));
            Assert.True(Ui.WaitUntil(() => Connected(f) && RasConnection.GetActiveConnections().Count == 1));
        });
    }

    [Fact]
    public void TrayConnectsAndDisconnectsCloseOnlyMinimizesAndExitAsks()
    {
        Reset();
        Ui.Run(() =>
        {
            frmMain f = Ui.Start();
            NotifyIcon tray = Ui.Get<NotifyIcon>(f, "notifyIcon");
            Ui.Click(f, "btnMinimize_Click");
            Assert.True(tray.Visible && !f.Visible);
            Dial(f, "tsmConnect_Click");
            Assert.True(Connected(f) && f.Visible && !tray.Visible);

            f.Close();
            Assert.False(f.IsDisposed);     // (Xvfb has no window manager to show the minimized state)
            Ui.Click(f, "tsmExit_Click");
            Assert.Equal(new[] { "프로그램을 종료하시겠습니까? 접속 중이면 연결이 끊어집니다." }, Ui.Messages);
            Assert.True(Connected(f));

            Ui.Click(f, "tsmDisconnect_Click");
            Assert.True(Ui.WaitUntil(() => Ui.Get<Button>(f, "DialButton").Enabled));
            Assert.Empty(RasConnection.GetActiveConnections());
        });
    }

    [Fact]
    public void TrayExitWhileConnectedHangsUpAndRemovesRoutesBeforeExit()
    {
        Reset("RouteTableAutoUp=True", "RouteTableGroups=Office");
        File.WriteAllText(Path.Combine(Ui.Dir, "rtable.res"), "Office,10.10.0.0,255.255.0.0\n");
        Ui.Run(() =>
        {
            frmMain f = Dial(Ui.Start());
            Assert.NotEqual("", Routes());
            Ui.Answer = DialogResult.Yes;
            Ui.Click(f, "tsmExit_Click");
            Assert.Empty(RasConnection.GetActiveConnections());
            Assert.Equal("", Routes());
        });
    }

    [Fact]
    public void WindowPositionSavedOnCloseAndRestoredAtStart()
    {
        Reset();
        Ui.Run(() =>
        {
            frmMain f = Ui.Start();
            f.Location = new Point(230, 120);
            f.Close();
            Assert.True(f.IsDisposed);
            Settings.Reload();
            Assert.Equal(new Point(230, 120), Ui.Start().Location);
        });
    }

    [Fact]
    public void TorrentClientIsEndedOnlyWhileConnected()
    {
        Reset();
        string exe = Path.Combine(Path.GetTempPath(), "qtorrent" + Process.GetCurrentProcess().Id);
        File.Copy("/bin/sleep", exe, true);
        using (Process p = Process.Start(new ProcessStartInfo(exe, "60") { UseShellExecute = false }))
        {
            Ui.Run(() =>
            {
                frmMain f = Ui.Start();
                Ui.Click(f, "timerSearch_Tick");
                Assert.False(p.WaitForExit(500));
                Dial(f);
                Ui.Click(f, "timerSearch_Tick");
                Assert.True(p.WaitForExit(5000));
            });
            if (!p.HasExited) p.Kill();
        }
        File.Delete(exe);
    }
}
