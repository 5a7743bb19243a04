// A stand-in for the WPD property keys and content-type ids (PortableDevice.h) that TelriTia
// reads: each key is distinct; the stand-in device manager lists no device, so no device
// ever answers them.
using System;
using PortableDeviceApiLib;

namespace PortableDeviceConstants
{
    public static class PortableDevicePKeys
    {
        private static readonly Guid CLIENT = new Guid("b1fa1d6a-2e4f-4a0e-9c3b-0c1a2b3c4d01");
        private static readonly Guid DEVICE = new Guid("b1fa1d6a-2e4f-4a0e-9c3b-0c1a2b3c4d02");
        private static readonly Guid OBJECT = new Guid("b1fa1d6a-2e4f-4a0e-9c3b-0c1a2b3c4d03");
        private static readonly Guid RESOURCE = new Guid("b1fa1d6a-2e4f-4a0e-9c3b-0c1a2b3c4d04");

        private static _tagpropertykey Key(Guid fmtid, uint pid)
        {
            return new _tagpropertykey { fmtid = fmtid, pid = pid };
        }

        // Passed by ref to the interop calls, hence plain fields.
        public static _tagpropertykey WPD_CLIENT_NAME = Key(CLIENT, 2);
        public static _tagpropertykey WPD_CLIENT_MAJOR_VERSION = Key(CLIENT, 3);
        public static _tagpropertykey WPD_CLIENT_MINOR_VERSION = Key(CLIENT, 4);
        public static _tagpropertykey WPD_CLIENT_REVISION = Key(CLIENT, 5);
        public static _tagpropertykey WPD_DEVICE_MANUFACTURER = Key(DEVICE, 7);
        public static _tagpropertykey WPD_DEVICE_FRIENDLY_NAME = Key(DEVICE, 12);
        public static _tagpropertykey WPD_OBJECT_CONTENT_TYPE = Key(OBJECT, 7);
        public static _tagpropertykey WPD_OBJECT_NAME = Key(OBJECT, 4);
        public static _tagpropertykey WPD_OBJECT_ORIGINAL_FILE_NAME = Key(OBJECT, 12);
        public static _tagpropertykey WPD_OBJECT_DATE_CREATED = Key(OBJECT, 18);
        public static _tagpropertykey WPD_RESOURCE_DEFAULT = Key(RESOURCE, 0);
        public static _tagpropertykey WPD_RESOURCE_THUMBNAIL = Key(RESOURCE, 8);
    }

    public static class PortableDeviceGuids
    {
        public static readonly Guid WPD_CONTENT_TYPE_FOLDER = new Guid("b1fa1d6a-2e4f-4a0e-9c3b-0c1a2b3c4d10");
        public static readonly Guid WPD_CONTENT_TYPE_FUNCTIONAL_OBJECT = new Guid("b1fa1d6a-2e4f-4a0e-9c3b-0c1a2b3c4d11");
    }
}
