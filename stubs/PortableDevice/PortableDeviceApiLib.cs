// A stand-in for the Windows Portable Devices COM interop (PortableDeviceApi type library):
// the members TelriTia calls. There is no WPD service here, so the device manager lists no
// device and opening a device fails as a COM call does when the device is gone.
using System;
using System.Runtime.InteropServices;

namespace PortableDeviceApiLib
{
    /// <summary>WPD property key: format id and property id.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct _tagpropertykey
    {
        public Guid fmtid;
        public uint pid;
    }

    /// <summary>PROPVARIANT as 16 bytes: the VARTYPE, three reserved words and the value.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct tag_inner_PROPVARIANT
    {
        public ushort vt;
        public ushort wReserved1;
        public ushort wReserved2;
        public ushort wReserved3;
        public long value;
    }

    public interface IStream { }

    public interface IPortableDeviceKeyCollection { }

    public interface IPortableDeviceValues
    {
        void SetStringValue(ref _tagpropertykey key, string value);
        void SetUnsignedIntegerValue(ref _tagpropertykey key, uint value);
        void GetStringValue(ref _tagpropertykey key, out string value);
        void GetGuidValue(ref _tagpropertykey key, out Guid value);
        void GetValue(ref _tagpropertykey key, out tag_inner_PROPVARIANT value);
    }

    public interface IPortableDeviceProperties
    {
        void GetSupportedProperties(string pszObjectID, out IPortableDeviceKeyCollection ppKeys);
        void GetValues(string pszObjectID, IPortableDeviceKeyCollection pKeys, out IPortableDeviceValues ppValues);
    }

    public interface IEnumPortableDeviceObjectIDs
    {
        void Next(uint cObjects, out string pObjIDs, ref uint pcFetched);
    }

    public interface IPortableDeviceResources
    {
        void GetStream(string pszObjectID, ref _tagpropertykey key, uint dwMode, ref uint pdwOptimalBufferSize, out IStream ppStream);
    }

    public interface IPortableDeviceContent
    {
        void Properties(out IPortableDeviceProperties ppProperties);
        void EnumObjects(uint dwFlags, string pszParentObjectID, IPortableDeviceValues pFilter, out IEnumPortableDeviceObjectIDs ppEnum);
        void Transfer(out IPortableDeviceResources ppResources);
    }

    /// <summary>Lists the portable devices connected: none here.</summary>
    public class PortableDeviceManagerClass
    {
        public void RefreshDeviceList() { }

        /// <summary>pcPnPDeviceIDs comes in as the capacity of the array and goes out as the number of ids written.</summary>
        public void GetDevices(string[] pPnPDeviceIDs, ref uint pcPnPDeviceIDs)
        {
            pcPnPDeviceIDs = 0;
        }
    }

    /// <summary>A portable device opened by its PnP id. No device can be reached here.</summary>
    public class PortableDevice
    {
        // HRESULT_FROM_WIN32(ERROR_NOT_FOUND)
        private const int E_NOT_FOUND = unchecked((int)0x80070490);
        public void Open(string pszPnPDeviceID, IPortableDeviceValues pClientInfo)
        {
            throw new COMException("Portable device not found: " + pszPnPDeviceID, E_NOT_FOUND);
        }

        public void Close() { }

        public void GetPnPDeviceID(out string ppszPnPDeviceID)
        {
            throw new COMException("Portable device not open", E_NOT_FOUND);
        }

        public void Content(out IPortableDeviceContent ppContent)
        {
            throw new COMException("Portable device not open", E_NOT_FOUND);
        }
    }
}
