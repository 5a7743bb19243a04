/*
 * Shows a read-only summary of what the assistant wizard collected (pricing mode, packs,
 * description, and a grid of chosen prints, albums and templates) and, in normal mode, saves it on
 * a background thread. The constructor applies translations, loads the row icons and fills the
 * screen; VisibleChanged refills it whenever the control is shown or hidden. Clicking Terminer
 * disables the control and starts bgWorker, whose DoWork calls EnregistrerDonneesAssistant on the
 * shared _AssistantData; progress goes to the progress bar and completion goes to
 * creationCompleted on the UI thread. In initial-screen mode the same layout uses alternate texts,
 * hides the progress UI and finishes without saving.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zenrotix.Tools;
using Zenrotix.TelriTia.ServiceClient.Service;


namespace NorroVel
{
    public partial class UcAssistantWizardStep4 : UserControl
    {

        private FrmAssistantWizard _WizardParent;
        private Translator _Translator;
        /// <summary>
        /// Read once from wizardParent.AssistantData in the constructor; every later reload and the
        /// save go through this field, not the property.
        /// </summary>
        FrmAssistantWizard.AssistantWizardData _AssistantData;

        /// <summary>
        /// Loaded once by InitRessourcesImages and put in the type cell of every row of the
        /// matching kind.
        /// </summary>
        private System.Drawing.Image _ImgTypeTirages;
        private System.Drawing.Image _ImgTypeAlbums;
        private System.Drawing.Image _ImgTypeTemplates;

        /// <summary>
        /// When true, the control serves as an initial screen: TextStep0 texts, no progress UI,
        /// Précédent calls Next(0), and Terminer ends the wizard without saving.
        /// </summary>
        private bool _EcranInitial = false;

        #region "Constructeurs & Destructeurs"
        /// <summary>
        /// Builds the normal final step, with ecranInitial set to false.
        /// </summary>
        public UcAssistantWizardStep4(FrmAssistantWizard wizardParent, Translator translator) : this(wizardParent, translator, false)
        {

        }

        public UcAssistantWizardStep4(FrmAssistantWizard wizardParent, Translator translator, bool ecranInitial)
        {
            
            InitializeComponent();
            _WizardParent = wizardParent;
            _Translator = translator;
            _AssistantData = wizardParent.AssistantData;
            _EcranInitial = ecranInitial;

            // Runs first, so the mode-specific texts set by ChargementDonnees below overwrite the
            // generic translation of the title, question and buttons.
            _Translator.Translation(this);

            // Must run before ChargementDonnees, because RemplirGrilleTirages puts these images
            // into the rows.
            InitRessourcesImages();
            ChargementDonnees();
        }

        #endregion

        /// <summary>
        /// Each icon is found in two steps: a translation key gives a source string, which
        /// GetDataImage turns into an image.
        /// </summary>
        private void InitRessourcesImages()
        {
            string srcImages = "";

            srcImages = _Translator.GetTranslation("UcAssistantWizardStep4.dgvTirages.IconCmdTirages");
            _ImgTypeTirages = _Translator.GetDataImage(srcImages);

            srcImages = _Translator.GetTranslation("UcAssistantWizardStep4.dgvTirages.IconCmdAlbums");
            _ImgTypeAlbums = _Translator.GetDataImage(srcImages);

            srcImages = _Translator.GetTranslation("UcAssistantWizardStep4.dgvTirages.IconCmdTemplates");
            _ImgTypeTemplates = _Translator.GetDataImage(srcImages);

        }

        #region "Ecriture / lecture de la grille"
        /// <summary>
        /// Runs from the constructor and on every VisibleChanged, so labels, radio buttons and the
        /// grid are rebuilt from _AssistantData each time.
        /// </summary>
        private void ChargementDonnees()
        {
            string titre = "";
            string question = "";
            string btnPrecedent = "";
            string btnTerminer = "";

            if (!_EcranInitial)
            {
                titre = _Translator.GetTranslation("UcAssistantWizardStep4.lblTitle.Text");
                question = _Translator.GetTranslation("UcAssistantWizardStep4.lblQuest.Text");
                btnPrecedent = _Translator.GetTranslation("UcAssistantWizardStep4.btnPrecedent.Text");
                btnTerminer = _Translator.GetTranslation("UcAssistantWizardStep4.btnTerminer.Text");
            }
            else
            {
                titre = _Translator.GetTranslation("UcAssistantWizardStep4.lblTitle.TextStep0");
                question = _Translator.GetTranslation("UcAssistantWizardStep4.lblQuest.TextStep0");
                btnPrecedent = _Translator.GetTranslation("UcAssistantWizardStep4.btnPrecedent.TextStep0");
                btnTerminer = _Translator.GetTranslation("UcAssistantWizardStep4.btnTerminer.TextStep0");

            }

            lblTitle.Text = titre;
            lblQuest.Text = question;
            this.btnPrecedent.Text = btnPrecedent;
            this.btnTerminer.Text = btnTerminer;


            // The progress label and bar matter only when Terminer really saves.
            lblProgression.Visible = !_EcranInitial;
            pgbCreationCompte.Visible = !_EcranInitial;

            // The packs field only shows when pricing is in packs.
            lblPacks.Visible = _AssistantData.Assistant.TypeTarif == Tarif.TypeTarif.Packs;
            txtPacks.Visible = _AssistantData.Assistant.TypeTarif == Tarif.TypeTarif.Packs;


            if (_AssistantData.Assistant.TypeTarif == Tarif.TypeTarif.Packs)
            {
                // A pack count of zero or less shows as an empty box, for example Packs = 0 gives
                // "".
                txtPacks.Text = _AssistantData.Assistant.Packs > 0 ? _AssistantData.Assistant.Packs.ToString() : "";
            }
            
            txtLibelle.Text = _AssistantData.Assistant.Libelle;
            // These radio buttons are disabled in the designer and only reflect TypeTarif; a value
            // matching none of the three leaves all unchecked.
            rdoPacks.Checked = _AssistantData.Assistant.TypeTarif == Tarif.TypeTarif.Packs;
            rdoPrix.Checked = _AssistantData.Assistant.TypeTarif == Tarif.TypeTarif.Prix;
            rdoCB.Checked = _AssistantData.Assistant.TypeTarif == Tarif.TypeTarif.PaiementCarteBancaire;

            RemplirGrilleTirages();
        }

        /// <summary>
        /// Clears the grid, then adds prints, then albums, then templates, in that order; a null or
        /// empty list adds nothing. Each row keeps its source object in the hidden colObject
        /// column, and Choix is always true.
        /// </summary>
        private void RemplirGrilleTirages()
        {

            dgvTirages.Rows.Clear();

            if (_AssistantData.TiragesSelectionnes != null && _AssistantData.TiragesSelectionnes.Count > 0)
            {
                foreach (Tirage tirage in _AssistantData.TiragesSelectionnes)
                {
                    DataGridViewRow ligne = new DataGridViewRow();
                    ligne.CreateCells(dgvTirages);
                    ligne.Cells[colObject.Index].Value = tirage;
                    ligne.Cells[colType.Index].Value = _ImgTypeTirages;
                    ligne.Cells[colChoix.Index].Value = true;

                    string nomTechnique = tirage.NomTechnique;

                    // Cuts the name at the first bracket, so "10x15[mat]" shows as "10x15".
                    if (nomTechnique.Contains("["))
                    {
                        nomTechnique = nomTechnique.Substring(0, nomTechnique.IndexOf("["));
                    }

                    ligne.Cells[colTirage.Index].Value = nomTechnique;


                    Tarif tarifTirage = null;

                    // The loop does not stop at a match, so when several tariffs for this print
                    // have QuantiteMinimale 1, the last one in the list is shown.
                    foreach (Tarif tirageTarif in _AssistantData.TarifsTiragesSelectionnes)
                    {
                        if (tirageTarif.TirageId == tirage.Id && tirageTarif.QuantiteMinimale == 1)
                        {
                            tarifTirage = tirageTarif;
                        }
                    }

                    if (tarifTirage != null)
                    {
                        if (tarifTirage.TypeDeTarif == Tarif.TypeTarif.Packs)
                        {
                            // A Packs tariff with minimum 1, maximum 10 and CoutEnPacks 2 shows
                            // "1-10 : 2"; other types show the price in currency format for the
                            // current culture.
                            ligne.Cells[colTarif.Index].Value = string.Format("{0}-{1} : {2}", tarifTirage.QuantiteMinimale, tarifTirage.QuantiteMaximale, tarifTirage.CoutEnPacks);
                        }
                        else
                        {
                            ligne.Cells[colTarif.Index].Value = string.Format("{0}-{1} : {2}", tarifTirage.QuantiteMinimale, tarifTirage.QuantiteMaximale, tarifTirage.CoutEnPrix.ToString("C"));
                        }
                    }
                    else
                    {
                        ligne.Cells[colTarif.Index].Value = "-";
                    }

                    ligne.Cells[colDefaut.Index].Value = (tirage.Id == _AssistantData.TirageDefaut.Id);


                    dgvTirages.Rows.Add(ligne);


                }
            }

            if (_AssistantData.AlbumsSelectionnes != null && _AssistantData.AlbumsSelectionnes.Count > 0)
            {
                foreach (AlbumPhotographe tirage in _AssistantData.AlbumsSelectionnes)
                {
                    DataGridViewRow ligne = new DataGridViewRow();
                    ligne.CreateCells(dgvTirages);
                    ligne.Cells[colObject.Index].Value = tirage;
                    ligne.Cells[colType.Index].Value = _ImgTypeAlbums;
                    ligne.Cells[colChoix.Index].Value = true;
                    ligne.Cells[colTirage.Index].Value = tirage.NomAlbumPhotographe;

                    PrixAlbum tarifAlbum = null;

                    foreach (PrixAlbum tarif in _AssistantData.PrixAlbumsSelectionnes)
                    {
                        // Only the first quantity bracket of the album's base price counts; the
                        // extra-page tariff is excluded, and the cost is written without currency
                        // formatting.
                        if (tarif.AlbumId == tirage.AlbumPhotographeId && tarif.QuantiteMinimale == 1 && tarif.EstTarifPageSupplementaire == false)
                        {
                            tarifAlbum = tarif;
                        }
                    }

                    if (tarifAlbum != null)
                    {
                        ligne.Cells[colTarif.Index].Value = string.Format("{0}-{1} : {2}", tarifAlbum.QuantiteMinimale, tarifAlbum.QuantiteMaximale, tarifAlbum.Cout);
                    }
                    else
                    {
                        ligne.Cells[colTarif.Index].Value = "-";
                    }

                    // Albums are never marked as the default.
                    ligne.Cells[colDefaut.Index].Value = false;

                    dgvTirages.Rows.Add(ligne);

                }
            }

            if (_AssistantData.TemplatesSelectionnes != null && _AssistantData.TemplatesSelectionnes.Count > 0)
            {
                foreach (Tirage template in _AssistantData.TemplatesSelectionnes)
                {
                    DataGridViewRow ligne = new DataGridViewRow();
                    ligne.CreateCells(dgvTirages);
                    ligne.Cells[colObject.Index].Value = template;
                    ligne.Cells[colType.Index].Value = _ImgTypeTemplates;
                    ligne.Cells[colChoix.Index].Value = true;

                    string nomTechnique = template.NomTechnique;

                    if (nomTechnique.Contains("["))
                    {
                        nomTechnique = nomTechnique.Substring(0, nomTechnique.IndexOf("["));
                    }

                    ligne.Cells[colTirage.Index].Value = nomTechnique;

                    Tarif tarifTemplate = null;

                    // Same rule as for prints: the last tariff with QuantiteMinimale 1 for this
                    // template wins.
                    foreach (Tarif templateTarif in _AssistantData.TarifsTemplatesSelectionnes)
                    {
                        if (templateTarif.TirageId == template.Id && templateTarif.QuantiteMinimale == 1)
                        {
                            tarifTemplate = templateTarif;
                        }
                    }

                    if (tarifTemplate != null)
                    {
                        if (tarifTemplate.TypeDeTarif == Tarif.TypeTarif.Packs)
                        {
                            ligne.Cells[colTarif.Index].Value = string.Format("{0}-{1} : {2}", tarifTemplate.QuantiteMinimale, tarifTemplate.QuantiteMaximale, tarifTemplate.CoutEnPacks);
                        }
                        else
                        {
                            ligne.Cells[colTarif.Index].Value = string.Format("{0}-{1} : {2}", tarifTemplate.QuantiteMinimale, tarifTemplate.QuantiteMaximale, tarifTemplate.CoutEnPrix.ToString("C"));
                        }
                    }
                    else
                    {
                        ligne.Cells[colTarif.Index].Value = "-";
                    }

                    ligne.Cells[colDefaut.Index].Value = (template.Id == _AssistantData.TemplateDefaut.Id);


                    dgvTirages.Rows.Add(ligne);
                }
            }

        }
        #endregion

        #region "Evenements"

        /// <summary>
        /// Runs through RunWorkerCompleted on the UI thread. It resets the bar and re-enables the
        /// control that btnTerminer_Click disabled. On success it locks Précédent, tells the wizard
        /// it is finished, shows a message and the activation codes, then closes the parent form.
        /// On failure it only shows a message and leaves the step open, so Terminer can be clicked
        /// again.
        /// </summary>
        private void creationCompleted(bool result)
        {

            pgbCreationCompte.Value = 0;
            lblProgression.Text = _Translator.GetTranslation("UcAssistantWizardStep4.lblProgression.Text");

            this.Enabled = true;

            if (result)
            {
                btnPrecedent.Enabled = false;
                _WizardParent.TraiterTermine();

                MessageBox.Show(_Translator.GetTranslation("UcAssistantWizardStep4.Message.InfoEnregistrementReussi"), _Translator.GetTranslation("UcAssistantWizardStep4.Message.TitreEnregistrementReussi"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                _WizardParent.AfficherCodesActivation();

                this.ParentForm.Close();
            }
            else
            {
                MessageBox.Show(_Translator.GetTranslation("UcAssistantWizardStep4.Message.InfoEchecEnregistrement"), _Translator.GetTranslation("UcAssistantWizardStep4.Message.TitreEchecEnregistrement"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void btnPrecedent_Click(object sender, EventArgs e)
        {
            if (!_EcranInitial)
            {
                // Normal mode goes back through the wizard's Previous; initial mode calls Next(0)
                // instead.
                _WizardParent.Previous(4);
            }
            else
            {
                _WizardParent.Next(0);
            }

        }

        private void btnTerminer_Click(object sender, EventArgs e)
        {
            if (!_EcranInitial)
            {
                // Disabling the whole control blocks a second click while the worker runs, since
                // RunWorkerAsync throws InvalidOperationException when the worker is already busy.
                this.Enabled = false;
                bgWorker.RunWorkerAsync();
            }
            else
            {
                // Initial mode closes the wizard without calling EnregistrerDonneesAssistant.
                _WizardParent.TraiterTermine();
                _WizardParent.End();
            }

        }

        /// <summary>
        /// Fires on both showing and hiding, so the data is reloaded either way.
        /// </summary>
        private void UcAssistantWizardStep4_VisibleChanged(object sender, EventArgs e)
        {
            ChargementDonnees();
        }


        #endregion

        #region "BackgroundWorker"
        /// <summary>
        /// Runs on a thread-pool thread; the worker is passed so the save can report its own
        /// progress. Any exception becomes a false result, so RunWorkerCompleted always gets a
        /// value in e.Result.
        /// </summary>
        private void bgWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            bool result;

            try
            {
                result = _AssistantData.EnregistrerDonneesAssistant(bgWorker);
                e.Result = result;
                // Reached only when no exception is thrown, whether the save returned true or
                // false.
                bgWorker.ReportProgress(100);
            }
            catch (Exception)
            {
                e.Result = false;
            }

        }

        private void bgWorker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            // The bar keeps its default 0–100 range, so reported percentages must stay within it.
            pgbCreationCompte.Value = e.ProgressPercentage;
        }

        private void bgWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Convert.ToBoolean turns a null result into false.
            bool result = Convert.ToBoolean(e.Result);
            creationCompleted(result);
        }

        #endregion

    }
}
