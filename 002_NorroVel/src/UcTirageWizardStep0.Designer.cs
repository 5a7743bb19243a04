namespace NorroVel {
    partial class UcTirageWizardStep0 {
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
            this.btnSuivant = new System.Windows.Forms.Button();
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblQuestTirage = new System.Windows.Forms.Label();
            this.pboTirageTemplate = new System.Windows.Forms.PictureBox();
            this.pboTirageStandard = new System.Windows.Forms.PictureBox();
            this.rdoTirageTemplate = new System.Windows.Forms.RadioButton();
            this.rdoTirageStandard = new System.Windows.Forms.RadioButton();
            this.pboTirageTemplateCM = new System.Windows.Forms.PictureBox();
            this.rdoTirageTemplateCM = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.pboTirageTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pboTirageStandard)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pboTirageTemplateCM)).BeginInit();
            this.SuspendLayout();
            // 
            // btnSuivant
            // 
            this.btnSuivant.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSuivant.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnSuivant.Location = new System.Drawing.Point(706, 567);
            this.btnSuivant.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnSuivant.Name = "btnSuivant";
            this.btnSuivant.Size = new System.Drawing.Size(87, 23);
            this.btnSuivant.TabIndex = 6;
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
            this.lblTitle.Size = new System.Drawing.Size(270, 24);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "#Etape 1 / 5 : Type de tirage";
            // 
            // lblQuestTirage
            // 
            this.lblQuestTirage.AutoSize = true;
            this.lblQuestTirage.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblQuestTirage.Location = new System.Drawing.Point(3, 40);
            this.lblQuestTirage.Name = "lblQuestTirage";
            this.lblQuestTirage.Size = new System.Drawing.Size(262, 18);
            this.lblQuestTirage.TabIndex = 1;
            this.lblQuestTirage.Text = "#Quel type de tirage souhaitez-vous créer ?";
            // 
            // pboTirageTemplate
            // 
            this.pboTirageTemplate.Location = new System.Drawing.Point(304, 166);
            this.pboTirageTemplate.Name = "pboTirageTemplate";
            this.pboTirageTemplate.Size = new System.Drawing.Size(192, 192);
            this.pboTirageTemplate.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pboTirageTemplate.TabIndex = 40;
            this.pboTirageTemplate.TabStop = false;
            this.pboTirageTemplate.MouseLeave += new System.EventHandler(this.pboTirage_MouseLeave);
            this.pboTirageTemplate.Click += new System.EventHandler(this.pboTirageTemplate_Click);
            this.pboTirageTemplate.MouseEnter += new System.EventHandler(this.pboTirage_MouseEnter);
            // 
            // pboTirageStandard
            // 
            this.pboTirageStandard.Location = new System.Drawing.Point(56, 166);
            this.pboTirageStandard.Name = "pboTirageStandard";
            this.pboTirageStandard.Size = new System.Drawing.Size(192, 192);
            this.pboTirageStandard.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pboTirageStandard.TabIndex = 39;
            this.pboTirageStandard.TabStop = false;
            this.pboTirageStandard.MouseLeave += new System.EventHandler(this.pboTirage_MouseLeave);
            this.pboTirageStandard.Click += new System.EventHandler(this.pboTirageStandard_Click);
            this.pboTirageStandard.MouseEnter += new System.EventHandler(this.pboTirage_MouseEnter);
            // 
            // rdoTirageTemplate
            // 
            this.rdoTirageTemplate.AutoSize = true;
            this.rdoTirageTemplate.Location = new System.Drawing.Point(357, 413);
            this.rdoTirageTemplate.Name = "rdoTirageTemplate";
            this.rdoTirageTemplate.Size = new System.Drawing.Size(88, 22);
            this.rdoTirageTemplate.TabIndex = 38;
            this.rdoTirageTemplate.TabStop = true;
            this.rdoTirageTemplate.Text = "#Template";
            this.rdoTirageTemplate.UseVisualStyleBackColor = true;
            this.rdoTirageTemplate.CheckedChanged += new System.EventHandler(this.rdoTirageTemplate_CheckedChanged);
            // 
            // rdoTirageStandard
            // 
            this.rdoTirageStandard.AutoSize = true;
            this.rdoTirageStandard.Location = new System.Drawing.Point(89, 413);
            this.rdoTirageStandard.Name = "rdoTirageStandard";
            this.rdoTirageStandard.Size = new System.Drawing.Size(126, 22);
            this.rdoTirageStandard.TabIndex = 37;
            this.rdoTirageStandard.TabStop = true;
            this.rdoTirageStandard.Text = "#Tirage standard";
            this.rdoTirageStandard.UseVisualStyleBackColor = true;
            this.rdoTirageStandard.CheckedChanged += new System.EventHandler(this.rdoTirageStandard_CheckedChanged);
            // 
            // pboTirageTemplateCM
            // 
            this.pboTirageTemplateCM.Location = new System.Drawing.Point(552, 166);
            this.pboTirageTemplateCM.Name = "pboTirageTemplateCM";
            this.pboTirageTemplateCM.Size = new System.Drawing.Size(192, 192);
            this.pboTirageTemplateCM.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pboTirageTemplateCM.TabIndex = 41;
            this.pboTirageTemplateCM.TabStop = false;
            this.pboTirageTemplateCM.MouseLeave += new System.EventHandler(this.pboTirage_MouseLeave);
            this.pboTirageTemplateCM.Click += new System.EventHandler(this.pboTirageTemplateCM_Click);
            this.pboTirageTemplateCM.MouseEnter += new System.EventHandler(this.pboTirage_MouseEnter);
            // 
            // rdoTirageTemplateCM
            // 
            this.rdoTirageTemplateCM.AutoSize = true;
            this.rdoTirageTemplateCM.Location = new System.Drawing.Point(552, 413);
            this.rdoTirageTemplateCM.Name = "rdoTirageTemplateCM";
            this.rdoTirageTemplateCM.Size = new System.Drawing.Size(203, 22);
            this.rdoTirageTemplateCM.TabIndex = 42;
            this.rdoTirageTemplateCM.TabStop = true;
            this.rdoTirageTemplateCM.Text = "#Template Calendrier Mensuel";
            this.rdoTirageTemplateCM.UseVisualStyleBackColor = true;
            this.rdoTirageTemplateCM.CheckedChanged += new System.EventHandler(this.rdoTirageTemplateCM_CheckedChanged);
            // 
            // UcTirageWizardStep0
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.rdoTirageTemplateCM);
            this.Controls.Add(this.pboTirageTemplateCM);
            this.Controls.Add(this.pboTirageTemplate);
            this.Controls.Add(this.pboTirageStandard);
            this.Controls.Add(this.rdoTirageTemplate);
            this.Controls.Add(this.rdoTirageStandard);
            this.Controls.Add(this.lblQuestTirage);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.btnSuivant);
            this.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "UcTirageWizardStep0";
            this.Size = new System.Drawing.Size(809, 600);
            this.Load += new System.EventHandler(this.UcTirageWizardStep0_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pboTirageTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pboTirageStandard)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pboTirageTemplateCM)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button btnSuivant;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblQuestTirage;
        private System.Windows.Forms.PictureBox pboTirageTemplate;
        private System.Windows.Forms.PictureBox pboTirageStandard;
        private System.Windows.Forms.RadioButton rdoTirageTemplate;
        private System.Windows.Forms.RadioButton rdoTirageStandard;
        private System.Windows.Forms.PictureBox pboTirageTemplateCM;
        private System.Windows.Forms.RadioButton rdoTirageTemplateCM;

    }
}
