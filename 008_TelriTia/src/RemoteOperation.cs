/*
 * Remote operations a server calls on the kiosk over .NET remoting. Orders are read from
 * subdirectories of Orders\Ready, served file by file and moved to Orders\Archive, while shop
 * pictures are listed, added and deleted under Shop Pictures or the executable directory. A static
 * counter fed by BorneWaitingPwd tracks password waits and, with the main window's pending command
 * check, decides the busy state. Software updates arrive in order: isBorneSoftToUpdate,
 * BorneSoftToUpdateSendStart, one BorneSoftToUpdateSend per file, then BorneSoftToUpdateSendEnd,
 * all through the IRemoteApp stored by BorneInit. Client-supplied paths are checked with
 * IsPathInsideDir before use.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using System.IO;
using Zenrotix.InterComm;

namespace TelriTia
{
    class RemoteOperation : MarshalByRefObject, IRemoteOperationV3, IRemoteOperationV2, IRemoteOperation
    {
        /// <summary>
        /// A null lifetime service means the remoting lease never expires, so the published
        /// instance stays reachable for as long as the process runs.
        /// </summary>
        public override object InitializeLifetimeService() { return null; }



        /// <summary>
        /// Tag whose text content in DATA\order.xml gives the order date; it is located by plain
        /// string search, not by XML parsing.
        /// </summary>
        private const string c_OrderDateTagName = "DateCommande";

        #region Borne Waiting Pwd

        /// <summary>
        /// Count of BorneWaitingPwd instances currently locked across the process; greater than
        /// zero means a password wait is in progress.
        /// </summary>
        private static int s_cBorneLock = 0;
        /// <summary>
        /// Set by a remote unlock request and cleared whenever the counter changes, so a request is
        /// dropped as soon as any wait starts or ends.
        /// </summary>
        private static bool s_bBorneUnlock = false;
        /// <summary>
        /// Shared lock object for the three methods that write the counter and the flag.
        /// </summary>
        private static object s_thisLock = new Object();

        public bool isBorneActive()
        {
            return true;
        }

        public bool isCmdEnCours()
        {
            return isBorneBusy();
        }

        public bool IsOrdersWaiting()
        {
            // True when Orders has at least one immediate subdirectory of any name;
            // Directory.GetDirectories throws if Orders itself is missing.
            string[] orderDir = Directory.GetDirectories("Orders");

            return orderDir.Length > 0;
        }



        /// <summary>
        /// Builds one OrderInfo per subdirectory of Orders\Ready, relative to the process current
        /// directory. An order whose order.xml is missing, locked or has no valid date, or whose
        /// DATA folder is missing, throws inside the loop. It is then logged and left out of the
        /// result, while the other orders are still returned.
        /// </summary>
        public List<OrderInfo> GetOrdersReady()
        {
            string orderReadyDir = Path.Combine("Orders", "Ready");
            string[] orderDir = Directory.GetDirectories(orderReadyDir);

            List<OrderInfo> orderInfos = new List<OrderInfo>();

            foreach (string orderPath in orderDir)
            {
                try
                {
                    OrderInfo orderInfo = new OrderInfo();
                    orderInfo.DirName = Path.GetFileName(orderPath);

                    string strOrderPath = Path.Combine(orderReadyDir, orderInfo.DirName);
                    orderInfo.OrderDate = GetOrderDateFromXmlFile(strOrderPath + @"\DATA\order.xml");
                    // Size counts every file in the order folder recursively, including files
                    // outside IMAGE and DATA.
                    orderInfo.DirSize = GetDirectorySize(orderPath);
                    // IMAGE is optional and DATA required, so the list holds IMAGE entries then
                    // DATA entries. Each is named relative to the order folder, e.g. IMAGE\a.jpg,
                    // which is the form GetOrderFileData accepts.
                    orderInfo.FileInfoList.AddRange(GetOrderFileInfo(strOrderPath, "IMAGE", false));
                    orderInfo.FileInfoList.AddRange(GetOrderFileInfo(strOrderPath, "DATA", true));
                    orderInfos.Add(orderInfo);
                }
                catch (Exception ex)
                {
                    App.LOGGER.Error(ex);
                }
            }

            return orderInfos;
        }

        /// <summary>
        /// Extracts the text between the first opening tag and the next closing tag and parses it
        /// with DateTime.Parse, using the current culture.
        /// </summary>
        private DateTime GetOrderDateFromXmlFile(string fpath)
        {
            DateTime dtOrderDate = new DateTime(0);
            
            // FileShare.None with ReadWrite access makes the open fail if any other handle has the
            // file open. That failure throws to GetOrdersReady and skips the order on this call.
            using (System.IO.FileStream fsSource = new System.IO.FileStream(
                fpath,
                System.IO.FileMode.Open,
                System.IO.FileAccess.ReadWrite,
                System.IO.FileShare.None))
            {
                // Sets position to the beginning of the stream.
                fsSource.Seek(0, System.IO.SeekOrigin.Begin);

                string txtFile = null;
                System.IO.StreamReader xmlStream = new System.IO.StreamReader(fsSource);
                txtFile = xmlStream.ReadToEnd();

                string tagStart = string.Concat("<", c_OrderDateTagName, ">");
                string tagEnd = string.Concat("</", c_OrderDateTagName, ">");

                int iStart = txtFile.IndexOf(tagStart);
                if (iStart < 0)
                    throw new Exception("Internal error: GetOrderDateFromXmlFile / tag " + c_OrderDateTagName + " not found");
                int iDateStart = iStart + tagStart.Length;
                // The closing tag is searched from the end of the opening tag, so a closing tag
                // appearing earlier in the file is ignored.
                int iEnd = txtFile.IndexOf(tagEnd, iDateStart);
                if (iEnd < 0)
                    throw new Exception("Internal error: GetOrderDateFromXmlFile / tag /" + c_OrderDateTagName + " not found");

                string orderDate = txtFile.Substring(iDateStart, iEnd - iDateStart);
                // An empty element such as <DateCommande></DateCommande> is rejected here instead
                // of reaching DateTime.Parse.
                if (string.IsNullOrEmpty(orderDate))
                    throw new Exception("Internal error: GetOrderDateFromXmlFile / date invalid");
                dtOrderDate = DateTime.Parse(orderDate);
            }

            return dtOrderDate;
        }

        /// <summary>
        /// Supports fileRelativePath with directory
        /// </summary>
        public byte[] GetOrderFileData(string orderName, string fileRelativePath)
        {
            // Any failure, including a missing file or a rejected path, is logged as a warning and
            // reported to the caller as null.
            try
            {
                string orderReadyDir = Path.Combine("Orders", "Ready");
                string orderPath = Path.Combine(orderReadyDir, orderName);
                string photoFile = Path.Combine(orderPath, fileRelativePath);
                // Both checks resolve full paths. An orderName of ..\Archive\x escapes
                // Orders\Ready and a fileRelativePath of ..\other\DATA\order.xml escapes the order
                // folder, so either one throws. An empty orderName resolves to Orders\Ready
                // itself, which also fails because the base gets a trailing separator.
                if (!IsPathInsideDir(orderReadyDir, orderPath) || !IsPathInsideDir(orderPath, photoFile))
                    throw new ArgumentException("GetOrderFileData: path outside of order directory");

                return StreamFile(photoFile);
            }
            catch (Exception ex)
            {
                App.LOGGER.Warn(ex);
                return null;
            }
        }

        /// <summary>
        /// Moves Orders\Ready\orderName to Orders\Archive\orderName. Directory.Move throws if the
        /// archive target already exists or the source is missing; that, like a rejected name, is
        /// logged and yields false.
        /// </summary>
        public bool ArchiveOrder(string orderName)
        {
            try
            {
                string orderReadyDir = Path.Combine("Orders", "Ready");
                string orderPath = Path.Combine(orderReadyDir, orderName);
                string orderArchiveDir = Path.Combine("Orders", "Archive");
                string orderArchivePath = Path.Combine(orderArchiveDir, orderName);
                if (!IsPathInsideDir(orderReadyDir, orderPath) || !IsPathInsideDir(orderArchiveDir, orderArchivePath))
                    throw new ArgumentException("ArchiveOrder: invalid order name");
                Directory.Move(orderPath, orderArchivePath);
                // Success is confirmed on disk: the source must be gone and the target present.
                return (!Directory.Exists(orderPath) && Directory.Exists(orderArchivePath));
            }
            catch (Exception ex)
            {
                App.LOGGER.Warn(ex);
                return false;
            }
        }

        /// <summary>
        /// Tries every name even after a failure and returns false if any one failed; an empty list
        /// returns true.
        /// </summary>
        public bool ArchiveOrders(List<string> ordersName)
        {
            bool bRes = true;
            foreach (string orderName in ordersName)
                if (!ArchiveOrder(orderName))
                    bRes = false;
            return bRes;
        }

        /// <summary>
        /// Compares resolved absolute paths case-insensitively. The base always gets exactly one
        /// trailing separator, so Orders\Ready2\x is not taken as inside Orders\Ready, and a path
        /// equal to the base itself is rejected.
        /// </summary>
        private static bool IsPathInsideDir(string baseDir, string path)
        {
            string fullBase = Path.GetFullPath(baseDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Reads the whole file into one array sized from the stream length.
        /// </summary>
        static byte[] StreamFile(string filename)
        {
            // Open file for reading
            FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read);
            // Get the length of a file;  
            byte[] bytes = new byte[fs.Length];

            // Read the file and convert it to Byte array  
            fs.Read(bytes, 0, Convert.ToInt32(fs.Length));
            fs.Close();

            return bytes;
        }

        /// <summary>
        /// Lists the files directly in path\parentDir, not in its subfolders, as parentDir\name
        /// with their sizes. When bRequired is false a missing folder yields an empty list; when it
        /// is true, Directory.GetFiles throws instead.
        /// </summary>
        static List<OrderFileInfo> GetOrderFileInfo(string path, string parentDir, bool bRequired)
        {
            string dirPhoto = Path.Combine(path, parentDir);
            List<OrderFileInfo> orderFileInfos = new List<OrderFileInfo>();

            if (!bRequired)
                if (!Directory.Exists(dirPhoto))
                    return orderFileInfos;

            string[] filesName = Directory.GetFiles(dirPhoto);
            foreach (string strFile in filesName)
            {
                FileInfo fi = new FileInfo(strFile);
                long fSize = fi.Length;
                string relFile = Path.Combine(parentDir, fi.Name);
                OrderFileInfo orderFileInfo = new OrderFileInfo(relFile, fSize);
                orderFileInfos.Add(orderFileInfo);
            }
            return orderFileInfos;
        }

        /// <summary>
        /// Sums the lengths of all files under p at any depth; empty directories add nothing.
        /// </summary>
        static long GetDirectorySize(string p)
        {
            string[] files = Directory.GetFiles(p, "*", SearchOption.AllDirectories);
            long size = 0;
            foreach (string name in files)
            {
                FileInfo info = new FileInfo(name);
                size += info.Length;
            }
            return size;
        }

        #region photo

        /// <summary>
        /// Lists Shop Pictures and, if App.ExeImageExists finds it, adds the ticket logo under the
        /// ?? prefix, which the delete and add methods map back to App.ExeDir.
        /// </summary>
        public List<PhotoFileInfo> GetPhotoFileInfos()
        {
            List<PhotoFileInfo> pfis = GetPhotoFileInfos("Shop Pictures");

            string imgFilename;
            if (App.ExeImageExists("ticketLogo", out imgFilename))
            {
                pfis.Add(new PhotoFileInfo(imgFilename, @"??\ticketLogo.png"));
            }

            return pfis;
        }

        /// <summary>
        /// A missing rootDir is created and reported as empty. Otherwise each file from
        /// Util.GetFiles is paired with the full path of rootDir, which is the same for every
        /// entry.
        /// </summary>
        public List<PhotoFileInfo> GetPhotoFileInfos(string rootDir)
        {
            List<PhotoFileInfo> photoinfos = new List<PhotoFileInfo>();
            if (!Directory.Exists(rootDir))
            {
                Directory.CreateDirectory(rootDir);
                return photoinfos;
            }

            List<string> lstfiles = Zenrotix.Tools.Util.GetFiles(rootDir, true);
            foreach (string file in lstfiles)
            {
                DirectoryInfo dirinfo = new DirectoryInfo(rootDir);
                string relPath = dirinfo.FullName;
                string fname = new FileInfo(file).FullName;

                PhotoFileInfo pfi = new PhotoFileInfo(fname, relPath);
                photoinfos.Add(pfi);
            }

            return photoinfos;
        }

        public void SupprimerPhotoFile(List<PhotoFileInfo> aSupprimer)
        {
            string dir = "Shop Pictures";
            SupprimerPhotoFile(aSupprimer, dir);
        }


        /// <summary>
        /// Paths are built by plain concatenation, so RelPathImg must begin with a separator. Shop
        /// Pictures plus \a\b.jpg gives Shop Pictures\a\b.jpg, while a.jpg gives Shop
        /// Picturesa.jpg, which fails the inside check and is skipped. Missing files and rejected
        /// paths are passed over without error.
        /// </summary>
        public void SupprimerPhotoFile(List<PhotoFileInfo> aSupprimer, string rootDir)
        {

            foreach (PhotoFileInfo pfi in aSupprimer)
            {
                string imgPath;
                string baseDir;

                //remplace le ?? exe
                if (pfi.RelPathImg.StartsWith(@"??"))
                {
                    // Replace swaps every ?? occurrence, and the check below then runs against
                    // App.ExeDir instead of rootDir.
                    imgPath = pfi.RelPathImg.Replace(@"??", App.ExeDir);
                    baseDir = App.ExeDir;
                }
                else
                {
                    imgPath = rootDir + pfi.RelPathImg;
                    baseDir = rootDir;
                }

                if (!IsPathInsideDir(baseDir, imgPath))
                    continue;

                if (File.Exists(imgPath))
                {
                    File.Delete(imgPath);
                }
            }

            // After the deletions, removes subdirectories left without files; rootDir itself is
            // never in the list, so it is kept.
            string[] files;
            {
                string[] dirs = Directory.GetDirectories(rootDir, "*", SearchOption.AllDirectories);
                // Sorting by segment count and then reversing puts the deepest folders first, e.g.
                // Shop Pictures\a\b before Shop Pictures\a. A child is therefore removed before
                // its parent is tested, and the non-recursive Directory.Delete finds the parent
                // empty.
                Array.Sort(dirs, new Comparison<string>(ComparePathDir));
                Array.Reverse(dirs);
                foreach (string dir in dirs)
                {
                    // Files are counted recursively, so a folder holding only empty subfolders
                    // also counts as empty.
                    files = Directory.GetFiles(dir, "*", SearchOption.AllDirectories);
                    if (files.Length == 0)
                    {
                        Directory.Delete(dir);
                    }
                }
            }
        }

        /// <summary>
        /// Orders paths by number of separator-delimited segments only. Null sorts first, and paths
        /// of equal depth compare equal, so their relative order is not fixed.
        /// </summary>
        private static int ComparePathDir(string x, string y)
        {
            if (x == null)
            {
                if (y == null)
                {
                    return 0;
                }
                return -1;
            }
            if (y == null)
                return 1;

            string[] xdirs = x.Split(Path.DirectorySeparatorChar);
            string[] ydirs = y.Split(Path.DirectorySeparatorChar);
            return xdirs.Length.CompareTo(ydirs.Length);
        }

        public void AjouterPhotoFile(List<FileTransfert> aAjouter)
        {
            string dir = "Shop Pictures";
            AjouterPhotoFile(aAjouter, dir);
        }

        /// <summary>
        /// Writes each transferred file under rootDir or, for a ?? prefix, under App.ExeDir,
        /// creating missing folders. As with deletion, RelPath is concatenated and must start with
        /// a separator, and entries resolving outside their base are skipped without error.
        /// </summary>
        public void AjouterPhotoFile(List<FileTransfert> aAjouter, string rootDir)
        {
            //crée le répertoir shop pictures s'il n'existe pas
            if (!Directory.Exists(rootDir))
            {
                Directory.CreateDirectory(rootDir);
            }


            foreach (FileTransfert file in aAjouter)
            {
                string filename;
                string baseDir;

                //remplace le ?? dir exe
                if (file.RelPath.StartsWith(@"??"))
                {
                    filename = file.RelPath.Replace(@"??", App.ExeDir);
                    baseDir = App.ExeDir;
                }
                else
                {
                    filename = rootDir + file.RelPath;
                    baseDir = rootDir;
                }

                if (!IsPathInsideDir(baseDir, filename))
                    continue;

                string diryname = Path.GetDirectoryName(filename);
                // GetDirectoryName can return an empty string, and CreateDirectory rejects an
                // empty path, hence the extra test.
                if (!Directory.Exists(diryname) && diryname != "")
                {
                    Directory.CreateDirectory(diryname);
                }

                Zenrotix.Tools.Util.Write(filename, file.Data);
            }
        }
        #endregion

        /// <summary>
        /// True while at least one BorneWaitingPwd is locked.
        /// </summary>
        public bool isBorneWaitingPwd()
        {
            return s_cBorneLock > 0;
        }

        /// <summary>
        /// Raises the unlock flag only when a wait is active. With no wait the request is dropped,
        /// so it cannot carry over to a later wait.
        /// </summary>
        public void BorneWaitingPwdUnlock()
        {
            //no exception, could be called from many thread
            lock (s_thisLock)
            {
                if (s_cBorneLock <= 0)
                    return;

                s_bBorneUnlock = true;
            }
        }



        /// <summary>
        /// Called by BorneWaitingPwd.Lock; starting a new wait clears any pending unlock request.
        /// </summary>
        public static void BorneWaitingPwdInc()
        {
            //no exception, could be called from many thread
            lock (s_thisLock)
            {
                s_cBorneLock++;
                s_bBorneUnlock = false;
            }
        }

        /// <summary>
        /// Called by BorneWaitingPwd.Unlock; ending a wait also clears the unlock request.
        /// </summary>
        public static void BorneWaitingPwdDec()
        {
            //no exception, could be called from many thread
            lock (s_thisLock)
            {
                s_cBorneLock--;
                s_bBorneUnlock = false;
            }
        }

        /// <summary>
        /// Exposed to callers through BorneWaitingPwd.NorroVelUnlockAsked.
        /// </summary>
        public static bool NorroVelUnlockAsked { get { return s_bBorneUnlock; } }

        //return true if a password waiting, paiement or send in progress
        public static bool isBorneBusy()
        {
            // An active password wait answers busy without touching the UI thread.
            if (s_cBorneLock > 0)
                return true;

           
            bool hasCommandes = false;
            // WindowMain belongs to the WPF UI thread, so the check runs there through the
            // dispatcher. Invoke blocks until the delegate finishes, so hasCommandes is set before
            // it is returned.
            System.Windows.Forms.MethodInvoker invoker = delegate()
            {
                if (App.Current.MainWindow is WindowMain)
                {
                    WindowMain w = App.Current.MainWindow as WindowMain;
                    hasCommandes = w.HasCommandeEnCours();
                }

            };

            try
            {
                System.Windows.Threading.Dispatcher dispatcher = App.Current.Dispatcher;
                dispatcher.Invoke(invoker, System.Windows.Threading.DispatcherPriority.Normal, null);
            }
            catch (Exception x)
            {
                // A dispatcher failure is only logged at debug level and leaves the result false,
                // meaning not busy.
                App.LOGGER.Debug( x );
            }            

            return hasCommandes;
        }
        #endregion

        #region client update

        /// <summary>
        /// IRemoteApp handed in by BorneInit and cleared by BorneUninit; null means the kiosk is
        /// starting or stopping. Each method copies it to a local once, so a concurrent BorneUninit
        /// cannot null it midway.
        /// </summary>
        static IRemoteApp s_iApp;

        public static void BorneInit(IRemoteApp iapp)
        {
            s_iApp = iapp;
        }

        public static void BorneUninit()
        {
            s_iApp = null;
        }

        #region IRemoteOperationV2

        /// <summary>
        /// Deletes the temp folder for serverVersion if it is present. Unlike the other update
        /// calls, it returns quietly when no IRemoteApp is set or the version is rejected.
        /// </summary>
        public void BorneSoftToUpdateSendCancel(string serverVersion)
        {
            IRemoteApp iapp = s_iApp;
            if (iapp == null)
                return; // let server thinks everything is OK until completion

            string upd_temp = iapp.GetSoftUpdateTempPath() + @"\" + serverVersion;
            // serverVersion is appended after a backslash, so a value such as ..\x resolves
            // outside the temp path and an empty one equals the temp path itself; both are
            // rejected.
            if (!IsPathInsideDir(iapp.GetSoftUpdateTempPath(), upd_temp))
                return;
            if (!Directory.Exists(upd_temp))
                return;

            Directory.Delete(upd_temp, true);
        }

        #endregion

        #region IRemoteOperationV3

        /// <summary>
        /// Decides whether the server should send serverVersion. It applies updateMode and returns
        /// false when VersionCompare of the local version against serverVersion is zero or more, or
        /// when the install path already holds the version's .ver file. Otherwise it clears the
        /// update mode with null and returns true.
        /// </summary>
        public bool isBorneSoftToUpdate(string serverVersion, string updateMode, out string borneVersion)
        {
            IRemoteApp iapp = s_iApp;
            if (iapp == null)
            {
                borneVersion = null;
                return false; // No need to update, kiosk is starting or stopping
            }

            // ToString(3) keeps major, minor and build and drops the revision, so a revision-only
            // difference is not compared.
            string version = iapp.GetSoftAssembly().GetName().Version.ToString(3);
            borneVersion = version;

            if (Zenrotix.Tools.NetFileUpdate.VersionCompare(version, serverVersion) >= 0)
            {
                iapp.SetSoftUpdateMode(updateMode);
                return false; // No need to update
            }

            // The marker is looked for in the install folder that BorneSoftToUpdateSendEnd fills,
            // named V followed by serverVersion and .ver.
            string tmp_path = iapp.GetSoftUpdateInstallPath() + @"\V" + serverVersion + ".ver";
            if (File.Exists(tmp_path))
            {
                iapp.SetSoftUpdateMode(updateMode);
                return false;
            }

            iapp.SetSoftUpdateMode(null);
            return true;
        }

        #endregion




        public string BorneSoftVersion()
        {
            IRemoteApp iapp = s_iApp;
            if (iapp == null)
                return null;

            string version = iapp.GetSoftAssembly().GetName().Version.ToString(3);

            return version;
        }

        /// <summary>
        /// First transfer step: recreates an empty temp folder for serverVersion, discarding files
        /// from an earlier partial transfer. Unlike the cancel call, it throws when no IRemoteApp
        /// is set.
        /// </summary>
        public void BorneSoftToUpdateSendStart(string serverVersion)
        {
            IRemoteApp iapp = s_iApp;
            if (iapp == null)
                throw new Exception("BorneSoftToUpdateSendStart: kiosk starting or stopping");

            string upd_temp = iapp.GetSoftUpdateTempPath() + @"\" + serverVersion;
            if (!IsPathInsideDir(iapp.GetSoftUpdateTempPath(), upd_temp))
                throw new Exception("BorneSoftToUpdateSendStart: invalid version");
            if (Directory.Exists(upd_temp))
                Directory.Delete(upd_temp, true);
            Directory.CreateDirectory(upd_temp);
        }

        /// <summary>
        /// Second step, called once per file; it requires the folder made by
        /// BorneSoftToUpdateSendStart. Any failure deletes the whole temp folder and rethrows, so
        /// after one bad file the sequence must restart from BorneSoftToUpdateSendStart.
        /// </summary>
        public void BorneSoftToUpdateSend(string serverVersion, string serverFileRelativePath, byte[] serverFileContent, long serverFileContentLength)
        {
            IRemoteApp iapp = s_iApp;
            if (iapp == null)
                throw new Exception("BorneSoftToUpdateSend: kiosk starting or stopping");

            string upd_temp = iapp.GetSoftUpdateTempPath() + @"\" + serverVersion;
            if (!IsPathInsideDir(iapp.GetSoftUpdateTempPath(), upd_temp))
                throw new Exception("BorneSoftToUpdateSend: invalid version");
            if (!Directory.Exists(upd_temp))
                throw new Exception("BorneSoftToUpdateSend: version temp path not found");

            try
            {
                string tmp_file_path = upd_temp + @"\" + serverFileRelativePath;
                if (!IsPathInsideDir(upd_temp, tmp_file_path))
                    throw new Exception("BorneSoftToUpdateSend: file path outside of version temp path");
                string tmp_file_path_dir = Path.GetDirectoryName(tmp_file_path);
                if (!Directory.Exists(tmp_file_path_dir))
                    Directory.CreateDirectory(tmp_file_path_dir);
                // CreateNew fails if the same relative path was already sent, so a duplicate file
                // aborts the transfer. Only serverFileContentLength bytes are written, and the
                // check after writing compares the file size with that count.
                using (System.IO.FileStream f = new System.IO.FileStream(tmp_file_path, FileMode.CreateNew, FileAccess.Write, FileShare.None))
                {
                    f.Write(serverFileContent, 0, (int)serverFileContentLength);
                    if (f.Length != serverFileContentLength)
                        throw new Exception("BorneSoftToUpdateSend: file content has an invalid size");
                }
            }
            catch
            {
                try { Directory.Delete(upd_temp, true); }
                catch { }
                throw;
            }
        }

        /// <summary>
        /// Final step: checks the file count, swaps the temp folder in as the install folder and
        /// only then applies updateMode. On any failure the temp folder is deleted and the
        /// exception rethrown.
        /// </summary>
        public void BorneSoftToUpdateSendEnd(string serverVersion, int serverFileCount, string updateMode)
        {
            IRemoteApp iapp = s_iApp;
            if (iapp == null)
                throw new Exception("BorneSoftToUpdateSendEnd: kiosk starting or stopping");

            string upd_temp = iapp.GetSoftUpdateTempPath() + @"\" + serverVersion;
            if (!IsPathInsideDir(iapp.GetSoftUpdateTempPath(), upd_temp))
                throw new Exception("BorneSoftToUpdateSendEnd: invalid version");
            if (!Directory.Exists(upd_temp))
                throw new Exception("BorneSoftToUpdateSendEnd: version temp path not found");

            try
            {
                // The count covers files at every depth and must equal serverFileCount exactly;
                // e.g. 12 sent but 11 on disk throws.
                string[] files = Directory.GetFiles(upd_temp, "*.*", SearchOption.AllDirectories);
                if (files.Length != serverFileCount)
                    throw new Exception(string.Format("BorneSoftToUpdateSendEnd: version temp files count is invalid (server: {0}, transfered: {1})", serverFileCount, files.Length));

                string upd_path = iapp.GetSoftUpdateInstallPath();

                // retry is decremented before each attempt, so there are five attempts in all,
                // with retry at 4, 3, 2, 1 and 0. A 200 ms pause follows each of the first four
                // failures, and the fifth failure is rethrown.
                int retry = 5;
                while (true)
                {
                    retry--;
                    try
                    {
                        // Directory.Move needs the destination to be absent, so the old install
                        // folder is removed first; a failed delete or move goes to the retry.
                        if (Directory.Exists(upd_path))
                            Directory.Delete(upd_path, true);

                        Directory.Move(upd_temp, upd_path);
                        break;
                    }
                    catch
                    {
                        if (retry <= 0)
                            throw;

                        System.Threading.Thread.Sleep(200);
                    }
                }

                iapp.SetSoftUpdateMode(updateMode);
            }
            catch
            {
                try
                {
                    Directory.Delete(upd_temp, true);
                }
                catch { }
                throw;
            }
        }

        #endregion
    }
}
