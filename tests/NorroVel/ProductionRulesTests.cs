/*
 * Checks the order-production helpers against real folders and marker files made under a per-test
 * temporary directory. Settings.Default paths are pointed at those folders before
 * FrmProcessCommand names the next order, the form's private status calculation is called by
 * reflection, and ProcessCommandHelper writes marker lines and reads them back. The settings and
 * the form's static order counter are shared by all tests, so each test sets them before use.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using NorroVel;
using NorroVel.Properties;
using Xunit;
using Zenrotix.TelriTia.ServiceClient.Service;

namespace Tests.NorroVel
{
    /// <summary>
    /// The rules order production rests on: minilab folder naming, printer-folder status
    /// (k/o/e prefixes) and the order line ("USR NAM") of the marker files.
    /// </summary>
    public class ProductionRulesTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own directory, which
        /// Dispose deletes with everything in it.
        /// </summary>
        private readonly string _Dir = Path.Combine(Path.GetTempPath(), "nv-rules-" + Guid.NewGuid().ToString("N"));

        public ProductionRulesTests()
        {
            Directory.CreateDirectory(_Dir);
        }

        public void Dispose()
        {
            Directory.Delete(_Dir, true);
        }

        private string Folder(params string[] names)
        {
            string root = Path.Combine(_Dir, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            foreach (string n in names)
                Directory.CreateDirectory(Path.Combine(root, n));
            return root;
        }

        [Fact]
        public void ClassicalOrderName_FollowsTheHighestFolderOfTheQueue()
        {
            string qss = Folder("o0000041", "k0000050", "e0000007", "notes");
            Settings.Default.QSS_PATH = qss;
            Settings.Default.ORDER_MANAGER_WAIT_PATH = "";
            // The static counter of handed-out numbers outlives a test, so it is reset here;
            // otherwise a number handed out earlier in the process could raise the expected
            // result.
            typeof(FrmProcessCommand).GetField("_LastOrderNum", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, -1);

            // Folders o0000041, k0000050 and e0000007 give a highest number of 50 whatever the
            // prefix, and the folder named notes is expected to be ignored, so the next name is
            // 0000051.
            Assert.Equal("0000051", FrmProcessCommand.GetNextOrderPathName(FrmProcessCommand.KioskOrderNaming.Classical, null, false));
            // a number handed out stays taken even before its folder exists
            Assert.Equal("0000052", FrmProcessCommand.GetNextOrderPathName(FrmProcessCommand.KioskOrderNaming.Classical, null, false));
        }

        /// <summary>
        /// Only an eight-character name starting with o counts as a printer order: a k prefix, a
        /// seven-character name or an empty path all fall back to classical naming.
        /// </summary>
        [Theory]
        [InlineData("o1234567", FrmProcessCommand.KioskOrderNaming.PrinterOrder)]
        [InlineData("k1234567", FrmProcessCommand.KioskOrderNaming.Classical)]
        [InlineData("o123456", FrmProcessCommand.KioskOrderNaming.Classical)]
        [InlineData("", FrmProcessCommand.KioskOrderNaming.Classical)]
        public void KioskOrderNaming_OnlyForPrinterOrderNames(string localPath, FrmProcessCommand.KioskOrderNaming expected)
        {
            Assert.Equal(expected, FrmProcessCommand.KioskOrderNamingMode(localPath));
        }

        [Fact]
        public void PrinterOrderName_KeepsTheKioskNameAndTakesTheFirstFreeChannel()
        {
            // "o1234567" gives "12" + channel + "567"; channel 01 is taken in the queue
            string qss = Folder("o1201567");
            Settings.Default.QSS_PATH = qss;
            Settings.Default.ORDER_MANAGER_WAIT_PATH = "";
            Assert.Equal("1202567", FrmProcessCommand.GetNextOrderPathName(FrmProcessCommand.KioskOrderNaming.PrinterOrder, "o1234567", false));
        }

        /// <summary>
        /// Expected status by prefixes: only o folders give CRO, o with e gives ECT, only e gives
        /// TIT, while any k folder or an empty folder gives null.
        /// </summary>
        [Theory]
        [InlineData(new[] { "o0000001" }, "CRO")]
        [InlineData(new[] { "o0000001", "e0000002" }, "ECT")]
        [InlineData(new[] { "e0000001", "e0000002" }, "TIT")]
        [InlineData(new[] { "k0000001", "e0000002" }, null)]
        [InlineData(new string[0], null)]
        public void PrinterFolderStatus_FromThePrefixes(string[] folders, string expected)
        {
            string dir = Folder(folders);
            // GetUninitializedObject makes the form without running any constructor, so no window
            // is built; the private overload taking an int and a string is picked by its parameter
            // types and invoked for channel 1.
            object frm = FormatterServices.GetUninitializedObject(typeof(FrmProcessCommand));
            MethodInfo calcul = typeof(FrmProcessCommand).GetMethod("CalculStatutOrder", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(int), typeof(string) }, null);
            Assert.Equal(expected, calcul.Invoke(frm, new object[] { 1, dir }));
        }

        [Fact]
        public void MarkerLine_WrittenAndReadBack()
        {
            string order = Folder("o0000042");
            // The client name holds a '|' and quotes; the read-back name expected below has two
            // spaces between its parts and no quotes.
            string data = ProcessCommandHelper.EncodeData(42, 3, 2, "Dupont|\"Jean\"", "o1234567", Commande.TypeCommande.Album, "cover");
            File.WriteAllText(Path.Combine(order, "o0000042", "AUTPRINT.MRK"),
                "[HDR]\r\nGEN REV = 01.00\r\nUSR NAM = \"" + data + "\"\r\n", Encoding.Default);

            // GetMRKInfo is given the parent folder while the marker sits one level down in
            // o0000042, so the test relies on it looking into subfolders.
            ProcessCommandInfo info = ProcessCommandHelper.GetMRKInfo(order);

            Assert.Equal(42, info.NumeroCommande);
            Assert.Equal(3, info.NumeroChannel);
            Assert.Equal(2, info.CountOrders);
            Assert.Equal("Dupont  Jean", info.NomClient);
            Assert.Equal("o1234567", info.LocalePath);
            Assert.Equal(Commande.TypeCommande.Album, info.TypeCommande);
            Assert.Equal("cover", info.ComplementType);
        }

        /// <summary>
        /// A line with only four pipe-separated fields is expected to leave the local path empty,
        /// and a space-separated line is expected to have its hexadecimal character references
        /// turned back into characters.
        /// </summary>
        [Theory]
        [InlineData("USR NAM = \"7|1|1|MARTIN\"", 7, "MARTIN", "")]
        [InlineData("USR NAM = \"8 1 1 &#x45;&#xE9; &#x6B;1\"", 8, "E\u00e9", "k1")]
        public void MarkerLine_OldFormatsAndEncodedNames(string line, int numero, string nom, string localPath)
        {
            string order = Folder();
            File.WriteAllText(Path.Combine(order, "A.MRK"), line + "\r\n", Encoding.Default);

            ProcessCommandInfo info = ProcessCommandHelper.GetMRKInfo(order);

            Assert.Equal(numero, info.NumeroCommande);
            Assert.Equal(nom, info.NomClient);
            Assert.Equal(localPath, info.LocalePath);
        }

        /// <summary>
        /// Expected: a plain name gets two spaces, an underscore and the number padded to ten
        /// digits; an empty name gives the number alone; five letters, a dash and five letters stay
        /// as they are; a dash elsewhere falls back to the number; eight digits, a dash and six
        /// digits get the number appended.
        /// </summary>
        [Theory]
        [InlineData("DUPONT", 42, "DUPONT  _0000000042")]
        [InlineData("", 42, "0000000042")]
        [InlineData("abcde-fghij", 42, "abcde-fghij")]
        [InlineData("ab-cdefghij", 42, "0000000042")]
        [InlineData("20260102-030405", 42, "20260102-030405_0000000042")]
        public void PrintedOrderFolder_Naming(string localPath, int numero, string expected)
        {
            Assert.Equal(expected, ProcessCommandHelper.GetPrintedCommandPath("client", localPath, numero));
        }
    }
}
