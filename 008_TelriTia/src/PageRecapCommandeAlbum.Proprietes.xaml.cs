/*
 * Declares the bindable properties of the album order recap page and the ProgressionData container
 * that holds state for sending an order in the background. Each static field registers one
 * dependency property on PageRecapCommandeAlbum when the type is first initialized. Most are
 * strings holding display text, and a few int, bool and double properties hold typed order values.
 * ProgressionData gathers the step delegates, one success flag per step, temporary paths and a
 * file name, the image and frame collections, and progress counters. Its members are plain fields
 * behind accessors, so an instance passed between steps acts as shared state that each step may
 * read and write.
 */
using Zenrotix.TelriTia.ServiceClient.Service;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;

namespace TelriTia
{
    /// <summary>
    /// Logique d'interaction pour PageRecapCommandeAlbum.xaml
    /// </summary>
    public partial class PageRecapCommandeAlbum : Page
    {
        #region Propriétés Dependency

        /// <summary>
        /// Every registration here names PageRecapCommandeAlbum as owner, so each name string must
        /// be unique for this class: WPF throws during type initialization if the same name is
        /// registered twice for one owner. A null default leaves the text unset until the page
        /// assigns it.
        /// </summary>
        public static DependencyProperty TitreAdresseProperty = DependencyProperty.Register("TitreAdresse", typeof(string), typeof(PageRecapCommandeAlbum), new UIPropertyMetadata(null));
        public static DependencyProperty NomPrenomProperty = DependencyProperty.Register("NomPrenom", typeof(string), typeof(PageRecapCommandeAlbum), new UIPropertyMetadata(null));
        public static DependencyProperty Ligne1Property = DependencyProperty.Register("Ligne1", typeof(string), typeof(PageRecapCommandeAlbum), new UIPropertyMetadata(null));
        public static DependencyProperty Ligne2Property = DependencyProperty.Register("Ligne2", typeof(string), typeof(PageRecapCommandeAlbum), new UIPropertyMetadata(null));
        public static DependencyProperty Ligne3Property = DependencyProperty.Register("Ligne3", typeof(string), typeof(PageRecapCommandeAlbum), new UIPropertyMetadata(null));
        public static DependencyProperty BPProperty = DependencyProperty.Register("BP", typeof(string), typeof(PageRecapCommandeAlbum), new UIPropertyMetadata(null));
        public static DependencyProperty CodePostalProperty = DependencyProperty.Register("CodePostal", typeof(string), typeof(PageRecapCommandeAlbum), new UIPropertyMetadata(null));
        public static DependencyProperty ImageCalibrationProperty = DependencyProperty.Register("ImageCalibration", typeof(string), typeof(PageRecapCommandeAlbum), new UIPropertyMetadata(null));
        public static DependencyProperty VilleProperty = DependencyProperty.Register("Ville", typeof(string), typeof(PageRecapCommandeAlbum), new UIPropertyMetadata(null));
        public static DependencyProperty PaysProperty = DependencyProperty.Register("Pays", typeof(string), typeof(PageRecapCommandeAlbum), new UIPropertyMetadata(null));

        /// <summary>
        /// Titre is registered separately from TitreAdresse and TitreMontant, so each holds its own
        /// value, and setting one leaves the others unchanged.
        /// </summary>
        public static DependencyProperty TitreProperty = DependencyProperty.Register("Titre", typeof(string), typeof(PageRecapCommandeAlbum), new UIPropertyMetadata(null));

        /// <summary>
        /// NbAlbum is a string property. The typed DataNbAlbum further down is a separate int
        /// property, so updating one does not update the other.
        /// </summary>
        public static DependencyProperty NbAlbumProperty = DependencyProperty.Register("NbAlbum", typeof(string), typeof(PageRecapCommandeAlbum), new UIPropertyMetadata(null));

        public static DependencyProperty LivraisonPostalProperty = DependencyProperty.Register("LivraisonPostal", typeof(string), typeof(PageRecapCommandeAlbum), new UIPropertyMetadata(null));
        public static DependencyProperty ReferenceProperty = DependencyProperty.Register("Reference", typeof(string), typeof(PageRecapCommandeAlbum), new UIPropertyMetadata(null));
        public static DependencyProperty DatePassageProperty = DependencyProperty.Register("DatePassage", typeof(string), typeof(PageRecapCommandeAlbum), new UIPropertyMetadata(null));
        public static DependencyProperty CommentaireProperty = DependencyProperty.Register("Commentaire", typeof(string), typeof(PageRecapCommandeAlbum), new UIPropertyMetadata(null));

        /// <summary>
        /// The default given to UIPropertyMetadata must match the registered type. Here 1 is an
        /// int, so a page that never sets DataNbAlbum reads 1, not 0.
        /// </summary>
        public static DependencyProperty DataNbAlbumProperty = DependencyProperty.Register("DataNbAlbum", typeof(int), typeof(PageRecapCommandeAlbum), new UIPropertyMetadata(1));
        /// <summary>
        /// Both this bool property and DataCD default to false, so reading them before any
        /// assignment yields false.
        /// </summary>
        public static DependencyProperty DataLivraisonPostalProperty = DependencyProperty.Register("DataLivraisonPostal", typeof(bool), typeof(PageRecapCommandeAlbum), new UIPropertyMetadata(false));

        public static DependencyProperty DataCDProperty = DependencyProperty.Register("DataCD", typeof(bool), typeof(PageRecapCommandeAlbum), new UIPropertyMetadata(false));
        public static DependencyProperty CDProperty = DependencyProperty.Register("CD", typeof(string), typeof(PageRecapCommandeAlbum), new UIPropertyMetadata(null));
        /// <summary>
        /// PrixCD and PrixIndex are doubles, so their default is written as 0.0. A plain 0 would
        /// box as an int, and registration would throw because the default's type does not match
        /// double.
        /// </summary>
        public static DependencyProperty PrixCDProperty = DependencyProperty.Register("PrixCD", typeof(double), typeof(PageRecapCommandeAlbum), new UIPropertyMetadata(0.0));
        public static DependencyProperty IndexProperty = DependencyProperty.Register("Index", typeof(string), typeof(PageRecapCommandeAlbum), new UIPropertyMetadata(null));
        public static DependencyProperty DataIndexProperty = DependencyProperty.Register("DataIndex", typeof(bool), typeof(PageRecapCommandeAlbum), new UIPropertyMetadata(false));
        public static DependencyProperty PrixIndexProperty = DependencyProperty.Register("PrixIndex", typeof(double), typeof(PageRecapCommandeAlbum), new UIPropertyMetadata(0.0));
        public static DependencyProperty TitreMontantProperty = DependencyProperty.Register("TitreMontant", typeof(string), typeof(PageRecapCommandeAlbum), new UIPropertyMetadata(null));

        /// <summary>
        /// From here on, the registered names differ from the field names: PrixUniteProperty is
        /// registered as lblPrixUnitaire. A binding path in markup resolves through the registered
        /// name, so it must say lblPrixUnitaire, while code goes through the field with GetValue
        /// and SetValue.
        /// </summary>
        public static DependencyProperty PrixUniteProperty = DependencyProperty.Register("lblPrixUnitaire", typeof(string), typeof(PageRecapCommandeAlbum), new UIPropertyMetadata(null));
        public static DependencyProperty QteProperty = DependencyProperty.Register("lblQte", typeof(string), typeof(PageRecapCommandeAlbum), new UIPropertyMetadata(null));
        public static DependencyProperty PrixTotalProperty = DependencyProperty.Register("lblPrixtotal", typeof(string), typeof(PageRecapCommandeAlbum), new UIPropertyMetadata(null));
        public static DependencyProperty PrixBaseAlbumsProperty = DependencyProperty.Register("lblPrixBaseAlbums", typeof(string), typeof(PageRecapCommandeAlbum), new UIPropertyMetadata(null));
        public static DependencyProperty PagesSupAlbumsProperty = DependencyProperty.Register("lblPagesSup", typeof(string), typeof(PageRecapCommandeAlbum), new UIPropertyMetadata(null));
        public static DependencyProperty FraisLivPostaleProperty = DependencyProperty.Register("lblFraisLivPostale", typeof(string), typeof(PageRecapCommandeAlbum), new UIPropertyMetadata(null));
        public static DependencyProperty FraisPaiementLigneProperty = DependencyProperty.Register("lblFraisPaiementLigne", typeof(string), typeof(PageRecapCommandeAlbum), new UIPropertyMetadata(null));
        /// <summary>
        /// The total amount is stored as a string like the other lbl properties, so any number
        /// formatting happens before the value is assigned.
        /// </summary>
        public static DependencyProperty MontantTotalProperty = DependencyProperty.Register("lblMontantTotal", typeof(string), typeof(PageRecapCommandeAlbum), new UIPropertyMetadata(null));
        #endregion

        #region Logique d'envoi de la commande en tâche de fond
        public partial class ProgressionData
        {
            // Delegates
            private TraitementGenerationArchiveDelegate _TraitementGenerationArchiveDelegate = null;
            /// <summary>
            /// Each delegate field starts null and is exposed only through a getter further down,
            /// so outside code cannot replace a step. Reading one before assignment yields null.
            /// </summary>
            private GenerationFichierCommandeDelegate _GenerationFichierCommandeDelegate = null;
            private GenerationFichierSauvegardeDelegate _GenerationFichierSauvegardeDelegate = null;
            private TraitementCopieArchiveDelegate _TraitementCopieArchiveDelegate = null;
            private EnvoiCommandeDelegate _EnvoiCommandeDelegate = null;
            private MAJInfoProgressionDelegate _MAJInfoProgressionDelegate = null;
            private FinTraitementDelegate _FinTraitementDelegate = null;

            // Résultats d'exécutions des méthodes asynchrones
            private bool _resultatTraitementImage = false;
            /// <summary>
            /// There is one flag per processing step, and each starts false. A flag reads true only
            /// after something sets it, so false covers both a failed step and a step that has not
            /// run yet.
            /// </summary>
            private bool _resultatTraitementImages = false;
            private bool _resultatTransfertImage = false;
            private bool _resultatTransfertImages = false;
            private bool _resultatCreationCommande = false;
            private bool _resultatGenerationArchive = false;
            private bool _resultatGenerationFichierCommande = false;
            private bool _resultatGenerationFichierSauvegarde = false;
            private bool _resultatCopieArchive = false;
            /// <summary>
            /// This is the only string result, paired with the archive copy flag. It starts as an
            /// empty string rather than null, so it stays non-null until a caller assigns something
            /// else.
            /// </summary>
            private string _resultatCopieArchiveMsg = "";
            private bool _resultatCopieImages = false;

            // Objets temporaires 
            private string _pathTemp = null;
            /// <summary>
            /// Of the temporary locations, _pathTemp has only a getter below, while the FTP path
            /// and the FTP file name also have setters.
            /// </summary>
            private string _pathTempFTP = null;
            private string _filenameFTP = null;
            private Channel _Channel = null;
            private ObservableCollection<CadreAlbumData> _LstCadres = null;
            private ObservableCollection<ImageFile> _LstImages = null;
            private ObservableCollection<ImageTirageData> _LstImagesTirages = null;

            /// <summary>
            /// _indexCurrentFile starts at -1, below any valid list position. The element index and
            /// the element count both start at 0.
            /// </summary>
            private int _indexCurrentFile = -1;
            private int _indexCurrentElement = 0;
            private int _nbElements = 0;

            // Commande pour imprimante borne 
            private System.Nullable<bool> _cmdForImprimanteBorne = null;
            /// <summary>
            /// This auto-property has no named backing field, and it is null until assigned.
            /// </summary>
            public string CmdNumOrder
            {
                get; set;
            }
            //---------------------------------------------------
            //Getter et Setter
            //---------------------------------------------------

            //EnvoiImageFileName
            public string EnvoiImageFileName
            {
                // EnvoiImageFileName reads and writes _filenameFTP directly; no separate field
                // exists for it.
                get { return _filenameFTP; }
                set { _filenameFTP = value; }
            }

            //Channel
            public Channel Channel
            {
                // Channel has only a getter, so outside code can read it but cannot replace it.
                get { return _Channel; }
            }

            //PathTemp
            public string PathTemp
            {
                // PathTemp likewise has only a getter. Changing the temporary folder path has to
                // happen inside ProgressionData.
                get { return _pathTemp; }
            }

            //TransfertImagePath
            public string PathTempFTP
            {
                // PathTempFTP and EnvoiImageFileName can both be set from outside, so callers may
                // point the transfer at a different folder or file name between steps.
                get { return _pathTempFTP; }
                set { _pathTempFTP = value; }
            }

            //CurrentFileIndex
            public int CurrentFileIndex
            {
                // CurrentFileIndex is stored as given, with no range check, so -1 or any other
                // value passes through unchanged.
                get { return _indexCurrentFile; }
                set { _indexCurrentFile = value; }
            }

            //ListeImages
            public ObservableCollection<ImageFile> ListeImages
            {
                // Setting ListeImages swaps the whole collection reference. Handlers attached to
                // the old collection's CollectionChanged event stay on that old instance and see
                // no changes made to the new one.
                get { return _LstImages; }
                set { _LstImages = value; }
            }
            //NbElements
            public int NbElements
            {
                // NbElements and CurrentElementIndex are set separately, and no check links them.
                // For example, a count of 10 with an index of 3 is stored exactly as given.
                get { return _nbElements; }
                set { _nbElements = value; }
            }

            //CurrentElementIndex
            public int CurrentElementIndex
            {
                get { return _indexCurrentElement; }
                set { _indexCurrentElement = value; }
            }

            //ListeCadres
            public ObservableCollection<CadreAlbumData> ListeCadres
            {
                // ListeCadres follows the same rule as ListeImages: assigning it replaces the
                // reference, and it starts null until a caller provides a collection.
                get { return _LstCadres; }
                set { _LstCadres = value; }
            }

            //ListeImageTirages
            public ObservableCollection<ImageTirageData> ListeImageTirages
            {
                // ListeImageTirages also starts null, so reading it before assignment returns null
                // rather than an empty collection.
                get { return _LstImagesTirages; }
                set { _LstImagesTirages = value; }
            }

            //TraitementGenerationArchive
            public TraitementGenerationArchiveDelegate TraitementGenerationArchive
            {
                // The delegate properties are read-only views of the fields declared at the top. A
                // caller gets the stored delegate, or null if none has been assigned.
                get { return _TraitementGenerationArchiveDelegate; }
            }
            //GenerationFichierCommande
            public GenerationFichierCommandeDelegate GenerationFichierCommande
            {
                get { return _GenerationFichierCommandeDelegate; }
            }
            //GenerationFichierSauvegarde
            public GenerationFichierSauvegardeDelegate GenerationFichierSauvegarde
            {
                get { return _GenerationFichierSauvegardeDelegate; }
            }
            //TraitementCopieArchive
            public TraitementCopieArchiveDelegate TraitementCopieArchive
            {
                get { return _TraitementCopieArchiveDelegate; }
            }
            //EnvoiCommande
            public EnvoiCommandeDelegate EnvoiCommande
            {
                get { return _EnvoiCommandeDelegate; }
            }
            //MAJInfoProgression
            public MAJInfoProgressionDelegate MAJInfoProgression
            {
                get { return _MAJInfoProgressionDelegate; }
            }
            //FinTraitement
            public FinTraitementDelegate FinTraitement
            {
                get { return _FinTraitementDelegate; }
            }

            //ResultatTraitementImage
            public bool ResultatTraitementImage
            {
                // The Resultat properties are plain read-write wrappers. Any code holding the
                // instance can set or reset a step's outcome, and the last write wins.
                get { return _resultatTraitementImage; }
                set { _resultatTraitementImage = value; }
            }
            //ResultatTraitementImages
            public bool ResultatTraitementImages
            {
                get { return _resultatTraitementImages; }
                set { _resultatTraitementImages = value; }
            }
            //ResultatTransfertImage
            public bool ResultatTransfertImage
            {
                get { return _resultatTransfertImage; }
                set { _resultatTransfertImage = value; }
            }
            //ResultatGenerationArchive
            public bool ResultatGenerationArchive
            {
                get { return _resultatGenerationArchive; }
                set { _resultatGenerationArchive = value; }
            }
            //ResultatGenerationFichierCommande
            public bool ResultatGenerationFichierCommande
            {
                get { return _resultatGenerationFichierCommande; }
                set { _resultatGenerationFichierCommande = value; }
            }
            //ResultatGenerationFichierSauvegarde
            public bool ResultatGenerationFichierSauvegarde
            {
                get { return _resultatGenerationFichierSauvegarde; }
                set { _resultatGenerationFichierSauvegarde = value; }
            }
            //ResultatCopieArchive
            public bool ResultatCopieArchive
            {
                get { return _resultatCopieArchive; }
                set { _resultatCopieArchive = value; }
            }
            //ResultatCopieArchiveMsg
            public string ResultatCopieArchiveMsg
            {
                // The message and the ResultatCopieArchive flag are set independently, so the text
                // is not cleared when the flag changes.
                get { return _resultatCopieArchiveMsg; }
                set { _resultatCopieArchiveMsg = value; }
            }
            //ResultatCopieImages
            public bool ResultatCopieImages
            {
                get { return _resultatCopieImages; }
                set { _resultatCopieImages = value; }
            }
            //ResultatTransfertImages
            public bool ResultatTransfertImages
            {
                get { return _resultatTransfertImages; }
                set { _resultatTransfertImages = value; }
            }
            //_ResultatCreationCommande
            public bool ResultatCreationCommande
            {
                get { return _resultatCreationCommande; }
                set { _resultatCreationCommande = value; }
            }

            // ClearPathTemp
            public bool ClearPathTemp
            {
                // ClearPathTemp is a read-write flag wrapper like the result flags, with no logic
                // in either accessor.
                get { return _clearPathTemp; }
                set { _clearPathTemp = value; }
            }

            // CodeErreurEnvoiImages
            public CodeAnomalieEnvoi AnomalieEnvoiImages
            {
                // Each failure area has its own code type: CodeAnomalieEnvoi,
                // CodeAnomalieTraitement and CodeAnomalieCreationCommande. A code from one area
                // cannot be assigned to another area's property.
                get { return _codeErreurEnvoiImages; }
                set { _codeErreurEnvoiImages = value; }
            }

            // CodeErreurTraitementImages
            public CodeAnomalieTraitement AnomalieTraitement
            {
                get { return _codeErreurTraitementImages; }
                set { _codeErreurTraitementImages = value; }
            }

            // CodeErreurCreationCommande
            public CodeAnomalieCreationCommande AnomalieCreationCommande
            {
                get { return _codeErreurCreationCommande; }
                set { _codeErreurCreationCommande = value; }
            }

            /// <summary>
            /// The nullable bool has three states: null as initialized, then true or false. There
            /// is no setter, so only code inside ProgressionData changes it, and callers must
            /// handle null, for example by testing CmdForImprimanteBorne == true.
            /// </summary>
            public System.Nullable<bool> CmdForImprimanteBorne { get => _cmdForImprimanteBorne; }
        }

        #endregion
    }
}
