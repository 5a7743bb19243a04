namespace NorroVel
{
    partial class FrmCatalogueAlbums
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmCatalogueAlbums));
            this.dgvAlbums = new System.Windows.Forms.DataGridView();
            this.colObject = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colModifier = new System.Windows.Forms.DataGridViewImageColumn();
            this.colSupprimer = new System.Windows.Forms.DataGridViewImageColumn();
            this.colCons = new System.Windows.Forms.DataGridViewImageColumn();
            this.colMoveUp = new System.Windows.Forms.DataGridViewImageColumn();
            this.colMoveDown = new System.Windows.Forms.DataGridViewImageColumn();
            this.colApercuCouverture = new System.Windows.Forms.DataGridViewImageColumn();
            this.colApercuCouleurMatiere = new System.Windows.Forms.DataGridViewImageColumn();
            this.colApercuReliure = new System.Windows.Forms.DataGridViewImageColumn();
            this.colFormat = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colEpaisseur = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colChannel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPaiementEnPack = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colPaiementEnEurosMagasin = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colPaiementEnEurosCB = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.btnValider = new System.Windows.Forms.Button();
            this.btnNouvelAlbum = new System.Windows.Forms.Button();
            this.btnDupliquerAlbum = new System.Windows.Forms.Button();
            this.btnSavePositions = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAlbums)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvAlbums
            // 
            this.dgvAlbums.AllowUserToAddRows = false;
            this.dgvAlbums.AllowUserToDeleteRows = false;
            this.dgvAlbums.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvAlbums.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvAlbums.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvAlbums.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colObject,
            this.colModifier,
            this.colSupprimer,
            this.colCons,
            this.colMoveUp,
            this.colMoveDown,
            this.colApercuCouverture,
            this.colApercuCouleurMatiere,
            this.colApercuReliure,
            this.colFormat,
            this.colEpaisseur,
            this.colChannel,
            this.colDescription,
            this.colPaiementEnPack,
            this.colPaiementEnEurosMagasin,
            this.colPaiementEnEurosCB});
            this.dgvAlbums.Location = new System.Drawing.Point(12, 64);
            this.dgvAlbums.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dgvAlbums.MultiSelect = false;
            this.dgvAlbums.Name = "dgvAlbums";
            this.dgvAlbums.ReadOnly = true;
            this.dgvAlbums.RowHeadersVisible = false;
            this.dgvAlbums.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
            this.dgvAlbums.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvAlbums.Size = new System.Drawing.Size(969, 540);
            this.dgvAlbums.TabIndex = 1;
            this.dgvAlbums.CellMouseUp += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvAlbums_CellMouseUp);
            this.dgvAlbums.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.dgvAlbums_SortCompare);
            this.dgvAlbums.Sorted += new System.EventHandler(this.dgvAlbums_Sorted);
            this.dgvAlbums.CellMouseLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvAlbums_CellMouseLeave);
            this.dgvAlbums.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvAlbums_CellDoubleClick);
            this.dgvAlbums.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvAlbums_CellMouseDown);
            this.dgvAlbums.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvAlbums_CellMouseEnter);
            this.dgvAlbums.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvAlbums_CellClick);
            // 
            // colObject
            // 
            this.colObject.HeaderText = "#Obj";
            this.colObject.MaxInputLength = 100;
            this.colObject.Name = "colObject";
            this.colObject.ReadOnly = true;
            this.colObject.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colObject.Visible = false;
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
            // colCons
            // 
            this.colCons.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colCons.HeaderText = global::NorroVel.Properties.ResourcesGraphiques.UcGammeAlbumWizardStep2_BackgroundImage;
            this.colCons.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.colCons.MinimumWidth = 2;
            this.colCons.Name = "colCons";
            this.colCons.ReadOnly = true;
            this.colCons.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colCons.Width = 3;
            // 
            // colMoveUp
            // 
            this.colMoveUp.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colMoveUp.HeaderText = global::NorroVel.Properties.ResourcesGraphiques.UcGammeAlbumWizardStep2_BackgroundImage;
            this.colMoveUp.MinimumWidth = 2;
            this.colMoveUp.Name = "colMoveUp";
            this.colMoveUp.ReadOnly = true;
            this.colMoveUp.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colMoveUp.Width = 3;
            // 
            // colMoveDown
            // 
            this.colMoveDown.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colMoveDown.HeaderText = global::NorroVel.Properties.ResourcesGraphiques.UcGammeAlbumWizardStep2_BackgroundImage;
            this.colMoveDown.MinimumWidth = 2;
            this.colMoveDown.Name = "colMoveDown";
            this.colMoveDown.ReadOnly = true;
            this.colMoveDown.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colMoveDown.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.colMoveDown.Width = 19;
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
            this.colApercuCouleurMatiere.HeaderText = "#Couleur";
            this.colApercuCouleurMatiere.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.colApercuCouleurMatiere.Name = "colApercuCouleurMatiere";
            this.colApercuCouleurMatiere.ReadOnly = true;
            this.colApercuCouleurMatiere.Width = 65;
            // 
            // colApercuReliure
            // 
            this.colApercuReliure.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colApercuReliure.HeaderText = "#Reliure";
            this.colApercuReliure.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.colApercuReliure.Name = "colApercuReliure";
            this.colApercuReliure.ReadOnly = true;
            this.colApercuReliure.Width = 62;
            // 
            // colFormat
            // 
            this.colFormat.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colFormat.DefaultCellStyle = dataGridViewCellStyle2;
            this.colFormat.FillWeight = 10F;
            this.colFormat.HeaderText = "#Format";
            this.colFormat.MaxInputLength = 10;
            this.colFormat.MinimumWidth = 40;
            this.colFormat.Name = "colFormat";
            this.colFormat.ReadOnly = true;
            this.colFormat.Width = 82;
            // 
            // colEpaisseur
            // 
            this.colEpaisseur.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colEpaisseur.DefaultCellStyle = dataGridViewCellStyle3;
            this.colEpaisseur.HeaderText = "#Epaisseur";
            this.colEpaisseur.MaxInputLength = 100;
            this.colEpaisseur.Name = "colEpaisseur";
            this.colEpaisseur.ReadOnly = true;
            this.colEpaisseur.Width = 76;
            // 
            // colChannel
            // 
            this.colChannel.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colChannel.DefaultCellStyle = dataGridViewCellStyle4;
            this.colChannel.FillWeight = 10F;
            this.colChannel.HeaderText = "#Channel";
            this.colChannel.MaxInputLength = 50;
            this.colChannel.MinimumWidth = 40;
            this.colChannel.Name = "colChannel";
            this.colChannel.ReadOnly = true;
            this.colChannel.Width = 76;
            // 
            // colDescription
            // 
            this.colDescription.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.colDescription.DefaultCellStyle = dataGridViewCellStyle5;
            this.colDescription.FillWeight = 25F;
            this.colDescription.HeaderText = "#Description";
            this.colDescription.MaxInputLength = 100;
            this.colDescription.Name = "colDescription";
            this.colDescription.ReadOnly = true;
            // 
            // colPaiementEnPack
            // 
            this.colPaiementEnPack.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colPaiementEnPack.FillWeight = 20F;
            this.colPaiementEnPack.HeaderText = "#Pk";
            this.colPaiementEnPack.MinimumWidth = 30;
            this.colPaiementEnPack.Name = "colPaiementEnPack";
            this.colPaiementEnPack.ReadOnly = true;
            this.colPaiementEnPack.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.colPaiementEnPack.Width = 58;
            // 
            // colPaiementEnEurosMagasin
            // 
            this.colPaiementEnEurosMagasin.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colPaiementEnEurosMagasin.FillWeight = 20F;
            this.colPaiementEnEurosMagasin.HeaderText = "#€ mag";
            this.colPaiementEnEurosMagasin.MinimumWidth = 30;
            this.colPaiementEnEurosMagasin.Name = "colPaiementEnEurosMagasin";
            this.colPaiementEnEurosMagasin.ReadOnly = true;
            this.colPaiementEnEurosMagasin.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.colPaiementEnEurosMagasin.Width = 58;
            // 
            // colPaiementEnEurosCB
            // 
            this.colPaiementEnEurosCB.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colPaiementEnEurosCB.FillWeight = 20F;
            this.colPaiementEnEurosCB.HeaderText = "#€ CB";
            this.colPaiementEnEurosCB.MinimumWidth = 30;
            this.colPaiementEnEurosCB.Name = "colPaiementEnEurosCB";
            this.colPaiementEnEurosCB.ReadOnly = true;
            this.colPaiementEnEurosCB.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.colPaiementEnEurosCB.Width = 58;
            // 
            // btnValider
            // 
            this.btnValider.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnValider.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnValider.Location = new System.Drawing.Point(896, 642);
            this.btnValider.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnValider.Name = "btnValider";
            this.btnValider.Size = new System.Drawing.Size(87, 23);
            this.btnValider.TabIndex = 44;
            this.btnValider.Text = "#Terminer";
            this.btnValider.UseVisualStyleBackColor = true;
            this.btnValider.Click += new System.EventHandler(this.btnValider_Click);
            // 
            // btnNouvelAlbum
            // 
            this.btnNouvelAlbum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnNouvelAlbum.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnNouvelAlbum.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnNouvelAlbum.Location = new System.Drawing.Point(14, 642);
            this.btnNouvelAlbum.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnNouvelAlbum.Name = "btnNouvelAlbum";
            this.btnNouvelAlbum.Size = new System.Drawing.Size(87, 23);
            this.btnNouvelAlbum.TabIndex = 46;
            this.btnNouvelAlbum.Text = "#Nouveau";
            this.btnNouvelAlbum.UseVisualStyleBackColor = true;
            this.btnNouvelAlbum.Click += new System.EventHandler(this.btnNouvelAlbum_Click);
            // 
            // btnDupliquerAlbum
            // 
            this.btnDupliquerAlbum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDupliquerAlbum.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnDupliquerAlbum.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnDupliquerAlbum.Location = new System.Drawing.Point(107, 642);
            this.btnDupliquerAlbum.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnDupliquerAlbum.Name = "btnDupliquerAlbum";
            this.btnDupliquerAlbum.Size = new System.Drawing.Size(87, 23);
            this.btnDupliquerAlbum.TabIndex = 47;
            this.btnDupliquerAlbum.Text = "#Dupliquer";
            this.btnDupliquerAlbum.UseVisualStyleBackColor = true;
            this.btnDupliquerAlbum.Click += new System.EventHandler(this.btnDupliquerAlbum_Click);
            // 
            // btnSavePositions
            // 
            this.btnSavePositions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSavePositions.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnSavePositions.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnSavePositions.Location = new System.Drawing.Point(226, 642);
            this.btnSavePositions.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnSavePositions.Name = "btnSavePositions";
            this.btnSavePositions.Size = new System.Drawing.Size(177, 23);
            this.btnSavePositions.TabIndex = 48;
            this.btnSavePositions.Text = "#Sauver les positions";
            this.btnSavePositions.UseVisualStyleBackColor = true;
            this.btnSavePositions.Visible = false;
            this.btnSavePositions.Click += new System.EventHandler(this.btnSavePositions_Click);
            // 
            // FrmCatalogueAlbums
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(997, 678);
            this.Controls.Add(this.btnSavePositions);
            this.Controls.Add(this.btnDupliquerAlbum);
            this.Controls.Add(this.btnValider);
            this.Controls.Add(this.btnNouvelAlbum);
            this.Controls.Add(this.dgvAlbums);
            this.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MinimumSize = new System.Drawing.Size(512, 384);
            this.Name = "FrmCatalogueAlbums";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "#Catalogue des albums";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmCatalogueAlbums_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.dgvAlbums)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView dgvAlbums;
        private System.Windows.Forms.Button btnValider;
        private System.Windows.Forms.Button btnNouvelAlbum;
        private System.Windows.Forms.Button btnDupliquerAlbum;
        private System.Windows.Forms.Button btnSavePositions;
        private System.Windows.Forms.DataGridViewTextBoxColumn colObject;
        private System.Windows.Forms.DataGridViewImageColumn colModifier;
        private System.Windows.Forms.DataGridViewImageColumn colSupprimer;
        private System.Windows.Forms.DataGridViewImageColumn colCons;
        private System.Windows.Forms.DataGridViewImageColumn colMoveUp;
        private System.Windows.Forms.DataGridViewImageColumn colMoveDown;
        private System.Windows.Forms.DataGridViewImageColumn colApercuCouverture;
        private System.Windows.Forms.DataGridViewImageColumn colApercuCouleurMatiere;
        private System.Windows.Forms.DataGridViewImageColumn colApercuReliure;
        private System.Windows.Forms.DataGridViewTextBoxColumn colFormat;
        private System.Windows.Forms.DataGridViewTextBoxColumn colEpaisseur;
        private System.Windows.Forms.DataGridViewTextBoxColumn colChannel;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDescription;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colPaiementEnPack;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colPaiementEnEurosMagasin;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colPaiementEnEurosCB;
    }
}
