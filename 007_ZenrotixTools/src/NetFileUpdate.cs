/*
 * Checks a file server for newer versions of registered programs, downloads them into local
 * folders and hands over to an external updater executable. Callers register programs with SoftAdd
 * and call SoftVersionSearch, which lists each server directory and reads its version marker file.
 * SoftUpdateDownload then fetches the flagged programs and verifies each downloaded main
 * executable, and UpdaterLaunch comes last. The inherited ServerDirectory and LocalDirectory are
 * shared state, set for each program's operation and reset in finally blocks. The inherited
 * FileCurrentLength and FileTotalLength carry progress and total volume between these steps, and
 * messages go through an optional Translator with built-in fallback text.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Zenrotix.Tools
{
    //=============================
    //API : Updating application
    //=============================
    public class NetFileUpdate : NetFileTransfer
    {
        public NetFileUpdate(NetFileTransfer.Proto proto, string server, string login, string password)
            : base(proto, server, "", login, password)
        {
        }
        public NetFileUpdate(string proto, string server, string login, string password)
            : base(proto, server, "", login, password)
        {
        }

        private Translator _translator = null;

        //
        // Translations
        //
        public Translator Translator { get { return _translator; } set { _translator = value; } }
        /// <summary>
        /// Without a translator the default text is returned unchanged. The params overloads fall
        /// back to string.Format, so their default text must be valid format text.
        /// </summary>
        public string GetTranslation(string key, string defaultValue)
        {
            return (_translator != null) ? _translator.GetTranslationDflt(key, defaultValue) : defaultValue ;
        }
        public string GetTranslation(string key, string defaultValue, params object[] args)
        {
            return (_translator != null) ? _translator.GetTranslationDflt(key, defaultValue, args) : string.Format(defaultValue, args);
        }
        /// <summary>
        /// These static forms serve static callers such as VersionFindInList, which receive the
        /// translator explicitly.
        /// </summary>
        public static  string GetTranslation(Translator translator, string key, string defaultValue)
        {
            return (translator != null) ? translator.GetTranslationDflt(key, defaultValue) : defaultValue;
        }
        public static string GetTranslation(Translator translator, string key, string defaultValue, params object[] args)
        {
            return (translator != null) ? translator.GetTranslationDflt(key, defaultValue, args) : string.Format(defaultValue, args);
        }

        /// <summary>
        /// Per-program state. SoftServerVersion stays null until the version marker has been read,
        /// and SoftVersionSearch uses that to decide which entries still need a search. Volume is
        /// the summed Size of the files to download.
        /// </summary>
        public class SoftToUpdate
        {
            public string SoftName { get; set; }
            public string SoftCurrentVersion { get; set; }
            public string SoftServerVersion { get; set; }
            public string ServerDir { get; set; }
            public string DownloadDirectory { get; set; }
            public List<DirectoryEntry> FilesToUpdate { get; set; }
            public Exception Error { get; set; }
            public bool ToUpdate { get; set; }
            public long Volume { get; set; }
        }

        List<SoftToUpdate> m_softsToUpdate = new List<SoftToUpdate>();

        public List<SoftToUpdate> SoftsToUpdate { get { return m_softsToUpdate; } }

        public SoftToUpdate SoftAdd(System.Reflection.AssemblyName asm, string serverDir, string downloadDir)
        {
            SoftToUpdate soft =  new SoftToUpdate()
            {
                SoftName = asm.Name,
                ServerDir = serverDir,
                DownloadDirectory = downloadDir,
                SoftCurrentVersion = asm.Version.ToString(3),
            };
            m_softsToUpdate.Add(soft);
            return soft;
        }
        public SoftToUpdate SoftAdd(string exeFile, string serverDir, string downloadDir)
        {
            // A missing executable is still registered, with version "0". Against server "1.2.3",
            // VersionCompare sees 0 < 1 and flags an update, but a server version starting with 0
            // compares equal and is not flagged.
            if (File.Exists(exeFile))
                return SoftAdd(System.Reflection.AssemblyName.GetAssemblyName(exeFile), serverDir, downloadDir);
            // Missing Assembly
            SoftToUpdate soft = new SoftToUpdate()
            {
                SoftName = Path.GetFileNameWithoutExtension(exeFile),
                ServerDir = serverDir,
                DownloadDirectory = downloadDir,
                SoftCurrentVersion = "0",
            };
            m_softsToUpdate.Add(soft);
            return soft;
        }


        /// <summary>
        /// Clears search and download results but keeps the registered programs, so the next
        /// SoftVersionSearch queries every one of them again.
        /// </summary>
        public void StatusReset()
        {
            LogReset();
            foreach(SoftToUpdate soft in m_softsToUpdate)
            {
                soft.SoftServerVersion = null;
                soft.Volume = 0;
                soft.FilesToUpdate = null;
                soft.Error = null;
            }
        }

        /// <summary>
        /// Unlike StatusReset, this drops every registered program as well as the progress
        /// counters.
        /// </summary>
        public void Reset()
        {
            LogReset();
            m_softsToUpdate = new List<SoftToUpdate>();
            FileCurrentLength = 0;
            DnUpProgressMeasureReset();
        }

        public void SoftVersionSearch()
        {
            FileCurrentLength = 0;
            FileTotalLength = 0;
            Exception err = null;
            foreach (SoftToUpdate soft in m_softsToUpdate)
            {
                // Only programs without a server version are searched, so repeated calls skip
                // those already resolved.
                if (soft.SoftServerVersion == null)
                {
                    // An Eabort is rethrown at once and stops the loop. Other errors are stored on
                    // the program and the loop goes on; the first one is rethrown after all
                    // programs are tried, so one bad server directory doesn't hide the others'
                    // results.
                    try
                    {
                        SoftVersionSearch(soft);
                        // Totals only the programs searched in this call, since FileTotalLength
                        // was zeroed above.
                        FileTotalLength += soft.Volume;
                    }
                    catch(Eabort) { throw; }
                    catch (Exception exc)
                    {
                        if (err == null)
                            err = exc;
                        soft.Error = exc;
                    }
                }
            }
            if (err != null)
                throw err;
        }

        protected void SoftVersionSearch(SoftToUpdate soft)
        {
            // Look for directory in server.

            ServerDirectory = soft.ServerDir;
            try
            {
                // DirectoryListDetails(null) lists the server directory just selected through
                // ServerDirectory. The finally clause resets it to "" so later transfers don't run
                // inside this program's directory.
                soft.FilesToUpdate = DirectoryListDetails(null); // Get files in working directory on server

                // find versionning file (V<xx.yy.zz>.ver) and get the version server number.
                soft.SoftServerVersion = VersionFindInList(soft.FilesToUpdate); // we must find the versionning file in order to find the sever version

                // compare versions
                soft.ToUpdate = VersionCompare(soft.SoftCurrentVersion, soft.SoftServerVersion) < 0;

                // Update list of files to only files. + get global volume.
                // Sub-directories are listed manually now
                soft.Volume = 0;
                // A program that is already up to date keeps Volume 0 and its raw listing.
                if (!soft.ToUpdate)
                    return;

                List<DirectoryEntry> files = new List<DirectoryEntry>();
                files.AddRange(soft.FilesToUpdate);

                // The loop walks the original top-level listing while new entries go to the copy.
                // Each directory's contents are therefore appended after its own entry, and
                // entries returned for a subdirectory are not expanded again here. Directory
                // entries stay in the list so the download step can create them.
                foreach (DirectoryEntry file in soft.FilesToUpdate)
                    if (!file.IsDirectory)
                        soft.Volume += file.Size;
                    else
                    {
                        // Get files in subdir
                        List<DirectoryEntry> subDirFiles = DirectoryListDetails(file.Name, true);
                        files.AddRange(subDirFiles);
                        foreach (DirectoryEntry subDirFile in subDirFiles)
                            if (subDirFile.IsFile)
                                soft.Volume += subDirFile.Size;
                    }

                soft.FilesToUpdate = files;

            }
            finally { ServerDirectory = ""; }
        }

        /// <summary>
        /// True when any registered program was flagged by the last search.
        /// </summary>
        public bool ToUpdate
        {
            get
            {
                foreach (SoftToUpdate soft in m_softsToUpdate)
                    if (soft.ToUpdate)
                        return true;
                return false;
            }
        }
        public long SoftVolume
        {
            get
            {
                return FileTotalLength;
            }
        }



        /// <summary>
        /// Programs are handled in registration order, and the first failure propagates, leaving
        /// later ones undownloaded.
        /// </summary>
        public void SoftUpdateDownload(object bgw)
        {
            foreach (SoftToUpdate soft in m_softsToUpdate)
                if (soft.ToUpdate)
                {
                    SoftUpdateDownload(bgw, soft);
                    SoftUpdateDownloadCheck(soft);
                }
        }
        public void SoftUpdateDownload(object bgw, SoftToUpdate soft)
        {
            string dwnDir = soft.DownloadDirectory;
            // The download folder is required. An existing one is deleted with its contents and
            // recreated, so no stale file from an earlier attempt reaches the check.
            if (string.IsNullOrEmpty(dwnDir))
                throw new Exception("Le chemin temporaire de téléchargement n'est pas renseigné.");
            // Create empty dir for download
            if (Directory.Exists(dwnDir))
                Directory.Delete(dwnDir, true);
            Directory.CreateDirectory(dwnDir);

            // These inherited paths direct Download, and the finally block clears them whatever
            // happens.
            LocalDirectory = dwnDir;
            ServerDirectory = soft.ServerDir;
            try
            {
                // Download all
                try
                {
                    // Needs FilesToUpdate from SoftVersionSearch. Entries come in listing order,
                    // so each directory is created before the files appended after it.
                    foreach (DirectoryEntry file in soft.FilesToUpdate)
                    {
                        // Rejects any server name that resolves outside the download folder, for
                        // example one containing "..\".
                        if (!IsInsideDirectory(dwnDir, makeLocalFilePath(file.Name)))
                            throw new Exception("Nom de fichier invalide sur le serveur : " + file.Name);
                        if (file.IsDirectory)
                            Directory.CreateDirectory(makeLocalFilePath(file.Name));
                        else
                            Download(file.Name, file.Name, bgw);
                    }
                }
                catch
                {
                    // On any failure the partial download is removed, ignoring errors from the
                    // delete itself, and the original exception is rethrown.
                    try { Directory.Delete(dwnDir, true); }
                    catch { } // does all its best to empty the directory
                    throw;
                }
            }
            finally
            {
                LocalDirectory = null;
                ServerDirectory = "";
            }
        }

        private static bool IsInsideDirectory(string baseDir, string path)
        {
            // The separator added after trimming means "C:\dl" accepts "C:\dl\a.txt" but not
            // "C:\dl2\a.txt". The comparison ignores case.
            string root = Path.GetFullPath(baseDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(path);
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        public void SoftUpdateDownloadCheck(SoftToUpdate soft)
        {
            // Main Exe Check
            string exeFile = soft.DownloadDirectory + "\\" + soft.SoftName + ".exe";
            // The main executable must sit at the root of the download folder under the program
            // name. Its three-part version must equal the server string exactly, so a marker
            // giving "1.2" fails against a file version of "1.2.0".
            if (!File.Exists(exeFile))
                throw new Exception(GetTranslation("ToolUpdate.ErreurExeManquant",
                                                   "Configuration serveur incorrecte :\nLe fichier principal du logiciel n'a pas été téléchargé !\nFichier manquant: {0}",
                                                   exeFile));
            System.Reflection.AssemblyName asmName = System.Reflection.AssemblyName.GetAssemblyName(exeFile);

            if (asmName.Version.ToString(3) != soft.SoftServerVersion)
                throw new Exception(GetTranslation("ToolUpdate.ErreurExeBadVersion",
                                                   "Configuration serveur incorrecte :\nLe fichier principal du logiciel n'a pas la version attendue !\nFichier: {0}\nVersion indiquée sur le serveur: {1}\nVersion du fichier téléchargé: {2}",
                                                   exeFile, soft.SoftServerVersion, asmName.Version.ToString(3)));
        }

        /// <summary>
        /// Formats the total from the last search; the next method formats the bytes transferred so
        /// far.
        /// </summary>
        public string SoftVolumeFormat()
        {
            return NetFileTransfer.VolumeFormat(SoftVolume);
        }
        public string SoftVolumeInProgressFormat()
        {
            return NetFileTransfer.VolumeFormat(FileCurrentLength);
        }




        //----------------
        // Versions stuff
        //----------------

        public static int VersionCompare(string sV1, string sV2)
        {
            // Empty parts are dropped, so "1..2" reads as 1.2. Each part must parse as Int32, or
            // Convert throws.
            string[] vers1 = sV1.Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);
            string[] vers2 = sV2.Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);

            // Only the common parts count, so "1.2" and "1.2.5" compare equal. "1.10" beats "1.9"
            // because parts compare as numbers.
            int iLen = Math.Min(vers1.Length, vers2.Length);
            for (int ii = 0; ii < iLen; ii++)
            {
                if (Convert.ToInt32(vers1[ii]) > Convert.ToInt32(vers2[ii]))
                    return 1;
                if (Convert.ToInt32(vers1[ii]) < Convert.ToInt32(vers2[ii]))
                    return -1;
            }
            return 0;  // extra sub-versions are ignored -> common parts equal => versions are equal.
        }
        public string VersionFindInList(List<DirectoryEntry> listFiles)
        {
            return VersionFindInList(_translator, listFiles);
        }
        public static string VersionFindInList(Translator translator, List<DirectoryEntry> listFiles)
        {
            string vers = null;
            // Matches names that start with V followed by digits and dots, so "V1.2.3.ver" gives
            // "1.2.3". Matching is case-sensitive.
            System.Text.RegularExpressions.Regex rgx = new System.Text.RegularExpressions.Regex(@"^V(?<vers>[0-9.]+).ver");

            string fName;
            System.Text.RegularExpressions.Match m;
            foreach (DirectoryEntry file in listFiles)
                if (!file.IsDirectory)
                {
                    // Only the file name part is tested, so entries listed with a path still
                    // match. A lock file name, in any case, aborts the whole search for this
                    // program.
                    fName = Path.GetFileName(file.Name);
                    // check for Lock file
                    if (fName.ToLower() == "update.lock")
                        throw new Exception(GetTranslation(translator, "ToolUpdate.UpdateTempLock", "Update is temporary unavailable."));
                    // version check
                    m = rgx.Match(fName);
                    if (m.Success)
                    {
                        // Two version files make the version ambiguous. The two values are passed
                        // as format arguments, which the default text does not use.
                        if (vers != null)
                            throw new Exception(GetTranslation(translator,
                                                               "ToolUpdate.RecuperationListeFichiers2versions",
                                                               "Configuration serveur incorrecte : deux fichiers versionning sont présents.",
                                                               vers, m.Groups["vers"].Value));
                        vers = m.Groups["vers"].Value;
                    }
                }
            // With no marker the server version is unknown, so the search fails rather than
            // guessing.
            if (vers == null)
                throw new Exception(GetTranslation(translator,
                                                   "ToolUpdate.RecuperationListeFichiers0version",
                                                   "Configuration serveur incorrecte : fichier indiquant la version non trouvé."));
            return vers;
        }


        public static void UpdaterLaunch(UpdaterMode mode, System.Reflection.Assembly asm, string downloadPath)
        {
            UpdaterLaunch(mode, asm, downloadPath, "Update/Updater.exe");
        }
        public static void UpdaterLaunch(UpdaterMode mode, System.Reflection.Assembly asm, string downloadPath, string updaterRelPath)
        {
            // The updater path is resolved against the main assembly's folder, so the default
            // "Update/Updater.exe" sits in an Update subfolder beside the executable.
            string mainAsmName = asm.Location;
            string exeName = Path.GetDirectoryName(mainAsmName);
            string updaterPath = Path.Combine(exeName, updaterRelPath);
            if (!File.Exists(updaterPath))
                throw new Exception("Updater executable not found ! (" + updaterPath + ")");

            // find process
            System.Diagnostics.Process[] procs = System.Diagnostics.Process.GetProcessesByName(Path.GetFileNameWithoutExtension(updaterRelPath));
            // Another updater is refused only when its executable path matches this one, ignoring
            // case; same-named processes elsewhere are allowed.
            if (procs.Length > 0)
            {   // just verify if executable paths are the same
                foreach (System.Diagnostics.Process proc in procs)
                    if (proc.MainModule.FileName.ToLower() == updaterPath.ToLower())
                        throw new Exception("Updater executable is already running !");
            }

            // Launch exe
            System.Diagnostics.ProcessStartInfo psI = new System.Diagnostics.ProcessStartInfo();
            psI.FileName = updaterPath;
            // Four quoted arguments follow: the mode word, the application folder, the executable
            // name without extension, and the download folder or "". Example: Reboot with
            // C:\App\Soft.exe and no download path gives "reboot" "C:\App" "Soft" "".
            psI.Arguments += "\"" + ((mode == UpdaterMode.Reboot) ? "reboot" : "update") + "\" ";
            psI.Arguments += "\"" + exeName + "\" ";
            psI.Arguments += "\"" + Path.GetFileNameWithoutExtension(mainAsmName) + "\" ";
            if (!String.IsNullOrEmpty(downloadPath))
            {
                // A download path, when given, must exist before launch.
                if (!Directory.Exists(downloadPath))
                    throw new Exception("Download path for updater not found ! (" + downloadPath + ")");
                psI.Arguments += "\"" + downloadPath + "\" ";
            }
            else
                psI.Arguments += "\"\" ";

            // next instructions doesn't give back control to the calling process.
            // process launched can kill the calling process.
            if (System.Diagnostics.Process.Start(psI) == null)
                throw new Exception("Failed to launch Updater !");
        }
        // CopyAndStart/Interactive: the updater restarts the soft; StopOnly/Silent: it only updates.
        public enum UpdaterMode { Reboot = 0, Update = 1, CopyAndStart = Reboot, Interactive = Reboot, StopOnly = Update, Silent = Update };


    }
}
