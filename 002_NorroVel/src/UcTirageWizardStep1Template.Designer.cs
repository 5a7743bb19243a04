namespace NorroVel
{
    partial class UcTirageWizardStep1Template
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnSuivant = new System.Windows.Forms.Button();
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblQuestTirage = new System.Windows.Forms.Label();
            this.chkTemplateRectoVerso = new System.Windows.Forms.CheckBox();
            this.btnPrecedent = new System.Windows.Forms.Button();
            this.cboFormatTemplate = new System.Windows.Forms.ComboBox();
            this.lblFormatTemplate = new System.Windows.Forms.Label();
            this.txtLongueurTirage = new System.Windows.Forms.TextBox();
            this.txtLargeurTirage = new System.Windows.Forms.TextBox();
            this.lblLongueurTirage = new System.Windows.Forms.Label();
            this.lblLargeurTirage = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnSuivant
            // 
            this.btnSuivant.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSuivant.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnSuivant.Location = new System.Drawing.Point(710, 573);
            this.btnSuivant.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnSuivant.Name = "btnSuivant";
            this.btnSuivant.Size = new System.Drawing.Size(87, 23);
            this.btnSuivant.TabIndex = 9;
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
            this.lblTitle.Size = new System.Drawing.Size(318, 24);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "#Etape 1 / 5 : Format du template";
            // 
            // lblQuestTirage
            // 
            this.lblQuestTirage.AutoSize = true;
            this.lblQuestTirage.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblQuestTirage.Location = new System.Drawing.Point(3, 40);
            this.lblQuestTirage.Name = "lblQuestTirage";
            this.lblQuestTirage.Size = new System.Drawing.Size(294, 18);
            this.lblQuestTirage.TabIndex = 1;
            this.lblQuestTirage.Text = "#Quel format de template souhaitez-vous créer ?";
            // 
            // chkTemplateRectoVerso
            // 
            this.chkTemplateRectoVerso.AutoSize = true;
            this.chkTemplateRectoVerso.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold);
            this.chkTemplateRectoVerso.Location = new System.Drawing.Point(219, 187);
            this.chkTemplateRectoVerso.Name = "chkTemplateRectoVerso";
            this.chkTemplateRectoVerso.Size = new System.Drawing.Size(107, 22);
            this.chkTemplateRectoVerso.TabIndex = 2;
            this.chkTemplateRectoVerso.Text = "#Recto/verso";
            this.chkTemplateRectoVerso.UseVisualStyleBackColor = true;
            this.chkTemplateRectoVerso.CheckedChanged += new System.EventHandler(this.chkTemplateRectoVerso_CheckedChanged);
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
            this.btnPrecedent.TabIndex = 10;
            this.btnPrecedent.Text = "#Précédent";
            this.btnPrecedent.UseVisualStyleBackColor = true;
            this.btnPrecedent.Click += new System.EventHandler(this.btnPrecedent_Click);
            // 
            // cboFormatTemplate
            // 
            this.cboFormatTemplate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFormatTemplate.FormattingEnabled = true;
            this.cboFormatTemplate.Items.AddRange(new object[] {
            "102",
            "152",
            "202",
            "302"});
            this.cboFormatTemplate.Location = new System.Drawing.Point(427, 239);
            this.cboFormatTemplate.Name = "cboFormatTemplate";
            this.cboFormatTemplate.Size = new System.Drawing.Size(103, 26);
            this.cboFormatTemplate.TabIndex = 4;
            this.cboFormatTemplate.SelectedIndexChanged += new System.EventHandler(this.cboFormatTemplate_SelectedIndexChanged);
            this.cboFormatTemplate.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txt_KeyUp);
            // 
            // lblFormatTemplate
            // 
            this.lblFormatTemplate.AutoSize = true;
            this.lblFormatTemplate.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblFormatTemplate.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblFormatTemplate.Location = new System.Drawing.Point(216, 242);
            this.lblFormatTemplate.Name = "lblFormatTemplate";
            this.lblFormatTemplate.Size = new System.Drawing.Size(60, 18);
            this.lblFormatTemplate.TabIndex = 3;
            this.lblFormatTemplate.Text = "#Format";
            // 
            // txtLongueurTirage
            // 
            this.txtLongueurTirage.Location = new System.Drawing.Point(427, 324);
            this.txtLongueurTirage.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtLongueurTirage.MaxLength = 4;
            this.txtLongueurTirage.Name = "txtLongueurTirage";
            this.txtLongueurTirage.Size = new System.Drawing.Size(67, 23);
            this.txtLongueurTirage.TabIndex = 8;
            this.txtLongueurTirage.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtLongueurTirage.TextChanged += new System.EventHandler(this.txtLongueurTirage_TextChanged);
            this.txtLongueurTirage.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txt_KeyUp);
            // 
            // txtLargeurTirage
            // 
            this.txtLargeurTirage.Location = new System.Drawing.Point(427, 286);
            this.txtLargeurTirage.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtLargeurTirage.MaxLength = 4;
            this.txtLargeurTirage.Name = "txtLargeurTirage";
            this.txtLargeurTirage.Size = new System.Drawing.Size(67, 23);
            this.txtLargeurTirage.TabIndex = 6;
            this.txtLargeurTirage.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtLargeurTirage.TextChanged += new System.EventHandler(this.txtLargeurTirage_TextChanged);
            this.txtLargeurTirage.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txt_KeyUp);
            // 
            // lblLongueurTirage
            // 
            this.lblLongueurTirage.AutoSize = true;
            this.lblLongueurTirage.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblLongueurTirage.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblLongueurTirage.Location = new System.Drawing.Point(216, 324);
            this.lblLongueurTirage.Name = "lblLongueurTirage";
            this.lblLongueurTirage.Size = new System.Drawing.Size(125, 18);
            this.lblLongueurTirage.TabIndex = 7;
            this.lblLongueurTirage.Text = "#Longueur (en cm)";
            // 
            // lblLargeurTirage
            // 
            this.lblLargeurTirage.AutoSize = true;
            this.lblLargeurTirage.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblLargeurTirage.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblLargeurTirage.Location = new System.Drawing.Point(216, 286);
            this.lblLargeurTirage.Name = "lblLargeurTirage";
            this.lblLargeurTirage.Size = new System.Drawing.Size(115, 18);
            this.lblLargeurTirage.TabIndex = 5;
            this.lblLargeurTirage.Text = "#Largeur (en cm)";
            // 
            // UcTirageWizardStep1Template
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.txtLongueurTirage);
            this.Controls.Add(this.txtLargeurTirage);
            this.Controls.Add(this.lblLongueurTirage);
            this.Controls.Add(this.lblLargeurTirage);
            this.Controls.Add(this.cboFormatTemplate);
            this.Controls.Add(this.lblFormatTemplate);
            this.Controls.Add(this.btnPrecedent);
            this.Controls.Add(this.chkTemplateRectoVerso);
            this.Controls.Add(this.lblQuestTirage);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.btnSuivant);
            this.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "UcTirageWizardStep1Template";
            this.Size = new System.Drawing.Size(800, 600);
            this.Load += new System.EventHandler(this.UcTirageWizardStep1Template_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnSuivant;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblQuestTirage;
        private System.Windows.Forms.CheckBox chkTemplateRectoVerso;
        private System.Windows.Forms.Button btnPrecedent;
        private System.Windows.Forms.ComboBox cboFormatTemplate;
        private System.Windows.Forms.Label lblFormatTemplate;
        private System.Windows.Forms.TextBox txtLongueurTirage;
        private System.Windows.Forms.TextBox txtLargeurTirage;
        private System.Windows.Forms.Label lblLongueurTirage;
        private System.Windows.Forms.Label lblLargeurTirage;
    }
}
