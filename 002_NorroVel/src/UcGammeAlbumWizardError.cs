/*
 * Shows an error inside the album range wizard as a large centred label, filled through a
 * write-only property, with one button that hands control back to the wizard parent. The
 * two-argument constructor chains to the parameterless one, so the child controls exist before the
 * translator processes the control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Zenrotix.Tools;
using Zenrotix.TelriTia.ServiceClient.Service;

namespace NorroVel
{
    /// <summary>
    /// User control d'affichage d'une erreur survenue pendant le wizard.
    /// </summary>
    public class UcGammeAlbumWizardError : UserControl
    {
        private FrmGammeAlbumWizard _WizardParent;
        private Translator _Translator;

        private IContainer components;
        private Button btnFermer;
        private Label lblError;

        /// <summary>
        /// Message d'erreur à afficher.
        /// </summary>
        public string ErrorMessage
        {
            // Write-only: the text is kept only in the label, which InitializeComponent creates in
            // every constructor path.
            set { lblError.Text = value; }
        }

        /// <summary>
        /// Constructeur du user control.
        /// </summary>
        public UcGammeAlbumWizardError()
        {
            InitializeComponent();
        }

        public UcGammeAlbumWizardError(FrmGammeAlbumWizard wizardParent, Translator translator) : this()
        {
            _WizardParent = wizardParent;
            _Translator = translator;

            // Runs after this(), so the translator receives the fully built child controls.
            _Translator.Translation(this);
        }

        private void btnFermer_Click(object sender, EventArgs e)
        {
            _WizardParent.End();
        }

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
            this.btnFermer = new Button();
            this.lblError = new Label();
            this.SuspendLayout();
            // 
            // btnFermer
            // 
            this.btnFermer.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnFermer.Font = new Font("Trebuchet MS", 8.25F);
            this.btnFermer.Location = new Point(710, 573);
            this.btnFermer.Margin = new Padding(3, 4, 3, 4);
            this.btnFermer.Name = "btnFermer";
            this.btnFermer.Size = new Size(87, 23);
            this.btnFermer.TabIndex = 17;
            this.btnFermer.Text = "#Fermer";
            this.btnFermer.UseVisualStyleBackColor = true;
            this.btnFermer.Click += new EventHandler(this.btnFermer_Click);
            // 
            // lblError
            // 
            this.lblError.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lblError.Font = new Font("Trebuchet MS", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblError.ImeMode = ImeMode.NoControl;
            this.lblError.Location = new Point(3, 0);
            this.lblError.Name = "lblError";
            this.lblError.Size = new Size(794, 560);
            this.lblError.TabIndex = 18;
            this.lblError.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // UcGammeAlbumWizardError
            // 
            this.AutoScaleDimensions = new SizeF(7F, 18F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.lblError);
            this.Controls.Add(this.btnFermer);
            this.Font = new Font("Trebuchet MS", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new Padding(3, 4, 3, 4);
            this.Name = "UcGammeAlbumWizardError";
            this.Size = new Size(800, 600);
            this.ResumeLayout(false);
        }
    }
}
