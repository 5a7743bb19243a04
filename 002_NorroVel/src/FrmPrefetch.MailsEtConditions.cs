/*
 * Handles the events behind a settings form's mail, price list and sales conditions controls, and
 * shows short hints in the status bar. Saving mail preferences builds a PhotographeConfig from the
 * checkboxes and text boxes, lets mailsTextInit adjust the texts, checks the text of each enabled
 * mail, and only then sends the config to the service. A chosen price list is held in memory in
 * _PriceListFile, and _bPriceListFileChanged marks it as changed; nothing here sends it to the
 * service. Viewing the price list writes a copy to a temp folder and opens that copy.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using Zenrotix.Tools;
using Zenrotix.TelriTia.ServiceClient;
using Zenrotix.TelriTia.ServiceClient.Service;
using System.IO;

namespace NorroVel
{
    public partial class FrmPrefetch : Form
    {
        // ----------------------------------------------------------------------------
        private void btnMailsSave_Click(object sender, EventArgs e)
        {
            // Any failure outside the inner check block, including the service calls, is logged
            // and reported with a generic save-failure message.
            try
            {
                // Cleared first so a success message from an earlier save does not stay visible
                // after this save fails.
                toolStripStatusLabelDescription.Text = "";

                // The photographer is fetched again on each save to get the Id that the config is
                // stored under.
                Zenrotix.TelriTia.ServiceClient.Service.Photographe photographe = _Service.GetPhotographer(_Demandeur, _Demandeur.Login);

                // The config is built only from the controls' current state; no previously saved
                // config is read here.
                PhotographeConfig conf = new PhotographeConfig();
                conf.PhotId = photographe.Id;
                conf.MailOrderCreatedToSend = cbMailOrderCreatedToSend.Checked;
                conf.MailOrderCreatedSubject = txtMailOrderCreatedSubject.Text;
                conf.MailOrderCreatedBody = txtMailOrderCreatedBody.Text;
                conf.MailOrderPrintedToSend = cbMailOrderPrintedToSend.Checked;
                conf.MailOrderPrintedSubject = txtMailOrderPrintedSubject.Text;
                conf.MailOrderPrintedBody = txtMailOrderPrintedBody.Text;
                conf.MailOrderPrintedManualSend = cbMailOrderPrintedManualSend.Checked;
                // When mailsTextInit returns true it has changed the subject and body fields of
                // conf. Those values are copied back into the text boxes so that the checks below
                // and the user see the text that will be saved.
                if(mailsTextInit(conf))
                {
                    txtMailOrderCreatedSubject.Text = conf.MailOrderCreatedSubject;
                    txtMailOrderCreatedBody.Text = conf.MailOrderCreatedBody;
                    txtMailOrderPrintedSubject.Text = conf.MailOrderPrintedSubject;
                    txtMailOrderPrintedBody.Text = conf.MailOrderPrintedBody;
                }
                // The language code comes from the translator, so the saved config follows the
                // interface language in use.
                conf.LangIsoCode = _Translator.GetTranslation("Common.CountryLanguageCode");
                
                // Only mails marked for sending are checked, so a disabled mail is saved with
                // unchecked text. Subjects are checked as "text" and bodies as "html".
                try
                {
                    if (conf.MailOrderCreatedToSend)
                    {
                        mailJobSubstCheck(txtMailOrderCreatedSubject, "text");
                        mailJobSubstCheck(txtMailOrderCreatedBody, "html");
                    }
                    if (conf.MailOrderPrintedToSend)
                    {
                        mailJobSubstCheck(txtMailOrderPrintedSubject, "text");
                        mailJobSubstCheck(txtMailOrderPrintedBody, "html");
                    }
                }
                catch(Exception ex)
                {
                    // An exception from a check is shown with its own message, and the return
                    // skips SetPhotographerConfig, so nothing is saved.
                    MessageBox.Show(ex.Message, _Translator.GetTranslation("FrmPrefetch.Message.TitreEchecSauvegarde"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // Reached only when every mail marked for sending has passed its checks.
                _Service.SetPhotographerConfig(_Demandeur, conf);

                toolStripStatusLabelDescription.Text = _Translator.GetTranslationDflt("FrmPrefetch.Message.InfoEnregistrementMails", "Mails preferences have been saved");
            }
            catch (Exception ex)
            {
                if (LOGGER.IsErrorEnabled) LOGGER.Error("ERRNO 7018", ex);
                MessageBox.Show(_Translator.GetTranslation("FrmPrefetch.Message.InfoEchecSauvegarde"), _Translator.GetTranslation("FrmPrefetch.Message.TitreEchecSauvegarde"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        // -------------------------------------------------------------------------
        private void btnPriceListBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                ofdPriceList.Title = _Translator.GetTranslationDflt("FrmPrefetch.ofdPriceList.Title", "#Selectionnez le fichier des tarifs...");

                // Cancelling the dialog leaves the current price list, the link label and the
                // change flag as they were.
                if (ofdPriceList.ShowDialog(this) != DialogResult.OK)
                    return;

                // The whole file is read into memory. Only the file name is kept, without its
                // folder.
                Zenrotix.TelriTia.ServiceClient.Service.Vignette pf = new Zenrotix.TelriTia.ServiceClient.Service.Vignette();
                pf.Nom = Path.GetFileName(ofdPriceList.FileName);
                pf.Image = File.ReadAllBytes(ofdPriceList.FileName);

                lnkLblPriceList.Text = pf.Nom;
                lnkLblPriceList.Enabled = true;
                btnPriceListDel.Enabled = true;

                // The selection stays in form fields, and the flag marks it as changed.
                _PriceListFile = pf;
                _bPriceListFileChanged = true;
            }
            catch (Exception ex)
            {
                if (LOGGER.IsErrorEnabled)
                    LOGGER.Error("ERRNO pfl1", ex);
                MessageBox.Show(_Translator.GetTranslation("FrmPrefetch.Message.InfoEchecSauvegarde"), _Translator.GetTranslation("FrmPrefetch.Message.TitreEchecSauvegarde"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        // -------------------------------------------------------------------------
        private void btnPriceListDel_Click(object sender, EventArgs e)
        {
            // The flag is set even on removal, so a null _PriceListFile after removal can be told
            // apart from a price list that was never touched.
            _bPriceListFileChanged = true;
            _PriceListFile = null;
            lnkLblPriceList.Text = _Translator.GetTranslationDflt("FrmPrefetch.lnkLblPriceList.Text.Empty", "No price list");
            lnkLblPriceList.Enabled = false;
            btnPriceListDel.Enabled = false;
        }

        // -------------------------------------------------------------------------
        private void lnkLblPriceList_Click(object sender, EventArgs e)
        {
            try
            {
                // The copy written by the previous click is deleted first. A failure, for example
                // while the file is still open in another program, is ignored, and the unique-name
                // loop below then keeps that file from being overwritten.
                if(!String.IsNullOrEmpty(_PriceListFilePath) && File.Exists(_PriceListFilePath))
                {
                    try
                    {
                        File.Delete(_PriceListFilePath);
                    }
                    catch { }
                }

                // Copies go into a fixed subfolder of the temp folder, which is created on first
                // use.
                string strTmpFolder = Path.Combine(Path.GetTempPath(), "HPTpriceListFile");
                if (!Directory.Exists(strTmpFolder))
                    Directory.CreateDirectory(strTmpFolder);
                int nCompteur = 0;
                string strPriceListFilePath = Path.Combine(strTmpFolder, _PriceListFile.Nom);
                // Picks a free name. If "tarifs.pdf" exists, "tarifs-1.pdf" is tried, then
                // "tarifs-2.pdf", until a name is not taken.
                while (File.Exists(strPriceListFilePath))
                {
                    ++nCompteur;
                    strPriceListFilePath = Path.Combine(strTmpFolder, Path.GetFileNameWithoutExtension(_PriceListFile.Nom) + "-" + nCompteur.ToString() + Path.GetExtension(_PriceListFile.Nom));
                }
                File.WriteAllBytes(strPriceListFilePath, _PriceListFile.Image);
                // Remembered so that the next click can delete this copy.
                _PriceListFilePath = strPriceListFilePath;

                // The process is started from the copy's path, so the copy is opened rather than
                // the file first chosen in the dialog.
                ProcessStartInfo psi = new ProcessStartInfo(strPriceListFilePath);
                Process.Start(psi);
            }
            catch (Exception ex)
            {
                if (LOGGER.IsErrorEnabled)
                    LOGGER.Error("ERRNO pfl2", ex);
                MessageBox.Show(_Translator.GetTranslation("FrmPrefetch.Message.InfoEchecSauvegarde"), _Translator.GetTranslation("FrmPrefetch.Message.TitreEchecSauvegarde"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        // -------------------------------------------------------------------------
        private void rbtConditionsVente_Leave(object sender, EventArgs e)
        {
            // Clears the hint that was set when focus entered this control.
            toolStripStatusLabelDescription.Text = "";
        }

        // -------------------------------------------------------------------------
        private void rbtConditionsVente_Enter(object sender, EventArgs e)
        {
            // Shows a hint about sales conditions while this control has focus.
            toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoConditionsVente");
        }

        // -------------------------------------------------------------------------
        private void btnConditionsVente_Click(object sender, EventArgs e)
        {
            try
            {
                // The photographer Id is needed because the conditions are stored by Id.
                Zenrotix.TelriTia.ServiceClient.Service.Photographe photographe = _Service.GetPhotographer(_Demandeur, _Demandeur.Login);
                
                // The rich text box's Text is sent as it is. A false result is turned into an
                // exception, so it follows the same log-and-message path as a failure in the
                // service call.
                bool bResult = _Service.ModifyPhotographerConditionsVenteId(_Demandeur, photographe.Id, rtbConditionsVente.Text);
                if(!bResult)
                    throw new Exception( _Translator.GetTranslation("FrmPrefetch.Message.InfoEchecSauvegarde") );

                // The status bar is only updated after the service has accepted the text.
                toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoEnregistrementConditionsVente");
            }
            catch (Exception ex)
            {
                if (LOGGER.IsErrorEnabled) LOGGER.Error("ERRNO 7018", ex);
                MessageBox.Show(_Translator.GetTranslation("FrmPrefetch.Message.InfoEchecSauvegarde"), _Translator.GetTranslation("FrmPrefetch.Message.TitreEchecSauvegarde"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        // -------------------------------------------------------------------------
        private void chkFusionAuto_Enter(object sender, EventArgs e)
        {
            // Shows a hint while the checkbox has focus; no handler here clears it.
            toolStripStatusLabelDescription.Text = _Translator.GetTranslationDflt("FrmPrefetch.Message.InfoFusionAuto", "#Automatic merge and print of albums and templates");
        }

        // -------------------------------------------------------------------------
        private void chkFusionAuto_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer's components are disposed only on an explicit Dispose call, not when
            // disposing is false.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
      
    }
}
