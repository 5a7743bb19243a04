// A stand-in for the IMAPI2 COM interop (Image Mastering API v2: CD/DVD recorders, media, data writing), a device.
// Windows recorders can't be had here: the stand-in offers one recorder (MsftDiscMaster2.StandIn) holding a blank CD-R when
// the program starts, its disc folder Imapi2-disc under the temp folder; a caller may add others (MsftDiscMaster2.AddRecorder)
// and put a disc in them (InsertMedia). A recorder "writes" an image by copying its files into the recorder's disc folder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace Zenrotix.Tools.CDburner.Imapi2
{
    public enum IMAPI_FORMAT2_DATA_WRITE_ACTION
    {
        ValidatingMedia = 0, Formatting = 1, Initialization = 2, CalibratingPower = 3,
        Writing = 4, Finalization = 5, Finishing = 6, Verifying = 7
    }

    public enum IMAPI_MEDIA_PHYSICAL_TYPE
    {
        UNKNOWN = 0, CDROM = 1, CDR = 2, CDRW = 3, DVDROM = 4, DVDRAM = 5, DVDPLUSR = 6, DVDPLUSRW = 7,
        DVDPLUSR_DUALLAYER = 8, DVDDASHR = 9, DVDDASHRW = 10, DVDDASHR_DUALLAYER = 11, DISK = 12
    }

    public enum IMAPI_BURN_VERIFICATION_LEVEL { None = 0, Quick = 1, Full = 2 }

    /// <summary>
    /// The recorders of the machine, by unique id.
    /// </summary>
    public class MsftDiscMaster2 : IEnumerable<string>
    {
        /// <summary>The stand-in's own recorder, its disc folder Imapi2-disc under the temp folder.</summary>
        public static readonly MsftDiscRecorder2 StandIn = new MsftDiscRecorder2("Imapi2-StandIn", "IMAPI2", "Stand-in", Path.Combine(Path.GetTempPath(), "Imapi2-disc"));
        private static readonly List<MsftDiscRecorder2> s_recorders = new List<MsftDiscRecorder2>() { StandIn };

        static MsftDiscMaster2()
        {
            StandIn.InsertMedia(IMAPI_MEDIA_PHYSICAL_TYPE.CDR, 359846); // a blank 700 MB CD-R
        }

        /// <summary>Plugs another recorder in.</summary>
        public static void AddRecorder(MsftDiscRecorder2 recorder)
        {
            lock (s_recorders) s_recorders.Add(recorder);
        }
        public static void RemoveRecorder(MsftDiscRecorder2 recorder)
        {
            lock (s_recorders) s_recorders.Remove(recorder);
        }
        internal static MsftDiscRecorder2 Find(string uniqueId)
        {
            lock (s_recorders) return s_recorders.Find(r => r.ActiveDiscRecorder == uniqueId);
        }

        /// <summary>
        /// Always true in this stub, whereas IMAPI2 reports whether the machine has optical
        /// recorders the caller may use.
        /// </summary>
        public bool IsSupportedEnvironment { get { return true; } }
        public int Count { get { lock (s_recorders) return s_recorders.Count; } }

        public IEnumerator<string> GetEnumerator()
        {
            List<string> ids;
            lock (s_recorders) ids = s_recorders.ConvertAll(r => r.ActiveDiscRecorder);
            return ids.GetEnumerator();
        }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class MsftDiscRecorder2
    {
        private MsftDiscRecorder2 m_device; // the recorder this object drives

        // state of the device
        private string m_discFolder;
        internal IMAPI_MEDIA_PHYSICAL_TYPE MediaType = IMAPI_MEDIA_PHYSICAL_TYPE.UNKNOWN;
        internal int FreeSectors;
        internal bool Blank;
        internal bool Closed;
        internal bool Writing;

        public MsftDiscRecorder2()
        {
        }

        /// <summary>A recorder device writing its discs into discFolder.</summary>
        public MsftDiscRecorder2(string uniqueId, string vendorId, string productId, string discFolder)
        {
            m_device = this;
            ActiveDiscRecorder = uniqueId;
            VendorId = vendorId;
            ProductId = productId;
            m_discFolder = discFolder;
        }

        internal MsftDiscRecorder2 Device
        {
            get
            {
                if (m_device == null)
                    throw new COMException("Recorder not initialized", unchecked((int)0xC0AA0002));
                return m_device;
            }
        }

        public void InitializeDiscRecorder(string uniqueId)
        {
            MsftDiscRecorder2 device = MsftDiscMaster2.Find(uniqueId);
            if (device == null)
                throw new COMException("No such recorder: " + uniqueId, unchecked((int)0xC0AA0203));
            m_device = device;
            ActiveDiscRecorder = device.ActiveDiscRecorder;
            VendorId = device.VendorId;
            ProductId = device.ProductId;
        }

        public string ActiveDiscRecorder { get; private set; }
        public string VendorId { get; private set; }
        public string ProductId { get; private set; }
        /// <summary>
        /// Gives the recorder's disc folder here, whereas IMAPI2 gives the drive's volume paths,
        /// such as its drive letter.
        /// </summary>
        public string[] VolumePathNames { get { return new string[] { Device.m_discFolder }; } }

        /// <summary>A blank disc is put in the recorder.</summary>
        public void InsertMedia(IMAPI_MEDIA_PHYSICAL_TYPE type, int freeSectors)
        {
            MsftDiscRecorder2 d = Device;
            d.MediaType = type;
            d.FreeSectors = freeSectors;
            d.Blank = true;
            d.Closed = false;
        }

        public void EjectMedia()
        {
            // Only clears the media type and free sectors in this stub: Blank, Closed and the disc
            // folder's files stay. IMAPI2 ejects the drive's tray.
            MsftDiscRecorder2 d = Device;
            if (d.Writing)
                throw new COMException("Recorder busy", unchecked((int)0xC0AA0205));
            d.MediaType = IMAPI_MEDIA_PHYSICAL_TYPE.UNKNOWN;
            d.FreeSectors = 0;
        }

        internal string DiscFolder { get { return Device.m_discFolder; } }
    }

    /// <summary>
    /// Files of the disc to write.
    /// </summary>
    public class MsftFileSystemImage
    {
        public const int SECTOR_SIZE = 2048;
        internal readonly List<KeyValuePair<string, string>> Files = new List<KeyValuePair<string, string>>();

        public string VolumeName { get; set; }

        public void AddFile(string pathOnDisc, string sourceFile)
        {
            Files.Add(new KeyValuePair<string, string>(pathOnDisc, sourceFile));
        }

        public static int Sectors(long bytes)
        {
            return (int)((bytes + SECTOR_SIZE - 1) / SECTOR_SIZE);
        }

        public int SizeInSectors
        {
            get
            {
                int sectors = 0;
                foreach (KeyValuePair<string, string> f in Files)
                    sectors += Sectors(new FileInfo(f.Value).Length);
                return sectors;
            }
        }
    }

    public delegate void DiscFormat2Data_EventHandler(MsftDiscFormat2Data sender, IMAPI_FORMAT2_DATA_WRITE_ACTION action, int percent);

    public class MsftDiscFormat2Data
    {
        private bool m_cancel;

        public MsftDiscRecorder2 Recorder { get; set; }
        public string ClientName { get; set; }
        public bool ForceMediaToBeClosed { get; set; }
        public IMAPI_BURN_VERIFICATION_LEVEL BurnVerificationLevel { get; set; }
        public event DiscFormat2Data_EventHandler Update;

        public bool IsCurrentMediaSupported(MsftDiscRecorder2 recorder)
        {
            switch (recorder.Device.MediaType)
            {
                case IMAPI_MEDIA_PHYSICAL_TYPE.CDR: case IMAPI_MEDIA_PHYSICAL_TYPE.CDRW:
                case IMAPI_MEDIA_PHYSICAL_TYPE.DVDPLUSR: case IMAPI_MEDIA_PHYSICAL_TYPE.DVDPLUSRW: case IMAPI_MEDIA_PHYSICAL_TYPE.DVDPLUSR_DUALLAYER:
                case IMAPI_MEDIA_PHYSICAL_TYPE.DVDDASHR: case IMAPI_MEDIA_PHYSICAL_TYPE.DVDDASHRW: case IMAPI_MEDIA_PHYSICAL_TYPE.DVDDASHR_DUALLAYER:
                    return true;
            }
            return false;
        }

        public IMAPI_MEDIA_PHYSICAL_TYPE CurrentPhysicalMediaType { get { return Recorder.Device.MediaType; } }
        public bool MediaHeuristicallyBlank { get { return Recorder.Device.Blank; } }
        public int FreeSectorsOnMedia { get { return Recorder.Device.Closed ? 0 : Recorder.Device.FreeSectors; } }
        public bool RecorderBusy { get { return Recorder.Device.Writing; } }

        public void CancelWrite()
        {
            m_cancel = true;
        }

        /// <summary>
        /// Writes the image on the disc (its files are copied into the recorder's disc folder).
        /// </summary>
        public void Write(MsftFileSystemImage image)
        {
            // Takes the file list itself and copies the files into a folder, whereas IMAPI2's
            // Write takes the data stream of a built image and burns it to the disc.
            MsftDiscRecorder2 d = Recorder.Device;
            if (!IsCurrentMediaSupported(Recorder) || d.Closed)
                throw new COMException("No writable media", unchecked((int)0xC0AA0202));
            int sectors = image.SizeInSectors;
            if (sectors > d.FreeSectors)
                throw new COMException("Not enough space on media", unchecked((int)0xC0AA0204));
            if (d.Writing)
                throw new COMException("Recorder busy", unchecked((int)0xC0AA0205));
            m_cancel = false;
            d.Writing = true;
            try
            {
                raise(IMAPI_FORMAT2_DATA_WRITE_ACTION.ValidatingMedia, 0);
                raise(IMAPI_FORMAT2_DATA_WRITE_ACTION.Initialization, 0);
                raise(IMAPI_FORMAT2_DATA_WRITE_ACTION.CalibratingPower, 0);
                for (int i = 0; i < image.Files.Count; i++)
                {
                    if (m_cancel)
                        throw new COMException("Write cancelled", unchecked((int)0xC0AA0003));
                    string dest = Path.Combine(d.DiscFolder, image.Files[i].Key.Replace('\\', Path.DirectorySeparatorChar));
                    Directory.CreateDirectory(Path.GetDirectoryName(dest));
                    File.Copy(image.Files[i].Value, dest, true);
                    raise(IMAPI_FORMAT2_DATA_WRITE_ACTION.Writing, (i + 1) * 100 / image.Files.Count);
                }
                d.FreeSectors -= sectors;
                d.Blank = false;
                raise(IMAPI_FORMAT2_DATA_WRITE_ACTION.Finalization, 100);
                d.Closed = ForceMediaToBeClosed;
                if (BurnVerificationLevel != IMAPI_BURN_VERIFICATION_LEVEL.None)
                    raise(IMAPI_FORMAT2_DATA_WRITE_ACTION.Verifying, 100);
                raise(IMAPI_FORMAT2_DATA_WRITE_ACTION.Finishing, 100);
            }
            finally { d.Writing = false; }
        }

        private void raise(IMAPI_FORMAT2_DATA_WRITE_ACTION action, int percent)
        {
            DiscFormat2Data_EventHandler handler = Update;
            if (handler != null)
                handler(this, action, percent);
        }
    }
}
