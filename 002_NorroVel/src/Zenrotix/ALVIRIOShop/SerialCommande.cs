/*
 * Defines the data shapes used to serialize an order. SerialEnv wraps a Hashtable, SerialCommande
 * holds entry-name constants, and MasterData is the base of a family of records that point to one
 * another: order lines to an order and a print format, orders to a consumer and a delivery
 * address, and consumers and formats to a photographer. The XmlInclude list lets XmlSerializer
 * accept any listed subclass where MasterData is the declared type. XmlType puts every class into
 * the same XML namespace.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace Zenrotix.ALVIRIOShop {
	/// <summary>
	/// Map is non-generic, so its keys and values are untyped. It starts as an empty Hashtable, and
	/// the setter replaces it wholesale, including with null.
	/// </summary>
	[Serializable]
	public class SerialEnv {
		private IDictionary _Map;
		public IDictionary Map {
			get { return  _Map; }
			set { _Map = value; }
		}
		public SerialEnv() {
			_Map= new Hashtable();
		}
	}

	/// <summary>
	/// The entries are compile-time constants, so their values are copied into calling code.
	/// Changing one means rebuilding every caller.
	/// </summary>
	public class SerialCommande {
		public const string TIRAGES_ENTRY      = "0x001.xml";
		public const string CHANNELS_ENTRY     = "0x002.xml";
		public const string COMMANDE_ENTRY     = "0x003.xml";
		public const string CONSOMMATEUR_ENTRY = "0x004.xml";
		public const string COMMANDE_LIGNES_ENTRY = "0x005.xml";
	}

	/// <summary>
	/// Any new subclass must be added to this XmlInclude list. Otherwise XmlSerializer rejects it
	/// wherever MasterData is the declared type.
	/// </summary>
	[Serializable]
	[XmlInclude(typeof(TarifData))]
	[XmlInclude(typeof(PackData))]
	[XmlInclude(typeof(TirageData))]
	[XmlInclude(typeof(CommandeLignesData))]
	[XmlInclude(typeof(ChannelsData))]
	[XmlInclude(typeof(TiragesConsommateurData))]
	[XmlInclude(typeof(ConsommateurData))]
	[XmlInclude(typeof(PhotographeData))]
	[XmlInclude(typeof(CommandeData))]
	[XmlInclude(typeof(AdressData))]
	[XmlType(Namespace="http://zenrotix.fr")]
	public abstract class MasterData
	{
		/// <summary>
		/// Every subclass inherits this field, so each serialized record carries its own WorkMode.
		/// </summary>
		public DataWorkMode WorkMode;
		/// <summary>
		/// Being protected, this constructor allows only subclasses to be created. Each subclass
		/// gets an implicit public parameterless constructor, which XmlSerializer needs.
		/// </summary>
		protected MasterData(){}
	}

	[Serializable]
	[XmlType(Namespace="http://zenrotix.fr")]
	public class PhotographeData:MasterData
	{
		public int ID;
		public AdressData Adresse;
		public string CodeClient;
		public string Nom;
		public string EMail;
		public string Login;
		public string Password;
		public bool IsActif;
		public bool IsAutoPrint;
		public int Resolution;
		public decimal FraisDePort;
		public int FraisDePortEnPoints;
		public string FTPHost;
		public string FTPLogin;
		public string FTPPassword;
	}

	[Serializable]
	[XmlType(Namespace="http://zenrotix.fr")]
	public class AdressData:MasterData 
	{
		public int ID;
		public string Libelle;
		public string Type;
		public string Personne;
		public string Identification;
		public string ComplementDeLocalisation;
		public string Rue;
		public string BoitePostale;
		public string CodePostal;
		public string Ville;
		public string Pays;
	}

	[Serializable]
	[XmlType(Namespace="http://zenrotix.fr")]
	public class ChannelsData:MasterData {
		public int ID;
		/// <summary>
		/// XmlSerializer writes nested objects inline and keeps no references. A photographer
		/// shared by several channels is therefore written out again under each one.
		/// </summary>
		public PhotographeData Photographe;
		public int Numero;
		public string Libelle;
		public int Largeur;
		public int Longueur;
		public decimal TauxReduction;
		public decimal TauxCompression;
		public bool Marge;
		public string TypeDePapier;
	}

	[Serializable]
	[XmlType(Namespace="http://zenrotix.fr")]
	public class TarifData:MasterData {
		public int ID;
		public TirageData Tirage;
		public int QuantiteTiragesMin;
		public int QuantiteTiragesMax;
		public int PointsEquivalence;
		public decimal PrixUnitaire;
	}

	[Serializable]
	[XmlType(Namespace="http://zenrotix.fr")]
	public class TirageData:MasterData {
		public int ID;
		public PhotographeData Photographe;
		public int Largeur;
		public int Longueur;
		public int Channel;
		public string Prefixe;
	}

	[Serializable]
	[XmlType(Namespace="http://zenrotix.fr")]
	public class TiragesConsommateurData:MasterData {
		public ConsommateurData Consommateur;
		public TirageData Tirage;
		public bool ParDefaut;
		public bool IsNew;
	}

	[Serializable]
	[XmlType(Namespace="http://zenrotix.fr")]
	public class ConsommateurData: MasterData {
		public int ID;
		public AdressData AdresseDuDomicile;
		public PhotographeData Photographe;
		/// <summary>
		/// This field points to another ConsommateurData, so consumer records nest. Because
		/// XmlSerializer writes a tree, the chain of Entreprise links must not loop back.
		/// </summary>
		public ConsommateurData Entreprise;
		public AdressData AdresseDeFacturation;
		public string Numero;
		public string Nom;
		public string Prenom;
		public bool IsEntreprise;
		public bool IsActif;
		public string EMail;
		public string Login;
		public string Password;
		public int SoldePointsEquivalence;
	}

	[Serializable]
	[XmlType(Namespace="http://zenrotix.fr")]
	public class PackData:MasterData {
		public int ID;
		public ConsommateurData Consommateur;
		public DateTime Date;
		public int PointsEquivalence;
	}

	[Serializable]
	[XmlType(Namespace="http://zenrotix.fr")]
	public class CommandeLignesData:MasterData {
		public int ID;
		/// <summary>
		/// Each line refers to its order rather than the order listing its lines, so every
		/// serialized line repeats the full CommandeData.
		/// </summary>
		public CommandeData Commande;
		public TirageData Tirage;
		public string Photo;
		public int Quantite;
		public decimal PrixUnitaire;
		public int Taille;
		public int PointsEquivalence;
	}

	[Serializable]
	[XmlType(Namespace="http://zenrotix.fr")]
	public class CommandeData:MasterData {
		public int ID;
		public AdressData AdresseDeLivraison;
		public ConsommateurData Consommateur;
		public string Numero;
		public DateTime Date;
		public string Libelle;
		public string Commentaire;
		/// <summary>
		/// Status is a plain string here, while Commande holds a Statut value, so converting
		/// between the two is left to the calling code.
		/// </summary>
		public string Statut;
		public DateTime DateDeLivraison;
		public bool LivraisonParLaPoste;
		public int SoldePoints;
	}
}
