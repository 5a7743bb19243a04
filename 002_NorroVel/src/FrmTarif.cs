/*
 * Edits a tariff's minimum quantity, maximum quantity and amount in a dialog. Each text box's
 * TextChanged handler parses its text and sets a check flag, and the Valider button is enabled
 * only while all three flags hold. Leave handlers rewrite valid input in a normalized form.
 * Valider writes the values back into the same Tarif object the caller passed in and closes with
 * OK, while Annuler closes with Cancel and leaves the object untouched.
 */
#region Using Directives

using Zenrotix.Tools;
using ST = Zenrotix.TelriTia.ServiceClient.Service;
using System;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Resources;

#endregion

namespace NorroVel
{
    public partial class FrmTarif : Form
    {
        Translator _Translator = null;

        ST.Tarif _Tarif = null;
        bool _CreationTarif = false;
        bool _Check_QuantiteMinimale = false;
        bool _Check_QuantiteMaximale = false;
        bool _Check_Montant = false;
        bool _Quantites_Verrouillees = false;

        /// <summary>
        /// When true, disables both quantity boxes so only the amount can be edited; the flag is
        /// stored even when the boxes are not yet created.
        /// </summary>
        public bool MinMaxVerrouille
        {
            get { return _Quantites_Verrouillees; }
            set
            {
                _Quantites_Verrouillees = value;
                if (txtQuantiteMaxi != null && txtQuantiteMini != null)
                {
                    txtQuantiteMaxi.Enabled = !value;
                    txtQuantiteMini.Enabled = !value;
                }
            }
        }

        /// <summary>
        /// Treats a tariff with Id of zero or less as a new one, which selects the creation title.
        /// </summary>
        public FrmTarif(Translator translator, ST.Tarif tarif)
            : this(translator, tarif, tarif.Id <= 0)
        {
        }

        public FrmTarif(Translator translator, ST.Tarif tarif, bool creationTarif)
        {
            InitializeComponent();
            _Translator = translator;
            _Tarif = tarif;
            _CreationTarif = creationTarif;
            // Translator.
            _Translator.Translation(this);
            // Init runs after Translation, so the title it sets replaces the translated one, and
            // filling the boxes fires the TextChanged handlers that set the initial check flags.
            Init();
        }

        private void Init()
        {
            // Titre.
            if (_CreationTarif == true)
            {
                this.Text = _Translator.GetTranslation("FrmTarif.Text.Creation");
            }
            else
            {
                this.Text = _Translator.GetTranslation("FrmTarif.Text.Modification");                
            }
            // Valeurs par défaut.
            // Min.
            txtQuantiteMini.Text = _Tarif.QuantiteMinimale.ToString();
            // Max.
            txtQuantiteMaxi.Text = _Tarif.QuantiteMaximale.ToString();
            // Montant.
            txtMontantTarif.Text = _Tarif.CoutEnPrix.ToString("0.00");
        }

        private bool SaveEnabled()
        {
            // The non-short-circuit & gives the same result as && here because all operands are
            // plain bools.
            return _Check_QuantiteMinimale & _Check_QuantiteMaximale & _Check_Montant;
        }

        private void FrmTarif_Load(object sender, EventArgs e)
        {
            txtMontantTarif.Focus();
        }

        #region Boutons

        private void btnValider_Click(object sender, EventArgs e)
        {
            // Any conversion failure is ignored, and the dialog still closes with OK; fields
            // converted before the failure keep their new values.
            try
            {
                _Tarif.QuantiteMinimale = Convert.ToInt16(txtQuantiteMini.Text);
                _Tarif.QuantiteMaximale = Convert.ToInt16(txtQuantiteMaxi.Text);
                _Tarif.CoutEnPrix = Convert.ToDouble(Util.FormaterTextBoxDecimal(txtMontantTarif.Text));
            }
            catch
            {
            }
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        private void btnAnnuler_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        #endregion

        #region Events

        private void txtQuantiteMini_TextChanged(object sender, EventArgs e)
        {
            int test = 0;
            // Accepts 1 to 9999, matching the box's MaxLength of 4.
            _Check_QuantiteMinimale = (Int32.TryParse(txtQuantiteMini.Text, out test) == true && (test > 0) && (test <= 9999));
            btnValider.Enabled = SaveEnabled();
            if (txtQuantiteMaxi != null)
            {
                // Re-runs the maximum check because its max ≥ min rule depends on this value.
                txtQuantiteMaxi_TextChanged(sender, e);
            }
        }

        private void txtQuantiteMaxi_TextChanged(object sender, EventArgs e)
        {
            int test = 0;
            _Check_QuantiteMaximale = (Int32.TryParse(txtQuantiteMaxi.Text, out test) == true && (test >= 1));
            if (_Check_QuantiteMinimale == true && _Check_QuantiteMaximale == true)
            {
                // Both texts parsed already, so the conversion runs only on valid numbers; for
                // example min 10 and max 5 clears the flag and disables Valider.
                _Check_QuantiteMaximale = (Convert.ToInt16(txtQuantiteMaxi.Text) >= Convert.ToInt16(txtQuantiteMini.Text));
            }

            btnValider.Enabled = SaveEnabled();
        }

        private void txtMontantTarif_TextChanged(object sender, EventArgs e)
        {
            double test = 0;
            // Accepts 0 to 1,000,000 after Util.FormaterTextBoxDecimal rewrites the text.
            _Check_Montant = (Double.TryParse(Util.FormaterTextBoxDecimal(txtMontantTarif.Text), out test) == true && (test >= 0) && (test <= 1000000));
            btnValider.Enabled = SaveEnabled();
        }

        private void txtQuantiteMini_Leave(object sender, EventArgs e)
        {
            if (_Check_QuantiteMinimale == true)
            {
                // Normalizes the number, for example "007" becomes "7".
                txtQuantiteMini.Text = Convert.ToInt16(txtQuantiteMini.Text).ToString();
            }
        }

        private void txtQuantiteMaxi_Leave(object sender, EventArgs e)
        {
            if (_Check_QuantiteMaximale == true)
            {
                txtQuantiteMaxi.Text = Convert.ToInt16(txtQuantiteMaxi.Text).ToString();
            }
        }

        private void txtMontantTarif_Leave(object sender, EventArgs e)
        {
            if (_Check_Montant == true)
            {
                // Rewrites the amount with two decimals, for example "12.5" becomes "12.50" with
                // the current culture's separator.
                txtMontantTarif.Text = Convert.ToDouble(Util.FormaterTextBoxDecimal(txtMontantTarif.Text)).ToString("0.00");
            }
        }

        private void txt_KeyUp(object sender, KeyEventArgs e)
        {
            Util.txt_KeyUp(sender, e);
        }
        #endregion

    }
}
