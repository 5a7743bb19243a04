#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.TelriTia.Tools;
using Zenrotix.Tools;


#endregion


namespace TelriTia
{
    #region

    #endregion

    [Serializable]
    [DataContract(Name = "LigneDeCommande", Namespace = "http://schemas.datacontract.org/2004/07/Zenrotix.Data")]
    [System.CodeDom.Compiler.GeneratedCode("System.Runtime.Serialization", "3.0.0.0")]
    public class ImageTirageData : LigneDeCommande
    {
        #region PROPRIETES (accesseurs)

        private string _format = "";

        public string Format
        {
            get { return _format; }
            set
            {
                if (_format != value)
                {
                    _format = value;
                    RaisePropertyChanged("Format");
                }
            }
        }


        private int _qualite = -1;


        #endregion

        #region CHAMPS

        private string _imgFileLocation = "";
        private int _imgFileIndex = -1;
        private List<ImageTirageDataOperation> _imgFileOperations = new List<ImageTirageDataOperation>();
        private string _FTPFilename = "";

        #endregion

        #region CONSTRUCTEURS

        public ImageTirageData()
        {
        }

        #endregion


        public class DefaultParams
        {
            public double widthRef { get; set; }

            public double heightRef { get; set; }

            public double widthCadre { get; set; }

            public double heightCadre { get; set; }

            public ImageTirageData.OrientationCadre orientationCadre { get; set; }

            public double scale { get; set; }

            public double translateX { get; set; }

            public double translateY { get; set; }
        }

        [Serializable]
        public enum OrientationCadre
        {
            UNDEF = 0,
            HORIZONTAL = 1,
            VERTICAL = 2
        }

        [Serializable]
        public enum QualiteImage
        {
            LOW = 0,
            NORMAL = 1,
            GOOD = 2,
            EXCELLENT = 3
        }

        private int _presetQuantite;

        public int QuantitePreset
        {
            get { return _presetQuantite; }
            set
            {
                _presetQuantite = value;
            }
        }
        public int Qualite
        {
            get { return _qualite; }
            set
            {
                if (_qualite != value)
                {
                    _qualite = value;
                    RaisePropertyChanged("Qualite");
                }
            }
        }
        public Zenrotix.TelriTia.ServiceClient.Service.Tirage Tirage
        {
            get { return _tirage; }
            set
            {
                if (_tirage != value)
                {
                    _tirage = value;
                    TirageId = _tirage == null ? -1 : _tirage.Id;
                    Channel = _tirage == null ? Channel : _tirage.Channel;

                    RaisePropertyChanged("Tirage");
                }
            }
        }
        public string ImageFileLocation
        {
            get { return _imgFileLocation; }
            set
            {
                _imgFileLocation = value;
            }
        }

        public string FinalImageFileLocation { set; get; }

        [NonSerialized] private ImageFile _image;
        public ImageFile ImageFile
        {
            get { return _image; }
            set
            {
                _image = value;
            }
        }
        public int ImageFileIndex
        {
            get { return _imgFileIndex; }
            set
            {
                _imgFileIndex = value;
            }
        }
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public List<ImageTirageDataOperation> ImageTirageDataOperations
        {
            get { return _imgFileOperations; }
            set
            {
                _imgFileOperations = value;
            }
        }

        private bool _cadrageValide;

        public bool CadrageValide
        {
            get { return _cadrageValide; }
            set
            {
                if (value != _cadrageValide)
                {
                    _cadrageValide = value;
                    RaisePropertyChanged("CadrageValide");
                }
            }
        }

        private bool _hasPositionData;

        public bool HasPositionData
        {
            get { return _hasPositionData; }
            set
            {
                if (value != _hasPositionData)
                {
                    _hasPositionData = value;
                    RaisePropertyChanged("HasPositionData");
                }
            }
        }

        private ImageTirageData.OrientationCadre _orientationCadreTirage = ImageTirageData.OrientationCadre.UNDEF;

        public ImageTirageData.OrientationCadre OrientationCadreTirage
        {
            get { return _orientationCadreTirage; }
            set
            {
                if (value != _orientationCadreTirage)
                {
                    _orientationCadreTirage = value;
                    RaisePropertyChanged("OrientationCadreTirage");
                }
            }
        }
        private double _angleRotationImage = 0.0;

        public double TranslateXImage
        {
            get { return _translateXImage; }
            set
            {
                if (value != _translateXImage)
                {
                    _translateXImage = value;
                    RaisePropertyChanged("TranslateXImage");
                }
            }
        }
        private double _translateYImage;

        public double TranslateYImage
        {
            get { return _translateYImage; }
            set
            {
                if (value != _translateYImage)
                {
                    _translateYImage = value;
                    RaisePropertyChanged("TranslateYImage");
                }
            }
        }
        private double _translateXImage;

        public double ScaleImage
        {
            get { return _scaleImage; }
            set
            {
                if (value != _scaleImage)
                {
                    _scaleImage = value;
                    RaisePropertyChanged("ScaleImage");
                }
            }
        }
        private double _scaleImage;

        public double Scale_ImageUsedWidth
        {
            get { return _scale_ImageUsedWidth; }
            set
            {
                if (value != _scaleImage)
                {
                    _scale_ImageUsedWidth = value;
                    RaisePropertyChanged("Scale_ImageUsedWidth");
                }
            }
        }
        private double _scale_ImageUsedWidth;
        private double _scale_ImageUsedHeight;
        public double Scale_ImageUsedHeight
        {
            get { return _scale_ImageUsedHeight; }
            set
            {
                if (value != _scaleImage)
                {
                    _scale_ImageUsedHeight = value;
                    RaisePropertyChanged("Scale_ImageUsedHeight");
                }
            }
        }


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

        private bool _correctionYeuxRouge;
        public bool YeuxRouge
        {
            get { return _correctionYeuxRouge; }
            set
            {
                if (value != _correctionYeuxRouge)
                {
                    _correctionYeuxRouge = value;
                    RaisePropertyChanged("YeuxRouge");
                }
            }
        }

        public Rect ViewBox { get; set; }

        private string _imgTransfertSrcLocation;
        private long _imgTransfertSrcSize;
        private Tirage _tirage;

        public string FilenameTransfertSource
        {
            get { return Path.GetFileName(_imgTransfertSrcLocation); }
        }

        public string FTPFilename
        {
            get { return _FTPFilename; }
            set { _FTPFilename = value; }
        }

        public string PathTransfertSource
        {
            get { return _imgTransfertSrcLocation; }
            set { _imgTransfertSrcLocation = value; }
        }

        public long SizeTransfertSource
        {
            get { return _imgTransfertSrcSize; }
            set { _imgTransfertSrcSize = value; }
        }

        public void Dispose()
        {
            if (_image != null)
                _image.Dispose();
        }

        public static bool TransformerImages(
            List<ImageTirageData> lst,
            Panel container,
            string sPathEnregImages,
            PageRecapCommandeAlbum.MAJInfoProgressionDelegate delegateMajInfo)
        {
            return TransformerImages(lst,
                container,
                sPathEnregImages,
                0,
                0,
                0,
                0,
                0,
                0,
                false,
                delegateMajInfo,
                null,
                false);
        }

        public static bool TransformerImages(
            List<ImageTirageData> lst,
            Panel container,
            string sPathEnregImages,
            int iResolutionImpr,
            int iNumChannel,
            int iLongueurChannel,
            int iLargeurChannel,
            double dTauxReduc,
            double iTauxCompr,
            bool bCrypt,
            PageRecapCommandeAlbum.MAJInfoProgressionDelegate delegateMajInfo,
            ArrayList rawExtTransfertIfPossible,
            bool bForceTransfertAsRaw)
        {
            string sPathEnreg = sPathEnregImages;
            if (sPathEnreg.Trim().Equals(""))
            {
                sPathEnreg = Path.GetTempPath();
                sPathEnreg = Path.Combine(sPathEnreg, Environment.UserName);
            }

            try
            {
                ProgressionTraitementPreparationImages prog = new ProgressionTraitementPreparationImages(
                    lst.Count,
                    0,
                    "");

                foreach (var imgTirData in lst)
                {
                    var imageFile = imgTirData.ImageFile;

                    if (delegateMajInfo != null)
                    {
                        prog.StepCurrent += 1;
                        prog.Details = "Traitement de l'image " + imageFile.Filename;
                        delegateMajInfo(prog);
                    }

                    var filename = Util.SupprimerCaracteresAccentues(Path.GetFileNameWithoutExtension(imageFile.Path));
                    var extension = Path.GetExtension(imageFile.Path).ToUpper();

                    var bTransferAsRaw = bForceTransfertAsRaw ||
                                         (rawExtTransfertIfPossible != null && rawExtTransfertIfPossible.Contains(extension));
                    if (filename.Length > 50)
                        filename = filename.Substring(0, 50);
                    if (bTransferAsRaw)
                    {
                        if ((imageFile.ImageMorphee.ListeEffetsString != null && imageFile.ImageMorphee.ListeEffetsString.Count > 0) ||
                            imgTirData.CadrageValide)
                        {
                            bTransferAsRaw = false;
                        }
                    }
                    if (!bTransferAsRaw || extension == null)
                    {
                        extension = ".jpg";
                    }
                    else
                    {
                        extension = extension.ToLower();
                    }

                    string sFileName;
                    do
                    {
                        var iAlea = DateTime.Now.ToString("HHmmssfff");

                        var sQte = imgTirData.YeuxRouge ? "YR_" : "";
                        sQte += imgTirData.Quantite.ToString();

                        sFileName = sQte + "_" + iAlea;
                        if (iNumChannel > 0)
                            sFileName += "_CH" + iNumChannel.ToString("000");

                        sFileName += extension;

                        sFileName = Path.Combine(sPathEnreg, sFileName);

                    } while (File.Exists(sFileName));

                    imageFile.FTPFilename = Path.GetFileName(sFileName);
                    imgTirData.FTPFilename = Path.GetFileName(sFileName);

                    if (bTransferAsRaw)
                    {
                        // au final on transfère seulement l'original
                        ToolResize.Transfer(imageFile.Path, sFileName, bCrypt);
                    }
                    else
                    {
                        ToolMorph.CloneEffets(imageFile.Path, imageFile.ImageMorphee.ListeEffetsString, false, new Rect(), 0, sFileName);
                        GC.Collect();

                        if (imgTirData.CadrageValide || iResolutionImpr <= 0)
                        {
                            RecadreImage(container, imgTirData, sFileName);
                        }

                        if (iResolutionImpr <= 0)
                        {
                            if (bCrypt)
                            {
                                ToolResize.Transfer(sFileName, sFileName, bCrypt);
                            }
                        }
                        else
                        {
                            ToolResize.Resize(sFileName,
                                sFileName,
                                iResolutionImpr,
                                iLongueurChannel,
                                iLargeurChannel,
                                dTauxReduc,
                                iTauxCompr,
                                bCrypt);
                        }
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                App.SendExceptionToWebServiceLog(e);
                throw e;
            }
        }

        // à appeler exclusivement sur thread UI
        public static void RecadreImage(Panel container, ImageTirageData imgTirData, string imagePath)
        {
            UserControlImageCadrageTirage useThisControl = new UserControlImageCadrageTirage();

            useThisControl.ImageCadrageTirageData = imgTirData;

            // charge full size et pre-transforme
            var origBmp = ImageFile.LoadFullSizeFrame(imagePath, false);

            BindingOperations.ClearBinding(useThisControl, UserControlImageCadrageTirage.ImageTirageProperty);
            useThisControl.ImageTirage = origBmp;
            
            // sauvegarde des valeurs du canvasCadrageControl
            var sauve_translateXImage = imgTirData.TranslateXImage;
            var sauve_translateYImage = imgTirData.TranslateYImage;
            var sauve_scaleImage = imgTirData.ScaleImage;
            var sauve_refWidth = imgTirData.Scale_ImageUsedWidth;
            var sauve_refHeight = imgTirData.Scale_ImageUsedHeight;

            // effectue les calculs 
            var refScaleWCadre = Math.Max(useThisControl.LargeurCadreTirage / imgTirData.Scale_ImageUsedWidth,
                useThisControl.HauteurCadreTirage / imgTirData.Scale_ImageUsedHeight);
            var changeSizeScaleWCadre = Math.Max(useThisControl.LargeurCadreTirage / origBmp.Width,
                useThisControl.HauteurCadreTirage / origBmp.Height);
            var changeSizeScaleFactor = changeSizeScaleWCadre / refScaleWCadre;

            var refX = (useThisControl.LargeurCadreTirage - imgTirData.Scale_ImageUsedWidth) / 2.0;
            var refY = (useThisControl.HauteurCadreTirage - imgTirData.Scale_ImageUsedHeight) / 2.0;
            var deltaDecalXCadre = (imgTirData.TranslateXImage - refX);
            var deltaDecalYCadre = (imgTirData.TranslateYImage - refY);
            var changeWSizeConstX = (useThisControl.LargeurCadreTirage - origBmp.Width) / 2.0;
            var changeWSizeConstY = (useThisControl.HauteurCadreTirage - origBmp.Height) / 2.0;

            var translateX = changeWSizeConstX + deltaDecalXCadre;
            var translateY = changeWSizeConstY + deltaDecalYCadre;
            var scale = imgTirData.ScaleImage * changeSizeScaleFactor;

            imgTirData.ScaleImage = scale;
            imgTirData.Scale_ImageUsedWidth = origBmp.Width;
            imgTirData.Scale_ImageUsedHeight = origBmp.Height;
            imgTirData.TranslateXImage = translateX;
            imgTirData.TranslateYImage = translateY;

            useThisControl.ScaleImage = imgTirData.ScaleImage;
            useThisControl.TranslateXImage = imgTirData.TranslateXImage;
            useThisControl.TranslateYImage = imgTirData.TranslateYImage;

            useThisControl.rectCadrage.StrokeThickness = 0;
            useThisControl.rectCadrage.Opacity = 1;

            if ((container != null) && !container.Children.Contains(useThisControl))
                container.Children.Add(useThisControl);

            useThisControl.UpdateLayout();
            if (container != null)
                container.UpdateLayout();

            var bmp = origBmp;

            // calcul du ratio résolution image (en fonction de la dimension principale de l'image)
            var bmpResolution = (double)Math.Max(bmp.PixelWidth, bmp.PixelHeight) / Math.Min(useThisControl.LargeurCadreTirage, useThisControl.HauteurCadreTirage);

            // détermine la plage d'origine de la sélection
            var defaultSameAsSource = new Rect(0, 0, bmp.PixelWidth, bmp.PixelHeight);

            // calcul du rectangle possible 

            // applique la rotation pour le calcul 
            var transformRotate = new RotateTransform(useThisControl.AngleRotationImage);
            var boundsImg = transformRotate.TransformBounds(defaultSameAsSource);

            // ensuite en fonction du scale on en deduit
            var scaleBestPossibleWithDefaultScaleAtOne = (sauve_scaleImage / refScaleWCadre);
            double bestFitPossibleCrop = Math.Min(
                boundsImg.Width / (double)useThisControl.LargeurCadreTirage,
                boundsImg.Height / (double)useThisControl.HauteurCadreTirage);
            if (scaleBestPossibleWithDefaultScaleAtOne > 1)
            {
                bestFitPossibleCrop = bestFitPossibleCrop / scaleBestPossibleWithDefaultScaleAtOne;
            }

            var resolutionInPPP5 = Math.Min(
                (bmpResolution * 96.0),
                (bestFitPossibleCrop * 96.0));

            useThisControl.SetCreateBitmapCadreTirageMode();
            AlbumHelper.CreateBitmapCadreTirage(
                useThisControl.canvasCadrage,
                new Size(useThisControl.LargeurControle, useThisControl.HauteurControle),
                new Rect(useThisControl.PosXCadreTirage, useThisControl.PosYCadreTirage, useThisControl.LargeurCadreTirage, useThisControl.HauteurCadreTirage),
                imagePath,
                resolutionInPPP5,
                false
            );

            useThisControl.ImageTirage = null;
            imgTirData.TranslateXImage = sauve_translateXImage;
            imgTirData.TranslateYImage = sauve_translateYImage;
            imgTirData.ScaleImage = sauve_scaleImage;
            imgTirData.Scale_ImageUsedWidth = sauve_refWidth;
            imgTirData.Scale_ImageUsedHeight = sauve_refHeight;

            if ((container != null) && container.Children.Contains(useThisControl))
                container.Children.Remove(useThisControl);

            // suppression des events des bindings (sinon risque fuite memoire)
            BindingOperations.ClearAllBindings(origBmp);
            
            GC.Collect();
        }

        public void ImprimerImage(object sender, System.Drawing.Printing.PrintPageEventArgs ev)
        {
            ev.Graphics.PageUnit = System.Drawing.GraphicsUnit.Millimeter;
            var zone = ev.Graphics.VisibleClipBounds;

            using (var img = System.Drawing.Image.FromFile(FinalImageFileLocation))
            {
                var mustRotate = false;
                if (zone.Width > zone.Height)
                {
                    if (img.Width < img.Height)
                        mustRotate = true;
                }
                else
                {
                    if (zone.Width < zone.Height)
                    {
                        if (img.Width > img.Height)
                            mustRotate = true;
                    }
                }

                if (mustRotate)
                {
                    img.RotateFlip(System.Drawing.RotateFlipType.Rotate90FlipNone);
                }

                float w = zone.Width;
                float h = zone.Width * img.Height / img.Width;
                if (h > zone.Height)
                {
                    w = zone.Height * img.Width / img.Height;
                    h = zone.Height;
                }
                System.Drawing.RectangleF dest = new System.Drawing.RectangleF(
                    (zone.Width - w) / 2, (zone.Height - h) / 2,
                    w, h);

                ev.Graphics.DrawImage(img, dest);
            }
        }
        public static void ModifyQualiteImage(
            ImageFile imgFile,
            int def)
        {
            try
            {
                //
                // chargement de la meilleure resolution
                //
                BitmapFrame bitmap;
                DateTime modificationTime;
                BitmapFrame bmpMin;
                int iTailleOrigHisto;
                int iTailleOrigHeure;
                ImageFile.LoadBitmapFrames(imgFile.Path, 
                    out bitmap, 
                    out modificationTime,
                    out bmpMin,
                    out iTailleOrigHisto,
                    out iTailleOrigHeure,
                    def);

                imgFile.InitBitmapFrames(bitmap, modificationTime, bmpMin, iTailleOrigHisto, iTailleOrigHeure);
                imgFile.FileLastWriteTime = new FileInfo(imgFile.Path).LastWriteTime;
                imgFile.ImageMorphee.ImageOrigine = imgFile.Thumbnail;
            }
            catch(Exception w)
            {
                if (w is System.Threading.ThreadAbortException)
                {
                    App.LOGGER.Debug("ImageTirageData.ModifyQualiteImage - Aborted ");

                    throw w;
                }
                App.SendExceptionToWebServiceLog(w);
                App.LOGGER.Debug("ImageTirageData.ModifyQualiteImage : Exception : ", w);
            }

        }

        public void UpdateDefinition(int def)
        {
            if ((ImageFile.FileLastWriteTime != new FileInfo(ImageFileLocation).LastWriteTime)
                // gradation des résolutions low res
                || ((ImageFile.Thumbnail.PixelWidth) < def && (ImageFile.Thumbnail.PixelHeight) < def))
            {
                ModifyQualiteImage(ImageFile, def);
            }
        }

        public DefaultParams DefaultParamsCalc()
        {
            double w = 0;
            double h = 0;

            if (HasPositionData)
            {
                w = Scale_ImageUsedWidth;
                h = Scale_ImageUsedHeight;
            }
            else
            {
                var maxi = ImageFile.ImageTraitee;
                w = maxi.Width;
                h = maxi.Height;
            }

            return DefaultParamsCalc(w, h);
        }

        public DefaultParams DefaultParamsCalc(double widthRef, double heightRef)
        {
            var ret = new DefaultParams();

            ret.widthRef = widthRef;
            ret.heightRef = heightRef;

            var tirageSmall = Math.Min(Tirage.Largeur, Tirage.Longueur);
            var tirageLarge = Math.Max(Tirage.Largeur, Tirage.Longueur);

            var imageAspectRatio = ret.widthRef / ret.heightRef;
            var isVertical = imageAspectRatio < 1.0;

            var w = isVertical ? tirageSmall : tirageLarge;
            var h = isVertical ? tirageLarge : tirageSmall;

            ret.widthCadre = w * 10.0;
            ret.heightCadre = h * 10.0;
            ret.scale = Math.Max(ret.widthCadre / ret.widthRef, ret.heightCadre / ret.heightRef);
            ret.translateX = (ret.widthCadre - ret.widthRef) / 2.0;
            ret.translateY = (ret.heightCadre - ret.heightRef) / 2.0;
            ret.orientationCadre = isVertical ? ImageTirageData.OrientationCadre.VERTICAL : ImageTirageData.OrientationCadre.HORIZONTAL;

            return ret;
        }

        public void ApplyEffectsFrom(ImageTirageData itdSrc, DefaultParams paramsSrc)
        {
            var paramsDst = DefaultParamsCalc();

            // transform mouvements
            List<ImageTirageDataOperation> operations = new List<ImageTirageDataOperation>();
            ImageTirageDataOperation moveOpe = null;
            foreach (var ope in itdSrc.ImageTirageDataOperations)
            {
                var opeClone = ope.Clone(paramsSrc, paramsDst, moveOpe);
                operations.Add(opeClone);
                if (opeClone.Type != ImageTirageDataOperation.OperationType.IMAGE_EFFECT)
                    moveOpe = opeClone;
            }
            ImageFile.ImageMorphee.ApplyEffectsFrom(itdSrc.ImageFile.ImageMorphee);

            ImageTirageDataOperations = operations;

            // mis à jour des valeurs locales pour cohérence inter-dimension
            if (moveOpe != null)
            {
                Scale_ImageUsedWidth = paramsDst.widthRef;
                Scale_ImageUsedHeight = paramsDst.heightRef;
                AngleRotationImage = moveOpe.AngleFinal;
                ScaleImage = moveOpe.ScaleFinal;
                TranslateXImage = moveOpe.TranslationFinale.X;
                TranslateYImage = moveOpe.TranslationFinale.Y;
            }
            HasPositionData = CadrageValide = (moveOpe != null); // validation des positions
        }

        public void CompressEffects()
        {
        }
        public DefaultParams TransformUpdate(double newWidth, double newHeight)
        {
            var paramsSrc = DefaultParamsCalc();
            var paramsDst = DefaultParamsCalc(newWidth, newHeight);

            // transform mouvements
            List<ImageTirageDataOperation> operations = new List<ImageTirageDataOperation>();
            ImageTirageDataOperation moveOpe = null;
            foreach (var ope in ImageTirageDataOperations)
            {
                var opeClone = ope.Clone(paramsSrc, paramsDst, moveOpe);
                operations.Add(opeClone);
                if (opeClone.Type != ImageTirageDataOperation.OperationType.IMAGE_EFFECT)
                    moveOpe = opeClone;
            }

            ImageTirageDataOperations = operations;

            // mis à jour des valeurs locales pour cohérence inter-dimension
            if (moveOpe != null)
            {
                Scale_ImageUsedWidth = paramsDst.widthRef;
                Scale_ImageUsedHeight = paramsDst.heightRef;
                AngleRotationImage = moveOpe.AngleFinal;
                ScaleImage = moveOpe.ScaleFinal;
                TranslateXImage = moveOpe.TranslationFinale.X;
                TranslateYImage = moveOpe.TranslationFinale.Y;
            }
            HasPositionData = (moveOpe != null); // validation des positions

            return paramsDst;
        }
    }

    [Serializable]
    public class ImageTirageDataPosition
    {
        private ImageTirageData.OrientationCadre _orientationCadreTirage;
        private double _angleRotationImage;
        private double _translateXImage;
        private double _translateYImage;
        private double _scaleImage;

        public ImageTirageData.OrientationCadre OrientationCadreTirage
        {
            get { return _orientationCadreTirage; }
            set { _orientationCadreTirage = value; }
        }

        public double AngleRotationImage
        {
            get { return _angleRotationImage; }
            set { _angleRotationImage = value; }
        }

        public double TranslateXImage
        {
            get { return _translateXImage; }
            set { _translateXImage = value; }
        }

        public double TranslateYImage
        {
            get { return _translateYImage; }
            set { _translateYImage = value; }
        }

        public double ScaleImage
        {
            get { return _scaleImage; }
            set { _scaleImage = value; }
        }

        public ImageTirageDataPosition()
        { }
        public ImageTirageDataPosition(
            ImageTirageData.OrientationCadre orientationCadre,
            double angle,
            double translateX,
            double translateY,
            double scale)
        {
            _orientationCadreTirage = orientationCadre;
            _angleRotationImage = angle;
            _translateXImage = translateX;
            _translateYImage = translateY;
            _scaleImage = scale;
        }

        public ImageTirageDataPosition Clone(ImageTirageData.DefaultParams paramsSrc, ImageTirageData.DefaultParams paramsDst)
        {
            ImageTirageDataPosition res = new ImageTirageDataPosition();
            res._angleRotationImage = _angleRotationImage;

            res._scaleImage = _scaleImage / paramsSrc.scale * paramsDst.scale;

            // pas de transposition à l'horizontal, pas besoin de swap ni de modif des valeurs d'angle
            if (paramsSrc.orientationCadre == paramsDst.orientationCadre)
            {
                res._orientationCadreTirage = _orientationCadreTirage;

                res._translateXImage = this._translateXImage - paramsSrc.translateX + paramsDst.translateX;
                res._translateYImage = this._translateYImage - paramsSrc.translateY + paramsDst.translateY;
            }
            // transposition de portrait à paysage ou de paysage à portrait
            else
            {
                res._orientationCadreTirage = (ImageTirageData.OrientationCadre)(_orientationCadreTirage == ImageTirageData.OrientationCadre.VERTICAL ? ImageTirageData.OrientationCadre.HORIZONTAL : ImageTirageData.OrientationCadre.VERTICAL);

                res._translateXImage = this._translateYImage - paramsSrc.translateY + paramsDst.translateX;
                res._translateYImage = this._translateXImage - paramsSrc.translateX + paramsDst.translateY;
            }

            return res;
        }
    }


    [Serializable]
    public class ImageTirageDataOperation
    {
        #region Enums

        [Serializable]
        public enum OperationType
        {
            NONE,

            IMAGE_EFFECT,
            
            MOVE_IMAGE,

            ROTATE_IMAGE,

            SCALE_IMAGE
        }

        #endregion

        #region PROPRIETES (accesseurs)

        private OperationType _type;
        public OperationType Type { get { return _type; } set { _type = value; } }

        public double AngleDepart
        {
            get { return _initialState.AngleRotationImage; }
            set { _initialState.AngleRotationImage = value; }
        }

        public double AngleFinal
        {
            get { return _finalState.AngleRotationImage; }
            set { _finalState.AngleRotationImage = value; }
        }

        public double ScaleDepart
        {
            get { return _initialState.ScaleImage; }
            set { _initialState.ScaleImage = value; }
        }

        public double ScaleFinal
        {
            get { return _finalState.ScaleImage; }
            set { _finalState.ScaleImage = value; }
        }

        public Vector TranslationDepart
        {
            get { return new Vector(_initialState.TranslateXImage, _initialState.TranslateYImage); }
            set
            {
                _initialState.TranslateXImage = value.X;
                _initialState.TranslateYImage = value.Y;
            }
        }

        public Vector TranslationFinale
        {
            get { return new Vector(_finalState.TranslateXImage, _finalState.TranslateYImage); }
            set
            {
                _finalState.TranslateXImage = value.X;
                _finalState.TranslateYImage = value.Y;
            }
        }

        public ImageTirageData.OrientationCadre OrientationCadreDepart
        {
            get { return _initialState.OrientationCadreTirage; }
            set { _initialState.OrientationCadreTirage = value; }
        }

        public ImageTirageData.OrientationCadre OrientationCadreFinal
        {
            get { return _finalState.OrientationCadreTirage; }
            set { _finalState.OrientationCadreTirage = value; }
        }

        private string _imageEffect = "";
        public string ImageEffect { get { return _imageEffect; } set { _imageEffect = value; } }

        #endregion Proprietes

        #region CHAMPS

        private ImageTirageDataPosition _initialState = new ImageTirageDataPosition();
        private ImageTirageDataPosition _finalState = new ImageTirageDataPosition();
        public ImageTirageDataPosition FinalState { get { return _finalState; } }
        public ImageTirageDataPosition InitialState { get { return _initialState; } }

        #endregion

        #region CONSTRUCTEURS

        public ImageTirageDataOperation() { }
        static public ImageTirageDataOperation InitImageEffect(string effect)
        {
            return new ImageTirageDataOperation() { _type = OperationType.IMAGE_EFFECT, _imageEffect = effect };
        }
        static public ImageTirageDataOperation InitImageEffect(
            OperationType type,
            ImageTirageDataPosition initialState,
            ImageTirageDataPosition finalState
        )
        {
            return new ImageTirageDataOperation()
            {
                _type = type,
                _initialState = initialState,
                _finalState = finalState,
            };
        }

        public ImageTirageDataOperation Clone(
            ImageTirageData.DefaultParams paramsSrc,
            ImageTirageData.DefaultParams paramsDst,
            ImageTirageDataOperation lastMove)
        {
            ImageTirageDataOperation res = new ImageTirageDataOperation();
            res._type = this._type;
            res._imageEffect = this._imageEffect;

            if (res.Type != OperationType.IMAGE_EFFECT)
            {
                if (lastMove != null)
                    res._initialState = lastMove._finalState;
                else
                {
                    var initial = res._initialState;
                    initial.AngleRotationImage = 0.0;
                    initial.OrientationCadreTirage = paramsDst.orientationCadre;
                    initial.ScaleImage = paramsDst.scale;
                    initial.TranslateXImage = paramsDst.translateX;
                    initial.TranslateYImage = paramsDst.translateY;
                }
                res._finalState = this._finalState.Clone(paramsSrc, paramsDst);
            }
                
            

            return res;
        }
        #endregion
    }
}
