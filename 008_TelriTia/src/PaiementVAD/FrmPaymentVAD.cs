/*
 * Collects card details for paying one order and packages them into a CommandePaymentVAD. Each
 * input handler refreshes one validity flag and then re-evaluates whether btnSuivant is enabled;
 * the button starts disabled. Clicking it asks for confirmation, fills _InfoPaiementVAD, sets
 * _InformationsPaiementSaisies and closes the form. A close without that flag set asks whether to
 * abandon the payment, and then either sets PaiementAnnule or cancels the close. Callers read
 * InformationsPaiementSaisies, PaiementAnnule and PaymentVAD once the form has closed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.Tools;

namespace TelriTia.PaiementVAD
{
    public class FrmPaymentVAD : Form
    {
        private Zenrotix.Tools.Translator _Translator;
        private int _CommandeId;
        private decimal _MontantTotalCommande;
        private CommandePaymentVAD _InfoPaiementVAD;

        /// <summary>
        /// Per-field validity flags, each written by its control's change handler and combined in
        /// DonneesCorrectes.
        /// </summary>
        private bool _CheckTypeCarte;
        private bool _CheckNumeroCarte;
        private bool _CheckCodeVerification;
        private bool _CheckFinValidite;
        private bool _CheckNomPrenomTitulaire;

        /// <summary>
        /// Set only after the user confirms in TraiterPaiementVAD; FrmPaymentVAD_FormClosing reads
        /// it to skip the abandon prompt.
        /// </summary>
        private bool _InformationsPaiementSaisies;
        private bool _AnnulationPaiement;

        private System.ComponentModel.IContainer components;
        private Button btnSuivant;
        private GroupBox grpCoordonneesBancaires;
        private Label lblInfoCVV;
        private TextBox txtNomPrenomTitulaireCarte;
        private TextBox txtCVV;
        private Label lblCVV;
        private ComboBox cboChoixMoisExpiration;
        private ComboBox cboChoixAnneeExpiration;
        private Label lblSepFinValiditeCarte;
        private Label lblChoixTypeCarte;
        private Label lblNumeroCarte;
        private TextBox txtNumeroCarte;
        private Label lblFinValiditeCarte;
        private Label lblNomPrenomTitulaireCarte;
        private ComboBox cboChoixTypeCarte;

        #region Propriétés Publiques

        public bool InformationsPaiementSaisies
        {
            get { return _InformationsPaiementSaisies; }
        }

        public bool PaiementAnnule
        {
            get { return _AnnulationPaiement; }
        }

        public string TypeCarte
        {
            get { return cboChoixTypeCarte.Text; }
        }

        public string NumeroCarte
        {
            get { return txtNumeroCarte.Text; }
        }

        public string CryptogrammeCarte
        {
            get { return txtCVV.Text; }
        }

        public string NomPrenomTitulaireCarte
        {
            get { return txtNomPrenomTitulaireCarte.Text; }
        }

        public int MoisFinValidite
        {
            get
            {
                // TryParse leaves 0 when nothing is selected and the combo text is empty, so
                // callers get 0 rather than an exception.
                int mois = 0;

                int.TryParse(cboChoixMoisExpiration.Text, out mois);
                return mois;
            }
        }

        public int AnneeFinValidite
        {
            get
            {
                int annee = 0;

                int.TryParse(cboChoixAnneeExpiration.Text, out annee);
                return annee;
            }
        }

        public CommandePaymentVAD PaymentVAD
        {
            get { return _InfoPaiementVAD; }
        }

        #endregion Propriétés Publiques

        #region Constructeurs

        public FrmPaymentVAD(int commandeId, decimal montantCommande, Zenrotix.Tools.Translator translator)
        {
            InitializeComponent();

            _CommandeId = commandeId;
            _MontantTotalCommande = montantCommande;
            _Translator = translator;
            // Runs after InitializeComponent so that every control exists when the translator
            // walks the form.
            _Translator.Translation(this);
        }

        #endregion Constructeurs

        #region Fonctions privées

        /// <summary>
        /// The holder-name flag is not part of the condition, so the hidden name box never affects
        /// the button.
        /// </summary>
        private bool DonneesCorrectes()
        {
            return _CheckTypeCarte && _CheckNumeroCarte && _CheckCodeVerification && _CheckFinValidite;
        }

        /// <summary>
        /// A card counts as valid through the last day of its expiry month. For example, month 02
        /// in a leap year builds day 29, and the date is compared with today's date at midnight, so
        /// the card is still accepted on that day.
        /// </summary>
        private bool MoisAnneeExpirationCorrectes()
        {
            // Both combos must have a selection; the year list is emptied on Load, so an index of
            // -1 is possible.
            if ((cboChoixMoisExpiration.SelectedIndex < 0) || (cboChoixAnneeExpiration.SelectedIndex < 0))
            {
                return false;
            }

            int mois = Convert.ToInt16(cboChoixMoisExpiration.Text);
            int annee = Convert.ToInt16(cboChoixAnneeExpiration.Text);
            DateTime dateFinValidite = new DateTime(annee, mois, DateTime.DaysInMonth(annee, mois));

            if (dateFinValidite < DateTime.Today)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only an OK answer builds the payment; Cancel leaves the form open with the entered data
        /// intact.
        /// </summary>
        private void TraiterPaiementVAD()
        {
            switch (MessageBox.Show(_Translator.GetTranslation("FrmPaymentVAD.Message.MsgVADConfirmation"), _Translator.GetTranslation("FrmPaymentVAD.Message.TtlVADConfirmation"),
                                MessageBoxButtons.OKCancel, MessageBoxIcon.Question))
            {
                case DialogResult.OK:
                case DialogResult.Yes:
                    _InfoPaiementVAD = new CommandePaymentVAD();
                    _InfoPaiementVAD.Id = _CommandeId;
                    _InfoPaiementVAD.TypeCarte = this.TypeCarte;
                    _InfoPaiementVAD.NumeroCarte = this.NumeroCarte;
                    // The month is padded to two digits and the year reduced to its last two, so
                    // month 3 with a year ending in 07 gives "03/07".
                    _InfoPaiementVAD.FinValiditeCarte = MoisFinValidite.ToString("00") + "/" + (AnneeFinValidite % 100).ToString("00");
                    _InfoPaiementVAD.CryptogrammeCarte = this.CryptogrammeCarte;

                    // Must be set before Close so that FrmPaymentVAD_FormClosing does not ask to
                    // abandon a payment that was just confirmed.
                    _InformationsPaiementSaisies = true;
                    Close();
                    break;
            }
        }

        #endregion Fonctions privées

        #region Code exécuté sur évènements

        private void btnSuivant_Click(object sender, EventArgs e)
        {
            TraiterPaiementVAD();
        }

        private void txtNumeroCarte_TextChanged(object sender, EventArgs e)
        {
            // The length test comes first, and && short-circuits, so Util.IsCardNumberCorrect is
            // only called once there are at least 13 characters.
            _CheckNumeroCarte = (txtNumeroCarte.Text.Length >= 13) && (Util.IsCardNumberCorrect(txtNumeroCarte.Text));
            btnSuivant.Enabled = DonneesCorrectes();
        }

        private void cboChoixTypeCarte_SelectedIndexChanged(object sender, EventArgs e)
        {
            _CheckTypeCarte = cboChoixTypeCarte.SelectedIndex >= 0;
            btnSuivant.Enabled = DonneesCorrectes();
        }

        private void txtCVV_TextChanged(object sender, EventArgs e)
        {
            // Only the length is tested; MaxLength caps the code at 4 characters, so 3 or 4 are
            // accepted.
            _CheckCodeVerification = txtCVV.Text.Length >= 3;
            btnSuivant.Enabled = DonneesCorrectes();
        }

        private void txtNomPrenomTitulaireCarte_TextChanged(object sender, EventArgs e)
        {
            _CheckNomPrenomTitulaire = txtNomPrenomTitulaireCarte.Text.Length >= 0;
            btnSuivant.Enabled = DonneesCorrectes();
        }

        private void cboChoixMoisExpiration_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Month and year share one flag, so both handlers recheck the full pair whenever
            // either one changes.
            _CheckFinValidite = MoisAnneeExpirationCorrectes();
            btnSuivant.Enabled = DonneesCorrectes();
        }

        private void cboChoixAnneeExpiration_SelectedIndexChanged(object sender, EventArgs e)
        {
            _CheckFinValidite = MoisAnneeExpirationCorrectes();
            btnSuivant.Enabled = DonneesCorrectes();
        }

        private void FrmPaymentVAD_Load(object sender, EventArgs e)
        {
            // Replaces the year list built in InitializeComponent with the current year and the
            // next three, four entries in all, so no earlier year can be chosen.
            cboChoixAnneeExpiration.Items.Clear();

            int annee = DateTime.Today.Year;

            while (cboChoixAnneeExpiration.Items.Count < 4)
            {
                cboChoixAnneeExpiration.Items.Add(annee.ToString("0000"));
                annee++;
            }
        }

        #endregion Code exécuté sur évènements

        private void FrmPaymentVAD_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Reached by the close box and by Close() in TraiterPaiementVAD; only the first path
            // has the flag still false.
            if (!_InformationsPaiementSaisies)
            {
                DialogResult result = MessageBox.Show(_Translator.GetTranslation("FrmPaymentVAD.Message.MsgConfirmationAnnulationReglement"), _Translator.GetTranslation("FrmPaymentVAD.Message.TtlConfirmationAnnulationReglement"),
                                                        MessageBoxButtons.OKCancel, MessageBoxIcon.Question);

                if (result == DialogResult.OK)
                {
                    _InformationsPaiementSaisies = false;
                    _AnnulationPaiement = true;
                }
                else
                {
                    // Cancelling the close keeps the dialog open so the user can finish entering
                    // the card.
                    e.Cancel = true;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Control texts starting with "#" are set here and later replaced by the
        /// _Translator.Translation(this) call in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmPaymentVAD));
            this.btnSuivant = new Button();
            this.grpCoordonneesBancaires = new GroupBox();
            this.lblInfoCVV = new Label();
            this.txtNomPrenomTitulaireCarte = new TextBox();
            this.txtCVV = new TextBox();
            this.lblCVV = new Label();
            this.cboChoixMoisExpiration = new ComboBox();
            this.cboChoixAnneeExpiration = new ComboBox();
            this.lblSepFinValiditeCarte = new Label();
            this.lblChoixTypeCarte = new Label();
            this.lblNumeroCarte = new Label();
            this.txtNumeroCarte = new TextBox();
            this.lblFinValiditeCarte = new Label();
            this.lblNomPrenomTitulaireCarte = new Label();
            this.cboChoixTypeCarte = new ComboBox();
            this.grpCoordonneesBancaires.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnSuivant
            // 
            this.btnSuivant.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnSuivant.BackColor = Color.Transparent;
            this.btnSuivant.Enabled = false;
            this.btnSuivant.Font = new Font("Trebuchet MS", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnSuivant.ForeColor = Color.White;
            this.btnSuivant.Location = new Point(551, 443);
            this.btnSuivant.Name = "btnSuivant";
            this.btnSuivant.Size = new Size(75, 23);
            this.btnSuivant.TabIndex = 5;
            this.btnSuivant.Text = "#Suivant";
            this.btnSuivant.UseVisualStyleBackColor = false;
            this.btnSuivant.Click += new EventHandler(this.btnSuivant_Click);
            // 
            // grpCoordonneesBancaires
            // 
            this.grpCoordonneesBancaires.BackColor = Color.Transparent;
            this.grpCoordonneesBancaires.Controls.Add(this.lblInfoCVV);
            this.grpCoordonneesBancaires.Controls.Add(this.txtNomPrenomTitulaireCarte);
            this.grpCoordonneesBancaires.Controls.Add(this.txtCVV);
            this.grpCoordonneesBancaires.Controls.Add(this.lblCVV);
            this.grpCoordonneesBancaires.Controls.Add(this.cboChoixMoisExpiration);
            this.grpCoordonneesBancaires.Controls.Add(this.cboChoixAnneeExpiration);
            this.grpCoordonneesBancaires.Controls.Add(this.lblSepFinValiditeCarte);
            this.grpCoordonneesBancaires.Controls.Add(this.lblChoixTypeCarte);
            this.grpCoordonneesBancaires.Controls.Add(this.lblNumeroCarte);
            this.grpCoordonneesBancaires.Controls.Add(this.txtNumeroCarte);
            this.grpCoordonneesBancaires.Controls.Add(this.lblFinValiditeCarte);
            this.grpCoordonneesBancaires.Controls.Add(this.lblNomPrenomTitulaireCarte);
            this.grpCoordonneesBancaires.Controls.Add(this.cboChoixTypeCarte);
            this.grpCoordonneesBancaires.Font = new Font("Trebuchet MS", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.grpCoordonneesBancaires.ForeColor = Color.White;
            this.grpCoordonneesBancaires.Location = new Point(12, 12);
            this.grpCoordonneesBancaires.Name = "grpCoordonneesBancaires";
            this.grpCoordonneesBancaires.Size = new Size(614, 415);
            this.grpCoordonneesBancaires.TabIndex = 3;
            this.grpCoordonneesBancaires.TabStop = false;
            this.grpCoordonneesBancaires.Text = "#Informations bancaires";
            // 
            // lblInfoCVV
            // 
            this.lblInfoCVV.BackColor = Color.Transparent;
            this.lblInfoCVV.Font = new Font("Trebuchet MS", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblInfoCVV.ForeColor = Color.White;
            this.lblInfoCVV.Location = new Point(36, 279);
            this.lblInfoCVV.Name = "lblInfoCVV";
            this.lblInfoCVV.Size = new Size(532, 52);
            this.lblInfoCVV.TabIndex = 12;
            this.lblInfoCVV.Text = "#Le cryptogramme visuel se trouve au dos de la carte et correspond aux 3 derniers chiffres.";
            this.lblInfoCVV.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtNomPrenomTitulaireCarte
            // 
            this.txtNomPrenomTitulaireCarte.BackColor = Color.White;
            this.txtNomPrenomTitulaireCarte.Font = new Font("Trebuchet MS", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtNomPrenomTitulaireCarte.ForeColor = Color.Black;
            this.txtNomPrenomTitulaireCarte.Location = new Point(283, 239);
            this.txtNomPrenomTitulaireCarte.MaxLength = 50;
            this.txtNomPrenomTitulaireCarte.Name = "txtNomPrenomTitulaireCarte";
            this.txtNomPrenomTitulaireCarte.Size = new Size(201, 23);
            this.txtNomPrenomTitulaireCarte.TabIndex = 11;
            this.txtNomPrenomTitulaireCarte.Visible = false;
            this.txtNomPrenomTitulaireCarte.TextChanged += new EventHandler(this.txtNomPrenomTitulaireCarte_TextChanged);
            // 
            // txtCVV
            // 
            this.txtCVV.BackColor = Color.White;
            this.txtCVV.Font = new Font("Trebuchet MS", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtCVV.ForeColor = Color.Black;
            this.txtCVV.Location = new Point(283, 161);
            this.txtCVV.MaxLength = 4;
            this.txtCVV.Name = "txtCVV";
            this.txtCVV.Size = new Size(54, 23);
            this.txtCVV.TabIndex = 5;
            this.txtCVV.TextChanged += new EventHandler(this.txtCVV_TextChanged);
            // 
            // lblCVV
            // 
            this.lblCVV.BackColor = Color.Transparent;
            this.lblCVV.Font = new Font("Trebuchet MS", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblCVV.ForeColor = Color.White;
            this.lblCVV.Location = new Point(36, 160);
            this.lblCVV.Name = "lblCVV";
            this.lblCVV.Size = new Size(146, 23);
            this.lblCVV.TabIndex = 4;
            this.lblCVV.Text = "#Code de vérification";
            this.lblCVV.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // cboChoixMoisExpiration
            // 
            this.cboChoixMoisExpiration.BackColor = Color.White;
            this.cboChoixMoisExpiration.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboChoixMoisExpiration.Font = new Font("Trebuchet MS", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.cboChoixMoisExpiration.ForeColor = Color.Black;
            this.cboChoixMoisExpiration.Items.AddRange(new object[] {
            "01",
            "02",
            "03",
            "04",
            "05",
            "06",
            "07",
            "08",
            "09",
            "10",
            "11",
            "12"});
            this.cboChoixMoisExpiration.Location = new Point(283, 198);
            this.cboChoixMoisExpiration.Name = "cboChoixMoisExpiration";
            this.cboChoixMoisExpiration.Size = new Size(54, 26);
            this.cboChoixMoisExpiration.TabIndex = 7;
            this.cboChoixMoisExpiration.SelectedIndexChanged += new EventHandler(this.cboChoixMoisExpiration_SelectedIndexChanged);
            // 
            // cboChoixAnneeExpiration
            // 
            this.cboChoixAnneeExpiration.BackColor = Color.White;
            this.cboChoixAnneeExpiration.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboChoixAnneeExpiration.Font = new Font("Trebuchet MS", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.cboChoixAnneeExpiration.ForeColor = Color.Black;
            this.cboChoixAnneeExpiration.Items.AddRange(new object[] {
            "2007",
            "2008",
            "2009",
            "2010",
            "2011",
            "2012",
            "2013",
            "2014",
            "2015"});
            this.cboChoixAnneeExpiration.Location = new Point(368, 198);
            this.cboChoixAnneeExpiration.Name = "cboChoixAnneeExpiration";
            this.cboChoixAnneeExpiration.Size = new Size(66, 26);
            this.cboChoixAnneeExpiration.TabIndex = 9;
            this.cboChoixAnneeExpiration.SelectedIndexChanged += new EventHandler(this.cboChoixAnneeExpiration_SelectedIndexChanged);
            // 
            // lblSepFinValiditeCarte
            // 
            this.lblSepFinValiditeCarte.BackColor = Color.Transparent;
            this.lblSepFinValiditeCarte.Font = new Font("Trebuchet MS", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblSepFinValiditeCarte.ForeColor = Color.White;
            this.lblSepFinValiditeCarte.Location = new Point(351, 198);
            this.lblSepFinValiditeCarte.Name = "lblSepFinValiditeCarte";
            this.lblSepFinValiditeCarte.Size = new Size(11, 23);
            this.lblSepFinValiditeCarte.TabIndex = 8;
            this.lblSepFinValiditeCarte.Text = "/";
            this.lblSepFinValiditeCarte.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblChoixTypeCarte
            // 
            this.lblChoixTypeCarte.BackColor = Color.Transparent;
            this.lblChoixTypeCarte.Font = new Font("Trebuchet MS", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblChoixTypeCarte.ForeColor = Color.White;
            this.lblChoixTypeCarte.Location = new Point(36, 79);
            this.lblChoixTypeCarte.Name = "lblChoixTypeCarte";
            this.lblChoixTypeCarte.Size = new Size(146, 23);
            this.lblChoixTypeCarte.TabIndex = 0;
            this.lblChoixTypeCarte.Text = "#Type de carte";
            this.lblChoixTypeCarte.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblNumeroCarte
            // 
            this.lblNumeroCarte.BackColor = Color.Transparent;
            this.lblNumeroCarte.Font = new Font("Trebuchet MS", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblNumeroCarte.ForeColor = Color.White;
            this.lblNumeroCarte.Location = new Point(36, 121);
            this.lblNumeroCarte.Name = "lblNumeroCarte";
            this.lblNumeroCarte.Size = new Size(146, 23);
            this.lblNumeroCarte.TabIndex = 2;
            this.lblNumeroCarte.Text = "#Numéro de carte";
            this.lblNumeroCarte.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtNumeroCarte
            // 
            this.txtNumeroCarte.BackColor = Color.White;
            this.txtNumeroCarte.Font = new Font("Trebuchet MS", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtNumeroCarte.ForeColor = Color.Black;
            this.txtNumeroCarte.Location = new Point(283, 122);
            this.txtNumeroCarte.MaxLength = 20;
            this.txtNumeroCarte.Name = "txtNumeroCarte";
            this.txtNumeroCarte.Size = new Size(201, 23);
            this.txtNumeroCarte.TabIndex = 3;
            this.txtNumeroCarte.TextChanged += new EventHandler(this.txtNumeroCarte_TextChanged);
            // 
            // lblFinValiditeCarte
            // 
            this.lblFinValiditeCarte.BackColor = Color.Transparent;
            this.lblFinValiditeCarte.Font = new Font("Trebuchet MS", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblFinValiditeCarte.ForeColor = Color.White;
            this.lblFinValiditeCarte.Location = new Point(36, 200);
            this.lblFinValiditeCarte.Name = "lblFinValiditeCarte";
            this.lblFinValiditeCarte.Size = new Size(146, 23);
            this.lblFinValiditeCarte.TabIndex = 6;
            this.lblFinValiditeCarte.Text = "#Expire en";
            this.lblFinValiditeCarte.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblNomPrenomTitulaireCarte
            // 
            this.lblNomPrenomTitulaireCarte.BackColor = Color.Transparent;
            this.lblNomPrenomTitulaireCarte.Font = new Font("Trebuchet MS", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblNomPrenomTitulaireCarte.ForeColor = Color.White;
            this.lblNomPrenomTitulaireCarte.Location = new Point(36, 239);
            this.lblNomPrenomTitulaireCarte.Name = "lblNomPrenomTitulaireCarte";
            this.lblNomPrenomTitulaireCarte.Size = new Size(220, 23);
            this.lblNomPrenomTitulaireCarte.TabIndex = 10;
            this.lblNomPrenomTitulaireCarte.Text = "#Nom et prénom du titulaire de la carte";
            this.lblNomPrenomTitulaireCarte.TextAlign = ContentAlignment.MiddleLeft;
            this.lblNomPrenomTitulaireCarte.Visible = false;
            // 
            // cboChoixTypeCarte
            // 
            this.cboChoixTypeCarte.BackColor = Color.White;
            this.cboChoixTypeCarte.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboChoixTypeCarte.Font = new Font("Trebuchet MS", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.cboChoixTypeCarte.ForeColor = Color.Black;
            this.cboChoixTypeCarte.Items.AddRange(new object[] {
            "VISA",
            "MasterCard",
            "CB",
            "AmEx"});
            this.cboChoixTypeCarte.Location = new Point(283, 79);
            this.cboChoixTypeCarte.Name = "cboChoixTypeCarte";
            this.cboChoixTypeCarte.Size = new Size(201, 26);
            this.cboChoixTypeCarte.TabIndex = 1;
            this.cboChoixTypeCarte.SelectedIndexChanged += new EventHandler(this.cboChoixTypeCarte_SelectedIndexChanged);
            // 
            // FrmPaymentVAD
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = ((Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new Size(638, 478);
            this.Controls.Add(this.btnSuivant);
            this.Controls.Add(this.grpCoordonneesBancaires);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmPaymentVAD";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "#Règlement de la commande";
            this.TopMost = true;
            this.FormClosing += new FormClosingEventHandler(this.FrmPaymentVAD_FormClosing);
            this.Load += new EventHandler(this.FrmPaymentVAD_Load);
            this.grpCoordonneesBancaires.ResumeLayout(false);
            this.grpCoordonneesBancaires.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
