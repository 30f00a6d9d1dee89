using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using RasDriver;
using VPNConnector;
using Xunit;

public class SetupTabTests
{
    [Fact]
    public void SetupShowsAndStoresOptionsAndTheMethodOrdersTheReloadedList()
    {
        Ui.ResetFolder();
        INIFile cre = new INIFile(Path.Combine(Ui.Dir, "cre.ini"));
        cre.WriteValue("Credential", "Method", "IKEv2");
        cre.WriteValue("Credential", "AutoNextConnect", "False");
        RegistryKey run = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run");
        run.SetValue(Application.ProductName, "x");
        Ui.Run(() =>
        {
            frmMain form = Ui.Start();
            Ui.Click(form, "btnTSetup_Click");
            Assert.True(Ui.Get<RadioButton>(form, "rdSetupMethodIKEv2").Checked);
            Assert.False(Ui.Get<CheckBox>(form, "checkAutoConnectNext").Checked);
            Assert.True(Ui.Get<CheckBox>(form, "chkAutoUpdate").Checked);
            Assert.True(Ui.Get<CheckBox>(form, "chkAutoStart").Checked);
            Ui.Get<RadioButton>(form, "rdSetupMethodOvpn").Checked = true;
            Ui.Get<CheckBox>(form, "checkAutoConnectNext").Checked = true;
            Ui.Get<CheckBox>(form, "chkAutoUpdate").Checked = false;
            Ui.Get<CheckBox>(form, "chkAutoStart").Checked = false;
            Assert.False(Ui.Get<Timer>(form, "timerUpdate").Enabled);

            Ui.Click(form, "picUpdate_DoubleClick");   // 다시 불러오기
            Assert.True(Ui.WaitUntil(() => Ui.Get<Button>(form, "DialButton").Enabled));
            ListView lv = Ui.Get<ListView>(form, "lvServer");
            Assert.Equal(7, lv.Items.Count);
            Assert.Equal("KR Seoul OVPN 5", lv.Items[0].Text);
            Assert.Equal("KR Seoul OVPN 5 (OVPN)", Ui.Get<Label>(form, "lbServerHost").Text);
        });
        Assert.Equal("OVPN", cre.ReadValue("Credential", "Method"));
        Assert.Equal("True", cre.ReadValue("Credential", "AutoNextConnect"));
        Assert.Equal("False", cre.ReadValue("Credential", "AutoUpdate"));
        Assert.Null(run.GetValue(Application.ProductName));
    }
}
