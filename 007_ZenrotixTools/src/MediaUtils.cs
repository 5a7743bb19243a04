using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Drives of the machine and their photo files, as the kiosk shows them: removable media inserted by the customer,
/// copied to a temporary folder ("retrieved") before the media is taken out.
/// A file keeps its virtual path (Vpath: its path on the media) once retrieved.
/// In the global namespace, where the kiosk's code finds it (MediaUtils.X, or its types through "using static MediaUtils").
/// </summary>
public class MediaUtils
{
    public enum PBDriveType { Removable, CDRom, Fixed, Network, BlueTooth }

    private static readonly string[] IMAGE_EXTENSIONS = { ".jpg", ".jpeg", ".png", ".bmp", ".tif", ".tiff", ".gif" };

    // drives present when the program started: not the customer's
    private static List<PBDriveInfo> s_startupMedias;
    // retrieved files, by temporary path (upper case)
    private static readonly Dictionary<string, PBDriveFileInfo> s_retrieved = new Dictionary<string, PBDriveFileInfo>();

    public static string TempDir
    {
        get { return Path.Combine(Path.GetTempPath(), "MediaUtils"); }
    }

    /// <summary>
    /// A folder of a drive.
    /// </summary>
    public class PBDriveFolderInfo
    {
        public PBDriveFolderInfo(string path, string label, PBDriveInfo drive)
        {
            Vpath = path;
            Label = label;
            Drive = drive;
        }

        public string Label { get; protected set; }
        public string Vpath { get; protected set; }
        public PBDriveInfo Drive { get; protected set; }

        public List<PBDriveFolderInfo> Folders
        {
            get
            {
                List<PBDriveFolderInfo> folders = new List<PBDriveFolderInfo>();
                foreach (string dir in Directory.GetDirectories(Vpath))
                    if ((new DirectoryInfo(dir).Attributes & (FileAttributes.Hidden | FileAttributes.System)) == 0)
                        folders.Add(new PBDriveFolderInfo(dir, Path.GetFileName(dir), Drive));
                return folders;
            }
        }

        public List<PBDriveFileInfo> ImageFiles
        {
            get
            {
                List<PBDriveFileInfo> files = new List<PBDriveFileInfo>();
                foreach (string file in Directory.GetFiles(Vpath))
                    if (Array.IndexOf(IMAGE_EXTENSIONS, Path.GetExtension(file).ToLowerInvariant()) >= 0)
                        files.Add(new PBDriveFileInfo(file, Drive));
                return files;
            }
        }
    }

    /// <summary>
    /// A drive (its root folder). Two infos of the same drive are equal.
    /// </summary>
    public class PBDriveInfo : PBDriveFolderInfo
    {
        public PBDriveInfo(DriveInfo drive)
            : base(drive.RootDirectory.FullName, drive.Name, null)
        {
            this.drive = drive;
            Drive = this;
            if (IsReady && !string.IsNullOrEmpty(drive.VolumeLabel))
                Label = drive.VolumeLabel;
        }

        public DriveInfo drive { get; private set; }
        public string Name { get { return drive.Name; } }
        public bool IsReady { get { return drive.IsReady; } }

        public PBDriveType DriveType
        {
            get
            {
                switch (drive.DriveType)
                {
                    case System.IO.DriveType.Removable: return PBDriveType.Removable;
                    case System.IO.DriveType.CDRom: return PBDriveType.CDRom;
                    case System.IO.DriveType.Network: return PBDriveType.Network;
                }
                return PBDriveType.Fixed;
            }
        }

        public bool IsRemovable { get { return DriveType == PBDriveType.Removable || DriveType == PBDriveType.CDRom; } }

        public override bool Equals(object obj)
        {
            PBDriveInfo other = obj as PBDriveInfo;
            return other != null && string.Equals(Name, other.Name, StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            return Name.ToUpperInvariant().GetHashCode();
        }
    }

    /// <summary>
    /// A folder shown beside the drives (pictures, documents, desktop, photographer's folder).
    /// </summary>
    public class PBDriveSpecialInfo : PBDriveFolderInfo
    {
        public PBDriveSpecialInfo(string name, string path, string label)
            : base(path, label ?? name, null)
        {
        }
    }

    /// <summary>
    /// A photo file of a drive.
    /// </summary>
    public class PBDriveFileInfo
    {
        public PBDriveFileInfo(string path, PBDriveInfo drive)
        {
            Vpath = path;
            Drive = drive;
        }

        public string Vpath { get; private set; }
        public string Name { get { return Path.GetFileName(Vpath); } }
        public PBDriveInfo Drive { get; private set; }
        /// <summary>Local copy of the file once retrieved, null before</summary>
        public string TempPath { get; private set; }

        public bool HasDate { get { return File.Exists(TempPath ?? Vpath); } }
        public DateTime LocalDate { get { return File.GetLastWriteTime(TempPath ?? Vpath); } }

        /// <summary>The file is on a removable media and not copied yet</summary>
        public bool TempRetrieveRequired { get { return TempPath == null && Drive != null && Drive.IsRemovable; } }
        public bool IsLoaded { get { return !TempRetrieveRequired; } }

        /// <summary>
        /// Copies the file of the media into the temporary folder (done once).
        /// </summary>
        public void TempRetrieveNow()
        {
            if (TempPath != null)
                return;
            Directory.CreateDirectory(TempDir);
            string temp = Path.Combine(TempDir, Guid.NewGuid().ToString("N") + "_" + Name);
            File.Copy(Vpath, temp);
            File.SetLastWriteTime(temp, File.GetLastWriteTime(Vpath));
            TempPath = temp;
            lock (s_retrieved)
                s_retrieved[temp.ToUpperInvariant()] = this;
        }

        /// <summary>
        /// The file to read: the local copy (made now when the file is to keep and still on a media) or the file itself.
        /// </summary>
        public string GetFinalFilePath(int thumbSize, bool bFileToKeep)
        {
            if (bFileToKeep && TempRetrieveRequired)
                TempRetrieveNow();
            return TempPath ?? Vpath;
        }
    }

    private static PBDriveInfo DriveOf(string path)
    {
        try
        {
            string root = Path.GetPathRoot(Path.GetFullPath(path));
            foreach (DriveInfo d in DriveInfo.GetDrives())
                if (string.Equals(d.Name, root, StringComparison.OrdinalIgnoreCase))
                    return new PBDriveInfo(d);
        }
        catch (Exception) { }
        return null;
    }

    /// <summary>
    /// The file info of a path: a retrieved file is found again by its temporary path.
    /// </summary>
    public static PBDriveFileInfo RetrieveMediaFile(string path)
    {
        PBDriveFileInfo info;
        lock (s_retrieved)
            if (s_retrieved.TryGetValue(path.ToUpperInvariant(), out info))
                return info;
        return new PBDriveFileInfo(path, DriveOf(path));
    }

    public static string RetrieveMediaVpath(string path)
    {
        return RetrieveMediaFile(path).Vpath;
    }

    public static void TempDirClean()
    {
        lock (s_retrieved)
            s_retrieved.Clear();
        if (Directory.Exists(TempDir))
            Directory.Delete(TempDir, true);
    }

    private static List<PBDriveInfo> Drives(bool removableOnly)
    {
        List<PBDriveInfo> drives = new List<PBDriveInfo>();
        foreach (DriveInfo d in DriveInfo.GetDrives())
        {
            PBDriveInfo info = new PBDriveInfo(d);
            if (!removableOnly || info.IsRemovable)
                drives.Add(info);
        }
        return drives;
    }

    /// <summary>
    /// Notes the removable drives present at start (those are not the customer's).
    /// </summary>
    public static List<PBDriveInfo> startupMediasLoad()
    {
        s_startupMedias = Drives(true).FindAll(d => d.IsReady);
        return s_startupMedias;
    }

    private static bool IsStartupMedia(PBDriveInfo d)
    {
        return s_startupMedias != null && s_startupMedias.Contains(d);
    }

    /// <summary>
    /// Drives that became ready since the last call (prevMedias: drives ready then; null the first time: those at start).
    /// currMedias gets the drives now.
    /// </summary>
    /// <param name="bToEject">compare with the drives at start rather than prevMedias</param>
    /// <param name="bAllMedias">fixed and network drives count too, not only removable ones</param>
    public static List<PBDriveInfo> GetNewMediaAmovible(ref List<PBDriveInfo> prevMedias, ref List<PBDriveInfo> currMedias, bool bToEject, bool bAllMedias)
    {
        currMedias = Drives(!bAllMedias);
        List<PBDriveInfo> before = (bToEject || prevMedias == null) ? (s_startupMedias ?? new List<PBDriveInfo>()) : prevMedias;
        List<PBDriveInfo> news = currMedias.FindAll(d => d.IsReady && !before.Exists(p => p.Equals(d) && p.IsReady));
        prevMedias = currMedias.FindAll(d => d.IsReady);
        return news;
    }

    /// <summary>
    /// Removable media inserted since the start, to take out; medias gets all the removable media ready.
    /// </summary>
    public static List<PBDriveInfo> GetMediaAmovibleToEject(out List<PBDriveInfo> medias)
    {
        medias = Drives(true).FindAll(d => d.IsReady);
        return medias.FindAll(d => !IsStartupMedia(d));
    }

    /// <summary>
    /// Drives to show: all the ready drives, or (kiosk) only the media inserted since the start; extDrives gets the removable drives.
    /// </summary>
    public static List<PBDriveInfo> GetMediaVisible(bool bAllMedias, ref List<PBDriveInfo> extDrives)
    {
        List<PBDriveInfo> ready = Drives(false).FindAll(d => d.IsReady);
        extDrives = ready.FindAll(d => d.IsRemovable);
        return bAllMedias ? ready : extDrives.FindAll(d => !IsStartupMedia(d));
    }
}
