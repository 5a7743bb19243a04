extern alias TelriTiaExe;
using TelriTiaExe::TelriTia.Printer.TM200;
using Xunit;

namespace Tests.TelriTia
{
    /// <summary>
    /// Kiosk receipt without a Windows printer (PageRecapCommandeAlbum.PrintTicketTM200): the ticket
    /// is one string of ESC/POS commands and text, written raw as bytes.
    /// </summary>
    public class ControlsPrinterTM200Tests
    {
        [Fact]
        public void Ticket_GivesTheEscPosByteStream()
        {
            string ticket = Printer.InitializePrinter() + Printer.OpenCashDrawer()
                          + Printer.PrintCenterText() + Printer.Bold() + "N°12" + Printer.CancelBold() + Printer.CarriageReturn()
                          + Printer.FeedPaper(10) + Printer.PartialCut();

            byte[] expected =
            {
                0x1B, 0x40, 0x1B, 0x74, 16,           // reset, code table WPC1252
                0x1B, 0x70, 0, 25, 250,               // cash drawer pulse
                0x1B, 0x61, 1, 0x1B, 0x45, 1,         // centred, bold
                (byte)'N', 0xB0, (byte)'1', (byte)'2', // text, one byte per character
                0x1B, 0x45, 0, 0x0A,                  // bold off, line
                0x1B, 0x64, 10, 0x1D, 0x56, 1         // feed 10 lines, partial cut
            };
            Assert.Equal(expected, Printer.ToBytes(ticket));
        }

        [Fact]
        public void ToBytes_ReplacesCharactersTheCodeTableLacks()
        {
            Assert.Equal(new byte[] { (byte)'a', (byte)'?', 0xE9 }, Printer.ToBytes("a\u20ACé"));
        }
    }
}
