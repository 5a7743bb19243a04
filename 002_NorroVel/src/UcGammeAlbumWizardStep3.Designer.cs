using System;
using System.Windows.Forms;
using System.Drawing;

namespace NorroVel
{
    public partial class UcGammeAlbumWizardStep3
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

        #region Composant Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnSuivant = new System.Windows.Forms.Button();
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblQuest = new System.Windows.Forms.Label();
            this.btnPrecedent = new System.Windows.Forms.Button();
            this.rdoAvecPhotoEnPremierePage = new System.Windows.Forms.RadioButton();
            this.rdoSansPhotoEnPremierePage = new System.Windows.Forms.RadioButton();
            this.pboAvecPhotoEnPremierePage = new System.Windows.Forms.PictureBox();
            this.pboSansPhotoEnPremierePage = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pboAvecPhotoEnPremierePage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pboSansPhotoEnPremierePage)).BeginInit();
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
            this.btnSuivant.TabIndex = 4;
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
            this.lblTitle.Size = new System.Drawing.Size(571, 24);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "#Etape 3 / 5 : Présence d\'une photographie en première page ?";
            // 
            // lblQuest
            // 
            this.lblQuest.AutoSize = true;
            this.lblQuest.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblQuest.Location = new System.Drawing.Point(3, 40);
            this.lblQuest.Name = "lblQuest";
            this.lblQuest.Size = new System.Drawing.Size(317, 18);
            this.lblQuest.TabIndex = 1;
            this.lblQuest.Text = "#Doit-il y avoir une photographie en première page ?";
            // 
            // btnPrecedent
            // 
            this.btnPrecedent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPrecedent.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnPrecedent.Location = new System.Drawing.Point(617, 573);
            this.btnPrecedent.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnPrecedent.Name = "btnPrecedent";
            this.btnPrecedent.Size = new System.Drawing.Size(87, 23);
            this.btnPrecedent.TabIndex = 5;
            this.btnPrecedent.Text = "#Précédent";
            this.btnPrecedent.UseVisualStyleBackColor = true;
            this.btnPrecedent.Click += new System.EventHandler(this.btnPrecedent_Click);
            // 
            // rdoAvecPhotoEnPremierePage
            // 
            this.rdoAvecPhotoEnPremierePage.AutoSize = true;
            this.rdoAvecPhotoEnPremierePage.Location = new System.Drawing.Point(116, 378);
            this.rdoAvecPhotoEnPremierePage.Name = "rdoAvecPhotoEnPremierePage";
            this.rdoAvecPhotoEnPremierePage.Size = new System.Drawing.Size(205, 22);
            this.rdoAvecPhotoEnPremierePage.TabIndex = 2;
            this.rdoAvecPhotoEnPremierePage.TabStop = true;
            this.rdoAvecPhotoEnPremierePage.Text = "#Avec photo en première page";
            this.rdoAvecPhotoEnPremierePage.UseVisualStyleBackColor = true;
            this.rdoAvecPhotoEnPremierePage.CheckedChanged += new System.EventHandler(this.rdoAvecPhotoEnPremierePage_CheckedChanged);
            // 
            // rdoSansPhotoEnPremierePage
            // 
            this.rdoSansPhotoEnPremierePage.AutoSize = true;
            this.rdoSansPhotoEnPremierePage.Location = new System.Drawing.Point(444, 378);
            this.rdoSansPhotoEnPremierePage.Name = "rdoSansPhotoEnPremierePage";
            this.rdoSansPhotoEnPremierePage.Size = new System.Drawing.Size(204, 22);
            this.rdoSansPhotoEnPremierePage.TabIndex = 3;
            this.rdoSansPhotoEnPremierePage.TabStop = true;
            this.rdoSansPhotoEnPremierePage.Text = "#Sans photo en première page";
            this.rdoSansPhotoEnPremierePage.UseVisualStyleBackColor = true;
            this.rdoSansPhotoEnPremierePage.CheckedChanged += new System.EventHandler(this.rdoSansPhotoEnPremierePage_CheckedChanged);
            // 
            // pboAvecPhotoEnPremierePage
            // 
            this.pboAvecPhotoEnPremierePage.Location = new System.Drawing.Point(116, 131);
            this.pboAvecPhotoEnPremierePage.Name = "pboAvecPhotoEnPremierePage";
            this.pboAvecPhotoEnPremierePage.Size = new System.Drawing.Size(192, 192);
            this.pboAvecPhotoEnPremierePage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pboAvecPhotoEnPremierePage.TabIndex = 35;
            this.pboAvecPhotoEnPremierePage.TabStop = false;
            this.pboAvecPhotoEnPremierePage.MouseLeave += new System.EventHandler(this.pboAvecPhotoEnPremierePage_MouseLeave);
            this.pboAvecPhotoEnPremierePage.Click += new System.EventHandler(this.pboAvecPhotoEnPremierePage_Click);
            this.pboAvecPhotoEnPremierePage.MouseEnter += new System.EventHandler(this.pboAvecPhotoEnPremierePage_MouseEnter);
            // 
            // pboSansPhotoEnPremierePage
            // 
            this.pboSansPhotoEnPremierePage.Location = new System.Drawing.Point(444, 131);
            this.pboSansPhotoEnPremierePage.Name = "pboSansPhotoEnPremierePage";
            this.pboSansPhotoEnPremierePage.Size = new System.Drawing.Size(192, 192);
            this.pboSansPhotoEnPremierePage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pboSansPhotoEnPremierePage.TabIndex = 36;
            this.pboSansPhotoEnPremierePage.TabStop = false;
            this.pboSansPhotoEnPremierePage.MouseLeave += new System.EventHandler(this.pboAvecPhotoEnPremierePage_MouseLeave);
            this.pboSansPhotoEnPremierePage.Click += new System.EventHandler(this.pboSansPhotoEnPremierePage_Click);
            this.pboSansPhotoEnPremierePage.MouseEnter += new System.EventHandler(this.pboAvecPhotoEnPremierePage_MouseEnter);
            // 
            // UcGammeAlbumWizardStep3
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.pboSansPhotoEnPremierePage);
            this.Controls.Add(this.pboAvecPhotoEnPremierePage);
            this.Controls.Add(this.rdoSansPhotoEnPremierePage);
            this.Controls.Add(this.rdoAvecPhotoEnPremierePage);
            this.Controls.Add(this.btnPrecedent);
            this.Controls.Add(this.lblQuest);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.btnSuivant);
            this.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "UcGammeAlbumWizardStep3";
            this.Size = new System.Drawing.Size(800, 600);
            this.Load += new System.EventHandler(this.UcGammeAlbumWizardStep3_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pboAvecPhotoEnPremierePage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pboSansPhotoEnPremierePage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Button btnSuivant;
        private Label lblTitle;
        private Label lblQuest;
        private Button btnPrecedent;
        private RadioButton rdoAvecPhotoEnPremierePage;
        private RadioButton rdoSansPhotoEnPremierePage;
        private PictureBox pboAvecPhotoEnPremierePage;
        private PictureBox pboSansPhotoEnPremierePage;
    }
}
