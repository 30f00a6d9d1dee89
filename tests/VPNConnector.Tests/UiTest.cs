using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using VPNConnector;

/// <summary>
/// Runs test code on one UI thread and drives frmMain as Main creates it: its private handlers and
/// fields are reached by name, message boxes are answered and their texts recorded.
/// </summary>
public static class Ui
{
    private static readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
    public static readonly string Dir = Path.GetDirectoryName(typeof(frmMain).Assembly.Location);
    public static readonly List<string> Messages = new List<string>();
    public static DialogResult Answer = DialogResult.No;

    static Ui()
    {
        Thread t = new Thread(() => { foreach (Action a in queue.GetConsumingEnumerable()) a(); });
        t.SetApartmentState(ApartmentState.STA);
        t.IsBackground = true;
        t.Start();
    }

    /// <summary>Runs the body on the UI thread, rethrowing what it throws.</summary>
    public static void Run(Action body)
    {
        Exception error = null;
        using (ManualResetEvent done = new ManualResetEvent(false))
        {
            queue.Add(() =>
            {
                System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer { Interval = 100 };
                answer.Tick += (s, e) => CloseMessageBoxes();
                answer.Start();
                try { body(); } catch (Exception ex) { error = ex; }
                finally { answer.Dispose(); foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Dispose(); done.Set(); }
            });
            done.WaitOne();
        }
        if (error != null) throw new Exception("UI test failed", error);
    }

    private static void CloseMessageBoxes()
    {
        foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
        {
            FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            Messages.Add(text == null ? f.Text : (string)text.GetValue(f));
            f.DialogResult = Answer;
        }
    }

    /// <summary>Fresh program folder state: cre.ini as shipped, nothing downloaded, no log.</summary>
    public static void ResetFolder()
    {
        foreach (string f in new[] { "cre.ini", "server.json", "config.json", "ovpn.enc", "rtable.res", "app.log", "uservice.files", "routes.txt" })
            File.Delete(Path.Combine(Dir, f));
        if (Directory.Exists(Path.Combine(Dir, ".update"))) Directory.Delete(Path.Combine(Dir, ".update"), true);
        File.WriteAllText(Path.Combine(Dir, "cre.ini"), "[Credential]\r\nUserID=\r\nPasswd=\r\n");
        Messages.Clear();
        Answer = DialogResult.No;
    }

    /// <summary>Pumps messages until the condition holds; false after the timeout.</summary>
    public static bool WaitUntil(Func<bool> condition, int seconds = 20)
    {
        DateTime end = DateTime.Now.AddSeconds(seconds);
        while (!condition())
        {
            if (DateTime.Now > end) return false;
            Application.DoEvents();
            Thread.Sleep(20);
        }
        return true;
    }

    /// <summary>Creates frmMain as Main does and shows it; waits until start-up is ready.</summary>
    public static frmMain Start(bool waitReady = true)
    {
        frmMain form = new frmMain();
        form.Show();
        if (waitReady && !WaitUntil(() => Get<Button>(form, "DialButton").Enabled))
            throw new TimeoutException("not ready: " + Get<Label>(form, "lbStatusSmartConnect").Text);
        return form;
    }

    public static T Get<T>(object o, string name)
    {
        return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).GetValue(o);
    }

    public static void Set(object o, string name, object value)
    {
        o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).SetValue(o, value);
    }

    public static object Call(object o, string name, params object[] args)
    {
        return o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static).Invoke(o, args);
    }

    /// <summary>Calls an event handler (sender, EventArgs.Empty).</summary>
    public static void Click(object o, string handler)
    {
        Call(o, handler, null, EventArgs.Empty);
    }
}
