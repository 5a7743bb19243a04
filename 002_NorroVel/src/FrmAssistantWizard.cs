using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using NorroVel.Properties;
using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.Tools;
using log4net;

namespace NorroVel
{
    /// <summary>
    /// Fenêtre permettant de créer / modifier des assistants CD.
    /// </summary>
    public partial class FrmAssistantWizard : Form
    {
        private static readonly ILog LOGGER = LogManager.GetLogger(typeof(FrmAssistantWizard));

        /// <summary>
        /// Données de l'assistant en cours de création ou de modification.
        /// </summary>
        private AssistantWizardData _AssistantData;
        /// <summary>
        /// Données de l'assistant en cours de création ou de modification.
        /// </summary>
        public AssistantWizardData AssistantData
        {
            get { return _AssistantData; }
        }

        /// <summary>
        /// Controle affiché en premier lors de la modification d'un assistant existant.
        /// </summary>
        private UcAssistantWizardStep4 _Step0;
        /// <summary>
        /// Controle paramétrant le type d'achat de l'assistant.
        /// </summary>
        private UcAssistantWizardStep1 _Step1;
        /// <summary>
        /// Controle paramétrant le système de packs de l'assistant.
        /// </summary>
        private UcAssistantWizardStep2 _Step2;
        /// <summary>
        /// Controle paramétrant les tirages de l'assistant.
        /// </summary>
        private UcAssistantWizardStep3 _Step3;
        /// <summary>
        /// Controle résumant les choix effectués pour créer l'assistant.
        /// </summary>
        private UcAssistantWizardStep4 _Step4;
        /// <summary>
        /// Service à utiliser pour les appels au serveur.
        /// </summary>
        private NorroVelServiceClient _Service;
        /// <summary>
        /// Informations du demandeur pour les appels au serveur.
        /// </summary>
        private Demandeur _Demandeur;
        /// <summary>
        /// Traducteur.
        /// </summary>
        private Translator _Translator;
        /// <summary>
        /// Fenêtre MDI.
        /// </summary>
        private Form _MdiForm;
        /// <summary>
        /// Indique si l'assistant est en création (réponse à la question "Voulez-vous créer un nouvel assistant ?").
        /// </summary>
        private bool _CreationAssistant;
        /// <summary>
        /// Indique si l'assistant est en creation / modification.
        /// </summary>
        private bool CreationAssistant
        {
            get { return _CreationAssistant; }
            set { _CreationAssistant = value; }
        }
        /// <summary>
        /// Indique si l'assistant est en modification (réponse à la question "Voulez-vous créer un nouvel assistant ?").
        /// </summary>
        private bool ModificationAssistant
        {
            // This is the inverse of _CreationAssistant, not separate state, so setting either
            // property sets both.
            get { return !_CreationAssistant; }
            set { _CreationAssistant = !value; }
        }
        /// <summary>
        /// Indique si le processus de création/modification d'assistant est terminé.
        /// Permet de savoir à la fermeture de la fenêtre si le processus a été exécuté entièrement ou non.
        /// </summary>
        private bool _ProcessusTermine;
        /// <summary>
        /// Indique si une erreur est survenue lors du processus de création / modification d'assistant.
        /// Permet de savoir à la fermeture de la fenêtre si le processus a rencontré une erreur ou non.
        /// </summary>
        private bool _EchecCreation;

        /// <summary>
        /// Constructeur sans paramètre.
        /// </summary>
        public FrmAssistantWizard()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Constructeur avec paramètres (appel depuis le menu, il n'y a pas d'assistant passé en paramètre, on crée un nouvel assistant).
        /// </summary>
        /// <param name="service"></param>
        /// <param name="demandeur"></param>
        /// <param name="frmMDI"></param>
        public FrmAssistantWizard(NorroVelServiceClient service, Demandeur demandeur,
            Translator translator, Form frmMDI)
            : this(service, demandeur, translator, frmMDI, new Assistant())
        {
           
        }

        /// <summary>
        /// Constructeur avec paramètres (Appel interne à FrmCatalogueAssistantCreation, des données d'assistant sont passées en paramètre).
        /// </summary>
        /// <param name="service"></param>
        /// <param name="demandeur"></param>
        /// <param name="frmMDI"></param>
        /// <param name="assistantData"></param>
        public FrmAssistantWizard(NorroVelServiceClient service, Demandeur demandeur,
            Translator translator, Form frmMDI, AssistantWizardData assistantData)
            : this()
        {
            _Service = service;
            _Demandeur = demandeur;
            _MdiForm = frmMDI;

            if (assistantData != null)
            {
                _AssistantData = assistantData;
            }
            else
            {
                // Building AssistantWizardData makes the server calls in its Init, so this
                // constructor blocks until they return.
                _AssistantData = new AssistantWizardData(service, demandeur, translator);
            }
            
            // _Translator must be set before Init and Next, which both read it.
            _Translator = translator;
            // Init runs after Translation, so the title set by Init is the last value this
            // constructor writes to Text.
            _Translator.Translation(this);
            _ProcessusTermine = false;
            _EchecCreation = false;

            Init();
            // This constructor always opens on step 1, even when the given data holds an existing
            // assistant.
            Next(0);
        }

        /// <summary>
        /// Constructeur avec paramètres (un assistant est passé en paramètre ; s'il existe déjà, il est modifié).
        /// </summary>
        /// <param name="service"></param>
        /// <param name="demandeur"></param>
        /// <param name="frmMDI"></param>
        /// <param name="assistant"></param>
        public FrmAssistantWizard(NorroVelServiceClient service, Demandeur demandeur,
            Translator translator, Form frmMDI, Assistant assistant)
            : this()
        {
            _Service = service;
            _Demandeur = demandeur;
            _MdiForm = frmMDI;

            if (assistant != null)
            {
                _AssistantData = new AssistantWizardData(service, demandeur, translator, assistant);
            }
            else
            {
                _AssistantData = new AssistantWizardData(service, demandeur, translator);
            }

            _Translator = translator;
            _Translator.Translation(this);
            _ProcessusTermine = false;
            _EchecCreation = false;

            Init();
            // An existing assistant, with Id greater than 0, opens on the summary screen. A new
            // one opens on step 1.
            if (_AssistantData.Assistant.Id > 0)
            {
                Next(-1);
            }
            else
            {
                Next(0);
            }
        }
        
        /// <summary>
        /// Initialise l'ensemble des contrôles nécessaires à l'affichage de l'assistant.
        /// </summary>
        public void Init()
        {
            // An Id of zero or less means the assistant has never been saved. The form is then in
            // creation mode for its whole lifetime.
            if (_AssistantData.Assistant.Id <= 0)
            {
                CreationAssistant = true;
                this.Text = _Translator.GetTranslation("FrmAssistantWizard.TextCreation");
            }
            else
            {
                ModificationAssistant = true;
                this.Text = _Translator.GetTranslation("FrmAssistantWizard.TextModification");
            }
        }

        /// <summary>
        /// Passe à l'étape (ou le contrôle) précédent
        /// </summary>
        /// <param name="currentStep">Numéro de l'étape courante</param>
        public void Previous(int currentStep)
        {
            this.SuspendLayout();

            switch (currentStep)
            {
                case 2:
                    // The target step is added before the current one is removed, inside
                    // SuspendLayout, so the form is never left without a step. Step numbers other
                    // than 2, 3 and 4 do nothing.
                    this.Controls.Add(this._Step1);
                    this._Step1.Dock = DockStyle.Fill;
                    this.Controls.Remove(this._Step2);
                    break;
                case 3:
                    // This mirrors Next case 1: without pack purchase, step 2 was skipped, so
                    // going back from step 3 returns to step 1.
                    if (_Step1.AchatEnPacks)
                    {
                        this.Controls.Add(this._Step2);
                        this._Step2.Dock = DockStyle.Fill;
                        this.Controls.Remove(this._Step3);
                    }
                    else
                    {
                        this.Controls.Add(this._Step1);
                        this._Step1.Dock = DockStyle.Fill;
                        this.Controls.Remove(this._Step3);
                    }
                    break;
                case 4:
                    this.Controls.Add(this._Step3);
                    this._Step3.Dock = DockStyle.Fill;
                    this.Controls.Remove(this._Step4);
                    break;
            }

            // Passing false lifts the suspension without forcing an immediate layout pass.
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Passe à l'étape (ou le contrôle) suivant
        /// </summary>
        /// <param name="currentStep">Numéro de l'étape courante</param>
        public void Next(int currentStep)
        {
            try
            {
                this.SuspendLayout();

                // Step controls are created on first use and reused afterwards, so what the user
                // entered in a step survives going back and forth. currentStep is the step being
                // left. -1 shows the opening summary and 0 shows step 1.
                switch (currentStep)
                {
                    case -1:
                        if (this._Step0 == null)
                        {
                            // When editing, the first screen is a Step4 control built with the
                            // extra flag set to true, kept separate from the final _Step4.
                            this._Step0 = new UcAssistantWizardStep4(this, _Translator, true);
                        }
                        this.Controls.Add(this._Step0);
                        this._Step0.Dock = DockStyle.Fill;
                        break;
                    case 0:
                        if (this._Step1 == null)
                        {
                            // The options are read only when Step1 is first built. Later changes
                            // in _AssistantData do not reach an existing Step1.
                            bool estPaiementDisponible = _AssistantData.EstPaiementEnLigneDisponible;
                            bool optionAlbumsDisponible = _AssistantData.OptionAlbumsDisponible;
                            bool optionTemplatesDisponible = _AssistantData.OptionTemplatesDisponible;
                            
                            this._Step1 = new UcAssistantWizardStep1(this,_Translator,estPaiementDisponible,optionAlbumsDisponible,optionTemplatesDisponible);
                        }
                        this.Controls.Add(this._Step1);
                        this._Step1.Dock = DockStyle.Fill;
                        // Step0 is removed only here, when leaving the opening summary for step 1.
                        if (this._Step0 != null && this.Controls.Contains(this._Step0))
                        {
                            this.Controls.Remove(this._Step0);
                        }
                        break;
                    case 1:
                        // Pack purchase goes through the packs step. Otherwise step 2 is skipped
                        // and the prints step follows directly.
                        if (_Step1.AchatEnPacks)
                        {
                            if (this._Step2 == null)
                            {
                                this._Step2 = new UcAssistantWizardStep2(this,_Translator);
                            }
                            this.Controls.Add(this._Step2);
                            this._Step2.Dock = DockStyle.Fill;
                            this.Controls.Remove(this._Step1);
                        }
                        else
                        {
                            if (this._Step3 == null)
                            {
                                this._Step3 = new UcAssistantWizardStep3(this,_Translator);
                            }
                            this.Controls.Add(this._Step3);
                            this._Step3.Dock = DockStyle.Fill;
                            this.Controls.Remove(this._Step1);
                        }
                        break;
                    case 2:
                        if (this._Step3 == null)
                        {
                            this._Step3 = new UcAssistantWizardStep3(this,_Translator);
                        }
                        this.Controls.Add(this._Step3);
                        this._Step3.Dock = DockStyle.Fill;
                        this.Controls.Remove(this._Step2);
                        break;
                    case 3:
                        if (this._Step4 == null)
                        {
                            this._Step4 = new UcAssistantWizardStep4(this,_Translator);
                        }
                        this.Controls.Add(this._Step4);
                        this._Step4.Dock = DockStyle.Fill;
                        this.Controls.Remove(this._Step3);
                        break;
                }

                this.ResumeLayout(false);
            }
            catch (Exception e)
            {
                // Setting this flag makes FormClosing skip its confirmation question after a
                // navigation failure.
                _EchecCreation = true;
                if (LOGGER.IsErrorEnabled) { LOGGER.Error("ERRNO 7602", e); }
                // Every step control is taken off the form, so only the error control remains. The
                // step fields still hold their instances.
                this.Controls.Clear();
                UcAssistantWizardError ucError = new UcAssistantWizardError(this,_Translator);
                ucError.ErrorMessage = _Translator.GetTranslation("FrmAssistantWizard.Message.EchecCreation") +
                                       Environment.NewLine + e.Message;
                this.Controls.Add(ucError);
                ucError.Dock = DockStyle.Fill;
                this.ResumeLayout(false);
            }
        }

        /// <summary>
        /// Termine la création de l'assistant.
        /// </summary>
        public void End()
        {
            // Close raises FormClosing, which may still cancel it.
            this.Close();
        }

        /// <summary>
        /// Méthode à appeler lorsque l'opération de création / modification de l'assistant est terminée avec succès.
        /// </summary>
        public void TraiterTermine()
        {
            // Once set, FormClosing no longer asks the confirmation question.
            _ProcessusTermine = true;
        }

        /// <summary>
        /// Méthode à appeler pour afficher les codes d'activation.
        /// Ne fait rien si l'on est en modification.
        /// </summary>
        public void AfficherCodesActivation()
        {
            // CreationAssistant is fixed by Init when the form is built, so it stays true after
            // GestionEnregistrementAssistant assigns a server Id. That lets this window open for
            // the assistant that was just created, now with its real Id.
            if (CreationAssistant)
            {
                FrmCatalogueAssistantCodes frmCatalogueAssistantCodes = new FrmCatalogueAssistantCodes(_Service, _Demandeur, _Translator, _AssistantData.Assistant);
                frmCatalogueAssistantCodes.MdiParent = _MdiForm;
                frmCatalogueAssistantCodes.Show();
            }
        }

        #region Gestion en base
        /// <summary>
        /// Classe contenant toutes les données relatives à un assistant en cours de création / modification.
        /// </summary>
        public class AssistantWizardData
        {
            private NorroVelServiceClient _Service;
            private Demandeur _Demandeur;
            private Translator _Translator;

            private List<Tirage> _Tirages;
            private List<Tirage> _TiragesPacks;
            private List<Tirage> _TiragesEurosMagasin;
            private List<Tirage> _TiragesEurosCB;
            private List<Tirage> _TiragesSelectionnes;
            private Tirage _TirageDefaut;
            private List<Tirage> _Templates;
            private List<Tirage> _TemplatesSelectionnes;
            private Tirage _TemplateDefaut;
            private List<Tarif> _TarifsTiragesSelectionnes;
            private List<Tarif> _TarifsTemplatesSelectionnes;
            private List<AlbumPhotographe> _Albums;
            private List<AlbumPhotographe> _AlbumsSelectionnes;
            private List<PrixAlbum> _PrixAlbumsSelectionnes;
            private List<Couverture> _Couvertures;
            private Assistant _Assistant;
            private int _Packs;
            private bool _EstPaiementEnLigneDisponible;
            private bool _OptionAlbumsDisponible;
            private bool _OptionTemplatesDisponible;

            /// <summary>
            /// Tirages disponibles pour l'assistant CD.
            /// </summary>
            public List<Tirage> Tirages
            {
                get { return this._Tirages; }
            }

            /// <summary>
            /// Tirages disponibles en packs pour l'assistant CD.
            /// </summary>
            public List<Tirage> TiragesEnPacks
            {
                get { return this._TiragesPacks; }
            }

            /// <summary>
            /// Tirages disponibles en euros (magasin) pour l'assistant CD.
            /// </summary>
            public List<Tirage> TiragesEnEurosMagasin
            {
                get { return this._TiragesEurosMagasin; }
            }

            /// <summary>
            /// Tirages disponibles en euros (CB) pour l'assistant CD.
            /// </summary>
            public List<Tirage> TiragesEnEurosCB
            {
                get { return this._TiragesEurosCB; }
            }

            /// <summary>
            /// Tirages sélectionnés pour l'assistant CD.
            /// </summary>
            public List<Tirage> TiragesSelectionnes
            {
                get { return this._TiragesSelectionnes; }
                set
                {
                    // Assigning the list reloads its rates from the server. Adding to or removing
                    // from the existing list in place does not refresh TarifsTiragesSelectionnes.
                    this._TiragesSelectionnes = value;
                    this.InitTarifTiragesSelectionnes();
                }
            }

            /// <summary>
            /// Format de tirage par défaut sélectionné pour l'assistant CD.
            /// </summary>
            public Tirage TirageDefaut
            {
                get { return this._TirageDefaut; }
                set { this._TirageDefaut = value; }
            }

            /// <summary>
            /// Tarifs des tirages sélectionnés pour l'assistant CD.
            /// </summary>
            public List<Tarif> TarifsTiragesSelectionnes
            {
                get { return _TarifsTiragesSelectionnes; }
            }


            /// <summary>
            /// Templates disponibles pour l'assistant CD.
            /// </summary>
            public List<Tirage> Templates
            {
                get { return this._Templates; }
            }

            /// <summary>
            /// Templates sélectionnés pour l'assistant CD.
            /// </summary>
            public List<Tirage> TemplatesSelectionnes
            {
                get { return this._TemplatesSelectionnes; }
                set
                {
                    this._TemplatesSelectionnes = value;
                    this.InitTarifTemplatesSelectionnes();
                }
            }

            /// <summary>
            /// Template par défaut sélectionné pour l'assistant CD.
            /// </summary>
            public Tirage TemplateDefaut
            {
                get { return this._TemplateDefaut; }
                set { this._TemplateDefaut = value; }
            }

            /// <summary>
            /// Tarifs des templates sélectionnés pour l'assistant CD.
            /// </summary>
            public List<Tarif> TarifsTemplatesSelectionnes
            {
                get { return this._TarifsTemplatesSelectionnes; }
            }

            /// <summary>
            /// Albums disponibles pour l'assistant CD.
            /// </summary>
            public List<AlbumPhotographe> Albums
            {
                get { return this._Albums; }
                set { this._Albums = value; }
            }

            /// <summary>
            /// Albums sélectionnés pour l'assistant CD.
            /// </summary>
            public List<AlbumPhotographe> AlbumsSelectionnes
            {
                get { return this._AlbumsSelectionnes; }
                // Prices are fetched and filtered by _Assistant.TypeTarif at the moment of
                // assignment. Changing TypeTarif afterwards does not refilter them until the list
                // is assigned again.
                set { this._AlbumsSelectionnes = value;
                this.InitTarifAlbumsSelectionnes();
                }
            }


            /// <summary>
            /// Prix des albums sélectionnés pour l'assistant CD.
            /// </summary>
            public List<PrixAlbum> PrixAlbumsSelectionnes
            {
                get { return this._PrixAlbumsSelectionnes; }
            }

            /// <summary>
            /// Couvertures d'album disponibles pour l'assistant CD.
            /// </summary>
            public List<Couverture> Couvertures
            {
                get { return this._Couvertures; }
                set { this._Couvertures = value; }
            }


            /// <summary>
            /// Assistant en cours de création ou de modification.
            /// </summary>
            public Assistant Assistant
            {
                get { return this._Assistant; }
            }

            /// <summary>
            /// Nombre de packs pour l'assistant CD.
            /// </summary>
            public int Packs
            {
                get { return this._Packs; }
                set { this._Packs = value; }
            }


            /// <summary>
            /// Indique si l'option de paiement en ligne est disponible ou non.
            /// </summary>
            public bool EstPaiementEnLigneDisponible
            {
                get { return this._EstPaiementEnLigneDisponible; }
            }


            /// <summary>
            /// Indique si l'option gestion des albums est disponible ou non.
            /// </summary>
            public bool OptionAlbumsDisponible
            {
                get { return this._OptionAlbumsDisponible; }
            }

            /// <summary>
            /// Indique si l'option gestion des templates est disponible ou non.
            /// </summary>
            public bool OptionTemplatesDisponible
            {
                get { return this._OptionTemplatesDisponible; }
            }

            /// <summary>
            /// Message d'erreur encore au cours de l'enregistrement des données
            /// </summary>
            public string MessageErreurEnregistrement
            {
                get { return this._MessageErreurEnregistrement; }
                set { this._MessageErreurEnregistrement = value; }
            }
            #region Constructeurs
            /// <summary>
            /// Constructeur
            /// </summary>
            /// <param name="service">Service pour requêtes sur la base</param>
            /// <param name="demandeur">Informations clients pour accéder à la base</param>
            public AssistantWizardData(NorroVelServiceClient service, Demandeur demandeur, Translator translator)
                : this(service, demandeur, translator, new Assistant())
            {

            }
            /// <summary>
            /// Starting at "" keeps the message non-null until a save step fails.
            /// </summary>
            private string _MessageErreurEnregistrement = "";
            /// <summary>
            /// Constructeur
            /// </summary>
            /// <param name="service">Service pour requêtes sur la base</param>
            /// <param name="demandeur">Informations clients pour accéder à la base</param>
            /// <param name="assistant">Assistant à traiter</param>
            public AssistantWizardData(NorroVelServiceClient service, Demandeur demandeur, Translator translator, Assistant assistant)
            {
                this._Service = service;
                this._Demandeur = demandeur;
                this._Translator = translator;
                this._Assistant = assistant;
                // Init makes several service calls without a try, so a failing call propagates out
                // of this constructor and out of the form constructor that built it.
                this.Init();
            }
            #endregion

            /// <summary>
            /// Init des données de l'assistant
            /// </summary>
            private void Init()
            {
                // The photographer found from the configured login scopes the prints, albums and
                // templates loaded below.
                Photographe photographe = this._Service.GetPhotographer(this._Demandeur, Settings.Default.LOGIN);
                this._Tirages = new List<Tirage>(this._Service.GetPrintsWithoutImprimanteBorne(this._Demandeur, photographe.Id, false));
                string langFr = "";
                string langEn = "";
                string traductionConsommableFormatPack = this._Translator.GetTranslation("FrmNewConsumerWizard.Formats.Pack");
                foreach (Tirage tirage in this._Tirages)
                {
                    tirage.NomSimple = MarqueurTraduction.TraduireNomTirage(tirage.NomSimple, langFr, langEn, traductionConsommableFormatPack);
                    tirage.NomTechnique = MarqueurTraduction.TraduireNomTirage(tirage.NomTechnique, langFr, langEn, traductionConsommableFormatPack);
                }

                if (this._Assistant.Id > 0)
                {
                    this._TiragesSelectionnes = new List<Tirage>(this._Service.GetAssistantPrints(this._Demandeur, this._Assistant.Id));
                    // With no selected prints, _TirageDefaut and _TarifsTiragesSelectionnes stay
                    // null. For a new assistant, _TiragesSelectionnes itself stays null. The save
                    // path treats null as an empty selection.
                    if (this._TiragesSelectionnes != null && this._TiragesSelectionnes.Count >= 1)
                    {
                        // The first print returned by the server becomes the default, so the order
                        // of GetAssistantPrints decides which one it is.
                        this._TirageDefaut = this._TiragesSelectionnes[0];

                        List<int> lstIdTiragesSelectionnes = new List<int>();

                        // This list comes from a separate service call, so its names are
                        // translated here as well.
                        foreach (Tirage tirage in this._TiragesSelectionnes)
                        {
                            tirage.NomSimple =
                    MarqueurTraduction.TraduireNomTirage(tirage.NomSimple, langFr, langEn,
                                                         traductionConsommableFormatPack);
                            tirage.NomTechnique =
                    MarqueurTraduction.TraduireNomTirage(tirage.NomTechnique, langFr, langEn,
                                                         traductionConsommableFormatPack);   
                            lstIdTiragesSelectionnes.Add(tirage.Id);
                        }

                        List<Tarif> lstTarifs = new List<Tarif>(this._Service.GetPrintsTarifs(this._Demandeur, lstIdTiragesSelectionnes.ToArray()));
                        this._TarifsTiragesSelectionnes = lstTarifs;
                    }
                }

                this._TiragesPacks = new List<Tirage>();
                this._TiragesEurosMagasin = new List<Tirage>();
                this._TiragesEurosCB = new List<Tirage>();

                // An assistant that already has a photographer keeps it. Only an unset PhotId is
                // filled from the logged-in photographer.
                if (this._Assistant.PhotId <= 0)
                {
                    this._Assistant.PhotId = photographe.Id;
                }

                this._EstPaiementEnLigneDisponible = photographe.OptionPaiementEnLigneDisponible;

                foreach (Tirage tirage in this._Tirages)
                {
                    // Prints with a tariff type other than these three stay in _Tirages but go
                    // into none of the three lists.
                    switch (tirage.TypeDeTarif)
                    {
                        case Tarif.TypeTarif.EuroMagasin:
                            this._TiragesEurosMagasin.Add(tirage);
                            break;
                        case Tarif.TypeTarif.EuroCB:
                            this._TiragesEurosCB.Add(tirage);
                            break;
                        case Tarif.TypeTarif.Pack:
                            this._TiragesPacks.Add(tirage);
                            break;
                    }
                }

                // Gestion des albums
                OptionsPhotographe optionsPhotographe = new OptionsPhotographe(this._Service, this._Demandeur);
                optionsPhotographe.ChargerOptions();
                this._OptionAlbumsDisponible = optionsPhotographe.OptionAlbum;
                this._OptionTemplatesDisponible = optionsPhotographe.OptionTemplate;

                // When the album option is off, _Albums, _Couvertures, _AlbumsSelectionnes and
                // _PrixAlbumsSelectionnes all stay null.
                if (this._OptionAlbumsDisponible)
                {
                    this._Albums = new List<AlbumPhotographe>(this._Service.GetAlbums(this._Demandeur, photographe.Id));
                    List<int> lstCouvertureId = new List<int>();
                    foreach (AlbumPhotographe album in this._Albums)
                    {
                        // Each cover Id is requested once. For example, albums with covers 5, 5
                        // and 8 give [5, 8].
                        if (!lstCouvertureId.Contains(album.CouvertureId))
                            lstCouvertureId.Add(album.CouvertureId);
                    }
                    AlbumsHelper.ChargerImages();
                    _Couvertures = new List<Couverture>(_Service.GetCouverturesParListe(_Demandeur, lstCouvertureId.ToArray(), false));
                    SortedList<int, string> listeVignettesACharger = new SortedList<int, string>();
                    foreach (var couverture in _Couvertures)
                    {
                        // SortedList.Add throws on a duplicate key, so a thumbnail shared by
                        // several covers is added once, keeping the first MD5 seen.
                        if (!listeVignettesACharger.ContainsKey(couverture.Image.VignetteId))
                            listeVignettesACharger.Add(couverture.Image.VignetteId, couverture.Image.MD5);
                    }
                    AlbumsHelper.MettreAJourImages(this._Demandeur, this._Service, listeVignettesACharger);
                    if (this._Assistant.Id > 0)
                    {
                        this._AlbumsSelectionnes =
                            new List<AlbumPhotographe>(this._Service.GetAssistantAlbums(this._Demandeur,
                                                                                        this._Assistant.Id));

                        List<int> idsAlbumsSelectionnes = new List<int>();
                        foreach (var albumPhotographe in this._AlbumsSelectionnes)
                        {
                            idsAlbumsSelectionnes.Add(albumPhotographe.AlbumPhotographeId);
                        }

                        this._PrixAlbumsSelectionnes = new List<PrixAlbum>();
                        List<PrixAlbum> lstPrix = new List<PrixAlbum>(this._Service.GetAlbumsTarifs(this._Demandeur,
                                                                               idsAlbumsSelectionnes.ToArray()));
                        if (lstPrix != null)
                        {
                            foreach (var prixAlbum in lstPrix)
                            {
                                // Only prices for the assistant's own tariff type are kept. For
                                // example, with an EuroCB assistant, a Pack price for the same
                                // album is dropped.
                                if (this._Assistant.TypeTarif == prixAlbum.TypeDeTarif)
                                {
                                    this._PrixAlbumsSelectionnes.Add(prixAlbum);
                                }
                            }
                        }
                    }
                }
                
                if (this._OptionTemplatesDisponible)
                {
                    this._Templates = new List<Tirage>(this._Service.GetPrintsTemplates(this._Demandeur, photographe.Id, false));

                    foreach (Tirage template in this._Templates)
                    {
                        template.NomSimple =MarqueurTraduction.TraduireNomTirage(template.NomSimple, langFr, langEn,
                                                         traductionConsommableFormatPack);
                        template.NomTechnique =
                    MarqueurTraduction.TraduireNomTirage(template.NomTechnique, langFr, langEn,
                                                         traductionConsommableFormatPack);
                    }

                    if (this._Assistant.Id > 0)
                    {
                        this._TemplatesSelectionnes = new List<Tirage>(this._Service.GetAssistantTemplates(this._Demandeur, this._Assistant.Id));
                        if (this._TemplatesSelectionnes != null && this._TemplatesSelectionnes.Count >= 1)
                        {
                            // As with prints, the first template returned becomes the default.
                            this._TemplateDefaut = this._TemplatesSelectionnes[0];

                            List<int> lstIdTiragesSelectionnes = new List<int>();

                            foreach (Tirage template in this._TemplatesSelectionnes)
                            {
                                template.NomSimple =
                    MarqueurTraduction.TraduireNomTirage(template.NomSimple, langFr, langEn,
                                                         traductionConsommableFormatPack);
                                template.NomTechnique =
                    MarqueurTraduction.TraduireNomTirage(template.NomTechnique, langFr, langEn,
                                                         traductionConsommableFormatPack);
                                lstIdTiragesSelectionnes.Add(template.Id);
                            }

                            List<Tarif> lstTarifs = new List<Tarif>(this._Service.GetPrintsTarifs(this._Demandeur, lstIdTiragesSelectionnes.ToArray()));
                            this._TarifsTemplatesSelectionnes = lstTarifs;
                        }
                    }
                }
            }

            /// <summary>
            /// Retourne la liste des tarifs des tirages reçus en paramètre
            /// </summary>
            /// <param name="tirages">Liste de tirages dont on souhaite récupérer les tarifs</param>
            /// <returns>Liste des Tarifs</returns>
            private List<Tarif> GetListeTarifsTirages(List<Tirage> tirages)
            {
                List<Tarif> res = new List<Tarif>();
                List<int> lstIdTiragesSelectionnes = new List<int>();

                // A null or empty list returns an empty list without calling the server, so after
                // such an assignment the rates are empty rather than null.
                if (tirages != null && tirages.Count > 0)
                {
                    foreach (Tirage tirage in tirages)
                    {
                        lstIdTiragesSelectionnes.Add(tirage.Id);
                    }

                    res = new List<Tarif>(this._Service.GetPrintsTarifs(this._Demandeur, lstIdTiragesSelectionnes.ToArray()));
                }

                return res;
            }

            /// <summary>
            /// Initialisation de la liste des tarifs de tirages sélectionnés
            /// </summary>
            private void InitTarifTiragesSelectionnes()
            {
                this._TarifsTiragesSelectionnes = GetListeTarifsTirages(this._TiragesSelectionnes);
            }

            /// <summary>
            /// Initialisation de la liste des tarifs de templates sélectionnés
            /// </summary>
            private void InitTarifTemplatesSelectionnes()
            {
                this._TarifsTemplatesSelectionnes = GetListeTarifsTirages(this._TemplatesSelectionnes);
            }

            /// <summary>
            /// Initialisation de la liste des prix des albums sélectionnés
            /// </summary>
            private void InitTarifAlbumsSelectionnes()
            {
                this._PrixAlbumsSelectionnes = new List<PrixAlbum>();
                if (this._AlbumsSelectionnes != null && this._AlbumsSelectionnes.Count > 0)
                {
                    List<int> lstIdAlbumsSelectionnes = new List<int>();

                    foreach (var albumPhotographe in this._AlbumsSelectionnes)
                    {
                        lstIdAlbumsSelectionnes.Add(albumPhotographe.AlbumPhotographeId);
                    }

                    List<PrixAlbum> lstPrix = new List<PrixAlbum>(this._Service.GetAlbumsTarifs(this._Demandeur, lstIdAlbumsSelectionnes.ToArray()));
                    if (lstPrix != null)
                    {
                        foreach (var prixAlbum in lstPrix)
                        {
                            if (this._Assistant.TypeTarif == prixAlbum.TypeDeTarif)
                            {
                                this._PrixAlbumsSelectionnes.Add(prixAlbum);
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Méthode de comparaison 2 à 2 de tirages
            /// Compare les noms techniques de 2 tirages
            /// </summary>
            /// <param name="t1">Tirage 1</param>
            /// <param name="t2">Tirage 2</param>
            /// <returns>résultat du comparatif entier</returns>
            private int tirageComparer(Tirage t1, Tirage t2)
            {
                // String.CompareTo compares using the current culture. A null NomTechnique on t1
                // throws.
                return t1.NomTechnique.CompareTo(t2.NomTechnique);
            }

            // Début des méthodes permettant d'effectuer la sauvegarde en base

            /// <summary>
            /// Gère l'enregistrement de l'assistant
            /// </summary>
            /// <returns></returns>
            public bool GestionEnregistrementAssistant()
            {
                if (this._Assistant.Id <= 0)
                {
                    // The server returns the new Id. A value of zero or less means failure. The Id
                    // is stored before any association is saved, because those calls key on it.
                    int idAssistant = this._Service.AddAssistant(this._Demandeur, this._Assistant);
                    if (idAssistant <= 0)
                    {
                        this.MessageErreurEnregistrement = "Erreur lors de la création de l'assistant !";
                        return false;
                    }
                    this._Assistant.Id = idAssistant;
                }
                else
                {
                    bool retour = this._Service.ModifyAssistant(this._Demandeur, this._Assistant);
                    if (!retour)
                    {
                        this.MessageErreurEnregistrement = "Erreur lors de la modification de l'assistant  !";
                        return false;
                    }
                }

                return true;
            }

            /// <summary>
            /// Gère l'enregistrement des tirages ou des templates selon le cas
            /// </summary>
            /// <param name="templates"> Si false, gère les tirages, sinon gère les templates </param>
            /// <returns></returns>
            private bool GestionEnregistrementTiragesOuTemplates(List<Tirage> tirages,Tirage tirageDefaut, bool templates)
            {
                try
                {
                    List<int> lstIdTiragesSelectionnes = new List<int>();

                    // A null list is handled like an empty one.
                    if (tirages != null)
                    {
                        foreach (Tirage tirage in tirages)
                        {
                            lstIdTiragesSelectionnes.Add(tirage.Id);
                        }
                    }

                    // Saving replaces rather than merges: every existing association is deleted
                    // first, then the current selection is added. A null or empty list therefore
                    // leaves the assistant with none.
                    bool retourSuppression = false;
                    if (templates)
                    {
                        retourSuppression = this._Service.DeleteAllAssistantTemplate(this._Demandeur, this._Assistant.Id);
                    }
                    else
                    {
                        retourSuppression = this._Service.DeleteAllAssistantPrint(this._Demandeur, this._Assistant.Id);
                    }

                    if (!retourSuppression)
                    {
                        this.MessageErreurEnregistrement = "La suppression des associations assistant<->tirages a échoué !";
                        return false;
                    }

                    if (tirages == null || tirages.Count == 0)
                        return true;

                    // tirageDefaut is dereferenced only here, when the list is non-empty, so a
                    // caller that selects items must also set the matching default.
                    bool retourAjout =
                        this._Service.AddAssistantPrint(this._Demandeur, lstIdTiragesSelectionnes.ToArray(),
                                                        tirageDefaut.Id,
                                                        this._Assistant.Id);
                    if (!retourAjout)
                    {
                        this.MessageErreurEnregistrement =
                            "L'enregistrement des associations assistant<->tirages a échoué !";
                        return false;
                    }
                }
                catch (Exception e)
                {
                    this.MessageErreurEnregistrement = "Une erreur est survenue lors de l'enregistrement des tirages sélectionnés ! \n Détails de l'erreur : " + e.Message + " - "+ e.StackTrace;
                    return false;
                }

                return true;
            }

            /// <summary>
            /// Gère l'enregistrement des tirages
            /// </summary>
            /// <returns></returns>
            public bool GestionEnregistrementTirages()
            {
                return GestionEnregistrementTiragesOuTemplates(this._TiragesSelectionnes,this._TirageDefaut,false);
            }
            /// <summary>
            /// Gère l'enregistrement des templates
            /// </summary>
            /// <returns></returns>
            public bool GestionEnregistrementTemplates()
            {
                return GestionEnregistrementTiragesOuTemplates(this._TemplatesSelectionnes, this._TemplateDefaut,true);
            }

            #region Gestion des albums
            /// <summary>
            /// Gère l'enregistrement des albums
            /// </summary>
            /// <returns></returns>
            public bool GestionEnregistrementAlbums()
            {
                try
                {
                    List<int> lstIdAlbumsSelectionnes = new List<int>();

                    // A null album selection is handled like an empty one, so all existing album
                    // associations are deleted and none are added.
                    if (this._AlbumsSelectionnes != null)
                    {
                        foreach (AlbumPhotographe album in this._AlbumsSelectionnes)
                        {
                            lstIdAlbumsSelectionnes.Add(album.AlbumPhotographeId);
                        }
                    }

                    bool retourSuppression =
                        this._Service.DeleteAllAssistantAlbum(this._Demandeur, this._Assistant.Id);

                    if (!retourSuppression)
                    {
                        this.MessageErreurEnregistrement =
                            "La suppression des associations assistant<->albums a échoué !";
                        return false;
                    }

                    // The add call is skipped when nothing is selected, after the old associations
                    // have already been cleared.
                    if (lstIdAlbumsSelectionnes.Count > 0)
                    {
                        bool retourAjout =
                            this._Service.AddAssistantAlbum(this._Demandeur, lstIdAlbumsSelectionnes.ToArray(),
                                                            this._Assistant.Id);
                        if (!retourAjout)
                        {
                            this.MessageErreurEnregistrement =
                                "L'enregistrement des associations assistant<->albums a échoué !";
                            return false;
                        }
                    }
                }
                catch (Exception e)
                {
                    this.MessageErreurEnregistrement = "Une erreur est survenue lors de l'enregistrement des albums sélectionnés ! \n Détails de l'erreur : " + e.Message + " - " + e.StackTrace;
                    return false;
                }

                return true;
            }
            #endregion

            /// <summary>
            /// Méthode d'enregistrement des données de l'assistant en base
            /// </summary>
            /// <returns>true si enregistrement effectué, false sinon</returns>
            public bool EnregistrerDonneesAssistant()
            {
                // Saves without progress reporting.
                return EnregistrerDonneesAssistant(null);
            }

            /// <summary>
            /// Méthode d'enregistrement des données de l'assistant en base
            /// </summary>
            /// <param name="bgWorker">backgroundworker utilisé : premet de remonter les indication de progression vers le backgroudworker UI</param>
            /// <returns>true si enregistrement effectué, false sinon</returns>
            public bool EnregistrerDonneesAssistant(BackgroundWorker bgWorker)
            {
                // Steps run in a fixed order and stop at the first failure, with nothing rolled
                // back: if albums fail, the assistant row, prints and templates already written
                // stay saved. The assistant must be saved first because every later step uses
                // _Assistant.Id. Progress goes 20, 40, 60, 80, 100, reported before each step and
                // once at the end.
                try
                {
                    if (bgWorker != null)
                    {
                        // BackgroundWorker.ReportProgress throws InvalidOperationException unless
                        // the worker has WorkerReportsProgress set.
                        bgWorker.ReportProgress(20);
                    }
                    bool retourAssistant = GestionEnregistrementAssistant();
                    if (!retourAssistant)
                        return false;

                    if (bgWorker != null)
                    {
                        bgWorker.ReportProgress(40);
                    }
                    bool retourTirage = GestionEnregistrementTirages();
                    if (!retourTirage)
                        return false;

                    if (bgWorker != null)
                    {
                        bgWorker.ReportProgress(60);
                    }
                    bool retourTemplates = GestionEnregistrementTemplates();
                    if (!retourTemplates)
                        return false;

                    if (bgWorker != null)
                    {
                        bgWorker.ReportProgress(80);
                    }
                    bool retourAlbums = GestionEnregistrementAlbums();
                    if (!retourAlbums)
                        return false;
                    if (bgWorker != null)
                    {
                        bgWorker.ReportProgress(100);
                    }
                    return true;
                }
                catch (Exception e)
                {
                    if (LOGGER.IsErrorEnabled) { LOGGER.Error("ERRNO 7601", e); }
                    this.MessageErreurEnregistrement = "Une erreur est survenue lors de l'enregistrement des données ! \n Détails de l'erreur : " + e.Message + " - " + e.StackTrace;
                    return false;
                }
            }
            // Fin des méthodes permettant d'effectuer la sauvegarde en base
        }
        #endregion

        #region Événements Forms
        private void FrmAssistantWizard_FormClosing(object sender, FormClosingEventArgs e)
        {
            // While the summary step is on screen but disabled, closing is refused outright, with
            // no question asked.
            if (_Step4 != null && this.Controls.Contains(_Step4) && !_Step4.Enabled)
            {
                e.Cancel = true;
            }
            else if (_Step1 != null && !_ProcessusTermine && !_EchecCreation)
            {
                // The confirmation is asked only when Step1 has been built, the process has not
                // finished and no failure was recorded. Editing an assistant and closing from the
                // first summary screen leaves _Step1 null, so that window closes without asking.
                string typeMessage = _AssistantData.Assistant.Id <= 0 ? "Creation" : "Modification";
                string message = _Translator.GetTranslation("FrmAssistantWizard.Message.InfoQuestion" + typeMessage);
                string titreMessage = _Translator.GetTranslation("FrmAssistantWizard.Message.TitreQuestion" + typeMessage);
                if (MessageBox.Show(message, titreMessage, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                {
                    e.Cancel = true;
                }
            }
            if (!e.Cancel)
            {
                // The window state is reset to Normal only when the close goes ahead.
                this.WindowState = System.Windows.Forms.FormWindowState.Normal;
            }
        }

        private void FrmAssistantWizard_FormClosed(object sender, FormClosedEventArgs e)
        {
          }
        #endregion
    }

}
