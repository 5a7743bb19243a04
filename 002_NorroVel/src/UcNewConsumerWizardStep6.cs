/*
 * Collects the account's login and password, and the save button is enabled only while the length,
 * space and confirmation rules hold, rechecked on every keystroke. On click the login is checked
 * against existing ones through the wizard data. Only when it is free are login and password
 * written into the shared consumer and the wizard advanced. Previous leaves the consumer
 * untouched.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.Tools;

namespace NorroVel
{
    /// <summary>
    /// Etape 6 de l'assistant compte : identifiant et mot de passe avec lesquels TelriTia se
    /// connecte pour ce compte. L'identifiant doit être libre.
    /// </summary>
    public class UcNewConsumerWizardStep6 : UserControl
    {
        private FrmNewConsumerWizard _WizardParent;
        private Translator _Translator;
        private Consommateur _Consommateur;

        private System.ComponentModel.IContainer components = null;
        private Label lblTitle;
        private Label lblLogin;
        private TextBox txtLogin;
        private Label lblPassword;
        private TextBox txtPassword;
        private Label lblConfirmation;
        private TextBox txtConfirmation;
        private Button btnPrecedent;
        private Button btnSuivant;

        public UcNewConsumerWizardStep6(FrmNewConsumerWizard wizardParent, Translator translator)
        {
            InitializeComponent();
            _WizardParent = wizardParent;
            _Translator = translator;
            _Consommateur = wizardParent.Consommateur;
            _Translator.Translation(this);
            if (_WizardParent.ModeModification)
            {
                lblTitle.Text = _Translator.GetTranslationDflt("UcNewConsumerWizardStep6.lblTitle.TextModification", lblTitle.Text);
            }
            txtLogin.Text = _Consommateur.Login;
            txtPassword.Text = _Consommateur.Password;
            // The confirmation is prefilled with the stored password so an existing account passes
            // the check without retyping.
            txtConfirmation.Text = _Consommateur.Password;
            // Needed when the assigned values equal the current empty text, since then no
            // TextChanged fires.
            btnSuivant.Enabled = NextStepPossible();
        }

        /// <summary>
        /// Identifiant d'au moins 4 caractères sans espace, mot de passe d'au moins 4 caractères,
        /// confirmé à l'identique.
        /// </summary>
        private bool NextStepPossible()
        {
            // Lengths count characters and the comparison is case-sensitive. "ab c" is refused for
            // its space, while "abcd" with the password "pass" typed twice is accepted. Only
            // spaces are tested, not other whitespace.
            return txtLogin.Text.Length >= 4 && !txtLogin.Text.Contains(" ")
                && txtPassword.Text.Length >= 4 && txtPassword.Text == txtConfirmation.Text;
        }

        private void txt_TextChanged(object sender, EventArgs e)
        {
            btnSuivant.Enabled = NextStepPossible();
        }

        private void btnPrecedent_Click(object sender, EventArgs e)
        {
            _WizardParent.Previous(6);
        }

        private void btnSuivant_Click(object sender, EventArgs e)
        {
            // The uniqueness check runs only on click; on a clash the method returns before
            // touching the consumer, leaving the user on this screen.
            if (_WizardParent.Data.LoginDejaUtilise(txtLogin.Text))
            {
                MessageBox.Show(_Translator.GetTranslation("UcNewConsumerWizardStep6.Message.InfoLoginExistant"),
                                _Translator.GetTranslation("UcNewConsumerWizardStep6.Message.TitreLoginExistant"),
                                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            _Consommateur.Login = txtLogin.Text;
            _Consommateur.Password = txtPassword.Text;
            _WizardParent.Next(6);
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
            lblTitle = new Label { AutoSize = true, Location = new Point(3, 0), Font = new Font("Trebuchet MS", 14.25F, FontStyle.Bold | FontStyle.Italic), ForeColor = SystemColors.ControlLight, Text = "#Identifiants de connexion" };
            lblLogin = new Label { AutoSize = true, Location = new Point(3, 60), Text = "#Identifiant :" };
            txtLogin = new TextBox { Location = new Point(250, 57), Size = new Size(250, 23), MaxLength = 50 };
            lblPassword = new Label { AutoSize = true, Location = new Point(3, 100), Text = "#Mot de passe :" };
            txtPassword = new TextBox { Location = new Point(250, 97), Size = new Size(250, 23), MaxLength = 50, UseSystemPasswordChar = true };
            lblConfirmation = new Label { AutoSize = true, Location = new Point(3, 140), Text = "#Confirmation :" };
            txtConfirmation = new TextBox { Location = new Point(250, 137), Size = new Size(250, 23), MaxLength = 50, UseSystemPasswordChar = true };
            foreach (TextBox t in new TextBox[] { txtLogin, txtPassword, txtConfirmation })
            {
                t.TextChanged += new EventHandler(txt_TextChanged);
            }
            btnPrecedent = new Button { Font = new Font("Trebuchet MS", 8.25F), Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Location = new Point(613, 567), Size = new Size(87, 23), Text = "#Précédent", UseVisualStyleBackColor = true };
            btnPrecedent.Click += new EventHandler(btnPrecedent_Click);
            btnSuivant = new Button { Font = new Font("Trebuchet MS", 8.25F), Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Location = new Point(706, 567), Size = new Size(87, 23), Text = "#Enregistrer", UseVisualStyleBackColor = true };
            btnSuivant.Click += new EventHandler(btnSuivant_Click);
            SuspendLayout();
            AutoScaleDimensions = new SizeF(7F, 18F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.Transparent;
            Font = new Font("Trebuchet MS", 9.75F);
            Controls.AddRange(new Control[] { lblTitle, lblLogin, txtLogin, lblPassword, txtPassword, lblConfirmation, txtConfirmation, btnPrecedent, btnSuivant });
            Name = "UcNewConsumerWizardStep6";
            Size = new Size(800, 600);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
