namespace NorroVel {
    partial class UcTirageWizardStep1 {
        /// <summary> 
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur de composants

        /// <summary> 
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent() {
            this.txtLongueurTirage = new System.Windows.Forms.TextBox();
            this.txtLargeurTirage = new System.Windows.Forms.TextBox();
            this.lblLongueurTirage = new System.Windows.Forms.Label();
            this.lblLargeurTirage = new System.Windows.Forms.Label();
            this.btnSuivant = new System.Windows.Forms.Button();
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblQuestTirage = new System.Windows.Forms.Label();
            this.chkMasCadreRedi = new System.Windows.Forms.CheckBox();
            this.chkTirageAvecMarges = new System.Windows.Forms.CheckBox();
            this.btnPrecedent = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // txtLongueurTirage
            // 
            this.txtLongueurTirage.Location = new System.Drawing.Point(451, 260);
            this.txtLongueurTirage.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtLongueurTirage.MaxLength = 4;
            this.txtLongueurTirage.Name = "txtLongueurTirage";
            this.txtLongueurTirage.Size = new System.Drawing.Size(67, 23);
            this.txtLongueurTirage.TabIndex = 5;
            this.txtLongueurTirage.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtLongueurTirage.TextChanged += new System.EventHandler(this.txtLongueurChannel_TextChanged);
            this.txtLongueurTirage.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txt_KeyUp);
            // 
            // txtLargeurTirage
            // 
            this.txtLargeurTirage.Location = new System.Drawing.Point(451, 222);
            this.txtLargeurTirage.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtLargeurTirage.MaxLength = 4;
            this.txtLargeurTirage.Name = "txtLargeurTirage";
            this.txtLargeurTirage.Size = new System.Drawing.Size(67, 23);
            this.txtLargeurTirage.TabIndex = 3;
            this.txtLargeurTirage.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtLargeurTirage.TextChanged += new System.EventHandler(this.txtLargeurChannel_TextChanged);
            this.txtLargeurTirage.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txt_KeyUp);
            // 
            // lblLongueurTirage
            // 
            this.lblLongueurTirage.AutoSize = true;
            this.lblLongueurTirage.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblLongueurTirage.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblLongueurTirage.Location = new System.Drawing.Point(243, 260);
            this.lblLongueurTirage.Name = "lblLongueurTirage";
            this.lblLongueurTirage.Size = new System.Drawing.Size(125, 18);
            this.lblLongueurTirage.TabIndex = 4;
            this.lblLongueurTirage.Text = "#Longueur (en cm)";
            // 
            // lblLargeurTirage
            // 
            this.lblLargeurTirage.AutoSize = true;
            this.lblLargeurTirage.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblLargeurTirage.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblLargeurTirage.Location = new System.Drawing.Point(243, 222);
            this.lblLargeurTirage.Name = "lblLargeurTirage";
            this.lblLargeurTirage.Size = new System.Drawing.Size(115, 18);
            this.lblLargeurTirage.TabIndex = 2;
            this.lblLargeurTirage.Text = "#Largeur (en cm)";
            // 
            // btnSuivant
            // 
            this.btnSuivant.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSuivant.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnSuivant.Location = new System.Drawing.Point(710, 573);
            this.btnSuivant.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnSuivant.Name = "btnSuivant";
            this.btnSuivant.Size = new System.Drawing.Size(87, 23);
            this.btnSuivant.TabIndex = 8;
            this.btnSuivant.Text = "#Suivant";
            this.btnSuivant.UseVisualStyleBackColor = true;
            this.btnSuivant.Click += new System.EventHandler(this.btnSuivant_Click);
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Trebuchet MS", 14.25F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
            this.lblTitle.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.lblTitle.Location = new System.Drawing.Point(3, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(291, 24);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "#Etape 1 / 5 : Format du tirage";
            // 
            // lblQuestTirage
            // 
            this.lblQuestTirage.AutoSize = true;
            this.lblQuestTirage.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblQuestTirage.Location = new System.Drawing.Point(3, 40);
            this.lblQuestTirage.Name = "lblQuestTirage";
            this.lblQuestTirage.Size = new System.Drawing.Size(220, 18);
            this.lblQuestTirage.TabIndex = 1;
            this.lblQuestTirage.Text = "#Quel format souhaitez-vous créer ?";
            // 
            // chkMasCadreRedi
            // 
            this.chkMasCadreRedi.AutoSize = true;
            this.chkMasCadreRedi.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold);
            this.chkMasCadreRedi.Location = new System.Drawing.Point(246, 303);
            this.chkMasCadreRedi.Name = "chkMasCadreRedi";
            this.chkMasCadreRedi.Size = new System.Drawing.Size(286, 22);
            this.chkMasCadreRedi.TabIndex = 6;
            this.chkMasCadreRedi.Text = "#Masquer le cadre de redimensionnement";
            this.chkMasCadreRedi.UseVisualStyleBackColor = true;
            this.chkMasCadreRedi.CheckedChanged += new System.EventHandler(this.chkMasCadreRedi_CheckedChanged);
            // 
            // chkTirageAvecMarges
            // 
            this.chkTirageAvecMarges.AutoSize = true;
            this.chkTirageAvecMarges.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold);
            this.chkTirageAvecMarges.Location = new System.Drawing.Point(246, 346);
            this.chkTirageAvecMarges.Name = "chkTirageAvecMarges";
            this.chkTirageAvecMarges.Size = new System.Drawing.Size(154, 22);
            this.chkTirageAvecMarges.TabIndex = 7;
            this.chkTirageAvecMarges.Text = "#Tirage avec marges";
            this.chkTirageAvecMarges.UseVisualStyleBackColor = true;
            this.chkTirageAvecMarges.CheckedChanged += new System.EventHandler(this.chkTirageAvecMarges_CheckedChanged);
            // 
            // btnPrecedent
            // 
            this.btnPrecedent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPrecedent.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnPrecedent.Location = new System.Drawing.Point(617, 573);
            this.btnPrecedent.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnPrecedent.Name = "btnPrecedent";
            this.btnPrecedent.Size = new System.Drawing.Size(87, 23);
            this.btnPrecedent.TabIndex = 9;
            this.btnPrecedent.Text = "#Précédent";
            this.btnPrecedent.UseVisualStyleBackColor = true;
            this.btnPrecedent.Click += new System.EventHandler(this.btnPrecedent_Click);
            // 
            // UcTirageWizardStep1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.btnPrecedent);
            this.Controls.Add(this.chkTirageAvecMarges);
            this.Controls.Add(this.chkMasCadreRedi);
            this.Controls.Add(this.lblQuestTirage);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.btnSuivant);
            this.Controls.Add(this.txtLongueurTirage);
            this.Controls.Add(this.txtLargeurTirage);
            this.Controls.Add(this.lblLongueurTirage);
            this.Controls.Add(this.lblLargeurTirage);
            this.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "UcTirageWizardStep1";
            this.Size = new System.Drawing.Size(800, 600);
            this.Load += new System.EventHandler(this.UcTirageWizardStep1_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox txtLongueurTirage;
        private System.Windows.Forms.TextBox txtLargeurTirage;
        private System.Windows.Forms.Label lblLongueurTirage;
        private System.Windows.Forms.Label lblLargeurTirage;
        private System.Windows.Forms.Button btnSuivant;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblQuestTirage;
        private System.Windows.Forms.CheckBox chkMasCadreRedi;
        private System.Windows.Forms.CheckBox chkTirageAvecMarges;
        private System.Windows.Forms.Button btnPrecedent;

    }
}
