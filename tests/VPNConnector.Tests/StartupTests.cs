using System.IO;
using System.Windows.Forms;
using RasDriver;
using VPNConnector;
using Xunit;

public class StartupTests
{
    [Fact]
    public void StartAppliesLanguagePackWritesDefaultsAndRestoresSavedPassword()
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
        });
        Assert.Equal("True", cre.ReadValue("Credential", "AutoNextConnect"));
        Assert.Equal("Auto", cre.ReadValue("Credential", "Method"));
    }
}
