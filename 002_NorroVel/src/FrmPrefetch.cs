/*
 * Fills the settings form's tabs from the application settings, the lab configuration file and the
 * remote service, then decides which save and test buttons are enabled. LoadConfiguration looks up
 * the photographer first. Each later tab block tests _Photographe, so when that lookup fails those
 * tabs are removed from tbcParameter instead of being filled. The Save...Possible and
 * Test...Possible predicates combine the _Check* flags and the current control values, and
 * ConfigValide reads the resulting Enabled states of the save buttons. The Enter handlers put a
 * translated help text in the status bar for the focused control.
 */
using System;
using System.IO;
using System.Data;
using System.Drawing;
using System.Management;
using System.Windows.Forms;
using System.ServiceProcess;
using System.ServiceModel.Description;
using System.Collections.Generic;
using System.Xml.XPath;
using ICSharpCode.SharpZipLib.Zip;

using log4net;
using log4net.Config;

using Zenrotix.Intercom;
using Zenrotix.Tools;
using static Zenrotix.PayPalNVPLibrary.PayPalAPI;
using Zenrotix.TelriTia.ServiceClient.Service;

namespace NorroVel
{
    public partial class FrmPrefetch : Form
    {
        /// <summary>
        /// Runs top to bottom in a fixed order. Account, then photographer data, then the address,
        /// server, production, burn, payment, fees, terms and mail tabs. The service calls run only
        /// when both _Service and _Demandeur are set. Any later tab that needs the photographer is
        /// removed when _Photographe is null. tbpOrderManager and tbpShop are removed at the end in
        /// every case.
        /// </summary>
        private void LoadConfiguration()
        {
            //Onglet Compte
            txtLogin.Text = Properties.Settings.Default.LOGIN;
            // The stored PASSWORD setting is passed through Util.XOR with KEY_READ_CONFIG before
            // display, so the text box does not show the raw setting value.
            txtPassword.Text = Util.XOR(Properties.Settings.Default.PASSWORD, KEY_READ_CONFIG);

            // Baseline copies of the login and the XOR-processed password as loaded. They are kept
            // in fields, so later edits to txtLogin and txtPassword do not change them.
            _LoginOrigine = Properties.Settings.Default.LOGIN;
            _PasswordOrigine = Util.XOR(Properties.Settings.Default.PASSWORD, KEY_READ_CONFIG);

            // Stays false unless all four service calls below succeed, including when _Service or
            // _Demandeur is null.
            _CompteOrigineValide = false;
            if (_Service != null && _Demandeur != null)
            {
                try
                {
                    // The photographer is looked up by the stored LOGIN setting, not by
                    // txtLogin.Text. Its Id keys the next three calls, so a throw here skips all
                    // of them.
                    _Photographe = _Service.GetPhotographer(_Demandeur, Properties.Settings.Default.LOGIN);
                    _ConditionsGenerales = _Service.GetConditionsGeneralesById(_Demandeur, _Photographe.Id);
                    _PriceListFile = _Service.GetPhotographerPriceList(_Demandeur, _Photographe.Id, null);
                    // The price list was just read from the service, so it starts as unchanged.
                    _bPriceListFileChanged = false;
                    _ConditionsVente = _Service.GetConditionsVenteById(_Demandeur, _Photographe.Id);
                    _CompteOrigineValide = true;
                }
                catch (Exception Ex)
                {
                    // Any failure nulls _Photographe. Every later block guarded by it then takes
                    // its else branch and removes its tab.
                    if (LOGGER.IsErrorEnabled) LOGGER.Error("ERRNO 70XX", Ex);
                    _Photographe = null;
                }
            }

            //Onglet Adresse
            if (_Service != null && _Demandeur != null && _Photographe != null)
            {
                txtCode.Text = _Photographe.Numero;
                txtNomPrenom.Text = _Photographe.RaisonSociale;
                txtEMail.Text = _Photographe.Email;
                try
                {
                    // Si le photographe a un adresme de magasin > 0
                    // -> Ce n'est pas un photographe mais un site internet ou une borne kiosk défini par le WS hptlabgest qui spécifie l'admresse à laquelle seront envoyé les photos principalement (Pas d'application norrovel surcette machine)
                    // Sinon, c'est un photographe et donc une application NorroVel sur cette machine
                    if (_Photographe.AdresseMagasinId > 0)
                        _Adresse = _Service.GetAddress(_Demandeur, _Photographe.AdresseMagasinId);
                    else
                        _Adresse = null;
                    // A positive AdresseMagasinId that returns no address is routed to the catch
                    // block, which removes tbpAdresse. An id of zero or less just leaves every
                    // address field empty while the tab stays.
                    if (_Photographe.AdresseMagasinId > 0 && _Adresse == null)
                        throw new Exception();
                    // Each box falls back to "" when _Adresse is null. For example,
                    // AdresseMagasinId = 0 gives ten empty boxes.
                    txtMagasin.Text = (_Adresse != null ? _Adresse.Libelle : "");
                    txtAdrTelephone.Text = (_Adresse != null ? _Adresse.Telephone : "");
                    txtAdrIdent.Text = (_Adresse != null ? _Adresse.Identite : "");
                    txtAdrLig1.Text = (_Adresse != null ? _Adresse.ComplementAdresse1 : "");
                    txtAdrLig2.Text = (_Adresse != null ? _Adresse.ComplementAdresse2 : "");
                    txtAdrLig3.Text = (_Adresse != null ? _Adresse.Rue : "");
                    txtAdrCP.Text = (_Adresse != null ? _Adresse.CodePostal : "");
                    txtAdrVille.Text = (_Adresse != null ? _Adresse.Ville : "");
                    txtAdrBP.Text = (_Adresse != null ? _Adresse.BoitePostale : "");
                    txtAdrPays.Text = (_Adresse != null ? _Adresse.Pays : "");
                }
                catch (Exception Ex)
                {
                    _Adresse = null;
                    txtAdrTelephone.Text = "";
                    txtAdrIdent.Text = "";
                    txtAdrLig1.Text = "";
                    txtAdrLig2.Text = "";
                    txtAdrLig3.Text = "";
                    txtAdrCP.Text = "";
                    txtAdrVille.Text = "";
                    txtAdrBP.Text = "";
                    txtAdrPays.Text = "";
                    // The address tab is dropped when the address lookup fails or throws, and the
                    // error is logged with the exception.
                    tbcParameter.TabPages.Remove(tbpAdresse);
                    if (LOGGER.IsErrorEnabled) LOGGER.Error("ERRNO 70XX", Ex);
                }
                // Computed after the fields are filled, from _CheckNomMagasin via
                // SaveAdressePossible.
                btnSaveAdresse.Enabled = SaveAdressePossible();
            }
            else
                tbcParameter.TabPages.Remove(tbpAdresse);

            // Read from local settings whether or not the service is reachable.
            chkMagasinSecurise.Checked = Properties.Settings.Default.MAGASIN_SECURISE;


            // Serveur
            cbHTPupdMode.Items.Clear();
            // The items are added in the fixed order start, stop, manual. HPTupdModeIndexFromStr
            // selects one of these three positions from the stored UPDATE_NORROVEL_MODE value.
            // SaveServerPossible refuses to save while SelectedIndex is -1.
            cbHTPupdMode.Items.Add(_Translator.GetTranslationDflt("FrmPrefetch.cbHTPupdMode.start", "#Check for updates at application startup"));
            cbHTPupdMode.Items.Add(_Translator.GetTranslationDflt("FrmPrefetch.cbHTPupdMode.stop", "#Check for updates at application shutdown"));
            cbHTPupdMode.Items.Add(_Translator.GetTranslationDflt("FrmPrefetch.cbHTPupdMode.manual", "#Check to do manually, see application menu 'Help'"));
            cbHTPupdMode.SelectedIndex = HPTupdModeIndexFromStr( Properties.Settings.Default.UPDATE_NORROVEL_MODE );

            // Same pattern as cbHTPupdMode, with the order start, stop, auto matched against
            // UPDATE_PBBORNE_MODE by PBupdModeIndexFromStr.
            cbPBupdMode.Items.Clear();
            cbPBupdMode.Items.Add(_Translator.GetTranslationDflt("FrmPrefetch.cbPBupdMode.start", "#Install downloaded updates at kiosk startup"));
            cbPBupdMode.Items.Add(_Translator.GetTranslationDflt("FrmPrefetch.cbPBupdMode.stop", "#Install downloaded updates at kiosk shutdown"));
            cbPBupdMode.Items.Add(_Translator.GetTranslationDflt("FrmPrefetch.cbPBupdMode.auto", "#Install downloaded updates as soon as possible"));
            cbPBupdMode.SelectedIndex = PBupdModeIndexFromStr(Properties.Settings.Default.UPDATE_PBBORNE_MODE);

            // The service URL is read from the endpoint named "ZenrotixEndPoints" in the lab
            // configuration file next to the executable; if there is no such endpoint, txtURL and
            // _URLOrigine keep their previous values.
            XPathDocument XPathDocLabConfig = new XPathDocument(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), Properties.Settings.Default.CONFIG_FILE_LABO));
            XPathNavigator XPathNavLabConfig = XPathDocLabConfig.CreateNavigator();
            XPathNodeIterator XPathIteratorLabConfig;
            XPathExpression XPathexpr1 = XPathNavLabConfig.Compile("/configuration/system.serviceModel/client/endpoint");
            XPathIteratorLabConfig = XPathNavLabConfig.Select(XPathexpr1);
            while (XPathIteratorLabConfig.MoveNext())
            {
                // GetAttribute returns an empty string for a missing attribute, so endpoints
                // without a matching name are skipped. The break keeps only the first match.
                if ((XPathIteratorLabConfig.Current.HasAttributes) && (XPathIteratorLabConfig.Current.GetAttribute("name", "") == "ZenrotixEndPoints"))
                {
                    txtURL.Text = XPathIteratorLabConfig.Current.GetAttribute("address", "");
                    _URLOrigine = txtURL.Text;
                    break;
                }
            }

            //Onglet Production
            if (_Service != null && _Demandeur != null && _Photographe != null)
            {
                if (_Photographe != null)
                {
                    // A negative ResolutionDpi leaves numResolution at its current value and
                    // clears _CheckNumResolution. That alone makes SaveProductionPossible return
                    // false. For example, -1 disables btnSaveProd.
                    if (_Photographe.ResolutionDpi >= 0)
                    {
                        numResolution.Value = _Photographe.ResolutionDpi;
                        _CheckNumResolution = true;
                    }
                    else
                        _CheckNumResolution = false;
                    chkImpressionAutoBordereauCmd.Checked = _Photographe.ImpressionBordereauAuto;
                    // The kiosk-exclusion option is shown only while automatic printing of the
                    // order note is checked.
                    chkImpressionBordereauKioskExclude.Visible = chkImpressionAutoBordereauCmd.Checked;
                }
                else
                {
                    numResolution.Enabled = false;
                    chkImpressionAutoBordereauCmd.Checked = false;
                    chkImpressionAutoBordereauCmd.Enabled = false;
                    chkImpressionBordereauKioskExclude.Visible = false;
                }
                chkImpressionBordereauKioskExclude.Checked = Properties.Settings.Default.ORDER_DONT_PRINT_NOTE_FOR_KIOSK;
                chkDemarrerServiceRapatriementCmds.Checked = Properties.Settings.Default.RUN_SERVICE_RAPATRIEMENT_CMDS;
                chkOrderMergeOnly.Checked = Properties.Settings.Default.ORDER_MANAGER_MERGE_ONLY;
                // Inverted mapping: the box is checked when ORDER_MERGE_NOPAGENUMBER is false.
                cbPrintPageOrderOnSheets.Checked = !Properties.Settings.Default.ORDER_MERGE_NOPAGENUMBER;
                chkImpressionImageCommande.Checked = Properties.Settings.Default.PRINT_ORDER_BORDEREAU_CMD;
                // ExpressOn is nullable. Null counts as unchecked, the same as false.
                chkCommandeExpress.Checked = (_Photographe.ExpressOn.HasValue && _Photographe.ExpressOn.Value);
                txtCheminCommandes.Text = Properties.Settings.Default.ORDER_MANAGER_CMD_PATH;
                txtCheminCommandesTirees.Text = Properties.Settings.Default.ORDER_MANAGER_CMD_TIREES_PATH;
                txtCheminArchives.Text = Properties.Settings.Default.ORDER_MANAGER_ARCH_PATH;
                // Negative stored delays are clamped to zero, so -5 shows as 0. Only the lower
                // bound is handled here.
                if (Properties.Settings.Default.ORDER_MANAGER_TIME_WAIT_READ >= 0)
                    numTpsAttenteLecture.Value = Properties.Settings.Default.ORDER_MANAGER_TIME_WAIT_READ;
                else
                    numTpsAttenteLecture.Value = 0;
                // Delai mini d'attente avant purge.
                if (Properties.Settings.Default.ORDER_MANAGER_TIME_WAIT_DEL >= 0)
                    numTpsAttenteSuppression.Value = Properties.Settings.Default.ORDER_MANAGER_TIME_WAIT_DEL;
                else
                    numTpsAttenteSuppression.Value = 0;
                txtCheminTemporaire.Text = Properties.Settings.Default.TEMP_DIR;

                // This value may be assigned again, or reset to 0, by the option checks further
                // down.
                numCanalVisualisationImagesAlbums.Value = Properties.Settings.Default.ORDER_MANAGER_CANAL_VISUALISATION_IMAGES_ALBUMS;

                chkEZControler.Checked = Properties.Settings.Default.ORDER_MANAGER_EZ_CONTROLER;
                // Calling the handler directly with null arguments makes it run even when
                // assigning Checked did not change the value, because CheckedChanged fires only on
                // a change.
                chkEZControler_CheckedChanged(null, null);

                chkFusionAuto.Checked = Properties.Settings.Default.ORDER_MANAGER_AUTO_MERGE;
                // Same direct call as for chkEZControler, so the auto-merge handler runs with the
                // loaded value even if it is unchanged.
                chkFusionAuto_CheckedChanged(null, null);

                txtCheminCommandesAlbumsNonValidees.Text = Properties.Settings.Default.ORDER_MANAGER_CMD_ALBUMS_NON_VALIDEES_PATH;

                // The EZ input path comes from the AUTO setting when EZ control is on, otherwise
                // from the MANUEL setting.
                if (chkEZControler.Checked)
                    txtCheminEZControlerInput.Text = Properties.Settings.Default.ORDER_MANAGER_EZ_CONTROLER_PJP_AUTO_PATH;
                else
                    txtCheminEZControlerInput.Text = Properties.Settings.Default.ORDER_MANAGER_EZ_CONTROLER_PJP_MANUEL_PATH;

                txtCheminAPurgerEZControler.Text = Properties.Settings.Default.ORDER_MANAGER_EZ_CONTROLER_A_PURGER_PATH;
                txtCheminSortieEZControler.Text = Properties.Settings.Default.ORDER_MANAGER_EZ_CONTROLER_DEST_PATH;
                txtCheminFusionAlbum.Text = Properties.Settings.Default.ORDER_MANAGER_CMD_ALBUMS_FUSION_PATH;
                txtCheminCommandesAlbums.Text = Properties.Settings.Default.ORDER_MANAGER_CMD_ALBUMS_PATH;

                // Sheets per cm is shown only when options are loaded and OptionAlbum is set. Zero
                // shows as empty. "0.0" uses the current culture, so 3 shows as "3.0", or "3,0"
                // under a French culture.
                if (_Photographe != null && _OptionsChargees && _OptionsPhotographe.OptionAlbum)
                    txtFeuillesDansUnCm.Text = _Photographe.NombreFeuillesParCm == 0 ? "" : _Photographe.NombreFeuillesParCm.ToString("0.0");
                else
                {
                    txtFeuillesDansUnCm.Text = "";
                    txtFeuillesDansUnCm.Enabled = false;
                }

                // The safety margin follows the same rule as sheets per cm: album option required
                // and zero shown as empty, but without a decimal format.
                if (_Photographe != null && _OptionsChargees && _OptionsPhotographe.OptionAlbum)
                    txtMargeSecu.Text = _Photographe.MargeSecu == 0 ? "" : _Photographe.MargeSecu.ToString();
                else
                {
                    txtMargeSecu.Text = "";
                    txtMargeSecu.Enabled = false;
                }

                // With neither the album nor the template option, the canal value goes to 0. Only
                // when options are actually loaded are the album paths and EZ/merge boxes cleared
                // and gpbAlbums disabled. If options are not loaded, only the sheets text and
                // canal are reset.
                if (_Photographe != null && _OptionsChargees && (_OptionsPhotographe.OptionAlbum || _OptionsPhotographe.OptionTemplate))
                    numCanalVisualisationImagesAlbums.Value = Properties.Settings.Default.ORDER_MANAGER_CANAL_VISUALISATION_IMAGES_ALBUMS;
                else
                {
                    txtFeuillesDansUnCm.Text = "";
                    numCanalVisualisationImagesAlbums.Value = 0;
                    if (_Photographe != null && _OptionsChargees && !_OptionsPhotographe.OptionAlbum && !_OptionsPhotographe.OptionTemplate)
                    {
                        // Setting these to false raises their CheckedChanged handlers when the
                        // value changes, after the direct calls above already ran.
                        chkEZControler.Checked = false;
                        chkFusionAuto.Checked = false;
                        txtCheminCommandesAlbumsNonValidees.Text = "";
                        txtCheminEZControlerInput.Text = "";
                        txtCheminAPurgerEZControler.Text = "";
                        txtCheminSortieEZControler.Text = "";
                        txtCheminFusionAlbum.Text = "";
                        txtCheminCommandesAlbums.Text = "";
                        gpbAlbums.Enabled = false;
                    }
                }

                numNbDossiersMax.Value = Properties.Settings.Default.ORDER_MANAGER_FOLDER_LIMIT;
                numNbJoursAvantPurge.Value = Properties.Settings.Default.ORDER_MANAGER_FOLDER_PURGE_NBDAYS;

                chkWaitingOrder.Checked = Properties.Settings.Default.ORDER_MANAGER_WAIT_ENABLED;
                txtCheminWaitingOrder.Text = Properties.Settings.Default.ORDER_MANAGER_WAIT_PATH;
                // Called directly for the same reason as the checkbox handlers: TextChanged fires
                // only if the assigned text differs.
                txtCheminWaitingOrder_TextChanged(null, null);

                // Evaluated last, once every production field and flag has been set above.
                btnSaveProd.Enabled = SaveProductionPossible();
            }
            else
            {
                btnSaveProd.Enabled = false;
                tbcParameter.TabPages.Remove(tbpProduction);
            }

            //Onglet Burn
            _PathBandeau = Properties.Settings.Default.IMAGE_BANDEAU;
            _PathCalibration = Properties.Settings.Default.IMAGE_CALIBRATION;

            // A Bitmap built from a file path keeps that file open for as long as the image lives.
            if (File.Exists(Properties.Settings.Default.IMAGE_BANDEAU))
                ptbBandeau.BackgroundImage = new Bitmap(Properties.Settings.Default.IMAGE_BANDEAU);

            if (File.Exists(Properties.Settings.Default.IMAGE_CALIBRATION))
                ptbCalibration.BackgroundImage = new Bitmap(Properties.Settings.Default.IMAGE_CALIBRATION);

            if (_Service != null && _Demandeur != null && _Photographe != null)
            {
                try
                {
                    // All three payment radios follow OptionPaiementEnLigneDisponible. At most one
                    // is checked, matching TypePaiementADistance, with Sherlocks mapped to
                    // rdoPaiementVAD.
                    rdoPaiementPayPal.Enabled = _Photographe.OptionPaiementEnLigneDisponible;
                    rdoPaiementVAD.Enabled = _Photographe.OptionPaiementEnLigneDisponible;
                    rdoPaiementPaybox.Enabled = _Photographe.OptionPaiementEnLigneDisponible;
                    rdoPaiementPayPal.Checked = _Photographe.OptionPaiementEnLigneDisponible && (_Photographe.TypePaiementADistance == Photographe.TypePaiementEnLigne.PayPal);
                    rdoPaiementVAD.Checked = _Photographe.OptionPaiementEnLigneDisponible && (_Photographe.TypePaiementADistance == Photographe.TypePaiementEnLigne.Sherlocks);
                    rdoPaiementPaybox.Checked = _Photographe.OptionPaiementEnLigneDisponible && (_Photographe.TypePaiementADistance == Photographe.TypePaiementEnLigne.Paybox);
                    // Only PayPal and Paybox carry the three PaymentParam values into text boxes.
                    // Any other type leaves those boxes as they are.
                    switch (_Photographe.TypePaiementADistance)
                    {
                        case Photographe.TypePaiementEnLigne.PayPal:
                            txtLoginPayPal.Text = _Photographe.PaymentParam1;
                            txtPasswordPayPal.Text = _Photographe.PaymentParam2;
                            txtSignaturePayPal.Text = _Photographe.PaymentParam3;
                            break;

                        case Photographe.TypePaiementEnLigne.Paybox:
                            txtPayboxSite.Text = _Photographe.PaymentParam1;
                            txtPayboxRang.Text = _Photographe.PaymentParam2;
                            txtPayboxId.Text = _Photographe.PaymentParam3;
                            break;
                    }
                    // The test buttons are evaluated after the credential boxes are filled, since
                    // both predicates read their TextLength.
                    btnTesterComptePayPal.Enabled = TestCBpaypalPossible();
                    btnTesterComptePaybox.Enabled = TestCBpayboxPossible();
                }
                catch (Exception Ex)
                {
                    // On failure the radios are disabled and the test buttons hidden before the
                    // payment tab is removed.
                    rdoPaiementPayPal.Enabled = false;
                    rdoPaiementVAD.Enabled = false;
                    rdoPaiementPaybox.Enabled = false;
                    btnTesterComptePayPal.Visible = false;
                    btnTesterComptePaybox.Visible = false;
                    tbcParameter.TabPages.Remove(tbpPayPal);
                    if (LOGGER.IsErrorEnabled) LOGGER.Error("ERRNO 70XX", Ex);
                }
                // Runs whether or not the block above threw. With online payment unavailable it
                // returns false.
                btnSaveCB.Enabled = SaveCBPossible();
            }
            else
                tbcParameter.TabPages.Remove(tbpPayPal);

            //Onglet Frais
            if (_Service != null && _Demandeur != null && _Photographe != null)
            {
                // "F" formats with two decimals in the current culture, so 4.5 shows as "4.50".
                txtFDPEuros.Text = _Photographe.FraisDePortEnPrix.ToString("F");
                txtFDPPacks.Text = _Photographe.FraisDePortEnPacks.ToString();
                chkRetourCmdPoste.Checked = _Photographe.RetourDesCommandesParPoste;
                chkRetourCmdPosteObligatoire.Checked = _Photographe.RetourDesCommandesParPosteObligatoire;
                // The two flags interact. Mandatory return is editable when return by post is
                // checked, and once mandatory is checked the plain option is locked. Otherwise
                // both keep their designer Enabled state.
                if (chkRetourCmdPoste.Checked)
                    chkRetourCmdPosteObligatoire.Enabled = true;
                if (chkRetourCmdPosteObligatoire.Checked)
                    chkRetourCmdPoste.Enabled = false;

                // Handling fee and order threshold are filled only when online payment or the
                // in-store fee option is on. Zero shows as empty.
                if (_Photographe.OptionPaiementEnLigneDisponible || _Photographe.FraisPriseEnChargeEurosMagasin)
                {
                    txtFraisPriseEnCharge.Text = _Photographe.FraisDePriseEnCharge == 0 ? "" : _Photographe.FraisDePriseEnCharge.ToString("F");
                    txtPalierCommande.Text = _Photographe.MontantPalierDeLaCommande == 0 ? "" : _Photographe.MontantPalierDeLaCommande.ToString("F");
                }
                else
                {
                    txtFraisPriseEnCharge.Enabled = false;
                    txtPalierCommande.Enabled = false;
                }

                txtPrixCd.Text = _Photographe.PrixCd == 0 ? "" : _Photographe.PrixCd.ToString("F");
                txtPrixIndex.Text = _Photographe.PrixIndex == 0 ? "" : _Photographe.PrixIndex.ToString("F");
                // PrixExpress is nullable. Only null shows empty, so 0 shows as "0.00", unlike
                // PrixCd and PrixIndex where 0 shows as "".
                txtPrixExpress.Text = _Photographe.PrixExpress == null ? "" : _Photographe.PrixExpress.Value.ToString("F");

                chkFraisDePriseEnChargeCommandeEurosMagasin.Checked = _Photographe.FraisPriseEnChargeEurosMagasin;
                chkBurnOnKiosk.Checked = _Photographe.CDburnOnKiosk;
                // Evaluated after all fee fields are filled, from the six _CheckFrais* flags.
                btnSaveFrais.Enabled = SaveFraisPossible();
            }
            else
            {
                txtFDPEuros.Text = "";
                txtFDPEuros.Enabled = false;
                txtFDPPacks.Text = "";
                txtFDPPacks.Enabled = false;
                txtFraisPriseEnCharge.Text = "";
                txtFraisPriseEnCharge.Enabled = false;
                txtPalierCommande.Text = "";
                txtPalierCommande.Enabled = false;

                chkRetourCmdPoste.Enabled = false;
                chkRetourCmdPosteObligatoire.Enabled = false;

                tbcParameter.TabPages.Remove(tbpFrais);
            }

            if (_Service != null && _Demandeur != null && _Photographe != null)
            {
                rtbCG.Text = _ConditionsGenerales;

                rtbConditionsVente.Text = _ConditionsVente;

                // A null file or a zero-length Image both count as no price list. The link shows
                // the translated "No price list" text, and the link and delete button are
                // disabled.
                if (_PriceListFile == null || _PriceListFile.Image.Length == 0)
                {
                    lnkLblPriceList.Text = _Translator.GetTranslationDflt("FrmPrefetch.lnkLblPriceList.Text.Empty", "No price list");
                    lnkLblPriceList.Enabled = false;
                    btnPriceListDel.Enabled = false;
                }
                else
                {
                    lnkLblPriceList.Text = _PriceListFile.Nom;
                    lnkLblPriceList.Enabled = true;
                    btnPriceListDel.Enabled = true;
                }

            }
            else
                tbcParameter.TabPages.Remove(tabPageCG);

            if (_Service != null && _Demandeur != null && _Photographe != null)
            {
                // A failed config read removes tbpMails but does not return. The code continues
                // with a default PhotographeConfig, so the mail controls are still filled.
                PhotographeConfig Config = null;
                try
                {
                    Config = _Service.GetPhotographerConfig(_Demandeur, _Photographe.Id);
                }
                catch (Exception Ex)
                {
                    LOGGER.Error("ERRNO PHOTCFG", Ex);
                    tbcParameter.TabPages.Remove(tbpMails);
                }

                if ( Config == null )
                    Config = new PhotographeConfig();

                // mailsTextInit receives the config before its values are copied into the mail
                // controls below.
                mailsTextInit(Config);

                cbMailOrderCreatedToSend.Checked = Config.MailOrderCreatedToSend;
                txtMailOrderCreatedSubject.Text = Config.MailOrderCreatedSubject;
                txtMailOrderCreatedBody.Text = Config.MailOrderCreatedBody;

                cbMailOrderPrintedToSend.Checked = Config.MailOrderPrintedToSend;
                txtMailOrderPrintedSubject.Text = Config.MailOrderPrintedSubject;
                txtMailOrderPrintedBody.Text = Config.MailOrderPrintedBody;

                cbMailOrderPrintedManualSend.Checked = Config.MailOrderPrintedManualSend;

                // Called once all mail checkboxes and texts hold the loaded values.
                mailsTabsUpdate(null);
            }
            else
                tbcParameter.TabPages.Remove(tbpMails);

            // These two tabs are removed in every case, whatever the service state.
            tbcParameter.TabPages.Remove(tbpOrderManager);
            tbcParameter.TabPages.Remove(tbpShop);
        }

        /// <summary>
        /// The folder dialog starts at the current path only if that directory exists. Cancelling
        /// leaves the text box unchanged.
        /// </summary>
        private void SelectionRepertoire(TextBox txtRep)
        {
            if (Directory.Exists(txtRep.Text))
                fbdRepertoire.SelectedPath = txtRep.Text;
            if (fbdRepertoire.ShowDialog() == DialogResult.OK)
                txtRep.Text = fbdRepertoire.SelectedPath;
        }

        //Vérifie que l'on peut enregistrer le compte
        private bool SaveComptePossible()
        {
            return _CheckLogin && _CheckPassword;
        }

        //Vérifie que l'on peut enregistrer l'adresse
        private bool SaveAdressePossible()
        {
            return _CheckNomMagasin;
        }

        //Vérifie que l'on peut enregistrer le serveur
        private bool SaveServerPossible()
        {
            // Both update-mode combos need a selection as well as a valid URL, so a stored mode
            // that maps to -1 blocks saving the server tab.
            return _CheckURL && (cbHTPupdMode.SelectedIndex != -1) && (cbPBupdMode.SelectedIndex != -1) ;
        }

        //Vérifie que l'on peut enregistrer la production
        private bool SaveProductionPossible()
        {
            // Base requirements come first: resolution, five path flags and a loaded photographer.
            // Then, with album or template options loaded, the album fields must also pass; with
            // those options absent or unloaded, the base alone suffices. For example,
            // OptionTemplate only still needs the canal, EZ input and album paths, but not the
            // sheets or margin checks.
            if (_CheckNumResolution && _CheckProductionCheminCommandes && _CheckProductionCheminCommandesTirees && _CheckProductionCheminArchives && _CheckProductionCheminTemporaire && _CheckProductionCheminWaitingOrder && (_Photographe != null))
            {
                // For OptionAlbum, either _CheckNombreFeuillesParCm or _CheckMargeSecu is enough.
                // The purge and output EZ paths are required only while chkEZControler is checked.
                if (_OptionsChargees &&
                    (_OptionsPhotographe.OptionAlbum || _OptionsPhotographe.OptionTemplate) &&
                    (!_OptionsPhotographe.OptionAlbum || (_CheckNombreFeuillesParCm || _CheckMargeSecu)) &&
                    (_CheckCanalVisualisationImagesAlbums && _CheckProductionCheminEZControlerInput) &&
                    (!chkEZControler.Checked || (_CheckProductionCheminAPurgerEZControler && _CheckProductionCheminSortieEZControler)) &&
                    (_CheckProductionCheminCommandesAlbums))
                    return true;
                else if (!_OptionsChargees ||
                    (!_OptionsPhotographe.OptionAlbum && !_OptionsPhotographe.OptionTemplate))
                    return true;
            }
            return false;
        }

        //Vérifie que l'on peut enregistrer le burn
        private bool SaveBurnPossible()
        {
            return _CheckCalibration;
        }

        //Vérifie que l'on peut enregistrer les frais
        private bool SaveFraisPossible()
        {
            // All six fee flags must hold. A single invalid amount disables btnSaveFrais.
            return _CheckFraisEuros && _CheckFraisPacks && _CheckFraisPriseEnCharge && _CheckFraisCd && _CheckFraisIndex && _CheckFraisExpress;
        }

        //Vérifie que l'on puisse tester le compte PayPal
        private bool TestCBpaypalPossible()
        {
            // Needs the PayPal radio checked and all three credential boxes non-empty.
            return (rdoPaiementPayPal.Checked && txtLoginPayPal.TextLength > 0 && txtPasswordPayPal.TextLength > 0 && txtSignaturePayPal.TextLength > 0);
        }

        //Vérifie que l'on puisse tester le compte Paybox
        private bool TestCBpayboxPossible()
        {
            // Same rule for Paybox, plus a loaded photographer.
            return (_Photographe != null && rdoPaiementPaybox.Checked && txtPayboxSite.TextLength > 0 && txtPayboxRang.TextLength > 0 && txtPayboxId.TextLength > 0);
        }

        //Vérifie que l'on peut enregistrer les infors des CB
        private bool SaveCBPossible()
        {
            // The VAD choice needs no credential fields. For example, rdoPaiementVAD checked with
            // empty boxes returns true, while PayPal with an empty signature returns false.
            if (_Photographe != null && _Photographe.OptionPaiementEnLigneDisponible)
            {
                return (rdoPaiementPayPal.Checked && TestCBpaypalPossible()) ||
                       (rdoPaiementPaybox.Checked && TestCBpayboxPossible()) ||
                       rdoPaiementVAD.Checked;
            }
            return false;
        }

        /// <summary>
        /// Test si la configuration est valide
        /// </summary>
        /// <returns>retourne si la configuration est valide</returns>
        private bool ConfigValide()
        {
            // The address and production buttons count only while visible. The account, server and
            // burn buttons must always be enabled for the configuration to count as valid.
            return btnSaveCompte.Enabled && (!btnSaveAdresse.Visible || btnSaveAdresse.Enabled) && btnSaveServer.Enabled && (!btnSaveProd.Visible || btnSaveProd.Enabled) && btnSaveBurn.Enabled;
        }

        private void txtLogin_Enter(object sender, EventArgs e)
        {
            
            // GetTranslation is used without a default text, unlike the GetTranslationDflt calls
            // in LoadConfiguration.
            toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoLogin");
        }

        private void txtLogin_Leave(object sender, EventArgs e)
        {
            // Leaving the login box clears the help text shown by its Enter handler.
            toolStripStatusLabelDescription.Text = "";
        }

        private void txtPassword_Enter(object sender, EventArgs e)
        {
            // Each Enter handler below follows this pattern, writing the translation for its own
            // key into the shared status label.
            toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoPassword");
        }

        private void txtCode_Enter(object sender, EventArgs e)
        {
            toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoCode");
        }

        private void txtNomPrenom_Enter(object sender, EventArgs e)
        {
            toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoNomPrenom");
        }

        private void txtEMail_Enter(object sender, EventArgs e)
        {
            toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoEMail");
        }

        private void txtMagasin_Enter(object sender, EventArgs e)
        {
            toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoMagasin");
        }

        private void txtAdrTelephone_Enter(object sender, EventArgs e)
        {
            toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoAdrTelephone");
        }

        private void txtAdrIdent_Enter(object sender, EventArgs e)
        {
            toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoAdrIdentite");
        }

        private void txtAdrLig1_Enter(object sender, EventArgs e)
        {
            toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoAdrLig1");
        }

        private void txtAdrLig2_Enter(object sender, EventArgs e)
        {
            toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoAdrLig2");
        }

        private void txtAdrLig3_Enter(object sender, EventArgs e)
        {
            toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoAdrLig3");
        }

        private void txtAdrBP_Enter(object sender, EventArgs e)
        {
            toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoAdrBP");
        }
        
        private void txtAdrCP_Enter(object sender, EventArgs e)
        {
            toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoAdrCP");
        }

        private void txtAdrVille_Enter(object sender, EventArgs e)
        {
            toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoAdrVille");
        }

        private void txtAdrPays_Enter(object sender, EventArgs e)
        {
            toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoAdrPays");
        }

        private void txtURL_Enter(object sender, EventArgs e)
        {
            toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoURL");
        }

        private void txtLoginWindows_Enter(object sender, EventArgs e)
        {
            toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoLoginWin");
        }

        private void txtNomPC_Enter(object sender, EventArgs e)
        {
            // The key used for the PC name box is InfoDomaine, not a key named after the control.
            toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoDomaine");
        }

        private void chkMagasinSecurise_Enter(object sender, EventArgs e)
        {
            toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoMagasinSecurise");
        }

        private void numResolution_Enter(object sender, EventArgs e)
        {
            toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoResolution");
        }

        private void chkDemarrerServiceRapatriementCmds_Enter(object sender, EventArgs e)
        {
            toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoDemarrerServiceRapatriement");
        }

        private void chkImpressionAutoBordereauCmd_Enter(object sender, EventArgs e)
        {
            toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoImpressionAutoBordereauCmd");
        }

        private void chkImpressionImageCommande_Enter(object sender, EventArgs e)
        {
            toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoImpressionImageCommande");
        }

        private void chkCommandeExpress_Enter(object sender, EventArgs e)
        {
            toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoCommandeExpress");
        }

        private void txtCheminCommandes_Enter(object sender, EventArgs e)
        {
            toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoCheminCommandes");
        }

        private void txtCheminArchives_Enter(object sender, EventArgs e)
        {
            toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoCheminArchives");
        }

        private void txtCheminCommandesTirees_Enter(object sender, EventArgs e)
        {
            // The key here is InfoCheminCommandeTirees, singular, while the control is
            // txtCheminCommandesTirees.
            toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoCheminCommandeTirees");
        }

        private void numTpsAttenteLecture_Enter(object sender, EventArgs e)
        {
            toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoTpsAttenteLecture");
        }

        private void numTpsAttenteSuppression_Enter(object sender, EventArgs e)
        {
            toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoTpsAttenteSuppression");
        }

        private void txtCheminTemporaire_Enter(object sender, EventArgs e)
        {
            toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoCheminTemporaire");
        }

        private void txtCheminCommandesAlbumsNonValidees_Enter(object sender, EventArgs e)
        {
            // The help text for the non-validated album orders path, shown when its box gets
            // focus.
            toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefetch.Message.InfoCheminCommandesAlbumsNonValidees");
        }
    }
}
