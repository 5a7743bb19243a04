/*
 * Shows a panel of image-effect buttons: rotation, red-eye, sepia or black and white, zoom,
 * brightness, fill/fit and cancel. Each button handler raises a bubbling routed event declared
 * here, so an ancestor element does the image work. The handlers shown change no image themselves.
 * The host supplies the label and tooltip text through write-only string properties. It enables or
 * shows buttons through boolean properties or through SetEffectsPossible, which derives every
 * button state from an ImageTirageData in one call. Rotate and zoom controls also raise start and
 * end events on press and release, and a resize handler hides the header when the buttons would
 * not fit under it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Zenrotix.TelriTia.Tools;

namespace TelriTia
{
    /// <summary>
    /// Interaction logic for UserControlTirageEffects.xaml
    /// </summary>
    public partial class UserControlTirageEffects : UserControl
    {


        #region Dependency properties

        /// <summary>
        /// Assigned in the static constructor with a default of 32. The wrapper below only forwards
        /// to GetValue/SetValue, so values set by bindings or styles are what the getter returns.
        /// </summary>
        private static DependencyProperty ButtonSizeProperty;

        public double ButtonSize
        {
            get { return (double)GetValue(ButtonSizeProperty); }
            set { SetValue(ButtonSizeProperty, value); }
        }

        /// <summary>
        /// Assigned in the static constructor with a default of false, and exposed through the
        /// plain GetValue/SetValue wrapper below.
        /// </summary>
        private static DependencyProperty EffetYeuxRougeProperty;

        public bool EffetYeuxRouge
        {
            get { return (bool)GetValue(EffetYeuxRougeProperty); }
            set { SetValue(EffetYeuxRougeProperty, value); }
        }


        #endregion



        #region Events Handlers

        /// <summary>
        /// Each event in this region follows one pattern: a public CLR event whose add/remove
        /// forward to AddHandler/RemoveHandler on a static RoutedEvent. Handlers can therefore be
        /// attached here or on any ancestor element.
        /// </summary>
        public event RoutedEventHandler RotateFrame90
        {
            add { AddHandler(RotateFrame90Event, value); }
            remove { RemoveHandler(RotateFrame90Event, value); }
        }
        /// <summary>
        /// Registered with the Bubble strategy, so after being raised on this control the event
        /// travels up through its ancestors until a handler marks it handled.
        /// </summary>
        public static readonly RoutedEvent RotateFrame90Event = EventManager.RegisterRoutedEvent(
            "RotateFrame90", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UserControlTirageEffects));


        public event RoutedEventHandler RotateImageLeft90
        {
            add { AddHandler(RotateImageLeft90Event, value); }
            remove { RemoveHandler(RotateImageLeft90Event, value); }
        }
        public static readonly RoutedEvent RotateImageLeft90Event = EventManager.RegisterRoutedEvent(
            "RotateImageLeft90", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UserControlTirageEffects));


        public event RoutedEventHandler RotateImageRight90
        {
            add { AddHandler(RotateImageRight90Event, value); }
            remove { RemoveHandler(RotateImageRight90Event, value); }
        }
        public static readonly RoutedEvent RotateImageRight90Event = EventManager.RegisterRoutedEvent(
            "RotateImageRight90", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UserControlTirageEffects));


        public event RoutedEventHandler RotateImageLeft
        {
            add { AddHandler(RotateImageLeftEvent, value); }
            remove { RemoveHandler(RotateImageLeftEvent, value); }
        }
        public static readonly RoutedEvent RotateImageLeftEvent = EventManager.RegisterRoutedEvent(
            "RotateImageLeft", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UserControlTirageEffects));


        public event RoutedEventHandler RotateImageRight
        {
            add { AddHandler(RotateImageRightEvent, value); }
            remove { RemoveHandler(RotateImageRightEvent, value); }
        }
        public static readonly RoutedEvent RotateImageRightEvent = EventManager.RegisterRoutedEvent(
            "RotateImageRight", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UserControlTirageEffects));


        /// <summary>
        /// Raised when a rotate control is pressed, by mouse or by the first key-down, and paired
        /// with EndRotateImage on release. Listeners can treat the time between them as a held
        /// rotation.
        /// </summary>
        public event RoutedEventHandler StartRotateImage
        {
            add { AddHandler(StartRotateImageEvent, value); }
            remove { RemoveHandler(StartRotateImageEvent, value); }
        }
        public static readonly RoutedEvent StartRotateImageEvent = EventManager.RegisterRoutedEvent(
            "StartRotateImage", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UserControlTirageEffects));


        /// <summary>
        /// Closes the span opened by StartRotateImage. It is raised on mouse-button release or
        /// key-up on a rotate control.
        /// </summary>
        public event RoutedEventHandler EndRotateImage
        {
            add { AddHandler(EndRotateImageEvent, value); }
            remove { RemoveHandler(EndRotateImageEvent, value); }
        }
        public static readonly RoutedEvent EndRotateImageEvent = EventManager.RegisterRoutedEvent(
            "EndRotateImage", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UserControlTirageEffects));


        public event RoutedEventHandler YeuxRougeOn
        {
            add { AddHandler(YeuxRougeOnEvent, value); }
            remove { RemoveHandler(YeuxRougeOnEvent, value); }
        }
        public static readonly RoutedEvent YeuxRougeOnEvent = EventManager.RegisterRoutedEvent(
            "YeuxRougeOn", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UserControlTirageEffects));


        public event RoutedEventHandler YeuxRougeOff
        {
            add { AddHandler(YeuxRougeOffEvent, value); }
            remove { RemoveHandler(YeuxRougeOffEvent, value); }
        }
        public static readonly RoutedEvent YeuxRougeOffEvent = EventManager.RegisterRoutedEvent(
            "YeuxRougeOff", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UserControlTirageEffects));


        public event RoutedEventHandler NoirEtBlanc
        {
            add { AddHandler(NoirEtBlancEvent, value); }
            remove { RemoveHandler(NoirEtBlancEvent, value); }
        }
        public static readonly RoutedEvent NoirEtBlancEvent = EventManager.RegisterRoutedEvent(
            "NoirEtBlanc", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UserControlTirageEffects));


        public event RoutedEventHandler Sepia
        {
            add { AddHandler(SepiaEvent, value); }
            remove { RemoveHandler(SepiaEvent, value); }
        }
        public static readonly RoutedEvent SepiaEvent = EventManager.RegisterRoutedEvent(
            "Sepia", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UserControlTirageEffects));


        /// <summary>
        /// Zoom counterpart of StartRotateImage, raised by the zoom press handlers and paired with
        /// EndZoomImage.
        /// </summary>
        public event RoutedEventHandler StartZoomImage
        {
            add { AddHandler(StartZoomImageEvent, value); }
            remove { RemoveHandler(StartZoomImageEvent, value); }
        }
        public static readonly RoutedEvent StartZoomImageEvent = EventManager.RegisterRoutedEvent(
            "StartZoomImage", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UserControlTirageEffects));


        public event RoutedEventHandler EndZoomImage
        {
            add { AddHandler(EndZoomImageEvent, value); }
            remove { RemoveHandler(EndZoomImageEvent, value); }
        }
        public static readonly RoutedEvent EndZoomImageEvent = EventManager.RegisterRoutedEvent(
            "EndZoomImage", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UserControlTirageEffects));


        public event RoutedEventHandler ZoomMoins
        {
            add { AddHandler(ZoomMoinsEvent, value); }
            remove { RemoveHandler(ZoomMoinsEvent, value); }
        }
        public static readonly RoutedEvent ZoomMoinsEvent = EventManager.RegisterRoutedEvent(
            "ZoomMoins", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UserControlTirageEffects));


        public event RoutedEventHandler ZoomPlus
        {
            add { AddHandler(ZoomPlusEvent, value); }
            remove { RemoveHandler(ZoomPlusEvent, value); }
        }
        public static readonly RoutedEvent ZoomPlusEvent = EventManager.RegisterRoutedEvent(
            "ZoomPlus", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UserControlTirageEffects));


        public event RoutedEventHandler BrightMoins
        {
            add { AddHandler(BrightMoinsEvent, value); }
            remove { RemoveHandler(BrightMoinsEvent, value); }
        }
        public static readonly RoutedEvent BrightMoinsEvent = EventManager.RegisterRoutedEvent(
            "BrightMoins", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UserControlTirageEffects));


        public event RoutedEventHandler BrightPlus
        {
            add { AddHandler(BrightPlusEvent, value); }
            remove { RemoveHandler(BrightPlusEvent, value); }
        }
        public static readonly RoutedEvent BrightPlusEvent = EventManager.RegisterRoutedEvent(
            "BrightPlus", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UserControlTirageEffects));


        public event RoutedEventHandler RotationDone
        {
            add { AddHandler(RotationDoneEvent, value); }
            remove { RemoveHandler(RotationDoneEvent, value); }
        }
        public static readonly RoutedEvent RotationDoneEvent = EventManager.RegisterRoutedEvent(
            "RotationDone", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UserControlTirageEffects));


        public event RoutedEventHandler CancelEffetImage
        {
            add { AddHandler(CancelEffetImageEvent, value); }
            remove { RemoveHandler(CancelEffetImageEvent, value); }
        }
        public static readonly RoutedEvent CancelEffetImageEvent = EventManager.RegisterRoutedEvent(
            "CancelEffetImage", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UserControlTirageEffects));


        public event RoutedEventHandler FillIn
        {
            add { AddHandler(FillInEvent, value); }
            remove { RemoveHandler(FillInEvent, value); }
        }
        public static readonly RoutedEvent FillInEvent = EventManager.RegisterRoutedEvent(
            "FillIn", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UserControlTirageEffects));


        public event RoutedEventHandler FitIn
        {
            add { AddHandler(FitInEvent, value); }
            remove { RemoveHandler(FitInEvent, value); }
        }
        public static readonly RoutedEvent FitInEvent = EventManager.RegisterRoutedEvent(
            "FitInEvent", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UserControlTirageEffects));




        #endregion



        /// <summary>
        /// Runs once before any instance is created, so both property fields are assigned before
        /// any GetValue or SetValue call made by the wrappers.
        /// </summary>
        static UserControlTirageEffects()
        {
            ButtonSizeProperty = DependencyProperty.Register("ButtonSize", typeof(double), typeof(UserControlTirageEffects), new PropertyMetadata(32D));
            EffetYeuxRougeProperty = DependencyProperty.Register("EffetYeuxRouge", typeof(bool), typeof(UserControlTirageEffects), new PropertyMetadata(false));
        }

        

        /// <summary>
        /// InitializeComponent builds the XAML elements and assigns the named fields, so it must
        /// run before any of them are touched. The brightness row then starts at height 0 and stays
        /// hidden until SetEffectsPossible is called with bForTirage true.
        /// </summary>
        public UserControlTirageEffects()
        {
            InitializeComponent();
            ZoneBrightness.Height = new GridLength(0D);

        }


        #region textes

        /// <summary>
        /// Write-only text properties. Each setter pushes the string straight into one named XAML
        /// element, either a label or TextBlock text or a button tooltip. Nothing is stored, so the
        /// value cannot be read back, and setting it again replaces what is shown.
        /// </summary>
        public string TexteTitre
        {
            set { lblTitre.Content = value; }
        }

        public string TexteTitreImage
        {
            set
            {
            }
        }

        public string TexteEffetRotationCadre90
        {
            set { txtRotationCadre90.Text = value; }
        }

        public string TexteRotationCadre90
        {
            set { btnRotateCadre90.ToolTip = value; }
        }

        public string TexteEffetRotationImage90
        {
            set { txtRotation90.Text = value; }
        }

        public string TexteRotationImage90Gauche
        {
            set { btnRotateImage90G.ToolTip = value; }
        }

        public string TexteRotationImage90Droite
        {
            set { btnRotateImage90D.ToolTip = value; }
        }

        public string TexteEffetRotationImage
        {
            set { txtRotation.Text = value; }
        }

        public string TexteRotationImageGauche
        {
            set { btnRotateImageG.ToolTip = value; }
        }

        public string TexteRotationImageDroite
        {
            set { btnRotateImageD.ToolTip = value; }
        }

        public string TexteEffetYeuxRouge
        {
            set { txtYeuxRouge.Text = value; }
        }

        public string TexteYeuxRougeON
        {
            set { btnYeuxRougeOn.ToolTip = value; }
        }

        public string TexteYeuxRougeOFF
        {
            set { btnYeuxRougeOff.ToolTip = value; }
        }

        public string TexteEffetSepiaOuNoirEtBlanc
        {
            set { txtSepiaNB.Text = value; }
        }

        public string TexteSepia
        {
            set { btnSepia.ToolTip = value; }
        }

        public string TexteNoirEtBlanc
        {
            set { btnNoirEtBlanc.ToolTip = value; }
        }

        public string TexteEffetZoom
        {
            set { txtZoom.Text = value; }
        }

        public string TexteEffetZoomMoins
        {
            set { btnZoomMoins.ToolTip = value; }
        }

        public string TexteEffetZoomPlus
        {
            set { btnZoomPlus.ToolTip = value; }
        }

        public string TexteEffetBrightMoins
        {
            set { btnBrightMoins.ToolTip = value; }
        }

        public string TexteEffetBrightPlus
        {
            set { btnBrightPlus.ToolTip = value; }
        }

        public string TexteEffetBright
        {
            set { txtBright.Text = value; }
        }

        public string TexteEffetFillIn
        {
            set { btnFillIn.ToolTip = value; }
        }

        public string TexteEffetFitIn
        {
            set { btnFitIn.ToolTip = value; }
        }

        public string TexteEffetFillInFitIn
        {
            set { txtFillInFitIn.Text = value; }
        }

        public string TexteEffetAnnulerOperation
        {
            set { txtAnnulerOperation.Text = value; }
        }

        public string TexteAnnulerOperation
        {
            set { btnAnnulerOperation.ToolTip = value; }
        }


        #endregion



        /// <summary>
        /// Reads and writes btnNoirEtBlanc.IsEnabled directly. A later SetEffectsPossible call
        /// overwrites whatever was set here.
        /// </summary>
        public bool NoirEtBlancPossible
        {
            get { return btnNoirEtBlanc.IsEnabled; }
            set { btnNoirEtBlanc.IsEnabled = value; }
        }

        public bool SepiaPossible
        {
            get { return btnSepia.IsEnabled; }
            set { btnSepia.IsEnabled = value; }
        }

        public bool YeuxRougeOnPossible
        {
            get { return btnYeuxRougeOn.IsEnabled; }
            set { btnYeuxRougeOn.IsEnabled = value; }
        }

        /// <summary>
        /// Hidden, not Collapsed, is used when false, so the button keeps its layout slot and the
        /// surrounding buttons do not shift.
        /// </summary>
        public bool YeuxRougeOnVisible
        {
            get { return btnYeuxRougeOn.Visibility == Visibility.Visible; }
            set { btnYeuxRougeOn.Visibility = value ? Visibility.Visible : Visibility.Hidden; }
        }

        public bool YeuxRougeOffPossible
        {
            get { return btnYeuxRougeOff.IsEnabled; }
            set { btnYeuxRougeOff.IsEnabled = value; }
        }

        public bool YeuxRougeOffVisible
        {
            get { return btnYeuxRougeOff.Visibility == Visibility.Visible; }
            set { btnYeuxRougeOff.Visibility = value ? Visibility.Visible : Visibility.Hidden; }
        }

        /// <summary>
        /// The setter enables or disables all five rotation buttons together, but the getter reads
        /// only btnRotateImageD. If the buttons were changed one by one, the getter reflects just
        /// that one.
        /// </summary>
        public bool RotationImagePossible
        {
            get { return btnRotateImageD.IsEnabled; }
            set
            {
                btnRotateCadre90.IsEnabled = value;
                btnRotateImage90D.IsEnabled = value;
                btnRotateImage90G.IsEnabled = value;
                btnRotateImageD.IsEnabled = value;
                btnRotateImageG.IsEnabled = value;
            }
        }

        /// <summary>
        /// Same pattern as RotationImagePossible, but for visibility: all five buttons are set,
        /// only btnRotateImageD is read back, and false uses Hidden so the layout keeps their
        /// space.
        /// </summary>
        public bool RotationImageVisible
        {
            get { return btnRotateImageD.Visibility == Visibility.Visible; }
            set
            {
                btnRotateCadre90.Visibility = value ? Visibility.Visible : Visibility.Hidden;
                btnRotateImage90D.Visibility = value ? Visibility.Visible : Visibility.Hidden;
                btnRotateImage90G.Visibility = value ? Visibility.Visible : Visibility.Hidden;
                btnRotateImageG.Visibility = value ? Visibility.Visible : Visibility.Hidden;
                btnRotateImageD.Visibility = value ? Visibility.Visible : Visibility.Hidden;
            }
        }

        public bool AnnulerOperationPossible
        {
            get { return btnAnnulerOperation.IsEnabled; }
            set { btnAnnulerOperation.IsEnabled = value; }
        }


        /// <summary>
        /// Convenience overload that passes bForTirage false, which collapses the brightness row
        /// and leaves its buttons' enabled state as it was.
        /// </summary>
        public void SetEffectsPossible(bool value, ImageTirageData _imgTirData)
        {
            SetEffectsPossible(value, _imgTirData, false);
        }

        /// <summary>
        /// Recomputes every button state from one master flag plus the image data. Example: value
        /// true, with ImageMorphee.NoirEtBlanc true and Sepia false, gives black and white disabled
        /// and sepia enabled. With _imgTirData null, both filters are disabled, both red-eye
        /// buttons are hidden and cancel is disabled, while rotation and zoom still follow value.
        /// The fill/fit buttons are not touched here.
        /// </summary>
        public void SetEffectsPossible(bool value, ImageTirageData _imgTirData, bool bForTirage)
        {

            // Walks the chain with null checks, so a missing ImageTirageData or ImageFile yields
            // null rather than an exception. The filter tests below then see null and disable
            // their buttons.
            ToolMorph imageMorphee = (_imgTirData != null && _imgTirData.ImageFile != null ? _imgTirData.ImageFile.ImageMorphee : null);


            // A filter button is enabled only when effects are allowed, a morphed image exists and
            // that filter is not already applied, so the same filter cannot be requested twice.
            btnNoirEtBlanc.IsEnabled = value
                && imageMorphee != null 
                && !imageMorphee.NoirEtBlanc;

            btnSepia.IsEnabled = value 
                && imageMorphee != null 
                && !imageMorphee.Sepia;

            btnRotateCadre90.IsEnabled = value;
            btnRotateImage90D.IsEnabled = value;
            btnRotateImage90G.IsEnabled = value;
            btnRotateImageD.IsEnabled = value;
            btnRotateImageG.IsEnabled = value;
            // The red-eye buttons follow the data, not value: with data present exactly one of the
            // two is visible, and with null data neither is. Hidden keeps both slots in the
            // layout.
            btnYeuxRougeOn.Visibility = _imgTirData != null && _imgTirData.YeuxRouge ? Visibility.Visible : Visibility.Hidden;
            btnYeuxRougeOff.Visibility = _imgTirData != null && !_imgTirData.YeuxRouge ? Visibility.Visible : Visibility.Hidden;
            btnZoomMoins.IsEnabled = value;
            btnZoomPlus.IsEnabled = value;
            // Cancel ignores value and is enabled only when there is at least one recorded
            // operation to undo. A null or empty list disables it.
            btnAnnulerOperation.IsEnabled = _imgTirData != null && _imgTirData.ImageTirageDataOperations != null && _imgTirData.ImageTirageDataOperations.Count > 0;

            // Brightness controls exist only in the bForTirage case. Otherwise the row height is
            // set to 0 and the brightness buttons keep whatever IsEnabled they had.
            if (bForTirage == false)
            {
                this.ZoneBrightness.Height = new GridLength(0D);
            }
            else
            {
                // An Auto row sizes itself to its content, which makes the brightness buttons take
                // their natural height again.
                this.ZoneBrightness.Height = new GridLength(1D, GridUnitType.Auto);
                this.btnBrightMoins.IsEnabled = value;
                this.btnBrightPlus.IsEnabled = value;
            }


        }
        


        public void CalcButtonSize()
        {
        }



        #region Evènements souris

        /// <summary>
        /// The Preview (tunneling) mouse event runs before the button processes the press. A Button
        /// marks the bubbling left-button events as handled, so using the preview form keeps Start
        /// reliably raised.
        /// </summary>
        private void btnRotate_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            RoutedEventArgs evt = new RoutedEventArgs(StartRotateImageEvent);
            RaiseEvent(evt);
        }

        private void btnRotate_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            RoutedEventArgs evt = new RoutedEventArgs(EndRotateImageEvent);
            RaiseEvent(evt);
        }

        /// <summary>
        /// Holding a key produces repeated key-down events with IsRepeat true. Only the first one
        /// raises Start, so listeners get one Start per press. No key filter is applied, so any key
        /// raises it.
        /// </summary>
        private void btnRotate_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.IsRepeat == false)
            {
                RoutedEventArgs evt = new RoutedEventArgs(StartRotateImageEvent);
                RaiseEvent(evt);
            }
        }

        /// <summary>
        /// IsUp is true on a key-up event, so each release raises End, matching the single Start
        /// from the non-repeating key-down.
        /// </summary>
        private void btnRotate_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.IsUp)
            {
                RoutedEventArgs evt = new RoutedEventArgs(EndRotateImageEvent);
                RaiseEvent(evt);
            }
        }


        /// <summary>
        /// Each Click handler from here on maps one button to one routed event and raises it on
        /// this control. From there it bubbles to ancestors, carrying no data beyond the event
        /// identity.
        /// </summary>
        private void btnRotateCadre90_Click(object sender, RoutedEventArgs e)
        {
            RoutedEventArgs evt = new RoutedEventArgs(RotateFrame90Event);
            RaiseEvent(evt);
        }

        private void btnRotateImage90G_Click(object sender, RoutedEventArgs e)
        {
            RoutedEventArgs evt = new RoutedEventArgs(RotateImageLeft90Event);
            RaiseEvent(evt);
        }

        private void btnRotateImage90D_Click(object sender, RoutedEventArgs e)
        {
            RoutedEventArgs evt = new RoutedEventArgs(RotateImageRight90Event);
            RaiseEvent(evt);
        }

        private void btnRotateImageG_Click(object sender, RoutedEventArgs e)
        {
            RoutedEventArgs evt = new RoutedEventArgs(RotateImageLeftEvent);
            RaiseEvent(evt);
        }

        private void btnRotateImageD_Click(object sender, RoutedEventArgs e)
        {
            RoutedEventArgs evt = new RoutedEventArgs(RotateImageRightEvent);
            RaiseEvent(evt);
        }

        /// <summary>
        /// Shared by both red-eye buttons. A click on btnYeuxRougeOff raises YeuxRougeOn, and any
        /// other sender, including btnYeuxRougeOn, raises YeuxRougeOff. Combined with the
        /// visibility rule in SetEffectsPossible, the one visible button always asks for the state
        /// opposite to YeuxRouge.
        /// </summary>
        private void btnYeuxRouge_Click(object sender, RoutedEventArgs e)
        {
            if (sender == btnYeuxRougeOff)
            {
                RoutedEventArgs evtOn = new RoutedEventArgs(UserControlTirageEffects.YeuxRougeOnEvent);
                RaiseEvent(evtOn);
            }
            else
            {
                RoutedEventArgs evtOff = new RoutedEventArgs(UserControlTirageEffects.YeuxRougeOffEvent);
                RaiseEvent(evtOff);
            }
        }

        private void btnSepia_Click(object sender, RoutedEventArgs e)
        {
            RoutedEventArgs evt = new RoutedEventArgs(SepiaEvent);
            RaiseEvent(evt);
        }

        private void btnNoirEtBlanc_Click(object sender, RoutedEventArgs e)
        {
            RoutedEventArgs evt = new RoutedEventArgs(NoirEtBlancEvent);
            RaiseEvent(evt);
        }


        /// <summary>
        /// Same preview-press pattern as the rotate handlers, bracketing a held zoom with
        /// StartZoomImage and EndZoomImage.
        /// </summary>
        private void btnZoom_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            RoutedEventArgs evt = new RoutedEventArgs(StartZoomImageEvent);
            RaiseEvent(evt);
        }

        private void btnZoom_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            RoutedEventArgs evt = new RoutedEventArgs(EndZoomImageEvent);
            RaiseEvent(evt);
        }

        /// <summary>
        /// Ignores auto-repeat so one key press yields one StartZoomImage, as with rotation.
        /// </summary>
        private void btnZoom_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.IsRepeat == false)
            {
                RoutedEventArgs evt = new RoutedEventArgs(StartZoomImageEvent);
                RaiseEvent(evt);
            }
        }

        private void btnZoom_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.IsUp)
            {
                RoutedEventArgs evt = new RoutedEventArgs(EndZoomImageEvent);
                RaiseEvent(evt);
            }
        }


        private void btnZoomMoins_Click(object sender, RoutedEventArgs e)
        {
            RoutedEventArgs evt = new RoutedEventArgs(ZoomMoinsEvent);
            RaiseEvent(evt);
        }

        private void btnZoomPlus_Click(object sender, RoutedEventArgs e)
        {
            RoutedEventArgs evt = new RoutedEventArgs(ZoomPlusEvent);
            RaiseEvent(evt);
        }

        /// <summary>
        /// Requests an undo. The button is enabled by SetEffectsPossible only when the image data
        /// has recorded operations.
        /// </summary>
        private void btnAnnulerOperation_Click(object sender, RoutedEventArgs e)
        {
            RoutedEventArgs evt = new RoutedEventArgs(CancelEffetImageEvent);
            RaiseEvent(evt);
        }

        /// <summary>
        /// These buttons are reachable only when SetEffectsPossible made the brightness row
        /// Auto-sized, which happens in the bForTirage case.
        /// </summary>
        private void btnBrightMoins_Click(object sender, RoutedEventArgs e)
        {
            RoutedEventArgs evt = new RoutedEventArgs(BrightMoinsEvent);
            RaiseEvent(evt);
        }

        private void btnBrightPlus_Click(object sender, RoutedEventArgs e)
        {
            RoutedEventArgs evt = new RoutedEventArgs(BrightPlusEvent);
            RaiseEvent(evt);
        }


        /// <summary>
        /// Fill and fit are raised as separate events. The ancestor handling them decides how the
        /// image is scaled.
        /// </summary>
        private void btnFillIn_Click(object sender, RoutedEventArgs e)
        {
            RoutedEventArgs evt = new RoutedEventArgs(FillInEvent);
            RaiseEvent(evt);
        }

        private void btnFitIn_Click(object sender, RoutedEventArgs e)
        {
            RoutedEventArgs evt = new RoutedEventArgs(FitInEvent);
            RaiseEvent(evt);
        }

 

        #endregion

        /// <summary>
        /// Shows the header only if the button grid fits below it. When the header is visible, its
        /// space is already inside the measured heights, so the grid height is compared alone. When
        /// it is collapsed, the label's desired height is added first. Example: header 20, grid
        /// 100, container 110. A visible header stays visible (100 &lt;= 110), but a collapsed one
        /// stays collapsed (120 &gt; 110). This avoids flipping back and forth on each resize.
        /// Collapsed, unlike Hidden, gives the space back to the buttons.
        /// </summary>
        private void ucTirageEffects_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double headerSize = lblTitre.DesiredSize.Height;
            this.ccHeader.Visibility = (((ccGridBtns.ActualHeight + (ccHeader.Visibility == Visibility.Visible ? 0 : headerSize)) <= ccBtns.ActualHeight) ? Visibility.Visible : Visibility.Collapsed);
        }


    }
}
