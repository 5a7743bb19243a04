namespace NorroVel
{
    partial class FrmCatalogueConsommateurs
    {
        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur de composants

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmCatalogueConsommateurs));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dgvConsommateurs = new System.Windows.Forms.DataGridView();
            this.colModifier = new System.Windows.Forms.DataGridViewImageColumn();
            this.colTirages = new System.Windows.Forms.DataGridViewImageColumn();
            this.colPacks = new System.Windows.Forms.DataGridViewImageColumn();
            this.colActif = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colNom = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPrenom = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTelephone = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colVille = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSolde = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDateCrea = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSupprimer = new System.Windows.Forms.DataGridViewImageColumn();
            this.btnValider = new System.Windows.Forms.Button();
            this.btnNouveauConsommateur = new System.Windows.Forms.Button();
            this.btnExporter = new System.Windows.Forms.Button();
            this.gpbFiltreCommandes = new System.Windows.Forms.GroupBox();
            this.txtFiltreSoldePacksInf = new System.Windows.Forms.TextBox();
            this.txtFiltrePrenomClient = new System.Windows.Forms.TextBox();
            this.lblFiltrePrenomClient = new System.Windows.Forms.Label();
            this.btnFiltrer = new System.Windows.Forms.Button();
            this.chkFiltreSoldePacks = new System.Windows.Forms.CheckBox();
            this.txtFiltreNomClient = new System.Windows.Forms.TextBox();
            this.lblFiltreNomClient = new System.Windows.Forms.Label();
            this.pbExport = new System.Windows.Forms.ProgressBar();
            ((System.ComponentModel.ISupportInitialize)(this.dgvConsommateurs)).BeginInit();
            this.gpbFiltreCommandes.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvConsommateurs
            // 
            this.dgvConsommateurs.AllowUserToAddRows = false;
            this.dgvConsommateurs.AllowUserToDeleteRows = false;
            this.dgvConsommateurs.AllowUserToResizeRows = false;
            this.dgvConsommateurs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvConsommateurs.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvConsommateurs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvConsommateurs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colModifier,
            this.colTirages,
            this.colPacks,
            this.colActif,
            this.colNom,
            this.colPrenom,
            this.colTelephone,
            this.colVille,
            this.colSolde,
            this.colDateCrea,
            this.colSupprimer});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvConsommateurs.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvConsommateurs.Location = new System.Drawing.Point(12, 96);
            this.dgvConsommateurs.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dgvConsommateurs.MultiSelect = false;
            this.dgvConsommateurs.Name = "dgvConsommateurs";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvConsommateurs.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgvConsommateurs.RowHeadersVisible = false;
            this.dgvConsommateurs.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dgvConsommateurs.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.dgvConsommateurs.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvConsommateurs.Size = new System.Drawing.Size(950, 475);
            this.dgvConsommateurs.TabIndex = 0;
            this.dgvConsommateurs.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvConsommateurs_CellClick);
            this.dgvConsommateurs.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvConsommateurs_CellDoubleClick);
            this.dgvConsommateurs.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvConsommateurs_CellMouseDown);
            this.dgvConsommateurs.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvConsommateurs_CellMouseEnter);
            this.dgvConsommateurs.CellMouseLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvConsommateurs_CellMouseLeave);
            this.dgvConsommateurs.CellMouseUp += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvConsommateurs_CellMouseUp);
            this.dgvConsommateurs.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvConsommateurs_CellValueChanged);
            this.dgvConsommateurs.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.dgvConsommateurs_SortCompare);
            // 
            // colModifier
            // 
            this.colModifier.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colModifier.HeaderText = "";
            this.colModifier.Image = global::NorroVel.Properties.ResourcesGraphiques.IconVide;
            this.colModifier.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.colModifier.MinimumWidth = 2;
            this.colModifier.Name = "colModifier";
            this.colModifier.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colModifier.Width = 3;
            // 
            // colTirages
            // 
            this.colTirages.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.NullValue = ((object)(resources.GetObject("dataGridViewCellStyle2.NullValue")));
            this.colTirages.DefaultCellStyle = dataGridViewCellStyle5;
            this.colTirages.HeaderText = "";
            this.colTirages.Image = global::NorroVel.Properties.ResourcesGraphiques.IconVide;
            this.colTirages.MinimumWidth = 2;
            this.colTirages.Name = "colTirages";
            this.colTirages.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colTirages.Width = 3;
            // 
            // colPacks
            // 
            this.colPacks.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colPacks.HeaderText = "";
            this.colPacks.Image = global::NorroVel.Properties.ResourcesGraphiques.IconVide;
            this.colPacks.MinimumWidth = 2;
            this.colPacks.Name = "colPacks";
            this.colPacks.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colPacks.Width = 3;
            // 
            // colActif
            // 
            this.colActif.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colActif.FillWeight = 28F;
            this.colActif.HeaderText = "#Actif";
            this.colActif.MinimumWidth = 75;
            this.colActif.Name = "colActif";
            this.colActif.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colActif.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.colActif.Width = 75;
            // 
            // colNom
            // 
            this.colNom.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colNom.DefaultCellStyle = dataGridViewCellStyle6;
            this.colNom.FillWeight = 50F;
            this.colNom.HeaderText = "#Nom";
            this.colNom.MaxInputLength = 50;
            this.colNom.MinimumWidth = 75;
            this.colNom.Name = "colNom";
            this.colNom.ReadOnly = true;
            // 
            // colPrenom
            // 
            this.colPrenom.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colPrenom.DefaultCellStyle = dataGridViewCellStyle7;
            this.colPrenom.FillWeight = 50F;
            this.colPrenom.HeaderText = "#Prénom";
            this.colPrenom.MaxInputLength = 50;
            this.colPrenom.MinimumWidth = 75;
            this.colPrenom.Name = "colPrenom";
            this.colPrenom.ReadOnly = true;
            // 
            // colTelephone
            // 
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colTelephone.DefaultCellStyle = dataGridViewCellStyle8;
            this.colTelephone.HeaderText = "#Téléphone";
            this.colTelephone.MaxInputLength = 20;
            this.colTelephone.Name = "colTelephone";
            this.colTelephone.ReadOnly = true;
            // 
            // colVille
            // 
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colVille.DefaultCellStyle = dataGridViewCellStyle9;
            this.colVille.HeaderText = "#Ville";
            this.colVille.MaxInputLength = 32;
            this.colVille.Name = "colVille";
            this.colVille.ReadOnly = true;
            // 
            // colSolde
            // 
            this.colSolde.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colSolde.DefaultCellStyle = dataGridViewCellStyle10;
            this.colSolde.FillWeight = 15F;
            this.colSolde.HeaderText = "#Solde";
            this.colSolde.MaxInputLength = 10;
            this.colSolde.Name = "colSolde";
            this.colSolde.ReadOnly = true;
            this.colSolde.Width = 71;
            // 
            // colDateCrea
            // 
            this.colDateCrea.HeaderText = "#Creation";
            this.colDateCrea.Name = "colDateCrea";
            this.colDateCrea.ReadOnly = true;
            this.colDateCrea.Width = 150;
            // 
            // colSupprimer
            // 
            this.colSupprimer.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colSupprimer.HeaderText = "";
            this.colSupprimer.Image = global::NorroVel.Properties.ResourcesGraphiques.IconVide;
            this.colSupprimer.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.colSupprimer.MinimumWidth = 2;
            this.colSupprimer.Name = "colSupprimer";
            this.colSupprimer.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colSupprimer.Width = 3;
            // 
            // btnValider
            // 
            this.btnValider.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnValider.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnValider.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnValider.Location = new System.Drawing.Point(875, 602);
            this.btnValider.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnValider.Name = "btnValider";
            this.btnValider.Size = new System.Drawing.Size(87, 23);
            this.btnValider.TabIndex = 3;
            this.btnValider.Text = "#Terminer";
            this.btnValider.UseVisualStyleBackColor = true;
            this.btnValider.Click += new System.EventHandler(this.btnValider_Click);
            // 
            // btnNouveauConsommateur
            // 
            this.btnNouveauConsommateur.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnNouveauConsommateur.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnNouveauConsommateur.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnNouveauConsommateur.Location = new System.Drawing.Point(12, 602);
            this.btnNouveauConsommateur.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnNouveauConsommateur.Name = "btnNouveauConsommateur";
            this.btnNouveauConsommateur.Size = new System.Drawing.Size(87, 23);
            this.btnNouveauConsommateur.TabIndex = 1;
            this.btnNouveauConsommateur.Text = "#Nouveau";
            this.btnNouveauConsommateur.UseVisualStyleBackColor = true;
            this.btnNouveauConsommateur.Click += new System.EventHandler(this.btnNouvelConsommateur_Click);
            // 
            // btnExporter
            // 
            this.btnExporter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnExporter.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnExporter.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnExporter.Location = new System.Drawing.Point(105, 602);
            this.btnExporter.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnExporter.Name = "btnExporter";
            this.btnExporter.Size = new System.Drawing.Size(87, 23);
            this.btnExporter.TabIndex = 4;
            this.btnExporter.Text = "#Exporter";
            this.btnExporter.UseVisualStyleBackColor = true;
            this.btnExporter.Click += new System.EventHandler(this.btnExporter_Click);
            // 
            // gpbFiltreCommandes
            // 
            this.gpbFiltreCommandes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gpbFiltreCommandes.BackColor = System.Drawing.Color.Transparent;
            this.gpbFiltreCommandes.Controls.Add(this.txtFiltreSoldePacksInf);
            this.gpbFiltreCommandes.Controls.Add(this.txtFiltrePrenomClient);
            this.gpbFiltreCommandes.Controls.Add(this.lblFiltrePrenomClient);
            this.gpbFiltreCommandes.Controls.Add(this.btnFiltrer);
            this.gpbFiltreCommandes.Controls.Add(this.chkFiltreSoldePacks);
            this.gpbFiltreCommandes.Controls.Add(this.txtFiltreNomClient);
            this.gpbFiltreCommandes.Controls.Add(this.lblFiltreNomClient);
            this.gpbFiltreCommandes.ForeColor = System.Drawing.SystemColors.ControlText;
            this.gpbFiltreCommandes.Location = new System.Drawing.Point(12, 12);
            this.gpbFiltreCommandes.Name = "gpbFiltreCommandes";
            this.gpbFiltreCommandes.Size = new System.Drawing.Size(950, 77);
            this.gpbFiltreCommandes.TabIndex = 5;
            this.gpbFiltreCommandes.TabStop = false;
            this.gpbFiltreCommandes.Text = "#Filtre";
            // 
            // txtFiltreSoldePacksInf
            // 
            this.txtFiltreSoldePacksInf.Location = new System.Drawing.Point(251, 74);
            this.txtFiltreSoldePacksInf.Name = "txtFiltreSoldePacksInf";
            this.txtFiltreSoldePacksInf.Size = new System.Drawing.Size(47, 23);
            this.txtFiltreSoldePacksInf.TabIndex = 8;
            this.txtFiltreSoldePacksInf.Visible = false;
            // 
            // txtFiltrePrenomClient
            // 
            this.txtFiltrePrenomClient.Location = new System.Drawing.Point(251, 45);
            this.txtFiltrePrenomClient.Name = "txtFiltrePrenomClient";
            this.txtFiltrePrenomClient.Size = new System.Drawing.Size(151, 23);
            this.txtFiltrePrenomClient.TabIndex = 5;
            // 
            // lblFiltrePrenomClient
            // 
            this.lblFiltrePrenomClient.AutoSize = true;
            this.lblFiltrePrenomClient.Location = new System.Drawing.Point(23, 48);
            this.lblFiltrePrenomClient.Name = "lblFiltrePrenomClient";
            this.lblFiltrePrenomClient.Size = new System.Drawing.Size(113, 18);
            this.lblFiltrePrenomClient.TabIndex = 4;
            this.lblFiltrePrenomClient.Text = "#Prénom du client";
            // 
            // btnFiltrer
            // 
            this.btnFiltrer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFiltrer.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnFiltrer.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnFiltrer.Location = new System.Drawing.Point(857, 16);
            this.btnFiltrer.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnFiltrer.Name = "btnFiltrer";
            this.btnFiltrer.Size = new System.Drawing.Size(87, 23);
            this.btnFiltrer.TabIndex = 7;
            this.btnFiltrer.Text = "#Filtrer";
            this.btnFiltrer.UseVisualStyleBackColor = true;
            this.btnFiltrer.Click += new System.EventHandler(this.btnFiltrer_Click);
            // 
            // chkFiltreSoldePacks
            // 
            this.chkFiltreSoldePacks.AutoSize = true;
            this.chkFiltreSoldePacks.Location = new System.Drawing.Point(26, 74);
            this.chkFiltreSoldePacks.Name = "chkFiltreSoldePacks";
            this.chkFiltreSoldePacks.Size = new System.Drawing.Size(190, 22);
            this.chkFiltreSoldePacks.TabIndex = 6;
            this.chkFiltreSoldePacks.Text = "#Solde de packs inférieur à ";
            this.chkFiltreSoldePacks.UseVisualStyleBackColor = true;
            this.chkFiltreSoldePacks.Visible = false;
            // 
            // txtFiltreNomClient
            // 
            this.txtFiltreNomClient.Location = new System.Drawing.Point(251, 16);
            this.txtFiltreNomClient.Name = "txtFiltreNomClient";
            this.txtFiltreNomClient.Size = new System.Drawing.Size(151, 23);
            this.txtFiltreNomClient.TabIndex = 3;
            // 
            // lblFiltreNomClient
            // 
            this.lblFiltreNomClient.AutoSize = true;
            this.lblFiltreNomClient.Location = new System.Drawing.Point(23, 19);
            this.lblFiltreNomClient.Name = "lblFiltreNomClient";
            this.lblFiltreNomClient.Size = new System.Drawing.Size(95, 18);
            this.lblFiltreNomClient.TabIndex = 2;
            this.lblFiltreNomClient.Text = "#Nom du client";
            // 
            // pbExport
            // 
            this.pbExport.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pbExport.Location = new System.Drawing.Point(198, 603);
            this.pbExport.Name = "pbExport";
            this.pbExport.Size = new System.Drawing.Size(671, 23);
            this.pbExport.TabIndex = 6;
            this.pbExport.Visible = false;
            // 
            // FrmCatalogueConsommateurs
            // 
            this.AcceptButton = this.btnFiltrer;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(157)))), ((int)(((byte)(183)))));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.CancelButton = this.btnValider;
            this.ClientSize = new System.Drawing.Size(974, 638);
            this.Controls.Add(this.pbExport);
            this.Controls.Add(this.gpbFiltreCommandes);
            this.Controls.Add(this.btnExporter);
            this.Controls.Add(this.btnValider);
            this.Controls.Add(this.btnNouveauConsommateur);
            this.Controls.Add(this.dgvConsommateurs);
            this.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MinimumSize = new System.Drawing.Size(644, 224);
            this.Name = "FrmCatalogueConsommateurs";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "#Catalogue des consommateurs";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmCatalogueConsommateurs_FormClosing);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FrmCatalogueConsommateurs_KeyPress);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FrmCatalogueConsommateurs_KeyUp);
            ((System.ComponentModel.ISupportInitialize)(this.dgvConsommateurs)).EndInit();
            this.gpbFiltreCommandes.ResumeLayout(false);
            this.gpbFiltreCommandes.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView dgvConsommateurs;
        private System.Windows.Forms.Button btnValider;
        private System.Windows.Forms.Button btnNouveauConsommateur;
        private System.Windows.Forms.Button btnExporter;
        private System.Windows.Forms.GroupBox gpbFiltreCommandes;
        private System.Windows.Forms.TextBox txtFiltrePrenomClient;
        private System.Windows.Forms.Label lblFiltrePrenomClient;
        private System.Windows.Forms.Button btnFiltrer;
        private System.Windows.Forms.CheckBox chkFiltreSoldePacks;
        private System.Windows.Forms.TextBox txtFiltreNomClient;
        private System.Windows.Forms.Label lblFiltreNomClient;
        private System.Windows.Forms.TextBox txtFiltreSoldePacksInf;
        private System.Windows.Forms.ProgressBar pbExport;

        private System.Windows.Forms.DataGridViewImageColumn colModifier;
        private System.Windows.Forms.DataGridViewImageColumn colTirages;
        private System.Windows.Forms.DataGridViewImageColumn colPacks;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colActif;
        private System.Windows.Forms.DataGridViewTextBoxColumn colNom;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPrenom;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTelephone;
        private System.Windows.Forms.DataGridViewTextBoxColumn colVille;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSolde;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDateCrea;
        private System.Windows.Forms.DataGridViewImageColumn colSupprimer;

    }
}
