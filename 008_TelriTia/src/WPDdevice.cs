/*
 * Wraps one Windows Portable Devices connection opened by device ID, sending client identity
 * values with the open call. A content object is built lazily from the open device and cached, and
 * the name, manufacturer and file-detection properties all go through it. Close disposes that
 * cached content first and then releases the device; Dispose and the finalizer both call it.
 * ctReopen opens a fresh connection with the same ID and client values and makes it the stored
 * device.
 */
using System;
using System.Windows.Forms;
using PortableDeviceApiLib;
using PortableDeviceConstants;
using PortableDeviceTypesLib;

namespace TelriTia
{
    public class WPDdevice : IDisposable
    {
        private string m_devId;
        private string m_pnpId;
        private PortableDevice m_dev;
        private PortableDeviceApiLib.IPortableDeviceValues m_devVal;
        private WPDcontent m_ct;

        public WPDdevice(string devId)
        {
            // init must run before Open, which takes m_devVal as its client information; without
            // it m_devVal would still be null.
            init();
            PortableDevice dev = new PortableDevice();
            dev.Open(devId, m_devVal);
            m_dev = dev;
            m_devId = devId;
        }

        ~WPDdevice()
        {
            Close();
        }

        public string id
        {
            get
            {
                return m_devId;
            }
        }

        public string pnpId
        {
            get
            {
                // The PnP ID is asked from the device only on first read and then cached; an empty
                // result is requested again on the next read.
                if (string.IsNullOrEmpty(m_pnpId))
                {
                    m_dev.GetPnPDeviceID(out m_pnpId);
                }
                return m_pnpId;
            }
        }

        public void Dispose()
        {
            Close();
        }

        public void Close()
        {
            // The content object is disposed before the device it was built from is closed.
            WPDcontent ct = m_ct;
            if (ct != null)
            {
                ct.Dispose();
                m_ct = null;
            }
            PortableDevice dev = m_dev;
            // A null device means Close already ran, so later calls from Dispose or the finalizer
            // stop here.
            if (dev == null)
                return;
            m_dev = null;
            m_devVal = null;
            // Errors from the native close are swallowed so Close can finish, including when it
            // runs on the finalizer thread.
            try
            {
                dev.Close();
            }
            catch
            {
            }
        }

        private void init()
        {
            m_devVal =
                (object)new PortableDeviceValuesClass() as PortableDeviceApiLib.IPortableDeviceValues;
            m_devVal.SetStringValue(
                ref PortableDevicePKeys.WPD_CLIENT_NAME,
                "Photo&Book");
            m_devVal.SetUnsignedIntegerValue(
                ref PortableDevicePKeys.WPD_CLIENT_MAJOR_VERSION,
                1);
            m_devVal.SetUnsignedIntegerValue(
                ref PortableDevicePKeys.WPD_CLIENT_MINOR_VERSION,
                0);
            m_devVal.SetUnsignedIntegerValue(
                ref PortableDevicePKeys.WPD_CLIENT_REVISION,
                1);
        }

        public WPDcontent Content
        {
            get
            {
                // The content interface is fetched outside the lock, and the second check inside
                // it keeps only the first WPDcontent when two threads race.
                if (m_ct != null)
                    return m_ct;
                IPortableDeviceContent ict;
                m_dev.Content(out ict);
                lock (this)
                {
                    if (m_ct != null)
                        return m_ct;
                    return
                        m_ct =
                        new WPDcontent(this, ict, m_devId);
                }
            }
        }

        public bool hasImageFiles()
        {
            return Content.hasImageFiles();
        }

        public bool hasFiles
        {
            get
            {
                // Reports only image files, giving the same result as hasImageFiles.
                return hasImageFiles();
            }
        }

        public bool hasFilesOrFolders
        {
            get
            {
                return
                    Content.hasFilesOrFolders;
            }
        }

        public bool hasDetectedContent
        {
            get
            {
                return
                    Content.hasDetectedContent;
            }
        }

        public string name
        {
            get
            {
                return
                    Content.name;
            }
        }

        public string manufacturer
        {
            get
            {
                return
                    Content.manufacturer;
            }
        }

        /// <summary>
        /// Replaces m_dev with a newly opened device and hands its content interface to the caller;
        /// the cached m_ct is left as it is.
        /// </summary>
        public void ctReopen(out IPortableDeviceContent ct)
        {
            PortableDevice dev = new PortableDevice();
            dev.Open(m_devId, m_devVal);
            m_dev = dev;
            IPortableDeviceContent newCt;
            dev.Content(out newCt);
            ct = newCt;
        }
    }
}
