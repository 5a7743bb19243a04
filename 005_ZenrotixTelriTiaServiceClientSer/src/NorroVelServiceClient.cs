// Proxy of the NorroVel back-end service (NorroVelService.svc, BasicHttpBinding, endpoint "ZenrotixEndPoints"),
// in the form svcutil gives. The operations are those that NorroVel, Zenrotix.Drawing and TelriTia call.
namespace Zenrotix.TelriTia.ServiceClient.Service {

    /// <summary>
    /// Declares the WCF contract that the client below speaks. Namespace sets the XML namespace of
    /// the request and reply elements. ConfigurationName is the contract name that an endpoint
    /// entry in the application configuration must give, as "Service.IHPTLabService", so that entry
    /// is picked up. Changing either string without the same change on the service or in the
    /// configuration stops the messages from matching. The interface has no members of its own
    /// beyond these operations.
    /// </summary>
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://tempuri.org/", ConfigurationName="Service.IHPTLabService")]
    public interface IHPTLabService {

        /// <summary>
        /// Each operation carries an explicit Action and ReplyAction, and the service dispatches on
        /// these exact URIs. The operation name still comes from the method name and becomes the
        /// wrapper element of the request body. Renaming AddAddress or its parameters changes the
        /// XML on the wire even though the Action stays fixed. The int result is whatever the
        /// service writes back. The Adresse argument is serialized out and is not written back, so
        /// a value the service assigns is only visible through the return.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/AddAddress", ReplyAction="http://tempuri.org/IHPTLabService/AddAddressResponse")]
        int AddAddress(Demandeur demandeur, Adresse adresse);

        /// <summary>
        /// The AlbumPhotographe argument is sent as a serialized copy. The int the service returns
        /// is the only channel back to the caller. Anything the service changes on its side does
        /// not appear on the local object afterwards.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/AddAlbum", ReplyAction="http://tempuri.org/IHPTLabService/AddAlbumResponse")]
        int AddAlbum(Demandeur demandeur, AlbumPhotographe albumPhotographe);

        /// <summary>
        /// Parameter order matters as well as parameter names. The message formatter writes and
        /// reads the parts in declaration order, so swapping demandeur and prixAlbum here would
        /// change the body layout the service expects.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/AddAlbumTarif", ReplyAction="http://tempuri.org/IHPTLabService/AddAlbumTarifResponse")]
        int AddAlbumTarif(Demandeur demandeur, PrixAlbum prixAlbum);

        /// <summary>
        /// The whole PrixAlbum array goes in one message and gets one bool back, so the caller
        /// learns nothing per element from the proxy. A large array counts against the binding's
        /// message size quota as a single request. A null array is sent as a nil element, while an
        /// empty array is sent as an empty element. The service can tell these two apart.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/AddAlbumsTarifs", ReplyAction="http://tempuri.org/IHPTLabService/AddAlbumsTarifsResponse")]
        bool AddAlbumsTarifs(Demandeur demandeur, PrixAlbum[] prixAlbums);

        /// <summary>
        /// Like the other Add operations returning int, this waits for the service's reply before
        /// returning. If the call times out, the caller cannot tell from the exception whether the
        /// service already processed the request. Repeating the call may therefore act twice.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/AddAssistant", ReplyAction="http://tempuri.org/IHPTLabService/AddAssistantResponse")]
        int AddAssistant(Demandeur demandeur, Assistant assistant);

        /// <summary>
        /// Takes a list of album ids and a single assistant id in one request. The ids are sent as
        /// they stand, and the proxy does no deduplication or validation. Duplicates or unknown ids
        /// are left to the service.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/AddAssistantAlbum", ReplyAction="http://tempuri.org/IHPTLabService/AddAssistantAlbumResponse")]
        bool AddAssistantAlbum(Demandeur demandeur, int[] albumIds, int assistantId);

        /// <summary>
        /// Carries the id list, a separate default id and the assistant id as three distinct
        /// message parts. The proxy does not check whether tirageDefautId also appears in
        /// tirageIds.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/AddAssistantPrint", ReplyAction="http://tempuri.org/IHPTLabService/AddAssistantPrintResponse")]
        bool AddAssistantPrint(Demandeur demandeur, int[] tirageIds, int tirageDefautId, int assistantId);

        /// <summary>
        /// The parameter type Channel is a data contract from this namespace. It is not the
        /// ClientBase.Channel property the client uses to forward calls, even though the names
        /// collide inside the client class.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/AddChannel", ReplyAction="http://tempuri.org/IHPTLabService/AddChannelResponse")]
        int AddChannel(Demandeur demandeur, Channel channel);

        /// <summary>
        /// Sends the activation key string, the Consommateur and two Adresse objects together in
        /// one request. Either address may be passed as null, which serializes as a nil element.
        /// What the service does with a nil address is decided on its side.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/AddConsumerByCodeAssistantCD", ReplyAction="http://tempuri.org/IHPTLabService/AddConsumerByCodeAssistantCDResponse")]
        int AddConsumerByCodeAssistantCD(Demandeur demandeur, string clefActivation, Consommateur consommateur, Adresse adresseCourante, Adresse adresseFacturation);

        /// <summary>
        /// Returns void but is still a request-reply operation, because IsOneWay is not set. The
        /// call blocks until the service replies, and a fault on the service side surfaces here as
        /// an exception. A caller using this inside its own error handling should expect that it
        /// can itself throw.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/AddErrorLogInfo", ReplyAction="http://tempuri.org/IHPTLabService/AddErrorLogInfoResponse")]
        void AddErrorLogInfo(Demandeur demandeur, string modulename, string version, string message, string stackTrace, int level);

        /// <summary>
        /// The MessagePhotographe is serialized into the request, and the result comes back as an
        /// int. As with every operation in this contract, the call runs synchronously on the
        /// caller's thread.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/AddMessage", ReplyAction="http://tempuri.org/IHPTLabService/AddMessageResponse")]
        int AddMessage(Demandeur demandeur, MessagePhotographe messagePhotographe);

        /// <summary>
        /// The reply is a CommandeAlbum deserialized from the response, so it is a new object and
        /// not the commandeAlbum instance passed in. Callers must use the returned instance to see
        /// values the service set. The order lines and page arrays go in the same request message,
        /// so their combined size is bounded by the binding's quotas.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/AddOrderAlbum", ReplyAction="http://tempuri.org/IHPTLabService/AddOrderAlbumResponse")]
        CommandeAlbum AddOrderAlbum(Demandeur demandeur, CommandeAlbum commandeAlbum, LigneDeCommande[] ligneDeCommandes, CommandeAlbumPage[] commandeAlbumPages);

        /// <summary>
        /// Returns a fresh CommandeTemplate read from the reply. The ligneDeCommandes array is sent
        /// along in the same message, and nothing in the caller's array is updated by the call.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/AddOrderTemplate", ReplyAction="http://tempuri.org/IHPTLabService/AddOrderTemplateResponse")]
        CommandeTemplate AddOrderTemplate(Demandeur demandeur, CommandeTemplate commandeTemplate, LigneDeCommande[] ligneDeCommandes);

        /// <summary>
        /// Both arguments after demandeur are plain ints sent as they are. The proxy puts no range
        /// on packs, so zero or negative counts reach the service unchanged.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/AddPack", ReplyAction="http://tempuri.org/IHPTLabService/AddPackResponse")]
        int AddPack(Demandeur demandeur, int consommateurId, int packs);

        /// <summary>
        /// The photographeId and the GroupeProduitPhotographe array travel as separate parts. Each
        /// element's nested enum values must be members the data contract knows, or serialization
        /// fails on the client before anything is sent.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/AddPhotographerProductGroups", ReplyAction="http://tempuri.org/IHPTLabService/AddPhotographerProductGroupsResponse")]
        bool AddPhotographerProductGroups(Demandeur demandeur, int photographeId, GroupeProduitPhotographe[] groupeProduitPhotographes);

        /// <summary>
        /// The Tirage object is written into the request by the data contract serializer. Only the
        /// int in the reply returns to the caller.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/AddPrint", ReplyAction="http://tempuri.org/IHPTLabService/AddPrintResponse")]
        int AddPrint(Demandeur demandeur, Tirage tirage);

        /// <summary>
        /// A single-Tarif variant of AddTarifs below. The result is an int here, while the batch
        /// form returns only a bool.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/AddTarif", ReplyAction="http://tempuri.org/IHPTLabService/AddTarifResponse")]
        int AddTarif(Demandeur demandeur, Tarif tarif);

        /// <summary>
        /// Sends every Tarif in one message and receives one bool. For per-item results the
        /// single-item operation gives back an int for each call, at the cost of one round trip per
        /// item.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/AddTarifs", ReplyAction="http://tempuri.org/IHPTLabService/AddTarifsResponse")]
        bool AddTarifs(Demandeur demandeur, Tarif[] tarifs);

        /// <summary>
        /// A read-style call that takes an id and returns a bool. The proxy caches nothing, so each
        /// call is a fresh round trip to the service.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/BorneActiveCheck", ReplyAction="http://tempuri.org/IHPTLabService/BorneActiveCheckResponse")]
        bool BorneActiveCheck(Demandeur demandeur, int id);

        /// <summary>
        /// Returns void, so the caller only learns of a failure through an exception raised from a
        /// fault or communication error. The sibling Delete operations that return bool report
        /// their outcome in the reply instead.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/DeleteAddress", ReplyAction="http://tempuri.org/IHPTLabService/DeleteAddressResponse")]
        void DeleteAddress(Demandeur demandeur, int id);

        /// <summary>
        /// Returns the service's bool for the given id. An id unknown to the service reaches it
        /// unchanged, and how that is reported depends on the service.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/DeleteAlbum", ReplyAction="http://tempuri.org/IHPTLabService/DeleteAlbumResponse")]
        bool DeleteAlbum(Demandeur demandeur, int id);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/DeleteAlbumTarif", ReplyAction="http://tempuri.org/IHPTLabService/DeleteAlbumTarifResponse")]
        bool DeleteAlbumTarif(Demandeur demandeur, int id);

        /// <summary>
        /// Takes an array of ids in a single message and returns one bool for the whole batch.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/DeleteAlbumsTarifs", ReplyAction="http://tempuri.org/IHPTLabService/DeleteAlbumsTarifsResponse")]
        bool DeleteAlbumsTarifs(Demandeur demandeur, int[] ids);

        /// <summary>
        /// Same shape as the other DeleteAll operations. One id goes in and one bool comes back,
        /// with no list of what was removed.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/DeleteAllAssistantAlbum", ReplyAction="http://tempuri.org/IHPTLabService/DeleteAllAssistantAlbumResponse")]
        bool DeleteAllAssistantAlbum(Demandeur demandeur, int id);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/DeleteAllAssistantPrint", ReplyAction="http://tempuri.org/IHPTLabService/DeleteAllAssistantPrintResponse")]
        bool DeleteAllAssistantPrint(Demandeur demandeur, int id);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/DeleteAllAssistantTemplate", ReplyAction="http://tempuri.org/IHPTLabService/DeleteAllAssistantTemplateResponse")]
        bool DeleteAllAssistantTemplate(Demandeur demandeur, int id);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/DeleteAssistant", ReplyAction="http://tempuri.org/IHPTLabService/DeleteAssistantResponse")]
        bool DeleteAssistant(Demandeur demandeur, int id);

        /// <summary>
        /// The id is sent as an int. Ids produced by AddAssistantActivation further down are ints
        /// of the same kind.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/DeleteAssistantActivation", ReplyAction="http://tempuri.org/IHPTLabService/DeleteAssistantActivationResponse")]
        bool DeleteAssistantActivation(Demandeur demandeur, int id);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/DeleteChannel", ReplyAction="http://tempuri.org/IHPTLabService/DeleteChannelResponse")]
        bool DeleteChannel(Demandeur demandeur, int id);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/DeleteConsumer", ReplyAction="http://tempuri.org/IHPTLabService/DeleteConsumerResponse")]
        bool DeleteConsumer(Demandeur demandeur, int id);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/DeletePack", ReplyAction="http://tempuri.org/IHPTLabService/DeletePackResponse")]
        bool DeletePack(Demandeur demandeur, int id);

        /// <summary>
        /// Takes two ids that are sent as separate message parts. Swapping photographeId and
        /// albumZenrotixId compiles fine but sends each value under the other's element name.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/DeletePhotographerAlbumZenrotix", ReplyAction="http://tempuri.org/IHPTLabService/DeletePhotographerAlbumZenrotixResponse")]
        bool DeletePhotographerAlbumZenrotix(Demandeur demandeur, int photographeId, int albumZenrotixId);

        /// <summary>
        /// The TypeGroupe value is serialized by enum member name. Casting an int that is not a
        /// defined member into this parameter makes serialization throw on the client side.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/DeletePhotographerProductGroups", ReplyAction="http://tempuri.org/IHPTLabService/DeletePhotographerProductGroupsResponse")]
        bool DeletePhotographerProductGroups(Demandeur demandeur, int photographeId, GroupeProduitPhotographe.TypeGroupe typeGrp);

        /// <summary>
        /// Also a void request-reply call. It completes only once the service has replied.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/DeletePrint", ReplyAction="http://tempuri.org/IHPTLabService/DeletePrintResponse")]
        void DeletePrint(Demandeur demandeur, int id);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/DeletePrintGroup", ReplyAction="http://tempuri.org/IHPTLabService/DeletePrintGroupResponse")]
        bool DeletePrintGroup(Demandeur demandeur, int id);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/DeleteTarif", ReplyAction="http://tempuri.org/IHPTLabService/DeleteTarifResponse")]
        bool DeleteTarif(Demandeur demandeur, int id);

        /// <summary>
        /// The batch counterpart of DeleteTarif. It has one message and one bool result, so a
        /// partial outcome cannot be seen through this proxy.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/DeleteTarifs", ReplyAction="http://tempuri.org/IHPTLabService/DeleteTarifsResponse")]
        bool DeleteTarifs(Demandeur demandeur, int[] tarifIds);

        /// <summary>
        /// Returns a new int from the service for the duplicated item. The proxy does nothing
        /// further with it.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/DuplicatePrint", ReplyAction="http://tempuri.org/IHPTLabService/DuplicatePrintResponse")]
        int DuplicatePrint(Demandeur demandeur, int id);

        /// <summary>
        /// The login string is sent as given, including case and surrounding spaces. A null login
        /// serializes as a nil element.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/ExistLogin", ReplyAction="http://tempuri.org/IHPTLabService/ExistLoginResponse")]
        bool ExistLogin(Demandeur demandeur, string login);

        /// <summary>
        /// Returns an Adresse deserialized from the reply, or null if the service sends a nil
        /// element. Callers should handle null.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetAddress", ReplyAction="http://tempuri.org/IHPTLabService/GetAddressResponse")]
        Adresse GetAddress(Demandeur demandeur, int id);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetAddressFacturationOuDomicile", ReplyAction="http://tempuri.org/IHPTLabService/GetAddressFacturationOuDomicileResponse")]
        Adresse GetAddressFacturationOuDomicile(Demandeur demandeur, int id);

        /// <summary>
        /// Dictionary return values travel as a list of key and value pairs, and a new Dictionary
        /// is built from them on receipt. The keys present are whatever the service sent, so look
        /// entries up with TryGetValue instead of assuming a key exists.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetAddressPhotographesSousTraites", ReplyAction="http://tempuri.org/IHPTLabService/GetAddressPhotographesSousTraitesResponse")]
        System.Collections.Generic.Dictionary<int, Adresse> GetAddressPhotographesSousTraites(Demandeur demandeur, int id);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetAlbum", ReplyAction="http://tempuri.org/IHPTLabService/GetAlbumResponse")]
        AlbumPhotographe GetAlbum(Demandeur demandeur, int id);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetAlbumTarifs", ReplyAction="http://tempuri.org/IHPTLabService/GetAlbumTarifsResponse")]
        PrixAlbum[] GetAlbumTarifs(Demandeur demandeur, int id);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetAlbums", ReplyAction="http://tempuri.org/IHPTLabService/GetAlbumsResponse")]
        AlbumPhotographe[] GetAlbums(Demandeur demandeur, int id);

        /// <summary>
        /// Each dictionary value is itself an int array. Any of those arrays can arrive as null or
        /// empty depending on what the service writes.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetAlbumsIdPhotographesSousTraites", ReplyAction="http://tempuri.org/IHPTLabService/GetAlbumsIdPhotographesSousTraitesResponse")]
        System.Collections.Generic.Dictionary<int, int[]> GetAlbumsIdPhotographesSousTraites(Demandeur demandeur, int id);

        /// <summary>
        /// Takes a list of album ids and returns prices in one reply. The proxy does not promise
        /// that the order of the reply matches the order of the ids.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetAlbumsTarifs", ReplyAction="http://tempuri.org/IHPTLabService/GetAlbumsTarifsResponse")]
        PrixAlbum[] GetAlbumsTarifs(Demandeur demandeur, int[] albumIds);

        /// <summary>
        /// The three bool flags are sent as separate parts, and their combination is interpreted
        /// only by the service. The returned Commande array is deserialized in full before the call
        /// returns, so a large result is held in memory at once.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetAllTypesOrdersToRetrieveForPhotographer", ReplyAction="http://tempuri.org/IHPTLabService/GetAllTypesOrdersToRetrieveForPhotographerResponse")]
        Commande[] GetAllTypesOrdersToRetrieveForPhotographer(Demandeur demandeur, int photographeId, bool cmdLocale, bool optionAlbum, bool optionTemplate);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetAssistantAlbums", ReplyAction="http://tempuri.org/IHPTLabService/GetAssistantAlbumsResponse")]
        AlbumPhotographe[] GetAssistantAlbums(Demandeur demandeur, int id);

        /// <summary>
        /// The avecUtilisations flag is passed through unchanged. Replies requested with it set can
        /// be larger, which counts against the receive quota.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetAssistantCodes", ReplyAction="http://tempuri.org/IHPTLabService/GetAssistantCodesResponse")]
        AssistantActivation[] GetAssistantCodes(Demandeur demandeur, int assistantId, bool avecUtilisations);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetAssistantLibellesCodes", ReplyAction="http://tempuri.org/IHPTLabService/GetAssistantLibellesCodesResponse")]
        string[] GetAssistantLibellesCodes(Demandeur demandeur, int id);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetAssistantPrints", ReplyAction="http://tempuri.org/IHPTLabService/GetAssistantPrintsResponse")]
        Tirage[] GetAssistantPrints(Demandeur demandeur, int id);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetAssistantTemplates", ReplyAction="http://tempuri.org/IHPTLabService/GetAssistantTemplatesResponse")]
        Tirage[] GetAssistantTemplates(Demandeur demandeur, int id);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetAssistants", ReplyAction="http://tempuri.org/IHPTLabService/GetAssistantsResponse")]
        Assistant[] GetAssistants(Demandeur demandeur, int id);

        /// <summary>
        /// One of the few operations without a Demandeur parameter. Only the album id goes into the
        /// request, so nothing identifying the caller is sent in the body.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetAssociationAlbum", ReplyAction="http://tempuri.org/IHPTLabService/GetAssociationAlbumResponse")]
        AssociationAlbum[] GetAssociationAlbum(int albPhotId);

        /// <summary>
        /// Also takes no Demandeur. The request body holds only the two int ids, in the order
        /// tirageId then photographeId.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetAssociationProduitTirage", ReplyAction="http://tempuri.org/IHPTLabService/GetAssociationProduitTirageResponse")]
        AssociationProduit[] GetAssociationProduitTirage(int tirageId, int photographeId);

        /// <summary>
        /// The char parameter is serialized by the data contract serializer as a character code and
        /// not as a string. Client and service therefore compare the same character value.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetBornesParModeComm", ReplyAction="http://tempuri.org/IHPTLabService/GetBornesParModeCommResponse")]
        Consommateur[] GetBornesParModeComm(Demandeur demandeur, int photographeId, char type);

        /// <summary>
        /// Returns a single Channel data contract selected by the two ints. A nil reply arrives as
        /// null.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetChannel", ReplyAction="http://tempuri.org/IHPTLabService/GetChannelResponse")]
        Channel GetChannel(Demandeur demandeur, int photographeId, int numero);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetChannels", ReplyAction="http://tempuri.org/IHPTLabService/GetChannelsResponse")]
        Channel[] GetChannels(Demandeur demandeur, int id);

        /// <summary>
        /// Returns ids only, as an int array. Callers needing the full objects make a further call
        /// such as GetChannels.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetChannelsWithPrints", ReplyAction="http://tempuri.org/IHPTLabService/GetChannelsWithPrintsResponse")]
        int[] GetChannelsWithPrints(Demandeur demandeur, int id);

        /// <summary>
        /// Returns a string that can be null. The proxy does not trim or decode it.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetConditionsGeneralesById", ReplyAction="http://tempuri.org/IHPTLabService/GetConditionsGeneralesByIdResponse")]
        string GetConditionsGeneralesById(Demandeur demandeur, int id);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetConditionsVenteById", ReplyAction="http://tempuri.org/IHPTLabService/GetConditionsVenteByIdResponse")]
        string GetConditionsVenteById(Demandeur demandeur, int id);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetConsumer", ReplyAction="http://tempuri.org/IHPTLabService/GetConsumerResponse")]
        Consommateur GetConsumer(Demandeur demandeur, int id);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetConsumerAlbums", ReplyAction="http://tempuri.org/IHPTLabService/GetConsumerAlbumsResponse")]
        AlbumPhotographe[] GetConsumerAlbums(Demandeur demandeur, int id);

        /// <summary>
        /// Looks up by login string. The reply may be null when the service returns nil, and
        /// callers should check it before use.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetConsumerByLogin", ReplyAction="http://tempuri.org/IHPTLabService/GetConsumerByLoginResponse")]
        Consommateur GetConsumerByLogin(Demandeur demandeur, string login);

        /// <summary>
        /// The nombre argument is sent as is, and the proxy does not cap it. The size of the
        /// returned array is entirely up to the service.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetConsumerLastOrders", ReplyAction="http://tempuri.org/IHPTLabService/GetConsumerLastOrdersResponse")]
        HistoConsoCommande[] GetConsumerLastOrders(Demandeur demandeur, int consommateurId, int nombre);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetConsumerMessages", ReplyAction="http://tempuri.org/IHPTLabService/GetConsumerMessagesResponse")]
        MessagePhotographe[] GetConsumerMessages(Demandeur demandeur, int id);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetConsumerPrints", ReplyAction="http://tempuri.org/IHPTLabService/GetConsumerPrintsResponse")]
        Tirage[] GetConsumerPrints(Demandeur demandeur, int id);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetConsumerShippingAddresses", ReplyAction="http://tempuri.org/IHPTLabService/GetConsumerShippingAddressesResponse")]
        Adresse[] GetConsumerShippingAddresses(Demandeur demandeur, int id);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetConsumerTemplates", ReplyAction="http://tempuri.org/IHPTLabService/GetConsumerTemplatesResponse")]
        Tirage[] GetConsumerTemplates(Demandeur demandeur, int id);

        /// <summary>
        /// Both bool flags are forwarded unchanged. Asking for images or HD content can make the
        /// reply much larger, and a reply that exceeds the binding's maximum received message size
        /// fails with a communication exception instead of being truncated.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetCouleurMatieres", ReplyAction="http://tempuri.org/IHPTLabService/GetCouleurMatieresResponse")]
        CouleurMatiere[] GetCouleurMatieres(Demandeur demandeur, int photographeId, bool avecImages, bool avecHD);

        /// <summary>
        /// Takes the ids to fetch as an array. A null array and an empty array reach the service as
        /// different XML.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetCouleurMatieresParListe", ReplyAction="http://tempuri.org/IHPTLabService/GetCouleurMatieresParListeResponse")]
        CouleurMatiere[] GetCouleurMatieresParListe(Demandeur demandeur, int[] ids, bool avecImages);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetCouverturesParListe", ReplyAction="http://tempuri.org/IHPTLabService/GetCouverturesParListeResponse")]
        Couverture[] GetCouverturesParListe(Demandeur demandeur, int[] ids, bool avecImages);

        /// <summary>
        /// Takes no arguments at all, so the request body is only the empty wrapper element. The
        /// returned DateTime keeps the Kind that the serializer read from the reply, which can be
        /// UTC, local or unspecified, so compare it with local clocks with that in mind.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetDateDB", ReplyAction="http://tempuri.org/IHPTLabService/GetDateDBResponse")]
        System.DateTime GetDateDB();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetDeletablePrints", ReplyAction="http://tempuri.org/IHPTLabService/GetDeletablePrintsResponse")]
        int[] GetDeletablePrints(Demandeur demandeur, int id);

        /// <summary>
        /// Returns an array of a nested enum. If the service sends a member name that this client's
        /// TypeTarif lacks, deserializing the reply throws and the call fails.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetDeletableTypeTarifAlbums", ReplyAction="http://tempuri.org/IHPTLabService/GetDeletableTypeTarifAlbumsResponse")]
        Tarif.TypeTarif[] GetDeletableTypeTarifAlbums(Demandeur demandeur, int id);

        /// <summary>
        /// Width and height are sent as plain ints. No unit or bounds are applied by the proxy.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetFondsAlbumParFamille", ReplyAction="http://tempuri.org/IHPTLabService/GetFondsAlbumParFamilleResponse")]
        FondAlbum[] GetFondsAlbumParFamille(Demandeur demandeur, int famille, int width, int height, bool avecImages);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetFondsAlbumService", ReplyAction="http://tempuri.org/IHPTLabService/GetFondsAlbumServiceResponse")]
        FondAlbum[] GetFondsAlbumService(Demandeur demandeur, int photographeId, bool avecImages, bool avecHD);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetGammeFondsParFamille", ReplyAction="http://tempuri.org/IHPTLabService/GetGammeFondsParFamilleResponse")]
        GammeFond[] GetGammeFondsParFamille(Demandeur demandeur, int familleFondId, int largeur, int hauteur, bool avecImages);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetGammeFondsParFormat", ReplyAction="http://tempuri.org/IHPTLabService/GetGammeFondsParFormatResponse")]
        GammeFond[] GetGammeFondsParFormat(Demandeur demandeur, int width, int height, bool avecImages);

        /// <summary>
        /// Four ints select the result, and the proxy does not validate anneeDepart or moisDepart.
        /// Values outside a calendar range are passed to the service unchanged.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetGrilleCalendrier", ReplyAction="http://tempuri.org/IHPTLabService/GetGrilleCalendrierResponse")]
        TemplateCalendrierImage GetGrilleCalendrier(Demandeur demandeur, int page, int templateCalendrierId, int anneeDepart, int moisDepart);

        /// <summary>
        /// The avecImages flag is the only filter argument besides Demandeur. The reply can be
        /// large when it is true.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetImageTirages", ReplyAction="http://tempuri.org/IHPTLabService/GetImageTiragesResponse")]
        ImageTirage[] GetImageTirages(Demandeur demandeur, bool avecImages);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetImageTiragesTemplates", ReplyAction="http://tempuri.org/IHPTLabService/GetImageTiragesTemplatesResponse")]
        ImageTirage[] GetImageTiragesTemplates(Demandeur demandeur, bool avecImages);

        /// <summary>
        /// The only argument is the Demandeur. The whole list comes back in one reply.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetImprimanteBorneList", ReplyAction="http://tempuri.org/IHPTLabService/GetImprimanteBorneListResponse")]
        ImprimanteBorne[] GetImprimanteBorneList(Demandeur demandeur);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetInfoConsumer", ReplyAction="http://tempuri.org/IHPTLabService/GetInfoConsumerResponse")]
        InfoClient GetInfoConsumer(Demandeur demandeur, int id);

        /// <summary>
        /// The two strings and the char are sent as separate parts, and either string may be null.
        /// The char is serialized as a character code.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetInfoConsumers", ReplyAction="http://tempuri.org/IHPTLabService/GetInfoConsumersResponse")]
        InfoClient[] GetInfoConsumers(Demandeur demandeur, int photographeId, string nomClient, string prenomClient, char typeCons);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetInfoExportConsumers", ReplyAction="http://tempuri.org/IHPTLabService/GetInfoExportConsumersResponse")]
        InfoExportClient[] GetInfoExportConsumers(Demandeur demandeur, int photographeId, int consommateurId, char typeCons);

        /// <summary>
        /// Takes the same arguments as GetInfoConsumers but returns only an int. A caller can size
        /// a result without transferring the records.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetInfoNbConsumers", ReplyAction="http://tempuri.org/IHPTLabService/GetInfoNbConsumersResponse")]
        int GetInfoNbConsumers(Demandeur demandeur, int photographeId, string nomClient, string prenomClient, char typeCons);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetModelesPage", ReplyAction="http://tempuri.org/IHPTLabService/GetModelesPageResponse")]
        ModelePage[] GetModelesPage(Demandeur demandeur, int width, int height);

        /// <summary>
        /// A single int computed by the service from the two page dimensions. The proxy adds no
        /// logic.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetNombreCadresMaximumParFormat", ReplyAction="http://tempuri.org/IHPTLabService/GetNombreCadresMaximumParFormatResponse")]
        int GetNombreCadresMaximumParFormat(Demandeur demandeur, int largeurPage, int hauteurPage);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetOptionsPhotographe", ReplyAction="http://tempuri.org/IHPTLabService/GetOptionsPhotographeResponse")]
        Module[] GetOptionsPhotographe(Demandeur demandeur, int id);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetOrder", ReplyAction="http://tempuri.org/IHPTLabService/GetOrderResponse")]
        Commande GetOrder(Demandeur demandeur, int id);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetOrderAlbum", ReplyAction="http://tempuri.org/IHPTLabService/GetOrderAlbumResponse")]
        CommandeAlbum GetOrderAlbum(Demandeur demandeur, int commandeId, bool avecDetail);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetOrderLines", ReplyAction="http://tempuri.org/IHPTLabService/GetOrderLinesResponse")]
        LigneDeCommande[] GetOrderLines(Demandeur demandeur, int id);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetOrderLinesGrouped", ReplyAction="http://tempuri.org/IHPTLabService/GetOrderLinesGroupedResponse")]
        LigneDeCommande[] GetOrderLinesGrouped(Demandeur demandeur, int id);

        /// <summary>
        /// Takes no Demandeur, only the two ids. The result is a CommandePaymentPayPal read from
        /// the reply, or null on a nil reply.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetOrderPaymentPayPal", ReplyAction="http://tempuri.org/IHPTLabService/GetOrderPaymentPayPalResponse")]
        CommandePaymentPayPal GetOrderPaymentPayPal(int commandeId, int consommateurId);

        /// <summary>
        /// Returns a string array, which may be null or empty. Its element meaning is fixed by the
        /// service.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetOrderStatus", ReplyAction="http://tempuri.org/IHPTLabService/GetOrderStatusResponse")]
        string[] GetOrderStatus(Demandeur demandeur, int id);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetOrderTemplate", ReplyAction="http://tempuri.org/IHPTLabService/GetOrderTemplateResponse")]
        CommandeTemplate GetOrderTemplate(Demandeur demandeur, int commandeId, bool avecDetail);

        /// <summary>
        /// Returns CommandeIdNum records for the given id. The proxy removes nothing itself; it
        /// only reports what the service returns.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetOrdersASupprimerDuFtpPhotographer", ReplyAction="http://tempuri.org/IHPTLabService/GetOrdersASupprimerDuFtpPhotographerResponse")]
        CommandeIdNum[] GetOrdersASupprimerDuFtpPhotographer(Demandeur demandeur, int id);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetPacks", ReplyAction="http://tempuri.org/IHPTLabService/GetPacksResponse")]
        Pack[] GetPacks(Demandeur demandeur, int id);

        /// <summary>
        /// The login string selects the Photographe. No credentials beyond the Demandeur travel
        /// with this call.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetPhotographer", ReplyAction="http://tempuri.org/IHPTLabService/GetPhotographerResponse")]
        Photographe GetPhotographer(Demandeur demandeur, string login);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetPhotographerAlbumsTarifs", ReplyAction="http://tempuri.org/IHPTLabService/GetPhotographerAlbumsTarifsResponse")]
        PrixAlbum[] GetPhotographerAlbumsTarifs(Demandeur demandeur, int id);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetPhotographerAlbumsZenrotix", ReplyAction="http://tempuri.org/IHPTLabService/GetPhotographerAlbumsZenrotixResponse")]
        AlbumZenrotix[] GetPhotographerAlbumsZenrotix(Demandeur demandeur, int id);

        /// <summary>
        /// Sends the activation key string as is. The reply is a Photographe or null.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetPhotographerByCodeAssistantCD", ReplyAction="http://tempuri.org/IHPTLabService/GetPhotographerByCodeAssistantCDResponse")]
        Photographe GetPhotographerByCodeAssistantCD(Demandeur demandeur, string clefActivation);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetPhotographerById", ReplyAction="http://tempuri.org/IHPTLabService/GetPhotographerByIdResponse")]
        Photographe GetPhotographerById(Demandeur demandeur, int id);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetPhotographerConfig", ReplyAction="http://tempuri.org/IHPTLabService/GetPhotographerConfigResponse")]
        PhotographeConfig GetPhotographerConfig(Demandeur demandeur, int id);

        /// <summary>
        /// The md5 argument is sent as a plain string and is not computed or checked here. It only
        /// travels to the service alongside the id.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetPhotographerLogo", ReplyAction="http://tempuri.org/IHPTLabService/GetPhotographerLogoResponse")]
        Vignette GetPhotographerLogo(Demandeur demandeur, int photographeId, string md5);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetPhotographerMessages", ReplyAction="http://tempuri.org/IHPTLabService/GetPhotographerMessagesResponse")]
        MessagePhotographe[] GetPhotographerMessages(Demandeur demandeur, int id);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetPhotographerPriceList", ReplyAction="http://tempuri.org/IHPTLabService/GetPhotographerPriceListResponse")]
        Vignette GetPhotographerPriceList(Demandeur demandeur, int photographeId, string md5);

        /// <summary>
        /// The TypeGroupe filter must be a defined enum member for the request to serialize.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetPhotographerProductGroups", ReplyAction="http://tempuri.org/IHPTLabService/GetPhotographerProductGroupsResponse")]
        GroupeProduitPhotographe[] GetPhotographerProductGroups(Demandeur demandeur, int photographeId, GroupeProduitPhotographe.TypeGroupe type);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetPhotographersSousTraites", ReplyAction="http://tempuri.org/IHPTLabService/GetPhotographersSousTraitesResponse")]
        Photographe[] GetPhotographersSousTraites(Demandeur demandeur, int id);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetPrintTarifs", ReplyAction="http://tempuri.org/IHPTLabService/GetPrintTarifsResponse")]
        Tarif[] GetPrintTarifs(Demandeur demandeur, int id);

        /// <summary>
        /// Several Get operations share this photographeId plus avecImages shape. Each is a
        /// separate service operation with its own Action, even when the arguments look alike.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetPrints", ReplyAction="http://tempuri.org/IHPTLabService/GetPrintsResponse")]
        Tirage[] GetPrints(Demandeur demandeur, int photographeId, bool avecImages);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetPrintsByOrder", ReplyAction="http://tempuri.org/IHPTLabService/GetPrintsByOrderResponse")]
        Tirage[] GetPrintsByOrder(Demandeur demandeur, int id);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetPrintsService", ReplyAction="http://tempuri.org/IHPTLabService/GetPrintsServiceResponse")]
        Tirage[] GetPrintsService(Demandeur demandeur, int photographeId, bool avecImages);

        /// <summary>
        /// Batch lookup by tirage ids in one request, returning a Tarif array.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetPrintsTarifs", ReplyAction="http://tempuri.org/IHPTLabService/GetPrintsTarifsResponse")]
        Tarif[] GetPrintsTarifs(Demandeur demandeur, int[] tirageIds);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetPrintsTemplates", ReplyAction="http://tempuri.org/IHPTLabService/GetPrintsTemplatesResponse")]
        Tirage[] GetPrintsTemplates(Demandeur demandeur, int photographeId, bool avecImages);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetPrintsTemplatesService", ReplyAction="http://tempuri.org/IHPTLabService/GetPrintsTemplatesServiceResponse")]
        Tirage[] GetPrintsTemplatesService(Demandeur demandeur, int photographeId, bool avecImages);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetPrintsWithoutImprimanteBorne", ReplyAction="http://tempuri.org/IHPTLabService/GetPrintsWithoutImprimanteBorneResponse")]
        Tirage[] GetPrintsWithoutImprimanteBorne(Demandeur demandeur, int photographeId, bool avecImages);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetReliuresParListe", ReplyAction="http://tempuri.org/IHPTLabService/GetReliuresParListeResponse")]
        Reliure[] GetReliuresParListe(Demandeur demandeur, int[] ids, bool avecImages);

        /// <summary>
        /// A single TemplateZenrotix, with or without image data depending on the flag. A nil reply
        /// arrives as null.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetTemplateZenrotix", ReplyAction="http://tempuri.org/IHPTLabService/GetTemplateZenrotixResponse")]
        TemplateZenrotix GetTemplateZenrotix(Demandeur demandeur, int id, bool avecImages);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetTemplatesCalendrier", ReplyAction="http://tempuri.org/IHPTLabService/GetTemplatesCalendrierResponse")]
        TemplateCalendrier[] GetTemplatesCalendrier(Demandeur demandeur);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetTemplatesZenrotix", ReplyAction="http://tempuri.org/IHPTLabService/GetTemplatesZenrotixResponse")]
        TemplateZenrotix[] GetTemplatesZenrotix(Demandeur demandeur, bool avecImages);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetTirage", ReplyAction="http://tempuri.org/IHPTLabService/GetTirageResponse")]
        Tirage GetTirage(Demandeur demandeur, int id);

        /// <summary>
        /// Takes no arguments and returns the service's string unchanged. It needs no Demandeur, so
        /// it can be called before any caller data exists.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetVersion", ReplyAction="http://tempuri.org/IHPTLabService/GetVersionResponse")]
        string GetVersion();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetVignette", ReplyAction="http://tempuri.org/IHPTLabService/GetVignetteResponse")]
        Vignette GetVignette(Demandeur demandeur, int id);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetVignetteDeco", ReplyAction="http://tempuri.org/IHPTLabService/GetVignetteDecoResponse")]
        VignetteDeco GetVignetteDeco(Demandeur demandeur, string nom);

        /// <summary>
        /// Sends an array of names and receives a string-to-string dictionary. Names the service
        /// does not recognize may simply be absent from the keys.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetVignettesDecoMD5", ReplyAction="http://tempuri.org/IHPTLabService/GetVignettesDecoMD5Response")]
        System.Collections.Generic.Dictionary<string, string> GetVignettesDecoMD5(Demandeur demandeur, string[] noms);

        /// <summary>
        /// Sends ids and receives an int-to-string dictionary built from the reply's key and value
        /// pairs.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetVignettesMD5", ReplyAction="http://tempuri.org/IHPTLabService/GetVignettesMD5Response")]
        System.Collections.Generic.Dictionary<int, string> GetVignettesMD5(Demandeur demandeur, int[] ids);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/IsCodeAssistantCDValid", ReplyAction="http://tempuri.org/IHPTLabService/IsCodeAssistantCDValidResponse")]
        bool IsCodeAssistantCDValid(Demandeur demandeur, string clefActivation);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/IsDeletableAlbum", ReplyAction="http://tempuri.org/IHPTLabService/IsDeletableAlbumResponse")]
        bool IsDeletableAlbum(Demandeur demandeur, int id);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/IsDeletablePrintGroup", ReplyAction="http://tempuri.org/IHPTLabService/IsDeletablePrintGroupResponse")]
        bool IsDeletablePrintGroup(Demandeur demandeur, int id);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/IsDeselectionnableAlbumZenrotix", ReplyAction="http://tempuri.org/IHPTLabService/IsDeselectionnableAlbumZenrotixResponse")]
        bool IsDeselectionnableAlbumZenrotix(Demandeur demandeur, int photographeId, int albumZenrotixId);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/IsOrderExist", ReplyAction="http://tempuri.org/IHPTLabService/IsOrderExistResponse")]
        bool IsOrderExist(Demandeur demandeur, int id);

        /// <summary>
        /// The DateTime is written with its Kind: UTC values carry a Z, local values carry an
        /// offset, and unspecified values carry neither. Passing a different Kind for the same
        /// wall-clock time sends different XML.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/IsOrderExistByLocalePath", ReplyAction="http://tempuri.org/IHPTLabService/IsOrderExistByLocalePathResponse")]
        bool IsOrderExistByLocalePath(Demandeur demandeur, string localePath, System.DateTime orderDate);

        /// <summary>
        /// The login and password strings are ordinary body elements of the request. Any protection
        /// of them depends on the binding's transport or message security configuration, not on
        /// this proxy. The bool reply is returned unchanged.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/Login", ReplyAction="http://tempuri.org/IHPTLabService/LoginResponse")]
        bool Login(Demandeur demandeur, string login, string password);

        /// <summary>
        /// Takes an order id and a code string and returns a bool. It pairs in name with
        /// MailJobOkForNorroVel below but makes no call to it.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/MailJobIsWaitingForNorroVel", ReplyAction="http://tempuri.org/IHPTLabService/MailJobIsWaitingForNorroVelResponse")]
        bool MailJobIsWaitingForNorroVel(Demandeur demandeur, int commandeId, string code);

        /// <summary>
        /// A void request-reply call. An error appears only as an exception.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/MailJobOkForNorroVel", ReplyAction="http://tempuri.org/IHPTLabService/MailJobOkForNorroVelResponse")]
        void MailJobOkForNorroVel(Demandeur demandeur, int commandeId, string code);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/ModifyAddress", ReplyAction="http://tempuri.org/IHPTLabService/ModifyAddressResponse")]
        bool ModifyAddress(Demandeur demandeur, Adresse adresse);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/ModifyAlbum", ReplyAction="http://tempuri.org/IHPTLabService/ModifyAlbumResponse")]
        bool ModifyAlbum(Demandeur demandeur, AlbumPhotographe albumPhotographe);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/ModifyAlbumTarif", ReplyAction="http://tempuri.org/IHPTLabService/ModifyAlbumTarifResponse")]
        bool ModifyAlbumTarif(Demandeur demandeur, PrixAlbum prixAlbum);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/ModifyAlbumTarifs", ReplyAction="http://tempuri.org/IHPTLabService/ModifyAlbumTarifsResponse")]
        bool ModifyAlbumTarifs(Demandeur demandeur, PrixAlbum[] prixAlbums);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/ModifyAssistant", ReplyAction="http://tempuri.org/IHPTLabService/ModifyAssistantResponse")]
        bool ModifyAssistant(Demandeur demandeur, Assistant assistant);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/ModifyChannel", ReplyAction="http://tempuri.org/IHPTLabService/ModifyChannelResponse")]
        bool ModifyChannel(Demandeur demandeur, Channel channel);

        /// <summary>
        /// Returns void. The Consommateur is sent as a full serialized copy, and nothing is
        /// returned to confirm the change.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/ModifyConsumer", ReplyAction="http://tempuri.org/IHPTLabService/ModifyConsumerResponse")]
        void ModifyConsumer(Demandeur demandeur, Consommateur consommateur);

        /// <summary>
        /// Sends just the id and a bool flag instead of a whole Consommateur object.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/ModifyConsumerActif", ReplyAction="http://tempuri.org/IHPTLabService/ModifyConsumerActifResponse")]
        void ModifyConsumerActif(Demandeur demandeur, int consommateurId, bool actif);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/ModifyMessage", ReplyAction="http://tempuri.org/IHPTLabService/ModifyMessageResponse")]
        bool ModifyMessage(Demandeur demandeur, MessagePhotographe messagePhotographe);

        /// <summary>
        /// The status is a free string. The proxy does not restrict it to any set of values.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/ModifyOrderAlbumStatus", ReplyAction="http://tempuri.org/IHPTLabService/ModifyOrderAlbumStatusResponse")]
        void ModifyOrderAlbumStatus(Demandeur demandeur, int commandeId, string statut);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/ModifyOrderPaymentStatus", ReplyAction="http://tempuri.org/IHPTLabService/ModifyOrderPaymentStatusResponse")]
        bool ModifyOrderPaymentStatus(Demandeur demandeur, int commandeId, string typeReglement);

        /// <summary>
        /// Note the parameter name cmdId here, where sibling operations use commandeId. The name is
        /// part of the wire format and must match the service as written.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/ModifyOrderPurgeStatus", ReplyAction="http://tempuri.org/IHPTLabService/ModifyOrderPurgeStatusResponse")]
        void ModifyOrderPurgeStatus(Demandeur demandeur, int photographeId, int cmdId, bool purge);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/ModifyOrderStatus", ReplyAction="http://tempuri.org/IHPTLabService/ModifyOrderStatusResponse")]
        bool ModifyOrderStatus(Demandeur demandeur, int commandeId, string statut);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/ModifyOrderTemplateStatus", ReplyAction="http://tempuri.org/IHPTLabService/ModifyOrderTemplateStatusResponse")]
        void ModifyOrderTemplateStatus(Demandeur demandeur, int commandeId, string statut);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/ModifyPhotographer", ReplyAction="http://tempuri.org/IHPTLabService/ModifyPhotographerResponse")]
        bool ModifyPhotographer(Demandeur demandeur, Photographe photographe);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/ModifyPhotographerAddressId", ReplyAction="http://tempuri.org/IHPTLabService/ModifyPhotographerAddressIdResponse")]
        void ModifyPhotographerAddressId(Demandeur demandeur, int photographeId, int adresseId);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/ModifyPhotographerCGId", ReplyAction="http://tempuri.org/IHPTLabService/ModifyPhotographerCGIdResponse")]
        bool ModifyPhotographerCGId(Demandeur demandeur, int photographeId, string conditionsGenerales);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/ModifyPhotographerConditionsVenteId", ReplyAction="http://tempuri.org/IHPTLabService/ModifyPhotographerConditionsVenteIdResponse")]
        bool ModifyPhotographerConditionsVenteId(Demandeur demandeur, int photographeId, string conditionsVente);

        /// <summary>
        /// Sends the payment settings, including identifiant, motDePasse and signature, as plain
        /// string parts of the body. The enum parameter must be a defined TypePaiementEnLigne
        /// member.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/ModifyPhotographerPaymentParameters3", ReplyAction="http://tempuri.org/IHPTLabService/ModifyPhotographerPaymentParameters3Response")]
        bool ModifyPhotographerPaymentParameters3(Demandeur demandeur, int photographeId, Photographe.TypePaiementEnLigne paiementEnLigne, string identifiant, string motDePasse, string signature);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/ModifyPrint", ReplyAction="http://tempuri.org/IHPTLabService/ModifyPrintResponse")]
        bool ModifyPrint(Demandeur demandeur, Tirage tirage);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/ModifyTarif", ReplyAction="http://tempuri.org/IHPTLabService/ModifyTarifResponse")]
        bool ModifyTarif(Demandeur demandeur, Tarif tarif);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/ModifyTarifs", ReplyAction="http://tempuri.org/IHPTLabService/ModifyTarifsResponse")]
        bool ModifyTarifs(Demandeur demandeur, Tarif[] tarifs);

        /// <summary>
        /// Returns a new Commande deserialized from the reply. The argument passed in is not
        /// updated, so use the returned object for values set by the service.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/PasserCommande", ReplyAction="http://tempuri.org/IHPTLabService/PasserCommandeResponse")]
        Commande PasserCommande(Demandeur demandeur, Commande commande, LigneDeCommande[] ligneDeCommandes);

        /// <summary>
        /// The token string is forwarded unchanged in a void request-reply call.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/ResetOrderPaymentPayPal", ReplyAction="http://tempuri.org/IHPTLabService/ResetOrderPaymentPayPalResponse")]
        void ResetOrderPaymentPayPal(Demandeur demandeur, int commandeId, string tokenPayPal);

        /// <summary>
        /// Sends an array of PositionAffichage in one request. The proxy does no sorting or
        /// duplicate checking.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/SetAlbumPositionAffichage", ReplyAction="http://tempuri.org/IHPTLabService/SetAlbumPositionAffichageResponse")]
        void SetAlbumPositionAffichage(Demandeur demandeur, PositionAffichage[] positionAffichages);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/SetAssociationAlbum", ReplyAction="http://tempuri.org/IHPTLabService/SetAssociationAlbumResponse")]
        bool SetAssociationAlbum(Demandeur demandeur, AssociationAlbum[] associationAlbums);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/SetAssociationProduitTirage", ReplyAction="http://tempuri.org/IHPTLabService/SetAssociationProduitTirageResponse")]
        bool SetAssociationProduitTirage(Demandeur demandeur, AssociationProduit[] associationProduits);

        /// <summary>
        /// Five parts travel in one request: an id and four strings. Any of the strings may be null
        /// and is then sent as nil.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/SetOrderPaymentPayPal", ReplyAction="http://tempuri.org/IHPTLabService/SetOrderPaymentPayPalResponse")]
        void SetOrderPaymentPayPal(Demandeur demandeur, int commandeId, string statut, string token, string payerId);

        /// <summary>
        /// Takes a consumer id and a CommandePaymentVAD object and returns one bool.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/SetOrderPaymentVAD", ReplyAction="http://tempuri.org/IHPTLabService/SetOrderPaymentVADResponse")]
        bool SetOrderPaymentVAD(Demandeur demandeur, int consommateurId, CommandePaymentVAD commandePaymentVAD);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/SetPhotographerConfig", ReplyAction="http://tempuri.org/IHPTLabService/SetPhotographerConfigResponse")]
        void SetPhotographerConfig(Demandeur demandeur, PhotographeConfig photographeConfig);

        /// <summary>
        /// Sends a Vignette object, which can be large, in a void call. The binding's size quotas
        /// on the service side bound what can be accepted.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/SetPhotographerPriceList", ReplyAction="http://tempuri.org/IHPTLabService/SetPhotographerPriceListResponse")]
        void SetPhotographerPriceList(Demandeur demandeur, int photographeId, Vignette vignette);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/SetTiragePositionAffichage", ReplyAction="http://tempuri.org/IHPTLabService/SetTiragePositionAffichageResponse")]
        void SetTiragePositionAffichage(Demandeur demandeur, PositionAffichage[] positionAffichages);

        /// <summary>
        /// The four arguments after Demandeur go in one request. The MailSubstResult reply is a new
        /// object read from the response.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/SubstMailVariables", ReplyAction="http://tempuri.org/IHPTLabService/SubstMailVariablesResponse")]
        MailSubstResult SubstMailVariables(Demandeur demandeur, string txt, string fmt, MailJob mailJob, string options);
        /// <summary>
        /// Returns an int from the service. This int is the same kind of id that
        /// DeleteAssistantActivation takes.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/AddAssistantActivation", ReplyAction="http://tempuri.org/IHPTLabService/AddAssistantActivationResponse")]
        int AddAssistantActivation(Demandeur demandeur, int assistantId, string libelle, int nombre);

        /// <summary>
        /// Takes only the Demandeur and returns the full AlbumZenrotix array.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/GetAlbumsZenrotix", ReplyAction="http://tempuri.org/IHPTLabService/GetAlbumsZenrotixResponse")]
        AlbumZenrotix[] GetAlbumsZenrotix(Demandeur demandeur);

        /// <summary>
        /// The counterpart of DeletePhotographerAlbumZenrotix, with the same two ids in the same
        /// order.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/AddPhotographerAlbumZenrotix", ReplyAction="http://tempuri.org/IHPTLabService/AddPhotographerAlbumZenrotixResponse")]
        bool AddPhotographerAlbumZenrotix(Demandeur demandeur, int photographeId, int albumZenrotixId);

        /// <summary>
        /// Sends a Consommateur and gets back an int. Unlike AddConsumerByCodeAssistantCD, no
        /// activation key or addresses are part of this request.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHPTLabService/AddConsumer", ReplyAction="http://tempuri.org/IHPTLabService/AddConsumerResponse")]
        int AddConsumer(Demandeur demandeur, Consommateur consommateur);
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class NorroVelServiceClient : System.ServiceModel.ClientBase<IHPTLabService>, IHPTLabService {

        /// <summary>
        /// Builds the client from the endpoint named "ZenrotixEndPoints" in the application
        /// configuration, which must also name this contract's ConfigurationName. If no such
        /// endpoint exists, ClientBase throws InvalidOperationException here, before any call is
        /// made. The channel itself is created and opened lazily on the first access to Channel.
        /// </summary>
        public NorroVelServiceClient() : base("ZenrotixEndPoints") {
        }

        /// <summary>
        /// Builds the client from a binding and address supplied in code, without reading endpoint
        /// configuration. The binding must match the service's binding, including its message
        /// encoding and security, or the first call fails.
        /// </summary>
        public NorroVelServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : base(binding, remoteAddress) {
        }

        /// <summary>
        /// Every method of this class forwards to base.Channel, the typed proxy that ClientBase
        /// creates from the contract. The first such access opens the channel. If a call fails with
        /// a communication or timeout error, the channel becomes Faulted and later calls on this
        /// instance throw. A faulted client should be aborted and replaced, because Close on a
        /// faulted client also throws.
        /// </summary>
        public int AddAddress(Demandeur demandeur, Adresse adresse) {
            // The int is the service's reply value, passed straight through without any check.
            return base.Channel.AddAddress(demandeur, adresse);
        }

        public int AddAlbum(Demandeur demandeur, AlbumPhotographe albumPhotographe) {
            // The call blocks the caller's thread until the reply arrives or the binding's send
            // timeout expires. Running it on a UI thread freezes that thread for the duration.
            return base.Channel.AddAlbum(demandeur, albumPhotographe);
        }

        public int AddAlbumTarif(Demandeur demandeur, PrixAlbum prixAlbum) {
            // A fault reported by the service arrives here as a FaultException thrown from this
            // line. The proxy does not catch it.
            return base.Channel.AddAlbumTarif(demandeur, prixAlbum);
        }

        public bool AddAlbumsTarifs(Demandeur demandeur, PrixAlbum[] prixAlbums) {
            // Forwards the array reference. Serialization happens inside the channel, so changes
            // to the array after the call have no effect on what was sent.
            return base.Channel.AddAlbumsTarifs(demandeur, prixAlbums);
        }

        public int AddAssistant(Demandeur demandeur, Assistant assistant) {
            return base.Channel.AddAssistant(demandeur, assistant);
        }

        public bool AddAssistantAlbum(Demandeur demandeur, int[] albumIds, int assistantId) {
            // Arguments are forwarded in the same order as the interface method. The channel maps
            // them to message parts by the contract's parameter names.
            return base.Channel.AddAssistantAlbum(demandeur, albumIds, assistantId);
        }

        public bool AddAssistantPrint(Demandeur demandeur, int[] tirageIds, int tirageDefautId, int assistantId) {
            // A thin forwarder. Any validation of the id list happens on the service side only.
            return base.Channel.AddAssistantPrint(demandeur, tirageIds, tirageDefautId, assistantId);
        }

        public int AddChannel(Demandeur demandeur, Channel channel) {
            // The base.Channel on this line is ClientBase's property, and the local channel
            // parameter is the Channel data contract being sent.
            return base.Channel.AddChannel(demandeur, channel);
        }

        public int AddConsumerByCodeAssistantCD(Demandeur demandeur, string clefActivation, Consommateur consommateur, Adresse adresseCourante, Adresse adresseFacturation) {
            // Forwards all five arguments, including either address as null if the caller passes
            // null.
            return base.Channel.AddConsumerByCodeAssistantCD(demandeur, clefActivation, consommateur, adresseCourante, adresseFacturation);
        }

        public void AddErrorLogInfo(Demandeur demandeur, string modulename, string version, string message, string stackTrace, int level) {
            // A void forwarder. It still waits for the service's reply message before returning.
            base.Channel.AddErrorLogInfo(demandeur, modulename, version, message, stackTrace, level);
        }

        public int AddMessage(Demandeur demandeur, MessagePhotographe messagePhotographe) {
            return base.Channel.AddMessage(demandeur, messagePhotographe);
        }

        public CommandeAlbum AddOrderAlbum(Demandeur demandeur, CommandeAlbum commandeAlbum, LigneDeCommande[] ligneDeCommandes, CommandeAlbumPage[] commandeAlbumPages) {
            // Returns the CommandeAlbum from the reply. The caller's commandeAlbum is left as it
            // was.
            return base.Channel.AddOrderAlbum(demandeur, commandeAlbum, ligneDeCommandes, commandeAlbumPages);
        }

        public CommandeTemplate AddOrderTemplate(Demandeur demandeur, CommandeTemplate commandeTemplate, LigneDeCommande[] ligneDeCommandes) {
            // Returns the CommandeTemplate read from the reply.
            return base.Channel.AddOrderTemplate(demandeur, commandeTemplate, ligneDeCommandes);
        }

        public int AddPack(Demandeur demandeur, int consommateurId, int packs) {
            // Both ints pass through unchanged.
            return base.Channel.AddPack(demandeur, consommateurId, packs);
        }

        public bool AddPhotographerProductGroups(Demandeur demandeur, int photographeId, GroupeProduitPhotographe[] groupeProduitPhotographes) {
            // The array and its elements are serialized by the channel when this line runs.
            return base.Channel.AddPhotographerProductGroups(demandeur, photographeId, groupeProduitPhotographes);
        }

        public int AddPrint(Demandeur demandeur, Tirage tirage) {
            // The returned int is the only value the service sends back.
            return base.Channel.AddPrint(demandeur, tirage);
        }

        public int AddTarif(Demandeur demandeur, Tarif tarif) {
            return base.Channel.AddTarif(demandeur, tarif);
        }

        public bool AddTarifs(Demandeur demandeur, Tarif[] tarifs) {
            // One bool comes back for the whole array.
            return base.Channel.AddTarifs(demandeur, tarifs);
        }

        public bool BorneActiveCheck(Demandeur demandeur, int id) {
            // No result is cached, so two calls make two round trips.
            return base.Channel.BorneActiveCheck(demandeur, id);
        }

        public void DeleteAddress(Demandeur demandeur, int id) {
            // Void. Completion means the service replied without a fault.
            base.Channel.DeleteAddress(demandeur, id);
        }

        public bool DeleteAlbum(Demandeur demandeur, int id) {
            return base.Channel.DeleteAlbum(demandeur, id);
        }

        public bool DeleteAlbumTarif(Demandeur demandeur, int id) {
            return base.Channel.DeleteAlbumTarif(demandeur, id);
        }

        public bool DeleteAlbumsTarifs(Demandeur demandeur, int[] ids) {
            // The id array is forwarded by reference and serialized during the call.
            return base.Channel.DeleteAlbumsTarifs(demandeur, ids);
        }

        public bool DeleteAllAssistantAlbum(Demandeur demandeur, int id) {
            return base.Channel.DeleteAllAssistantAlbum(demandeur, id);
        }

        public bool DeleteAllAssistantPrint(Demandeur demandeur, int id) {
            return base.Channel.DeleteAllAssistantPrint(demandeur, id);
        }

        public bool DeleteAllAssistantTemplate(Demandeur demandeur, int id) {
            return base.Channel.DeleteAllAssistantTemplate(demandeur, id);
        }

        public bool DeleteAssistant(Demandeur demandeur, int id) {
            return base.Channel.DeleteAssistant(demandeur, id);
        }

        public bool DeleteAssistantActivation(Demandeur demandeur, int id) {
            return base.Channel.DeleteAssistantActivation(demandeur, id);
        }

        public bool DeleteChannel(Demandeur demandeur, int id) {
            return base.Channel.DeleteChannel(demandeur, id);
        }

        public bool DeleteConsumer(Demandeur demandeur, int id) {
            // Forwards the id and returns the service's bool.
            return base.Channel.DeleteConsumer(demandeur, id);
        }

        public bool DeletePack(Demandeur demandeur, int id) {
            return base.Channel.DeletePack(demandeur, id);
        }

        public bool DeletePhotographerAlbumZenrotix(Demandeur demandeur, int photographeId, int albumZenrotixId) {
            // The argument order matches the contract: photographeId, then albumZenrotixId.
            return base.Channel.DeletePhotographerAlbumZenrotix(demandeur, photographeId, albumZenrotixId);
        }

        public bool DeletePhotographerProductGroups(Demandeur demandeur, int photographeId, GroupeProduitPhotographe.TypeGroupe typeGrp) {
            // The enum is serialized by name. An undefined numeric value throws before the request
            // leaves.
            return base.Channel.DeletePhotographerProductGroups(demandeur, photographeId, typeGrp);
        }

        public void DeletePrint(Demandeur demandeur, int id) {
            // Void forwarder. An error appears only as an exception.
            base.Channel.DeletePrint(demandeur, id);
        }

        public bool DeletePrintGroup(Demandeur demandeur, int id) {
            return base.Channel.DeletePrintGroup(demandeur, id);
        }

        public bool DeleteTarif(Demandeur demandeur, int id) {
            return base.Channel.DeleteTarif(demandeur, id);
        }

        public bool DeleteTarifs(Demandeur demandeur, int[] tarifIds) {
            return base.Channel.DeleteTarifs(demandeur, tarifIds);
        }

        public int DuplicatePrint(Demandeur demandeur, int id) {
            // Returns the new int from the service.
            return base.Channel.DuplicatePrint(demandeur, id);
        }

        public bool ExistLogin(Demandeur demandeur, string login) {
            // Forwards the login string as is.
            return base.Channel.ExistLogin(demandeur, login);
        }

        public Adresse GetAddress(Demandeur demandeur, int id) {
            // May return null when the reply carries a nil Adresse.
            return base.Channel.GetAddress(demandeur, id);
        }

        public Adresse GetAddressFacturationOuDomicile(Demandeur demandeur, int id) {
            return base.Channel.GetAddressFacturationOuDomicile(demandeur, id);
        }

        public System.Collections.Generic.Dictionary<int, Adresse> GetAddressPhotographesSousTraites(Demandeur demandeur, int id) {
            // Returns a Dictionary newly built from the reply's pairs.
            return base.Channel.GetAddressPhotographesSousTraites(demandeur, id);
        }

        public AlbumPhotographe GetAlbum(Demandeur demandeur, int id) {
            return base.Channel.GetAlbum(demandeur, id);
        }

        public PrixAlbum[] GetAlbumTarifs(Demandeur demandeur, int id) {
            return base.Channel.GetAlbumTarifs(demandeur, id);
        }

        public AlbumPhotographe[] GetAlbums(Demandeur demandeur, int id) {
            return base.Channel.GetAlbums(demandeur, id);
        }

        public System.Collections.Generic.Dictionary<int, int[]> GetAlbumsIdPhotographesSousTraites(Demandeur demandeur, int id) {
            // Each value in the returned dictionary is an int array that may be null.
            return base.Channel.GetAlbumsIdPhotographesSousTraites(demandeur, id);
        }

        public PrixAlbum[] GetAlbumsTarifs(Demandeur demandeur, int[] albumIds) {
            return base.Channel.GetAlbumsTarifs(demandeur, albumIds);
        }

        public Commande[] GetAllTypesOrdersToRetrieveForPhotographer(Demandeur demandeur, int photographeId, bool cmdLocale, bool optionAlbum, bool optionTemplate) {
            // All three flags pass through unchanged, and the result array is fully deserialized
            // before this returns.
            return base.Channel.GetAllTypesOrdersToRetrieveForPhotographer(demandeur, photographeId, cmdLocale, optionAlbum, optionTemplate);
        }

        public AlbumPhotographe[] GetAssistantAlbums(Demandeur demandeur, int id) {
            return base.Channel.GetAssistantAlbums(demandeur, id);
        }

        public AssistantActivation[] GetAssistantCodes(Demandeur demandeur, int assistantId, bool avecUtilisations) {
            // The flag controls only what the service includes; the proxy itself does not filter.
            return base.Channel.GetAssistantCodes(demandeur, assistantId, avecUtilisations);
        }

        public string[] GetAssistantLibellesCodes(Demandeur demandeur, int id) {
            return base.Channel.GetAssistantLibellesCodes(demandeur, id);
        }

        public Tirage[] GetAssistantPrints(Demandeur demandeur, int id) {
            return base.Channel.GetAssistantPrints(demandeur, id);
        }

        public Tirage[] GetAssistantTemplates(Demandeur demandeur, int id) {
            return base.Channel.GetAssistantTemplates(demandeur, id);
        }

        public Assistant[] GetAssistants(Demandeur demandeur, int id) {
            return base.Channel.GetAssistants(demandeur, id);
        }

        public AssociationAlbum[] GetAssociationAlbum(int albPhotId) {
            // No Demandeur is forwarded here, only the album id.
            return base.Channel.GetAssociationAlbum(albPhotId);
        }

        public AssociationProduit[] GetAssociationProduitTirage(int tirageId, int photographeId) {
            // No Demandeur is forwarded; the two ids pass in contract order.
            return base.Channel.GetAssociationProduitTirage(tirageId, photographeId);
        }

        public Consommateur[] GetBornesParModeComm(Demandeur demandeur, int photographeId, char type) {
            // The char argument travels as a character code.
            return base.Channel.GetBornesParModeComm(demandeur, photographeId, type);
        }

        public Channel GetChannel(Demandeur demandeur, int photographeId, int numero) {
            // The reply may be null.
            return base.Channel.GetChannel(demandeur, photographeId, numero);
        }

        public Channel[] GetChannels(Demandeur demandeur, int id) {
            return base.Channel.GetChannels(demandeur, id);
        }

        public int[] GetChannelsWithPrints(Demandeur demandeur, int id) {
            // Returns ids only.
            return base.Channel.GetChannelsWithPrints(demandeur, id);
        }

        public string GetConditionsGeneralesById(Demandeur demandeur, int id) {
            // The string is returned as received, possibly null.
            return base.Channel.GetConditionsGeneralesById(demandeur, id);
        }

        public string GetConditionsVenteById(Demandeur demandeur, int id) {
            return base.Channel.GetConditionsVenteById(demandeur, id);
        }

        public Consommateur GetConsumer(Demandeur demandeur, int id) {
            return base.Channel.GetConsumer(demandeur, id);
        }

        public AlbumPhotographe[] GetConsumerAlbums(Demandeur demandeur, int id) {
            return base.Channel.GetConsumerAlbums(demandeur, id);
        }

        public Consommateur GetConsumerByLogin(Demandeur demandeur, string login) {
            // The consumer looked up by login may come back null.
            return base.Channel.GetConsumerByLogin(demandeur, login);
        }

        public HistoConsoCommande[] GetConsumerLastOrders(Demandeur demandeur, int consommateurId, int nombre) {
            // The array length is decided by the service, not by nombre alone.
            return base.Channel.GetConsumerLastOrders(demandeur, consommateurId, nombre);
        }

        public MessagePhotographe[] GetConsumerMessages(Demandeur demandeur, int id) {
            return base.Channel.GetConsumerMessages(demandeur, id);
        }

        public Tirage[] GetConsumerPrints(Demandeur demandeur, int id) {
            return base.Channel.GetConsumerPrints(demandeur, id);
        }

        public Adresse[] GetConsumerShippingAddresses(Demandeur demandeur, int id) {
            return base.Channel.GetConsumerShippingAddresses(demandeur, id);
        }

        public Tirage[] GetConsumerTemplates(Demandeur demandeur, int id) {
            return base.Channel.GetConsumerTemplates(demandeur, id);
        }

        public CouleurMatiere[] GetCouleurMatieres(Demandeur demandeur, int photographeId, bool avecImages, bool avecHD) {
            // With images or HD requested, the reply may hit the receive quota and fail as a
            // communication error.
            return base.Channel.GetCouleurMatieres(demandeur, photographeId, avecImages, avecHD);
        }

        public CouleurMatiere[] GetCouleurMatieresParListe(Demandeur demandeur, int[] ids, bool avecImages) {
            // A null ids array is sent as nil, an empty one as an empty element.
            return base.Channel.GetCouleurMatieresParListe(demandeur, ids, avecImages);
        }

        public Couverture[] GetCouverturesParListe(Demandeur demandeur, int[] ids, bool avecImages) {
            return base.Channel.GetCouverturesParListe(demandeur, ids, avecImages);
        }

        public System.DateTime GetDateDB() {
            // Calls the service with an empty request. The DateTime keeps the Kind read from the
            // reply.
            return base.Channel.GetDateDB();
        }

        public int[] GetDeletablePrints(Demandeur demandeur, int id) {
            return base.Channel.GetDeletablePrints(demandeur, id);
        }

        public Tarif.TypeTarif[] GetDeletableTypeTarifAlbums(Demandeur demandeur, int id) {
            // Throws during deserialization if the reply has an enum member this client does not
            // define.
            return base.Channel.GetDeletableTypeTarifAlbums(demandeur, id);
        }

        public FondAlbum[] GetFondsAlbumParFamille(Demandeur demandeur, int famille, int width, int height, bool avecImages) {
            // The dimensions pass through as ints with no unit handling.
            return base.Channel.GetFondsAlbumParFamille(demandeur, famille, width, height, avecImages);
        }

        public FondAlbum[] GetFondsAlbumService(Demandeur demandeur, int photographeId, bool avecImages, bool avecHD) {
            return base.Channel.GetFondsAlbumService(demandeur, photographeId, avecImages, avecHD);
        }

        public GammeFond[] GetGammeFondsParFamille(Demandeur demandeur, int familleFondId, int largeur, int hauteur, bool avecImages) {
            return base.Channel.GetGammeFondsParFamille(demandeur, familleFondId, largeur, hauteur, avecImages);
        }

        public GammeFond[] GetGammeFondsParFormat(Demandeur demandeur, int width, int height, bool avecImages) {
            return base.Channel.GetGammeFondsParFormat(demandeur, width, height, avecImages);
        }

        public TemplateCalendrierImage GetGrilleCalendrier(Demandeur demandeur, int page, int templateCalendrierId, int anneeDepart, int moisDepart) {
            // The calendar arguments are forwarded unchecked.
            return base.Channel.GetGrilleCalendrier(demandeur, page, templateCalendrierId, anneeDepart, moisDepart);
        }

        public ImageTirage[] GetImageTirages(Demandeur demandeur, bool avecImages) {
            // The flag decides whether image data is included and thus how large the reply is.
            return base.Channel.GetImageTirages(demandeur, avecImages);
        }

        public ImageTirage[] GetImageTiragesTemplates(Demandeur demandeur, bool avecImages) {
            return base.Channel.GetImageTiragesTemplates(demandeur, avecImages);
        }

        public ImprimanteBorne[] GetImprimanteBorneList(Demandeur demandeur) {
            return base.Channel.GetImprimanteBorneList(demandeur);
        }

        public InfoClient GetInfoConsumer(Demandeur demandeur, int id) {
            return base.Channel.GetInfoConsumer(demandeur, id);
        }

        public InfoClient[] GetInfoConsumers(Demandeur demandeur, int photographeId, string nomClient, string prenomClient, char typeCons) {
            // The strings may be null and the char travels as a code.
            return base.Channel.GetInfoConsumers(demandeur, photographeId, nomClient, prenomClient, typeCons);
        }

        public InfoExportClient[] GetInfoExportConsumers(Demandeur demandeur, int photographeId, int consommateurId, char typeCons) {
            return base.Channel.GetInfoExportConsumers(demandeur, photographeId, consommateurId, typeCons);
        }

        public int GetInfoNbConsumers(Demandeur demandeur, int photographeId, string nomClient, string prenomClient, char typeCons) {
            // Returns the count as an int.
            return base.Channel.GetInfoNbConsumers(demandeur, photographeId, nomClient, prenomClient, typeCons);
        }

        public ModelePage[] GetModelesPage(Demandeur demandeur, int width, int height) {
            return base.Channel.GetModelesPage(demandeur, width, height);
        }

        public int GetNombreCadresMaximumParFormat(Demandeur demandeur, int largeurPage, int hauteurPage) {
            // A single int computed by the service.
            return base.Channel.GetNombreCadresMaximumParFormat(demandeur, largeurPage, hauteurPage);
        }

        public Module[] GetOptionsPhotographe(Demandeur demandeur, int id) {
            return base.Channel.GetOptionsPhotographe(demandeur, id);
        }

        public Commande GetOrder(Demandeur demandeur, int id) {
            return base.Channel.GetOrder(demandeur, id);
        }

        public CommandeAlbum GetOrderAlbum(Demandeur demandeur, int commandeId, bool avecDetail) {
            // The avecDetail flag passes through. The result is a new CommandeAlbum or null.
            return base.Channel.GetOrderAlbum(demandeur, commandeId, avecDetail);
        }

        public LigneDeCommande[] GetOrderLines(Demandeur demandeur, int id) {
            return base.Channel.GetOrderLines(demandeur, id);
        }

        public LigneDeCommande[] GetOrderLinesGrouped(Demandeur demandeur, int id) {
            return base.Channel.GetOrderLinesGrouped(demandeur, id);
        }

        public CommandePaymentPayPal GetOrderPaymentPayPal(int commandeId, int consommateurId) {
            // Forwards only the two ids, with no Demandeur.
            return base.Channel.GetOrderPaymentPayPal(commandeId, consommateurId);
        }

        public string[] GetOrderStatus(Demandeur demandeur, int id) {
            // Returns the string array unchanged.
            return base.Channel.GetOrderStatus(demandeur, id);
        }

        public CommandeTemplate GetOrderTemplate(Demandeur demandeur, int commandeId, bool avecDetail) {
            // Returns a new CommandeTemplate or null, depending on the reply.
            return base.Channel.GetOrderTemplate(demandeur, commandeId, avecDetail);
        }

        public CommandeIdNum[] GetOrdersASupprimerDuFtpPhotographer(Demandeur demandeur, int id) {
            return base.Channel.GetOrdersASupprimerDuFtpPhotographer(demandeur, id);
        }

        public Pack[] GetPacks(Demandeur demandeur, int id) {
            return base.Channel.GetPacks(demandeur, id);
        }

        public Photographe GetPhotographer(Demandeur demandeur, string login) {
            // Looks up by login, and the reply may be null.
            return base.Channel.GetPhotographer(demandeur, login);
        }

        public PrixAlbum[] GetPhotographerAlbumsTarifs(Demandeur demandeur, int id) {
            return base.Channel.GetPhotographerAlbumsTarifs(demandeur, id);
        }

        public AlbumZenrotix[] GetPhotographerAlbumsZenrotix(Demandeur demandeur, int id) {
            return base.Channel.GetPhotographerAlbumsZenrotix(demandeur, id);
        }

        public Photographe GetPhotographerByCodeAssistantCD(Demandeur demandeur, string clefActivation) {
            // Forwards the activation key unchanged.
            return base.Channel.GetPhotographerByCodeAssistantCD(demandeur, clefActivation);
        }

        public Photographe GetPhotographerById(Demandeur demandeur, int id) {
            return base.Channel.GetPhotographerById(demandeur, id);
        }

        public PhotographeConfig GetPhotographerConfig(Demandeur demandeur, int id) {
            return base.Channel.GetPhotographerConfig(demandeur, id);
        }

        public Vignette GetPhotographerLogo(Demandeur demandeur, int photographeId, string md5) {
            // The md5 string is forwarded and not checked here.
            return base.Channel.GetPhotographerLogo(demandeur, photographeId, md5);
        }

        public MessagePhotographe[] GetPhotographerMessages(Demandeur demandeur, int id) {
            return base.Channel.GetPhotographerMessages(demandeur, id);
        }

        public Vignette GetPhotographerPriceList(Demandeur demandeur, int photographeId, string md5) {
            // Same shape as GetPhotographerLogo, but a distinct operation with its own Action.
            return base.Channel.GetPhotographerPriceList(demandeur, photographeId, md5);
        }

        public GroupeProduitPhotographe[] GetPhotographerProductGroups(Demandeur demandeur, int photographeId, GroupeProduitPhotographe.TypeGroupe type) {
            // The enum filter must be a defined member.
            return base.Channel.GetPhotographerProductGroups(demandeur, photographeId, type);
        }

        public Photographe[] GetPhotographersSousTraites(Demandeur demandeur, int id) {
            return base.Channel.GetPhotographersSousTraites(demandeur, id);
        }

        public Tarif[] GetPrintTarifs(Demandeur demandeur, int id) {
            return base.Channel.GetPrintTarifs(demandeur, id);
        }

        public Tirage[] GetPrints(Demandeur demandeur, int photographeId, bool avecImages) {
            // The image flag passes straight through.
            return base.Channel.GetPrints(demandeur, photographeId, avecImages);
        }

        public Tirage[] GetPrintsByOrder(Demandeur demandeur, int id) {
            return base.Channel.GetPrintsByOrder(demandeur, id);
        }

        public Tirage[] GetPrintsService(Demandeur demandeur, int photographeId, bool avecImages) {
            return base.Channel.GetPrintsService(demandeur, photographeId, avecImages);
        }

        public Tarif[] GetPrintsTarifs(Demandeur demandeur, int[] tirageIds) {
            // A batch lookup in one round trip.
            return base.Channel.GetPrintsTarifs(demandeur, tirageIds);
        }

        public Tirage[] GetPrintsTemplates(Demandeur demandeur, int photographeId, bool avecImages) {
            return base.Channel.GetPrintsTemplates(demandeur, photographeId, avecImages);
        }

        public Tirage[] GetPrintsTemplatesService(Demandeur demandeur, int photographeId, bool avecImages) {
            return base.Channel.GetPrintsTemplatesService(demandeur, photographeId, avecImages);
        }

        public Tirage[] GetPrintsWithoutImprimanteBorne(Demandeur demandeur, int photographeId, bool avecImages) {
            return base.Channel.GetPrintsWithoutImprimanteBorne(demandeur, photographeId, avecImages);
        }

        public Reliure[] GetReliuresParListe(Demandeur demandeur, int[] ids, bool avecImages) {
            // The ids and flag are forwarded, and any images come back inside the single reply.
            return base.Channel.GetReliuresParListe(demandeur, ids, avecImages);
        }

        public TemplateZenrotix GetTemplateZenrotix(Demandeur demandeur, int id, bool avecImages) {
            // A single template, possibly null.
            return base.Channel.GetTemplateZenrotix(demandeur, id, avecImages);
        }

        public TemplateCalendrier[] GetTemplatesCalendrier(Demandeur demandeur) {
            // Only the Demandeur is sent.
            return base.Channel.GetTemplatesCalendrier(demandeur);
        }

        public TemplateZenrotix[] GetTemplatesZenrotix(Demandeur demandeur, bool avecImages) {
            return base.Channel.GetTemplatesZenrotix(demandeur, avecImages);
        }

        public Tirage GetTirage(Demandeur demandeur, int id) {
            return base.Channel.GetTirage(demandeur, id);
        }

        public string GetVersion() {
            // No arguments; returns the service's string.
            return base.Channel.GetVersion();
        }

        public Vignette GetVignette(Demandeur demandeur, int id) {
            return base.Channel.GetVignette(demandeur, id);
        }

        public VignetteDeco GetVignetteDeco(Demandeur demandeur, string nom) {
            // Forwards the name string as given.
            return base.Channel.GetVignetteDeco(demandeur, nom);
        }

        public System.Collections.Generic.Dictionary<string, string> GetVignettesDecoMD5(Demandeur demandeur, string[] noms) {
            // Returns a dictionary built from the reply. Missing names are simply absent.
            return base.Channel.GetVignettesDecoMD5(demandeur, noms);
        }

        public System.Collections.Generic.Dictionary<int, string> GetVignettesMD5(Demandeur demandeur, int[] ids) {
            // Returns an int-keyed dictionary built from the reply.
            return base.Channel.GetVignettesMD5(demandeur, ids);
        }

        public bool IsCodeAssistantCDValid(Demandeur demandeur, string clefActivation) {
            // Forwards the key and returns the service's bool.
            return base.Channel.IsCodeAssistantCDValid(demandeur, clefActivation);
        }

        public bool IsDeletableAlbum(Demandeur demandeur, int id) {
            return base.Channel.IsDeletableAlbum(demandeur, id);
        }

        public bool IsDeletablePrintGroup(Demandeur demandeur, int id) {
            return base.Channel.IsDeletablePrintGroup(demandeur, id);
        }

        public bool IsDeselectionnableAlbumZenrotix(Demandeur demandeur, int photographeId, int albumZenrotixId) {
            return base.Channel.IsDeselectionnableAlbumZenrotix(demandeur, photographeId, albumZenrotixId);
        }

        public bool IsOrderExist(Demandeur demandeur, int id) {
            return base.Channel.IsOrderExist(demandeur, id);
        }

        public bool IsOrderExistByLocalePath(Demandeur demandeur, string localePath, System.DateTime orderDate) {
            // The DateTime's Kind decides how it is written, so equal wall times with different
            // Kinds differ on the wire.
            return base.Channel.IsOrderExistByLocalePath(demandeur, localePath, orderDate);
        }

        public bool Login(Demandeur demandeur, string login, string password) {
            // Forwards login and password as body strings. Their protection comes from the binding
            // alone.
            return base.Channel.Login(demandeur, login, password);
        }

        public bool MailJobIsWaitingForNorroVel(Demandeur demandeur, int commandeId, string code) {
            // Returns the service's bool for the id and code.
            return base.Channel.MailJobIsWaitingForNorroVel(demandeur, commandeId, code);
        }

        public void MailJobOkForNorroVel(Demandeur demandeur, int commandeId, string code) {
            // Void. Completion means the service replied without a fault.
            base.Channel.MailJobOkForNorroVel(demandeur, commandeId, code);
        }

        public bool ModifyAddress(Demandeur demandeur, Adresse adresse) {
            // Sends the Adresse. The local object is not updated from the service.
            return base.Channel.ModifyAddress(demandeur, adresse);
        }

        public bool ModifyAlbum(Demandeur demandeur, AlbumPhotographe albumPhotographe) {
            return base.Channel.ModifyAlbum(demandeur, albumPhotographe);
        }

        public bool ModifyAlbumTarif(Demandeur demandeur, PrixAlbum prixAlbum) {
            return base.Channel.ModifyAlbumTarif(demandeur, prixAlbum);
        }

        public bool ModifyAlbumTarifs(Demandeur demandeur, PrixAlbum[] prixAlbums) {
            return base.Channel.ModifyAlbumTarifs(demandeur, prixAlbums);
        }

        public bool ModifyAssistant(Demandeur demandeur, Assistant assistant) {
            return base.Channel.ModifyAssistant(demandeur, assistant);
        }

        public bool ModifyChannel(Demandeur demandeur, Channel channel) {
            return base.Channel.ModifyChannel(demandeur, channel);
        }

        public void ModifyConsumer(Demandeur demandeur, Consommateur consommateur) {
            // Void. The whole Consommateur is serialized and sent.
            base.Channel.ModifyConsumer(demandeur, consommateur);
        }

        public void ModifyConsumerActif(Demandeur demandeur, int consommateurId, bool actif) {
            // Sends only the id and the flag.
            base.Channel.ModifyConsumerActif(demandeur, consommateurId, actif);
        }

        public bool ModifyMessage(Demandeur demandeur, MessagePhotographe messagePhotographe) {
            return base.Channel.ModifyMessage(demandeur, messagePhotographe);
        }

        public void ModifyOrderAlbumStatus(Demandeur demandeur, int commandeId, string statut) {
            // The status string is forwarded unchecked.
            base.Channel.ModifyOrderAlbumStatus(demandeur, commandeId, statut);
        }

        public bool ModifyOrderPaymentStatus(Demandeur demandeur, int commandeId, string typeReglement) {
            return base.Channel.ModifyOrderPaymentStatus(demandeur, commandeId, typeReglement);
        }

        public void ModifyOrderPurgeStatus(Demandeur demandeur, int photographeId, int cmdId, bool purge) {
            // Forwarded in contract order: photographeId, cmdId, purge.
            base.Channel.ModifyOrderPurgeStatus(demandeur, photographeId, cmdId, purge);
        }

        public bool ModifyOrderStatus(Demandeur demandeur, int commandeId, string statut) {
            // Returns the service's bool for the status change.
            return base.Channel.ModifyOrderStatus(demandeur, commandeId, statut);
        }

        public void ModifyOrderTemplateStatus(Demandeur demandeur, int commandeId, string statut) {
            base.Channel.ModifyOrderTemplateStatus(demandeur, commandeId, statut);
        }

        public bool ModifyPhotographer(Demandeur demandeur, Photographe photographe) {
            return base.Channel.ModifyPhotographer(demandeur, photographe);
        }

        public void ModifyPhotographerAddressId(Demandeur demandeur, int photographeId, int adresseId) {
            // Void. Both ints pass through.
            base.Channel.ModifyPhotographerAddressId(demandeur, photographeId, adresseId);
        }

        public bool ModifyPhotographerCGId(Demandeur demandeur, int photographeId, string conditionsGenerales) {
            return base.Channel.ModifyPhotographerCGId(demandeur, photographeId, conditionsGenerales);
        }

        public bool ModifyPhotographerConditionsVenteId(Demandeur demandeur, int photographeId, string conditionsVente) {
            return base.Channel.ModifyPhotographerConditionsVenteId(demandeur, photographeId, conditionsVente);
        }

        public bool ModifyPhotographerPaymentParameters3(Demandeur demandeur, int photographeId, Photographe.TypePaiementEnLigne paiementEnLigne, string identifiant, string motDePasse, string signature) {
            // Forwards the payment credentials as strings. The enum must be a defined member.
            return base.Channel.ModifyPhotographerPaymentParameters3(demandeur, photographeId, paiementEnLigne, identifiant, motDePasse, signature);
        }

        public bool ModifyPrint(Demandeur demandeur, Tirage tirage) {
            return base.Channel.ModifyPrint(demandeur, tirage);
        }

        public bool ModifyTarif(Demandeur demandeur, Tarif tarif) {
            return base.Channel.ModifyTarif(demandeur, tarif);
        }

        public bool ModifyTarifs(Demandeur demandeur, Tarif[] tarifs) {
            return base.Channel.ModifyTarifs(demandeur, tarifs);
        }

        public Commande PasserCommande(Demandeur demandeur, Commande commande, LigneDeCommande[] ligneDeCommandes) {
            // Returns the Commande from the reply, distinct from the one passed in.
            return base.Channel.PasserCommande(demandeur, commande, ligneDeCommandes);
        }

        public void ResetOrderPaymentPayPal(Demandeur demandeur, int commandeId, string tokenPayPal) {
            // Void forwarder of the token string.
            base.Channel.ResetOrderPaymentPayPal(demandeur, commandeId, tokenPayPal);
        }

        public void SetAlbumPositionAffichage(Demandeur demandeur, PositionAffichage[] positionAffichages) {
            // The array is serialized during the call.
            base.Channel.SetAlbumPositionAffichage(demandeur, positionAffichages);
        }

        public bool SetAssociationAlbum(Demandeur demandeur, AssociationAlbum[] associationAlbums) {
            return base.Channel.SetAssociationAlbum(demandeur, associationAlbums);
        }

        public bool SetAssociationProduitTirage(Demandeur demandeur, AssociationProduit[] associationProduits) {
            return base.Channel.SetAssociationProduitTirage(demandeur, associationProduits);
        }

        public void SetOrderPaymentPayPal(Demandeur demandeur, int commandeId, string statut, string token, string payerId) {
            // The strings may each be null and are then sent as nil.
            base.Channel.SetOrderPaymentPayPal(demandeur, commandeId, statut, token, payerId);
        }

        public bool SetOrderPaymentVAD(Demandeur demandeur, int consommateurId, CommandePaymentVAD commandePaymentVAD) {
            // Returns one bool for the payment object sent.
            return base.Channel.SetOrderPaymentVAD(demandeur, consommateurId, commandePaymentVAD);
        }

        public void SetPhotographerConfig(Demandeur demandeur, PhotographeConfig photographeConfig) {
            // Void. The whole PhotographeConfig is sent.
            base.Channel.SetPhotographerConfig(demandeur, photographeConfig);
        }

        public void SetPhotographerPriceList(Demandeur demandeur, int photographeId, Vignette vignette) {
            // The Vignette can be large and is limited by the quotas of both client and service.
            base.Channel.SetPhotographerPriceList(demandeur, photographeId, vignette);
        }

        public void SetTiragePositionAffichage(Demandeur demandeur, PositionAffichage[] positionAffichages) {
            base.Channel.SetTiragePositionAffichage(demandeur, positionAffichages);
        }

        public MailSubstResult SubstMailVariables(Demandeur demandeur, string txt, string fmt, MailJob mailJob, string options) {
            // Returns a new MailSubstResult read from the reply.
            return base.Channel.SubstMailVariables(demandeur, txt, fmt, mailJob, options);
        }

        public int AddAssistantActivation(Demandeur demandeur, int assistantId, string libelle, int nombre) {
            // Returns the int that DeleteAssistantActivation accepts.
            return base.Channel.AddAssistantActivation(demandeur, assistantId, libelle, nombre);
        }

        public AlbumZenrotix[] GetAlbumsZenrotix(Demandeur demandeur) {
            // Returns the full array from one reply.
            return base.Channel.GetAlbumsZenrotix(demandeur);
        }

        public bool AddPhotographerAlbumZenrotix(Demandeur demandeur, int photographeId, int albumZenrotixId) {
            // Forwards the two ids in contract order.
            return base.Channel.AddPhotographerAlbumZenrotix(demandeur, photographeId, albumZenrotixId);
        }

        public int AddConsumer(Demandeur demandeur, Consommateur consommateur) {
            // Returns the int from the service. The Consommateur passed in is not updated.
            return base.Channel.AddConsumer(demandeur, consommateur);
        }
    }
}
