namespace NorroVel
{
    partial class FrmCatalogueAssistants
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

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmCatalogueAssistants));
            this.dgvAssistants = new System.Windows.Forms.DataGridView();
            this.colModifierAssistant = new System.Windows.Forms.DataGridViewImageColumn();
            this.colDescAssistant = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTypeAssistant = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPacksAssistant = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCodesGeneresAssistant = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCodesUtilisesAssistant = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSupprimerAssistant = new System.Windows.Forms.DataGridViewImageColumn();
            this.btnValider = new System.Windows.Forms.Button();
            this.btnNouvelAssistant = new System.Windows.Forms.Button();
            this.btnGestionCode = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAssistants)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvAssistants
            // 
            this.dgvAssistants.AllowUserToAddRows = false;
            this.dgvAssistants.AllowUserToDeleteRows = false;
            this.dgvAssistants.AllowUserToResizeRows = false;
            this.dgvAssistants.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvAssistants.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvAssistants.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvAssistants.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colModifierAssistant,
            this.colDescAssistant,
            this.colTypeAssistant,
            this.colPacksAssistant,
            this.colCodesGeneresAssistant,
            this.colCodesUtilisesAssistant,
            this.colSupprimerAssistant});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvAssistants.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvAssistants.Location = new System.Drawing.Point(12, 120);
            this.dgvAssistants.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dgvAssistants.MultiSelect = false;
            this.dgvAssistants.Name = "dgvAssistants";
            this.dgvAssistants.ReadOnly = true;
            this.dgvAssistants.RowHeadersVisible = false;
            this.dgvAssistants.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
            this.dgvAssistants.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvAssistants.Size = new System.Drawing.Size(644, 439);
            this.dgvAssistants.TabIndex = 0;
            this.dgvAssistants.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvAssistants_CellClick);
            this.dgvAssistants.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvAssistants_CellDoubleClick);
            this.dgvAssistants.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvAssistants_CellMouseDown);
            this.dgvAssistants.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvAssistants_CellMouseEnter);
            this.dgvAssistants.CellMouseLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvAssistants_CellMouseLeave);
            this.dgvAssistants.CellMouseUp += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvAssistants_CellMouseUp);
            this.dgvAssistants.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.dgvAssistants_SortCompare);
            // 
            // colModifierAssistant
            // 
            this.colModifierAssistant.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colModifierAssistant.HeaderText = "";
            this.colModifierAssistant.Image = global::NorroVel.Properties.ResourcesGraphiques.IconVide;
            this.colModifierAssistant.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.colModifierAssistant.MinimumWidth = 2;
            this.colModifierAssistant.Name = "colModifierAssistant";
            this.colModifierAssistant.ReadOnly = true;
            this.colModifierAssistant.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colModifierAssistant.Width = 3;
            // 
            // colDescAssistant
            // 
            this.colDescAssistant.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.colDescAssistant.DefaultCellStyle = dataGridViewCellStyle3;
            this.colDescAssistant.FillWeight = 6F;
            this.colDescAssistant.HeaderText = "#Description";
            this.colDescAssistant.MaxInputLength = 500;
            this.colDescAssistant.MinimumWidth = 30;
            this.colDescAssistant.Name = "colDescAssistant";
            this.colDescAssistant.ReadOnly = true;
            // 
            // colTypeAssistant
            // 
            this.colTypeAssistant.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.colTypeAssistant.DefaultCellStyle = dataGridViewCellStyle4;
            this.colTypeAssistant.FillWeight = 15F;
            this.colTypeAssistant.HeaderText = "#Type";
            this.colTypeAssistant.MaxInputLength = 10;
            this.colTypeAssistant.Name = "colTypeAssistant";
            this.colTypeAssistant.ReadOnly = true;
            this.colTypeAssistant.Width = 68;
            // 
            // colPacksAssistant
            // 
            this.colPacksAssistant.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colPacksAssistant.DefaultCellStyle = dataGridViewCellStyle5;
            this.colPacksAssistant.FillWeight = 15F;
            this.colPacksAssistant.HeaderText = "#Packs";
            this.colPacksAssistant.MaxInputLength = 10;
            this.colPacksAssistant.Name = "colPacksAssistant";
            this.colPacksAssistant.ReadOnly = true;
            this.colPacksAssistant.Width = 73;
            // 
            // colCodesGeneresAssistant
            // 
            this.colCodesGeneresAssistant.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colCodesGeneresAssistant.DefaultCellStyle = dataGridViewCellStyle6;
            this.colCodesGeneresAssistant.FillWeight = 28F;
            this.colCodesGeneresAssistant.HeaderText = "#Codes générés";
            this.colCodesGeneresAssistant.MaxInputLength = 10;
            this.colCodesGeneresAssistant.MinimumWidth = 30;
            this.colCodesGeneresAssistant.Name = "colCodesGeneresAssistant";
            this.colCodesGeneresAssistant.ReadOnly = true;
            this.colCodesGeneresAssistant.Width = 125;
            // 
            // colCodesUtilisesAssistant
            // 
            this.colCodesUtilisesAssistant.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colCodesUtilisesAssistant.DefaultCellStyle = dataGridViewCellStyle7;
            this.colCodesUtilisesAssistant.FillWeight = 32F;
            this.colCodesUtilisesAssistant.HeaderText = "#Codes utilisés";
            this.colCodesUtilisesAssistant.MaxInputLength = 10;
            this.colCodesUtilisesAssistant.MinimumWidth = 30;
            this.colCodesUtilisesAssistant.Name = "colCodesUtilisesAssistant";
            this.colCodesUtilisesAssistant.ReadOnly = true;
            this.colCodesUtilisesAssistant.Width = 121;
            // 
            // colSupprimerAssistant
            // 
            this.colSupprimerAssistant.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colSupprimerAssistant.HeaderText = "";
            this.colSupprimerAssistant.Image = global::NorroVel.Properties.ResourcesGraphiques.IconVide;
            this.colSupprimerAssistant.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.colSupprimerAssistant.MinimumWidth = 2;
            this.colSupprimerAssistant.Name = "colSupprimerAssistant";
            this.colSupprimerAssistant.ReadOnly = true;
            this.colSupprimerAssistant.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colSupprimerAssistant.Width = 3;
            // 
            // btnValider
            // 
            this.btnValider.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnValider.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnValider.Location = new System.Drawing.Point(569, 590);
            this.btnValider.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnValider.Name = "btnValider";
            this.btnValider.Size = new System.Drawing.Size(87, 23);
            this.btnValider.TabIndex = 3;
            this.btnValider.Text = "#Terminer";
            this.btnValider.UseVisualStyleBackColor = true;
            this.btnValider.Click += new System.EventHandler(this.btnValider_Click);
            // 
            // btnNouvelAssistant
            // 
            this.btnNouvelAssistant.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnNouvelAssistant.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnNouvelAssistant.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnNouvelAssistant.Location = new System.Drawing.Point(12, 590);
            this.btnNouvelAssistant.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnNouvelAssistant.Name = "btnNouvelAssistant";
            this.btnNouvelAssistant.Size = new System.Drawing.Size(87, 23);
            this.btnNouvelAssistant.TabIndex = 1;
            this.btnNouvelAssistant.Text = "#Nouveau";
            this.btnNouvelAssistant.UseVisualStyleBackColor = true;
            this.btnNouvelAssistant.Click += new System.EventHandler(this.btnNouvelAssistant_Click);
            // 
            // btnGestionCode
            // 
            this.btnGestionCode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnGestionCode.AutoEllipsis = true;
            this.btnGestionCode.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnGestionCode.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnGestionCode.Location = new System.Drawing.Point(105, 590);
            this.btnGestionCode.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnGestionCode.Name = "btnGestionCode";
            this.btnGestionCode.Size = new System.Drawing.Size(137, 23);
            this.btnGestionCode.TabIndex = 2;
            this.btnGestionCode.Text = "#Gérer codes";
            this.btnGestionCode.UseVisualStyleBackColor = true;
            this.btnGestionCode.Click += new System.EventHandler(this.btnGererCodes_Click);
            // 
            // FrmCatalogueAssistants
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(157)))), ((int)(((byte)(183)))));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(668, 626);
            this.Controls.Add(this.btnGestionCode);
            this.Controls.Add(this.btnValider);
            this.Controls.Add(this.btnNouvelAssistant);
            this.Controls.Add(this.dgvAssistants);
            this.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MinimumSize = new System.Drawing.Size(644, 224);
            this.Name = "FrmCatalogueAssistants";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "#Catalogue des assistants";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmCatalogueAssistants_FormClosing);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FrmCatalogueAssistants_KeyPress);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FrmCatalogueAssistants_KeyUp);
            ((System.ComponentModel.ISupportInitialize)(this.dgvAssistants)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.DataGridView dgvAssistants;
        private System.Windows.Forms.Button btnValider;
        private System.Windows.Forms.Button btnNouvelAssistant;
        private System.Windows.Forms.Button btnGestionCode;
        private System.Windows.Forms.DataGridViewImageColumn colModifierAssistant;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDescAssistant;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTypeAssistant;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPacksAssistant;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCodesGeneresAssistant;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCodesUtilisesAssistant;
        private System.Windows.Forms.DataGridViewImageColumn colSupprimerAssistant;
    }
}
