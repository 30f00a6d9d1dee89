// Stand-in for the VPN service's updater program (UpdateService.exe), which is not part of this project.
// "update": fetch the list at cre.ini [Settings] AppUpdate, download changed files into .update\<loc>\<name>
//           and list them in uservice.files ([FILES] name=loc,url,size,crc32) for frmMain.IsReadyPatch.
// "patch":  copy the downloaded files into place, remove .update and uservice.files, start VPNConnector.exe again.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;

static class Program
{
    static readonly string Dir = Environment.CurrentDirectory;
    static readonly string FilesIni = Path.Combine(Dir, "uservice.files");
    static readonly string UpdateDir = Path.Combine(Dir, ".update");

    static int Main(string[] args)
    {
        string cmd = args.Length > 0 ? args[0].ToLowerInvariant() : "";
        try
        {
            if (cmd == "update") return Update();
            if (cmd == "patch") return Patch();
            Console.WriteLine("usage: UpdateService update|patch");
            return 1;
        }
        catch (Exception ex) { Console.WriteLine("error: " + ex.Message); return 1; }
    }

    // lines "key=value" of one section, section and key names case-insensitive
    static List<KeyValuePair<string, string>> IniSection(string file, string section)
    {
        var list = new List<KeyValuePair<string, string>>();
        bool inside = false;
        foreach (string raw in File.ReadAllLines(file))
        {
            string line = raw.Trim();
            if (line.StartsWith("[") && line.EndsWith("]")) { inside = string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase); continue; }
            int eq = line.IndexOf('=');
            if (inside && eq > 0) list.Add(new KeyValuePair<string, string>(line.Substring(0, eq).Trim(), line.Substring(eq + 1).Trim()));
        }
        return list;
    }

    // "\" is the program folder, "\sub" a folder below it
    static string Local(string root, string loc, string name) =>
        Path.Combine(Path.Combine(new[] { root }.Concat(loc.Split(new[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries)).ToArray()), name);

    static int Update()
    {
        string url = IniSection(Path.Combine(Dir, "cre.ini"), "Settings")
            .FirstOrDefault(kv => string.Equals(kv.Key, "AppUpdate", StringComparison.OrdinalIgnoreCase)).Value;
        if (string.IsNullOrEmpty(url)) { Console.WriteLine("no AppUpdate in cre.ini"); return 1; }
        Console.WriteLine("list " + url);
        var found = new List<string>();
        using (var wc = new WebClient())
        {
            foreach (string raw in wc.DownloadString(url).Split('\n'))
            {
                string line = raw.Trim();
                int eq = line.IndexOf('=');
                if (eq <= 0) continue;
                string name = line.Substring(0, eq);
                string[] f = line.Substring(eq + 1).Split(',');
                if (f.Length < 4) continue;
                string installed = Local(Dir, f[0], name);
                if (File.Exists(installed) && Crc32Hex(installed) == f[3].ToLowerInvariant()) { Console.WriteLine("current " + name); continue; }
                string target = Local(UpdateDir, f[0], name);
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                wc.DownloadFile(f[1], target);
                Console.WriteLine("downloaded " + name + " -> " + target);
                found.Add(line);
            }
        }
        if (found.Count == 0) { if (File.Exists(FilesIni)) File.Delete(FilesIni); Console.WriteLine("nothing newer"); return 0; }
        File.WriteAllLines(FilesIni, new[] { "[FILES]" }.Concat(found));
        Console.WriteLine("wrote uservice.files (" + found.Count + " files)");
        return 0;
    }

    static int Patch()
    {
        if (File.Exists(FilesIni))
            foreach (var kv in IniSection(FilesIni, "FILES"))
            {
                string loc = kv.Value.Split(',')[0];
                string target = Local(Dir, loc, kv.Key);
                // the running updater cannot replace itself on Windows: the app renames UpdateService.exe.new
                if (string.Equals(kv.Key, "UpdateService.exe", StringComparison.OrdinalIgnoreCase) && loc == "\\") target += ".new";
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(Local(UpdateDir, loc, kv.Key), target, true);
                Console.WriteLine("patched " + target);
            }
        if (Directory.Exists(UpdateDir)) Directory.Delete(UpdateDir, true);
        if (File.Exists(FilesIni)) File.Delete(FilesIni);
        Console.WriteLine("removed .update and uservice.files");
        Thread.Sleep(2000); // let the old instance exit
        string exe = Path.Combine(Dir, "VPNConnector.exe");
        if (!File.Exists(exe)) { Console.WriteLine("cannot start " + exe + ": not found"); return 1; }
        bool unix = Environment.OSVersion.Platform == PlatformID.Unix;
        Process.Start(new ProcessStartInfo(unix ? "mono" : exe, unix ? "VPNConnector.exe" : "") { UseShellExecute = false, WorkingDirectory = Dir });
        Console.WriteLine("started VPNConnector.exe");
        return 0;
    }

    static uint[] table;
    static string Crc32Hex(string file)
    {
        if (table == null)
        {
            table = new uint[256];
            for (uint i = 0; i < 256; i++) { uint c = i; for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1; table[i] = c; }
        }
        uint crc = 0xFFFFFFFF;
        foreach (byte b in File.ReadAllBytes(file)) crc = table[(crc ^ b) & 0xFF] ^ (crc >> 8);
        return (crc ^ 0xFFFFFFFF).ToString("x8");
    }
}
