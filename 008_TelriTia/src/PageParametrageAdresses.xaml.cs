/*
 * Lets the user edit the consumer's identity, home address and an optional separate billing
 * address, all held in App.ENVIRONNEMENT. When the page loads, chargeChamps translates the
 * captions and fills the fields from the environment, and the checkbox shows or hides the billing
 * grid. On validation, btnValider_Click builds new Consommateur and Adresse objects seeded from
 * the stored entities and overlaid with the field values, then checks the input. It then calls the
 * service client to modify, add or delete records. Only when every call succeeds are the new
 * objects copied back into the environment, which is saved before HomeEvent is raised.
 */
using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.TelriTia.Tools;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Text.RegularExpressions;

namespace TelriTia
{
    /// <summary>
    /// Logique d'interaction pour PageParametrageAdresses.xaml
    /// </summary>
    public partial class PageParametrageAdresses : Page
    {
        /// <summary>
        /// Only builds the XAML tree; the fields are filled later by chargeChamps, called from the
        /// Loaded handler.
        /// </summary>
        public PageParametrageAdresses()
        {
            InitializeComponent();
        }
                
        //================================================================//
        #region Methodes

        /// <summary>
        /// Chargement des champs de la page
        /// </summary>
        private void chargeChamps()
        {
            // Any exception while translating or filling is sent to the log web service and
            // swallowed, so the page stays open with whatever was filled before the failure.
            try
            {
                Title = App.TRANSLATOR.GetTranslation("PageParametrageAdresses.TitreFenetre");
                lbltitre.Content = App.TRANSLATOR.GetTranslation("PageParametrageAdresses.Titre");
                lblCivilite.Content = App.TRANSLATOR.GetTranslation("PageParametrageAdresses.Civilite");
                lblNom.Content = App.TRANSLATOR.GetTranslation("PageParametrageAdresses.Nom");
                lblPrenom.Content = App.TRANSLATOR.GetTranslation("PageParametrageAdresses.Prenom");
                lblEmail.Content = App.TRANSLATOR.GetTranslation("PageParametrageAdresses.Email");
                lblDomDiffFact.Text = App.TRANSLATOR.GetTranslation("PageParametrageAdresses.AdressefactDiff");
                lblTitreAdressePrincipale.Content = App.TRANSLATOR.GetTranslation("PageParametrageAdresses.AdressePrincipale");
                // The address captions reuse keys from the PageRecapCommandeAlbum section, so
                // changing those translations changes both pages.
                lblNomPrenom.Content = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.NomPrenom");
                lblLigne1.Content = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.Ligne1");
                lblLigne2.Content = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.Ligne2");
                lblLigne3.Content = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.Ligne3");
                lblBP.Content = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.BP");
                lblCodePostal.Content = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.CodePostal");
                lblVille.Content = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.Ville");
                lblPays.Content = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.Pays");
                lblTelephone.Content = App.TRANSLATOR.GetTranslation("PageParametrageAdresses.Telephone");
                lblMessageAdresseFact.Text = App.TRANSLATOR.GetTranslation("PageParametrageAdresses.MsgAdresseFact");
                lblTitreAdresseFacturation.Content = App.TRANSLATOR.GetTranslation("PageParametrageAdresses.AdresseFacturation");
                lblNomPrenomFact.Content = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.NomPrenom");
                lblLigne1Fact.Content = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.Ligne1");
                lblLigne2Fact.Content = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.Ligne2");
                lblLigne3Fact.Content = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.Ligne3");
                lblBPFact.Content = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.BP");
                lblCodePostalFact.Content = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.CodePostal");
                lblVilleFact.Content = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.Ville");
                lblPaysFact.Content = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.Pays");
                lblTelephoneFact.Content = App.TRANSLATOR.GetTranslation("PageParametrageAdresses.Telephone");
                btnAnnuler.Content = App.TRANSLATOR.GetTranslation("btnAnnuler");
                btnValider.Content = App.TRANSLATOR.GetTranslation("btnValider");

                // chargement de la civilité
                cboCivilite.Items.Insert(0, App.TRANSLATOR.GetTranslation("PageParametrageAdresses.Civilite.Select"));
                cboCivilite.Items.Insert(1, App.TRANSLATOR.GetTranslation("Civilite.Madame"));
                cboCivilite.Items.Insert(2, App.TRANSLATOR.GetTranslation("Civilite.Monsieur"));
                cboCivilite.Items.Insert(3, App.TRANSLATOR.GetTranslation("Civilite.Mademoiselle"));
                // The placeholder sits at index 0 and the three titles at 1 to 3, and the stored
                // Civilite is used directly as the index. majConsommateur writes SelectedIndex
                // back, so the insert order is also the stored encoding, and 0 means no title was
                // chosen.
                cboCivilite.SelectedIndex = App.ENVIRONNEMENT.Consommateur.Civilite;

                txtNom.Text = App.ENVIRONNEMENT.Consommateur.Nom;
                txtPrenom.Text = App.ENVIRONNEMENT.Consommateur.Prenom;
                txtEmail.Text = App.ENVIRONNEMENT.Consommateur.Email;

                txtNomPrenomDom.Text = App.ENVIRONNEMENT.AdresseDomicile.Identite;
                txtLigne1Dom.Text = App.ENVIRONNEMENT.AdresseDomicile.Rue;
                txtLigne2Dom.Text = App.ENVIRONNEMENT.AdresseDomicile.ComplementAdresse1;
                txtLigne3Dom.Text = App.ENVIRONNEMENT.AdresseDomicile.ComplementAdresse2;
                txtBPDom.Text = App.ENVIRONNEMENT.AdresseDomicile.BoitePostale;
                txtCodePostalDom.Text = App.ENVIRONNEMENT.AdresseDomicile.CodePostal;
                txtVilleDom.Text = App.ENVIRONNEMENT.AdresseDomicile.Ville;
                txtPaysDom.Text = App.ENVIRONNEMENT.AdresseDomicile.Pays;
                txtTelephoneDom.Text = App.ENVIRONNEMENT.AdresseDomicile.Telephone;

                // The billing fields are filled only when the consumer has a positive billing id
                // and a local billing entity exists. An id of 0, or the -1 written when the
                // billing address is deleted, leaves the fields empty and the box unchecked.
                if (App.ENVIRONNEMENT.Consommateur.AdresseFacturationId > 0
                    && App.ENVIRONNEMENT.AdresseFacturation != null)
                {
                    txtNomPrenomFact.Text = App.ENVIRONNEMENT.AdresseFacturation.Identite;
                    txtLigne1Fact.Text = App.ENVIRONNEMENT.AdresseFacturation.Rue;
                    txtLigne2Fact.Text = App.ENVIRONNEMENT.AdresseFacturation.ComplementAdresse1;
                    txtLigne3Fact.Text = App.ENVIRONNEMENT.AdresseFacturation.ComplementAdresse2;
                    txtBPFact.Text = App.ENVIRONNEMENT.AdresseFacturation.BoitePostale;
                    txtCodePostalFact.Text = App.ENVIRONNEMENT.AdresseFacturation.CodePostal;
                    txtVilleFact.Text = App.ENVIRONNEMENT.AdresseFacturation.Ville;
                    txtPaysFact.Text = App.ENVIRONNEMENT.AdresseFacturation.Pays;
                    txtTelephoneFact.Text = App.ENVIRONNEMENT.AdresseFacturation.Telephone;
                    chkDomDiffFact.IsChecked = true;
                    // Setting IsChecked from code does not raise the Click event, so the grid
                    // visibility has to be set explicitly here.
                    enableFacturation();
                }
                else
                {
                    chkDomDiffFact.IsChecked = false;
                    disableFacturation();
                }
            }
            catch (Exception exc)
            {
                App.SendExceptionToWebServiceLog(exc);
            }
        }
        
        /// <summary>
        /// Vérification des données saisies
        /// </summary>
        private bool validationDonnees()
        {
            //Verification de l'email
            Regex expMail = new Regex("^[a-zA-Z0-9_.-]+@{1}[a-z1-Z0-9_.-]{2,}\\.[a-zA-Z0-9_.-]{2,4}$");

            // Checks run in order and stop at the first failure, so the user sees one message at a
            // time. The surname is required, and focus is moved to the faulty field.
            if (txtNom.Text.Length == 0)
            {
                MessageBox.Show(App.TRANSLATOR.GetTranslation("PageParametrageAdresses.ErreurMsg"));
                txtNom.Focus();
                return false;
            }
            if (txtEmail.Text != ""
                && !expMail.IsMatch(txtEmail.Text.ToString()))
            {
                MessageBox.Show(App.TRANSLATOR.GetTranslation("PageParametrageAdresses.ErreurEmail"));
                txtEmail.Focus();
                return false;
            }
            if (txtNomPrenomDom.Text.Length == 0
                || txtLigne1Dom.Text.Length == 0
                || txtCodePostalDom.Text.Length == 0
                || txtVilleDom.Text.Length == 0
                || txtPaysDom.Text.Length == 0)
            {
                // The five caption texts are passed as format arguments, so the translated message
                // can name the required home-address fields in the current language.
                MessageBox.Show(String.Format(App.TRANSLATOR.GetTranslation("PageParametrageAdresses.ErreurChampsObligatoires"),
                    lblNomPrenom.Content, lblLigne1.Content, lblCodePostal.Content, lblVille.Content, lblPays.Content));                                    
                return false;
            }
            // The billing fields are always tested, but a gap is reported only when the box is
            // checked. With the box unchecked, empty billing fields pass.
            if (txtNomPrenomFact.Text.Length == 0
                || txtLigne1Fact.Text.Length == 0
                || txtCodePostalFact.Text.Length == 0
                || txtVilleFact.Text.Length == 0
                || txtPaysFact.Text.Length == 0)
            {
                if (chkDomDiffFact.IsChecked == true)
                {
                    MessageBox.Show(String.Format(App.TRANSLATOR.GetTranslation("PageParametrageAdresses.ErreurChampsObligatoires"),
                        lblNomPrenomFact.Content, lblLigne1Fact.Content, lblCodePostalFact.Content, lblVilleFact.Content, lblPaysFact.Content));
                     return false;
                 }
             }
             return true;
         }

        /// <summary>
        /// Desactivation de la facturation (labels et valeurs)
        /// </summary>
        private void disableFacturation()
        {
            // Hidden rather than Collapsed keeps the grid's layout space reserved, and the
            // explanatory message shows in its place.
            lblMessageAdresseFact.Visibility = Visibility.Visible;
            gridAdrFact.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Activation de la facturation (labels et valeurs)
        /// </summary>
        private void enableFacturation()
        {
            // This reverses disableFacturation, so either method can be called in any order to
            // match the checkbox state.
            lblMessageAdresseFact.Visibility = Visibility.Hidden;
            gridAdrFact.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// MAJ de l'entité adresse du domicile
        /// </summary>
        private void majDomicile(Adresse adrDom)
        {
            // adrDom is seeded from the stored home address through Copy, using the same argument
            // order as the write-back at the end of btnValider_Click. This keeps properties that
            // have no field on the page.
            if (App.ENVIRONNEMENT.AdresseDomicile != null)
            {
                App.ENVIRONNEMENT.Copy(App.ENVIRONNEMENT.AdresseDomicile, adrDom);
            }
            // The type code is set after the copy, so it always replaces whatever type the stored
            // address had.
            adrDom.Type = "COUR";
            // The stored id is kept so that ModifyAddress targets the existing record. Without a
            // stored address, adrDom keeps its own id.
            adrDom.Id = App.ENVIRONNEMENT.AdresseDomicile != null ? App.ENVIRONNEMENT.AdresseDomicile.Id : adrDom.Id;
            adrDom.Identite = txtNomPrenomDom.Text;
            adrDom.Rue = txtLigne1Dom.Text;
            adrDom.ComplementAdresse1 = txtLigne2Dom.Text;
            adrDom.ComplementAdresse2 = txtLigne3Dom.Text;
            adrDom.BoitePostale = txtBPDom.Text;
            adrDom.CodePostal = txtCodePostalDom.Text;
            adrDom.Ville = txtVilleDom.Text;
            adrDom.Pays = txtPaysDom.Text;
            adrDom.Telephone = txtTelephoneDom.Text;
        }

        /// <summary>
        /// MAJ de l'entité adresse de la facturation
        /// </summary>
        private void majFacturation(ref Adresse adrFact)
        {
            // adrFact is passed by ref so that this method can replace the caller's object with
            // null when no separate billing address is wanted. btnValider_Click relies on that
            // null to clear the local billing entity.
            if (App.ENVIRONNEMENT.AdresseFacturation != null)
            {
                App.ENVIRONNEMENT.Copy(App.ENVIRONNEMENT.AdresseFacturation, adrFact);
            }
            adrFact.Type = "FACT";

            try
            {
                // If anything in this block throws, including the cast when IsChecked has no
                // value, the catch logs the error, unchecks the box and hides the grid.
                if ((bool)chkDomDiffFact.IsChecked)
                {
                    adrFact.Identite = txtNomPrenomFact.Text;
                    adrFact.Rue = txtLigne1Fact.Text;                    
                    adrFact.ComplementAdresse1 = txtLigne2Fact.Text;
                    adrFact.ComplementAdresse2 = txtLigne3Fact.Text;
                    adrFact.BoitePostale = txtBPFact.Text;
                    adrFact.CodePostal = txtCodePostalFact.Text;
                    adrFact.Ville = txtVilleFact.Text;
                    adrFact.Pays = txtPaysFact.Text;
                    adrFact.Telephone = txtTelephoneFact.Text;
                }
                else
                {
                    // The id is not set here; btnValider_Click assigns it from the consumer or
                    // from AddAddress.
                    adrFact = null;                    
                }
            }
            catch (Exception exc)
            {
                App.SendExceptionToWebServiceLog(exc);
                chkDomDiffFact.IsChecked = false;
                disableFacturation();
            }
        }

        /// <summary>
        /// MAJ de l'entité consommateur
        /// </summary>
        private void majConsommateur(Consommateur conso)
        {
            // Seeding from the stored consumer keeps fields the page does not show, such as
            // AdresseFacturationId. btnValider_Click reads that id to decide whether to delete the
            // billing address.
            if (App.ENVIRONNEMENT.Consommateur != null)
            {
                App.ENVIRONNEMENT.Copy(App.ENVIRONNEMENT.Consommateur, conso);
            }
            // SelectedIndex is stored as-is: 0 for the placeholder, 1 to 3 for a title.
            conso.Civilite = cboCivilite.SelectedIndex;
            conso.Nom = txtNom.Text;
            conso.Prenom = txtPrenom.Text;
            conso.Email = txtEmail.Text;
        }

        #endregion
        
        //================================================================//
        #region Evenements               

        /// <summary>
        /// Chargement de la page
        /// </summary>
        private void PageParametrageAdresses_Loaded(object sender, RoutedEventArgs e)
        {
            // Fields are filled before the logo loads, so a logo failure cannot leave the form
            // empty.
            chargeChamps();

            //Loading Exe Logo if exists
            App.ExeLogoLoad(imgLogo);
        }

        /// <summary>
        /// Click sur le checkbox : saisie de la facturation
        /// </summary>
        private void chkDomDiffFact_Click(object sender, RoutedEventArgs e)
        {
            //Saisie de l'adresse de facturation
            if ((bool)chkDomDiffFact.IsChecked)
            {
                enableFacturation();
                // Focus goes to the first billing field so the user can type straight away after
                // ticking the box.
                txtNomPrenomFact.Focus();
            }
            else
            {
                disableFacturation();
            }
        }

        /// <summary>
        /// Evènement du click sur le bouton
        /// </summary>
        private void btnValider_Click(object sender, RoutedEventArgs e)
        {
            // New objects are used so that the environment stays untouched until every service
            // call has succeeded.
            Adresse adrDom = new Adresse();
            Adresse adrFact = new Adresse();
            Consommateur conso = new Consommateur();

            //Récupération des données de la page            
            majConsommateur(conso);
            // The entities are built before validation, so by the time the checks run
            // majFacturation may already have set adrFact to null.
            majDomicile(adrDom);
            majFacturation(ref adrFact);           

            //Vérifications des données saisies
            if (!validationDonnees())
            {                
                // On a validation failure nothing is sent to the service and nothing is stored
                // locally.
                return;
            }

            //Enregistrement des données
            try
            {
                // The home address and the consumer are saved first; the billing address is
                // handled afterwards according to the checkbox.
                App.SERVICE_CLIENT.ModifyAddress(App.SERVICE_ID, adrDom);
                App.SERVICE_CLIENT.ModifyConsumer(App.SERVICE_ID, conso);

                if ((bool)chkDomDiffFact.IsChecked)
                {
                    // A positive stored billing id means the existing record is modified.
                    // Otherwise AddAddress creates one and its returned id is written into the
                    // consumer, which is then saved again. For example, with an id of 0,
                    // AddAddress returns 42, conso.AdresseFacturationId becomes 42, and
                    // ModifyConsumer runs a second time.
                    if (App.ENVIRONNEMENT.Consommateur.AdresseFacturationId > 0)
                    {
                        adrFact.Id = App.ENVIRONNEMENT.Consommateur.AdresseFacturationId;
                        App.SERVICE_CLIENT.ModifyAddress(App.SERVICE_ID, adrFact);
                    }
                    else
                    {
                        int adrFacId = App.SERVICE_CLIENT.AddAddress(App.SERVICE_ID, adrFact);
                        adrFact.Id = adrFacId;
                        conso.AdresseFacturationId = adrFacId;
                        App.SERVICE_CLIENT.ModifyConsumer(App.SERVICE_ID, conso);
                    }
                }
                else if (conso.AdresseFacturationId > 0)
                {
                    //suppression de l'adresse de facturation
                    App.SERVICE_CLIENT.DeleteAddress(App.SERVICE_ID, conso.AdresseFacturationId);
                    // -1 marks that there is no billing address, which the "> 0" test in
                    // chargeChamps treats as none.
                    conso.AdresseFacturationId = -1;
                    App.SERVICE_CLIENT.ModifyConsumer(App.SERVICE_ID, conso);
                }
            }
            catch (Exception exc)
            {
                // The error is logged and shown with the exception text, and the method returns
                // before the local update. The environment keeps its old values, although service
                // calls made before the failure have already been applied.
                App.SendExceptionToWebServiceLog(exc);
                MessageBox.Show(App.TRANSLATOR.GetTranslation("PageParametrageAdresses.ErreurModifAdr") + exc.Message);
                return;
            }

            //Mise à jour locale de l'entité
            App.ENVIRONNEMENT.Copy(adrDom, App.ENVIRONNEMENT.AdresseDomicile);
            // A null adrFact means the box was unchecked, so the local billing entity is removed.
            // Otherwise it is created if missing and then overwritten.
            if (adrFact != null)
            {
                if (App.ENVIRONNEMENT.AdresseFacturation == null)
                {
                    App.ENVIRONNEMENT.AdresseFacturation = new Adresse();
                }
                App.ENVIRONNEMENT.Copy(adrFact, App.ENVIRONNEMENT.AdresseFacturation);
            }
            else
            {
                App.ENVIRONNEMENT.AdresseFacturation = null;
            }
            
            // The consumer is copied last so the local copy carries any billing id assigned or
            // reset above, and Save then persists the whole environment.
            App.ENVIRONNEMENT.Copy(conso, App.ENVIRONNEMENT.Consommateur);
            App.ENVIRONNEMENT.Save();

            //Retour au menu
            RoutedEventArgs newEventArgs = new RoutedEventArgs(UserControlHeaderPage.HomeEvent);
            // Leaving through the same HomeEvent as the cancel button returns to the menu only
            // after a successful save.
            RaiseEvent(newEventArgs);
        }

        /// <summary>
        /// Evenement du click sur le bouton
        /// </summary>
        private void btnAnnuler_Click(object sender, RoutedEventArgs e)
        {
            //Retour au menu
            RoutedEventArgs newEventArgs = new RoutedEventArgs(UserControlHeaderPage.HomeEvent);
            // Cancelling discards the edits: nothing is sent to the service or copied into the
            // environment.
            RaiseEvent(newEventArgs);
        }

        #endregion

        private void Page_Unloaded(object sender, RoutedEventArgs e)
        {
            // Runs when the page leaves the visual tree, handing the whole page to WpfUtil for
            // cleanup.
            WpfUtil.WPFclean(this);
        }
    }
}
