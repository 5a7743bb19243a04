namespace NorroVel
{
    partial class FrmChannel
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button btnAnnuler;
        private System.Windows.Forms.Button btnValider;
        private System.Windows.Forms.TextBox txtTxCompressionChannel;
        private System.Windows.Forms.TextBox txtTxResizeChannel;
        private System.Windows.Forms.TextBox txtLongueurChannel;
        private System.Windows.Forms.TextBox txtNumChannel;
        private System.Windows.Forms.Label lblTxCompressionChannel;
        private System.Windows.Forms.Label lblTxResizeChannel;
        private System.Windows.Forms.Label lblLongueurChannel;
        private System.Windows.Forms.Label lblLargeurChannel;
        private System.Windows.Forms.Label lblNumChannel;
        private System.Windows.Forms.ComboBox cboLargeurChannel;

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
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmChannel));
            this.btnAnnuler = new System.Windows.Forms.Button();
            this.btnValider = new System.Windows.Forms.Button();
            this.txtTxCompressionChannel = new System.Windows.Forms.TextBox();
            this.txtTxResizeChannel = new System.Windows.Forms.TextBox();
            this.txtLongueurChannel = new System.Windows.Forms.TextBox();
            this.txtNumChannel = new System.Windows.Forms.TextBox();
            this.lblTxCompressionChannel = new System.Windows.Forms.Label();
            this.lblTxResizeChannel = new System.Windows.Forms.Label();
            this.lblLongueurChannel = new System.Windows.Forms.Label();
            this.lblLargeurChannel = new System.Windows.Forms.Label();
            this.lblNumChannel = new System.Windows.Forms.Label();
            this.cboLargeurChannel = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // btnAnnuler
            // 
            this.btnAnnuler.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAnnuler.BackColor = System.Drawing.Color.Transparent;
            this.btnAnnuler.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnAnnuler.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnAnnuler.Location = new System.Drawing.Point(185, 282);
            this.btnAnnuler.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnAnnuler.Name = "btnAnnuler";
            this.btnAnnuler.Size = new System.Drawing.Size(87, 23);
            this.btnAnnuler.TabIndex = 11;
            this.btnAnnuler.Text = "#Annuler";
            this.btnAnnuler.UseVisualStyleBackColor = false;
            this.btnAnnuler.Click += new System.EventHandler(this.btnAnnuler_Click);
            // 
            // btnValider
            // 
            this.btnValider.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnValider.BackColor = System.Drawing.Color.Transparent;
            this.btnValider.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnValider.Location = new System.Drawing.Point(279, 282);
            this.btnValider.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnValider.Name = "btnValider";
            this.btnValider.Size = new System.Drawing.Size(87, 23);
            this.btnValider.TabIndex = 10;
            this.btnValider.Text = "#Valider";
            this.btnValider.UseVisualStyleBackColor = false;
            this.btnValider.Click += new System.EventHandler(this.btnValider_Click);
            // 
            // txtTxCompressionChannel
            // 
            this.txtTxCompressionChannel.Location = new System.Drawing.Point(262, 210);
            this.txtTxCompressionChannel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtTxCompressionChannel.MaxLength = 6;
            this.txtTxCompressionChannel.Name = "txtTxCompressionChannel";
            this.txtTxCompressionChannel.Size = new System.Drawing.Size(67, 23);
            this.txtTxCompressionChannel.TabIndex = 9;
            this.txtTxCompressionChannel.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtTxCompressionChannel.Leave += new System.EventHandler(this.txtTxCompressionChannel_Leave);
            this.txtTxCompressionChannel.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txt_KeyUp);
            this.txtTxCompressionChannel.Validating += new System.ComponentModel.CancelEventHandler(this.txtTxCompressionChannel_Validating);
            this.txtTxCompressionChannel.TextChanged += new System.EventHandler(this.txtTxCompressionChannel_TextChanged);
            // 
            // txtTxResizeChannel
            // 
            this.txtTxResizeChannel.Location = new System.Drawing.Point(262, 174);
            this.txtTxResizeChannel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtTxResizeChannel.MaxLength = 6;
            this.txtTxResizeChannel.Name = "txtTxResizeChannel";
            this.txtTxResizeChannel.Size = new System.Drawing.Size(67, 23);
            this.txtTxResizeChannel.TabIndex = 7;
            this.txtTxResizeChannel.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtTxResizeChannel.Leave += new System.EventHandler(this.txtTxResizeChannel_Leave);
            this.txtTxResizeChannel.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txt_KeyUp);
            this.txtTxResizeChannel.Validating += new System.ComponentModel.CancelEventHandler(this.txtTxResizeChannel_Validating);
            this.txtTxResizeChannel.TextChanged += new System.EventHandler(this.txtTxResizeChannel_TextChanged);
            // 
            // txtLongueurChannel
            // 
            this.txtLongueurChannel.Location = new System.Drawing.Point(262, 138);
            this.txtLongueurChannel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtLongueurChannel.MaxLength = 4;
            this.txtLongueurChannel.Name = "txtLongueurChannel";
            this.txtLongueurChannel.Size = new System.Drawing.Size(67, 23);
            this.txtLongueurChannel.TabIndex = 5;
            this.txtLongueurChannel.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtLongueurChannel.Leave += new System.EventHandler(this.txtLongueurChannel_Leave);
            this.txtLongueurChannel.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txt_KeyUp);
            this.txtLongueurChannel.TextChanged += new System.EventHandler(this.txtLongueurChannel_TextChanged);
            // 
            // txtNumChannel
            // 
            this.txtNumChannel.Location = new System.Drawing.Point(262, 66);
            this.txtNumChannel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtNumChannel.MaxLength = 3;
            this.txtNumChannel.Name = "txtNumChannel";
            this.txtNumChannel.Size = new System.Drawing.Size(67, 23);
            this.txtNumChannel.TabIndex = 1;
            this.txtNumChannel.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtNumChannel.Leave += new System.EventHandler(this.txtNumChannel_Leave);
            this.txtNumChannel.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txt_KeyUp);
            this.txtNumChannel.TextChanged += new System.EventHandler(this.txtNumChannel_TextChanged);
            // 
            // lblTxCompressionChannel
            // 
            this.lblTxCompressionChannel.AutoSize = true;
            this.lblTxCompressionChannel.BackColor = System.Drawing.Color.Transparent;
            this.lblTxCompressionChannel.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblTxCompressionChannel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblTxCompressionChannel.Location = new System.Drawing.Point(43, 210);
            this.lblTxCompressionChannel.Name = "lblTxCompressionChannel";
            this.lblTxCompressionChannel.Size = new System.Drawing.Size(146, 18);
            this.lblTxCompressionChannel.TabIndex = 8;
            this.lblTxCompressionChannel.Text = "#Taux de compression";
            // 
            // lblTxResizeChannel
            // 
            this.lblTxResizeChannel.AutoSize = true;
            this.lblTxResizeChannel.BackColor = System.Drawing.Color.Transparent;
            this.lblTxResizeChannel.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblTxResizeChannel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblTxResizeChannel.Location = new System.Drawing.Point(43, 174);
            this.lblTxResizeChannel.Name = "lblTxResizeChannel";
            this.lblTxResizeChannel.Size = new System.Drawing.Size(106, 18);
            this.lblTxResizeChannel.TabIndex = 6;
            this.lblTxResizeChannel.Text = "#Taux de resize";
            // 
            // lblLongueurChannel
            // 
            this.lblLongueurChannel.AutoSize = true;
            this.lblLongueurChannel.BackColor = System.Drawing.Color.Transparent;
            this.lblLongueurChannel.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblLongueurChannel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblLongueurChannel.Location = new System.Drawing.Point(43, 138);
            this.lblLongueurChannel.Name = "lblLongueurChannel";
            this.lblLongueurChannel.Size = new System.Drawing.Size(74, 18);
            this.lblLongueurChannel.TabIndex = 4;
            this.lblLongueurChannel.Text = "#Longueur";
            // 
            // lblLargeurChannel
            // 
            this.lblLargeurChannel.AutoSize = true;
            this.lblLargeurChannel.BackColor = System.Drawing.Color.Transparent;
            this.lblLargeurChannel.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblLargeurChannel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblLargeurChannel.Location = new System.Drawing.Point(43, 102);
            this.lblLargeurChannel.Name = "lblLargeurChannel";
            this.lblLargeurChannel.Size = new System.Drawing.Size(64, 18);
            this.lblLargeurChannel.TabIndex = 2;
            this.lblLargeurChannel.Text = "#Largeur";
            // 
            // lblNumChannel
            // 
            this.lblNumChannel.AutoSize = true;
            this.lblNumChannel.BackColor = System.Drawing.Color.Transparent;
            this.lblNumChannel.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblNumChannel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblNumChannel.Location = new System.Drawing.Point(43, 66);
            this.lblNumChannel.Name = "lblNumChannel";
            this.lblNumChannel.Size = new System.Drawing.Size(64, 18);
            this.lblNumChannel.TabIndex = 0;
            this.lblNumChannel.Text = "#Numéro";
            // 
            // cboLargeurChannel
            // 
            this.cboLargeurChannel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboLargeurChannel.FormatString = "N0";
            this.cboLargeurChannel.FormattingEnabled = true;
            this.cboLargeurChannel.Items.AddRange(new object[] {
            "102",
            "152",
            "202",
            "302"});
            this.cboLargeurChannel.Location = new System.Drawing.Point(262, 99);
            this.cboLargeurChannel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cboLargeurChannel.Name = "cboLargeurChannel";
            this.cboLargeurChannel.Size = new System.Drawing.Size(67, 26);
            this.cboLargeurChannel.TabIndex = 3;
            this.cboLargeurChannel.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txt_KeyUp);
            this.cboLargeurChannel.SelectedValueChanged += new System.EventHandler(this.cboLargeurChannel_SelectedValueChanged);
            // 
            // FrmChannel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(378, 318);
            this.Controls.Add(this.cboLargeurChannel);
            this.Controls.Add(this.btnAnnuler);
            this.Controls.Add(this.btnValider);
            this.Controls.Add(this.txtTxCompressionChannel);
            this.Controls.Add(this.txtTxResizeChannel);
            this.Controls.Add(this.txtLongueurChannel);
            this.Controls.Add(this.txtNumChannel);
            this.Controls.Add(this.lblTxCompressionChannel);
            this.Controls.Add(this.lblTxResizeChannel);
            this.Controls.Add(this.lblLongueurChannel);
            this.Controls.Add(this.lblLargeurChannel);
            this.Controls.Add(this.lblNumChannel);
            this.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.Name = "FrmChannel";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "#Saisie d'un channel";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmChannel_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
