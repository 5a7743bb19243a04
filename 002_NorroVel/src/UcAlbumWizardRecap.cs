/*
 * Shows a read-only recap of the album wizard's data, held by the parent form, and then either
 * saves that data in the background or, on the initial screen, ends the wizard. The constructor
 * fills every field from the parent's AlbumData, and ChargementDonnees runs again on each
 * visibility change so the recap reflects edits made in earlier steps. In normal mode, Terminer
 * disables the control and starts bgWorker. DoWork calls EnregistrerDonneesAlbum off the UI
 * thread, ProgressChanged moves the bar, and RunWorkerCompleted passes the boolean result to
 * creationCompleted. The _EcranInitial flag picks the translation keys, hides the progress widgets
 * and redirects both buttons.
 */
namespace NorroVel
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using Zenrotix.TelriTia.ServiceClient.Service;
    using Zenrotix.Tools;

    public class UcAlbumWizardRecap : UserControl
    {
        /// <summary>
        /// Owning wizard: it supplies AlbumData, the step numbering for the title, and navigation
        /// through Previous, Next, TraiterTermine and End.
        /// </summary>
        private FrmAlbumWizard _WizardParent;
        private Translator _Translator;
        /// <summary>
        /// Reference taken once in the constructor; the cover loop reads _WizardParent.AlbumData
        /// instead, so the two agree only while the parent keeps the same object.
        /// </summary>
        private FrmAlbumWizard.AlbumWizardData _AlbumData;
        /// <summary>
        /// When true, the "Step0" translation keys are used and no save runs. Précédent calls Next
        /// from the Initial step, and Terminer ends the wizard directly.
        /// </summary>
        private bool _EcranInitial;
        private System.ComponentModel.IContainer components;
        private ProgressBar pgbEnregistrement;
        private Label lblProgression;
        private Label lblQuest;
        private Label lblTitle;
        private Button btnPrecedent;
        private Button btnTerminer;
        private Label lblChannel;
        private Label lblAlbum;
        private Label lblTarification;
        private TextBox txtFormatTirage;
        private Label lblFormatAlbum;
        private Panel pnlCreationChannel;
        private TextBox txtNumChannel;
        private TextBox txtTxCompressionChannel;
        private Label lblNumChannel;
        private TextBox txtTxResizeChannel;
        private Label lblFormatChannel;
        private TextBox txtFormatChannel;
        private Label lblTxResizeChannel;
        private Label lblTxCompressionChannel;
        private CheckBox chkPaiementCB;
        private CheckBox chkPaiementMagasin;
        private CheckBox chkPaiementPacks;
        private Panel pnlPaiementMagasin;
        private DataGridView dgvTarifMagasin;
        private DataGridViewTextBoxColumn colPlageTarifMagasin;
        private DataGridViewTextBoxColumn colMontantTarifMagasin;
        private Panel pnlPaiementCB;
        private DataGridView dgvTarifCB;
        private DataGridViewTextBoxColumn colPlageTarifCB;
        private DataGridViewTextBoxColumn colMontantTarifCB;
        private TextBox txtPacks;
        private Label lblPacks;
        private Panel pnlPaiementPacks;
        private TextBox txtNomAlbum;
        private Label lblNomAlbum;
        private System.ComponentModel.BackgroundWorker bgWorker;
        private PictureBox pictCouverture;
        private DataGridView dgvTarifMagasinPageSuppl;
        private DataGridViewTextBoxColumn colPlageTarifMagasinPageSuppl;
        private DataGridViewTextBoxColumn colMontantTarifMagasinPageSuppl;
        private DataGridView dgvTarifCBPageSuppl;
        private DataGridViewTextBoxColumn colPlageTarifCBPageSuppl;
        private DataGridViewTextBoxColumn colMontantTarifCBPageSuppl;
        private TextBox txtPacksPageSuppl;
        private Label lblNbPages;
        private TextBox txtNbPages;
        private Label lblNbPhotos;
        private TextBox txtNbPhotos;
        private TextBox txtDescriptionAlbum;
        private Label lblDescriptionAlbum;
        private TextBox txtCouleurMatiereAlbum;
        private TextBox txtTypeReliureAlbum;
        private TextBox txtDescriptionReliureAlbum;

        /// <summary>
        /// Chains with ecranInitial false, giving the recap that saves on Terminer.
        /// </summary>
        public UcAlbumWizardRecap(FrmAlbumWizard wizardParent, Translator translator) : this(wizardParent, translator, false)
        {
        }

        public UcAlbumWizardRecap(FrmAlbumWizard wizardParent, Translator translator, bool ecranInitial)
        {
            this.InitializeComponent();
            this._WizardParent = wizardParent;
            this._Translator = translator;
            this._AlbumData = wizardParent.AlbumData;
            this._EcranInitial = ecranInitial;
            this._Translator.Translation(this);

            // Runs after Translation(this), so the extra-page grids reuse the main grids' headers
            // as they stand after translation rather than their designer text.
            colPlageTarifMagasinPageSuppl.HeaderText = colPlageTarifMagasin.HeaderText;
            colMontantTarifMagasinPageSuppl.HeaderText = colMontantTarifMagasin.HeaderText;
            colPlageTarifCBPageSuppl.HeaderText = colPlageTarifCB.HeaderText;
            colMontantTarifCBPageSuppl.HeaderText = colMontantTarifCB.HeaderText;

            // Needs _AlbumData and _EcranInitial set first, since it reads both.
            ChargementDonnees();
        }

        /// <summary>
        /// Can be re-run: each grid is cleared before refilling. pictCouverture keeps its previous
        /// image when no matching cover or image is found.
        /// </summary>
        private void ChargementDonnees()
        {
            string title = "";
            string question = "";
            string btnprevleft = "";
            string btnterminate = "";

            if (!_EcranInitial)
            {
                title = _Translator.GetTranslation("UcAlbumWizardRecap.lblTitle.Text");
                question = _Translator.GetTranslation("UcAlbumWizardRecap.lblQuestTirage.Text");
                btnprevleft = _Translator.GetTranslation("UcAlbumWizardRecap.btnPrecedent.Text");
                btnterminate = _Translator.GetTranslation("UcAlbumWizardRecap.btnTerminer.Text");
            }
            else
            {
                title = _Translator.GetTranslation("UcAlbumWizardRecap.lblTitle.TextStep0");
                question = _Translator.GetTranslation("UcAlbumWizardRecap.lblQuestTirage.TextStep0");
                btnprevleft = _Translator.GetTranslation("UcAlbumWizardRecap.btnPrecedent.TextStep0");
                btnterminate = _Translator.GetTranslation("UcAlbumWizardRecap.btnTerminer.TextStep0");
            }

            lblTitle.Text = title;
            lblQuest.Text = question;
            btnPrecedent.Text = btnprevleft;
            btnTerminer.Text = btnterminate;
            // The progress widgets appear only when Terminer will actually start a save.
            lblProgression.Visible = !_EcranInitial;
            pgbEnregistrement.Visible = !_EcranInitial;

            txtFormatTirage.Text = AlbumsHelper.FormatCouvertureAlbum((AlbumZenrotix)_AlbumData.Album, _Translator);
            txtNomAlbum.Text = _AlbumData.Album.NomAlbumPhotographe;
            txtDescriptionAlbum.Text = _AlbumData.Album.DescriptionAlbumPhotographe;
            txtCouleurMatiereAlbum.Text = _AlbumData.Album.CouleurMatierePhotographe;
            txtTypeReliureAlbum.Text = _AlbumData.Album.TypeReliurePhotographe;
            txtDescriptionReliureAlbum.Text = _AlbumData.Album.DescriptionReliurePhotographe;

            // Equal bounds show one value, e.g. 20 and 20 give "20"; otherwise a range, e.g. 20
            // and 40 give "20 - 40".
            if (_AlbumData.Album.NombrePagesMini == _AlbumData.Album.NombrePagesMaxi)
            {
                txtNbPages.Text = _AlbumData.Album.NombrePagesMini.ToString("0");
            }
            else
            {
                txtNbPages.Text = _AlbumData.Album.NombrePagesMini.ToString("0") + " - " + _AlbumData.Album.NombrePagesMaxi.ToString("0");
            }

            // Photos always show as a range, even when equal, e.g. "10 - 10".
            txtNbPhotos.Text = _AlbumData.Album.NombrePhotosMini.ToString("0") + " - " + _AlbumData.Album.NombrePhotosMaxi.ToString("0");

            // -1 means no cover found; only a positive thumbnail id triggers the image load below.
            int idImageVignette = -1;
            if (_WizardParent.AlbumData.Couvertures != null)
            {
                foreach (Couverture couverture in _WizardParent.AlbumData.Couvertures)
                {
                    // Album must be an AlbumZenrotix, or the cast throws. If several covers match,
                    // the last one wins.
                    if (couverture.Id == ((AlbumZenrotix)_AlbumData.Album).CouvertureId)
                    {
                        idImageVignette = couverture.Image.VignetteId;
                    }
                }
            }

            if (idImageVignette > 0)
            {
                // A null result leaves the picture box unchanged.
                ImageAlbum imageAlbum = AlbumsHelper.GetImageAlbum(idImageVignette);
                if (imageAlbum != null)
                    pictCouverture.Image = imageAlbum.Image;
            }

            txtNumChannel.Text = _AlbumData.Channel.Numero.ToString();
            // Width then length, e.g. 210 and 297 give "210x297".
            txtFormatChannel.Text = _AlbumData.Channel.Largeur.ToString() + "x" + _AlbumData.Channel.Longueur.ToString();
            // "0.##" keeps at most two decimals and drops trailing zeros: 0.5 gives "0.5", 1.256
            // gives "1.26", 2 gives "2".
            txtTxResizeChannel.Text = _AlbumData.Channel.TauxReduction.ToString("0.##");
            txtTxCompressionChannel.Text = _AlbumData.Channel.TauxCompression.ToString("0.##");

            // A negative Packs means no pack payment and shows empty text; 0 still counts as
            // enabled and shows "0". The extra-page pack text follows its own sign, not this
            // checkbox.
            chkPaiementPacks.Checked = _AlbumData.Packs >= 0;
            txtPacks.Text = (_AlbumData.Packs >= 0) ? _AlbumData.Packs.ToString() : "";
            txtPacksPageSuppl.Text = (_AlbumData.PacksPageSupplementaire >= 0) ? _AlbumData.PacksPageSupplementaire.ToString() : "";

            // Checked only for a non-null, non-empty list; RemplirGrilleTarif handles null itself.
            chkPaiementMagasin.Checked = _AlbumData.TarifsMagasin != null && _AlbumData.TarifsMagasin.Count > 0;
            RemplirGrilleTarif(_AlbumData.TarifsMagasin, dgvTarifMagasin);

            if (_AlbumData.TarifsMagasinPageSupplementaire != null && _AlbumData.TarifsMagasinPageSupplementaire.Count > 0)
            {
                RemplirGrilleTarif(_AlbumData.TarifsMagasinPageSupplementaire, dgvTarifMagasinPageSuppl);
            }
            else
            {
                dgvTarifMagasinPageSuppl.Rows.Clear();
            }

            chkPaiementCB.Checked = _AlbumData.TarifsCB != null && _AlbumData.TarifsCB.Count > 0;
            RemplirGrilleTarif(_AlbumData.TarifsCB, dgvTarifCB);

            if (_AlbumData.TarifsCBPageSupplementaire != null && _AlbumData.TarifsCBPageSupplementaire.Count > 0)
            {
                RemplirGrilleTarif(_AlbumData.TarifsCBPageSupplementaire, dgvTarifCBPageSuppl);
            }
            else
            {
                dgvTarifCBPageSuppl.Rows.Clear();
            }
        }

        /// <summary>
        /// Clears the grid, then adds one row per tier: the range "min - max" in cell 0 and the
        /// cost in "N" format in cell 1, e.g. 1, 10 and 12.5 give "1 - 10" and "12.50" under a
        /// culture using a dot. CreateCells builds cells from the grid's columns, so the grid needs
        /// at least two. A null list leaves the grid empty.
        /// </summary>
        private void RemplirGrilleTarif(List<PrixAlbum> tarifs, DataGridView dgvTarifs)
        {
            dgvTarifs.Rows.Clear();

            if (tarifs == null)
            {
                return;
            }

            foreach (PrixAlbum tarif in tarifs)
            {
                DataGridViewRow row = new DataGridViewRow();
                row.CreateCells(dgvTarifs);
                row.Cells[0].Value = tarif.QuantiteMinimale.ToString() + " - " + tarif.QuantiteMaximale.ToString();
                row.Cells[1].Value = tarif.Cout.ToString("N");
                dgvTarifs.Rows.Add(row);
            }
        }

        /// <summary>
        /// Runs on the UI thread through RunWorkerCompleted. It resets the bar and label, then
        /// re-enables the control that btnTerminer disabled. On success it blocks Précédent, calls
        /// TraiterTermine before the message, then closes the parent form. On failure the form
        /// stays open, so the user can retry or go back.
        /// </summary>
        private void creationCompleted(bool result)
        {
            pgbEnregistrement.Value = 0;
            lblProgression.Text = _Translator.GetTranslation("UcAlbumWizardRecap.lblProgression.Text");
            Enabled = true;

            if (result)
            {
                btnPrecedent.Enabled = false;
                _WizardParent.TraiterTermine();
                MessageBox.Show(_Translator.GetTranslation("UcAlbumWizardRecap.Message.InfoEnregistrementReussi"),
                                _Translator.GetTranslation("UcAlbumWizardRecap.Message.TitreEnregistrementReussi"),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
                this.ParentForm.Close();
            }
            else
            {
                MessageBox.Show(_Translator.GetTranslation("UcAlbumWizardRecap.Message.InfoEchecEnregistrement"),
                                _Translator.GetTranslation("UcAlbumWizardRecap.Message.TitreEchecEnregistrement"),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Empty; reloading happens in the VisibleChanged handler instead.
        /// </summary>
        public void RefreshScreen()
        {
        }

        private void UcAlbumWizardRecap_Load(object sender, EventArgs e)
        {
            // The translated text is a format string: placeholder 0 gets the current step and
            // placeholder 1 the step count. ChargementDonnees sets the same key unformatted, so
            // whichever of the two runs last decides the title shown.
            lblTitle.Text = string.Format(_Translator.GetTranslation("UcAlbumWizardRecap.lblTitle.Text" + (_EcranInitial ? "Step0" : "")), _WizardParent.CurrentStep(this), _WizardParent.StepCount);
        }

        private void btnPrecedent_Click(object sender, EventArgs e)
        {
            // On the initial screen, this button moves forward from the Initial step instead of
            // back.
            if (!_EcranInitial)
                _WizardParent.Previous(FrmAlbumWizard.Step.Recap);
            else
                _WizardParent.Next(FrmAlbumWizard.Step.Initial);
        }

        private void btnTerminer_Click(object sender, EventArgs e)
        {
            if (!_EcranInitial)
            {
                // Disabling the whole control prevents a second click while the worker runs;
                // RunWorkerAsync throws if the worker is already busy.
                this.Enabled = false;
                bgWorker.RunWorkerAsync();
            }
            else
            {
                // No save here: the parent is told the work is finished, then the wizard ends.
                _WizardParent.TraiterTermine();
                _WizardParent.End();
            }
        }

        private void UcTirageWizardStep5_VisibleChanged(object sender, EventArgs e)
        {
            // VisibleChanged fires on hide as well as show, so the data reloads both times.
            ChargementDonnees();
        }

        private void bgWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                // Runs on the worker thread and gets bgWorker so it can report progress.
                // ReportProgress(100) is reached only when no exception occurs. Any exception
                // becomes a false result, so RunWorkerCompleted never sees e.Error.
                bool result = _AlbumData.EnregistrerDonneesAlbum(bgWorker);
                e.Result = result;
                bgWorker.ReportProgress(100);
            }
            catch
            {
                e.Result = false;
            }
        }

        private void bgWorker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            // The value must stay within the bar's Minimum and Maximum (0 to 100 unless changed),
            // or ProgressBar throws.
            pgbEnregistrement.Value = e.ProgressPercentage;
        }

        private void bgWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Convert.ToBoolean(null) returns false, so a missing result counts as failure.
            bool result = Convert.ToBoolean(e.Result);
            creationCompleted(result);
        }

        private void dgvTarifMagasin_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// The components container is disposed only on an explicit Dispose, not from a finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires the Click, Load, VisibleChanged and bgWorker handlers. Every
        /// text field and grid is read-only. bgWorker reports progress, which bgWorker_DoWork needs
        /// for its ReportProgress call. The texts set on lblTitle, lblQuest and both buttons here
        /// are replaced by ChargementDonnees.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle7 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle8 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle9 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle10 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle11 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle12 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle13 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle14 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle15 = new DataGridViewCellStyle();
            this.pgbEnregistrement = new ProgressBar();
            this.lblProgression = new Label();
            this.lblQuest = new Label();
            this.lblTitle = new Label();
            this.btnPrecedent = new Button();
            this.btnTerminer = new Button();
            this.lblChannel = new Label();
            this.lblAlbum = new Label();
            this.lblTarification = new Label();
            this.txtFormatTirage = new TextBox();
            this.lblFormatAlbum = new Label();
            this.pnlCreationChannel = new Panel();
            this.txtNumChannel = new TextBox();
            this.txtTxCompressionChannel = new TextBox();
            this.lblNumChannel = new Label();
            this.txtTxResizeChannel = new TextBox();
            this.lblFormatChannel = new Label();
            this.txtFormatChannel = new TextBox();
            this.lblTxResizeChannel = new Label();
            this.lblTxCompressionChannel = new Label();
            this.chkPaiementCB = new CheckBox();
            this.chkPaiementMagasin = new CheckBox();
            this.chkPaiementPacks = new CheckBox();
            this.pnlPaiementMagasin = new Panel();
            this.dgvTarifMagasinPageSuppl = new DataGridView();
            this.colPlageTarifMagasinPageSuppl = new DataGridViewTextBoxColumn();
            this.colMontantTarifMagasinPageSuppl = new DataGridViewTextBoxColumn();
            this.dgvTarifMagasin = new DataGridView();
            this.colPlageTarifMagasin = new DataGridViewTextBoxColumn();
            this.colMontantTarifMagasin = new DataGridViewTextBoxColumn();
            this.pnlPaiementCB = new Panel();
            this.dgvTarifCBPageSuppl = new DataGridView();
            this.colPlageTarifCBPageSuppl = new DataGridViewTextBoxColumn();
            this.colMontantTarifCBPageSuppl = new DataGridViewTextBoxColumn();
            this.dgvTarifCB = new DataGridView();
            this.colPlageTarifCB = new DataGridViewTextBoxColumn();
            this.colMontantTarifCB = new DataGridViewTextBoxColumn();
            this.txtPacks = new TextBox();
            this.lblPacks = new Label();
            this.pnlPaiementPacks = new Panel();
            this.txtPacksPageSuppl = new TextBox();
            this.txtNomAlbum = new TextBox();
            this.lblNomAlbum = new Label();
            this.bgWorker = new System.ComponentModel.BackgroundWorker();
            this.pictCouverture = new PictureBox();
            this.lblNbPages = new Label();
            this.txtNbPages = new TextBox();
            this.lblNbPhotos = new Label();
            this.txtNbPhotos = new TextBox();
            this.txtDescriptionAlbum = new TextBox();
            this.lblDescriptionAlbum = new Label();
            this.txtCouleurMatiereAlbum = new TextBox();
            this.txtTypeReliureAlbum = new TextBox();
            this.txtDescriptionReliureAlbum = new TextBox();
            this.pnlCreationChannel.SuspendLayout();
            this.pnlPaiementMagasin.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTarifMagasinPageSuppl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTarifMagasin)).BeginInit();
            this.pnlPaiementCB.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTarifCBPageSuppl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTarifCB)).BeginInit();
            this.pnlPaiementPacks.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictCouverture)).BeginInit();
            this.SuspendLayout();
            // 
            // pgbEnregistrement
            // 
            this.pgbEnregistrement.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.pgbEnregistrement.Location = new Point(90, 542);
            this.pgbEnregistrement.Margin = new Padding(3, 4, 3, 4);
            this.pgbEnregistrement.Name = "pgbEnregistrement";
            this.pgbEnregistrement.Size = new Size(707, 23);
            this.pgbEnregistrement.TabIndex = 40;
            // 
            // lblProgression
            // 
            this.lblProgression.AutoSize = true;
            this.lblProgression.Font = new Font("Trebuchet MS", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblProgression.ImeMode = ImeMode.NoControl;
            this.lblProgression.Location = new Point(49, 522);
            this.lblProgression.Name = "lblProgression";
            this.lblProgression.Size = new Size(195, 16);
            this.lblProgression.TabIndex = 39;
            this.lblProgression.Text = "#Progression de la création de l\'album";
            // 
            // lblQuest
            // 
            this.lblQuest.AutoSize = true;
            this.lblQuest.Font = new Font("Trebuchet MS", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblQuest.Location = new Point(3, 31);
            this.lblQuest.Name = "lblQuest";
            this.lblQuest.Size = new Size(508, 18);
            this.lblQuest.TabIndex = 38;
            this.lblQuest.Text = "#Veuillez vérifier la validité des informations saisies avant d\'enregistrer les do" +
                "nnées.";
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new Font("Trebuchet MS", 14.25F, FontStyle.Bold | FontStyle.Italic);
            this.lblTitle.ForeColor = SystemColors.ControlLight;
            this.lblTitle.Location = new Point(3, 3);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(138, 24);
            this.lblTitle.TabIndex = 37;
            this.lblTitle.Text = "#Récapitulatif";
            // 
            // btnPrecedent
            // 
            this.btnPrecedent.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnPrecedent.Font = new Font("Trebuchet MS", 8.25F);
            this.btnPrecedent.ImeMode = ImeMode.NoControl;
            this.btnPrecedent.Location = new Point(617, 573);
            this.btnPrecedent.Margin = new Padding(3, 4, 3, 4);
            this.btnPrecedent.Name = "btnPrecedent";
            this.btnPrecedent.Size = new Size(87, 23);
            this.btnPrecedent.TabIndex = 36;
            this.btnPrecedent.Text = "#Précédent";
            this.btnPrecedent.UseVisualStyleBackColor = true;
            this.btnPrecedent.Click += new EventHandler(this.btnPrecedent_Click);
            // 
            // btnTerminer
            // 
            this.btnTerminer.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnTerminer.Font = new Font("Trebuchet MS", 8.25F);
            this.btnTerminer.Location = new Point(710, 573);
            this.btnTerminer.Margin = new Padding(3, 4, 3, 4);
            this.btnTerminer.Name = "btnTerminer";
            this.btnTerminer.Size = new Size(87, 23);
            this.btnTerminer.TabIndex = 35;
            this.btnTerminer.Text = "#Terminer";
            this.btnTerminer.UseVisualStyleBackColor = true;
            this.btnTerminer.Click += new EventHandler(this.btnTerminer_Click);
            // 
            // lblChannel
            // 
            this.lblChannel.AutoSize = true;
            this.lblChannel.Font = new Font("Trebuchet MS", 9.75F, FontStyle.Bold);
            this.lblChannel.ImeMode = ImeMode.NoControl;
            this.lblChannel.Location = new Point(49, 246);
            this.lblChannel.Name = "lblChannel";
            this.lblChannel.Size = new Size(66, 18);
            this.lblChannel.TabIndex = 33;
            this.lblChannel.Text = "#Channel";
            // 
            // lblAlbum
            // 
            this.lblAlbum.AutoSize = true;
            this.lblAlbum.Font = new Font("Trebuchet MS", 9.75F, FontStyle.Bold);
            this.lblAlbum.ImeMode = ImeMode.NoControl;
            this.lblAlbum.Location = new Point(49, 52);
            this.lblAlbum.Name = "lblAlbum";
            this.lblAlbum.Size = new Size(55, 18);
            this.lblAlbum.TabIndex = 41;
            this.lblAlbum.Text = "#Album";
            // 
            // lblTarification
            // 
            this.lblTarification.AutoSize = true;
            this.lblTarification.Font = new Font("Trebuchet MS", 9.75F, FontStyle.Bold);
            this.lblTarification.ImeMode = ImeMode.NoControl;
            this.lblTarification.Location = new Point(49, 311);
            this.lblTarification.Name = "lblTarification";
            this.lblTarification.Size = new Size(88, 18);
            this.lblTarification.TabIndex = 42;
            this.lblTarification.Text = "#Tarification";
            // 
            // txtFormatTirage
            // 
            this.txtFormatTirage.Location = new Point(246, 71);
            this.txtFormatTirage.Margin = new Padding(3, 4, 3, 4);
            this.txtFormatTirage.MaxLength = 5;
            this.txtFormatTirage.Name = "txtFormatTirage";
            this.txtFormatTirage.ReadOnly = true;
            this.txtFormatTirage.Size = new Size(67, 23);
            this.txtFormatTirage.TabIndex = 47;
            this.txtFormatTirage.TextAlign = HorizontalAlignment.Right;
            // 
            // lblFormatAlbum
            // 
            this.lblFormatAlbum.AutoSize = true;
            this.lblFormatAlbum.Font = new Font("Trebuchet MS", 9.75F, FontStyle.Bold);
            this.lblFormatAlbum.ImeMode = ImeMode.NoControl;
            this.lblFormatAlbum.Location = new Point(110, 74);
            this.lblFormatAlbum.Name = "lblFormatAlbum";
            this.lblFormatAlbum.Size = new Size(115, 18);
            this.lblFormatAlbum.TabIndex = 45;
            this.lblFormatAlbum.Text = "#Format (en mm)";
            // 
            // pnlCreationChannel
            // 
            this.pnlCreationChannel.Controls.Add(this.txtNumChannel);
            this.pnlCreationChannel.Controls.Add(this.txtTxCompressionChannel);
            this.pnlCreationChannel.Controls.Add(this.lblNumChannel);
            this.pnlCreationChannel.Controls.Add(this.txtTxResizeChannel);
            this.pnlCreationChannel.Controls.Add(this.lblFormatChannel);
            this.pnlCreationChannel.Controls.Add(this.txtFormatChannel);
            this.pnlCreationChannel.Controls.Add(this.lblTxResizeChannel);
            this.pnlCreationChannel.Controls.Add(this.lblTxCompressionChannel);
            this.pnlCreationChannel.Location = new Point(113, 246);
            this.pnlCreationChannel.Margin = new Padding(3, 4, 3, 4);
            this.pnlCreationChannel.Name = "pnlCreationChannel";
            this.pnlCreationChannel.Size = new Size(503, 68);
            this.pnlCreationChannel.TabIndex = 49;
            // 
            // txtNumChannel
            // 
            this.txtNumChannel.Location = new Point(133, 13);
            this.txtNumChannel.Margin = new Padding(3, 4, 3, 4);
            this.txtNumChannel.MaxLength = 5;
            this.txtNumChannel.Name = "txtNumChannel";
            this.txtNumChannel.ReadOnly = true;
            this.txtNumChannel.Size = new Size(67, 23);
            this.txtNumChannel.TabIndex = 30;
            this.txtNumChannel.TextAlign = HorizontalAlignment.Right;
            // 
            // txtTxCompressionChannel
            // 
            this.txtTxCompressionChannel.Location = new Point(414, 39);
            this.txtTxCompressionChannel.Margin = new Padding(3, 4, 3, 4);
            this.txtTxCompressionChannel.MaxLength = 5;
            this.txtTxCompressionChannel.Name = "txtTxCompressionChannel";
            this.txtTxCompressionChannel.ReadOnly = true;
            this.txtTxCompressionChannel.Size = new Size(67, 23);
            this.txtTxCompressionChannel.TabIndex = 34;
            this.txtTxCompressionChannel.TextAlign = HorizontalAlignment.Right;
            // 
            // lblNumChannel
            // 
            this.lblNumChannel.AutoSize = true;
            this.lblNumChannel.Font = new Font("Trebuchet MS", 9.75F, FontStyle.Bold);
            this.lblNumChannel.ImeMode = ImeMode.NoControl;
            this.lblNumChannel.Location = new Point(7, 16);
            this.lblNumChannel.Name = "lblNumChannel";
            this.lblNumChannel.Size = new Size(64, 18);
            this.lblNumChannel.TabIndex = 25;
            this.lblNumChannel.Text = "#Numéro";
            // 
            // txtTxResizeChannel
            // 
            this.txtTxResizeChannel.AcceptsReturn = true;
            this.txtTxResizeChannel.Location = new Point(133, 39);
            this.txtTxResizeChannel.Margin = new Padding(3, 4, 3, 4);
            this.txtTxResizeChannel.MaxLength = 5;
            this.txtTxResizeChannel.Name = "txtTxResizeChannel";
            this.txtTxResizeChannel.ReadOnly = true;
            this.txtTxResizeChannel.Size = new Size(67, 23);
            this.txtTxResizeChannel.TabIndex = 33;
            this.txtTxResizeChannel.TextAlign = HorizontalAlignment.Right;
            // 
            // lblFormatChannel
            // 
            this.lblFormatChannel.AutoSize = true;
            this.lblFormatChannel.Font = new Font("Trebuchet MS", 9.75F, FontStyle.Bold);
            this.lblFormatChannel.ImeMode = ImeMode.NoControl;
            this.lblFormatChannel.Location = new Point(226, 16);
            this.lblFormatChannel.Name = "lblFormatChannel";
            this.lblFormatChannel.Size = new Size(105, 18);
            this.lblFormatChannel.TabIndex = 26;
            this.lblFormatChannel.Text = "#Taille (en mm)";
            // 
            // txtFormatChannel
            // 
            this.txtFormatChannel.Location = new Point(414, 13);
            this.txtFormatChannel.Margin = new Padding(3, 4, 3, 4);
            this.txtFormatChannel.MaxLength = 5;
            this.txtFormatChannel.Name = "txtFormatChannel";
            this.txtFormatChannel.ReadOnly = true;
            this.txtFormatChannel.Size = new Size(67, 23);
            this.txtFormatChannel.TabIndex = 31;
            this.txtFormatChannel.TextAlign = HorizontalAlignment.Right;
            // 
            // lblTxResizeChannel
            // 
            this.lblTxResizeChannel.AutoSize = true;
            this.lblTxResizeChannel.Font = new Font("Trebuchet MS", 9.75F, FontStyle.Bold);
            this.lblTxResizeChannel.ImeMode = ImeMode.NoControl;
            this.lblTxResizeChannel.Location = new Point(7, 42);
            this.lblTxResizeChannel.Name = "lblTxResizeChannel";
            this.lblTxResizeChannel.Size = new Size(106, 18);
            this.lblTxResizeChannel.TabIndex = 28;
            this.lblTxResizeChannel.Text = "#Taux de resize";
            // 
            // lblTxCompressionChannel
            // 
            this.lblTxCompressionChannel.AutoSize = true;
            this.lblTxCompressionChannel.Font = new Font("Trebuchet MS", 9.75F, FontStyle.Bold);
            this.lblTxCompressionChannel.ImeMode = ImeMode.NoControl;
            this.lblTxCompressionChannel.Location = new Point(226, 42);
            this.lblTxCompressionChannel.Name = "lblTxCompressionChannel";
            this.lblTxCompressionChannel.Size = new Size(146, 18);
            this.lblTxCompressionChannel.TabIndex = 29;
            this.lblTxCompressionChannel.Text = "#Taux de compression";
            // 
            // chkPaiementCB
            // 
            this.chkPaiementCB.AutoSize = true;
            this.chkPaiementCB.Enabled = false;
            this.chkPaiementCB.Location = new Point(429, 371);
            this.chkPaiementCB.Margin = new Padding(3, 4, 3, 4);
            this.chkPaiementCB.Name = "chkPaiementCB";
            this.chkPaiementCB.Size = new Size(160, 22);
            this.chkPaiementCB.TabIndex = 52;
            this.chkPaiementCB.Text = "#Paiement Carte Bleue";
            this.chkPaiementCB.UseVisualStyleBackColor = true;
            // 
            // chkPaiementMagasin
            // 
            this.chkPaiementMagasin.AutoSize = true;
            this.chkPaiementMagasin.Enabled = false;
            this.chkPaiementMagasin.Location = new Point(75, 371);
            this.chkPaiementMagasin.Margin = new Padding(3, 4, 3, 4);
            this.chkPaiementMagasin.Name = "chkPaiementMagasin";
            this.chkPaiementMagasin.Size = new Size(147, 22);
            this.chkPaiementMagasin.TabIndex = 51;
            this.chkPaiementMagasin.Text = "#Paiement Comptoir";
            this.chkPaiementMagasin.UseVisualStyleBackColor = true;
            // 
            // chkPaiementPacks
            // 
            this.chkPaiementPacks.AutoSize = true;
            this.chkPaiementPacks.Enabled = false;
            this.chkPaiementPacks.Location = new Point(75, 336);
            this.chkPaiementPacks.Margin = new Padding(3, 4, 3, 4);
            this.chkPaiementPacks.Name = "chkPaiementPacks";
            this.chkPaiementPacks.Size = new Size(120, 22);
            this.chkPaiementPacks.TabIndex = 50;
            this.chkPaiementPacks.Text = "#Paiement pack";
            this.chkPaiementPacks.UseVisualStyleBackColor = true;
            // 
            // pnlPaiementMagasin
            // 
            this.pnlPaiementMagasin.Controls.Add(this.dgvTarifMagasinPageSuppl);
            this.pnlPaiementMagasin.Controls.Add(this.dgvTarifMagasin);
            this.pnlPaiementMagasin.Location = new Point(75, 401);
            this.pnlPaiementMagasin.Margin = new Padding(3, 4, 3, 4);
            this.pnlPaiementMagasin.Name = "pnlPaiementMagasin";
            this.pnlPaiementMagasin.Size = new Size(348, 124);
            this.pnlPaiementMagasin.TabIndex = 53;
            // 
            // dgvTarifMagasinPageSuppl
            // 
            this.dgvTarifMagasinPageSuppl.AllowUserToAddRows = false;
            this.dgvTarifMagasinPageSuppl.AllowUserToDeleteRows = false;
            this.dgvTarifMagasinPageSuppl.AllowUserToResizeColumns = false;
            this.dgvTarifMagasinPageSuppl.AllowUserToResizeRows = false;
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = SystemColors.Control;
            dataGridViewCellStyle4.Font = new Font("Trebuchet MS", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = DataGridViewTriState.True;
            this.dgvTarifMagasinPageSuppl.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dgvTarifMagasinPageSuppl.ColumnHeadersHeight = 26;
            this.dgvTarifMagasinPageSuppl.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvTarifMagasinPageSuppl.Columns.AddRange(new DataGridViewColumn[] {
                this.colPlageTarifMagasinPageSuppl,
                this.colMontantTarifMagasinPageSuppl});
            this.dgvTarifMagasinPageSuppl.Location = new Point(173, 4);
            this.dgvTarifMagasinPageSuppl.Margin = new Padding(3, 4, 3, 4);
            this.dgvTarifMagasinPageSuppl.MultiSelect = false;
            this.dgvTarifMagasinPageSuppl.Name = "dgvTarifMagasinPageSuppl";
            this.dgvTarifMagasinPageSuppl.ReadOnly = true;
            this.dgvTarifMagasinPageSuppl.RowHeadersVisible = false;
            this.dgvTarifMagasinPageSuppl.RowHeadersWidth = 5;
            this.dgvTarifMagasinPageSuppl.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvTarifMagasinPageSuppl.Size = new Size(164, 112);
            this.dgvTarifMagasinPageSuppl.TabIndex = 30;
            // 
            // colPlageTarifMagasinPageSuppl
            // 
            this.colPlageTarifMagasinPageSuppl.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle5.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.colPlageTarifMagasinPageSuppl.DefaultCellStyle = dataGridViewCellStyle5;
            this.colPlageTarifMagasinPageSuppl.HeaderText = "#Intervalle";
            this.colPlageTarifMagasinPageSuppl.MaxInputLength = 50;
            this.colPlageTarifMagasinPageSuppl.MinimumWidth = 75;
            this.colPlageTarifMagasinPageSuppl.Name = "colPlageTarifMagasinPageSuppl";
            this.colPlageTarifMagasinPageSuppl.ReadOnly = true;
            this.colPlageTarifMagasinPageSuppl.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // colMontantTarifMagasinPageSuppl
            // 
            this.colMontantTarifMagasinPageSuppl.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle6.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.colMontantTarifMagasinPageSuppl.DefaultCellStyle = dataGridViewCellStyle6;
            this.colMontantTarifMagasinPageSuppl.HeaderText = "#Montant";
            this.colMontantTarifMagasinPageSuppl.MaxInputLength = 20;
            this.colMontantTarifMagasinPageSuppl.MinimumWidth = 50;
            this.colMontantTarifMagasinPageSuppl.Name = "colMontantTarifMagasinPageSuppl";
            this.colMontantTarifMagasinPageSuppl.ReadOnly = true;
            this.colMontantTarifMagasinPageSuppl.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.colMontantTarifMagasinPageSuppl.Width = 69;
            // 
            // dgvTarifMagasin
            // 
            this.dgvTarifMagasin.AllowUserToAddRows = false;
            this.dgvTarifMagasin.AllowUserToDeleteRows = false;
            this.dgvTarifMagasin.AllowUserToResizeColumns = false;
            this.dgvTarifMagasin.AllowUserToResizeRows = false;
            dataGridViewCellStyle7.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle7.BackColor = SystemColors.Control;
            dataGridViewCellStyle7.Font = new Font("Trebuchet MS", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle7.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle7.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle7.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle7.WrapMode = DataGridViewTriState.True;
            this.dgvTarifMagasin.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle7;
            this.dgvTarifMagasin.ColumnHeadersHeight = 26;
            this.dgvTarifMagasin.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvTarifMagasin.Columns.AddRange(new DataGridViewColumn[] {
                this.colPlageTarifMagasin,
                this.colMontantTarifMagasin});
            this.dgvTarifMagasin.Location = new Point(3, 4);
            this.dgvTarifMagasin.Margin = new Padding(3, 4, 3, 4);
            this.dgvTarifMagasin.MultiSelect = false;
            this.dgvTarifMagasin.Name = "dgvTarifMagasin";
            this.dgvTarifMagasin.ReadOnly = true;
            this.dgvTarifMagasin.RowHeadersVisible = false;
            this.dgvTarifMagasin.RowHeadersWidth = 5;
            this.dgvTarifMagasin.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvTarifMagasin.Size = new Size(164, 112);
            this.dgvTarifMagasin.TabIndex = 29;
            this.dgvTarifMagasin.CellContentClick += new DataGridViewCellEventHandler(this.dgvTarifMagasin_CellContentClick);
            // 
            // colPlageTarifMagasin
            // 
            this.colPlageTarifMagasin.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle8.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.colPlageTarifMagasin.DefaultCellStyle = dataGridViewCellStyle8;
            this.colPlageTarifMagasin.HeaderText = "#Intervalle";
            this.colPlageTarifMagasin.MaxInputLength = 50;
            this.colPlageTarifMagasin.MinimumWidth = 75;
            this.colPlageTarifMagasin.Name = "colPlageTarifMagasin";
            this.colPlageTarifMagasin.ReadOnly = true;
            this.colPlageTarifMagasin.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // colMontantTarifMagasin
            // 
            this.colMontantTarifMagasin.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle9.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.colMontantTarifMagasin.DefaultCellStyle = dataGridViewCellStyle9;
            this.colMontantTarifMagasin.HeaderText = "#Montant";
            this.colMontantTarifMagasin.MaxInputLength = 20;
            this.colMontantTarifMagasin.MinimumWidth = 50;
            this.colMontantTarifMagasin.Name = "colMontantTarifMagasin";
            this.colMontantTarifMagasin.ReadOnly = true;
            this.colMontantTarifMagasin.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.colMontantTarifMagasin.Width = 69;
            // 
            // pnlPaiementCB
            // 
            this.pnlPaiementCB.Controls.Add(this.dgvTarifCBPageSuppl);
            this.pnlPaiementCB.Controls.Add(this.dgvTarifCB);
            this.pnlPaiementCB.Location = new Point(429, 401);
            this.pnlPaiementCB.Margin = new Padding(3, 4, 3, 4);
            this.pnlPaiementCB.Name = "pnlPaiementCB";
            this.pnlPaiementCB.Size = new Size(339, 124);
            this.pnlPaiementCB.TabIndex = 54;
            // 
            // dgvTarifCBPageSuppl
            // 
            this.dgvTarifCBPageSuppl.AllowUserToAddRows = false;
            this.dgvTarifCBPageSuppl.AllowUserToDeleteRows = false;
            this.dgvTarifCBPageSuppl.AllowUserToResizeColumns = false;
            this.dgvTarifCBPageSuppl.AllowUserToResizeRows = false;
            dataGridViewCellStyle10.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle10.BackColor = SystemColors.Control;
            dataGridViewCellStyle10.Font = new Font("Trebuchet MS", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle10.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle10.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle10.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle10.WrapMode = DataGridViewTriState.True;
            this.dgvTarifCBPageSuppl.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle10;
            this.dgvTarifCBPageSuppl.ColumnHeadersHeight = 26;
            this.dgvTarifCBPageSuppl.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvTarifCBPageSuppl.Columns.AddRange(new DataGridViewColumn[] {
                this.colPlageTarifCBPageSuppl,
                this.colMontantTarifCBPageSuppl});
            this.dgvTarifCBPageSuppl.Location = new Point(173, 4);
            this.dgvTarifCBPageSuppl.Margin = new Padding(3, 4, 3, 4);
            this.dgvTarifCBPageSuppl.MultiSelect = false;
            this.dgvTarifCBPageSuppl.Name = "dgvTarifCBPageSuppl";
            this.dgvTarifCBPageSuppl.ReadOnly = true;
            this.dgvTarifCBPageSuppl.RowHeadersVisible = false;
            this.dgvTarifCBPageSuppl.RowHeadersWidth = 5;
            this.dgvTarifCBPageSuppl.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvTarifCBPageSuppl.Size = new Size(164, 112);
            this.dgvTarifCBPageSuppl.TabIndex = 31;
            // 
            // colPlageTarifCBPageSuppl
            // 
            this.colPlageTarifCBPageSuppl.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle11.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.colPlageTarifCBPageSuppl.DefaultCellStyle = dataGridViewCellStyle11;
            this.colPlageTarifCBPageSuppl.HeaderText = "#Intervalle";
            this.colPlageTarifCBPageSuppl.MaxInputLength = 50;
            this.colPlageTarifCBPageSuppl.Name = "colPlageTarifCBPageSuppl";
            this.colPlageTarifCBPageSuppl.ReadOnly = true;
            this.colPlageTarifCBPageSuppl.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // colMontantTarifCBPageSuppl
            // 
            this.colMontantTarifCBPageSuppl.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle12.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.colMontantTarifCBPageSuppl.DefaultCellStyle = dataGridViewCellStyle12;
            this.colMontantTarifCBPageSuppl.HeaderText = "#Montant";
            this.colMontantTarifCBPageSuppl.MaxInputLength = 20;
            this.colMontantTarifCBPageSuppl.Name = "colMontantTarifCBPageSuppl";
            this.colMontantTarifCBPageSuppl.ReadOnly = true;
            this.colMontantTarifCBPageSuppl.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.colMontantTarifCBPageSuppl.Width = 69;
            // 
            // dgvTarifCB
            // 
            this.dgvTarifCB.AllowUserToAddRows = false;
            this.dgvTarifCB.AllowUserToDeleteRows = false;
            this.dgvTarifCB.AllowUserToResizeColumns = false;
            this.dgvTarifCB.AllowUserToResizeRows = false;
            dataGridViewCellStyle13.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle13.BackColor = SystemColors.Control;
            dataGridViewCellStyle13.Font = new Font("Trebuchet MS", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle13.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle13.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle13.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle13.WrapMode = DataGridViewTriState.True;
            this.dgvTarifCB.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle13;
            this.dgvTarifCB.ColumnHeadersHeight = 26;
            this.dgvTarifCB.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvTarifCB.Columns.AddRange(new DataGridViewColumn[] {
                this.colPlageTarifCB,
                this.colMontantTarifCB});
            this.dgvTarifCB.Location = new Point(3, 4);
            this.dgvTarifCB.Margin = new Padding(3, 4, 3, 4);
            this.dgvTarifCB.MultiSelect = false;
            this.dgvTarifCB.Name = "dgvTarifCB";
            this.dgvTarifCB.ReadOnly = true;
            this.dgvTarifCB.RowHeadersVisible = false;
            this.dgvTarifCB.RowHeadersWidth = 5;
            this.dgvTarifCB.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvTarifCB.Size = new Size(164, 112);
            this.dgvTarifCB.TabIndex = 30;
            // 
            // colPlageTarifCB
            // 
            this.colPlageTarifCB.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle14.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.colPlageTarifCB.DefaultCellStyle = dataGridViewCellStyle14;
            this.colPlageTarifCB.HeaderText = "#Intervalle";
            this.colPlageTarifCB.MaxInputLength = 50;
            this.colPlageTarifCB.Name = "colPlageTarifCB";
            this.colPlageTarifCB.ReadOnly = true;
            this.colPlageTarifCB.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // colMontantTarifCB
            // 
            this.colMontantTarifCB.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle15.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.colMontantTarifCB.DefaultCellStyle = dataGridViewCellStyle15;
            this.colMontantTarifCB.HeaderText = "#Montant";
            this.colMontantTarifCB.MaxInputLength = 20;
            this.colMontantTarifCB.Name = "colMontantTarifCB";
            this.colMontantTarifCB.ReadOnly = true;
            this.colMontantTarifCB.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.colMontantTarifCB.Width = 69;
            // 
            // txtPacks
            // 
            this.txtPacks.Location = new Point(87, 4);
            this.txtPacks.Margin = new Padding(3, 4, 3, 4);
            this.txtPacks.MaxLength = 5;
            this.txtPacks.Name = "txtPacks";
            this.txtPacks.ReadOnly = true;
            this.txtPacks.Size = new Size(67, 23);
            this.txtPacks.TabIndex = 56;
            this.txtPacks.TextAlign = HorizontalAlignment.Right;
            // 
            // lblPacks
            // 
            this.lblPacks.AutoSize = true;
            this.lblPacks.Font = new Font("Trebuchet MS", 9.75F, FontStyle.Bold);
            this.lblPacks.ImeMode = ImeMode.NoControl;
            this.lblPacks.Location = new Point(10, 7);
            this.lblPacks.Name = "lblPacks";
            this.lblPacks.Size = new Size(51, 18);
            this.lblPacks.TabIndex = 55;
            this.lblPacks.Text = "#Packs";
            // 
            // pnlPaiementPacks
            // 
            this.pnlPaiementPacks.Controls.Add(this.txtPacksPageSuppl);
            this.pnlPaiementPacks.Controls.Add(this.txtPacks);
            this.pnlPaiementPacks.Controls.Add(this.lblPacks);
            this.pnlPaiementPacks.Location = new Point(233, 333);
            this.pnlPaiementPacks.Margin = new Padding(3, 4, 3, 4);
            this.pnlPaiementPacks.Name = "pnlPaiementPacks";
            this.pnlPaiementPacks.Size = new Size(279, 33);
            this.pnlPaiementPacks.TabIndex = 57;
            // 
            // txtPacksPageSuppl
            // 
            this.txtPacksPageSuppl.Location = new Point(176, 4);
            this.txtPacksPageSuppl.Margin = new Padding(3, 4, 3, 4);
            this.txtPacksPageSuppl.MaxLength = 5;
            this.txtPacksPageSuppl.Name = "txtPacksPageSuppl";
            this.txtPacksPageSuppl.ReadOnly = true;
            this.txtPacksPageSuppl.Size = new Size(67, 23);
            this.txtPacksPageSuppl.TabIndex = 57;
            this.txtPacksPageSuppl.TextAlign = HorizontalAlignment.Right;
            // 
            // txtNomAlbum
            // 
            this.txtNomAlbum.Location = new Point(320, 102);
            this.txtNomAlbum.Margin = new Padding(3, 4, 3, 4);
            this.txtNomAlbum.MaxLength = 200;
            this.txtNomAlbum.Name = "txtNomAlbum";
            this.txtNomAlbum.ReadOnly = true;
            this.txtNomAlbum.Size = new Size(348, 23);
            this.txtNomAlbum.TabIndex = 59;
            // 
            // lblNomAlbum
            // 
            this.lblNomAlbum.AutoSize = true;
            this.lblNomAlbum.Font = new Font("Trebuchet MS", 9.75F, FontStyle.Bold);
            this.lblNomAlbum.ImeMode = ImeMode.NoControl;
            this.lblNomAlbum.Location = new Point(110, 105);
            this.lblNomAlbum.Name = "lblNomAlbum";
            this.lblNomAlbum.Size = new Size(111, 18);
            this.lblNomAlbum.TabIndex = 58;
            this.lblNomAlbum.Text = "#Nom de l\'album";
            // 
            // bgWorker
            // 
            this.bgWorker.WorkerReportsProgress = true;
            this.bgWorker.WorkerSupportsCancellation = true;
            this.bgWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgWorker_DoWork);
            this.bgWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgWorker_RunWorkerCompleted);
            this.bgWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgWorker_ProgressChanged);
            // 
            // pictCouverture
            // 
            this.pictCouverture.Location = new Point(3, 78);
            this.pictCouverture.Name = "pictCouverture";
            this.pictCouverture.Size = new Size(96, 96);
            this.pictCouverture.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictCouverture.TabIndex = 60;
            this.pictCouverture.TabStop = false;
            // 
            // lblNbPages
            // 
            this.lblNbPages.AutoSize = true;
            this.lblNbPages.Font = new Font("Trebuchet MS", 9.75F, FontStyle.Bold);
            this.lblNbPages.ImeMode = ImeMode.NoControl;
            this.lblNbPages.Location = new Point(339, 74);
            this.lblNbPages.Name = "lblNbPages";
            this.lblNbPages.Size = new Size(122, 18);
            this.lblNbPages.TabIndex = 61;
            this.lblNbPages.Text = "#Nombre de pages";
            // 
            // txtNbPages
            // 
            this.txtNbPages.Location = new Point(467, 71);
            this.txtNbPages.Margin = new Padding(3, 4, 3, 4);
            this.txtNbPages.MaxLength = 5;
            this.txtNbPages.Name = "txtNbPages";
            this.txtNbPages.ReadOnly = true;
            this.txtNbPages.Size = new Size(67, 23);
            this.txtNbPages.TabIndex = 62;
            this.txtNbPages.TextAlign = HorizontalAlignment.Right;
            // 
            // lblNbPhotos
            // 
            this.lblNbPhotos.AutoSize = true;
            this.lblNbPhotos.Font = new Font("Trebuchet MS", 9.75F, FontStyle.Bold);
            this.lblNbPhotos.ImeMode = ImeMode.NoControl;
            this.lblNbPhotos.Location = new Point(567, 74);
            this.lblNbPhotos.Name = "lblNbPhotos";
            this.lblNbPhotos.Size = new Size(128, 18);
            this.lblNbPhotos.TabIndex = 63;
            this.lblNbPhotos.Text = "#Nombre de photos";
            // 
            // txtNbPhotos
            // 
            this.txtNbPhotos.Location = new Point(701, 71);
            this.txtNbPhotos.Margin = new Padding(3, 4, 3, 4);
            this.txtNbPhotos.MaxLength = 5;
            this.txtNbPhotos.Name = "txtNbPhotos";
            this.txtNbPhotos.ReadOnly = true;
            this.txtNbPhotos.Size = new Size(67, 23);
            this.txtNbPhotos.TabIndex = 64;
            this.txtNbPhotos.TextAlign = HorizontalAlignment.Right;
            // 
            // txtDescriptionAlbum
            // 
            this.txtDescriptionAlbum.Location = new Point(320, 133);
            this.txtDescriptionAlbum.Margin = new Padding(3, 4, 3, 4);
            this.txtDescriptionAlbum.MaxLength = 200;
            this.txtDescriptionAlbum.Name = "txtDescriptionAlbum";
            this.txtDescriptionAlbum.ReadOnly = true;
            this.txtDescriptionAlbum.Size = new Size(348, 23);
            this.txtDescriptionAlbum.TabIndex = 66;
            // 
            // lblDescriptionAlbum
            // 
            this.lblDescriptionAlbum.AutoSize = true;
            this.lblDescriptionAlbum.Font = new Font("Trebuchet MS", 9.75F, FontStyle.Bold);
            this.lblDescriptionAlbum.ImeMode = ImeMode.NoControl;
            this.lblDescriptionAlbum.Location = new Point(110, 136);
            this.lblDescriptionAlbum.Name = "lblDescriptionAlbum";
            this.lblDescriptionAlbum.Size = new Size(94, 18);
            this.lblDescriptionAlbum.TabIndex = 65;
            this.lblDescriptionAlbum.Text = "#Présentation";
            // 
            // txtCouleurMatiereAlbum
            // 
            this.txtCouleurMatiereAlbum.Location = new Point(320, 162);
            this.txtCouleurMatiereAlbum.Margin = new Padding(3, 4, 3, 4);
            this.txtCouleurMatiereAlbum.MaxLength = 200;
            this.txtCouleurMatiereAlbum.Name = "txtCouleurMatiereAlbum";
            this.txtCouleurMatiereAlbum.ReadOnly = true;
            this.txtCouleurMatiereAlbum.Size = new Size(348, 23);
            this.txtCouleurMatiereAlbum.TabIndex = 68;
            // 
            // txtTypeReliureAlbum
            // 
            this.txtTypeReliureAlbum.Location = new Point(320, 226);
            this.txtTypeReliureAlbum.Margin = new Padding(3, 4, 3, 4);
            this.txtTypeReliureAlbum.MaxLength = 200;
            this.txtTypeReliureAlbum.Name = "txtTypeReliureAlbum";
            this.txtTypeReliureAlbum.ReadOnly = true;
            this.txtTypeReliureAlbum.Size = new Size(348, 23);
            this.txtTypeReliureAlbum.TabIndex = 70;
            // 
            // txtDescriptionReliureAlbum
            // 
            this.txtDescriptionReliureAlbum.Location = new Point(320, 195);
            this.txtDescriptionReliureAlbum.Margin = new Padding(3, 4, 3, 4);
            this.txtDescriptionReliureAlbum.MaxLength = 200;
            this.txtDescriptionReliureAlbum.Name = "txtDescriptionReliureAlbum";
            this.txtDescriptionReliureAlbum.ReadOnly = true;
            this.txtDescriptionReliureAlbum.Size = new Size(348, 23);
            this.txtDescriptionReliureAlbum.TabIndex = 72;
            // 
            // UcAlbumWizardRecap
            // 
            this.AutoScaleDimensions = new SizeF(7F, 18F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.txtDescriptionReliureAlbum);
            this.Controls.Add(this.txtTypeReliureAlbum);
            this.Controls.Add(this.txtCouleurMatiereAlbum);
            this.Controls.Add(this.txtDescriptionAlbum);
            this.Controls.Add(this.lblDescriptionAlbum);
            this.Controls.Add(this.txtNbPhotos);
            this.Controls.Add(this.lblNbPhotos);
            this.Controls.Add(this.txtNbPages);
            this.Controls.Add(this.lblNbPages);
            this.Controls.Add(this.pictCouverture);
            this.Controls.Add(this.txtNomAlbum);
            this.Controls.Add(this.lblNomAlbum);
            this.Controls.Add(this.pnlPaiementPacks);
            this.Controls.Add(this.pnlPaiementCB);
            this.Controls.Add(this.pnlPaiementMagasin);
            this.Controls.Add(this.chkPaiementCB);
            this.Controls.Add(this.chkPaiementMagasin);
            this.Controls.Add(this.chkPaiementPacks);
            this.Controls.Add(this.pnlCreationChannel);
            this.Controls.Add(this.txtFormatTirage);
            this.Controls.Add(this.lblFormatAlbum);
            this.Controls.Add(this.lblTarification);
            this.Controls.Add(this.lblAlbum);
            this.Controls.Add(this.pgbEnregistrement);
            this.Controls.Add(this.lblProgression);
            this.Controls.Add(this.lblQuest);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.btnPrecedent);
            this.Controls.Add(this.btnTerminer);
            this.Controls.Add(this.lblChannel);
            this.Font = new Font("Trebuchet MS", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new Padding(3, 4, 3, 4);
            this.Name = "UcAlbumWizardRecap";
            this.Size = new Size(800, 600);
            this.Load += new EventHandler(this.UcAlbumWizardRecap_Load);
            this.VisibleChanged += new EventHandler(this.UcTirageWizardStep5_VisibleChanged);
            this.pnlCreationChannel.ResumeLayout(false);
            this.pnlCreationChannel.PerformLayout();
            this.pnlPaiementMagasin.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvTarifMagasinPageSuppl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTarifMagasin)).EndInit();
            this.pnlPaiementCB.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvTarifCBPageSuppl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTarifCB)).EndInit();
            this.pnlPaiementPacks.ResumeLayout(false);
            this.pnlPaiementPacks.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictCouverture)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
