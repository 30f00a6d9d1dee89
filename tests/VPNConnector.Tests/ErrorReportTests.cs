using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RasDriver;
using VPNConnector;
using Xunit;

public class ErrorReportTests
{
    [Fact]
    public void VersionDoubleClickPostsReportWithPasswordMasked()
    {
        Ui.ResetFolder();
        string cipher = StringCipher.Encrypt("secret2");
        INIFile cre = new INIFile(Path.Combine(Ui.Dir, "cre.ini"));
        cre.WriteValue("Credential", "UserID", "tester");
        cre.WriteValue("Credential", "Passwd", cipher);
        string reports = Environment.GetEnvironmentVariable("VPNSERVICE_REPORTS");
        string[] before = Directory.Exists(reports) ? Directory.GetFiles(reports) : new string[0];
        Ui.Run(() =>
        {
            frmMain form = Ui.Start();
            Ui.Answer = DialogResult.Yes;
            Ui.Call(form, "lbVersion_MouseDoubleClick", null, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
        });
        Assert.Equal("데이터가 전송되었습니다.", Ui.Messages.Last());
        string report = File.ReadAllText(Directory.GetFiles(reports).Except(before).Single());
        Assert.StartsWith("target: demo", report);
        Assert.Contains("#### Password: ********", report);
        Assert.Contains("Passwd=********", report);
        Assert.DoesNotContain("secret2", report);
        Assert.DoesNotContain(cipher, report);
    }
}
