/*
 * Drives a multi-screen wizard that creates or edits a consumer account or a kiosk-type account.
 * It then saves the account through the service client and can prepare installation files for a CD
 * or removable medium. The form keeps one lazily built instance of each screen user control. It
 * switches between them in Next and Previous according to the integer each screen passes, and
 * docks only one at a time. All entered data lives in the nested ConsumerWizardData, which loads
 * the account, addresses and associated products at construction. Its Enregistrer method must
 * succeed before the recap screen exists, and the recap is the gate for leaving without a
 * confirmation question.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using log4net;
using NorroVel.Properties;
using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.Tools;

namespace NorroVel
{
    /// <summary>
    /// Assistant de création / modification d'un compte consommateur ('C') ou d'une borne ('B') :
    /// identité (ou borne), adresses, mode de paiement, produits proposés, identifiants de
    /// connexion, enregistrement, récapitulatif puis, au choix, gravure du CD d'installation de
    /// TelriTia (ou copie sur support amovible).
    /// </summary>
    public class FrmNewConsumerWizard : Form
    {
        /// <summary>
        /// Shared log4net logger; the wizard and its data class both write their caught exceptions
        /// here, each tagged with its own error code.
        /// </summary>
        private static readonly ILog LOGGER = LogManager.GetLogger(typeof(FrmNewConsumerWizard));

        /// <summary>
        /// Ecran d'ouverture pour une modification partielle.
        /// </summary>
        public enum EcranModification
        {
            /// <summary>
            /// Default opening: the full wizard starting from the first screen.
            /// </summary>
            TOUS = 0,
            /// <summary>
            /// Opens straight on the product selection screen, and leaving that screen saves at
            /// once instead of going on to _Step6.
            /// </summary>
            ETAPE_4_SELECTION_TIRAGES = 4
        }

        /// <summary>
        /// Suites proposées par le récapitulatif (valeurs passées à Next).
        /// </summary>
        public enum EtapeSuivante
        {
            /// <summary>
            /// These values sit outside the 0–11 range used by the other screens, so Next can tell
            /// recap choices apart from step numbers in a single switch.
            /// </summary>
            GraverCarte = 20,
            Compte = 21
        }

        /// <summary>
        /// Kept here for PrepareInstall, which reads the endpoint address written into the
        /// installation config file.
        /// </summary>
        private NorroVelServiceClient _Service;
        private Translator _Translator;
        private ConsumerWizardData _Data;
        /// <summary>
        /// Read by Next to decide whether leaving the product screen saves immediately.
        /// </summary>
        private EcranModification _Ecran;
        /// <summary>
        /// Set by TraiterTermine; together with _Echec it suppresses the leave-without-saving
        /// question in FormClosing.
        /// </summary>
        private bool _ProcessusTermine;
        /// <summary>
        /// Set once an exception has replaced the screens with the error control, so closing is no
        /// longer questioned.
        /// </summary>
        private bool _Echec;

        /// <summary>
        /// Typed as UserControl because it holds either the kiosk or the consumer first screen,
        /// chosen by EstBorne when first shown.
        /// </summary>
        private UserControl _Step1;
        private UcNewConsumerWizardStep2 _Step2;
        private UcNewConsumerWizardStep3 _Step3;
        private UcNewConsumerWizardStep4 _Step4;
        private UcNewConsumerWizardStep5 _Step5;
        private UcNewConsumerWizardStep6 _Step6;
        /// <summary>
        /// Null until the first successful save; FormClosing uses that null to know the account is
        /// not yet saved.
        /// </summary>
        private UcNewConsumerWizardRecap _Recap;
        private UcNewConsumerWizardStep7 _Step7;
        private IContainer components = null;

        #region Constructeurs
        /// <summary>
        /// Nouveau compte du type donné (FrmCatalogueConsommateurs.TYPECONSOMMATEUR ou TYPEBORNE).
        /// </summary>
        public FrmNewConsumerWizard(NorroVelServiceClient service, Demandeur demandeur, Translator translator, char typeCons)
            : this(service, demandeur, translator, NouveauConsommateur(typeCons), EcranModification.TOUS)
        {
        }

        /// <summary>
        /// Edits an existing account, or a prefilled one whose Id is not positive, with the full
        /// wizard.
        /// </summary>
        public FrmNewConsumerWizard(NorroVelServiceClient service, Demandeur demandeur, Translator translator, Consommateur consommateur)
            : this(service, demandeur, translator, consommateur, EcranModification.TOUS)
        {
        }

        public FrmNewConsumerWizard(NorroVelServiceClient service, Demandeur demandeur, Translator translator, Consommateur consommateur, EcranModification ecran)
        {
            // Controls must exist before Translation walks the form and before Next docks the
            // first screen.
            InitializeComponent();
            _Service = service;
            _Translator = translator;
            _Ecran = ecran;
            // The data constructor makes several service calls (photographer, addresses,
            // associated products), so a service failure surfaces here, before any screen is
            // shown.
            _Data = new ConsumerWizardData(service, demandeur, consommateur);
            _Translator.Translation(this);
            // The title is chosen once from the Id at opening; it does not change when a creation
            // later assigns an Id.
            Text = _Translator.GetTranslationDflt(ModeModification ? "FrmNewConsumerWizard.TextModification" : "FrmNewConsumerWizard.TextCreation", Text);
            // Next(0) shows the first screen; Next(5) loads products and shows the product
            // selection screen directly.
            Next(ecran == EcranModification.ETAPE_4_SELECTION_TIRAGES ? 5 : 0);
        }

        private static Consommateur NouveauConsommateur(char typeCons)
        {
            // Id is left at its default, so ModeModification is false and Enregistrer creates the
            // account.
            Consommateur c = new Consommateur();
            c.TypeCons = typeCons;
            return c;
        }
        #endregion

        #region Propriétés
        public ConsumerWizardData Data { get { return _Data; } }
        /// <summary>
        /// Ecran d'ouverture : en modification des seuls tirages, l'étape 4 enregistre directement.
        /// </summary>
        public EcranModification Ecran { get { return _Ecran; } }
        public Consommateur Consommateur { get { return _Data.Consommateur; } }
        public Adresse AdresseCourante { get { return _Data.AdresseCourante; } }
        /// <summary>
        /// Adresse de facturation, null quand elle est celle du domicile.
        /// </summary>
        public Adresse AdresseFacturation { get { return _Data.FacturationDifferente ? _Data.AdresseFacturation : null; } }
        public List<Tirage> TiragesSelectionnes { get { return _Data.TiragesSelectionnes; } }
        public List<Tirage> TemplatesSelectionnes { get { return _Data.TemplatesSelectionnes; } }
        public List<Tarif> TarifsTiragesSelectionnes { get { return _Data.TarifsTiragesSelectionnes; } }
        public List<Tarif> TarifsTemplatesSelectionnes { get { return _Data.TarifsTemplatesSelectionnes; } }
        public List<AlbumPhotographe> AlbumsSelectionnes { get { return _Data.AlbumsSelectionnes; } }
        public List<PrixAlbum> PrixAlbumsSelectionnes { get { return _Data.PrixAlbumsSelectionnes; } }
        /// <summary>
        /// Vrai pour un compte déjà enregistré.
        /// </summary>
        public bool ModeModification { get { return _Data.Consommateur.Id > 0; } }
        /// <summary>
        /// Compared with the catalogue's kiosk type constant; this decides the first screen, the
        /// back target from the payment screen, and the kiosk flag in the install config.
        /// </summary>
        private bool EstBorne { get { return _Data.Consommateur.TypeCons == FrmCatalogueConsommateurs.TYPEBORNE; } }
        #endregion

        #region Navigation
        /// <summary>
        /// Etape suivante ; currentStep est l'étape quittée (0 à l'ouverture, 11 pour l'écran
        /// borne, valeurs de EtapeSuivante depuis le récapitulatif).
        /// </summary>
        public void Next(int currentStep)
        {
            // Any exception while building or showing a screen, or in ChargerProduits, replaces
            // the whole wizard with the error screen through AfficherErreur.
            try
            {
                // Paired with ResumeLayout below, or with the one in AfficherErreur when an
                // exception skips it.
                SuspendLayout();
                switch (currentStep)
                {
                    case 0:
                    case (int)EtapeSuivante.Compte:
                        // Screens are built once and reused, so going back and forward keeps what
                        // the user typed in them.
                        if (_Step1 == null)
                        {
                            _Step1 = EstBorne ? (UserControl)new UcNewBorneWizardStep1(this, _Translator, _Data.Consommateur) : new UcNewConsumerWizardStep1(this, _Translator, _Data.Consommateur);
                        }
                        Afficher(_Step1);
                        break;
                    case 1:
                        if (_Step2 == null) _Step2 = new UcNewConsumerWizardStep2(this, _Translator, _Data.Consommateur, _Data.AdresseCourante);
                        Afficher(_Step2);
                        break;
                    case 2:
                        // Reads the checkbox from the address screen, which must already exist;
                        // this case is only reached from that screen.
                        _Data.FacturationDifferente = _Step2.AdresseDeFacturationDifferente;
                        if (_Data.FacturationDifferente)
                        {
                            if (_Step3 == null) _Step3 = new UcNewConsumerWizardStep3(this, _Translator, _Data.Consommateur, _Data.AdresseFacturation);
                            Afficher(_Step3);
                        }
                        else
                        {
                            // Without a separate billing address the billing screen is skipped and
                            // the flow goes straight to _Step5.
                            AfficherStep5();
                        }
                        break;
                    case 3:
                    // The kiosk first screen passes 11 and skips both address screens.
                    case 11:
                        AfficherStep5();
                        break;
                    case 5:
                        // Products are reloaded on every visit, so a payment mode changed on
                        // _Step5 filters the lists anew; an existing _Step4 is refreshed instead
                        // of rebuilt.
                        _Data.ChargerProduits();
                        if (_Step4 == null) _Step4 = new UcNewConsumerWizardStep4(this, _Translator);
                        else _Step4.RefreshScreen();
                        Afficher(_Step4);
                        break;
                    case 4:
                        // In tirage-only editing mode the login screen is skipped and the
                        // selection is saved directly.
                        if (_Ecran == EcranModification.ETAPE_4_SELECTION_TIRAGES)
                        {
                            Enregistrer();
                        }
                        else
                        {
                            if (_Step6 == null) _Step6 = new UcNewConsumerWizardStep6(this, _Translator);
                            Afficher(_Step6);
                        }
                        break;
                    case 6:
                        Enregistrer();
                        break;
                    case (int)EtapeSuivante.GraverCarte:
                        // Built on first use with the language packages found on disk and the
                        // default calibration and banner images from settings.
                        if (_Step7 == null) _Step7 = new UcNewConsumerWizardStep7(this, _Translator, Packages(), Settings.Default.IMAGE_CALIBRATION, Settings.Default.IMAGE_BANDEAU);
                        Afficher(_Step7);
                        break;
                }
                ResumeLayout(false);
            }
            catch (Exception ex)
            {
                AfficherErreur(ex);
            }
        }

        /// <summary>
        /// Etape précédente ; currentStep est l'étape quittée.
        /// </summary>
        public void Previous(int currentStep)
        {
            // Unlike Next, this has no try/catch, and each target is a screen already built on the
            // way forward.
            SuspendLayout();
            switch (currentStep)
            {
                case 2: Afficher(_Step1); break;
                case 3: Afficher(_Step2); break;
                // The payment screen returns to whichever screen led to it: the kiosk first
                // screen, the billing screen, or the home address screen.
                case 5:
                    if (EstBorne) Afficher(_Step1);
                    else if (_Data.FacturationDifferente) Afficher(_Step3);
                    else Afficher(_Step2);
                    break;
                // The product screen (_Step4) goes back to the payment screen (_Step5), mirroring
                // Next where case 5 leads from _Step5 to _Step4.
                case 4: Afficher(_Step5); break;
                case 6: Afficher(_Step4); break;
                case 7: Afficher(_Recap); break;
            }
            ResumeLayout(false);
        }

        private void AfficherStep5()
        {
            if (_Step5 == null) _Step5 = new UcNewConsumerWizardStep5(this, _Translator);
            Afficher(_Step5);
        }

        /// <summary>
        /// Remplace l'écran affiché par celui donné.
        /// </summary>
        private void Afficher(UserControl ecran)
        {
            // Every known screen except the target is detached but not disposed, so it can be
            // shown again with its contents; the error control is not among them.
            foreach (Control c in new List<Control>(GetEcrans()))
            {
                if (c != ecran && Controls.Contains(c)) Controls.Remove(c);
            }
            Controls.Add(ecran);
            ecran.Dock = DockStyle.Fill;
        }

        private IEnumerable<Control> GetEcrans()
        {
            // The array is built from the current field values each time, so only screens created
            // so far are yielded.
            foreach (Control c in new Control[] { _Step1, _Step2, _Step3, _Step4, _Step5, _Step6, _Recap, _Step7 })
            {
                if (c != null) yield return c;
            }
        }

        /// <summary>
        /// Enregistre le compte ; en cas de succès le récapitulatif (reconstruit) est affiché, sinon
        /// l'écran courant reste avec le message d'erreur.
        /// </summary>
        private void Enregistrer()
        {
            bool ok;
            // The wait cursor covers only the service calls; it is disposed before any message box
            // appears.
            using (WaitCursor wc = new WaitCursor(this))
            {
                ok = _Data.Enregistrer();
            }
            if (!ok)
            {
                // The translated heading is followed by the specific reason that
                // ConsumerWizardData left in MessageErreurEnregistrement.
                MessageBox.Show(_Translator.GetTranslation("FrmNewConsumerWizard.Message.InfoEchecEnregistrement") + Environment.NewLine + _Data.MessageErreurEnregistrement,
                                _Translator.GetTranslation("FrmNewConsumerWizard.Message.TitreEchecEnregistrement"),
                                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // The recap is rebuilt after every save so it shows the tariffs ChargerTarifs just
            // reloaded; the old instance is removed and disposed first.
            if (_Recap != null)
            {
                Controls.Remove(_Recap);
                _Recap.Dispose();
            }
            _Recap = new UcNewConsumerWizardRecap(this, _Translator);
            Afficher(_Recap);
        }

        private void AfficherErreur(Exception ex)
        {
            // Marks the wizard as failed so FormClosing lets the user leave without the
            // unsaved-data question.
            _Echec = true;
            if (LOGGER.IsErrorEnabled) { LOGGER.Error("ERRNO 7010", ex); }
            // Removes all screens; their fields still reference them, but nothing in the
            // navigation re-adds them after an error.
            Controls.Clear();
            UcNewConsumerWizardError ucError = new UcNewConsumerWizardError(this, _Translator);
            ucError.ErrorMessage = _Translator.GetTranslation(ModeModification ? "FrmNewConsumerWizard.Message.EchecModification" : "FrmNewConsumerWizard.Message.EchecCreation") + Environment.NewLine + ex.Message;
            Controls.Add(ucError);
            ucError.Dock = DockStyle.Fill;
            // Matches the SuspendLayout done in Next before the exception interrupted it.
            ResumeLayout(false);
        }

        public void TraiterTermine()
        {
            // Marks success for the caller; _ProcessusTermine also lets FormClosing skip its
            // question.
            DialogResult = DialogResult.OK;
            _ProcessusTermine = true;
        }

        public void End()
        {
            Close();
        }
        #endregion

        #region Installation TelriTia
        /// <summary>
        /// Langues proposées pour l'installation : un sous-dossier par langue dans REP_RESX_GRAVURE.
        /// </summary>
        private List<Package> Packages()
        {
            // Each subfolder of the configured folder becomes one package, named after the folder,
            // with its full path. A missing folder gives an empty list.
            List<Package> packages = new List<Package>();
            string dossier = Path.Combine(Application.StartupPath, Settings.Default.REP_RESX_GRAVURE);
            if (Directory.Exists(dossier))
            {
                foreach (string d in Directory.GetDirectories(dossier))
                {
                    packages.Add(new Package(Path.GetFileName(d), d));
                }
            }
            return packages;
        }

        /// <summary>
        /// Prépare dans le dossier les fichiers d'installation de TelriTia pour ce compte : fichiers
        /// de REP_DATA_GRAVURE, langue choisie, image de calibration, bandeau facultatif et fichier de
        /// configuration avec les identifiants du compte et l'adresse du service. Pour un CD, un
        /// autorun lance l'installation.
        /// </summary>
        public bool PrepareInstall(string repertoire, string imageCalibration, string imageBandeau, Package package, bool gravure)
        {
            try
            {
                string source = Path.Combine(Application.StartupPath, Settings.Default.REP_DATA_GRAVURE);
                // The base files, a chosen language and an existing calibration image are
                // required; without any of them nothing is written and false is returned.
                if (!Directory.Exists(source) || package == null || !File.Exists(imageCalibration))
                {
                    return false;
                }
                Directory.CreateDirectory(repertoire);
                // The base content goes first so the language, images and config written
                // afterwards overwrite any files of the same name.
                Util.CopyDirectory(source, repertoire, true);
                // Relative path (resource folder plus package name). It serves both as the
                // destination subfolder and as the language value written into the config file.
                string langue = Path.Combine(Settings.Default.REP_RESX_GRAVURE, package.Nom);
                Util.CopyDirectory(package.Path, Path.Combine(repertoire, langue), true);
                File.Copy(imageCalibration, Path.Combine(repertoire, Settings.Default.FILENAME_CALIBRATION), true);
                // The banner is optional: a null, empty or missing path is silently skipped.
                if (!string.IsNullOrEmpty(imageBandeau) && File.Exists(imageBandeau))
                {
                    File.Copy(imageBandeau, Path.Combine(repertoire, Settings.Default.FILENAME_BANDEAU), true);
                }
                if (gravure)
                {
                    // Only a burned CD gets an autorun file, which launches the setup executable
                    // by file name from the disc root.
                    File.WriteAllText(Path.Combine(repertoire, "autorun.inf"), "[autorun]\r\nopen=" + Path.GetFileName(Settings.Default.EXE_SETUP_ALVIRIO) + "\r\n");
                }
                Consommateur c = _Data.Consommateur;
                // The service endpoint URI and the account's login and password go into the
                // config. The coefficient uses invariant formatting so the number is written the
                // same way whatever the user's culture. The result is whatever the generator
                // reports.
                return TelriTiaConfigGenerator.CreateConfigFile(Path.Combine(repertoire, Settings.Default.CONFIG_FILE_TELRITIA), _Service.Endpoint.Address.Uri.AbsoluteUri,
                    c.Login, c.Password, EstBorne, langue, Settings.Default.GALLERY_COEFF.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
            catch (Exception ex)
            {
                // Any IO or generator exception is logged and reported as false; files already
                // copied stay in the folder.
                if (LOGGER.IsErrorEnabled) { LOGGER.Error("ERRNO 7014", ex); }
                return false;
            }
        }
        #endregion

        #region Evènements
        /// <summary>
        /// Wired in InitializeComponent; checks run in order, so a disabled burn screen blocks
        /// closing before any question is asked.
        /// </summary>
        private void FrmNewConsumerWizard_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Pas de fermeture pendant une gravure ou une copie (écran désactivé)
            if (_Step7 != null && Controls.Contains(_Step7) && !_Step7.Enabled)
            {
                e.Cancel = true;
                return;
            }
            // Question tant que le compte n'est pas enregistré (le récapitulatif n'existe qu'après l'enregistrement)
            if (_Recap == null && !_ProcessusTermine && !_Echec)
            {
                // Answering No keeps the wizard open; Yes closes it with a Cancel result.
                if (MessageBox.Show(_Translator.GetTranslation("FrmNewConsumerWizard.Message.InfoQuestion"),
                                    _Translator.GetTranslation("FrmNewConsumerWizard.Message.TitreQuestion"),
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    e.Cancel = true;
                    return;
                }
                DialogResult = DialogResult.Cancel;
            }
        }
        #endregion

        /// <summary>
        /// Only the designer container is disposed here; screens still docked are disposed by the
        /// base Form as child controls.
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
        /// Besides the fixed 800×600 non-resizable layout, this is where the closing handler is
        /// attached.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new SizeF(7F, 18F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.LightSteelBlue;
            ClientSize = new Size(800, 600);
            Font = new Font("Trebuchet MS", 9.75F);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            Name = "FrmNewConsumerWizard";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "#Assistant compte consommateur";
            FormClosing += new FormClosingEventHandler(FrmNewConsumerWizard_FormClosing);
            ResumeLayout(false);
        }

        /// <summary>
        /// Données de l'assistant et leur enregistrement par le service.
        /// </summary>
        public class ConsumerWizardData
        {
            /// <summary>
            /// Every service call below passes _Demandeur as the requester.
            /// </summary>
            private NorroVelServiceClient _Service;
            private Demandeur _Demandeur;
            /// <summary>
            /// Photographer Id resolved once at construction from the configured login; product and
            /// album lists are requested for it.
            /// </summary>
            private int _PhotId;
            /// <summary>Identifiants des produits associés au compte à l'ouverture</summary>
            private List<int> _IdsTiragesAssocies = new List<int>();
            /// <summary>
            /// Baseline of album associations; after each successful save it is replaced by the
            /// saved selection, so removals are only sent once.
            /// </summary>
            private List<int> _IdsAlbumsAssocies = new List<int>();
            /// <summary>Adresse de facturation existante à supprimer si elle n'est plus différente</summary>
            private int _IdFacturationInitiale;

            public Consommateur Consommateur { get; private set; }
            public Adresse AdresseCourante { get; private set; }
            public Adresse AdresseFacturation { get; private set; }
            public bool FacturationDifferente { get; set; }
            /// <summary>Option paiement en ligne du photographe (paiement par carte possible)</summary>
            public bool PaiementEnLigneDisponible { get; private set; }
            /// <summary>Identifiant de connexion enregistré (vide pour un nouveau compte)</summary>
            public string LoginInitial { get; private set; }
            /// <summary>Packs crédités à la création d'un compte en packs</summary>
            public int PacksInitiaux { get; set; }

            /// <summary>Tirages, templates et albums proposables dans le mode de paiement du compte</summary>
            public List<Tirage> Tirages { get; private set; }
            public List<Tirage> Templates { get; private set; }
            public List<AlbumPhotographe> Albums { get; private set; }

            public List<Tirage> TiragesSelectionnes { get; set; }
            public List<Tirage> TemplatesSelectionnes { get; set; }
            public List<AlbumPhotographe> AlbumsSelectionnes { get; set; }
            public List<Tarif> TarifsTiragesSelectionnes { get; private set; }
            public List<Tarif> TarifsTemplatesSelectionnes { get; private set; }
            public List<PrixAlbum> PrixAlbumsSelectionnes { get; private set; }
            public string MessageErreurEnregistrement { get; set; }

            /// <summary>
            /// Addresses are fetched only for positive Ids; missing ones become new empty Adresse
            /// objects, so the screens always have an object to bind. Those empty objects are later
            /// created on save.
            /// </summary>
            public ConsumerWizardData(NorroVelServiceClient service, Demandeur demandeur, Consommateur consommateur)
            {
                _Service = service;
                _Demandeur = demandeur;
                Consommateur = consommateur;
                MessageErreurEnregistrement = "";
                TiragesSelectionnes = new List<Tirage>();
                TemplatesSelectionnes = new List<Tirage>();
                AlbumsSelectionnes = new List<AlbumPhotographe>();
                TarifsTiragesSelectionnes = new List<Tarif>();
                TarifsTemplatesSelectionnes = new List<Tarif>();
                PrixAlbumsSelectionnes = new List<PrixAlbum>();

                // Throws if the service fails, which propagates to the form constructor.
                Photographe photographe = _Service.GetPhotographer(_Demandeur, Settings.Default.LOGIN);
                _PhotId = photographe.Id;
                PaiementEnLigneDisponible = photographe.OptionPaiementEnLigneDisponible;
                // Empty for a new account, so LoginDejaUtilise checks any non-empty login against
                // the service.
                LoginInitial = (consommateur.Id > 0) ? consommateur.Login : "";
                AdresseCourante = (consommateur.AdresseCouranteId > 0) ? _Service.GetAddress(_Demandeur, consommateur.AdresseCouranteId) : null;
                AdresseFacturation = (consommateur.AdresseFacturationId > 0) ? _Service.GetAddress(_Demandeur, consommateur.AdresseFacturationId) : null;
                if (AdresseCourante == null) AdresseCourante = new Adresse();
                // The billing checkbox starts ticked only when a billing address was found.
                FacturationDifferente = AdresseFacturation != null;
                _IdFacturationInitiale = FacturationDifferente ? AdresseFacturation.Id : 0;
                if (AdresseFacturation == null) AdresseFacturation = new Adresse();

                // Associations are recorded by group Id, so every variant of a tirage maps to its
                // root.
                if (consommateur.Id > 0)
                {
                    foreach (Tirage t in _Service.GetConsumerPrints(_Demandeur, consommateur.Id)) _IdsTiragesAssocies.Add(IdGroupe(t));
                    foreach (Tirage t in _Service.GetConsumerTemplates(_Demandeur, consommateur.Id)) _IdsTiragesAssocies.Add(IdGroupe(t));
                    foreach (AlbumPhotographe a in _Service.GetConsumerAlbums(_Demandeur, consommateur.Id)) _IdsAlbumsAssocies.Add(a.AlbumPhotographeId);
                }
            }

            /// <summary>
            /// Vrai si l'identifiant est déjà pris par un autre compte.
            /// </summary>
            public bool LoginDejaUtilise(string login)
            {
                // Keeping the login already saved for this account is never reported as taken; for
                // example, with LoginInitial "abc", entering "abc" returns false without calling
                // ExistLogin.
                return login != LoginInitial && _Service.ExistLogin(_Demandeur, login);
            }

            /// <summary>
            /// Identifiant du groupe d'un tirage (le tirage racine), sur lequel portent les associations.
            /// </summary>
            public static int IdGroupe(Tirage t)
            {
                // Example: a tirage with Id 40 and IdTirageParent 12 gives 12; a root tirage with
                // parent 0 and Id 40 gives 40.
                return t.IdTirageParent > 0 ? t.IdTirageParent : t.Id;
            }

            /// <summary>
            /// Type de prix d'album correspondant au mode de paiement du compte.
            /// </summary>
            private Tarif.TypeTarif TypeTarifAlbum
            {
                get
                {
                    // Pack accounts price albums in packs and card accounts by card; every other
                    // payment mode falls back to the shop price.
                    if (Consommateur.TypeTarif == Tarif.TypeTarif.Pack) return Tarif.TypeTarif.AlbumPack;
                    if (Consommateur.TypeTarif == Tarif.TypeTarif.CB) return Tarif.TypeTarif.AlbumCarteDeCredit;
                    return Tarif.TypeTarif.AlbumMagasin;
                }
            }

            /// <summary>
            /// Charge les produits tarifés dans le mode de paiement du compte ; la sélection part des
            /// produits déjà associés au compte (ou de l'écran précédent).
            /// </summary>
            public void ChargerProduits()
            {
                // The pre-selection is the union of what was associated at opening and what was
                // picked on a previous visit; duplicate Ids are harmless because only Contains is
                // used.
                List<int> idsTirages = new List<int>(_IdsTiragesAssocies);
                foreach (Tirage t in TiragesSelectionnes) idsTirages.Add(IdGroupe(t));
                foreach (Tirage t in TemplatesSelectionnes) idsTirages.Add(IdGroupe(t));
                List<int> idsAlbums = new List<int>(_IdsAlbumsAssocies);
                foreach (AlbumPhotographe a in AlbumsSelectionnes) idsAlbums.Add(a.AlbumPhotographeId);

                // Only products priced in the account's current payment mode are kept, so
                // selections in another mode drop out when the mode changes.
                Tirages = new List<Tirage>(_Service.GetPrints(_Demandeur, _PhotId, false)).FindAll(t => t.TypeDeTarif == Consommateur.TypeTarif);
                Templates = new List<Tirage>(_Service.GetPrintsTemplates(_Demandeur, _PhotId, false)).FindAll(t => t.TypeDeTarif == Consommateur.TypeTarif);
                Albums = new List<AlbumPhotographe>(_Service.GetAlbums(_Demandeur, _PhotId));
                // Matching is by group, so a saved association on root 12 selects every variant of
                // group 12 present in the filtered list.
                TiragesSelectionnes = Tirages.FindAll(t => idsTirages.Contains(IdGroupe(t)));
                TemplatesSelectionnes = Templates.FindAll(t => idsTirages.Contains(IdGroupe(t)));
                AlbumsSelectionnes = Albums.FindAll(a => idsAlbums.Contains(a.AlbumPhotographeId));
            }

            /// <summary>
            /// Enregistre adresses, compte, packs initiaux et produits associés, puis recharge les
            /// tarifs des produits choisis pour le récapitulatif. Faux avec MessageErreurEnregistrement
            /// au premier échec.
            /// </summary>
            public bool Enregistrer()
            {
                try
                {
                    // Kiosk accounts have no addresses; their address Ids are left untouched.
                    bool borne = Consommateur.TypeCons == FrmCatalogueConsommateurs.TYPEBORNE;
                    if (!borne)
                    {
                        // The address must be saved first so its Id can be written into the
                        // account before the account itself is sent.
                        if (!EnregistrerAdresse(AdresseCourante)) return false;
                        Consommateur.AdresseCouranteId = AdresseCourante.Id;
                        if (FacturationDifferente)
                        {
                            if (!EnregistrerAdresse(AdresseFacturation)) return false;
                            Consommateur.AdresseFacturationId = AdresseFacturation.Id;
                        }
                        else
                        {
                            // The account stops referencing the billing address here, before that
                            // address is deleted further down.
                            Consommateur.AdresseFacturationId = 0;
                        }
                    }

                    bool creation = Consommateur.Id <= 0;
                    if (creation)
                    {
                        // After a successful creation the Id is kept, so a later retry of a failed
                        // step goes through ModifyConsumer instead of creating a second account.
                        int id = _Service.AddConsumer(_Demandeur, Consommateur);
                        if (id <= 0)
                        {
                            MessageErreurEnregistrement = "Erreur lors de la création du compte !";
                            return false;
                        }
                        Consommateur.Id = id;
                        LoginInitial = Consommateur.Login;
                        // Initial packs are credited only for pack accounts and only on creation;
                        // the local balance is set to match without reloading the account.
                        if (Consommateur.TypeTarif == Tarif.TypeTarif.Pack && PacksInitiaux > 0)
                        {
                            _Service.AddPack(_Demandeur, id, PacksInitiaux);
                            Consommateur.SoldePacks = PacksInitiaux;
                        }
                    }
                    else
                    {
                        _Service.ModifyConsumer(_Demandeur, Consommateur);
                    }
                    LoginInitial = Consommateur.Login;

                    // L'adresse de facturation abandonnée n'est plus référencée : elle est supprimée.
                    if (!FacturationDifferente && _IdFacturationInitiale > 0)
                    {
                        _Service.DeleteAddress(_Demandeur, _IdFacturationInitiale);
                        _IdFacturationInitiale = 0;
                    }

                    // Tariffs are reloaded only when the associations succeeded, and the recap
                    // relies on them.
                    if (!EnregistrerAssociations()) return false;
                    ChargerTarifs();
                    return true;
                }
                catch (Exception ex)
                {
                    if (LOGGER.IsErrorEnabled) { LOGGER.Error("ERRNO 7011", ex); }
                    MessageErreurEnregistrement = "Une erreur est survenue lors de l'enregistrement du compte ! \n Détails de l'erreur : " + ex.Message;
                    return false;
                }
            }

            private bool EnregistrerAdresse(Adresse adresse)
            {
                // A non-positive Id means a new address, which is created and receives its Id.
                // Otherwise the address is updated, and a false return from the service counts as
                // failure.
                if (adresse.Id <= 0)
                {
                    int id = _Service.AddAddress(_Demandeur, adresse);
                    if (id <= 0)
                    {
                        MessageErreurEnregistrement = "Erreur lors de la création de l'adresse !";
                        return false;
                    }
                    // Written back so a retry after a later failure updates this address instead
                    // of adding another.
                    adresse.Id = id;
                }
                else if (!_Service.ModifyAddress(_Demandeur, adresse))
                {
                    MessageErreurEnregistrement = "Erreur lors de la modification de l'adresse !";
                    return false;
                }
                return true;
            }

            /// <summary>
            /// Associe le compte aux groupes de tirages et aux albums choisis ; les associations
            /// décochées sont retirées.
            /// </summary>
            private bool EnregistrerAssociations()
            {
                List<int> groupes = new List<int>();
                // Selected tirages and templates are merged into one deduplicated list of group
                // Ids.
                foreach (Tirage t in TiragesSelectionnes) if (!groupes.Contains(IdGroupe(t))) groupes.Add(IdGroupe(t));
                foreach (Tirage t in TemplatesSelectionnes) if (!groupes.Contains(IdGroupe(t))) groupes.Add(IdGroupe(t));
                List<int> tous = new List<int>(groupes);
                // Groups associated before but no longer selected are appended so they can be sent
                // as unassociated.
                foreach (int id in _IdsTiragesAssocies) if (!tous.Contains(id)) tous.Add(id);

                List<AssociationProduit> produits = new List<AssociationProduit>();
                foreach (int id in tous)
                {
                    AssociationProduit a = new AssociationProduit();
                    a.IdClient = Consommateur.Id;
                    a.IdProduit = id;
                    a.Nom = Consommateur.Nom;
                    a.Prenom = Consommateur.Prenom;
                    // Example: previously associated {12, 30}, now selected {12, 55}: 12 and 55
                    // are sent associated and 30 unassociated.
                    a.Associe = groupes.Contains(id);
                    produits.Add(a);
                }
                // Nothing is sent when there is neither a selection nor a previous association; a
                // tirage failure stops before albums are saved.
                if (produits.Count > 0 && !_Service.SetAssociationProduitTirage(_Demandeur, produits.ToArray()))
                {
                    MessageErreurEnregistrement = "L'enregistrement des tirages du compte a échoué !";
                    return false;
                }

                // Albums follow the same pattern as tirages: the current selection plus the
                // previous associations, with Associe true only for selected ones.
                List<int> albums = AlbumsSelectionnes.ConvertAll(a => a.AlbumPhotographeId);
                List<int> tousAlbums = new List<int>(albums);
                foreach (int id in _IdsAlbumsAssocies) if (!tousAlbums.Contains(id)) tousAlbums.Add(id);
                List<AssociationAlbum> assoAlbums = new List<AssociationAlbum>();
                foreach (int id in tousAlbums)
                {
                    AssociationAlbum a = new AssociationAlbum();
                    a.IdClient = Consommateur.Id;
                    a.IdAlbPhot = id;
                    a.Nom = Consommateur.Nom;
                    a.Prenom = Consommateur.Prenom;
                    a.Associe = albums.Contains(id);
                    assoAlbums.Add(a);
                }
                if (assoAlbums.Count > 0 && !_Service.SetAssociationAlbum(_Demandeur, assoAlbums.ToArray()))
                {
                    MessageErreurEnregistrement = "L'enregistrement des albums du compte a échoué !";
                    return false;
                }
                // The baselines move to the saved selection only after both calls succeed, so a
                // failed save resends the same removals next time.
                _IdsTiragesAssocies = groupes;
                _IdsAlbumsAssocies = albums;
                return true;
            }

            /// <summary>
            /// Tarifs des produits choisis, pour le récapitulatif.
            /// </summary>
            private void ChargerTarifs()
            {
                // Tariffs are requested by each tirage's own Id, not its group, and empty
                // selections skip the service call.
                TarifsTiragesSelectionnes = TiragesSelectionnes.Count > 0 ? new List<Tarif>(_Service.GetPrintsTarifs(_Demandeur, TiragesSelectionnes.ConvertAll(t => t.Id).ToArray())) : new List<Tarif>();
                TarifsTemplatesSelectionnes = TemplatesSelectionnes.Count > 0 ? new List<Tarif>(_Service.GetPrintsTarifs(_Demandeur, TemplatesSelectionnes.ConvertAll(t => t.Id).ToArray())) : new List<Tarif>();
                PrixAlbumsSelectionnes = new List<PrixAlbum>();
                if (AlbumsSelectionnes.Count > 0)
                {
                    Tarif.TypeTarif type = TypeTarifAlbum;
                    // The service returns prices for all types; only those matching the account's
                    // album price type are kept for the recap.
                    PrixAlbumsSelectionnes = new List<PrixAlbum>(_Service.GetAlbumsTarifs(_Demandeur, AlbumsSelectionnes.ConvertAll(a => a.AlbumPhotographeId).ToArray())).FindAll(p => p.TypeDeTarif == type);
                }
            }
        }
    }
}
