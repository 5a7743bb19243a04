/*
 * Runs the second wizard step. Each edit to civility, last name, first name or e-mail is copied at
 * once into the shared Consommateur, so the wizard gets the values without reading the controls.
 * The constructor fills the boxes from that same object, so a user who comes back to this step
 * finds the earlier entries. Next is enabled only when both name boxes hold text, and the e-mail
 * is optional and never checked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zenrotix.Tools;
using Consommateur = Zenrotix.TelriTia.ServiceClient.Service.Consommateur;

namespace TelriTia.AssistantCD
{
    /// <summary>
    /// Étape 2 : état civil du consommateur (civilité, nom, prénom, e-mail), écrit directement dans
    /// le Consommateur du wizard. Nom et prénom sont obligatoires.
    /// </summary>
    public class UcAssistantNewConsumerWizardStep2 : UserControl
    {
        private FrmAssistantNewConsumerWizard _WizardParent;
        private Translator _Translator;
        private Consommateur _Consommateur;
        /// <summary>
        /// Each name handler sees only its own box, so both results are kept here to combine them
        /// into the Next button state.
        /// </summary>
        private bool _CheckNom;
        private bool _CheckPrenom;

        private UcAssistantNewConsumerWizardStep2()
        {
            InitializeComponent();
        }

        public UcAssistantNewConsumerWizardStep2(FrmAssistantNewConsumerWizard wizardParent, Translator translator, Consommateur consommateur) : this()
        {
            _WizardParent = wizardParent;
            _Translator = translator;
            _Consommateur = consommateur;
            _Translator.Translation(this);

            // Même ordre que la civilité stockée : 0 non renseignée, 1 Madame, 2 Monsieur, 3 Mademoiselle.
            cboCivilite.Items.Add(_Translator.GetTranslation("UcNewConsumerWizardStep1.cmbCivilite.Undef") ?? "#Sélectionnez");
            cboCivilite.Items.Add(_Translator.GetTranslation("Civilite.Madame") ?? "#Madame");
            cboCivilite.Items.Add(_Translator.GetTranslation("Civilite.Monsieur") ?? "#Monsieur");
            cboCivilite.Items.Add(_Translator.GetTranslation("Civilite.Mademoiselle") ?? "#Mademoiselle");

            // Next starts disabled. If a stored name is empty, the box text does not change and no
            // TextChanged is raised, so the flags keep their false default, which is correct for
            // an empty name.
            btnSuivant.Enabled = false;
            // Les affectations déclenchent les TextChanged, qui recopient et réévaluent Suivant.
            txtNomFamille.Text = _Consommateur.Nom;
            txtPrenom.Text = _Consommateur.Prenom;
            txtEmail.Text = _Consommateur.Email;
            // Setting SelectedIndex raises SelectedIndexChanged, which writes the index back. A
            // stored civility of 7 is shown as index 0 and saved as 0.
            cboCivilite.SelectedIndex = (_Consommateur.Civilite >= 0 && _Consommateur.Civilite <= 3) ? _Consommateur.Civilite : 0;
        }

        private void btnPrecedent_Click(object sender, EventArgs e)
        {
            // Goes back without any check, since the values typed so far are already in the
            // Consommateur.
            _WizardParent.Previous(2);
        }

        private void btnSuivant_Click(object sender, EventArgs e)
        {
            _WizardParent.Next(2);
        }

        private void cboCivilite_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0, the prompt item, is stored too and means no civility was chosen.
            _Consommateur.Civilite = cboCivilite.SelectedIndex;
        }

        private void txtNomFamille_TextChanged(object sender, EventArgs e)
        {
            _Consommateur.Nom = txtNomFamille.Text;
            // The test uses the raw text rather than the trimmed text used in step 1, so a name
            // made only of spaces counts as filled.
            _CheckNom = txtNomFamille.Text != "";
            btnSuivant.Enabled = _CheckNom && _CheckPrenom;
        }

        private void txtPrenom_TextChanged(object sender, EventArgs e)
        {
            _Consommateur.Prenom = txtPrenom.Text;
            _CheckPrenom = txtPrenom.Text != "";
            btnSuivant.Enabled = _CheckNom && _CheckPrenom;
        }

        private void txtEmail_TextChanged(object sender, EventArgs e)
        {
            _Consommateur.Email = txtEmail.Text;
        }

        private void txt_KeyUp(object sender, KeyEventArgs e)
        {
            Util.txt_KeyUp(sender, e);
        }

        #region Code généré par le Concepteur de composants
        private System.ComponentModel.IContainer components = null;
        private Label lblTitle;
        private Label lblCivilite;
        private ComboBox cboCivilite;
        private Label lblQuestNomFamille;
        private TextBox txtNomFamille;
        private Label lblQuestPrenom;
        private TextBox txtPrenom;
        private Label lblQuestEmail;
        private TextBox txtEmail;
        private Button btnSuivant;
        private Button btnPrecedent;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private static Label NewLabel(string name, string text, int y)
        {
            Label l = new Label();
            l.AutoSize = true;
            l.Location = new Point(34, y);
            l.Name = name;
            l.Text = text;
            return l;
        }

        /// <summary>
        /// Gives every input box the same column and width, and attaches the caller's TextChanged
        /// handler plus the shared KeyUp handler.
        /// </summary>
        private TextBox NewTextBox(string name, int y, int maxLength, EventHandler textChanged)
        {
            TextBox t = new TextBox();
            t.Location = new Point(227, y);
            t.MaxLength = maxLength;
            t.Name = name;
            t.Size = new Size(275, 23);
            t.TextChanged += textChanged;
            t.KeyUp += new KeyEventHandler(this.txt_KeyUp);
            return t;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.lblTitle = NewLabel("lblTitle", "#Etape 2 / 5 : Etat civil", 0);
            this.lblTitle.Location = new Point(3, 0);
            this.lblTitle.Font = new Font("Trebuchet MS", 14.25F, FontStyle.Bold | FontStyle.Italic);
            this.lblTitle.ForeColor = SystemColors.ControlLight;
            this.lblCivilite = NewLabel("lblCivilite", "#Quelle est votre civilité ?", 71);
            this.cboCivilite = new ComboBox();
            this.cboCivilite.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboCivilite.Location = new Point(227, 68);
            this.cboCivilite.Name = "cboCivilite";
            this.cboCivilite.Size = new Size(180, 23);
            this.cboCivilite.SelectedIndexChanged += new EventHandler(this.cboCivilite_SelectedIndexChanged);
            this.lblQuestNomFamille = NewLabel("lblQuestNomFamille", "#Quel est votre nom de famille ?", 105);
            this.txtNomFamille = NewTextBox("txtNomFamille", 102, 38, this.txtNomFamille_TextChanged);
            this.lblQuestPrenom = NewLabel("lblQuestPrenom", "#Quel est votre prénom ?", 139);
            this.txtPrenom = NewTextBox("txtPrenom", 136, 38, this.txtPrenom_TextChanged);
            this.lblQuestEmail = NewLabel("lblQuestEmail", "#Avez-vous une adresse e-mail ?", 173);
            this.txtEmail = NewTextBox("txtEmail", 170, 100, this.txtEmail_TextChanged);
            this.btnSuivant = new Button();
            this.btnSuivant.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnSuivant.Location = new Point(562, 454);
            this.btnSuivant.Name = "btnSuivant";
            this.btnSuivant.Size = new Size(75, 23);
            this.btnSuivant.Text = "#Suivant";
            this.btnSuivant.Click += new EventHandler(this.btnSuivant_Click);
            this.btnPrecedent = new Button();
            this.btnPrecedent.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnPrecedent.Location = new Point(481, 454);
            this.btnPrecedent.Name = "btnPrecedent";
            this.btnPrecedent.Size = new Size(75, 23);
            this.btnPrecedent.Text = "#Précédent";
            this.btnPrecedent.Click += new EventHandler(this.btnPrecedent_Click);
            this.BackColor = Color.Transparent;
            this.Controls.AddRange(new Control[] { this.lblTitle, this.lblCivilite, this.cboCivilite, this.lblQuestNomFamille, this.txtNomFamille,
                this.lblQuestPrenom, this.txtPrenom, this.lblQuestEmail, this.txtEmail, this.btnPrecedent, this.btnSuivant });
            this.Font = new Font("Trebuchet MS", 9.75F);
            this.Name = "UcAssistantNewConsumerWizardStep2";
            this.Size = new Size(640, 480);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
