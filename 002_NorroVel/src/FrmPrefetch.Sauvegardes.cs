/*
 * Handles the settings form's controls. Focus handlers put a translated help text in the status
 * bar, browse buttons fill path boxes, and each tab's Save button either copies control values
 * into Properties.Settings.Default and calls Save, or sends them to the remote service through
 * _Service, or does both. Text-change handlers recompute the _Check flags and then reset a tab's
 * Save button from the matching Save...Possible method. Every Save handler shares one failure
 * path: log under an error code when error logging is on, then show the translated failure message
 * box.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using Zenrotix.Tools;
using System.Net.NetworkInformation;
using Zenrotix.TelriTia.ServiceClient.Service;
using Microsoft.Win32;
using System.Drawing.Printing;
using System.Xml;
using Zenrotix.Drawing;
using System.ServiceProcess;

namespace NorroVel
{
    public partial class FrmPrefetch : Form
    {
        #region Handler des events des Events des controls

        /// <summary>
        /// The help text depends on chkEZControler. When it is unchecked the manual-path help is
        /// shown; when it is checked the box shows the same help as the auto path box.
        /// </summary>
        private void txtCheminEZControlerManuel_Enter(object sender, EventArgs e)
        {
            if (!this.chkEZControler.Checked) 
            {
                this.toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoCheminEZControlerManuel");
            } 
            else 
            {
                this.toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoCheminEZControlerPJPAuto");
            }

        }

        private void txtCheminEZControlerPJPAuto_Enter(object sender, EventArgs e)
        {
            this.toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoCheminEZControlerPJPAuto");
        }

        private void txtCheminSortieEZControler_Enter(object sender, EventArgs e)
        {
            this.toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoCheminSortieEZControler");
        }

        private void numCanalVisualisationImagesAlbums_Enter(object sender, EventArgs e)
        {
            this.toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoCanalVisualisationImagesAlbums");
        }

        private void chkEZControler_Enter(object sender, EventArgs e)
        {
            this.toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoEZControlerAlbums");
        }

        private void txtCheminAPurgerEZControler_Enter(object sender, EventArgs e)
        {
            this.toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoCheminAPurgerEZControler");
        }

        private void txtCheminFusionAlbum_Enter(object sender, EventArgs e)
        {
            this.toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoCheminFusionAlbum");
        }

        private void txtCheminCommandesAlbums_Enter(object sender, EventArgs e)
        {
            this.toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoCheminCommandesAlbums");
        }
        private void txtFeuillesDansUnCm_Enter(object sender, EventArgs e)
        {
            this.toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoNbFeuillesDansUnCm");
        }

        private void txtMargeSecu_Enter(object sender, EventArgs e)
        {
            this.toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoMargeSecu");
        }

        private void txtCalibration_Enter(object sender, EventArgs e)
        {
            this.toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoCalibration");
        }

        private void txtBandeau_Enter(object sender, EventArgs e)
        {
            this.toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoBandeau");
        }

        private void txtFDPEuros_Enter(object sender, EventArgs e)
        {
            this.toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoFDPEuros");
        }

        private void txtFDPPacks_Enter(object sender, EventArgs e)
        {
            this.toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoFDPPacks");
        }

        private void txtPalierCommande_Enter(object sender, EventArgs e)
        {
            this.toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoPalierCommande");
        }

        private void txtFraisPriseEnCharge_Enter(object sender, EventArgs e)
        {
            this.toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoFDPC");
        }

        private void chkRetourCmdPoste_Enter(object sender, EventArgs e)
        {
            this.toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoRetourCommandePoste");
        }

        private void chkRetourCmdPosteObligatoire_Enter(object sender, EventArgs e)
        {
            this.toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoRetourCommandePosteObligatoire");
        }

        private void chkFraisDePriseEnChargeCommandeEurosMagasin_Enter(object sender, EventArgs e)
        {
            this.toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoFraisDePriseEnChargeCommandeEurosMagasin");
        }

        private void txtPrixIndex_Enter(object sender, EventArgs e)
        {
            this.toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoPrixIndex");
        }

        /// <summary>
        /// Clearing the status text on Leave stops the price help from staying visible after focus
        /// moves to a control that sets no text of its own.
        /// </summary>
        private void txtPrixIndex_Leave(object sender, EventArgs e)
        {
            this.toolStripStatusLabelDescription.Text = "";
        }

        private void txtPrixCd_Enter(object sender, EventArgs e)
        {
            this.toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoPrixCd");
        }

        private void txtPrixCd_Leave(object sender, EventArgs e)
        {
            this.toolStripStatusLabelDescription.Text = "";
        }

        private void rtbCG_Enter(object sender, EventArgs e)
        {
            this.toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoCGs");
        }

        private void rtbCG_Leave(object sender, EventArgs e)
        {
            this.toolStripStatusLabelDescription.Text = "";
        }

        /// <summary>
        /// The filter is set on every click because ofdImage is also used by the banner button. The
        /// chosen path stays in _PathCalibration until btnSaveBurn writes it to settings.
        /// Cancelling keeps the previous path and image.
        /// </summary>
        private void btnSelectCalibration_Click(object sender, EventArgs e)
        {
            ofdImage.Filter = "JPG File|*.jpg";

            if (ofdImage.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                _PathCalibration = ofdImage.FileName;
                // A Bitmap built from a file path keeps that file locked for as long as the bitmap
                // lives. Assigning BackgroundImage is what ptbCalibration_BackgroundImageChanged
                // reacts to.
                this.ptbCalibration.BackgroundImage = new Bitmap(ofdImage.FileName);
            }
        }

        private void btnSelectBandeau_Click(object sender, EventArgs e)
        {
            ofdImage.Filter = "JPG File|*.jpg";

            if (ofdImage.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                _PathBandeau = ofdImage.FileName;
                this.ptbBandeau.BackgroundImage = new Bitmap(ofdImage.FileName);
            }
            else
            {
                // Cancelling clears the banner, unlike the calibration button. The path becomes
                // empty and a 1x1 bitmap replaces the image, so BackgroundImage stays non-null and
                // _CheckBandeau stays true. A later burn save then stores an empty IMAGE_BANDEAU.
                _PathBandeau = "";
                this.ptbBandeau.BackgroundImage = new Bitmap(1, 1);
            }
        }

        private void btnSelectCheminCommandes_Click(object sender, EventArgs e)
        {
            // Each browse button passes its own text box to SelectionRepertoire. The box's
            // TextChanged handler below then revalidates the folder.
            SelectionRepertoire(this.txtCheminCommandes);
        }
        private void btnSelectCheminCommandesTirees_Click(object sender, EventArgs e)
        {
            SelectionRepertoire(this.txtCheminCommandesTirees);            
        }

        private void btnSelectCheminArchives_Click(object sender, EventArgs e)
        {
            SelectionRepertoire(this.txtCheminArchives);            
        }

        private void btnSelectCheminTemporaire_Click(object sender, EventArgs e)
        {
            SelectionRepertoire(this.txtCheminTemporaire);
        }

        private void btnSelectCheminCommandesAlbumsNonValidees_Click(object sender, EventArgs e)
        {
            SelectionRepertoire(this.txtCheminCommandesAlbumsNonValidees);
        }

        private void btnSelectCheminEZControlerManuel_Click(object sender, EventArgs e)
        {
            // The manual browse button targets txtCheminEZControlerInput, the same box whose text
            // is validated by txtCheminEZControlerManuel_TextChanged.
            SelectionRepertoire(this.txtCheminEZControlerInput);
          }

        private void btnSelectCheminAPurgerEZControler_Click(object sender, EventArgs e)
        {
            SelectionRepertoire(this.txtCheminAPurgerEZControler);
        }

        private void btnSelectCheminSortieEZControler_Click(object sender, EventArgs e)
        {
            SelectionRepertoire(this.txtCheminSortieEZControler);
        }

        private void btnSelectCheminFusionAlbum_Click(object sender, EventArgs e)
        {
            SelectionRepertoire(this.txtCheminFusionAlbum);
        }

        private void btnSelectCheminCommandesAlbums_Click(object sender, EventArgs e)
        {
            SelectionRepertoire(this.txtCheminCommandesAlbums);
        }

        private void btnSaveBurn_Click(object sender, EventArgs e)
        {
            try
            {
                // The paths are assigned before ConfigValide runs, so any settings it reads
                // already hold the new image paths when CONFIG_VALID is computed.
                Properties.Settings.Default.IMAGE_BANDEAU = _PathBandeau;
                Properties.Settings.Default.IMAGE_CALIBRATION = _PathCalibration;
                Properties.Settings.Default.CONFIG_VALID = ConfigValide();
                // Nothing is persisted unless Save is reached. If an earlier line throws, the
                // in-memory values are changed but the stored file keeps the old ones.
                Properties.Settings.Default.Save();
                this.toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoEnregistrementGravure");
            }
            catch (Exception ex)
            {
                // The exception is logged only when the logger has error level enabled, but the
                // message box below is shown in every failure case.
                if (LOGGER.IsErrorEnabled)
                {
                    LOGGER.Error("ERRNO 7011", ex);
                }
                System.Windows.Forms.MessageBox.Show(this._Translator.GetTranslation("FrmPrefetch.Message.InfoEchecSauvegarde"), this._Translator.GetTranslation("FrmPrefetch.Message.TitreEchecSauvegarde"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Writes the service endpoint address into an XML configuration file next to the
        /// executable, then stores the server-tab settings. The XML file is written before the
        /// settings, so a failure while saving the settings leaves the new address on disk but the
        /// other values unsaved.
        /// </summary>
        private void btnSaveServer_Click(object sender, EventArgs e)
        {
            try
            {
                // Sauvegarde de l'adresse pour la string de connexion du service ALVIRIO 

                XmlDocument config = new XmlDocument();

                // The file is resolved against the executable's folder rather than the current
                // directory, using the file name held in CONFIG_FILE_LABO.
                string pathEZCtrlSpawn = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), Properties.Settings.Default.CONFIG_FILE_LABO);

                // A missing or malformed file throws here, and the catch block below shows the
                // failure box before anything has been written.
                config.Load(pathEZCtrlSpawn);

                XmlElement root = config.DocumentElement;

                // The XPath starts at the document root, so only endpoints exactly under
                // configuration/system.serviceModel/client are considered.
                XmlNodeList nodes = root.SelectNodes("/configuration/system.serviceModel/client/endpoint");

                foreach (XmlNode node in nodes)
                {
                    // Only the endpoint named ZenrotixEndPoints gets the new address, and the loop
                    // stops at the first match, so a second endpoint with the same name keeps its
                    // old address. An endpoint without a name attribute throws here, and the catch
                    // block below reports the whole save as failed.
                    if (node.Attributes["name"].Value == ("ZenrotixEndPoints"))
                    {
                        // If the matching endpoint has no address attribute, this line throws. The
                        // file is then not saved and the failure box is shown.
                        node.Attributes["address"].Value = txtURL.Text;
                        break;
                    }
                }

                config.Save(pathEZCtrlSpawn);

                Properties.Settings.Default.MAGASIN_SECURISE = this.chkMagasinSecurise.Checked;
                Properties.Settings.Default.CONFIG_VALID = ConfigValide();
                // The combo box positions are turned into stored strings by HPTupdModeIndexToStr
                // and PBupdModeIndexToStr, so the order of the combo entries must match what those
                // methods expect.
                Properties.Settings.Default.UPDATE_NORROVEL_MODE = HPTupdModeIndexToStr(this.cbHTPupdMode.SelectedIndex);
                Properties.Settings.Default.UPDATE_PBBORNE_MODE = PBupdModeIndexToStr(this.cbPBupdMode.SelectedIndex);
                Properties.Settings.Default.Save();
                
                this.toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoEnregistrementService");
            }
            catch (Exception ex)
            {
                if (LOGGER.IsErrorEnabled)
                {
                    LOGGER.Error("ERRNO 7012", ex);
                }
                System.Windows.Forms.MessageBox.Show(this._Translator.GetTranslation("FrmPrefetch.Message.InfoEchecSauvegarde"), this._Translator.GetTranslation("FrmPrefetch.Message.TitreEchecSauvegarde"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

        }

        private void btnSaveCompte_Click(object sender, EventArgs e)
        {
            try
            {
                // The login is stored as typed. The password is passed through Util.XOR with
                // KEY_READ_CONFIG before it is stored.
                Properties.Settings.Default.LOGIN = txtLogin.Text;
                Properties.Settings.Default.PASSWORD = Util.XOR(txtPassword.Text, KEY_READ_CONFIG);

                // CONFIG_VALID is recomputed after the new credentials are assigned, as in the
                // other save handlers.
                Properties.Settings.Default.CONFIG_VALID = ConfigValide();
                Properties.Settings.Default.Save();
                // Tabs are removed only when the account was valid when the form loaded and the
                // login or password now differs from those original values. A first-time account
                // entry leaves the tabs in place.
                if (_CompteOrigineValide)
                {
                    // Suppression des onglets en cas de changement de compte
                    if (txtLogin.Text != _LoginOrigine || txtPassword.Text != _PasswordOrigine)
                    {
                        // Pages are collected first and removed afterwards, because removing items
                        // from TabPages while a foreach is enumerating it would make the
                        // enumerator throw.
                        List<TabPage> _tbpTaoAsupprimer = new List<TabPage>();

                        foreach (TabPage tb in tbcParameter.TabPages)
                        {
                            // Only the account and server tabs stay. The removed pages are not
                            // added back by this handler.
                            if (tb != tbpCompte && tb != tbpServer)
                            {
                                _tbpTaoAsupprimer.Add(tb);
                            }
                        }

                        foreach (TabPage tb1 in _tbpTaoAsupprimer)
                        {
                            tbcParameter.TabPages.Remove(tb1);
                        }
                    }
                }
                this.toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoEnregistrementCompte");
            }
            catch (Exception ex)
            {
                if (LOGGER.IsErrorEnabled)
                {
                    LOGGER.Error("ERRNO 7013", ex);
                }
                System.Windows.Forms.MessageBox.Show(_Translator.GetTranslation("FrmPrefetch.Message.InfoEchecSauvegarde"), this._Translator.GetTranslation("FrmPrefetch.Message.TitreEchecSauvegarde"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Has two independent parts. The remote photographer update swallows its own errors after
        /// logging them, so a service failure still lets the local settings below be saved without
        /// any message box.
        /// </summary>
        private void btnSaveProd_Click(object sender, EventArgs e)
        {
            try
            {
                // With no service connection, the remote part is skipped and only local settings
                // are saved.
                if (_Service != null)
                {
                    try
                    {
                        // The current record is fetched first and only selected fields are
                        // overwritten, so every other photographer field is sent back with the
                        // server's own values.
                        Photographe _PhotographeMaJ = _Service.GetPhotographer(_Demandeur, _Demandeur.Login);

                        if (_PhotographeMaJ != null)
                        {
                            // Convert.ToInt32 on a decimal rounds to the nearest integer, with
                            // halves going to the even value. For example, 300.5 becomes 300 and
                            // 301.5 becomes 302.
                            _PhotographeMaJ.ResolutionDpi = Convert.ToInt32(numResolution.Value);

                            _PhotographeMaJ.ImpressionBordereauAuto = this.chkImpressionAutoBordereauCmd.Checked;

                            double _NbFeuillesParCm = 0;

                            // The text is first normalised by Util.FormaterTextBoxDecimal and then
                            // parsed with the current culture. Any text that fails to parse, such
                            // as "abc", stores 0.
                            if (double.TryParse(Util.FormaterTextBoxDecimal(txtFeuillesDansUnCm.Text), out _NbFeuillesParCm))
                            {
                                _PhotographeMaJ.NombreFeuillesParCm = _NbFeuillesParCm;
                            }
                            else
                            {
                                _PhotographeMaJ.NombreFeuillesParCm = 0;
                            }

                            int _Marge = 0;

                            // int.TryParse sets _Marge to 0 when it fails, so text such as "5.5"
                            // or an empty box stores a margin of 0.
                            if (int.TryParse(txtMargeSecu.Text, out _Marge))
                            {
                                _PhotographeMaJ.MargeSecu = _Marge;
                            }
                            else
                            {
                                _PhotographeMaJ.MargeSecu = _Marge;
                            }

                            _PhotographeMaJ.ExpressOn = this.chkCommandeExpress.Checked;

                            // The update is sent once, after all the fields are set. If it fails,
                            // the catch below logs the error and the record stays as it was on the
                            // server.
                            _Service.ModifyPhotographer(_Demandeur, _PhotographeMaJ);
                        }
                    }
                    catch (Exception _ex)
                    {
                        if (LOGGER.IsErrorEnabled)
                        {
                            LOGGER.Error("ERRNO 70XX", _ex);
                        }
                    }
                }

                Properties.Settings.Default.RUN_SERVICE_RAPATRIEMENT_CMDS = (bool)chkDemarrerServiceRapatriementCmds.Checked;

                Properties.Settings.Default.PRINT_ORDER_BORDEREAU_CMD = this.chkImpressionImageCommande.Checked;
                Properties.Settings.Default.ORDER_DONT_PRINT_NOTE_FOR_KIOSK = this.chkImpressionBordereauKioskExclude.Checked;
                Properties.Settings.Default.ORDER_MANAGER_MERGE_ONLY = this.chkOrderMergeOnly.Checked;
                // The setting is the inverse of the checkbox: ticking the print-page-number option
                // stores ORDER_MERGE_NOPAGENUMBER as false.
                Properties.Settings.Default.ORDER_MERGE_NOPAGENUMBER = !this.cbPrintPageOrderOnSheets.Checked;
                Properties.Settings.Default.ORDER_MANAGER_CMD_PATH = this.txtCheminCommandes.Text;
                // QSS_PATH takes the same box as the orders path. btnSaveShop writes the same key
                // from the same box.
                Properties.Settings.Default.QSS_PATH = this.txtCheminCommandes.Text;
                Properties.Settings.Default.ORDER_MANAGER_CMD_TIREES_PATH = this.txtCheminCommandesTirees.Text;
                Properties.Settings.Default.ORDER_MANAGER_ARCH_PATH = this.txtCheminArchives.Text;
                // The read wait time is stored as the raw decimal from the numeric control, while
                // the other numeric values are cast to int, which truncates any fraction.
                Properties.Settings.Default.ORDER_MANAGER_TIME_WAIT_READ = this.numTpsAttenteLecture.Value;
                Properties.Settings.Default.ORDER_MANAGER_TIME_WAIT_DEL = (int)this.numTpsAttenteSuppression.Value;
                Properties.Settings.Default.ORDER_MANAGER_FOLDER_LIMIT = (int)this.numNbDossiersMax.Value;
                Properties.Settings.Default.ORDER_MANAGER_FOLDER_PURGE_NBDAYS = (int)this.numNbJoursAvantPurge.Value;
                Properties.Settings.Default.ORDER_MANAGER_WAIT_PATH = this.txtCheminWaitingOrder.Text;
                // The search mode is rewritten only when the waiting-order checkbox differs from
                // the stored flag: turning it on sets mode 1 and turning it off sets mode 0. When
                // the flag is unchanged, whatever SEARCH_MODE already holds is kept.
                if (Properties.Settings.Default.ORDER_MANAGER_WAIT_ENABLED != this.chkWaitingOrder.Checked)
                {
                    if (this.chkWaitingOrder.Checked)
                    {
                        Properties.Settings.Default.ORDER_MANAGER_SEARCH_MODE = 1;
                    }
                    else
                    {
                        Properties.Settings.Default.ORDER_MANAGER_SEARCH_MODE = 0;
                    }
                    Properties.Settings.Default.ORDER_MANAGER_WAIT_ENABLED = this.chkWaitingOrder.Checked;
                }
                Properties.Settings.Default.TEMP_DIR = this.txtCheminTemporaire.Text;

                // Album settings are written only when a photographer is loaded, the options have
                // been loaded and the album option is on. Otherwise the stored album keys keep
                // their previous values. The null check comes first so that the later checks are
                // skipped when there is no photographer.
                if (_Photographe != null && _OptionsChargees && _OptionsPhotographe.OptionAlbum)
                {
                    Properties.Settings.Default.ORDER_MANAGER_CANAL_VISUALISATION_IMAGES_ALBUMS = (int)numCanalVisualisationImagesAlbums.Value;
                    Properties.Settings.Default.ORDER_MANAGER_CMD_ALBUMS_NON_VALIDEES_PATH = this.txtCheminCommandesAlbumsNonValidees.Text;
                    Properties.Settings.Default.ORDER_MANAGER_EZ_CONTROLER = this.chkEZControler.Checked;
                    Properties.Settings.Default.ORDER_MANAGER_AUTO_MERGE = this.chkFusionAuto.Checked;
                    // Both the manual and the auto EZ input path keys take their value from the
                    // single txtCheminEZControlerInput box.
                    Properties.Settings.Default.ORDER_MANAGER_EZ_CONTROLER_PJP_MANUEL_PATH = this.txtCheminEZControlerInput.Text;
                    Properties.Settings.Default.ORDER_MANAGER_EZ_CONTROLER_PJP_AUTO_PATH = this.txtCheminEZControlerInput.Text;
                    Properties.Settings.Default.ORDER_MANAGER_EZ_CONTROLER_A_PURGER_PATH = this.txtCheminAPurgerEZControler.Text;
                    Properties.Settings.Default.ORDER_MANAGER_EZ_CONTROLER_DEST_PATH = this.txtCheminSortieEZControler.Text;
                    Properties.Settings.Default.ORDER_MANAGER_CMD_ALBUMS_FUSION_PATH = this.txtCheminFusionAlbum.Text;
                    Properties.Settings.Default.ORDER_MANAGER_CMD_ALBUMS_PATH = this.txtCheminCommandesAlbums.Text;
                }
                Properties.Settings.Default.Save();
                
                this.toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoEnregistrementProduction");
            }
            catch (Exception ex)
            {
                if (LOGGER.IsErrorEnabled)
                {
                    LOGGER.Error("ERRNO 7016", ex);
                }
                System.Windows.Forms.MessageBox.Show(this._Translator.GetTranslation("FrmPrefetch.Message.InfoEchecSauvegarde"), this._Translator.GetTranslation("FrmPrefetch.Message.TitreEchecSauvegarde"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

        }

        /// <summary>
        /// Writes five of the order-manager keys that btnSaveProd also writes, taking them from the
        /// same controls, with no remote call and no path or album handling.
        /// </summary>
        private void btnSaveOrdersManager_Click(object sender, EventArgs e)
        {
            try
            {
                Properties.Settings.Default.ORDER_MANAGER_CMD_PATH = this.txtCheminCommandes.Text;
                Properties.Settings.Default.ORDER_MANAGER_CMD_TIREES_PATH = this.txtCheminCommandesTirees.Text;
                Properties.Settings.Default.ORDER_MANAGER_ARCH_PATH = this.txtCheminArchives.Text;
                Properties.Settings.Default.ORDER_MANAGER_TIME_WAIT_READ = this.numTpsAttenteLecture.Value;
                Properties.Settings.Default.ORDER_MANAGER_TIME_WAIT_DEL = (int)this.numTpsAttenteSuppression.Value;
                Properties.Settings.Default.Save();

                this.toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoEnregistrementOrdersManager");
            }
            catch (Exception ex)
            {
                if (LOGGER.IsErrorEnabled)
                {
                    LOGGER.Error("ERRNO 7016", ex);
                }
                System.Windows.Forms.MessageBox.Show(this._Translator.GetTranslation("FrmPrefetch.Message.InfoEchecSauvegarde"), this._Translator.GetTranslation("FrmPrefetch.Message.TitreEchecSauvegarde"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

        }
        private void btnSaveShop_Click(object sender, EventArgs e)
        {
            try
            {
                // Both keys are also written by btnSaveProd, so whichever button is clicked last
                // decides the stored values.
                Properties.Settings.Default.QSS_PATH = this.txtCheminCommandes.Text;
                Properties.Settings.Default.TEMP_DIR = this.txtCheminTemporaire.Text;
                Properties.Settings.Default.Save();

                this.toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoEnregistrementShop");
            }
            catch (Exception ex)
            {
                if (LOGGER.IsErrorEnabled)
                {
                    LOGGER.Error("ERRNO 7017", ex);
                }
                System.Windows.Forms.MessageBox.Show(this._Translator.GetTranslation("FrmPrefetch.Message.InfoEchecSauvegarde"), this._Translator.GetTranslation("FrmPrefetch.Message.TitreEchecSauvegarde"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

        }
        private void btnSaveCB_Click(object sender, EventArgs e)
        {
            try
            {
                // The selected radio button decides the payment type and what the three text
                // values mean. VAD sends null for all three, while the other two options map their
                // own boxes onto identifier, password and signature.
                Photographe.TypePaiementEnLigne _paiementEnLigne;
                string _Identifiant = null;
                string _MotDePasse = null;
                string _Signature = null;
                if (rdoPaiementVAD.Checked)
                {
                    _paiementEnLigne = Photographe.TypePaiementEnLigne.PaiementVAD;
                }
                else if (rdoPaiementPayPal.Checked)
                {
                    _paiementEnLigne = Photographe.TypePaiementEnLigne.PayPal;
                    _Identifiant = txtLoginPayPal.Text;
                    _MotDePasse = txtPasswordPayPal.Text;
                    _Signature = txtSignaturePayPal.Text;
                }
                else if (rdoPaiementPaybox.Checked)
                {
                    _paiementEnLigne = Photographe.TypePaiementEnLigne.Paybox;
                    _Identifiant = txtPayboxSite.Text;
                    _MotDePasse = txtPayboxRang.Text;
                    _Signature = txtPayboxId.Text;
                }
                else
                {
                    // With no radio button checked, this exception sends control to the shared
                    // failure path, so nothing is sent to the service.
                    throw (new Exception("Invalid payment mode"));
                }

                // There is no null check on _Service or _Photographe here. A null value raises an
                // exception that the catch block below turns into the failure message.
                Boolean _Resultat = _Service.ModifyPhotographerPaymentParameters3(this._Demandeur, this._Photographe.Id, _paiementEnLigne, _Identifiant, _MotDePasse, _Signature);

                if (!_Resultat)
                {
                    // A false result from the service is turned into an exception so that it
                    // reaches the same logging and message box as a thrown error.
                    throw (new Exception("Payment mode modification request failed"));
                }

                this.toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoEnregistrementCB");
            }
            catch (Exception ex)
            {
                if (LOGGER.IsErrorEnabled)
                {
                    LOGGER.Error("ERRNO 7018", ex);
                }
                System.Windows.Forms.MessageBox.Show(this._Translator.GetTranslation("FrmPrefetch.Message.InfoEchecSauvegarde"), this._Translator.GetTranslation("FrmPrefetch.Message.TitreEchecSauvegarde"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Reloads the photographer from the service, overwrites the fee and price fields from the
        /// form, then sends the whole record back in a single ModifyPhotographer call.
        /// </summary>
        private void btnSaveFrais_Click(object sender, EventArgs e)
        {
            try
            {
                // A null _Service, or a null photographer returned here, raises an exception at
                // the first use and falls through to the failure box without any update.
                Photographe PhotographeMAJ = _Service.GetPhotographer(_Demandeur, _Demandeur.Login);

                double _FDPEuros = 0;

                // An unparseable shipping amount stores 0. Unlike the amounts below, a negative
                // value parsed here is stored as it is.
                if (double.TryParse(Util.FormaterTextBoxDecimal(txtFDPEuros.Text), out _FDPEuros))
                {
                    PhotographeMAJ.FraisDePortEnPrix = _FDPEuros;
                } else {
                    PhotographeMAJ.FraisDePortEnPrix = 0;
                }

                // This is assigned before the check below, so ticking the in-store fee checkbox
                // alone is enough to enable saving the threshold and handling fee.
                PhotographeMAJ.FraisPriseEnChargeEurosMagasin = chkFraisDePriseEnChargeCommandeEurosMagasin.Checked;

                PhotographeMAJ.CDburnOnKiosk = chkBurnOnKiosk.Checked;

                // When neither online payment is available nor the in-store fee is ticked,
                // MontantPalierDeLaCommande and FraisDePriseEnCharge are not touched and keep the
                // values returned by the service.
                if (PhotographeMAJ.OptionPaiementEnLigneDisponible || PhotographeMAJ.FraisPriseEnChargeEurosMagasin)
                {
                    double _MontantPalierDeLaCommande = 0;

                    if (double.TryParse(Util.FormaterTextBoxDecimal(txtPalierCommande.Text), out _MontantPalierDeLaCommande))
                    {
                        // Negative amounts are clamped to 0. For example, "-5" parses to -5 and 0
                        // is stored, and an unparseable text also stores 0.
                        if (_MontantPalierDeLaCommande >= 0)
                        {
                            PhotographeMAJ.MontantPalierDeLaCommande = _MontantPalierDeLaCommande;
                        } else {
                            PhotographeMAJ.MontantPalierDeLaCommande = 0;
                        }
                    }
                    else
                    {
                        PhotographeMAJ.MontantPalierDeLaCommande = 0;
                    }

                    double _FraisDePriseEnCharge = 0;

                    if (double.TryParse(Util.FormaterTextBoxDecimal(txtFraisPriseEnCharge.Text), out _FraisDePriseEnCharge))
                    {
                        if (_FraisDePriseEnCharge >= 0)
                        {
                            PhotographeMAJ.FraisDePriseEnCharge = _FraisDePriseEnCharge;
                        }
                        else
                        {
                            PhotographeMAJ.FraisDePriseEnCharge = 0;
                        }
                    }
                    else
                    {
                        PhotographeMAJ.FraisDePriseEnCharge = 0;
                    }
                }

                PhotographeMAJ.RetourDesCommandesParPoste = chkRetourCmdPoste.Checked;
                PhotographeMAJ.RetourDesCommandesParPosteObligatoire = chkRetourCmdPosteObligatoire.Checked;

                int _FDPpacks = 0;

                // Packs are parsed as an integer, so "2.5" fails to parse and 0 is stored.
                if (int.TryParse(txtFDPPacks.Text, out _FDPpacks))
                {
                    PhotographeMAJ.FraisDePortEnPacks = _FDPpacks;
                } else {
                    PhotographeMAJ.FraisDePortEnPacks = 0;
                }

                double _PrixIndex = 0;

                if (double.TryParse(Util.FormaterTextBoxDecimal(txtPrixIndex.Text), out _PrixIndex))
                {
                    if (_PrixIndex >= 0)
                    {
                        PhotographeMAJ.PrixIndex = _PrixIndex;
                    } else {
                        PhotographeMAJ.PrixIndex = 0;
                    }
                } else {
                    PhotographeMAJ.PrixIndex = 0;
                }

                double _PrixCd = 0;

                if (double.TryParse(Util.FormaterTextBoxDecimal(txtPrixCd.Text), out _PrixCd))
                {
                    if (_PrixCd >= 0)
                    {
                        PhotographeMAJ.PrixCd = _PrixCd;
                    } else {
                        PhotographeMAJ.PrixCd = 0;
                    }
                } else {
                    PhotographeMAJ.PrixCd = 0;
                }

                double _PrixExpress = 0;

                // The express price is handled differently from the other prices: a negative or
                // unparseable value stores null instead of 0. For example, an empty box leaves
                // PrixExpress null.
                if (double.TryParse(Util.FormaterTextBoxDecimal(txtPrixExpress.Text), out _PrixExpress))
                {
                    if (_PrixExpress >= 0)
                    {
                        PhotographeMAJ.PrixExpress = _PrixExpress;
                    }
                    else
                    {
                        PhotographeMAJ.PrixExpress = null;
                    }
                }
                else
                {
                    PhotographeMAJ.PrixExpress = null;
                }

                _Service.ModifyPhotographer(_Demandeur, PhotographeMAJ);

                this.toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoEnregistrementFrais");
            }
            catch (Exception _ex)
            {
                if (LOGGER.IsErrorEnabled)
                {
                    LOGGER.Error("ERRNO 70XX", _ex);
                }                
                System.Windows.Forms.MessageBox.Show(this._Translator.GetTranslation("FrmPrefetch.Message.InfoEchecSauvegarde"), this._Translator.GetTranslation("FrmPrefetch.Message.TitreEchecSauvegarde"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

        }

        #endregion
        #region Surcharge des events by Test of validity

        private void txtMagasin_TextChanged(object sender, EventArgs e)
        {
            // The store name flag turns true on any edit, including clearing the box, so only the
            // other conditions in SaveAdressePossible can disable the button.
            _CheckNomMagasin = true;
            btnSaveAdresse.Enabled = SaveAdressePossible();
        }

        private void txtLogin_TextChanged(object sender, EventArgs e)
        {
            // Only an empty string fails this check, so a login made of spaces still counts as
            // filled.
            _CheckLogin = (txtLogin.Text != "");
            btnSaveCompte.Enabled = SaveComptePossible();
        }

        private void txtPassword_TextChanged(object sender, EventArgs e)
        {
            _CheckPassword = (txtPassword.Text != "");
            btnSaveCompte.Enabled = SaveComptePossible();
        }

        private void txtURL_TextChanged(object sender, EventArgs e)
        {
            _CheckURL = (txtURL.Text != "");
            btnSaveServer.Enabled = SaveServerPossible();
        }

        private void ptbCalibration_BackgroundImageChanged(object sender, EventArgs e)
        {
            // The check is only for a non-null image, so the 1x1 placeholder set when the banner
            // dialog is cancelled still counts as present.
            _CheckCalibration = (ptbCalibration.BackgroundImage != null);
            btnSaveBurn.Enabled = SaveBurnPossible();
        }

        private void ptbBandeau_BackgroundImageChanged(object sender, EventArgs e)
        {
            _CheckBandeau = (ptbBandeau.BackgroundImage != null);
            btnSaveBurn.Enabled = SaveBurnPossible();
        }

        private void txtLoginWindows_TextChanged(object sender, EventArgs e)
        {
            _CheckLoginWin = (txtLoginWindows.Text != "");
            btnSaveServer.Enabled = SaveServerPossible();
        }

        private void txtNomPC_TextChanged(object sender, EventArgs e)
        {
            _CheckNomPC = (txtNomPC.Text != "");
            btnSaveServer.Enabled = SaveServerPossible();
        }

        private void txtCheminCommandes_TextChanged(object sender, EventArgs e)
        {
            // The folder must exist when the text changes. Directory.Exists returns false rather
            // than throwing for invalid or inaccessible paths, and because it runs on every
            // keystroke the flag becomes true only once the full path has been typed.
            _CheckProductionCheminCommandes = (txtCheminCommandes.Text != "" && Directory.Exists(txtCheminCommandes.Text));
            btnSaveProd.Enabled = SaveProductionPossible();
        }

        private void txtCheminArchives_TextChanged(object sender, EventArgs e)
        {
            _CheckProductionCheminArchives = (txtCheminArchives.Text != "" && Directory.Exists(txtCheminArchives.Text));
            btnSaveProd.Enabled = SaveProductionPossible();
        }

        private void txtCheminCommandesTirees_TextChanged(object sender, EventArgs e)
        {
            _CheckProductionCheminCommandesTirees = (txtCheminCommandesTirees.Text != "" && Directory.Exists(txtCheminCommandesTirees.Text));
            btnSaveProd.Enabled = SaveProductionPossible();
        }

        private void txtCheminTemporaire_TextChanged(object sender, EventArgs e)
        {
            _CheckProductionCheminTemporaire = (txtCheminTemporaire.Text != "" && Directory.Exists(txtCheminTemporaire.Text));
            btnSaveProd.Enabled = SaveProductionPossible();
        }

        private void txtCheminCommandesAlbumsNonValidees_TextChanged(object sender, EventArgs e)
        {
            _CheckProductionCheminCommandesAlbumsNonValidees = (txtCheminCommandesAlbumsNonValidees.Text != "" && Directory.Exists(txtCheminCommandesAlbumsNonValidees.Text));
            btnSaveProd.Enabled = SaveProductionPossible();
        }

        private void txtCheminEZControlerManuel_TextChanged(object sender, EventArgs e)
        {
            // The flag tracks txtCheminEZControlerInput, the same box filled by
            // btnSelectCheminEZControlerManuel_Click.
            _CheckProductionCheminEZControlerInput = (txtCheminEZControlerInput.Text != "" && Directory.Exists(txtCheminEZControlerInput.Text));
            btnSaveProd.Enabled = SaveProductionPossible();
        }

        private void txtCheminAPurgerEZControler_TextChanged(object sender, EventArgs e)
        {
            // The purge path is the one optional folder here: an empty box passes, and a non-empty
            // one must exist.
            _CheckProductionCheminAPurgerEZControler = (txtCheminAPurgerEZControler.Text == "" || Directory.Exists(txtCheminAPurgerEZControler.Text));
            btnSaveProd.Enabled = SaveProductionPossible();
        }

        private void txtCheminSortieEZControler_TextChanged(object sender, EventArgs e)
        {
            _CheckProductionCheminSortieEZControler = (txtCheminSortieEZControler.Text != "" && Directory.Exists(txtCheminSortieEZControler.Text));
            btnSaveProd.Enabled = SaveProductionPossible();
        }

        private void txtCheminFusionAlbum_TextChanged(object sender, EventArgs e)
        {
            _CheckProductionCheminFusionAlbum = (txtCheminFusionAlbum.Text != "" && Directory.Exists(txtCheminFusionAlbum.Text));
            btnSaveProd.Enabled = SaveProductionPossible();
        }

        private void txtCheminCommandesAlbums_TextChanged(object sender, EventArgs e)
        {
            _CheckProductionCheminCommandesAlbums = (txtCheminCommandesAlbums.Text != "" && Directory.Exists(txtCheminCommandesAlbums.Text));
            btnSaveProd.Enabled = SaveProductionPossible();
        }
        #endregion
    }
}
