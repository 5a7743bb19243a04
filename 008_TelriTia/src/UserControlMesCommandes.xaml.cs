using System;
using System.Windows;
using System.Windows.Controls;

namespace TelriTia
{
    /// <summary>
    /// "My orders" on the home page: the consumer's last orders
    /// (App.ENVIRONNEMENT.DernieresCommandes, loaded through GetConsumerLastOrders).
    /// </summary>
    public partial class UserControlMesCommandes : UserControl
    {
        public UserControlMesCommandes()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            chargementData();
        }

        /// <summary>
        /// Reloads the texts in the current language and the order list.
        /// </summary>
        public void Retranslate()
        {
            chargementData();
        }

        private void chargementData()
        {
            try
            {
                txtTitre.Text = App.TRANSLATOR.GetTranslation("UserControlMesCommandes.Titre");
                colDate.Header = App.TRANSLATOR.GetTranslation("UserControlMesCommandes.Date");
                colNumero.Header = App.TRANSLATOR.GetTranslation("UserControlMesCommandes.Numero");
                colStatut.Header = App.TRANSLATOR.GetTranslation("UserControlMesCommandes.Statut");

                lstCommandes.ItemsSource = (App.ENVIRONNEMENT != null) ? App.ENVIRONNEMENT.DernieresCommandes : null;
            }
            catch (Exception exp)
            {
                App.SendExceptionToWebServiceLog(exp);
            }
        }
    }
}
