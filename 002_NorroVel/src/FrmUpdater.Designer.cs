namespace NorroVel
{
    partial class FrmUpdater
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.progBar = new System.Windows.Forms.ProgressBar();
            this.txtLogs = new System.Windows.Forms.TextBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnInstall = new System.Windows.Forms.Button();
            this.lblProgression = new System.Windows.Forms.Label();
            this.bgwUpdater = new System.ComponentModel.BackgroundWorker();
            this.btnRetryCheck = new System.Windows.Forms.Button();
            this.lblRate = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // progBar
            // 
            this.progBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progBar.Location = new System.Drawing.Point(12, 25);
            this.progBar.Name = "progBar";
            this.progBar.Size = new System.Drawing.Size(475, 23);
            this.progBar.TabIndex = 0;
            // 
            // txtLogs
            // 
            this.txtLogs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLogs.Location = new System.Drawing.Point(12, 54);
            this.txtLogs.Multiline = true;
            this.txtLogs.Name = "txtLogs";
            this.txtLogs.ReadOnly = true;
            this.txtLogs.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtLogs.Size = new System.Drawing.Size(475, 361);
            this.txtLogs.TabIndex = 1;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCancel.Location = new System.Drawing.Point(15, 421);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "#Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnInstall
            // 
            this.btnInstall.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnInstall.Enabled = false;
            this.btnInstall.Location = new System.Drawing.Point(96, 421);
            this.btnInstall.Name = "btnInstall";
            this.btnInstall.Size = new System.Drawing.Size(186, 23);
            this.btnInstall.TabIndex = 3;
            this.btnInstall.Text = "#Install new version";
            this.btnInstall.UseVisualStyleBackColor = true;
            this.btnInstall.Click += new System.EventHandler(this.btnInstall_Click);
            // 
            // lblProgression
            // 
            this.lblProgression.BackColor = System.Drawing.Color.Transparent;
            this.lblProgression.Location = new System.Drawing.Point(12, -1);
            this.lblProgression.Name = "lblProgression";
            this.lblProgression.Size = new System.Drawing.Size(97, 23);
            this.lblProgression.TabIndex = 4;
            this.lblProgression.Text = "#Progression :";
            this.lblProgression.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // bgwUpdater
            // 
            this.bgwUpdater.WorkerReportsProgress = true;
            this.bgwUpdater.WorkerSupportsCancellation = true;
            this.bgwUpdater.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwUpdater_DoWork);
            this.bgwUpdater.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwUpdater_ProgressChanged);
            this.bgwUpdater.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwUpdater_RunWorkerCompleted);
            // 
            // btnRetryCheck
            // 
            this.btnRetryCheck.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnRetryCheck.Location = new System.Drawing.Point(288, 421);
            this.btnRetryCheck.Name = "btnRetryCheck";
            this.btnRetryCheck.Size = new System.Drawing.Size(196, 23);
            this.btnRetryCheck.TabIndex = 5;
            this.btnRetryCheck.Text = "#Vérifier à nouveau les mises à jour";
            this.btnRetryCheck.UseVisualStyleBackColor = true;
            this.btnRetryCheck.Click += new System.EventHandler(this.btnRetry_Click);
            // 
            // lblRate
            // 
            this.lblRate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblRate.BackColor = System.Drawing.Color.Transparent;
            this.lblRate.Location = new System.Drawing.Point(115, -1);
            this.lblRate.Name = "lblRate";
            this.lblRate.Size = new System.Drawing.Size(372, 23);
            this.lblRate.TabIndex = 6;
            this.lblRate.Text = "-";
            this.lblRate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // FrmUpdater
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(499, 450);
            this.Controls.Add(this.lblRate);
            this.Controls.Add(this.btnRetryCheck);
            this.Controls.Add(this.lblProgression);
            this.Controls.Add(this.btnInstall);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.txtLogs);
            this.Controls.Add(this.progBar);
            this.Name = "FrmUpdater";
            this.Text = "#Photo&Book kiosks and NorroVel update...";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmUpdater_FormClosing);
            this.Load += new System.EventHandler(this.FrmUpdater_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ProgressBar progBar;
        private System.Windows.Forms.TextBox txtLogs;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnInstall;
        private System.Windows.Forms.Label lblProgression;
        private System.ComponentModel.BackgroundWorker bgwUpdater;
        private System.Windows.Forms.Button btnRetryCheck;
        private System.Windows.Forms.Label lblRate;
    }
}
