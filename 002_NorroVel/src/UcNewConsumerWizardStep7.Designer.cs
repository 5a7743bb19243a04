namespace NorroVel
{
    partial class UcNewConsumerWizardStep7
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

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitle = new System.Windows.Forms.Label();
            this.btnPrecedent = new System.Windows.Forms.Button();
            this.btnTerminer = new System.Windows.Forms.Button();
            this.lblCalibration = new System.Windows.Forms.Label();
            this.pgbBurn = new System.Windows.Forms.ProgressBar();
            this.lblProgression = new System.Windows.Forms.Label();
            this.btnParcourirCalibration = new System.Windows.Forms.Button();
            this.txtCalibration = new System.Windows.Forms.TextBox();
            this.btnParcourirBandeau = new System.Windows.Forms.Button();
            this.txtBandeau = new System.Windows.Forms.TextBox();
            this.lblBandeau = new System.Windows.Forms.Label();
            this.btnCD = new System.Windows.Forms.Button();
            this.btnUSB = new System.Windows.Forms.Button();
            this.lblLangue = new System.Windows.Forms.Label();
            this.cboLangue = new System.Windows.Forms.ComboBox();
            this.lblGraveur = new System.Windows.Forms.Label();
            this.cboGraveur = new System.Windows.Forms.ComboBox();
            this.rdoOui = new System.Windows.Forms.RadioButton();
            this.rdoNon = new System.Windows.Forms.RadioButton();
            this.lblEjection = new System.Windows.Forms.Label();
            this.ofdImage = new System.Windows.Forms.OpenFileDialog();
            this.bgWorker = new System.ComponentModel.BackgroundWorker();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Trebuchet MS", 14.25F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
            this.lblTitle.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.lblTitle.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblTitle.Location = new System.Drawing.Point(3, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(290, 24);
            this.lblTitle.TabIndex = 12;
            this.lblTitle.Text = "#Etape 7 / 7 : CD d'installation";
            // 
            // btnPrecedent
            // 
            this.btnPrecedent.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnPrecedent.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnPrecedent.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnPrecedent.Location = new System.Drawing.Point(479, 574);
            this.btnPrecedent.Name = "btnPrecedent";
            this.btnPrecedent.Size = new System.Drawing.Size(75, 23);
            this.btnPrecedent.TabIndex = 25;
            this.btnPrecedent.Text = "#Précédent";
            this.btnPrecedent.UseVisualStyleBackColor = true;
            this.btnPrecedent.Click += new System.EventHandler(this.btnPrecedent_Click);
            // 
            // btnTerminer
            // 
            this.btnTerminer.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnTerminer.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnTerminer.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnTerminer.Location = new System.Drawing.Point(722, 574);
            this.btnTerminer.Name = "btnTerminer";
            this.btnTerminer.Size = new System.Drawing.Size(75, 23);
            this.btnTerminer.TabIndex = 24;
            this.btnTerminer.Text = "#Terminer";
            this.btnTerminer.UseVisualStyleBackColor = true;
            this.btnTerminer.Click += new System.EventHandler(this.btnTerminer_Click);
            // 
            // lblCalibration
            // 
            this.lblCalibration.AutoSize = true;
            this.lblCalibration.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCalibration.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblCalibration.Location = new System.Drawing.Point(3, 65);
            this.lblCalibration.Name = "lblCalibration";
            this.lblCalibration.Size = new System.Drawing.Size(236, 18);
            this.lblCalibration.TabIndex = 26;
            this.lblCalibration.Text = "#Sélectionnez l'image de calibration.";
            // 
            // pgbBurn
            // 
            this.pgbBurn.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.pgbBurn.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pgbBurn.Location = new System.Drawing.Point(39, 536);
            this.pgbBurn.Name = "pgbBurn";
            this.pgbBurn.Size = new System.Drawing.Size(720, 23);
            this.pgbBurn.Step = 1;
            this.pgbBurn.TabIndex = 32;
            // 
            // lblProgression
            // 
            this.lblProgression.AutoSize = true;
            this.lblProgression.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblProgression.Location = new System.Drawing.Point(3, 503);
            this.lblProgression.Name = "lblProgression";
            this.lblProgression.Size = new System.Drawing.Size(283, 18);
            this.lblProgression.TabIndex = 31;
            this.lblProgression.Text = "#Progression de la création du CD d'installation";
            // 
            // btnParcourirCalibration
            // 
            this.btnParcourirCalibration.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnParcourirCalibration.Location = new System.Drawing.Point(641, 94);
            this.btnParcourirCalibration.Name = "btnParcourirCalibration";
            this.btnParcourirCalibration.Size = new System.Drawing.Size(75, 23);
            this.btnParcourirCalibration.TabIndex = 34;
            this.btnParcourirCalibration.Text = "#Parcourir...";
            this.btnParcourirCalibration.UseVisualStyleBackColor = true;
            this.btnParcourirCalibration.Click += new System.EventHandler(this.btnParcourirCalibration_Click);
            // 
            // txtCalibration
            // 
            this.txtCalibration.Enabled = false;
            this.txtCalibration.Location = new System.Drawing.Point(96, 94);
            this.txtCalibration.Name = "txtCalibration";
            this.txtCalibration.Size = new System.Drawing.Size(539, 23);
            this.txtCalibration.TabIndex = 33;
            this.txtCalibration.TextChanged += new System.EventHandler(this.txtCalibration_TextChanged);
            // 
            // btnParcourirBandeau
            // 
            this.btnParcourirBandeau.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnParcourirBandeau.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnParcourirBandeau.Location = new System.Drawing.Point(641, 174);
            this.btnParcourirBandeau.Name = "btnParcourirBandeau";
            this.btnParcourirBandeau.Size = new System.Drawing.Size(75, 23);
            this.btnParcourirBandeau.TabIndex = 37;
            this.btnParcourirBandeau.Text = "#Parcourir...";
            this.btnParcourirBandeau.UseVisualStyleBackColor = true;
            this.btnParcourirBandeau.Click += new System.EventHandler(this.btnParcourirBandeau_Click);
            // 
            // txtBandeau
            // 
            this.txtBandeau.Enabled = false;
            this.txtBandeau.Location = new System.Drawing.Point(96, 174);
            this.txtBandeau.Name = "txtBandeau";
            this.txtBandeau.Size = new System.Drawing.Size(539, 23);
            this.txtBandeau.TabIndex = 36;
            this.txtBandeau.TextChanged += new System.EventHandler(this.txtBandeau_TextChanged);
            // 
            // lblBandeau
            // 
            this.lblBandeau.AutoSize = true;
            this.lblBandeau.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBandeau.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblBandeau.Location = new System.Drawing.Point(3, 145);
            this.lblBandeau.Name = "lblBandeau";
            this.lblBandeau.Size = new System.Drawing.Size(199, 18);
            this.lblBandeau.TabIndex = 35;
            this.lblBandeau.Text = "#Sélectionnez le bandeau JPG.";
            // 
            // btnCD
            // 
            this.btnCD.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnCD.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnCD.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnCD.Location = new System.Drawing.Point(641, 574);
            this.btnCD.Name = "btnCD";
            this.btnCD.Size = new System.Drawing.Size(75, 23);
            this.btnCD.TabIndex = 38;
            this.btnCD.Text = "#CD-ROM";
            this.btnCD.UseVisualStyleBackColor = true;
            this.btnCD.Click += new System.EventHandler(this.btnCD_Click);
            // 
            // btnUSB
            // 
            this.btnUSB.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnUSB.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnUSB.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnUSB.Location = new System.Drawing.Point(560, 574);
            this.btnUSB.Name = "btnUSB";
            this.btnUSB.Size = new System.Drawing.Size(75, 23);
            this.btnUSB.TabIndex = 39;
            this.btnUSB.Text = "#USB";
            this.btnUSB.UseVisualStyleBackColor = true;
            this.btnUSB.Click += new System.EventHandler(this.btnUSB_Click);
            // 
            // lblLangue
            // 
            this.lblLangue.AutoSize = true;
            this.lblLangue.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblLangue.Location = new System.Drawing.Point(3, 226);
            this.lblLangue.Name = "lblLangue";
            this.lblLangue.Size = new System.Drawing.Size(219, 18);
            this.lblLangue.TabIndex = 40;
            this.lblLangue.Text = "#Sélectionnez le langage du logiciel.";
            // 
            // cboLangue
            // 
            this.cboLangue.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboLangue.FormattingEnabled = true;
            this.cboLangue.Location = new System.Drawing.Point(97, 255);
            this.cboLangue.Name = "cboLangue";
            this.cboLangue.Size = new System.Drawing.Size(379, 26);
            this.cboLangue.TabIndex = 41;
            this.cboLangue.SelectedIndexChanged += new System.EventHandler(this.cboLangue_SelectedIndexChanged);
            // 
            // lblGraveur
            // 
            this.lblGraveur.AutoSize = true;
            this.lblGraveur.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblGraveur.Location = new System.Drawing.Point(3, 302);
            this.lblGraveur.Name = "lblGraveur";
            this.lblGraveur.Size = new System.Drawing.Size(160, 18);
            this.lblGraveur.TabIndex = 42;
            this.lblGraveur.Text = "#Sélectionnez un graveur.";
            // 
            // cboGraveur
            // 
            this.cboGraveur.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboGraveur.FormattingEnabled = true;
            this.cboGraveur.Location = new System.Drawing.Point(96, 331);
            this.cboGraveur.Name = "cboGraveur";
            this.cboGraveur.Size = new System.Drawing.Size(379, 26);
            this.cboGraveur.TabIndex = 43;
            this.cboGraveur.SelectedIndexChanged += new System.EventHandler(this.cboGraveur_SelectedIndexChanged);
            // 
            // rdoOui
            // 
            this.rdoOui.AutoSize = true;
            this.rdoOui.Checked = true;
            this.rdoOui.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rdoOui.Location = new System.Drawing.Point(349, 408);
            this.rdoOui.Name = "rdoOui";
            this.rdoOui.Size = new System.Drawing.Size(53, 22);
            this.rdoOui.TabIndex = 46;
            this.rdoOui.TabStop = true;
            this.rdoOui.Text = "#Oui";
            this.rdoOui.UseVisualStyleBackColor = true;
            this.rdoOui.CheckedChanged += new System.EventHandler(this.rdoOui_CheckedChanged);
            // 
            // rdoNon
            // 
            this.rdoNon.AutoSize = true;
            this.rdoNon.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rdoNon.Location = new System.Drawing.Point(258, 408);
            this.rdoNon.Name = "rdoNon";
            this.rdoNon.Size = new System.Drawing.Size(55, 22);
            this.rdoNon.TabIndex = 45;
            this.rdoNon.Text = "#Non";
            this.rdoNon.UseVisualStyleBackColor = true;
            // 
            // lblEjection
            // 
            this.lblEjection.AutoSize = true;
            this.lblEjection.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblEjection.Location = new System.Drawing.Point(4, 378);
            this.lblEjection.Name = "lblEjection";
            this.lblEjection.Size = new System.Drawing.Size(453, 18);
            this.lblEjection.TabIndex = 44;
            this.lblEjection.Text = "#Voulez-vous que le CD soit éjecté automatiquement à la fin de la gravure ?";
            // 
            // ofdImage
            // 
            this.ofdImage.Filter = "JPG Image|*.jpg";
            // 
            // bgWorker
            // 
            this.bgWorker.WorkerReportsProgress = true;
            this.bgWorker.WorkerSupportsCancellation = true;
            this.bgWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgWorker_DoWork);
            this.bgWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgWorker_RunWorkerCompleted);
            this.bgWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgWorker_ProgressChanged);
            // 
            // UcNewConsumerWizardStep7
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.rdoOui);
            this.Controls.Add(this.rdoNon);
            this.Controls.Add(this.lblEjection);
            this.Controls.Add(this.cboGraveur);
            this.Controls.Add(this.lblGraveur);
            this.Controls.Add(this.cboLangue);
            this.Controls.Add(this.lblLangue);
            this.Controls.Add(this.btnUSB);
            this.Controls.Add(this.btnCD);
            this.Controls.Add(this.btnParcourirBandeau);
            this.Controls.Add(this.txtBandeau);
            this.Controls.Add(this.lblBandeau);
            this.Controls.Add(this.btnParcourirCalibration);
            this.Controls.Add(this.txtCalibration);
            this.Controls.Add(this.pgbBurn);
            this.Controls.Add(this.lblProgression);
            this.Controls.Add(this.lblCalibration);
            this.Controls.Add(this.btnPrecedent);
            this.Controls.Add(this.btnTerminer);
            this.Controls.Add(this.lblTitle);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "UcNewConsumerWizardStep7";
            this.Size = new System.Drawing.Size(800, 600);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Button btnPrecedent;
        private System.Windows.Forms.Button btnTerminer;
        private System.Windows.Forms.Label lblCalibration;
        private System.Windows.Forms.ProgressBar pgbBurn;
        private System.Windows.Forms.Label lblProgression;
        private System.Windows.Forms.Button btnParcourirCalibration;
        private System.Windows.Forms.TextBox txtCalibration;
        private System.Windows.Forms.Button btnParcourirBandeau;
        private System.Windows.Forms.TextBox txtBandeau;
        private System.Windows.Forms.Label lblBandeau;
        private System.Windows.Forms.Button btnCD;
        private System.Windows.Forms.Button btnUSB;
        private System.Windows.Forms.Label lblLangue;
        private System.Windows.Forms.ComboBox cboLangue;
        private System.Windows.Forms.Label lblGraveur;
        private System.Windows.Forms.ComboBox cboGraveur;
        private System.Windows.Forms.RadioButton rdoOui;
        private System.Windows.Forms.RadioButton rdoNon;
        private System.Windows.Forms.Label lblEjection;
        private System.Windows.Forms.OpenFileDialog ofdImage;
        private System.ComponentModel.BackgroundWorker bgWorker;
    }
}
