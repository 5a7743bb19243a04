namespace NorroVel.BorneManager
{
    partial class FrmMainBorneManager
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

        #region Code généré par le Concepteur Windows Form

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.dgvBornes = new System.Windows.Forms.DataGridView();
            this.clnNom = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clnIP = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clnBorneOn = new System.Windows.Forms.DataGridViewImageColumn();
            this.clnPBOn = new System.Windows.Forms.DataGridViewImageColumn();
            this.clnPBUsed = new System.Windows.Forms.DataGridViewImageColumn();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.bgWorker = new System.ComponentModel.BackgroundWorker();
            this.stsView = new System.Windows.Forms.StatusStrip();
            this.tpgbTraitement = new System.Windows.Forms.ToolStripProgressBar();
            this.tlblActionInProgress = new System.Windows.Forms.ToolStripStatusLabel();
            this.btnBornesPreferences = new System.Windows.Forms.Button();
            this.timerImg = new System.Windows.Forms.Timer(this.components);
            this.bgWorkerImg = new System.ComponentModel.BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)(this.dgvBornes)).BeginInit();
            this.stsView.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvBornes
            // 
            this.dgvBornes.AllowUserToAddRows = false;
            this.dgvBornes.AllowUserToDeleteRows = false;
            this.dgvBornes.AllowUserToResizeRows = false;
            this.dgvBornes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvBornes.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvBornes.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dgvBornes.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvBornes.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clnNom,
            this.clnIP,
            this.clnBorneOn,
            this.clnPBOn,
            this.clnPBUsed});
            this.dgvBornes.Location = new System.Drawing.Point(10, 36);
            this.dgvBornes.MultiSelect = false;
            this.dgvBornes.Name = "dgvBornes";
            this.dgvBornes.ReadOnly = true;
            this.dgvBornes.RowHeadersVisible = false;
            this.dgvBornes.RowHeadersWidth = 20;
            this.dgvBornes.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvBornes.Size = new System.Drawing.Size(327, 288);
            this.dgvBornes.TabIndex = 0;
            this.dgvBornes.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvBornes_CellClick);
            this.dgvBornes.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvBornes_CellMouseEnter);
            this.dgvBornes.CellMouseLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvBornes_CellMouseLeave);
            // 
            // clnNom
            // 
            this.clnNom.HeaderText = "#Nom";
            this.clnNom.Name = "clnNom";
            this.clnNom.ReadOnly = true;
            this.clnNom.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clnIP
            // 
            this.clnIP.HeaderText = "#IP";
            this.clnIP.Name = "clnIP";
            this.clnIP.ReadOnly = true;
            this.clnIP.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clnBorneOn
            // 
            this.clnBorneOn.HeaderText = "#BorneOn";
            this.clnBorneOn.Name = "clnBorneOn";
            this.clnBorneOn.ReadOnly = true;
            // 
            // clnPBOn
            // 
            this.clnPBOn.HeaderText = "#PBOn";
            this.clnPBOn.Name = "clnPBOn";
            this.clnPBOn.ReadOnly = true;
            // 
            // clnPBUsed
            // 
            this.clnPBUsed.HeaderText = "#PBUsed";
            this.clnPBUsed.Name = "clnPBUsed";
            this.clnPBUsed.ReadOnly = true;
            // 
            // timer
            // 
            this.timer.Interval = 6;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // bgWorker
            // 
            this.bgWorker.WorkerReportsProgress = true;
            this.bgWorker.WorkerSupportsCancellation = true;
            this.bgWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgdWorker_DoWork);
            this.bgWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgdWorker_ProgressChanged);
            this.bgWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgdWorker_RunWorkerCompleted);
            // 
            // stsView
            // 
            this.stsView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tpgbTraitement,
            this.tlblActionInProgress});
            this.stsView.Location = new System.Drawing.Point(0, 336);
            this.stsView.Name = "stsView";
            this.stsView.Size = new System.Drawing.Size(349, 22);
            this.stsView.TabIndex = 1;
            this.stsView.Text = "statusStrip1";
            // 
            // tpgbTraitement
            // 
            this.tpgbTraitement.Name = "tpgbTraitement";
            this.tpgbTraitement.Size = new System.Drawing.Size(64, 16);
            // 
            // tlblActionInProgress
            // 
            this.tlblActionInProgress.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tlblActionInProgress.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tlblActionInProgress.Name = "tlblActionInProgress";
            this.tlblActionInProgress.Size = new System.Drawing.Size(268, 17);
            this.tlblActionInProgress.Spring = true;
            // 
            // btnBornesPreferences
            // 
            this.btnBornesPreferences.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBornesPreferences.Location = new System.Drawing.Point(12, 7);
            this.btnBornesPreferences.Name = "btnBornesPreferences";
            this.btnBornesPreferences.Size = new System.Drawing.Size(123, 23);
            this.btnBornesPreferences.TabIndex = 2;
            this.btnBornesPreferences.Text = "#Préferences";
            this.btnBornesPreferences.UseVisualStyleBackColor = true;
            this.btnBornesPreferences.Click += new System.EventHandler(this.btnBornesPreferences_Click);
            // 
            // timerImg
            // 
            this.timerImg.Tick += new System.EventHandler(this.timerImg_Tick);
            // 
            // bgWorkerImg
            // 
            this.bgWorkerImg.WorkerReportsProgress = true;
            this.bgWorkerImg.WorkerSupportsCancellation = true;
            this.bgWorkerImg.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgWorkerImg_DoWork);
            // 
            // FrmMainBorneManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(349, 358);
            this.Controls.Add(this.btnBornesPreferences);
            this.Controls.Add(this.stsView);
            this.Controls.Add(this.dgvBornes);
            this.MinimumSize = new System.Drawing.Size(365, 256);
            this.Name = "FrmMainBorneManager";
            this.Text = "#BorneManagerTitle";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmMainBorneManager_FormClosing);
            this.Load += new System.EventHandler(this.FrmMainBorneManager_Load);
            this.Resize += new System.EventHandler(this.FrmMainBorneManager_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.dgvBornes)).EndInit();
            this.stsView.ResumeLayout(false);
            this.stsView.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataGridView dgvBornes;
        private System.Windows.Forms.Timer timer;
        private System.ComponentModel.BackgroundWorker bgWorker;
        private System.Windows.Forms.StatusStrip stsView;
        private System.Windows.Forms.ToolStripProgressBar tpgbTraitement;
        private System.Windows.Forms.ToolStripStatusLabel tlblActionInProgress;
        private System.Windows.Forms.DataGridViewTextBoxColumn clnNom;
        private System.Windows.Forms.DataGridViewTextBoxColumn clnIP;
        private System.Windows.Forms.DataGridViewImageColumn clnBorneOn;
        private System.Windows.Forms.DataGridViewImageColumn clnPBOn;
        private System.Windows.Forms.DataGridViewImageColumn clnPBUsed;
        private System.Windows.Forms.Button btnBornesPreferences;
        private System.Windows.Forms.Timer timerImg;
        private System.ComponentModel.BackgroundWorker bgWorkerImg;
    }
}
