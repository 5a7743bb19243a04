using System;
using System.Runtime.InteropServices;

namespace FacebookGraphAPI
{
    /// <summary>
    /// The WinINet cache that the WebBrowser control shares with Internet Explorer, so a new login
    /// does not reuse the previous user's pages and cookies.
    /// </summary>
    public static class WebBrowserCache
    {
        [DllImport("wininet.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern IntPtr FindFirstUrlCacheEntry(string lpszUrlSearchPattern, IntPtr lpFirstCacheEntryInfo,
                                                            ref int lpdwFirstCacheEntryInfoBufferSize);

        [DllImport("wininet.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern bool FindNextUrlCacheEntry(IntPtr hFind, IntPtr lpNextCacheEntryInfo,
                                                         ref int lpdwNextCacheEntryInfoBufferSize);

        [DllImport("wininet.dll", SetLastError = true)]
        private static extern bool FindCloseUrlCache(IntPtr hFind);

        [DllImport("wininet.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern bool DeleteUrlCacheEntry(IntPtr lpszUrlName);

        private const int ERROR_INSUFFICIENT_BUFFER = 122;

        /// <summary>
        /// Deletes every entry of the cache. An entry that is in use stays.
        /// </summary>
        public static void DeleteAll()
        {
            int size = 0;

            // First call with no buffer gives the size of the first entry.
            IntPtr hFind = FindFirstUrlCacheEntry(null, IntPtr.Zero, ref size);

            if ((hFind == IntPtr.Zero) && (Marshal.GetLastWin32Error() != ERROR_INSUFFICIENT_BUFFER)) return;

            IntPtr buf = Marshal.AllocHGlobal(size);

            try
            {
                hFind = FindFirstUrlCacheEntry(null, buf, ref size);

                while (hFind != IntPtr.Zero)
                {
                    // lpszSourceUrlName is the second field of INTERNET_CACHE_ENTRY_INFO, after dwStructSize.
                    DeleteUrlCacheEntry(Marshal.ReadIntPtr(buf, IntPtr.Size));

                    size = 0;
                    bool bNext = FindNextUrlCacheEntry(hFind, IntPtr.Zero, ref size);

                    if (!bNext && (Marshal.GetLastWin32Error() != ERROR_INSUFFICIENT_BUFFER)) break;

                    buf = Marshal.ReAllocHGlobal(buf, (IntPtr)size);

                    if (!FindNextUrlCacheEntry(hFind, buf, ref size)) break;
                }

                if (hFind != IntPtr.Zero) FindCloseUrlCache(hFind);
            }
            finally
            {
                Marshal.FreeHGlobal(buf);
            }
        }
    }
}
