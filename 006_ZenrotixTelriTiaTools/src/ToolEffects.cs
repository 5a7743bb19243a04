/*
 * Applies image effects to WPF bitmaps, either in memory on a BitmapFrame or from one file to
 * another. The shader-based effects each configure an effect object and hand it to VisualToBitmap,
 * which renders an Image carrying that effect into a Pbgra32 RenderTargetBitmap. Each file
 * overload loads the source, calls the matching in-memory overload, then passes the result and the
 * source metadata to SauvegardeBitmapFichier. Brightness and lightness skip shaders: they copy the
 * pixels into a PixelColor32 array as Bgra32, change the channels through pointers in unsafe
 * loops, and write them into a new WriteableBitmap. The sepia colours are public static fields
 * shared by every caller and read at call time.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows;
using Zenrotix.Effects;
using System.Windows.Media.Effects;
using System.Windows.Media;
using System.IO;
using System.Collections;
using System.Runtime.InteropServices;

namespace Zenrotix.TelriTia.Tools
{
    public static class ToolEffects
    {
        /// <summary>
        /// Puts both shared sepia colours back to DarkRed and GhostWhite, undoing any assignment a
        /// caller made to the public fields.
        /// </summary>
        public static void RestaureCouleursSepiaParDefaut()
        {
            EffetSepiaDarkColor = EffetSepiaDarkColorDefault;
            EffetSepiaLightColor = EffetSepiaLightColorDefault;
        }
        /// <summary>
        /// These defaults must stay above the public fields. Static initializers run in textual
        /// order, so after a reorder the public fields would start as default(Color).
        /// </summary>
        private static Color EffetSepiaDarkColorDefault = Colors.DarkRed;
        private static Color EffetSepiaLightColorDefault = Colors.GhostWhite;

        /// <summary>
        /// These are mutable and process-wide. Every later sepia call, from any caller, uses
        /// whatever was last assigned here.
        /// </summary>
        public static Color EffetSepiaDarkColor = EffetSepiaDarkColorDefault;
        public static Color EffetSepiaLightColor = EffetSepiaLightColorDefault; 
 
        #region EffetSepia
        /// <summary>
        /// Sepia is the colour-mask effect with desaturation and toning fixed at 0.5, using the
        /// current shared colours.
        /// </summary>
        public static BitmapFrame EffetSepia(BitmapFrame bmp)
        {

            return EffetMasqueCouleur(bmp, 0.5, 0.5, EffetSepiaDarkColor, EffetSepiaLightColor);
        }
        public static void EffetSepia(string FilePathSource, string FilePathCible)
        {
            EffetMasqueCouleur(FilePathSource, FilePathCible,0.5, 0.5, EffetSepiaDarkColor, EffetSepiaLightColor);
        }
        #endregion

        #region EffetMasqueCouleur
          /// <summary>
          /// The source path goes through new Uri, so it must be absolute; a relative path makes
          /// the Uri constructor throw before any work is done.
          /// </summary>
          public static void EffetMasqueCouleur(string FilePathSource, string FilePathCible,double desaturation, double toned,Color dark, Color light )
        {
            BitmapFrame objSource = BitmapFrame.Create(
                     new Uri(FilePathSource),
                     BitmapCreateOptions.DelayCreation | BitmapCreateOptions.IgnoreColorProfile,
                     BitmapCacheOption.Default);
            BitmapFrame objCible = EffetMasqueCouleur(objSource, desaturation, toned, dark, light);
            // The 'as' cast yields null when the source carries no BitmapMetadata. The save step
            // then takes its no-metadata branch.
            BitmapMetadata objmetaimage = objSource.Metadata as BitmapMetadata;
            SauvegardeBitmapFichier(objCible, objmetaimage, FilePathCible);
        }
          /// <summary>
          /// The four values are copied onto a new SepiaEffect; how they are combined is up to that
          /// effect class.
          /// </summary>
          public static BitmapFrame EffetMasqueCouleur(BitmapFrame bmp, double desaturation, double toned, Color dark, Color light )
          {
              SepiaEffect effect = new SepiaEffect();
              effect.DesaturationFactor = desaturation;
              effect.Toned = toned;
              effect.DarkColor = dark;
              effect.LightColor = light;
              return VisualToBitmap(bmp, effect);
          }
        #endregion
        #region EffetNoirEtBlanc
          /// <summary>
          /// Plain black and white is the progressive variant with a desaturation factor of 0.
          /// </summary>
          public static BitmapFrame EffetNoirEtBlanc(BitmapFrame bmp)
          { return EffetNoirEtBlancProgressif(bmp, 0);}
          public static void EffetNoirEtBlanc(string FilePathSource, string FilePathCible)
          { EffetNoirEtBlancProgressif(FilePathSource, FilePathCible, 0); }

          public static BitmapFrame EffetNoirEtBlancProgressif(BitmapFrame bmp, double desaturation)
          {
              GrayScaleEffect effect = new GrayScaleEffect();
              effect.DesaturationFactor = desaturation;
              return VisualToBitmap(bmp, effect);
          }
          public static void EffetNoirEtBlancProgressif(string FilePathSource, string FilePathCible, double desaturation)
          {
              BitmapFrame objSource = BitmapFrame.Create(
                       new Uri(FilePathSource),
                       BitmapCreateOptions.DelayCreation | BitmapCreateOptions.IgnoreColorProfile,
                       BitmapCacheOption.Default);

              BitmapFrame objCible = EffetNoirEtBlancProgressif(objSource, desaturation);
              BitmapMetadata objmetaimage = objSource.Metadata as BitmapMetadata;
              SauvegardeBitmapFichier(objCible, objmetaimage, FilePathCible);
          }
        #endregion
        #region EffetRotation
          /// <summary>
          /// The rotation is applied through a TransformedBitmap initialised between BeginInit and
          /// EndInit. The result is wrapped as a BitmapFrame so it can be chained with the other
          /// effects or saved.
          /// </summary>
          public static BitmapFrame Rotation(BitmapFrame bmp, double angle)
          {
              TransformedBitmap objCible = new TransformedBitmap();
              objCible.BeginInit();
              objCible.Source = bmp;
              objCible.Transform = new RotateTransform(angle);
              objCible.EndInit();
              return BitmapFrame.Create(objCible); ;

          }
        #endregion
        #region EffetNegatif
          public static void EffetNegatif (string FilePathSource, string FilePathCible, double desaturation, double toned,Color dark, Color light )
        {
            BitmapFrame objSource = BitmapFrame.Create(
                     new Uri(FilePathSource),
                     BitmapCreateOptions.DelayCreation | BitmapCreateOptions.IgnoreColorProfile,
                     BitmapCacheOption.Default);
            BitmapFrame objCible = EffetNegatif(objSource);
            BitmapMetadata objmetaimage = objSource.Metadata as BitmapMetadata;
            SauvegardeBitmapFichier(objCible,objmetaimage , FilePathCible);
        }
          /// <summary>
          /// Takes no parameters beyond the bitmap, so only the NegativeEffect itself decides the
          /// output.
          /// </summary>
          public static BitmapFrame EffetNegatif(BitmapFrame bmp)
          {
              NegativeEffect effect = new NegativeEffect();
              return VisualToBitmap(bmp, effect);
          }
 
        #endregion
          public static void EffetBloom(string FilePathSource, string FilePathCible, Color colorfilter)
          {
              BitmapFrame objSource = BitmapFrame.Create(
                       new Uri(FilePathSource),
                       BitmapCreateOptions.DelayCreation | BitmapCreateOptions.IgnoreColorProfile,
                       BitmapCacheOption.Default);
              BitmapFrame objCible = EffetBloom(objSource, colorfilter);
              BitmapMetadata objmetaimage = objSource.Metadata as BitmapMetadata;
              SauvegardeBitmapFichier(objCible, objmetaimage, FilePathCible);
          }
          /// <summary>
          /// The colour filter is the only setting put on the BloomEffect; every other property
          /// keeps its default.
          /// </summary>
          public static BitmapFrame EffetBloom(BitmapFrame bmp, Color colorfilter)
          {
              BloomEffect effect = new BloomEffect();
              effect.ColorFilter = colorfilter;
              return VisualToBitmap(bmp, effect);
          }

         public static void EffetRadialBlur(string FilePathSource, string FilePathCible, Point centre, double magnitude)
          {
              BitmapFrame objSource = BitmapFrame.Create(
                       new Uri(FilePathSource),
                       BitmapCreateOptions.DelayCreation | BitmapCreateOptions.IgnoreColorProfile,
                       BitmapCacheOption.Default);
              BitmapFrame objCible = EffetRadialBlur(objSource, centre, magnitude);
              BitmapMetadata objmetaimage = objSource.Metadata as BitmapMetadata;
              SauvegardeBitmapFichier(objCible, objmetaimage, FilePathCible);
          }
          /// <summary>
          /// The centre and magnitude are passed straight to the effect with no range check here.
          /// </summary>
          public static BitmapFrame EffetRadialBlur(BitmapFrame bmp, Point centre, double magnitude)
          {
              RadialBlurEffect effect = new RadialBlurEffect();
              effect.BlurCentre = centre;
              effect.BlurMagnitude = magnitude;
              return VisualToBitmap(bmp, effect);
          }
         public static void EffetMotionBlur(string FilePathSource, string FilePathCible, double angle, double magnitude)
         {
              BitmapFrame objSource = BitmapFrame.Create(
                       new Uri(FilePathSource),
                       BitmapCreateOptions.DelayCreation | BitmapCreateOptions.IgnoreColorProfile,
                       BitmapCacheOption.Default);
              BitmapFrame objCible = EffetMotionBlur(objSource, angle, magnitude);
              BitmapMetadata objmetaimage = objSource.Metadata as BitmapMetadata;
              SauvegardeBitmapFichier(objCible, objmetaimage, FilePathCible);
          }
         /// <summary>
         /// The angle and magnitude go unchanged into the MotionBlurEffect.
         /// </summary>
         public static BitmapFrame EffetMotionBlur(BitmapFrame bmp, double angle, double magnitude)
         {
              MotionBlurEffect effect = new MotionBlurEffect();
              effect.BlurAngle = angle;
              effect.BlurMagnitude = magnitude;
              return VisualToBitmap(bmp, effect);
          }
        public static void EffetColorBlindness(string FilePathSource, string FilePathCible,ColorDeficiency colorDeficiency,float iDeficiency)
        {
              BitmapFrame objSource = BitmapFrame.Create(
                       new Uri(FilePathSource),
                       BitmapCreateOptions.DelayCreation | BitmapCreateOptions.IgnoreColorProfile,
                       BitmapCacheOption.Default);
              BitmapFrame objCible = EffetColorBlindness(objSource, colorDeficiency, iDeficiency);
              BitmapMetadata objmetaimage = objSource.Metadata as BitmapMetadata;
              SauvegardeBitmapFichier(objCible, objmetaimage, FilePathCible);
        }

        /// <summary>
        /// The deficiency type and its float index are handed to the effect as given.
        /// </summary>
        public static BitmapFrame EffetColorBlindness(BitmapFrame bmp, ColorDeficiency colorDeficiency, float iDeficiency)
        {
              ColorBlindnessEffect effect = new ColorBlindnessEffect();
              effect.ColorDeficiency = colorDeficiency;
              effect.DeficiencyIndex = iDeficiency;
              return VisualToBitmap(bmp, effect);
        }
        #region Utilitaires
        /// <summary>
        /// Picks an encoder from the target extension and writes a single frame to FilePathCible,
        /// optionally attaching the given metadata. Frames coming from VisualToBitmap are always
        /// Pbgra32, so every shader-based file overload goes through the PNG branch below.
        /// </summary>
        public static void SauvegardeBitmapFichier(BitmapFrame bmf, BitmapMetadata met, string FilePathCible)
        {
            BitmapEncoder bitmapEncoder = null;
            // The extension is upper-cased and its leading dot removed. A path with no extension
            // gives an empty string, and Substring(1) then throws.
            string typefichier = System.IO.Path.GetExtension(FilePathCible).ToUpper().Substring(1);

            // Pixel formats that carry alpha force the PNG encoder, even though the file keeps the
            // name the caller gave, for example photo.jpg.
            if (bmf.Format == PixelFormats.Pbgra32 || bmf.Format == PixelFormats.Prgba128Float || bmf.Format == PixelFormats.Prgba64 || bmf.Format == PixelFormats.Rgba128Float || bmf.Format == PixelFormats.Rgba64 || bmf.Format == PixelFormats.Bgra32)
            {
                if (typefichier != "PNG") { typefichier = "PNG"; }
            }
            // An extension outside these five cases leaves bitmapEncoder null. The method then
            // returns without creating or writing any file.
            switch (typefichier)
            {
                case "JPEG":
                case "JPG":
                    bitmapEncoder = new JpegBitmapEncoder();
                    break;
                case "TIFF":
                    bitmapEncoder = new TiffBitmapEncoder();
                    break;
                case "BMP":
                    bitmapEncoder = new BmpBitmapEncoder();
                    break;
                case "PNG":
                    bitmapEncoder = new PngBitmapEncoder();
                    break;
            }

            // Conversion to Rgb24 happens when the JPEG encoder is used with a format other than
            // Rgb24 or Bgr24. It also happens when no metadata was passed but the frame carries
            // its own; the converted frame is frozen.
            if ((bitmapEncoder is JpegBitmapEncoder) && (bmf.Format != PixelFormats.Rgb24 && bmf.Format != PixelFormats.Bgr24) || (met == null && bmf.Metadata != null))
            {
                FormatConvertedBitmap objSrcConvert = new FormatConvertedBitmap();
                objSrcConvert.BeginInit();
                objSrcConvert.Source = bmf;
                objSrcConvert.DestinationFormat = PixelFormats.Rgb24;
                objSrcConvert.EndInit();
                bmf = BitmapFrame.Create(objSrcConvert);
                bmf.Freeze();
            }
            if (bitmapEncoder != null)
            {
                // FileMode.Create replaces any existing file at the target path.
                FileStream fileStrm = new FileStream(FilePathCible, System.IO.FileMode.Create);

                // Rebuilding the frame is the only way to attach metadata here; the thumbnail and
                // colour contexts of the current frame are carried over.
                if (met != null)
                    bmf = BitmapFrame.Create(bmf, bmf.Thumbnail, met, bmf.ColorContexts);
                bitmapEncoder.Frames.Add(bmf);
                // Only logs to the console whether the frame being encoded has metadata; it does
                // not affect the output.
                if (bmf.Metadata != null)
                {
                    Console.WriteLine(" Fichier en sortie : " + FilePathCible + " A DES METADATA ");
                }
                else
                {
                    Console.WriteLine(" Fichier en sortie : " + FilePathCible + " N A PAS DE METADATA ");

                }
                bitmapEncoder.Save(fileStrm);
                fileStrm.Close();
            }

        }
        /// <summary>
        /// Renders a bitmap through a shader effect and returns the result at the source's pixel
        /// size and DPI, in Pbgra32 format. Image, VisualBrush and DrawingVisual are WPF UI
        /// objects, so callers must be on an STA thread.
        /// </summary>
        public static BitmapFrame VisualToBitmap(BitmapFrame bmp,ShaderEffect eff)
        {

            Image objImage = new Image();
            objImage.Source = bmp;
            objImage.Effect = eff;
            // Width and Height are in device-independent units. Arrange gives the Image a layout
            // size, without which the VisualBrush would have nothing to paint.
            Rect objTaille = new Rect(0, 0, bmp.Width, bmp.Height);
            objImage.Arrange(objTaille);

            // The target uses pixel dimensions plus the source DPI. A 300×200 pixel image at 144
            // DPI is laid out as 150×100 units and rendered back to 300×200 pixels.
            RenderTargetBitmap objCible = new RenderTargetBitmap(bmp.PixelWidth, bmp.PixelHeight, bmp.DpiX, bmp.DpiY, PixelFormats.Pbgra32);
            DrawingVisual objDrawVisual = new DrawingVisual();
            VisualBrush objVTBrush = new VisualBrush(objImage);

            using (DrawingContext objDrawwindow = objDrawVisual.RenderOpen())
            {
                // The brush fills a rectangle of the layout size, so the effected Image maps
                // one-to-one onto the render target.
                objDrawwindow.DrawRectangle(objVTBrush, null, new Rect(new Point(), objTaille.Size));
            }
            objCible.Render(objDrawVisual);
            return BitmapFrame.Create(objCible);
        }
        /// <summary>
        /// Same rendering as VisualToBitmap, applied to each element of an ArrayList. An empty list
        /// returns an empty list, and an element that is not a BitmapFrame throws
        /// InvalidCastException in the foreach.
        /// </summary>
        public static ArrayList VisualToBitmapCollection(ArrayList lst, ShaderEffect eff)
        {
            Rect rectTaille;
            RenderTargetBitmap objCibleBmp;
            VisualBrush objVTBrush;
            // One DrawingVisual and one Image are reused for all frames. Each RenderOpen replaces
            // the previous drawing, while each frame gets its own RenderTargetBitmap.
            DrawingVisual objDrawVisual = new DrawingVisual();


            ArrayList objColBmp = new ArrayList();
            Image objImage = new Image();

            foreach (BitmapFrame bmp in lst)
            {
                objImage.Source = bmp;
                objImage.Effect = eff;
                rectTaille = new Rect(0, 0, bmp.Width, bmp.Height);
                objImage.Arrange(rectTaille);
                objCibleBmp = new RenderTargetBitmap(bmp.PixelWidth, bmp.PixelHeight, bmp.DpiX, bmp.DpiY, PixelFormats.Pbgra32);
                 objVTBrush = new VisualBrush(objImage);
                using (DrawingContext objDrawwindow = objDrawVisual.RenderOpen())
                {

                    objDrawwindow.DrawRectangle(objVTBrush, null, new Rect(new Point(), rectTaille.Size));
                }
                objCibleBmp.Render(objDrawVisual);
                objColBmp.Add(BitmapFrame.Create(objCibleBmp));
            }
            return objColBmp;


        }
        #endregion


        #region EffetRotation
        /// <summary>
        /// C#'s remainder keeps the sign of the angle: 450 becomes 90 and -450 becomes -90.
        /// </summary>
        public static BitmapFrame EffetRotationNew(BitmapFrame bmp, int angle)
        {
            return Rotation(bmp, angle % 360);
        }

        #endregion
        #region EffetLight
        #region PixelColor32

        /// <summary>
        /// Explicit layout overlays the four bytes on ColorBGRA. Blue sits at offset 0 to match the
        /// byte order of Bgra32 memory, and the struct is 4 bytes so one element equals one pixel.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct PixelColor32
        {
            [FieldOffset(0)]
            public uint ColorBGRA;

            [FieldOffset(0)]
            public byte Blue;
            [FieldOffset(1)]
            public byte Green;
            [FieldOffset(2)]
            public byte Red;
            [FieldOffset(3)]
            public byte Alpha;
        }
        #endregion
        #region PixelHSL
        /// <summary>
        /// The HSL routines below keep all three components in the range 0 to 1. Hue is a fraction
        /// of a full turn, not degrees.
        /// </summary>
        public struct PixelHSL
        {
            public double Hue;
            public double Saturation;
            public double Lightness;
        }

        #endregion
        /// <summary>
        /// The buffer size is the array length times 4 and the stride is width times 4. The array
        /// must hold width×height elements and the source must already be a 32-bit format.
        /// </summary>
        private static unsafe void copyPixels32(BitmapSource source,PixelColor32[] pixels)
        {
            fixed (PixelColor32* pixelsPtr = pixels)
                source.CopyPixels(new Int32Rect(0, 0, source.PixelWidth, source.PixelHeight), (IntPtr)pixelsPtr, pixels.Length * sizeof(PixelColor32), source.PixelWidth * sizeof(PixelColor32));

        }
        public static PixelColor32[] GetPixels32(BitmapSource source)
        {
            // Anything not Bgra32, including the premultiplied Pbgra32 from VisualToBitmap, is
            // converted first so the bytes line up with PixelColor32.
            if (source.Format != PixelFormats.Bgra32)
                source = new FormatConvertedBitmap(source, PixelFormats.Bgra32, null, 0);
           
            int width = source.PixelWidth;
            int height = source.PixelHeight;
            PixelColor32[] pixels = new PixelColor32[width * height];

            copyPixels32(source, pixels );

            return pixels;
        }

        /// <summary>
        /// Writes the whole array from offset 0 with a stride of width times 4. The bitmap must be
        /// 32 bits per pixel and the array must cover width×height pixels.
        /// </summary>
        public static void SetPixels32(WriteableBitmap bitmap, PixelColor32[] pixels)
        {
            int width = bitmap.PixelWidth;
            int height = bitmap.PixelHeight;
            bitmap.WritePixels(new Int32Rect(0, 0, width, height), pixels, width * 4, 0, 0);
        }

        /// <param name="factor"> valeur de -128 à 128</param>
        public static BitmapFrame EffetBrightness(BitmapFrame bmp, int factor)
        {
            // The integer is scaled to a double: 64 becomes 0.5 and -128 becomes -1.
            return EffetBrightnessD(bmp, (double)factor / 128);

        }
        public static BitmapFrame EffetBrightnessD(BitmapFrame bmp, double lFact)
        {
            //recuperation des pixels
            PixelColor32[] pixs = GetPixels32(bmp);
            // The pixels are changed in place. The shifted array is then written into a new Bgra32
            // bitmap with the source's size and DPI.
            pixelSimpleLightTransfo(pixs, pixs.Length, lFact);

            WriteableBitmap objbmp = new WriteableBitmap(bmp.PixelWidth, bmp.PixelHeight, bmp.DpiX, bmp.DpiY, PixelFormats.Bgra32, null);

            SetPixels32(objbmp, pixs);
            return BitmapFrame.Create(objbmp);
        }


        ///  <param name="factor"> valeur de 0 à 256</param> 
        public static BitmapFrame EffetLightness(BitmapFrame bmp, int factor)
        {
            // Scales to a 0–1 mix factor, so 128 becomes 0.5 and 256 becomes 1.
            return EffetLightnessD(bmp, (double)factor / 256);

        }

        ///  <param name="lFact"> valeur de 0 à 1</param> 
        public static BitmapFrame EffetLightnessD(BitmapFrame bmp, double lFact)
        {
            //recuperation des pixels
            PixelColor32[] pixs = GetPixels32(bmp);
            // White mixing runs in place on the copied pixels; alpha is left as it was.
            pixelWhiteMixTransfo(pixs, pixs.Length, lFact);

            WriteableBitmap objbmp = new WriteableBitmap(bmp.PixelWidth, bmp.PixelHeight, bmp.DpiX, bmp.DpiY, PixelFormats.Bgra32, null);
         
            SetPixels32(objbmp, pixs);
            return BitmapFrame.Create(objbmp);
        }

        #region Fonction Privees
        //mixer avec le blanc en proportion lFact en utilisant les canaux RGB
        //fait sortir les couleurs
        private static unsafe void pixelWhiteMixTransfo(PixelColor32[] pix, int pixLg, double lFact)
        {

            // Each channel becomes channel×(1−lFact)+255×lFact. With lFact 0.5, a channel of 100
            // gives 50+127.5=177.5, stored as 177. lFact 1 turns every pixel white and 0 leaves it
            // unchanged.
            double invFact = (1 - lFact);
            double whitelight = 255 * lFact;
            fixed (PixelColor32* p = pix)
            {
                PixelColor32* pixsPtrE = p + pixLg;
                for (PixelColor32* pixsPtr = p; pixsPtr < pixsPtrE; pixsPtr++)
                {
                    pixsPtr->Blue = byteCvt(pixsPtr->Blue * invFact + whitelight);
                    pixsPtr->Green = byteCvt(pixsPtr->Green * invFact + whitelight);
                    pixsPtr->Red = byteCvt(pixsPtr->Red * invFact + whitelight);
                }
            }
        }
        //varie l'alpha du bitmap
        // 1 =transparent
        private static unsafe void pixelAlphaMixTransfo(PixelColor32[] pix, int pixLg, double lFact)
        {

            // Alpha is scaled by 1−lFact and colour channels are untouched. Alpha 200 with lFact
            // 0.25 gives 150, and lFact 1 makes every pixel fully transparent.
            double invFact = (1 - lFact);
            fixed (PixelColor32* p = pix)
            {
                PixelColor32* pixsPtrE = p + pixLg;
                for (PixelColor32* pixsPtr = p; pixsPtr < pixsPtrE; pixsPtr++)
                {
                    pixsPtr->Alpha = byteCvt(pixsPtr->Alpha * invFact);
                }
            }
        }
        /// <summary>
        /// Clamps to 0–255, then truncates toward zero, so 177.9 becomes 177, -12 becomes 0 and 300
        /// becomes 255.
        /// </summary>
        private static byte byteCvt(double cvt)
        {
            return (cvt < 0) ? (byte)0 : ((cvt > 255) ? (byte)255 : (byte)cvt);
        }
        #region HSL

        //Augmente la valeur lumière de l'image
        private static unsafe void pixelHSLlightTransfo(PixelColor32[] pix, int pixLg, double lFact)
        {
            PixelColor32* pixsPtr;
            // One PixelHSL is reused for every pixel; each conversion overwrites all three fields
            // before they are read.
            PixelHSL hsl = new PixelHSL();
            fixed (PixelColor32* p = pix)
            {
                PixelColor32* pixsPtrE = p + pixLg;
                for (pixsPtr = p; pixsPtr < pixsPtrE; pixsPtr++)
                {
                    pixelRGBtoHSL(pixsPtr, ref hsl);
                    // Lightness is scaled by lFact, so 0.5 with lFact 1.2 becomes 0.6. Hue and
                    // saturation are kept and alpha is never touched.
                    hsl.Lightness = hsl.Lightness * lFact;
                    pixelHSLtoRGB(ref hsl, pixsPtr);
                }
            }

        }
        //Augmente la valeur lumière de l'image
        private static unsafe void pixelSimpleLightTransfo(PixelColor32[] pix, int pixLg, double lFact)
        {
            PixelColor32* pixsPtr;
            // The same offset is added to all three channels. lFact 1 (factor 128) gives 0 and
            // leaves the image unchanged; lFact 0.5 gives -96; lFact 0 gives -192. lFact -1
            // (factor -128) gives -384, which clamps every channel to 0.
            double lfrm = (lFact * 192 - 192);
            fixed (PixelColor32* p = pix)
            {
                PixelColor32* pixsPtrE = p + pixLg;
                for (pixsPtr = p; pixsPtr < pixsPtrE; pixsPtr++)
                {

                    pixsPtr->Blue = byteCvt(pixsPtr->Blue + lfrm);
                    pixsPtr->Green = byteCvt(pixsPtr->Green + lfrm);
                    pixsPtr->Red = byteCvt(pixsPtr->Red + lfrm);
                }
            }

        }
        private static double dMin(double v1, double v2, double v3)
        {
            if (v1 > v2) { v1 = v2; }
            if (v1 > v3) { v1 = v3; }
            return v1;
        }
        private static double dMax(double v1, double v2, double v3)
        {
            if (v1 < v2) { v1 = v2; }
            if (v1 < v3) { v1 = v3; }
            return v1;
        }
        /// <summary>
        /// Converts one pixel to HSL. For pure red (255,0,0): min 0, max 1, lightness 0.5,
        /// saturation 1/(2−1−0)=1; del_G and del_B are both 2/3, so hue is 0.
        /// </summary>
        private static unsafe void pixelRGBtoHSL(PixelColor32* pix, ref PixelHSL hsl)
        {
            double var_R = ((*pix).Red / 255.0);
            double var_G = ((*pix).Green / 255.0);
            double var_B = ((*pix).Blue / 255.0);
            double var_Min = dMin(var_R, var_G, var_B);
            double var_Max = dMax(var_R, var_G, var_B);
            var del_Max = (var_Max - var_Min);

            hsl.Lightness = (var_Max + var_Min) / 2;


            #region gris
            // With all channels equal the colour is grey. Hue and saturation are set to 0 and the
            // early return also avoids dividing by del_Max below.
            if (del_Max == 0)
            {

                hsl.Hue = 0;
                hsl.Saturation = 0;
                return;
            }
            #endregion
            #region couleurs
            // The saturation denominator depends on which half of the lightness range the pixel is
            // in; both forms stay within 0 to 1.
            if (hsl.Lightness < 0.5) { hsl.Saturation = del_Max / (var_Max + var_Min); }
            else { hsl.Saturation = del_Max / (2 - var_Max - var_Min); }

            double del_R = (((var_Max - var_R) / 6.0) + (del_Max / 2)) / del_Max;
            double del_G = (((var_Max - var_G) / 6.0) + (del_Max / 2)) / del_Max;
            double del_B = (((var_Max - var_B) / 6.0) + (del_Max / 2)) / del_Max;

            // The hue starts from the sector of the largest channel: red at 0, green at 1/3, blue
            // at 2/3. Ties pick the first match in this order.
            if (var_R == var_Max) { hsl.Hue = del_B - del_G; }
            else if (var_G == var_Max) { hsl.Hue = (1.0 / 3.0) + del_R - del_B; }
            else if (var_B == var_Max) { hsl.Hue = (2.0 / 3.0) + del_G - del_R; }

            // A single wrap brings the hue back into 0 to 1, since the differences above never
            // exceed one turn.
            if (hsl.Hue < 0) { hsl.Hue += 1; }
            if (hsl.Hue > 1) { hsl.Hue -= 1; }
            #endregion
        }
        /// <summary>
        /// Inverse of pixelRGBtoHSL. Hue 0, saturation 1, lightness 0.5 gives var_2=1 and var_1=0,
        /// which produces (255,0,0) again.
        /// </summary>
        private static unsafe void pixelHSLtoRGB(ref PixelHSL hsl, PixelColor32* pix)
        {
            #region gris
            // Zero saturation means grey: all three channels take the lightness scaled to 255, and
            // hue is ignored.
            if (hsl.Saturation == 0.0)
            {
                pix->Red = byteCvt(hsl.Lightness * 255); ;
                pix->Green = byteCvt(hsl.Lightness * 255);
                pix->Blue = byteCvt(hsl.Lightness * 255);
                return;
            }
            #endregion

            #region couleurs
            double var_2;
            if (hsl.Lightness < 0.5) { var_2 = hsl.Lightness * (1 + hsl.Saturation); }
            else { var_2 = (hsl.Lightness + hsl.Saturation) - (hsl.Saturation * hsl.Lightness); }

            // var_1 and var_2 are the lower and upper channel levels; every channel ends up
            // between them.
            var var_1 = 2 * hsl.Lightness - var_2;

            // Red and blue are sampled a third of a turn either side of the hue, and green at the
            // hue itself.
            pix->Red = byteCvt(255 * Hue_2_RGB(var_1, var_2, hsl.Hue + (1.0 / 3.0)));
            pix->Green = byteCvt(255 * Hue_2_RGB(var_1, var_2, hsl.Hue));
            pix->Blue = byteCvt(255 * Hue_2_RGB(var_1, var_2, hsl.Hue - (1.0 / 3.0)));
            #endregion
        }
        /// <summary>
        /// Piecewise-linear channel level for a hue position. It rises from v1 to v2 below 1/6,
        /// stays at v2 up to 1/2, falls back to v1 by 2/3, and stays at v1 after that.
        /// </summary>
        private static double Hue_2_RGB(double v1, double v2, double vH)
        {
            // The offsets of ±1/3 can push the position just outside 0–1, so one wrap is enough.
            // For example, hue 0 minus 1/3 becomes 2/3.
            if (vH < 0)
                vH += 1;

            if (vH > 1)
                vH -= 1;

            if ((6 * vH) < 1)
                return (v1 + (v2 - v1) * 6 * vH);

            if ((2 * vH) < 1)
                return v2;

            if ((3 * vH) < 2)
                return (v1 + (v2 - v1) * ((2.0 / 3.0) - vH) * 6);

            return v1;
        }

        #endregion
        #endregion
        #endregion
    }
}
