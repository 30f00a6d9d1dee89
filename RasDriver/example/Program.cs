using System;
using System.IO;
using System.Threading;
using DotRas;
using RasDriver;

namespace RasDriverExample
{
    // RasDriver 사용 예제: VPN 접속 정보를 만들고 접속, 상태 출력, 접속 해제
    // 그리고 server.ini 를 받아 섹션과 키를 출력 (라이브러리가 돌려준 값만 출력)
    class Program
    {
        static void Main(string[] args)
        {
            string url = args.Length > 0 ? args[0] : "http://update1.vpnservice.example/user/demo/server.ini";

            #region 접속 / 상태 / 해제
            Rider.EntryName = "RasDriverExample";
            Rider.HostName = "127.0.0.2";
            Rider.LoadConfiguration();
            Console.WriteLine("LoadConfiguration -> PSK: " + Rider.PSK);
            Rider.SetVPNInterface("IKEv2");
            Rider.Connect("tester", "example");
            Console.WriteLine("Connect -> isConnected: " + Rider.isConnected());
            Thread.Sleep(1500);
            Console.WriteLine("ConnTime: " + Rider.ConnTime());
            Console.WriteLine("TrafficRx: " + Rider.TrafficRx() + " (" + Rider.ByteToString(Rider.TrafficRx()) + ")");
            Console.WriteLine("TrafficTx: " + Rider.TrafficTx() + " (" + Rider.ByteToString(Rider.TrafficTx()) + ")");
            Console.WriteLine("GetConnectionStatus: " + Rider.GetConnectionStatus());
            RasConnection con = Rider.aConnection();
            Console.WriteLine("aConnection: " + (con == null ? "null" : con.EntryName));
            Rider.Disconnect();
            Console.WriteLine("Disconnect -> isConnected: " + Rider.isConnected() + ", aConnection: " + (Rider.aConnection() == null ? "null" : "still there"));

            // 접속하지 않은 접속 정보는 RemoveInterface 로 지운다
            Rider.HostName = "kr3.vpnservice.invalid";
            Rider.SetVPNInterface("SSTP");
            try { Rider.Connect("tester", "example"); }
            catch (RasException ex) { Console.WriteLine("Connect " + Rider.HostName + " -> RasException " + ex.ErrorCode + ": " + ex.Message); }
            Rider.RemoveInterface();
            try { Rider.Connect("tester", "example"); }
            catch (RasException ex) { Console.WriteLine("Connect after RemoveInterface -> RasException " + ex.ErrorCode + ": " + ex.Message); }
            #endregion

            #region server.ini 받기
            // UpdateServerList 는 받은 Version 이 더 높을 때만 server.ini 를 덮어 쓴다: 새로 받도록 지우고 시작
            string path = Path.Combine(Environment.CurrentDirectory, "server.ini");
            File.Delete(path);
            Rider.UpdateServerList(url);
            Console.WriteLine("UpdateServerList " + url + " -> " + path + " (" + new FileInfo(path).Length + " bytes)");
            INIFile ini = new INIFile(path);
            string[] sections = ini.SectionNames();
            Console.WriteLine("SectionNames: " + string.Join(", ", sections));
            foreach (string section in sections)
            {
                Console.WriteLine("[" + section + "] GetKeysOnly: " + string.Join(", ", ini.GetKeysOnly(section)));
                Console.WriteLine("[" + section + "] GetListValues: " + string.Join(", ", ini.GetListValues(section)));
            }
            #endregion
        }
    }
}
