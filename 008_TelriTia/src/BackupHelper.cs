/*
 * Stores order contexts as serialized backup files and restores them. A static constructor fixes a
 * backup folder beside the executable, and that folder holds a standard auto-save slot and an
 * error copy of it. Kiosk backups go on a given drive, arranged by photographer id and order type,
 * with one file per day. Saves in the image format copy every referenced image into a ".images"
 * folder beside the file and rewrite the context's paths to those copies, and loads rewrite them
 * back through the same image-visiting callback. The open and save dialogs, their filter indexes
 * and the extension checks share the two extension fields, so all of them must stay consistent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenrotix.TelriTia.Tools;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Forms;
using Zenrotix.TelriTia.ServiceClient.Service;

namespace TelriTia
{
    public class BackupHelper
    {
        /// <summary>
        /// KioskSave deletes the file named after a kiosk backup plus this suffix after each
        /// successful kiosk save.
        /// </summary>
        public const string BackupExtensionLoaded = ".ldd";

        /// <summary>
        /// Set once by the static constructor, and every auto-save path is built inside it.
        /// </summary>
        private static string _backupPath = "";
        private static string _autoSavePath = "";
        private static string _autoSaveErrorPath = "";
        /// <summary>
        /// ofd_FileOk and SaveFormatFromFile compare against these after lowering the file's
        /// extension, so both values must stay lowercase to match.
        /// </summary>
        private static string _backupsExtension = ".pbb";
        private static string _backupsExtensionWithImage = ".pbf";

        public static string BackupPath { get { return _backupPath; } }
        public static string BackupExtension { get { return _backupsExtension; } }
        public static string BackupExtensionWithImage { get { return _backupsExtensionWithImage; } }

        /// <summary>
        /// Takes the photographer id from the selected product, or from the selected print when no
        /// product is selected, so one of the two must be set. The current date becomes part of the
        /// file name.
        /// </summary>
        public static string KioskSavePath(string drivePath, CommandeContext cmd)
        {
            DateTime dt = System.DateTime.Now;
            if (cmd.ProduitSelectionne == null)
                return BackupHelper.KioskSavePath(drivePath, cmd.TirageSelectionne.PhotographeId, cmd.TypeCommande, dt);
            return BackupHelper.KioskSavePath(drivePath, cmd.ProduitSelectionne.PhotographeId, cmd.TypeCommande, dt);
        }
        /// <summary>
        /// Builds the folder without a trailing separator. For example, drive "E:", id 42 and an
        /// Album order give "E:\TelriTia backup\42\Album" with Windows separators. Any order type
        /// other than Album or Template falls into "Print". A null or empty drive throws.
        /// </summary>
        public static string KioskSaveDir(string drivePath, int photId, Zenrotix.TelriTia.ServiceClient.Service.Commande.TypeCommande typeCmd)
        {
            if (string.IsNullOrEmpty(drivePath))
                throw new Exception("KioskSavePath: invalid drive path");

            if (!drivePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                drivePath += Path.DirectorySeparatorChar;

            drivePath += "TelriTia backup" + Path.DirectorySeparatorChar + photId.ToString() + Path.DirectorySeparatorChar;
            if (typeCmd == Zenrotix.TelriTia.ServiceClient.Service.Commande.TypeCommande.Album)
                drivePath += "Album";
            else if (typeCmd == Zenrotix.TelriTia.ServiceClient.Service.Commande.TypeCommande.Template)
                drivePath += "Template";
            else
                drivePath += "Print";

            return drivePath;
        }
        /// <summary>
        /// Appends the date in yyyy-MM-dd form plus the image-backup extension, so all saves on the
        /// same day for one photographer and order type resolve to the same path.
        /// </summary>
        public static string KioskSavePath(string drivePath, int photId, Zenrotix.TelriTia.ServiceClient.Service.Commande.TypeCommande typeCmd, DateTime dt)
        {
            drivePath = KioskSaveDir(drivePath, photId, typeCmd);
            drivePath += Path.DirectorySeparatorChar;
            drivePath += dt.ToString("yyyy-MM-dd");
            drivePath += BackupHelper.BackupExtensionWithImage;

            return drivePath;
        }

        /// <summary>
        /// Returns null when the folder is missing or holds no image backups. Otherwise it returns
        /// the file that sorts last, ignoring case.
        /// </summary>
        public static string KioskSavePathDetect(string drivePath, int photId, Zenrotix.TelriTia.ServiceClient.Service.Commande.TypeCommande typeCmd)
        {
            string dir = KioskSaveDir(drivePath, photId, typeCmd);
            if (!Directory.Exists(dir))
                return null;

            string[] files = Directory.GetFiles(dir, "*" + BackupExtensionWithImage);
            string lastSave = null;
            // Because the names are yyyy-MM-dd dates, sorting them as text matches calendar order,
            // so the last name in sort order is the newest day.
            foreach (string file in files)
            {
                if (lastSave == null)
                    lastSave = file;
                else if (string.Compare(file, lastSave, true) > 0)
                    lastSave = file;
            }
            return lastSave;
        }
        /// <summary>
        /// Creates the dated folder if needed, then saves with images. A failed save returns false
        /// before the marker file is touched.
        /// </summary>
        public static bool KioskSave(string drivePath, CommandeContext cmd)
        {
            string filePath = KioskSavePath(drivePath, cmd);
            if (!Directory.Exists(Path.GetDirectoryName(filePath)))
                Directory.CreateDirectory(Path.GetDirectoryName(filePath));

            if (!BackupHelper.Save(cmd, filePath, BackupHelper.SaveFormat.PBfileAndImage))
                return false;

            // Force reloading files
            string filelockName = filePath + BackupExtensionLoaded;
            if (File.Exists(filelockName))
            {
                // A marker that cannot be deleted is ignored, and the save still reports success.
                try
                {
                    File.Delete(filelockName);
                }
                catch { }
            }
            return true;
        }

        /// <summary>
        /// Runs before the first use of any static member and creates the backup folder. An
        /// exception here makes the type unusable for the rest of the process.
        /// </summary>
        static BackupHelper()
        {
            _backupPath = Path.Combine(System.Windows.Forms.Application.StartupPath, "BackupTelriTia");
            if (!Directory.Exists(_backupPath))
                Directory.CreateDirectory(_backupPath);

            _autoSavePath = Path.Combine(_backupPath, "Autobackup" + _backupsExtension);
            _autoSaveErrorPath = Path.Combine(_backupPath, "AutobackupError" + _backupsExtension);
        }

        /// <summary>
        /// The error copy takes precedence, so ERROR is returned whenever it exists, even if a
        /// standard auto-save also exists.
        /// </summary>
        public static AutoSaveType AutoSaveExists()
        {
            bool exiError = _autoSaveErrorPath != null && _autoSaveErrorPath != "" && File.Exists(_autoSaveErrorPath);
            bool exiStd = _autoSavePath != null && _autoSavePath != "" && File.Exists(_autoSavePath);

            if (exiError)
                return AutoSaveType.ERROR;
            else if (exiStd)
                return AutoSaveType.STANDARD;
            else
                return AutoSaveType.NONE;
        }

        /// <summary>
        /// Returns true when at least one file was deleted. Any exception returns false, even if
        /// the first file was already gone by then.
        /// </summary>
        public static bool DeleteAutoSave()
        {
            try
            {
                bool delete = false;
                if (_autoSavePath != null && _autoSavePath != "" && File.Exists(_autoSavePath))
                {
                    File.Delete(_autoSavePath);
                    delete = true;
                }
                if (_autoSaveErrorPath != null && _autoSaveErrorPath != "" && File.Exists(_autoSaveErrorPath))
                {
                    File.Delete(_autoSaveErrorPath);
                    delete = true;
                }

                return delete;
            }
            catch
            {
                // Do nothing
            }

            return false;
        }

        public static OpenFileDialog CreateOpenFileDialog()
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.InitialDirectory = BackupHelper.BackupPath;
            ofd.Multiselect = false;
            ofd.RestoreDirectory = true;
            // One filter entry lists both backup extensions. The FileOk handler repeats the
            // extension check and also checks the file content.
            ofd.Filter = App.TRANSLATOR.GetTranslation("App.Message.TitreChargementFiltre") + "|*" + BackupHelper._backupsExtensionWithImage + ";*" + BackupHelper._backupsExtension;
            ofd.FilterIndex = 0;
            ofd.Title = App.TRANSLATOR.GetTranslation("App.Message.TitreChargementSauvegarde");
            ofd.FileOk += new System.ComponentModel.CancelEventHandler(ofd_FileOk);
            return ofd;
        }

        /// <summary>
        /// Setting Cancel keeps the dialog open on the chosen file. The file is accepted only if
        /// one of its first two lines contains the product name in any case.
        /// </summary>
        private static void ofd_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            OpenFileDialog ofd = sender as OpenFileDialog;

            // Lowering the extension makes ".PBF" match, provided the fields stay lowercase.
            string extension = System.IO.Path.GetExtension(ofd.FileName).ToLower();
            if (extension != BackupExtension && extension != BackupExtensionWithImage)
            {
                e.Cancel = true;
                return;
            }

            StreamReader sr = null;
            try
            {
                sr = new StreamReader(ofd.FileName);
                int i = 0;
                bool hasTelriTia = false;

                // Reads at most two lines and stops early on a match.
                while (i < 2 && !hasTelriTia)
                {
                    string line = sr.ReadLine();
                    if (line.ToUpper().Contains("TELRITIA"))
                        hasTelriTia = true;
                    i++;
                }

                if (!hasTelriTia)
                {
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                App.SendExceptionToWebServiceLog(ex);
            }
            finally
            {
                if (sr != null)
                    sr.Close();
            }
        }

        /// <summary>
        /// AddExtension is off, so the extension is added later by SaveFormatFromFile, which uses
        /// the chosen filter index.
        /// </summary>
        public static SaveFileDialog CreateSaveFileDialog()
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.InitialDirectory = BackupHelper.BackupPath;
            sfd.RestoreDirectory = true;
            sfd.AddExtension = false;
            sfd.DefaultExt = null;
            sfd.Filter = App.TRANSLATOR.GetTranslation("App.Message.TitreEnregistrementFiltreAvecImages") + "|*" + BackupHelper._backupsExtensionWithImage + "|" + App.TRANSLATOR.GetTranslation("App.Message.TitreEnregistrementFiltreSansImages") + "|*" + BackupHelper._backupsExtension;
            // Filter indexes are 1-based, so index 1 is the first entry, the format with images,
            // which is what SaveFormatFromFilterIndex maps 1 to.
            sfd.FilterIndex = 1;
            sfd.Title = App.TRANSLATOR.GetTranslation("App.Message.TitreEnregistrementSauvegarde");
            sfd.FileOk += new System.ComponentModel.CancelEventHandler(sfd_FileOk);

            return sfd;
        }

        public enum SaveFormat
        {
            PBfileOnly = 0,
            PBfileAndImage = 1,
        }

        /// <summary>
        /// If the name already ends in either backup extension, in any case, that format wins over
        /// the default. Otherwise the default's extension is appended through the ref parameter.
        /// For example, "order" with PBfileOnly becomes "order.pbb", and "order.txt" becomes
        /// "order.txt.pbb".
        /// </summary>
        public static SaveFormat SaveFormatFromFile(ref string filename, SaveFormat dflt)
        {
            string ex = Path.GetExtension(filename);
            if (ex != null)
            {
                if (ex.ToLower() == _backupsExtensionWithImage)
                    return SaveFormat.PBfileAndImage;
                else if (ex.ToLower() == _backupsExtension)
                    return SaveFormat.PBfileOnly;
            }
            filename += SaveFormatToExt(dflt);
            return dflt;
        }
        public static string SaveFormatToExt(SaveFormat fmt)
        {
            switch (fmt)
            {
                case SaveFormat.PBfileAndImage: return _backupsExtensionWithImage;
                case SaveFormat.PBfileOnly: return _backupsExtension;
                // Reached only for a value that is not one of the two enum members.
                default: throw new Exception("Invalid backup format");
            }
        }
        /// <summary>
        /// Matches the save dialog's 1-based filter order, and every index other than 1 means the
        /// format without images.
        /// </summary>
        public static SaveFormat SaveFormatFromFilterIndex(int idx)
        {
            if (idx == 1)
                return SaveFormat.PBfileAndImage;
            return SaveFormat.PBfileOnly;
        }
        public static SaveFormat SaveFormatFromFileAndFilterIndex(ref string filename, int idx)
        {
            return SaveFormatFromFile(ref filename, SaveFormatFromFilterIndex(idx));
        }

        /// <summary>
        /// Attached by CreateSaveFileDialog but empty, so the save dialog never rejects a name.
        /// </summary>
        private static void sfd_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        /// <summary>
        /// Returns null both for a missing file and for any failure, which is logged. Image paths
        /// are rewritten toward the backup's ".images" folder before the context is flagged as
        /// reloaded.
        /// </summary>
        public static CommandeContext Load(string filename)
        {
            try
            {
                // Check the file
                if (File.Exists(filename))
                {
                    CommandeContext cmd = (CommandeContext)Zenrotix.Tools.BinarySerializer.Deserialize(filename);
                    ReloadImagesFromPbFile(cmd, filename);
                    cmd.CommandeRechargee = true;

                    return cmd;
                }
                else
                    return null;
            }
            catch (Exception e)
            {
                App.SendExceptionToWebServiceLog(e);
                if (App.LOGGER.IsErrorEnabled)
                    App.LOGGER.Info("ERROR : BackupHelper : Load", e);
            }

            return null;
        }

        /// <summary>
        /// Moves the current auto-save aside, writes the new one, and removes the aside copy only
        /// after success. For example, if "Autobackup.pbs" and "Autobackup(1).pbs" already exist,
        /// the aside name becomes "Autobackup(2).pbs".
        /// </summary>
        public static bool AutoSave(CommandeContext cmd)
        {
            // If a backup still exists, the file is moved aside
            string autoSaveRecedent = "";
            if (File.Exists(_autoSavePath))
            {
                try
                {
                    autoSaveRecedent = Path.Combine(_backupPath, "Autobackup.pbs");
                    int i = 1;
                    while (File.Exists(autoSaveRecedent))
                    {
                        autoSaveRecedent = Path.Combine(_backupPath, "Autobackup(" + i.ToString() + ").pbs");
                        i++;
                    }
                    File.Move(_autoSavePath, autoSaveRecedent);
                }
                catch (Exception e)
                {
                    App.SendExceptionToWebServiceLog(e);
                }
            }

            // Auto-saves never copy images, so the context keeps its original image paths.
            string fileName = _autoSavePath;
            if (!BackupHelper.Save(cmd, fileName, SaveFormat.PBfileOnly))
            {
                // restore if unsucceed
                if(autoSaveRecedent != "")
                    File.Move(autoSaveRecedent, _autoSavePath);
                return false;
            }

            // Remove the old file
            if(autoSaveRecedent != "")
            {
                try
                {
                    File.Delete(autoSaveRecedent);
                }
                catch (Exception e)
                {
                    App.SendExceptionToWebServiceLog(e);
                }
            }

            _lastAutoSaveDate = System.DateTime.Now;

            return true;
        }

        private static DateTime _lastAutoSaveDate = new DateTime();

        /// <summary>
        /// Copies the standard auto-save over any earlier error copy. From then on, AutoSaveExists
        /// reports ERROR and AutoLoad prefers that copy. Returns false when there is no standard
        /// auto-save or the copy fails.
        /// </summary>
        public static bool SetAutoBackupError()
        {
            bool exiStd = _autoSavePath != null && _autoSavePath != "" && File.Exists(_autoSavePath);

            if (exiStd)
            {
                try
                {
                    File.Copy(_autoSavePath, _autoSaveErrorPath, true);
                    return true;
                }
                catch (Exception e)
                {
                    App.SendExceptionToWebServiceLog(e);
                }
            }

            return false;
        }
        /// <summary>
        /// Guards HandleAutoLoad against being called again while it runs, for example from the
        /// message loop of its modal box. Such calls return immediately.
        /// </summary>
        static bool _inhandleAutoLoad = false;
        public static void HandleAutoLoad(Page pg)
        {
            if (_inhandleAutoLoad)
                return;
            _inhandleAutoLoad = true;
            try
            {
                AutoSaveType resCheck = BackupHelper.AutoSaveExists();
                if (resCheck != AutoSaveType.NONE)
                {
                    // Only the standard case shows the notice, and the error case goes straight to
                    // the event.
                    if (resCheck == AutoSaveType.STANDARD)
                        System.Windows.MessageBox.Show(
                            App.TRANSLATOR.GetTranslation("App.Message.InfoPresenceSauvegardeAutoRechargement"),
                            App.TRANSLATOR.GetTranslation("App.Message.TitrePresenceSauvegardeAutoRechargement"),
                            System.Windows.MessageBoxButton.OK,
                            System.Windows.MessageBoxImage.Asterisk);

                    // Raise event for 2 case of auto loading
                    if (pg is PageAccueil)
                        pg.RaiseEvent(new RoutedEventArgs(UserControlAccueil.RecordsEvent, resCheck));
                    if (pg is PageAccueilBorne)
                        pg.RaiseEvent(new RoutedEventArgs(UserControlHeaderPage.RecordsEvent, resCheck));
                }
            }
            finally
            {
                _inhandleAutoLoad = false;
            }
        }

        /// <summary>
        /// Uses the same priority as AutoSaveExists, error copy first. A file that fails to load
        /// yields null without trying the other file.
        /// </summary>
        public static CommandeContext AutoLoad()
        {
            if (_autoSaveErrorPath != null && File.Exists(_autoSaveErrorPath))
                return BackupHelper.Load(_autoSaveErrorPath);
            else if (_autoSavePath != null && File.Exists(_autoSavePath))
                return BackupHelper.Load(_autoSavePath);

            return null;
        }

        /// <summary>
        /// Images are copied first because the copying rewrites the context's image paths through
        /// ref, and the serialized context must hold those rewritten paths. Any exception,
        /// including one raised after images were copied, returns false.
        /// </summary>
        public static bool Save(CommandeContext cmd, string filename, SaveFormat fmt)
        {
            try
            {
                if (fmt == SaveFormat.PBfileAndImage)
                    SaveImagesForPbFile(cmd, filename);

                Zenrotix.Tools.BinarySerializer.Serialize(filename, cmd);

                return true;
            }
            catch(Exception e)
            {
                App.SendExceptionToWebServiceLog(e);
                if (App.LOGGER.IsErrorEnabled)
                    App.LOGGER.Info("ERROR : BackupHelper : Save", e);
            }

            return false;
        }

        /// <summary>
        /// The file name may gain an extension that depends on the dialog's filter index before
        /// saving.
        /// </summary>
        public static bool Save(CommandeContext cmd, System.Windows.Forms.SaveFileDialog sfd)
        {
            string filename = sfd.FileName;
            SaveFormat fmt = SaveFormatFromFileAndFilterIndex(ref filename, sfd.FilterIndex);
            return Save(cmd, filename, fmt);
        }

        /// <summary>
        /// Walks every image path of a context during a save. It copies each image once into the
        /// backup's image folder and records the mapping from each original path to its copy.
        /// </summary>
        private class saveImagesForPbFileInfo : CommandeContext.IImageUsedEnum
        {
            private string m_fdir;
            /// <summary>
            /// The keys are original paths and the values are the destination files. CleanFolder
            /// keeps exactly the values.
            /// </summary>
            private Dictionary<string, string> m_arrImg = new Dictionary<string, string>();
            public saveImagesForPbFileInfo(string fdir)
            {
                m_fdir = fdir;
            }
            public bool onImageUsed(ref string path)
            {
                if (string.IsNullOrEmpty(path))
                    return true;
                
                // An image referenced more than once reuses its first copy.
                if (m_arrImg.ContainsKey(path))
                {
                    path = m_arrImg[path];
                    return true;
                }
                string baseFilename = Path.GetFileName(path);
                string baseFileWithoutExtension = null;
                string baseFileExtension = null;

                string destFile = Path.Combine(m_fdir, baseFilename);
                // An image that already sits in this folder, as after reloading a backup and
                // saving it again, stays where it is, unless another image has already claimed
                // that file.
                if (path == destFile && !m_arrImg.ContainsValue(destFile))
                {
                    m_arrImg.Add(path, destFile);
                    path = destFile;
                    return true;
                }
                
                // Chooses a free name. For example, if "photo.jpg" exists it tries "photo-1.jpg",
                // then "photo-2.jpg". The name without extension and the extension are computed
                // only on the first collision.
                int idx = 0;
                while(File.Exists(destFile))
                {
                    if (++idx == 1)
                    {
                        baseFileWithoutExtension = Path.GetFileNameWithoutExtension(baseFilename);
                        baseFileExtension = Path.GetExtension(baseFilename);
                    }
                    baseFilename = baseFileWithoutExtension + "-" + idx.ToString();
                    if (baseFileExtension != null)
                        baseFilename += baseFileExtension;
                    destFile = Path.Combine(m_fdir, baseFilename);
                }
                
                // Copies without overwriting, because the loop has ensured the destination does
                // not exist yet.
                File.Copy(path, destFile);
                m_arrImg.Add(path, destFile);
                path = destFile;

                return true;
            }
            /// <summary>
            /// Deletes every file in the folder that this save did not map, including stale images
            /// from earlier saves under the same name. It must run after the whole enumeration has
            /// finished.
            /// </summary>
            public void CleanFolder()
            {
                List<string> paths = Directory.GetFiles(m_fdir).ToList();
                foreach (string path in paths)
                {
                    if (!m_arrImg.ContainsValue(path))
                        File.Delete(path);
                }
            }
        }
        /// <summary>
        /// Rewrites each image path during a load. The copy in the image folder is preferred, then
        /// a folder beside it named after the image's original parent folder. Otherwise the path
        /// stays unchanged, and every call returns true.
        /// </summary>
        private class loadImagesFromPbFileInfo : CommandeContext.IImageUsedEnum
        {
            private string m_fdir;
            public loadImagesFromPbFileInfo(string fdir)
            {
                m_fdir = fdir;
            }
            public bool onImageUsed(ref string path)
            {
                if (string.IsNullOrEmpty(path))
                    return true;

                // Catch the files located in .images directory
                string destFile = Path.Combine(m_fdir, Path.GetFileName(path));

                if (File.Exists(destFile))
                {
                    path = destFile;
                    return true;
                }

                // Look for the image in a sibling directory named after its original folder
                destFile = Path.Combine(Path.GetDirectoryName(m_fdir), Path.GetFileName(Path.GetDirectoryName(path)) + @"\" + Path.GetFileName(path));
                if (File.Exists(destFile))
                {
                    path = destFile;
                    return true;
                }

                return true;
            }
        }

        /// <summary>
        /// The image folder sits beside the backup file and takes its name without extension. For
        /// example, "D:\b\order.pbf" uses "D:\b\order.images".
        /// </summary>
        public static void SaveImagesForPbFile(CommandeContext cmd, string filename)
        {
            string fdir = Path.Combine(Path.GetDirectoryName(filename), Path.GetFileNameWithoutExtension(filename));
            fdir += ".images";
            if (!Directory.Exists(fdir))
                Directory.CreateDirectory(fdir);

            saveImagesForPbFileInfo ifo = new saveImagesForPbFileInfo(fdir);
            cmd.ImageUsedEnum(ifo);
            ifo.CleanFolder();
        }
		
        /// <summary>
        /// Does not create the folder. If it is missing, each path falls through to the
        /// sibling-folder lookup or stays unchanged.
        /// </summary>
        public static void ReloadImagesFromPbFile(CommandeContext cmd, string filename)
        {
            string fdir = Path.Combine(Path.GetDirectoryName(filename), Path.GetFileNameWithoutExtension(filename));
            fdir += ".images";

            cmd.ImageUsedEnum(new loadImagesFromPbFileInfo(fdir));
        }
		
        /// <summary>
        /// Builds a path in the same backup folder as the static constructor, padding the id to
        /// seven digits. For example, 42 gives "CMD_0000042.pbb".
        /// </summary>
        public static string GetCommandFileName(int idCmd)
        {
            string path = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "BackupTelriTia");
            string filename = System.IO.Path.Combine(path, "CMD_" + idCmd.ToString("0000000") + BackupHelper._backupsExtension);
            return filename;
        }
    }
}
