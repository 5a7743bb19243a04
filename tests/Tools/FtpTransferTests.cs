/*
 * Runs an FTPClient round trip and its failure paths against a live FTP server. The server address
 * and account come from environment variables, with local defaults. Each test instance owns a
 * random order folder name on the server and a local temporary directory. Dispose removes both,
 * and the server-side delete is attempted even if the test left no folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using Xunit;
using Zenrotix.Tools;

namespace Tests.Tools
{
    /// <summary>
    /// Orders travel through the photographer's FTP server: the kiosk uploads the pictures in a
    /// folder renamed to the order number, the back office finds the folder, downloads it and
    /// purges it. Needs the local server of tests/Tools/ftp-server.sh.
    /// </summary>
    public class FtpTransferTests : IDisposable
    {
        /// <summary>
        /// These are read once per run. Set FTP_TEST_SERVER and the two account variables to point
        /// the tests at another server.
        /// </summary>
        private static readonly string SERVER = Environment.GetEnvironmentVariable("FTP_TEST_SERVER") ?? "127.0.0.1:2121";
        private static readonly string LOGIN = Environment.GetEnvironmentVariable("FTP_TEST_USER") ?? "ftptest";
        private static readonly string PASSWORD = Environment.GetEnvironmentVariable("FTP_TEST_PASSWORD") ?? "ftptest";

        private readonly string _Dir = Path.Combine(Path.GetTempPath(), "ftp-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// "T" plus 10 hex digits gives an 11-character name, so leftover or parallel runs do not
        /// collide on the server.
        /// </summary>
        private readonly string _Order = "T" + Guid.NewGuid().ToString("N").Substring(0, 10);

        public FtpTransferTests()
        {
            Directory.CreateDirectory(_Dir);
        }

        public void Dispose()
        {
            new FTPClient("ftp", SERVER, LOGIN, PASSWORD).TryDirectoryRecursiveDelete(_Order);
            Directory.Delete(_Dir, true);
        }

        /// <summary>
        /// Its progress hook returns false, which makes the transfer stop with
        /// NetFileTransfer.Eabort, as ErrorPaths checks.
        /// </summary>
        private class AbortingClient : FTPClient
        {
            public AbortingClient() : base("ftp", SERVER, LOGIN, PASSWORD) { }
            protected override bool onDnUpProgress(string sFileLocal, string sFileServeur, object bgw) { return false; }
        }

        [Fact]
        public void Upload_Rename_Retrieve_Purge()
        {
            string photo = Path.Combine(_Dir, "photo.jpg");
            byte[] data = new byte[100000];
            // Seeded random bytes give a 100000-byte payload whose content can be compared byte
            // for byte after the download.
            new Random(1).NextBytes(data);
            File.WriteAllBytes(photo, data);

            // kiosk side
            FTPClient kiosk = new FTPClient("FTP", SERVER, LOGIN, PASSWORD);
            // The upload goes into _Order plus "_tmp", and the rename then exposes it under
            // _Order, the name the back office side looks up.
            string tmp = _Order + "_tmp";
            Assert.False(kiosk.DirectoryExists(tmp));
            kiosk.DirectoryCreate(tmp);
            kiosk.Upload(photo, tmp + "/photo.jpg");
            // After the upload FileCurrentLength equals the file's full length, 100000.
            Assert.Equal(data.Length, kiosk.FileCurrentLength);
            Assert.NotNull(kiosk.DnUpByteRealPerSec);
            kiosk.DirectoryRename(tmp, _Order);

            // back office side
            FTPClient office = new FTPClient("ftp", SERVER, LOGIN, PASSWORD);
            office.TryConnection();
            Assert.True(office.DirectoryExists(_Order));
            List<DirectoryEntry> entries = office.DirectoryListDetails(_Order);
            Assert.Equal("photo.jpg", Assert.Single(entries).Name);
            Assert.Equal(data.Length, entries[0].Size);
            List<string> files = office.RetrieveFiles(_Order, Path.Combine(_Dir, "down"));
            Assert.Equal(data, File.ReadAllBytes(Assert.Single(files)));

            Assert.True(office.TryDirectoryRecursiveDelete(_Order));
            Assert.False(office.DirectoryExists(_Order));
        }

        [Fact]
        public void ErrorPaths()
        {
            Exception ex;
            Assert.False(new FTPClient("ftp", SERVER, LOGIN, "wrong").TestConnection(out ex));
            Assert.IsAssignableFrom<WebException>(ex);
            // An unknown scheme name such as gopher is rejected at construction, while both "FTP"
            // and "ftp" are accepted above.
            Assert.Throws<ArgumentException>(() => new FTPClient("gopher", SERVER, LOGIN, PASSWORD));

            // a transfer the progress callback refuses stops
            string photo = Path.Combine(_Dir, "a.jpg");
            File.WriteAllBytes(photo, new byte[10]);
            AbortingClient client = new AbortingClient();
            client.DirectoryCreate(_Order);
            Assert.Throws<NetFileTransfer.Eabort>(() => client.Upload(photo, _Order + "/a.jpg"));
            // Deleting a folder that does not exist returns false instead of throwing.
            Assert.False(client.TryDirectoryRecursiveDelete(_Order + "/none"));
        }
    }
}
