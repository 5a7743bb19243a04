namespace NorroVel
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using log4net;
    using Zenrotix.TelriTia.ServiceClient.Service;
    using Properties;
    using Zenrotix.Tools;

    /// <summary>
    /// Assistant de création d'un tirage
    /// </summary>
    public partial class FrmTirageWizard : Form
    {
        #region Variables d'instance

        /// <summary>
        /// Le logger de la classe.
        /// </summary>
        private static readonly ILog LOGGER = LogManager.GetLogger(typeof(FrmTirageWizard));

        /// <summary>
        /// Nombre d'étapes total de l'assistant
        /// </summary>
        public const int NOMBRE_ETAPES = 7;

        /// <summary>
        /// Step 0 control
        /// </summary>
        private UcTirageWizardStep5 _Step0;

        /// <summary>
        /// Step 1 control
        /// </summary>
        private UcTirageWizardStep0 _Step1;

        /// <summary>
        /// Step 2 control
        /// </summary>
        private UcTirageWizardStep1 _Step2Tirage;

        /// <summary>
        /// Step 2 control
        /// </summary>
        private UcTirageWizardStep1Template _Step2Template;

        /// <summary>
        /// Step 2 control
        /// </summary>
        private UcTirageWizardStep1Template _CM;

        /// <summary>
        /// Step 3 control
        /// </summary>
        private UcTirageWizardStep1Bis _Step3;

        /// <summary>
        /// Step 4 control
        /// </summary>
        private UcTirageWizardStep2 _Step4;

        /// <summary>
        /// Step 5 control
        /// </summary>
        private UcTirageWizardStep3 _Step5;

        /// <summary>
        /// Step 6 control
        /// </summary>
        private UcTirageWizardStep4 _Step6;

        /// <summary>
        /// Step 7 control
        /// </summary>
        private UcTirageWizardStep5 _Step7;

        /// <summary>
        /// Données du tirage
        /// </summary>
        private TirageWizardData _TirageData = null;

        /// <summary>
        /// Service de NorroVel
        /// </summary>
        private NorroVelServiceClient _Service = null;

        /// <summary>
        /// Demandeur du service
        /// </summary>
        private Demandeur _Demandeur = null;

        /// <summary>
        /// Translator
        /// </summary>
        private Translator _Translator = null;

        /// <summary>
        /// Processus termine
        /// </summary>
        private bool _ProcessusTermine = false;

        /// <summary>
        /// Echec de la création
        /// </summary>
        private bool _EchecCreation = false;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Constructeurs
        /// <summary>
        /// Constructor without parameter
        /// </summary>
        public FrmTirageWizard()
        {
            // The parameterless form only builds the designer layout. _TirageData and _Translator
            // stay null, so Init, Next and the closing handler need one of the other constructors.
            InitializeComponent();
        }

        /// <summary>
        /// Constructor with a NorroVel service instance, a Demandeur instance Translator instance
        /// </summary>
        /// <param name="service">The service.</param>
        /// <param name="demandeur">The demandeur.</param>
        public FrmTirageWizard(NorroVelServiceClient service, Demandeur demandeur, Translator translator)
            : this(service, demandeur, translator, new Tirage(), null)
        {
        }

        /// <summary>
        /// Constructor with a NorroVel service instance, a Demandeur instance, Translator instance and TirageWizardData instance
        /// </summary>
        /// <param name="service">L'instance de service</param>
        /// <param name="demandeur">L'instance de demandeur</param>
        /// <param name="translator">L'instance de translator</param>
        /// <param name="tirageData">Les données du tirage</param>
        public FrmTirageWizard(NorroVelServiceClient service, Demandeur demandeur, Translator translator, TirageWizardData tirageData)
            : this()
        {
            // A supplied data object is used as given, so its loaded lists, pending price changes
            // and ids are kept. Otherwise TirageWizardData loads everything from the service, and
            // a service failure there is thrown out of this constructor.
            _Service = service;
            _Demandeur = demandeur;
            if (tirageData != null)
            {
                _TirageData = tirageData;
            }
            else
            {
                _TirageData = new TirageWizardData(service, demandeur);
            }
            _Translator = translator;
            _ProcessusTermine = false;
            _EchecCreation = false;
            // Translation runs before Init, so the title Init sets replaces whatever the
            // translation put into Text.
            _Translator.Translation(this);
            Init();
            // Gestion claire des états de navigation pour modification
            if (_TirageData.Tirage.Id > 0)
            {
                Next(-1); // Étape 0 : Choix "Modifier le tirage actuel" ou "Dupliquer le tirage"
            }
            else
            {
                Next(0); // Étapes normales pour un tirage
            }
        }

        /// <summary>
        /// Constructor with a NorroVel service instance, a Demandeur instance, Translator instance, tirage and list of tirage ids
        /// </summary>
        /// <param name="service">L'instance de service</param>
        /// <param name="demandeur">L'instance de demandeur</param>
        /// <param name="translator">L'instance de translator</param>
        /// <param name="tirage">L'instance du tirage</param>
        /// <param name="tirids">La liste des ids des tirages</param>
        public FrmTirageWizard(NorroVelServiceClient service, Demandeur demandeur, Translator translator, Tirage tirage, List<int> tirids) : this()
        {
            _Service = service;
            _Demandeur = demandeur;
            if (tirage != null)
            {
                // Building the data calls the service many times. tirids lists the print and the
                // copies that carry its pricing; a null or empty list makes prices load under the
                // print's own id only.
                _TirageData = new TirageWizardData(service, demandeur, tirage, tirids);
            }
            else
            {
                _TirageData = new TirageWizardData(service, demandeur);
            }
            _Translator = translator;
            _ProcessusTermine = false;
            _EchecCreation = false;
            _Translator.Translation(this);
            Init();
            // Gestion claire des états de navigation pour modification
            if (_TirageData.Tirage.Id > 0)
            {
                Next(-1); // Étape 0 : Choix "Modifier le tirage actuel" ou "Dupliquer le tirage"
            }
            else
            {
                Next(0); // Étapes normales pour un tirage
            }
        }

        #endregion

        #region Propriétés

        /// <summary>
        /// Données du tirage
        /// </summary>
        public TirageWizardData TirageData
        {
            get
            {
                return _TirageData;
            }
        }

        #endregion

        #region Méthodes privées

        /// <summary>
        /// Initialization of the wizard
        /// </summary>
        public void Init()
        {
            // The title is looked up by key, and the template suffix is added to the key before
            // translation. For example, "FrmTirageWizard.TextModification" becomes
            // "FrmTirageWizard.TextModificationTemplate".
            string titreTravail = "";
            if (_TirageData.Tirage.Id <= 0)
            {
                titreTravail = "FrmTirageWizard.TextCreation";
            }
            else
            {
                titreTravail = "FrmTirageWizard.TextModification";
            }

            if (_TirageData.Tirage.Template)
            {
                titreTravail = titreTravail + "Template";
            }
            this.Text = _Translator.GetTranslation(titreTravail);
        }

        /// <summary>
        /// Go to the previous step
        /// </summary>
        /// <param name="currentStep">The current step</param>
        public void Previous(int currentStep)
        {
            // currentStep is the step being left. Each case puts back the previous step's control
            // and takes the current one off. Values with no case, including 1 and -1, change
            // nothing.
            this.SuspendLayout();

            switch (currentStep)
            {
                case 2:
                    this.Controls.Add(_Step1);
                    _Step1.Dock = DockStyle.Fill;

                    // Both step 2 variants are checked because either one may be on the form,
                    // depending on the kind of print.
                    if (this.Controls.Contains(_Step2Tirage))
                    {
                        this.Controls.Remove(_Step2Tirage);
                    }
                    if (this.Controls.Contains(_Step2Template))
                    {
                        this.Controls.Remove(_Step2Template);
                    }
                    break;

                case 3:
                    // The control put back must match the kind of print, since Next only builds
                    // the variant that applies.
                    if (!_TirageData.Tirage.Template) // C'est un tirage
                    {
                        this.Controls.Add(_Step2Tirage);
                        _Step2Tirage.Dock = DockStyle.Fill;
                    }
                    else
                    {
                        this.Controls.Add(_Step2Template);
                        _Step2Template.Dock = DockStyle.Fill;
                    }
                    this.Controls.Remove(_Step3);
                    break;

                case 4:
                    _Step3.Reload();
                    this.Controls.Add(_Step3);
                    _Step3.Dock = DockStyle.Fill;
                    this.Controls.Remove(_Step4);
                    break;

                case 5:
                    this.Controls.Add(_Step4);
                    _Step4.Dock = DockStyle.Fill;
                    this.Controls.Remove(_Step5);
                    break;

                case 6:
                    this.Controls.Add(_Step5);
                    _Step5.Dock = DockStyle.Fill;
                    this.Controls.Remove(_Step6);
                    break;

                case 7:
                    this.Controls.Add(_Step6);
                    _Step6.Dock = DockStyle.Fill;
                    this.Controls.Remove(_Step7);
                    break;
            }
            // ResumeLayout(false) does not force a layout pass here; the Dock settings take effect
            // on the next layout.
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Go to the next step
        /// </summary>
        /// <param name="currentStep">The current step</param>
        public void Next(int currentStep)
        {
            // currentStep is the step being left. Each step control is built on first use and
            // reused afterwards. Any exception replaces the whole wizard with an error control.
            try
            {
                this.SuspendLayout();

                switch (currentStep)
                {
                    case -1:
                        if (_Step0 == null)
                        {
                            // The choice step uses the same control type as the last step; the
                            // extra true argument is what sets it apart from _Step7.
                            _Step0 = new UcTirageWizardStep5(this, _Translator, true);
                        }
                        this.Controls.Add(_Step0);
                        _Step0.Dock = DockStyle.Fill;
                        break;

                    case 0:
                        if (_Step1 == null)
                        {
                            _Step1 = new UcTirageWizardStep0(this, _Translator);
                        }
                        this.Controls.Add(_Step1);
                        _Step1.Dock = DockStyle.Fill;
                        if (_Step0 != null && this.Controls.Contains(_Step0))
                        {
                            this.Controls.Remove(_Step0);
                        }
                        break;

                    case 1:
                        // Template controls are rebuilt every time this step is entered, so they
                        // never keep state from an earlier pass. The print control is built once
                        // and reused.
                        if (_TirageData.Tirage.TemplateCalendrierMois)
                        {
                            _Step2Template = null;
                            _Step2Template = new UcTirageWizardStep1Template(this, _Translator);
                            this.Controls.Add(_Step2Template);
                            _Step2Template.Dock = DockStyle.Fill;
                        }
                        else if (!_TirageData.Tirage.Template) // C'est un tirage
                        {
                            if (_Step2Tirage == null)
                            {
                                _Step2Tirage = new UcTirageWizardStep1(this, _Translator);
                            }
                            this.Controls.Add(_Step2Tirage);
                            _Step2Tirage.Dock = DockStyle.Fill;
                        }
                        else
                        {
                            _Step2Template = null;
                            _Step2Template = new UcTirageWizardStep1Template(this, _Translator);
                            this.Controls.Add(_Step2Template);
                            _Step2Template.Dock = DockStyle.Fill;
                        }
                        if (_Step0 != null && this.Controls.Contains(_Step0))
                        {
                            this.Controls.Remove(_Step0);
                        }
                        if (_Step1 != null && this.Controls.Contains(_Step1))
                        {
                            this.Controls.Remove(_Step1);
                        }
                        break;

                    case 2:
                        if (_Step3 == null)
                        {
                            _Step3 = new UcTirageWizardStep1Bis(this, _Translator);
                        }
                        else
                        {
                            // On reuse, step 3 is reloaded so it shows the current data instead of
                            // what it held when first built.
                            _Step3.Reload();
                        }
                        this.Controls.Add(_Step3);
                        _Step3.Dock = DockStyle.Fill;
                        if (this.Controls.Contains(_Step2Tirage))
                        {
                            this.Controls.Remove(_Step2Tirage);
                        }
                        if (this.Controls.Contains(_Step2Template))
                        {
                            this.Controls.Remove(_Step2Template);
                        }
                        break;

                    case 3:
                        if (_Step4 == null)
                        {
                            _Step4 = new UcTirageWizardStep2(this, _Translator);
                        }
                        else
                        {
                            _Step4.DisplayRestart(this, _Translator);
                        }
                        this.Controls.Add(_Step4);
                        _Step4.Dock = DockStyle.Fill;
                        this.Controls.Remove(_Step3);
                        break;

                    case 4:
                        if (_Step5 == null)
                        {
                            _Step5 = new UcTirageWizardStep3(this, _Translator);
                        }
                        else
                        {
                            _Step5.DisplayRestart(this, _Translator);
                        }
                        this.Controls.Add(_Step5);
                        _Step5.Dock = DockStyle.Fill;
                        this.Controls.Remove(_Step4);
                        break;

                    case 5:
                        if (_Step6 == null)
                        {
                            _Step6 = new UcTirageWizardStep4(this, _Translator);
                        }
                        this.Controls.Add(_Step6);
                        _Step6.Dock = DockStyle.Fill;
                        this.Controls.Remove(_Step5);
                        break;

                    case 6:
                        if (_Step7 == null)
                        {
                            _Step7 = new UcTirageWizardStep5(this, _Translator);
                        }
                        this.Controls.Add(_Step7);
                        _Step7.Dock = DockStyle.Fill;
                        this.Controls.Remove(_Step6);
                        break;
                }

                this.ResumeLayout(false);
            }
            catch (Exception ex)
            {
                // Marking the failure stops FormClosing from asking the user to confirm leaving an
                // unfinished wizard.
                _EchecCreation = true;

                if (LOGGER.IsErrorEnabled)
                {
                    LOGGER.Error("ERRNO 7202", ex);
                }

                // All step controls are removed, so after an error the user can only read the
                // error control or close the form.
                this.Controls.Clear();
                UcTirageWizardError ucError = new UcTirageWizardError(this, _Translator);
                // The message names creation or modification from the print id, using the same
                // test Init uses for the title.
                if (_TirageData.Tirage.Id <= 0)
                {
                    ucError.ErrorMessage = _Translator.GetTranslation("FrmTirageWizard.Message.EchecCreation") + Environment.NewLine + ex.Message;
                }
                else
                {
                    ucError.ErrorMessage = _Translator.GetTranslation("FrmTirageWizard.Message.EchecModification") + Environment.NewLine + ex.Message;
                }
                this.Controls.Add(ucError);
                ucError.Dock = DockStyle.Fill;
                this.ResumeLayout(false);
            }
        }

        /// <summary>
        /// Format the title of the current step
        /// </summary>
        /// <param name="numeroEtape">The number of the current step</param>
        /// <param name="titreEtape">The title of the current step</param>
        /// <returns></returns>
        public string FormaterTitreEtape(int numeroEtape, string titreEtape)
        {
            // Example: with the translated word "Step", step 3 and the title "Prices", the result
            // is "Step 3 / 7 : Prices". The total is always NOMBRE_ETAPES, whatever path the user
            // takes.
            string etape = _Translator.GetTranslation("Application.Etape");

            String titre = String.Format("{0} {1} / {2} : {3}", etape, numeroEtape, NOMBRE_ETAPES, titreEtape);

            return titre;
        }

        /// <summary>
        /// Processes the click event of the "Terminate" button of the UserControl Step 7
        /// </summary>
        public void TraiterTermine()
        {
            // _ProcessusTermine is what lets FormClosing skip the confirmation question.
            // DialogResult OK tells the caller the wizard was completed.
            _ProcessusTermine = true;
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Closes the form
        /// </summary>
        public void End()
        {
            // Closing goes through FrmTirageWizard_FormClosing, which may still cancel it.
            Close();
        }

        #endregion

        #region Gestion des évènements

        /// <summary>
        /// Event onClosing
        /// </summary>
        /// <param name="sender">Source of the event</param>
        /// <param name="e">FormClosingEventArgs</param>
        private void FrmTirageWizard_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cas où la dernière étape est instanciée et désactivée, il faut qu'elle en finisse (fin du traitement de la création/modification/duplication)
            if ((_Step7 != null) && (Controls.Contains(_Step7)) && (!_Step7.Enabled))
            {
                // No message is shown; the close request is simply ignored until the last step is
                // enabled again.
                e.Cancel = true;
                return; 
            }

            // Onglet non terminé => Demande de confirmation
            if (((_Step2Tirage != null) || (_Step2Template != null))
                && (!_ProcessusTermine) 
                && (!_EchecCreation))
            {
                // The question is asked only once a step 2 control exists, that is after the user
                // has passed the first step. It is not asked after a finished run or a failure.
                string titre = "";
                string question = "";

                if (_TirageData.Tirage.Id <= 0)
                {
                    titre = _Translator.GetTranslation("FrmTirageWizard.Message.TitreQuestionCreation");
                    question = _Translator.GetTranslation("FrmTirageWizard.Message.InfoQuestionCreation");
                }
                else
                {
                    titre = _Translator.GetTranslation("FrmTirageWizard.Message.TitreQuestionModification");
                    question = _Translator.GetTranslation("FrmTirageWizard.Message.InfoQuestionModification");
                }

                if (_TirageData.Tirage.Template)
                {
                    titre = titre + "Template";
                    question = question + "Template";
                }
                // Yes closes with DialogResult Cancel, so the caller can tell an abandoned wizard
                // from a completed one. No keeps the form open.
                if (MessageBox.Show(question,
                    titre,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question) == DialogResult.No)
                {
                    e.Cancel = true;
                }
                else
                {
                    DialogResult = DialogResult.Cancel;
                }
            }

            // Fermeture autorisée
            if (!e.Cancel)
            {
                // Unload failures are swallowed so they can never stop the form from closing. Step
                // 3 is unloaded only when it is the step on screen.
                try
                {
                    // Si l'image source des fonds est spécifique, le libérer avant de fermer le wizard (et donc cet écran)
                    if (_Step3 != null && Controls.Contains(_Step3))
                    {
                        _Step3.Unload();
                    }
                }
                catch { }

                WindowState = FormWindowState.Normal;
            }
        }

        /// <summary>
        /// Event onClosed
        /// </summary>
        /// <param name="sender">Source of the event</param>
        /// <param name="e">FormClosedEventArgs</param>
        private void FrmTirageWizard_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up all resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmTirageWizard));
            SuspendLayout();
            // 
            // FrmTirageWizard
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = System.Drawing.Color.LightSteelBlue;
            BackgroundImageLayout = ImageLayout.Stretch;
            ClientSize = new System.Drawing.Size(800, 600);
            Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            MaximizeBox = false;
            Name = "FrmTirageWizard";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "#Assistant création d'un tirage";
            FormClosed += new FormClosedEventHandler(FrmTirageWizard_FormClosed);
            FormClosing += new FormClosingEventHandler(FrmTirageWizard_FormClosing);
            ResumeLayout(false);

        }

        #endregion
    }
}
