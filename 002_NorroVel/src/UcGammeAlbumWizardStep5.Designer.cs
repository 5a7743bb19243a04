namespace NorroVel
{
    partial class UcGammeAlbumWizardStep5
    {
        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur de composants

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UcGammeAlbumWizardStep5));
            this.btnPrecedent = new System.Windows.Forms.Button();
            this.btnTerminer = new System.Windows.Forms.Button();
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblQuest = new System.Windows.Forms.Label();
            this.dgvProduits = new System.Windows.Forms.DataGridView();
            this.pgbSave = new System.Windows.Forms.ProgressBar();
            this.lblProgression = new System.Windows.Forms.Label();
            this.bgWorker = new System.ComponentModel.BackgroundWorker();
            this.colObject = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colChoix = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colApercuCouverture = new System.Windows.Forms.DataGridViewImageColumn();
            this.colApercuCouleurMatiere = new System.Windows.Forms.DataGridViewImageColumn();
            this.colFormat = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colEpaisseurConso = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colOrientation = new System.Windows.Forms.DataGridViewImageColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvProduits)).BeginInit();
            this.SuspendLayout();
            // 
            // btnPrecedent
            // 
            this.btnPrecedent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPrecedent.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnPrecedent.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnPrecedent.Location = new System.Drawing.Point(617, 573);
            this.btnPrecedent.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnPrecedent.Name = "btnPrecedent";
            this.btnPrecedent.Size = new System.Drawing.Size(87, 23);
            this.btnPrecedent.TabIndex = 6;
            this.btnPrecedent.Text = "#Précédent";
            this.btnPrecedent.UseVisualStyleBackColor = true;
            this.btnPrecedent.Click += new System.EventHandler(this.btnPrecedent_Click);
            // 
            // btnTerminer
            // 
            this.btnTerminer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTerminer.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnTerminer.Location = new System.Drawing.Point(710, 573);
            this.btnTerminer.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnTerminer.Name = "btnTerminer";
            this.btnTerminer.Size = new System.Drawing.Size(87, 23);
            this.btnTerminer.TabIndex = 5;
            this.btnTerminer.Text = "#Terminer";
            this.btnTerminer.UseVisualStyleBackColor = true;
            this.btnTerminer.Click += new System.EventHandler(this.btnSuivant_Click);
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Trebuchet MS", 14.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
            this.lblTitle.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.lblTitle.Location = new System.Drawing.Point(3, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(307, 24);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "#Etape 5 / 5 : Choix des produits";
            // 
            // lblQuest
            // 
            this.lblQuest.AutoSize = true;
            this.lblQuest.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblQuest.Location = new System.Drawing.Point(3, 40);
            this.lblQuest.Name = "lblQuest";
            this.lblQuest.Size = new System.Drawing.Size(422, 18);
            this.lblQuest.TabIndex = 1;
            this.lblQuest.Text = "#Quel(s) nouveau(x) produit(s) souhaitez-vous proposer à vos clients ?";
            // 
            // dgvProduits
            // 
            this.dgvProduits.AllowUserToAddRows = false;
            this.dgvProduits.AllowUserToDeleteRows = false;
            this.dgvProduits.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvProduits.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvProduits.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvProduits.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colObject,
            this.colChoix,
            this.colApercuCouverture,
            this.colApercuCouleurMatiere,
            this.colFormat,
            this.colEpaisseurConso,
            this.colOrientation});
            this.dgvProduits.Location = new System.Drawing.Point(3, 129);
            this.dgvProduits.Name = "dgvProduits";
            this.dgvProduits.RowTemplate.DefaultCellStyle.BackColor = System.Drawing.SystemColors.Window;
            this.dgvProduits.RowTemplate.DefaultCellStyle.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dgvProduits.RowTemplate.DefaultCellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dgvProduits.RowTemplate.DefaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            this.dgvProduits.RowTemplate.DefaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.dgvProduits.RowTemplate.DefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvProduits.Size = new System.Drawing.Size(794, 340);
            this.dgvProduits.TabIndex = 2;
            this.dgvProduits.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvProduits_CellValueChanged);
            // 
            // pgbSave
            // 
            this.pgbSave.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pgbSave.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pgbSave.Location = new System.Drawing.Point(40, 529);
            this.pgbSave.Name = "pgbSave";
            this.pgbSave.Size = new System.Drawing.Size(757, 23);
            this.pgbSave.Step = 1;
            this.pgbSave.TabIndex = 4;
            // 
            // lblProgression
            // 
            this.lblProgression.AutoSize = true;
            this.lblProgression.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblProgression.Location = new System.Drawing.Point(4, 496);
            this.lblProgression.Name = "lblProgression";
            this.lblProgression.Size = new System.Drawing.Size(200, 18);
            this.lblProgression.TabIndex = 3;
            this.lblProgression.Text = "#Progression de l'enregistrement";
            // 
            // bgWorker
            // 
            this.bgWorker.WorkerReportsProgress = true;
            this.bgWorker.WorkerSupportsCancellation = true;
            this.bgWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgWorker_DoWork);
            this.bgWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgWorker_RunWorkerCompleted);
            this.bgWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgWorker_ProgressChanged);
            // 
            // colObject
            // 
            this.colObject.HeaderText = "Object";
            this.colObject.MaxInputLength = 0;
            this.colObject.Name = "colObject";
            this.colObject.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colObject.Visible = false;
            this.colObject.Width = 5;
            // 
            // colChoix
            // 
            this.colChoix.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.NullValue = false;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.colChoix.DefaultCellStyle = dataGridViewCellStyle2;
            this.colChoix.HeaderText = "#Choix";
            this.colChoix.Name = "colChoix";
            this.colChoix.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colChoix.Width = 54;
            // 
            // colApercuCouverture
            // 
            this.colApercuCouverture.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colApercuCouverture.HeaderText = "#Aperçu";
            this.colApercuCouverture.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.colApercuCouverture.Name = "colApercuCouverture";
            this.colApercuCouverture.ReadOnly = true;
            this.colApercuCouverture.Width = 61;
            // 
            // colApercuCouleurMatiere
            // 
            this.colApercuCouleurMatiere.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.NullValue = resources.GetObject("dataGridViewCellStyle3.NullValue");
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.colApercuCouleurMatiere.DefaultCellStyle = dataGridViewCellStyle3;
            this.colApercuCouleurMatiere.HeaderText = "#Couleur / matière";
            this.colApercuCouleurMatiere.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.colApercuCouleurMatiere.Name = "colApercuCouleurMatiere";
            this.colApercuCouleurMatiere.ReadOnly = true;
            this.colApercuCouleurMatiere.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colApercuCouleurMatiere.Width = 72;
            // 
            // colFormat
            // 
            this.colFormat.HeaderText = "#Format";
            this.colFormat.MaxInputLength = 100;
            this.colFormat.Name = "colFormat";
            this.colFormat.ReadOnly = true;
            // 
            // colEpaisseurConso
            // 
            this.colEpaisseurConso.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colEpaisseurConso.HeaderText = "#Epaisseur conso";
            this.colEpaisseurConso.MaxInputLength = 100;
            this.colEpaisseurConso.Name = "colEpaisseurConso";
            this.colEpaisseurConso.ReadOnly = true;
            // 
            // colOrientation
            // 
            this.colOrientation.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colOrientation.HeaderText = "#Orientation";
            this.colOrientation.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.colOrientation.Name = "colOrientation";
            this.colOrientation.ReadOnly = true;
            this.colOrientation.Width = 88;
            // 
            // UcGammeAlbumWizardStep5
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.pgbSave);
            this.Controls.Add(this.lblProgression);
            this.Controls.Add(this.dgvProduits);
            this.Controls.Add(this.lblQuest);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.btnPrecedent);
            this.Controls.Add(this.btnTerminer);
            this.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "UcGammeAlbumWizardStep5";
            this.Size = new System.Drawing.Size(800, 600);
            this.Load += new System.EventHandler(this.UcGammeAlbumWizardStep5_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvProduits)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnPrecedent;
        private System.Windows.Forms.Button btnTerminer;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblQuest;
        private System.Windows.Forms.DataGridView dgvProduits;
        private System.Windows.Forms.ProgressBar pgbSave;
        private System.Windows.Forms.Label lblProgression;
        private System.ComponentModel.BackgroundWorker bgWorker;
        private System.Windows.Forms.DataGridViewTextBoxColumn colObject;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colChoix;
        private System.Windows.Forms.DataGridViewImageColumn colApercuCouverture;
        private System.Windows.Forms.DataGridViewImageColumn colApercuCouleurMatiere;
        private System.Windows.Forms.DataGridViewTextBoxColumn colFormat;
        private System.Windows.Forms.DataGridViewTextBoxColumn colEpaisseurConso;
        private System.Windows.Forms.DataGridViewImageColumn colOrientation;
    }
}
