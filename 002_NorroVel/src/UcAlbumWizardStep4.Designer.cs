namespace NorroVel
{
	partial class UcAlbumWizardStep4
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

		#region Code généré par le Concepteur de composants

		/// <summary> 
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
            this.txtNbPhotosMaxiAlbum = new System.Windows.Forms.TextBox();
            this.txtNbPhotosMiniAlbum = new System.Windows.Forms.TextBox();
            this.lblNbPhotosMaxiAlbum = new System.Windows.Forms.Label();
            this.lblNbPhotosMiniAlbum = new System.Windows.Forms.Label();
            this.btnSuivant = new System.Windows.Forms.Button();
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblQuest = new System.Windows.Forms.Label();
            this.btnPrecedent = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // txtNbPhotosMaxiAlbum
            // 
            this.txtNbPhotosMaxiAlbum.Location = new System.Drawing.Point(446, 329);
            this.txtNbPhotosMaxiAlbum.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtNbPhotosMaxiAlbum.MaxLength = 4;
            this.txtNbPhotosMaxiAlbum.Name = "txtNbPhotosMaxiAlbum";
            this.txtNbPhotosMaxiAlbum.Size = new System.Drawing.Size(67, 23);
            this.txtNbPhotosMaxiAlbum.TabIndex = 5;
            this.txtNbPhotosMaxiAlbum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtNbPhotosMaxiAlbum.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txt_KeyUp);
            this.txtNbPhotosMaxiAlbum.TextChanged += new System.EventHandler(this.txtNbPhotosMaxiAlbum_TextChanged);
            // 
            // txtNbPhotosMiniAlbum
            // 
            this.txtNbPhotosMiniAlbum.Location = new System.Drawing.Point(446, 253);
            this.txtNbPhotosMiniAlbum.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtNbPhotosMiniAlbum.MaxLength = 4;
            this.txtNbPhotosMiniAlbum.Name = "txtNbPhotosMiniAlbum";
            this.txtNbPhotosMiniAlbum.Size = new System.Drawing.Size(67, 23);
            this.txtNbPhotosMiniAlbum.TabIndex = 3;
            this.txtNbPhotosMiniAlbum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtNbPhotosMiniAlbum.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txt_KeyUp);
            this.txtNbPhotosMiniAlbum.TextChanged += new System.EventHandler(this.txtNbPhotosMiniAlbum_TextChanged);
            // 
            // lblNbPhotosMaxiAlbum
            // 
            this.lblNbPhotosMaxiAlbum.AutoSize = true;
            this.lblNbPhotosMaxiAlbum.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblNbPhotosMaxiAlbum.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblNbPhotosMaxiAlbum.Location = new System.Drawing.Point(238, 329);
            this.lblNbPhotosMaxiAlbum.Name = "lblNbPhotosMaxiAlbum";
            this.lblNbPhotosMaxiAlbum.Size = new System.Drawing.Size(74, 18);
            this.lblNbPhotosMaxiAlbum.TabIndex = 4;
            this.lblNbPhotosMaxiAlbum.Text = "#Maximum";
            // 
            // lblNbPhotosMiniAlbum
            // 
            this.lblNbPhotosMiniAlbum.AutoSize = true;
            this.lblNbPhotosMiniAlbum.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblNbPhotosMiniAlbum.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblNbPhotosMiniAlbum.Location = new System.Drawing.Point(238, 253);
            this.lblNbPhotosMiniAlbum.Name = "lblNbPhotosMiniAlbum";
            this.lblNbPhotosMiniAlbum.Size = new System.Drawing.Size(72, 18);
            this.lblNbPhotosMiniAlbum.TabIndex = 2;
            this.lblNbPhotosMiniAlbum.Text = "#Minimum";
            // 
            // btnSuivant
            // 
            this.btnSuivant.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSuivant.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnSuivant.Location = new System.Drawing.Point(710, 573);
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
            this.lblTitle.Font = new System.Drawing.Font("Trebuchet MS", 14.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
            this.lblTitle.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.lblTitle.Location = new System.Drawing.Point(3, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(302, 24);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "#Etape 4 / 9 : Nombre de photos";
            // 
            // lblQuest
            // 
            this.lblQuest.AutoSize = true;
            this.lblQuest.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblQuest.Location = new System.Drawing.Point(3, 40);
            this.lblQuest.Name = "lblQuest";
            this.lblQuest.Size = new System.Drawing.Size(296, 18);
            this.lblQuest.TabIndex = 1;
            this.lblQuest.Text = "#Combien de photos l\'album pourra-t-il contenir ?";
            // 
            // btnPrecedent
            // 
            this.btnPrecedent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPrecedent.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnPrecedent.Location = new System.Drawing.Point(617, 573);
            this.btnPrecedent.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnPrecedent.Name = "btnPrecedent";
            this.btnPrecedent.Size = new System.Drawing.Size(87, 23);
            this.btnPrecedent.TabIndex = 7;
            this.btnPrecedent.Text = "#Précédent";
            this.btnPrecedent.UseVisualStyleBackColor = true;
            this.btnPrecedent.Click += new System.EventHandler(this.btnPrecedent_Click);
            // 
            // UcAlbumWizardStep4
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.btnPrecedent);
            this.Controls.Add(this.lblQuest);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.btnSuivant);
            this.Controls.Add(this.txtNbPhotosMaxiAlbum);
            this.Controls.Add(this.txtNbPhotosMiniAlbum);
            this.Controls.Add(this.lblNbPhotosMaxiAlbum);
            this.Controls.Add(this.lblNbPhotosMiniAlbum);
            this.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "UcAlbumWizardStep4";
            this.Size = new System.Drawing.Size(800, 600);
            this.Load += new System.EventHandler(this.UcAlbumWizardStep4_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion
        private System.Windows.Forms.TextBox txtNbPhotosMaxiAlbum;
        private System.Windows.Forms.TextBox txtNbPhotosMiniAlbum;
        private System.Windows.Forms.Label lblNbPhotosMaxiAlbum;
        private System.Windows.Forms.Label lblNbPhotosMiniAlbum;
        private System.Windows.Forms.Button btnSuivant;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblQuest;
        private System.Windows.Forms.Button btnPrecedent;
    }
}
