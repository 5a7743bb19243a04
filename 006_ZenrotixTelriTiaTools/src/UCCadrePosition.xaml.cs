/*
 * Turns clicks on four arrow buttons into the bubbling routed events MoveUp, MoveDown, MoveLeft
 * and MoveRight, and raises MoveDone from the mouse-release and key-release handlers. Tooltip
 * texts come in through write-only properties, and Translate passes the whole control to WpfUtil.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Zenrotix.Tools;

namespace Zenrotix.TelriTia.Tools
{
    /// <summary>
    /// Pavé de déplacement du cadre sélectionné: a held arrow repeats its Move event, and MoveDone
    /// comes once when it is released.
    /// </summary>
    public partial class UCCadrePosition : UserControl
    {
        /// <summary>
        /// All five events bubble, so a parent element can listen for them without holding a
        /// reference to this control.
        /// </summary>
        public static readonly RoutedEvent MoveUpEvent = EventManager.RegisterRoutedEvent("MoveUp", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UCCadrePosition));
        public static readonly RoutedEvent MoveDownEvent = EventManager.RegisterRoutedEvent("MoveDown", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UCCadrePosition));
        public static readonly RoutedEvent MoveLeftEvent = EventManager.RegisterRoutedEvent("MoveLeft", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UCCadrePosition));
        public static readonly RoutedEvent MoveRightEvent = EventManager.RegisterRoutedEvent("MoveRight", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UCCadrePosition));
        public static readonly RoutedEvent MoveDoneEvent = EventManager.RegisterRoutedEvent("MoveDone", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UCCadrePosition));

        public event RoutedEventHandler MoveUp
        {
            add { AddHandler(MoveUpEvent, value); }
            remove { RemoveHandler(MoveUpEvent, value); }
        }

        public event RoutedEventHandler MoveDown
        {
            add { AddHandler(MoveDownEvent, value); }
            remove { RemoveHandler(MoveDownEvent, value); }
        }

        public event RoutedEventHandler MoveLeft
        {
            add { AddHandler(MoveLeftEvent, value); }
            remove { RemoveHandler(MoveLeftEvent, value); }
        }

        public event RoutedEventHandler MoveRight
        {
            add { AddHandler(MoveRightEvent, value); }
            remove { RemoveHandler(MoveRightEvent, value); }
        }

        /// <summary>
        /// MoveDone carries a plain RoutedEventArgs with no direction; a listener that needs to
        /// know which move was last must remember it from the Move events.
        /// </summary>
        public event RoutedEventHandler MoveDone
        {
            add { AddHandler(MoveDoneEvent, value); }
            remove { RemoveHandler(MoveDoneEvent, value); }
        }

        public UCCadrePosition()
        {
            // The buttons used by the tooltip setters and click handlers are created by this call.
            InitializeComponent();
        }

        /// <summary>
        /// Texte des tooltip des boutons
        /// </summary>
        public string TexteMoveUp
        {
            // There is no getter; the current text can be read from the button's ToolTip.
            set { btnMoveUp.ToolTip = value; }
        }

        public string TexteMoveDown
        {
            set { btnMoveDown.ToolTip = value; }
        }

        public string TexteMoveLeft
        {
            set { btnMoveLeft.ToolTip = value; }
        }

        public string TexteMoveRight
        {
            set { btnMoveRight.ToolTip = value; }
        }

        public void Translate(Translator translator)
        {
            // Translation is done by WpfUtil with this control as the root; which texts change is
            // decided there.
            WpfUtil.Translate(this, translator);
        }

        private void btnMoveUp_Click(object sender, RoutedEventArgs e)
        {
            // RaiseEvent sets this control as the Source, because these args are built without
            // one.
            RaiseEvent(new RoutedEventArgs(MoveUpEvent));
        }

        private void btnMoveDown_Click(object sender, RoutedEventArgs e)
        {
            RaiseEvent(new RoutedEventArgs(MoveDownEvent));
        }

        private void btnMoveLeft_Click(object sender, RoutedEventArgs e)
        {
            RaiseEvent(new RoutedEventArgs(MoveLeftEvent));
        }

        private void btnMoveRight_Click(object sender, RoutedEventArgs e)
        {
            RaiseEvent(new RoutedEventArgs(MoveRightEvent));
        }

        /// <summary>
        /// A RepeatButton clicks on press and while held, not on release, so MoveDone follows the
        /// last Move.
        /// </summary>
        private void btnMove_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Raised on every left-button release that reaches this handler, whether or not a Move
            // came before, so MoveDone handlers must accept a MoveDone with no move.
            RaiseEvent(new RoutedEventArgs(MoveDoneEvent));
        }

        private void btnMove_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // There is no check on the key, so releasing any key here raises MoveDone, a modifier
            // such as Shift included.
            RaiseEvent(new RoutedEventArgs(MoveDoneEvent));
        }
    }
}
