using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32.SafeHandles;

namespace TelriTia.Printer.TM200
{
    /// <summary>
    /// Receipt printer with cash drawer (ESC/POS commands) used on kiosks that have no Windows
    /// printer installed: the ticket is built as a string of commands and text, then written
    /// raw to the printer's port. Text characters are sent as single bytes (code table
    /// WPC1252, selected by InitializePrinter).
    /// </summary>
    public static class Printer
    {
        /// <summary>Port the printer is wired to.</summary>
        private const string PRINTER_PORT = "LPT1";

        private const char ESC = '\x1B';
        private const char GS = '\x1D';
        private const char LF = '\x0A';

        private static int _lastError = 0;

        /// <summary>Reset, then character code table WPC1252.</summary>
        public static string InitializePrinter()
        {
            return new string(new char[] { ESC, '@', ESC, 't', (char)16 });
        }

        /// <summary>Pulse on the drawer connector (pin 2): 50 ms on, 500 ms off.</summary>
        public static string OpenCashDrawer()
        {
            return new string(new char[] { ESC, 'p', (char)0, (char)25, (char)250 });
        }

        /// <summary>Centres the following lines.</summary>
        public static string PrintCenterText()
        {
            return new string(new char[] { ESC, 'a', (char)1 });
        }

        /// <summary>Prints the line and goes to the next one.</summary>
        public static string CarriageReturn()
        {
            return LF.ToString();
        }

        public static string Bold()
        {
            return new string(new char[] { ESC, 'E', (char)1 });
        }

        public static string CancelBold()
        {
            return new string(new char[] { ESC, 'E', (char)0 });
        }

        /// <summary>Prints and feeds nbLines lines (0 to 255).</summary>
        public static string FeedPaper(int nbLines)
        {
            return new string(new char[] { ESC, 'd', (char)Math.Max(0, Math.Min(255, nbLines)) });
        }

        /// <summary>Partial cut of the paper.</summary>
        public static string PartialCut()
        {
            return new string(new char[] { GS, 'V', (char)1 });
        }

        /// <summary>
        /// Bytes sent for a command string: each character as one byte (characters above 255,
        /// which the code table cannot print, become '?').
        /// </summary>
        public static byte[] ToBytes(string data)
        {
            byte[] bytes = new byte[data.Length];
            for (int i = 0; i < data.Length; i++)
                bytes[i] = (data[i] <= '\xFF') ? (byte)data[i] : (byte)'?';
            return bytes;
        }

        /// <summary>
        /// Win32 error of the last write to the printer (0 when it succeeded).
        /// </summary>
        public static int GetLastError()
        {
            return _lastError;
        }

        /// <summary>
        /// Writes the commands to the printer port. A failure (no printer on the port) throws a
        /// Win32Exception, whose code GetLastError keeps.
        /// </summary>
        public static void Write(string data)
        {
            byte[] bytes = ToBytes(data);

            using (SafeFileHandle handle = CreateFile(PRINTER_PORT, GENERIC_WRITE, 0, IntPtr.Zero, OPEN_EXISTING, 0, IntPtr.Zero))
            {
                if (handle.IsInvalid)
                {
                    _lastError = Marshal.GetLastWin32Error();
                    throw new Win32Exception(_lastError);
                }
                using (FileStream fs = new FileStream(handle, FileAccess.Write))
                {
                    fs.Write(bytes, 0, bytes.Length);
                    fs.Flush();
                }
            }
            _lastError = 0;
        }

        private const uint GENERIC_WRITE = 0x40000000;
        private const uint OPEN_EXISTING = 3;

        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern SafeFileHandle CreateFile(string lpFileName, uint dwDesiredAccess, uint dwShareMode,
            IntPtr lpSecurityAttributes, uint dwCreationDisposition, uint dwFlagsAndAttributes, IntPtr hTemplateFile);
    }
}
