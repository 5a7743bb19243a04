using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Zenrotix.TelriTia.ServiceClient.Service;

namespace TelriTia
{
    /// <summary>
    /// Page de récapitulatif de la commande (albums, tirages, templates) : lignes et montants,
    /// adresse de livraison, options CD/index/calibration, enregistrement et envoi.
    /// Partie principale : constructeur, champs, propriétés CLR des propriétés de dépendance (.7),
    /// et préparation des images avant copie ou transfert (-Traitement.cs).
    /// </summary>
    public partial class PageRecapCommandeAlbum : Page, IMenuHandler
    {
        #region Constantes

        /// <summary>Sous-dossier des fichiers de la commande (order.xml, sauvegarde) : DATA, lu par NorroVel.</summary>
        private const string _FTP_DIRECTORY_BACKUP_FILES = "DATA";
        /// <summary>Fichier de sauvegarde de la commande (format PBfileOnly, extension .pbb).</summary>
        private const string _BACKUP_FILE_NAME = "backup.pbb";

        // Ticket imprimé par le pilote Windows : police et largeurs de papier (mm).
        private const string c_ticketWinDrv_font = "Arial";
        private const float c_ticketWinDrv_refWidth = 72f;
        private const float c_ticketWinDrv_minWidth = 48f;
        private const float c_ticketWinDrv_maxWidth = 112f;

        #endregion

        #region Champs

        private ObservableCollection<UserControlRecapCommande.InfoLigneCommande> _lignesCommande = null;
        private MenuHandler _menuHandler = null;

        private UserControlInfoProgressionEnvoiCommande _ucInfoProgression = null;
        private UserControlSaveMedia _ucSaveMedia = null;
        private UserControlCalibration _ucCalibration = null;
        private UserControlVisuFullscreenCondGen _ucVisuFullscreenCondGen = null;

        // Numérotation des commandes borne : dernier numéro attribué (partagé) et numéro de la page.
        private static string _LastNumCommande = null;
        private string m_CurrentNumCmd = null;
        private readonly object m_CurrentNumCmdLock = new object();

        // Images préparées dans le dossier temporaire (réutilisées pour l'impression borne et le CD).
        private bool _preparationImagesEffectuee = false;
        private string _pathPreparationImages = "";
        // Archive générée pour l'enregistrement sur support USB.
        private string _pathZipGenere = null;
        private string m_mediaSavePath = null;
        // Nom du répertoire FTP de la commande, gardé pour le rétablir après un paiement en échec.
        private string _svgCreationFtp = null;

        // Ticket de retrait (borne) et lignes de facture.
        private bool m_bTicketToPrint = false;
        private bool m_fdpcIgnore = false;
        private List<String> _detailLignesfacture = null;
        private float _printerWidthInMm = c_ticketWinDrv_refWidth;
        private System.Drawing.Font _fontForPrinter = null;
        private float _fontCoeff = 0.25f;
        private float offsetLine = 0;

        /// <summary>Envoi de la commande (true) ou enregistrement d'une archive (false).</summary>
        private bool CommandeModeEnvoi = true;
        /// <summary>L'archive est une sauvegarde (Enregistrer) et non une commande hors ligne.</summary>
        private bool CommandeModeEnregBackup = false;

        #endregion

        public PageRecapCommandeAlbum()
        {
            InitializeComponent();
            _lignesCommande = new ObservableCollection<UserControlRecapCommande.InfoLigneCommande>();
            ucRecapCommande.LignesCommande = _lignesCommande;
        }

        /// <summary>La commande en cours : le DataContext donné par le contrôleur de processus.</summary>
        public CommandeContext CommandeData
        {
            get { return this.DataContext as CommandeContext; }
        }

        #region Montants

        /// <summary>Total de la commande : toutes les lignes sauf la ligne TOTAL.</summary>
        private double MontantTotalGeneral
        {
            get
            {
                if (_lignesCommande == null)
                    return 0;
                return _lignesCommande.Where(l => l.Type != UserControlRecapCommande.InfoLigneCommande.TypeLigne.TOTAL).Sum(l => l.PrixTotalNum);
            }
        }

        /// <summary>Total sans les frais de prise en charge (FDPC) : base du palier de ces frais.</summary>
        private double MontantTotalHorsFDPC
        {
            get
            {
                if (_lignesCommande == null)
                    return 0;
                return _lignesCommande.Where(l => l.Type != UserControlRecapCommande.InfoLigneCommande.TypeLigne.TOTAL
                    && l.Type != UserControlRecapCommande.InfoLigneCommande.TypeLigne.FraisPriseEnCharge).Sum(l => l.PrixTotalNum);
            }
        }

        /// <summary>Développement express (heure + 1) choisi pour la commande.</summary>
        private bool ExpressOn
        {
            get { return CommandeData != null && CommandeData.typeDeveloppemnt == TypeDeveloppement.HEURE_PLUS_1; }
        }

        #endregion

        #region Propriétés CLR des propriétés de dépendance

        public string TitreAdresse { get { return (string)GetValue(TitreAdresseProperty); } set { SetValue(TitreAdresseProperty, value); } }
        public string NomPrenom { get { return (string)GetValue(NomPrenomProperty); } set { SetValue(NomPrenomProperty, value); } }
        public string Ligne1 { get { return (string)GetValue(Ligne1Property); } set { SetValue(Ligne1Property, value); } }
        public string Ligne2 { get { return (string)GetValue(Ligne2Property); } set { SetValue(Ligne2Property, value); } }
        public string Ligne3 { get { return (string)GetValue(Ligne3Property); } set { SetValue(Ligne3Property, value); } }
        public string BP { get { return (string)GetValue(BPProperty); } set { SetValue(BPProperty, value); } }
        public string CodePostal { get { return (string)GetValue(CodePostalProperty); } set { SetValue(CodePostalProperty, value); } }
        public string ImageCalibration { get { return (string)GetValue(ImageCalibrationProperty); } set { SetValue(ImageCalibrationProperty, value); } }
        public string Ville { get { return (string)GetValue(VilleProperty); } set { SetValue(VilleProperty, value); } }
        public string Pays { get { return (string)GetValue(PaysProperty); } set { SetValue(PaysProperty, value); } }
        public string Titre { get { return (string)GetValue(TitreProperty); } set { SetValue(TitreProperty, value); } }
        public string NbAlbum { get { return (string)GetValue(NbAlbumProperty); } set { SetValue(NbAlbumProperty, value); } }
        public string LivraisonPostal { get { return (string)GetValue(LivraisonPostalProperty); } set { SetValue(LivraisonPostalProperty, value); } }
        public string Reference { get { return (string)GetValue(ReferenceProperty); } set { SetValue(ReferenceProperty, value); } }
        public string DatePassage { get { return (string)GetValue(DatePassageProperty); } set { SetValue(DatePassageProperty, value); } }
        public string Commentaire { get { return (string)GetValue(CommentaireProperty); } set { SetValue(CommentaireProperty, value); } }
        public int DataNbAlbum { get { return (int)GetValue(DataNbAlbumProperty); } set { SetValue(DataNbAlbumProperty, value); } }
        public bool DataLivraisonPostal { get { return (bool)GetValue(DataLivraisonPostalProperty); } set { SetValue(DataLivraisonPostalProperty, value); } }
        public bool DataCD { get { return (bool)GetValue(DataCDProperty); } set { SetValue(DataCDProperty, value); } }
        public string CD { get { return (string)GetValue(CDProperty); } set { SetValue(CDProperty, value); } }
        public double PrixCD { get { return (double)GetValue(PrixCDProperty); } set { SetValue(PrixCDProperty, value); } }
        public string Index { get { return (string)GetValue(IndexProperty); } set { SetValue(IndexProperty, value); } }
        public bool DataIndex { get { return (bool)GetValue(DataIndexProperty); } set { SetValue(DataIndexProperty, value); } }
        public double PrixIndex { get { return (double)GetValue(PrixIndexProperty); } set { SetValue(PrixIndexProperty, value); } }
        public string TitreMontant { get { return (string)GetValue(TitreMontantProperty); } set { SetValue(TitreMontantProperty, value); } }

        #endregion

        #region Préparation des images (thread de traitement)

        /// <summary>
        /// Prépare les images de la commande dans data.PathTemp avec la méthode donnée, en
        /// classant l'échec dans AnomalieTraitement. Retourne ResultatTraitementImages.
        /// </summary>
        private bool TraitementImages(ProgressionData data, TraitementImageDelegate traitementImage)
        {
            data.ResultatTraitementImages = false;
            try
            {
                if (!Directory.Exists(data.PathTemp))
                    Directory.CreateDirectory(data.PathTemp);
            }
            catch (Exception e)
            {
                App.SendExceptionToWebServiceLog(e);
                data.AnomalieTraitement = ProgressionData.CodeAnomalieTraitement.CreationRepertoireTemporaireImpossible;
                return false;
            }

            try
            {
                traitementImage(data);
                data.ResultatTraitementImages = true;
            }
            catch (ThreadAbortException)
            {
                throw;
            }
            catch (Exception e)
            {
                App.SendExceptionToWebServiceLog(e);
                // ERROR_DISK_FULL / ERROR_HANDLE_DISK_FULL
                int hr = System.Runtime.InteropServices.Marshal.GetHRForException(e);
                if (e is IOException && (hr == unchecked((int)0x80070070) || hr == unchecked((int)0x80070027)))
                    data.AnomalieTraitement = ProgressionData.CodeAnomalieTraitement.DisquePlein;
                else
                    data.AnomalieTraitement = ProgressionData.CodeAnomalieTraitement.CreationImageImpossible;
            }
            return data.ResultatTraitementImages;
        }

        /// <summary>Avancement de la préparation, affiché par le thread de l'interface.</summary>
        private MAJInfoProgressionDelegate MAJInfoProgressionDepuisThread(ProgressionData data)
        {
            return prog => this.Dispatcher.Invoke(DispatcherPriority.Render, data.MAJInfoProgression, prog);
        }

        /// <summary>
        /// Images pour le laboratoire (NorroVel) : les tirages avec leurs effets et recadrages, ou
        /// les images de l'album aux dimensions du canal de production, à la résolution du photographe,
        /// codées avec l'image clé (NorroVel les décode au rapatriement).
        /// </summary>
        private void TraitementImage_NorroVel(ProgressionData data)
        {
            MAJInfoProgressionDelegate maj = MAJInfoProgressionDepuisThread(data);
            if (data.ListeImageTirages != null)
            {
                ImageTirageData.TransformerImages(data.ListeImageTirages.ToList(), null, data.PathTemp, 0, 0, 0, 0, 0, 0, true, maj, null, false);
            }
            else
            {
                Channel channel = data.Channel;
                ImageFile.TransformerImages(data.ListeImages.ToList(), null, data.PathTemp,
                    App.ENVIRONNEMENT.Photographe.ResolutionDpi,
                    channel != null ? channel.Longueur : 0,
                    channel != null ? channel.Largeur : 0,
                    channel != null ? channel.TauxReduction : 0,
                    channel != null ? channel.TauxCompression : 0,
                    true, maj);
            }
        }

        /// <summary>
        /// Images pour l'imprimante de la borne : les tirages, prêts à imprimer (ImprimerImages
        /// lit leur FinalImageFileLocation une fois copiés).
        /// </summary>
        private void TraitementImage_ImprimanteBorne(ProgressionData data)
        {
            ImageTirageData.TransformerImages(data.ListeImageTirages.ToList(), null, data.PathTemp, MAJInfoProgressionDepuisThread(data));
        }

        /// <summary>Supprime le dossier temporaire une fois les images copiées (si ClearPathTemp).</summary>
        private void CleanTmp(ProgressionData data)
        {
            if (!data.ClearPathTemp || string.IsNullOrEmpty(data.PathTemp))
                return;
            try
            {
                if (Directory.Exists(data.PathTemp))
                    Directory.Delete(data.PathTemp, true);
                _preparationImagesEffectuee = false;
                _pathPreparationImages = "";
            }
            catch (Exception e)
            {
                App.LOGGER.Debug("CleanTmp : " + data.PathTemp, e);
            }
        }

        /// <summary>
        /// Fichiers de la commande envoyés au laboratoire avec les images : order.xml et la
        /// sauvegarde (.pbb), générés dans PathTemp puis déposés dans le sous-dossier DATA du
        /// répertoire FTP de la commande.
        /// </summary>
        private bool TransfertBackUpFiles(ProgressionData data)
        {
            try
            {
                this.Dispatcher.Invoke(data.GenerationFichierCommande, DispatcherPriority.Normal, new object[] { data, null });
                this.Dispatcher.Invoke(DispatcherPriority.Normal, data.GenerationFichierSauvegarde, data);
                if (!data.ResultatGenerationFichierCommande || !data.ResultatGenerationFichierSauvegarde)
                    return false;

                FTPCommande ft = new FTPCommande(App.ENVIRONNEMENT.Photographe.ProtoFtp, App.ENVIRONNEMENT.Photographe.ServeurFtpOrHttp,
                    App.ENVIRONNEMENT.Photographe.LoginFtp, App.ENVIRONNEMENT.Photographe.PasswordFtp, null, null);
                string ftpDir = Path.Combine(data.PathTempFTP, _FTP_DIRECTORY_BACKUP_FILES);
                if (!ft.DirectoryExists(ftpDir))
                    ft.DirectoryCreate(ftpDir);
                ft.UploadFile(Path.Combine(data.PathTemp, "order.xml"), ftpDir);
                ft.UploadFile(Path.Combine(data.PathTemp, _BACKUP_FILE_NAME), ftpDir);
                return true;
            }
            catch (ThreadAbortException)
            {
                throw;
            }
            catch (Exception e)
            {
                App.SendExceptionToWebServiceLog(e);
                return false;
            }
        }

        #endregion
    }
}
