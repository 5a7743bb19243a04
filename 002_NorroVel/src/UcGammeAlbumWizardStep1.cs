/*
 * First wizard step: fills a grid with the suppliers held in the wizard parent's GammeAlbumData
 * and remembers the row the user makes current. On Next, it writes that supplier back into
 * GammeAlbumData.FournisseurSelectionne before calling Next(1). A hidden column carries each
 * Fournisseur object, so the selection handler reads the supplier straight from the current row.
 * The Next button starts disabled and is enabled once rows are added or a row becomes current.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Zenrotix.Tools;
using Zenrotix.TelriTia.ServiceClient.Service;

//
// Description : Ce user control est la première étape du wizard des gammes d'albums.
//

namespace NorroVel
{
    public class UcGammeAlbumWizardStep1 : UserControl
    {
        private FrmGammeAlbumWizard _WizardParent;
        private Translator _Translator;
        private List<Fournisseur> _Fournisseurs;

        private Fournisseur _FournisseurSelectionne;

        private IContainer components;
        private Button btnSuivant;
        private Label lblTitle;
        private Label lblQuest;
        private DataGridView dgvFournisseurs;
        private DataGridViewTextBoxColumn colObject;
        private DataGridViewCheckBoxColumn colChoix;
        private DataGridViewTextBoxColumn colFournisseur;

        public UcGammeAlbumWizardStep1(FrmGammeAlbumWizard wizardParent, Translator translator)
        {
            InitializeComponent();
            
            _WizardParent = wizardParent;
            _Translator = translator;
            // Takes the list reference from the shared wizard data, so the grid shows whatever the
            // parent loaded.
            _Fournisseurs = wizardParent.GammeAlbumData.Fournisseurs;
            
            _Translator.Translation(this);

            // Stays disabled when the supplier list is null or empty, because
            // InitGrilleFournisseurs returns before re-enabling it.
            btnSuivant.Enabled = false;

            this.InitGrilleFournisseurs();
        }

		/// <summary>
		/// Initialisation de la grille des fournisseurs en fonction des fournisseurs récupérés dans le service.
		/// </summary>
		private void InitGrilleFournisseurs()
		{
			if ((_Fournisseurs == null) || (_Fournisseurs.Count == 0))
            {
                this.dgvFournisseurs.Rows.Clear();
                return;
            }

            this.dgvFournisseurs.Rows.Clear();

            DataGridViewRow selRow = null;

            foreach (Fournisseur FournisseurLoop in _Fournisseurs)
			{
                DataGridViewRow dr = new DataGridViewRow();

                // Only relevant when a supplier was already chosen; the match is by Id, not by
                // reference.
                if (_FournisseurSelectionne != null)
				{
                    if (FournisseurLoop.Id == _FournisseurSelectionne.Id)
					{
                        selRow = dr;
                        break;
                    }
                }

                dr.CreateCells(this.dgvFournisseurs);

                // The whole object goes into the hidden column, so SelectionChanged can cast it
                // back without looking it up by name.
                dr.Cells[colObject.Index].Value = FournisseurLoop;
                dr.Cells[colFournisseur.Index].Value = FournisseurLoop.Nom;

                this.dgvFournisseurs.Rows.Add(dr);
            }

            if (selRow != null)
			{
                selRow.Selected = true;
            }

            this.btnSuivant.Enabled = true;
        }

        private void UcGammeAlbumWizardStep1_Load(object sender, EventArgs e)
        {
            // The translated title is a format string, filled with this control's step position
            // and the parent's total step count.
            this.lblTitle.Text = string.Format(_Translator.GetTranslation("UcGammeAlbumWizardStep1.lblTitle.Text"), _WizardParent.CurrentStep(this), _WizardParent.StepCount);
        }

        private void btnSuivant_Click(object sender, EventArgs e)
        {
            // Guards against clicking before any row has become current; the button may already be
            // enabled after the grid was filled.
            if (this._FournisseurSelectionne != null)
			{
                _WizardParent.GammeAlbumData.FournisseurSelectionne = _FournisseurSelectionne;
                // The choice is stored in the shared data before Next is called.
                _WizardParent.Next(1);
            }
        }

        private void txt_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
			{
                // Moves focus forward to the next tab stop, including nested controls, without
                // wrapping past the last one.
                _WizardParent.SelectNextControl((Control) sender, true, true, true, false);
            }
        }

        private void dgvFournisseurs_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
        }

        private void dgvFournisseurs_SelectionChanged(object sender, EventArgs e)
		{
            // With MultiSelect off and FullRowSelect, the current row is the chosen supplier. Under
            // Mono the event also fires while rows are being added, before any row is current.
            if (this.dgvFournisseurs.CurrentRow == null) return;
            // The cast relies on every row's colObject cell holding a Fournisseur, as
            // InitGrilleFournisseurs sets it.
            Fournisseur currentFournisseur = (Fournisseur) this.dgvFournisseurs.CurrentRow.Cells[colObject.Index].Value;
            _FournisseurSelectionne = currentFournisseur;
            this.btnSuivant.Enabled = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds three columns: a hidden object column, a hidden check box column and a read-only,
        /// non-sortable name column that fills the remaining width.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle headerCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle choixCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle fournisseurCellStyle = new DataGridViewCellStyle();
            this.btnSuivant = new Button();
            this.lblTitle = new Label();
            this.lblQuest = new Label();
            this.dgvFournisseurs = new DataGridView();
            this.colObject = new DataGridViewTextBoxColumn();
            this.colChoix = new DataGridViewCheckBoxColumn();
            this.colFournisseur = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)(this.dgvFournisseurs)).BeginInit();
            this.SuspendLayout();
            // 
            // btnSuivant
            // 
            this.btnSuivant.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnSuivant.Font = new Font("Trebuchet MS", 8.25F);
            this.btnSuivant.Location = new Point(710, 573);
            this.btnSuivant.Margin = new Padding(3, 4, 3, 4);
            this.btnSuivant.Name = "btnSuivant";
            this.btnSuivant.Size = new Size(87, 23);
            this.btnSuivant.TabIndex = 3;
            this.btnSuivant.Text = "#Suivant";
            this.btnSuivant.UseVisualStyleBackColor = true;
            this.btnSuivant.Click += new EventHandler(this.btnSuivant_Click);
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new Font("Trebuchet MS", 14.25F, FontStyle.Bold | FontStyle.Italic);
            this.lblTitle.ForeColor = SystemColors.ControlLight;
            this.lblTitle.Location = new Point(3, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(373, 24);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "#Etape 1 / 5 : Sélection d'un fournisseur";
            // 
            // lblQuest
            // 
            this.lblQuest.AutoSize = true;
            this.lblQuest.Font = new Font("Trebuchet MS", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblQuest.Location = new Point(3, 40);
            this.lblQuest.Name = "lblQuest";
            this.lblQuest.Size = new Size(299, 18);
            this.lblQuest.TabIndex = 1;
            this.lblQuest.Text = "#Avec quel fournisseur souhaitez-vous travailler ?";
            // 
            // dgvFournisseurs
            // 
            this.dgvFournisseurs.AllowUserToAddRows = false;
            this.dgvFournisseurs.AllowUserToDeleteRows = false;
            this.dgvFournisseurs.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            headerCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            headerCellStyle.BackColor = SystemColors.Control;
            headerCellStyle.Font = new Font("Trebuchet MS", 9.75F);
            headerCellStyle.ForeColor = SystemColors.WindowText;
            headerCellStyle.SelectionBackColor = SystemColors.Highlight;
            headerCellStyle.SelectionForeColor = SystemColors.HighlightText;
            headerCellStyle.WrapMode = DataGridViewTriState.True;
            this.dgvFournisseurs.ColumnHeadersDefaultCellStyle = headerCellStyle;
            this.dgvFournisseurs.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvFournisseurs.Columns.AddRange(new DataGridViewColumn[] {
            this.colObject,
            this.colChoix,
            this.colFournisseur});
            this.dgvFournisseurs.Location = new Point(7, 129);
            this.dgvFournisseurs.MultiSelect = false;
            this.dgvFournisseurs.Name = "dgvFournisseurs";
            this.dgvFournisseurs.RowTemplate.DefaultCellStyle.BackColor = SystemColors.Window;
            this.dgvFournisseurs.RowTemplate.DefaultCellStyle.Font = new Font("Trebuchet MS", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.dgvFournisseurs.RowTemplate.DefaultCellStyle.ForeColor = SystemColors.ControlText;
            this.dgvFournisseurs.RowTemplate.DefaultCellStyle.SelectionBackColor = SystemColors.Highlight;
            this.dgvFournisseurs.RowTemplate.DefaultCellStyle.SelectionForeColor = SystemColors.HighlightText;
            this.dgvFournisseurs.RowTemplate.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            this.dgvFournisseurs.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvFournisseurs.Size = new Size(790, 311);
            this.dgvFournisseurs.TabIndex = 2;
            this.dgvFournisseurs.CellValueChanged += new DataGridViewCellEventHandler(this.dgvFournisseurs_CellValueChanged);
            this.dgvFournisseurs.SelectionChanged += new EventHandler(this.dgvFournisseurs_SelectionChanged);
            // 
            // colObject
            // 
            this.colObject.HeaderText = "Object";
            this.colObject.MaxInputLength = 0;
            this.colObject.Name = "colObject";
            this.colObject.Resizable = DataGridViewTriState.False;
            this.colObject.Visible = false;
            this.colObject.Width = 5;
            // 
            // colChoix
            // 
            this.colChoix.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            choixCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            choixCellStyle.BackColor = SystemColors.Window;
            choixCellStyle.Font = new Font("Trebuchet MS", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            choixCellStyle.ForeColor = SystemColors.ControlText;
            choixCellStyle.NullValue = false;
            choixCellStyle.SelectionBackColor = SystemColors.Highlight;
            choixCellStyle.SelectionForeColor = SystemColors.HighlightText;
            choixCellStyle.WrapMode = DataGridViewTriState.True;
            this.colChoix.DefaultCellStyle = choixCellStyle;
            this.colChoix.HeaderText = "#Choix";
            this.colChoix.Name = "colChoix";
            this.colChoix.Resizable = DataGridViewTriState.False;
            this.colChoix.Visible = false;
            // 
            // colFournisseur
            // 
            this.colFournisseur.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            fournisseurCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            fournisseurCellStyle.BackColor = SystemColors.Window;
            fournisseurCellStyle.Font = new Font("Trebuchet MS", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            fournisseurCellStyle.ForeColor = SystemColors.ControlText;
            fournisseurCellStyle.SelectionBackColor = SystemColors.Highlight;
            fournisseurCellStyle.SelectionForeColor = SystemColors.HighlightText;
            fournisseurCellStyle.WrapMode = DataGridViewTriState.True;
            this.colFournisseur.DefaultCellStyle = fournisseurCellStyle;
            this.colFournisseur.HeaderText = "#Nom du fournisseur";
            this.colFournisseur.Name = "colFournisseur";
            this.colFournisseur.ReadOnly = true;
            this.colFournisseur.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // UcGammeAlbumWizardStep1
            // 
            this.AutoScaleDimensions = new SizeF(7F, 18F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.dgvFournisseurs);
            this.Controls.Add(this.lblQuest);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.btnSuivant);
            this.Font = new Font("Trebuchet MS", 9.75F);
            this.Margin = new Padding(3, 4, 3, 4);
            this.Name = "UcGammeAlbumWizardStep1";
            this.Size = new Size(800, 600);
            this.Load += new EventHandler(this.UcGammeAlbumWizardStep1_Load);
            ((ISupportInitialize)(this.dgvFournisseurs)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
