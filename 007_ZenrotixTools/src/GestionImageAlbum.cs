using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace Zenrotix.Tools
{
    /// <summary>
    /// One catalogue picture stored on disk (album picture named by its thumbnail id, or decoration picture named by its name);
    /// the image itself is loaded on demand.
    /// </summary>
    public class ImageAlbum
    {
        public ImageAlbum(string fileName)
        {
            FileName = fileName;
        }

        public string FileName { get; private set; }
        public Image Image { get; private set; }

        /// <summary>MD5 of the file, as the service gives it</summary>
        public string MD5
        {
            get { return Hash.GenererMD5(File.ReadAllBytes(FileName)); }
        }

        /// <param name="enMemoire">true: the image is read into memory and the file stays free (it can be replaced by an update)</param>
        public void LoadData(bool enMemoire)
        {
            CloseData();
            Image = enMemoire ? Image.FromStream(new MemoryStream(File.ReadAllBytes(FileName))) : Image.FromFile(FileName);
        }

        public void CloseData()
        {
            if (Image != null)
                Image.Dispose();
            Image = null;
        }
    }

    /// <summary>
    /// Local index of the catalogue pictures and their update from the service's thumbnails.
    /// </summary>
    public static class GestionImageAlbum
    {
        public static SortedList<int, ImageAlbum> LoadImages(string path, bool chargerImages, bool sousRepertoires)
        {
            return RefreshImages(new SortedList<int, ImageAlbum>(), path, chargerImages, sousRepertoires);
        }

        /// <summary>
        /// Index of the files "&lt;id&gt;.&lt;ext&gt;" of the folder (created if missing); pictures already in the list are kept as they are.
        /// </summary>
        public static SortedList<int, ImageAlbum> RefreshImages(SortedList<int, ImageAlbum> lst, string path, bool chargerImages, bool sousRepertoires)
        {
            SortedList<int, ImageAlbum> result = new SortedList<int, ImageAlbum>();
            foreach (string file in files(path, sousRepertoires))
            {
                int id;
                if (int.TryParse(Path.GetFileNameWithoutExtension(file), out id) && !result.ContainsKey(id))
                    result.Add(id, keep(lst, id, file, chargerImages));
            }
            return result;
        }

        public static SortedList<string, ImageAlbum> LoadImagesDeco(string path, bool chargerImages, bool sousRepertoires)
        {
            return RefreshImagesDeco(new SortedList<string, ImageAlbum>(), path, chargerImages, sousRepertoires);
        }

        /// <summary>
        /// Index of the decoration pictures of the folder (created if missing), by file name.
        /// </summary>
        public static SortedList<string, ImageAlbum> RefreshImagesDeco(SortedList<string, ImageAlbum> lst, string path, bool chargerImages, bool sousRepertoires)
        {
            SortedList<string, ImageAlbum> result = new SortedList<string, ImageAlbum>();
            foreach (string file in files(path, sousRepertoires))
            {
                string nom = Path.GetFileName(file);
                if (!result.ContainsKey(nom))
                    result.Add(nom, keep(lst, nom, file, chargerImages));
            }
            return result;
        }

        private static string[] files(string path, bool sousRepertoires)
        {
            Directory.CreateDirectory(path);
            return Directory.GetFiles(path, "*", sousRepertoires ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
        }

        private static ImageAlbum keep<TKey>(SortedList<TKey, ImageAlbum> lst, TKey key, string file, bool chargerImages)
        {
            ImageAlbum ima;
            if (lst == null || !lst.TryGetValue(key, out ima) || ima.FileName != file)
                ima = new ImageAlbum(file);
            if (chargerImages && ima.Image == null)
                ima.LoadData(true);
            return ima;
        }

        /// <summary>
        /// Ids given by the service whose picture is missing here or has another MD5.
        /// </summary>
        public static List<int> ListeImagesAMettreAJour(SortedList<int, ImageAlbum> lst, SortedList<int, string> lstIdMD5)
        {
            return aMettreAJour(lst, lstIdMD5);
        }

        public static List<string> ListeImagesDecoAMettreAJour(SortedList<string, ImageAlbum> lst, SortedList<string, string> lstNomMD5)
        {
            return aMettreAJour(lst, lstNomMD5);
        }

        private static List<TKey> aMettreAJour<TKey>(SortedList<TKey, ImageAlbum> lst, SortedList<TKey, string> lstMD5)
        {
            List<TKey> result = new List<TKey>();
            foreach (KeyValuePair<TKey, string> keyMD5 in lstMD5)
            {
                ImageAlbum ima;
                if (lst == null || !lst.TryGetValue(keyMD5.Key, out ima) || !File.Exists(ima.FileName)
                    || !string.Equals(ima.MD5, keyMD5.Value, StringComparison.OrdinalIgnoreCase))
                    result.Add(keyMD5.Key);
            }
            return result;
        }

        /// <summary>
        /// Writes the picture "&lt;id&gt;.png|jpg" into the folder and indexes it. False when it can't be written.
        /// </summary>
        public static bool UpdateImage(string path, SortedList<int, ImageAlbum> lst, int id, byte[] image)
        {
            bool png = image != null && image.Length > 4 && image[0] == 0x89 && image[1] == 'P' && image[2] == 'N' && image[3] == 'G';
            return update(path, lst, id, id + (png ? ".png" : ".jpg"), image);
        }

        public static bool UpdateImageDeco(string path, SortedList<string, ImageAlbum> lst, string nom, byte[] image)
        {
            return update(path, lst, nom, nom, image);
        }

        private static bool update<TKey>(string path, SortedList<TKey, ImageAlbum> lst, TKey key, string fileName, byte[] image)
        {
            if (image == null)
                return false;
            try
            {
                ImageAlbum old;
                if (lst.TryGetValue(key, out old))
                {
                    old.CloseData();
                    File.Delete(old.FileName);
                }
                Directory.CreateDirectory(path);
                string file = Path.Combine(path, fileName);
                File.WriteAllBytes(file, image);
                lst[key] = new ImageAlbum(file);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
