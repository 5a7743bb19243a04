/*
 * A WPF page in an order process that lists albums, prints or templates, shows details and prices
 * for the highlighted item, and writes the customer's choice into a shared order context. The
 * product type and filter passed to the constructor drive the rest. On Loaded the page reuses the
 * CommandeContext from its DataContext or creates one, narrows the global environment catalog with
 * the filter, fills the product bar, and reselects any item chosen earlier. Selection changes in
 * the bar fill the detail and price labels. A double click or a Next button stores the choice in
 * the context, empties the product bar and raises the next-step routed event. A MenuHandler is
 * created at the end of loading so the application can route Home and window closing through this
 * page, and it is cleared on unload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;
using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.TelriTia.Tools;
using System.ComponentModel;
using ProductBar=TelriTia.ProductBar;

namespace TelriTia
{
    /// <summary>
    /// Interaction logic for PageChoixAlbum.xaml
    /// </summary>
    public partial class PageChoixAlbum : Page, IMenuHandler, IDisposable
    {
        #region Enums

        /// <summary>
        /// Selects which catalog the page lists. No branch in the load or selection code handles
        /// UNDEF, so a page of that type fills no product bar and hides both detail grids.
        /// </summary>
        public enum TypeProduit
        {
            UNDEF,
            /// <summary>
            /// Value used when the parameterless constructor builds the page. Albums come from the
            /// environment album list, filtered by page orientation and texture.
            /// </summary>
            PHOTOBOOK,
            /// <summary>
            /// Prints come from App.ENVIRONNEMENT.Tirages. The order context narrows them first,
            /// then the FilterContext's format, paper and margin groups.
            /// </summary>
            PRINTS,
            /// <summary>
            /// Templates come from PbUtil according to the context's template group, then are
            /// filtered by format and paper group only. The filter passed for this type must be a
            /// FilterTemplateContext, because Loaded casts it to that type.
            /// </summary>
            TEMPLATES
        }
        #endregion


        #region Champs


        /// <summary>
        /// le contexte de la commande
        /// </summary>
        private CommandeContext _Contexte;
        /// <summary>
        /// Album sélectionné
        /// </summary>
        private AlbumPhotographe _AlbumSelectionne;
        /// <summary>
        /// Tirage sélectionné
        /// </summary>
        private Tirage _TirageSelectionne;
        /// <summary>
        /// Type de produit
        /// </summary>
        private TypeProduit _TypeProduit = TypeProduit.PHOTOBOOK;

        /// <summary>
        /// Set at the end of Loaded and cleared in Unloaded, so IMenuHandler reports a specific
        /// handler only while the page is loaded and built.
        /// </summary>
        private MenuHandler _menuHandler;

        /// <summary>
        /// Filter for prints and templates. Loaded reads its development type, format group, paper
        /// group and margin settings. For templates it is also cast to FilterTemplateContext to
        /// read the template group.
        /// </summary>
        private FilterContext _Filtre;

        /// <summary>
        /// Filter for photobooks. Loaded reads its development type, its orientation (portrait,
        /// landscape or square) and its texture to narrow the album list.
        /// </summary>
        private FilterAlbumContext _FiltreAlbum;

        #endregion

        #region Constructeurs

        /// <summary>
        /// Constructeur
        /// </summary>
        public PageChoixAlbum()
        {
            // Builds the controls declared in XAML. Every other constructor chains here before it
            // sets its own fields.
            InitializeComponent();
        }
        /// <summary>
        /// Constructeur en fonction du type de produit
        /// </summary>
        /// <param name="typeProduit">Type de produit à choisir</param>
        public PageChoixAlbum(TypeProduit typeProduit)
            : this()
        {
            // Only stored here. The Loaded handler reads it to choose the context type, the
            // translated texts, the filtering branch and the visible detail grid.
            this._TypeProduit = typeProduit;
        }

        /// <summary>
        /// Used for prints and templates. Loaded reads _Filtre for those two types.
        /// </summary>
        public PageChoixAlbum(TypeProduit typeProduit, FilterContext filtre)
            : this(typeProduit)
        {
            _Filtre = filtre;            
        }

        /// <summary>
        /// Used for photobooks. Loaded reads _FiltreAlbum for the PHOTOBOOK type.
        /// </summary>
        public PageChoixAlbum(TypeProduit typeProduit, FilterAlbumContext filtre)
            : this(typeProduit)
        {
            _FiltreAlbum = filtre;
        }

        /// <summary>
        /// Home action of the menu handler. App.HandleMessageChangementPage gets the event first.
        /// The page empties its product bar and clears image bindings only when the event comes
        /// back unhandled; a handled event leaves the page untouched.
        /// </summary>
        private void HomeHandler(object sender, RoutedEventArgs e)
        {
            App.HandleMessageChangementPage(_menuHandler, false, false, e, null);
            if (!e.Handled)
            {

                // Each control is checked for null before its bindings are cleared, so this
                // teardown runs even when some named elements are missing.
                productBarAlbums?.CleanProductBar();
                if (imgLogo != null)
                {
                    BindingOperations.ClearAllBindings(imgLogo);
                }
                if (imgMatiereAlbum != null)
                {
                    BindingOperations.ClearAllBindings(imgMatiereAlbum);
                }

                if (imgReliureAlbum != null)
                {
                    BindingOperations.ClearAllBindings(imgReliureAlbum);
                }

            }
        }        
        
        /// <summary>
        /// Closing action of the menu handler. It passes the window's CancelEventArgs and true as
        /// the third argument, where the Home action passes RoutedEventArgs and false.
        /// </summary>
        private void WindowClosing(object sender, CancelEventArgs e)
        {
            App.HandleMessageChangementPage(_menuHandler, false, true, null, e);
        }

        /// <summary>
        /// True only between the end of Loaded and Unloaded, the span in which _menuHandler is set.
        /// </summary>
        bool IMenuHandler.HasSpecificMenuHandler()
        {
            return _menuHandler != null;
        }

        /// <summary>
        /// Returns null outside that span; callers can check HasSpecificMenuHandler first.
        /// </summary>
        MenuHandler IMenuHandler.GetSpecificMenuHandler()
        {
            return _menuHandler;
        }

        public void Dispose()
        {
            // Only writes a debug line. HomeHandler, the Next handlers and Unloaded empty the
            // product bar and clear bindings; Dispose does not.
            DebugInfo.LogDebugInfo(" PageChoixAlbum : Dispose ");
        }

        #endregion

        #region Evènements


        /// <summary>
        /// Initialise la page à son chargement
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pageChoixAlbum_Loaded(object sender, RoutedEventArgs e)
        {
            // adapter page en fonction du mode
            if ( App.MODE == ParamHelper.ApplicationTarget.BORNE )
            {
                // Kiosk (BORNE) layout: the logo and header are hidden, the banner row shrinks to
                // 5 pixels, and the page gets a 3-pixel dark blue border.
                imgLogo.Visibility = Visibility.Hidden ;
                Header.Visibility = Visibility.Hidden;
                rowBandeau.Height = new GridLength(5);
                recBordure.Stroke = Brushes.DarkBlue;
                recBordure.StrokeThickness = 3;
            }
            else
            {
                // In other modes both redirect controls are hidden and the application logo is
                // loaded into imgLogo.
                redirectcontrol.Visibility = Visibility.Hidden;
                redirectcontrolTirage.Visibility = Visibility.Hidden;
                App.ExeLogoLoad(imgLogo);
            }
            // Reusing a context passed in as DataContext keeps earlier choices when the customer
            // comes back to this step. A new context of the matching order type is created only
            // when none is present.
            _Contexte = this.DataContext as CommandeContext;
            if (_Contexte == null)
            {
                if (_TypeProduit == TypeProduit.PHOTOBOOK)
                {
                    _Contexte = new CommandeContext(Commande.TypeCommande.PHOTOBOOK);
                }

                if (_TypeProduit == TypeProduit.PRINTS)
                {
                    _Contexte = new CommandeContext(Commande.TypeCommande.PRINTS);
                }

                if (_TypeProduit == TypeProduit.TEMPLATES)
                {
                    _Contexte = new CommandeContext(Commande.TypeCommande.TEMPLATES);
                }
            }

            // Photobooks take the development type from the album filter; prints and templates
            // take it from _Filtre. This overwrites any value already held by a reused context.
            if (_TypeProduit == TypeProduit.PHOTOBOOK)
            {
                _Contexte.typeDeveloppemnt = _FiltreAlbum.Developpement;
            }
            else if (_TypeProduit == TypeProduit.PRINTS)
            {
                _Contexte.typeDeveloppemnt = _Filtre.Developpement;
            }
            else if (_TypeProduit == TypeProduit.TEMPLATES)
            {
                _Contexte.typeDeveloppemnt = _Filtre.Developpement;
            }

            if (_TypeProduit == PageChoixAlbum.TypeProduit.TEMPLATES)
            {
                // The template group decides below whether calendar templates (group 1) or generic
                // templates are loaded.
                _Contexte.TypeTemplate = ((FilterTemplateContext)_Filtre).GroupeTypeTemplate;
            }

            // Translated in both modes, even though outside kiosk mode the control is hidden.
            redirectcontrol.Translate();

            // textes
            if (_TypeProduit == TypeProduit.PHOTOBOOK)
            {
                // Each product type uses its own translation key prefix for the titles:
                // PageChoixAlbum, PageChoixTirage or PageChoixTemplate.
                LabelTitrePagePartie1.Text = App.TRANSLATOR.GetTranslation("PageChoixAlbum.TitrePagePartie1");
                LabelTitrePagePartie2.Text = App.TRANSLATOR.GetTranslation("PageChoixAlbum.TitrePagePartie2");
                
            }
            if (_TypeProduit == TypeProduit.PRINTS)
            {
                LabelTitrePagePartie1.Text = App.TRANSLATOR.GetTranslation("PageChoixTirage.TitrePagePartie1");
                LabelTitrePagePartie2.Text = App.TRANSLATOR.GetTranslation("PageChoixTirage.TitrePagePartie2");

            }

            if (_TypeProduit == TypeProduit.TEMPLATES)
            {
                LabelTitrePagePartie1.Text = App.TRANSLATOR.GetTranslation("PageChoixTemplate.TitrePagePartie1");
                LabelTitrePagePartie2.Text = App.TRANSLATOR.GetTranslation("PageChoixTemplate.TitrePagePartie2");

            }

            // The album detail labels and album buttons are translated for every type. The print
            // and template buttons are translated only for their own types, just below.
            LabelMatiere.Content = App.TRANSLATOR.GetTranslation("PageChoixAlbum.LabelMatiere");
            LabelReliure.Content = App.TRANSLATOR.GetTranslation("PageChoixAlbum.LabelReliure");
            LabelDetailImpression.Content = App.TRANSLATOR.GetTranslation("PageChoixAlbum.LabelDetailImpression");
            LabelDetailDimensionAlbum.Content = App.TRANSLATOR.GetTranslation("PageChoixAlbum.LabelDetailDimensionAlbum");
            LabelDetailTaillePages.Content = App.TRANSLATOR.GetTranslation("PageChoixAlbum.LabelDetailTaillePages");
            LabelDetailNbFeuilles.Content = App.TRANSLATOR.GetTranslation("PageChoixAlbum.LabelDetailNbFeuilles");
            LabelDetailNbPhotos.Content = App.TRANSLATOR.GetTranslation("PageChoixAlbum.LabelDetailNbPhotos");
            BtnPrecedent.Content = App.TRANSLATOR.GetTranslation("PageChoixAlbum.BtnPrecedent");
            BtnSuivant.Content = App.TRANSLATOR.GetTranslation("PageChoixAlbum.BtnSuivant");

            if (_TypeProduit == TypeProduit.PRINTS)
            {
                BtnPrecedentTirage.Content = App.TRANSLATOR.GetTranslation("PageChoixTirage.BtnPrecedent");
                BtnSuivantTirage.Content = App.TRANSLATOR.GetTranslation("PageChoixTirage.BtnSuivant");
            }

            if (_TypeProduit == TypeProduit.TEMPLATES)
            {
                BtnPrecedentTirage.Content = App.TRANSLATOR.GetTranslation("PageChoixTemplate.BtnPrecedent");
                BtnSuivantTirage.Content = App.TRANSLATOR.GetTranslation("PageChoixTemplate.BtnSuivant");
            }


            // affichage détail                
            grdDetailAlbum.Visibility = (_TypeProduit == TypeProduit.PHOTOBOOK) ? Visibility.Visible : Visibility.Hidden;
            // With the line above, photobooks show the album grid and prints and templates show
            // the print grid. UNDEF leaves both hidden.
            grdDetailTirage.Visibility = ((_TypeProduit == TypeProduit.PRINTS) || (_TypeProduit == TypeProduit.TEMPLATES)) ? Visibility.Visible : Visibility.Hidden;

            // pour les albums : filtrage par format 
            if (_TypeProduit == TypeProduit.PHOTOBOOK)
            {
                // Puts the bar in album mode; the items added below are ProductItemAlbum.
                productBarAlbums.ProductType = ProductBar.ProductBar.ProductTypes.ALBUM;

                // Starts empty, and the switch has no default branch. A format value outside the
                // three cases therefore lists no album.
                List<AlbumPhotographe> albums = new List<AlbumPhotographe>();
                // Orientation compares page width with height. For example, 20x30 is portrait,
                // 30x20 is landscape and 30x30 is square.
                switch (_FiltreAlbum.FormatAlbum)
                {
                    case TypeFormatAlbum.PORTRAIT:                       
                        albums = App.ENVIRONNEMENT.Albums.FindAll(alb => alb.LargeurPage < alb.HauteurPage);
                        break;
                    case TypeFormatAlbum.PAYSAGE:
                        albums = App.ENVIRONNEMENT.Albums.FindAll(alb => alb.LargeurPage > alb.HauteurPage);
                        break;

                    case TypeFormatAlbum.CARRE:
                        albums = App.ENVIRONNEMENT.Albums.FindAll(alb => alb.LargeurPage == alb.HauteurPage);
                        break;
                }

                // Filtre sur la texture
                if(_FiltreAlbum.Texture == Textures.STANDARD)
                {
                    // Only STANDARD or SOUPLE narrow the list further. Any other texture value
                    // keeps every album of the chosen orientation.
                    albums = albums.FindAll(alb => alb.AlbNorTexture == AlbumZenrotix.Texture.STANDARD);
                }
                
                if(_FiltreAlbum.Texture == Textures.SOUPLE)
                {
                    albums = albums.FindAll(alb => alb.AlbNorTexture == AlbumZenrotix.Texture.SOUPLE);
                }

                // Position of the item in the bar. It grows only when an album is actually added,
                // so positions stay consecutive when albums are skipped.
                int cpt = 0;
                foreach (var album in albums)
                {

                    var couverture = App.ENVIRONNEMENT.Couvertures.Find(c => c.Id == album.CouvertureId);
                    var matiere = App.ENVIRONNEMENT.CouleursMatieres.Find(cm => cm.Id == album.CouleurMatiereId);
                    // An album is left out when its cover or its material colour cannot be found
                    // in the environment, because both images are needed to build the item.
                    if (couverture != null && matiere!= null)
                    {
                        // The cover's HD thumbnail becomes the product image and the material
                        // image becomes the small logo. The paths must be absolute, or the Uri
                        // constructor throws.
                        Uri imageProduit = new Uri(AlbumHelper.GetBitmapPath(couverture.ImageHD.VignetteId), UriKind.Absolute);
                        Uri imageLogo = new Uri(AlbumHelper.GetBitmapPath(matiere.Image.VignetteId), UriKind.Absolute);

                        // Ajout le produit dans la liste
                        ProductBar.ProductItemAlbum productItem = new ProductBar.ProductItemAlbum(Convert.ToString(album.AlbumPhotographeId), imageProduit, string.Format(App.TRANSLATOR.GetTranslation("PageChoixAlbum.NbPhotosMaxiAlbum"), album.NombrePhotosMaxi), imageLogo, cpt, App.TRANSLATOR.GetTranslation("PageChoixAlbum.LabelMatiere"));
                        // The item id is the album id as a string, and its label shows the album's
                        // maximum photo count. The selection handlers turn the id back into an int
                        // with Convert.ToInt32.
                        productBarAlbums.ProductItemCollection.Add(productItem);

                        cpt++;
                    }

                }

            }

            // sélection du produit si c'est le même produit qui avait été sélectionné (retour en arrière)
            if ((_TypeProduit == TypeProduit.PHOTOBOOK) && (_Contexte.ProduitSelectionne != null))
            {
                // When the customer returns to this step, this reselects the album stored in the
                // context by matching its id as a string. The first matching item wins.
                var productstr = Convert.ToString(_Contexte.ProduitSelectionne.AlbumPhotographeId);
                foreach (ProductBar.ProductItem productItem in productBarAlbums.ProductItemCollection)
                {
                    if (productItem.Id == productstr)
                    {
                        productBarAlbums.SelectionItem(productItem);
                        break;
                    }
                }
            }


            // pour les tirages : filtrage par format et par papier
            if (_TypeProduit == TypeProduit.PRINTS)
            {
                // Prints use the TIRAGE bar mode; templates below use it too.
                productBarAlbums.ProductType = ProductBar.ProductBar.ProductTypes.TIRAGE;

                int nombreFormats = 0;

                // The context narrows the environment's prints first, then the filter applies. A
                // null format or paper group imposes no constraint. Margins are compared only when
                // the filter has more than one margin group; with NombreGroupeMarges = 1, prints
                // with and without margins both pass.
                var tirages = _Contexte.FiltrerTirages(App.ENVIRONNEMENT.Tirages);

                tirages = tirages.FindAll(trg =>
                ((_Filtre.GroupeFormat == null) || (trg.NumeroGroupeFormat == _Filtre.GroupeFormat.NumeroRessource))
                 && ((_Filtre.GroupeTypePapier == null) || (trg.NumeroGroupePapier == _Filtre.GroupeTypePapier.NumeroRessource))
                 && (_Filtre.NombreGroupeMarges <= 1 || (trg.AvecMarges == _Filtre.Marges)));


                foreach (var tirage in tirages)
                {
                    // A print with no matching image entry is skipped, and nombreFormats, the item
                    // position, does not advance for it.
                    var image = App.ENVIRONNEMENT.ImageTirages.Find(c => c.Id == tirage.IdImageTirage);
                    if (image != null)
                    {
                        // The SD thumbnail is the image shown in the bar for this item.
                        Uri imageProduit = new Uri(AlbumHelper.GetBitmapPath(image.ImageSD.VignetteId), UriKind.Absolute);
                        Uri imageLogo = new Uri(AlbumHelper.GetBitmapPath(image.ImageHD.VignetteId), UriKind.Absolute);

                        // The display name is built from the prefix, width and length. The flag
                        // passed is the inverse of MasquerFormatTirage.
                        var nomTirage = PbUtil.FormatNomTirage(tirage.Prefixe, tirage.Largeur, tirage.Longueur, !tirage.MasquerFormatTirage);

                        // Ajout le produit dans la liste
                        ProductBar.ProductItemTirage productItem = new ProductBar.ProductItemTirage(Convert.ToString(tirage.Id), imageProduit, nomTirage, nombreFormats);
                        // The item id is the print id as a string, read back by the selection
                        // handlers.
                        productBarAlbums.ProductItemCollection.Add(productItem);

                        nombreFormats++;
                    }
                }
            }

            if (_TypeProduit == TypeProduit.TEMPLATES)
            {
                // Templates share the TIRAGE bar mode and ProductItemTirage items with prints.
                productBarAlbums.ProductType = ProductBar.ProductBar.ProductTypes.TIRAGE;

                int nombreFormats = 0;

                List<Tirage> templates;
                // Pour Calendrier
                if (_Contexte.TypeTemplate == 1)
                {
                    // Template group 1 loads calendar templates for the context's calendar month
                    // setting. Every other group goes through PbUtil.GetTemplates.
                    templates = PbUtil.GetTemplatesCalendrier(_Contexte.CmdTptCalendrierMois);
                }
                else
                {
                    templates = PbUtil.GetTemplates(_Contexte.TypeTemplate);
                }

                // Same format and paper conditions as for prints, but with no margin condition and
                // no FiltrerTirages step from the context.
                var tirages = templates.FindAll(trg =>
                ((_Filtre.GroupeFormat == null) || (trg.NumeroGroupeFormat == _Filtre.GroupeFormat.NumeroRessource))
                 && ((_Filtre.GroupeTypePapier == null) || (trg.NumeroGroupePapier == _Filtre.GroupeTypePapier.NumeroRessource)));

                foreach (var tirage in tirages)
                {
                    // Template images come from ImageTemplates rather than ImageTirages. A
                    // template without an image is skipped and does not advance the position
                    // counter.
                    var image = App.ENVIRONNEMENT.ImageTemplates.Find(c => c.Id == tirage.IdImageTirage);
                    if (image != null)
                    {
                        Uri imageProduit = new Uri(AlbumHelper.GetBitmapPath(image.ImageSD.VignetteId), UriKind.Absolute);
                        Uri imageLogo = new Uri(AlbumHelper.GetBitmapPath(image.ImageHD.VignetteId), UriKind.Absolute);

                        var nomTirage = PbUtil.FormatNomTirage(tirage.Prefixe, tirage.Largeur, tirage.Longueur, !tirage.MasquerFormatTirage);

                        // Ajout le produit dans la liste
                        ProductBar.ProductItemTirage productItem = new ProductBar.ProductItemTirage(Convert.ToString(tirage.Id), imageProduit, nomTirage, nombreFormats);
                        productBarAlbums.ProductItemCollection.Add(productItem);

                        nombreFormats++;
                    }
                }
            }

            if ((_TypeProduit == TypeProduit.PRINTS) || (_TypeProduit == TypeProduit.TEMPLATES))
            {
                // sélection du produit si c'est le même produit qui avait été sélectionné (retour en arrière)
                if (_Contexte.TirageSelectionne != null)
                {
                    // Prints and templates share this reselection. The context's TirageSelectionne
                    // id, as a string, is matched against the bar items and the first match is
                    // selected.
                    var productstr = Convert.ToString(_Contexte.TirageSelectionne.Id);
                    foreach (ProductBar.ProductItem productItem in productBarAlbums.ProductItemCollection)
                    {
                        if (productItem.Id == productstr)
                        {
                            productBarAlbums.SelectionItem(productItem);
                            break;
                        }
                    }
                }
            }

            // Created last, so Home and closing route through this page only after the bar and
            // labels are set up.
            _menuHandler = new MenuHandler();
            _menuHandler.Home = HomeHandler;
            _menuHandler.Closing = WindowClosing;
        }

        /// <summary>
        /// Evènement de changement d'item sélectionné dans le produit bar
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void productBarAlbums_EventProductItemChanged(object sender, ProductBar.SelectedProductItemChangedEventArgs e)
        {
            // Item ids are the numeric strings built in Loaded. The id is looked up in the catalog
            // for the current product type, and its details and prices fill the matching detail
            // grid.
            int id = Convert.ToInt32(e.SelectedProductItem.Id);

            // albums
            if (_TypeProduit == TypeProduit.PHOTOBOOK)
            {
                // sélection de l'album et affichage du détail
                _AlbumSelectionne = App.ENVIRONNEMENT.Albums.Find(a => a.AlbumPhotographeId == id);

                // If the id is not found, the album detail labels keep their previous content.
                if (_AlbumSelectionne != null)
                {
                    //image de la matière et de la reliure
                    var couleurMatiere = App.ENVIRONNEMENT.CouleursMatieres.Find(cm => cm.Id == _AlbumSelectionne.CouleurMatiereId);
                    if (couleurMatiere != null)
                    {
                        // The material swatch is replaced only when the colour is found; otherwise
                        // the previous image stays.
                        imgMatiereAlbum.Source = AlbumHelper.GetBitmapFrame(couleurMatiere.Image.VignetteId);
                    }

                    var reliure = App.ENVIRONNEMENT.Reliures.Find(r => r.Id == _AlbumSelectionne.ReliureId);
                    if (reliure != null)
                    {
                        // Bindings on the previous binding image are cleared before the new image
                        // replaces it.
                        if (imgReliureAlbum.Source != null)
                        {
                            BindingOperations.ClearAllBindings(imgReliureAlbum.Source);
                        }

                        imgReliureAlbum.Source = AlbumHelper.GetBitmapFrame(reliure.Image.VignetteId);
                    }

                    var couverture = App.ENVIRONNEMENT.Couvertures.Find(c => c.Id == _AlbumSelectionne.CouvertureId);
                    var dimensionsCouverture = new System.Windows.Size(_AlbumSelectionne.LargeurPage, _AlbumSelectionne.HauteurPage);
                    // Background ranges are looked up by a Size key made of the page width and
                    // height.
                    var listeGammel = App.ENVIRONNEMENT.GammesFond[dimensionsCouverture];

                    var gammeFond = listeGammel.Find(gf => gf.Id == _AlbumSelectionne.GammeFondId);                    

                    //le titre de l'album et ses détails      
                    LabelTitreDetailAlbum.Content = _AlbumSelectionne.NomAlbumPhotographe;
                    LabelDetailMatiereValue.Content = _AlbumSelectionne.CouleurMatierePhotographe;
                    LabelDetailReliureValue.Content = _AlbumSelectionne.TypeReliurePhotographe;

                    LabelDetailReliureDescriptionValue.Content = _AlbumSelectionne.DescriptionReliurePhotographe;
                    LabelDetailDescriptionAlbumValue.Content = _AlbumSelectionne.DescriptionAlbumPhotographe;
                    // Fits the album title into the label's rendered size. The same call runs
                    // again on every SizeChanged.
                    WpfUtil.AutoSizeLabel(LabelTitreDetailAlbum, 20, LabelTitreDetailAlbum.RenderSize);

                    string impression = "";
                    if (_AlbumSelectionne.RectoVerso)
                    {
                        // Recto-verso albums show the double-sided text; all others show the
                        // single-sided text.
                        impression = impression + App.TRANSLATOR.GetTranslation("PageChoixAlbum.LabelDetailImpressionValue.RectoVerso");
                    }
                    else
                    {
                        impression = impression + App.TRANSLATOR.GetTranslation("PageChoixAlbum.LabelDetailImpressionValue.SimpleFace");
                    }

                    LabelDetailImpressionValue.Content = impression;


                    // A positive spine thickness is shown as a third value. Zero or less uses the
                    // variable-thickness text with only two dimensions. Sizes are always written
                    // smaller first, so 30x20 and 20x30 both read as 20 by 30.
                    if (_AlbumSelectionne.EpaisseurDos > 0)
                    {
                        LabelDetailDimensionAlbumValue.Content = string.Format(App.TRANSLATOR.GetTranslation("PageChoixAlbum.LabelDetailDimensionAlbumValue"),
                            Math.Min(_AlbumSelectionne.LargeurCouverture, _AlbumSelectionne.HauteurCouverture),
                            Math.Max(_AlbumSelectionne.LargeurCouverture, _AlbumSelectionne.HauteurCouverture),
                            _AlbumSelectionne.EpaisseurDos);
                    }
                    else
                    {
                        LabelDetailDimensionAlbumValue.Content = string.Format(App.TRANSLATOR.GetTranslation("PageChoixAlbum.LabelDetailDimensionAlbumValueEpaisseurVariable"),
                            Math.Min(_AlbumSelectionne.LargeurCouverture, _AlbumSelectionne.HauteurCouverture),
                            Math.Max(_AlbumSelectionne.LargeurCouverture, _AlbumSelectionne.HauteurCouverture));
                    }

                    LabelDetailTaillePagesValue.Content = string.Format(App.TRANSLATOR.GetTranslation("PageChoixAlbum.LabelDetailTaillePagesValue"),
                                                                         Math.Min(_AlbumSelectionne.LargeurPage, _AlbumSelectionne.HauteurPage),
                                                                         Math.Max(_AlbumSelectionne.LargeurPage, _AlbumSelectionne.HauteurPage));
                    int nombrePagesMini = _AlbumSelectionne.NombrePagesMini;
                    int nombrePagesMaxi = _AlbumSelectionne.NombrePagesMaxi;
                    // A recto-verso sheet carries two pages, so the page range is halved with
                    // integer division. For example, 20 to 61 pages becomes 10 to 30 sheets.
                    if (_AlbumSelectionne.RectoVerso)
                    {
                        nombrePagesMini /= 2;
                        nombrePagesMaxi /= 2;
                    }
                    // si min == max pas besoin d'utiliser un intervalle

                    if (nombrePagesMini == nombrePagesMaxi) {
                        // A single number is shown when the minimum equals the maximum, otherwise
                        // a translated range. The photo count below follows the same rule.
                        LabelDetailNbFeuillesValue.Content = nombrePagesMini;
                    } else {
                        LabelDetailNbFeuillesValue.Content = string.Format(App.TRANSLATOR.GetTranslation("PageChoixAlbum.LabelDetailNbFeuillesValue"), nombrePagesMini, nombrePagesMaxi);
                    }

                    if (_AlbumSelectionne.NombrePhotosMini == _AlbumSelectionne.NombrePhotosMaxi)
                    {
                        LabelDetailNbPhotosValue.Content = _AlbumSelectionne.NombrePhotosMini;
                    } else {
                        LabelDetailNbPhotosValue.Content = string.Format(App.TRANSLATOR.GetTranslation("PageChoixAlbum.LabelDetailNbPhotosValue"), _AlbumSelectionne.NombrePhotosMini, _AlbumSelectionne.NombrePhotosMaxi);
                    }


                    //affichage tarif                
                    PrixAlbum prixAlbum = null;
                    // The label is cleared first, so an album without a base price shows none. The
                    // base price is the quantity-1 entry that is not an extra-page tariff.
                    LabelPrixAlbum.Content = null;
                    if (App.ENVIRONNEMENT.PrixAlbums != null && App.ENVIRONNEMENT.PrixAlbums.ContainsKey(_AlbumSelectionne.AlbumPhotographeId))
                    {
                        if (App.ENVIRONNEMENT.PrixAlbums[_AlbumSelectionne.AlbumPhotographeId].Exists(pa => !pa.EstTarifPageSupplementaire && pa.QuantiteMinimale == 1))
                        {
                            prixAlbum = App.ENVIRONNEMENT.PrixAlbums[_AlbumSelectionne.AlbumPhotographeId].Find(pa => !pa.EstTarifPageSupplementaire && pa.QuantiteMinimale == 1);
                            if (prixAlbum != null)
                            {
                                string Prix = "";
                                if (prixAlbum.TypeDeTarif == Tarif.TypeTarif.ENPACKS)
                                {
                                    // A pack tariff shows its cost as an integer pack count
                                    // through the CoutEnPacks text.
                                    int cout = Convert.ToInt32(prixAlbum.Cout);
                                    Prix = string.Format(App.TRANSLATOR.GetTranslation("PageChoixAlbum.LabelPrixAlbum.CoutEnPacks"), cout);
                                    
                                }
                                else
                                {
                                    // A monetary tariff is formatted as currency by the
                                    // translator.
                                    Prix = App.TRANSLATOR.Format("{0:C}", prixAlbum.Cout);
                                }
                                // The label combines the album's minimum page count, taken as
                                // stored and not halved for recto-verso, with the base price.
                                LabelPrixAlbum.Content = string.Format(App.TRANSLATOR.GetTranslation("PageChoixAlbum.LabelPrixAlbum"), _AlbumSelectionne.NombrePagesMini, Prix);
                            }
                            else
                            {
                                LabelPrixAlbum.Content = null;
                            }
                        }
                    }

                    //affichage prix page
                    var prixPage = (App.ENVIRONNEMENT.PrixAlbums != null && App.ENVIRONNEMENT.PrixAlbums.ContainsKey(_AlbumSelectionne.AlbumPhotographeId))
                        ? App.ENVIRONNEMENT.PrixAlbums[_AlbumSelectionne.AlbumPhotographeId].Find(pa => pa.EstTarifPageSupplementaire && pa.QuantiteMinimale == 1)
                        : null;
                    // The extra-page price is the quantity-1 entry flagged as a page supplement.
                    // Its display follows the base price's tariff type when a base price exists,
                    // and its own type otherwise. So a pack-priced album also shows its page price
                    // as packs.
                    if (prixPage != null)
                    {
                        string Prix = "";
                        if ((prixAlbum ?? prixPage).TypeDeTarif == Tarif.TypeTarif.ENPACKS)
                        {
                            int cout = Convert.ToInt32(prixPage.Cout);
                            Prix = string.Format(App.TRANSLATOR.GetTranslation("PageChoixAlbum.LabelPrixAlbum.CoutEnPacks"), cout);

                        }
                        else
                        {
                            Prix = App.TRANSLATOR.Format("{0:C}", prixPage.Cout);
                        }
                        LabelPrixPage.Content = string.Format(App.TRANSLATOR.GetTranslation("PageChoixAlbum.LabelPrixPage"), Prix);
                    }
                    else
                    {
                        // Without an extra-page tariff the page price label is emptied.
                        LabelPrixPage.Content = null;
                    }
                }
            }            


            // tirages et templates
            if (_TypeProduit == TypeProduit.PRINTS)
            {
                // sélection du tirage et affichage du détail
                _TirageSelectionne = App.ENVIRONNEMENT.Tirages.Find(t => t.Id == id);

                // If the print id is not found, the print detail labels keep their previous
                // content.
                if (_TirageSelectionne != null)
                {
                    // nom du tirage et description
                    LabelTitreDetailTirage.Content = _TirageSelectionne.MasquerFormatTirage ? _TirageSelectionne.Prefixe : _TirageSelectionne.NomSimple;
                    LabelDescriptionTirage.Content = _TirageSelectionne.Description;
                    WpfUtil.AutoSizeLabel(LabelTitreDetailTirage, 20, LabelTitreDetailTirage.RenderSize);

                    //affichage tarif                
                    Tarif prixTirageMasque = null;
                    // Cleared first, so a print without a quantity-1 tariff shows no headline
                    // price. The headline uses the first tariff that starts at quantity 1, and
                    // passes its minimum and maximum quantities plus either the pack count or the
                    // price into the translation.
                    LabelPrixTirage.Content = null;
                    if (App.ENVIRONNEMENT.TarifsTirages != null && App.ENVIRONNEMENT.TarifsTirages.ContainsKey(_TirageSelectionne.Id))
                    {
                        if (App.ENVIRONNEMENT.TarifsTirages[_TirageSelectionne.Id].Exists(tt => tt.QuantiteMinimale == 1))
                        {
                            prixTirageMasque = App.ENVIRONNEMENT.TarifsTirages[_TirageSelectionne.Id].Find(tt => tt.QuantiteMinimale == 1);
                            if (prixTirageMasque != null)
                            {
                                string Prix = "";

                                if (prixTirageMasque.TypeDeTarif == Tarif.TypeTarif.ENPACKS)
                                {
                                    // The pack cost is turned into an integer count before
                                    // formatting.
                                    int pack = Convert.ToInt32(prixTirageMasque.CoutEnPacks);
                                    Prix = App.TRANSLATOR.GetTranslation("PageChoixTirage.LabelPrixTirage.CoutEnPacks", 
                                                                        prixTirageMasque.QuantiteMinimale, 
                                                                        prixTirageMasque.QuantiteMaximale, 
                                                                        pack);
                                }
                                else
                                {
                                    Prix = App.TRANSLATOR.GetTranslation("PageChoixTirage.LabelPrixTirage.CoutEnPrix", 
                                                                        prixTirageMasque.QuantiteMinimale, 
                                                                        prixTirageMasque.QuantiteMaximale, 
                                                                        prixTirageMasque.CoutEnPrix);
                                }
                                
                                LabelPrixTirage.Content = Prix;
                            }
                            else
                            {
                                LabelPrixTirage.Content = null;
                            }                           
                        }
                    }

                    // The detail block lists each tariff whose minimum quantity is at least 1, one
                    // per line, in list order. It stops after four lines: with six tiers, only the
                    // first four appear.
                    var listetariftirage = (App.ENVIRONNEMENT.TarifsTirages != null && App.ENVIRONNEMENT.TarifsTirages.ContainsKey(_TirageSelectionne.Id))
                        ? App.ENVIRONNEMENT.TarifsTirages[_TirageSelectionne.Id].FindAll(tt => tt.QuantiteMinimale >= 1)
                        : null;
                    if (listetariftirage != null)
                    {
                        string Prix = "";
                        var cpt = 0;
                        foreach (var tariftirage in listetariftirage)
                        {                            
                            if (Prix != "")
                            {
                                // A line break goes only between entries, so the text never ends
                                // with an empty line.
                                Prix += "\r\n";
                            }
                            // Each line uses the headline tariff's type when there is a headline
                            // tariff, and the line's own type otherwise, so all lines share one
                            // format in that case.
                            if ((prixTirageMasque ?? tariftirage).TypeDeTarif == Tarif.TypeTarif.ENPACKS)
                            {
                                int pack = Convert.ToInt32(tariftirage.CoutEnPacks);
                                Prix += App.TRANSLATOR.GetTranslation("PageChoixTirage.LabelPrixTirage.CoutEnPacksCourt", tariftirage.QuantiteMinimale, tariftirage.QuantiteMaximale, pack);
                            }
                            else
                            {
                                Prix += App.TRANSLATOR.GetTranslation("PageChoixTirage.LabelPrixTirage.CoutEnPrixCourt", tariftirage.QuantiteMinimale, tariftirage.QuantiteMaximale, tariftirage.CoutEnPrix);
                            }
                            cpt++;
                            if(cpt >= 4)
                            {
                                break;
                            }
                        }

                        LabelPrixTirageDetail.Content = Prix;
                    }else{
                        // Without a tariff list for this print, the detail block is emptied.
                        LabelPrixTirageDetail.Content = null;
                    }
                    

                }
            }

            if (_TypeProduit == TypeProduit.TEMPLATES)
            {
                // sélection du tirage et affichage du détail
                _TirageSelectionne = App.ENVIRONNEMENT.Templates.Find(t => t.Id == id);

                if (_TirageSelectionne != null)
                {
                    // nom du tirage et description
                    LabelTitreDetailTirage.Content = _TirageSelectionne.MasquerFormatTirage ? _TirageSelectionne.Prefixe : _TirageSelectionne.NomSimple;
                    LabelDescriptionTirage.Content = _TirageSelectionne.Description;
                    WpfUtil.AutoSizeLabel(LabelTitreDetailTirage, 20, LabelTitreDetailTirage.RenderSize);

                    //affichage tarif                
                    Tarif prixTirageMasque = null;
                    LabelPrixTirage.Content = null;
                    // Headline price: the first template tariff starting at quantity 1, shown with
                    // the pack or price text.
                    if (App.ENVIRONNEMENT.TarifsTemplates != null && App.ENVIRONNEMENT.TarifsTemplates.ContainsKey(_TirageSelectionne.Id))
                    {
                        if (App.ENVIRONNEMENT.TarifsTemplates[_TirageSelectionne.Id].Exists(tt => tt.QuantiteMinimale == 1))
                        {
                            prixTirageMasque = App.ENVIRONNEMENT.TarifsTemplates[_TirageSelectionne.Id].Find(tt => tt.QuantiteMinimale == 1);
                            if (prixTirageMasque != null)
                            {
                                string Prix = "";

                                if (prixTirageMasque.TypeDeTarif == Tarif.TypeTarif.ENPACKS)
                                {
                                    int pack = Convert.ToInt32(prixTirageMasque.CoutEnPacks);
                                    Prix = App.TRANSLATOR.GetTranslation("PageChoixTirage.LabelPrixTirage.CoutEnPacks",
                                                                        prixTirageMasque.QuantiteMinimale,
                                                                        prixTirageMasque.QuantiteMaximale,
                                                                        pack);
                                }
                                else
                                {
                                    Prix = App.TRANSLATOR.GetTranslation("PageChoixTirage.LabelPrixTirage.CoutEnPrix",
                                                                        prixTirageMasque.QuantiteMinimale,
                                                                        prixTirageMasque.QuantiteMaximale,
                                                                        prixTirageMasque.CoutEnPrix);
                                }

                                LabelPrixTirage.Content = Prix;
                            }
                            else
                            {
                                LabelPrixTirage.Content = null;
                            }
                        }
                    }


                    // At most four tariff lines with a minimum quantity of at least 1, formatted
                    // as for prints.
                    var listetariftirage = (App.ENVIRONNEMENT.TarifsTemplates != null && App.ENVIRONNEMENT.TarifsTemplates.ContainsKey(_TirageSelectionne.Id))
                        ? App.ENVIRONNEMENT.TarifsTemplates[_TirageSelectionne.Id].FindAll(tt => tt.QuantiteMinimale >= 1)
                        : null;
                    if (listetariftirage != null)
                    {
                        string Prix = "";
                        var cpt = 0;
                        foreach (var tariftirage in listetariftirage)
                        {
                            if (Prix != "")
                            {
                                Prix += "\r\n";
                            }
                            if ((prixTirageMasque ?? tariftirage).TypeDeTarif == Tarif.TypeTarif.ENPACKS)
                            {
                                int pack = Convert.ToInt32(tariftirage.CoutEnPacks);
                                Prix += App.TRANSLATOR.GetTranslation("PageChoixTirage.LabelPrixTirage.CoutEnPacksCourt", tariftirage.QuantiteMinimale, tariftirage.QuantiteMaximale, pack);
                            }
                            else
                            {
                                Prix += App.TRANSLATOR.GetTranslation("PageChoixTirage.LabelPrixTirage.CoutEnPrixCourt", tariftirage.QuantiteMinimale, tariftirage.QuantiteMaximale, tariftirage.CoutEnPrix);
                            }
                            cpt++;
                            if (cpt >= 4)
                            {
                                break;
                            }
                        }

                        LabelPrixTirageDetail.Content = Prix;
                    }
                    else
                    {
                        // Without template tariffs, the detail block is emptied.
                        LabelPrixTirageDetail.Content = null;
                    }


                }
            }
        }

        /// <summary>
        /// Evènement de double-click sur un tirage dans la galerie
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void productBarAlbums_EventProductItemDoubleClicked(object sender, ProductBar.SelectedProductItemDoubleClickedEventArgs e)
        {
            // The item is looked up again here instead of relying on the selection handler. Then
            // the matching Next handler is called directly with null sender and arguments, which
            // those handlers never read.
            int id = Convert.ToInt32(e.SelectedProductItem.Id);


            // albums
            if (_TypeProduit == TypeProduit.PHOTOBOOK)
            {
                // sélection de l'album et passage à l'étape suivante
                _AlbumSelectionne = App.ENVIRONNEMENT.Albums.Find(a => a.AlbumPhotographeId == id);

                // If the album is not found nothing happens, and the page stays on this step.
                if (_AlbumSelectionne != null)
                {
                    BtnSuivant_Click(null, null);
                }
            }

            // tirages et templates
            if (_TypeProduit == TypeProduit.PRINTS)
            {
                // sélection du tirage et passage à l'étape suivante
                _TirageSelectionne = App.ENVIRONNEMENT.Tirages.Find(t => t.Id == id);

                if (_TirageSelectionne != null)
                {
                    // Prints and templates both go through BtnSuivantTirage_Click, which only
                    // stores the choice and moves on.
                    BtnSuivantTirage_Click(null, null);
                }
            }

            if (_TypeProduit == TypeProduit.TEMPLATES)
            {
                // sélection du tirage et passage à l'étape suivante
                _TirageSelectionne = App.ENVIRONNEMENT.Templates.Find(t => t.Id == id);

                if (_TirageSelectionne != null)
                {
                    BtnSuivantTirage_Click(null, null);
                }
            }
        }



        #endregion


        #region Boutons


        /// <summary>
        /// Retour page précédente
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnPrecedent_Click(object sender, RoutedEventArgs e)
        {
            // Asks the process controller to go back by raising its previous-step routed event
            // from this page. The context is not changed.
            this.RaiseEvent(new RoutedEventArgs(TelriTia.ProcessController.AbstractProcessController.PreviousStepEvent));
        }

        /// <summary>
        /// Validation de la sélection et passage à l'étape suivante
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnSuivant_Click(object sender, RoutedEventArgs e)
        {
            // An album must already be set, by a selection or a double click. When it differs from
            // the album stored in the context, every layout choice derived from the old album is
            // reset and regeneration is flagged. Choosing the same album again keeps them.
            if (_TypeProduit == TypeProduit.PHOTOBOOK)
            {
                //si changement de produit album
                if (_Contexte.ProduitSelectionne != null && _Contexte.ProduitSelectionne.AlbumPhotographeId != _AlbumSelectionne.AlbumPhotographeId)
                {
                    // The background range, background, photos per page, page count, page models
                    // and page data all belong to the previous album, so they are emptied.
                    _Contexte.GammeFondSelectionnee = null;
                    _Contexte.FondSelectionne = null;
                    _Contexte.NombrePhotosParPage = 0;
                    _Contexte.NombrePages = 0;
                    _Contexte.ModelePages = new List<int>();
                    _Contexte.PagesAlbum = new List<PageAlbumData>();
                    _Contexte.GenerationNecessaire = true;
                }

                // Stored only after the comparison above, because that comparison needs the old
                // album.
                _Contexte.ProduitSelectionne = _AlbumSelectionne;

                // Si l'image de la première page n'est pas une des images sélectionnées, on dispose l'image de la première page
                if (_Contexte.ImagesSelectionnees != null && _Contexte.ImagePremierePage != null && !_Contexte.ImagesSelectionnees.Contains(_Contexte.ImagePremierePage))
                {
                    // The first-page image is disposed only when it is not among the selected
                    // images, so those selected images are kept.
                    _Contexte.ImagePremierePage.Dispose();
                    _Contexte.ImagePremierePage = null;
                }

                // Si la première page n'est pas autorisée sur cet album, on met également l'image en null
                if (!_AlbumSelectionne.PhotoEn1erePage && _Contexte.ImagePremierePage != null)
                {
                    // For an album that allows no photo on the first page, the reference is
                    // dropped without disposing it.
                    _Contexte.ImagePremierePage = null;
                }
            }

            if (_TypeProduit == TypeProduit.PRINTS)
            {
                // Prints and templates only store the chosen item in the context.
                _Contexte.TirageSelectionne = _TirageSelectionne;
            }

            if (_TypeProduit == TypeProduit.TEMPLATES)
            {
                _Contexte.TirageSelectionne = _TirageSelectionne;
            }

            // The bar is emptied before the step changes. The choice is already in the context
            // when NextStepEvent is raised, so the next step can read it there.
            productBarAlbums.CleanProductBar();
            this.RaiseEvent(new RoutedEventArgs(TelriTia.ProcessController.AbstractProcessController.NextStepEvent));
        }

        /// <summary>
        /// Validation de la sélection d'un tirage et passage à l'étape suivante
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnSuivantTirage_Click(object sender, RoutedEventArgs e)
        {

            // Shared Next action for prints and templates: stores the chosen item, empties the
            // bar, then raises the next-step event.
            _Contexte.TirageSelectionne = _TirageSelectionne;

            productBarAlbums.CleanProductBar();
            this.RaiseEvent(new RoutedEventArgs(TelriTia.ProcessController.AbstractProcessController.NextStepEvent));
        }



        #endregion

        private void pageChoixAlbum_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Refits the album title on every resize. The print title is fitted only when the
            // selection changes.
            WpfUtil.AutoSizeLabel(LabelTitreDetailAlbum, 20, LabelTitreDetailAlbum.RenderSize);
        }

        private void pageChoixAlbum_Unloaded(object sender, RoutedEventArgs e)
        {
            // After this, HasSpecificMenuHandler returns false. The page is then handed to
            // WpfUtil.WPFclean.
            _menuHandler = null;
            WpfUtil.WPFclean(this);
        }
    }
}
