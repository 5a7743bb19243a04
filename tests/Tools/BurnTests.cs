/*
 * Drives the disc-burning code against in-memory recorders registered with MsftDiscMaster2, each
 * writing its disc's files into a folder under the test's temporary directory. The constructor
 * removes StandIn and writes three 3000-byte pictures. A test that needs a drive creates one,
 * inserts media with a capacity in sectors, and removes the recorder in its finally block.
 * BurnUtil covers the install-CD path, and CDburner with the Progress callback covers the
 * multi-disc kiosk path.
 */
using System;
using System.IO;
using Xunit;
using Zenrotix.Burn;
using Zenrotix.Tools.CDburner;
using Zenrotix.Tools.CDburner.Imapi2;

namespace Tests.Tools
{
    /// <summary>
    /// The kiosk burns the customer's pictures on as many discs as needed; the back office burns
    /// the consumer's install CD. Without a recorder both refuse. The stand-in's own recorder is
    /// set aside: each test plugs in its own.
    /// </summary>
    public class BurnTests : IDisposable
    {
        private readonly string _Dir = Path.Combine(Path.GetTempPath(), "burn-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Counts the SignalProgress calls and answers Ok to every callback, so the test never
        /// cancels a burn.
        /// </summary>
        private class Progress : CDburner.IProgress
        {
            public int Signals;
            public CDburner.BurnRet CanContinue(CDburner burner) { return CDburner.BurnRet.Ok; }
            public CDburner.BurnRet SignalProgress(CDburner burner, CDburner.ProgressData data) { Signals++; return CDburner.BurnRet.Ok; }
            public void NewMediaDetected(CDburner burner) { }
            public void ImportFileSystemStarted(CDburner burner) { }
        }

        public BurnTests()
        {
            // This runs before any recorder is listed, so NoBurner_Refused sees none. Dispose adds
            // StandIn back afterwards.
            MsftDiscMaster2.RemoveRecorder(MsftDiscMaster2.StandIn);
            Directory.CreateDirectory(Path.Combine(_Dir, "src"));
            // 3000 bytes round up to two 2048-byte sectors, and the media capacities below are
            // sized against that.
            for (int i = 0; i < 3; i++)
                File.WriteAllBytes(Path.Combine(_Dir, "src", "p" + i + ".jpg"), new byte[3000]); // 2 sectors each
        }

        public void Dispose()
        {
            MsftDiscMaster2.AddRecorder(MsftDiscMaster2.StandIn);
            Directory.Delete(_Dir, true);
        }

        [Fact]
        public void InstallCD_BurntWithItsFoldersThenEjected()
        {
            Directory.CreateDirectory(Path.Combine(_Dir, "src", "Languages", "English"));
            File.WriteAllText(Path.Combine(_Dir, "src", "Languages", "English", "TelriTia.resources"), "x");
            MsftDiscRecorder2 recorder = new MsftDiscRecorder2("rec1", "TEST", "Writer", Path.Combine(_Dir, "disc"));
            MsftDiscMaster2.AddRecorder(recorder);
            try
            {
                recorder.InsertMedia(IMAPI_MEDIA_PHYSICAL_TYPE.CDR, 100);
                BurnUtil util = new BurnUtil();
                uint? status = null;
                // The completion callback stores its status. The assert reads it right after Burn,
                // so it must already be set by the time Burn returns; 0 marks a finished burn.
                util.addBurnComplete(s => status = s);
                util.SetBurner(Assert.Single(util.ListCDBurner()));
                Assert.True(!util.IsBurning() && util.IsUsable() && util.IsBlank() && util.IsWritable());

                util.Burn(Path.Combine(_Dir, "src"), true);

                Assert.Equal(0u, status);
                // Four files: the three pictures plus the resources file, with its subfolders kept
                // under the disc folder.
                Assert.Equal(4, Directory.GetFiles(Path.Combine(_Dir, "disc"), "*", SearchOption.AllDirectories).Length);
                Assert.True(File.Exists(Path.Combine(_Dir, "disc", "Languages", "English", "TelriTia.resources")));
                Assert.False(util.IsUsable()); // ejected
            }
            finally
            {
                MsftDiscMaster2.RemoveRecorder(recorder);
            }
        }

        [Fact]
        public void NoBurner_Refused()
        {
            using (CDburner burner = new CDburner())
            {
                // With no recorder registered no drive is chosen. Detection and burning then throw
                // eCDburner while the queued file stays pending.
                Assert.Null(burner.ActiveDrive);
                burner.MediaAdd(new CDburner.MediaFile(Path.Combine(_Dir, "src", "p0.jpg"), "p0.jpg"));
                Assert.Throws<eCDburner>(() => burner.DetectMedia(new Progress()));
                Assert.Throws<eCDburner>(() => burner.Burn(new Progress()));
                Assert.True(burner.MediaToBurn);
            }
            BurnUtil util = new BurnUtil();
            Assert.Empty(util.ListCDBurner());
            // BurnUtil reports the missing burner with a base Exception, and Assert.Throws
            // requires that exact type.
            Assert.Throws<Exception>(() => util.Burn(Path.Combine(_Dir, "src"), true));
        }

        [Fact]
        public void Burn_SplitOverDiscs()
        {
            MsftDiscRecorder2 recorder = new MsftDiscRecorder2("rec1", "TEST", "Writer", Path.Combine(_Dir, "disc"));
            MsftDiscMaster2.AddRecorder(recorder);
            try
            {
                using (CDburner burner = new CDburner())
                {
                    for (int i = 0; i < 3; i++)
                        burner.MediaAdd(new CDburner.MediaFile(Path.Combine(_Dir, "src", "p" + i + ".jpg"), "p" + i + ".jpg"));
                    Progress progress = new Progress();
                    // Now that a drive exists, an empty tray makes DetectMedia return false
                    // instead of throwing.
                    Assert.False(burner.DetectMedia(progress)); // empty drive

                    recorder.InsertMedia(IMAPI_MEDIA_PHYSICAL_TYPE.CDR, 4); // two pictures per disc
                    Assert.True(burner.DetectMedia(progress));
                    Assert.Equal("CD-R", burner.MediaDetectedLabel);
                    // Three 2-sector pictures on 4-sector discs: two fit on each disc, so
                    // ceil(3/2) = 2 discs are needed.
                    Assert.Equal(2, burner.MediaCountRequired);
                    // The first burn writes only what fits, two pictures, and leaves the third
                    // queued.
                    Assert.Equal(CDburner.BurnRet.Ok, burner.Burn(progress));
                    Assert.True(burner.MediaToBurn);
                    Assert.Equal(2, Directory.GetFiles(Path.Combine(_Dir, "disc")).Length);
                    Assert.True(progress.Signals > 0);

                    // The disc just written takes no more data, so detection fails until it is
                    // swapped. A 100-sector DVD+R then takes the last picture, and nothing stays
                    // queued.
                    Assert.False(burner.DetectMedia(progress)); // full disc
                    recorder.EjectMedia();
                    recorder.InsertMedia(IMAPI_MEDIA_PHYSICAL_TYPE.DVDPLUSR, 100);
                    Assert.True(burner.DetectMedia(progress));
                    Assert.Equal(CDburner.BurnRet.Ok, burner.Burn(progress));
                    Assert.False(burner.MediaToBurn);
                }

                // install CD of the back office: a disc already written is not blank
                BurnUtil util = new BurnUtil();
                util.SetBurner(Assert.Single(util.ListCDBurner()));
                Assert.True(util.IsUsable());
                // The same recorder is reached through BurnUtil: the written DVD+R is usable but
                // not blank, and ejecting it makes it unusable.
                Assert.False(util.IsBlank());
                recorder.EjectMedia();
                Assert.False(util.IsUsable());
            }
            finally
            {
                MsftDiscMaster2.RemoveRecorder(recorder);
            }
        }
    }
}
