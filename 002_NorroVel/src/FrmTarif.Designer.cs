namespace NorroVel
{
    partial class FrmTarif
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmTarif));
            this.txtMontantTarif = new System.Windows.Forms.TextBox();
            this.lblMontantTarif = new System.Windows.Forms.Label();
            this.txtQuantiteMaxi = new System.Windows.Forms.TextBox();
            this.lblIntervalleMaxiTarif = new System.Windows.Forms.Label();
            this.btnAnnuler = new System.Windows.Forms.Button();
            this.btnValider = new System.Windows.Forms.Button();
            this.txtQuantiteMini = new System.Windows.Forms.TextBox();
            this.lblIntervalleMiniTarif = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // txtMontantTarif
            // 
            this.txtMontantTarif.Location = new System.Drawing.Point(202, 121);
            this.txtMontantTarif.MaxLength = 8;
            this.txtMontantTarif.Name = "txtMontantTarif";
            this.txtMontantTarif.Size = new System.Drawing.Size(58, 20);
            this.txtMontantTarif.TabIndex = 5;
            this.txtMontantTarif.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtMontantTarif.Leave += new System.EventHandler(this.txtMontantTarif_Leave);
            this.txtMontantTarif.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txt_KeyUp);
            this.txtMontantTarif.TextChanged += new System.EventHandler(this.txtMontantTarif_TextChanged);
            // 
            // lblMontantTarif
            // 
            this.lblMontantTarif.AutoSize = true;
            this.lblMontantTarif.BackColor = System.Drawing.Color.Transparent;
            this.lblMontantTarif.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblMontantTarif.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblMontantTarif.Location = new System.Drawing.Point(45, 121);
            this.lblMontantTarif.Name = "lblMontantTarif";
            this.lblMontantTarif.Size = new System.Drawing.Size(66, 18);
            this.lblMontantTarif.TabIndex = 4;
            this.lblMontantTarif.Text = "#Montant";
            // 
            // txtQuantiteMaxi
            // 
            this.txtQuantiteMaxi.Location = new System.Drawing.Point(202, 84);
            this.txtQuantiteMaxi.MaxLength = 4;
            this.txtQuantiteMaxi.Name = "txtQuantiteMaxi";
            this.txtQuantiteMaxi.Size = new System.Drawing.Size(58, 20);
            this.txtQuantiteMaxi.TabIndex = 3;
            this.txtQuantiteMaxi.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtQuantiteMaxi.Leave += new System.EventHandler(this.txtQuantiteMaxi_Leave);
            this.txtQuantiteMaxi.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txt_KeyUp);
            this.txtQuantiteMaxi.TextChanged += new System.EventHandler(this.txtQuantiteMaxi_TextChanged);
            // 
            // lblIntervalleMaxiTarif
            // 
            this.lblIntervalleMaxiTarif.AutoSize = true;
            this.lblIntervalleMaxiTarif.BackColor = System.Drawing.Color.Transparent;
            this.lblIntervalleMaxiTarif.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblIntervalleMaxiTarif.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblIntervalleMaxiTarif.Location = new System.Drawing.Point(45, 84);
            this.lblIntervalleMaxiTarif.Name = "lblIntervalleMaxiTarif";
            this.lblIntervalleMaxiTarif.Size = new System.Drawing.Size(131, 18);
            this.lblIntervalleMaxiTarif.TabIndex = 2;
            this.lblIntervalleMaxiTarif.Text = "#Quantité maximale";
            // 
            // btnAnnuler
            // 
            this.btnAnnuler.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAnnuler.BackColor = System.Drawing.Color.Transparent;
            this.btnAnnuler.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnAnnuler.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnAnnuler.Location = new System.Drawing.Point(144, 203);
            this.btnAnnuler.Name = "btnAnnuler";
            this.btnAnnuler.Size = new System.Drawing.Size(75, 23);
            this.btnAnnuler.TabIndex = 7;
            this.btnAnnuler.Text = "#Annuler";
            this.btnAnnuler.UseVisualStyleBackColor = false;
            this.btnAnnuler.Click += new System.EventHandler(this.btnAnnuler_Click);
            // 
            // btnValider
            // 
            this.btnValider.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnValider.BackColor = System.Drawing.Color.Transparent;
            this.btnValider.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnValider.Location = new System.Drawing.Point(225, 203);
            this.btnValider.Name = "btnValider";
            this.btnValider.Size = new System.Drawing.Size(75, 23);
            this.btnValider.TabIndex = 6;
            this.btnValider.Text = "#Valider";
            this.btnValider.UseVisualStyleBackColor = false;
            this.btnValider.Click += new System.EventHandler(this.btnValider_Click);
            // 
            // txtQuantiteMini
            // 
            this.txtQuantiteMini.Location = new System.Drawing.Point(202, 47);
            this.txtQuantiteMini.MaxLength = 4;
            this.txtQuantiteMini.Name = "txtQuantiteMini";
            this.txtQuantiteMini.Size = new System.Drawing.Size(58, 20);
            this.txtQuantiteMini.TabIndex = 1;
            this.txtQuantiteMini.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtQuantiteMini.Leave += new System.EventHandler(this.txtQuantiteMini_Leave);
            this.txtQuantiteMini.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txt_KeyUp);
            this.txtQuantiteMini.TextChanged += new System.EventHandler(this.txtQuantiteMini_TextChanged);
            // 
            // lblIntervalleMiniTarif
            // 
            this.lblIntervalleMiniTarif.AutoSize = true;
            this.lblIntervalleMiniTarif.BackColor = System.Drawing.Color.Transparent;
            this.lblIntervalleMiniTarif.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblIntervalleMiniTarif.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblIntervalleMiniTarif.Location = new System.Drawing.Point(45, 47);
            this.lblIntervalleMiniTarif.Name = "lblIntervalleMiniTarif";
            this.lblIntervalleMiniTarif.Size = new System.Drawing.Size(129, 18);
            this.lblIntervalleMiniTarif.TabIndex = 0;
            this.lblIntervalleMiniTarif.Text = "#Quantité minimale";
            // 
            // FrmTarif
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(312, 238);
            this.Controls.Add(this.txtMontantTarif);
            this.Controls.Add(this.lblMontantTarif);
            this.Controls.Add(this.txtQuantiteMaxi);
            this.Controls.Add(this.lblIntervalleMaxiTarif);
            this.Controls.Add(this.btnAnnuler);
            this.Controls.Add(this.btnValider);
            this.Controls.Add(this.txtQuantiteMini);
            this.Controls.Add(this.lblIntervalleMiniTarif);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmTarif";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "#Création d'un tarif";
            this.Load += new System.EventHandler(this.FrmTarif_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TextBox txtMontantTarif;
        private System.Windows.Forms.Label lblMontantTarif;
        private System.Windows.Forms.TextBox txtQuantiteMaxi;
        private System.Windows.Forms.Label lblIntervalleMaxiTarif;
        private System.Windows.Forms.Button btnAnnuler;
        private System.Windows.Forms.Button btnValider;
        private System.Windows.Forms.TextBox txtQuantiteMini;
        private System.Windows.Forms.Label lblIntervalleMiniTarif;
    }
}
