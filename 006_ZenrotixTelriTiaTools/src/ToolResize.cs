/*
 * Shrinks a bitmap so that its shorter side matches a pixel count worked out from a print size, a
 * resolution and a reduction percentage, and can then save the result as PNG or JPEG. Each static
 * entry point builds a ToolResize and calls CalculePixels before Transformation. The path
 * overloads then call SauvegardeImage, which reads the _ImageResize frame that Transformation
 * produced. Optional orientation forcing can make the output strictly wider than high, or the
 * reverse. Writes are retried up to three times, as in Transfer, which copies bytes without
 * decoding them. Two ZoneCoerce helpers clamp a rectangle into a zone.
 */
using System;
using System.Linq;

using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Reflection;
using System.Resources;

using Zenrotix.Tools;

using System.Windows.Controls;

namespace Zenrotix.TelriTia.Tools
{
    public class ToolResize
    {
        /* Coefficient de redimensionnement : Max */
        const double _COEFF_MAX_NB_PIXELS = 1.1;

        /* Conversion d'inch en CM */
        const double _INCH_CONVERT_CM = 2.54;

        /// <summary>
        /// When true, SauvegardeImage passes the encoded bytes and an embedded resource to Util.XOR
        /// before writing, instead of writing the encoded bytes directly.
        /// </summary>
        private bool _bCryptage;
        /// <summary>
        /// Print sizes; CalculePixels uses only the smaller of the two.
        /// </summary>
        private int _iLongueurTirage;
        private int _iLargeurTirage;
        /// <summary>
        /// Percentage: 100 keeps the full computed pixel count and 50 halves it.
        /// </summary>
        private double _dTauxReduction;
        /// <summary>
        /// JPEG quality, rounded by Convert.ToInt32 in SauvegardeImage; PNG output does not read
        /// it.
        /// </summary>
        private double _iTauxCompr;
        /// <summary>
        /// CalculePixels divides this by 25.4, the number of millimetres in an inch, so a per-inch
        /// resolution gives pixels per millimetre of print size.
        /// </summary>
        private int _iResolution;
        private BitmapFrame _Image;
        /// <summary>
        /// When false, Transformation keeps the aspect ratio and never reads _ImageOrientation.
        /// </summary>
        private bool _UseOrientation;
        private Orientation _ImageOrientation;

        /// <summary>
        /// Null until Transformation runs; SauvegardeImage and ImageTransformee read it.
        /// </summary>
        private BitmapFrame _ImageResize;
        public BitmapFrame ImageTransformee { get { return _ImageResize; } }
        
        /// <summary>
        /// Target pixel length of the output's shorter side. It stays 0 until CalculePixels runs,
        /// and with 0 Transformation would compute zero output dimensions for any non-empty image.
        /// </summary>
        private int _iNombrePixels;

        /// <summary>
        /// Orientation forcing is off, so _ImageOrientation keeps its default and is never read.
        /// </summary>
        public ToolResize(BitmapFrame bmf, int iResol, int iLong, int iLarg, double dTauxReduc, double iTauxCompr, bool bCrypt)
        {
            _iLongueurTirage = iLong;
            _iLargeurTirage = iLarg;
            _dTauxReduction = dTauxReduc;
            _iTauxCompr = iTauxCompr;
            _bCryptage = bCrypt;

            _Image = bmf;
            _UseOrientation = false;
            _ImageResize = null;
            _iResolution = iResol;
            _iNombrePixels = 0;
        }
        
        /// <summary>
        /// Same as the other constructor, but useOrientation can enable the orientation checks in
        /// Transformation.
        /// </summary>
        public ToolResize(BitmapFrame bmf, bool useOrientation, Orientation orientationImage, int iResol, int iLong, int iLarg, double dTauxReduc, double iTauxCompr, bool bCrypt)
        {
            _iLongueurTirage = iLong;
            _iLargeurTirage = iLarg;
            _dTauxReduction = dTauxReduc;
            _iTauxCompr = iTauxCompr;
            _bCryptage = bCrypt;

            _Image = bmf;
            _UseOrientation = useOrientation;
            _ImageOrientation = orientationImage;
            _ImageResize = null;
            _iResolution = iResol;
            _iNombrePixels = 0;
        }

        private void CalculePixels()
        {
            // Pixels per millimetre times the shorter print side times the reduction fraction;
            // e.g. 300 dpi, sides 150 and 100, 100 % gives 300/25.4*100*1.0 ≈ 1181.1.
            var dNbPix = (_iResolution / 25.4) * Math.Min(_iLongueurTirage, _iLargeurTirage) * ((double)_dTauxReduction / 100.0);
            // The 1.1 coefficient adds a 10 % margin: 1181.1*1.1 ≈ 1299.2, which Convert.ToInt32
            // rounds to the nearest integer, 1299.
            _iNombrePixels = Convert.ToInt32(dNbPix * _COEFF_MAX_NB_PIXELS);
        }

        private void Transformation()
        {
            int iResultH = 0;
            int iResultV = 0;

            // The shorter side is already at or below the target, so the image is never enlarged.
            if (Math.Min(_Image.PixelHeight, _Image.PixelWidth) <= _iNombrePixels)
            {
                // It is left unchanged unless forcing is on and the image does not already have
                // the requested orientation; a square image matches neither test, so it falls
                // through when forcing is on.
                if (!_UseOrientation ||
                    (_Image.PixelWidth > _Image.PixelHeight && _ImageOrientation == Orientation.Horizontal) ||        // image Horizontal
                    (_Image.PixelWidth < _Image.PixelHeight && _ImageOrientation == Orientation.Vertical)             // image Verticale
                    )
                {
                    // Pas de modification
                    _ImageResize = BitmapFrame.Create(_Image.Clone());
                    return;
                }
                else
                {
                    // Keep the current size, so that only the orientation step below changes it.
                    iResultH = _Image.PixelWidth;
                    iResultV = _Image.PixelHeight;
                }
            }
            else
            {
                // Scale so the shorter side becomes _iNombrePixels and the other side keeps the
                // ratio; e.g. 4000x3000 with 1299 gives height 1299 and width
                // (int)(1299*4000/3000) = 1732. A square takes the horizontal branch and becomes
                // 1299x1299.
                if (_Image.PixelHeight > _Image.PixelWidth)
                {
                    // image Verticale
                    iResultH = _iNombrePixels;
                    // Dividing by width/height equals multiplying by height/width; the int cast
                    // truncates.
                    iResultV = (int)(_iNombrePixels / ((float)_Image.PixelWidth / (float)_Image.PixelHeight));
                }
                else
                {
                    // image Horizontale
                    iResultV = _iNombrePixels;
                    iResultH = (int)(_iNombrePixels * ((float)_Image.PixelWidth / (float)_Image.PixelHeight));
                }
            }

            // Forcing sets the other side one pixel past its counterpart, so a 1299x1732 result
            // with Horizontal becomes 1733x1732. The X and Y scales then differ, so the picture is
            // stretched rather than rotated.
            if (_UseOrientation)
            {
                if (iResultH <= iResultV && _ImageOrientation == Orientation.Horizontal)        // image Horizontal
                {
                    iResultH = iResultV + 1;
                }
                
                if (iResultH >= iResultV && _ImageOrientation == Orientation.Vertical)          // image Verticale
                {
                    iResultV = iResultH + 1;
                }
            }

            // Transformation de l'image
            TransformedBitmap transform = new TransformedBitmap();
            transform.BeginInit();
            transform.Source = _Image.Clone();
            // Separate X and Y factors map the source pixel size onto the result size, which
            // matters when the orientation step has made the two factors unequal.
            transform.Transform = new ScaleTransform((double)iResultH / (double)_Image.PixelWidth, (double)iResultV / (double)_Image.PixelHeight);
            transform.EndInit();

            _ImageResize = BitmapFrame.Create(transform as BitmapSource);
        }

        /// <summary>
        /// A new encoder is built on each call, which the retry loop in Resize relies on, because a
        /// WPF BitmapEncoder can be saved only once.
        /// </summary>
        private void SauvegardeImage(string sPathFichier)
        {
            BitmapEncoder bmpe = null;
            // The extension test ignores case; any other name, whatever its extension, is saved as
            // JPEG.
            if (sPathFichier.ToLower().EndsWith(".png"))
            {
                PngBitmapEncoder bmpePNG = new PngBitmapEncoder();
                bmpePNG.Frames.Add(_ImageResize);
                bmpe = bmpePNG;
            }
            else
            {
                JpegBitmapEncoder bmpeJPEG = new JpegBitmapEncoder();
                bmpeJPEG.Frames.Add(_ImageResize);
                // JpegBitmapEncoder accepts QualityLevel values from 1 to 100 and throws outside
                // that range.
                bmpeJPEG.QualityLevel = Convert.ToInt32(_iTauxCompr);
                bmpe = bmpeJPEG;
            }

            // The encoded image goes into memory first, so that its bytes can be combined with the
            // embedded resource by Util.XOR before anything is written.
            if (_bCryptage)
            {
                Stream myFileCarte = Assembly.Load("Zenrotix.TelriTia.Tools").GetManifestResourceStream("Zenrotix.TelriTia.Tools.mycard.jpg");
                byte[] mycard = Util.Read(myFileCarte);
                myFileCarte.Close();

                // Lecture BMPF dans memory
                MemoryStream msMemoEncode = new MemoryStream();
                bmpe.Save(msMemoEncode);
                msMemoEncode.Seek(0, SeekOrigin.Begin);
                byte[] bMemoStreamEncode = msMemoEncode.ToArray();
                msMemoEncode.Close();

                // Cryptage
                byte[] bMemoCrypt = Util.XOR(bMemoStreamEncode, mycard);

                // ecriture fichier Image
                if (File.Exists(sPathFichier))
                {
                    File.Delete(sPathFichier);
                }

                Util.Write(sPathFichier, bMemoCrypt);
            }
            else
            {
                // FileMode.Create truncates an existing file, so this path needs no delete.
                FileStream fsOut = new FileStream(sPathFichier, FileMode.Create);
                bmpe.Save(fsOut);
                fsOut.Close();
            }
        }

        /// <summary>
        /// In-memory variant: it runs CalculePixels and then Transformation and returns the frame.
        /// No file is written and orientation forcing is off.
        /// </summary>
        public static BitmapFrame Resize(BitmapFrame bmf, int iResol, int iLong, int iLarg, double dTauxReduc, double iTauxCompr, bool bCrypt)
        {
            ToolResize toolResize = new ToolResize(bmf, iResol, iLong, iLarg, dTauxReduc, iTauxCompr, bCrypt);
            toolResize.CalculePixels();
            toolResize.Transformation();
            return toolResize.ImageTransformee;
        }

        /// <summary>
        /// Delegates with forcing disabled, so the Vertical value passed is never read.
        /// </summary>
        public static void Resize(
            string sPathImgSource,
            string sPathImgCible,
            int iResol,
            int iLong, int iLarg,
            double dTauxReduc,
            double iTauxCompr,
            bool bCrypt)
        {
            ToolResize.Resize(
                sPathImgSource,
                sPathImgCible,
                false,
                Orientation.Vertical,
                iResol,
                iLong,
                iLarg,
                dTauxReduc,
                iTauxCompr,
                bCrypt);
        }

        public static void Resize(
            string sPathImgSource,
            string sPathImgCible,
            bool useOrientation,
            Orientation orientationImage,
            int iResol,
            int iLong, int iLarg,
            double dTauxReduc,
            double iTauxCompr,
            bool bCrypt)
        {
            // The whole file is read into memory and decoded from a MemoryStream, so the source
            // file is not held open and can be overwritten when the target path is empty.
            byte[] buffer = File.ReadAllBytes(sPathImgSource);
            MemoryStream msOut = new MemoryStream(buffer);
            msOut.Seek(0, SeekOrigin.Begin);
            // Only the first frame of a multi-frame file is kept; Freeze makes it immutable before
            // Transformation clones it.
            BitmapDecoder bmpDec = BitmapDecoder.Create(msOut, BitmapCreateOptions.IgnoreColorProfile, BitmapCacheOption.Default);
            BitmapFrame bmp = bmpDec.Frames[0];
            bmp.Freeze();

            ToolResize toolResize = new ToolResize(bmp, useOrientation, orientationImage, iResol, iLong, iLarg, dTauxReduc, iTauxCompr, bCrypt);
            toolResize.CalculePixels();
            toolResize.Transformation();

            bool bRetour = false;
            int iNbTentative = 3;
            int iNbEssai = 1;
            // Up to three save attempts, 2 s apart. Failures on attempts 1 and 2 are swallowed, a
            // failure on attempt 3 is rethrown, and OutOfMemoryException is rethrown at once. The
            // finally block advances the counter even after a success.
            while (!bRetour)
            {
                try
                {
                    // An empty target path overwrites the source file in place.
                    toolResize.SauvegardeImage(sPathImgCible.Equals("") ? sPathImgSource : sPathImgCible);
                    bRetour = true;
                }
                catch (Exception exc)
                {
                    if (exc is System.OutOfMemoryException || iNbEssai == iNbTentative)
                    {
                        throw;
                    }
                }
                finally
                {
                    iNbEssai++;
                }

                if (!bRetour)
                {
                    System.Threading.Thread.Sleep(2000);
                }
            }
        }

        public static void Transfer(string sPathImgSource, string sPathImgCible, bool bCrypt)
        {
            // With no target there is nothing to do unless bCrypt is set, in which case the source
            // file is rewritten in place with the transformed bytes.
            if(string.IsNullOrEmpty(sPathImgCible))
            {
                if(!bCrypt)
                {
                    return;
                }
                else
                {
                    sPathImgCible = sPathImgSource;
                }
            }

            // The bytes are copied as they are, without decoding, so format and pixel size stay
            // the same.
            byte[] buffer = File.ReadAllBytes(sPathImgSource);
            MemoryStream msOut = new MemoryStream(buffer);
            msOut.Seek(0, SeekOrigin.Begin);

            bool bRetour = false;
            int iNbTentative = 3;
            int iNbEssai = 1;
            // Same retry policy as Resize: three attempts 2 s apart, with OutOfMemoryException
            // rethrown immediately.
            while (!bRetour)
            {
                try
                {
                    if (bCrypt)
                    {
                        Stream myFileCarte = Assembly.Load("Zenrotix.TelriTia.Tools").GetManifestResourceStream("Zenrotix.TelriTia.Tools.mycard.jpg");
                        byte[] mycard = Util.Read(myFileCarte);
                        myFileCarte.Close();

                        // Cryptage
                        byte[] bMemoCrypt = Util.XOR(buffer, mycard);

                        // ecriture fichier Image
                        if (File.Exists(sPathImgCible))
                        {
                            File.Delete(sPathImgCible);
                        }

                        Util.Write(sPathImgCible, bMemoCrypt);
                    }
                    else
                    {
                        FileStream fsOut = new FileStream(sPathImgCible, FileMode.Create);
                        fsOut.Write(buffer, 0, buffer.Length);
                        fsOut.Close();
                    }
                    bRetour = true;
                }
                catch (Exception exc)
                {
                    if (exc is System.OutOfMemoryException || iNbEssai == iNbTentative)
                    {
                        throw;
                    }
                }
                finally
                {
                    iNbEssai++;
                }

                if (!bRetour)
                {
                    System.Threading.Thread.Sleep(2000);
                }
            }
        }

        /*************************************************************************************
         TOOLS
         *************************************************************************************/
        public static bool ZoneCoerce(ref Rect rectInZone, Size zoneSize)
        {
            // Each axis is clamped on its own by the one-dimensional overload, and the size is
            // then rescaled to keep the original aspect ratio.
            bool bRetour = false;

            double x = rectInZone.X;
            double width = rectInZone.Width;
            double oldwidth = width;
            if (ZoneCoerce(ref x, ref width, zoneSize.Width))
            {
                rectInZone.X = x;
                rectInZone.Width = width;
                bRetour = true;
            }

            double y = rectInZone.Y;
            double height = rectInZone.Height;
            double oldHeight = height;
            if (ZoneCoerce(ref y, ref height, zoneSize.Height))
            {
                rectInZone.Y = y;
                rectInZone.Height = height;
                bRetour = true;
            }

            // Respect propotion de l'image au changement de rectangle
            if (bRetour && width != 0.0 && height != 0.0)
            {
                // Only a change of size needs rescaling; moving X or Y alone keeps the size. A
                // side clamped to zero skips this step, because the ratios would divide by zero.
                if (oldwidth != width || oldHeight != height)
                {
                    // Both sides shrink by the larger ratio. E.g. a 200x100 rectangle at X=50 in a
                    // 100x100 zone is clamped to X=0 and width 100, then dFact = max(2, 1) = 2
                    // gives 100x50. Clamping only shrinks a positive size, so dFact is at least 1
                    // and the result still fits from its clamped position.
                    double dFact = Math.Max(oldwidth / width, oldHeight / height);
                    width = oldwidth / dFact;
                    height = oldHeight / dFact;
                    rectInZone.Width = width;
                    rectInZone.Height = height;
                }
            }
            
            return bRetour;
        }

        /// <summary>
        /// Clamps a start and a length each into [0, zoneWidth], then pulls the start back so that
        /// start+length ends at the zone edge; e.g. start 80, length 50, zone 100 becomes start 50.
        /// Returns true if anything changed.
        /// </summary>
        public static bool ZoneCoerce(ref double ptInZone, ref double widthInZone, double zoneWidth)
        {
            bool bRetour = false;

            if (ptInZone < 0.0)
            {
                ptInZone = 0;
                bRetour = true;
            }
            else if (ptInZone > zoneWidth)
            {
                ptInZone = zoneWidth;
                bRetour = true;
            }

            if (widthInZone < 0.0)
            {
                widthInZone = 0;
                bRetour = true;
            }
            else if (widthInZone > zoneWidth)
            {
                widthInZone = zoneWidth;
                bRetour = true;
            }

            // This runs after both clamps, so the pulled-back start is never negative, because the
            // length is at most zoneWidth.
            if (ptInZone + widthInZone > zoneWidth)
            {
                ptInZone = zoneWidth - widthInZone;
                bRetour = true;
            }

            return bRetour;
        }
    }
}
