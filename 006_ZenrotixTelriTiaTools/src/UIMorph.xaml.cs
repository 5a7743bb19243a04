using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Zenrotix.TelriTia.Tools
{
    /// <summary>
    /// Logique d'interaction pour UIMorph.xaml
    /// </summary>
    public partial class UIMorph : UserControl
    {
        // Evènement publié à l'utilisation du bouton Supprimer
        public static readonly System.Windows.RoutedEvent DeleteEvent
            = System.Windows.EventManager.RegisterRoutedEvent("Delete",
            System.Windows.RoutingStrategy.Bubble,
            typeof(System.Windows.RoutedEventHandler),
            typeof(UIMorph));

        public event System.Windows.RoutedEventHandler Delete
        {
            add { AddHandler(DeleteEvent, value); }
            remove { RemoveHandler(DeleteEvent, value); }
        }

        // Evènement publié à l'utilisation du bouton Close
        public static readonly System.Windows.RoutedEvent CloseEvent
            = System.Windows.EventManager.RegisterRoutedEvent("Close",
            System.Windows.RoutingStrategy.Bubble,
            typeof(System.Windows.RoutedEventHandler),
            typeof(UIMorph));

        public event System.Windows.RoutedEventHandler Close
        {
            add { AddHandler(CloseEvent, value); }
            remove { RemoveHandler(CloseEvent, value); }
        }

        // Evènement publié à l'utilisation d'une rotation
        public static readonly System.Windows.RoutedEvent RotationDoneEvent
            = System.Windows.EventManager.RegisterRoutedEvent("RotationDone",
            System.Windows.RoutingStrategy.Bubble,
            typeof(System.Windows.RoutedEventHandler),
            typeof(UIMorph));

        public event System.Windows.RoutedEventHandler RotationDone
        {
            add { AddHandler(RotationDoneEvent, value); }
            remove { RemoveHandler(RotationDoneEvent, value); }
        }


        ToolMorph _morph;

        public UIMorph()
        {
            this.InitializeComponent();
            _morph = null;
        }

        public string TexteRotation90Gauche { set { btnRotate90G.ToolTip = value; } }
        public string TexteRotation90Droite { set { btnRotate90D.ToolTip = value; } }
        public string TexteNoirEtBlanc { set { btnNoirBlanc.ToolTip = value; } }
        public string TexteSepia { set { btnSepia.ToolTip = value; } }
        public string TexteAnnulerEffet { set { btnAnnuler.ToolTip = value; } }
        public string TexteSupprimer { set { btnSupprimer.ToolTip = value; } }

        public bool SuppressionPossible { get { return btnSupprimer.IsEnabled; } set { btnSupprimer.IsEnabled = value; } }
        /// <summary>
        /// Hidden, unlike Collapsed, keeps the button's space, so the Auto column keeps its width
        /// and the other buttons do not shift.
        /// </summary>
        public bool ClosePossible { get { return btnClose.Visibility == Visibility.Visible; } set { btnClose.Visibility = value ? Visibility.Visible : Visibility.Hidden; } }
        public bool EffectsPossible
        {
            set
            {
                // This also sets both rotation buttons, so it overrides any earlier
                // RotationPossible value. The effect and undo buttons stay disabled while no
                // ToolMorph is attached, even when the value is true.
                btnNoirBlanc.IsEnabled = value && _morph != null && !_morph.NoirEtBlanc;
                btnSepia.IsEnabled = value && _morph != null && !_morph.Sepia;
                btnRotate90D.IsEnabled = value;
                btnRotate90G.IsEnabled = value;
                btnAnnuler.IsEnabled = value && _morph != null && !_morph.HistoriqueEstVide;
            }
        }

        public bool RotationPossible
        {
            // Reads only the right button. The setter always keeps both rotation buttons equal.
            get { return btnRotate90D.IsEnabled; }
            set
            {
                btnRotate90D.IsEnabled = value;
                btnRotate90G.IsEnabled = value;
            }
        }

        public bool RotationVisible
        {
            get { return btnRotate90D.Visibility == Visibility.Visible; }
            set
            {
                btnRotate90D.Visibility = value ? Visibility.Visible : Visibility.Hidden;
                btnRotate90G.Visibility = value ? Visibility.Visible : Visibility.Hidden;
            }
        }

        // la BitmapSource de base qu'on peut rectifier, ajouter un effet ActionEffet... Attention on ne sauvegarde pas la source initiale !
        public void InitialiseMorph(System.Windows.Media.Imaging.BitmapFrame bmf, bool bHistorique)
        {
            // The buttons keep their previous enabled state here; setting EffectsPossible
            // afterwards recomputes them from the new ToolMorph.
            _morph = new ToolMorph(bmf);
            _morph.Historique = bHistorique;
        }

        public void InitialiseMorph(ToolMorph tlm, bool bHistorique)
        {
            _morph = tlm;
            // Precondition: tlm must not be null. Button states are taken from its current flags,
            // so an image that already has sepia keeps the Sepia button disabled.
            btnAnnuler.IsEnabled = !_morph.HistoriqueEstVide;
            btnNoirBlanc.IsEnabled = !_morph.NoirEtBlanc;
            btnSepia.IsEnabled = !_morph.Sepia;
        }

        // suppression de la reférence de la BitmapSource de base de la classe ToolMorph contenue
        public void RemoveBindingMorph()
        {
            // After this, every image button click returns early. Enabled states are left as they
            // are.
            _morph = null;
        }

        // traitements des boutons

        private void btnClose_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The Click is not marked handled, so it keeps bubbling next to Close. Delete works
            // the same way.
            System.Windows.RoutedEventArgs routedEventArgs = new System.Windows.RoutedEventArgs(CloseEvent);
            RaiseEvent(routedEventArgs);
        }

        private void btnRotate90G_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // With no image the click is ignored: no rotation, no RotationDone, and the Click
            // keeps bubbling because Handled is not set.
            if (_morph == null || _morph.ImageActuelle == null)
                return;

            // on effectue la rotation
            _morph.Rotation270();
            if (_morph.Historique)
                btnAnnuler.IsEnabled = true; // il sera possible d'annuler les derniers effets !

            // on casse le bouillonage du RoutedEvent
            e.Handled = true;

            // déclaration de l'évènement 
            System.Windows.RoutedEventArgs routedEventArgs = new System.Windows.RoutedEventArgs(RotationDoneEvent);
            RaiseEvent(routedEventArgs);
        }

        private void btnRotate90D_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (_morph == null || _morph.ImageActuelle == null)
                return;

            // on effectue la rotation
            _morph.Rotation90();
            if (_morph.Historique)
                btnAnnuler.IsEnabled = true; // il sera possible d'annuler les derniers effets !

            // on casse le bouillonage du RoutedEvent
            e.Handled = true;

            // déclaration de l'évènement 
            System.Windows.RoutedEventArgs routedEventArgs = new System.Windows.RoutedEventArgs(RotationDoneEvent);
            RaiseEvent(routedEventArgs);
        }

        private void btnNoirBlanc_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (_morph == null || _morph.ImageActuelle == null)
                return;

            // on effectue le traitement
            _morph.AppliquerNoirEtBlanc();
            if (_morph.Historique)
                btnAnnuler.IsEnabled = true;  // il sera possible d'annuler les derniers effets !
            // Disabled once the effect is on, so it cannot be applied twice. Undo re-enables it.
            btnNoirBlanc.IsEnabled = !_morph.NoirEtBlanc;

            // on casse le bouillonage du RoutedEvent
            e.Handled = true;
        }

        private void btnSepia_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (_morph == null || _morph.ImageActuelle == null)
                return;

            // on effectue le traitement
            _morph.AppliquerSepia();
            if (_morph.Historique)
                btnAnnuler.IsEnabled = true;  // il sera possible d'annuler les derniers effets !
            btnSepia.IsEnabled = !_morph.Sepia;

            // on casse le bouillonage du RoutedEvent
            e.Handled = true;
        }

        private void btnAnnuler_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (_morph == null || _morph.ImageActuelle == null)
            {
                btnAnnuler.IsEnabled = false;
                return;
            }

            // Undo works only when history is on and not empty. Otherwise the button turns itself
            // off.
            if (!_morph.Historique || _morph.HistoriqueEstVide)
            {
                // pas de gestion d'historique ou historique vide => pas de cancel possible
                btnAnnuler.IsEnabled = false;
                return;
            }

            // on effectue le traitement
            _morph.AnnulerDernierEffet();
            // The undone step may have been either colour effect or a rotation, so all three
            // buttons are refreshed from the ToolMorph.
            btnAnnuler.IsEnabled = !_morph.HistoriqueEstVide;
            btnNoirBlanc.IsEnabled = !_morph.NoirEtBlanc;
            btnSepia.IsEnabled = !_morph.Sepia;

            // on casse le bouillonage du RoutedEvent
            e.Handled = true;
        }

        // traitements des évènements perso

        private void btnSupprimer_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            System.Windows.RoutedEventArgs routedEventArgs = new System.Windows.RoutedEventArgs(DeleteEvent);
            RaiseEvent(routedEventArgs);
        }
    }
}
