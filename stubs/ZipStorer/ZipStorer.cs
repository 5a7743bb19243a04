// A stand-in for ZipStorer, outside zip code that no registry serves: the members 002
// (FrmMainShop) and 008 (PageRecapCommandeAlbum) call, handing on to System.IO.Compression.ZipArchive.
// In the global namespace, where both callers find it.
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

public class ZipStorer
{
    public enum Compression { Store, Deflate }

    /// <summary>
    /// One entry of the archive; FilenameInZip uses '/' between folders.
    /// </summary>
    public class ZipFileEntry
    {
        public string FilenameInZip;
        internal ZipArchiveEntry Entry;
    }

    private ZipArchive m_zip;

    private ZipStorer(Stream stream, ZipArchiveMode mode)
    {
        m_zip = new ZipArchive(stream, mode);
    }

    /// <summary>
    /// New archive at filename (an existing file is replaced). The comment is not written:
    /// ZipArchive has no archive comment.
    /// </summary>
    public static ZipStorer Create(string filename, string comment)
    {
        return new ZipStorer(new FileStream(filename, FileMode.Create, FileAccess.ReadWrite), ZipArchiveMode.Create);
    }

    /// <summary>
    /// Existing archive: FileAccess.Read only reads it, otherwise it can be added to.
    /// </summary>
    public static ZipStorer Open(string filename, FileAccess access)
    {
        FileStream fs = new FileStream(filename, FileMode.Open, access == FileAccess.Read ? FileAccess.Read : FileAccess.ReadWrite);
        return new ZipStorer(fs, access == FileAccess.Read ? ZipArchiveMode.Read : ZipArchiveMode.Update);
    }

    /// <summary>
    /// Adds the file pathname as filenameInZip ('\' becomes '/', a leading '/' is dropped);
    /// Store keeps the bytes as they are, Deflate compresses them.
    /// </summary>
    public void AddFile(Compression method, string pathname, string filenameInZip, string comment)
    {
        string name = filenameInZip.Replace('\\', '/').TrimStart('/');
        ZipArchiveEntry entry = m_zip.CreateEntry(name, method == Compression.Store ? CompressionLevel.NoCompression : CompressionLevel.Optimal);
        entry.LastWriteTime = File.GetLastWriteTime(pathname);

        using (Stream src = File.OpenRead(pathname))
        using (Stream dst = entry.Open())
        {
            src.CopyTo(dst);
        }
    }

    public List<ZipFileEntry> ReadCentralDir()
    {
        List<ZipFileEntry> list = new List<ZipFileEntry>();

        foreach (ZipArchiveEntry e in m_zip.Entries)
            list.Add(new ZipFileEntry { FilenameInZip = e.FullName, Entry = e });

        return list;
    }

    /// <summary>
    /// Writes the entry to filename, making its folder; a folder entry (name ending in '/') only
    /// makes the folder. Returns true when done.
    /// </summary>
    public bool ExtractStoredFile(ZipFileEntry zfe, string filename)
    {
        if (zfe.FilenameInZip.EndsWith("/"))
        {
            Directory.CreateDirectory(filename);
            return true;
        }

        string dir = Path.GetDirectoryName(filename);
        if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);

        using (Stream src = zfe.Entry.Open())
        using (Stream dst = new FileStream(filename, FileMode.Create, FileAccess.Write))
        {
            src.CopyTo(dst);
        }

        File.SetLastWriteTime(filename, zfe.Entry.LastWriteTime.DateTime);
        return true;
    }

    /// <summary>
    /// Writes the central directory (for a new or updated archive) and closes the file.
    /// </summary>
    public void Close()
    {
        if (m_zip != null) m_zip.Dispose();
        m_zip = null;
    }
}
