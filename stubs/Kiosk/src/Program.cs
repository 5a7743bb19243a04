// Stand-in for the TelriTia kiosk's remoting server, used where TelriTia (WPF) cannot run: a console program that
// registers a TcpChannel on 127.0.0.1:PORT and publishes RemoteOperation as the singleton Constantes.OPERATION_NAME,
// as TelriTia's App.Listen does, serving the kiosk folder DIR (made the current directory, as the kiosk's own).
//   mono Kiosk.exe --dir DIR [--port 9210]
// The printer password prompt: while the file DIR/WaitingPwd exists the kiosk waits for its password
// (isBorneWaitingPwd, isCmdEnCours); an unlock from NorroVel ends the wait and deletes the file, deleting it by hand
// stands for the password typed at the kiosk.
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Threading;
using Zenrotix.InterComm;

namespace Kiosk
{
    static class Program
    {
        private const string c_WaitingPwdFile = "WaitingPwd";
        private const string c_UpdateModeFile = "UpdateMode.txt";

        public static string ExeDir { get; private set; }

        /// <summary>Where the versions being received are kept (%TEMP%\_Update_PB_Kiosk_\Temp on the kiosk).</summary>
        public static string SoftUpdateTempPath { get { return Path.Combine(ExeDir, "_Update_PB_Kiosk_", "Temp"); } }

        /// <summary>The last version received, waiting to be installed (%TEMP%\_Update_PB_Kiosk_\Install on the kiosk).</summary>
        public static string SoftUpdateInstallPath { get { return Path.Combine(ExeDir, "_Update_PB_Kiosk_", "Install"); } }

        static int Main(string[] args)
        {
            int port = Constantes.OPERATION_PORT;
            string dir = null;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port")
                    port = int.Parse(args[i + 1]);
                else if (args[i] == "--dir")
                    dir = args[i + 1];
            }
            if (dir == null)
            {
                Console.Error.WriteLine("usage: Kiosk.exe --dir DIR [--port " + Constantes.OPERATION_PORT + "]");
                return 2;
            }

            Directory.CreateDirectory(dir);
            Directory.SetCurrentDirectory(dir);
            ExeDir = Directory.GetCurrentDirectory();
            // as a local kiosk's start (App.kioskInit)
            Directory.CreateDirectory(Path.Combine("Orders", "Ready"));
            Directory.CreateDirectory(Path.Combine("Orders", "Archive"));

            BorneCheckForHPTupdate("start");

            Hashtable props = new Hashtable();
            props["port"] = port;
            props["bindTo"] = "127.0.0.1";
            TcpChannel channel = new TcpChannel(props, null, null);
            ChannelServices.RegisterChannel(channel, false);
            RemotingConfiguration.RegisterWellKnownServiceType(typeof(RemoteOperation), Constantes.OPERATION_NAME, WellKnownObjectMode.Singleton);
            Log(string.Format("serving {0} on tcp://127.0.0.1:{1}/{2}, version {3}", ExeDir, port, Constantes.OPERATION_NAME, SoftVersion() ?? "(no TelriTia.exe)"));

            // the printer password prompt (TelriTia's UserControlImprBorneLock.PwdPopup)
            bool bWaiting = false;
            while (true)
            {
                bool bPrompt = File.Exists(c_WaitingPwdFile);
                if (bPrompt && !bWaiting)
                {
                    RemoteOperation.BorneWaitingPwdInc();
                    bWaiting = true;
                    Log("waiting for the printer password");
                }
                else if (bWaiting && RemoteOperation.NorroVelUnlockAsked)
                {
                    File.Delete(c_WaitingPwdFile);
                    RemoteOperation.BorneWaitingPwdDec();
                    bWaiting = false;
                    Log("password prompt unlocked by NorroVel");
                }
                else if (bWaiting && !bPrompt)
                {
                    RemoteOperation.BorneWaitingPwdDec();
                    bWaiting = false;
                    Log("password entered at the kiosk");
                }
                Thread.Sleep(200);
            }
        }

        public static void Log(string message)
        {
            Console.WriteLine("{0:HH:mm:ss} kiosk: {1}", DateTime.Now, message);
        }

        /// <summary>The version (3 parts) of the kiosk software TelriTia.exe in the kiosk folder, null without it.</summary>
        public static string SoftVersion()
        {
            string exe = Path.Combine(ExeDir, "TelriTia.exe");
            if (!File.Exists(exe))
                return null;
            return AssemblyName.GetAssemblyName(exe).Version.ToString(3);
        }

        /// <summary>ticketLogo.png, ticketLogo.jpg or ticketLogo in the kiosk folder.</summary>
        public static bool ExeImageExists(string resid, out string path)
        {
            path = null;
            foreach (string name in new string[] { resid + ".png", resid + ".jpg", resid })
            {
                path = Path.Combine(ExeDir, name);
                if (File.Exists(path))
                    return true;
            }
            return false;
        }

        /// <summary>Keeps the update mode NorroVel asks for (the kiosk's USER_BORNE_UPDATE_MODE setting) and, unless empty, installs a waiting update when that mode is "auto".</summary>
        public static void SetSoftUpdateMode(string updateMode)
        {
            if (updateMode == null)
                updateMode = "";
            File.WriteAllText(c_UpdateModeFile, updateMode);

            if (!string.IsNullOrEmpty(updateMode))
                BorneCheckForHPTupdate("auto");
        }

        /// <summary>
        /// When the kept mode is updateMode, the kiosk is idle and the Install folder holds TelriTia.exe, the updater's
        /// work: its files are copied over the kiosk folder and the folder removed. An Install folder without TelriTia.exe is dropped.
        /// </summary>
        public static bool BorneCheckForHPTupdate(string updateMode)
        {
            try
            {
                string mode = File.Exists(c_UpdateModeFile) ? File.ReadAllText(c_UpdateModeFile) : "";
                if (String.Compare(mode, updateMode, true) != 0)
                    return false;

                string path = SoftUpdateInstallPath;
                if (!Directory.Exists(path))
                    return false;

                if (RemoteOperation.isBorneBusy())
                    return false;

                if (!File.Exists(Path.Combine(path, "TelriTia.exe")))
                {
                    try { Directory.Delete(path, true); }
                    catch { }
                    return false;
                }

                foreach (string file in Directory.GetFiles(path, "*", SearchOption.AllDirectories))
                {
                    string dest = Path.Combine(ExeDir, file.Substring(path.Length + 1));
                    Directory.CreateDirectory(Path.GetDirectoryName(dest));
                    File.Copy(file, dest, true);
                }
                Directory.Delete(path, true);
                Log("update installed (" + updateMode + "), version " + SoftVersion());
                return true;
            }
            catch (Exception ex)
            {
                Log("BorneCheckForHPTupdate(" + updateMode + "): " + ex.Message);
                return false;
            }
        }
    }
}
