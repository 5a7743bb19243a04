namespace NorroVel
{
    partial class FrmCatalogueTirages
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

        #region Code généré par le Concepteur Windows Form

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmCatalogueTirages));
            this.dgvTirages = new System.Windows.Forms.DataGridView();
            this.btnValider = new System.Windows.Forms.Button();
            this.btnNouveauTirage = new System.Windows.Forms.Button();
            this.btnDupliquerTirage = new System.Windows.Forms.Button();
            this.btnSavePositions = new System.Windows.Forms.Button();
            this.colModifier = new System.Windows.Forms.DataGridViewImageColumn();
            this.colCons = new System.Windows.Forms.DataGridViewImageColumn();
            this.colMoveUp = new System.Windows.Forms.DataGridViewImageColumn();
            this.colMoveDown = new System.Windows.Forms.DataGridViewImageColumn();
            this.colType = new System.Windows.Forms.DataGridViewImageColumn();
            this.colChannel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colLargeur = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colLongueur = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTarifPack = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTarifEurosMagasin = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTarifsEurosCB = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPrefixe = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPaiementEnPack = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colPaiementEnEurosMagasin = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colPaiementEnEurosCB = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colSupprimer = new System.Windows.Forms.DataGridViewImageColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTirages)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvTirages
            // 
            this.dgvTirages.AllowUserToAddRows = false;
            this.dgvTirages.AllowUserToDeleteRows = false;
            this.dgvTirages.AllowUserToResizeRows = false;
            this.dgvTirages.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvTirages.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvTirages.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvTirages.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colModifier,
            this.colCons,
            this.colMoveUp,
            this.colMoveDown,
            this.colType,
            this.colChannel,
            this.colLargeur,
            this.colLongueur,
            this.colTarifPack,
            this.colTarifEurosMagasin,
            this.colTarifsEurosCB,
            this.colPrefixe,
            this.colPaiementEnPack,
            this.colPaiementEnEurosMagasin,
            this.colPaiementEnEurosCB,
            this.colSupprimer});
            this.dgvTirages.Location = new System.Drawing.Point(12, 64);
            this.dgvTirages.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dgvTirages.MultiSelect = false;
            this.dgvTirages.Name = "dgvTirages";
            this.dgvTirages.ReadOnly = true;
            this.dgvTirages.RowHeadersVisible = false;
            this.dgvTirages.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
            this.dgvTirages.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvTirages.Size = new System.Drawing.Size(743, 561);
            this.dgvTirages.TabIndex = 1;
            this.dgvTirages.CellMouseUp += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvTirages_CellMouseUp);
            this.dgvTirages.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.dgvTirages_SortCompare);
            this.dgvTirages.Sorted += new System.EventHandler(this.dgvTirages_Sorted);
            this.dgvTirages.CellMouseLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvTirages_CellMouseLeave);
            this.dgvTirages.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvTirages_CellDoubleClick);
            this.dgvTirages.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvTirages_CellMouseDown);
            this.dgvTirages.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvTirages_CellMouseEnter);
            this.dgvTirages.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvTirages_CellClick);
            // 
            // btnValider
            // 
            this.btnValider.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnValider.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnValider.Location = new System.Drawing.Point(670, 642);
            this.btnValider.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnValider.Name = "btnValider";
            this.btnValider.Size = new System.Drawing.Size(87, 23);
            this.btnValider.TabIndex = 44;
            this.btnValider.Text = "#Terminer";
            this.btnValider.UseVisualStyleBackColor = true;
            this.btnValider.Click += new System.EventHandler(this.btnValider_Click);
            // 
            // btnNouveauTirage
            // 
            this.btnNouveauTirage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnNouveauTirage.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnNouveauTirage.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnNouveauTirage.Location = new System.Drawing.Point(14, 642);
            this.btnNouveauTirage.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnNouveauTirage.Name = "btnNouveauTirage";
            this.btnNouveauTirage.Size = new System.Drawing.Size(87, 23);
            this.btnNouveauTirage.TabIndex = 46;
            this.btnNouveauTirage.Text = "#Nouveau";
            this.btnNouveauTirage.UseVisualStyleBackColor = true;
            this.btnNouveauTirage.Click += new System.EventHandler(this.btnNouveauTirage_Click);
            // 
            // btnDupliquerTirage
            // 
            this.btnDupliquerTirage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDupliquerTirage.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnDupliquerTirage.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnDupliquerTirage.Location = new System.Drawing.Point(107, 642);
            this.btnDupliquerTirage.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnDupliquerTirage.Name = "btnDupliquerTirage";
            this.btnDupliquerTirage.Size = new System.Drawing.Size(87, 23);
            this.btnDupliquerTirage.TabIndex = 47;
            this.btnDupliquerTirage.Text = "#Dupliquer";
            this.btnDupliquerTirage.UseVisualStyleBackColor = true;
            this.btnDupliquerTirage.Click += new System.EventHandler(this.btnDupliquerTirage_Click);
            // 
            // btnSavePositions
            // 
            this.btnSavePositions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSavePositions.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnSavePositions.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnSavePositions.Location = new System.Drawing.Point(244, 642);
            this.btnSavePositions.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnSavePositions.Name = "btnSavePositions";
            this.btnSavePositions.Size = new System.Drawing.Size(177, 23);
            this.btnSavePositions.TabIndex = 49;
            this.btnSavePositions.Text = "#Sauver les positions";
            this.btnSavePositions.UseVisualStyleBackColor = true;
            this.btnSavePositions.Visible = false;
            this.btnSavePositions.Click += new System.EventHandler(this.btnSavePositions_Click);
            // 
            // colModifier
            // 
            this.colModifier.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colModifier.HeaderText = global::NorroVel.Properties.ResourcesGraphiques.UcGammeAlbumWizardStep2_BackgroundImage;
            this.colModifier.Image = global::NorroVel.Properties.ResourcesGraphiques.IconVide;
            this.colModifier.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.colModifier.MinimumWidth = 2;
            this.colModifier.Name = "colModifier";
            this.colModifier.ReadOnly = true;
            this.colModifier.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colModifier.Width = 3;
            // 
            // colCons
            // 
            this.colCons.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colCons.HeaderText = global::NorroVel.Properties.ResourcesGraphiques.UcGammeAlbumWizardStep2_BackgroundImage;
            this.colCons.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.colCons.Name = "colCons";
            this.colCons.ReadOnly = true;
            this.colCons.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colCons.Width = 5;
            // 
            // colMoveUp
            // 
            this.colMoveUp.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colMoveUp.HeaderText = "";
            this.colMoveUp.Name = "colMoveUp";
            this.colMoveUp.ReadOnly = true;
            this.colMoveUp.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colMoveUp.Width = 5;
            // 
            // colMoveDown
            // 
            this.colMoveDown.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colMoveDown.HeaderText = "";
            this.colMoveDown.Name = "colMoveDown";
            this.colMoveDown.ReadOnly = true;
            this.colMoveDown.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colMoveDown.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.colMoveDown.Width = 19;
            // 
            // colType
            // 
            this.colType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colType.HeaderText = "#Type";
            this.colType.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.colType.Name = "colType";
            this.colType.ReadOnly = true;
            this.colType.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colType.Width = 49;
            // 
            // colChannel
            // 
            this.colChannel.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colChannel.DefaultCellStyle = dataGridViewCellStyle2;
            this.colChannel.FillWeight = 10F;
            this.colChannel.HeaderText = "#Channel";
            this.colChannel.MaxInputLength = 50;
            this.colChannel.MinimumWidth = 40;
            this.colChannel.Name = "colChannel";
            this.colChannel.ReadOnly = true;
            this.colChannel.Width = 86;
            // 
            // colLargeur
            // 
            this.colLargeur.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colLargeur.DefaultCellStyle = dataGridViewCellStyle3;
            this.colLargeur.FillWeight = 10F;
            this.colLargeur.HeaderText = "#Largeur";
            this.colLargeur.MaxInputLength = 10;
            this.colLargeur.MinimumWidth = 40;
            this.colLargeur.Name = "colLargeur";
            this.colLargeur.ReadOnly = true;
            this.colLargeur.Width = 85;
            // 
            // colLongueur
            // 
            this.colLongueur.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colLongueur.DefaultCellStyle = dataGridViewCellStyle4;
            this.colLongueur.FillWeight = 10F;
            this.colLongueur.HeaderText = "#Longueur";
            this.colLongueur.MaxInputLength = 10;
            this.colLongueur.MinimumWidth = 40;
            this.colLongueur.Name = "colLongueur";
            this.colLongueur.ReadOnly = true;
            this.colLongueur.Width = 94;
            // 
            // colTarifPack
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colTarifPack.DefaultCellStyle = dataGridViewCellStyle5;
            this.colTarifPack.FillWeight = 15F;
            this.colTarifPack.HeaderText = "#Tarif pack";
            this.colTarifPack.MaxInputLength = 5;
            this.colTarifPack.Name = "colTarifPack";
            this.colTarifPack.ReadOnly = true;
            this.colTarifPack.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colTarifPack.Visible = false;
            // 
            // colTarifEurosMagasin
            // 
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colTarifEurosMagasin.DefaultCellStyle = dataGridViewCellStyle6;
            this.colTarifEurosMagasin.FillWeight = 15F;
            this.colTarifEurosMagasin.HeaderText = "#Tarif comptoir";
            this.colTarifEurosMagasin.MaxInputLength = 500;
            this.colTarifEurosMagasin.Name = "colTarifEurosMagasin";
            this.colTarifEurosMagasin.ReadOnly = true;
            this.colTarifEurosMagasin.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colTarifEurosMagasin.Visible = false;
            // 
            // colTarifsEurosCB
            // 
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colTarifsEurosCB.DefaultCellStyle = dataGridViewCellStyle7;
            this.colTarifsEurosCB.FillWeight = 15F;
            this.colTarifsEurosCB.HeaderText = "#Tarif CB";
            this.colTarifsEurosCB.MaxInputLength = 500;
            this.colTarifsEurosCB.Name = "colTarifsEurosCB";
            this.colTarifsEurosCB.ReadOnly = true;
            this.colTarifsEurosCB.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colTarifsEurosCB.Visible = false;
            // 
            // colPrefixe
            // 
            this.colPrefixe.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.colPrefixe.DefaultCellStyle = dataGridViewCellStyle8;
            this.colPrefixe.FillWeight = 25F;
            this.colPrefixe.HeaderText = "#Préfixe";
            this.colPrefixe.MaxInputLength = 100;
            this.colPrefixe.Name = "colPrefixe";
            this.colPrefixe.ReadOnly = true;
            // 
            // colPaiementEnPack
            // 
            this.colPaiementEnPack.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.colPaiementEnPack.FillWeight = 20F;
            this.colPaiementEnPack.HeaderText = "#Pk";
            this.colPaiementEnPack.MinimumWidth = 30;
            this.colPaiementEnPack.Name = "colPaiementEnPack";
            this.colPaiementEnPack.ReadOnly = true;
            this.colPaiementEnPack.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.colPaiementEnPack.Width = 54;
            // 
            // colPaiementEnEurosMagasin
            // 
            this.colPaiementEnEurosMagasin.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.colPaiementEnEurosMagasin.FillWeight = 20F;
            this.colPaiementEnEurosMagasin.HeaderText = "#€ mag";
            this.colPaiementEnEurosMagasin.MinimumWidth = 30;
            this.colPaiementEnEurosMagasin.Name = "colPaiementEnEurosMagasin";
            this.colPaiementEnEurosMagasin.ReadOnly = true;
            this.colPaiementEnEurosMagasin.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.colPaiementEnEurosMagasin.Width = 76;
            // 
            // colPaiementEnEurosCB
            // 
            this.colPaiementEnEurosCB.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.colPaiementEnEurosCB.FillWeight = 20F;
            this.colPaiementEnEurosCB.HeaderText = "#€ CB";
            this.colPaiementEnEurosCB.MinimumWidth = 30;
            this.colPaiementEnEurosCB.Name = "colPaiementEnEurosCB";
            this.colPaiementEnEurosCB.ReadOnly = true;
            this.colPaiementEnEurosCB.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.colPaiementEnEurosCB.Width = 66;
            // 
            // colSupprimer
            // 
            this.colSupprimer.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colSupprimer.HeaderText = global::NorroVel.Properties.ResourcesGraphiques.UcGammeAlbumWizardStep2_BackgroundImage;
            this.colSupprimer.Image = global::NorroVel.Properties.ResourcesGraphiques.IconVide;
            this.colSupprimer.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.colSupprimer.MinimumWidth = 2;
            this.colSupprimer.Name = "colSupprimer";
            this.colSupprimer.ReadOnly = true;
            this.colSupprimer.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colSupprimer.Width = 3;
            // 
            // FrmCatalogueTirages
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(771, 678);
            this.Controls.Add(this.btnSavePositions);
            this.Controls.Add(this.btnDupliquerTirage);
            this.Controls.Add(this.btnValider);
            this.Controls.Add(this.btnNouveauTirage);
            this.Controls.Add(this.dgvTirages);
            this.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MinimumSize = new System.Drawing.Size(512, 384);
            this.Name = "FrmCatalogueTirages";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "#Catalogue des tirages";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmCatalogueTirages_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.dgvTirages)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView dgvTirages;
        private System.Windows.Forms.Button btnValider;
        private System.Windows.Forms.Button btnNouveauTirage;
        private System.Windows.Forms.Button btnDupliquerTirage;
        private System.Windows.Forms.Button btnSavePositions;
        private System.Windows.Forms.DataGridViewImageColumn colModifier;
        private System.Windows.Forms.DataGridViewImageColumn colCons;
        private System.Windows.Forms.DataGridViewImageColumn colMoveUp;
        private System.Windows.Forms.DataGridViewImageColumn colMoveDown;
        private System.Windows.Forms.DataGridViewImageColumn colType;
        private System.Windows.Forms.DataGridViewTextBoxColumn colChannel;
        private System.Windows.Forms.DataGridViewTextBoxColumn colLargeur;
        private System.Windows.Forms.DataGridViewTextBoxColumn colLongueur;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTarifPack;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTarifEurosMagasin;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTarifsEurosCB;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPrefixe;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colPaiementEnPack;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colPaiementEnEurosMagasin;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colPaiementEnEurosCB;
        private System.Windows.Forms.DataGridViewImageColumn colSupprimer;
    }
}
