/*
 * Handles the input events of the FrmPrefetch settings form. Most text, check and selection
 * changes re-validate one field, store the result in a _Check flag, and then set a save button's
 * Enabled state from SaveFraisPossible, SaveProductionPossible, SaveCBPossible or
 * SaveServerPossible. Click handlers test PayPal and Paybox accounts, save the address,
 * photographer identity, CG text and price list through _Service, and create and clean the working
 * folders. Handlers for focus entering a control put a translated help text in the status bar. The
 * mail helpers fill default order-mail texts, check them through the service's substitution, and
 * on a parse error put the caret at the reported line and column.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace NorroVel
{
    public partial class FrmPrefetch : Form
    {
        private void txtFDPEuros_TextChanged(object sender, EventArgs e)
        {
            // An empty box counts as valid. Otherwise the text is normalised by
            // FormaterTextBoxDecimal, must parse as a double, and must not be negative. For
            // example, "-1" sets the flag to false and "" sets it to true.
            double dblver = 0;
            _CheckFraisEuros = (txtFDPEuros.Text == "" || (double.TryParse(Zenrotix.Tools.Util.FormaterTextBoxDecimal(txtFDPEuros.Text), out dblver) && dblver >= 0));
            btnSaveFrais.Enabled = SaveFraisPossible();
        }

        private void txtFDPPacks_TextChanged(object sender, EventArgs e)
        {
            // Whole numbers only: the raw text goes to Int32.TryParse with no decimal
            // normalisation, so "2.5" is rejected while "" and "0" are accepted.
            Int32 intver = 0;
            _CheckFraisPacks = (txtFDPPacks.Text == "" || (Int32.TryParse(txtFDPPacks.Text, out intver) && intver >= 0));
            btnSaveFrais.Enabled = SaveFraisPossible();
        }

        private void txtFraisPriseEnChargeOUtxtPalierCommande_TextChanged(object sender, EventArgs e)
        {
            // Because && binds tighter than ||, the condition is (both empty-or-zero) || (both
            // positive). It accepts "" with "0", and "5" with "100". It rejects "5" with "" or "0"
            // with "100", because a charge and a threshold must be given together or left out
            // together.
            double dblver1 = 0;
            double dblver2 = 0;
            if ((txtFraisPriseEnCharge.Text.Trim() == "" || (double.TryParse(Zenrotix.Tools.Util.FormaterTextBoxDecimal(txtFraisPriseEnCharge.Text), out dblver1) && dblver1 == 0)) &&
                (txtPalierCommande.Text.Trim() == "" || (double.TryParse(Zenrotix.Tools.Util.FormaterTextBoxDecimal(txtPalierCommande.Text), out dblver2) && dblver2 == 0)) ||
                (double.TryParse(Zenrotix.Tools.Util.FormaterTextBoxDecimal(txtFraisPriseEnCharge.Text), out dblver1) && dblver1 > 0 && double.TryParse(Zenrotix.Tools.Util.FormaterTextBoxDecimal(txtPalierCommande.Text), out dblver2) && dblver2 > 0))
            { _CheckFraisPriseEnCharge = true; }
            else { _CheckFraisPriseEnCharge = false; }
            btnSaveFrais.Enabled = SaveFraisPossible();
        }

        private void rdoPaiement_CheckedChanged(object sender, EventArgs e)
        {
            // Only the group box of the selected payment provider stays editable. The save check
            // runs after the change so that it sees the new selection.
            gpbPayPal.Enabled = rdoPaiementPayPal.Checked;
            gpbPaybox.Enabled = rdoPaiementPaybox.Checked;
            btnSaveCB.Enabled = SaveCBPossible();
        }

        private void txtPayPalField_TextChanged(object sender, EventArgs e)
        {
            // A field edit re-evaluates both the test button and the save button, because the same
            // fields feed both checks.
            btnTesterComptePayPal.Enabled = TestCBpaypalPossible();
            btnSaveCB.Enabled = SaveCBPossible();
        }

        private void btnTesterComptePayPal_Click(object sender, EventArgs e)
        {
            try
            {
                // Builds a signature profile from the three text boxes as typed, without
                // validation. Any rejection comes back from TestConnexion as a result code rather
                // than being caught here.
                Zenrotix.PayPalNVPLibrary.PayPalAPI PPAPI = new Zenrotix.PayPalNVPLibrary.PayPalAPI();
                com.paypal.sdk.profiles.SignatureAPIProfile prof = new com.paypal.sdk.profiles.SignatureAPIProfile();
                prof.APIUsername = txtLoginPayPal.Text;
                prof.APIPassword = txtPasswordPayPal.Text;
                prof.APISignature = txtSignaturePayPal.Text;
                {
                    try
                    {
                        // Only "SANDBOX" and "LIVE" are recognised, compared in upper case. Any
                        // other value, or a failure reading the setting (swallowed by the empty
                        // catch), leaves TypeEnvironment at the profile's default.
                        string env = NorroVel.Properties.Settings.Default.PAYPAL_ENVIRONNMENT.ToUpper();
                        if (env == "SANDBOX")
                        {
                            prof.TypeEnvironment = com.paypal.sdk.profiles.EnvironmentPayPal.SANDBOX;
                        }
                        if (env == "LIVE")
                        {
                            prof.TypeEnvironment = com.paypal.sdk.profiles.EnvironmentPayPal.LIVE;
                        }
                    }
                    catch { }
                }
                // When a system default proxy exists, it is used with the current user's
                // credentials so the test can reach PayPal from behind an authenticating proxy.
                System.Net.WebProxy ProxySettings = System.Net.WebProxy.GetDefaultProxy();
                if (ProxySettings != null)
                {
                    ProxySettings.UseDefaultCredentials = true;
                    PPAPI.Proxy = ProxySettings;
                }
                Zenrotix.PayPalNVPLibrary.PayPalAPI.TestConnexionResult reponse = PPAPI.TestConnexion(prof);
                MessageBoxIcon icone = MessageBoxIcon.Information;
                // The translation keys are built by appending a suffix to these base keys. For
                // example, UserNameOrPasswordOk gives
                // "FrmPrefetch.Message.TitreVerificationComptePayPalOK". A result that matches no
                // case keeps the bare base keys and the Information icon.
                string titre = "FrmPrefetch.Message.TitreVerificationComptePayPal";
                string message = "FrmPrefetch.Message.InfoVerificationComptePayPal";
                switch (reponse.Resultat)
                {
                    case Zenrotix.PayPalNVPLibrary.PayPalAPI.VerificationPayPalAPI.UserNameOrPasswordOk:
                        {
                            titre += "OK"; message += "OK"; icone = MessageBoxIcon.Information;
                            break;
                        }
                    case Zenrotix.PayPalNVPLibrary.PayPalAPI.VerificationPayPalAPI.AccountProblem:
                    // Both account-state results share one message and a warning icon. The same
                    // pattern groups the two exception results under "Error" below.
                    case Zenrotix.PayPalNVPLibrary.PayPalAPI.VerificationPayPalAPI.AccountRestricted:
                        {
                            titre += "AccountProblem"; message += "AccountProblem"; icone = MessageBoxIcon.Warning;
                            break;
                        }
                    case Zenrotix.PayPalNVPLibrary.PayPalAPI.VerificationPayPalAPI.BadUserNameOrPassword:
                        {
                            titre += "BadUserNameOrPassword"; message += "BadUserNameOrPassword"; icone = MessageBoxIcon.Warning;
                            break;
                        }
                    case Zenrotix.PayPalNVPLibrary.PayPalAPI.VerificationPayPalAPI.TimeoutException:
                    case Zenrotix.PayPalNVPLibrary.PayPalAPI.VerificationPayPalAPI.UnknownException:
                        {
                            titre += "Error"; message += "Error"; icone = MessageBoxIcon.Warning;
                            break;
                        }
                }
                string msgtitre = "";
                string msgmsg = "";
                msgtitre = _Translator.GetTranslation(titre);
                msgmsg = _Translator.GetTranslation(message);
                System.Windows.Forms.MessageBox.Show(msgmsg, msgtitre, System.Windows.Forms.MessageBoxButtons.OK, icone);
            }
            catch (Exception ex)
            {
                // Any exception from building the profile or calling the API is logged under its
                // own error code and reported with a generic warning, so the handler never
                // propagates.
                if (LOGGER.IsErrorEnabled) { LOGGER.Error("ERRNO 7021", ex); }
                System.Windows.Forms.MessageBox.Show(_Translator.GetTranslation("FrmPrefetch.Message.InfoVerificationComptePayPalError"), _Translator.GetTranslation("FrmPrefetch.Message.TitreVerificationComptePayPalError"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }
        }

        private void btnSaveAdresse_Click(object sender, EventArgs e)
        {
            try
            {
                // Whether to insert or update is decided before a blank Adresse is created. A null
                // address and an address with Id 0 or below both go through AddAddress.
                Boolean bNew = (_Adresse == null || _Adresse.Id <= 0);
                if (_Adresse == null) { _Adresse = new Zenrotix.TelriTia.ServiceClient.Service.Adresse(); }
                _Adresse.Type = "COUR";
                _Adresse.Libelle = txtMagasin.Text;
                _Adresse.Telephone = txtAdrTelephone.Text;
                _Adresse.Identite = txtAdrIdent.Text;
                _Adresse.ComplementAdresse1 = txtAdrLig1.Text;
                _Adresse.ComplementAdresse2 = txtAdrLig2.Text;
                _Adresse.Rue = txtAdrLig3.Text;
                _Adresse.CodePostal = txtAdrCP.Text;
                _Adresse.Ville = txtAdrVille.Text;
                _Adresse.BoitePostale = txtAdrBP.Text;
                _Adresse.Pays = txtAdrPays.Text;
                Int32 iIdAdresse;
                Boolean bret;
                if (bNew)
                {
                    // A positive returned id means the address was created. It is stored on
                    // _Adresse so that the next save becomes a ModifyAddress, and it is then
                    // linked to the photographer. A non-positive id stops the save before the
                    // photographer fields are written.
                    iIdAdresse = _Service.AddAddress(_Demandeur, _Adresse);
                    if (iIdAdresse > 0)
                    {
                        _Adresse.Id = iIdAdresse;
                        _Service.ModifyPhotographerAddressId(_Demandeur, _Photographe.Id, iIdAdresse);
                    } // sinon on ne fait pas le lien avec le photographe, on reste comme ca
                    else
                    {
                        System.Windows.Forms.MessageBox.Show(_Translator.GetTranslation("FrmPrefetch.Message.InfoEchecSauvegarde"), _Translator.GetTranslation("FrmPrefetch.Message.TitreEchecSauvegarde"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                        return;
                    }
                }
                else
                {
                    bret = _Service.ModifyAddress(_Demandeur, _Adresse);
                    if (!bret)
                    {
                        System.Windows.Forms.MessageBox.Show(_Translator.GetTranslation("FrmPrefetch.Message.InfoEchecSauvegarde"), _Translator.GetTranslation("FrmPrefetch.Message.TitreEchecSauvegarde"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                        return;
                    }
                }
                // The photographer is re-read by login instead of reusing _Photographe, so only
                // RaisonSociale and Email change on the latest server copy. If nothing is found,
                // this step is skipped and the save still counts as successful.
                Zenrotix.TelriTia.ServiceClient.Service.Photographe PhotographeUpd = _Service.GetPhotographer(_Demandeur, _Demandeur.Login);
                if (PhotographeUpd != null)
                {
                    PhotographeUpd.RaisonSociale = txtNomPrenom.Text;
                    PhotographeUpd.Email = txtEMail.Text;
                    Boolean bret1 = _Service.ModifyPhotographer(_Demandeur, PhotographeUpd);
                    if (!bret1)
                    {
                        System.Windows.Forms.MessageBox.Show(_Translator.GetTranslation("FrmPrefetch.Message.InfoEchecSauvegarde"), _Translator.GetTranslation("FrmPrefetch.Message.TitreEchecSauvegarde"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                        return;
                    }
                }
                // The status-bar confirmation is reached only when every service call above
                // succeeded. Each failure returns earlier with the failure message box.
                toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoEnregistrementAdresse");
            }
            catch (Exception ex)
            {
                // Exceptions, including service errors, are logged with their own code and shown
                // with the same failure message as a refused save.
                if (LOGGER.IsErrorEnabled) { LOGGER.Error("ERRNO 7019", ex); }
                System.Windows.Forms.MessageBox.Show(_Translator.GetTranslation("FrmPrefetch.Message.InfoEchecSauvegarde"), _Translator.GetTranslation("FrmPrefetch.Message.TitreEchecSauvegarde"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }
        }

        private void FrmPrefetch_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Deletes the temporary price-list file when the form closes. A failed delete is
            // ignored so that closing is never blocked.
            if (!String.IsNullOrEmpty(_PriceListFilePath) && System.IO.File.Exists(_PriceListFilePath))
            {
                try
                {
                    System.IO.File.Delete(_PriceListFilePath);
                }
                catch
                { }
            }
            // The window state is reset to Normal as the form closes.
            WindowState = FormWindowState.Normal;
        }

        private void txtFeuillesDansUnCm_TextChanged(object sender, EventArgs e)
        {
            double dblver = 0;
            // Same rule as the other decimal fields: empty, or a non-negative number after
            // FormaterTextBoxDecimal. This flag feeds the production save button rather than the
            // fees button.
            _CheckNombreFeuillesParCm = (txtFeuillesDansUnCm.Text == "" || (double.TryParse(Zenrotix.Tools.Util.FormaterTextBoxDecimal(txtFeuillesDansUnCm.Text), out dblver) && dblver >= 0));
            btnSaveProd.Enabled = SaveProductionPossible();
        }

        private void txtMargeSecu_TextChanged(object sender, EventArgs e)
        {
            Int32 intver = 0;
            // Integer check like the packs field, but it gates the production save button.
            _CheckMargeSecu = (txtMargeSecu.Text == "" || (Int32.TryParse(txtMargeSecu.Text, out intver) && intver >= 0));
            btnSaveProd.Enabled = SaveProductionPossible();
        }

        private void chkEZControler_CheckedChanged(object sender, EventArgs e)
        {
            // The EZControler output and purge paths are editable only when the option is checked.
            // The input label switches between the automatic and manual wording to match.
            bool isChecked = chkEZControler.Checked;
            {
                txtCheminSortieEZControler.Enabled = isChecked;
                txtCheminAPurgerEZControler.Enabled = isChecked;
                btnSelectCheminSortieEZControler.Enabled = isChecked;
                btnSelectCheminAPurgerEZControler.Enabled = isChecked;
                lblCheminEZControlerInput.Text = _Translator.GetTranslation(isChecked ? "FrmPrefetch.lblCheminEZControlerPJPAuto.Text" : "FrmPrefetch.lblCheminEZControlerManuel.Text");
            }
        }

        private void chkFraisDePriseEnChargeCommandeEurosMagasin_CheckedChanged(object sender, EventArgs e)
        {
            // The charge and threshold fields stay enabled while the photographer has online
            // payment available, even when the store checkbox is cleared.
            bool isChecked = chkFraisDePriseEnChargeCommandeEurosMagasin.Checked || (_Photographe != null && _Photographe.OptionPaiementEnLigneDisponible);
            txtFraisPriseEnCharge.Enabled = isChecked; txtPalierCommande.Enabled = isChecked;
        }

        private void txtPrixIndex_TextChanged(object sender, EventArgs e)
        {
            double dblver = 0;
            // Same non-negative decimal rule as the other fee fields. Each fee field has its own
            // flag, so one invalid entry disables the fees save button.
            _CheckFraisIndex = (txtPrixIndex.Text == "" || (double.TryParse(Zenrotix.Tools.Util.FormaterTextBoxDecimal(txtPrixIndex.Text), out dblver) && dblver >= 0));
            btnSaveFrais.Enabled = SaveFraisPossible();
        }

        private void txtPrixCd_TextChanged(object sender, EventArgs e)
        {
            double dblver = 0;
            _CheckFraisCd = (txtPrixCd.Text == "" || (double.TryParse(Zenrotix.Tools.Util.FormaterTextBoxDecimal(txtPrixCd.Text), out dblver) && dblver >= 0));
            btnSaveFrais.Enabled = SaveFraisPossible();
        }

        private void btnCG_Click(object sender, EventArgs e)
        {
            try
            {
                // The CG text is saved first and the price list second. A refused CG save is
                // turned into an exception so that it reaches the shared catch, and in that case
                // the price list is not sent.
                Zenrotix.TelriTia.ServiceClient.Service.Photographe PhotographeUpd = _Service.GetPhotographer(_Demandeur, _Demandeur.Login);
                Boolean success = _Service.ModifyPhotographerCGId(_Demandeur, PhotographeUpd.Id, rtbCG.Text);
                if (!success) { throw new Exception(_Translator.GetTranslation("FrmPrefetch.Message.InfoEchecSauvegarde")); }
                if (_bPriceListFileChanged)
                {
                    // The price-list file is uploaded only when _bPriceListFileChanged is set, so
                    // saving the CG alone does not resend an unchanged list.
                    _Service.SetPhotographerPriceList(_Demandeur, PhotographeUpd.Id, _PriceListFile);
                }
                toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoEnregistrementCG");
            }
            catch (Exception ex)
            {
                if (LOGGER.IsErrorEnabled) { LOGGER.Error("ERRNO 7018", ex); }
                System.Windows.Forms.MessageBox.Show(_Translator.GetTranslation("FrmPrefetch.Message.InfoEchecSauvegarde"), _Translator.GetTranslation("FrmPrefetch.Message.TitreEchecSauvegarde"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }
        }

        private void numResolution_ValueChanged(object sender, EventArgs e)
        {
            // A resolution of zero is treated as not set and blocks the production save.
            _CheckNumResolution = numResolution.Value == 0 ? false : true;
            btnSaveProd.Enabled = SaveProductionPossible();
        }

        private void chkRetourCmdPosteObligatoire_CheckedChanged(object sender, EventArgs e)
        {
            // Checking the mandatory option locks the plain option so that it cannot be changed
            // while the mandatory one is on.
            if (chkRetourCmdPosteObligatoire.Checked)
            {
                chkRetourCmdPoste.Enabled = false;
            }
            else
            {
                chkRetourCmdPoste.Enabled = true;
            }
        }

        private void chkRetourCmdPoste_CheckedChanged(object sender, EventArgs e)
        {
            // The mandatory option can be edited only while the plain option is checked. Only
            // Enabled changes here; the other box's Checked value is left as it is.
            if (chkRetourCmdPoste.Checked)
            {
                chkRetourCmdPosteObligatoire.Enabled = true;
            }
            else
            {
                chkRetourCmdPosteObligatoire.Enabled = false;
            }
        }

        private void buttonCreateOrCleanFolders_Click(object sender, EventArgs e)
        {
            try
            {
                // Collects the folders to create and clean, in order. Orders and printed orders
                // are always included, the waiting folder only when that option is on and has a
                // path, then the temporary folder.
                List<folderInfo> folders = new List<folderInfo>();
                folders.Add(new folderInfo(this, lblCheminCommandes.Text, txtCheminCommandes));
                folders.Add(new folderInfo(this, lblCheminCommandesTirees.Text, txtCheminCommandesTirees));
                // quand waiting order et chemin défini
                if (chkWaitingOrder.Checked && !string.IsNullOrEmpty(txtCheminWaitingOrder.Text))
                {
                    folders.Add(new folderInfo(this, _Translator.GetTranslation("FrmPrefetch.chkWaitingOrder.FolderLabel"), txtCheminWaitingOrder));
                }
                folders.Add(new folderInfo(this, lblCheminTemporaire.Text, txtCheminTemporaire));
                // Album folders are added only after the photographer and its options are loaded
                // and the album option is on. The EZControler purge and output folders
                // additionally need their checkbox.
                if ((_Photographe != null) && _OptionsChargees && _OptionsPhotographe.OptionAlbum)
                {
                    folders.Add(new folderInfo(this, lblCheminCommandesAlbumsNonValidees.Text, txtCheminCommandesAlbumsNonValidees));
                    folders.Add(new folderInfo(this, lblCheminCommandesAlbumsNonValidees.Text, txtCheminCommandesAlbumsNonValidees, "BooksExtraData"));
                    folders.Add(new folderInfo(this, lblCheminEZControlerInput.Text, txtCheminEZControlerInput));
                    if (chkEZControler.Checked)
                    {
                            folders.Add(new folderInfo(this, lblCheminAPurgerEZControler.Text, txtCheminAPurgerEZControler));
                            folders.Add(new folderInfo(this, lblCheminSortieEZControler.Text, txtCheminSortieEZControler));
                    }
                    folders.Add(new folderInfo(this, lblCheminFusionAlbum.Text, txtCheminFusionAlbum));
                    folders.Add(new folderInfo(this, lblCheminCommandesAlbums.Text, txtCheminCommandesAlbums));
                }

                // Lists every path and asks for confirmation. Anything but Yes aborts before any
                // folder is touched.
                string msg = _Translator.GetTranslation("FrmPrefetch.buttonCreateOrCleanFolders.Confirm") + "\n\n";
                foreach (folderInfo f in folders)
                {
                    msg += " - " + f.path + "\n";
                }
                if (MessageBox.Show(this, msg, this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    return;
                }
                msg = _Translator.GetTranslation("FrmPrefetch.buttonCreateOrCleanFolders.Done") + "\n\n";
                foreach (folderInfo toWorkWith in folders)
                {
                    // Each folder is created and then cleaned, in list order. The first exception
                    // stops the loop and is shown by the catch, so folders later in the list are
                    // left untouched.
                    toWorkWith.create(this);
                    toWorkWith.clean(this);
                    msg += " - " + toWorkWith.path + "\n";
                }

                {
                    // The archive folder is only created, never cleaned, and it is not listed in
                    // either message.
                    folderInfo toCreate = new folderInfo(this, lblCheminArchives.Text, txtCheminArchives);
                    toCreate.create(this);
                }
                MessageBox.Show(this, msg, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                // The path validators are re-run by hand so that their _Check flags and save
                // buttons pick up the folders that now exist on disk.
                txtCheminWaitingOrder_TextChanged(null, null);
                txtCheminCommandes_TextChanged(null, null);
                txtCheminArchives_TextChanged(null, null);
                txtCheminCommandesTirees_TextChanged(null, null);
                txtCheminTemporaire_TextChanged(null, null);
                txtCheminCommandesAlbumsNonValidees_TextChanged(null, null);
                txtCheminEZControlerManuel_TextChanged(null, null);
                txtCheminAPurgerEZControler_TextChanged(null, null);
                txtCheminSortieEZControler_TextChanged(null, null);
                txtCheminFusionAlbum_TextChanged(null, null);
                txtCheminCommandesAlbums_TextChanged(null, null);
                txtCheminCommandesAlbums_TextChanged(null, null);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, this.Text, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        #region WaitingOrder
        private void btnSelectWaitingOrder_Click(object sender, EventArgs e)
        {
            // After a folder is picked, the validator is re-run explicitly so that the production
            // save button reflects the new path straight away.
            SelectionRepertoire(txtCheminWaitingOrder);
            txtCheminWaitingOrder_TextChanged(null, null);
        }
        private void txtCheminWaitingOrder_Enter(object sender, EventArgs e)
        {
            // Focus-entry handlers like these write a translated explanation of the focused option
            // to the status bar.
            toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoCheminWaitingOrder");
        }
        private void chkWaitingOrder_Enter(object sender, EventArgs e)
        {
            toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoWaitingOrder");
        }
        private void numNbDossiersMax_Enter(object sender, EventArgs e)
        {
            toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoNbDossiersMax");
        }
        private void numNbJoursAvantPurge_Enter(object sender, EventArgs e)
        {
            toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoNbJoursAvantPurge");
        }
        private void txtCheminWaitingOrder_TextChanged(object sender, EventArgs e)
        {
            // The path is required only when waiting orders are enabled. It must then name a
            // directory that exists now, so the check hits the file system on every edit.
            _CheckProductionCheminWaitingOrder = (!chkWaitingOrder.Checked)
                || (txtCheminWaitingOrder.Text != "" && System.IO.Directory.Exists(txtCheminWaitingOrder.Text));
            btnSaveProd.Enabled = SaveProductionPossible();
        }
        private void chkWaitingOrder_CheckedChanged(object sender, EventArgs e)
        {
            txtCheminWaitingOrder.Enabled = chkWaitingOrder.Checked;
            btnSelectWaitingOrder.Enabled = chkWaitingOrder.Checked;
            // Chemin WaitingOrder vide ?
            if (chkWaitingOrder.Checked && string.IsNullOrEmpty(txtCheminWaitingOrder.Text) && !string.IsNullOrWhiteSpace(txtCheminCommandes.Text))
            {
                // Chemin des commandes
                string path = System.IO.Path.GetDirectoryName(txtCheminCommandes.Text);
                // When enabling with no path yet, a default is derived from the parent of the
                // orders folder. For example, "D:\Labo\Commandes" gives
                // "D:\Labo\WorkFlow\Waiting". For a root such as "D:\", GetDirectoryName returns
                // null and no default is set.
                if (path != null) txtCheminWaitingOrder.Text = System.IO.Path.Combine(path, "WorkFlow\\Waiting");
            }

            // The validator runs on every toggle, because unchecking makes any path valid and
            // checking may make an empty or missing path invalid.
            txtCheminWaitingOrder_TextChanged(null, null);
        }
        #endregion WaitingOrder
    }
    #region Options
    public partial class FrmPrefetch : Form
    {
        #region Validation et Messages de confirmation de saisie
        private void txtPrixExpress_TextChanged(object sender, EventArgs e)
        {
            double dblver = 0;
            // Same non-negative decimal rule as the other fee fields, feeding the fees save
            // button.
            _CheckFraisExpress = (txtPrixExpress.Text == "" || (double.TryParse(Zenrotix.Tools.Util.FormaterTextBoxDecimal(txtPrixExpress.Text), out dblver) && dblver >= 0));
            btnSaveFrais.Enabled = SaveFraisPossible();
        }
        private void txtPrixExpress_Enter(object sender, EventArgs e)
        {
            toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoPrixExpress");
        }
        private void chkImpressionBordereauKioskExclude_Enter(object sender, EventArgs e)
        {
            toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoImpressionBordereauKioskExclude");
        }
        private void chkImpressionAutoBordereauCmd_CheckedChanged(object sender, EventArgs e)
        {
            // The kiosk exclusion option is only shown while automatic slip printing is checked,
            // because it only matters in that case.
            chkImpressionBordereauKioskExclude.Visible = chkImpressionAutoBordereauCmd.Checked;
        }
        #endregion Validation et Messages de confirmation de saisie

        #region ALVIRIO/PB server
        private void cbHTPupdMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing either update-mode combo re-runs the server save check.
            btnSaveServer.Enabled = SaveServerPossible();
        }
        private void cbPBupdMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnSaveServer.Enabled = SaveServerPossible();
        }
        private int HPTupdModeIndexFromStr(string str)
        {
            // A null string is treated like an empty one. Matching ignores case, and anything
            // unknown maps to -1. The result is the combo index: 0 start, 1 stop, 2 manual.
            if (null == str) str = "";
            switch (str.ToLower())
            {
                case "start": return 0;
                case "stop": return 1;
                case "manual": return 2;
            }
            return (-1);
        }
        private string HPTupdModeIndexToStr(int idx)
        {
            // The reverse of the mapping above. An index outside 0 to 2, such as -1 for no
            // selection, gives an empty string.
            switch (idx)
            {
                case 0: return "start";
                case 1: return "stop";
                case 2: return "manual";
            }
            return "";
        }
        /// <summary>
        /// Unlike the ALVIRIO version, a null str throws here.
        /// </summary>
        private int PBupdModeIndexFromStr(string str)
        {
            // Same mapping as the ALVIRIO helper, except that index 2 is "auto" rather than
            // "manual".
            switch (str.ToLower())
            {
                case "start": return 0;
                case "stop": return 1;
                case "auto": return 2;
            }
            return (-1);
        }
        private string PBupdModeIndexToStr(int idx)
        {
            // The reverse of the PB mapping. Any index other than 0, 1 or 2 gives an empty string.
            switch (idx)
            {
                case 0: return "start";
                case 1: return "stop";
                case 2: return "auto";
            }
            return "";
        }
        #endregion ALVIRIO/PB server

        #region Tests
        private void txtPayboxField_TextChanged(object sender, EventArgs e)
        {
            // Paybox field edits re-evaluate both the test button and the payment save button,
            // like the PayPal fields.
            btnTesterComptePaybox.Enabled = TestCBpayboxPossible();
            btnSaveCB.Enabled = SaveCBPossible();
        }

        private void btnTesterComptePaybox_Click(object sender, EventArgs e)
        {
            // The test runs in its own form, which gets the service and the photographer id along
            // with the site, rank and id as currently typed.
            FrmPayboxTest frmPBtest = new FrmPayboxTest(_Service);
            frmPBtest.TestLaunch(_Photographe.Id, txtPayboxSite.Text, txtPayboxRang.Text, txtPayboxId.Text);// popup de suivi du test.
        }
        #endregion Tests

        private void chkBurnOnKiosk_Enter(object sender, EventArgs e)
        {
            toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoBurnOnKiosk");
        }

        private void chkOrderMergeOnly_Enter(object sender, EventArgs e)
        {
          this.toolStripStatusLabelDescription.Text = this._Translator.GetTranslation("FrmPrefetch.Message.InfoOrderMergeOnly");
        }

        private void cbPrintPageOrderOnSheets_Enter(object sender, EventArgs e)
        {
          this.toolStripStatusLabelDescription.Text = this._Translator.GetTranslation("FrmPrefetch.Message.InfoPrintPageOrderOnSheets");
        }

        // email events
        private void cbMailOrderCreatedToSend_CheckedChanged(object sender, EventArgs e)
        {
          // Each send checkbox rebuilds the mail tabs and asks to bring its own tab forward.
          this.mailsTabsUpdate(tbpMailOrderCreated);
        }
        private void cbMailOrderPrintedToSend_CheckedChanged(object sender, EventArgs e)
        {
          this.mailsTabsUpdate(tbpMailOrderPrinted);
        } // private void cbMailOrderPrintedToSend_CheckedChanged(object sender, EventArgs e)
        private void mailsTabsUpdate(TabPage toActivate)
        {
          bool selDone = false;
          // The tab control is emptied and rebuilt so that only the mails set to be sent show a
          // tab, always in created-then-printed order. The requested tab is selected if present,
          // otherwise the first remaining tab, otherwise no tab.
          this.tbcMails.TabPages.Clear();
          if (this.cbMailOrderCreatedToSend.Checked)
          {
            this.tbcMails.TabPages.Add(this.tbpMailOrderCreated);
            if (!selDone && (toActivate == this.tbpMailOrderCreated))
            {
              this.tbcMails.SelectedTab = this.tbpMailOrderCreated;
              selDone = true;
            }
          }
          if (this.cbMailOrderPrintedToSend.Checked)
          {
            this.tbcMails.TabPages.Add(this.tbpMailOrderPrinted);
            if (!selDone && (toActivate == this.tbpMailOrderPrinted))
            {
              this.tbcMails.SelectedTab = this.tbpMailOrderPrinted;
              selDone = true;
            }
          }
          if (!selDone)
          {
            if (this.tbcMails.TabPages.Count > 0)
              this.tbcMails.SelectedTab = this.tbcMails.TabPages[0];
            else
              this.tbcMails.SelectedTab = null;
          } // if (!selDone)
        } // private void mailsTabsUpdate()
          // creates missing default mail values
        private bool mailsTextInit(Zenrotix.TelriTia.ServiceClient.Service.PhotographeConfig cfg)
        {
          // paste '\r\n' chars may add more '\r\n' chars... fix it
          if (!String.IsNullOrEmpty(cfg.MailOrderCreatedSubject))
            cfg.MailOrderCreatedSubject = cfg.MailOrderCreatedSubject.TrimEnd();
          // Trailing whitespace is trimmed first, so text made only of blanks becomes empty and
          // receives a default below. Each empty subject or body is filled from the translation
          // key, with the English text as fallback. The method returns true if at least one
          // default was filled in.
          if (!String.IsNullOrEmpty(cfg.MailOrderCreatedBody))
            cfg.MailOrderCreatedBody = cfg.MailOrderCreatedBody.TrimEnd();
          if (!String.IsNullOrEmpty(cfg.MailOrderPrintedSubject))
            cfg.MailOrderPrintedSubject = cfg.MailOrderPrintedSubject.TrimEnd();
          if (!String.IsNullOrEmpty(cfg.MailOrderPrintedBody))
            cfg.MailOrderPrintedBody = cfg.MailOrderPrintedBody.TrimEnd();
          // fill some default values...
          bool fillDone = false;
          if (String.IsNullOrEmpty(cfg.MailOrderCreatedSubject))
          {
            cfg.MailOrderCreatedSubject = this._Translator.GetTranslationDflt(
              "FrmPrefetch.Mails.OrderCreated.Subject",
              "${storeName}: Your order ${orderId} has been sent");
            fillDone = true;
          } // if (String.IsNullOrEmpty(cfg.MailOrderCreatedSubject))
          if (String.IsNullOrEmpty(cfg.MailOrderCreatedBody))
          {
            cfg.MailOrderCreatedBody = this._Translator.GetTranslationDflt(
              "FrmPrefetch.Mails.OrderCreated.Body",
                "Dear ${consumerFirstName} ${consumerLastName},\r\n" +
                "\r\n" +
                "Your order ${orderId} has been sent to ${storeName}:\r\n" +
                "\r\n" +
                "Reference: ${orderReference}\r\n" +
                "\r\n" +
                "Comment: ${orderComment}\r\n" +
                "\r\n" +
                "Your order:\r\n" +
                "${orderDetail}\r\n" +
                "Transfered files: ${orderFileCount}.\r\n" +
                "\r\n" +
                "Thank you for your order.\r\n" +
                "\r\n" +
                "${storeName}\r\n");
            fillDone = true;
          } // if (String.IsNullOrEmpty(cfg.MailOrderCreatedBody))
          if (String.IsNullOrEmpty(cfg.MailOrderPrintedSubject))
          {
            cfg.MailOrderPrintedSubject = this._Translator.GetTranslationDflt(
              "FrmPrefetch.Mails.OrderPrinted.Subject",
              "${storeName}: Your order ${orderId} has been forwarded to the lab");
            fillDone = true;
          } // if (String.IsNullOrEmpty(cfg.MailOrderPrintedSubject))
          if (String.IsNullOrEmpty(cfg.MailOrderPrintedBody))
          {
            cfg.MailOrderPrintedBody = this._Translator.GetTranslationDflt(
              "FrmPrefetch.Mails.OrderPrinted.Body",
                "Dear ${consumerFirstName} ${consumerLastName},\r\n" +
                "\r\n" +
                "Your order ${orderId} has been forwarded for printing by ${storeName}:\r\n" +
                "\r\n" +
                "Reference: ${orderReference}\r\n" +
                "\r\n" +
                "Comment: ${orderComment}\r\n" +
                "\r\n" +
                "Your order:\r\n" +
                "${orderDetail}\r\n" +
                "Transfered files: ${orderFileCount}.\r\n" +
                "\r\n" +
                "Thank you for your order.\r\n" +
                "\r\n" +
                "${storeName}\r\n");
            fillDone = true;
          } // if (String.IsNullOrEmpty(cfg.MailOrderPrintedBody))
          return fillDone;
        } // private bool mailsTextInit(Zenrotix.TelriTia.ServiceClient.Service.PhotographeConfig cfg)
          // fills job values, executes platform text substitution
        private String mailJobSubst(String txt, String fmt, Zenrotix.TelriTia.ServiceClient.Service.MailJob job, out int txtX, out int txtY)
        {
          // The text is sent to the service for placeholder substitution. A non-empty
          // ParseErrorCode means failure: the zero-based location is returned through the out
          // parameters and a translated exception is thrown. Its message shows the location
          // one-based, so Y 0, X 4 reads as "location Y: 1, X: 5".
          Zenrotix.TelriTia.ServiceClient.Service.MailSubstResult result = this._Service.SubstMailVariables(
            this._Demandeur, txt, fmt, job, null);
          if (!String.IsNullOrEmpty(result.ParseErrorCode))
          {
            txtX = result.ParseLocationX;
            txtY = result.ParseLocationY;
            throw new Exception(
              this._Translator.GetTranslationDflt("FrmPrefetch.MailError." + result.ParseErrorCode,
                "Error code: {0}, location Y: {1}, X: {2}, argument: {3}",
                result.ParseErrorCode,
                result.ParseLocationY + 1, result.ParseLocationX + 1,
                result.ParseArg));
          } // if (!String.IsNullOrEmpty(result.ParseErrorCode))
          // On success the out parameters are set to -1, meaning there is no error location.
          txtX = txtY = -1;
          return result.ParseResult;
        } // private String mailJobSubst()
          // resident only substitution check
        private void mailJobSubstCheck(TextBox txtBx, String fmt)
        {
          // Both positions start at -1. Because out parameters are passed by reference, a failure
          // thrown inside SubstMailVariables itself leaves them at -1, and the caret is then not
          // moved.
          int txtX = -1, txtY = -1;
          try { this.mailJobSubst(txtBx.Text, fmt, null, out txtX, out txtY); }
          catch (Exception)
          {
            // The caret is moved only for a real location that is not the very start (0,0). The
            // box then gets focus and the exception is rethrown for the caller to report.
            if ((txtX >= 0) && (txtY >= 0) && ((txtX > 0) || (txtY > 0)))
              this.txtCaretSet(txtBx, txtX, txtY);
            txtBx.Focus();
            throw;
          } // catch acting on ex
        } // private void mailJobSubstCheck()
          // works similar to TextBox.Select()  but counts x, y from zero (not positions), takes '\n' as whole text line (Control.Text have '\r'\n' <= R.I.P. zoo)
        private void txtCaretSet(TextBox txtBx, int txtX, int txtY)
        {
          // Line endings are normalised in two passes. Existing "\r\n" pairs first become "\n" so
          // they are not doubled, then every "\n" becomes "\r\n". This keeps the character offsets
          // in step with the TextBox's own text.
          String lines = txtBx.Text.Replace("\r\n", "\n");//make from '\r''\n' to '\n'
          lines = lines.Replace("\n", "\r\n");//make from '\n' to '\r''\n'
          int yBeg = 0, yNxt = 0;
          // Walks forward one line per pass, leaving yBeg at the start of the target line. If the
          // text has fewer lines than txtY asks for, the caret is left where it was.
          while (txtY > 0)
          {
            int yEnd = lines.IndexOf('\n', yNxt);//find next '\r''\n'
            if (yEnd < 0)	break;//no inext - R.I.P.
            txtY--;
            yEnd++;//ptr past '\n'
            yBeg = yEnd;// upd beg & move nxt
            yNxt = yEnd;
          } // while (txtY > 0)
          if (txtY > 0)	return;//R.I.P.
          // Clamps the column to the end of its line. For example, with text "ab\ncd", X 1 and Y
          // 1, the line starts at 4 and ends at 6, so the caret goes to 5, just before "d". X 9
          // would be clamped to 6.
          int xEnd = lines.IndexOf('\n', yBeg);// find next '\n' from beg
          if (xEnd < 0)	xEnd = lines.Length;//no '\n' > fix last line
          if ((yBeg + txtX) > xEnd)
          {//too far > fix
            yBeg = xEnd;
          } // if ((yBeg + txtX) > xEnd)
          else
          {
            yBeg += txtX;
          } // if ((yBeg + txtX) > xEnd) else
          // The normalised text is written back before the caret is set, so the offset computed on
          // it matches the box content. Setting the selection length to zero makes this a caret
          // position rather than a selection.
          txtBx.Text = lines; // add '\r'\n' if missing
          txtBx.SelectionLength = 0;// ptr hmm!
          txtBx.SelectionStart = yBeg;//now like usual
        }
    } // public partial class FrmPrefetch : Form
    #endregion Options
}
