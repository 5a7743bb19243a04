namespace NorroVel.BorneManager
{
    partial class FrmPrefeBorne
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmPrefeBorne));
            this.tbcBornes = new System.Windows.Forms.TabControl();
            this.tbpFolderImg = new System.Windows.Forms.TabPage();
            this.gpbKioskDirectPrinting = new System.Windows.Forms.GroupBox();
            this.lblPwdDirectPrinting = new System.Windows.Forms.Label();
            this.txtPwdDirectPrinting = new System.Windows.Forms.TextBox();
            this.gpbKioskOrderNaming = new System.Windows.Forms.GroupBox();
            this.rbtnKioskOrderNamingModeOrder = new System.Windows.Forms.RadioButton();
            this.rbtnKioskOrderNamingModeClassic = new System.Windows.Forms.RadioButton();
            this.gpbImagesRootFolder = new System.Windows.Forms.GroupBox();
            this.lblGalleryCoeff = new System.Windows.Forms.Label();
            this.lblMultiplicateur = new System.Windows.Forms.Label();
            this.lblRoootFolder = new System.Windows.Forms.Label();
            this.txtGalleryCoeff = new System.Windows.Forms.TextBox();
            this.btnImgRootFolder = new System.Windows.Forms.Button();
            this.txtImagesRootFolder = new System.Windows.Forms.TextBox();
            this.lblServiceIntervalle = new System.Windows.Forms.Label();
            this.txtServiceIntervalle = new System.Windows.Forms.TextBox();
            this.stsDescription = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabelDescription = new System.Windows.Forms.ToolStripStatusLabel();
            this.btnEnregistrer = new System.Windows.Forms.Button();
            this.lblError = new System.Windows.Forms.Label();
            this.imageListOnglet = new System.Windows.Forms.ImageList(this.components);
            this.fbdBorneFolder = new System.Windows.Forms.FolderBrowserDialog();
            this.lblPrintTicketLogo = new System.Windows.Forms.Label();
            this.btnPrintTicketLogo = new System.Windows.Forms.Button();
            this.txtPrintTicketLogo = new System.Windows.Forms.TextBox();
            this.lblErrorLogo = new System.Windows.Forms.Label();
            this.openLogoDialog = new System.Windows.Forms.OpenFileDialog();
            this.tbcBornes.SuspendLayout();
            this.tbpFolderImg.SuspendLayout();
            this.gpbKioskDirectPrinting.SuspendLayout();
            this.gpbKioskOrderNaming.SuspendLayout();
            this.gpbImagesRootFolder.SuspendLayout();
            this.stsDescription.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbcBornes
            // 
            this.tbcBornes.Controls.Add(this.tbpFolderImg);
            this.tbcBornes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbcBornes.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbcBornes.ImageList = this.imageListOnglet;
            this.tbcBornes.ItemSize = new System.Drawing.Size(180, 35);
            this.tbcBornes.Location = new System.Drawing.Point(0, 0);
            this.tbcBornes.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tbcBornes.Name = "tbcBornes";
            this.tbcBornes.Padding = new System.Drawing.Point(6, 4);
            this.tbcBornes.SelectedIndex = 0;
            this.tbcBornes.Size = new System.Drawing.Size(835, 565);
            this.tbcBornes.TabIndex = 0;
            // 
            // tbpFolderImg
            // 
            this.tbpFolderImg.Controls.Add(this.lblError);
            this.tbpFolderImg.Controls.Add(this.gpbKioskDirectPrinting);
            this.tbpFolderImg.Controls.Add(this.gpbKioskOrderNaming);
            this.tbpFolderImg.Controls.Add(this.gpbImagesRootFolder);
            this.tbpFolderImg.Controls.Add(this.stsDescription);
            this.tbpFolderImg.Controls.Add(this.btnEnregistrer);
            this.tbpFolderImg.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbpFolderImg.ImageIndex = 0;
            this.tbpFolderImg.Location = new System.Drawing.Point(4, 39);
            this.tbpFolderImg.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tbpFolderImg.Name = "tbpFolderImg";
            this.tbpFolderImg.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tbpFolderImg.Size = new System.Drawing.Size(827, 522);
            this.tbpFolderImg.TabIndex = 1;
            this.tbpFolderImg.Text = "#Images Root Folder";
            this.tbpFolderImg.UseVisualStyleBackColor = true;
            // 
            // gpbKioskDirectPrinting
            // 
            this.gpbKioskDirectPrinting.Controls.Add(this.lblPwdDirectPrinting);
            this.gpbKioskDirectPrinting.Controls.Add(this.txtPwdDirectPrinting);
            this.gpbKioskDirectPrinting.Location = new System.Drawing.Point(8, 358);
            this.gpbKioskDirectPrinting.Name = "gpbKioskDirectPrinting";
            this.gpbKioskDirectPrinting.Size = new System.Drawing.Size(810, 104);
            this.gpbKioskDirectPrinting.TabIndex = 15;
            this.gpbKioskDirectPrinting.TabStop = false;
            this.gpbKioskDirectPrinting.Text = "#Impressions sur les imprimantes de bornes";
            // 
            // lblPwdDirectPrinting
            // 
            this.lblPwdDirectPrinting.AutoSize = true;
            this.lblPwdDirectPrinting.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPwdDirectPrinting.Location = new System.Drawing.Point(16, 46);
            this.lblPwdDirectPrinting.Name = "lblPwdDirectPrinting";
            this.lblPwdDirectPrinting.Size = new System.Drawing.Size(165, 18);
            this.lblPwdDirectPrinting.TabIndex = 13;
            this.lblPwdDirectPrinting.Text = "#Mot de passe de blocage";
            // 
            // txtPwdDirectPrinting
            // 
            this.txtPwdDirectPrinting.Location = new System.Drawing.Point(206, 46);
            this.txtPwdDirectPrinting.Name = "txtPwdDirectPrinting";
            this.txtPwdDirectPrinting.Size = new System.Drawing.Size(422, 23);
            this.txtPwdDirectPrinting.TabIndex = 14;
            this.txtPwdDirectPrinting.Enter += new System.EventHandler(this.txtGalleryCoeff_Leave);
            this.txtPwdDirectPrinting.Leave += new System.EventHandler(this.txtGalleryCoeff_Leave);
            // 
            // gpbKioskOrderNaming
            // 
            this.gpbKioskOrderNaming.Controls.Add(this.rbtnKioskOrderNamingModeOrder);
            this.gpbKioskOrderNaming.Controls.Add(this.rbtnKioskOrderNamingModeClassic);
            this.gpbKioskOrderNaming.Location = new System.Drawing.Point(8, 213);
            this.gpbKioskOrderNaming.Name = "gpbKioskOrderNaming";
            this.gpbKioskOrderNaming.Size = new System.Drawing.Size(810, 139);
            this.gpbKioskOrderNaming.TabIndex = 14;
            this.gpbKioskOrderNaming.TabStop = false;
            this.gpbKioskOrderNaming.Text = "#Convention de nommage des commandes en provenance des bornes";
            // 
            // rbtnKioskOrderNamingModeOrder
            // 
            this.rbtnKioskOrderNamingModeOrder.AutoSize = true;
            this.rbtnKioskOrderNamingModeOrder.Location = new System.Drawing.Point(19, 92);
            this.rbtnKioskOrderNamingModeOrder.Name = "rbtnKioskOrderNamingModeOrder";
            this.rbtnKioskOrderNamingModeOrder.Size = new System.Drawing.Size(204, 22);
            this.rbtnKioskOrderNamingModeOrder.TabIndex = 1;
            this.rbtnKioskOrderNamingModeOrder.Text = "#Ordre tireuse (ex: o0101002)";
            this.rbtnKioskOrderNamingModeOrder.UseVisualStyleBackColor = true;
            // 
            // rbtnKioskOrderNamingModeClassic
            // 
            this.rbtnKioskOrderNamingModeClassic.AutoSize = true;
            this.rbtnKioskOrderNamingModeClassic.Location = new System.Drawing.Point(19, 52);
            this.rbtnKioskOrderNamingModeClassic.Name = "rbtnKioskOrderNamingModeClassic";
            this.rbtnKioskOrderNamingModeClassic.Size = new System.Drawing.Size(294, 22);
            this.rbtnKioskOrderNamingModeClassic.TabIndex = 0;
            this.rbtnKioskOrderNamingModeClassic.Text = "#Mode classique (ex: 00001-IGMW46-120709)";
            this.rbtnKioskOrderNamingModeClassic.UseVisualStyleBackColor = true;
            // 
            // gpbImagesRootFolder
            // 
            this.gpbImagesRootFolder.Controls.Add(this.lblErrorLogo);
            this.gpbImagesRootFolder.Controls.Add(this.btnPrintTicketLogo);
            this.gpbImagesRootFolder.Controls.Add(this.txtPrintTicketLogo);
            this.gpbImagesRootFolder.Controls.Add(this.lblPrintTicketLogo);
            this.gpbImagesRootFolder.Controls.Add(this.lblGalleryCoeff);
            this.gpbImagesRootFolder.Controls.Add(this.lblMultiplicateur);
            this.gpbImagesRootFolder.Controls.Add(this.lblRoootFolder);
            this.gpbImagesRootFolder.Controls.Add(this.txtGalleryCoeff);
            this.gpbImagesRootFolder.Controls.Add(this.btnImgRootFolder);
            this.gpbImagesRootFolder.Controls.Add(this.txtImagesRootFolder);
            this.gpbImagesRootFolder.Controls.Add(this.lblServiceIntervalle);
            this.gpbImagesRootFolder.Controls.Add(this.txtServiceIntervalle);
            this.gpbImagesRootFolder.Location = new System.Drawing.Point(8, 7);
            this.gpbImagesRootFolder.Name = "gpbImagesRootFolder";
            this.gpbImagesRootFolder.Size = new System.Drawing.Size(811, 191);
            this.gpbImagesRootFolder.TabIndex = 13;
            this.gpbImagesRootFolder.TabStop = false;
            this.gpbImagesRootFolder.Text = "#Images Root Folder";
            // 
            // lblGalleryCoeff
            // 
            this.lblGalleryCoeff.AutoSize = true;
            this.lblGalleryCoeff.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblGalleryCoeff.Location = new System.Drawing.Point(16, 121);
            this.lblGalleryCoeff.Name = "lblGalleryCoeff";
            this.lblGalleryCoeff.Size = new System.Drawing.Size(217, 18);
            this.lblGalleryCoeff.TabIndex = 10;
            this.lblGalleryCoeff.Text = "#Coefficient pour le prix de vente";
            // 
            // lblMultiplicateur
            // 
            this.lblMultiplicateur.AutoSize = true;
            this.lblMultiplicateur.Font = new System.Drawing.Font("Trebuchet MS", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMultiplicateur.Location = new System.Drawing.Point(260, 120);
            this.lblMultiplicateur.Name = "lblMultiplicateur";
            this.lblMultiplicateur.Size = new System.Drawing.Size(20, 22);
            this.lblMultiplicateur.TabIndex = 12;
            this.lblMultiplicateur.Text = "X";
            // 
            // lblRoootFolder
            // 
            this.lblRoootFolder.AutoSize = true;
            this.lblRoootFolder.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRoootFolder.Location = new System.Drawing.Point(16, 31);
            this.lblRoootFolder.Name = "lblRoootFolder";
            this.lblRoootFolder.Size = new System.Drawing.Size(143, 18);
            this.lblRoootFolder.TabIndex = 0;
            this.lblRoootFolder.Text = "#Selected Root Folder";
            // 
            // txtGalleryCoeff
            // 
            this.txtGalleryCoeff.Location = new System.Drawing.Point(282, 121);
            this.txtGalleryCoeff.Name = "txtGalleryCoeff";
            this.txtGalleryCoeff.Size = new System.Drawing.Size(57, 23);
            this.txtGalleryCoeff.TabIndex = 11;
            this.txtGalleryCoeff.TextChanged += new System.EventHandler(this.txtGalleryCoeff_TextChanged);
            this.txtGalleryCoeff.Enter += new System.EventHandler(this.txtGalleryCoeff_Enter);
            this.txtGalleryCoeff.Leave += new System.EventHandler(this.txtGalleryCoeff_Leave);
            // 
            // btnImgRootFolder
            // 
            this.btnImgRootFolder.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnImgRootFolder.Location = new System.Drawing.Point(634, 31);
            this.btnImgRootFolder.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnImgRootFolder.Name = "btnImgRootFolder";
            this.btnImgRootFolder.Size = new System.Drawing.Size(121, 23);
            this.btnImgRootFolder.TabIndex = 1;
            this.btnImgRootFolder.Text = "#Select Root Folder Images";
            this.btnImgRootFolder.UseVisualStyleBackColor = true;
            this.btnImgRootFolder.Click += new System.EventHandler(this.btnImgRootFolder_Click);
            // 
            // txtImagesRootFolder
            // 
            this.txtImagesRootFolder.Location = new System.Drawing.Point(206, 31);
            this.txtImagesRootFolder.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtImagesRootFolder.Name = "txtImagesRootFolder";
            this.txtImagesRootFolder.Size = new System.Drawing.Size(422, 23);
            this.txtImagesRootFolder.TabIndex = 2;
            this.txtImagesRootFolder.TextChanged += new System.EventHandler(this.txtImagesRootFolder_TextChanged);
            this.txtImagesRootFolder.Enter += new System.EventHandler(this.txtImagesRootFolder_Enter);
            this.txtImagesRootFolder.Leave += new System.EventHandler(this.txtImagesRootFolder_Leave);
            // 
            // lblServiceIntervalle
            // 
            this.lblServiceIntervalle.AutoSize = true;
            this.lblServiceIntervalle.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblServiceIntervalle.Location = new System.Drawing.Point(16, 76);
            this.lblServiceIntervalle.Name = "lblServiceIntervalle";
            this.lblServiceIntervalle.Size = new System.Drawing.Size(124, 18);
            this.lblServiceIntervalle.TabIndex = 5;
            this.lblServiceIntervalle.Text = "#Service intervalle";
            // 
            // txtServiceIntervalle
            // 
            this.txtServiceIntervalle.Location = new System.Drawing.Point(206, 76);
            this.txtServiceIntervalle.Name = "txtServiceIntervalle";
            this.txtServiceIntervalle.Size = new System.Drawing.Size(422, 23);
            this.txtServiceIntervalle.TabIndex = 6;
            this.txtServiceIntervalle.TextChanged += new System.EventHandler(this.tbxServiceIntervale_TextChanged);
            this.txtServiceIntervalle.Enter += new System.EventHandler(this.tbxServiceIntervale_Enter);
            this.txtServiceIntervalle.Leave += new System.EventHandler(this.tbxServiceIntervale_Leave);
            // 
            // stsDescription
            // 
            this.stsDescription.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelDescription});
            this.stsDescription.Location = new System.Drawing.Point(3, 496);
            this.stsDescription.Name = "stsDescription";
            this.stsDescription.Size = new System.Drawing.Size(821, 22);
            this.stsDescription.TabIndex = 0;
            // 
            // toolStripStatusLabelDescription
            // 
            this.toolStripStatusLabelDescription.Name = "toolStripStatusLabelDescription";
            this.toolStripStatusLabelDescription.Size = new System.Drawing.Size(0, 17);
            // 
            // btnEnregistrer
            // 
            this.btnEnregistrer.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnEnregistrer.Location = new System.Drawing.Point(744, 469);
            this.btnEnregistrer.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnEnregistrer.Name = "btnEnregistrer";
            this.btnEnregistrer.Size = new System.Drawing.Size(75, 23);
            this.btnEnregistrer.TabIndex = 4;
            this.btnEnregistrer.Text = "#Enregistrer";
            this.btnEnregistrer.UseVisualStyleBackColor = true;
            this.btnEnregistrer.Click += new System.EventHandler(this.btnEnregistrer_Click);
            // 
            // lblError
            // 
            this.lblError.AutoSize = true;
            this.lblError.ForeColor = System.Drawing.Color.Red;
            this.lblError.Location = new System.Drawing.Point(210, 19);
            this.lblError.Name = "lblError";
            this.lblError.Size = new System.Drawing.Size(165, 18);
            this.lblError.TabIndex = 3;
            this.lblError.Text = "#Error: folder doesn't exist";
            this.lblError.Visible = false;
            // 
            // imageListOnglet
            // 
            this.imageListOnglet.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListOnglet.ImageStream")));
            this.imageListOnglet.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(255)))), ((int)(((byte)(64)))));
            this.imageListOnglet.Images.SetKeyName(0, "Iconimagephotographe.png");
            // 
            // lblPrintTicketLogo
            // 
            this.lblPrintTicketLogo.AutoSize = true;
            this.lblPrintTicketLogo.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPrintTicketLogo.Location = new System.Drawing.Point(16, 160);
            this.lblPrintTicketLogo.Name = "lblPrintTicketLogo";
            this.lblPrintTicketLogo.Size = new System.Drawing.Size(142, 18);
            this.lblPrintTicketLogo.TabIndex = 13;
            this.lblPrintTicketLogo.Text = "#Logo for kiosk prints";
            // 
            // btnPrintTicketLogo
            // 
            this.btnPrintTicketLogo.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPrintTicketLogo.Location = new System.Drawing.Point(634, 157);
            this.btnPrintTicketLogo.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnPrintTicketLogo.Name = "btnPrintTicketLogo";
            this.btnPrintTicketLogo.Size = new System.Drawing.Size(121, 23);
            this.btnPrintTicketLogo.TabIndex = 14;
            this.btnPrintTicketLogo.Text = "#Select Logo";
            this.btnPrintTicketLogo.UseVisualStyleBackColor = true;
            this.btnPrintTicketLogo.Click += new System.EventHandler(this.btnPrintTicketLogo_Click);
            // 
            // txtPrintTicketLogo
            // 
            this.txtPrintTicketLogo.Location = new System.Drawing.Point(206, 157);
            this.txtPrintTicketLogo.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtPrintTicketLogo.Name = "txtPrintTicketLogo";
            this.txtPrintTicketLogo.Size = new System.Drawing.Size(422, 23);
            this.txtPrintTicketLogo.TabIndex = 15;
            this.txtPrintTicketLogo.TextChanged += new System.EventHandler(this.txtPrintTicketLogo_TextChanged);
            this.txtPrintTicketLogo.Enter += new System.EventHandler(this.txtPrintTicketLogo_Enter);
            this.txtPrintTicketLogo.Leave += new System.EventHandler(this.txtGalleryCoeff_Leave);
            // 
            // lblErrorLogo
            // 
            this.lblErrorLogo.AutoSize = true;
            this.lblErrorLogo.ForeColor = System.Drawing.Color.Red;
            this.lblErrorLogo.Location = new System.Drawing.Point(361, 138);
            this.lblErrorLogo.Name = "lblErrorLogo";
            this.lblErrorLogo.Size = new System.Drawing.Size(155, 18);
            this.lblErrorLogo.TabIndex = 16;
            this.lblErrorLogo.Text = "#Error: logo doesn't exist";
            this.lblErrorLogo.Visible = false;
            // 
            // openLogoDialog
            // 
            this.openLogoDialog.DefaultExt = "png";
            this.openLogoDialog.Filter = "Images|*.png;*.jpg";
            // 
            // FrmPrefeBorne
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(835, 565);
            this.Controls.Add(this.tbcBornes);
            this.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.Name = "FrmPrefeBorne";
            this.Text = "Form1";
            this.Load += new System.EventHandler(this.FrmPrefeBorne_Load);
            this.tbcBornes.ResumeLayout(false);
            this.tbpFolderImg.ResumeLayout(false);
            this.tbpFolderImg.PerformLayout();
            this.gpbKioskDirectPrinting.ResumeLayout(false);
            this.gpbKioskDirectPrinting.PerformLayout();
            this.gpbKioskOrderNaming.ResumeLayout(false);
            this.gpbKioskOrderNaming.PerformLayout();
            this.gpbImagesRootFolder.ResumeLayout(false);
            this.gpbImagesRootFolder.PerformLayout();
            this.stsDescription.ResumeLayout(false);
            this.stsDescription.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TabControl tbcBornes;
        private System.Windows.Forms.TabPage tbpFolderImg;
        private System.Windows.Forms.FolderBrowserDialog fbdBorneFolder;
        private System.Windows.Forms.Button btnImgRootFolder;
        private System.Windows.Forms.Label lblRoootFolder;
        private System.Windows.Forms.TextBox txtImagesRootFolder;
        private System.Windows.Forms.Button btnEnregistrer;
        private System.Windows.Forms.TextBox txtServiceIntervalle;
        private System.Windows.Forms.Label lblServiceIntervalle;
        private System.Windows.Forms.StatusStrip stsDescription;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelDescription;
        private System.Windows.Forms.Label lblGalleryCoeff;
        private System.Windows.Forms.TextBox txtGalleryCoeff;
        private System.Windows.Forms.Label lblMultiplicateur;
        private System.Windows.Forms.Label lblError;
        private System.Windows.Forms.ImageList imageListOnglet;
        private System.Windows.Forms.GroupBox gpbImagesRootFolder;
        private System.Windows.Forms.GroupBox gpbKioskOrderNaming;
        private System.Windows.Forms.RadioButton rbtnKioskOrderNamingModeOrder;
        private System.Windows.Forms.RadioButton rbtnKioskOrderNamingModeClassic;
        private System.Windows.Forms.GroupBox gpbKioskDirectPrinting;
        private System.Windows.Forms.Label lblPwdDirectPrinting;
        private System.Windows.Forms.TextBox txtPwdDirectPrinting;
        private System.Windows.Forms.Button btnPrintTicketLogo;
        private System.Windows.Forms.TextBox txtPrintTicketLogo;
        private System.Windows.Forms.Label lblPrintTicketLogo;
        private System.Windows.Forms.Label lblErrorLogo;
        private System.Windows.Forms.OpenFileDialog openLogoDialog;
    }
}
