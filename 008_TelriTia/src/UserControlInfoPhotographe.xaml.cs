/*
 * Fills the shop heading, name, address block and phone from the shared environment when the
 * control loads or the language changes. A missing environment or address blanks all three fields.
 * Any exception goes to the web-service log instead of escaping.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Zenrotix.TelriTia.ServiceClient.Service;

namespace TelriTia
{
    /// <summary>
    /// Shop (photographer) details on the home page: name, postal address and phone, from
    /// App.ENVIRONNEMENT.AdressePhotographe.
    /// </summary>
    public partial class UserControlInfoPhotographe : UserControl
    {
        public UserControlInfoPhotographe()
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
                txtTitre.Text = App.TRANSLATOR.GetTranslation("UserControlInfoPhotographe.Titre");

                // A null App.ENVIRONNEMENT and a null address both lead to the blanking branch, so
                // a reload with no address clears any earlier texts.
                Adresse adr = (App.ENVIRONNEMENT != null) ? App.ENVIRONNEMENT.AdressePhotographe : null;
                if (adr == null)
                {
                    txtLibelle.Text = txtAdresse.Text = txtTelephone.Text = string.Empty;
                    return;
                }

                txtLibelle.Text = adr.Libelle;

                StringBuilder sb = new StringBuilder();
                // Empty parts are skipped, and a newline goes only between kept parts. Postal code
                // and town share one line, trimmed so a missing part leaves no stray space: null
                // CodePostal and Ville "Lyon" gives " Lyon", then "Lyon".
                foreach (string line in new string[] { adr.Rue, adr.ComplementAdresse1, adr.ComplementAdresse2, adr.BoitePostale,
                                                       (adr.CodePostal + " " + adr.Ville).Trim() })
                {
                    if (string.IsNullOrEmpty(line))
                        continue;
                    if (sb.Length > 0)
                        sb.Append(Environment.NewLine);
                    sb.Append(line);
                }
                txtAdresse.Text = sb.ToString();

                // The translated label is added only when a number exists, so no bare label is
                // shown.
                txtTelephone.Text = string.IsNullOrEmpty(adr.Telephone) ? string.Empty
                    : App.TRANSLATOR.GetTranslation("UserControlInfoPhotographe.Telephone") + " " + adr.Telephone;
            }
            catch (Exception exp)
            {
                App.SendExceptionToWebServiceLog(exp);
            }
        }
    }
}
