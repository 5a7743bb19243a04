/*
 * Shows an error message inside the wizard and ends the wizard when the close button is clicked.
 * The parent form and translator come from the constructor; ErrorMessage only writes the label
 * text.
 */
using System;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.Tools;

namespace NorroVel
{
    public partial class UcTirageWizardError : UserControl
    {
        #region Attributs

        private FrmTirageWizard _WizardParent;
        private Translator _Translator;
        #endregion

        #region Constructeur
        public UcTirageWizardError()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chaining to this() builds the designer controls first, so Translation finds them before
        /// the fields are used.
        /// </summary>
        public UcTirageWizardError(FrmTirageWizard wizardParent, Translator translator)
            : this()
        {
          _WizardParent = wizardParent;
          _Translator = translator;
            _Translator.Translation(this);
        }
        #endregion

        #region Evènement
        private void btnFermer_Click(object sender, EventArgs e)
        {
            _WizardParent.End();
        }
        #endregion

        #region Propriété
        public string ErrorMessage
        {
            set { lblError.Text = value; }
        }
        #endregion
    }
}
