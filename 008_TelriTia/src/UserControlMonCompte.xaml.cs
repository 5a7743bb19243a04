#region Using Directives

using static Zenrotix.TelriTia.ServiceClient.Service.Tarif;
using System;
using System.Windows;
using System.Windows.Controls;

#endregion

namespace TelriTia
{
    public partial class UserControlMonCompte : UserControl
    {
        #region Variables locales

        /// <summary>
        /// Identification du propriété Compte
        /// </summary>
        public static DependencyProperty CompteProperty = DependencyProperty.Register("Compte", typeof(string), typeof(UserControlMonCompte), new UIPropertyMetadata(null));

        /// <summary>
        /// Identification du propriété DataBienvenue
        /// </summary>
        public static DependencyProperty DataBienvenueProperty = DependencyProperty.Register("DataBienvenue", typeof(string), typeof(UserControlMonCompte), new UIPropertyMetadata(null));

        /// <summary>
        /// Identification du propriété DataSolde
        /// </summary>
        public static DependencyProperty DataSoldeProperty = DependencyProperty.Register("DataSolde", typeof(string), typeof(UserControlMonCompte), new UIPropertyMetadata(null));

        #endregion Variables locales

        #region Routed Event

        /// <summary>
        /// Routed Event CompteUtilisateur
        /// </summary>
        public static readonly RoutedEvent CompteUtilisateurEvent = EventManager.RegisterRoutedEvent("CompteUtilisateur", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UserControlMonCompte));

        /// <summary>
        /// Evénement CompteUtilisateur
        /// </summary>
        public event RoutedEventHandler CompteUtilisateur
        {
            add
            {
                // The event bubbles, so the host screen can handle it on any ancestor element
                // without a reference to this control.
                AddHandler(CompteUtilisateurEvent, value);
            }

            remove
            {
                RemoveHandler(CompteUtilisateurEvent, value);
            }
        }

        #endregion Routed Event

        #region Propriétés

        /// <summary>
        /// Propriété Compte en lecture seule
        /// </summary>
        public string Compte
        {
            get
            {
                return (string)GetValue(CompteProperty);
            }

            private set
            {
                SetValue(CompteProperty, value);
            }
        }

        /// <summary>
        /// Propriété DataBienvenue en lecture seule
        /// </summary>
        public string DataBienvenue
        {
            get
            {
                return (string)GetValue(DataBienvenueProperty);
            }

            private set
            {
                SetValue(DataBienvenueProperty, value);
            }
        }

        /// <summary>
        /// Propriété DataSolde en lecture seule
        /// </summary>
        public string DataSolde
        {
            get
            {
                return (string)GetValue(DataSoldeProperty);
            }

            private set
            {
                SetValue(DataSoldeProperty, value);
            }
        }
        #endregion Propriétés

        #region Constructeur

        /// <summary>
        /// UserControlMonCompte
        /// </summary>
        public UserControlMonCompte()
        {
            InitializeComponent();
        }

        #endregion Constructeur

        #region Propriété à surcharger

        /// <summary>
        /// Interdiction de modifier le Content une fois défini
        /// </summary>
        protected override void OnContentChanged(object oldContent, object newContent)
        {
            // Verification du contenu
            if (oldContent != null)
            {
                // Content may be set once, from null. Any later change throws, including setting
                // it back to null.
                throw new InvalidOperationException("La propriété  Content ne peut pas etre modifiée!");
            }

            // Appel de la base
            base.OnContentChanged(oldContent, newContent);
        }

        #endregion Propriété à surcharger

        #region Méthodes privées

        /// <summary>
        /// Chargement des données du compte de l'utilisateur
        /// </summary>
        private void chargementData()
        {
            // TexblBlock
            TextBlock monTexte;

            // Variable Data
            string dataBienvenue = "";
            string dataSoldeDebut = "";
            string dataSoldeFin = "";

            // Any failure here, such as a missing translation or consumer, is logged and the
            // remaining steps are skipped. Values assigned before the failure stay displayed.
            try
            {
                // Chargement du Content Compte
                this.Compte = App.TRANSLATOR.GetTranslation("UserControlMonCompte.Compte");

                // Récuperation des informations dans la langue du magasin
                dataBienvenue = App.TRANSLATOR.GetTranslation("UserControlMonCompte.DataBienvenue");
                dataSoldeDebut = App.TRANSLATOR.GetTranslation("UserControlMonCompte.DataSoldeDebut");
                dataSoldeFin = App.TRANSLATOR.GetTranslation("UserControlMonCompte.DataSoldeFin");

                // Remplacement par les informations du consommateur
                this.DataBienvenue = dataBienvenue + " " + App.ENVIRONNEMENT.Consommateur.Prenom;
                
                // Verification du type du tarif du consommateur
                if (App.ENVIRONNEMENT.Consommateur.TypeTarif == TypeTarif.pack)
                {
                    // Only pack customers get a balance. For other tariffs DataSolde is null. With
                    // SoldePacks 3 the text is the start text, a space, "3", a space and the end
                    // text.
                    this.DataSolde = dataSoldeDebut + " " + Convert.ToString(App.ENVIRONNEMENT.Consommateur.SoldePacks) + " " + dataSoldeFin;
                }
                else
                {
                    this.DataSolde = null;
                }
                
                // Chargement du TexBlock txtDataBienvenue
                monTexte = (TextBlock)this.Template.FindName("txtDataBienvenue", this);
                // FindName only finds template parts once the template has been applied, which is
                // true by Loaded. Called earlier, it returns null and the resulting exception is
                // logged below.
                monTexte.Text = this.DataBienvenue;

                // Chargement du TexBlock txtDataSolde
                monTexte = (TextBlock)this.Template.FindName("txtDataSolde", this);
                // The two text blocks are set by hand, not bound, so they only change when this
                // method runs again. txtCompte follows Compte on its own through its
                // TemplateBinding.
                monTexte.Text = this.DataSolde;
            }
            catch (Exception exp)
            {
                // Envoi au webservice
                App.SendExceptionToWebServiceLog(exp);
            }
        }

        #endregion Méthodes privées

        #region Méthodes public

        /// <summary>
        /// Retraduction des données du compte de l'utilisateur en fonction du langage
        /// </summary>
        public void Retranslate()
        {
            // The whole load is repeated so that the new language's texts are picked up and the
            // balance is rebuilt.
            chargementData();
        }

        #endregion Méthodes public

        #region Les Events

        /// <summary>
        /// UserControlMonCompte_Loaded
        /// </summary>
        private void UserControlMonCompte_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded fires again each time the control re-enters the visual tree, and every time
            // reloads all texts from the current consumer.
            chargementData();
        }

        /// <summary>
        /// imgCompte_MouseDown
        /// </summary>
        private void imgCompte_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Création du CompteUtilisateur
            RoutedEventArgs compteUtilisateurEvent = new RoutedEventArgs(UserControlMonCompte.CompteUtilisateurEvent);

            // Déclenchement du CompteUtilisateur
            RaiseEvent(compteUtilisateurEvent);
        }
        #endregion Les Events
    }
}
