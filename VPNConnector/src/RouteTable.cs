using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace VPNConnector
{
    /// <summary>
    /// 라우팅 테이블 (route.exe 로 적용)
    /// </summary>
    public class RouteTable
    {
        private List<string[]> routes = new List<string[]>();      // ip, mask, gateway
        private bool isActive = false;

        /// <summary>
        /// 동작 중인 어댑터의 기본 게이트웨이 (없으면 예외)
        /// </summary>
        public static IPAddress GetDefaultGateway()
        {
            return NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.OperationalStatus == OperationalStatus.Up)
                .SelectMany(n => n.GetIPProperties().GatewayAddresses)
                .Select(g => g.Address)
                .First(a => a.AddressFamily == AddressFamily.InterNetwork && !a.Equals(IPAddress.Any));
        }

        public void Add(string ip, string mask, string gateway)
        {
            routes.Add(new string[] { ip, mask, gateway });
        }

        public void RouteTableSetActive()
        {
            foreach (string[] r in routes)
            {
                Route("ADD " + r[0] + " MASK " + r[1] + " " + r[2]);
            }
            isActive = true;
        }

        public void RouteTableRemoveAll()
        {
            if (isActive)
            {
                foreach (string[] r in routes)
                {
                    Route("DELETE " + r[0] + " MASK " + r[1]);
                }
                isActive = false;
            }
        }

        private static void Route(string args)
        {
            using (Process p = Process.Start(new ProcessStartInfo("route.exe", args) { UseShellExecute = false, CreateNoWindow = true }))
            {
                p.WaitForExit();
            }
        }
    }
}
