/*
 * Burns one folder tree onto the disc in a chosen recorder through the IMAPI2 disc classes.
 * Callers list recorders with ListCDBurner, pick one with SetBurner, may query the drive state,
 * then call Burn. Every query and every Burn builds a fresh data-format object bound to that
 * recorder, and Burn relays its write updates to the subscribed progress, closing and completion
 * handlers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Zenrotix.Tools.CDburner.Imapi2;

namespace Zenrotix.Burn
{
    /// <summary>
    /// A CD/DVD recorder of the machine.
    /// </summary>
    public class Burner
    {
        /// <summary>
        /// Binds the wrapped recorder to the drive with this unique id, as MsftDiscMaster2 lists
        /// it.
        /// </summary>
        public Burner(string uniqueId)
        {
            Recorder = new MsftDiscRecorder2();
            Recorder.InitializeDiscRecorder(uniqueId);
        }

        public MsftDiscRecorder2 Recorder { get; private set; }

        /// <summary>
        /// Vendor and product, trimmed so that an empty vendor leaves no leading space, plus the
        /// first mounted volume if there is one: vendor "VV", product "PP" and volume "E:\" give
        /// "VV PP (E:\)".
        /// </summary>
        public override string ToString()
        {
            string[] volumes = Recorder.VolumePathNames;
            return (Recorder.VendorId + " " + Recorder.ProductId).Trim() + ((volumes.Length > 0) ? " (" + volumes[0] + ")" : "");
        }
    }

    public delegate void BlockProgressHandler(int nCompletedSteps, int nTotalSteps);
    public delegate void BurnCompleteHandler(uint status);
    public delegate void ClosingDiscHandler(int nEstimatedSeconds);

    /// <summary>
    /// Burns the content of a folder on a blank disc of the recorder chosen, reporting progress, disc closing and completion.
    /// </summary>
    public class BurnUtil
    {
        private Burner m_burner;
        private MsftFileSystemImage m_image;
        /// <summary>
        /// Handlers can only be added, through the add methods below, and nothing removes them.
        /// </summary>
        private event BlockProgressHandler BlockProgress;
        private event BurnCompleteHandler BurnComplete;
        private event ClosingDiscHandler ClosingDisc;

        public void addBlockProgress(BlockProgressHandler handler) { BlockProgress += handler; }
        public void addBurnComplete(BurnCompleteHandler handler) { BurnComplete += handler; }
        public void addClosingDisc(ClosingDiscHandler handler) { ClosingDisc += handler; }

        public bool OSCanBurn()
        {
            return new MsftDiscMaster2().IsSupportedEnvironment;
        }

        public List<Burner> ListCDBurner()
        {
            List<Burner> burners = new List<Burner>();
            foreach (string id in new MsftDiscMaster2())
                burners.Add(new Burner(id));
            return burners;
        }

        public void SetBurner(Burner burner)
        {
            m_burner = burner;
        }

        /// <summary>
        /// Each query gets its own format object tied to the selected recorder, and this throws
        /// until SetBurner has been given a burner.
        /// </summary>
        private MsftDiscFormat2Data Format()
        {
            if (m_burner == null)
                throw new Exception("No CD/DVD burner selected.");
            MsftDiscFormat2Data format = new MsftDiscFormat2Data();
            format.Recorder = m_burner.Recorder;
            format.ClientName = "Zenrotix.Burn";
            return format;
        }

        public bool IsBurning() { return Format().RecorderBusy; }
        /// <summary>A disc the recorder can write is in the drive</summary>
        public bool IsUsable() { return Format().IsCurrentMediaSupported(m_burner.Recorder); }
        public bool IsBlank() { return Format().MediaHeuristicallyBlank; }
        public bool IsWritable() { return Format().FreeSectorsOnMedia > 0; }

        /// <summary>
        /// Writes every file of the folder (its sub-folders kept) and closes the disc.
        /// </summary>
        public void Burn(string directory, bool autoEject)
        {
            MsftDiscFormat2Data format = Format();
            // The volume is named after the last folder of the path: "C:\out\" is trimmed to
            // "C:\out", which gives "out".
            m_image = new MsftFileSystemImage() { VolumeName = Path.GetFileName(directory.TrimEnd('\\', '/')) };
            // The root keeps one trailing separator so each disc path comes out relative: root
            // "C:\out\" and file "C:\out\a\b.jpg" give "a\b.jpg".
            string root = Path.GetFullPath(directory).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            foreach (string file in Directory.GetFiles(directory, "*", SearchOption.AllDirectories))
                m_image.AddFile(Path.GetFullPath(file).Substring(root.Length), file);

            int total = m_image.SizeInSectors;
            format.ForceMediaToBeClosed = true;
            // Writing updates are turned into sectors done out of the image size, so 40 percent of
            // 1000 sectors reports 400 of 1000. Finalization updates raise ClosingDisc with 0
            // estimated seconds.
            format.Update += (sender, action, percent) =>
            {
                if (action == IMAPI_FORMAT2_DATA_WRITE_ACTION.Writing && BlockProgress != null)
                    BlockProgress(total * percent / 100, total);
                else if (action == IMAPI_FORMAT2_DATA_WRITE_ACTION.Finalization && ClosingDisc != null)
                    ClosingDisc(0);
            };
            // Ejection and BurnComplete, which always gets status 0, follow only a Write that
            // returns; an exception from Write skips both.
            format.Write(m_image);
            if (autoEject)
                m_burner.Recorder.EjectMedia();
            if (BurnComplete != null)
                BurnComplete(0);
        }

        public void ClearFilesToBurn()
        {
            m_image = null;
        }
    }
}
