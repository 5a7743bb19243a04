/*
 * Runs three NorroVel production jobs against a fresh temporary folder and, for the shop import, a
 * local WCF host. ShopService answers the six operations the import calls and keeps each placed
 * order in a list that the test reads once the import returns. Each test instance makes its folder
 * in the constructor and deletes it with all its contents in Dispose. Private members of
 * FrmProcessCommand and FrmMainShop are reached by reflection through their names as strings, so
 * renaming them breaks these tests at run time, not at build.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.ServiceModel;
using System.Xml.Serialization;
using NorroVel;
using NorroVel.OrdersManager;
using NorroVel.Properties;
using Xunit;
using FrmMainShop = Zenrotix.ALVIRIOShop.FrmMainShop;
using Zenrotix.Tools;
using Zenrotix.TelriTia.ServiceClient.Service;

namespace Tests.NorroVel
{
    /// <summary>The operations of the back-end service that a shop import uses (same contract as 005's IHPTLabService).</summary>
    [ServiceContract(Namespace = "http://tempuri.org/", Name = "IHPTLabService")]
    public interface IShopService
    {
        /// <summary>
        /// The contract namespace and name match IHPTLabService, so the SOAP actions sent by
        /// NorroVelServiceClient reach these methods.
        /// </summary>
        [OperationContract] bool Login(Demandeur demandeur, string login, string password);
        [OperationContract] Photographe GetPhotographer(Demandeur demandeur, string login);
        [OperationContract] bool BorneActiveCheck(Demandeur demandeur, int id);
        [OperationContract] Commande PasserCommande(Demandeur demandeur, Commande commande, LigneDeCommande[] ligneDeCommandes);
        [OperationContract] bool ModifyOrderPaymentStatus(Demandeur demandeur, int commandeId, string typeReglement);
        [OperationContract] bool ModifyOrderStatus(Demandeur demandeur, int commandeId, string statut);
    }

    /// <summary>
    /// A single instance is needed because the host is built from an existing object; with
    /// UseSynchronizationContext off, calls run on WCF threads and are not posted to the opening
    /// thread, which stays busy inside envoiCommande while the calls are made.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, UseSynchronizationContext = false)]
    public class ShopService : IShopService
    {
        public readonly List<Commande> Commandes = new List<Commande>();
        public bool Login(Demandeur demandeur, string login, string password) { return true; }
        public Photographe GetPhotographer(Demandeur demandeur, string login) { return new Photographe { Id = 1 }; }
        public bool BorneActiveCheck(Demandeur demandeur, int id) { return true; }
        public Commande PasserCommande(Demandeur demandeur, Commande commande, LigneDeCommande[] ligneDeCommandes)
        {
            // Ids follow the list: the first order gets 1, the second 2.
            commande.Id = Commandes.Count + 1;
            Commandes.Add(commande);
            return commande;
        }
        public bool ModifyOrderPaymentStatus(Demandeur demandeur, int commandeId, string typeReglement) { return true; }
        public bool ModifyOrderStatus(Demandeur demandeur, int commandeId, string statut)
        {
            // Reverses the numbering above, so id 1 reads index 0; an id never handed out throws.
            Commandes[commandeId - 1].Statut = statut;
            return true;
        }
    }

    /// <summary>Production jobs as FrmMDI starts them: order retrieval workers, shop import.</summary>
    public class ProductionJobTests : IDisposable
    {
        /// <summary>
        /// A new Guid per instance keeps tests from sharing or deleting each other's files.
        /// </summary>
        private readonly string _Dir = Path.Combine(Path.GetTempPath(), "nv-prod-" + Guid.NewGuid().ToString("N"));
        private readonly Translator _Translator = new Translator(AppDomain.CurrentDomain.BaseDirectory, "NorroVel");

        public ProductionJobTests()
        {
            Directory.CreateDirectory(_Dir);
            _Translator.SetResourceManagerGraphique(ResourcesGraphiques.ResourceManager);
        }

        public void Dispose()
        {
            Directory.Delete(_Dir, true);
        }

        [Fact]
        public void OrderRetrieval_FtpWorkerIsReleased_WithoutTheAlbumOption()
        {
            // the local-order worker loads the album images (none without the option); the FTP-order worker waits for it
            using (FrmProcessCommand frm = new FrmProcessCommand(null, _Translator, new Demandeur()))
            {
                // The nested context is built with its nonpublic constructor and its load method
                // is called directly with a null argument, so no background thread runs and the
                // result is ready on return.
                Type ctx = typeof(FrmProcessCommand).GetNestedType("SurveillanceBaseCtx", BindingFlags.NonPublic);
                object local = Activator.CreateInstance(ctx, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                    new object[] { frm, new BackgroundWorker(), true }, null);
                ctx.GetMethod("doWork_chargementImagesFondsEtCouv", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(local, new object[] { null });

                // The flag must be set even when no album images are loaded.
                Assert.True((bool)typeof(FrmProcessCommand).GetField("m_bImagesFondsEtCouvInit", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(frm));
            }
        }

        [Fact]
        public void RestorePrintedOrder_EveryOrderOfItsFolderIsRestored()
        {
            // a printed order holding two minilab orders (IMAGE and MISC/AUTPRINT.MRK each)
            string printed = Path.Combine(_Dir, "printed", "0000000042"), qss = Path.Combine(_Dir, "qss");
            foreach (string o in new[] { "o0000001", "o0000002" })
            {
                Directory.CreateDirectory(Path.Combine(printed, o, "IMAGE"));
                Directory.CreateDirectory(Path.Combine(printed, o, "MISC"));
                File.WriteAllText(Path.Combine(printed, o, "MISC", "AUTPRINT.MRK"), "USR NAM = \"" +
                    ProcessCommandHelper.EncodeData(42, 1, 2, "", "", Commande.TypeCommande.IMPRESSION_VIRTUELLE, "") + "\"\r\n");
            }
            Directory.CreateDirectory(qss);
            // Settings.Default is shared by the whole process, so these values stay set for any
            // later test.
            Settings.Default.QSS_PATH = qss;
            Settings.Default.ORDER_MANAGER_WAIT_PATH = "";
            // The printed-orders root is the parent folder, so printed is one order inside it.
            Settings.Default.ORDER_MANAGER_CMD_TIREES_PATH = Path.GetDirectoryName(printed);

            Assert.True(FrmProcessCommand.RestaurerCommande(new RowOrder(printed, ProcessState.ORDER_PRINTED, false, null)));
            // Both minilab orders must come back into the QSS folder, not only the first.
            Assert.Equal(2, Directory.GetDirectories(qss, "o*").Length);
            // Restoring moves the printed order out, so its folder must be gone.
            Assert.False(Directory.Exists(printed));
        }

        [Fact]
        public void ShopImport_PbzPrintOrder_IsPlacedAndCopiedToTheLocalOrders()
        {
            // Port 0 lets the system pick a free port; the listener is stopped at once so the
            // service host can bind that port.
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            string address = "http://localhost:" + ((IPEndPoint)l.LocalEndpoint).Port + "/NorroVelService.svc";
            l.Stop();
            ShopService data = new ShopService();
            ServiceHost host = new ServiceHost(data, new Uri(address));
            host.AddServiceEndpoint(typeof(IShopService), new BasicHttpBinding(), "");
            host.Open();
            try
            {
                // a kiosk order folder as TelriTia writes it: DATA/order.xml and IMAGE/
                string src = Path.Combine(_Dir, "src");
                Directory.CreateDirectory(Path.Combine(src, "IMAGE"));
                Directory.CreateDirectory(Path.Combine(src, "DATA"));
                File.WriteAllBytes(Path.Combine(src, "IMAGE", "k1.jpg"), new byte[] { 1, 2, 3 });
                // The customer's name and the order date make up the local folder name checked
                // below: "Borne" and 03:04:05 give "-030405-Borne" after the date part.
                global::TelriTia.CommandSerial ser = new global::TelriTia.CommandSerial(Commande.TypeCommande.Photo);
                ser.Consommateur = new Consommateur { Id = 4, Nom = "Borne", TypeTarif = Tarif.TypeTarif.Kiosque };
                ser.Commande = new Commande { ConsommateurId = 4, DateCommande = new DateTime(2026, 1, 2, 3, 4, 5) };
                ser.ListLigneDeCommande = new List<LigneDeCommande> { new LigneDeCommande { Image = "k1.jpg", Channel = 1, Quantite = 3 } };
                using (FileStream w = File.Create(Path.Combine(src, "DATA", "order.xml")))
                    new XmlSerializer(typeof(global::TelriTia.CommandSerial)).Serialize(w, ser);
                string pbz = Path.Combine(_Dir, "order.pbz");
                // With recursion on, the entries are relative to src, so the archive holds DATA/
                // and IMAGE/ at its root.
                new ICSharpCode.SharpZipLib.Zip.FastZip().CreateZip(pbz, src, true, null);

                string locales = Path.Combine(_Dir, "LocaleFiles");
                Directory.CreateDirectory(locales);
                NorroVelServiceClient service = new NorroVelServiceClient(new BasicHttpBinding(), new EndpointAddress(address));
                // as NorroVel.exe.config does: the shop window's thread doesn't wait for itself
                service.Endpoint.Behaviors.Add(new ServiceCallContextBehavior());
                using (FrmMainShop shop = new FrmMainShop(_Translator, service, new Demandeur(), _Dir, _Dir, locales, "photographe", "", "", ""))
                {
                    // Runs the import synchronously; an exception inside comes out wrapped in a
                    // TargetInvocationException.
                    typeof(FrmMainShop).GetMethod("envoiCommande", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(shop, new object[] { pbz });
                }

                // The import must place exactly one order and then set its status through
                // ModifyOrderStatus.
                Commande placed = Assert.Single(data.Commandes);
                Assert.Equal("CRE", placed.Statut);
                Assert.True(placed.CmdLocale);
                // The local copy uses the folder name built from the date and the customer's name.
                Assert.Equal("20260102-030405-Borne", placed.CmdLocalePath);
                Assert.True(File.Exists(Path.Combine(locales, placed.CmdLocalePath, "IMAGE", "k1.jpg")));
            }
            finally
            {
                // Closing in finally frees the port even when an assertion fails.
                host.Close();
            }
        }
    }
}
