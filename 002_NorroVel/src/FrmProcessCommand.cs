using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;
using System.Threading;
using ICSharpCode.SharpZipLib.Zip;

using NorroVel.Properties;
using NorroVel.OrdersManager;

using Zenrotix.TelriTia.ServiceClient;
using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.Intercom;
using Zenrotix.Tools;
using Zenrotix.PayPalNVPLibrary;
using System.Dynamic;


using com.paypal.sdk.profiles;

using log4net;


namespace NorroVel
{
    public partial class FrmProcessCommand : Form
    {
        #region Constantes

        private const int WAIT_MIN = 10; // secondes
        private const int WAIT_MAX = 14400; // 4h
        private const int DEFAULT_WAIT_TREATMENT_ORDER = 900; // en secondes
        private const int DEFAULT_WAIT_TREATMENT_PRINTER = 120; // en secondes

        private const double ALBUM_MARGE_COUVERTURE_LEFT = 0;
        private const double ALBUM_MARGE_COUVERTURE_TOP = 3;
        private const double ALBUM_MARGE_COUVERTURE_RIGHT = 0;
        private const double ALBUM_MARGE_COUVERTURE_BOTTOM = 3;
        private const double ALBUM_MARGE_COUVERTURE_MIDDLE = 6;

        /// <summary>Répertoire des fichiers de localisation </summary>
        public const string _LOCALE_FILES_DIRECTORY = "LocaleFiles";

        /// <summary>Répertoire des fichiers utilisées par la borne </summary>
        private const string _WORKING_FILES_DIRECTORY = "WorkingFiles";

        private const string _WAITING_ORDERS_ONLINE_DIR = "Online";

        private const int _ATTENTE_RAP_COM_BORNES = 30; // En secondes

        /// <summary>caractère desc caractères réservés à ne pas utiliser dans les noms de répertoires pour compatibilité Linux</summary>
        private const string c_stringToFolderNameInvalidChars = "\\/:*\"<>";

        public const string MAILLOCKFILE = "mailToSend.txt";
        
        #endregion
        /// <summary>Liste des messages en attente de vidange sur l'interface de l'application</summary>
        private List<MessageThread> _LstMessageBase;
        /// <summary>Liste des messages de la surveillance de la tireuse en attente de vidange</summary>
        private List<MessageThread> _LstMessageTireuse;
        /// <summary>Liste des messages de la fusion des albums en attente de vidange</summary>
        private List<MessageThread> _LstMessageFusionAlbum;

        private List<MessageThread> _LstMessageSurveillanceBorne;

        /// <summary>Message pour la tache périodique de nettoyage des fichiers F.T.P.</summary>
        private MessageThread _MessageNettoyageFTP;

        /// <summary>Traducteur</summary>
        private Translator _Translator;

        private Demandeur _Demandeur;
        private NorroVelServiceClient _Service;
        private Photographe _Photographe;
        private Adresse _AdressePhotographe;
        private List<Photographe> _ListPhotographesSousTraites;
        private SortedList<int, Adresse> _ListAdressesPhotographesSousTraites;
        private List<Tirage> _ListTirage;
        private List<Channel> _ListChannel;
        private List<Tirage> _ListTemplates;
        private List<TemplateZenrotix> _ListTemplatesZenrotix;

        private OptionsPhotographe _Options;
        private bool _OptionsChargees;

        //N.B. : Garder une liste des AlbumsPhotographeId pour chaque PhotographeId car les Album.AlbumPhotographeId vont être perdus avec la web.restore() s'ils sont effacés
        private SortedList<int, System.Collections.Generic.List<int>> _ListAlbumsPhotographe;
        private List<FondAlbum> _ListFondAlbum;
        private List<CouleurMatiere> _ListCouleurMatiere;
        private static int _LastOrderNum = -1;

        private bool m_bImagesFondsEtCouvInit;
        //MO N.B. Ligne pour corriger le problème des longues commandes DVD qui recommencent dès que le traitement d'une photo se termine
        private SortedList<int, CmdStatuts> _ListStatutCommande;

        private string _OptionalPrinter;

        private Image _ImgOK;
        private Image _ImgInfo;
        private Image _ImgDebug;
        private Image _ImgWarn;
        private Image _ImgFatal;
        private Image _ImgError;

        private bool _LogToFile;
        /// <summary>
        /// Static, so worker loops can end their current wait without holding a reference to the
        /// window.
        /// </summary>
        public static void DONT_WAIT_LONGER()
        {
            // N.B. : Cette méthode appelée directement depuis les threads en boucle permet de sortir de la boucle de temporisation
            //        (FrmProcessCommand.DONT_WAIT_LONGER() est qualifiée "public static")
            _DONT_WAIT_LONGER_BGBASE1 = true;
            _DONT_WAIT_LONGER_BGBASE2 = true;
        }

        public bool ArretRapatriementParDemandeur;

        /// <summary>
        /// A label grabbing relevant information : IsRunning, Any running servcice, etc.
        /// </summary>
        private ToolStripButton _ToolStripButtonService;
        private Image _ToolStripButtonOk;
        private Image _ToolStripButtonKo;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.DataGridView dgvLogProcess;
        private System.Windows.Forms.Button btnArreter;
        private System.ComponentModel.BackgroundWorker bgwSurveillanceBase;
        private System.ComponentModel.BackgroundWorker bgwSurveillanceTireuse;
        private System.Windows.Forms.CheckBox chkEnregistrerDansLog;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmCmd;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmEvent;
        private System.Windows.Forms.DataGridViewImageColumn clmEtat;
        private System.ComponentModel.BackgroundWorker bgwNettoyageServeurFTP;
        private System.ComponentModel.BackgroundWorker bgwSurveillanceFusionAlbum;
        public System.Windows.Forms.Button btnDemarrer;
        private System.ComponentModel.BackgroundWorker bgwSurveillanceBorne;
        private System.ComponentModel.BackgroundWorker bgwSurveillanceBaseCmdToDownload;

        public bool IsRunning
        {
            get
            {
                return (bgwNettoyageServeurFTP != null && bgwNettoyageServeurFTP.IsBusy)
                    || (bgwSurveillanceBase != null && bgwSurveillanceBase.IsBusy)
                    || (bgwSurveillanceBaseCmdToDownload != null && bgwSurveillanceBaseCmdToDownload.IsBusy)
                    || (bgwSurveillanceFusionAlbum != null && bgwSurveillanceFusionAlbum.IsBusy)
                    || (bgwSurveillanceTireuse != null && bgwSurveillanceTireuse.IsBusy)
                    || (bgwSurveillanceBorne != null && bgwSurveillanceBorne.IsBusy);
            }
        }

        public ToolStripButton BoutonServiceRapatriement
        {
            get
            {
                if (IsRunning)
                {
                    return _ToolStripButtonService;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                _ToolStripButtonService = value;
            }
        }

        public Image IconeOk
        {
            set
            {
                _ToolStripButtonOk = value;
            }
        }

        public Image IconeKo
        {
            set
            {
                _ToolStripButtonKo = value;
            }
        }

        /// <summary>
        /// Constructeur de la forme
        /// </summary>
        private FrmProcessCommand()
        {
            _OptionalPrinter = Settings.Default.PRINTER;

            // A blank or whitespace printer setting is treated as no printer.
            _OptionalPrinter = _OptionalPrinter != null && _OptionalPrinter.Trim() == "" ? null : _OptionalPrinter;

            InitializeComponent();
        }


        /// <summary>
        /// Constructeur de la forme
        /// </summary>
        public FrmProcessCommand(NorroVelServiceClient service, Translator translator, Demandeur demandeur)
            : this()
        {
            _Service = service;
            _Translator = translator;
            _Demandeur = demandeur;

            _Translator.Translation(this);

            InitImages();

            // Reset on each new window. The field is static, so it is shared by every instance.
            _LastOrderNum = -1;
        }

        private void InitImages()
        {
            try
            {
                string file = "";
                
                file = _Translator.GetTranslation("FrmProcessCommand.dgvLogProcess.IconOk");
                _ImgOK = _Translator.GetDataImage(file);

                file = _Translator.GetTranslation("FrmProcessCommand.dgvLogProcess.IconInfo");
                _ImgInfo = _Translator.GetDataImage(file);

                file = _Translator.GetTranslation("FrmProcessCommand.dgvLogProcess.IconWarning");
                _ImgWarn = _Translator.GetDataImage(file);

                file = _Translator.GetTranslation("FrmProcessCommand.dgvLogProcess.IconDebug");
                _ImgDebug = _Translator.GetDataImage(file);

                file = _Translator.GetTranslation("FrmProcessCommand.dgvLogProcess.IconError");
                _ImgError = _Translator.GetDataImage(file);

                file = _Translator.GetTranslation("FrmProcessCommand.dgvLogProcess.IconFatal");
                _ImgFatal = _Translator.GetDataImage(file);
            }
            catch (Exception x)
            {
                if(LOGGER.IsErrorEnabled)
                {
                    LOGGER.Error("ERRNO 9000", x);
                }
            }
        }

        /// <summary>
        /// Méthode pour se connecter au service web
        /// </summary>
        /// <returns></returns>
        private bool ConnectToService()
        {
            bool ret = false;

            try
            {
                if (_Service != null && _Service.State == System.ServiceModel.CommunicationState.Opened)
                {
                    return true;
                }

                // Turned off before any request is sent, so posts do not wait for a 100-Continue
                // reply.
                ServicePointManager.Expect100Continue = false;

                if (_Service == null)
                {
                    _Service = new NorroVelServiceClient();
                }

                if (_Service.State != System.ServiceModel.CommunicationState.Opened)
                {
                    if (_Service.State != System.ServiceModel.CommunicationState.Created)
                    {
                        _Service = new NorroVelServiceClient();
                    }
                    _Service.Open();
                }

                // The requester is rebuilt on every new connection, replacing the one given to the
                // constructor.
                _Demandeur = new Demandeur();
                _Demandeur.Login = Settings.Default.LOGIN;
                _Demandeur.Password = Util.CrypterMotDePasseAppelService(_Demandeur.Login, Util.XOR(Settings.Default.PASSWORD, "SALT_PLACEHOLDER"));
                _Demandeur.TypeDemandeur = Demandeur.Profil.BORNE;

                // Polls once per second for up to 15 seconds until the channel opens. Faulted,
                // Closing or Closed give up at once, and a channel still opening after 15 tries
                // returns false.
                int iCount = 0;
                while (iCount < 15)
                {
                    System.Threading.Thread.Sleep(1000);

                    iCount++;

                    if (_Service.State == System.ServiceModel.CommunicationState.Opened)
                    {
                        ret = _Service.Login(_Demandeur, Settings.Default.LOGIN, Util.XOR(Settings.Default.PASSWORD, "SALT_PLACEHOLDER"));
                        return ret;
                    }
                    else if (_Service.State == System.ServiceModel.CommunicationState.Faulted ||
                        _Service.State == System.ServiceModel.CommunicationState.Closing ||
                        _Service.State == System.ServiceModel.CommunicationState.Closed)
                    {
                        return false;
                    }
                }

                return ret;
            }
            catch (Exception x)
            {
                MessageThread msgThrd = new MessageThread(_Translator.GetTranslation("FrmProcessCommand.Message.ServiceWebError"), StatutMessage.ERROR, x, "", false);
                msgThrd.WriteToFileLog();
                WriteMessageToBoard(msgThrd);
            }

            return false;
        }

        private int CompareByChannel(LigneDeCommande x, LigneDeCommande y)
        {
            if (x == null)
            {
                if (y == null)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            else
            {
                if (y == null)
                    return 1;
            }

            //1er critère : par channel
            if (x.Channel != y.Channel)
                return x.Channel.CompareTo(y.Channel);

            //2e critère : par ID d'image
            if (x.Id > 0 && y.Id > 0 && x.Id != y.Id)
                return x.Id.CompareTo(y.Id);

            //3e critère : Ordre alphabetique des noms de fichiers
            if (x.Image != null && y.Image != null)
                return x.Image.CompareTo(y.Image);
            else
                return 0;
        }

        /// <summary>
        /// Ajout message dans la liste
        /// </summary>
        /// <param name="msgThrd"></param>
        private void AddMessageBase(MessageThread msgThrd)
        {
            if (_LstMessageBase == null)
            {
                _LstMessageBase = new List<MessageThread>();
            }

            lock (_LstMessageBase)
            {
                _LstMessageBase.Add(msgThrd);
            }
        }

        /// <summary>
        /// Vidange de la liste
        /// </summary>
        private void ProcessMessageBase()
        {
            lock (_LstMessageBase)
            {
                foreach (MessageThread msgThrd in _LstMessageBase)
                {
                    if (!msgThrd.FichierLogSeulement)
                    {
                        WriteMessageToBoard(msgThrd); //Ajoute le message Thread dans le board de la borne
                    }

                    if (_LogToFile)
                    {
                        msgThrd.WriteToFileLog(); //Enregistre le message dans le fichier de log
                    }
                }

                _LstMessageBase.Clear();
            }
        }

        /// <summary>
        /// Ajout message dans la liste
        /// </summary>
        /// <param name="msgThrd"></param>
        private void AddMessageTireuse(MessageThread msgThrd)
        {
            if (_LstMessageTireuse == null)
            {
                _LstMessageTireuse = new List<MessageThread>();
            }

            lock (_LstMessageTireuse)
            {
                _LstMessageTireuse.Add(msgThrd);
            }
        }

        /// <summary>
        /// Ajout message dans la liste
        /// </summary>
        /// <param name="msgThrd"></param>
        private void AddMessageFusionAlbum(MessageThread msgThrd)
        {
            if (_LstMessageFusionAlbum == null)
            {
                _LstMessageFusionAlbum = new List<MessageThread>();
            }

            lock (_LstMessageFusionAlbum)
            {
                _LstMessageFusionAlbum.Add(msgThrd);
            }
        }

        /// <summary>
        /// Ajout message dans la liste
        /// </summary>
        /// <param name="msgThrd"></param>
        private void AddMessageSurveillanceBorne(MessageThread msgThrd)
        {
            if (_LstMessageSurveillanceBorne == null)
            {
                _LstMessageSurveillanceBorne = new List<MessageThread>();
            }

            lock (_LstMessageSurveillanceBorne)
            {
                _LstMessageSurveillanceBorne.Add(msgThrd);
            }
        }

        /// <summary>
        /// écriture message dans le board
        /// </summary>
        /// <param name="msg"></param>
        private void WriteMessageToBoard(MessageThread msg)
        {
            DataGridViewRow row = new DataGridViewRow();
            row.CreateCells(dgvLogProcess);

            DateTime dt = DateTime.Now;
            Image img = null;

            switch (msg.Statut)
            {
                case StatutMessage.DEBUG: img = _ImgDebug; break;
                case StatutMessage.ERROR: img = _ImgError; break;
                case StatutMessage.FATAL: img = _ImgFatal; break;
                case StatutMessage.INFO: img = _ImgInfo; break;
                case StatutMessage.WARN: img = _ImgWarn; break;
                default: img = _ImgOK; break;
            }

            row.Cells[0].Value = dt.ToShortDateString() + " " + dt.ToLongTimeString();
            row.Cells[1].Value = msg.Commande;
            row.Cells[2].Value = msg.Message;
            row.Cells[3].Value = img;

            dgvLogProcess.Rows.Add(row);

            // Scrolls only when the new row falls below the visible area, and then centres it. For
            // example, with 20 visible rows and a new row at index 50, the first shown row becomes
            // 40.
            if (row.Index >= dgvLogProcess.FirstDisplayedScrollingRowIndex + dgvLogProcess.DisplayedRowCount(false))
            {
                dgvLogProcess.FirstDisplayedScrollingRowIndex = Math.Max(0, row.Index - dgvLogProcess.DisplayedRowCount(false) / 2);
            }
        }

        /// <summary>
        /// clear temp directory
        /// </summary>
        /// <param name="path"></param>
        private void ClearTempDirectory(string path)
        {
            // Best effort: files are made Normal first so read-only ones can be deleted. Each file
            // or subfolder that still fails is skipped silently, and path itself is kept.
            try
            {
                string[] tabStr = Directory.GetFiles(path);

                FileInfo fi;
                foreach (string file in tabStr)
                {
                    try
                    {
                        fi = new FileInfo(file);
                        fi.Attributes = FileAttributes.Normal;
                        File.Delete(file);
                    }
                    catch
                    {
                    }
                }

                tabStr = Directory.GetDirectories(path);
                foreach (string dir in tabStr)
                {
                    try
                    {
                        Directory.Delete(dir, true);
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// move directory
        /// </summary>
        /// <param name="pathSource"></param>
        /// <param name="pathDest"></param>
        private void MoveDirectory(string pathSource, string pathDest)
        {
            if (Path.GetPathRoot(pathSource).ToLower() == Path.GetPathRoot(pathDest).ToLower())
            {
                Directory.Move(pathSource, pathDest);
            }
            else
            {
                CopyAll(pathSource, pathDest);
                Directory.Delete(pathSource, true);
            }
        }

        public static void CopyAll(string src, string dest)
        {
            if (!Directory.Exists(dest))
            {
                Directory.CreateDirectory(dest);
            }

            foreach (string file in Directory.GetFiles(src))
            {
                File.Copy(file, Path.Combine(dest, Path.GetFileName(file)), true);
            }

            foreach (string dir in Directory.GetDirectories(src))
            {
                CopyAll(dir, Path.Combine(dest, Path.GetFileName(dir)));
            }
        }

        private static string GetAlbumExtraDataDirectory(int cmdId)
        {
            string dir = Path.Combine(_ZoneTextesCommandesAlbumPath, cmdId.ToString("0000000000"));

            // NOTE :
            // This check is to avoid any additional CreateDirectory.
            // Let's be efficient
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }

            return dir;
        }

        /// <summary>
        /// Retourne le type de tarif d'un tirage précis  
        /// </summary>
        /// <param name="tirages"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static Tarif.TypeTarif GetTypeTarifTirage(List<Tirage> tirages, int id)
        {
            // Prints whose id is not found, or an empty or null list, fall back to
            // TIRAGE_FIGE_PAP_LABO.
            Tarif.TypeTarif ret = Tarif.TypeTarif.TIRAGE_FIGE_PAP_LABO; //valeur par défaut

            if (tirages != null && tirages.Count > 0)
            {
                foreach (Tirage tir in tirages)
                {
                    if (tir.Id == id)
                    {
                        ret = tir.TypeDeTarif;
                        break;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Retourne la raison sociale pour un tirage ou un template
        /// </summary>
        /// <param name="tiragesOuTemplates"></param>
        /// <param name="tirId"></param>
        /// <returns></returns>
        private string GetRaisonSocialeParTirageOuTemplate(List<Tirage> tiragesOuTemplates, int tirId)
        {
            Adresse adr = _AdressePhotographe;
            Photographe phot = _Photographe;

            if (_ListPhotographesSousTraites != null && _ListPhotographesSousTraites.Count > 0)
            {
                int photId = -1;

                foreach (Tirage tir in tiragesOuTemplates)
                {
                    if (tir.Id == tirId)
                    {
                        photId = tir.PhotographeId;
                        break;
                    }
                }

                //Correction Bug récupération RS sous traitance
                if(photId < 0 && tirId > 0)
                {
                    try
                    {
                        Tirage tir = _Service.GetTirage(_Demandeur, tirId);
                        if(tir != null && tir.Id == tirId)
                        {
                            tiragesOuTemplates.Add(tir);
                            photId = tir.PhotographeId;
                        }
                    }
                    catch
                    {
                    }
                }

                // When the owner id is not in the subcontracted list, phot stays the kiosk
                // photographer but adr becomes null, so that photographer's trade name is returned
                // instead of its address.
                if (photId > 0 && phot.Id != photId)
                {
                    adr = null;
                    foreach (Photographe phottmp in _ListPhotographesSousTraites)
                    {
                        if (phottmp.Id == photId)
                        {
                            phot = phottmp;
                            break;
                        }
                    }
                    if (_ListAdressesPhotographesSousTraites.ContainsKey(photId))
                    {
                        adr = _ListAdressesPhotographesSousTraites[photId];
                    }
                }
            }

            if (adr == null)
            {
                return phot.RaisonSociale;
            }
            else
            {
                return adr.Libelle;
            }
        }

        /// <summary>
        /// Retourne la raison sociale pour un tirage
        /// </summary>
        /// <param name="tirId"></param>
        /// <returns></returns>
        private string GetRaisonSocialeParTirage(int tirId)
        {
            return GetRaisonSocialeParTirageOuTemplate(_ListTirage, tirId);
        }

        /// <summary>
        /// Retourne la raison sociale pour un album
        /// </summary>
        /// <param name="albPhotId"></param>
        /// <returns></returns>
        private string GetRaisonSocialeParAlbum(int albPhotId)
        {
            Adresse adr = _AdressePhotographe;
            Photographe phot = _Photographe;

            if (_ListPhotographesSousTraites != null && _ListPhotographesSousTraites.Count > 0)
            {
                int photId = -1;

                // No break here, so if several photographers list the same album the last key in
                // sorted order wins.
                foreach (int pid in _ListAlbumsPhotographe.Keys)
                {
                    if (_ListAlbumsPhotographe[pid].Contains(albPhotId))
                    {
                        photId = pid;
                    }
                }

                //Correction Bug récupération RS sous traitance
                if (photId < 0 && albPhotId > 0)
                {
                    try
                    {
                        // An album found on the service is recorded under its photographer so the
                        // next lookup is answered from _ListAlbumsPhotographe.
                        AlbumPhotographe album = _Service.GetAlbum(_Demandeur, albPhotId);
                        if (album != null && album.AlbumPhotographeId == albPhotId)
                        {
                            photId = album.PhotographeId;
                            if (!_ListAlbumsPhotographe.ContainsKey(photId)) _ListAlbumsPhotographe.Add(photId, new List<int>());
                            _ListAlbumsPhotographe[photId].Add(albPhotId);
                        }
                    }
                    catch
                    {
                    }
                }

                if (photId > 0 && phot.Id != photId)
                {
                    adr = null;
                    foreach (Photographe phottmp in _ListPhotographesSousTraites)
                    {
                        if (phottmp.Id == photId)
                        {
                            phot = phottmp;
                            break;
                        }
                    }
                    if (_ListAdressesPhotographesSousTraites.ContainsKey(photId))
                    {
                        adr = _ListAdressesPhotographesSousTraites[photId];
                    }
                }
            }

            if (adr == null)
            {
                return phot.RaisonSociale;
            }
            else
            {
                return adr.Libelle;
            }
        }

        /// <summary>
        /// Retourne la raison sociale pour un template
        /// </summary>
        /// <param name="tirId"></param>
        /// <returns></returns>
        private string GetRaisonSocialeParTemplate(int tirId)
        {
            return GetRaisonSocialeParTirageOuTemplate(_ListTemplates, tirId);
        }

        public static bool RestaurerCommande(RowOrder row)
        {
            int id = System.Convert.ToInt32(row.CmdName);
            bool optAlbum = row.TypeCommande != Commande.TypeCommande.IMPRESSION_VIRTUELLE;

            if(optAlbum)
			{
                string dumpPath = GetAlbumExtraDataDirectory(id);

                return RestaurerCommande(id, dumpPath, optAlbum);
            }
			else
			{
                bool result = false;
                // The printed order and the orders restored from it are kept while the loop runs;
                // the printed order is deleted once every subfolder is restored.
                List<string> conserver = new List<string> { row.FullPath };

                string[] folders = Directory.GetDirectories(row.FullPath);

                // Each matching subfolder becomes its own new order. The first failure stops the
                // loop and returns false, leaving the printed order and any orders already restored
                // in place. The result is false when no subfolder qualifies.
                foreach (string orderPath in folders)
                {
                    string imgFolder = Path.Combine(orderPath, "IMAGE");
                    string miscFolder = Path.Combine(orderPath, "MISC");

                    if(Directory.Exists(imgFolder) && Directory.Exists(miscFolder))
					{
                        if (!RestaurerCommande(id, orderPath, false, conserver))
                        {
                            return false;
                        }
                        result = true;
                    }
                }
                if (result)
                {
                    try
                    {
                        Directory.Delete(row.FullPath, true);
                    }
                    catch (Exception ex)
                    {
                        LOGGER.Error("ERRNO 9001", ex);
                    }
                }
                return result;
            }
        }

        public static bool RestaurerCommande(int cmdId, string orderPath, bool optionAlbum, List<string> conserver = null)
        {
            string orderName = "";
            string tempDestDir = "";
            string defDestDir = "";

            //
            // La copie/déplacement des fichiers doit se faire en deux passes afin de limiter 
            // les effets de bords qui peuvent apparaîtrent suite aux temporisations. (Laisser le temps de créer !xxxxx avant 
            // que cmd.xml soit présent par exemple)
            // --
            // La première consiste à créer la commande complete dans un répertoire temporaire.
            // La seconde consiste à la renommer pour la rendre lisible par les autres applications de la chaîne.
            //
            try
            {
                if (!Directory.Exists(orderPath))
                {
                    return false;
                }

                string sourceImageDir = Path.Combine(orderPath, "IMAGE");
                string sourceMiscDir = Path.Combine(orderPath, "MISC");
                orderName = GetNextOrderPathName(KioskOrderNaming.Classical, null, optionAlbum);
                string destDirBase;
                if(optionAlbum)
                {
                    destDirBase = Settings.Default.ORDER_MANAGER_CMD_ALBUMS_NON_VALIDEES_PATH;
                }
				else
                {
                    destDirBase = Settings.Default.QSS_PATH;
                }

                tempDestDir = Path.Combine(destDirBase, "#" + orderName);
                defDestDir = Path.Combine(destDirBase, "o" + orderName);


                Directory.CreateDirectory(tempDestDir);

                CopyAll(sourceImageDir, Path.Combine(tempDestDir, "IMAGE"));
                CopyAll(sourceMiscDir, Path.Combine(tempDestDir, "MISC"));

                Directory.Move(tempDestDir, defDestDir);
                if (conserver != null)
                {
                    conserver.Add(defDestDir);
                }

                // The freshly created defDestDir may itself be in this list, so it is skipped by
                // the comparison below, as are the folders in conserver. Only older copies of the
                // same order get deleted.
                List<string> dirs = GetRepertoiresOrdresCommande(cmdId, optionAlbum);

                if (dirs != null && dirs.Count > 0)
                {
                    foreach (string dir in dirs)
                    {
                        // A folder that cannot be deleted is logged and skipped, and the restore
                        // still reports success.
                        try
                        {
                            if (dir != defDestDir && (conserver == null || !conserver.Contains(dir)) && Directory.Exists(dir))
                            {
                                Directory.Delete(dir, true);
                            }
                        }
                        catch(Exception ex)
                        {
                            LOGGER.Error("ERRNO 9001", ex);
                        }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                LOGGER.Error("ERRNO 9002", ex);

                // On failure only the temporary "#" folder is removed. A folder already renamed to
                // "o" stays in place.
                if (Directory.Exists(tempDestDir))
                {
                    // Suppression du répertoire temporaire
                    try
                    {
                        Directory.Delete(tempDestDir, true);
                    }
                    catch
                    {

                    }
                }
            }

            return false;
        }

        private static List<string> GetRepertoiresOrdresCommande(int cmdId, bool optionAlbum)
        {
            List<string> result = new List<string>();

            try
            {
                List<string> dirs = new List<string>();

                if (optionAlbum)
                {
                    string[] tmp = Directory.GetDirectories(Settings.Default.ORDER_MANAGER_CMD_ALBUMS_NON_VALIDEES_PATH);
                    dirs.AddRange(tmp);

                    // Changer de path si le contrôleur EZ est actif mais non dynamique, e.g. PJP MANUEL.
                    tmp = Directory.GetDirectories(Settings.Default.ORDER_MANAGER_EZ_CONTROLER? Settings.Default.ORDER_MANAGER_EZ_CONTROLER_PJP_AUTO_PATH : Settings.Default.ORDER_MANAGER_EZ_CONTROLER_PJP_MANUEL_PATH);
                    dirs.AddRange(tmp);

                    tmp = Directory.GetDirectories(Settings.Default.ORDER_MANAGER_CMD_ALBUMS_FUSION_PATH);
                    dirs.AddRange(tmp);

                    tmp = Directory.GetDirectories(Settings.Default.ORDER_MANAGER_CMD_ALBUMS_PATH);
                    dirs.AddRange(tmp);
                }
                else
                {
                    string[] tmp = Directory.GetDirectories(Settings.Default.QSS_PATH);
                    dirs.AddRange(tmp);

                    if(!String.IsNullOrEmpty(Settings.Default.ORDER_MANAGER_WAIT_PATH)
                        && Directory.Exists(Settings.Default.ORDER_MANAGER_WAIT_PATH))
					{
                        dirs.AddRange(Directory.GetDirectories(Settings.Default.ORDER_MANAGER_WAIT_PATH));
                    }
                }

                string[] tiree = Directory.GetDirectories(Settings.Default.ORDER_MANAGER_CMD_TIREES_PATH);
                dirs.AddRange(tiree);

                foreach (string dir in dirs)
                {
                    ProcessCommandInfo info = ProcessCommandHelper.GetMRKInfo(dir);

                    // Folders without readable marker info, or with a number of zero or less,
                    // never match.
                    if (info != null && info.NumeroCommande > 0 && info.NumeroCommande == cmdId)
                    {
                        result.Add(info.Path);


                        //
                        // Si le EZ controller est actif alors nous ne sommes plus
                        // sur le cas normal, mais sur le cas où les commandes 
                        // PJP doivent être mutées dans un autre fichier avec le même
                        // comportement.
                        if (Settings.Default.ORDER_MANAGER_EZ_CONTROLER
                            && dir.StartsWith(Settings.Default.ORDER_MANAGER_EZ_CONTROLER_PJP_AUTO_PATH))
                        {
                            //
                            // Obtention du numéro de commande.
                            int num = ProcessCommandHelper.ExtractOrderNum(info.Path);

                            //
                            // Obtention des répertoires contenu dans le path des EZ.
                            string[] eztmpdirs = Directory.GetDirectories(Settings.Default.ORDER_MANAGER_EZ_CONTROLER_DEST_PATH);

                            //
                            // Pour chaque repertoire obtenu on réalise une
                            // recherche des répertoires contenu dedans.
                            foreach (string rep in eztmpdirs)
                            {
                                //
                                // Obtention des répertoires.
                                string[] eztmpdirs2 = Directory.GetDirectories(rep);

                                //
                                // Parcours de la liste des répertoires pour trouver
                                // celui qui correspond.
                                foreach (string rep2 in eztmpdirs2)
                                {
                                    //
                                    // Obtention du numéro de commande du répertoire.
                                    int numEZ = ProcessCommandHelper.ExtractOrderNum(rep2);

                                    //
                                    // Ajout si le numéro est celui actuellement
                                    // traité.
                                    if (numEZ > 0 && numEZ == num)
                                    {
                                        result.Add(rep2);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {

            }


            return result;
        }

        private Tarif.TypeTarif GetTypeTarifTirage(int id)
        {
            return GetTypeTarifTirage(_ListTirage, id);
        }

        /// <summary>
        /// Renomme les noms des fichiers en tenant copte des options souhaités pour le yorker
        /// </summary>
        /// <param name="listPhoto"></param>
        private void ModifierNomFichiers(List<LigneDeCommande> listPhoto, string tempPath)
        {
            foreach (LigneDeCommande ldc in listPhoto)
            {
                if (!String.IsNullOrEmpty(ldc.NomFichier))
                {
                    try
                    {
                        string newFileName = ldc.NomFichier;
                        string sourceFileName = System.IO.Path.GetFileName(ldc.Image);
                        string destFilePath = null;
                        string destFileName = null;
                        string ext = Path.GetExtension(ldc.Image);
                        string prefix = ldc.Quantite + "_";
                        string suffix = "_CH" + ldc.Channel.ToString("000");
                        string yorkPrefix = "YR_";
                        int index = 0;

                        // Suppression du fusionnage résiduelle "YR_" "xx_" "_CHxxx"
                        // lors d'une reconstruction de la photo "nommée", e.g. provenant de la reconstruction des images.
                        if ((sourceFileName.StartsWith(yorkPrefix) && newFileName.StartsWith(yorkPrefix)) || newFileName.StartsWith(prefix))
                        {
                            // On detecte le suffix "_CHxxx"
                            if (newFileName.EndsWith(suffix))
                            {
                                if (newFileName.StartsWith(yorkPrefix))
                                {
                                    newFileName = newFileName.Substring(yorkPrefix.Length);
                                }
                                if (newFileName.StartsWith(prefix))
                                {
                                    newFileName = newFileName.Substring(prefix.Length);
                                }
                                if (newFileName.EndsWith(suffix))
                                {
                                    newFileName = newFileName.Remove(newFileName.Length - suffix.Length);
                                }
                            }
                        }

                        // Création du nom de du fichier définitif
                        // tout en prennant en comptant si nécessaire 
                        // le prefix et le suffix si ceux-ci sont présents.
                        //
                        // Si le nom du fichier final existe déja il est suffixé
                        // d'un ordinal incrémenté jusqu'à ce que l'on trouve un nom
                        // non doublon pour le yorker
                        do
                        {
                            destFileName = prefix + newFileName;

                            // pour la compatibilité avec RetouchPixmanIA, certaines photos (non yorkers) ont tout de même le prefixe YR_ ...
                            if (sourceFileName.StartsWith(yorkPrefix))
                            {
                                destFileName = yorkPrefix + destFileName;
                            }

                            if (index > 0)
                            {
                                destFileName = destFileName + "_" + index;
                            }

                            destFileName += suffix;
                            destFilePath = Path.Combine(tempPath, destFileName + ext);
                            index++;
                        }
                        while (File.Exists(destFilePath));

                        // On procède au renommage final.
                        File.Move(Path.Combine(tempPath, sourceFileName), destFilePath);

                        // Only the file-name part of ldc.Image is replaced, so the directory part
                        // of the stored path is kept. A later pass then sees the decorated name.
                        ldc.Image = ldc.Image.Replace(sourceFileName, Path.GetFileName(destFilePath));
                    }
                    catch (Exception e)
                    {
                        throw new Exception("ModifierNomFichiers", e);
                    }
                }
            }
        }

    }
}
