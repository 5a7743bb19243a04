/*
 * Keeps the invoice lines of the order summary in a fixed order and fills the page's labels,
 * address choices and mode-dependent fields. The lines live in _lignesCommande.
 * AjoutOuMiseAJourLigne replaces a matching line or inserts a new one by type, and the two
 * SuppressionLigne overloads remove the first line of a given type or ID. The postage and
 * handling-fee methods use both to add or drop their lines. chargementData loads the page in
 * order: translations, LoadAdresse filling the address combo, InitFactureLignesCommande, the
 * visibility updates, and finally the list handed to ucRecapCommande.
 */
using Zenrotix.TelriTia.ServiceClient.Service;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Documents;
using Zenrotix.TelriTia.Tools;
using Zenrotix.Tools;
using System.Xml.Serialization;

namespace TelriTia
{
    public partial class PageRecapCommandeAlbum : Page, IMenuHandler
    {

        /// <summary>
        /// A match ends the scan at once, and the replacement takes the old line's position.
        /// Otherwise the new line goes before the first line that must follow it, or at the end.
        /// Example: a second FraisPort line with the same label replaces the first, while a Produit
        /// line with the same label but another tarifOrder is inserted before the fee lines.
        /// </summary>
        private void AjoutOuMiseAJourLigne(UserControlRecapCommande.InfoLigneCommande ligne)
        {
            int indexUpdate = -1;
            int index = -1;
            foreach (UserControlRecapCommande.InfoLigneCommande l in _lignesCommande)
            {
                // A line is replaced only when its Type and Description both match. Produit
                // lines must also match on ID and tarifOrder, so two order values with the same
                // description but a different price or ID stay as separate lines.
                if (ligne.Type == l.Type && l.Description == ligne.Description)
                {
                    //mise à jour de la ligne a condition que ce ne soit pas une ligne avec une déscription valeur de la commande car il n'y a ni le même prix ni le même ID (ni les index des images si utilisé)

                    if ((ligne.Type != UserControlRecapCommande.InfoLigneCommande.TypeLigne.Produit)
                        || (ligne.Type == UserControlRecapCommande.InfoLigneCommande.TypeLigne.Produit && ligne.ID == l.ID && ligne.tarifOrder == l.tarifOrder)
                        )
                    {
                        indexUpdate = _lignesCommande.IndexOf(l);
                        break;
                    }
                }

                // Only the first existing line that must follow the new one sets the insert
                // position, so the new line goes just before it. The order kept is Produit,
                // then FraisPort/CD/Index/Express, then FraisPriseEnCharge, then TOTAL, and any
                // other type is appended. Example: adding FraisPriseEnCharge to [Produit,
                // FraisPort, TOTAL] inserts it at index 2.
                if (index == -1)
                {
                    //ordonnement des lignes

                    // Si on ajoute une ligne de valeur de la commande 
                    if (ligne.Type == UserControlRecapCommande.InfoLigneCommande.TypeLigne.Produit)
                    {
                        // On mets la valeur de la commande avant les frais de ports, les frais de prise en charge et le total
                        if (l.Type == UserControlRecapCommande.InfoLigneCommande.TypeLigne.FraisPort ||
                            l.Type == UserControlRecapCommande.InfoLigneCommande.TypeLigne.FraisPriseEnCharge ||
                            l.Type == UserControlRecapCommande.InfoLigneCommande.TypeLigne.TOTAL)
                        {
                            index = _lignesCommande.IndexOf(l);
                        }
                    }

                    // Si on ajoute les frais de ports 
                    if (ligne.Type == UserControlRecapCommande.InfoLigneCommande.TypeLigne.FraisPort ||
                        ligne.Type == UserControlRecapCommande.InfoLigneCommande.TypeLigne.CD ||
                        ligne.Type == UserControlRecapCommande.InfoLigneCommande.TypeLigne.Index ||
                        ligne.Type == UserControlRecapCommande.InfoLigneCommande.TypeLigne.Express
                    )
                    {
                        // On mets les frais de ports  avant les frais de prise en charge et le total
                        if (l.Type == UserControlRecapCommande.InfoLigneCommande.TypeLigne.FraisPriseEnCharge
                            || l.Type == UserControlRecapCommande.InfoLigneCommande.TypeLigne.TOTAL
                            )
                        {
                            index = _lignesCommande.IndexOf(l);
                        }
                    }
                    // Si on ajouter les frais de prise en charge
                    if (ligne.Type == UserControlRecapCommande.InfoLigneCommande.TypeLigne.FraisPriseEnCharge)
                    {
                        // On mets les frais de prise en charge avant le total
                        if (l.Type == UserControlRecapCommande.InfoLigneCommande.TypeLigne.TOTAL)
                        {
                            index = _lignesCommande.IndexOf(l);
                        }
                    }
                }
            }


            //Si on a une ligne a mettre a jour et pas de nouvelle ligne
            if (indexUpdate >= 0)
            {
                // The list is modified only here, after the foreach has finished enumerating it.
                _lignesCommande[indexUpdate] = ligne;
            }
            else
            {
                //Si on a une ligne a ajouter à un index precis
                if (index >= 0)
                {
                    _lignesCommande.Insert(index, ligne);
                }
                else
                {
                    //Ajout a la fin 
                    _lignesCommande.Add(ligne);
                }
            }
        }

        /// <summary>
        /// Removes only the first line of the given type; other lines of that type stay. The index
        /// is taken inside the loop and the removal is done after it, once enumeration has ended.
        /// When nothing matches, the list is left as it is.
        /// </summary>
        private void SuppressionLigne(UserControlRecapCommande.InfoLigneCommande.TypeLigne type)
        {
            int index = -1;
            foreach (UserControlRecapCommande.InfoLigneCommande l in _lignesCommande)
            {
                if (l.Type == type)
                {
                    index = _lignesCommande.IndexOf(l);
                    break;
                }
            }
            if (index >= 0)
            {
                _lignesCommande.RemoveAt(index);
            }
        }
        /// <summary>
        /// Same as the type overload, but keyed on ID: only the first line with that ID is removed.
        /// </summary>
        private void SuppressionLigne(int id)
        {
            int index = -1;
            foreach (UserControlRecapCommande.InfoLigneCommande l in _lignesCommande)
            {
                if (l.ID == id)
                {
                    index = _lignesCommande.IndexOf(l);
                    break;
                }
            }
            if (index >= 0)
            {
                _lignesCommande.RemoveAt(index);
            }
        }

        /// <summary>
        /// Gestion de la ligne des Frais de ports 
        /// </summary> 
        private void GererLigneFraisDePorts()
        {
            try
            {
                string strLabel = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.FraisLivPostale");

                if (this.DataLivraisonPostal == true)
                {
                    //Les frais de ports peuvent exister si le mode "fourniture directe" est actif (i.e le consommateur n'a pas choisi de livraison poste) 
                    // si la livraison Poste est selectionnée, ce sont les frais port de cette dernière qui sont ajoutés.

                    double montantFDP = 0.0;
                    // Pack tariffs take the postage amount in packs, and every other tariff takes
                    // it as a price. FormaterMontant then shows it without or with cents to match.
                    if (App.ENVIRONNEMENT.Consommateur.TypeTarif == Zenrotix.TelriTia.ServiceClient.Service.Tarif.TypeTarif.PaquetsPhotos)
                    {
                        montantFDP = App.ENVIRONNEMENT.Photographe.FraisDePortEnPacks;
                    }
                    else
                    {
                        montantFDP = App.ENVIRONNEMENT.Photographe.FraisDePortEnPrix;
                    }
                    // The label is the same translated text on every call, so repeated calls match
                    // this line in AjoutOuMiseAJourLigne and replace it instead of adding another.
                    UserControlRecapCommande.InfoLigneCommande ligneFraisDePort = new UserControlRecapCommande.InfoLigneCommande(
                        strLabel,
                        FormaterMontant(montantFDP),
                        "", FormaterMontant(montantFDP), montantFDP,UserControlRecapCommande.InfoLigneCommande.TypeLigne.FraisPort
                    );
                    this.AjoutOuMiseAJourLigne(ligneFraisDePort);
                }
                else
                {
                    // Without postal delivery, the first FraisPort line is dropped. An exception
                    // in either branch is only logged.
                    SuppressionLigne(UserControlRecapCommande.InfoLigneCommande.TypeLigne.FraisPort);
                }
            }
            catch (Exception ex) { App.SendExceptionToWebServiceLog(ex); }

        }

        // Formate un double qui représente un montant en fonction de son type
        private string FormaterMontant(double montant)
        {
            // Si c'est un pack, pas besoin des centimes, sinon il y en a besoin
            string format = (App.ENVIRONNEMENT.Consommateur.TypeTarif == Zenrotix.TelriTia.ServiceClient.Service.Tarif.TypeTarif.PaquetsPhotos) ? "0" : "0.00";
            // Pack tariffs use "0", which rounds to a whole number (3.6 gives "4"). Other tariffs
            // use "0.00" (5 gives "5.00"). The decimal separator follows the current culture.
            return montant.ToString(format);
        }

        /// <summary>
        /// Gestion de la ligne des Frais de Prise en charge
        /// </summary>
        private void GererLigneFraisDePriseEnCharge()
        {
            // Stays 0 unless every condition below holds, and a value of 0 removes the line.
            double valeurFraisPriseEnCharge = 0.0;

            if (!m_fdpcIgnore)
            {
                // The fee applies only when m_fdpcIgnore is false and the tariff is MontantEuros,
                // or MontantEurosMagasin with the photographer's FraisPriseEnChargeEurosMagasin
                // flag set.
                if ((App.ENVIRONNEMENT.Consommateur.TypeTarif == Zenrotix.TelriTia.ServiceClient.Service.Tarif.TypeTarif.MontantEuros)
                    ||
                    ((App.ENVIRONNEMENT.Consommateur.TypeTarif == Zenrotix.TelriTia.ServiceClient.Service.Tarif.TypeTarif.MontantEurosMagasin) && App.ENVIRONNEMENT.Photographe.FraisPriseEnChargeEurosMagasin))
                {
                    // The fee is charged only below the order threshold. With a threshold of 30
                    // and a fee of 2, a MontantTotalHorsFDPC of 25 adds a "2.00" line, while a
                    // total of exactly 30 removes it.
                    if (MontantTotalHorsFDPC < App.ENVIRONNEMENT.Photographe.MontantPalierDeLaCommande)
                    {
                        valeurFraisPriseEnCharge = App.ENVIRONNEMENT.Photographe.FraisDePriseEnCharge;
                    }
                }
            }

            string strLabel = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.FraisPaiementLigne");
            // A configured fee of zero or less also removes the line, just like an unmet
            // condition.
            if (valeurFraisPriseEnCharge > 0)
            {

                UserControlRecapCommande.InfoLigneCommande ligneFraisDePriseEnCharge = new UserControlRecapCommande.InfoLigneCommande(strLabel, FormaterMontant(valeurFraisPriseEnCharge), "", FormaterMontant(valeurFraisPriseEnCharge), valeurFraisPriseEnCharge, UserControlRecapCommande.InfoLigneCommande.TypeLigne.FraisPriseEnCharge);
                this.AjoutOuMiseAJourLigne(ligneFraisDePriseEnCharge);
            }
            else
            {
                SuppressionLigne(UserControlRecapCommande.InfoLigneCommande.TypeLigne.FraisPriseEnCharge);
            }


        }
        /// <summary>
        /// Chargement des data dans les controles de la fenêtre. Après avoir créé les controles via le constructeur
        /// </summary>
        private void chargementData()
        {
            // An exception is logged and skips every remaining step, so the later labels, the
            // invoice and the visibility updates keep their earlier state.
            try
            {
                this.redirectcontrol.Translate();
                this.Titre = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.Titre");

                if (CommandeData.TypeCommande == Zenrotix.TelriTia.ServiceClient.Service.Commande.TypeCommande.Album)
                {
                    this.NbAlbum = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.NbAlbum");
                }
                if (CommandeData.TypeCommande == Zenrotix.TelriTia.ServiceClient.Service.Commande.TypeCommande.Template)
                {
                    this.NbAlbum = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.NbTemplate");
                }

                this.LivraisonPostal = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.LivraisonPostal");
                this.CD = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.LblCd");
                this.Index = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.LblIndex");
                this.Reference = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.Reference");
                this.DatePassage = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.DatePassage");
                this.Commentaire = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.Commentaire");
                this.ImageCalibration = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.ImageCalibration");

                lblNomConsommateur.Content = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.lblNomConsommateur");
                lblNumTelephoneConsommateur.Content = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.lblNumTelephoneConsommateur");

                // The same reference fills both the regular and the kiosk reference boxes.
                txtReference.Text = CommandeData.Reference;
                txtBorneReference2.Text = CommandeData.Reference;
                // A null or empty stored date is shown as today's date in the current culture's
                // short format.
                if (CommandeData.DatePassage != null && CommandeData.DatePassage != "" )
                {
                    txtDatePassage.Text =CommandeData.DatePassage;
                }
                else
                {
                    txtDatePassage.Text = DateTime.Now.ToShortDateString();
                }
                
                txtCommentaire.Text = CommandeData.Commentaire;
                BtnPrecedent.Content = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.BtnPrecedent");
                BtnEnvoyer.Content = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.BtnEnvoyer");

                // Fills the address combo and may force postal delivery on before the invoice
                // lines and the display updates below are built.
                LoadAdresse();

                // Charger la facture
                InitFactureLignesCommande();

                #region update screen
                UpdateNumTextBlock();
                UpdateAdresseLivraison();
                UpdateCdAndIndexBlock();
                UpdateFacture();
                DisplayBlockAdresse();
                lblMessageLivraison.Text = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.MessageAdresse");
                #endregion

                this.TitreAdresse = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.TitreAdresse");
                lblLibelle.Content = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.Libelle");
                this.NomPrenom = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.NomPrenom");
                this.Ligne1 = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.Ligne1");
                this.Ligne2 = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.Ligne2");
                this.Ligne3 = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.Ligne3");
                this.BP = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.BP");
                this.CodePostal = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.CodePostal");
                this.Ville = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.Ville");
                this.Pays = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.Pays");
                this.ImageCalibration = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.ImageCalibration");

                PbUtil.Translate(ucRecapCommande, App.TRANSLATOR);
                
                //Laisse l'affichage comme inchangé quand on quitte le panier pour rajouter des photos
                ucRecapCommande.LignesCommande = this._lignesCommande;
                lblCDGVente.Content = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.CDGVente");
            }
            catch (Exception ex) { App.SendExceptionToWebServiceLog(ex); }
        }

        /// <summary>
        /// Bloquer / débloquer les controles de la page 
        /// </summary>
        /// <param name="locked"></param>
        private void LockControls(bool locked)
        {

            // The inner grid and the header are switched together. The two parameterless overloads
            // below are shorthands for true and false.
            this.grdInterne.IsEnabled = !locked;
            Header.IsEnabled = !locked; 
        }
        private void LockControls()
        {
            LockControls(true);
        }
        private void UnlockControls()
        {
            LockControls(false);
        }

        private bool CheckAdresse()
        {
            // Validation runs only when postal delivery is ticked and the combo is on index 0, the
            // blank new-address entry that LoadAdresse adds first. A saved address, or no postal
            // delivery, passes straight through.
            if (cbxDataLivraisonPostal.IsChecked == true && this.comboDataAdresseLivraison.SelectedIndex == 0)
            {
                List<TextBox> tbList = new List<TextBox>();

                tbList.Add(txtNomPrenom);
                tbList.Add(txtLigne1);
                tbList.Add(txtCodePostal);
                tbList.Add(txtVille);
                tbList.Add(txtPays);

                bool empty = false;
                TextBox focus = null;
                foreach (TextBox tb in tbList)
                {
                    if (tb.Text.Length == 0)
                    {
                        if (focus == null)
                            focus = tb;
                        empty = true;
                        break;
                    }
                }
                if (empty)
                {
                    // The translated message receives the five field labels as format arguments.
                    // The first empty box then gets focus and the check fails.
                    MessageBox.Show(
                        String.Format(App.TRANSLATOR.GetTranslation("PageParametrageAdresses.ErreurChampsObligatoires"),
                        lblNomPrenom.Content,
                        lblLigne1.Content,
                        lblCodePostal.Content,
                        lblVille.Content,
                        lblPays.Content));
                    if (focus != null)
                        focus.Focus();
                    return false;
                }
            }
            return true;
        }

        #region Update dynamique du screen
        private void LoadAdresse()
        {
            // Adresse de livraison poste si obligatoire 
            if (App.ENVIRONNEMENT.Consommateur.TypeTarif == Zenrotix.TelriTia.ServiceClient.Service.Tarif.TypeTarif.MontantEuros
                && App.ENVIRONNEMENT.Photographe.RetourDesCommandesParPosteObligatoire)
            {
                // With a euro-amount tariff and mandatory postal return, postal delivery is ticked
                // and disabled, so the user cannot untick it.
                this.cbxDataLivraisonPostal.IsChecked = true;
                this.cbxDataLivraisonPostal.IsEnabled = false;
            }

            //Affichage a tous le moment de l'adresse de livraison
            if (App.ENVIRONNEMENT.Photographe.RetourDesCommandesParPoste)
            {
                int i = 1;
                try
                {
                    // Index 0 is always a blank Adresse labelled as a new address, and
                    // CheckAdresse treats this index as manual entry.
                    this.comboDataAdresseLivraison.Items.Add(new Adresse());
                    ((Adresse)(this.comboDataAdresseLivraison.Items[0])).Libelle = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.NewAdresse");

                    int idxDom = -1;
                    int idxFact = -1;

                    // Home and billing addresses are added as copies with fixed labels, so
                    // relabelling leaves the originals untouched. An Id of 0 or less means the
                    // address is absent. Their Ids are remembered so the loop below skips them.
                    if ((null != App.ENVIRONNEMENT.AdresseDomicile) && App.ENVIRONNEMENT.AdresseDomicile.Id > 0)
                    {
                        Adresse copy = new Adresse();
                        App.ENVIRONNEMENT.Copy(App.ENVIRONNEMENT.AdresseDomicile, copy);
                        idxDom = copy.Id;
                        copy.Libelle = App.TRANSLATOR.GetTranslation("PageParametrageAdresses.AdressePrincipale");
                        this.comboDataAdresseLivraison.Items.Add(copy);
                    }
                    if ((null != App.ENVIRONNEMENT.AdresseFacturation) && App.ENVIRONNEMENT.AdresseFacturation.Id > 0)
                    {
                        Adresse copy = new Adresse();
                        App.ENVIRONNEMENT.Copy(App.ENVIRONNEMENT.AdresseFacturation, copy);
                        idxFact = copy.Id;
                        copy.Libelle = App.TRANSLATOR.GetTranslation("PageParametrageAdresses.AdresseFacturation");
                        this.comboDataAdresseLivraison.Items.Add(copy);
                    }

                    //Chargement des autres adresses au libellé par défaut associé
                    foreach (Adresse adresse in App.ENVIRONNEMENT.AdressesLivraison)
                    {
                        //Ne pas recharger les adresses déjà chargées
                        if (adresse.Id != idxDom && adresse.Id != idxFact)
                        {
                            // These other addresses are added as they are, not copied. Giving an
                            // empty Libelle a running number ("1", "2", ...) therefore also
                            // changes the objects in App.ENVIRONNEMENT.AdressesLivraison.
                            if (adresse.Libelle == "")
                            {
                                adresse.Libelle = Convert.ToString(i++);
                            }
                            this.comboDataAdresseLivraison.Items.Add(adresse);
                        }
                    }
                    // Preselects the first saved address when there is one, and otherwise the
                    // new-address entry.
                    if (this.comboDataAdresseLivraison.Items.Count > 1)
                    {
                        this.comboDataAdresseLivraison.SelectedIndex = 1;
                    }
                    else
                    {
                        this.comboDataAdresseLivraison.SelectedIndex = 0;
                    }
                }
                catch (Exception ex) { App.SendExceptionToWebServiceLog(ex); }
            }
            else
            {
                // Without postal return, the whole delivery section is collapsed and takes no
                // layout space.
                stkLivraisonPoste.Visibility = Visibility.Collapsed;
                comboDataAdresseLivraison.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Copies the reference and comment text boxes back into the page's properties. Errors are
        /// only logged.
        /// </summary>
        private void UpdateFromTextBlock()
        {
            try
            {
                
                Reference = txtReference.Text;
                Commentaire = txtCommentaire.Text;
            }
            catch (Exception ex) { App.SendExceptionToWebServiceLog(ex); }
        }

        private void UpdateNumTextBlock()
        {
            try
            {
                // Album and template orders show the count box filled from DataNbAlbum. Other
                // types disable and hide it, and Hidden keeps its layout space. Errors are
                // ignored.
                if (CommandeData.TypeCommande == Zenrotix.TelriTia.ServiceClient.Service.Commande.TypeCommande.Album ||
                    CommandeData.TypeCommande == Zenrotix.TelriTia.ServiceClient.Service.Commande.TypeCommande.Template)
                {
                    lblNbAlbums.Visibility = Visibility.Visible;
                    NumericBox.Visibility = Visibility.Visible;
                    DataNBAlbum.Text = Convert.ToString(DataNbAlbum);
                }
                else
                {
                    lblNbAlbums.IsEnabled = false;
                    NumericBox.IsEnabled = false;
                    lblNbAlbums.Visibility = Visibility.Hidden;
                    NumericBox.Visibility = Visibility.Hidden;
                }
            }
            catch { }
        }

        /// <summary>
        /// The address combo is usable only while postal delivery is selected. Errors are ignored.
        /// </summary>
        private void UpdateAdresseLivraison()
        {
            try
            {
                if (this.DataLivraisonPostal == true)
                {
                    this.comboDataAdresseLivraison.IsEnabled = true;

                }
                else
                {
                    this.comboDataAdresseLivraison.IsEnabled = false;
                }
            }
            catch { }
        }
        public void UpdateCdAndIndexBlock()
        {
            // In kiosk mode, the CD and index options are hidden, and the reference, comment and
            // date fields are shown. The consumer name and phone labels are hidden. The postal
            // section and combo appear only when the photographer offers postal return.
            if (App.MODE == ParamHelper.ApplicationTarget.BORNE)
            {
                stkCD.Visibility = Visibility.Hidden;
                stkIndex.Visibility = Visibility.Hidden;
                stkLivraisonPoste.Visibility = App.ENVIRONNEMENT.Photographe.RetourDesCommandesParPoste ? Visibility.Visible : Visibility.Collapsed;

                lblReference.Visibility = Visibility.Visible;
                lblCommentaire.Visibility = Visibility.Visible;
                lblDatePassage.Visibility = Visibility.Visible;
                lblNomConsommateur.Visibility = Visibility.Hidden;
                lblNumTelephoneConsommateur.Visibility = Visibility.Hidden;
                txtReference.Visibility = Visibility.Visible;
                txtCommentaire.Visibility = Visibility.Visible;
                txtDatePassage.Visibility = Visibility.Visible;

                comboDataAdresseLivraison.Visibility = App.ENVIRONNEMENT.Photographe.RetourDesCommandesParPoste ? Visibility.Visible : Visibility.Collapsed;
            }
            else
            {
                // Outside kiosk mode, the CD and index panels are shown only for a positive price,
                // which is also copied to PrixCD and PrixIndex. With a price of zero or less,
                // their visibility is left as it was.
                if (App.ENVIRONNEMENT.Photographe.PrixCd > 0.0)
                {
                    stkCD.Visibility = Visibility.Visible;
                    PrixCD = App.ENVIRONNEMENT.Photographe.PrixCd;
                }
                if (App.ENVIRONNEMENT.Photographe.PrixIndex > 0.0)
                {
                    stkIndex.Visibility = Visibility.Visible;
                    PrixIndex = App.ENVIRONNEMENT.Photographe.PrixIndex;
                }
                // The kiosk-only fields and the address combo are set to Hidden, replacing the
                // Collapsed state that LoadAdresse may have set.
                stkLivraisonPoste.Visibility = Visibility.Hidden;
                lblReference.Visibility = Visibility.Hidden;
                lblCommentaire.Visibility = Visibility.Hidden;
                lblDatePassage.Visibility = Visibility.Hidden;
                lblNomConsommateur.Visibility = Visibility.Visible;
                lblNumTelephoneConsommateur.Visibility = Visibility.Visible;
                txtReference.Visibility = Visibility.Hidden;
                txtCommentaire.Visibility = Visibility.Hidden;
                txtDatePassage.Visibility = Visibility.Hidden;
                comboDataAdresseLivraison.Visibility = Visibility.Hidden;

                //Par défaut coché 
                cbxCDGVente.IsChecked = true;
                // The CDGVente box is ticked just above and its panel hidden, so the option stays
                // on without being shown.
                stkCDGVente.Visibility = Visibility.Hidden;
            }
        }
        /// <summary>
        /// Shows the address grid when postal delivery is selected, and otherwise shows the
        /// delivery message in its place.
        /// </summary>
        private void DisplayBlockAdresse()
        {
            if (this.DataLivraisonPostal == true)
            {
                gridAdr.Visibility = Visibility.Visible;
                lblMessageLivraison.Visibility = Visibility.Hidden;
            }
            else
            {
                gridAdr.Visibility = Visibility.Hidden;
                lblMessageLivraison.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Rebuilds the invoice lines through InitFactureLignesCommande.
        /// </summary>
        private void UpdateFacture()
        {
            InitFactureLignesCommande();
        }

        /// <summary>
        /// Reports a specific menu handler only when _menuHandler is set. GetSpecificMenuHandler
        /// returns that field as it is, null included.
        /// </summary>
        bool IMenuHandler.HasSpecificMenuHandler()
        {
            return _menuHandler != null;
        }

        MenuHandler IMenuHandler.GetSpecificMenuHandler()
        {
            return _menuHandler;
        }

        #endregion
    }
}
