namespace NorroVel
{
	partial class FrmCatalogueConsommateurPacks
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

		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmCatalogueConsommateurPacks));
			this.dgvPacks = new System.Windows.Forms.DataGridView();
			this.colModifier = new System.Windows.Forms.DataGridViewImageColumn();
			this.colDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colPacks = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colSupprimer = new System.Windows.Forms.DataGridViewImageColumn();
			this.btnValider = new System.Windows.Forms.Button();
			this.gpbNouveauPack = new System.Windows.Forms.GroupBox();
			this.numPacks = new System.Windows.Forms.NumericUpDown();
			this.rdoDebit = new System.Windows.Forms.RadioButton();
			this.rdoCredit = new System.Windows.Forms.RadioButton();
			this.btnAjouter = new System.Windows.Forms.Button();
			this.lblPacks = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.dgvPacks)).BeginInit();
			this.gpbNouveauPack.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numPacks)).BeginInit();
			this.SuspendLayout();
			// 
			// dgvPacks
			// 
			this.dgvPacks.AllowUserToAddRows = false;
			this.dgvPacks.AllowUserToDeleteRows = false;
			this.dgvPacks.AllowUserToResizeRows = false;
			this.dgvPacks.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dgvPacks.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this.dgvPacks.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgvPacks.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colModifier,
            this.colDate,
            this.colPacks,
            this.colSupprimer});
			this.dgvPacks.Location = new System.Drawing.Point(21, 75);
			this.dgvPacks.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.dgvPacks.MultiSelect = false;
			this.dgvPacks.Name = "dgvPacks";
			this.dgvPacks.ReadOnly = true;
			this.dgvPacks.RowHeadersVisible = false;
			this.dgvPacks.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
			this.dgvPacks.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dgvPacks.Size = new System.Drawing.Size(305, 240);
			this.dgvPacks.TabIndex = 2;
			this.dgvPacks.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvPacks_CellClick);
			this.dgvPacks.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvPacks_CellDoubleClick);
			this.dgvPacks.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvPacks_CellMouseDown);
			this.dgvPacks.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvPacks_CellMouseEnter);
			this.dgvPacks.CellMouseLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvPacks_CellMouseLeave);
			this.dgvPacks.CellMouseUp += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvPacks_CellMouseUp);
			this.dgvPacks.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.dgvPacks_SortCompare);
			// 
			// colModifier
			// 
			this.colModifier.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
			this.colModifier.HeaderText = "";
			this.colModifier.Image = global::NorroVel.Properties.ResourcesGraphiques.IconVide;
			this.colModifier.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
			this.colModifier.MinimumWidth = 2;
			this.colModifier.Name = "colModifier";
			this.colModifier.ReadOnly = true;
			this.colModifier.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.colModifier.Visible = false;
			// 
			// colDate
			// 
			this.colDate.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.colDate.DefaultCellStyle = dataGridViewCellStyle2;
			this.colDate.FillWeight = 15F;
			this.colDate.HeaderText = "#Date";
			this.colDate.MaxInputLength = 10;
			this.colDate.MinimumWidth = 150;
			this.colDate.Name = "colDate";
			this.colDate.ReadOnly = true;
			// 
			// colPacks
			// 
			this.colPacks.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
			dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			this.colPacks.DefaultCellStyle = dataGridViewCellStyle3;
			this.colPacks.HeaderText = "#Packs";
			this.colPacks.MaxInputLength = 10;
			this.colPacks.MinimumWidth = 50;
			this.colPacks.Name = "colPacks";
			this.colPacks.ReadOnly = true;
			this.colPacks.Width = 73;
			// 
			// colSupprimer
			// 
			this.colSupprimer.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
			this.colSupprimer.HeaderText = "";
			this.colSupprimer.Image = global::NorroVel.Properties.ResourcesGraphiques.IconVide;
			this.colSupprimer.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
			this.colSupprimer.MinimumWidth = 24;
			this.colSupprimer.Name = "colSupprimer";
			this.colSupprimer.ReadOnly = true;
			this.colSupprimer.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.colSupprimer.Width = 24;
			// 
			// btnValider
			// 
			this.btnValider.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnValider.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.btnValider.Location = new System.Drawing.Point(239, 419);
			this.btnValider.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.btnValider.Name = "btnValider";
			this.btnValider.Size = new System.Drawing.Size(87, 23);
			this.btnValider.TabIndex = 0;
			this.btnValider.Text = "#Terminer";
			this.btnValider.UseVisualStyleBackColor = true;
			this.btnValider.Click += new System.EventHandler(this.btnValider_Click);
			// 
			// gpbNouveauPack
			// 
			this.gpbNouveauPack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.gpbNouveauPack.BackColor = System.Drawing.Color.Transparent;
			this.gpbNouveauPack.Controls.Add(this.numPacks);
			this.gpbNouveauPack.Controls.Add(this.rdoDebit);
			this.gpbNouveauPack.Controls.Add(this.rdoCredit);
			this.gpbNouveauPack.Controls.Add(this.btnAjouter);
			this.gpbNouveauPack.Controls.Add(this.lblPacks);
			this.gpbNouveauPack.ForeColor = System.Drawing.SystemColors.ControlText;
			this.gpbNouveauPack.Location = new System.Drawing.Point(12, 323);
			this.gpbNouveauPack.Name = "gpbNouveauPack";
			this.gpbNouveauPack.Size = new System.Drawing.Size(314, 89);
			this.gpbNouveauPack.TabIndex = 3;
			this.gpbNouveauPack.TabStop = false;
			this.gpbNouveauPack.Text = "#Nouveau pack";
			// 
			// numPacks
			// 
			this.numPacks.Location = new System.Drawing.Point(93, 56);
			this.numPacks.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
			this.numPacks.Name = "numPacks";
			this.numPacks.Size = new System.Drawing.Size(67, 23);
			this.numPacks.TabIndex = 3;
			this.numPacks.ValueChanged += new System.EventHandler(this.numPacks_ValueChanged);
			this.numPacks.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numPacks_KeyUp);
			this.numPacks.Validated += new System.EventHandler(this.numPacks_ValueChanged);
			// 
			// rdoDebit
			// 
			this.rdoDebit.AutoSize = true;
			this.rdoDebit.Location = new System.Drawing.Point(135, 26);
			this.rdoDebit.Name = "rdoDebit";
			this.rdoDebit.Size = new System.Drawing.Size(64, 22);
			this.rdoDebit.TabIndex = 1;
			this.rdoDebit.Text = "#Débit";
			this.rdoDebit.UseVisualStyleBackColor = true;
			// 
			// rdoCredit
			// 
			this.rdoCredit.AutoSize = true;
			this.rdoCredit.Checked = true;
			this.rdoCredit.Location = new System.Drawing.Point(9, 26);
			this.rdoCredit.Name = "rdoCredit";
			this.rdoCredit.Size = new System.Drawing.Size(69, 22);
			this.rdoCredit.TabIndex = 0;
			this.rdoCredit.TabStop = true;
			this.rdoCredit.Text = "#Crédit";
			this.rdoCredit.UseVisualStyleBackColor = true;
			// 
			// btnAjouter
			// 
			this.btnAjouter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnAjouter.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.btnAjouter.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnAjouter.Location = new System.Drawing.Point(210, 56);
			this.btnAjouter.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.btnAjouter.Name = "btnAjouter";
			this.btnAjouter.Size = new System.Drawing.Size(87, 23);
			this.btnAjouter.TabIndex = 4;
			this.btnAjouter.Text = "#Enregistrer";
			this.btnAjouter.UseVisualStyleBackColor = true;
			this.btnAjouter.Click += new System.EventHandler(this.btnAjouter_Click);
			// 
			// lblPacks
			// 
			this.lblPacks.AutoSize = true;
			this.lblPacks.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold);
			this.lblPacks.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblPacks.Location = new System.Drawing.Point(6, 58);
			this.lblPacks.Name = "lblPacks";
			this.lblPacks.Size = new System.Drawing.Size(51, 18);
			this.lblPacks.TabIndex = 2;
			this.lblPacks.Text = "#Packs";
			// 
			// FrmCatalogueConsommateurPacks
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(157)))), ((int)(((byte)(183)))));
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.ClientSize = new System.Drawing.Size(340, 454);
			this.Controls.Add(this.gpbNouveauPack);
			this.Controls.Add(this.btnValider);
			this.Controls.Add(this.dgvPacks);
			this.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(356, 488);
			this.Name = "FrmCatalogueConsommateurPacks";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "#Packs";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmCatalogueConsommateurPacks_FormClosing);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FrmCatalogueAssistantsCode_KeyPress);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FrmCatalogueAssistantsCode_KeyUp);
			((System.ComponentModel.ISupportInitialize)(this.dgvPacks)).EndInit();
			this.gpbNouveauPack.ResumeLayout(false);
			this.gpbNouveauPack.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numPacks)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.DataGridView dgvPacks;
		private System.Windows.Forms.Button btnValider;
		private System.Windows.Forms.GroupBox gpbNouveauPack;
		private System.Windows.Forms.Label lblPacks;
		private System.Windows.Forms.Button btnAjouter;
		private System.Windows.Forms.RadioButton rdoDebit;
		private System.Windows.Forms.RadioButton rdoCredit;
		private System.Windows.Forms.NumericUpDown numPacks;
		private System.Windows.Forms.DataGridViewImageColumn colModifier;
		private System.Windows.Forms.DataGridViewTextBoxColumn colDate;
		private System.Windows.Forms.DataGridViewTextBoxColumn colPacks;
		private System.Windows.Forms.DataGridViewImageColumn colSupprimer;
	}
}
