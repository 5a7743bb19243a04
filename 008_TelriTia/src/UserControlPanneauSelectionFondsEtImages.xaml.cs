/*
 * Drives a WPF side panel whose three tabs offer photos from a chosen folder or source, page
 * backgrounds and decorative images, each shown in a list view the user drags from. Picking a
 * folder in ucDirList starts a worker thread in RefreshImagesList. That thread lists the files and
 * sends AddPicture and UpdatePicture calls back to the UI thread through the Dispatcher, so
 * lstImages changes only on the UI thread. Each run carries a BackgroundWorkerData with an
 * increasing ThreadNum: a new request sets StopRunning on the previous run, and callbacks whose
 * number is no longer current are dropped. Backgrounds and decorative images are filled
 * synchronously by InitializeFonds, InitializeFondsTemplateCalendrier and InitializeImagesDeco.
 * UpdateImagesFonds reapplies the tab state: grid row sizes, per-image background flags, and which
 * collection the shared "imagesList" provider exposes.
 */
#region USING DIRECTIVES

using System;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using static Zenrotix.TelriTia.ServiceClient.Service.Commande;
using System.Windows.Media.Imaging;
using Zenrotix.Tools;
using System.Windows.Input;
using System.Windows.Data;
using System.Windows.Threading;
using ImageUtil;
using Zenrotix.TelriTia.Tools;
using Zenrotix.TelriTia.ServiceClient.Service;

#endregion // USING DIRECTIVES

namespace TelriTia
{
    public partial class UserControlPanneauSelectionFondsEtImages : UserControl
    {
        const int TAILLE_MINIMUM_IMAGE = 50;
        const int RESOLUTION_MAXIMUM_IMAGE = 66560000;

        /// <summary>
        /// Path of the folder whose photos lstImages holds. ucDirList_SelectedPathChanged clears
        /// the list when a newly selected path differs from it, and keeps the existing entries when
        /// the path is the same.
        /// </summary>
        private String currentSelectedDir = "";

        /// <summary>
        /// Finds the order context in three steps: the control's own DataContext when it is a
        /// CommandeContext, then the DataContext of its direct parent when that parent is a
        /// FrameworkElement holding one, otherwise null. The setter only writes the control's own
        /// DataContext. isImageUsed calls into the result directly, so a context has to be
        /// reachable this way whenever photos are added or updated.
        /// </summary>
        public CommandeContext CommandeAlbumData
        {
            get
            {
                if (DataContext is CommandeContext)
                {
                    return DataContext as CommandeContext;
                }

                DependencyObject parent = this.Parent;

                if ((parent as FrameworkElement) != null)
                {
                    Object dataContext = (parent as FrameworkElement).DataContext;
                    if (dataContext is CommandeContext)
                    {
                        return dataContext as CommandeContext;
                    }
                }

                return null;
            }

            set
            {
                DataContext = value;
            }
        }

        /// <summary>
        /// Photos of the selected folder, with one ImageFilePtr per file, looked up by the file's
        /// virtual path. Entries are added and removed by AddPicture, UpdatePicture and the clear
        /// on a folder change, all of which run on the UI thread.
        /// </summary>
        ImageFilePtrList lstImages = null;

        /// <summary>
        /// Decorative images filled by InitializeImagesDeco. UpdateImagesFonds swaps this
        /// collection into the "imagesList" provider while the decorative tab is checked, so it is
        /// shown through the same provider as the photos.
        /// </summary>
        ObservableCollection<ImageFile> lstImagesDeco = null;

        /// <summary>
        /// Backgrounds filled by InitializeFonds or InitializeFondsTemplateCalendrier and bound
        /// through the "fondsList" provider set in the constructor.
        /// </summary>
        ObservableCollection<ImageFile> lstFonds = null;
        /// <summary>
        /// Exposes the backgrounds collection; the Loaded handler walks it to push translated tool
        /// tips onto each background.
        /// </summary>
        public ObservableCollection<ImageFile> Fonds { get { return lstFonds; } set { lstFonds = value; } }

        /// <summary>
        /// Identifies the ShowFonds dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowFondsProperty = DependencyProperty.Register("ShowFonds", typeof(bool), typeof(UserControlPanneauSelectionFondsEtImages),
            new UIPropertyMetadata(true, new PropertyChangedCallback(OnShowFondsPropertyChanged)));

        /// <summary>
        /// Retrieves or sets the ShowFonds Property.
        /// </summary>
        public bool ShowFonds
        {
            get { return (bool)GetValue(ShowFondsProperty); }
            set { SetValue(ShowFondsProperty, value); }
        }

        /// <summary>
        /// Identifies the ShowListeFonds dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowListeFondsProperty = DependencyProperty.Register("ShowListeFonds", typeof(bool), typeof(UserControlPanneauSelectionFondsEtImages),
            new UIPropertyMetadata(true, new PropertyChangedCallback(OnShowFondsPropertyChanged)));

        /// <summary>
        /// Retrieves or sets the ShowListeFonds Property.
        /// </summary>
        public bool ShowListeFonds
        {
            get { return (bool)GetValue(ShowListeFondsProperty); }
            set { SetValue(ShowListeFondsProperty, value); }
        }

        /// <summary>
        /// Identifies the ShowImagesDeco dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowImagesDecoProperty = DependencyProperty.Register("ShowImagesDeco", typeof(bool), typeof(UserControlPanneauSelectionFondsEtImages),
            new UIPropertyMetadata(true, new PropertyChangedCallback(OnShowImagesDecoPropertyChanged)));

        /// <summary>
        /// Retrieves or sets the ShowImagesDeco Property.
        /// </summary>
        public bool ShowImagesDeco
        {
            get { return (bool)GetValue(ShowImagesDecoProperty); }
            set { SetValue(ShowImagesDecoProperty, value); }
        }

        /// <summary>
        /// Identifies the Enabled dependency property.
        /// </summary>
        public static readonly DependencyProperty EnabledProperty = DependencyProperty.Register("Enabled", typeof(bool), typeof(UserControlPanneauSelectionFondsEtImages),
            new UIPropertyMetadata(true, new PropertyChangedCallback(OnEnabledPropertyChanged)));

        /// <summary>
        /// Retrieves or sets the Enabled Property.
        /// </summary>
        public bool Enabled
        {
            get { return (bool)GetValue(EnabledProperty); }
            set { SetValue(EnabledProperty, value); }
        }

        /// <summary>
        /// Identifies the SelectionMode dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectionModeProperty = DependencyProperty.Register("SelectionMode", typeof(SelectionMode), typeof(UserControlPanneauSelectionFondsEtImages),
            new UIPropertyMetadata(SelectionMode.Single, new PropertyChangedCallback(OnSelectionModePropertyChanged)));

        /// <summary>
        /// Retrieves or sets the SelectionMode Property.
        /// </summary>
        public SelectionMode SelectionMode
        {
            get { return (SelectionMode)GetValue(SelectionModeProperty); }
            set { SetValue(SelectionModeProperty, value); }
        }

        /// <summary>
        /// Identifies the TexteTitle dependency property.
        /// </summary>
        public static readonly DependencyProperty TexteTitleProperty = DependencyProperty.Register("TexteTitle", typeof(string), typeof(UserControlPanneauSelectionFondsEtImages),
            new UIPropertyMetadata("#Images et fonds de pages"));

        /// <summary>
        /// Retrieves or sets the TexteTitle Property.
        /// </summary>
        public string TexteTitle
        {
            get { return (string)GetValue(TexteTitleProperty); }
            set { SetValue(TexteTitleProperty, value); }
        }

        public static readonly DependencyProperty TexteSelectionImagesProperty = DependencyProperty.Register("TexteSelectionImages", typeof(string), typeof(UserControlPanneauSelectionFondsEtImages),
            new UIPropertyMetadata("#Images"));
        public string TexteSelectionImages
        {
            get { return (string)GetValue(TexteSelectionImagesProperty); }
            set { SetValue(TexteSelectionImagesProperty, value); }
        }

        public static readonly DependencyProperty TexteSelectionFondsProperty = DependencyProperty.Register("TexteSelectionFonds", typeof(string), typeof(UserControlPanneauSelectionFondsEtImages),
            new UIPropertyMetadata("#Fonds"));
        public string TexteSelectionFonds
        {
            get { return (string)GetValue(TexteSelectionFondsProperty); }
            set { SetValue(TexteSelectionFondsProperty, value); }
        }

        public static readonly DependencyProperty TexteSelectionImagesDecoProperty = DependencyProperty.Register("TexteSelectionImagesDeco", typeof(string), typeof(UserControlPanneauSelectionFondsEtImages),
            new UIPropertyMetadata("#Images déco"));
        public string TexteSelectionImagesDeco
        {
            get { return (string)GetValue(TexteSelectionImagesDecoProperty); }
            set { SetValue(TexteSelectionImagesDecoProperty, value); }
        }

        public static readonly DependencyProperty TexteAppliquerFondGlobalProperty = DependencyProperty.Register("TexteAppliquerFondGlobal", typeof(string), typeof(UserControlPanneauSelectionFondsEtImages),
            new UIPropertyMetadata("#Appliquer le fond sur toutes les pages"));
        public string TexteAppliquerFondGlobal
        {
            get { return (string)GetValue(TexteAppliquerFondGlobalProperty); }
            set { SetValue(TexteAppliquerFondGlobalProperty, value); }
        }

        public static readonly DependencyProperty TexteThumbSizeProperty = DependencyProperty.Register("TexteThumbSize", typeof(string), typeof(UserControlPanneauSelectionFondsEtImages),
            new UIPropertyMetadata("#Taille des aperçus"));

        public string TexteThumbSize
        {
            get { return (string)GetValue(TexteThumbSizeProperty); }
            set { SetValue(TexteThumbSizeProperty, value); }
        }

        /// <summary>
        /// Identifies the ShowToolTips dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowToolTipsProperty = DependencyProperty.Register("ShowToolTips", typeof(bool), typeof(UserControlPanneauSelectionFondsEtImages),
            new UIPropertyMetadata(true, new PropertyChangedCallback(OnShowToolTipsPropertyChanged)));

        /// <summary>
        /// Retrieves or sets the ShowToolTips Property.
        /// </summary>
        public bool ShowToolTips
        {
            get { return (bool)GetValue(ShowToolTipsProperty); }
            set { SetValue(ShowToolTipsProperty, value); }
        }

        public static readonly DependencyProperty TexteToolTipSelectionImagesProperty = DependencyProperty.Register("TexteToolTipSelectionImages", typeof(string), typeof(UserControlPanneauSelectionFondsEtImages),
            new UIPropertyMetadata("#Faites glisser l'image sur la page pour ajouter un nouveau cadre."));
        public string TexteToolTipSelectionImages
        {
            get { return (string)GetValue(TexteToolTipSelectionImagesProperty); }
            set { SetValue(TexteToolTipSelectionImagesProperty, value); }
        }

        public static readonly DependencyProperty TexteToolTipSelectionFondsProperty = DependencyProperty.Register("TexteToolTipSelectionFonds", typeof(string), typeof(UserControlPanneauSelectionFondsEtImages),
            new UIPropertyMetadata("#Faitez glisser le fond sur la page pour modifier le fond de page"));
        public string TexteToolTipSelectionFonds
        {
            get { return (string)GetValue(TexteToolTipSelectionFondsProperty); }
            set { SetValue(TexteToolTipSelectionFondsProperty, value); }
        }

        public static readonly DependencyProperty TexteToolTipSelectionImagesDecoProperty = DependencyProperty.Register("TexteToolTipSelectionImagesDeco", typeof(string), typeof(UserControlPanneauSelectionFondsEtImages),
            new UIPropertyMetadata("#Faites glisser l'image sur la page pour ajouter un nouveau cadre."));
        public string TexteToolTipSelectionImagesDeco
        {
            get { return (string)GetValue(TexteToolTipSelectionImagesDecoProperty); }
            set { SetValue(TexteToolTipSelectionImagesDecoProperty, value); }
        }


        /// <summary>
        /// Rewritten by the Loaded handler and by the tab click handlers with one of the Selection
        /// tool tips, so what it holds follows the active tab rather than its default.
        /// </summary>
        public static readonly DependencyProperty TexteToolTipListeImagesProperty = DependencyProperty.Register("TexteToolTipListeImages", typeof(string), typeof(UserControlPanneauSelectionFondsEtImages),
            new UIPropertyMetadata("#Faites glisser l'image sur la page pour ajouter un nouveau cadre."));
        public string TexteToolTipListeImages
        {
            get { return (string)GetValue(TexteToolTipListeImagesProperty); }
            set { SetValue(TexteToolTipListeImagesProperty, value); }
        }

        public static readonly DependencyProperty TexteToolTipListeFondsProperty = DependencyProperty.Register("TexteToolTipListeFonds", typeof(string), typeof(UserControlPanneauSelectionFondsEtImages),
            new UIPropertyMetadata("#Faitez glisser le fond sur la page pour modifier le fond de page"));
        public string TexteToolTipListeFonds
        {
            get { return (string)GetValue(TexteToolTipListeFondsProperty); }
            set { SetValue(TexteToolTipListeFondsProperty, value); }
        }

        /// <summary>
        /// Shown and hidden row and column definitions, built once by the static constructor and
        /// shared by every instance of the control.
        /// </summary>
        static RowDefinition rowDefTitreFondsAffiche = null;
        static RowDefinition rowDefTitreFondsMasque = null;
        static RowDefinition rowDefFondsAffiche = null;
        static RowDefinition rowDefFondsMasque = null;
        static ColumnDefinition colDefImagesDecoAffiche = null;
        static ColumnDefinition colDefImagesDecoMasque = null;

        /// <summary>
        /// Set when checking the decorative tab stops a folder load before it finished.
        /// EndRefreshImagesList then restarts that load on the next switch to photos or
        /// backgrounds. RefreshImagesList also resets it at the start of each run, on the worker
        /// thread.
        /// </summary>
        private bool _chargementImagesInterrompu = false;

        /// <summary>
        /// A hidden definition pins Height, MinHeight and MaxHeight to 0, so the row or column
        /// takes no space even if its content asks for some. The shown backgrounds row takes a 40*
        /// share with at least 60 units, and the shown decorative column takes a 50* share.
        /// </summary>
        static UserControlPanneauSelectionFondsEtImages()
        {
            rowDefTitreFondsAffiche = new RowDefinition();
            rowDefTitreFondsAffiche.Height = GridLength.Auto;

            rowDefTitreFondsMasque = new RowDefinition();
            rowDefTitreFondsMasque.Height = new GridLength(0);
            rowDefTitreFondsMasque.MinHeight = 0;
            rowDefTitreFondsMasque.MaxHeight = 0;

            rowDefFondsAffiche = new RowDefinition();
            rowDefFondsAffiche.Height = WpfUtil.GridLengthFromString("40*");
            rowDefFondsAffiche.MinHeight = 60;
            rowDefFondsAffiche.MaxHeight = Double.PositiveInfinity;

            rowDefFondsMasque = new RowDefinition();
            rowDefFondsMasque.Height = new GridLength(0);
            rowDefFondsMasque.MinHeight = 0;
            rowDefFondsMasque.MaxHeight = 0;

            colDefImagesDecoAffiche = new ColumnDefinition();
            colDefImagesDecoAffiche.Width = WpfUtil.GridLengthFromString("50*");

            colDefImagesDecoMasque = new ColumnDefinition();
            colDefImagesDecoMasque.Width = new GridLength(0);
            colDefImagesDecoMasque.MinWidth = 0;
            colDefImagesDecoMasque.MaxWidth = 0;
        }

        /// <summary>
        /// The three collections must exist before UpdateImagesFonds runs at the end, because it
        /// walks lstImages and lstFonds. The two ObjectDataProvider resources are pointed at these
        /// instances so the list views bind to them. Each list view gets its own drag manager,
        /// which shows a 70% opaque adorner while dragging.
        /// </summary>
        public UserControlPanneauSelectionFondsEtImages()
        {
            InitializeComponent();
            currentSelectedDir = "";

            lstImages = new ImageFilePtrList();
            lstFonds = new ObservableCollection<ImageFile>();
            lstImagesDeco = new ObservableCollection<ImageFile>();

            ObjectDataProvider odp = this.FindResource("imagesList") as ObjectDataProvider;
            odp.ObjectInstance = lstImages;

            ObjectDataProvider odpf = this.FindResource("fondsList") as ObjectDataProvider;
            odpf.ObjectInstance = lstFonds;

            // Drag manager images.
            this.dragMgr = new ListViewDragManager(lstView);
            dragMgr.ShowDragAdorner = true;
            dragMgr.DragAdornerOpacity = 0.7;

            // Drag manager fonds.
            this.dragMgrFonds = new ListViewDragManager(lstViewFonds);
            dragMgrFonds.ShowDragAdorner = true;
            dragMgrFonds.DragAdornerOpacity = 0.7;

            UpdateImagesFonds();
        }

        /// <summary>
        /// Any value other than Visible collapses both backgrounds rows by setting Height,
        /// MinHeight and MaxHeight to 0. When shown, the title row sizes to its content and the
        /// list row takes a 40* share with at least 60 units. OnShowFondsPropertyChanged writes the
        /// same two rows with other sizes, so whichever of the two ran last decides the layout.
        /// </summary>
        private void SetRowDefinitionFondsVisibility(Visibility visibility)
        {
            if (visibility == Visibility.Visible)
            {
                rowDefTitreFonds.Height = GridLength.Auto;
                rowDefTitreFonds.MaxHeight = Double.PositiveInfinity;
                rowDefFonds.Height = WpfUtil.GridLengthFromString("40*");
                rowDefFonds.MinHeight = 60;
                rowDefFonds.MaxHeight = Double.PositiveInfinity;
            }

            else
            {
                rowDefTitreFonds.Height = new GridLength(0);
                rowDefTitreFonds.MinHeight = 0;
                rowDefTitreFonds.MaxHeight = 0;
                rowDefFonds.Height = new GridLength(0);
                rowDefFonds.MinHeight = 0;
                rowDefFonds.MaxHeight = 0;
            }
        }

        /// <summary>
        /// Uses the same pattern for the folder and drive row: a 20* share with at least 60 units
        /// when visible, and pinned to 0 otherwise.
        /// </summary>
        private void SetRowDefinitionDriveDirVisibility(Visibility visibility)
        {
            if (visibility == Visibility.Visible)
            {
                rowDefDrivesDirectories.Height = WpfUtil.GridLengthFromString("20*");
                rowDefDrivesDirectories.MinHeight = 60;
                rowDefDrivesDirectories.MaxHeight = Double.PositiveInfinity;
            }

            else
            {
                rowDefDrivesDirectories.Height = new GridLength(0);
                rowDefDrivesDirectories.MinHeight = 0;
                rowDefDrivesDirectories.MaxHeight = 0;
            }
        }

        /// <summary>
        /// Reapplies the state of the three tab toggles and chkFondGeneral. It runs from the
        /// constructor and after every tab or checkbox change.
        /// </summary>
        private void UpdateImagesFonds()
        {
            // The backgrounds rows show only when the backgrounds tab is checked and
            // ShowListeFonds is true. An indeterminate (null) tgbFonds does not compare equal to
            // false, so it leaves the rows shown.
            if (tgbFonds.IsChecked == false || !ShowListeFonds)
            {
                SetRowDefinitionFondsVisibility(Visibility.Hidden);
            }
            else
            {
                SetRowDefinitionFondsVisibility(Visibility.Visible);
            }

            // Decorative images come from AlbumHelper rather than from a folder, so the folder row
            // is collapsed while that tab is checked.
            if (tgbImagesDeco.IsChecked == true)
            {
                SetRowDefinitionDriveDirVisibility(Visibility.Hidden);
            }
            else
            {
                SetRowDefinitionDriveDirVisibility(Visibility.Visible);
            }

            // Photos shown while the backgrounds tab is active are flagged as page backgrounds,
            // and as global ones only when chkFondGeneral is also checked. Their tool tip switches
            // to the background text.
            foreach (ImageFilePtr img in lstImages)
            {
                img.image.IsFondPage = (true == tgbFonds.IsChecked);
                img.image.IsFondPageGlobal = (true == tgbFonds.IsChecked && true == chkFondGeneral.IsChecked);
                img.image.TextToolTip = ((true == tgbFonds.IsChecked)) ? TexteToolTipSelectionFonds : TexteToolTipSelectionImages;
            }

            // Entries in the backgrounds list keep IsFondPage as set when they were built, so only
            // their global flag follows the checkbox.
            foreach (ImageFile img in lstFonds)
            {
                img.IsFondPageGlobal = (true == chkFondGeneral.IsChecked);
            }

            ucDirList.Enabled = true;
            ucDirList.Visibility = System.Windows.Visibility.Visible;
            {
                // Switching the ObjectInstance of the single "imagesList" provider makes its bound
                // view show either the folder photos or the decorative images.
                ObjectDataProvider odp = this.FindResource("imagesList") as ObjectDataProvider;

                if (true == tgbImagesDeco.IsChecked)
                {
                    odp.ObjectInstance = lstImagesDeco;
                }
                else
                {
                    odp.ObjectInstance = lstImages;
                }
            }
        }

        private void ClearImages()
        {
            ClearImageList(lstImages);
        }

        private void ClearFonds()
        {
            ClearImageList(lstFonds);
        }

        private void ClearImagesDeco()
        {
            ClearImageList(lstImagesDeco);
        }

        /// <summary>
        /// Each entry is disposed before the list is cleared, so its Dispose runs before it leaves
        /// the list. A null list is ignored.
        /// </summary>
        private void ClearImageList(ImageFilePtrList lst)
        {
            if (lst == null) return;

            foreach (ImageFilePtr img in lst)
            {
                img.Dispose();
            }

            lst.Clear();
        }

        /// <summary>
        /// Overload for the backgrounds and decorative collections, with the same
        /// dispose-then-clear order and the same null check.
        /// </summary>
        private void ClearImageList(ObservableCollection<ImageFile> lst)
        {
            if (lst == null) return;

            foreach (ImageFile img in lst)
            {
                img.Dispose();
            }

            lst.Clear();
        }

        /// <summary>
        /// Data of the most recent load request. Its ThreadNum is the only number whose callbacks
        /// AddPicture, UpdatePicture and BackgroundWorkerEnd apply. A new request sets its
        /// StopRunning to end that run.
        /// </summary>
        BackgroundWorkerData bgwData;

        /// <summary>
        /// Worker thread of the most recent request. It is checked against ThreadState.Stopped to
        /// decide whether a run still has to be stopped.
        /// </summary>
        private Thread currentThread = null;

        private delegate void AddPictureDelegate(InfoImageId info, int threadNumber);

        /// <summary>
        /// Runs on the UI thread through Dispatcher.Invoke during the first pass of
        /// RefreshImagesList. A call from a superseded run, whose number differs from
        /// bgwData.ThreadNum, is dropped. A path already in the list is skipped, so reloading the
        /// same folder keeps the existing entries. The flags and tool tip come from the current tab
        /// and checkbox state, and UpdatePicture later fills in the thumbnail.
        /// </summary>
        private void AddPicture(InfoImageId info, int threadNumber)
        {
            if (lstImages == null) lstImages = new ImageFilePtrList();
            if (threadNumber != bgwData.ThreadNum)
            {
                return;
            }

            try
            {
                if (lstImages.Contains(info.filePath))
                {
                    return;
                }

                ImageFilePtr ptr = new ImageFilePtr(info, 0);
                ptr.image.IsFondPage = (true == tgbFonds.IsChecked);
                ptr.image.IsFondPageGlobal = (true == chkFondGeneral.IsChecked);
                ptr.image.TextToolTip = ((true == tgbFonds.IsChecked)) ? TexteToolTipSelectionFonds : TexteToolTipSelectionImages;
                ptr.ImageUsed = isImageUsed(info.filePath);
                lstImages.Add(ptr);
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed so that one bad file does not end the run.
                App.SendExceptionToWebServiceLog(ex);
                Console.WriteLine(ex.Message + " - " + ex.StackTrace);
            }
        }

        /// <summary>
        /// UpdatePicture acts on Update and Remove only; any other value leaves the list as it is.
        /// </summary>
        private enum UpdatePictureAction
        {
            Update,
            Remove,
            UNDEF
        };

        private delegate void UpdatePictureDelegate(InfoImageId info, string finalFilepath, UpdatePictureAction action, int threadNumber, BitmapFrame full, DateTime dtMetadata, BitmapFrame thumbnail, int fullPicturePixelWidth, int fullPicturePixelHeight);

        /// <summary>
        /// Applies the result for one file from RefreshImagesList on the UI thread, and ignores
        /// calls from superseded runs. Remove drops and disposes the entry, and does nothing if the
        /// path is not listed. Update fills either the existing entry or a new one with the loaded
        /// frames, pixel size and metadata date, then refreshes its used flag. Only a newly created
        /// entry is appended and scrolled into view.
        /// </summary>
        private void UpdatePicture(InfoImageId info, string finalFilepath, UpdatePictureAction action, int threadNumber, BitmapFrame full, DateTime dtMetadata, BitmapFrame thumbnail, int pixelWidth, int pixelHeight)
        {
            if (lstImages == null) lstImages = new ImageFilePtrList();
            if (threadNumber != bgwData.ThreadNum)
            {
                return;
            }

            var mode = App.MODE;

            try
            {
                ImageFilePtr ptr;
                switch (action)
                {

                    case UpdatePictureAction.Remove:
                        ptr = lstImages.Find(info.filePath);
                        if (ptr == null)
                        {
                            return;
                        }
                        lstImages.Remove(ptr);
                        ptr.Dispose();
                        break;

                    case UpdatePictureAction.Update:

                        ptr = lstImages.Find(info.filePath);
                        if (ptr == null)
                        {
                            ptr = new ImageFilePtr(info, 0);
                        }
                        ptr.Update(info, finalFilepath, full, dtMetadata, thumbnail, pixelWidth, pixelHeight);
                        ptr.ImageUsed = isImageUsed(info.filePath);
                        if (lstImages.Find(info.filePath) == null)
                        {
                            lstImages.Add(ptr);
                            lstView.ScrollIntoView(ptr);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                App.SendExceptionToWebServiceLog(ex);
                Console.WriteLine(ex.Message + " - " + ex.StackTrace);
            }
        }

        private delegate void BackgroundWorkerEndDelegate(int threadNumber);

        /// <summary>
        /// Hides the progress bar only for the current run, so the end of an older run cannot hide
        /// the bar shown for a newer one.
        /// </summary>
        private void BackgroundWorkerEnd(int threadNum)
        {
            if (bgwData != null && threadNum == bgwData.ThreadNum)
            {
                pgbLoading.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        #region images list collect

        /// <summary>
        /// Each collector appends one InfoImageId per file: the file's virtual path as key, its
        /// name as description, and the source object kept for loading. Files of a folder are taken
        /// as listed, while the album and WPD sources are filtered by authorized extension.
        /// </summary>
        void imagesListCollect(MediaUtils.PBDriveFolderInfo folder, InfoImageIdList imgFiles)
        {
            foreach (MediaUtils.PBDriveFileInfo fileInfo in folder.ImageFiles)
            {
                imgFiles.Add(new InfoImageId() { filePath = fileInfo.Vpath, fileDesc = fileInfo.Name, fileInfo = fileInfo });
            }
        }

        /// <summary>
        /// Load is called before the loop so the album's photos are fetched first. The dictionary
        /// values are the photos.
        /// </summary>
        void imagesListCollect(FacebookGraphAPI.FacebookAlbum album, InfoImageIdList imgFiles)
        {
            album.Load();

            foreach (var photo in album)
            {
                if (App.IsAuthorizedExtension(photo.Value.Vpath))
                {
                    imgFiles.Add(new InfoImageId() { filePath = photo.Value.Vpath, fileDesc = photo.Value.Name, fileInfo = photo.Value });
                }
            }
        }

        /// <summary>
        /// Loads the album list, then gathers the photos of every album through the single-album
        /// overload.
        /// </summary>
        void imagesListCollect(FacebookGraphAPI.FacebookAlbums albums, InfoImageIdList imgFiles)
        {
            albums.Load();

            foreach (var kv in albums)
            {
                imagesListCollect(kv.Value, imgFiles);
            }
        }

        void imagesListCollect(WPDcontentBase ct, InfoImageIdList imgFiles)
        {
            foreach (var f in ct.GetFiles())
            {
                if (f.IsAuthorizedExtension)
                {
                    imgFiles.Add(new InfoImageId() { filePath = f.Vpath, fileDesc = f.name, fileInfo = f });
                }
            }
        }

        #endregion

        // Retrieve all images of the selected directory
        private InfoImageIdList GetImagesList(BackgroundWorkerData backData)
        {
            // Builds the sorted file list for the run's selected source, choosing a collector by
            // the source's runtime type. A null or unsupported source throws inside the try block,
            // is logged, and yields an empty list, so that run simply shows nothing. An album list
            // returns an empty list at once.
            InfoImageIdList imgFiles = new InfoImageIdList();

            try
            {
                var info = backData.SelectedDriveInfo;

                if (info == null)
                {
                    throw new Exception("UserControlPanneauSelectionFondsEtImages: SelectedDriveInfo is null !");
                }

                if (info is FacebookGraphAPI.FacebookAlbums)
                {
                    return imgFiles;
                }

                else if (info is FacebookGraphAPI.FacebookAlbum)
                {
                    imagesListCollect(info as FacebookGraphAPI.FacebookAlbum, imgFiles);
                }

                else if (info is WPDcontentBase)
                {
                    imagesListCollect(info as WPDcontentBase, imgFiles);
                }

                else if (info is WPDdevice)
                {
                    // A device is read through its Content, cast to WPDcontentBase. If Content is
                    // another type the cast throws, and the catch below logs the error.
                    imagesListCollect((WPDcontentBase)((WPDdevice)info).Content, imgFiles);
                }

                else if (info is MediaUtils.PBDriveFolderInfo)
                {
                    imagesListCollect(info as MediaUtils.PBDriveFolderInfo, imgFiles);
                }

                else
                {
                    throw new Exception("UserControlPanneauSelectionFondsEtImages: SelectedDriveInfo is unsupported !");
                }

                // Sorted so that the first pass adds entries in a stable order; InfoImageIdList
                // defines that order.
                imgFiles.Sort();
            }
            catch (Exception ex)
            {
                // A ThreadAbortException is passed on so RefreshImagesList can tell an aborted run
                // from a finished one. Other errors are only logged.
                if (ex is System.Threading.ThreadAbortException)
                {
                    throw ex;
                }

                App.SendExceptionToWebServiceLog(ex);
                Console.WriteLine(ex.Message + " - " + ex.StackTrace);
            }
            return imgFiles;
        }

        /// <summary>
        /// Worker-thread body, started by ucDirList_SelectedPathChanged with a
        /// BackgroundWorkerData. It makes three passes over the sorted file list and sends every
        /// list change to the UI thread with a synchronous Dispatcher.Invoke at Background
        /// priority. First it adds an entry for each file, then it removes entries for files seen
        /// before that have gone, then it loads thumbnails for files not already up to date.
        /// StopRunning is polled before each step and after each thumbnail load, and a stopped run
        /// returns without signalling its end.
        /// </summary>
        public void RefreshImagesList(Object env)
        {
            _chargementImagesInterrompu = false;

            BackgroundWorkerData backData = (env as BackgroundWorkerData);

            bool threadAbortEx = false;

            try
            {
                AddPictureDelegate addPictureDelegate = backData.AddPicture;
                UpdatePictureDelegate updatePictureDelegate = backData.UpdatePicture;

                InfoImageIdList imgFiles = GetImagesList(backData);
                backData.NbFiles = imgFiles.Count;

                // Entries that were already loaded when the request was made, keyed by path. The
                // skip check below calls IsUpTodate on them so that those files are not reloaded.
                InfoImageFileList loadedPictures = backData.LoadedPicturesDate;

                foreach (var imgFile in imgFiles)
                {
                    if (backData.StopRunning)
                    {
                        return;
                    }

                    try
                    {
                        // Invoke blocks this thread until AddPicture has run, so the UI list
                        // matches the listing before the removal pass starts. Errors other than a
                        // thread abort are ignored so that one failing file does not end the pass.
                        this.Dispatcher.Invoke(DispatcherPriority.Background, addPictureDelegate, imgFile, backData.ThreadNum);
                    }
                    catch (Exception ex)
                    {
                        if (ex is System.Threading.ThreadAbortException)
                        {
                            throw ex;
                        }
                    }
                }

                if (backData.StopRunning)
                {
                    return;
                }

                // Remove pictures that are no longer present
                if (loadedPictures != null && loadedPictures.Count > 0)
                {
                    foreach (var filePath in loadedPictures.Keys)
                    {
                        if (backData.StopRunning)
                        {
                            return;
                        }

                        if (!imgFiles.Contains(filePath))
                        {
                            // A Remove call only needs the path, so the frames are null and the
                            // pixel sizes -1.
                            Dispatcher.Invoke(DispatcherPriority.Background, updatePictureDelegate, new InfoImageId() { filePath = filePath }, null, UpdatePictureAction.Remove, backData.ThreadNum, null, null, null, -1, -1);
                        }
                    }
                }

                if (backData.StopRunning)
                {
                    return;
                }

                // Update pictures
                foreach (var imgFile in imgFiles)
                {
                    if (backData.StopRunning)
                    {
                        return;
                    }

                    try
                    {
                        // Skips a file when IsUpTodate reports its loaded entry as current.
                        // Reselecting the same folder therefore reloads only new or changed files.
                        if (loadedPictures != null && loadedPictures.ContainsKey(imgFile.filePath) && loadedPictures[imgFile.filePath].IsUpTodate(imgFile))
                        {
                            continue;
                        }

                        string destFilepath;
                        BitmapFrame full, thumbnail;
                        DateTime dtMetadata;
                        int pixelWidth, pixelHeight;

                        // Thumbnails are loaded here on the worker thread, and only the resulting
                        // frames and sizes are passed to the UI thread.
                        var result = imgFile.LoadThumb(out destFilepath, out full, out dtMetadata, out thumbnail, out pixelWidth, out pixelHeight);

                        if (backData.StopRunning)
                        {
                            return;
                        }

                        // A load that reports failure removes the file's entry instead of leaving
                        // it without a thumbnail.
                        if (result)
                        {
                            Dispatcher.Invoke(DispatcherPriority.Background, updatePictureDelegate, imgFile, destFilepath, UpdatePictureAction.Update, backData.ThreadNum, full, dtMetadata, thumbnail, pixelWidth, pixelHeight);
                        }
                        else
                        {
                            Dispatcher.Invoke(DispatcherPriority.Background, updatePictureDelegate, imgFile, destFilepath, UpdatePictureAction.Remove, backData.ThreadNum, full, null, thumbnail, pixelWidth, pixelHeight);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any other error is logged, and the file's entry is removed unless the
                        // run was stopped in the meantime.
                        if (ex is System.Threading.ThreadAbortException)
                        {
                            throw ex;
                        }

                        App.SendExceptionToWebServiceLog(ex);

                        if (backData.StopRunning)
                        {
                            return;
                        }

                        Dispatcher.Invoke(DispatcherPriority.Background, updatePictureDelegate, imgFile, null, UpdatePictureAction.Remove, backData.ThreadNum, null, null, null, -1, -1);
                    }
                }
            } catch (ThreadAbortException)
            {
                // The abort is recorded so that the finally block skips the end signal.
                threadAbortEx = true;
            }
            finally
            {
                // The end signal reaches BackgroundWorkerEnd only for runs that neither aborted
                // nor were stopped. It still carries the run's number, so it is ignored if a newer
                // run has begun.
                if (!threadAbortEx && !backData.StopRunning)
                {
                    Dispatcher.Invoke(DispatcherPriority.Background, backData.BgwEnd, backData.ThreadNum);
                }
            }
        }

        /// <summary>
        /// Per-run state handed to the worker thread: the selected path and source, the run number,
        /// the three UI callbacks, the snapshot of already loaded pictures and the stop flag. The
        /// path, source, number and callbacks are fixed at construction. The UI thread sets
        /// StopRunning, and the worker polls it between steps.
        /// </summary>
        class BackgroundWorkerData
        {
            private String _selectedPath;
            private Object _selectedDrvInfo;
            private AddPictureDelegate _addPictureDelegate;
            private UpdatePictureDelegate _updatePictureDelegate;
            private BackgroundWorkerEndDelegate _bgwEnd;

            private int _nbFiles = 0;
            private int _threadNum;
            private InfoImageFileList _loadedPicturesDate = null;

            private bool _stopRunning = false;

            public string SelectedPath
            {
                get
                {
                    return _selectedPath;
                }
            }

            public Object SelectedDriveInfo
            {
                get
                {
                    return _selectedDrvInfo;
                }
            }

            public int ThreadNum
            {
                get
                {
                    return _threadNum;
                }
            }

            public int NbFiles
            {
                get
                {
                    return this._nbFiles;
                }

                set
                {
                    this._nbFiles = value;
                }
            }

            public bool StopRunning
            {
                get
                {
                    return this._stopRunning;
                }

                set
                {
                    this._stopRunning = value;
                }
            }

            public InfoImageFileList LoadedPicturesDate
            {
                get
                {
                    return this._loadedPicturesDate;
                }

                set
                {
                    this._loadedPicturesDate = value;
                }
            }

            public AddPictureDelegate AddPicture
            {
                get
                {
                    return _addPictureDelegate;
                }
            }

            public UpdatePictureDelegate UpdatePicture
            {
                get
                {
                    return _updatePictureDelegate;
                }
            }

            public BackgroundWorkerEndDelegate BgwEnd
            {
                get
                {
                    return _bgwEnd;
                }
            }

            public BackgroundWorkerData(String selectedPath, Object selectedDrvInfo, int threadNum, AddPictureDelegate addPictureDelegate, UpdatePictureDelegate updatePictureDelegate, BackgroundWorkerEndDelegate bgwEnd)
            {
                _selectedPath = selectedPath;
                _selectedDrvInfo = selectedDrvInfo;
                _addPictureDelegate = addPictureDelegate;
                _updatePictureDelegate = updatePictureDelegate;
                _bgwEnd = bgwEnd;
                _threadNum = threadNum;
                _nbFiles = 0;
            }

            /// <summary>
            /// Builds a record with only a run number and an end callback; the path, the source and
            /// the add and update callbacks stay null.
            /// </summary>
            public BackgroundWorkerData(int threadNum, BackgroundWorkerEndDelegate bgwEnd)
            {
                _bgwEnd = bgwEnd;
                _threadNum = threadNum;
            }
        }

        /// <summary>
        /// One drag manager for each list view, both created in the constructor.
        /// </summary>
        private ListViewDragManager dragMgr;
        private ListViewDragManager dragMgrFonds;

        private static void OnEnabledPropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
        }

        private static void OnSelectionModePropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Serves both ShowFonds and ShowListeFonds, so it reads both current values rather than
        /// e.NewValue. The backgrounds column takes a 50* share when ShowFonds is true. The
        /// backgrounds title and list rows show only when both values are true, with the list row
        /// sized to its content and at least 80 units tall. UpdateImagesFonds sizes the same rows
        /// differently, so whichever runs last wins.
        /// </summary>
        private static void OnShowFondsPropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            UserControlPanneauSelectionFondsEtImages owner = dependencyObject as UserControlPanneauSelectionFondsEtImages;
            if (owner != null)
            {
                bool fonds = owner.ShowFonds;
                bool listeFonds = owner.ShowListeFonds;

                if (fonds)
                {
                    owner.colFonds.Width = WpfUtil.GridLengthFromString("50*");
                    owner.colFonds.MinWidth = 0;
                    owner.colFonds.MaxWidth = Double.PositiveInfinity;
                }
                else
                {
                    owner.colFonds.Width = new GridLength(0);
                    owner.colFonds.MinWidth = 0;
                    owner.colFonds.MaxWidth = 0;
                }

                if (fonds && listeFonds)
                {
                    owner.rowDefTitreFonds.Height = GridLength.Auto;
                    owner.rowDefTitreFonds.MinHeight = 0;
                    owner.rowDefTitreFonds.MaxHeight = Double.PositiveInfinity;

                    owner.rowDefFonds.Height = GridLength.Auto;
                    owner.rowDefFonds.MinHeight = 80;
                    owner.rowDefFonds.MaxHeight = Double.PositiveInfinity;
                }
                else
                {
                    owner.rowDefTitreFonds.Height = new GridLength(0);
                    owner.rowDefTitreFonds.MinHeight = 0;
                    owner.rowDefTitreFonds.MaxHeight = 0;

                    owner.rowDefFonds.Height = new GridLength(0);
                    owner.rowDefFonds.MinHeight = 0;
                    owner.rowDefFonds.MaxHeight = 0;
                }
            }
        }

        private static void OnShowImagesDecoPropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            UserControlPanneauSelectionFondsEtImages owner = dependencyObject as UserControlPanneauSelectionFondsEtImages;
            if (owner != null)
            {
                bool imagesDeco = (bool)e.NewValue;

                if (!imagesDeco)
                {
                    // The grid's own column is collapsed. The tab handlers read ShowImagesDeco
                    // to know whether the decorative tab is hidden.
                    owner.colImagesDeco.Width = new GridLength(0);
                    owner.colImagesDeco.MinWidth = 0;
                    owner.colImagesDeco.MaxWidth = 0;
                }
                else
                {
                    owner.colImagesDeco.Width = WpfUtil.GridLengthFromString("50*");
                    owner.colImagesDeco.MinWidth = 0;
                    owner.colImagesDeco.MaxWidth = Double.PositiveInfinity;
                }
            }
        }

        private static void OnShowToolTipsPropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {

        }

        void OnListViewDragEnter(object sender, DragEventArgs e)
        {
            e.Effects = DragDropEffects.Move;
        }

        void OnListViewDrop(object sender, DragEventArgs e)
        {
            // UpdateLayout makes the view measure and arrange at once, so it reflects the drop
            // before the handler returns.
            lstView.UpdateLayout();
            e.Effects = DragDropEffects.Move;
        }

        /// <summary>
        /// Replaces the backgrounds with one entry per FondAlbum, synchronously on the calling
        /// thread, after disposing the old entries. The control is disabled meanwhile, which also
        /// makes ucDirList_SelectedPathChanged ignore folder changes. Each entry uses its vignette
        /// frame as both the full image and the thumbnail, takes that frame's pixel size, and
        /// stores the FondAlbum Id as FondID. With a 20 ms pause per item, 10 backgrounds take at
        /// least 200 ms.
        /// </summary>
        public void InitializeFonds(List<Zenrotix.TelriTia.ServiceClient.Service.FondAlbum> fonds)
        {
            pgbLoading.Visibility = System.Windows.Visibility.Visible;
            this.IsEnabled = false;
            ClearFonds();
            foreach (Zenrotix.TelriTia.ServiceClient.Service.FondAlbum fondAlb in fonds)
            {
                ImageFile imgFd = new ImageFile(AlbumHelper.GetBitmapPath(fondAlb.Image.VignetteId));
                imgFd.IsFondPage = true;
                imgFd.TextToolTip = TexteToolTipSelectionFonds;
                imgFd.FondID = fondAlb.Id;
                Thread.Sleep(20);
                BitmapFrame bmpFrm = AlbumHelper.GetBitmapFrame(fondAlb.Image.VignetteId);
                imgFd.InitBitmapFrames(bmpFrm, null, bmpFrm, bmpFrm.PixelWidth, bmpFrm.PixelHeight);
                lstFonds.Add(imgFd);
            }
            this.IsEnabled = true;
            pgbLoading.Visibility = System.Windows.Visibility.Hidden;
        }

        /// <summary>
        /// Follows the same steps as InitializeFonds for calendar templates. The frame comes from
        /// each template's RectoSD vignette, and FondID is the template Id.
        /// </summary>
        public void InitializeFondsTemplateCalendrier(List<Zenrotix.TelriTia.ServiceClient.Service.TemplateZenrotix> fonds)
        {
            pgbLoading.Visibility = System.Windows.Visibility.Visible;
            this.IsEnabled = false;
            ClearFonds();
            foreach (Zenrotix.TelriTia.ServiceClient.Service.TemplateZenrotix fondAlb in fonds)
            {
                ImageFile imgFd = new ImageFile(AlbumHelper.GetBitmapPath(fondAlb.RectoSD.VignetteId));
                imgFd.IsFondPage = true;
                imgFd.TextToolTip = TexteToolTipSelectionFonds;
                imgFd.FondID = fondAlb.Id;
                Thread.Sleep(20);
                BitmapFrame bmpFrm = AlbumHelper.GetBitmapFrame(fondAlb.RectoSD.VignetteId);
                imgFd.InitBitmapFrames(bmpFrm, null, bmpFrm, bmpFrm.PixelWidth, bmpFrm.PixelHeight);
                lstFonds.Add(imgFd);
            }
            this.IsEnabled = true;
            pgbLoading.Visibility = System.Windows.Visibility.Hidden;
        }

        /// <summary>
        /// Rebuilds the decorative images from the values of AlbumHelper.ListeImagesDeco, loading
        /// each one by file name; a null dictionary leaves the list empty. These entries are not
        /// backgrounds and use the photo tool tip. The control stays disabled and the progress bar
        /// visible while the list is built.
        /// </summary>
        public void InitializeImagesDeco()
        {
            pgbLoading.Visibility = System.Windows.Visibility.Visible;
            this.IsEnabled = false;
            ClearImagesDeco();
            if (AlbumHelper.ListeImagesDeco != null)
            {
                foreach (ImageAlbum img in AlbumHelper.ListeImagesDeco.Values)
                {
                    ImageFile imgFd = new ImageFile(img.FileName);
                    imgFd.IsFondPage = false;
                    imgFd.TextToolTip = TexteToolTipSelectionImages;
                    Thread.Sleep(20);
                    BitmapFrame bmpFrm = AlbumHelper.GetBitmapFrame(img.FileName);
                    imgFd.InitBitmapFrames(bmpFrm, null, bmpFrm, bmpFrm.PixelWidth, bmpFrm.PixelHeight);
                    lstImagesDeco.Add(imgFd);
                }
            }
            this.IsEnabled = true;
            pgbLoading.Visibility = System.Windows.Visibility.Hidden;
        }

        /// <summary>
        /// Restarts the folder load that checking the decorative tab stopped, by replaying a
        /// selection change from ucDirList with null event arguments. If the control is disabled at
        /// that moment, nothing reloads but the flag is still cleared.
        /// </summary>
        private void EndRefreshImagesList()
        {
            if (_chargementImagesInterrompu)
            {
                ucDirList_SelectedPathChanged(this.ucDirList, null);
                _chargementImagesInterrompu = false;
            }
        }

        /// <summary>
        /// The toggles act like radio buttons: checking one unchecks the other two. Every tab
        /// handler waits for IsInitialized because toggles may raise events while the XAML loads,
        /// before the constructor has created the lists that UpdateImagesFonds walks.
        /// </summary>
        private void tgbImages_Checked(object sender, RoutedEventArgs e)
        {
            if (this.IsInitialized)
            {
                // Runs before the other toggles change, so a load stopped by the decorative tab
                // restarts as soon as photos are chosen.
                EndRefreshImagesList();
                tgbFonds.IsChecked = false;
                tgbImagesDeco.IsChecked = false;
                UpdateImagesFonds();
            }
        }

        private void tgbImages_Unchecked(object sender, RoutedEventArgs e)
        {
            // This check is true only when ShowImagesDeco is false. With
            // the decorative tab hidden, unchecking photos checks backgrounds, so one of the two
            // tabs stays active.
            if (this.IsInitialized && !ShowImagesDeco)
            {
                tgbFonds.IsChecked = true;
                UpdateImagesFonds();
            }
        }

        private void tgbFonds_Checked(object sender, RoutedEventArgs e)
        {
            if (this.IsInitialized)
            {
                EndRefreshImagesList();
                tgbImages.IsChecked = false;
                tgbImagesDeco.IsChecked = false;
                UpdateImagesFonds();
            }
        }

        private void tgbFonds_Unchecked(object sender, RoutedEventArgs e)
        {
            // With the decorative tab hidden, unchecking backgrounds falls back to photos, so one
            // of the two visible tabs stays active.
            if (this.IsInitialized)
            {
                if (!ShowImagesDeco)
                {
                    tgbImages.IsChecked = true;
                }
                UpdateImagesFonds();
            }
        }

        private void tgbImagesDeco_Checked(object sender, RoutedEventArgs e)
        {
            // Stops a running folder load, since the shared provider now shows the decorative
            // images. The 100 ms pause gives the worker time to see StopRunning, and the
            // interrupted flag lets EndRefreshImagesList restart the load later.
            if (this.IsInitialized)
            {
                tgbImages.IsChecked = false;
                tgbFonds.IsChecked = false;

                if (currentThread != null && currentThread.ThreadState != ThreadState.Stopped && bgwData != null)
                {
                    bgwData.StopRunning = true;
                    Thread.Sleep(100);

                    _chargementImagesInterrompu = true;

                    this.pgbLoading.Visibility = Visibility.Hidden;
                }

                UpdateImagesFonds();
            }
        }

        private void tgbImagesDeco_Unchecked(object sender, RoutedEventArgs e)
        {
            // With backgrounds hidden, unchecking the decorative tab falls back to photos, so one
            // of the two visible tabs stays active.
            if (this.IsInitialized && !ShowFonds)
            {
                tgbImages.IsChecked = true;
                UpdateImagesFonds();
            }
        }

        /// <summary>
        /// Starts a new background load for the folder or source selected in ucDirList, and does
        /// nothing while the control is disabled. The previous run is asked to stop and given 100
        /// ms. A new BackgroundWorkerData with the next run number then becomes bgwData, so
        /// callbacks from the old run are ignored from then on.
        /// </summary>
        private void ucDirList_SelectedPathChanged(object sender, RoutedEventArgs e)
        {
            if (!this.IsEnabled)
            {
                return;
            }

            GC.Collect();

            String pathSelected = (sender as UCDirectoryList).SelectedPath;
            Object drvInfoSelected = (sender as UCDirectoryList).SelectedDriveInfo;

            AddPictureDelegate addPictureDelegate = new AddPictureDelegate(AddPicture);
            UpdatePictureDelegate updatePictureDelegate = new UpdatePictureDelegate(UpdatePicture);
            BackgroundWorkerEndDelegate bgwEnd = new BackgroundWorkerEndDelegate(BackgroundWorkerEnd);

            // The first request creates a record numbered 0 only so that the next steps have one
            // to read; the first real run gets number 1.
            if (bgwData == null)
            {
                bgwData = new BackgroundWorkerData(pathSelected, drvInfoSelected, 0, addPictureDelegate, updatePictureDelegate, bgwEnd);
            }

            // Ask the running thread to stop and give it time to end
            if (currentThread != null && currentThread.ThreadState != ThreadState.Stopped)
            {
                bgwData.StopRunning = true;
                Thread.Sleep(100);
            }

            // If another request has been made, we don't load pictures of the original path.
            if (pathSelected != (sender as UCDirectoryList).SelectedPath)
            {
                return;
            }

            InfoImageFileList loadedPictures = new InfoImageFileList();

            // Load pictures that were already loaded
            if (lstImages != null)
            {
                // When the previous request's path equals currentSelectedDir, entries whose
                // thumbnails are loaded are recorded with the larger side of their thumbnail. For
                // example, a 160 by 120 thumbnail is recorded as 160. Reselecting folder A after a
                // full load of A hands every A entry to the new run, which then reloads only new
                // or changed files.
                if (currentSelectedDir != null && bgwData.SelectedPath == currentSelectedDir)
                {
                    foreach (ImageFilePtr imgPtr in lstImages)
                    {
                        if (imgPtr.Loaded)
                        {
                            loadedPictures.Add(imgPtr.filePath, new InfoImageFile((InfoImageId)imgPtr, Math.Max(imgPtr.image.Thumbnail.PixelWidth, imgPtr.image.Thumbnail.PixelHeight)));
                        }
                    }
                }

                // A different folder empties and disposes the list before the new run starts
                // adding to it.
                if (currentSelectedDir != pathSelected)
                {
                    currentSelectedDir = pathSelected;
                    ClearImages();
                    lstImages.Clear();
                }
            }

            // The run number is the previous one plus 1, so callbacks from earlier runs no longer
            // match.
            BackgroundWorkerData backData = new BackgroundWorkerData(pathSelected, drvInfoSelected, bgwData != null ? (bgwData.ThreadNum + 1) : 0, addPictureDelegate, updatePictureDelegate, bgwEnd);
            backData.LoadedPicturesDate = loadedPictures;

            Thread thread = new Thread(RefreshImagesList);
            currentThread = thread;

            thread.Start(backData);

            pgbLoading.Visibility = System.Windows.Visibility.Visible;

            // Assigning bgwData after Start is still in time. The worker's callbacks go through
            // the Dispatcher and cannot run until this handler returns, so they see the new
            // number.
            bgwData = backData;
            GC.Collect();
        }

        /// <summary>
        /// Sets up the folder list for album orders and translates the control's texts. It then
        /// pushes the translated tool tips onto the existing backgrounds and onto the two list tool
        /// tips according to the active tab.
        /// </summary>
        private void ucPanneauSelectionFondsEtImages_Loaded(object sender, RoutedEventArgs e)
        {
            ucDirList.InitDirectoryList(TypeCommande.Album);

            PbUtil.Translate(this);

            // Pour que les textes soient mis à jour après les changements de langue.
            if (Fonds != null)
            {
                foreach (ImageFile fd in Fonds)
                {
                    fd.TextToolTip = TexteToolTipSelectionFonds;
                }
            }

            // Both list tool tips follow the active tab: the background text when backgrounds are
            // checked, and the photo text otherwise, even for the backgrounds list.
            if (true == tgbFonds.IsChecked)
            {
                TexteToolTipListeImages = TexteToolTipSelectionFonds;
                TexteToolTipListeFonds = TexteToolTipSelectionFonds;
            }
            else
            {
                TexteToolTipListeImages = TexteToolTipSelectionImages;
                TexteToolTipListeFonds = TexteToolTipSelectionImages;
            }
        }

        /// <summary>
        /// Clicking a tab visual checks its toggle, outlines it with stroke 2 at scale 1, and
        /// shrinks the other two to 0.9 with no outline. UpdateImagesFonds is called here as well
        /// because setting IsChecked to the value it already has raises no Checked event.
        /// </summary>
        private void rectFonds_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (this.IsInitialized)
            {
                tgbFonds.IsChecked = true;
                TexteToolTipListeImages = TexteToolTipSelectionFonds;
                TexteToolTipListeFonds = TexteToolTipSelectionFonds;
                rectImages.StrokeThickness = 0;
                scaleImages.ScaleX = scaleImages.ScaleY = 0.9;
                rectImagesDeco.StrokeThickness = 0;
                scaleImagesDeco.ScaleX = scaleImagesDeco.ScaleY = 0.9;
                rectFonds.StrokeThickness = 2;
                scaleFonds.ScaleX = scaleFonds.ScaleY = 1;
                UpdateImagesFonds();
            }
        }

        private void rectImages_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (this.IsInitialized)
            {
                tgbImages.IsChecked = true;
                txtSelectionImages.Text = TexteSelectionImages;
                TexteToolTipListeImages = TexteToolTipSelectionImages;
                TexteToolTipListeFonds = TexteToolTipSelectionImages;
                rectImages.StrokeThickness = 2;
                scaleImages.ScaleX = scaleImages.ScaleY = 1;
                rectImagesDeco.StrokeThickness = 0;
                scaleImagesDeco.ScaleX = scaleImagesDeco.ScaleY = 0.9;
                rectFonds.StrokeThickness = 0;
                scaleFonds.ScaleX = scaleFonds.ScaleY = 0.9;
                UpdateImagesFonds();
            }
        }

        /// <summary>
        /// Only the photo list tool tip changes here; TexteToolTipListeFonds keeps its previous
        /// text.
        /// </summary>
        private void rectImagesDeco_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (this.IsInitialized)
            {
                tgbImagesDeco.IsChecked = true;
                txtSelectionImages.Text = TexteSelectionImagesDeco;
                TexteToolTipListeImages = TexteToolTipSelectionImagesDeco;
                rectImages.StrokeThickness = 0;
                scaleImages.ScaleX = scaleImages.ScaleY = 0.9;
                rectImagesDeco.StrokeThickness = 2;
                scaleImagesDeco.ScaleX = scaleImagesDeco.ScaleY = 1;
                rectFonds.StrokeThickness = 0;
                scaleFonds.ScaleX = scaleFonds.ScaleY = 0.9;
                UpdateImagesFonds();
            }
        }

        /// <summary>
        /// Both checkbox states re-run UpdateImagesFonds, which sets the global flag on the
        /// backgrounds and on photos shown under the backgrounds tab.
        /// </summary>
        private void chkFondGeneral_Checked(object sender, RoutedEventArgs e)
        {
            if (this.IsInitialized)
            {
                UpdateImagesFonds();
            }
        }

        private void chkFondGeneral_Unchecked(object sender, RoutedEventArgs e)
        {
            if (this.IsInitialized)
            {
                UpdateImagesFonds();
            }
        }

        /// <summary>
        /// Asks the order context whether the photo at this virtual path is in use. The answer sets
        /// each entry's ImageUsed flag.
        /// </summary>
        private bool isImageUsed(string filePath)
        {
            CommandeContext cmd = CommandeAlbumData;
            return cmd.IsImageUsed(filePath);
        }

        /// <summary>
        /// A null file is ignored; otherwise its Path goes through the string overload.
        /// </summary>
        public void imageUsedUpdate(ImageFile file, ImageUsedCtx ctx)
        {
            if (file == null)
                return;

            imageUsedUpdate(file.Path, ctx);            
        }

        /// <summary>
        /// Refreshes the used flag of one photo after the order changes. The path is first
        /// converted with MediaUtils.RetrieveMediaVpath because lstImages entries are looked up by
        /// virtual path. Photos that are not in the list are ignored.
        /// </summary>
        public void imageUsedUpdate(string filepath, ImageUsedCtx ctx)
        {
            string vpath = MediaUtils.RetrieveMediaVpath(filepath);
            var ptr = lstImages.Find(vpath);
            if (ptr == null)
                return;
            ptr.ImageUsed = isImageUsed(vpath);
        }
    }
}
