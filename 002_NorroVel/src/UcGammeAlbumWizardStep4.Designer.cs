using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace NorroVel
{
    public partial class UcGammeAlbumWizardStep4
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
            this.cboFiltreEpaisseur = new System.Windows.Forms.ComboBox();
            this.lblFiltreEpaisseur = new System.Windows.Forms.Label();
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
            this.lblTitle.Size = new System.Drawing.Size(316, 24);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "#Etape 4 / 5 : Sélection du format";
            // 
            // lblQuest
            // 
            this.lblQuest.AutoSize = true;
            this.lblQuest.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblQuest.Location = new System.Drawing.Point(3, 40);
            this.lblQuest.Name = "lblQuest";
            this.lblQuest.Size = new System.Drawing.Size(361, 18);
            this.lblQuest.TabIndex = 1;
            this.lblQuest.Text = "#Quelle épaisseur souhaitez-vous utiliser pour votre album ?";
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
            // cboFiltreEpaisseur
            // 
            this.cboFiltreEpaisseur.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFiltreEpaisseur.FormattingEnabled = true;
            this.cboFiltreEpaisseur.Items.AddRange(new object[] {
            "150",
            "200",
            "300",
            "450"});
            this.cboFiltreEpaisseur.Location = new System.Drawing.Point(454, 287);
            this.cboFiltreEpaisseur.Name = "cboFiltreEpaisseur";
            this.cboFiltreEpaisseur.Size = new System.Drawing.Size(112, 26);
            this.cboFiltreEpaisseur.TabIndex = 3;
            this.cboFiltreEpaisseur.SelectedIndexChanged += new System.EventHandler(this.cboFiltreFormat_SelectedIndexChanged);
            // 
            // lblFiltreEpaisseur
            // 
            this.lblFiltreEpaisseur.AutoSize = true;
            this.lblFiltreEpaisseur.Location = new System.Drawing.Point(235, 290);
            this.lblFiltreEpaisseur.Name = "lblFiltreEpaisseur";
            this.lblFiltreEpaisseur.Size = new System.Drawing.Size(125, 18);
            this.lblFiltreEpaisseur.TabIndex = 2;
            this.lblFiltreEpaisseur.Text = "#Epaisseur (en mm)";
            // 
            // UcGammeAlbumWizardStep4
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.cboFiltreEpaisseur);
            this.Controls.Add(this.lblFiltreEpaisseur);
            this.Controls.Add(this.btnPrecedent);
            this.Controls.Add(this.lblQuest);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.btnSuivant);
            this.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "UcGammeAlbumWizardStep4";
            this.Size = new System.Drawing.Size(800, 600);
            this.Load += new System.EventHandler(this.UcGammeAlbumWizardStep4_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Button btnSuivant;
        private Label lblTitle;
        private Label lblQuest;
        private Button btnPrecedent;
        private ComboBox cboFiltreEpaisseur;
        private Label lblFiltreEpaisseur;
    }
}
