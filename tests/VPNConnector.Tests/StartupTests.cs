using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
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

    [Fact]
    public void ServerReloadFailsAndKeepsServerJsonWhenTheApiAnswersInvalidJsonTwice()
    {
        Ui.ResetFolder();
        string saved = Path.Combine(Ui.Dir, "server.json");
        File.WriteAllText(saved, "{\"IKEv2\":[]}");
        IWebProxy proxy = WebRequest.DefaultWebProxy;
        using (HttpListener api = new HttpListener())
        {
            api.Prefixes.Add("http://*:18919/");
            api.Start();
            new Thread(() =>
            {
                byte[] busy = Encoding.UTF8.GetBytes("<html>busy</html>");
                try { while (true) { HttpListenerContext c = api.GetContext(); c.Response.OutputStream.Write(busy, 0, busy.Length); c.Response.Close(); } }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:18919/");
            try { Ui.Run(() => { using (frmMain form = new frmMain()) Assert.False((bool)Ui.Call(form, "jsonServerReload")); }); }
            finally { WebRequest.DefaultWebProxy = proxy; }
        }
        Assert.Equal("{\"IKEv2\":[]}", File.ReadAllText(saved));
    }
}
