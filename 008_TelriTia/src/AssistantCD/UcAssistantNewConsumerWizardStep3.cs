/*
 * Provides step 3 of a new-consumer wizard, a user control that collects the current address and
 * phone number into a shared Adresse object. The constructor fills the text boxes from the
 * Adresse, or builds the recipient from the consumer's name. Each TextChanged handler writes its
 * box straight back into that Adresse, so the object always holds what is on screen. The six
 * required fields also set a flag, and the Next button stays enabled only while all six flags are
 * true.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.Tools;


namespace TelriTia.AssistantCD
{
	public class UcAssistantNewConsumerWizardStep3 : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Label lblQuestAdresse;
		private System.Windows.Forms.Label lblNomDestinataire;
		private System.Windows.Forms.Label lblCptAdr1;
		private System.Windows.Forms.Label lblCptAdr2;
		private System.Windows.Forms.Label lblRue;
		private System.Windows.Forms.Label lblBP;
		private System.Windows.Forms.Label lblCodePostal;
		private System.Windows.Forms.Label lblVille;
		private System.Windows.Forms.Label lblPays;
		private System.Windows.Forms.TextBox txtDestinataire;
        private System.Windows.Forms.TextBox txtCptAdr1;
        private System.Windows.Forms.TextBox txtCptAdr2;
        private System.Windows.Forms.TextBox txtRue;
        private System.Windows.Forms.TextBox txtBP;
        private System.Windows.Forms.TextBox txtCodePostal;
        private System.Windows.Forms.TextBox txtVille;
        private System.Windows.Forms.TextBox txtPays;
        private System.Windows.Forms.Button btnSuivant;
        private System.Windows.Forms.Button btnPrecedent;
		private System.Windows.Forms.RadioButton rdoOui;
        private System.Windows.Forms.RadioButton rdoNon;
        private System.Windows.Forms.Label lblQuestAdrFacturation;
		private System.Windows.Forms.Label lblTelephone;
        private System.Windows.Forms.TextBox txtTelephone;

		
        /// <summary>
        /// Receives the Previous/Next calls, each tagged with step number 3.
        /// </summary>
        private FrmAssistantNewConsumerWizard _WizardParent;
        private Translator _Translator;
		/// <summary>
		/// Only read during construction, to prefill the recipient name.
		/// </summary>
		private Consommateur _Consommateur;
        /// <summary>
        /// Written to by every TextChanged handler, so edits reach the caller's Adresse as the user
        /// types.
        /// </summary>
        private Adresse _Adresse;

		/// <summary>
		/// Each flag is true when its required box is non-empty: recipient, street, postal code,
		/// city, country and phone.
		/// </summary>
		private bool _CheckDestinataire;
		private bool _CheckRue;
		private bool _CheckCodePostal;
		private bool _CheckVille;
		private bool _CheckPays;
		private bool _CheckPhone;
		/// <summary>
		/// Variable nécessaire au concepteur.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// False by default, because the designer checks rdoNon and leaves rdoOui unchecked.
		/// </summary>
		public bool AdresseDeFacturationDifferente
		{
			get { return this.rdoOui.Checked; }
		}
		/// <summary>
		/// Private so that callers must use the constructor that supplies the wizard and the
		/// address objects.
		/// </summary>
		private UcAssistantNewConsumerWizardStep3()
		{
			// Cet appel est requis par le Concepteur Windows Form.
			InitializeComponent();

		}

		public UcAssistantNewConsumerWizardStep3(FrmAssistantNewConsumerWizard wizardParent,Translator translator,Consommateur consommateur,Adresse adresse) : this()
		{
            _CheckCodePostal = false;
            _CheckDestinataire = false;
            _CheckPays = false;
            _CheckRue = false;
            _CheckVille = false;
            _CheckPhone = false;
			_WizardParent = wizardParent;
			_Consommateur = consommateur;
			// The fields must be assigned before the text boxes are filled below, because setting
			// Text raises TextChanged and the handlers dereference _Adresse.
			_Adresse = adresse;
			_Translator = translator;
            _Translator.Translation(this);
			// Starts disabled. The handlers triggered by the prefill below recompute it.
			btnSuivant.Enabled = false;
			// Pré-remplissage si l'adresse est vide
			if(_Adresse.Identite == null || _Adresse.Identite == "")
			{
				// With Nom "Durand" and Prenom "Anne", the box first gets "Durand" and then
				// "Durand Anne". Each assignment raises TextChanged, so Identite and its flag
				// follow both steps.
				if(_Consommateur.Nom != null && _Consommateur.Nom != "")
				{
					txtDestinataire.Text = _Consommateur.Nom;
					if(_Consommateur.Prenom != null &&  _Consommateur.Prenom != "")
					{
						txtDestinataire.Text +=" "+ _Consommateur.Prenom;
					}
				}
				
            }
            else
            {
                txtDestinataire.Text = _Adresse.Identite;
            }
            // Each assignment raises TextChanged when the value differs from the box, which copies
            // it back into _Adresse and updates any flag.
            txtBP.Text = _Adresse.BoitePostale;
            txtCodePostal.Text = _Adresse.CodePostal;
            txtCptAdr1.Text = _Adresse.ComplementAdresse1;
            txtCptAdr2.Text = _Adresse.ComplementAdresse2;
            txtPays.Text = _Adresse.Pays;
            // Recomputed here as well, since the designer preloads txtPays with "France" and
            // TextChanged fires only when the text actually changes.
            _CheckPays = txtPays.Text != "";
            txtRue.Text = _Adresse.Rue;
            // The phone box is not prefilled, so _CheckPhone stays false and Next stays disabled
            // until a phone number is typed.
            txtVille.Text = _Adresse.Ville;

		}

		/// <summary>
		/// The two address complements and the postal box do not take part in this check.
		/// </summary>
		private bool CheckFormulaire()
		{
            return _CheckCodePostal && _CheckDestinataire && _CheckPays && _CheckRue && _CheckVille && _CheckPhone;
		}
    
		private void btnPrecedent_Click(object sender, System.EventArgs e)
		{
			this._WizardParent.Previous(3);
		}

		private void btnSuivant_Click(object sender, System.EventArgs e)
		{
			this._WizardParent.Next(3);
		}

		private void txtDestinataire_TextChanged(object sender, System.EventArgs e)
		{
			this._Adresse.Identite = this.txtDestinataire.Text;
			// Only an exact empty string clears the flag, so a value of spaces counts as filled.
			this._CheckDestinataire = this.txtDestinataire.Text != "";
			this.btnSuivant.Enabled = this.CheckFormulaire();
		}

		private void txtCptAdr1_TextChanged(object sender, System.EventArgs e)
		{
			// Optional field: it is stored but has no flag and does not change the Next button.
			this._Adresse.ComplementAdresse1 = this.txtCptAdr1.Text;
		}

		private void txtCptAdr2_TextChanged(object sender, System.EventArgs e)
		{
			this._Adresse.ComplementAdresse2 = this.txtCptAdr2.Text;
		}

		private void txtRue_TextChanged(object sender, System.EventArgs e)
		{
			this._Adresse.Rue = this.txtRue.Text;
			this._CheckRue = this.txtRue.Text != "";
			this.btnSuivant.Enabled = this.CheckFormulaire();
		}

		private void txtBP_TextChanged(object sender, System.EventArgs e)
		{
			this._Adresse.BoitePostale = this.txtBP.Text;
		}

		private void txtCodePostal_TextChanged(object sender, System.EventArgs e)
		{
			this._Adresse.CodePostal = this.txtCodePostal.Text;
			this._CheckCodePostal = this.txtCodePostal.Text != "";
			this.btnSuivant.Enabled = this.CheckFormulaire();
		}

		private void txtVille_TextChanged(object sender, System.EventArgs e)
		{
			this._Adresse.Ville = this.txtVille.Text;
			this._CheckVille = this.txtVille.Text != "";
			this.btnSuivant.Enabled = this.CheckFormulaire();
		}

		private void txtPays_TextChanged(object sender, System.EventArgs e)
		{
			this._Adresse.Pays = this.txtPays.Text;
			this._CheckPays = this.txtPays.Text != "";
			this.btnSuivant.Enabled = this.CheckFormulaire();
		}

		private void txtTelephone_TextChanged(object sender, System.EventArgs e)
		{
			this._Adresse.Telephone = this.txtTelephone.Text;
			this._CheckPhone = this.txtTelephone.Text != "";
			this.btnSuivant.Enabled = this.CheckFormulaire();
		}

        /// <summary>
        /// Shared by every text box and both radio buttons, and delegates to Util.txt_KeyUp.
        /// </summary>
        private void txt_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            Util.txt_KeyUp(sender, e); 
        }

		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Releases the designer container, then lets the base class dispose the child
			// controls.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Code généré par le Concepteur de composants
		/// <summary>
		/// Methode requise pour la prise en charge du concepteur - ne pas modifier
		/// le contenu de cette methode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblQuestAdresse = new System.Windows.Forms.Label();
            this.lblNomDestinataire = new System.Windows.Forms.Label();
            this.lblCptAdr1 = new System.Windows.Forms.Label();
            this.lblCptAdr2 = new System.Windows.Forms.Label();
            this.lblRue = new System.Windows.Forms.Label();
            this.lblBP = new System.Windows.Forms.Label();
            this.lblCodePostal = new System.Windows.Forms.Label();
            this.lblVille = new System.Windows.Forms.Label();
            this.lblPays = new System.Windows.Forms.Label();
            this.txtDestinataire = new System.Windows.Forms.TextBox();
            this.txtCptAdr1 = new System.Windows.Forms.TextBox();
            this.txtCptAdr2 = new System.Windows.Forms.TextBox();
            this.txtRue = new System.Windows.Forms.TextBox();
            this.txtBP = new System.Windows.Forms.TextBox();
            this.txtCodePostal = new System.Windows.Forms.TextBox();
            this.txtVille = new System.Windows.Forms.TextBox();
            this.txtPays = new System.Windows.Forms.TextBox();
            this.btnSuivant = new System.Windows.Forms.Button();
            this.btnPrecedent = new System.Windows.Forms.Button();
            this.rdoOui = new System.Windows.Forms.RadioButton();
            this.rdoNon = new System.Windows.Forms.RadioButton();
            this.lblQuestAdrFacturation = new System.Windows.Forms.Label();
            this.lblTelephone = new System.Windows.Forms.Label();
            this.txtTelephone = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Trebuchet MS", 14.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
            this.lblTitle.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.lblTitle.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblTitle.Location = new System.Drawing.Point(3, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(293, 24);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "#Etape 3 / 5 : Adresse courante";
            // 
            // lblQuestAdresse
            // 
            this.lblQuestAdresse.AutoSize = true;
            this.lblQuestAdresse.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblQuestAdresse.Location = new System.Drawing.Point(4, 37);
            this.lblQuestAdresse.Name = "lblQuestAdresse";
            this.lblQuestAdresse.Size = new System.Drawing.Size(221, 18);
            this.lblQuestAdresse.TabIndex = 1;
            this.lblQuestAdresse.Text = "#Quelle est votre adresse courante ?";
            // 
            // lblNomDestinataire
            // 
            this.lblNomDestinataire.AutoSize = true;
            this.lblNomDestinataire.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))));
            this.lblNomDestinataire.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblNomDestinataire.Location = new System.Drawing.Point(34, 71);
            this.lblNomDestinataire.Name = "lblNomDestinataire";
            this.lblNomDestinataire.Size = new System.Drawing.Size(90, 18);
            this.lblNomDestinataire.TabIndex = 2;
            this.lblNomDestinataire.Text = "#Destinataire";
            // 
            // lblCptAdr1
            // 
            this.lblCptAdr1.AutoSize = true;
            this.lblCptAdr1.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
            this.lblCptAdr1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblCptAdr1.Location = new System.Drawing.Point(34, 105);
            this.lblCptAdr1.Name = "lblCptAdr1";
            this.lblCptAdr1.Size = new System.Drawing.Size(157, 18);
            this.lblCptAdr1.TabIndex = 4;
            this.lblCptAdr1.Text = "#Complément d\'adresse 1";
            // 
            // lblCptAdr2
            // 
            this.lblCptAdr2.AutoSize = true;
            this.lblCptAdr2.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
            this.lblCptAdr2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblCptAdr2.Location = new System.Drawing.Point(34, 139);
            this.lblCptAdr2.Name = "lblCptAdr2";
            this.lblCptAdr2.Size = new System.Drawing.Size(157, 18);
            this.lblCptAdr2.TabIndex = 6;
            this.lblCptAdr2.Text = "#Complément d\'adresse 2";
            // 
            // lblRue
            // 
            this.lblRue.AutoSize = true;
            this.lblRue.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))));
            this.lblRue.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblRue.Location = new System.Drawing.Point(34, 173);
            this.lblRue.Name = "lblRue";
            this.lblRue.Size = new System.Drawing.Size(39, 18);
            this.lblRue.TabIndex = 8;
            this.lblRue.Text = "#Rue";
            // 
            // lblBP
            // 
            this.lblBP.AutoSize = true;
            this.lblBP.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
            this.lblBP.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblBP.Location = new System.Drawing.Point(34, 241);
            this.lblBP.Name = "lblBP";
            this.lblBP.Size = new System.Drawing.Size(29, 18);
            this.lblBP.TabIndex = 12;
            this.lblBP.Text = "#BP";
            // 
            // lblCodePostal
            // 
            this.lblCodePostal.AutoSize = true;
            this.lblCodePostal.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))));
            this.lblCodePostal.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblCodePostal.Location = new System.Drawing.Point(34, 207);
            this.lblCodePostal.Name = "lblCodePostal";
            this.lblCodePostal.Size = new System.Drawing.Size(87, 18);
            this.lblCodePostal.TabIndex = 10;
            this.lblCodePostal.Text = "#Code Postal";
            // 
            // lblVille
            // 
            this.lblVille.AutoSize = true;
            this.lblVille.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))));
            this.lblVille.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblVille.Location = new System.Drawing.Point(34, 275);
            this.lblVille.Name = "lblVille";
            this.lblVille.Size = new System.Drawing.Size(43, 18);
            this.lblVille.TabIndex = 14;
            this.lblVille.Text = "#Ville";
            // 
            // lblPays
            // 
            this.lblPays.AutoSize = true;
            this.lblPays.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))));
            this.lblPays.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblPays.Location = new System.Drawing.Point(34, 309);
            this.lblPays.Name = "lblPays";
            this.lblPays.Size = new System.Drawing.Size(44, 18);
            this.lblPays.TabIndex = 16;
            this.lblPays.Text = "#Pays";
            // 
            // txtDestinataire
            // 
            this.txtDestinataire.Location = new System.Drawing.Point(227, 68);
            this.txtDestinataire.MaxLength = 38;
            this.txtDestinataire.Name = "txtDestinataire";
            this.txtDestinataire.Size = new System.Drawing.Size(220, 23);
            this.txtDestinataire.TabIndex = 3;
            this.txtDestinataire.TextChanged += new System.EventHandler(this.txtDestinataire_TextChanged);
            this.txtDestinataire.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txt_KeyUp);
            // 
            // txtCptAdr1
            // 
            this.txtCptAdr1.Location = new System.Drawing.Point(227, 102);
            this.txtCptAdr1.MaxLength = 38;
            this.txtCptAdr1.Name = "txtCptAdr1";
            this.txtCptAdr1.Size = new System.Drawing.Size(275, 23);
            this.txtCptAdr1.TabIndex = 5;
            this.txtCptAdr1.TextChanged += new System.EventHandler(this.txtCptAdr1_TextChanged);
            this.txtCptAdr1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txt_KeyUp);
            // 
            // txtCptAdr2
            // 
            this.txtCptAdr2.Location = new System.Drawing.Point(227, 136);
            this.txtCptAdr2.MaxLength = 38;
            this.txtCptAdr2.Name = "txtCptAdr2";
            this.txtCptAdr2.Size = new System.Drawing.Size(275, 23);
            this.txtCptAdr2.TabIndex = 7;
            this.txtCptAdr2.TextChanged += new System.EventHandler(this.txtCptAdr2_TextChanged);
            this.txtCptAdr2.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txt_KeyUp);
            // 
            // txtRue
            // 
            this.txtRue.Location = new System.Drawing.Point(227, 170);
            this.txtRue.MaxLength = 38;
            this.txtRue.Name = "txtRue";
            this.txtRue.Size = new System.Drawing.Size(275, 23);
            this.txtRue.TabIndex = 9;
            this.txtRue.TextChanged += new System.EventHandler(this.txtRue_TextChanged);
            this.txtRue.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txt_KeyUp);
            // 
            // txtBP
            // 
            this.txtBP.Location = new System.Drawing.Point(227, 238);
            this.txtBP.MaxLength = 38;
            this.txtBP.Name = "txtBP";
            this.txtBP.Size = new System.Drawing.Size(220, 23);
            this.txtBP.TabIndex = 13;
            this.txtBP.TextChanged += new System.EventHandler(this.txtBP_TextChanged);
            this.txtBP.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txt_KeyUp);
            // 
            // txtCodePostal
            // 
            this.txtCodePostal.Location = new System.Drawing.Point(227, 204);
            this.txtCodePostal.MaxLength = 20;
            this.txtCodePostal.Name = "txtCodePostal";
            this.txtCodePostal.Size = new System.Drawing.Size(145, 23);
            this.txtCodePostal.TabIndex = 11;
            this.txtCodePostal.TextChanged += new System.EventHandler(this.txtCodePostal_TextChanged);
            this.txtCodePostal.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txt_KeyUp);
            // 
            // txtVille
            // 
            this.txtVille.Location = new System.Drawing.Point(227, 272);
            this.txtVille.MaxLength = 32;
            this.txtVille.Name = "txtVille";
            this.txtVille.Size = new System.Drawing.Size(220, 23);
            this.txtVille.TabIndex = 15;
            this.txtVille.TextChanged += new System.EventHandler(this.txtVille_TextChanged);
            this.txtVille.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txt_KeyUp);
            // 
            // txtPays
            // 
            this.txtPays.Location = new System.Drawing.Point(227, 306);
            this.txtPays.MaxLength = 38;
            this.txtPays.Name = "txtPays";
            this.txtPays.Size = new System.Drawing.Size(180, 23);
            this.txtPays.TabIndex = 17;
            this.txtPays.Text = "France";
            this.txtPays.TextChanged += new System.EventHandler(this.txtPays_TextChanged);
            this.txtPays.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txt_KeyUp);
            // 
            // btnSuivant
            // 
            this.btnSuivant.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))));
            this.btnSuivant.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnSuivant.Location = new System.Drawing.Point(562, 454);
            this.btnSuivant.Name = "btnSuivant";
            this.btnSuivant.Size = new System.Drawing.Size(75, 23);
            this.btnSuivant.TabIndex = 23;
            this.btnSuivant.Text = "#Suivant";
            this.btnSuivant.UseVisualStyleBackColor = true;
            this.btnSuivant.Click += new System.EventHandler(this.btnSuivant_Click);
            // 
            // btnPrecedent
            // 
            this.btnPrecedent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))));
            this.btnPrecedent.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnPrecedent.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnPrecedent.Location = new System.Drawing.Point(481, 454);
            this.btnPrecedent.Name = "btnPrecedent";
            this.btnPrecedent.Size = new System.Drawing.Size(75, 23);
            this.btnPrecedent.TabIndex = 24;
            this.btnPrecedent.Text = "#Précédent";
            this.btnPrecedent.UseVisualStyleBackColor = true;
            this.btnPrecedent.Click += new System.EventHandler(this.btnPrecedent_Click);
            // 
            // rdoOui
            // 
            this.rdoOui.AutoSize = true;
            this.rdoOui.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rdoOui.Location = new System.Drawing.Point(319, 415);
            this.rdoOui.Name = "rdoOui";
            this.rdoOui.Size = new System.Drawing.Size(53, 22);
            this.rdoOui.TabIndex = 22;
            this.rdoOui.Text = "#Oui";
            this.rdoOui.UseVisualStyleBackColor = true;
            this.rdoOui.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txt_KeyUp);
            // 
            // rdoNon
            // 
            this.rdoNon.AutoSize = true;
            this.rdoNon.Checked = true;
            this.rdoNon.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rdoNon.Location = new System.Drawing.Point(227, 415);
            this.rdoNon.Name = "rdoNon";
            this.rdoNon.Size = new System.Drawing.Size(55, 22);
            this.rdoNon.TabIndex = 21;
            this.rdoNon.TabStop = true;
            this.rdoNon.Text = "#Non";
            this.rdoNon.UseVisualStyleBackColor = true;
            this.rdoNon.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txt_KeyUp);
            // 
            // lblQuestAdrFacturation
            // 
            this.lblQuestAdrFacturation.AutoSize = true;
            this.lblQuestAdrFacturation.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblQuestAdrFacturation.Location = new System.Drawing.Point(4, 381);
            this.lblQuestAdrFacturation.Name = "lblQuestAdrFacturation";
            this.lblQuestAdrFacturation.Size = new System.Drawing.Size(458, 18);
            this.lblQuestAdrFacturation.TabIndex = 20;
            this.lblQuestAdrFacturation.Text = "#Votre adresse de facturation est-elle différente de votre adresse courante ?";
            // 
            // lblTelephone
            // 
            this.lblTelephone.AutoSize = true;
            this.lblTelephone.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTelephone.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblTelephone.Location = new System.Drawing.Point(34, 342);
            this.lblTelephone.Name = "lblTelephone";
            this.lblTelephone.Size = new System.Drawing.Size(80, 18);
            this.lblTelephone.TabIndex = 18;
            this.lblTelephone.Text = "#Téléphone";
            // 
            // txtTelephone
            // 
            this.txtTelephone.Location = new System.Drawing.Point(227, 339);
            this.txtTelephone.MaxLength = 20;
            this.txtTelephone.Name = "txtTelephone";
            this.txtTelephone.Size = new System.Drawing.Size(180, 23);
            this.txtTelephone.TabIndex = 19;
            this.txtTelephone.TextChanged += new System.EventHandler(this.txtTelephone_TextChanged);
            this.txtTelephone.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txt_KeyUp);
            // 
            // UcAssistantNewConsumerWizardStep3
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.txtTelephone);
            this.Controls.Add(this.lblTelephone);
            this.Controls.Add(this.btnPrecedent);
            this.Controls.Add(this.btnSuivant);
            this.Controls.Add(this.rdoOui);
            this.Controls.Add(this.rdoNon);
            this.Controls.Add(this.lblQuestAdrFacturation);
            this.Controls.Add(this.txtPays);
            this.Controls.Add(this.txtVille);
            this.Controls.Add(this.txtCodePostal);
            this.Controls.Add(this.txtBP);
            this.Controls.Add(this.txtRue);
            this.Controls.Add(this.txtCptAdr2);
            this.Controls.Add(this.txtCptAdr1);
            this.Controls.Add(this.txtDestinataire);
            this.Controls.Add(this.lblPays);
            this.Controls.Add(this.lblVille);
            this.Controls.Add(this.lblCodePostal);
            this.Controls.Add(this.lblBP);
            this.Controls.Add(this.lblRue);
            this.Controls.Add(this.lblCptAdr2);
            this.Controls.Add(this.lblCptAdr1);
            this.Controls.Add(this.lblNomDestinataire);
            this.Controls.Add(this.lblQuestAdresse);
            this.Controls.Add(this.lblTitle);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "UcAssistantNewConsumerWizardStep3";
            this.Size = new System.Drawing.Size(640, 480);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
