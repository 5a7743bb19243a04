/*
 * Builds a tree of the user's photos that loads as it is used. GetAlbums fills FacebookAlbums from
 * "me/albums", each FacebookAlbum fills itself from "<id>/photos" on its first Load, and each
 * FacebookPhoto holds one FacebookPhotoFile per image size from the "images" array. Album lists
 * and photo lists follow GetObjectNext for a capped number of pages. A FacebookPhotoFile downloads
 * its image into a temp file named after the photo id, and RetrievePhotoFromFilePath reverses that
 * naming to find the photo. Clear and Dispose pass down the tree and delete temp files that were
 * not kept or detached.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace FacebookGraphAPI
{
    /// <summary>
    /// One image size of a photo, with its URL and an optional downloaded copy. m_bLoaded is true
    /// only after a download into m_tempFilePath has finished.
    /// </summary>
    public class FacebookPhotoFile : IDisposable
    {
        private bool m_bLoaded;
        private FacebookGraphPhoto m_graph;
        private int m_width;
        private int m_height;
        private string m_source;
        private string m_tempFilePath;
        private string m_phid;
        /// <summary>
        /// When set, TempFileDelete forgets the path but leaves the file on disk.
        /// </summary>
        private bool m_bTempFileToKeep;

        public FacebookPhotoFile(FacebookGraphPhoto graph, string phid,
                                 int width, int height, string source)
        {
            m_graph = graph;
            m_width = width;
            m_height = height;
            m_source = source;

            m_phid = phid;
        }
        /// <summary>
        /// The finalizer also removes the temp file, so an instance that was never disposed cleans
        /// up when it is finalized.
        /// </summary>
        ~FacebookPhotoFile()
        {
            TempFileDelete();
        }

        public void Dispose()
        {
            // After this, Load has no graph to download with.
            m_graph = null;

            TempFileDelete();
        }

        /// <summary>
        /// Errors are swallowed. If File.Delete throws, the path and flags stay as they were, so a
        /// later call tries again.
        /// </summary>
        public void TempFileDelete()
        {
            if (m_tempFilePath == null) return;

            try
            {
                if (!m_bTempFileToKeep)
                    File.Delete(m_tempFilePath);

                m_tempFilePath = null;
                m_bLoaded = false;
                m_bTempFileToKeep = false;
            }

            catch { }
        }
        public void TempFileToKeep()
        {
            m_bTempFileToKeep = true;
        }
        /// <summary>
        /// Hands the file over to the caller: the object forgets the path, so Dispose won't delete
        /// it, and the next Load claims a new file.
        /// </summary>
        public string TempFileDetach()
        {
            string path = m_tempFilePath;

            if (path == null) return (null);

            m_tempFilePath = null;
            m_bLoaded = false;
            m_bTempFileToKeep = false;

            return (path);
        }

        public int Width
        {
            get { return (m_width); }
        }

        public int Height
        {
            get { return (m_height); }
        }

        public bool Loaded
        {
            get { return (m_bLoaded); }
        }

        public string Source
        {
            get { return (m_source); }
        }

        /// <summary>
        /// Cuts off the query, e.g. "pic/a.jpg?sz=1" gives "pic/a.jpg". A '?' at index 0 is kept.
        /// </summary>
        public string SourceWithoutHttpArg
        {
            get
            {
                string url = m_source;

                int i = url.IndexOf('?');

                if (i > 0) url = url.Substring(0, i);

                return (url);
            }
        }

        public string SourceExt
        {
            get
            {
                string ext = Path.GetExtension(SourceWithoutHttpArg);

                return (ext);
            }
        }

        /// <summary>
        /// Built from the owning photo's id, so every size of a photo shares it, e.g. id 123 with
        /// ".jpg" gives "facebook:123.jpg".
        /// </summary>
        public string Vpath
        {
            get { return ("facebook:" + m_phid + SourceExt); }
        }

        public string TempFilePath
        {
            // Reading the path triggers the download if it hasn't happened yet.
            get { Load(); return (m_tempFilePath); }
        }

        /// <summary>
        /// Does nothing once loaded. It reuses an existing temp file whose extension still matches,
        /// claims a new unique file otherwise, and then downloads over it.
        /// </summary>
        public void Load()
        {
            if (m_bLoaded) return;

            string sext = SourceExt;

            if (m_tempFilePath != null)
            {
                string sext2 = Path.GetExtension(m_tempFilePath);

                // A leftover file with a different extension is discarded, ignoring delete errors.
                if (sext2 != sext)
                {
                    try { File.Delete(m_tempFilePath); }
                    catch { }

                    m_tempFilePath = null;
                }
            }

            if (m_tempFilePath == null)
            {
                string tmpPath = FacebookGraphPhoto.TempDirPath();

                if (!Directory.Exists(tmpPath)) Directory.CreateDirectory(tmpPath);

                int itry = 0;
                string path;

                // Tries "123.jpg", then "123-1.jpg", "123-2.jpg" and so on, and gives up after
                // suffix 1000. File.Create claims the name; if it fails, for example because
                // another process took it, the next suffix is tried.
                while (true)
                {
                    if (itry > 1000) throw new Exception("Too many tries to create a temp file");

                    path = tmpPath + "\\" + m_phid;

                    if (itry <= 0) path += sext;
                    else
                    {
                        path += "-" + itry.ToString() + sext;
                    }

                    if (!File.Exists(path))
                    {
                        try
                        {
                            using (File.Create(path))
                            {
                                // just create empty file
                            }

                            // file is now ours
                            break;
                        }

                        catch { }
                    }

                    itry++;
                }

                m_tempFilePath = path;
            }

            // m_bLoaded is set only after the download succeeds, so a failed download can be
            // retried through Load.
            m_graph.RequestToFile(Source, null, m_tempFilePath);

            m_bLoaded = true;
        }
    }

    /// <summary>
    /// All image sizes of one photo, built from the API's "images" array.
    /// </summary>
    public class FacebookPhoto : List<FacebookPhotoFile>, IDisposable
    {
        private string m_name;
        private string m_id;
        private string m_source;
        private DateTime m_dt;
        private FacebookGraphPhoto m_graph;

        public FacebookPhoto(FacebookGraphPhoto graph, string id, string name, DateTime dt, string source, JArray files)
        {
            m_graph = graph;
            m_id = id;
            m_name = name;
            m_dt = dt;
            m_source = source;

            feed(files);
        }
        ~FacebookPhoto()
        {
            Clear();
        }

        public void Dispose()
        {
            Clear();

            m_graph = null;
        }
        /// <summary>
        /// Hides List.Clear to dispose each file first; a call through a
        /// List&lt;FacebookPhotoFile&gt; reference skips this and calls the base Clear.
        /// </summary>
        public new void Clear()
        {
            foreach (FacebookPhotoFile fpf in this)
            {
                fpf.Dispose();
            }

            base.Clear();
        }

        public string Name
        {
            get
            {
                // Falls back to the id when the photo has no name.
                if (string.IsNullOrEmpty(m_name)) return (m_id);

                return (m_name);
            }
        }

        public string Id
        {
            get { return (m_id); }
        }

        public DateTime Date
        {
            get { return (m_dt); }
        }

        public string Source
        {
            get { return (m_source); }
        }

        public string SourceWithoutHttpArg
        {
            get
            {
                string url = m_source;

                int i = url.IndexOf('?');

                if (i > 0) url = url.Substring(0, i);

                return (url);
            }
        }

        public string SourceExt
        {
            get
            {
                string ext = Path.GetExtension(SourceWithoutHttpArg);

                return (ext);
            }
        }

        public string Vpath
        {
            get { return ("facebook:" + m_id + SourceExt); }
        }

        /// <summary>
        /// Each entry needs height, width and source. Every file gets this photo's Id, which names
        /// its temp file.
        /// </summary>
        private void feed(JArray files)
        {
            JObject jobj;

            int height, width;
            string source;

            foreach (JToken tk in files)
            {
                jobj = (JObject)tk;

                height = jobj["height"].Value<int>();
                width = jobj["width"].Value<int>();
                source = jobj["source"].Value<string>();

                Add(new FacebookPhotoFile(m_graph, Id, width, height, source));
            }
        }

        /// <summary>
        /// Always true and Load does nothing, because the files are supplied by the constructor.
        /// </summary>
        public bool Loaded
        {
            get { return (true); }
        }

        public void Load()
        {
        }

        /// <summary>
        /// Negative sizes mean "as large as possible", and both sizes are raised to at least 256.
        /// The file with the smallest sum of width and height differences wins, and ties go to the
        /// later one. For 300x300, a 720x480 file scores 600 and a 320x213 file scores 107, so the
        /// 320x213 file is chosen. An empty list throws.
        /// </summary>
        public FacebookPhotoFile GetFile(int width, int height)
        {
            if (width < 0) width = 16777215;
            if (height < 0) height = 16777215;

            if (width < 256) width = 256;
            if (height < 256) height = 256;

            int ddmin = -1;

            FacebookPhotoFile retFpf = null;

            foreach (FacebookPhotoFile fpf in this)
            {
                int dd = Math.Abs(fpf.Width - width) + Math.Abs(fpf.Height - height);

                if ((ddmin < 0) || (dd <= ddmin))
                {
                    retFpf = fpf;
                    ddmin = dd;
                }
            }

            if (retFpf == null) throw new Exception("Facebook file " + Id + " invalid !");

            return (retFpf);
        }

        /// <summary>
        /// A photo matches only its own id.
        /// </summary>
        public FacebookPhoto RetrievePhotoFromFileId(string fileId)
        {
            if (m_id == fileId) return (this);

            return (null);
        }
    }

    /// <summary>
    /// Photos of one album, keyed by photo id, loaded on the first Load.
    /// </summary>
    public class FacebookAlbum : Dictionary<string, FacebookPhoto>, IDisposable
    {
        private bool m_bLoaded;
        private string m_name;
        private string m_id;
        private FacebookGraphPhoto m_graph;

        public FacebookAlbum(FacebookGraphPhoto graph, string id, string name)
        {
            m_graph = graph;
            m_id = id;
            m_name = name;
        }
        ~FacebookAlbum()
        {
            Clear();
        }

        public void Dispose()
        {
            Clear();

            m_graph = null;
        }
        public new void Clear()
        {
            foreach (KeyValuePair<string, FacebookPhoto> kvp in this)
            {
                kvp.Value.Dispose();
            }

            base.Clear();
        }

        public string Name
        {
            get
            {
                if (string.IsNullOrEmpty(m_name)) return (m_id);

                return (m_name);
            }
        }

        public string Id
        {
            get { return (m_id); }
        }

        public string Vpath
        {
            get { return ("facebook:" + m_id); }
        }

        public bool Loaded
        {
            get { return (m_bLoaded); }
        }

        public void Load()
        {
            if (m_bLoaded) return;

            // i counts the extra pages fetched, so at most 102 pages are read.
            int i = 0;
            JObject page = m_graph.GetObject(Id + "/photos", null);
            do
            {
                JArray jarr = page["data"] as JArray;

                foreach (JToken tokPhoto in jarr)
                {
                    JObject jobjPhoto = (JObject)tokPhoto;

                    // "name" and "updated_time" are optional; "id", "source" and "images" are read
                    // without checks.
                    string name = (jobjPhoto["name"] != null ? jobjPhoto["name"].Value<string>() : null);

                    string mid = jobjPhoto["id"].Value<string>();
                    string updated_time = (jobjPhoto["updated_time"] != null ?
                                               jobjPhoto["updated_time"].Value<string>() : null);

                    // A missing or unparseable date leaves the current UTC time.
                    DateTime dt = DateTime.UtcNow;

                    if (updated_time != null)
                    {
                        try
                        {
                            dt = FacebookGraph.facebookDateParse(updated_time);
                        }
                        catch { }
                    }

                    // Dictionary.Add throws if the same photo id comes twice.
                    Add(mid, new FacebookPhoto(m_graph, mid, name, dt,
                                               jobjPhoto["source"].Value<string>(),
                                               jobjPhoto["images"] as JArray));
                }
            }
            while ((i++ <= 100) && m_graph.GetObjectNext(page, out page));

            m_bLoaded = true;
        }

        public FacebookPhoto RetrievePhotoFromFileId(string fileId)
        {
            // Loads first if needed, then asks each photo in turn and returns the first match.
            Load();

            FacebookPhoto fp;

            foreach (KeyValuePair<string, FacebookPhoto> kvp in this)
            {
                fp = kvp.Value.RetrievePhotoFromFileId(fileId);

                if (fp != null) return (fp);
            }

            return (null);
        }
    }

    /// <summary>
    /// The user's albums, keyed by album id. Only names and ids are fetched, not the photos.
    /// </summary>
    public class FacebookAlbums : Dictionary<string, FacebookAlbum>, IDisposable
    {
        private bool m_bLoaded;

        private FacebookGraphPhoto m_graph;

        public FacebookAlbums(FacebookGraphPhoto graph)
        {
            m_graph = graph;
        }
        ~FacebookAlbums()
        {
            Clear();
        }

        public void Dispose()
        {
            Clear();

            m_graph = null;
        }
        /// <summary>
        /// Also resets m_bLoaded, so the next Load fetches the album list again.
        /// </summary>
        public new void Clear()
        {
            foreach (KeyValuePair<string, FacebookAlbum> kvp in this)
            {
                kvp.Value.Dispose();
            }

            base.Clear();

            m_bLoaded = false;
        }

        public bool Loaded
        {
            get { return (m_bLoaded); }
        }

        public void Load()
        {
            if (m_bLoaded) return;

            JObject page = m_graph.GetObject("me/albums", null);

            // Reads the first page plus up to 11 more.
            int i = 0;
            do
            {
                JArray jarr = page["data"] as JArray;

                foreach (JToken tokAlbum in jarr)
                {
                    JObject jobjAlbum = (JObject)tokAlbum;

                    // Both "name" and "id" are required for every album.
                    string name = jobjAlbum["name"].Value<string>();
                    string mid = jobjAlbum["id"].Value<string>();

                    Add(mid, new FacebookAlbum(m_graph, mid, name));
                }
            }
            while ((i++ <= 10) && m_graph.GetObjectNext(page, out page));


            m_bLoaded = true;
        }

        /// <summary>
        /// Reverses Load's naming: "dir/123-2.jpg" becomes "123-2", and then "123". A '-' at index
        /// 0 is not treated as a suffix.
        /// </summary>
        public FacebookPhoto RetrievePhotoFromFilePath(string filePath)
        {
            string fileId = Path.GetFileNameWithoutExtension(filePath);

            int i = fileId.LastIndexOf('-');

            if (i > 0) fileId = fileId.Substring(0, i);

            return (RetrievePhotoFromFileId(fileId));
        }

        public FacebookPhoto RetrievePhotoFromFileId(string fileId)
        {
            // Loads the album list, and each album loads its photos as the search reaches it.
            Load();

            FacebookPhoto fp;

            foreach (KeyValuePair<string, FacebookAlbum> kvp in this)
            {
                fp = kvp.Value.RetrievePhotoFromFileId(fileId);

                if (fp != null) return (fp);
            }

            return (null);
        }
    }

    public class FacebookGraphPhoto : FacebookGraph
    {
        public FacebookGraphPhoto()
        {
        }

        public FacebookGraphPhoto(string accessToken)
            : base(accessToken)
        {
        }

        public FacebookAlbums GetAlbums()
        {
            FacebookAlbums albums = new FacebookAlbums(this);

            // Only the album list is loaded here; photos load per album on demand.
            albums.Load();

            return (albums);
        }

        /// <summary>
        /// The folder under the system temp path where FacebookPhotoFile.Load creates it; this
        /// method only builds the path.
        /// </summary>
        public static string TempDirPath()
        {
            string path;

            // facebook cache

            path = Path.GetTempPath();
            path += "\\telriTiaTemp\\facebook";

            return (path);
        }

        /// <summary>
        /// Deletes only files directly in the folder, not subfolders. An error from File.Delete
        /// stops the loop and propagates.
        /// </summary>
        public static void TempDirClean()
        {
            string path = TempDirPath();

            if (!Directory.Exists(path)) return;

            string[] fns = Directory.GetFiles(path);

            for (int i = fns.Length - 1; i > -1; i--)
            {
                File.Delete(fns[i]);
            }
        }
    }
}
