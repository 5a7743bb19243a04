/*
 * Shows an error message inside the consumer wizard and ends the wizard when its close button is
 * clicked. The message is passed in through the write-only ErrorMessage property, which sets the
 * label directly.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using NorroVel;
using Zenrotix.TelriTia.ServiceClient.Service;

using Zenrotix.Tools;
using Zenrotix.Drawing;

using System.Data.SqlClient;

namespace NorroVel
{
    public class UcNewConsumerWizardError : UserControl
    {
        private FrmNewConsumerWizard _WizardParent;
        private Translator _Translator;

        /// <summary>
        /// Write-only; each assignment replaces the label text.
        /// </summary>
        public string ErrorMessage
        {
            set
            {
                lblError.Text = value;
            }
        }

        #region Controles

        #region Controls

        private Label lblError;
        private Button btnFermer;

        #endregion

        #region Specific variables

        private System.ComponentModel.IContainer components = null;

        #endregion

        #endregion

        #region Constructeur

        /// <summary>
        /// Private, so it can only be called through the chaining in the public constructor.
        /// </summary>
        private UcNewConsumerWizardError()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Translation is applied after InitializeComponent, once the controls exist.
        /// </summary>
        public UcNewConsumerWizardError(FrmNewConsumerWizard wizardParent, Translator translator)
            : this()
        {
            _WizardParent = wizardParent;
            _Translator = translator;
            _Translator.Translation(this);
        }

        #endregion

        #region Events

        /// <summary>
        /// This handler is wired to btnFermer and calls the parent's End method.
        /// </summary>
        private void btnSuivant_Click(object sender, EventArgs e)
        {
            _WizardParent.End();
        }
        #endregion

        #region Component Designer generated code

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
            this.lblError = new System.Windows.Forms.Label();
            this.btnFermer = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblError
            // 
            this.lblError.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblError.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblError.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblError.Location = new System.Drawing.Point(3, 0);
            this.lblError.Name = "lblError";
            this.lblError.Size = new System.Drawing.Size(794, 571);
            this.lblError.TabIndex = 4;
            this.lblError.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnFermer
            // 
            this.btnFermer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFermer.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnFermer.Location = new System.Drawing.Point(722, 574);
            this.btnFermer.Name = "btnFermer";
            this.btnFermer.Size = new System.Drawing.Size(75, 23);
            this.btnFermer.TabIndex = 10;
            this.btnFermer.Text = "#Fermer";
            this.btnFermer.UseVisualStyleBackColor = true;
            this.btnFermer.Click += new System.EventHandler(this.btnSuivant_Click);
            // 
            // UcNewConsumerWizardError
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.btnFermer);
            this.Controls.Add(this.lblError);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "UcNewConsumerWizardError";
            this.Size = new System.Drawing.Size(800, 600);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
