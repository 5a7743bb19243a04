namespace NorroVel
{
    partial class FrmCatalogueTiragesConsommateurs
    {
        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur Windows Form

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmCatalogueTiragesConsommateurs));
            this.dgvConsommateurs = new System.Windows.Forms.DataGridView();
            this.btnAnnuler = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCocher = new System.Windows.Forms.Button();
            this.colActif = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colIdConso = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colIdTirage = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colNomConso = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvConsommateurs)).BeginInit();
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
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvConsommateurs.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvConsommateurs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvConsommateurs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colActif,
            this.colIdConso,
            this.colIdTirage,
            this.colNomConso});
            this.dgvConsommateurs.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvConsommateurs.Location = new System.Drawing.Point(12, 55);
            this.dgvConsommateurs.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dgvConsommateurs.MultiSelect = false;
            this.dgvConsommateurs.Name = "dgvConsommateurs";
            this.dgvConsommateurs.RowHeadersVisible = false;
            this.dgvConsommateurs.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
            this.dgvConsommateurs.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvConsommateurs.Size = new System.Drawing.Size(418, 429);
            this.dgvConsommateurs.TabIndex = 1;
            // 
            // btnAnnuler
            // 
            this.btnAnnuler.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAnnuler.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnAnnuler.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnAnnuler.Location = new System.Drawing.Point(232, 502);
            this.btnAnnuler.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnAnnuler.Name = "btnAnnuler";
            this.btnAnnuler.Size = new System.Drawing.Size(87, 23);
            this.btnAnnuler.TabIndex = 49;
            this.btnAnnuler.Text = "#Annuler";
            this.btnAnnuler.UseVisualStyleBackColor = true;
            this.btnAnnuler.Click += new System.EventHandler(this.btnAnnuler_Click);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnOk.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnOk.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnOk.Location = new System.Drawing.Point(120, 502);
            this.btnOk.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(87, 23);
            this.btnOk.TabIndex = 48;
            this.btnOk.Text = "#OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCocher
            // 
            this.btnCocher.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnCocher.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnCocher.Location = new System.Drawing.Point(12, 24);
            this.btnCocher.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnCocher.Name = "btnCocher";
            this.btnCocher.Size = new System.Drawing.Size(87, 23);
            this.btnCocher.TabIndex = 50;
            this.btnCocher.Text = "#Tout cocher";
            this.btnCocher.UseVisualStyleBackColor = true;
            this.btnCocher.Click += new System.EventHandler(this.btnCocher_Click);
            // 
            // colActif
            // 
            this.colActif.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colActif.FillWeight = 6F;
            this.colActif.HeaderText = "";
            this.colActif.MinimumWidth = 30;
            this.colActif.Name = "colActif";
            this.colActif.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colActif.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.colActif.Width = 85;
            // 
            // colIdConso
            // 
            this.colIdConso.HeaderText = "IdConso";
            this.colIdConso.Name = "colIdConso";
            this.colIdConso.Visible = false;
            // 
            // colIdTirage
            // 
            this.colIdTirage.HeaderText = "lIdTirage";
            this.colIdTirage.Name = "colIdTirage";
            this.colIdTirage.Visible = false;
            // 
            // colNomConso
            // 
            this.colNomConso.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.colNomConso.DefaultCellStyle = dataGridViewCellStyle2;
            this.colNomConso.FillWeight = 15F;
            this.colNomConso.HeaderText = "#Nom";
            this.colNomConso.MaxInputLength = 10;
            this.colNomConso.Name = "colNomConso";
            this.colNomConso.ReadOnly = true;
            this.colNomConso.Width = 310;
            // 
            // FrmCatalogueTiragesConsommateurs
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(442, 538);
            this.Controls.Add(this.btnCocher);
            this.Controls.Add(this.btnAnnuler);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.dgvConsommateurs);
            this.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MinimumSize = new System.Drawing.Size(380, 543);
            this.Name = "FrmCatalogueTiragesConsommateurs";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "#Listes des consommateurs du tirage";
            ((System.ComponentModel.ISupportInitialize)(this.dgvConsommateurs)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Button btnAnnuler;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCocher;
        public System.Windows.Forms.DataGridView dgvConsommateurs;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colActif;
        private System.Windows.Forms.DataGridViewTextBoxColumn colIdConso;
        private System.Windows.Forms.DataGridViewTextBoxColumn colIdTirage;
        private System.Windows.Forms.DataGridViewTextBoxColumn colNomConso;
    }
}
