namespace Zenrotix.TelriTia.ServiceClient.Service {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="HistoConsoCommande", Namespace="http://schemas.datacontract.org/2004/07/Zenrotix.Data")]
    public class HistoConsoCommande : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ConsommateurIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CoutEnPacksField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime DateCommandeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double FraisDePortEurosField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int FraisDePortPackField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double FraisDePriseEnChargeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double MontantField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NumeroField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ReferenceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private HistoConsoCommande.StatutCommande StatutField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string StatutPaiementField;

        [System.NonSerializedAttribute()]
        private System.ComponentModel.PropertyChangedEventHandler _PropertyChanged;
        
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
        public int ConsommateurId {
            get {
                return this.ConsommateurIdField;
            }
            set {
                if ((this.ConsommateurIdField.Equals(value) != true)) {
                    this.ConsommateurIdField = value;
                    this.RaisePropertyChanged("ConsommateurId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int CoutEnPacks {
            get {
                return this.CoutEnPacksField;
            }
            set {
                if ((this.CoutEnPacksField.Equals(value) != true)) {
                    this.CoutEnPacksField = value;
                    this.RaisePropertyChanged("CoutEnPacks");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime DateCommande {
            get {
                return this.DateCommandeField;
            }
            set {
                if ((this.DateCommandeField.Equals(value) != true)) {
                    this.DateCommandeField = value;
                    this.RaisePropertyChanged("DateCommande");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double FraisDePortEuros {
            get {
                return this.FraisDePortEurosField;
            }
            set {
                if ((this.FraisDePortEurosField.Equals(value) != true)) {
                    this.FraisDePortEurosField = value;
                    this.RaisePropertyChanged("FraisDePortEuros");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int FraisDePortPack {
            get {
                return this.FraisDePortPackField;
            }
            set {
                if ((this.FraisDePortPackField.Equals(value) != true)) {
                    this.FraisDePortPackField = value;
                    this.RaisePropertyChanged("FraisDePortPack");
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
        public string Numero {
            get {
                return this.NumeroField;
            }
            set {
                if ((object.ReferenceEquals(this.NumeroField, value) != true)) {
                    this.NumeroField = value;
                    this.RaisePropertyChanged("Numero");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Reference {
            get {
                return this.ReferenceField;
            }
            set {
                if ((object.ReferenceEquals(this.ReferenceField, value) != true)) {
                    this.ReferenceField = value;
                    this.RaisePropertyChanged("Reference");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public HistoConsoCommande.StatutCommande Statut {
            get {
                return this.StatutField;
            }
            set {
                if ((this.StatutField.Equals(value) != true)) {
                    this.StatutField = value;
                    this.RaisePropertyChanged("Statut");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StatutPaiement {
            get {
                return this.StatutPaiementField;
            }
            set {
                if ((object.ReferenceEquals(this.StatutPaiementField, value) != true)) {
                    this.StatutPaiementField = value;
                    this.RaisePropertyChanged("StatutPaiement");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                this._PropertyChanged = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(this._PropertyChanged, value)));
            }
            remove {
                this._PropertyChanged = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(this._PropertyChanged, value)));
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this._PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name="HistoConsoCommande.StatutCommande", Namespace="http://schemas.datacontract.org/2004/07/Zenrotix.Data")]
        public enum StatutCommande {
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Creee = 0,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Recue = 1,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            TirageDebute = 2,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            TirageFini = 3,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Annulee = 4,
        }
    }
}

namespace Zenrotix.TelriTia.ServiceClient.Service {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Assistant", Namespace="http://schemas.datacontract.org/2004/07/Zenrotix.Data")]
    public class Assistant : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LibelleField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int NbCodesGeneresField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int NbCodesUtilisesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int PacksField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int PhotIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Tarif.TypeTarif TypeTarifField;

        [System.NonSerializedAttribute()]
        private System.ComponentModel.PropertyChangedEventHandler _PropertyChanged;
        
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
        public int NbCodesGeneres {
            get {
                return this.NbCodesGeneresField;
            }
            set {
                if ((this.NbCodesGeneresField.Equals(value) != true)) {
                    this.NbCodesGeneresField = value;
                    this.RaisePropertyChanged("NbCodesGeneres");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int NbCodesUtilises {
            get {
                return this.NbCodesUtilisesField;
            }
            set {
                if ((this.NbCodesUtilisesField.Equals(value) != true)) {
                    this.NbCodesUtilisesField = value;
                    this.RaisePropertyChanged("NbCodesUtilises");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Packs {
            get {
                return this.PacksField;
            }
            set {
                if ((this.PacksField.Equals(value) != true)) {
                    this.PacksField = value;
                    this.RaisePropertyChanged("Packs");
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
        public Tarif.TypeTarif TypeTarif {
            get {
                return this.TypeTarifField;
            }
            set {
                if ((this.TypeTarifField.Equals(value) != true)) {
                    this.TypeTarifField = value;
                    this.RaisePropertyChanged("TypeTarif");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                this._PropertyChanged = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(this._PropertyChanged, value)));
            }
            remove {
                this._PropertyChanged = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(this._PropertyChanged, value)));
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this._PropertyChanged;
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
    [System.Runtime.Serialization.DataContractAttribute(Name="Tirage", Namespace="http://schemas.datacontract.org/2004/07/Zenrotix.Data")]
    public class Tirage : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool AvecMargesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ChannelField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DescriptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool FdpcIgnoreField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IdImageTirageField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IdTirageParentField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> ImprimanteBorneIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ImprimanteBorneLibField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ImprimanteBorneNomWindowsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsFacturerEnPacksField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int LargeurField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int LongueurField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool MasquerCadreRedimField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool MasquerFormatTirageField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NomSimpleField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NomTechniqueField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int NumeroGroupeFormatField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int NumeroGroupePapierField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> PackQtyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int PhotographeIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> PositionAffichageField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PrefixeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool TemplateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool TemplateCalendrierMoisField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int TemplateHauteurField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int TemplateLargeurField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool TemplateRectoVersoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Tarif.TypeTarif TypeDeTarifField;

        [System.NonSerializedAttribute()]
        private System.ComponentModel.PropertyChangedEventHandler _PropertyChanged;
        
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
        public bool AvecMarges {
            get {
                return this.AvecMargesField;
            }
            set {
                if ((this.AvecMargesField.Equals(value) != true)) {
                    this.AvecMargesField = value;
                    this.RaisePropertyChanged("AvecMarges");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Channel {
            get {
                return this.ChannelField;
            }
            set {
                if ((this.ChannelField.Equals(value) != true)) {
                    this.ChannelField = value;
                    this.RaisePropertyChanged("Channel");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description {
            get {
                return this.DescriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.DescriptionField, value) != true)) {
                    this.DescriptionField = value;
                    this.RaisePropertyChanged("Description");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool FdpcIgnore {
            get {
                return this.FdpcIgnoreField;
            }
            set {
                if ((this.FdpcIgnoreField.Equals(value) != true)) {
                    this.FdpcIgnoreField = value;
                    this.RaisePropertyChanged("FdpcIgnore");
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
        public int IdImageTirage {
            get {
                return this.IdImageTirageField;
            }
            set {
                if ((this.IdImageTirageField.Equals(value) != true)) {
                    this.IdImageTirageField = value;
                    this.RaisePropertyChanged("IdImageTirage");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int IdTirageParent {
            get {
                return this.IdTirageParentField;
            }
            set {
                if ((this.IdTirageParentField.Equals(value) != true)) {
                    this.IdTirageParentField = value;
                    this.RaisePropertyChanged("IdTirageParent");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> ImprimanteBorneId {
            get {
                return this.ImprimanteBorneIdField;
            }
            set {
                if ((this.ImprimanteBorneIdField.Equals(value) != true)) {
                    this.ImprimanteBorneIdField = value;
                    this.RaisePropertyChanged("ImprimanteBorneId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ImprimanteBorneLib {
            get {
                return this.ImprimanteBorneLibField;
            }
            set {
                if ((object.ReferenceEquals(this.ImprimanteBorneLibField, value) != true)) {
                    this.ImprimanteBorneLibField = value;
                    this.RaisePropertyChanged("ImprimanteBorneLib");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ImprimanteBorneNomWindows {
            get {
                return this.ImprimanteBorneNomWindowsField;
            }
            set {
                if ((object.ReferenceEquals(this.ImprimanteBorneNomWindowsField, value) != true)) {
                    this.ImprimanteBorneNomWindowsField = value;
                    this.RaisePropertyChanged("ImprimanteBorneNomWindows");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsFacturerEnPacks {
            get {
                return this.IsFacturerEnPacksField;
            }
            set {
                if ((this.IsFacturerEnPacksField.Equals(value) != true)) {
                    this.IsFacturerEnPacksField = value;
                    this.RaisePropertyChanged("IsFacturerEnPacks");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Largeur {
            get {
                return this.LargeurField;
            }
            set {
                if ((this.LargeurField.Equals(value) != true)) {
                    this.LargeurField = value;
                    this.RaisePropertyChanged("Largeur");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Longueur {
            get {
                return this.LongueurField;
            }
            set {
                if ((this.LongueurField.Equals(value) != true)) {
                    this.LongueurField = value;
                    this.RaisePropertyChanged("Longueur");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool MasquerCadreRedim {
            get {
                return this.MasquerCadreRedimField;
            }
            set {
                if ((this.MasquerCadreRedimField.Equals(value) != true)) {
                    this.MasquerCadreRedimField = value;
                    this.RaisePropertyChanged("MasquerCadreRedim");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool MasquerFormatTirage {
            get {
                return this.MasquerFormatTirageField;
            }
            set {
                if ((this.MasquerFormatTirageField.Equals(value) != true)) {
                    this.MasquerFormatTirageField = value;
                    this.RaisePropertyChanged("MasquerFormatTirage");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NomSimple {
            get {
                return this.NomSimpleField;
            }
            set {
                if ((object.ReferenceEquals(this.NomSimpleField, value) != true)) {
                    this.NomSimpleField = value;
                    this.RaisePropertyChanged("NomSimple");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NomTechnique {
            get {
                return this.NomTechniqueField;
            }
            set {
                if ((object.ReferenceEquals(this.NomTechniqueField, value) != true)) {
                    this.NomTechniqueField = value;
                    this.RaisePropertyChanged("NomTechnique");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int NumeroGroupeFormat {
            get {
                return this.NumeroGroupeFormatField;
            }
            set {
                if ((this.NumeroGroupeFormatField.Equals(value) != true)) {
                    this.NumeroGroupeFormatField = value;
                    this.RaisePropertyChanged("NumeroGroupeFormat");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int NumeroGroupePapier {
            get {
                return this.NumeroGroupePapierField;
            }
            set {
                if ((this.NumeroGroupePapierField.Equals(value) != true)) {
                    this.NumeroGroupePapierField = value;
                    this.RaisePropertyChanged("NumeroGroupePapier");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> PackQty {
            get {
                return this.PackQtyField;
            }
            set {
                if ((this.PackQtyField.Equals(value) != true)) {
                    this.PackQtyField = value;
                    this.RaisePropertyChanged("PackQty");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int PhotographeId {
            get {
                return this.PhotographeIdField;
            }
            set {
                if ((this.PhotographeIdField.Equals(value) != true)) {
                    this.PhotographeIdField = value;
                    this.RaisePropertyChanged("PhotographeId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> PositionAffichage {
            get {
                return this.PositionAffichageField;
            }
            set {
                if ((this.PositionAffichageField.Equals(value) != true)) {
                    this.PositionAffichageField = value;
                    this.RaisePropertyChanged("PositionAffichage");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Prefixe {
            get {
                return this.PrefixeField;
            }
            set {
                if ((object.ReferenceEquals(this.PrefixeField, value) != true)) {
                    this.PrefixeField = value;
                    this.RaisePropertyChanged("Prefixe");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Template {
            get {
                return this.TemplateField;
            }
            set {
                if ((this.TemplateField.Equals(value) != true)) {
                    this.TemplateField = value;
                    this.RaisePropertyChanged("Template");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool TemplateCalendrierMois {
            get {
                return this.TemplateCalendrierMoisField;
            }
            set {
                if ((this.TemplateCalendrierMoisField.Equals(value) != true)) {
                    this.TemplateCalendrierMoisField = value;
                    this.RaisePropertyChanged("TemplateCalendrierMois");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int TemplateHauteur {
            get {
                return this.TemplateHauteurField;
            }
            set {
                if ((this.TemplateHauteurField.Equals(value) != true)) {
                    this.TemplateHauteurField = value;
                    this.RaisePropertyChanged("TemplateHauteur");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int TemplateLargeur {
            get {
                return this.TemplateLargeurField;
            }
            set {
                if ((this.TemplateLargeurField.Equals(value) != true)) {
                    this.TemplateLargeurField = value;
                    this.RaisePropertyChanged("TemplateLargeur");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool TemplateRectoVerso {
            get {
                return this.TemplateRectoVersoField;
            }
            set {
                if ((this.TemplateRectoVersoField.Equals(value) != true)) {
                    this.TemplateRectoVersoField = value;
                    this.RaisePropertyChanged("TemplateRectoVerso");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Tarif.TypeTarif TypeDeTarif {
            get {
                return this.TypeDeTarifField;
            }
            set {
                if ((this.TypeDeTarifField.Equals(value) != true)) {
                    this.TypeDeTarifField = value;
                    this.RaisePropertyChanged("TypeDeTarif");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                this._PropertyChanged = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(this._PropertyChanged, value)));
            }
            remove {
                this._PropertyChanged = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(this._PropertyChanged, value)));
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this._PropertyChanged;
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
    [System.Runtime.Serialization.DataContractAttribute(Name="AssistantActivation", Namespace="http://schemas.datacontract.org/2004/07/Zenrotix.Data")]
    public class AssistantActivation : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int AssistIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ClefField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime DateCreationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LibelleField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private AssistantActivationConso[] ListeUtilisationCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ListeUtilisationCodeChargeeField;

        [System.NonSerializedAttribute()]
        private System.ComponentModel.PropertyChangedEventHandler _PropertyChanged;
        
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
        public int AssistId {
            get {
                return this.AssistIdField;
            }
            set {
                if ((this.AssistIdField.Equals(value) != true)) {
                    this.AssistIdField = value;
                    this.RaisePropertyChanged("AssistId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Clef {
            get {
                return this.ClefField;
            }
            set {
                if ((object.ReferenceEquals(this.ClefField, value) != true)) {
                    this.ClefField = value;
                    this.RaisePropertyChanged("Clef");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime DateCreation {
            get {
                return this.DateCreationField;
            }
            set {
                if ((this.DateCreationField.Equals(value) != true)) {
                    this.DateCreationField = value;
                    this.RaisePropertyChanged("DateCreation");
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
        public AssistantActivationConso[] ListeUtilisationCode {
            get {
                return this.ListeUtilisationCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.ListeUtilisationCodeField, value) != true)) {
                    this.ListeUtilisationCodeField = value;
                    this.RaisePropertyChanged("ListeUtilisationCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ListeUtilisationCodeChargee {
            get {
                return this.ListeUtilisationCodeChargeeField;
            }
            set {
                if ((this.ListeUtilisationCodeChargeeField.Equals(value) != true)) {
                    this.ListeUtilisationCodeChargeeField = value;
                    this.RaisePropertyChanged("ListeUtilisationCodeChargee");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                this._PropertyChanged = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(this._PropertyChanged, value)));
            }
            remove {
                this._PropertyChanged = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(this._PropertyChanged, value)));
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this._PropertyChanged;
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
    [System.Runtime.Serialization.DataContractAttribute(Name="AssistantActivationConso", Namespace="http://schemas.datacontract.org/2004/07/Zenrotix.Data")]
    public class AssistantActivationConso : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int AssistantActivationIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ConsIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ConsNomField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ConsPrenomField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime DateUtilisationField;

        [System.NonSerializedAttribute()]
        private System.ComponentModel.PropertyChangedEventHandler _PropertyChanged;
        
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
        public int AssistantActivationId {
            get {
                return this.AssistantActivationIdField;
            }
            set {
                if ((this.AssistantActivationIdField.Equals(value) != true)) {
                    this.AssistantActivationIdField = value;
                    this.RaisePropertyChanged("AssistantActivationId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ConsID {
            get {
                return this.ConsIDField;
            }
            set {
                if ((this.ConsIDField.Equals(value) != true)) {
                    this.ConsIDField = value;
                    this.RaisePropertyChanged("ConsID");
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
        public System.DateTime DateUtilisation {
            get {
                return this.DateUtilisationField;
            }
            set {
                if ((this.DateUtilisationField.Equals(value) != true)) {
                    this.DateUtilisationField = value;
                    this.RaisePropertyChanged("DateUtilisation");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                this._PropertyChanged = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(this._PropertyChanged, value)));
            }
            remove {
                this._PropertyChanged = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(this._PropertyChanged, value)));
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this._PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
