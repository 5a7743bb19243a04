using System;
using System.Net;
using System.Windows.Forms;
using log4net;
using Zenrotix.Tools;
using Zenrotix.TelriTia.ServiceClient.Service;

namespace NorroVel
{
    /// <summary>
    /// Sign-in of the photographer against the service (Login). Asked before the setup window
    /// and before deleting an assistant or its codes; CanAccess tells the caller the result.
    /// </summary>
    public partial class FrmAuthentification : Form
    {
        private static readonly ILog LOGGER = LogManager.GetLogger(typeof(FrmAuthentification));

        private Translator _Translator;
        private bool _CanAccess = false;

        /// <summary>True once the service accepted the login and password typed</summary>
        public bool CanAccess
        {
            get { return _CanAccess; }
        }

        public FrmAuthentification(Translator translator)
        {
            InitializeComponent();
            _Translator = translator;
            _Translator.Translation(this);

            txtLogin.Text = Properties.Settings.Default.LOGIN;
        }

        private void FrmAuthentification_Shown(object sender, EventArgs e)
        {
            if (txtLogin.Text.Length > 0)
                txtPassword.Focus();
        }

        private void txt_TextChanged(object sender, EventArgs e)
        {
            btnValider.Enabled = txtLogin.Text.Trim().Length > 0 && txtPassword.Text.Length > 0;
        }

        private void btnValider_Click(object sender, EventArgs e)
        {
            string login = txtLogin.Text.Trim();
            string password = txtPassword.Text;

            Cursor = Cursors.WaitCursor;
            try
            {
                _CanAccess = Login(login, password);
            }
            catch (Exception ex)
            {
                if (LOGGER.IsErrorEnabled) LOGGER.Error("ERRNO AUTH", ex);
                _CanAccess = false;
                Cursor = Cursors.Default;
                MessageBox.Show(this, _Translator.GetTranslationDflt("FrmAuthentification.Message.InfoServiceInjoignable", "The service cannot be reached:") + "\n" + ex.Message,
                    _Translator.GetTranslationDflt("FrmAuthentification.Message.TitreServiceInjoignable", "Sign-in"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            finally
            {
                Cursor = Cursors.Default;
            }

            if (_CanAccess)
            {
                // The account just signed in becomes the one the program works with; it is saved
                // from the setup window's account tab.
                Properties.Settings.Default.LOGIN = login;
                Properties.Settings.Default.PASSWORD = Util.XOR(password, FrmPrefetch.KEY_READ_CONFIG);
                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                MessageBox.Show(this, _Translator.GetTranslationDflt("FrmAuthentification.Message.InfoAccesRefuse", "Wrong login or password."),
                    _Translator.GetTranslationDflt("FrmAuthentification.Message.TitreAccesRefuse", "Sign-in"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtPassword.SelectAll();
                txtPassword.Focus();
            }
        }

        private void btnAnnuler_Click(object sender, EventArgs e)
        {
            _CanAccess = false;
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Calls the service's Login with the requester built as the other windows build it.
        /// </summary>
        private static bool Login(string login, string password)
        {
            ServicePointManager.Expect100Continue = false;
            NorroVelServiceClient service = new NorroVelServiceClient();
            try
            {
                service.Open();
                Demandeur demandeur = new Demandeur();
                demandeur.Login = login;
                demandeur.Password = Util.CrypterMotDePasseAppelService(login, password);
                demandeur.TypeDemandeur = Demandeur.Profil.PPS;
                return service.Login(demandeur, login, password);
            }
            finally
            {
                try
                {
                    if (service.State == System.ServiceModel.CommunicationState.Opened)
                        service.Close();
                    else
                        service.Abort();
                }
                catch
                {
                    service.Abort();
                }
            }
        }
    }
}
