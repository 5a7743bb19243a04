/*
 * Wraps a light slider with minus and plus buttons in a WPF user control. It shows the slider's
 * position as a percentage of its range and re-raises each value change as the bubbling
 * LightChanged routed event. The buttons only move the slider, so the change handler does the
 * display update and the event.
 */
using System.Windows;
using System.Windows.Controls;

namespace TelriTia
{
    /// <summary>
    /// Logique d'interaction pour UserControlSlideLightImage.xaml
    /// </summary>
    public partial class UserControlSlideLightImage : System.Windows.Controls.UserControl
    {
        public UserControlSlideLightImage()
        {
            InitializeComponent();
        }

        public static readonly RoutedEvent LightChangedEvent = EventManager.RegisterRoutedEvent("LightChanged",
            RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<double>), typeof(UserControlSlideLightImage));


        public event RoutedPropertyChangedEventHandler<double> LightChanged
        {
            add { AddHandler(LightChangedEvent, value); }
            remove { RemoveHandler(LightChangedEvent, value); }
        }

        private void sldLight_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {

            // The offset from Minimum is cut to a whole number first, so with range 0–200 and
            // value 50.7 the text reads 25.0%.
            double val = (int)(sldLight.Value - sldLight.Minimum);
                sldLightValue.Text=string.Format("{0:N1}%", (double)((double)val / (sldLight.Maximum - sldLight.Minimum)) * 100);


            // The old and new values are passed on unchanged, and marking the slider's own event
            // handled stops it bubbling beside LightChanged.
            RoutedPropertyChangedEventArgs<double> x = new RoutedPropertyChangedEventArgs<double>(e.OldValue, e.NewValue, LightChangedEvent);
            this.RaiseEvent(x);
            e.Handled=true;
            
        }

        private void btnLightMoins_Click(object sender, RoutedEventArgs e)
        {
            // Steps down by SmallChange but never below Minimum.
            if (sldLight.Value - sldLight.SmallChange >= sldLight.Minimum) {
                sldLight.Value = sldLight.Value - sldLight.SmallChange;
            }
            else
                sldLight.Value = sldLight.Minimum;
        }

        private void btnLightPlus_Click(object sender, RoutedEventArgs e)
        {
            // Steps up by SmallChange but never above Maximum.
            if (sldLight.Value + sldLight.SmallChange <= sldLight.Maximum) {
                sldLight.Value = sldLight.Value + sldLight.SmallChange;
            } else
                sldLight.Value = sldLight.Maximum;
        }
    }
}
