using System;
using System.IO;
using Zenrotix.TelriTia.ServiceClient.Service;

namespace NorroVel.OrdersManager
{
    /// <summary>
    /// One order folder shown in a grid of the order manager, with what its marker file (*.MRK)
    /// tells about it.
    /// </summary>
    public class RowOrder
    {
        public string FullPath { get; private set; }
        /// <summary>Order number as written in the marker file, or the folder name without marker</summary>
        public string CmdName { get; private set; }
        public string NomClient { get; private set; }
        /// <summary>Kiosk folder the order waits in (waiting orders only)</summary>
        public string KioskName { get; private set; }
        public DateTime Date { get; private set; }
        /// <summary>VALID when the folder is a complete order with its marker file</summary>
        public State FolderState { get; private set; }
        public ProcessState CmdState { get; private set; }
        public int OrdersCount { get; private set; }
        public bool IsCmdAlbum { get; private set; }
        /// <summary>The "printed" mail is still to send (mail lock file present)</summary>
        public bool IsMailToSend { get; private set; }
        public Commande.TypeCommande TypeCommande { get; private set; }
        /// <summary>A folder being written or moved ("#", "!" or "k" prefix) is not offered for actions</summary>
        public bool ReadOnly { get; private set; }

        public RowOrder(string fullPath, ProcessState cmdState, bool isCmdAlbum, string kioskName)
        {
            FullPath = fullPath;
            CmdState = cmdState;
            IsCmdAlbum = isCmdAlbum;
            KioskName = kioskName ?? "";
            Date = Directory.GetLastWriteTime(fullPath);
            IsMailToSend = File.Exists(Path.Combine(fullPath, FrmProcessCommand.MAILLOCKFILE));

            string name = Path.GetFileName(fullPath);
            ReadOnly = name.StartsWith("#") || name.StartsWith("!") || name.StartsWith("k");

            ProcessCommandInfo info = ProcessCommandHelper.GetMRKInfo(fullPath);
            if (info != null && info.NumeroCommande > 0)
            {
                CmdName = info.NumeroCommande.ToString();
                NomClient = info.NomClient;
                OrdersCount = info.CountOrders;
                TypeCommande = info.TypeCommande;
                FolderState = ReadOnly ? State.INVALID : State.VALID;
            }
            else
            {
                CmdName = name;
                NomClient = "";
                OrdersCount = 1;
                TypeCommande = Commande.TypeCommande.Inconnu;
                FolderState = State.INVALID;
            }
        }
    }
}
