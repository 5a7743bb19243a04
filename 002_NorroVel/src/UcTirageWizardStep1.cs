/*
 * Second wizard page, which edits the print's width and length in centimetres plus two checkbox
 * flags on the Tirage taken from the parent wizard. The constructor translates the controls and
 * chooses a creation or modification prompt from the Tirage Id. It then loads the current values
 * into the fields; setting the box texts fires the TextChanged handlers, which validate them and
 * set the two check flags. Next is enabled only while both sizes are valid, and Previous and Next
 * pass this page's step number to the parent.
 */
using System;
using System.Windows.Forms;
using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.Tools;

namespace NorroVel
{
    public partial class UcTirageWizardStep1 : UserControl
    {
        #region Attributs
        private FrmTirageWizard _WizardParent;
        private Translator _Translator;
        private Tirage _Tirage;
        
        /// <summary>
        /// Validity of the width and length boxes. Each is false until its TextChanged handler
        /// accepts a value, and both must be true for Next.
        /// </summary>
        bool _CheckLargeur = false;
        bool _CheckLongueur = false;

        #endregion

        #region Propriétés
        public int Step
        {
            get { return 2; }

        }

        #endregion

        #region Constructeur
        public UcTirageWizardStep1(FrmTirageWizard wizardParent, Translator translator)
        {
            InitializeComponent();
            _WizardParent = wizardParent;
            _Translator = translator;
            _Tirage = wizardParent.TirageData.Tirage;

            _Translator.Translation(this);
            lblTitle.Text = _WizardParent.FormaterTitreEtape(Step, lblTitle.Text);
            // A null Tirage or an Id of zero or below counts as a creation and gets the creation
            // prompt.
            if (_Tirage == null || _Tirage.Id <= 0)
            {
                lblQuestTirage.Text = _Translator.GetTranslation("UcTirageWizardStep1.lblQuestTirage.TextCreation");
            }
            else
            {
                lblQuestTirage.Text = _Translator.GetTranslation("UcTirageWizardStep1.lblQuestTirage.TextModification");
            }
            if (_Tirage != null)
            {
                // The boxes start empty, so these assignments raise TextChanged and compute both
                // flags at once; a stored width of 0 shows "0" and leaves Next disabled.
                txtLargeurTirage.Text = _Tirage.Largeur.ToString();
                txtLongueurTirage.Text = _Tirage.Longueur.ToString();
                chkMasCadreRedi.Checked = _Tirage.MasquerCadreRedim;
                chkTirageAvecMarges.Checked = _Tirage.AvecMarges;
            }
            else
            {
                // Empty text leaves both flags false, so Next starts disabled.
                txtLargeurTirage.Text = "";
                txtLongueurTirage.Text = "";
            }
            btnSuivant.Enabled = NextStepPossible();
        }
        #endregion

        #region Evènements

        private void UcTirageWizardStep1_Load(object sender, EventArgs e)
        {

        }

        private void txtLargeurChannel_TextChanged(object sender, EventArgs e)
        {
            int v;
            // The value must be 1 to 9999, which fits MaxLength 4. For example, "120" sets Largeur
            // to 120, while "0", "-5" or "abc" only clear the flag and keep the last accepted
            // Largeur.
            if (int.TryParse(txtLargeurTirage.Text, out v) && v > 0 && v <= 9999)
            {
                _Tirage.Largeur = v;
                _CheckLargeur = true;
            }
            else
            {
                _CheckLargeur = false;
            }
            btnSuivant.Enabled = NextStepPossible();
        }

        private void txtLongueurChannel_TextChanged(object sender, EventArgs e)
        {
            int v;
            // Same rule as the width box: 1 to 9999, and a rejected value leaves Longueur
            // unchanged.
            if (int.TryParse(txtLongueurTirage.Text, out v) && v > 0 && v <= 9999)
            {
                _Tirage.Longueur = v;
                _CheckLongueur = true;
            }
            else
            {
                _CheckLongueur = false;
            }
            btnSuivant.Enabled = NextStepPossible();
        }
        
        private void btnPrecedent_Click(object sender, EventArgs e)
        {
            _WizardParent.Previous(Step);
        }

        private void btnSuivant_Click(object sender, EventArgs e)
        {
            _WizardParent.Next(Step);
        }
        
        private void txt_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                _WizardParent.SelectNextControl((Control)sender, true, true, true, false);
            }
        }
        
        private void chkMasCadreRedi_CheckedChanged(object sender, EventArgs e)
        {
            // The checkboxes write straight to the Tirage and do not affect whether Next is
            // enabled.
            _Tirage.MasquerCadreRedim = chkMasCadreRedi.Checked;

        }

        private void chkTirageAvecMarges_CheckedChanged(object sender, EventArgs e)
        {
            _Tirage.AvecMarges = chkTirageAvecMarges.Checked;
        }

        #endregion

        #region Méthodes

        /// <summary>
        /// Méthode permettant de savoir si une étape supplémentaire est possible.
        /// </summary>
        private bool NextStepPossible()
        {
            return (_CheckLargeur && _CheckLongueur);
        }

        #endregion
    }
}
