namespace NorroVel
{
    partial class FrmCatalogueChannels
    {
        /// <summary>
        /// Conteneur des composants.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Liberation des ressources utilisees.
        /// </summary>
        /// <param name="disposing">true si les ressources managees doivent etre liberees.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code genere par le Concepteur Windows Form

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle headerStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle numStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle largeurStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle longueurStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle txResizeStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle txCompressionStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmCatalogueChannels));
            this.dgvChannels = new System.Windows.Forms.DataGridView();
            this.colModifierChannel = new System.Windows.Forms.DataGridViewImageColumn();
            this.colNumChannel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colLargeurChannel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colLongueurChannel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTxResizeChannel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTxCompressionChannel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSupprimerChannel = new System.Windows.Forms.DataGridViewImageColumn();
            this.btnValider = new System.Windows.Forms.Button();
            this.btnNouveauChannel = new System.Windows.Forms.Button();
            this.btnDupliquerChannel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvChannels)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvChannels
            // 
            this.dgvChannels.AllowUserToAddRows = false;
            this.dgvChannels.AllowUserToDeleteRows = false;
            this.dgvChannels.AllowUserToResizeRows = false;
            this.dgvChannels.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            headerStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            headerStyle.BackColor = System.Drawing.SystemColors.Control;
            headerStyle.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            headerStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            headerStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            headerStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            headerStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvChannels.ColumnHeadersDefaultCellStyle = headerStyle;
            this.dgvChannels.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvChannels.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colModifierChannel,
            this.colNumChannel,
            this.colLargeurChannel,
            this.colLongueurChannel,
            this.colTxResizeChannel,
            this.colTxCompressionChannel,
            this.colSupprimerChannel});
            this.dgvChannels.Location = new System.Drawing.Point(12, 52);
            this.dgvChannels.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dgvChannels.MultiSelect = false;
            this.dgvChannels.Name = "dgvChannels";
            this.dgvChannels.ReadOnly = true;
            this.dgvChannels.RowHeadersVisible = false;
            this.dgvChannels.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
            this.dgvChannels.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvChannels.Size = new System.Drawing.Size(606, 489);
            this.dgvChannels.TabIndex = 0;
            this.dgvChannels.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvChannels_CellClick);
            this.dgvChannels.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvChannels_CellDoubleClick);
            this.dgvChannels.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvChannels_CellMouseDown);
            this.dgvChannels.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvChannels_CellMouseEnter);
            this.dgvChannels.CellMouseLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvChannels_CellMouseLeave);
            this.dgvChannels.CellMouseUp += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvChannels_CellMouseUp);
            this.dgvChannels.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.dgvChannels_SortCompare);
            // 
            // colModifierChannel
            // 
            this.colModifierChannel.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colModifierChannel.HeaderText = "";
            this.colModifierChannel.Image = global::NorroVel.Properties.ResourcesGraphiques.IconVide;
            this.colModifierChannel.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.colModifierChannel.MinimumWidth = 2;
            this.colModifierChannel.Name = "colModifierChannel";
            this.colModifierChannel.ReadOnly = true;
            this.colModifierChannel.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colModifierChannel.Width = 3;
            // 
            // colNumChannel
            // 
            this.colNumChannel.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            numStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colNumChannel.DefaultCellStyle = numStyle;
            this.colNumChannel.FillWeight = 6F;
            this.colNumChannel.HeaderText = "#N°";
            this.colNumChannel.MaxInputLength = 5;
            this.colNumChannel.MinimumWidth = 30;
            this.colNumChannel.Name = "colNumChannel";
            this.colNumChannel.ReadOnly = true;
            this.colNumChannel.Width = 55;
            // 
            // colLargeurChannel
            // 
            this.colLargeurChannel.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            largeurStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colLargeurChannel.DefaultCellStyle = largeurStyle;
            this.colLargeurChannel.FillWeight = 15F;
            this.colLargeurChannel.HeaderText = "#Largeur";
            this.colLargeurChannel.MaxInputLength = 10;
            this.colLargeurChannel.Name = "colLargeurChannel";
            this.colLargeurChannel.ReadOnly = true;
            this.colLargeurChannel.Width = 85;
            // 
            // colLongueurChannel
            // 
            this.colLongueurChannel.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            longueurStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colLongueurChannel.DefaultCellStyle = longueurStyle;
            this.colLongueurChannel.FillWeight = 15F;
            this.colLongueurChannel.HeaderText = "#Longueur";
            this.colLongueurChannel.MaxInputLength = 10;
            this.colLongueurChannel.Name = "colLongueurChannel";
            this.colLongueurChannel.ReadOnly = true;
            this.colLongueurChannel.Width = 94;
            // 
            // colTxResizeChannel
            // 
            this.colTxResizeChannel.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            txResizeStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colTxResizeChannel.DefaultCellStyle = txResizeStyle;
            this.colTxResizeChannel.FillWeight = 28F;
            this.colTxResizeChannel.HeaderText = "#Taux de resize";
            this.colTxResizeChannel.MaxInputLength = 10;
            this.colTxResizeChannel.MinimumWidth = 75;
            this.colTxResizeChannel.Name = "colTxResizeChannel";
            this.colTxResizeChannel.ReadOnly = true;
            // 
            // colTxCompressionChannel
            // 
            this.colTxCompressionChannel.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            txCompressionStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colTxCompressionChannel.DefaultCellStyle = txCompressionStyle;
            this.colTxCompressionChannel.FillWeight = 32F;
            this.colTxCompressionChannel.HeaderText = "#Taux de compression";
            this.colTxCompressionChannel.MaxInputLength = 100;
            this.colTxCompressionChannel.MinimumWidth = 75;
            this.colTxCompressionChannel.Name = "colTxCompressionChannel";
            this.colTxCompressionChannel.ReadOnly = true;
            // 
            // colSupprimerChannel
            // 
            this.colSupprimerChannel.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colSupprimerChannel.HeaderText = "";
            this.colSupprimerChannel.Image = global::NorroVel.Properties.ResourcesGraphiques.IconVide;
            this.colSupprimerChannel.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.colSupprimerChannel.MinimumWidth = 2;
            this.colSupprimerChannel.Name = "colSupprimerChannel";
            this.colSupprimerChannel.ReadOnly = true;
            this.colSupprimerChannel.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colSupprimerChannel.Width = 3;
            // 
            // btnValider
            // 
            this.btnValider.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnValider.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnValider.Location = new System.Drawing.Point(531, 572);
            this.btnValider.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnValider.Name = "btnValider";
            this.btnValider.Size = new System.Drawing.Size(87, 23);
            this.btnValider.TabIndex = 3;
            this.btnValider.Text = "#Terminer";
            this.btnValider.UseVisualStyleBackColor = true;
            this.btnValider.Click += new System.EventHandler(this.btnValider_Click);
            // 
            // btnNouveauChannel
            // 
            this.btnNouveauChannel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnNouveauChannel.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnNouveauChannel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnNouveauChannel.Location = new System.Drawing.Point(12, 572);
            this.btnNouveauChannel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnNouveauChannel.Name = "btnNouveauChannel";
            this.btnNouveauChannel.Size = new System.Drawing.Size(87, 23);
            this.btnNouveauChannel.TabIndex = 1;
            this.btnNouveauChannel.Text = "#Nouveau";
            this.btnNouveauChannel.UseVisualStyleBackColor = true;
            this.btnNouveauChannel.Click += new System.EventHandler(this.btnNouveauChannel_Click);
            // 
            // btnDupliquerChannel
            // 
            this.btnDupliquerChannel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDupliquerChannel.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnDupliquerChannel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnDupliquerChannel.Location = new System.Drawing.Point(105, 572);
            this.btnDupliquerChannel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnDupliquerChannel.Name = "btnDupliquerChannel";
            this.btnDupliquerChannel.Size = new System.Drawing.Size(87, 23);
            this.btnDupliquerChannel.TabIndex = 2;
            this.btnDupliquerChannel.Text = "#Dupliquer";
            this.btnDupliquerChannel.UseVisualStyleBackColor = true;
            this.btnDupliquerChannel.Click += new System.EventHandler(this.btnDupliquerChannel_Click);
            // 
            // FrmCatalogueChannels
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(622, 608);
            this.Controls.Add(this.btnDupliquerChannel);
            this.Controls.Add(this.btnValider);
            this.Controls.Add(this.btnNouveauChannel);
            this.Controls.Add(this.dgvChannels);
            this.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MinimumSize = new System.Drawing.Size(320, 192);
            this.Name = "FrmCatalogueChannels";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "#Catalogue des channels";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmCatalogueChannels_FormClosing);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FrmCatalogueChannels_KeyPress);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FrmCatalogueChannels_KeyUp);
            ((System.ComponentModel.ISupportInitialize)(this.dgvChannels)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView dgvChannels;
        private System.Windows.Forms.Button btnValider;
        private System.Windows.Forms.Button btnNouveauChannel;
        private System.Windows.Forms.Button btnDupliquerChannel;
        private System.Windows.Forms.DataGridViewImageColumn colModifierChannel;
        private System.Windows.Forms.DataGridViewTextBoxColumn colNumChannel;
        private System.Windows.Forms.DataGridViewTextBoxColumn colLargeurChannel;
        private System.Windows.Forms.DataGridViewTextBoxColumn colLongueurChannel;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTxResizeChannel;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTxCompressionChannel;
        private System.Windows.Forms.DataGridViewImageColumn colSupprimerChannel;
    }
}
