/*
 * Lets the user frame each ordered print and set how many copies to make. The page keeps its own
 * list of the order's image groups, shows it in lstView, and shows one format of the selected
 * group in the framing control ucImageCadrage. Selecting an image fills the format list and loads
 * the first (or last) format into the frame. Toolbar, format-list and frame events are routed to
 * handlers that act on the frame and then refresh the undo state, quantity buttons and order
 * totals. Window_Loaded must run before those handlers, since it builds the list, subscribes the
 * events and creates the menu handler. Unloaded unsubscribes the events and releases the same
 * state.
 */
namespace TelriTia
{
    using Zenrotix.TelriTia.ServiceClient.Service;
    using Zenrotix.TelriTia.Tools;
    using TelriTia.ProcessController;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;
    using System.Windows.Media.Imaging;
    using System.Windows.Media;
    using System.ServiceModel;
    using System.Collections.ObjectModel;
    using System.IO;
    using Zenrotix.TelriTia.ServiceClient;

    /// <summary>
    /// Logique d'interaction pour PageCadrageTirage.xaml
    /// </summary>
    public partial class PageCadrageTirage : Page, IMenuHandler
    {
        /// <summary>
        /// Upper limit for one format's copy count. UpdateQteTirage refuses any change that goes
        /// past it, and UpdateQteBoutonState disables the plus buttons that would exceed it.
        /// </summary>
        private const int _MAX_QTE_TIRAGE = 99999;

        private const double DeltaZoom = 0.01;

        /// <summary>
        /// The page's own copy of the order's selected groups, filled in Window_Loaded and bound
        /// through the "imageTirageGroupList" provider. lstView indexes therefore match this
        /// collection, which the delete and navigation code relies on. It is null before loading
        /// and after unloading.
        /// </summary>
        private ObservableCollection<ImageTirageGroupData> selectedImages = null;
        private MenuHandler _menuHandler = null;
        /// <summary>
        /// The group to show on entry when one is passed to the constructor. After that,
        /// lstView_SelectionChanged keeps it pointing at the current list selection.
        /// </summary>
        private ImageTirageGroupData _SelectedImage= null;
        /// <summary>
        /// Set by Window_Loaded when it adds the order's current print format to the entry group.
        /// lstView_SelectionChanged reads it once to show the last format instead of the first,
        /// then resets it.
        /// </summary>
        private bool _SelectLastPrint = false;

        /// <summary>
        /// Obtient le cadre de l'image en cours de cadrage.
        /// </summary>
        private UserControlImageCadrageTirage cadreSelectionne
        {
            get
            {
                // Always returns the single framing control declared in the XAML. Every frame
                // action in this page goes through this property.
                return ucImageCadrage;
            }
        }

        /// <summary>
        /// Obtient ou définit la valeur du DataContext sous la forme d'un contexte de commande.
        /// </summary>
        public CommandeContext CommandeData
        {
            get
            {
                // Returns null when the DataContext holds anything other than a CommandeContext.
                // UpdateSoldePacks and the selection handler dereference the result, so the page
                // must be given a CommandeContext before it loads.
                if (this.DataContext is CommandeContext)
                    return this.DataContext as CommandeContext;
                return null;
            }
            set
            {
                this.DataContext = value;
            }
        }

        /// <summary>
        /// Obtient l'image sélectionnée
        /// </summary>
        public ImageTirageGroupData SelectedImage
        {
            get
            {
                return _SelectedImage;
            }
        }

        /// <summary>
        /// Constructeur.
        /// </summary>
        public PageCadrageTirage()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Constructeur avec paramétre.
        /// </summary>
        /// <param name="selectedImage">Image sélectionnée</param>
        public PageCadrageTirage(ImageTirageGroupData selectedImage)
            : this()
        {
            // Only records the group. Selecting it, and adding the current print format to it,
            // happens later in Window_Loaded once the DataContext is available.
            _SelectedImage = selectedImage;
        }

        /// <summary>
        /// Gestionnaire de changement de page pour retour à l'accueil.
        /// </summary>
        /// <param name="sender">Objet appelant</param>
        /// <param name="e">Paramètres de l'événement</param>
        private void HomeHandler(object sender, RoutedEventArgs e)
        {
            // Delegates the navigation home to App, passing the page's menu handler; the event
            // args are passed and the closing args are null.
            App.HandleMessageChangementPage(_menuHandler, false, false, e, null);
        }

        /// <summary>
        /// Gestionnaire de changement de page pour sauvegarde de la commande.
        /// </summary>
        /// <param name="sender">Objet appelant</param>
        /// <param name="e">Paramètres de l'événement</param>
        private void ArchivesHandler(object sender, RoutedEventArgs e)
        {
            // Uses a WinForms save dialog built by BackupHelper. Only an OK result leads to
            // preparing and saving the order.
            System.Windows.Forms.SaveFileDialog sfd = BackupHelper.CreateSaveFileDialog();
            System.Windows.Forms.DialogResult diagResult = sfd.ShowDialog();
            if (diagResult == System.Windows.Forms.DialogResult.OK)
            {
                // Effectuer les traitements de préparation à la sauvegarde
                PrepareForRecord();

                // Sauvegarde de la commande
                if (!BackupHelper.Save(CommandeData, sfd))
                {
                    // Save returned false, so an error message is shown; on success an information
                    // message is shown instead. Both texts come from the translator.
                    MessageBox.Show(
                        App.TRANSLATOR.GetTranslation("App.Message.InfoErreurEnregistrementSauvegarde"),
                        App.TRANSLATOR.GetTranslation("App.Message.TitreErreurEnregistrementSauvegarde"),
                        MessageBoxButton.OK,
                        MessageBoxImage.Error);
                }
                else
                {
                    MessageBox.Show(
                        App.TRANSLATOR.GetTranslation("App.Message.InfoEnregistrementCommandeEffectuee"),
                        App.TRANSLATOR.GetTranslation("App.Message.TitreEnregistrementCommandeEffectuee"),
                        MessageBoxButton.OK,
                        MessageBoxImage.Information);
                }
            }
            // The event is marked handled whether the user saved, cancelled or the save failed.
            e.Handled = true;
        }
        /// <summary>
        /// Gestionnaire de fermeture de la fenêtre.
        /// </summary>
        /// <param name="sender">Objet appelant</param>
        /// <param name="e">Paramètres de l'événement</param>
        private void WindowClosing(object sender, CancelEventArgs e)
        {
            // Passes the window's CancelEventArgs on to App, which lets the shared page-change
            // logic decide whether the close goes ahead.
            App.HandleMessageChangementPage(_menuHandler, false, true, null, e);
        }

        /// <summary>
        /// Prépare la commande pour la sauvegarde.
        /// </summary>
        private void PrepareForRecord()
        {
            // Pas de traitements particuliers
        }

        /// <summary>
        /// Applique les traductions aux éléments de la page.
        /// </summary>
        private void Translate()
        {
            // Only the title key is checked. If it has no translation, the page labels and buttons
            // keep their XAML text, while the sub-controls below are still translated.
            if (App.TRANSLATOR.GetTranslation("PageCadrageTirage.Title") != null)
            {
                this.Title = App.TRANSLATOR.GetTranslation("PageCadrageTirage.Title");
                lblCadrageBig.Text = App.TRANSLATOR.GetTranslation("PageCadrageTirage.CadrezPartie1");
                lblCadrageSmall.Text = App.TRANSLATOR.GetTranslation("PageCadrageTirage.CadrezPartie2");
                lblTaille.Content = App.TRANSLATOR.GetTranslation("PageCadrageTirage.Taille");
                btnValiderCadrage.Content = App.TRANSLATOR.GetTranslation("Effets.ValiderCadrageTirage");
                // The only label with an explicit fallback text, used when its key has no
                // translation.
                btnApplyToAll.Content = App.TRANSLATOR.GetTranslationDflt("Effets.ApplyToAll", "#Apply to all");
                btnQteMoins1.Content = App.TRANSLATOR.GetTranslation("PageCadrageTirage.QteMoins1");
                btnQteMoins10.Content = App.TRANSLATOR.GetTranslation("PageCadrageTirage.QteMoins10");
                btnQteMoins100.Content = App.TRANSLATOR.GetTranslation("PageCadrageTirage.QteMoins100");
                btnQtePlus1.Content = App.TRANSLATOR.GetTranslation("PageCadrageTirage.QtePlus1");
                btnQtePlus10.Content = App.TRANSLATOR.GetTranslation("PageCadrageTirage.QtePlus10");
                btnQtePlus100.Content = App.TRANSLATOR.GetTranslation("PageCadrageTirage.QtePlus100");
                btnPrecedent.Content = App.TRANSLATOR.GetTranslation("PageCadrageTirage.Precedent");
                btnSuivant.Content = App.TRANSLATOR.GetTranslation("PageCadrageTirage.Suivant");
            }
            // Sub-controls are translated whatever the result of the title check above.
            PbUtil.Translate(ucTirageFormat, App.TRANSLATOR);
            PbUtil.Translate(ucToolsTirage, App.TRANSLATOR);
            redirectcontrol.Translate();
        }

        /// <summary>
        /// Met à jour les informations de la commande.
        /// </summary>
        private void UpdateSoldePacks()
        {
            // The statistic is computed once and shared by the amount and quantity calculations
            // below, so all three figures come from the same snapshot.
            CommandeContext.ImageTirageStat commandeImageTirage = CommandeData.GetImageTirageStat();
            if (App.ENVIRONNEMENT.Consommateur.TypeTarif == Tarif.TypeTarif.AVEC_PACKS)
            {
                // In pack pricing, the remaining balance is the consumer's pack balance minus the
                // order amount. For example, a balance of 20 and an order of 7 packs shows 13; the
                // value can go negative.
                int montant = CommandeData.GetMontantTotalCommandeTiragePacks(commandeImageTirage);
                // Calcule du solde Packs à payer
                int solde = App.ENVIRONNEMENT.Consommateur.SoldePacks - montant;

                // Pack layout: balance, quantity and amount occupy columns 0, 1 and 2.
                Grid.SetColumn(lblSoldePacks, 0);
                Grid.SetColumn(lblQtyPhotos, 1);
                Grid.SetColumn(lblPricePhotos, 2);
                lblSoldePacks.Content = string.Format(App.TRANSLATOR.GetTranslation("PageCadrageTirage.SoldePacks"), solde.ToString("0"));
                lblSoldePacks.Visibility = Visibility.Visible;

                string montantPacks = App.TRANSLATOR.GetTranslation("PageCadrageTirage.MontantPacks");
                if (string.IsNullOrEmpty(montantPacks))
                {
                    // Used when the translation is missing or empty; the amount is shown with no
                    // decimals.
                    montantPacks = "#Order total: {0:0} pack(s)";
                }
                lblPricePhotos.Content = string.Format(montantPacks, montant);
                lblPricePhotos.Visibility = Visibility.Visible;
            }
            else
            {
                // Any tariff type other than AVEC_PACKS is treated as a money price. The pack
                // balance label is not made visible in this branch.
                double montant = CommandeData.GetMontantTotalCommandeTiragePrix(commandeImageTirage);
                // Price layout: the quantity takes column 0 and the amount column 1, so the
                // balance label shares column 0 with the quantity.
                Grid.SetColumn(lblSoldePacks, 0);
                Grid.SetColumn(lblQtyPhotos, 0);
                Grid.SetColumn(lblPricePhotos, 1);

                string montantPrix = App.TRANSLATOR.GetTranslation("PageCadrageTirage.MontantPrix");
                if (string.IsNullOrEmpty(montantPrix))
                {
                    // Fallback format showing the price with two decimals.
                    montantPrix = "#Order total: {0:0.00}";
                }
                lblPricePhotos.Content = string.Format(montantPrix, montant);
                lblPricePhotos.Visibility = Visibility.Visible;
            }

            // The total number of prints is shown in both pricing modes, with its own fallback
            // format.
            int nbTirages = CommandeData.GetTotalCommandeTirage(commandeImageTirage);
            string strNombreTirages = App.TRANSLATOR.GetTranslation("PageCadrageTirage.NombreTirages");
            if (string.IsNullOrEmpty(strNombreTirages))
            {
                strNombreTirages = "#Quantity: {0} photo(s)";
            }
            lblQtyPhotos.Content = string.Format(strNombreTirages, nbTirages.ToString("0"));
            lblQtyPhotos.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Met à jour la quantité de tirages.
        /// </summary>
        /// <param name="qte">Quantité</param>
        private void UpdateQteTirage(int qte)
        {
            // Works on the format currently in the frame. With no format loaded, nothing changes
            // and the totals are not refreshed.
            ImageTirageData image = this.cadreSelectionne.ImageCadrageTirageData;
            if (image == null)
                return;

            // The new count is applied only if it stays between 1 and _MAX_QTE_TIRAGE. For
            // example, 5 with -10 gives -5 and is ignored; 99990 with +100 gives 100090 and is
            // ignored; 12 with -10 gives 2 and is kept.
            int npPrints = image.Quantite + qte;
            if (image != null && npPrints > 0 && npPrints <= _MAX_QTE_TIRAGE)
            {
                image.Quantite = npPrints;
            }

            // The buttons and totals are refreshed even when the change was refused.
            UpdateQteBoutonState();
            UpdateSoldePacks();
        }

        /// <summary>
        /// Met à jour l'état des boutons de quantité.
        /// </summary>
        private void UpdateQteBoutonState()
        {
            // Each button is enabled only when its step keeps the count inside 1..99999, matching
            // the check in UpdateQteTirage.
            ImageTirageData image = this.cadreSelectionne.ImageCadrageTirageData;
            if (image == null)
                return;

            // A count of 10 disables -10, because the result would be 0; a count of 11 enables it
            // and leads to 1. The same rule holds for -100 at 100.
            btnQteMoins1.IsEnabled = (image.Quantite > 1);
            btnQteMoins10.IsEnabled = (image.Quantite > 10);
            btnQteMoins100.IsEnabled = (image.Quantite > 100);
            btnQtePlus1.IsEnabled = (image.Quantite < _MAX_QTE_TIRAGE);
            // +10 is enabled up to 99989, which reaches 99999 exactly; +100 is enabled up to
            // 99899.
            btnQtePlus10.IsEnabled = (image.Quantite < _MAX_QTE_TIRAGE - 9);
            btnQtePlus100.IsEnabled = (image.Quantite < _MAX_QTE_TIRAGE - 99);
        }

        /// <summary>
        /// Désactive les boutons et champs éditables
        /// </summary>
        private void DesactiveBtnEtUC()
        {
            // Called when the last image of the order is deleted. It leaves nothing to edit, so
            // quantity, next, validate and the toolbars are disabled and the image navigation
            // buttons are hidden; btnPrecedent stays usable.
            btnQteMoins100.IsEnabled = false;
            btnQteMoins10.IsEnabled = false;
            btnQteMoins1.IsEnabled = false;
            btnQtePlus1.IsEnabled = false;
            btnQtePlus10.IsEnabled = false;
            btnQtePlus100.IsEnabled = false;
            btnSuivant.IsEnabled = false;
            btnValiderCadrage.IsEnabled = false;
            ucTirageFormat.IsEnabled = false;
            ucToolsTirage.IsEnabled = false;
            BtnNextImage.Visibility = Visibility.Hidden;
            BtnPreviousImage.Visibility = Visibility.Hidden;
            BtnFirstImage.Visibility = Visibility.Hidden;
            BtnLastImage.Visibility = Visibility.Hidden;
        }
        #region IMenuHandler Members

        /// <summary>
        /// Becomes true only after Window_Loaded has created the handler, and false again after
        /// Unloaded clears it.
        /// </summary>
        bool IMenuHandler.HasSpecificMenuHandler()
        {
            return (_menuHandler != null);
        }

        MenuHandler IMenuHandler.GetSpecificMenuHandler()
        {
            return _menuHandler;
        }

        #endregion

        #region Gestion des quantités d'images

        /// <summary>
        /// Augmente la quantité de tirages de 1.
        /// </summary>
        /// <param name="sender">Objet appelant</param>
        /// <param name="e">Paramètres de l'événement</param>
        private void btnQtePlus1_Click(object sender, RoutedEventArgs e)
        {
            // Each quantity button passes its signed step to UpdateQteTirage, which applies the
            // range check and refreshes the totals.
            UpdateQteTirage(1);
        }

        /// <summary>
        /// Diminue la quantité de tirages de 100.
        /// </summary>
        /// <param name="sender">Objet appelant</param>
        /// <param name="e">Paramètres de l'événement</param>
        private void btnQteMoins100_Click(object sender, RoutedEventArgs e)
        {
            UpdateQteTirage(-100);
        }

        /// <summary>
        /// Diminue la quantité de tirages de 10.
        /// </summary>
        /// <param name="sender">Objet appelant</param>
        /// <param name="e">Paramètres de l'événement</param>
        private void btnQteMoins10_Click(object sender, RoutedEventArgs e)
        {
            UpdateQteTirage(-10);
        }

        /// <summary>
        /// Diminue la quantité de tirages de 1.
        /// </summary>
        /// <param name="sender">Objet appelant</param>
        /// <param name="e">Paramètres de l'événement</param>
        private void btnQteMoins1_Click(object sender, RoutedEventArgs e)
        {
            UpdateQteTirage(-1);
        }

        /// <summary>
        /// Augmente la quantité de tirages de 10.
        /// </summary>
        /// <param name="sender">Objet appelant</param>
        /// <param name="e">Paramètres de l'événement</param>
        private void btnQtePlus10_Click(object sender, RoutedEventArgs e)
        {
            UpdateQteTirage(10);
        }

        /// <summary>
        /// Augmente la quantité de tirages de 100.
        /// </summary>
        /// <param name="sender">Objet appelant</param>
        /// <param name="e">Paramètres de l'événement</param>
        private void btnQtePlus100_Click(object sender, RoutedEventArgs e)
        {
            UpdateQteTirage(100);
        }
        #endregion

        #region Initialisation

        /// <summary>
        /// Chargement de la fenêtre.
        /// </summary>
        /// <param name="sender">Objet appelant</param>
        /// <param name="e">Paramètres de l'événement</param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The logo is loaded first; in BORNE mode it is then hidden together with the header.
            App.ExeLogoLoad(imgLogo);

            // BORNE mode hides the logo and header, shrinks the banner row to 5 units and draws a
            // 3-unit dark blue border. Other modes hide redirectcontrol instead.
            if (App.MODE == ParamHelper.ApplicationTarget.BORNE)
            {
                imgLogo.Visibility = Visibility.Hidden;
                this.Header.Visibility = Visibility.Hidden;
                this.rowBandeau.Height = new GridLength(5);
                recBordure.Stroke = Brushes.DarkBlue;
                recBordure.StrokeThickness = 3;
            }
            else
            {
                redirectcontrol.Visibility = Visibility.Hidden;
            }

            // Everything that depends on the order data is skipped when the DataContext is not a
            // CommandeContext.
            CommandeContext cde = this.DataContext as CommandeContext;
            if (cde != null)
            {
                // The groups are copied into a new collection, so removals made on this page must
                // also be applied to CommandeData.ImagesSelectionneesTirage, as the delete handler
                // does.
                selectedImages = new ObservableCollection<ImageTirageGroupData>();
                foreach(var si in cde.ImagesSelectionneesTirage)
                {
                    selectedImages.Add(si);
                }

                // The provider resource feeds lstView, so setting its instance is what fills the
                // list.
                ObjectDataProvider imageTirageGroupList = this.FindResource("imageTirageGroupList") as ObjectDataProvider;

                //*********************************************************
                // Utilisation du DataContext de la Page comme support de 
                // données pour l'ObjectDataProvider
                //**********************************************************
                imageTirageGroupList.ObjectInstance = selectedImages;

                lstView.ItemContainerStyle = null;

                // Restores the thumbnail size saved by btnSuivant_Click.
                sldTaille.Value = cde.TailleApercus;

                if (_SelectedImage != null)
                {
                    // When the page was opened on a specific group and the order has a current
                    // print format, that format is added to the group unless a format with the
                    // same Tirage Id already exists.
                    if (cde.TirageSelectionne != null)
                    {
                        // Ajoute le tirage sélectionné si il n'existe pas encore.
                        bool found = false;
                        foreach (ImageTirageData tir in _SelectedImage.LstFormats)
                        {
                            if (tir.Tirage.Id == cde.TirageSelectionne.Id)
                            {
                                found = true;
                                break;
                            }
                        }
                        if (!found)
                        {
                            // The format is added with a quantity of 1. The flag makes the
                            // selection handler open the last format in the list rather than the
                            // first.
                            _SelectedImage.AddFormat(cde.TirageSelectionne, 1, true);
                            _SelectLastPrint = true;
                        }
                    }

                    // Selecting the entry group in lstView is what lets lstView_SelectionChanged
                    // load its formats into the frame.
                    lstView.SelectedItem = _SelectedImage;
                } 
                else
                {
                    if(selectedImages.Count > 0)
                    { 
                        // Without an entry group, the first image is selected; an empty order
                        // leaves nothing selected.
                        lstView.SelectedItem = selectedImages[0];
                    }
                }
            }
            
            // Application des traductions
            Translate();

            // Applies the restored slider size to the thumbnails that are already generated.
            SetPreviewSize(sldTaille.Value);

            // Mise en place des gestionnaires d'événénements.
            InitEvents();

            // Forces a layout pass on the frame before the effects toolbar reads its state.
            if (cadreSelectionne != null)
            {
                cadreSelectionne.UpdateLayout();
            }
            
            // Toolbar state, quantity buttons and totals are refreshed from whatever format the
            // selection has loaded into the frame.
            UpdateUserControlEffects();

            UpdateQteBoutonState();

            UpdateSoldePacks();

            // Mise en place des gestionnaires d'événenements liés au menu
            _menuHandler = new MenuHandler();
            // The menu handler is created last. Until then, IMenuHandler reports no specific
            // handler, and HomeHandler or WindowClosing would pass null to App.
            _menuHandler.Home = new MenuHandler.MenuItemHandler(HomeHandler);           // Accueil
            _menuHandler.Archives = new MenuHandler.MenuItemHandler(ArchivesHandler);   // Archives
            _menuHandler.Closing = new MenuHandler.WindowClosingHandler(WindowClosing); // Fermeture
            // Saving the order from the header is allowed on this page, and the slideshow entry is
            // hidden.
            this.Header.ArchivesMenuVisible = Visibility.Visible;                       // Autorise l'enregistrement de la commande
            this.Header.ArchivesMenuEnabled = true;
            this.Header.DiaporamaMenuVisible = Visibility.Hidden;                       // Interdit le diaporama
        }

        /// <summary>
        /// Active/Désactive l'affichage et l'état des boutons
        /// </summary>
        /// <param name="btn">Boutons à traiter</param>
        /// <param name="state">Nouvel état</param>
        private void SetButtonEnabledVisibility(Button btn, bool state)
        {
            // Hidden, unlike Collapsed, keeps the button's layout space, so the navigation bar
            // does not shift when buttons appear or disappear.
            btn.Visibility = state ? Visibility.Visible : Visibility.Hidden;
            btn.IsEnabled = state;
        }

        /// <summary>
        /// Gestionnaire d'initialisation la page.
        /// </summary>
        /// <param name="sender">Objet appelant</param>
        /// <param name="e">Paramètres de l'événement</param>
        private void pageCadrageTirage_Initialized(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Gestionnaire de changement de valeur pour le slider de visualisation.
        /// </summary>
        /// <param name="sender">Objet appelant</param>
        /// <param name="e">Paramètres de l'événement</param>
        private void sldTaille_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The guard keeps the handler from resizing thumbnails while lstView is not yet
            // assigned.
            if (this.lstView != null)
                SetPreviewSize(e.NewValue);
        }

        /// <summary>
        /// Initialise les gestionnaires des événements.
        /// </summary>
        private void InitEvents()
        {
            // Overload resolution picks the right InitEvents from each control's declared type.
            // Every subscription made here has a matching removal in ClearEvents, which Unloaded
            // calls.
            InitEvents(ucToolsTirage);
            InitEvents(ucTirageFormat);
            InitEvents(ucImageCadrage);
        }

        /// <summary>
        /// Initialise les gestionnaires des événements de la barre d'outils.
        /// </summary>
        /// <param name="ucImageEffects">Contrôle toolbar</param>
        private void InitEvents(UserControlTirageEffects ucImageEffects)
        {
            // A null toolbar is skipped, so the page loads even without this control.
            if (ucImageEffects == null)
                return;

            // Routes every toolbar event to a ucTools_ handler on this page, and those handlers
            // act on the frame.
            ucImageEffects.StartRotateImage += new RoutedEventHandler(ucTools_StartRotateImage);
            ucImageEffects.EndRotateImage += new RoutedEventHandler(ucTools_EndRotateImage);
            ucImageEffects.RotationDone += new RoutedEventHandler(ucTools_RotationDone);
            ucImageEffects.RotateFrame90 += new RoutedEventHandler(ucTools_RotateFrame90);
            ucImageEffects.RotateImageLeft90 += new RoutedEventHandler(ucTools_RotateImageLeft90);
            ucImageEffects.RotateImageRight90 += new RoutedEventHandler(ucTools_RotateImageRight90);
            ucImageEffects.RotateImageLeft += new RoutedEventHandler(ucTools_RotateImageLeft);
            ucImageEffects.RotateImageRight += new RoutedEventHandler(ucTools_RotateImageRight);
            ucImageEffects.YeuxRougeOn += new RoutedEventHandler(ucTools_YeuxRougeOn);
            ucImageEffects.YeuxRougeOff += new RoutedEventHandler(ucTools_YeuxRougeOff);
            ucImageEffects.NoirEtBlanc += new RoutedEventHandler(ucTools_NoirEtBlanc);
            ucImageEffects.Sepia += new RoutedEventHandler(ucTools_Sepia);
            ucImageEffects.StartZoomImage += new RoutedEventHandler(ucTools_StartZoomImage);
            ucImageEffects.EndZoomImage += new RoutedEventHandler(ucTools_EndZoomImage);
            ucImageEffects.ZoomMoins += new RoutedEventHandler(ucTools_ZoomMoins);
            ucImageEffects.ZoomPlus += new RoutedEventHandler(ucTools_ZoomPlus);
            ucImageEffects.BrightMoins += new RoutedEventHandler(ucTools_BrightMoins);
            ucImageEffects.BrightPlus += new RoutedEventHandler(ucTools_BrightPlus);
            ucImageEffects.FillIn += new RoutedEventHandler(ucTools_FillIn);
            ucImageEffects.FitIn += new RoutedEventHandler(ucTools_FitIn);
            ucImageEffects.CancelEffetImage += new RoutedEventHandler(ucTools_CancelEffetImage);
        }

        /// <summary>
        /// Initialise les gestionnaires des événements de la liste des tirages.
        /// </summary>
        /// <param name="ucTirageFormat">Liste des tirages</param>
        private void InitEvents(UserControlTirageFormat ucTirageFormat)
        {
            // Format selection loads the chosen format into the frame; deletion removes it from
            // the group.
            ucTirageFormat.EventFormatSelectionChanged += new EventHandler<FormatSelectionEventArgs>(ucTirageFormat_EventFormatSelectionChanged);
            ucTirageFormat.EventDeleteFormat += new EventHandler<DeleteFormatEventArgs>(ucTirageFormat_EventDeleteFormat);
        }

        /// <summary>
        /// Initialise les gestionnaires des événements du cadre d'une image.
        /// </summary>
        /// <param name="ucCadrage">Image contenue dans le cadre</param>
        public void InitEvents(UserControlImageCadrageTirage ucCadrage)
        {
            // Frame moves only refresh the undo state and the resize frames.
            ucCadrage.PictureMoved += new RoutedEventHandler(ucCadrage_PictureMoved);
        }

        /// <summary>
        /// Traite le déplacement d'une image dans son cadre.
        /// </summary>
        /// <param name="sender">Objet appelant</param>
        /// <param name="e">Paramètres de l'événement</param>
        void ucCadrage_PictureMoved(object sender, RoutedEventArgs e)
        {
            // After a drag, undo is offered only if the frame's history holds something.
            if (cadreSelectionne != null && cadreSelectionne.ImageCadrageTirageData != null)
            {
                ucToolsTirage.AnnulerOperationPossible = !cadreSelectionne.HistoriqueEstVide;
            }
            // Recurring pattern: when the print type's MasquerCadreRedim flag is set, ShowCadres
            // is called again after each change to the frame.
            if (this.ucImageCadrage.ImageCadrageTirageData.Tirage.MasquerCadreRedim)
            {
                this.ucImageCadrage.ShowCadres();
            }
        }

        void ucTirageFormat_EventDeleteFormat(object sender, DeleteFormatEventArgs e)
        {
            // The handler works on the group selected in lstView. If the deleted format is the one
            // shown in the frame and is not the group's only format, the frame first switches to a
            // neighbouring format.
            ImageTirageGroupData group = lstView.SelectedItem as ImageTirageGroupData;
            if (cadreSelectionne.ImageCadrageTirageData == e.FormatCommandeToDelete && group.LstFormats.Count > 1)
            {
                // The neighbour is the previous format, or the next one when deleting the first.
                // For example, deleting index 2 shows index 1, and deleting index 0 shows index 1.
                int ind = group.LstFormats.IndexOf(e.FormatCommandeToDelete);
                if (ind > 0)
                {
                    ind--;
                }
                else
                {
                    ind++;
                }
                ImageTirageData newSelImg = group.LstFormats[ind];
                cadreSelectionne.ImageCadrageTirageData = newSelImg;
                ucTirageFormat.SelectedRow = newSelImg;
            }

            // The format is removed from both the group and the format list, because the list is a
            // separate copy built in lstView_SelectionChanged. It is then disposed.
            group.LstFormats.Remove(e.FormatCommandeToDelete);
            ucTirageFormat.ListeTiragesCommandes.Remove(e.FormatCommandeToDelete);
            e.FormatCommandeToDelete.Dispose();

            // A group with no formats left is removed from the order entirely.
            if (group.LstFormats.Count == 0)
            {
                if (lstView.Items.Count > 1)
                {
                    // The selection moves to the previous image, or to the next one when the first
                    // is removed. For example, removing index 0 of 3 selects index 1. This happens
                    // before the group is removed, so the indexes still match selectedImages.
                    if (lstView.SelectedIndex > 0)
                    {
                        lstView.SelectedItem = selectedImages[lstView.SelectedIndex - 1];
                    }
                    else
                    {
                        lstView.SelectedItem = selectedImages[lstView.SelectedIndex + 1];
                    }
                }
                else
                {
                    // The only image is gone: the selection is cleared, editing is disabled and
                    // the frame is emptied.
                    lstView.SelectedItem = null;
                    lstView.SelectedIndex = -1;
                    this.DesactiveBtnEtUC();
                    cadreSelectionne.ImageCadrageTirageData = null;
                }

                // The group is removed from the page's copy and from the order, then disposed.
                selectedImages.Remove(group);

                CommandeData.ImagesSelectionneesTirage.Remove(group);
                group.Dispose();
            }

            // Totals are refreshed after every deletion.
            UpdateSoldePacks();
        }

        /// <summary>
        /// Gestionnaire de changement de sélection de format.
        /// </summary>
        /// <param name="sender">Objet appelant</param>
        /// <param name="e">Paramètres de l'événement</param>
        void ucTirageFormat_EventFormatSelectionChanged(object sender, FormatSelectionEventArgs e)
        {
            // The frame shows the chosen format; its quantity drives the buttons and totals.
            this.cadreSelectionne.ImageCadrageTirageData = e.SelectedTirage;
            UpdateQteBoutonState();
            UpdateSoldePacks();
        }

        /// <summary>
        /// Met à jour le contrôle des effets sur image.
        /// </summary>
        private void UpdateUserControlEffects()
        {
            // With a format in the frame, the effects are enabled for it. Otherwise every effect
            // is disabled.
            if (cadreSelectionne != null && cadreSelectionne.ImageCadrageTirageData != null)
            {
                // Active les commandes
                ucToolsTirage.SetEffectsPossible(true, cadreSelectionne.ImageCadrageTirageData, true);

                // MAJ de l'IHM des boutons Yeux Rouge
                if ((CommandeData.CmdForImprimanteBorne == null) || (CommandeData.CmdForImprimanteBorne == false))
                {
                    // Reached when CmdForImprimanteBorne is null or false. The On and Off button
                    // pairs are set to opposite states from the format's YeuxRouge flag, so only
                    // one pair is visible at a time.
                    ucToolsTirage.YeuxRougeOnVisible = cadreSelectionne.ImageCadrageTirageData.YeuxRouge;
                    ucToolsTirage.YeuxRougeOnPossible = cadreSelectionne.ImageCadrageTirageData.YeuxRouge;

                    ucToolsTirage.YeuxRougeOffVisible = !cadreSelectionne.ImageCadrageTirageData.YeuxRouge;
                    ucToolsTirage.YeuxRougeOffPossible = !cadreSelectionne.ImageCadrageTirageData.YeuxRouge;

                    if (cadreSelectionne.ImageCadrageTirageData.YeuxRouge)
                    {
                        ucToolsTirage.TexteEffetYeuxRouge = App.TRANSLATOR.GetTranslation("Effets.CorrectionYeuxRougeOn");
                    }
                    else
                    {
                        ucToolsTirage.TexteEffetYeuxRouge = App.TRANSLATOR.GetTranslation("Effets.CorrectionYeuxRougeOff");
                    }

                    // An Auto height shows the red-eye row.
                    ucToolsTirage.ZoneYeuxRouge.Height = new GridLength(1, GridUnitType.Auto);
                }
                else
                {
                    ucToolsTirage.YeuxRougeOnVisible = false;
                    ucToolsTirage.YeuxRougeOffVisible = false;
                    ucToolsTirage.TexteEffetYeuxRouge = "";
                    // For orders bound for the kiosk printer, the red-eye controls are hidden and
                    // their row is collapsed to zero height.
                    ucToolsTirage.ZoneYeuxRouge.Height = new GridLength(0);
                }
                // Undo is offered only when the frame's history is not empty.
                ucToolsTirage.AnnulerOperationPossible = !cadreSelectionne.HistoriqueEstVide;
            }
            else
            {
                // Désactive les commandes
                ucToolsTirage.SetEffectsPossible(false, null, true);
            }
        }

        #endregion

        #region Nettoyage

        /// <summary>
        /// Nettoyage à la déchargement de la fenêtre.
        /// </summary>
        private void ClearEvents()
        {
            // Mirrors InitEvents for the same three controls and is called from Unloaded.
            ClearEvents(ucToolsTirage);
            ClearEvents(ucTirageFormat);
            ClearEvents(ucImageCadrage);
        }

        /// <summary>
        /// Nettoyage à la déchargement des contrôles de la barre d'outils.
        /// </summary>
        /// <param name="ucImageEffects">Barre d'outils</param>
        private void ClearEvents(UserControlTirageEffects ucImageEffects)
        {
            if (ucImageEffects == null)
                return;

            // Removing with a new delegate works because delegates built on the same method and
            // instance compare equal.
            ucImageEffects.StartRotateImage -= new RoutedEventHandler(ucTools_StartRotateImage);
            ucImageEffects.EndRotateImage -= new RoutedEventHandler(ucTools_EndRotateImage);
            ucImageEffects.RotationDone -= new RoutedEventHandler(ucTools_RotationDone);
            ucImageEffects.RotateImageLeft90 -= new RoutedEventHandler(ucTools_RotateImageLeft90);
            ucImageEffects.RotateImageRight90 -= new RoutedEventHandler(ucTools_RotateImageRight90);
            ucImageEffects.RotateImageLeft -= new RoutedEventHandler(ucTools_RotateImageLeft);
            ucImageEffects.RotateImageRight -= new RoutedEventHandler(ucTools_RotateImageRight);
            ucImageEffects.YeuxRougeOn -= new RoutedEventHandler(ucTools_YeuxRougeOn);
            ucImageEffects.YeuxRougeOff -= new RoutedEventHandler(ucTools_YeuxRougeOff);
            ucImageEffects.NoirEtBlanc -= new RoutedEventHandler(ucTools_NoirEtBlanc);
            ucImageEffects.Sepia -= new RoutedEventHandler(ucTools_Sepia);
            ucImageEffects.StartZoomImage -= new RoutedEventHandler(ucTools_StartZoomImage);
            ucImageEffects.EndZoomImage -= new RoutedEventHandler(ucTools_EndZoomImage);
            ucImageEffects.ZoomMoins -= new RoutedEventHandler(ucTools_ZoomMoins);
            ucImageEffects.ZoomPlus -= new RoutedEventHandler(ucTools_ZoomPlus);
            ucImageEffects.BrightMoins -= new RoutedEventHandler(ucTools_BrightMoins);
            ucImageEffects.BrightPlus -= new RoutedEventHandler(ucTools_BrightPlus);
            ucImageEffects.FillIn -= new RoutedEventHandler(ucTools_FillIn);
            ucImageEffects.FitIn -= new RoutedEventHandler(ucTools_FitIn);
            ucImageEffects.CancelEffetImage -= new RoutedEventHandler(ucTools_CancelEffetImage);
        }

        /// <summary>
        /// Nettoyage à la déchargement des contrôles de la liste des tirages.
        /// </summary>
        /// <param name="ucTirageFormat">Liste des tirages</param>
        private void ClearEvents(UserControlTirageFormat ucTirageFormat)
        {
            if (ucTirageFormat == null)
                return;

            // A null format list is skipped, as in the other ClearEvents overloads.
            ucTirageFormat.EventFormatSelectionChanged -= new EventHandler<FormatSelectionEventArgs>(ucTirageFormat_EventFormatSelectionChanged);
            ucTirageFormat.EventDeleteFormat -= new EventHandler<DeleteFormatEventArgs>(ucTirageFormat_EventDeleteFormat);
        }

        /// <summary>
        /// Nettoyage à la déchargement des contrôles du cadre d'une image.
        /// </summary>
        /// <param name="ucCadrage">Image contenue dans le cadre</param>
        public void ClearEvents(UserControlImageCadrageTirage ucCadrage)
        {
            // Detaches the drag notification from the frame.
            if (ucCadrage == null)
                return;

            ucCadrage.PictureMoved -= new RoutedEventHandler(ucCadrage_PictureMoved);
        }
        #endregion

        /// <summary>
        /// Met à jour la taille des aperçus d'images
        /// </summary>
        /// <param name="size">Taille souhaitée</param>
        private void SetPreviewSize(double size)
        {
            // The size is written into named parts of each item's data template: row1 and column1
            // cap the cell, imgImg caps the image, and vbImgName caps the name box. Any error is
            // sent to the web service log instead of being thrown.
            try
            {
                //********************************************************************
                // Modification de la hauteur des images diaporama directement dans
                // le template Data du GridView, modification du MaxHeight de la row1 
                //********************************************************************
                if ((this.lstView != null) && (this.lstView.ItemTemplate != null))
                {
                    // Only generated containers can be reached; items that are not generated yet
                    // are skipped.
                    for (int i = 0; i < lstView.Items.Count; i++)
                    {
                        // ContainerFromIndex returns null for items that are not generated, for
                        // example ones scrolled out of a virtualized list.
                        ListViewItem item = (ListViewItem)lstView.ItemContainerGenerator.ContainerFromIndex(i);
                        if (item == null)
                            continue;
                        if (!item.IsLoaded)
                        {
                            // Items that exist but have not loaded are resized later by
                            // lvi_Loaded, which reads the slider value at that moment.
                            item.Loaded += new RoutedEventHandler(lvi_Loaded);
                        }
                        else
                        {
                            // Removes a Loaded subscription that an earlier call may have added,
                            // so a loaded item is not resized again by lvi_Loaded.
                            item.Loaded -= new RoutedEventHandler(lvi_Loaded);
                            // The named template parts are looked up through the item's
                            // ContentPresenter, since FindName needs the element the template was
                            // applied to.
                            ContentPresenter cp = WpfUtil.FindVisualChild<ContentPresenter>(item);
                            DataTemplate myDataTemplate = cp.ContentTemplate;
                            RowDefinition row1Def = (RowDefinition)myDataTemplate.FindName("row1", cp);
                            row1Def.MaxHeight = size;
                            ColumnDefinition col1Def = (ColumnDefinition)myDataTemplate.FindName("column1", cp);
                            col1Def.MaxWidth = size;

                            Image img = (Image)myDataTemplate.FindName("imgImg", cp);
                            img.MaxWidth = size;
                            img.MaxHeight = size;
                            // The name box has its own try, so a template without vbImgName does
                            // not stop the other items from being resized.
                            try
                            {
                                Viewbox vb = (Viewbox)myDataTemplate.FindName("vbImgName", cp);
                                vb.MaxWidth = size;
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the casts or lookups above end the loop and are reported through
                // App.
                App.SendExceptionToWebServiceLog(ex);
            }
        }

        /// <summary>
        /// Applies the current slider value to an item that was not loaded when SetPreviewSize ran.
        /// It sets the same row, column and image limits, but not the name box width.
        /// </summary>
        private void lvi_Loaded(object sender, RoutedEventArgs e)
        {
            ListViewItem item = sender as ListViewItem;
            if (item == null)
                return;

            ContentPresenter cp = WpfUtil.FindVisualChild<ContentPresenter>(item);
            if (cp != null)
            {
                DataTemplate myDataTemplate = cp.ContentTemplate;

                RowDefinition row1Def = (RowDefinition)myDataTemplate.FindName("row1", cp);
                row1Def.MaxHeight = sldTaille.Value;
                ColumnDefinition col1Def = (ColumnDefinition)myDataTemplate.FindName("column1", cp);
                col1Def.MaxWidth = sldTaille.Value;
                Image img = (Image)myDataTemplate.FindName("imgImg", cp);
                img.MaxWidth = sldTaille.Value;
                img.MaxHeight = sldTaille.Value;
            }
            else
                System.Console.WriteLine("");
        }

        /// <summary>
        /// Démarre les actions de démarrage d'une rotation d'image.
        /// </summary>
        /// <param name="sender">Objet appelant</param>
        /// <param name="e">Paramètres de l'événement</param>
        private void ucTools_StartRotateImage(object sender, RoutedEventArgs e)
        {
            // The toolbar signals the start and end of a continuous rotation. These handlers pass
            // the two signals to the frame.
            if (cadreSelectionne != null && cadreSelectionne.ImageCadrageTirageData != null)
            {
                cadreSelectionne.StartRotateImage();
            }
        }

        /// <summary>
        /// Démarre les actions de fin d'une rotation d'image.
        /// </summary>
        /// <param name="sender">Objet appelant</param>
        /// <param name="e">Paramètres de l'événement</param>
        private void ucTools_EndRotateImage(object sender, RoutedEventArgs e)
        {
            if (cadreSelectionne != null && cadreSelectionne.ImageCadrageTirageData != null)
            {
                // Once a rotation ends, undo follows the frame's history.
                cadreSelectionne.EndRotateImage();
                ucToolsTirage.AnnulerOperationPossible = !cadreSelectionne.HistoriqueEstVide;
            }
        }

        /// <summary>
        /// Démarre les actions de début de zoom d'image.
        /// </summary>
        /// <param name="sender">Objet appelant</param>
        /// <param name="e">Paramètres de l'événement</param>
        private void ucTools_StartZoomImage(object sender, RoutedEventArgs e)
        {
            if (cadreSelectionne != null && cadreSelectionne.ImageCadrageTirageData != null)
            {
                // Zoom is handled the same way as rotation: a start signal, then an end signal
                // that refreshes undo.
                cadreSelectionne.StartZoom();
            }
        }

        /// <summary>
        /// Démarre les actions de fin de zoom d'image.
        /// </summary>
        /// <param name="sender">Objet appelant</param>
        /// <param name="e">Paramètres de l'événement</param>
        private void ucTools_EndZoomImage(object sender, RoutedEventArgs e)
        {
            if (cadreSelectionne != null && cadreSelectionne.ImageCadrageTirageData != null)
            {
                // The undo state is read after EndZoom, so it reflects the zoom that just
                // finished.
                cadreSelectionne.EndZoom();
                ucToolsTirage.AnnulerOperationPossible = !cadreSelectionne.HistoriqueEstVide;
            }
        }

        /// <summary>
        /// Gestionnaire de notification de rotation effectuée.
        /// </summary>
        /// <param name="sender">Objet appelant</param>
        /// <param name="e">Paramètres de l'événement</param>
        private void ucTools_RotationDone(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Gestionnaire d'annulation de la dernière modification sur le cadre.
        /// </summary>
        /// <param name="sender">Objet appelant</param>
        /// <param name="e">Paramètres de l'événement</param>
        private void ucTools_CancelEffetCadre(object sender, RoutedEventArgs e)
        {
            if (cadreSelectionne != null && cadreSelectionne.ImageCadrageTirageData != null)
            {
                // Reverts the frame's last operation, then updates undo from the remaining history
                // and redraws the resize frames if needed.
                cadreSelectionne.AnnulerDerniereOperation();
                ucToolsTirage.AnnulerOperationPossible = !cadreSelectionne.HistoriqueEstVide;

                if (this.ucImageCadrage.ImageCadrageTirageData.Tirage.MasquerCadreRedim)
                {
                    this.ucImageCadrage.ShowCadres();
                }
            }
        }

        /// <summary>
        /// Traite la rotation à 90 degrés vers la gauche de l'image.
        /// </summary>
        /// <param name="sender">Objet appelant</param>
        /// <param name="e">Paramètres de l'événement</param>
        private void ucTools_RotateImageLeft90(object sender, RoutedEventArgs e)
        {
            // Rotates the image, not the frame, 90 degrees to the left.
            RotateImage90(e, true, false);

            if (this.ucImageCadrage.ImageCadrageTirageData.Tirage.MasquerCadreRedim)
            {
                this.ucImageCadrage.ShowCadres();
            }
        }

        /// <summary>
        /// Traite la rotation à 90 degrés du cadre actif.
        /// </summary>
        /// <param name="sender">Objet appelant</param>
        /// <param name="e">Paramètres de l'événement</param>
        private void ucTools_RotateFrame90(object sender, RoutedEventArgs e)
        {
            // Turns the frame itself by 90 degrees.
            RotateFrame90(e);

            if (this.ucImageCadrage.ImageCadrageTirageData.Tirage.MasquerCadreRedim)
            {
                this.ucImageCadrage.ShowCadres();
            }
        }

        /// <summary>
        /// Traite la rotation à 90 degrés vers la droite de l'image.
        /// </summary>
        /// <param name="sender">Objet appelant</param>
        /// <param name="e">Paramètres de l'événement</param>
        private void ucTools_RotateImageRight90(object sender, RoutedEventArgs e)
        {
            RotateImage90(e, false, false);

            if (this.ucImageCadrage.ImageCadrageTirageData.Tirage.MasquerCadreRedim)
            {
                this.ucImageCadrage.ShowCadres();
            }
        }

        /// <summary>
        /// The frame turn is enclosed between StartRotateImage and EndRotateImage, the same pair
        /// used for continuous rotation. Undo is then offered unconditionally. Nothing happens when
        /// no format is loaded.
        /// </summary>
        private void RotateFrame90(RoutedEventArgs e)
        {
            if (cadreSelectionne != null && cadreSelectionne.ImageCadrageTirageData != null)
            {
                cadreSelectionne.StartRotateImage();
                cadreSelectionne.RotateFrame();
                cadreSelectionne.EndRotateImage();
                ucToolsTirage.AnnulerOperationPossible = true;

                if (this.ucImageCadrage.ImageCadrageTirageData.Tirage.MasquerCadreRedim)
                {
                    this.ucImageCadrage.ShowCadres();
                }
                // The toolbar event is marked handled, and a separate RotationDone event is raised
                // on the toolbar.
                e.Handled = true;

                // Notification de l'opération par l'envoi d'un événement RotationDone
                RoutedEventArgs evArgs = new RoutedEventArgs(UserControlTirageEffects.RotationDoneEvent);
                // RotationDone is raised on ucToolsTirage, so the handlers InitEvents attached to
                // it run, including ucTools_RotationDone on this page.
                ucToolsTirage.RaiseEvent(evArgs);
            }
        }

        /// <summary>
        /// Fait tourner l'image du cadre actif de 90 degrés.
        /// </summary>
        /// <param name="e">Paramètres de l'événement</param>
        /// <param name="rotationGauche">Rotation faite vers la gauche (falsez pour la droite)</param>
        /// <param name="rotationCadre">Rotation du cadre (false pour une rotation de l'image)</param>
        private void RotateImage90(RoutedEventArgs e, bool rotationGauche, bool rotationCadre)
        {
            // The new angle keeps C#'s % sign rule: with an angle of 0, a left turn gives -90
            // rather than 270; 270 turned right gives 360 % 360 = 0; 350 turned right gives 80.
            if (cadreSelectionne != null && cadreSelectionne.ImageCadrageTirageData != null)
            {
                // Applique un calcul du nouvel angle de l'image
                double tstAngle = rotationGauche ? (cadreSelectionne.AngleRotationImage - 90) % 360 : (cadreSelectionne.AngleRotationImage + 90) % 360;

                // The rotation is enclosed in the same start and end calls as the frame rotation.
                // Undo is then offered unconditionally.
                cadreSelectionne.StartRotateImage();
                cadreSelectionne.RotateImage(tstAngle, rotationCadre);
                cadreSelectionne.EndRotateImage();
                ucToolsTirage.AnnulerOperationPossible = true;

                if (this.ucImageCadrage.ImageCadrageTirageData.Tirage.MasquerCadreRedim)
                {
                    this.ucImageCadrage.ShowCadres();
                }
                e.Handled = true;

                // Notification de l'opération par l'envoi d'un événement RotationDone
                RoutedEventArgs evArgs = new RoutedEventArgs(UserControlTirageEffects.RotationDoneEvent);
                // Rotation completion is signalled through RotationDone, as in RotateFrame90.
                ucToolsTirage.RaiseEvent(evArgs);
            }
        }

        /// <summary>
        /// Gestionnaire de rotation d'image d'un degré vers la gauche.
        /// </summary>
        /// <param name="sender">Objet appelant</param>
        /// <param name="e">Paramètres de l'événement</param>
        private void ucTools_RotateImageLeft(object sender, RoutedEventArgs e)
        {
            // One-degree steps call RotateImage without the start and end calls, and only check
            // the frame control, not the loaded format.
            App.LOGGER.Debug(" -> RotateImage ");
            if (cadreSelectionne != null)
            {
                // An angle of 0 gives -1, because % keeps the sign of the left side; 359 gives
                // 358.
                cadreSelectionne.RotateImage((cadreSelectionne.AngleRotationImage - 1) % 360);
                if (this.ucImageCadrage.ImageCadrageTirageData.Tirage.MasquerCadreRedim)
                {
                    this.ucImageCadrage.ShowCadres();
                }
            }
        }

        /// <summary>
        /// Gestionnaire de rotation d'image d'un degré vers la droite.
        /// </summary>
        /// <param name="sender">Objet appelant</param>
        /// <param name="e">Paramètres de l'événement</param>
        private void ucTools_RotateImageRight(object sender, RoutedEventArgs e)
        {
            App.LOGGER.Debug(" -> RotateImage ");
            if (cadreSelectionne != null)
            {
                // An angle of 359 gives 360 % 360 = 0.
                cadreSelectionne.RotateImage((cadreSelectionne.AngleRotationImage + 1) % 360);
                if (this.ucImageCadrage.ImageCadrageTirageData.Tirage.MasquerCadreRedim)
                {
                    this.ucImageCadrage.ShowCadres();
                }
                // Unlike the left step, the right step also offers undo.
                ucToolsTirage.AnnulerOperationPossible = true;
            }
        }

        /// <summary>
        /// Décrémente la luminosité de l'image.
        /// </summary>
        /// <param name="sender">Objet appelant</param>
        /// <param name="e">Paramètres de l'événement</param>
        private void ucTools_BrightMoins(object sender, RoutedEventArgs e)
        {
            // Brightness steps go straight to the frame. The decrease offers undo, while the
            // increase does not change the undo state.
            App.LOGGER.Debug(" -> BrightMoins ");
            if (cadreSelectionne != null)
            {
                cadreSelectionne.DecBrightness();
                if (this.ucImageCadrage.ImageCadrageTirageData.Tirage.MasquerCadreRedim)
                {
                    this.ucImageCadrage.ShowCadres();
                }
                ucToolsTirage.AnnulerOperationPossible = true;
            }
        }

        /// <summary>
        /// Incrémente la luminosité de l'image.
        /// </summary>
        /// <param name="sender">Objet appelant</param>
        /// <param name="e">Paramètres de l'événement</param>
        private void ucTools_BrightPlus(object sender, RoutedEventArgs e)
        {
            App.LOGGER.Debug(" -> BrightPlus ");
            if (cadreSelectionne != null)
            {
                cadreSelectionne.IncBrightness();
                if (this.ucImageCadrage.ImageCadrageTirageData.Tirage.MasquerCadreRedim)
                {
                    this.ucImageCadrage.ShowCadres();
                }
            }
        }

        /// <summary>
        /// Active l'effet yeux rouges.
        /// </summary>
        /// <param name="sender">Objet appelant</param>
        /// <param name="e">Paramètres de l'événement</param>
        private void ucTools_YeuxRougeOn(object sender, RoutedEventArgs e)
        {
            // Switches the correction on and sets the toolbar the same way
            // UpdateUserControlEffects does for YeuxRouge = true.
            if (cadreSelectionne != null)
            {
                // Any exception, for example from a frame with no format loaded, is swallowed and
                // the toolbar is left as it was.
                try
                {
                    cadreSelectionne.ImageCadrageTirageData.YeuxRouge = true;

                    ucToolsTirage.YeuxRougeOnVisible = true;
                    ucToolsTirage.YeuxRougeOnPossible = true;

                    ucToolsTirage.YeuxRougeOffVisible = false;
                    ucToolsTirage.YeuxRougeOffPossible = false;

                    ucToolsTirage.TexteEffetYeuxRouge = App.TRANSLATOR.GetTranslation("Effets.CorrectionYeuxRougeOn");
                    if (this.ucImageCadrage.ImageCadrageTirageData.Tirage.MasquerCadreRedim)
                    {
                        this.ucImageCadrage.ShowCadres();
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Désactive l'effet yeux rouges.
        /// </summary>
        /// <param name="sender">Objet appelant</param>
        /// <param name="e">Paramètres de l'événement</param>
        private void ucTools_YeuxRougeOff(object sender, RoutedEventArgs e)
        {
            if (cadreSelectionne != null)
            {
                try
                {
                    // Switches the correction off and sets the toolbar in the opposite way to the
                    // On handler.
                    cadreSelectionne.ImageCadrageTirageData.YeuxRouge = false;

                    ucToolsTirage.YeuxRougeOnVisible = false;
                    ucToolsTirage.YeuxRougeOnPossible = false;

                    ucToolsTirage.YeuxRougeOffVisible = true;
                    ucToolsTirage.YeuxRougeOffPossible = true;

                    ucToolsTirage.TexteEffetYeuxRouge = App.TRANSLATOR.GetTranslation("Effets.CorrectionYeuxRougeOff");
                    if (this.ucImageCadrage.ImageCadrageTirageData.Tirage.MasquerCadreRedim)
                    {
                        this.ucImageCadrage.ShowCadres();
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Active l'effet noir et blanc.
        /// </summary>
        /// <param name="sender">Objet appelant</param>
        /// <param name="e">Paramètres de l'événement</param>
        private void ucTools_NoirEtBlanc(object sender, RoutedEventArgs e)
        {
            if (cadreSelectionne != null)
            {
                // Black and white and sepia are applied only when the format has an image file.
                if (cadreSelectionne.ImageCadrageTirageData.ImageFile != null)
                {
                    cadreSelectionne.AppliquerNoirEtBlanc();
                    var image = cadreSelectionne.ImageCadrageTirageData.ImageFile.ImageMorphee;

                    ucToolsTirage.AnnulerOperationPossible = true;
                    // Once applied, NoirEtBlanc on the modified image is true, so the button is
                    // disabled until an undo clears it.
                    ucToolsTirage.NoirEtBlancPossible = !image.NoirEtBlanc;
                    if (this.ucImageCadrage.ImageCadrageTirageData.Tirage.MasquerCadreRedim)
                    {
                        this.ucImageCadrage.ShowCadres();
                    }
                    // The event is marked handled only when the effect was applied.
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Active l'effet Sépia.
        /// </summary>
        /// <param name="sender">Objet appelant</param>
        /// <param name="e">Paramètres de l'événement</param>
        private void ucTools_Sepia(object sender, RoutedEventArgs e)
        {
            if (cadreSelectionne != null)
            {
                if (cadreSelectionne.ImageCadrageTirageData.ImageFile != null)
                {
                    cadreSelectionne.AppliquerSepia();
                    var image = cadreSelectionne.ImageCadrageTirageData.ImageFile.ImageMorphee;

                    ucToolsTirage.AnnulerOperationPossible = true;
                    // Sepia follows the same rule: its button is disabled while the modified image
                    // is sepia.
                    ucToolsTirage.SepiaPossible = !image.Sepia;
                    if (this.ucImageCadrage.ImageCadrageTirageData.Tirage.MasquerCadreRedim)
                    {
                        this.ucImageCadrage.ShowCadres();
                    }
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Dézoom d'une unité de l'aperçu de l'image.
        /// </summary>
        /// <param name="sender">Objet appelant</param>
        /// <param name="e">Paramètres de l'événement</param>
        private void ucTools_ZoomMoins(object sender, RoutedEventArgs e)
        {
            if (cadreSelectionne != null)
            {
                if (cadreSelectionne.ImageCadrageTirageData.ImageFile != null)
                {
                    // Each click moves the scale by the frame's ZoomStep. This page does not bound
                    // the result.
                    double newScale = cadreSelectionne.ScaleImage - cadreSelectionne.ZoomStep;
                    cadreSelectionne.Zoom(newScale);
                    if (this.ucImageCadrage.ImageCadrageTirageData.Tirage.MasquerCadreRedim)
                    {
                        this.ucImageCadrage.ShowCadres();
                    }
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Zoom d'une unité sur l'aperçu de l'image.
        /// </summary>
        /// <param name="sender">Objet appelant</param>
        /// <param name="e">Paramètres de l'événement</param>
        private void ucTools_ZoomPlus(object sender, RoutedEventArgs e)
        {
            if (cadreSelectionne != null)
            {
                if (cadreSelectionne.ImageCadrageTirageData.ImageFile != null)
                {
                    double newScale = cadreSelectionne.ScaleImage + cadreSelectionne.ZoomStep;
                    // Zooming in adds one ZoomStep to the current scale.
                    cadreSelectionne.Zoom(newScale);
                    if (this.ucImageCadrage.ImageCadrageTirageData.Tirage.MasquerCadreRedim)
                    {
                        this.ucImageCadrage.ShowCadres();
                    }
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Adjustement de l'aperçu de l'image à la taille de son cadre.
        /// </summary>
        /// <param name="sender">Objet appelant</param>
        /// <param name="e">Paramètres de l'événement</param>
        private void ucTools_FitIn(object sender, RoutedEventArgs e)
        {
            if (cadreSelectionne != null)
            {
                if (cadreSelectionne.ImageCadrageTirageData.ImageFile != null)
                {
                    // Fit-in is enclosed between StartZoom and EndZoom like a manual zoom, then
                    // undo follows the history.
                    cadreSelectionne.StartZoom();
                    cadreSelectionne.ZoomFitIn();
                    if (this.ucImageCadrage.ImageCadrageTirageData.Tirage.MasquerCadreRedim)
                    {
                        this.ucImageCadrage.ShowCadres();
                    }
                    cadreSelectionne.EndZoom();
                    // Undo is read after EndZoom, so it takes this fit into account.
                    ucToolsTirage.AnnulerOperationPossible = !cadreSelectionne.HistoriqueEstVide;
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Remplit le cadre de l'aperçu par l'image.
        /// </summary>
        /// <param name="sender">Objet appelant</param>
        /// <param name="e">Paramètres de l'événement</param>
        private void ucTools_FillIn(object sender, RoutedEventArgs e)
        {
            if (cadreSelectionne != null)
            {
                if (cadreSelectionne.ImageCadrageTirageData.ImageFile != null)
                {
                    // Fill-in uses the same start, action and end sequence as fit-in.
                    cadreSelectionne.StartZoom();
                    cadreSelectionne.ZoomFillIn();
                    if (this.ucImageCadrage.ImageCadrageTirageData.Tirage.MasquerCadreRedim)
                    {
                        this.ucImageCadrage.ShowCadres();
                    }
                    cadreSelectionne.EndZoom();
                    ucToolsTirage.AnnulerOperationPossible = !cadreSelectionne.HistoriqueEstVide;
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Annule les derniers effets spéciaux appliqués sur l'image.
        /// </summary>
        /// <param name="sender">Objet appelant</param>
        /// <param name="e">Paramètres de l'événement</param>
        private void ucTools_CancelEffetImage(object sender, RoutedEventArgs e)
        {
            if (cadreSelectionne != null)
            {
                if (cadreSelectionne.ImageCadrageTirageData != null)
                {
                    // Undo is refused, and its button disabled, when there is no modified image,
                    // no current image, or no history.
                    var image = cadreSelectionne.ImageCadrageTirageData.ImageFile.ImageMorphee;
                    if ((image == null) || (image.ImageActuelle == null) || cadreSelectionne.HistoriqueEstVide)
                    {
                        ucToolsTirage.AnnulerOperationPossible = false;
                        return;
                    }

                    // After the undo, undo stays available only while history remains. The
                    // black-and-white and sepia buttons are re-enabled if the undone step removed
                    // those effects.
                    cadreSelectionne.AnnulerDerniereOperation();
                    ucToolsTirage.AnnulerOperationPossible = !cadreSelectionne.HistoriqueEstVide;
                    ucToolsTirage.NoirEtBlancPossible = !image.NoirEtBlanc;
                    ucToolsTirage.SepiaPossible = !image.Sepia;
                    if (this.ucImageCadrage.ImageCadrageTirageData.Tirage.MasquerCadreRedim)
                    {
                        this.ucImageCadrage.ShowCadres();
                    }
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Valide le cadrage de l'image.
        /// </summary>
        /// <param name="sender">Objet appelant</param>
        /// <param name="e">Paramètres de l'événement</param>
        private void btnValiderCadrage_Click(object sender, RoutedEventArgs e)
        {
            // Validates the framing of the loaded format, whether or not it was moved.
            if (cadreSelectionne != null)
            {
                if (cadreSelectionne.ImageCadrageTirageData != null)
                {
                    cadreSelectionne.Validate();
                }
            }
        }

        /// <summary>
        /// Valide le cadrage de l'image et passe à l'étape précédente.
        /// </summary>
        /// <param name="sender">Objet appelant</param>
        /// <param name="e">Paramètres de l'événement</param>
        private void btnPrecedent_Click(object sender, RoutedEventArgs e)
        {
            if (cadreSelectionne != null)
            {
                if (cadreSelectionne.ImageCadrageTirageData != null)
                {
                    // Leaving the step validates the framing only if the frame was moved.
                    if (cadreSelectionne.HasBeenMoved())
                    {
                        cadreSelectionne.Validate();
                    }
                }
            }

            // The step change is requested through a routed event, which a process controller up
            // the tree handles.
            this.RaiseEvent(new RoutedEventArgs(TelriTia.ProcessController.AbstractProcessController.PreviousStepEvent));
        }

        /// <summary>
        /// Valide le cadrage de l'image et passe à l'étape suivante.
        /// </summary>
        /// <param name="sender">Objet appelant</param>
        /// <param name="e">Paramètres de l'événement</param>
        private void btnSuivant_Click(object sender, RoutedEventArgs e)
        {
            CommandeContext cde = this.CommandeData;
            // Stores the thumbnail size in the order, and Window_Loaded restores it next time.
            cde.TailleApercus = this.sldTaille.Value;

            if (cadreSelectionne != null)
            {
                if (cadreSelectionne.ImageCadrageTirageData != null)
                {
                    if (cadreSelectionne.HasBeenMoved())
                    {
                        cadreSelectionne.Validate();
                    }
                }
            }

            // Moving forward uses the same conditional validation, then raises the next-step
            // routed event.
            this.RaiseEvent(new RoutedEventArgs(TelriTia.ProcessController.AbstractProcessController.NextStepEvent));
        }

        /// <summary>
        /// Traite le changement d'image dans la liste des aperçus.
        /// </summary>
        /// <param name="sender">Objet appelant</param>
        /// <param name="e">Paramètres de l'événement</param>
        private void lstView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Ignores a cleared selection. A change of image first validates the outgoing frame if
            // it was moved, so the framing is kept before the frame is reloaded.
            if ((lstView.SelectedItem is ImageTirageGroupData) && (cadreSelectionne != null))
            {
                if (cadreSelectionne.ImageCadrageTirageData != null)
                {
                    if (cadreSelectionne.HasBeenMoved())
                    {
                        cadreSelectionne.Validate();
                    }
                }

                ImageTirageGroupData tmpSelImage = lstView.SelectedItem as ImageTirageGroupData;
                // Keeps _SelectedImage in step with the list selection.
                _SelectedImage = tmpSelImage;

                // For NUMERIQUE orders the group's picture is reloaded at THUMB_WIDTH_HQ width
                // when its file exists.
                if (CommandeData.TypeCommande == Commande.TypeCommande.NUMERIQUE)
                {
                    bool retry = false;
                    try
                    {
                        if (File.Exists(tmpSelImage.ImageLocation))
                        {
                            tmpSelImage.UpdateDefinition(ImageFile.THUMB_WIDTH_HQ);
                        }
                        else
                        {
                            // A missing file, or any exception while loading, switches every
                            // format of the group to the loading placeholder, both as thumbnail
                            // and as the original of the modified image.
                            retry = true;
                        }
                    }
                    catch (Exception)
                    {
                        retry = true;
                    }

                    if (retry)
                    {
                        foreach (var img in tmpSelImage.LstFormats)
                        {
                            img.ImageFile.Thumbnail = ImageFile.LoadingInProgress;
                            img.ImageFile.ImageMorphee.ImageOrigine = img.ImageFile.Thumbnail;
                        }
                    }
                }

                // Previous and First are shown only when a previous image exists, Next and Last
                // only when a later one exists. With 3 images: index 0 shows Next and Last, index
                // 2 shows Previous and First, and index 1 shows all four.
                SetButtonEnabledVisibility(BtnPreviousImage, lstView.SelectedIndex > 0);
                SetButtonEnabledVisibility(BtnNextImage, lstView.SelectedIndex >= 0 && lstView.SelectedIndex < selectedImages.Count - 1);
                SetButtonEnabledVisibility(BtnFirstImage, lstView.SelectedIndex > 0);
                SetButtonEnabledVisibility(BtnLastImage, lstView.SelectedIndex >= 0 && lstView.SelectedIndex < selectedImages.Count - 1);

                // The list of formats that can be added is rebuilt from the environment's formats
                // as filtered by the order.
                this.ucTirageFormat.ListeTirages.Clear();

                foreach (Tirage tirage in CommandeData.FiltrerTirages(App.ENVIRONNEMENT.Tirages))
                {
                    TirageDisplay drow = new TirageDisplay(tirage);
                    this.ucTirageFormat.ListeTirages.Add(drow);
                }

                // The ordered formats are shown through a new copy of the group's list, which is
                // why the delete handler removes from both.
                ObservableCollection<ImageTirageData> tmp = new ObservableCollection<ImageTirageData>();
                foreach (var item in tmpSelImage.LstFormats)
                {
                    tmp.Add(item);
                }

                ucTirageFormat.ListeTiragesCommandes = tmp;
                // Normally the first format is shown. Right after Window_Loaded added the current
                // print format, the last one is shown and the flag is reset. Both cases index the
                // list, so a group reaching here must have at least one format.
                if (!_SelectLastPrint)
                {
                    ucTirageFormat.SelectedRow = tmp[0];
                    this.cadreSelectionne.ImageCadrageTirageData = tmpSelImage.LstFormats[0];
                }
                else
                {
                    ucTirageFormat.SelectedRow = tmp[tmp.Count - 1];
                    this.cadreSelectionne.ImageCadrageTirageData = tmpSelImage.LstFormats[tmpSelImage.LstFormats.Count - 1];
                    _SelectLastPrint = false;
                }
                // The frame is redrawn, then the toolbar state and the quality label are refreshed
                // for the new format.
                this.cadreSelectionne.RefreshCadreTirage();
                this.UpdateUserControlEffects();
                qualityUpdate();
            }
        }

        /// <summary>
        /// Compares the picture's pixel size with the print format through PbUtil.GetQualite and
        /// shows the size in blue when the result is above 1, otherwise in red.
        /// </summary>
        private void qualityUpdate()
        {
            //**************************************************
            // Mise à jour de la qualité de l'image
            //**************************************************
            Tirage tirage = this.cadreSelectionne.ImageCadrageTirageData.Tirage;
            int widthpx = this.cadreSelectionne.ImageCadrageTirageData.ImageFile.Exif_PixelWidth;
            int heightpx = this.cadreSelectionne.ImageCadrageTirageData.ImageFile.Exif_PixelHeight;
            // A negative EXIF dimension falls back to the decoded pixel size.
            if (widthpx < 0) widthpx = (int)this.cadreSelectionne.ImageCadrageTirageData.ImageFile.PixelWidth;
            if (heightpx < 0) heightpx = (int)this.cadreSelectionne.ImageCadrageTirageData.ImageFile.PixelHeight;

            Color couleur;

            int result = PbUtil.GetQualite(App.ENVIRONNEMENT.Photographe, tirage, widthpx, heightpx);
            if (result > 1)
                couleur = Colors.Blue; // Good quality
            else
                couleur = Colors.Red; // Bad quality

            // The label reads, for example, "4000x3000px".
            gridImageSizeDispBottom.Content = widthpx.ToString() + "x" + heightpx.ToString()+"px";
            gridImageSizeDispBottom.Foreground = new SolidColorBrush(couleur);
            // The background is white with alpha 0x60, about 38% opacity.
            gridImageSizeDispBottom.Background = new SolidColorBrush(Color.FromArgb(0x60, 0xFF, 0xFF, 0xFF));
            gridImageSizeDispBottom.Visibility = Visibility.Visible;
        }

        private void pageCadrageTirage_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Forces a layout pass whenever the page size changes.
            this.UpdateLayout();
        }

        private void BtnNextImage_Click(object sender, RoutedEventArgs e)
        {
            int selectedIndex = lstView.SelectedIndex;

            // Nothing happens on the last item. For example, with 5 items and index 4, 4 < 4 is
            // false.
            if (selectedIndex < lstView.Items.Count - 1)
            {
                if (cadreSelectionne != null)
                {
                    if (cadreSelectionne.ImageCadrageTirageData != null)
                    {
                        if (cadreSelectionne.HasBeenMoved())
                        {
                            cadreSelectionne.Validate();
                        }
                    }
                }
                // The outgoing frame is validated if moved, then the next item is selected and
                // scrolled into view, which triggers lstView_SelectionChanged.
                lstView.SelectedIndex = selectedIndex + 1;
                lstView.ScrollIntoView(lstView.SelectedItem);
            }
        }

        private void BtnPreviousImage_Click(object sender, RoutedEventArgs e)
        {
            int selectedIndex = lstView.SelectedIndex;

            // Nothing happens on the first item or with no selection (-1).
            if (selectedIndex > 0)
            {
                if (cadreSelectionne != null)
                {
                    if (cadreSelectionne.ImageCadrageTirageData != null)
                    {
                        if (cadreSelectionne.HasBeenMoved())
                        {
                            cadreSelectionne.Validate();
                        }
                    }
                }
                lstView.SelectedIndex = selectedIndex - 1;
                lstView.ScrollIntoView(lstView.SelectedItem);
            }
        }

        /// <summary>
        /// Affichage à la fin des images
        /// </summary>
        /// <param name="sender">Objet appelant</param>
        /// <param name="e">Paramètres de l'événement</param>
        private void BtnLastImage_Click(object sender, RoutedEventArgs e)
        {
            int selectedIndex = lstView.SelectedIndex;
            // Jumping to the end is skipped when already on the last item.
            if (selectedIndex < lstView.Items.Count - 1)
            {
                if (cadreSelectionne != null)
                {
                    if (cadreSelectionne.ImageCadrageTirageData != null)
                    {
                        if (cadreSelectionne.HasBeenMoved())
                        {
                            cadreSelectionne.Validate();
                        }
                    }
                }
                // Selects the last item, for example index 4 of 5 items.
                lstView.SelectedIndex = lstView.Items.Count - 1;
                lstView.ScrollIntoView(lstView.SelectedItem);
            }
        }

        private void BtnFirstImage_Click(object sender, RoutedEventArgs e)
        {
            int selectedIndex = lstView.SelectedIndex;

            // Jumping to the start is skipped when already on the first item or when nothing is
            // selected.
            if (selectedIndex > 0)
            {
                if (cadreSelectionne != null)
                {
                    if (cadreSelectionne.ImageCadrageTirageData != null)
                    {
                        if (cadreSelectionne.HasBeenMoved())
                        {
                            cadreSelectionne.Validate();
                        }
                    }
                }
                lstView.SelectedIndex = 0;
                lstView.ScrollIntoView(lstView.SelectedItem);
            }
        }

        private void ucImageCadrage_MouseDown(object sender, MouseButtonEventArgs e)
        {

        }

        #region Page Dispose
        /// <summary>
        /// Undoes what Window_Loaded set up: event subscriptions, bindings, the provider's
        /// instance, the page's list, the menu handler and the entry group. WpfUtil.WPFclean then
        /// runs on the page itself.
        /// </summary>
        private void pageCadrageTirage_Unloaded(object sender, RoutedEventArgs e)
        {
            ClearEvents();

            if (cadreSelectionne != null)
            {
                // Detaches the frame from its ImageTirage binding before the list data goes away.
                BindingOperations.ClearBinding(cadreSelectionne, UserControlImageCadrageTirage.ImageTirageProperty);
            }

            // Clears the list's binding as well as its ItemsSource, so nothing still points at the
            // groups.
            BindingOperations.ClearBinding(lstView, ItemsControl.ItemsSourceProperty);
            lstView.ItemsSource = null;
            ObjectDataProvider imageTirageGroupList = this.FindResource("imageTirageGroupList") as ObjectDataProvider;
            // The provider is a page resource, so its instance is cleared explicitly along with
            // selectedImages.
            imageTirageGroupList.ObjectInstance = null;
            selectedImages = null;

            _menuHandler = null;
            _SelectedImage = null;

            WpfUtil.WPFclean(this);
        }
        #endregion

        /// <summary>
        /// Copies the loaded format's effects to every group of the order, including the one that
        /// holds the format. Nothing happens when no format is loaded.
        /// </summary>
        private void btnApplyToAll_Click(object sender, RoutedEventArgs e)
        {
            if (cadreSelectionne == null)
                return;

            ImageTirageData current = cadreSelectionne.ImageCadrageTirageData;
            if (current == null)
                return;

            // A moved frame is validated first, so the copied effects include the latest framing.
            if (current != null)
            {
                if (cadreSelectionne.HasBeenMoved())
                {
                    cadreSelectionne.Validate();
                }
            }

            // The effects are compacted, and default parameters are computed once from the source
            // format, before being passed to each group.
            current.CompressEffects();
            ImageTirageData.DefaultParams Params = current.DefaultParamsCalc();

            // The loop runs over the page's copy, which holds the same groups as the order.
            foreach (var item in selectedImages)
            {
                item.ApplyEffectsFrom(current, Params);
            }
        }
    }
}
