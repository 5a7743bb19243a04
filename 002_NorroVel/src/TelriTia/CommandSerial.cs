/*
 * Serializable container for one order: its type, consumer, print delay, phone, order and
 * NumeroBorne numbers, price type, total price, delivery address, order objects and order lines.
 * Each property is a plain get/set over its backing field, with no checks and no values computed.
 * The one-argument constructor sets only TypeCommande. The parameterless one leaves every field at
 * its default: null for references, 0 for numbers and the zero value for the enums.
 * SerializableAttribute makes runtime serialization copy the private fields, so renaming or
 * retyping them changes the stored form.
 */
using System;
using System.Collections.Generic;
using Zenrotix.TelriTia.ServiceClient.Service;

namespace TelriTia
{
    /// <summary>
    /// Serialisation d'une commande
    /// </summary>
    [System.SerializableAttribute()]
    public class CommandSerial
    {
        /// <summary>
        /// Set by the one-argument constructor; otherwise it keeps the enum's default until the
        /// setter is called.
        /// </summary>
        private Zenrotix.TelriTia.ServiceClient.Service.Commande.TypeCommande _TypeCommande;
        private Consommateur _Consommateur;
        private int _DelaiTirage;
        private string _TelephoneUtilisateur;
        private string _NumeroCommande;
        private string _NumeroBorne;
        private Zenrotix.TelriTia.ServiceClient.Service.Tarif.TypeTarif _TypeTarif;
        /// <summary>
        /// Stored as given; it is not computed from ListLigneDeCommande.
        /// </summary>
        private decimal _PrixTotalCommande;
        private Adresse _AdresseLivraison;
        /// <summary>
        /// Commande, CommandeAlbum and CommandeTemplate are independent fields, and this class does
        /// not require any of them to match TypeCommande.
        /// </summary>
        private Commande _Commande;
        private CommandeAlbum _CommandeAlbum;
        private CommandeTemplate _CommandeTemplate;
        /// <summary>
        /// Null until assigned. The getter returns this same list, so a caller adding lines changes
        /// this object.
        /// </summary>
        private List<LigneDeCommande> _ListLigneDeCommande;

        public Zenrotix.TelriTia.ServiceClient.Service.Commande.TypeCommande TypeCommande
        {
            set
            {
                _TypeCommande = value;
            }
            get
            {
                return _TypeCommande;
            }
        }
        public Consommateur Consommateur
        {
            set
            {
                _Consommateur = value;
            }
            get
            {
                return _Consommateur;
            }
        }
        public int DelaiTirage
        {
            set
            {
                _DelaiTirage = value;
            }
            get
            {
                return _DelaiTirage;
            }
        }
        public string TelephoneUtilisateur
        {
            set
            {
                _TelephoneUtilisateur = value;
            }
            get
            {
                return _TelephoneUtilisateur;
            }
        }
        public string NumeroCommande
        {
            set
            {
                _NumeroCommande = value;
            }
            get
            {
                return _NumeroCommande;
            }
        }
        public string NumeroBorne
        {
            set
            {
                _NumeroBorne = value;
            }
            get
            {
                return _NumeroBorne;
            }
        }
        public Zenrotix.TelriTia.ServiceClient.Service.Tarif.TypeTarif TypeTarif
        {
            set
            {
                _TypeTarif = value;
            }
            get
            {
                return _TypeTarif;
            }
        }
         public decimal PrixTotalCommande
        {
            set
            {
                _PrixTotalCommande = value;
            }
            get
            {
                return _PrixTotalCommande;
            }
        }
        public Adresse AdresseLivraison
        {
            set
            {
                _AdresseLivraison = value;
            }
            get
            {
                return _AdresseLivraison;
            }
        }
        public Commande Commande
        {
            set
            {
                _Commande = value;
            }
            get
            {
                return _Commande;
            }
        }
        public CommandeAlbum CommandeAlbum
        {
            set
            {
                _CommandeAlbum = value;
            }
            get
            {
                return _CommandeAlbum;
            }
        }
        public CommandeTemplate CommandeTemplate
        {
            set
            {
                _CommandeTemplate = value;
            }
            get
            {
                return _CommandeTemplate;
            }
        }

        /// <summary>
        /// Content tells the designer serializer to write the list's items rather than the list
        /// reference itself.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public List<LigneDeCommande> ListLigneDeCommande
        {
            get
            {
                return _ListLigneDeCommande;
            }
            set
            {
                _ListLigneDeCommande = value;
            }
        }

        /// <summary>
        /// Only the order type is set; every other field must be filled through the setters.
        /// </summary>
        public CommandSerial(Zenrotix.TelriTia.ServiceClient.Service.Commande.TypeCommande type)
        {
           _TypeCommande = type;
        }

        /// <summary>
        /// A public parameterless constructor is what serializers such as XmlSerializer need in
        /// order to create the object before filling its properties.
        /// </summary>
        public CommandSerial()
        {
         
        }
    }
}
