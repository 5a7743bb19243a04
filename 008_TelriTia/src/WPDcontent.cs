using System;
using PortableDeviceApiLib;
using PortableDeviceConstants;
using System.Management;
using static MediaUtils;
using System.Windows;

namespace TelriTia
{
    /// <summary>
    /// extension du content wpd à la racine device
    /// </summary>
    public class WPDcontent : WPDcontentBase
    {
        /// <summary>
        /// Parent device, used only by ctReopen to get a fresh content; Close clears it before
        /// releasing the base COM references.
        /// </summary>
        private WPDdevice m_devParent;
        private string m_devId;
        /// <summary>
        /// Name and manufacturer caches: null means not read yet, and "" means read but empty or
        /// missing, so a stored "" is not queried again.
        /// </summary>
        private string m_name;
        private string m_manufacturer;

        public WPDcontent(WPDdevice devParent, IPortableDeviceContent ct, string devId) : base(ct) {
            m_devId = devId;
            m_devParent = devParent;
        }
        /// <summary>
        /// destructor
        /// </summary>
        ~WPDcontent()
        {
            Close();
        }
        public override void Close()
        {
            m_devParent = null;
            base.Close();
        }
        public override void ctReopen()
        {
            // The stale content is dropped first, and the one returned by the parent device is set
            // on this object and its already-browsed children.
            m_ct = null;
            IPortableDeviceContent ct = null;
            m_devParent.ctReopen(out ct);
            ctPropagate(ct);
        }
        /// <summary>
        /// valeur device wpd 
        /// </summary>
        protected override string getEnumParentId()
        {
            // "DEVICE" is the WPD root object, so enumerating this content lists the device's
            // top-level objects.
            return "DEVICE";
        }

        public override string Vpath
        {
            get
            {
                return "drv://" + m_devId;
            }
        }
        /// <summary>
        /// name du device wpd
        /// </summary>
        public string name
        {
            get
            {
                if (m_name != null)
                {
                    return m_name;
                }
                IPortableDeviceProperties ppProperties;
                m_ct.Properties(out ppProperties);
                IPortableDeviceValues ppValues;
                ppProperties.GetValues("DEVICE", null, out ppValues);
                string pszDisplayValue;
                // No exception is caught here, so a failing read leaves m_name null and the next
                // access tries again.
                ppValues.GetStringValue(ref PortableDeviceConstants.PortableDevicePKeys.WPD_DEVICE_FRIENDLY_NAME, out pszDisplayValue);
                if (String.IsNullOrEmpty(pszDisplayValue))
                {
                    m_name = "";
                } else
                {
                    m_name = pszDisplayValue;
                }
                
                return m_name;
            }
        }

        /// <summary>
        /// manufacturer of the device
        /// </summary>
        public string manufacturer
        {
            get
            {
                if (m_manufacturer != null)
                {
                    return m_manufacturer;
                }
                string pszDisplayValue = null;
                // Unlike the name, any failure here is swallowed and cached as "", so GetDevices
                // skips the manufacturer exclusion list for such a device.
                try
                {
                    IPortableDeviceProperties ppProperties;
                    m_ct.Properties(out ppProperties);
                    IPortableDeviceValues ppValues;
                    ppProperties.GetValues("DEVICE", null, out ppValues);
                    ppValues.GetStringValue(ref PortableDeviceConstants.PortableDevicePKeys.WPD_DEVICE_MANUFACTURER, out pszDisplayValue);
                }
                catch
                {
                    // cas exotique Doro parfois : filtré avant GetDevices et RetrieveDrives
                }
                if (String.IsNullOrEmpty(pszDisplayValue))
                {
                    m_manufacturer = "";
                }
                else
                {
                    m_manufacturer = pszDisplayValue;
                }

                return m_manufacturer;
            }
        }
    }
}
