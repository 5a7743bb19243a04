/*
 * Provides an in-process WCF double of the back-end service for the catalogue and wizard tests.
 * ICatalogueService repeats the client's contract name, namespace and operations, and
 * CatalogueService answers them from public lists that tests seed beforehand and inspect
 * afterwards. Add operations give each new record an id from one shared counter and store it. Get
 * operations filter those lists by id or flag, and several ignore their photographer argument. The
 * remaining operations return empty arrays or true. Host puts one instance behind a free localhost
 * port and returns a matching client; the caller must close the host and abort the client.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using Zenrotix.TelriTia.ServiceClient.Service;

namespace Tests.NorroVel
{
    /// <summary>
    /// The operations of the back-end service that the catalogue and wizard tests use (same
    /// contract name and namespace as 005's IHPTLabService, so 005's client talks to it).
    /// </summary>
    [ServiceContract(Namespace = "http://tempuri.org/", Name = "IHPTLabService")]
    public interface ICatalogueService
    {
        /// <summary>
        /// Parameter names and order form part of each message, so they must stay as the client
        /// declares them.
        /// </summary>
        [OperationContract] Photographe GetPhotographer(Demandeur demandeur, string login);
        [OperationContract] Channel[] GetChannels(Demandeur demandeur, int id);
        [OperationContract] ImprimanteBorne[] GetImprimanteBorneList(Demandeur demandeur);
        [OperationContract] GroupeProduitPhotographe[] GetPhotographerProductGroups(Demandeur demandeur, int photographeId, GroupeProduitPhotographe.TypeGroupe type);
        [OperationContract] bool DeletePhotographerProductGroups(Demandeur demandeur, int photographeId, GroupeProduitPhotographe.TypeGroupe typeGrp);
        [OperationContract] bool AddPhotographerProductGroups(Demandeur demandeur, int photographeId, GroupeProduitPhotographe[] groupeProduitPhotographes);
        [OperationContract] ImageTirage[] GetImageTirages(Demandeur demandeur, bool avecImages);
        [OperationContract] ImageTirage[] GetImageTiragesTemplates(Demandeur demandeur, bool avecImages);
        [OperationContract] TemplateZenrotix[] GetTemplatesZenrotix(Demandeur demandeur, bool avecImages);
        [OperationContract] Module[] GetOptionsPhotographe(Demandeur demandeur, int id);
        [OperationContract] Tarif[] GetPrintsTarifs(Demandeur demandeur, int[] tirageIds);
        [OperationContract] int[] GetDeletablePrints(Demandeur demandeur, int id);
        [OperationContract] int AddChannel(Demandeur demandeur, Channel channel);
        [OperationContract] Channel GetChannel(Demandeur demandeur, int photographeId, int numero);
        [OperationContract] int AddPrint(Demandeur demandeur, Tirage tirage);
        [OperationContract] bool ModifyPrint(Demandeur demandeur, Tirage tirage);
        [OperationContract] bool AddTarifs(Demandeur demandeur, Tarif[] tarifs);
        [OperationContract] bool ModifyTarifs(Demandeur demandeur, Tarif[] tarifs);
        [OperationContract] bool DeleteTarifs(Demandeur demandeur, int[] tarifIds);
        [OperationContract] Dictionary<int, string> GetVignettesMD5(Demandeur demandeur, int[] ids);
        [OperationContract] Adresse GetAddress(Demandeur demandeur, int id);
        [OperationContract] int AddAddress(Demandeur demandeur, Adresse adresse);
        [OperationContract] int AddConsumer(Demandeur demandeur, Consommateur consommateur);
        [OperationContract] int AddPack(Demandeur demandeur, int consommateurId, int packs);
        [OperationContract] Tirage[] GetPrints(Demandeur demandeur, int photographeId, bool avecImages);
        [OperationContract] Tirage[] GetPrintsTemplates(Demandeur demandeur, int photographeId, bool avecImages);
        [OperationContract] AlbumPhotographe[] GetAlbums(Demandeur demandeur, int id);
        /// <summary>
        /// Unlike the others, this operation takes no Demandeur; its parameters must still match
        /// the client's declaration.
        /// </summary>
        [OperationContract] AssociationProduit[] GetAssociationProduitTirage(int tirageId, int photographeId);
        [OperationContract] bool SetAssociationProduitTirage(Demandeur demandeur, AssociationProduit[] associationProduits);
        [OperationContract] bool SetAssociationAlbum(Demandeur demandeur, AssociationAlbum[] associationAlbums);
        [OperationContract] AlbumZenrotix[] GetAlbumsZenrotix(Demandeur demandeur);
        [OperationContract] AlbumZenrotix[] GetPhotographerAlbumsZenrotix(Demandeur demandeur, int id);
        [OperationContract] Couverture[] GetCouverturesParListe(Demandeur demandeur, int[] ids, bool avecImages);
        [OperationContract] CouleurMatiere[] GetCouleurMatieresParListe(Demandeur demandeur, int[] ids, bool avecImages);
        [OperationContract] bool AddPhotographerAlbumZenrotix(Demandeur demandeur, int photographeId, int albumZenrotixId);
        [OperationContract] bool IsDeselectionnableAlbumZenrotix(Demandeur demandeur, int photographeId, int albumZenrotixId);
        [OperationContract] bool DeletePhotographerAlbumZenrotix(Demandeur demandeur, int photographeId, int albumZenrotixId);
        [OperationContract] int AddAssistantActivation(Demandeur demandeur, int assistantId, string libelle, int nombre);
    }

    /// <summary>
    /// In-memory test double: keeps what it is given and answers from it. Photographer 1.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    public class CatalogueService : ICatalogueService
    {
        /// <summary>
        /// The single instance is the one handed to ServiceHost by Host. With
        /// UseSynchronizationContext off, operations do not run through a window thread's
        /// synchronization context, so a form on the test thread can call the service and block on
        /// the reply without waiting on itself. PHOTOGRAPHE is the id GetPhotographer reports for
        /// any login.
        /// </summary>
        public const int PHOTOGRAPHE = 1;
        /// <summary>
        /// Ids start at 101; one counter serves channels, prints, tariffs, addresses, consumers and
        /// AddPack's return value, so no two records share an id.
        /// </summary>
        private int _NextId = 100;
        /// <summary>
        /// The public lists are both the store and the test's view of it: seed them before a call
        /// and read them after.
        /// </summary>
        public readonly List<Tirage> Tirages = new List<Tirage>();
        public readonly List<Tarif> Tarifs = new List<Tarif>();
        public readonly List<Channel> Channels = new List<Channel>();
        /// <summary>
        /// The print ids GetDeletablePrints reports, whichever photographer is asked about.
        /// </summary>
        public readonly List<int> DeletablePrints = new List<int>();
        public readonly List<Adresse> Adresses = new List<Adresse>();
        public readonly List<Consommateur> Consommateurs = new List<Consommateur>();
        public readonly List<AssociationProduit> AssociationsTirages = new List<AssociationProduit>();
        /// <summary>
        /// Every album model on offer; Gamme holds the ids of the ones in the photographer's range.
        /// </summary>
        public readonly List<AlbumZenrotix> Catalogue = new List<AlbumZenrotix>();
        public readonly List<int> Gamme = new List<int>();
        /// <summary>Models used by one of the photographer's albums: they can't leave the range</summary>
        public readonly List<int> ModelesUtilises = new List<int>();
        /// <summary>
        /// One entry per activation code created, written as assistant id, slash, label.
        /// </summary>
        public readonly List<string> Codes = new List<string>();
        /// <summary>
        /// Product groups of every type kept in one list.
        /// </summary>
        public readonly List<GroupeProduitPhotographe> Groupes = new List<GroupeProduitPhotographe>();

        /// <summary>
        /// Locked because ConcurrencyMode.Multiple lets calls overlap; the lists themselves take no
        /// lock.
        /// </summary>
        private int NewId() { lock (this) return ++_NextId; }

        /// <summary>
        /// The login is ignored.
        /// </summary>
        public Photographe GetPhotographer(Demandeur demandeur, string login) { return new Photographe { Id = PHOTOGRAPHE }; }
        /// <summary>
        /// Only the given photographer's channels; an empty array when there are none.
        /// </summary>
        public Channel[] GetChannels(Demandeur demandeur, int id) { return Channels.FindAll(c => c.PhotographeId == id).ToArray(); }
        public ImprimanteBorne[] GetImprimanteBorneList(Demandeur demandeur) { return new ImprimanteBorne[0]; }
        /// <summary>
        /// Returns every group whatever type is asked for, while DeletePhotographerProductGroups
        /// removes only the asked type.
        /// </summary>
        public GroupeProduitPhotographe[] GetPhotographerProductGroups(Demandeur demandeur, int photographeId, GroupeProduitPhotographe.TypeGroupe type) { return Groupes.ToArray(); }
        public bool DeletePhotographerProductGroups(Demandeur demandeur, int photographeId, GroupeProduitPhotographe.TypeGroupe typeGrp) { Groupes.RemoveAll(g => g.Type == typeGrp); return true; }
        public bool AddPhotographerProductGroups(Demandeur demandeur, int photographeId, GroupeProduitPhotographe[] groupeProduitPhotographes) { Groupes.AddRange(groupeProduitPhotographes); return true; }
        public ImageTirage[] GetImageTirages(Demandeur demandeur, bool avecImages) { return new ImageTirage[0]; }
        public ImageTirage[] GetImageTiragesTemplates(Demandeur demandeur, bool avecImages) { return new ImageTirage[0]; }
        public TemplateZenrotix[] GetTemplatesZenrotix(Demandeur demandeur, bool avecImages) { return new TemplateZenrotix[0]; }
        public Module[] GetOptionsPhotographe(Demandeur demandeur, int id) { return new Module[0]; }
        /// <summary>
        /// A tariff is kept when its TirageId is among the ids: with tariffs for prints 20 and 21
        /// and ids {20}, only 20's come back. A null array makes Array.IndexOf throw.
        /// </summary>
        public Tarif[] GetPrintsTarifs(Demandeur demandeur, int[] tirageIds) { return Tarifs.FindAll(t => Array.IndexOf(tirageIds, t.TirageId) >= 0).ToArray(); }
        public int[] GetDeletablePrints(Demandeur demandeur, int id) { return DeletablePrints.ToArray(); }
        /// <summary>
        /// The incoming Id is overwritten.
        /// </summary>
        public int AddChannel(Demandeur demandeur, Channel channel) { channel.Id = NewId(); Channels.Add(channel); return channel.Id; }
        /// <summary>
        /// Matches on number alone, ignoring photographeId; null when no channel has that number.
        /// </summary>
        public Channel GetChannel(Demandeur demandeur, int photographeId, int numero) { return Channels.Find(c => c.Numero == numero); }
        public int AddPrint(Demandeur demandeur, Tirage tirage) { tirage.Id = NewId(); Tirages.Add(tirage); return tirage.Id; }
        /// <summary>
        /// Succeeds only when exactly one print had that id; the new object replaces it and goes to
        /// the end of the list. With no match, &amp;&amp; stops before Add, so nothing is stored
        /// and false is returned. With two matches, both are removed and none is added.
        /// </summary>
        public bool ModifyPrint(Demandeur demandeur, Tirage tirage) { return Tirages.RemoveAll(t => t.Id == tirage.Id) == 1 && Add(Tirages, tirage); }
        /// <summary>
        /// Every tariff gets a fresh id whatever it arrived with, such as -1, and the objects
        /// passed in are the ones stored.
        /// </summary>
        public bool AddTarifs(Demandeur demandeur, Tarif[] tarifs) { foreach (Tarif t in tarifs) { t.Id = NewId(); Tarifs.Add(t); } return true; }
        /// <summary>
        /// Replaces by id; a tariff whose id is not stored is simply added.
        /// </summary>
        public bool ModifyTarifs(Demandeur demandeur, Tarif[] tarifs) { foreach (Tarif t in tarifs) { Tarifs.RemoveAll(x => x.Id == t.Id); Tarifs.Add(t); } return true; }
        public bool DeleteTarifs(Demandeur demandeur, int[] tarifIds) { Tarifs.RemoveAll(t => Array.IndexOf(tarifIds, t.Id) >= 0); return true; }
        public Dictionary<int, string> GetVignettesMD5(Demandeur demandeur, int[] ids) { return new Dictionary<int, string>(); }
        /// <summary>
        /// Null when the id is not stored.
        /// </summary>
        public Adresse GetAddress(Demandeur demandeur, int id) { return Adresses.Find(a => a.Id == id); }
        public int AddAddress(Demandeur demandeur, Adresse adresse) { adresse.Id = NewId(); Adresses.Add(adresse); return adresse.Id; }
        public int AddConsumer(Demandeur demandeur, Consommateur consommateur) { consommateur.Id = NewId(); Consommateurs.Add(consommateur); return consommateur.Id; }
        /// <summary>
        /// Adds the packs to the stored consumer's balance, so 0 plus 40 gives 40; an unknown
        /// consumer id leaves Find with null and throws. The returned id comes from the shared
        /// counter and names no stored record.
        /// </summary>
        public int AddPack(Demandeur demandeur, int consommateurId, int packs) { Consommateurs.Find(c => c.Id == consommateurId).SoldePacks += packs; return NewId(); }
        /// <summary>
        /// Non-template prints for any photographer id; GetPrintsTemplates returns the template
        /// ones.
        /// </summary>
        public Tirage[] GetPrints(Demandeur demandeur, int photographeId, bool avecImages) { return Tirages.FindAll(t => !t.Template).ToArray(); }
        public Tirage[] GetPrintsTemplates(Demandeur demandeur, int photographeId, bool avecImages) { return Tirages.FindAll(t => t.Template).ToArray(); }
        public AlbumPhotographe[] GetAlbums(Demandeur demandeur, int id) { return new AlbumPhotographe[0]; }
        /// <summary>
        /// Filters by print only; the photographer id is ignored.
        /// </summary>
        public AssociationProduit[] GetAssociationProduitTirage(int tirageId, int photographeId) { return AssociationsTirages.FindAll(a => a.IdProduit == tirageId).ToArray(); }
        public bool SetAssociationProduitTirage(Demandeur demandeur, AssociationProduit[] associationProduits)
        {
            // Each incoming client and print pair first clears what is stored for that pair and is
            // stored again only if Associe is set, so Associe false deletes the link and a
            // repeated pair never doubles.
            foreach (AssociationProduit a in associationProduits)
            {
                AssociationsTirages.RemoveAll(x => x.IdClient == a.IdClient && x.IdProduit == a.IdProduit);
                if (a.Associe) AssociationsTirages.Add(a);
            }
            return true;
        }
        /// <summary>
        /// Accepted and discarded.
        /// </summary>
        public bool SetAssociationAlbum(Demandeur demandeur, AssociationAlbum[] associationAlbums) { return true; }
        public AlbumZenrotix[] GetAlbumsZenrotix(Demandeur demandeur) { return Catalogue.ToArray(); }
        /// <summary>
        /// The range is the catalogue albums whose id is in Gamme, kept in catalogue order.
        /// </summary>
        public AlbumZenrotix[] GetPhotographerAlbumsZenrotix(Demandeur demandeur, int id) { return Catalogue.FindAll(a => Gamme.Contains(a.AlbumZenrotixId)).ToArray(); }
        public Couverture[] GetCouverturesParListe(Demandeur demandeur, int[] ids, bool avecImages) { return new Couverture[0]; }
        public CouleurMatiere[] GetCouleurMatieresParListe(Demandeur demandeur, int[] ids, bool avecImages) { return new CouleurMatiere[0]; }
        /// <summary>
        /// No duplicate check: adding an id already in range stores it twice.
        /// </summary>
        public bool AddPhotographerAlbumZenrotix(Demandeur demandeur, int photographeId, int albumZenrotixId) { Gamme.Add(albumZenrotixId); return true; }
        /// <summary>
        /// An album can leave the range unless ModelesUtilises lists it; with 3 in that list, 3
        /// answers false.
        /// </summary>
        public bool IsDeselectionnableAlbumZenrotix(Demandeur demandeur, int photographeId, int albumZenrotixId) { return !ModelesUtilises.Contains(albumZenrotixId); }
        /// <summary>
        /// Removes one occurrence; false when the id is not in range.
        /// </summary>
        public bool DeletePhotographerAlbumZenrotix(Demandeur demandeur, int photographeId, int albumZenrotixId) { return Gamme.Remove(albumZenrotixId); }
        public int AddAssistantActivation(Demandeur demandeur, int assistantId, string libelle, int nombre)
        {
            // Adds one entry per code: assistant 9, label "Salon" and a count of 3 give three
            // "9/Salon"; a count of zero or less adds nothing and is returned as given.
            for (int i = 0; i < nombre; i++) Codes.Add(assistantId + "/" + libelle);
            return nombre;
        }

        /// <summary>
        /// Lets the add run as the right operand of &amp;&amp; in ModifyPrint, so it happens only
        /// after a successful removal.
        /// </summary>
        private static bool Add<T>(List<T> list, T item) { list.Add(item); return true; }

        /// <summary>Hosts a new double on a free local port; returns the client of 005 bound to it</summary>
        public static ServiceHost Host(CatalogueService service, out NorroVelServiceClient client)
        {
            // Port 0 makes the OS choose a free loopback port; stopping the listener leaves it
            // free for the host.
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            string address = "http://localhost:" + port + "/NorroVelService.svc";
            // Passing an instance needs InstanceContextMode.Single, which the class declares; the
            // caller keeps that same instance to seed and inspect.
            ServiceHost host = new ServiceHost(service, new Uri(address));
            host.AddServiceEndpoint(typeof(ICatalogueService), new BasicHttpBinding(), "");
            host.Open();
            // Both ends use a default BasicHttpBinding, so their settings agree.
            client = new NorroVelServiceClient(new BasicHttpBinding(), new EndpointAddress(address));
            // as NorroVel.exe.config does: calls from a window's thread don't wait for that thread
            client.Endpoint.Behaviors.Add(new global::NorroVel.ServiceCallContextBehavior());
            // The caller owns the host and must close it; the client comes back through the out
            // parameter.
            return host;
        }
    }
}
