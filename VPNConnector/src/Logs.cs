using System;
using System.IO;

namespace VPNConnector
{
    /// <summary>
    /// 프로그램 로그 (app.log)
    /// </summary>
    public class Logs
    {
        private static readonly object locker = new object();

        public void App(string msg)
        {
            lock (locker)
            {
                File.AppendAllText(Path.Combine(Environment.CurrentDirectory, "app.log"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + msg + Environment.NewLine);
            }
        }
    }
}
