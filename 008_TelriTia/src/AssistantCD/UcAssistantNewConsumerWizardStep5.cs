/*
 * Runs the fifth wizard step. On construction it keeps asking the wizard until the generated login
 * is free, then shows the login and password read-only. Create calls the wizard's account creation
 * while the whole control is disabled, and moves on only if that call succeeds. A failure shows a
 * warning and leaves the user on this step, and Back returns with nothing sent.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zenrotix.Tools;
using Consommateur = Zenrotix.TelriTia.ServiceClient.Service.Consommateur;

namespace TelriTia.AssistantCD
{
    /// <summary>
    /// Étape 5 : identifiants générés par le wizard (login libre sur le service) et création du
    /// compte. Le contrôle reste désactivé pendant la création, ce qui empêche aussi la fermeture
    /// du wizard (FormClosing).
    /// </summary>
    public class UcAssistantNewConsumerWizardStep5 : UserControl
    {
        private FrmAssistantNewConsumerWizard _WizardParent;
        private Translator _Translator;
        private Consommateur _Consommateur;

        private UcAssistantNewConsumerWizardStep5()
        {
            InitializeComponent();
        }

        public UcAssistantNewConsumerWizardStep5(FrmAssistantNewConsumerWizard wizardParent, Translator translator, Consommateur consommateur) : this()
        {
            _WizardParent = wizardParent;
            _Translator = translator;
            _Consommateur = consommateur;
            _Translator.Translation(this);

            // Le login généré est régénéré tant qu'il existe déjà sur le service. Sur une erreur du
            // service, LoginExist répond true sans régénérer : Next passe à l'étape d'erreur.
            string login = _Consommateur.Login;
            while (_WizardParent.LoginExist(true))
            {
                // If LoginExist returns true but the login did not change, the next round would
                // ask about the same login again. The loop therefore ends by throwing the
                // translated connection-failure message out of the constructor.
                if (_Consommateur.Login == login)
                    throw new Exception(_Translator.GetTranslation("FrmAssistantNewConsumerWizard.Message.InfoEchecConnexion"));
                // Remembers the new login so the next round can tell whether it was regenerated
                // again.
                login = _Consommateur.Login;
            }
            txtLogin.Text = _Consommateur.Login;
            txtPassword.Text = _Consommateur.Password;
        }

        private void btnPrecedent_Click(object sender, EventArgs e)
        {
            _WizardParent.Previous(5);
        }

        private void btnSuivant_Click(object sender, EventArgs e)
        {
            // Disabling the UserControl also disables all its children, so Create and Back cannot
            // be clicked while the call runs.
            Enabled = false;
            bool ok;
            try
            {
                ok = _WizardParent.GenererCompteConsommateur();
            }
            finally
            {
                // Re-enabling happens in finally, so the step is usable again even when the
                // creation call throws and the exception propagates.
                Enabled = true;
            }
            // The warning appears after re-enabling, so the user can retry or go back.
            if (ok)
                _WizardParent.Next(5);
            else
                MessageBox.Show(_Translator.GetTranslation("FrmAssistantNewConsumerWizard.Message.EchecCreation"),
                    _Translator.GetTranslation("FrmAssistantNewConsumerWizard.Message.TitreQuestionCreation"),
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        #region Code généré par le Concepteur de composants
        private System.ComponentModel.IContainer components = null;
        private Label lblTitle;
        private Label lblInfo;
        private Label lblLogin;
        private TextBox txtLogin;
        private Label lblPassword;
        private TextBox txtPassword;
        private Button btnSuivant;
        private Button btnPrecedent;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.lblTitle = new Label();
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new Font("Trebuchet MS", 14.25F, FontStyle.Bold | FontStyle.Italic);
            this.lblTitle.ForeColor = SystemColors.ControlLight;
            this.lblTitle.Location = new Point(3, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Text = "#Etape 5 / 5 : Vos identifiants";
            this.lblInfo = new Label();
            this.lblInfo.AutoSize = true;
            this.lblInfo.Location = new Point(4, 37);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Text = "#Notez vos identifiants, puis créez votre compte.";
            this.lblLogin = new Label();
            this.lblLogin.AutoSize = true;
            this.lblLogin.Location = new Point(34, 71);
            this.lblLogin.Name = "lblLogin";
            this.lblLogin.Text = "#Identifiant";
            this.txtLogin = new TextBox();
            this.txtLogin.Location = new Point(227, 68);
            this.txtLogin.Name = "txtLogin";
            this.txtLogin.ReadOnly = true;
            this.txtLogin.Size = new Size(275, 23);
            this.lblPassword = new Label();
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new Point(34, 105);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Text = "#Mot de passe";
            this.txtPassword = new TextBox();
            this.txtPassword.Location = new Point(227, 102);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.ReadOnly = true;
            this.txtPassword.Size = new Size(275, 23);
            this.btnSuivant = new Button();
            this.btnSuivant.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnSuivant.Location = new Point(562, 454);
            this.btnSuivant.Name = "btnSuivant";
            this.btnSuivant.Size = new Size(75, 23);
            this.btnSuivant.Text = "#Créer";
            this.btnSuivant.Click += new EventHandler(this.btnSuivant_Click);
            this.btnPrecedent = new Button();
            this.btnPrecedent.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnPrecedent.Location = new Point(481, 454);
            this.btnPrecedent.Name = "btnPrecedent";
            this.btnPrecedent.Size = new Size(75, 23);
            this.btnPrecedent.Text = "#Précédent";
            this.btnPrecedent.Click += new EventHandler(this.btnPrecedent_Click);
            this.BackColor = Color.Transparent;
            this.Controls.AddRange(new Control[] { this.lblTitle, this.lblInfo, this.lblLogin, this.txtLogin, this.lblPassword, this.txtPassword, this.btnPrecedent, this.btnSuivant });
            this.Font = new Font("Trebuchet MS", 9.75F);
            this.Name = "UcAssistantNewConsumerWizardStep5";
            this.Size = new Size(640, 480);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
