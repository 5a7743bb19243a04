/*
 * Collects the machine's network adapter hardware addresses and normalizes address strings.
 * getMacAddresses prints the host name, domain and adapter count to the console and returns the
 * distinct addresses. MacFromStr strips separators down to bare uppercase hex, and MacToStr
 * regroups hex into colon-separated pairs. MacCmp runs both inputs through MacFromStr, so
 * differently written forms of one address compare equal.
 */
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;

namespace Zenrotix.Tools
{
    public static class MacAddress
    {
        public static List<string> getMacAddresses()
        {
            IPGlobalProperties adapterProperties = System.Net.NetworkInformation.IPGlobalProperties.GetIPGlobalProperties();
            NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();
            Console.WriteLine("Interface information for {0}.{1} ",
                adapterProperties.HostName, adapterProperties.DomainName);
            // No adapters yields an empty list rather than null, so callers can iterate the result
            // directly.
            if (nics == null || nics.Length < 1)
            {
                Console.WriteLine(" No network interfaces found.");
                return new List<string>();
            }

            Console.WriteLine(" Number of interfaces .................... : {0}", nics.Length);

            List<string> res = new List<string>();
            PhysicalAddress address;
            string sAdr;
            foreach (NetworkInterface adapter in nics)
            {
                IPInterfaceProperties properties = adapter.GetIPProperties();
                address = adapter.GetPhysicalAddress();
                if(address != null)
                {
                    sAdr = address.ToString().Trim();
                    // PhysicalAddress.ToString gives bare hex digits with no separators. Empty
                    // strings are skipped, and the Contains check keeps each address once even
                    // when several adapters report it.
                    if (!string.IsNullOrEmpty(sAdr) && !res.Contains(sAdr))
                        res.Add(sAdr);
                }
            }
            return res;
        }

        public static int MacCmp(string str1, string str2)
        {
            // Throws when either string holds anything but hex digits or the separators ':', '-'
            // and space, because MacFromStr is called with bClean false.
            return string.Compare(MacFromStr(str1, false), MacFromStr(str2, false), true);
        }

        public static string MacFromStr(string str, bool bClean = false)
        {
            if (!string.IsNullOrEmpty(str))
                str = str.Trim();
            if (string.IsNullOrEmpty(str))
                return "";
            str = str.ToUpper();      // Avoid case error

            for (int ii = 0; ii < str.Length; ii++)
            {
                char c = str[ii];
                // The else pairs with the inner if. With bClean false, separators are removed and
                // any other non-hex character throws; with bClean true, every non-hex character is
                // removed. Example: "aa:bb-cc" becomes "AABBCC".
                if ((c < 'A' || c > 'F') && (c < '0' || c > '9'))
                    if (!bClean && (c != ':' && c != '-' && c != ' '))
                        throw new Exception("Invalid mac address (" + str + ")");
                    else
                    {
                        str = str.Remove(ii, 1);
                        // Step back so the character that Remove shifted into this index is
                        // examined next.
                        ii--;
                    }
            }
            return str;
        }

        public static string MacToStr(string str)
        {
            if (!string.IsNullOrEmpty(str))
                str = str.Trim();
            if (string.IsNullOrEmpty(str))
                return "";
            str = str.Replace(":", "");
            str = str.Replace("-", "");
            for (int ii = 0, iMax = str.Length; ii < iMax; ii += 2)
                if (ii > 0)
                {
                    // iMax and ii both move past the inserted colon. Example: "AABBCC" gets ':' at
                    // index 2 and then at index 5, giving "AA:BB:CC".
                    str = str.Insert(ii, ":");
                    iMax++;
                    ii++;
                }
            return str;
        }
    }
}
