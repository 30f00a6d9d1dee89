using System;
using System.IO;
using System.Windows.Forms;
using VPNConnector;
using Xunit;

public class OvpnTests
{
    private static readonly string Cnf = Path.Combine(Ui.Dir, "ovpn_ocfg"), Usr = Path.Combine(Ui.Dir, "ovpn_ousr"), Log = Path.Combine(Ui.Dir, "ovpn_last.log");

    // started as Main does, with the openvpn files in the program folder (the fields use the runner's folder here)
    private static frmMain Start()
    {
        frmMain form = Ui.Start();
        Ui.Set(form, "ovpnCnfFile", Cnf);
        Ui.Set(form, "ovpnUsrFile", Usr);
        Ui.Set(form, "ovpnLogFile", Log);
        return form;
    }

    [Fact]
    public void CreateOvpnConfigSplitsServedProfileIntoConfigFileAndArguments()
    {
        Ui.ResetFolder();
        File.Delete(Cnf);
        Ui.Run(() =>
        {
            frmMain form = Start();
            Assert.False((bool)Ui.Call(form, "CreateOvpnConfig", "127-0-0-9"));
            Assert.False(File.Exists(Cnf));
            Assert.True((bool)Ui.Call(form, "CreateOvpnConfig", "127-0-0-6"));
            string cnf = File.ReadAllText(Cnf);
            foreach (string block in new[] { "<ca>\n-----BEGIN CERTIFICATE-----\nSTANDIN CA FOR 127.0.0.6\n", "<tls-crypt>\n", "</tls-crypt>", "<cert>\n", "</cert>", "<key>\n-----BEGIN PRIVATE KEY-----", "</key>" })
                Assert.Contains(block, cnf);
            Assert.Equal(" --client --dev tun --proto udp --remote 127.0.0.6 1194 --resolv-retry infinite --nobind --persist-key --persist-tun"
                + " --auth-user-pass \"" + Usr + "\" --remote-cert-tls server --cipher AES-256-GCM --verb 3", Ui.Get<string>(form, "ovpnServerArguments"));
        });
        File.Delete(Cnf);
    }

    [Theory]
    [InlineData("Initialization Sequence Completed", true, 0)]
    [InlineData("AUTH_FAILED", false, 1)]
    public void ConnCheckerReadsOpenvpnLogAndWipesConfig(string line, bool connected, int failures)
    {
        Ui.ResetFolder();
        Ui.Run(() =>
        {
            frmMain form = Start();
            Ui.Get<TextBox>(form, "txtUserID").Text = "tester";
            Ui.Get<TextBox>(form, "txtPasswd").Text = "pw1";
            Ui.Set(form, "conn_mode", "ovpn");
            Assert.True((bool)Ui.Call(form, "CreateOvpnConfig", "127-0-0-5"));
            Ui.Call(form, "CreateOvpnUser");
            Assert.Equal("tester\npw1", File.ReadAllText(Usr));
            File.WriteAllText(Log, DateTime.Now + " " + line + "\n");
            Ui.Click(form, "TimerOvpnConnChecker_Tick");
            Assert.False(File.Exists(Cnf) || File.Exists(Usr));
            Assert.Equal(connected, Ui.Get<bool>(form, "bOvpnConnected"));
            Assert.Equal(connected, Ui.Get<Button>(form, "DisconnectButton").Enabled);
            Assert.Equal(connected ? "접속되었습니다." : "", Ui.Get<Label>(form, "lbConnectStatus").Text);
            Assert.Equal(connected, DateTime.Now - Ui.Get<DateTime>(form, "ovpnStartAt") < TimeSpan.FromSeconds(5));
            Assert.Equal(failures, Ui.Get<int>(form, "iLoginFailCount"));
            Assert.Equal(!connected, Ui.Messages.Contains("OpenVPN 인증에 실패했습니다. 아이디와 비밀번호를 확인해 주세요."));
        });
        File.Delete(Log);
    }
}
