/*
 * Pairs one image source, held in the inherited fileInfo as a Facebook photo, a portable-device
 * file or a drive file, with the ImageFile the UI displays, and raises PropertyChanged so bound
 * views refresh. imageLoad first makes a local copy when the source needs one. It then returns
 * image untouched when FileIsUpTodate holds, and otherwise calls the inherited LoadThumb and hands
 * the results to Update. Update writes the new frames, path and dates into image and announces
 * ImageBmp and FileDateStr. Several UI properties forward straight to image, so they need it
 * non-null.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Media.Imaging;
using static MediaUtils;
using FacebookGraphAPI;
using System.Threading;

namespace TelriTia
{
    /// <summary>
    /// ImageFile holds the UI version of the info about an image file
    /// </summary>
    public class ImageFilePtr : InfoImageFile, IDisposable, System.ComponentModel.INotifyPropertyChanged
    {
        public ImageFile image;
        protected bool _imageUsed;
        public DateTime? dateTaken = null;

        /// <summary>
        /// Picks the preview file by source type: a Facebook file fetched at THUMB_WIDTH by
        /// THUMB_WIDTH, the device's thumbnail file, or the drive's final path for size 0; any
        /// other fileInfo type throws.
        /// </summary>
        public ImageFilePtr(InfoImageId info, int previewSize) : base(info, previewSize)
        {
            // calcul d'une image 'rapide' pour la preview
            if (fileInfo is FacebookPhoto)
            {
                FacebookPhoto finfo = fileInfo as FacebookPhoto;
                FacebookPhotoFile photofile = finfo.GetFile(ImageFile.THUMB_WIDTH, ImageFile.THUMB_WIDTH);
                image = new ImageFile(photofile.TempFilePath);
            }
            else if (fileInfo is WPDcontentFile)
            {
                WPDcontentFile finfo = fileInfo as WPDcontentFile;
                image = new ImageFile(finfo.ThumbFilePath);
            }
            else if (fileInfo is PBDriveFileInfo)
            {
                PBDriveFileInfo finfo = fileInfo as PBDriveFileInfo;
                image = new ImageFile(finfo.GetFinalFilePath(0, false));
            }
            else throw new Exception("InfoImageId.LoadThumb unsupported fileInfo");
        }
    
        /// <summary>
        /// Wraps an ImageFile that is already loaded. This constructor and the next one use the
        /// parameterless base constructor, so _thumbSize stays 0 and FileIsUpTodate returns false
        /// for any requested size above 0 until ThumbnailSize is set.
        /// </summary>
        public ImageFilePtr(FacebookPhoto photo, ImageFile file)
        {
            image=file;
            fileInfo=photo;
            fileDesc=photo.Name;
            filePath=photo.Vpath;
            _dt = photo.Date.ToLocalTime();
        }
        
        public ImageFilePtr(PBDriveFileInfo finfo, ImageFile file)
        {
            image = file;
            fileInfo = finfo;
            fileDesc = finfo.Name;
            filePath = finfo.Vpath;
            _dt = finfo.LocalDate;
        }

        /// <summary>
        /// Only drops the reference to image, and the finalizer calls it as well; properties that
        /// forward to image must not be used afterwards.
        /// </summary>
        public void Dispose()
        {
            if (image == null) return;
            image = null;
        }

        ~ImageFilePtr()
        {
            this.Dispose();
        }


        public bool ImageSelectionnable
        {
            get
            {
                return image.ImageSelectionnable;
            }
            set
            {
                image.ImageSelectionnable = value;
                OnPropertyChanged(new PropertyChangedEventArgs("ImageSelectionnable"));
            }
        }

        public bool ImageUsed
        {
            get
            {
                return _imageUsed;
            }
            set
            {
                if (_imageUsed == value)
                    return;

                _imageUsed = value;
                // The notification names ImageFlagVisibility because that property is computed
                // from this flag; no event is raised under the name ImageUsed.
                OnPropertyChanged(new PropertyChangedEventArgs("ImageFlagVisibility"));
            }
        }

        public bool IsImageProfessionnel
        {
            get
            {
                return image.IsImageProfessionnel;
            }
            set
            {
                image.IsImageProfessionnel = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsImageProfessionnel"));
            }
        }


        /// <summary>
        /// Stores freshly decoded frames and sizes in image, then refreshes the dates. _dt takes
        /// info.FileDate, which for imageLoad's call with this is the previous dateTaken when one
        /// was set, and otherwise the old _dt.
        /// </summary>
        public void Update(InfoImageId info, string finalFilepath, BitmapFrame Fullpicture, DateTime dtMetadata, BitmapFrame Thumbnailpicture, int fullpicturePixelWidth, int fullpicturePixelHeight)
        {
            image.InitBitmapFrames(Fullpicture, dtMetadata, Thumbnailpicture, fullpicturePixelWidth, fullpicturePixelHeight);
            _dt = info.FileDate;
            image.FileLastWriteTime = _dt;
            if (finalFilepath != null)
                image.Path = finalFilepath;
            // Convert.ToDateTime on a null string gives DateTime.MinValue, the value meaning that
            // there is no metadata date; any other date becomes dateTaken and so takes over
            // FileDate.
            if (dtMetadata != Convert.ToDateTime((string)null)) dateTaken = dtMetadata;
            else dateTaken = null;
            OnPropertyChanged(new PropertyChangedEventArgs("ImageBmp"));
            OnPropertyChanged(new PropertyChangedEventArgs("FileDateStr"));
        }



        public bool Loaded
        {
            get
            {
                return image.Loaded;
            }
        }
        public bool ThumbnailLoaded
        {
            get
            {
                return image.ThumbnailLoaded;
            }
        }

        /// <summary>
        /// Returns the current image, or null on failure. bLoadFullSize picks THUMB_WIDTH_HQ over
        /// THUMB_WIDTH and also asks LoadThumb to keep the source file. Any exception is shown in a
        /// message box and turned into a null result.
        /// </summary>
        public ImageFile imageLoad(bool bLoadFullSize)
        {
            try
            {
                string finalFilepath;
                BitmapFrame Fullpicture, Thumbnailpicture;
                DateTime dtMetadata;
                int fullpicturePixelWidth, fullpicturePixelHeight;

                // Makes a local copy first when the source requires one, which also repoints
                // image.Path.
                if (localRetrieveRequired)
                {
                    localRetrieveNow();
                }

                // Skips decoding when an earlier load at least this large is still valid; Facebook
                // sources never pass this check.
                if (FileIsUpTodate(bLoadFullSize ? ImageFile.THUMB_WIDTH_HQ : ImageFile.THUMB_WIDTH))
                    return image;
                if (!LoadThumb(out finalFilepath,
                    out Fullpicture, out dtMetadata,
                    out Thumbnailpicture,
                    out fullpicturePixelWidth, out fullpicturePixelHeight,
                    bLoadFullSize ? ImageFile.THUMB_WIDTH_HQ : ImageFile.THUMB_WIDTH, bLoadFullSize))
                    return null;
                this.Update(this, finalFilepath,
                    Fullpicture, dtMetadata,
                    Thumbnailpicture,
                    fullpicturePixelWidth, fullpicturePixelHeight);
                return image;
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "Photo&Book error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            return null;
        }

        #region Accesseurs UI (BitmapFrame etc.)

        public BitmapFrame ImageBmp
        {
            get
            {
                return image.Image;
            }
        }

        /// <summary>
        /// Prefers the description with line breaks flattened; without one it asks image, rather
        /// than deriving a name from filePath as the base class does.
        /// </summary>
        public override string Filename
        {
            get
            {
                if (fileDesc != null)
                    return fileDesc.Replace('\n', ' ').Replace("\r", "");
                return image.Filename;
            }
        }
        public string FileDateStr
        {
            get
            {
                return FileDate.ToString();
            }
        }
        public override System.DateTime FileDate
        {
            get
            {
                // The metadata date set by Update wins over the source date kept in _dt.
                if (dateTaken.HasValue)
                    return dateTaken.Value;
                return _dt;
            }
        }
        public System.Windows.Visibility ImageFlagVisibility
        {
            get
            {
                if (ImageUsed == false)
                    return System.Windows.Visibility.Collapsed;
                else
                    return System.Windows.Visibility.Visible;
            }
            set
            {
                ImageUsed = (value == System.Windows.Visibility.Visible);
            }
        }

        #endregion

        #region serie 1 : Event PropertyChanged + OnPropertyChanged
        private PropertyChangedEventHandler PropertyChangedHandler;
        /// <summary>
        /// Lock-free add and remove. Each loop reads the current delegate, builds the combined or
        /// reduced one, and publishes it with CompareExchange only if no other thread changed the
        /// field meanwhile; otherwise it retries.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEventHandler handler = PropertyChangedHandler;
                PropertyChangedEventHandler newHandler, currentValue;
                do
                {
                    currentValue = handler;
                    newHandler =
                       (PropertyChangedEventHandler)Delegate.Combine(currentValue, value);
                    handler = Interlocked.CompareExchange(
                       ref PropertyChangedHandler, newHandler, currentValue);
                }
                while (handler != currentValue);
            }
            remove
            {
                PropertyChangedEventHandler handler = PropertyChangedHandler;
                PropertyChangedEventHandler newHandler, currentValue;
                do
                {
                    currentValue = handler;
                    newHandler = (PropertyChangedEventHandler)Delegate
                       .Remove(currentValue, value);
                    handler = Interlocked.CompareExchange(
                       ref PropertyChangedHandler, newHandler, currentValue);
                }
                while (handler != currentValue);
            }
        }

        /// <summary>
        /// Raises the event synchronously on the calling thread. An exception from a handler is
        /// swallowed, so a setter or a load does not fail, but subscribers after the failing one
        /// are not called.
        /// </summary>
        public void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (this.PropertyChangedHandler != null)
            {
                try
                {
                    this.PropertyChangedHandler(this, e);
                }
                catch (System.Exception)
                {
                }
            }
        }

        #endregion
        #region localRetrieveRequired (bool) & localRetrieveNow (=copie si necessaire)
        /// <summary>
        /// True only for drive files that report TempRetrieveRequired and for device files not yet
        /// loaded and kept; Facebook sources and a null fileInfo give false.
        /// </summary>
        public bool localRetrieveRequired
        {
            get
            {
                if (fileInfo == null)
                    return false;
                if (fileInfo is PBDriveFileInfo)
                    return (fileInfo as PBDriveFileInfo).TempRetrieveRequired;
                if (fileInfo is WPDcontentFile)
                    return !(fileInfo as WPDcontentFile).LoadedAndKept;
                return false;
            }
        }
        /// <summary>
        /// Callers check localRetrieveRequired first, because a null fileInfo or any source other
        /// than a drive or device file throws, a Facebook photo included.
        /// </summary>
        public bool localRetrieveNow()
        {
            if (fileInfo == null)
                throw new Exception("Unexpected call to localRetrieveNow (2)");
            if (fileInfo is PBDriveFileInfo)
            {
                PBDriveFileInfo finfo = fileInfo as PBDriveFileInfo;
                finfo.TempRetrieveNow(); // télécharge le fichier
                image.Path = finfo.TempPath;
                return false; // pas de fichier temp associé à l'image
            }
            if (fileInfo is WPDcontentFile)
            {
                var wpdfile=fileInfo as WPDcontentFile;
                // The device branch only repoints image at the existing temp file and flags that
                // file to keep; unlike the drive branch, it starts no retrieval here.
                image.Path = wpdfile.TempFilePath;
                wpdfile.TempFileToKeep();
                return true; // on peut supprimer le fichier temp associé à l'image
            }
            throw new Exception("Unexpected call to localRetrieveNow");
        }

        #endregion
        /// <summary>
        /// Null for every source that is not a drive file.
        /// </summary>
        public MediaUtils.PBDriveInfo Drive
        {
            get
            {
                if (fileInfo is MediaUtils.PBDriveFileInfo)
                {
                    return (fileInfo as MediaUtils.PBDriveFileInfo).Drive;
                }
                return null;
            }
        }
    }
}
