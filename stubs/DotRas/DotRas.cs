// Stand-in for the DotRas library, i.e. for Windows Remote Access Service (RAS) and the VPN
// server it dials. Only the members RasDriver.cs and frmMain*.cs use are here.
// Phonebook entries live in memory per phonebook path. Dial fails with RasException 623 when the
// entry is missing and 868 when the host name does not resolve; otherwise it records an active
// connection whose duration runs from the dial. No traffic passes, so byte counts stay 0.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;

namespace DotRas
{
    public enum RasPhoneBookType { AllUsers }
    public enum RasVpnStrategy { Default, PptpOnly, L2tpOnly, SstpOnly, IkeV2Only }
    public enum RasDeviceType { Vpn }
    public enum RasPreSharedKey { Client }
    public enum RasUpdateCredential { None }

    public class RasException : Exception
    {
        public int ErrorCode { get; private set; }

        public RasException() { }

        public RasException(int errorCode, string message) : base(message) { ErrorCode = errorCode; }
    }

    internal static class RasState
    {
        internal static readonly object Lock = new object();
        internal static readonly Dictionary<string, Dictionary<string, RasEntry>> Books =
            new Dictionary<string, Dictionary<string, RasEntry>>(StringComparer.OrdinalIgnoreCase);
        internal static readonly List<RasConnection> Active = new List<RasConnection>();

        internal static Dictionary<string, RasEntry> Book(string path)
        {
            Dictionary<string, RasEntry> book;
            if (!Books.TryGetValue(path ?? "", out book))
                Books[path ?? ""] = book = new Dictionary<string, RasEntry>(StringComparer.OrdinalIgnoreCase);
            return book;
        }
    }

    public class RasPhoneBook : IDisposable
    {
        public RasEntryCollection Entries { get; private set; }

        public void Open(string phoneBookPath) { Entries = new RasEntryCollection(phoneBookPath); }

        public static string GetPhoneBookPath(RasPhoneBookType phoneBookType)
        {
            return @"C:\ProgramData\Microsoft\Network\Connections\Pbk\rasphone.pbk";
        }

        public void Dispose() { }
    }

    public class RasEntryCollection
    {
        private readonly string path;

        internal RasEntryCollection(string path) { this.path = path; }

        public bool Contains(string name)
        {
            lock (RasState.Lock) return RasState.Book(path).ContainsKey(name);
        }

        public RasEntry this[string name]
        {
            get { lock (RasState.Lock) { RasEntry e; return RasState.Book(path).TryGetValue(name, out e) ? e : null; } }
        }

        public void Add(RasEntry entry)
        {
            lock (RasState.Lock) { RasState.Book(path)[entry.Name] = entry; entry.Owner = path; }
        }
    }

    public class RasEntryOptions
    {
        public bool UsePreSharedKey { get; set; }
        public bool ReconnectIfDropped { get; set; }
        public bool RemoteDefaultGateway { get; set; }
        public bool IPv6RemoteDefaultGateway { get; set; }
        public bool RequireEap { get; set; }
        public bool RequireChap { get; set; }
        public bool RequireMSChap2 { get; set; }
    }

    public class RasEntry
    {
        internal string Owner;
        internal string PreSharedKey;

        public string Name { get; set; }
        public string PhoneNumber { get; set; }
        public RasVpnStrategy VpnStrategy { get; set; }
        public RasEntryOptions Options { get; private set; }

        private RasEntry(string name) { Name = name; Options = new RasEntryOptions(); }

        public static RasEntry CreateVpnEntry(string name, string phoneNumber, RasVpnStrategy vpnStrategy, RasDevice device)
        {
            return new RasEntry(name) { PhoneNumber = phoneNumber, VpnStrategy = vpnStrategy };
        }

        public bool UpdateCredentials(RasPreSharedKey key, string value) { PreSharedKey = value; return true; }

        public bool Remove()
        {
            lock (RasState.Lock)
            {
                if (Owner == null) return false;
                bool removed = RasState.Book(Owner).Remove(Name);
                Owner = null;
                return removed;
            }
        }
    }

    public class RasDevice
    {
        public string Name { get; private set; }
        public RasDeviceType DeviceType { get; private set; }

        public static ReadOnlyCollection<RasDevice> GetDevices()
        {
            return new[] { "IKEv2", "SSTP", "L2TP", "PPTP" }
                .Select(p => new RasDevice { Name = "WAN Miniport (" + p + ")", DeviceType = RasDeviceType.Vpn })
                .ToList().AsReadOnly();
        }
    }

    public class RasHandle { }

    public class RasDialer
    {
        public string EntryName { get; set; }
        public string PhoneBookPath { get; set; }
        public string PhoneNumber { get; set; }
        public bool AllowUseStoredCredentials { get; set; }
        public RasUpdateCredential AutoUpdateCredentials { get; set; }
        public NetworkCredential Credentials { get; set; }
        public bool IsBusy { get { return false; } }

        public RasHandle Dial()
        {
            RasEntry entry;
            lock (RasState.Lock) RasState.Book(PhoneBookPath).TryGetValue(EntryName ?? "", out entry);
            if (entry == null)
                throw new RasException(623, "Error 623: the phone book entry for this connection was not found.");

            string host = string.IsNullOrEmpty(PhoneNumber) ? entry.PhoneNumber : PhoneNumber;
            try
            {
                if (string.IsNullOrWhiteSpace(host) || Dns.GetHostAddresses(host.Trim()).Length == 0)
                    throw new ArgumentException(host);
            }
            catch (Exception)
            {
                throw new RasException(868, "Error 868: the remote server name did not resolve.");
            }

            var con = new RasConnection(entry.Name, new RasHandle());
            lock (RasState.Lock)
            {
                RasState.Active.RemoveAll(c => string.Equals(c.EntryName, con.EntryName, StringComparison.OrdinalIgnoreCase));
                RasState.Active.Add(con);
            }
            return con.Handle;
        }

        public void DialAsyncCancel() { }
    }

    public class RasConnectionStatus { }

    public class RasLinkStatistics
    {
        public TimeSpan ConnectionDuration { get; internal set; }
        public long BytesReceived { get; internal set; }
        public long BytesTransmitted { get; internal set; }
    }

    public class RasConnection
    {
        private readonly DateTime started = DateTime.UtcNow;

        public string EntryName { get; private set; }
        public RasHandle Handle { get; private set; }

        internal RasConnection(string entryName, RasHandle handle) { EntryName = entryName; Handle = handle; }

        public static ReadOnlyCollection<RasConnection> GetActiveConnections()
        {
            lock (RasState.Lock) return RasState.Active.ToList().AsReadOnly();
        }

        public void HangUp()
        {
            lock (RasState.Lock) RasState.Active.Remove(this);
        }

        public RasConnectionStatus GetConnectionStatus() { return new RasConnectionStatus(); }

        public RasLinkStatistics GetLinkStatistics()
        {
            return new RasLinkStatistics { ConnectionDuration = DateTime.UtcNow - started };
        }
    }
}
