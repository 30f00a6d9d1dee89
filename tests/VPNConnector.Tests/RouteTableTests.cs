using System.IO;
using System.Linq;
using System.Windows.Forms;
using RasDriver;
using VPNConnector;
using Xunit;

public class RouteTableTests
{
    private static readonly string Routes = Path.Combine(Ui.Dir, "routes.txt");

    /// <summary>rtable.res of the service stand-in (Office 2, Games 2, Kid's Net 1) and the route settings in cre.ini.</summary>
    private static INIFile Prepare(string groups, string always)
    {
        Ui.ResetFolder();
        File.Copy(Path.Combine(Ui.Dir, "../../../../../stubs/vpnservice/data/rtable.res"), Path.Combine(Ui.Dir, "rtable.res"));
        INIFile cre = new INIFile(Path.Combine(Ui.Dir, "cre.ini"));
        cre.WriteValue("Credential", "RouteTableGroups", groups);
        cre.WriteValue("Credential", "RouteTableAutoUp", always);
        return cre;
    }

    private static string[] RouteLines()
    {
        return File.Exists(Routes) ? File.ReadAllLines(Routes) : new string[0];
    }

    [Fact]
    public void RouteTabListsGroupsHeaderChecksAllAndApplyStoresAndRebuildsRoutesWhenConnected()
    {
        INIFile cre = Prepare("Kid's Net", "False");
        Ui.Run(() =>
        {
            frmMain form = Ui.Start();
            Ui.Click(form, "btnTRoute_Click");
            ListView lv = Ui.Get<ListView>(form, "lvRouteTable");
            Assert.Equal(new[] { "Office 2 False", "Games 2 False", "Kid's Net 1 True" }, lv.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text + " " + i.SubItems[2].Text + " " + i.Checked));
            Ui.Call(form, "lvRouteTable_ColumnClick", null, new ColumnClickEventArgs(0));
            Ui.Click(form, "metroBtnRoute_Click");
            Assert.Equal("Office,Games,Kid's Net", cre.ReadValue("Credential", "RouteTableGroups"));
            Assert.Equal(0, RouteLines().Length);
            Ui.Set(form, "bOvpnConnected", true);   // 연결된 상태
            Ui.Click(form, "metroBtnRoute_Click");
            Assert.Equal(5, RouteLines().Length);
            Ui.Call(form, "lvRouteTable_ColumnClick", null, new ColumnClickEventArgs(0));
            Ui.Click(form, "metroBtnRoute_Click");
            Ui.Set(form, "bOvpnConnected", false);
            Assert.Equal(0, RouteLines().Length);
            Ui.Get<CheckBox>(form, "chkRouteAlways").Checked = true;
        });
        Assert.Equal("", cre.ReadValue("Credential", "RouteTableGroups"));
        Assert.Equal("True", cre.ReadValue("Credential", "RouteTableAutoUp"));
    }

    [Theory]
    [InlineData("True", "192.0.2.0 255.255.255.0,198.51.100.0 255.255.255.0,198.51.101.0 255.255.255.0")]
    [InlineData("False", "")]
    public void AlwaysBuildsTheStoredGroupsRoutesAtStart(string always, string routes)
    {
        Prepare("Kid's Net,Games,Nobody", always);
        Ui.Run(() =>
        {
            frmMain form = Ui.Start();
            Assert.Equal(always == "True", Ui.Get<CheckBox>(form, "chkRouteAlways").Checked);
            Ui.Get<RouteTable>(form, "IPRoute").RouteTableSetActive();   // SetConnect 가 연결 시 하는 일
            string gateway = " " + RouteTable.GetDefaultGateway();
            Assert.Equal(routes, string.Join(",", RouteLines().Select(r => r.Replace(gateway, ""))));
        });
    }
}
