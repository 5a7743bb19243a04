/*
 * Keeps two static, process-wide caches of images, one keyed by numeric vignette id and one keyed
 * by name, and renders print-ready JPEG album pages, template pages and covers from order data.
 * The Charger methods fill the caches from folders under the application startup directory. The
 * MettreAJour methods ask the service for MD5 values, let GestionImageAlbum pick the entries to
 * refresh, then fetch and store each one. The generators build a bitmap at the requested dpi,
 * stretch a background located through GetImageAlbumPath, draw each frame's photo found by file
 * name under the album folder, and save through SaveImage, reporting problems as a
 * GenererImagePageAlbumResponse code. GetImageAlbumPath and the single-image update methods read
 * folder paths that only the load or update methods fill in, so one of those must run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Drawing.Imaging;

using Zenrotix.Tools;
using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.Drawing;
using log4net;
using System.Drawing.Drawing2D;

namespace NorroVel
{
    /// <summary>
    /// All members are static, so every caller in the process shares the same two caches and the
    /// same two folder paths.
    /// </summary>
    public class AlbumsHelper
    {
        /// <summary>
        /// Used only by SaveImage, to record why a JPEG could not be written.
        /// </summary>
        private static readonly ILog LOGGER = LogManager.GetLogger(typeof(AlbumsHelper));
        private const string _pathImagesAlbums = "Books";
        /// <summary>
        /// Empty until ChargerImages or the three-argument MettreAJourImages first runs; after that
        /// it is never replaced, because both only assign it while it is still empty.
        /// </summary>
        private static string _fullpathImagesAlbums = "";

        /// <summary>
        /// Reassigned to whatever list GestionImageAlbum returns on each load or refresh, so a
        /// reference to this list taken earlier may not be the one now held.
        /// </summary>
        private static SortedList<int, ImageAlbum> LstImages = new SortedList<int, ImageAlbum>();

        private const string _pathImagesDeco = "ScrapPictures";
        /// <summary>
        /// Empty until ChargerImagesDeco or the three-argument MettreAJourImagesDeco first runs,
        /// and kept from then on.
        /// </summary>
        private static string _fullpathImagesDeco = "";

        /// <summary>
        /// Decorative images keyed by name; like LstImages, each load or refresh reassigns it to
        /// the list GestionImageAlbum returns.
        /// </summary>
        private static SortedList<string, ImageAlbum> LstImagesDeco = new SortedList<string, ImageAlbum>();

        /// <summary>
        /// Still an empty string if read before any deco load or update has run.
        /// </summary>
        public static string CheminImagesDeco
        {
            get { return _fullpathImagesDeco; }
        }

        /// <summary>
        /// Builds the album folder path and records it on the first call. It then does a full load
        /// when the cache is null or empty, or otherwise passes the existing list to RefreshImages.
        /// Returns true on every path that reaches the end.
        /// </summary>
        public static bool ChargerImages()
        {
            string path = Path.Combine(Application.StartupPath, _pathImagesAlbums);

            if (_fullpathImagesAlbums == "")
            {
                _fullpathImagesAlbums = path;
            }

            // A null or empty cache always triggers a full load, so if a load yields no entries,
            // every later call loads again rather than refreshing.
            if (LstImages == null || LstImages.Count == 0)
            {
                LstImages = GestionImageAlbum.LoadImages(path, false, false);
            }
            else
            {
                LstImages = GestionImageAlbum.RefreshImages(LstImages, path, false, false);
            }

            return true;
        }

        /// <summary>
        /// Same steps as ChargerImages, but for the decorative folder and the name-keyed cache.
        /// </summary>
        public static bool ChargerImagesDeco()
        {
            string path = Path.Combine(Application.StartupPath, _pathImagesDeco);

            if(_fullpathImagesDeco == "")
            {
                _fullpathImagesDeco = path;
            }

            if(LstImagesDeco == null || LstImagesDeco.Count == 0)
            {
                LstImagesDeco = GestionImageAlbum.LoadImagesDeco(path, false, false);
            }
            else
            {
                LstImagesDeco = GestionImageAlbum.RefreshImagesDeco(LstImagesDeco, path, false, false);
            }

            return true;
        }

        /// <summary>
        /// Refreshes one image. The id is wrapped in a one-element list, so the count check always
        /// passes. The service is asked for that id's MD5, and the result goes to the
        /// three-argument overload. The id does not need to be in the cache beforehand.
        /// </summary>
        public static bool MettreAJourImages(Demandeur demandeur, NorroVelServiceClient service, int imageID)
        {
            List<int> idsList = new List<int>();
            idsList.Add(imageID);
            SortedList<int, string> lstIdMD5 = new SortedList<int, string>();
            if (idsList.Count > 0)
            {
                // Copying the service result into a new SortedList orders it by id before it is
                // compared with the cache.
                lstIdMD5 = new SortedList<int, string>(service.GetVignettesMD5(demandeur, idsList.ToArray()));
            }
                     
            return MettreAJourImages(demandeur, service, lstIdMD5);
        }

        /// <summary>
        /// Refreshes every cached image. All keys of LstImages go to the service in one MD5
        /// request. The service call is skipped when the cache is empty, and an empty MD5 list is
        /// passed on instead.
        /// </summary>
        public static bool MettreAJourImages(Demandeur demandeur, NorroVelServiceClient service)
        {
            List<int> idsList = new List<int>();
            // Reads the cache as it stands, so only images already loaded by ChargerImages are
            // asked about.
            foreach(int id in LstImages.Keys) idsList.Add(id);

            SortedList<int, string> lstIdMD5 = new SortedList<int, string>();            
            if (idsList.Count > 0)
            {
                lstIdMD5 = new SortedList<int, string>(service.GetVignettesMD5(demandeur, idsList.ToArray()));
            }

            return MettreAJourImages(demandeur, service, lstIdMD5);
        }

        /// <summary>
        /// Core update step. GestionImageAlbum.ListeImagesAMettreAJour takes the cache and the
        /// id-to-MD5 list and returns the ids to refresh. Each one is then fetched whole with
        /// GetVignette and written through UpdateImage into the album folder and the cache. Returns
        /// true whatever UpdateImage reports.
        /// </summary>
        public static bool MettreAJourImages(Demandeur demandeur, NorroVelServiceClient service, SortedList<int, string> lstIdMD5)
        {
            // Fills in the folder path when no load has run yet, so UpdateImage and later
            // GetImageAlbumPath calls get a real directory.
            if(_fullpathImagesAlbums == "")
            {
                string path = Path.Combine(Application.StartupPath, _pathImagesAlbums);
                _fullpathImagesAlbums = path;
            }

            List<int> lstIdsImagesAMettreAJour = GestionImageAlbum.ListeImagesAMettreAJour(LstImages, lstIdMD5);
            // Each id costs one service round trip. The fetched vignette's own VignetteId, not the
            // loop variable, is passed to UpdateImage as the key.
            if(lstIdsImagesAMettreAJour.Count >= 1)
            {
                Vignette v = null;
                foreach (int id in lstIdsImagesAMettreAJour)
                {
                    v = service.GetVignette(demandeur, id);
                    GestionImageAlbum.UpdateImage(_fullpathImagesAlbums, LstImages, v.VignetteId, v.Image);
                }
            }

            return true;
        }

        /// <summary>
        /// Stores an already fetched vignette without calling the service. It does not fill in
        /// _fullpathImagesAlbums, so a load or full update must have run before it.
        /// </summary>
        public static bool MettreAJourImage(Vignette v)
        {
            return GestionImageAlbum.UpdateImage(_fullpathImagesAlbums, LstImages, v.VignetteId, v.Image);
        }

        /// <summary>
        /// Name-keyed counterpart of the full refresh: collects every cached decorative name, asks
        /// the service for their MD5 values once, and skips the call when the cache is empty.
        /// </summary>
        public static bool MettreAJourImagesDeco(Demandeur demandeur, NorroVelServiceClient service)
        {
            List<string> noms = new List<string>();
            foreach(string s in LstImagesDeco.Keys)
            {
                noms.Add(s);
            }

            SortedList<string, string> lstNomMD5 = new SortedList<string, string>();
            if(noms.Count > 0)
            {
                lstNomMD5 = new SortedList<string, string>(service.GetVignettesDecoMD5(demandeur, noms.ToArray()));
            }

            return MettreAJourImagesDeco(demandeur, service, lstNomMD5);
        }

        /// <summary>
        /// Same as the id-keyed core update. The names returned by ListeImagesDecoAMettreAJour are
        /// fetched one by one with GetVignetteDeco and stored under the fetched VignetteDeco's Nom.
        /// </summary>
        public static bool MettreAJourImagesDeco(Demandeur demandeur, NorroVelServiceClient service, SortedList<string, string> lstNomMD5)
        {
            if(_fullpathImagesDeco == "")
            {
                string path = Path.Combine(Application.StartupPath, _pathImagesDeco);
                _fullpathImagesDeco = path;
            }

            List<string> lstNomsImagesAMettreAJour = GestionImageAlbum.ListeImagesDecoAMettreAJour(LstImagesDeco, lstNomMD5);
            if(lstNomsImagesAMettreAJour.Count >= 1)
            {
                VignetteDeco v = null;
                foreach(string nom in lstNomsImagesAMettreAJour)
                {
                    v = service.GetVignetteDeco(demandeur, nom);
                    GestionImageAlbum.UpdateImageDeco(_fullpathImagesDeco, LstImagesDeco, v.Nom, v.Image);
                }
            }

            return true;
        }

        /// <summary>
        /// Reads _fullpathImagesDeco without setting it, so ChargerImagesDeco or
        /// MettreAJourImagesDeco has to have filled it earlier.
        /// </summary>
        public static bool MettreAJourImageDeco(VignetteDeco v)
        {
            return GestionImageAlbum.UpdateImageDeco(_fullpathImagesDeco, LstImagesDeco, v.Nom, v.Image);
        }

        /// <summary>
        /// Loads the cache lazily when it is null or empty before asking which ids need refreshing,
        /// so a caller holding only an MD5 list can call this first. ChargerImages also records the
        /// folder path on the way.
        /// </summary>
        public static List<int> ListeImagesAMettreAJour(SortedList<int, string> lstIdMD5)
        {
            if (LstImages == null || LstImages.Count == 0)
            {
                ChargerImages();
            }
            List<int> images = GestionImageAlbum.ListeImagesAMettreAJour(LstImages, lstIdMD5);

            return images;
        }

        /// <summary>
        /// Decorative counterpart: lazily runs ChargerImagesDeco, then returns the names
        /// GestionImageAlbum selects from the given name-to-MD5 list.
        /// </summary>
        public static List<string> ListeImagesDecoAMettreAJour(SortedList<string, string> lstNomMD5)
        {
            if(LstImagesDeco == null || LstImagesDeco.Count == 0)
            {
                ChargerImagesDeco();
            }
            List<string> images = GestionImageAlbum.ListeImagesDecoAMettreAJour(LstImagesDeco, lstNomMD5);

            return images;
        }

        /// <summary>
        /// Returns the cached entry for an id, calling LoadData(true) only while its Image is null,
        /// so repeated calls reuse data already loaded. Returns null when the id is unknown or the
        /// cache is null.
        /// </summary>
        public static ImageAlbum GetImageAlbum(int id)
        {
            if(LstImages != null && LstImages.ContainsKey(id))
            {
                ImageAlbum ima = LstImages[id];
                if (ima.Image == null)
                {
                    ima.LoadData(true);
                }
                return ima;
            }
            return null;
        }

        /// <summary>
        /// Calls CloseData on the cached entry but leaves it in the list, so GetImageAlbum can
        /// still find it later. An unknown id is ignored.
        /// </summary>
        public static void UnloadImageAlbum(int id)
        {
            if (LstImages != null && LstImages.ContainsKey(id))
            {
                ImageAlbum ima = LstImages[id];
                ima.CloseData();
            }
        }

        /// <summary>
        /// Name-keyed equivalent of GetImageAlbum: loads the entry's data only when Image is null,
        /// and returns null for an unknown name.
        /// </summary>
        public static ImageAlbum GetImageDeco(string nom)
        {
            if(LstImagesDeco != null && LstImagesDeco.ContainsKey(nom))
            {
                ImageAlbum ima = LstImagesDeco[nom];
                if(ima.Image == null)
                {
                    ima.LoadData(true);
                }
                return ima;
            }
            return null;
        }

        /// <summary>
        /// Looks for any file named after the id with any extension, for example "42.*" for id 42.
        /// It searches the album folder first, then all its subfolders, and returns the first path
        /// the search gives back or an empty string. Callers feed that empty string to File.Exists,
        /// which is false, and report ERREUR_IMAGE_FOND.
        /// </summary>
        public static string GetImageAlbumPath(int id)
        {
            // Searching the top level first means a file there wins over a file with the same name
            // deeper down.
            string[] filesInFolder = System.IO.Directory.GetFiles(_fullpathImagesAlbums, id + ".*", SearchOption.TopDirectoryOnly);
            if(filesInFolder.Length >= 1)
            {
                return filesInFolder[0];
            }
            else
            {
                filesInFolder = System.IO.Directory.GetFiles(_fullpathImagesAlbums, id + ".*", SearchOption.AllDirectories);
                if (filesInFolder.Length >= 1)
                {
                    return filesInFolder[0];
                }
            }
            return "";
        }

        /// <summary>
        /// Cover size as short side x long side: the smaller value always comes first, so a 300 by
        /// 210 cover and a 210 by 300 cover both give "210x300".
        /// </summary>
        public static string FormatCouvertureAlbum(AlbumZenrotix album, Translator translator)
        {
            return FormatAlbum(Math.Min(album.LargeurCouverture, album.HauteurCouverture), Math.Max(album.LargeurCouverture, album.HauteurCouverture), translator);
        }
        public static string FormatCouvertureAlbum(int largeur, int hauteur, Translator translator)
        {
            return FormatAlbum(Math.Min(largeur, hauteur), Math.Max(largeur, hauteur), translator);
        }
        /// <summary>
        /// Same short-then-long ordering as the cover, using the page dimensions.
        /// </summary>
        public static string FormatPageAlbum(AlbumZenrotix album, Translator translator)
        {
            return FormatAlbum(Math.Min(album.LargeurPage, album.HauteurPage), Math.Max(album.LargeurPage, album.HauteurPage), translator);
        }
        public static string FormatPageAlbum(int largeur, int hauteur, Translator translator)
        {
            return FormatAlbum(Math.Min(largeur, hauteur), Math.Max(largeur, hauteur), translator);
        }
        /// <summary>
        /// Joins the two integers with an x and appends no unit; the numbers carry whatever unit
        /// the caller's album data uses.
        /// </summary>
        private static string FormatAlbum(int min, int max, Translator translator)
        {
            return string.Format("{0}x{1}", min, max);
        }

        /// <summary>
        /// Spine thickness as a bare integer string, so 12 becomes "12".
        /// </summary>
        public static string EpaisseurDosAlbum(AlbumZenrotix album, Translator translator)
        {
            return EpaisseurAlbum(album.EpaisseurDos, translator);
        }

        public static string EpaisseurDosAlbum(int epaisseur, Translator translator)
        {
            return EpaisseurAlbum(epaisseur, translator);
        }

        private static string EpaisseurAlbum(int epaisseur, Translator translator)
        {
            return string.Format("{0}", epaisseur);
        }

        /// <summary>
        /// Result of a page or cover render. It holds a code, the file name involved in a missing
        /// or ambiguous image error, and the exception for the EXCEPTION code. A new instance
        /// starts as UNDEF with an empty name and no exception.
        /// </summary>
        public class GenererImagePageAlbumResponse
        {
            /// <summary>
            /// OK follows a successful save. ERREUR_IMAGE_FOND means a background, grid or material
            /// file was not found. ERREUR_IMAGE_MANQUANTE means an order line or its photo is
            /// missing. ERREUR_PLUSIEURS_IMAGES_POSSIBLES means a photo name matched several files.
            /// EXCEPTION covers a thrown exception or a failed save.
            /// </summary>
            public enum CodeRetourGeneration
            {
                OK,
                ERREUR_IMAGE_FOND,
                ERREUR_IMAGE_MANQUANTE,
                ERREUR_PLUSIEURS_IMAGES_POSSIBLES,
                EXCEPTION,
                /// <summary>
                /// The generators never return this value; it only marks a response that has not
                /// been filled in yet.
                /// </summary>
                UNDEF
            }

            private CodeRetourGeneration _codeRetour = CodeRetourGeneration.UNDEF;
            public CodeRetourGeneration CodeRetour
            {
                get { return _codeRetour; }
                set { _codeRetour = value; }
            }

            /// <summary>
            /// Holds a file name only for background, ambiguous or missing-photo errors. It stays
            /// empty when a frame's order line is absent, or when no background path was found.
            /// </summary>
            private string _imgErr = "";
            public string NomImageErreur
            {
                get { return _imgErr; }
                set { _imgErr = value; }
            }
            /// <summary>
            /// Set only in the generators' catch blocks; a failed save leaves it null.
            /// </summary>
            private Exception _exception = null;
            public Exception Exception
            {
                get { return _exception; }
                set { _exception = value; }
            }

            /// <summary>
            /// Both shorter constructors chain to the two-argument one.
            /// </summary>
            public GenererImagePageAlbumResponse() : this(CodeRetourGeneration.UNDEF, null)
            {
            }

            public GenererImagePageAlbumResponse(CodeRetourGeneration codeRetour) : this(codeRetour, null)
            {
            }

            public GenererImagePageAlbumResponse(CodeRetourGeneration codeRetour, Exception exception)
            {
                _codeRetour = codeRetour;
                _exception = exception;
            }
        }

        /// <summary>
        /// Renders one album page into outputImage. It draws an optional stretched background, then
        /// each frame's photo in list order, then, when a technical margin is given, a rotated
        /// sheet label along the left edge, and finally saves as JPEG. Millimetre sizes are
        /// converted at dpi / 25.4 pixels per millimetre. Anything thrown on the way is caught and
        /// reported as EXCEPTION with the exception attached.
        /// </summary>
        public static GenererImagePageAlbumResponse GenererImagePageAlbum(CommandeAlbumPage page, List<FondAlbum> fdsAlbum, List<LigneDeCommande> lignes, int margeInfoTechniqueMm, string numeroCommande, bool rectoVerso, double largeurmm, double hauteurmm, double dpi, long taux_compression, string pathAlbum, string outputImage)
        {
            GenererImagePageAlbumResponse resWorkerThread = new GenererImagePageAlbumResponse();
            try
            {
                // At 300 dpi the ratio is about 11.811 px/mm. A 210 x 297 mm page then gives
                // (int)2480.3 = 2480 by (int)3507.9 = 3507 pixels; the casts truncate rather than
                // round.
                double ratio = dpi / 25.4;
                int imgW = (int)(largeurmm * ratio), imgH = (int)(hauteurmm * ratio);                

                // Every layer is drawn onto this single bitmap through g, and both are disposed
                // right after the save.
                Bitmap b = new Bitmap(imgW,imgH);                
                Graphics g = Graphics.FromImage(b);

                #region Fond de l'album sur la page de l'album
                // An id of 0 or less means no background. Otherwise fdsAlbum must contain a
                // FondAlbum with that id, since its ImageHD is read straight away.
                if (page.FondAlbumId > 0)
                {
                    FondAlbum fond = fdsAlbum.Find(delegate (FondAlbum fondAlb)
                                                   {
                                                        return fondAlb.Id == page.FondAlbumId;
                                                   });


                    Bitmap imgFond = null;
                    // The high-resolution file is found on disk by vignette id, not through the
                    // LstImages cache, so it only has to exist under the album folder.
                    string pathFond = AlbumsHelper.GetImageAlbumPath(fond.ImageHD.VignetteId);
                    if (File.Exists(pathFond))
                    {
                        imgFond = new Bitmap(pathFond);
                    }
                    // An empty path from GetImageAlbumPath fails File.Exists, which leaves imgFond
                    // null and the reported file name empty.
                    if (imgFond == null)
                    {
                        resWorkerThread = new GenererImagePageAlbumResponse(GenererImagePageAlbumResponse.CodeRetourGeneration.ERREUR_IMAGE_FOND);
                        resWorkerThread.NomImageErreur = Path.GetFileName(pathFond);
                        return resWorkerThread;
                    }

                    // The crop covers the whole source and the target covers the whole page, so
                    // the background is stretched to fit without keeping its aspect ratio.
                    Rectangle cropF = new Rectangle(0, 0, imgFond.Width, imgFond.Height);
                    Rectangle resizeF = new Rectangle(0, 0, imgW, imgH);

                    g.DrawImage(imgFond, resizeF, cropF, GraphicsUnit.Pixel);
                    imgFond.Dispose();
                }
                #endregion

                #region Cadres
                // Frames are drawn in list order onto the same Graphics, so later frames paint
                // over earlier ones where they overlap.
                foreach (CommandeAlbumCadre cadre in page.Cadres)
                {
                    //recuperer l'image
                    LigneDeCommande ligneDeCommande = lignes.Find(delegate (LigneDeCommande l)
                                                                  {
                                                                        // Each frame refers to its order line by CmdLignId.
                                                                        // A frame with no matching line stops the whole page
                                                                        // with ERREUR_IMAGE_MANQUANTE and no file name.
                                                                        return l.Id == cadre.CmdLignId;
                                                                  });
                    if (ligneDeCommande == null)
                    {
                        resWorkerThread = new GenererImagePageAlbumResponse(GenererImagePageAlbumResponse.CodeRetourGeneration.ERREUR_IMAGE_MANQUANTE);
                        return resWorkerThread;
                    }
                    // Only the file name of the line's image is kept, so the photo is found by
                    // name anywhere below pathAlbum, whatever folder the line recorded.
                    string imgSearchStr = Path.GetFileName(ligneDeCommande.Image);

                    // Recursive search: one hit is used, several hits are reported as ambiguous,
                    // and no hit leaves path empty for the check below.
                    string[] files = System.IO.Directory.GetFiles(pathAlbum, imgSearchStr, SearchOption.AllDirectories);
                    string path = "";
                    if (files.Length > 1)
                    {
                        //error: multiple possible images
                        b.Dispose();
                        g.Dispose();
                        resWorkerThread = new GenererImagePageAlbumResponse(GenererImagePageAlbumResponse.CodeRetourGeneration.ERREUR_PLUSIEURS_IMAGES_POSSIBLES);
                        resWorkerThread.NomImageErreur = imgSearchStr;
                        return resWorkerThread;
                    }
                    else if (files.Length == 1)
                    {
                        path = files[0];
                    }
                    // This also covers the no-hit case, because File.Exists on an empty path is
                    // false.
                    if (!File.Exists(path))
                    {
                        //error: missing image
                        b.Dispose();
                        g.Dispose();

                        resWorkerThread = new GenererImagePageAlbumResponse(GenererImagePageAlbumResponse.CodeRetourGeneration.ERREUR_IMAGE_MANQUANTE);
                        resWorkerThread.NomImageErreur = imgSearchStr;
                        return resWorkerThread;
                    }

                    Bitmap image = new Bitmap(path);

                    #region Get rotation info
                    // isLandscapeCadre is true when the frame is taller than wide, and
                    // isLandscapeFile when the photo is. When they disagree the photo is turned 90
                    // degrees clockwise. For example, a 4000x3000 pixel photo in a 60 x 90 mm
                    // frame is drawn as 3000x4000.
                    bool isLandscapeCadre = (cadre.Hauteur > cadre.Largeur);
                    bool isLandscapeFile = (image.Height >image.Width);

                    // Text zones are never turned, whatever their shape.
                    if (!cadre.ZoneTexte)
                    {
                        if (isLandscapeCadre != isLandscapeFile)
                        {
                            //rotate 90 degree
                            image.RotateFlip(RotateFlipType.Rotate90FlipNone);
                        }
                    }

                    #endregion Get rotation info

                    // The whole photo is stretched into the frame's pixel rectangle, with no
                    // cropping to keep its aspect ratio.
                    Rectangle crop = new Rectangle(0, 0, image.Width, image.Height);
                    // Frame coordinates are millimetres from the page's top-left corner; each
                    // value is scaled and truncated on its own.
                    Rectangle resize = new Rectangle((int)(cadre.X * ratio), (int)(cadre.Y * ratio), (int)(cadre.Largeur * ratio), (int)(cadre.Hauteur * ratio));
                    // The pivot is the frame centre in pixels, taken from the unrounded millimetre
                    // values, so the photo and its border turn about the same point. AngleRotation
                    // is in degrees, and positive angles turn clockwise in GDI+ screen
                    // coordinates.
                    if (cadre.AngleRotation != 0)
                    {
                        double cX = cadre.X + cadre.Largeur / 2d;
                        double cY = cadre.Y + cadre.Hauteur / 2d;
                        
                        double saveCenterX = (cX) * ratio;
                        double saveCenterY = (cY) * ratio;

                        Matrix rotationMatrix = new Matrix();
                        rotationMatrix.RotateAt((float)cadre.AngleRotation, new PointF((float)saveCenterX, (float)saveCenterY));
                        g.Transform = rotationMatrix;    //<-- set rotation here                    
                    }
                    g.DrawImage(image, resize, crop, GraphicsUnit.Pixel);


                    #region add Border
                    // A border needs both a positive width and a non-empty colour. A colour
                    // HexStringToColor cannot read becomes Color.Transparent, which leaves no
                    // visible mark.
                    if (cadre.LargeurLisere > 0 && cadre.CouleurLisere != null && cadre.CouleurLisere != "")
                    {
                        // The outline is grown by half the pen width on each side, and GDI+
                        // centres the stroke on the outline, so the stroke lies wholly outside the
                        // photo. A 1 mm border at 300 dpi is about 11.8 px wide, with its outline
                        // 5.9 px outside the photo edge.
                        float width = (float)(cadre.LargeurLisere * ratio);
                        SolidBrush brush = new SolidBrush(HexStringToColor(cadre.CouleurLisere));
                        g.DrawRectangle(new Pen(brush, width), (float)(resize.X - width / 2), (float)(resize.Y - width / 2), (float)(resize.Width + width), (float)(resize.Height + width));
                    }
                    #endregion add Border

                    // Back to identity so this frame's rotation does not carry over to the next
                    // frame or to the label below.
                    g.Transform = new Matrix();
                    image.Dispose();
                }
                #endregion

                #region InfoTechnique
                // The label is drawn only when there is a technical margin. With recto-verso
                // output it appears only on odd page numbers, which are the first page of each
                // sheet.
                if (margeInfoTechniqueMm > 0)
                {
                    if (!rectoVerso || (rectoVerso && page.NumeroPage % 2 == 1))
                    {
                        // When the application setting ORDER_MERGE_NOPAGENUMBER is true, the label
                        // is left out altogether.
                        if (!Properties.Settings.Default.ORDER_MERGE_NOPAGENUMBER)
                        {
                            SolidBrush brushBlack = new SolidBrush(Color.Black), brushWhite = new SolidBrush(Color.White);
                            // With recto-verso, two pages share a sheet, so page 5 gives (5 + 1) /
                            // 2 = 3, printed as "03" by the "00" format. Otherwise the page number
                            // is the sheet number.
                            int numeroFeuille = (rectoVerso ? (page.NumeroPage + 1) / 2 : page.NumeroPage);
                            string sheetStr = string.Format("Sheet {0} - Order {1}", numeroFeuille.ToString("00"), numeroCommande);

                            float margeSidePt = 1.5f;
                            // A margin of at least 4.2 mm keeps 1.5 mm of side space; a smaller
                            // margin keeps none. With a 5 mm margin at 300 dpi, the side space is
                            // 17.7 px and the height limit is 59.1 - 17.7 = 41.3 px, both in
                            // pixels despite the names.
                            float textWidthMaxPt = (float)(margeInfoTechniqueMm >= 4.2 ? margeSidePt * ratio : 0);
                            float textHeightMaxPt = (float)(margeInfoTechniqueMm * ratio - textWidthMaxPt);
                            // Capping the length at half the page height minus 8 mm keeps the two
                            // copies apart. The lower copy ends at least 2 mm below the middle,
                            // and the upper copy starts 4 mm above it.
                            float textWidthAvailablePt = (float)(imgH / 2d - 8d * ratio);

                            // The font size starts at the margin size and shrinks by 5 percent per
                            // round until the measured string fits both limits. In the 5 mm
                            // example the first try is 59.1 and the second 56.1.
                            float fontSizeEm = (float)(margeInfoTechniqueMm * ratio);
                            Font fontPrint;
                            SizeF textSize;
                            do
                            {
                                fontPrint = new Font("Arial", fontSizeEm, System.Drawing.FontStyle.Regular, GraphicsUnit.Point);
                                textSize = g.MeasureString(sheetStr, fontPrint);
                                if (textSize.Height > textHeightMaxPt || textSize.Width > textWidthAvailablePt)
                                {
                                    fontSizeEm = (float)(fontSizeEm * 0.95);
                                }
                            } while (textSize.Height > textHeightMaxPt || textSize.Width > textWidthAvailablePt);


                            // The height limit goes back to the full margin for placement, now
                            // that the side space has already shaped the font size.
                            textHeightMaxPt = (float)(margeInfoTechniqueMm * ratio);

                            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
                            float left = 0;
                            // After the -90 degree rotation the text's height runs along x, so the
                            // label spans left to left + height. Because the loop kept the height
                            // within the margin minus the side space, the label stays inside the
                            // margin strip.
                            if (textWidthMaxPt >= 0) left = Math.Min(textWidthMaxPt, textHeightMaxPt - textSize.Height);
                            else left = textHeightMaxPt - textSize.Height;

                            // Black copy: the origin is 6 mm above the bottom edge and the text
                            // reads upward from there.
                            g.TranslateTransform(left, imgH - (float)(6d * ratio));
                            g.RotateTransform(-90);
                            g.DrawString(sheetStr, new Font("Arial", fontSizeEm, FontStyle.Regular, GraphicsUnit.Point), brushBlack, 0, 0, StringFormat.GenericTypographic);
                            // ResetTransform clears both the translation and the rotation before
                            // the second copy is placed.
                            g.ResetTransform();

                            // White copy: the origin is 4 mm above the middle of the page, and the
                            // text again reads upward.
                            g.TranslateTransform(left, imgH / 2 - (float)(4d * ratio));
                            g.RotateTransform(-90);
                            g.DrawString(sheetStr, new Font("Arial", fontSizeEm, FontStyle.Regular, GraphicsUnit.Point), brushWhite, 0, 0, StringFormat.GenericTypographic);
                            g.ResetTransform();
                        }
                    }
                }
                #endregion

                // A failed save reports EXCEPTION instead of OK.
                bool saved = SaveImage(b, taux_compression, outputImage);

                b.Dispose();
                g.Dispose();

                resWorkerThread.CodeRetour = saved ? GenererImagePageAlbumResponse.CodeRetourGeneration.OK : GenererImagePageAlbumResponse.CodeRetourGeneration.EXCEPTION;
                // SaveImage returns false without rethrowing, so after a failed save the cause is
                // only in the log and Exception stays null.
                resWorkerThread.Exception = null;
            }
            catch (Exception ex)
            {
                // Anything thrown while loading files, drawing or measuring arrives here as
                // EXCEPTION with the exception attached.
                resWorkerThread.CodeRetour = GenererImagePageAlbumResponse.CodeRetourGeneration.EXCEPTION;
                resWorkerThread.Exception = ex;
            }

            return resWorkerThread;
        }
        /// <summary>
        /// Renders a template page in two passes over the frames. Pass 0 draws frames flagged
        /// Background and any frame covering exactly the whole page. Pass 1 draws the template
        /// background and grid, both stretched to the page, then every other frame. Each frame
        /// falls into exactly one of these groups, so each is drawn once. Lookup, orientation,
        /// border and save work as in GenererImagePageAlbum.
        /// </summary>
        public static GenererImagePageAlbumResponse GenererImagePageTemplate(List<CommandeTemplateCadre> cadres, int vignetteFondId, List<LigneDeCommande> lignes, double largeurmm, double hauteurmm, double dpi, long taux_compression, string pathAlbum, string outputImage, int vignetteGrilleId)
        {
            GenererImagePageAlbumResponse resWorkerThread = new GenererImagePageAlbumResponse();
            try
            {
                double ratio = dpi / 25.4;
                int imgW = (int)(largeurmm * ratio), imgH = (int)(hauteurmm * ratio);

                Bitmap b = new Bitmap(imgW, imgH);
                Graphics g = Graphics.FromImage(b);


                #region Draw background then foregrounds

                // The passes set the layering: anything drawn in pass 0 ends up under the
                // background and grid images painted at the start of pass 1.
                for (int pass = 0; pass <= 1; pass++)
                {
                    if (pass == 1)
                    {
                        #region Fond du template sur la page


                        // Skipped when a full-page frame in pass 0 has already cleared
                        // vignetteFondId, so the background does not paint over that frame.
                        if (vignetteFondId > 0)
                        {
                            Bitmap imgFond = null;
                            string pathFond = AlbumsHelper.GetImageAlbumPath(vignetteFondId);
                            if (File.Exists(pathFond))
                            {
                                imgFond = new Bitmap(pathFond);
                            }
                            if (imgFond == null)
                            {
                                resWorkerThread = new GenererImagePageAlbumResponse(GenererImagePageAlbumResponse.CodeRetourGeneration.ERREUR_IMAGE_FOND);
                                resWorkerThread.NomImageErreur = Path.GetFileName(pathFond);
                                return resWorkerThread;
                            }

                            Rectangle cropF = new Rectangle(0, 0, imgFond.Width, imgFond.Height);
                            Rectangle resizeF = new Rectangle(0, 0, imgW, imgH);

                            g.DrawImage(imgFond, resizeF, cropF, GraphicsUnit.Pixel);
                            imgFond.Dispose();
                        }
                        #endregion

                        #region Draw grille
                        // The grid goes over the background and under the pass 1 frames. A missing
                        // grid file is reported with the background error code and the grid's file
                        // name.
                        if (vignetteGrilleId > 0)
                        {
                            Bitmap imgGrille = null;
                            string pathGrille = AlbumsHelper.GetImageAlbumPath(vignetteGrilleId);
                            if (File.Exists(pathGrille))
                            {
                                imgGrille = new Bitmap(pathGrille);
                            }
                            if (imgGrille == null)
                            {
                                resWorkerThread = new GenererImagePageAlbumResponse(GenererImagePageAlbumResponse.CodeRetourGeneration.ERREUR_IMAGE_FOND);
                                resWorkerThread.NomImageErreur = Path.GetFileName(pathGrille);
                                return resWorkerThread;
                            }
                            Rectangle cropG = new Rectangle(0, 0, imgGrille.Width, imgGrille.Height);
                            Rectangle resizeG = new Rectangle(0, 0, imgW, imgH);
                            g.DrawImage(imgGrille, resizeG, cropG, GraphicsUnit.Pixel);

                            imgGrille.Dispose();
                        }
                        #endregion
                    }

                    #region Cadres
                    foreach (CommandeTemplateCadre cadre in cadres)
                    {
                        // Three cases are drawn: a Background frame in pass 0, a non-background
                        // frame at (0,0) exactly the page size in pass 0, and any other
                        // non-background frame in pass 1. Sizes are compared as exact doubles, so
                        // on a 300 x 300 mm page a 300 x 300 frame at (0,0) matches but a 299.99
                        // one does not.
                        if ((pass == 0 && cadre.Background) ||
                            (pass == 0 && !cadre.Background && cadre.X == 0 && cadre.Y == 0 && cadre.Largeur == largeurmm && cadre.Hauteur == hauteurmm) || //fond texture = cadre
                            (pass == 1 && !cadre.Background && (cadre.X != 0 || cadre.Y != 0 || cadre.Largeur != largeurmm || cadre.Hauteur != hauteurmm))
                            )
                        {
                            // Clearing vignetteFondId stops pass 1 from stretching the template
                            // background over this full-page frame. Only the parameter's local
                            // copy changes; the caller's value is untouched.
                            if (pass == 0 && !cadre.Background && cadre.X == 0 && cadre.Y == 0 && cadre.Largeur == largeurmm && cadre.Hauteur == hauteurmm)
                                vignetteFondId = 0; //texture en fond, plus besoin pour pass=1.

                            //recuperer l'image
                            LigneDeCommande ligneDeCommande = lignes.Find(delegate (LigneDeCommande l)
                                                                          {
                                                                                return l.Id == cadre.CmdLignId;
                                                                          });
                            if (ligneDeCommande == null)
                            {
                                resWorkerThread = new GenererImagePageAlbumResponse(GenererImagePageAlbumResponse.CodeRetourGeneration.ERREUR_IMAGE_MANQUANTE);
                                return resWorkerThread;
                            } string imgSearchStr = Path.GetFileName(ligneDeCommande.Image);

                            // Same lookup as for album pages: one match is used, several are
                            // reported as ambiguous, and none is reported as missing.
                            string[] files = System.IO.Directory.GetFiles(pathAlbum, imgSearchStr, SearchOption.AllDirectories);
                            string path = "";
                            if (files.Length > 1)
                            {
                                //error: multiple possible images
                                b.Dispose();
                                g.Dispose();
                                resWorkerThread = new GenererImagePageAlbumResponse(GenererImagePageAlbumResponse.CodeRetourGeneration.ERREUR_PLUSIEURS_IMAGES_POSSIBLES);
                                resWorkerThread.NomImageErreur = imgSearchStr;
                                return resWorkerThread; ;
                            }
                            else if (files.Length == 1)
                            {
                                path = files[0];
                            }
                            if (!File.Exists(path))
                            {
                                //error: missing image
                                b.Dispose();
                                g.Dispose();

                                resWorkerThread = new GenererImagePageAlbumResponse(GenererImagePageAlbumResponse.CodeRetourGeneration.ERREUR_IMAGE_MANQUANTE);
                                resWorkerThread.NomImageErreur = imgSearchStr;
                                return resWorkerThread;
                            }

                            Bitmap image = new Bitmap(path);

                            #region Get rotation info
                            // Same orientation rule as album pages: the photo is turned 90 degrees
                            // when its shape disagrees with the frame's, unless the frame is a
                            // text zone.
                            bool isLandscapeCadre = (cadre.Hauteur > cadre.Largeur);
                            bool isLandscapeFile = (image.Height > image.Width);

                            if (!cadre.ZoneTexte)
                            {
                                if (isLandscapeCadre != isLandscapeFile)
                                {
                                    //rotate 90 degree
                                    image.RotateFlip(RotateFlipType.Rotate90FlipNone);
                                }
                            }

                            #endregion Get rotation info

                            Rectangle crop = new Rectangle(0, 0, image.Width, image.Height);
                            Rectangle resize = new Rectangle((int)(cadre.X * ratio), (int)(cadre.Y * ratio), (int)(cadre.Largeur * ratio), (int)(cadre.Hauteur * ratio));
                            if (cadre.AngleRotation != 0)
                            {
                                double cX = cadre.X + cadre.Largeur / 2d;
                                double cY = cadre.Y + cadre.Hauteur / 2d;

                                double saveCenterX = (cX) * ratio;
                                double saveCenterY = (cY) * ratio;

                                Matrix rotationMatrix = new Matrix();
                                rotationMatrix.RotateAt((float)cadre.AngleRotation, new PointF((float)saveCenterX, (float)saveCenterY));
                                g.Transform = rotationMatrix;    //<-- set rotation here                    
                            }
                            g.DrawImage(image, resize, crop, GraphicsUnit.Pixel);


                            #region add Border
                            if (cadre.LargeurLisere > 0 && cadre.CouleurLisere != null && cadre.CouleurLisere != "")
                            {
                                float width = (float)(cadre.LargeurLisere * ratio);
                                SolidBrush brush = new SolidBrush(HexStringToColor(cadre.CouleurLisere));
                                g.DrawRectangle(new Pen(brush, width), (float)(resize.X - width / 2), (float)(resize.Y - width / 2), (float)(resize.Width + width), (float)(resize.Height + width));
                            }
                            #endregion add Border

                            // Reset after each frame so a rotation carries over neither to the
                            // next frame nor to the next pass.
                            g.Transform = new Matrix();
                            image.Dispose();
                        }
                    }
                    #endregion
                }
                #endregion

                // Saved once after both passes; b and g stay alive across both passes.
                bool saved = SaveImage(b, taux_compression, outputImage);

                b.Dispose();
                g.Dispose();

                resWorkerThread.CodeRetour = saved ? GenererImagePageAlbumResponse.CodeRetourGeneration.OK : GenererImagePageAlbumResponse.CodeRetourGeneration.EXCEPTION;
                resWorkerThread.Exception = null;
            }
            catch (Exception ex)
            {
                resWorkerThread.CodeRetour = GenererImagePageAlbumResponse.CodeRetourGeneration.EXCEPTION;
                resWorkerThread.Exception = ex;
            }

            return resWorkerThread;
        }

        /// <summary>
        /// Renders a full cover spread: pageLast's frames on the left cover, page's frames on the
        /// right cover, with margins around and a central strip between. The material colour image
        /// is stretched over the whole spread first, then each page's optional background over its
        /// part. Unlike album pages, a missing material image is always an error.
        /// </summary>
        public static GenererImagePageAlbumResponse GenererImageCouvertureAlbum(CommandeAlbumPage page, CommandeAlbumPage pageLast, List<CouleurMatiere> couleurMatieres, int couleurMatiereId, List<FondAlbum> fdsAlbum, List<LigneDeCommande> lignes, double margeCentraleMm, double margeGauche, double margeSup, double margeDroite, double margeInf, double largeurCouvertureMm, double hauteurCouvertureMm, double dpi, long taux_compression, string pathAlbum, string outputImage)
        {
            GenererImagePageAlbumResponse resWorkerThread = new GenererImagePageAlbumResponse();
            try
            {
                double ratio = dpi / 25.4;
                // Width is two covers plus the left, central and right margins; height adds the
                // top and bottom margins. With a 210 x 297 mm cover, 15 mm outer margins and a 10
                // mm strip at 300 dpi, that gives (int)(460 * 11.811) = 5433 by (int)(327 *
                // 11.811) = 3862 pixels.
                int imgW = (int)((largeurCouvertureMm * 2 + margeGauche + margeCentraleMm + margeDroite) * ratio), imgH = (int)((hauteurCouvertureMm + margeSup + margeInf) * ratio);

                Bitmap b = new Bitmap(imgW, imgH);
                Graphics g = Graphics.FromImage(b);

                #region Fond de la couverture sur la page de la couverture
                // The material colour is matched by id. No match, or a match without ImageCouvHD,
                // leaves pathFond empty, so the error carries an empty file name.
                CouleurMatiere couleurMatiere = couleurMatieres.Find(delegate (CouleurMatiere cm) { return cm.Id == couleurMatiereId; });

                Bitmap imgFond = null;
                string pathFond = "";
                if (couleurMatiere != null && couleurMatiere.ImageCouvHD != null)
                {
                    pathFond = AlbumsHelper.GetImageAlbumPath(couleurMatiere.ImageCouvHD.VignetteId);
                }
                if (File.Exists(pathFond))
                {
                    imgFond = new Bitmap(pathFond);
                }
                if (imgFond == null)
                {
                    resWorkerThread = new GenererImagePageAlbumResponse(GenererImagePageAlbumResponse.CodeRetourGeneration.ERREUR_IMAGE_FOND);
                    resWorkerThread.NomImageErreur = Path.GetFileName(pathFond);
                    return resWorkerThread;
                }

                Rectangle cropF = new Rectangle(0, 0, imgFond.Width, imgFond.Height);
                Rectangle resizeF = new Rectangle(0, 0, imgW, imgH);

                g.DrawImage(imgFond, resizeF, cropF, GraphicsUnit.Pixel);
                imgFond.Dispose();

                #endregion

                #region recto + verso
                int pageFondId = 0;

                // Round 0 uses the first page's background and round 1 the last page's, or none
                // when pageLast is null. A background id of 0 or less skips that side.
                for (int i = 0; i < 2; i += 1)
                {
                    pageFondId = i == 0 ? page.FondAlbumId : (pageLast == null ? 0 : pageLast.FondAlbumId);

                    if (pageFondId > 0)
                    {
                        FondAlbum fond = fdsAlbum.Find(delegate (FondAlbum fondAlb) { return fondAlb.Id == pageFondId; });
                        pathFond = AlbumsHelper.GetImageAlbumPath(fond.ImageHD.VignetteId);                        
                        imgFond = null;
                        if (File.Exists(pathFond))
                        {
                            imgFond = new Bitmap(pathFond);
                        }
                        if (imgFond == null)
                        {
                            resWorkerThread = new GenererImagePageAlbumResponse(GenererImagePageAlbumResponse.CodeRetourGeneration.ERREUR_IMAGE_FOND);
                            resWorkerThread.NomImageErreur = Path.GetFileName(pathFond);
                            return resWorkerThread;
                        }

                        cropF = new Rectangle(0, 0, imgFond.Width, imgFond.Height);
                        int left = 0;
                        // Round 1 covers x from 0 to one cover width. Round 0 covers from one
                        // cover width to the right edge, which takes in the central strip and
                        // margins too. In the example a 210 mm cover is 2480 px, so the right part
                        // is 5433 - 2480 = 2953 px wide.
                        int width = (int)(largeurCouvertureMm * ratio);

                        if (i == 0)
                        {
                            left = width;
                            width = imgW - left;
                        }

                        resizeF = new Rectangle(left, 0, width, imgH);

                        g.DrawImage(imgFond, resizeF, cropF, GraphicsUnit.Pixel);
                        imgFond.Dispose();
                    }
                }
                #endregion

                #region Side panels
                // PageCadreDraw returns null on success and a response on the first failing frame,
                // so null here means carry on.
                GenererImagePageAlbumResponse lateralPage = null;
                if (pageLast != null)
                {
                    // The last page's frames are shifted by the left and top margins, which puts
                    // them on the left cover.
                    lateralPage = PageCadreDraw(pageLast, lignes, pathAlbum, g, margeGauche, margeSup, ratio);
                }

                // The first page is drawn only when pageLast is absent or drew without error. Its
                // offset of one cover plus the central strip and left margin, 210 + 10 + 15 = 235
                // mm in the example, puts it on the right cover.
                if (lateralPage == null)
                {
                    lateralPage = PageCadreDraw(page, lignes, pathAlbum, g, largeurCouvertureMm + margeCentraleMm + margeGauche, margeSup, ratio);
                }
                // An error from either side is returned as is, and the partly drawn spread is
                // discarded without saving.
                if (lateralPage != null)
                {
                    b.Dispose();
                    g.Dispose();
                    return lateralPage;
                }
                #endregion


                bool saved = SaveImage(b, taux_compression, outputImage);


                b.Dispose();
                g.Dispose();

                resWorkerThread.CodeRetour = saved ? GenererImagePageAlbumResponse.CodeRetourGeneration.OK : GenererImagePageAlbumResponse.CodeRetourGeneration.EXCEPTION;
                resWorkerThread.Exception = null;
            }
            catch (Exception ex)
            {
                resWorkerThread.CodeRetour = GenererImagePageAlbumResponse.CodeRetourGeneration.EXCEPTION;
                resWorkerThread.Exception = ex;
            }

            return resWorkerThread;
        }

        /// <summary>
        /// Renders a single cover half: the width is one cover plus the left margin, and the height
        /// adds the top and bottom margins. The page's frames are drawn offset by the left and top
        /// margins before the JPEG save. A 210 mm cover with a 15 mm margin at 300 dpi is (int)(225
        /// * 11.811) = 2657 px wide.
        /// </summary>
        public static GenererImagePageAlbumResponse GenererImageCouvertureAlbumHalf(CommandeAlbumPage page, List<CouleurMatiere> couleurMatieres, int couleurMatiereId, List<FondAlbum> fdsAlbum, List<LigneDeCommande> lignes, double margeGauche, double margeSup, double margeDroite, double margeInf, double largeurCouvertureMm, double hauteurCouvertureMm, double dpi, long taux_compression, string pathAlbum, string outputImage)
        {
            GenererImagePageAlbumResponse resWorkerThread = new GenererImagePageAlbumResponse();
            try
            {
                double ratio = dpi / 25.4;
                int imgW = (int)((largeurCouvertureMm + margeGauche) * ratio), imgH = (int)((hauteurCouvertureMm + margeSup + margeInf) * ratio);

                Bitmap b = new Bitmap(imgW, imgH);
                Graphics g = Graphics.FromImage(b);

                #region Fond de la couverture sur la page de la couverture


                Bitmap imgFond = null;
                string pathFond = "";
                // The page's own background takes precedence. The material colour image is used
                // only when the page has none, and either way a missing file is an error.
                if (page.FondAlbumId > 0)
                {
                    FondAlbum fond = fdsAlbum.Find(delegate (FondAlbum fondAlb)
                                                   {
                                                        return fondAlb.Id == page.FondAlbumId;
                                                    });
                    pathFond = AlbumsHelper.GetImageAlbumPath(fond.ImageHD.VignetteId);                    
                }
                else
                {
                    CouleurMatiere couleurMatiere = couleurMatieres.Find(delegate (CouleurMatiere cm)
                                                                         {
                                                                                 return cm.Id == couleurMatiereId;
                                                                        });
                    pathFond = "";
                    if (couleurMatiere != null && couleurMatiere.ImageCouvHD != null)
                    {
                        pathFond = AlbumsHelper.GetImageAlbumPath(couleurMatiere.ImageCouvHD.VignetteId);
                    }
                }
                if (File.Exists(pathFond))
                {
                    imgFond = new Bitmap(pathFond);
                }
                if (imgFond == null)
                {
                    resWorkerThread = new GenererImagePageAlbumResponse(GenererImagePageAlbumResponse.CodeRetourGeneration.ERREUR_IMAGE_FOND);
                    resWorkerThread.NomImageErreur = Path.GetFileName(pathFond);
                    return resWorkerThread;
                }

                Rectangle cropF = new Rectangle(0, 0, imgFond.Width, imgFond.Height);
                Rectangle resizeF = new Rectangle(0, 0, imgW, imgH);

                g.DrawImage(imgFond, resizeF, cropF, GraphicsUnit.Pixel);
                imgFond.Dispose();

                #endregion

                #region Draw lateral pages
                // Null means every frame was drawn; any other value is the first failure and is
                // returned without saving.
                GenererImagePageAlbumResponse lateralPage = PageCadreDraw(page, lignes, pathAlbum, g, margeGauche, margeSup, ratio);
                if (lateralPage != null)
                {
                    b.Dispose();
                    g.Dispose();
                    return lateralPage;
                }
                #endregion

                bool saved = SaveImage(b, taux_compression, outputImage);


                b.Dispose();
                g.Dispose();
                resWorkerThread.CodeRetour = saved ? GenererImagePageAlbumResponse.CodeRetourGeneration.OK : GenererImagePageAlbumResponse.CodeRetourGeneration.EXCEPTION;
                resWorkerThread.Exception = null;
            }
            catch (Exception ex)
            {
                resWorkerThread.CodeRetour = GenererImagePageAlbumResponse.CodeRetourGeneration.EXCEPTION;
                resWorkerThread.Exception = ex;
            }

            return resWorkerThread;
        }

        /// <summary>
        /// Draws a page's frames onto a Graphics owned by the caller, shifted by offsX and offsY
        /// millimetres, and never disposes it. Returns null when every frame is drawn, or a
        /// response for the first failing frame. Here the rotation pivot comes from the truncated
        /// pixel rectangle, offset included, so frames turn about their shifted centre. Lookup,
        /// orientation and border rules match GenererImagePageAlbum.
        /// </summary>
        public static GenererImagePageAlbumResponse PageCadreDraw(CommandeAlbumPage  page, List<LigneDeCommande> lignes, string pathAlbum, Graphics g, double offsX, double offsY, double ratio)
        {
            GenererImagePageAlbumResponse resWorkerThread = null;
            foreach (CommandeAlbumCadre cadre in page.Cadres)
            {
                LigneDeCommande ligneDeCommande = lignes.Find(delegate (LigneDeCommande l)
                                                              {
                                                                    return l.Id == cadre.CmdLignId;
                                                              });
                if (ligneDeCommande == null)
                {
                    resWorkerThread = new GenererImagePageAlbumResponse(GenererImagePageAlbumResponse.CodeRetourGeneration.ERREUR_IMAGE_MANQUANTE);
                    return resWorkerThread;
                }
                string imgSearchStr = Path.GetFileName(ligneDeCommande.Image);

                string[] files = System.IO.Directory.GetFiles(pathAlbum, imgSearchStr, SearchOption.AllDirectories);
                string path = "";
                if (files.Length > 1)
                {
                    resWorkerThread = new GenererImagePageAlbumResponse(GenererImagePageAlbumResponse.CodeRetourGeneration.ERREUR_PLUSIEURS_IMAGES_POSSIBLES);
                    resWorkerThread.NomImageErreur = imgSearchStr;
                    return resWorkerThread;
                }
                else if (files.Length == 1)
                {
                    path = files[0];
                }
                if (!File.Exists(path))
                {
                    resWorkerThread = new GenererImagePageAlbumResponse(GenererImagePageAlbumResponse.CodeRetourGeneration.ERREUR_IMAGE_MANQUANTE);
                    resWorkerThread.NomImageErreur = imgSearchStr;
                    return resWorkerThread;
                }

                Bitmap image = new Bitmap(path);


                #region Get rotation info
                bool isLandscapeCadre = (cadre.Hauteur > cadre.Largeur);
                bool isLandscapeFile = (image.Height > image.Width);

                if (!cadre.ZoneTexte)
                {
                    if (isLandscapeCadre != isLandscapeFile)
                    {
                        //rotate 90 degree
                        image.RotateFlip(RotateFlipType.Rotate90FlipNone);
                    }
                }

                #endregion Get rotation info

                Rectangle crop = new Rectangle(0, 0, image.Width, image.Height);
                // Offsets are added in millimetres before scaling. A frame at X 20 with offsX 235
                // at 300 dpi starts at (int)(255 * 11.811) = 3011 px.
                Rectangle resize = new Rectangle((int)((offsX + cadre.X) * ratio), (int)((offsY + cadre.Y) * ratio), (int)(cadre.Largeur * ratio), (int)(cadre.Hauteur * ratio));

                if (cadre.AngleRotation != 0)
                {
                    double cX = resize.X + resize.Width / 2d;
                    double cY = resize.Y + resize.Height / 2d;

                    Matrix rotationMatrix = new Matrix();
                    rotationMatrix.RotateAt((float)cadre.AngleRotation, new PointF((float)cX, (float)cY));
                    g.Transform = rotationMatrix;    //<-- set rotation here                    
                }

                g.DrawImage(image, resize, crop, GraphicsUnit.Pixel);

                #region add Border
                if (cadre.LargeurLisere > 0 && cadre.CouleurLisere != null && cadre.CouleurLisere != "")
                {
                    float width = (float)(cadre.LargeurLisere * ratio);
                    SolidBrush brush = new SolidBrush(HexStringToColor(cadre.CouleurLisere));
                    g.DrawRectangle(new Pen(brush, width), (float)(resize.X - width / 2), (float)(resize.Y - width / 2), (float)(resize.Width + width), (float)(resize.Height + width));
                }
                #endregion add Border

                // Reset so the next frame on this Graphics, and whatever the caller draws
                // afterwards, is not rotated.
                g.Transform = new Matrix();

                image.Dispose();
            }

            // Null is the success signal the cover generators test for.
            return null;
        }

        /// <summary>
        /// Get an ImageCodecInfo object that represents the JPEG codec.
        /// </summary>
        private static ImageCodecInfo GetEncoderInfo(string mimeType)
        {
            int j;
            ImageCodecInfo[] encoders = ImageCodecInfo.GetImageEncoders();
            // Linear scan of the installed GDI+ encoders for an exact MIME type match; returns
            // null when none matches.
            for (j = 0; j < encoders.Length; ++j)
            {
                if (encoders[j].MimeType == mimeType)
                    return encoders[j];
            }
            return null;
        }

        /// <summary>
        /// Saves as JPEG using taux_compression as the encoder Quality value, normally 0 to 100.
        /// The quality settings on the Graphics do not affect the encoding, and that Graphics
        /// object is not disposed. Any failure is logged and yields false.
        /// </summary>
        public static bool SaveImage(Bitmap bmp, long taux_compression, string location)
        {
            try
            {
                Graphics gImg = Graphics.FromImage(bmp);
                gImg.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                gImg.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                gImg.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;



                // Get an ImageCodecInfo object that represents the JPEG codec.
                ImageCodecInfo imageCodecInfo = GetEncoderInfo("image/jpeg");

                // Create an Encoder object for the Quality parameter.
                System.Drawing.Imaging.Encoder encoder = System.Drawing.Imaging.Encoder.Quality;

                // Create an EncoderParameters object. 
                // An EncoderParameters object has an array of EncoderParameter
                // objects. In this case, there is only one
                // EncoderParameter object in the array.
                EncoderParameter encoderParameter = new EncoderParameter(encoder, taux_compression);
                // The array holds a single parameter, so the encoder receives only the quality
                // value and uses its defaults for everything else.
                EncoderParameters encoderParameters = new EncoderParameters(1);
                encoderParameters.Param[0] = encoderParameter;

                bmp.Save(location, imageCodecInfo, encoderParameters);
                return true;
            }
            catch (Exception ex)
            {
                LOGGER.Error("Unable to save image " + location, ex);
                return false;
            }
        }

        /// <summary>
        /// Turns a hex colour string into a Color. Six digits are read as RRGGBB with full opacity,
        /// so "#FF8000" gives A 255, R 255, G 128, B 0. Eight digits are read as AARRGGBB, so
        /// "#80FF0000" gives a half-transparent red. Any other digit count, such as "#FFF", gives
        /// Color.Transparent.
        /// </summary>
        public static Color HexStringToColor(string hexColor)
        {
            string hc = ExtractHexDigits(hexColor);
            if (hc.Length != 6 && hc.Length != 8)
            {
                return Color.Transparent;
            }
            // Alpha is read before the eight-digit string is trimmed, so both lengths then share
            // the same RR, GG and BB positions.
            string a = (hc.Length == 6) ? "FF" : hc.Substring(0, 2);
            if (hc.Length == 8)
            {
                hc = hc.Substring(2);
            }
            string r = hc.Substring(0, 2);
            string g = hc.Substring(2, 2);
            string b = hc.Substring(4, 2);
            Color color = Color.Transparent;
            // The parse can still fail, because ExtractHexDigits keeps any character \d matches;
            // that failure is turned into Color.Transparent.
            try
            {
                byte ai = byte.Parse(a, NumberStyles.HexNumber);
                byte ri = byte.Parse(r, NumberStyles.HexNumber);
                byte gi = byte.Parse(g, NumberStyles.HexNumber);
                byte bi = byte.Parse(b, NumberStyles.HexNumber);
                color = Color.FromArgb(ai, ri, gi, bi);
            }
            catch (Exception)
            {                
                return Color.Transparent;
            }


            return color;
        }

        /// <summary>
        /// Keeps only the characters that match the hex-digit pattern, in their original order, so
        /// "#a1-B2" becomes "a1B2". A null input gives an empty string.
        /// </summary>
        public static string ExtractHexDigits(string input)
        {
            // remove any characters that are not digits (like #)
            Regex isHexDigit
               = new Regex("[abcdefABCDEF\\d]+", RegexOptions.Compiled);
            string newnum = "";
            if (input != null)
            {
                foreach (char c in input)
                {
                    // Each character is tested on its own. In .NET, \d also matches non-ASCII
                    // decimal digits, so such characters are kept and later make HexStringToColor
                    // fall back to Transparent.
                    if (isHexDigit.IsMatch(c.ToString()))
                        newnum += c.ToString();
                }
                return newnum;
            }
            return "";
        }
    }
}
