namespace NorroVel
{
    partial class UcTirageWizardStep2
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

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnPrecedent = new System.Windows.Forms.Button();
            this.btnSuivant = new System.Windows.Forms.Button();
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblQuestTirage = new System.Windows.Forms.Label();
            this.cboChannels = new System.Windows.Forms.ComboBox();
            this.rdoCanalExistant = new System.Windows.Forms.RadioButton();
            this.rdoNouveauCanal = new System.Windows.Forms.RadioButton();
            this.txtTxCompressionChannel = new System.Windows.Forms.TextBox();
            this.txtTxResizeChannel = new System.Windows.Forms.TextBox();
            this.txtLongueurChannel = new System.Windows.Forms.TextBox();
            this.txtNumChannel = new System.Windows.Forms.TextBox();
            this.lblTxCompressionChannel = new System.Windows.Forms.Label();
            this.lblTxResizeChannel = new System.Windows.Forms.Label();
            this.lblLongueurChannel = new System.Windows.Forms.Label();
            this.lblLargeurChannel = new System.Windows.Forms.Label();
            this.lblNumChannel = new System.Windows.Forms.Label();
            this.pnlCreationChannel = new System.Windows.Forms.Panel();
            this.cboLargeurChannel = new System.Windows.Forms.ComboBox();
            this.rdoImprimanteBorne = new System.Windows.Forms.RadioButton();
            this.cboImprimanteBorne = new System.Windows.Forms.ComboBox();
            this.pnlCreationChannel.SuspendLayout();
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
            this.btnPrecedent.TabIndex = 30;
            this.btnPrecedent.Text = "#Précédent";
            this.btnPrecedent.UseVisualStyleBackColor = true;
            this.btnPrecedent.Click += new System.EventHandler(this.btnPrecedent_Click);
            // 
            // btnSuivant
            // 
            this.btnSuivant.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSuivant.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnSuivant.Location = new System.Drawing.Point(710, 573);
            this.btnSuivant.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnSuivant.Name = "btnSuivant";
            this.btnSuivant.Size = new System.Drawing.Size(87, 23);
            this.btnSuivant.TabIndex = 31;
            this.btnSuivant.Text = "#Suivant";
            this.btnSuivant.UseVisualStyleBackColor = true;
            this.btnSuivant.Click += new System.EventHandler(this.btnSuivant_Click);
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Trebuchet MS", 14.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
            this.lblTitle.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.lblTitle.Location = new System.Drawing.Point(3, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(293, 24);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "#Etape 2 / 5 : Choix du channel";
            // 
            // lblQuestTirage
            // 
            this.lblQuestTirage.AutoSize = true;
            this.lblQuestTirage.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblQuestTirage.Location = new System.Drawing.Point(3, 40);
            this.lblQuestTirage.Name = "lblQuestTirage";
            this.lblQuestTirage.Size = new System.Drawing.Size(248, 18);
            this.lblQuestTirage.TabIndex = 1;
            this.lblQuestTirage.Text = "#Sur quel channel le tirage sera-t-il tiré ?";
            // 
            // cboChannels
            // 
            this.cboChannels.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboChannels.FormattingEnabled = true;
            this.cboChannels.Location = new System.Drawing.Point(227, 164);
            this.cboChannels.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cboChannels.Name = "cboChannels";
            this.cboChannels.Size = new System.Drawing.Size(248, 26);
            this.cboChannels.TabIndex = 3;
            this.cboChannels.SelectedValueChanged += new System.EventHandler(this.cboChannels_SelectedValueChanged);
            // 
            // rdoCanalExistant
            // 
            this.rdoCanalExistant.AutoSize = true;
            this.rdoCanalExistant.Location = new System.Drawing.Point(115, 125);
            this.rdoCanalExistant.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rdoCanalExistant.Name = "rdoCanalExistant";
            this.rdoCanalExistant.Size = new System.Drawing.Size(223, 22);
            this.rdoCanalExistant.TabIndex = 2;
            this.rdoCanalExistant.TabStop = true;
            this.rdoCanalExistant.Text = "#Sélectionner un channel existant";
            this.rdoCanalExistant.UseVisualStyleBackColor = true;
            this.rdoCanalExistant.CheckedChanged += new System.EventHandler(this.rdoCanalExistant_CheckedChanged);
            // 
            // rdoNouveauCanal
            // 
            this.rdoNouveauCanal.AutoSize = true;
            this.rdoNouveauCanal.Location = new System.Drawing.Point(115, 230);
            this.rdoNouveauCanal.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rdoNouveauCanal.Name = "rdoNouveauCanal";
            this.rdoNouveauCanal.Size = new System.Drawing.Size(184, 22);
            this.rdoNouveauCanal.TabIndex = 10;
            this.rdoNouveauCanal.TabStop = true;
            this.rdoNouveauCanal.Text = "#Créer un nouveau channel";
            this.rdoNouveauCanal.UseVisualStyleBackColor = true;
            this.rdoNouveauCanal.CheckedChanged += new System.EventHandler(this.rdoNouveauCanal_CheckedChanged);
            // 
            // txtTxCompressionChannel
            // 
            this.txtTxCompressionChannel.Location = new System.Drawing.Point(187, 135);
            this.txtTxCompressionChannel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtTxCompressionChannel.MaxLength = 5;
            this.txtTxCompressionChannel.Name = "txtTxCompressionChannel";
            this.txtTxCompressionChannel.Size = new System.Drawing.Size(67, 23);
            this.txtTxCompressionChannel.TabIndex = 16;
            this.txtTxCompressionChannel.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtTxCompressionChannel.TextChanged += new System.EventHandler(this.txtTxCompressionChannel_TextChanged);
            this.txtTxCompressionChannel.Leave += new System.EventHandler(this.txtTxCompressionChannel_Leave);
            this.txtTxCompressionChannel.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txt_KeyUp);
            // 
            // txtTxResizeChannel
            // 
            this.txtTxResizeChannel.AcceptsReturn = true;
            this.txtTxResizeChannel.Location = new System.Drawing.Point(187, 104);
            this.txtTxResizeChannel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtTxResizeChannel.MaxLength = 5;
            this.txtTxResizeChannel.Name = "txtTxResizeChannel";
            this.txtTxResizeChannel.Size = new System.Drawing.Size(67, 23);
            this.txtTxResizeChannel.TabIndex = 15;
            this.txtTxResizeChannel.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtTxResizeChannel.TextChanged += new System.EventHandler(this.txtTxResizeChannel_TextChanged);
            this.txtTxResizeChannel.Leave += new System.EventHandler(this.txtTxResizeChannel_Leave);
            this.txtTxResizeChannel.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txt_KeyUp);
            // 
            // txtLongueurChannel
            // 
            this.txtLongueurChannel.Location = new System.Drawing.Point(187, 73);
            this.txtLongueurChannel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtLongueurChannel.MaxLength = 5;
            this.txtLongueurChannel.Name = "txtLongueurChannel";
            this.txtLongueurChannel.Size = new System.Drawing.Size(67, 23);
            this.txtLongueurChannel.TabIndex = 14;
            this.txtLongueurChannel.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtLongueurChannel.TextChanged += new System.EventHandler(this.txtLongueurChannel_TextChanged);
            this.txtLongueurChannel.Leave += new System.EventHandler(this.txtLongueurChannel_Leave);
            this.txtLongueurChannel.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txt_KeyUp);
            // 
            // txtNumChannel
            // 
            this.txtNumChannel.Location = new System.Drawing.Point(187, 11);
            this.txtNumChannel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtNumChannel.MaxLength = 3;
            this.txtNumChannel.Name = "txtNumChannel";
            this.txtNumChannel.Size = new System.Drawing.Size(67, 23);
            this.txtNumChannel.TabIndex = 12;
            this.txtNumChannel.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtNumChannel.TextChanged += new System.EventHandler(this.txtNumChannel_TextChanged);
            this.txtNumChannel.Leave += new System.EventHandler(this.txtNumChannel_Leave);
            this.txtNumChannel.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txt_KeyUp);
            // 
            // lblTxCompressionChannel
            // 
            this.lblTxCompressionChannel.AutoSize = true;
            this.lblTxCompressionChannel.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblTxCompressionChannel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblTxCompressionChannel.Location = new System.Drawing.Point(3, 138);
            this.lblTxCompressionChannel.Name = "lblTxCompressionChannel";
            this.lblTxCompressionChannel.Size = new System.Drawing.Size(146, 18);
            this.lblTxCompressionChannel.TabIndex = 8;
            this.lblTxCompressionChannel.Text = "#Taux de compression";
            // 
            // lblTxResizeChannel
            // 
            this.lblTxResizeChannel.AutoSize = true;
            this.lblTxResizeChannel.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblTxResizeChannel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblTxResizeChannel.Location = new System.Drawing.Point(3, 107);
            this.lblTxResizeChannel.Name = "lblTxResizeChannel";
            this.lblTxResizeChannel.Size = new System.Drawing.Size(106, 18);
            this.lblTxResizeChannel.TabIndex = 6;
            this.lblTxResizeChannel.Text = "#Taux de resize";
            // 
            // lblLongueurChannel
            // 
            this.lblLongueurChannel.AutoSize = true;
            this.lblLongueurChannel.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblLongueurChannel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblLongueurChannel.Location = new System.Drawing.Point(3, 76);
            this.lblLongueurChannel.Name = "lblLongueurChannel";
            this.lblLongueurChannel.Size = new System.Drawing.Size(74, 18);
            this.lblLongueurChannel.TabIndex = 4;
            this.lblLongueurChannel.Text = "#Longueur";
            // 
            // lblLargeurChannel
            // 
            this.lblLargeurChannel.AutoSize = true;
            this.lblLargeurChannel.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblLargeurChannel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblLargeurChannel.Location = new System.Drawing.Point(3, 45);
            this.lblLargeurChannel.Name = "lblLargeurChannel";
            this.lblLargeurChannel.Size = new System.Drawing.Size(64, 18);
            this.lblLargeurChannel.TabIndex = 2;
            this.lblLargeurChannel.Text = "#Largeur";
            // 
            // lblNumChannel
            // 
            this.lblNumChannel.AutoSize = true;
            this.lblNumChannel.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblNumChannel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblNumChannel.Location = new System.Drawing.Point(3, 14);
            this.lblNumChannel.Name = "lblNumChannel";
            this.lblNumChannel.Size = new System.Drawing.Size(64, 18);
            this.lblNumChannel.TabIndex = 0;
            this.lblNumChannel.Text = "#Numéro";
            // 
            // pnlCreationChannel
            // 
            this.pnlCreationChannel.Controls.Add(this.cboLargeurChannel);
            this.pnlCreationChannel.Controls.Add(this.txtNumChannel);
            this.pnlCreationChannel.Controls.Add(this.txtTxCompressionChannel);
            this.pnlCreationChannel.Controls.Add(this.lblNumChannel);
            this.pnlCreationChannel.Controls.Add(this.txtTxResizeChannel);
            this.pnlCreationChannel.Controls.Add(this.lblLargeurChannel);
            this.pnlCreationChannel.Controls.Add(this.txtLongueurChannel);
            this.pnlCreationChannel.Controls.Add(this.lblLongueurChannel);
            this.pnlCreationChannel.Controls.Add(this.lblTxResizeChannel);
            this.pnlCreationChannel.Controls.Add(this.lblTxCompressionChannel);
            this.pnlCreationChannel.Location = new System.Drawing.Point(227, 275);
            this.pnlCreationChannel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pnlCreationChannel.Name = "pnlCreationChannel";
            this.pnlCreationChannel.Size = new System.Drawing.Size(266, 171);
            this.pnlCreationChannel.TabIndex = 11;
            // 
            // cboLargeurChannel
            // 
            this.cboLargeurChannel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboLargeurChannel.FormattingEnabled = true;
            this.cboLargeurChannel.Items.AddRange(new object[] {
            "102",
            "152",
            "202",
            "302"});
            this.cboLargeurChannel.Location = new System.Drawing.Point(187, 40);
            this.cboLargeurChannel.Name = "cboLargeurChannel";
            this.cboLargeurChannel.Size = new System.Drawing.Size(67, 26);
            this.cboLargeurChannel.TabIndex = 13;
            this.cboLargeurChannel.SelectedIndexChanged += new System.EventHandler(this.cboLargeurChannel_SelectedIndexChanged);
            this.cboLargeurChannel.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txt_KeyUp);
            // 
            // rdoImprimanteBorne
            // 
            this.rdoImprimanteBorne.AutoSize = true;
            this.rdoImprimanteBorne.Location = new System.Drawing.Point(115, 484);
            this.rdoImprimanteBorne.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rdoImprimanteBorne.Name = "rdoImprimanteBorne";
            this.rdoImprimanteBorne.Size = new System.Drawing.Size(239, 22);
            this.rdoImprimanteBorne.TabIndex = 20;
            this.rdoImprimanteBorne.TabStop = true;
            this.rdoImprimanteBorne.Text = "#Sélectionner une imprimante Borne";
            this.rdoImprimanteBorne.UseVisualStyleBackColor = true;
            this.rdoImprimanteBorne.CheckedChanged += new System.EventHandler(this.rdoImprimanteBorne_CheckedChanged);
            // 
            // cboImprimanteBorne
            // 
            this.cboImprimanteBorne.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboImprimanteBorne.FormattingEnabled = true;
            this.cboImprimanteBorne.Location = new System.Drawing.Point(227, 525);
            this.cboImprimanteBorne.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cboImprimanteBorne.Name = "cboImprimanteBorne";
            this.cboImprimanteBorne.Size = new System.Drawing.Size(248, 26);
            this.cboImprimanteBorne.TabIndex = 21;
            this.cboImprimanteBorne.SelectedValueChanged += new System.EventHandler(this.cboImprimanteBorne_SelectedValueChanged);
            // 
            // UcTirageWizardStep2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.cboImprimanteBorne);
            this.Controls.Add(this.rdoImprimanteBorne);
            this.Controls.Add(this.pnlCreationChannel);
            this.Controls.Add(this.rdoNouveauCanal);
            this.Controls.Add(this.rdoCanalExistant);
            this.Controls.Add(this.cboChannels);
            this.Controls.Add(this.lblQuestTirage);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.btnPrecedent);
            this.Controls.Add(this.btnSuivant);
            this.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "UcTirageWizardStep2";
            this.Size = new System.Drawing.Size(800, 600);
            this.pnlCreationChannel.ResumeLayout(false);
            this.pnlCreationChannel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btnPrecedent;
        private System.Windows.Forms.Button btnSuivant;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblQuestTirage;
        private System.Windows.Forms.ComboBox cboChannels;
        private System.Windows.Forms.RadioButton rdoCanalExistant;
        private System.Windows.Forms.RadioButton rdoNouveauCanal;
        private System.Windows.Forms.TextBox txtTxCompressionChannel;
        private System.Windows.Forms.TextBox txtTxResizeChannel;
        private System.Windows.Forms.TextBox txtLongueurChannel;
        private System.Windows.Forms.TextBox txtNumChannel;
        private System.Windows.Forms.Label lblTxCompressionChannel;
        private System.Windows.Forms.Label lblTxResizeChannel;
        private System.Windows.Forms.Label lblLongueurChannel;
        private System.Windows.Forms.Label lblLargeurChannel;
        private System.Windows.Forms.Label lblNumChannel;
        private System.Windows.Forms.Panel pnlCreationChannel;
        private System.Windows.Forms.ComboBox cboLargeurChannel;
        private System.Windows.Forms.RadioButton rdoImprimanteBorne;
        private System.Windows.Forms.ComboBox cboImprimanteBorne;
    }
}
