using System.Windows;
using System.Windows.Controls;

namespace TelriTia
{
    /// <summary>
    /// Interaction logic for UserControlZoomEtPositionCadre.xaml
    /// </summary>
    public partial class UserControlZoomEtPositionCadre : UserControl
    {
        /// <summary>
        /// Identifie l'événement de routage <see cref="ZoomChangedEvent"/>.
        /// </summary>
        public static readonly RoutedEvent ZoomChangedEvent = EventManager.RegisterRoutedEvent("ZoomChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<double>), typeof(UserControlZoomEtPositionCadre));

        /// <summary>
        /// Se produit lorsque la valeur du zoom a changé.
        /// </summary>
        public event RoutedPropertyChangedEventHandler<double> ZoomChanged
        {
            // Parents can subscribe through attached syntax as well as through this event.
            add { AddHandler(ZoomChangedEvent, value); }
            remove { RemoveHandler(ZoomChangedEvent, value); }
        }

        /// <summary>
        /// Initialise une nouvelle instance de la classe <see cref="UserControlZoomEtPositionCadre "/>.
        /// </summary>
        public UserControlZoomEtPositionCadre()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Permet de sélectionner le zoom souhaité.
        /// </summary>
        private void sldZoom_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Button steps also change the slider value, so every change, typed or clicked,
            // reaches listeners as exactly one ZoomChanged with the same old and new values.
            RoutedPropertyChangedEventArgs<double> newEventArgs = new RoutedPropertyChangedEventArgs<double>(e.OldValue, e.NewValue, ZoomChangedEvent);
            RaiseEvent(newEventArgs);
            // This is marked handled only after ZoomChanged has run, so ancestors see ZoomChanged
            // and not the slider's own bubbling ValueChanged.
            e.Handled = true;
        }

        /// <summary>
        /// Click sur le bouton permettant de réduir le zoom du cadre.
        /// </summary>
        private void btnZoomMoins_Click(object sender, RoutedEventArgs e)
        {
            // A step that would pass Minimum is clamped. With Minimum 0, SmallChange 0.1 and Value
            // 0.05, the result is 0. Holding the repeat button at the limit leaves the value
            // unchanged, so no further ZoomChanged is raised.
            if (sldZoom.Value - sldZoom.SmallChange >= sldZoom.Minimum)
            {
                //si c'est possible on  réduit du pas de déplacement
                sldZoom.Value = sldZoom.Value - sldZoom.SmallChange;
            }
            else
            {
                //sinon on mets la valeur  réduire à la valeur minimum autorisé 
                sldZoom.Value = sldZoom.Minimum;
            }
        }

        /// <summary>
        /// Click sur le bouton pmeettant d'amplifier le zoom du cadre.
        /// </summary>
        private void btnZoomPlus_Click(object sender, RoutedEventArgs e)
        {
            //si c'est possible on  amplifie du pas de déplacement
            if (sldZoom.Value + sldZoom.SmallChange <= sldZoom.Maximum)
            {
                // With the Slider defaults (Maximum 10, SmallChange 0.1), 9.95 goes to 10 through
                // the else branch rather than 10.05.
                sldZoom.Value = sldZoom.Value + sldZoom.SmallChange;
            }
            else
            {
                 //sinon on mets la valeur  amplifier à la valeur maximum autorisé 
                sldZoom.Value = sldZoom.Maximum;
            }
        }

    }

}
