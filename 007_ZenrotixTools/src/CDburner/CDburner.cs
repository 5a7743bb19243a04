/*
 * Spreads a queue of files over as many discs as needed in the first recorder found. A caller adds
 * files, calls DetectMedia to read the free space of the disc in the drive and estimate the discs
 * required, then calls Burn. Burn writes the files at the front of the queue that fit and removes
 * them, so repeating it while MediaToBurn is true empties the queue. Throughout, an IProgress
 * object is asked whether to continue and is told of progress, new discs and non-blank discs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Zenrotix.Tools.CDburner.Imapi2;

namespace Zenrotix.Tools.CDburner
{
    /// <summary>
    /// Raised when there is no recorder or no writable disc, and when a write fails, in which case
    /// it wraps the original exception.
    /// </summary>
    public class eCDburner : Exception
    {
        public eCDburner(string message) : base(message) { }
        public eCDburner(string message, Exception inner) : base(message, inner) { }
    }

    /// <summary>
    /// Burns a list of files on the first recorder of the machine, over as many discs as needed:
    /// each Burn writes the files that fit on the disc in the drive, MediaToBurn tells whether some are left.
    /// </summary>
    public class CDburner : IDisposable
    {
        public enum BurnRet { Ok, StopRequested }
        /// <summary>
        /// Cast straight to IMAPI_BURN_VERIFICATION_LEVEL in Burn, so the order of these members
        /// must match the numeric values of that enum.
        /// </summary>
        public enum BurnVerif { None, Quick, Full }

        public class MediaFile
        {
            /// <param name="path">file to burn</param>
            /// <param name="name">its name on the disc</param>
            public MediaFile(string path, string name)
            {
                Path = path;
                Name = name;
                // The size is read once, when the file is added; a missing file makes
                // FileInfo.Length throw here.
                Size = new FileInfo(path).Length;
            }

            public string Path { get; private set; }
            public string Name { get; private set; }
            public long Size { get; private set; }
        }

        public class ProgressData
        {
            public enum TaskType { _modanTaskTypeNone, Download, Upload }

            public double percent;
            public string elapsedTimeStr;
            public string remainingTimeStr;
            /// <summary>Download: disc image creation; Upload: writing on the disc</summary>
            public TaskType taskType;
            public IMAPI_FORMAT2_DATA_WRITE_ACTION writeAction;
        }

        /// <summary>
        /// Any result other than Ok from CanContinue or SignalProgress makes Burn stop and return
        /// StopRequested.
        /// </summary>
        public interface IProgress
        {
            BurnRet CanContinue(CDburner burner);
            BurnRet SignalProgress(CDburner burner, ProgressData data);
            void NewMediaDetected(CDburner burner);
            void ImportFileSystemStarted(CDburner burner);
        }

        /// <summary>
        /// Files waiting to be burned, in order; each Burn takes its files from the front.
        /// </summary>
        private readonly List<MediaFile> m_toBurn = new List<MediaFile>();
        /// <summary>
        /// Files written by the last successful Burn, kept so that MediaToBurnCancelLast can queue
        /// them again.
        /// </summary>
        private List<MediaFile> m_lastBurn = new List<MediaFile>();
        /// <summary>
        /// Set by DetectMedia and reset to -1 after each Burn, so a new detection is needed before
        /// MediaCountRequired gives a count again.
        /// </summary>
        private int m_mediaFreeSectors = -1; // of the media detected, -1: none

        public CDburner()
        {
            // Only the first recorder id is used. With none, ActiveDrive stays null and every
            // later Format call throws eCDburner.
            MsftDiscMaster2 master = new MsftDiscMaster2();
            foreach (string id in master)
            {
                MsftDiscRecorder2 recorder = new MsftDiscRecorder2();
                recorder.InitializeDiscRecorder(id);
                ActiveDrive = recorder;
                break;
            }
            VerificationLevel = BurnVerif.None;
        }

        /// <summary>null when the machine has no recorder</summary>
        public MsftDiscRecorder2 ActiveDrive { get; private set; }
        public bool CloseMedia { get; set; }
        public BurnVerif VerificationLevel { get; set; }
        public string MediaDetectedLabel { get; private set; }

        public void MediaAdd(MediaFile file)
        {
            m_toBurn.Add(file);
        }

        public bool MediaToBurn { get { return m_toBurn.Count > 0; } }

        /// <summary>
        /// The files of the last disc are to burn again (the disc failed).
        /// </summary>
        public void MediaToBurnCancelLast()
        {
            // The files go back in front of the remaining queue in their original order. Emptying
            // the list afterwards keeps a second call from queuing them twice.
            m_toBurn.InsertRange(0, m_lastBurn);
            m_lastBurn = new List<MediaFile>();
        }

        public bool MediaCountRequiredAvailable { get { return m_mediaFreeSectors > 0; } }

        /// <summary>
        /// Discs like the one detected needed for the files left.
        /// </summary>
        public int MediaCountRequired
        {
            get
            {
                if (!MediaCountRequiredAvailable)
                    return 0;
                int count = 0;
                // Every disc is assumed to have the detected free space. With 100 free sectors and
                // files of 60, 50 and 30 sectors, the first disc takes 1 file and the second takes
                // 2, so the count is 2.
                for (int i = 0; i < m_toBurn.Count; count++)
                    i += FilesFitting(i, m_mediaFreeSectors);
                return count;
            }
        }

        // number of files from index start that fit in the sectors (at least one, a file too big for a disc fails when written)
        private int FilesFitting(int start, int sectors)
        {
            // A file that exactly uses up the space still counts, because only a negative
            // remainder stops the loop. Math.Max(1, n) always advances the caller, so the loop in
            // MediaCountRequired ends and a file too big for any disc is still tried alone.
            int n = 0;
            for (int i = start; i < m_toBurn.Count; i++, n++)
            {
                sectors -= MsftFileSystemImage.Sectors(m_toBurn[i].Size);
                if (sectors < 0)
                    break;
            }
            return Math.Max(1, n);
        }

        private MsftDiscFormat2Data Format()
        {
            if (ActiveDrive == null)
                throw new eCDburner("No CD/DVD burner found.");
            MsftDiscFormat2Data format = new MsftDiscFormat2Data();
            format.Recorder = ActiveDrive;
            format.ClientName = "Zenrotix.Tools.CDburner";
            return format;
        }

        /// <summary>
        /// True when a writable disc is in the drive.
        /// </summary>
        public bool DetectMedia(IProgress progress)
        {
            MsftDiscFormat2Data format = Format();
            // When there is no supported disc or no free sector, the label is cleared but the
            // stored free-sector count is left as it was.
            if (!format.IsCurrentMediaSupported(ActiveDrive) || format.FreeSectorsOnMedia <= 0)
            {
                MediaDetectedLabel = null;
                return false;
            }
            m_mediaFreeSectors = format.FreeSectorsOnMedia;
            MediaDetectedLabel = MediaLabel(format.CurrentPhysicalMediaType);
            // Raised after the count and label are set, so the handler can read MediaDetectedLabel
            // and MediaCountRequired.
            progress.NewMediaDetected(this);
            return true;
        }

        private static string MediaLabel(IMAPI_MEDIA_PHYSICAL_TYPE type)
        {
            switch (type)
            {
                case IMAPI_MEDIA_PHYSICAL_TYPE.CDR: return "CD-R";
                case IMAPI_MEDIA_PHYSICAL_TYPE.CDRW: return "CD-RW";
                case IMAPI_MEDIA_PHYSICAL_TYPE.DVDPLUSR: return "DVD+R";
                case IMAPI_MEDIA_PHYSICAL_TYPE.DVDPLUSRW: return "DVD+RW";
                case IMAPI_MEDIA_PHYSICAL_TYPE.DVDPLUSR_DUALLAYER: return "DVD+R DL";
                case IMAPI_MEDIA_PHYSICAL_TYPE.DVDDASHR: return "DVD-R";
                case IMAPI_MEDIA_PHYSICAL_TYPE.DVDDASHRW: return "DVD-RW";
                case IMAPI_MEDIA_PHYSICAL_TYPE.DVDDASHR_DUALLAYER: return "DVD-R DL";
            }
            // Physical types not listed above fall back to the enum member name.
            return type.ToString();
        }

        /// <summary>
        /// Writes on the disc in the drive the files that fit on it.
        /// </summary>
        public BurnRet Burn(IProgress progress)
        {
            MsftDiscFormat2Data format = Format();
            // The stop request is checked before the disc is examined; when the disc is not blank,
            // that is reported before the image is built.
            if (progress.CanContinue(this) != BurnRet.Ok)
                return BurnRet.StopRequested;
            if (!format.IsCurrentMediaSupported(ActiveDrive))
                throw new eCDburner("No writable CD/DVD in the burner.");
            if (!format.MediaHeuristicallyBlank)
                progress.ImportFileSystemStarted(this);

            Stopwatch sw = Stopwatch.StartNew();
            ProgressData data = new ProgressData() { taskType = ProgressData.TaskType.Download };

            // disc image
            int count = FilesFitting(0, format.FreeSectorsOnMedia);
            MsftFileSystemImage image = new MsftFileSystemImage() { VolumeName = DateTime.Now.ToString("yyyyMMdd_HHmm") };
            for (int i = 0; i < count; i++)
                image.AddFile(m_toBurn[i].Name, m_toBurn[i].Path);
            // The first report goes out as Download with zero percent, before any writing starts.
            if (progress.SignalProgress(this, data) != BurnRet.Ok)
                return BurnRet.StopRequested;

            // writing
            format.ForceMediaToBeClosed = CloseMedia;
            format.BurnVerificationLevel = (IMAPI_BURN_VERIFICATION_LEVEL)VerificationLevel;
            bool stop = false;
            // Each update switches the report to Upload. Remaining time is a straight-line
            // estimate: 2 minutes elapsed at 25 percent gives 2 × 75 / 25 = 6 minutes, shown as
            // "00:06:00". The stop flag makes sure CancelWrite is called only once.
            format.Update += (sender, action, percent) =>
            {
                data.taskType = ProgressData.TaskType.Upload;
                data.writeAction = action;
                data.percent = percent;
                data.elapsedTimeStr = sw.Elapsed.ToString(@"hh\:mm\:ss");
                // At 0 percent, "-" is shown instead, which avoids dividing by zero.
                data.remainingTimeStr = (percent > 0) ? TimeSpan.FromTicks(sw.Elapsed.Ticks * (100 - percent) / percent).ToString(@"hh\:mm\:ss") : "-";
                if (progress.SignalProgress(this, data) != BurnRet.Ok && !stop)
                {
                    stop = true;
                    sender.CancelWrite();
                }
            };
            try
            {
                format.Write(image);
            }
            catch (Exception ex)
            {
                // Any exception after a stop request counts as StopRequested, and any other is
                // wrapped. Either way the queue is untouched, so the same files are tried again.
                if (stop)
                    return BurnRet.StopRequested;
                throw new eCDburner("CD/DVD write failed.", ex);
            }
            // Only a completed write moves its files from the queue to m_lastBurn and forgets the
            // detected free space.
            m_lastBurn = m_toBurn.GetRange(0, count);
            m_toBurn.RemoveRange(0, count);
            m_mediaFreeSectors = -1;
            return BurnRet.Ok;
        }

        public void Dispose()
        {
            // After this, Format throws eCDburner, because there is no drive left.
            ActiveDrive = null;
        }
    }
}
