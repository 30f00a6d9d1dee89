using System;
using System.Text;
using System.Runtime.InteropServices;
using DotRas;
using System.IO;
using System.Net;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;

namespace RasDriver
{
    public class Rider
    {
        private static RasVpnStrategy ConvertProto(string proto)
        {
            if (string.IsNullOrEmpty(proto))
                return RasVpnStrategy.Default;
            if (string.Equals(proto, "L2TP", StringComparison.OrdinalIgnoreCase))
                return RasVpnStrategy.L2tpOnly;
            if (string.Equals(proto, "SSTP", StringComparison.OrdinalIgnoreCase))
                return RasVpnStrategy.SstpOnly;
            if (string.Equals(proto, "IKEV2", StringComparison.OrdinalIgnoreCase))
                return RasVpnStrategy.IkeV2Only;
            if (string.Equals(proto, "PPTP", StringComparison.OrdinalIgnoreCase))
                return RasVpnStrategy.PptpOnly;
            return RasVpnStrategy.Default;
        }

        public static string EntryName = "";
        public static string HostName = "127.0.0.1";
        public static string PSK = "<PRE_SHARED_KEY>";
        public static RasHandle handle = null;



        public static RasException rex = null;
        public RasException RasEx = new RasException();

        static void SetVPNInterfaceOld(string strType)
        {
        }

        static void CleanUpRegistry()
        {
            RegistryKey SMkey = Registry.LocalMachine;
            RegistryKey NCkey = Registry.CurrentUser;

            string[] arrSMSubKeys = new string[]
            {
                @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\NetworkList\Profiles",
                @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\NetworkList\Signatures\Managed",
                @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\NetworkList\Signatures\Unmanaged"
            };

            
            foreach (string strSubKey in arrSMSubKeys)
            {
                SMkey = Registry.LocalMachine.OpenSubKey(strSubKey, true);
                if (SMkey != null)
                {
                    string[] arrChildKeys = SMkey.GetSubKeyNames();
                    foreach (string strChildKey in arrChildKeys)
                    {
                        RegistryKey subkey = SMkey.OpenSubKey(strChildKey);
                        if (subkey != null)
                        {
                            string description = (subkey.GetValue("Description") ?? "").ToString();
                            if (description.Contains(EntryName))
                            {
                                SMkey.DeleteSubKey(strChildKey);
                            }

                        }
                    }
                }
            }

            if (SMkey != null)
            {
                SMkey.Close();

            }



            string[] arrNCSubKeys = new string[]
            {
                @"Software\Microsoft\Windows\CurrentVersion\Internet Settings\Connections"
            };

            foreach (string strSubKey in arrNCSubKeys)
            {
                NCkey = Registry.CurrentUser.OpenSubKey(strSubKey, true);

                if (NCkey != null)
                {
                    string[] valuenames = NCkey.GetValueNames();
                    foreach (string value in valuenames)
                    {
                        if(NCkey.GetValue(value).ToString().Contains(EntryName))
                            NCkey.DeleteValue(value);
                    }
                   
                }

            }

            if(NCkey != null)
            {
                NCkey.Close();
            }

      }

        public static void InitRegistry()
        {
            string strPolicyParameters = @"SYSTEM\CurrentControlSet\Services\PolicyAgent";
            RegistryKey NCkey = Registry.LocalMachine;

            NCkey = Registry.LocalMachine.OpenSubKey(strPolicyParameters, true);
            int val = (int)NCkey.GetValue("AssumeUDPEncapsulationContextOnSendRule", -1);
            if (val != 2)
            {
                NCkey.SetValue("AssumeUDPEncapsulationContextOnSendRule", 2, RegistryValueKind.DWord);
            }
        }

        public static void SetVPNInterface(string strType)
        {
            

            HostName = HostName.Trim();
            CleanUpRegistry();

            RasPhoneBook pbk = new RasPhoneBook();
            pbk.Open(RasPhoneBook.GetPhoneBookPath(RasPhoneBookType.AllUsers));

            if (pbk.Entries.Contains(EntryName))
            {
                if (pbk.Entries[EntryName].VpnStrategy != ConvertProto(strType) || ConvertProto(strType) == RasVpnStrategy.IkeV2Only)
                {
                    try
                    {
                        pbk.Entries[EntryName].Remove();
                        CreateInterface(pbk, strType);
                    }
                    catch(RasException rex)
                    {
                        Disconnect();
                        pbk.Entries[EntryName].Remove();
                        throw rex;
                    }
                }

            }
            else
            {
                CreateInterface(pbk, strType);
            }


            pbk.Dispose();

    }
    public static void RemoveInterface()
        {
            RasPhoneBook pbk = new RasPhoneBook();
            pbk.Open(RasPhoneBook.GetPhoneBookPath(RasPhoneBookType.AllUsers));

            pbk.Entries[EntryName].Remove();
            CleanUpRegistry();
            pbk.Dispose();
        }

        private static void CreateInterface(RasPhoneBook pbk, string strType)
        {
            RasEntry entry = RasEntry.CreateVpnEntry(EntryName, HostName, ConvertProto(strType), RasDevice.GetDevices().Where(d => d.DeviceType == RasDeviceType.Vpn && d.Name.ToUpper().Contains("(" + strType + ")")).FirstOrDefault());

            entry.Options.UsePreSharedKey = true;
            entry.Options.ReconnectIfDropped = true;
            entry.Options.RemoteDefaultGateway = true;
            entry.Options.IPv6RemoteDefaultGateway = true;

            if (entry.VpnStrategy == RasVpnStrategy.IkeV2Only)
            {
                entry.Options.RequireEap = true;
            }
            else if (entry.VpnStrategy == RasVpnStrategy.PptpOnly)
            {
                entry.Options.RequireChap = true;
                entry.Options.RequireMSChap2 = true;
            }
            else if (entry.VpnStrategy == RasVpnStrategy.SstpOnly)
            {
                entry.Options.RequireMSChap2 = true;
            }
            else if (entry.VpnStrategy == RasVpnStrategy.L2tpOnly)
            {
                entry.Options.UsePreSharedKey = true;
                entry.Options.RequireChap = true;
                entry.Options.RequireMSChap2 = true;
            }

            pbk.Entries.Add(entry);
            entry.UpdateCredentials(RasPreSharedKey.Client, PSK);
        }

        public static void Connect(string Username, string Password)
        {
            RasDialer dial = new RasDialer();
            dial.EntryName = EntryName;
            dial.PhoneBookPath = RasPhoneBook.GetPhoneBookPath(RasPhoneBookType.AllUsers);
            dial.PhoneNumber = HostName;
            dial.AllowUseStoredCredentials = false; 
            dial.AutoUpdateCredentials = RasUpdateCredential.None;
            
            try
            {
                
                    Username = Username.Trim();
                    Password = Password.Trim();
                
                dial.Credentials = new System.Net.NetworkCredential(Username,Password);
                
                dial.Dial();
            }
            catch(RasException ex)
            {
                rex = ex;
                throw ex;
            }
        }

        public static void Disconnect()
        {
            RasDialer dial = new RasDialer();
            dial.PhoneBookPath = RasPhoneBook.GetPhoneBookPath(RasPhoneBookType.AllUsers);
            
            if(dial.IsBusy)
            {
                dial.DialAsyncCancel();
                return;
            }

            try
            {
                foreach (RasConnection con in RasConnection.GetActiveConnections())
                {
                    if (con.EntryName == EntryName)
                    {
                        con.HangUp();
                        RemoveInterface();
                        return;
                    }

                }

               
            
            }
            catch(RasException ex)
            {
                throw ex;
            }
            
        }

        public static bool isConnected()
        {
            bool state = false;
            foreach(RasConnection con in RasConnection.GetActiveConnections())
            {
                if(con.EntryName == EntryName)
                {
                    state = true;
                    break;
                }
            }
            return state;
        }
        


        public static string ByteToString(Int64 byteCount)
        {
            string[] suf = { "B", "KB", "MB", "GB", "TB", "PB", "EB" }; //Longs run out around EB
            if (byteCount == 0)
                return "0" + suf[0];
            long bytes = Math.Abs(byteCount);
            int place = Convert.ToInt32(Math.Floor(Math.Log(bytes, 1024)));
            double num = Math.Round(bytes / Math.Pow(1024, place), 3);
            return (Math.Sign(byteCount) * num).ToString() + suf[place];
        }

        public static TimeSpan ConnTime()
        {
            TimeSpan duration = new TimeSpan(0, 0, 0, 0, 0);
            foreach(RasConnection con in RasConnection.GetActiveConnections())
                {
                if (con.EntryName == EntryName)
                {
                    duration = con.GetLinkStatistics().ConnectionDuration;
                }
            }
            return duration;
        }

        public static long TrafficRx()
        {
            long rx = 0;
            foreach (RasConnection con in RasConnection.GetActiveConnections())
            {
                if (con.EntryName == EntryName)
                {
                    rx = con.GetLinkStatistics().BytesReceived;
                }
            }
            return rx;
        }

        public static long TrafficTx()
        {
            long tx = 0;
            foreach (RasConnection con in RasConnection.GetActiveConnections())
            {
                if (con.EntryName == EntryName)
                {
                    tx = con.GetLinkStatistics().BytesTransmitted;
                }
            }
            return tx;
        }

        public static RasLinkStatistics GetLinkStatistics()
        {
            
            RasLinkStatistics rst = null;
            
            foreach (RasConnection con in RasConnection.GetActiveConnections())
            {
               
                if (con.EntryName == EntryName)
                {
                    rst = con.GetLinkStatistics();
                    break;
                }
            }
            return rst;
        }

        public static RasConnectionStatus GetConnectionStatus()
        {

            RasConnectionStatus rst = null;

            foreach (RasConnection con in RasConnection.GetActiveConnections())
            {
                
                if (con.EntryName == EntryName)
                {
                    rst = con.GetConnectionStatus();
                    break;
                }
            }
            return rst;
        }

        public static RasConnection aConnection()
        {
            RasConnection aCon = null;
            RasConnection.GetActiveConnections().ToList().ForEach(delegate(RasConnection c)
            {                 
                if(c.EntryName == EntryName)
                {
                   aCon = c; 
                }
            });
            return aCon;
        }

        public static void UpdateServerList(string ConfigUrl)
        {
            WebClient client = new WebClient();

            string AppRunFolder = Environment.CurrentDirectory;
            string path = AppRunFolder + "\\server.ini";


            INIFile ini = new INIFile(path);
            double verIni;

            if (File.Exists(path))
            {
                verIni = Convert.ToDouble(ini.ReadValue("Settings", "Version"));

            }
            else
            {
                verIni = 0.0;
            }

            try
            {
                string configtxt = client.DownloadString(ConfigUrl);


                string[] lines = configtxt.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < lines.Length; i++)
                {
                    lines[i].Trim();
                    if (lines[i].IndexOf("Version") > -1)
                    {
                        if (verIni >= Convert.ToDouble(lines[i].Substring(lines[i].IndexOf("=") + 1)))
                        {
                            break;
                        }
                        else
                        {
                            File.WriteAllText(AppRunFolder + "\\server.ini", configtxt);
                            break;
                        }
                    }

                }


            }
            catch (Exception e)
            {

                throw e;
            }
        }

        public static void LoadConfiguration()
        {
            PSK = "test";
        }

    }

    public class Ovpn
    {
        public static string Server = "";

        public Ovpn()
        {

        }
    }

    public class INIFile
    {

        [System.Runtime.InteropServices.DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath); 
        [System.Runtime.InteropServices.DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);
        [System.Runtime.InteropServices.DllImport("kernel32")]
        private static extern int GetPrivateProfileSection(string section, byte[] buffer, int size, string filepath);
        [System.Runtime.InteropServices.DllImport("kernel32")]
        private static extern UInt32 GetPrivateProfileSectionNames(IntPtr pszReturnBuffer, UInt32 nSize, string lpFileName); 

        public string path { get; private set; }

        public INIFile(string INIPath)
        {
            path = INIPath;
        }

        public void WriteValue(string Section, string Key, string Value)
        {
            WritePrivateProfileString(Section, Key, Value, path);

        }

        public string ReadValue(string Section, string Key)
        {
            StringBuilder SB = new StringBuilder(255);
            GetPrivateProfileString(Section, Key, "-1", SB, 255, path);
			return SB.ToString();

        }


        public List<string> GetKeysOnly(string Section)       
        {       
            byte[] buff = new byte[2048];
            GetPrivateProfileSection(Section, buff, 2048, path);
            string[] bSection = Encoding.UTF8.GetString(buff).Trim('\0').Split('\0');
            List<string> keys = new List<string>();
            foreach (string Key in bSection)
            {
                if (Key.IndexOf("=") >= 0)
                    keys.Add(Key.Substring(0, Key.IndexOf("=")));
            }
            return keys;
        }

        public Dictionary<string, string> GetKeysValues(string Section)
        {
            byte[] buff = new byte[4096];
            GetPrivateProfileSection(Section, buff, 4096, path);
            string[] bSection = Encoding.UTF8.GetString(buff).Trim('\0').Split('\0');
            Dictionary<string, string> keys = new Dictionary<string, string>();
            foreach (string Key in bSection)
            {
                if (Key.Trim() != "" & Key.IndexOf("=") >= 0)
                    keys.Add(Key.Substring(0, Key.IndexOf("=")), Key.Substring(Key.IndexOf("=") + 1)); 
                    
            }
            return keys;

        }

        public List<string> GetListValues(string Section)
        {
            byte[] buff = new byte[4096];
            GetPrivateProfileSection(Section, buff, 4096, path);
            string[] bSection = Encoding.UTF8.GetString(buff).Trim('\0').Split('\0');
            List<string> keys = new List<string>();
            foreach (string Key in bSection)
            {
                if (Key.Trim() != "" & Key.IndexOf("=") >= 0)
                    keys.Add(Key);

            }
            return keys;

        }


        public  string[] SectionNames()
        {
            path = Path.GetFullPath(path);

            uint MAX_BUFFER = 32767;    // 32KB

            IntPtr pReturnedString = Marshal.AllocCoTaskMem((int)MAX_BUFFER);

            uint bytesReturned = GetPrivateProfileSectionNames(pReturnedString, MAX_BUFFER, path);
            if (bytesReturned == 0)
            {
                Marshal.FreeCoTaskMem(pReturnedString);
                return null;
            }

            string local = Marshal.PtrToStringAnsi(pReturnedString, (int)bytesReturned);

            Marshal.FreeCoTaskMem(pReturnedString);
            //use of Substring below removes terminating null for split
            return local.Substring(0, local.Length - 1).Split('\0');
        }
    }

}
