/*
 * A WPF user control with two buttons, one for adding an image frame and one for adding a text
 * frame, that turns each button click into a bubbling routed event for ancestor elements to
 * handle. It exposes two Boolean dependency properties that default to true. It also has
 * write-only string properties that set each button's tooltip, and a property that reads and
 * writes the text button's enabled state directly.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Zenrotix.TelriTia.Tools
{
    /// <summary>
    /// Logique d'interaction pour UCPageAlbumEffects.xaml
    /// </summary>
    public partial class UCPageAlbumEffects : UserControl
    {
        #region —OVERRIDES —
        /// <summary>
        /// Registered with a default of true, so reading the wrapper before anything is assigned
        /// returns true; binding or styling can target it from XAML.
        /// </summary>
        public static DependencyProperty AddCadreImageEnabledProperty = DependencyProperty.Register("AddCadreImageEnabled", typeof(Boolean), typeof(UCPageAlbumEffects), new PropertyMetadata(true));
        public static DependencyProperty AddCadreTexteEnabledProperty = DependencyProperty.Register("AddCadreTexteEnabled", typeof(Boolean), typeof(UCPageAlbumEffects), new PropertyMetadata(true));

        /// <summary>
        /// Bubble routing carries the event up through the control's ancestors, so a containing
        /// element can handle it without a reference to this control.
        /// </summary>
        public static readonly RoutedEvent AddCadreImageEvent = EventManager.RegisterRoutedEvent("AddCadreImage", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UCPageAlbumEffects));
        public static readonly RoutedEvent AddCadreTexteEvent = EventManager.RegisterRoutedEvent("AddCadreTexte", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UCPageAlbumEffects));

        /// <summary>
        /// The accessors store handlers in the element's routed-event store rather than in a
        /// delegate field, which is what lets RaiseEvent reach them.
        /// </summary>
        public event RoutedEventHandler AddCadreImage
        {
            add { this.AddHandler(AddCadreImageEvent, value); }
            remove { this.RemoveHandler(AddCadreImageEvent, value); }
        }

        public event RoutedEventHandler AddCadreTexte
        {
            add { this.AddHandler(AddCadreTexteEvent, value); }
            remove { this.RemoveHandler(AddCadreTexteEvent, value); }
        }

        public Boolean AddCadreImageEnabled
        {
            get
            {
                return (Boolean)this.GetValue(AddCadreImageEnabledProperty);
            }
            set
            {
                // The current boxed value is compared first, so assigning a value equal to the
                // current one skips SetValue entirely.
                if (!this.GetValue(AddCadreImageEnabledProperty).Equals(value))
                {
                    this.SetValue(AddCadreImageEnabledProperty, value);
                }
            }
        }

        public Boolean AddCadreTexteEnabled
        {
            get
            {
                return (Boolean)this.GetValue(AddCadreTexteEnabledProperty);
            }
            set
            {
                if (!this.GetValue(AddCadreTexteEnabledProperty).Equals(value))
                {
                    this.SetValue(AddCadreTexteEnabledProperty, value);
                }
            }
        }
        #endregion

        public UCPageAlbumEffects()
        {
            InitializeComponent();
        }

        private void btnAjouterCadreImage_Click(object sender, RoutedEventArgs e)
        {
            // A new args object tied to this control's event is needed because the click args
            // identify the button's Click event instead.
            RoutedEventArgs newEventArgs = new RoutedEventArgs(UCPageAlbumEffects.AddCadreImageEvent);
            RaiseEvent(newEventArgs);
        }

        private void btnAjouterCadreTexte_Click(object sender, RoutedEventArgs e)
        {
            RoutedEventArgs newEventArgs = new RoutedEventArgs(UCPageAlbumEffects.AddCadreTexteEvent);
            RaiseEvent(newEventArgs);
        }

        public string TexteAddCadreImage
        {
            // There is no getter: the text goes straight to the button's tooltip.
            set { btnAjouterCadreImage.ToolTip = value; }
        }

        public string TexteAddCadreTexte
        {
            set { btnAjouterCadreTexte.ToolTip = value; }
        }

        public Boolean AddCadreImagePossible
        {
            get { return false; }
            set { }
        }

        public Boolean AddCadreTextePossible
        {
            // Reads and writes the button's IsEnabled directly, independent of the
            // AddCadreTexteEnabled dependency property.
            get { return btnAjouterCadreTexte.IsEnabled; }
            set { btnAjouterCadreTexte.IsEnabled = value; }
        }
    }
}
