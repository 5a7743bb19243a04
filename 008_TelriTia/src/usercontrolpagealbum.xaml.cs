/*
 * Implements one album page as a WPF user control that owns a list of frame controls and mirrors
 * them onto the canvasCadre canvas. Dropped images either fill the frame under the cursor, create
 * a new frame centred on the drop point, or replace the page background, which on monthly calendar
 * pages also rebuilds the template's background frames. Mouse input is passed to a pointer tool,
 * and the snapping code compares a moved or resized frame against the other frames and the page
 * middles, then shows the result through dTarget. Changes in image usage are reported to the
 * nearest visual ancestor that implements IUCPageAlbum. OnPageEventRegister must run before mouse
 * handling has any effect, and OnPageEventUnregister detaches handlers and sets the frame list to
 * null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Animation;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Data;
using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.TelriTia.Tools;

namespace TelriTia
{
    /// <summary>
    /// Page d'un album
    /// </summary>
    public partial class UCPageAlbum : UserControl
    {
        #region Tolerance alignement

        /// <summary>
        /// In glue mode, an edge or middle closer than this many pixels to a reference line is
        /// snapped onto it; targetMove picks this value when bGlue is true.
        /// </summary>
        const double c_targetToleranceGlue      = 2.5;  //distance max en pixels pour aligner
        /// <summary>
        /// In no-glue mode this much smaller window only decides whether an alignment marker is
        /// shown; the alignment tests then run on copies, so the frame itself is not snapped.
        /// </summary>
        const double c_targetToleranceNoGlue    = 0.4;  //distance max en pixels pour info visuelle d'alignement

        #endregion

        #region Membres

        /// <summary>
        /// Sibling pages set by the owner; the global background drop and the all-pages background
        /// checks and removals iterate over it, and OnPageEventUnregister sets it to null.
        /// </summary>
        private ObservableCollection<UserControl> _pages;
        /// <summary>
        /// Frames of this page in drawing order: Refresh adds them to canvasCadre in list order, so
        /// index 0 is drawn first and background frames are inserted there.
        /// </summary>
        private ObservableCollection<UCCadrePageAlbum> lstCadres;
        /// <summary>
        /// Created in OnPageEventRegister; until then every mouse handler returns at once, so
        /// clicks and moves do nothing.
        /// </summary>
        private UserControlPagePointer toolPointer;
        /// <summary>
        /// Backing field for IsSelected; changing it through the property raises
        /// IsSelectedChangedEvent.
        /// </summary>
        protected bool selected; 

        #endregion

        #region DependencyProperty : PageData

        public static DependencyProperty PageDataProperty;

        /// <summary>
        /// The setter skips SetValue when the new value equals the current one. The default value
        /// is one PageAlbumData created in the static constructor, so every page that never sets
        /// PageData reads that same instance.
        /// </summary>
        public PageAlbumData PageData
        {
            get { return (PageAlbumData)GetValue(PageDataProperty); }
            set
            {
                if (!Object.Equals(GetValue(PageDataProperty), value))
                {
                    SetValue(PageDataProperty, value);
                }
            }
        }

        #endregion

        #region Evenement : IsSelected

        public static RoutedEvent IsSelectedChangedEvent;
        
        //Provide CLR accessors for the event
        public event RoutedEventHandler IsSelectedChanged
        {
            add { AddHandler(IsSelectedChangedEvent, value); }
            remove { RemoveHandler(IsSelectedChangedEvent, value); }
        }

        /// <summary>
        /// The event is raised only when the value really changes, so setting the same value twice
        /// notifies once.
        /// </summary>
        public bool IsSelected
        {
            get { return selected; }
            set
            {
                if (selected != value)
                {
                    selected = value;
                    RoutedEventArgs newEventArgs = new RoutedEventArgs(IsSelectedChangedEvent);
                    RaiseEvent(newEventArgs);
                }
            }
        }

        #endregion

        #region DependencyProperty : SelectionChanged

        // Create a custom routed event by first registering a RoutedEventID
        // This event uses the bubbling routing strategy
        public static readonly RoutedEvent SelectionChangedEvent = EventManager.RegisterRoutedEvent("SelectionChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UCPageAlbum));

        // Provide CLR accessors for the event
        public event RoutedEventHandler SelectionChanged
        {
            // This event is raised by cadre_IsSelectedChanged each time any frame's selection
            // flips, and it bubbles so an ancestor can react without subscribing to every frame.
            add { AddHandler(SelectionChangedEvent, value); }
            remove { RemoveHandler(SelectionChangedEvent, value); }
        }

        #endregion

        #region DependencyProperty : IsPageFixed
        
        public static DependencyProperty IsPageFixedProperty;

        /// <summary>
        /// ThumbnailVisibility and IsPageLocationFixed both read this flag; a fixed page hides its
        /// thumbnail and cannot be moved by CanMovePage.
        /// </summary>
        public bool IsPageFixed
        {
            get { return (bool)GetValue(IsPageFixedProperty); }
            set
            {
                if (!GetValue(IsPageFixedProperty).Equals(value))
                {
                    SetValue(IsPageFixedProperty, value);
                }
            }
        }
        
        #endregion

        #region DependencyProperty : ImageFond

        public static DependencyProperty ImageFondProperty;

        /// <summary>
        /// A null value is ignored and any exception thrown by SetValue is swallowed, so assigning
        /// null leaves the previous background in place.
        /// </summary>
        public BitmapFrame ImageFond
        {
            get { return (BitmapFrame)GetValue(ImageFondProperty); }
            set
            {
               try
                {
                    if (value != null) SetValue(ImageFondProperty, value);
                }
                catch { }
            }
        }
        
        #endregion

        #region DependencyProperty : Selection

        /// <summary>
        /// Builds a new list on each read, in the order of Cadres, holding only the frames whose
        /// IsSelected is true; the list is empty when nothing is selected.
        /// </summary>
        internal List<UCCadrePageAlbum> Selection
        {
            get
            {
                List<UCCadrePageAlbum> childs = new List<UCCadrePageAlbum>();
                foreach (UCCadrePageAlbum ctrl in Cadres)
                {
                    if(ctrl.IsSelected)
                    {
                        childs.Add( ctrl );
                    }
                }
                return childs;
            }
        }

        #endregion

        #region DependencyProperty : Cadres

        /// <summary>
        /// Registered in the static constructor, but the Cadres property below returns lstCadres
        /// directly and does not read this property's value.
        /// </summary>
        public static DependencyProperty CadresProperty;

        /// <summary>
        /// Returns the same collection instance that the page edits and renders; after
        /// OnPageEventUnregister it returns null.
        /// </summary>
        public ObservableCollection<UCCadrePageAlbum> Cadres
        {
            get
            {
                return lstCadres;
            }
        }

        #endregion

        #region DependencyProperty : Pages

        /// <summary>
        /// A plain field rather than a dependency property, so assigning it raises no change
        /// notification.
        /// </summary>
        public ObservableCollection<UserControl> Pages
        {
            get { return _pages; }
            set { _pages = value; }
        }

        #endregion

        #region DependencyProperty : HandleMouseSelection

        /// <summary>
        /// Write-only switch for the four mouse handlers. Each true adds one more subscription of
        /// every handler and each false removes one, so calls must stay balanced with the
        /// subscriptions made in OnPageEventRegister or the handlers run several times per event.
        /// </summary>
        public bool HandleSelection
        {
            set
            {
                if (value == false)
                {
                    MouseDown -= new MouseButtonEventHandler(this.DrawingCanvas_MouseDown);
                    MouseMove -= new MouseEventHandler(this.DrawingCanvas_MouseMove);
                    MouseUp -= new MouseButtonEventHandler(this.DrawingCanvas_MouseUp);
                    LostMouseCapture -= new MouseEventHandler(DrawingCanvas_LostMouseCapture);
                }
                else
                {
                    MouseDown += new MouseButtonEventHandler(this.DrawingCanvas_MouseDown);
                    MouseMove += new MouseEventHandler(this.DrawingCanvas_MouseMove);
                    MouseUp += new MouseButtonEventHandler(this.DrawingCanvas_MouseUp);
                    LostMouseCapture += new MouseEventHandler(DrawingCanvas_LostMouseCapture);
                }
            }
        }

        #endregion

        #region DependencyProperty : NbCadresImages

        /// <summary>
        /// Counts only image frames that hold a source image; text frames and empty image frames
        /// showing the loading placeholder are skipped. For example, two filled image frames, one
        /// empty image frame and one text frame give 2. The result is 0 when Cadres is null.
        /// </summary>
        public int NbCadresImages
        {
            get
            {
                int nb = 0;
                if (Cadres != null)
                {
                    foreach (UCCadrePageAlbum cadre in Cadres)
                    {
                        if (cadre.ContentType == UCCadrePageAlbum.CadreType.Image && cadre.ImageSource != null)
                        {
                            nb += 1;
                        }
                    }
                }

                return nb;
            }
        }

        #endregion

        #region DependencyProperty : IsThumbnailVisibleInBook

        /// <summary>
        /// Boolean flag with a false default; its change callback is empty, so it only carries a
        /// value.
        /// </summary>
        public static DependencyProperty IsThumbnailVisibleInBookProperty;

        public bool IsThumbnailVisibleInBook
        {
            get { return (bool)GetValue(IsThumbnailVisibleInBookProperty); }
            set
            {
                if (!GetValue(IsThumbnailVisibleInBookProperty).Equals(value))
                {
                    SetValue(IsThumbnailVisibleInBookProperty, value);
                }
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Runs once per type, before any instance exists, and registers the event and the
        /// dependency properties used by the accessors above. Each property gets a change callback
        /// from the callbacks region further down.
        /// </summary>
        static UCPageAlbum()
        {
            IsSelectedChangedEvent = EventManager.RegisterRoutedEvent("IsSelectedChanged", RoutingStrategy.Bubble, typeof(EventHandler), typeof(UCPageAlbum));
            PageDataProperty = DependencyProperty.Register("PageData", typeof(PageAlbumData), typeof(UCPageAlbum), new PropertyMetadata(new PageAlbumData(), new PropertyChangedCallback(OnPageDataChanged)));
            IsPageFixedProperty = DependencyProperty.Register("IsPageFixed", typeof(bool), typeof(UCPageAlbum), new PropertyMetadata(false, new PropertyChangedCallback(OnIsPageFixedChanged)));
            ImageFondProperty = DependencyProperty.Register("ImageFond", typeof(BitmapFrame), typeof(UCPageAlbum), new PropertyMetadata(null, new PropertyChangedCallback(OnImageFondChanged)));
            CadresProperty = DependencyProperty.Register("Cadres", typeof(ObservableCollection<UCCadrePageAlbum>), typeof(UCPageAlbum), new PropertyMetadata(null, new PropertyChangedCallback(OnCadresChanged)));
            IsThumbnailVisibleInBookProperty = DependencyProperty.Register("IsThumbnailVisibleInBook", typeof(bool), typeof(UCPageAlbum), new PropertyMetadata(false, new PropertyChangedCallback(OnIsThumbnailVisibleInBookChanged)));
        }

        // Constructor
        public UCPageAlbum()
        {
            // Must run first so that canvasCadre, canvasGeneral, dTarget and the page number
            // labels exist before any other member uses them.
            InitializeComponent();          
            lstCadres = new ObservableCollection<UCCadrePageAlbum>();
            // Subscribing here is what keeps canvasCadre and the per-frame event subscriptions in
            // step with every Add, Insert or Remove on the list.
            lstCadres.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(this.lstCadres_CollectionChanged);
        }

        #endregion

        #region Drop

        /// <summary>
        /// Clears the highlight that UCPageAlbum_DragOver may have put on frames, so no frame stays
        /// marked once the drag leaves the page.
        /// </summary>
        private void UCPageAlbum_DragLeave(object sender, DragEventArgs e)
        {
            foreach (UCCadrePageAlbum cadre in Cadres)
            {
                cadre.IsDropTarget = false;
            }
        }

        /// <summary>
        /// Refuses the drag when the page has no data or is locked; otherwise it leaves the effects
        /// chosen by the drag source unchanged.
        /// </summary>
        private void UCPageAlbum_DragEnter(object sender, DragEventArgs e)
        {
            if( PageData == null || PageData.PageNonModifiable)
            {
                e.Effects = DragDropEffects.None;
                return;
            }
        }

        /// <summary>
        /// Runs before DragEnter. It also refuses when the sender is an ImageFile marked as a page
        /// background and the page background is locked.
        /// </summary>
        private void UCPageAlbum_PreviewDragEnter(object sender, DragEventArgs e)
        {
            ImageFile image = sender as ImageFile;
            if (PageData == null || PageData.PageNonModifiable || (image != null && image.IsFondPage && PageData.FondNonModifiable))
            {
                e.Effects = DragDropEffects.None;
                return;
            }
        }

        /// <summary>
        /// Re-evaluated on every mouse move during a drag. Non-background images highlight the
        /// frame under the cursor, while background images are only checked against the background
        /// lock and highlight nothing.
        /// </summary>
        private void UCPageAlbum_DragOver(object sender, DragEventArgs e)
        {
            ImageFile image = ImageFile.GetFromDataObject(e.Data, false);
            if (image == null || PageData.PageNonModifiable)
            {
                e.Effects = DragDropEffects.None;
                return;
            }

            IInputElement objTest;
            UCCadrePageAlbum ucCadre;

            // Regular images and decoration images go to a frame, so the frame under the cursor is
            // looked up; the else branch handles page backgrounds.
            if (!image.IsFondPage)
            {
                Point ptDrag = e.GetPosition(canvasGeneral);
                // The hit test returns the innermost element at the point, which may be a child
                // inside a frame, so the search walks up to the enclosing frame.
                objTest = canvasGeneral.InputHitTest(ptDrag);
                ucCadre = null;
                if (objTest != null)
                {
                    if (objTest is DependencyObject)
                    {
                        ucCadre = WpfUtil.FindVisualParent<UCCadrePageAlbum>(objTest as DependencyObject);
                    }
                }

                // A frame is highlighted only if it is movable, already selected, and either empty
                // or holding an image of the same decoration kind as the dragged one.
                if (ucCadre != null && !ucCadre.IsCadreFixed && ucCadre.IsSelected)
                {
                    if (ucCadre.ImageSource == null || ucCadre.ImageSource.IsImageDeco == image.IsImageDeco)
                    {
                        ucCadre.IsDropTarget = true;
                    }
                }
            }
            else
            {
                // A background drop has no frame target, so only the background lock decides
                // whether the drop is allowed.
                if (PageData.FondNonModifiable)
                {
                    e.Effects = DragDropEffects.None;
                    return;
                }

                return;
            }              
            
        }

        /// <summary>
        /// Handles every drop on the page. A regular image fills the frame under the cursor when
        /// that frame accepts it, or else gets a new frame. A background image either spreads to
        /// all pages, or applies a predefined background by its ID, or becomes the user background
        /// frame at index 0. Each image placed or released is reported through imageUsedUpdate.
        /// </summary>
        private void DrawingCanvas_Drop(object sender, DragEventArgs e)
        {
            ImageFile image = ImageFile.GetFromDataObject(e.Data, true);
            if (image == null || PageData.PageNonModifiable)
            {
                e.Effects = DragDropEffects.None;
                return;
            }

            if (!image.IsFondPage)
            {
                // A fresh ImageFile is built from the dropped path, so the frame gets its own
                // instance, loaded at THUMB_WIDTH_HQ; InitBitmapFrames runs before InitToolMorph,
                // in that order, on the new instance.
                ImageFile imageDeco = new ImageFile(image.Path);
                BitmapFrame imageDecoThumbnail;
                BitmapFrame imageDecoAffichage;
                BitmapMetadata meta;
                int nbTirageSupp;
                int rotationExifImage;

                ImageFile.LoadBitmapFrames(image.Path, out imageDecoThumbnail, out meta, out imageDecoAffichage, out nbTirageSupp, out rotationExifImage, ImageFile.THUMB_WIDTH_HQ);

                imageDeco.InitBitmapFrames(imageDecoThumbnail, meta, imageDecoAffichage, nbTirageSupp, rotationExifImage);
                imageDeco.InitToolMorph();

                Point ptDrag = e.GetPosition(canvasGeneral);
                UCCadrePageAlbum ucCadre;
                bool ucCadre_isTest;

                //Vérifie si les cadres background (= cadres crées par le template) sont visibles, dans le cas d'un calendrier peut être
                ucCadre = null;
                // On template pages the full-page background frame would catch the hit test
                // everywhere, so it is made invisible to hit testing for the test only; its
                // previous state is saved first.
                ucCadre_isTest = true;
                if (PageData.PageTemplate)
                {
                    ucCadre = GetCadreFond();
                    if (ucCadre != null)
                    {
                        ucCadre_isTest = ucCadre.IsHitTestVisible;
                        ucCadre.IsHitTestVisible = false;
                    }
                }
                //Vérifie si les cadres background (= cadres crées par le template) sont visibles, dans le cas d'un calendrier mensuel
                UCCadrePageAlbum ucCadre2 = null;
                // Monthly calendar pages have a second full-page frame (see GetCadreCalendrier)
                // that would also mask the frames below, so it is hidden from the hit test the
                // same way.
                bool ucCadre_isTest2 = true;
                if (PageData.PageCalendrierMensuel)
                {
                    ucCadre2 = GetCadreCalendrier();
                    if (ucCadre2 != null)
                    {
                        ucCadre_isTest2 = ucCadre2.IsHitTestVisible;
                        ucCadre2.IsHitTestVisible = false;
                    }
                }
                // Both saved hit-test states are restored right after this single test, so the
                // frames stay clickable afterwards.
                IInputElement objTest = canvasGeneral.InputHitTest(ptDrag);
                if (PageData.PageTemplate && ucCadre != null)
                    ucCadre.IsHitTestVisible = ucCadre_isTest; //on remet à sa valeur 
                if (PageData.PageCalendrierMensuel && ucCadre2 != null)
                    ucCadre2.IsHitTestVisible = ucCadre_isTest2; //on remet à sa valeur 


                ucCadre = null;
                if (objTest!=null)
                {
                    if (objTest is DependencyObject)
                    {
                        ucCadre = WpfUtil.FindVisualParent<UCCadrePageAlbum>(objTest as DependencyObject);
                    }
                }

                // Non-template pages: the target frame must be fixed or selected, and must be
                // empty or hold an image of the same decoration kind that is not a page
                // background.
                if (!PageData.PageTemplate && ucCadre != null && (ucCadre.IsCadreFixed || ucCadre.IsSelected) && (ucCadre.ImageSource == null || (ucCadre.ImageSource.IsImageDeco == imageDeco.IsImageDeco && !ucCadre.ImageSource.IsFondPage)))
                {
                    ucCadre.IsDropTarget = false;
                    ImageFile imgDecoOld = ucCadre.ImageSource;
                    // The old binding is removed before the new one is set; ImageCadre then
                    // follows ImageTraitee of the new image. The old image is reported with a null
                    // frame, which marks it as released, and then the new image is reported on
                    // this frame.
                    BindingOperations.ClearBinding(ucCadre, UCCadrePageAlbum.ImageCadreProperty);  // unbind

                    Binding bindingImageCadre = new Binding("ImageTraitee");
                    bindingImageCadre.Source = imageDeco;
                    ucCadre.SetBinding(UCCadrePageAlbum.ImageCadreProperty, bindingImageCadre);

                    ucCadre.AutoAdjustImage();
                    ucCadre.ImageSourceExt = imageDeco;
                    imageUsedUpdate(null, imgDecoOld, ImageUsedCtx.Replace);
                    imageUsedUpdate(ucCadre, imageDeco, ImageUsedCtx.Replace);
                    return;
                }
                else if (PageData.PageTemplate && ucCadre != null && (!ucCadre.IsCadreFixed || ucCadre.CadreData.CadreArrierePlan) && (!ucCadre.CadreData.CadreArrierePlan || !imageDeco.IsImageDeco) && (ucCadre.ImageSource == null || (ucCadre.ImageSource.IsImageDeco == imageDeco.IsImageDeco && (!imageDeco.IsImageDeco || ucCadre.IsSelected))))
                {
                    ucCadre.IsDropTarget = false;
                    ImageFile imgDecoOld = ucCadre.ImageSource;
                    BindingOperations.ClearBinding(ucCadre, UCCadrePageAlbum.ImageCadreProperty);  // unbind

                    Binding bindingImageCadre = new Binding("ImageTraitee");
                    bindingImageCadre.Source = imageDeco;
                    ucCadre.SetBinding(UCCadrePageAlbum.ImageCadreProperty, bindingImageCadre);

                    ucCadre.AutoAdjustImage();
                    ucCadre.ImageSourceExt = imageDeco;
                    imageUsedUpdate(null, imgDecoOld, ImageUsedCtx.Replace);
                    imageUsedUpdate(ucCadre, imageDeco, ImageUsedCtx.Replace);
                    return;
                }

                // No frame accepted the image, so a new frame is created around the drop point.
                // AddCadreImage appends to the end of lstCadres, which is why the last entry is
                // read back as the new frame.
                AddCadreImage(ptDrag, imageDeco);

                // recuperation du cadre ainsi cree dans la collection des cadres
                UCCadrePageAlbum ucNewCadre = lstCadres[lstCadres.Count - 1];
                imageUsedUpdate(ucNewCadre, imageDeco, ImageUsedCtx.New);
            }
            else
            {
                // Background drop: this path is refused when the page background is locked.
                if (PageData.FondNonModifiable)
                {
                    e.Effects = System.Windows.DragDropEffects.None;
                    return;
                }
                // On a monthly calendar page whose background frames already hold user images, the
                // user must confirm that those images will be lost; answering No cancels the drop
                // before anything is changed.
                if (PageData.PageCalendrierMensuel && ControlePresenceCadreBackAvecImage(image.IsFondPageGlobal)) 
                {
                    string question = App.TRANSLATOR.GetTranslation("App.Message.InfoConfirmationPerteCadresBackground");
                    string titre = App.TRANSLATOR.GetTranslation("App.Message.TitreConfirmationPerteCadresBackground");
                    MessageBoxResult result = System.Windows.MessageBox.Show(App.Current.MainWindow, question, titre, MessageBoxButton.YesNo);
                    // Process message box results 
                    if (result == MessageBoxResult.No)
                    {
                        e.Effects = DragDropEffects.None;
                        return;
                    }

                }


                if (PageData.PageCalendrierMensuel)
                {
                    // With the global flag set, the background frames are removed from every page
                    // in Pages, not only from this page.
                    SuppressionCadresBackground(image.IsFondPageGlobal);
                }


                // For a global background, the flag is cleared and the same drop is replayed on
                // each page in Pages. Every replay then takes the single-page path with that
                // page's own data, and the flag is set again afterwards.
                if (image.IsFondPageGlobal)
                {
                    image.IsFondPageGlobal = false;
                    foreach (var item in Pages)
                    {
                        if (item is UCPageAlbum)
                        {
                            UCPageAlbum page = item as UCPageAlbum;

                            page.DrawingCanvas_Drop(sender, e);
                        }
                    }
                    image.IsFondPageGlobal = true;
                    return;
                }
                else if (image.FondID > 0)  // Image de fond choisie (pas utilisateur)
                {
                    // Switching from a user background: the user frame is unbound, its image is
                    // reported as replaced and disposed. On non-calendar pages the frame is then
                    // removed from PageData.CadresPageAlbum and from Cadres at the same index,
                    // which expects both lists to line up and a background frame to exist.
                    if (PageData.FondUtilisateur)
                    {
                        int indexCadre = this.Cadres.IndexOf(GetCadreFond());
                        UCCadrePageAlbum cadreFond = lstCadres[indexCadre];
                        ImageFile imageFondOld = cadreFond.ImageSource;
                        BindingOperations.ClearBinding(cadreFond, UCCadrePageAlbum.ImageCadreProperty);  // unbind
                        if (imageFondOld != null)
                        {
                            // S'il y a une image utilisateur, il va falloir la supprimer de la collectin lstCadres vu que le fond d'une page ne peut pas être suppprimé
                            cadreFond.ImageSourceExt = null;
                            imageUsedUpdate(cadreFond, imageFondOld, ImageUsedCtx.Replace);
                            imageFondOld.Dispose();
                        }
                        if (!PageData.PageCalendrierMensuel)
                        {
                            PageData.CadresPageAlbum.RemoveAt(indexCadre);
                            Cadres.RemoveAt(indexCadre);
                        }

                    }
                    // Calendar pages keep their background frame but show the thumbnail directly,
                    // without a binding, and then the template's background frames are rebuilt for
                    // the new FondID.
                    if(PageData.PageCalendrierMensuel)
                    {
                        UCCadrePageAlbum cadreFond = GetCadreFond();
                        if (cadreFond != null)
                        {
                            ImageFile imageFondOld = cadreFond.ImageSource;
                            cadreFond.ImageCadre = image.Thumbnail;
                            cadreFond.ImageSourceExt = null;
                            if (imageFondOld != null)
                            {
                                imageUsedUpdate(cadreFond, imageFondOld, ImageUsedCtx.Replace);
                            }
                        }
                        ReCreationCadresBackground(image.FondID);

                    }
                    // The page data now records the predefined background, the user background
                    // flags are cleared, and ImageFond shows the thumbnail.
                    PageData.FondAlbumId = image.FondID;
                    PageData.VignetteID = image.VignetteID;
                    PageData.FondUtilisateur = false;
                    PageData.FondLocation = "";
                    ImageFond = image.Thumbnail;
                    return;
                }
                else  // Background utilisateur
                {
                    ImageFile imageFond = new ImageFile(image.Path);
                    BitmapFrame imageFondThumbnail;
                    BitmapFrame imageFondAffichage;
                    BitmapMetadata meta;
                    int nbTirageSupp;
                    int rotationExifImage;

                    ImageFile.LoadBitmapFrames(image.Path, out imageFondThumbnail, out meta, out imageFondAffichage, out nbTirageSupp, out rotationExifImage, ImageFile.THUMB_WIDTH_HQ);

                    imageFond.InitBitmapFrames(imageFondThumbnail, meta, imageFondAffichage, nbTirageSupp, rotationExifImage);
                    imageFond.InitToolMorph();
                    imageFond.IsFondPage = true;
                    imageFond.IsFondPageGlobal = image.IsFondPageGlobal;

                    UCCadrePageAlbum cadreFond = GetCadreFond();

                    // If a background frame already exists it is reused: its old image is released
                    // and disposed, the new image is bound, and the page data points at the new
                    // file.
                    if (cadreFond != null)
                    {
                        ImageFile imageFondOld = cadreFond.ImageSource;
                        BindingOperations.ClearBinding(cadreFond, UCCadrePageAlbum.ImageCadreProperty);  // unbind
                        if (imageFondOld != null)
                        {
                            // S'il y a une image utilisateur, il va falloir la remplacer dans la collectin lstCadres par la nouvelle
                            cadreFond.ImageSourceExt = null;
                            imageUsedUpdate(cadreFond, imageFondOld, ImageUsedCtx.Replace);
                            imageFondOld.Dispose();
                        }

                        Binding bindingImageCadre = new Binding("ImageTraitee");
                        bindingImageCadre.Source = imageFond;
                        cadreFond.SetBinding(UCCadrePageAlbum.ImageCadreProperty, bindingImageCadre);

                        cadreFond.AutoAdjustImage();

                        cadreFond.ImageSourceExt = imageFond;

                        PageData.FondUtilisateur = true;
                        PageData.FondLocation = imageFond.Path;
                        imageUsedUpdate(cadreFond, imageFond, ImageUsedCtx.Replace);
                        return;
                    }

                    // recuperation du cadre ainsi cree dans la collection des cadres
                    UCCadrePageAlbum ucNewCadre = AddCadreImageFond(imageFond);
                    imageUsedUpdate(ucNewCadre, imageFond, ImageUsedCtx.New);
                }
            }
        }

        #endregion

        #region Mouse Events

        /// <summary>
        /// Only the left button does anything. A double click goes to HandleDoubleClick and is not
        /// forwarded to the pointer tool, while single clicks are; the right button is ignored.
        /// </summary>
        private void DrawingCanvas_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (toolPointer == null) return;
            System.Console.WriteLine("UserControlPageAlbum : _MouseDown : " + DateTime.Now.ToLongTimeString() + " " + DateTime.Now.Millisecond + " " + DateTime.Now.Millisecond);

            if (e.ChangedButton == MouseButton.Left)
            {
                if (e.ClickCount == 2)
                {
                    HandleDoubleClick(e);
                }
                else
                {
                    toolPointer.OnMouseDown(this, e);
                }
            }
            else if (e.ChangedButton == MouseButton.Right)
            {
                // Aucun traitement
            }   
        }

        /// <summary>
        /// Moves reach the pointer tool only while the middle and right buttons are both up;
        /// otherwise the cursor is reset to the default.
        /// </summary>
        private void DrawingCanvas_MouseMove(object sender, MouseEventArgs e)
        {
            if (toolPointer == null) return;
            System.Console.WriteLine("UserControlPageAlbum : _MouseMove : " + DateTime.Now.ToLongTimeString() + " " + DateTime.Now.Millisecond + " " + DateTime.Now.Millisecond);

            if (e.MiddleButton == MouseButtonState.Released && e.RightButton == MouseButtonState.Released) 
            {
                toolPointer.OnMouseMove(this, e);
            }
            else
            {
                // cancel the move event
                Cursor = HelperFunctions.DefaultCursor;
            }
        }

        /// <summary>
        /// Only left-button releases reach the pointer tool, matching the presses forwarded by
        /// DrawingCanvas_MouseDown.
        /// </summary>
        private void DrawingCanvas_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (toolPointer == null) return;
            System.Console.WriteLine("UserControlPageAlbum : _MouseUp : " + DateTime.Now.ToLongTimeString() + " " + DateTime.Now.Millisecond + " " + DateTime.Now.Millisecond);

            if (e.ChangedButton == System.Windows.Input.MouseButton.Left)
            {
                toolPointer.OnMouseUp(this, e);
            }
        }

        /// <summary>
        /// Only writes a trace line to the console; losing capture does not reset the pointer tool.
        /// </summary>
        private void DrawingCanvas_LostMouseCapture(object sender, MouseEventArgs e)
        {
            System.Console.WriteLine("UserControlPageAlbum : _LostMouseCapture : " + DateTime.Now.ToLongTimeString() + " " + DateTime.Now.Millisecond + " " + DateTime.Now.Millisecond);
        }

        #endregion

        #region Mouse Double click

        private void HandleDoubleClick(MouseButtonEventArgs e)
        {
        }

        #endregion

        #region Collection des cadres

        /// <summary>
        /// Keeps per-frame subscriptions in step with the list: removed frames lose their two
        /// handlers, added frames gain them. After each change the canvas is rebuilt from the list.
        /// </summary>
        private void lstCadres_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                if (e.OldItems.Count > 0)
                {
                    foreach (UCCadrePageAlbum cadre in e.OldItems)
                    {
                        cadre.IsSelectedChanged -= new RoutedEventHandler(cadre_IsSelectedChanged);
                        cadre.IsDropTargetChanged -= new RoutedEventHandler(cadre_IsDropTargetChanged);
                    }
                }
            }
            if (e.NewItems != null)
            {
                if (e.NewItems.Count > 0)
                {
                    foreach (UCCadrePageAlbum cadre in e.NewItems)
                    {
                        cadre.IsSelectedChanged += new RoutedEventHandler(cadre_IsSelectedChanged);
                        cadre.IsDropTargetChanged += new RoutedEventHandler(cadre_IsDropTargetChanged);
                    }
                }
            }
            Refresh();
        }

        private void cadre_IsDropTargetChanged(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Turns a change in any single frame's selection into one bubbling SelectionChanged event
        /// on the page.
        /// </summary>
        private void cadre_IsSelectedChanged(object sender, RoutedEventArgs e)
        {
            RoutedEventArgs newEventArgs = new RoutedEventArgs(SelectionChangedEvent);
            RaiseEvent(newEventArgs);
        }

        /// <summary>
        /// Empties the frame list; the collection change and the explicit Refresh both leave
        /// canvasCadre empty.
        /// </summary>
        public void ClearCadres()
        {
            lstCadres.Clear();
            Refresh();
        }

        /// <summary>
        /// Rebuilds the canvas children from scratch in list order. In a Canvas, later children are
        /// drawn on top when their ZIndex is equal, so the list order is the stacking order.
        /// </summary>
        public void Refresh()
        {
            canvasCadre.Children.Clear();
            foreach (Object cadre in lstCadres)
            {
                canvasCadre.Children.Add(cadre as UIElement);
            }
        }

        #endregion

        #region Cadres

        /// <summary>
        /// Convenience overload that splits the rectangle into position and size.
        /// </summary>
        public void InitCadre(Rect rect, BitmapFrame imgCadr, BitmapFrame imgFond)
        {
            InitCadre(rect.X, rect.Y, rect.Width, rect.Height, imgCadr, imgFond);
        }

        /// <summary>
        /// Replaces every frame with one frame of the given bounds showing imgCadr. A null imgFond
        /// leaves the current background unchanged, because the ImageFond setter ignores null. The
        /// new frame's data object is left with its defaults.
        /// </summary>
        public void InitCadre(double posx, double posy, double largeur, double hauteur, BitmapFrame imgCadr, BitmapFrame imgFond)
        {
            lstCadres.Clear();
            this.ImageFond = imgFond;
            canvasCadre.Children.Clear();
            UCCadrePageAlbum ucCadre = new UCCadrePageAlbum(this.Width, this.Height);
            ucCadre.CadreData = new CadreAlbumData();

            ucCadre.PosXCadre = posx;
            ucCadre.PosYCadre = posy;
            ucCadre.LargeurCadre = largeur;
            ucCadre.HauteurCadre = hauteur;
            ucCadre.PosX2Cadre = posx + largeur;
            ucCadre.PosY2Cadre = posy + hauteur;
            ucCadre.ImageCadre = imgCadr;

            lstCadres.Add(ucCadre);
        }

        /// <summary>
        /// Centred image frame a quarter of the page in each direction; for an 800 x 600 page it is
        /// 200 x 150 at (300, 225).
        /// </summary>
        public UCCadrePageAlbum AddEmptyCadre()
        {
            return AddEmptyCadre((Width - Width / 4) / 2, (Height - Height / 4) / 2, Width / 4, Height / 4);
        }

        /// <summary>
        /// Same centred quarter-size placement as AddEmptyCadre, but as a text frame.
        /// </summary>
        public UCCadrePageAlbum AddEmptyCadreText()
        {
            return AddEmptyCadre((Width - Width / 4) / 2, (Height - Height / 4) / 2, Width / 4, Height / 4, UCCadrePageAlbum.CadreType.Text);
        }

        public UCCadrePageAlbum AddEmptyCadre(double posx, double posy, double largeur, double hauteur)
        {
            return AddEmptyCadre(posx, posy, largeur, hauteur, UCCadrePageAlbum.CadreType.Image);
        }

        public UCCadrePageAlbum AddEmptyCadre(double posx, double posy, double largeur, double hauteur, UCCadrePageAlbum.CadreType type)
        {
            return AddEmptyCadre(posx, posy, largeur, hauteur, type, false);
        }

        /// <summary>
        /// Every AddEmptyCadre overload ends here. It creates the frame control and its data with
        /// identical bounds; the right and bottom edges are derived as position plus size.
        /// </summary>
        public UCCadrePageAlbum AddEmptyCadre(double posx, double posy, double largeur, double hauteur, UCCadrePageAlbum.CadreType type, bool addOnBackground)
        {
            UCCadrePageAlbum ucCadre = new UCCadrePageAlbum(this.Width, this.Height);

            ucCadre.ContentType = type;

            CadreAlbumData cadreAlbumData = new CadreAlbumData();
            if (type == UCCadrePageAlbum.CadreType.Image)
            {
                cadreAlbumData.ContentType = CadreAlbumData.CadreType.Image;
            }
            if (type == UCCadrePageAlbum.CadreType.Text)
            {
                // New text frames start white, at size 10, with the default font family found by
                // CadreAlbumData.
                cadreAlbumData.ContentType = CadreAlbumData.CadreType.Text;
                cadreAlbumData.TextForeground = Colors.White;
                cadreAlbumData.TextSize = 10;
                cadreAlbumData.TextFont = CadreAlbumData.FindDefaultFontFamily();
            }

            cadreAlbumData.X = posx;
            cadreAlbumData.Y = posy;
            cadreAlbumData.Largeur = largeur;
            cadreAlbumData.Hauteur = hauteur;

            ucCadre.CadreData = cadreAlbumData;
            ucCadre.PosXCadre = posx;
            ucCadre.PosYCadre = posy;
            ucCadre.LargeurCadre = largeur;
            ucCadre.HauteurCadre = hauteur;
            ucCadre.PosX2Cadre = posx + largeur;
            ucCadre.PosY2Cadre = posy + hauteur;
            if (type == UCCadrePageAlbum.CadreType.Image)
            {
                // Image frames show the loading placeholder until a caller binds a real image.
                ucCadre.ImageCadre = ImageFile.LoadingInProgress;
            }
            // Background frames go to index 0 so they are drawn beneath all others; every other
            // frame is appended on top.
            if (addOnBackground == true)
            {
                lstCadres.Insert(0, ucCadre);
            }
            else
            {
                lstCadres.Add(ucCadre);
            }
            return ucCadre;
        }

        /// <summary>
        /// Sizes a frame for the image and centres it on the point, kept inside the page. On an 800
        /// x 600 non-template page the base box is 200 x 150 (a quarter, at least 40, at most page
        /// / 1.2); templates use a half. A 3000 x 2000 image (ratio 1.5) shrinks the height to
        /// 133.33. Dropped at (790, 10), the corner is first (690, 0), and since 690 + 200 &gt; 800
        /// it is pulled back to x = 600.
        /// </summary>
        public UCCadrePageAlbum AddCadreImage(Point point, ImageFile img)
        {
            double imgRatio = 0;
            double pageDivCadre = PageData.PageTemplate ? 2 : 4;
            double cadreWidth = Math.Min(Math.Max(this.Width / pageDivCadre, 40), this.Width / 1.2);
            double cadreHeight = Math.Min(Math.Max(this.Height / pageDivCadre, 40), this.Height / 1.2);

            // The processed image is preferred for the aspect ratio, then the thumbnail; with
            // neither, the ratio stays 0 and the base box is kept.
            if (img.ImageTraitee != null)
            {
                imgRatio = img.ImageTraitee.Width / img.ImageTraitee.Height;
            }
            else if (img.Thumbnail != null)
            {
                imgRatio = img.Thumbnail.Width / img.Thumbnail.Height;
            }

            if (imgRatio > 0)
            {
                // Portrait images keep the height and narrow the width (ratio 0.75 on a 150 high
                // box gives 112.5); landscape images keep the width and lower the height.
                if (imgRatio < 1)
                {
                    cadreWidth = cadreHeight * imgRatio;
                }
                else
                {
                    cadreHeight = cadreWidth / imgRatio;
                }
            }

            // The corner is clamped at 0 first and then pulled back from the right and bottom
            // edges, so a frame larger than the page would end up with a negative corner.
            Point ptCadre = new Point(Math.Max(point.X - cadreWidth / 2, 0.0), Math.Max(point.Y - cadreHeight / 2, 0.0));
            if (ptCadre.X + cadreWidth > Width)
            {
                ptCadre.X = Width - cadreWidth;
            }
            if (ptCadre.Y + cadreHeight > Height)
            {
                ptCadre.Y = Height - cadreHeight;
            }

            UCCadrePageAlbum ucCadre = AddEmptyCadre(ptCadre.X, ptCadre.Y, cadreWidth, cadreHeight);
            // New frames inherit the page's monthly calendar flag in their data.
            ucCadre.CadreData.CadreCalendrierMensuel = PageData.PageCalendrierMensuel;
            Binding bindingImageCadre = new Binding("ImageTraitee");
            bindingImageCadre.Source = img;
            ucCadre.SetBinding(UCCadrePageAlbum.ImageCadreProperty, bindingImageCadre);

            // The binding is set before AutoAdjustImage and CadreLimitCheck so both work on the
            // bound image and the final bounds.
            ucCadre.AutoAdjustImage();

            ucCadre.ImageSourceExt = img;
            ucCadre.CadreLimitCheck();

            return ucCadre;
        }

        /// <summary>
        /// Creates the full-page user background frame at index 0, locks it both as a control and
        /// in its data, and records in PageData that the page has a user background at this path.
        /// </summary>
        public UCCadrePageAlbum AddCadreImageFond(ImageFile img)
        {
            UCCadrePageAlbum ucCadre = AddEmptyCadre(0, 0, Width, Height, UCCadrePageAlbum.CadreType.Image, true);

            Binding bindingImageCadre = new Binding("ImageTraitee");
            bindingImageCadre.Source = img;
            ucCadre.SetBinding(UCCadrePageAlbum.ImageCadreProperty, bindingImageCadre);

            ucCadre.AutoAdjustImage();

            ucCadre.ImageSourceExt = img;
            ucCadre.IsCadreFixed = true;
            ucCadre.CadreData.CadreNonModifiable = true;

            PageData.FondUtilisateur = true;
            PageData.FondLocation = img.Path;

            return ucCadre;
        }

        /// <summary>
        /// Returns the first frame that either is a non-modifiable, non-background-layer frame
        /// exactly at (0, 0) with the page's Width and Height, or holds an image flagged as a page
        /// background. The size test uses exact double equality, so a frame off by a fraction of a
        /// pixel does not match. Returns null if none matches.
        /// </summary>
        public UCCadrePageAlbum GetCadreFond()
        {
            if (Cadres != null)
            {
                foreach(UCCadrePageAlbum cadre in Cadres)
                {
                    if ((cadre.CadreData != null && !cadre.CadreData.CadreArrierePlan &&
                            cadre.CadreData.CadreNonModifiable && cadre.CadreData.X == 0 && cadre.CadreData.Y == 0 && cadre.CadreData.Largeur == Width && cadre.CadreData.Hauteur == Height)
                        || (cadre.ImageSource != null && cadre.ImageSource.IsFondPage == true)
                    )
                    {
                        return cadre;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Uses the same test as GetCadreFond but returns the second match, skipping the first one;
        /// it returns null when fewer than two frames match.
        /// </summary>
        public UCCadrePageAlbum GetCadreCalendrier()
        {
            bool premier = false;
            if (Cadres != null)
            {
                foreach(UCCadrePageAlbum cadre in Cadres)
                {
                    if ((cadre.CadreData != null && !cadre.CadreData.CadreArrierePlan &&
                            cadre.CadreData.CadreNonModifiable && cadre.CadreData.X == 0 && cadre.CadreData.Y == 0 && cadre.CadreData.Largeur == Width && cadre.CadreData.Hauteur == Height)
                        || (cadre.ImageSource != null && cadre.ImageSource.IsFondPage == true)
                    )
                    {
                        if (premier)
                        {
                            return cadre;
                        }
                        premier = true;

                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Returns true as soon as a background-layer frame holding an image is found, either on
        /// this page or, when asked, on every page in Pages. Non-page items in Pages are skipped.
        /// </summary>
        public bool ControlePresenceCadreBackAvecImage(bool controlerToutesLesPages)
        {
            if (controlerToutesLesPages)
            {
                foreach (var item in Pages)
                {
                    if (item is UCPageAlbum)
                    {
                        UCPageAlbum page = item as UCPageAlbum;
                        if (page.Cadres != null)
                        {
                            foreach (UCCadrePageAlbum cadre in page.Cadres)
                            {
                                if (cadre.CadreData != null && cadre.CadreData.CadreArrierePlan && cadre.ImageSource != null)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                   
                }
            }
            else
            {
                if (Cadres != null)
                {
                    foreach (UCCadrePageAlbum cadre in Cadres)
                    {
                        if (cadre.CadreData != null && cadre.CadreData.CadreArrierePlan && cadre.ImageSource != null)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }


        /// <summary>
        /// Removes every background-layer frame from the given page and releases and disposes its
        /// image. Indexes are gathered during the loop and removed afterwards, in reverse, so each
        /// removal does not shift the ones still pending; for indexes 1 and 3, index 3 goes first
        /// and then index 1.
        /// </summary>
        public void SuppressionCadresBackgroundPage(UCPageAlbum page)
        {
            if (page.Cadres != null)
            {
                List<int> listeASupprimer = new List<int>();
                foreach (UCCadrePageAlbum cadre in page.Cadres)
                {
                    if (cadre.CadreData.CadreArrierePlan)
                    {
                        listeASupprimer.Add(page.Cadres.IndexOf(cadre));
                        ImageFile imageFond = cadre.ImageSource;

                        BindingOperations.ClearBinding(cadre, UCCadrePageAlbum.ImageCadreProperty);  // unbind

                        if (imageFond != null)
                        {
                            cadre.ImageSourceExt = null;
                            imageUsedUpdate(null, imageFond, ImageUsedCtx.Replace);
                            imageFond.Dispose();
                        }
                    }
                }
                listeASupprimer.Reverse();
                foreach (int index in listeASupprimer)
                {
                    page.Cadres.RemoveAt(index);
                }
            }
        }
        /// <summary>
        /// Applies SuppressionCadresBackgroundPage either to this page only or to every UCPageAlbum
        /// found in Pages.
        /// </summary>
        public void SuppressionCadresBackground(bool supprimerSurToutesLesPages)
        {
            if (supprimerSurToutesLesPages)
            {

                foreach (var item in Pages)
                {
                    if (item is UCPageAlbum)
                    {
                        UCPageAlbum page = item as UCPageAlbum;
                        SuppressionCadresBackgroundPage(page);
                    }
                }

            }
            else
            {
                
                SuppressionCadresBackgroundPage(this);
            }

        }

        /// <summary>
        /// Recreates the background frames described by the template with the given id, taken from
        /// App.ENVIRONNEMENT. If no id matches, the loop works on a newly constructed template
        /// object instead.
        /// </summary>
        public void ReCreationCadresBackground(int idTemplateZenrotix)
        {
            //Trouver le template associé à cet id
            TemplateZenrotix templateZenrotix = new TemplateZenrotix(); 
            foreach (TemplateZenrotix tNori in App.ENVIRONNEMENT.TemplatesZenrotix)
            {
                if (tNori.Id == idTemplateZenrotix)
                {
                    templateZenrotix = tNori;
                    break;
                }

            }

            foreach(TemplateZenrotixCadre cadreZenrotix in templateZenrotix.Cadres)
            {
                if (cadreZenrotix.Background == true)
                {
                    //On crée un nouveau cadre image vide qu'on ajoute dans la collection des cadres (attention il faut l'ajouter dans la première position)
                    AddEmptyCadre(Convert.ToDouble(cadreZenrotix.X), Convert.ToDouble(cadreZenrotix.Y), Convert.ToDouble(cadreZenrotix.Largeur), Convert.ToDouble(cadreZenrotix.Hauteur),UCCadrePageAlbum.CadreType.Image,true);
                    // The frame just inserted at index 0.
                    UCCadrePageAlbum ucCadre = lstCadres[0];


                    //On calcule algo la bonne image d'emplacement image ( message portrait, landscape ou carré)
                    BitmapFrame imgCadreEmplacementUserPicture = ImageFile.UserMustAddPicture_Square;

                    // The placeholder follows the frame shape with a 10 percent band: width /
                    // height below 0.9 gives portrait, above 1.1 gives landscape, and anything in
                    // between gives square. A 300 x 400 frame (0.75) is portrait, while 400 x 380
                    // (about 1.05) stays square.
                    double Ratio = ucCadre.CadreData.Largeur / ucCadre.CadreData.Hauteur;
                    double tolerance = 0.1;
                    if (Ratio < 1 - tolerance)
                    {
                        imgCadreEmplacementUserPicture = ImageFile.UserMustAddPicture_Portrait;
                    }
                    if (Ratio > 1 + tolerance)
                    {
                        imgCadreEmplacementUserPicture = ImageFile.UserMustAddPicture_Landscape;
                    }
                    ucCadre.ImageCadre = imgCadreEmplacementUserPicture;
                    // Rebuilt frames are locked and flagged as background layer, which is what
                    // ControlePresenceCadreBackAvecImage and SuppressionCadresBackgroundPage look
                    // for.
                    ucCadre.IsCadreFixed = true;
                    ucCadre.CadreData.CadreArrierePlan = true;
                    ucCadre.CadreData.CadreNonModifiable = true;
                    

                }
            }

        }

        #endregion

        #region Evenement related functions : Cadre image properties


        /// <summary>
        /// The change callbacks registered in the static constructor are all empty, so these
        /// properties act only through their getters and through bindings.
        /// </summary>
        private static void OnPageDataChanged(DependencyObject source, DependencyPropertyChangedEventArgs args)
        {
        }


        private static void OnIsPageFixedChanged(DependencyObject source, DependencyPropertyChangedEventArgs args)
        {
        }

        private static void OnImageFondChanged(DependencyObject source, DependencyPropertyChangedEventArgs args)
        {
        }

        private static void OnCadresChanged(DependencyObject source, DependencyPropertyChangedEventArgs args)
        {
        }

        private static void OnIsThumbnailVisibleInBookChanged(DependencyObject source, DependencyPropertyChangedEventArgs args)
        {
        }

        #endregion

        /// <summary>
        /// Kept in step with dTarget.DesignMargin by the DesignMargin property.
        /// </summary>
        protected int m_designMargin = 0;

        /// <summary>
        /// Snapping variant: the frame is moved onto nearby alignment lines.
        /// </summary>
        public void TargetMove(UCCadrePageAlbum ucCadre, ref Cadre cadre, ResizingThumb resThb)
        {
            targetMove(ucCadre, ref cadre, resThb, true);
        }

        /// <summary>
        /// Indicator-only variant: alignment is detected with the smaller tolerance, and the frame
        /// moves only when the margin rule changes it.
        /// </summary>
        public void TargetMoveNoGlue(UCCadrePageAlbum ucCadre, ref Cadre cadre, ResizingThumb resThb)
        {
            targetMove(ucCadre, ref cadre, resThb, false);
        }

        /// <summary>
        /// Called during a drag or resize. For a resize thumb it aligns the edge or edges being
        /// dragged, and otherwise it aligns the whole rectangle. It then shows the result through
        /// dTarget and, when a shift is due, replaces cadre by ref with a moved copy.
        /// </summary>
        public void targetMove(UCCadrePageAlbum ucCadre, ref Cadre cadre, ResizingThumb resThb, bool bGlue)
        {
            // In glue mode a computed shift is always applied; in no-glue mode it is applied only
            // when a margin check moved a point or rectangle.
            bool bMarginKeep = bGlue;

            List<UCCadrePageAlbum> dObjThis = new List<UCCadrePageAlbum>();
            dObjThis.Add(ucCadre);

            List<UCCadrePageAlbum> dobjInXAlign = null;
            List<UCCadrePageAlbum> dobjInYAlign = null;

            Point ptX = new Point();
            Point ptY = new Point();

            DesignTargetMode modeX = DesignTargetMode.None;
            DesignTargetMode modeY = DesignTargetMode.None;
            DesignTargetMode modexX = DesignTargetMode.None;
            DesignTargetMode modeyY = DesignTargetMode.None;

            Point vct = new Point(0, 0);
            bool bDoMove = false;

            Point ptOld;
            ResizingThumb d = resThb;
            int deltaWidth = 0;
            int deltaHeight = 0;
            // Turns the thumb into signs: +1 means the bottom or right edge, -1 the top or left
            // edge, and 0 means that axis is not resized. Any other value leaves both at 0 and
            // goes to the whole-rectangle path.
            switch(d)
            {
                case ResizingThumb.Bottom:
                    deltaHeight = +1;
                    break;
                case ResizingThumb.Top:
                    deltaHeight = -1;
                    break;
                case ResizingThumb.BottomLeft:
                    deltaHeight = +1;
                    deltaWidth = -1;
                    break;
                case ResizingThumb.TopLeft:
                    deltaHeight = -1;
                    deltaWidth = -1;
                    break;
                case ResizingThumb.BottomRight:
                    deltaHeight = +1;
                    deltaWidth = +1;
                    break;
                case ResizingThumb.Left:
                    deltaWidth = -1;
                    break;
                case ResizingThumb.Right:
                    deltaWidth = +1;
                    break;
                case ResizingThumb.TopRight:
                    deltaHeight = -1;
                    deltaWidth = +1;
                    break;
            }
   
            int iPonder = 0;
            // Glue mode snaps at 2.5 px; no-glue mode only reports alignment within 0.4 px.
            double tolerance = bGlue ? c_targetToleranceGlue : c_targetToleranceNoGlue;

            if (deltaWidth != 0 || deltaHeight != 0)
            {
                if (deltaHeight != 0)
                {
                    // The dragged horizontal edge is taken at its left end; only its Y matters for
                    // the vertical alignment.
                    ptOld = (deltaHeight >= 0) ? cadre.RectMax.BottomLeft : cadre.RectMax.TopLeft;
                    ptX = ptOld;

                    if (bGlue)
                    {
                        // With a single position, tryPointAlignY returns 0, 1 (edge of another
                        // frame) or 3 (a middle), so values above 2 mean a middle alignment.
                        if ((iPonder = tryPointAlignY(ref ptX, tolerance, ref dobjInYAlign, dObjThis)) == 0)
                        {
                            modeY = DesignTargetMode.Ok;
                        }
                        else
                        {
                           modeY = (iPonder > 2) ? DesignTargetMode.AlignedMiddle : DesignTargetMode.AlignedNoMiddle;
                        }
                        // After snapping, the margin rule may move the point again, and in that
                        // case the marker shows no alignment.
                        if (dTarget.MarginKeepY(ref ptX))
                        {
                            modeY = DesignTargetMode.Ok;
                        }                    
                    }
                    else
                    {
						// Here the margin rule moves the real point, while alignment runs on the
						// copy ptYc, so alignment changes only the marker mode and never the
						// point.
						if (dTarget.MarginKeepY(ref ptX))
						{
							bMarginKeep = true;
						}
                        Point ptYc = ptX;
                        if ((iPonder = tryPointAlignY(ref ptYc, tolerance, ref dobjInYAlign, dObjThis)) == 0)
                        {
                            modeY = DesignTargetMode.Ok;
                        }
                        else
                        {
                            modeY = (iPonder > 2) ? DesignTargetMode.AlignedMiddle : DesignTargetMode.AlignedNoMiddle;
                        }
                    }
                    // Any difference between the adjusted and the original edge becomes the
                    // vertical shift to apply.
                    if (ptX.Y != ptOld.Y)
                    {
                        vct.Y = ptX.Y - ptOld.Y;
                        bDoMove = true;
                    }
                }
                if (deltaWidth != 0)
                {
                    // For corner thumbs only X is replaced, so ptX keeps the Y already aligned
                    // above; for BottomRight it becomes (right, aligned bottom).
                    ptOld = (deltaWidth >= 0) ? cadre.RectMax.TopRight : cadre.RectMax.TopLeft;
                    if (deltaHeight != 0)
                    {
                        ptX.X = ptOld.X;
                    }
                    else
                    {
                        ptX = ptOld;
                    }

                    if (bGlue)
                    {
                        if ((iPonder = tryPointAlignX(ref ptX, tolerance, ref dobjInXAlign, dObjThis)) == 0)
                        {
                            modeX = DesignTargetMode.Ok;
                        }
                        else
                        {
                           modeX = (iPonder > 2) ? DesignTargetMode.AlignedMiddle : DesignTargetMode.AlignedNoMiddle;
                        }
                        if (dTarget.MarginKeepX(ref ptX))
                        {
                            modeX = DesignTargetMode.Ok;
                        } 
                    }
                    else
                    {
                        if (dTarget.MarginKeepX(ref ptX))
                        {
                            bMarginKeep = true;
                        }
                        Point ptXc = ptX;
                        if ((iPonder = tryPointAlignX(ref ptXc, tolerance, ref dobjInXAlign, dObjThis)) == 0)
                        {
                            modeX = DesignTargetMode.Ok;
                        }
                        else
                        {
                           modeX = (iPonder > 2) ? DesignTargetMode.AlignedMiddle : DesignTargetMode.AlignedNoMiddle;
                        }
                    }
                    // The horizontal shift is the adjusted X minus the original edge X.
                    if (ptX.X != ptOld.X)
                    {
                        vct.X = ptX.X - ptOld.X;
                        bDoMove = true;
                    }
                }
            }
            else
            {
                // Whole-frame move: the margin rule and alignment both work on a copy of the
                // bounding rectangle, and the shift is the difference of its corner.
                Rect rect = cadre.RectMax;
                Rect rectToReplace = rect;

                int alignedby1 = 0;
                int alignedby2 = 0;

                if (dTarget.MarginKeep(ref rectToReplace))
                {
                    bMarginKeep = true;
                }

                if (bGlue)
                {
                    alignedby1 = tryPointAlignY(ref rectToReplace, tolerance, ref dobjInYAlign, dObjThis);
                    alignedby2 = tryPointAlignX(ref rectToReplace, tolerance, ref dobjInXAlign, dObjThis);
                }
                else
                {
                    // In no-glue mode alignment works on a second copy, so rectToReplace keeps
                    // only the margin correction.
                    Rect rectture = rectToReplace;
                    alignedby1 =  tryPointAlignY(ref rectture, tolerance, ref dobjInYAlign, dObjThis);
                    alignedby2 =  tryPointAlignX(ref rectture, tolerance, ref dobjInXAlign, dObjThis);
                }

                // The marker uses the top-left and bottom-right corners, which the cases below may
                // collapse onto one line.
                ptX = rectToReplace.TopLeft;
                ptY = rectToReplace.BottomRight;

                if (rectToReplace.Y != rect.Y)
                {
                    vct.Y = rectToReplace.Y - rect.Y;
                    bDoMove = true;
                }

                if (rectToReplace.X != rect.X)
                {
                    vct.X = rectToReplace.X - rect.X;
                    bDoMove = true;
                }

                // Code 3 means the rectangle's centre sits on a middle, so both marker Ys are set
                // to the centre; code 4 puts the marker on the top edge and code 5 on the bottom
                // edge.
                if (alignedby1 >= 3)
                {
                    modeY = DesignTargetMode.AlignedMiddle;
                    switch (alignedby1)
                    {
                        case 3:
                            ptX.Y = (ptX.Y + ptY.Y) / 2;
                            ptY.Y = ptX.Y;
                            break;
                        case 4:
                            ptY.Y = ptX.Y;
                            break;
                        case 5:
                            ptX.Y = ptY.Y;
                            break;
                        default:
                            throw new Exception("targetMove.tryPointAlignY: invalid return!");
                    }
                }
                else
                {
                    // Code 1 flags the top edge and code 2 the bottom edge, through modeY and
                    // modeyY; the horizontal block below uses modeX and modexX the same way.
                    modeY = (alignedby1 == 1) ? DesignTargetMode.AlignedNoMiddle : DesignTargetMode.Ok;
                    modeyY = (alignedby1 == 2) ? DesignTargetMode.AlignedNoMiddle : DesignTargetMode.Ok;
                }
                if (alignedby2 >= 3)
                {
                    modeX = DesignTargetMode.AlignedMiddle;
                    switch (alignedby2)
                    {
                        case 3:
                            ptX.X = (ptX.X + ptY.X) / 2;
                            ptY.X = ptX.X;
                            break;
                        case 4:
                            ptY.X = ptX.X;
                            break;
                        case 5:
                            ptX.X = ptY.X;
                            break;
                        default:
                           throw new Exception("targetMove.tryPointAlignX: invalid return!");
                    }
                }
                else
                {
                    modeX = (alignedby2 == 1) ? DesignTargetMode.AlignedNoMiddle : DesignTargetMode.Ok;
                    modexX = (alignedby2 == 2) ? DesignTargetMode.AlignedNoMiddle : DesignTargetMode.Ok;
                }
            }


            // The shift is applied through MoveThumbByStepForGlue, which returns a new Cadre that
            // replaces the caller's through the ref parameter.
            if (bMarginKeep && bDoMove)
            {
                cadre = cadre.MoveThumbByStepForGlue(resThb, vct);
            }


            // The marker is updated on every call, even when nothing aligned and every mode is
            // None or Ok.
            dTarget.SetPoint(ptX, modeX, modeY, ptY, modexX, modeyY, dobjInXAlign, dobjInYAlign);

        }

        /// <summary>
        /// Hides the alignment marker once the drag or resize ends.
        /// </summary>
        public void TargetMoveEnd()
        {
            dTarget.SetPointHidden();
        }

        /// <summary>
        /// Wraps the single-position test; the point's X is written only when something aligned, so
        /// a 0 result leaves the point untouched.
        /// </summary>
        public int tryPointAlignX(ref Point pt, double tolerance, ref List<UCCadrePageAlbum> dobjInAlign, List<UCCadrePageAlbum> dobjToExclude)
        {
            double x = pt.X;
            int iret = tryPointAlignX(ref x, tolerance, ref dobjInAlign, dobjToExclude);
            if (iret == 0)
            {
                return 0;
            }
            pt.X = x;

            return iret;
        }

        /// <summary>
        /// Codes 2 and 5 aligned the right edge, so X is derived from it: a rectangle 50 wide whose
        /// right edge moves from 150 to 152 gets X = 102. Code 3 shifted pos1 by the centre offset,
        /// so X = pos1 covers it too.
        /// </summary>
        public int tryPointAlignX(ref Rect rect, double tolerance, ref List<UCCadrePageAlbum> dobjInAlign, List<UCCadrePageAlbum> dobjToExclude)
        {
            double pos1;
            double pos2;
            pos1 = rect.Left;
            pos2 = rect.Right;

            int iret = tryPointAlignX(ref pos1, ref pos2, tolerance, ref dobjInAlign, dobjToExclude);
            if (iret == 0)
            {
                return 0;
            }

            // Only X moves; the width stays the same, so the opposite edge follows the aligned
            // one.
            if (iret == 2 || iret == 5)
            {
                rect.X = pos2 - rect.Width;
            }
            else
            {
                rect.X = pos1;
            }

            return iret;
        }

        public int tryPointAlignY(ref Point pt, double tolerance, ref List<UCCadrePageAlbum> dobjInAlign, List<UCCadrePageAlbum> dobjToExclude)
        {
            double y = pt.Y;
            int iret = tryPointAlignY(ref y, tolerance, ref dobjInAlign, dobjToExclude);
            if (iret == 0)
            {
                return 0;
            }
            pt.Y = y;

            return iret;
        }

        /// <summary>
        /// Vertical twin of the rectangle X overload: codes 2 and 5 set Y from the bottom edge, and
        /// the other codes set Y from the top.
        /// </summary>
        public int tryPointAlignY(ref Rect rect, double tolerance, ref List<UCCadrePageAlbum> dobjInAlign, List<UCCadrePageAlbum> dobjToExclude)
        {
            double pos1;
            double pos2;
            pos1 = rect.Top;
            pos2 = rect.Bottom;

            int iret = tryPointAlignY(ref pos1, ref pos2, tolerance, ref dobjInAlign, dobjToExclude);
            if (iret == 0)
            {
                return 0;
            }

            if (iret == 2 || iret == 5)
            {
                rect.Y = pos2 - rect.Height;
            }
            else
            {
                rect.Y = pos1;
            }

            return iret;
        }

        /// <summary>
        /// tryPointAlignX
        /// 
        /// Return :
        /// 0 = no alignement
        /// 1 = pos1 aligné
        /// 2 = pos2 aligné
        /// 3 = milieu aligné sur un milieu
        /// 4 = pos1 aligné sur un milieu
        /// 5 = pos2 aligné sur un milieu
        /// </summary>
        /// <param name="pos1"></param>
        /// <param name="pos2"></param>
        /// <param name="tolerance"></param>
        /// <param name="dobjInAlign"></param>
        /// <param name="dobjToExclude"></param>
        public int tryPointAlignX(ref double pos1, ref double pos2, double tolerance, ref List<UCCadrePageAlbum> dobjInAlign, List<UCCadrePageAlbum> dobjToExclude)
        {
            // Each later successful test overwrites iret, so the last match in this fixed order
            // wins: left edge, right edge, centre on a middle, left on a middle, right on a
            // middle, then the page-middle tests. The retpos and ponder values are passed by
            // reference to every test and carry across candidates.
            int iret = 0;
            Nullable<double> ponder = null;
            double retpos = 0;
            double center;

            double ptPos1 = pos1;
            double ptPos2 = pos2;
            center = (ptPos1 + ptPos2) / 2;

            foreach (UCCadrePageAlbum dobj in this.Cadres)
            {
                // Frames in the exclude list, normally the frame being moved, are skipped so a
                // frame never aligns with itself.
                if (dobjToExclude != null && dobjToExclude.Find(entry => entry == dobj) != null)
                {
                    continue;
                }
                if (dobj.tryPointAlignX(pos1, ref retpos, tolerance, ref ponder, ref dobjInAlign))
                {
                    iret = 1;
                }
                if (dobj.tryPointAlignX(pos2, ref retpos, tolerance, ref ponder, ref dobjInAlign))
                {
                    iret = 2;
                }
                if (dobj.tryPointAlignXmiddle(center, ref retpos, tolerance, ref ponder, ref dobjInAlign))
                {
                    iret = 3;
                }
                if (dobj.tryPointAlignXmiddle(pos1, ref retpos, tolerance, ref ponder, ref dobjInAlign))
                {
                    iret = 4;
                }
                if (dobj.tryPointAlignXmiddle(pos2, ref retpos, tolerance, ref ponder, ref dobjInAlign))
                {
                    iret = 5;
                }
            }
            if (this.page_tryPointAlignXmiddle(center, ref retpos, tolerance, ref ponder, ref dobjInAlign))
            {
                iret = 3;
            }
            if (this.page_tryPointAlignXmiddle(pos1, ref retpos, tolerance, ref ponder, ref dobjInAlign))
            {
                iret = 4;
            }
            if (this.page_tryPointAlignXmiddle(pos2, ref retpos, tolerance, ref ponder, ref dobjInAlign))
            {
                iret = 5;
            }
            // Only the edge matching the winning code is moved. For code 3 both edges shift by the
            // centre offset: with 100 and 150 (centre 125) and retpos 126, they become 101 and
            // 151.
            switch (iret)
            {
                case 0:
                    break;
                case 1:
                case 4:
                    pos1 = retpos;
                    break;
                case 2:
                case 5:
                    pos2 = retpos;
                    break;
                case 3:
                    pos1 += retpos - center;
                    pos2 += retpos - center;
                    break;
                default:
                  throw new Exception("tryPointAlignX: invalid return!");
            }

            return iret;
        }

        /// <summary>
        /// Single-position variant returning 0, 1 or 3. ptPos1 keeps the original value for
        /// comparisons, while the tests write the aligned position straight into pos1.
        /// </summary>
        public int tryPointAlignX(ref double pos1, double tolerance, ref List<UCCadrePageAlbum> dobjInAlign, List<UCCadrePageAlbum> dobjToExclude)
        {
            int iret = 0;
            Nullable<double> ponder = null;

            double ptPos1 = pos1;

            foreach (UCCadrePageAlbum dobj in this.Cadres)
            {
                if (dobjToExclude != null && dobjToExclude.Find(entry => entry == dobj) != null)
                {
                    continue;
                }
                if (dobj.tryPointAlignX(ptPos1, ref pos1, tolerance, ref ponder, ref dobjInAlign))
                {
                    iret = 1;
                }
                if (dobj.tryPointAlignXmiddle(ptPos1, ref pos1, tolerance, ref ponder, ref dobjInAlign))
                {
                    iret = 3;
                }
            }
            if (this.page_tryPointAlignXmiddle(ptPos1, ref pos1, tolerance, ref ponder, ref dobjInAlign))
            {
                iret = 3;
            }

            return iret;
        }

        /// <summary>
        /// Vertical twin of the two-edge X test: the same order of tests, the same return codes,
        /// and top and bottom in place of left and right.
        /// </summary>
        public int tryPointAlignY(ref double pos1, ref double pos2, double tolerance, ref List<UCCadrePageAlbum> dobjInAlign, List<UCCadrePageAlbum> dobjToExclude)
        {
            int iret = 0;
            Nullable<double> ponder = null;
            double retpos = 0;
            double center;

            double ptPos1 = pos1;
            double ptPos2 = pos2;
            center = (ptPos1 + ptPos2) / 2;
            foreach (UCCadrePageAlbum dobj in this.Cadres)
            {
                if (dobjToExclude != null && dobjToExclude.Find(entry => entry == dobj) != null)
                {
                    continue;
                }
                if (dobj.tryPointAlignY(pos1, ref retpos, tolerance, ref ponder, ref dobjInAlign))
                {
                    iret = 1;
                }
                if (dobj.tryPointAlignY(pos2, ref retpos, tolerance, ref ponder, ref dobjInAlign))
                {
                    iret = 2;
                }
                if (dobj.tryPointAlignYmiddle(center, ref retpos, tolerance, ref ponder, ref dobjInAlign))
                {
                    iret = 3;
                }
                if (dobj.tryPointAlignYmiddle(pos1, ref retpos, tolerance, ref ponder, ref dobjInAlign))
                {
                    iret = 4;
                }
                if (dobj.tryPointAlignYmiddle(pos2, ref retpos, tolerance, ref ponder, ref dobjInAlign))
                {
                    iret = 5;
                }
            }
            if (this.page_tryPointAlignYmiddle(center, ref retpos, tolerance, ref ponder, ref dobjInAlign))
            {
                iret = 3;
            }
            if (this.page_tryPointAlignYmiddle(pos1, ref retpos, tolerance, ref ponder, ref dobjInAlign))
            {
                iret = 4;
            }
            if (this.page_tryPointAlignYmiddle(pos2, ref retpos, tolerance, ref ponder, ref dobjInAlign))
            {
                iret = 5;
            }
            switch (iret)
            {
                case 0:
                    break;
                case 1:
                case 4:
                    pos1 = retpos;
                    break;
                case 2:
                case 5:
                    pos2 = retpos;
                    break;
                case 3:
                    pos1 += retpos - center;
                    pos2 += retpos - center;
                    break;
                default:
                  throw new Exception("tryPointAlignY: invalid return!");
            }

            return iret;
        }

        /// <summary>
        /// Vertical twin of the single-position X test, returning 0, 1 or 3.
        /// </summary>
        public int tryPointAlignY(ref double pos1, double tolerance, ref List<UCCadrePageAlbum> dobjInAlign, List<UCCadrePageAlbum> dobjToExclude)
        {
            int iret = 0;
            Nullable<double> ponder = null;

            double ptPos1 = pos1;

            foreach (UCCadrePageAlbum dobj in this.Cadres)
            {
                if (dobjToExclude != null && dobjToExclude.Find(entry => entry == dobj) != null)
                {
                    continue;
                }
                if (dobj.tryPointAlignY(ptPos1, ref pos1, tolerance, ref ponder, ref dobjInAlign))
                {
                    iret = 1;
                }
                if (dobj.tryPointAlignYmiddle(ptPos1, ref pos1, tolerance, ref ponder, ref dobjInAlign))
                {
                    iret = 3;
                }
            }
            if (this.page_tryPointAlignYmiddle(ptPos1, ref pos1, tolerance, ref ponder, ref dobjInAlign))
            {
                iret = 3;
            }

            return iret;
        }
        /// <summary>
        /// tryPointAlignXmiddle : alignement sur le milieu horizontal de la page
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="newpos"></param>
        /// <param name="tolerance"></param>
        /// <param name="ponder"></param>
        /// <param name="dobjInAlign"></param>
        /// <returns></returns>
        public bool page_tryPointAlignXmiddle(double pos, ref double newpos, double tolerance, ref Nullable<double> ponder, ref List<UCCadrePageAlbum> dobjInAlign)
        {
            // The reference is half of ActualWidth, the rendered width, while frame placement
            // elsewhere uses Width. With a null frame passed to toleranceOk, a match for 401 on an
            // 800 wide page snaps the position to 400.
            bool bReturn = false;

            double widthRef = this.ActualWidth / 2;
            if (UCCadrePageAlbum.toleranceOk(null, pos, widthRef, tolerance, ref ponder, ref dobjInAlign))
            {
                newpos = widthRef;
                bReturn = true;
            }      

            return bReturn;
        }
        /// <summary>
        /// tryPointAlignYmiddle : alignement sur le milieu vertical de la page
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="newpos"></param>
        /// <param name="tolerance"></param>
        /// <param name="ponder"></param>
        /// <param name="dobjInAlign"></param>
        /// <returns></returns>
        public bool page_tryPointAlignYmiddle(double pos, ref double newpos, double tolerance, ref Nullable<double> ponder, ref List<UCCadrePageAlbum> dobjInAlign)
        {
            bool bReturn = false;

            // Same test against half of ActualHeight, the rendered height.
            double heightRef = this.ActualHeight / 2;
            if (UCCadrePageAlbum.toleranceOk(null, pos, heightRef, tolerance, ref ponder, ref dobjInAlign))
            {
                newpos = heightRef;
                bReturn = true;
            }

            return bReturn;
        }

        /// <summary>
        /// Setting the margin pushes it to dTarget, which applies it in its margin checks; an
        /// unchanged value is ignored.
        /// </summary>
        public int DesignMargin
        {
            get { return m_designMargin; }
            set
            {
                if (m_designMargin == value)
                    return;
                m_designMargin = value;

                dTarget.DesignMargin = value;
            }
        }

        #region Loading and Unloading

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// The page number is refreshed on each load, because the labels depend on PageData, which
        /// may have been set before the page was shown.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            UpdatePageNum();
        }

        /// <summary>
        /// Wires the page for editing: it sets the canvas data context, creates the pointer tool,
        /// and attaches the mouse and drag handlers. Each call adds another subscription of every
        /// handler, so it must be paired with OnPageEventUnregister.
        /// </summary>
        public void OnPageEventRegister(Page page)
        {
            canvasGeneral.DataContext = this;

            toolPointer = new UserControlPagePointer(this);

            this.MouseDown += new MouseButtonEventHandler(this.DrawingCanvas_MouseDown);
            this.MouseMove += new MouseEventHandler(this.DrawingCanvas_MouseMove);
            this.MouseUp += new MouseButtonEventHandler(this.DrawingCanvas_MouseUp);
            this.LostMouseCapture += new MouseEventHandler(DrawingCanvas_LostMouseCapture);

            this.PreviewDragEnter += new DragEventHandler(UCPageAlbum_PreviewDragEnter);
            this.DragEnter += new DragEventHandler(UCPageAlbum_DragEnter);
            this.DragOver += new DragEventHandler(this.UCPageAlbum_DragOver);
            this.DragLeave += new DragEventHandler(this.UCPageAlbum_DragLeave);
            this.Drop += new DragEventHandler(this.DrawingCanvas_Drop);

            UpdatePageNum();
        }

        /// <summary>
        /// Undoes OnPageEventRegister and sets lstCadres and _pages to null, so Cadres, Selection
        /// and the drop handlers should not be used on this page afterwards. Handlers are detached
        /// only when a pointer tool exists.
        /// </summary>
        public void OnPageEventUnregister(Page page)
        {
            canvasGeneral.DataContext = null;

            if (lstCadres != null)
            {
                lstCadres.CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(this.lstCadres_CollectionChanged);
                lstCadres = null;
            }
            if (toolPointer != null)
            {
                toolPointer.Dispose();
                toolPointer = null;

                this.MouseDown -= new MouseButtonEventHandler(this.DrawingCanvas_MouseDown);
                this.MouseMove -= new MouseEventHandler(this.DrawingCanvas_MouseMove);
                this.MouseUp -= new MouseButtonEventHandler(this.DrawingCanvas_MouseUp);
                this.LostMouseCapture -= new MouseEventHandler(DrawingCanvas_LostMouseCapture);

                this.PreviewDragEnter -= new DragEventHandler(this.UCPageAlbum_PreviewDragEnter);
                this.DragEnter -= new DragEventHandler(this.UCPageAlbum_DragEnter);
                this.DragOver -= new DragEventHandler(this.UCPageAlbum_DragOver);
                this.DragLeave -= new DragEventHandler(this.UCPageAlbum_DragLeave);
                this.Drop -= new DragEventHandler(this.DrawingCanvas_Drop);

            }
            _pages = null;
        }

        #endregion

        #region Classe Bubbling

        /// <summary>
        /// Returns the next UIElement up the visual tree
        /// </summary>
        private IUCPageAlbum interfaceNotif
        {
            // Walks up the visual parents and returns the nearest one implementing IUCPageAlbum,
            // or null when the page is not in such a tree.
            get
            {
                //Walk the visual tree up till we find an object of type T
                for (DependencyObject vtParent = VisualTreeHelper.GetParent(this); vtParent != null; vtParent = VisualTreeHelper.GetParent(vtParent))
                {
                    if (vtParent is IUCPageAlbum)
                        return vtParent as IUCPageAlbum;
                }
                //There's no parent of this type
                return null;
            }

        }

        /// <summary>
        /// Forwards image usage changes to that ancestor and silently does nothing when there is
        /// none. In this control a null frame means the image has been released from its frame.
        /// </summary>
        private void imageUsedUpdate(UCCadrePageAlbum cadre, ImageFile file, ImageUsedCtx ctx)
        {
            IUCPageAlbum notif = interfaceNotif;
            if (notif == null)
                return;
            notif.imageUsedUpdate(cadre, file, ctx);
        }

        #endregion

        #region PageTitle

        /// <summary>
        /// Labels are hidden when there is no data or the number is outside 1 to 9998. Otherwise an
        /// odd NumeroPageReel shows the number on the left label and an even one on the right; the
        /// text shows NumeroPage, for example real page 3 shows on the left.
        /// </summary>
        public void UpdatePageNum()
        {
            PageAlbumData page = PageData;
            if (page == null || page.NumeroPage <= 0 || page.NumeroPage >= 9999)
            {
                pageNumLeft.Visibility = pageNumRight.Visibility = Visibility.Collapsed;
                return;
            }
            if (page.NumeroPageReel % 2 != 0)
            {
                pageNumLeft.Content = App.TRANSLATOR.GetTranslationDflt("UserControlPageAlbum.PageNum", "#Page {0}", page.NumeroPage);
                pageNumLeft.Visibility = System.Windows.Visibility.Visible;
                pageNumRight.Visibility = System.Windows.Visibility.Collapsed;
                return;
            }
            pageNumRight.Content = App.TRANSLATOR.GetTranslationDflt("UserControlPageAlbum.PageNum", "#Page {0}", page.NumeroPage);
            pageNumLeft.Visibility = System.Windows.Visibility.Collapsed;
            pageNumRight.Visibility = System.Windows.Visibility.Visible;
            return;
        }

        #endregion

        #region Page properties

        /// <summary>
        /// Thumbnails are shown only for pages that are not fixed.
        /// </summary>
        public Visibility ThumbnailVisibility
        {
            get
            {
                if (!this.IsPageFixed)
                    return System.Windows.Visibility.Visible;
                return System.Windows.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// A page cannot move if it is fixed, has no data, or has a number outside 1 to 9998, the
        /// same range UpdatePageNum displays.
        /// </summary>
        public bool IsPageLocationFixed
        {
            get
            {
                if (IsPageFixed)
                    return true;
                PageAlbumData thisPageData = PageData;
                if (thisPageData == null || thisPageData.NumeroPage <= 0 || thisPageData.NumeroPage >= 9999)
                    return true;
                return false;
            }
        }

        /// <summary>
        /// Decides whether this page may move to indexDst among items. Neither the source nor the
        /// target may be fixed in place, and the index must fall between the first movable page and
        /// the last movable page.
        /// </summary>
        public bool CanMovePage(ObservableCollection<UserControl> items, int indexDst, UserControl ucDest, DropPosition hor)
        {
            #region Check source
            if (Object.ReferenceEquals(ucDest, this))
                return false;
            if (this.IsPageLocationFixed)
                return false;
            #endregion

            #region Check Dest
            if (!(ucDest is UCPageAlbum) || (ucDest as UCPageAlbum).IsPageLocationFixed)
                return false;
            #endregion

            #region Compute indexFirstNormalPage (index of first non-fixed page)
            // Counts the leading items that are not movable pages. For [cover, p1, p2, p3, back]
            // with cover and back fixed it stops at 1; if no page is movable it reaches
            // items.Count.
            int indexFirstNormalPage = 0;
            foreach (UserControl uc in items)
            {
                if (uc is UCPageAlbum && !(uc as UCPageAlbum).IsPageLocationFixed)
                    break;
                indexFirstNormalPage++;
            }
            #endregion
            #region Check dest index in range
            if(indexDst < indexFirstNormalPage)
                return false;
            if (indexDst != indexFirstNormalPage)
            {
                int indexLastNormalPagePlus1;
                // Scans down from the end for the last movable page without going below the first
                // one; in the example it skips back at 4 and stops at 3, so only indexes 1 to 3
                // are accepted.
                for (indexLastNormalPagePlus1 = items.Count - 1; indexLastNormalPagePlus1 > indexFirstNormalPage; indexLastNormalPagePlus1--)
                {
                    UserControl uc = items[indexLastNormalPagePlus1];
                    if (uc is UCPageAlbum && !(uc as UCPageAlbum).IsPageLocationFixed)
                        break;
                }
                if(indexDst > indexLastNormalPagePlus1)
                    return false;
            }
            #endregion

            return true;
            
        }

        #endregion
    }
}
