/*
 * A reusable navigation strip that turns clicks on four buttons into four bubbling routed events:
 * MoveLeft, MoveRight, MoveToHome and MoveToEnd. A parent element can subscribe through the CLR
 * event wrappers or the static RoutedEvent fields. Each Click handler builds a fresh
 * RoutedEventArgs for its own event and raises it from this control, so it travels up the tree. It
 * then marks the original Click as handled, so ancestors see only the named move request and not a
 * generic button click.
 */
using System.Windows;
using System.Windows.Controls;

namespace TelriTia
{
    /// <summary>
    /// Logique d'interaction pour UserControlPositionImage.xaml
    /// </summary>
    public partial class UserControlPositionImage : UserControl
    {
        public UserControlPositionImage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The add and remove accessors keep handlers in the element's routed-event store, so XAML
        /// attributes and code subscriptions end up in the same list.
        /// </summary>
        public event RoutedEventHandler MoveLeft
        {
            add { AddHandler(MoveLeftEvent, value); }
            remove { RemoveHandler(MoveLeftEvent, value); }
        }

        /// <summary>
        /// Registered once for the type with the Bubble strategy, so a handler on any ancestor
        /// receives it unless a handler nearer the source sets Handled.
        /// </summary>
        public static readonly RoutedEvent MoveLeftEvent =
            EventManager.RegisterRoutedEvent("MoveLeft", RoutingStrategy.Bubble,
                typeof(RoutedEventHandler), typeof(UserControlPositionImage));

        public event RoutedEventHandler MoveRight
        {
            add { AddHandler(MoveRightEvent, value); }
            remove { RemoveHandler(MoveRightEvent, value); }
        }

        public static readonly RoutedEvent MoveRightEvent =
            EventManager.RegisterRoutedEvent("MoveRight", RoutingStrategy.Bubble,
                typeof(RoutedEventHandler), typeof(UserControlPositionImage));

        public event RoutedEventHandler MoveToHome
        {
            add { AddHandler(MoveToHomeEvent, value); }
            remove { RemoveHandler(MoveToHomeEvent, value); }
        }

        public static readonly RoutedEvent MoveToHomeEvent =
            EventManager.RegisterRoutedEvent("MoveToHome", RoutingStrategy.Bubble,
                typeof(RoutedEventHandler), typeof(UserControlPositionImage));

        public event RoutedEventHandler MoveToEnd
        {
            add { AddHandler(MoveToEndEvent, value); }
            remove { RemoveHandler(MoveToEndEvent, value); }
        }

        public static readonly RoutedEvent MoveToEndEvent =
            EventManager.RegisterRoutedEvent("MoveToEnd", RoutingStrategy.Bubble,
                typeof(RoutedEventHandler), typeof(UserControlPositionImage));

        private void btnMoveLeft_Click(object sender, RoutedEventArgs e)
        {
            RoutedEventArgs newEventArgs = new RoutedEventArgs(UserControlPositionImage.MoveLeftEvent);

            RaiseEvent(newEventArgs);
            // Setting Handled stops only the button's Click from bubbling past this control; the
            // MoveLeft event raised just before is a separate event and keeps travelling.
            e.Handled = true;
        }

        private void btnMoveRight_Click(object sender, RoutedEventArgs e)
        {
            RoutedEventArgs newEventArgs = new RoutedEventArgs(UserControlPositionImage.MoveRightEvent);

            RaiseEvent(newEventArgs);
            e.Handled = true;
        }

        private void btnMoveHome_Click(object sender, RoutedEventArgs e)
        {
            RoutedEventArgs newEventArgs = new RoutedEventArgs(UserControlPositionImage.MoveToHomeEvent);

            RaiseEvent(newEventArgs);
            e.Handled = true;
        }

        private void btnMoveEnd_Click(object sender, RoutedEventArgs e)
        {
            RoutedEventArgs newEventArgs = new RoutedEventArgs(UserControlPositionImage.MoveToEndEvent);

            RaiseEvent(newEventArgs);
            e.Handled = true;
        }
    }
}
