/*
 * Checks the tools rules with xUnit: picking the server version out of a file listing and
 * comparing versions, parsing Unix and DOS FTP listings, choosing which catalogue pictures to
 * download by MD5, mapping a media file's temp copy back to its original path, cleaning scanned
 * order barcodes, and the stored-password round trip. Each test instance gets its own temp folder,
 * created in the constructor and deleted with its contents in Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;
using Zenrotix.Intercom.Type;
using Zenrotix.Tools;

namespace Tests.Tools
{
    /// <summary>
    /// Rules the updates, the catalogue pictures, the kiosk's media and the order barcode rest on.
    /// </summary>
    public class ToolsRulesTests : IDisposable
    {
        /// <summary>
        /// A fresh GUID per instance keeps parallel or repeated tests from sharing files, since
        /// xUnit builds a new instance for each test.
        /// </summary>
        private readonly string _Dir = Path.Combine(Path.GetTempPath(), "tools-" + Guid.NewGuid().ToString("N"));

        public ToolsRulesTests()
        {
            Directory.CreateDirectory(_Dir);
        }

        public void Dispose()
        {
            Directory.Delete(_Dir, true);
        }

        /// <summary>
        /// Only Name is set, which is all the version lookup reads in these tests.
        /// </summary>
        private static List<DirectoryEntry> Files(params string[] names)
        {
            return new List<string>(names).ConvertAll(n => new DirectoryEntry() { Name = n });
        }

        [Fact]
        public void Update_ServerVersion()
        {
            // The listing must hold exactly one .ver file, whose name gives the version. Two .ver
            // files, no .ver file, or an update.lock entry beside it each throw.
            Assert.Equal("6.7.1", NetFileUpdate.VersionFindInList(null, Files("TelriTia.exe", "V6.7.1.ver")));
            Assert.Throws<Exception>(() => NetFileUpdate.VersionFindInList(null, Files("V6.7.1.ver", "update.lock")));
            Assert.Throws<Exception>(() => NetFileUpdate.VersionFindInList(null, Files("V6.7.1.ver", "V6.8.0.ver")));
            Assert.Throws<Exception>(() => NetFileUpdate.VersionFindInList(null, Files("TelriTia.exe")));
            // Components compare as numbers, so 6 < 10 in the second place puts 6.6.2 below
            // 6.10.0, where a string comparison would not.
            Assert.True(NetFileUpdate.VersionCompare("6.6.2", "6.10.0") < 0);
            Assert.Equal(0, NetFileUpdate.VersionCompare("6.7.1", "6.7"));
            // These modes are expected to be one enum value under two names, as are Reboot and
            // Interactive.
            Assert.Equal(NetFileUpdate.UpdaterMode.Update, NetFileUpdate.UpdaterMode.StopOnly);
            Assert.Equal(NetFileUpdate.UpdaterMode.Reboot, NetFileUpdate.UpdaterMode.Interactive);
        }

        [Fact]
        public void FtpListing_UnixAndDos()
        {
            // Unix lines carry the name after the time, spaces included, and a leading 'd' for
            // folders. DOS lines mark folders with <DIR> and give the size in that column
            // otherwise.
            List<DirectoryEntry> entries = DirectoryEntry.ParseFtpList(
                "drwxr-xr-x    2 1000 1000 4096 Dec 13 21:49 IMAGE\r\n" +
                "-rw-r--r--    1 1000 1000 1234 Dec 13 21:49 my photo.jpg\r\n" +
                "12-13-26  09:49PM       <DIR>          DATA\r\n" +
                "12-13-26  09:49PM                   42 V6.7.1.ver\r\n");
            Assert.Equal(new[] { "IMAGE", "my photo.jpg", "DATA", "V6.7.1.ver" }, entries.ConvertAll(e => e.Name));
            Assert.Equal(new[] { true, false, true, false }, entries.ConvertAll(e => e.IsDirectory));
            Assert.Equal(1234, entries[1].Size);
        }

        [Fact]
        public void CataloguePictures_UpdatedWhenMD5Differs()
        {
            SortedList<int, ImageAlbum> lst = GestionImageAlbum.LoadImages(_Dir, false, false);
            byte[] jpg = { 0xFF, 0xD8, 1 };
            // Writing into an empty folder saves the picture as "<id>.jpg".
            Assert.True(GestionImageAlbum.UpdateImage(_Dir, lst, 12, jpg));
            Assert.True(File.Exists(Path.Combine(_Dir, "12.jpg")));

            // The server sends uppercase MD5 strings. Picture 12 matches the local file, and 13
            // has no local copy.
            SortedList<int, string> server = new SortedList<int, string>() { { 12, Hash.GenererMD5(jpg).ToUpper() }, { 13, "x" } };
            Assert.Equal(new List<int>() { 13 }, GestionImageAlbum.ListeImagesAMettreAJour(GestionImageAlbum.RefreshImages(lst, _Dir, false, false), server));
            // A different hash for 12 now makes it need downloading too.
            server[12] = "other";
            Assert.Equal(new List<int>() { 12, 13 }, GestionImageAlbum.ListeImagesAMettreAJour(lst, server));
        }

        [Fact]
        public void MediaFile_RetrievedKeepsItsVpath()
        {
            string photo = Path.Combine(_Dir, "p.jpg");
            File.WriteAllBytes(photo, new byte[] { 7 });
            MediaUtils.PBDriveFileInfo info = MediaUtils.RetrieveMediaFile(photo);
            // Copies the file to a temp path distinct from the original.
            info.TempRetrieveNow();
            Assert.NotEqual(photo, info.TempPath);
            Assert.Equal(new byte[] { 7 }, File.ReadAllBytes(info.GetFinalFilePath(0, true)));
            Assert.Equal(photo, MediaUtils.RetrieveMediaVpath(info.TempPath));
            // Looking up by the temp path returns the same object created for the original.
            Assert.Same(info, MediaUtils.RetrieveMediaFile(info.TempPath));
        }

        [Theory]
        [InlineData(" *0123-4567-abc* ", "0123-4567-ABC")]
        [InlineData("12#45", null)]
        [InlineData("", null)]
        [InlineData("01234567890123456789", null)]
        public void OrderBarCode_ScanCleaned(string scan, string order)
        {
            // Spaces and asterisks are trimmed and letters uppercased. A '#', an empty scan or a
            // 20-character scan gives null.
            Assert.Equal(order, BarCodeForOrder.orderFromScanClean(scan, BarCodeForOrderType.NINETEEN_WITH_FORMAT));
        }

        [Fact]
        public void PasswordObfuscation_RoundTrip()
        {
            // The stored form differs from the plain text and decrypts back only with the same
            // first argument.
            string stored = Util.CrypterMotDePasse("photographe", "secret");
            Assert.NotEqual("secret", stored);
            Assert.Equal("secret", Util.DecrypterMotDePasse("photographe", stored));
        }
    }
}
