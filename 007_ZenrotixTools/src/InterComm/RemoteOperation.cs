using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Zenrotix.InterComm
{
    /// <summary>
    /// Kiosk remoting: the kiosk serves OPERATION_NAME on TCP port OPERATION_PORT (tcp://kiosk:port/name).
    /// </summary>
    public static class Constantes
    {
        public const int OPERATION_PORT = 9210;
        public const string OPERATION_NAME = "RemoteOperation";
    }

    /// <summary>
    /// Operations of the kiosk called by the back office: orders ready on the kiosk, shop pictures.
    /// </summary>
    public interface IRemoteOperation
    {
        bool isBorneActive();
        bool isCmdEnCours();
        List<OrderInfo> GetOrdersReady();
        /// <summary>null when the file can't be read</summary>
        byte[] GetOrderFileData(string orderName, string fileRelativePath);
        bool ArchiveOrder(string orderName);
        List<PhotoFileInfo> GetPhotoFileInfos();
        void SupprimerPhotoFile(List<PhotoFileInfo> aSupprimer);
        void AjouterPhotoFile(List<FileTransfert> aAjouter);
    }

    public interface IRemoteOperationV2
    {
        bool isBorneWaitingPwd();
        void BorneWaitingPwdUnlock();
        void BorneSoftToUpdateSendCancel(string serverVersion);
    }

    /// <summary>
    /// Kiosk software update sent by the back office.
    /// </summary>
    public interface IRemoteOperationV3 : IRemoteOperationV2
    {
        string BorneSoftVersion();
        bool isBorneSoftToUpdate(string serverVersion, string updateMode, out string borneVersion);
        void BorneSoftToUpdateSendStart(string serverVersion);
        void BorneSoftToUpdateSend(string serverVersion, string serverFileRelativePath, byte[] serverFileContent, long serverFileContentLength);
        void BorneSoftToUpdateSendEnd(string serverVersion, int serverFileCount, string updateMode);
    }

    /// <summary>
    /// The kiosk application, as seen by its remote operations.
    /// </summary>
    public interface IRemoteApp
    {
        Assembly GetSoftAssembly();
        string GetSoftUpdateTempPath();
        string GetSoftUpdateInstallPath();
        void SetSoftUpdateMode(string updateMode);
    }

    [Serializable]
    public class OrderFileInfo
    {
        public OrderFileInfo(string filePath, long fileSize)
        {
            FilePath = filePath;
            FileSize = fileSize;
        }

        /// <summary>Relative to the order folder</summary>
        public string FilePath { get; set; }
        public long FileSize { get; set; }
    }

    [Serializable]
    public class OrderInfo
    {
        public OrderInfo()
        {
            FileInfoList = new List<OrderFileInfo>();
        }

        public string DirName { get; set; }
        public DateTime OrderDate { get; set; }
        public long DirSize { get; set; }
        public List<OrderFileInfo> FileInfoList { get; set; }
    }

    /// <summary>
    /// A shop picture: its path relative to the pictures folder ("??\..." for a file of the kiosk's own folder) and its size.
    /// Two infos are equal when both match, so a changed picture is sent again.
    /// </summary>
    [Serializable]
    public class PhotoFileInfo
    {
        /// <param name="rootOrRelPath">folder the path is made relative to, or the "??\..." path itself</param>
        public PhotoFileInfo(string path, string rootOrRelPath)
        {
            RelPathImg = rootOrRelPath.StartsWith("??") ? rootOrRelPath : path.Substring(rootOrRelPath.Length);
            Size = new FileInfo(path).Length;
        }

        public string RelPathImg { get; set; }
        public long Size { get; set; }

        public override bool Equals(object obj)
        {
            PhotoFileInfo other = obj as PhotoFileInfo;
            return other != null && Size == other.Size && string.Equals(RelPathImg, other.RelPathImg, StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            return RelPathImg.ToLowerInvariant().GetHashCode() ^ Size.GetHashCode();
        }
    }

    /// <summary>
    /// A file sent to the kiosk with its content.
    /// </summary>
    [Serializable]
    public class FileTransfert
    {
        /// <param name="rootOrRelPath">folder the path is made relative to, or the "??\..." path itself</param>
        public FileTransfert(string path, string rootOrRelPath)
        {
            RelPath = rootOrRelPath.StartsWith("??") ? rootOrRelPath : path.Substring(rootOrRelPath.Length);
            Data = File.ReadAllBytes(path);
        }

        public string RelPath { get; set; }
        public byte[] Data { get; set; }
    }
}
