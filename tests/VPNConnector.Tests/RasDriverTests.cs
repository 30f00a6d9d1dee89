using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using DotRas;
using RasDriver;
using Xunit;

public class RasDriverTests
{
    [Fact]
    public void IniFileWritesReadsAndListsSectionsThroughKernel32()
    {
        string path = Path.Combine(Path.GetTempPath(), "h8-" + Guid.NewGuid().ToString("N") + ".ini");
        try
        {
            INIFile ini = new INIFile(path);
            ini.WriteValue("Settings", "Version", "1.2");
            ini.WriteValue("Messages", "Ready", "접속 준비가 완료되었습니다");
            ini.WriteValue("Messages", "Fail", "a=b");
            Assert.Equal("1.2", ini.ReadValue("Settings", "Version"));
            Assert.Equal("-1", ini.ReadValue("Settings", "Missing"));
            Assert.Equal("-1", ini.ReadValue("Missing", "Version"));
            Assert.Equal(new Dictionary<string, string> { { "Ready", "접속 준비가 완료되었습니다" }, { "Fail", "a=b" } }, ini.GetKeysValues("Messages"));
            Assert.Equal(new[] { "Settings", "Messages" }, ini.SectionNames());
        }
        finally { File.Delete(path); }
    }

    [Fact]
    public void RiderConnectsReportsAndDisconnects()
    {
        UseEntry("h8-RasDriverTests", "127.0.0.2", () =>
        {
            Rider.SetVPNInterface("IKEv2");
            Rider.Connect("tester", "pw");
            Assert.True(Rider.isConnected());
            Thread.Sleep(50);
            Assert.True(Rider.GetLinkStatistics().ConnectionDuration > TimeSpan.Zero);
            Rider.Disconnect();
            Assert.False(Rider.isConnected());
            Assert.Null(Rider.GetLinkStatistics());
            // Disconnect removes the entry too: dialling it again finds nothing
            Assert.Equal(623, Assert.Throws<RasException>(() => Rider.Connect("tester", "pw")).ErrorCode);
        });
    }

    [Fact]
    public void RiderConnectToUnresolvableHostThrows868()
    {
        UseEntry("h8-RasDriverTests", "kr3.vpnservice.invalid", () =>
        {
            Rider.SetVPNInterface("SSTP");
            RasException ex = Assert.Throws<RasException>(() => Rider.Connect("tester", "pw"));
            Assert.Equal(868, ex.ErrorCode);
            Assert.False(Rider.isConnected());
            Rider.RemoveInterface();
        });
    }

    // Rider keeps the entry in static fields: use an own entry and restore the previous one
    private static void UseEntry(string entry, string host, Action body)
    {
        string oldEntry = Rider.EntryName, oldHost = Rider.HostName;
        Rider.EntryName = entry;
        Rider.HostName = host;
        try { body(); }
        finally
        {
            if (Rider.isConnected()) Rider.Disconnect();
            Rider.EntryName = oldEntry;
            Rider.HostName = oldHost;
        }
    }
}
