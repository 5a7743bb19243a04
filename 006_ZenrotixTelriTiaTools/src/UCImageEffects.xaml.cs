/*
 * Shows a strip of image-effect buttons and turns each button action into a bubbling routed event
 * raised by the control itself, so a host element can listen for effect requests without touching
 * the inner buttons. State flows the other way through the host. The write-only text properties
 * fill the header and the tooltips. The Boolean properties and SetEffectsPossible enable, disable,
 * show or hide buttons. SetEffectsPossible derives most button states from a ToolMorph, reading
 * which effects it has applied and whether its undo history is empty. Separate preview mouse and
 * key handlers raise a start-rotation event on press and an end-rotation event on release.
 */
#region USING
using System;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

#endregion USING

namespace Zenrotix.TelriTia.Tools
{
    /// <summary>
    /// Interaction logic for UCImageEffects.xaml
    /// </summary>
    public partial class UCImageEffects : UserControl
    {
        #region FIELDS
        /// <summary>
        /// Backing store for ButtonSize. Positive infinity applies until a value is set, and
        /// because the value lives in the WPF property system it can also come from bindings or
        /// styles.
        /// </summary>
        private static DependencyProperty ButtonSizeProperty = 
            DependencyProperty.Register("ButtonSize", typeof(double), typeof(UCImageEffects), 
            new PropertyMetadata(Double.PositiveInfinity));
        private Double _buttonSize = Double.PositiveInfinity;
        #endregion FIELDS
        #region PROPERTIES
        /// <summary>
        /// Reads and writes only through ButtonSizeProperty, so code that calls SetValue directly
        /// and code using this property see the same value.
        /// </summary>
        public double ButtonSize
        {
            set { SetValue(ButtonSizeProperty, value); }
            get { return (Double)GetValue(ButtonSizeProperty); }
        }
        #endregion PROPERTIES
        #region MODELACCESS PROPERTIES
        /// <summary>
        /// Write-only: the title goes into the header element's Text, and the string setters below
        /// put their text into a button's ToolTip.
        /// </summary>
        public string TexteTitreImage { set { this.txtHeaderImage.Text = value; } }
        public string TexteRotationImage90Gauche { set { } }
        public string TexteRotationImage90Droite { set { } }
        public string TexteNoirEtBlanc { set { this.btnNoirEtBlanc.ToolTip = value; } }
        public string TexteSepia { set { this.btnSepia.ToolTip = value; } }
        public string TexteLightness { set { this.btnLight.ToolTip = value; } }
        public string TexteRotationImageGauche { set { this.btnRotateImageG.ToolTip = value; } }
        public string TexteRotationImageDroite { set { this.btnRotateImageD.ToolTip = value; } }
        public string TexteAnnulerEffetImage { set { this.btnAnnulerEffetImage.ToolTip = value; } }
        public string TexteSupprimerImage { set { this.btnSupprimerImage.ToolTip = value; } }
        /// <summary>
        /// Each ...Possible property maps straight onto a button's IsEnabled, so a later
        /// SetEffectsPossible call overwrites whatever was set through these.
        /// </summary>
        public Boolean NoirEtBlancPossible { get { return this.btnNoirEtBlanc.IsEnabled; } set 
            { this.btnNoirEtBlanc.IsEnabled = value;} }
        public Boolean SepiaPossible { get { return this.btnSepia.IsEnabled; } set 
            { this.btnSepia.IsEnabled = value; } }
        public Boolean LightnessPossible { get { return this.btnLight.IsEnabled; } set 
            { this.btnLight.IsEnabled = value; } }
        /// <summary>
        /// The setter enables both rotate buttons, but the getter reads only btnRotateImageD; if
        /// the two buttons are set differently elsewhere, only the right one is reported.
        /// </summary>
        public Boolean RotationImagePossible
        {
            get { return this.btnRotateImageD.IsEnabled; }
            set
            {
                this.btnRotateImageD.IsEnabled = value;
                this.btnRotateImageG.IsEnabled = value;
            }
        }
        /// <summary>
        /// Hiding uses Visibility.Hidden, so both rotate buttons keep their layout space;
        /// LightnessVisible uses Collapsed instead.
        /// </summary>
        public Boolean RotationImageVisible
        {
            get { return this.btnRotateImageD.Visibility == System.Windows.Visibility.Visible; }
            set
            {
                this.btnRotateImageG.Visibility = value ? System.Windows.Visibility.Visible : 
                    System.Windows.Visibility.Hidden;
                this.btnRotateImageD.Visibility = value ? System.Windows.Visibility.Visible : 
                    System.Windows.Visibility.Hidden;
            }
        }
        public Boolean AnnulerEffetImagePossible
        {
            get { return this.btnAnnulerEffetImage.IsEnabled; }
            set { this.btnAnnulerEffetImage.IsEnabled = value; }
        }
        #endregion MODELACCESS PROPERTIES
        #region CONSTRUCTOR
        public UCImageEffects()
        {
            // Creates the XAML-defined elements; the named buttons used by every property and
            // handler in this class exist only after this call.
            InitializeComponent();             
        }
        #endregion CONSTRUCTOR
        #region METHODS
        /// <summary>
        /// Sets six buttons at once, leaving the delete button alone. value is a master switch. The
        /// black and white, sepia, light and undo buttons also need a non-null morph, and each
        /// effect button stays off once the morph reports that effect as applied or locked.
        /// Example: value true and a morph with Sepia true, an empty history and the other flags
        /// false leave sepia and undo disabled. Black and white, light and both rotations are then
        /// enabled.
        /// </summary>
        public void SetEffectsPossible(Boolean value, ToolMorph _morph)
        {
            this.btnNoirEtBlanc.IsEnabled = value && _morph != null && !_morph.NoirEtBlanc;
            this.btnSepia.IsEnabled = value && _morph != null && !_morph.Sepia;
            this.btnLight.IsEnabled = value && _morph != null && !_morph.LightnessLocked;
            // Rotation ignores the morph and follows value alone, so with a null morph these are
            // the only buttons that can be enabled.
            this.btnRotateImageD.IsEnabled = value;
            this.btnRotateImageG.IsEnabled = value;
            this.btnAnnulerEffetImage.IsEnabled = value && _morph != null && !_morph.HistoriqueEstVide;
        }
        public void CalcButtonSize()
        {
        }
        #endregion METHODS
        #region EVENTS

        #region Effects Events
        /// <summary>
        /// Each effect event uses Bubble routing: raised on this control, it travels up through the
        /// ancestors, so any parent can handle it with AddHandler or an XAML attribute without
        /// holding a reference to this control.
        /// </summary>
        public static readonly RoutedEvent RotateImageLeft90Event =
            EventManager.RegisterRoutedEvent("RotateImageLeft90", RoutingStrategy.Bubble,
            typeof(RoutedEventHandler), typeof(UCImageEffects));
        /// <summary>
        /// The CLR event wraps AddHandler and RemoveHandler so callers can subscribe with += while
        /// routing still goes through the registered RoutedEvent; the same pattern repeats for
        /// every event below.
        /// </summary>
        public event RoutedEventHandler RotateImageLeft90
        {
            add { AddHandler(RotateImageLeft90Event, value); }
            remove { RemoveHandler(RotateImageLeft90Event, value); }
        } 
        public static readonly RoutedEvent RotateImageRight90Event =
            EventManager.RegisterRoutedEvent("RotateImageRight90", RoutingStrategy.Bubble,
            typeof(RoutedEventHandler), typeof(UCImageEffects));
        public event RoutedEventHandler RotateImageRight90
        {
            add { AddHandler(RotateImageRight90Event, value); }
            remove { RemoveHandler(RotateImageRight90Event, value); }
        }
        public static readonly RoutedEvent RotateImageLeftEvent =
            EventManager.RegisterRoutedEvent("RotateImageLeft", RoutingStrategy.Bubble,
            typeof(RoutedEventHandler), typeof(UCImageEffects));
        public event RoutedEventHandler RotateImageLeft
        {
            add { AddHandler(RotateImageLeftEvent, value); }
            remove { RemoveHandler(RotateImageLeftEvent, value); }
        }
        public static readonly RoutedEvent RotateImageRightEvent =
            EventManager.RegisterRoutedEvent("RotateImageRight", RoutingStrategy.Bubble,
            typeof(RoutedEventHandler), typeof(UCImageEffects));
        public event RoutedEventHandler RotateImageRight
        {
            add { AddHandler(RotateImageRightEvent, value); }
            remove { RemoveHandler(RotateImageRightEvent, value); }
        }
        /// <summary>
        /// Raised by the preview press handlers at the end of the class, paired with
        /// EndRotateImageEvent on release.
        /// </summary>
        public static readonly RoutedEvent StartRotateImageEvent =
            EventManager.RegisterRoutedEvent("StartRotateImage", RoutingStrategy.Bubble,
            typeof(RoutedEventHandler), typeof(UCCadreEffects));
        public event RoutedEventHandler StartRotateImage
        {
            add { AddHandler(StartRotateImageEvent, value); }
            remove { RemoveHandler(StartRotateImageEvent, value); }
        }
        public static readonly RoutedEvent EndRotateImageEvent =
            EventManager.RegisterRoutedEvent("EndRotateImage", RoutingStrategy.Bubble,
            typeof(RoutedEventHandler), typeof(UCCadreEffects));
        public event RoutedEventHandler EndRotateImage
        {
            add { AddHandler(EndRotateImageEvent, value); }
            remove { RemoveHandler(EndRotateImageEvent, value); }
        }
        public static readonly RoutedEvent NoirEtBlancEvent =
            EventManager.RegisterRoutedEvent("NoirEtBlanc", RoutingStrategy.Bubble,
            typeof(RoutedEventHandler), typeof(UCImageEffects));
        public event RoutedEventHandler NoirEtBlanc
        {
            add { AddHandler(NoirEtBlancEvent, value); }
            remove { RemoveHandler(NoirEtBlancEvent, value); }
        }
        public static readonly RoutedEvent SepiaEvent =
            EventManager.RegisterRoutedEvent("Sepia", RoutingStrategy.Bubble,
            typeof(RoutedEventHandler), typeof(UCImageEffects));
        public event RoutedEventHandler Sepia
        {
            add { AddHandler(SepiaEvent, value); }
            remove { RemoveHandler(SepiaEvent, value); }
        }
        public static readonly RoutedEvent LightnessEvent =
            EventManager.RegisterRoutedEvent("Lightness", RoutingStrategy.Bubble,
            typeof(RoutedEventHandler), typeof(UCImageEffects));
        public event RoutedEventHandler Lightness
        {
            add { AddHandler(LightnessEvent, value); }
            remove { RemoveHandler(LightnessEvent, value); }
        }
        public static readonly RoutedEvent RotationDoneEvent =
            EventManager.RegisterRoutedEvent("RotationDone", RoutingStrategy.Bubble,
            typeof(RoutedEventHandler), typeof(UCImageEffects));
        public event RoutedEventHandler RotationDone
        {
            add { AddHandler(RotationDoneEvent, value); }
            remove { RemoveHandler(RotationDoneEvent, value); }
        }
        public static readonly RoutedEvent CancelEffetImageEvent =
            EventManager.RegisterRoutedEvent("CancelEffetImage", RoutingStrategy.Bubble,
            typeof(RoutedEventHandler), typeof(UCImageEffects));
        public event RoutedEventHandler CancelEffetImage
        {
            add { AddHandler(CancelEffetImageEvent, value); }
            remove { RemoveHandler(CancelEffetImageEvent, value); }
        }
        public static readonly RoutedEvent DeleteImageEvent =
            EventManager.RegisterRoutedEvent("DeleteImage", RoutingStrategy.Bubble,
            typeof(RoutedEventHandler), typeof(UCImageEffects));
        public event RoutedEventHandler DeleteImage
        {
            add { AddHandler(DeleteImageEvent, value); }
            remove { RemoveHandler(DeleteImageEvent, value); }
        }
        #endregion Effects Events
        /// <summary>
        /// Each click handler only re-raises the matching routed event from this control, so the
        /// event's Source is the control rather than the inner button. The button's own Click is
        /// not marked handled, so it keeps bubbling as well.
        /// </summary>
        private void btnRotateImage90G_Click(object sender, RoutedEventArgs e)
        {
            var newEventArgs = new RoutedEventArgs(UCImageEffects.RotateImageLeft90Event);
            this.RaiseEvent(newEventArgs);
        }
        private void btnRotateImage90D_Click(object sender, RoutedEventArgs e)
        {
            var newEventArgs = new RoutedEventArgs(UCImageEffects.RotateImageRight90Event);
            this.RaiseEvent(newEventArgs);
        }
        private void btnRotateImageG_Click(object sender, RoutedEventArgs e)
        {
            var newEventArgs = new RoutedEventArgs(UCImageEffects.RotateImageLeftEvent);
            this.RaiseEvent(newEventArgs);
        }
        private void btnRotateImageD_Click(object sender, RoutedEventArgs e)
        {
            var newEventArgs = new RoutedEventArgs(UCImageEffects.RotateImageRightEvent);
            this.RaiseEvent(newEventArgs);
        }
        private void btnNoirEtBlanc_Click(object sender, RoutedEventArgs e)
        {
            var newEventArgs = new RoutedEventArgs(UCImageEffects.NoirEtBlancEvent);
            this.RaiseEvent(newEventArgs);
        }
        private void btnSepia_Click(object sender, RoutedEventArgs e)
        {
            var newEventArgs = new RoutedEventArgs(UCImageEffects.SepiaEvent);
            this.RaiseEvent(newEventArgs);
        }
        /// <summary>
        /// SetEffectsPossible enables this button only while the morph's history is not empty.
        /// </summary>
        private void btnAnnulerEffetImage_Click(object sender, RoutedEventArgs e)
        {
            var newEventArgs = new RoutedEventArgs(UCImageEffects.CancelEffetImageEvent);
            this.RaiseEvent(newEventArgs);
        }

        /// <summary>
        /// No property or method in this class changes the delete button's enabled state, so this
        /// event follows only what the XAML and the button allow.
        /// </summary>
        private void btnSupprimerImage_Click(object sender, RoutedEventArgs e)
        {
            var newEventArgs = new RoutedEventArgs(UCImageEffects.DeleteImageEvent);
            this.RaiseEvent(newEventArgs);
        }
        private void btnLight_Click(object sender, RoutedEventArgs e)
        {
            var newEventArgs = new RoutedEventArgs(UCImageEffects.LightnessEvent);
            this.RaiseEvent(newEventArgs);
        }
        /// <summary>
        /// Hiding uses Collapsed, so unlike the rotate buttons the light button gives up its layout
        /// space and neighbouring elements move in.
        /// </summary>
        public Boolean LightnessVisible 
        { 
            get { return this.btnLight.Visibility == System.Windows.Visibility.Visible; }
            set 
            { 
                this.btnLight.Visibility = value ? System.Windows.Visibility.Visible : 
                    System.Windows.Visibility.Collapsed; 
            } 
        }
        #endregion EVENTS

        /// <summary>
        /// Preview (tunnelling) events reach this handler before the button's own mouse handling,
        /// which marks the bubbling MouseLeftButtonDown as handled. The start event therefore fires
        /// on press, not on click.
        /// </summary>
        private void btnRotateCadre_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var newEventArgs = new RoutedEventArgs(StartRotateImageEvent);
            this.RaiseEvent(newEventArgs);
        }

        /// <summary>
        /// Release raises the end event, so a host sees StartRotateImage then EndRotateImage for
        /// one press and release.
        /// </summary>
        private void btnRotateCadre_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var newEventArgs = new RoutedEventArgs(EndRotateImageEvent);
            this.RaiseEvent(newEventArgs);
        }

        /// <summary>
        /// Holding a key produces repeated KeyDown events with IsRepeat true. The check keeps
        /// StartRotateImage to one raise per physical press, matching the single EndRotateImage on
        /// release. Any key triggers it, because the key is not inspected.
        /// </summary>
        private void btnRotateCadre_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (!e.IsRepeat)
            {
                var newEventArgs = new RoutedEventArgs(StartRotateImageEvent);
                this.RaiseEvent(newEventArgs);
            }
        }

        /// <summary>
        /// IsUp is true for a KeyUp, so every key release reaching this handler raises the end
        /// event.
        /// </summary>
        private void btnRotateCadre_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.IsUp)
            {
                var newEventArgs = new RoutedEventArgs(EndRotateImageEvent);
                this.RaiseEvent(newEventArgs);
            }
        }

        /// <summary>
        /// Runs CalcButtonSize each time the control's rendered size changes.
        /// </summary>
        private void ucCadreImageEffects_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            this.CalcButtonSize();
        }
    }
}
