namespace NorroVel
{
    partial class UcAssistantWizardStep4
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.pgbCreationCompte = new System.Windows.Forms.ProgressBar();
            this.lblProgression = new System.Windows.Forms.Label();
            this.lblQuest = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.btnPrecedent = new System.Windows.Forms.Button();
            this.btnTerminer = new System.Windows.Forms.Button();
            this.lblTirage = new System.Windows.Forms.Label();
            this.txtPacks = new System.Windows.Forms.TextBox();
            this.lblPacks = new System.Windows.Forms.Label();
            this.txtLibelle = new System.Windows.Forms.TextBox();
            this.lblLibelle = new System.Windows.Forms.Label();
            this.bgWorker = new System.ComponentModel.BackgroundWorker();
            this.rdoCB = new System.Windows.Forms.RadioButton();
            this.dgvTirages = new System.Windows.Forms.DataGridView();
            this.colObject = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colType = new System.Windows.Forms.DataGridViewImageColumn();
            this.colChoix = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colTirage = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTarif = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDefaut = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.rdoPacks = new System.Windows.Forms.RadioButton();
            this.rdoPrix = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTirages)).BeginInit();
            this.SuspendLayout();
            // 
            // pgbCreationCompte
            // 
            this.pgbCreationCompte.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pgbCreationCompte.Location = new System.Drawing.Point(89, 536);
            this.pgbCreationCompte.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pgbCreationCompte.Name = "pgbCreationCompte";
            this.pgbCreationCompte.Size = new System.Drawing.Size(707, 23);
            this.pgbCreationCompte.TabIndex = 40;
            // 
            // lblProgression
            // 
            this.lblProgression.AutoSize = true;
            this.lblProgression.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProgression.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblProgression.Location = new System.Drawing.Point(49, 516);
            this.lblProgression.Name = "lblProgression";
            this.lblProgression.Size = new System.Drawing.Size(309, 16);
            this.lblProgression.TabIndex = 39;
            this.lblProgression.Text = "#Progression de l\'enregistrement des données de l\'assistant.";
            // 
            // lblQuest
            // 
            this.lblQuest.AutoSize = true;
            this.lblQuest.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblQuest.Location = new System.Drawing.Point(4, 39);
            this.lblQuest.Name = "lblQuest";
            this.lblQuest.Size = new System.Drawing.Size(508, 18);
            this.lblQuest.TabIndex = 38;
            this.lblQuest.Text = "#Veuillez vérifier la validité des informations saisies avant d\'enregistrer les données.";
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Trebuchet MS", 14.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
            this.lblTitle.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.lblTitle.Location = new System.Drawing.Point(3, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(256, 24);
            this.lblTitle.TabIndex = 37;
            this.lblTitle.Text = "#Etape 4 / 4 : Récapitulatif";
            // 
            // btnPrecedent
            // 
            this.btnPrecedent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPrecedent.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnPrecedent.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnPrecedent.Location = new System.Drawing.Point(641, 573);
            this.btnPrecedent.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnPrecedent.Name = "btnPrecedent";
            this.btnPrecedent.Size = new System.Drawing.Size(75, 23);
            this.btnPrecedent.TabIndex = 36;
            this.btnPrecedent.Text = "#Précédent";
            this.btnPrecedent.UseVisualStyleBackColor = true;
            this.btnPrecedent.Click += new System.EventHandler(this.btnPrecedent_Click);
            // 
            // btnTerminer
            // 
            this.btnTerminer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTerminer.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnTerminer.Location = new System.Drawing.Point(722, 573);
            this.btnTerminer.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnTerminer.Name = "btnTerminer";
            this.btnTerminer.Size = new System.Drawing.Size(75, 23);
            this.btnTerminer.TabIndex = 35;
            this.btnTerminer.Text = "#Terminer";
            this.btnTerminer.UseVisualStyleBackColor = true;
            this.btnTerminer.Click += new System.EventHandler(this.btnTerminer_Click);
            // 
            // lblTirage
            // 
            this.lblTirage.AutoSize = true;
            this.lblTirage.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblTirage.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblTirage.Location = new System.Drawing.Point(49, 76);
            this.lblTirage.Name = "lblTirage";
            this.lblTirage.Size = new System.Drawing.Size(141, 18);
            this.lblTirage.TabIndex = 41;
            this.lblTirage.Text = "#Tirages sélectionnés";
            // 
            // txtPacks
            // 
            this.txtPacks.Location = new System.Drawing.Point(154, 420);
            this.txtPacks.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtPacks.MaxLength = 5;
            this.txtPacks.Name = "txtPacks";
            this.txtPacks.ReadOnly = true;
            this.txtPacks.Size = new System.Drawing.Size(67, 23);
            this.txtPacks.TabIndex = 56;
            this.txtPacks.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblPacks
            // 
            this.lblPacks.AutoSize = true;
            this.lblPacks.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblPacks.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblPacks.Location = new System.Drawing.Point(49, 425);
            this.lblPacks.Name = "lblPacks";
            this.lblPacks.Size = new System.Drawing.Size(51, 18);
            this.lblPacks.TabIndex = 55;
            this.lblPacks.Text = "#Packs";
            // 
            // txtLibelle
            // 
            this.txtLibelle.Location = new System.Drawing.Point(154, 461);
            this.txtLibelle.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtLibelle.MaxLength = 200;
            this.txtLibelle.Name = "txtLibelle";
            this.txtLibelle.ReadOnly = true;
            this.txtLibelle.Size = new System.Drawing.Size(348, 23);
            this.txtLibelle.TabIndex = 59;
            // 
            // lblLibelle
            // 
            this.lblLibelle.AutoSize = true;
            this.lblLibelle.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblLibelle.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblLibelle.Location = new System.Drawing.Point(49, 466);
            this.lblLibelle.Name = "lblLibelle";
            this.lblLibelle.Size = new System.Drawing.Size(86, 18);
            this.lblLibelle.TabIndex = 58;
            this.lblLibelle.Text = "#Description";
            // 
            // bgWorker
            // 
            this.bgWorker.WorkerReportsProgress = true;
            this.bgWorker.WorkerSupportsCancellation = true;
            this.bgWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgWorker_DoWork);
            this.bgWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgWorker_RunWorkerCompleted);
            this.bgWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgWorker_ProgressChanged);
            // 
            // rdoCB
            // 
            this.rdoCB.AutoSize = true;
            this.rdoCB.Enabled = false;
            this.rdoCB.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rdoCB.Location = new System.Drawing.Point(530, 108);
            this.rdoCB.Name = "rdoCB";
            this.rdoCB.Size = new System.Drawing.Size(112, 22);
            this.rdoCB.TabIndex = 62;
            this.rdoCB.Text = "#En euros (CB)";
            this.rdoCB.UseVisualStyleBackColor = true;
            // 
            // dgvTirages
            // 
            this.dgvTirages.AllowUserToAddRows = false;
            this.dgvTirages.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvTirages.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvTirages.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvTirages.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colObject,
            this.colType,
            this.colChoix,
            this.colTirage,
            this.colTarif,
            this.colDefaut});
            this.dgvTirages.Location = new System.Drawing.Point(89, 136);
            this.dgvTirages.Name = "dgvTirages";
            this.dgvTirages.ReadOnly = true;
            this.dgvTirages.RowTemplate.DefaultCellStyle.BackColor = System.Drawing.SystemColors.Window;
            this.dgvTirages.RowTemplate.DefaultCellStyle.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dgvTirages.RowTemplate.DefaultCellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dgvTirages.RowTemplate.DefaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            this.dgvTirages.RowTemplate.DefaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.dgvTirages.RowTemplate.DefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvTirages.Size = new System.Drawing.Size(633, 277);
            this.dgvTirages.TabIndex = 63;
            // 
            // colObject
            // 
            this.colObject.HeaderText = "Object";
            this.colObject.Name = "colObject";
            this.colObject.ReadOnly = true;
            this.colObject.Visible = false;
            this.colObject.Width = 5;
            // 
            // colType
            // 
            this.colType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colType.HeaderText = "#Type";
            this.colType.Image = global::NorroVel.Properties.ResourcesGraphiques.IconVide;
            this.colType.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.colType.Name = "colType";
            this.colType.ReadOnly = true;
            this.colType.Width = 49;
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
            this.colChoix.HeaderText = "Choix";
            this.colChoix.Name = "colChoix";
            this.colChoix.ReadOnly = true;
            this.colChoix.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colChoix.Visible = false;
            // 
            // colTirage
            // 
            this.colTirage.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.colTirage.DefaultCellStyle = dataGridViewCellStyle3;
            this.colTirage.HeaderText = "#Format de tirage";
            this.colTirage.Name = "colTirage";
            this.colTirage.ReadOnly = true;
            this.colTirage.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colTarif
            // 
            this.colTarif.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colTarif.HeaderText = "#Tarif";
            this.colTarif.MaxInputLength = 100;
            this.colTarif.Name = "colTarif";
            this.colTarif.ReadOnly = true;
            // 
            // colDefaut
            // 
            this.colDefaut.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle4.NullValue = false;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.colDefaut.DefaultCellStyle = dataGridViewCellStyle4;
            this.colDefaut.HeaderText = "Défaut";
            this.colDefaut.Name = "colDefaut";
            this.colDefaut.ReadOnly = true;
            this.colDefaut.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colDefaut.Visible = false;
            // 
            // rdoPacks
            // 
            this.rdoPacks.AutoSize = true;
            this.rdoPacks.Enabled = false;
            this.rdoPacks.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rdoPacks.Location = new System.Drawing.Point(89, 108);
            this.rdoPacks.Name = "rdoPacks";
            this.rdoPacks.Size = new System.Drawing.Size(140, 22);
            this.rdoPacks.TabIndex = 60;
            this.rdoPacks.Text = "#En packs prépayés";
            this.rdoPacks.UseVisualStyleBackColor = true;
            // 
            // rdoPrix
            // 
            this.rdoPrix.AutoSize = true;
            this.rdoPrix.Enabled = false;
            this.rdoPrix.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rdoPrix.Location = new System.Drawing.Point(271, 108);
            this.rdoPrix.Name = "rdoPrix";
            this.rdoPrix.Size = new System.Drawing.Size(223, 22);
            this.rdoPrix.TabIndex = 61;
            this.rdoPrix.Text = "#En euros (Paiement au magasin)";
            this.rdoPrix.UseVisualStyleBackColor = true;
            // 
            // UcAssistantWizardStep4
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.rdoCB);
            this.Controls.Add(this.dgvTirages);
            this.Controls.Add(this.rdoPacks);
            this.Controls.Add(this.rdoPrix);
            this.Controls.Add(this.txtPacks);
            this.Controls.Add(this.txtLibelle);
            this.Controls.Add(this.lblPacks);
            this.Controls.Add(this.lblLibelle);
            this.Controls.Add(this.lblTirage);
            this.Controls.Add(this.pgbCreationCompte);
            this.Controls.Add(this.lblProgression);
            this.Controls.Add(this.lblQuest);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.btnPrecedent);
            this.Controls.Add(this.btnTerminer);
            this.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "UcAssistantWizardStep4";
            this.Size = new System.Drawing.Size(800, 600);
            this.VisibleChanged += new System.EventHandler(this.UcAssistantWizardStep4_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.dgvTirages)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ProgressBar pgbCreationCompte;
        private System.Windows.Forms.Label lblProgression;
        private System.Windows.Forms.Label lblQuest;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Button btnPrecedent;
        private System.Windows.Forms.Button btnTerminer;
        private System.Windows.Forms.Label lblTirage;
        private System.Windows.Forms.TextBox txtPacks;
        private System.Windows.Forms.Label lblPacks;
        private System.Windows.Forms.TextBox txtLibelle;
        private System.Windows.Forms.Label lblLibelle;
        private System.ComponentModel.BackgroundWorker bgWorker;
        private System.Windows.Forms.RadioButton rdoCB;
        private System.Windows.Forms.DataGridView dgvTirages;
        private System.Windows.Forms.RadioButton rdoPacks;
        private System.Windows.Forms.RadioButton rdoPrix;
        private System.Windows.Forms.DataGridViewTextBoxColumn colObject;
        private System.Windows.Forms.DataGridViewImageColumn colType;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colChoix;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTirage;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTarif;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colDefaut;
    }
}
