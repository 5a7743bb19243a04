/*
 * Draws an order slip image through the service client against a WCF service hosted in this
 * process, then checks the image and the order of the service lookups. ServiceBordereau answers
 * from fixed data and logs the main lookups in Appels. GenererSlip opens the host on a free
 * loopback port, builds the slip into a temporary file and runs a verifier callback on it. It then
 * tears everything down. The translator passed in sees every label lookup, which RowCounter uses
 * to count print rows.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using Zenrotix.Drawing;
using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.Tools;
using Xunit;

namespace Tests.Libs
{
    /// <summary>
    /// The order slip image of 003, drawn from an order with every fee that a ServiceHost of the test
    /// holds, reached through 005's proxy, with the texts of NorroVel's built translation file.
    /// </summary>
    public class PrintOrderImageTests
    {
        // The operations PrintOrderImage calls, under the name and namespace of 005's contract.
        [ServiceContract(Name = "IHPTLabService", Namespace = "http://tempuri.org/")]
        public interface IServiceBordereau
        {
            /// <summary>
            /// Only the operations the slip code calls are declared; each operation's name and
            /// parameters must match the client's contract for its messages to be dispatched here.
            /// </summary>
            [OperationContract] Commande GetOrder(Demandeur demandeur, int id);
            [OperationContract] LigneDeCommande[] GetOrderLines(Demandeur demandeur, int id);
            [OperationContract] Adresse GetAddressFacturationOuDomicile(Demandeur demandeur, int id);
            [OperationContract] Tirage[] GetPrintsByOrder(Demandeur demandeur, int id);
            [OperationContract] Consommateur GetConsumer(Demandeur demandeur, int id);
            [OperationContract] Photographe GetPhotographerById(Demandeur demandeur, int id);
            [OperationContract] Adresse GetAddress(Demandeur demandeur, int id);
            [OperationContract] Tirage GetTirage(Demandeur demandeur, int id);
        }

        /// <summary>
        /// Single is required because ServiceHost is handed this instance rather than a type; it
        /// also makes the Appels and Lignes a test sets the ones that calls see.
        /// </summary>
        [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
        public class ServiceBordereau : IServiceBordereau
        {
            /// <summary>
            /// Records GetOrder, GetConsumer, GetPhotographerById and GetAddress calls in arrival
            /// order; the other operations log nothing.
            /// </summary>
            public readonly List<string> Appels = new List<string>();
            /// <summary>
            /// Order 7 belongs to consumer 3, and every fee field is non-zero, so each fee has a
            /// value to draw.
            /// </summary>
            private Commande _Commande = new Commande { Id = 7, Numero = "C0007", ConsommateurId = 3, ConsommateurNom = "Martin",
                DatePassage = new DateTime(2024, 5, 2), LivraisonPostale = true, FraisDePort = 4.5, FraisDePortPacks = 2,
                FraisDePriseEnCharge = 1, FraisCD = 3, FraisIndex = 0.5, CmdExpressFrais = 2 };
            /// <summary>
            /// The only print format, id 10, which every order line references.
            /// </summary>
            private Tirage[] _Tirages = { new Tirage { Id = 10, Largeur = 100, Longueur = 150, NomSimple = "10x15 #SANS_MARGE#" } };

            /// <summary>
            /// Any id other than 7 gets null.
            /// </summary>
            public Commande GetOrder(Demandeur demandeur, int id) { Appels.Add("GetOrder " + id); return id == _Commande.Id ? _Commande : null; }
            /// <summary>
            /// When left null, GetOrderLines returns two lines of format 10 at the same unit price
            /// of 0.25, quantities 3 and 2.
            /// </summary>
            public LigneDeCommande[] Lignes;
            public LigneDeCommande[] GetOrderLines(Demandeur demandeur, int id)
            {
                return Lignes ?? new[] { new LigneDeCommande { CommandeId = id, TirageId = 10, Quantite = 3, UnitePrix = 0.25 },
                                         new LigneDeCommande { CommandeId = id, TirageId = 10, Quantite = 2, UnitePrix = 0.25 } };
            }
            public Adresse GetAddressFacturationOuDomicile(Demandeur demandeur, int id) { return new Adresse { Identite = "Paul Martin" }; }
            public Tirage[] GetPrintsByOrder(Demandeur demandeur, int id) { return _Tirages; }
            /// <summary>
            /// Returns photographer 1 for any consumer id, so the lookups chain from consumer 3 to
            /// photographer 1.
            /// </summary>
            public Consommateur GetConsumer(Demandeur demandeur, int id) { Appels.Add("GetConsumer " + id); return new Consommateur { Id = id, PhotographeId = 1 }; }
            /// <summary>
            /// The shop address id 5 here is the id the following GetAddress call receives.
            /// </summary>
            public Photographe GetPhotographerById(Demandeur demandeur, int id) { Appels.Add("GetPhotographerById " + id); return new Photographe { Id = id, RaisonSociale = "Studio Lumière", AdresseMagasinId = 5 }; }
            public Adresse GetAddress(Demandeur demandeur, int id)
            {
                Appels.Add("GetAddress " + id);
                return new Adresse { Id = id, Rue = "3 rue du Port", CodePostal = "29200", Ville = "Brest", Telephone = "0298000000" };
            }
            /// <summary>
            /// Always returns null.
            /// </summary>
            public Tirage GetTirage(Demandeur demandeur, int id) { return null; }
        }

        // Counts the print rows of the slip: each one reads the "PrintOrderImage.Tirage" label.
        private class RowCounter : Translator
        {
            public int Rows;
            public RowCounter(string dir) : base(dir, "NorroVel") { }
            public override string GetTranslation(string name)
            {
                // Counted before delegating, so the returned text is unchanged.
                if (name == "PrintOrderImage.Tirage") Rows++;
                return base.GetTranslation(name);
            }
        }

        /// <summary>
        /// Resolved from the test output folder, four levels up and then into the application's
        /// built English translation folder, so that build must exist for these tests.
        /// </summary>
        private static readonly string TRANSLATION_DIR = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../002_NorroVel/bin/Release/net48/Translation/English");

        // Hosts the service, draws order 7's slip through 005's proxy into a temporary jpg, then runs the checks on it.
        private static void GenererSlip(ServiceBordereau service, Translator translator, Action<string> verifier)
        {
            // Port 0 makes the OS choose a free loopback port; the listener is stopped straight
            // away so the ServiceHost can bind that port.
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            string url = "http://127.0.0.1:" + port + "/NorroVelService.svc";
            // A GUID in the name keeps concurrent runs from sharing a file.
            string jpg = Path.Combine(Path.GetTempPath(), "Order" + Guid.NewGuid().ToString("N") + ".jpg");

            // Host and client both use a default BasicHttpBinding, so their settings agree.
            ServiceHost host = new ServiceHost(service, new Uri(url));
            host.AddServiceEndpoint(typeof(IServiceBordereau), new BasicHttpBinding(), "");
            host.Open();
            NorroVelServiceClient client = new NorroVelServiceClient(new BasicHttpBinding(), new EndpointAddress(url));
            try
            {
                // The 7 here and in GenererPageOrder must match the only order the service knows;
                // GetOrder answers null for any other.
                PrintOrderImage poi = new PrintOrderImage(client, new Demandeur(), translator, 7, "0001");

                // Init must succeed before a page is generated.
                Assert.True(poi.Init());
                poi.GenererPageOrder(7, "o0001", 1, jpg);

                // The verifier runs inside try, so the file still exists while it checks and is
                // deleted afterwards even when an assertion fails.
                verifier(jpg);
            }
            finally
            {
                // Abort ends the client channel at once rather than running a graceful close.
                client.Abort();
                host.Close();
                File.Delete(jpg);
            }
        }

        [Fact]
        public void GenererPageOrder_OneFormatAtThreeUnitPrices_DrawsOneRowPerPrice()
        {
            ServiceBordereau service = new ServiceBordereau();
            // Four lines at three distinct unit prices: the first and last both cost 0.25, so one
            // row per price gives 3, not 4.
            service.Lignes = new[] { new LigneDeCommande { TirageId = 10, Quantite = 1, UnitePrix = 0.25 },
                                     new LigneDeCommande { TirageId = 10, Quantite = 2, UnitePrix = 0.50 },
                                     new LigneDeCommande { TirageId = 10, Quantite = 3, UnitePrix = 0.75 },
                                     new LigneDeCommande { TirageId = 10, Quantite = 4, UnitePrix = 0.25 } };
            RowCounter translator = new RowCounter(TRANSLATION_DIR);

            // This verifier ignores the file and checks only how many print rows were drawn.
            GenererSlip(service, translator, jpg => Assert.Equal(3, translator.Rows));
        }

        [Fact]
        public void GenererPageOrder_WritesTheSlipOfTheServiceOrderAsA1500x1000Jpeg()
        {
            ServiceBordereau service = new ServiceBordereau();
            GenererSlip(service, new Translator(TRANSLATION_DIR, "NorroVel"), jpg =>
            {
                Assert.True(File.Exists(jpg));
                using (Image img = Image.FromFile(jpg))
                {
                    // Size and format are read back from the decoded file.
                    Assert.Equal(new Size(1500, 1000), img.Size);
                    Assert.Equal(ImageFormat.Jpeg.Guid, img.RawFormat.Guid);
                }
                // Order 7 names consumer 3, consumer 3 names photographer 1, and photographer 1
                // names shop address 5; an extra, missing or reordered logged call fails the test.
                Assert.Equal(new[] { "GetOrder 7", "GetConsumer 3", "GetPhotographerById 1", "GetAddress 5" }, service.Appels.ToArray());
            });
        }
    }
}
