/*
 * Runs the album editing page. On load it builds the page controls from the order data and shows
 * them in a book view and a thumbnail list. It floats the tool panels (cadre, image, position,
 * zoom, text, border, light, add-cadre) around the selected cadre. Page and cadre events set
 * pageSelectionnee and cadreSelectionne, which the tool handlers read;
 * InitializeUserControlsEffectsPositionning wires each panel once and rebinds it on each
 * selection, then UpdatePopUpsPosition places it. RefreshCommandeAlbumPagesEtCadres copies the
 * controls' state into the CommandeContext before each save, autosave or step change. Page insert,
 * delete and drag keep pagesAlbum and the order's PagesAlbum aligned index for index.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.TelriTia.Tools;
using System.Windows.Threading;
using System.Linq;
using Microsoft.Win32;
using System.Collections.Specialized;
using System.Windows.Markup;

namespace TelriTia
{
    /// <summary>
    /// Logique d'interaction pour PageModificationAlbum.xaml
    /// </summary>
    public partial class PageModificationAlbum : Page, IMenuHandler, IUCPageAlbum
    {
        /// <summary>
        /// These fields are static, so every instance of this page shares them. They hold the last
        /// text style read from the text panel. MemoriseCadreText writes them and
        /// InitializeNewEmptyCadreText copies them into new text cadres. A null or source-less
        /// _LastTextFont means no style has been saved yet.
        /// </summary>
        private static FontFamily _LastTextFont;
        private static double _LastTextFontSize;
        private static FontStyle _LastTextFontStyle;
        private static FontWeight _LastTextFontWeight;
        private static TextAlignment _LastTextAlignment;
        private static Color _LastTextColor;
        private static Color _LastTextBackgroundColor;
        /// <summary>
        /// Set to true once a text cadre has been bound to the text panel. Until then
        /// MemoriseCadreText saves nothing, so the panel's start-up values never become the
        /// remembered style. Nothing in this file sets it back to false.
        /// </summary>
        private bool _CadreTextSelectionne = false;

        //Data
        private ObservableCollection<UserControl> pagesAlbum;
        /// <summary>
        /// The current selection. Nearly every tool handler reads cadreSelectionne and returns
        /// early when it is null. Deselecting a cadre makes its page raise a selection event, and
        /// that event can reset this field.
        /// </summary>
        private UCPageAlbum pageSelectionnee;
        private UCCadrePageAlbum cadreSelectionne;

        //Usercontrols
        private UCCadreEffects ucCadreEffects;
        /// <summary>
        /// The tool panel fields start null. InitializeUserControlsEffectsPositionning and
        /// ShowPopUpPage point them at the XAML controls and attach handlers on first use.
        /// ClearEvents, UpdatePopUpsPosition and UpdatePopUpPagePosition test them for null to tell
        /// whether that wiring has happened.
        /// </summary>
        private UCImageEffects ucImageEffects;
        private UCCadrePosition ucCadrePosition;
        private UCPageAlbumEffects ucPAEffectsLeft;
        private UCPageAlbumEffects ucPAEffectsRight;
        private UserControlZoomEtPositionCadre ucPositionZoom;
        private UCEffectTextArea ucTextParam;
        private UCLisereEffects ucLisereParam;
        private Size _UCZoomMinSize = new Size();
        private Size _UCZoomDefaultSize = new Size();
        private Size _UCZoomMargin = new Size(5, 5);
        private Size _UCEffectsMargin = new Size(5, 5);
        /// <summary>
        /// Element the mouse cursor is moved onto after the next selection refresh.
        /// cadre_CadreChanged and ucPage_SelectionChanged use it once and reset it to null.
        /// </summary>
        private IInputElement _UCCIEffectsElementSelectionne = null;
        private Size _UCCIEffectsMinSize = new Size();
        private Size _UCCIEffectsDefaultSize = new Size();
        private Size _UCCIEffectsMargin = new Size(5, 5);

        /// <summary>
        /// Canvas position from the previous MouseMove while the border panel is dragged. Null
        /// means the drag has just started, so the first move only records a position and does not
        /// shift the panel.
        /// </summary>
        private Point? _LastMousePosition = null;

        private MenuHandler _menuHandler;
        private DispatcherTimer _timerDiaporama;
        private DispatcherTimer _timerBackupAuto;
        /// <summary>
        /// Whether the user chose to hide the selection panel or the thumbnail list. The visibility
        /// buttons flip these flags, and the Update…Visibility methods compare them with the
        /// controls' real visibility.
        /// </summary>
        private bool _panneauSelectionMasqueParConso;
        private bool _lstViewPagesMasqueParConso;
        /// <summary>
        /// True while a selection change is pushing the cadre's zoom into the slider. ZoomChanged
        /// checks it so that this programmatic value is not sent back into AdjustZoom.
        /// </summary>
        private bool CadreSelectionChanged_Init;

        //ListViewPages
        private ListViewPageAlbumDragDropManager lstViewPagesDragMgr;

        /// <summary>
        /// Typed view of DataContext; it returns null when DataContext is not a CommandeContext.
        /// Several methods cast DataContext themselves, but both ways read the same object.
        /// </summary>
        public CommandeContext CommandeAlbumData
        {
            get
            {
                if (this.DataContext is CommandeContext)
                    return this.DataContext as CommandeContext;
                else
                    return null;
            }

            set
            {
                this.DataContext = value;
            }
        }

        public bool IsPanneauSelectionVisible
        {
            get
            {
                return ucPanneauSelectionFondsEtImages.Visibility == Visibility.Visible;
            }
        }

        public bool IsLstViewPagesVisible
        {
            get
            {
                return lstViewPages.Visibility == Visibility.Visible;
            }
        }

        public PageModificationAlbum()
        {
            //Design
            InitializeComponent();
            _UCZoomMinSize = new Size(96, 32);
            _UCZoomDefaultSize = new Size(192, 32);
            _UCCIEffectsMinSize = new Size(134, 192);
            _UCCIEffectsDefaultSize = new Size(134, 192);
        }

        void HomeHandler(object sender, RoutedEventArgs e)
        {
            // The navigation helper may mark e as handled. Only when it leaves e unhandled are the
            // timers stopped and the tool panel handlers removed.
            App.HandleMessageChangementPage(_menuHandler, false, false, e, null);
            if (!e.Handled)
            {
                ClearEvents();
            }
        }

        void DiaporamaHandler(object sender, RoutedEventArgs e)
        {
            // The first call creates and starts the slideshow timer. Every later call only toggles
            // it and flips the header menu flag to match.
            if (_timerDiaporama == null)
            {
                _timerDiaporama = new DispatcherTimer();

                var sec = TelriTia.Properties.Settings.Default.DIAPORAMA_DELAY_MS;

                // Clamps the configured delay to between 750 and 30000 ms. For example, a setting
                // of 500 becomes 750 and a setting of 60000 becomes 30000.
                var ms = Math.Min(30000, Math.Max(sec, 750));
                _timerDiaporama.Interval = TimeSpan.FromMilliseconds(ms);
                _timerDiaporama.Tick += timer_Tick;
                _timerDiaporama.Start();
                Header.DiaporamaMenuActivated = true; //Par défaut le diaporama sera actif
            }
            else
            {
                _timerDiaporama.IsEnabled = !_timerDiaporama.IsEnabled;
                Header.DiaporamaMenuActivated = !Header.DiaporamaMenuActivated;
            }
            e.Handled = true;
        }

        private void ArchivesHandler(object sender, RoutedEventArgs e)
        {
            // Windows Forms save dialog; nothing is written unless the user confirms with OK.
            System.Windows.Forms.SaveFileDialog saveFileDlg = BackupHelper.CreateSaveFileDialog();
            System.Windows.Forms.DialogResult result = saveFileDlg.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                // Copies the on-screen cadre state into the order before saving, so the archive
                // holds what is displayed.
                PrepareForRecord();
                bool resultat = BackupHelper.Save(CommandeAlbumData, saveFileDlg);

                if (!resultat)
                    MessageBox.Show(App.TRANSLATOR.GetTranslation("App.Message.InfoErreurEnregistrementSauvegarde"),
                                    App.TRANSLATOR.GetTranslation("App.Message.TitreErreurEnregistrementSauvegarde"),
                                    MessageBoxButton.OK, MessageBoxImage.Error);
                else
                    MessageBox.Show(App.TRANSLATOR.GetTranslation("App.Message.InfoEnregistrementCommandeEffectuee"),
                                    App.TRANSLATOR.GetTranslation("App.Message.TitreEnregistrementCommandeEffectuee"),
                                    MessageBoxButton.OK, MessageBoxImage.Information);
            }
            e.Handled = true;
        }

        private void WindowClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            App.HandleMessageChangementPage(_menuHandler, false, true, null, e);
        }

        private void PrepareForRecord()
        {
            //MAJ commande
            RefreshCommandeAlbumPagesEtCadres();
        }

        /// <summary>
        /// Rebuilds the order's picture list and the per-page cadre data from the live controls.
        /// For each UCPageAlbum, every non-empty cadre's geometry, border and content go into its
        /// CadreAlbumData. That entry is moved to position ic in the page's CadresPageAlbum, and
        /// the entries of empty cadres are removed. The images in use are collected in display
        /// order, and images no longer in use are disposed. ModelePages receives the image-cadre
        /// count of each numbered page.
        /// </summary>
        private void RefreshCommandeAlbumPagesEtCadres()
        {
            // With no pages there is nothing to sync, and the order's lists are left unchanged.
            if (pagesAlbum == null || pagesAlbum.Count < 1)
                return;

            List<ImageFile> filesSelectionnees = new List<ImageFile>();
            List<int> filesModeleLayout = new List<int>();
            foreach (UserControl ucPage in pagesAlbum)
            {
                if (ucPage is UCPageAlbum)
                {
                    UCPageAlbum ucCurrentPage = ucPage as UCPageAlbum;
                    PageAlbumData pageAlbumData = null;
                    List<CadreAlbumData> cadreListData = null;
                    if (ucCurrentPage.PageData != null)
                    {
                        pageAlbumData = ucCurrentPage.PageData;
                        cadreListData = pageAlbumData.CadresPageAlbum;
                    }
                    else
                    {
                        pageAlbumData = new PageAlbumData();
                        cadreListData = new List<CadreAlbumData>();
                    }

                    int nbCadreImg = 0;

                    if (ucCurrentPage.Cadres != null && ucCurrentPage.Cadres.Count > 0)
                    {
                        // ic counts only non-empty cadres, so it is the target index in
                        // CadresPageAlbum; empty cadres take no slot.
                        int ic = 0;
                        foreach (UCCadrePageAlbum cadre in ucCurrentPage.Cadres)
                        {
                            CadreAlbumData cadreAlbumData = cadre.CadreData;
                            if (!cadre.IsEmpty)
                            {
                                cadreAlbumData.X = cadre.PosXCadre;
                                cadreAlbumData.Y = cadre.PosYCadre;
                                cadreAlbumData.Largeur = cadre.LargeurCadre;
                                cadreAlbumData.Hauteur = cadre.HauteurCadre;
                                cadreAlbumData.AngleRotation = cadre.AngleRotationCadre;

                                //Lisere
                                cadreAlbumData.LisereVisibility = cadre.LisereVisibility;
                                cadreAlbumData.Couleur_Lisere = cadre.CouleurLisere;
                                cadreAlbumData.LargeurLisere = cadre.EpaisseurLisere;
                                // The border colour is stored twice: once as the colour value and
                                // once as the hex string from AlbumHelper.ColorToHexString.
                                cadreAlbumData.CouleurLisere = AlbumHelper.ColorToHexString(cadre.CouleurLisere);

                                if (cadre.ContentType == UCCadrePageAlbum.CadreType.Image)
                                {
                                    nbCadreImg++;
                                    cadreAlbumData.ContentType = CadreAlbumData.CadreType.Image;
                                    cadreAlbumData.ImageFileLocation = cadre.ImageSource.Path;

                                    cadreAlbumData.ImageFileEffects = cadre.ImageSource.ImageMorphee.ListeEffetsString;
                                    cadreAlbumData.ViewBox = cadre.ViewBox;
                                    cadreAlbumData.AngleRotationImage = cadre.AngleRotationImage;

                                    if (cadre.ImageSource != null)
                                    {
                                        // Each image cadre appends its ImageFile. IndexOf returns
                                        // the first match, so an ImageFile used by two cadres
                                        // appears twice in the list and both cadres get the index
                                        // of its first occurrence.
                                        filesSelectionnees.Add(cadre.ImageSource);
                                        cadreAlbumData.ImageFileIndex = filesSelectionnees.IndexOf(cadre.ImageSource);
                                    }
                                    else
                                        cadreAlbumData.ImageFileIndex = -1;
                                }

                                if (cadre.ContentType == UCCadrePageAlbum.CadreType.Text)
                                {
                                    cadreAlbumData.ContentType = CadreAlbumData.CadreType.Text;
                                    cadreAlbumData.ZoneTexte = true;

                                    //on stock le texte du cadre dans le cadreAlbumData
                           
                                    cadreAlbumData.TextText = cadre.TextCurrentText;
                                    cadreAlbumData.TextFont = cadre.TextFont;
                                    cadreAlbumData.TextSize = cadre.TextSize;
                                    cadreAlbumData.TextStyle = cadre.TextStyle;
                                    cadreAlbumData.TextWeight = cadre.TextWeight;
                                    cadreAlbumData.TextHorizontalAlignment = cadre.TextHorizontalAlignment;
                                    cadreAlbumData.TextForeground = cadre.TextForeground;
                                    cadreAlbumData.TextBackground = cadre.TextBackground;


                                    //creation du cadre de textes,
                                    //effectif que si il existe du texte dans le txtbox 
                                    string tempPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Environment.GetCommandLineArgs()[0]), "temp");
                                    // A text cadre is also rendered to a bitmap in a "temp" folder
                                    // beside the executable, located through the first
                                    // command-line argument. That file becomes the cadre's
                                    // ImageFileLocation.
                                    string temp = PBclientUtil.CreateTempFile(tempPath);

                                    // On sauvegarde l'angle de rotation pour générer l'image du texte en arrière plan
                                    double fAngleSave = cadre.AngleRotationCadre;
                                    // The rotation is zeroed only for the rendering and restored
                                    // right after. The real angle was already copied into
                                    // cadreAlbumData.AngleRotation above.
                                    cadre.AngleRotationCadre = 0;

                                    // cadre.CadreData is the same object as cadreAlbumData, so the
                                    // text and style copied just above are what gets rendered.
                                    // canvasGenerationImageTexte and the value 1200 are passed to
                                    // the helper.
                                    AlbumHelper.CreateBitmapCadreTexte(cadre.CadreData, canvasGenerationImageTexte, temp, 1200);

                                    // On restaure l'angle de rotation
                                    cadre.AngleRotationCadre = fAngleSave;
                                    cadreAlbumData.ImageFileLocation = temp;
                                }

                                if (cadre.ImageSource != null)
                                {
                                    // Writes the cadre's view box in pixels, zoom, image rotation
                                    // and scale back onto the ImageFile itself.
                                    cadre.ImageSource.ViewBox = cadre.ViewBoxPixel;
                                    cadre.ImageSource.Zoom = cadre.ActualZoom;
                                    cadre.ImageSource.AngleRotation = cadre.AngleRotationImage;
                                    cadre.ImageSource.Scale = cadre.ScaleImage;
                                }

                                // Keeps CadresPageAlbum in display order: a new entry is inserted
                                // at ic, and an existing one is moved there if its index differs.
                                // Example: cadres A,B,C stored as C,A,B. At ic 0, A moves to index
                                // 0, giving A,C,B. At ic 1, B moves to index 1, giving A,B,C. At
                                // ic 2, C is already in place.
                                if (!pageAlbumData.CadresPageAlbum.Contains(cadreAlbumData))
                                {
                                    pageAlbumData.CadresPageAlbum.Insert(ic, cadreAlbumData);
                                }
                                else
                                {
                                    //Vérif indice cadres
                                    if (pageAlbumData.CadresPageAlbum.IndexOf(cadreAlbumData) != ic)
                                    {
                                        pageAlbumData.CadresPageAlbum.Remove(cadreAlbumData);
                                        pageAlbumData.CadresPageAlbum.Insert(ic, cadreAlbumData);
                                    }
                                }

                                ic++;
                            }
                            else
                            {
                                // A cadre the user has emptied loses its data entry, so it is not
                                // saved.
                                if (pageAlbumData.CadresPageAlbum.Contains(cadreAlbumData))
                                    pageAlbumData.CadresPageAlbum.Remove(cadreAlbumData);
                            }
                        }
                    }

                    // Only pages numbered 1 to 9998 add an entry to ModelePages. For example, page
                    // 3 with two image cadres adds 2, and pages numbered 0 or 9999 add nothing.
                    if (pageAlbumData.NumeroPage > 0 && pageAlbumData.NumeroPage < 9999)
                        filesModeleLayout.Add(nbCadreImg);
                }
            }

            // Each previously selected ImageFile that no cadre references any more is disposed
            // before the list is replaced.
            foreach (ImageFile file in CommandeAlbumData.ImagesSelectionnees)
            {
                if (!filesSelectionnees.Contains(file))
                    file.Dispose();
            }
            CommandeAlbumData.ImagesSelectionnees = filesSelectionnees;
            CommandeAlbumData.ModelePages = filesModeleLayout;
            filesSelectionnees = null;
        }

        /// <summary>
        /// Stops both timers, hides the light slider and removes every handler the tool panels were
        /// given; panels that were never wired are skipped. Drag-drop, page and book subscriptions
        /// are released in the Unloaded handler instead.
        /// </summary>
        private void ClearEvents()
        {
            //Timer si il existe
            if (_timerDiaporama != null)
            {
                _timerDiaporama.IsEnabled = false;
                _timerDiaporama.Stop();
            }
            if (_timerBackupAuto != null)
            {
                _timerBackupAuto.IsEnabled = false;
                _timerBackupAuto.Stop();
            }

            effetLightControlHide();

            //Usercontrols
            if (ucCadreEffects != null)
            {
                ucCadreEffects.PushToBackground -= ucCIEffects_Background;
                ucCadreEffects.PushToForeground -= ucCIEffects_Foreground;

                ucCadreEffects.RotateCadreLeft -= ucCIEffects_RotateCadreLeft;
                ucCadreEffects.RotateCadreRight -= ucCIEffects_RotateCadreRight;
                ucCadreEffects.RotateCadreLeft90 -= ucCIEffects_RotateCadreLeft90;
                ucCadreEffects.RotateCadreRight90 -= ucCIEffects_RotateCadreRight90;

                ucCadreEffects.StartRotateCadre -= ucCIEffects_StartRotateCadre;
                ucCadreEffects.EndRotateCadre -= ucCIEffects_EndRotateCadre;

                ucCadreEffects.CancelEffetCadre -= ucCIEffects_CancelEffetCadre;
                ucCadreEffects.DeleteCadre -= ucCIEffects_DeleteCadre;
            }

            if (ucImageEffects != null)
            {
                ucImageEffects.RotateImageLeft90 -= ucCIEffects_RotateImageLeft90;
                ucImageEffects.RotateImageRight90 -= ucCIEffects_RotateImageRight90;
                ucImageEffects.RotateImageLeft -= ucCIEffects_RotateImageLeft;
                ucImageEffects.RotateImageRight -= ucCIEffects_RotateImageRight;
                ucImageEffects.NoirEtBlanc -= ucCIEffects_NoirEtBlanc;
                ucImageEffects.Sepia -= ucCIEffects_Sepia;
                ucImageEffects.Lightness -= ucCIEffects_Lightness;
                ucImageEffects.CancelEffetImage -= ucCIEffects_CancelEffetImage;
            }

            if (ucPAEffectsLeft != null)
            {
                ucPAEffectsLeft.AddCadreImage -= ucPAEffectsLeft_AddCadreImage;
                ucPAEffectsLeft.AddCadreTexte -= ucPAEffectsLeft_AddCadreTexte;
            }
            if (ucPAEffectsRight != null)
            {
                ucPAEffectsRight.AddCadreImage -= ucPAEffectsRight_AddCadreImage;
                ucPAEffectsRight.AddCadreTexte -= ucPAEffectsRight_AddCadreTexte;
            }

            if (ucCadrePosition != null)
            {
                ucCadrePosition.MoveUp -= ucCIEffects_MoveUp;
                ucCadrePosition.MoveDown -= ucCIEffects_MoveDown;
                ucCadrePosition.MoveLeft -= ucCIEffects_MoveLeft;
                ucCadrePosition.MoveRight -= ucCIEffects_MoveRight;
                ucCadrePosition.MoveDone -= ucCIEffects_MoveDone;
            }

            if (ucPositionZoom != null)
            {
                ucPositionZoom.ZoomChanged -= ZoomChanged;
            }
        }

        public void Init()
        {
            // Installs an empty collection as the object of the "pagesAlbum" resource. The Loaded
            // handler later swaps in the built pages through the same ObjectDataProvider, so
            // bindings on that provider follow the new collection.
            pagesAlbum = new ObservableCollection<UserControl>();
            ObjectDataProvider ODP = this.FindResource("pagesAlbum") as ObjectDataProvider;
            ODP.ObjectInstance = pagesAlbum;
        }

        public void Translate()
        {
            // The title and button texts change only when the title key has a translation; the
            // redirect control is translated in every case.
            if (App.TRANSLATOR.GetTranslation("PageModificationAlbum.Title") != null)
            {
                Title = App.TRANSLATOR.GetTranslation("PageModificationAlbum.Title");
                btnPrecedent.Content = App.TRANSLATOR.GetTranslation("PageModificationAlbum.Precedent");
                btnSuivant.Content = App.TRANSLATOR.GetTranslation("PageModificationAlbum.Suivant");
            }

            redirectcontrol.Translate();
        }

        public void ShowPopUps()
        {
            // Binds the panels to the current selection first and then places them, because
            // placement reads the visibility that binding sets.
            InitializeUserControlsEffectsPositionning();
            UpdatePopUpsPosition();
        }

        /// <summary>
        /// The light slider is always hidden. The zoom, border and text panels take the new opacity
        /// only when they are not Hidden. dTarget_onTargetStatusChanged calls this with a value
        /// between 0 and 1.
        /// </summary>
        public void OpacityPopUps(double opacity)
        {
            effetLightControlHide();

            //UCZoom
            if (ucPositionZoom != null && ucPositionZoom.Visibility != Visibility.Hidden)
                ucPositionZoom.Opacity = opacity;

            //UC Lisere
            if (ucLisereCadre != null && ucLisereCadre.Visibility != Visibility.Hidden)
                ucLisereCadre.Opacity = opacity;

            //UCTextParam
            if (ucTextParam != null && ucTextParam.Visibility != Visibility.Hidden)
                ucTextParam.Opacity = opacity;
        }

        public void HidePopUpsOnPageChanged()
        {
            hidePopUps(true);
        }

        /// <summary>
        /// Always clears the cadre selection. The page is deselected, but its reference is dropped
        /// only when bPageChange is true, so a later pick on the same page can still find it.
        /// </summary>
        void hidePopUps(bool bPageChange)
        {
            if (cadreSelectionne != null)
            {
                cadreSelectionne.IsSelected = false;
                cadreSelectionne = null;
            }

            if (pageSelectionnee != null)
            {
                pageSelectionnee.IsSelected = false;
                if (bPageChange)
                {
                    pageSelectionnee = null;
                }
            }

            InitializeUserControlsEffectsPositionning();
            UpdatePopUpsPosition();
        }

        public void UpdatePopUpsPosition()
        {

            // Placement needs the panels that InitializeUserControlsEffectsPositionning assigns;
            // until then this method does nothing.
            if (ucCadreEffects == null || ucPositionZoom == null || ucTextParam == null)
                return;

            // With no cadre selected, the image tools stay visible and every cadre-specific panel
            // is hidden.
            if (cadreSelectionne == null)
            {
                ucTextParam.Visibility = Visibility.Hidden;
                ucPositionZoom.Visibility = Visibility.Hidden;
                ucLisereParam.Visibility = Visibility.Hidden;
                ucImageEffects.Visibility = Visibility.Visible;
                ucCadrePosition.Visibility = Visibility.Hidden;
                effetLightControlHide();
            }
            else
            {
                // A fixed cadre cannot be moved, so the arrow panel is hidden for it.
                ucCadrePosition.Visibility = cadreSelectionne.IsCadreFixed ? Visibility.Hidden : Visibility.Visible;

                Boolean isText = cadreSelectionne.ContentType == UCCadrePageAlbum.CadreType.Text;

                if (isText)
                {
                    //TEXT
                    Point cadreEffectsTopLeft = ucCadreEffects.TranslatePoint(new Point(0, 0), canvasAlbum);
                    Point viewBoxBottomRight = myBook.TranslatePoint(new Point(myBook.ActualWidth / 2, myBook.ActualHeight), canvasAlbum);

                    // The text panel's left edge is the book's horizontal midpoint in canvas
                    // coordinates plus 105. Its top is aligned with the cadre tools.
                    ucTextParam.SetValue(Canvas.LeftProperty, viewBoxBottomRight.X + 105);
                    ucTextParam.SetValue(Canvas.TopProperty, cadreEffectsTopLeft.Y);
                }
                else
                {
                    //IMAGE
                    Rect rectCadre = cadreSelectionne.rectCadre.GetBoundingRect(canvasAlbum, new Size(cadreSelectionne.LargeurCadre, cadreSelectionne.HauteurCadre));
                    // Centres the zoom panel under the cadre's bounds, 5 units below them.
                    // Example: bounds X 200 and width 300 with a 192-wide panel give Left = 200 +
                    // (300 − 192) / 2 = 254.
                    ucZoom.SetValue(Canvas.LeftProperty, rectCadre.X + ((rectCadre.Width - ucZoom.ActualWidth) / 2));
                    ucZoom.SetValue(Canvas.TopProperty, rectCadre.Bottom + 5);
                }


                ucPositionZoom.Visibility = isText ? Visibility.Hidden : Visibility.Visible;
                ucImageEffects.Visibility = isText ? Visibility.Hidden : Visibility.Visible;
                ucTextParam.Visibility = isText ? Visibility.Visible : Visibility.Hidden;

                /*Demande 21: pas de lisère sur le premier cadre si fond
                    - Afficher tous les lisères ttes pages si premiere=0 + fond
                    - Afficher si premier=non fond dans 1ere
                */
                UCPageAlbum ucHostPage = GetPageAlbum(cadreSelectionne);
                // On a page with a user background, the cadre at index 0 is that background. The
                // background cadre and decoration images get no border panel.
                int cadreIdx = ucHostPage.Cadres.IndexOf(cadreSelectionne);
                bool cadre1OnBkgr = ucHostPage.PageData.FondUtilisateur && cadreIdx == 0;
                bool cadreIsDeco = cadreSelectionne.ContentType == UCCadrePageAlbum.CadreType.Image
                    && cadreSelectionne.ImageSource != null && cadreSelectionne.ImageSource.IsImageDeco;

                if (cadreSelectionne.ContentType == UCCadrePageAlbum.CadreType.Text ||
                    (cadreSelectionne.ContentType == UCCadrePageAlbum.CadreType.Image && !cadreIsDeco && !cadre1OnBkgr))
                {
                    ucLisereParam.TypeCadre = cadreSelectionne.ContentType == UCCadrePageAlbum.CadreType.Text ? ApplyLisereEventArgs.FrameType.Texte : ApplyLisereEventArgs.FrameType.Image;
                    ucLisereParam.ResetCheckBoxes();

                    // The layout is updated first so that ActualWidth is current for the centring
                    // below.
                    ucLisereParam.UpdateLayout();

                    // The border panel is centred 5 units below the zoom panel when that panel is
                    // visible (image cadre). Otherwise it is centred below the cadre itself.
                    if (ucPositionZoom.Visibility == Visibility.Visible)
                    {
                        Rect rectCadre = ucZoom.GetBoundingRect(canvasAlbum, new Size(ucZoom.ActualWidth, ucZoom.ActualHeight));
                        ucLisereParam.SetValue(Canvas.LeftProperty, rectCadre.X + ((rectCadre.Width - ucLisereParam.ActualWidth) / 2));
                        ucLisereParam.SetValue(Canvas.TopProperty, rectCadre.Bottom + 5);
                    }
                    else
                    {
                        //Cadre fixe, placé directement entre gauche et droite
                        Rect rectCadre = cadreSelectionne.rectCadre.GetBoundingRect(canvasAlbum, new Size(cadreSelectionne.LargeurCadre, cadreSelectionne.HauteurCadre));
                        ucLisereParam.SetValue(Canvas.LeftProperty, rectCadre.X + ((rectCadre.Width - ucLisereParam.ActualWidth) / 2));
                        ucLisereParam.SetValue(Canvas.TopProperty, rectCadre.Bottom + 5);
                    }

                    ucLisereParam.Visibility = Visibility.Visible;
                }
                else
                {
                    // ucLisereCadre is the same control as ucLisereParam. It is hidden for
                    // background and decoration cadres.
                    ucLisereCadre.Visibility = Visibility.Hidden;
                }
            }

        }

        /// <summary>
        /// The left page of the open spread is pagesAlbum[sheet*2 − 1] and the right page is
        /// pagesAlbum[sheet*2]. Example: sheet 0 gives −1 (hidden) and 0; sheet 3 gives 5 and 6.
        /// The add-cadre panel shows only when the index exists and the page is a UCPageAlbum that
        /// is not fixed.
        /// </summary>
        public Visibility AddCadreLeftPageVisible
        {
            get
            {
                int indiceSheet = myBook.CurrentSheetIndex * 2 - 1;
                if (indiceSheet < 0 || indiceSheet >= pagesAlbum.Count)
                {
                    return Visibility.Hidden;
                }
                UCPageAlbum ucPage = pagesAlbum[indiceSheet] as UCPageAlbum;
                return (ucPage != null && !ucPage.IsPageFixed) ? Visibility.Visible : Visibility.Hidden;
            }
        }

        public Visibility AddCadreRightPageVisible
        {
            get
            {
                int indiceSheet = myBook.CurrentSheetIndex * 2;
                if (indiceSheet < 0 || indiceSheet >= pagesAlbum.Count)
                {
                    return Visibility.Hidden;
                }
                UCPageAlbum ucPage = pagesAlbum[indiceSheet] as UCPageAlbum;
                return (ucPage != null && !ucPage.IsPageFixed) ? Visibility.Visible : Visibility.Hidden;
            }
        }

        public void ShowPopUpPage()
        {
            // The first call connects each add-cadre panel to its XAML control and handlers; later
            // calls only reposition the panels.
            if (ucPAEffectsLeft == null)
            {
                ucPAEffectsLeft = ucPageEffectsL;
                ucPAEffectsLeft.AddCadreImage += ucPAEffectsLeft_AddCadreImage;
                ucPAEffectsLeft.AddCadreTexte += ucPAEffectsLeft_AddCadreTexte;

                ucPAEffectsLeft.Translate(App.TRANSLATOR);

                ucPAEffectsLeft.UpdateLayout();
                ucPAEffectsLeft.Visibility = AddCadreLeftPageVisible;
            }

            if (ucPAEffectsRight == null)
            {
                ucPAEffectsRight = ucPageEffectsR;
                ucPAEffectsRight.AddCadreImage += ucPAEffectsRight_AddCadreImage;
                ucPAEffectsRight.AddCadreTexte += ucPAEffectsRight_AddCadreTexte;

                ucPAEffectsRight.Translate(App.TRANSLATOR);

                ucPAEffectsRight.UpdateLayout();
                ucPAEffectsRight.Visibility = AddCadreRightPageVisible;
            }

            UpdatePopUpPagePosition();
        }

        public void UpdatePopUpPagePosition()
        {

            if (ucPAEffectsLeft == null || ucPAEffectsRight == null)
                return;

            // Forces layout so that ActualWidth, ActualHeight and TranslatePoint reflect the
            // current sizes.
            grdGlobal.UpdateLayout();

            // left
            Point myBookBottomLeft = myBook.TranslatePoint(new Point(0, ((AlbumZenrotix)CommandeAlbumData.ProduitSelectionne).HauteurPage), canvasAlbum);
            // The spread's right edge is two page widths from the book's origin. This needs
            // ProduitSelectionne to be an AlbumZenrotix.
            Point myBookBottomRight = myBook.TranslatePoint(new Point(((AlbumZenrotix)CommandeAlbumData.ProduitSelectionne).LargeurPage * 2, ((AlbumZenrotix)CommandeAlbumData.ProduitSelectionne).HauteurPage), canvasAlbum);

            Point ucCadreEffectsTopLeft = ucToolsCadre.TranslatePoint(new Point(0, 0), canvasAlbum);

            Point ucImageEffectsTopRight = ucToolsImage.TranslatePoint(new Point(ucToolsImage.ActualWidth, 0), canvasAlbum);


            // left
            double gauche = myBookBottomLeft.X;
            // The left panel is centred in the gap between the book's left edge and the cadre
            // tools when it fits. Otherwise its right side sits 5 units left of the tools.
            // Example: edge 100, tools at 400, panel 120 wide: the gap is 300, so Left = 100 + 90
            // = 190.
            double largeur = 0;
            double marge = 0;
            double dispo;
            if (ucToolsCadre.Visibility == Visibility.Visible)
            {
                dispo = (ucCadreEffectsTopLeft.X - (gauche + marge));
                if (dispo >= ucPAEffectsLeft.ActualWidth)
                {
                    // There is place !
                    largeur = gauche + marge
                            + ((dispo - ucPAEffectsLeft.ActualWidth) / 2);
                }
                else
                {
                    // Not enough place: fit in screen
                    largeur = ucCadreEffectsTopLeft.X - (ucPAEffectsLeft.ActualWidth + _UCEffectsMargin.Width);
                    gauche = largeur - (marge + _UCEffectsMargin.Width);
                }
            }
            else
            {
                // Without cadre tools, the panel sits 5 units inside the book's left edge.
                largeur = gauche + marge + _UCEffectsMargin.Width;
            }

            ucPAEffectsLeft.SetValue(Canvas.LeftProperty, largeur);
            // Centred vertically on the cadre tools' height.
            ucPAEffectsLeft.SetValue(Canvas.TopProperty,
                    ucCadreEffectsTopLeft.Y + ((ucCadreEffects.ActualHeight - ucPAEffectsLeft.ActualHeight) / 2));
            ucPAEffectsLeft.Visibility = AddCadreLeftPageVisible;

            // right
            double droite = myBookBottomRight.X - btnDelete.ActualWidth - btnInsert.ActualWidth;
            double cadreEffectsLeft = 0;
            // droite is the book's right edge minus the widths of Insert and Delete, which are
            // placed at droite and droite + Insert width. The right panel is centred between the
            // image tools' right edge and droite. When it does not fit, it goes 5 units right of
            // the image tools and droite is pushed past it, so the buttons follow.
            if (ucToolsImage.Visibility == Visibility.Visible)
            {
                dispo = (droite - ucImageEffectsTopRight.X);
                if (dispo >= ucPAEffectsRight.ActualWidth)
                {
                    // There is place
                    cadreEffectsLeft = ucImageEffectsTopRight.X
                            + ((dispo - ucPAEffectsRight.ActualWidth) / 2);
                }
                else
                {
                    // No space on the right: move on top left
                    cadreEffectsLeft = ucImageEffectsTopRight.X + _UCEffectsMargin.Width;
                    droite = cadreEffectsLeft + (ucPAEffectsRight.ActualWidth + _UCEffectsMargin.Width);
                }
                ucPAEffectsRight.SetValue(Canvas.LeftProperty, cadreEffectsLeft);
                ucPAEffectsRight.SetValue(Canvas.TopProperty,
                        ucCadreEffectsTopLeft.Y + ((ucCadreEffects.ActualHeight - ucPAEffectsRight.ActualHeight) / 2));
                ucPAEffectsRight.Visibility = Visibility.Visible;
            }
            else
            {
                cadreEffectsLeft = droite - (ucPAEffectsRight.ActualWidth + _UCEffectsMargin.Width);
            }

            btnInsert.SetValue(Canvas.LeftProperty, droite);
            btnInsert.SetValue(Canvas.TopProperty,
                    ucCadreEffectsTopLeft.Y + ((ucToolsCadre.ActualHeight - btnInsert.ActualHeight) / 2));
            btnDelete.SetValue(Canvas.LeftProperty, droite + btnInsert.ActualWidth);
            btnDelete.SetValue(Canvas.TopProperty,
                    ucCadreEffectsTopLeft.Y + ((ucToolsCadre.ActualHeight - btnDelete.ActualHeight) / 2));

            // The final visibility comes from the right page's state and overrides the Visible set
            // above.
            ucPAEffectsRight.Visibility = AddCadreRightPageVisible;
        }

        /// <summary>
        /// Saves the text panel's values as the shared remembered style. It runs at the start of a
        /// rebind, while the panel still shows the values of the previously bound text cadre. The
        /// remembered style is therefore that of the last text cadre edited.
        /// </summary>
        private void MemoriseCadreText()
        {
            if (ucTextParam.TextFont == null || ucTextParam.TextFont.Source == null)
                return;

            if (_CadreTextSelectionne)
            {
                _LastTextFont = ucTextParam.TextFont;
                _LastTextFontSize = ucTextParam.TextFontSize;
                _LastTextFontStyle = ucTextParam.TextFontStyle;
                _LastTextFontWeight = ucTextParam.TextFontWeight;
                _LastTextAlignment = ucTextParam.TextAlignment;
                _LastTextColor = ucTextParam.TextColor;
                _LastTextBackgroundColor = ucTextParam.TextBackgroundColor;
            }
        }

        /// <summary>
        /// A new text cadre takes the remembered style once one has been saved; otherwise it keeps
        /// whatever AddEmptyCadreText gave it.
        /// </summary>
        private void InitializeNewEmptyCadreText(UCCadrePageAlbum newCadre)
        {
            if (_LastTextFont != null && _LastTextFont.Source != null)
            {
                newCadre.TextFont = _LastTextFont;
                newCadre.TextSize = _LastTextFontSize;
                newCadre.TextStyle = _LastTextFontStyle;
                newCadre.TextWeight = _LastTextFontWeight;
                newCadre.TextHorizontalAlignment = _LastTextAlignment;
                newCadre.TextForeground = _LastTextColor;
                newCadre.TextBackground = _LastTextBackgroundColor;

            }
        }

        /// <summary>
        /// Two-way, so edits in a panel write straight into the selected cadre. The source is
        /// captured when the binding is made, so bindings must be rebuilt at each selection change.
        /// </summary>
        private Binding GetBindingCadre(String propertyName)
        {
            return new Binding(propertyName) { Source = cadreSelectionne, Mode = BindingMode.TwoWay };
        }

        /// <summary>
        /// Each panel is wired to its handlers only once. Every call then rebinds the zoom, text
        /// and border panels to the current cadre and refreshes the panels' enabled flags.
        /// </summary>
        private void InitializeUserControlsEffectsPositionning()
        {
            if (ucPositionZoom == null)
            {
                ucPositionZoom = ucZoom;
                ucPositionZoom.Translate(App.TRANSLATOR);
                //Abonnements
                ucZoom.ZoomChanged += ZoomChanged;
            }

            if (cadreSelectionne != null)
            {
                // The slider's bounds follow the cadre's MinimumZoom and MaximumZoom. The value is
                // set once here, and user changes come back through ZoomChanged.
                Binding minZoom = new Binding("MinimumZoom");
                minZoom.Source = cadreSelectionne;

                Binding maxZoom = new Binding("MaximumZoom");
                maxZoom.Source = cadreSelectionne;

                ucPositionZoom.sldZoom.SetBinding(Slider.MinimumProperty, minZoom);
                ucPositionZoom.sldZoom.SetBinding(Slider.MaximumProperty, maxZoom);
                ucPositionZoom.sldZoom.Value = cadreSelectionne.ActualZoom;
            }

            if (ucTextParam == null)
            {
                ucTextParam = ucTextArea;
                ucTextParam.Translate(App.TRANSLATOR);
            }

            // The order matters. Memorising before ClearAllBindings and before the new cadre's
            // values are pushed in keeps the new cadre's values from being remembered in place of
            // the old ones.
            MemoriseCadreText();
            BindingOperations.ClearAllBindings(ucTextParam);

            if (cadreSelectionne != null && cadreSelectionne.ContentType == UCCadrePageAlbum.CadreType.Text)
            {
                _CadreTextSelectionne = true;
                //set param de l'usercontrol via binding en TwoWay,
                //faudra refaire un bind a chaque fois que l'on change de cadres

                ucTextParam.TextFont = cadreSelectionne.TextFont;
                ucTextParam.TextFontSize = cadreSelectionne.TextSize;
                ucTextParam.TextFontStyle = cadreSelectionne.TextStyle;
                ucTextParam.TextFontWeight = cadreSelectionne.TextWeight;
                ucTextParam.TextAlignment = cadreSelectionne.TextHorizontalAlignment;
                ucTextParam.TextColor = cadreSelectionne.TextForeground;
                ucTextParam.TextBackgroundColor = cadreSelectionne.TextBackground;

                // The values assigned just above make the panel show the cadre's settings at once.
                // These two-way bindings then keep the panel and the cadre in step.
                ucTextParam.SetBinding(UCEffectTextArea.TextFontProperty, GetBindingCadre("TextFont"));
                ucTextParam.SetBinding(UCEffectTextArea.TextFontSizeProperty, GetBindingCadre("TextSize"));
                ucTextParam.SetBinding(UCEffectTextArea.TextFontStyleProperty, GetBindingCadre("TextStyle"));
                ucTextParam.SetBinding(UCEffectTextArea.TextFontWeightProperty, GetBindingCadre("TextWeight"));
                ucTextParam.SetBinding(UCEffectTextArea.TextAlignmentProperty, GetBindingCadre("TextHorizontalAlignment"));
                ucTextParam.SetBinding(UCEffectTextArea.TextColorProperty, GetBindingCadre("TextForeground"));
                ucTextParam.SetBinding(UCEffectTextArea.TextBackgroundColorProperty, GetBindingCadre("TextBackground"));

            }

            if (ucCadreEffects == null)
            {
                ucCadreEffects = ucToolsCadre;
                ucCadreEffects.Translate(App.TRANSLATOR);

                //Abonnements
                ucCadreEffects.PushToBackground += ucCIEffects_Background;
                ucCadreEffects.PushToForeground += ucCIEffects_Foreground;

                ucCadreEffects.RotateCadreLeft90 += ucCIEffects_RotateCadreLeft90;
                ucCadreEffects.RotateCadreRight90 += ucCIEffects_RotateCadreRight90;

                ucCadreEffects.RotateCadreLeft += ucCIEffects_RotateCadreLeft;
                ucCadreEffects.RotateCadreRight += ucCIEffects_RotateCadreRight;

                ucCadreEffects.StartRotateCadre += ucCIEffects_StartRotateCadre;
                ucCadreEffects.EndRotateCadre += ucCIEffects_EndRotateCadre;

                ucCadreEffects.CancelEffetCadre += ucCIEffects_CancelEffetCadre;
                ucCadreEffects.DeleteCadre += ucCIEffects_DeleteCadre;

            }

            if (ucImageEffects == null)
            {
                ucImageEffects = ucToolsImage;
                ucImageEffects.Translate(App.TRANSLATOR);
                //Abonnements
                ucImageEffects.RotateImageLeft90 += ucCIEffects_RotateImageLeft90;
                ucImageEffects.RotateImageRight90 += ucCIEffects_RotateImageRight90;

                ucImageEffects.RotateImageLeft += ucCIEffects_RotateImageLeft;
                ucImageEffects.RotateImageRight += ucCIEffects_RotateImageRight;

                ucImageEffects.NoirEtBlanc += ucCIEffects_NoirEtBlanc;
                ucImageEffects.Sepia += ucCIEffects_Sepia;
                ucImageEffects.Lightness += ucCIEffects_Lightness;

                ucImageEffects.CancelEffetImage += ucCIEffects_CancelEffetImage;
            }

            if (ucCadrePosition == null)
            {
                ucCadrePosition = ucToolsPosition;
                ucCadrePosition.Translate(App.TRANSLATOR);
                ucCadrePosition.MoveUp += ucCIEffects_MoveUp;
                ucCadrePosition.MoveDown += ucCIEffects_MoveDown;
                ucCadrePosition.MoveLeft += ucCIEffects_MoveLeft;
                ucCadrePosition.MoveRight += ucCIEffects_MoveRight;
                ucCadrePosition.MoveDone += ucCIEffects_MoveDone;
            }

            if (ucLisereParam == null)
            {
                ucLisereParam = ucLisereCadre;
                ucLisereParam.Translate(App.TRANSLATOR);
                ucLisereParam.ApplyLisereEvent += ucLisereParam_ApplyLisereEvent;
            }

            // The border panel's bindings are cleared on every call. With no cadre selected, the
            // panel keeps its last values but is no longer bound.
            BindingOperations.ClearAllBindings(ucLisereParam);
            ucLisereParam.ResetCheckBoxes();

            if (cadreSelectionne != null)
            {
                ucLisereParam.EpaisseurLisere = cadreSelectionne.EpaisseurLisere;
                ucLisereParam.CouleurLisere = cadreSelectionne.CouleurLisere;
                ucLisereParam.TypeCadre = cadreSelectionne.ContentType == UCCadrePageAlbum.CadreType.Text ? ApplyLisereEventArgs.FrameType.Texte : ApplyLisereEventArgs.FrameType.Image;

                ucLisereParam.SetBinding(UCLisereEffects.EpaisseurLisereProperty, GetBindingCadre("EpaisseurLisere"));
                ucLisereParam.SetBinding(UCLisereEffects.CouleurLisereProperty, GetBindingCadre("CouleurLisere"));
            }

            // Image effects are offered only for a cadre that has an ImageSource, whose
            // ImageMorphee is handed to the panel.
            if (cadreSelectionne != null && cadreSelectionne.ImageSource != null)
            {
                //EffetsHisto
                ucImageEffects.SetEffectsPossible(true, cadreSelectionne.ImageSource.ImageMorphee);
            }
            else
            {
                ucImageEffects.SetEffectsPossible(false, null);
            }

            // The foreground button needs a cadre. Undo needs a non-empty cadre history, and
            // rotation needs a cadre that is not fixed. Deletion depends on
            // UserControlPagePointer.IsCadreDeletable.
            ucCadreEffects.ForegroundPossible = !(cadreSelectionne == null);
            ucCadreEffects.AnnulerEffetCadrePossible = cadreSelectionne != null && !cadreSelectionne.HistoriqueEstVide;
            ucCadreEffects.RotationCadrePossible = cadreSelectionne != null && !cadreSelectionne.IsCadreFixed;
            ucCadreEffects.SuppressionCadrePossible = cadreSelectionne != null && UserControlPagePointer.IsCadreDeletable(cadreSelectionne);

        }

        /// <summary>
        /// Brings the panel in line with the user's choice and changes it only when the two differ.
        /// </summary>
        private void UpdateSelectPanelVisibility()
        {
            if (_panneauSelectionMasqueParConso)
            {
                if (IsPanneauSelectionVisible)
                {
                    SetSelectPanelVisibility(Visibility.Hidden);
                }
            }
            else
            {
                if (!IsPanneauSelectionVisible)
                {
                    SetSelectPanelVisibility(Visibility.Visible);
                }
            }
        }

        private void SetSelectPanelVisibility(Visibility visibility)
        {
            if (visibility == Visibility.Visible)
            {
                ucPanneauSelectionFondsEtImages.Visibility = Visibility.Visible;
                // Visible: the column sizes Auto with no maximum. Hidden: the column and its
                // MaxWidth become 0, the button column widens to 32, and ScaleX −1 mirrors the
                // arrow button.
                colDefPanneauSelection.Width = GridLength.Auto;
                colDefPanneauSelection.MaxWidth = double.PositiveInfinity;
                scaleBtnVisuPanneauSelectionFondsEtImages.ScaleX = 1;
                btnVisuPanneauSelectionFondsEtImage.Margin = new Thickness(-16, 100, -6, 0);
                colDefBtnPanneauSelection.Width = new GridLength(10);
            }
            if (visibility == Visibility.Hidden)
            {
                ucPanneauSelectionFondsEtImages.Visibility = Visibility.Hidden;
                colDefPanneauSelection.Width = new GridLength(0);
                colDefPanneauSelection.MaxWidth = 0;
                scaleBtnVisuPanneauSelectionFondsEtImages.ScaleX = -1;
                btnVisuPanneauSelectionFondsEtImage.Margin = new Thickness(0);
                colDefBtnPanneauSelection.Width = new GridLength(32);
            }
            // The book area's width has changed. Calling Page_SizeChanged with nulls re-runs
            // layout and repositions the panels.
            Page_SizeChanged(null, null);
        }

        private void UpdateLstViewPagesVisibility()
        {
            if (_lstViewPagesMasqueParConso)
            {
                if (IsLstViewPagesVisible)
                {
                    SetLstViewPagesVisibility(Visibility.Hidden);
                }
            }
            else
            {
                if (!IsLstViewPagesVisible)
                {
                    SetLstViewPagesVisibility(Visibility.Visible);
                }
            }
        }

        private void SetLstViewPagesVisibility(Visibility visibility)
        {
            if (visibility == Visibility.Visible)
            {
                lstViewPages.Visibility = Visibility.Visible;
                scaleBtnVisuLstViewPages.ScaleY = 1;
                // Shown: the column is 10* and the arrow is upright. Hidden: the list is
                // Collapsed, the column stays 50 pixels so the toggle button remains reachable,
                // and ScaleY −1 flips the arrow.
                colLstViewPages.Width = new GridLength(10, GridUnitType.Star);
                btnVisuLstViewPages.Margin = new Thickness(0, -22, 0, -10);
                btnVisuLstViewPages.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            }
            else
            {
                lstViewPages.Visibility = Visibility.Collapsed;
                scaleBtnVisuLstViewPages.ScaleY = -1;
                colLstViewPages.Width = new GridLength(50, GridUnitType.Pixel);
                btnVisuLstViewPages.Margin = new Thickness(0);
                btnVisuLstViewPages.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            }
            Page_SizeChanged(null, null);
        }

        public bool HasSpecificMenuHandler()
        {
            return _menuHandler != null;
        }

        public MenuHandler GetSpecificMenuHandler()
        {
            return _menuHandler;
        }

        /// <summary>
        /// Linear search over pagesAlbum; returns null when no UCPageAlbum contains the cadre.
        /// </summary>
        private UCPageAlbum GetPageAlbum(UCCadrePageAlbum cadre)
        {
            foreach (UserControl item in pagesAlbum)
            {
                if (item is UCPageAlbum)
                {
                    var pageAlbum = item as UCPageAlbum;
                    if (pageAlbum.Cadres.Contains(cadre))
                        return pageAlbum;
                }
            }

            return null;
        }

        #region Events

        //Page events
        private void pageModificationAlbum_Loaded(object sender, RoutedEventArgs e)
        {
            // Both navigation buttons are wrapped in DebounceButtonLock for the whole handler.
            using (new DebounceButtonLock(btnSuivant))
            using (new DebounceButtonLock(btnPrecedent))
            {
                // The user's initial choice is taken from the panel's visibility in the XAML.
                _panneauSelectionMasqueParConso = !IsPanneauSelectionVisible;

                // BORNE mode hides the logo and header and shrinks the banner row to 5. Other
                // modes hide the redirect control and load the logo.
                if (App.MODE == ParamHelper.ApplicationTarget.BORNE)
                {
                    imgLogo.Visibility = Visibility.Hidden;

                    Header.Visibility = Visibility.Hidden;
                    rowBandeau.Height = new GridLength(5);
                }
                else
                {
                    redirectcontrol.Visibility = Visibility.Hidden;
                    App.ExeLogoLoad(imgLogo);
                }

                CommandeContext alvirioCmdAlbData = this.DataContext as CommandeContext;

                // Show or hide button PRECEDENT 
                // for handling case where user does not have to retouch(SkipImagesList = true)
                btnPrecedent.Visibility = alvirioCmdAlbData.IsImagesSelectionSkipped ? Visibility.Hidden : Visibility.Visible;

                bool actionOk = false;
                try
                {
                    // The album content is generated only when the order says it is needed. A
                    // false result or an exception shows an error and returns to the previous
                    // step.
                    if (alvirioCmdAlbData.GenerationNecessaire)
                    {
                        actionOk = alvirioCmdAlbData.FillAlbum();
                    }
                    else
                    {
                        actionOk = true;
                    }
                }
                catch (Exception exc)
                {
                    actionOk = false;
                    App.SendExceptionToWebServiceLog(exc);
                    App.LOGGER.Debug("PageModificationAlbum : EXCEPTION LORS DE LA GENERATION (FillAlbum)", exc);
                }

                if (!actionOk)
                {
                    MessageBox.Show(App.TRANSLATOR.GetTranslation("App.Message.InfoErreurInitialisationAucuneDonnee"),
                                    App.TRANSLATOR.GetTranslation("App.Message.TitreErreurInitialisationAucuneDonnee"),
                                    MessageBoxButton.OK, MessageBoxImage.Error);
                    btnPrecedent_Click(null, null);
                    return;
                }

                try
                {
                    // Books and pages

                    if (alvirioCmdAlbData != null)
                    {
                        //Pages
                        AlbumHelper.ChargerImages(); //Lazy-load images
                        // Builds the pages from the order using the product's page size and the
                        // photographer's safety margin; ProduitSelectionne must be an
                        // AlbumZenrotix.
                        pagesAlbum = AlbumHelper.CreateAlbumPages(alvirioCmdAlbData,
                                                                  ((AlbumZenrotix)alvirioCmdAlbData.ProduitSelectionne).LargeurPage,
                                                                  ((AlbumZenrotix)alvirioCmdAlbData.ProduitSelectionne).HauteurPage,
                                                                  App.ENVIRONNEMENT.Photographe.MargeSecu);
                        ObjectDataProvider ODP = this.FindResource("pagesAlbum") as ObjectDataProvider;
                        ODP.ObjectInstance = pagesAlbum;

                        // Each page's events are hooked before the book's sheet events are
                        // subscribed.
                        foreach (var page in pagesAlbum)
                        {
                            if (page is UCPageAlbum)
                            {
                                pageEventRegister(page as UCPageAlbum);
                            }
                        }

                        myBook.CurrentSheetIndexChanged += myBook_CurrentSheetIndexChanged;
                        myBook.CurrentSheetIndexPrepareChange += myBook_CurrentSheetIndexPrepareChange;

                        //Gestion Binding listeviewFonds/listViewImagesDeco - ListeFonds
                        List<FondAlbum> listeFondsDispo = new List<FondAlbum>();
                        // Offered backgrounds start with the order's selected backgrounds, or the
                        // single default one. Every background from each range in the default
                        // range's family is then added unless already listed. Example: selected
                        // {3} and family ranges listing 3, 5 and 7 give 3, 5 and 7.
                        if (alvirioCmdAlbData.FondsSelectionnes != null && alvirioCmdAlbData.FondsSelectionnes.Count > 0)
                            listeFondsDispo.AddRange(alvirioCmdAlbData.FondsSelectionnes);
                        else
                            listeFondsDispo.Add(alvirioCmdAlbData.FondSelectionne);

                        //Ajout des fonds de la même famille pour y avoir accès
                        var gammes = App.ENVIRONNEMENT.GammesFond[alvirioCmdAlbData.TailleProduit];

                        // The default range is found by the product's GammeFondId, and its
                        // FamilleFondId picks the family's ranges for this product size.
                        var gammeFondDefaut = gammes.Find(gf => gf.Id == alvirioCmdAlbData.ProduitSelectionne.GammeFondId);

                        var gammesFondsFamille = App.ENVIRONNEMENT.GammesFond[alvirioCmdAlbData.TailleProduit].FindAll(gf => gf.FamilleFondId == gammeFondDefaut.FamilleFondId);
                        foreach (var gf in gammesFondsFamille)
                        {
                            foreach (int fondId in gf.FondAlbumIds)
                            {
                                FondAlbum fond = listeFondsDispo.Find(fa => fa.Id == fondId);
                                if (fond == null)
                                {
                                    FondAlbum fondEnv = App.ENVIRONNEMENT.Fonds[alvirioCmdAlbData.TailleProduit].Find(fa => fa.Id == fondId);
                                    if (fondEnv != null)
                                        listeFondsDispo.Add(fondEnv);
                                }
                            }
                        }

                        ucPanneauSelectionFondsEtImages.InitializeFonds(listeFondsDispo);

                        // Decoration images are loaded and the panel's decoration tab is shown
                        // only when there is at least one.
                        if (AlbumHelper.ListeImagesDeco != null && AlbumHelper.ListeImagesDeco.Count > 0)
                        {
                            //Gestion Binding listeviewFonds/listViewImagesDeco - ListeImagesDeco
                            AlbumHelper.ChargerImagesDeco();
                            ucPanneauSelectionFondsEtImages.InitializeImagesDeco();
                            ucPanneauSelectionFondsEtImages.ShowImagesDeco = true;
                        }
                        else
                            ucPanneauSelectionFondsEtImages.ShowImagesDeco = false;
                    }

                    //Barre de menu
                    Translate();
                    //Menu handler
                    _menuHandler = new MenuHandler();
                    // The menu handler hands this page's Home, Diaporama, Archives and Closing
                    // handlers to the header menu. HasSpecificMenuHandler reports true from here
                    // on.
                    _menuHandler.Home = HomeHandler;
                    _menuHandler.Diaporama = DiaporamaHandler;
                    _menuHandler.Archives = ArchivesHandler;
                    _menuHandler.Closing = WindowClosing;
                    //Interface
                    Header.ArchivesMenuVisible = Visibility.Visible;
                    Header.ArchivesMenuEnabled = true;
                    Header.DiaporamaMenuVisible = Visibility.Visible;
                    Header.DiaporamaMenuEnabled = true;

                    ShowPopUps();
                    //Popup page à gauche/à droite 
                    ShowPopUpPage();

                    //Autre 
                    _timerBackupAuto = new DispatcherTimer();
                    // The autosave interval is clamped to between 5 and 300 seconds. For example,
                    // 2 becomes 5 and 600 becomes 300.
                    var sec = TelriTia.Properties.Settings.Default.BACKUP_AUTO_DELAY_S;
                    var max = Math.Min(300, Math.Max(sec, 5));
                    _timerBackupAuto.Interval = TimeSpan.FromSeconds(max);
                    _timerBackupAuto.Tick += timerBackupAuto_Tick;
                    _timerBackupAuto.Start();


                    // The drag manager reorders thumbnails, and its ProcessDrop leads to MovePage.
                    lstViewPagesDragMgr = new ListViewPageAlbumDragDropManager(lstViewPages);
                    lstViewPagesDragMgr.ShowDragAdorner = true;
                    lstViewPagesDragMgr.DragAdornerOpacity = 0.7;
                    lstViewPagesDragMgr.ProcessDrop += lstViewPagesDragMgr_ProcessDrop;
                    lstViewPages.DragEnter += OnLstViewPagesDragEnter;
                    lstViewPages.Drop += OnLstViewPagesDrop;

                    // Highlights the thumbnails of the spread shown at start.
                    bookUpdatePagesVisible();
                }
                catch (Exception exc)
                {
                    App.LOGGER.Debug("PageModificationAlbum : EXCEPTION DANS L EVENEMENT LOAD (PageModificationAlbum) ", exc);
                    App.SendExceptionToWebServiceLog(exc);

                    MessageBox.Show(App.TRANSLATOR.GetTranslation("App.Message.InfoErreurInitialisationAucuneDonnee"),
                                    App.TRANSLATOR.GetTranslation("App.Message.TitreErreurInitialisationAucuneDonnee"),
                                    MessageBoxButton.OK, MessageBoxImage.Error);
                    btnPrecedent_Click(null, null);
                }
            }
        }

        /// <summary>
        /// Keeps the CadreChanged subscription in step with cadres added to or removed from a page
        /// after it was registered.
        /// </summary>
        private void ucPage_CadresCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (var item in e.NewItems)
                {
                    var cadre = item as UCCadrePageAlbum;
                    if (cadre != null)
                    {
                        cadre.CadreChanged += cadre_CadreChanged;
                    }
                }
            }

            if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                foreach (var item in e.OldItems)
                {
                    var cadre = item as UCCadrePageAlbum;
                    if (cadre != null)
                    {
                        cadre.CadreChanged -= cadre_CadreChanged;
                    }
                }
            }
        }

        /// <summary>
        /// Tracks the selected page. The add-cadre panels are repositioned when a page becomes
        /// selected, or when the tracked page loses its selection.
        /// </summary>
        private void PageModificationAlbum_IsSelectedChanged(object sender, RoutedEventArgs e)
        {
            if (sender is UCPageAlbum)
            {
                var ucCurrentPage = sender as UCPageAlbum;
                var showPopUp = false;
                if (ucCurrentPage.IsSelected)
                {
                    pageSelectionnee = ucCurrentPage;
                    showPopUp = true;
                }
                else
                {
                    if (pageSelectionnee == ucCurrentPage)
                    {
                        pageSelectionnee = null;
                        showPopUp = true;
                    }
                }
                if (showPopUp)
                {
                    ShowPopUpPage();
                }
            }
        }

        /// <summary>
        /// While true, cadreSelectionne_Focus does nothing. It is set during rotation and arrow
        /// moves so that the cadre does not take focus mid-gesture.
        /// </summary>
        bool m_cadreSelectionne_noFocus = false;

        private void cadreSelectionne_Focus()
        {
            if (m_cadreSelectionne_noFocus)
                return;

            // Focusable is set first because Focus has no effect on an element that is not
            // focusable.
            cadreSelectionne.Focusable = true;
            cadreSelectionne.Focus();

            effetLightControlHide();
        }

        private void cadreSelectionne_NoFocusStart()
        {
            m_cadreSelectionne_noFocus = true;
        }

        private void cadreSelectionne_NoFocusEnd()
        {
            m_cadreSelectionne_noFocus = false;
        }

        /// <summary>
        /// A cadre changed. The handler rebinds and places the panels, refreshes the slider with
        /// the init flag raised, forces layout, moves the cursor if a target is pending, and
        /// focuses the cadre.
        /// </summary>
        private void cadre_CadreChanged(object sender, RoutedEventArgs e)
        {
            if (ucCadreEffects != null)
            {
                if (cadreSelectionne == null)
                {
                    ShowPopUps();
                    return;
                }

                CadreSelectionChanged_Init = true;
                // Set while CadreSelectionChanged_Init is true, so ZoomChanged ignores it.
                ucPositionZoom.sldZoom.Value = cadreSelectionne.ActualZoom;

                ShowPopUps();

                // Layout is forced so that element positions are current before the cursor is
                // moved.
                ucCadreEffects.UpdateLayout();
                ucImageEffects.UpdateLayout();
                canvasAlbum.UpdateLayout();

                if (_UCCIEffectsElementSelectionne != null)
                {
                    WpfUtil.SetCursorPosOnElement(_UCCIEffectsElementSelectionne);
                    _UCCIEffectsElementSelectionne = null;
                }

                CadreSelectionChanged_Init = false;

                cadreSelectionne_Focus();
            }
        }

        /// <summary>
        /// The popups are hidden and the page reference dropped both before and after a page turn.
        /// </summary>
        private void myBook_CurrentSheetIndexPrepareChange(object sender, RoutedEventArgs e)
        {
            HidePopUpsOnPageChanged();
        }
        private void myBook_CurrentSheetIndexChanged(object sender, RoutedEventArgs e)
        {
            HidePopUpsOnPageChanged();

            // The add-cadre panels follow the pages of the new spread.
            ucPAEffectsLeft.Visibility = AddCadreLeftPageVisible;
            ucPAEffectsRight.Visibility = AddCadreRightPageVisible;

            // Appelé uniquement sur les changements de feuilletages, qui se termine bien en fin de Load
            ValiditeBoutons();

            bookUpdatePagesVisible();
        }

        private void ucPage_SelectionChanged(object sender, RoutedEventArgs e)
        {
            
            var ucCurrentPage = sender as UCPageAlbum;

            // An even NumeroPageReel picks the left keyboard and an odd one the right. For
            // example, page 4 uses ucClavierGauche and page 5 uses ucClavierDroite.
            bool isOddPage = (ucCurrentPage.PageData.NumeroPageReel % 2 == 0);

            UserControlVirtualKeyBoard clavier = isOddPage ? ucClavierGauche : ucClavierDroite;

            // In BORNE mode, any open keyboard is closed on each selection change, and the
            // selection panel is restored to the user's choice.
            if (App.MODE == ParamHelper.ApplicationTarget.BORNE)
            {
                if (ucClavierDroite.IsVisible)
                {
                    ucClavierDroite.HideClavier();
                }
                if (ucClavierGauche.IsVisible)
                {
                    ucClavierGauche.HideClavier();
                }

                UpdateSelectPanelVisibility();
            }


            //Gestion événement de sélection cadre visible ou non
            if (ucCurrentPage != null && ucCurrentPage.Selection.Count == 0 && cadreSelectionne != null && ucCurrentPage.Cadres.Contains(cadreSelectionne))
            {

                // An empty selection on the page that holds the selected cadre means deselection.
                // Empty selections on other pages are ignored.
                cadreSelectionne = null;
                ShowPopUps();
                return;
            }
            // Exactly one selected cadre becomes the selection, and a previously selected
            // different cadre is deselected first. With several cadres selected, cadreSelectionne
            // is left unchanged.
            if (ucCurrentPage != null && ucCurrentPage.Selection.Count == 1)
            {
                if (cadreSelectionne != null && cadreSelectionne.IsSelected && cadreSelectionne != ucCurrentPage.Selection[0])
                {
                    cadreSelectionne.IsSelected = false;
                }

                cadreSelectionne = ucCurrentPage.Selection[0];

                // In BORNE mode, a text cadre opens the keyboard on its txt box and hides the
                // selection panel.
                if (App.MODE == ParamHelper.ApplicationTarget.BORNE && cadreSelectionne.CadreData.ContentType == CadreAlbumData.CadreType.Text)
                {
                    clavier.GetClavier(VirtualKeyBoard.CLEF_CLAVIER.ALPHANUMERIQUE, cadreSelectionne.txt);

                    //->masque le panneauSelection
                    SetSelectPanelVisibility(Visibility.Hidden);
                }


                // Same sequence as cadre_CadreChanged: the flag keeps ZoomChanged quiet while the
                // panels rebind.
                CadreSelectionChanged_Init = true;
                ShowPopUps();

                // force update before setting zoom etc..
                ucCadreEffects.UpdateLayout();
                ucImageEffects.UpdateLayout();
                canvasAlbum.UpdateLayout();

                if (_UCCIEffectsElementSelectionne != null)
                {
                    WpfUtil.SetCursorPosOnElement(_UCCIEffectsElementSelectionne);
                    _UCCIEffectsElementSelectionne = null;
                }

                CadreSelectionChanged_Init = false;

                cadreSelectionne_Focus();
            }
        }

                                
        /// <summary>
        /// Also used as the fallback when loading fails. The order data is synced before
        /// PreviousStepEvent is raised.
        /// </summary>
        private void btnPrecedent_Click(object sender, RoutedEventArgs e)
        {
            ClearEvents();

            //MAJ ImageList Orientation
            RefreshCommandeAlbumPagesEtCadres();

            this.RaiseEvent(new RoutedEventArgs(ProcessController.AbstractProcessController.PreviousStepEvent));
        }

        /// <summary>
        /// Inserts one sheet: two pages at sheet*2 and sheet*2 + 1, in both pagesAlbum and the
        /// order's PagesAlbum, so the two lists stay index-aligned. For example, sheet 4 gives
        /// indices 8 and 9.
        /// </summary>
        private void btnInsert_Click(object sender, RoutedEventArgs e)
        {
            CommandeContext alvirioCmdAlbData = this.DataContext as CommandeContext;
            for (int k = 0; k < 2; k++)
            {
                int indice = myBook.CurrentSheetIndex * 2 + k;

                // The first entry of FondsSelectionnes supplies the new pages' background, or the
                // default background when none are selected, or none when there is no default.
                FondAlbum fondInsert = (alvirioCmdAlbData.FondsSelectionnes != null && alvirioCmdAlbData.FondsSelectionnes.Count > 0)
                    ? alvirioCmdAlbData.FondsSelectionnes[0] : alvirioCmdAlbData.FondSelectionne;
                // −1 stands for "no background" in the ids passed to CreatePageVide.
                int fondAlbumId = fondInsert != null ? fondInsert.Id : -1;
                int VignetteId = fondInsert != null ? fondInsert.Image.VignetteId : -1;
                PageAlbumData pageAlbumData = CommandeContext.CreatePageVide(fondAlbumId, VignetteId, "", false);

                //TEST RECTO_VERSO
                if (!alvirioCmdAlbData.ProduitSelectionne.RectoVerso && k == 1)
                {
                    // When the product is not recto-verso, the second page of the pair is created
                    // with −1 ids and "FFFFFF".
                    pageAlbumData = CommandeContext.CreatePageVide(-1, -1, "FFFFFF", true);
                }

                UserControl ucPage = AlbumHelper.CreatePage(((AlbumZenrotix)alvirioCmdAlbData.ProduitSelectionne).LargeurPage, 
                    ((AlbumZenrotix)alvirioCmdAlbData.ProduitSelectionne).HauteurPage, 
                    App.ENVIRONNEMENT.Photographe.MargeSecu, 
                    pageAlbumData, 
                    alvirioCmdAlbData);
                UCPageAlbum ucCurrentPage = null;
                if (ucPage is UCPageAlbum)
                {
                    ucCurrentPage = ucPage as UCPageAlbum;
                    pageEventRegister(ucCurrentPage);
                    ucCurrentPage.UpdateLayout();
                    // Inserted at the same index in the controls and in the order data.
                    pagesAlbum.Insert(indice, ucCurrentPage);
                    //On met à jour aussi le commandedata
                    CommandeAlbumData.PagesAlbum.Insert(indice, pageAlbumData);
                }
                else
                    return; //Cas nommé couverture trouée sur les A4 horizontal
            }

            //MAJ numeroPageAlbum
            alvirioCmdAlbData.UpdateNumeroPageAlbum();
            //Update numeroPage seulement visuel
            foreach (var page in pagesAlbum)
            {
                if (page is UCPageAlbum)
                {
                    var ucPageAlbum = page as UCPageAlbum;
                    ucPageAlbum.UpdatePageNum();
                }
            }

            bookUpdatePagesVisible();

            ValiditeBoutons();
        }

        /// <summary>
        /// Deletes pages sheet*2 and sheet*2 + 1 after confirmation. RemoveAt runs twice on the
        /// same index because the second page shifts down after the first removal. For example,
        /// sheet 5 removes 10 and 11.
        /// </summary>
        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            // Confirmation box
            if (MessageBox.Show(App.TRANSLATOR.GetTranslation("PageModificationAlbum.DeleteRightSideSheet"),
                            App.TRANSLATOR.GetTranslation("PageModificationAlbum.ConfirmationDelete"),
                            MessageBoxButton.YesNo)
            != MessageBoxResult.Yes)
            {
                return;
            }

            var page1 = pagesAlbum[myBook.CurrentSheetIndex * 2];
            var page2 = pagesAlbum[myBook.CurrentSheetIndex * 2 + 1];
            // Pages are unhooked before removal so that removed pages no longer call back into
            // this page.
            if (page1 is UCPageAlbum)
                pageEventUnregister(page1 as UCPageAlbum);
            if (page2 is UCPageAlbum)
                pageEventUnregister(page2 as UCPageAlbum);

            pagesAlbum.RemoveAt(myBook.CurrentSheetIndex * 2);
            pagesAlbum.RemoveAt(myBook.CurrentSheetIndex * 2);

            CommandeAlbumData.PagesAlbum.RemoveAt(myBook.CurrentSheetIndex * 2);
            CommandeAlbumData.PagesAlbum.RemoveAt(myBook.CurrentSheetIndex * 2);

            CommandeContext cmdData = this.DataContext as CommandeContext;
            //MAJ numeroPageAlbum
            cmdData.UpdateNumeroPageAlbum();
            //Update numeroPage seulement visuel
            foreach (var page in pagesAlbum)
            {
                if (page is UCPageAlbum)
                {
                    var ucPageAlbum = page as UCPageAlbum;
                    ucPageAlbum.UpdatePageNum();
                }
            }

            bookUpdatePagesVisible();

            ValiditeBoutons();
        }

        /// <summary>
        /// Decides whether Insert and Delete are visible; both start hidden and are revealed case
        /// by case.
        /// </summary>
        private void ValiditeBoutons()
        {
            btnInsert.Visibility = Visibility.Hidden;
            btnDelete.Visibility = Visibility.Hidden;

            CommandeContext alvirioCmdAlbData = this.DataContext as CommandeContext;

            // A nonzero EpaisseurDosTechnique means pages can be neither added nor removed.
            if (((AlbumZenrotix)alvirioCmdAlbData.ProduitSelectionne).EpaisseurDosTechnique != 0) //Cas particulier des photos livre (collées)
            {
                btnInsert.Visibility = Visibility.Hidden;
                btnDelete.Visibility = Visibility.Hidden;
                return;
            }

            // Equal minimum and maximum page counts mean a fixed count, so both buttons stay
            // hidden.
            if (alvirioCmdAlbData.ProduitSelectionne.NombrePagesMini == alvirioCmdAlbData.ProduitSelectionne.NombrePagesMaxi)
            {
                return;
            }

            int minPagesReelQte = alvirioCmdAlbData.ProduitSelectionne.NombrePagesMini;
            int maxPagesReelQte = alvirioCmdAlbData.ProduitSelectionne.NombrePagesMaxi;
            // For recto-verso products the limits are halved.
            if (alvirioCmdAlbData.ProduitSelectionne.RectoVerso == true)
            {
                minPagesReelQte = alvirioCmdAlbData.ProduitSelectionne.NombrePagesMini / 2;
                maxPagesReelQte = alvirioCmdAlbData.ProduitSelectionne.NombrePagesMaxi / 2;
            }

            int currentPagesReelQte = pagesAlbum.Count / 2 - 2; // 2 premieres prises par les couvertures;

            // On supprime une feuille supplémentaire, pour ne pas bloquer la commande, dans le cas ou 
            // une erreur aurait automatiquement ajouté 0 en début et fin, sans que ce soit corrigé... Normalement il n'y aura jamais plus de 1 page d'écart...
            minPagesReelQte = Math.Max(1, minPagesReelQte - 2);
            maxPagesReelQte += 2;

            // Example: mini 20 and maxi 40 with recto-verso become 10 and 20, then 8 and 22 after
            // the widening; 28 pages give current 12. At sheet 5, Insert shows (22 > 12) and
            // Delete shows (12 > 8).
            if (myBook.CurrentSheetIndex == 0) // premiere page tournée
                return;

            // Sheet 0 and sheets beyond current + 1 get no buttons. A sheet equal to current + 1
            // gets Insert only.
            if (myBook.CurrentSheetIndex > currentPagesReelQte + 1)
            {
                return;
            }

            if (maxPagesReelQte > currentPagesReelQte)
            {
                btnInsert.Visibility = Visibility.Visible;
            }

            if (myBook.CurrentSheetIndex > currentPagesReelQte)
            {
                //C'est la dernière page donc on ne peux pas supprimer si + à 1 page non utilisee
                return;
            }

            if (currentPagesReelQte > minPagesReelQte)
            {
                btnDelete.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Disables the header and inner grid to block further input. An autosave error is only
        /// logged, so navigation still proceeds.
        /// </summary>
        private void btnSuivant_Click(object sender, RoutedEventArgs e)
        {
            Header.IsEnabled = false;
            grdInterne.IsEnabled = false;
            ClearEvents();


            RefreshCommandeAlbumPagesEtCadres();
            try
            {
                BackupHelper.AutoSave(CommandeAlbumData);
            }
            catch (Exception exc)
            {
                App.LOGGER.Error("Autobackup (photobook) :", exc);
            }

            this.RaiseEvent(new RoutedEventArgs(ProcessController.AbstractProcessController.NextStepEvent));

        }

        private void BtnPreviousPage_Click(object sender, RoutedEventArgs e)
        {
            // The page-turn animations are called with true and 500.
            myBook.AnimateToPreviousPage(true, 500);
        }

        private void BtnNextPage_Click(object sender, RoutedEventArgs e)
        {
            myBook.AnimateToNextPage(true, 500);
        }

        private void BtnFirstPage_Click(object sender, RoutedEventArgs e)
        {
            myBook.AnimateToFirstPage(true, 500);
        }

        private void BtnLastPage_Click(object sender, RoutedEventArgs e)
        {
            myBook.AnimateToLastPage(true, 500);
        }

        private void Page_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Recomputes layout, then repositions the cadre panels (only when the cadre tools are
            // visible) and the page panels.
            UpdateLayout();

            if (ucCadreEffects != null && ucCadreEffects.Visibility == Visibility.Visible)
            {
                UpdatePopUpsPosition();
            }



            if (ucPAEffectsLeft != null && ucPAEffectsRight != null)
            {
                UpdatePopUpPagePosition();
            }
        }

        private void pageModificationAlbum_KeyUp(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Start and End bracket a drag rotation. Focus-taking is suppressed in between, and the
        /// undo flag is refreshed at the end.
        /// </summary>
        private void ucCIEffects_StartRotateCadre(object sender, RoutedEventArgs e)
        {
            if (cadreSelectionne != null && !cadreSelectionne.IsCadreFixed)
            {
                cadreSelectionne_NoFocusStart();
                cadreSelectionne.StartRotateCadre();
            }
        }

        private void ucCIEffects_EndRotateCadre(object sender, RoutedEventArgs e)
        {
            if (cadreSelectionne != null && !cadreSelectionne.IsCadreFixed)
            {
                cadreSelectionne.EndRotateCadre();
                ucCadreEffects.AnnulerEffetCadrePossible = !cadreSelectionne.HistoriqueEstVide;
                cadreSelectionne_NoFocusEnd();
            }
        }

        /// <summary>
        /// Quarter turns are bracketed by Start/EndRotateCadre like drag rotations, and the undo
        /// flag is refreshed afterwards.
        /// </summary>
        private void ucCIEffects_RotateCadreLeft90(object sender, RoutedEventArgs e)
        {
            if (cadreSelectionne != null && !cadreSelectionne.IsCadreFixed)
            {
                cadreSelectionne.StartRotateCadre();
                Double angle = cadreSelectionne.AngleRotationCadre;
                angle -= 90;
                // C# % keeps the dividend's sign. From 0, a left turn gives −90; from 300, a right
                // turn gives 390 % 360 = 30.
                angle = angle % 360;
                cadreSelectionne.Rotate_Container(angle);
                cadreSelectionne.EndRotateCadre();
                ucCadreEffects.AnnulerEffetCadrePossible = !cadreSelectionne.HistoriqueEstVide;
            }
        }

        private void ucCIEffects_RotateCadreRight90(object sender, RoutedEventArgs e)
        {

            if (cadreSelectionne != null && !cadreSelectionne.IsCadreFixed)
            {
                cadreSelectionne.StartRotateCadre();
                Double angle = cadreSelectionne.AngleRotationCadre;
                angle += 90;
                angle = angle % 360;
                cadreSelectionne.Rotate_Container(angle);
                cadreSelectionne.EndRotateCadre();
                ucCadreEffects.AnnulerEffetCadrePossible = !cadreSelectionne.HistoriqueEstVide;
            }
        }

        /// <summary>
        /// One-degree steps with the same modulo as the quarter turns.
        /// </summary>
        private void ucCIEffects_RotateCadreLeft(object sender, RoutedEventArgs e)
        {
            if (cadreSelectionne != null && !cadreSelectionne.IsCadreFixed)
            {
                Double angle = cadreSelectionne.AngleRotationCadre;
                angle -= 1;
                angle = angle % 360;
                cadreSelectionne.Rotate_Container(angle);
            }
        }

        private void ucCIEffects_RotateCadreRight(object sender, RoutedEventArgs e)
        {
            if (cadreSelectionne != null && !cadreSelectionne.IsCadreFixed)
            {
                Double angle = cadreSelectionne.AngleRotationCadre;
                angle += 1;
                angle = angle % 360;
                cadreSelectionne.Rotate_Container(angle);
                ucCadreEffects.AnnulerEffetCadrePossible = !cadreSelectionne.HistoriqueEstVide;
            }
        }

        /// <summary>
        /// Undoes the cadre's last recorded operation and disables the button when the history
        /// becomes empty.
        /// </summary>
        private void ucCIEffects_CancelEffetCadre(object sender, RoutedEventArgs e)
        {
            if (cadreSelectionne != null && !cadreSelectionne.IsCadreFixed)
            {
                cadreSelectionne.AnnulerDerniereOperation();
                ucCadreEffects.AnnulerEffetCadrePossible = !cadreSelectionne.HistoriqueEstVide;
            }
        }

        private void ucCIEffects_DeleteCadre(object sender, RoutedEventArgs e)
        {
            if (cadreSelectionne == null)
                return;

            // A local copy is used because deselecting the cadre raises the page's selection
            // event, which can set cadreSelectionne to null.
            UCCadrePageAlbum cadreLocal = cadreSelectionne;
            UCPageAlbum parentPage = GetPageAlbum(cadreLocal);
            // Confirmation box
            MessageBoxResult answer = MessageBox.Show(
                App.TRANSLATOR.GetTranslation("App.Message.InfoConfirmationSuppressionCadre"),
                App.TRANSLATOR.GetTranslation("App.Message.TitreConfirmationSuppressionCadre"),
                MessageBoxButton.YesNo, MessageBoxImage.Question);

            if (answer == MessageBoxResult.No)
                return;

            // The data is removed from the order and the selection panel is told the image was
            // replaced before the control leaves the page.
            if (parentPage.PageData != null && cadreLocal.CadreData != null)
            {
                PageAlbumData pageData = parentPage.PageData;
                CadreAlbumData cadreData = cadreLocal.CadreData;
                CommandeAlbumData.RemoveCadreImage(pageData, cadreData, cadreLocal.ImageSource);
                imageUsedUpdate(null, cadreLocal.ImageSource, ImageUsedCtx.Replace);
            }

            if (cadreLocal.IsSelected)
                cadreLocal.IsSelected = false;
            //La page sera notifiée de la sélection et postera un événement que PageModificationAlbum récupèrera
            //pour mettre à jour cadreSelectionne à null... à moins que l'user sélectionne un autre cadre dans la page

            parentPage.Cadres.Remove(cadreLocal);
        }

        /// <summary>
        /// Each arrow button moves the cadre by one unit. Focus-taking stays suppressed until
        /// MoveDone.
        /// </summary>
        private void ucCIEffects_MoveUp(object sender, RoutedEventArgs e)
        {
            if (cadreSelectionne == null)
                return;

            cadreSelectionne_NoFocusStart();
            cadreSelectionne.VectMoveContainer(0.0, -1.0);
        }

        private void ucCIEffects_MoveDown(object sender, RoutedEventArgs e)
        {
            if (cadreSelectionne == null)
                return;

            cadreSelectionne_NoFocusStart();
            cadreSelectionne.VectMoveContainer(0.0, +1.0);
        }

        private void ucCIEffects_MoveLeft(object sender, RoutedEventArgs e)
        {
            if (cadreSelectionne == null)
                return;

            cadreSelectionne_NoFocusStart();
            cadreSelectionne.VectMoveContainer(-1.0, 0.0);
        }

        private void ucCIEffects_MoveRight(object sender, RoutedEventArgs e)
        {
            if (cadreSelectionne == null)
                return;

            cadreSelectionne_NoFocusStart();
            cadreSelectionne.VectMoveContainer(+1.0, 0.0);
        }

        private void ucCIEffects_MoveDone(object sender, RoutedEventArgs e)
        {
            cadreSelectionne_NoFocusEnd();
        }

        /// <summary>
        /// Keys already handled elsewhere are left alone.
        /// </summary>
        private void pageModificationAlbum_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Handled)
            {
                return;
            }

            var focusedElement = Keyboard.FocusedElement as UIElement;

            // When a text or list control has focus, arrows and paging keys stay with that
            // control.
            if (focusedElement is TextBox ||
                focusedElement is ComboBox ||
                focusedElement is TreeView ||
                focusedElement is TreeViewItem ||
                focusedElement is ListView ||
                focusedElement is ListViewItem)
            {
                return;
            }

            switch (e.Key)
            {
                // Arrow keys nudge a movable selected cadre by one unit and consume the key; with
                // no cadre or a fixed cadre the key is left unhandled.
                case Key.Left:
                    if (cadreSelectionne == null || cadreSelectionne.IsCadreFixed)
                    {
                        return;
                    }

                    e.Handled = true;
                    cadreSelectionne.VectMoveContainer(-1.0, 0.0);
                    break;
                case Key.Right:
                    if (cadreSelectionne == null || cadreSelectionne.IsCadreFixed)
                    {
                        return;
                    }
                    e.Handled = true;
                    cadreSelectionne.VectMoveContainer(+1.0, 0.0);
                    break;
                case Key.Up:
                    if (cadreSelectionne == null || cadreSelectionne.IsCadreFixed)
                    {
                        return;
                    }
                    e.Handled = true;
                    cadreSelectionne.VectMoveContainer(0.0, -1.0);
                    break;
                case Key.Down:
                    if (cadreSelectionne == null || cadreSelectionne.IsCadreFixed)
                    {
                        return;
                    }
                    e.Handled = true;
                    cadreSelectionne.VectMoveContainer(0.0, +1.0);
                    break;
                // Page Up and Page Down turn the book's pages.
                case Key.Prior:
                    e.Handled = true;
                    myBook.AnimateToPreviousPage(true, 500);
                    break;
                case Key.Next:
                    e.Handled = true;
                    myBook.AnimateToNextPage(true, 500);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Sends the cadre to the back. On a page with a user background, index 0 is the background
        /// cadre, which never moves.
        /// </summary>
        private void ucCIEffects_Background(object sender, RoutedEventArgs e)
        {
            effetLightControlHide();

            if (cadreSelectionne == null)
                return;

            UCPageAlbum page = GetPageAlbum(cadreSelectionne);
            int current = page.Cadres.IndexOf(cadreSelectionne);
            bool userBackground = page.PageData.FondUtilisateur && current == 0;
            if (userBackground)
                return;

            // With a user background the back-most slot is 1. Example: four cadres and the
            // selection at 3 give Move(3, 1).
            int bottom = page.PageData.FondUtilisateur ? 1 : 0;
            page.Cadres.Move(current, bottom);
        }

        private void ucCIEffects_Foreground(object sender, RoutedEventArgs e)
        {
            effetLightControlHide();

            if (cadreSelectionne == null)
                return;

            UCPageAlbum page = GetPageAlbum(cadreSelectionne);
            int current = page.Cadres.IndexOf(cadreSelectionne);
            bool userBackground = page.PageData.FondUtilisateur && current == 0;
            if (userBackground)
                return;
            // Brings the cadre to the front by moving it to the last index.
            page.Cadres.Move(current, page.Cadres.Count - 1);
        }

        /// <summary>
        /// Adds a text cadre to the left page (index sheet*2 − 1). In BORNE mode the keyboard opens
        /// on the right side.
        /// </summary>
        private void ucPAEffectsLeft_AddCadreTexte(object sender, RoutedEventArgs e)
        {
            int indiceSheet = myBook.CurrentSheetIndex * 2 - 1;
            if (indiceSheet < 0 || indiceSheet >= pagesAlbum.Count)
                return;

            UCPageAlbum page = pagesAlbum[indiceSheet] as UCPageAlbum;
            if (AddCadreTexte(page))
            {
                // succeed
                if (App.MODE == ParamHelper.ApplicationTarget.BORNE)
                {
                    // Reads cadreSelectionne, relying on the page's selection event having made
                    // the new cadre current.
                    ucClavierDroite.GetClavier(VirtualKeyBoard.CLEF_CLAVIER.ALPHANUMERIQUE, cadreSelectionne.txt);
                }
            }
        }

        private void ucPAEffectsRight_AddCadreTexte(object sender, RoutedEventArgs e)
        {
            int indiceSheet = myBook.CurrentSheetIndex * 2;
            if (indiceSheet < 0 || indiceSheet >= pagesAlbum.Count)
                return;

            UCPageAlbum page = pagesAlbum[indiceSheet] as UCPageAlbum;
            if (AddCadreTexte(page))
            {
                // succeed
                if (App.MODE == ParamHelper.ApplicationTarget.BORNE)
                {
                    ucClavierGauche.GetClavier(VirtualKeyBoard.CLEF_CLAVIER.ALPHANUMERIQUE, cadreSelectionne.txt);
                }
            }
        }

        /// <summary>
        /// Returns false when the page is missing or fixed. Otherwise it adds a text cadre, applies
        /// the remembered style, deselects the old cadre, selects the new one and shows its
        /// adorner.
        /// </summary>
        private bool AddCadreTexte(UCPageAlbum page)
        {
            if (page == null || page.IsPageFixed)
                return false;
            UCCadrePageAlbum newCadre = page.AddEmptyCadreText();
            InitializeNewEmptyCadreText(newCadre);

            if (cadreSelectionne != null)
                cadreSelectionne.IsSelected = false;
            //La page sera notifiée de la sélection et postera un événement que PageModificationAlbum récupèrera
            //pour mettre à jour cadreSelectionne à null... à moins que l'user sélectionne un autre cadre dans la page

            newCadre.IsSelected = true; //Ajout du cadre sélectionné 
            // Selecting the new cadre goes through the page's selection event, which updates
            // cadreSelectionne and the panels.
            UserControlPagePointer.showAdornerLayer(page, newCadre);

            return true;
        }

        private void ucPAEffectsLeft_AddCadreImage(object sender, RoutedEventArgs e)
        {
            int indiceSheet = myBook.CurrentSheetIndex * 2 - 1;
            if (indiceSheet < 0 || indiceSheet >= pagesAlbum.Count)
                return;

            UCPageAlbum page = pagesAlbum[indiceSheet] as UCPageAlbum;
            AddCadreImage(page);
        }

        private void ucPAEffectsRight_AddCadreImage(object sender, RoutedEventArgs e)
        {
            int indiceSheet = myBook.CurrentSheetIndex * 2;
            if (indiceSheet < 0 || indiceSheet >= pagesAlbum.Count)
                return;

            UCPageAlbum page = pagesAlbum[indiceSheet] as UCPageAlbum;
            AddCadreImage(page);
        }

        /// <summary>
        /// Same as AddCadreTexte for an empty image cadre, with no style applied.
        /// </summary>
        private bool AddCadreImage(UCPageAlbum page)
        {
            if (page == null || page.IsPageFixed)
                return false;
            UCCadrePageAlbum newCadre = page.AddEmptyCadre();

            if (cadreSelectionne != null)
                cadreSelectionne.IsSelected = false;
            //La page sera notifiée de la sélection et postera un événement que PageModificationAlbum récupèrera
            //pour mettre à jour cadreSelectionne à null... à moins que l'user sélectionne un autre cadre dans la page

            newCadre.IsSelected = true; //Ajout du cadre sélectionné 
            UserControlPagePointer.showAdornerLayer(page, newCadre);
            return true;
        }

        /// <summary>
        /// Ignores slider changes made while a selection change is setting the slider.
        /// </summary>
        private void ZoomChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            effetLightControlHide();

            if (cadreSelectionne != null && !CadreSelectionChanged_Init)
            {
                cadreSelectionne.AdjustZoom(e.NewValue);
            }
        }

        /// <summary>
        /// Image rotation in one-degree steps; the % keeps the sign, so 0 − 1 gives −1.
        /// </summary>
        private void ucCIEffects_RotateImageLeft(object sender, RoutedEventArgs e)
        {
            effetLightControlHide();

            if (cadreSelectionne != null)
                cadreSelectionne.AngleRotationImage = (cadreSelectionne.AngleRotationImage - 1) % 360;

        }

        private void ucCIEffects_RotateImageRight(object sender, RoutedEventArgs e)
        {
            effetLightControlHide();

            if (cadreSelectionne != null)
                cadreSelectionne.AngleRotationImage = (cadreSelectionne.AngleRotationImage + 1) % 360;
        }

        /// <summary>
        /// A left quarter turn is Rotation270. Undo is enabled when the morph keeps a history.
        /// </summary>
        private void ucCIEffects_RotateImageLeft90(object sender, RoutedEventArgs e)
        {
            effetLightControlHide();

            if (cadreSelectionne != null && cadreSelectionne.ImageSource != null)
            {
                ToolMorph toolMorph = cadreSelectionne.ImageSource.ImageMorphee;
                if (toolMorph == null || toolMorph.ImageActuelle == null)
                    return;
                toolMorph.Rotation270();
                if (toolMorph.Historique)
                {
                    ucImageEffects.AnnulerEffetImagePossible = true;
                }
                e.Handled = true;
                // RotationDoneEvent is raised on the image tools after the turn.
                RoutedEventArgs newEventArgs = new RoutedEventArgs(UCImageEffects.RotationDoneEvent);
                ucImageEffects.RaiseEvent(newEventArgs);
            }
        }

        private void ucCIEffects_RotateImageRight90(object sender, RoutedEventArgs e)
        {
            effetLightControlHide();

            if (cadreSelectionne != null && cadreSelectionne.ImageSource != null)
            {
                ToolMorph toolMorph = cadreSelectionne.ImageSource.ImageMorphee;
                if (toolMorph == null || toolMorph.ImageActuelle == null)
                    return;
                toolMorph.Rotation90();
                if (toolMorph.Historique)
                {
                    ucImageEffects.AnnulerEffetImagePossible = true;
                }
                e.Handled = true;
                RoutedEventArgs newEventArgs = new RoutedEventArgs(UCImageEffects.RotationDoneEvent);
                ucImageEffects.RaiseEvent(newEventArgs);
            }
        }

        /// <summary>
        /// Applies black-and-white and enables undo when the morph keeps a history.
        /// </summary>
        private void ucCIEffects_NoirEtBlanc(object sender, RoutedEventArgs e)
        {
            effetLightControlHide();

            if (cadreSelectionne != null && cadreSelectionne.ImageSource != null)
            {
                ToolMorph toolMorph = cadreSelectionne.ImageSource.ImageMorphee;
                if (toolMorph == null || toolMorph.ImageActuelle == null)
                    return;
                toolMorph.AppliquerNoirEtBlanc();
                if (toolMorph.Historique)
                {
                    ucImageEffects.AnnulerEffetImagePossible = true;
                }

                // The button stays available only while the image is not black-and-white.
                ucImageEffects.NoirEtBlancPossible = !toolMorph.NoirEtBlanc;
                e.Handled = true;
            }

        }

        private void ucCIEffects_Sepia(object sender, RoutedEventArgs e)
        {
            effetLightControlHide();

            if (cadreSelectionne != null && cadreSelectionne.ImageSource != null)
            {
                ToolMorph toolMorph = cadreSelectionne.ImageSource.ImageMorphee;
                if (toolMorph == null || toolMorph.ImageActuelle == null)
                    return;
                toolMorph.AppliquerSepia();
                if (toolMorph.Historique)
                {
                    ucImageEffects.AnnulerEffetImagePossible = true;
                }
                ucImageEffects.SepiaPossible = !toolMorph.Sepia;
                e.Handled = true;
            }
        }

        /// <summary>
        /// The first press applies the default lightness, converted from percent to the 0–255
        /// scale; later presses only reopen the slider at the current value.
        /// </summary>
        private void ucCIEffects_Lightness(object sender, RoutedEventArgs e)
        {
            effetLightControlHide();
            if (cadreSelectionne != null && cadreSelectionne.ImageSource != null)
            {
                ToolMorph toolMorph = cadreSelectionne.ImageSource.ImageMorphee;
                if (toolMorph == null || toolMorph.ImageActuelle == null)
                    return;
                if (!toolMorph.LastIsLightness)
                {
                    // Example: a default of 20 gives 20 × 255 / 100 = 51.
                    toolMorph.AppliquerLightness((int)(TelriTia.Properties.Settings.Default.LIGHTNESS_DEFAULT * 255 / 100));
                }
                effetLightControlShow(toolMorph.LightnessValue);

                if (toolMorph.Historique)
                {
                    ucImageEffects.AnnulerEffetImagePossible = true;
                }

                ucImageEffects.LightnessPossible = !toolMorph.LightnessLocked;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Undoes the image's last effect. With no image or nothing to undo, the button is disabled
        /// and nothing changes.
        /// </summary>
        private void ucCIEffects_CancelEffetImage(object sender, RoutedEventArgs e)
        {
            effetLightControlHide();

            if (cadreSelectionne != null && cadreSelectionne.ImageSource != null)
            {
                ToolMorph toolMorph = cadreSelectionne.ImageSource.ImageMorphee;
                if (toolMorph == null || toolMorph.ImageActuelle == null)
                {
                    ucImageEffects.AnnulerEffetImagePossible = false;
                    return;
                }
                // After the undo, every effect flag is re-read so the buttons match the restored
                // image.
                if (!toolMorph.Historique || toolMorph.HistoriqueEstVide)
                {
                    ucImageEffects.AnnulerEffetImagePossible = false;
                    return;
                }

                toolMorph.AnnulerDernierEffet();
                ucImageEffects.AnnulerEffetImagePossible = !toolMorph.HistoriqueEstVide;
                ucImageEffects.NoirEtBlancPossible = !toolMorph.NoirEtBlanc;
                ucImageEffects.SepiaPossible = !toolMorph.Sepia;
                ucImageEffects.LightnessPossible = !toolMorph.LightnessLocked;
                e.Handled = true;
            }
        }

        private void ucCIEffects_DeleteImage(object sender, RoutedEventArgs e) //Inutilisé
        {

        }

        /// <summary>
        /// Flips the user's choice, then applies it.
        /// </summary>
        private void btnVisuPanneauSelectionFondsEtImage_Click(object sender, RoutedEventArgs e)
        {
            _panneauSelectionMasqueParConso = !_panneauSelectionMasqueParConso;
            UpdateSelectPanelVisibility();
        }

        private void btnVisuLstViewPages_Click(object sender, RoutedEventArgs e)
        {
            _lstViewPagesMasqueParConso = !_lstViewPagesMasqueParConso;
            UpdateLstViewPagesVisibility();
        }

        /// <summary>
        /// Applies or restores the selected cadre's border on other cadres, either on its page or
        /// album-wide.
        /// </summary>
        private void ucLisereParam_ApplyLisereEvent(object sender, ApplyLisereEventArgs e)
        {
            if (cadreSelectionne == null)
                return;

            List<UCPageAlbum> lstPage = new List<UCPageAlbum>();
            //Application à tous les lisères de l'album pour les pages contenant un cadre
            if (e.TargetContainer == ApplyLisereEventArgs.ContainerType.Album)
            {
                // Album-wide, only pages with at least one cadre are considered.
                foreach (UserControl mypage in pagesAlbum)
                {
                    if (mypage is UCPageAlbum)
                    {
                        UCPageAlbum ucMypage = mypage as UCPageAlbum;
                        if (ucMypage.Cadres.Count > 0)
                        {
                            lstPage.Add(ucMypage);
                        }
                    }
                }
            }
            else
            {
                // Otherwise only the selected cadre's own page is considered.
                lstPage.Add(GetPageAlbum(cadreSelectionne));
            }

            foreach (UCPageAlbum page in lstPage)
            {
                // On a page with a user background, the first cadre (the background) is skipped.
                bool salter1erCadre = false;
                if (page.PageData.FondUtilisateur)
                {
                    salter1erCadre = true;
                }

                foreach (UCCadrePageAlbum unCadre in page.Cadres)
                {
                    //Test si le premier cadre de la page est un cadre de fond
                    if (salter1erCadre)
                    {
                        salter1erCadre = false;
                        continue;
                    }

                    if (unCadre == cadreSelectionne)
                        continue;

                    //test type image: on applique pas su un cadre du fond
                    if (unCadre.ContentType == UCCadrePageAlbum.CadreType.Image)
                    {
                        // Image cadres with no image, a decoration image or a page background are
                        // skipped, as is the selected cadre itself.
                        if (unCadre.ImageSource == null
                            || unCadre.ImageSource.IsImageDeco || unCadre.ImageSource.IsFondPage || unCadre.ImageSource.IsFondPageGlobal)
                            continue;
                    }


                    //test type cible lisere
                    if (e.TargetFrame == ApplyLisereEventArgs.FrameType.Image)
                    {
                        //si cible image et cadre image, on applique
                        if (unCadre.ContentType != UCCadrePageAlbum.CadreType.Image)
                            continue;
                    }

                    if (e.TargetFrame == ApplyLisereEventArgs.FrameType.Texte)
                    {
                        //si cible texte et cadre texte, on applique
                        if (unCadre.ContentType != UCCadrePageAlbum.CadreType.Text)
                            continue;
                    }

                    // Applying saves each cadre's border through SauverParametresLisere and sets
                    // the new values; otherwise RestaurerParametresLisere undoes it.
                    if (e.ApplyParameters)
                    {
                        unCadre.SauverParametresLisere(cadreSelectionne);
                        unCadre.EpaisseurLisere = e.EpaisseurLisere;
                        unCadre.CouleurLisere = e.CouleurLisere;
                    }
                    else
                    {
                        unCadre.RestaurerParametresLisere();
                    }
                }
            }
        }

        /// <summary>
        /// Dragging the border panel with the left button held.
        /// </summary>
        private void ucLisereCadre_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                this.Cursor = Cursors.ScrollAll;
                Point position = Mouse.GetPosition(canvasAlbum);
                if (_LastMousePosition != null)
                {
                    Point positionAbsolue = Mouse.GetPosition(ucLisereCadre);

                    // destX and destY are the panel's current top-left in canvas coordinates.
                    // Example: at (300, 200), a move from (310, 210) to (315, 212) places it at
                    // (305, 202).
                    double destY = position.Y - positionAbsolue.Y;
                    double destX = position.X - positionAbsolue.X;

                    double deltaY = position.Y - _LastMousePosition.Value.Y;
                    double deltaX = position.X - _LastMousePosition.Value.X;

                    ucLisereCadre.SetValue(Canvas.TopProperty, destY + deltaY);
                    ucLisereCadre.SetValue(Canvas.LeftProperty, destX + deltaX);
                }
                _LastMousePosition = position;
            }
            else
            {
                this.Cursor = Cursors.Hand;
                _LastMousePosition = null;
            }
        }

        #endregion

        /// <summary>
        /// Slideshow tick; it does nothing while the page is not visible.
        /// </summary>
        void timer_Tick(object sender, EventArgs e)
        {
            //Traitement seulement si page courante
            if (!this.IsVisible)
            {
                return;
            }

            var sec = TelriTia.Properties.Settings.Default.DIAPORAMA_ROTATION_MS;

            var ms = Math.Min(5000, Math.Max(sec, 200));

            // Advances until the sheet index reaches half the page count, then returns to sheet 0.
            // For example, 24 pages advance up to sheet 12. The turn uses DIAPORAMA_ROTATION_MS
            // clamped between 200 and 5000.
            if (myBook.CurrentSheetIndex < pagesAlbum.Count / 2) //DiaporamaNumPage < num max de feuille
            {
                myBook.AnimateToNextPage(true, ms);
            }
            else
            {
                myBook.CurrentSheetIndex = 0; // On retourne au debut
            }
        }

        /// <summary>
        /// Autosave tick; it syncs the data before saving, and failures are only logged.
        /// </summary>
        void timerBackupAuto_Tick(object sender, EventArgs e)
        {
            //Traitement seulement si page courante
            if (!this.IsVisible)
            {
                return;
            }

            //Préserver les infos des images et cadres avant sauvegarde
            PrepareForRecord();

            try
            {
                BackupHelper.AutoSave(CommandeAlbumData);
            }
            catch (Exception exc)
            {
                App.LOGGER.Error("Autobackup (photobook) :", exc);
            }
        }

        #region luminosité
        /// <summary>
        /// The LightChanged subscription is paired with visibility, so the handler is attached at
        /// most once.
        /// </summary>
        private void effetLightControlShow(int value)
        {
            if (ucLight.Visibility == Visibility.Visible)
                return;

            ucLight.LightChanged += ucCIEffects_LighEffetImageChanged;
            ucToolsPosition.Visibility = Visibility.Hidden;
            ucLight.Visibility = Visibility.Visible;
            ucLight.sldLight.Value = value;
        }

        /// <summary>
        /// Restores the position panel, then sets the arrow panel's visibility from the selection.
        /// </summary>
        private void effetLightControlHide()
        {
            if (ucLight.Visibility != Visibility.Visible)
                return;

            ucToolsPosition.Visibility = Visibility.Visible;
            ucLight.Visibility = Visibility.Hidden;

            // Only a selected cadre that is not fixed keeps the arrow panel.
            ucCadrePosition.Visibility = (cadreSelectionne != null && !cadreSelectionne.IsCadreFixed) ? Visibility.Visible : Visibility.Hidden;

            ucLight.LightChanged -= ucCIEffects_LighEffetImageChanged;
        }

        /// <summary>
        /// Applies the slider value directly as the lightness.
        /// </summary>
        private void ucCIEffects_LighEffetImageChanged(object sender, RoutedEventArgs e)
        {
            if (cadreSelectionne != null && cadreSelectionne.ImageSource != null)
            {
                ToolMorph toolMorph = cadreSelectionne.ImageSource.ImageMorphee;
                if (toolMorph == null || toolMorph.ImageActuelle == null)
                    return;
                toolMorph.AppliquerLightness((int)(ucLight.sldLight.Value));
                if (toolMorph.Historique)
                {
                    ucImageEffects.AnnulerEffetImagePossible = true;
                }

                ucImageEffects.LightnessPossible = !toolMorph.LightnessLocked;
                e.Handled = true;
            }
        }
        #endregion

        #region Gestion des pages
        /// <summary>
        /// Hooks the page's selection, cadre collection and drop-target events, plus CadreChanged
        /// on the cadres already present.
        /// </summary>
        private void pageEventRegister(UCPageAlbum ucPage)
        {
            (ucPage as UCPageAlbum).OnPageEventRegister(this);
            ucPage.IsSelectedChanged += PageModificationAlbum_IsSelectedChanged;
            ucPage.SelectionChanged += ucPage_SelectionChanged;
            ucPage.Cadres.CollectionChanged += ucPage_CadresCollectionChanged;
            ucPage.dTarget.onTargetStatusChanged += dTarget_onTargetStatusChanged;

            foreach (UCCadrePageAlbum item in ucPage.Cadres)
            {
                item.CadreChanged += cadre_CadreChanged;
            }
        }

        /// <summary>
        /// Mirrors pageEventRegister; the null check on Cadres guards the collection handlers.
        /// </summary>
        private void pageEventUnregister(UCPageAlbum ucPage)
        {
            ucPage.IsSelectedChanged -= PageModificationAlbum_IsSelectedChanged;
            ucPage.SelectionChanged -= ucPage_SelectionChanged;
            ucPage.dTarget.onTargetStatusChanged -= dTarget_onTargetStatusChanged;
            if (ucPage.Cadres != null)
            {
                ucPage.Cadres.CollectionChanged -= ucPage_CadresCollectionChanged;
                foreach (UCCadrePageAlbum item in ucPage.Cadres)
                {
                    item.CadreChanged -= cadre_CadreChanged;
                }
            }
            ucPage.OnPageEventUnregister(this);
        }


        #endregion

        /// <summary>
        /// Releases drag-drop, page, book, menu and autosave hooks and drops the selection.
        /// </summary>
        private void pageModificationAlbum_Unloaded(object sender, RoutedEventArgs e)
        {
            using (new DebounceButtonLock(btnSuivant))
            using (new DebounceButtonLock(btnPrecedent))
            {
                WpfUtil.WPFclean(this); //Lors du unload pour que la mémoire soit libérée rapidement
                try
                {
                    if (lstViewPagesDragMgr != null)
                    {
                        lstViewPagesDragMgr.ProcessDrop -= lstViewPagesDragMgr_ProcessDrop;
                        lstViewPages.DragEnter -= OnLstViewPagesDragEnter;
                        lstViewPages.Drop -= OnLstViewPagesDrop;
                        lstViewPagesDragMgr = null;
                    }

                    // pagesAlbum is set to null afterwards, so any later use of it on this
                    // instance would fail.
                    foreach (var page in pagesAlbum)
                    {
                        if (page is UCPageAlbum)
                        {
                            pageEventUnregister(page as UCPageAlbum);
                        }
                    }
                    pagesAlbum = null;
                    pageSelectionnee = null;
                    cadreSelectionne = null;

                    myBook.CurrentSheetIndexChanged -= myBook_CurrentSheetIndexChanged;
                    myBook.CurrentSheetIndexPrepareChange -= myBook_CurrentSheetIndexPrepareChange;

                    if (_menuHandler != null)
                    {
                        _menuHandler.Home = null;
                        _menuHandler.Diaporama = null;
                        _menuHandler.Archives = null;
                        _menuHandler.Closing = null;
                        _menuHandler = null;
                    }

                    if (_timerBackupAuto != null)
                    {
                        _timerBackupAuto.Stop();
                        _timerBackupAuto.Tick -= timerBackupAuto_Tick;
                        _timerBackupAuto = null;
                    }
                }
                catch (Exception exc)
                {
                    App.LOGGER.Debug("PageModificationAlbum : EXCEPTION DANS L EVENEMENT UNLOAD (PageModificationAlbum) ", exc);
                    App.SendExceptionToWebServiceLog(exc);
                }
            }
            WpfUtil.WPFclean(this);
        }

        /// <summary>
        /// Opacity follows the closing progress. For example, step 3 of 10 gives 0.3.
        /// </summary>
        private void dTarget_onTargetStatusChanged(object sender, bool bVisible, int cCloseStep, int cCloseStepCount)
        {
            OpacityPopUps((double)cCloseStep / cCloseStepCount);
        }

        /// <summary>
        /// Informs the selection panel of an image use change and selects the cadre involved.
        /// </summary>
        public void imageUsedUpdate(UCCadrePageAlbum cadre, ImageFile file, ImageUsedCtx ctx)
        {
            // A new use syncs the order data first, so the selected image list is current.
            if (ctx == ImageUsedCtx.New)
            {
                PrepareForRecord();
            }

            ucPanneauSelectionFondsEtImages.imageUsedUpdate(file, ctx);

            imageUsedCadreSel(cadre);
        }

        public void imageUsedUpdate(UCCadrePageAlbum cadre, string filepath, ImageUsedCtx ctx)
        {
            if (ctx == ImageUsedCtx.New)
            {
                PrepareForRecord();
            }

            ucPanneauSelectionFondsEtImages.imageUsedUpdate(filepath, ctx);

            imageUsedCadreSel(cadre);
        }

        /// <summary>
        /// Deselects any other cadre, then selects the given one on its page and shows its adorner.
        /// </summary>
        protected void imageUsedCadreSel(UCCadrePageAlbum cadre)
        {
            if (cadreSelectionne != null && cadre != cadreSelectionne)
            {
                cadreSelectionne.IsSelected = false;
                cadreSelectionne = null;
            }

            if (cadre == null)
                return;

            // When no page is tracked, the cadre's own page is used; with no page, selection
            // stops.
            if (pageSelectionnee == null)
            {
                pageSelectionnee = cadre.Page;

                if (pageSelectionnee == null)
                    return;
            }

            if (!pageSelectionnee.IsSelected)
            {
                pageSelectionnee.IsSelected = true;
            }

            cadre.IsSelected = true;
            UserControlPagePointer.showAdornerLayer(pageSelectionnee, cadre);
        }

        #region ListViewPages
        /// <summary>
        /// A thumbnail selection turns the book to that page and refreshes the highlights.
        /// </summary>
        private void lstViewPages_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var v = lstViewPages.SelectedItem as Visual;
            if (v == null)
                return;

            // Nothing more happens when the book cannot show the item.
            if (!myBook.ItemSetVisible(v))
                return;

            bookUpdatePagesVisible();
        }

        UCPageAlbum m_pageLeft = null;
        UCPageAlbum m_pageRight = null;
        /// <summary>
        /// m_pageLeft and m_pageRight remember the highlighted pages, so only changed pages are
        /// re-flagged.
        /// </summary>
        void bookUpdatePagesVisible()
        {
            UCPageAlbum page1 = myBook.LeftPageItem as UCPageAlbum;
            UCPageAlbum page2 = myBook.RightPageItem as UCPageAlbum;

            if (page1 != m_pageLeft)
            {
                // Update item highlight
                if (m_pageLeft != null)
                    m_pageLeft.IsThumbnailVisibleInBook = false;
                if (page1 != null)
                    page1.IsThumbnailVisibleInBook = true;
                m_pageLeft = page1;
            }

            if (page2 != m_pageRight)
            {
                // Update item highlight
                if (m_pageRight != null)
                    m_pageRight.IsThumbnailVisibleInBook = false;
                if (page2 != null)
                    page2.IsThumbnailVisibleInBook = true;
                m_pageRight = page2;
            }

            listViewShow(page1, page2);
        }

        /// <summary>
        /// Clears both highlights before pages move.
        /// </summary>
        void bookUpdateEnd()
        {
            if (m_pageLeft != null)
            {
                m_pageLeft.IsThumbnailVisibleInBook = false;
                m_pageLeft = null;
            }
            if (m_pageRight != null)
            {
                m_pageRight.IsThumbnailVisibleInBook = false;
                m_pageRight = null;
            }
        }

        /// <summary>
        /// Scrolls the visible pages' thumbnails into view. The list selection is cleared unless it
        /// is one of those pages.
        /// </summary>
        void listViewShow(UCPageAlbum page1, UCPageAlbum page2)
        {
            if (page1 != null)
            {
                var item = lstViewPages.ItemContainerGenerator.ContainerFromItem(page1) as ListViewItem;
                if (item != null)
                    item.BringIntoView();
            }
            if (page2 != null)
            {
                var item = lstViewPages.ItemContainerGenerator.ContainerFromItem(page2) as ListViewItem;
                if (item != null)
                    item.BringIntoView();
            }
            if ((!object.ReferenceEquals(lstViewPages.SelectedItem, page1))
                && (!object.ReferenceEquals(lstViewPages.SelectedItem, page2)))
            {
                lstViewPages.SelectedItem = null;
            }
        }

        /// <summary>
        /// Clears the list selection and moves the dragged page.
        /// </summary>
        void lstViewPagesDragMgr_ProcessDrop(object sender, ListViewPageAlbumDropEventArgs e)
        {
            // No special preselection
            lstViewPages.SelectedItem = null;

            MovePage(e.OldIndex, e.NewIndex, e.TargetDroppedPosition, true);
        }

        /// <summary>
        /// Hides popups while dragging and allows the move effect.
        /// </summary>
        void OnLstViewPagesDragEnter(object sender, DragEventArgs e)
        {
            HidePopUpsOnPageChanged();

            e.Effects = DragDropEffects.Move;
        }

        void OnLstViewPagesDrop(object sender, DragEventArgs e)
        {
            lstViewPages.UpdateLayout();

            e.Effects = DragDropEffects.Move;
        }

        /// <summary>
        /// Moves or swaps a page by drag-drop. Only pages between the fixed leading and trailing
        /// pages can move.
        /// </summary>
        void MovePage(int actualIndex, int newIndex, DropPosition dropPos, bool moveViaDrop)
        {
            // Dropping to the right of a target inserts after it.
            if (dropPos == DropPosition.Right || dropPos == DropPosition.RightBetween)
                newIndex++;

            // minIdx counts the leading fixed UCPageAlbum pages.
            int minIdx = 0;
            {
                foreach (UserControl page in pagesAlbum)
                {
                    if ((!(page is UCPageAlbum)) || (!(page as UCPageAlbum).IsPageLocationFixed))
                        break;

                    minIdx++;
                }
            }
            {
                // maxIdx is the last movable index. Example: 12 pages with 0, 1, 10 and 11 fixed
                // give minIdx 2 and maxIdx 9. Sources must lie in 2..9, insertion targets in
                // 2..10, and swap targets in 2..9.
                int maxIdx = pagesAlbum.Count - 1;
                for (; maxIdx > minIdx; maxIdx--)
                {
                    UserControl page = pagesAlbum[maxIdx];
                    if ((!(page is UCPageAlbum)) || (!(page as UCPageAlbum).IsPageLocationFixed))
                        break;
                }

                if (actualIndex > maxIdx || actualIndex < minIdx)
                    return;

                if (newIndex > maxIdx + 1 || newIndex < minIdx
                    || (dropPos == DropPosition.Replace && newIndex > maxIdx))
                    return;

                if (actualIndex == newIndex)
                    return;

                // Common WPF arrangement
                bookUpdateEnd();

                // Effective change
                UserControl movedPage;
                // Replace swaps the two pages.
                if (dropPos == DropPosition.Replace)
                {
                    // Replace operation
                    movedPage = pagesAlbum[actualIndex];
                    pagesAlbum[actualIndex] = pagesAlbum[newIndex];
                    pagesAlbum[newIndex] = movedPage;
                }
                else
                {
                    // Delete/Insert operation
                    movedPage = pagesAlbumMove(actualIndex, newIndex);
                    // Moves the page, then corrects page runs around fixed pages.
                    pagesAlbumSequenceCorrec(actualIndex, newIndex);
                }

                // Sync with CommandeContext
                CommandeContext cmdAlbData = this.DataContext as CommandeContext;
                // The order data is rewritten by position, so it matches the new page order.
                int pageIdx = 0;
                foreach (UserControl page in pagesAlbum)
                {
                    if (page is UCPageAlbum)
                    {
                        cmdAlbData.PagesAlbum[pageIdx++] = (page as UCPageAlbum).PageData;
                    }
                    else if (page is UCPageCouvertureTrouee)
                    {
                        cmdAlbData.PagesAlbum[pageIdx++] = (page as UCPageCouvertureTrouee).PageData;
                    }
                    else
                    {
                        // Any other page type throws.
                        throw new Exception("Unsupported page type in move");
                    }
                }

                //MAJ numeroPageAlbum
                cmdAlbData.UpdateNumeroPageAlbum();

                //Update page number (UI)
                foreach (var page in pagesAlbum)
                {
                    if (page is UCPageAlbum)
                    {
                        var ucPageAlbum = page as UCPageAlbum;
                        ucPageAlbum.UpdatePageNum();
                    }
                }

                ValiditeBoutons();

                lstViewPages.UpdateLayout();

                // Shows the moved page in the book.
                myBook.ItemSetVisible(movedPage);

                bookUpdatePagesVisible();
            }
        }

        /// <summary>
        /// Check the value when using drag & drop on PageMap on 2D pages
        /// Value should always be odd
        /// </summary>
        void pagesAlbumSequenceCorrec(int delIdx, int insIdx)
        {
            // Converts the indices to the new list. Moving forward, the page now sits at insIdx −
            // 1. Moving backward, the page that followed the gap is now at delIdx + 1.
            if (delIdx < insIdx)
            {
                insIdx--;
            }
            else if (delIdx == insIdx)
            {
                // Error
                throw new Exception("Unexpected case in pagesAlbumSequenceCorrec");
            }
            else
            {
                delIdx++;
            }

            // pageinvIdx and pageinvResIdx mark pages shifted across a fixed page. curUsedCount
            // counts movable pages in the current run after the move; curUsedResCount counts them
            // as they were before it.
            int pageinvIdx = -1;
            int pageinvResIdx = -1;
            int curUsedCount = 0, curUsedResCount = 0;
            for (int curIdx = 0; curIdx < pagesAlbum.Count; curIdx++)
            {
                // +1 where a page was taken out and −1 where one was put in give the old run size.
                if (pageinvIdx == curIdx)
                {
                    pageinvIdx = -1;
                    curUsedResCount++;
                }
                if (delIdx == curIdx)
                {
                    delIdx = -1;
                    curUsedResCount++;
                }
                if (pageinvResIdx == curIdx)
                {
                    pageinvResIdx = -1;
                    curUsedResCount--;
                }
                if (insIdx == curIdx)
                {
                    insIdx = -1;
                    curUsedResCount--;
                }

                UserControl page = pagesAlbum[curIdx];
                // Each movable page adds to both counts. A fixed or non-UCPageAlbum page ends the
                // run: equal counts reset, a difference above 1 throws, and a difference of 1 is
                // corrected below.
                if ((page is UCPageAlbum) && (!(page as UCPageAlbum).IsPageLocationFixed))
                {
                    curUsedCount++;
                    curUsedResCount++;
                }
                else if (curUsedCount == curUsedResCount)
                {
                    // Sequence was/will be OK
                    curUsedCount = curUsedResCount = 0;
                }
                else if (Math.Abs(curUsedCount - curUsedResCount) != 1)
                {
                    // Error: cannot handle this case
                    throw new Exception("Unexpected case in pagesAlbumSequenceCorrec (2)");
                }
                else
                {
                    // Run grew: its last page moves past the fixed page, and the extra page is
                    // carried into the next run.
                    int iSwp = -1;
                    if (curUsedCount > curUsedResCount)
                    {
                        if (curUsedCount < 1)
                        {
                            // Error: cannot handle this case
                            throw new Exception("Unexpected case in pagesAlbumSequenceCorrec (3a)");
                        }

                        // Swap last (3)
                        iSwp = curIdx - 1;
                        if (iSwp < 0)
                        {
                            // Error: cannot handle this case
                            throw new Exception("Unexpected case in pagesAlbumSequenceCorrec (3b)");
                        }
                        // The loop resumes on the moved page, now just after the fixed page.
                        pagesAlbumMove(iSwp, curIdx + 1);
                        pageinvResIdx = curIdx;
                        curIdx--;
                        curUsedCount = curUsedResCount = 0;
                    }
                    else
                    {
                        // Swap next (4)
                        for (int findIdx = curIdx + 1; findIdx < pagesAlbum.Count; findIdx++)
                        {
                            UserControl findPage = pagesAlbum[findIdx];
                            if ((findPage is UCPageAlbum) && (!(findPage as UCPageAlbum).IsPageLocationFixed))
                            {
                                iSwp = findIdx;
                                break;
                            }
                        }
                        if (iSwp < 0)
                        {
                            // Error: cannot handle this case
                            throw new Exception("Unexpected case in pagesAlbumSequenceCorrec (4)");
                        }
                        // Run shrank: the next movable page is pulled in before the fixed page,
                        // and the markers between are shifted.
                        pagesAlbumMove(iSwp, curIdx);
                        pageinvIdx = iSwp + 1;
                        if (delIdx > curIdx && delIdx <= iSwp)
                            delIdx++;
                        if (insIdx > curIdx && insIdx <= iSwp)
                            insIdx++;
                        // Skips the pulled page and the fixed page.
                        curIdx++;
                        curUsedCount = curUsedResCount = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Removes then re-inserts. Moving forward, the index drops by one, so the page lands just
        /// before the original target. Example: 2 to 5 lands at 4. Equal indices return null.
        /// </summary>
        UserControl pagesAlbumMove(int delIdx, int insIdx)
        {
            if (delIdx == insIdx)
            {
                return null;
            }

            UserControl page = pagesAlbum[delIdx];
            pagesAlbum.RemoveAt(delIdx);
            if (delIdx <= insIdx)
                insIdx--;
            pagesAlbum.Insert(insIdx, page);
            return page;
        }
        #endregion
    }
}
