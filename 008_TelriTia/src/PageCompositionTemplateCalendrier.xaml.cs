/*
 * Drives the monthly-calendar composition page: it builds the calendar page controls from the
 * order context on load, wires their selection and frame events, and keeps the floating tool
 * panels (zoom, image effects, frame effects, position, text style, border, lightness) in step
 * with the one selected frame. Selection flows from each page's SelectionChanged event into
 * cadreSelectionne, after which ShowPopUps rebinds and repositions the panels, and panel events
 * then act back on that frame. Before leaving the page, saving an archive or marking a new image
 * as used, RefreshCommandeTemplateCadres copies every kept frame's on-screen state back into the
 * CommandeContext. Handlers are attached in the Loaded handler and on first use of each panel, and
 * are detached by ClearEvents and the Unloaded handler.
 */
using log4net;
using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.TelriTia.Tools;
using Zenrotix.Tools;
using TelriTia.ProcessController;
using TelriTia.Properties;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Threading;
using PointF = System.Windows.Point;

namespace TelriTia
{
    /// <summary>
    /// Logique d'interaction pour PageCompositionTemplateCalendrier.xaml
    /// </summary>
    public partial class PageCompositionTemplateCalendrier : Page, IMenuHandler, IUCPageAlbum
    {
        #region Champs statiques
        /// <summary>
        /// Last text style used in a text frame. Because these fields are static, every instance of
        /// this page shares them, so a new text frame can reuse the style even after the page is
        /// reloaded. MemoriseCadreText fills them and InitializeNewEmptyCadreText reads them.
        /// </summary>
        private static FontFamily _LastTextFont;
        private static double _LastTextFontSize;
        private static FontStyle _LastTextFontStyle;
        private static FontWeight _LastTextFontWeight;
        private static TextAlignment _LastTextAlignment;
        private static System.Windows.Media.Color _LastTextColor;
        private static System.Windows.Media.Color _LastTextBackgroundColor;
        /// <summary>
        /// Set once a text frame has been selected. MemoriseCadreText stores the panel's style only
        /// while this is true, so the panel's initial values are not memorised before any text
        /// frame has been shown.
        /// </summary>
        bool _CadreTextSelectionne = false;
        #endregion

        #region Champs
        /// <summary>
        /// Calendar page controls shown by the book, also used as the ObjectInstance of the
        /// pagesTemplateCalendrier data provider. Every loop in this class skips entries that are
        /// not UCPageAlbum.
        /// </summary>
        private ObservableCollection<UserControl> pagesTemplate = null;
        /// <summary>
        /// Page that receives frames from the add-frame panel. The page IsSelectedChanged handler
        /// and imageUsedCadreSel keep it current.
        /// </summary>
        private UCPageAlbum pageSelectionnee = null;
        /// <summary>
        /// The single frame the tool panels act on. It is set when a page's selection holds exactly
        /// one frame and cleared when that page's selection empties.
        /// </summary>
        private UCCadrePageAlbum cadreSelectionne = null;

        /// <summary>
        /// References to the XAML tool panels. Each stays null until its handlers are attached on
        /// first use, so null here means that panel is not wired yet.
        /// </summary>
        private UCCadreEffects ucCadreEffects = null;
        private UCImageEffects ucImageEffects = null;
        private UCCadrePosition ucCadrePosition = null;

        private UCPageAlbumEffects ucAddCadres = null;
        private UserControlZoomEtPositionCadre ucPositionZoom = null;
        private UCEffectTextArea ucTextParam = null;
        private UCLisereEffects ucLisereParam = null;

        /// <summary>
        /// When set, the next frame-selection refresh moves the mouse cursor onto this element and
        /// then clears it.
        /// </summary>
        private IInputElement _UCCIEffectsElementSelectionne = null;

        /// <summary>
        /// Menu callbacks exposed through IMenuHandler. They are created in the Loaded handler and
        /// emptied on Unloaded.
        /// </summary>
        private MenuHandler _menuHandler = null;
        /// <summary>
        /// Slideshow timer, created on the first slideshow menu click and toggled on later clicks.
        /// </summary>
        private DispatcherTimer _timerDiaporama = null;

        /// <summary>
        /// User's wish to keep the image selection panel hidden. UpdateSelectPanelVisibility
        /// applies it to the panel.
        /// </summary>
        private Boolean _panneauSelectionMasqueParConso = false;

        /// <summary>
        /// Indique qu'une sélection de cadre est en cours d'initialisation (les changements de zoom sont alors ignorés)
        /// </summary>
        private Boolean CadreSelectionChanged_Init = false;

        /// <summary>
        /// Timer that ticks every second after load until the image panel is ready, then selects
        /// the first drive and stops.
        /// </summary>
        private DispatcherTimer _TimerSurveillanceCopie = null;
        /// <summary>
        /// While true, cadreSelectionne_Focus does nothing, so a held move or rotate button keeps
        /// its focus. The Start and Move handlers set it; EndRotateCadre and MoveDone clear it.
        /// </summary>
        private Boolean m_cadreSelectionne_noFocus = false;
        #endregion

        #region Propriétés
        /// <summary>
        /// Typed view of DataContext. It is null when DataContext is unset or holds another type.
        /// </summary>
        public CommandeContext CommandeData
        {
            get
            {
                if (this.DataContext is CommandeContext)
                    return (this.DataContext as CommandeContext);
                else
                    return null;
            }
            set
            {
                this.DataContext = value;
            }
        }

        /// <summary>
        /// True only when the panel is Visible; Hidden and Collapsed both count as not visible.
        /// </summary>
        public Boolean IsPanneauSelectionVisible
        {
            get { return this.ucPanneauSelectionImages.Visibility == Visibility.Visible; }
        }
        #endregion

        #region Tailles des contrôles
        private Size _UCZoomMinSize = new Size();
        private Size _UCZoomDefaultSize = new Size();
        private Size _UCZoomMargin = new Size(5, 5);
        private Size _UCEffectsMargin = new Size(5, 5);
        private Size _UCCIEffectsMinSize = new Size();
        private Size _UCCIEffectsDefaultSize = new Size();
        private Size _UCCIEffectsMargin = new Size(5, 5);
        #endregion

        /// <summary>
        /// Invoque automatiquement la méthode InitializeComponent.
        /// </summary>
        public PageCompositionTemplateCalendrier()
        {
            this.InitializeComponent();
            // Default sizes for the zoom and effects panels. The copy-watch timer is only
            // configured here, with a one-second interval; the Loaded handler starts it.
            this._UCZoomMinSize = new Size(96, 32);
            this._UCZoomDefaultSize = new Size(192, 32);
            this._UCCIEffectsMinSize = new Size(134, 192);
            this._UCCIEffectsDefaultSize = new Size(134, 192);
            this._TimerSurveillanceCopie = new DispatcherTimer();
            this._TimerSurveillanceCopie.Tick += new EventHandler(_TimerSurveillanceCopie_Tick);
            this._TimerSurveillanceCopie.Interval = new TimeSpan(0, 0, 1);
        }

        private void HomeHandler(object sender, RoutedEventArgs e)
        {
            // HandleMessageChangementPage may mark e as handled. Only when it does not does this
            // page stop its timers and detach its panel handlers.
            App.HandleMessageChangementPage(_menuHandler, false, false, e, null);
            if (!e.Handled)
            {
                //evenement non traité dans HandleMessageChangementPage
                ClearEvents();
            }
        }

        private void DiaporamaHandler(object sender, RoutedEventArgs e)
        {
            // The first click creates and starts the timer. Later clicks toggle IsEnabled and the
            // header flag together, so both stay in the same on/off state.
            if(_timerDiaporama == null)
            {
                _timerDiaporama = new DispatcherTimer();
                //Inspiré de RotatingPhotos.xaml.cs, avec les bornes:
                double intervalMs = TelriTia.Properties.Settings.Default.DIAPORAMA_DELAY_MS;
                // The delay is clamped to the range 750 ms to 30 s. A setting of 500 gives 750,
                // 60000 gives 30000, and 2000 stays 2000.
                intervalMs = Math.Min(30E3, Math.Max(intervalMs, 750));
                _timerDiaporama.Interval = TimeSpan.FromMilliseconds(intervalMs);
                _timerDiaporama.Tick += new EventHandler(timer_Tick);
                _timerDiaporama.Start();

                Header.DiaporamaMenuActivated = true;
            }
            else
            {
                _timerDiaporama.IsEnabled = !_timerDiaporama.IsEnabled;

                Header.DiaporamaMenuActivated = !Header.DiaporamaMenuActivated;
            }
            e.Handled = true;
        }

        /// <summary>
        /// Enregistre la commande au format spécifié par l'utilisateur
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ArchivesHandler(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.SaveFileDialog dlg = BackupHelper.CreateSaveFileDialog();

            // Only an OK result saves. Cancelling still marks the menu event as handled.
            System.Windows.Forms.DialogResult dr = dlg.ShowDialog();
            if (dr == System.Windows.Forms.DialogResult.OK)
            {
                // Copies the on-screen frames into CommandeData first; otherwise the archive would
                // hold the frame state from the last refresh.
                PrepareForRecord();
                if (BackupHelper.Save(this.CommandeData, dlg) == false)
                {
                    System.Windows.MessageBox.Show(App.TRANSLATOR.GetTranslation("App.Message.InfoErreurEnregistrementSauvegarde"),
                        App.TRANSLATOR.GetTranslation("App.Message.TitreErreurEnregistrementSauvegarde"), MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    System.Windows.MessageBox.Show(App.TRANSLATOR.GetTranslation("App.Message.InfoEnregistrementCommandeEffectuee"),
                        App.TRANSLATOR.GetTranslation("App.Message.TitreEnregistrementCommandeEffectuee"), MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
            e.Handled = true;
        }

        private void WindowClosing(object sender, CancelEventArgs e)
        {
            // Lets the shared page-change logic decide, through the CancelEventArgs, whether the
            // window may close.
            App.HandleMessageChangementPage(_menuHandler, false, true, null, e);
        }

        /// <summary>
        /// Called before saving and before an image is marked as newly used, so that CommandeData
        /// reflects the book at that moment.
        /// </summary>
        private void PrepareForRecord()
        {
            RefreshCommandeTemplateCadres();
        }

        /// <summary>
        /// Rebuilds CommandeData.ImagesSelectionnees and CadresTemplate from the page controls,
        /// writing each kept frame's position, size, rotation, border and content back into its
        /// CadreAlbumData. With no pages it returns at once and leaves the previous data untouched.
        /// </summary>
        private void RefreshCommandeTemplateCadres()
        {
            if(pagesTemplate == null || pagesTemplate.Count <= 0)
            {
                return;
            }

            List<ImageFile> imagesSelectionnes = new List<ImageFile>();
            SortedList<int, List<CadreAlbumData>> cadresTemplate = new SortedList<int, List<CadreAlbumData>>();
            // Keys are 1-based positions in pagesTemplate. The counter grows for every control,
            // album page or not, so pages [album, other, album] are stored under keys 1 and 3.
            int nbPages = 1;
            foreach (UserControl ucPage in pagesTemplate)
            {
                if (ucPage is UCPageAlbum)
                {
                    UCPageAlbum ucPageAlbum = ucPage as UCPageAlbum;

                    List<CadreAlbumData> cadreList = new List<CadreAlbumData>();
                    if (ucPageAlbum.Cadres != null && ucPageAlbum.Cadres.Count > 0)
                    {
                        foreach (UCCadrePageAlbum cadrePageAlbum in ucPageAlbum.Cadres)
                        {
                            CadreAlbumData cadreData = cadrePageAlbum.CadreData;
                            // Empty frames are dropped unless they are background frames, which
                            // are kept even when empty.
                            if (!cadrePageAlbum.IsEmpty || cadreData.CadreArrierePlan)
                            {
                                cadreData.X = cadrePageAlbum.PosXCadre;
                                cadreData.Y = cadrePageAlbum.PosYCadre;
                                cadreData.Largeur = cadrePageAlbum.LargeurCadre;
                                cadreData.Hauteur = cadrePageAlbum.HauteurCadre;
                                cadreData.AngleRotation = cadrePageAlbum.AngleRotationCadre;

                                cadreData.LisereVisibility = cadrePageAlbum.LisereVisibility;
                                cadreData.Couleur_Lisere = cadrePageAlbum.CouleurLisere;
                                cadreData.LargeurLisere = cadrePageAlbum.EpaisseurLisere;
                                // The border colour is stored twice: once as the colour value and
                                // once as its hex string form.
                                cadreData.CouleurLisere = AlbumHelper.ColorToHexString(cadrePageAlbum.CouleurLisere);

                                if (cadrePageAlbum.ContentType == UCCadrePageAlbum.CadreType.Image)
                                {
                                    cadreData.ContentType = CadreAlbumData.CadreType.Image;
                                    // With no image source, the location and effects become null
                                    // and the index becomes -1.
                                    cadreData.ImageFileLocation = cadrePageAlbum.ImageSource != null ? cadrePageAlbum.ImageSource.Path : null;
                                    cadreData.ImageFileEffects = cadrePageAlbum.ImageSource != null ? cadrePageAlbum.ImageSource.ImageMorphee.ListeEffetsString : null;
                                    cadreData.ViewBox = cadrePageAlbum.ViewBox;
                                    cadreData.AngleRotationImage = cadrePageAlbum.AngleRotationImage;
                                    if (cadrePageAlbum.ImageSource != null)
                                    {
                                        imagesSelectionnes.Add(cadrePageAlbum.ImageSource);
                                        // IndexOf returns the first match. If one ImageFile fills
                                        // two frames, both get the index of its first occurrence,
                                        // even though the list holds that file twice.
                                        cadreData.ImageFileIndex = imagesSelectionnes.IndexOf(cadrePageAlbum.ImageSource);
                                    }
                                    else
                                    {
                                        cadreData.ImageFileIndex = -1;
                                    }
                                }

                                if (cadrePageAlbum.ContentType == UCCadrePageAlbum.CadreType.Text)
                                {
                                    cadreData.ContentType = CadreAlbumData.CadreType.Text;
                                    // Text frames store their text style plus a rendered bitmap,
                                    // whose path goes into ImageFileLocation.
                                    cadreData.ZoneTexte = true;
                                    cadreData.TextText = cadrePageAlbum.TextCurrentText;
                                    cadreData.TextFont = cadrePageAlbum.TextFont;
                                    cadreData.TextSize = cadrePageAlbum.TextSize;
                                    cadreData.TextStyle = cadrePageAlbum.TextStyle;
                                    cadreData.TextWeight = cadrePageAlbum.TextWeight;
                                    cadreData.TextHorizontalAlignment = cadrePageAlbum.TextHorizontalAlignment;
                                    cadreData.TextForeground = cadrePageAlbum.TextForeground;
                                    cadreData.TextBackground = cadrePageAlbum.TextBackground;

                                    // The temp folder sits beside the executable, whose path is
                                    // taken from the first command-line argument.
                                    string tempDir = Path.Combine(System.IO.Path.GetDirectoryName(Environment.GetCommandLineArgs()[0]), "temp");
                                    string tempFile = PBclientUtil.CreateTempFile(tempDir);
                                    // The frame is rendered unrotated. Its angle is set to 0 for
                                    // the bitmap and restored right after, since
                                    // cadreData.AngleRotation already holds the angle.
                                    double backupAngle = cadrePageAlbum.AngleRotationCadre;
                                    cadrePageAlbum.AngleRotationCadre = 0;
                                    AlbumHelper.CreateBitmapCadreTexte(cadrePageAlbum.CadreData, canvasGenerationImageTexte, tempFile, 1200);
                                    cadrePageAlbum.AngleRotationCadre = backupAngle;

                                    cadreData.ImageFileLocation = tempFile;
                                }

                                // Pushes the frame's pixel view box, zoom, image rotation and
                                // scale back onto the shared ImageFile.
                                if (cadrePageAlbum.ImageSource != null)
                                {
                                    cadrePageAlbum.ImageSource.ViewBox = cadrePageAlbum.ViewBoxPixel;
                                    cadrePageAlbum.ImageSource.Zoom = cadrePageAlbum.ActualZoom;
                                    cadrePageAlbum.ImageSource.AngleRotation = cadrePageAlbum.AngleRotationImage;
                                    cadrePageAlbum.ImageSource.Scale = cadrePageAlbum.ScaleImage;
                                }

                                cadreList.Add(cadreData);
                            }
                        }
                    }

                    cadresTemplate.Add(nbPages, cadreList);
                }

                nbPages++;
            }

            // Previously selected images that no kept frame uses are disposed before the list is
            // replaced; images still in use are kept.
            if(this.CommandeData.ImagesSelectionnees != null)
            {
                foreach(ImageFile file in this.CommandeData.ImagesSelectionnees)
                {
                    if (!imagesSelectionnes.Contains(file))
                    {
                        file.Dispose();
                    }
                }
            }

            this.CommandeData.ImagesSelectionnees = imagesSelectionnes;
            this.CommandeData.CadresTemplate = cadresTemplate;
        }

        /// <summary>
        /// Detaches this page from its tool panels and timers before the page is left. It undoes
        /// the wiring done in InitializeUserControlsEffectsPositionning and ShowPopUpPage. The
        /// light slider is hidden first so that its LightChanged handler is detached too.
        /// </summary>
        private void ClearEvents()
        {
            if(_timerDiaporama != null)
            {
                _timerDiaporama.IsEnabled = false;
                _timerDiaporama.Stop();
            }

            effetLightControlHide();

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

            if (ucAddCadres != null)
            {
                ucAddCadres.AddCadreImage -= ucAddCadres_AddCadreImage;
                ucAddCadres.AddCadreTexte -= ucAddCadres_AddCadreTexte;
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
                // The zoom handler is attached to ucZoom in the same step that sets
                // ucPositionZoom, so a non-null ucPositionZoom means the handler is attached.
                ucZoom.ZoomChanged -= ZoomChanged;
            }
            if (_TimerSurveillanceCopie != null && _TimerSurveillanceCopie.IsEnabled)
            {
                _TimerSurveillanceCopie.Stop();
            }
            ucPanneauSelectionImages.ucDirList.Enabled = false;
        }

        /// <summary>
        /// Initialise la collection des pages du calendrier
        /// </summary>
        public void Init()
        {
            // Gives the book an empty page collection. The Loaded handler later replaces both this
            // field and the provider instance with the real pages.
            pagesTemplate = new ObservableCollection<UserControl>();

            ObjectDataProvider collectionPage = FindResource("pagesTemplateCalendrier") as ObjectDataProvider;
            collectionPage.ObjectInstance = pagesTemplate;
        }

        /// <summary>
        /// Responsable de la traduction
        /// </summary>
        public void Translate()
        {
            // The three texts are replaced only when a title translation exists, so a missing
            // translation keeps the XAML texts.
            if (App.TRANSLATOR.GetTranslation("PageCompositionTemplateCalendrier.Title") != null)
            {
                this.Title = App.TRANSLATOR.GetTranslation("PageCompositionTemplateCalendrier.Title");
                this.btnPrecedent.Content = App.TRANSLATOR.GetTranslation("PageCompositionTemplateCalendrier.Precedent");
                this.btnSuivant.Content = App.TRANSLATOR.GetTranslation("PageCompositionTemplateCalendrier.Suivant");
            }

            redirectcontrol.Translate();
        }

        public void ShowPopUps()
        {
            // Panels are rebound to the current frame before they are positioned.
            InitializeUserControlsEffectsPositionning();
            UpdatePopUpsPosition();
        }

        public void UpdatePopUpsPosition()
        {
            // Nothing is shown until InitializeUserControlsEffectsPositionning has wired the
            // panels.
            if (ucCadreEffects == null || ucPositionZoom == null || ucTextParam == null)
            {
                return;
            }

            if (cadreSelectionne == null)
            {
                // With no frame selected, only the image effects panel stays visible. Hidden
                // panels still take layout room, so setting MaxWidth and MaxHeight to 0 also
                // removes their space, and PositiveInfinity gives it back.
                this.ucTextParam.Visibility = System.Windows.Visibility.Hidden;
                this.ucTextParam.MaxWidth = 0;
                this.ucTextParam.MaxHeight = 0;
                this.ucPositionZoom.Visibility = System.Windows.Visibility.Hidden;
                this.ucLisereParam.Visibility = System.Windows.Visibility.Hidden;
                this.ucImageEffects.Visibility = System.Windows.Visibility.Visible;
                this.ucImageEffects.MaxWidth = Double.PositiveInfinity;
                this.ucImageEffects.MaxHeight = Double.PositiveInfinity;
                this.ucCadrePosition.Visibility = System.Windows.Visibility.Hidden;
                return;
            }

            // Fixed frames cannot be moved, so the position arrows are hidden for them.
            this.ucCadrePosition.Visibility = cadreSelectionne.IsCadreFixed ? System.Windows.Visibility.Hidden : System.Windows.Visibility.Visible;

            Boolean showTextParam = (cadreSelectionne.ContentType == UCCadrePageAlbum.CadreType.Text) ? true : false;
            if (showTextParam)
            {
                this.ucCadreEffects.TranslatePoint(new Point(0, 0), this.canvasAlbum);

                this.myBook.TranslatePoint(new Point(this.myBook.ActualWidth / 2, this.myBook.ActualHeight), this.canvasAlbum);

                this.ucTextParam.Visibility = System.Windows.Visibility.Visible;
                this.ucTextParam.MaxWidth = Double.PositiveInfinity;
                this.ucTextParam.MaxHeight = Double.PositiveInfinity;

                this.ucPositionZoom.Visibility = System.Windows.Visibility.Hidden;
                this.ucImageEffects.Visibility = System.Windows.Visibility.Hidden;
                this.ucImageEffects.MaxWidth = 0;
                this.ucImageEffects.MaxHeight = 0;
            }
            else
            {
                Rect cadreEffectsBoundingRect = WpfUtil.GetBoundingRect(this.cadreSelectionne.rectCadre, this.canvasAlbum, new Size(this.cadreSelectionne.LargeurCadre, this.cadreSelectionne.HauteurCadre));
                // Centres the zoom control under the frame's bounding box, 5 units below it. A box
                // at X 100 with width 200 and a zoom control 192 wide gives a left of 104.
                Canvas.SetLeft(ucZoom, cadreEffectsBoundingRect.X + (cadreEffectsBoundingRect.Width - ucZoom.ActualWidth) / 2);
                Canvas.SetTop(ucZoom, cadreEffectsBoundingRect.Bottom + 5);

                this.ucPositionZoom.Visibility = System.Windows.Visibility.Visible;
                this.ucImageEffects.Visibility = System.Windows.Visibility.Visible;
                this.ucImageEffects.MaxWidth = Double.PositiveInfinity;
                this.ucImageEffects.MaxHeight = Double.PositiveInfinity;

                this.ucTextParam.Visibility = System.Windows.Visibility.Hidden;
                this.ucTextParam.MaxWidth = 0;
                this.ucTextParam.MaxHeight = 0;
            }

            UCPageAlbum page = GetPageAlbum(cadreSelectionne);
            Int32 cadreIndex = page.Cadres.IndexOf(cadreSelectionne);

            // A frame counts as modelled when it has data, spans the template's whole paper width
            // and height, and has CadreNonModifiable set.
            Boolean cadreModeled = cadreSelectionne.CadreData != null && cadreSelectionne.CadreData.Hauteur == this.CommandeData.Template.HauteurPapier && cadreSelectionne.CadreData.Largeur == this.CommandeData.Template.LargeurPapier && cadreSelectionne.CadreData.CadreNonModifiable;

            Boolean isDecoImage = cadreSelectionne.ContentType == UCCadrePageAlbum.CadreType.Image && cadreSelectionne.ImageSource != null && cadreSelectionne.ImageSource.IsImageDeco;

            Boolean estArrierePlan = cadreSelectionne.CadreData != null && cadreSelectionne.CadreData.CadreArrierePlan;

            // A modelled frame with no image has nothing to zoom, so the zoom control is hidden.
            if (cadreModeled && cadreSelectionne.ImageSource == null)
            {
                this.ucPositionZoom.Visibility = System.Windows.Visibility.Hidden;
            }

            // The border panel is offered for text frames, and for image frames that are not
            // decoration images, modelled frames or background frames.
            if (cadreSelectionne.ContentType == UCCadrePageAlbum.CadreType.Text || (cadreSelectionne.ContentType == UCCadrePageAlbum.CadreType.Image && !isDecoImage && !cadreModeled && !estArrierePlan))
            {
                this.ucLisereParam.TypeCadre = (cadreSelectionne.ContentType == UCCadrePageAlbum.CadreType.Text) ? ApplyLisereEventArgs.FrameType.Text : ApplyLisereEventArgs.FrameType.Image;
                this.ucLisereParam.ResetCheckBoxes(); //Nécessaire avant l'UpdateLayout, sinon peut afficher un mauvais état des checkbox quand l'utilisateur change de ContentType (Image <-> Text)
                this.ucLisereParam.UpdateLayout();

                // The border panel goes under the zoom control when that is shown, otherwise
                // directly under the frame, centred the same way as the zoom control.
                if (this.ucPositionZoom.Visibility == System.Windows.Visibility.Visible)
                {
                    Rect cadreEffectsBoundingRect = WpfUtil.GetBoundingRect(this.ucZoom, this.canvasAlbum, new Size(this.ucZoom.ActualWidth, this.ucZoom.ActualHeight));
                    Canvas.SetLeft(this.ucLisereParam, cadreEffectsBoundingRect.X + (cadreEffectsBoundingRect.Width - this.ucLisereParam.ActualWidth) / 2);
                    Canvas.SetTop(this.ucLisereParam, cadreEffectsBoundingRect.Bottom + 5);
                }
                else
                {
                    Rect cadreEffectsBoundingRect = WpfUtil.GetBoundingRect(this.cadreSelectionne.rectCadre, this.canvasAlbum, new Size(this.cadreSelectionne.LargeurCadre, this.cadreSelectionne.HauteurCadre));
                    Canvas.SetLeft(this.ucLisereParam, cadreEffectsBoundingRect.X + (cadreEffectsBoundingRect.Width - this.ucLisereParam.ActualWidth) / 2);
                    Canvas.SetTop(this.ucLisereParam, cadreEffectsBoundingRect.Bottom + 5);
                }

                this.ucLisereParam.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                // ucLisereCadre is the same control that ucLisereParam refers to.
                this.ucLisereCadre.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        public void ShowPopUpPage()
        {
            // The add-frame panel is wired only once; later calls just refresh its layout.
            if (this.ucAddCadres == null)
            {
                ucAddCadres = this.ucAddCadreText;
                ucAddCadres.AddCadreImage += ucAddCadres_AddCadreImage;
                ucAddCadres.AddCadreTexte += ucAddCadres_AddCadreTexte;
                WpfUtil.Translate(this.ucAddCadres, App.TRANSLATOR);
                this.ucAddCadres.UpdateLayout();

                this.ucAddCadres.Visibility = System.Windows.Visibility.Visible;
            }

            UpdatePopUpPagePosition();
        }

        public void UpdatePopUpPagePosition()
        {
            if (this.ucAddCadres == null)
            {
                return;
            }

            // Forces a layout pass so the panel reflects the current sizes.
            grdGlobal.UpdateLayout();

            this.ucAddCadres.Visibility = System.Windows.Visibility.Visible;
        }

        public void HidePopUps()
        {
            // Hides the light, zoom and text panels. The image effects panel is kept visible and
            // given back its full size.
            effetLightControlHide();
            if (this.ucPositionZoom != null)
                this.ucPositionZoom.Visibility = System.Windows.Visibility.Hidden;
            this.ucImageEffects.Visibility = System.Windows.Visibility.Visible;
            this.ucImageEffects.MaxWidth = Double.PositiveInfinity;
            this.ucImageEffects.MaxHeight = Double.PositiveInfinity;
            if (this.ucTextParam != null)
            {
                this.ucTextParam.Visibility = System.Windows.Visibility.Hidden;
                this.ucTextParam.MaxWidth = 0;
                this.ucTextParam.MaxHeight = 0;
            }
        }

        /// <summary>
        /// Crée une liaison bidirectionnelle sur une propriété du cadre sélectionné
        /// </summary>
        private Binding GetBindingCadre(String propertyName)
        {
            // The source is the frame selected at call time, so the binding stays tied to that
            // frame after the selection changes. ClearAllBindings is what detaches it.
            return new Binding(propertyName) { Source = cadreSelectionne, Mode = BindingMode.TwoWay };
        }

        /// <summary>
        /// Memorize new values as last values if Cadre is a Text Type
        /// </summary>
        private void MemoriseCadreText()
        {
            // A panel with no font, or a font with no source, is not memorised, so the previously
            // memorised style stays.
            if (this.ucTextParam.TextFont == null || this.ucTextParam.TextFont.Source == null)
            {
                return;
            }

            if (_CadreTextSelectionne)
            {
                _LastTextFont = this.ucTextParam.TextFont;
                _LastTextFontSize = this.ucTextParam.TextFontSize;
                _LastTextFontStyle = this.ucTextParam.TextFontStyle;
                _LastTextFontWeight = this.ucTextParam.TextFontWeight;
                _LastTextAlignment = this.ucTextParam.TextAlignment;
                _LastTextColor = this.ucTextParam.TextColor;
                _LastTextBackgroundColor = this.ucTextParam.TextBackgroundColor;
            }
        }

        private void InitializeNewEmptyCadreText(UCCadrePageAlbum newCadre)
        {
            // Without a memorised font, the new frame keeps the defaults that AddEmptyCadreText
            // gave it.
            if (_LastTextFont != null && _LastTextFont.Source != null)
            {
                //Use last memorized values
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
        /// Initialise l'instance de l'ucPopUp pour les effets et son contenu avec les données du cadre sélectionné
        /// </summary>
        private void InitializeUserControlsEffectsPositionning()
        {
            // Each panel is wired to its XAML control and translated on the first call only. The
            // per-frame steps after each block run on every call.
            if (this.ucPositionZoom == null)
            {
                ucPositionZoom = this.ucZoom;
                PbUtil.Translate(this.ucPositionZoom, App.TRANSLATOR);

                ucZoom.ZoomChanged += ZoomChanged;
            }
            if (cadreSelectionne != null)
            {
                // The slider limits follow the frame's zoom range through bindings. Its value is
                // only copied once; ZoomChanged pushes later slider moves to the frame.
                Binding zoomMaxSource = new Binding("MaximumZoom");
                zoomMaxSource.Source = cadreSelectionne;
                Binding zoomMinSource = new Binding("MinimumZoom");
                zoomMinSource.Source = cadreSelectionne;
                ucPositionZoom.sldZoom.SetBinding(Slider.MinimumProperty, zoomMinSource);
                ucPositionZoom.sldZoom.SetBinding(Slider.MaximumProperty, zoomMaxSource);
                ucPositionZoom.sldZoom.Value = cadreSelectionne.ActualZoom;
            }

            if (ucTextParam == null)
            {
                this.ucTextParam = this.ucTextArea;
                WpfUtil.Translate(this.ucTextParam, App.TRANSLATOR);
            }
            // Stores the style of the text frame selected until now, before the panel is detached
            // from it and loaded with the new frame.
            MemoriseCadreText();
            // Removes the two-way bindings to the previous frame; otherwise the values set below
            // would be written through them into that frame.
            BindingOperations.ClearAllBindings(this.ucTextParam);

            // Panel values are copied from the frame, then two-way bindings make later panel edits
            // flow back to the frame's properties.
            if (cadreSelectionne != null && cadreSelectionne.ContentType == UCCadrePageAlbum.CadreType.Text)
            {
                _CadreTextSelectionne = true;
                this.ucTextParam.TextFont = cadreSelectionne.TextFont;
                this.ucTextParam.TextFontSize = cadreSelectionne.TextSize;
                this.ucTextParam.TextFontStyle = cadreSelectionne.TextStyle;
                this.ucTextParam.TextFontWeight = cadreSelectionne.TextWeight;
                this.ucTextParam.TextAlignment = cadreSelectionne.TextHorizontalAlignment;
                this.ucTextParam.TextColor = cadreSelectionne.TextForeground;
                this.ucTextParam.TextBackgroundColor = cadreSelectionne.TextBackground;

                this.ucTextParam.SetBinding(UCEffectTextArea.TextFontProperty, GetBindingCadre("TextFont"));
                this.ucTextParam.SetBinding(UCEffectTextArea.TextFontSizeProperty, GetBindingCadre("TextSize"));
                this.ucTextParam.SetBinding(UCEffectTextArea.TextFontStyleProperty, GetBindingCadre("TextStyle"));
                this.ucTextParam.SetBinding(UCEffectTextArea.TextFontWeightProperty, GetBindingCadre("TextWeight"));
                this.ucTextParam.SetBinding(UCEffectTextArea.TextAlignmentProperty, GetBindingCadre("TextHorizontalAlignment"));
                this.ucTextParam.SetBinding(UCEffectTextArea.TextColorProperty, GetBindingCadre("TextForeground"));
                this.ucTextParam.SetBinding(UCEffectTextArea.TextBackgroundColorProperty, GetBindingCadre("TextBackground"));
            }

            if (ucCadreEffects == null)
            {
                ucCadreEffects = this.ucToolsCadre;
                WpfUtil.Translate(this.ucCadreEffects, App.TRANSLATOR);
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
                ucImageEffects = this.ucToolsImage;
                WpfUtil.Translate(this.ucImageEffects, App.TRANSLATOR);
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
                ucCadrePosition = this.ucToolsPosition;
                WpfUtil.Translate(this.ucCadrePosition, App.TRANSLATOR);
                ucCadrePosition.MoveUp += ucCIEffects_MoveUp;
                ucCadrePosition.MoveDown += ucCIEffects_MoveDown;
                ucCadrePosition.MoveLeft += ucCIEffects_MoveLeft;
                ucCadrePosition.MoveRight += ucCIEffects_MoveRight;
                ucCadrePosition.MoveDone += ucCIEffects_MoveDone;
            }
            if (ucLisereParam == null)
            {
                ucLisereParam = this.ucLisereCadre;
                WpfUtil.Translate(this.ucLisereParam, App.TRANSLATOR);
                ucLisereParam.ApplyLisereEvent += ucLisereParam_ApplyLisereEvent;
            }
            // The border panel is detached the same way as the text panel, then its checkboxes are
            // reset.
            BindingOperations.ClearAllBindings(this.ucLisereParam);

            ucLisereParam.ResetCheckBoxes(); //Ne pas laisser les valeurs du cadre précédemment sélectionné

            if (cadreSelectionne != null)
            {
                ucLisereParam.EpaisseurLisere = cadreSelectionne.EpaisseurLisere;
                ucLisereParam.CouleurLisere = cadreSelectionne.CouleurLisere;

                ucLisereParam.TypeCadre = (cadreSelectionne.ContentType == UCCadrePageAlbum.CadreType.Text) ? ApplyLisereEventArgs.FrameType.Text : ApplyLisereEventArgs.FrameType.Image;

                this.ucLisereParam.SetBinding(UCLisereEffects.EpaisseurLisereProperty, GetBindingCadre("EpaisseurLisere"));
                this.ucLisereParam.SetBinding(UCLisereEffects.CouleurLisereProperty, GetBindingCadre("CouleurLisere"));
            }

            // Image effects are enabled only for a frame with an image, whose ImageMorphee is
            // passed to the panel.
            if (this.cadreSelectionne != null && this.cadreSelectionne.ImageSource != null)
            {
                this.ucImageEffects.SetEffectsPossible(true, this.cadreSelectionne.ImageSource.ImageMorphee);
            }
            else
            {
                this.ucImageEffects.SetEffectsPossible(false, null);
            }

            // Background frames cannot be brought forward, while a frame without data can. Undo
            // needs a non-empty frame history. Rotation and deletion need a frame that is not
            // fixed.
            this.ucCadreEffects.ForegroundPossible = this.cadreSelectionne != null && (this.cadreSelectionne.CadreData == null || !this.cadreSelectionne.CadreData.CadreArrierePlan);
            this.ucCadreEffects.AnnulerEffetCadrePossible = this.cadreSelectionne != null && !this.cadreSelectionne.HistoriqueEstVide;
            this.ucCadreEffects.RotationCadrePossible = this.cadreSelectionne != null && !this.cadreSelectionne.IsCadreFixed;
            this.ucCadreEffects.SuppressionCadrePossible = this.cadreSelectionne != null && !this.cadreSelectionne.IsCadreFixed;
        }

        /// <summary>
        /// Règle la visibilité du panneau selon ce qui est souhaité par l'utilisateur
        /// </summary>
        private void UpdateSelectPanelVisibility()
        {
            // Changes the panel only when its state differs from the user's choice, so repeated
            // calls do not re-run layout.
            if (this._panneauSelectionMasqueParConso)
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

        /// <summary>
        /// Règle la visibilité du panneau, met à jour ce qu'il faut pour faire cohabiter son état avec l'interface entourante
        /// </summary>
        /// <param name="visibility"></param>
        private void SetSelectPanelVisibility(Visibility visibility)
        {
            //Show Panel
            if (visibility == Visibility.Visible)
            {
                // The arrow button is mirrored with ScaleX -1 while the panel is hidden and
                // restored to 1 when it is shown. Its column widens from 10 to 32 when the panel
                // is gone.
                ucPanneauSelectionImages.Visibility = System.Windows.Visibility.Visible;
                colDefPanneauSelection.Width = GridLength.Auto;
                colDefPanneauSelection.MaxWidth = Double.PositiveInfinity;
                scaleBtnVisuPanneauSelectionFondsEtImages.ScaleX = 1;
                btnVisuPanneauSelectionFondsEtImage.Margin = new Thickness(-20, 0, 0, 0);
                colDefBtnPanneauSelection.Width = new GridLength(10);
            }
            //Hide Panel
            if (visibility == Visibility.Hidden)
            {
                ucPanneauSelectionImages.Visibility = System.Windows.Visibility.Hidden;
                colDefPanneauSelection.Width = new GridLength(0);
                colDefPanneauSelection.MaxWidth = 0;
                scaleBtnVisuPanneauSelectionFondsEtImages.ScaleX = -1;
                btnVisuPanneauSelectionFondsEtImage.Margin = new Thickness(0);
                colDefBtnPanneauSelection.Width = new GridLength(32);
            }

            // Popups are placed relative to the book, which moves when the column changes, so
            // their positions are recomputed. Visibility values other than Visible and Hidden
            // change nothing but still trigger this step.
            Page_SizeChanged(null, null);
        }
        #region IMenuHandler Members

        /// <summary>
        /// Indique si la page a un gestionnaire de menu spécifique
        /// </summary>
        public bool HasSpecificMenuHandler()
        {
            return _menuHandler != null;
        }

        /// <summary>
        /// Récupère le gestionnaire honorant le menu pour cette page
        /// </summary>
        public MenuHandler GetSpecificMenuHandler()
        {
            return _menuHandler;
        }
        #endregion

        /// <summary>
        /// Scans the pages in order for the one whose Cadres contains the frame. Returns null if no
        /// album page holds it.
        /// </summary>
        private UCPageAlbum GetPageAlbum(UCCadrePageAlbum cadre)
        {
            foreach (UserControl ucPage in pagesTemplate)
            {
                if (ucPage is UCPageAlbum)
                {
                    UCPageAlbum pageCourant = ucPage as UCPageAlbum;
                    if (pageCourant.Cadres.Contains(cadre))
                    {
                        return pageCourant;
                    }
                }
            }
            return null;
        }

        #region Gestionnaire d'événements

        private void pageCompositionTemplateCalendrier_Loaded(object sender, RoutedEventArgs e)
        {
            //Bloquer la saisie de boutons pendant l'initialisation (certains effets peuvent charger pendant longtemps)
            using (new DebounceButtonLock(btnSuivant))
            using (new DebounceButtonLock(btnPrecedent))
            {
                // The user's preference starts from the panel's state in the XAML.
                _panneauSelectionMasqueParConso = !IsPanneauSelectionVisible;

                // In BORNE mode, the logo and header are hidden and the banner row shrinks to 5.
                // In other modes, the redirect control is hidden and the logo is loaded.
                if (ParamHelper.ApplicationTarget.BORNE == App.MODE)
                {
                    //Cache les trucs qui ne sont pas utiles pour la borne
                    imgLogo.Visibility = System.Windows.Visibility.Hidden;
                     Header.Visibility = System.Windows.Visibility.Hidden;
                     rowBandeau.Height = new GridLength(5);
                }
                else
                {
                    redirectcontrol.Visibility = Visibility.Hidden;
                    App.ExeLogoLoad(imgLogo);
                }

                CommandeContext context = this.DataContext as CommandeContext;

                try
                {
                    if (context != null)
                    {
                        AlbumHelper.ChargerImages();

                        // Template frames are generated when none exist or when the context asks
                        // for it. A generation failure is logged and loading goes on with whatever
                        // the context holds.
                        if (context.CadresTemplate == null || context.CadresTemplate.Count == 0 || context.GenerationTemplateNecessaire)
                        {
                            try
                            {
                                context.FillTemplatesCalendrier();

                            }
                            catch (Exception ex)
                            {
                                App.SendExceptionToWebServiceLog(ex);
                                App.LOGGER.Debug("PageCompositionTemplateCalendrier : EXCEPTION LORS DE LA GENERATION (FillTemplate)", ex);
                            }
                        }

                        // Page controls are built from the context and handed to the book through
                        // the data provider.
                        pagesTemplate = AlbumHelper.CreateTemplatesCalendrierPages(context);

                        ObjectDataProvider collectionPage = FindResource("pagesTemplateCalendrier") as ObjectDataProvider;
                        collectionPage.ObjectInstance = pagesTemplate;

                        this.myBook.DisablePageCorners();
                        this.myBook.CurrentPage = BookCurrentPage.LeftPage;
                        this.myBook.ShowPageOnFullSpace();

                        // The first control is taken as the selected page. If the list is empty or
                        // that control is not a UCPageAlbum, the exception reaches the outer
                        // catch, which reports the error and returns to the previous step.
                        pageSelectionnee = (UCPageAlbum)pagesTemplate[0];

                        // Each album page gets its selection, collection and frame handlers;
                        // pageEventUnregister in the Unloaded handler undoes this.
                        foreach (Object oPage in pagesTemplate)
                        {
                            if (oPage is UCPageAlbum)
                                pageEventRegister(oPage as UCPageAlbum);
                        }

                        myBook.CurrentSheetIndexChanged += new RoutedEventHandler(myBook_CurrentSheetIndexChanged);

                        {
                            // Offers as page backgrounds only monthly-calendar templates whose
                            // paper width and height equal the context's template size and whose
                            // TemplateCalendrierIds include the current calendar template.
                            var templatesCalendrierList = new List<Zenrotix.TelriTia.ServiceClient.Service.TemplateZenrotix>();
                            Boolean found;
                            foreach (Zenrotix.TelriTia.ServiceClient.Service.TemplateZenrotix tpl in App.ENVIRONNEMENT.TemplatesZenrotix)
                            {
                                //Le template convient?
                                if (tpl.CalendrierMois)
                                {
                                    if (tpl.LargeurPapier == context.TailleTemplate.Width)
                                    {
                                        if (tpl.HauteurPapier == context.TailleTemplate.Height)
                                        {
                                            found = false;
                                            foreach (Int32 tplCalId in tpl.TemplateCalendrierIds)
                                            {
                                                if (tplCalId == context.TemplateCalendrier.Id)
                                                {
                                                    found = true;
                                                }
                                            }
                                            if (found)
                                            {
                                                templatesCalendrierList.Add(tpl);
                                            }
                                        }
                                    }
                                }
                            }

                            ucPanneauSelectionImages.InitializeFondsTemplateCalendrier(templatesCalendrierList);

                            // Decoration images are loaded and shown only when at least one
                            // exists.
                            if (AlbumHelper.ListeImagesDeco != null && AlbumHelper.ListeImagesDeco.Count > 0)
                            {
                                AlbumHelper.ChargerImagesDeco();
                                ucPanneauSelectionImages.InitializeImagesDeco();
                                ucPanneauSelectionImages.ShowImagesDeco = true;
                            }
                            else
                            {
                                ucPanneauSelectionImages.ShowImagesDeco = false;
                            }
                        }
                    }

                    this.Translate();

                    // The menu handler is created after the pages are built. If loading throws
                    // earlier, it stays null and HasSpecificMenuHandler returns false.
                    _menuHandler = new MenuHandler();
                    _menuHandler.Home = new MenuHandler.MenuItemHandler(HomeHandler);
                    _menuHandler.Diaporama = new MenuHandler.MenuItemHandler(DiaporamaHandler);
                    _menuHandler.Archives = new MenuHandler.MenuItemHandler(ArchivesHandler);
                    _menuHandler.Closing = new MenuHandler.WindowClosingHandler(WindowClosing);

                    Header.ArchivesMenuVisible = System.Windows.Visibility.Visible;
                    Header.ArchivesMenuEnabled = true;

                    Header.DiaporamaMenuVisible = System.Windows.Visibility.Visible;
                    Header.DiaporamaMenuEnabled = true;

                    // Panels are wired and placed, then the copy-watch timer starts.
                    ShowPopUps();
                    ShowPopUpPage();

                    _TimerSurveillanceCopie.Start();
                }
                catch (Exception ex)
                {
                    App.LOGGER.Debug("PageCompositionTemplateCalendrier : EXCEPTION DANS L EVENEMENT LOAD (PageCompositionTemplateCalendrier) ", ex);
                    App.SendExceptionToWebServiceLog(ex);
                    System.Windows.MessageBox.Show(App.TRANSLATOR.GetTranslation("App.Message.InfoErreurInitialisationAucuneDonnee"), App.TRANSLATOR.GetTranslation("App.Message.TitreErreurInitialisationAucuneDonnee"), MessageBoxButton.OK, MessageBoxImage.Error);
                    // Any failure during loading shows an error and then leaves the page as if
                    // Previous had been clicked.
                    btnPrecedent_Click(null, null);
                }
            }
        }

        /// <summary>
        /// Keeps CadreChanged subscriptions in step with each page's frames: added frames are
        /// subscribed and removed ones unsubscribed. Move, which reorders frames, keeps the same
        /// frames and needs nothing.
        /// </summary>
        private void ucPage_CadresCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (Object newObject in e.NewItems)
                {
                    UCCadrePageAlbum cadre = newObject as UCCadrePageAlbum;
                    if (cadre != null)
                        cadre.CadreChanged += cadre_CadreChanged;
                }
            }
            if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                foreach (Object oldObject in e.OldItems)
                {
                    UCCadrePageAlbum cadre = oldObject as UCCadrePageAlbum;
                    if (cadre != null)
                        cadre.CadreChanged -= cadre_CadreChanged;
                }
            }
        }

        /// <summary>
        /// Tracks the selected page. A newly selected page becomes pageSelectionnee; a page losing
        /// selection clears it only if it was the tracked page. In both cases the add-frame panel
        /// is refreshed.
        /// </summary>
        private void PageCompositionTemplateCalendrier_IsSelectedChanged(object sender, RoutedEventArgs e)
        {
            if (sender is UCPageAlbum)
            {
                UCPageAlbum uc = sender as UCPageAlbum;
                Boolean showPopup = false;
                if (uc.IsSelected)
                {
                    pageSelectionnee = uc;
                    showPopup = true;
                }
                else
                {
                    if (pageSelectionnee == uc)
                    {
                        pageSelectionnee = null;
                        showPopup = true;
                    }
                }
                if (showPopup)
                {
                    ShowPopUpPage();
                }
            }
        }
        /// <summary>
        /// Gives keyboard focus back to the selected frame so arrow keys reach it, and hides the
        /// light slider. This is skipped while a move or rotation is in progress.
        /// </summary>
        void cadreSelectionne_Focus()
        {
            if (m_cadreSelectionne_noFocus == true)
            {
                return;
            }
            cadreSelectionne.Focusable = true;
            cadreSelectionne.Focus();
            effetLightControlHide();
        }

        void cadreSelectionne_NoFocusStart()
        {
            m_cadreSelectionne_noFocus = true;
        }

        void cadreSelectionne_NoFocusEnd()
        {
            m_cadreSelectionne_noFocus = false;
        }

        /// <summary>
        /// Resyncs the panels after any frame reports a change. The flag stops the slider update
        /// from calling AdjustZoom back on the frame. Layouts are forced before the cursor is moved
        /// so that the element's position is current.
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
                ucPositionZoom.sldZoom.Value = cadreSelectionne.ActualZoom;

                ShowPopUps();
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


        private void myBook_CurrentSheetIndexChanged(object sender, RoutedEventArgs e)
        {
            // Leaving a sheet drops the frame and page selections, so no panel keeps acting on a
            // frame that is no longer shown.
            viewBoxAlbum.RenderTransform = null;
            if (cadreSelectionne != null && cadreSelectionne.IsSelected)
                cadreSelectionne.IsSelected = false;

            //NE JAMAIS SELECTIONNER LA PAGE  ICI...
            if (pageSelectionnee != null)
                pageSelectionnee.IsSelected = false;
        }

        private void ucPage_SelectionChanged(object sender, RoutedEventArgs e)
        {
            UCPageAlbum page = sender as UCPageAlbum;

            // In BORNE mode, any selection change first hides the virtual keyboard and re-applies
            // the user's panel choice.
            if (App.MODE == ParamHelper.ApplicationTarget.BORNE)
            {
                if (ucClavier.IsVisible)
                {
                    ucClavier.HideClavier();
                    this.colClavier.Width = new GridLength(0);
                }

                UpdateSelectPanelVisibility();
            }

            if (page != null)
            {
                // An empty selection clears cadreSelectionne only if the frame belonged to this
                // page; another page emptying its selection leaves it alone. A selection of more
                // than one frame changes nothing.
                if(page.Selection.Count == 0)
                {
                    if (cadreSelectionne != null && page.Cadres.Contains(cadreSelectionne))
                    {
                        cadreSelectionne = null;

                        ShowPopUps();

                        return;
                    }
                }
                else
                {
                    if (page.Selection.Count == 1)
                    {
                        // The previous frame is deselected before the new one is taken, so only
                        // one frame stays selected across pages.
                        if (cadreSelectionne != null && cadreSelectionne.IsSelected && cadreSelectionne != page.Selection[0])
                        {
                            cadreSelectionne.IsSelected = false;
                        }

                        cadreSelectionne = page.Selection[0];

                        if (App.MODE == ParamHelper.ApplicationTarget.BORNE)
                        {
                            // Selecting a text frame in BORNE mode opens the keyboard on its text
                            // box. It also hides the image panel without changing the user's
                            // choice, which the next selection change re-applies.
                            if (cadreSelectionne.CadreData.ContentType == CadreAlbumData.CadreType.Text) //Afficher clavier BORNE
                            {
                                this.ucClavier.GetClavier(VirtualKeyBoard.CLEF_CLAVIER.ALPHANUMERIQUE, cadreSelectionne.txt);
                                this.colClavier.Width = WpfUtil.GridLengthFromString("*");

                                //Au besoin, on dégage la bibliotheque d'image (pour les bornes)
                                this.SetSelectPanelVisibility(System.Windows.Visibility.Hidden);
                            }
                        }

                        // Same refresh sequence as cadre_CadreChanged: slider updates are ignored,
                        // layouts are forced, the cursor is moved if requested, and focus returns
                        // to the frame.
                        CadreSelectionChanged_Init = true;
                        ShowPopUps();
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
            }
        }
        private void _TimerSurveillanceCopie_Tick(object sender, EventArgs e)
        {
            // Waits until the page is visible and the panel is loaded; the first drive is then
            // selected once and the timer stops.
            if (!this.IsVisible || !ucPanneauSelectionImages.IsLoaded)
            {
                return;
            }

            ucPanneauSelectionImages.ucDirList.SelectFirstDrive();
            _TimerSurveillanceCopie.Stop();
        }
        #endregion

        #region Gestionnaire de contrôles
        /// <summary>
        /// Aller à la page précédente de l'application
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPrecedent_Click(object sender, RoutedEventArgs e)
        {
            // Cleanup runs first, then the frame state is saved to the order, then the process
            // controller is asked for the previous step.
            ClearEvents();
            RefreshCommandeTemplateCadres();
            RaiseEvent(new RoutedEventArgs(AbstractProcessController.PreviousStepEvent));
        }

        /// <summary>
        /// Aller à la page suivante de l'application
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSuivant_Click(object sender, RoutedEventArgs e)
        {
            // Input is disabled first so that nothing can change the book while the next step is
            // prepared.
            this.Header.IsEnabled = false;
            this.grdInterne.IsEnabled = false;

            ClearEvents();
            RefreshCommandeTemplateCadres();
            RaiseEvent(new RoutedEventArgs(AbstractProcessController.NextStepEvent));
        }

        private void BtnPreviousPage_Click(object sender, RoutedEventArgs e)
        {
            // Flips one calendar page back; the next-page button flips one forward the same way.
            myBook.AnimateToPreviousPageCalendar(true, 750);
        }

        private void BtnNextPage_Click(object sender, RoutedEventArgs e)
        {
            myBook.AnimateToNextPageCalendar(true, 750);
        }
        #endregion

        private void Page_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Also called with null arguments after the selection panel's column changes. Frame
            // panels are repositioned only while the frame effects panel is visible.
            this.UpdateLayout();
            if (this.ucCadreEffects != null && this.ucCadreEffects.Visibility == Visibility.Visible)
            {
                this.UpdatePopUpsPosition();
            }

            if (this.ucAddCadres != null)
            {
                this.UpdatePopUpPagePosition();
            }
        }

        private void pageCompositionTemplateCalendrier_KeyUp(object sender, KeyEventArgs e)
        {
        }

        private void ucCIEffects_StartRotateCadre(object sender, RoutedEventArgs e)
        {
            // Drag rotation: StartRotateCadre here and EndRotateCadre in the End handler bracket
            // the gesture, and focus moves are suspended in between.
            if (cadreSelectionne != null && !cadreSelectionne.IsCadreFixed)
            {
                cadreSelectionne_NoFocusStart();
                cadreSelectionne.StartRotateCadre();
            }
        }//endmethod ucCIEffects_StartRotateCadre

        private void ucCIEffects_EndRotateCadre(object sender, RoutedEventArgs e)
        {
            if (cadreSelectionne != null && !cadreSelectionne.IsCadreFixed)
            {
                cadreSelectionne.EndRotateCadre();

                // Undo becomes available once the frame's history holds the rotation.
                ucCadreEffects.AnnulerEffetCadrePossible = !cadreSelectionne.HistoriqueEstVide;
                cadreSelectionne_NoFocusEnd();
            }
        }//endmethod ucCIEffects_EndRotateCadre

        private void ucCIEffects_RotateCadreLeft90(object sender, RoutedEventArgs e)
        {
            if (cadreSelectionne != null && !cadreSelectionne.IsCadreFixed)
            {
                // The quarter turn is bracketed by StartRotateCadre and EndRotateCadre, like a
                // drag, and undo availability is refreshed afterwards.
                cadreSelectionne.StartRotateCadre();

                // C# remainder keeps the sign of the left operand, so an angle of 0 gives -90 and
                // 30 gives -60. Turning right from 300 gives 390 % 360 = 30.
                cadreSelectionne.Rotate_Container((cadreSelectionne.AngleRotationCadre - 90d) % 360);

                cadreSelectionne.EndRotateCadre();
                ucCadreEffects.AnnulerEffetCadrePossible = !cadreSelectionne.HistoriqueEstVide;
            }
        }//endmethod ucCIEffects_RotateLeft90

        private void ucCIEffects_RotateCadreRight90(object sender, RoutedEventArgs e)
        {
            if (cadreSelectionne != null && !cadreSelectionne.IsCadreFixed)
            {
                cadreSelectionne.StartRotateCadre();

                cadreSelectionne.Rotate_Container((cadreSelectionne.AngleRotationCadre + 90d) % 360);

                cadreSelectionne.EndRotateCadre();
                ucCadreEffects.AnnulerEffetCadrePossible = !cadreSelectionne.HistoriqueEstVide;
            }
        }//endmethod ucCIEffects_RotateCadreRight90

        private void ucCIEffects_RotateCadreLeft(object sender, RoutedEventArgs e)
        {
            if (cadreSelectionne != null && !cadreSelectionne.IsCadreFixed)
            {
                // One-degree steps call Rotate_Container directly, without the Start/End bracket.
                cadreSelectionne.Rotate_Container((cadreSelectionne.AngleRotationCadre - 1d) % 360);
            }
        }//endmethod ucCIEffects_RotateCadreLeft

        private void ucCIEffects_RotateCadreRight(object sender, RoutedEventArgs e)
        {
            if (cadreSelectionne != null && !cadreSelectionne.IsCadreFixed)
            {
                cadreSelectionne.Rotate_Container((cadreSelectionne.AngleRotationCadre + 1d) % 360);

                ucCadreEffects.AnnulerEffetCadrePossible = !cadreSelectionne.HistoriqueEstVide;
            }
        }//endmethod ucCIEffects_RotateRight

        private void ucCIEffects_CancelEffetCadre(object sender, RoutedEventArgs e)
        {
            if (cadreSelectionne != null && !cadreSelectionne.IsCadreFixed)
            {
                // Undoes the last frame operation. Undo stays enabled while history remains.
                cadreSelectionne.AnnulerDerniereOperation();
                ucCadreEffects.AnnulerEffetCadrePossible = !cadreSelectionne.HistoriqueEstVide;
            }
        }//endmethod ucCIEffects_CancelEffetCadre

        private void ucCIEffects_DeleteCadre(object sender, RoutedEventArgs e)
        {
            if (cadreSelectionne == null)
            {
                return;
            }

            // Kept in a local variable because the imageUsedUpdate call below clears
            // cadreSelectionne.
            UCCadrePageAlbum cadreToRemove = cadreSelectionne;
            UCPageAlbum page = GetPageAlbum(cadreToRemove);
            // Nothing is removed unless the user confirms.
            MessageBoxResult result = System.Windows.MessageBox.Show(App.TRANSLATOR.GetTranslation("App.Message.InfoConfirmationSuppressionCadre"),
                App.TRANSLATOR.GetTranslation("App.Message.TitreConfirmationSuppressionCadre"), MessageBoxButton.YesNo, MessageBoxImage.Question);

            if(result == MessageBoxResult.No)
            {
                return;
            }

            if(cadreToRemove.CadreData != null)
            {
                CadreAlbumData cad = cadreToRemove.CadreData;
                // The frame's data and image are removed from the order, and the panel is told the
                // image is no longer used here. Passing a null frame also clears the current
                // selection.
                this.CommandeData.RemoveCadreImageTemplate(cad, cadreToRemove.ImageSource);
                this.imageUsedUpdate(null, cadreToRemove.ImageSource, ImageUsedCtx.Replace);
            }

            if (cadreToRemove.IsSelected)
                cadreToRemove.IsSelected = false;
            // page comes from GetPageAlbum and is the page that held the frame.
            page.Cadres.Remove(cadreToRemove);
        }

        private void ucCIEffects_MoveUp(object sender, RoutedEventArgs e)
        {
            if (cadreSelectionne == null)
            {
                return;
            }
            // Each click moves the frame by one unit. Focus moves stay suspended until MoveDone.
            cadreSelectionne_NoFocusStart();
            cadreSelectionne.VectMoveContainer(0, -1);
        }

        private void ucCIEffects_MoveDown(object sender, RoutedEventArgs e)
        {
            if (cadreSelectionne == null)
            {
                return;
            }
            cadreSelectionne_NoFocusStart();
            cadreSelectionne.VectMoveContainer(0, +1);
        }

        private void ucCIEffects_MoveLeft(object sender, RoutedEventArgs e)
        {
            if (cadreSelectionne == null)
            {
                return;
            }
            cadreSelectionne_NoFocusStart();
            cadreSelectionne.VectMoveContainer(-1, 0);
        }

        private void ucCIEffects_MoveRight(object sender, RoutedEventArgs e)
        {
            if (cadreSelectionne == null)
            {
                return;
            }
            cadreSelectionne_NoFocusStart();
            cadreSelectionne.VectMoveContainer(+1, 0);
        }

        private void ucCIEffects_MoveDone(object sender, RoutedEventArgs e)
        {
            cadreSelectionne_NoFocusEnd();
        }

        private void pageCompositionTemplateCalendrier_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Keys already handled upstream keep their usual meaning, as do keys typed into text
            // boxes, combo boxes, trees and lists.
            if (e.Handled)
                return;

            UIElement elementInFocus = Keyboard.FocusedElement as UIElement;

            if (elementInFocus is TextBox || elementInFocus is ComboBox || elementInFocus is TreeView || elementInFocus is TreeViewItem || elementInFocus is ListView || elementInFocus is ListViewItem)
            {
                return;
            }

            switch (e.Key)
            {
                case Key.Left:
                    // With no frame selected, or a fixed frame, the arrow key is left unhandled
                    // and passes on.
                    if (cadreSelectionne == null || cadreSelectionne.IsCadreFixed)
                        return;
                    e.Handled = true;
                    cadreSelectionne.VectMoveContainer(-1, 0);
                    break;
                case Key.Right:
                    if (cadreSelectionne == null || cadreSelectionne.IsCadreFixed)
                        return;
                    e.Handled = true;
                    cadreSelectionne.VectMoveContainer(+1, 0);
                    break;
                case Key.Up:
                    if (cadreSelectionne == null || cadreSelectionne.IsCadreFixed)
                        return;
                    e.Handled = true;
                    cadreSelectionne.VectMoveContainer(0, -1);
                    break;
                case Key.Down:
                    if (cadreSelectionne == null || cadreSelectionne.IsCadreFixed)
                        return;
                    e.Handled = true;
                    cadreSelectionne.VectMoveContainer(0, +1);
                    break;
                // PageUp and PageDown flip the calendar book with the same arguments as the page
                // buttons.
                case Key.PageUp:
                    e.Handled = true;
                    myBook.AnimateToPreviousPageCalendar(true, 750);
                    break;
                case Key.PageDown:
                    e.Handled = true;
                    myBook.AnimateToNextPageCalendar(true, 750);
                    break;
                default:
                    break;
            }
        }

        private void ucCIEffects_RotateImageLeft(object sender, RoutedEventArgs e)
        {
            effetLightControlHide();
            if (cadreSelectionne != null)
            {
                // Rotates one degree per click. Because % 360 keeps the sign, turning left from 0
                // gives -1.
                cadreSelectionne.AngleRotationImage = (cadreSelectionne.AngleRotationImage - 1) % 360;
            }
        }

        private void ucCIEffects_RotateImageRight(object sender, RoutedEventArgs e)
        {
            effetLightControlHide();
            if (cadreSelectionne != null)
            {
                cadreSelectionne.AngleRotationImage = (cadreSelectionne.AngleRotationImage + 1) % 360;
            }
        }

        private void ucCIEffects_Background(object sender, RoutedEventArgs e)
        {
            effetLightControlHide();
            if (this.cadreSelectionne != null)
            {
                UCPageAlbum page = GetPageAlbum(cadreSelectionne);
                Int32 cadreInex = page.Cadres.IndexOf(cadreSelectionne);
                if (page.PageData.FondUtilisateur && cadreInex == 0)
                {
                    //On ne descends pas le fond personnalisé plus bas (background le plus bas)
                    return;
                }

                // With a user background at index 0, frames go down no lower than index 1. For 4
                // frames, the one at index 3 moves to 1 and the background stays at 0. Without a
                // user background, frames go down to 0.
                Int32 lowerLimit = page.PageData.FondUtilisateur ? 1 : 0;
                page.Cadres.Move(cadreInex, lowerLimit);
            }
        }

        private void ucCIEffects_Foreground(object sender, RoutedEventArgs e)
        {
            effetLightControlHide();
            if (cadreSelectionne != null)
            {
                UCPageAlbum page = GetPageAlbum(cadreSelectionne);
                Int32 cadreInex = page.Cadres.IndexOf(cadreSelectionne);
                if (page.PageData.FondUtilisateur && cadreInex == 0)
                {
                    //On ne déplace pas le fond personnalisé
                    return;
                }

                // Moves the frame to the end of the page's frame collection.
                Int32 higherLimit = page.Cadres.Count - 1;
                page.Cadres.Move(cadreInex, higherLimit);
            }
        }

        void ucAddCadres_AddCadreTexte(object sender, RoutedEventArgs e)
        {
            UCPageAlbum page = this.pageSelectionnee;
            AddCadreTexte(page);

            //Affiche le clavier (pour utilisateur de bornes)
            if (App.MODE == ParamHelper.ApplicationTarget.BORNE && page != null && !page.IsPageFixed)
            {
                this.ucClavier.GetClavier(VirtualKeyBoard.CLEF_CLAVIER.ALPHANUMERIQUE, cadreSelectionne.txt);
                this.colClavier.Width = WpfUtil.GridLengthFromString("*");
            }
        }

        private void AddCadreTexte(UCPageAlbum page)
        {
            // Nothing is added when no page is selected or the page is fixed.
            if (page == null || page.IsPageFixed) return;

            // Ajouter le nouveau cadre
            UCCadrePageAlbum newCadre = page.AddEmptyCadreText();
            // Frames added here are flagged as monthly-calendar frames.
            newCadre.CadreData.CadreCalendrierMensuel = true;

            //Remplir de base avec les dernières valeurs saisies
            InitializeNewEmptyCadreText(newCadre);

            //Sélectionner le cadre et lui donner le focus
            if (cadreSelectionne != null)
                cadreSelectionne.IsSelected = false;
            // The new frame replaces the previous selection and gets the page's selection adorner.
            newCadre.IsSelected = true;
            UserControlPagePointer.showAdornerLayer(page, newCadre);
        }

        void ucAddCadres_AddCadreImage(object sender, RoutedEventArgs e)
        {
            UCPageAlbum page = this.pageSelectionnee;
            AddCadreImage(page);
        }

        private void AddCadreImage(UCPageAlbum page)
        {
            if (page == null || page.IsPageFixed) return;

            // Ajouter le nouveau cadre
            UCCadrePageAlbum newCadre = page.AddEmptyCadre();
            newCadre.CadreData.CadreCalendrierMensuel = true;

            //Sélectionner le cadre et lui donner le focus
            if (cadreSelectionne != null)
                cadreSelectionne.IsSelected = false;
            newCadre.IsSelected = true;
            UserControlPagePointer.showAdornerLayer(page, newCadre);
        }

        /// <summary>
        /// Same as ucAddCadres_AddCadreImage: adds an empty image frame to the selected page.
        /// </summary>
        private void ucPAEffects_AddCadreImage(object sender, RoutedEventArgs e)
        {
            UCPageAlbum page = this.pageSelectionnee;
            AddCadreImage(page);
        }

        private void ZoomChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            effetLightControlHide();
            // Slider changes made while a selection is being loaded are ignored.
            if(this.cadreSelectionne != null && !CadreSelectionChanged_Init)
            {
                cadreSelectionne.AdjustZoom(e.NewValue);
            }
        }

        /// <summary>
        /// Image rotations act on the ImageMorphee of the frame's image: Rotation270 here,
        /// Rotation90 in the right handler. Nothing happens without a current image. Undo is
        /// enabled when history is kept, and RotationDoneEvent is raised on the effects panel.
        /// </summary>
        private void ucCIEffects_RotateImageLeft90(object sender, RoutedEventArgs e)
        {
            effetLightControlHide();
            if (cadreSelectionne != null && cadreSelectionne.ImageSource != null)
            {
                ToolMorph tool = cadreSelectionne.ImageSource.ImageMorphee;
                if (tool == null || tool.ImageActuelle == null)
                    return;
                tool.Rotation270();
                if (tool.Historique)
                {
                    ucImageEffects.AnnulerEffetImagePossible = true;
                }
                e.Handled = true;

                RoutedEventArgs args = new RoutedEventArgs(UCImageEffects.RotationDoneEvent);
                ucImageEffects.RaiseEvent(args);
            }
        }

        private void ucCIEffects_RotateImageRight90(object sender, RoutedEventArgs e)
        {
            effetLightControlHide();
            if (cadreSelectionne != null && cadreSelectionne.ImageSource != null)
            {
                ToolMorph tool = cadreSelectionne.ImageSource.ImageMorphee;
                if (tool == null || tool.ImageActuelle == null)
                    return;
                tool.Rotation90();
                if (tool.Historique)
                {
                    ucImageEffects.AnnulerEffetImagePossible = true;
                }
                e.Handled = true;

                RoutedEventArgs args = new RoutedEventArgs(UCImageEffects.RotationDoneEvent);
                ucImageEffects.RaiseEvent(args);
            }
        }

        private void ucCIEffects_NoirEtBlanc(object sender, RoutedEventArgs e)
        {
            effetLightControlHide();
            if (cadreSelectionne != null && cadreSelectionne.ImageSource != null)
            {
                ToolMorph tool = cadreSelectionne.ImageSource.ImageMorphee;
                if (tool == null || tool.ImageActuelle == null)
                    return;
                tool.AppliquerNoirEtBlanc();
                if (tool.Historique)
                {
                    ucImageEffects.AnnulerEffetImagePossible = true;
                }
                // Once applied, the black-and-white button is disabled until an undo removes the
                // effect; sepia works the same way.
                ucImageEffects.NoirEtBlancPossible = !tool.NoirEtBlanc;
                e.Handled = true;
            }
        }

        private void ucCIEffects_Sepia(object sender, RoutedEventArgs e)
        {
            effetLightControlHide();
            if (cadreSelectionne != null && cadreSelectionne.ImageSource != null)
            {
                ToolMorph tool = cadreSelectionne.ImageSource.ImageMorphee;
                if (tool == null || tool.ImageActuelle == null)
                    return;
                tool.AppliquerSepia();
                if (tool.Historique)
                {
                    ucImageEffects.AnnulerEffetImagePossible = true;
                }
                ucImageEffects.SepiaPossible = !tool.Sepia;
                e.Handled = true;
            }
        }

        private void ucCIEffects_Lightness(object sender, RoutedEventArgs e)
        {
            effetLightControlHide();
            if (cadreSelectionne != null && cadreSelectionne.ImageSource != null)
            {
                ToolMorph tool = cadreSelectionne.ImageSource.ImageMorphee;
                if (tool == null || tool.ImageActuelle == null)
                    return;
                // The default lightness is applied only when the last effect was not already
                // lightness. For a setting of 50, (int)(50 × 255 / 100) gives 127.
                if (!tool.LastIsLightness)
                {
                    tool.AppliquerLightness((int) (Settings.Default.LIGHTNESS_DEFAULT * 255d / 100d));
                }

                // Shows the slider at the tool's current value. Later slider moves go through
                // ucCIEffects_LighEffetImageChanged.
                effetLightControlShow(tool.LightnessValue);    
                
                if (tool.Historique)
                {
                    ucImageEffects.AnnulerEffetImagePossible = true;
                }
                // Lightness stays possible until the tool locks it.
                ucImageEffects.LightnessPossible = !tool.LightnessLocked;
                
                e.Handled = true;
            }
        }

        private void ucCIEffects_CancelEffetImage(object sender, RoutedEventArgs e)
        {
            effetLightControlHide();
            if (cadreSelectionne != null && cadreSelectionne.ImageSource != null)
            {
                ToolMorph tool = cadreSelectionne.ImageSource.ImageMorphee;
                // Undo is disabled when there is no image, when history is not kept, or when it is
                // empty.
                if (tool == null || tool.ImageActuelle == null)
                {
                    ucImageEffects.AnnulerEffetImagePossible = false;
                    return;
                }
                if (!tool.Historique || tool.HistoriqueEstVide)
                {
                    ucImageEffects.AnnulerEffetImagePossible = false;
                    return;
                }

                tool.AnnulerDernierEffet();
                // After the undo, the undo, black-and-white and sepia buttons are set from the
                // tool's new state.
                ucImageEffects.AnnulerEffetImagePossible = !tool.HistoriqueEstVide;
                ucImageEffects.NoirEtBlancPossible = !tool.NoirEtBlanc;
                ucImageEffects.SepiaPossible = !tool.Sepia;

                e.Handled = true;
            }
        }

        private void btnVisuPanneauSelectionFondsEtImage_Click(object sender, RoutedEventArgs e)
        {
            // Toggles the user's preference and applies it at once.
            _panneauSelectionMasqueParConso = !_panneauSelectionMasqueParConso;
            UpdateSelectPanelVisibility();
        }

        private void ucLisereParam_ApplyLisereEvent(object sender, ApplyLisereEventArgs e)
        {
            if (this.cadreSelectionne == null)
            {
                return;
            }

            List<UCPageAlbum> pagesCible = new List<UCPageAlbum>();
            // Target pages are either every non-empty album page of the book, or just the page of
            // the selected frame.
            if (e.TargetContainer == ApplyLisereEventArgs.ContainerType.Book)
            {
                foreach (UserControl ucPage in pagesTemplate)
                {
                    if (ucPage is UCPageAlbum)
                    {
                        UCPageAlbum page = (ucPage as UCPageAlbum);
                        //Ne pas appliquer sur une page vide
                        if (page.Cadres.Count > 0)
                        {
                            pagesCible.Add(page);
                        }
                    }
                }
            }
            else
            {
                pagesCible.Add(GetPageAlbum(cadreSelectionne));
            }

            foreach (UCPageAlbum page in pagesCible)
            {
                foreach (UCCadrePageAlbum cadre in page.Cadres)
                {
                    //Ne pas appliquer à lui-même (on utilise les propriete deja modifie)
                    if (cadre != cadreSelectionne)
                    {
                        //Ne pas détériorer les cadres non-intentionnels (arrière-plan, image deco, fonds de page)
                        if (cadre.CadreData == null || !cadre.CadreData.CadreArrierePlan)
                        {
                            // Image frames qualify only with an image that is not decoration, page
                            // background or global background. Frames of other types pass this
                            // test.
                            if (cadre.ContentType != UCCadrePageAlbum.CadreType.Image || (cadre.ImageSource != null && !cadre.ImageSource.IsImageDeco && !cadre.ImageSource.IsFondPage && !cadre.ImageSource.IsFondPageGlobal))
                            {
                                // A frame-type filter of Image or Text limits the change to frames
                                // of that type; any other filter accepts both types.
                                if (e.TargetFrame != ApplyLisereEventArgs.FrameType.Image || cadre.ContentType == UCCadrePageAlbum.CadreType.Image)
                                {
                                    if (e.TargetFrame != ApplyLisereEventArgs.FrameType.Text || cadre.ContentType == UCCadrePageAlbum.CadreType.Text)
                                    {
                                        // Applying saves each frame's border settings, passing the
                                        // selected frame, then copies thickness and colour from
                                        // the event. Otherwise the saved settings are restored.
                                        if (e.ApplyParameters)
                                        {
                                            cadre.SauverParametresLisere(cadreSelectionne);
                                            cadre.EpaisseurLisere = e.EpaisseurLisere;
                                            cadre.CouleurLisere = e.CouleurLisere;
                                        }
                                        else
                                        {
                                            cadre.RestaurerParametresLisere();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Last mouse position, in canvas coordinates, while the border panel is dragged. It is
        /// null whenever the left button is up.
        /// </summary>
        private Nullable<PointF> _LastMousePosition = null;
        private void ucLisereCadre_MouseMove(object sender, MouseEventArgs e)
        {
            //Pour notre drag n drop custom
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                ucLisereCadre.Cursor = Cursors.ScrollAll;

                // The pointer position minus the pointer's position inside the panel gives the
                // panel's top-left in the canvas. Adding the pointer movement since the last event
                // moves the panel. With the pointer at (200,150), 20,10 inside the panel, and last
                // at (195,148), the panel goes to left 185, top 142.
                PointF currentMousePosition = Mouse.GetPosition(canvasAlbum);
                if (_LastMousePosition.HasValue)
                {
                    PointF backupRelativeCursorPos = Mouse.GetPosition(ucLisereCadre);

                    Double deltaY = currentMousePosition.Y - backupRelativeCursorPos.Y;
                    Double deltaX = currentMousePosition.X - backupRelativeCursorPos.X;

                    Double currentDeltaY = currentMousePosition.Y - _LastMousePosition.Value.Y;
                    Double currentDeltaX = currentMousePosition.X - _LastMousePosition.Value.X;

                    Canvas.SetTop(ucLisereCadre, deltaY + currentDeltaY);
                    Canvas.SetLeft(ucLisereCadre, deltaX + currentDeltaX);
                }

                _LastMousePosition = currentMousePosition;
            }
            else
            {
                ucLisereCadre.Cursor = Cursors.Hand;
                _LastMousePosition = null;
            }
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            if (!this.IsVisible) return; //Réplication de la condition du RotatingPhotos

            int periodMs = TelriTia.Properties.Settings.Default.DIAPORAMA_ROTATION_MS;
            // Clamped to the range 200 to 5000: 100 gives 200 and 8000 gives 5000.
            periodMs = Math.Min(5000, Math.Max(periodMs, 200));
            // The limit is half the page count with integer division. With 13 pages the book flips
            // while the sheet index is below 6, then jumps back to sheet 0.
            if (myBook.CurrentSheetIndex < (pagesTemplate.Count / 2))
            {
                myBook.AnimateToNextPage(true, periodMs);
            }
            else
            {
                //Reprendre le cycle
                myBook.CurrentSheetIndex = 0;
            }
        }

        #region Effet lumière
        private void effetLightControlShow(int value)
        {
            // Returning when the slider is already visible keeps LightChanged from being
            // subscribed twice.
            if (ucLight.Visibility == System.Windows.Visibility.Visible)
            {
                return;
            }

            ucLight.LightChanged += ucCIEffects_LighEffetImageChanged;

            // The light slider takes the position panel's place while it is shown.
            this.ucToolsPosition.Visibility = System.Windows.Visibility.Hidden;
            ucLight.Visibility = System.Windows.Visibility.Visible;
            ucLight.sldLight.Value = value;

        }

        private void effetLightControlHide()
        {
            if (ucLight.Visibility != System.Windows.Visibility.Visible) //On ne fait rien si elle n'est pas visible
            {
                return;
            }

            // ucToolsPosition and ucCadrePosition are the same control, so the next assignment
            // decides its final state from the selected frame.
            this.ucToolsPosition.Visibility = System.Windows.Visibility.Visible;
            ucLight.Visibility = System.Windows.Visibility.Hidden;
            this.ucCadrePosition.Visibility = this.cadreSelectionne == null || cadreSelectionne.IsCadreFixed ? System.Windows.Visibility.Hidden : System.Windows.Visibility.Visible;

            ucLight.LightChanged -= ucCIEffects_LighEffetImageChanged;
        }

        private void ucCIEffects_LighEffetImageChanged(object sender, RoutedEventArgs e)
        {
            // Applies the slider value as lightness to the selected frame's image. With no current
            // image, nothing changes.
            if (cadreSelectionne != null && cadreSelectionne.ImageSource != null)
            {
                ToolMorph tool = cadreSelectionne.ImageSource.ImageMorphee;
                if (tool == null || tool.ImageActuelle == null)
                    return;
                tool.AppliquerLightness((int)ucLight.sldLight.Value);
                if (tool.Historique)
                {
                    ucImageEffects.AnnulerEffetImagePossible = true;
                }
                ucImageEffects.LightnessPossible = !tool.LightnessLocked;

                e.Handled = true;
            }
        }

        #endregion

        #region Gestionnaires d'événements page unique

        //Enregistrer les evenements à certains types spécifiques de cadres.
        private void pageEventRegister(UCPageAlbum ucPage)
        {
            ucPage.OnPageEventRegister(this); //Remets tous les evenements genéraux de la page

            ucPage.IsSelectedChanged += PageCompositionTemplateCalendrier_IsSelectedChanged;
            ucPage.SelectionChanged += ucPage_SelectionChanged;
            // Subscribing to the frame collection lets frames added later get CadreChanged. Frames
            // already present are subscribed in the loop below.
            ucPage.Cadres.CollectionChanged += ucPage_CadresCollectionChanged;
            ucPage.dTarget.onTargetStatusChanged += dTarget_onTargetStatusChanged;

            foreach (UCCadrePageAlbum cadre in ucPage.Cadres)
            {
                cadre.CadreChanged += cadre_CadreChanged;
            }
        }
        private void pageEventUnregister(UCPageAlbum ucPage)
        {
            ucPage.IsSelectedChanged -= PageCompositionTemplateCalendrier_IsSelectedChanged;
            ucPage.SelectionChanged -= ucPage_SelectionChanged;
            ucPage.dTarget.onTargetStatusChanged -= dTarget_onTargetStatusChanged;

            // The frame collection is checked for null before its handlers are detached.
            if (ucPage.Cadres != null)
            {
                ucPage.Cadres.CollectionChanged -= ucPage_CadresCollectionChanged;

                foreach (UCCadrePageAlbum cadre in ucPage.Cadres)
                {
                    cadre.CadreChanged -= cadre_CadreChanged;
                }
            }

            //L'evenement de cette page en particulier
            ucPage.OnPageEventUnregister(this);
        }

        #endregion
        private void pageCompositionTemplateCalendrier_Unloaded(object sender, RoutedEventArgs e)
        {      
            using (new DebounceButtonLock(btnSuivant))
            using (new DebounceButtonLock(btnPrecedent))
            {
                WpfUtil.WPFclean(this);

                try
                {
                    //Désenregistrer evenements
                    foreach (Object oPage in pagesTemplate)
                    {
                        if (oPage is UCPageAlbum)
                            pageEventUnregister(oPage as UCPageAlbum);
                    }

                    // References to pages and frames are dropped after unsubscribing, so later
                    // handlers see null selections.
                    pagesTemplate = null;

                    pageSelectionnee = null;
                    cadreSelectionne = null;

                    myBook.CurrentSheetIndexChanged -= myBook_CurrentSheetIndexChanged;

                    // Menu callbacks are emptied so the menu no longer calls into this page.
                    if (_menuHandler != null)
                    {
                        _menuHandler.Home = null;
                        _menuHandler.Diaporama = null;
                        _menuHandler.Archives = null;
                        _menuHandler.Closing = null;
                        _menuHandler = null;
                    }
                }
                catch (Exception ex)
                {
                    App.LOGGER.Debug("pageCompositionTemplateCalendrier : EXCEPTION DANS L EVENEMENT UNLOAD (pageCompositionTemplateCalendrier) ", ex);
                    App.SendExceptionToWebServiceLog(ex);
                }
            }

            WpfUtil.WPFclean(this);
        }

        private void dTarget_onTargetStatusChanged(object sender, Boolean bVisible, Int32 cCloseStep, Int32 cCloseStepCount)
        {
            // Fades the popups with the drop target's close progress. The casts avoid integer
            // division: step 3 of 10 gives 0.3, not 0.
            this.OpacityPopUps((Double)cCloseStep / (Double)cCloseStepCount);
        }

        public void OpacityPopUps(Double opacity) //hack: Opacity from source designtarget when refresh
        {
            effetLightControlHide();
            // Only popups that are not hidden take the new opacity.
            if (this.ucPositionZoom != null && ucPositionZoom.Visibility != System.Windows.Visibility.Hidden)
            { ucPositionZoom.Opacity = opacity; }
            if (this.ucLisereCadre != null && ucLisereCadre.Visibility != System.Windows.Visibility.Hidden) 
            { ucLisereCadre.Opacity = opacity; }
            if (this.ucTextParam != null && ucTextParam.Visibility != System.Windows.Visibility.Hidden)
            { ucTextParam.Opacity = opacity; }
        }

        public void imageUsedUpdate(UCCadrePageAlbum cadre, ImageFile file, ImageUsedCtx ctx)
        {
            // For a New image, the order's frames and image list are refreshed first. Then the
            // selection panel updates its marks for the file, and the frame is selected.
            if (ctx == ImageUsedCtx.New)
            {
                PrepareForRecord();
            }
            this.ucPanneauSelectionImages.imageUsedUpdate(file, ctx);
            this.imageUsedCadreSel(cadre);
        }

        public void imageUsedUpdate(UCCadrePageAlbum cadre, String filepath, ImageUsedCtx ctx)
        {
            // Same sequence as the ImageFile overload, with the panel updated by file path.
            if (ctx == ImageUsedCtx.New)
            {
                PrepareForRecord();
            }
            this.ucPanneauSelectionImages.imageUsedUpdate(filepath, ctx);
            this.imageUsedCadreSel(cadre);
        }

        protected void imageUsedCadreSel(UCCadrePageAlbum cadre)
        {
            // A different selected frame is deselected first; with a null frame, only that
            // deselection happens. When no page is selected, the page comes from the frame, and it
            // is selected before the frame so that the adorner can be shown.
            if (cadreSelectionne != null && cadre != cadreSelectionne)
            {
                cadreSelectionne.IsSelected = false;
                cadreSelectionne = null;
            }

            if (cadre == null)
                return;

            if (pageSelectionnee == null)
            {
                pageSelectionnee = cadre.Page;
                if (pageSelectionnee == null)
                    return;
            }

            if (!pageSelectionnee.IsSelected)
                pageSelectionnee.IsSelected = true;

            cadre.IsSelected = true;
            UserControlPagePointer.showAdornerLayer(pageSelectionnee, cadre);
        }
    } // End class
} // End Namespace
