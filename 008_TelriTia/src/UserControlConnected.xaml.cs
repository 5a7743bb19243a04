/*
 * Shows the application's connection status. When the control loads, or when Retranslate is
 * called, it reads the global App.CONNECTED flag, sets the Connection text from the translator,
 * and shows one of two images while collapsing the other. Any exception along the way is passed to
 * App.SendExceptionToWebServiceLog instead of propagating. The control's content may be set only
 * while it is still empty.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace TelriTia
{
    /// <summary>
    /// Logique d'interaction pour UserControlConnected.xaml
    /// </summary>
    public partial class UserControlConnected : UserControl
    {
        #region Variables locales
        /// <summary>
        /// Copy of App.CONNECTED taken at the last refresh; it is read only inside chargementData.
        /// </summary>
        private bool _isConnected;
        #endregion Variables locales

        #region Propriétés de dépendance
        /// <summary>
        /// Translated status text, held in a dependency property so bindings follow its changes;
        /// only chargementData sets it, through the private setter.
        /// </summary>
        public string Connection
        {
            get { return (string)GetValue(ConnectionProperty); }
            private set { SetValue(ConnectionProperty, value); }
        }
        public static DependencyProperty ConnectionProperty =
            DependencyProperty.Register("Connection", typeof(string), typeof(UserControlConnected),
            new UIPropertyMetadata(null));
        #endregion Propriétés de dépendance

        #region Constructeur
        public UserControlConnected()
        {
            InitializeComponent();
        }
        #endregion Constructeur

        /// <summary>
        /// Méhode intercepatnt l'évènement du modfication du contenu du control
        /// </summary>
        /// <param name="oldContent">object</param>
        /// <param name="newContent">object</param>
        protected override void OnContentChanged(object oldContent, object newContent)
        {
            // Once content is non-null, any further change, clearing it included, throws; only the
            // first assignment from empty reaches the base class.
            if (oldContent != null)
            {
                throw new InvalidOperationException("La propriété  Content ne peut pas etre modifiée!");
            }
            base.OnContentChanged(oldContent, newContent);        
        }

        #region Méthodes privées
        /// <summary>
        /// Méthode pernmettant d'alimenter la zone de status de connexion
        /// </summary>
        private void chargementData()
        {
            try
            {
                //Si la variable de connexion est defini comme connectée, on indique en connecté
                _isConnected = App.CONNECTED;
                if (_isConnected)
                {
                    Connection = App.TRANSLATOR.GetTranslation("UserControlConnected.Connection");

                    // Each branch shows one image and collapses the other, so only one is visible
                    // after a refresh that completes.
                    imgConnection.Visibility = Visibility.Visible;
                    imgDeConnection.Visibility = Visibility.Collapsed;
                }
                else
                {
                    //Sinon on indque que l'on est déconnecté
                    if (App.TRANSLATOR != null)
                        Connection = App.TRANSLATOR.GetTranslation("UserControlConnected.DeConnection");
                    imgConnection.Visibility = Visibility.Collapsed;
                    imgDeConnection.Visibility = Visibility.Visible;
                }
            }
            catch (Exception ex)
            {
                App.SendExceptionToWebServiceLog(ex);
            }
        }
        #endregion Méthodes privées

        #region Méthodes publiques      
        /// <summary>
        /// Re-reads both the connection flag and the translated text, so a host can call it after
        /// the language or the connection state changes.
        /// </summary>
        public void Retranslate()
        {
            chargementData();            
        }
        #endregion

        #region Evenements du control

        /// <summary>
        /// Evènement de chargement
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">RoutedEventArgs</param>
        private void UserControlConnected_Loaded(object sender, RoutedEventArgs e)
        {
            chargementData();
        }
        #endregion Evenement du control
    }
}
