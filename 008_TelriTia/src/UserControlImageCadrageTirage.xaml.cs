/*
 * Lets the user place a picture under a fixed print frame by moving, zooming and rotating it, and
 * records each change in the ImageTirageData assigned to ImageCadrageTirageData. Assigning that
 * data calls SetParamFromImageTirageData. It binds ImageTirage to the data's image, derives the
 * frame's orientation, size and margins from the print's dimensions, then loads the stored
 * transform or computes a centered fill. Each gesture runs Start, change, End: Start snapshots
 * _positionIni and appends a history entry, the change updates the live dependency properties, and
 * End copies them back to the data and the entry. Corner checks through the visual tree keep the
 * frame inside the picture.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using TelriTia;
using System.Windows.Data;
using Zenrotix.TelriTia.Tools;

namespace TelriTia
{
    /// <summary>
    /// Logique d'interaction pour UserControlImageCadrageTirage.xaml
    /// </summary>
    public partial class UserControlImageCadrageTirage : UserControl
    {
        #region PROPERTIES DEFINITION
        /// <summary>
        /// RatioCadreTirage is kept equal to LargeurCadreTirage divided by HauteurCadreTirage by
        /// the callbacks of those two properties; its own callback only forces a layout pass. With
        /// the default 100 by 100 frame it stays at its default of 1.
        /// </summary>
        public static DependencyProperty RatioCadreTirageProperty = DependencyProperty.Register("RatioCadreTirage", typeof(double), typeof(UserControlImageCadrageTirage), new PropertyMetadata(1.0, OnRatioCadreTirageChanged));

        /// <summary>
        /// Size of the area hosting the control. When both values are positive, any change re-runs
        /// UpdateCadreTransparentProperties, which stretches rectPage to this aspect ratio; while
        /// either is zero or negative, InitCadreTransparent builds a fixed oversized page instead.
        /// </summary>
        public static DependencyProperty LargeurConteneurProperty = DependencyProperty.Register("LargeurConteneur", typeof(double), typeof(UserControlImageCadrageTirage), new PropertyMetadata(100.0, OnLargeurConteneurChanged));
        public static DependencyProperty HauteurConteneurProperty = DependencyProperty.Register("HauteurConteneur", typeof(double), typeof(UserControlImageCadrageTirage), new PropertyMetadata(100.0, OnHauteurConteneurChanged));

        /// <summary>
        /// Total control area: the print frame plus a margin on each side, set by
        /// SetParamFromImageTirageData from the margin percentages. Their callbacks do nothing, so
        /// the page is recomputed only when SetParamFromImageTirageData or a container size change
        /// asks for it.
        /// </summary>
        public static DependencyProperty LargeurControleProperty = DependencyProperty.Register("LargeurControle", typeof(double), typeof(UserControlImageCadrageTirage), new PropertyMetadata(100.0, OnLargeurControleChanged));
        public static DependencyProperty HauteurControleProperty = DependencyProperty.Register("HauteurControle", typeof(double), typeof(UserControlImageCadrageTirage), new PropertyMetadata(100.0, OnHauteurControleChanged));

        /// <summary>
        /// Top-left offset of the print frame inside the control area, equal to one side margin:
        /// HorizontalMarginPercent of the frame width and VerticalMarginPercent of its height.
        /// </summary>
        public static DependencyProperty PosXCadreTirageProperty = DependencyProperty.Register("PosXCadreTirage", typeof(double), typeof(UserControlImageCadrageTirage), new PropertyMetadata(0.0, OnPosXCadreTirageChanged));
        public static DependencyProperty PosYCadreTirageProperty = DependencyProperty.Register("PosYCadreTirage", typeof(double), typeof(UserControlImageCadrageTirage), new PropertyMetadata(0.0, OnPosYCadreTirageChanged));

        /// <summary>
        /// Print frame size in control units, the print's dimensions multiplied by ten. These are
        /// the reference sizes for every fill, centering and corner check below.
        /// </summary>
        public static DependencyProperty LargeurCadreTirageProperty = DependencyProperty.Register("LargeurCadreTirage", typeof(double), typeof(UserControlImageCadrageTirage), new PropertyMetadata(100.0, OnLargeurCadreTirageChanged));
        public static DependencyProperty HauteurCadreTirageProperty = DependencyProperty.Register("HauteurCadreTirage", typeof(double), typeof(UserControlImageCadrageTirage), new PropertyMetadata(100.0, OnHauteurCadreTirageChanged));

        /// <summary>
        /// Picture shown under the frame. SetParamFromImageTirageData binds it to ImageTraitee of
        /// the data's ImageFile, and each new value resets CentreXImage and CentreYImage to its
        /// center.
        /// </summary>
        public static DependencyProperty ImageTirageProperty = DependencyProperty.Register("ImageTirage", typeof(BitmapFrame), typeof(UserControlImageCadrageTirage), new PropertyMetadata(null, OnImageTirageChanged));
                    
        /// <summary>
        /// Outputs computed from rectPage: CadreGlobal is the page rectangle placed at the origin,
        /// CadreTirage is the print frame expressed relative to the page's top-left corner. For
        /// example, a 180 by 180 control without a container gives a 900 by 900 page.
        /// </summary>
        public static DependencyProperty CadreGlobalProperty = DependencyProperty.Register("CadreGlobal", typeof(Rect), typeof(UserControlImageCadrageTirage), new PropertyMetadata(new Rect(0, 0, 900, 900), OnCadreGlobalChanged));
        public static DependencyProperty CadreTirageProperty = DependencyProperty.Register("CadreTirage", typeof(Rect), typeof(UserControlImageCadrageTirage), new PropertyMetadata(new Rect(20, 20, 50, 50), OnCadreTirageChanged));

        /// <summary>
        /// Image transform parameters. CentreXImage and CentreYImage hold the image's pixel center;
        /// TranslateXImage and TranslateYImage are offsets of the unscaled image's top-left from
        /// the frame's top-left; ScaleImage and AngleRotationImage in degrees complete the
        /// transform. Gesture code reads and writes these live values and copies them into
        /// ImageCadrageTirageData when a gesture ends.
        /// </summary>
        public static DependencyProperty CentreXImageProperty = DependencyProperty.Register("CentreXImage", typeof(double), typeof(UserControlImageCadrageTirage), new PropertyMetadata(0.0, OnCentreXImageChanged));
        public static DependencyProperty CentreYImageProperty = DependencyProperty.Register("CentreYImage", typeof(double), typeof(UserControlImageCadrageTirage), new PropertyMetadata(0.0, OnCentreYImageChanged));
        public static DependencyProperty ScaleImageProperty = DependencyProperty.Register("ScaleImage", typeof(double), typeof(UserControlImageCadrageTirage), new PropertyMetadata(1.0, OnScaleImageChanged));
        /// <summary>
        /// Increment that ZoomFillIn adds per attempt; set to the fill scale divided by
        /// ZoomStepCount, so one step is a seventieth of that scale.
        /// </summary>
        public static DependencyProperty ZoomStepProperty = DependencyProperty.Register("ZoomStep", typeof(double), typeof(UserControlImageCadrageTirage), new PropertyMetadata(0.01, OnZoomStepChanged));
        public static DependencyProperty AngleRotationImageProperty = DependencyProperty.Register("AngleRotationImage", typeof(double), typeof(UserControlImageCadrageTirage), new PropertyMetadata(0.0, OnAngleRotationImageChanged));
        public static DependencyProperty TranslateXImageProperty = DependencyProperty.Register("TranslateXImage", typeof(double), typeof(UserControlImageCadrageTirage), new PropertyMetadata(0.0, OnTranslateXImageChanged));
        public static DependencyProperty TranslateYImageProperty = DependencyProperty.Register("TranslateYImage", typeof(double), typeof(UserControlImageCadrageTirage), new PropertyMetadata(0.0, OnTranslateYImageChanged));
                
        // Propriété routée qui sera utilisée pour l'évènement statique (les autres controles s'y aboneront)
        public static RoutedEvent PictureMovedEvent = EventManager.RegisterRoutedEvent("PictureMoved", RoutingStrategy.Bubble, typeof(EventHandler), typeof(UserControlImageCadrageTirage));

        /// <summary>
        /// Déclenché quand l'image est déplacé dans le cadre vert.
        /// </summary>
        public event RoutedEventHandler PictureMoved
        {
            // Bubbles up from this control; EndMove raises it only when the gesture changed the
            // translation.
            add { AddHandler(PictureMovedEvent, value); }
            remove { RemoveHandler(PictureMovedEvent, value); }
        }

        /// <summary>
        /// Gets or sets the largeur conteneur.
        /// </summary>
        /// <value>The largeur conteneur.</value>
        public double LargeurConteneur
        {
            get { return (double)GetValue(LargeurConteneurProperty); }
            set { SetValue(LargeurConteneurProperty, value); }
        }

        public double HauteurConteneur
        {
            get { return (double)GetValue(HauteurConteneurProperty); }
            set { SetValue(HauteurConteneurProperty, value); }
        }

        /// <summary>
        /// Gets or sets the largeur controle.
        /// </summary>
        /// <value>The largeur controle.</value>
        public double LargeurControle
        {
            get { return (double)GetValue(LargeurControleProperty); }
            set { SetValue(LargeurControleProperty, value); }
        }

        public double HauteurControle
        {
            get { return (double)GetValue(HauteurControleProperty); }
            set { SetValue(HauteurControleProperty, value); }
        }

        public double RatioCadreTirage
        {
            get { return (double)GetValue(RatioCadreTirageProperty); }
            set { SetValue(RatioCadreTirageProperty, value); }
        }

        public double PosXCadreTirage
        {
            get { return (double)GetValue(PosXCadreTirageProperty); }
            set { SetValue(PosXCadreTirageProperty, value); }
        }

        public double PosYCadreTirage
        {
            get { return (double)GetValue(PosYCadreTirageProperty); }
            set { SetValue(PosYCadreTirageProperty, value); }
        }

        public double LargeurCadreTirage
        {
            get { return (double)GetValue(LargeurCadreTirageProperty); }
            set { SetValue(LargeurCadreTirageProperty, value); }
        }

        public double HauteurCadreTirage
        {
            get { return (double)GetValue(HauteurCadreTirageProperty); }
            set { SetValue(HauteurCadreTirageProperty, value); }
        }

        public BitmapFrame ImageTirage
        {
            get { return (BitmapFrame)GetValue(ImageTirageProperty); }
            set { SetValue(ImageTirageProperty, value); }
        }

        public Rect CadreGlobal
        {
            get { return (Rect)GetValue(CadreGlobalProperty); }
            set { SetValue(CadreGlobalProperty, value); }
        }

        public Rect CadreTirage
        {
            get { return (Rect)GetValue(CadreTirageProperty); }
            set { SetValue(CadreTirageProperty, value); }
        }

        /// <summary>
        /// Plain field rather than a dependency property, so changes raise no notification.
        /// SetParamFromImageTirageData stores a resolved VERTICAL or HORIZONTAL here, and
        /// RotateFrame and RotateImage toggle from it.
        /// </summary>
        private ImageTirageData.OrientationCadre _orientationCadreTirage;
        public ImageTirageData.OrientationCadre OrientationCadreTirage
        {
            get { return _orientationCadreTirage; }
            set { _orientationCadreTirage = value; }
        }

        public double CentreXImage
        {
            get { return (double)GetValue(CentreXImageProperty); }
            set { SetValue(CentreXImageProperty, value); }
        }

        public double CentreYImage
        {
            get { return (double)GetValue(CentreYImageProperty); }
            set { SetValue(CentreYImageProperty, value); }
        }

        public double ScaleImage
        {
            get { return (double)GetValue(ScaleImageProperty); }
            set { SetValue(ScaleImageProperty, value); }
        }

        public double ZoomStep
        {
            get { return (double)GetValue(ZoomStepProperty); }
            set { SetValue(ZoomStepProperty, value); }
        }

        public double AngleRotationImage
        {
            get { return (double)GetValue(AngleRotationImageProperty); }
            set { SetValue(AngleRotationImageProperty, value); }
        }

        public double TranslateXImage
        {
            get { return (double)GetValue(TranslateXImageProperty); }
            set { SetValue(TranslateXImageProperty, value); }
        }

        public double TranslateYImage
        {
            get { return (double)GetValue(TranslateYImageProperty); }
            set { SetValue(TranslateYImageProperty, value); }
        }
        #endregion

        /// <summary>
        /// Data being framed: print size, stored transform, history list and validation flag.
        /// Assigning it rebuilds the whole control state from the new data.
        /// </summary>
        private ImageTirageData _imageTirageData;
        public ImageTirageData ImageCadrageTirageData
        {
            get { return _imageTirageData; }
            set 
            {
                // Clearing the binding first detaches ImageTirage from the previous data's image,
                // so ImageTirage falls back to null when value is null
                // (SetParamFromImageTirageData then returns at once) and is rebound to the new
                // data's image otherwise.
                BindingOperations.ClearBinding(this, UserControlImageCadrageTirage.ImageTirageProperty);
                _imageTirageData = value;
                SetParamFromImageTirageData();
            }
        }

        /// <summary>
        /// Kind of gesture in progress. StartOperation reads it to type the history entry, and
        /// UpdateImageCadrageTirageDataPosition treats any value other than NONE as an open entry
        /// whose final state must be filled in.
        /// </summary>
        public enum CurrentOperation
        {
            NONE,
            MOVE,
            SCALE,
            ROTATE
        };
        private CurrentOperation _currentOperation = CurrentOperation.NONE;

        // Les 2 pourcentages sont utilisées en cas de positionnement par défaut (ou écrasés lors du chargement de l'image depuis un fichier)
        public const double DefaultHorizontalMarginPercent = 10.0;
        public const double DefaultVerticalMarginPercent = 10.0;

        // Nombre de pas du zoom
        public const double ZoomStepCount = 70.0;

        /// <summary>
        /// Margin on each side of the frame, as a percent of the frame width.
        /// SetParamFromImageTirageData overwrites both margins on every call and never lets either
        /// go below the 10 percent defaults.
        /// </summary>
        private double _horizontalMarginPercent = DefaultHorizontalMarginPercent;
        /// <summary>
        /// Gets or sets the horizontal margin percent.
        /// </summary>
        /// <value>The horizontal margin percent.</value>
        public double HorizontalMarginPercent
        {
            get { return _horizontalMarginPercent; }
            set
            {
                _horizontalMarginPercent = value;
            }
        }
        private double _verticalMarginPercent = DefaultVerticalMarginPercent;
        /// <summary>
        /// Gets or sets the vertical margin percent.
        /// </summary>
        /// <value>The vertical margin percent.</value>
        public double VerticalMarginPercent
        {
            get { return _verticalMarginPercent; }
            set
            {
                _verticalMarginPercent = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the operation history is empty.
        /// </summary>
        /// <value><c>true</c> if the operation history is empty; otherwise, <c>false</c>.</value>
        public bool HistoriqueEstVide
        {
            get
            {
                // Null data and a null history list both count as an empty history.
                if (ImageCadrageTirageData == null)
                    return true;
                if (ImageCadrageTirageData.ImageTirageDataOperations == null ||
                    ImageCadrageTirageData.ImageTirageDataOperations.Count == 0)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// Compares the live transform with the centered fill InitCadreTirage would produce. Any
        /// multiple of 90 degrees, including 90 and 180, counts as an unchanged angle, and offsets
        /// and scale are compared exactly. Example: a 150 by 100 frame and a 3000 by 2000 image
        /// give scaleNoMove 0.05 and neutral offsets -1425 and -950, so any other offset reports a
        /// move. ImageTirage must be set before calling.
        /// </summary>
        public bool HasBeenMoved()
        {
            var scaleNoMove = Math.Max(LargeurCadreTirage / ImageTirage.Width, HauteurCadreTirage / ImageTirage.Height);
            var marginH = (LargeurCadreTirage - ImageTirage.Width) / 2;
            var marginV = (HauteurCadreTirage - ImageTirage.Height) / 2;

            var changedangle = ((AngleRotationImage % 90) != 0);
            var changedTx = TranslateXImage != marginH;
            var changedTy = TranslateYImage != marginV;
            var changedScale = ScaleImage != scaleNoMove;

            return changedangle || changedTx || changedTy || changedScale;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="UserControlImageCadrageTirage"/> class.
        /// </summary>
        public UserControlImageCadrageTirage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets the param from image tirage data.
        /// </summary>
        public void SetParamFromImageTirageData()
        {
            // Rebuilds frame geometry and the image transform from ImageCadrageTirageData. Stored
            // data reaches the live properties through this method, so RotateFrame, RotateImage
            // and AnnulerDerniereOperation change the data first and then call it. Returns without
            // changes when there is no data.
            if (ImageCadrageTirageData == null)
                return;

            // The binding ties ImageTirage to ImageTraitee of the data's image file, so a new
            // ImageTraitee value reaches this control and its OnImageTirageChanged callback.
            var bindingTemplate = new Binding("ImageTraitee");
            bindingTemplate.Source = ImageCadrageTirageData.ImageFile;
            SetBinding(UserControlImageCadrageTirage.ImageTirageProperty, bindingTemplate);         
   
            // Starting aspect ratio used to choose the orientation: width over height of the
            // processed image. When a stored angle exceeds 45 degrees either way, the ratio of the
            // rotated bounding box is used instead, so a 3000 by 2000 image stored at 90 degrees
            // counts as about 0.67 and becomes portrait.
            var ratioTirage = ImageCadrageTirageData.ImageFile.ImageTraitee.Width / ImageCadrageTirageData.ImageFile.ImageTraitee.Height;
            if (ImageCadrageTirageData.HasPositionData && Math.Abs(ImageCadrageTirageData.AngleRotationImage) > 45.0)
                ratioTirage = GetRatioImage(ImageCadrageTirageData.AngleRotationImage);

            // Récupération de l'orientation si mode auto
            bool isCadreModeVertical = false;
            // UNDEF picks portrait only when the ratio is below 1, so a square image gets a
            // landscape frame; VERTICAL and HORIZONTAL ignore the image.
            switch (ImageCadrageTirageData.OrientationCadreTirage )
            {
                case ImageTirageData.OrientationCadre.UNDEF:
                    isCadreModeVertical = (ratioTirage < 1);
                    break;
                case ImageTirageData.OrientationCadre.VERTICAL:
                    isCadreModeVertical = true;
                    break;
                case ImageTirageData.OrientationCadre.HORIZONTAL:
                    isCadreModeVertical = false;
                    break;
            }
            
            // The short side of the print becomes the frame width in portrait and its height in
            // landscape. Example: a 10 by 15 print gives a 10 by 15 frame when vertical and 15 by
            // 10 when horizontal, whichever order Largeur and Longueur are stored in.
            int sourceWidth = Math.Min(ImageCadrageTirageData.Tirage.Largeur, ImageCadrageTirageData.Tirage.Longueur);
            int sourceHeight = Math.Max(ImageCadrageTirageData.Tirage.Largeur, ImageCadrageTirageData.Tirage.Longueur);
            int cadreWidth = (isCadreModeVertical ? sourceWidth : sourceHeight);
            int cadreHeight = (isCadreModeVertical ? sourceHeight : sourceWidth);

            double ratioImage = ImageTirage.Width / ImageTirage.Height;
            double ratioCadreTirage = (double)cadreWidth / (double)cadreHeight;
            // Margins grow so that an image fitted to the frame's short direction still shows its
            // overflow inside the control. Example: a 4000 by 2000 image (ratio 2) on a 1.5 frame
            // fits at width 3000, overflowing by 33.3 percent, so each side gets 16.7 percent; a
            // 3000 by 2000 image on the same frame overflows by 0 and keeps the 10 percent
            // defaults.
            if (ratioImage > ratioCadreTirage)
            {
                double imageWidthCadre = ImageTirage.Height * ratioCadreTirage;
                double percentOutline = 100.0 * ((ImageTirage.Width - imageWidthCadre) /imageWidthCadre);
                HorizontalMarginPercent = Math.Max(percentOutline / 2.0,DefaultHorizontalMarginPercent);
                VerticalMarginPercent = DefaultVerticalMarginPercent;
            }
            else
            {
                double imageHeightCadre = ImageTirage.Width / ratioCadreTirage;
                double percentOutline = 100.0 * ( (ImageTirage.Height - imageHeightCadre) / imageHeightCadre);
                HorizontalMarginPercent = DefaultHorizontalMarginPercent;
                VerticalMarginPercent = Math.Max(percentOutline / 2.0,DefaultVerticalMarginPercent);
            }

            // Control size is the frame scaled by ten plus one margin on each side. For a 15 by 10
            // landscape frame with 10 percent margins: frame 150 by 100, control 180 by 120, frame
            // offset 15 and 10.
            LargeurControle = cadreWidth * 10.0 + 2 * (HorizontalMarginPercent / 100.0) * (cadreWidth * 10.0);
            HauteurControle = cadreHeight * 10.0 + 2 * (VerticalMarginPercent / 100.0) * (cadreHeight * 10.0);
            LargeurCadreTirage = cadreWidth * 10.0;
            HauteurCadreTirage = cadreHeight * 10.0;
            OrientationCadreTirage = (isCadreModeVertical ? ImageTirageData.OrientationCadre.VERTICAL: ImageTirageData.OrientationCadre.HORIZONTAL);
            PosXCadreTirage = (HorizontalMarginPercent / 100.0) * LargeurCadreTirage;
            PosYCadreTirage = (VerticalMarginPercent / 100.0) * HauteurCadreTirage;
            
            // With stored position data the saved transform is loaded; otherwise InitCadreTirage
            // computes a centered fill and stores it, which sets HasPositionData so later calls
            // take this branch.
            if (ImageCadrageTirageData.HasPositionData)
            {
                // The stored values were computed against an image of another size;
                // TransformUpdate is called with the current size before they are read below, and
                // ZoomStep follows the scale it returns.
                if (ImageCadrageTirageData.Scale_ImageUsedWidth != ImageTirage.Width ||
                    ImageCadrageTirageData.Scale_ImageUsedHeight != ImageTirage.Height)
                {
                    // Si image differente (qualité differente), on remet la cohérence dans les paramètres.
                    double scaleUsed = ImageCadrageTirageData.TransformUpdate(ImageTirage.Width, ImageTirage.Height).scale;
                    ZoomStep = scaleUsed / ZoomStepCount;
                }
                TranslateXImage = ImageCadrageTirageData.TranslateXImage;
                TranslateYImage = ImageCadrageTirageData.TranslateYImage;
                ScaleImage = ImageCadrageTirageData.ScaleImage;
                AngleRotationImage = ImageCadrageTirageData.AngleRotationImage;
            }
            else
            {
                InitCadreTirage();
            }

            // The frame overlays stay hidden only while the print asks for it and the picture
            // still sits in its default fill; any move, zoom or rotation off a right angle shows
            // them again on the next call.
            if (ImageCadrageTirageData.Tirage.MasquerCadreRedim && !HasBeenMoved())
            {
                HideCadres();
            }
            else
            {
                ShowCadres();
            }

            // When rectPage has no explicit Width yet, a layout pass runs before
            // InitCadreTransparent reads or sets its size.
            if (double.IsNaN(rectPage.Width))
                rectPage.UpdateLayout();
            InitCadreTransparent();

            // Opacity shows the validation state: full when the framing is validated, 0.4
            // otherwise. StartOperation dims it and Validate restores it.
            if (ImageCadrageTirageData.CadrageValide)
            {
                rectPage.Opacity = 1.0;
            }
            else
            {
                rectPage.Opacity = 0.4;
            }
        }

        /// <summary>
        /// Computes the page rectangle around the frame and the CadreGlobal and CadreTirage
        /// outputs. With a known container it delegates to UpdateCadreTransparentProperties;
        /// without one it builds a square page five times the larger control dimension, offset so
        /// that the control lies inside it.
        /// </summary>
        public void InitCadreTransparent()
        {
            if(LargeurConteneur > 0 && HauteurConteneur > 0)
            {            
                UpdateCadreTransparentProperties();
            }
            else
            {    
                if (rectPage.Width < 5 * LargeurControle || rectPage.Height < 5 * HauteurControle)
                {
                    // Example: a 180 by 120 control gives sz 900, placed at -360, -360;
                    // CadreGlobal becomes 900 by 900 and CadreTirage starts at 375, 370 with the
                    // 150 by 100 frame size.
                    var sz = Math.Max(LargeurControle, HauteurControle) * 5;
                    rectPage.Width = rectPage.Height = sz;
                    Canvas.SetLeft(rectPage, -0.4 * sz);
                    Canvas.SetTop(rectPage, -0.4 * sz);
                    rectPage.UpdateLayout();
                }

                var x = Canvas.GetLeft(rectPage);
                var y = Canvas.GetTop(rectPage);

                CadreGlobal =  new Rect(new Point(0, 0), 
                    new Size(rectPage.Width, rectPage.Height));
             
                // Subtracting the page's Canvas offset converts the frame position from control
                // space into page space.
                CadreTirage = new Rect(new Point( -x + PosXCadreTirage, -y + PosYCadreTirage), 
                    new Size(LargeurCadreTirage, HauteurCadreTirage));
            }
        }

        #region GESTION CADRE TIRAGE

        /// <summary>
        /// Puts the picture in its default state and stores that state in the data with
        /// HasPositionData set: scaled to cover the frame, centered and unrotated. UpdateLayout
        /// runs first so the layout is current. Example: a 150 by 100 frame and a 3000 by 2000
        /// image give scale 0.05, offsets -1425 and -950, and ZoomStep about 0.000714.
        /// </summary>
        public void InitCadreTirage()
        {
            this.UpdateLayout();

            if (ImageTirage == null)
                return;

            // Taking the larger ratio keeps the frame fully covered; the smaller one would leave
            // empty bands along one side.
            var newScale = Math.Max(LargeurCadreTirage / ImageTirage.Width, HauteurCadreTirage / ImageTirage.Height);

            // These offsets place the center of the unscaled image on the center of the frame.
            TranslateXImage = (LargeurCadreTirage - ImageTirage.Width) / 2;
            TranslateYImage = (HauteurCadreTirage - ImageTirage.Height) / 2;
            ScaleImage = newScale;
            ZoomStep = ScaleImage / ZoomStepCount;
            AngleRotationImage = 0;

            ImageCadrageTirageData.TranslateXImage = TranslateXImage;
            ImageCadrageTirageData.TranslateYImage = TranslateYImage;
            // These two values record the image size the transform was computed for;
            // SetParamFromImageTirageData compares them with the current image.
            ImageCadrageTirageData.Scale_ImageUsedWidth = ImageTirage.Width;
            ImageCadrageTirageData.Scale_ImageUsedHeight = ImageTirage.Height;
            ImageCadrageTirageData.ScaleImage = ScaleImage;
            ImageCadrageTirageData.AngleRotationImage = AngleRotationImage;
            ImageCadrageTirageData.HasPositionData = true;
        }

        /// <summary>
        /// Only forces a layout pass; called when RatioCadreTirage changes.
        /// </summary>
        public void RefreshCadreTirage()
        {
            this.UpdateLayout();
        }

        /// <summary>
        /// SetParamFromImageTirageData chooses between HideCadres and ShowCadres on each call, so
        /// hiding lasts only until the next reload.
        /// </summary>
        public void HideCadres()
        {
            rectPage.Visibility = System.Windows.Visibility.Hidden;
            rectCadrage.Visibility = System.Windows.Visibility.Hidden;
        }

        public void ShowCadres()
        {
            rectPage.Visibility = System.Windows.Visibility.Visible;
            rectCadrage.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Tests the point against the frame size.
        /// </summary>
        private bool CheckPoint(Point pt)
        {
            return CheckPoint(pt, LargeurCadreTirage, HauteurCadreTirage);
        }

        /// <summary>
        /// Bounds are inclusive: a point exactly on an edge counts as inside, so a frame flush with
        /// the image border passes.
        /// </summary>
        private bool CheckPoint(Point pt, double maxX, double maxY)
        {
            if (pt.X < 0 || pt.X > maxX || pt.Y < 0 || pt.Y > maxY)
                return false;

            return true;
        }

        private bool IsPointInContainer(Point pt, double largeur, double hauteur)
        {
            if (pt.X < 0 || pt.X > largeur || pt.Y < 0 || pt.Y > hauteur)
                return false;
            return true;
        }

        private Vector GetVectDepMax_(Point pt, Vector vDep)
        {
            Vector vMax = new Vector(vDep.X, vDep.Y);
            Point ptLimit = pt.Add(vDep.ToPoint());
            if (IsPointInContainer(pt, LargeurCadreTirage, HauteurCadreTirage))
            {
                if (ptLimit.X < 0 || ptLimit.X > LargeurCadreTirage || ptLimit.Y < 0 || ptLimit.Y > HauteurCadreTirage)
                {
                    if (ptLimit.X < 0) vMax.X = -pt.X;
                    if (ptLimit.X > LargeurCadreTirage) vMax.X = LargeurCadreTirage - pt.X;
                    if (ptLimit.Y < 0) vMax.Y = -pt.Y;
                    if (ptLimit.Y > HauteurCadreTirage) vMax.Y = HauteurCadreTirage - pt.Y;
                }
            }
            else
            {
                if ((pt.X < 0 && ptLimit.X < pt.X) || (pt.X > LargeurCadreTirage && ptLimit.X > pt.X))
                    vMax.X = 0;
                if ((pt.Y < 0 && ptLimit.Y < pt.Y) || (pt.Y > HauteurCadreTirage && ptLimit.Y > pt.Y))
                    vMax.Y = 0;
            }

            return vMax;
        }

        private Vector GetVectDepMax(Point pt, Vector vDep, double largeur, double hauteur)
        {
            Vector vMax = new Vector(vDep.X, vDep.Y);
            Point ptLimit = pt.Add(vDep.ToPoint());
            if (IsPointInContainer(pt, largeur, hauteur))
            {
                // Si le couple coordonnée / delta coord est hors container 
                if (ptLimit.X < 0 || ptLimit.X > largeur || ptLimit.Y < 0 || ptLimit.Y > hauteur)
                {
                    if (ptLimit.X < 0) vMax.X = -pt.X;
                    if (ptLimit.X > largeur) vMax.X = largeur - pt.X;
                    if (ptLimit.Y < 0) vMax.Y = -pt.Y;
                    if (ptLimit.Y > hauteur) vMax.Y = hauteur - pt.Y;
                }
            }
            else
            {
                if ((pt.X < 0 && ptLimit.X < pt.X) || (pt.X > largeur && ptLimit.X > pt.X))
                    vMax.X = 0;
                if ((pt.Y < 0 && ptLimit.Y < pt.Y) || (pt.Y > hauteur && ptLimit.Y > pt.Y))
                    vMax.Y = 0;
            }

            return vMax;
        }

        /// <summary>
        /// Per-axis overshoot of a frame corner given in img coordinates: the coordinate itself
        /// when negative, the excess when beyond the image's laid-out size, and 0 when inside.
        /// Example: on a 300 by 200 image, a corner at (-3.2, 50) gives (-3.2, 0) and one at (304,
        /// 210) gives (4, 10). Rounding to five decimals keeps float residue under the 0.00001
        /// thresholds the callers loop on.
        /// </summary>
        private Point GetCorrectionDeplacement(Point topLeft)
        {
            Point point = new Point();
            point.X = Math.Round(topLeft.X < 0 ? topLeft.X : topLeft.X > img.ActualWidth ? topLeft.X - img.ActualWidth : 0, 5);
            point.Y = Math.Round(topLeft.Y < 0 ? topLeft.Y : topLeft.Y > img.ActualHeight ? topLeft.Y - img.ActualHeight : 0, 5);

            return point;
        }

        private Point GetCorrectionDeplacement(Point topLeft, Point topRight, Point bottomRight, Point bottomLeft)
        {
            Point point = new Point();
            point.X = topLeft.X < 0 ? topLeft.X : topLeft.X > img.ActualWidth ? topLeft.X - img.ActualWidth : 0;
            point.Y = topLeft.Y < 0 ? topLeft.Y : topLeft.Y > img.ActualHeight ? topLeft.Y - img.ActualHeight : 0;
            point.X = topRight.X < 0 ? Math.Min(point.X, topRight.X) : topRight.X > img.ActualWidth ? Math.Max(topRight.X - img.ActualWidth, point.X) : point.X;
            point.Y = topRight.Y < 0 ? Math.Min(point.Y, topRight.Y) : topRight.Y > img.ActualHeight ? Math.Max(topRight.Y - img.ActualHeight, point.Y) : point.Y;
            point.X = bottomRight.X < 0 ? Math.Min(point.X, bottomRight.X) : bottomRight.X > img.ActualWidth ? Math.Max(bottomRight.X - img.ActualWidth, point.X) : point.X;
            point.Y = bottomRight.Y < 0 ? Math.Min(point.Y, bottomRight.Y) : bottomRight.Y > img.ActualHeight ? Math.Max(bottomRight.Y - img.ActualHeight, point.Y) : point.Y;
            point.X = bottomLeft.X < 0 ? Math.Min(point.X, bottomLeft.X) : bottomLeft.X > img.ActualWidth ? Math.Max(bottomLeft.X - img.ActualWidth, point.X) : point.X;
            point.Y = bottomLeft.Y < 0 ? Math.Min(point.Y, bottomLeft.Y) : bottomLeft.Y > img.ActualHeight ? Math.Max(bottomLeft.Y - img.ActualHeight, point.Y) : point.Y;

            return point;
        }

        /// <summary>
        /// Looks for a translation, starting from positionIni moved by deltaTranslation, that keeps
        /// the whole print frame inside the image. Each pass writes the trial offsets to the live
        /// properties, measures the frame corners in img coordinates and adds the largest overshoot
        /// to the move. It returns true when a pass finds no overshoot and false after five passes,
        /// with the corrected offsets in newPos.
        /// </summary>
        private bool GetCorrectionDeplacement(ImageTirageDataPosition positionIni, Vector deltaTranslation, out ImageTirageDataPosition newPos)
        {
            // The live offsets are saved so they can be put back once the search succeeds; the
            // caller receives the corrected offsets through newPos.
            var translateXSave = TranslateXImage;
            var translateYSave =TranslateYImage;
            
            newPos = new ImageTirageDataPosition();
            newPos.OrientationCadreTirage = positionIni.OrientationCadreTirage;
            newPos.AngleRotationImage = positionIni.AngleRotationImage;
            newPos.ScaleImage = positionIni.ScaleImage;
            newPos.TranslateXImage =  positionIni.TranslateXImage + deltaTranslation.X;
            newPos.TranslateYImage =  positionIni.TranslateYImage + deltaTranslation.Y;

            Point maxDeltaMove = new Point(0, 0);

            // on essaie 5 fois max en reévaluant les distances à chaque essai
            int ct = 0;
            do
            {
                TranslateXImage = positionIni.TranslateXImage + deltaTranslation.X;
                TranslateYImage = positionIni.TranslateYImage + deltaTranslation.Y;

                // TranslatePoint maps the frame's corners into img's own coordinate space, which
                // already includes the image's rotation and scale, so a plain 0 to ActualWidth and
                // 0 to ActualHeight test decides containment.
                Point topLeft = rectCadrage.TranslatePoint(new Point(0, 0), img);
                Point topRight = rectCadrage.TranslatePoint(new Point(rectCadrage.ActualWidth, 0), img);
                Point bottomRight = rectCadrage.TranslatePoint(new Point(rectCadrage.ActualWidth, rectCadrage.ActualHeight), img);
                Point bottomLeft = rectCadrage.TranslatePoint(new Point(0, rectCadrage.ActualHeight), img);

                Point mTL = GetCorrectionDeplacement(topLeft);
                Point mTR = GetCorrectionDeplacement(topRight);
                Point mBL = GetCorrectionDeplacement(bottomLeft);
                Point mBR = GetCorrectionDeplacement(bottomRight);
                maxDeltaMove = new Point(0, 0);
                // Only the corner with the longest overshoot vector is corrected per pass; the
                // others are measured again on the next pass after the move.
                if (mTL.ToVector().Length > maxDeltaMove.ToVector().Length)
                    maxDeltaMove = mTL;
                if (mTR.ToVector().Length > maxDeltaMove.ToVector().Length)
                    maxDeltaMove = mTR;
                if (mBL.ToVector().Length > maxDeltaMove.ToVector().Length)
                    maxDeltaMove = mBL;
                if (mBR.ToVector().Length > maxDeltaMove.ToVector().Length)
                    maxDeltaMove = mBR;

                if (Math.Abs(maxDeltaMove.X) > 0.00001 || Math.Abs(maxDeltaMove.Y) > 0.00001)
                {
                    // The overshoot is measured in the rotated, unscaled image space; rotating it
                    // by the image angle and multiplying by the start scale turns it into a
                    // translation in the parent's axes. Example: at angle 0 and scale 0.05, a
                    // corner 40 pixels left of the image adds -2 to the X move, shifting the image
                    // left until that corner lies on its edge.
                    RotateTransform rotate = new RotateTransform(AngleRotationImage);
                    maxDeltaMove = rotate.Transform(maxDeltaMove);

                    //Mis à jour du déplacement en appliquant la correction (AVEC UNE CORRECTION DE FACTEUR ECHELLE)
                    deltaTranslation = new Vector(deltaTranslation.X + (maxDeltaMove.X * positionIni.ScaleImage), deltaTranslation.Y + (maxDeltaMove.Y * positionIni.ScaleImage));
                    newPos.TranslateXImage = Math.Round(positionIni.TranslateXImage + deltaTranslation.X, 5);
                    newPos.TranslateYImage = Math.Round(positionIni.TranslateYImage + deltaTranslation.Y, 5);
                }

                ct++;

            } while ((ct < 5) && (Math.Abs(maxDeltaMove.X) > 0.00001 || Math.Abs(maxDeltaMove.Y) > 0.00001));

            if (ct >= 5)
            {
                App.LOGGER.Debug(" Correction via GetCorrection (NEW ) :  ERREUR : 5 essais ... ");
                return false;
            }
            TranslateXImage = translateXSave;
            TranslateYImage = translateYSave;
            return true;
        }

        private bool GetCorrectionZoom(double initialZoomLevel, double newZoomLevel, out Vector newTranslation, out double newZoom)
        {
            newTranslation = new Vector();
            newZoom = 0;

            return false;
        }

        /// <summary>
        /// Looks for a scale at which the frame fits inside the image rotated to newAngle, keeping
        /// positionIni's offsets. Each pass applies the trial scale to the live ScaleImage and
        /// tests the four frame corners; when one lies outside, the trial scale grows by 2 percent
        /// and is recorded in newPos. It returns true once some pass finds every corner inside and
        /// false otherwise, after at most 100 passes, and leaves the live ScaleImage at the last
        /// trial value.
        /// </summary>
        private bool GetCorrectionRotate(ImageTirageDataPosition positionIni, double initialAngle, double newAngle, out ImageTirageDataPosition newPos)
        {
            // On peut ajuster le zoom pendant qu'on applique la rotation

            newPos = new ImageTirageDataPosition();
            newPos.OrientationCadreTirage = positionIni.OrientationCadreTirage;
            newPos.AngleRotationImage = newAngle;
            newPos.TranslateXImage = positionIni.TranslateXImage;
            newPos.TranslateYImage = positionIni.TranslateYImage;
            newPos.ScaleImage = positionIni.ScaleImage;

            Point maxDeltaMove = new Point(0, 0);

            // on essaie 100 fois max en reévaluant les distances à chaque essai
            int ct = 0;
            bool corrigee = false;
            double scaleImageEssai = positionIni.ScaleImage;
            do
            {
                ScaleImage = scaleImageEssai;
                // Vérification si le cadre de coupe reste dans l'image
                if (true)
                {
                    Point topLeft = rectCadrage.TranslatePoint(new Point(0, 0), img);
                    Point topRight = rectCadrage.TranslatePoint(new Point(rectCadrage.ActualWidth, 0), img);
                    Point bottomRight = rectCadrage.TranslatePoint(new Point(rectCadrage.ActualWidth, rectCadrage.ActualHeight), img);
                    Point bottomLeft = rectCadrage.TranslatePoint(new Point(0, rectCadrage.ActualHeight), img);

                    if (!CheckPoint(topLeft, img.ActualWidth, img.ActualHeight) ||
                        !CheckPoint(topRight, img.ActualWidth, img.ActualHeight) ||
                        !CheckPoint(bottomRight, img.ActualWidth, img.ActualHeight) ||
                        !CheckPoint(bottomLeft, img.ActualWidth, img.ActualHeight))
                    {
                        Point mTL = GetCorrectionDeplacement(topLeft);
                        Point mTR = GetCorrectionDeplacement(topRight);
                        Point mBL = GetCorrectionDeplacement(bottomLeft);
                        Point mBR = GetCorrectionDeplacement(bottomRight);
                        maxDeltaMove = new Point(0, 0);
                        if (mTL.ToVector().Length > maxDeltaMove.ToVector().Length)
                            maxDeltaMove = mTL;
                        if (mTR.ToVector().Length > maxDeltaMove.ToVector().Length)
                            maxDeltaMove = mTR;
                        if (mBL.ToVector().Length > maxDeltaMove.ToVector().Length)
                            maxDeltaMove = mBL;
                        if (mBR.ToVector().Length > maxDeltaMove.ToVector().Length)
                            maxDeltaMove = mBR;

                        if (Math.Abs(maxDeltaMove.X) > 0.00001 || Math.Abs(maxDeltaMove.Y) > 0.00001)
                        {
                            RotateTransform rotate = new RotateTransform(AngleRotationImage);
                            maxDeltaMove = rotate.Transform(maxDeltaMove);

                            // Quelle taille a le cadre image pour différents angles ? (ici l'angle d'essai)
                            Rect rectInit = new Rect(new Point(0, 0), new Size(LargeurCadreTirage, HauteurCadreTirage));
                            RotateTransform rotateInit = new RotateTransform(newAngle, 0, 0);
                            Rect rectInitRot = rotateInit.TransformBounds(rectInit);
                            Size sizeRot = new Size(rectInitRot.Width, rectInitRot.Height);

                            // Si image toujours dans le cadre: modif scale à l'essai suivant
                            double deltaScale = 1.02;
                            // Each failed pass multiplies the trial scale by 1.02, so 0.05 becomes
                            // 0.051, then 0.05202.
                            scaleImageEssai = scaleImageEssai * deltaScale;
                            {
                                if (positionIni.ScaleImage > scaleImageEssai)
                                {
                                    ImageTirageDataPosition newPosFinal;
                                    if (GetCorrectionDeplacement(newPos, new Vector(0, 0), out newPosFinal))
                                    {
                                        newPos = newPosFinal;
                                        return true;
                                    }
                                    else
                                    {
                                        newPos.ScaleImage = scaleImageEssai;
                                    }
                                }
                                else
                                {
                                    newPos.ScaleImage = scaleImageEssai;
                                }
                            }
                        }
                    }
                    else
                    {
                        corrigee = true;
                    }
                }
                ct++;

            } while ((ct < 100) && (Math.Abs(maxDeltaMove.X) > 0.00001 || Math.Abs(maxDeltaMove.Y) > 0.00001));

            if(corrigee)
              return true;

            return false;
        }

        public double GetRatioImage()
        {
            return GetRatioImage(AngleRotationImage);
        }

        /// <summary>
        /// Width over height of the axis-aligned bounds of img's laid-out rectangle after rotating
        /// it about its own center, so the translation has no effect on the result. Example: a 300
        /// by 200 image gives 1.5 at 0 degrees, about 0.67 at 90, and 1 at 45, where both extents
        /// are about 353.6.
        /// </summary>
        public double GetRatioImage(double angleRotation)
        {
            Rect imgCadre = new Rect(new Point(TranslateXImage, TranslateYImage),
                new Size(img.ActualWidth, img.ActualHeight));
            RotateTransform rotateTr = new RotateTransform(angleRotation, imgCadre.Center().X, imgCadre.Center().Y);
            Point ptTL = rotateTr.Transform(imgCadre.TopLeft);
            Point ptTR = rotateTr.Transform(imgCadre.TopRight);
            Point ptBR = rotateTr.Transform(imgCadre.BottomRight);
            Point ptBL = rotateTr.Transform(imgCadre.BottomLeft);

            double maxX = Math.Max(Math.Max(ptTL.X, ptTR.X), Math.Max(ptBR.X, ptBL.X));
            double minX = Math.Min(Math.Min(ptTL.X, ptTR.X), Math.Min(ptBR.X, ptBL.X));
            double maxY = Math.Max(Math.Max(ptTL.Y, ptTR.Y), Math.Max(ptBR.Y, ptBL.Y));
            double minY = Math.Min(Math.Min(ptTL.Y, ptTR.Y), Math.Min(ptBR.Y, ptBL.Y));

            double distX = maxX - minX;
            double distY = maxY - minY;

            return distX / distY;
        }

        public Size GetSizeImage()
        {
            return GetSizeImage(AngleRotationImage);
        }

        /// <summary>
        /// Same bounds as GetRatioImage, returned as a size: a 300 by 200 image at 90 degrees gives
        /// 200 by 300.
        /// </summary>
        public Size GetSizeImage(double angleRotation)
        {
            Rect imgCadre = new Rect(new Point(TranslateXImage, TranslateYImage),
                new Size(img.ActualWidth, img.ActualHeight));
            RotateTransform rotateTr = new RotateTransform(angleRotation, imgCadre.Center().X, imgCadre.Center().Y);
            Point ptTL = rotateTr.Transform(imgCadre.TopLeft);
            Point ptTR = rotateTr.Transform(imgCadre.TopRight);
            Point ptBR = rotateTr.Transform(imgCadre.BottomRight);
            Point ptBL = rotateTr.Transform(imgCadre.BottomLeft);

            double maxX = Math.Max(Math.Max(ptTL.X, ptTR.X), Math.Max(ptBR.X, ptBL.X));
            double minX = Math.Min(Math.Min(ptTL.X, ptTR.X), Math.Min(ptBR.X, ptBL.X));
            double maxY = Math.Max(Math.Max(ptTL.Y, ptTR.Y), Math.Max(ptBR.Y, ptBL.Y));
            double minY = Math.Min(Math.Min(ptTL.Y, ptTR.Y), Math.Min(ptBR.Y, ptBL.Y));

            double distX = maxX - minX;
            double distY = maxY - minY;

            return new Size(distX,distY);
        }

        /// <summary>
        /// Transform at the start of the current gesture, written by StartOperation. Move adds the
        /// pointer displacement to it, RotateImage corrects from it, and EndMove compares with it
        /// to decide whether PictureMoved is raised.
        /// </summary>
        private ImageTirageDataPosition _positionIni = new ImageTirageDataPosition();

        /// <summary>
        /// Opens a gesture: snapshots the live transform and appends a history entry typed from
        /// _currentOperation, so callers set _currentOperation first, as StartRotateImage,
        /// StartMove and StartZoom do. The entry starts with identical start and final states until
        /// UpdateImageCadrageTirageDataPosition fills in the final state. Any start also marks the
        /// framing as not validated and dims the page.
        /// </summary>
        public void StartOperation()
        {
            _positionIni = new ImageTirageDataPosition();
            _positionIni.OrientationCadreTirage = OrientationCadreTirage;
            _positionIni.ScaleImage = ScaleImage;
            _positionIni.AngleRotationImage = AngleRotationImage;
            _positionIni.TranslateXImage = TranslateXImage;
            _positionIni.TranslateYImage = TranslateYImage;

            if (ImageCadrageTirageData != null && ImageCadrageTirageData.ImageTirageDataOperations != null)
            {
                bool insertOperation = true;

                // No entry is added when the last one already starts from exactly this transform
                // and carries no image effect, so a gesture that follows one which changed nothing
                // reuses that entry, and the next end overwrites its final state.
                if (ImageCadrageTirageData.ImageTirageDataOperations.Count > 0)
                {
                    var lastOperation =  ImageCadrageTirageData.ImageTirageDataOperations[ImageCadrageTirageData.ImageTirageDataOperations.Count - 1];
                    // Check si on a déjà inséré une opération identique
                    if (lastOperation.AngleDepart == _positionIni.AngleRotationImage &&
                        lastOperation.OrientationCadreDepart == _positionIni.OrientationCadreTirage &&
                        lastOperation.ScaleDepart == _positionIni.ScaleImage &&
                        lastOperation.TranslationDepart.X == _positionIni.TranslateXImage &&
                        lastOperation.TranslationDepart.Y == _positionIni.TranslateYImage &&
                        (lastOperation.ImageEffect == null || lastOperation.ImageEffect == ""))
                    {
                        insertOperation = false;
                    }
                }

                if (insertOperation)
                {
                    var type = ImageTirageDataOperation.OperationType.NONE;                    
                    // Any other kind, including NONE, is stored as OperationType.NONE.
                    switch (_currentOperation)
                    {
                        case CurrentOperation.MOVE: type = ImageTirageDataOperation.OperationType.MOVE_IMAGE;
                            break;
                        case CurrentOperation.ROTATE: type = ImageTirageDataOperation.OperationType.ROTATE_IMAGE;
                            break;
                        case CurrentOperation.SCALE: type = ImageTirageDataOperation.OperationType.SCALE_IMAGE;
                            break;
                    }
                    ImageCadrageTirageData.ImageTirageDataOperations.Add(ImageTirageDataOperation.InitImageEffect(type, _positionIni, GetCurrentPosition()));
                }
            }
            ImageCadrageTirageData.CadrageValide = false;
            rectPage.Opacity = 0.4;
        }

        /// <summary>
        /// Sets the kind before StartOperation so the entry is typed ROTATE_IMAGE.
        /// </summary>
        public void StartRotateImage()
        {
            _currentOperation = CurrentOperation.ROTATE;
            StartOperation();
        }

        /// <summary>
        /// Swaps the frame between portrait and landscape, then re-centers the picture, snaps its
        /// angle to the nearest right angle and recomputes the cover scale.
        /// SetParamFromImageTirageData runs first so the frame sizes used below belong to the new
        /// orientation, and again at the end to load the values just written to the data.
        /// </summary>
        public void RotateFrame()
        {
            if (ImageTirage == null)
                return;

            ImageCadrageTirageData.OrientationCadreTirage = (_orientationCadreTirage == ImageTirageData.OrientationCadre.VERTICAL ? ImageTirageData.OrientationCadre.HORIZONTAL : ImageTirageData.OrientationCadre.VERTICAL);
            SetParamFromImageTirageData();

            // Centrage : maj après le setParam : Plus fiable.
            double newScale = Math.Max(LargeurCadreTirage / ImageTirage.Width, HauteurCadreTirage / ImageTirage.Height);
            TranslateXImage = (LargeurCadreTirage - ImageTirage.Width) / 2;
            TranslateYImage = (HauteurCadreTirage - ImageTirage.Height) / 2;

            // The C# remainder keeps the sign, so angles stay between -360 and 360 and the two
            // branches mirror each other. Examples: 100 becomes 90, 200 becomes 180, 300 becomes
            // -90, -200 becomes -180, -300 becomes 90, and exactly 45 or -45 becomes 0.
            double newAngle = AngleRotationImage % 360;
            if (newAngle >= 0)
            {
                if (newAngle <= 45.0)
                {
                    AngleRotationImage = 0;
                }
                else if (newAngle > 45.0 && newAngle <= 135)
                {
                    AngleRotationImage = 90;
                    // At a quarter turn the image's width and height trade places on screen, so
                    // the cover scale divides the frame sides by the swapped image sides. Example:
                    // a 100 by 150 frame and a 3000 by 2000 image give max(100/2000, 150/3000) =
                    // 0.05.
                    newScale = Math.Max(LargeurCadreTirage / ImageTirage.Height, HauteurCadreTirage / ImageTirage.Width);
                }
                else if (newAngle > 135 && newAngle <= 225)
                {
                    AngleRotationImage = 180;
                }
                else if (newAngle > 225 && newAngle <= 315)
                {
                    AngleRotationImage = -90;
                    newScale = Math.Max(LargeurCadreTirage / ImageTirage.Height, HauteurCadreTirage / ImageTirage.Width);
                }
                else
                {
                    AngleRotationImage = 0;
                }
            }
            else
            {
                if (newAngle >= -45.0)
                {
                    AngleRotationImage = 0;
                }
                else if (newAngle < -45.0 && newAngle >= -135.0)
                {
                    AngleRotationImage = -90;
                    newScale = Math.Max(LargeurCadreTirage / ImageTirage.Height, HauteurCadreTirage / ImageTirage.Width);
                }
                else if (newAngle < -135.0 && newAngle >= -225.0)
                {
                    AngleRotationImage = -180;
                }
                else if (newAngle < -225.0 && newAngle >= -315.0)
                {
                    AngleRotationImage = 90;
                    newScale = Math.Max(LargeurCadreTirage / ImageTirage.Height, HauteurCadreTirage / ImageTirage.Width);
                }
                else
                {
                    AngleRotationImage = 0;
                }
            }

            ScaleImage = newScale;
            
            ImageCadrageTirageData.TranslateXImage = TranslateXImage;
            ImageCadrageTirageData.TranslateYImage = TranslateYImage;
            // Recording the current image size stops the final SetParamFromImageTirageData from
            // calling TransformUpdate on these new values.
            ImageCadrageTirageData.Scale_ImageUsedWidth = ImageTirage.Width;
            ImageCadrageTirageData.Scale_ImageUsedHeight = ImageTirage.Height;
            ImageCadrageTirageData.ScaleImage = ScaleImage;
            ImageCadrageTirageData.AngleRotationImage = AngleRotationImage;
            SetParamFromImageTirageData();
        }   

        public void RotateImage(double angleRotation)
        {
            RotateImage(angleRotation, false);
        }

        /// <summary>
        /// Applies an absolute angle, normalized with % 360 so its sign is kept. With
        /// rotationCadreTirage the frame turns with the image: the orientation is toggled and the
        /// image's offset is carried over. Otherwise the new angle is kept only if the frame still
        /// fits inside the rotated image, possibly after GetCorrectionRotate enlarges the scale,
        /// and is reverted if not. StartRotateImage must run first so _positionIni holds the
        /// gesture's starting transform.
        /// </summary>
        public void RotateImage(double angleRotation, bool rotationCadreTirage)
        {
            if (ImageTirage == null)
                return;

            double initialAngle = AngleRotationImage;
            AngleRotationImage = angleRotation % 360;

            if (rotationCadreTirage)
            {
                ImageCadrageTirageData.AngleRotationImage = AngleRotationImage;
                ImageCadrageTirageData.TranslateXImage = TranslateYImage;
                ImageCadrageTirageData.TranslateYImage = TranslateXImage;

                // The image's displacement from its centered position is rotated by the angle
                // change and then re-based on the centered position of the swapped frame, which
                // uses HauteurCadreTirage as its width. Example: frame 150 by 100, image 3000 by
                // 2000, displacement (10, 0) and a turn from 0 to 90 degrees: the displacement
                // becomes (0, 10) and the offsets become (-1450, -915).
                double delX = (TranslateXImage - (LargeurCadreTirage - ImageTirage.Width) / 2);
                double delY = (TranslateYImage - (HauteurCadreTirage - ImageTirage.Height) / 2);
                Point px = new Point(delX,delY);

                RotateTransform rt = new RotateTransform(-(initialAngle - AngleRotationImage) % 360);
                Point ptRot = rt.Transform(px);

                double newTransX = (HauteurCadreTirage - ImageTirage.Width) / 2 + ptRot.X;
                double newTransY = (LargeurCadreTirage - ImageTirage.Height) / 2 + ptRot.Y;

                ImageCadrageTirageData.TranslateXImage = newTransX;
                ImageCadrageTirageData.TranslateYImage = newTransY;
                ImageCadrageTirageData.OrientationCadreTirage = (_orientationCadreTirage == ImageTirageData.OrientationCadre.VERTICAL ? ImageTirageData.OrientationCadre.HORIZONTAL : ImageTirageData.OrientationCadre.VERTICAL);
                SetParamFromImageTirageData();
                return;
            }

            // Frame corners in img coordinates, measured after the new angle was set on the live
            // property.
            Point ptTopLeft = rectCadrage.TranslatePoint(new Point(0, 0), img);
            Point ptTopRight = rectCadrage.TranslatePoint(new Point(rectCadrage.ActualWidth, 0), img);
            Point ptBottomRight = rectCadrage.TranslatePoint(new Point(rectCadrage.ActualWidth, rectCadrage.ActualHeight), img);
            Point ptBottomLeft = rectCadrage.TranslatePoint(new Point(0, rectCadrage.ActualHeight), img);


            AddLogInfo(ptTopLeft, ptTopRight, ptBottomRight, ptBottomLeft);
            ImageCadrageTirageData.OrientationCadreTirage = _orientationCadreTirage;

            if (!CheckPoint(ptTopLeft, img.ActualWidth, img.ActualHeight) ||
                !CheckPoint(ptTopRight, img.ActualWidth, img.ActualHeight) ||
                !CheckPoint(ptBottomRight, img.ActualWidth, img.ActualHeight) ||
                !CheckPoint(ptBottomLeft, img.ActualWidth, img.ActualHeight))
            {
                ImageTirageDataPosition newPos;
                // Correction starts from the gesture's starting transform, not the current one; on
                // success its result goes to the data and is reloaded, on failure the angle is set
                // back.
                if (GetCorrectionRotate(_positionIni, _positionIni.AngleRotationImage, AngleRotationImage, out newPos))
                {
                    ImageCadrageTirageData.ScaleImage = newPos.ScaleImage;
                    ImageCadrageTirageData.AngleRotationImage = newPos.AngleRotationImage;
                    ImageCadrageTirageData.TranslateXImage = newPos.TranslateXImage;
                    ImageCadrageTirageData.TranslateYImage = newPos.TranslateYImage;
                    SetParamFromImageTirageData();
                }
                else
                {
                    AngleRotationImage = initialAngle;
                }
            }
            else
            {
                ImageCadrageTirageData.AngleRotationImage = AngleRotationImage;
                SetParamFromImageTirageData();
            }
        }

        /// <summary>
        /// Snapshot of the live transform and orientation; StartOperation stores it as the new
        /// entry's final state until the gesture ends.
        /// </summary>
        public ImageTirageDataPosition GetCurrentPosition()
        {
            ImageTirageDataPosition pos = new ImageTirageDataPosition(OrientationCadreTirage, AngleRotationImage, TranslateXImage, TranslateYImage, ScaleImage);

            return pos;
        }

        /// <summary>
        /// Ends a rotation by committing the live transform to the data and to the open history
        /// entry.
        /// </summary>
        public void EndRotateImage()
        {
            UpdateImageCadrageTirageDataPosition();
        }

        /// <summary>
        /// Pointer position at the start of a move, in canvasCadrage coordinates as the mouse
        /// handlers pass it.
        /// </summary>
        private Point _ptIniMove = new Point();
        /// <summary>
        /// Sets the kind before StartOperation so the entry is typed MOVE_IMAGE.
        /// </summary>
        public void StartMove(double posX, double posY)
        {
            _currentOperation = CurrentOperation.MOVE;
            _ptIniMove = new Point(posX, posY);
            
            StartOperation();

            _currentOperation = CurrentOperation.MOVE;
            _currentOperation = CurrentOperation.MOVE;
        }

        /// <summary>
        /// Offsets come from the gesture's start plus the total pointer displacement rather than
        /// from adding each event's delta, so successive events do not accumulate error. Example: a
        /// start offset of -1425 and a pointer going from x 200 to 230 give -1395.
        /// </summary>
        public void Move(double posX, double posY)
        {
            if (ImageTirage == null)
                return;

            Point ptPos = new Point(posX, posY);
            Vector vDep = Point.Subtract(ptPos, _ptIniMove);
            
            
            TranslateXImage = _positionIni.TranslateXImage + vDep.X;
            TranslateYImage = _positionIni.TranslateYImage + vDep.Y;
        }

        private void AddLogInfo(Point ptTopLeft, Point ptTopRight, Point ptBottomRight, Point ptBottomLeft)
        {
        }

        /// <summary>
        /// Closes an open gesture by resetting _currentOperation and copying the live transform
        /// into the last history entry's final state, then copies it into the data in every case.
        /// With an open gesture the history list must hold an entry, as Last throws on an empty
        /// sequence; StartOperation is expected to have added it.
        /// </summary>
        public void UpdateImageCadrageTirageDataPosition()
        {
            if (_currentOperation != CurrentOperation.NONE)
            {
                _currentOperation = CurrentOperation.NONE;

                ImageTirageDataPosition pos = ImageCadrageTirageData.ImageTirageDataOperations.Last().FinalState;
                pos.TranslateXImage = TranslateXImage;
                pos.TranslateYImage = TranslateYImage;
                pos.ScaleImage = ScaleImage;
                pos.AngleRotationImage = AngleRotationImage;
            }

            ImageCadrageTirageData.TranslateXImage = TranslateXImage;
            ImageCadrageTirageData.TranslateYImage = TranslateYImage;
            ImageCadrageTirageData.ScaleImage = ScaleImage;
            ImageCadrageTirageData.AngleRotationImage = AngleRotationImage;
        }

        /// <summary>
        /// Commits the move first, then raises PictureMoved only when the offsets differ from the
        /// gesture start, so a click without dragging raises nothing.
        /// </summary>
        public void EndMove()
        {
            UpdateImageCadrageTirageDataPosition();
            bool estDejaDeplace = _positionIni.TranslateXImage != TranslateXImage || _positionIni.TranslateYImage != TranslateYImage;
            if (estDejaDeplace)
            {
                RoutedEventArgs eventargs = new RoutedEventArgs(UserControlImageCadrageTirage.PictureMovedEvent);                
                RaiseEvent(eventargs);
            }
        }

        private double GetMinScale()
        {
            return 0;
        }

        /// <summary>
        /// Sets the kind before StartOperation so the entry is typed SCALE_IMAGE.
        /// </summary>
        public void StartZoom()
        {
            _currentOperation = CurrentOperation.SCALE;
            StartOperation();
        }

        /// <summary>
        /// Width and height of the axis-aligned bounds of the image's four pixel corners mapped
        /// into rectCadrage coordinates, so the current scale and rotation are included. ZoomFitIn
        /// and ZoomFillIn call it at scale 1, which makes the result the rotated image's size in
        /// rectCadrage units.
        /// </summary>
        public void calcImageTirageSize(out double imageWidth, out double imageHeight)
        {
            Point img_topLeft      = img.TranslatePoint(new Point(0, 0),                 rectCadrage); 
            Point img_topRight     = img.TranslatePoint(new Point(ImageTirage.Width, 0), rectCadrage); 
            Point img_bottomRight  = img.TranslatePoint(new Point(ImageTirage.Width, ImageTirage.Height), rectCadrage); 
            Point img_bottomLeft   = img.TranslatePoint(new Point(0, ImageTirage.Height), rectCadrage); 

            double minX = Math.Min(Math.Min(img_topLeft.X, img_topRight.X), Math.Min(img_bottomRight.X, img_bottomLeft.X));
            double maxX = Math.Max(Math.Max(img_topLeft.X, img_topRight.X), Math.Max(img_bottomRight.X, img_bottomLeft.X));
            double minY = Math.Min(Math.Min(img_topLeft.Y, img_topRight.Y), Math.Min(img_bottomRight.Y, img_bottomLeft.Y));
            double maxY = Math.Max(Math.Max(img_topLeft.Y, img_topRight.Y), Math.Max(img_bottomRight.Y, img_bottomLeft.Y));

            imageWidth = maxX - minX;
            imageHeight = maxY - minY;
        }

        /// <summary>
        /// Scales so the whole rotated image fits inside the frame: scale reset to 1, image
        /// centered, bounds measured, then the smaller frame-to-bounds ratio applied. Example: a
        /// 150 by 100 frame and 3000 by 2000 bounds give 0.05; at 90 degrees the bounds are 2000 by
        /// 3000 and the scale is min(0.075, 0.033), about 0.033.
        /// </summary>
        public void ZoomFitIn()
        {

            double newZoomLevel = 1;
            Zoom(newZoomLevel);

            TranslateXImage = (LargeurCadreTirage - ImageTirage.Width) / 2;
            TranslateYImage = (HauteurCadreTirage - ImageTirage.Height) / 2;

            double imageWidth, imageHeight;
            calcImageTirageSize(out imageWidth, out imageHeight);

            newZoomLevel = Math.Min(LargeurCadreTirage / imageWidth, HauteurCadreTirage / imageHeight);
            Zoom(newZoomLevel);
        }

        /// <summary>
        /// Same start as ZoomFitIn with the larger ratio, so the image's bounds cover the frame.
        /// For a tilted image, covering the bounds does not ensure the image covers the frame, so
        /// the scale then grows by ZoomStep, up to 100 times, until all four frame corners lie
        /// inside the image.
        /// </summary>
        public void ZoomFillIn()
        {

            double newZoomLevel = 1;
            Zoom(newZoomLevel);

            TranslateXImage = (LargeurCadreTirage - ImageTirage.Width) / 2;
            TranslateYImage = (HauteurCadreTirage - ImageTirage.Height) / 2;

            double imageWidth, imageHeight;
            calcImageTirageSize(out imageWidth, out imageHeight);

            newZoomLevel = Math.Max(LargeurCadreTirage / imageWidth, HauteurCadreTirage / imageHeight);
            Zoom(newZoomLevel);

            int ct = 0;
            do
            {
                Point topLeft = rectCadrage.TranslatePoint(new Point(0, 0), img);
                Point topRight = rectCadrage.TranslatePoint(new Point(rectCadrage.ActualWidth, 0), img);
                Point bottomRight = rectCadrage.TranslatePoint(new Point(rectCadrage.ActualWidth, rectCadrage.ActualHeight), img);
                Point bottomLeft = rectCadrage.TranslatePoint(new Point(0, rectCadrage.ActualHeight), img);

                if (CheckPoint(topLeft, img.ActualWidth, img.ActualHeight) &&
                    CheckPoint(topRight, img.ActualWidth, img.ActualHeight) &&
                    CheckPoint(bottomRight, img.ActualWidth, img.ActualHeight) &&
                    CheckPoint(bottomLeft, img.ActualWidth, img.ActualHeight))
                {
                    return;
                }
                newZoomLevel = newZoomLevel + this.ZoomStep;
                Zoom(newZoomLevel);
                ct++;
            } while ((ct < 100));

        }

        /// <summary>
        /// Only the scale changes; offsets and angle stay as they are, and the new scale is written
        /// to the data immediately rather than at EndZoom.
        /// </summary>
        public void Zoom(double newZoomLevel)
        {
            double initialZoomLevel = ScaleImage;
            ScaleImage = newZoomLevel;

            Point ptTopLeft = rectCadrage.TranslatePoint(new Point(0, 0), img);
            Point ptTopRight = rectCadrage.TranslatePoint(new Point(rectCadrage.ActualWidth, 0), img);
            Point ptBottomRight = rectCadrage.TranslatePoint(new Point(rectCadrage.ActualWidth, rectCadrage.ActualHeight), img);
            Point ptBottomLeft = rectCadrage.TranslatePoint(new Point(0, rectCadrage.ActualHeight), img);
            AddLogInfo(ptTopLeft, ptTopRight, ptBottomRight, ptBottomLeft);
            ImageCadrageTirageData.ScaleImage = newZoomLevel;
        }

        /// <summary>
        /// Commits the zoom to the data and closes its history entry.
        /// </summary>
        public void EndZoom()
        {
            UpdateImageCadrageTirageDataPosition();
        }

        #endregion

        #region Effets image

        /// <summary>
        /// Applies the effect to the data image's ImageMorphee and logs an effect entry so
        /// AnnulerDerniereOperation can undo it; nothing happens without an image.
        /// </summary>
        public void AppliquerNoirEtBlanc()
        {
            if (ImageTirage != null)
            {
                ImageCadrageTirageData.ImageFile.ImageMorphee.AppliquerNoirEtBlanc();
                ImageCadrageTirageData.ImageTirageDataOperations.Add(ImageTirageDataOperation.InitImageEffect("AppliquerNoirEtBlanc"));
            }
        }

        public void AppliquerSepia()
        {
            if (ImageTirage != null)
            {
                ImageCadrageTirageData.ImageFile.ImageMorphee.AppliquerSepia();
                ImageCadrageTirageData.ImageTirageDataOperations.Add(ImageTirageDataOperation.InitImageEffect("AppliquerSepia"));
            }
        }

        /// <summary>
        /// Default brightness step of 4 either way.
        /// </summary>
        public void IncBrightness()
        {
            IncBrightness(4);
        }

        public void DecBrightness()
        {
            IncBrightness(-4);
        }

        /// <summary>
        /// ImageMorphee reports whether this step starts a new effect; if not, the last history
        /// entry's effect text is replaced, so consecutive steps merge into one undoable entry.
        /// That branch needs a last entry to exist.
        /// </summary>
        public void IncBrightness(int step)
        {
            if (ImageTirage == null)
                return;

            bool newInfo;
            string effect;
            ImageCadrageTirageData.ImageFile.ImageMorphee.IncBrightness(step, out effect, out newInfo);
            if (newInfo)
            {
                ImageCadrageTirageData.ImageTirageDataOperations.Add(ImageTirageDataOperation.InitImageEffect(effect));
            }
            else    // Mise à jour opération image courante
            {
                ImageCadrageTirageData.ImageTirageDataOperations[ImageCadrageTirageData.ImageTirageDataOperations.Count - 1].ImageEffect = effect;
            }
        }

        #endregion

        /// <summary>
        /// Undoes the last history entry. An effect entry undoes the last effect on ImageMorphee;
        /// any other entry puts its starting transform into the data, marks the framing as not
        /// validated and reloads the control. The entry is removed in both cases, and an UNDEF
        /// starting orientation leaves the current orientation in place.
        /// </summary>
        public void AnnulerDerniereOperation()
        {
            if (ImageTirage != null && ImageCadrageTirageData != null && ImageCadrageTirageData.ImageTirageDataOperations.Count > 0)
            {
                var currentOperation = ImageCadrageTirageData.ImageTirageDataOperations[ImageCadrageTirageData.ImageTirageDataOperations.Count - 1];

                if (currentOperation.Type == ImageTirageDataOperation.OperationType.IMAGE_EFFECT)
                {
                    ImageCadrageTirageData.ImageFile.ImageMorphee.AnnulerDernierEffet();
                }
                // Actions sur le positionnement image : modifier les bindings
                else
                {
                    if (currentOperation.OrientationCadreDepart != ImageTirageData.OrientationCadre.UNDEF)
                    {
                        ImageCadrageTirageData.OrientationCadreTirage = currentOperation.OrientationCadreDepart;
                    }

                    ImageCadrageTirageData.AngleRotationImage = currentOperation.AngleDepart;
                    ImageCadrageTirageData.ScaleImage = currentOperation.ScaleDepart;
                    ImageCadrageTirageData.TranslateXImage = currentOperation.TranslationDepart.X;
                    ImageCadrageTirageData.TranslateYImage = currentOperation.TranslationDepart.Y;
                    ImageCadrageTirageData.HasPositionData = true;
                    ImageCadrageTirageData.CadrageValide = false;
                    SetParamFromImageTirageData();
                }
                ImageCadrageTirageData.ImageTirageDataOperations.Remove(currentOperation);
            }
        }

        /// <summary>
        /// Marks the framing as validated and shows the page at full opacity, the reverse of what
        /// StartOperation does.
        /// </summary>
        public void Validate()
        {
            ImageCadrageTirageData.CadrageValide = true;
            rectPage.Opacity = 1.0;
        }

        /// <summary>
        /// Stores the image's center in its own pixel units, for example 1500 and 1000 for a 3000
        /// by 2000 image.
        /// </summary>
        public void SetImageTirageProperties()
        {
            if (ImageTirage == null)
                return;
            CentreXImage = ImageTirage.Width / 2;
            CentreYImage = ImageTirage.Height / 2;
        }
                
        #region EVT dependencies
        /// <summary>
        /// Widens either the control width or its height so the page rectangle takes the
        /// container's aspect ratio, centers it on the control, recomputes CadreGlobal and
        /// CadreTirage, and sizes the background brush's viewport tile.
        /// </summary>
        public void UpdateCadreTransparentProperties()
        {
            // Property callbacks can run while the control is still initializing, so the method
            // does nothing until IsInitialized is true.
            if (!this.IsInitialized)
                return;

            double largeurControle = LargeurControle;
            double hauteurControle = HauteurControle;
            double ratioControle = LargeurControle / HauteurControle;
            double ratioConteneur = LargeurConteneur / HauteurConteneur;

            //Determiner ratio controle
            if (ratioControle < ratioConteneur)
            {
                // Example: a 180 by 120 control (ratio 1.5) in an 800 by 400 container (ratio 2)
                // becomes 240 by 120, placed at -30, 0, with CadreTirage at 45, 10; a relatively
                // taller container raises the height instead.
                largeurControle = ratioConteneur * HauteurControle;
            }
            else
            {
                hauteurControle = LargeurControle / ratioConteneur;
            }

            // A zero container or control height makes a ratio infinite or undefined; the page is
            // then left as it was.
            if (double.IsInfinity(largeurControle) || double.IsInfinity(hauteurControle) || double.IsNaN(largeurControle) || double.IsNaN(hauteurControle))
                return;

            // Scale from control height to container height, 400 / 120, about 3.33 in the example,
            // so the tile side 8 / 3.33 = 2.4 shrinks as the display grows.
            double redimensionnement = HauteurConteneur / hauteurControle;
            rectPage.Width = largeurControle;
            rectPage.Height = hauteurControle;
            Canvas.SetLeft(rectPage, (LargeurControle - largeurControle) / 2);
            Canvas.SetTop(rectPage, (HauteurControle - hauteurControle) / 2);
            rectPage.UpdateLayout();

            var x = Canvas.GetLeft(rectPage);
            var y = Canvas.GetTop(rectPage);

            CadreGlobal = new Rect(new Point(0, 0),
                new Size(rectPage.Width, rectPage.Height));

            CadreTirage = new Rect(new Point(-x + PosXCadreTirage, -y + PosYCadreTirage),
                new Size(LargeurCadreTirage, HauteurCadreTirage));

            // Ajout de la création de l'image pour l'affichage dynamique de l'image de fond dans le cadre
            double ratioMmVersPixel = 8 / redimensionnement;
            double viewportWidth = ratioMmVersPixel;
            double viewportHeight = ratioMmVersPixel;
            drawingBrushRectPage.Viewport = new Rect(new Point(0, 0), new Size(viewportWidth, viewportHeight));

        }

        /// <summary>
        /// Container size changes re-run the page layout.
        /// </summary>
        private static void OnLargeurConteneurChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            UserControlImageCadrageTirage ucImageCadrageTirage = obj as UserControlImageCadrageTirage;
            ucImageCadrageTirage.UpdateCadreTransparentProperties();
        }

        private static void OnHauteurConteneurChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            UserControlImageCadrageTirage ucImageCadrageTirage = obj as UserControlImageCadrageTirage;
            ucImageCadrageTirage.UpdateCadreTransparentProperties();
        }

        /// <summary>
        /// A RatioCadreTirage change only triggers a layout pass.
        /// </summary>
        private static void OnRatioCadreTirageChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            UserControlImageCadrageTirage ucImageCadrageTirage = obj as UserControlImageCadrageTirage;
            ucImageCadrageTirage.RefreshCadreTirage();
        }

        private static void OnLargeurControleChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
        }

        private static void OnHauteurControleChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
        }

        private static void OnPosXCadreTirageChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
        }

        private static void OnPosYCadreTirageChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
        }

        /// <summary>
        /// Keeps RatioCadreTirage equal to frame width over height after either side changes; a 150
        /// by 100 frame gives 1.5.
        /// </summary>
        private static void OnLargeurCadreTirageChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            UserControlImageCadrageTirage ucImageCadrageTirage = obj as UserControlImageCadrageTirage;
            ucImageCadrageTirage.RatioCadreTirage = ucImageCadrageTirage.LargeurCadreTirage / ucImageCadrageTirage.HauteurCadreTirage;
        }

        private static void OnHauteurCadreTirageChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            UserControlImageCadrageTirage ucImageCadrageTirage = obj as UserControlImageCadrageTirage;
            ucImageCadrageTirage.RatioCadreTirage = ucImageCadrageTirage.LargeurCadreTirage / ucImageCadrageTirage.HauteurCadreTirage;
        }

        /// <summary>
        /// A new image resets the center properties.
        /// </summary>
        private static void OnImageTirageChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            UserControlImageCadrageTirage ucImageCadrageTirage = obj as UserControlImageCadrageTirage;
            ucImageCadrageTirage.SetImageTirageProperties();
        }

        private static void OnCadreGlobalChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {

        }

        private static void OnCadreTirageChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
        }

        private static void OnCentreXImageChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
        }

        private static void OnCentreYImageChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
        }

        private static void OnScaleImageChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
        }

        private static void OnZoomStepChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
        }

        private static void OnAngleRotationImageChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
        }

        private static void OnTranslateXImageChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
        }

        private static void OnTranslateYImageChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
        }
        #endregion

        #region Evenements souris
        /// <summary>
        /// Starts a move with the pointer in canvasCadrage coordinates and captures the mouse, so
        /// moves and the release still arrive when the pointer leaves the image.
        /// </summary>
        private void Image_MouseDown(object sender, MouseButtonEventArgs e)
        {
            var position = Mouse.GetPosition(canvasCadrage);
            this.StartMove(position.X, position.Y);            
            img.CaptureMouse();
        }

        private void Image_MouseMove(object sender, MouseEventArgs e)
        {
            // Moves apply only during a captured MOVE gesture.
            if (!img.IsMouseCaptured) return;
            if (_currentOperation == CurrentOperation.MOVE)
            {
                var position = Mouse.GetPosition(canvasCadrage);
                Move(position.X, position.Y);
            }
        }

        private void Image_MouseUp(object sender, MouseButtonEventArgs e)
        {

            // A release without capture only clears the gesture state and restores the default
            // cursor.
            if (!img.IsMouseCaptured)
            {
                this.Cursor = HelperFunctions.DefaultCursor;
                _currentOperation = CurrentOperation.NONE;
                return;
            }
            // EndMove runs while _currentOperation is still MOVE, because
            // UpdateImageCadrageTirageDataPosition closes the history entry only when an operation
            // is open.
            if (_currentOperation == CurrentOperation.MOVE)
            {
                EndMove();
            }
            _currentOperation = CurrentOperation.NONE;
            img.ReleaseMouseCapture();

        }

        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {

        }

        #endregion

        /// <summary>
        /// Switches the visible background from fondCadrage to fondCanvas and hides both frame
        /// rectangles.
        /// </summary>
        public void SetCreateBitmapCadreTirageMode()
        {
            fondCanvas.Visibility = System.Windows.Visibility.Visible;
            fondCadrage.Visibility = System.Windows.Visibility.Hidden;
            HideCadres();
        }
    }

}
