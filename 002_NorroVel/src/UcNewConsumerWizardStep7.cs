using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Zenrotix.Tools;
using System.IO;
using Zenrotix.Burn;
using NorroVel.Properties;
using log4net;

namespace NorroVel
{
    /// <summary>
    /// This class define the user control UcNewConsumerWizardStep7. It is used for the seventh step of the new consumer wizard.
    /// </summary>
    public partial class UcNewConsumerWizardStep7 : UserControl
    {
        /// <summary>
        /// Define a log
        /// </summary>
        private static readonly log4net.ILog LOGGER = log4net.LogManager.GetLogger(typeof(UcNewConsumerWizardStep7));

        /// <summary>
        /// the wizard parent
        /// </summary>
        private FrmNewConsumerWizard _WizardParent;

        /// <summary>
        /// the translator
        /// </summary>
        private Translator _Translator;

        /// <summary>
        /// true if the calibration image exists
        /// </summary>
        private bool _CheckImgCalibration;

        /// <summary>
        /// true if the banner exists
        /// </summary>
        private bool _CheckBandeau;

        /// <summary>
        /// true if a burner is selected
        /// </summary>
        private bool _CheckGraveur;

        /// <summary>
        /// true if the OS can burn
        /// </summary>
        private bool _CheckOS;

        /// <summary>
        /// true if the CD can be used to burn
        /// </summary>
        private bool _CheckCD;

        /// <summary>
        /// true if a language is selected
        /// </summary>
        private bool _CheckLangue;

        /// <summary>
        /// the burn utility
        /// </summary>
        private BurnUtil _Burn;

        /// <summary>
        /// the selected language package
        /// </summary>
        private Package _SelectedPackage;

        /// <summary>
        /// true if the CD is ejected at the end of the burn
        /// </summary>
        private bool _AutoEject;

        /// <summary>
        /// the form to select the removable media
        /// </summary>
        private FrmSelectMedia _FrmSelectMedia;

        /// <summary>
        /// the temporary directory of the install files
        /// </summary>
        private string _GravureDirectory;

        /// <summary>
        /// This constructor is hidden because default constructor is not allowed.
        /// </summary>
        /// <seealso cref="UcNewConsumerWizardStep7(FrmNewConsumerWizard, Translator, List{Package}, string, string)">Normal constructor</seealso>
        private UcNewConsumerWizardStep7()
        {
            InitializeComponent();
        }

        /// <summary>
        /// this is the constructor of object UcNewConsumerWizardStep7
        /// </summary>
        /// <param name="wizardParent">refers to the wizard parent</param>
        /// <param name="translator">refers to the translator</param>
        /// <param name="packages">is the list of language packages available</param>
        /// <param name="defaultImageCalibration">For LUX, Define the default image calibration.</param>
        /// <param name="defaultBandeau">For LUX, Define the default banner</param>
        public UcNewConsumerWizardStep7(FrmNewConsumerWizard wizardParent, Translator translator, List<Package> packages, string defaultImageCalibration, string defaultBandeau)
            : this()
        {
            _Burn = new BurnUtil();
            _WizardParent = wizardParent;
            _CheckBandeau = false;
            _CheckGraveur = false;
            _CheckCD = false;
            _CheckImgCalibration = false;
            _CheckLangue = false;
            _CheckOS = _Burn.OSCanBurn();
            _Translator = translator;
            // Takes the designer default, where rdoOui starts checked, so auto-eject starts on.
            _AutoEject = rdoOui.Checked;

            _Burn.addBlockProgress(xpb_BlockProgress);
            _Burn.addBurnComplete(xpb_BurnComplete);
            _Burn.addClosingDisc(xpb_ClosingDisc);

            // Init runs after the translation pass, so the modification title it sets is the last
            // text written to lblTitle.
            _Translator.Translation(this);

            Init();

            // Both buttons start disabled. The handlers enable them only once the flags read by
            // btnCDEnabled and btnUSBEnabled are set.
            btnCD.Enabled = false;
            btnUSB.Enabled = false;

            cboLangue.Items.AddRange(packages.ToArray());
            cboLangue.SelectedIndex = -1;

            // Setting the defaults runs the TextChanged checks, so _CheckOS must be set before
            // this point. The buttons stay disabled because no language is selected yet.
            txtBandeau.Text = defaultBandeau;
            txtCalibration.Text = defaultImageCalibration;

            if (_CheckOS)
            {
                cboGraveur.Items.AddRange(_Burn.ListCDBurner().ToArray());
            }
            else
            {
                // Without burning support _CheckOS stays false, so btnCD can never be enabled.
                // Only the USB route remains.
                cboGraveur.Enabled = false;
                rdoNon.Enabled = false;
                rdoOui.Enabled = false;
            }
        }

        /// <summary>
        /// Prepare the text of label lbltitle if the Wizard is in modification mode.
        /// </summary>
        private void Init()
        {
            if (_WizardParent.ModeModification)
            {
                lblTitle.Text = _Translator.GetTranslation("UcNewConsumerWizardStep7.lblTitle.TextModification");
                // In modification mode the previous step is neither reachable nor shown.
                btnPrecedent.Enabled = false;
                btnPrecedent.Visible = false;
            }
        }

        /// <summary>
        /// check if the CD can be created : image calibration is OK and language is Ok and graveur is ok.
        /// </summary>
        /// <returns> True if the CD can be created</returns>
        private bool btnCDEnabled()
        {
            // The banner is optional: neither this check nor btnUSBEnabled reads _CheckBandeau.
            return _CheckImgCalibration && _CheckGraveur && _CheckOS && _CheckCD && _CheckLangue;
        }

        /// <summary>
        /// check if Installs can be made on a device : image calibration is OK and language is Ok.
        /// </summary>
        /// <returns> True if the Installs can be created</returns>
        private bool btnUSBEnabled()
        {
            // USB needs no burner or disc, only the calibration image and a language.
            return _CheckImgCalibration && _CheckLangue;
        }

        /// <summary>
        /// Progress of the burn, reported by the burn utility
        /// </summary>
        /// <param name="nCompletedSteps"></param>
        /// <param name="nTotalSteps"></param>
        private void xpb_BlockProgress(int nCompletedSteps, int nTotalSteps)
        {
            lblProgression.Text = _Translator.GetTranslation("UcNewConsumerWizardStep7.Combo.Item1");
            pgbBurn.Maximum = nTotalSteps;
            pgbBurn.Value = nCompletedSteps;

            // Processes pending window messages so the label and bar repaint between progress
            // reports.
            Application.DoEvents();
        }

        /// <summary>
        /// Called by the burn utility when the burn is complete
        /// </summary>
        /// <param name="status"></param>
        private void xpb_BurnComplete(uint status)
        {
            // The files to burn are released before creationCompleted deletes the temporary
            // folder.
            _Burn.ClearFilesToBurn();
            creationCompleted(status == 0);
        }

        /// <summary>
        /// number of seconds remaining, reported by the burn utility
        /// </summary>
        /// <param name="nEstimatedSeconds"></param>
        private void xpb_ClosingDisc(int nEstimatedSeconds)
        {
            lblProgression.Text = _Translator.GetTranslation("UcNewConsumerWizardStep7.Combo.Item3") + nEstimatedSeconds.ToString() + _Translator.GetTranslation("UcNewConsumerWizardStep7.Combo.Item4");
        }

        /// <summary>
        /// when it is clicked, the wizard go to the previous step.
        /// </summary>
        /// <param name="sender">refers to the object which caused the event</param>
        /// <param name="e">Refers to an instance of data relative to the event.</param>
        private void btnPrecedent_Click(object sender, EventArgs e)
        {
            _WizardParent.Previous(7);
        }

        /// <summary>
        /// When it is clicked, the wizard is completed.
        /// </summary>
        /// <param name="sender">refers to the object which caused the event</param>
        /// <param name="e">Refers to an instance of data relative to the event.</param>
        private void btnTerminer_Click(object sender, EventArgs e)
        {
            // TraiterTermine runs before End closes the wizard.
            _WizardParent.TraiterTermine();
            _WizardParent.End();
        }

        /// <summary>
        /// check if the image calibration exists and give the result in the field txtcalibration
        /// </summary>
        /// <param name="sender">refers to the object which caused the event</param>
        /// <param name="e">Refers to an instance of data relative to the event.</param>
        private void txtCalibration_TextChanged(object sender, EventArgs e)
        {
            _CheckImgCalibration = false;
            if (txtCalibration.Text != null && txtCalibration.Text != "")
            {
                if (File.Exists(txtCalibration.Text))
                    _CheckImgCalibration = true;
                else
                    txtCalibration.Text = "";
            }
            btnCD.Enabled = btnCDEnabled();
            btnUSB.Enabled = btnUSBEnabled();
        }

        /// <summary>
        /// check if the banner file exists and give the result in the field txbandeau
        /// </summary>
        /// <param name="sender">refers to the object which caused the event</param>
        /// <param name="e">Refers to an instance of data relative to the event.</param>
        private void txtBandeau_TextChanged(object sender, EventArgs e)
        {
            _CheckBandeau = false;
            if (txtBandeau.Text != null && txtBandeau.Text != "")
            {
                if (File.Exists(txtBandeau.Text))
                    _CheckBandeau = true;
                else
                    txtBandeau.Text = "";
            }
            btnCD.Enabled = btnCDEnabled();
            btnUSB.Enabled = btnUSBEnabled();
        }

        /// <summary>
        /// called when a graveur(CDROM) is selected; check it can be used and if it contains a CD Writable
        /// Give the results accordingly to the user
        /// </summary>
        /// <param name="sender">refers to the object which caused the event</param>
        /// <param name="e">Refers to an instance of data relative to the event.</param>
        private void cboGraveur_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // A null item, including the one set below after a failed check, means no burner
                // is selected.
                _CheckGraveur = (cboGraveur.SelectedItem != null);

                if (_CheckGraveur)
                {
                    _Burn.SetBurner((Burner)cboGraveur.SelectedItem);
                    bool isBurningCD = true;
                    bool isUsableCD = false;
                    bool isBlankCD = false;
                    bool isWritableCD = false;

                    isBurningCD = _Burn.IsBurning();
                    // The checks run in a fixed order, and each runs only if the previous one
                    // passed. The flags of skipped checks keep their initial values, so the
                    // else-if chain below shows the message for the first check that failed. Keep
                    // both orders the same.
                    _CheckCD = !isBurningCD;

                    if (_CheckCD)
                    {
                        isUsableCD = _Burn.IsUsable();
                        _CheckCD = isUsableCD;
                    }

                    if (_CheckCD)
                    {
                        isBlankCD = _Burn.IsBlank();
                        _CheckCD = isBlankCD;
                    }

                    if (_CheckCD)
                    {
                        isWritableCD = _Burn.IsWritable();
                        _CheckCD = isWritableCD;
                    }

                    if (!_CheckCD)
                    {
                        // Clearing the selection raises SelectedIndexChanged again. With a null
                        // item that pass only sets _CheckGraveur to false and refreshes the CD
                        // button, before any message here is shown.
                        cboGraveur.SelectedItem = null;
                        if (isBurningCD)
                        {
                            MessageBox.Show(_Translator.GetTranslation("UcNewConsumerWizardStep7.Message.InfoEchecUseBurnCD"), _Translator.GetTranslation("UcNewConsumerWizardStep7.Message.TitreEchecUseBurnCD"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else if (!isUsableCD)
                        {
                            MessageBox.Show(_Translator.GetTranslation("UcNewConsumerWizardStep7.Message.InfoEchecNoCD"), _Translator.GetTranslation("UcNewConsumerWizardStep7.Message.TitreEchecNoCD"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else if (!isBlankCD)
                        {
                            MessageBox.Show(_Translator.GetTranslation("UcNewConsumerWizardStep7.Message.InfoEchecNoBlankCD"), _Translator.GetTranslation("UcNewConsumerWizardStep7.Message.TitreEchecNoBlankCD"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else if (!isWritableCD)
                        {
                            MessageBox.Show(_Translator.GetTranslation("UcNewConsumerWizardStep7.Message.InfoEchecNoWritableCD"), _Translator.GetTranslation("UcNewConsumerWizardStep7.Message.TitreEchecNoWritableCD"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }

                btnCD.Enabled = btnCDEnabled();
            }
            catch
            {
                // Any exception from the burn utility counts as an unusable disc. When called from
                // btnCD_Click, this makes that method report failure.
                _CheckCD = false;
                btnCD.Enabled = false;
            }
        }

        /// <summary>
        /// when it is clicked, the install files are prepared and burned on the CD.
        /// </summary>
        /// <param name="sender">refers to the object which caused the event</param>
        /// <param name="e">Refers to an instance of data relative to the event.</param>
        private void btnCD_Click(object sender, EventArgs e)
        {
            lblProgression.Text = _Translator.GetTranslation("UcNewConsumerWizardStep7.Combo.Item1");
            this.Enabled = false;

            // Each run gets a new random folder under the temp path. The field must keep this path
            // until creationCompleted, because clearFiles deletes whatever it points to.
            _GravureDirectory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

            bool hasError = false;

            try
            {
                if (!_WizardParent.PrepareInstall(_GravureDirectory, txtCalibration.Text, txtBandeau.Text, _SelectedPackage, true))
                {
                    hasError = true;
                }
                else
                {
                    // Re-checks the disc after the files are built, since the drive state may have
                    // changed meanwhile. If the check fails it clears the burner selection and
                    // shows its own message, and this method then reports the failure.
                    cboGraveur_SelectedIndexChanged(null, null);

                    if (!_CheckCD)
                        hasError = true;
                    else
                        _Burn.Burn(_GravureDirectory, _AutoEject);
                }
            }
            catch (Exception ex)
            {
                if (LOGGER.IsErrorEnabled)
                {
                    LOGGER.Error("ERRNO 7014", ex);
                }
                hasError = true;
            }

            if (hasError)
                creationCompleted(false);
        }

        /// <summary>
        /// when it is clicked, a removable drive is selected and the install files are copied to it.
        /// </summary>
        /// <param name="sender">refers to the object which caused the event</param>
        /// <param name="e">Refers to an instance of data relative to the event.</param>
        private void btnUSB_Click(object sender, EventArgs e)
        {
            _FrmSelectMedia = new FrmSelectMedia(_Translator);

            // Cancelling the dialog leaves the step unchanged.
            if (DialogResult.OK == _FrmSelectMedia.ShowDialog())
            {
                this.Enabled = false;
                // The control stays disabled until bgWorker_RunWorkerCompleted calls
                // creationCompleted.
                bgWorker.RunWorkerAsync(_FrmSelectMedia.RemovableDisk);
            }
        }

        /// <summary>
        /// Button to select the calibration image
        /// </summary>
        /// <param name="sender">refers to the object which caused the event</param>
        /// <param name="e">Refers to an instance of data relative to the event.</param>
        private void btnParcourirCalibration_Click(object sender, EventArgs e)
        {
            if (DialogResult.OK == ofdImage.ShowDialog())
            {
                txtCalibration.Text = ofdImage.FileName;
            }
        }

        /// <summary>
        /// Button to select the banner image
        /// </summary>
        /// <param name="sender">refers to the object which caused the event</param>
        /// <param name="e">Refers to an instance of data relative to the event.</param>
        private void btnParcourirBandeau_Click(object sender, EventArgs e)
        {
            if (DialogResult.OK == ofdImage.ShowDialog())
            {
                txtBandeau.Text = ofdImage.FileName;
            }
        }

        /// <summary>
        /// When Index of cboLanguage is changed, the buttons CD and USB are updated
        /// </summary>
        /// <param name="sender">refers to the object which caused the event</param>
        /// <param name="e">Refers to an instance of data relative to the event.</param>
        private void cboLangue_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With no selection the cast gives null, which clears _CheckLangue.
            _SelectedPackage = (Package)cboLangue.SelectedItem;
            _CheckLangue = (_SelectedPackage != null);
            btnCD.Enabled = btnCDEnabled();
            btnUSB.Enabled = btnUSBEnabled();
        }

        /// <summary>
        /// Functionality of the Background Worker to create all files in Temp and copy them to the selected usb drive.
        /// </summary>
        /// <param name="sender">refers to the object which caused the event</param>
        /// <param name="e">Refers to an instance of data relative to the event.</param>
        private void bgWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Overwrites the folder path for this run; clearFiles, called from RunWorkerCompleted,
            // deletes this one.
            _GravureDirectory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            try
            {
                // Fixed progress points: 5 before building, 40 after building, 100 after copying
                // or a space failure.
                bgWorker.ReportProgress(5);

                if (!_WizardParent.PrepareInstall(_GravureDirectory, txtCalibration.Text, txtBandeau.Text, _SelectedPackage, false))
                {
                    e.Result = false;
                    return;
                }

                bgWorker.ReportProgress(40);

                // The argument is the DriveInfo that btnUSB_Click passes to RunWorkerAsync.
                DriveInfo d = (DriveInfo)e.Argument;

                // Example: a 700 MB build folder and 650 MB free on the drive gives false, shows
                // the message, and copies nothing.
                if (d.AvailableFreeSpace >= Util.GetDirectorySize(_GravureDirectory))
                {
                    // The files go into a folder, named by the REP_ALVIRIO_INSTALL setting, at the
                    // root of the chosen drive.
                    Util.CopyDirectory(_GravureDirectory, Path.Combine(d.RootDirectory.FullName, Settings.Default.REP_ALVIRIO_INSTALL), true);
                    e.Result = true;
                }
                else
                {
                    e.Result = false;
                    MessageBox.Show(_Translator.GetTranslation("UcNewConsumerWizardStep7.Message.InfoEchecMemoire"), _Translator.GetTranslation("UcNewConsumerWizardStep7.Message.TitreEchecMemoire"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                bgWorker.ReportProgress(100);
            }
            catch (Exception ex)
            {
                if (LOGGER.IsErrorEnabled)
                {
                    LOGGER.Error("ERRNO 7015", ex);
                }
                e.Result = false;
            }
        }

        /// <summary>
        /// when the creation is completed, all created files are deleted.
        /// </summary>
        private void clearFiles()
        {
            Exception ex = null;
            // Up to 10 attempts, one second apart, so at most about 10 seconds of waiting on the
            // calling thread. After the tenth failure the folder is left in place and no exception
            // escapes.
            int max_retry_count = 10;
            int retry_count = 0;

            do
            {
                try
                {
                    ex = null;
                    // The check makes this a no-op when the folder was never created or is already
                    // gone; Directory.Exists returns false for a null path.
                    if (Directory.Exists(_GravureDirectory))
                    {
                        Directory.Delete(_GravureDirectory, true);
                    }
                }
                catch (Exception e)
                {
                    ex = e;
                    System.Threading.Thread.Sleep(1000);
                    retry_count++;
                }
            } while (ex != null && retry_count < max_retry_count);
        }

        /// <summary>
        /// When the creation is completed, show the result of the install.
        /// </summary>
        /// <param name="result">true if success</param>
        private void creationCompleted(bool result)
        {
            pgbBurn.Value = 0;
            lblProgression.Text = _Translator.GetTranslation("UcNewConsumerWizardStep7.lblProgression.Text");
            clearFiles();
            // Re-enables the control that btnCD_Click or btnUSB_Click disabled, on both success
            // and failure.
            this.Enabled = true;

            if (result)
            {
                // After a successful creation the wizard can no longer go back a step.
                btnPrecedent.Enabled = false;
                _WizardParent.TraiterTermine();
                MessageBox.Show(_Translator.GetTranslation("UcNewConsumerWizardStep7.Message.InfoInstallationReussi"), _Translator.GetTranslation("UcNewConsumerWizardStep7.Message.TitreInstallationReussi"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show(_Translator.GetTranslation("UcNewConsumerWizardStep7.Message.InfoEchecInstallation"), _Translator.GetTranslation("UcNewConsumerWizardStep7.Message.TitreEchecInstallation"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Status bar for the functionality bgWorker_DoWork
        /// </summary>
        /// <param name="sender">refers to the object which caused the event</param>
        /// <param name="e">Refers to an instance of data relative to the event.</param>
        private void bgWorker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            pgbBurn.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// Call the method to set the result and finish the install process.
        /// </summary>
        /// <param name="sender">refers to the object which caused the event</param>
        /// <param name="e">Refers to an instance of data relative to the event.</param>
        private void bgWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Convert.ToBoolean returns false for a null Result, so a run that never set e.Result
            // is reported as a failure.
            bool result = Convert.ToBoolean(e.Result);
            creationCompleted(result);
        }

        /// <summary>
        /// Check if AutoEject radio button is selected.
        /// </summary>
        /// <param name="sender">refers to the object which caused the event</param>
        /// <param name="e">Refers to an instance of data relative to the event.</param>
        private void rdoOui_CheckedChanged(object sender, EventArgs e)
        {
            // Both radios share one group, so choosing rdoNon also unchecks rdoOui and fires this
            // handler.
            _AutoEject = rdoOui.Checked;
        }
    }
}
