// Stand-in for the TelriTia kiosk's remoting server (TelriTia.RemoteOperation), used where TelriTia (WPF) cannot run.
// Same operations, folder layout and rules as TelriTia's, on the kiosk folder (the current directory, set by Program):
//   Orders\Ready\<order>\IMAGE\*, Orders\Ready\<order>\DATA\order.xml (+ backup.pbb)   orders waiting for NorroVel
//   Orders\Archive\<order>                                                             orders NorroVel has taken
//   Shop Pictures\**                                                                   the shop's gallery images
//   ticketLogo.png (or .jpg)                                                           the slip logo ("??\ticketLogo.png")
//   TelriTia.exe                                                                       the kiosk software (its version)
//   _Update_PB_Kiosk_\Temp\<version>, _Update_PB_Kiosk_\Install                        update reception (%TEMP% on the kiosk)
// Paths received from NorroVel may use '\' (Windows): they are turned to this system's separator.
using System;
using System.Collections.Generic;
using System.IO;
using Zenrotix.InterComm;

namespace Kiosk
{
    class RemoteOperation : MarshalByRefObject, IRemoteOperationV3, IRemoteOperationV2, IRemoteOperation
    {
        public override object InitializeLifetimeService() { return null; }

        private const string c_OrderDateTagName = "DateCommande";

        private static int s_cBorneLock = 0;
        private static bool s_bBorneUnlock = false;
        private static object s_thisLock = new Object();

        private static string Local(string path)
        {
            return path.Replace('\\', Path.DirectorySeparatorChar);
        }

        public bool isBorneActive()
        {
            return true;
        }

        public bool isCmdEnCours()
        {
            return isBorneBusy();
        }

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
                    orderInfo.OrderDate = GetOrderDateFromXmlFile(Path.Combine(strOrderPath, "DATA", "order.xml"));
                    orderInfo.DirSize = GetDirectorySize(orderPath);
                    orderInfo.FileInfoList.AddRange(GetOrderFileInfo(strOrderPath, "IMAGE", false));
                    orderInfo.FileInfoList.AddRange(GetOrderFileInfo(strOrderPath, "DATA", true));
                    orderInfos.Add(orderInfo);
                }
                catch (Exception ex)
                {
                    Program.Log("GetOrdersReady: " + ex.Message);
                }
            }

            Program.Log("GetOrdersReady: " + orderInfos.Count + " order(s)");
            return orderInfos;
        }

        /// <summary>The text of the first DateCommande element of order.xml; the file is opened unshared, so an order still being written is skipped.</summary>
        private DateTime GetOrderDateFromXmlFile(string fpath)
        {
            using (FileStream fsSource = new FileStream(fpath, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            {
                string txtFile = new StreamReader(fsSource).ReadToEnd();

                string tagStart = string.Concat("<", c_OrderDateTagName, ">");
                string tagEnd = string.Concat("</", c_OrderDateTagName, ">");

                int iStart = txtFile.IndexOf(tagStart);
                if (iStart < 0)
                    throw new Exception("Internal error: GetOrderDateFromXmlFile / tag " + c_OrderDateTagName + " not found");
                int iDateStart = iStart + tagStart.Length;
                int iEnd = txtFile.IndexOf(tagEnd, iDateStart);
                if (iEnd < 0)
                    throw new Exception("Internal error: GetOrderDateFromXmlFile / tag /" + c_OrderDateTagName + " not found");

                string orderDate = txtFile.Substring(iDateStart, iEnd - iDateStart);
                if (string.IsNullOrEmpty(orderDate))
                    throw new Exception("Internal error: GetOrderDateFromXmlFile / date invalid");
                return DateTime.Parse(orderDate);
            }
        }

        /// <summary>The whole file, or null when it can't be read or lies outside the order folder.</summary>
        public byte[] GetOrderFileData(string orderName, string fileRelativePath)
        {
            try
            {
                string orderReadyDir = Path.Combine("Orders", "Ready");
                string orderPath = Path.Combine(orderReadyDir, orderName);
                string photoFile = Path.Combine(orderPath, Local(fileRelativePath));
                if (!IsPathInsideDir(orderReadyDir, orderPath) || !IsPathInsideDir(orderPath, photoFile))
                    throw new ArgumentException("GetOrderFileData: path outside of order directory");

                Program.Log("GetOrderFileData: " + photoFile);
                return File.ReadAllBytes(photoFile);
            }
            catch (Exception ex)
            {
                Program.Log("GetOrderFileData: " + ex.Message);
                return null;
            }
        }

        /// <summary>Moves Orders\Ready\order to Orders\Archive\order.</summary>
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
                bool bRes = !Directory.Exists(orderPath) && Directory.Exists(orderArchivePath);
                Program.Log("ArchiveOrder: " + orderName + " -> " + bRes);
                return bRes;
            }
            catch (Exception ex)
            {
                Program.Log("ArchiveOrder: " + ex.Message);
                return false;
            }
        }

        private static bool IsPathInsideDir(string baseDir, string path)
        {
            string fullBase = Path.GetFullPath(baseDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase);
        }

        static List<OrderFileInfo> GetOrderFileInfo(string path, string parentDir, bool bRequired)
        {
            string dirPhoto = Path.Combine(path, parentDir);
            List<OrderFileInfo> orderFileInfos = new List<OrderFileInfo>();

            if (!bRequired && !Directory.Exists(dirPhoto))
                return orderFileInfos;

            foreach (string strFile in Directory.GetFiles(dirPhoto))
            {
                FileInfo fi = new FileInfo(strFile);
                orderFileInfos.Add(new OrderFileInfo(Path.Combine(parentDir, fi.Name), fi.Length));
            }
            return orderFileInfos;
        }

        static long GetDirectorySize(string p)
        {
            long size = 0;
            foreach (string name in Directory.GetFiles(p, "*", SearchOption.AllDirectories))
                size += new FileInfo(name).Length;
            return size;
        }

        #region photo

        /// <summary>The files under Shop Pictures, and the slip logo of the kiosk folder as "??\ticketLogo.png".</summary>
        public List<PhotoFileInfo> GetPhotoFileInfos()
        {
            List<PhotoFileInfo> pfis = GetPhotoFileInfos("Shop Pictures");

            string imgFilename;
            if (Program.ExeImageExists("ticketLogo", out imgFilename))
                pfis.Add(new PhotoFileInfo(imgFilename, @"??\ticketLogo.png"));

            Program.Log("GetPhotoFileInfos: " + pfis.Count + " file(s)");
            return pfis;
        }

        public List<PhotoFileInfo> GetPhotoFileInfos(string rootDir)
        {
            List<PhotoFileInfo> photoinfos = new List<PhotoFileInfo>();
            if (!Directory.Exists(rootDir))
            {
                Directory.CreateDirectory(rootDir);
                return photoinfos;
            }

            string relPath = new DirectoryInfo(rootDir).FullName;
            foreach (string file in Zenrotix.Tools.Util.GetFiles(rootDir, true))
                photoinfos.Add(new PhotoFileInfo(new FileInfo(file).FullName, relPath));

            return photoinfos;
        }

        public void SupprimerPhotoFile(List<PhotoFileInfo> aSupprimer)
        {
            SupprimerPhotoFile(aSupprimer, "Shop Pictures");
        }

        /// <summary>Deletes the listed files, then the folders left empty (deepest first).</summary>
        public void SupprimerPhotoFile(List<PhotoFileInfo> aSupprimer, string rootDir)
        {
            foreach (PhotoFileInfo pfi in aSupprimer)
            {
                string imgPath;
                string baseDir;

                //remplace le ?? exe
                if (pfi.RelPathImg.StartsWith(@"??"))
                {
                    imgPath = Local(pfi.RelPathImg.Replace(@"??", Program.ExeDir));
                    baseDir = Program.ExeDir;
                }
                else
                {
                    imgPath = rootDir + Local(pfi.RelPathImg);
                    baseDir = rootDir;
                }

                if (!IsPathInsideDir(baseDir, imgPath))
                    continue;

                if (File.Exists(imgPath))
                {
                    File.Delete(imgPath);
                    Program.Log("SupprimerPhotoFile: " + imgPath);
                }
            }

            string[] dirs = Directory.GetDirectories(rootDir, "*", SearchOption.AllDirectories);
            Array.Sort(dirs, new Comparison<string>(ComparePathDir));
            Array.Reverse(dirs);
            foreach (string dir in dirs)
                if (Directory.GetFiles(dir, "*", SearchOption.AllDirectories).Length == 0)
                    Directory.Delete(dir);
        }

        private static int ComparePathDir(string x, string y)
        {
            if (x == null)
                return y == null ? 0 : -1;
            if (y == null)
                return 1;

            return x.Split(Path.DirectorySeparatorChar).Length.CompareTo(y.Split(Path.DirectorySeparatorChar).Length);
        }

        public void AjouterPhotoFile(List<FileTransfert> aAjouter)
        {
            AjouterPhotoFile(aAjouter, "Shop Pictures");
        }

        /// <summary>Writes each file under Shop Pictures ("??\..." into the kiosk folder), creating its folders.</summary>
        public void AjouterPhotoFile(List<FileTransfert> aAjouter, string rootDir)
        {
            //crée le répertoir shop pictures s'il n'existe pas
            if (!Directory.Exists(rootDir))
                Directory.CreateDirectory(rootDir);

            foreach (FileTransfert file in aAjouter)
            {
                string filename;
                string baseDir;

                //remplace le ?? dir exe
                if (file.RelPath.StartsWith(@"??"))
                {
                    filename = Local(file.RelPath.Replace(@"??", Program.ExeDir));
                    baseDir = Program.ExeDir;
                }
                else
                {
                    filename = rootDir + Local(file.RelPath);
                    baseDir = rootDir;
                }

                if (!IsPathInsideDir(baseDir, filename))
                    continue;

                string diryname = Path.GetDirectoryName(filename);
                if (!Directory.Exists(diryname) && diryname != "")
                    Directory.CreateDirectory(diryname);

                Zenrotix.Tools.Util.Write(filename, file.Data);
                Program.Log("AjouterPhotoFile: " + filename);
            }
        }
        #endregion

        #region Borne Waiting Pwd

        public bool isBorneWaitingPwd()
        {
            return s_cBorneLock > 0;
        }

        public void BorneWaitingPwdUnlock()
        {
            //no exception, could be called from many thread
            lock (s_thisLock)
            {
                if (s_cBorneLock <= 0)
                    return;

                s_bBorneUnlock = true;
            }
            Program.Log("BorneWaitingPwdUnlock: unlock asked");
        }

        public static void BorneWaitingPwdInc()
        {
            lock (s_thisLock)
            {
                s_cBorneLock++;
                s_bBorneUnlock = false;
            }
        }

        public static void BorneWaitingPwdDec()
        {
            lock (s_thisLock)
            {
                s_cBorneLock--;
                s_bBorneUnlock = false;
            }
        }

        public static bool NorroVelUnlockAsked { get { return s_bBorneUnlock; } }

        /// <summary>True while the kiosk waits for a password (the kiosk's own order screens are not part of the stand-in).</summary>
        public static bool isBorneBusy()
        {
            return s_cBorneLock > 0;
        }
        #endregion

        #region client update

        public void BorneSoftToUpdateSendCancel(string serverVersion)
        {
            string upd_temp = Path.Combine(Program.SoftUpdateTempPath, serverVersion);
            if (!IsPathInsideDir(Program.SoftUpdateTempPath, upd_temp))
                return;
            if (!Directory.Exists(upd_temp))
                return;

            Directory.Delete(upd_temp, true);
            Program.Log("BorneSoftToUpdateSendCancel: " + serverVersion);
        }

        /// <summary>True when the kiosk software is older than serverVersion and that version is not already received.</summary>
        public bool isBorneSoftToUpdate(string serverVersion, string updateMode, out string borneVersion)
        {
            string version = Program.SoftVersion();
            borneVersion = version;
            if (version == null)
                return false; // no kiosk software in the folder

            if (Zenrotix.Tools.NetFileUpdate.VersionCompare(version, serverVersion) >= 0)
            {
                Program.SetSoftUpdateMode(updateMode);
                return false; // No need to update
            }

            string tmp_path = Path.Combine(Program.SoftUpdateInstallPath, "V" + serverVersion + ".ver");
            if (File.Exists(tmp_path))
            {
                Program.SetSoftUpdateMode(updateMode);
                return false;
            }

            Program.SetSoftUpdateMode(null);
            return true;
        }

        public string BorneSoftVersion()
        {
            return Program.SoftVersion();
        }

        public void BorneSoftToUpdateSendStart(string serverVersion)
        {
            string upd_temp = Path.Combine(Program.SoftUpdateTempPath, serverVersion);
            if (!IsPathInsideDir(Program.SoftUpdateTempPath, upd_temp))
                throw new Exception("BorneSoftToUpdateSendStart: invalid version");
            if (Directory.Exists(upd_temp))
                Directory.Delete(upd_temp, true);
            Directory.CreateDirectory(upd_temp);
            Program.Log("BorneSoftToUpdateSendStart: " + serverVersion);
        }

        public void BorneSoftToUpdateSend(string serverVersion, string serverFileRelativePath, byte[] serverFileContent, long serverFileContentLength)
        {
            string upd_temp = Path.Combine(Program.SoftUpdateTempPath, serverVersion);
            if (!IsPathInsideDir(Program.SoftUpdateTempPath, upd_temp))
                throw new Exception("BorneSoftToUpdateSend: invalid version");
            if (!Directory.Exists(upd_temp))
                throw new Exception("BorneSoftToUpdateSend: version temp path not found");

            try
            {
                string tmp_file_path = Path.Combine(upd_temp, Local(serverFileRelativePath));
                if (!IsPathInsideDir(upd_temp, tmp_file_path))
                    throw new Exception("BorneSoftToUpdateSend: file path outside of version temp path");
                string tmp_file_path_dir = Path.GetDirectoryName(tmp_file_path);
                if (!Directory.Exists(tmp_file_path_dir))
                    Directory.CreateDirectory(tmp_file_path_dir);
                using (FileStream f = new FileStream(tmp_file_path, FileMode.CreateNew, FileAccess.Write, FileShare.None))
                {
                    f.Write(serverFileContent, 0, (int)serverFileContentLength);
                    if (f.Length != serverFileContentLength)
                        throw new Exception("BorneSoftToUpdateSend: file content has an invalid size");
                }
                Program.Log("BorneSoftToUpdateSend: " + tmp_file_path);
            }
            catch
            {
                try { Directory.Delete(upd_temp, true); }
                catch { }
                throw;
            }
        }

        /// <summary>Checks the file count, makes the received version the Install folder, then applies the update mode.</summary>
        public void BorneSoftToUpdateSendEnd(string serverVersion, int serverFileCount, string updateMode)
        {
            string upd_temp = Path.Combine(Program.SoftUpdateTempPath, serverVersion);
            if (!IsPathInsideDir(Program.SoftUpdateTempPath, upd_temp))
                throw new Exception("BorneSoftToUpdateSendEnd: invalid version");
            if (!Directory.Exists(upd_temp))
                throw new Exception("BorneSoftToUpdateSendEnd: version temp path not found");

            try
            {
                string[] files = Directory.GetFiles(upd_temp, "*.*", SearchOption.AllDirectories);
                if (files.Length != serverFileCount)
                    throw new Exception(string.Format("BorneSoftToUpdateSendEnd: version temp files count is invalid (server: {0}, transfered: {1})", serverFileCount, files.Length));

                string upd_path = Program.SoftUpdateInstallPath;

                int retry = 5;
                while (true)
                {
                    retry--;
                    try
                    {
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
                Program.Log("BorneSoftToUpdateSendEnd: " + serverVersion + " received (" + files.Length + " files)");

                Program.SetSoftUpdateMode(updateMode);
            }
            catch
            {
                try { Directory.Delete(upd_temp, true); }
                catch { }
                throw;
            }
        }

        #endregion
    }
}
