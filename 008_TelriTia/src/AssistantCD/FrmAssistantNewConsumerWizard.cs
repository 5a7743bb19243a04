/*
 * Drives a six-step wizard that creates a consumer account from a code entered on the first step,
 * swapping one step user control at a time into the form. Next and Previous take the number of the
 * step being left and show the following or preceding control, building each one only once, so
 * values typed earlier survive going back. EstCodeUtilisable checks the code and loads the
 * photographer, GenererCompteConsommateur creates the account on the service and writes the new
 * credentials to the application config, and the close handlers ask for confirmation and delete a
 * half-made account. State passes between steps through the shared _Consommateur and address
 * objects and the _Demandeur credentials used for every service call.
 */
using Zenrotix.TelriTia.ServiceClient;
using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace TelriTia.AssistantCD
{
    public partial class FrmAssistantNewConsumerWizard : Form
    {
        /// <summary>
        /// Returns the login generated in Next when the fifth step is first built, or the
        /// replacement chosen by LoginExist(true).
        /// </summary>
        public String LoginConsommateur {
            get
            {
                return _Consommateur.Login;
            }
        }

        public String PasswordConsommateur
        {
            get
            {
                return _Consommateur.Password;
            }
        }

        /// <summary>
        /// Joins Nom and Prenom with one space, e.g. Nom "X" and Prenom "Y" give "X Y"; a null or
        /// empty Prenom leaves Nom alone.
        /// </summary>
        public String UtilisateurConsommateur
        {
            get
            {
                String user = _Consommateur.Nom;
                if (_Consommateur.Prenom != null && _Consommateur.Prenom.Length > 0)
                {
                    user = user + " " + _Consommateur.Prenom;
                }
                return user;
            }
        }

        #region Champs privés

        private Photographe _Photographe;
        private Adresse _AdressePhotographe;
        /// <summary>
        /// Shared with the step controls, which receive this same instance; an Id of -1 means the
        /// account has not been created yet.
        /// </summary>
        private Consommateur _Consommateur;
        private String _TirageParDefaut = "";//Valeur par défaut du tirage (correspond à la largeur+longueur+ref du papier)
        /// <summary>
        /// Code read from the first step in EstCodeUtilisable and reused by
        /// GenererCompteConsommateur to look up the photographer and add the consumer.
        /// </summary>
        private String _ClefActivation;
        //Nombre de packs disponibles par le consommateur
        private int _SoldePacks;
        //Nombre de photos calculées à  partir du nombre de photos et du tirage par defaut
        private int _NbPhotos;
        /// <summary>
        /// Address object handed to the third step; it is sent with the account creation and, if
        /// its Id is not -1, deleted on an interrupted close.
        /// </summary>
        private Adresse _AdresseCourante;
        /// <summary>
        /// Copied from the third step in Next(3) and used in GenererCompteConsommateur to decide
        /// whether the billing address is sent or null.
        /// </summary>
        private bool _AdresseDeFacturationDifferente;
        private Adresse _AdresseFacturation;
        private UcAssistantNewConsumerWizardStep1 _Step1;
        private UcAssistantNewConsumerWizardStep2 _Step2;
        private UcAssistantNewConsumerWizardStep3 _Step3;
        private UcAssistantNewConsumerWizardStep4 _Step4;
        private UcAssistantNewConsumerWizardStep5 _Step5;
        private UcAssistantNewConsumerWizardStep6 _Step6;

        private NorroVelServiceClient _Service;
        /// <summary>
        /// Credentials sent with every service call; they start as the account-creation user and
        /// are switched to the new consumer's once the account exists.
        /// </summary>
        private Demandeur _Demandeur;
        private Translator _Translator;

        /// <summary>
        /// Set by TraiterTermine; when true the close question is skipped, DialogResult becomes OK
        /// and the account is kept.
        /// </summary>
        private bool _ProcessusTermine;
        /// <summary>
        /// Set when a step fails to display; it skips the close question and makes FormClosed
        /// delete the account even if the process was marked finished.
        /// </summary>
        private bool _EchecCreation;

        //PARAMETRES DE CREATION DE COMPTE
        private String _User;
        private String _Password;

        #endregion

        /// <summary>
        /// Constructeur qui encapsule juste la creation des composants designer
        /// </summary>
        private FrmAssistantNewConsumerWizard()
        {
            InitializeComponent();
        }

        public static readonly log4net.ILog LOGGER = log4net.LogManager.GetLogger(typeof(FrmAssistantNewConsumerWizard));
        /// <summary>
        /// Bounds passed to Util.GenererIdentifiant for the generated login and password.
        /// </summary>
        private static readonly int MIN_SIZE_LOGIN = 10;
        private static readonly int MAX_SIZE_LOGIN = 20;
        private static readonly int MIN_SIZE_PASSWORD = 10;
        private static readonly int MAX_SIZE_PASSWORD = 50;

        /// <summary>
        /// Gère la création d'un wizard avec le numero d'assistant CD
        /// </summary>
        /// <param name="service"></param>
        /// <param name="translator"></param>
        /// <param name="userCompteCreation">Utilisateur permettant de créer un compte par le WS.</param>
        /// <param name="passwordCompteCreation">Mot de passe de  l'utilisateur permettant de créer un compte par le WS.</param>
        public FrmAssistantNewConsumerWizard(NorroVelServiceClient service, Translator translator, String userCompteCreation, String passwordCompteCreation)
            : this()
        {
            // The service password is encrypted by Util from both the user and password; a null or
            // empty password is sent as an empty string instead.
            _Service = service;
            _Demandeur = new Demandeur();
            _Demandeur.TypeDemandeur = Demandeur.Profil.Consommateur;
            _Demandeur.Login = userCompteCreation;
            if (passwordCompteCreation != null && passwordCompteCreation.Length > 0)
            {
                _Demandeur.Password = Util.CrypterMotDePasseAppelService(userCompteCreation, passwordCompteCreation);
            }
            else
            {
                _Demandeur.Password = "";
            }

            _Consommateur = new Consommateur();
            _AdresseCourante = new Adresse();
            _AdresseFacturation = new Adresse();

            // The -1 values are sentinels: PhotographeId == -1 lets GenererCompteConsommateur
            // create the account, and Id == -1 tells FormClosed nothing is on the server to
            // delete.
            _Consommateur.Id = -1;
            _Consommateur.ComiteEntrepriseId = -1;
            _Consommateur.PhotographeId = -1;
            _Consommateur.Numero = "-1";

            _AdresseCourante.Id = -1;
            _AdresseFacturation.Id = -1;

            _Translator = translator;
            _ProcessusTermine = false;
            _EchecCreation = false;

            _User = userCompteCreation;
            _Password = passwordCompteCreation;

            // Translation runs before the first step is shown so the form's own texts are already
            // translated.
            _Translator.Translation(this);
            //On affiche le wizard a  la premiere etape
            Next(0);
        }
        
        /// <summary>
        /// Fonction gérant les etapes precedentes du wizard.
        /// La fonction appelle le user control a partir de l'id passé en parametre.
        /// </summary>
        /// <param name="currentStep"></param>
        public void Previous(int currentStep)
        {
            // currentStep is the one-based number of the step being left: Previous(2) shows step
            // 1. Values other than 2 to 5 change nothing, and the controls are not rebuilt, so
            // their entries are kept.
            SuspendLayout();
            switch (currentStep)
            {
                case 2: //étape où on vient de la 2ème étape
                    Controls.Add(_Step1);
                    _Step1.Dock = DockStyle.Fill;
                    Controls.Remove(_Step2);
                    break;
                case 3: //étape où on vient de la 3ème étape
                    Controls.Add(_Step2);
                    _Step2.Dock = DockStyle.Fill;
                    Controls.Remove(_Step3);
                    break;
                case 4: //étape où on vient de la 4ème étape
                    Controls.Add(_Step3);
                    _Step3.Dock = DockStyle.Fill;
                    Controls.Remove(_Step4);
                    break;
                case 5: //étape où on vient de la 5ème étape
                    // Mirrors the jump in Next(3): with no separate billing address the fourth
                    // step was skipped, so going back from step five returns to step three. It
                    // reads the checkbox state of the third step now, not the value copied in
                    // Next(3).
                    if (_Step3.AdresseDeFacturationDifferente == false)
                    {
                        Controls.Add(_Step3);
                        _Step3.Dock = DockStyle.Fill;
                        Controls.Remove(_Step5);
                    }
                    else
                    {
                        Controls.Add(_Step4);
                        _Step4.Dock = DockStyle.Fill;
                        Controls.Remove(_Step5);
                    }
                    break;
            }
            ResumeLayout(false);
        }

        /// <summary>
        /// Fonction gérant les etapes suivantes du wizard.
        /// La fonction appelle le user control a partir de l'id passé en parametre.
        /// </summary>
        /// <param name="currentStep"></param>
        public void Next(int currentStep)
        {
            // currentStep here is the zero-based index of the step being left, so Next(0) shows
            // step 1 and Next(5) shows step 6.
            try
            {
                SuspendLayout();
                switch (currentStep)
                {
                    case 0: //1ere étape 
                        if (_Step1 == null)
                        {
                            _Step1 = new UcAssistantNewConsumerWizardStep1(this, _Translator, _Consommateur);
                        }
                        Controls.Add(_Step1);
                        _Step1.Dock = DockStyle.Fill;
                        break;
                    case 1: //2eme étape
						// The second step is shown only when the code is accepted; otherwise the
						// first step stays in place and EstCodeUtilisable has already told the
						// user why.
						if(EstCodeUtilisable())
						{
							if(_Step2 == null)
							{
								_Step2 = new UcAssistantNewConsumerWizardStep2(this, _Translator, _Consommateur);
							}
							Controls.Add(_Step2);
							_Step2.Dock = DockStyle.Fill;
							Controls.Remove(_Step1);
						}
                        break;
                    case 2://3eme étape
                        // Type and label of the main address are set only when the third step is
                        // first built; a later pass reuses the same address object.
                        if (_Step3 == null)
                        {
                            _AdresseCourante.Type = "COUR";
                            _AdresseCourante.Libelle = _Translator.GetTranslation("UcAssistantNewConsumerWizardStep3.TypeAdresse.Courante");
                            _Step3 = new UcAssistantNewConsumerWizardStep3(this, _Translator, _Consommateur, _AdresseCourante);
                        }
                        Controls.Add(_Step3);
                        _Step3.Dock = DockStyle.Fill;
                        Controls.Remove(_Step2);
                        break;
                    case 3://4eme étape
                        // The billing choice is taken on leaving step three; unticked, the fourth
                        // step is skipped and the form goes straight to step five.
                        _AdresseDeFacturationDifferente = _Step3.AdresseDeFacturationDifferente;
                        if (_Step3.AdresseDeFacturationDifferente == true)
                        {
                            if (_Step4 == null)
                            {
                                _AdresseFacturation.Type = "FACT";
                                _AdresseFacturation.Libelle = _Translator.GetTranslation("UcAssistantNewConsumerWizardStep3.TypeAdresse.Facturation");
                                _Step4 = new UcAssistantNewConsumerWizardStep4(this, _Translator, _Consommateur, _AdresseFacturation);
                            }
                            Controls.Add(_Step4);
                            _Step4.Dock = DockStyle.Fill;
                            Controls.Remove(_Step3);
                        }
                        else
                        {
                            // Login and password are generated only when the fifth step is first
                            // created, so coming back to it keeps the same credentials shown to
                            // the user; the same block appears in case 4 because step five can be
                            // reached from either step three or four.
                            if (_Step5 == null)
                            {
                                _Consommateur.Login = Util.GenererIdentifiant(MIN_SIZE_LOGIN, MAX_SIZE_LOGIN);
                                Thread.Sleep(1); //permet de changer les nombres aléatoires au cas où il y en aurait trop souvent des égaux d'une fois sur l'autre
                                _Consommateur.Password = Util.GenererIdentifiant(MIN_SIZE_PASSWORD, MAX_SIZE_PASSWORD);
                                _Consommateur.CompteActif = true;
                                _Step5 = new UcAssistantNewConsumerWizardStep5(this, _Translator, _Consommateur);
                            }
                            Controls.Add(_Step5);
                            _Step5.Dock = DockStyle.Fill;
                            Controls.Remove(_Step3);
                        }
                        break;
                    case 4: //5eme étape
                        if (_Step5 == null)
                        {
                            _Consommateur.Login = Util.GenererIdentifiant(MIN_SIZE_LOGIN, MAX_SIZE_LOGIN);
                            Thread.Sleep(1); //permet de changer les nombres aléatoires au cas où il y en aurait trop souvent des égaux d'une fois sur l'autre
                            _Consommateur.Password = Util.GenererIdentifiant(MIN_SIZE_PASSWORD, MAX_SIZE_PASSWORD);
                            _Consommateur.CompteActif = true;
                            _Step5 = new UcAssistantNewConsumerWizardStep5(this, _Translator, _Consommateur);
                        }
                        Controls.Add(_Step5);
                        _Step5.Dock = DockStyle.Fill;
                        Controls.Remove(_Step4);
                        break;
                    case 5: //6eme étape
                        // The sixth step receives _NbPhotos, _TirageParDefaut and the photographer
                        // at construction, so GenererCompteConsommateur must have run before the
                        // first Next(5) for those values to appear.
                        if (_Step6 == null)
                        {
                            _Step6 = new UcAssistantNewConsumerWizardStep6(this, _Translator, _Consommateur, _NbPhotos, _TirageParDefaut, _Photographe, _AdressePhotographe);
                        }
                        Controls.Add(_Step6);
                        _Step6.Dock = DockStyle.Fill;
                        Controls.Remove(_Step5);
                        break;
                }
                ResumeLayout(false);
            }
            catch (Exception e1)
            {
                // Any exception while switching steps marks the creation as failed, so closing
                // skips the confirmation and FormClosed deletes the consumer.
                _EchecCreation = true;
                App.SendExceptionToWebServiceLog(e1);
                if (LOGGER.IsErrorEnabled) LOGGER.Error("ERRNO 7101", e1);
                // All step controls are removed and replaced by the error control, whose close
                // button calls End.
                Controls.Clear();
                UcAssistantNewConsumerWizardError error = new UcAssistantNewConsumerWizardError(this,_Translator);
                error.ErrorMessage = _Translator.GetTranslation("FrmAssistantNewConsumerWizard.Message.EchecCreation") + Environment.NewLine + e1.Message;
                Controls.Add(error);
                error.Dock = DockStyle.Fill;
            }
        }

        /// <summary>
        /// Petite fonction pour fermer le wizard.
        /// </summary>
        public void End()
        {
            Close();
        }

        /// <summary>
        /// Called to mark the wizard as finished, which keeps the account when the form closes.
        /// </summary>
        public void TraiterTermine()
        {
            _ProcessusTermine = true;
        }

        #region Fonctions annexes
        /// <summary>
        /// Fonction vérifiant si le code généré grace au numero de photographe est correcte
        /// </summary>
        /// <returns></returns>
        private bool EstCodeUtilisable()
        {
            // The return value decides in Next(1) whether the wizard may leave the first step.
            _ClefActivation = _Step1.Code;
            try
            {
                // A valid code loads the photographer and, when it has a store address Id above 0,
                // that address for the last step; otherwise the store address is null.
                bool code = _Service.IsCodeAssistantCDValid(_Demandeur, _ClefActivation);
                if (code)
                {
                    _Photographe = _Service.GetPhotographerByCodeAssistantCD(_Demandeur, _ClefActivation);
                    if (_Photographe != null && _Photographe.AdresseMagasinId > 0)
                    {
                        _AdressePhotographe = _Service.GetAddress(_Demandeur, _Photographe.AdresseMagasinId);
                    }
                    else
                    {
                        _AdressePhotographe = null;
                    }
                }
                else
                {
                    // For a rejected code the photographer lookup tells the two cases apart: no
                    // photographer (null or Id <= 0) means a wrong code, an existing one means the
                    // code was already used.
                    Photographe p = _Service.GetPhotographerByCodeAssistantCD(_Demandeur, _ClefActivation);
                    if (p == null || p.Id <= 0)
                    {
                        MessageBox.Show(_Translator.GetTranslation("FrmAssistantNewConsumerWizard.Message.InfoCodeIncorrect"), _Translator.GetTranslation("FrmAssistantNewConsumerWizard.Message.TitreCodeIncorrect"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        MessageBox.Show(_Translator.GetTranslation("FrmAssistantNewConsumerWizard.Message.InfoCodeDejaUtilise"), _Translator.GetTranslation("FrmAssistantNewConsumerWizard.Message.TitreCodeDejaUtilise"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                return code;
            }
            catch (Exception e)
            {
                App.SendExceptionToWebServiceLog(e);
                if (LOGGER.IsErrorEnabled) LOGGER.Error("ERRNO 7102", e);
                MessageBox.Show(_Translator.GetTranslation("FrmAssistantNewConsumerWizard.Message.InfoEchecConnexion"), _Translator.GetTranslation("FrmAssistantNewConsumerWizard.Message.TitreEchecConnexion"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            // Reached only after a service exception, which has been logged and shown as a
            // connection failure; false keeps the user on the first step.
            return false;
        }

        /// <summary>
        /// Verification de l'existence d'un login
        /// </summary>
        /// <returns>true si le login existe</returns>
        public bool LoginExist(bool regenerer)
        {
            try
            {
                // Returns whether the current login exists. With regenerer set, a taken login is
                // replaced, but the result still refers to the old one, so the caller has to check
                // again for the new login.
                bool test = _Service.ExistLogin(_Demandeur, _Consommateur.Login);
                if (test)
                {
                    if (regenerer)
                    {
                        _Consommateur.Login = Util.GenererIdentifiant(MIN_SIZE_LOGIN, MAX_SIZE_LOGIN);
                    }
                }
                return test;
            }
            catch (Exception e)
            {
                App.SendExceptionToWebServiceLog(e);
                if (LOGGER.IsErrorEnabled) LOGGER.Error("ERRNO 7103", e);
                
            }
            // A failed service call reports the login as existing, so a caller never keeps a login
            // whose availability is unknown.
            return true; //par sécurité en cas d'erreurs
        }

        /// <summary>
        /// Fonction Generant le compte consommateur
        /// </summary>
        public bool GenererCompteConsommateur()
        {
            Tarif[] tarifs;
            Tirage[] tirages;
            Tirage tirage;
            int coutenpack;
            try
            {
                // Nothing is created unless the service channel is in the Opened state; any other
                // state returns false.
                if (_Service.State == System.ServiceModel.CommunicationState.Opened)
                {
                    // Guards against creating twice: once PhotographeId is set the whole block is
                    // skipped and the method falls through to return true at the end.
                    if (_Consommateur.PhotographeId == -1)
                    {
                        Photographe photographe = _Service.GetPhotographerByCodeAssistantCD(_Demandeur, _ClefActivation);
                        if (photographe == null || photographe.Id <= 0)
                        {
                            return false;
                        }
                        _Consommateur.PhotographeId = photographe.Id;
                        _Consommateur.TypeCons = 'C';

                        // The billing address is sent only when the third step asked for a
                        // separate one; the service's returned Id replaces the -1 sentinel.
                        _Consommateur.Id = _Service.AddConsumerByCodeAssistantCD(_Demandeur, _ClefActivation, _Consommateur, _AdresseCourante, _AdresseDeFacturationDifferente ? _AdresseFacturation : null);

                        // An Id of -1 from the service means the account was not created;
                        // PhotographeId has already been set, so a second call would skip creation
                        // and return true.
                        if(_Consommateur.Id == -1)
                        {
                            return false;
                        }

                        // The new credentials are written to the config before the service
                        // identity is switched, and a failure there is only logged, so creation
                        // still succeeds.
                        SetLoginAndPassword();

                        // From here on service calls, including the deletion in FormClosed, run as
                        // the new consumer rather than as the account-creation user.
                        _Demandeur.Login = _Consommateur.Login;
                        _Demandeur.Password = Util.CrypterMotDePasseAppelService(_Consommateur.Login, _Consommateur.Password);

                        // A failed consumer lookup is only reported, leaving consumer null, so
                        // pack and print defaults stay unset but the method still returns true.
                        Consommateur consumer = null;
                        try
                        {
                            if (_Demandeur != null)
                            {
                                consumer = _Service.GetConsumerByLogin(_Demandeur, _Consommateur.Login);
                            }
                        }
                        catch (Exception ex1)
                        {
                            App.SendExceptionToWebServiceLog(ex1);
                        }
                        // The pack balance is read only when the returned consumer matches the
                        // created Id.
                        if (consumer != null && consumer.Id == _Consommateur.Id)
                        {

                            _SoldePacks = consumer.SoldePacks;
                            if (_SoldePacks > 0)
                            {
                                tirages = _Service.GetConsumerPrints(_Demandeur, consumer.Id);
                                tirage = null;
                                if (tirages != null && tirages.Length > 0)
                                {
                                    tirage = tirages[0];
                                }
                                if (tirage != null)
                                {
                                    coutenpack = 0;
                                    tarifs = _Service.GetPrintTarifs(_Demandeur, tirage.Id);
                                    coutenpack = tarifs[0].CoutEnPacks;
                                    if (_SoldePacks > 0 && coutenpack > 0)
                                    {
                                        // Integer division gives how many prints the balance pays
                                        // for, e.g. 25 packs at 4 packs each give 6; a cost of 0
                                        // leaves _NbPhotos unchanged.
                                        _NbPhotos = _SoldePacks / coutenpack;
                                    }
                                    // The "0" format rounds width and length to whole numbers;
                                    // with a non-empty prefix, 10 by 15 and prefix "M" give "10x15
                                    // M".
                                    _TirageParDefaut = tirage.Largeur.ToString("0") + "x" + tirage.Longueur.ToString("0");
                                    if (tirage.Prefixe != "")
                                    {
                                        _TirageParDefaut = _TirageParDefaut + " " + tirage.Prefixe;
                                    }
                                }
                                else
                                {
                                    _NbPhotos = 0;
                                    _TirageParDefaut = "";
                                }
                            }
                        }
                        // Returned as success even when the consumer lookup or the pack
                        // computation produced nothing.
                        return true;
                    }
                    
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                App.SendExceptionToWebServiceLog(e);
                if (LOGGER.IsErrorEnabled) LOGGER.Error("ERRNO 7104", e);
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// Fonction permettant de mettre a jour l'application ALVIRIO Consommateur
        /// </summary>
        private void SetLoginAndPassword()
        {
            try
            {
                if (LOGGER.IsErrorEnabled) LOGGER.Error(" Application.ExecutablePath : " + Application.ExecutablePath);
                // The config file is looked for in the startup folder of the running executable.
                string config = System.IO.Path.Combine(Application.StartupPath, "TelriTia.exe.config");

                Zenrotix.TelriTia.Tools.PBclientUtil.SetApplicationSettings(config, "TelriTia", "LOGIN", _Consommateur.Login);
                Zenrotix.TelriTia.Tools.PBclientUtil.SetApplicationSettings(config, "TelriTia", "PASSWORD", _Consommateur.Password);
                Zenrotix.TelriTia.Tools.PBclientUtil.SetApplicationSettings(config, "TelriTia", "CREATE_NEW_ACCOUNT", "False");

                // Reload makes the settings object read the values just written, instead of the
                // ones loaded at startup.
                Properties.Settings.Default.Reload();

                if (LOGGER.IsInfoEnabled) LOGGER.Info("AssistantNewConsumerWizard : TelriTia Config file updated correctly.");
            }
            catch (Exception e)
            {
                App.SendExceptionToWebServiceLog(e);
                if (LOGGER.IsErrorEnabled) LOGGER.Error("ERRNO 7106", e);
            }
        }

        #endregion
        #region Gestion modale destruction ou pas du wizard
        /// <summary>
        /// Gestion de l'ajout du dialogue informatif de fermeture du wizard au moment ou l'utilisateur ferme le wizard.
        /// La dialogue permet de d'indiquer a l'utilisateur de savoir si l'utilisateur est sur de lui car la fermeture du wizard entraine la suppression du compte.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmAlvirioConsoNewConsumerWizard_FormClosing(object sender, FormClosingEventArgs e)
       
        {
            //Pb de fermeture pendant l'impression on ne ferme rien
            if (_Step5 != null && Controls.Contains(_Step5) && !_Step5.Enabled)
            {
                e.Cancel = true;
                return;
            }
            //Dans le dernier step on ne doit plus avoir de message de fermeture
            if (!_ProcessusTermine && !_EchecCreation && (MessageBox.Show(_Translator.GetTranslation("FrmAssistantNewConsumerWizard.Message.InfoQuestionCreation"), _Translator.GetTranslation("FrmAssistantNewConsumerWizard.Message.TitreQuestionCreation"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No))
            {
                //l'utilisateur annule
                e.Cancel = true;
            }
        }

        private void FrmAlvirioConsoNewConsumerWizard_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Closing after TraiterTermine returns OK to the caller that showed the wizard as a
            // dialog.
            if (_ProcessusTermine)
            {
                DialogResult = DialogResult.OK;
            }
            //Processus interrompu avant la fin ou en echec : on supprime
            if (!_ProcessusTermine || _EchecCreation)
            {
                //on supprime le consommateur
                try
                {
                    // With an Id the whole consumer is deleted; without one only addresses whose
                    // Id is not -1 are removed. Service errors are logged and do not stop the
                    // close.
                    if (_Consommateur.Id != -1)
                    {
                        _Service.DeleteConsumer(_Demandeur, _Consommateur.Id);
                    }
                    else
                    {
                        //Reste le cas ou le consommateur est en cours de création et on doit supprimer ses adresses
                        if (_AdresseCourante.Id != -1)
                        {
                            _Service.DeleteAddress(_Demandeur, _AdresseCourante.Id);
                        }
                        if (_AdresseFacturation.Id != -1)
                        {
                            _Service.DeleteAddress(_Demandeur, _AdresseFacturation.Id);
                        }
                    }
                }
                catch (Exception ex)
                {
                    App.SendExceptionToWebServiceLog(ex);
                    if (LOGGER.IsErrorEnabled) LOGGER.Error("ERRNO 7109", ex);
                }
            }
        }
        #endregion 
    }
}
