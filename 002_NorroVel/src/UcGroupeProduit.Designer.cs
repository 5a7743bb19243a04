namespace NorroVel
{
    partial class UcGroupeProduit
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
            if (disposing && (components != null))
            {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UcGroupeProduit));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            this.btnDescendreGroupe = new System.Windows.Forms.Button();
            this.btnMonterGroupe = new System.Windows.Forms.Button();
            this.dgvGroupesSelectionnes = new System.Windows.Forms.DataGridView();
            this.btnEnleverGroupe = new System.Windows.Forms.Button();
            this.btnAjouterGroupe = new System.Windows.Forms.Button();
            this.dgvGroupes = new System.Windows.Forms.DataGridView();
            this.btnEnregistrer = new System.Windows.Forms.Button();
            this.colGroupesDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colGroupesSelectionnesPosition = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colGroupesSelectionnesDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvGroupesSelectionnes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvGroupes)).BeginInit();
            this.SuspendLayout();
            // 
            // btnDescendreGroupe
            // 
            this.btnDescendreGroupe.AutoSize = true;
            this.btnDescendreGroupe.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnDescendreGroupe.BackgroundImage")));
            this.btnDescendreGroupe.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnDescendreGroupe.Location = new System.Drawing.Point(621, 234);
            this.btnDescendreGroupe.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnDescendreGroupe.Name = "btnDescendreGroupe";
            this.btnDescendreGroupe.Size = new System.Drawing.Size(32, 32);
            this.btnDescendreGroupe.TabIndex = 12;
            this.btnDescendreGroupe.UseVisualStyleBackColor = true;
            this.btnDescendreGroupe.Click += new System.EventHandler(this.btnDescendreGroupe_Click);
            // 
            // btnMonterGroupe
            // 
            this.btnMonterGroupe.AutoSize = true;
            this.btnMonterGroupe.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnMonterGroupe.BackgroundImage")));
            this.btnMonterGroupe.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnMonterGroupe.Location = new System.Drawing.Point(621, 180);
            this.btnMonterGroupe.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnMonterGroupe.Name = "btnMonterGroupe";
            this.btnMonterGroupe.Size = new System.Drawing.Size(32, 32);
            this.btnMonterGroupe.TabIndex = 11;
            this.btnMonterGroupe.UseVisualStyleBackColor = true;
            this.btnMonterGroupe.Click += new System.EventHandler(this.btnMonterGroupe_Click);
            // 
            // dgvGroupesSelectionnes
            // 
            this.dgvGroupesSelectionnes.AllowUserToAddRows = false;
            this.dgvGroupesSelectionnes.AllowUserToDeleteRows = false;
            this.dgvGroupesSelectionnes.AllowUserToResizeRows = false;
            this.dgvGroupesSelectionnes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvGroupesSelectionnes.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvGroupesSelectionnes.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvGroupesSelectionnes.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvGroupesSelectionnes.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colGroupesSelectionnesPosition,
            this.colGroupesSelectionnesDescription});
            this.dgvGroupesSelectionnes.Location = new System.Drawing.Point(323, 6);
            this.dgvGroupesSelectionnes.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this.dgvGroupesSelectionnes.MultiSelect = false;
            this.dgvGroupesSelectionnes.Name = "dgvGroupesSelectionnes";
            this.dgvGroupesSelectionnes.ReadOnly = true;
            this.dgvGroupesSelectionnes.RowHeadersVisible = false;
            this.dgvGroupesSelectionnes.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
            this.dgvGroupesSelectionnes.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvGroupesSelectionnes.Size = new System.Drawing.Size(282, 495);
            this.dgvGroupesSelectionnes.TabIndex = 10;
            this.dgvGroupesSelectionnes.SelectionChanged += new System.EventHandler(this.dgvGroupesSelectionnes_SelectionChanged);
            // 
            // btnEnleverGroupe
            // 
            this.btnEnleverGroupe.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnEnleverGroupe.BackgroundImage")));
            this.btnEnleverGroupe.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnEnleverGroupe.Location = new System.Drawing.Point(258, 244);
            this.btnEnleverGroupe.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnEnleverGroupe.Name = "btnEnleverGroupe";
            this.btnEnleverGroupe.Size = new System.Drawing.Size(32, 32);
            this.btnEnleverGroupe.TabIndex = 9;
            this.btnEnleverGroupe.UseVisualStyleBackColor = true;
            this.btnEnleverGroupe.Click += new System.EventHandler(this.btnEnleverGroupe_Click);
            // 
            // btnAjouterGroupe
            // 
            this.btnAjouterGroupe.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnAjouterGroupe.BackgroundImage")));
            this.btnAjouterGroupe.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnAjouterGroupe.Location = new System.Drawing.Point(258, 180);
            this.btnAjouterGroupe.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnAjouterGroupe.Name = "btnAjouterGroupe";
            this.btnAjouterGroupe.Size = new System.Drawing.Size(32, 32);
            this.btnAjouterGroupe.TabIndex = 8;
            this.btnAjouterGroupe.UseVisualStyleBackColor = true;
            this.btnAjouterGroupe.Click += new System.EventHandler(this.btnAjouterGroupe_Click);
            // 
            // dgvGroupes
            // 
            this.dgvGroupes.AllowUserToAddRows = false;
            this.dgvGroupes.AllowUserToDeleteRows = false;
            this.dgvGroupes.AllowUserToResizeRows = false;
            this.dgvGroupes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvGroupes.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvGroupes.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgvGroupes.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvGroupes.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colGroupesDescription});
            this.dgvGroupes.Location = new System.Drawing.Point(3, 6);
            this.dgvGroupes.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this.dgvGroupes.MultiSelect = false;
            this.dgvGroupes.Name = "dgvGroupes";
            this.dgvGroupes.ReadOnly = true;
            this.dgvGroupes.RowHeadersVisible = false;
            this.dgvGroupes.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
            this.dgvGroupes.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvGroupes.Size = new System.Drawing.Size(224, 495);
            this.dgvGroupes.TabIndex = 7;
            this.dgvGroupes.SelectionChanged += new System.EventHandler(this.dgvGroupes_SelectionChanged);
            // 
            // btnEnregistrer
            // 
            this.btnEnregistrer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEnregistrer.AutoSize = true;
            this.btnEnregistrer.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnEnregistrer.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnEnregistrer.Location = new System.Drawing.Point(630, 501);
            this.btnEnregistrer.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnEnregistrer.Name = "btnEnregistrer";
            this.btnEnregistrer.Size = new System.Drawing.Size(82, 26);
            this.btnEnregistrer.TabIndex = 13;
            this.btnEnregistrer.Text = "#Enregistrer";
            this.btnEnregistrer.UseVisualStyleBackColor = true;
            this.btnEnregistrer.Click += new System.EventHandler(this.btnEnregistrer_Click);
            // 
            // colGroupesDescription
            // 
            this.colGroupesDescription.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.colGroupesDescription.DefaultCellStyle = dataGridViewCellStyle3;
            this.colGroupesDescription.FillWeight = 15F;
            this.colGroupesDescription.HeaderText = "#Description";
            this.colGroupesDescription.MaxInputLength = 20;
            this.colGroupesDescription.Name = "colGroupesDescription";
            this.colGroupesDescription.ReadOnly = true;
            // 
            // colGroupesSelectionnesPosition
            // 
            this.colGroupesSelectionnesPosition.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colGroupesSelectionnesPosition.DefaultCellStyle = dataGridViewCellStyle4;
            this.colGroupesSelectionnesPosition.HeaderText = "#Position";
            this.colGroupesSelectionnesPosition.MaxInputLength = 5;
            this.colGroupesSelectionnesPosition.Name = "colGroupesSelectionnesPosition";
            this.colGroupesSelectionnesPosition.ReadOnly = true;
            this.colGroupesSelectionnesPosition.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colGroupesSelectionnesPosition.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colGroupesSelectionnesPosition.Width = 68;
            // 
            // colGroupesSelectionnesDescription
            // 
            this.colGroupesSelectionnesDescription.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.colGroupesSelectionnesDescription.DefaultCellStyle = dataGridViewCellStyle5;
            this.colGroupesSelectionnesDescription.FillWeight = 15F;
            this.colGroupesSelectionnesDescription.HeaderText = "#Description";
            this.colGroupesSelectionnesDescription.MaxInputLength = 20;
            this.colGroupesSelectionnesDescription.Name = "colGroupesSelectionnesDescription";
            this.colGroupesSelectionnesDescription.ReadOnly = true;
            this.colGroupesSelectionnesDescription.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colGroupesSelectionnesDescription.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // UcGroupeProduit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnEnregistrer);
            this.Controls.Add(this.btnDescendreGroupe);
            this.Controls.Add(this.btnMonterGroupe);
            this.Controls.Add(this.dgvGroupesSelectionnes);
            this.Controls.Add(this.btnEnleverGroupe);
            this.Controls.Add(this.btnAjouterGroupe);
            this.Controls.Add(this.dgvGroupes);
            this.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "UcGroupeProduit";
            this.Size = new System.Drawing.Size(715, 531);
            ((System.ComponentModel.ISupportInitialize)(this.dgvGroupesSelectionnes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvGroupes)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnDescendreGroupe;
        private System.Windows.Forms.Button btnMonterGroupe;
        private System.Windows.Forms.DataGridView dgvGroupesSelectionnes;
        private System.Windows.Forms.Button btnEnleverGroupe;
        private System.Windows.Forms.Button btnAjouterGroupe;
        private System.Windows.Forms.DataGridView dgvGroupes;
        private System.Windows.Forms.Button btnEnregistrer;
        private System.Windows.Forms.DataGridViewTextBoxColumn colGroupesSelectionnesPosition;
        private System.Windows.Forms.DataGridViewTextBoxColumn colGroupesSelectionnesDescription;
        private System.Windows.Forms.DataGridViewTextBoxColumn colGroupesDescription;
    }
}
