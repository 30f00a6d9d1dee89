using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using DnsChanger;
using VPNConnector;
using Xunit;

public class DnsTests
{
    private static IEnumerable<NetworkInterface> Up()
    {
        return NetworkInterface.GetAllNetworkInterfaces().Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback);
    }

    private static string[] AdaptersOwnDns()
    {
        return Up().SelectMany(n => n.GetIPProperties().DnsAddresses.Select(a => a.ToString())).ToArray();
    }

    [Fact]
    public void DnsTabShowsTheCurrentTwoAndChangeSetsThePresetServers()
    {
        Ui.ResetFolder();
        new NICManager().setDNS("", "");
        Ui.Run(() =>
        {
            frmMain form = Ui.Start();
            Label current = Ui.Get<Label>(form, "lbDNSCurrentSet");
            Assert.Equal(string.Concat(AdaptersOwnDns().Take(2).Select(d => d + "  ")), current.Text);
            Assert.Equal("168.126.63.1,   164.124.101.2", Ui.Get<Label>(form, "lbDNSNewSet").Text);
            Ui.Click(form, "btnDNSChange_Click");
            Assert.Equal("168.126.63.1  164.124.101.2  ", current.Text);
        });
        Assert.Equal(new[] { "DNS 설정을 변경했습니다." }, Ui.Messages);
    }

    [Fact]
    public void SetDnsByAdapterDescriptionIsReadBackAndEmptyGivesTheAdaptersOwn()
    {
        Ui.ResetFolder();
        NICManager nm = new NICManager();
        nm.setDNS("", "");
        nm.setDNS("TAP-Windows Adapter", "9.9.9.9");
        Assert.Equal(AdaptersOwnDns(), DnsHelper.GetDnsServers());
        nm.setDNS(Up().First().Description, "1.1.1.1, 9.9.9.9");
        Assert.Equal(new[] { "1.1.1.1", "9.9.9.9" }, DnsHelper.GetDnsServers().Take(2));
        nm.setDNS("", "");
        Assert.Equal(AdaptersOwnDns(), DnsHelper.GetDnsServers());
    }
}
