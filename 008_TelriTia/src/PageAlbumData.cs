using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Windows;
using System.Xml.Serialization;

namespace TelriTia
{
    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "CommandeAlbumPage", Namespace = "http://schemas.datacontract.org/2004/07/Zenrotix.Data")]
    [System.Xml.Serialization.XmlInclude(typeof(CadreAlbumData))]
    public class PageAlbumData : Zenrotix.TelriTia.ServiceClient.Service.CommandeAlbumPage
    {
        private int _pageNumReel = -1;
        private bool _pageTrouee = false;
        private bool _pageFigee = false;
        private bool _fondFige = false;
        private Rect _ouverture;
        private string _couleurFondPage = "";
        private int _coulMatID = -1;
        private int _vignetteID = -1;
        private bool _fondPageUtilisateur = false;
        private string _fondPageLocation = "";
        private bool _pageTemplate = false;
        private bool _pageCalendrierMensuel = false;

        private List<CadreAlbumData> _cadres = new List<CadreAlbumData>();
        public PageAlbumData()
            : base()
        {

        }

        #region Property

        public int NumeroPageReel
        {
            get
            {
                return this._pageNumReel;
            }
            set
            {
                if ((this._pageNumReel != value))
                {
                    this._pageNumReel = value;
                    this.RaisePropertyChanged("NumeroPageReel");
                }
            }
        }
        public bool PageTrouee
        {
            get
            {
                return this._pageTrouee;
            }
            set
            {
                if ((this._pageTrouee != value))
                {
                    this._pageTrouee = value;
                    this.RaisePropertyChanged("PageTrouee");
                }
            }
        }
        public Rect Ouverture
        {
            get
            {
                return this._ouverture;
            }
            set
            {
                if ((this._ouverture != value))
                {
                    this._ouverture = value;
                    this.RaisePropertyChanged("Ouverture");
                }
            }
        }
        public bool PageNonModifiable
        {
            get
            {
                return this._pageFigee;
            }
            set
            {
                if ((this._pageFigee != value))
                {
                    this._pageFigee = value;
                    this.RaisePropertyChanged("PageNonModifiable");
                }
            }
        }
        public bool FondNonModifiable
        {
            get
            {
                return this._fondFige;
            }
            set
            {
                if ((this._fondFige != value))
                {
                    this._fondFige = value;
                    this.RaisePropertyChanged("FondNonModifiable");
                }
            }
        }
        public string FondCouleur
        {
            get
            {
                return this._couleurFondPage;
            }
            set
            {
                if ((this._couleurFondPage != value))
                {
                    this._couleurFondPage = value;
                    this.RaisePropertyChanged("FondCouleur");
                }
            }
        }
        public int CoulMatID
        {
            get
            {
                return this._coulMatID;
            }
            set
            {
                if ((this._coulMatID != value))
                {
                    this._coulMatID = value;
                    this.RaisePropertyChanged("CoulMatID");
                }
            }
        }
        public int VignetteID
        {
            get
            {
                return this._vignetteID;
            }
            set
            {
                if ((this._vignetteID != value))
                {
                    this._vignetteID = value;
                    this.RaisePropertyChanged("VignetteID");
                }
            }
        }
        public bool FondUtilisateur
        {
            get
            {
                return this._fondPageUtilisateur;
            }
            set
            {
                if ((this._fondPageUtilisateur != value))
                {
                    this._fondPageUtilisateur = value;
                    this.RaisePropertyChanged("FondUtilisateur");
                }
            }
        }
        public string FondLocation
        {
            get
            {
                return this._fondPageLocation;
            }
            set
            {
                if ((this._fondPageLocation != value))
                {
                    this._fondPageLocation = value;
                    this.RaisePropertyChanged("FondLocation");
                }
            }
        }
        public bool PageTemplate
        {
            get { return this._pageTemplate; }
            set { this._pageTemplate = value; }
        }

        public bool PageCalendrierMensuel
        {
            get { return this._pageCalendrierMensuel; }
            set { this._pageCalendrierMensuel = value; }
        }

        [System.Xml.Serialization.XmlArrayAttribute("CadresPageAlbumData", IsNullable = false)]
        [System.Xml.Serialization.XmlArrayItemAttribute("CadrePageAlbumData")]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public List<CadreAlbumData> CadresPageAlbum
        {
            get
            {
                return this._cadres;
            }
            set
            {
                if ((object.ReferenceEquals(this._cadres, value) != true))
                {
                    this._cadres = value;
                    this.RaisePropertyChanged("Cadres");
                }
            }
        }
        public int NbCadresImage
        {
            get
            {
                int nb = 0;
                foreach (CadreAlbumData page in this.CadresPageAlbum)
                {
                    if ((page.ContentType == CadreAlbumData.CadreType.Image) && (page.ImageFileIndex >= 0))
                    {
                        nb++;
                    }
                }
                return nb;
            }
        }
        #endregion
    }

}
