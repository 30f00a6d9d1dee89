using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.NetworkInformation;
using Microsoft.Win32;

namespace DnsChanger
{
    /// <summary>
    /// 어댑터별 DNS 설정 (HKLM\...\Tcpip\Parameters\Interfaces\{어댑터 ID} 의 NameServer)
    /// </summary>
    public static class DnsHelper
    {
        internal const string InterfacesKey = @"SYSTEM\CurrentControlSet\Services\Tcpip\Parameters\Interfaces\";

        internal static IEnumerable<NetworkInterface> UpAdapters()
        {
            return NetworkInterface.GetAllNetworkInterfaces().Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback);
        }

        /// <summary>
        /// 고정 DNS 가 있으면 그 값, 없으면 어댑터가 받은 DNS
        /// </summary>
        public static IEnumerable<string> GetDnsServers()
        {
            foreach (NetworkInterface nic in UpAdapters())
            {
                string nameServer = "";
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(InterfacesKey + nic.Id))
                {
                    if (key != null) nameServer = (key.GetValue("NameServer") ?? "").ToString();
                }
                if (nameServer != "")
                {
                    foreach (string dns in nameServer.Split(',')) yield return dns.Trim();
                }
                else
                {
                    foreach (var dns in nic.GetIPProperties().DnsAddresses) yield return dns.ToString();
                }
            }
        }

        public static bool SetDnsServers(ReadOnlyCollection<string> dnsServers)
        {
            foreach (NetworkInterface nic in UpAdapters())
            {
                NICManager.WriteNameServer(nic, string.Join(",", dnsServers));
            }
            return true;
        }
    }

    public class NICManager
    {
        /// <summary>
        /// 설명(Description)이 nic 를 포함하는 어댑터의 DNS 설정 ("" 이면 해제)
        /// </summary>
        public void setDNS(string nic, string dns)
        {
            foreach (NetworkInterface adapter in DnsHelper.UpAdapters().Where(n => n.Description.Contains(nic)))
            {
                WriteNameServer(adapter, dns);
            }
        }

        internal static void WriteNameServer(NetworkInterface nic, string dns)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(DnsHelper.InterfacesKey + nic.Id))
            {
                key.SetValue("NameServer", dns);
            }
        }
    }
}
