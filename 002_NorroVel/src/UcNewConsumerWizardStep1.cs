/*
 * A wizard page that collects a consumer's account type, civility, family name, first name and
 * e-mail, and writes each edit straight into the shared Consommateur object. The constructor
 * translates the page, fills the civility list, then loads the consumer's current values into the
 * controls, which can fire the change handlers. Each handler recomputes two flags that enable the
 * Next button. Clicking Next hands control back to the parent wizard with step 1.
 */
using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.Tools;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NorroVel {

	#region Class UcNewConsumerWizardStep1

	public class UcNewConsumerWizardStep1 : UserControl {
		#region Fields

		FrmNewConsumerWizard _WizardParent;
		Translator _Translator;
		Consommateur _Consommateur;
		/// <summary>
		/// The two validation flags start false. Each handler combines them into
		/// btnSuivant.Enabled, so Next stays off until both are true.
		/// </summary>
		bool _CheckNom;
		bool _CheckPrenom;

		private IContainer components;
		private Label lblTitle;
		private Label lblQuestCompte;
		private RadioButton rdoCompteParticulier;
		private RadioButton rdoCompteCE;
		private Label lblQuestNomFamille;
		private TextBox txtNomFamille;
		private TextBox txtPrenom;
		private Label lblQuestPrenom;
		private TextBox txtEmail;
		private Label lblQuestEmail;
		private Button btnSuivant;
		private Label lblCivilite;
		private ComboBox cboCivilite;

		#endregion Fields

		#region Constructors

		/// <summary>
		/// Only builds the designer controls. The public constructor chains here so the controls
		/// exist before they are translated and filled.
		/// </summary>
		private UcNewConsumerWizardStep1() {
			InitializeComponent();
		}

		public UcNewConsumerWizardStep1(FrmNewConsumerWizard wizardParent, Translator translator, Consommateur consommateur)
			: this() {
			_CheckNom = false;
			_CheckPrenom = false;
			_WizardParent = wizardParent;
			_Consommateur = consommateur;
			_Translator = translator;
			_Translator.Translation(this);

			Init();

			// If the loaded name is empty, setting Text raises no TextChanged, and the button
			// stays disabled.
			btnSuivant.Enabled = false;

			// Checking the committee button raises its CheckedChanged, which clears and disables
			// the first name.
			rdoCompteCE.Checked = _Consommateur.CompteComiteEntreprise;
			rdoCompteParticulier.Checked = !_Consommateur.CompteComiteEntreprise;
			txtNomFamille.Text = _Consommateur.Nom;
			txtPrenom.Text = _Consommateur.Prenom;
			txtEmail.Text = _Consommateur.Email;
			_Consommateur.TypeCons = 'C';
			// The stored value is used directly as a combo index. It must be -1 to 3, matching the
			// four items Init inserted; anything else makes the ComboBox throw.
			cboCivilite.SelectedIndex = _Consommateur.Civilite;
			// The designer hides and disables both radio buttons. They are shown only when the
			// loaded consumer already has a committee account.
			if (rdoCompteCE.Checked)
			{
				rdoCompteCE.Enabled = true;
				rdoCompteCE.Visible = true;
				rdoCompteParticulier.Enabled = true;
				rdoCompteParticulier.Visible = true;
			}
		}

		private void Init() {
			string undefText = _Translator.GetTranslation("UcNewConsumerWizardStep1.cmbCivilite.Undef");
			string madammeText = _Translator.GetTranslation("Civilite.Madame");
			string monsieurText = _Translator.GetTranslation("Civilite.Monsieur");
			string madegmoiselleText = _Translator.GetTranslation("Civilite.Mademoiselle");

			// Insertion order must match the Civilite enum. A '#'-prefixed placeholder is used
			// when a lookup returns null.
			cboCivilite.Items.Insert(0, undefText == null ? "#Sélectionnez" : undefText);
			cboCivilite.Items.Insert(1, madammeText == null ? "#Madamme" : madammeText);
			cboCivilite.Items.Insert(2, monsieurText == null ? "#Monsieur" : monsieurText);
			cboCivilite.Items.Insert(3, madegmoiselleText == null ? "#Mademoiselle" : madegmoiselleText);

			if (_WizardParent.ModeModification)
			{
				lblTitle.Text = _Translator.GetTranslation("UcNewConsumerWizardStep1.lblTitle.TextModification");
			}
		}

		#endregion Constructors

		#region Public Methodes

		public enum Civilite {
			UNDEF = 0,
			MADAME = 1,
			MONSIEUR = 2,
			MADEMOISELLE = 3
		}

		#endregion Public Methodes

		#region Events

		private void btnSuivant_Click(object sender, EventArgs e) {
			_WizardParent.Next(1);
		}

		private void cmbCivilite_SelectedIndexChanged(object sender, EventArgs e) {
			_Consommateur.Civilite = cboCivilite.SelectedIndex;
		}

		private void txtNomFamille_TextChanged(object sender, EventArgs e) { 
			_Consommateur.Nom = txtNomFamille.Text;
			_CheckNom = txtNomFamille.Text != "";
			btnSuivant.Enabled = _CheckPrenom && _CheckNom;
		}

		private void txtPrenom_TextChanged(object sender, EventArgs e) { 
			_Consommateur.Prenom = txtPrenom.Text;
			// Committee accounts need no first name. With the committee button checked and an
			// empty box, the flag is still true.
			_CheckPrenom = rdoCompteCE.Checked || (rdoCompteParticulier.Checked && txtPrenom.Text != "");
			btnSuivant.Enabled = _CheckPrenom && _CheckNom;
		}

		private void txtEmail_TextChanged(object sender, EventArgs e) { 
			_Consommateur.Email = txtEmail.Text; 
		}

		private void rdoCompteParticulier_CheckedChanged(object sender, EventArgs e) {
			txtPrenom.Enabled = true;
			_Consommateur.CompteComiteEntreprise = false;
			_CheckPrenom = rdoCompteCE.Checked || (rdoCompteParticulier.Checked && txtPrenom.Text != "");
			btnSuivant.Enabled = _CheckPrenom && _CheckNom;
		}

		private void rdoCompteCE_CheckedChanged(object sender, EventArgs e) {
			// CheckedChanged fires on unchecking as well as checking. This clearing therefore also
			// runs when the user switches back to the private account.
			txtPrenom.Text = "";
			txtPrenom.Enabled = false;
			_Consommateur.CompteComiteEntreprise = true;
			_CheckPrenom = rdoCompteCE.Checked || (rdoCompteParticulier.Checked && txtPrenom.Text != "");
			btnSuivant.Enabled = _CheckPrenom && _CheckNom;
		}

		void txt_KeyUp(object sender, KeyEventArgs e) {Zenrotix.Tools.Util.txt_KeyUp(sender, e);}

		#endregion Events

		#region Designer

		protected override void Dispose(bool disposing) {
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Initial state: the private account is checked, and both radio buttons are hidden and
		/// disabled until the constructor decides.
		/// </summary>
		private void InitializeComponent() {
			lblTitle = new Label();
			lblQuestCompte = new Label();
			rdoCompteParticulier = new RadioButton();
			rdoCompteCE = new RadioButton();
			lblQuestNomFamille = new Label();
			txtNomFamille = new TextBox();
			txtPrenom = new TextBox();
			lblQuestPrenom = new Label();
			txtEmail = new TextBox();
			lblQuestEmail = new Label();
			btnSuivant = new Button();
			lblCivilite = new Label();
			cboCivilite = new ComboBox();
			SuspendLayout();
			// 
			// lblTitle
			// 
			lblTitle.AutoSize = true;
			lblTitle.Font = new Font("Trebuchet MS", 14.25F, FontStyle.Bold | FontStyle.Italic);
			lblTitle.ForeColor = SystemColors.ControlLight;
			lblTitle.Location = new Point(3, 0);
			lblTitle.Name = "lblTitle";
			lblTitle.Size = new Size(221, 24);
			lblTitle.TabIndex = 0;
			lblTitle.Text = "#Etape 1 / 7 : Etat civil";
			// 
			// lblQuestCompte
			// 
			lblQuestCompte.AutoSize = true;
			lblQuestCompte.Location = new Point(3, 39);
			lblQuestCompte.Name = "lblQuestCompte";
			lblQuestCompte.Size = new Size(256, 18);
			lblQuestCompte.TabIndex = 1;
			lblQuestCompte.Text = "#Quel type de compte voulez-vous ouvrir ?";
			// 
			// rdoCompteParticulier
			// 
			rdoCompteParticulier.AutoSize = true;
			rdoCompteParticulier.Checked = true;
			rdoCompteParticulier.Enabled = false;
			rdoCompteParticulier.Location = new Point(68, 89);
			rdoCompteParticulier.Name = "rdoCompteParticulier";
			rdoCompteParticulier.Size = new Size(172, 22);
			rdoCompteParticulier.TabIndex = 2;
			rdoCompteParticulier.TabStop = true;
			rdoCompteParticulier.Text = "#Compte pour particulier";
			rdoCompteParticulier.UseVisualStyleBackColor = true;
			rdoCompteParticulier.Visible = false;
			rdoCompteParticulier.KeyUp += new KeyEventHandler(txt_KeyUp);
			rdoCompteParticulier.CheckedChanged += new EventHandler(rdoCompteParticulier_CheckedChanged);
			// 
			// rdoCompteCE
			// 
			rdoCompteCE.AutoSize = true;
			rdoCompteCE.Enabled = false;
			rdoCompteCE.ImeMode = ImeMode.NoControl;
			rdoCompteCE.Location = new Point(68, 131);
			rdoCompteCE.Name = "rdoCompteCE";
			rdoCompteCE.Size = new Size(225, 22);
			rdoCompteCE.TabIndex = 3;
			rdoCompteCE.Text = "#Compte pour comité d'entreprise";
			rdoCompteCE.UseVisualStyleBackColor = true;
			rdoCompteCE.Visible = false;
			rdoCompteCE.KeyUp += new KeyEventHandler(txt_KeyUp);
			rdoCompteCE.CheckedChanged += new EventHandler(rdoCompteCE_CheckedChanged);
			// 
			// lblQuestNomFamille
			// 
			lblQuestNomFamille.AutoSize = true;
			lblQuestNomFamille.Font = new Font("Trebuchet MS", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			lblQuestNomFamille.ImeMode = ImeMode.NoControl;
			lblQuestNomFamille.Location = new Point(3, 258);
			lblQuestNomFamille.Name = "lblQuestNomFamille";
			lblQuestNomFamille.Size = new Size(207, 18);
			lblQuestNomFamille.TabIndex = 4;
			lblQuestNomFamille.Text = "#Quel est votre nom de famille ?";
			// 
			// txtNomFamille
			// 
			txtNomFamille.Location = new Point(67, 301);
			txtNomFamille.MaxLength = 50;
			txtNomFamille.Name = "txtNomFamille";
			txtNomFamille.Size = new Size(400, 23);
			txtNomFamille.TabIndex = 5;
			txtNomFamille.TextChanged += new EventHandler(txtNomFamille_TextChanged);
			txtNomFamille.KeyUp += new KeyEventHandler(txt_KeyUp);
			// 
			// txtPrenom
			// 
			txtPrenom.Location = new Point(67, 389);
			txtPrenom.MaxLength = 50;
			txtPrenom.Name = "txtPrenom";
			txtPrenom.Size = new Size(400, 23);
			txtPrenom.TabIndex = 7;
			txtPrenom.TextChanged += new EventHandler(txtPrenom_TextChanged);
			txtPrenom.KeyUp += new KeyEventHandler(txt_KeyUp);
			// 
			// lblQuestPrenom
			// 
			lblQuestPrenom.AutoSize = true;
			lblQuestPrenom.Font = new Font("Trebuchet MS", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			lblQuestPrenom.ImeMode = ImeMode.NoControl;
			lblQuestPrenom.Location = new Point(3, 346);
			lblQuestPrenom.Name = "lblQuestPrenom";
			lblQuestPrenom.Size = new Size(163, 18);
			lblQuestPrenom.TabIndex = 6;
			lblQuestPrenom.Text = "#Quel est votre prénom ?";
			// 
			// txtEmail
			// 
			txtEmail.Location = new Point(67, 473);
			txtEmail.MaxLength = 50;
			txtEmail.Name = "txtEmail";
			txtEmail.Size = new Size(400, 23);
			txtEmail.TabIndex = 9;
			txtEmail.TextChanged += new EventHandler(txtEmail_TextChanged);
			txtEmail.KeyUp += new KeyEventHandler(txt_KeyUp);
			// 
			// lblQuestEmail
			// 
			lblQuestEmail.AutoSize = true;
			lblQuestEmail.ImeMode = ImeMode.NoControl;
			lblQuestEmail.Location = new Point(3, 432);
			lblQuestEmail.Name = "lblQuestEmail";
			lblQuestEmail.Size = new Size(199, 18);
			lblQuestEmail.TabIndex = 8;
			lblQuestEmail.Text = "#Avez-vous une adresse e-mail ?";
			// 
			// btnSuivant
			// 
			btnSuivant.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnSuivant.Font = new Font("Trebuchet MS", 8.25F);
			btnSuivant.Location = new Point(722, 574);
			btnSuivant.Name = "btnSuivant";
			btnSuivant.Size = new Size(75, 23);
			btnSuivant.TabIndex = 10;
			btnSuivant.Text = "#Suivant";
			btnSuivant.UseVisualStyleBackColor = true;
			btnSuivant.Click += new EventHandler(btnSuivant_Click);
			// 
			// lblCivilite
			// 
			lblCivilite.AutoSize = true;
			lblCivilite.Location = new Point(3, 173);
			lblCivilite.Name = "lblCivilite";
			lblCivilite.Size = new Size(161, 18);
			lblCivilite.TabIndex = 11;
			lblCivilite.Text = "#Quelle est votre civilité ?";
			// 
			// cboCivilite
			// 
			cboCivilite.FormattingEnabled = true;
			cboCivilite.Location = new Point(67, 211);
			cboCivilite.Name = "cboCivilite";
			cboCivilite.Size = new Size(121, 26);
			cboCivilite.TabIndex = 12;
			cboCivilite.SelectedIndexChanged += new EventHandler(cmbCivilite_SelectedIndexChanged);
			// 
			// UcNewConsumerWizardStep1
			// 
			AutoScaleDimensions = new SizeF(7F, 18F);
			AutoScaleMode = AutoScaleMode.Font;
			AutoSize = true;
			BackColor = Color.Transparent;
			Controls.Add(cboCivilite);
			Controls.Add(lblCivilite);
			Controls.Add(btnSuivant);
			Controls.Add(txtEmail);
			Controls.Add(lblQuestEmail);
			Controls.Add(txtPrenom);
			Controls.Add(lblQuestPrenom);
			Controls.Add(txtNomFamille);
			Controls.Add(lblQuestNomFamille);
			Controls.Add(rdoCompteCE);
			Controls.Add(rdoCompteParticulier);
			Controls.Add(lblQuestCompte);
			Controls.Add(lblTitle);
			DoubleBuffered = true;
			Font = new Font("Trebuchet MS", 9.75F);
			Margin = new Padding(3, 4, 3, 4);
			Name = "UcNewConsumerWizardStep1";
			Size = new Size(800, 600);
			ResumeLayout(false);
			PerformLayout();
		}

		#endregion Designer
	}

	#endregion Class UcNewConsumerWizardStep1
}
