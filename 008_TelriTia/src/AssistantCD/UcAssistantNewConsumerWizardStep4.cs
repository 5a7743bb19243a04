/*
 * A wizard page in Windows Forms that gathers a billing address into an Adresse object it shares
 * with the parent wizard. The constructor translates the controls, then fills the text boxes from
 * the address. The recipient name falls back to the consumer's name and first name. Every
 * TextChanged handler writes its box's text straight back into the Adresse. The five bold-labelled
 * fields each keep a fill flag, and Next stays disabled until all five flags are true. Both
 * buttons hand control back to the parent wizard, passing this page's step number.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zenrotix.Tools;
using Adresse=Zenrotix.TelriTia.ServiceClient.Service.Adresse;
using Consommateur = Zenrotix.TelriTia.ServiceClient.Service.Consommateur;

namespace TelriTia.AssistantCD
{
    public class UcAssistantNewConsumerWizardStep4 : UserControl
    {
        #region Attributs
        /// <summary>
        /// References handed in by the parent wizard; edits go straight into the caller's Adresse
        /// object.
        /// </summary>
        private FrmAssistantNewConsumerWizard _WizardParent;
        private Translator _Translator;
        private Consommateur _Consommateur;
        private Adresse _Adresse;

        /// <summary>
        /// One flag per required field, each true once its box is non-empty; btnSuivant.Enabled is
        /// always the AND of all five.
        /// </summary>
        private bool _CheckDestinataire;
        private bool _CheckRue;
        private bool _CheckCodePostal;
        private bool _CheckVille;
        private bool _CheckPays;
        #endregion

        #region Constructeurs
        /// <summary>
        /// Private, so the page is only built through the public constructor, which chains here so
        /// every control exists and its handlers are subscribed before any field is filled.
        /// </summary>
        private UcAssistantNewConsumerWizardStep4()
        {
            InitializeComponent();
        }

        public UcAssistantNewConsumerWizardStep4(FrmAssistantNewConsumerWizard wizardParent, Translator translator, Consommateur consommateur, Adresse adresse) : this()
        {
            this._CheckCodePostal = false;
            this._CheckDestinataire = false;
            this._CheckPays = false;
            this._CheckRue = false;
            this._CheckVille = false;

            this._WizardParent = wizardParent;
            this._Consommateur = consommateur;
            this._Adresse = adresse;
            this._Translator = translator;
            // Runs before the boxes are filled, so the translator works on the designer's default
            // texts.
            this._Translator.Translation(this);
            // Disabled first; the TextChanged handlers raised by the assignments below re-enable
            // it only if all five required values arrive filled.
            this.btnSuivant.Enabled = false;

            // Example: Identite empty, Nom "Durand", Prenom "Luc" gives "Durand Luc"; setting the
            // box raises txtDestinataire_TextChanged, which copies that text back into Identite.
            if (this._Adresse.Identite == null || this._Adresse.Identite == "")
            {
                if (this._Consommateur.Nom != null && this._Consommateur.Nom != "")
                {
                    this.txtDestinataire.Text = this._Consommateur.Nom;
                    if (this._Consommateur.Prenom != null && this._Consommateur.Prenom != "")
                        this.txtDestinataire.Text += " " + this._Consommateur.Prenom;
                }
            }
            else
                this.txtDestinataire.Text = this._Adresse.Identite;
            // Each assignment that changes a box's text raises its TextChanged handler, so the
            // flags and the Adresse stay in step with what is shown.
            this.txtBP.Text = this._Adresse.BoitePostale;
            this.txtCodePostal.Text = this._Adresse.CodePostal;
            this.txtCptAdr1.Text = this._Adresse.ComplementAdresse1;
            this.txtCptAdr2.Text = this._Adresse.ComplementAdresse2;
            this.txtPays.Text = this._Adresse.Pays;
            this.txtRue.Text = this._Adresse.Rue;
            this.txtVille.Text = this._Adresse.Ville;

        }
        #endregion

        #region Gestion des evenements

        private void btnPrecedent_Click(object sender, EventArgs e)
        {
            // The constant 4 identifies this page to the parent wizard's navigation.
            this._WizardParent.Previous(4);
        }

        private void btnSuivant_Click(object sender, EventArgs e)
        {
            this._WizardParent.Next(4);
        }

        private void txtDestinataire_TextChanged(object sender, EventArgs e)
        {
            this._Adresse.Identite = this.txtDestinataire.Text;
            // Only the empty string counts as missing, so text made only of spaces passes.
            this._CheckDestinataire = this.txtDestinataire.Text != "";
            this.btnSuivant.Enabled = this._CheckCodePostal && this._CheckDestinataire && this._CheckPays && this._CheckRue && this._CheckVille;
        }

        /// <summary>
        /// Optional field: it is stored but has no flag, so it never affects btnSuivant.
        /// </summary>
        private void txtCptAdr1_TextChanged(object sender, EventArgs e)
        {
            this._Adresse.ComplementAdresse1 = this.txtCptAdr1.Text;
        }

        private void txtCptAdr2_TextChanged(object sender, EventArgs e)
        {
            this._Adresse.ComplementAdresse2 = this.txtCptAdr2.Text;
        }

        private void txtRue_TextChanged(object sender, EventArgs e)
        {
            this._Adresse.Rue = this.txtRue.Text;
            this._CheckRue = this.txtRue.Text != "";
            this.btnSuivant.Enabled = this._CheckCodePostal && this._CheckDestinataire && this._CheckPays && this._CheckRue && this._CheckVille;
        }

        private void txtBP_TextChanged(object sender, EventArgs e)
        {
            this._Adresse.BoitePostale = this.txtBP.Text;
        }

        private void txtCodePostal_TextChanged(object sender, EventArgs e)
        {
            this._Adresse.CodePostal = this.txtCodePostal.Text;
            this._CheckCodePostal = this.txtCodePostal.Text != "";
            this.btnSuivant.Enabled = this._CheckCodePostal && this._CheckDestinataire && this._CheckPays && this._CheckRue && this._CheckVille;
        }

        private void txtVille_TextChanged(object sender, EventArgs e)
        {
            this._Adresse.Ville = this.txtVille.Text;
            this._CheckVille = this.txtVille.Text != "";
            this.btnSuivant.Enabled = this._CheckCodePostal && this._CheckDestinataire && this._CheckPays && this._CheckRue && this._CheckVille;
        }

        private void txtPays_TextChanged(object sender, EventArgs e)
        {
            this._Adresse.Pays = this.txtPays.Text;
            this._CheckPays = this.txtPays.Text != "";
            this.btnSuivant.Enabled = this._CheckCodePostal && this._CheckDestinataire && this._CheckPays && this._CheckRue && this._CheckVille;
        }

        /// <summary>
        /// Optional like the other complement fields; the constructor does not fill this box from
        /// the address.
        /// </summary>
        private void txtTelephone_TextChanged(object sender, EventArgs e)
        {
            this._Adresse.Telephone = this.txtTelephone.Text;
        }
        #endregion

        #region Gestion des touches du clavier
        /// <summary>
        /// Every text box is wired to this handler, which passes the key event on unchanged to
        /// Util.txt_KeyUp.
        /// </summary>
        private void txt_KeyUp(object sender, KeyEventArgs e)
        {
            Util.txt_KeyUp(sender, e);
        }
        #endregion

        #region Code généré par le Concepteur de composants

        /// <summary> 
        /// Nettoyage des ressources utilisées.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and subscribes each text box's TextChanged and KeyUp handlers. It
        /// must run before the public constructor sets any Text. Most boxes accept 38 characters,
        /// the postal code and telephone 20, and the city 32.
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
            this.txtTelephone = new System.Windows.Forms.TextBox();
            this.lblTelephone = new System.Windows.Forms.Label();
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
            this.lblTitle.Size = new System.Drawing.Size(343, 24);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "#Etape 4 / 5 : Adresse de facturation";
            // 
            // lblQuestAdresse
            // 
            this.lblQuestAdresse.AutoSize = true;
            this.lblQuestAdresse.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblQuestAdresse.Location = new System.Drawing.Point(4, 37);
            this.lblQuestAdresse.Name = "lblQuestAdresse";
            this.lblQuestAdresse.Size = new System.Drawing.Size(253, 18);
            this.lblQuestAdresse.TabIndex = 1;
            this.lblQuestAdresse.Text = "#Quelle est votre adresse de facturation ?";
            // 
            // lblNomDestinataire
            // 
            this.lblNomDestinataire.AutoSize = true;
            this.lblNomDestinataire.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold);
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
            this.lblRue.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold);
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
            this.lblCodePostal.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold);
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
            this.lblVille.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold);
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
            this.lblPays.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold);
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
            this.txtDestinataire.KeyUp += new System.Windows.Forms.KeyEventHandler(txt_KeyUp);
            // 
            // txtCptAdr1
            // 
            this.txtCptAdr1.Location = new System.Drawing.Point(227, 102);
            this.txtCptAdr1.MaxLength = 38;
            this.txtCptAdr1.Name = "txtCptAdr1";
            this.txtCptAdr1.Size = new System.Drawing.Size(275, 23);
            this.txtCptAdr1.TabIndex = 5;
            this.txtCptAdr1.TextChanged += new System.EventHandler(this.txtCptAdr1_TextChanged);
            this.txtCptAdr1.KeyUp += new System.Windows.Forms.KeyEventHandler(txt_KeyUp);
            // 
            // txtCptAdr2
            // 
            this.txtCptAdr2.Location = new System.Drawing.Point(227, 136);
            this.txtCptAdr2.MaxLength = 38;
            this.txtCptAdr2.Name = "txtCptAdr2";
            this.txtCptAdr2.Size = new System.Drawing.Size(275, 23);
            this.txtCptAdr2.TabIndex = 7;
            this.txtCptAdr2.TextChanged += new System.EventHandler(this.txtCptAdr2_TextChanged);
            this.txtCptAdr2.KeyUp += new System.Windows.Forms.KeyEventHandler(txt_KeyUp);
            // 
            // txtRue
            // 
            this.txtRue.Location = new System.Drawing.Point(227, 170);
            this.txtRue.MaxLength = 38;
            this.txtRue.Name = "txtRue";
            this.txtRue.Size = new System.Drawing.Size(275, 23);
            this.txtRue.TabIndex = 9;
            this.txtRue.TextChanged += new System.EventHandler(this.txtRue_TextChanged);
            this.txtRue.KeyUp += new System.Windows.Forms.KeyEventHandler(txt_KeyUp);
            // 
            // txtBP
            // 
            this.txtBP.Location = new System.Drawing.Point(227, 238);
            this.txtBP.MaxLength = 38;
            this.txtBP.Name = "txtBP";
            this.txtBP.Size = new System.Drawing.Size(220, 23);
            this.txtBP.TabIndex = 13;
            this.txtBP.TextChanged += new System.EventHandler(this.txtBP_TextChanged);
            this.txtBP.KeyUp += new System.Windows.Forms.KeyEventHandler(txt_KeyUp);
            // 
            // txtCodePostal
            // 
            this.txtCodePostal.Location = new System.Drawing.Point(227, 204);
            this.txtCodePostal.MaxLength = 20;
            this.txtCodePostal.Name = "txtCodePostal";
            this.txtCodePostal.Size = new System.Drawing.Size(148, 23);
            this.txtCodePostal.TabIndex = 11;
            this.txtCodePostal.TextChanged += new System.EventHandler(this.txtCodePostal_TextChanged);
            this.txtCodePostal.KeyUp += new System.Windows.Forms.KeyEventHandler(txt_KeyUp);
            // 
            // txtVille
            // 
            this.txtVille.Location = new System.Drawing.Point(227, 272);
            this.txtVille.MaxLength = 32;
            this.txtVille.Name = "txtVille";
            this.txtVille.Size = new System.Drawing.Size(220, 23);
            this.txtVille.TabIndex = 15;
            this.txtVille.TextChanged += new System.EventHandler(this.txtVille_TextChanged);
            this.txtVille.KeyUp += new System.Windows.Forms.KeyEventHandler(txt_KeyUp);
            // 
            // txtPays
            // 
            this.txtPays.Location = new System.Drawing.Point(227, 306);
            this.txtPays.MaxLength = 38;
            this.txtPays.Name = "txtPays";
            this.txtPays.Size = new System.Drawing.Size(180, 23);
            this.txtPays.TabIndex = 17;
            this.txtPays.TextChanged += new System.EventHandler(this.txtPays_TextChanged);
            this.txtPays.KeyUp += new System.Windows.Forms.KeyEventHandler(txt_KeyUp);
            // 
            // btnSuivant
            // 
            this.btnSuivant.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSuivant.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnSuivant.Location = new System.Drawing.Point(562, 454);
            this.btnSuivant.Name = "btnSuivant";
            this.btnSuivant.Size = new System.Drawing.Size(75, 23);
            this.btnSuivant.TabIndex = 20;
            this.btnSuivant.Text = "#Suivant";
            this.btnSuivant.UseVisualStyleBackColor = true;
            this.btnSuivant.Click += new System.EventHandler(this.btnSuivant_Click);
            // 
            // btnPrecedent
            // 
            this.btnPrecedent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPrecedent.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnPrecedent.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnPrecedent.Location = new System.Drawing.Point(481, 454);
            this.btnPrecedent.Name = "btnPrecedent";
            this.btnPrecedent.Size = new System.Drawing.Size(75, 23);
            this.btnPrecedent.TabIndex = 21;
            this.btnPrecedent.Text = "#Précédent";
            this.btnPrecedent.UseVisualStyleBackColor = true;
            this.btnPrecedent.Click += new System.EventHandler(this.btnPrecedent_Click);
            // 
            // txtTelephone
            // 
            this.txtTelephone.Location = new System.Drawing.Point(227, 340);
            this.txtTelephone.MaxLength = 20;
            this.txtTelephone.Name = "txtTelephone";
            this.txtTelephone.Size = new System.Drawing.Size(180, 23);
            this.txtTelephone.TabIndex = 19;
            this.txtTelephone.TextChanged += new System.EventHandler(this.txtTelephone_TextChanged);
            this.txtTelephone.KeyUp += new System.Windows.Forms.KeyEventHandler(txt_KeyUp);
            // 
            // lblTelephone
            // 
            this.lblTelephone.AutoSize = true;
            this.lblTelephone.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTelephone.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblTelephone.Location = new System.Drawing.Point(34, 343);
            this.lblTelephone.Name = "lblTelephone";
            this.lblTelephone.Size = new System.Drawing.Size(75, 18);
            this.lblTelephone.TabIndex = 18;
            this.lblTelephone.Text = "#Téléphone";
            // 
            // UcAssistantNewConsumerWizardStep4
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.txtTelephone);
            this.Controls.Add(this.lblTelephone);
            this.Controls.Add(this.btnPrecedent);
            this.Controls.Add(this.btnSuivant);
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
            this.Name = "UcAssistantNewConsumerWizardStep4";
            this.Size = new System.Drawing.Size(640, 480);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        /// <summary>
        /// Disposed in Dispose only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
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
        private System.Windows.Forms.TextBox txtTelephone;
        private System.Windows.Forms.Label lblTelephone;
        #endregion
    }
}
