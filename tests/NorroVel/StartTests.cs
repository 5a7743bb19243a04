/*
 * Hosts a WCF service answering Login on a free loopback port, writes a configuration file whose
 * ZenrotixEndPoints client points at it, and creates an application domain that reads that file.
 * The tests drive the program's windows through a StartRunner proxy living in that domain: SignIn
 * clicks the login window's validate button, which calls the hosted service, and OpenFromMenu
 * opens the main window and clicks menu entries. Each test gets a new host, domain and runner, and
 * signs in before using the main window.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Windows.Forms;
using NorroVel;
using NorroVel.OrdersManager;
using NorroVel.Properties;
using Xunit;
using Zenrotix.Tools;
using Zenrotix.TelriTia.ServiceClient.Service;

namespace Tests.NorroVel
{
    /// <summary>
    /// The part of the service contract the start uses: the test's minimal stand-in of the
    /// back-end service (same contract name and namespace as 005's IHPTLabService).
    /// </summary>
    [ServiceContract(Namespace = "http://tempuri.org/", Name = "IHPTLabService")]
    public interface IStartService
    {
        [OperationContract]
        bool Login(Demandeur demandeur, string login, string password);
    }

    /// <summary>
    /// A host built around an existing service object needs InstanceContextMode.Single; turning
    /// UseSynchronizationContext off keeps requests from being posted to a context of the thread
    /// that opened the host, which sits inside the click waiting for the reply.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, UseSynchronizationContext = false)]
    public class StartService : IStartService
    {
        public const string LOGIN = "photographe";
        public const string PASSWORD = "secret";

        public bool Login(Demandeur demandeur, string login, string password)
        {
            // Accepts only LOGIN and PASSWORD, and also requires the Demandeur's password to equal
            // Util.CrypterMotDePasseAppelService of the pair, so a sign-in passes only if the
            // client filled it with that function.
            return login == LOGIN && password == PASSWORD
                && demandeur.Password == Util.CrypterMotDePasseAppelService(login, password);
        }
    }

    /// <summary>
    /// Runs the program's windows in an application domain whose configuration file holds the
    /// "ZenrotixEndPoints" endpoint of the test service, as NorroVel.exe.config does.
    /// </summary>
    public class StartRunner : MarshalByRefObject
    {
        private static Translator NewTranslator()
        {
            Translator translator = new Translator(AppDomain.CurrentDomain.BaseDirectory, "NorroVel");
            translator.SetResourceManagerGraphique(ResourcesGraphiques.ResourceManager);
            return translator;
        }

        /// <summary>Closes the modal windows (message boxes) but the given one while a click runs</summary>
        internal static Timer CloseOthers(Form keep)
        {
            // A Windows Forms timer ticks through the message loop, which a modal dialog keeps
            // running, so it fires while PerformClick is still blocked in that dialog.
            Timer timer = new Timer();
            timer.Interval = 200;
            timer.Tick += delegate
            {
                // Walking backwards keeps the indices valid when closing a form takes it out of
                // OpenForms.
                for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
                    if (Application.OpenForms[i] != keep && Application.OpenForms[i].Modal)
                        Application.OpenForms[i].Close();
            };
            timer.Start();
            return timer;
        }

        /// <summary>
        /// Depth-first search through nested drop-down menus; returns null when no item has the
        /// name.
        /// </summary>
        private static ToolStripItem FindItem(ToolStripItemCollection items, string name)
        {
            foreach (ToolStripItem item in items)
            {
                if (item.Name == name)
                    return item;
                ToolStripMenuItem menu = item as ToolStripMenuItem;
                ToolStripItem found = menu == null ? null : FindItem(menu.DropDownItems, name);
                if (found != null)
                    return found;
            }
            return null;
        }

        public bool SignIn(string login, string password)
        {
            using (FrmAuthentification frm = new FrmAuthentification(NewTranslator()))
            {
                frm.Show();
                frm.Controls["txtLogin"].Text = login;
                frm.Controls["txtPassword"].Text = password;
                Timer timer = CloseOthers(frm);
                ((Button)frm.Controls["btnValider"]).PerformClick();
                timer.Stop();
                return frm.CanAccess;
            }
        }

        public string StoredLogin()
        {
            // The test expects XORing the stored password with FrmPrefetch.KEY_READ_CONFIG to give
            // back the typed one, so the settings hold it in that XORed form.
            return Settings.Default.LOGIN + "/" + Util.XOR(Settings.Default.PASSWORD, FrmPrefetch.KEY_READ_CONFIG);
        }

        /// <summary>
        /// Opens the main window with the signed-in account and clicks the given menu entries;
        /// returns the names of the windows open afterwards (children, then others).
        /// </summary>
        public string[] OpenFromMenu(string[] menuItems)
        {
            // Settings.Default belongs to the runner's application domain, so these changes do not
            // reach the test's own domain.
            Settings.Default.RUN_SERVICE_RAPATRIEMENT_CMDS = false;
            Settings.Default.UPDATE_NORROVEL_MODE = "manual";
            using (FrmMDI mdi = new FrmMDI())
            {
                mdi.Show();
                // Handles the messages queued while showing the window before the first click;
                // each click is followed by the same.
                Application.DoEvents();
                Timer timer = CloseOthers(mdi);
                foreach (string name in menuItems)
                {
                    FindItem(mdi.MainMenuStrip.Items, name).PerformClick();
                    Application.DoEvents();
                }
                timer.Stop();
                // MDI children are listed once per window, so a window opened twice would appear
                // twice; other visible forms are then added once per type name, which keeps a
                // non-child form from doubling a child's entry.
                System.Collections.Generic.List<string> open = new System.Collections.Generic.List<string>();
                foreach (Form child in mdi.MdiChildren)
                    open.Add(child.GetType().Name);
                foreach (Form frm in Application.OpenForms)
                    if (frm != mdi && frm.Visible && !open.Contains(frm.GetType().Name))
                        open.Add(frm.GetType().Name);
                return open.ToArray();
            }
        }
    }

    public class StartTests : IDisposable
    {
        private readonly ServiceHost _Host;
        private readonly AppDomain _Domain;
        private readonly StartRunner _Runner;

        public StartTests()
        {
            // Port 0 asks the system for a free port; the listener is stopped at once so the
            // service host can bind it.
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            string address = "http://localhost:" + port + "/NorroVelService.svc";

            _Host = new ServiceHost(new StartService(), new Uri(address));
            _Host.AddServiceEndpoint(typeof(IStartService), new BasicHttpBinding(), "");
            _Host.Open();

            // The file registers NorroVel's ServiceCallContextBehavior as an endpoint behavior and
            // applies it to the ZenrotixEndPoints client, whose contract name matches the one
            // IStartService declares, so the program's proxy reaches the hosted service.
            string config = Path.Combine(Path.GetTempPath(), "nv-start-" + port + ".config");
            File.WriteAllText(config,
                "<configuration><system.serviceModel>" +
                "<extensions><behaviorExtensions><add name=\"serviceCallContext\" type=\"NorroVel.ServiceCallContextBehavior, NorroVel\" /></behaviorExtensions></extensions>" +
                "<behaviors><endpointBehaviors><behavior name=\"b\"><serviceCallContext /></behavior></endpointBehaviors></behaviors>" +
                "<client><endpoint name=\"ZenrotixEndPoints\" address=\"" + address + "\" binding=\"basicHttpBinding\" behaviorConfiguration=\"b\" contract=\"Service.IHPTLabService\" /></client>" +
                "</system.serviceModel></configuration>");
            // The new domain shares the base directory for assembly loading and reads the written
            // file as its configuration.
            AppDomainSetup setup = new AppDomainSetup();
            setup.ApplicationBase = AppDomain.CurrentDomain.BaseDirectory;
            setup.ConfigurationFile = config;
            _Domain = AppDomain.CreateDomain("NorroVelStart", null, setup);
            // Mono's WCF looks the contract type up through every loaded assembly in order: the contracts first, before the test assembly brings in TelriTia.exe (WPF, unloadable here).
            _Domain.Load(typeof(NorroVelServiceClient).Assembly.FullName);
            // StartRunner derives from MarshalByRefObject, so this returns a proxy and each runner
            // call runs inside the new domain.
            _Runner = (StartRunner)_Domain.CreateInstanceAndUnwrap(typeof(StartRunner).Assembly.FullName, typeof(StartRunner).FullName);
        }

        public void Dispose()
        {
            AppDomain.Unload(_Domain);
            _Host.Close();
        }

        [Fact]
        public void SignIn_RefusedThenAccepted_AndTheAccountIsKept()
        {
            Assert.False(_Runner.SignIn(StartService.LOGIN, "wrong"));
            Assert.True(_Runner.SignIn(StartService.LOGIN, StartService.PASSWORD));
            Assert.Equal(StartService.LOGIN + "/" + StartService.PASSWORD, _Runner.StoredLogin());
        }

        [Fact]
        public void MainWindow_OpensItsWindowsOnce()
        {
            Assert.True(_Runner.SignIn(StartService.LOGIN, StartService.PASSWORD));
            string[] open = _Runner.OpenFromMenu(new[] {
                "ALVIRIOOrderManagerToolStripMenuItem", "ALVIRIOOrderManagerToolStripMenuItem",
                "serviceDeTraitementsDesCommandesToolStripMenuItem" });

            // Clicking the order-manager entry twice is expected to leave a single
            // FrmMainOrdersManager, listed before FrmProcessCommand.
            Assert.Equal(new[] { "FrmMainOrdersManager", "FrmProcessCommand" }, open);
        }

        [Fact]
        public void SlipPrinter_FailingToLoadLeavesTheMainWindow()
        {
            Assert.True(_Runner.SignIn(StartService.LOGIN, StartService.PASSWORD));
            // its Load asks WMI, which Mono lacks: the error is shown, the window is not opened
            Assert.Empty(_Runner.OpenFromMenu(new[] { "PrintManagerToolStripMenuItem" }));
        }
    }
}
