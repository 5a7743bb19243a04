namespace NorroVel
{
    partial class UcNewConsumerWizardRecap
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

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblNomPrenom = new System.Windows.Forms.Label();
            this.txtNomPrenom = new System.Windows.Forms.TextBox();
            this.txtEmail = new System.Windows.Forms.TextBox();
            this.lblEmail = new System.Windows.Forms.Label();
            this.btnAnnuler = new System.Windows.Forms.Button();
            this.lblTypeCompte = new System.Windows.Forms.Label();
            this.txtTelephoneCourante = new System.Windows.Forms.TextBox();
            this.lblTelephone = new System.Windows.Forms.Label();
            this.txtAdrCourante = new System.Windows.Forms.TextBox();
            this.lblAdrCourante = new System.Windows.Forms.Label();
            this.dgvTirages = new System.Windows.Forms.DataGridView();
            this.lblSoldePacks = new System.Windows.Forms.Label();
            this.txtSoldePacks = new System.Windows.Forms.TextBox();
            this.btnModifier = new System.Windows.Forms.Button();
            this.btnGraver = new System.Windows.Forms.Button();
            this.lblAdrFacturation = new System.Windows.Forms.Label();
            this.txtTelephoneFacturation = new System.Windows.Forms.TextBox();
            this.txtAdrFacturation = new System.Windows.Forms.TextBox();
            this.txtTypeCompte = new System.Windows.Forms.TextBox();
            this.txtTypeTirage = new System.Windows.Forms.TextBox();
            this.lblTypeTirage = new System.Windows.Forms.Label();
            this.colObject = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colType = new System.Windows.Forms.DataGridViewImageColumn();
            this.colChoix = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colTirage = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTarif = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTirages)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Trebuchet MS", 14.25F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
            this.lblTitle.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.lblTitle.Location = new System.Drawing.Point(3, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(138, 24);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "#Récapitulatif";
            // 
            // lblNomPrenom
            // 
            this.lblNomPrenom.AutoSize = true;
            this.lblNomPrenom.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNomPrenom.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblNomPrenom.Location = new System.Drawing.Point(0, 74);
            this.lblNomPrenom.Name = "lblNomPrenom";
            this.lblNomPrenom.Size = new System.Drawing.Size(89, 18);
            this.lblNomPrenom.TabIndex = 4;
            this.lblNomPrenom.Text = "#Nom Prénom";
            // 
            // txtNomPrenom
            // 
            this.txtNomPrenom.BackColor = System.Drawing.SystemColors.Control;
            this.txtNomPrenom.Location = new System.Drawing.Point(131, 71);
            this.txtNomPrenom.MaxLength = 50;
            this.txtNomPrenom.Name = "txtNomPrenom";
            this.txtNomPrenom.ReadOnly = true;
            this.txtNomPrenom.Size = new System.Drawing.Size(317, 23);
            this.txtNomPrenom.TabIndex = 5;
            // 
            // txtEmail
            // 
            this.txtEmail.BackColor = System.Drawing.SystemColors.Control;
            this.txtEmail.Location = new System.Drawing.Point(131, 108);
            this.txtEmail.MaxLength = 50;
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.ReadOnly = true;
            this.txtEmail.Size = new System.Drawing.Size(317, 23);
            this.txtEmail.TabIndex = 9;
            // 
            // lblEmail
            // 
            this.lblEmail.AutoSize = true;
            this.lblEmail.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblEmail.Location = new System.Drawing.Point(0, 111);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.Size = new System.Drawing.Size(102, 18);
            this.lblEmail.TabIndex = 8;
            this.lblEmail.Text = "#Adresse e-mail";
            // 
            // btnAnnuler
            // 
            this.btnAnnuler.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAnnuler.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnAnnuler.Location = new System.Drawing.Point(722, 574);
            this.btnAnnuler.Name = "btnAnnuler";
            this.btnAnnuler.Size = new System.Drawing.Size(75, 23);
            this.btnAnnuler.TabIndex = 10;
            this.btnAnnuler.Text = "#Annuler";
            this.btnAnnuler.UseVisualStyleBackColor = true;
            this.btnAnnuler.Click += new System.EventHandler(this.btnAnnuler_Click);
            // 
            // lblTypeCompte
            // 
            this.lblTypeCompte.AutoSize = true;
            this.lblTypeCompte.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTypeCompte.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblTypeCompte.Location = new System.Drawing.Point(0, 35);
            this.lblTypeCompte.Name = "lblTypeCompte";
            this.lblTypeCompte.Size = new System.Drawing.Size(108, 18);
            this.lblTypeCompte.TabIndex = 11;
            this.lblTypeCompte.Text = "#Type de compte";
            // 
            // txtTelephoneCourante
            // 
            this.txtTelephoneCourante.BackColor = System.Drawing.SystemColors.Control;
            this.txtTelephoneCourante.Location = new System.Drawing.Point(131, 262);
            this.txtTelephoneCourante.MaxLength = 20;
            this.txtTelephoneCourante.Name = "txtTelephoneCourante";
            this.txtTelephoneCourante.ReadOnly = true;
            this.txtTelephoneCourante.Size = new System.Drawing.Size(180, 23);
            this.txtTelephoneCourante.TabIndex = 37;
            // 
            // lblTelephone
            // 
            this.lblTelephone.AutoSize = true;
            this.lblTelephone.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTelephone.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblTelephone.Location = new System.Drawing.Point(0, 265);
            this.lblTelephone.Name = "lblTelephone";
            this.lblTelephone.Size = new System.Drawing.Size(75, 18);
            this.lblTelephone.TabIndex = 36;
            this.lblTelephone.Text = "#Téléphone";
            // 
            // txtAdrCourante
            // 
            this.txtAdrCourante.BackColor = System.Drawing.SystemColors.Control;
            this.txtAdrCourante.Location = new System.Drawing.Point(3, 170);
            this.txtAdrCourante.MaxLength = 38;
            this.txtAdrCourante.Multiline = true;
            this.txtAdrCourante.Name = "txtAdrCourante";
            this.txtAdrCourante.ReadOnly = true;
            this.txtAdrCourante.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtAdrCourante.Size = new System.Drawing.Size(308, 86);
            this.txtAdrCourante.TabIndex = 21;
            // 
            // lblAdrCourante
            // 
            this.lblAdrCourante.AutoSize = true;
            this.lblAdrCourante.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAdrCourante.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblAdrCourante.Location = new System.Drawing.Point(0, 149);
            this.lblAdrCourante.Name = "lblAdrCourante";
            this.lblAdrCourante.Size = new System.Drawing.Size(116, 18);
            this.lblAdrCourante.TabIndex = 20;
            this.lblAdrCourante.Text = "#Adresse courante";
            // 
            // dgvTirages
            // 
            this.dgvTirages.AllowUserToAddRows = false;
            this.dgvTirages.AllowUserToDeleteRows = false;
            this.dgvTirages.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(92)))), ((int)(((byte)(146)))), ((int)(((byte)(187)))));
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvTirages.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvTirages.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvTirages.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colObject,
            this.colType,
            this.colChoix,
            this.colTirage,
            this.colTarif});
            this.dgvTirages.Location = new System.Drawing.Point(3, 342);
            this.dgvTirages.Name = "dgvTirages";
            this.dgvTirages.ReadOnly = true;
            this.dgvTirages.RowTemplate.DefaultCellStyle.BackColor = System.Drawing.SystemColors.Window;
            this.dgvTirages.RowTemplate.DefaultCellStyle.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dgvTirages.RowTemplate.DefaultCellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dgvTirages.RowTemplate.DefaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            this.dgvTirages.RowTemplate.DefaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.dgvTirages.RowTemplate.DefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvTirages.Size = new System.Drawing.Size(790, 208);
            this.dgvTirages.TabIndex = 44;
            // 
            // lblSoldePacks
            // 
            this.lblSoldePacks.AutoSize = true;
            this.lblSoldePacks.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSoldePacks.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblSoldePacks.Location = new System.Drawing.Point(3, 556);
            this.lblSoldePacks.Name = "lblSoldePacks";
            this.lblSoldePacks.Size = new System.Drawing.Size(83, 18);
            this.lblSoldePacks.TabIndex = 49;
            this.lblSoldePacks.Text = "#Solde packs";
            // 
            // txtSoldePacks
            // 
            this.txtSoldePacks.BackColor = System.Drawing.SystemColors.Control;
            this.txtSoldePacks.Location = new System.Drawing.Point(131, 556);
            this.txtSoldePacks.MaxLength = 20;
            this.txtSoldePacks.Name = "txtSoldePacks";
            this.txtSoldePacks.ReadOnly = true;
            this.txtSoldePacks.Size = new System.Drawing.Size(235, 23);
            this.txtSoldePacks.TabIndex = 50;
            // 
            // btnModifier
            // 
            this.btnModifier.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnModifier.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnModifier.Location = new System.Drawing.Point(641, 574);
            this.btnModifier.Name = "btnModifier";
            this.btnModifier.Size = new System.Drawing.Size(75, 23);
            this.btnModifier.TabIndex = 51;
            this.btnModifier.Text = "#Modifier";
            this.btnModifier.UseVisualStyleBackColor = true;
            this.btnModifier.Click += new System.EventHandler(this.btnModifier_Click);
            // 
            // btnGraver
            // 
            this.btnGraver.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnGraver.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnGraver.Location = new System.Drawing.Point(560, 575);
            this.btnGraver.Name = "btnGraver";
            this.btnGraver.Size = new System.Drawing.Size(75, 23);
            this.btnGraver.TabIndex = 52;
            this.btnGraver.Text = "#Graver";
            this.btnGraver.UseVisualStyleBackColor = true;
            this.btnGraver.Click += new System.EventHandler(this.btnGraver_Click);
            // 
            // lblAdrFacturation
            // 
            this.lblAdrFacturation.AutoSize = true;
            this.lblAdrFacturation.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAdrFacturation.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblAdrFacturation.Location = new System.Drawing.Point(482, 149);
            this.lblAdrFacturation.Name = "lblAdrFacturation";
            this.lblAdrFacturation.Size = new System.Drawing.Size(148, 18);
            this.lblAdrFacturation.TabIndex = 53;
            this.lblAdrFacturation.Text = "#Adresse de facturation";
            // 
            // txtTelephoneFacturation
            // 
            this.txtTelephoneFacturation.BackColor = System.Drawing.SystemColors.Control;
            this.txtTelephoneFacturation.Location = new System.Drawing.Point(613, 262);
            this.txtTelephoneFacturation.MaxLength = 20;
            this.txtTelephoneFacturation.Name = "txtTelephoneFacturation";
            this.txtTelephoneFacturation.ReadOnly = true;
            this.txtTelephoneFacturation.Size = new System.Drawing.Size(180, 23);
            this.txtTelephoneFacturation.TabIndex = 54;
            // 
            // txtAdrFacturation
            // 
            this.txtAdrFacturation.BackColor = System.Drawing.SystemColors.Control;
            this.txtAdrFacturation.Location = new System.Drawing.Point(485, 170);
            this.txtAdrFacturation.MaxLength = 38;
            this.txtAdrFacturation.Multiline = true;
            this.txtAdrFacturation.Name = "txtAdrFacturation";
            this.txtAdrFacturation.ReadOnly = true;
            this.txtAdrFacturation.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtAdrFacturation.Size = new System.Drawing.Size(308, 86);
            this.txtAdrFacturation.TabIndex = 55;
            // 
            // txtTypeCompte
            // 
            this.txtTypeCompte.BackColor = System.Drawing.SystemColors.Control;
            this.txtTypeCompte.Location = new System.Drawing.Point(131, 32);
            this.txtTypeCompte.MaxLength = 50;
            this.txtTypeCompte.Name = "txtTypeCompte";
            this.txtTypeCompte.ReadOnly = true;
            this.txtTypeCompte.Size = new System.Drawing.Size(317, 23);
            this.txtTypeCompte.TabIndex = 58;
            // 
            // txtTypeTirage
            // 
            this.txtTypeTirage.BackColor = System.Drawing.SystemColors.Control;
            this.txtTypeTirage.Location = new System.Drawing.Point(131, 302);
            this.txtTypeTirage.MaxLength = 50;
            this.txtTypeTirage.Name = "txtTypeTirage";
            this.txtTypeTirage.ReadOnly = true;
            this.txtTypeTirage.Size = new System.Drawing.Size(317, 23);
            this.txtTypeTirage.TabIndex = 59;
            // 
            // lblTypeTirage
            // 
            this.lblTypeTirage.AutoSize = true;
            this.lblTypeTirage.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTypeTirage.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblTypeTirage.Location = new System.Drawing.Point(0, 305);
            this.lblTypeTirage.Name = "lblTypeTirage";
            this.lblTypeTirage.Size = new System.Drawing.Size(100, 18);
            this.lblTypeTirage.TabIndex = 60;
            this.lblTypeTirage.Text = "#Type de tirage";
            // 
            // colObject
            // 
            this.colObject.HeaderText = "Object";
            this.colObject.Name = "colObject";
            this.colObject.ReadOnly = true;
            this.colObject.Visible = false;
            this.colObject.Width = 5;
            // 
            // colType
            // 
            this.colType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colType.HeaderText = "#Type";
            this.colType.Image = global::NorroVel.Properties.ResourcesGraphiques.IconVide;
            this.colType.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.colType.Name = "colType";
            this.colType.ReadOnly = true;
            this.colType.Width = 49;
            // 
            // colChoix
            // 
            this.colChoix.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.NullValue = false;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.colChoix.DefaultCellStyle = dataGridViewCellStyle2;
            this.colChoix.HeaderText = "#Choix";
            this.colChoix.Name = "colChoix";
            this.colChoix.ReadOnly = true;
            this.colChoix.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colChoix.Visible = false;
            this.colChoix.Width = 54;
            // 
            // colTirage
            // 
            this.colTirage.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.colTirage.DefaultCellStyle = dataGridViewCellStyle3;
            this.colTirage.HeaderText = "#Format de tirage";
            this.colTirage.MaxInputLength = 200;
            this.colTirage.Name = "colTirage";
            this.colTirage.ReadOnly = true;
            this.colTirage.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colTarif
            // 
            this.colTarif.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.colTarif.DefaultCellStyle = dataGridViewCellStyle4;
            this.colTarif.HeaderText = "#Tarif";
            this.colTarif.MaxInputLength = 100;
            this.colTarif.Name = "colTarif";
            this.colTarif.ReadOnly = true;
            // 
            // UcNewConsumerWizardRecap
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.lblTypeTirage);
            this.Controls.Add(this.txtTypeTirage);
            this.Controls.Add(this.txtTypeCompte);
            this.Controls.Add(this.lblAdrFacturation);
            this.Controls.Add(this.txtAdrFacturation);
            this.Controls.Add(this.txtTelephoneFacturation);
            this.Controls.Add(this.btnGraver);
            this.Controls.Add(this.btnModifier);
            this.Controls.Add(this.txtSoldePacks);
            this.Controls.Add(this.lblSoldePacks);
            this.Controls.Add(this.dgvTirages);
            this.Controls.Add(this.txtTelephoneCourante);
            this.Controls.Add(this.lblTelephone);
            this.Controls.Add(this.txtAdrCourante);
            this.Controls.Add(this.lblAdrCourante);
            this.Controls.Add(this.lblTypeCompte);
            this.Controls.Add(this.btnAnnuler);
            this.Controls.Add(this.txtEmail);
            this.Controls.Add(this.lblEmail);
            this.Controls.Add(this.txtNomPrenom);
            this.Controls.Add(this.lblNomPrenom);
            this.Controls.Add(this.lblTitle);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "UcNewConsumerWizardRecap";
            this.Size = new System.Drawing.Size(800, 600);
            ((System.ComponentModel.ISupportInitialize)(this.dgvTirages)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblNomPrenom;
        private System.Windows.Forms.TextBox txtNomPrenom;
        private System.Windows.Forms.TextBox txtEmail;
        private System.Windows.Forms.Label lblEmail;
        private System.Windows.Forms.Button btnAnnuler;
        private System.Windows.Forms.Label lblTypeCompte;
        private System.Windows.Forms.TextBox txtTelephoneCourante;
        private System.Windows.Forms.Label lblTelephone;
        private System.Windows.Forms.TextBox txtAdrCourante;
        private System.Windows.Forms.Label lblAdrCourante;
        private System.Windows.Forms.DataGridView dgvTirages;
        private System.Windows.Forms.Label lblSoldePacks;
        private System.Windows.Forms.TextBox txtSoldePacks;
        private System.Windows.Forms.Button btnModifier;
        private System.Windows.Forms.Button btnGraver;
        private System.Windows.Forms.Label lblAdrFacturation;
        private System.Windows.Forms.TextBox txtTelephoneFacturation;
        private System.Windows.Forms.TextBox txtAdrFacturation;
        private System.Windows.Forms.TextBox txtTypeCompte;
        private System.Windows.Forms.TextBox txtTypeTirage;
        private System.Windows.Forms.Label lblTypeTirage;
        private System.Windows.Forms.DataGridViewTextBoxColumn colObject;
        private System.Windows.Forms.DataGridViewImageColumn colType;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colChoix;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTirage;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTarif;
    }
}
