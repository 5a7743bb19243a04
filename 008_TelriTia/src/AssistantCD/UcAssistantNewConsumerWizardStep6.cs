/*
 * Runs the summary step. The constructor fills read-only boxes from the wizard's user, login and
 * password properties and from the photographer and photo count passed in, and nothing typed is
 * sent back. Finish hands completion to the wizard and then closes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zenrotix.Tools;
using Adresse = Zenrotix.TelriTia.ServiceClient.Service.Adresse;
using Consommateur = Zenrotix.TelriTia.ServiceClient.Service.Consommateur;
using Photographe = Zenrotix.TelriTia.ServiceClient.Service.Photographe;

namespace TelriTia.AssistantCD
{
    /// <summary>
    /// Dernière étape : récapitulatif du compte créé (identifiants, photographe, photos offertes
    /// par le solde de packs au format du tirage par défaut). Terminer clôt le wizard avec succès.
    /// </summary>
    public class UcAssistantNewConsumerWizardStep6 : UserControl
    {
        private FrmAssistantNewConsumerWizard _WizardParent;
        private Translator _Translator;

        private UcAssistantNewConsumerWizardStep6()
        {
            InitializeComponent();
        }

        public UcAssistantNewConsumerWizardStep6(FrmAssistantNewConsumerWizard wizardParent, Translator translator, Consommateur consommateur,
            int nbPhotos, String tirageParDefaut, Photographe photographe, Adresse adressePhotographe) : this()
        {
            _WizardParent = wizardParent;
            _Translator = translator;
            _Translator.Translation(this);

            txtUtilisateur.Text = _WizardParent.UtilisateurConsommateur;
            txtLogin.Text = _WizardParent.LoginConsommateur;
            txtPassword.Text = _WizardParent.PasswordConsommateur;
            // The address takes priority over the photographer's name, and if both are null the
            // box stays empty. The address shows the label, the street, then the postal code and
            // city on three lines, which is why its box is built taller and multiline.
            if (adressePhotographe != null)
                txtPhotographe.Text = adressePhotographe.Libelle + Environment.NewLine + adressePhotographe.Rue + Environment.NewLine
                    + adressePhotographe.CodePostal + " " + adressePhotographe.Ville;
            else if (photographe != null)
                txtPhotographe.Text = photographe.Nom;
            // Photos offertes : le solde de packs converti en tirages au format par défaut.
            txtPhotos.Text = nbPhotos > 0 ? nbPhotos.ToString("0") + " " + tirageParDefaut : "0";
        }

        private void btnTerminer_Click(object sender, EventArgs e)
        {
            // The wizard's completion handling in TraiterTermine runs first, then End is called.
            _WizardParent.TraiterTermine();
            _WizardParent.End();
        }

        #region Code généré par le Concepteur de composants
        private System.ComponentModel.IContainer components = null;
        private Label lblTitle;
        private TextBox txtUtilisateur;
        private TextBox txtLogin;
        private TextBox txtPassword;
        private TextBox txtPhotographe;
        private TextBox txtPhotos;
        private Button btnTerminer;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Adds a label and its read-only box as a pair on one row, with the label placed 3 pixels
        /// lower to line up with the box text. A height above 23 turns on Multiline, since a
        /// single-line box would not take the taller size.
        /// </summary>
        private TextBox AddLine(string name, string label, int y, int height)
        {
            Label l = new Label();
            l.AutoSize = true;
            l.Location = new Point(34, y + 3);
            l.Name = "lbl" + name;
            l.Text = label;
            TextBox t = new TextBox();
            t.Location = new Point(227, y);
            t.Name = "txt" + name;
            t.ReadOnly = true;
            t.Multiline = height > 23;
            t.Size = new Size(350, height);
            this.Controls.Add(l);
            this.Controls.Add(t);
            return t;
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
            this.lblTitle.Text = "#Votre compte est créé";
            this.Controls.Add(this.lblTitle);
            this.txtUtilisateur = AddLine("Utilisateur", "#Utilisateur", 40, 23);
            this.txtLogin = AddLine("Login", "#Identifiant", 74, 23);
            this.txtPassword = AddLine("Password", "#Mot de passe", 108, 23);
            this.txtPhotographe = AddLine("Photographe", "#Votre photographe", 142, 60);
            this.txtPhotos = AddLine("Photos", "#Photos offertes", 213, 23);
            this.btnTerminer = new Button();
            this.btnTerminer.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnTerminer.Location = new Point(562, 454);
            this.btnTerminer.Name = "btnTerminer";
            this.btnTerminer.Size = new Size(75, 23);
            this.btnTerminer.Text = "#Terminer";
            this.btnTerminer.Click += new EventHandler(this.btnTerminer_Click);
            this.Controls.Add(this.btnTerminer);
            this.BackColor = Color.Transparent;
            this.Font = new Font("Trebuchet MS", 9.75F);
            this.Name = "UcAssistantNewConsumerWizardStep6";
            this.Size = new Size(640, 480);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
