using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Windows.Forms;
using RasDriver;
using VPNConnector;
using Xunit;

public class ServerListTests
{
    [Fact]
    public void PrevNextWalkTheListRowPicksHeaderSortsAndReSortPingsEveryHost()
    {
        Ui.ResetFolder();
        Ui.Run(() =>
        {
            frmMain form = Ui.Start();
            Button prev = Ui.Get<Button>(form, "btnPrevServer"), next = Ui.Get<Button>(form, "btnNextServer");
            Label server = Ui.Get<Label>(form, "lbServerHost");
            Assert.False(prev.Enabled);
            Ui.Click(form, "btnNextServer_Click");
            Assert.Equal("KR Seoul 2 (IKEv2)", server.Text);
            Assert.True(prev.Enabled);
            for (int i = 0; i < 5; i++) Ui.Click(form, "btnNextServer_Click");
            Assert.Equal("KR Daejeon 4 (SSTP)", server.Text);
            Assert.False(next.Enabled);

            Ui.Click(form, "btnTServerList_Click");
            ListView lv = Ui.Get<ListView>(form, "lvServer");
            Assert.Equal(7, lv.Items.Count);
            lv.Items[2].Selected = true;
            Ui.Click(form, "lvServer_DoubleClick");
            Assert.Equal("KR Busan 3 (IKEv2)", server.Text);
            Assert.Same(Ui.Get<TabPage>(form, "tabMain"), Ui.Get<TabControl>(form, "tabControl").SelectedTab);

            Ui.Call(form, "lvServer_ColumnClick", null, new ColumnClickEventArgs(0));
            Assert.Equal("KR Busan 3", lv.Items[0].Text);
            Ui.Call(form, "lvServer_ColumnClick", null, new ColumnClickEventArgs(0));
            Assert.Equal("KR Seoul OVPN 6", lv.Items[0].Text);

            Button resort = Ui.Get<Button>(form, "metroBtnReSortServer");
            Ui.Click(form, "btnPing_Click");
            Assert.False(resort.Enabled);
            Assert.True(Ui.WaitUntil(() => resort.Enabled));
            foreach (ListViewItem row in lv.Items)
                Assert.Matches(row.Text == "KR Busan 3" ? "^응답지연$" : @"^\d+ ms \[매우좋음\]$", row.SubItems[2].Text);
        });
    }

    [Theory]
    [InlineData("Auto", "KR Seoul 1/IKEv2,KR Seoul 2/IKEv2,KR Busan 3/IKEv2,KR Seoul OVPN 5/OVPN,KR Seoul OVPN 6/OVPN,KR Seoul 2/SSTP,KR Daejeon 4/SSTP")]
    [InlineData("IKEv2", "KR Seoul 1/IKEv2,KR Seoul 2/IKEv2,KR Busan 3/IKEv2,KR Seoul 2/SSTP,KR Daejeon 4/SSTP,KR Seoul OVPN 5/OVPN,KR Seoul OVPN 6/OVPN")]
    [InlineData("SSTP", "KR Seoul 2/SSTP,KR Daejeon 4/SSTP,KR Seoul 1/IKEv2,KR Seoul 2/IKEv2,KR Busan 3/IKEv2,KR Seoul OVPN 5/OVPN,KR Seoul OVPN 6/OVPN")]
    [InlineData("OVPN", "KR Seoul OVPN 5/OVPN,KR Seoul OVPN 6/OVPN,KR Seoul 1/IKEv2,KR Seoul 2/IKEv2,KR Seoul 2/SSTP,KR Busan 3/IKEv2,KR Daejeon 4/SSTP")]
    public void MethodOrdersTheServerList(string method, string rows)
    {
        Ui.ResetFolder();
        new INIFile(Path.Combine(Ui.Dir, "cre.ini")).WriteValue("Credential", "Method", method);
        Ui.Run(() => Assert.Equal(rows, string.Join(",", Ui.Get<ListView>(Ui.Start(), "lvServer").Items.Cast<ListViewItem>().Select(i => i.Text + "/" + i.SubItems[3].Text))));
    }

    [Theory]
    [InlineData(60, "60 ms [매우좋음]")]
    [InlineData(61, "61 ms [좋음]")]
    [InlineData(120, "120 ms [좋음]")]
    [InlineData(121, "121 ms [보통]")]
    [InlineData(150, "150 ms [보통]")]
    [InlineData(151, "151 ms [나쁨]")]
    [InlineData(200, "200 ms [나쁨]")]
    [InlineData(201, "201 ms [매우나쁨]")]
    public void PingReplyShowsItsTimeAndBandOnTheRowsOfThatAddress(long ms, string text)
    {
        Ui.ResetFolder();
        Ui.Run(() =>
        {
            using (frmMain form = new frmMain())
            {
                Ui.Call(form, "InitTextLabel");
                ListView lv = Ui.Get<ListView>(form, "lvServer");
                lv.Items.Add(new ListViewItem(new[] { "A", "a", "-", "IKEv2", "127.0.0.2" }));
                lv.Items.Add(new ListViewItem(new[] { "B", "b", "-", "IKEv2", "127.0.0.3" }));
                // Mono 의 PingReply / PingCompletedEventArgs 는 internal 생성자뿐
                BindingFlags inner = BindingFlags.NonPublic | BindingFlags.Instance;
                object reply = Activator.CreateInstance(typeof(PingReply), inner, null, new object[] { IPAddress.Parse("127.0.0.2"), new byte[0], null, ms, IPStatus.Success }, null);
                form.PingHostAsyncCompleted(null, PingCompleted(null, reply));
                Assert.Equal(text, lv.Items[0].SubItems[2].Text);
                Assert.Equal("-", lv.Items[1].SubItems[2].Text);
            }
        });
    }

    /// <summary>A completed async ping as Mono raises it (its constructor is internal).</summary>
    static PingCompletedEventArgs PingCompleted(Exception error, object reply)
    {
        return (PingCompletedEventArgs)Activator.CreateInstance(typeof(PingCompletedEventArgs), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { error, false, null, reply }, null);
    }

    [Fact]
    public void FailedPingCountsAsLastReplyAndMarksTheRowsDelayed()
    {
        Ui.ResetFolder();
        Ui.Run(() =>
        {
            using (frmMain form = new frmMain())
            {
                ListView lv = Ui.Get<ListView>(form, "lvServer");
                lv.Items.Add(new ListViewItem(new[] { "A", "a", "-", "IKEv2", "127.0.0.2" }));
                Ui.Set(form, "iCntPingTest", 1);
                form.PingHostAsyncCompleted(null, PingCompleted(new PingException("failed"), null));
                Assert.Equal("응답지연", lv.Items[0].SubItems[2].Text);
                Assert.True(Ui.Get<Button>(form, "metroBtnReSortServer").Enabled);
            }
        });
    }

    [Fact]
    public void ResponseColumnSortsByMillisecondsWithNoReplyLastAndClickAgainReverses()
    {
        Ui.ResetFolder();
        Ui.Run(() =>
        {
            using (frmMain form = new frmMain())
            {
                ListView lv = Ui.Get<ListView>(form, "lvServer");
                _ = lv.Handle;   // Mono 는 핸들이 있어야 정렬함
                foreach (string t in new[] { "응답지연", "100 ms", "-", "9 ms", "20 ms" })
                    lv.Items.Add(new ListViewItem(new[] { t, "", t, "", "" }));
                Func<string> order = () => string.Join(",", lv.Items.Cast<ListViewItem>().Select(i => i.Text));
                Ui.Call(form, "lvServer_ColumnClick", null, new ColumnClickEventArgs(2));
                Assert.StartsWith("9 ms,20 ms,100 ms,", order());
                Ui.Call(form, "lvServer_ColumnClick", null, new ColumnClickEventArgs(2));
                Assert.EndsWith(",100 ms,20 ms,9 ms", order());
            }
        });
    }
}
