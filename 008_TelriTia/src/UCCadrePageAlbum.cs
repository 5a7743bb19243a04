/*
 * Implements a WPF user control for one frame on an album page that shows either an image or text.
 * The frame's geometry, crop, rotation, text style and border are dependency properties registered
 * in the static constructor, and the XAML canvas binds to them. Geometry is held as a top-left
 * corner, a bottom-right corner and a width and height, and the setters keep these, the move
 * rectangle size and CentreCadre in step. The crop is stored as ViewBoxPixel in source pixels,
 * mirrored into ViewBox and into the ImageFile; content moves shift it, while container moves and
 * rotations go through a Cadre value that the parent UCPageAlbum adjusts. Interactive edits run as
 * Start, Move, End calls that set and clear _currentOp, most of which raise CadreChanged and drop
 * the cached calcCadre, and the toleranceOk/tryPointAlign methods let a page snap to the nearest
 * frame edge or centre.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;

using Zenrotix.TelriTia.Tools;

using log4net;
using System.Windows.Documents;

namespace TelriTia
{
    /// <summary>
    /// Interaction logic for UserControlCadrePageAlbum.xaml
    /// </summary>
    public partial class UCCadrePageAlbum : UserControl
    {
        #region Nested Types

        /// <summary>
        /// The interactive operation under way. StartMove, StartMoveContainer, StartResize and
        /// StartRotateCadre set it, and EndMove, EndMoveContainer, EndRotateCadre and Normalize set
        /// it back to None. IsMoveOrResizeContainerInProcess reads only Move_container and Resize,
        /// so a content move or a rotation does not count as a container move.
        /// </summary>
        public enum CadreOperation
        {
            None,
            Move_container,
            Move_content,
            Resize,
            Rotate_container
        };

        /// <summary>
        /// Kind of content held by the frame, stored in ContentType. Undef is the registered
        /// default. OnContentTypeChanged makes the text visible only for Text, and IsEmpty applies
        /// different tests to Image and Text and reports Undef as not empty.
        /// </summary>
        public enum CadreType
        {
            Undef,
            Image,
            Text
        };

        #endregion

        #region Constants

        /// <summary>
        /// Minimum hit-test band in drawing units. LineHitTestWidth doubles it, so the band is at
        /// least 8 even when the line is thinner.
        /// </summary>
        protected const Double HitTestWidth = 4.0D;
        /// <summary>
        /// Handle edge length on screen. GetHandleRectangle divides it by graphicsActualScale, so
        /// at a scale of 2 a handle is 6 units wide in frame coordinates and looks the same size
        /// when drawn, unless 1.1 times the line width is larger.
        /// </summary>
        protected const Double HandleSize = 12.0D;

        #endregion

        #region Dependency properties

        /// <summary>
        /// The static constructor assigns every DependencyProperty field below once. Most CLR
        /// wrappers further down compare the stored value with the new one and call SetValue only
        /// when they differ.
        /// </summary>
        public static DependencyProperty ContentTypeProperty;

        /// <summary>
        /// Frame geometry. PosXCadre/PosYCadre is the top-left corner, PosX2Cadre/PosY2Cadre the
        /// bottom-right corner, and LargeurCadre/HauteurCadre the width and height. PosX2Cadre
        /// shares its change callback with LargeurCadre, and PosY2Cadre shares its callback with
        /// HauteurCadre.
        /// </summary>
        public static DependencyProperty CadreDataProperty;
        public static DependencyProperty PosXCadreProperty;
        public static DependencyProperty PosYCadreProperty;
        public static DependencyProperty PosX2CadreProperty;
        public static DependencyProperty PosY2CadreProperty;
        public static DependencyProperty LargeurCadreProperty;
        public static DependencyProperty HauteurCadreProperty;

        /// <summary>
        /// Source bitmap shown in the frame. Each change runs OnImageCadreChanged, which rebuilds
        /// the crop rectangle for the new image.
        /// </summary>
        public static DependencyProperty ImageCadreProperty;

        /// <summary>
        /// ViewBoxPixel is the crop rectangle in source pixels. ViewBox is the same rectangle
        /// scaled by the bitmap's Width/PixelWidth and Height/PixelHeight ratios, and it is only
        /// ever written by the ViewBoxPixel setter.
        /// </summary>
        public static DependencyProperty ViewBoxProperty;
        public static DependencyProperty ViewBoxPixelProperty;
        /// <summary>
        /// When true, a new image is centred at zoom 1 instead of keeping the current zoom.
        /// Move_ViewBox clears it as soon as the user drags the content.
        /// </summary>
        public static DependencyProperty AutoCropProperty;

        /// <summary>
        /// These four flags tell whether the crop can still slide toward each edge of the image.
        /// UpdateCroppingProperties recomputes them from ViewBoxPixel after each automatic crop
        /// adjustment.
        /// </summary>
        public static DependencyProperty IsVerticalCroppingTopAlignPossibleProperty;
        public static DependencyProperty IsVerticalCroppingBottomAlignPossibleProperty;
        public static DependencyProperty IsHorizontalCroppingLeftAlignPossibleProperty;
        public static DependencyProperty IsHorizontalCroppingRightAlignPossibleProperty;

        /// <summary>
        /// Zoom bounds. UpdateZoomProperties resets them to 1 and 6 after each crop adjustment, and
        /// these are also the registered defaults.
        /// </summary>
        public static DependencyProperty MinimumZoomProperty;
        public static DependencyProperty MaximumZoomProperty;

        public static DependencyProperty IsCadreFixedProperty;

        /// <summary>
        /// Size of the move rectangle. The corner and size setters write it as the frame size plus
        /// 10, which gives a 5-unit margin on each side.
        /// </summary>
        public static DependencyProperty RectMoveWidthProperty;
        public static DependencyProperty RectMoveHeightProperty;

        /// <summary>
        /// AngleRotationCadre turns the whole frame around its centre. AngleRotationImage turns
        /// only the image inside the frame, and its callback also pushes the angle into the
        /// ImageFile and recomputes ScaleImage.
        /// </summary>
        public static DependencyProperty AngleRotationCadreProperty;
        public static DependencyProperty AngleRotationImageProperty;

        /// <summary>
        /// ScaleImage is the extra image magnification that AdjustScale sets to at least 1 so a
        /// rotated image still covers the frame. CentreCadre is recomputed as the midpoint of the
        /// two corners by each geometry setter.
        /// </summary>
        public static DependencyProperty ScaleImageProperty;
        public static DependencyProperty CentreCadreProperty;

        //Texte
        public static DependencyProperty TextFontProperty;
        /// <summary>
        /// The text style properties here have no change callbacks. They are read through bindings
        /// in the XAML.
        /// </summary>
        public static DependencyProperty TextSizeProperty;
        public static DependencyProperty TextStyleProperty;
        public static DependencyProperty TextWeightProperty;
        public static DependencyProperty TextHorizontalAlignmentProperty;
        public static DependencyProperty TextForegroundProperty;
        /// <summary>
        /// The brush properties are readonly fields, unlike their colour twins. Each colour has a
        /// brush partner, and the two callbacks convert in both directions, so setting either one
        /// updates the other.
        /// </summary>
        public static readonly DependencyProperty TextForegroundBrushProperty;
        public static DependencyProperty TextBackgroundProperty;
        public static readonly DependencyProperty TextBackgroundBrushProperty;
        public static DependencyProperty TextVisibilityProperty;

        //Lisere
        public static DependencyProperty CouleurDernierLisereProperty;
        /// <summary>
        /// Border thickness and colour saved by SauverParametresLisere so that
        /// RestaurerParametresLisere can put them back after a temporary change.
        /// </summary>
        public static DependencyProperty EpaisseurDernierLisereProperty;
        public static DependencyProperty CouleurLisereProperty;
        public static DependencyProperty CouleurLisereBrushProperty;
        public static DependencyProperty EpaisseurLisereProperty;
        public static DependencyProperty LisereVisibilityProperty;

        /// <summary>
        /// Routed events registered in the static constructor with bubble routing, so a containing
        /// page can handle them for every frame it holds.
        /// </summary>
        public static RoutedEvent IsSelectedChangedEvent;
        public static RoutedEvent CadreChangedEvent;
        public static RoutedEvent IsDropTargetChangedEvent;
        #endregion

        #region Data

        /// <summary>
        /// Identifier returned by Id. Both constructors set it to GetHashCode(), and the Id setter
        /// can replace it.
        /// </summary>
        protected int objectId;
        /// <summary>
        /// Image model shared by ImageSource and ImageSourceExt. The ViewBoxPixel, ScaleImage,
        /// AngleRotationImage and ActualZoom paths copy their values into it whenever it is not
        /// null.
        /// </summary>
        protected ImageFile imageFile = null;
        protected Boolean selected;
        protected Boolean isDropTarget;

        /// <summary>
        /// Current operation. See CadreOperation for who sets and clears it.
        /// </summary>
        protected CadreOperation _currentOp = CadreOperation.None;
        /// <summary>
        /// Crop rectangle captured by StartMove. Move_ViewBox always offsets this snapshot by the
        /// total pointer displacement, so repeated mouse events do not add up their errors.
        /// </summary>
        private Rect viewboxIniMove = new Rect();
        /// <summary>
        /// Crop rectangle captured by StartResize.
        /// </summary>
        private Rect viewboxIniResize = new Rect();
        /// <summary>
        /// Frame angle captured by StartRotateCadre.
        /// </summary>
        private double angleRotationCadreInit = 0;
        /// <summary>
        /// Undo stack of frame angles, stored as boxed doubles. StartRotateCadre pushes onto it and
        /// AnnulerDerniereOperation pops from it. The width/height constructor leaves it null, and
        /// the code that uses it accepts null.
        /// </summary>
        private ArrayList _ListeOperations;
        /// <summary>
        /// Zoom factor of the crop. A zoom of 2 halves the crop rectangle from GetInitialRect in
        /// both directions.
        /// </summary>
        protected Double _actualZoom = 1.0;
        /// <summary>
        /// When false, a selected frame does not show its yellow selection rectangle. A drop target
        /// still shows its green one.
        /// </summary>
        protected bool showSelectedRectangle = true;

        /// <summary>
        /// Pointer position when a move starts. Content moves and container moves share it, so only
        /// one move can run at a time.
        /// </summary>
        private Point ptIniMove = new Point(0, 0);
        /// <summary>
        /// Frame top-left when StartMoveContainer runs. Move_Container rebuilds the position from
        /// this point plus the total delta.
        /// </summary>
        private Point posCadreIniMove = new Point(0, 0);
        private Point ptIniResize = new Point(0, 0);

        /// <summary>
        /// graphicsLineWidth and graphicsActualScale together give ActualLineWidth, which
        /// GetHandleRectangle and LineHitTestWidth use.
        /// </summary>
        protected Double graphicsLineWidth;
        protected System.Windows.Media.Color graphicsObjectColor;
        /// <summary>
        /// While true, MakeHitTest never reports handles 1 to 8, so only moves and content hits are
        /// detected. Nothing shown here sets it to false.
        /// </summary>
        protected Boolean _handlesManagementOff = true;
        protected Double graphicsActualScale = 1.0;

        /// <summary>
        /// Black, white and blue fills shared by every instance. DrawTrackerRectangle layers them
        /// as three nested squares.
        /// </summary>
        private static System.Windows.Media.SolidColorBrush handleBrush1;
        private static System.Windows.Media.SolidColorBrush handleBrush2;
        private static System.Windows.Media.SolidColorBrush handleBrush3;

        /// <summary>
        /// Frame whose border values were last saved by SauverParametresLisere. It is null after
        /// RestaurerParametresLisere.
        /// </summary>
        private UCCadrePageAlbum _cadreReferenceLisere = null;

        #endregion

        #region Events

        /// <summary>
        /// CLR event wrapper over the routed event, so handlers attached here also see the event as
        /// it bubbles to parents.
        /// </summary>
        public event RoutedEventHandler IsSelectedChanged
        {
            add { AddHandler(IsSelectedChangedEvent, value); }
            remove { RemoveHandler(IsSelectedChangedEvent, value); }
        }

        public event RoutedEventHandler IsDropTargetChanged
        {
            add { AddHandler(IsDropTargetChangedEvent, value); }
            remove { RemoveHandler(IsDropTargetChangedEvent, value); }
        }

        public event RoutedEventHandler CadreChanged
        {
            add { AddHandler(CadreChangedEvent, value); }
            remove { RemoveHandler(CadreChangedEvent, value); }
        }
        #endregion

        /// <summary>
        /// Runs once per process, before any instance exists. It registers the routed events, the
        /// handle brushes and every dependency property with its default value and change callback.
        /// </summary>
        static UCCadrePageAlbum()
        {
            IsSelectedChangedEvent = EventManager.RegisterRoutedEvent(
                "IsSelectedChanged",
                RoutingStrategy.Bubble,
                typeof(EventHandler),
                typeof(UCCadrePageAlbum));

            CadreChangedEvent = EventManager.RegisterRoutedEvent(
                "CadreChanged",
               RoutingStrategy.Bubble,
                typeof(EventHandler),
                typeof(UCCadrePageAlbum));

            IsDropTargetChangedEvent = EventManager.RegisterRoutedEvent(
                "IsDropTargetChanged",
                RoutingStrategy.Bubble,
                typeof(EventHandler),
                typeof(UCCadrePageAlbum));


            // The brushes are shared by every instance.
            handleBrush1 = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 0, 0, 0));
            handleBrush2 = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 255, 255, 255));
            handleBrush3 = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 0, 0, 255));

            ContentTypeProperty = DependencyProperty.Register("ContentType",
                                                              typeof(CadreType),
                                                              typeof(UCCadrePageAlbum),
                                                              new PropertyMetadata(CadreType.Undef, OnContentTypeChanged));

            // The default CadreAlbumData is a single instance created here and shared by every
            // frame that has not set its own value. ImageSourceExt checks for this instance by
            // reference and replaces it before writing to it.
            CadreDataProperty = DependencyProperty.Register("CadreData",
                                                                                              typeof(CadreAlbumData),
                                                                                              typeof(UCCadrePageAlbum),
                                                                                              new PropertyMetadata(new CadreAlbumData(), OnCadreDataChanged));

            PosXCadreProperty = DependencyProperty.Register("PosXCadre",
                                                              typeof(Double),
                                                              typeof(UCCadrePageAlbum),
                                                              new PropertyMetadata(0.0D, OnPosXCadreChanged));

            PosYCadreProperty = DependencyProperty.Register("PosYCadre",
                                                              typeof(Double),
                                                              typeof(UCCadrePageAlbum),
                                                              new PropertyMetadata(0.0D, OnPosYCadreChanged));

            PosX2CadreProperty = DependencyProperty.Register("PosX2Cadre",
                                                            typeof(Double),
                                                            typeof(UCCadrePageAlbum),
                                                            new PropertyMetadata(0.0D, OnLargeurCadreChanged));

            PosY2CadreProperty = DependencyProperty.Register("PosY2Cadre",
                                                            typeof(Double),
                                                            typeof(UCCadrePageAlbum),
                                                            new PropertyMetadata(0.0D, OnHauteurCadreChanged));

            LargeurCadreProperty = DependencyProperty.Register("LargeurCadre",
                                                              typeof(Double),
                                                              typeof(UCCadrePageAlbum),
                                                              new PropertyMetadata(0.0D, OnLargeurCadreChanged));

            HauteurCadreProperty = DependencyProperty.Register("HauteurCadre",
                                                              typeof(Double),
                                                              typeof(UCCadrePageAlbum),
                                                              new PropertyMetadata(0.0D, OnHauteurCadreChanged));

            IsCadreFixedProperty = DependencyProperty.Register("IsCadreFixed",
                                                              typeof(Boolean),
                                                              typeof(UCCadrePageAlbum),
                                                              new PropertyMetadata(false, OnIsCadreFixedChanged));



            ImageCadreProperty = DependencyProperty.Register("ImageCadre",
                                                           typeof(BitmapFrame),
                                                           typeof(UCCadrePageAlbum),
                                                           new PropertyMetadata(null, OnImageCadreChanged));

            ViewBoxProperty = DependencyProperty.Register("ViewBox",
                                                          typeof(Rect),
                                                          typeof(UCCadrePageAlbum),
                                                          new PropertyMetadata(new Rect(new Point(0d, 0d), new Size(1d, 1d)), OnViewBoxChanged));

            ViewBoxPixelProperty = DependencyProperty.Register("ViewBoxPixel",
                                                          typeof(Rect),
                                                          typeof(UCCadrePageAlbum),
                                                          new PropertyMetadata(new Rect(new Point(0d, 0d), new Size(1d, 1d)), OnViewBoxPixelChanged));

            AutoCropProperty = DependencyProperty.Register("AutoCrop",
                                                          typeof(bool),
                                                          typeof(UCCadrePageAlbum),
                                                          new PropertyMetadata(false, OnAutoCropChanged));

            AngleRotationCadreProperty = DependencyProperty.Register("AngleRotationCadre",
                                                              typeof(Double),
                                                              typeof(UCCadrePageAlbum),
                                                              new PropertyMetadata(0.0D, OnAngleRotationCadreChanged));

            AngleRotationImageProperty = DependencyProperty.Register("AngleRotationImage",
                                                                     typeof(Double),
                                                                     typeof(UCCadrePageAlbum),
                                                                     new PropertyMetadata(0.0D, OnAngleRotationImageChanged));

            CentreCadreProperty = DependencyProperty.Register("CentreCadre",
                                                                 typeof(Point),
                                                                 typeof(UCCadrePageAlbum),
                                                                 new PropertyMetadata(new Point(0.0D, 0.0D), OnCentreCadreChanged));

            ScaleImageProperty = DependencyProperty.Register("ScaleImage",
                                                                 typeof(Double),
                                                                 typeof(UCCadrePageAlbum),
                                                                 new PropertyMetadata(1.0D, OnScaleImageChanged));


            IsVerticalCroppingTopAlignPossibleProperty = DependencyProperty.Register(
                "IsVerticalCroppingTopAlignPossible", 
                typeof(bool), 
                typeof(UCCadrePageAlbum),
                new PropertyMetadata(true, OnIsVerticalCroppingTopAlignPossibleChanged));

            IsVerticalCroppingBottomAlignPossibleProperty = DependencyProperty.Register(
                "IsVerticalCroppingBottomAlignPossible", 
                typeof(bool), 
                typeof(UCCadrePageAlbum),
                new PropertyMetadata(true, OnIsVerticalCroppingBottomAlignPossibleChanged));

            IsHorizontalCroppingLeftAlignPossibleProperty = DependencyProperty.Register(
                "IsHorizontalCroppingLeftAlignPossible",
                typeof(bool), 
                typeof(UCCadrePageAlbum),
                new PropertyMetadata(true, OnIsHorizontalCroppingLeftAlignPossibleChanged));

            IsHorizontalCroppingRightAlignPossibleProperty = DependencyProperty.Register(
                "IsHorizontalCroppingRightAlignPossible", 
                typeof(bool), 
                typeof(UCCadrePageAlbum),
                new PropertyMetadata(true, OnIsHorizontalCroppingRightAlignPossibleChanged));

            MinimumZoomProperty = DependencyProperty.Register(
                "MinimumZoom", 
                typeof(double), 
                typeof(UCCadrePageAlbum),
                new PropertyMetadata(1.0, OnMinimumZoomPropertyChanged));

            MaximumZoomProperty = DependencyProperty.Register(
                "MaximumZoom", 
                typeof(double), 
                typeof(UCCadrePageAlbum),
                new PropertyMetadata(6.0, OnMaximumZoomPropertyChanged));


            RectMoveWidthProperty = DependencyProperty.Register("RectMoveWidth",
                                                                typeof(Double),
                                                                typeof(UCCadrePageAlbum),
                                                                new PropertyMetadata(0.0D));

            RectMoveHeightProperty = DependencyProperty.Register("RectMoveHeight",
                                                                 typeof(Double),
                                                                 typeof(UCCadrePageAlbum),
                                                                 new PropertyMetadata(0.0D));
            
            //Texte            
            FontFamily defaultFontFamily = null;
            // Picks the default font. It keeps the first system family as a fallback and prefers
            // Arial when its Source matches exactly. If the system reports no families, the
            // default is null.
            foreach (FontFamily ff in Fonts.SystemFontFamilies)
            {
                if (defaultFontFamily == null)
                {
                    defaultFontFamily = ff;
                }
                if (ff.Source == "Arial")
                {
                    defaultFontFamily = ff;
                    break;
                }
            }
            TextFontProperty = DependencyProperty.Register("TextFont",
                                                          typeof(FontFamily),
                                                          typeof(UCCadrePageAlbum),
                                                          new PropertyMetadata(defaultFontFamily));

            TextSizeProperty = DependencyProperty.Register("TextSize",
                                                              typeof(Double),
                                                              typeof(UCCadrePageAlbum),
                                                              new PropertyMetadata(10.0D));

            TextStyleProperty = DependencyProperty.Register(
                "TextStyle", 
                typeof(FontStyle), 
                typeof(UCCadrePageAlbum),
                new PropertyMetadata(FontStyles.Normal));

            TextWeightProperty = DependencyProperty.Register(
                "TextWeight", 
                typeof(FontWeight), 
                typeof(UCCadrePageAlbum),
                new PropertyMetadata(FontWeights.Normal));

            TextHorizontalAlignmentProperty = DependencyProperty.Register(
                "TextHorizontalAlignment", 
                typeof(TextAlignment), 
                typeof(UCCadrePageAlbum),
                new PropertyMetadata(TextAlignment.Left));

            TextForegroundProperty = DependencyProperty.Register(
                "TextForeground", 
                typeof(Color), 
                typeof(UCCadrePageAlbum),
                new FrameworkPropertyMetadata(System.Windows.Media.Colors.White,OnTextForegroundChanged));

            TextForegroundBrushProperty = DependencyProperty.Register(
                "TextForegroundBrush", 
                typeof(Brush), 
                typeof(UCCadrePageAlbum),
                new FrameworkPropertyMetadata(new SolidColorBrush(System.Windows.Media.Colors.White), new PropertyChangedCallback(OnSelectedBrushChanged)));

            TextBackgroundProperty = DependencyProperty.Register(
                "TextBackground", 
                typeof(Color), 
                typeof(UCCadrePageAlbum),
                new FrameworkPropertyMetadata(System.Windows.Media.Colors.Transparent, OnTextBackgroundChanged));
            
            TextBackgroundBrushProperty = DependencyProperty.Register(
                "TextBackgroundBrush", 
                typeof(Brush), 
                typeof(UCCadrePageAlbum),
                new FrameworkPropertyMetadata(new SolidColorBrush(System.Windows.Media.Colors.Transparent), new PropertyChangedCallback(OnSelectedBackBrushChanged)));

            
            TextVisibilityProperty = DependencyProperty.Register(
                "TextVisibility", 
                typeof(Visibility), 
                typeof(UCCadrePageAlbum),
                new PropertyMetadata(Visibility.Hidden));


            //Lisere
            CouleurDernierLisereProperty = DependencyProperty.Register(
                "CouleurDernierLisere", 
                typeof(Color), 
                typeof(UCCadrePageAlbum),
                new FrameworkPropertyMetadata(System.Windows.Media.Colors.Black));

            EpaisseurDernierLisereProperty = DependencyProperty.Register(
                "EpaisseurDernierLisere", 
                typeof(Double), 
                typeof(UCCadrePageAlbum),
                new PropertyMetadata(0.0D));


            CouleurLisereProperty = DependencyProperty.Register(
                "CouleurLisere", 
                typeof(Color), typeof(UCCadrePageAlbum),
                new FrameworkPropertyMetadata(System.Windows.Media.Colors.Black,OnCouleurLisereChanged));
            
            CouleurLisereBrushProperty = DependencyProperty.Register(
                "CouleurLisereBrush", 
                typeof(Brush), 
                typeof(UCCadrePageAlbum),
                new FrameworkPropertyMetadata(new SolidColorBrush(System.Windows.Media.Colors.Black),new PropertyChangedCallback(OnCouleurLisereBrushChanged)));

            EpaisseurLisereProperty = DependencyProperty.Register(
                "EpaisseurLisere", 
                typeof(Double), 
                typeof(UCCadrePageAlbum),
                new PropertyMetadata(0.0D));

            LisereVisibilityProperty = DependencyProperty.Register(
                "LisereVisibility", 
                typeof(Visibility), 
                typeof(UCCadrePageAlbum),
                new PropertyMetadata(Visibility.Visible));
        }

        #region Properties

        /// <summary>
        /// Selection flag. Setting it to a new value updates the adorner layer, the selection
        /// rectangle, the move rectangle and the text focus, then raises IsSelectedChanged. Setting
        /// the same value does nothing.
        /// </summary>
        public bool IsSelected
        {
            get { return selected; }
            set 
            { 
                if (selected != value)
                {
                    selected = value;

                    #region Gestion modification cadre
                    // The adorner layer holding the resize handles is shown only for a selected
                    // frame that is not fixed. GetAdornerLayer returns null before the control is
                    // in a tree with an adorner layer, and the check skips that case.
                    AdornerLayer myAdornerLayer = AdornerLayer.GetAdornerLayer(this);
                    if (myAdornerLayer != null)
                    {
                        myAdornerLayer.Visibility = (selected && 
                                    !IsCadreFixed)  ? 
                                    Visibility.Visible : 
                                    Visibility.Hidden;
                    }
                        #endregion

                    #region Gestion rectangle de selection
                    // A drop target always shows the rectangle in green-yellow. Otherwise it shows
                    // in yellow only when selected and showSelectedRectangle is on.
                    if ((selected && showSelectedRectangle) || this.isDropTarget)
                    {
                        this.rectCadreSelectionne.Visibility = Visibility.Visible;
                        if (this.isDropTarget)
                            rectCadreSelectionne.Stroke = new SolidColorBrush(Colors.GreenYellow);
                        else
                            rectCadreSelectionne.Stroke = new SolidColorBrush(Colors.Yellow);
                    }
                    else
                    {
                        this.rectCadreSelectionne.Visibility = Visibility.Hidden;
                    }
                    #endregion

                    #region Gestion rectangle de déplacement
                    if (selected && !IsCadreFixed)
                    {
                        rectCadreMove.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        rectCadreMove.Visibility = Visibility.Hidden;
                    }
                    #endregion

                    // Only a selected frame can take keyboard focus in txt. Deselecting also
                    // collapses any text selection to the start.
                    txt.Focusable = value;
                    if (!value)
                    {
                        txt.SelectionStart = 0 ;
                        txt.SelectionLength = 0;
                    }

                    // The layout is refreshed before the event is raised, so handlers see the
                    // updated visuals.
                    this.RefreshDrawing();

                    RoutedEventArgs args = new RoutedEventArgs(IsSelectedChangedEvent);
                    this.RaiseEvent(args);
                }
            }
        }
        
        /// <summary>
        /// Drop-target flag set while something is dragged over the frame. It updates the same
        /// visuals as IsSelected, using the current selection state, and raises
        /// IsDropTargetChanged.
        /// </summary>
        public bool IsDropTarget
        {
            get { return isDropTarget; }
            set
            {
                if (isDropTarget != value)
                {
                    isDropTarget = value;

                    #region Gestion modification cadre
                    AdornerLayer myAdornerLayer = AdornerLayer.GetAdornerLayer(this);
                    if (myAdornerLayer != null)
                    {
                        myAdornerLayer.Visibility = (selected &&
                                    !IsCadreFixed) ?
                                    Visibility.Visible :
                                    Visibility.Hidden;
                    }
                    #endregion

                    #region Gestion rectangle de selection
                    if ((selected && showSelectedRectangle) || this.isDropTarget)
                    {
                        this.rectCadreSelectionne.Visibility = Visibility.Visible;
                        if (this.isDropTarget)
                            rectCadreSelectionne.Stroke = new SolidColorBrush(Colors.GreenYellow);
                        else
                            rectCadreSelectionne.Stroke = new SolidColorBrush(Colors.Yellow);
                    }
                    else
                    {
                        this.rectCadreSelectionne.Visibility = Visibility.Hidden;
                    }
                    #endregion

                    #region Gestion rectangle de déplacement
                    if (selected && !IsCadreFixed)
                    {
                        rectCadreMove.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        rectCadreMove.Visibility = Visibility.Hidden;
                    }
                    #endregion

                    // Focus follows selected here, not the drop-target value, so hovering a drag
                    // over the frame does not make the text focusable.
                    txt.Focusable = selected;
                    if (!selected)
                    {
                        txt.SelectionStart = 0;
                        txt.SelectionLength = 0;
                    }

                    this.RefreshDrawing();

                    RoutedEventArgs args = new RoutedEventArgs(IsDropTargetChangedEvent);
                    this.RaiseEvent(args);
                }
            }
        }


        /// <summary>
        /// True only while the container is being moved or resized. A content move or a rotation
        /// returns false.
        /// </summary>
        public bool IsMoveOrResizeContainerInProcess
        {
            get
            {
                return _currentOp == CadreOperation.Move_container || _currentOp == CadreOperation.Resize;
            }
        }

        /// <summary>
        /// A fixed frame shows no move rectangle and no adorner handles, and MakeHitTest reports
        /// only content and border hits for it.
        /// </summary>
        public bool IsCadreFixed
        {
            get { return (bool)GetValue(UCCadrePageAlbum.IsCadreFixedProperty); }
            set
            {
                if (!GetValue(UCCadrePageAlbum.IsCadreFixedProperty).Equals(value))
                {
                    SetValue(UCCadrePageAlbum.IsCadreFixedProperty, value);
                }
            }
        }

        /// <summary>
        /// An image frame is empty without an ImageSource. A text frame is empty when its text
        /// cannot be seen (transparent foreground or empty text), its background is transparent,
        /// and its border is zero-thick or fully transparent. Any other case, including Undef,
        /// returns false.
        /// </summary>
        public bool IsEmpty
        {
            get 
            { 
                if (this.ContentType == CadreType.Image)
                {
                    if (this.ImageSource == null)
                        return true;
                }
                else if (this.ContentType == CadreType.Text)
                {
                    if ((this.TextForeground == System.Windows.Media.Colors.Transparent || this.TextCurrentText == "") &&
                        this.TextBackground == System.Windows.Media.Colors.Transparent &&
                        (this.EpaisseurLisere <= 0 || this.CouleurLisere.A == 0))
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// The setter recomputes the visibility from selected and the new flag, ignoring
        /// isDropTarget. It refreshes the layout only when the visibility actually changes.
        /// </summary>
        public bool ShowSelectedRectangle
        {
            get { return showSelectedRectangle; }
            set 
            { 
                if(value != showSelectedRectangle)
                    showSelectedRectangle = value; 

                Visibility vis = this.rectCadreSelectionne.Visibility;
                Visibility newVis = ((selected && showSelectedRectangle) ? Visibility.Visible : Visibility.Hidden);
                if (newVis != vis)
                {
                    this.rectCadreSelectionne.Visibility = newVis;
                    this.RefreshDrawing();
                }
            }
        }

        public Double LineWidth
        {
            get { return graphicsLineWidth; }
            set { graphicsLineWidth = value; RefreshDrawing(); }
        }

        public System.Windows.Media.Color ObjectColor
        {
            get { return graphicsObjectColor; }
            set { graphicsObjectColor = value; RefreshDrawing(); }
        }

        public Double ActualScale
        {
            get { return graphicsActualScale; }
            set { graphicsActualScale = value; RefreshDrawing(); }
        }

        /// <summary>
        /// Line width in frame units. With a width of 2 at scale 4 it returns 0.5. A scale of 0 or
        /// less returns the raw width instead of dividing by it.
        /// </summary>
        protected Double ActualLineWidth
        {
            get
            {
                if (graphicsActualScale > 0)
                    return graphicsLineWidth / graphicsActualScale;
                else
                    return graphicsLineWidth;
            }
        }

        /// <summary>
        /// Hit band for lines. With HitTestWidth 4 it is max(8, ActualLineWidth).
        /// </summary>
        protected Double LineHitTestWidth
        {
            get
            {

                return Math.Max(HitTestWidth * 2, ActualLineWidth);
            }
        }

        public int Id
        {
            get { return objectId; }
            set { objectId = value; }
        }

        /// <summary>
        /// Changing the value runs OnContentTypeChanged, which sets TextVisibility.
        /// </summary>
        public CadreType ContentType
        {
            get { return (CadreType)GetValue(UCCadrePageAlbum.ContentTypeProperty); }
            set
            {
                if (!GetValue(UCCadrePageAlbum.ContentTypeProperty).Equals(value))
                {
                    SetValue(UCCadrePageAlbum.ContentTypeProperty, value);
                }
            }
        }

        public CadreAlbumData CadreData
        {
            get { return (CadreAlbumData)GetValue(UCCadrePageAlbum.CadreDataProperty); }
            set
            {
                if (!GetValue(UCCadrePageAlbum.CadreDataProperty).Equals(value))
                {
                    SetValue(UCCadrePageAlbum.CadreDataProperty, value);
                }
            }
        }

        /// <summary>
        /// Moves only the left edge and updates CentreCadre. LargeurCadre is not recomputed here,
        /// so callers that move the frame set PosXCadre first and then PosX2Cadre, whose setter
        /// derives the width from both.
        /// </summary>
        public Double PosXCadre
        {
            get { return (Double)GetValue(UCCadrePageAlbum.PosXCadreProperty); }
            set
            {
                if (!GetValue(UCCadrePageAlbum.PosXCadreProperty).Equals(value))
                {
                    SetValue(UCCadrePageAlbum.PosXCadreProperty, value);
                    SetValue(UCCadrePageAlbum.CentreCadreProperty, new Point((this.PosXCadre + this.PosX2Cadre) / 2, (this.PosYCadre + this.PosY2Cadre) / 2));
                }
            }
        }

        public Double PosYCadre
        {
            get { return (Double)GetValue(UCCadrePageAlbum.PosYCadreProperty); }
            set
            {
                if (!GetValue(UCCadrePageAlbum.PosYCadreProperty).Equals(value))
                {
                    SetValue(UCCadrePageAlbum.PosYCadreProperty, value);
                    SetValue(UCCadrePageAlbum.CentreCadreProperty, new Point((this.PosXCadre + this.PosX2Cadre) / 2, (this.PosYCadre + this.PosY2Cadre) / 2));
                }
            }
        }

        /// <summary>
        /// Sets the right edge and derives the width from the current left edge. For example,
        /// PosXCadre 10 and a new PosX2Cadre 110 give LargeurCadre 100, RectMoveWidth 110 and a
        /// centre X of 60.
        /// </summary>
        public Double PosX2Cadre
        {
            get { return (Double)GetValue(UCCadrePageAlbum.PosX2CadreProperty); }
            set
            {
                if (!GetValue(UCCadrePageAlbum.PosX2CadreProperty).Equals(value))
                {
                    SetValue(UCCadrePageAlbum.PosX2CadreProperty, value);
                    // SetValue is called directly rather than through the LargeurCadre wrapper, so
                    // the wrapper does not write PosX2Cadre back and the setters do not call each
                    // other in a loop.
                    SetValue(UCCadrePageAlbum.LargeurCadreProperty, value - (Double)GetValue(UCCadrePageAlbum.PosXCadreProperty));
                    SetValue(UCCadrePageAlbum.RectMoveWidthProperty, LargeurCadre + 10);
                    
                    SetValue(UCCadrePageAlbum.CentreCadreProperty, new Point((this.PosXCadre + this.PosX2Cadre) / 2, (this.PosYCadre + this.PosY2Cadre) / 2));
                }
            }
        }

        /// <summary>
        /// Vertical twin of PosX2Cadre. It derives HauteurCadre from PosYCadre, sets RectMoveHeight
        /// to the height plus 10 and updates the centre.
        /// </summary>
        public Double PosY2Cadre
        {
            get { return (Double)GetValue(UCCadrePageAlbum.PosY2CadreProperty); }
            set
            {
                if (!GetValue(UCCadrePageAlbum.PosY2CadreProperty).Equals(value))
                {
                    SetValue(UCCadrePageAlbum.PosY2CadreProperty, value);
                    SetValue(UCCadrePageAlbum.HauteurCadreProperty, value - (Double)GetValue(UCCadrePageAlbum.PosYCadreProperty));
                    SetValue(UCCadrePageAlbum.RectMoveHeightProperty, HauteurCadre + 10);
                    SetValue(UCCadrePageAlbum.CentreCadreProperty, new Point((this.PosXCadre + this.PosX2Cadre) / 2, (this.PosYCadre + this.PosY2Cadre) / 2));
                }
            }
        }

        /// <summary>
        /// Sets the width and moves the right edge to PosXCadre plus the width. The left edge stays
        /// where it is, so a larger width grows the frame to the right.
        /// </summary>
        public Double LargeurCadre
        {
            get { return (Double)GetValue(UCCadrePageAlbum.LargeurCadreProperty); }
            set
            {
                if (!GetValue(UCCadrePageAlbum.LargeurCadreProperty).Equals(value))
                {

                    SetValue(UCCadrePageAlbum.LargeurCadreProperty, value);
                    SetValue(UCCadrePageAlbum.PosX2CadreProperty, ((Double)GetValue(UCCadrePageAlbum.PosXCadreProperty)) + ((Double)GetValue(UCCadrePageAlbum.LargeurCadreProperty)));
                    SetValue(UCCadrePageAlbum.RectMoveWidthProperty, value + 10);
                    SetValue(UCCadrePageAlbum.CentreCadreProperty, new Point((this.PosXCadre + this.PosX2Cadre) / 2, (this.PosYCadre + this.PosY2Cadre) / 2));
                }
            }
        }

        /// <summary>
        /// Vertical twin of LargeurCadre. It keeps PosYCadre and moves PosY2Cadre to PosYCadre plus
        /// the height.
        /// </summary>
        public Double HauteurCadre
        {
            get { return (Double)GetValue(UCCadrePageAlbum.HauteurCadreProperty); }
            set
            {
                if (!GetValue(UCCadrePageAlbum.HauteurCadreProperty).Equals(value))
                {

                    SetValue(UCCadrePageAlbum.HauteurCadreProperty, value);
                    SetValue(UCCadrePageAlbum.PosY2CadreProperty, ((Double)GetValue(UCCadrePageAlbum.PosYCadreProperty)) + ((Double)GetValue(UCCadrePageAlbum.HauteurCadreProperty)));
                    SetValue(UCCadrePageAlbum.RectMoveHeightProperty, value + 10);
                    SetValue(UCCadrePageAlbum.CentreCadreProperty, new Point((this.PosXCadre + this.PosX2Cadre) / 2, (this.PosYCadre + this.PosY2Cadre) / 2));
                }
            }
        }

        public Double RectMoveWidth
        {
            get { return (Double)GetValue(UCCadrePageAlbum.RectMoveWidthProperty); }
            set
            {
                if (!GetValue(UCCadrePageAlbum.RectMoveWidthProperty).Equals(value))
                {
                    SetValue(UCCadrePageAlbum.RectMoveWidthProperty, value);
                }
            }
        }

        public Double RectMoveHeight
        {
            get { return (Double)GetValue(UCCadrePageAlbum.RectMoveHeightProperty); }
            set
            {
                if (!GetValue(UCCadrePageAlbum.RectMoveHeightProperty).Equals(value))
                {
                    SetValue(UCCadrePageAlbum.RectMoveHeightProperty, value);
                }
            }
        }

        /// <summary>
        /// Assigning null through this setter is ignored. RemoveImage clears the image by calling
        /// SetValue directly.
        /// </summary>
        public BitmapFrame ImageCadre
        {
            get
            {
                return (BitmapFrame)(GetValue(UCCadrePageAlbum.ImageCadreProperty));
            }
            set
            {
                if (value != null && value != GetValue(UCCadrePageAlbum.ImageCadreProperty))
                {
                    SetValue(UCCadrePageAlbum.ImageCadreProperty, value);
                }
            }
        }

        public Rect ViewBox
        {
            get { return (Rect)GetValue(UCCadrePageAlbum.ViewBoxProperty); }
            set 
            {
                if (!GetValue(UCCadrePageAlbum.ViewBoxProperty).Equals(value))
                {
                    SetValue(UCCadrePageAlbum.ViewBoxProperty, value);
                }
            }
        }

        /// <summary>
        /// Always stores the value, even when it is unchanged. It pushes the value into the
        /// ImageFile and writes the converted ViewBox, so ViewBoxPixel and ViewBox stay paired. The
        /// property callback pushes the same value into the ImageFile a second time.
        /// </summary>
        public Rect ViewBoxPixel
        {
            get { return (Rect)GetValue(UCCadrePageAlbum.ViewBoxPixelProperty); }
            set
            {
                SetValue(UCCadrePageAlbum.ViewBoxPixelProperty, value);
                if (this.imageFile != null)
                    this.imageFile.ViewBox = value;
                Rect viewBoxInch = this.ConvertViewBoxRect(value);
                SetValue(UCCadrePageAlbum.ViewBoxProperty, viewBoxInch);
            }
        }

        /// <summary>
        /// Plain field, not a dependency property, so setting it raises no change callback. It is
        /// only copied into the ImageFile.
        /// </summary>
        public Double ActualZoom
        {
            get { return _actualZoom; }
            set 
            { 
                _actualZoom = value;
                if (this.imageFile != null)
                    this.imageFile.Zoom = value;
            }
        }

        public bool AutoCrop
        {
            get { return (bool)GetValue(UCCadrePageAlbum.AutoCropProperty); }
            set
            {
                if (!GetValue(UCCadrePageAlbum.AutoCropProperty).Equals(value))
                {
                    SetValue(UCCadrePageAlbum.AutoCropProperty, value);

                }
            }
        }

        public Double AngleRotationCadre
        {
            get { return (Double)GetValue(UCCadrePageAlbum.AngleRotationCadreProperty); }
            set
            {
                if (!GetValue(UCCadrePageAlbum.AngleRotationCadreProperty).Equals(value))
                {
                    SetValue(UCCadrePageAlbum.AngleRotationCadreProperty, value);
                }
            }
        }

        public Double AngleRotationImage
        {
            get { return (Double)GetValue(UCCadrePageAlbum.AngleRotationImageProperty); }
            set
            {
                if (!GetValue(UCCadrePageAlbum.AngleRotationImageProperty).Equals(value))
                {
                    SetValue(UCCadrePageAlbum.AngleRotationImageProperty, value);
                }
            }
        }

        public Point CentreCadre
        {
            get { return (Point)GetValue(UCCadrePageAlbum.CentreCadreProperty); }
            set
            {
                if (!GetValue(UCCadrePageAlbum.CentreCadreProperty).Equals(value))
                {
                    SetValue(UCCadrePageAlbum.CentreCadreProperty, value);
                }
            }
        }

        public Double ScaleImage
        {
            get { return (Double)GetValue(UCCadrePageAlbum.ScaleImageProperty); }
            set
            {
                if (!GetValue(UCCadrePageAlbum.ScaleImageProperty).Equals(value))
                {
                    SetValue(UCCadrePageAlbum.ScaleImageProperty, value);
                }
            }
        }

        /// <summary>
        /// Replaces the image model without touching CadreData.
        /// </summary>
        public ImageFile ImageSource
        {
            get { return imageFile; }
            set
            {
                imageFile = value;
            }
        }

        /// <summary>
        /// Like ImageSource, but it also records the file path in CadreData, or null for a null
        /// image. If CadreData is still the shared default instance, it first gets a frame-specific
        /// instance so that the path is not written into an object shared by other frames.
        /// </summary>
        public ImageFile ImageSourceExt
        {
            get { return imageFile; }
            set
            {
                imageFile = value;
                if (object.ReferenceEquals(CadreData, UCCadrePageAlbum.CadreDataProperty.GetMetadata(this).DefaultValue))
                    SetValue(UCCadrePageAlbum.CadreDataProperty, new CadreAlbumData());
                CadreData.ImageFileLocation = value == null ? null : value.Path;
            }
        }


        /// <summary>
        /// True when the image is relatively wider than the frame, so its sides are cut off. For
        /// example, a 400x300 thumbnail (ratio 1.33) in a 100x100 frame (ratio 1) returns true.
        /// Without an image it returns true.
        /// </summary>
        public Boolean IsHorizontalCroppingPossible
        {
            get
            {
                if (ImageSource != null)
                {
                    Double ratioCadre = ImageSource.Thumbnail.Width / ImageSource.Thumbnail.Height;
                    Double ratioCroppingCadre = LargeurCadre / HauteurCadre;
                    return ratioCadre > ratioCroppingCadre;
                }
                else return true;
            }
        }

        public Boolean IsHorizontalCroppingLeftAlignPossible
        {
            get { return (Boolean)GetValue(UCCadrePageAlbum.IsHorizontalCroppingLeftAlignPossibleProperty); }
            set
            {
                if (!GetValue(UCCadrePageAlbum.IsHorizontalCroppingLeftAlignPossibleProperty).Equals(value))
                {
                    SetValue(UCCadrePageAlbum.IsHorizontalCroppingLeftAlignPossibleProperty, value); ;
                }
            }
        }

        public Boolean IsHorizontalCroppingRightAlignPossible
        {
            get { return (Boolean)GetValue(UCCadrePageAlbum.IsHorizontalCroppingRightAlignPossibleProperty); }
            set
            {
                if (!GetValue(UCCadrePageAlbum.IsHorizontalCroppingRightAlignPossibleProperty).Equals(value))
                {
                    SetValue(UCCadrePageAlbum.IsHorizontalCroppingRightAlignPossibleProperty, value); ;
                }
            }
        }

        /// <summary>
        /// Mirror of IsHorizontalCroppingPossible. It is true when the image is relatively taller
        /// than the frame. Equal ratios make both properties false, and without an image both are
        /// true.
        /// </summary>
        public Boolean IsVerticalCroppingPossible
        {
            get
            {
                if (ImageSource != null)
                {
                    Double ratioCadre = ImageSource.Thumbnail.Width / ImageSource.Thumbnail.Height;
                    Double ratioCroppingCadre = LargeurCadre / HauteurCadre;
                    return ratioCadre < ratioCroppingCadre;
                }
                else return true;
            }
        }

        public Boolean IsVerticalCroppingTopAlignPossible
        {
            get { return (Boolean)GetValue(UCCadrePageAlbum.IsVerticalCroppingTopAlignPossibleProperty); }
            set
            {
                if (!GetValue(UCCadrePageAlbum.IsVerticalCroppingTopAlignPossibleProperty).Equals(value))
                {
                    SetValue(UCCadrePageAlbum.IsVerticalCroppingTopAlignPossibleProperty, value);
                }
            }
        }

        public Boolean IsVerticalCroppingBottomAlignPossible
        {
            get { return (Boolean)GetValue(UCCadrePageAlbum.IsVerticalCroppingBottomAlignPossibleProperty); }
            set
            {
                if (!GetValue(UCCadrePageAlbum.IsVerticalCroppingBottomAlignPossibleProperty).Equals(value))
                {
                    SetValue(UCCadrePageAlbum.IsVerticalCroppingBottomAlignPossibleProperty, value);
                }
            }
        }

        public Double MinimumZoom
        {
            get { return (Double)GetValue(UCCadrePageAlbum.MinimumZoomProperty); }
            set
            {
                if (!GetValue(UCCadrePageAlbum.MinimumZoomProperty).Equals(value))
                {
                    SetValue(UCCadrePageAlbum.MinimumZoomProperty, value);
                }
            }
        }

        public Double MaximumZoom
        {
            get { return (Double)GetValue(UCCadrePageAlbum.MaximumZoomProperty); }
            set
            {
                if (!GetValue(UCCadrePageAlbum.MaximumZoomProperty).Equals(value))
                {
                    SetValue(UCCadrePageAlbum.MaximumZoomProperty, value);
                }
            }
        }

        /// <summary>
        /// True when the undo stack is absent or has no entries.
        /// </summary>
        public bool HistoriqueEstVide
        {
            get { return this._ListeOperations == null || this._ListeOperations.Count == 0; }
        }

        #region Text Properties


        public FontFamily TextFont
        {
            get { return (FontFamily)GetValue(UCCadrePageAlbum.TextFontProperty); }
            set
            {
                if (!GetValue(UCCadrePageAlbum.TextFontProperty).Equals(value))
                {
                    SetValue(UCCadrePageAlbum.TextFontProperty, value);
                }
            }
        }

        public Double TextSize
        {
            get { return (Double)GetValue(UCCadrePageAlbum.TextSizeProperty); }
            set
            {
                if (!GetValue(UCCadrePageAlbum.TextSizeProperty).Equals(value))
                {
                    SetValue(UCCadrePageAlbum.TextSizeProperty, value);
                }
            }
        }

        public FontStyle TextStyle
        {
            get { return (FontStyle)GetValue(UCCadrePageAlbum.TextStyleProperty); }
            set
            {
                if (!GetValue(UCCadrePageAlbum.TextStyleProperty).Equals(value))
                {
                    SetValue(UCCadrePageAlbum.TextStyleProperty, value);
                }
            }
        }

        public FontWeight TextWeight
        {
            get { return (FontWeight)GetValue(UCCadrePageAlbum.TextWeightProperty); }
            set
            {
                if (!GetValue(UCCadrePageAlbum.TextWeightProperty).Equals(value))
                {
                    SetValue(UCCadrePageAlbum.TextWeightProperty, value);
                }
            }
        }

        public TextAlignment TextHorizontalAlignment
        {
            get { return (TextAlignment)GetValue(UCCadrePageAlbum.TextHorizontalAlignmentProperty); }
            set
            {
                if (!GetValue(UCCadrePageAlbum.TextHorizontalAlignmentProperty).Equals(value))
                {
                    SetValue(UCCadrePageAlbum.TextHorizontalAlignmentProperty, value);
                }
            }
        }

        public Color TextForeground
        {
            get { return (Color)GetValue(UCCadrePageAlbum.TextForegroundProperty); }
            set
            {
                if (!GetValue(UCCadrePageAlbum.TextForegroundProperty).Equals(value))
                {
                    SetValue(UCCadrePageAlbum.TextForegroundProperty, value);
                }
            }
        }

        public Brush TextForegroundBrush
        {
            get { return (Brush)GetValue(UCCadrePageAlbum.TextForegroundBrushProperty); }
            set
            {
                SetValue(UCCadrePageAlbum.TextForegroundBrushProperty, value);
            }
        }

        /// <summary>
        /// Reads and writes the text box directly. It is not a dependency property, so it raises no
        /// change callback.
        /// </summary>
        public string TextCurrentText
        {
            get{return txt.Text;}
            set
            {
                txt.Text = value;
            }
        }

        /// <summary>
        /// Brush-to-colour half of the foreground pair. The cast requires a SolidColorBrush. The
        /// equality check stops the colour callback, which builds a new brush, from looping back
        /// indefinitely.
        /// </summary>
        private static void OnSelectedBrushChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            UCCadrePageAlbum pUCCadre = obj as UCCadrePageAlbum;
            SolidColorBrush newColor = (SolidColorBrush)args.NewValue;
            if (pUCCadre.TextForeground != newColor.Color)
            {
                pUCCadre.TextForeground = newColor.Color;
            }
        }

        /// <summary>
        /// Brush-to-colour half of the background pair, guarded the same way as the foreground.
        /// </summary>
        private static void OnSelectedBackBrushChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            UCCadrePageAlbum pUCCadre = obj as UCCadrePageAlbum;
            SolidColorBrush newColor = (SolidColorBrush)args.NewValue;
            if (pUCCadre.TextBackground != newColor.Color)
            {
                pUCCadre.TextBackground = newColor.Color;
            }
        }

        public Color TextBackground
        {
            get { return (Color)GetValue(UCCadrePageAlbum.TextBackgroundProperty); }
            set
            {
                if (!GetValue(UCCadrePageAlbum.TextBackgroundProperty).Equals(value))
                {
                    SetValue(UCCadrePageAlbum.TextBackgroundProperty, value);
                }
            }
        }

        public Brush TextBackgroundBrush
        {
            get { return (Brush)GetValue(UCCadrePageAlbum.TextBackgroundBrushProperty); }
            set
            {
                SetValue(UCCadrePageAlbum.TextBackgroundBrushProperty, value);
            }
        }

        public Visibility TextVisibility
        {
            get { return (Visibility)GetValue(UCCadrePageAlbum.TextVisibilityProperty); }
            set
            {
                if (!GetValue(UCCadrePageAlbum.TextVisibilityProperty).Equals(value))
                {
                    SetValue(UCCadrePageAlbum.TextVisibilityProperty, value);
                }
            }
        }
        #endregion

        #region Lisere

        public Double EpaisseurDernierLisere
        {
            get { return (Double)GetValue(UCCadrePageAlbum.EpaisseurDernierLisereProperty); }
            set
            {
                if (!GetValue(UCCadrePageAlbum.EpaisseurDernierLisereProperty).Equals(value))
                {
                    SetValue(UCCadrePageAlbum.EpaisseurDernierLisereProperty, value);
                }
            }
        }

        public Color CouleurDernierLisere
        {
            get { return (Color)GetValue(UCCadrePageAlbum.CouleurDernierLisereProperty); }
            set
            {
                if (!GetValue(UCCadrePageAlbum.CouleurDernierLisereProperty).Equals(value))
                {
                    SetValue(UCCadrePageAlbum.CouleurDernierLisereProperty, value);
                }
            }
        }

        public Double EpaisseurLisere
        {
            get { return (Double)GetValue(UCCadrePageAlbum.EpaisseurLisereProperty); }
            set
            {
                if (!GetValue(UCCadrePageAlbum.EpaisseurLisereProperty).Equals(value))
                {
                    SetValue(UCCadrePageAlbum.EpaisseurLisereProperty, value);
                }
            }
        }

        public Color CouleurLisere
        {
            get { return (Color)GetValue(UCCadrePageAlbum.CouleurLisereProperty); }
            set
            {
                if (!GetValue(UCCadrePageAlbum.CouleurLisereProperty).Equals(value))
                {
                    SetValue(UCCadrePageAlbum.CouleurLisereProperty, value);
                }
            }
        }

        public Brush CouleurLisereBrush
        {
            get { return (Brush)GetValue(UCCadrePageAlbum.CouleurLisereBrushProperty); }
            set
            {
                    SetValue(UCCadrePageAlbum.CouleurLisereBrushProperty, value);
            }
        }

        /// <summary>
        /// Brush-to-colour half of the border pair. OnCouleurLisereChanged converts the other way,
        /// and the equality check ends the round trip after one pass.
        /// </summary>
        private static void OnCouleurLisereBrushChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            UCCadrePageAlbum pUCCadre = obj as UCCadrePageAlbum;
            SolidColorBrush newColor = (SolidColorBrush)args.NewValue;
            if (pUCCadre.CouleurLisere != newColor.Color)
            {
                pUCCadre.CouleurLisere = newColor.Color;
            }
        }

        public Visibility LisereVisibility
        {
            get { return (Visibility)GetValue(UCCadrePageAlbum.LisereVisibilityProperty); }
            set
            {
                if (!GetValue(UCCadrePageAlbum.LisereVisibilityProperty).Equals(value))
                {
                    SetValue(UCCadrePageAlbum.LisereVisibilityProperty, value);
                }
            }
        }

        /// <summary>
        /// Set by SauverParametresLisere and cleared by RestaurerParametresLisere.
        /// </summary>
        public UCCadrePageAlbum CadreReferenceLisere
        {
            get { return _cadreReferenceLisere; }
            set { _cadreReferenceLisere = value; }
        }


        #endregion 

        #endregion

        #region Constructors

        /// <summary>
        /// The XAML bindings under canvasCadre use this control as their source, so its dependency
        /// properties drive the visuals. This constructor also creates the rotation undo stack.
        /// </summary>
        public UCCadrePageAlbum()
        {
            InitializeComponent();
            this.objectId = this.GetHashCode();
            _ListeOperations = new ArrayList();
            canvasCadre.DataContext = this;
        }

        /// <summary>
        /// Also sets the control and the inner canvas to the given size. The rotation undo stack is
        /// left null, and StartRotateCadre creates it on first use.
        /// </summary>
        public UCCadrePageAlbum(double width, double height)
        {
            InitializeComponent();
            this.objectId = this.GetHashCode();
            canvasCadre.DataContext = this; 
            this.canvasCadre.Width = this.Width = width;
            this.canvasCadre.Height = this.Height = height;
        }

        #endregion

        /// <summary>
        /// Gets the number of handles used to edit the object.
        /// </summary>
        /// <returns>
        /// The number of handles.
        /// If an object has no handles, return 0.
        /// </returns>
        public int HandleCount
        {
            // Eight resize handles: the four corners and the four edge midpoints. MakeHitTest uses
            // 9 for moving and 0 for content, outside this count.
            get { return 8; }
        }

        /// <summary>
        /// Gets a RotateTransform around the centre of the frame.
        /// </summary>
        /// <returns>
        /// A RotateTransform for the frame.</returns>
        private RotateTransform GetRotateTransformCadre()
        {
            // Pivot is the centre in the frame's own coordinates, (width/2, height/2), not in page
            // coordinates.
            return new RotateTransform(this.AngleRotationCadre, LargeurCadre / 2, HauteurCadre / 2);
        }

        /// <summary>
        /// The point is in canvasCadre coordinates and is translated into rectCadre before the hit
        /// test, so any rotation applied to rectCadre is taken into account.
        /// </summary>
        public bool Contains(Point point)
        {
            Point pt = canvasCadre.TranslatePoint(point, rectCadre);
            IInputElement ctrl = rectCadre.InputHitTest(pt);
            if (ctrl == rectCadre)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Handles are numbered clockwise from 1 at top-left: 2 top, 3 top-right, 4 right, 5
        /// bottom-right, 6 bottom, 7 bottom-left, 8 left. The point is then rotated by the frame
        /// angle around the frame centre. Any other number gives the rotated top-left corner.
        /// </summary>
        public Point GetHandle(int handleNumber)
        {
            double X, Y;

            double milieuX = (PosXCadre + PosX2Cadre) / 2;
            double milieuY = (PosYCadre + PosY2Cadre) / 2;

            X = PosXCadre;
            Y = PosYCadre;

            switch (handleNumber)
            {
                case 1: X = PosXCadre; Y = PosYCadre; break;
                case 2: X = milieuX; Y = PosYCadre; break;
                case 3: X = PosX2Cadre; Y = PosYCadre; break;
                case 4: X = PosX2Cadre; Y = milieuY; break;
                case 5: X = PosX2Cadre; Y = PosY2Cadre; break;
                case 6: X = milieuX; Y = PosY2Cadre; break;
                case 7: X = PosXCadre; Y = PosY2Cadre; break;
                case 8: X = PosXCadre; Y = milieuY; break;
            }

            RotateTransform rotate = new RotateTransform(AngleRotationCadre, milieuX, milieuY);
            Point point = rotate.Transform(new Point(X, Y));
            
            return point;
        }

        /// <summary>
        /// Same placement as the numbered overload, keyed by ResizingThumb. None and other values
        /// fall back to the rotated top-left corner.
        /// </summary>
        public Point GetHandle(ResizingThumb handle)
        {
            double X, Y;

            double milieuX = (PosXCadre + PosX2Cadre) / 2;
            double milieuY = (PosYCadre + PosY2Cadre) / 2;

            X = PosXCadre;
            Y = PosYCadre;

            switch (handle)
            {
                case ResizingThumb.TopLeft:     X = PosXCadre;  Y = PosYCadre;  break;
                case ResizingThumb.Top:         X = milieuX;    Y = PosYCadre;  break;
                case ResizingThumb.TopRight:    X = PosX2Cadre; Y = PosYCadre;  break;
                case ResizingThumb.Right:       X = PosX2Cadre; Y = milieuY;    break;
                case ResizingThumb.BottomRight: X = PosX2Cadre; Y = PosY2Cadre; break;
                case ResizingThumb.Bottom:      X = milieuX;    Y = PosY2Cadre; break;
                case ResizingThumb.BottomLeft:  X = PosXCadre;  Y = PosY2Cadre; break;
                case ResizingThumb.Left:        X = PosXCadre;  Y = milieuY;    break;
            }

            RotateTransform rotate = new RotateTransform(AngleRotationCadre, milieuX, milieuY);
            Point point = rotate.Transform(new Point(X, Y));

            return point;
        }

        public Rect RectWhenHandleMoveTo(Point point, ResizingThumb handle)
        {
            return RectWhenHandleMoveTo(new Rect(PosXCadre, PosYCadre, LargeurCadre, HauteurCadre), point, handle);
        }

        /// <summary>
        /// Returns the rectangle that results from dragging one corner of rectCadre to point while
        /// the opposite corner stays put. For example, (0,0,100,50) with BottomRight dragged to
        /// (120,60) gives width 120 and height 60. Only the four corner handles are handled. Any
        /// other handle leaves width and height at 0, so the result keeps the original origin with
        /// zero size.
        /// </summary>
        public Rect RectWhenHandleMoveTo(Rect rectCadre, Point point, ResizingThumb handle)
        {
            Rect recadreToutesCadresSelectionees = new Rect(
                rectCadre.X,
                rectCadre.Y,
                rectCadre.Width, 
                rectCadre.Height);

            double width = 0.0;
            double height = 0.0;

            switch (handle)
            {
                case ResizingThumb.TopLeft:
                    width = recadreToutesCadresSelectionees.Width + (rectCadre.Left - point.X);
                    height = recadreToutesCadresSelectionees.Height + (rectCadre.Top - point.Y);
                    recadreToutesCadresSelectionees.X = point.X;
                    recadreToutesCadresSelectionees.Y = point.Y;
                    break;

                case ResizingThumb.TopRight:
                    width = recadreToutesCadresSelectionees.Width + (point.X - rectCadre.Right);
                    height = recadreToutesCadresSelectionees.Height + (rectCadre.Top - point.Y);
                    recadreToutesCadresSelectionees.Y = point.Y;
                    break;

                case ResizingThumb.BottomLeft:
                    width = recadreToutesCadresSelectionees.Width + (rectCadre.Left - point.X);
                    height = recadreToutesCadresSelectionees.Height + (point.Y - rectCadre.Bottom);
                    recadreToutesCadresSelectionees.X = point.X;
                    break;

                case ResizingThumb.BottomRight:
                    width = recadreToutesCadresSelectionees.Width + (point.X - rectCadre.Right);
                    height = recadreToutesCadresSelectionees.Height + (point.Y - rectCadre.Bottom);
                    break;

            }
            // A drag past the opposite corner makes a negative size. That case returns an empty
            // rectangle at the origin instead of a flipped one.
            if (width < 0 || height < 0)
                return new Rect(0, 0, 0, 0); 

            recadreToutesCadresSelectionees.Width = width;
            recadreToutesCadresSelectionees.Height = height;

            return recadreToutesCadresSelectionees;
        }

        /// <summary>
        /// Detects which handle, if any, is under the given point.
        /// </summary>
        /// <returns>
        /// The number of the handle at the hit point; or -1, if no handle
        /// was at the hit point.
        /// </returns>
        public int MakeHitTest(Point point)
        {
            int i;

            // Handles and the move rectangle are considered only for a selected frame that is not
            // fixed. The order of checks gives priority to handles, then the move area, then the
            // content, then the border.
            if(IsSelected && !IsCadreFixed)
            {
                if (!_handlesManagementOff)
                {
                    // See if a handle was hit
                    for (i = 1; i <= HandleCount; i++)
                    {
                        if (GetHandleRectangle(i).Contains(point))
                        {
                            // They hit handle i
                            return i;
                        }
                    }
                }
            
                // déplacement
                Point pt = canvasCadre.TranslatePoint(point, rectCadreMove);
                // A hit on the move rectangle returns 9, which GetHandleCursor maps to the move
                // cursor.
                IInputElement ctrl = rectCadreMove.InputHitTest(pt);
                if (ctrl == rectCadreMove)
                {
                    return 9;
                }
            }
            
            // 0 means the point is on the frame content itself.
            if (Contains(point))
            {
                return 0;
            }

            // The border is tested only when it has a thickness. A hit on it, or on the move
            // rectangle through the border band, also returns 9, so an unselected frame can still
            // be grabbed by its border.
            if (EpaisseurLisere > 0)
            {
                // déplacement
                Point pt = canvasCadre.TranslatePoint(point, rectCadreLisere);
                IInputElement ctrl = rectCadreLisere.InputHitTest(pt);
                if (ctrl == rectCadreLisere || ctrl == rectCadreMove)
                {
                    return 9;
                }
            }
            
            return -1;
        }

        /// <summary>
        /// Checks whether the frame intersects the rectangle.
        /// </summary>
        public bool IntersectsWith(Rect rectangle)
        {
            // Uses the unrotated frame rectangle, so a rotated frame is tested by its axis-aligned
            // position, not its turned outline.
            Rect rectCadre = new Rect(this.PosXCadre, this.PosYCadre, this.LargeurCadre, this.HauteurCadre);
            return rectCadre.IntersectsWith(rectangle);
        }

        /// <summary>
        /// Prepares the content to be moved.
        /// </summary>
        public void StartMove(double posX, double posY)
        {
            // Starts a content move. It records the pointer and the current crop, then raises
            // CadreChanged. Move or Move_ViewBox must follow, then EndMove.
            ptIniMove = new Point(posX, posY);
            viewboxIniMove = ViewBoxPixel;
            _currentOp = CadreOperation.Move_content;
            this.CadreChangedThrow();
        }

        /// <summary>
        /// Starts a container move. Move_Container measures the delta from ptIniMove and rebuilds
        /// the position from posCadreIniMove, so this call must come first.
        /// </summary>
        public void StartMoveContainer(double posX, double posY)
        {
            ptIniMove = new Point(posX, posY);
            posCadreIniMove = new Point(PosXCadre, PosYCadre);
            _currentOp = CadreOperation.Move_container;
            this.CadreChangedThrow();
        }

        public void StartResize(double posX, double posY)
        {
            ptIniResize = new Point(posX, posY);
            viewboxIniResize = ViewBoxPixel;
            _currentOp = CadreOperation.Resize;
            this.CadreChangedThrow();
        }

        /// <summary>
        /// Records the starting angle and pushes it onto the undo stack unless it equals the last
        /// entry, so repeated rotations from the same angle add one entry. Unlike the other Start
        /// methods, it raises no CadreChanged.
        /// </summary>
        public void StartRotateCadre()
        {
            angleRotationCadreInit = this.AngleRotationCadre;

            if (_ListeOperations == null)
                _ListeOperations = new ArrayList();

            if (_ListeOperations.Count == 0 || (double)_ListeOperations[_ListeOperations.Count - 1] != this.AngleRotationCadre)
            {
                _ListeOperations.Add(this.AngleRotationCadre);
            }
            _currentOp = CadreOperation.Rotate_container;
        }

        public void Move(double posX, double posY)
        {
            Move_ViewBox(posX, posY);
        }

        /// <summary>
        /// Pans the crop inside the image. The screen drag is turned back by both angles into image
        /// axes, scaled from frame units to pixels, divided by ScaleImage when it is above 1,
        /// applied to the starting crop, clamped to the image and stored through ViewBoxPixel.
        /// Without an image it does nothing.
        /// </summary>
        public void Move_ViewBox(double posX, double posY)
        {
            Rect viewbox = viewboxIniMove;

            if (ImageCadre == null)
                return;

            double minX = 0;
            double minY = 0;
            // Largest allowed crop origin, so the crop never runs past the right or bottom of the
            // image. A crop wider than the image makes this negative, and the later clamps then
            // leave X at that negative bound.
            double maxX = (ImageCadre.PixelWidth - viewboxIniMove.Width);
            double maxY = (ImageCadre.PixelHeight - viewboxIniMove.Height);

            // Start minus current: dragging right gives a negative X, so the crop moves left and
            // the image appears to follow the pointer.
            Vector Vect = ptIniMove - new Point(posX, posY);

            // Undoes the combined frame and image rotation, so a drag along the screen X axis
            // moves the crop along the axis the user sees. For example, with the frame at 90
            // degrees, a horizontal screen drag becomes a vertical crop shift.
            RotateTransform rotateTransform = new RotateTransform(-(this.AngleRotationCadre + this.AngleRotationImage));
            Vector rotatedVect = WpfUtil.ToVector(rotateTransform.Transform(WpfUtil.ToPoint(Vect)));

            Double deltaXpixels = rotatedVect.X;
            Double deltaYpixels = rotatedVect.Y;

            // Converts frame units to pixels. A crop 2000 px wide in a frame 200 units wide turns
            // a 10-unit drag into 100 px.
            double deltaXimg = deltaXpixels * viewbox.Width / LargeurCadre;
            double deltaYimg = deltaYpixels * viewbox.Height / HauteurCadre;
            // A scaled-up image shows fewer pixels per frame unit, so the pixel shift is reduced
            // by the same factor. Scales of 1 or less are left as they are.
            if (this.ScaleImage > 1)
            {
                deltaXimg = deltaXimg / this.ScaleImage;
                deltaYimg = deltaYimg / this.ScaleImage;
            }

            viewbox.X += deltaXimg;
            viewbox.Y += deltaYimg;

            // The order matters when the crop is wider than the image: the upper bound is applied
            // last and wins over the lower one.
            if (viewbox.X < minX)
            {
                viewbox.X = minX;
            }
            if (viewbox.X > maxX)
            {
                viewbox.X = maxX;
            }
            if (viewbox.Y < minY)
            {
                viewbox.Y = minY;
            }
            if (viewbox.Y > maxY)
            {
                viewbox.Y = maxY;
            }

            // A manual pan turns off AutoCrop, so the next image change keeps the current zoom
            // instead of re-centring.
            AutoCrop = false;

            // The rounded crop goes through the ViewBoxPixel setter, which also updates ViewBox
            // and the ImageFile.
            viewbox = WpfUtil.Round(viewbox, 3);
            ViewBoxPixel = viewbox;
        }

        public void Move_Container(double posX, double posY)
        {
            Move_Container(posX, posY, true);
        }

        /// <summary>
        /// Moves the frame by the pointer delta since StartMoveContainer. It builds a Cadre from
        /// the starting position with the parent size, crop, angles, scales and image size, then
        /// asks it for the moved position. Album.targetMove may change that position by reference,
        /// with bGlue passed through, and the result is written back as the frame corners.
        /// </summary>
        public void Move_Container(double posX, double posY, bool bGlue)
        {
            double deltaX = posX - this.ptIniMove.X;
            double deltaY = posY - this.ptIniMove.Y;

            // Without a FrameworkElement parent the limits stay infinite. Without an image the
            // image size is infinite too.
            double parentMaxLargeur = double.PositiveInfinity;
            double parentMaxHauteur = double.PositiveInfinity;
            FrameworkElement pe = this.Parent as FrameworkElement;
            if (pe != null)
            {
                parentMaxLargeur = pe.Width;
                parentMaxHauteur = pe.Height;
            }
            Size parentSize = new Size(parentMaxLargeur, parentMaxHauteur);

            Size imgSize = new Size(double.PositiveInfinity, double.PositiveInfinity);

            if (this.ImageCadre != null)
                imgSize = new Size(this.ImageCadre.PixelWidth, this.ImageCadre.PixelHeight);

            Cadre calcCadre = new Cadre(
                new Rect(posCadreIniMove.X, posCadreIniMove.Y, LargeurCadre, HauteurCadre),
                AngleRotationCadre,
                parentSize,
                this.ViewBoxPixel,
                this.AngleRotationImage,
                this.ScaleImage,
                this.ActualZoom,
                imgSize,
                CadreData.CadreCalendrierMensuel
                );

            Cadre targetPos = calcCadre.Move(new Point(deltaX, deltaY));

            Album.targetMove(this, ref targetPos, ResizingThumb.None, bGlue);

            // The left and top edges must be set before the right and bottom ones, because the
            // PosX2Cadre and PosY2Cadre setters derive the width and height from the current left
            // and top edges, which keeps the size unchanged.
            PosXCadre = targetPos.Rect.X;
            PosYCadre = targetPos.Rect.Y;
            PosX2Cadre = targetPos.Rect.X + LargeurCadre;
            PosY2Cadre = targetPos.Rect.Y + HauteurCadre;

           this.RefreshDrawing();
            this.CadreChangedThrow();
        }

        /// <summary>
        /// Sets the frame angle and lets the page put the rotated frame back inside its limits. An
        /// image frame with no bitmap is left alone. The C# remainder keeps the sign, so 370
        /// becomes 10 and -30 stays -30.
        /// </summary>
        public void Rotate_Container(double angleRotation)
        {
            if (ContentType == CadreType.Image && ImageCadre == null)
                return;

            AngleRotationCadre = angleRotation % 360;

            CadreLimitCheck();
            
            this.CadreChangedThrow();
        }

        /// <summary>
        /// Builds a Cadre from the current position and passes it to Album.TargetMoveNoGlue, which
        /// can move it, then writes the result back as the frame corners. It ends with
        /// Album.TargetMoveEnd, so it is a complete move on its own and needs no Start or End call.
        /// </summary>
        public void CadreLimitCheck()
        {
            double parentMaxLargeur = double.PositiveInfinity;
            double parentMaxHauteur = double.PositiveInfinity;
            FrameworkElement pe = this.Parent as FrameworkElement;
            if (pe != null)
            {
                parentMaxLargeur = pe.Width;
                parentMaxHauteur = pe.Height;
            }
            Size parentSize = new Size(parentMaxLargeur, parentMaxHauteur);

            Size imgSize = new Size(double.PositiveInfinity, double.PositiveInfinity);

            if (this.ImageCadre != null)
                imgSize = new Size(this.ImageCadre.PixelWidth, this.ImageCadre.PixelHeight);

            Cadre calcCadre = new Cadre(
                new Rect(PosXCadre, PosYCadre, LargeurCadre, HauteurCadre),
                AngleRotationCadre,
                parentSize,
                this.ViewBoxPixel,
                this.AngleRotationImage,
                this.ScaleImage,
                this.ActualZoom,
                imgSize,
                CadreData.CadreCalendrierMensuel
                );
            Album.TargetMoveNoGlue(this, ref calcCadre, ResizingThumb.None);

            PosXCadre = calcCadre.Rect.X;
            PosYCadre = calcCadre.Rect.Y;
            PosX2Cadre = calcCadre.Rect.X + LargeurCadre;
            PosY2Cadre = calcCadre.Rect.Y + HauteurCadre;

            this.RefreshDrawing();
            Album.TargetMoveEnd();
        }

        /// <summary>
        /// The pointer arguments are ignored. It only ends the operation and notifies listeners.
        /// </summary>
        public void EndMove(double posX, double posY)
        {
            _currentOp = CadreOperation.None;
            this.CadreChangedThrow();
        }

        public void EndRotateCadre()
        {
            _currentOp = CadreOperation.None;
            this.CadreChangedThrow();
        }

        /// <summary>
        /// Album.TargetMoveEnd is called before the operation is cleared, closing the page-side
        /// move that Move_Container started through Album.targetMove.
        /// </summary>
        public void EndMoveContainer(double posX, double posY)
        {
            Album.TargetMoveEnd();
            _currentOp = CadreOperation.None;
            this.CadreChangedThrow();
        }

        /// <summary>
        /// Moves the frame by a fixed offset in one call. Starting at (0,0) makes the end point
        /// equal to the delta, and glue is turned off for this move.
        /// </summary>
        public void VectMoveContainer(double posX, double posY)
        {
            this.StartMoveContainer(0, 0);
            this.Move_Container(posX, posY, false);
            this.EndMoveContainer(posX, posY);
        }

        /// <summary>
        /// Logs a move of the handle to the specified point.
        /// </summary>
        public void MoveHandleTo(Point point, int handleNumber)
        {
            // Only writes a debug log line. The frame geometry is not changed here.
            App.LOGGER.Debug(" Cadre : MoveHandleTo : " + point.ToString() + " - " + handleNumber);
        }

        /// <summary>
        /// Gets the cursor for the specified handle.
        /// </summary>
        /// <returns>
        /// The cursor for the handle.
        /// </returns>
        public Cursor GetHandleCursor(int handleNumber)
        {
            // Cursor shapes for the handle numbers in GetHandle. Corners get diagonal arrows that
            // alternate between the two diagonals, edges get straight arrows, 9 gets the move
            // cursor, and anything else gets the default cursor.
            switch (handleNumber)
            {
                case 1: return Cursors.SizeNWSE;
                case 2: return Cursors.SizeNS;
                case 3: return Cursors.SizeNESW;
                case 4: return Cursors.SizeWE;
                case 5: return Cursors.SizeNWSE;
                case 6: return Cursors.SizeNS;
                case 7: return Cursors.SizeNESW;
                case 8: return Cursors.SizeWE;
                case 9: return Cursors.ScrollAll;
                default: return HelperFunctions.DefaultCursor;
            }
        }

        /// <summary>
        /// Ends the current operation.
        /// </summary>
        public virtual void Normalize()
        {
            // Clears the current operation and raises CadreChanged, which also drops the cached
            // calcCadre.
            _currentOp = CadreOperation.None;
            this.CadreChangedThrow();
        }

        /// <summary>
        /// Draws the object.
        /// </summary>
        public virtual void Draw(DrawingContext drawingContext)
        {   
            // Handles are drawn only for a selected frame. An unselected frame draws nothing here.
            if (IsSelected)
            {
                DrawTracker(drawingContext);
            }
        }

        /// <summary>
        /// Draws the tracker handles for the object.
        /// </summary>
        public virtual void DrawTracker(DrawingContext drawingContext)
        {
            // Draw each handle
            for (int i = 1; i <= HandleCount; i++)
            {
                DrawTrackerRectangle(drawingContext, this.GetHandleRectangle(i));
            }
        }

        /// <summary>
        /// Adds nothing to the base rendering. The handles are drawn only when a caller passes a
        /// DrawingContext to Draw.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
        }

        /// <summary>
        /// Helper method that draws a tracker handle
        /// </summary>
        private static void DrawTrackerRectangle(DrawingContext drawingContext, Rect rectangle)
        {
            // Draws three concentric squares: black at full size, white inset by 1/8 of the size
            // on each side, and blue inset by 1/4. A 12-unit handle gives squares of 12, 9 and 6.
            drawingContext.DrawRectangle(
                handleBrush1,
                (System.Windows.Media.Pen)null,
                rectangle);

            drawingContext.DrawRectangle(
                handleBrush2,
                (System.Windows.Media.Pen)null,
                new Rect(
                    rectangle.Left + rectangle.Width / 8,
                    rectangle.Top + rectangle.Height / 8,
                    rectangle.Width * 6 / 8,
                    rectangle.Height * 6 / 8));

            drawingContext.DrawRectangle(
                handleBrush3,
                (System.Windows.Media.Pen)null,
                new Rect(
                    rectangle.Left + rectangle.Width / 4,
                    rectangle.Top + rectangle.Height / 4,
                    rectangle.Width / 2,
                    rectangle.Height / 2));
        }

        /// <summary>
        /// Forces an immediate layout pass of the parent Canvas so that the new geometry is applied
        /// right away. Nothing happens for any other kind of parent.
        /// </summary>
        public void RefreshDrawing()
        {
           UCCadrePageAlbum thisCtrl = this;
            if (thisCtrl.Parent != null && thisCtrl.Parent is Canvas)
            {
                ((thisCtrl.Parent) as Canvas).UpdateLayout();
            }
        }

        /// <summary>
        /// Handles 1 to 8 get a square of the scaled handle size centred on the rotated handle
        /// point. Handle 9 gets the unrotated frame rectangle grown by 5 on each side, matching
        /// RectMoveWidth and RectMoveHeight. Any other number gives an empty Rect.
        /// </summary>
        public Rect GetHandleRectangle(int handleNumber)
        {
            if (handleNumber <= 8)
            {
                Point handle = GetHandle(handleNumber);
                Double size = Math.Max(HandleSize / graphicsActualScale, ActualLineWidth * 1.1);
                return new Rect(handle.X - size / 2, handle.Y - size / 2, size, size);
            }
            else if (handleNumber == 9)
            {
                return new Rect(PosXCadre - 5, PosYCadre - 5, LargeurCadre + 10, HauteurCadre + 10);             
            }

            return new Rect();
        }

        /// <summary>
        /// Formats the value with two decimals and a dot separator after narrowing it to Single, so
        /// 3.14159 becomes "3.14" under any culture.
        /// </summary>
        private static String DoubleForDisplay(double value)
        {
            return ((Single)value).ToString("f2", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Fades the whole content canvas, not the control itself.
        /// </summary>
        public void SetOpacity(double opacity)
        {
            this.canvasCadre.Opacity = opacity;
        }

        /// <summary>
        /// SetValue is used directly because the ImageCadre wrapper ignores null. The change still
        /// runs OnImageCadreChanged.
        /// </summary>
        public void RemoveImage()
        {
            SetValue(UCCadrePageAlbum.ImageCadreProperty, null);
        }

        /// <summary>
        /// Resets the crop to the centred full-cover rectangle at zoom 1.
        /// </summary>
        public void AutoAdjustImage()
        {
            if (ImageCadre == null)
                return;

            this.AdjustImagePositionAndZoom(VerticalAlignment.Center, HorizontalAlignment.Center, 1);

        }

        /// <summary>
        /// Stretch is handled by neither alignment switch, so the crop keeps its current centre and
        /// only its size follows the new zoom.
        /// </summary>
        public void AdjustZoom(double zoom)
        {
            this.AdjustImagePositionAndZoom(VerticalAlignment.Stretch, HorizontalAlignment.Stretch, zoom);
        }

        /// <summary>
        /// Each flag is true when the crop can still slide in that direction. For example, a 4000
        /// px tall image with a crop at Y 500 and height 3000 can go up (500 &gt; 0) and down (500
        /// &lt; 1000). Without an image the crop's own height is used as the bound, so the bottom
        /// and right flags become false when the origin is 0 or more.
        /// </summary>
        private void UpdateCroppingProperties()
        {
            IsVerticalCroppingTopAlignPossible = this.ViewBoxPixel.Y > 0;
            IsVerticalCroppingBottomAlignPossible = this.ViewBoxPixel.Y < ((ImageCadre != null) ? this.ImageCadre.PixelHeight : this.ViewBoxPixel.Height) - this.ViewBoxPixel.Height;
            IsHorizontalCroppingLeftAlignPossible = this.ViewBoxPixel.X > 0;
            IsHorizontalCroppingRightAlignPossible = this.ViewBoxPixel.X < ((ImageCadre != null) ? this.ImageCadre.PixelWidth : this.ViewBoxPixel.Width) - this.ViewBoxPixel.Width;
        }

        /// <summary>
        /// Always restores the fixed bounds 1 and 6.
        /// </summary>
        private void UpdateZoomProperties()
        {
            MinimumZoom = 1;
            MaximumZoom = 6;
        }

        private Rect GetInitialRect()
        {
            return GetInitialRect(new Rect(PosXCadre, PosYCadre, LargeurCadre, HauteurCadre));
        }
        /// <summary>
        /// Returns the largest crop, centred, that has the frame's aspect ratio. The ratio comes
        /// from the bitmap Width/Height and the rectangle from the pixel sizes. For example, a
        /// 4000x3000 px image in a 100x100 frame takes the else branch: width 3000 and X 500,
        /// giving (500,0,3000,3000). Without an image it returns an empty rectangle.
        /// </summary>
        private Rect GetInitialRect(Rect cadre)
        {
            if (ImageCadre == null)
                return new Rect();

            // Attention !!! les dimensions de l'image sont en inches
            double width = ImageCadre.Width;
            double height = ImageCadre.Height;
            double rapportImage = width / height;

            double rapportCadre = cadre.Width / cadre.Height;

            Rect recIni = new Rect();

            if (rapportImage <= rapportCadre)
            {
                // Truncated to int. The centring subtraction below is integer division, so an odd
                // leftover puts the spare pixel at the bottom or right.
                int imgHeight = (int)(ImageCadre.PixelWidth / rapportCadre);
                recIni.X = 0;
                recIni.Y = (ImageCadre.PixelHeight - imgHeight) / 2;
                recIni.Width = ImageCadre.PixelWidth;
                recIni.Height = imgHeight;
            }
            else
            {
                int imgwidth = (int)(ImageCadre.PixelHeight * rapportCadre);
                recIni.X = (ImageCadre.PixelWidth - imgwidth) / 2;
                recIni.Y = 0;
                recIni.Width = imgwidth;
                recIni.Height = ImageCadre.PixelHeight;
            }

            return recIni;
        }

        /// <summary>
        /// Rebuilds the crop from GetInitialRect, divides its size by the zoom, places its centre
        /// according to the alignments, clamps it with ToolResize.ZoneCoerce, stores it through
        /// ViewBoxPixel, and then refreshes the cropping flags, the zoom bounds and the layout.
        /// </summary>
        private void AdjustImagePositionAndZoom(VerticalAlignment verticalAlign, HorizontalAlignment horizontalAlign, double zoom)
        {
            if (ImageCadre == null)
                return;

            Rect newViewBox = GetInitialRect();

            Point center = new Point();
            // By default the crop keeps the centre of the current crop. Only when no meaningful
            // crop or zoom exists yet does it start from the image centre.
            if (this.ViewBoxPixel.Width > 1 && ActualZoom > 0)
            {
                center.X = this.ViewBoxPixel.X + this.ViewBoxPixel.Width / 2;
                center.Y = this.ViewBoxPixel.Y + this.ViewBoxPixel.Height / 2;
            }
            else
            {
                center.X = ImageCadre.PixelWidth / 2;
                center.Y = ImageCadre.PixelHeight / 2;
            }

            //on adapte le facteur de zoom
            if (zoom > 0)
                this.ActualZoom = zoom;
            if (ActualZoom > 0)
            {
                newViewBox.Width = newViewBox.Width / ActualZoom;
                newViewBox.Height = newViewBox.Height / ActualZoom;
            }

            //on adapte l'alignement vertical du retrecissement du cadre
            switch (verticalAlign)
            {
                case VerticalAlignment.Top:
                    center.Y = newViewBox.Height / 2;
                    break;
                case VerticalAlignment.Center:
                    center.Y = ImageCadre.PixelHeight / 2;
                    break;
                case VerticalAlignment.Bottom:
                    center.Y = ImageCadre.PixelHeight - newViewBox.Height / 2;
                    break;
                default:
                    break;
            }

            //on adapte l'alignement horizontal du retrecissement du cadre
            switch (horizontalAlign)
            {
                case HorizontalAlignment.Left:
                    center.X = newViewBox.Width / 2;
                    break;
                case HorizontalAlignment.Center:
                    center.X = ImageCadre.PixelWidth / 2;
                    break;
                case HorizontalAlignment.Right:
                    center.X = ImageCadre.PixelWidth - newViewBox.Width / 2;
                    break;
                default:
                    break;
            }

            // Converts the chosen centre back to a top-left origin.
            newViewBox.X = center.X - newViewBox.Width / 2;
            newViewBox.Y = center.Y - newViewBox.Height / 2;

            // on remet dans les limites de la zone
            ToolResize.ZoneCoerce(ref newViewBox, new Size(ImageCadre.PixelWidth, ImageCadre.PixelHeight));

            // ViewBoxPixel -> ViewBox
            ViewBoxPixel = newViewBox;
            // The crop is logged when either origin coordinate is still negative after clamping.
            if (ViewBoxPixel.X < 0 || ViewBoxPixel.Y < 0)
                App.LOGGER.Debug(" AdjustImagePositionAndZoom : VIEWBOXPIXEL INCORRECT !!! " + ViewBox + " - " + ViewBoxPixel);
            if (ViewBoxPixel.X < 0 || ViewBoxPixel.Y < 0)
                App.LOGGER.Debug(" AdjustImagePositionAndZoom : ptCentral : " + center);

            // update properties
            UpdateCroppingProperties();
            UpdateZoomProperties();
            RefreshDrawing();
        }

        /// <summary>
        /// Walks up from the logical parent through visual parents and returns the first
        /// UCPageAlbum found, or null. The move and limit methods call it without a null check, so
        /// they need the frame to be on a page.
        /// </summary>
        public UCPageAlbum Album
        {
	        get 
	        { 
		        for ( DependencyObject temp = this.Parent; temp != null; temp = System.Windows.Media.VisualTreeHelper.GetParent(temp) )
                {
                    if (temp is UCPageAlbum)
                        return temp as UCPageAlbum;
                }
                return null;
	        }
        }

        /// <summary>
        /// Applies a complete state in one call. It clamps the crop to the image, sets the zoom,
        /// stores the crop, refreshes the flags and layout, sets the geometry and scale, and raises
        /// CadreChanged once at the end.
        /// </summary>
        public void AdjustCadreAndImagePosition(Rect newPos, Rect newViewBox, double newZoom, double newScaleImage)
        {
            if(ImageCadre!=null)            
                ToolResize.ZoneCoerce(ref newViewBox, new Size(ImageCadre.PixelWidth, ImageCadre.PixelHeight));

            // A NaN or infinite zoom means the zoom is derived from the crop instead: the initial
            // crop size for the new frame, divided by the new crop size, averaged over both axes.
            // For example, 3000 / 1500 on both axes gives a zoom of 2.
            if (!Double.IsNaN(newZoom) && !Double.IsInfinity(newZoom))
            {
                ActualZoom = newZoom;
            }
            else
            {
                double ratio = 1;

                Rect initialRect = GetInitialRect(newPos);

                double rx = initialRect.Width / newViewBox.Width;
                double ry = initialRect.Height / newViewBox.Height;
                ratio = (rx + ry) / 2;

                ActualZoom = ratio;
            }

            // The crop and flags are updated before the frame geometry, so
            // UpdateCroppingProperties works against the stored crop regardless of the new frame
            // size.
            ViewBoxPixel = newViewBox;

            UpdateCroppingProperties();
            UpdateZoomProperties();
            RefreshDrawing();

            // Setting each corner pair, left or top first, and then the sizes again leaves the
            // corners, width, height, centre and move rectangle all matching newPos.
            PosXCadre = newPos.X;
            PosX2Cadre = newPos.X + newPos.Width;
            PosYCadre = newPos.Y;
            PosY2Cadre = newPos.Y + newPos.Height;
            LargeurCadre = newPos.Width;
            HauteurCadre = newPos.Height;

            ScaleImage = newScaleImage;

            CadreChangedThrow();
        }

        /// <summary>
        /// Drops the cached calcCadre before notifying, so handlers that read calcCadre get one
        /// rebuilt from the current state.
        /// </summary>
        protected void CadreChangedThrow()
        {
            this.m_calcCadre = null;
            RoutedEventArgs args = new RoutedEventArgs(CadreChangedEvent);
            this.RaiseEvent(args);
        }


        /// <summary>
        /// Cache behind calcCadre. It is null until first read and reset by CadreChangedThrow.
        /// </summary>
        protected Cadre m_calcCadre;

        /// <summary>
        /// Built lazily from the current corners, angles, crop, scales, parent size and image size.
        /// Geometry setters do not clear it, so it is rebuilt only after CadreChangedThrow. The
        /// guideline methods read RectMax from it.
        /// </summary>
        public Cadre calcCadre 
	    {
            get
            {
                if (m_calcCadre == null)
                {
                    double parentMaxLargeur = double.PositiveInfinity;
                    double parentMaxHauteur = double.PositiveInfinity;
                    FrameworkElement pe = this.Parent as FrameworkElement;
                    if (pe != null)
                    {
                        parentMaxLargeur = pe.Width;
                        parentMaxHauteur = pe.Height;
                    }
                    Size parentSize = new Size(parentMaxLargeur, parentMaxHauteur);

                    Size imgSize = new Size(double.PositiveInfinity, double.PositiveInfinity);

                    if (this.ImageCadre != null)
                        imgSize = new Size(this.ImageCadre.PixelWidth, this.ImageCadre.PixelHeight);

                    Cadre targetPos = new Cadre(
                        new Rect(new Point(this.PosXCadre, this.PosYCadre), new Point(this.PosX2Cadre, this.PosY2Cadre)),
                        this.AngleRotationCadre,
                        parentSize,
                        this.ViewBoxPixel,
                        this.AngleRotationImage,
                        this.ScaleImage,
                        this.ActualZoom,
                        imgSize,
                        this.CadreData.CadreCalendrierMensuel);

                    m_calcCadre = targetPos;
                }

                return m_calcCadre;
            }
	    }


        /// <summary>
        /// Makes the rotated image still cover the frame. It rotates the frame rectangle by the
        /// image angle, takes the bounding box, and uses the larger size ratio, never below 1. For
        /// example, a 100x50 frame at 90 degrees has a 50x100 box, giving ratios 0.5 and 2, so the
        /// scale is 2. A 100x100 frame at 45 degrees gives about 1.414.
        /// </summary>
        public void AdjustScale()
        {
            Rect rectInit = new Rect(new Size(LargeurCadre, HauteurCadre));
            RotateTransform rotateTransform = new RotateTransform(AngleRotationImage, LargeurCadre / 2, HauteurCadre / 2);
            Rect rect = rotateTransform.TransformBounds(rectInit);

            double ratioWidth = rect.Width / rectInit.Width;
            double ratioHeight = rect.Height / rectInit.Height;

            double maxRatio = Math.Max(1, Math.Max(ratioWidth, ratioHeight));

            ScaleImage = maxRatio;
        }

        /// <summary>
        /// Pops the last saved angle and rotates back to it. With an empty or absent stack it
        /// rotates to 0.
        /// </summary>
        public void AnnulerDerniereOperation()
        {
            double lastAngle = 0;

            if (_ListeOperations != null && _ListeOperations.Count > 0)
            {
                lastAngle = (double)_ListeOperations[_ListeOperations.Count - 1];
                _ListeOperations.RemoveAt(_ListeOperations.Count - 1);
            }

            Rotate_Container(lastAngle);
        }

        /// <summary>
        /// Scales a pixel rectangle by the bitmap's Width/PixelWidth and Height/PixelHeight. For
        /// example, a 4000 px wide bitmap with a Width of 1920 gives a ratio of 0.48, so X 1000
        /// becomes 480. Without an image the rectangle is returned unchanged.
        /// </summary>
        private Rect ConvertViewBoxRect(Rect viewBox)
        {
            double ratioW = ImageCadre == null ? 1.0 : ImageCadre.Width / ImageCadre.PixelWidth;
            double ratioH = ImageCadre == null ? 1.0 : ImageCadre.Height / ImageCadre.PixelHeight;

            Rect rect = new Rect();
            rect.X = viewBox.X * ratioW;
            rect.Y = viewBox.Y * ratioH;
            rect.Width = viewBox.Width * ratioW;
            rect.Height = viewBox.Height * ratioH;

            return rect;
        }

        /// <summary>
        /// Saves the current border values only when the reference frame changes, so repeated calls
        /// for the same reference keep the first saved values instead of overwriting them with
        /// temporary ones.
        /// </summary>
        public void SauverParametresLisere( UCCadrePageAlbum cadreReference)
        {
            if (CadreReferenceLisere == null || CadreReferenceLisere != cadreReference)
            {
                CadreReferenceLisere = cadreReference;

                EpaisseurDernierLisere = this.EpaisseurLisere;
                CouleurDernierLisere = this.CouleurLisere;
            }
        }

        /// <summary>
        /// Restores the saved border values and forgets the reference, so the next
        /// SauverParametresLisere saves again.
        /// </summary>
        public void RestaurerParametresLisere()
        {
            this.EpaisseurLisere = EpaisseurDernierLisere;
            this.CouleurLisere = CouleurDernierLisere;

            CadreReferenceLisere = null;
        }

        #region Callback

        /// <summary>
        /// Shows the text layer only for Text content. Exceptions from the callback are swallowed.
        /// </summary>
        private static void OnContentTypeChanged(DependencyObject source, DependencyPropertyChangedEventArgs args)
        {
            try
            {
                UCCadrePageAlbum pUCCadre = source as UCCadrePageAlbum;

                if (pUCCadre != null)
                {
                    pUCCadre.TextVisibility = pUCCadre.ContentType == CadreType.Text ? Visibility.Visible : Visibility.Hidden;
                }
            }
            catch { }
        }

        /// <summary>
        /// Runs a layout pass of the frame when CadreData is replaced. Exceptions are swallowed.
        /// </summary>
        private static void OnCadreDataChanged(DependencyObject source, DependencyPropertyChangedEventArgs args)
        {
            try
            {
                UCCadrePageAlbum pUCCadre = source as UCCadrePageAlbum;

                if (pUCCadre != null)
                {
                        pUCCadre.UpdateLayout();
                }
            }
            catch { }
        }

        /// <summary>
        /// The geometry callbacks share one pattern: when the frame sits directly in a Canvas, they
        /// force that Canvas to lay out now so that the new value is applied at once. Errors are
        /// swallowed.
        /// </summary>
        private static void OnPosXCadreChanged(DependencyObject source, DependencyPropertyChangedEventArgs args)
        {
            try
            {
                if (source is UCCadrePageAlbum && ((UCCadrePageAlbum)source).Parent is Canvas)
                {
                    ((((UCCadrePageAlbum)source).Parent) as Canvas).UpdateLayout();
                }
            }
            catch { }
        }

        private static void OnPosYCadreChanged(DependencyObject source, DependencyPropertyChangedEventArgs args)
        {
            try
            {
                if (source is UCCadrePageAlbum && ((UCCadrePageAlbum)source).Parent is Canvas)
                {
                    ((((UCCadrePageAlbum)source).Parent) as Canvas).UpdateLayout();
                }
            }
            catch { }
        }

        private static void OnLargeurCadreChanged(DependencyObject source, DependencyPropertyChangedEventArgs args)
        {
            try
            {
                if (source is UCCadrePageAlbum && ((UCCadrePageAlbum)source).Parent is Canvas)
                {
                    ((((UCCadrePageAlbum)source).Parent) as Canvas).UpdateLayout();
                }
            }
            catch { }
        }

        private static void OnHauteurCadreChanged(DependencyObject source, DependencyPropertyChangedEventArgs args)
        {
            try
            {
                if (source is UCCadrePageAlbum && ((UCCadrePageAlbum)source).Parent is Canvas)
                {
                    ((((UCCadrePageAlbum)source).Parent) as Canvas).UpdateLayout();
                }
            }
            catch { }
        }

        private static void OnCentreCadreChanged(DependencyObject source, DependencyPropertyChangedEventArgs args)
        {
            try
            {
                if (source is UCCadrePageAlbum && ((UCCadrePageAlbum)source).Parent is Canvas)
                {
                    ((((UCCadrePageAlbum)source).Parent) as Canvas).UpdateLayout();
                }
            }
            catch { }
        }

        /// <summary>
        /// Pushes the scale into the ImageFile, with its own try so that a failure there still lets
        /// the parent Canvas relayout.
        /// </summary>
        private static void OnScaleImageChanged(DependencyObject source, DependencyPropertyChangedEventArgs args)
        {
            try
            {
                if (source is UCCadrePageAlbum)
                {
                    var cadre = source as UCCadrePageAlbum;
                    try
                    {
                        if (cadre.imageFile != null)
                            cadre.imageFile.Scale = cadre.ScaleImage;
                    }
                    catch { }

                    if(cadre.Parent is Canvas)
                        (((UCCadrePageAlbum)source).Parent as Canvas).UpdateLayout();
                }
            }
            catch { }
        }

        private static void OnAngleRotationCadreChanged(DependencyObject source, DependencyPropertyChangedEventArgs args)
        {
            try
            {
                if (source is UCCadrePageAlbum && ((UCCadrePageAlbum)source).Parent is Canvas)
                {
                    ((((UCCadrePageAlbum)source).Parent) as Canvas).UpdateLayout();
                }
            }
            catch { }
        }

        /// <summary>
        /// Pushes the image angle into the ImageFile, then, only while the frame sits in a Canvas,
        /// recomputes ScaleImage through AdjustScale before the layout pass. Outside a Canvas the
        /// scale is not updated.
        /// </summary>
        private static void OnAngleRotationImageChanged(DependencyObject source, DependencyPropertyChangedEventArgs args)
        {
            try
            {
                if (source is UCCadrePageAlbum)
                {
                    var cadre = source as UCCadrePageAlbum;
                    try
                    {
                        if (cadre.imageFile != null)
                            cadre.imageFile.AngleRotation = cadre.AngleRotationImage;
                    }
                    catch { }

                    if (cadre.Parent is Canvas)
                    {
                        cadre.AdjustScale();
                        (((UCCadrePageAlbum)source).Parent as Canvas).UpdateLayout();
                    }
                }
            }
            catch { }
        }

        private static void OnIsCadreFixedChanged(DependencyObject source, DependencyPropertyChangedEventArgs args)
        {
            try
            {
                if (source is UCCadrePageAlbum && ((UCCadrePageAlbum)source).Parent is Canvas)
                {
                    ((((UCCadrePageAlbum)source).Parent) as Canvas).UpdateLayout();
                }
            }
            catch { }
        }

        /// <summary>
        /// A new bitmap gets a fresh crop: centred at zoom 1 when AutoCrop is on, otherwise kept at
        /// the current zoom and centre. A null bitmap makes both paths return early. A null source
        /// throws inside the try and is swallowed.
        /// </summary>
        private static void OnImageCadreChanged(DependencyObject source, DependencyPropertyChangedEventArgs args)
        {
            #region apply properties on source image changed
            try
            {
                UCCadrePageAlbum pUCCadre = source as UCCadrePageAlbum;
                if (pUCCadre.AutoCrop)
                {
                    pUCCadre.AutoAdjustImage();
                }
                else
                {
                    pUCCadre.AdjustImagePositionAndZoom(VerticalAlignment.Stretch, HorizontalAlignment.Stretch, pUCCadre.ActualZoom);
                }

                if (pUCCadre.Parent != null)
                {
                    (source as FrameworkElement).UpdateLayout();
                }
            }
            #endregion
            catch { }
        }

        /// <summary>
        /// No action is taken when ViewBox changes.
        /// </summary>
        private static void OnViewBoxChanged(DependencyObject source, DependencyPropertyChangedEventArgs args)
        {
        }

        /// <summary>
        /// Keeps the ImageFile crop in step even when ViewBoxPixel is set through SetValue or a
        /// binding rather than through its wrapper.
        /// </summary>
        private static void OnViewBoxPixelChanged(DependencyObject source, DependencyPropertyChangedEventArgs args)
        {
            try
            {
                UCCadrePageAlbum pUCCadre = source as UCCadrePageAlbum;
                if (pUCCadre.imageFile != null)
                {
                    pUCCadre.imageFile.ViewBox = pUCCadre.ViewBoxPixel;
                }
            }
            catch { }
        }

        private static void OnAutoCropChanged(DependencyObject source, DependencyPropertyChangedEventArgs args)
        {
            try
            {
                if (source is UCCadrePageAlbum && ((UCCadrePageAlbum)source).Parent is Canvas)
                {
                    ((((UCCadrePageAlbum)source).Parent) as Canvas).UpdateLayout();
                }
            }
            catch { }
        }

        private static void OnIsVerticalCroppingTopAlignPossibleChanged(DependencyObject source, DependencyPropertyChangedEventArgs args)
        {
        }

        private static void OnIsVerticalCroppingBottomAlignPossibleChanged(DependencyObject source, DependencyPropertyChangedEventArgs args)
        {
        }

        private static void OnIsHorizontalCroppingLeftAlignPossibleChanged(DependencyObject source, DependencyPropertyChangedEventArgs args)
        {
        }

        private static void OnIsHorizontalCroppingRightAlignPossibleChanged(DependencyObject source, DependencyPropertyChangedEventArgs args)
        {
        }

        private static void OnMinimumZoomPropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs args)
        {
        }

        private static void OnMaximumZoomPropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs args)
        {
        }

        #region Texte

        // Color -> Brush
        private static void OnTextForegroundChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            UCCadrePageAlbum pUCCadre = obj as UCCadrePageAlbum;
            Color newColor = (Color)args.NewValue;
            pUCCadre.TextForegroundBrush = new SolidColorBrush(newColor);
        }

        /// <summary>
        /// Colour-to-brush half of the text background pair.
        /// </summary>
        private static void OnTextBackgroundChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            UCCadrePageAlbum pUCCadre = obj as UCCadrePageAlbum;
            Color newColor = (Color)args.NewValue;
            pUCCadre.TextBackgroundBrush = new SolidColorBrush(newColor);
        }

        /// <summary>
        /// Colour-to-brush half of the border pair.
        /// </summary>
        private static void OnCouleurLisereChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            UCCadrePageAlbum pUCCadre = obj as UCCadrePageAlbum;
            Color newColor = (Color)args.NewValue;
            pUCCadre.CouleurLisereBrush = new SolidColorBrush(newColor);
        }

        #endregion

        #endregion

        #region Guidelines

        // management of the line snapping
        protected bool toleranceOk(double pos1, double pos2, double tolerance, ref double? ponder, ref List<UCCadrePageAlbum> dobjInAlign)
        {
            // Instance shortcut that registers this frame as the candidate.
            return toleranceOk(this, pos1, pos2, tolerance, ref ponder, ref dobjInAlign);
        }


        /// <summary>
        /// Keeps the best snap across calls that share ponder and dobjInAlign. A distance above
        /// tolerance is rejected. A distance larger than the best is rejected. An equal distance
        /// adds the frame to the tied list but returns false. A new best resets the list to this
        /// frame and returns true. For example, with tolerance 5, distances 3, 4, 3 and 1 give
        /// true, false, false (tied) and true.
        /// </summary>
        public static bool toleranceOk(UCCadrePageAlbum pCadre, double pos1, double pos2, double tolerance, ref double? ponder, ref List<UCCadrePageAlbum> dobjInAlign)
        {

            double val = Math.Abs(pos1 - pos2);
            if (val > tolerance)
                return false;

            if (ponder.HasValue)
            {
                if (ponder < val && ponder != null)
                    return false;

                if (ponder == val && ponder != null)
                {
                    dobjInAlign.Add(pCadre);
                    return false;
                }
            }

            ponder = val;
            if (dobjInAlign == null)
                dobjInAlign = new List<UCCadrePageAlbum>();
            else
                dobjInAlign.Clear();
            dobjInAlign.Add(pCadre);
            return true;
        }


        /// <summary>
        /// Tries the left and right edges of RectMax in that order. When both are within tolerance,
        /// the right edge wins only if it is strictly closer, and hit stays true if either edge
        /// won.
        /// </summary>
        public bool tryPointAlignX(double pos, ref double newpos, double tolerance, ref double? ponder, ref List<UCCadrePageAlbum> dobjInAlign)
        {
            bool hit = false;

            double newVal;

            newVal = this.calcCadre.RectMax.Left;
            if (this.toleranceOk(pos, newVal, tolerance, ref ponder, ref dobjInAlign))
            {
                newpos = newVal;
                hit = true;
            }

            newVal = this.calcCadre.RectMax.Right;
            if (this.toleranceOk(pos, newVal, tolerance, ref ponder, ref dobjInAlign))
            {
                newpos = newVal;
                hit = true;
            }

            return hit;
        }


        /// <summary>
        /// Tries the horizontal centre of RectMax against pos, sharing the same best-distance state
        /// as the edge checks.
        /// </summary>
        public bool tryPointAlignXmiddle(double pos, ref double newpos, double tolerance, ref double? ponder, ref List<UCCadrePageAlbum> dobjInAlign)
        {
            bool hit = false;

            double newVal;

            newVal = (this.calcCadre.RectMax.Left + this.calcCadre.RectMax.Right) / 2;
            if (this.toleranceOk(pos, newVal, tolerance, ref ponder, ref dobjInAlign))
            {
                newpos = newVal;
                hit = true;
            }

            return hit;
        }

        /// <summary>
        /// Vertical version of tryPointAlignX. It tries the top edge and then the bottom edge of
        /// RectMax.
        /// </summary>
        public bool tryPointAlignY(double pos, ref double newpos, double tolerance, ref double? ponder, ref List<UCCadrePageAlbum> dobjInAlign)
        {
            bool hit = false;

            double newVal;

            newVal = this.calcCadre.RectMax.Top;
            if (this.toleranceOk(pos, newVal, tolerance, ref ponder, ref dobjInAlign))
            {
                newpos = newVal;
                hit = true;
            }

            newVal = this.calcCadre.RectMax.Bottom;
            if (this.toleranceOk(pos, newVal, tolerance, ref ponder, ref dobjInAlign))
            {
                newpos = newVal;
                hit = true;
            }

            return hit;
        }

        /// <summary>
        /// Tries the vertical centre of RectMax, sharing the same best-distance state.
        /// </summary>
        public bool tryPointAlignYmiddle(double pos, ref double newpos, double tolerance, ref double? ponder, ref List<UCCadrePageAlbum> dobjInAlign)
        {
            bool hit = false;

            double newVal;

            newVal = (this.calcCadre.RectMax.Top + this.calcCadre.RectMax.Bottom) / 2;
            if (this.toleranceOk(pos, newVal, tolerance, ref ponder, ref dobjInAlign))
            {
                newpos = newVal;
                hit = true;
            }

            return hit;
        }

        #endregion

        /// <summary>
        /// Like Album, but the walk starts from the visual parent instead of the logical Parent, so
        /// it can find a page that Album misses when the two trees differ.
        /// </summary>
        public UCPageAlbum Page
        {
            get
            {
                for (DependencyObject temp = System.Windows.Media.VisualTreeHelper.GetParent(this); temp != null; temp = System.Windows.Media.VisualTreeHelper.GetParent(temp))
                {
                    if (temp is UCPageAlbum)
                        return temp as UCPageAlbum;
                }
                return null;
            }
        }
        
    }
}
