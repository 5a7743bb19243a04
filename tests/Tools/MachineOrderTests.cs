/*
 * Builds minilab orders with Order in a temporary folder and reads back the MISC/AUTPRINT.MRK file
 * it writes. One test checks the folder name, the picture copied under IMAGE, and the header and
 * job lines of the marker. The other writes an order, moves it to its k name, then writes it again
 * with a second picture.
 */
using System;
using System.IO;
using Xunit;
using Zenrotix.Machine;

namespace Tests.Tools
{
    /// <summary>
    /// An order reaches the minilab as a folder o####### with its pictures and a DPOF marker file
    /// (MISC/AUTPRINT.MRK) whose USR NAM line carries the order data read back by the orders manager.
    /// </summary>
    public class MachineOrderTests : IDisposable
    {
        private readonly string _Dir = Path.Combine(Path.GetTempPath(), "mrk-" + Guid.NewGuid().ToString("N"));

        public MachineOrderTests()
        {
            Directory.CreateDirectory(_Dir);
            File.WriteAllBytes(Path.Combine(_Dir, "a.jpg"), new byte[] { 1 });
            File.WriteAllBytes(Path.Combine(_Dir, "b.jpg"), new byte[] { 2 });
        }

        public void Dispose()
        {
            Directory.Delete(_Dir, true);
        }

        private string Mrk(Order order)
        {
            return File.ReadAllText(Path.Combine(order.AbsolutePath, "MISC", "AUTPRINT.MRK"));
        }

        [Fact]
        public void Order_WritesFolderImagesAndMarker()
        {
            string labo = Path.Combine(_Dir, "labo");
            // labo does not exist yet. The order lands in labo/o0101002, and no k-named folder is
            // left after Write.
            Order order = new Order("FRONTIER", labo, "o0101002", 152, null, true);
            order.MRK.Header.Priority = "High";
            order.MRK.Header.Name = "12|152|1|Dupont";
            order.AddImage(Path.Combine(_Dir, "a.jpg"), 2);
            // Adds a raw key to the last job, the one AddImage just created. It is written as
            // given, as PRT CVP1 = value.
            order.MRK.Jobs[order.MRK.Jobs.Count - 1].SetString("PRT CVP1", "1 -STR \"12 <a> \"");
            order.Write();

            Assert.Equal(Path.Combine(labo, "o0101002"), order.AbsolutePath);
            Assert.False(Directory.Exists(Path.Combine(labo, "k0101002")));
            Assert.True(File.Exists(Path.Combine(order.AbsolutePath, "IMAGE", "a.jpg")));
            string mrk = Mrk(order);
            Assert.Contains("[HDR]", mrk);
            Assert.Contains("USR NAM = \"12|152|1|Dupont\"", mrk);
            Assert.Contains("PRT CHN = 152", mrk);
            Assert.Contains("PRT PRI = High", mrk);
            Assert.Contains("[JOB]", mrk);
            // The quantity 2 passed to AddImage is written padded to three digits.
            Assert.Contains("PRT QTY = 002", mrk);
            Assert.Contains("<IMG SRC = \"../IMAGE/a.jpg\">", mrk);
            Assert.Contains("PRT CVP1 = 1 -STR \"12 <a> \"", mrk);
        }

        [Fact]
        public void Order_RewrittenWithMoreImages()
        {
            // the shop moves the written order back to its k name, adds a picture and writes it again
            Order order = new Order("", _Dir, "o1520001", 7, (Terminal)null);
            order.AddImage(Path.Combine(_Dir, "a.jpg"), 1);
            order.Write();
            // Replacing o with k gives k1520001. After the second Write, AbsolutePath must still
            // hold both pictures under IMAGE.
            Directory.Move(order.AbsolutePath, Path.Combine(_Dir, order.Number.Replace("o", "k")));
            order.AddImage(Path.Combine(_Dir, "b.jpg"), 3);
            order.Write();

            Assert.Equal(2, Directory.GetFiles(Path.Combine(order.AbsolutePath, "IMAGE")).Length);
            Assert.Equal(2, order.MRK.Jobs.Count);
            // With two jobs the second gets id 002, and with no priority set the PRI line is left
            // out.
            Assert.Contains("PRT PID = 002", Mrk(order));
            Assert.DoesNotContain("PRT PRI", Mrk(order));
        }
    }
}
