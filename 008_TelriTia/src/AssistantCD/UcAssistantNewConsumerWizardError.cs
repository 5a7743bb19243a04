using Zenrotix.Tools;
using System;
using System.Windows.Forms;
using log4net;

namespace TelriTia.AssistantCD
{
    public partial class UcAssistantNewConsumerWizardError : UserControl
    {
        private FrmAssistantNewConsumerWizard _WizardParent;
        private Translator _Translator;

        /// <summary>
        /// Write-only; sets the label text directly, so it can be assigned after construction.
        /// </summary>
        public String ErrorMessage
        {
            set
            {
                lblError.Text = value;
            }
        }

        /// <summary>
        /// Constructeur sans parametre encapsulant la creation des composants du designer
        /// </summary>
        private UcAssistantNewConsumerWizardError()
        {
            // Only reached through the public constructor's this() chain.
            InitializeComponent();
        }

        /// <summary>
        /// Constructeur du controle d'erreur de l'assistant de création de compte
        /// </summary>
        /// <param name="wizardParent"></param>
        /// <param name="translator"></param>
        public UcAssistantNewConsumerWizardError(FrmAssistantNewConsumerWizard wizardParent, Translator translator) 
            : this()
        {
            _WizardParent = wizardParent;
            _Translator = translator;
            _Translator.Translation(this);
        }

        /// <summary>
        /// Click sur le bouton fermer.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSuivant_Click(object sender, EventArgs e)
        {
            // Wired to btnFermer. It closes the whole wizard; Next sets _EchecCreation before
            // showing this control, so no confirmation is asked and FormClosed removes what was
            // created.
            _WizardParent.End();
        }



    }
}
