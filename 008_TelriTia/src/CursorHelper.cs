/*
 * Turns a GDI+ bitmap into a WPF cursor with a chosen hot spot. The bitmap first becomes a
 * temporary icon, and its icon info is read back. That info is then marked as a cursor with the
 * new hot spot and rebuilt with CreateIconIndirect. The resulting handle is wrapped so that the
 * WPF cursor destroys it when released.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Input;
using System.Windows.Interop;
using Microsoft.Win32.SafeHandles;

namespace TelriTia
{
    /// <summary>
    /// Builds a WPF cursor from a bitmap with its hot spot (the hand cursors of the drag and
    /// scroll), through a Win32 icon made with CreateIconIndirect.
    /// </summary>
    public static class CursorHelper
    {
        /// <summary>
        /// Mirrors the Win32 ICONINFO structure; the sequential layout keeps the fields in the
        /// order the native calls expect.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct IconInfo
        {
            public bool fIcon;
            public int xHotspot;
            public int yHotspot;
            public IntPtr hbmMask;
            public IntPtr hbmColor;
        }

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool GetIconInfo(IntPtr hIcon, ref IconInfo pIconInfo);

        [DllImport("user32.dll")]
        private static extern IntPtr CreateIconIndirect(ref IconInfo icon);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool DestroyIcon(IntPtr hIcon);

        [DllImport("gdi32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// Owns the cursor handle made by CreateIconIndirect and destroys it with the cursor.
        /// </summary>
        private class SafeIconHandle : SafeHandleZeroOrMinusOneIsInvalid
        {
            /// <summary>
            /// Passing true to the base makes the handle owned, so ReleaseHandle runs once when the
            /// cursor lets it go.
            /// </summary>
            public SafeIconHandle(IntPtr handle) : base(true)
            {
                SetHandle(handle);
            }

            protected override bool ReleaseHandle()
            {
                return DestroyIcon(handle);
            }
        }

        public static Cursor CreateCursor(System.Drawing.Bitmap bmp, int xHotSpot, int yHotSpot)
        {
            IntPtr hIcon = bmp.GetHicon();
            try
            {
                IconInfo info = new IconInfo();
                GetIconInfo(hIcon, ref info);
                // With fIcon false, CreateIconIndirect builds a cursor and takes its hot spot from
                // xHotspot and yHotspot; an icon would use its centre instead.
                info.fIcon = false;
                info.xHotspot = xHotSpot;
                info.yHotspot = yHotSpot;
                IntPtr hCursor = CreateIconIndirect(ref info);
                // GetIconInfo hands back mask and colour bitmaps that the caller owns. The new
                // cursor does not depend on them, so they are deleted at once.
                DeleteObject(info.hbmMask);
                DeleteObject(info.hbmColor);
                return CursorInteropHelper.Create(new SafeIconHandle(hCursor));
            }
            finally
            {
                // The GetHicon icon is only the source of the bitmaps. It is destroyed in every
                // case, while the cursor keeps its own handle.
                DestroyIcon(hIcon);
            }
        }
    }
}
