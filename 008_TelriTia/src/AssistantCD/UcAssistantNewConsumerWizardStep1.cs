/*
 * Runs the first wizard step, where the user types the activation code. The Next button becomes
 * usable only once the box holds non-blank text. After Next(1) the wizard reads the trimmed value
 * through Code, and this control does not contact the service itself.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zenrotix.Tools;
using Consommateur = Zenrotix.TelriTia.ServiceClient.Service.Consommateur;

namespace TelriTia.AssistantCD
{
    /// <summary>
    /// Étape 1 : saisie du code d'activation (assistant CD) remis par le photographe. Le wizard
    /// le vérifie auprès du service avant de passer à l'étape 2 (EstCodeUtilisable).
    /// </summary>
    public class UcAssistantNewConsumerWizardStep1 : UserControl
    {
        private FrmAssistantNewConsumerWizard _WizardParent;
        private Translator _Translator;
        private Consommateur _Consommateur;

        /// <summary>Code d'activation saisi, sans les espaces autour.</summary>
        public String Code
        {
            // Leading and trailing spaces are dropped, so "  AB12 " gives "AB12". The same trim
            // decides the Next button state.
            get { return txtCode.Text.Trim(); }
        }

        private UcAssistantNewConsumerWizardStep1()
        {
            InitializeComponent();
        }

        public UcAssistantNewConsumerWizardStep1(FrmAssistantNewConsumerWizard wizardParent, Translator translator, Consommateur consommateur) : this()
        {
            _WizardParent = wizardParent;
            _Translator = translator;
            _Consommateur = consommateur;
            _Translator.Translation(this);
            // The box starts empty and raises no TextChanged, so the button must be disabled here.
            // txtCode_TextChanged takes over from the first keystroke.
            btnSuivant.Enabled = false;
        }

        private void btnSuivant_Click(object sender, EventArgs e)
        {
            // Passes its own step number so the wizard knows which step is advancing.
            _WizardParent.Next(1);
        }

        private void txtCode_TextChanged(object sender, EventArgs e)
        {
            // Blank or all-space text keeps Next disabled, which matches the trim done by Code.
            btnSuivant.Enabled = txtCode.Text.Trim() != "";
        }

        private void txt_KeyUp(object sender, KeyEventArgs e)
        {
            Util.txt_KeyUp(sender, e);
        }

        #region Code généré par le Concepteur de composants
        private System.ComponentModel.IContainer components = null;
        private Label lblTitle;
        private Label lblQuestCode;
        private TextBox txtCode;
        private Button btnSuivant;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblTitle = new Label();
            this.lblQuestCode = new Label();
            this.txtCode = new TextBox();
            this.btnSuivant = new Button();
            this.SuspendLayout();
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new Font("Trebuchet MS", 14.25F, FontStyle.Bold | FontStyle.Italic);
            this.lblTitle.ForeColor = SystemColors.ControlLight;
            this.lblTitle.Location = new Point(3, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Text = "#Etape 1 / 5 : Code d'activation";
            this.lblQuestCode.AutoSize = true;
            this.lblQuestCode.Location = new Point(4, 37);
            this.lblQuestCode.Name = "lblQuestCode";
            this.lblQuestCode.Text = "#Quel est le code d'activation remis par votre photographe ?";
            this.txtCode.Location = new Point(227, 68);
            this.txtCode.MaxLength = 50;
            this.txtCode.Name = "txtCode";
            this.txtCode.Size = new Size(220, 23);
            this.txtCode.TabIndex = 0;
            this.txtCode.TextChanged += new EventHandler(this.txtCode_TextChanged);
            this.txtCode.KeyUp += new KeyEventHandler(this.txt_KeyUp);
            this.btnSuivant.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnSuivant.Location = new Point(562, 454);
            this.btnSuivant.Name = "btnSuivant";
            this.btnSuivant.Size = new Size(75, 23);
            this.btnSuivant.TabIndex = 1;
            this.btnSuivant.Text = "#Suivant";
            this.btnSuivant.UseVisualStyleBackColor = true;
            this.btnSuivant.Click += new EventHandler(this.btnSuivant_Click);
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblQuestCode);
            this.Controls.Add(this.txtCode);
            this.Controls.Add(this.btnSuivant);
            this.Font = new Font("Trebuchet MS", 9.75F);
            this.Name = "UcAssistantNewConsumerWizardStep1";
            this.Size = new Size(640, 480);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
