// A stand-in for the Windows Portable Devices COM interop (PortableDeviceTypes type library):
// the values collection TelriTia fills with its client information.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using PortableDeviceApiLib;

namespace PortableDeviceTypesLib
{
    /// <summary>A collection of values indexed by property key.</summary>
    public class PortableDeviceValuesClass : PortableDeviceApiLib.IPortableDeviceValues
    {
        // HRESULT_FROM_WIN32(ERROR_NOT_FOUND), as a missing key answers.
        private const int E_NOT_FOUND = unchecked((int)0x80070490);
        private readonly Dictionary<_tagpropertykey, object> _values = new Dictionary<_tagpropertykey, object>();

        public void SetStringValue(ref _tagpropertykey key, string value) { _values[key] = value; }

        public void SetUnsignedIntegerValue(ref _tagpropertykey key, uint value) { _values[key] = value; }

        public void GetStringValue(ref _tagpropertykey key, out string value) { value = (string)Get(key); }

        public void GetGuidValue(ref _tagpropertykey key, out Guid value) { value = (Guid)Get(key); }

        public void GetValue(ref _tagpropertykey key, out tag_inner_PROPVARIANT value)
        {
            object v = Get(key);
            value = new tag_inner_PROPVARIANT();
            if (v is uint)
            {
                value.vt = 19; // VT_UI4
                value.value = (uint)v;
            }
            else if (v is DateTime)
            {
                value.vt = 7; // VT_DATE
                value.value = BitConverter.DoubleToInt64Bits(((DateTime)v).ToOADate());
            }
            else
                throw new COMException("Value type not held in a PROPVARIANT here", E_NOT_FOUND);
        }

        private object Get(_tagpropertykey key)
        {
            object v;
            if (!_values.TryGetValue(key, out v))
                throw new COMException("Property not found", E_NOT_FOUND);
            return v;
        }
    }
}
