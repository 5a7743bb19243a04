/*
 * Shows and edits one billing address, writing every change straight back into the shared _Adresse
 * object so that it always matches what is on screen. The constructor fills the text boxes from
 * the address, or builds the recipient from the consumer's name. Each assignment raises a
 * TextChanged handler, and that handler stores the value and re-checks the Next button. Next is
 * enabled only while the recipient, street, postal code, city and country boxes are all non-empty.
 * Previous and Next hand control back to the wizard with step number 3.
 */
using System;
using System.Windows.Forms;

namespace NorroVel
{
    public partial class UcNewConsumerWizardStep3 : UserControl
    {
        #region Attributs

        private FrmNewConsumerWizard _WizardParent;
        private Zenrotix.Tools.Translator _Translator;

        /// <summary>
        /// The consumer is read only once, in the constructor, to build a default recipient; the
        /// address is the object every edit writes into.
        /// </summary>
        private Zenrotix.TelriTia.ServiceClient.Service.Consommateur _Consommateur;
        private Zenrotix.TelriTia.ServiceClient.Service.Adresse _Adresse;

        /// <summary>
        /// One flag per required field, each true while its box is non-empty; together they decide
        /// whether Next is enabled.
        /// </summary>
        private bool _CheckDestinataire;
        private bool _CheckRue;
        private bool _CheckCodePostal;
        private bool _CheckVille;
        private bool _CheckPays;

        #endregion
        #region Constructeurs

        private UcNewConsumerWizardStep3(){

            InitializeComponent();
        }

        /// <summary>
        /// Chaining to this() creates the controls before any of them is used; the flags are
        /// cleared before the boxes are filled so that the TextChanged events raised by filling
        /// compute them afresh.
        /// </summary>
        public UcNewConsumerWizardStep3(FrmNewConsumerWizard wizardParent, Zenrotix.Tools.Translator translator,
            Zenrotix.TelriTia.ServiceClient.Service.Consommateur consommateur, Zenrotix.TelriTia.ServiceClient.Service.Adresse adresse)
            : this()
        {

            _CheckCodePostal = false;
            _CheckDestinataire = false;
            _CheckPays = false;
            _CheckRue = false;
            _CheckVille = false;

            _WizardParent = wizardParent;
            _Consommateur = consommateur;
            _Adresse = adresse;
            _Translator = translator;

            _Translator.Translation(this);

            // Init runs after Translation(this), so in modification mode the title it sets is the
            // one that remains.
            Init();

            // Next starts disabled; the fills below re-enable it only if all five required values
            // arrive non-empty.
            btnSuivant.Enabled = false;

            // With no stored recipient, Nom "X" and Prenom "Y" give "X Y", Nom "X" alone gives
            // "X", and an empty Nom leaves the box untouched; each assignment also writes Identite
            // back through txtDestinataire_TextChanged.
            if (_Adresse.Identite == null || _Adresse.Identite == "")
            {
                if (_Consommateur.Nom != null && _Consommateur.Nom != "")
                {
                    txtDestinataire.Text = _Consommateur.Nom;

                    if (_Consommateur.Prenom != null && _Consommateur.Prenom != "")
                        txtDestinataire.Text += " " + _Consommateur.Prenom;
                }
            }
            else
            {
                txtDestinataire.Text = _Adresse.Identite;
            }

            // A value equal to the box's current text raises no TextChanged, so the flag for an
            // empty required field simply stays false.
            txtBP.Text = _Adresse.BoitePostale;
            txtCodePostal.Text = _Adresse.CodePostal;
            txtCptAdr1.Text = _Adresse.ComplementAdresse1;
            txtCptAdr2.Text = _Adresse.ComplementAdresse2;
            txtPays.Text = _Adresse.Pays;
            txtRue.Text = _Adresse.Rue;
            txtVille.Text = _Adresse.Ville;
            txtTelephone.Text = _Adresse.Telephone;
        }

        #endregion
        #region Functions

        private void Init()
        {

            if (_WizardParent.ModeModification)
            {
                lblTitle.Text = _Translator.GetTranslation("UcNewConsumerWizardStep3.lblTitle.TextModification");
            }
        }

        #endregion
        #region Events controls

        private void btnPrecedent_Click(object sender, EventArgs e)
        {
            // 3 tells the wizard which step is asking to move.
            _WizardParent.Previous(3);
        }

        private void btnSuivant_Click(object sender, EventArgs e)
        {
            _WizardParent.Next(3);
        }

        private void txtDestinataire_TextChanged(object sender, EventArgs e)
        {
            _Adresse.Identite = txtDestinataire.Text;

            // Any non-empty text counts, so a single space satisfies the check.
            _CheckDestinataire = (txtDestinataire.Text != "" && txtDestinataire.Text != string.Empty);
            btnSuivant.Enabled = _CheckCodePostal && _CheckDestinataire && _CheckPays && _CheckRue && _CheckVille;

        }

        /// <summary>
        /// Optional fields (address complements, BP, telephone) only copy their value and never
        /// affect Next.
        /// </summary>
        private void txtCptAdr1_TextChanged(object sender, EventArgs e)
        {
            _Adresse.ComplementAdresse1 = txtCptAdr1.Text;
        }

        private void txtCptAdr2_TextChanged(object sender, EventArgs e)
        {
            _Adresse.ComplementAdresse2 = txtCptAdr2.Text;
        }

        private void txtRue_TextChanged(object sender, EventArgs e)
        {
            _Adresse.Rue = txtRue.Text;

            _CheckRue = (txtRue.Text != "" && txtRue.Text != string.Empty);
            btnSuivant.Enabled = _CheckCodePostal && _CheckDestinataire && _CheckPays && _CheckRue && _CheckVille;
        }

        private void txtBP_TextChanged(object sender, EventArgs e)
        {
            _Adresse.BoitePostale = txtBP.Text;
        }

        private void txtCodePostal_TextChanged(object sender, EventArgs e)
        {
            _Adresse.CodePostal = txtCodePostal.Text;

            _CheckCodePostal = (txtCodePostal.Text != "" && txtCodePostal.Text != string.Empty);
            btnSuivant.Enabled = _CheckCodePostal && _CheckDestinataire && _CheckPays && _CheckRue && _CheckVille;
        }

        private void txtVille_TextChanged(object sender, EventArgs e)
        {
            _Adresse.Ville = txtVille.Text;

            _CheckVille = (txtVille.Text != "" && txtVille.Text != string.Empty);
            btnSuivant.Enabled = _CheckCodePostal && _CheckDestinataire && _CheckPays && _CheckRue && _CheckVille;

        }

        private void txtPays_TextChanged(object sender, EventArgs e)
        {
            _Adresse.Pays = txtPays.Text;

            _CheckPays = (txtPays.Text != "" && txtPays.Text != string.Empty);
            btnSuivant.Enabled = _CheckCodePostal && _CheckDestinataire && _CheckPays && _CheckRue && _CheckVille;
        }

        private void txtTelephone_TextChanged(object sender, EventArgs e)
        {
            _Adresse.Telephone = txtTelephone.Text;
        }

        /// <summary>
        /// All nine text boxes share this handler, which passes the key event on unchanged to
        /// Zenrotix.Tools.Util.
        /// </summary>
        private void txt_KeyUp(object sender, KeyEventArgs e)
        {
            Zenrotix.Tools.Util.txt_KeyUp(sender, e);
        }
        #endregion
    }
}
