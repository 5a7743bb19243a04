using System;
using System.Collections;
using System.IO;
using System.Xml.Serialization;
using System.Windows;
using System.Windows.Media;

namespace TelriTia
{
   [Serializable()]
   [System.Diagnostics.DebuggerStepThrough()]
   [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
   [System.Runtime.Serialization.DataContractAttribute(Name="CommandeAlbumCadre", Namespace="http://schemas.datacontract.org/2004/07/Zenrotix.Data")]
   public class CadreAlbumData : Zenrotix.TelriTia.ServiceClient.Service.CommandeAlbumCadre
   {
      [Serializable()]
      public enum CadreType
      {
         Undef,
         Image,
         Text
      }

      CadreType _type = CadreType.Undef;
      bool _cadreFige = false;
      bool _contenuCadreObligatoire = false;
      bool _contenuCadreFige = false;

      bool _cadreArrierePlan = false;
      bool _cadreCalendrierMensuel = false;

      public CadreType ContentType
      {
         get { return _type;  }
         set
         {
            if (_type != value)
            {
               _type = value;
               ZoneTexte = (_type == CadreType.Text) ? true : false;
               RaisePropertyChanged("ContentType");
            }
         }
      }
      public bool CadreNonModifiable
      {
         get { return _cadreFige; }
         set { _cadreFige = value; }
      }
      public bool ContenuCadreObligatoire
      {
         get { return _contenuCadreObligatoire; }
         set { _contenuCadreObligatoire = value; }
      }
      public bool ContenuCadreNonModifiable
      {
         get { return _contenuCadreFige; }
         set { _contenuCadreFige = value; }
      }
      public bool CadreArrierePlan
      {
         get { return _cadreArrierePlan; }
         set { _cadreArrierePlan = value; }
      }
      public bool CadreCalendrierMensuel
      {
         get { return _cadreCalendrierMensuel; }
         set { _cadreCalendrierMensuel = value; }
      }

      // PhotoImage
      string _imgFileLocation = "";
      public string ImageFileLocation
      {
         get { return _imgFileLocation; }
         set { _imgFileLocation = value; m_ImageVpathUpper = null; }
      }
      [XmlIgnore]
      private string m_ImageVpathUpper;
      [XmlIgnore]
      public string ImageVpathUpper
      {
         get
         {
            if (!string.IsNullOrEmpty(m_ImageVpathUpper))
               return m_ImageVpathUpper;

            if (string.IsNullOrEmpty(_imgFileLocation))
               return "";

            return m_ImageVpathUpper = MediaUtils.RetrieveMediaVpath(_imgFileLocation).ToUpper();
         }
      }

      int _imgFileIndex = -1; 
      public int ImageFileIndex { get { return _imgFileIndex; } set { _imgFileIndex = value; } }

      ArrayList _imgFileEffects = new ArrayList();
      public ArrayList ImageFileEffects { get { return _imgFileEffects; } set { _imgFileEffects = value; } }
      double _angleRotationImage = 0.0;
      public double AngleRotationImage
      {
         get { return _angleRotationImage; }
         set
         {
            if (value != _angleRotationImage)
            {
               _angleRotationImage = value;
               RaisePropertyChanged("AngleRotationImage");
            }
         }
      }
      Rect _viewBox;
      public Rect ViewBox { get { return _viewBox; } set { _viewBox = value; } }
      // Text
      string _textText = "";
      public string TextText { get { return _textText; } set { _textText = value; } }
      [NonSerialized]
      FontFamily _textFont = FindDefaultFontFamily();
      string _textFont_Source = FindDefaultFontFamily().Source;
      [XmlIgnore]
      public FontFamily TextFont 
      {
         get { return _textFont; } 
         set 
         { 
            if (_textFont != value)
            {
               _textFont = value;
               _textFont_Source = _textFont.Source;
               RaisePropertyChanged("TextFont");
            }
         } 
      }
      public string TextFont_Source { get { return _textFont_Source ; } set { _textFont_Source= value; } }
      double _textSize = 10;
      public double TextSize
      {
         get { return _textSize; }
         set
         {
            if (_textSize != value)
            {
               _textSize = value;
               RaisePropertyChanged("TextSize");
            }
         }
      }
      [NonSerialized]
      FontStyle _textStyle = FontStyles.Normal;
      string _textStyle_Serial = FontStyles.Normal.ToString();
      [XmlIgnore]
      public FontStyle TextStyle {
         get { return _textStyle; } 
         set 
         { 
            if (_textStyle != value)
            {
               _textStyle = value;
               _textStyle_Serial = _textStyle.ToString();
               RaisePropertyChanged("TextStyle");
            }
         } 
      }
      public string TextStyle_Serial { get { return _textStyle_Serial; } set { _textStyle_Serial = value; } }
      [NonSerialized]
      FontWeight _textWeight = FontWeights.Normal;
      string _textWeight_Serial = FontWeights.Normal.ToString();
      [XmlIgnore]
      public FontWeight TextWeight 
      {
         get { return _textWeight; } 
         set
         {
            if (_textWeight != value)
            {
               _textWeight = value;
               _textWeight_Serial = _textWeight.ToString();
               RaisePropertyChanged("TextWeight");
            }
         } 
      }
      public string TextWeight_Serial { get { return _textWeight_Serial; } set { _textWeight_Serial = value; } }
      string _textHAlign_Serial = TextAlignment.Left.ToString();
      TextAlignment _textHAlign;
      [XmlIgnore]
      public TextAlignment TextHorizontalAlignment
      {
         get { return _textHAlign; } 
         set
         {
            if (_textHAlign != value)
            {
               _textHAlign = value;
               _textHAlign_Serial = _textHAlign.ToString();
               RaisePropertyChanged("TextHorizontalAlignment");
            }
         } 
      }
      public string TextHorizontalAlignment_Serial { get { return _textHAlign_Serial; } set { _textHAlign_Serial = value; } }
      [NonSerialized]
      Color _textForeground = Colors.White;
      string _textForeground_serial = Colors.White.ToString();
      [XmlIgnore]
      public Color TextForeground 
      {
         get { return _textForeground; } 
         set
         {
            if (_textForeground != value)
            {
               _textForeground = value;
               _textForeground_serial = _textForeground.ToString();
               RaisePropertyChanged("TextForeground");
            }
         } 
      }
      public string TextForeground_Serial { get { return _textForeground_serial; } set { _textForeground_serial = value; } }
      [NonSerialized]
      Color _textBackground = Colors.Transparent;
      string _textBackground_serial = Colors.Transparent.ToString();
      [XmlIgnore]
      public Color TextBackground 
      {
         get { return _textBackground; } 
         set
         {
            if (_textBackground != value)
            {
               _textBackground = value;
               _textBackground_serial = _textBackground.ToString();
               RaisePropertyChanged("TextBackground");
            }
         } 
      }
      public string TextBackground_Serial { get { return _textBackground_serial; } set { _textBackground_serial = value; } }
      // Liseré entourant le cadre
      [NonSerialized]
      Color _couleurLisere = Colors.Black;
      string _couleurLisere_serial = Colors.Black.ToString();
      [XmlIgnore]
      public Color Couleur_Lisere
      {
         get { return _couleurLisere; }
         set
         {
            if (_couleurLisere != value)
            {
               _couleurLisere = value;
               _couleurLisere_serial = _couleurLisere.ToString();
               RaisePropertyChanged("Couleur_Lisere");
            }
         }
      }
      public string Couleur_Lisere_Serial { get { return _couleurLisere_serial; } set { _couleurLisere_serial = value; } }
      [NonSerialized]
      Visibility _lisereVisibility = Visibility.Visible;
      string _lisereVisibility_serial = Visibility.Visible.ToString();
      [XmlIgnore]
      public Visibility LisereVisibility
      {
         get { return _lisereVisibility; }
         set
         {
            if (_lisereVisibility != value)
            {
               _lisereVisibility = value;
               _lisereVisibility_serial = _lisereVisibility.ToString();
               RaisePropertyChanged("LisereVisibility");
            }
         }
      }
      public string LisereVisibility_Serial { get { return _lisereVisibility_serial; } set { _lisereVisibility_serial = value; } }
      public CadreAlbumData()
      {
      }

      public static FontFamily FindDefaultFontFamily()
      {
         FontFamily font = new FontFamily();
         foreach (FontFamily font1 in Fonts.SystemFontFamilies)
         {
            if (font1.Source == "Arial")
            {
               font = font1;
               break;
            }
         }

         return font;
      }

      // Copie de l'image de transfert vers le répertoire de l'imprimante en cas de transfert réseau => ftp via le publisher
      string _FTPFilename = "";
      string _imgTransfertSrcLocation;
      long _imgTransfertSrcSize;

      public string FilenameTransfertSource // nom de fichier de l'image référencée dans ce cadre, pour l'impression publisher
      {
         get
         {
            return Path.GetFileName(_imgTransfertSrcLocation);
         }
      }
      public string PathTransfertSource // chemin complet vers l'image à transférer via le publisher
      {
         get
         {
            return _imgTransfertSrcLocation;
         }
         set
         { 
            _imgTransfertSrcLocation = value;
         }
      }
      public long SizeTransfertSource
      {
         get
         {
            return _imgTransfertSrcSize;
         }
         set
         {
            _imgTransfertSrcSize = value;
         }
      }
      public string FTPFilename
      {
         get { return _FTPFilename; }
         set { _FTPFilename = value; }
      }
   }
}
