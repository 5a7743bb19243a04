namespace NorroVel
{
    partial class UcTirageWizardStep3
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

        #region Code généré par le Concepteur de composants

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            this.lblQuestTirage = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.btnPrecedent = new System.Windows.Forms.Button();
            this.btnSuivant = new System.Windows.Forms.Button();
            this.chkPaiementPacks = new System.Windows.Forms.CheckBox();
            this.chkPaiementMagasin = new System.Windows.Forms.CheckBox();
            this.chkPaiementCB = new System.Windows.Forms.CheckBox();
            this.dgvTarifMagasin = new System.Windows.Forms.DataGridView();
            this.colModifierTarifMagasin = new System.Windows.Forms.DataGridViewImageColumn();
            this.colPlageTarifMagasin = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colMontantTarifMagasin = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSupprimerTarifMagasin = new System.Windows.Forms.DataGridViewImageColumn();
            this.dgvTarifCB = new System.Windows.Forms.DataGridView();
            this.colModifierTarifCB = new System.Windows.Forms.DataGridViewImageColumn();
            this.colPlageTarifCB = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colMontantTarifCB = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSupprimerTarifCB = new System.Windows.Forms.DataGridViewImageColumn();
            this.lblPacks = new System.Windows.Forms.Label();
            this.txtPacks = new System.Windows.Forms.TextBox();
            this.pnlPaiementMagasin = new System.Windows.Forms.Panel();
            this.pnlPaiementCB = new System.Windows.Forms.Panel();
            this.btnDupliquer = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.lblPaiementPacks = new System.Windows.Forms.Label();
            this.lblPaiementMagasin = new System.Windows.Forms.Label();
            this.lblPaiementCB = new System.Windows.Forms.Label();
            this.lblFdpcIgnore = new System.Windows.Forms.Label();
            this.chkFdpcIgnore = new System.Windows.Forms.CheckBox();
            this.lblSoldInPackage = new System.Windows.Forms.Label();
            this.txtSoldInPackageQty = new System.Windows.Forms.TextBox();
            this.lblPrints = new System.Windows.Forms.Label();
            this.chkSoldInPackage = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTarifMagasin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTarifCB)).BeginInit();
            this.pnlPaiementMagasin.SuspendLayout();
            this.pnlPaiementCB.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblQuestTirage
            // 
            this.lblQuestTirage.AutoSize = true;
            this.lblQuestTirage.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblQuestTirage.Location = new System.Drawing.Point(3, 40);
            this.lblQuestTirage.Name = "lblQuestTirage";
            this.lblQuestTirage.Size = new System.Drawing.Size(334, 18);
            this.lblQuestTirage.TabIndex = 25;
            this.lblQuestTirage.Text = "#Quelles sont les tarifications possibles pour ce tirage ?";
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Trebuchet MS", 14.25F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
            this.lblTitle.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.lblTitle.Location = new System.Drawing.Point(3, 3);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(334, 24);
            this.lblTitle.TabIndex = 24;
            this.lblTitle.Text = "#Etape 3 / 5 : Tarification du tirage";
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
            this.btnPrecedent.TabIndex = 11;
            this.btnPrecedent.Text = "#Précédent";
            this.btnPrecedent.UseVisualStyleBackColor = true;
            this.btnPrecedent.Click += new System.EventHandler(this.btnPrecedent_Click);
            // 
            // btnSuivant
            // 
            this.btnSuivant.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSuivant.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnSuivant.Location = new System.Drawing.Point(710, 573);
            this.btnSuivant.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnSuivant.Name = "btnSuivant";
            this.btnSuivant.Size = new System.Drawing.Size(87, 23);
            this.btnSuivant.TabIndex = 12;
            this.btnSuivant.Text = "#Suivant";
            this.btnSuivant.UseVisualStyleBackColor = true;
            this.btnSuivant.Click += new System.EventHandler(this.btnSuivant_Click);
            // 
            // chkPaiementPacks
            // 
            this.chkPaiementPacks.AutoSize = true;
            this.chkPaiementPacks.Location = new System.Drawing.Point(72, 235);
            this.chkPaiementPacks.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.chkPaiementPacks.Name = "chkPaiementPacks";
            this.chkPaiementPacks.Size = new System.Drawing.Size(15, 14);
            this.chkPaiementPacks.TabIndex = 4;
            this.chkPaiementPacks.UseVisualStyleBackColor = true;
            this.chkPaiementPacks.CheckedChanged += new System.EventHandler(this.chkPaiementPacks_CheckedChanged);
            // 
            // chkPaiementMagasin
            // 
            this.chkPaiementMagasin.AutoSize = true;
            this.chkPaiementMagasin.Location = new System.Drawing.Point(72, 279);
            this.chkPaiementMagasin.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.chkPaiementMagasin.Name = "chkPaiementMagasin";
            this.chkPaiementMagasin.Size = new System.Drawing.Size(15, 14);
            this.chkPaiementMagasin.TabIndex = 6;
            this.chkPaiementMagasin.UseVisualStyleBackColor = true;
            this.chkPaiementMagasin.CheckedChanged += new System.EventHandler(this.chkPaiementMagasin_CheckedChanged);
            // 
            // chkPaiementCB
            // 
            this.chkPaiementCB.AutoSize = true;
            this.chkPaiementCB.Location = new System.Drawing.Point(444, 279);
            this.chkPaiementCB.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.chkPaiementCB.Name = "chkPaiementCB";
            this.chkPaiementCB.Size = new System.Drawing.Size(15, 14);
            this.chkPaiementCB.TabIndex = 7;
            this.chkPaiementCB.UseVisualStyleBackColor = true;
            this.chkPaiementCB.CheckedChanged += new System.EventHandler(this.chkPaiementCB_CheckedChanged);
            // 
            // dgvTarifMagasin
            // 
            this.dgvTarifMagasin.AllowUserToAddRows = false;
            this.dgvTarifMagasin.AllowUserToDeleteRows = false;
            this.dgvTarifMagasin.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvTarifMagasin.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvTarifMagasin.ColumnHeadersHeight = 26;
            this.dgvTarifMagasin.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvTarifMagasin.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colModifierTarifMagasin,
            this.colPlageTarifMagasin,
            this.colMontantTarifMagasin,
            this.colSupprimerTarifMagasin});
            this.dgvTarifMagasin.Location = new System.Drawing.Point(3, 4);
            this.dgvTarifMagasin.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dgvTarifMagasin.MultiSelect = false;
            this.dgvTarifMagasin.Name = "dgvTarifMagasin";
            this.dgvTarifMagasin.ReadOnly = true;
            this.dgvTarifMagasin.RowHeadersVisible = false;
            this.dgvTarifMagasin.RowHeadersWidth = 5;
            this.dgvTarifMagasin.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvTarifMagasin.Size = new System.Drawing.Size(287, 206);
            this.dgvTarifMagasin.TabIndex = 8;
            this.dgvTarifMagasin.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvTarifMagasin_CellClick);
            this.dgvTarifMagasin.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvTarifMagasin_CellDoubleClick);
            this.dgvTarifMagasin.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvTarifMagasin_CellMouseDown);
            this.dgvTarifMagasin.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvTarifMagasin_CellMouseEnter);
            this.dgvTarifMagasin.CellMouseLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvTarifMagasin_CellMouseLeave);
            this.dgvTarifMagasin.CellMouseUp += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvTarifMagasin_CellMouseUp);
            // 
            // colModifierTarifMagasin
            // 
            this.colModifierTarifMagasin.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.NullValue = "System.Drawing.Bitmap";
            this.colModifierTarifMagasin.DefaultCellStyle = dataGridViewCellStyle2;
            this.colModifierTarifMagasin.HeaderText = "";
            this.colModifierTarifMagasin.Image = global::NorroVel.Properties.ResourcesGraphiques.IconVide;
            this.colModifierTarifMagasin.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.colModifierTarifMagasin.MinimumWidth = 2;
            this.colModifierTarifMagasin.Name = "colModifierTarifMagasin";
            this.colModifierTarifMagasin.ReadOnly = true;
            this.colModifierTarifMagasin.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colModifierTarifMagasin.Width = 3;
            // 
            // colPlageTarifMagasin
            // 
            this.colPlageTarifMagasin.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colPlageTarifMagasin.DefaultCellStyle = dataGridViewCellStyle3;
            this.colPlageTarifMagasin.HeaderText = "#intervalle";
            this.colPlageTarifMagasin.MaxInputLength = 10;
            this.colPlageTarifMagasin.MinimumWidth = 75;
            this.colPlageTarifMagasin.Name = "colPlageTarifMagasin";
            this.colPlageTarifMagasin.ReadOnly = true;
            this.colPlageTarifMagasin.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colPlageTarifMagasin.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colMontantTarifMagasin
            // 
            this.colMontantTarifMagasin.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colMontantTarifMagasin.DefaultCellStyle = dataGridViewCellStyle4;
            this.colMontantTarifMagasin.HeaderText = "#montant";
            this.colMontantTarifMagasin.MaxInputLength = 10;
            this.colMontantTarifMagasin.MinimumWidth = 75;
            this.colMontantTarifMagasin.Name = "colMontantTarifMagasin";
            this.colMontantTarifMagasin.ReadOnly = true;
            this.colMontantTarifMagasin.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colMontantTarifMagasin.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colMontantTarifMagasin.Width = 75;
            // 
            // colSupprimerTarifMagasin
            // 
            this.colSupprimerTarifMagasin.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.NullValue = "System.Drawing.Bitmap";
            this.colSupprimerTarifMagasin.DefaultCellStyle = dataGridViewCellStyle5;
            this.colSupprimerTarifMagasin.HeaderText = "";
            this.colSupprimerTarifMagasin.Image = global::NorroVel.Properties.ResourcesGraphiques.IconVide;
            this.colSupprimerTarifMagasin.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.colSupprimerTarifMagasin.MinimumWidth = 2;
            this.colSupprimerTarifMagasin.Name = "colSupprimerTarifMagasin";
            this.colSupprimerTarifMagasin.ReadOnly = true;
            this.colSupprimerTarifMagasin.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colSupprimerTarifMagasin.Width = 3;
            // 
            // dgvTarifCB
            // 
            this.dgvTarifCB.AllowUserToAddRows = false;
            this.dgvTarifCB.AllowUserToDeleteRows = false;
            this.dgvTarifCB.AllowUserToResizeRows = false;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvTarifCB.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle6;
            this.dgvTarifCB.ColumnHeadersHeight = 26;
            this.dgvTarifCB.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvTarifCB.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colModifierTarifCB,
            this.colPlageTarifCB,
            this.colMontantTarifCB,
            this.colSupprimerTarifCB});
            this.dgvTarifCB.Location = new System.Drawing.Point(3, 4);
            this.dgvTarifCB.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dgvTarifCB.MultiSelect = false;
            this.dgvTarifCB.Name = "dgvTarifCB";
            this.dgvTarifCB.ReadOnly = true;
            this.dgvTarifCB.RowHeadersVisible = false;
            this.dgvTarifCB.RowHeadersWidth = 5;
            this.dgvTarifCB.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvTarifCB.Size = new System.Drawing.Size(276, 206);
            this.dgvTarifCB.TabIndex = 10;
            this.dgvTarifCB.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvTarifCB_CellClick);
            this.dgvTarifCB.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvTarifCB_CellDoubleClick);
            this.dgvTarifCB.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvTarifCB_CellMouseDown);
            this.dgvTarifCB.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvTarifCB_CellMouseEnter);
            this.dgvTarifCB.CellMouseLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvTarifCB_CellMouseLeave);
            this.dgvTarifCB.CellMouseUp += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvTarifCB_CellMouseUp);
            // 
            // colModifierTarifCB
            // 
            this.colModifierTarifCB.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle7.NullValue = "System.Drawing.Bitmap";
            this.colModifierTarifCB.DefaultCellStyle = dataGridViewCellStyle7;
            this.colModifierTarifCB.HeaderText = "";
            this.colModifierTarifCB.Image = global::NorroVel.Properties.ResourcesGraphiques.IconVide;
            this.colModifierTarifCB.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.colModifierTarifCB.MinimumWidth = 2;
            this.colModifierTarifCB.Name = "colModifierTarifCB";
            this.colModifierTarifCB.ReadOnly = true;
            this.colModifierTarifCB.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colModifierTarifCB.Width = 3;
            // 
            // colPlageTarifCB
            // 
            this.colPlageTarifCB.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colPlageTarifCB.DefaultCellStyle = dataGridViewCellStyle8;
            this.colPlageTarifCB.HeaderText = "#intervalle";
            this.colPlageTarifCB.MaxInputLength = 10;
            this.colPlageTarifCB.MinimumWidth = 75;
            this.colPlageTarifCB.Name = "colPlageTarifCB";
            this.colPlageTarifCB.ReadOnly = true;
            this.colPlageTarifCB.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colPlageTarifCB.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colMontantTarifCB
            // 
            this.colMontantTarifCB.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colMontantTarifCB.DefaultCellStyle = dataGridViewCellStyle9;
            this.colMontantTarifCB.HeaderText = "#montant";
            this.colMontantTarifCB.MaxInputLength = 10;
            this.colMontantTarifCB.MinimumWidth = 75;
            this.colMontantTarifCB.Name = "colMontantTarifCB";
            this.colMontantTarifCB.ReadOnly = true;
            this.colMontantTarifCB.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colMontantTarifCB.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colMontantTarifCB.Width = 75;
            // 
            // colSupprimerTarifCB
            // 
            this.colSupprimerTarifCB.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle10.NullValue = "System.Drawing.Bitmap";
            this.colSupprimerTarifCB.DefaultCellStyle = dataGridViewCellStyle10;
            this.colSupprimerTarifCB.HeaderText = "";
            this.colSupprimerTarifCB.Image = global::NorroVel.Properties.ResourcesGraphiques.IconVide;
            this.colSupprimerTarifCB.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.colSupprimerTarifCB.MinimumWidth = 2;
            this.colSupprimerTarifCB.Name = "colSupprimerTarifCB";
            this.colSupprimerTarifCB.ReadOnly = true;
            this.colSupprimerTarifCB.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colSupprimerTarifCB.Width = 3;
            // 
            // lblPacks
            // 
            this.lblPacks.AutoSize = true;
            this.lblPacks.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblPacks.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblPacks.Location = new System.Drawing.Point(224, 232);
            this.lblPacks.Name = "lblPacks";
            this.lblPacks.Size = new System.Drawing.Size(51, 18);
            this.lblPacks.TabIndex = 31;
            this.lblPacks.Text = "#Packs";
            // 
            // txtPacks
            // 
            this.txtPacks.Location = new System.Drawing.Point(296, 229);
            this.txtPacks.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtPacks.MaxLength = 4;
            this.txtPacks.Name = "txtPacks";
            this.txtPacks.Size = new System.Drawing.Size(67, 23);
            this.txtPacks.TabIndex = 5;
            this.txtPacks.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtPacks.TextChanged += new System.EventHandler(this.txtPacks_TextChanged);
            // 
            // pnlPaiementMagasin
            // 
            this.pnlPaiementMagasin.Controls.Add(this.dgvTarifMagasin);
            this.pnlPaiementMagasin.Location = new System.Drawing.Point(69, 301);
            this.pnlPaiementMagasin.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pnlPaiementMagasin.Name = "pnlPaiementMagasin";
            this.pnlPaiementMagasin.Size = new System.Drawing.Size(294, 214);
            this.pnlPaiementMagasin.TabIndex = 39;
            // 
            // pnlPaiementCB
            // 
            this.pnlPaiementCB.Controls.Add(this.dgvTarifCB);
            this.pnlPaiementCB.Location = new System.Drawing.Point(441, 301);
            this.pnlPaiementCB.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pnlPaiementCB.Name = "pnlPaiementCB";
            this.pnlPaiementCB.Size = new System.Drawing.Size(284, 214);
            this.pnlPaiementCB.TabIndex = 40;
            // 
            // btnDupliquer
            // 
            this.btnDupliquer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDupliquer.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnDupliquer.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnDupliquer.Location = new System.Drawing.Point(384, 382);
            this.btnDupliquer.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnDupliquer.Name = "btnDupliquer";
            this.btnDupliquer.Size = new System.Drawing.Size(36, 36);
            this.btnDupliquer.TabIndex = 9;
            this.btnDupliquer.Text = "#=>";
            this.btnDupliquer.UseVisualStyleBackColor = true;
            this.btnDupliquer.Click += new System.EventHandler(this.btnDupliquer_Click);
            // 
            // toolTip
            // 
            this.toolTip.IsBalloon = true;
            // 
            // lblPaiementPacks
            // 
            this.lblPaiementPacks.AutoSize = true;
            this.lblPaiementPacks.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPaiementPacks.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblPaiementPacks.Location = new System.Drawing.Point(93, 232);
            this.lblPaiementPacks.Name = "lblPaiementPacks";
            this.lblPaiementPacks.Size = new System.Drawing.Size(101, 18);
            this.lblPaiementPacks.TabIndex = 42;
            this.lblPaiementPacks.Text = "#Paiement pack";
            this.lblPaiementPacks.Click += new System.EventHandler(this.lblPaiementPacks_Click);
            // 
            // lblPaiementMagasin
            // 
            this.lblPaiementMagasin.AutoSize = true;
            this.lblPaiementMagasin.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPaiementMagasin.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblPaiementMagasin.Location = new System.Drawing.Point(93, 276);
            this.lblPaiementMagasin.Name = "lblPaiementMagasin";
            this.lblPaiementMagasin.Size = new System.Drawing.Size(128, 18);
            this.lblPaiementMagasin.TabIndex = 43;
            this.lblPaiementMagasin.Text = "#Paiement Comptoir";
            this.lblPaiementMagasin.Click += new System.EventHandler(this.lblPaiementMagasin_Click);
            // 
            // lblPaiementCB
            // 
            this.lblPaiementCB.AutoSize = true;
            this.lblPaiementCB.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPaiementCB.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblPaiementCB.Location = new System.Drawing.Point(465, 276);
            this.lblPaiementCB.Name = "lblPaiementCB";
            this.lblPaiementCB.Size = new System.Drawing.Size(141, 18);
            this.lblPaiementCB.TabIndex = 44;
            this.lblPaiementCB.Text = "#Paiement Carte Bleue";
            this.lblPaiementCB.Click += new System.EventHandler(this.lblPaiementCB_Click);
            // 
            // lblFdpcIgnore
            // 
            this.lblFdpcIgnore.AutoSize = true;
            this.lblFdpcIgnore.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFdpcIgnore.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblFdpcIgnore.Location = new System.Drawing.Point(93, 141);
            this.lblFdpcIgnore.Name = "lblFdpcIgnore";
            this.lblFdpcIgnore.Size = new System.Drawing.Size(289, 18);
            this.lblFdpcIgnore.TabIndex = 46;
            this.lblFdpcIgnore.Text = "#Pas de frais de prise en charge pour ce produit";
            this.lblFdpcIgnore.Click += new System.EventHandler(this.lblFdpcIgnore_Click);
            // 
            // chkFdpcIgnore
            // 
            this.chkFdpcIgnore.AutoSize = true;
            this.chkFdpcIgnore.Location = new System.Drawing.Point(72, 144);
            this.chkFdpcIgnore.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.chkFdpcIgnore.Name = "chkFdpcIgnore";
            this.chkFdpcIgnore.Size = new System.Drawing.Size(15, 14);
            this.chkFdpcIgnore.TabIndex = 1;
            this.chkFdpcIgnore.UseVisualStyleBackColor = true;
            this.chkFdpcIgnore.CheckedChanged += new System.EventHandler(this.chkFdpcIgnore_CheckedChanged);
            // 
            // lblSoldInPackage
            // 
            this.lblSoldInPackage.AutoSize = true;
            this.lblSoldInPackage.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSoldInPackage.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblSoldInPackage.Location = new System.Drawing.Point(93, 187);
            this.lblSoldInPackage.Name = "lblSoldInPackage";
            this.lblSoldInPackage.Size = new System.Drawing.Size(150, 18);
            this.lblSoldInPackage.TabIndex = 50;
            this.lblSoldInPackage.Text = "#Vendu en package pour";
            this.lblSoldInPackage.Click += new System.EventHandler(this.lblSoldInPackage_Click);
            // 
            // txtSoldInPackageQty
            // 
            this.txtSoldInPackageQty.Location = new System.Drawing.Point(266, 184);
            this.txtSoldInPackageQty.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtSoldInPackageQty.MaxLength = 4;
            this.txtSoldInPackageQty.Name = "txtSoldInPackageQty";
            this.txtSoldInPackageQty.Size = new System.Drawing.Size(67, 23);
            this.txtSoldInPackageQty.TabIndex = 3;
            this.txtSoldInPackageQty.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtSoldInPackageQty.TextChanged += new System.EventHandler(this.txtSoldInPackageQty_TextChanged);
            this.txtSoldInPackageQty.Leave += new System.EventHandler(this.txtSoldInPackageQty_Leave);
            // 
            // lblPrints
            // 
            this.lblPrints.AutoSize = true;
            this.lblPrints.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblPrints.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblPrints.Location = new System.Drawing.Point(335, 187);
            this.lblPrints.Name = "lblPrints";
            this.lblPrints.Size = new System.Drawing.Size(58, 18);
            this.lblPrints.TabIndex = 48;
            this.lblPrints.Text = "#tirages";
            // 
            // chkSoldInPackage
            // 
            this.chkSoldInPackage.AutoSize = true;
            this.chkSoldInPackage.Location = new System.Drawing.Point(72, 190);
            this.chkSoldInPackage.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.chkSoldInPackage.Name = "chkSoldInPackage";
            this.chkSoldInPackage.Size = new System.Drawing.Size(15, 14);
            this.chkSoldInPackage.TabIndex = 2;
            this.chkSoldInPackage.UseVisualStyleBackColor = true;
            this.chkSoldInPackage.CheckedChanged += new System.EventHandler(this.chkSoldInPackage_CheckedChanged);
            // 
            // UcTirageWizardStep3
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.lblSoldInPackage);
            this.Controls.Add(this.txtSoldInPackageQty);
            this.Controls.Add(this.lblPrints);
            this.Controls.Add(this.chkSoldInPackage);
            this.Controls.Add(this.lblFdpcIgnore);
            this.Controls.Add(this.chkFdpcIgnore);
            this.Controls.Add(this.lblPaiementCB);
            this.Controls.Add(this.lblPaiementMagasin);
            this.Controls.Add(this.lblPaiementPacks);
            this.Controls.Add(this.btnDupliquer);
            this.Controls.Add(this.pnlPaiementCB);
            this.Controls.Add(this.pnlPaiementMagasin);
            this.Controls.Add(this.txtPacks);
            this.Controls.Add(this.lblPacks);
            this.Controls.Add(this.chkPaiementCB);
            this.Controls.Add(this.chkPaiementMagasin);
            this.Controls.Add(this.chkPaiementPacks);
            this.Controls.Add(this.lblQuestTirage);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.btnPrecedent);
            this.Controls.Add(this.btnSuivant);
            this.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "UcTirageWizardStep3";
            this.Size = new System.Drawing.Size(800, 600);
            this.Load += new System.EventHandler(this.UcTirageWizardStep3_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvTarifMagasin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTarifCB)).EndInit();
            this.pnlPaiementMagasin.ResumeLayout(false);
            this.pnlPaiementCB.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblQuestTirage;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Button btnPrecedent;
        private System.Windows.Forms.Button btnSuivant;
        private System.Windows.Forms.CheckBox chkPaiementPacks;
        private System.Windows.Forms.CheckBox chkPaiementMagasin;
        private System.Windows.Forms.CheckBox chkPaiementCB;
        private System.Windows.Forms.DataGridView dgvTarifMagasin;
        private System.Windows.Forms.DataGridView dgvTarifCB;
        private System.Windows.Forms.Label lblPacks;
        private System.Windows.Forms.TextBox txtPacks;
        private System.Windows.Forms.Panel pnlPaiementMagasin;
        private System.Windows.Forms.Panel pnlPaiementCB;
        private System.Windows.Forms.Button btnDupliquer;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.DataGridViewImageColumn colModifierTarifMagasin;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPlageTarifMagasin;
        private System.Windows.Forms.DataGridViewTextBoxColumn colMontantTarifMagasin;
        private System.Windows.Forms.DataGridViewImageColumn colSupprimerTarifMagasin;
        private System.Windows.Forms.DataGridViewImageColumn colModifierTarifCB;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPlageTarifCB;
        private System.Windows.Forms.DataGridViewTextBoxColumn colMontantTarifCB;
        private System.Windows.Forms.DataGridViewImageColumn colSupprimerTarifCB;
        private System.Windows.Forms.Label lblPaiementPacks;
        private System.Windows.Forms.Label lblPaiementMagasin;
        private System.Windows.Forms.Label lblPaiementCB;
        private System.Windows.Forms.Label lblFdpcIgnore;
        private System.Windows.Forms.CheckBox chkFdpcIgnore;
        private System.Windows.Forms.Label lblSoldInPackage;
        private System.Windows.Forms.TextBox txtSoldInPackageQty;
        private System.Windows.Forms.Label lblPrints;
        private System.Windows.Forms.CheckBox chkSoldInPackage;
    }
}
