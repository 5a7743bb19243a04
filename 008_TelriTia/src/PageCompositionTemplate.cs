/*
 * Drives the page where frames of images and text are arranged on the front and back pages of a
 * chosen template, and copies the result back into the order held in the DataContext. On load it
 * fills the template if needed, builds the page controls, wires their selection and frame-change
 * events to this page, and starts a one-second timer that selects the first drive once the image
 * panel is ready. Selecting a frame rebinds the floating tool panels (zoom, text, border, image
 * effects, frame effects, position) to that frame and places them around it; every tool handler
 * then acts on cadreSelectionne. RefreshCommandeTemplateCadres is the only step that writes frame
 * geometry, content and the used-image list into CommandeData, so it runs before saving and before
 * leaving in either direction. ClearEvents and the Unloaded handler detach what the load and the
 * panel set-up attached.
 */
using Zenrotix.TelriTia.Tools;
using Zenrotix.TelriTia.ServiceClient;
using Zenrotix.Tools;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Linq.Expressions;
using System.IO;
using TelriTia.Properties;
using System.Diagnostics;


namespace TelriTia
{
    /// <summary>
    /// Logique d'interaction pour PageCompositionTemplate.xaml
    /// </summary>
    public partial class PageCompositionTemplate : System.Windows.Controls.Page, IMenuHandler, IUCPageAlbum
    {
        /// <summary>
        /// Last text style seen in a text frame, static so it is shared by every instance of this
        /// page and survives leaving and coming back; _LastTextFont stays null until
        /// MemoriseCadreText records a font whose Source is set, and while it is null
        /// InitializeNewEmptyCadreText copies nothing.
        /// </summary>
        static System.Windows.Media.FontFamily _LastTextFont = null;
        static double _LastTextFontSize = 0.0;
        static FontStyle _LastTextFontStyle;
        static FontWeight _LastTextFontWeight;
        static TextAlignment _LastTextAlignment;
        static System.Windows.Media.Color _LastTextColor;
        static System.Windows.Media.Color _LastTextBackgroundColor;
        /// <summary>
        /// Becomes true the first time a text frame is bound to the text panel and is never set
        /// back to false, so from then on MemoriseCadreText records the panel values on every new
        /// selection, even when the frame being left was an image frame.
        /// </summary>
        bool _CadreTextSelectionne = false;

        #region PROP_PUBLIC
        /// <summary>
        /// Typed view of the DataContext: the getter yields null whenever the DataContext is not a
        /// CommandeContext, and the setter replaces the whole DataContext, which also changes the
        /// source of every binding in the page that relies on it.
        /// </summary>
        public CommandeContext CommandeData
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

        /// <summary>
        /// Read straight from the panel's Visibility; SetSelectPanelVisibility is what changes it,
        /// together with the grid column widths.
        /// </summary>
        public bool IsPanneauSelectionVisible
        {
            get { return ucPanneauSelectionImages.Visibility == Visibility.Visible; }
        }
        #endregion
        #region ATTRIBUTS_PRIVATE
        // ObservableCollection contenant la liste des Templates.
        private ObservableCollection<System.Windows.Controls.UserControl> pagesTemplate;
        /// <summary>
        /// pageSelectionnee is the page that receives frames from the add-frame panel and
        /// cadreSelectionne is the single frame every tool handler acts on; both are null when
        /// nothing is selected and both are cleared on unload.
        /// </summary>
        private UCPageAlbum pageSelectionnee;
        private UCCadrePageAlbum cadreSelectionne;

        /// <summary>
        /// Typed references to tool panels declared in the markup; each stays null until
        /// InitializeUserControlsEffectsPositionning (or ShowPopUpPage for ucAddCadres) first casts
        /// and wires it, and ClearEvents uses these null checks to know which handlers were
        /// attached.
        /// </summary>
        private UCCadreEffects ucCadreEffects = null;
        private UCImageEffects ucImageEffects = null;
        private UCCadrePosition ucCadrePosition = null;
        private UCPageAlbumEffects ucAddCadres = null;
        private UserControlZoomEtPositionCadre ucPositionZoom = null;
        private UCEffectTextArea ucTextParam = null;
        private UCLisereEffects ucLisereParam = null;

        /// <summary>
        /// The constructor fills in the minimum and default sizes; the margins keep their 5 by 5
        /// initial value.
        /// </summary>
        private System.Windows.Size _UCZoomMinSize = new System.Windows.Size();
        private System.Windows.Size _UCZoomDefaultSize = new System.Windows.Size();
        private System.Windows.Size _UCZoomMargin = new System.Windows.Size(5, 5);
        private System.Windows.Size _UCEffectsMargin = new System.Windows.Size(5, 5);
        private System.Windows.Size _UCCIEffectsMinSize = new System.Windows.Size();
        private System.Windows.Size _UCCIEffectsDefaultSize = new System.Windows.Size();
        private System.Windows.Size _UCCIEffectsMargin = new System.Windows.Size(5, 5);
        /// <summary>
        /// Canvas position of the previous mouse move while the border panel is dragged; null means
        /// no drag is in progress, so the next move only records a position.
        /// </summary>
        private System.Nullable<System.Windows.Point> _LastMousePosition = null;
        /// <summary>
        /// When not null, the element the cursor is moved back onto once a frame selection change
        /// has relaid out the panels; the selection handlers set it back to null after using it.
        /// </summary>
        private System.Windows.IInputElement _UCCIEffectsElementSelectionne = null;
        private MenuHandler _menuHandler = null;
        /// <summary>
        /// User's wish to hide the image selection panel; load starts it from the panel's current
        /// visibility and the panel button toggles it.
        /// </summary>
        private bool _panneauSelectionMasqueParConso = false;
        #endregion

        /// <summary>
        /// The copy-watch timer is only created here: the Loaded handler starts it, its own tick
        /// stops it after one drive selection, and ClearEvents stops it if it is still running.
        /// </summary>
        public PageCompositionTemplate()
        {
            InitializeComponent();
            _UCZoomMinSize = new System.Windows.Size(96, 32);
            _UCZoomDefaultSize = new System.Windows.Size(192, 32);
            _UCCIEffectsMinSize = new System.Windows.Size(134, 192);
            _UCCIEffectsDefaultSize = new System.Windows.Size(134, 192);
            _TimerSurveillanceCopie = new DispatcherTimer();
            _TimerSurveillanceCopie.Tick += new EventHandler(_TimerSurveillanceCopie_Tick);
            // With a one-second interval the tick retries every second until the page is visible
            // and the image panel is loaded.
            _TimerSurveillanceCopie.Interval = new TimeSpan(0, 0, 1);
        }

        #region EVENT_METHOD
        /// <summary>
        /// App.HandleMessageChangementPage may mark the event handled; only when it leaves it
        /// unhandled are the tool handlers and the timer detached through ClearEvents before the
        /// page goes away.
        /// </summary>
        private void HomeHandler(object sender, RoutedEventArgs e)
        {
            App.HandleMessageChangementPage(_menuHandler, false, false, e, null);
            if (!e.Handled)
                ClearEvents();
        }

        /// <summary>
        /// Saves the order to a file chosen by the user; the event is marked handled in every case,
        /// whether the dialog was cancelled, the save failed or it succeeded.
        /// </summary>
        private void ArchivesHandler(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.SaveFileDialog saveFileDialog = BackupHelper.CreateSaveFileDialog();

            System.Windows.Forms.DialogResult userRes = saveFileDialog.ShowDialog();

            if (userRes == System.Windows.Forms.DialogResult.OK)
            {
                // Frame positions, content and the used images live in the page controls until
                // this call copies them into CommandeData, so it must run after the dialog is
                // accepted and before BackupHelper.Save reads the order.
                PrepareForRecord();
                if (!BackupHelper.Save(CommandeData, saveFileDialog))
                {
                    MessageBox.Show(App.TRANSLATOR.GetTranslation("App.Message.InfoErreurEnregistrementSauvegarde"),
                                    App.TRANSLATOR.GetTranslation("App.Message.TitreErreurEnregistrementSauvegarde"), MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    MessageBox.Show(App.TRANSLATOR.GetTranslation("App.Message.InfoEnregistrementCommandeEffectuee"),
                                    App.TRANSLATOR.GetTranslation("App.Message.TitreEnregistrementCommandeEffectuee"),
                                    MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
            //pas de propagation
            e.Handled = true;
        }

        /// <summary>
        /// The cancel arguments are passed on so App.HandleMessageChangementPage can stop the
        /// window from closing.
        /// </summary>
        private void WindowClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            App.HandleMessageChangementPage(_menuHandler, false, true, null, e);
        }

        /// <summary>
        /// Shared by the archive save and by imageUsedUpdate, which both need CommandeData in step
        /// with the pages before they use it.
        /// </summary>
        private void PrepareForRecord()
        {
            //recopier les parametres des cadres du template courant vers la commande
            RefreshCommandeTemplateCadres();
        }
        #endregion

        #region METHODS
        /// <summary>
        /// Rebuilds CommandeData.CadresTemplate and CommandeData.ImagesSelectionnees from the page
        /// controls. Pages are keyed by their 1-based position in pagesTemplate, and only frames
        /// that hold content or are background frames are kept, so an empty ordinary frame is
        /// dropped. Each kept frame's CadreData is filled from the control's live geometry, border
        /// and content before being listed. Images selected earlier that no kept frame uses are
        /// disposed before the list is replaced.
        /// </summary>
        private void RefreshCommandeTemplateCadres()
        {
            // With no pages CommandeData is left untouched, including its previous image list, so
            // nothing is disposed either.
            if (pagesTemplate == null || 1 > pagesTemplate.Count)
                return; //pas de template, rien a corriger
            List<ImageFile> paths = new List<ImageFile>();
            SortedList<int, List<CadreAlbumData>> matCadres = new SortedList<int, List<CadreAlbumData>>();
            // Incremented for every item, page or not, so keys follow list positions: items [page,
            // page] give keys 1 and 2.
            int idxPage = 1;
            foreach (System.Windows.Controls.UserControl objPage in pagesTemplate)
            {
                if (objPage is UCPageAlbum)
                {
                    UCPageAlbum page = objPage as UCPageAlbum;
                    //une ligne par page
                    List<CadreAlbumData> listeCadrePageAlbum = new List<CadreAlbumData>();
                    if (page.Cadres != null && page.Cadres.Count > 0)
                    {
                        int idxCadre = 0;
                        foreach (UCCadrePageAlbum cadrePage in page.Cadres)
                        {
                            // Geometry and border come from the control's current properties,
                            // which reflect the moves, resizes and rotations done on screen.
                            CadreAlbumData cCadre = cadrePage.CadreData;
                            // Background frames are kept even when they are empty; the flag read
                            // here is just the frame data's background flag.
                            bool bFondDecoEmpty = cCadre.CadreArrierePlan;
                            if (!cadrePage.IsEmpty || bFondDecoEmpty)
                            {
                                cCadre.X = cadrePage.PosXCadre;
                                cCadre.Y = cadrePage.PosYCadre;
                                cCadre.Largeur = cadrePage.LargeurCadre;
                                cCadre.Hauteur = cadrePage.HauteurCadre;
                                cCadre.AngleRotation = cadrePage.AngleRotationCadre;

                                cCadre.LisereVisibility = cadrePage.LisereVisibility;
                                cCadre.Couleur_Lisere = cadrePage.CouleurLisere;
                                cCadre.LargeurLisere = cadrePage.EpaisseurLisere;
                                // The border color is stored twice, as a color value and as the
                                // hex string produced by AlbumHelper.ColorToHexString.
                                cCadre.CouleurLisere = AlbumHelper.ColorToHexString(cadrePage.CouleurLisere);

                                if (cadrePage.ContentType == UCCadrePageAlbum.CadreType.Image)
                                {
                                    cCadre.ContentType = CadreAlbumData.CadreType.Image;
                                    // Without an image source, location and effects are null and
                                    // ImageFileIndex becomes -1.
                                    cCadre.ImageFileLocation = cadrePage.ImageSource == null ? null : cadrePage.ImageSource.Path;
                                    // Effects are stored as the ToolMorph's string form so they
                                    // can be reapplied to the same file later.
                                    cCadre.ImageFileEffects = cadrePage.ImageSource == null ? null : cadrePage.ImageSource.ImageMorphee.ListeEffetsString;
                                    cCadre.ViewBox = cadrePage.ViewBox;
                                    cCadre.AngleRotationImage = cadrePage.AngleRotationImage;
                                    if (cadrePage.ImageSource != null)
                                    {
                                        // The image is appended even when another frame already
                                        // uses it, and IndexOf returns the first match, so two
                                        // frames sharing one ImageFile both get the index of its
                                        // first entry: frames A and B on the same file give paths
                                        // [f, f] and index 0 for both.
                                        paths.Add(cadrePage.ImageSource);
                                        cCadre.ImageFileIndex = paths.IndexOf(cadrePage.ImageSource);
                                    }
                                    else
                                        cCadre.ImageFileIndex = -1;
                                }
                                // Text frames store their text and style and also a bitmap of the
                                // text, so ImageFileLocation ends up pointing at a temporary file
                                // rather than at a user image.
                                if (cadrePage.ContentType == UCCadrePageAlbum.CadreType.Text)
                                {
                                    cCadre.ContentType = CadreAlbumData.CadreType.Text;
                                    // ZoneTexte is set for text frames only; an image frame keeps
                                    // whatever value its data already had.
                                    cCadre.ZoneTexte = true; //cadre de type texte
                                    cCadre.TextText = cadrePage.TextCurrentText;
                                    cCadre.TextFont = cadrePage.TextFont;
                                    cCadre.TextSize = cadrePage.TextSize;
                                    cCadre.TextStyle = cadrePage.TextStyle;
                                    cCadre.TextWeight = cadrePage.TextWeight;
                                    cCadre.TextHorizontalAlignment = cadrePage.TextHorizontalAlignment;
                                    cCadre.TextForeground = cadrePage.TextForeground;
                                    cCadre.TextBackground = cadrePage.TextBackground;
                                    //generer l'image du texte
                                    string dirTemp = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Environment.GetCommandLineArgs()[0]), @"temp");
                                    // The temporary file goes into a temp folder next to the
                                    // program path given by the first command-line argument.
                                    string sCheminImage = Zenrotix.TelriTia.Tools.PBclientUtil.CreateTempFile(dirTemp);
                                    //mise a zero du flag de rotation du cadre de tete pour la generation de l'image du cadre de texte
                                    double rotationCadreOrigine = cadrePage.AngleRotationCadre;
                                    // The frame's rotation is set to 0 for rendering so the text
                                    // bitmap is produced unrotated, then restored; the angle
                                    // itself is already saved in AngleRotation above.
                                    cadrePage.AngleRotationCadre = 0;
                                    AlbumHelper.CreateBitmapCadreTexte(cadrePage.CadreData, (System.Windows.Controls.Panel)this.canvasGenerationImageTexte, sCheminImage, 1200);
                                    cadrePage.AngleRotationCadre = rotationCadreOrigine;

                                    cCadre.ImageFileLocation = sCheminImage;
                                }
                                //memoriser les infos ViewBox,Effet
                                if (cadrePage.ImageSource != null)
                                {
                                    // For any frame type, a frame with an image source writes its
                                    // pixel view box, zoom, rotation and scale onto the ImageFile,
                                    // so the ImageFile objects placed in ImagesSelectionnees carry
                                    // the framing with them.
                                    cadrePage.ImageSource.ViewBox = cadrePage.ViewBoxPixel;
                                    cadrePage.ImageSource.Zoom = cadrePage.ActualZoom;
                                    cadrePage.ImageSource.AngleRotation = cadrePage.AngleRotationImage;
                                    cadrePage.ImageSource.Scale = cadrePage.ScaleImage;
                                }
                                listeCadrePageAlbum.Add(cCadre);

                                idxCadre++;
                            }
                        }
                    }
                    // Every page gets an entry even when no frame was kept, so an emptied page is
                    // stored as an empty list rather than left out.
                    matCadres.Add(idxPage, listeCadrePageAlbum);
                }
                idxPage++;
            }
            // Contains relies on ImageFile equality; an image still used by a frame is carried
            // over in the new list and not disposed.
            if (CommandeData.ImagesSelectionnees != null)
            {
                foreach (ImageFile image in CommandeData.ImagesSelectionnees)
                {
                    if (!paths.Contains(image))
                        image.Dispose();
                }
            }
            // The selection becomes the images used by frames, in frame order and with repeats, so
            // images picked but never placed in a frame are dropped here.
            CommandeData.ImagesSelectionnees = paths;
            CommandeData.CadresTemplate = matCadres;
        }

        /// <summary>
        /// Supprime les evenements (on met ainsi fin à tout evenement de drag&drop ou autre effet)
        /// </summary>
        private void ClearEvents()
        {
            // Hides the brightness slider first, which also detaches its LightChanged handler when
            // the slider is shown.
            effetLightControlHide();

            // A panel's handlers are removed only if its field is set, which is the case once the
            // panel was wired; each removal must use the same method that was added.
            if (this.ucCadreEffects != null)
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
            if (this.ucImageEffects != null)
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
            if (this.ucAddCadres != null)
            {
                ucAddCadres.AddCadreImage -= ucAddCadres_AddCadreImage;
                ucAddCadres.AddCadreTexte -= ucAddCadres_AddCadreTexte;
            }
            if (this.ucCadrePosition != null)
            {
                ucCadrePosition.MoveUp -= ucCIEffects_MoveUp;
                ucCadrePosition.MoveDown -= ucCIEffects_MoveDown;
                ucCadrePosition.MoveLeft -= ucCIEffects_MoveLeft;
                ucCadrePosition.MoveRight -= ucCIEffects_MoveRight;
                ucCadrePosition.MoveDone -= ucCIEffects_MoveDone;
            }
            // ZoomChanged was attached to ucZoom when ucPositionZoom was first assigned from it,
            // so the field's null check guards the detach on ucZoom.
            if (this.ucPositionZoom != null)
                ucZoom.ZoomChanged -= ZoomChanged;

            // Stops the drive-watch timer if the page is left before it found the image panel
            // ready.
            if (this._TimerSurveillanceCopie != null && this._TimerSurveillanceCopie.IsEnabled)
                this._TimerSurveillanceCopie.Stop();
            //desactive l'acquisition des drives externes (et la liste, desactive ce qui la copie
            this.ucPanneauSelectionImages.ucDirList.Enabled = false;
        }

        /// <summary>
        /// Installs an empty page collection as ObjectInstance of the pagesTemplate resource so
        /// bindings on it have a source; the Loaded handler later replaces both with the generated
        /// pages.
        /// </summary>
        public void Init()
        {
            pagesTemplate = new ObservableCollection<System.Windows.Controls.UserControl>();

            // Affecte à l'ObservableCollection, la propriété ObjectInstance d'un 
            // ObjectDataProvider 
            System.Windows.Data.ObjectDataProvider odp = this.FindResource("pagesTemplate")
                as System.Windows.Data.ObjectDataProvider;
            odp.ObjectInstance = pagesTemplate;
        }
        /// <summary>
        /// Labels of the two navigation buttons are updated only when the title key has a
        /// translation; the other-page label is checked separately.
        /// </summary>
        public void Translate()
        {
            if (App.TRANSLATOR.GetTranslation("PageCompositionTemplate.Title") != null)
            {
                this.Title = App.TRANSLATOR.GetTranslation("PageCompositionTemplate.Title");

                btnPrecedent.Content = App.TRANSLATOR.GetTranslation("PageCompositionTemplate.Precedent");
                btnSuivant.Content = App.TRANSLATOR.GetTranslation("PageCompositionTemplate.Suivant");
            }

            if (App.TRANSLATOR.GetTranslation("PageCompositionTemplate.BtnOtherPage") != null)
                this.txtOtherPage.Text = App.TRANSLATOR.GetTranslation("PageCompositionTemplate.BtnOtherPage");

            // redirectcontrol translates its own texts.
            redirectcontrol.Translate();
        }

        /// <summary>
        /// Affiche le(s) UC des articles et les bindings propres à l'image de fond
        /// </summary>
        public void ShowPopUps()
        {
            // Panels must be wired and bound to the current frame before they are placed, because
            // UpdatePopUpsPosition returns early while they are still null.
            InitializeUserControlsEffectsPositionning();

            UpdatePopUpsPosition();
        }

        /// <summary>
        /// Shows, hides and places the floating panels for the current frame. Hidden panels also
        /// get MaxWidth and MaxHeight 0 so they take no space, shown ones get infinity back.
        /// Positions are canvas coordinates: the zoom panel is centered under the frame's box 5
        /// units below it, and the border panel under the zoom panel or, when that is hidden, under
        /// the frame. Example: a frame box at X 100 and 200 wide with a zoom panel 120 wide gives
        /// Left = 100 + (200 - 120) / 2 = 140.
        /// </summary>
        public void UpdatePopUpsPosition()
        {
            // All these panels are assigned in the same first call of
            // InitializeUserControlsEffectsPositionning, so checking these three is enough to know
            // the others exist.
            if (ucCadreEffects == null || ucPositionZoom == null || ucTextParam == null)
                return;
            // With no frame selected only the image effects panel stays on screen, its buttons
            // turned off by SetEffectsPossible(false) in
            // InitializeUserControlsEffectsPositionning.
            if (cadreSelectionne == null)
            {
                //efface tout
                ucTextParam.Visibility = System.Windows.Visibility.Hidden;
                ucTextParam.MaxWidth = 0;
                ucTextParam.MaxHeight = 0;

                ucPositionZoom.Visibility = System.Windows.Visibility.Hidden;

                ucLisereParam.Visibility = System.Windows.Visibility.Hidden;

                ucImageEffects.Visibility = System.Windows.Visibility.Visible;
                ucImageEffects.MaxWidth = Double.PositiveInfinity;
                ucImageEffects.MaxHeight = Double.PositiveInfinity;

                ucCadrePosition.Visibility = System.Windows.Visibility.Hidden;

                return;
            }
            // The arrow panel is hidden for fixed frames, which the arrow keys also refuse to
            // move.
            ucCadrePosition.Visibility = cadreSelectionne.IsCadreFixed ? Visibility.Hidden : Visibility.Visible;

            bool ciText = cadreSelectionne.ContentType == UCCadrePageAlbum.CadreType.Text;
            if (ciText)
            {
                Point pt = ucCadreEffects.TranslatePoint(new Point(0, 0), this.canvasAlbum);
                Point ptBook = myBook.TranslatePoint(new Point(this.myBook.ActualWidth / 2, this.myBook.ActualHeight), this.canvasAlbum);

                ucTextParam.Visibility = System.Windows.Visibility.Visible;
                ucTextParam.MaxWidth = Double.PositiveInfinity;
                ucTextParam.MaxHeight = Double.PositiveInfinity;

                ucPositionZoom.Visibility = System.Windows.Visibility.Hidden;

                ucImageEffects.Visibility = System.Windows.Visibility.Hidden;
                ucImageEffects.MaxWidth = 0;
                ucImageEffects.MaxHeight = 0;
            }
            else
            {
                // The frame's box is measured in canvasAlbum coordinates from rectCadre and the
                // frame size, so the zoom panel lands under the frame wherever the book sits in
                // the canvas.
                System.Windows.Rect recCadre = WpfUtil.GetBoundingRect((System.Windows.FrameworkElement)cadreSelectionne.rectCadre, (System.Windows.Controls.Panel)this.canvasAlbum, new System.Windows.Size(cadreSelectionne.LargeurCadre, cadreSelectionne.HauteurCadre));
                Canvas.SetLeft((System.Windows.UIElement)ucZoom, recCadre.X + (recCadre.Width - ucZoom.ActualWidth) / 2.0);
                Canvas.SetTop((System.Windows.UIElement)ucZoom, recCadre.Bottom + 5);
                ucPositionZoom.Visibility = System.Windows.Visibility.Visible;

                ucImageEffects.Visibility = System.Windows.Visibility.Visible;
                ucImageEffects.MaxWidth = Double.PositiveInfinity;
                ucImageEffects.MaxHeight = Double.PositiveInfinity;

                ucTextParam.Visibility = System.Windows.Visibility.Hidden;
                ucTextParam.MaxWidth = 0;
                ucTextParam.MaxHeight = 0;
            }
            UCPageAlbum recupPage = this.GetPageAlbum(cadreSelectionne);
            int indexCadre = recupPage.Cadres.IndexOf(cadreSelectionne);
            // A frame counts as a user frame when its data size equals the template paper size and
            // it is marked non-modifiable; for example paper 210 by 297 and frame data 210 by 297
            // with CadreNonModifiable set. Such a frame with no image gets no zoom panel.
            bool isUserFrame = cadreSelectionne.CadreData != null && cadreSelectionne.CadreData.Hauteur == CommandeData.Template.HauteurPapier && cadreSelectionne.CadreData.Largeur == CommandeData.Template.LargeurPapier && cadreSelectionne.CadreData.CadreNonModifiable;
            bool ciDeco = cadreSelectionne.ContentType == UCCadrePageAlbum.CadreType.Image && cadreSelectionne.ImageSource != null && cadreSelectionne.ImageSource.IsImageDeco;
            bool isImageFond = cadreSelectionne.CadreData != null && cadreSelectionne.CadreData.CadreArrierePlan;
            if (isUserFrame && cadreSelectionne.ImageSource == null)
                ucPositionZoom.Visibility = System.Windows.Visibility.Hidden;

            // Border controls are offered for text frames and for image frames that are not a
            // decoration image, a user frame or a background frame; all others get the border
            // panel hidden.
            if (cadreSelectionne.ContentType == UCCadrePageAlbum.CadreType.Text || (cadreSelectionne.ContentType == UCCadrePageAlbum.CadreType.Image && !ciDeco && !isUserFrame && !isImageFond))
            {
                ucLisereParam.TypeCadre = cadreSelectionne.ContentType == UCCadrePageAlbum.CadreType.Text ? ApplyLisereEventArgs.FrameType.TextFrame : ApplyLisereEventArgs.FrameType.ImageFrame;
                // Checkboxes are reset and the layout forced so ActualWidth is current when the
                // panel is centered below.
                ucLisereParam.ResetCheckBoxes();
                ucLisereParam.UpdateLayout();
                
                if (ucPositionZoom.Visibility == System.Windows.Visibility.Visible)
                {
                    System.Windows.Rect recZoom = WpfUtil.GetBoundingRect((System.Windows.FrameworkElement)this.ucZoom, (System.Windows.Controls.Panel)this.canvasAlbum, new System.Windows.Size(ucZoom.ActualWidth, ucZoom.ActualHeight));
                    Canvas.SetLeft((System.Windows.UIElement)ucLisereParam, recZoom.X + (recZoom.Width - ucLisereParam.ActualWidth) / 2.0);
                    Canvas.SetTop((System.Windows.UIElement)ucLisereParam, recZoom.Bottom + 5);
                }
                else
                {
                    System.Windows.Rect recCadre = WpfUtil.GetBoundingRect((System.Windows.FrameworkElement)cadreSelectionne.rectCadre, (System.Windows.Controls.Panel)this.canvasAlbum, new System.Windows.Size(cadreSelectionne.LargeurCadre, cadreSelectionne.HauteurCadre));
                    Canvas.SetLeft((System.Windows.UIElement)ucLisereParam, recCadre.X + (recCadre.Width - ucLisereParam.ActualWidth) / 2.0);
                    Canvas.SetTop((System.Windows.UIElement)ucLisereParam, recCadre.Bottom + 5);
                }
                ucLisereParam.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
               // ucLisereCadre is the same control that ucLisereParam was cast from.
               ucLisereCadre.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        /// <summary>
        /// Wires the add-frame panel on the first call only; every call then refreshes layout and
        /// visibility. It runs on load and whenever the selected page changes.
        /// </summary>
        public void ShowPopUpPage()
        {
            if (this.ucAddCadres == null)
            {
                this.ucAddCadres = this.ucAddCadreText as UCPageAlbumEffects;
                this.ucAddCadres.AddCadreImage += new RoutedEventHandler(ucAddCadres_AddCadreImage);
                this.ucAddCadres.AddCadreTexte += new RoutedEventHandler(ucAddCadres_AddCadreTexte);
                WpfUtil.Translate(this.ucAddCadres, App.TRANSLATOR);
                this.ucAddCadres.UpdateLayout();
                this.ucAddCadres.Visibility = System.Windows.Visibility.Visible;
            }
            UpdatePopUpPagePosition();
        }

        public void UpdatePopUpPagePosition()
        {
            if (this.ucAddCadres == null)
                return;
            // The global grid is laid out first so the panel is shown with current sizes; no
            // position is computed here, only visibility.
            this.grdGlobal.UpdateLayout();
 
            this.ucAddCadres.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// The image effects panel stays visible at full size while the zoom and text panels are
        /// hidden; ucImageEffects is used without a null check, so the panels must have been
        /// initialized before this is called.
        /// </summary>
        public void HidePopUps()
        {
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
        /// Two-way binding from a panel property to the frame that is selected when the binding is
        /// built; Source is fixed, so a new selection needs new bindings, which
        /// InitializeUserControlsEffectsPositionning builds.
        /// </summary>
        private System.Windows.Data.Binding GetBindingCadre(string propertyName)
        {
            return new System.Windows.Data.Binding(propertyName)
            {
                Source = cadreSelectionne,
                Mode = System.Windows.Data.BindingMode.TwoWay
            };
        }

        /// <summary>
        /// Called just before the text panel's bindings are cleared, so it captures the style of
        /// the frame that was selected until now; it does nothing while the panel has no font with
        /// a Source or before any text frame has been bound.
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
        /// A new text frame takes the last remembered style; if none was ever remembered it keeps
        /// the defaults AddEmptyCadreText gave it.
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
        /// Wires each tool panel on first use and rebinds the panels to the current frame on every
        /// call. Order matters: the old text style is remembered before the text bindings are
        /// cleared, and panel values are copied from the frame before the two-way bindings are
        /// added, so the panel starts with the frame's values. The enabled state of the frame
        /// buttons is recomputed last; with no frame selected each of them becomes false.
        /// </summary>
        private void InitializeUserControlsEffectsPositionning()
        {
            if (this.ucPositionZoom == null)
            {
                this.ucPositionZoom = this.ucZoom;
                PbUtil.Translate(ucPositionZoom, App.TRANSLATOR);
                ucZoom.ZoomChanged += ZoomChanged;
            }

            if (this.cadreSelectionne != null)
            {
                // Slider limits are bound to the frame's MinimumZoom and MaximumZoom, while the
                // current zoom is copied once into the slider value.
                System.Windows.Data.Binding bindingMinZoom = new System.Windows.Data.Binding("MinimumZoom");
                bindingMinZoom.Source = this.cadreSelectionne;

                System.Windows.Data.Binding bindingMaxZoom = new System.Windows.Data.Binding("MaximumZoom");
                bindingMaxZoom.Source = this.cadreSelectionne;

                this.ucPositionZoom.sldZoom.SetBinding(System.Windows.Controls.Primitives.RangeBase.MinimumProperty, bindingMinZoom);
                this.ucPositionZoom.sldZoom.SetBinding(System.Windows.Controls.Primitives.RangeBase.MaximumProperty, bindingMaxZoom);
                this.ucPositionZoom.sldZoom.Value = this.cadreSelectionne.ActualZoom;
            }

            if (this.ucTextParam == null)
            {
                this.ucTextParam = this.ucTextArea as UCEffectTextArea;
                WpfUtil.Translate(this.ucTextParam, App.TRANSLATOR);
            }
            MemoriseCadreText();
            // Bindings are cleared for every selection, so with an image frame or no frame the
            // text panel is unbound and edits in it reach no frame.
            System.Windows.Data.BindingOperations.ClearAllBindings((System.Windows.DependencyObject)this.ucTextParam);

            if (this.cadreSelectionne != null && cadreSelectionne.ContentType == UCCadrePageAlbum.CadreType.Text)
            {
                _CadreTextSelectionne = true;
                ucTextParam.TextFont = cadreSelectionne.TextFont;
                ucTextParam.TextFontSize = cadreSelectionne.TextSize;
                ucTextParam.TextFontStyle = cadreSelectionne.TextStyle;
                ucTextParam.TextFontWeight = cadreSelectionne.TextWeight;
                ucTextParam.TextAlignment = cadreSelectionne.TextHorizontalAlignment;
                ucTextParam.TextColor = cadreSelectionne.TextForeground;
                ucTextParam.TextBackgroundColor = cadreSelectionne.TextBackground;
                // With these two-way bindings every edit in the text panel goes straight into the
                // selected text frame's properties.
                this.ucTextParam.SetBinding(UCEffectTextArea.TextFontProperty, GetBindingCadre("TextFont"));
                this.ucTextParam.SetBinding(UCEffectTextArea.TextFontSizeProperty, GetBindingCadre("TextSize"));
                this.ucTextParam.SetBinding(UCEffectTextArea.TextFontStyleProperty, GetBindingCadre("TextStyle"));
                this.ucTextParam.SetBinding(UCEffectTextArea.TextFontWeightProperty, GetBindingCadre("TextWeight"));
                this.ucTextParam.SetBinding(UCEffectTextArea.TextAlignmentProperty, GetBindingCadre("TextHorizontalAlignment"));
                this.ucTextParam.SetBinding(UCEffectTextArea.TextColorProperty, GetBindingCadre("TextForeground"));
                this.ucTextParam.SetBinding(UCEffectTextArea.TextBackgroundColorProperty, GetBindingCadre("TextBackground"));
            }
            // Frame effect handlers are attached once; ClearEvents removes the same ten handlers.
            if (this.ucCadreEffects == null)
            {
                this.ucCadreEffects = this.ucToolsCadre as UCCadreEffects;
                WpfUtil.Translate(this.ucCadreEffects, App.TRANSLATOR);
                this.ucCadreEffects.PushToBackground += new RoutedEventHandler(ucCIEffects_Background);
                this.ucCadreEffects.PushToForeground += new RoutedEventHandler(ucCIEffects_Foreground);
                this.ucCadreEffects.RotateCadreLeft90 += new RoutedEventHandler(ucCIEffects_RotateCadreLeft90);
                this.ucCadreEffects.RotateCadreRight90 += new RoutedEventHandler(ucCIEffects_RotateCadreRight90);
                this.ucCadreEffects.RotateCadreLeft += new RoutedEventHandler(ucCIEffects_RotateCadreLeft);
                this.ucCadreEffects.RotateCadreRight += new RoutedEventHandler(ucCIEffects_RotateCadreRight);
                this.ucCadreEffects.StartRotateCadre += new RoutedEventHandler(ucCIEffects_StartRotateCadre);
                this.ucCadreEffects.EndRotateCadre += new RoutedEventHandler(ucCIEffects_EndRotateCadre);
                this.ucCadreEffects.CancelEffetCadre += new RoutedEventHandler(ucCIEffects_CancelEffetCadre);
                this.ucCadreEffects.DeleteCadre += new RoutedEventHandler(ucCIEffects_DeleteCadre);
            }

            if (this.ucImageEffects == null)
            {
                this.ucImageEffects = this.ucToolsImage as UCImageEffects;
                WpfUtil.Translate(this.ucImageEffects, App.TRANSLATOR);
                this.ucImageEffects.RotateImageLeft90 += new RoutedEventHandler(ucCIEffects_RotateImageLeft90);
                this.ucImageEffects.RotateImageRight90 += new RoutedEventHandler(ucCIEffects_RotateImageRight90);
                this.ucImageEffects.RotateImageLeft += new RoutedEventHandler(ucCIEffects_RotateImageLeft);
                this.ucImageEffects.RotateImageRight += new RoutedEventHandler(ucCIEffects_RotateImageRight);
                //positionnement des effects image
                this.ucImageEffects.NoirEtBlanc += new RoutedEventHandler(ucCIEffects_NoirEtBlanc);
                this.ucImageEffects.Sepia += new RoutedEventHandler(ucCIEffects_Sepia);
                this.ucImageEffects.Lightness += new RoutedEventHandler(ucCIEffects_Lightness);
                this.ucImageEffects.CancelEffetImage += new RoutedEventHandler(ucCIEffects_CancelEffetImage);

            }

            if (this.ucCadrePosition == null)
            {
                this.ucCadrePosition = this.ucToolsPosition as UCCadrePosition;
                WpfUtil.Translate(this.ucCadrePosition, App.TRANSLATOR);
                
                this.ucCadrePosition.MoveUp += new RoutedEventHandler(ucCIEffects_MoveUp);
                this.ucCadrePosition.MoveDown += new RoutedEventHandler(ucCIEffects_MoveDown);
                this.ucCadrePosition.MoveLeft += new RoutedEventHandler(ucCIEffects_MoveLeft);
                this.ucCadrePosition.MoveRight += new RoutedEventHandler(ucCIEffects_MoveRight);
                this.ucCadrePosition.MoveDone += new RoutedEventHandler(ucCIEffects_MoveDone);
            }

            if(ucLisereParam == null)
            {
                this.ucLisereParam = this.ucLisereCadre as UCLisereEffects;
                WpfUtil.Translate(this.ucLisereParam, App.TRANSLATOR);
                this.ucLisereParam.ApplyLisereEvent += ucLisereParam_ApplyLisereEvent;
                
            }
            // The border panel is unbound and its checkboxes reset for every selection, then bound
            // again to the new frame when there is one.
            System.Windows.Data.BindingOperations.ClearAllBindings((System.Windows.DependencyObject)this.ucLisereParam);
            ucLisereParam.ResetCheckBoxes();
            if (cadreSelectionne != null)
            {
                ucLisereParam.EpaisseurLisere = cadreSelectionne.EpaisseurLisere;
                ucLisereParam.CouleurLisere = cadreSelectionne.CouleurLisere;
                ucLisereParam.TypeCadre = cadreSelectionne.ContentType == UCCadrePageAlbum.CadreType.Text ? ApplyLisereEventArgs.FrameType.TextFrame : ApplyLisereEventArgs.FrameType.ImageFrame;
                this.ucLisereParam.SetBinding(UCLisereEffects.EpaisseurLisereProperty, GetBindingCadre("EpaisseurLisere"));
                this.ucLisereParam.SetBinding(UCLisereEffects.CouleurLisereProperty, GetBindingCadre("CouleurLisere"));
            }
            
            // Image effects are enabled only for a frame that holds an image, and receive that
            // image's ToolMorph.
            if(cadreSelectionne != null && cadreSelectionne.ImageSource != null)
                this.ucImageEffects.SetEffectsPossible(true, cadreSelectionne.ImageSource.ImageMorphee);
            else
                this.ucImageEffects.SetEffectsPossible(false, null);

            // Bring-to-front is allowed for a frame without data or one that is not a background;
            // undo needs a non-empty frame history; rotation needs a frame that is not fixed;
            // deletion is decided by UserControlPagePointer.IsCadreDeletable.
            this.ucCadreEffects.ForegroundPossible = cadreSelectionne != null && (cadreSelectionne.CadreData == null || !cadreSelectionne.CadreData.CadreArrierePlan);
            ucCadreEffects.AnnulerEffetCadrePossible = cadreSelectionne != null && !cadreSelectionne.HistoriqueEstVide;
            ucCadreEffects.RotationCadrePossible = cadreSelectionne != null && !cadreSelectionne.IsCadreFixed;
            ucCadreEffects.SuppressionCadrePossible = cadreSelectionne != null && UserControlPagePointer.IsCadreDeletable(this.cadreSelectionne);
        }

        /// <summary>
        /// Brings the panel in line with the user's choice and changes it only when it differs,
        /// since each change also relays out the page.
        /// </summary>
        private void UpdateSelectPanelVisibility()
        {
            if (_panneauSelectionMasqueParConso)
            {
                if (this.IsPanneauSelectionVisible)
                    SetSelectPanelVisibility(Visibility.Hidden);
            }
            else
            {
                if (!this.IsPanneauSelectionVisible)
                    SetSelectPanelVisibility(Visibility.Visible);
            }
        }

        /// <summary>
        /// Shows or hides the panel together with its grid column; when hidden the toggle button is
        /// mirrored with ScaleX -1 and its column widens from 10 to 32. Any other Visibility value
        /// changes nothing but still triggers the relayout.
        /// </summary>
        private void SetSelectPanelVisibility(System.Windows.Visibility visibility)
        {
            if (visibility == System.Windows.Visibility.Visible)
            {
                ucPanneauSelectionImages.Visibility = System.Windows.Visibility.Visible;
                this.colDefPanneauSelection.Width = GridLength.Auto;
                this.colDefPanneauSelection.MaxWidth = Double.PositiveInfinity;
                this.scaleBtnVisuPanneauSelectionFondsEtImages.ScaleX = 1;
                this.btnVisuPanneauSelectionFondsEtImage.Margin = new Thickness(-20, 0, 0, 0);
                this.colDefBtnPanneauSelection.Width = new GridLength(10.0);
            }

            if (visibility == System.Windows.Visibility.Hidden)
            {
                ucPanneauSelectionImages.Visibility = System.Windows.Visibility.Hidden;
                this.colDefPanneauSelection.Width = new GridLength(0);
                this.colDefPanneauSelection.MaxWidth = 0;
                this.scaleBtnVisuPanneauSelectionFondsEtImages.ScaleX = -1;
                this.btnVisuPanneauSelectionFondsEtImage.Margin = new Thickness(0);
                this.colDefBtnPanneauSelection.Width = new GridLength(32);
            }

            // The size handler is called directly to move the floating panels after the column
            // change; it does not read its arguments, so null is passed for both.
            Page_SizeChanged(null, null);
        }
        #endregion
        #region INTERFACE_IMPLEMENTATION
        public bool HasSpecificMenuHandler()
        {
            // The menu handler exists only between a completed load and unload.
            return (this._menuHandler != null);
        }

        public MenuHandler GetSpecificMenuHandler()
        {
            return this._menuHandler;
        }

        #endregion
        #region METHODS_PRIVATE
        /// <summary>
        /// Linear search over the pages for the one whose Cadres holds the frame; returns null when
        /// no page holds it.
        /// </summary>
        private UCPageAlbum GetPageAlbum(UCCadrePageAlbum cadre)
        {
            foreach (System.Windows.Controls.UserControl objPage in pagesTemplate)
            {
                if (objPage is UCPageAlbum)
                {
                    UCPageAlbum page = objPage as UCPageAlbum;
                    if (page.Cadres.Contains(cadre))
                        return page;
                }

            }
            return null;
        }
        #endregion
        #region EVENT_METHOD
        /// <summary>
        /// Init de la page
        /// </summary>
        private void pageCompositionTemplate_Loaded(object sender, RoutedEventArgs e)
        {
            // Both navigation buttons are wrapped in DebounceButtonLock objects for the whole
            // load; they are disposed when the block ends, also after the catch path.
            using (new DebounceButtonLock(this.btnSuivant))
            using (new DebounceButtonLock(this.btnPrecedent))
            {
                // The hide preference starts from the panel's visibility as declared in the
                // markup.
                _panneauSelectionMasqueParConso = !IsPanneauSelectionVisible;
                // Mode borne
                if (App.MODE == ParamHelper.ApplicationTarget.BORNE)
                {
                    // In BORNE mode logo and header are hidden and the banner row shrinks to 5; in
                    // the other mode redirectcontrol is hidden and the logo loaded.
                    imgLogo.Visibility = Visibility.Hidden;
                    Header.Visibility = Visibility.Hidden;
                    rowBandeau.Height = new GridLength(5d);
                    BtnOtherPage.MaxHeight = 42;

                }
                else
                { // mode stand
                    redirectcontrol.Visibility = Visibility.Hidden;
                    App.ExeLogoLoad(this.imgLogo);
                }

                // When the DataContext is not a CommandeContext, page generation is skipped but
                // translation, menus, panels and the timer are still set up.
                CommandeContext data = this.DataContext as CommandeContext;
                try
                {

                    if (data != null)
                    {
                        //on a ete envoyé de la paage de choix d'un fond de template

                        AlbumHelper.ChargerImages();

                        // Without a template the first entry of
                        // App.ENVIRONNEMENT.TemplatesZenrotix is taken; an empty list throws here
                        // and ends in the outer catch, which returns to the previous step.
                        if (data.Template == null)
                            //il faut au moins un template (GD, CL/PF) donc on prend le premier
                            data.Template = App.ENVIRONNEMENT.TemplatesZenrotix[0];
                        // Frames are regenerated when there are none or
                        // GenerationTemplateNecessaire is set; otherwise frames from an earlier
                        // visit are reused. A failure in FillTemplate is logged and loading goes
                        // on with whatever frames exist.
                        if (data.CadresTemplate == null || data.CadresTemplate.Count == 0 || data.GenerationTemplateNecessaire)
                        {
                            //regenerer les cadres a partir du fond choisi ou du template d'origine (prise en compte du changement de taille de papier)
                            try
                            {
                                data.FillTemplate();
                            }
                            catch (Exception eAlbum)
                            {
                                App.SendExceptionToWebServiceLog(eAlbum);
                                App.LOGGER.Debug("PageCompositionTemplate : EXCEPTION LORS DE LA GENERATION (FillTemplate)", eAlbum);
                            }
                        }

                        //generer les pages a afficher
                        pagesTemplate = AlbumHelper.CreateTemplatesPages(data);

                        // Affecte à l'ObservableCollection, la propriété ObjectInstance d'un 
                        // ObjectDataProvider 
                        System.Windows.Data.ObjectDataProvider odp = this.FindResource("pagesTemplate") as System.Windows.Data.ObjectDataProvider;
                        // The generated collection replaces the one Init installed; the resource
                        // must point at it for the book to show these pages.
                        odp.ObjectInstance = pagesTemplate;

                        myBook.DisablePageCorners();

                        // Without recto-verso the back page cannot be reached by the button,
                        // though PageUp and PageDown still call AnimateToOtherPage.
                        if (!data.TirageSelectionne.TemplateRectoVerso)
                        { // Si le template ne peux pas être recto/verso, on cache le bouton de changement de page
                            this.BtnOtherPage.Visibility = System.Windows.Visibility.Hidden;
                        }
                        // The book is 2 units larger than the template in each direction: a 600 by
                        // 400 template gives 602 by 402.
                        this.myBook.Width = data.TailleTemplate.Width + 2.0;
                        this.myBook.Height = data.TailleTemplate.Height + 2.0;

                        // Une holder page de l'album ne servira pas, cette page n'est pas affichée dans les UCPageAlbum
                        myBook.CurrentPage = BookCurrentPage.Avant;
                        myBook.ShowPageOnFullSpace();

                        // The first item is cast to UCPageAlbum, so it must be a page; otherwise
                        // the cast throws and the outer catch returns to the previous step.
                        pageSelectionnee = (UCPageAlbum)pagesTemplate[0];

                        // Only page items are wired; pageEventUnregister on unload walks the same
                        // items.
                        foreach (object objpage in pagesTemplate)
                        {
                            if (objpage is UCPageAlbum)
                            {
                                pageEventRegister(objpage as UCPageAlbum);
                            }
                        }
                        // Sheet changes update the selected page and clear selections; the handler
                        // is removed on unload.
                        this.myBook.CurrentSheetIndexChanged += new RoutedEventHandler(myBook_CurrentSheetIndexChanged);

                        // Decoration images are loaded and shown in the panel only when
                        // AlbumHelper has some.
                        if (AlbumHelper.ListeImagesDeco != null && AlbumHelper.ListeImagesDeco.Count > 0)
                        {
                            AlbumHelper.ChargerImagesDeco();
                            this.ucPanneauSelectionImages.InitializeImagesDeco();
                            this.ucPanneauSelectionImages.ShowImagesDeco = true;
                        }
                        else
                        {
                            this.ucPanneauSelectionImages.ShowImagesDeco = false;
                        }
                    }
                    // Translation runs even when no order data was present.
                    Translate();
                    // Mise en place du gestionnaire de menu
                    _menuHandler = new MenuHandler();
                    _menuHandler.Home = new MenuHandler.MenuItemHandler(HomeHandler);
                    _menuHandler.Archives = new MenuHandler.MenuItemHandler(ArchivesHandler);
                    _menuHandler.Closing = new MenuHandler.WindowClosingHandler(WindowClosing);

                    Header.ArchivesMenuVisible = System.Windows.Visibility.Visible;
                    Header.ArchivesMenuEnabled = true;
                    Header.DiaporamaMenuVisible = System.Windows.Visibility.Hidden;
                    // ShowPopUps runs with no frame selected yet, so it wires all tool panels and
                    // leaves only the image effects panel visible.
                    ShowPopUps();
                    ShowPopUpPage();
                    // From here the timer polls each second until it can select the first drive.
                    this._TimerSurveillanceCopie.Start();
                }
                catch (Exception objEx)
                {
                    // Any failure during load is logged, sent to the web service log and shown,
                    // then the previous step is raised through btnPrecedent_Click, which also
                    // writes the current frames back into CommandeData.
                    App.LOGGER.Debug("PageCompositionTemplate : EXCEPTION DANS L EVENEMENT LOAD (PageCompositionTemplate) ", objEx);
                    App.SendExceptionToWebServiceLog(objEx);
                    MessageBox.Show(App.TRANSLATOR.GetTranslation("App.Message.InfoErreurInitialisationAucuneDonnee"), App.TRANSLATOR.GetTranslation("App.Message.TitreErreurInitialisationAucuneDonnee"), MessageBoxButton.OK, MessageBoxImage.Error);
                    //Revenir a la page de choix d'un template ou d'un template 2x2
                    btnPrecedent_Click(null, null);

                }
            }
        }

        //execute quand on ajoute ou retire un element a la liste des cadres d'une page
        private void ucPage_CadresCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Keeps CadreChanged subscriptions in step with the frame list: frames added later get
            // the handler and removed frames lose it. A Move, as used by the layer-order handlers,
            // leaves existing subscriptions untouched.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (object objCadre in e.NewItems)
                {
                    UCCadrePageAlbum cadre = objCadre as UCCadrePageAlbum;
                    if (cadre != null)
                        cadre.CadreChanged += new RoutedEventHandler(cadre_CadreChanged);
                }
            }
            if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                foreach (object objCadre in e.OldItems)
                {
                    UCCadrePageAlbum cadre = objCadre as UCCadrePageAlbum;
                    if (cadre != null)
                        cadre.CadreChanged -= new RoutedEventHandler(cadre_CadreChanged);
                }
            }
        }
        /// <summary>
        /// A newly selected page becomes pageSelectionnee and deselecting the current one clears
        /// it; deselecting another page changes nothing. The add-frame panel is refreshed only when
        /// the selection actually changed.
        /// </summary>
        private void PageCompositionTemplate_IsSelectedChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            if (sender is UCPageAlbum)
            {
                UCPageAlbum page = sender as UCPageAlbum;
                bool isselectionchanged = false;
                if (page.IsSelected)
                {
                    this.pageSelectionnee = page;
                    isselectionchanged = true;
                }
                else if (this.pageSelectionnee == page)
                {
                    this.pageSelectionnee = null;
                    isselectionchanged = true;
                }
                if (isselectionchanged)
                    this.ShowPopUpPage();
            }
        }

        /// <summary>
        /// While true, cadreSelectionne_Focus does nothing, so keyboard focus is not pulled onto
        /// the frame during a rotation or an arrow-button move; the start and end methods below set
        /// and clear it.
        /// </summary>
        private bool m_cadreSelectionne_noFocus = false;

        private void cadreSelectionne_Focus()
        {
            if (m_cadreSelectionne_noFocus)
                return;
            // Focusable is forced on because Focus has no effect on an element that cannot take
            // focus; cadreSelectionne must be set when this runs.
            this.cadreSelectionne.Focusable = true;
            this.cadreSelectionne.Focus();

            this.effetLightControlHide();
        }

        private void cadreSelectionne_NoFocusStart()
        {
            this.m_cadreSelectionne_noFocus = true;
        }
        private void cadreSelectionne_NoFocusEnd()
        {
            this.m_cadreSelectionne_noFocus = false;
        }

        /// <summary>
        /// True while the zoom slider is being synchronized with a newly selected or changed frame,
        /// so ZoomChanged does not feed that value back into AdjustZoom.
        /// </summary>
        private bool CadreSelectionChanged_Init = false;
        /// <summary>
        /// Runs for a change of any frame on any page, not just the selected one; with no selection
        /// it only refreshes the panels. Otherwise the slider is resynced, the panels rebound and
        /// laid out so their positions are final, the cursor optionally moved, and focus returned
        /// to the selected frame.
        /// </summary>
        private void cadre_CadreChanged(object sender, RoutedEventArgs e)
        {
            if (this.ucCadreEffects != null)
            {
                if (this.cadreSelectionne == null)
                {
                    this.ShowPopUps();
                    return;
                }
                this.CadreSelectionChanged_Init = true;
                this.ucPositionZoom.sldZoom.Value = this.cadreSelectionne.ActualZoom;
                this.ShowPopUps();

                this.ucCadreEffects.UpdateLayout();
                this.ucImageEffects.UpdateLayout();
                this.canvasAlbum.UpdateLayout();
                if (this._UCCIEffectsElementSelectionne != null)
                {
                    Zenrotix.TelriTia.Tools.WpfUtil.SetCursorPosOnElement(this._UCCIEffectsElementSelectionne);
                    this._UCCIEffectsElementSelectionne = null;
                }
                this.CadreSelectionChanged_Init = false;
                this.cadreSelectionne_Focus();
            }
        }

        /// <summary>
        /// Changement de feuille affichée (recto / verso)
        /// </summary>
        private void myBook_CurrentSheetIndexChanged(object sender, RoutedEventArgs e)
        {
            // Any render transform on the album view is dropped, then frame and page selection are
            // cleared so no panel stays bound to a frame on the side being hidden.
            this.viewBoxAlbum.RenderTransform = null;

            if (this.cadreSelectionne != null && this.cadreSelectionne.IsSelected == true)
            {
                this.cadreSelectionne.IsSelected = false;
            }

            if (this.pageSelectionnee != null)
            {
                this.pageSelectionnee.IsSelected = false;
            }

            // Sheet 0 is the front (item 0) and any other index the back (item 1), so a back sheet
            // requires at least two items in pagesTemplate.
            if (this.myBook.CurrentSheetIndex == 0)
            {
                this.myBook.CurrentPage = BookCurrentPage.Avant;
                this.pageSelectionnee = (UCPageAlbum)pagesTemplate[0];
                return;
            }

            this.myBook.CurrentPage = BookCurrentPage.Arriere;
            this.pageSelectionnee = (UCPageAlbum)pagesTemplate[1];
        }

        /// <summary>
        /// Reacts to a change in a page's frame selection. In BORNE mode the virtual keyboard is
        /// closed and the selection panel restored first. Exactly one selected frame becomes
        /// cadreSelectionne, deselecting the previous one, and a text frame in BORNE mode opens the
        /// keyboard on its text box and hides the selection panel. Two or more selected frames
        /// leave cadreSelectionne as it was.
        /// </summary>
        private void ucPage_SelectionChanged(object sender, RoutedEventArgs e)
        {
            UCPageAlbum srcPage = sender as UCPageAlbum;

            if (App.MODE == ParamHelper.ApplicationTarget.BORNE)
            {
                if (this.ucClavier.IsVisible)
                {
                    ucClavier.HideClavier();
                    colClavier.Width = new GridLength(0.0);
                }

                UpdateSelectPanelVisibility();
            }
            // Only the page that owns the current frame can clear it; an empty selection on
            // another page is ignored.
            if (srcPage.Selection.Count == 0 && this.cadreSelectionne != null && srcPage.Cadres.Contains(this.cadreSelectionne))
            {
                this.cadreSelectionne = null;
                this.ShowPopUps();
                return;
            }

            if (srcPage != null && srcPage.Selection.Count == 1)
            {
                // The previous frame is deselected only if it is a different frame that is still
                // marked selected.
                if (this.cadreSelectionne != null && this.cadreSelectionne.IsSelected && this.cadreSelectionne != srcPage.Selection[0])
                    this.cadreSelectionne.IsSelected=false;
                this.cadreSelectionne = srcPage.Selection[0];

                if (App.MODE == ParamHelper.ApplicationTarget.BORNE && this.cadreSelectionne.CadreData.ContentType == CadreAlbumData.CadreType.Text)
                {
                    this.ucClavier.GetClavier(VirtualKeyBoard.CLEF_CLAVIER.ALPHANUMERIQUE, this.cadreSelectionne.txt);
                    // A star width gives the keyboard column the remaining space.
                    this.colClavier.Width = Zenrotix.TelriTia.Tools.WpfUtil.GridLengthFromString("*");
                    SetSelectPanelVisibility(Visibility.Hidden);
                }
                this.CadreSelectionChanged_Init = true;
                this.ShowPopUps();
                this.ucCadreEffects.UpdateLayout();
                this.ucImageEffects.UpdateLayout();
                this.canvasAlbum.UpdateLayout();
                if (this._UCCIEffectsElementSelectionne != null)
                {
                    Zenrotix.TelriTia.Tools.WpfUtil.SetCursorPosOnElement(this._UCCIEffectsElementSelectionne);
                    this._UCCIEffectsElementSelectionne = null;
                }
                this.CadreSelectionChanged_Init = false;

                this.cadreSelectionne_Focus();
            }
        }

        //Surveille le montage d'un volume externe
        private DispatcherTimer _TimerSurveillanceCopie;
        /// <summary>
        /// Waits until the page is visible and the image panel is loaded, then selects the first
        /// drive once and stops; earlier ticks return without stopping, so it retries every second.
        /// </summary>
        private void _TimerSurveillanceCopie_Tick(object sender, EventArgs e)
        {
            if (!this.IsVisible || !this.ucPanneauSelectionImages.IsLoaded)
                return;
            //on selectionne le premier drive
            this.ucPanneauSelectionImages.ucDirList.SelectFirstDrive();
            this._TimerSurveillanceCopie.Stop();
        }

        /// <summary>
        /// Order matters: ClearEvents detaches handlers and stops the timer,
        /// RefreshCommandeTemplateCadres copies frames into CommandeData, and only then is the step
        /// event raised for the process controller.
        /// </summary>
        private void btnPrecedent_Click(object sender, RoutedEventArgs e)
        {
            this.ClearEvents();
            this.RefreshCommandeTemplateCadres();
            RaiseEvent(new RoutedEventArgs(ProcessController.AbstractProcessController.PreviousStepEvent));
        }

        private void btnSuivant_Click(object sender, RoutedEventArgs e)
        {
            // Header and inner grid are disabled before moving on so nothing can be edited while
            // the next step takes over; nothing here enables them again.
            this.Header.IsEnabled = false;
            this.grdInterne.IsEnabled = false;
            this.ClearEvents();
            this.RefreshCommandeTemplateCadres();
            RaiseEvent(new RoutedEventArgs(ProcessController.AbstractProcessController.NextStepEvent));
        }

        /// <summary>
        /// Flips to the other side; myBook_CurrentSheetIndexChanged then clears selections and
        /// switches pageSelectionnee.
        /// </summary>
        private void BtnOtherPage_Click(object sender, RoutedEventArgs e)
        {
            //on passe a l'autre page
            this.myBook.AnimateToOtherPage(1000);
        }

        /// <summary>
        /// Also called directly with null arguments and never reads them; the frame panels are
        /// repositioned only while the frame effects panel is visible.
        /// </summary>
        private void Page_SizeChanged(object sender, SizeChangedEventArgs e)
        {                       
            // On redessine les popup à un autre endroit
            this.UpdateLayout();
            if (this.ucCadreEffects != null && this.ucCadreEffects.Visibility == System.Windows.Visibility.Visible)
                UpdatePopUpsPosition();
            if (this.ucAddCadres != null)
                UpdatePopUpPagePosition();
        }

        private void pageCompositionTemplate_KeyUp(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Begins an interactive rotation of a movable frame; focus moves are suppressed until
        /// EndRotateCadre arrives.
        /// </summary>
        private void ucCIEffects_StartRotateCadre(object sender, RoutedEventArgs e)
        {
            if (this.cadreSelectionne != null && !this.cadreSelectionne.IsCadreFixed)
            {
                this.cadreSelectionne_NoFocusStart();
                this.cadreSelectionne.StartRotateCadre();
            }
        }

        private void ucCIEffects_EndRotateCadre(object sender, RoutedEventArgs e)
        {
            if (this.cadreSelectionne != null && !this.cadreSelectionne.IsCadreFixed)
            {
                // Once the rotation ends the undo button follows the frame history.
                this.cadreSelectionne.EndRotateCadre();
                this.ucCadreEffects.AnnulerEffetCadrePossible = !this.cadreSelectionne.HistoriqueEstVide;
                this.cadreSelectionne_NoFocusEnd();
            }
        }

        /// <summary>
        /// The 90 degree turn is wrapped in StartRotateCadre and EndRotateCadre so it forms one
        /// step. C# % keeps the sign, so the angle stays within (-360, 360): from 30 a left turn
        /// gives -60, and from -300 it gives -390 % 360 = -30.
        /// </summary>
        private void ucCIEffects_RotateCadreLeft90(object sender, RoutedEventArgs e)
        {
            if (this.cadreSelectionne != null && !this.cadreSelectionne.IsCadreFixed)
            {
                this.cadreSelectionne.StartRotateCadre();
                this.cadreSelectionne.Rotate_Container((this.cadreSelectionne.AngleRotationCadre - 90.0) % 360.0);
                this.cadreSelectionne.EndRotateCadre();
                this.ucCadreEffects.AnnulerEffetCadrePossible = !this.cadreSelectionne.HistoriqueEstVide;
            }
        }
        /// <summary>
        /// From 300 a right turn gives 390 % 360 = 30.
        /// </summary>
        private void ucCIEffects_RotateCadreRight90(object sender, RoutedEventArgs e)
        {
            if (this.cadreSelectionne != null && !this.cadreSelectionne.IsCadreFixed)
            {
                this.cadreSelectionne.StartRotateCadre();
                this.cadreSelectionne.Rotate_Container((this.cadreSelectionne.AngleRotationCadre + 90.0) % 360.0);
                this.cadreSelectionne.EndRotateCadre();
                this.ucCadreEffects.AnnulerEffetCadrePossible = !this.cadreSelectionne.HistoriqueEstVide;
            }
        }

        /// <summary>
        /// One-degree step with the same wrap: from 0 repeated left steps give -1, -2 and so on
        /// down to -359, and the next one gives -360 % 360 = 0.
        /// </summary>
        private void ucCIEffects_RotateCadreLeft(object sender, RoutedEventArgs e)
        {
            if (this.cadreSelectionne != null && !this.cadreSelectionne.IsCadreFixed)
            {
                this.cadreSelectionne.Rotate_Container((this.cadreSelectionne.AngleRotationCadre - 1.0) % 360.0);
            }
        }
        private void ucCIEffects_RotateCadreRight(object sender, RoutedEventArgs e)
        {
            if (this.cadreSelectionne != null && !this.cadreSelectionne.IsCadreFixed)
            {
                this.cadreSelectionne.Rotate_Container((this.cadreSelectionne.AngleRotationCadre + 1.0) % 360.0);
                this.ucCadreEffects.AnnulerEffetCadrePossible = !this.cadreSelectionne.HistoriqueEstVide;
            }
        }

        /// <summary>
        /// Undoes the frame's last operation and turns the undo button off once the history is
        /// empty.
        /// </summary>
        private void ucCIEffects_CancelEffetCadre(object sender, RoutedEventArgs e)
        {
            if (this.cadreSelectionne != null && !this.cadreSelectionne.IsCadreFixed)
            {
                this.cadreSelectionne.AnnulerDerniereOperation();
                this.ucCadreEffects.AnnulerEffetCadrePossible = !this.cadreSelectionne.HistoriqueEstVide;
            }
        }

        /// <summary>
        /// Asks for confirmation, then removes the frame's image from the order, marks that image
        /// as no longer used in the panel, and removes the frame from its page, which through
        /// CollectionChanged also detaches CadreChanged.
        /// </summary>
        private void ucCIEffects_DeleteCadre(object sender, RoutedEventArgs e)
        {
            if (cadreSelectionne == null)
                return;

            // The frame is kept in a local because imageUsedUpdate with a null frame deselects the
            // current frame and sets cadreSelectionne to null before the removal.
            UCCadrePageAlbum cadreASupprimer = cadreSelectionne;
            UCPageAlbum pageA = GetPageAlbum(cadreASupprimer);
            MessageBoxResult mr = MessageBox.Show(App.TRANSLATOR.GetTranslation("App.Message.InfoConfirmationSuppressionCadre"), App.TRANSLATOR.GetTranslation("App.Message.TitreConfirmationSuppressionCadre"), MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (mr == MessageBoxResult.No)
                return;
            if (cadreASupprimer.CadreData != null)
            {
                CadreAlbumData cad = cadreASupprimer.CadreData;
                CommandeData.RemoveCadreImageTemplate(cad, cadreASupprimer.ImageSource);
                imageUsedUpdate(null, cadreASupprimer.ImageSource, ImageUsedCtx.Replace);
            }
            if (cadreASupprimer.IsSelected)
                cadreASupprimer.IsSelected = false;
            pageA.Cadres.Remove(cadreASupprimer);
        }
        /// <summary>
        /// Arrow-button moves shift the frame by one unit and suppress focus moves until MoveDone;
        /// fixed frames have the position panel hidden, so these buttons are not reachable for
        /// them.
        /// </summary>
        private void ucCIEffects_MoveUp(object sender, RoutedEventArgs e)
        {
            if (this.cadreSelectionne == null)
                return;

            this.cadreSelectionne_NoFocusStart();
            cadreSelectionne.VectMoveContainer(0, -1);
        }

        private void ucCIEffects_MoveDown(object sender, RoutedEventArgs e)
        {
            if (this.cadreSelectionne == null)
                return;

            this.cadreSelectionne_NoFocusStart();
            cadreSelectionne.VectMoveContainer(0, 1);
        }

        private void ucCIEffects_MoveLeft(object sender, RoutedEventArgs e)
        {
            if (this.cadreSelectionne == null)
                return;

            this.cadreSelectionne_NoFocusStart();
            cadreSelectionne.VectMoveContainer(-1, 0);
        }

        private void ucCIEffects_MoveRight(object sender, RoutedEventArgs e)
        {
            if (this.cadreSelectionne == null)
                return;

            this.cadreSelectionne_NoFocusStart();
            cadreSelectionne.VectMoveContainer(1, 0);
        }

        /// <summary>
        /// Reached when the arrow-button move finishes; focus may move to the frame again.
        /// </summary>
        private void ucCIEffects_MoveDone(object sender, RoutedEventArgs e)
        {
            //si on est ici c'est que le deplacement du cadre est finissant
            this.cadreSelectionne_NoFocusEnd();
        }

        #region KEY_BOARD
        /// <summary>
        /// Handles arrow and page keys at page level unless the event is already handled or focus
        /// is in a text box, combo box, tree or list, where those keys keep their usual meaning.
        /// Arrows move a movable selected frame by one unit and mark the event handled; PageUp and
        /// PageDown flip to the other side.
        /// </summary>
        private void pageCompositionTemplate_PreviewKeyDown(object sender, KeyEventArgs e)
        {

            // Gestion des touches sur la page (elles sont attrapées ici)

            if (e.Handled) // C'est déjà traité
                return;

            UIElement oFoccused = Keyboard.FocusedElement as UIElement;

            if (oFoccused is System.Windows.Controls.TextBox || oFoccused is System.Windows.Controls.ComboBox || oFoccused is System.Windows.Controls.TreeView || oFoccused is System.Windows.Controls.TreeViewItem || oFoccused is System.Windows.Controls.ListView || oFoccused is System.Windows.Controls.ListViewItem)
                return;

            switch (e.Key)
            {
                case Key.Left:
                        // With no frame or a fixed frame the key is left unhandled for other
                        // controls.
                        if (this.cadreSelectionne == null || this.cadreSelectionne.IsCadreFixed)
                            return;
                        e.Handled = true;
                        cadreSelectionne.VectMoveContainer(-1, 0);
                    return;

                case Key.Right:
                    if (cadreSelectionne == null || cadreSelectionne.IsCadreFixed)
                        return;
                        e.Handled = true;
                        cadreSelectionne.VectMoveContainer(1, 0);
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
                        cadreSelectionne.VectMoveContainer(0, 1);
                    break;

                // Both page keys flip the same way, since there are only two sides.
                case Key.PageUp:
                case Key.PageDown:
                    e.Handled = true;
                    this.myBook.AnimateToOtherPage(1000);
                    break;

            }
        }
        #endregion KEY_BOARD
        /// <summary>
        /// Effet image
        /// </summary>
        private void ucCIEffects_RotateImageLeft(object sender, RoutedEventArgs e)
        {
            // The image inside the frame turns by one degree with the same sign-keeping wrap as
            // frame rotation.
            this.effetLightControlHide();
            //on fait suivre l'evenement
            if (cadreSelectionne != null)
                cadreSelectionne.AngleRotationImage = (cadreSelectionne.AngleRotationImage - 1) % 360;
        }

        private void ucCIEffects_RotateImageRight(object sender, RoutedEventArgs e)
        {
            this.effetLightControlHide();
            if (cadreSelectionne != null)
                cadreSelectionne.AngleRotationImage = (cadreSelectionne.AngleRotationImage + 1) % 360;
        }

        /// <summary>
        /// Sends the frame to the bottom of the page's frame list, or just above a user-chosen
        /// background kept at index 0, and never moves that background itself. Example: with
        /// FondUtilisateur and frames [bg, A, B], sending B back gives [bg, B, A].
        /// </summary>
        private void ucCIEffects_Background(object sender, RoutedEventArgs e)
        {
            this.effetLightControlHide();
            if (cadreSelectionne != null)
            {
                UCPageAlbum page = GetPageAlbum(cadreSelectionne);
                int index = page.Cadres.IndexOf(cadreSelectionne);
                //ne pas descendre une image de fond choisie par l'utilisateur en dessous d'elle
                if (page.PageData.FondUtilisateur && index == 0)
                    return;
                int minIndex = page.PageData.FondUtilisateur ? 1 : 0;
                page.Cadres.Move(index, minIndex);
            }
        }
        /// <summary>
        /// Moves the frame to the end of the list; with [bg, A, B], bringing A forward gives [bg,
        /// B, A].
        /// </summary>
        private void ucCIEffects_Foreground(object sender, RoutedEventArgs e)
        {
            this.effetLightControlHide();
            if (cadreSelectionne != null)
            {
                UCPageAlbum page = GetPageAlbum(cadreSelectionne);
                int index = page.Cadres.IndexOf(cadreSelectionne);
                //ne pas deplacer une image de fond choisie par l'utilisateur
                if (page.PageData.FondUtilisateur && index == 0)
                    return;
                page.Cadres.Move(index, page.Cadres.Count - 1);
            }
        }

        /// <summary>
        /// Adds a text frame to the selected page; in BORNE mode the keyboard then opens on the
        /// text box of whatever frame is cadreSelectionne after the add.
        /// </summary>
        private void ucAddCadres_AddCadreTexte(object sender, RoutedEventArgs e)
        {
            UCPageAlbum page = this.pageSelectionnee;
            if (page == null || page.IsPageFixed)
                return;
            AddCadreTexte(page);
            if (App.MODE == ParamHelper.ApplicationTarget.BORNE)
            {
                ucClavier.GetClavier(VirtualKeyBoard.CLEF_CLAVIER.ALPHANUMERIQUE, this.cadreSelectionne.txt);
                colClavier.Width = Zenrotix.TelriTia.Tools.WpfUtil.GridLengthFromString("*");
            }
        }

        /// <summary>
        /// Adds an empty text frame to a page that is not fixed, applies the remembered text style,
        /// moves the selection to it and shows the adorner layer for it.
        /// </summary>
        private void AddCadreTexte(UCPageAlbum page)
        {
            if (page == null || page.IsPageFixed)
                return;
            UCCadrePageAlbum emptyCadreText = page.AddEmptyCadreText();
            InitializeNewEmptyCadreText(emptyCadreText);
            if (this.cadreSelectionne != null)
                this.cadreSelectionne.IsSelected=false;
            
            emptyCadreText.IsSelected = true;
            UserControlPagePointer.showAdornerLayer(page, emptyCadreText);
        }

        private void ucAddCadres_AddCadreImage(object sender, RoutedEventArgs e)
        {
            UCPageAlbum page = this.pageSelectionnee;
            AddCadreImage(page);
        }
        /// <summary>
        /// Same flow as for text frames but with an empty image frame and no style to apply.
        /// </summary>
        private void AddCadreImage(UCPageAlbum page)
        {
            if (page == null || page.IsPageFixed)
                return;
            UCCadrePageAlbum emptyCadre = page.AddEmptyCadre();
            if (this.cadreSelectionne != null)
                this.cadreSelectionne.IsSelected = false;

            emptyCadre.IsSelected = true;
            UserControlPagePointer.showAdornerLayer(page, emptyCadre);
        }
        //Cmd Images Deco
        private void ucPAEffects_AddCadreImage(object sender, RoutedEventArgs e)
        {
            // Same action as the add-frame panel's image button, used for the decoration images
            // command.
            UCPageAlbum page = this.pageSelectionnee;
            AddCadreImage(page);
        }

        //evenement du controle contenant les boutons de zoom
        private void ZoomChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            //Ajoute l'effet
            this.effetLightControlHide();
            // Ignored while the slider is being synchronized with a frame, so only user changes
            // adjust the zoom.
            if (this.cadreSelectionne != null && !this.CadreSelectionChanged_Init)
                this.cadreSelectionne.AdjustZoom(e.NewValue);
        }

        //Image
        private void ucCIEffects_RotateImageLeft90(object sender, RoutedEventArgs e)
        {
            // A left quarter turn is done as a 270 degree rotation of the image in its ToolMorph;
            // undo is enabled only when the ToolMorph keeps history, and RotationDoneEvent is
            // raised on the image panel.
            this.effetLightControlHide();
            if (this.cadreSelectionne != null && this.cadreSelectionne.ImageSource != null)
            {
                ToolMorph cmLocalUser = this.cadreSelectionne.ImageSource.ImageMorphee;
                if (cmLocalUser == null)
                    return;
                if (cmLocalUser.ImageActuelle == null)
                    return;
                cmLocalUser.Rotation270();
                if (cmLocalUser.Historique)
                    this.ucImageEffects.AnnulerEffetImagePossible = true;
                e.Handled = true;
                RoutedEventArgs e1 = new RoutedEventArgs(UCImageEffects.RotationDoneEvent);
                this.ucImageEffects.RaiseEvent(e1);
            }
        }
        /// <summary>
        /// Same as the left quarter turn but with Rotation90.
        /// </summary>
        private void ucCIEffects_RotateImageRight90(object sender, RoutedEventArgs e)
        {
            this.effetLightControlHide();
            if (this.cadreSelectionne != null && this.cadreSelectionne.ImageSource != null)
            {
                ToolMorph cmLocalUser = this.cadreSelectionne.ImageSource.ImageMorphee;
                if (cmLocalUser == null)
                    return;
                if (cmLocalUser.ImageActuelle == null)
                    return;
                cmLocalUser.Rotation90();
                if (cmLocalUser.Historique)
                    this.ucImageEffects.AnnulerEffetImagePossible = true;
                e.Handled = true;
                RoutedEventArgs e1 = new RoutedEventArgs(UCImageEffects.RotationDoneEvent);
                this.ucImageEffects.RaiseEvent(e1);
            }
        }

        /// <summary>
        /// Once black and white is applied its button is turned off, so the button follows the
        /// ToolMorph state.
        /// </summary>
        private void ucCIEffects_NoirEtBlanc(object sender, RoutedEventArgs e)
        {
            this.effetLightControlHide();
            if (this.cadreSelectionne != null && this.cadreSelectionne.ImageSource != null)
            {
                ToolMorph cmLocalUser = this.cadreSelectionne.ImageSource.ImageMorphee;
                if (cmLocalUser == null)
                    return;
                if (cmLocalUser.ImageActuelle == null)
                    return;
                cmLocalUser.AppliquerNoirEtBlanc();
                if (cmLocalUser.Historique)
                    this.ucImageEffects.AnnulerEffetImagePossible = true;
                this.ucImageEffects.NoirEtBlancPossible = !cmLocalUser.NoirEtBlanc;
                e.Handled = true;
            }
        }
        /// <summary>
        /// Same pattern as black and white, with the sepia state driving its button.
        /// </summary>
        private void ucCIEffects_Sepia(object sender, RoutedEventArgs e)
        {
            this.effetLightControlHide();
            if (this.cadreSelectionne != null && this.cadreSelectionne.ImageSource != null)
            {
                ToolMorph cmLocalUser = this.cadreSelectionne.ImageSource.ImageMorphee;
                if (cmLocalUser == null)
                    return;
                if (cmLocalUser.ImageActuelle == null)
                    return;
                cmLocalUser.AppliquerSepia();
                if (cmLocalUser.Historique)
                    this.ucImageEffects.AnnulerEffetImagePossible = true;
                this.ucImageEffects.SepiaPossible = !cmLocalUser.Sepia;
                e.Handled = true;
            }
        }
        /// <summary>
        /// While lightness is not the last effect, the default from settings is applied first,
        /// converted from percent to 0-255: a setting of 50 gives 50 * 255 / 100.0 = 127.5, cast to
        /// 127. The slider then opens at the ToolMorph's current lightness.
        /// </summary>
        private void ucCIEffects_Lightness(object sender, RoutedEventArgs e)
        {
            this.effetLightControlHide();
            if (this.cadreSelectionne != null && this.cadreSelectionne.ImageSource != null)
            {
                ToolMorph cmLocalUser = this.cadreSelectionne.ImageSource.ImageMorphee;
                if (cmLocalUser == null)
                    return;
                if (cmLocalUser.ImageActuelle == null)
                    return;
                if (!cmLocalUser.LastIsLightness)
                    cmLocalUser.AppliquerLightness((int)(TelriTia.Properties.Settings.Default.LIGHTNESS_DEFAULT * 255 / 100.0));
                this.effetLightControlShow(cmLocalUser.LightnessValue);
                if (cmLocalUser.Historique)
                    this.ucImageEffects.AnnulerEffetImagePossible = true;
                // The lightness button follows LightnessLocked from the ToolMorph.
                this.ucImageEffects.LightnessPossible = !cmLocalUser.LightnessLocked;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Undo is turned off when there is no image, no history or an empty history; otherwise the
        /// last effect is undone and the undo, black and white and sepia buttons follow the
        /// restored state.
        /// </summary>
        private void ucCIEffects_CancelEffetImage(object sender, RoutedEventArgs e)
        {
            this.effetLightControlHide();
            if (this.cadreSelectionne != null && this.cadreSelectionne.ImageSource != null)
            {
                ToolMorph cmLocalUser = this.cadreSelectionne.ImageSource.ImageMorphee;
                if (cmLocalUser == null || cmLocalUser.ImageActuelle == null)
                {
                    this.ucImageEffects.AnnulerEffetImagePossible = false;
                    return;
                }
                if (!cmLocalUser.Historique || cmLocalUser.HistoriqueEstVide)
                {
                    this.ucImageEffects.AnnulerEffetImagePossible = false;
                    return;
                }
                cmLocalUser.AnnulerDernierEffet();
                this.ucImageEffects.AnnulerEffetImagePossible = !cmLocalUser.HistoriqueEstVide;
                this.ucImageEffects.NoirEtBlancPossible = !cmLocalUser.NoirEtBlanc;
                this.ucImageEffects.SepiaPossible = !cmLocalUser.Sepia;
                e.Handled = true;
            }
        }

        private void ucCIEffects_DeleteImage(object sender, RoutedEventArgs e)
        {
        }
        #endregion
                
        //affichage ou masquage du panneau de selection des fonds et images
        private void btnVisuPanneauSelectionFondsEtImage_Click(object sender, RoutedEventArgs e)
        {
            // Toggles the wish, then applies it.
            _panneauSelectionMasqueParConso = !_panneauSelectionMasqueParConso;
            UpdateSelectPanelVisibility();
        }

        /// <summary>
        /// lisere des frames
        /// </summary>

        private void ucLisereParam_ApplyLisereEvent(object sender, ApplyLisereEventArgs e)
        {
            // Copies the selected frame's border to other frames on its page or, for CurrentAlbum,
            // on every page that has frames; with ApplyParameters false each frame restores its
            // saved border instead. The model frame is skipped, as are background frames, image
            // frames with no image or with a decoration or page background image, and frames of
            // the other kind when TargetFrame is ImageFrame or TextFrame.
            if (cadreSelectionne == null)
                return;

            List<UCPageAlbum> pageList = new List<UCPageAlbum>();
            if (e.TargetContainer == ApplyLisereEventArgs.ContainerType.CurrentAlbum)
            {
                foreach (object objPage in pagesTemplate)
                {
                    if (objPage is UCPageAlbum)
                    {
                        UCPageAlbum page = objPage as UCPageAlbum;
                        if (page.Cadres.Count > 0)
                            pageList.Add(page);
                    }
                }
            }
            else
            {
                pageList.Add(GetPageAlbum(cadreSelectionne));
            }

            //on parcours les pages a traiter
            foreach(UCPageAlbum objPage in pageList)
            {
                //on parcours les cadres de la page
                foreach (UCCadrePageAlbum cadreItem in objPage.Cadres)
                {
                    if (cadreItem == cadreSelectionne) //on ne modifie pas le lisere du cadre qui sert de modele
                        continue;

                    if (cadreItem.CadreData != null && cadreItem.CadreData.CadreArrierePlan == true)
                        continue;


                    if (cadreItem.ContentType == UCCadrePageAlbum.CadreType.Image && (cadreItem.ImageSource == null || cadreItem.ImageSource.IsImageDeco || cadreItem.ImageSource.IsFondPage || cadreItem.ImageSource.IsFondPageGlobal))
                        continue;

                    if (e.TargetFrame == ApplyLisereEventArgs.FrameType.ImageFrame && cadreItem.ContentType != UCCadrePageAlbum.CadreType.Image)
                        continue;
                    
                    if (e.TargetFrame == ApplyLisereEventArgs.FrameType.TextFrame && cadreItem.ContentType != UCCadrePageAlbum.CadreType.Text)
                        continue;

                    // The previous border is saved before being overwritten so a later call with
                    // ApplyParameters false can restore it.
                    if (e.ApplyParameters)
                    {
                        //memoriser anciens parametres
                        cadreItem.SauverParametresLisere(this.cadreSelectionne);
                        //changer parametres
                        cadreItem.EpaisseurLisere = e.EpaisseurLisere;
                        cadreItem.CouleurLisere = e.CouleurLisere;
                    }
                    else
                    {
                        cadreItem.RestaurerParametresLisere();
                    }
                }
            }
        }

        #region LISERE_DRAG&DROP
        /// <summary>
        /// Drags the border panel while the left button is held. The new corner is the mouse
        /// position in the canvas minus the mouse offset inside the panel, plus the movement since
        /// the last event. Example: mouse at (300, 200), 20 and 10 inside the panel, previous mouse
        /// at (296, 198): Top = 190 + 2 = 192, Left = 280 + 4 = 284.
        /// </summary>
        private void ucLisereCadre_MouseMove(object sender, MouseEventArgs e)
        {
            // Deplacement du panneau de lisere tant que le bouton gauche est enfonce
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                ucLisereCadre.Cursor = Cursors.ScrollAll;

                // Store the new position.
                System.Windows.Point currentPosition = Mouse.GetPosition(canvasAlbum);

                // The first move of a drag only records the position, since there is no previous
                // point to measure from.
                if (_LastMousePosition != null)
                {                
                    Point leftButtonDownPoint = Mouse.GetPosition(ucLisereCadre);
                    double currentTop = currentPosition.Y - leftButtonDownPoint.Y;
                    double currentLeft = currentPosition.X - leftButtonDownPoint.X;
                    double ecartTop = currentPosition.Y - (double)_LastMousePosition.Value.Y;
                    double ecartLeft = currentPosition.X - (double)_LastMousePosition.Value.X;


                    Canvas.SetTop(ucLisereCadre, currentTop + ecartTop);
                    Canvas.SetLeft(ucLisereCadre, currentLeft + ecartLeft);
                }
                _LastMousePosition = currentPosition;
            }
            else
            {
                // Any move without the left button ends the drag and resets the stored position.
                ucLisereCadre.Cursor = Cursors.Hand;

                _LastMousePosition = null;
            }
            
        }
   
        #endregion

        #region EFFECT_LUMINOSITE
        /// <summary>
        /// Shows the brightness slider in place of the position panel; the visibility check keeps
        /// LightChanged from being attached twice.
        /// </summary>
        private void effetLightControlShow(int value)
        {
            if (ucLight.Visibility == Visibility.Visible)
                return;


            this.ucLight.LightChanged += ucCIEffects_LighEffetImageChanged;
            this.ucToolsPosition.Visibility = Visibility.Hidden;

            this.ucLight.Visibility = Visibility.Visible;
            this.ucLight.sldLight.Value = value;
        }

        /// <summary>
        /// Reverse of effetLightControlShow and a no-op when the slider is not shown, so callers
        /// invoke it freely. ucCadrePosition is the same control as ucToolsPosition, so after it is
        /// made visible its final visibility follows the frame: hidden with no frame or a fixed
        /// frame.
        /// </summary>
        private void effetLightControlHide()
        {
            if (ucLight.Visibility != Visibility.Visible)
                return;

            ucToolsPosition.Visibility = Visibility.Visible;

            this.ucLight.Visibility = Visibility.Hidden;
            ucCadrePosition.Visibility = this.cadreSelectionne == null || cadreSelectionne.IsCadreFixed ? Visibility.Hidden : Visibility.Visible;
            
            this.ucLight.LightChanged -= ucCIEffects_LighEffetImageChanged;
        }

        /// <summary>
        /// Applies the slider value cast to int as the lightness, so 127.8 becomes 127.
        /// </summary>
        private void ucCIEffects_LighEffetImageChanged(object sender, RoutedEventArgs e)
        {
            if (this.cadreSelectionne != null && this.cadreSelectionne.ImageSource != null)
            {
                ToolMorph cmLocalUser = this.cadreSelectionne.ImageSource.ImageMorphee;
                if (cmLocalUser == null)
                {
                    return;
                }
                if (cmLocalUser.ImageActuelle == null)
                    return;
                cmLocalUser.AppliquerLightness((int)ucLight.sldLight.Value);

                if (cmLocalUser.Historique)
                    this.ucImageEffects.AnnulerEffetImagePossible = true;
                this.ucImageEffects.LightnessPossible = !cmLocalUser.LightnessLocked;
                e.Handled = true;
            }
        }
        #endregion EFFECT_LUMINOSITE

#region PAGESEVENTS
        /// <summary>
        /// Attaches this page's handlers to a page control and to each frame it holds now; frames
        /// added later get CadreChanged through ucPage_CadresCollectionChanged, and
        /// pageEventUnregister removes the same set.
        /// </summary>
        private void pageEventRegister(UCPageAlbum ucPage)
        {
            ucPage.OnPageEventRegister(this);
            ucPage.IsSelectedChanged += PageCompositionTemplate_IsSelectedChanged;
            ucPage.SelectionChanged += this.ucPage_SelectionChanged;
            ucPage.Cadres.CollectionChanged += this.ucPage_CadresCollectionChanged;

            ucPage.dTarget.onTargetStatusChanged += dTarget_onTargetStatusChanged;

            foreach (UCCadrePageAlbum cadre in ucPage.Cadres)
                cadre.CadreChanged += new RoutedEventHandler(cadre_CadreChanged);
        }
        /// <summary>
        /// Mirror of pageEventRegister; the page is told last, after all handlers are removed.
        /// </summary>
        private void pageEventUnregister(UCPageAlbum ucPage)
        {
            ucPage.IsSelectedChanged -= PageCompositionTemplate_IsSelectedChanged;
            ucPage.SelectionChanged -= this.ucPage_SelectionChanged;
            ucPage.dTarget.onTargetStatusChanged -= dTarget_onTargetStatusChanged;
            if (ucPage.Cadres != null)
            {
                ucPage.Cadres.CollectionChanged -= ucPage_CadresCollectionChanged;
                foreach (UCCadrePageAlbum cadre in ucPage.Cadres)
                    cadre.CadreChanged -= new RoutedEventHandler(cadre_CadreChanged);
            }
            ucPage.OnPageEventUnregister(this);
        }

        #endregion PAGESEVENTS

        private void pageCompositionTemplate_Unloaded(object sender, RoutedEventArgs e)
        {
            // Bindings are cleaned, page handlers detached and references dropped while both
            // navigation buttons are wrapped in DebounceButtonLock; a failure is logged and
            // reported, and WPFclean still runs once more after the locks are released.
            using (new DebounceButtonLock(this.btnSuivant))
            using (new DebounceButtonLock(this.btnPrecedent))
            {
                //vider les infos de bidning pouvant provoquer des fuites mémoire
                WpfUtil.WPFclean(this);

                try
                {
                    foreach (object objPage in pagesTemplate)
                    {
                        if (objPage is UCPageAlbum)
                        {
                            UCPageAlbum page = objPage as UCPageAlbum;
                            pageEventUnregister(page);
                        }
                    }
                    pagesTemplate = null;
                    pageSelectionnee = null;
                    cadreSelectionne = null;
                    // Detached with a new delegate instance, which matches the one added on load.
                    this.myBook.CurrentSheetIndexChanged -= new RoutedEventHandler(this.myBook_CurrentSheetIndexChanged);

                    // Clearing the menu delegates lets the handler hold no reference to this page.
                    if (_menuHandler != null)
                    {
                        _menuHandler.Home = null;
                        _menuHandler.Diaporama = null;

                        _menuHandler.Archives = null;

                        _menuHandler.Closing = null;

                        _menuHandler = null;
                    }
                }
                catch (Exception objEx)
                {
                    App.LOGGER.Debug(" pageCompositionTemplate : EXCEPTION DANS L EVENEMENT UNLOAD (pageCompositionTemplate) ", objEx);
                    App.SendExceptionToWebServiceLog(objEx);
                }
            }
            WpfUtil.WPFclean(this);
        }
        /// <summary>
        /// Fades the panels as the drop target closes: step 3 of 4 gives opacity 0.75; the casts to
        /// double avoid integer division, which would give 0.
        /// </summary>
        private void dTarget_onTargetStatusChanged(object sender, bool bVisible, int cCloseStep, int cCloseStepCount)
        {
            this.OpacityPopUps((double)cCloseStep / (double)cCloseStepCount);
        }
        /// <summary>
        /// Only panels that are not hidden change opacity; hidden ones keep their previous value
        /// until shown again.
        /// </summary>
        public void OpacityPopUps(double opacity)
        {
            effetLightControlHide();
            if (this.ucPositionZoom != null && this.ucPositionZoom.Visibility != System.Windows.Visibility.Hidden)
            {
                this.ucPositionZoom.Opacity = opacity;
            }

            if (this.ucLisereCadre != null && this.ucLisereCadre.Visibility != System.Windows.Visibility.Hidden)
            {
                this.ucLisereCadre.Opacity = opacity;
            }

            if (this.ucTextParam != null && this.ucTextParam.Visibility != System.Windows.Visibility.Hidden)
            {
                this.ucTextParam.Opacity = opacity;
            }
        }

        /// <summary>
        /// For a newly used image the frames are first copied into CommandeData so the order's
        /// image list covers all pages; then the panel's usage marker is updated and the selection
        /// moved to the given frame.
        /// </summary>
        public void imageUsedUpdate(UCCadrePageAlbum cadre, ImageFile file, ImageUsedCtx ctx)
        {
            if (ctx == ImageUsedCtx.New)
            {
                //mettre a jour les informations template/cadre -> commande.Templatesimages
                PrepareForRecord(); //necessaire avant de servir des images de toutes les pages de l'album
            }
            //mettre a jour l'info d utilisation dans le panneau d'images
            this.ucPanneauSelectionImages.imageUsedUpdate(file, ctx);
            //synchroniser le cadre selectionne
            imageUsedCadreSel(cadre);
        }
        /// <summary>
        /// Same as the ImageFile overload but the panel is updated by file path.
        /// </summary>
        public void imageUsedUpdate(UCCadrePageAlbum cadre, string filepath, ImageUsedCtx ctx)
        {
            if (ctx == ImageUsedCtx.New) 
            {
                //mettre a jour les informations template/cadre -> commande.Templatesimages
                PrepareForRecord(); //necessaire avant de servir des images de toutes les pages de l'album
            }
            //mettre a jour l'info de visualisation dans le panneau d'images
            this.ucPanneauSelectionImages.imageUsedUpdate(filepath, ctx);
            //synchroniser le cadre selectionne
            imageUsedCadreSel(cadre);
        }

        /// <summary>
        /// Moves the selection to the given frame: a different current frame is deselected and
        /// cleared, a null frame stops there, the frame's page is selected when no page is, and the
        /// frame is then selected with its adorner. A frame with no page while no page is selected
        /// leaves nothing selected.
        /// </summary>
        protected void imageUsedCadreSel(UCCadrePageAlbum cadre) 
        {
            if (this.cadreSelectionne != null && cadre != this.cadreSelectionne)
            {
                this.cadreSelectionne.IsSelected = false; 
                cadreSelectionne = null;
            }

            if (cadre == null)
                return;
            
            //selectionner la page du cadre si pas de page active
            if (this.pageSelectionnee == null)
            {
                this.pageSelectionnee = cadre.Page;
                if (this.pageSelectionnee == null)
                {
                    return;
                }
            }

            if (!this.pageSelectionnee.IsSelected)
            {
                // The page is selected before the frame so the page's selection events run for the
                // right page.
                this.pageSelectionnee.IsSelected = true; 
            }
            cadre.IsSelected = true;
            UserControlPagePointer.showAdornerLayer(pageSelectionnee, cadre);
        }
    }
}
