using System;
using System.Windows;
using System.Windows.Controls;
using Zenrotix.TelriTia.ServiceClient.Service;

namespace TelriTia
{
    /// <summary>
    /// "My messages" on the home page: the photographer's message to the consumer
    /// (App.ENVIRONNEMENT.Message, loaded by App.LoadData through GetConsumerMessages).
    /// </summary>
    public partial class UserControlMaMessagerie : UserControl
    {
        public UserControlMaMessagerie()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            chargementData();
        }

        /// <summary>
        /// Reloads the texts in the current language.
        /// </summary>
        public void Retranslate()
        {
            chargementData();
        }

        private void chargementData()
        {
            try
            {
                txtTitre.Text = App.TRANSLATOR.GetTranslation("UserControlMaMessagerie.Titre");

                MessagePhotographe msg = (App.ENVIRONNEMENT != null) ? App.ENVIRONNEMENT.Message : null;
                txtMessage.Text = (msg != null && !string.IsNullOrEmpty(msg.Texte))
                    ? msg.Texte
                    : App.TRANSLATOR.GetTranslation("UserControlMaMessagerie.AucunMessage");
            }
            catch (Exception exp)
            {
                App.SendExceptionToWebServiceLog(exp);
            }
        }
    }
}
