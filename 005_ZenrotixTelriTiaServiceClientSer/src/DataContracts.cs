// Data contracts of the NorroVel service (Zenrotix.Data).
namespace Zenrotix.TelriTia.ServiceClient.Service {
    using System.Runtime.Serialization;

    [System.Serializable]
    [DataContract(Name="Demandeur", Namespace="http://schemas.datacontract.org/2004/07/Zenrotix.Data")]
    public partial class Demandeur : object, IExtensibleDataObject {
        /// <summary>
        /// Implementing IExtensibleDataObject lets DataContractSerializer keep XML elements it has
        /// no member for in ExtensionData, and write them back out when the same object is
        /// serialized again. The field-targeted NonSerialized excludes the backing field from
        /// [Serializable]-based formatters. Those formatters only affect this object, not the
        /// DataContract wire format.
        /// </summary>
        [field: System.NonSerialized] public ExtensionDataObject ExtensionData { get; set; }
        /// <summary>
        /// Members carry no explicit Order, so DataContractSerializer writes them in alphabetical
        /// order by name. It expects that same order when reading. Renaming a member therefore
        /// changes both its element name and its position on the wire.
        /// </summary>
        [DataMember] public string Login { get; set; }
        [DataMember] public string Password { get; set; }
        /// <summary>
        /// A new Demandeur has TypeDemandeur equal to the enum's zero value, None. None carries
        /// EnumMember, so an object whose profile was never set still serializes without error.
        /// </summary>
        [DataMember] public Profil TypeDemandeur { get; set; }
        [DataMember] public string Version { get; set; }
        /// <summary>
        /// The contract name uses the dotted "Demandeur.Profil" form, so the enum is matched on the
        /// wire by that name in this namespace, not by the CLR nested-type name. Changing Name or
        /// Namespace on this or any other contract here breaks matching with the peer that uses the
        /// same contract.
        /// </summary>
        [DataContract(Name="Demandeur.Profil", Namespace="http://schemas.datacontract.org/2004/07/Zenrotix.Data")]
        public enum Profil {
            /// <summary>
            /// Only members marked EnumMember can be serialized. An integer outside 0 to 4 cast to
            /// Profil makes DataContractSerializer throw when writing.
            /// </summary>
            [EnumMember] None = 0,
            [EnumMember] METIER = 1,
            [EnumMember] Consommateur = 2,
            [EnumMember] BORNE = 3,
            [EnumMember] PPS = 4,
        }
    }

    [System.Serializable]
    [DataContract(Name="Photographe", Namespace="http://schemas.datacontract.org/2004/07/Zenrotix.Data")]
    public partial class Photographe : object, IExtensibleDataObject {
        [field: System.NonSerialized] public ExtensionDataObject ExtensionData { get; set; }
        [DataMember] public int AdresseMagasinId { get; set; }
        [DataMember] public bool CDburnOnKiosk { get; set; }
        [DataMember] public string Email { get; set; }
        /// <summary>
        /// bool? lets three states reach the wire: true, false, and absent or nil. A missing
        /// element leaves it null on read. With the default EmitDefaultValue, a null is written as
        /// an explicit nil element.
        /// </summary>
        [DataMember] public bool? ExpressOn { get; set; }
        [DataMember] public string FacebookAppID { get; set; }
        [DataMember] public string FacebookAppSecret { get; set; }
        /// <summary>
        /// Shipping fees come in two forms: a whole-number count in packs, and a double amount in
        /// FraisDePortEnPrix. The contract ties them together in no way, so both can be set or both
        /// left at 0.
        /// </summary>
        [DataMember] public int FraisDePortEnPacks { get; set; }
        [DataMember] public double FraisDePortEnPrix { get; set; }
        [DataMember] public double FraisDePriseEnCharge { get; set; }
        [DataMember] public bool FraisPriseEnChargeEurosMagasin { get; set; }
        [DataMember] public int Id { get; set; }
        [DataMember] public bool ImpressionBordereauAuto { get; set; }
        [DataMember] public int KioskOrderNaming { get; set; }
        [DataMember] public string LoginFtp { get; set; }
        [DataMember] public string LoginFtpForUpdate { get; set; }
        [DataMember] public string LoginPayPalAPI { get; set; }
        [DataMember] public int MargeSecu { get; set; }
        [DataMember] public double MontantPalierDeLaCommande { get; set; }
        [DataMember] public string Nom { get; set; }
        [DataMember] public double NombreFeuillesParCm { get; set; }
        [DataMember] public string Numero { get; set; }
        [DataMember] public bool OptionPaiementEnLigneDisponible { get; set; }
        [DataMember] public string PasswordForImprimanteBorne { get; set; }
        [DataMember] public string PasswordFtp { get; set; }
        [DataMember] public string PasswordFtpForUpdate { get; set; }
        [DataMember] public string PasswordPayPalAPI { get; set; }
        [DataMember] public string PaymentParam1 { get; set; }
        [DataMember] public string PaymentParam2 { get; set; }
        [DataMember] public string PaymentParam3 { get; set; }
        /// <summary>
        /// The currency is described twice: PhotDevise is a free string and PhotMonnaie is a
        /// Monnaie object with a symbol and its side. Nothing here keeps the two consistent, and
        /// PhotMonnaie may be null.
        /// </summary>
        [DataMember] public string PhotDevise { get; set; }
        [DataMember] public Monnaie PhotMonnaie { get; set; }
        [DataMember] public string PhotTireuseType { get; set; }
        [DataMember] public double PrixCd { get; set; }
        /// <summary>
        /// A nullable price, so "no express price" (null) is distinct from a price of 0.0.
        /// Arithmetic on it yields null when it is null, unless the value is unwrapped first.
        /// </summary>
        [DataMember] public double? PrixExpress { get; set; }
        [DataMember] public double PrixIndex { get; set; }
        [DataMember] public string ProtoFtp { get; set; }
        [DataMember] public string ProtoFtpForUpdate { get; set; }
        [DataMember] public string RaisonSociale { get; set; }
        [DataMember] public int ResolutionDpi { get; set; }
        [DataMember] public bool RetourDesCommandesParPoste { get; set; }
        [DataMember] public bool RetourDesCommandesParPosteObligatoire { get; set; }
        [DataMember] public string ServeurFtpForUpdate { get; set; }
        [DataMember] public string ServeurFtpOrHttp { get; set; }
        [DataMember] public string SignaturePayPalAPI { get; set; }
        /// <summary>
        /// These three wait times are plain ints with no range checks. Zero or negative values pass
        /// through the contract unchanged, and any limit has to be applied by whatever consumes
        /// them.
        /// </summary>
        [DataMember] public int TempsAttenteFusionCommandesAlbumSec { get; set; }
        [DataMember] public int TempsAttenteRapatriementCommandesSec { get; set; }
        [DataMember] public int TempsAttenteSurveillanceCommandesTireuseSec { get; set; }
        /// <summary>
        /// It defaults to Aucun (0) when unset or when the element is missing on read.
        /// </summary>
        [DataMember] public TypePaiementEnLigne TypePaiementADistance { get; set; }
        /// <summary>
        /// Only the five values marked EnumMember exist on the wire. The two unmarked members below
        /// are extra C# names for existing values, not new wire values.
        /// </summary>
        [DataContract(Name="Photographe.TypePaiementEnLigne", Namespace="http://schemas.datacontract.org/2004/07/Zenrotix.Data")]
        public enum TypePaiementEnLigne {
            [EnumMember] Aucun = 0,
            [EnumMember] PayPal = 1,
            [EnumMember] Paybox = 2,
            [EnumMember] VAD = 3,
            [EnumMember] Sherlocks = 4,
            /// <summary>
            /// PayPalExpress has the same numeric value as PayPal, so the two compare equal at
            /// runtime and serialize identically. A switch listing both as separate case labels
            /// does not compile, because the constant values are duplicates.
            /// </summary>
            PayPalExpress = PayPal,
            /// <summary>
            /// Same as above: PaiementVAD equals VAD (3). Enum.ToString on a value that has several
            /// names may return any one of them, so string comparisons against a specific alias
            /// name are not dependable.
            /// </summary>
            PaiementVAD = VAD,
        }
    }

    [System.Serializable]
    [DataContract(Name="Consommateur", Namespace="http://schemas.datacontract.org/2004/07/Zenrotix.Data")]
    public partial class Consommateur : object, IExtensibleDataObject {
        [field: System.NonSerialized] public ExtensionDataObject ExtensionData { get; set; }
        [DataMember] public int AdresseCouranteId { get; set; }
        [DataMember] public int AdresseFacturationId { get; set; }
        [DataMember] public string BorneIP { get; set; }
        /// <summary>
        /// A char defaults to '\0' when unset. DataContractSerializer writes char as its numeric
        /// code rather than as a one-character string.
        /// </summary>
        [DataMember] public char BorneModeCommunication { get; set; }
        [DataMember] public int Civilite { get; set; }
        [DataMember] public int ComiteEntrepriseId { get; set; }
        [DataMember] public bool CompteActif { get; set; }
        [DataMember] public bool CompteComiteEntreprise { get; set; }
        [DataMember] public string Email { get; set; }
        [DataMember] public int Id { get; set; }
        [DataMember] public string Login { get; set; }
        [DataMember] public string Nom { get; set; }
        [DataMember] public string Numero { get; set; }
        [DataMember] public string Password { get; set; }
        [DataMember] public int PhotographeId { get; set; }
        [DataMember] public string Prenom { get; set; }
        [DataMember] public int SoldePacks { get; set; }
        /// <summary>
        /// As with BorneModeCommunication, a single char whose allowed values are not constrained
        /// by this contract.
        /// </summary>
        [DataMember] public char TypeCons { get; set; }
        /// <summary>
        /// This uses the enum nested in Tarif, which many contracts in this namespace share.
        /// Renaming or moving Tarif.TypeTarif touches all of them and their wire contract name
        /// "Tarif.TypeTarif".
        /// </summary>
        [DataMember] public Tarif.TypeTarif TypeTarif { get; set; }
    }

    [System.Serializable]
    [DataContract(Name="Commande", Namespace="http://schemas.datacontract.org/2004/07/Zenrotix.Data")]
    [KnownType(typeof(CommandeAlbum))]
    [KnownType(typeof(CommandeTemplate))]
    public partial class Commande : object, IExtensibleDataObject {
        /// <summary>
        /// The KnownType attributes on this class let a member or parameter declared as Commande
        /// carry a CommandeAlbum or CommandeTemplate instance. The serializer records the actual
        /// type, and the reader rebuilds the subclass. Adding another subclass requires another
        /// KnownType entry, otherwise serializing it where a Commande is expected fails.
        /// </summary>
        [field: System.NonSerialized] public ExtensionDataObject ExtensionData { get; set; }
        [DataMember] public int AdresseLivraisonId { get; set; }
        [DataMember] public bool CmdExpress { get; set; }
        /// <summary>
        /// CmdExpressFrais is nullable while CmdExpress is a plain bool. Nothing in this class
        /// requires a fee to be present when CmdExpress is true, or absent when it is false.
        /// </summary>
        [DataMember] public double? CmdExpressFrais { get; set; }
        [DataMember] public bool CmdForImprimanteBorne { get; set; }
        [DataMember] public bool CmdLocale { get; set; }
        [DataMember] public string CmdLocalePath { get; set; }
        [DataMember] public string CmdNomConso { get; set; }
        [DataMember] public string CmdNumTelConso { get; set; }
        [DataMember] public bool CmdTirCalib { get; set; }
        [DataMember] public string Commentaire { get; set; }
        [DataMember] public int ConsommateurId { get; set; }
        [DataMember] public string ConsommateurNom { get; set; }
        /// <summary>
        /// DateTime members default to DateTime.MinValue when unset or missing on read. The
        /// serializer writes the value with its DateTimeKind, so Local, Utc and Unspecified values
        /// produce different text.
        /// </summary>
        [DataMember] public System.DateTime DateCommande { get; set; }
        [DataMember] public System.DateTime DatePassage { get; set; }
        [DataMember] public double FraisCD { get; set; }
        [DataMember] public double FraisDePort { get; set; }
        /// <summary>
        /// Like Photographe, an order carries shipping cost both as packs (int) and as a price
        /// (double). The contract does not define which one applies.
        /// </summary>
        [DataMember] public int FraisDePortPacks { get; set; }
        [DataMember] public double FraisDePriseEnCharge { get; set; }
        [DataMember] public double FraisIndex { get; set; }
        [DataMember] public int Id { get; set; }
        [DataMember] public bool LivraisonPostale { get; set; }
        [DataMember] public string Numero { get; set; }
        [DataMember] public string NumeroVersion { get; set; }
        [DataMember] public string Reference { get; set; }
        [DataMember] public int SoldePacks { get; set; }
        [DataMember] public string Statut { get; set; }
        /// <summary>
        /// Defaults to Undefined (0), which is serializable. The concrete subclass of an order is
        /// independent of this value; nothing here forces a CommandeAlbum to have Type Album.
        /// </summary>
        [DataMember] public TypeCommande Type { get; set; }
        [DataContract(Name="Commande.TypeCommande", Namespace="http://schemas.datacontract.org/2004/07/Zenrotix.Data")]
        public enum TypeCommande {
            [EnumMember] Undefined = 0,
            [EnumMember] Tirage = 1,
            [EnumMember] Album = 2,
            [EnumMember] Template = 3,
            [EnumMember] TemplateAvecOption = 4,
            /// <summary>
            /// The numbers jump from 4 to 7. Casting 5 or 6 to TypeCommande gives a value that has
            /// no EnumMember, so serializing such an order throws.
            /// </summary>
            [EnumMember] CopieFichiers = 7,
            [EnumMember] MC = 8,
            [EnumMember] NASTiragePapier = 9,
            [EnumMember] NUMERIQUE = 10,
            [EnumMember] IMPRESSION_VIRTUELLE = 11,
            [EnumMember] Consumer = 12,
            [EnumMember] ADN = 13,
            [EnumMember] USB = 14,
            [EnumMember] BORNE = 15,
            [EnumMember] Web = 16,
            [EnumMember] PRODUIT = 17,
            /// <summary>
            /// Inconnu and the lines below only add names. Every alias resolves to one of the
            /// marked values (0, 1, 2 or 3), so parsing any of these names with Enum.Parse yields
            /// that value, and it is serialized under the marked name.
            /// </summary>
            Inconnu = Undefined,
            /// <summary>
            /// Six extra names all equal Tirage (1). Code comparing against PHOTO or PRINTS is
            /// comparing against Tirage itself.
            /// </summary>
            TIRAGE = Tirage, TIRAGES = Tirage, PRINTS = Tirage, Photo = Tirage, PHOTO = Tirage, Image = Tirage,
            ALBUM = Album, PHOTOBOOK = Album, AlbumPhoto = Album,
            /// <summary>
            /// TemplateAvecOption (4) has no aliases. Only the names on this line map to Template
            /// (3).
            /// </summary>
            TEMPLATE = Template, TEMPLATES = Template, ALBUM_TEMPLATE_CLASSIQUE = Template, TemplateCD = Template,
        }
    }

    [System.Serializable]
    [DataContract(Name="CommandeAlbum", Namespace="http://schemas.datacontract.org/2004/07/Zenrotix.Data")]
    public partial class CommandeAlbum : Commande {
        /// <summary>
        /// As a derived contract, the members inherited from Commande are written first, then these
        /// in alphabetical order. The serializer needs both parts present in that sequence when
        /// reading.
        /// </summary>
        [DataMember] public double AlbumPU { get; set; }
        [DataMember] public double AlbumPUPageSupplementaire { get; set; }
        /// <summary>
        /// An array of pages, each holding its own array of frames. A null array and an empty array
        /// are sent differently: nil versus an element with no children.
        /// </summary>
        [DataMember] public CommandeAlbumPage[] AlbumPages { get; set; }
        [DataMember] public int AlbumPhotographeId { get; set; }
        /// <summary>
        /// The unit price and the extra-page price are doubles, and the two quantities are ints. No
        /// total is stored here, so any amount has to be computed from these fields by the caller.
        /// </summary>
        [DataMember] public int AlbumQuantite { get; set; }
        [DataMember] public int AlbumQuantitePagesSupplementaires { get; set; }
        [DataMember] public Tarif.TypeTarif AlbumTypeTarif { get; set; }
        /// <summary>
        /// Channel is declared separately in CommandeAlbum and CommandeTemplate, not on Commande.
        /// Code that holds only a Commande must cast to the subclass to read it.
        /// </summary>
        [DataMember] public int Channel { get; set; }
        [DataMember] public int ChannelCouvertureImprimee { get; set; }
        [DataMember] public double HauteurPage { get; set; }
        [DataMember] public double LargeurPage { get; set; }
        [DataMember] public int MargeInfoTechnique { get; set; }
        [DataMember] public bool RectoVerso { get; set; }
        /// <summary>
        /// Defaults to Undef (0). Only Undef and NVAL are serializable values.
        /// </summary>
        [DataMember] public StatutCommandeAlbum StatutAlbum { get; set; }
        [DataContract(Name="CommandeAlbum.StatutCommandeAlbum", Namespace="http://schemas.datacontract.org/2004/07/Zenrotix.Data")]
        public enum StatutCommandeAlbum {
            [EnumMember] Undef = 0,
            [EnumMember] NVAL = 1,
        }
    }

    [System.Serializable]
    [DataContract(Name="CommandeAlbumPage", Namespace="http://schemas.datacontract.org/2004/07/Zenrotix.Data")]
    public partial class CommandeAlbumPage : object, IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        /// <summary>
        /// This class adds property-change notification, but its auto-properties do not call
        /// RaisePropertyChanged. Listeners hear of a change only when code explicitly raises the
        /// event.
        /// </summary>
        [field: System.NonSerialized] public ExtensionDataObject ExtensionData { get; set; }
        /// <summary>
        /// The event's backing delegate field is marked NonSerialized, so subscribers are not
        /// carried along by [Serializable]-based formatters. DataContractSerializer ignores the
        /// event because it has no DataMember.
        /// </summary>
        [field: System.NonSerialized] public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The null-conditional call does nothing when there are no subscribers. The given name is
        /// passed unchanged into PropertyChangedEventArgs, and a null or empty name is accepted
        /// there.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName)); }
        /// <summary>
        /// The frames of this page. Page number, page id and the owning order id are plain ints,
        /// and no link between them is checked here.
        /// </summary>
        [DataMember] public CommandeAlbumCadre[] Cadres { get; set; }
        [DataMember] public int CommandeId { get; set; }
        [DataMember] public int FondAlbumId { get; set; }
        [DataMember] public int Id { get; set; }
        [DataMember] public int NumeroPage { get; set; }
    }

    [System.Serializable]
    [DataContract(Name="CommandeAlbumCadre", Namespace="http://schemas.datacontract.org/2004/07/Zenrotix.Data")]
    public partial class CommandeAlbumCadre : object, IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        [field: System.NonSerialized] public ExtensionDataObject ExtensionData { get; set; }
        [field: System.NonSerialized] public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Same pattern as in CommandeAlbumPage: the method raises the event, but the setters below
        /// do not invoke it.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName)); }
        /// <summary>
        /// Position, size and rotation are doubles without a unit or range enforced by the
        /// contract. A frame with zero or negative Largeur or Hauteur is still accepted.
        /// </summary>
        [DataMember] public double AngleRotation { get; set; }
        /// <summary>
        /// Refers to an order line by integer id. The object itself is not embedded, so the
        /// receiver must resolve the id.
        /// </summary>
        [DataMember] public int CmdLignId { get; set; }
        [DataMember] public int CommandeAlbumPageId { get; set; }
        [DataMember] public string CouleurLisere { get; set; }
        [DataMember] public double Hauteur { get; set; }
        [DataMember] public int Id { get; set; }
        [DataMember] public double Largeur { get; set; }
        [DataMember] public double LargeurLisere { get; set; }
        [DataMember] public double X { get; set; }
        [DataMember] public double Y { get; set; }
        [DataMember] public bool ZoneTexte { get; set; }
    }

    [System.Serializable]
    [DataContract(Name="CommandeTemplate", Namespace="http://schemas.datacontract.org/2004/07/Zenrotix.Data")]
    public partial class CommandeTemplate : Commande {
        /// <summary>
        /// AnneeDepart and MoisDepart are separate ints rather than a DateTime, so an impossible
        /// month such as 13 passes through the contract unchanged.
        /// </summary>
        [DataMember] public int AnneeDepart { get; set; }
        [DataMember] public int Channel { get; set; }
        [DataMember] public int MoisDepart { get; set; }
        /// <summary>
        /// Template frames are kept flat for the whole order, each one carrying its own NumeroPage.
        /// This differs from album orders, which nest frames inside pages.
        /// </summary>
        [DataMember] public CommandeTemplateCadre[] TemplateCadres { get; set; }
        [DataMember] public int TemplateCalendrierId { get; set; }
        [DataMember] public double TemplateHauteur { get; set; }
        [DataMember] public double TemplateLargeur { get; set; }
        [DataMember] public double TemplatePU { get; set; }
        [DataMember] public int TemplatePictIdRectoHD { get; set; }
        [DataMember] public int TemplatePictIdVersoHD { get; set; }
        [DataMember] public int TemplateQuantite { get; set; }
        /// <summary>
        /// Its own status enum, distinct from StatutCommandeAlbum even though both have the same
        /// two values. The two types cannot be assigned to each other without a cast.
        /// </summary>
        [DataMember] public StatutCommandeTemplate TemplateStatut { get; set; }
        [DataMember] public Tarif.TypeTarif TemplateTypeTarif { get; set; }
        [DataMember] public int TemplateZenrotixId { get; set; }
        [DataMember] public int TirageId { get; set; }
        [DataContract(Name="CommandeTemplate.StatutCommandeTemplate", Namespace="http://schemas.datacontract.org/2004/07/Zenrotix.Data")]
        public enum StatutCommandeTemplate {
            [EnumMember] Undef = 0,
            [EnumMember] NVAL = 1,
        }
    }

    [System.Serializable]
    [DataContract(Name="CommandeTemplateCadre", Namespace="http://schemas.datacontract.org/2004/07/Zenrotix.Data")]
    public partial class CommandeTemplateCadre : object, IExtensibleDataObject {
        /// <summary>
        /// Compared with CommandeAlbumCadre, this frame adds Background, IdFond and NumeroPage. It
        /// also lacks property-change notification.
        /// </summary>
        [field: System.NonSerialized] public ExtensionDataObject ExtensionData { get; set; }
        [DataMember] public double AngleRotation { get; set; }
        [DataMember] public bool Background { get; set; }
        [DataMember] public int CmdLignId { get; set; }
        [DataMember] public string CouleurLisere { get; set; }
        [DataMember] public double Hauteur { get; set; }
        [DataMember] public int Id { get; set; }
        [DataMember] public int IdFond { get; set; }
        [DataMember] public double Largeur { get; set; }
        [DataMember] public double LargeurLisere { get; set; }
        [DataMember] public int NumeroPage { get; set; }
        [DataMember] public double X { get; set; }
        [DataMember] public double Y { get; set; }
        [DataMember] public bool ZoneTexte { get; set; }
    }

    [System.Serializable]
    [DataContract(Name="CommandePaymentVAD", Namespace="http://schemas.datacontract.org/2004/07/Zenrotix.Data")]
    public partial class CommandePaymentVAD : object, IExtensibleDataObject {
        [field: System.NonSerialized] public ExtensionDataObject ExtensionData { get; set; }
        /// <summary>
        /// All card fields are free-form strings. This contract imposes no length or format, so any
        /// validation has to happen before or after transport.
        /// </summary>
        [DataMember] public string CryptogrammeCarte { get; set; }
        [DataMember] public string FinValiditeCarte { get; set; }
        [DataMember] public int Id { get; set; }
        [DataMember] public string NumeroCarte { get; set; }
        [DataMember] public string TypeCarte { get; set; }
    }

    [System.Serializable]
    [DataContract(Name="LigneDeCommande", Namespace="http://schemas.datacontract.org/2004/07/Zenrotix.Data")]
    public partial class LigneDeCommande : object, IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        [field: System.NonSerialized] public ExtensionDataObject ExtensionData { get; set; }
        [field: System.NonSerialized] public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName)); }
        [DataMember] public int Channel { get; set; }
        /// <summary>
        /// CoefficientPrix is decimal while UnitePrix is double. C# has no implicit conversion
        /// between the two, so multiplying them needs an explicit cast, for example
        /// (double)CoefficientPrix * UnitePrix.
        /// </summary>
        [DataMember] public decimal CoefficientPrix { get; set; }
        [DataMember] public int CommandeId { get; set; }
        [DataMember] public int Id { get; set; }
        [DataMember] public string Image { get; set; }
        [DataMember] public string NomFichier { get; set; }
        /// <summary>
        /// Quantite, UnitePacks and UnitePrix are kept per line. With Quantite 3 and UnitePacks 2,
        /// a caller computing the pack cost gets 6, but no such total is stored on the line.
        /// </summary>
        [DataMember] public int Quantite { get; set; }
        /// <summary>
        /// long rather than int, so sizes beyond int.MaxValue (about 2 GB) fit.
        /// </summary>
        [DataMember] public long TailleImage { get; set; }
        [DataMember] public int TirageId { get; set; }
        [DataMember] public int UnitePacks { get; set; }
        [DataMember] public double UnitePrix { get; set; }
    }

    [System.Serializable]
    [DataContract(Name="Tarif", Namespace="http://schemas.datacontract.org/2004/07/Zenrotix.Data")]
    public partial class Tarif : object, IExtensibleDataObject {
        [field: System.NonSerialized] public ExtensionDataObject ExtensionData { get; set; }
        /// <summary>
        /// A price tier carries both a cost in packs and a cost as a double. TypeDeTarif indicates
        /// the kind of tier, and both cost fields are always present on the wire whatever that kind
        /// is.
        /// </summary>
        [DataMember] public int CoutEnPacks { get; set; }
        [DataMember] public double CoutEnPrix { get; set; }
        [DataMember] public int Id { get; set; }
        /// <summary>
        /// The bounds of the quantity range for this tier. Nothing here checks that the minimum
        /// does not exceed the maximum, or whether the bounds are inclusive.
        /// </summary>
        [DataMember] public int QuantiteMaximale { get; set; }
        [DataMember] public int QuantiteMinimale { get; set; }
        [DataMember] public int TirageId { get; set; }
        [DataMember] public TypeTarif TypeDeTarif { get; set; }
        /// <summary>
        /// This enum is shared by Consommateur, the order subclasses, PrixAlbum, AlbumPhotographe
        /// and InfoExportClient, so changes to its members affect the wire form of all of them.
        /// </summary>
        [DataContract(Name="Tarif.TypeTarif", Namespace="http://schemas.datacontract.org/2004/07/Zenrotix.Data")]
        public enum TypeTarif {
            [EnumMember] Undef = 0,
            [EnumMember] Pack = 1,
            [EnumMember] CB = 2,
            [EnumMember] Magasin = 3,
            [EnumMember] PageSupplementaireTarifCB = 4,
            [EnumMember] PageSupplementaireTarifMagasin = 5,
            /// <summary>
            /// Gratuit (6) is the highest serializable value. Only 0 to 6 carry EnumMember, and the
            /// long alias lines below introduce no new numbers.
            /// </summary>
            [EnumMember] Gratuit = 6,
            /// <summary>
            /// Every name on this line equals Undef (0), so the default value of a TypeTarif field
            /// compares equal to each of them.
            /// </summary>
            aucun = Undef, AUTRE = Undef, MOYEN = Undef, TARIF_TEXTE = Undef, TIRAGE_FIGE_PAP_LABO = Undef, ZENROTIX = Undef, HEADER_TARIF = Undef,
            /// <summary>
            /// All of these equal Pack (1). Single-letter names such as F are used here only as
            /// aliases, and Enum.Parse with any of them returns Pack.
            /// </summary>
            EnPacks = Pack, Packs = Pack, PACK = Pack, ENPACKS = Pack, PACKS = Pack, AlbumPack = Pack, PaquetsPhotos = Pack, packs = Pack, pack = Pack, EnPoint = Pack, POINT = Pack, PackPhoto = Pack, AVEC_PACKS = Pack, F = Pack, Kiosque = Pack,
            /// <summary>
            /// All of these equal CB (2). Parsing is case-sensitive by default, so lowercase
            /// monnaie and any differently cased spelling not listed here do not parse.
            /// </summary>
            CarteBancaire = CB, PaiementCarteBancaire = CB, EuroCB = CB, EnEurosParCB = CB, EUROSCB = CB, AlbumCarteDeCredit = CB, EuroCaissierEnCB = CB, monnaie = CB, G = CB, MontantEuros = CB, EcommPhoto = CB, EcommAlb = CB,
            /// <summary>
            /// All of these equal Magasin (3). Both Prix and prix exist because enum names are
            /// case-sensitive. PageSupplementaireTarifCB and PageSupplementaireTarifMagasin have no
            /// aliases.
            /// </summary>
            MAGASIN = Magasin, EuroMagasin = Magasin, EnEurosDansMagasin = Magasin, MontantEurosMagasin = Magasin, AlbumMagasin = Magasin, ComptoirEuros = Magasin, EuroCaissierEnObjet = Magasin, EUROS = Magasin, Prix = Magasin, prix = Magasin, E = Magasin,
        }
    }

    [System.Serializable]
    [DataContract(Name="PrixAlbum", Namespace="http://schemas.datacontract.org/2004/07/Zenrotix.Data")]
    public partial class PrixAlbum : object, IExtensibleDataObject {
        [field: System.NonSerialized] public ExtensionDataObject ExtensionData { get; set; }
        [DataMember] public int AlbumId { get; set; }
        [DataMember] public double Cout { get; set; }
        /// <summary>
        /// One PrixAlbum row holds one tier for one album. EstTarifPageSupplementaire marks rows
        /// that price extra pages, so a full album price list mixes both kinds of row under the
        /// same AlbumId.
        /// </summary>
        [DataMember] public bool EstTarifPageSupplementaire { get; set; }
        [DataMember] public int PrixId { get; set; }
        [DataMember] public int QuantiteMaximale { get; set; }
        [DataMember] public int QuantiteMinimale { get; set; }
        [DataMember] public Tarif.TypeTarif TypeDeTarif { get; set; }
    }

    [System.Serializable]
    [DataContract(Name="AlbumPhotographe", Namespace="http://schemas.datacontract.org/2004/07/Zenrotix.Data")]
    public partial class AlbumPhotographe : AlbumZenrotix {
        /// <summary>
        /// These members follow those of the base contract AlbumZenrotix on the wire. Since the
        /// base is a DataContract, it also takes part in the XML layout.
        /// </summary>
        [DataMember] public int AlbumPhotographeId { get; set; }
        [DataMember] public int Channel { get; set; }
        [DataMember] public int ChannelCouvertureImprimee { get; set; }
        [DataMember] public string CouleurMatierePhotographe { get; set; }
        [DataMember] public string DescriptionAlbumPhotographe { get; set; }
        [DataMember] public string DescriptionReliurePhotographe { get; set; }
        [DataMember] public bool FdpcIgnore { get; set; }
        [DataMember] public int GammeFondId { get; set; }
        [DataMember] public string NomAlbumPhotographe { get; set; }
        /// <summary>
        /// The minimum and maximum page and photo counts are plain ints, and the contract does not
        /// enforce that the minimum is at most the maximum.
        /// </summary>
        [DataMember] public int NombrePagesMaxi { get; set; }
        [DataMember] public int NombrePagesMini { get; set; }
        [DataMember] public int NombrePhotosMaxi { get; set; }
        [DataMember] public int NombrePhotosMini { get; set; }
        [DataMember] public int PhotographeId { get; set; }
        /// <summary>
        /// Nullable, so an album without a display position (null) can be told apart from one
        /// placed at position 0.
        /// </summary>
        [DataMember] public int? PositionAffichage { get; set; }
        [DataMember] public bool RectoVerso { get; set; }
        [DataMember] public string TypeReliurePhotographe { get; set; }
        /// <summary>
        /// An array of the tariff kinds offered for this album. It may be null, empty, or contain
        /// the same value more than once, since nothing here deduplicates it.
        /// </summary>
        [DataMember] public Tarif.TypeTarif[] TypesDeTarif { get; set; }
    }

    [System.Serializable]
    [DataContract(Name="Channel", Namespace="http://schemas.datacontract.org/2004/07/Zenrotix.Data")]
    public partial class Channel : object, IExtensibleDataObject {
        /// <summary>
        /// A standalone contract. The int members named Channel on other classes hold a number, not
        /// an instance of this type.
        /// </summary>
        [field: System.NonSerialized] public ExtensionDataObject ExtensionData { get; set; }
        [DataMember] public int Id { get; set; }
        [DataMember] public int Largeur { get; set; }
        [DataMember] public string Libelle { get; set; }
        [DataMember] public int Longueur { get; set; }
        [DataMember] public bool Marge { get; set; }
        [DataMember] public int Numero { get; set; }
        [DataMember] public int PhotographeId { get; set; }
        /// <summary>
        /// TauxCompression and TauxReduction are doubles without a stated scale. Whether 0.8 or 80
        /// is expected is not fixed by this contract.
        /// </summary>
        [DataMember] public double TauxCompression { get; set; }
        [DataMember] public double TauxReduction { get; set; }
        [DataMember] public string TypePapier { get; set; }
    }

    [System.Serializable]
    [DataContract(Name="Couverture", Namespace="http://schemas.datacontract.org/2004/07/Zenrotix.Data")]
    public partial class Couverture : object, IExtensibleDataObject {
        [field: System.NonSerialized] public ExtensionDataObject ExtensionData { get; set; }
        [DataMember] public int Id { get; set; }
        /// <summary>
        /// Each image is a full Vignette, including its bytes, so one Couverture may carry two
        /// image payloads when both are set.
        /// </summary>
        [DataMember] public Vignette Image { get; set; }
        [DataMember] public Vignette ImageHD { get; set; }
    }

    [System.Serializable]
    [DataContract(Name="Reliure", Namespace="http://schemas.datacontract.org/2004/07/Zenrotix.Data")]
    public partial class Reliure : object, IExtensibleDataObject {
        [field: System.NonSerialized] public ExtensionDataObject ExtensionData { get; set; }
        [DataMember] public int Id { get; set; }
        /// <summary>
        /// A single image, unlike Couverture and CouleurMatiere, which carry two.
        /// </summary>
        [DataMember] public Vignette Image { get; set; }
    }

    [System.Serializable]
    [DataContract(Name="CouleurMatiere", Namespace="http://schemas.datacontract.org/2004/07/Zenrotix.Data")]
    public partial class CouleurMatiere : object, IExtensibleDataObject {
        [field: System.NonSerialized] public ExtensionDataObject ExtensionData { get; set; }
        [DataMember] public int Id { get; set; }
        [DataMember] public Vignette Image { get; set; }
        /// <summary>
        /// A second Vignette, sent in full like the first.
        /// </summary>
        [DataMember] public Vignette ImageCouvHD { get; set; }
    }

    [System.Serializable]
    [DataContract(Name="FondAlbum", Namespace="http://schemas.datacontract.org/2004/07/Zenrotix.Data")]
    public partial class FondAlbum : object, IExtensibleDataObject {
        [field: System.NonSerialized] public ExtensionDataObject ExtensionData { get; set; }
        [DataMember] public string Description { get; set; }
        /// <summary>
        /// Nothing in this contract limits how many FondAlbum objects in a set have FondParDefaut
        /// true.
        /// </summary>
        [DataMember] public bool FondParDefaut { get; set; }
        [DataMember] public int Id { get; set; }
        [DataMember] public Vignette Image { get; set; }
        [DataMember] public Vignette ImageHD { get; set; }
    }

    [System.Serializable]
    [DataContract(Name="GammeFond", Namespace="http://schemas.datacontract.org/2004/07/Zenrotix.Data")]
    public partial class GammeFond : object, IExtensibleDataObject {
        [field: System.NonSerialized] public ExtensionDataObject ExtensionData { get; set; }
        [DataMember] public string Description { get; set; }
        [DataMember] public int FamilleFondId { get; set; }
        /// <summary>
        /// Backgrounds are listed by id only. The FondAlbum objects themselves travel separately
        /// and must be matched by Id.
        /// </summary>
        [DataMember] public int[] FondAlbumIds { get; set; }
        [DataMember] public int Id { get; set; }
        [DataMember] public Vignette Image { get; set; }
        [DataMember] public Vignette ImageVisuAlbum { get; set; }
    }

    [System.Serializable]
    [DataContract(Name="GroupeProduitPhotographe", Namespace="http://schemas.datacontract.org/2004/07/Zenrotix.Data")]
    public partial class GroupeProduitPhotographe : object, IExtensibleDataObject {
        [field: System.NonSerialized] public ExtensionDataObject ExtensionData { get; set; }
        [DataMember] public int NumeroRessource { get; set; }
        [DataMember] public int PositionAffichage { get; set; }
        /// <summary>
        /// Defaults to All (0), which is serializable.
        /// </summary>
        [DataMember] public TypeGroupe Type { get; set; }
        [DataContract(Name="GroupeProduitPhotographe.TypeGroupe", Namespace="http://schemas.datacontract.org/2004/07/Zenrotix.Data")]
        public enum TypeGroupe {
            [EnumMember] All = 0,
            [EnumMember] FORMAT = 1,
            [EnumMember] TYPE_PAPIER = 2,
            [EnumMember] FORMAT_TEMPLATE = 3,
            [EnumMember] TYPE_PAPIER_TEMPLATE = 4,
            /// <summary>
            /// Each of these lines only renames one of the four marked values. Format and FORMAT
            /// are distinct names because C# is case-sensitive, but they are the same value.
            /// </summary>
            Format = FORMAT, FORMAT_TIRAGE = FORMAT, Tirages_Formats = FORMAT, GROUPE_FORMAT = FORMAT,
            TypePapier = TYPE_PAPIER, PAPIER = TYPE_PAPIER, TYPE_PAPIER_TIRAGE = TYPE_PAPIER, Tirages_Papiers = TYPE_PAPIER, GROUPE_TYPE_PAPIER = TYPE_PAPIER,
            Format_Template = FORMAT_TEMPLATE, TEMPLATE_FORMAT = FORMAT_TEMPLATE, Template_Formats = FORMAT_TEMPLATE, GROUPE_FORMAT_TEMPLATE = FORMAT_TEMPLATE,
            TypePapier_Template = TYPE_PAPIER_TEMPLATE, TEMPLATE_TYPE_PAPIER = TYPE_PAPIER_TEMPLATE, Template_Papiers = TYPE_PAPIER_TEMPLATE, GROUPE_TYPE_PAPIER_TEMPLATE = TYPE_PAPIER_TEMPLATE,
        }
    }

    [System.Serializable]
    [DataContract(Name="ImprimanteBorne", Namespace="http://schemas.datacontract.org/2004/07/Zenrotix.Data")]
    public partial class ImprimanteBorne : object, IExtensibleDataObject {
        [field: System.NonSerialized] public ExtensionDataObject ExtensionData { get; set; }
        /// <summary>
        /// The only nullable Id in this set of contracts, so a printer without an id is
        /// representable as null.
        /// </summary>
        [DataMember] public int? Id { get; set; }
        [DataMember] public string Libelle { get; set; }
        [DataMember] public string NomWindows { get; set; }
    }

    [System.Serializable]
    [DataContract(Name="ImageTirage", Namespace="http://schemas.datacontract.org/2004/07/Zenrotix.Data")]
    public partial class ImageTirage : object, IExtensibleDataObject {
        [field: System.NonSerialized] public ExtensionDataObject ExtensionData { get; set; }
        [DataMember] public int Id { get; set; }
        [DataMember] public Vignette ImageHD { get; set; }
        [DataMember] public Vignette ImageSD { get; set; }
    }

    [System.Serializable]
    [DataContract(Name="TemplateZenrotix", Namespace="http://schemas.datacontract.org/2004/07/Zenrotix.Data")]
    public partial class TemplateZenrotix : object, IExtensibleDataObject {
        [field: System.NonSerialized] public ExtensionDataObject ExtensionData { get; set; }
        [DataMember] public TemplateZenrotixCadre[] Cadres { get; set; }
        [DataMember] public bool CalendrierMois { get; set; }
        [DataMember] public string CodeLangue { get; set; }
        /// <summary>
        /// Paper dimensions here are ints, while the frame coordinates in TemplateZenrotixCadre are
        /// doubles.
        /// </summary>
        [DataMember] public int HauteurPapier { get; set; }
        [DataMember] public int Id { get; set; }
        [DataMember] public int LargeurPapier { get; set; }
        [DataMember] public Vignette RectoHD { get; set; }
        [DataMember] public Vignette RectoSD { get; set; }
        /// <summary>
        /// References calendars by id only. The TemplateCalendrier objects are matched by their Id.
        /// </summary>
        [DataMember] public int[] TemplateCalendrierIds { get; set; }
        /// <summary>
        /// Type is a plain int, not an enum, so any integer is accepted and serialized.
        /// </summary>
        [DataMember] public int Type { get; set; }
        /// <summary>
        /// There is both a RectoHD and a RectoSD, but only an SD verso. A null member stays nil on
        /// the wire.
        /// </summary>
        [DataMember] public Vignette VersoSD { get; set; }
    }

    [System.Serializable]
    [DataContract(Name="TemplateZenrotixCadre", Namespace="http://schemas.datacontract.org/2004/07/Zenrotix.Data")]
    public partial class TemplateZenrotixCadre : object, IExtensibleDataObject {
        [field: System.NonSerialized] public ExtensionDataObject ExtensionData { get; set; }
        /// <summary>
        /// Unlike the double AngleRotation on order frames, this angle is nullable, so null (no
        /// rotation given) and 0 are distinct.
        /// </summary>
        [DataMember] public double? AngleRot { get; set; }
        [DataMember] public bool Background { get; set; }
        [DataMember] public double Hauteur { get; set; }
        [DataMember] public double Largeur { get; set; }
        [DataMember] public int PageNum { get; set; }
        [DataMember] public double X { get; set; }
        [DataMember] public double Y { get; set; }
    }

    [System.Serializable]
    [DataContract(Name="TemplateCalendrier", Namespace="http://schemas.datacontract.org/2004/07/Zenrotix.Data")]
    public partial class TemplateCalendrier : object, IExtensibleDataObject {
        [field: System.NonSerialized] public ExtensionDataObject ExtensionData { get; set; }
        [DataMember] public string CodeLangue { get; set; }
        [DataMember] public int HauteurPapier { get; set; }
        [DataMember] public int Id { get; set; }
        /// <summary>
        /// Each image entry holds two Vignette objects with their bytes, so an array of n entries
        /// can carry up to 2n image payloads.
        /// </summary>
        [DataMember] public TemplateCalendrierImage[] Images { get; set; }
        [DataMember] public int LargeurPapier { get; set; }
        [DataMember] public Vignette VisuelImage { get; set; }
    }

    [System.Serializable]
    [DataContract(Name="TemplateCalendrierImage", Namespace="http://schemas.datacontract.org/2004/07/Zenrotix.Data")]
    public partial class TemplateCalendrierImage : object, IExtensibleDataObject {
        [field: System.NonSerialized] public ExtensionDataObject ExtensionData { get; set; }
        [DataMember] public Vignette PictIdHD { get; set; }
        [DataMember] public Vignette PictIdSD { get; set; }
    }

    [System.Serializable]
    [DataContract(Name="ModelePage", Namespace="http://schemas.datacontract.org/2004/07/Zenrotix.Data")]
    public partial class ModelePage : object, IExtensibleDataObject {
        [field: System.NonSerialized] public ExtensionDataObject ExtensionData { get; set; }
        [DataMember] public ModelePageCadre[] Cadres { get; set; }
        [DataMember] public int Hauteur { get; set; }
        [DataMember] public int Id { get; set; }
        [DataMember] public int Largeur { get; set; }
        /// <summary>
        /// These two counts are sent as given and are not derived from Cadres, so they can disagree
        /// with the frames actually listed.
        /// </summary>
        [DataMember] public int NombreCadreOrientationHorizontale { get; set; }
        [DataMember] public int NombreCadreOrientationVerticale { get; set; }
    }

    [System.Serializable]
    [DataContract(Name="ModelePageCadre", Namespace="http://schemas.datacontract.org/2004/07/Zenrotix.Data")]
    public partial class ModelePageCadre : object, IExtensibleDataObject {
        [field: System.NonSerialized] public ExtensionDataObject ExtensionData { get; set; }
        [DataMember] public double Hauteur { get; set; }
        [DataMember] public double Largeur { get; set; }
        [DataMember] public double X { get; set; }
        [DataMember] public double Y { get; set; }
    }

    [System.Serializable]
    [DataContract(Name="Vignette", Namespace="http://schemas.datacontract.org/2004/07/Zenrotix.Data")]
    public partial class Vignette : object, IExtensibleDataObject {
        [field: System.NonSerialized] public ExtensionDataObject ExtensionData { get; set; }
        /// <summary>
        /// DataContractSerializer writes a byte[] as one base64 string, about four characters for
        /// every three bytes. A 3 MB image therefore adds roughly 4 MB of XML text.
        /// </summary>
        [DataMember] public byte[] Image { get; set; }
        /// <summary>
        /// Carried as a string next to the bytes. This class does not compute or compare it against
        /// Image.
        /// </summary>
        [DataMember] public string MD5 { get; set; }
        [DataMember] public string Nom { get; set; }
        [DataMember] public int VignetteId { get; set; }
    }

    [System.Serializable]
    [DataContract(Name="VignetteDeco", Namespace="http://schemas.datacontract.org/2004/07/Zenrotix.Data")]
    public partial class VignetteDeco : object, IExtensibleDataObject {
        [field: System.NonSerialized] public ExtensionDataObject ExtensionData { get; set; }
        /// <summary>
        /// Unlike Vignette, there is no id and no checksum, only the bytes and a name.
        /// </summary>
        [DataMember] public byte[] Image { get; set; }
        [DataMember] public string Nom { get; set; }
    }

    [System.Serializable]
    [DataContract(Name="MessagePhotographe", Namespace="http://schemas.datacontract.org/2004/07/Zenrotix.Data")]
    public partial class MessagePhotographe : object, IExtensibleDataObject {
        [field: System.NonSerialized] public ExtensionDataObject ExtensionData { get; set; }
        [DataMember] public int ConsommateurId { get; set; }
        [DataMember] public int Id { get; set; }
        [DataMember] public int PhotographeId { get; set; }
        [DataMember] public string Texte { get; set; }
    }

    [System.Serializable]
    [DataContract(Name="Monnaie", Namespace="http://schemas.datacontract.org/2004/07/Zenrotix.Data")]
    public partial class Monnaie : object, IExtensibleDataObject {
        [field: System.NonSerialized] public ExtensionDataObject ExtensionData { get; set; }
        [DataMember] public string Symbole { get; set; }
        /// <summary>
        /// A flag for where the symbol is placed relative to the amount; Symbole itself can be any
        /// string, including multi-character ones.
        /// </summary>
        [DataMember] public bool SymboleAgauche { get; set; }
    }

    [System.Serializable]
    [DataContract(Name="Module", Namespace="http://schemas.datacontract.org/2004/07/Zenrotix.Data")]
    public partial class Module : object, IExtensibleDataObject {
        [field: System.NonSerialized] public ExtensionDataObject ExtensionData { get; set; }
        /// <summary>
        /// The only member is a string code, so a Module carries no id or description on the wire.
        /// </summary>
        [DataMember] public string Code { get; set; }
    }

    [System.Serializable]
    [DataContract(Name="Fournisseur", Namespace="http://schemas.datacontract.org/2004/07/Zenrotix.Data")]
    public partial class Fournisseur : object, IExtensibleDataObject {
        [field: System.NonSerialized] public ExtensionDataObject ExtensionData { get; set; }
        [DataMember] public int Id { get; set; }
        [DataMember] public string Nom { get; set; }
    }

    [System.Serializable]
    [DataContract(Name="InfoClient", Namespace="http://schemas.datacontract.org/2004/07/Zenrotix.Data")]
    public partial class InfoClient : object, IExtensibleDataObject {
        [field: System.NonSerialized] public ExtensionDataObject ExtensionData { get; set; }
        [DataMember] public bool CompteActif { get; set; }
        /// <summary>
        /// DateTime.MinValue if the element is missing when read.
        /// </summary>
        [DataMember] public System.DateTime CompteDateCrea { get; set; }
        [DataMember] public int Id { get; set; }
        [DataMember] public string Nom { get; set; }
        [DataMember] public string Prenom { get; set; }
        [DataMember] public int SoldePacks { get; set; }
        [DataMember] public string Telephone { get; set; }
        [DataMember] public string Ville { get; set; }
    }

    [System.Serializable]
    [DataContract(Name="InfoExportClient", Namespace="http://schemas.datacontract.org/2004/07/Zenrotix.Data")]
    public partial class InfoExportClient : object, IExtensibleDataObject {
        [field: System.NonSerialized] public ExtensionDataObject ExtensionData { get; set; }
        /// <summary>
        /// Both addresses are flattened into separate string members, each prefixed with
        /// AdresseCourante or AdresseFacturation, rather than nested Adresse objects.
        /// </summary>
        [DataMember] public string AdresseCouranteBoitePostale { get; set; }
        [DataMember] public string AdresseCouranteCodePostal { get; set; }
        [DataMember] public string AdresseCouranteComplementAdresse1 { get; set; }
        [DataMember] public string AdresseCouranteComplementAdresse2 { get; set; }
        [DataMember] public string AdresseCouranteIdentite { get; set; }
        [DataMember] public string AdresseCourantePays { get; set; }
        [DataMember] public string AdresseCouranteRue { get; set; }
        [DataMember] public string AdresseCouranteTelephone { get; set; }
        [DataMember] public string AdresseCouranteVille { get; set; }
        [DataMember] public string AdresseFacturationBoitePostale { get; set; }
        [DataMember] public string AdresseFacturationCodePostal { get; set; }
        [DataMember] public string AdresseFacturationComplementAdresse1 { get; set; }
        [DataMember] public string AdresseFacturationComplementAdresse2 { get; set; }
        [DataMember] public string AdresseFacturationIdentite { get; set; }
        [DataMember] public string AdresseFacturationPays { get; set; }
        [DataMember] public string AdresseFacturationRue { get; set; }
        [DataMember] public string AdresseFacturationTelephone { get; set; }
        [DataMember] public string AdresseFacturationVille { get; set; }
        [DataMember] public string BorneIp { get; set; }
        /// <summary>
        /// In Consommateur this information is a char (BorneModeCommunication), but here it is a
        /// string.
        /// </summary>
        [DataMember] public string BorneModeComm { get; set; }
        [DataMember] public bool CompteActif { get; set; }
        [DataMember] public bool CompteComiteEntreprise { get; set; }
        [DataMember] public System.DateTime DateDerniereCommande { get; set; }
        [DataMember] public string Email { get; set; }
        [DataMember] public int Id { get; set; }
        [DataMember] public string Login { get; set; }
        /// <summary>
        /// The totals come in two units: a double amount and an int pack count. No relationship
        /// between them is implied by the contract.
        /// </summary>
        [DataMember] public double MontantTotalEuros { get; set; }
        [DataMember] public int MontantTotalPacks { get; set; }
        [DataMember] public string Nom { get; set; }
        [DataMember] public int NombreCommandes { get; set; }
        [DataMember] public int NombreFichiers { get; set; }
        [DataMember] public string Numero { get; set; }
        [DataMember] public string Origine { get; set; }
        [DataMember] public string Prenom { get; set; }
        [DataMember] public int SoldePacks { get; set; }
        /// <summary>
        /// long, for the same reason as TailleImage: a total across many files can exceed
        /// int.MaxValue.
        /// </summary>
        [DataMember] public long TailleFichiers { get; set; }
        /// <summary>
        /// Another use of the shared Tarif.TypeTarif enum.
        /// </summary>
        [DataMember] public Tarif.TypeTarif TypeTirages { get; set; }
    }

    [System.Serializable]
    [DataContract(Name="Pack", Namespace="http://schemas.datacontract.org/2004/07/Zenrotix.Data")]
    public partial class Pack : object, IExtensibleDataObject {
        [field: System.NonSerialized] public ExtensionDataObject ExtensionData { get; set; }
        /// <summary>
        /// Date defaults to DateTime.MinValue when unset. Packs is a signed int, so a negative
        /// amount is representable.
        /// </summary>
        [DataMember] public System.DateTime Date { get; set; }
        [DataMember] public int Id { get; set; }
        [DataMember] public int Packs { get; set; }
    }

    [System.Serializable]
    [DataContract(Name="AssociationProduit", Namespace="http://schemas.datacontract.org/2004/07/Zenrotix.Data")]
    public partial class AssociationProduit : object, IExtensibleDataObject {
        [field: System.NonSerialized] public ExtensionDataObject ExtensionData { get; set; }
        /// <summary>
        /// Associe is the link state between one client (IdClient) and one product (IdProduit).
        /// </summary>
        [DataMember] public bool Associe { get; set; }
        [DataMember] public int IdClient { get; set; }
        [DataMember] public int IdProduit { get; set; }
        [DataMember] public string Nom { get; set; }
        [DataMember] public string Prenom { get; set; }
    }

    [System.Serializable]
    [DataContract(Name="AssociationAlbum", Namespace="http://schemas.datacontract.org/2004/07/Zenrotix.Data")]
    public partial class AssociationAlbum : object, IExtensibleDataObject {
        [field: System.NonSerialized] public ExtensionDataObject ExtensionData { get; set; }
        [DataMember] public bool Associe { get; set; }
        /// <summary>
        /// Same shape as AssociationProduit, but it links a client to an album through IdAlbPhot.
        /// </summary>
        [DataMember] public int IdAlbPhot { get; set; }
        [DataMember] public int IdClient { get; set; }
        [DataMember] public string Nom { get; set; }
        [DataMember] public string Prenom { get; set; }
    }

    [System.Serializable]
    [DataContract(Name="PositionAffichage", Namespace="http://schemas.datacontract.org/2004/07/Zenrotix.Data")]
    public partial class PositionAffichage : object, IExtensibleDataObject {
        [field: System.NonSerialized] public ExtensionDataObject ExtensionData { get; set; }
        [DataMember] public int Id { get; set; }
        /// <summary>
        /// Member names are lowercase at the start, and the element names on the wire follow them
        /// exactly. Because ordering is alphabetical and case-sensitive in ordinal terms, Id comes
        /// before newPosition and oldPosition.
        /// </summary>
        [DataMember] public int newPosition { get; set; }
        /// <summary>
        /// Nullable, so a move of an item that had no earlier position is sent with oldPosition
        /// null.
        /// </summary>
        [DataMember] public int? oldPosition { get; set; }
    }

    [System.Serializable]
    [DataContract(Name="PhotographeConfig", Namespace="http://schemas.datacontract.org/2004/07/Zenrotix.Data")]
    public partial class PhotographeConfig : object, IExtensibleDataObject {
        [field: System.NonSerialized] public ExtensionDataObject ExtensionData { get; set; }
        /// <summary>
        /// One configuration record per PhotId and language code. Subject and body texts for two
        /// mail kinds are held as plain strings, with separate flags for sending.
        /// </summary>
        [DataMember] public string LangIsoCode { get; set; }
        [DataMember] public string MailOrderCreatedBody { get; set; }
        [DataMember] public string MailOrderCreatedSubject { get; set; }
        [DataMember] public bool MailOrderCreatedToSend { get; set; }
        [DataMember] public string MailOrderPrintedBody { get; set; }
        [DataMember] public bool MailOrderPrintedManualSend { get; set; }
        [DataMember] public string MailOrderPrintedSubject { get; set; }
        [DataMember] public bool MailOrderPrintedToSend { get; set; }
        [DataMember] public int PhotId { get; set; }
    }

    [System.Serializable]
    [DataContract(Name="MailJob", Namespace="http://schemas.datacontract.org/2004/07/Zenrotix.Data")]
    public partial class MailJob : object, IExtensibleDataObject {
        /// <summary>
        /// Apart from extension data, this contract has no members. It serializes as an empty
        /// element, and anything the sender includes survives only in ExtensionData.
        /// </summary>
        [field: System.NonSerialized] public ExtensionDataObject ExtensionData { get; set; }
    }

    [System.Serializable]
    [DataContract(Name="MailSubstResult", Namespace="http://schemas.datacontract.org/2004/07/Zenrotix.Data")]
    public partial class MailSubstResult : object, IExtensibleDataObject {
        [field: System.NonSerialized] public ExtensionDataObject ExtensionData { get; set; }
        /// <summary>
        /// The result of a substitution pass: an error code, the argument involved, an X/Y location
        /// as ints, and the resulting text, all sent as given.
        /// </summary>
        [DataMember] public string ParseArg { get; set; }
        [DataMember] public string ParseErrorCode { get; set; }
        [DataMember] public int ParseLocationX { get; set; }
        [DataMember] public int ParseLocationY { get; set; }
        [DataMember] public string ParseResult { get; set; }
    }

    [System.Serializable]
    [DataContract(Name="CommandeIdNum", Namespace="http://schemas.datacontract.org/2004/07/Zenrotix.Data")]
    public partial class CommandeIdNum : object, IExtensibleDataObject {
        [field: System.NonSerialized] public ExtensionDataObject ExtensionData { get; set; }
        /// <summary>
        /// Pairs an order's integer Id with its string Numero, a lighter form than a full Commande.
        /// </summary>
        [DataMember] public int Id { get; set; }
        [DataMember] public string Numero { get; set; }
    }

}
