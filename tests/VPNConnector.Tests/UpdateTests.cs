using System;
using System.IO;
using System.Windows.Forms;
using VPNConnector;
using Xunit;

public class UpdateTests
{
    [Fact]
    public void AutoUpdateDownloadsServedFileAndAlertLeadsToUpdateNow()
    {
        Ui.ResetFolder();
        File.Delete(Path.Combine(Ui.Dir, "notice_update.txt"));
        Ui.Run(() =>
        {
            frmMain form = Ui.Start();
            PictureBox alert = Ui.Get<PictureBox>(form, "picUpdateAlert");
            Assert.True(Ui.WaitUntil(() => alert.Visible, 30), "no update alert");
            Assert.True(File.Exists(Path.Combine(Ui.Dir, ".update", "notice_update.txt")));
            Assert.False(Ui.Get<Timer>(form, "timerUpdate").Enabled);
            Button update = Ui.Get<Button>(form, "btnUpdate");
            Assert.True(update.Enabled);
            Assert.Equal("지금 업데이트 하기", update.Text);
            Assert.StartsWith(DateTime.Now.ToString("yyyy년 MM월 dd일"), Ui.Get<Label>(form, "lbLastUpateCheck").Text);
            Ui.Call(alert, "OnClick", EventArgs.Empty);
            Assert.Same(Ui.Get<TabPage>(form, "tabUpdate"), Ui.Get<TabControl>(form, "tabControl").SelectedTab);
        });
    }

    // "v2" has CRC32 f06b9d0f
    [Theory]
    [InlineData("\\", "f06b9d0f", true, true)]
    [InlineData("\\sub", "f06b9d0f", true, true)]
    [InlineData("\\", "f06b9d0f", false, false)]
    [InlineData("\\", "00000000", true, false)]
    [InlineData(null, null, true, false)]
    public void IsReadyPatchNeedsEveryListedFileWithItsCrc32(string loc, string crc, bool downloaded, bool ready)
    {
        Ui.ResetFolder();
        string sub = Path.Combine(Ui.Dir, ".update", loc == "\\sub" ? "sub" : "");
        Directory.CreateDirectory(sub);
        if (downloaded) File.WriteAllText(Path.Combine(sub, "a.txt"), "v2");
        File.WriteAllText(Path.Combine(Ui.Dir, "uservice.files"), "[FILES]\r\n" + (loc == null ? "" : "a.txt=" + loc + ",http://u/a.txt,2," + crc + "\r\n"));
        Ui.Run(() =>
        {
            using (frmMain form = new frmMain())
            {
                Assert.Equal(ready, (bool)Ui.Call(form, "IsReadyPatch"));
                Assert.Equal(ready, Ui.Get<Button>(form, "btnUpdate").Enabled);
            }
        });
    }
}
