/*
 * Keeps the working state of one customer order, of album, print or template kind, from the choice
 * of product and images up to the order objects ready for submission. Album layout runs in two
 * steps: a CreateListeNbPhotosParPage_* method decides how many photos go on each inside page,
 * then FillAlbum builds the cover sides, photo pages and filler pages and UpdateNumeroPageAlbum
 * numbers them. Template layout is built by FillTemplate or FillTemplatesCalendrier into
 * CadresTemplate. Frames point at images by their index in ImagesSelectionnees, so every removal
 * or reload of images must reindex the frames. InitializeCommande then builds the order from this
 * state and the tariffs in App.ENVIRONNEMENT, and InitializeLignesDeCommande adds one line per
 * file to upload; a reloaded order goes through CheckCommande and then ReloadData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.Tools;
using TelriTia;
using System.Linq;

namespace TelriTia
{
    /// <summary>
    /// Holds one customer order of one of three kinds (album, prints or template) and everything
    /// built from it: page layout, the order object sent for submission, its lines and its prices.
    /// Most members assume ProduitSelectionne is an AlbumZenrotix and cast to it without checking.
    /// </summary>
    [Serializable]
    public class CommandeContext : IDisposable
    {
        #region Parametres Perso
        /// <summary>
        /// Extra room, in page units, that the first-page photo frame may take beyond the cover
        /// opening on each side; CreatePagePhoto1erePage caps each margin by the space the page
        /// leaves on that side.
        /// </summary>
        private const double _photoPremierePageMargeGauche = 7;
        private const double _photoPremierePageMargeHaut = 7;
        private const double _photoPremierePageMargeDroite = 7;
        private const double _photoPremierePageMargeBas = 7;
        #endregion

        #region Commande
        private int _exemplaireNumber;
        private int _uniqueId;
        private Commande.TypeCommande _typeCommande;
        public int Exemplaire { get; set; }
        public bool TransferAsRAW { get; set; }
        public int UniqueId
        {
            get { return _uniqueId; }
            set { _uniqueId = value; }
        }
        
        public Commande.TypeCommande TypeCommande
        {
            get { return _typeCommande; }
            set { _typeCommande = value; }
        }      
        #endregion

        #region Produit
        private string _CreationFTP = "";

        /// <summary>
        /// Declared as the base product type; the size, limit and layout members cast it to the
        /// album subtype when they need its page size or cover settings.
        /// </summary>
        private AlbumPhotographe _produitSelectionne;
        private Tirage _tirageSelectionne;

        private GammeFond _gammeFondSelectionnee;
        private FondAlbum _fondSelectionne;
        private List<FondAlbum> _fondsSelectionnes;

        private TemplateZenrotix _template;
        private TemplateCalendrier _templateCalendrier;
        /// <summary>
        /// The calendar template id and the start year and month of a monthly calendar all start at
        /// -1.
        /// </summary>
        private int _tptCalid = -1;

        private bool _cmdTptCalendrierMois = false;
        private int _cmdTptCMAnneeDepart = -1;
        private int _cmdTptCMMoisDepart = -1;

        /// <summary>
        /// GenerationAuto starts true, and while it is true NombrePhotosMini and NombrePhotosMaxi
        /// take the page or per-page targets into account; AjusterRatioCadre starts true, which
        /// makes FillAlbum shrink each frame to the ratio of its photo.
        /// </summary>
        private bool _generationAuto = true;
        private bool _ajusterRatioCadre = true;


        public string CreationFTP { get => _CreationFTP; set => _CreationFTP = value; }

        public AlbumPhotographe ProduitSelectionne
        {
            get { return _produitSelectionne; }
            set { _produitSelectionne = value; }
        }
        /// <summary>
        /// Page width and height of the album product; it is the key used to look up backgrounds,
        /// background ranges, page models and the largest page model in App.ENVIRONNEMENT.
        /// </summary>
        public Size TailleProduit
        {
            // Throws if no product is set or if the product is not an AlbumZenrotix.
            get { return new Size(((AlbumZenrotix) _produitSelectionne).LargeurPage, ((AlbumZenrotix)_produitSelectionne).HauteurPage); }
        }

        public Tirage TirageSelectionne
        {
            get { return _tirageSelectionne; }           
            // Setting a non-null print format flushes the images queued by AddImagesTirage while
            // no format was chosen; setting null only stores null and leaves any queue in place.
            set
            {
                _tirageSelectionne = value;
                if (value != null)
                {
                    if (_imagesSelectionneesTirageWaiting != null)
                    {
                        List<ImageFile> imgs = _imagesSelectionneesTirageWaiting;
                        // The queue is cleared before the flush, so
                        // ImagesSelectionneesWaitingOrNot and ImagesSelectionneesTirageCount
                        // switch back to the grouped images, and a fresh list starts collecting
                        // the entries created by this flush for tirageDataJustDefined.
                        _imagesSelectionneesTirageWaiting = null;
                        _ImageTirageDataJustDefined = new List<ImageTirageData>();
                        AddImagesTirage(imgs, value);
                    }
                }
            }
        }

        /// <summary>
        /// Paper size of the current template, or 0 by 0 when no template is set.
        /// </summary>
        public Size TailleTemplate
        {
            get
            {
                if (_template != null)
                {
                    return new Size(_template.LargeurPapier, _template.HauteurPapier);
                }
                return new Size(0, 0);
            }
        }
        private int _typeTemplate;
        public int TypeTemplate
        {
            get
            {
                return _typeTemplate;
            }
            set
            {
                _typeTemplate = value;
            }
        }
        public TemplateZenrotix Template
        {
            get { return _template; }
            set { _template = value; }
        }

        public TemplateCalendrier TemplateCalendrier
        {
            get { return _templateCalendrier; }
            set { _templateCalendrier = value; }
        }

        public bool CmdTptCalendrierMois
        {
            get { return _cmdTptCalendrierMois; }
            set { _cmdTptCalendrierMois = value; }
        }

        public int TptCalId
        {
            get { return _tptCalid; }
            set { _tptCalid = value; }
        }

        public int CmdTptCMAnneeDepart
        {
            get { return _cmdTptCMAnneeDepart; }
            set { _cmdTptCMAnneeDepart = value; }
        }

        public int CmdTptCMMoisDepart
        {
            get { return _cmdTptCMMoisDepart; }
            set { _cmdTptCMMoisDepart = value; }
        }

        public FondAlbum FondSelectionne
        {
            get { return _fondSelectionne; }
            // A single background replaces FondsSelectionnes with a one-item list and clears the
            // background range, so the layout uses only that background; assigning null leaves
            // both the list and the range unchanged.
            set
            {
                _fondSelectionne = value;
                if (value != null)
                {
                    FondsSelectionnes = new List<FondAlbum>();
                    FondsSelectionnes.Add(value);
                    _gammeFondSelectionnee = null;
                }
            }
        }

        public GammeFond GammeFondSelectionnee
        {
            get { return _gammeFondSelectionnee; }
            // Resolves the range's background ids against the backgrounds loaded for this product
            // size. Assigning null leaves FondsSelectionnes as it was, and unlike FondSelectionne
            // it does not clear the single background field. It needs a product set, since
            // TailleProduit casts it.
            set
            {
                _gammeFondSelectionnee = value;
                if (value != null)
                {
                    // The result follows the order of the loaded list, not of FondAlbumIds, and
                    // ids missing from the loaded list are dropped. Example: loaded backgrounds
                    // with ids 3, 7, 5 and range ids 5, 3 give the list [3, 5]; an id listed twice
                    // in the range is added twice.
                    List<FondAlbum> lstOrdered = new List<FondAlbum>();
                    foreach (FondAlbum fa in App.ENVIRONNEMENT.Fonds[TailleProduit])
                    {                        
                        foreach (int fondId in value.FondAlbumIds)
                        {
                            if (fa.Id == fondId)
                            {
                                lstOrdered.Add(fa);
                            }
                        }
                    }
                    _fondsSelectionnes = lstOrdered;
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public List<FondAlbum> FondsSelectionnes
        {
            get { return _fondsSelectionnes; }
            set { _fondsSelectionnes = value; }
        }
        
        public bool GenerationAuto
        {
            get { return _generationAuto; }
            set { _generationAuto = value; }
        }
        private int _nbPhotosParPage;
        private int _nbPages;        
        /// <summary>
        /// Zero or less means no per-page target: FillAlbum and GetFillAlbumModel take the per-page
        /// split when this is positive and otherwise the page-count split driven by NombrePages.
        /// </summary>
        public int NombrePhotosParPage
        {
            get { return _nbPhotosParPage; }
            set { _nbPhotosParPage = value; }
        }
        public int NombrePages
        {
            get { return _nbPages; }
            set { _nbPages = value; }
        }     

        public bool AjusterRatioCadre
        {
            get { return _ajusterRatioCadre; }
            set { _ajusterRatioCadre = value; }
        }

        /// <summary>
        /// Smallest photo count the selection may have. Without auto generation, or with neither
        /// target set, it is the product minimum; with a page target, at least one photo per
        /// requested page; with a per-page target, that many photos on each of the minimum pages,
        /// the first-page photo page counting as one photo.
        /// </summary>
        public int NombrePhotosMini
        {
            get
            {
                if (ProduitSelectionne == null)
                    return 0;

                if (!GenerationAuto)
                    return ProduitSelectionne.NombrePhotosMini;

                // Example: NombrePages 24 and a product minimum of 10 give max(10, 24) = 24.
                if (NombrePages > 0)
                {
                    return Math.Max(ProduitSelectionne.NombrePhotosMini, NombrePages);
                }
                // Example: 3 photos per page, 20 minimum pages, a first-page photo and a product
                // minimum of 10 give max(10, 1 + 3 × 19) = 58; without a first-page photo it would
                // be max(10, 3 × 20) = 60.
                if (NombrePhotosParPage > 0)
                {
                    if (!((AlbumZenrotix)ProduitSelectionne).PhotoEn1erePage)
                    {
                        return Math.Max(ProduitSelectionne.NombrePhotosMini, NombrePhotosParPage * ProduitSelectionne.NombrePagesMini);
                    }
                    return Math.Max(ProduitSelectionne.NombrePhotosMini, 1 + NombrePhotosParPage * (ProduitSelectionne.NombrePagesMini - 1));
                }

                return ProduitSelectionne.NombrePhotosMini;
            }
        }

        /// <summary>
        /// Largest photo count the selection may have; int.MaxValue when no product is set. Without
        /// auto generation or with a page target, the cap is the maximum page count times the
        /// largest photo count any page model of this size holds, the first-page photo page holding
        /// only one photo; with a per-page target, that target replaces the model maximum.
        /// </summary>
        public int NombrePhotosMaxi
        {
            get
            {
                if (ProduitSelectionne == null)
                    return int.MaxValue;

                // Example: 40 maximum pages, a largest page model of 6 photos and a first-page
                // photo give min(NombrePhotosMaxi, 1 + 39 × 6 = 235); without a first-page photo,
                // min(NombrePhotosMaxi, 40 × 6 = 240).
                if (!GenerationAuto)
                {
                    if (!((AlbumZenrotix)ProduitSelectionne).PhotoEn1erePage)
                        return Math.Min(ProduitSelectionne.NombrePhotosMaxi, ProduitSelectionne.NombrePagesMaxi * App.ENVIRONNEMENT.NombreMaximumPhotosParPageModele(new Size(((AlbumZenrotix)ProduitSelectionne).LargeurPage, ((AlbumZenrotix)ProduitSelectionne).HauteurPage)));
                    return Math.Min(ProduitSelectionne.NombrePhotosMaxi, 1 + (ProduitSelectionne.NombrePagesMaxi - 1) * App.ENVIRONNEMENT.NombreMaximumPhotosParPageModele(new Size(((AlbumZenrotix)ProduitSelectionne).LargeurPage, ((AlbumZenrotix)ProduitSelectionne).HauteurPage)));
                }

                if (NombrePages > 0)
                {
                    if (!((AlbumZenrotix)ProduitSelectionne).PhotoEn1erePage)
                        return Math.Min(ProduitSelectionne.NombrePhotosMaxi, ProduitSelectionne.NombrePagesMaxi * App.ENVIRONNEMENT.NombreMaximumPhotosParPageModele(new Size(((AlbumZenrotix)ProduitSelectionne).LargeurPage, ((AlbumZenrotix)ProduitSelectionne).HauteurPage)));
                    return Math.Min(ProduitSelectionne.NombrePhotosMaxi, 1 + (ProduitSelectionne.NombrePagesMaxi - 1) * App.ENVIRONNEMENT.NombreMaximumPhotosParPageModele(new Size(((AlbumZenrotix)ProduitSelectionne).LargeurPage, ((AlbumZenrotix)ProduitSelectionne).HauteurPage)));
                }
                // Example: 4 photos per page and 40 maximum pages with a first-page photo give
                // min(NombrePhotosMaxi, 1 + 4 × 39 = 157).
                if (NombrePhotosParPage > 0)
                {
                    if (!((AlbumZenrotix)ProduitSelectionne).PhotoEn1erePage)
                    {
                        return Math.Min(ProduitSelectionne.NombrePhotosMaxi, (NombrePhotosParPage * ProduitSelectionne.NombrePagesMaxi));
                    }
                    return Math.Min(ProduitSelectionne.NombrePhotosMaxi, 1 + (NombrePhotosParPage * (ProduitSelectionne.NombrePagesMaxi - 1)));
                }

                return ProduitSelectionne.NombrePhotosMaxi;
            }
        }

        private double _thumbPreviewSize = 128;
        public double TailleApercus
        {
            get { return _thumbPreviewSize; }
            set { _thumbPreviewSize = value; }
        }

        #endregion

        #region Images
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public List<ImageFile> ImagesSelectionnees
        {
            get { return _imagesSelectionnees; }
            set { _imagesSelectionnees = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public List<ImageTirageGroupData> ImagesSelectionneesTirage
        {
            get { return _imagesSelectionneesTirage; }
            set { _imagesSelectionneesTirage = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public List<ImageFile> ImagesSelectionneesTirageWaiting
        {
            get { return _imagesSelectionneesTirageWaiting; }
            set { _imagesSelectionneesTirageWaiting = value; }
        }

        public ImageFile ImagePremierePage
        {
            get { return _imagePremierePage; }
            set { _imagePremierePage = value; }
        }

        public FondAlbum FondPremierePage
        {
            get { return _fondPremierePage; }
            set { _fondPremierePage = value; }
        }
        #endregion

        #region Generation
        /// <summary>
        /// These three return the order built by the matching Initialize method; each stays null
        /// until that method runs, and only the one for the order's kind is built by
        /// InitializeCommande.
        /// </summary>
        public CommandeAlbum CommandeAlbum
        {
            get { return _cmdAlbum; }
        }
        public Commande CommandeTirages
        {
            get { return _cmdTirages; }
        }
        public CommandeTemplate CommandeTemplate
        {
            get { return _cmdTemplate; }
        }

        /// <summary>
        /// Filled by InitializeLignesDeCommande and null before its first call.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public List<LigneDeCommande> LignesDeCommande
        {
            get { return _cmdLignes; }
        }

        /// <summary>
        /// Photo count of each inside page, the first-page photo page included when the product has
        /// one. FillAlbum stores its cleaned plan here and a later parameterless FillAlbum reuses
        /// it; RemoveCadreImage rebuilds it from the filled frames.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public List<int> ModelePages
        {
            get { return _nbImagesParPage; }
            set { _nbImagesParPage = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public List<PageAlbumData> PagesAlbum
        {
            get { return _pagesAlbums; }
            set { _pagesAlbums = value; }
        }

        /// <summary>
        /// Template frames keyed by page number: 1 for the recto and 2 for the verso in
        /// FillTemplate, or the pairs 1 to 26 in FillTemplatesCalendrier. The sorted keys let the
        /// order builders and the line builder walk pages in ascending order.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public SortedList<int, List<CadreAlbumData>> CadresTemplate
        {
            get { return _cadresTemplate; }
            set { _cadresTemplate = value; }
        }

        /// <summary>
        /// Counts only inside printed pages: cover sides and blank backs carry -1, a printed front
        /// cover 0 and a printed back cover 9999, as set by UpdateNumeroPageAlbum.
        /// InitializeCommandeAlbum uses this count to work out extra pages beyond the product
        /// minimum.
        /// </summary>
        public int NombrePagesAlbum
        {
            get
            {
                if (PagesAlbum == null)
                    return 0;
                int nbPages = 0;
                foreach (PageAlbumData pad in PagesAlbum)
                {
                    // Example: a single-sided album with 10 photo pages has 26 pages in the list,
                    // but only the 10 numbered 1 to 10 pass this test.
                    if (pad.NumeroPage > 0 && pad.NumeroPage < 9999)
                    {
                        nbPages++;
                    }
                }
                return nbPages;
            }
        }       
        /// <summary>
        /// Album quantity, 1 by default; it selects the base price tier in GetPrixAlbumBase and
        /// multiplies the extra page count in InitializeCommandeAlbum.
        /// </summary>
        public int QteAlbums
        {
            get { return _qteAlbums; }
            set { _qteAlbums = value; }
        }

        public int QteTemplates
        {
            get { return _qteTemplates; }
            set { _qteTemplates = value; }
        }

        /// <summary>
        /// When true, each Initialize method reads AdrLivraison.Id, so an address must be set, and
        /// both print totals add the photographer's postage fee.
        /// </summary>
        public bool LivraisonPoste
        {
            get { return _livraisonPoste; }
            set { _livraisonPoste = value; }
        }

        public bool ImageCalibration
        {
            get { return _imageCalibration; }
            set { _imageCalibration = value; }
        }
        public Adresse AdrLivraison
        {
            get { return _adrLivraison; }
            set { _adrLivraison = value; }
        }
        public string Reference
        {
            get { return _reference; }
            set { _reference = value; }
        }
        public string Commentaire
        {
            get { return _commentaire; }
            set { _commentaire = value; }
        }
        public string DatePassage
        {
            get { return _datePassage; }
            set { _datePassage = value; }
        }
        public string NomConsommateur
        {
            get { return _NomConsommateur; }
            set { _NomConsommateur = value; }
        }
        public string NumTelConsommateur
        {
            get { return _NumTelConsommateur; }
            set { _NumTelConsommateur = value; }
        }
        /// <summary>
        /// HEURE_PLUS_1 sets CmdExpress on the built order and adds the photographer's express
        /// price to the print total in money.
        /// </summary>
        public TypeDeveloppement typeDeveloppemnt
        {
            get { return _typeDeveloppement; }
            set { _typeDeveloppement = value; }
        }

        // Variables Membre
        private int _qteAlbums = 1;
        private int _qteTemplates = 1;



        // Image de premiere page en double exemplaire. Une reference dans le cadre de configuration et l'autre dans le micro cadre
        private ImageFile _imagePremierePage;
        // Fond par defaut affecte a la premiere page si il existe
        private FondAlbum _fondPremierePage;

        // Liste de depart des images
        private List<ImageFile> _imagesSelectionnees;
        /// <summary>
        /// One group per image, matched by path in AddImagesTirage, each holding the print formats
        /// and quantities ordered for that image.
        /// </summary>
        private List<ImageTirageGroupData> _imagesSelectionneesTirage;
        /// <summary>
        /// Images added while no print format was chosen; the TirageSelectionne setter turns them
        /// into groups once a format is set.
        /// </summary>
        private List<ImageFile> _imagesSelectionneesTirageWaiting;
        /// <summary>
        /// Entries created by the last flush of the waiting images; null means no tracking, and
        /// tirageDataJustDefined then returns true for any entry.
        /// </summary>
        private List<ImageTirageData> _ImageTirageDataJustDefined;

        /// <summary>
        /// Per-page photo plan behind ModelePages; null until FillAlbum runs or a plan is assigned,
        /// which decides whether FillAlbum computes a new plan.
        /// </summary>
        private List<int> _nbImagesParPage;
        private List<PageAlbumData> _pagesAlbums;
        private SortedList<int, List<CadreAlbumData>> _cadresTemplate;

        private string _reference = "";
        private string _commentaire = "";
        private string _datePassage = "";

        // Informations complementaires pour les commandes d'images a tirer
        private bool _livraisonPoste = false;
        private bool _imageCalibration = false;
        private Adresse _adrLivraison;

        // Generation de la commande
        private CommandeAlbum _cmdAlbum;
        private Commande _cmdTirages;
        private CommandeTemplate _cmdTemplate;
        private List<LigneDeCommande> _cmdLignes;
        /// <summary>
        /// Both rebuild flags start true; the private FillAlbum clears the album flag and
        /// FillTemplate and FillTemplatesCalendrier clear the template flag.
        /// </summary>
        private bool _miseAJourAlbumNecessaire = true;
        private bool _miseAJourTemplateNecessaire = true;
        private bool _CommandeRechargee = false;
        private string _NomConsommateur;
        private string _NumTelConsommateur;
        private TypeDeveloppement _typeDeveloppement;
        #endregion

        #region Methodes
        public CommandeContext(Commande.TypeCommande typeCommande)
        {
            //Pour les commandes de retour de bornes on genere un identifiant unique au context pour pouvoir les remettre en ordre plus facilement
            _uniqueId = this.GetHashCode();
            _typeCommande = typeCommande;
        }

        /// <summary>
        /// Returns the first base tier whose quantity range includes QteAlbums, ignoring extra-page
        /// tariffs; null when the product has no price list, an empty one, or no tier that matches.
        /// </summary>
        public PrixAlbum GetPrixAlbumBase()
        {
            List<PrixAlbum> lstPrixAlbum;
            App.ENVIRONNEMENT.PrixAlbums.TryGetValue(ProduitSelectionne.AlbumPhotographeId, out lstPrixAlbum);

            if (lstPrixAlbum != null && lstPrixAlbum.Count > 0)
            {
                // Both bounds are inclusive. Example: tiers 1 to 4 and 5 to 99 with QteAlbums 5
                // give the 5 to 99 tier.
                PrixAlbum pax = lstPrixAlbum.Find(p => (QteAlbums >= p.QuantiteMinimale) && (QteAlbums <= p.QuantiteMaximale) && !p.EstTarifPageSupplementaire);
                return pax;
            }
            return null;
        }

        /// <summary>
        /// Returns the first extra-page tariff of the product whatever the quantity, or null under
        /// the same conditions as the base price.
        /// </summary>
        public PrixAlbum GetPrixAlbumPageSupplementaire()
        {
            List<PrixAlbum> lstPrixAlbum;
            App.ENVIRONNEMENT.PrixAlbums.TryGetValue(ProduitSelectionne.AlbumPhotographeId, out lstPrixAlbum);

            if (lstPrixAlbum != null && lstPrixAlbum.Count > 0)
            {
                PrixAlbum pax = lstPrixAlbum.Find(p => p.EstTarifPageSupplementaire);
                return pax;
            }
            return null;
        }

        /// <summary>
        /// Total print quantity per print format id, kept sorted by id.
        /// </summary>
        public class ImageTirageStat : SortedList<int, int>
        {
            public ImageTirageStat() : base() { }
        }

        /// <summary>
        /// Sums quantities across all images per format id; ImagesSelectionneesTirage must be set,
        /// since the loop reads it directly. Example: image A with 2 of format 4, image B with 3 of
        /// format 4 and 1 of format 9 give {4: 5, 9: 1}.
        /// </summary>
        public ImageTirageStat GetImageTirageStat()
        {
            ImageTirageStat lstRet = new ImageTirageStat();

            foreach (ImageTirageGroupData itgd in ImagesSelectionneesTirage)
                foreach (ImageTirageData itd in itgd.LstFormats)
                {
                    int tirId = itd.TirageId;

                    if (lstRet.ContainsKey(tirId))
                        lstRet[tirId] = lstRet[tirId] + itd.Quantite;
                    else
                        lstRet.Add(itd.TirageId, itd.Quantite);
                }
            return lstRet;
        }

        public int GetMontantTotalCommandeTiragePacks()
        {
            ImageTirageStat liste = GetImageTirageStat();
            return GetMontantTotalCommandeTiragePacks(liste);
        }

        /// <summary>
        /// For each format, the quantity is rounded up to whole packs when PackQty is above 1,
        /// PbUtil.GetTarifApplique returns the tiers that apply, and each tier adds quantity times
        /// its pack cost before the quantity is reduced by that tier's maximum for the next tier.
        /// With a single tier, the total for a format is quantity times cost.
        /// </summary>
        public int GetMontantTotalCommandeTiragePacks(ImageTirageStat lstTirageQte)
        {
            int montantTot = 0;
            foreach (int tirId in lstTirageQte.Keys)
            {
                int qte = lstTirageQte[tirId];
                List<Tarif> lstTarifs = App.ENVIRONNEMENT.TarifsTirages[tirId];

                Tirage tirage = App.ENVIRONNEMENT.Tirages.Find(t => t.Id == tirId);

                // PackQty is nullable; null or 1 leaves the quantity as a count of prints.
                if (tirage.PackQty != null && tirage.PackQty > 1)
                {
                    // Ceiling division on whole packs. Example: 25 prints with PackQty 10 give (25
                    // + 10 - 1) / 10 = 3 packs.
                    qte = (int)(qte + tirage.PackQty - 1) / (int)tirage.PackQty;
                }

                List<Tarif> tarifApplique = PbUtil.GetTarifApplique(lstTarifs, qte);
                foreach (Tarif t in tarifApplique)
                {
                    montantTot += (qte * ((int)t.CoutEnPacks));
                    qte -= t.QuantiteMaximale;
                }
            }

            // Postage in packs is added once for the whole order, not per format.
            if (LivraisonPoste)
            {
                montantTot += (App.ENVIRONNEMENT.Photographe.FraisDePortEnPacks);
            }
            return montantTot;
        }       

        public double GetMontantTotalCommandeTiragePrix()
        {
            ImageTirageStat liste = GetImageTirageStat();
            return GetMontantTotalCommandeTiragePrix(liste);
        }

        /// <summary>
        /// Same tier walk as the pack total but with CoutEnPrix; postage in money is added when
        /// LivraisonPoste, and the photographer's express price is added for an HEURE_PLUS_1 order
        /// when that price is set and above 0.
        /// </summary>
        public double GetMontantTotalCommandeTiragePrix(ImageTirageStat lstTirageQte)
        {
            double montantTot = 0;
            foreach (int tirId in lstTirageQte.Keys)
            {
                int qte = lstTirageQte[tirId];
                List<Tarif> lstTarifs = App.ENVIRONNEMENT.TarifsTirages[tirId];

                Tirage tirage = App.ENVIRONNEMENT.Tirages.Find(t=> t.Id == tirId);  
                
                if (tirage.PackQty != null && tirage.PackQty > 1)
                {
                    qte = (int)(qte + tirage.PackQty - 1) / (int)tirage.PackQty;
                }

                List<Tarif> tarifApplique = PbUtil.GetTarifApplique(lstTarifs, qte);
                foreach (Tarif t in tarifApplique)
                {
                    montantTot += (qte * t.CoutEnPrix);
                    qte -= t.QuantiteMaximale;
                }
            }

            if (LivraisonPoste)
            {
                montantTot += (App.ENVIRONNEMENT.Photographe.FraisDePortEnPrix);
            }

            if (typeDeveloppemnt == TypeDeveloppement.HEURE_PLUS_1)
            {
                if (App.ENVIRONNEMENT.Photographe.PrixExpress != null && App.ENVIRONNEMENT.Photographe.PrixExpress > 0)
                {
                    montantTot += (App.ENVIRONNEMENT.Photographe.PrixExpress.Value);
                }
            }

            return montantTot;
        }

        public int GetTotalCommandeTirage()
        {
            ImageTirageStat lstTirageQte = GetImageTirageStat();
            return GetTotalCommandeTirage(lstTirageQte);
        }

        /// <summary>
        /// Number of prints over all formats, before any pack rounding. Example: {4: 5, 9: 1} gives
        /// 6.
        /// </summary>
        public int GetTotalCommandeTirage(ImageTirageStat lstTirageQte)
        {
            int fullTotal = 0;
            foreach (int tirId in lstTirageQte.Keys)
            {
                int qte = lstTirageQte[tirId];
                fullTotal += qte;
            }
            return fullTotal;
        }

        /// <summary>
        /// Runs the builder that matches the order kind given at construction; a kind other than
        /// these three builds nothing.
        /// </summary>
        public void InitializeCommande(ObservableCollection<UserControlRecapCommande.InfoLigneCommande> lignesTarifCommande)
        {
            if (_typeCommande == Commande.TypeCommande.Album)
                InitializeCommandeAlbum(lignesTarifCommande);
            if (_typeCommande == Commande.TypeCommande.Tirage)
                InitializeCommandeTirage(lignesTarifCommande);
            if (_typeCommande == Commande.TypeCommande.Template)
                InitializeCommandeTemplate(lignesTarifCommande);
        }

        /// <summary>
        /// Builds the album order from the current state. It needs a product, a layout in
        /// PagesAlbum and a matching base price; all fees are zeroed before
        /// InitializeFraisCommande, so a fee with no recap line stays 0.
        /// </summary>
        public void InitializeCommandeAlbum(ObservableCollection<UserControlRecapCommande.InfoLigneCommande> lignesTarifCommande)
        {
            _cmdAlbum = new CommandeAlbum();
            {
                _cmdAlbum.ConsommateurId = App.ENVIRONNEMENT.Consommateur.Id;
                _cmdAlbum.DateCommande = DateTime.Now;
                _cmdAlbum.NumeroVersion = PageAccueil.GetVersion();
                // An unparsable DatePassage, including an empty one, is swallowed here and leaves
                // the order's date as it was.
                try
                {
                    _cmdAlbum.DatePassage = Convert.ToDateTime(DatePassage);
                }
                catch { }
                // Convert.ToDateTime(null) returns DateTime.MinValue, so a date still at that
                // value after the parse is replaced by the current time.
                if (_cmdAlbum.DatePassage == Convert.ToDateTime(null))
                    _cmdAlbum.DatePassage = DateTime.Now;
                if (typeDeveloppemnt == TypeDeveloppement.HEURE_PLUS_1)
                    _cmdAlbum.CmdExpress = true;
                else
                    _cmdAlbum.CmdExpress = false;

                _cmdAlbum.FraisDePort = 0;
                _cmdAlbum.FraisDePortPacks = 0;
                _cmdAlbum.FraisDePriseEnCharge = 0;
                _cmdAlbum.FraisCD = 0;
                _cmdAlbum.FraisIndex = 0;
                InitializeFraisCommande(_cmdAlbum, lignesTarifCommande);
                _cmdAlbum.SoldePacks = 0;
                _cmdAlbum.Statut = "ECC";
                _cmdAlbum.Type = Commande.TypeCommande.Album;
            }

            _cmdAlbum.AlbumPhotographeId = ProduitSelectionne.AlbumPhotographeId;

            _cmdAlbum.Reference = Reference;
            _cmdAlbum.Commentaire = Commentaire;

            _cmdAlbum.CmdNomConso = _NomConsommateur;
            _cmdAlbum.CmdNumTelConso = _NumTelConsommateur;

            _cmdAlbum.LivraisonPostale = LivraisonPoste;
            // With postal delivery the chosen address is used, otherwise the customer's current
            // address.
            if (LivraisonPoste)
                _cmdAlbum.AdresseLivraisonId = AdrLivraison.Id;
            else
                _cmdAlbum.AdresseLivraisonId = App.ENVIRONNEMENT.Consommateur.AdresseCouranteId;

            _cmdAlbum.AlbumQuantite = QteAlbums;
            int nbPagesAlbum = NombrePagesAlbum;
            // Extra pages are counted per album and multiplied by the quantity. Example: 24
            // printed pages, a product minimum of 20 and 3 albums give 3 × 4 = 12.
            _cmdAlbum.AlbumQuantitePagesSupplementaires = QteAlbums * (nbPagesAlbum - ProduitSelectionne.NombrePagesMini);
            _cmdAlbum.AlbumPU = GetPrixAlbumBase().Cout;
            // The extra-page tariff is read only when there are extra pages; otherwise the unit
            // price is 0.
            if (_cmdAlbum.AlbumQuantitePagesSupplementaires > 0)
                _cmdAlbum.AlbumPUPageSupplementaire = GetPrixAlbumPageSupplementaire().Cout;
            else
                _cmdAlbum.AlbumPUPageSupplementaire = 0;
            _cmdAlbum.AlbumTypeTarif = App.ENVIRONNEMENT.Consommateur.TypeTarif;

            // Contenu des pages
            List<CommandeAlbumPage> lstPages = new List<CommandeAlbumPage>();
            // Running number, from 0, over every frame of every kept page, in page and frame
            // order.
            int cmdLignId = 0;
            foreach (PageAlbumData pag in PagesAlbum)
            {
                // Pages with a negative number, plain cover sides and blank backs, are left out; a
                // printed front cover (0) and printed back cover (9999) are kept.
                if (pag.NumeroPage >= 0)
                {
                    CommandeAlbumPage pageAlbum = pag;

                    List<CommandeAlbumCadre> cadres = new List<CommandeAlbumCadre>();
                    foreach (CadreAlbumData cad in pag.CadresPageAlbum)
                    {
                        CommandeAlbumCadre cadreAlbum = cad;
                        cadreAlbum.CmdLignId = cmdLignId;
                        cadres.Add(cadreAlbum);
                        cmdLignId++;
                    }
                    pageAlbum.Cadres = cadres.ToArray();

                    lstPages.Add(pageAlbum);
                }
            }
            _cmdAlbum.AlbumPages = lstPages.ToArray();
        }

        /// <summary>
        /// Builds the header of a print order; its per-image lines come from
        /// InitializeLignesDeCommande. Dates, express flag and fees follow the same steps as the
        /// album order.
        /// </summary>
        public void InitializeCommandeTirage(ObservableCollection<UserControlRecapCommande.InfoLigneCommande> lignesTarifCommande)
        {
            _cmdTirages = new Commande();
            _cmdTirages.Id = -1;
            {
                _cmdTirages.ConsommateurId = App.ENVIRONNEMENT.Consommateur.Id;
                _cmdTirages.DateCommande = DateTime.Now;
                _cmdTirages.NumeroVersion = PageAccueil.GetVersion();

                _cmdTirages.CmdNomConso = _NomConsommateur;
                _cmdTirages.CmdNumTelConso = _NumTelConsommateur;

                try
                {
                    _cmdTirages.DatePassage = Convert.ToDateTime(DatePassage);
                }
                catch { }
                if (_cmdTirages.DatePassage == Convert.ToDateTime(null))
                    _cmdTirages.DatePassage = DateTime.Now;
                if(typeDeveloppemnt == TypeDeveloppement.HEURE_PLUS_1)
                    _cmdTirages.CmdExpress = true;
                else
                    _cmdTirages.CmdExpress = false;

                _cmdTirages.FraisDePort = 0;
                _cmdTirages.FraisDePortPacks = 0;
                _cmdTirages.FraisDePriseEnCharge = 0;
                _cmdTirages.FraisCD = 0;
                _cmdTirages.FraisIndex = 0;
                InitializeFraisCommande(_cmdTirages, lignesTarifCommande);
                _cmdTirages.SoldePacks = 0;
                _cmdTirages.Statut = "ECC";
                _cmdTirages.Type = Commande.TypeCommande.Tirage;
            }

            _cmdTirages.Reference = Reference;
            _cmdTirages.Commentaire = Commentaire;
            _cmdTirages.LivraisonPostale = LivraisonPoste;
            _cmdTirages.CmdTirCalib = ImageCalibration;

            if (LivraisonPoste)
                _cmdTirages.AdresseLivraisonId = AdrLivraison.Id;
            else
                _cmdTirages.AdresseLivraisonId = App.ENVIRONNEMENT.Consommateur.AdresseCouranteId;
        }

        /// <summary>
        /// Builds the template order. It needs TirageSelectionne, Template and CadresTemplate set
        /// and a template tariff list for the print format.
        /// </summary>
        public void InitializeCommandeTemplate(ObservableCollection<UserControlRecapCommande.InfoLigneCommande> lignesTarifCommande)
        {
            _cmdTemplate = new CommandeTemplate();
            {
                _cmdTemplate.ConsommateurId = App.ENVIRONNEMENT.Consommateur.Id;
                _cmdTemplate.DateCommande = DateTime.Now;
                _cmdTemplate.NumeroVersion = PageAccueil.GetVersion();

                try
                {
                    _cmdTemplate.DatePassage = Convert.ToDateTime(DatePassage);
                }
                catch { }
                if (_cmdTemplate.DatePassage == Convert.ToDateTime(null))
                    _cmdTemplate.DatePassage = DateTime.Now;
                if (typeDeveloppemnt == TypeDeveloppement.HEURE_PLUS_1)
                    _cmdTemplate.CmdExpress = true;
                else
                    _cmdTemplate.CmdExpress = false;

                _cmdTemplate.FraisDePort = 0;
                _cmdTemplate.FraisDePortPacks = 0;
                _cmdTemplate.FraisDePriseEnCharge = 0;
                _cmdTemplate.FraisCD = 0;
                _cmdTemplate.FraisIndex = 0;
                InitializeFraisCommande(_cmdTemplate, lignesTarifCommande);
                _cmdTemplate.SoldePacks = 0;
                _cmdTemplate.Statut = "ECC";
                _cmdTemplate.Type = Commande.TypeCommande.Template;
            }
            _cmdTemplate.TirageId = TirageSelectionne.Id;
            _cmdTemplate.TemplateZenrotixId = Template.Id;
            _cmdTemplate.Reference = Reference;
            _cmdTemplate.Commentaire = Commentaire;
            _cmdTemplate.CmdNomConso = _NomConsommateur;
            _cmdTemplate.CmdNumTelConso = _NumTelConsommateur;
            _cmdTemplate.LivraisonPostale = LivraisonPoste;
            if (LivraisonPoste)
                _cmdTemplate.AdresseLivraisonId = AdrLivraison.Id;
            else
                _cmdTemplate.AdresseLivraisonId = App.ENVIRONNEMENT.Consommateur.AdresseCouranteId;

            _cmdTemplate.TemplateQuantite = QteTemplates;

            // PbUtil.GetTarifAppliqueUnique picks one tier for QteTemplates from the format's
            // list; the unit price is then taken in packs or in money according to the customer's
            // tariff type.
            Tarif tarif = PbUtil.GetTarifAppliqueUnique(App.ENVIRONNEMENT.TarifsTemplates[TirageSelectionne.Id], QteTemplates);
            _cmdTemplate.TemplatePU = App.ENVIRONNEMENT.Consommateur.TypeTarif == Tarif.TypeTarif.PACK ? tarif.CoutEnPacks : tarif.CoutEnPrix;

            _cmdTemplate.TemplateTypeTarif = App.ENVIRONNEMENT.Consommateur.TypeTarif;

            // Contenu des pages
            List<CommandeTemplateCadre> lstCadres = new List<CommandeTemplateCadre>();
            int cmdLignId = 0;
            // Frame numbers run from 0 across all pages in ascending page order.
            foreach (int pageNum in CadresTemplate.Keys)
            {
                foreach (CadreAlbumData cad in CadresTemplate[pageNum])
                {
                    // Keeps text and other non-image frames, and image frames only when they hold
                    // an image; empty photo slots are not sent.
                    if (cad.ContentType != CadreAlbumData.CadreType.Image || cad.ImageFileIndex >= 0)
                    {
                        CommandeTemplateCadre templateCadre = new CommandeTemplateCadre();
                        // Copies the shared frame fields onto the template frame, then sets the
                        // template-only page number, background flag and line number.
                        App.ENVIRONNEMENT.Copy((CommandeAlbumCadre)cad, templateCadre);
                        templateCadre.NumeroPage = pageNum;
                        templateCadre.Background = cad.CadreArrierePlan;
                        templateCadre.CmdLignId = cmdLignId;
                        lstCadres.Add(templateCadre);
                        cmdLignId++;
                    }
                }
            }
            _cmdTemplate.TemplateCadres = lstCadres.ToArray();
        }

        /// <summary>
        /// Copies fee totals from the recap lines onto the order. Postage goes to the pack field
        /// for pack-priced customers and to the money field otherwise; line types not listed leave
        /// the order unchanged, and when a type appears twice the last line wins.
        /// </summary>
        private void InitializeFraisCommande(Commande cmd, ObservableCollection<UserControlRecapCommande.InfoLigneCommande> lignesTarifCommande)
        {
            foreach (UserControlRecapCommande.InfoLigneCommande iLigne in lignesTarifCommande)
            {
                switch (iLigne.Type)
                {
                    case UserControlRecapCommande.InfoLigneCommande.TypeLigne.FraisPort:
                        // The cast to int drops any fraction of a pack amount.
                        if (App.ENVIRONNEMENT.Consommateur.TypeTarif == Tarif.TypeTarif.PACK)
                        {
                            cmd.FraisDePortPacks = (int)iLigne.PrixTotalNum;
                        }
                        else
                        {
                            cmd.FraisDePort = (double)iLigne.PrixTotalNum;
                        }
                        break;
                    case UserControlRecapCommande.InfoLigneCommande.TypeLigne.FraisPriseEnCharge:
                        cmd.FraisDePriseEnCharge = iLigne.PrixTotalNum;
                        break;
                    case UserControlRecapCommande.InfoLigneCommande.TypeLigne.CD:
                        cmd.FraisCD = iLigne.PrixTotalNum;
                        break;
                    case UserControlRecapCommande.InfoLigneCommande.TypeLigne.Index:
                        cmd.FraisIndex = iLigne.PrixTotalNum;
                        break;
                    case UserControlRecapCommande.InfoLigneCommande.TypeLigne.Express:
                        cmd.CmdExpressFrais = iLigne.PrixTotalNum;
                        break;
                }
            }
        }

        /// <summary>
        /// Builds one line per file to upload, sized in KiB from the copy in tempPath, so every
        /// file must already be written there under its upload name; FileInfo.Length throws
        /// FileNotFoundException when it is not.
        /// </summary>
        public void InitializeLignesDeCommande(String tempPath)
        {
            _cmdLignes = new List<LigneDeCommande>();
            if (_typeCommande == Commande.TypeCommande.Album)
            {
                // Album lines cover every image and text frame on every page, numbered or not,
                // with format -1 and no unit price.
                foreach (PageAlbumData pag in PagesAlbum)
                {
                    foreach (CadreAlbumData cad in pag.CadresPageAlbum)
                    {
                        if (cad.ContentType == CadreAlbumData.CadreType.Image)
                        {
                            LigneDeCommande cmdImage = new LigneDeCommande();
                            cmdImage.Channel = ProduitSelectionne.Channel;
                            cmdImage.CommandeId = -1;
                            cmdImage.Id = -1;
                            // The frame's index points into the selection, so every album image
                            // frame must hold an image (index 0 or more) when this runs.
                            cmdImage.Image = _imagesSelectionnees[cad.ImageFileIndex].FTPFilename;
                            cmdImage.Quantite = 1;
                            String filePath = Path.Combine(tempPath, cmdImage.Image);
                            // Integer division by 1024: a file of 3,500 bytes is recorded as 3.
                            cmdImage.TailleImage = new FileInfo(filePath).Length / 1024;
                            cmdImage.TirageId = -1;
                            cmdImage.UnitePacks = 0;
                            cmdImage.UnitePrix = 0;
                            _cmdLignes.Add(cmdImage);
                        }
                        if (cad.ContentType == CadreAlbumData.CadreType.Text)
                        {
                            LigneDeCommande cmdText = new LigneDeCommande();
                            cmdText.Channel = ProduitSelectionne.Channel;
                            cmdText.CommandeId = -1;
                            cmdText.Id = -1;
                            cmdText.Image = cad.FTPFilename;
                            cmdText.Quantite = 1;
                            String filePath = Path.Combine(tempPath, cad.FTPFilename);
                            cmdText.TailleImage = new FileInfo(filePath).Length / 1024;
                            cmdText.TirageId = -1;
                            cmdText.UnitePacks = 0;
                            cmdText.UnitePrix = 0;
                            _cmdLignes.Add(cmdText);
                        }
                    }
                }
            }
            // Template lines cover image frames that hold an image and all text frames, in
            // ascending page order.
            if (_typeCommande == Commande.TypeCommande.Template)
            {
                foreach (int pageNum in CadresTemplate.Keys)
                {
                    foreach (CadreAlbumData cad in CadresTemplate[pageNum])
                    {
                        if (cad.ContentType == CadreAlbumData.CadreType.Image && cad.ImageFileIndex >= 0)
                        {
                            LigneDeCommande cmdImage = new LigneDeCommande();
                            cmdImage.Channel = TirageSelectionne.Channel;
                            cmdImage.CommandeId = -1;
                            cmdImage.Id = -1;
                            cmdImage.Image = _imagesSelectionnees[cad.ImageFileIndex].FTPFilename;
                            cmdImage.Quantite = 1;
                            String filePath = Path.Combine(tempPath, cmdImage.Image);
                            cmdImage.TailleImage = new FileInfo(filePath).Length / 1024;
                            cmdImage.TirageId = -1;
                            cmdImage.UnitePacks = 0;
                            cmdImage.UnitePrix = 0;
                            _cmdLignes.Add(cmdImage);
                        }
                        if (cad.ContentType == CadreAlbumData.CadreType.Text)
                        {
                            LigneDeCommande cmdText = new LigneDeCommande();
                            cmdText.Channel = TirageSelectionne.Channel;
                            cmdText.CommandeId = -1;
                            cmdText.Id = -1;
                            cmdText.Image = cad.FTPFilename;
                            cmdText.Quantite = 1;
                            String filePath = Path.Combine(tempPath, cad.FTPFilename);
                            cmdText.TailleImage = new FileInfo(filePath).Length / 1024;
                            cmdText.TirageId = -1;
                            cmdText.UnitePacks = 0;
                            cmdText.UnitePrix = 0;
                            _cmdLignes.Add(cmdText);
                        }
                    }
                }
            }
            // Print lines: one per format of each image, carrying that format's quantity and id.
            if (_typeCommande == Commande.TypeCommande.Tirage)
            {
                // Price coefficient for professional images, GALLERY_COEFF rounded to 2 decimals;
                // 1 when reading the setting throws.
                decimal coefficientPrix;
                try
                {
                    coefficientPrix = (decimal)Math.Round(TelriTia.Properties.Settings.Default.GALLERY_COEFF, 2);
                }
                catch
                {
                    coefficientPrix = 1;
                }

                // Two passes over the groups: pass 0 adds ordinary images and pass 1 professional
                // ones, so all ordinary lines come first and each group keeps its selection order.
                for (int i = 0; i < 2; i ++)
                {
                    foreach (ImageTirageGroupData itgd in ImagesSelectionneesTirage)
                    {
                        if (itgd.Image.IsImageProfessionnel)
                        {
                            if (i != 1) continue;
                        } else
                        {
                            if (i != 0) continue;
                        }

                        foreach (ImageTirageData itd in itgd.LstFormats)
                        {
                            LigneDeCommande cmdImage = new LigneDeCommande();
                            cmdImage.Channel = itd.Channel;
                            cmdImage.CommandeId = -1;
                            cmdImage.Id = -1;
                            cmdImage.Image = itd.FTPFilename;
                            cmdImage.Quantite = itd.Quantite;
                            String filePath = Path.Combine(tempPath, cmdImage.Image);
                            cmdImage.TailleImage = new FileInfo(filePath).Length / 1024;
                            cmdImage.TirageId = itd.TirageId;
                            cmdImage.UnitePacks = 0;
                            cmdImage.UnitePrix = 0;
                            
                            // Only professional images carry the settings coefficient; ordinary
                            // images get 1.
                            if (itgd.Image.IsImageProfessionnel)
                            {
                                cmdImage.CoefficientPrix = coefficientPrix;
                            }
                            else
                            {
                                cmdImage.CoefficientPrix = 1;
                            }
                            // Source file name without folder or extension, e.g. IMG_0012 for
                            // IMG_0012.jpg.
                            cmdImage.NomFichier = Path.GetFileNameWithoutExtension(itd.ImageFile.Filename);
                            _cmdLignes.Add(cmdImage);
                        }
                    }
                }
            }
        }
        #endregion

        #region Generation Base
        /// <summary>
        /// Clamps a page count to the product range and, for recto-verso products, tries to make it
        /// even. Example: range 10 to 40, 23 pages, 30 photos with 29 off the first page: 30 &gt;
        /// 23 and 29 &gt; 22, so 24; with 23 photos the count stays 23.
        /// </summary>
        private static int CheckNbPages(bool rectoVerso, int nbPagesAlbum, int nbPagesMini, int nbPagesMaxi, int nbPhotosTotales, int nbPhotosHorsPremierePageOuCouv)
        {
            int nbPages = nbPagesAlbum;
            if (nbPages < nbPagesMini) nbPages = nbPagesMini;
            if (nbPages > nbPagesMaxi) nbPages = nbPagesMaxi;

            // An odd count whose input was below the maximum goes up one only when there are
            // photos to fill the extra page. When the input was at or above the maximum, the count
            // was clamped to an odd maximum and goes down one instead, if the input is above the
            // minimum.
            if (rectoVerso && nbPages % 2 == 1)
            {
                if (nbPagesAlbum < nbPagesMaxi)
                {
                    if (nbPhotosTotales > nbPages && nbPhotosHorsPremierePageOuCouv > nbPages - 1) nbPages++;
                }
                else if (nbPagesAlbum > nbPagesMini)
                    nbPages--;
            }
            return nbPages;
        }

        /// <summary>
        /// True when a product is set and it places a photo behind the front cover; the product is
        /// cast to the album subtype.
        /// </summary>
        public bool PhotoEn1erePageEnabled
        {
            get { return PhotoEn1erePageForProduct(_produitSelectionne); }
        }

        public static bool PhotoEn1erePageForProduct(AlbumPhotographe prod)
        {
            return prod != null && ((AlbumZenrotix)prod).PhotoEn1erePage;
        }

        /// <summary>
        /// Splits the selected images over pages for a requested number of photos per page. When
        /// the product has a first-page photo, that page comes first with as many photos as its
        /// image frames at PagesAlbum[2], so FillAlbumFirstPhoto or FillAlbum must have built the
        /// layout. The remaining photos give the page count, rounded up and checked by
        /// CheckNbPages, and are then spread evenly.
        /// </summary>
        private List<int> CreateListeNbPhotosParPage_PreferenceNbPhotosParPage(int nbPhotosParPage)
        {
            List<int> nbPhotosParPages = new List<int>();

            // Nombre de photos restant a utiliser apres avoir donne leur page aux images singulieres
            //------------------------------------------------------------------------------------            
            int nbPhotosRestantes = _imagesSelectionnees.Count;
            if (PhotoEn1erePageEnabled)
            {
                if (((AlbumZenrotix)_produitSelectionne).PhotoEn1erePage)
                {
                    // Real index 2 holds the first-page photo page in the layouts built by
                    // FillAlbumFirstPhoto and FillAlbum.
                    int nbCadres = PagesAlbum[2].NbCadresImage;
                    nbPhotosParPages.Add(nbCadres);
                    nbPhotosRestantes -= nbCadres;
                }
                else
                {
                    int nbCadres = PagesAlbum[0].NbCadresImage;
                    nbPhotosRestantes -= nbCadres;
                }
            }

            // Nombre de photos restant a repartir sachant le nombre de photos par page
            //--------------------------------------------------------------------------

            int nbPagesPhotos = nbPhotosParPages.Count + (int)Math.Ceiling((double)nbPhotosRestantes / (double)nbPhotosParPage);
            // All images count as the total and the remaining ones as those off the first page, so
            // the even-page rule only adds a page that has photos to fill it.
            nbPagesPhotos = CheckNbPages(_produitSelectionne.RectoVerso, nbPagesPhotos, _produitSelectionne.NombrePagesMini, _produitSelectionne.NombrePagesMaxi, _imagesSelectionnees.Count, nbPhotosRestantes);
            
            // Sur les dernieres pages on ajoute une photo en plus que sur les premieres
            //--------------------------------------------------------------------------
            double quotient = (double)nbPhotosRestantes / (double)(nbPagesPhotos - nbPhotosParPages.Count);
            // Page k ends at ceil(k × quotient) photos, counted from the first photo off the first
            // page, and takes the difference from the previous end. Example: 10 photos over 4
            // pages, quotient 2.5, ends 3, 5, 8, 10, giving 3, 2, 3, 2. With a first-page photo,
            // reste starts at 2 so the loop still runs once per remaining page.
            int reste = 1;
            int somme = 0;
            if (((AlbumZenrotix)_produitSelectionne).PhotoEn1erePage)
                reste++;
            while (reste <= nbPagesPhotos)
              {
                  int val = reste - (((AlbumZenrotix)_produitSelectionne).PhotoEn1erePage ? 1 : 0);
                  int xx = (int)Math.Ceiling(quotient * val);
                  int val2 = xx - somme;
                  nbPhotosParPages.Add(val2);
                  somme += val2;
                  reste++;
              }
            return nbPhotosParPages;
        }

        /// <summary>
        /// Same split computed from parameters alone, with no context state; nbPhotosPremierePage
        /// replaces the frame count read from the layout, and nbPhotos is the full selection count.
        /// </summary>
        public static List<int> CreateListeNbPhotosParPage_PreferenceNbPhotosParPage(bool rectoVerso, bool PhotoEn1erePage, int nbPhotosPremierePage, int nbPhotos, int NombrePagesMini, int NombrePagesMaxi, int nbPhotosParPage)
        {
            List<int> nbPhotosParPages = new List<int>();

            // Nombre de photos restant a utiliser apres avoir donne leur page aux images singulieres
            //------------------------------------------------------------------------------------            
            if (PhotoEn1erePage)
            {
                // The first-page photos leave nbPhotos before the page count is worked out;
                // CheckNbPages then gets the full count back as its total.
                nbPhotosParPages.Add(nbPhotosPremierePage);
                nbPhotos -= nbPhotosPremierePage;
            }

            // Nombre de photos restant a repartir sachant le nombre de photos par page
            //--------------------------------------------------------------------------

            int nbPagesPhotos = nbPhotosParPages.Count + (int)Math.Ceiling((double)nbPhotos / (double)nbPhotosParPage);
            nbPagesPhotos = CheckNbPages(rectoVerso, nbPagesPhotos, NombrePagesMini, NombrePagesMaxi, nbPhotos + (PhotoEn1erePage ? nbPhotosPremierePage : 0), nbPhotos);

            // Sur les dernieres pages on ajoute une photo en plus que sur les premieres
            //--------------------------------------------------------------------------
            double quotient = (double)nbPhotos / (double)(nbPagesPhotos - nbPhotosParPages.Count);
            int reste = 1;
            int somme = 0;
            if (PhotoEn1erePage)
                reste++;
            while (reste <= nbPagesPhotos)
            {
                int val = reste - (PhotoEn1erePage ? 1 : 0);
                int xx = (int)Math.Ceiling(quotient * val);
                int val2 = xx - somme;
                nbPhotosParPages.Add(val2);
                somme += val2;
                reste++;
            }
            return nbPhotosParPages;
        }

        /// <summary>
        /// Splits images over a page count by listing every way to share the remaining photos
        /// across the pages with 1 to cap photos each, cap being the largest page model for this
        /// size. A random choice among the most balanced ways is expanded and lightly shuffled. The
        /// requested count is read from NombrePages; the parameter only sizes the fallback.
        /// </summary>
        private List<int> CreateListeNbPhotosParPage_PreferenceNbPages(int nbPages)
        {
            // On commence par verifier que le nombre de pages ne va pas a l'encontre du nombre de photos a afficher
            // Du type :
            // Si j'ai plus de 25 photos avec 2 pages en photo en premiere
            // Je rend a partir des 24 photos qu'il reste a afficher prendre 2 pages au lieu de 1
            List<int> nbPhotosParPages = new List<int>();

            // A null selection becomes an empty list, and an empty selection returns an empty
            // plan.
            if (_imagesSelectionnees == null)
                _imagesSelectionnees = new List<ImageFile>();

            int nbPhotosRestantes = _imagesSelectionnees.Count;
            if (nbPhotosRestantes <= 0)
                return nbPhotosParPages;

            if (PhotoEn1erePageEnabled)
            {
                if (((AlbumZenrotix)_produitSelectionne).PhotoEn1erePage)
                {
                    int nbCadres = PagesAlbum[2].NbCadresImage;
                    nbPhotosParPages.Add(nbCadres);
                    nbPhotosRestantes -= nbCadres;
                }
                else
                {
                    int nbCadres = PagesAlbum[0].NbCadresImage;
                    nbPhotosRestantes -= nbCadres;
                }
            }

            // The requested count is clamped and made even through CheckNbPages before the pages
            // of the first-page photo are taken off.
            int nbPagesAlbum = _nbPages;
            nbPagesAlbum = CheckNbPages(_produitSelectionne.RectoVerso, nbPagesAlbum, _produitSelectionne.NombrePagesMini, _produitSelectionne.NombrePagesMaxi, _imagesSelectionnees.Count, nbPhotosRestantes);
            // From here nbPagesAlbum counts only the pages after the first-page photo page.
            nbPagesAlbum -= nbPhotosParPages.Count;
            double nbPhotosParPage = (double)nbPhotosRestantes / (double)nbPagesAlbum;
            int nbPhotosParPageModele = App.ENVIRONNEMENT.NombreMaximumPhotosParPageModele(TailleProduit);
            // An average above cap minus one raises the page count. Example: 60 photos on 10 pages
            // with cap 6 average 6.0, above 5, so the count becomes ceil(60 / 5) = 12, checked by
            // CheckNbPages, and the average 5.0.
            if (nbPhotosParPage > (nbPhotosParPageModele - 1))
            {
                int nbPagesPhotosParPage = (int)Math.Ceiling(nbPhotosRestantes / ((double)nbPhotosParPageModele - 1));
                nbPagesPhotosParPage = CheckNbPages(_produitSelectionne.RectoVerso, nbPagesPhotosParPage + nbPhotosParPages.Count, _produitSelectionne.NombrePagesMini, _produitSelectionne.NombrePagesMaxi, _imagesSelectionnees.Count, nbPhotosRestantes)
                                     - nbPhotosParPages.Count;
                if (nbPagesPhotosParPage <= _produitSelectionne.NombrePagesMaxi)
                {
                    nbPagesAlbum = nbPagesPhotosParPage;
                    nbPhotosParPage = (double)nbPhotosRestantes / (double)nbPagesAlbum;
                }
                else if (nbPhotosParPage > nbPhotosParPageModele)
                {
                    nbPagesAlbum = (int)Math.Ceiling((double)nbPhotosRestantes / (double)nbPhotosParPageModele);
                    nbPagesAlbum = CheckNbPages(_produitSelectionne.RectoVerso, nbPagesAlbum + nbPhotosParPages.Count, _produitSelectionne.NombrePagesMini, _produitSelectionne.NombrePagesMaxi, _imagesSelectionnees.Count, nbPhotosRestantes) - nbPhotosParPages.Count;
                    nbPhotosParPage = (double)nbPhotosRestantes / (double)nbPagesAlbum;
                }
            }

            // A light average lowers the cap by one so fuller models are not used. Example: 20
            // photos on 10 pages with cap 6 average 2, below 5, so the cap becomes 5.
            if (nbPhotosParPage < (nbPhotosParPageModele - 1))
                nbPhotosParPageModele = nbPhotosParPageModele - 1;
            //Liste permettant de compter le nombre de fois ou le meme nombre de photos ont ete utilisees
            List<int[]> listeCompte = new List<int[]>();
            // modelesTemp[i] counts pages holding i photos, starting with every page at 1. Slot 0
            // only ends the loop. Example: 3 pages, cap 3 visit (1,1,1), (1,1,2), (1,1,3),
            // (1,2,2), (1,2,3), (1,3,3), (2,2,2), (2,2,3), (2,3,3), (3,3,3); for 6 photos, (1,2,3)
            // and (2,2,2) match.
            int[] modelesTemp = new int[nbPhotosParPageModele + 1];

            for (int i = 1; i < (nbPhotosParPageModele + 1); i++)
            {
                if (i == 1)
                    modelesTemp[i] = nbPagesAlbum;
                else
                    modelesTemp[i] = 0;
            }
            int somme = 0;
            // Each step records the current state if it matches, then moves to the next
            // combination; somme is recomputed from the counts only after a reset.
            do
            {
                Thread.Sleep(10);
                //calcul de la somme des photos par pages en cours
                if (somme <= 0)
                {
                    for (int i = 1; i < (nbPhotosParPageModele + 1); i++)
                    {
                        somme += (i * modelesTemp[i]);
                    }
                }

                // A copy is stored because modelesTemp keeps changing after this step.
                if (somme == nbPhotosRestantes)
                {
                    int[] modeles = new int[nbPhotosParPageModele + 1];
                    for (int j = 0; j < modelesTemp.Length; j++)
                    {
                        modeles[j] = modelesTemp[j];
                    }
                    listeCompte.Add(modeles);
                }
                // maxPages is the largest photo count below the cap that some page still has, or 0
                // when every page is at the cap.
                int maxPages = 0;
                for (int i = 1; i < nbPhotosParPageModele; i++)
                {
                    if (modelesTemp[i] > 0)
                        maxPages = i;
                }
                
                // With pages at the cap, one page leaves maxPages and it plus all cap pages
                // restart at maxPages + 1, the next combination in order. Once every page is at
                // the cap, maxPages is 0, slot 0 drops to -1 and the loop ends.
                if (modelesTemp[nbPhotosParPageModele] > 0 && maxPages != nbPhotosParPageModele - 1)
                {
                    modelesTemp[maxPages + 1] = 1 + modelesTemp[nbPhotosParPageModele];
                    modelesTemp[maxPages] = modelesTemp[maxPages] - 1;
                    modelesTemp[nbPhotosParPageModele] = 0;
                    somme = 0;
                }
                else
                {
                    // Otherwise one page moves up from maxPages to maxPages + 1, which raises the
                    // sum by exactly one.
                    modelesTemp[maxPages + 1] = modelesTemp[maxPages + 1] + 1;
                    modelesTemp[maxPages] = modelesTemp[maxPages] - 1;
                    somme = somme + (maxPages + 1) - maxPages;
                }
             }
            while (modelesTemp[0] >= 0 && modelesTemp[nbPhotosParPageModele] <= nbPagesAlbum);

            // Determination d'un certain equilibre entre la taille d'une page et l'autre, c'est a dire le minimum possible
            if (listeCompte.Count > 2)
            {
                // The listing lowers the number of one-photo pages as it goes, so the last
                // solution has the fewest; with more than two solutions only those sharing that
                // number stay. Example: 4 pages, cap 4, 8 photos: (1,1,2,4), (1,1,3,3), (1,2,2,3),
                // (2,2,2,2), and only (2,2,2,2) stays.
                List<int[]> listeMinimun = new List<int[]>();
                int[] lastOne = listeCompte[listeCompte.Count - 1];
                int minValue = lastOne[1];
                foreach (int[] mini in listeCompte)
                {
                    if (mini[1] == minValue)
                    {
                        listeMinimun.Add(mini);
                    }
                }
                listeCompte = listeMinimun;
            }

            //Selection de l'une des possibilites
            //Et creation des pages en fonction de leurs nombres contenus dans le tableau
            if (listeCompte.Count > 0)
            {
                // Seeded from the clock's milliseconds; the chosen solution is expanded into
                // ascending page counts after any first-page entry.
                Random rand = new Random(DateTime.Now.Millisecond);
                int lastValue = rand.Next(listeCompte.Count);
                int[] myModeles = listeCompte[lastValue];
                for (int i = 1; i < myModeles.Length; i++)
                {
                    for (int j = 0; j < myModeles[i]; j++)
                    {
                        nbPhotosParPages.Add(i);
                    }
                }

                // Brassage de petite ampleur
                if (nbPhotosParPages.Count > 2)
                {
                    // 10 to 99 random swaps between positions 1 and up; position 0, the first-page
                    // entry or else the smallest page, keeps its place.
                    int nbAleatoires = rand.Next(10, 100);
                    for (int yy = 0; yy < nbAleatoires; yy ++)
                    {
                        int pos1 = rand.Next(1, nbPhotosParPages.Count);
                        int pos2 = 0;
                        while (pos2 < 1 || pos2 == pos1)
                        {
                            pos2 = rand.Next(1, nbPhotosParPages.Count);
                        }

                        int temp = nbPhotosParPages[pos1];
                        nbPhotosParPages[pos1] = nbPhotosParPages[pos2];
                        nbPhotosParPages[pos2] = temp;
                    }
                }
            }
            else
            {
                // With no solution the plan becomes nbPages zeros, the first-page entry included;
                // CheckListeNbPhotosParPage later drops the zeros and pads to the product minimum.
                nbPhotosParPages.Clear();
                for (int i = 0; i < nbPages; i++)
                {
                    nbPhotosParPages.Add(0);
                }
            }

            return nbPhotosParPages;
        }

        /// <summary>
        /// Static variant run for a background worker: it checks data.StopRunning at each step and
        /// returns the plan built so far, at most the first-page entry, when asked to stop. The
        /// combination listing, filtering and random choice follow the instance method.
        /// </summary>
        public static List<int> CreateListeNbPhotosParPage_PreferenceNbPages(PageSelectionImages.BackgroundWorkerData data, bool rectoVerso, bool PhotoEn1erePage, int nbPhotosPremierePage, int nbPhotos, int NombrePagesMini, int NombrePagesMaxi, int nbMaxPhotosParPage, int nbPages)
        {
            // On commence par verifier que le nombre de pages ne va pas a l'encontre du nombre de photos a afficher
            // Du type :
            // Si j'ai plus de 25 photos avec 2 pages en photo en premiere
            // Je rend a partir des 24 photos qu'il reste a afficher prendre 2 pages au lieu de 1
            List<int> nbPhotosParPages = new List<int>();

            if (PhotoEn1erePage)
            {
                nbPhotosParPages.Add(nbPhotosPremierePage);
                nbPhotos -= nbPhotosPremierePage;
            }

            // The requested count is clamped straight to the product range here; CheckNbPages only
            // runs when the average forces more pages.
            int nbPagesAlbum = nbPages;
            if (nbPagesAlbum < NombrePagesMini) nbPagesAlbum = NombrePagesMini;
            if (nbPagesAlbum > NombrePagesMaxi) nbPagesAlbum = NombrePagesMaxi;
            nbPagesAlbum -= nbPhotosParPages.Count;
            double nbPhotosParPage = (double)nbPhotos / (double)nbPagesAlbum;
            // Same rule as the instance method: an average above the cap minus one raises the page
            // count, within the product range.
            if (nbPhotosParPage > (nbMaxPhotosParPage - 1))
            {
                int nbPagesPhotosParPage = (int)Math.Ceiling(nbPhotos / ((double)nbMaxPhotosParPage - 1));
                nbPagesPhotosParPage = CheckNbPages(rectoVerso, nbPagesPhotosParPage + nbPhotosParPages.Count, 
                    NombrePagesMini, NombrePagesMaxi, nbPhotos + (PhotoEn1erePage ? nbPhotosPremierePage : 0), nbPhotos) - nbPhotosParPages.Count;
                if (nbPagesPhotosParPage <= NombrePagesMaxi)
                {
                    nbPagesAlbum = nbPagesPhotosParPage;
                    nbPhotosParPage = (double)nbPhotos / (double)nbPagesAlbum;
                }
                else if (nbPhotosParPage > nbMaxPhotosParPage)
                {
                    nbPagesAlbum = (int)Math.Ceiling((double)nbPhotos / (double)nbMaxPhotosParPage);
                    nbPagesAlbum = CheckNbPages(rectoVerso, nbPagesAlbum + nbPhotosParPages.Count, NombrePagesMini, NombrePagesMaxi, nbPhotos + (PhotoEn1erePage ? nbPhotosPremierePage : 0), nbPhotos) - nbPhotosParPages.Count;
                    nbPhotosParPage = (double)nbPhotos / (double)nbPagesAlbum;
                }
            }
            if (nbPhotosParPage < (nbMaxPhotosParPage - 1))
                nbMaxPhotosParPage--;

            //Liste permettant de compter le nombre de fois ou le meme nombre de photos ont ete utilisees
            List<int[]> listeCompte = new List<int[]>();
            int[] modelesTemp = new int[nbMaxPhotosParPage + 1];
            for (int i = 1; i < (nbMaxPhotosParPage + 1); i++)
            {
                if (i == 1)
                    modelesTemp[i] = nbPagesAlbum;
                else
                    modelesTemp[i] = 0;
            }
            int somme = 0;
            do
            {
                // Stop requests are seen only between steps of the listing.
                if (data.StopRunning)
                    return nbPhotosParPages;
                //calcul de la somme des photos par pages en cours
                if (somme == 0)
                {
                    for (int i = 1; i < (nbMaxPhotosParPage + 1); i++)
                    {
                        somme += (i * modelesTemp[i]);
                    }
                }

                if (somme == nbPhotos)
                {
                    int[] modeles = new int[nbMaxPhotosParPage + 1];
                    for (int j = 0; j < modelesTemp.Length; j++)
                    {
                        modeles[j] = modelesTemp[j];
                    }
                    listeCompte.Add(modeles);
                }
                int maxPages = 0;
                for (int i = 1; i < nbMaxPhotosParPage; i++)
                {
                    if (modelesTemp[i] > 0)
                        maxPages = i;
                }

                if (modelesTemp[nbMaxPhotosParPage] > 0 && maxPages != nbMaxPhotosParPage - 1)
                {
                    modelesTemp[maxPages + 1] = 1 + modelesTemp[nbMaxPhotosParPage];
                    
                    modelesTemp[maxPages] = modelesTemp[maxPages] - 1;
                    
                    modelesTemp[nbMaxPhotosParPage] = 0;
                    somme = 0;
                }
                else
                {
                    modelesTemp[maxPages + 1] = modelesTemp[maxPages + 1] + 1;
                    modelesTemp[maxPages] = modelesTemp[maxPages] - 1;
                    somme = somme + (maxPages + 1) - maxPages;
                }
            }
            while (modelesTemp[0] >= 0 && modelesTemp[nbMaxPhotosParPage] <= nbPagesAlbum);

            // Determination d'un certain equilibre entre la taille d'une page et l'autre, c'est a dire le minimum possible
            if (listeCompte.Count > 2)
            {
                List<int[]> listeMinimun = new List<int[]>();
                int[] lastOne = listeCompte[listeCompte.Count - 1];
                int minValue = lastOne[1];
                foreach (int[] mini in listeCompte)
                {
                    if (mini[1] == minValue)
                    {
                        listeMinimun.Add(mini);
                    }
                }
                listeCompte = listeMinimun;
            }

            //Selection de l'une des possibilites
            //Et creation des pages en fonction de leurs nombres contenus dans le tableau
            if (listeCompte.Count > 0)
            {
                Random rand = new Random(DateTime.Now.Millisecond);
                int lastValue = rand.Next(listeCompte.Count);
                int[] myModeles = listeCompte[lastValue];
                for (int i = 1; i < myModeles.Length; i++)
                {
                    for (int j = 0; j < myModeles[i]; j++)
                    {
                        nbPhotosParPages.Add(i);
                    }
                }

                // Brassage de petite ampleur
                if (nbPhotosParPages.Count > 2)
                {
                    int nbAleatoires = rand.Next(20, 80);
                    for (int yy = 0; yy < nbAleatoires; yy++)
                    {
                        // Swaps run over every position, or every position but the first-page
                        // entry when the product has one; 20 to 79 swaps are made.
                        int pos1 = rand.Next(PhotoEn1erePage ? 1 : 0, nbPhotosParPages.Count);
                        int pos2 = rand.Next(PhotoEn1erePage ? 1 : 0, nbPhotosParPages.Count);
                        while (pos2 == pos1)
                        {
                            pos2 = rand.Next(PhotoEn1erePage ? 1 : 0, nbPhotosParPages.Count);
                        }

                        int temp = nbPhotosParPages[pos1];
                        nbPhotosParPages[pos1] = nbPhotosParPages[pos2];
                        nbPhotosParPages[pos2] = temp;
                    }
                }
            }
            else
            {
                // With no solution each page gets one photo until the photos run out and 0 after
                // that; the first-page entry is cleared with the rest.
                nbPhotosParPages.Clear();
                for (int i = 0; i < nbPagesAlbum; i++)
                {
                    if (nbPhotos > 0)
                    {
                        nbPhotosParPages.Add(1);
                        nbPhotos--;
                    }
                    else
                        nbPhotosParPages.Add(0);
                }
            }

            return nbPhotosParPages;
        }

        /// <summary>
        /// Drops pages planned with no photo, pads with empty pages up to the product minimum and
        /// cuts the list at the maximum, the cut pages taking their photo counts with them.
        /// Example: [3, 0, 4] with a minimum of 4 gives [3, 4, 0, 0].
        /// </summary>
        private List<int> CheckListeNbPhotosParPage(List<int> nbPhotosParPages)
        {
            // Cette fonction sert a nettoyer la liste en supprimant les modeles contenant 0 images
            // et corriger cette liste de facon a respecter les valeurs minimum et maximum de pages

            List<int> nbPhotosParPagesCorrected = new List<int>();
            foreach (int val in nbPhotosParPages)
            {
                if (val > 0) nbPhotosParPagesCorrected.Add(val);
            }

            // Padding pages get 0 photos; FillAlbum still builds them with a background and no
            // frames.
            while (nbPhotosParPagesCorrected.Count < ProduitSelectionne.NombrePagesMini)
                nbPhotosParPagesCorrected.Add(0);

            if (nbPhotosParPagesCorrected.Count > ProduitSelectionne.NombrePagesMaxi)
                nbPhotosParPagesCorrected.RemoveRange(ProduitSelectionne.NombrePagesMaxi, nbPhotosParPagesCorrected.Count - ProduitSelectionne.NombrePagesMaxi);

            return nbPhotosParPagesCorrected;
        }

        /// <summary>
        /// Computes a new plan the way FillAlbum does when no plan is stored, without building any
        /// page.
        /// </summary>
        public List<int> GetFillAlbumModel()
        {
            List<int> modeles = new List<int>();

            if (_nbPhotosParPage > 0)
                modeles = CreateListeNbPhotosParPage_PreferenceNbPhotosParPage(_nbPhotosParPage);
            else
                modeles = CreateListeNbPhotosParPage_PreferenceNbPages(_nbPages);

            return modeles;
        }

        #endregion

        #region Mise a jour des pages / cadres
        /// <summary>
        /// Tells whether the album pages must be rebuilt: true when there are no pages or their
        /// count differs from what the stored plan or page target implies, otherwise the stored
        /// flag. Setting it only sets the flag.
        /// </summary>
        public bool GenerationNecessaire
        {
            get
            {
                // Valeur par defaut si les modeles sont nuls et l'affichage genere automatiquement
                int nbPages = 0;
                if (_nbImagesParPage != null && _nbImagesParPage.Count > 0)
                {
                    //_nbImagesParPage.Count*2 = correspond aux nombres de pages d'images, un x2 car il faut 2 pages (recto verso) Pour les 2 pages de couvertures
                    nbPages = 2 + ((_nbImagesParPage.Count) * (ProduitSelectionne.RectoVerso ? 1 : 2)) + 2;
                    if (ProduitSelectionne.RectoVerso && _nbImagesParPage.Count % 2 == 1)
                        nbPages++;
                }
                else if (GenerationAuto && NombrePages > 0)
                    nbPages = 2 + NombrePages + 2;

                // An expected count of 0, with no plan and no page target, accepts any non-empty
                // layout.
                if (_pagesAlbums != null && _pagesAlbums.Count > 0 && (nbPages <= 0 || _pagesAlbums.Count == nbPages))
                {
                    return _miseAJourAlbumNecessaire;
                }
                return true;
            }
            set { _miseAJourAlbumNecessaire = value; }
        }

        public bool GenerationTemplateNecessaire
        {
            get { return _miseAJourTemplateNecessaire; }
            set { _miseAJourTemplateNecessaire = value; }
        }

        public bool CommandeRechargee
        {
            get { return _CommandeRechargee; }
            set { _CommandeRechargee = value; }
        }
        #region Methodes Private
        /// <summary>
        /// Builds only the start of an album: the front cover and, for a cover that is not printed,
        /// the inside cover and, when the product has one, the first-page photo page. The split
        /// methods read that page at index 2, and a later FillAlbum keeps it and a printed cover.
        /// </summary>
        public bool FillAlbumFirstPhoto()
        {
            _pagesAlbums = new List<PageAlbumData>();
            AlbumPhotographe pap = _produitSelectionne;

            // The product's material color must be loaded; its image supplies the thumbnail of the
            // front cover sides.
            CouleurMatiere coulMat = App.ENVIRONNEMENT.CouleursMatieres.Find(cm => cm.Id == ((AlbumZenrotix) pap).CouleurMatiereId);
            bool couvertureAvantNonModifiable = true,couvertureInterieureNonModifiable = true;
            int vignetteImagefrontcouv = coulMat.Image.VignetteId;          
            string PapierInterieur = ((AlbumZenrotix)pap).CouleurInterieur;
            PageAlbumData pageVide1 = CreatePageCouverture(true, false, coulMat.Id, vignetteImagefrontcouv, "",couvertureAvantNonModifiable);

            // A printed cover starts with no frames and can be edited only when the product allows
            // front customisation.
            if (((AlbumZenrotix)pap).CouvertureImprimee)
            {
                pageVide1.PageNonModifiable =! ((AlbumZenrotix)pap).CouvertureFrontCustomizable;
                pageVide1.FondNonModifiable = !((AlbumZenrotix)pap).CouvertureFrontCustomizable;
                List<CadreAlbumData> cadres = new List<CadreAlbumData>();
                pageVide1.CadresPageAlbum = cadres;
            }
            
            pageVide1.NumeroPageReel = 0;
            if (((AlbumZenrotix)pap).CouvertureImprimee)
            {
                pageVide1.NumeroPage = 0;
            }
            else
            {
                pageVide1.NumeroPage = -1;
            }
            _pagesAlbums.Add(pageVide1);

            //Si cration de livret on s'arrete là
            if (((AlbumZenrotix)pap).CouvertureImprimee) return true;

            PageAlbumData page2Vide = CreatePageCouverture(true, true, coulMat.Id, vignetteImagefrontcouv, PapierInterieur,couvertureInterieureNonModifiable);
            page2Vide.NumeroPageReel = 1;
            page2Vide.NumeroPage = -1;
            _pagesAlbums.Add(page2Vide);

            // The first-page photo page takes real index 2 and number 1, where the split methods
            // and FillAlbum look for it.
            if (((AlbumZenrotix)pap).PhotoEn1erePage)
            {
                PageAlbumData pageImage = CreatePagePhoto1erePage();
                pageImage.NumeroPageReel = 2;
                pageImage.NumeroPage = 1;
                _pagesAlbums.Add(pageImage);
            }
            return true;
        }





        #region methodes queue le 12/07/2018

        /// <summary>
        /// Lays out a monthly calendar template as 13 recto and verso pairs with keys m = 1, 3 to
        /// 25 and m + 1. Each recto gets its own fresh frames built from the template's page-1
        /// frames and flagged as monthly calendar frames, each verso an empty frame list.
        /// PagesAlbum gets a recto page and a locked blank page per pair.
        /// </summary>
        public bool FillTemplatesCalendrier()
        {
            _pagesAlbums = new List<PageAlbumData>();
            _cadresTemplate = new SortedList<int, List<CadreAlbumData>>();

            for (int m = 1; m <= 25; m += 2)
            {
                List<TemplateZenrotixCadre> tempCadresRecto = new List<TemplateZenrotixCadre>();
                List<TemplateZenrotixCadre> tempCadresVerso = new List<TemplateZenrotixCadre>();
                if (_template.Cadres != null && _template.Cadres.Length > 0)
                {
                    tempCadresRecto = FilterTemplateCadres(true);
                    tempCadresVerso = FilterTemplateCadres(false);
                }

                List<CadreAlbumData> cadresRecto = FillTemplateCadres(tempCadresRecto,true);
                List<CadreAlbumData> cadresVerso = new List<CadreAlbumData>();
                _cadresTemplate.Add(m, cadresRecto);
                _cadresTemplate.Add(m + 1, cadresVerso);



                // Page Recto
                PageAlbumData pageRecto = new PageAlbumData();
                // The recto page shows the template's recto image and a background the customer
                // may change.
                pageRecto.PageTemplate = true;
                pageRecto.PageCalendrierMensuel = true;
                pageRecto.FondAlbumId = -1;
                pageRecto.VignetteID = _template.RectoSD.VignetteId;
                pageRecto.FondNonModifiable = false;
                _pagesAlbums.Add(pageRecto);
                _pagesAlbums.Add(CreatePageVide(-1, -1, "000000", true));             
            }
            _miseAJourTemplateNecessaire = false;

            return true;
        }


        /// <summary>
        /// Lays out a one- or two-sided template: page 1 always, page 2 only when the template has
        /// a verso image with a positive thumbnail id. Frames of each side become empty image slots
        /// in CadresTemplate under the page number.
        /// </summary>
        public bool FillTemplate()
        {
            _pagesAlbums = new List<PageAlbumData>();
            _cadresTemplate = new SortedList<int, List<CadreAlbumData>>();
            List<TemplateZenrotixCadre> tempCadresRecto = new List<TemplateZenrotixCadre>();
            List<TemplateZenrotixCadre> tempCadresVerso = new List<TemplateZenrotixCadre>();
            if (_template.Cadres != null && _template.Cadres.Length > 0)
            {
                tempCadresRecto = FilterTemplateCadres(true);
                tempCadresVerso = FilterTemplateCadres(false);
            }

            List<CadreAlbumData> cadresRecto = FillTemplateCadres(tempCadresRecto);

            _cadresTemplate.Add(1, cadresRecto);
            

            // Page Recto
            PageAlbumData pageRecto = new PageAlbumData();
            pageRecto.PageTemplate = true;
            pageRecto.FondAlbumId = -1;
            pageRecto.VignetteID = _template.RectoSD.VignetteId;
            // A template side that has a background frame gets a background the customer cannot
            // change.
            if (FilterTemplateCadresBackground(tempCadresRecto, true).Count > 0)
            {
                pageRecto.FondNonModifiable = true;
            }
            _pagesAlbums.Add(pageRecto);

            if (_template.VersoSD != null && _template.VersoSD.VignetteId > 0)
            {
                List<CadreAlbumData> cadresVerso = FillTemplateCadres(tempCadresVerso);
                _cadresTemplate.Add(2, cadresVerso);
                // Page Verso
                PageAlbumData pageVerso = new PageAlbumData();
                pageVerso.PageTemplate = true;
                pageVerso.FondAlbumId = -1;
                pageVerso.VignetteID = _template.VersoSD.VignetteId;
                if (FilterTemplateCadresBackground(tempCadresVerso, true).Count > 0)
                {
                    pageVerso.FondNonModifiable = true;
                }
                _pagesAlbums.Add(pageVerso);
            }

            _miseAJourTemplateNecessaire = false;
            return true;
        }

        /// <summary>
        /// Template frames of page 1 for the recto or page 2 for the verso; frames with any other
        /// page number are ignored.
        /// </summary>
        private List<TemplateZenrotixCadre> FilterTemplateCadres(bool recto)
        {
            List<TemplateZenrotixCadre> filteredTempCadres = new List<TemplateZenrotixCadre>();
            if (_template != null && _template.Cadres != null)
            {
                foreach (TemplateZenrotixCadre cad in _template.Cadres)
                {
                    if (((cad.PageNum == 1) && (recto == true)) || ((cad.PageNum == 2) && (recto != true)))
                    {
                        filteredTempCadres.Add(cad);
                    }
                }
            }
            return filteredTempCadres;
        }

        /// <summary>
        /// Frames whose background flag equals the argument, in their original order.
        /// </summary>
        private List<TemplateZenrotixCadre> FilterTemplateCadresBackground(List<TemplateZenrotixCadre> lstCadres, bool background)
        {
            List<TemplateZenrotixCadre> filteredTempCadres = new List<TemplateZenrotixCadre>();
            foreach (TemplateZenrotixCadre cad in lstCadres)
            {
                if (cad.Background == background)
                {
                    filteredTempCadres.Add(cad);
                }
            }
            return filteredTempCadres;
        }

        private List<CadreAlbumData> FillTemplateCadres(List<TemplateZenrotixCadre> lstTempCadres)
        {
            return FillTemplateCadres(lstTempCadres, false);
        }
        /// <summary>
        /// Turns template frames into empty image frames, background frames first and then the
        /// others. Background frames are also locked; position, size and rotation come from the
        /// template.
        /// </summary>
        private List<CadreAlbumData> FillTemplateCadres(List<TemplateZenrotixCadre> lstTempCadres, bool calendrierMensuel)
        {
            List<CadreAlbumData> lstCadres = new List<CadreAlbumData>();
            List<TemplateZenrotixCadre> sortedCadres = new List<TemplateZenrotixCadre>(FilterTemplateCadresBackground(lstTempCadres, true));
            // On prend les cadres qui sont sur le front.
            sortedCadres.AddRange(FilterTemplateCadresBackground(lstTempCadres, false));
            foreach(TemplateZenrotixCadre tcad in sortedCadres)
            {
                CadreAlbumData cad = new CadreAlbumData();
                cad.ContentType = CadreAlbumData.CadreType.Image;
                cad.CadreArrierePlan = tcad.Background;
                cad.CadreNonModifiable = tcad.Background;
                cad.X = (double)tcad.X;
                cad.Y = (double)tcad.Y;
                cad.Largeur = (double)tcad.Largeur;
                cad.Hauteur = (double)tcad.Hauteur;
                // -1 means the slot holds no image yet; the order and line builders skip image
                // frames with a negative index.
                cad.ImageFileIndex = -1;
                cad.CadreCalendrierMensuel = calendrierMensuel;
                if (tcad.AngleRot != null)
                {
                    cad.AngleRotation = (double)tcad.AngleRot;
                }
                lstCadres.Add(cad);
            }
            return lstCadres;
        }
        #endregion



        /// <summary>
        /// Rebuilds the album from the stored plan when there is one, otherwise from a new plan
        /// chosen by the per-page or page-count preference; a printed cover and a first-page photo
        /// page already built are kept.
        /// </summary>
        public bool FillAlbum()
        {
            List<int> modeles = new List<int>();

            if (_nbImagesParPage == null)
            {
                if (_nbPhotosParPage > 0)
                    modeles = CreateListeNbPhotosParPage_PreferenceNbPhotosParPage(_nbPhotosParPage);
                else
                    modeles = CreateListeNbPhotosParPage_PreferenceNbPages(_nbPages);
            }
            else
                modeles = _nbImagesParPage;

            return FillAlbum(modeles, true);
        }

        private PageAlbumData GetFirstPageAlbum()
        {
            return GetNextPageAlbum(null);
        }

        /// <summary>
        /// Returns the next page after currentPage, or the first when it is null, whose number is
        /// not negative, skipping cover sides and blanks. The last page of the list is never
        /// returned, and a page not found in the list makes the search start again from the first
        /// page.
        /// </summary>
        private PageAlbumData GetNextPageAlbum(PageAlbumData currentPage)
        {
            int i = 0;
            if (currentPage != null)
            {
                i = PagesAlbum.IndexOf(currentPage) + 1;
            }
            PageAlbumData processPage = null;
            // Both this test and the loop stop before the last index, so a printed back cover
            // numbered 9999 is never visited.
            if (i < PagesAlbum.Count - 1)
            {
                PageAlbumData albPage = PagesAlbum[i];
                while (albPage.NumeroPage < 0 && i < PagesAlbum.Count - 1)
                {
                    i++;
                    albPage = PagesAlbum[i];
                }
                if (albPage.NumeroPage >= 0)
                    processPage = albPage;
            }
            return processPage;
        }

        /// <summary>
        /// Finds the first frame, on a page GetNextPageAlbum visits, whose image index matches;
        /// both outputs stay null when none does.
        /// </summary>
        private void FindCadreAlbum(int imageIndex, out CadreAlbumData cadre, out PageAlbumData page)
        {
            cadre = null;
            page = null;
            PageAlbumData currentPage = GetFirstPageAlbum();
            while (currentPage != null)
            {
                foreach (CadreAlbumData cadr in currentPage.CadresPageAlbum)
                {
                    if (cadr.ImageFileIndex == imageIndex)
                    {
                        page = currentPage;
                        cadre = cadr;
                        return;
                    }
                }
                currentPage = GetNextPageAlbum(currentPage);
            }
        }

        /// <summary>
        /// Rearranges the existing pages to a new image order and per-page plan without rebuilding
        /// them. For each plan entry it takes the next numbered page, adding pages before the back
        /// cover when none is left, and moves into it the frames of the next images of the new
        /// list, found through their index in the old list. Frames keep their position and size
        /// when moved.
        /// </summary>
        public bool UpdatePagesAlbum(List<ImageFile> imagesSelectionneesDepart, List<ImageFile> newImagesSelectionnees, List<int> modelesPhotosParPage)
        {
            try
            {
                // On ajoute des pages au bon endroit
                PageAlbumData lastPage = null;
                int newImgIndex = 0;
                foreach (int val in modelesPhotosParPage)
                {
                    if (val != 0)
                    {
                        PageAlbumData currentPage = GetNextPageAlbum(lastPage);
                        // on passe les pages d'images
                        if (lastPage == null && currentPage != null && currentPage.NumeroPageReel == 0)
                        {
                            // A printed front cover (real page 0) is not a target: its image
                            // frames are taken as already placed, so the cursor in the new list
                            // starts after them.
                            newImgIndex = currentPage.NbCadresImage;
                            currentPage = GetNextPageAlbum(currentPage);
                        }
                        if (currentPage == null)
                        {
                            // New pages use the first selected background and go before the two
                            // back cover sides; a recto-verso product gets two background pages,
                            // other products a background page and a locked blank back.
                            int fondId = _fondsSelectionnes[0].Id;
                            int vignetteId = _fondsSelectionnes[0].Image.VignetteId;
                            PagesAlbum.Insert(PagesAlbum.Count - 2, CreatePageVide(fondId, vignetteId, "FFFFFF", false));
                            if (!ProduitSelectionne.RectoVerso)
                            {
                                PagesAlbum.Insert(PagesAlbum.Count - 2, CreatePageVide(-1, -1, "FFFFFF", true));
                            }
                            else
                            {
                                PagesAlbum.Insert(PagesAlbum.Count - 2, CreatePageVide(fondId, vignetteId, "FFFFFF", false));
                            }
                            UpdateNumeroPageAlbum();
                            // Renumbering first gives the new page a number GetNextPageAlbum will
                            // accept.
                            currentPage = GetNextPageAlbum(lastPage);
                            lastPage = currentPage;
                        }
                        else
                        {
                            lastPage = currentPage;
                        }
                        for (int xx = val; xx > 0; xx--)
                        {
                            int oldIndex = imagesSelectionneesDepart.IndexOf(newImagesSelectionnees[newImgIndex]);
                            CadreAlbumData cadr;
                            PageAlbumData oldPage;
                            FindCadreAlbum(oldIndex, out cadr, out oldPage);
                            // A frame already on its target page stays where it is.
                            if (oldPage != lastPage)
                            {
                                oldPage.CadresPageAlbum.Remove(cadr);
                                lastPage.CadresPageAlbum.Add(cadr);
                            }
                            newImgIndex++;
                        }
                    }
                }

                // Second pass: image frames of images no longer selected are removed and the
                // others get their index in the new list; text frames are left as they are.
                lastPage = GetFirstPageAlbum();
                while (lastPage != null)
                {
                    List<CadreAlbumData> removeCadres = new List<CadreAlbumData>();
                    foreach (CadreAlbumData cadr in lastPage.CadresPageAlbum)
                    {
                        if (cadr.ContentType == CadreAlbumData.CadreType.Image)
                        {
                            // At this point cadr.ImageFileIndex still indexes the old list.
                            if (!newImagesSelectionnees.Contains(imagesSelectionneesDepart[cadr.ImageFileIndex]))
                            {
                                removeCadres.Add(cadr);
                            }
                            else
                            {
                                cadr.ImageFileIndex = newImagesSelectionnees.IndexOf(imagesSelectionneesDepart[cadr.ImageFileIndex]);
                            }
                        }
                    }
                    foreach (CadreAlbumData cadr in removeCadres)
                    {
                        lastPage.CadresPageAlbum.Remove(cadr);
                    }
                    lastPage = GetNextPageAlbum(lastPage);
                }
            }
            catch (Exception e)
            {
                App.SendExceptionToWebServiceLog(e);
                // The pages may be half moved: they are rebuilt from the new list instead.
                GenerationNecessaire = true;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds one cover side. On the front side of a product with a first-page photo it gets an
        /// opening at the photo position, mirrored on the inside side. Example: page 300 wide,
        /// photo at X 50 and 100 wide: the inside opening starts at 300 - (50 + 100) = 150.
        /// </summary>
        private PageAlbumData CreatePageCouverture(bool front, bool faceInterne, int coulMatId, int vignetteId, string couleur, bool couvertureNonModifiable)
        {
            AlbumPhotographe pap = _produitSelectionne;

            PageAlbumData pageVide = new PageAlbumData();
            if (front && ((AlbumZenrotix)pap).PhotoEn1erePage)
            {
                Rect ouverture = new Rect();
                if (!faceInterne)
                    ouverture.Location = new Point(((AlbumZenrotix)pap).XPhoto1erePage, ((AlbumZenrotix)pap).YPhoto1erePage);
                else
                    ouverture.Location = new Point(((AlbumZenrotix)pap).LargeurPage - (((AlbumZenrotix)pap).XPhoto1erePage + ((AlbumZenrotix)pap).LargeurPhoto1erePage), ((AlbumZenrotix)pap).YPhoto1erePage);
                ouverture.Width = ((AlbumZenrotix)pap).LargeurPhoto1erePage;
                ouverture.Height = ((AlbumZenrotix)pap).HauteurPhoto1erePage;
                pageVide.Ouverture = ouverture;
                pageVide.PageTrouee = true;
            }
            else
            {
                pageVide.PageTrouee = false;
            }

            pageVide.CoulMatID = coulMatId;
            pageVide.VignetteID = vignetteId;
            pageVide.FondCouleur = couleur;
            pageVide.FondNonModifiable = couvertureNonModifiable;
            pageVide.PageNonModifiable = couvertureNonModifiable;
            return pageVide;
        }

        /// <summary>
        /// Page behind the cover opening holding one locked frame for image 0. Its background is
        /// the first-page background, else the single selected one, else the first of the range.
        /// The frame covers the opening plus margins limited by the page. Example: X 3 gives a left
        /// margin of 3, and a 300-wide page with a 100-wide photo a right margin of min(7, 300 -
        /// 103) = 7.
        /// </summary>
        private PageAlbumData CreatePagePhoto1erePage()
        {
            // Ajout du pageAlbumData de type page photo 1erePage
            PageAlbumData pageImage = new PageAlbumData();
            if (_fondPremierePage != null)
            {
                pageImage.FondAlbumId = _fondPremierePage.Id;
                pageImage.VignetteID = _fondPremierePage.Image.VignetteId;
            }
            else if (FondSelectionne != null)
            {
                pageImage.FondAlbumId = FondSelectionne.Id;
                pageImage.VignetteID = FondSelectionne.Image.VignetteId;
            }
            else
            {
                pageImage.FondAlbumId = FondsSelectionnes[0].Id;
                pageImage.VignetteID = FondsSelectionnes[0].Image.VignetteId;
            }
            pageImage.NumeroPageReel = 2;
            pageImage.NumeroPage = 1;

            CadreAlbumData cadrePremierePage = new CadreAlbumData();
            cadrePremierePage.ContentType = CadreAlbumData.CadreType.Image;
            cadrePremierePage.ImageFileIndex = 0;
            double margeLeftOver = Math.Min(_photoPremierePageMargeGauche, ((AlbumZenrotix) _produitSelectionne).XPhoto1erePage);
            double margeRightOver = Math.Min(_photoPremierePageMargeDroite, ((AlbumZenrotix)_produitSelectionne).LargeurPage - (((AlbumZenrotix)_produitSelectionne).LargeurPhoto1erePage + margeLeftOver));
            double margeTopOver = Math.Min(_photoPremierePageMargeHaut, ((AlbumZenrotix)_produitSelectionne).YPhoto1erePage);
            double margeBottomOver = Math.Min(_photoPremierePageMargeBas, ((AlbumZenrotix)_produitSelectionne).HauteurPage - (((AlbumZenrotix)_produitSelectionne).HauteurPhoto1erePage + margeTopOver));
            cadrePremierePage.X = ((AlbumZenrotix)_produitSelectionne).XPhoto1erePage - margeLeftOver;
            cadrePremierePage.Y = ((AlbumZenrotix)_produitSelectionne).YPhoto1erePage - margeTopOver;
            cadrePremierePage.Largeur = ((AlbumZenrotix)_produitSelectionne).LargeurPhoto1erePage + (margeLeftOver + margeRightOver);
            cadrePremierePage.Hauteur = ((AlbumZenrotix)_produitSelectionne).HauteurPhoto1erePage + (margeTopOver + margeBottomOver);
            cadrePremierePage.CadreNonModifiable = true;
            pageImage.CadresPageAlbum = new List<CadreAlbumData>();
            pageImage.CadresPageAlbum.Add(cadrePremierePage);
            return pageImage;
        }

        private PageAlbumData CreatePage(int fondId, int vignetteId, List<CadreAlbumData> cadres)
        {
            PageAlbumData pd = new PageAlbumData();
            pd.FondAlbumId = fondId;
            pd.VignetteID = vignetteId;
            pd.CadresPageAlbum = cadres;
            return pd;
        }

        /// <summary>
        /// Empty page. When both the background and thumbnail ids are positive, the color is
        /// cleared so the background image is used; otherwise the given color string is stored.
        /// </summary>
        public static PageAlbumData CreatePageVide(int fondId, int vignetteId, string couleur, bool pageNonModifiable)
        {
            PageAlbumData pageVide = new PageAlbumData();
            pageVide.FondAlbumId = fondId;
            pageVide.VignetteID = vignetteId;
            if (vignetteId > 0 && fondId > 0)
                pageVide.FondCouleur = "";
            else
                pageVide.FondCouleur = couleur;
            pageVide.PageNonModifiable = pageNonModifiable;
            return pageVide;
        }

        /// <summary>
        /// Rebuilds PagesAlbum from a per-page plan: front cover, inside cover, optional first-page
        /// photo page, one page per remaining plan entry with a page model and a background, a
        /// filler page when the count is odd, then the two back cover sides and renumbering. Images
        /// are taken in selection order from a working copy, each entry reading that many images.
        /// </summary>
        private bool FillAlbum(List<int> nbPhotosParPages, bool conserverCouvertureImprimeeOuPremierePage)
        {
            DateTime dt = DateTime.Now;
            Random rand = new Random(dt.Millisecond);

            // The cleaned plan is stored, so GenerationNecessaire and the next parameterless
            // FillAlbum use it.
            nbPhotosParPages = CheckListeNbPhotosParPage(nbPhotosParPages);
            _nbImagesParPage = nbPhotosParPages;

            AlbumPhotographe pap = _produitSelectionne;

            PageAlbumData originalCouverture = null;
            PageAlbumData originalPhoto1erePage = null;
            // A printed cover (index 0) and a first-page photo page (index 2) from the previous
            // layout are kept with any changes made on them.
            if (conserverCouvertureImprimeeOuPremierePage && _pagesAlbums != null && _pagesAlbums.Count >= 1)
            {
                if (((AlbumZenrotix)pap).CouvertureImprimee)
                    originalCouverture = _pagesAlbums[0];

                if ((((AlbumZenrotix)pap).PhotoEn1erePage) && (_pagesAlbums.Count >= 3))
                    originalPhoto1erePage = _pagesAlbums[2];
            }

            // Emptied here, after the kept pages were taken from the previous list.
            _pagesAlbums = new List<PageAlbumData>();
            // On fait une copie des images selectionnees pour pouvoir les enlever une a une au fur et a mesure des insertions
            List<ImageFile> copyImagesSelectionnees = new List<ImageFile>();
            foreach (ImageFile img in _imagesSelectionnees)
            {
                copyImagesSelectionnees.Add(img);
            }

            // On recupere la liste des Modeles de Page
            List<ModelePage> prodModelePages = new List<ModelePage>();
            // Page models for the product size, filtered again on exact width and height; each
            // gets its counts of wide (width at least height) and tall frames and a use counter at
            // 0.
            foreach (ModelePage mdp in App.ENVIRONNEMENT.ModelesPage[new Size(((AlbumZenrotix)ProduitSelectionne).LargeurPage, ((AlbumZenrotix)ProduitSelectionne).HauteurPage)])
            {
                if (mdp.Largeur == ((AlbumZenrotix)pap).LargeurPage && mdp.Hauteur == ((AlbumZenrotix)pap).HauteurPage)
                {
                    prodModelePages.Add(mdp);
                }
            }
            // Use counters keyed by model id and by background id drive the least-used choices
            // below; a page whose background id is missing from FondsSelectionnes would find no
            // counter.
            SortedList<int, int> nbFondsUtilises = new SortedList<int, int>();
            SortedList<int, int> nbModelePageUtilises = new SortedList<int, int>();
            foreach (ModelePage mdp in prodModelePages)
            {
                //Icalcule du nombre de photos verticales et nombre de photos horizontales que contient la page.
                int nbCadreHorizontaux = 0, nbCadreVerticaux = 0;
                foreach (ModelePageCadre mpc in mdp.Cadres)
                {
                    if (mpc.Largeur >= mpc.Hauteur)
                        nbCadreHorizontaux++;
                    else
                        nbCadreVerticaux++;
                }
                mdp.NombreCadreOrientationHorizontale = nbCadreHorizontaux;
                mdp.NombreCadreOrientationVerticale = nbCadreVerticaux;
                nbModelePageUtilises.Add(mdp.Id, 0);
            }
            // Every selected background starts at 0 uses; SortedList.Add throws when the same id
            // is listed twice.
            foreach (FondAlbum fd in _fondsSelectionnes)
            {
                nbFondsUtilises.Add(fd.Id, 0);
            }

            // On commence par recuperer la couleur du papier
            CouleurMatiere coulMat = App.ENVIRONNEMENT.CouleursMatieres.Find(cm => cm.Id == ((AlbumZenrotix) pap).CouleurMatiereId);

            bool couvertureAvantNonModifiable = true, couvertureInterieureNonModifiable = true, couvertureNonModifiable = true;
            CouleurMatiere coulMatBack = null;
            int vignetteImagefrontcouv = coulMat.Image.VignetteId;
            int vignetteImageBackCouv = (-1);            
            string PapierInterieur = ((AlbumZenrotix)pap).CouleurInterieur;

            // PAGE DE COUVERTURE AVANT
            // ------------------------                       
            if (((AlbumZenrotix)pap).CouleurMatiereIdBack > 0 && ((AlbumZenrotix)pap).CouleurMatiereIdBack != ((AlbumZenrotix)pap).CouleurMatiereId)
            {
                // A back cover material distinct from the front one supplies the back cover id and
                // thumbnail; otherwise the front ones are reused.
                coulMatBack = App.ENVIRONNEMENT.CouleursMatieres.Find(cm => cm.Id == ((AlbumZenrotix)pap).CouleurMatiereIdBack);
                vignetteImageBackCouv = coulMatBack.Image.VignetteId;
            }

            PageAlbumData pageVide1 = CreatePageCouverture(true, false, coulMat.Id, vignetteImagefrontcouv, "", couvertureAvantNonModifiable);

            // A printed front cover is the kept one when available, else a new empty one.
            if (((AlbumZenrotix)pap).CouvertureImprimee)
            {
                if (originalCouverture != null)
                {
                    pageVide1 = originalCouverture;
                    // One image per image frame of the cover is removed from the front of the
                    // working copy; a new printed cover has no frames, so nothing is removed.
                    for (int i = pageVide1.NbCadresImage; i > 0; i--)
                    {
                        copyImagesSelectionnees.RemoveAt(0);
                    }
                }
                else
                {
                    pageVide1.PageNonModifiable = !((AlbumZenrotix)pap).CouvertureFrontCustomizable;
                    pageVide1.FondNonModifiable = !((AlbumZenrotix)pap).CouvertureFrontCustomizable;

                    List<CadreAlbumData> cadres = new List<CadreAlbumData>();
                    pageVide1.CadresPageAlbum = cadres;
                    for (int i = pageVide1.NbCadresImage; i > 0; i--)
                    {
                        copyImagesSelectionnees.RemoveAt(0);
                    }
                }

            }
            
            _pagesAlbums.Add(pageVide1);

            // FOND PAGE 2
            // -----------            
            PageAlbumData page2Vide = CreatePageCouverture(true, true, coulMat.Id, vignetteImagefrontcouv, PapierInterieur, couvertureInterieureNonModifiable);
            _pagesAlbums.Add(page2Vide);

            // AJOUT PREMIERE PAGE
            // -------------------            
            int indexPage = 1;
            // The first-page photo page takes as many images from the working copy as it has image
            // frames (1 for a new page), stopping if images run out, and counts one use of its
            // background.
            if (((AlbumZenrotix)pap).PhotoEn1erePage)
            {
                int nbCurrentPhotosPP = 0;
                if (originalPhoto1erePage != null)
                {
                    if (originalPhoto1erePage.FondAlbumId > 0)
                    {
                        nbFondsUtilises[originalPhoto1erePage.FondAlbumId] = nbFondsUtilises[originalPhoto1erePage.FondAlbumId] + 1;
                    }
                    nbCurrentPhotosPP = originalPhoto1erePage.NbCadresImage;
                    _pagesAlbums.Add(originalPhoto1erePage);
                }
                else
                {
                    PageAlbumData pageImage = CreatePagePhoto1erePage();
                    if (pageImage.FondAlbumId > 0)
                    {
                        nbFondsUtilises[pageImage.FondAlbumId] = nbFondsUtilises[pageImage.FondAlbumId] + 1;
                    }
                    nbCurrentPhotosPP = 1;
                    _pagesAlbums.Add(pageImage);
                }
                while (nbCurrentPhotosPP > 0 && copyImagesSelectionnees.Count > 0)
                {
                    copyImagesSelectionnees.RemoveAt(0);
                    nbCurrentPhotosPP--;
                }

                // A single-sided album gets a locked blank page behind every photo page.
                if (!pap.RectoVerso)
                {
                    _pagesAlbums.Add(CreatePageVide(-1, -1, "FFFFFF", true));
                }
                indexPage++;
            }
            int oldModelIndex = -1;
            int indexVerso = -1;

            // indexPage is 1-based in the plan and starts at 2 after a first-page photo page,
            // which used plan entry 1.
            while (indexPage <= nbPhotosParPages.Count)
            {
                var index = nbPhotosParPages[indexPage - 1];

                PageAlbumData page = new PageAlbumData();

                // Counts the orientation of the next images: v gets wide or square ones, h tall
                // ones, to compare with the models' wide and tall frame counts. Example: 2 wide
                // images and 1 tall one match a model with 2 wide frames and 1 tall frame.
                var h = 0;
                var v = 0;
                for (var y = 0; y < index; y++)
                {
                    var img = copyImagesSelectionnees[y];
                    if (img.ImageTraitee.PixelWidth >= img.ImageTraitee.PixelHeight)
                        v++;
                    else
                        h++;
                }

                List<ModelePage> lstMatchingModelPage = new List<ModelePage>();
                if (index > 0)
                {
                    foreach (ModelePage mpage in prodModelePages)
                    {
                        if (mpage.NombreCadreOrientationHorizontale == v && mpage.NombreCadreOrientationVerticale == h)
                            lstMatchingModelPage.Add(mpage);
                    }

                    // With no exact orientation match, any model with the same number of frames is
                    // accepted; with none at all mdp stays null.
                    if (lstMatchingModelPage.Count == 0)
                    {
                        foreach (ModelePage mpage in prodModelePages)
                        {
                            if ((mpage.NombreCadreOrientationHorizontale + mpage.NombreCadreOrientationVerticale) == (v + h))
                                lstMatchingModelPage.Add(mpage);
                        }
                    }
                }

                ModelePage mdp = null;
                // Among matching models the least-used ones are kept and one is drawn at random.
                // Example: uses A 2, B 0, C 0 give a random pick between B and C.
                if (lstMatchingModelPage.Count > 1)
                {
                    int minUsedModeleCount = 9999;
                    List<ModelePage> lstMdpToPickUp = new List<ModelePage>();
                    foreach (ModelePage mpage in lstMatchingModelPage)
                    {
                        if (nbModelePageUtilises[mpage.Id] <= minUsedModeleCount)
                        {
                            if (nbModelePageUtilises[mpage.Id] < minUsedModeleCount)
                            {
                                lstMdpToPickUp.Clear();                                
                                minUsedModeleCount = nbModelePageUtilises[mpage.Id];
                            }
                            lstMdpToPickUp.Add(mpage);
                        }
                    }

                    int randIndex = rand.Next(lstMdpToPickUp.Count);
                    mdp = lstMdpToPickUp[randIndex];
                }
                else if (lstMatchingModelPage.Count == 1)
                {
                    mdp = lstMatchingModelPage[0];
                }
               
                FondAlbum fond = null;
                List<FondAlbum> lstTmp = new List<FondAlbum>();
                foreach (FondAlbum fa in _fondsSelectionnes)
                {
                    lstTmp.Add(fa);
                }
                // The first selected background is recorded for the filler page added after the
                // loop.
                oldModelIndex = lstTmp[0].Id;
                indexVerso = lstTmp[0].Image.VignetteId;
                if (lstTmp.Count == 1)
                {
                    fond = lstTmp[0];
                }
                else
                {
                    // Backgrounds are chosen like models: a random pick among the least used so
                    // far.
                    int minUsedFondCount = 9999;
                    List<FondAlbum> lstValue = new List<FondAlbum>();                    
                    foreach (FondAlbum fa in lstTmp)
                    {
                        if (nbFondsUtilises[fa.Id] <= minUsedFondCount)
                        {
                            if (nbFondsUtilises[fa.Id] < minUsedFondCount)
                            {
                                lstValue.Clear();
                                minUsedFondCount = nbFondsUtilises[fa.Id];
                            }
                            lstValue.Add(fa);
                        }
                    }
                    int randIndex = rand.Next(lstValue.Count);
                    fond = lstValue[randIndex];
                }

                List<ImageFile> usedImgs = new List<ImageFile>();
                for (var z = 0; z < index; z++)
                    usedImgs.Add(copyImagesSelectionnees[z]);

                // Images and model frames are both sorted by ratio with matching comparers, so the
                // z-th image goes into the z-th frame.
                usedImgs.Sort(new ImageFileComparer(ImageFileComparer.Tri.TriParRatio));

                List<CadreAlbumData> newCadres = new List<CadreAlbumData>();
                List<ModelePageCadre> modelePageCadres = new List<ModelePageCadre>();
                if (mdp != null)
                {
                    modelePageCadres.AddRange(mdp.Cadres);
                }

                modelePageCadres.Sort(new ModelePageCadreComparer(ModelePageCadreComparer.Tri.TriParRatio));
                for (var z = 0; z < modelePageCadres.Count; z++)
                {
                    ModelePageCadre ra = modelePageCadres[z];
                    CadreAlbumData cad = new CadreAlbumData();
                    cad.ContentType = CadreAlbumData.CadreType.Image;
                    double localWidth = ra.Largeur;
                    double localHeight = ra.Hauteur;

                    // The frame shrinks inside its slot to the image ratio and is then centered.
                    // Example: slot 200 × 100 (ratio 2) and an image of ratio 1.5: width becomes
                    // 100 × 1.5 = 150 and X moves by (200 - 150) / 2 = 25.
                    if (AjusterRatioCadre)
                    {
                        double ratio = localWidth / localHeight;
                        double imgRatio = usedImgs[z].Ratio;
                        if (ratio < imgRatio)
                        {
                            localHeight = localWidth / imgRatio;
                        }
                        else
                        {
                            localWidth = localHeight * imgRatio;
                        }
                    }

                    // Calcul pour centrer le cadre
                    cad.X = ra.X + ((ra.Largeur - localWidth) / 2);
                    cad.Y = ra.Y + ((ra.Hauteur - localHeight) / 2);

                    cad.Largeur = localWidth;
                    cad.Hauteur = localHeight;

                    cad.ImageFileLocation = usedImgs[z].Path;
                    // The frame stores the index in the full selection, not in the working copy.
                    cad.ImageFileIndex = _imagesSelectionnees.IndexOf(usedImgs[z]);
                    newCadres.Add(cad);
                }

                page.CadresPageAlbum = newCadres;
                page.FondAlbumId = fond.Id;
                page.VignetteID = fond.Image.VignetteId;
                _pagesAlbums.Add(page);
                if (mdp != null)
                {
                    nbModelePageUtilises[mdp.Id]++;
                }

                nbFondsUtilises[fond.Id] = nbFondsUtilises[fond.Id] + 1;
                
                // This page's images leave the front of the working copy, stopping if it empties.
                while (index > 0 && copyImagesSelectionnees.Count > 0)
                {
                    copyImagesSelectionnees.RemoveAt(0);
                    index--;
                }

                if (!pap.RectoVerso)
                {
                    _pagesAlbums.Add(CreatePageVide(-1, -1, "FFFFFF", true));
                }
                indexPage++;
            }

            // ajoute la page couverture verso uniquement si le nombre de pages est impair (avant le fond noir)

            if (_pagesAlbums.Count % 2 == 1)
            {
                // The background and thumbnail recorded in the loop are used; with no photo page
                // built both stay -1 and the page gets the given color.
                _pagesAlbums.Add(CreatePageVide(oldModelIndex, indexVerso, "FFFFFF", false));
            }

            // FOND PAGE PERSONNALISATION
            // --------------------------
            PageAlbumData pageVideV = CreatePageCouverture(false, true, coulMatBack != null ? coulMatBack.Id : coulMat.Id, coulMatBack != null ? vignetteImageBackCouv : vignetteImagefrontcouv, PapierInterieur, couvertureNonModifiable);            
            _pagesAlbums.Add(pageVideV);

            // Page Couverture End
            // -------------------
            PageAlbumData page2VideV = CreatePageCouverture(false, false, coulMatBack != null ? coulMatBack.Id : coulMat.Id, coulMatBack != null ? vignetteImageBackCouv : vignetteImagefrontcouv, "", couvertureNonModifiable);

            // A printed back cover starts with no frames and can be edited only when the product
            // allows back customisation.
            if (((AlbumZenrotix)pap).CouvertureImprimee)
            {
                page2VideV.PageNonModifiable = !((AlbumZenrotix)pap).CouvertureBackCustomizable;
                page2VideV.FondNonModifiable = !((AlbumZenrotix)pap).CouvertureBackCustomizable;

                List<CadreAlbumData> cadres = new List<CadreAlbumData>();
                page2VideV.CadresPageAlbum = cadres;              
            }
            _pagesAlbums.Add(page2VideV);
            // Resultat
            // --------            
            UpdateNumeroPageAlbum();
            _miseAJourAlbumNecessaire = false;
            return true;
        }

        /// <summary>
        /// Sets each page's real index and its printed number: page 0 gets 0 for a printed cover
        /// and -1 otherwise; page 1 and the last two get -1, except the last, which gets 9999 on a
        /// printed cover. Inside pages count from 1 on recto-verso products; otherwise even real
        /// indexes get index / 2 and odd ones -1.
        /// </summary>
        public
                void UpdateNumeroPageAlbum()
        {
            int pagenum = 0;
            foreach (PageAlbumData pa in _pagesAlbums)
            {
                pa.NumeroPageReel = pagenum;
                if (pagenum == 0)
                {
                    if (((AlbumZenrotix)_produitSelectionne).CouvertureImprimee)
                    {
                        pa.NumeroPage = 0;
                    }
                    else
                    {
                        pa.NumeroPage = -1;
                    }
                }
                else
                {
                    pa.NumeroPageReel = pagenum;
                    // Example: recto-verso real pages 2 to 5 get 1 to 4; single-sided real pages
                    // 2, 4, 6 get 1, 2, 3 and their blank backs -1.
                    if (pagenum > 1 && pagenum < _pagesAlbums.Count - 2)
                    {
                        if (_produitSelectionne.RectoVerso)
                        {
                            pa.NumeroPage = pagenum - 1;
                        }
                        else
                        {
                            if (pagenum % 2 == 0)
                                pa.NumeroPage = pagenum / 2;
                            else
                                pa.NumeroPage = -1;
                        }
                    }
                    else
                    {
                        if (pagenum > 1 && pagenum == _pagesAlbums.Count - 1 && ((AlbumZenrotix)_produitSelectionne).CouvertureImprimee)
                        {
                            pa.NumeroPage = 9999;
                        }
                        else
                        {
                            pa.NumeroPage = -1;
                        }
                    }
                }
                pagenum++;
            }
        }

        /// <summary>
        /// Removes a frame and, when img is selected, the image too: it is disposed, taken out of
        /// the selection, and every higher frame index moves down one. Example: removing image 2 of
        /// 5 makes indexes 3 and 4 become 2 and 3. A null page is found from the frame during that
        /// pass; false when it stays unknown.
        /// </summary>
        public bool RemoveCadreImage(PageAlbumData page, CadreAlbumData cadre, ImageFile img)
        {
            try
            {
                if (img != null && _imagesSelectionnees.Contains(img))
                {
                    int index = _imagesSelectionnees.IndexOf(img);
                    _imagesSelectionnees.Remove(img);
                    img.Dispose();
                    foreach (PageAlbumData pad in _pagesAlbums)
                    {
                        foreach (CadreAlbumData cad in pad.CadresPageAlbum)
                        {
                            if (page == null && cadre == cad)
                                page = pad;
                            if (cad.ImageFileIndex > index)
                                cad.ImageFileIndex--;
                        }
                    }
                }

                // With no image to remove and no page given, the frame's page cannot be found.
                if (page == null)
                    return false;

                page.CadresPageAlbum.Remove(cadre);

                // Removing from a numbered page rebuilds ModelePages from the image frames still
                // holding an image on each numbered page.
                if (page.NumeroPage > 0)
                {
                    List<int> nbPhotos = new List<int>();
                    foreach (PageAlbumData pad in _pagesAlbums)
                    {
                        if (pad.NumeroPage > 0)
                        {
                            int nbPhotoPage = 0;
                            foreach (CadreAlbumData cad in pad.CadresPageAlbum)
                            {
                                if (cad.ContentType == CadreAlbumData.CadreType.Image && cad.ImageFileIndex >= 0)
                                {
                                    nbPhotoPage++;
                                }
                            }
                            nbPhotos.Add(nbPhotoPage);
                        }
                    }
                    ModelePages = nbPhotos;
                }
            }
            catch (Exception ex)
            {
                App.SendExceptionToWebServiceLog(ex);
                App.LOGGER.Debug(String.Format(" CommandeAlbumContext : RemoveCadreImage : EXCEPTION "), ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Template version of the removal: the frame's page is found only during the reindexing
        /// pass, so the frame is removed only when img was in the selection.
        /// </summary>
        public bool RemoveCadreImageTemplate(CadreAlbumData cadre, ImageFile img)
        {
            try
            {
                int pageNum = -1;
                if (img != null && _imagesSelectionnees.Contains(img))
                {
                    int index = _imagesSelectionnees.IndexOf(img);
                    _imagesSelectionnees.Remove(img);
                    img.Dispose();
                    foreach (int pageIndex in _cadresTemplate.Keys)
                    {
                        foreach (CadreAlbumData cad in _cadresTemplate[pageIndex])
                        {
                            if (cad == cadre)
                                pageNum = pageIndex;
                            if (cad.ImageFileIndex > index)
                                cad.ImageFileIndex--;
                        }
                    }
                }
                if (pageNum > -1)
                {
                    _cadresTemplate[pageNum].Remove(cadre);
                }
            }
            catch (Exception ex)
            {
                App.SendExceptionToWebServiceLog(ex);
                App.LOGGER.Debug(String.Format(" CommandeAlbumContext : RemoveCadreImageTemplate : EXCEPTION "), ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Empties the layout, which makes GenerationNecessaire return true.
        /// </summary>
        public void ClearAlbum()
        {
            _pagesAlbums = new List<PageAlbumData>();
        }

        #endregion

        #region Tirage
        /// <summary>
        /// Adds one print of the chosen format per image. An image already in a group gets the
        /// format added when it lacks it; a new image gets a new group. With no format chosen, the
        /// list becomes the waiting list, replacing any earlier one, until TirageSelectionne is
        /// set.
        /// </summary>
        public void AddImagesTirage(List<ImageFile> imgs, Tirage tirageSelectionne)
        {
            if (tirageSelectionne == null)
            {
                _imagesSelectionneesTirageWaiting = imgs;
                return;
            }

            if (ImagesSelectionneesTirage == null)
                ImagesSelectionneesTirage = new List<ImageTirageGroupData>();

            foreach (ImageFile img in imgs)
            {
                // Groups are matched by image path.
                ImageTirageGroupData itgd = ImagesSelectionneesTirage.Find(
                    new AlbumHelper.ImageTirageGroupDataFinder(img.Path).isImageTirageGroupData);

                ImageTirageData itd = null;
                if (itgd != null)
                {
                    if (itgd.LstFormats != null)
                    {
                        foreach (ImageTirageData itdTemp in itgd.LstFormats)
                        {
                            if (itdTemp.Tirage.Id == tirageSelectionne.Id)
                            {
                                itd = itdTemp;
                                break;
                            }
                        }
                    }

                    // An image that already has this format keeps its quantity; its existing entry
                    // is still recorded as just defined.
                    if (itd == null)
                    {
                        itd = itgd.AddFormat(tirageSelectionne, 1, false);
                    }
                } else
                {
                    ImageTirageGroupData data = new ImageTirageGroupData(img.Path);
                    data.Image = img;
                    itd = data.AddFormat(tirageSelectionne, 1, false);
                    ImagesSelectionneesTirage.Add(data);
                }

                if (_ImageTirageDataJustDefined != null)
                    _ImageTirageDataJustDefined.Add(itd);
            }
        }
        #endregion

        #region Rechargement de la commande
        /// <summary>
        /// Reloads bitmaps, thumbnail, write time and editing state for each image not listed as
        /// missing; images that fail to load are logged and left out. The result keeps the original
        /// order and holds the same objects, so callers remap old indexes by reference.
        /// </summary>
        private List<ImageFile> ReloadImageFiles(List<String> lstImagesManquantes, List<ImageFile> lstOrig)
        {
            List<ImageFile> lstRet = new List<ImageFile>();
            if (lstOrig != null)
            {
                foreach (ImageFile img in lstOrig)
                {
                    if (!(lstImagesManquantes.Contains(img.Path)))
                    {
                        try
                        {
                            BitmapFrame imgFull;
                            BitmapMetadata inf;
                            BitmapFrame thumbnail;
                            int height, width;
                            ImageFile.LoadBitmapFrames(img.Path, out imgFull, out inf, out thumbnail, out height, out width,  ImageFile.THUMB_WIDTH_HQ);
                            img.InitBitmapFrames(imgFull, inf, thumbnail, height, width);
                            img.FileLastWriteTime = new FileInfo(img.Path).LastWriteTime;
                            img.InitToolMorph();
                            lstRet.Add(img);
                        }
                        catch (Exception ex)
                        {
                            App.SendExceptionToWebServiceLog(ex);
                            App.LOGGER.Error("ReloadImageFile : " + img.Path, ex);
                        }
                    }
                }
            }
            return lstRet;
        }

        /// <summary>
        /// Restores the runtime state of a saved order by kind: frames whose image is missing are
        /// emptied, text and border styles are rebuilt from their stored strings, images are
        /// reloaded, and frame indexes are remapped to the new, possibly shorter, image list with
        /// each frame's saved effects applied again. Returns true once all steps complete.
        /// </summary>
        public bool ReloadData(List<String> lstImagesManquantes)
        {
            if (lstImagesManquantes == null)
                lstImagesManquantes = new List<string>();

            if (TypeCommande == Commande.TypeCommande.Album)
            {
                foreach (PageAlbumData pad in _pagesAlbums)
                {
                    foreach (CadreAlbumData cad in pad.CadresPageAlbum)
                    {
                        // Missing images are matched by path; the frame keeps its place but loses
                        // its image, effects and rotation.
                        if (cad.ContentType == CadreAlbumData.CadreType.Image && lstImagesManquantes.Contains(cad.ImageFileLocation))
                        {
                            cad.ImageFileLocation = "";
                            cad.ImageFileIndex = -1;
                            cad.ImageFileEffects = new ArrayList();
                            cad.AngleRotationImage = 0;
                        }

                        if (cad.ContentType == CadreAlbumData.CadreType.Text)
                        {
                            // Fonts fall back to Arial when no source was stored.
                            if (cad.TextFont_Source != null)
                                cad.TextFont = new FontFamily(cad.TextFont_Source);
                            else
                                cad.TextFont = new FontFamily("Arial");
                            FontStyleConverter fsc = new FontStyleConverter();
                            cad.TextStyle = (FontStyle)fsc.ConvertFromString(cad.TextStyle_Serial);
                            FontWeightConverter fwc = new FontWeightConverter();
                            cad.TextWeight = (FontWeight)fwc.ConvertFromString(cad.TextWeight_Serial);
                            // Both the enum-qualified and the short form are accepted; an empty
                            // string counts as Left and any other value leaves the alignment
                            // unchanged.
                            if (cad.TextHorizontalAlignment_Serial == "TextAlignment.Left" || cad.TextHorizontalAlignment_Serial == "Left" || cad.TextHorizontalAlignment_Serial == "")
                            {
                                cad.TextHorizontalAlignment = TextAlignment.Left;
                            }
                            if (cad.TextHorizontalAlignment_Serial == "TextAlignment.Center" || cad.TextHorizontalAlignment_Serial == "Center")
                            {
                                cad.TextHorizontalAlignment = TextAlignment.Center;
                            }
                            if (cad.TextHorizontalAlignment_Serial == "TextAlignment.Right" || cad.TextHorizontalAlignment_Serial == "Right")
                            {
                                cad.TextHorizontalAlignment = TextAlignment.Right;
                            }
                            if (cad.TextHorizontalAlignment_Serial == "TextAlignment.Justify" || cad.TextHorizontalAlignment_Serial == "Justify")
                            {
                                cad.TextHorizontalAlignment = TextAlignment.Justify;
                            }
                            cad.TextBackground = (Color)ColorConverter.ConvertFromString(cad.TextBackground_Serial);
                            cad.TextForeground = (Color)ColorConverter.ConvertFromString(cad.TextForeground_Serial);
                        }

                        // Any value other than Visible hides the border.
                        if (cad.LisereVisibility_Serial == "Visibility.Visible" || cad.LisereVisibility_Serial == "Visible")
                        { cad.LisereVisibility = Visibility.Visible; }
                        else
                        { cad.LisereVisibility = Visibility.Hidden; }

                        if (cad.Couleur_Lisere_Serial != null)
                        { cad.Couleur_Lisere = (Color)ColorConverter.ConvertFromString(cad.Couleur_Lisere_Serial); }
                    }
                }
                
                List<ImageFile> lstImgsPostLoad = ReloadImageFiles(lstImagesManquantes, _imagesSelectionnees);

                foreach (PageAlbumData pad in _pagesAlbums)
                {
                    foreach (CadreAlbumData cad in pad.CadresPageAlbum)
                    {
                        if (cad.ContentType == CadreAlbumData.CadreType.Image && cad.ImageFileIndex >= 0)
                        {
                            ImageFile imgAuto = null;
                            // The index is remapped by object through the old list, which is
                            // replaced only at the end; a frame whose image did not reload gets -1
                            // and its effects are not applied.
                            cad.ImageFileIndex = lstImgsPostLoad.IndexOf(_imagesSelectionnees[cad.ImageFileIndex]);
                            if (cad.ImageFileIndex < 0)
                                continue;
                            imgAuto = lstImgsPostLoad[cad.ImageFileIndex];
                            if (imgAuto.ImageMorphee != null)
                                imgAuto.ImageMorphee.RestaurerEffets(cad.ImageFileEffects);
                        }
                    }
                }

                //Determination de l'image premiere page
                if (((AlbumZenrotix)_produitSelectionne).PhotoEn1erePage)
                {
                    // The first-page image is image 0; when it reloaded it is also first in the
                    // new list, since the order is kept.
                    if (lstImgsPostLoad.Contains(_imagesSelectionnees[0]))
                        _imagePremierePage = lstImgsPostLoad[0];
                    else
                        _imagePremierePage = null;
                }

                _imagesSelectionnees = lstImgsPostLoad;
            }
            if (TypeCommande == Commande.TypeCommande.Tirage)
            {
                List<ImageFile> lstImages = new List<ImageFile>();
                foreach (ImageTirageGroupData itgd in _imagesSelectionneesTirage)
                {
                    lstImages.Add(itgd.Image);
                }
                List<ImageFile> lstImgsPostLoad = ReloadImageFiles(lstImagesManquantes, lstImages);

                List<ImageTirageGroupData> lstRetImgs = new List<ImageTirageGroupData>();
                // Groups whose image path is listed as missing, or whose image fails to reload,
                // are dropped from the print selection.
                foreach (ImageTirageGroupData itgd in _imagesSelectionneesTirage)
                {
                    if (!lstImagesManquantes.Contains(itgd.ImageLocation))
                    {
                        List<ImageFile> lstTmp = new List<ImageFile>();
                        lstTmp.Add(itgd.Image);
                        List<ImageFile> lstTmpImg = ReloadImageFiles(lstImagesManquantes, lstTmp);
                        if (lstTmpImg.Count == 0)
                            continue;
                        itgd.Image = lstTmpImg[0];
                        foreach (ImageTirageData itd in itgd.LstFormats)
                        {
                            // Each format entry gets its own ImageFile sharing the group's bitmaps
                            // and metadata, so effects can be applied per format.
                            itd.ImageFile = new ImageFile(itgd.ImageLocation);
                            itd.ImageFile.InitBitmapFrames(itgd.Image.FullsizeImage, itgd.Image.MetaData, itgd.Image.Thumbnail, itgd.Image.PixelWidth, itgd.Image.PixelHeight);
                            itd.ImageFile.InitToolMorph();
                            ArrayList alFilters = new ArrayList();
                            // Only the image-effect operations of the entry are applied again.
                            foreach (ImageTirageDataOperation itdo in itd.ImageTirageDataOperations)
                            {
                                if (itdo.Type == ImageTirageDataOperation.OperationType.IMAGE_EFFECT)
                                {
                                    alFilters.Add(itdo.ImageEffect);
                                }
                            }
                            itd.ImageFile.ImageMorphee.RestaurerEffets(alFilters);
                        }
                        lstRetImgs.Add(itgd);
                    }
                }
                _imagesSelectionneesTirage = lstRetImgs;
            }
            if (TypeCommande == Commande.TypeCommande.Template)
            {
                foreach (int pageNum in _cadresTemplate.Keys)
                {
                    foreach (CadreAlbumData cad in _cadresTemplate[pageNum])
                    {
                        if (cad.ContentType == CadreAlbumData.CadreType.Image && lstImagesManquantes.Contains(cad.ImageFileLocation))
                        {
                            cad.ImageFileLocation = "";
                            cad.ImageFileIndex = -1;
                            cad.ImageFileEffects = new ArrayList();
                            cad.AngleRotationImage = 0;
                        }

                        if (cad.ContentType == CadreAlbumData.CadreType.Text)
                        {
                            if (cad.TextFont_Source != null)
                                cad.TextFont = new FontFamily(cad.TextFont_Source);
                            else
                                cad.TextFont = new FontFamily("Arial");
                            FontStyleConverter fsc = new FontStyleConverter();
                            cad.TextStyle = (FontStyle)fsc.ConvertFromString(cad.TextStyle_Serial);
                            FontWeightConverter fwc = new FontWeightConverter();
                            cad.TextWeight = (FontWeight)fwc.ConvertFromString(cad.TextWeight_Serial);
                            if (cad.TextHorizontalAlignment_Serial == "TextAlignment.Left" || cad.TextHorizontalAlignment_Serial == "Left" || cad.TextHorizontalAlignment_Serial == "")
                            {
                                cad.TextHorizontalAlignment = TextAlignment.Left;
                            }
                            if (cad.TextHorizontalAlignment_Serial == "TextAlignment.Center" || cad.TextHorizontalAlignment_Serial == "Center")
                            {
                                cad.TextHorizontalAlignment = TextAlignment.Center;
                            }
                            if (cad.TextHorizontalAlignment_Serial == "TextAlignment.Right" || cad.TextHorizontalAlignment_Serial == "Right")
                            {
                                cad.TextHorizontalAlignment = TextAlignment.Right;
                            }
                            if (cad.TextHorizontalAlignment_Serial == "TextAlignment.Justify" || cad.TextHorizontalAlignment_Serial == "Justify")
                            {
                                cad.TextHorizontalAlignment = TextAlignment.Justify;
                            }
                            cad.TextBackground = (Color)ColorConverter.ConvertFromString(cad.TextBackground_Serial);
                            cad.TextForeground = (Color)ColorConverter.ConvertFromString(cad.TextForeground_Serial);
                        }

                        if (cad.LisereVisibility_Serial == "Visibility.Visible" || cad.LisereVisibility_Serial == "Visible")
                        { cad.LisereVisibility = Visibility.Visible; }
                        else
                        { cad.LisereVisibility = Visibility.Hidden; }

                        if (cad.Couleur_Lisere_Serial != null)
                        { cad.Couleur_Lisere = (Color)ColorConverter.ConvertFromString(cad.Couleur_Lisere_Serial); }
                    }
                }

                // Template images are reloaded and remapped as in the album case, over the
                // template frames.
                List<ImageFile> lstImgsPostLoad = ReloadImageFiles(lstImagesManquantes, _imagesSelectionnees);
                foreach (int pageNum in _cadresTemplate.Keys)
                {
                    foreach (CadreAlbumData cad in _cadresTemplate[pageNum])
                    {
                        if (cad.ContentType == CadreAlbumData.CadreType.Image && cad.ImageFileIndex >= 0)
                        {
                            ImageFile imgAuto = null;
                            cad.ImageFileIndex = lstImgsPostLoad.IndexOf(_imagesSelectionnees[cad.ImageFileIndex]);
                            if (cad.ImageFileIndex < 0)
                                continue;
                            imgAuto = lstImgsPostLoad[cad.ImageFileIndex];
                            imgAuto.ImageMorphee.RestaurerEffets(cad.ImageFileEffects);
                        }
                    }
                }
                _imagesSelectionnees = lstImgsPostLoad;
            }

            return true;
        }
        #endregion

        #region Reinitialisation des noms de fichier FTP pour resoumission errone des images
        /// <summary>
        /// Clears the upload name of the first-page image, every selected image and every print
        /// entry and its image; returns false after logging when anything throws, for example a
        /// print entry without an ImageFile.
        /// </summary>
        public bool ResetImageFTPFilenames()
        {
            try
            {
                if (_imagePremierePage != null)
                    _imagePremierePage.FTPFilename = "";
                if (_imagesSelectionnees != null)
                {
                    foreach (ImageFile img in _imagesSelectionnees)
                    {
                        img.FTPFilename = "";
                    }
                }

                if (_imagesSelectionneesTirage != null)
                {
                    foreach (ImageTirageGroupData imd in _imagesSelectionneesTirage)
                    {
                        if (imd.LstFormats != null)
                        {
                            foreach (ImageTirageData dataImg in imd.LstFormats)
                            {
                                dataImg.FTPFilename = "";
                                dataImg.ImageFile.FTPFilename = "";
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                App.SendExceptionToWebServiceLog(e);
                return false;
            }
            return true;
        }
        #endregion

        #region IDisposable Members
        /// <summary>
        /// Drops lines and pages, disposes every selected image and clears that list, then forces a
        /// full collection with finalizers run; print groups and other lists are left as they are.
        /// </summary>
        public void Dispose()
        {
            _cmdLignes = null;
            _pagesAlbums = null;

            if (_imagesSelectionnees != null)
            {
                foreach (ImageFile img in _imagesSelectionnees)
                {
                    img.Dispose();
                }
                _imagesSelectionnees = null;
            }
            // Collect, wait for finalizers, collect again, so objects freed by finalizers are
            // reclaimed too.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }
        #endregion
        #endregion

        #region verifications 
        /// <summary>
        /// True when no range is set, or when a range with the same id is loaded for the product
        /// size and contains every background id of the saved range; false when nothing is loaded
        /// for that size.
        /// </summary>
        private static bool CheckExistenceGammeFond(CommandeContext cmd, GammeFond gf)
        {
            if (gf == null) return true;
            Size ts = cmd.TailleProduit;
            if (App.ENVIRONNEMENT.GammesFond == null || !App.ENVIRONNEMENT.GammesFond.Keys.Contains(ts))
                return false;
            GammeFond gammeChargee = App.ENVIRONNEMENT.GammesFond[ts].Find(
                new AlbumHelper.GammeFondFinder(gf.Id).isGammeFond);
            if (gammeChargee != null)
            {
                // Extra ids in the loaded range are allowed; only ids the saved range needs are
                // checked.
                List<int> idGammeAtt = new List<int>(gf.FondAlbumIds);
                List<int> idGammeChargee = new List<int>(gammeChargee.FondAlbumIds);
                foreach (int i in idGammeAtt)
                {
                    if (!idGammeChargee.Contains(i))
                        return false;
                }
            }
            return (gammeChargee != null);
        }
        /// <summary>
        /// True for no background, or for one loaded for the product size with the same id.
        /// </summary>
        private static bool CheckExistenceFond(CommandeContext cmd, FondAlbum fd)
        {         
            if (fd == null) return true;
            Size ts = cmd.TailleProduit;
            if (App.ENVIRONNEMENT.Fonds == null || !App.ENVIRONNEMENT.Fonds.Keys.Contains(ts))
            return false;
            FondAlbum fondChargee = App.ENVIRONNEMENT.Fonds[ts].Find(
                new AlbumHelper.FondAlbumFinder(fd.Id).isFondAlbum);
            return (fondChargee != null);
        }
        /// <summary>
        /// Id form of the check: a negative id means no background and passes.
        /// </summary>
        private static bool CheckExistenceFond(CommandeContext cmd, int fondId)
        {
            if (fondId < 0) return true;
            Size ts = cmd.TailleProduit;
            if (App.ENVIRONNEMENT.Fonds == null || !App.ENVIRONNEMENT.Fonds.Keys.Contains(ts))
               return false;
            FondAlbum fondChargee = App.ENVIRONNEMENT.Fonds[ts].Find(
                new AlbumHelper.FondAlbumFinder(fondId).isFondAlbum);
            return (fondChargee != null);
        }
        /// <summary>
        /// Material colors are looked up in one list for all sizes; a negative id passes.
        /// </summary>
        private static bool CheckExistenceCouleurMatiere(CommandeContext cmd, int coulMatId)
        {
            if (coulMatId < 0) return true;
            if (App.ENVIRONNEMENT.CouleursMatieres == null)
                return false;                        
            CouleurMatiere coulMatChargee = App.ENVIRONNEMENT.CouleursMatieres.Find(
                new AlbumHelper.CouleurMatiereFinder(coulMatId).isCouleurMatiere);
            return (coulMatChargee != null);
        }

        /// <summary>
        /// Groups file paths by directory without duplicates, skipping null paths; the overloads
        /// for lists and ImageFile objects all end here.
        /// </summary>
        private static void AlimenteListeImages(string file, ref SortedList<string, List<string>> imgParRepertoire)
        {
            if (file != null)
            {
                string repert = Path.GetDirectoryName(file);
                if (imgParRepertoire.ContainsKey(repert))
                {
                    if (!imgParRepertoire[repert].Contains(file))
                    {
                        imgParRepertoire[repert].Add(file);
                    }
                }
                else
                {
                    List<string> lstImgs = new List<string>();
                    lstImgs.Add(file);
                    imgParRepertoire.Add(repert, lstImgs);
                }
            }
        }
        private static void AlimenteListeImages(List<string> files, 
            ref SortedList<string, List<string>> imgParRepertoire)
        {
            if (files != null)
            {
                foreach(string f in files) 
                {
                    AlimenteListeImages(f, ref imgParRepertoire);
                }
            }
        }
        private static void AlimenteListeImages(ImageFile imgFile, 
            ref SortedList<string, List<string>> imgParRepertoire)
        {
            if (imgFile != null)            
            {
                AlimenteListeImages(imgFile.Path, ref imgParRepertoire);
            }            
        }
        private static void AlimenteListeImages(List<ImageFile> imgFiles, 
            ref SortedList<string, List<string>> imgParRepertoire)
        {
            if (imgFiles != null)
            {
                foreach (ImageFile imgF in imgFiles) 
                { 
                    AlimenteListeImages(imgF, ref imgParRepertoire);
                }
            }
        }
        /// <summary>
        /// The path is added when the file does not exist; a null image is skipped.
        /// </summary>
        private static void CheckExistenceImage(ImageFile imgFile, ref List<string> imgManquantes) 
        {
            if (imgFile != null)
            {
                if (!File.Exists(imgFile.Path))
                {
                    imgManquantes.Add(imgFile.Path);
                }
            }
        }

        private static void CheckExistenceImage(List<ImageFile> imgFiles, ref List<string> imgManquantes)
        {
            if (imgFiles != null)
            {
                foreach (ImageFile imgF in imgFiles)
                {
                    CheckExistenceImage(imgF, ref imgManquantes);
                }
            }
        }
        
        /// <summary>
        /// Each directory is tested once: when it is missing all its files are reported without
        /// testing each one.
        /// </summary>
        private static void CheckExistenceImage(SortedList<string, List<string>> imgParRepertoire, ref List<string> imgManquantes)
        {
            if (imgParRepertoire != null)
            {
                foreach (string dir in imgParRepertoire.Keys)
                {
                    if (Directory.Exists(dir))
                    {
                        //il y a le répertoire
                        foreach (string f in imgParRepertoire[dir])
                        {
                            if (!File.Exists(f))
                            {
                                imgManquantes.Add(f);
                                //il manque le fichier dans le répertoire
                            }
                        }
                    }
                    else
                    {
                        imgManquantes.AddRange(imgParRepertoire[dir]);
                        //il manque le répertoire
                    }
                } 
            }
        }
       
        /////////////////////////
        /// METHODE PRINCIPALE
        /////////////////////////
        /// <summary>
        /// Verification de l'integrite de la commande
        /// </summary>
        /// <param name="cmd"></param>
        /// <returns>
        /// Un CheckCommandeResult avec les indications necessaires
        /// </returns>
        public static CheckCommandeResult CheckCommande(CommandeContext cmd)
        {
            // Checks in order that the product still exists, then, for albums, backgrounds, colors
            // and thumbnails, then the image files. A blocking result returns at the first failing
            // stage; missing images give a non-blocking result with the list and a message;
            // otherwise an empty result is returned.
            CheckCommandeResult retour = new CheckCommandeResult();
            // Stays false for an album order when no album list is loaded or no product is set,
            // and for a template order missing its lists or format, which blocks the reload.
            bool produitOk = false;
            //Recherche du produit pour mettre a jour la section "SectionEtiquette".
            if (cmd.TypeCommande == Commande.TypeCommande.Album && 
                App.ENVIRONNEMENT.Albums != null && 
                App.ENVIRONNEMENT.Albums.Count > 0 && 
                cmd.ProduitSelectionne != null)
            {
                AlbumPhotographe prod =
                    App.ENVIRONNEMENT.Albums.Find(
                    new AlbumHelper.AlbumPhotographeFinder(cmd.ProduitSelectionne.AlbumPhotographeId).isAlbumPhotographe);
                produitOk = (prod != null);
                if (produitOk)
                {
                    // The saved product is replaced by the loaded one, so the layout and checks
                    // below use current product data.
                    cmd.ProduitSelectionne = prod;
                }
            }
            //Verification des formats de tirage dans le cas ou la commande est une commande de tirage seul
            if (cmd.TypeCommande == Commande.TypeCommande.Tirage)
            {
                // Every distinct print format used by the images must still be loaded; those that
                // are not are returned in ProduitsNonRetrouves.
                List<Object> tiragePasOk = new List<object>();
                if (cmd.ImagesSelectionneesTirage != null)
                {
                    //Recherche des tirages utilisées dans les images à tirer
                    List<Tirage> lstTirages = new List<Tirage>();
                    foreach (ImageTirageGroupData itgd in cmd.ImagesSelectionneesTirage)
                    {
                        if (itgd.LstFormats != null && itgd.LstFormats.Count > 0)
                        {
                            foreach(ImageTirageData itd in itgd.LstFormats)
                            {
                                // Formats are collected once each, compared by id.
                                Tirage tr = lstTirages.Find(
                                    new AlbumHelper.TirageFinder(itd.Tirage.Id).isTirage);
                                if (tr == null)
                                {
                                    lstTirages.Add(itd.Tirage);                                    
                                } 
                            }
                        }
                    }

                    foreach (Tirage tr in lstTirages)
                    {
                        bool tirOK = false;
                        if (App.ENVIRONNEMENT.Tirages != null && App.ENVIRONNEMENT.Tirages.Count > 0)
                        {
                            Tirage t = App.ENVIRONNEMENT.Tirages.Find(
                                new AlbumHelper.TirageFinder(tr.Id).isTirage);
                            tirOK = (t != null);
                        }
                        if (!tirOK)
                        {
                            tiragePasOk.Add(tr);
                        }
                    }
                    retour.ProduitsNonRetrouves = tiragePasOk;
                }
                // A print order with no images has no unknown formats and passes.
                produitOk = (tiragePasOk.Count == 0);
            }
            if (cmd.TypeCommande == Commande.TypeCommande.Template &&
                App.ENVIRONNEMENT.Templates != null && App.ENVIRONNEMENT.Templates.Count > 0 &&
                App.ENVIRONNEMENT.TemplatesZenrotix != null && App.ENVIRONNEMENT.TemplatesZenrotix.Count > 0 && 
                cmd.TirageSelectionne != null)
            {
                // Both the print format and the template must still be loaded.
                Tirage tir = App.ENVIRONNEMENT.Templates.Find(t => t.Id == cmd.TirageSelectionne.Id);
                TemplateZenrotix ttn = App.ENVIRONNEMENT.TemplatesZenrotix.Find(tn => tn.Id == cmd.Template.Id);
                produitOk = (tir != null) && (ttn != null);              
            }
            if (!produitOk)
            {
                retour.AnomalieBloquante = true;
                retour.TexteAnomalieBloquante = App.TRANSLATOR.GetTranslation("App.Message.ChargementCommande.AnomalieBloquante.InfoProduitNonRetrouve");
                return retour;
            }
            else
            {
              //Recherche des fonds
              SortedList<string, List<string>> imgSelect = new SortedList<string, List<string>>();
              if (cmd.TypeCommande == Commande.TypeCommande.Album)
              {
                // fondOk becomes true as soon as any background check fails, and from then on the
                // remaining checks are skipped.
                bool fondOk = false;                
                if (!CheckExistenceGammeFond(cmd, cmd.GammeFondSelectionnee))
                {
                    fondOk = true;
                }

                if (!fondOk && !CheckExistenceFond(cmd, cmd.FondSelectionne))
                { 
                    fondOk = true;
                }

                if (!fondOk && !CheckExistenceFond(cmd, cmd.FondPremierePage))
                {
                    fondOk = true;
                }                
                
                foreach (PageAlbumData page in cmd.PagesAlbum)
                {
                    if (fondOk)
                        break;
                    //Verification des fonds utilisateurs                      
                    if (page.FondCouleur == null || page.FondCouleur == "")
                    {
                        // Plain color pages are not checked. A user background file is queued for
                        // the file check below, and a catalogue background must still exist along
                        // with its material color and thumbnail.
                        if (page.FondUtilisateur)
                        {
                            if (page.FondLocation != null) 
                            {
                                AlimenteListeImages(page.FondLocation, ref imgSelect);
                            }
                        }
                        else
                        {
                            //Verification de l'existence des fonds, couleurs matières, images déjà enregistrées sur le serveur
                            if (page.FondAlbumId > 0 && !CheckExistenceFond(cmd, page.FondAlbumId))
                            {
                                fondOk = true;
                            }
                            if (page.CoulMatID > 0 && !CheckExistenceCouleurMatiere(cmd, page.CoulMatID))
                            {
                                fondOk = true;
                            }
                            if (page.VignetteID > 0)
                            {
                                ImageAlbum imgA = AlbumHelper.GetImageAlbum(page.VignetteID);
                                if (imgA == null)
                                {
                                    fondOk = true;
                                }                               
                            }                           
                        }
                    }
                }
                // Each background of the selected list must still exist for the product size.
                if (!fondOk && cmd.FondsSelectionnes != null)
                {
                    foreach (FondAlbum fd in cmd.FondsSelectionnes)
                    {
                        if (!CheckExistenceFond(cmd, fd))
                        {
                            fondOk = true;
                            break;
                        }
                    }
                }
                if (fondOk)
                {
                    retour.AnomalieBloquante = true;
                    retour.TexteAnomalieBloquante = App.TRANSLATOR.GetTranslation("App.Message.ChargementCommande.AnomalieBloquante.InfoProduitAlbumAnomalieFond");
                    return retour;
    	        }
              }

              //Ajout des images du diaporama à la gestion.
              if (cmd.ImagesSelectionnees != null && cmd.ImagesSelectionnees.Count > 0) 
              {
                  // Selected images and print images join the user background files, grouped by
                  // directory for the existence check.
                  AlimenteListeImages(cmd.ImagesSelectionnees, ref imgSelect);
              }
              if (cmd.ImagesSelectionneesTirage != null)
              {
                  foreach (ImageTirageGroupData itgd in cmd.ImagesSelectionneesTirage)
                  {                     
                      AlimenteListeImages(itgd.Image, ref imgSelect);                     
                  }
              }
              //Verification des images existantes
              List<string> imgNonRetrouvees = new List<string>();
              // Missing images do not block: the order can reload without them, and ReloadData
              // later empties their frames.
              CheckExistenceImage(imgSelect, ref imgNonRetrouvees);
              if (imgNonRetrouvees.Count > 0)
              {
                  //anomalie non bloquante
                  retour.AnomalieNonBloquante = true;
                  retour.ListeImagesManquantes = imgNonRetrouvees;

                  // One line per directory listing its missing file names separated by " ; ".
                  string texteImgNonRetrouvee = "";
                  SortedList<string, List<string>> imgNonTrouveesParRep = new SortedList<string,List<string>>();
                  AlimenteListeImages(imgNonRetrouvees, ref imgNonTrouveesParRep);
                  foreach (string repertoire in imgNonTrouveesParRep.Keys)
                  {
                      string temp = "";
                      string files = "";
                      foreach (string file in imgNonTrouveesParRep[repertoire])
                      {
                          string fileName = Path.GetFileName(file);
                          if (files.Length > 0)
                              files += " ; ";                              
                          files += fileName;
                      }                      
                      temp = String.Format(App.TRANSLATOR.GetTranslation("App.Message.ChargementCommande.AnomalieNonBloquante.InfoListeImagesNonRetrouveesParRepertoire"), repertoire, files);
                      if (texteImgNonRetrouvee.Length > 0)
                          texteImgNonRetrouvee += "\r\n";
                      texteImgNonRetrouvee += temp;
                  }
                  // Texts over 1000 characters are cut to their first 800 followed by a marker.
                  if (texteImgNonRetrouvee.Length > 1000)
                  {
                      texteImgNonRetrouvee = texteImgNonRetrouvee.Substring(0, 800) + "[...]";
                  }

                  retour.TexteAnomalieNonBloquante = String.Format(App.TRANSLATOR.GetTranslation("App.Message.ChargementCommande.AnomalieNonBloquante.InfoListeImagesNonRetrouvees"), texteImgNonRetrouvee);
                  return retour;                  
              } else
                  return new CheckCommandeResult();              
            }
        }

        /// <summary>
        /// Asks the callback once per distinct path, compared without case by upper-casing, and
        /// caches the possibly changed path for later occurrences; a refusal is not cached and ends
        /// the walk.
        /// </summary>
        private Boolean imageUsedEnumEvent(Dictionary<string, string> dicoImgPath, IImageUsedEnum ienum, ref string simg)
        {
            // The cache key is the upper-cased original path, while the value is the callback's
            // result.
            String simgUp = simg.ToUpper();
            if (dicoImgPath.ContainsKey(simgUp))
            {
                simg = dicoImgPath[simgUp];
                return true;
            } else
            {
                if (ienum.onImageUsed(ref simg))
                {
                    dicoImgPath[simgUp] = simg;
                    return true;
                } else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Walks every image path the order uses, user backgrounds, frame images, selected images
        /// and print images, letting the callback keep or change each one; changed paths are
        /// written back. Returns false as soon as the callback refuses one.
        /// </summary>
        public Boolean ImageUsedEnum(IImageUsedEnum ienum)
        {
            Dictionary<String, String> dicoImgPath = new Dictionary<String, String>();
            // Template orders walk PagesAlbum too when it is set, then their own frames below.
            if (TypeCommande == Commande.TypeCommande.Album || (TypeCommande == Commande.TypeCommande.Template && PagesAlbum != null))
            {
                foreach (PageAlbumData page in PagesAlbum)
                {
                    if (page.FondUtilisateur)
                    {
                        String fond = page.FondLocation;
                        String preStr = fond;
                        if (!imageUsedEnumEvent(dicoImgPath, ienum, ref fond)) return false;   
                        if (fond != preStr)
                            page.FondLocation = fond;
                    }
                    foreach (CadreAlbumData cadr in page.CadresPageAlbum)
                    {
                        if (cadr.ContentType == CadreAlbumData.CadreType.Image && cadr.ImageFileLocation != null)
                        {
                            String img = cadr.ImageFileLocation;
                            String preStr = img;
                            if (!imageUsedEnumEvent(dicoImgPath, ienum, ref img)) return false;
                            if (img != preStr)
                                cadr.ImageFileLocation = img;
                        }
                    }
                }
            }
            // Template frames are walked by ascending page number.
            if (TypeCommande == Commande.TypeCommande.Template)
            {
                foreach (int pageNum in CadresTemplate.Keys)
                {
                    foreach (CadreAlbumData cadr in CadresTemplate[pageNum])
                    {
                        if (cadr.ContentType == CadreAlbumData.CadreType.Image && cadr.ImageFileLocation != null)
                        {
                            String img = cadr.ImageFileLocation;
                            String preStr = img;
                            if (!imageUsedEnumEvent(dicoImgPath, ienum, ref img)) return false;
                            if (img != preStr)
                                cadr.ImageFileLocation = img;
                        }
                    }
                }
            }

            // The cache is shared across all parts, so the same file used in a frame and in the
            // selection is asked about once.
            if (ImagesSelectionnees != null && ImagesSelectionnees.Count > 0)
            {
                foreach (ImageFile img in ImagesSelectionnees)
                {
                    string path = img.Path;
                    string preStr = path;
                    if (!imageUsedEnumEvent(dicoImgPath, ienum, ref path)) return false;
                    if (path != preStr)
                        img.Path = path;
                }
            }
            if (ImagesSelectionneesTirage != null)
            {
                foreach (ImageTirageGroupData itgd in ImagesSelectionneesTirage)
                {
                    String path = itgd.Image.Path;
                    String preStr = path;
                    if (!imageUsedEnumEvent(dicoImgPath, ienum, ref path)) return false;
                    if (path != preStr)
                        itgd.Image.Path = path;
                }
            }
            return true;
        }

        /// <summary>
        /// Compares the upper-cased path with each frame's or print group's upper-cased virtual
        /// path, only within the order's kind; for albums and templates a selected image that no
        /// frame shows does not count.
        /// </summary>
        public Boolean IsImageUsed(String filePath)
        {
            string filePathCompar = filePath.ToUpper();
            switch(TypeCommande)
            {
                case Commande.TypeCommande.Album :
                    foreach (PageAlbumData pdA in _pagesAlbums)
                    {
                        foreach (CadreAlbumData cdA in pdA.CadresPageAlbum)
                        {
                            if (cdA.ContentType == CadreAlbumData.CadreType.Image && filePathCompar == cdA.ImageVpathUpper)
                                return true;
                        }
                    }
                    break;
                case Commande.TypeCommande.Tirage :
                    foreach (ImageTirageGroupData gData in _imagesSelectionneesTirage)
                    {
                        if (filePathCompar == gData.ImageVpathUpper)
                            return true;
                    }
                    break;
                case Commande.TypeCommande.Template :
                    foreach (int pNum in _cadresTemplate.Keys)
                    {
                        foreach (CadreAlbumData cdA in _cadresTemplate[pNum])
                        {
                            if (cdA.ContentType == CadreAlbumData.CadreType.Image && filePathCompar == cdA.ImageVpathUpper)
                                return true;
                        }
                    }
                    break;
            }
            return false;
        }
        /// <summary>
        /// Null unless this is a print order with at least one format entry; then whether the first
        /// entry found has an ImprimanteBorneId. Only that first entry is read.
        /// </summary>
        public Boolean? CmdForImprimanteBorne
        {
            get
            {
                if (TypeCommande == Commande.TypeCommande.Tirage)
                {
                    if (ImagesSelectionneesTirage != null)
                    {
                        foreach (ImageTirageGroupData itgd in ImagesSelectionneesTirage)
                        {
                            if (itgd.LstFormats != null)
                            {
                                foreach (ImageTirageData itd in itgd.LstFormats)
                                {
                                    // Returns from inside the loop, so later formats are not
                                    // looked at.
                                    return itd.Tirage.ImprimanteBorneId.HasValue;
                                }
                            }
                        }
                    }
                }
                return null;
            }
        }
       
        /// <summary>
        /// Keeps the formats App.IsTirageOk accepts and, once the order has a format, only those on
        /// the same side of the ImprimanteBorneId test as that format. Example: a first format with
        /// an id leaves only formats that have one.
        /// </summary>
        public List<Tirage> FiltrerTirages(List<Tirage> tiragesOuTemplates)
        {
            Boolean? imprimanteBorne = CmdForImprimanteBorne;
            List<Tirage> lstTir = new List<Tirage>();
            for (int y = 0; y < tiragesOuTemplates.Count; y ++)
            {
                Tirage tir = tiragesOuTemplates[y];
                if (imprimanteBorne != null)
                {
                    if (tir.ImprimanteBorneId.HasValue != imprimanteBorne)
                    {
                        continue;
                    }
                }
                if (App.IsTirageOk(tir))
                {
                    lstTir.Add(tir);
                }
            }
            return lstTir;
        }

        public Boolean IsSaisieTelAvailable
        {
            get
            {
                // Phone entry is shown only when the setting is on and the order's first format
                // has no ImprimanteBorneId.
                if (!TelriTia.Properties.Settings.Default.SHOW_SCREEN_TEL) return false;
                Boolean? cmdForImprimanteBorne = CmdForImprimanteBorne;
                if (cmdForImprimanteBorne != null && cmdForImprimanteBorne == true)
                    return false;
                return true;
            }
        }
        public Boolean IsSaisieNomAvailable
        {
            get
            {
                // Name entry follows the same rule with its own setting.
                if (!TelriTia.Properties.Settings.Default.SHOW_SCREEN_NAME_REF) return false;
                Boolean? cmdForImprimanteBorne = CmdForImprimanteBorne;

                if (cmdForImprimanteBorne != null && cmdForImprimanteBorne == true)
                    return false;
                return true;
            }
        }

        public bool IsImagesSelectionSkipped
        {
            get;
            set;
        }

        public bool IsTirage
        {
            get
            {
                return _typeCommande == Commande.TypeCommande.Tirage;
            }
        }

        /// <summary>
        /// Counts the waiting images when a waiting list exists, even an empty one, otherwise the
        /// print groups; 0 when neither is set.
        /// </summary>
        public int ImagesSelectionneesTirageCount
        {
            get
            {
                int tirCount = 0;
                if (_imagesSelectionneesTirageWaiting != null)
                {
                    tirCount += _imagesSelectionneesTirageWaiting.Count;
                }
                else
                {
                    if (_imagesSelectionneesTirage != null)
                    {
                        tirCount += _imagesSelectionneesTirage.Count;
                    }
                }
                return tirCount;
            }
        }

        /// <summary>
        /// Turns off the tracking of just-defined entries and makes sure a waiting list exists,
        /// keeping one already there, so ImagesSelectionneesWaitingOrNot returns it.
        /// </summary>
        public void ImagesSelectionneesTirageWaitingReload()
        {
            _ImageTirageDataJustDefined = null;
            if (_imagesSelectionneesTirageWaiting != null)
            {
                return;
            }
            _imagesSelectionneesTirageWaiting = new List<ImageFile>();
        }

        /// <summary>
        /// The waiting print list when one exists, otherwise the selection used by albums and
        /// templates.
        /// </summary>
        public List<ImageFile> ImagesSelectionneesWaitingOrNot
        {
            get
            {
                if (_imagesSelectionneesTirageWaiting != null)
                {
                    return _imagesSelectionneesTirageWaiting;
                }
                return _imagesSelectionnees;
                
            }
        }

        /// <summary>
        /// True for any entry while tracking is off, otherwise only for entries recorded by the
        /// last flush in TirageSelectionne.
        /// </summary>
        public bool tirageDataJustDefined (ImageTirageData data)
        {
            return _ImageTirageDataJustDefined == null || _ImageTirageDataJustDefined.Contains(data);
        }

        /// <summary>
        /// Callback for ImageUsedEnum: it may change the path passed by reference and returns false
        /// to stop the walk.
        /// </summary>
        public interface IImageUsedEnum
        {
            Boolean onImageUsed(ref String path);
        }

        #endregion
    }
}
