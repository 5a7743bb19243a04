using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Zenrotix.Updater
{
    //=============================
    // Updater : started by NetFileUpdate.UpdaterLaunch
    //   Updater.exe "reboot"|"update" "<program folder>" "<program name without .exe>" "<download folder or empty>"
    // Ends the program, copies the downloaded files (with their subfolders) over the program's folder, deletes the
    // download folder (a kiosk installs again at start while it is there), and with "reboot" starts the program again.
    //=============================
    static class Program
    {
        static void Main(string[] args)
        {
            string exe = Path.Combine(args[1], args[2] + ".exe");

            // The program's processes: on Windows their main module is the exe; under Mono they are mono processes
            // (ProcessName and MainModule give mono-sgen) that have the exe among their mapped files.
            foreach (Process proc in Process.GetProcesses())
                try
                {
                    string maps = "/proc/" + proc.Id + "/maps";
                    if (File.Exists(maps) ? File.ReadAllText(maps).Contains(" " + exe + "\n") : string.Equals(proc.MainModule.FileName, exe, StringComparison.OrdinalIgnoreCase))
                        // 5 s to quit by itself (the caller exits after launching the updater), then killed
                        for (int i = 0; !proc.HasExited; i++)
                        {
                            if (i == 50)
                                proc.Kill();
                            Thread.Sleep(100);
                        }
                }
                catch { } // not ours to read, or already ended

            string download = args[3];
            if (download != "")
            {
                foreach (string file in Directory.GetFiles(download, "*", SearchOption.AllDirectories))
                {
                    string dest = Path.Combine(args[1], file.Substring(download.Length).TrimStart('/', '\\'));
                    Directory.CreateDirectory(Path.GetDirectoryName(dest));
                    File.Copy(file, dest, true);
                }
                Directory.Delete(download, true);
            }

            if (args[0] == "reboot")
                Process.Start(exe);
        }
    }
}
