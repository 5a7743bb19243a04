using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.TelriTia.Tools;
using Zenrotix.Tools;

namespace TelriTia
{
    /// <summary>
    /// Catalogue pictures (download from the service, local index, loading) and the album,
    /// template and calendar pages built from the order context (same purpose as NorroVel's
    /// AlbumsHelper for the back office).
    /// </summary>
    public static class AlbumHelper
    {
        private const string _pathImagesAlbums = "Books";
        private const string _pathImagesDeco = "ScrapPictures";

        private static SortedList<int, ImageAlbum> _LstImages = new SortedList<int, ImageAlbum>();
        private static SortedList<string, ImageAlbum> _LstImagesDeco = new SortedList<string, ImageAlbum>();

        private static string CheminImagesAlbums
        {
            get { return Path.Combine(App.ExeDir, _pathImagesAlbums); }
        }

        /// <summary>Folder of the decoration pictures.</summary>
        public static string CheminImagesDeco
        {
            get { return Path.Combine(App.ExeDir, _pathImagesDeco); }
        }

        /// <summary>Decoration pictures by name (loaded by ChargerImagesDeco).</summary>
        public static SortedList<string, ImageAlbum> ListeImagesDeco
        {
            get { return _LstImagesDeco; }
        }

        #region Index and download

        /// <summary>
        /// Indexes the album pictures: files "id.ext" of the Books folder (created if missing).
        /// </summary>
        public static bool ChargerImages()
        {
            _LstImages = GestionImageAlbum.RefreshImages(_LstImages, CheminImagesAlbums, false, false);
            return true;
        }

        /// <summary>
        /// Indexes the decoration pictures: every file of the ScrapPictures folder, by name.
        /// </summary>
        public static bool ChargerImagesDeco()
        {
            _LstImagesDeco = GestionImageAlbum.RefreshImagesDeco(_LstImagesDeco, CheminImagesDeco, false, false);
            return true;
        }

        public static bool MettreAJourImages(Demandeur demandeur, NorroVelServiceClient service, SortedList<int, string> lstIdMD5)
        {
            return MettreAJourImages(demandeur, service, lstIdMD5, null);
        }

        /// <summary>
        /// Downloads every album picture whose MD5 on the service differs from the local file
        /// (or that is missing). pg, when given, is refreshed between downloads so the waiting
        /// page stays alive.
        /// </summary>
        public static bool MettreAJourImages(Demandeur demandeur, NorroVelServiceClient service, SortedList<int, string> lstIdMD5, Page pg)
        {
            if (_LstImages == null || _LstImages.Count == 0)
                ChargerImages();

            foreach (int id in GestionImageAlbum.ListeImagesAMettreAJour(_LstImages, lstIdMD5))
            {
                Vignette v = service.GetVignette(demandeur, id);
                if (v != null)
                    GestionImageAlbum.UpdateImage(CheminImagesAlbums, _LstImages, v.VignetteId, v.Image);
                if (pg != null)
                    pg.Refresh();
            }
            return true;
        }

        public static bool MettreAJourImagesDeco(Demandeur demandeur, NorroVelServiceClient service, SortedList<string, string> lstNomMD5)
        {
            return MettreAJourImagesDeco(demandeur, service, lstNomMD5, null);
        }

        /// <summary>
        /// Same as MettreAJourImages for the decoration pictures (by name).
        /// </summary>
        public static bool MettreAJourImagesDeco(Demandeur demandeur, NorroVelServiceClient service, SortedList<string, string> lstNomMD5, Page pg)
        {
            if (_LstImagesDeco == null || _LstImagesDeco.Count == 0)
                ChargerImagesDeco();

            foreach (string nom in GestionImageAlbum.ListeImagesDecoAMettreAJour(_LstImagesDeco, lstNomMD5))
            {
                VignetteDeco v = service.GetVignetteDeco(demandeur, nom);
                // The name comes from the service: only its file name part is used.
                if (v != null && !string.IsNullOrEmpty(v.Nom))
                    GestionImageAlbum.UpdateImageDeco(CheminImagesDeco, _LstImagesDeco, Path.GetFileName(v.Nom), v.Image);
                if (pg != null)
                    pg.Refresh();
            }
            return true;
        }

        #endregion

        #region Pictures

        /// <summary>
        /// Album picture of a thumbnail id, or null when it is not on disk.
        /// </summary>
        public static ImageAlbum GetImageAlbum(int id)
        {
            if (_LstImages == null || _LstImages.Count == 0)
                ChargerImages();
            ImageAlbum ima;
            if (_LstImages.TryGetValue(id, out ima) && File.Exists(ima.FileName))
                return ima;
            return null;
        }

        /// <summary>
        /// Path of the picture of a thumbnail id ("" when it is not on disk).
        /// </summary>
        public static string GetBitmapPath(int vignetteId)
        {
            ImageAlbum ima = GetImageAlbum(vignetteId);
            return ima != null ? ima.FileName : "";
        }

        public static BitmapFrame GetBitmapFrame(int vignetteId)
        {
            return GetBitmapFrame(GetBitmapPath(vignetteId));
        }

        /// <summary>
        /// Loads a picture file fully (the file is not kept open) as a frozen frame; null when
        /// the file does not exist.
        /// </summary>
        public static BitmapFrame GetBitmapFrame(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
                return null;
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                BitmapFrame frame = BitmapFrame.Create(fs, BitmapCreateOptions.IgnoreColorProfile, BitmapCacheOption.OnLoad);
                frame.Freeze();
                return frame;
            }
        }

        /// <summary>
        /// Colour as written in the order (AARRGGBB, read back by the lab's HexStringToColor).
        /// </summary>
        public static string ColorToHexString(Color color)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0:X2}{1:X2}{2:X2}{3:X2}", color.A, color.R, color.G, color.B);
        }

        #endregion

        #region Frame pictures

        /// <summary>
        /// Renders a text frame (text, font, colours, alignment; no rotation) to a PNG file at
        /// the given resolution. The text is laid out in canvasGeneration, which must be in the
        /// page, and removed afterwards.
        /// </summary>
        public static void CreateBitmapCadreTexte(CadreAlbumData cadre, Panel canvasGeneration, string path, int dpi)
        {
            TextBlock txt = new TextBlock();
            txt.Text = cadre.TextText;
            txt.FontFamily = cadre.TextFont;
            txt.FontSize = cadre.TextSize;
            txt.FontStyle = cadre.TextStyle;
            txt.FontWeight = cadre.TextWeight;
            txt.TextAlignment = cadre.TextHorizontalAlignment;
            txt.Foreground = new SolidColorBrush(cadre.TextForeground);
            txt.Background = new SolidColorBrush(cadre.TextBackground);
            txt.TextWrapping = TextWrapping.Wrap;
            txt.Width = cadre.Largeur;
            txt.Height = cadre.Hauteur;

            canvasGeneration.Children.Add(txt);
            try
            {
                txt.Measure(new Size(cadre.Largeur, cadre.Hauteur));
                txt.Arrange(new Rect(0, 0, cadre.Largeur, cadre.Hauteur));
                txt.UpdateLayout();

                int pixW = Math.Max(1, (int)Math.Ceiling(cadre.Largeur * dpi / 96.0));
                int pixH = Math.Max(1, (int)Math.Ceiling(cadre.Hauteur * dpi / 96.0));
                RenderTargetBitmap rtb = new RenderTargetBitmap(pixW, pixH, dpi, dpi, PixelFormats.Pbgra32);
                rtb.Render(txt);

                PngBitmapEncoder enc = new PngBitmapEncoder();
                enc.Frames.Add(BitmapFrame.Create(rtb));
                using (FileStream fs = new FileStream(path, FileMode.Create))
                {
                    enc.Save(fs);
                }
            }
            finally
            {
                canvasGeneration.Children.Remove(txt);
            }
        }

        /// <summary>
        /// Renders the cropping canvas of a print (laid out at controlSize) at the given
        /// resolution, keeps the print frame rectangle and saves it as JPEG; with bCrypt the
        /// file is then encrypted like every print file.
        /// </summary>
        public static void CreateBitmapCadreTirage(Panel canvasCadrage, Size controlSize, Rect cadre, string path, double dpi, bool bCrypt)
        {
            canvasCadrage.Measure(controlSize);
            canvasCadrage.Arrange(new Rect(controlSize));
            canvasCadrage.UpdateLayout();

            double scale = dpi / 96.0;
            int pixW = Math.Max(1, (int)Math.Ceiling(controlSize.Width * scale));
            int pixH = Math.Max(1, (int)Math.Ceiling(controlSize.Height * scale));
            RenderTargetBitmap rtb = new RenderTargetBitmap(pixW, pixH, dpi, dpi, PixelFormats.Pbgra32);
            rtb.Render(canvasCadrage);

            Int32Rect crop = new Int32Rect(
                Math.Max(0, (int)Math.Round(cadre.X * scale)),
                Math.Max(0, (int)Math.Round(cadre.Y * scale)),
                Math.Max(1, (int)Math.Round(cadre.Width * scale)),
                Math.Max(1, (int)Math.Round(cadre.Height * scale)));
            crop.Width = Math.Min(crop.Width, pixW - crop.X);
            crop.Height = Math.Min(crop.Height, pixH - crop.Y);

            JpegBitmapEncoder enc = new JpegBitmapEncoder();
            enc.QualityLevel = 95;
            enc.Frames.Add(BitmapFrame.Create(new CroppedBitmap(rtb, crop)));
            using (FileStream fs = new FileStream(path, FileMode.Create))
            {
                enc.Save(fs);
            }

            if (bCrypt)
                ToolResize.Transfer(path, path, true);
        }

        #endregion

        #region Pages

        /// <summary>
        /// One page control per page of the album order (same order as PagesAlbum).
        /// </summary>
        public static ObservableCollection<UserControl> CreateAlbumPages(CommandeContext ctx, double largeurPage, double hauteurPage, double margeSecu)
        {
            ObservableCollection<UserControl> pages = new ObservableCollection<UserControl>();
            foreach (PageAlbumData pageData in ctx.PagesAlbum)
            {
                UserControl page = CreatePage(largeurPage, hauteurPage, margeSecu, pageData, ctx);
                if (page is UCPageAlbum)
                    (page as UCPageAlbum).Pages = pages;
                pages.Add(page);
            }
            return pages;
        }

        /// <summary>
        /// Album pages for the choice of the first-page photo: the frames of the first page
        /// that hold the first photo show imageFirst.
        /// </summary>
        public static ObservableCollection<UserControl> CreateAlbumPagesSelectionFirstPhoto(CommandeContext ctx, double largeurPage, double hauteurPage, double margeSecu, ImageFile imageFirst)
        {
            ObservableCollection<UserControl> pages = CreateAlbumPages(ctx, largeurPage, hauteurPage, margeSecu);
            foreach (UserControl page in pages)
            {
                UCPageAlbum pageAlbum = page as UCPageAlbum;
                if (pageAlbum == null)
                    continue;
                foreach (UCCadrePageAlbum cadre in pageAlbum.Cadres)
                {
                    if (cadre.CadreData.ContentType == CadreAlbumData.CadreType.Image && cadre.CadreData.ImageFileIndex == 0)
                        SetCadreImage(cadre, imageFirst);
                }
            }
            return pages;
        }

        /// <summary>
        /// Pages of a template (recto, and verso when there is one): CadresTemplate holds the
        /// frames of page n under the key n (from 1).
        /// </summary>
        public static ObservableCollection<UserControl> CreateTemplatesPages(CommandeContext ctx)
        {
            return CreateTemplatePagesFromContext(ctx);
        }

        /// <summary>
        /// Pages of a monthly calendar: one page per month and its blank back, frames from
        /// CadresTemplate as for a template.
        /// </summary>
        public static ObservableCollection<UserControl> CreateTemplatesCalendrierPages(CommandeContext ctx)
        {
            return CreateTemplatePagesFromContext(ctx);
        }

        private static ObservableCollection<UserControl> CreateTemplatePagesFromContext(CommandeContext ctx)
        {
            ObservableCollection<UserControl> pages = new ObservableCollection<UserControl>();
            Size taille = ctx.TailleTemplate;
            for (int i = 0; i < ctx.PagesAlbum.Count; i++)
            {
                List<CadreAlbumData> cadres = null;
                if (ctx.CadresTemplate != null && ctx.CadresTemplate.ContainsKey(i + 1))
                    cadres = ctx.CadresTemplate[i + 1];
                UserControl page = CreatePage(taille.Width, taille.Height, 0, ctx.PagesAlbum[i], cadres, ctx);
                if (page is UCPageAlbum)
                    (page as UCPageAlbum).Pages = pages;
                pages.Add(page);
            }
            return pages;
        }

        /// <summary>
        /// Page control of one page: a cut-out cover gives a UCPageCouvertureTrouee; otherwise a
        /// UCPageAlbum with its background (catalogue picture, user picture or colour) and its
        /// frames rebuilt from the page data.
        /// </summary>
        public static UserControl CreatePage(double largeurPage, double hauteurPage, double margeSecu, PageAlbumData pageData, CommandeContext ctx)
        {
            return CreatePage(largeurPage, hauteurPage, margeSecu, pageData, pageData.CadresPageAlbum, ctx);
        }

        /// <summary>
        /// Same, the frames given apart from the page data (templates keep them in
        /// CommandeContext.CadresTemplate).
        /// </summary>
        private static UserControl CreatePage(double largeurPage, double hauteurPage, double margeSecu, PageAlbumData pageData, List<CadreAlbumData> cadres, CommandeContext ctx)
        {
            if (pageData.PageTrouee)
            {
                UCPageCouvertureTrouee trouee = new UCPageCouvertureTrouee(pageData);
                trouee.Width = largeurPage;
                trouee.Height = hauteurPage;
                return trouee;
            }

            UCPageAlbum page = new UCPageAlbum();
            page.Width = largeurPage;
            page.Height = hauteurPage;
            page.PageData = pageData;
            page.DesignMargin = (int)Math.Round(margeSecu);
            page.IsPageFixed = pageData.PageNonModifiable;

            if (!string.IsNullOrEmpty(pageData.FondCouleur))
            {
                try
                {
                    page.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#" + pageData.FondCouleur.TrimStart('#')));
                }
                catch (FormatException) { }
            }

            BitmapFrame fond = null;
            if (pageData.VignetteID > 0)
            {
                fond = GetBitmapFrame(pageData.VignetteID);
            }
            else if (pageData.FondAlbumId > 0 && App.ENVIRONNEMENT.Fonds != null)
            {
                foreach (List<FondAlbum> fonds in App.ENVIRONNEMENT.Fonds.Values)
                {
                    FondAlbum fd = fonds.Find(new FondAlbumFinder(pageData.FondAlbumId).isFondAlbum);
                    if (fd != null && fd.Image != null)
                    {
                        fond = GetBitmapFrame(fd.Image.VignetteId);
                        break;
                    }
                }
            }
            page.ImageFond = fond;

            if (cadres != null)
            {
                foreach (CadreAlbumData cadreData in cadres)
                {
                    page.Cadres.Add(CreateCadre(page, cadreData, ctx));
                }
            }
            page.Refresh();
            page.UpdatePageNum();
            return page;
        }

        private static UCCadrePageAlbum CreateCadre(UCPageAlbum page, CadreAlbumData cadreData, CommandeContext ctx)
        {
            UCCadrePageAlbum cadre = new UCCadrePageAlbum(page.Width, page.Height);
            cadre.CadreData = cadreData;
            cadre.ContentType = (cadreData.ContentType == CadreAlbumData.CadreType.Text) ? UCCadrePageAlbum.CadreType.Text
                              : (cadreData.ContentType == CadreAlbumData.CadreType.Image) ? UCCadrePageAlbum.CadreType.Image
                              : UCCadrePageAlbum.CadreType.Undef;

            cadre.PosXCadre = cadreData.X;
            cadre.PosYCadre = cadreData.Y;
            cadre.LargeurCadre = cadreData.Largeur;
            cadre.HauteurCadre = cadreData.Hauteur;
            cadre.PosX2Cadre = cadreData.X + cadreData.Largeur;
            cadre.PosY2Cadre = cadreData.Y + cadreData.Hauteur;
            cadre.AngleRotationCadre = cadreData.AngleRotation;
            cadre.IsCadreFixed = cadreData.CadreNonModifiable;

            cadre.LisereVisibility = cadreData.LisereVisibility;
            cadre.CouleurLisere = cadreData.Couleur_Lisere;
            cadre.EpaisseurLisere = cadreData.LargeurLisere;

            if (cadre.ContentType == UCCadrePageAlbum.CadreType.Text)
            {
                cadre.TextFont = cadreData.TextFont;
                cadre.TextSize = cadreData.TextSize;
                cadre.TextStyle = cadreData.TextStyle;
                cadre.TextWeight = cadreData.TextWeight;
                cadre.TextHorizontalAlignment = cadreData.TextHorizontalAlignment;
                cadre.TextForeground = cadreData.TextForeground;
                cadre.TextBackground = cadreData.TextBackground;
                cadre.TextCurrentText = cadreData.TextText;
            }
            else if (cadre.ContentType == UCCadrePageAlbum.CadreType.Image)
            {
                ImageFile img = null;
                if (ctx != null && ctx.ImagesSelectionnees != null && cadreData.ImageFileIndex >= 0 && cadreData.ImageFileIndex < ctx.ImagesSelectionnees.Count)
                    img = ctx.ImagesSelectionnees[cadreData.ImageFileIndex];
                else if (!string.IsNullOrEmpty(cadreData.ImageFileLocation) && File.Exists(cadreData.ImageFileLocation))
                    img = new ImageFile(cadreData.ImageFileLocation);

                if (img != null)
                {
                    Rect viewBox = cadreData.ViewBox;
                    double angleImage = cadreData.AngleRotationImage;
                    SetCadreImage(cadre, img);
                    if (viewBox.Width > 0 && viewBox.Height > 0)
                        cadre.ViewBox = viewBox;
                    cadre.AngleRotationImage = angleImage;
                }
                else
                {
                    cadre.ImageCadre = ImageFile.LoadingInProgress;
                }
            }
            return cadre;
        }

        /// <summary>
        /// Shows a picture in a frame (bound to its processed image, as a drop does).
        /// </summary>
        private static void SetCadreImage(UCCadrePageAlbum cadre, ImageFile img)
        {
            BindingOperations.ClearBinding(cadre, UCCadrePageAlbum.ImageCadreProperty);
            Binding binding = new Binding("ImageTraitee");
            binding.Source = img;
            cadre.SetBinding(UCCadrePageAlbum.ImageCadreProperty, binding);
            cadre.ImageSource = img;
        }

        #endregion

        #region Finders (predicates of List.Find)

        public class TirageFinder
        {
            private readonly int _id;
            public TirageFinder(int id) { _id = id; }
            public bool isTirage(Tirage t) { return t.Id == _id; }
        }

        public class FondAlbumFinder
        {
            private readonly int _id;
            public FondAlbumFinder(int id) { _id = id; }
            public bool isFondAlbum(FondAlbum f) { return f.Id == _id; }
        }

        public class GammeFondFinder
        {
            private readonly int _id;
            public GammeFondFinder(int id) { _id = id; }
            public bool isGammeFond(GammeFond g) { return g.Id == _id; }
        }

        public class CouleurMatiereFinder
        {
            private readonly int _id;
            public CouleurMatiereFinder(int id) { _id = id; }
            public bool isCouleurMatiere(CouleurMatiere c) { return c.Id == _id; }
        }

        public class AlbumPhotographeFinder
        {
            private readonly int _id;
            public AlbumPhotographeFinder(int id) { _id = id; }
            public bool isAlbumPhotographe(AlbumPhotographe a) { return a.AlbumPhotographeId == _id; }
        }

        public class ImageTirageGroupDataFinder
        {
            private readonly string _path;
            public ImageTirageGroupDataFinder(string path) { _path = path; }
            public bool isImageTirageGroupData(ImageTirageGroupData i)
            {
                return i.Image != null && string.Equals(i.Image.Path, _path, StringComparison.OrdinalIgnoreCase);
            }
        }

        #endregion
    }
}
