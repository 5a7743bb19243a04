/*
 * Loads kiosk preferences into the form and saves them back. Four values come from the application
 * settings: refresh delay, gallery coefficient, image root folder and ticket logo. Two come from
 * the photographer record fetched through the service client: order naming mode and
 * direct-printing password. Text-changed handlers keep validity flags and red error labels matched
 * to whether the folder or logo path exists. Enter and Leave handlers show and clear a translated
 * hint in the status strip. Saving writes the photographer record first and then the local
 * settings, each in its own try block.
 */
using System;
using System.Windows.Forms;
using Zenrotix.Tools;
using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.Intercom;
using Zenrotix.Drawing;
using Zenrotix.TelriTia.ServiceClient;

namespace NorroVel.BorneManager
{
    public partial class FrmPrefeBorne : Form
    {
        // Variable pour la robustesse des données

        private bool _Intervale = false;
        /// <summary>
        /// _Folder is true when the root-folder text is empty or names an existing directory, and
        /// _Logo follows the same rule for the logo file; _Logo also decides whether the logo
        /// dialog opens prefilled.
        /// </summary>
        private bool _Folder = false;
        private bool _Logo = false;
        private bool _Coeff = false;

        private Translator _Translator;
        private FrmMainBorneManager _FrmBorne;

        private NorroVelServiceClient _Service;
        private Demandeur _Demandeur;

        public FrmPrefeBorne(FrmMainBorneManager frmBorne, Translator translator, NorroVelServiceClient service, Demandeur demandeur)
        {
            InitializeComponent();
            translator.Translation(this);

            // Appended after translation has run, so the example is added to the translated
            // caption rather than overwritten by it.
            rbtnKioskOrderNamingModeClassic.Text += " (00001-IGMW46-120709)";
            rbtnKioskOrderNamingModeOrder.Text += " (o0101002)";

            _Translator = translator;
            _FrmBorne = frmBorne;

            _Service = service;
            _Demandeur = demandeur;
        }

        #region Events

        private void btnImgRootFolder_Click(object sender, EventArgs e)
        {
            // The browser opens on the current folder only when that folder exists; otherwise it
            // keeps its previous selection.
            if (System.IO.Directory.Exists(txtImagesRootFolder.Text))
            {
                fbdBorneFolder.SelectedPath = txtImagesRootFolder.Text;
            }            

            DialogResult result = fbdBorneFolder.ShowDialog();
            if (result == DialogResult.OK)
            {
                // Only an existing directory is accepted; on cancel the text box and flag stay
                // unchanged. Setting Text here also raises TextChanged, which re-checks the same
                // rule.
                if (fbdBorneFolder.SelectedPath != null && System.IO.Directory.Exists(fbdBorneFolder.SelectedPath))
                {
                    txtImagesRootFolder.Text = fbdBorneFolder.SelectedPath;
                    _Folder = true;
                }
            }         
        }

        private void txtImagesRootFolder_TextChanged(object sender, EventArgs e)
        {
            // Empty text counts as valid because saving stores a missing or empty folder as an
            // empty string anyway.
            if (string.IsNullOrEmpty(txtImagesRootFolder.Text) || System.IO.Directory.Exists(txtImagesRootFolder.Text))
            {
                lblError.Visible = false;
                _Folder = true;
            }
            else
            {
                lblError.Visible = true;
                _Folder = false;
            }
        }

        #endregion

        private void FrmPrefeBorne_Load(object sender, EventArgs e)
        {
            // Onglet Configuration des dossiers images

            // Interval mise a jour service borne
            _Intervale = true;
            // A stored 0 leaves the box blank; saving writes 0 when the box does not parse, so 0
            // round-trips as "no value".
            if (Properties.Settings.Default.DELAY_REFRESH_KIOSK_MANAGER_IMG != 0)
            {
                txtServiceIntervalle.Text = Properties.Settings.Default.DELAY_REFRESH_KIOSK_MANAGER_IMG.ToString();
            }

            // Gallery Coefficient
            _Coeff = true;
            if (Properties.Settings.Default.GALLERY_COEFF != 0)
            {
                txtGalleryCoeff.Text = Properties.Settings.Default.GALLERY_COEFF.ToString();
            }

            // Images Root Folder
            txtImagesRootFolder.Text = Properties.Settings.Default.IMG_PH_ROOT_FOLDER;
            // Recomputed here because TextChanged does not fire when the stored value equals the
            // current text, for example an empty setting on an empty box.
            _Folder = ((string.IsNullOrEmpty(txtImagesRootFolder.Text)) || System.IO.Directory.Exists(txtImagesRootFolder.Text));
            if (_Folder)
            {
                lblError.Visible = false;
            }
            else
            {
                lblError.Visible = true;
            }

            // Kiosk Print Wizard Ticket Logo
            txtPrintTicketLogo.Text = Properties.Settings.Default.KIOSK_TICKET_LOGO;
            _Logo = ((string.IsNullOrEmpty(txtPrintTicketLogo.Text)) || System.IO.File.Exists(txtPrintTicketLogo.Text));
            if (_Logo)
            {
                lblErrorLogo.Visible = false;
            }
            else
            {
                lblErrorLogo.Visible = true;
            }

            // Kiosk ordre mode
            Photographe photographer = _Service.GetPhotographer(_Demandeur, _Demandeur.Login);

            // Any value other than 1 selects classic mode; saving writes back only 1 or 0.
            if (photographer.KioskOrderNaming == 1)
            {
                rbtnKioskOrderNamingModeOrder.Checked = true;
            }
            else
            {
                rbtnKioskOrderNamingModeClassic.Checked = true;
            }

            // Mot de passe
            if (photographer.PasswordForImprimanteBorne == null)
            {
                // Mirrors the save mapping: a null password shows "2260", "*" or "" shows an empty
                // box, and any other value is shown as stored.
                txtPwdDirectPrinting.Text = "2260";           
            }
            else if (photographer.PasswordForImprimanteBorne == "*" || photographer.PasswordForImprimanteBorne == "")
            {
                txtPwdDirectPrinting.Text = "";
            }
            else
            {
                txtPwdDirectPrinting.Text = photographer.PasswordForImprimanteBorne;
            }
        }

        /// <summary>
        /// The photographer is fetched again so that only the naming mode and password change on
        /// the current record. A service failure shows a message but does not stop the local
        /// settings from being saved in the second block.
        /// </summary>
        private void btnEnregistrer_Click(object sender, EventArgs e)
        {
            // Sauvegarde mode nommage order  
            try
            {
                Photographe photographer = _Service.GetPhotographer(_Demandeur, _Demandeur.Login);

                if (rbtnKioskOrderNamingModeOrder.Checked)
                {
                    photographer.KioskOrderNaming = 1;
                }
                else
                {
                    photographer.KioskOrderNaming = 0;
                }

                // Sauvegarde mot de passe
                if (string.IsNullOrEmpty(txtPwdDirectPrinting.Text))
                {
                    // An empty box is stored as "*" and "2260" is stored as null, so loading
                    // reverses both. Any other text is upper-cased in both the box and the record,
                    // e.g. "abc1" becomes "ABC1".
                    photographer.PasswordForImprimanteBorne = "*";
                }
                else if (txtPwdDirectPrinting.Text == "2260")
                {
                    photographer.PasswordForImprimanteBorne = null;
                }
                else
                {
                    txtPwdDirectPrinting.Text = txtPwdDirectPrinting.Text.ToUpper();
                    photographer.PasswordForImprimanteBorne = txtPwdDirectPrinting.Text;
                }

                _Service.ModifyPhotographer(_Demandeur, photographer);
            }
            catch(Exception)
            {
                // Only failures of the fetch or modify calls land here; the local settings below
                // are still attempted.
                MessageBox.Show(_Translator.GetTranslation("FrmPrefeBorne.Message.InfoEchecSauvegarde"), _Translator.GetTranslation("FrmPrefeBorne.Message.TitreEchecSauvegarde"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            try
            {
                // Folder
                if (System.IO.Directory.Exists(txtImagesRootFolder.Text))
                {
                    // The folder is stored only if it exists at save time; otherwise an empty
                    // string is written, whatever the flag says.
                    Properties.Settings.Default.IMG_PH_ROOT_FOLDER = txtImagesRootFolder.Text;
                }
                else
                {
                    Properties.Settings.Default.IMG_PH_ROOT_FOLDER = "";
                }

                // DELAY_REFRESH_KIOSK_MANAGER_IMG
                int interval;
                // Unparsable text such as "abc" is stored as 0, which the next load shows as a
                // blank box.
                if (int.TryParse(txtServiceIntervalle.Text, out interval))
                {
                    Properties.Settings.Default.DELAY_REFRESH_KIOSK_MANAGER_IMG = interval;
                }
                else
                {
                    Properties.Settings.Default.DELAY_REFRESH_KIOSK_MANAGER_IMG = 0;
                }

                // GALLERY_COEFF
                decimal coeff;
                // The text goes through Util.FormaterTextBoxDecimal before parsing, then is
                // rounded to two places and written back to the box, e.g. 1.237 becomes 1.24.
                // Unparsable text is stored as 0.
                if (decimal.TryParse(Util.FormaterTextBoxDecimal(txtGalleryCoeff.Text),  out coeff))
                {
                    coeff = Math.Round(coeff, 2);
                    txtGalleryCoeff.Text = coeff.ToString();
                    Properties.Settings.Default.GALLERY_COEFF = coeff;
                }
                else
                {
                    Properties.Settings.Default.GALLERY_COEFF = 0;
                }

                // KIOSK_TICKET_LOGO
                if (System.IO.File.Exists(txtPrintTicketLogo.Text))
                {
                    // The logo path is stored only if the file exists at save time; otherwise it
                    // is cleared.
                    Properties.Settings.Default.KIOSK_TICKET_LOGO = txtPrintTicketLogo.Text;
                }
                else
                {
                    Properties.Settings.Default.KIOSK_TICKET_LOGO = "";
                }

                // All four settings are persisted in one call, and the status strip confirms only
                // after that call succeeds.
                Properties.Settings.Default.Save();

                toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefeBorne.InfoEnregistrementParametres");
            }
            catch
            {
                MessageBox.Show(_Translator.GetTranslation("FrmPrefeBorne.Message.InfoEchecSauvegarde"), _Translator.GetTranslation("FrmPrefeBorne.Message.TitreEchecSauvegarde"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void tbxServiceIntervale_TextChanged(object sender, EventArgs e)
        {
            // Vérification intervale
            int timer;
            // _Intervale is true only when the text parses as an int.
            _Intervale = int.TryParse(txtServiceIntervalle.Text, out timer);
        }

        private void tbxServiceIntervale_Enter(object sender, EventArgs e)
        {
            // The hint stays until Leave clears it, or until another field's Enter replaces it.
            toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefeBorne.ServiceIntervale.Message");
        }

        private void tbxServiceIntervale_Leave(object sender, EventArgs e)
        {
            toolStripStatusLabelDescription.Text = "";
        }

        private void txtImagesRootFolder_Enter(object sender, EventArgs e)
        {
            toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefeBorne.ImagesRootFolder.Message");
        }

        private void txtImagesRootFolder_Leave(object sender, EventArgs e)
        {
            toolStripStatusLabelDescription.Text = "";
        }

        private void txtGalleryCoeff_Enter(object sender, EventArgs e)
        {
            toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefeBorne.GalleryCoeff.Message");
        }

        private void txtGalleryCoeff_Leave(object sender, EventArgs e)
        {
            toolStripStatusLabelDescription.Text = "";
        }

        private void txtGalleryCoeff_TextChanged(object sender, EventArgs e)
        {
            // Vérification coefficient
            decimal coeff = 0;
            // _Coeff is true only when the formatted text parses and is zero or more, e.g. "-1"
            // gives false.
            _Coeff = decimal.TryParse(Util.FormaterTextBoxDecimal(txtGalleryCoeff.Text), out coeff) && (coeff >= 0);
        }

        private void txtPrintTicketLogo_Enter(object sender, EventArgs e)
        {
            toolStripStatusLabelDescription.Text = _Translator.GetTranslation("FrmPrefeBorne.PrintTicketLogo.Message");
        }

        private void txtPrintTicketLogo_TextChanged(object sender, EventArgs e)
        {
            // Same rule as the root folder, but checked against a file: an empty path is valid and
            // hides the error label.
            if (string.IsNullOrEmpty(txtPrintTicketLogo.Text) || System.IO.File.Exists(txtPrintTicketLogo.Text))
            {
                lblErrorLogo.Visible = false;
                _Logo = true;
            }
            else
            {
                lblErrorLogo.Visible = true;
                _Logo = false;
            }
        }

        private void btnPrintTicketLogo_Click(object sender, EventArgs e)
        {
            // An invalid path is not passed to the dialog; an empty but valid path also gives an
            // empty FileName.
            if (_Logo)
            {
                openLogoDialog.FileName = txtPrintTicketLogo.Text;
            }
            else
            {
                openLogoDialog.FileName = "";
            }

            // The dialog title reuses the label's translated text.
            openLogoDialog.Title = lblPrintTicketLogo.Text;
            if (openLogoDialog.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }
            txtPrintTicketLogo.Text = openLogoDialog.FileName;
            // Called explicitly because TextChanged does not fire when the same file is picked
            // again, so the flag and label are refreshed either way.
            txtPrintTicketLogo_TextChanged(null, null);
        }
    }
}
