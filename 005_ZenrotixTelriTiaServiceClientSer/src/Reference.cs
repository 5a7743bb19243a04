namespace Zenrotix.TelriTia.ServiceClient.Service {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="CommandePaymentPayPal", Namespace="http://schemas.datacontract.org/2004/07/Zenrotix.Data")]
    public class CommandePaymentPayPal : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ConsEmailField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ConsIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ConsNomField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ConsPrenomField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DeviseField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double FraisDePortField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double FraisDePriseEnChargeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IDTransactionPayPalField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double MontantField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PhotEMailField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int PhotIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PhotNomField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string StatutReglementField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TokenPayPalField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private TelriTia.ServiceClient.Service.Adresse adresseField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ConsEmail {
            get {
                return this.ConsEmailField;
            }
            set {
                if ((object.ReferenceEquals(this.ConsEmailField, value) != true)) {
                    this.ConsEmailField = value;
                    this.RaisePropertyChanged("ConsEmail");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ConsId {
            get {
                return this.ConsIdField;
            }
            set {
                if ((this.ConsIdField.Equals(value) != true)) {
                    this.ConsIdField = value;
                    this.RaisePropertyChanged("ConsId");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ConsNom {
            get {
                return this.ConsNomField;
            }
            set {
                if ((object.ReferenceEquals(this.ConsNomField, value) != true)) {
                    this.ConsNomField = value;
                    this.RaisePropertyChanged("ConsNom");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ConsPrenom {
            get {
                return this.ConsPrenomField;
            }
            set {
                if ((object.ReferenceEquals(this.ConsPrenomField, value) != true)) {
                    this.ConsPrenomField = value;
                    this.RaisePropertyChanged("ConsPrenom");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Devise {
            get {
                return this.DeviseField;
            }
            set {
                if ((object.ReferenceEquals(this.DeviseField, value) != true)) {
                    this.DeviseField = value;
                    this.RaisePropertyChanged("Devise");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double FraisDePort {
            get {
                return this.FraisDePortField;
            }
            set {
                if ((this.FraisDePortField.Equals(value) != true)) {
                    this.FraisDePortField = value;
                    this.RaisePropertyChanged("FraisDePort");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double FraisDePriseEnCharge {
            get {
                return this.FraisDePriseEnChargeField;
            }
            set {
                if ((this.FraisDePriseEnChargeField.Equals(value) != true)) {
                    this.FraisDePriseEnChargeField = value;
                    this.RaisePropertyChanged("FraisDePriseEnCharge");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IDTransactionPayPal {
            get {
                return this.IDTransactionPayPalField;
            }
            set {
                if ((object.ReferenceEquals(this.IDTransactionPayPalField, value) != true)) {
                    this.IDTransactionPayPalField = value;
                    this.RaisePropertyChanged("IDTransactionPayPal");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Id {
            get {
                return this.IdField;
            }
            set {
                if ((this.IdField.Equals(value) != true)) {
                    this.IdField = value;
                    this.RaisePropertyChanged("Id");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double Montant {
            get {
                return this.MontantField;
            }
            set {
                if ((this.MontantField.Equals(value) != true)) {
                    this.MontantField = value;
                    this.RaisePropertyChanged("Montant");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PhotEMail {
            get {
                return this.PhotEMailField;
            }
            set {
                if ((object.ReferenceEquals(this.PhotEMailField, value) != true)) {
                    this.PhotEMailField = value;
                    this.RaisePropertyChanged("PhotEMail");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int PhotId {
            get {
                return this.PhotIdField;
            }
            set {
                if ((this.PhotIdField.Equals(value) != true)) {
                    this.PhotIdField = value;
                    this.RaisePropertyChanged("PhotId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PhotNom {
            get {
                return this.PhotNomField;
            }
            set {
                if ((object.ReferenceEquals(this.PhotNomField, value) != true)) {
                    this.PhotNomField = value;
                    this.RaisePropertyChanged("PhotNom");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StatutReglement {
            get {
                return this.StatutReglementField;
            }
            set {
                if ((object.ReferenceEquals(this.StatutReglementField, value) != true)) {
                    this.StatutReglementField = value;
                    this.RaisePropertyChanged("StatutReglement");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TokenPayPal {
            get {
                return this.TokenPayPalField;
            }
            set {
                if ((object.ReferenceEquals(this.TokenPayPalField, value) != true)) {
                    this.TokenPayPalField = value;
                    this.RaisePropertyChanged("TokenPayPal");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TelriTia.ServiceClient.Service.Adresse adresse {
            get {
                return this.adresseField;
            }
            set {
                if ((object.ReferenceEquals(this.adresseField, value) != true)) {
                    this.adresseField = value;
                    this.RaisePropertyChanged("adresse");
                }
            }
        }
        
        [field: System.NonSerializedAttribute()]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
namespace Zenrotix.TelriTia.ServiceClient.Service {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Adresse", Namespace="http://schemas.datacontract.org/2004/07/Zenrotix.Data")]
    public class Adresse : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BoitePostaleField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CodePostalField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ComplementAdresse1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ComplementAdresse2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IdentiteField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LibelleField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PaysField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RueField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TelephoneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string VilleField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BoitePostale {
            get {
                return this.BoitePostaleField;
            }
            set {
                if ((object.ReferenceEquals(this.BoitePostaleField, value) != true)) {
                    this.BoitePostaleField = value;
                    this.RaisePropertyChanged("BoitePostale");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CodePostal {
            get {
                return this.CodePostalField;
            }
            set {
                if ((object.ReferenceEquals(this.CodePostalField, value) != true)) {
                    this.CodePostalField = value;
                    this.RaisePropertyChanged("CodePostal");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ComplementAdresse1 {
            get {
                return this.ComplementAdresse1Field;
            }
            set {
                if ((object.ReferenceEquals(this.ComplementAdresse1Field, value) != true)) {
                    this.ComplementAdresse1Field = value;
                    this.RaisePropertyChanged("ComplementAdresse1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ComplementAdresse2 {
            get {
                return this.ComplementAdresse2Field;
            }
            set {
                if ((object.ReferenceEquals(this.ComplementAdresse2Field, value) != true)) {
                    this.ComplementAdresse2Field = value;
                    this.RaisePropertyChanged("ComplementAdresse2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Id {
            get {
                return this.IdField;
            }
            set {
                if ((this.IdField.Equals(value) != true)) {
                    this.IdField = value;
                    this.RaisePropertyChanged("Id");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Identite {
            get {
                return this.IdentiteField;
            }
            set {
                if ((object.ReferenceEquals(this.IdentiteField, value) != true)) {
                    this.IdentiteField = value;
                    this.RaisePropertyChanged("Identite");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Libelle {
            get {
                return this.LibelleField;
            }
            set {
                if ((object.ReferenceEquals(this.LibelleField, value) != true)) {
                    this.LibelleField = value;
                    this.RaisePropertyChanged("Libelle");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Pays {
            get {
                return this.PaysField;
            }
            set {
                if ((object.ReferenceEquals(this.PaysField, value) != true)) {
                    this.PaysField = value;
                    this.RaisePropertyChanged("Pays");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Rue {
            get {
                return this.RueField;
            }
            set {
                if ((object.ReferenceEquals(this.RueField, value) != true)) {
                    this.RueField = value;
                    this.RaisePropertyChanged("Rue");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Telephone {
            get {
                return this.TelephoneField;
            }
            set {
                if ((object.ReferenceEquals(this.TelephoneField, value) != true)) {
                    this.TelephoneField = value;
                    this.RaisePropertyChanged("Telephone");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Type {
            get {
                return this.TypeField;
            }
            set {
                if ((object.ReferenceEquals(this.TypeField, value) != true)) {
                    this.TypeField = value;
                    this.RaisePropertyChanged("Type");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Ville {
            get {
                return this.VilleField;
            }
            set {
                if ((object.ReferenceEquals(this.VilleField, value) != true)) {
                    this.VilleField = value;
                    this.RaisePropertyChanged("Ville");
                }
            }
        }
        
        [field: System.NonSerializedAttribute()]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
namespace Zenrotix.TelriTia.ServiceClient.Service {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="AlbumZenrotix", Namespace="http://schemas.datacontract.org/2004/07/Zenrotix.Data")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TelriTia.ServiceClient.Service.AlbumPhotographe))]
    public class AlbumZenrotix : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private TelriTia.ServiceClient.Service.AlbumZenrotix.Texture AlbNorTextureField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int AlbumZenrotixIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool AlbumSaisiParPhotographeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CouleurInterieurField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CouleurMatiereIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CouleurMatiereIdBackField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CouleurMatiereZenrotixField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool CouvertureBackCustomizableField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool CouvertureFrontCustomizableField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CouvertureIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool CouvertureImprimeeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DescriptionCouvertureZenrotixField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int EpaisseurDosField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int EpaisseurDosTechniqueField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int FamilleFondIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FournisseurField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int FournisseurIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int HauteurCouvertureField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int HauteurPageField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int HauteurPhoto1erePageField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int LargeurCouvertureField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int LargeurPageField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int LargeurPhoto1erePageField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int MargeInfoTechniqueField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NomModeleZenrotixField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NomReliureZenrotixField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool PhotoEn1erePageField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ReliureIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SensPhoto1erePageField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int XPhoto1erePageField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int YPhoto1erePageField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TelriTia.ServiceClient.Service.AlbumZenrotix.Texture AlbNorTexture {
            get {
                return this.AlbNorTextureField;
            }
            set {
                if ((this.AlbNorTextureField.Equals(value) != true)) {
                    this.AlbNorTextureField = value;
                    this.RaisePropertyChanged("AlbNorTexture");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int AlbumZenrotixId {
            get {
                return this.AlbumZenrotixIdField;
            }
            set {
                if ((this.AlbumZenrotixIdField.Equals(value) != true)) {
                    this.AlbumZenrotixIdField = value;
                    this.RaisePropertyChanged("AlbumZenrotixId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool AlbumSaisiParPhotographe {
            get {
                return this.AlbumSaisiParPhotographeField;
            }
            set {
                if ((this.AlbumSaisiParPhotographeField.Equals(value) != true)) {
                    this.AlbumSaisiParPhotographeField = value;
                    this.RaisePropertyChanged("AlbumSaisiParPhotographe");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CouleurInterieur {
            get {
                return this.CouleurInterieurField;
            }
            set {
                if ((object.ReferenceEquals(this.CouleurInterieurField, value) != true)) {
                    this.CouleurInterieurField = value;
                    this.RaisePropertyChanged("CouleurInterieur");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int CouleurMatiereId {
            get {
                return this.CouleurMatiereIdField;
            }
            set {
                if ((this.CouleurMatiereIdField.Equals(value) != true)) {
                    this.CouleurMatiereIdField = value;
                    this.RaisePropertyChanged("CouleurMatiereId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int CouleurMatiereIdBack {
            get {
                return this.CouleurMatiereIdBackField;
            }
            set {
                if ((this.CouleurMatiereIdBackField.Equals(value) != true)) {
                    this.CouleurMatiereIdBackField = value;
                    this.RaisePropertyChanged("CouleurMatiereIdBack");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CouleurMatiereZenrotix {
            get {
                return this.CouleurMatiereZenrotixField;
            }
            set {
                if ((object.ReferenceEquals(this.CouleurMatiereZenrotixField, value) != true)) {
                    this.CouleurMatiereZenrotixField = value;
                    this.RaisePropertyChanged("CouleurMatiereZenrotix");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool CouvertureBackCustomizable {
            get {
                return this.CouvertureBackCustomizableField;
            }
            set {
                if ((this.CouvertureBackCustomizableField.Equals(value) != true)) {
                    this.CouvertureBackCustomizableField = value;
                    this.RaisePropertyChanged("CouvertureBackCustomizable");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool CouvertureFrontCustomizable {
            get {
                return this.CouvertureFrontCustomizableField;
            }
            set {
                if ((this.CouvertureFrontCustomizableField.Equals(value) != true)) {
                    this.CouvertureFrontCustomizableField = value;
                    this.RaisePropertyChanged("CouvertureFrontCustomizable");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int CouvertureId {
            get {
                return this.CouvertureIdField;
            }
            set {
                if ((this.CouvertureIdField.Equals(value) != true)) {
                    this.CouvertureIdField = value;
                    this.RaisePropertyChanged("CouvertureId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool CouvertureImprimee {
            get {
                return this.CouvertureImprimeeField;
            }
            set {
                if ((this.CouvertureImprimeeField.Equals(value) != true)) {
                    this.CouvertureImprimeeField = value;
                    this.RaisePropertyChanged("CouvertureImprimee");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DescriptionCouvertureZenrotix {
            get {
                return this.DescriptionCouvertureZenrotixField;
            }
            set {
                if ((object.ReferenceEquals(this.DescriptionCouvertureZenrotixField, value) != true)) {
                    this.DescriptionCouvertureZenrotixField = value;
                    this.RaisePropertyChanged("DescriptionCouvertureZenrotix");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int EpaisseurDos {
            get {
                return this.EpaisseurDosField;
            }
            set {
                if ((this.EpaisseurDosField.Equals(value) != true)) {
                    this.EpaisseurDosField = value;
                    this.RaisePropertyChanged("EpaisseurDos");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int EpaisseurDosTechnique {
            get {
                return this.EpaisseurDosTechniqueField;
            }
            set {
                if ((this.EpaisseurDosTechniqueField.Equals(value) != true)) {
                    this.EpaisseurDosTechniqueField = value;
                    this.RaisePropertyChanged("EpaisseurDosTechnique");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int FamilleFondId {
            get {
                return this.FamilleFondIdField;
            }
            set {
                if ((this.FamilleFondIdField.Equals(value) != true)) {
                    this.FamilleFondIdField = value;
                    this.RaisePropertyChanged("FamilleFondId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Fournisseur {
            get {
                return this.FournisseurField;
            }
            set {
                if ((object.ReferenceEquals(this.FournisseurField, value) != true)) {
                    this.FournisseurField = value;
                    this.RaisePropertyChanged("Fournisseur");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int FournisseurId {
            get {
                return this.FournisseurIdField;
            }
            set {
                if ((this.FournisseurIdField.Equals(value) != true)) {
                    this.FournisseurIdField = value;
                    this.RaisePropertyChanged("FournisseurId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int HauteurCouverture {
            get {
                return this.HauteurCouvertureField;
            }
            set {
                if ((this.HauteurCouvertureField.Equals(value) != true)) {
                    this.HauteurCouvertureField = value;
                    this.RaisePropertyChanged("HauteurCouverture");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int HauteurPage {
            get {
                return this.HauteurPageField;
            }
            set {
                if ((this.HauteurPageField.Equals(value) != true)) {
                    this.HauteurPageField = value;
                    this.RaisePropertyChanged("HauteurPage");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int HauteurPhoto1erePage {
            get {
                return this.HauteurPhoto1erePageField;
            }
            set {
                if ((this.HauteurPhoto1erePageField.Equals(value) != true)) {
                    this.HauteurPhoto1erePageField = value;
                    this.RaisePropertyChanged("HauteurPhoto1erePage");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int LargeurCouverture {
            get {
                return this.LargeurCouvertureField;
            }
            set {
                if ((this.LargeurCouvertureField.Equals(value) != true)) {
                    this.LargeurCouvertureField = value;
                    this.RaisePropertyChanged("LargeurCouverture");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int LargeurPage {
            get {
                return this.LargeurPageField;
            }
            set {
                if ((this.LargeurPageField.Equals(value) != true)) {
                    this.LargeurPageField = value;
                    this.RaisePropertyChanged("LargeurPage");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int LargeurPhoto1erePage {
            get {
                return this.LargeurPhoto1erePageField;
            }
            set {
                if ((this.LargeurPhoto1erePageField.Equals(value) != true)) {
                    this.LargeurPhoto1erePageField = value;
                    this.RaisePropertyChanged("LargeurPhoto1erePage");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int MargeInfoTechnique {
            get {
                return this.MargeInfoTechniqueField;
            }
            set {
                if ((this.MargeInfoTechniqueField.Equals(value) != true)) {
                    this.MargeInfoTechniqueField = value;
                    this.RaisePropertyChanged("MargeInfoTechnique");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NomModeleZenrotix {
            get {
                return this.NomModeleZenrotixField;
            }
            set {
                if ((object.ReferenceEquals(this.NomModeleZenrotixField, value) != true)) {
                    this.NomModeleZenrotixField = value;
                    this.RaisePropertyChanged("NomModeleZenrotix");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NomReliureZenrotix {
            get {
                return this.NomReliureZenrotixField;
            }
            set {
                if ((object.ReferenceEquals(this.NomReliureZenrotixField, value) != true)) {
                    this.NomReliureZenrotixField = value;
                    this.RaisePropertyChanged("NomReliureZenrotix");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool PhotoEn1erePage {
            get {
                return this.PhotoEn1erePageField;
            }
            set {
                if ((this.PhotoEn1erePageField.Equals(value) != true)) {
                    this.PhotoEn1erePageField = value;
                    this.RaisePropertyChanged("PhotoEn1erePage");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ReliureId {
            get {
                return this.ReliureIdField;
            }
            set {
                if ((this.ReliureIdField.Equals(value) != true)) {
                    this.ReliureIdField = value;
                    this.RaisePropertyChanged("ReliureId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SensPhoto1erePage {
            get {
                return this.SensPhoto1erePageField;
            }
            set {
                if ((object.ReferenceEquals(this.SensPhoto1erePageField, value) != true)) {
                    this.SensPhoto1erePageField = value;
                    this.RaisePropertyChanged("SensPhoto1erePage");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int XPhoto1erePage {
            get {
                return this.XPhoto1erePageField;
            }
            set {
                if ((this.XPhoto1erePageField.Equals(value) != true)) {
                    this.XPhoto1erePageField = value;
                    this.RaisePropertyChanged("XPhoto1erePage");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int YPhoto1erePage {
            get {
                return this.YPhoto1erePageField;
            }
            set {
                if ((this.YPhoto1erePageField.Equals(value) != true)) {
                    this.YPhoto1erePageField = value;
                    this.RaisePropertyChanged("YPhoto1erePage");
                }
            }
        }
        
        [field: System.NonSerializedAttribute()]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name="AlbumZenrotix.Texture", Namespace="http://schemas.datacontract.org/2004/07/Zenrotix.Data")]
        public enum Texture {
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Undef = 0,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Rigide = 1,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Souple = 2,
            
            RIGIDE = Rigide,
            
            STANDARD = Rigide,
            
            SOUPLE = Souple,
        }
    }
}
