/*
 * Lets the user reorder an album order's photos across pages before the next step: by drag and
 * drop, by arrow buttons in a popup, or by sorting on date or name. load turns the order's flat
 * ImagesSelectionnees into selectedImagesWithSeparator, where PageSeparator items mark page breaks
 * and background or decoration images stay out of view but are counted per page in
 * _nbCadresFondDecoParPage. Moves are checked by CanMoveElement against a per-page photo limit,
 * and edits set _modifications or _modificationsOptionTri. btnSuivant_Click writes the list back
 * into ImagesSelectionnees, re-inserting each page's hidden images, and stores the frames per page
 * in ModelePages.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Collections.ObjectModel;

using TelriTia.ProcessController;
using Zenrotix.Tools;
using Zenrotix.TelriTia.Tools;
using Zenrotix.TelriTia.ServiceClient.Service;
using System.Diagnostics;
using System.Windows.Threading;

using System.Windows.Markup;

namespace TelriTia
{
    public partial class PageTriImages : System.Windows.Controls.Page, IMenuHandler
    {
        // DEBUT Gestion du Menu 
        /// <summary>
        /// Renvoi la commande courante
        /// </summary>
        public CommandeContext CommandeAlbumData
        {
            // Returns null instead of throwing when the DataContext is not a CommandeContext; most
            // members below cast its ProduitSelectionne to AlbumZenrotix, so it must be set before
            // the page loads.
            get { return ((DataContext is CommandeContext) ? DataContext as CommandeContext : null); }
            set { DataContext = value; }
        }

        /// <summary>
        /// Flat list bound to the list view through the "imagesSelectionneesList" provider: photos
        /// in page order with a PageSeparator after each page, e.g. a 3-photo page then a 2-photo
        /// page reads I I I | I I, with or without a trailing separator depending on load.
        /// Background and decoration images never appear in it.
        /// </summary>
        private ObservableCollection<ImageOrSeparator> selectedImagesWithSeparator = null;
        /// <summary>
        /// Image whose PropertyChanged is currently hooked to img_PropertyChanged; kept so the
        /// handler can be detached when the selection changes or the page unloads.
        /// </summary>
        private ImageFile selectedImage = null;

        // Menu Handler
        private MenuHandler _menuHandler = null;
        /// <summary>
        /// Created in load; its ProcessDrop event routes drops to MoveElement, and its
        /// IsDragInProgress flag stops popup refreshes while a drag runs.
        /// </summary>
        private SortingListViewDragDropManager dragMgr = null;

        /// <summary>
        /// One entry per visible page, in list order: how many of that page's frames hold
        /// background or decoration images. Filled by load, read when the hidden images are
        /// re-inserted and when frames per page are counted. Pages added only to reach
        /// NombrePagesMini have no entry.
        /// </summary>
        private List<int> _nbCadresFondDecoParPage = null;
        private List<int> _nbPhotosParPage = null;
        /// <summary>
        /// When it holds more than one value, load takes this page split ahead of the order's
        /// ModelePages.
        /// </summary>
        private List<int> NbPhotosParPage
        {
            get
            {
                return this._nbPhotosParPage;
            }
            set
            {
                this._nbPhotosParPage = value;
            }
        }

        /// <summary>
        /// Set by moves, deletions, rotations, and by hidden images found when leaving; makes
        /// btnSuivant_Click regenerate or update the album pages.
        /// </summary>
        private bool _modifications = false;
        /// <summary>
        /// Set by SortPhoto; when true, btnSuivant_Click asks for full regeneration rather than an
        /// update of the existing pages.
        /// </summary>
        private bool _modificationsOptionTri = false;

        /// <summary>
        /// Per-page photo limit enforced by CanMoveElement; load replaces this default with the
        /// environment's value for the product size.
        /// </summary>
        int nbMaxImagesParPage = 7;

        public PageTriImages()
        {
            // Required to initialize variables
            InitializeComponent();
        }

        // Fonction de tri par date ou par nom des images
        private void SortPhoto()
        {
            // The IsDefault flags of the three sort buttons double as the current sort mode; in
            // manual mode the user's order is left alone.
            if (btnTriManuel.IsDefault)
            {
                return;
            }

            List<ImageFile> triList = new List<ImageFile>();
            // Only the photos are sorted; separators are dealt with in the rebuild below.
            triList.AddRange(PbUtil.GetImageFiles(selectedImagesWithSeparator));

            if (btnTriParDate.IsDefault)
            {
                triList.Sort(new ImageFileComparer(ImageFileComparer.Tri.TriParDate));
            }
            else
            {
                triList.Sort(new ImageFileComparer(ImageFileComparer.Tri.TriParNom));
            }

            // The rebuild keeps every separator at its old position and fills the image slots with
            // the sorted photos in turn, so each page keeps its photo count; e.g. Ib Ia | Ic
            // sorted by name gives Ia Ib | Ic.
            ObservableCollection<ImageOrSeparator> newSortedImagesWithSeparator = new ObservableCollection<ImageOrSeparator>();

            int indexTri = 0;
            foreach (ImageOrSeparator imgSep in selectedImagesWithSeparator)
            {
                if (imgSep is ImageFile)
                {
                    newSortedImagesWithSeparator.Add(triList[indexTri]);
                    indexTri += 1;
                }
                else
                {
                    newSortedImagesWithSeparator.Add(new PageSeparator());
                }
            }

            // The list view only sees the new collection once the provider's instance is swapped
            // below.
            selectedImagesWithSeparator = newSortedImagesWithSeparator;

            // Met à jour l'affichage
            System.Windows.Data.ObjectDataProvider odp = this.FindResource("imagesSelectionneesList") as System.Windows.Data.ObjectDataProvider;
            odp.ObjectInstance = selectedImagesWithSeparator;

            // The list view generates containers for the new collection, so the preview size is
            // applied again; containers not yet loaded get it through lvi_Loaded.
            this.SetPreviewSize(sldTaille.Value);

            // Sorting is recorded apart from manual edits because btnSuivant_Click answers it with
            // full page regeneration.
            this._modificationsOptionTri = true;
        }

        // Fonction appelant le menu principal
        private void HomeHandler(object sender, RoutedEventArgs e)
        {
            // Passes the menu handler and the routed event on to the application's page-change
            // handling.
            App.HandleMessageChangementPage(_menuHandler, false, false, e, null);
        }

        // Fonction gérant la fermeture du programme
        private void WindowClosing(object sender, CancelEventArgs e)
        {
            // Same handler for window closing, here with a true flag and the CancelEventArgs
            // instead of the routed args.
            App.HandleMessageChangementPage(_menuHandler, false, true, null, e);
        }

        private void Translate()
        {
            // Traduction des textes de l'écran
            redirectcontrol.Translate();

            // When no translation exists for the title, nothing is changed and the texts from the
            // markup stay.
            if (App.TRANSLATOR.GetTranslation("PageTriImages.Title") != null)
            {
                this.Title = App.TRANSLATOR.GetTranslation("PageTriImages.Title");
                this.txtTriPhotosBig.Text = App.TRANSLATOR.GetTranslation("PageTriImages.ClassezPartie1"); ;
                this.txtTriPhotosSmall.Text = App.TRANSLATOR.GetTranslation("PageTriImages.ClassezPartie2"); ;
                this.chkSelectionnerTout.Content = App.TRANSLATOR.GetTranslation("PageTriImages.SelectionnerTout"); ;
                this.lblTitreListe.Content = App.TRANSLATOR.GetTranslation("PageTriImages.TitreMesPhotos"); ;
                lblTaille.Content = App.TRANSLATOR.GetTranslation("PageTriImages.lblTaille"); ;

                // The back button gets one of two labels, chosen by the album's PhotoEn1erePage
                // setting.
                if (((AlbumZenrotix)CommandeAlbumData.ProduitSelectionne).PhotoEn1erePage)
                {
                    btnPrecedent.Content = App.TRANSLATOR.GetTranslation("PageTriImages.PrecedentSelectionPhotoPremierePage"); ;
                }
                else
                {
                    btnPrecedent.Content = App.TRANSLATOR.GetTranslation("PageTriImages.PrecedentSelectionImages"); ;
                }
                btnSuivant.Content = App.TRANSLATOR.GetTranslation("PageTriImages.Suivant"); ;

                btnTriParDate.ToolTip = App.TRANSLATOR.GetTranslation("PageTriImages.TriParDate");
                btnTriParNom.ToolTip = App.TRANSLATOR.GetTranslation("PageTriImages.TriParNom");
                btnTriManuel.ToolTip = App.TRANSLATOR.GetTranslation("PageTriImages.TriManuel");
            }
        }

        public void RefreshPopups()
        {
            // No selection means no popups to place.
            if (lstView.SelectedIndex < 0)
            {
                return;
            }

            // ContainerFromItem gives null when no container exists for the item; ShowPopups then
            // returns without placing anything.
            ListViewItem lvi = lstView.ItemContainerGenerator.ContainerFromItem(lstView.SelectedItem) as ListViewItem;
            this.ShowPopups(lvi, false);
        }

        public void ShowPopups()
        {
            if (lstView.SelectedIndex < 0)
            {
                return;
            }

            ListViewItem lvi = lstView.ItemContainerGenerator.ContainerFromItem(lstView.SelectedItem) as ListViewItem;

            this.ShowPopups(lvi, true);
        }

        public void ShowPopups(int index)
        {
            if (index < 0)
            {
                return;
            }

            // Index-based lookup, used after a move when the item's new position is known.
            ListViewItem lvi = lstView.ItemContainerGenerator.ContainerFromIndex(index) as ListViewItem;
            this.ShowPopups(lvi, true);
        }

        public void ShowPopups(ListViewItem item, bool show)
        {
            if (item == null)
            {
                return;
            }

            // Width of the position arrow control, larger in BORNE mode.
            double arrowWith = 124;
            if (App.MODE == ParamHelper.ApplicationTarget.BORNE)
            {
                arrowWith = 220;
            }

            // Item origin in canvas coordinates, the space both popups are placed in.
            Point ptItem = item.TranslatePoint(new Point(0, 0), canvasLstView);

            // The effects panel goes 5 units right of the item, or 5 units left of it when it
            // would pass the list view's right edge; rightSide records which side was used.
            double x = ptItem.X + item.ActualWidth + 5;
            double y = ptItem.Y;
            System.Windows.HorizontalAlignment rightSide = System.Windows.HorizontalAlignment.Right;

            if (x + ucEffects.Width > lstView.ActualWidth)
            {
                x = ptItem.X - ucEffects.Width - 5;
                rightSide = System.Windows.HorizontalAlignment.Left;
            }

            // Pulled up so its bottom edge stays within the list view's height.
            if (y + ucEffects.Height > lstView.ActualHeight)
            {
                y = lstView.ActualHeight - ucEffects.Height;
            }

            ucEffects.SetValue(Canvas.LeftProperty, x);
            ucEffects.SetValue(Canvas.TopProperty, y);
            ucEffects.Visibility = Visibility.Visible;

            Rect ucrect = new Rect(x, y, ucEffects.Width, ucEffects.Height);

            // The arrow control is centered under the item, 5 units below it; e.g. an item at X
            // 10, 100 wide, with a 124-wide arrow gives arrowX 10 - (124 - 100) / 2 = -2.
            double arrowX = ptItem.X - (ucPosition.Width - item.ActualWidth)/2;
            double arrowY = ptItem.Y + item.ActualHeight + 5;

            // The width is reset to the mode's value each time, undoing any shrink done below for
            // an earlier item.
            if (ucPosition.Width != arrowWith)
            {
                ucPosition.Width = arrowWith;
            }

            Rect arrowrect = new Rect(arrowX, arrowY, ucPosition.Width, ucPosition.Height);

            // If the two popups overlap, the arrow moves next to the effects panel with a 5-unit
            // gap: to the panel's left when the panel is right of the item, to its right
            // otherwise.
            if (ucrect.IntersectsWith(arrowrect))
            {
                if (rightSide == System.Windows.HorizontalAlignment.Right)
                {
                    arrowX = x - ucPosition.Width - 5;
                }

                if (rightSide == System.Windows.HorizontalAlignment.Left)
                {
                    arrowX = x + ucEffects.Width + 5;
                }
            }

            // Arrow past the canvas left edge: it is shrunk to fit when at least 96 units remain,
            // e.g. the -2 above gives width 122 at X 0; otherwise it is clamped to 96 at X 0 and
            // the effects panel is pushed to X 101 so the two stay apart.
            if (arrowX < 0)
            {
                if (ucPosition.Width + arrowX >= 96)
                {
                    ucPosition.Width += arrowX;
                    arrowX = 0;
                }
                else
                {
                    ucPosition.Width = 96;
                    arrowX = 0;
                    x = (96 + 5);
                    ucEffects.SetValue(Canvas.LeftProperty, x);
                }
            }

            ucPosition.SetValue(Canvas.LeftProperty, arrowX);
            ucPosition.SetValue(Canvas.TopProperty, arrowY);
            ucPosition.Visibility = Visibility.Visible;
        }

        public void HidePopups()
        {
            // Both popups are hidden together; ShowPopups makes them visible again.
            ucEffects.Visibility = Visibility.Hidden;
            ucPosition.Visibility = Visibility.Hidden;
        }

        void OnListViewDragEnter(object sender, DragEventArgs e)
        {
            // Popups are hidden when a drag enters the list; the layout and scroll handlers also
            // skip refreshing them while the drag manager reports a drag.
            this.HidePopups();
            e.Effects = DragDropEffects.Move;
        }

        void OnListViewDrop(object sender, DragEventArgs e)
        {
            // Forces layout so the item containers match the reordered collection right after the
            // drop.
            lstView.UpdateLayout();
            e.Effects = DragDropEffects.Move;
        }

        /// <summary>
        /// Moves each selected image one place left past an unselected neighbour, keeping runs of
        /// selected images together; e.g. A B* C* gives B C A, while a selected first item stays
        /// first.
        /// </summary>
        List<ImageFile> ShiftSelectionLeft(List<ImageFile> lstImages)
        {
            List<ImageFile> newList = new List<ImageFile>();

            foreach (ImageFile img in lstImages)
            {
                if (lstView.SelectedItems.Contains(img))
                {
                    // Inserting before the last added item swaps past it only when that item is
                    // unselected; a selected predecessor means this one just follows it.
                    if ((newList.Count > 0) && (!lstView.SelectedItems.Contains(newList[newList.Count - 1])))
                    {
                        newList.Insert(newList.Count - 1, img);
                    }
                    else
                    {
                        newList.Add(img);
                    }
                }
                else
                {
                    newList.Add(img);
                }
            }

            return newList;
        }

        /// <summary>
        /// Recherche un noeud par son nom
        /// </summary>
        /// <param name="element"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static System.Windows.Media.Visual GetDescendantByName(System.Windows.Media.Visual element, string name)
        {
            if (element == null)
                return null;

            if (element is FrameworkElement && (element as FrameworkElement).Name == name)
                return element;

            Visual foundElement = null;
            // Templates are applied first so parts created by a control template exist in the
            // visual tree before its children are walked.
            if (element is FrameworkElement)
                (element as FrameworkElement).ApplyTemplate();

            // Depth-first over the children in order; the first match found is returned, null when
            // there is none.
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
            {
                System.Windows.Media.Visual visual = VisualTreeHelper.GetChild(element, i) as System.Windows.Media.Visual;
                foundElement = GetDescendantByName(visual, name);


                if (foundElement != null)
                    break;
            }

            return foundElement;
        }

        /// <summary>
        /// Trouve un parent par son type
        /// </summary>
        /// <param name="element"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static DependencyObject GetAncestorByType(DependencyObject element, Type type)
        {
            if (element == null) return null;

            // Exact type match only: a subclass of type does not stop the walk, which climbs
            // visual parents to the root and then returns null.
            if (element.GetType() == type)
                return element;

            return GetAncestorByType(VisualTreeHelper.GetParent(element), type);
        }

        #region IMenuHandler Members
        bool IMenuHandler.HasSpecificMenuHandler()
        {
            // True only once load has created the handler; before that and after unload the page
            // reports no specific menu handler.
            return !(_menuHandler == null);
        }

        MenuHandler IMenuHandler.GetSpecificMenuHandler()
        {
            return _menuHandler;
        }
        #endregion
        // FIN Gestion du Menu

        private void load()
        {
            // Création de l'affichage
            List<int> lstCadresPhotosParPage = null;

            // Limit used by CanMoveElement, taken from the environment for this product size.
            nbMaxImagesParPage = App.ENVIRONNEMENT.NombreMaximumPhotosParPageModele(CommandeAlbumData.TailleProduit);

            // Page split source, by priority: a NbPhotosParPage list with at least two entries,
            // then stored ModelePages, then a computed fill model. Each entry is a page's frame
            // count, hidden background and decoration images included.
            if (NbPhotosParPage != null && NbPhotosParPage.Count > 1)
            {
                lstCadresPhotosParPage = NbPhotosParPage;
            }
            else if (CommandeAlbumData.ModelePages != null && CommandeAlbumData.ModelePages.Count > 0)
            {
                lstCadresPhotosParPage = CommandeAlbumData.ModelePages;
            }
            else
            {
                lstCadresPhotosParPage = CommandeAlbumData.GetFillAlbumModel();
            }

            selectedImagesWithSeparator = new ObservableCollection<ImageOrSeparator>();

            int j = 0;

            // When a first-page photo is available but not used by this album, reading starts past
            // the frames of PagesAlbum[0], so those images are skipped.
            if (CommandeAlbumData.PhotoEn1erePageEnabled && !((AlbumZenrotix)CommandeAlbumData.ProduitSelectionne).PhotoEn1erePage)
            {
                j = CommandeAlbumData.PagesAlbum[0].NbCadresImage;
            }

            List<int> nbCadresFondDecoParPage = new List<int>();

            for (int i = 0; i < lstCadresPhotosParPage.Count; i++)
            {
                int fondDecoCount = 0;

                // Reads the page's frames in order from ImagesSelectionnees; running out before
                // every frame is read means split and selection disagree, which is logged with the
                // split and the image count and then thrown.
                for (int k = 0; k < lstCadresPhotosParPage[i]; k++)
                {
                    if (j >= CommandeAlbumData.ImagesSelectionnees.Count)
                    {
                        string details = "";
                        foreach (int l in lstCadresPhotosParPage)
                        {
                            details += l.ToString() + " - ";
                        }
                        // Cuts the trailing " - " so the details read like "3 - 2".
                        details = details.Substring(0, details.Length - 3);

                        App.LOGGER.Debug("PageTriImages : Chargement de la liste photos / séparateur : REPARTITION INCORRECTE // NB DE PHOTOS !!! ");
                        App.LOGGER.Debug(" Détails de la répartition des photos par page : " + details);
                        App.LOGGER.Debug(" Nombre de photos sélectionnées : " + CommandeAlbumData.ImagesSelectionnees.Count);

                        throw new Exception(App.TRANSLATOR.GetTranslationDflt("App.Message.InfoErreurInitialisationAucuneDonnee", "PageTriImages: load error"));
                    }

                    ImageFile img = CommandeAlbumData.ImagesSelectionnees[j];

                    // Background and decoration images are counted for the page but not shown.
                    if (img.IsFondPage || img.IsFondPageGlobal || img.IsImageDeco)
                    {
                        fondDecoCount += 1;
                    }
                    else
                    {
                        // With a first-page photo, page 0 belongs to that photo: its images are
                        // consumed, but neither they, a separator nor a count are added, so the
                        // list and _nbCadresFondDecoParPage start at the next page.
                        if ((i != 0) || (!((AlbumZenrotix)CommandeAlbumData.ProduitSelectionne).PhotoEn1erePage))
                        {
                            selectedImagesWithSeparator.Add(img);
                        }
                    }
                    j += 1;
                }

                if ((i != 0) || (!((AlbumZenrotix)CommandeAlbumData.ProduitSelectionne).PhotoEn1erePage))
                {
                    selectedImagesWithSeparator.Add(new PageSeparator());
                    nbCadresFondDecoParPage.Add(fondDecoCount);
                }
            }

            this._nbCadresFondDecoParPage = nbCadresFondDecoParPage;

            // Every page got a trailing separator. At the maximum page count, or with as many
            // pages as selected images, the last one is removed; below the minimum, extra
            // separators add empty pages up to it; otherwise an empty last page remains. E.g.
            // split [3,2], minimum 4, 5 images: I I I | I I | | |.
            if ((lstCadresPhotosParPage.Count >= CommandeAlbumData.ProduitSelectionne.NombrePagesMaxi)
                || (lstCadresPhotosParPage.Count == CommandeAlbumData.ImagesSelectionnees.Count))
            {
                selectedImagesWithSeparator.RemoveAt(selectedImagesWithSeparator.Count - 1);
            }
            else if (lstCadresPhotosParPage.Count < CommandeAlbumData.ProduitSelectionne.NombrePagesMini)
            {
                for (int i = CommandeAlbumData.ProduitSelectionne.NombrePagesMini - lstCadresPhotosParPage.Count; i > 0; i--)
                {
                    selectedImagesWithSeparator.Add(new PageSeparator());
                }
            }

            // Met à jour l'affichage
            System.Windows.Data.ObjectDataProvider odp = this.FindResource("imagesSelectionneesList") as System.Windows.Data.ObjectDataProvider;
            // The list view receives the collection through this provider, not through
            // ItemsSource.
            odp.ObjectInstance = selectedImagesWithSeparator;

            lstView.ItemContainerStyle = null;

            // Drag manager with a semi-transparent adorner; drops are applied by
            // dragMgr_ProcessDrop.
            dragMgr = new SortingListViewDragDropManager(lstView);
            dragMgr.ShowDragAdorner = true;
            dragMgr.DragAdornerOpacity = 0.7;
            dragMgr.ProcessDrop += dragMgr_ProcessDrop;

            lstView.DragEnter += OnListViewDragEnter;
            lstView.Drop += OnListViewDrop;

            // Slider and previews start at the preview size stored in the order.
            sldTaille.Value = CommandeAlbumData.TailleApercus;
            SetPreviewSize(CommandeAlbumData.TailleApercus);

            // Delete, close and rotate events of the effects panel; all are detached in
            // Window_Unloaded.
            ucEffects.Delete += new RoutedEventHandler(uiMorph_Delete);
            ucEffects.Close += new RoutedEventHandler(uiMorph_Close);
            ucEffects.RotationDone += new RoutedEventHandler(uiMorph_RotationDone);

            WpfUtil.Translate(ucEffects, App.TRANSLATOR);

            // Created last; until this point IMenuHandler reports no specific handler.
            _menuHandler = new MenuHandler();
            _menuHandler.Home = new MenuHandler.MenuItemHandler(HomeHandler);
            _menuHandler.Closing = new MenuHandler.WindowClosingHandler(WindowClosing);
            // C'est déjà initialisé à False par défaut
            _modifications = false;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Next and Back are wrapped in DebounceButtonLock objects during loading; both are
            // disposed when the block ends, whether or not load throws.
            using (new DebounceButtonLock(btnSuivant))
            using (new DebounceButtonLock(btnPrecedent))
            {
                // Personnalisation en fonction du mode
                if (App.MODE == ParamHelper.ApplicationTarget.BORNE)
                {
                    // In BORNE mode the logo and header are hidden, the banner row shrinks to 5
                    // and a dark blue border is drawn.
                    imgLogo.Visibility = Visibility.Hidden;
                    Header.Visibility = Visibility.Hidden;
                    rowBandeau.Height = new GridLength(5);
                    recBordure.Stroke = System.Windows.Media.Brushes.DarkBlue;
                    recBordure.StrokeThickness = 3;
                }
                else
                {
                    redirectcontrol.Visibility = Visibility.Hidden;
                    // Application ExeLogo
                    App.ExeLogoLoad(imgLogo);
                }

                // Translate runs before load and already reads ProduitSelectionne, so the data
                // context must be set by now.
                Translate();

                // The page is disabled with the progress bar shown during load; the finally block
                // restores both even when load throws, and the exception still propagates.
                this.IsEnabled = false;
                pgbLoading.Visibility = Visibility.Visible;

                // The arrow control's move events are hooked here rather than in load, and
                // unhooked in Window_Unloaded.
                ucPosition.MoveLeft += MoveLeft;
                ucPosition.MoveRight += MoveRight;
                ucPosition.MoveToHome += MoveToHome;
                ucPosition.MoveToEnd += MoveToEnd;

                try
                {
                    load();
                }
                finally
                {
                    pgbLoading.Visibility = Visibility.Hidden;
                    this.IsEnabled = true;
                }
            }
        }

        void dragMgr_ProcessDrop(object sender, SortingProcessDropEventArgs e)
        {
            // Passes the half of the target item the drop landed on so MoveElement can adjust the
            // index; moveViaDrop true leaves popups and cursor alone.
            this.MoveElement(e.OldIndex, e.NewIndex, e.TargetDroppedHorizontalAlignment, true);
        }

        private void Window_Unloaded(object sender, RoutedEventArgs e)
        {
            // Teardown mirrors load and Window_Loaded: handlers attached there are detached here.
            this.HidePopups();
            WpfUtil.WPFclean(this);

            if (lstView != null)
            {
                if ((lstView.ItemTemplate != null) || (lstView.ItemTemplateSelector != null))
                {
                    // SetPreviewSize may have attached lvi_Loaded to containers; it is detached
                    // from each.
                    for (int i = 0; i < lstView.Items.Count; i++)
                    {
                        ListViewItem lvi = (ListViewItem)lstView.ItemContainerGenerator.ContainerFromIndex(i);
                        // Removing with a new delegate instance works because delegates compare
                        // equal by target and method.
                        lvi.Loaded -= new RoutedEventHandler(lvi_Loaded);
                    }
                }
            }

            if (selectedImage != null)
            {
                selectedImage.PropertyChanged -= img_PropertyChanged;
                selectedImage = null;
            }

            // Clearing the bound collection also empties the list view.
            selectedImagesWithSeparator.Clear();

            dragMgr.ProcessDrop -= dragMgr_ProcessDrop;
            lstView.DragEnter -= OnListViewDragEnter;
            lstView.Drop -= OnListViewDrop;

            ucEffects.Delete -= new RoutedEventHandler(uiMorph_Delete);
            ucEffects.Close -= new RoutedEventHandler(uiMorph_Close);
            ucEffects.RotationDone -= new RoutedEventHandler(uiMorph_RotationDone);

            ucPosition.MoveLeft -= MoveLeft;
            ucPosition.MoveRight -= MoveRight;
            ucPosition.MoveToHome -= MoveToHome;
            ucPosition.MoveToEnd -= MoveToEnd;

            _menuHandler = null;
            WpfUtil.WPFclean(this);
        }

        private void btnPrecedent_Click(object sender, RoutedEventArgs e)
        {
            // Going back asks for confirmation; Cancel leaves everything unchanged.
            MessageBoxResult resultatMBox = System.Windows.MessageBox.Show(App.TRANSLATOR.GetTranslation("PageTriImages.Message.InfoAvertissementRetourPagePrecedente"),
                App.TRANSLATOR.GetTranslation("PageTriImages.Message.TitreAvertissementRetourPagePrecedente"), MessageBoxButton.OKCancel);

            if (resultatMBox == MessageBoxResult.Cancel)
            {
                return;
            }

            this.HidePopups();

            // A confirmed return clears the album before PreviousStepEvent is raised for the
            // process controller.
            CommandeAlbumData.ClearAlbum();

            RoutedEventArgs eve = new RoutedEventArgs(AbstractProcessController.PreviousStepEvent);
            this.RaiseEvent(eve);
        }

        private void btnSuivant_Click(object sender, RoutedEventArgs e)
        {
            this.HidePopups();

            int numImagesFirstPage = 0;

            // Images belonging to the first page stay untouched at the front of
            // ImagesSelectionnees: PagesAlbum[2]'s frame count when the album uses a first-page
            // photo, PagesAlbum[0]'s otherwise, zero when no first-page photo is enabled.
            if (CommandeAlbumData.PhotoEn1erePageEnabled)
            {
                numImagesFirstPage = CommandeAlbumData.PagesAlbum[((AlbumZenrotix)CommandeAlbumData.ProduitSelectionne).PhotoEn1erePage ? 2 : 0].NbCadresImage;
            }

            // Copy of the old order, needed to update the pages and to find images deleted on this
            // screen.
            List<ImageFile> oldImagesSelectionnees = new List<ImageFile>();
            oldImagesSelectionnees.AddRange(CommandeAlbumData.ImagesSelectionnees);

            List<ImageFile> imagesToReorganize = new List<ImageFile>();

            // Hidden images after that prefix are collected in their current order and re-inserted
            // page by page below.
            foreach (ImageFile img in CommandeAlbumData.ImagesSelectionnees.GetRange(numImagesFirstPage, CommandeAlbumData.ImagesSelectionnees.Count - numImagesFirstPage))
            {
                if (img.IsImageDeco || img.IsFondPage || img.IsFondPageGlobal)
                {
                    imagesToReorganize.Add(img);
                }
            }

            // Hidden images are moved around by the rebuild, so their presence alone counts as a
            // change.
            if (imagesToReorganize.Count > 0)
            {
                this._modifications = true;
            }

            // Everything after the prefix is rebuilt from the list view order.
            CommandeAlbumData.ImagesSelectionnees.RemoveRange(numImagesFirstPage, CommandeAlbumData.ImagesSelectionnees.Count - numImagesFirstPage);

            int currentPageIndex = 0;

            // Each page is written as its hidden images, then its photos; page 0's hidden images
            // go in before the walk and each separator adds the next page's. E.g. counts [1,0],
            // hidden D, list I0 I1 | I2 gives D I0 I1 I2 after the prefix.
            int nbFondDecoReplace = _nbCadresFondDecoParPage[currentPageIndex];
            CommandeAlbumData.ImagesSelectionnees.AddRange(imagesToReorganize.GetRange(0, nbFondDecoReplace));
            imagesToReorganize.RemoveRange(0, nbFondDecoReplace);

            foreach (ImageOrSeparator imgSep in selectedImagesWithSeparator)
            {
                if (imgSep is PageSeparator)
                {
                    currentPageIndex += 1;

                    // Pages beyond the recorded counts, such as empty pages added for the minimum,
                    // get no hidden images.
                    if (currentPageIndex < _nbCadresFondDecoParPage.Count)
                    {
                        nbFondDecoReplace = _nbCadresFondDecoParPage[currentPageIndex];
                        CommandeAlbumData.ImagesSelectionnees.AddRange(imagesToReorganize.GetRange(0, nbFondDecoReplace));
                        imagesToReorganize.RemoveRange(0, nbFondDecoReplace);
                    }
                }

                if (imgSep is ImageFile)
                {
                    CommandeAlbumData.ImagesSelectionnees.Add(imgSep as ImageFile);
                }
            }

            // Detached from every image so none stays hooked to this page after leaving it.
            foreach (ImageFile img in CommandeAlbumData.ImagesSelectionnees)
            {
                img.PropertyChanged -= img_PropertyChanged;
            }

            // Frames per page, hidden images included and the first-page photo's page first when
            // used, become the order's new page model.
            List<int> lstNbCadresParPage = GetNbCadresTypeImageParPage(true);
            CommandeAlbumData.ModelePages = lstNbCadresParPage;

            // S'il y a eu des modifications ou des changement de tri, on régénère l'album avec le nouvel ordre de photos
            if (this._modifications || this._modificationsOptionTri)
            {
                // On ne récupère pas les modifications quand on revient sur cet écran par le bouton suivant
                if (this._modificationsOptionTri || CommandeAlbumData.PagesAlbum == null || CommandeAlbumData.PagesAlbum.Count <= 3)
                {
                    // Recréation des pages sera nécessaire apres l'ecran de choix du modele
                    CommandeAlbumData.GenerationNecessaire = true;
                }
                else
                {
                    // Otherwise the existing pages are updated from the old and new order with the
                    // new frame counts.
                    CommandeAlbumData.UpdatePagesAlbum(oldImagesSelectionnees, CommandeAlbumData.ImagesSelectionnees, lstNbCadresParPage);
                }

                // Images present before but missing now were deleted here and are disposed;
                // uiMorph_Delete always sets _modifications, so deletions reach this loop.
                foreach (ImageFile img in oldImagesSelectionnees)
                {
                    if (!CommandeAlbumData.ImagesSelectionnees.Contains(img))
                    {
                        img.Dispose();
                    }
                }
            }

            // Hands control to the process controller for the next step.
            RoutedEventArgs eve = new RoutedEventArgs(AbstractProcessController.NextStepEvent);
            this.RaiseEvent(eve);
        }

        private List<int> GetNbPhotosParPage(bool inclurePhoto1erePage)
        {
            return this.GetNbPhotosParPage(inclurePhoto1erePage, false);
        }

        private List<int> GetNbPhotosParPage(bool inclurePhoto1erePage, bool inclurePageVide)
        {
            List<int> lstNbPhotosParPage = new List<int>();

            // When asked, the first-page photo's page comes first, counted from PagesAlbum[2]'s
            // image frames that point to a valid index and hold a photo rather than a background
            // or decoration; bad indexes are logged and skipped.
            if (inclurePhoto1erePage && ((AlbumZenrotix)CommandeAlbumData.ProduitSelectionne).PhotoEn1erePage)
            {
                int nbPhotosPage1 = 0;
                foreach (CadreAlbumData cadre in CommandeAlbumData.PagesAlbum[2].CadresPageAlbum)
                {
                    if (cadre.ContentType == CadreAlbumData.CadreType.Image && cadre.ImageFileIndex >= 0)
                    {
                        if (cadre.ImageFileIndex >= CommandeAlbumData.ImagesSelectionnees.Count)
                        {
                            // Erreur : mauvais index
                            App.LOGGER.Error("PageTriImages : Incorrect index for file !");
                        }
                        else
                        {
                            ImageFile img = CommandeAlbumData.ImagesSelectionnees[cadre.ImageFileIndex];
                            if (!img.IsFondPage && !img.IsFondPageGlobal && !img.IsImageDeco)
                            {
                                nbPhotosPage1 += 1;
                            }
                        }
                    }
                }
                lstNbPhotosParPage.Add(nbPhotosPage1);
            }

            int nbPhotosPageCourante = 0;

            foreach (ImageOrSeparator imgSep in selectedImagesWithSeparator)
            {
                if (imgSep is ImageFile)
                {
                    nbPhotosPageCourante += 1;
                }
                else
                {
                    lstNbPhotosParPage.Add(nbPhotosPageCourante);
                    nbPhotosPageCourante = 0;
                }
            }

            if (nbPhotosPageCourante > 0 || inclurePageVide)
            {
                lstNbPhotosParPage.Add(nbPhotosPageCourante);
            }

            return lstNbPhotosParPage;
        }

        /// <summary>
        /// Same walk as GetNbPhotosParPage, but each page also counts its hidden frames from
        /// _nbCadresFondDecoParPage; an empty trailing page is never included here.
        /// </summary>
        private List<int> GetNbCadresTypeImageParPage(bool inclurePhoto1erePage)
        {
            bool inclurePageVide = false;
            List<int> lstNbCadresParPage = new List<int>();

            if (inclurePhoto1erePage && ((AlbumZenrotix)CommandeAlbumData.ProduitSelectionne).PhotoEn1erePage)
            {
                // The first-page photo's page counts all its image frames from PagesAlbum[2].
                lstNbCadresParPage.Add(CommandeAlbumData.PagesAlbum[2].NbCadresImage);
            }

            int currentPageIndex = 0;
            int nbCadreCurrentPage = 0;

            foreach (ImageOrSeparator imgSep in selectedImagesWithSeparator)
            {
                if (imgSep is ImageFile)
                {
                    nbCadreCurrentPage += 1;
                }
                else
                {
                    // Pages without a recorded count add no hidden frames.
                    if (currentPageIndex < this._nbCadresFondDecoParPage.Count)
                    {
                        nbCadreCurrentPage += this._nbCadresFondDecoParPage[currentPageIndex];
                    }

                    lstNbCadresParPage.Add(nbCadreCurrentPage);
                    nbCadreCurrentPage = 0;
                    currentPageIndex += 1;
                }
            }

            // The page after the final separator gets its hidden count too; e.g. counts [1,0] and
            // I0 I1 | I2 give [3,1].
            if (currentPageIndex < this._nbCadresFondDecoParPage.Count)
            {
                nbCadreCurrentPage += this._nbCadresFondDecoParPage[currentPageIndex];
            }

            if (nbCadreCurrentPage > 0 || inclurePageVide)
            {
                lstNbCadresParPage.Add(nbCadreCurrentPage);
            }

            return lstNbCadresParPage;
        }

        private void SetCursorPosOnSelectedItem()
        {
            // Moves the mouse to the center of the selected item's container, in screen
            // coordinates.
            ListViewItem lvi = lstView.ItemContainerGenerator.ContainerFromItem(lstView.SelectedItem) as ListViewItem;

            Point ptItemTarget = lvi.PointToScreen(new Point(lvi.ActualWidth / 2, lvi.ActualHeight / 2));

            WpfUtil.SetCursorPos((int)ptItemTarget.X, (int)ptItemTarget.Y);
        }

        /// <summary>
        /// Puts the mouse back on a popup element after a move; anything not a FrameworkElement is
        /// ignored. With SortingImagePanel data on the selected container, the element's center is
        /// shifted by ChildTarget minus ChildLocation; e.g. target X 300, location X 250 and a
        /// 40-wide element give X 70 in element coordinates.
        /// </summary>
        private void SetCursorPosOnElement(IInputElement element)
        {
            if (element is FrameworkElement)
            {
                FrameworkElement eMorph = element as FrameworkElement;

                SortingImagePanel.SortingImagePanelData data = null;
                ListViewItem lvi;
                if (lstView.SelectedItem != null)
                {
                    lvi = lstView.ItemContainerGenerator.ContainerFromItem(lstView.SelectedItem) as ListViewItem;
                    data = (SortingImagePanel.SortingImagePanelData)lvi.GetValue(SortingImagePanel.DataProperty);
                }

                Point ptTarget;
                if (data != null)
                {
                    ptTarget = eMorph.PointToScreen(new Point(data.ChildTarget.X - data.ChildLocation.X + eMorph.ActualWidth / 2, data.ChildTarget.Y - data.ChildLocation.Y + eMorph.ActualHeight / 2));

                    WpfUtil.SetCursorPos((int)ptTarget.X, (int)ptTarget.Y);
                }
                else
                {
                    ptTarget = eMorph.PointToScreen(new Point(eMorph.ActualWidth / 2, eMorph.ActualHeight / 2));

                    WpfUtil.SetCursorPos((int)ptTarget.X, (int)ptTarget.Y);
                }
            }
        }

        #region Explore handling
        private void MoveLeft(object sender, RoutedEventArgs e)
        {
            // Arrow moves act only on a single selection; list bounds are checked before
            // MoveElement.
            if (lstView.SelectedItems.Count == 1)
            {
                int oldIndex = lstView.SelectedIndex;
                int newIndex = oldIndex - 1;

                if (newIndex >= 0)
                {
                    this.MoveElement(oldIndex, newIndex);
                }
            }
        }


        private void MoveRight(object sender, RoutedEventArgs e)
        {
            if (lstView.SelectedItems.Count == 1)
            {
                int oldIndex = lstView.SelectedIndex;
                int newIndex = oldIndex + 1;

                // The last item cannot move right.
                if (oldIndex < (lstView.Items.Count - 1))
                {
                    this.MoveElement(oldIndex, newIndex);
                }
            }
        }

        private void MoveToHome(object sender, RoutedEventArgs e)
        {
            if (lstView.SelectedItems.Count == 1)
            {
                int oldIndex = lstView.SelectedIndex;
                int newIndex = 0;

                if (oldIndex >= 0)
                {
                    this.MoveElement(oldIndex, newIndex);
                }
            }
        }

        private void MoveToEnd(object sender, RoutedEventArgs e)
        {
            if (lstView.SelectedItems.Count == 1)
            {
                int oldIndex = lstView.SelectedIndex;
                int newIndex = lstView.Items.Count - 1;

                // Nothing to do when the item is already last.
                if (oldIndex < newIndex)
                {
                    this.MoveElement(oldIndex, newIndex);
                }
            }
        }

        /// <summary>
        /// Simulates the move on flags, true for a photo and false for a page break, and rejects it
        /// if any page would then hold more than nbMaxImagesParPage photos. E.g. limit 2, pages
        /// [2,1] give T T F T F; moving index 3 to 1 gives T T T F F, a run of 3, so false.
        /// </summary>
        protected bool CanMoveElement(int actualIndex, int newIndex)
        {
            List<int> lstNbPhotosParPage = GetNbPhotosParPage(false);

            ObservableCollection<bool> lstImagesParPage = new ObservableCollection<bool>();

            foreach (int nbImagesParPage in lstNbPhotosParPage)
            {
                for (int i = 0; i < nbImagesParPage; i++)
                {
                    lstImagesParPage.Add(true);
                }

                // A break follows every page, so flag indexes line up with the list view items.
                lstImagesParPage.Add(false);
            }

            // ObservableCollection.Move removes at the first index and inserts at the second, the
            // same move later done on the real list.
            lstImagesParPage.Move(actualIndex, newIndex);

            int nbImagesTrouvees = 0;

            foreach (bool isImage in lstImagesParPage)
            {
                if (isImage)
                {
                    nbImagesTrouvees += 1;

                    if (nbImagesTrouvees > this.nbMaxImagesParPage)
                    {
                        return false;
                    }
                    continue;
                }

                // A page break resets the count for the next page.
                nbImagesTrouvees = 0;
            }

            // Covers a run reaching the end of the list.
            if (nbImagesTrouvees > nbMaxImagesParPage)
            {
                return false;
            }

            return true;
        }

        // Cette méthode est appelée lors du déplacement d'un élément vers la gauche / la droite
        private void MoveElement(int actualIndex, int newIndex)
        {
            // Arrow-button moves use Center, so the target index is used as is, and popups and
            // cursor follow the item.
            this.MoveElement(actualIndex, newIndex, System.Windows.HorizontalAlignment.Center, false);
        }

        private void MoveElement(int actualIndex, int newIndex, System.Windows.HorizontalAlignment horAlignTarget, bool moveViaDrop)
        {
            // Drop correction: a drop on an item's left half while moving forward lands one place
            // earlier, on its right half while moving backward one place later, within list
            // bounds. E.g. moving index 2 onto the left half of index 5 gives 4.
            switch (horAlignTarget)
            {
                case System.Windows.HorizontalAlignment.Stretch:
                case System.Windows.HorizontalAlignment.Center:
                    // rien à faire
                    break;

                case System.Windows.HorizontalAlignment.Left:

                    // corriger newIndex si on arrive à la fin d'une page
                    if ((newIndex > 0) && (actualIndex < newIndex))
                    {
                        newIndex -= 1;
                    }

                    break;

                case System.Windows.HorizontalAlignment.Right:

                    // corriger newIndex si on arrive au début d'une nouvelle page
                    if ((newIndex < lstView.Items.Count - 1) && (actualIndex > newIndex))
                    {
                        newIndex += 1;
                    }

                    break;
            }

            // A rejected move shows a warning and leaves the list unchanged.
            if (!this.CanMoveElement(actualIndex, newIndex))
            {
                // Action non autorisée
                string message = App.TRANSLATOR.GetTranslation("PageTriImages.Message.InfoPageCiblePleine");
                string titre = App.TRANSLATOR.GetTranslation("PageTriImages.Message.TitrePageCiblePleine");

                System.Windows.MessageBox.Show(App.Current.MainWindow, message, titre, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            // Passage à l'ordre de tri "manuel"
            this.btnTriParDate.IsDefault = false;
            this.btnTriParNom.IsDefault = false;
            this.btnTriManuel.IsDefault = true;

            // The popup element under the mouse is found before the move, so the cursor can be put
            // back on it once the popups sit at the new position.
            Point ptMouse = Mouse.GetPosition(ucPosition);
            IInputElement iie = ucPosition.InputHitTest(ptMouse);

            ListViewItem item = lstView.ItemContainerGenerator.ContainerFromIndex(actualIndex) as ListViewItem;
            Point ptItem = item.TranslatePoint(new Point(0, 0), canvasLstView);

            // Layout is updated right after the move so the container at newIndex exists for
            // ScrollIntoView and ShowPopups.
            selectedImagesWithSeparator.Move(actualIndex, newIndex);
            lstView.UpdateLayout();

            lstView.ScrollIntoView(lstView.SelectedItem);

            // After a drop the popups and cursor are left where they are.
            if (!moveViaDrop)
            {
                this.ShowPopups(newIndex);
                canvasLstView.UpdateLayout();

                SetCursorPosOnElement(iie);
            }

            this._modifications = true;
        }
        #endregion

        #region UIMorph connection
        /// <summary>
        /// Removes the selected image from the list only; it stays in ImagesSelectionnees until
        /// btnSuivant_Click rebuilds it and disposes it. When a separator is selected the cast
        /// gives null and nothing is removed.
        /// </summary>
        private void uiMorph_Delete(object sender, RoutedEventArgs e)
        {
            ImageFile imgDelete = lstView.SelectedItem as ImageFile;
            this.HidePopups();

            selectedImagesWithSeparator.Remove(imgDelete);
            this._modifications = true;
        }

        private void uiMorph_Close(object sender, RoutedEventArgs e)
        {
            this.HidePopups();
        }

        private void uiMorph_RotationDone(object sender, RoutedEventArgs e)
        {
            // A rotation changes the image, so leaving the page regenerates or updates the album.
            this._modifications = true;
        }
        #endregion

        #region Events handlers
        /// <summary>
        /// Moves the PropertyChanged hook from the previous image to the new one and loads the new
        /// image into the effects panel.
        /// </summary>
        private void lstView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (selectedImage != null)
                {
                    selectedImage.PropertyChanged -= img_PropertyChanged;
                }

                if (lstView.SelectedValue != null && lstView.SelectedValue is ImageFile)
                {
                    ImageFile img = lstView.SelectedValue as ImageFile;
                    ucEffects.InitialiseMorph(img.ImageMorphee, true);
                    // Delete is offered only while the photo count, plus one for a first-page
                    // photo, exceeds NombrePhotosMini; e.g. with a minimum of 10, ten listed
                    // photos allow deletion with a first-page photo (11 > 10) but not without.
                    ucEffects.SuppressionPossible = (PbUtil.ImagesCount(selectedImagesWithSeparator) + (((AlbumZenrotix)CommandeAlbumData.ProduitSelectionne).PhotoEn1erePage ? 1 : 0) > CommandeAlbumData.NombrePhotosMini);

                    img.PropertyChanged += new PropertyChangedEventHandler(img_PropertyChanged);
                    selectedImage = img;

                    RefreshPopups();
                }
            }
            catch (Exception ex)
            {
                // Errors here are sent to the web service log and not rethrown.
                App.SendExceptionToWebServiceLog(ex);
            }
        }

        private void img_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (lstView.SelectedValue != null && lstView.SelectedValue is ImageFile)
            {
                ImageFile img = lstView.SelectedValue as ImageFile;

                // Only changes to the currently selected image refresh the popups.
                if (sender == img)
                {
                    RefreshPopups();
                }
            }
        }

        private void Page_LostFocus(object sender, RoutedEventArgs e)
        {
        }

        private void Page_GotFocus(object sender, RoutedEventArgs e)
        {
            // Popups are re-placed when the page regains focus, provided an item is selected.
            if (lstView.Items != null && lstView.SelectedIndex >= 0)
            {
                this.RefreshPopups();
            }
        }

        private void Page_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // A resize moves the item, so the popups are re-placed.
            this.RefreshPopups();
        }

        private void lstView_LayoutUpdated(object sender, EventArgs e)
        {
            // Layout and scroll changes re-place the popups only while the effects panel is
            // visible and no drag is running.
            if (lstView.Items != null && lstView.SelectedIndex >= 0)
            {
                if ((dragMgr != null) && (dragMgr.IsDragInProgress))
                {
                    return;
                }

                if ((ucEffects != null) && (ucEffects.Visibility == Visibility.Visible))
                {
                    this.RefreshPopups();
                }
            }
        }

        private void sldTaille_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (lstView != null)
            {
                this.SetPreviewSize(e.NewValue);
            }
        }

        /// <summary>
        /// Applies the preview size to each container's template: row1 limits height to size,
        /// column1 width to size, or a fifth of it for separators, e.g. 150 gives 30; separators
        /// also stop taking focus. Containers not yet loaded get lvi_Loaded instead. Any error is
        /// swallowed.
        /// </summary>
        private void SetPreviewSize(double size)
        {
            try
            {
                if (lstView != null)
                {
                    if ((lstView.ItemTemplate != null) || (lstView.ItemTemplateSelector != null))
                    {
                        for (int i = 0; i < lstView.Items.Count; i++)
                        {
                            ListViewItem lvi = (ListViewItem)lstView.ItemContainerGenerator.ContainerFromIndex(i);
                            if (lvi == null)
                                continue;

                            if (!lvi.IsLoaded)
                            {
                                lvi.Loaded += new RoutedEventHandler(lvi_Loaded);
                            }
                            else
                            {
                                // Removed before applying so a handler attached earlier does not
                                // apply the size again on load.
                                lvi.Loaded -= new RoutedEventHandler(lvi_Loaded);
                                ContentPresenter cpmorph = WpfUtil.FindVisualChild<ContentPresenter>(lvi);
                                DataTemplate myDataTemplate = null;
                                // The template comes from ContentTemplate, or from the selector
                                // for this item when none is set.
                                if (cpmorph.ContentTemplate == null)
                                {
                                    myDataTemplate = cpmorph.ContentTemplateSelector.SelectTemplate(lvi.DataContext, null);
                                }
                                else
                                {
                                    myDataTemplate = cpmorph.ContentTemplate;
                                }

                                RowDefinition row1 = (RowDefinition)myDataTemplate.FindName("row1", cpmorph);
                                row1.MaxHeight = size;

                                ColumnDefinition col1 = (ColumnDefinition)myDataTemplate.FindName("column1", cpmorph);

                                if (lvi.DataContext is PageSeparator)
                                {
                                    col1.MaxWidth = size * 0.2;
                                }
                                else
                                {
                                    col1.MaxWidth = size;
                                }

                                if (lvi.DataContext is PageSeparator)
                                {
                                    lvi.Focusable = false;
                                }
                            }
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Late counterpart of SetPreviewSize for containers loaded after it ran, using the
        /// slider's current value.
        /// </summary>
        private void lvi_Loaded(object sender, RoutedEventArgs e)
        {
            ListViewItem lvi = sender as ListViewItem;

            if (lvi != null)
            {
                ContentPresenter cpmorph = WpfUtil.FindVisualChild<ContentPresenter>(lvi);

                if (cpmorph != null)
                {
                    DataTemplate myDataTemplate = null;
                    if (cpmorph.ContentTemplate == null)
                    {
                        myDataTemplate = cpmorph.ContentTemplateSelector.SelectTemplate(lvi.DataContext, null);
                    }
                    else
                    {
                        myDataTemplate = cpmorph.ContentTemplate;
                    }

                    RowDefinition row1 = (RowDefinition)myDataTemplate.FindName("row1", cpmorph);
                    row1.MaxHeight = sldTaille.Value;

                    ColumnDefinition col1 = (ColumnDefinition)myDataTemplate.FindName("column1", cpmorph);

                    if (lvi.DataContext is PageSeparator)
                    {
                        col1.MaxWidth = sldTaille.Value * 0.2;
                    }
                    else
                    {
                        col1.MaxWidth = sldTaille.Value;
                    }
                }

                if (lvi.DataContext is PageSeparator)
                {
                    lvi.Focusable = false;
                }
            }
        }

        private void lstView_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            if (lstView.Items != null && lstView.SelectedIndex >= 0)
            {
                if ((dragMgr != null) && (dragMgr.IsDragInProgress))
                {
                    return;
                }

                if ((ucEffects != null) && (ucEffects.Visibility == Visibility.Visible))
                {
                    // Scrolling moves the selected item, so visible popups follow it.
                    this.RefreshPopups();
                }
            }
        }

        private void lstView_Scroll(object sender, System.Windows.Controls.Primitives.ScrollEventArgs e)
        {
            if (lstView.Items != null && lstView.SelectedIndex >= 0)
            {
                if ((dragMgr != null) && (dragMgr.IsDragInProgress))
                {
                    return;
                }

                if ((ucEffects != null) && ucEffects.Visibility == Visibility.Visible)
                {
                    this.RefreshPopups();
                }
            }
        }
        #endregion


        private void btnTriParDate_Click(object sender, RoutedEventArgs e)
        {
            // This button becomes the sort mode before SortPhoto reads it.
            btnTriParDate.IsDefault = true;
            btnTriParNom.IsDefault = false;
            btnTriManuel.IsDefault = false;

            this.SortPhoto();
        }

        private void btnTriParNom_Click(object sender, RoutedEventArgs e)
        {
            btnTriParDate.IsDefault = false;
            btnTriParNom.IsDefault = true;
            btnTriManuel.IsDefault = false;

            this.SortPhoto();
        }

        private void btnTriManuel_Click(object sender, RoutedEventArgs e)
        {
            btnTriParDate.IsDefault = false;
            btnTriParNom.IsDefault = false;
            // Manual mode makes SortPhoto return at once, keeping the current order.
            btnTriManuel.IsDefault = true;

            this.SortPhoto();
        }

        private delegate void voidDelegate();
    }
}
