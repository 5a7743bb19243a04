using System;
using System.IO;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Drawing;
using System.Windows.Threading;
using System.Windows.Media.Imaging;
using Zenrotix.TelriTia.Tools;
using TelriTia.Properties;
using System.ComponentModel;
using System.Collections.Generic;
using Zenrotix.TelriTia.ServiceClient;
using System.Windows.Controls;

namespace TelriTia
{
    /// <summary>
    /// The bitmaps, metadata, editing tool and event subscribers are [NonSerialized] and come back
    /// null after deserialization. Path, flags, dates and editing values are kept.
    /// </summary>
    [Serializable]
    public class ImageFile : ImageOrSeparator, INotifyPropertyChanged
    {
        /// <summary>
        /// Le header EXIF a besoin parfois d'être recalculer pour certaines images. Pour les petites résolutions, il ne le fait pas alors que le
        /// header change pour les grandes résolutions. D'où ce nouveau paramétrage qui permet de décider à partir de quel taille on se sent obligé
        /// de recalculer le header.
        /// </summary>
        public const int TAILLE_MINIMUM_IMAGE = 85;

        /// <summary>
        /// Limite au dessus de laquelle un message d'avertissement est renvoyé à l'utilisateur pour trop forte taille d'image
        /// C'est environ 105 Mo de données si 24 bits ARGB
        /// </summary>
        public const int RESOLUTION_MAXIMUM_IMAGE = 66560000;

        /// <summary>
        /// Image attribuée lorsqu'une image n'est pas chargée
        /// </summary>
        public static BitmapFrame UserMustAddPicture_Landscape = null;
        public static BitmapFrame UserMustAddPicture_Portrait = null;
        public static BitmapFrame UserMustAddPicture_Square = null;
        public static BitmapFrame LoadingInProgress = null;
        
        /// <summary>
        /// Héhéhé... les variables de classe en mode static... C'est pas bienvenu mais bon, c'est comme ça... ;)
        /// </summary>
        protected static int? g_THUMB_WIDTH = null;

        // Attention !! Si tu changes ces limites, il va falloir prendre toutes tes jauges de face... Et y'en a plusieurs !!
        public static int THUMB_WIDTH_MIN = 64;

        public static int THUMB_WIDTH_DFLT = 128;

        public static int THUMB_WIDTH_MAX = 500;
        
        /// <summary>
        /// Héhéhé... les variables de classe en mode static... C'est pas bienvenu mais bon, c'est comme ça... ;)
        /// </summary>
        protected static int? g_THUMB_WIDTH_HQ = null;

        public static int THUMB_WIDTH_HQ_MIN = 256;

        /// <summary>
        /// Résolution maximale à l'affichage en pixels pour éviter de filer trop de mémoire et risquer les plantages.
        /// </summary>
        public static int FULLSIZE_MAX_PIXELS = 20000000;

        /// <summary>
        /// Requête pour récupérer l'orientation de l'image dans EXIF
        /// </summary>
        public static string EXIF_ORIENTATION_QUERY = "/app1/ifd/{ushort=274}";

        public static string EXIF_PIXELWIDTH_QUERY = "/app1/ifd/exif/subifd:{uint=40962}";

        public static string EXIF_PIXELHEIGHT_QUERY = "/app1/ifd/exif/subifd:{uint=40963}";

        /// <summary>
        /// La plus petite dimension de l'écran principal en pixels
        /// </summary>
        public static int SCREEN_PIXEL_SIZE
        {
            // SystemParameters gives WPF device-independent units, so on a display scaled above 96
            // DPI this is smaller than the physical pixel count.
            get
            {
                int taille = (int)SystemParameters.PrimaryScreenHeight;
                if (taille > (int)SystemParameters.PrimaryScreenWidth)
                {
                    taille = (int)SystemParameters.PrimaryScreenWidth;
                }
                return (taille);
            }
        }

        /// <summary>
        /// Largeur des vignettes, calculée une seule fois depuis le paramétrage
        /// </summary>
        public static int THUMB_WIDTH
        {
            // The width is computed on the first read and cached for the rest of the process.
            // Later changes to the setting or to the public limits are ignored. A ratio of 0 or
            // less gives the maximum. Examples: 1.5 gives 192, 0.3 gives 38 clamped to 64, and 5
            // gives 640 clamped to 500.
            get
            {
                if (g_THUMB_WIDTH.HasValue) return (g_THUMB_WIDTH.Value);

                double ratio = Settings.Default.IMAGE_THUMB_RATIO;
                if (ratio <= 0)
                {
                    int largeurMax = THUMB_WIDTH_MAX;
                    g_THUMB_WIDTH = largeurMax;
                    return (largeurMax);
                }

                int largeur = (int)(THUMB_WIDTH_DFLT * ratio);
                if (largeur < THUMB_WIDTH_MIN)
                {
                    largeur = THUMB_WIDTH_MIN;
                }
                else if (largeur > THUMB_WIDTH_MAX)
                {
                    largeur = THUMB_WIDTH_MAX;
                }
                g_THUMB_WIDTH = largeur;
                return (largeur);
            }
        }

        /// <summary>
        /// Largeur des vignettes haute qualité, calculée une seule fois depuis le paramétrage
        /// </summary>
        public static int THUMB_WIDTH_HQ
        {
            // The width is cached like THUMB_WIDTH. A PREVIEW_SIZE of 0 or less gives half the
            // smaller screen side, so 540 on 1920 x 1080. Otherwise it is clamped between 256 and
            // that side: 2000 gives 1080 and 100 gives 256. If the screen side is below 256, the
            // minimum still wins.
            get
            {
                if (g_THUMB_WIDTH_HQ.HasValue) return (g_THUMB_WIDTH_HQ.Value);

                int largeur = Settings.Default.PREVIEW_SIZE;
                if (largeur <= 0)
                {
                    largeur = SCREEN_PIXEL_SIZE / 2;
                }
                else
                {
                    largeur = Math.Max(Math.Min(SCREEN_PIXEL_SIZE, largeur), THUMB_WIDTH_HQ_MIN);
                }
                g_THUMB_WIDTH_HQ = largeur;
                return (largeur);
            }
        }

        /// <summary>
        /// Load failures are swallowed. The placeholders then stay null, so Image and FullsizeImage
        /// can return null.
        /// </summary>
        static ImageFile()
        {
            try
            {
                LoadingInProgress = BitmapFrame.Create(new Uri("pack://application:,,,/images/pictLoading.png"));
                UserMustAddPicture_Landscape = BitmapFrame.Create(new Uri("pack://application:,,,/images/pictDropPhotoLandscape.jpg"));
                UserMustAddPicture_Portrait = BitmapFrame.Create(new Uri("pack://application:,,,/images/pictDropPhotoPortrait.jpg"));
                UserMustAddPicture_Square = BitmapFrame.Create(new Uri("pack://application:,,,/images/pictDropPhotoSquare.jpg"));
            }
            catch
            {
            }
        }
        
        /// <summary>
        /// Le path de l'image.
        /// </summary>
        string _path;
        /// <summary>
        /// The setter discards the value; Filename always follows Path.
        /// </summary>
        public string Filename { get { return System.IO.Path.GetFileName(_path); } set { } }
        public string Path
        {
            get { return (_path); }
            set
            {
                // Setting the same path does not rebuild the Uri. Any new value must be an
                // absolute path: a relative one throws UriFormatException and null throws
                // ArgumentNullException.
                if (value == _path) return;
                _path = value;
                _uri = new Uri(_path);
                return;
            }
        }
        /// <summary>
        /// Le nom du fichier pour le FTP, souvent l'idPhoto_numéro de bouton,
        /// déterminé dans la topologie.
        /// </summary>
        string _FTPFilename;

        public string FTPFilename
        {
            get { return (_FTPFilename); }
            set { _FTPFilename = value; }
        }

        Uri _uri;
        public Uri Uri { get { return (_uri); } }

        bool _isFondPage;
        /// <summary>
        /// Permet de savoir si l'image est une image de fond ou pas
        /// De plus, cela peut être utilisé pour ne pas traiter l'image comme une image véritable...
        /// </summary>
        public bool IsFondPage
        {
            get { return _isFondPage; }

            set
            {
                _isFondPage = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsFondPage"));
            }
        }

        /// <summary>
        /// Permet de savoir si l'image est une image de fond ou pas
        /// De plus, cela peut être utilisé pour ne pas traiter l'image comme une image véritable...
        /// </summary>
        bool _isFondPageGlobal;
        public bool IsFondPageGlobal
        {
            get {
                return _isFondPageGlobal;
            }

            set
            {
                _isFondPageGlobal = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsFondPageGlobal"));
            }
        }

        /// <summary>
        /// Si vrai, la vignette est toujours affichée à la place de l'image en taille réelle
        /// </summary>
        bool _alwaysUseThumbnail;

        string _textToolTip = "";
        public string TextToolTip
        {
            get { return (_textToolTip); }
            set
            {
                _textToolTip = value;
                OnPropertyChanged(new PropertyChangedEventArgs("TextToolTip"));
            }
        }

        /// <summary>
        /// -1 until assigned.
        /// </summary>
        int _fondId = -1;
        public int FondID
        {
            get { return (_fondId); }
            set
            {
                _fondId = value;
            }
        }

        int _vignetteID = -1;
        public int VignetteID
        {
            get { return (_vignetteID); }
            set
            {
                _vignetteID = value;
            }

        }

        /// <summary>
        /// Le flag qui indique si l'image en taille réelle a été chargée pour cet objet ImageFile
        /// </summary>
        bool _loaded;
        public bool Loaded { get { return (_loaded); } }

        public bool ToolMorphInitialized { get { return (_imgMorphee != null); } }

        /// <summary>
        /// L'Image en taille réelle de la vignette
        /// </summary>
        [NonSerializedAttribute]
        BitmapFrame _image;

        /// <summary>
        /// Pour stocker la largeur en pixels dans le cache d'images
        /// </summary>
        int _fullPixelWidth = 0;

        /// <summary>
        /// Pour stocker la hauteur en pixels dans le cache d'images
        /// </summary>
        int _fullPixelHeight = 0;


        public BitmapFrame FullsizeImage
        {
            get
            {
                // Unlike Image, this never falls back to the thumbnail.
                if (_loaded) return (_image);
                return LoadingInProgress;
            }
            set
            {
                _image = value;
                if (_image != null)
                {
                    _loaded = true;
                    OnPropertyChanged(new PropertyChangedEventArgs("FullsizeImage"));
                }
                else
                    _loaded = false;
            }

        }

        /// <summary>
        /// Serializers following the ShouldSerialize naming pattern leave this bitmap out.
        /// </summary>
        public bool ShouldSerializeFullsizeImage()
        {
            return false;
        }

        /// <summary>
        /// C'est cette propriété qui renvoie la bonne image à afficher !
        /// Elle fait le libre arbitre entre la vignette globale et l'image en taille réelle
        /// </summary>
        public BitmapFrame Image
        {
            get
            {
                // Image resolves to the full image unless the thumbnail is forced, then to the
                // thumbnail, then to the loading placeholder.
                if (_loaded && !_alwaysUseThumbnail) return (_image);
                if (_thumbLoaded) return (_thumbnail);
                return LoadingInProgress;
            }
            set
            {
                _image = value;

                if (_image != null)
                {
                    _loaded = true;
                    if (!_alwaysUseThumbnail)
                    {
                        // ImageBmp and FileDateStr derive from Image, so they are raised together
                        // with it, and only when the full image is what Image shows. Assigning
                        // null clears _loaded without any notification.
                        OnPropertyChanged(new PropertyChangedEventArgs("Image"));
                        OnPropertyChanged(new PropertyChangedEventArgs("ImageBmp"));
                        OnPropertyChanged(new PropertyChangedEventArgs("FileDateStr"));
                    }
                }
                else
                    _loaded = false;
            }
        }

        public bool ShouldSerializeImage()
        {
            return false;
        }

        /// <summary>
        /// Renvoie l'orientation en tant que membre de l'énumérateur EXIF_ORIENTATION,
        /// des metadata EXIF.
        /// </summary>
        public EXIF_ORIENTATION Orientation
        {
            get
            {
                EXIF_ORIENTATION retour = EXIF_ORIENTATION.Normal;
                try
                {
                    if (_metaData != null && _metaData.GetQuery(EXIF_ORIENTATION_QUERY) != null)
                    {
                        // The tag's text is a number such as "6", which Enum.Parse maps by value
                        // to Clockwise90. A number with no matching member still parses, without
                        // error, into an unnamed value. Unlike the pixel-size getters, errors here
                        // are logged and rethrown.
                        retour = (EXIF_ORIENTATION)Enum.Parse(typeof(EXIF_ORIENTATION), _metaData.GetQuery(EXIF_ORIENTATION_QUERY).ToString());
                        Console.WriteLine(" Orientation EXIF : " + retour.ToString());
                        return retour;
                    }
                }
                catch(Exception e)
                {
                    App.LOGGER.Debug(" Property Orientation with BitmapMetaData throws an exception ! ", e);
                    throw e;
                }
                return retour;
            }
        }

        /// <summary>
        /// Renvoie la largeur de l'image en pixels prise depuis les données ou les métadatas.
        /// </summary>
        public int PixelWidth
        {
            get
            {
                return _fullPixelWidth;
            }
        }

        public int Exif_PixelWidth
        {
            get
            {
                return GetEXIFPixelWidth(_metaData, _fullPixelWidth);
            }
        }

        /// <summary>
        /// Renvoie la hauteur de l'image en pixels prise depuis les données ou les métadatas.
        /// </summary>
        public int PixelHeight
        {
            get
            {
                return _fullPixelHeight;
            }
        }

        public int Exif_PixelHeight
        {
            get
            {
                return GetEXIFPixelHeight(_metaData, _fullPixelHeight);
            }
        }


        public BitmapFrame ImageTraitee
        {
            get
            {
                if (_imgMorphee != null)
                    return _imgMorphee.ImageActuelle;
                return null;
            }
        }

        public bool ShouldSerializeImageTraitee()
        {
            return false;
        }

        [NonSerializedAttribute]
        ToolMorph _imgMorphee;

        public ToolMorph ImageMorphee
        {
            get
            {
                return _imgMorphee;
            }
        }

        public bool ShouldSerializeImageMorphee()
        {
            return false;
        }

        /// <summary>
        /// Le flag qui indique si la vignette a été chargée pour cet objet ImageFile
        /// </summary>        
        bool _thumbLoaded;
        public bool ThumbnailLoaded
        {
            get { return (_thumbLoaded); }
        }

        /// <summary>
        /// La vignette de l'image globale issue de l'assemblage de toutes les images
        /// </summary>
        [NonSerializedAttribute]
        BitmapFrame _thumbnail;


        public BitmapFrame Thumbnail
        {
            get
            {
                return _thumbnail;
            }
            set
            {
                _thumbnail = value;
                if (_thumbnail != null)
                {
                    _thumbLoaded = true;
                    OnPropertyChanged(new PropertyChangedEventArgs("Thumbnail"));
                    // Image is re-raised only when it currently resolves to the thumbnail.
                    if (!_loaded || _alwaysUseThumbnail)
                    {
                        OnPropertyChanged(new PropertyChangedEventArgs("Image"));
                        OnPropertyChanged(new PropertyChangedEventArgs("ImageBmp"));
                        OnPropertyChanged(new PropertyChangedEventArgs("FileDateStr"));
                    }
                }
                else
                    _thumbLoaded = false;
            }
        }

        public bool ShouldSerializeThumbnail()
        {
            return false;
        }


        /// <summary>
        /// MetaData EXIF des images.
        /// </summary>
        [NonSerializedAttribute]
        BitmapMetadata _metaData;

        public BitmapMetadata MetaData { get { return (_metaData); } }

        public bool ShouldSerializeMetaData()
        {
            return false;
        }
        /// <summary>
        /// Date de prise de vue
        /// </summary>
        DateTime _dtDateTaken;

        public DateTime DateTaken { get { return (_dtDateTaken); } }
   
        /// <summary>
        /// Date de création de fichier
        /// </summary>
        DateTime _dtFileCreationTime;

        public DateTime FileCreationTime { get { return (_dtFileCreationTime); } }

        /// <summary>
        /// Date de dernière écriture du fichier de l'image
        /// </summary>
        DateTime _dtFileLastWriteTime;

        public DateTime FileLastWriteTime { get { return (_dtFileLastWriteTime); } set { _dtFileLastWriteTime = value; } }

        public DateTime FileDate
        {
            get
            {
                DateTime dtFile = DateTaken;
                // A year of 1900 or earlier counts as no date, which covers the MinValue sentinel.
                // The order is capture date, then last write, then creation. A photo without an
                // EXIF date shows its last-write time.
                if (dtFile.Year <= 1900) dtFile = FileLastWriteTime;            
                if (dtFile.Year <= 1900) dtFile = FileCreationTime;
                return (dtFile);
            }
        }

        bool _needReload;
        public bool NeedReload
        {
            get { return (_needReload); }
            set { _needReload = value; }
        }

        #region Gestion des propriétés de la photo

        /// <summary>
        /// Zoom pour l'image
        /// </summary>
        Rect _thumbViewBox;

        public Rect ViewBox
        {
            get { return (_thumbViewBox); }

            set { _thumbViewBox = value; }
        }

        double _thumbZoom;

        public double Zoom
        {
            get { return (_thumbZoom); }
            set { _thumbZoom = value; }

        }

        /// <summary>
        /// Angle de rotation de l'image : doit être à zéro au chargement de l'image.
        /// </summary>
        double _angle;

        public double AngleRotation
        {
            get { return (_angle); }
            set { _angle = value; }
        }

        double _scale;

        public double Scale
        {
            get { return (_scale); }
            set { _scale = value; }
        }
        #endregion

        /// <summary>
        /// Ratio largeur/hauteur de l'image issue du ToolMorphee
        /// </summary>
        public double Ratio
        {
            get {
                try
                {
                    if (ImageTraitee != null)
                    {
                        // This is the ratio of the edited image, which the tool builds from the
                        // thumbnail, not from the file. It is 0 when no editing tool exists.
                        double retour = ImageTraitee.Width / ImageTraitee.Height;
                        return (retour);
                    }
                }
                catch { }
                return (0);
            }
        }

        /// <summary>
        /// Flag indiquant si la correction d'yeux rouges doit être appliquée à la photo.        
        /// </summary>
        bool _correctionYeuxRouges = false;

        public bool CorrectionYeuxRouges
        {
            get
            {
                return (_correctionYeuxRouges);
            }
            set
            {
                _correctionYeuxRouges = value;
                OnPropertyChanged(new PropertyChangedEventArgs("CorrectionYeuxRouges"));
            }
        }
        /// <summary>
        /// Indictateur final pour savoir si une photo est sélectionnable ou pas dans l'UI
        /// </summary>
        bool _imageSelectionnable = true;

        public bool ImageSelectionnable
        {
            get { return (_imageSelectionnable); }
            set
            {
                _imageSelectionnable = value;
                OnPropertyChanged(new PropertyChangedEventArgs("ImageSelectionnable"));
            }
        }

        public System.Windows.Visibility ImageFlagVisibility
        {
            get { return System.Windows.Visibility.Collapsed; }
        }

        bool _isImageProfessionnel = false;
        /// <summary>
        /// Flag indiquant si l'image en cours est une image de l'utilisateur ('false) ou une image du professionnel ('true')
        /// </summary>
        public bool IsImageProfessionnel
        {
            get { return (_isImageProfessionnel); }
            set
            {
                _isImageProfessionnel = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsImageProfessionnel"));
            }
        }

        /// <summary>
        /// Flag indiquant si l'image est une image de décoration
        /// </summary>
        public bool IsImageDeco
        {
            get
            {
                if (_path == null || AlbumHelper.CheminImagesDeco == null) return false;

                // This is a plain text prefix test, so case and separators must match how
                // CheminImagesDeco is written.
                return _path.StartsWith(AlbumHelper.CheminImagesDeco);
            }
        }

        /// <summary>
        /// Indique si l'image doit être enregistrée avec sa transparence (PNG)
        /// </summary>
        public bool IsTransparencyRequired
        {
            get
            {
                if (ImageMorphee != null && ImageMorphee.PngRequired) return (true);

                // The extension check ignores case. The result decides between .png and .jpg in
                // TransformerImages.
                string sExtension = System.IO.Path.GetExtension(Path).ToLower();
                if (sExtension == ".png" || sExtension == ".gif") return (true);

                return (false);
            }
        }

        #region INotifyPropertyChanged Members
        /// <summary>
        /// The handlers are kept out of serialization so that subscribers are not saved with the
        /// image.
        /// </summary>
        [NonSerialized()]
        private PropertyChangedEventHandler fb;

        /// <summary>
        /// Méthode pour rajouter la gestion des events au bindings
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                // Lock-free update: if another thread changed the handler list between the read
                // and the swap, CompareExchange returns the newer list and the loop retries.
                PropertyChangedEventHandler fb2;
                PropertyChangedEventHandler fb1 = this.fb;
                do
                {
                    fb2 = fb1;
                    PropertyChangedEventHandler fb3 = (PropertyChangedEventHandler)Delegate.Combine(fb2, value);
                    fb1 = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.fb, fb3, fb2);
                } while (fb1 != fb2);
            }

            remove
            {
                PropertyChangedEventHandler fb2;
                PropertyChangedEventHandler fb1 = this.fb;
                do
                {
                    fb2 = fb1;
                    PropertyChangedEventHandler fb3 = (PropertyChangedEventHandler)Delegate.Remove(fb2, value);
                    fb1 = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.fb, fb3, fb2);
                } while (fb1 != fb2);
            }
        }

        public void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (fb != null)
            {
                try
                {
                    // Handler exceptions are swallowed. A handler that throws stops the handlers
                    // after it for this event.
                    fb(this, e);
                }
                catch {}
            }
        }
        #endregion

        /// <summary>
        /// When the file does not exist, Path, Uri and the file dates stay unset. No image is
        /// loaded here.
        /// </summary>
        public ImageFile(string path)
        {
            if (File.Exists(path))
            {
                _path = path;
                _uri = new Uri(_path);

                FileInfo fi = new FileInfo(path);
                _dtFileCreationTime = fi.CreationTime;
                _dtFileLastWriteTime = fi.LastWriteTime;
            }
        }

        /// <summary>
        /// Permet d'initialiser l'outil de morphing de l'image
        /// </summary>
        public bool InitToolMorph()
        {
            // Editing works on the thumbnail, so it must be loaded first; otherwise this returns
            // false.
            if (_thumbnail == null) return (false);

            if (_imgMorphee == null)
            {
                _imgMorphee = new ToolMorph(_thumbnail);
            }
            else
            {
                // The handler is removed before being added again, so repeated calls still give
                // one ImageTraitee notification per change.
                _imgMorphee.PropertyChanged -= _imgMorphee_PropertyChanged;
            }
            _imgMorphee.Historique = true;
            _imgMorphee.PropertyChanged += _imgMorphee_PropertyChanged;
            
            return (true);
        }

        void _imgMorphee_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ImageActuelle")
            {
                OnPropertyChanged(new PropertyChangedEventArgs("ImageTraitee"));
            }
        }

        /// <summary>
        /// Permet d'initialiser les BitmapFrames à partir de données chargées d'un fichier disque ou d'autres sources...
        /// </summary>
        /// <param name="Fullpicture"></param>
        /// <param name="metadata"></param>
        /// <param name="Thumbnailpicture"></param>
        public void InitBitmapFrames(BitmapFrame Fullpicture, BitmapMetadata metadata, BitmapFrame Thumbnailpicture, int fullpicturePixelWidth, int fullpicturePixelHeight)
        {
            if (Fullpicture != null)
            {
                this.Image = Fullpicture;
                
                _metaData = Fullpicture.Metadata as BitmapMetadata;
                _loaded = true;
            }

            if (metadata != null)
            {
                // Explicit metadata overrides the metadata taken from the full frame.
                _metaData = metadata;
            }
            // The sizes are always overwritten, even when both frames are null.
            _fullPixelWidth = fullpicturePixelWidth;
            _fullPixelHeight = fullpicturePixelHeight;
            
            try
            {
                if (_metaData != null)
                {
                    // A null or unparsable DateTaken leaves MinValue.
                    _dtDateTaken = Convert.ToDateTime(_metaData.DateTaken);
                }
                else
                {
                    _dtDateTaken = Convert.ToDateTime(null);
                }
            }
            catch
            {
                _dtDateTaken = Convert.ToDateTime(null);
            }
        
            // The thumbnail is assigned last. When a full image was given, _loaded is already
            // true, so this does not raise Image a second time. A null thumbnail clears
            // ThumbnailLoaded.
            this.Thumbnail = Thumbnailpicture;
        }

        public void InitBitmapFrames(BitmapFrame Fullpicture, DateTime dateTaken, BitmapFrame Thumbnailpicture, int fullpicturePixelWidth, int fullpicturePixelHeight)
        {
            if (Fullpicture != null)
            {
                this.Image = Fullpicture;

                _metaData = Fullpicture.Metadata as BitmapMetadata;
                _loaded = true;
            }

            _dtDateTaken = dateTaken;

            // In this overload the sizes and the thumbnail are replaced only when a thumbnail is
            // given. The date is always replaced.
            if (Thumbnailpicture != null)
            {
                _fullPixelWidth = fullpicturePixelWidth;
                _fullPixelHeight = fullpicturePixelHeight;
                this.Thumbnail = Thumbnailpicture;
            }
        }

        public void Dispose()
        {
            if (_imgMorphee != null)
            {
                if (_imgMorphee.ImageOrigine != null)
                {
                    BindingOperations.ClearAllBindings(_imgMorphee.ImageOrigine);
                }
                if (_imgMorphee.ImageActuelle != null)
                {
                    BindingOperations.ClearAllBindings(_imgMorphee.ImageActuelle);
                }
                // The editing tool is unhooked before it is dropped, so it can no longer raise
                // ImageTraitee on this object.
                _imgMorphee.PropertyChanged -= _imgMorphee_PropertyChanged;
                _imgMorphee.ImageOrigine = null;
                _imgMorphee = null;
            }

            try
            {
                if (Image != null)
                {
                    BindingOperations.ClearAllBindings(Image);
                }

                if (MetaData != null)
                {
                    BindingOperations.ClearAllBindings(MetaData);
                }

                if (Thumbnail != null)
                {
                    BindingOperations.ClearAllBindings(Thumbnail);
                }
            }
            catch(Exception e)
            {
                App.LOGGER.Debug("ImageFile : Dispose : Exception (ClearAllBindings ...) ", e);
            }

            // Afterwards Loaded and ThumbnailLoaded are false. Path and the editing values are
            // left as they are.
            _metaData = null;
            _image = null;
            _thumbnail = null;
            _loaded = false;
            _thumbLoaded = false;
        }

        public override string ToString()
        {
            return Path;
        }

        /// <summary>
        /// Every image must have an editing tool with a current image, or a NullReferenceException
        /// is logged and rethrown. The method returns true or throws, never false.
        /// </summary>
        public static bool TransformerImages(List<ImageFile> lst, List<System.Windows.Controls.Orientation> lstSens, string sPathEnregImages, int iResolutionImpr,
            int iLongueurChannel, int iLargeurChannel, double dTauxReduc, double iTauxCompr, bool bCrypt, PageRecapCommandeAlbum.MAJInfoProgressionDelegate delegateMajInfo)
        {
            string sapp = sPathEnregImages;
            // An empty or blank folder means the temporary folder plus a subfolder named after the
            // user. A null folder throws at Trim.
            if (sapp.Trim().Equals(""))
            {
                sapp = System.IO.Path.GetTempPath();
                string sNomUser = Environment.UserName;
                sapp = System.IO.Path.Combine(sapp, sNomUser);
            }

            try
            {
                var progress = new ProgressionTraitementPreparationImages(lst.Count, 0, "");

                // The number is never advanced after a file is written. The next image finds that
                // file through File.Exists and moves past it, so each image takes the lowest free
                // number in the folder. The check is per extension, so 00001.jpg and 00001.png can
                // both be produced.
                int numImage = 1;
                int iCpt = 0;
                foreach (ImageFile img in lst)
                {
                    if (delegateMajInfo != null)
                    {
                        // Progress is reported only when a delegate is given, counting from 1.
                        progress.StepCurrent++;
                        progress.Details = "Traitement de l'image " + img.Filename;
                        delegateMajInfo.Invoke(progress);
                    }

                    System.Windows.Rect viewbox = img.ViewBox;

                    string sextension = (img.IsTransparencyRequired ? ".png" : ".jpg");

                    string fichierApp = System.IO.Path.Combine(sapp, numImage.ToString("00000") + sextension);
                    while (File.Exists(fichierApp))
                    {
                        numImage++;
                        fichierApp = System.IO.Path.Combine(sapp, numImage.ToString("00000") + sextension);
                    }

                    ToolMorph.CloneEffets(img.Path, img.ImageMorphee.ListeEffetsString, true, viewbox, img.ImageMorphee.ImageActuelle.PixelWidth, img.AngleRotation, img.Scale, fichierApp);

                    bool bSens = false;
                    System.Windows.Controls.Orientation orientation = System.Windows.Controls.Orientation.Horizontal;
                    // Orientations match images by position. Images beyond the end of lstSens are
                    // resized with bSens false.
                    if (lstSens != null && lstSens.Count > iCpt)
                    {
                        bSens = true;
                        orientation = lstSens[iCpt];
                    }

                    // Compression et réduction effectuées lors de l'enregistrement
                    ToolResize.Resize(fichierApp, fichierApp, bSens, orientation, iResolutionImpr, iLongueurChannel, iLargeurChannel, dTauxReduc, iTauxCompr, bCrypt);
                    // FTPFilename is set only once resizing has succeeded, to the bare generated
                    // name.
                    img.FTPFilename = System.IO.Path.GetFileName(fichierApp);
                    iCpt++;
                }
                return (true);
            }
            catch (Exception e)
            {
                App.SendExceptionToWebServiceLog(e);
                throw e;
            }
        }

        #region Méthodes statiques

        /// <summary>
        /// Enumère les différentes orientations possibles pour une image. Ce sont celles EXIF.        
        /// </summary>
        public enum EXIF_ORIENTATION
        {
            None = 0,

            Normal = 1,

            Mirror = 2,

            MirrorAndFlip = 7,

            Flip = 4,

            FlipAndClockwise90 = 5,

            Clockwise90 = 6,

            Clockwise180 = 3,

            Clockwise270 = 8
        }

        /// <summary>
        /// Renvoie l'orientation en tant que membre de l'énumérateur EXIF_ORIENTATION,
        /// des metadata EXIF.
        /// </summary>
        /// <param name="metaData">Le metadata à interroger</param>
        /// <returns>Le membre de l'enuméré EXIF_ORIENTATION correspondant à l'orientation de l'image</returns>
        public static EXIF_ORIENTATION GetEXIFOrientation(BitmapMetadata metaData)
        {
            EXIF_ORIENTATION retour = EXIF_ORIENTATION.Normal;
            try
            {
                if (metaData != null && metaData.GetQuery(EXIF_ORIENTATION_QUERY) != null)
                {
                    retour = (EXIF_ORIENTATION)Enum.Parse(typeof(EXIF_ORIENTATION), metaData.GetQuery(EXIF_ORIENTATION_QUERY).ToString());
                    return retour;
                }
            }
            catch(Exception e)
            {
                App.LOGGER.Debug(" GetEXIFOrientation with BitmapMetaData throws an exception ! ", e);
                throw e;
            }
            return retour;
        }

        /// <summary>
        /// -1 is returned when the tag is missing or unreadable.
        /// </summary>
        public static int GetEXIFPixelWidth(BitmapMetadata metaData)
        {
            return GetEXIFPixelWidth(metaData, -1);
        }

        public static int GetEXIFPixelWidth(BitmapMetadata metaData, int defaultWidth)
        {
            if(metaData != null)
            {
                try
                {
                    object query = metaData.GetQuery(EXIF_PIXELWIDTH_QUERY);
                    if(query != null)
                    {
                        // The value must fit in 16 bits. Above 32767 Convert throws, the catch
                        // logs it, and the default is returned. Zero or negative values also give
                        // the default.
                        int retour = Convert.ToInt16(query.ToString());
                        if (retour > 0) return (retour);
                    }
                }
                catch (Exception e)
                {
                    App.LOGGER.Debug(" GetExifPixelWidth with BitmapMetaData throws an exception ! ", e);
                }
            }
            return (defaultWidth);
        }

        public static int GetEXIFPixelHeight(BitmapMetadata metaData)
        {
            return GetEXIFPixelHeight(metaData, -1);
        }

        public static int GetEXIFPixelHeight(BitmapMetadata metaData, int defaultHeight)
        {
            if (metaData != null)
            {
                try
                {
                    object query = metaData.GetQuery(EXIF_PIXELHEIGHT_QUERY);
                    if (query != null)
                    {
                        int retour = Convert.ToInt16(query.ToString());
                        if (retour > 0) return (retour);
                    }
                }
                catch (Exception e)
                {
                    App.LOGGER.Debug(" GetEXIFPixelHeight with BitmapMetaData throws an exception ! ", e);
                }
            }
            return (defaultHeight);
        }

        /// <summary>
        /// The helper takes the ratio before the pixel sizes, which is not the order of this
        /// wrapper.
        /// </summary>
        public static Int32Rect ConvertRectThumbnailToInt32RectFullsize(Rect viewBox, int pixelWidth, int pixelHeight, double ratio)
        {
            return ImageHelper.ConvertRectThumbnailToInt32RectFullsize(viewBox, ratio, pixelWidth, pixelHeight);
        }

        #region Surcharges de LoadBitmapFrames

        /// <summary>
        /// Charge la vignette du cliché spécifié par le path/filename.
        /// </summary>
        /// <param name="filename">Le path et le nom du fichier à charger</param>
        /// <param name="bfThumbnail">Le retour du bitmap frame de la vignette</param>
        /// <param name="bfMetadata">Le retour du bitmap frame des metadatas</param>
        /// <returns>True si ok, false sinon</returns>
        public static bool LoadBitmapFrames(string filename, out BitmapFrame bfThumbnail, out BitmapMetadata bfMetadata)
        {
            return LoadBitmapFrames(filename, out bfThumbnail, out bfMetadata, THUMB_WIDTH);
        }

        public static bool LoadBitmapFrames(string filename, out BitmapFrame bfThumbnail, out BitmapMetadata bfMetadata, out int pixelWidth, out int pixelHeight)
        {
            return LoadBitmapFrames(filename, out bfThumbnail, out bfMetadata, out pixelWidth, out pixelHeight, THUMB_WIDTH);
        }

        public static bool LoadBitmapFrames(string filename, out BitmapFrame bfThumbnail, out BitmapMetadata bfMetadata, int previewSize)
        {
            int iWidth, iHeight;
            return LoadBitmapFrames(filename, out bfThumbnail, out bfMetadata, out iWidth, out iHeight, previewSize, false);
        }

        public static bool LoadBitmapFrames(string filename, out BitmapFrame bfThumbnail, out BitmapMetadata bfMetadata, out int pixelWidth, out int pixelHeight,
            int previewSize)
        {
            return LoadBitmapFrames(filename, out bfThumbnail, out bfMetadata, out pixelWidth, out pixelHeight,
                previewSize, false);
        }

        public static bool LoadBitmapFrames(string filename, out BitmapFrame bfThumbnail, out DateTime dtMetadata, out int pixelWidth, out int pixelHeight,
                  int previewSize)
        {
            BitmapMetadata meta = null;
            return LoadBitmapFrames(filename, out bfThumbnail, out meta, out dtMetadata, out pixelWidth, out pixelHeight,
                previewSize, false);
        }

        /// <summary>
        /// Charge une vignette de preview généré à partir du fichier de cliché
        /// </summary>
        /// <param name="filename">Le path et le nom du fichier à charger</param>
        /// <param name="bfThumbnail">Le bitmap frame de la vignette</param>
        /// <param name="bfMetadata">Le retour du bitmap frame des metadatas</param>
        /// <param name="fullPicturePixelWidth">La largeur en pixels du cliché trouvé</param>
        /// <param name="fullPicturePixelHeight">La hauteur en pixels du cliché trouvé</param>
        /// <returns>True si ok, false sinon</returns>
        public static bool LoadBitmapFrames(string filename, out BitmapFrame bfThumbnail, out BitmapMetadata bfMetadata, out int fullPicturePixelWidth,
            out int fullPicturePixelHeight, int previewSize, bool useWriteableBitmap)
        {
            DateTime dt;
            return LoadBitmapFrames(filename, out bfThumbnail, out bfMetadata, out dt, out fullPicturePixelWidth, out fullPicturePixelHeight, previewSize, useWriteableBitmap);
        }

        /// <summary>
        /// Charge la vignette du cliché ; l'image en taille réelle n'est pas chargée (bfFull reste à null).
        /// </summary>
        public static bool LoadBitmapFrames(string filename, out BitmapFrame bfFull, out BitmapMetadata bfMetadata, out BitmapFrame bfThumbnail)
        {
            // bfFull is always null; these overloads only load the thumbnail.
            bfFull = null;
            return LoadBitmapFrames(filename, out bfThumbnail, out bfMetadata, THUMB_WIDTH);
        }

        public static bool LoadBitmapFrames(string filename, out BitmapFrame bfFull, out BitmapMetadata bfMetadata, out BitmapFrame bfThumbnail, int previewSize)
        {
            bfFull = null;
            return LoadBitmapFrames(filename, out bfThumbnail, out bfMetadata, previewSize);
        }

        public static bool LoadBitmapFrames(string filename, out BitmapFrame bfFull, out BitmapMetadata bfMetadata, out BitmapFrame bfThumbnail,
            out int pixWidth, out int pixHeight)
        {
            bfFull = null;
            return LoadBitmapFrames(filename, out bfThumbnail, out bfMetadata, out pixWidth, out pixHeight, THUMB_WIDTH);
        }

        public static bool LoadBitmapFrames(string filename, out BitmapFrame bfFull, out BitmapMetadata bfMetadata, out BitmapFrame bfThumbnail,
            out int pixWidth, out int pixHeight, int previewSize)
        {
            bfFull = null;
            return LoadBitmapFrames(filename, out bfThumbnail, out bfMetadata, out pixWidth, out pixHeight, previewSize);
        }

        public static bool LoadBitmapFrames(string filename, out BitmapFrame bfFull, out DateTime dtMetadata, out BitmapFrame bfThumbnail,
            out int pixWidth, out int pixHeight)
        {
            bfFull = null;
            BitmapMetadata meta = null;
            return LoadBitmapFrames(filename, out bfThumbnail, out meta, out dtMetadata, out pixWidth, out pixHeight, THUMB_WIDTH, false);
        }

        public static bool LoadBitmapFrames(string filename, out BitmapFrame bfFull, out DateTime dtMetadata, out BitmapFrame bfThumbnail,
            out int pixWidth, out int pixHeight, int previewSize)
        {
            bfFull = null;
            BitmapMetadata meta = null;
            return LoadBitmapFrames(filename, out bfThumbnail, out meta, out dtMetadata, out pixWidth, out pixHeight, previewSize, false);
        }
        #endregion

        /// <summary>
        /// Récupère la date de prise de vue depuis les métadatas de l'image décodée
        /// </summary>
        /// <param name="imgDecoder">Le bitmap decoder de l'image complète</param>
        /// <param name="dtMetadata">La date de prise de vue trouvée</param>
        /// <param name="frame">La composante principale de l'image si elle a dû être lue, null sinon</param>
        /// <returns>True si ok, false sinon</returns>
        public static bool LoadBitmapInfo(BitmapDecoder imgDecoder, out DateTime dtMetadata, out BitmapFrame frame)
        {
            // Convert.ToDateTime(null) resolves to the string overload and yields
            // DateTime.MinValue, which this file uses everywhere as "no date".
            dtMetadata = Convert.ToDateTime(null);
            frame = null;
            /// On récupère les données graphiques
            bool bPremier = true;
            // This runs at most two passes. The first pass tries the decoder-level metadata, the
            // second frame 0 and its own metadata. A date found in the first pass ends the loop,
            // and the second pass always ends it.
            while (true)
            {
                BitmapMetadata fullPictureMetaData = null;
                // Decoder-level metadata is only tried on the first pass. A null result or an
                // exception here sends the code straight to frame 0.
                if (bPremier)
                {
                    try
                    {
                        fullPictureMetaData = imgDecoder.Metadata;
                    }
                    catch
                    {
                    }
                }

                /// Si les metaData sont null, soit on n'a pas pu les récupérer, soit la méthode n'a pas été appelée, on,
                /// passe au KO suivant...
                if (fullPictureMetaData == null)
                {
                    /// On recupere la composante principale de l'image, en taille reelle, donc en non Thumbnail
                    frame = imgDecoder.Frames[0];
                    bPremier = false;
                    if (frame.DpiX != frame.DpiY)
                    {
                        return (false);
                    }
                    try
                    {
                        /// On recupere les metaData de ce Frame
                        fullPictureMetaData = frame.Metadata as BitmapMetadata;
                    }
                    catch
                    {
                    }
                }

                /// Enfin on récupère la date de prise de vue, si impossible, c'est que les métadata EXIF ne sont pas dans l'image
                DateTime dateTaken = Convert.ToDateTime(null);
                if (fullPictureMetaData != null)
                {
                    try
                    {
                        string sDate = fullPictureMetaData.DateTaken;
                        if (sDate != null && sDate.Length > 0)
                        {
                            dateTaken = Convert.ToDateTime(sDate);
                        }
                    }
                    catch { }

                    // DateTaken is tried first, then the raw EXIF tags below. Parsing uses
                    // Convert.ToDateTime with the current culture. A string it cannot read is
                    // swallowed and counts as no date.
                    if (dateTaken != Convert.ToDateTime(null))
                    {
                        dtMetadata = dateTaken;
                        break;
                    }
                    else
                    {
                        try
                        {
                            object query = fullPictureMetaData.GetQuery("/app1/ifd/exif/subifd:{uint=36867}");
                            // Si 36867(dateTimeOriginal) n'est pas présent, on essai la 36868(dateTimeDigitized)
                            if (query == null)
                            {
                                query = fullPictureMetaData.GetQuery("/app1/ifd/exif/subifd:{uint=36868}");
                            }
                            if (query != null)
                            {
                                string sDate = query.ToString();
                                if (sDate != null && sDate.Length > 0)
                                {
                                    dateTaken = Convert.ToDateTime(sDate);
                                }

                                if (dateTaken != Convert.ToDateTime(null))
                                {
                                    dtMetadata = dateTaken;
                                    break;
                                }
                            }
                        }
                        catch { }
                    }
                }

                /// Si on a pas pu récupérer de données, on quitte car c'est qu'on ne peut pas lire le fichier !
                if (bPremier == false)
                    break;
                else
                    bPremier = false;
            }
            // True means the file could be read, not that a date was found. Without a date,
            // dtMetadata stays MinValue.
            return (true);
        }

        /// <summary>
        /// The whole file is read only to get the date, and the frame is discarded. Any exception
        /// is logged and gives false with MinValue.
        /// </summary>
        public static bool LoadBitmapInfo(string filename, out DateTime dtMetadata)
        {
            try
            {
                byte[] imgData = File.ReadAllBytes(filename);

                using (MemoryStream imgStream = new MemoryStream(imgData))
                {
                    imgStream.Seek(0, SeekOrigin.Begin);
                    BitmapDecoder imageDecoder = BitmapDecoder.Create(imgStream, BitmapCreateOptions.IgnoreColorProfile, BitmapCacheOption.None);
                    BitmapFrame frame;
                    if (!LoadBitmapInfo(imageDecoder, out dtMetadata, out frame))
                        return (false);
                }
                return (true);
            }
            catch (Exception e)
            {
                App.SendExceptionToWebServiceLog(e);
                App.LOGGER.Debug("ImageFile : LoadBitmapInfo : exception (" + filename + ") ! ", e);
                dtMetadata = Convert.ToDateTime(null);
            }
            return (false);
        }

        /// <summary>
        /// Charge une vignette de preview généré à partir du fichier de cliché
        /// </summary>
        /// <param name="filename">Le path et le nom du fichier à charger</param>
        /// <param name="bfThumbnail">Le bitmap frame de la vignette</param>
        /// <param name="bfMetadata">Le retour du bitmap frame des metadatas</param>
        /// <param name="dtMetadata">La date de prise de vue du cliché à charger</param>
        /// <param name="fullPicturePixelWidth">La largeur en pixels du cliché trouvé</param>
        /// <param name="fullPicturePixelHeight">La hauteur en pixels du cliché trouvé</param>
        /// <returns>True si ok, false sinon</returns>
        public static bool LoadBitmapFrames(string filename, out BitmapFrame bfThumbnail, out BitmapMetadata bfMetadata, out DateTime dtMetadata,
            out int fullPicturePixelWidth, out int fullPicturePixelHeight, int previewSize, bool useWriteableBitmap)
        {
            /// Déclaration des variables et valeurs nécessaires pour OUT
            bfThumbnail = null;
            // All outputs start as failure values: null frames, DateTime.MinValue and -1 sizes. An
            // exception thrown after the sizes are read still returns false but leaves those sizes
            // set.
            bfMetadata = null;
            dtMetadata = Convert.ToDateTime(null);
            /// Déclaration et instanciation des variables globales
            fullPicturePixelWidth = -1;
            fullPicturePixelHeight = -1;

            try
            {
                /// On ne charge pas nativement le fichier sur le disque car sinon il sera verrouille pour accès ecriture
                /// On charge d'abord l'image
                byte[] imgData = File.ReadAllBytes(filename);

                /// On passe par un stream en memoire pour eviter
                /// le verrouillage du fichier
                using (MemoryStream imgStream = new MemoryStream(imgData))
                {
                    imgStream.Seek(0, SeekOrigin.Begin);

                    /// On cree un decodeur qui payera le prix fort en temps
                    /// mais on n'aura plus qu'à le requeter pour retrouver tout ce qu'il nous
                    /// faut ensuite !
                    BitmapDecoder imageDecoder = BitmapDecoder.Create(imgStream, BitmapCreateOptions.IgnoreColorProfile, BitmapCacheOption.None);
                    BitmapFrame frame;

                    // LoadBitmapInfo may already have read frame 0 and passes it back, which
                    // avoids reading it twice. It returns false only for unequal DPI.
                    if (!ImageFile.LoadBitmapInfo(imageDecoder, out dtMetadata, out frame))
                        return (false);

                    /// On recupere la composante principale de l'image si elle n'a pas déjà été lue
                    if (frame == null)
                    {
                        frame = imageDecoder.Frames[0];
                        // Frames whose horizontal and vertical DPI differ are refused. The whole
                        // load then returns false and no preview is made.
                        if (frame.DpiX != frame.DpiY)
                        {
                            return (false);
                        }
                    }

                    BitmapMetadata fullPictureMetaData = frame.Metadata as BitmapMetadata;

                    /// La on a quelque chose d'exploitable...
                    EXIF_ORIENTATION orientation = GetEXIFOrientation(fullPictureMetaData);

                    /// Il faut la hauteur et la largeur en pixels de l'image complète
                    /// La largeur pixelsWidth
                    int pixelsWidth = frame.Metadata != null ? GetEXIFPixelWidth(fullPictureMetaData, frame.PixelWidth) : frame.PixelWidth;
                    /// La hauteur pixelsHeight
                    int pixeslHeight = frame.Metadata != null ? GetEXIFPixelHeight(fullPictureMetaData, frame.PixelHeight) : frame.PixelHeight;

                    /// Mise à jour dans le ImageFile englobant
                    fullPicturePixelWidth = pixelsWidth;
                    // The EXIF size wins over the decoded size when its tag holds a positive
                    // value. The values kept here become PixelWidth/PixelHeight in
                    // InitBitmapFrames.
                    fullPicturePixelHeight = pixeslHeight;

                    /// On mémorise le ratio en largeur / hauteur de l'image complète
                    double ratio = (double)pixelsWidth / (double)pixeslHeight;

                    /// On recupere en premier lieu le Thumbnail inline et on verifie sa largeur
                    /// Pour que sa largeur soit suffisante (pareil pour la hauteur)
                    /// On verifie aussi que le ratio entre le thumbnail et la vraie image sont coherents
                    /// Et enfin que cela ne correspond pas a un cas d'orientation avec rotation
                    double ratioThumb = frame.Thumbnail != null ? (double)frame.Thumbnail.PixelWidth / (double)frame.Thumbnail.PixelHeight : ratio;
                    // This tolerance applies to the width/height ratio. The full-image ratio uses
                    // the EXIF size when present, so 1.333 against 1.35 passes and 1.333 against
                    // 1.36 does not.
                    double deltaRatio = 0.02;
                    // The embedded thumbnail is used only if one side reaches previewSize, its
                    // width/height ratio is within deltaRatio of the full image, and no rotation
                    // is needed. Rotation is excluded because the embedded thumbnail is not turned
                    // here. A 4000 x 3000 image (1.333) with a 160 x 120 thumbnail passes at 128.
                    // A 160 x 90 thumbnail (1.778) fails, and the preview is built from the full
                    // frame.
                    if (frame.Thumbnail != null && (frame.Thumbnail.PixelWidth >= previewSize || frame.Thumbnail.PixelHeight >= previewSize)
                        && Math.Abs(ratio - ratioThumb) <= deltaRatio
                        && orientation != EXIF_ORIENTATION.Clockwise90
                        && orientation != EXIF_ORIENTATION.Clockwise180
                        && orientation != EXIF_ORIENTATION.Clockwise270)
                    {
                        /// On recupere le thumbnail et notre travail est termine, thumbnail OK !

                        TransformedBitmap tb = new TransformedBitmap();
                        tb.BeginInit();
                        tb.Source = frame.Thumbnail;
                        tb.EndInit();
                        WriteableBitmap writeableBitmap = null;
                        // Copying into a WriteableBitmap decodes the pixels now. The decoder was
                        // created with BitmapCacheOption.None and reads from imgStream on demand,
                        // and the using block disposes that stream on exit, so the returned
                        // thumbnail must not depend on it.
                        writeableBitmap = new WriteableBitmap(tb);
                        // A frozen bitmap cannot change afterwards and can be read from threads
                        // other than the one that created it.
                        writeableBitmap.Freeze();
                        bfThumbnail = BitmapFrame.Create(writeableBitmap);
                        bfThumbnail.Freeze();
                    }
                    else
                    {
                        /// On doit créer le preview ici :
                        /// Si pas de vignette OU le defaut de dimension vu plus haut : pas assez grande OU
                        /// on a une image avec rotation
                        /// on calcule à partir de la taille en pixels de l'image
                        /// Et de la taille attendue pour le preview
                        TransformedBitmap previewBitmap = new TransformedBitmap();
                        previewBitmap.BeginInit();
                        previewBitmap.Source = frame;

                        int hauteur = frame.PixelHeight;
                        int largeur = frame.PixelWidth;

                        /// La hauteur thumb = previewSize et la largeur thumb = previewSize * (largeur/hauteur)
                        int hauteurThumb = previewSize;
                        // Portrait and square images get height = previewSize, and the width is
                        // scaled with integer division, which truncates. With previewSize 128, a
                        // 3000 x 4000 image gives 3000*128/4000 = 96, so the preview is 96 x 128.
                        // A zero height throws here, and the outer catch returns false.
                        int largeurThumb = (int)((frame.PixelWidth * hauteurThumb) / hauteur);
                        if (hauteur < largeur)
                        {
                            /// Si l'image est plus large que haute (landscape), la largeur thumb = previewSize et la hauteur thumb = previewSize * (hauteur/largeur)
                            largeurThumb = previewSize;
                            // Landscape images swap the roles: the width becomes previewSize. A
                            // 4000 x 3000 image gives 128 x 96, so the long side always ends at
                            // previewSize.
                            hauteurThumb = (int)((frame.PixelHeight * largeurThumb) / (double)largeur);
                        }

                        /// Calcul des ratios
                        double ratio1 = (double)largeurThumb / (double)largeur;
                        // Separate X and Y factors make the result land exactly on the truncated
                        // whole-pixel size. For 4000 x 2999 at 128, the height is 95, so ratio2 =
                        // 95/2999 ≈ 0.03168 while ratio1 = 0.032.
                        double ratio2 = (double)hauteurThumb / (double)hauteur;

                        /// Compilation Transformation
                        TransformGroup transform1 = new TransformGroup();
                        // The scale is added before the rotation, and the sizes above come from
                        // the unrotated frame. A 90 or 270 turn therefore swaps them: a 4000 x
                        // 3000 frame tagged Clockwise90 gives a 96 x 128 preview.
                        transform1.Children.Add(new ScaleTransform(ratio1, ratio2));
                        // Only the three Clockwise members rotate. Mirror, Flip and every other
                        // value leave the pixels as stored.
                        switch (orientation)
                        {
                            case EXIF_ORIENTATION.Clockwise90:
                                transform1.Children.Add(new RotateTransform(90));
                                break;
                            case EXIF_ORIENTATION.Clockwise180:
                                transform1.Children.Add(new RotateTransform(180));
                                break;
                            case EXIF_ORIENTATION.Clockwise270:
                                transform1.Children.Add(new RotateTransform(270));
                                break;
                        }

                        previewBitmap.Transform = transform1;
                        previewBitmap.EndInit();

                        WriteableBitmap writeableBitmap = null;
                        writeableBitmap = new WriteableBitmap(previewBitmap);
                        writeableBitmap.Freeze();
                        bfThumbnail = BitmapFrame.Create(writeableBitmap);
                        bfThumbnail.Freeze();
                    }
                    // This runs after both branches, so the embedded and the generated preview go
                    // through the same conversion.
                    bfThumbnail = WpfUtil.ConvertPixelFormat(imageDecoder, bfThumbnail);
                }
                return (true);
            }
            catch (Exception e)
            {
                App.SendExceptionToWebServiceLog(e);
                App.LOGGER.Debug("ImageFile : LoadBitmapFrames : exception (" + filename + ") ! ", e);
            }
            return (false);
        }

        /// <summary>
        /// Charge le cliché en taille brute pour la zone designee par le fichier
        /// </summary>
        /// <param name="filename">Le path et le nom du fichier à charger</param>
        /// <returns>Le Bitmapframe créé ou null</returns>
        public static BitmapFrame LoadFullSizeFrame(string filename, bool useWriteableBitmap)
        {
            // The loop body runs once. It either returns the frame or breaks out to return null.
            while (true)
            {
                MemoryStream imageStream = null;
                BitmapFrame bf;
                try
                {
                    /// On ne charge pas nativement le fichier sur le disque car sinon il sera verrouille pour accès ecriture
                    /// On charge d'abord l'image
                    byte[] imgData = File.ReadAllBytes(filename);
                    imageStream = new MemoryStream(imgData);
                    imageStream.Seek(0, SeekOrigin.Begin);

                    /// On cree un decodeur qui payera le prix fort en temps
                    /// mais on n'aura plus qu'à le requeter pour retrouver tout ce qu'il nous
                    /// faut ensuite !
                    BitmapDecoder imageDecoder = BitmapDecoder.Create(imageStream, BitmapCreateOptions.IgnoreColorProfile, BitmapCacheOption.None);

                    BitmapFrame frame = imageDecoder.Frames[0];

                    /// Conversion du format de pixels si nécessaire
                    frame = WpfUtil.ConvertPixelFormat(imageDecoder, frame);

                    bool bResampleRequired = false;
                    double dScaleX = 1;
                    double dScaleY = 1;
                    int region = frame.PixelWidth * frame.PixelHeight;
                    if (region > FULLSIZE_MAX_PIXELS)
                    {
                        bResampleRequired = true;
                        // Using the same factor on both axes keeps the aspect ratio and brings the
                        // pixel count to about FULLSIZE_MAX_PIXELS. 8000 x 6000 = 48,000,000 gives
                        // sqrt(20/48) ≈ 0.645, about 5164 x 3873.
                        dScaleX = Math.Sqrt((double)FULLSIZE_MAX_PIXELS / (double)region);
                        dScaleY = Math.Sqrt((double)FULLSIZE_MAX_PIXELS / (double)region);
                    }

                    EXIF_ORIENTATION orientation = GetEXIFOrientation(frame.Metadata as BitmapMetadata);
                    // The image is rebuilt only when scaling or rotation is needed. Scale comes
                    // before rotation, as in the preview code.
                    if (bResampleRequired || orientation == EXIF_ORIENTATION.Clockwise90 || orientation == EXIF_ORIENTATION.Clockwise180 || orientation == EXIF_ORIENTATION.Clockwise270)
                    {
                        TransformedBitmap tb = new TransformedBitmap();
                        tb.BeginInit();
                        tb.Source = frame;
                        TransformGroup group = new TransformGroup();
                        if (bResampleRequired)
                        {
                            group.Children.Add(new ScaleTransform(dScaleX, dScaleY));
                        }

                        switch (orientation)
                        {
                            case EXIF_ORIENTATION.Clockwise90:
                                group.Children.Add(new RotateTransform(90));
                                break;
                            case EXIF_ORIENTATION.Clockwise180:
                                group.Children.Add(new RotateTransform(180));
                                break;
                            case EXIF_ORIENTATION.Clockwise270:
                                group.Children.Add(new RotateTransform(270));
                                break;
                        }

                        tb.Transform = group;
                        tb.EndInit();
                        WriteableBitmap wbfFull = null;
                        wbfFull = new WriteableBitmap(tb);
                        wbfFull.Freeze();
                        bf = BitmapFrame.Create(wbfFull);
                        bf.Freeze();
                        // The WriteableBitmap built above holds its own copy of the pixels, so
                        // nothing reads the stream any more.
                        if (imageStream != null) imageStream.Close();
                    }
                    else
                    {
                        /// Pas de redimensionnement, ni de rotation
                        bf = frame;
                        // The stream is not closed in this branch. With BitmapCacheOption.None the
                        // decoded frame can still read its pixels from it.
                        bf.Freeze();
                        if (bf.Metadata != null) bf.Metadata.Freeze();
                    }
                }
                catch (Exception e)
                {
                    App.SendExceptionToWebServiceLog(e);
                    App.LOGGER.Debug("ImageFile : LoadFullSizeFrame : exception ! ", e);
                    break;
                }
                return (bf);
            }

            return (null);
        }
        #endregion

        public BitmapFrame ImageBmp { get { return (Image); } }

        /// <summary>
        /// Uses the current culture's date format. It is raised together with Image.
        /// </summary>
        public string FileDateStr { get { return (FileDate.ToString()); } }

        /// <summary>
        /// Permet de récupérer une ImageFile depuis un objet contenu dans le paquet de data passé en paramètre
        /// </summary>
        /// <param name="data">Le paquet de données déplacé sur le conteneur</param>
        /// <returns>L'objet contenu dans le dataobject ou null</returns>
        public static ImageFile GetFromDataObject(IDataObject data, bool bLoadFullSize)
        {
            if (data.GetDataPresent(typeof(ImageFile)))
            {
                return data.GetData(typeof(ImageFile)) as ImageFile;
            }
            else if (data.GetDataPresent(typeof(ImageFilePtr)))
            {
                // The drag data holds either an ImageFile or an ImageFilePtr whose imageLoad
                // produces one. data must not be null.
                return ((ImageFilePtr)data.GetData(typeof(ImageFilePtr))).imageLoad(bLoadFullSize);
            }
            return (null);
        }
    }
}
