using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using Zenrotix.Intercom.Type;

namespace Zenrotix.Intercom.Type
{
    /// <summary>
    /// NINETEEN_WITH_FORMAT: order number of at most 19 characters, digits, capital letters and '-'.
    /// </summary>
    public enum BarCodeForOrderType { NINETEEN_WITH_FORMAT }
}

namespace Zenrotix.Tools
{
    /// <summary>
    /// Order number as a Code 39 barcode image (printed on the kiosk ticket, scanned in the orders manager).
    /// </summary>
    public class BarCodeForOrder : IDisposable
    {
        public const int ORDER_LENGTH_MAX = 19;

        // Code 39: 9 elements (bar, space, bar...), 1 = wide.
        private static readonly Dictionary<char, string> CODE39 = new Dictionary<char, string>()
        {
            { '0', "000110100" }, { '1', "100100001" }, { '2', "001100001" }, { '3', "101100000" }, { '4', "000110001" },
            { '5', "100110000" }, { '6', "001110000" }, { '7', "000100101" }, { '8', "100100100" }, { '9', "001100100" },
            { 'A', "100001001" }, { 'B', "001001001" }, { 'C', "101001000" }, { 'D', "000011001" }, { 'E', "100011000" },
            { 'F', "001011000" }, { 'G', "000001101" }, { 'H', "100001100" }, { 'I', "001001100" }, { 'J', "000011100" },
            { 'K', "100000011" }, { 'L', "001000011" }, { 'M', "101000010" }, { 'N', "000010011" }, { 'O', "100010010" },
            { 'P', "001010010" }, { 'Q', "000000111" }, { 'R', "100000110" }, { 'S', "001000110" }, { 'T', "000010110" },
            { 'U', "110000001" }, { 'V', "011000001" }, { 'W', "111000000" }, { 'X', "010010001" }, { 'Y', "110010000" },
            { 'Z', "011010000" }, { '-', "010000101" }, { '*', "010010100" },
        };
        private const int WIDE = 3; // wide element = 3 narrow

        private readonly string m_order;

        public BarCodeForOrder(string order)
        {
            m_order = order;
        }

        /// <summary>Image size in pixels</summary>
        public int Width { get; set; }
        public int Height { get; set; }
        /// <summary>Narrow bar width in pixels, at most</summary>
        public int BarWidthMax { get; set; }
        public Image EncodedImage { get; private set; }

        public static bool orderCharValid(char c, BarCodeForOrderType type)
        {
            return c != '*' && CODE39.ContainsKey(c);
        }

        /// <summary>
        /// The order number read by a scanner (upper-cased, spaces and start/stop characters dropped), or null when it isn't one.
        /// </summary>
        public static string orderFromScanClean(string scan, BarCodeForOrderType type)
        {
            if (scan == null)
                return null;
            string order = scan.Trim().Trim('*').ToUpperInvariant();
            if (order.Length == 0 || order.Length > ORDER_LENGTH_MAX)
                return null;
            foreach (char c in order)
                if (!orderCharValid(c, type))
                    return null;
            return order;
        }

        /// <summary>
        /// Draws the barcode, centred in Width x Height.
        /// </summary>
        public void Encode()
        {
            string text = orderFromScanClean(m_order, BarCodeForOrderType.NINETEEN_WITH_FORMAT);
            if (text == null)
                throw new ArgumentException("Invalid order number for a barcode: " + m_order);
            text = "*" + text + "*";

            int units = text.Length * (6 + 3 * WIDE + 1) - 1;
            int narrow = Math.Max(1, Width / units);
            if (BarWidthMax > 0 && narrow > BarWidthMax)
                narrow = BarWidthMax;

            Bitmap bmp = new Bitmap(Math.Max(Width, units * narrow), Math.Max(1, Height));
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                int x = (bmp.Width - units * narrow) / 2;
                foreach (char c in text)
                {
                    string pattern = CODE39[c];
                    for (int i = 0; i < pattern.Length; i++)
                    {
                        int w = (pattern[i] == '1') ? narrow * WIDE : narrow;
                        if (i % 2 == 0)
                            g.FillRectangle(Brushes.Black, x, 0, w, bmp.Height);
                        x += w;
                    }
                    x += narrow; // gap between characters
                }
            }
            if (EncodedImage != null)
                EncodedImage.Dispose();
            EncodedImage = bmp;
        }

        public void Dispose()
        {
            if (EncodedImage != null)
                EncodedImage.Dispose();
            EncodedImage = null;
        }
    }
}
