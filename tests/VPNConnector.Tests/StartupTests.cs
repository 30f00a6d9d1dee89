using System.IO;
using System.Windows.Forms;
using RasDriver;
using VPNConnector;
using Xunit;

public class StartupTests
{
    [Fact]
    public void StartAppliesLanguagePackRestoresPasswordAndLoadsServiceData()
    {
        Ui.ResetFolder();
        INIFile cre = new INIFile(Path.Combine(Ui.Dir, "cre.ini"));
        cre.WriteValue("Credential", "UserID", "tester");
        cre.WriteValue("Credential", "Passwd", StringCipher.Encrypt("secret1"));
        Ui.Run(() =>
        {
            frmMain form = Ui.Start();
            Assert.Equal("연결", Ui.Get<Button>(form, "DialButton").Text);
            Assert.Equal("로그인 정보 저장", Ui.Get<CheckBox>(form, "chkSaveCre").Text);
            Assert.Equal("tester", Ui.Get<TextBox>(form, "txtUserID").Text);
            Assert.Equal("secret1", Ui.Get<TextBox>(form, "txtPasswd").Text);
            Assert.Equal("접속 준비가 완료되었습니다", Ui.Get<Label>(form, "lbStatusSmartConnect").Text);
            Assert.StartsWith("[공지] VPNConnector 데모 서비스입니다.", Ui.Get<TextBox>(form, "txtNotice").Text);
            Assert.Equal("KR Seoul 1 (IKEv2)", Ui.Get<Label>(form, "lbServerHost").Text);
            Assert.Equal("http://www.vpnservice.example", Ui.Get<Label>(form, "lbLinkUrl").Text);
            Assert.True(Ui.WaitUntil(() => File.Exists(Path.Combine(Ui.Dir, "rtable.res"))));
        });
        Assert.True(File.Exists(Path.Combine(Ui.Dir, "ovpn.enc")));
        Assert.Equal("http://update1.vpnservice.example/AppUpdate/update.lst", cre.ReadValue("Settings", "AppUpdate"));
        Assert.Equal("True", cre.ReadValue("Credential", "AutoNextConnect"));
        Assert.Equal("Auto", cre.ReadValue("Credential", "Method"));
    }
}
