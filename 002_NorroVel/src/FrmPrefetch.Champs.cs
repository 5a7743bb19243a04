using System;
using System.Net;
using System.Windows.Forms;
using Zenrotix.Tools;
using Zenrotix.TelriTia.ServiceClient.Service;

namespace NorroVel
{
    /// <summary>
    /// Fields and constructor of the setup window; the tabs are loaded by LoadConfiguration.
    /// </summary>
    public partial class FrmPrefetch : Form
    {
        /// <summary>
        /// Key of the stored password (Settings.PASSWORD), the same one FrmProcessCommand uses to
        /// read it back.
        /// </summary>
        public const string KEY_READ_CONFIG = "SALT_PLACEHOLDER";

        private Translator _Translator;
        private NorroVelServiceClient _Service;
        private Demandeur _Demandeur;
        private Photographe _Photographe;
        private Adresse _Adresse;
        private OptionsPhotographe _OptionsPhotographe;
        private bool _OptionsChargees;

        private string _ConditionsGenerales;
        private string _ConditionsVente;
        private Vignette _PriceListFile;
        private string _PriceListFilePath;
        private bool _bPriceListFileChanged;

        private string _LoginOrigine;
        private string _PasswordOrigine;
        private bool _CompteOrigineValide;
        private string _URLOrigine;

        private string _PathBandeau;
        private string _PathCalibration;

        // Field checks, set by the TextChanged handlers. An empty fee field is valid and a numeric
        // box always holds a value, so those start true; the rest start false.
        private bool _CheckLogin;
        private bool _CheckPassword;
        private bool _CheckNomMagasin;
        private bool _CheckURL;
        private bool _CheckLoginWin;
        private bool _CheckNomPC;
        private bool _CheckNumResolution;
        private bool _CheckBandeau;
        private bool _CheckCalibration;
        private bool _CheckFraisEuros = true;
        private bool _CheckFraisPacks = true;
        private bool _CheckFraisPriseEnCharge = true;
        private bool _CheckFraisCd = true;
        private bool _CheckFraisIndex = true;
        private bool _CheckFraisExpress = true;
        private bool _CheckNombreFeuillesParCm = true;
        private bool _CheckMargeSecu = true;
        private bool _CheckCanalVisualisationImagesAlbums = true;
        private bool _CheckProductionCheminCommandes;
        private bool _CheckProductionCheminCommandesTirees;
        private bool _CheckProductionCheminArchives;
        private bool _CheckProductionCheminTemporaire;
        private bool _CheckProductionCheminWaitingOrder;
        private bool _CheckProductionCheminCommandesAlbumsNonValidees;
        private bool _CheckProductionCheminEZControlerInput;
        private bool _CheckProductionCheminAPurgerEZControler = true;
        private bool _CheckProductionCheminSortieEZControler;
        private bool _CheckProductionCheminFusionAlbum;
        private bool _CheckProductionCheminCommandesAlbums;

        public FrmPrefetch(Translator translator)
        {
            InitializeComponent();
            _Translator = translator;
            _Translator.Translation(this);

            ConnectToService();

            LoadConfiguration();
        }

        /// <summary>
        /// Opens the service with the stored account; on failure the tabs that need the service
        /// are removed by LoadConfiguration and only the local ones stay.
        /// </summary>
        private void ConnectToService()
        {
            try
            {
                ServicePointManager.Expect100Continue = false;
                _Service = new NorroVelServiceClient();
                _Service.Open();

                string password = Util.XOR(Properties.Settings.Default.PASSWORD, KEY_READ_CONFIG);
                _Demandeur = new Demandeur();
                _Demandeur.Login = Properties.Settings.Default.LOGIN;
                _Demandeur.Password = Util.CrypterMotDePasseAppelService(_Demandeur.Login, password);
                _Demandeur.TypeDemandeur = Demandeur.Profil.PPS;

                if (!_Service.Login(_Demandeur, _Demandeur.Login, password))
                {
                    _Demandeur = null;
                    return;
                }

                _OptionsPhotographe = new OptionsPhotographe(_Service, _Demandeur);
                _OptionsChargees = _OptionsPhotographe.ChargerOptions();
            }
            catch (Exception ex)
            {
                if (LOGGER.IsErrorEnabled) LOGGER.Error("ERRNO 70XX", ex);
                _Service = null;
                _Demandeur = null;
            }
        }
    }
}
