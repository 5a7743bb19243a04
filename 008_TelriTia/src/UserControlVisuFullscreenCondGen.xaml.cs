using System;
using System.Windows;
using System.Windows.Controls;

namespace TelriTia
{
    /// <summary>
    /// Interaction logic for UserControlVisuFullscreenCondGen.xaml
    /// </summary>
    public partial class UserControlVisuFullscreenCondGen : UserControl
    {
        /// <summary>
        /// Identifie la propriété de dépendance <see cref="TitreProperty"/>.
        /// </summary>
        public static DependencyProperty TitreProperty =
        DependencyProperty.Register("TitleCGs", typeof(string), typeof(UserControlVisuFullscreenCondGen), new UIPropertyMetadata(null));

        /// <summary>
        /// Identifie la propriété de dépendance <see cref="DataMessageProperty"/>.
        /// </summary>
        public static DependencyProperty DataMessageProperty =
        DependencyProperty.Register("DataCGs", typeof(string), typeof(UserControlVisuFullscreenCondGen), new UIPropertyMetadata(null));

        /// <summary>
        /// Identifie l'événement de routage <see cref="CloseEvent"/>.
        /// </summary>
        public static readonly RoutedEvent CloseEvent = EventManager.RegisterRoutedEvent("Close", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UserControlVisuFullscreenCondGen));

        /// <summary>
        /// Se produit lors d'un click sur le bouton fermer.
        /// </summary>
        public event RoutedEventHandler Close
        {
            // Handlers go through the routed event system, so a parent can also listen for Close
            // with attached syntax and not hold a reference to this control.
            add { AddHandler(CloseEvent, value); }
            remove { RemoveHandler(CloseEvent, value); }
        }

        /// <summary>
        /// Obtient ou définit les données (CGS) à afficher.
        /// </summary>
        public string DataMessage
        {
            get { return (string)GetValue(DataMessageProperty); }

            private set { SetValue(DataMessageProperty, value); }
        }

        /// <summary>
        /// Obtient ou définit les titres à afficher.
        /// </summary>
        public string Titre
        {
            get { return (string)GetValue(TitreProperty); }

            private set { SetValue(TitreProperty, value); }
        }

        /// <summary>
        /// Initialise une nouvelle instance de la classe <see cref="UserControlVisuFullscreenCondGen "/>.
        /// </summary>
        public UserControlVisuFullscreenCondGen()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chargement des données.
        /// </summary>
        private void ChargementData()
        {
            // Any failure is logged and swallowed. The view still opens with whatever was set
            // before the exception.
            try
            {
                // The title is set first. If the translation lookup throws, the terms are not
                // loaded on this pass.
                this.Titre = App.TRANSLATOR.GetTranslation("UserControlCondGen.Title");
                //on récupère les CGS de l'environnement
                if (App.ENVIRONNEMENT.Cgs != null)
                {
                    // With no terms in the environment, DataMessage keeps its previous value (null
                    // on first load), so the text area stays empty.
                    this.DataMessage = App.ENVIRONNEMENT.Cgs;
                }       
            }
            catch (Exception exc)
            {
                App.SendExceptionToWebServiceLog(exc);
            } 
        }

        /// <summary>
        /// Click sur le bouton fermer.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // This control hides nothing itself. Closing is left to whoever handles the bubbling
            // Close event, with this control as the source.
            RoutedEventArgs newEventArgs = new RoutedEventArgs(UserControlVisuFullscreenCondGen.CloseEvent);
            RaiseEvent(newEventArgs);
        }

        /// <summary>
        /// Chargement du user control.
        /// </summary>
        private void UserControlVisuFullscreenCondGen_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire again each time the control is put back in the visual tree, so title
            // and terms are re-read on every display.
            ChargementData();
        }

    }

}
