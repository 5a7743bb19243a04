/*
 * Builds the priced lines of an order recap for album, print or template orders and prints them as
 * a customer ticket. InitFactureLignesCommande fills _lignesCommande with product lines, then fee,
 * CD, index and express lines, and adds the total line last. For a driver printer,
 * PrintTicketWinDrvPage handles a page event: RemplirDetailCommande turns the lines into
 * tab-separated strings, and PrintingLine, PrintingLogo and PrintingBarCode draw them. The drawing
 * helpers share offsetLine, _fontForPrinter, _fontCoeff and _printerWidthInMm: each draws at
 * offsetLine and moves it down, so calls must run in ticket order, with the font set first.
 * PrintTicketTM200 instead builds one command buffer and writes it in a single call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using System.Text;
using Zenrotix.TelriTia.ServiceClient.Service;
using System.Security.Principal;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using System.Drawing.Printing;
using Zenrotix.Tools;
using TelriTia.Printer.TM200;
using Zenrotix.TelriTia.Tools;
using System.ServiceModel;
using System.Security;
using System.Net.Cache;



namespace TelriTia
    {
    /// <summary>
    /// Interaction logic for PageRecapCommandeAlbum.xaml
    /// </summary>
    public partial class PageRecapCommandeAlbum : Page, IMenuHandler
        {
        /// <summary>
        /// Page handler that lays out the whole ticket top to bottom in millimetres; any exception
        /// cancels the print job, is logged and is shown to the user in a message box.
        /// </summary>
        private void PrintTicketWinDrvPage(object sender, PrintPageEventArgs ev)
            {
            try
                {
                try
                    {
                    // The configured printer width is read on each page; if reading it throws, the
                    // reference width is used instead.
                    _printerWidthInMm = (float)Properties.Settings.Default.PRINTER_WIDTH_MM;
                    } catch(Exception )
                    {
                    _printerWidthInMm = c_ticketWinDrv_refWidth;
                    }
                // Clamps the width to the min/max constants, so the font scale derived from it
                // stays bounded too.
                if (_printerWidthInMm < c_ticketWinDrv_minWidth) _printerWidthInMm = c_ticketWinDrv_minWidth;
                else
                if (_printerWidthInMm > c_ticketWinDrv_maxWidth) _printerWidthInMm = c_ticketWinDrv_maxWidth;
                // From here on every coordinate, width and font size is in millimetres, which is
                // why the helpers can compare measured text widths with _printerWidthInMm
                // directly.
                ev.Graphics.PageUnit = System.Drawing.GraphicsUnit.Millimeter;
                // Font sizes scale with paper width: at the reference width the coefficient is
                // 0.25, so the 8 mm base size gives 2 mm text; at twice that width it is 0.5 and
                // the same text is 4 mm. _fontCoeff also serves as the line gap and the left
                // margin (four times it).
                _fontCoeff = (float)(( _printerWidthInMm / c_ticketWinDrv_refWidth) * 0.25);
                System.Drawing.Font fontContent    =new System.Drawing.Font(c_ticketWinDrv_font, 8f  * _fontCoeff, System.Drawing.FontStyle.Regular  , System.Drawing.GraphicsUnit.Millimeter );
                System.Drawing.Font fontImportant  =new System.Drawing.Font(c_ticketWinDrv_font, 11f * _fontCoeff, System.Drawing.FontStyle.Bold     , System.Drawing.GraphicsUnit.Millimeter );
                System.Drawing.Font fontContentByFormatedText =new System.Drawing.Font(c_ticketWinDrv_font, 8f * _fontCoeff, System.Drawing.FontStyle.Regular  , System.Drawing.GraphicsUnit.Millimeter );
                System.Drawing.Font fontTotal      =new System.Drawing.Font(c_ticketWinDrv_font, 9.5f * _fontCoeff, System.Drawing.FontStyle.Bold     , System.Drawing.GraphicsUnit.Millimeter );

                // Each page starts drawing at the top; every helper below adds its own height to
                // offsetLine.
                offsetLine = 0;
                _fontForPrinter = fontContent;

				DateTime commandeDate = GetCommandeDate();

				PrintingLine(commandeDate.ToLocalTime().ToLongDateString(), true, ev);
				PrintingLine(commandeDate.ToLocalTime().ToLongTimeString(), true, ev);
				PrintingLine("", true, ev);

				String logoFile;
				// The logo is drawn only when App.ExeImageExists finds an image for the
				// "ticketLogo" key.
				if (App.ExeImageExists("ticketLogo", out logoFile))
					PrintingLogo(logoFile, ev);

				String numeroOrdre = GetCommandeNum();

				_fontForPrinter = fontImportant;
				PrintingLine(numeroOrdre, true, ev);
				// The barcode encodes the same order number printed just above it, using the bold
				// font's height to size itself.
				PrintingBarCode(numeroOrdre, ev);

				_fontForPrinter = fontImportant;
				PrintingLine("", true, ev);

				PrintingLine( CommandeData.NomConsommateur, true, ev);
				PrintingLine( CommandeData.NumTelConsommateur, true, ev);

                _fontForPrinter=fontImportant;
                // The reference line is skipped when it is null, empty or only whitespace.
                if (!String.IsNullOrEmpty(CommandeData.Reference) && !String.IsNullOrEmpty(CommandeData.Reference.Trim()))
                {
                    PrintingLine(CommandeData.Reference, true, ev);
                }

               PrintingLine("", true, ev);

                _fontForPrinter=fontContentByFormatedText;
                // Rebuilds _detailLignesfacture from _lignesCommande on each page, so the printed
                // detail matches the current recap.
                RemplirDetailCommande();
                // Detail lines are not centred, so PrintingLine splits each at its last tab into a
                // left description and a right-aligned amount.
                foreach (String s in _detailLignesfacture)
                    PrintingLine(s,false,ev);

                PrintingLine("",true,ev);

                _fontForPrinter = fontTotal;
                {
                    // The total is joined to its label with a tab so it prints label left, amount
                    // right, like the detail lines.
                    String line = FormatPrintingLineBase(App.TRANSLATOR.GetTranslation("Ticket.PrixTotal"), MontantTotalGeneral);
                    PrintingLine(line, false, ev);

                    PrintingLine("", true, ev);

                    _fontForPrinter = fontContent;
                    PrintingLine(App.ENVIRONNEMENT.Photographe.RaisonSociale, true, ev);
                    PrintingLine(App.ENVIRONNEMENT.AdressePhotographe.Rue, true, ev);
                    PrintingLine(App.ENVIRONNEMENT.AdressePhotographe.ComplementAdresse1 + " " + App.ENVIRONNEMENT.AdressePhotographe.ComplementAdresse2, true, ev);
                    // The post-office box line is printed only when that field is non-empty.
                    if (App.ENVIRONNEMENT.AdressePhotographe.BoitePostale.Length > 0)
                    {
                        PrintingLine(App.ENVIRONNEMENT.AdressePhotographe.BoitePostale, true, ev);
                    }
                    PrintingLine(App.ENVIRONNEMENT.AdressePhotographe.CodePostal + " " + App.ENVIRONNEMENT.AdressePhotographe.Ville, true, ev);
                    PrintingLine(App.ENVIRONNEMENT.AdressePhotographe.Telephone, true, ev);
                }

                }
            catch(Exception e)
                {
                ev.Cancel = true;
                App.LOGGER.Error("PrintTicketWinDrvPage :",e);
                MessageBox.Show(App.Current.MainWindow, e.Message, this.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }



        /// <summary>
        /// Prints one logical line and advances offsetLine. A blank or null string still consumes
        /// one line height, which is how callers add vertical spacing. Centred lines are drawn
        /// whole; other lines with a tab become a left part and a right-aligned part.
        /// </summary>
        private void PrintingLine(String s, bool CenterAlignement, PrintPageEventArgs ev)
            {
            // Line height is the font height plus _fontCoeff as spacing.
            float itemHeight = _fontForPrinter.GetHeight(ev.Graphics) + _fontCoeff;
			System.Drawing.RectangleF r = new System.Drawing.RectangleF(_fontCoeff * 4, offsetLine, _printerWidthInMm, itemHeight);

			// The line's height is reserved before the empty check, so an empty string yields a
			// blank line.
			offsetLine += itemHeight;
            if (String.IsNullOrEmpty(s)) return;

            System.Drawing.StringFormat sf = new System.Drawing.StringFormat(System.Drawing.StringFormatFlags.NoClip);
            sf.LineAlignment = System.Drawing.StringAlignment.Near;

			float writeLineEnd;

			//On fractionne en deux chaines : Gauche : Droite
			int tabPos = (CenterAlignement) ? -1 : s.LastIndexOf('\t');
			// No tab (or centred): the text is drawn as a single block, wrapped by PrintText if
			// too wide.
			if (tabPos < 0)
				{
				if (CenterAlignement)
					sf.Alignment = System.Drawing.StringAlignment.Center;
				else
					sf.Alignment = System.Drawing.StringAlignment.Near;

				PrintText(ev, s.Trim(), ref r, itemHeight, sf, out writeLineEnd);

				return;
				}

			// Splits at the last tab, so any earlier tabs stay inside the left part.
			String strLeft = s.Substring(0, tabPos).Trim();
			String strRight = s.Substring(tabPos + 1).Trim();

            sf.Alignment = System.Drawing.StringAlignment.Near;
			PrintText(ev, strLeft, ref r, itemHeight, sf, out writeLineEnd);

			//On evite une coupure entre le groupe nom illustrations et le montant
			String optTextFormat = strRight;

            // If the right part would come too close to the end of the left text, it moves to the
            // next line. Example: width 80, left ends at 50, line height 3, right text 25 wide: 50
            // + 6 + 25 = 81 >= 80, so the amount goes on a new line.
            if((writeLineEnd + (2 * itemHeight) + ev.Graphics.MeasureString(optTextFormat, _fontForPrinter).Width) >= r.Width)
                {
                    r = new System.Drawing.RectangleF(_fontCoeff * 4, offsetLine, _printerWidthInMm, itemHeight);
                    offsetLine += itemHeight;
                }

            // Far alignment puts the amount against the right edge of the rectangle, on the last
            // line the left part used, since PrintText updated r.
            sf.Alignment = System.Drawing.StringAlignment.Far;
			PrintText(ev, strRight, ref r, itemHeight, sf, out writeLineEnd);


			}

        /// <summary>
        /// Draws str word-wrapped across as many lines as needed. r is passed by ref and ends as
        /// the rectangle of the last drawn line, and endPos is the measured width of that last
        /// chunk, which PrintingLine uses to place the right-hand amount. An empty string draws
        /// nothing and returns at once.
        /// </summary>
        private void PrintText(PrintPageEventArgs ev, String str, ref System.Drawing.RectangleF r, float h, System.Drawing.StringFormat format, out float endPos)
        {
            endPos = 0;

            int firstChar = 0;
            while (true)
                {
                int endCharPos;
                // MeasureText works on the remaining tail, so its character count is relative and
                // is shifted back by firstChar.
                MeasureText(ev, str.Substring(firstChar), r.Width, out endPos, out endCharPos);
                endCharPos += firstChar;

                ev.Graphics.DrawString(str.Substring(firstChar, endCharPos - firstChar), _fontForPrinter, System.Drawing.Brushes.Black, r, format);

                //Le Texte a tout imprimé, on sort
                if (endCharPos >= str.Length)
                    return;

                // Every wrapped continuation takes a new line and advances offsetLine by h,
                // keeping later lines below it.
                r = new System.Drawing.RectangleF(_fontCoeff * 4, offsetLine, _printerWidthInMm, h);
                offsetLine += h;

                // Spaces at a break are dropped so the next line does not start indented.
                firstChar = endCharPos;

                //On Passe les espaces en debut de la ligne suivante
                for (; (firstChar < str.Length) && (str[firstChar] == ' '); ++firstChar)
                    ;
            }
        }


        /// <summary>
        /// Finds the longest prefix of str that fits in width, cutting back to the last space each
        /// time and dropping one character when there is no space. Example: "ab cd" too wide
        /// becomes "ab", then "a". It stops at one character even if that is still too wide, so a
        /// non-empty string always yields at least one character and PrintText keeps moving
        /// forward.
        /// </summary>
        private void MeasureText(PrintPageEventArgs ev, String str, float width, out float endPos, out int endCharPos)
            {
            endPos = 0;

            //Recherche le dernier espace qui permet de tenir dans une ligne
            while (true)
                {
                float strWidth = ev.Graphics.MeasureString(str, _fontForPrinter).Width;
                if (strWidth <= width)
                    {
                    endPos = strWidth;
                    break;
                    }
                if (str.Length <= 1)
                    {
                    endPos = strWidth;
                    break;
                    }

                int lastSpace = str.LastIndexOf(' ');
                if (lastSpace < 0)
                    {
                    lastSpace = str.Length - 1;
                    }
                str = str.Substring(0, lastSpace);
                }

            endCharPos = str.Length;
            }









        /// <summary>
        /// Converts millimetres to device pixels, rounded: 0.25 mm at 203 dpi is 0.25 / 25.4 × 203
        /// ≈ 2.0, so 2 pixels.
        /// </summary>
        private int mmToPixel(float mm, float dpi)
            {
            //In = 25.4mm
            //dpi px par inches
            //px = mm/25.4 * dpi
            return (int)Math.Round(mm/25.4 * dpi);
            }

        /// <summary>
        /// Inverse conversion; a resolution of zero or less is treated as 72 dpi. Example: 300 px
        /// at 300 dpi gives 25.4 mm.
        /// </summary>
        private float pixelToMm(int px, float dpi)
            {
			if (dpi <= 0)
				dpi = 72;

			//In = 25.4mm
			//dpi px par inches
			//mm = px * 25.4/dpi
			return ((float)px)/dpi * 25.4F;
            }


        /// <summary>
        /// Draws the logo at its physical size, shrunk to fit the width inside the left margin and
        /// then capped at 10.4 current line heights, keeping its aspect ratio, centred
        /// horizontally.
        /// </summary>
        private void PrintingLogo(System.String applogo, PrintPageEventArgs ev)
            {

            float itemHeight = _fontForPrinter.GetHeight(ev.Graphics);

            float leftPos = _fontCoeff * 4;
            float pageWidth = _printerWidthInMm - leftPos;
            float maxHeight = itemHeight * 10.4F;

            System.Drawing.Image img = System.Drawing.Image.FromFile(applogo);

            float posX = leftPos;
            float posY = offsetLine;

            // The image's own resolution turns its pixel size into millimetres to match the page
            // unit.
            float imgWidth = pixelToMm(img.Width, img.HorizontalResolution);
            float imgHeight = pixelToMm(img.Height, img.VerticalResolution);

            // Example: a 100 × 20 mm image on a 70 mm usable width becomes 70 × 14 mm.
            if (imgWidth > pageWidth)
                {
                imgHeight = (imgHeight / imgWidth) * pageWidth;
                imgWidth = pageWidth;
                }

            // Height capping runs after width fitting, so the result fits both limits with the
            // aspect ratio kept.
            if (imgHeight > maxHeight)
                {
                imgWidth = (imgWidth / imgHeight) * maxHeight;
                imgHeight = maxHeight;
                }

			// Centres the image in the usable width to the right of the margin.
			posX += (pageWidth - imgWidth) / 2;

			ev.Graphics.DrawImage(img, posX, posY, imgWidth, imgHeight);

            offsetLine += imgHeight + _fontCoeff;
            }

        /// <summary>
        /// Draws the order number as a barcode spanning the usable width and 2.4 line heights tall.
        /// Any exception is only sent to the web-service log, so the ticket goes on without a
        /// barcode and without advancing offsetLine.
        /// </summary>
        private void PrintingBarCode(System.String numOrdre, PrintPageEventArgs ev)
            {

            try {

                float itemHeight = _fontForPrinter.GetHeight(ev.Graphics);

                using (BarCodeForOrder bc = new BarCodeForOrder(numOrdre))
                {
                    float leftPos = _fontCoeff  * 4;
            	    float pageWidth = _printerWidthInMm - leftPos;
                    float maxHeight = itemHeight * 2.4F;

                    // Size and bar width are given in the printer's device pixels, converted from
                    // millimetres with the graphics DPI, and set before Encode.
                    bc.Width = mmToPixel(pageWidth, ev.Graphics.DpiX);
                    bc.Height = mmToPixel(maxHeight, ev.Graphics.DpiY);
                    int barWidth = mmToPixel(0.25F, ev.Graphics.DpiX);
                    // A quarter millimetre is used as the widest bar, but never less than 2
                    // pixels.
                    if (barWidth < 2) barWidth = 2;
                    bc.BarWidthMax = barWidth;

                    bc.Encode();

					// Since the rectangle spans the full usable width, this works out to leftPos.
					float posX = (_printerWidthInMm - leftPos - pageWidth) / 2 + leftPos;

        			System.Drawing.RectangleF newRectangle = new System.Drawing.RectangleF(posX, offsetLine, pageWidth, maxHeight);

					ev.Graphics.DrawImage(bc.EncodedImage, newRectangle);

                    offsetLine += maxHeight + _fontCoeff;

                    }
                } catch (Exception e)
                {
                // Failures go to the web-service log rather than to PrintTicketWinDrvPage's
                // handler, so they do not cancel the page.
                App.SendExceptionToWebServiceLog(e);
                }

            }











            
        /// <summary>
        /// Replaces _detailLignesfacture with one tab-separated string per recap line, in the order
        /// of _lignesCommande.
        /// </summary>
        private void RemplirDetailCommande()
            {
			_detailLignesfacture = new List<String>();

			foreach (UserControlRecapCommande.InfoLigneCommande infoLigneCmd in _lignesCommande)
				{
				// The total line is skipped because the ticket prints the total itself from
				// MontantTotalGeneral.
				if (infoLigneCmd.Type == UserControlRecapCommande.InfoLigneCommande.TypeLigne.TOTAL)
					continue;

				String desc = infoLigneCmd.Description;

				// A quantity that does not parse as an integer is treated as 0, which prints only
				// the amount.
				try
					{
					FormatPrintingLine(desc, Int32.Parse(infoLigneCmd.Quantite), infoLigneCmd.PrixTotalNum);
					}
				catch (Exception)
					{
					FormatPrintingLine(desc, 0, infoLigneCmd.PrixTotalNum);
					}
				}
			}



        /// <summary>
        /// With a positive quantity the right part reads "quantity x unit = total", the unit being
        /// total / quantity (3 items totalling 12 give "3 x 4.00 = " and the total as currency);
        /// otherwise only the currency amount is shown.
        /// </summary>
        private void FormatPrintingLine(String desc, int quantity, double total)
        {
            if (quantity <= 0)
                {
                FormatPrintingLine(desc, App.TRANSLATOR.Format("{0:c}", total));
                return;
                }
            FormatPrintingLine(desc, App.TRANSLATOR.Format("{0} x {1:n2} = {2:c}", quantity, total/quantity, total));
            }

        private void FormatPrintingLine(String desc)
        {
            _detailLignesfacture.Add(desc);
        }

        /// <summary>
        /// Adds a line whose left and right parts are separated by a tab, the separator
        /// PrintingLine splits on.
        /// </summary>
        private void FormatPrintingLine(String left, String right)
        {
            String desc = this.FormatPrintingLineBase(left, right);
            _detailLignesfacture.Add(desc);
        }

        /// <summary>
        /// Same tab layout with the amount formatted as currency through App.TRANSLATOR.
        /// </summary>
        private String FormatPrintingLineBase(String desc, double total)
        {
            return App.TRANSLATOR.Format("{0}\t{1:c}", desc, total);
        }

        private String FormatPrintingLineBase(String left, String right)
        {
            return String.Format("{0}\t{1}", left, right);
        }









        /// <summary>
        /// Builds the whole print job as one string: initialise and open the cash drawer once, then
        /// for each copy a centred block with the current date and time, bold order number,
        /// customer, optional reference and total, followed by a paper feed and partial cut. Zero
        /// or fewer copies still send the initialise and drawer commands.
        /// </summary>
        private void PrintTicketTM200(int nbExemplaires)
            {

            StringBuilder buffer = new StringBuilder();

			buffer.Append(TelriTia.Printer.TM200.Printer.InitializePrinter());
			buffer.Append(TelriTia.Printer.TM200.Printer.OpenCashDrawer());

			// nbExemplaires counts down, so the copy count is consumed by the loop.
			for (; nbExemplaires >= 1; --nbExemplaires)
				{
				buffer.Append(TelriTia.Printer.TM200.Printer.PrintCenterText());

				String dateOnly;
				String timeOnly;
				{
				DateTime cmdDate = DateTime.Now;
				DateTime cmdDateLoc = cmdDate.ToLocalTime();
				dateOnly = cmdDateLoc.ToLongDateString();
				}
				buffer.Append(dateOnly);
				buffer.Append(TelriTia.Printer.TM200.Printer.CarriageReturn());

				{
				DateTime cmdDate = DateTime.Now;
				DateTime cmdDateLoc = cmdDate.ToLocalTime();
				timeOnly = cmdDateLoc.ToLongTimeString();
				}
				buffer.Append(timeOnly);
				buffer.Append(TelriTia.Printer.TM200.Printer.CarriageReturn());

				String numOrdre = GetCommandeNum();

				buffer.Append(TelriTia.Printer.TM200.Printer.CarriageReturn());
				buffer.Append(TelriTia.Printer.TM200.Printer.Bold());

				buffer.Append(TelriTia.Printer.TM200.Printer.PrintCenterText());
				buffer.Append(numOrdre);

				buffer.Append(TelriTia.Printer.TM200.Printer.CarriageReturn());
				buffer.Append(TelriTia.Printer.TM200.Printer.CarriageReturn());
				buffer.Append(TelriTia.Printer.TM200.Printer.CancelBold());

				buffer.Append(TelriTia.Printer.TM200.Printer.PrintCenterText());
				buffer.Append(CommandeData.NomConsommateur);
				buffer.Append(TelriTia.Printer.TM200.Printer.CarriageReturn());
				buffer.Append(CommandeData.NumTelConsommateur);
				buffer.Append(TelriTia.Printer.TM200.Printer.CarriageReturn());

                // The reference is added only when it has non-whitespace content, as on the driver
                // ticket.
                if(!String.IsNullOrEmpty(CommandeData.Reference) && !String.IsNullOrEmpty(CommandeData.Reference.Trim()))
                    {
                    buffer.Append(CommandeData.Reference);
                    buffer.Append(TelriTia.Printer.TM200.Printer.CarriageReturn());
                    }
                
				String prefixPrix;
				double prix;
				String strPrix;
				String ligneTotal;
				//Ligne de Total
				prefixPrix = App.TRANSLATOR.GetTranslation("RecapCommande.MontantTotalCommande");
				prix = MontantTotalGeneral;
				strPrix = this.FormaterMontant(prix);
				ligneTotal = prefixPrix +" "+strPrix;
				buffer.Append(ligneTotal);
				buffer.Append(TelriTia.Printer.TM200.Printer.CarriageReturn());

				// Each copy ends with a 10-line feed and a partial cut, separating copies on the
				// roll.
				buffer.Append(TelriTia.Printer.TM200.Printer.FeedPaper(10) + TelriTia.Printer.TM200.Printer.PartialCut());
				}

			// The buffer is written once, after all copies are built.
			TelriTia.Printer.TM200.Printer.Write(buffer.ToString());
			}


		/// <summary>
		/// Builds or refreshes the recap lines in a fixed order: product lines for the order type,
		/// then shipping, handling, CD/index/express lines, and finally the total.
		/// </summary>
		private void InitFactureLignesCommande()
			{
			Tarif.TypeTarif typeTarif = App.ENVIRONNEMENT.Consommateur.TypeTarif;

			if (_lignesCommande == null)
				{
				_lignesCommande = new ObservableCollection<UserControlRecapCommande.InfoLigneCommande>();
				}

			// Reset to true before the product handlers, which set it false when any product or
			// print format has FdpcIgnore false; it is final by the time the fee handlers below
			// run.
			m_fdpcIgnore = true;

			if (CommandeData.TypeCommande == Commande.TypeCommande.ALBUM)
				GererLignesProduit_Album();


			if (CommandeData.TypeCommande == Commande.TypeCommande.TIRAGE)
				GererLignesProduit_Tirage();


			if (CommandeData.TypeCommande == Commande.TypeCommande.TEMPLATE)
				GererLignesProduit_Template();


			GererLigneFraisDePorts();


			GererLigneFraisDePriseEnCharge();


			GererLigneCDIndex();


			// Runs last so the total line is built after every other line has been added or
			// removed.
			UpdateMontantTotal();

			}

		/// <summary>
		/// The total is stored as a TOTAL-type line with empty unit and quantity columns, replacing
		/// any previous total line through AjoutOuMiseAJourLigne.
		/// </summary>
		private void UpdateMontantTotal()
			{
			String prefix = App.TRANSLATOR.GetTranslation("RecapCommande.MontantTotalCommande");
			double montant = MontantTotalGeneral;
			String montantStr = FormaterMontant(montant);
			UserControlRecapCommande.InfoLigneCommande ligneTotal
					= new UserControlRecapCommande.InfoLigneCommande(prefix, "", "", montantStr, montant, UserControlRecapCommande.InfoLigneCommande.TypeLigne.TOTAL);
			AjoutOuMiseAJourLigne(ligneTotal);
			}


		/// <summary>
		/// Dispatches on the order type; a type that matches none of the three adds no product
		/// lines.
		/// </summary>
		private void GererLignesProduit()
            {
            if (CommandeData.TypeCommande == Commande.TypeCommande.ALBUM)
                {
                GererLignesProduit_Album();
                }

            if (CommandeData.TypeCommande == Commande.TypeCommande.TIRAGE)
                {
				GererLignesProduit_Tirage();
                }

            if (CommandeData.TypeCommande == Commande.TypeCommande.TEMPLATE)
                {
				GererLignesProduit_Template();
                }
            }

		/// <summary>
		/// Adds an album line (album count × album price) and, when the album has more pages than
		/// the product minimum, an extra-pages line. Any exception is sent to the web-service log
		/// and the remaining lines are skipped.
		/// </summary>
		private void GererLignesProduit_Album()
			{
			List<PrixAlbum> prixAlbums;
			Tarif.TypeTarif typeTarif = App.ENVIRONNEMENT.Consommateur.TypeTarif;
			// Pack tariffs show whole numbers; other tariffs show two decimals.
			String zeroString = (typeTarif == Tarif.TypeTarif.PACKS) ? "0" : "0.00";

			try
				{
				DataQteAlbum.Content = Convert.ToString(DataNbAlbum);

				int quantite = DataNbAlbum;

				double prix = 0;
				double montant = 0;
				int quantitePagesSup = 0;
				double prixPageSup = 0;
				double montantSup = 0;

				// Without a price list for the album, both prices stay 0 and the lines still
				// appear with a zero amount.
				App.ENVIRONNEMENT.PrixAlbums.TryGetValue(CommandeData.ProduitSelectionne.AlbumPhotographeId, out prixAlbums);
				if (prixAlbums != null && prixAlbums.Count > 0)
					{
					PrixAlbum prixA = PbUtil.GetPrixAlbum(prixAlbums, DataNbAlbum, false);
					if (prixA != null)
						prix = prixA.Cout;

					PrixAlbum prixSup = PbUtil.GetPrixAlbum(prixAlbums, DataNbAlbum, true);
					if (prixSup != null)
						prixPageSup = prixSup.Cout;
					}

				montant = quantite * prix;
				String ligneTitre = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.Album");
				UserControlRecapCommande.InfoLigneCommande ligneAlbum
						= new UserControlRecapCommande.InfoLigneCommande(ligneTitre, prix.ToString(zeroString), quantite.ToString("0"), montant.ToString(zeroString), montant);
				AjoutOuMiseAJourLigne(ligneAlbum);

				// Extra pages are counted for every album: 2 albums of 30 pages with a minimum of
				// 20 give 2 × 10 = 20 extra pages, each at prixPageSup.
				if (CommandeData.NombrePagesAlbum > CommandeData.ProduitSelectionne.NombrePagesMini)
				    quantitePagesSup = (DataNbAlbum * (CommandeData.NombrePagesAlbum - CommandeData.ProduitSelectionne.NombrePagesMini));
				else
				    quantitePagesSup = 0;

				montantSup = quantitePagesSup * prixPageSup;

				if (quantitePagesSup > 0)
				    {
				    String ligneTitreSup = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.PagesSup");
				    UserControlRecapCommande.InfoLigneCommande ligneSup
				            = new UserControlRecapCommande.InfoLigneCommande(ligneTitreSup,
				                                                             prixPageSup.ToString(zeroString),
				                                                             quantitePagesSup.ToString("0"),
				                                                             montantSup.ToString(zeroString),
				                                                             montantSup);

				    AjoutOuMiseAJourLigne(ligneSup);
				    }

				// One album product that does not ignore the flag clears it for the whole order.
				if (!CommandeData.ProduitSelectionne.FdpcIgnore)
					m_fdpcIgnore = false;
				}
			catch (Exception e1)
				{
				App.SendExceptionToWebServiceLog(e1);
				}
			}

		/// <summary>
		/// Creates print lines by grouping quantities per print format, splitting professional and
		/// non-professional images, then spreading the quantities over price tiers. If product
		/// lines already exist, only the flag is updated and the lines are left unchanged.
		/// </summary>
		private void GererLignesProduit_Tirage()
			{
			// Returns on the first existing Produit line after scanning every selected format for
			// the flag.
			foreach (UserControlRecapCommande.InfoLigneCommande infoLigneCmd in _lignesCommande)
				{
				if (infoLigneCmd.Type != UserControlRecapCommande.InfoLigneCommande.TypeLigne.Produit)
					continue;

				foreach (ImageTirageGroupData img in CommandeData.ImagesSelectionneesTirage)
					{
					foreach (ImageTirageData fmt in img.LstFormats)
						{
						int temp_tirageId = fmt.TirageId;
						Tirage tb = App.ENVIRONNEMENT.Tirages.Find(t => t.Id == temp_tirageId);

						if (!tb.FdpcIgnore)
							m_fdpcIgnore = false;
						}
					}

				return;
				}


			//On associe au meme tirage les formats de taille identique
			//Respecte l'ordre d'apparition du format dans la commande
			//Tirage_id ,{NonPros, Pros}
			SortedList<int, int[]> tiragesSortedBytirage = new SortedList<int, int[]>();

			// Quantities are summed per format id into a SortedList, so formats are then processed
			// in ascending id order.
			foreach (ImageTirageGroupData img in CommandeData.ImagesSelectionneesTirage)
				{
				// Index 1 holds quantities of professional images, index 0 the others.
				int tirPos = img.Image.IsImageProfessionnel ? 1 : 0;

				foreach (ImageTirageData fmt in img.LstFormats)
					{
					int tirId = fmt.TirageId;

					// A format seen again only adds to its existing counter for this image type.
					if (tiragesSortedBytirage.ContainsKey(tirId))
						{
						//Déjà présent on augmente de la quantité
						tiragesSortedBytirage[tirId][tirPos] += fmt.Quantite;
						continue;
						}

					int[] nbImages = new int [2] {0, 0};
					nbImages[tirPos] = fmt.Quantite;
					tiragesSortedBytirage.Add(fmt.TirageId, nbImages);
					}
				}

			// The professional price factor is rounded to two decimals and never below 1.0, so pro
			// prices are never lower than normal ones.
			double coeffPro = Math.Round(Properties.Settings.Default.GALLERY_COEFF, 2);
			coeffPro = Math.Max(1.0, coeffPro);

			foreach (int tirId in tiragesSortedBytirage.Keys)
				{
				List<Tarif> tarifs = App.ENVIRONNEMENT.TarifsTirages[tirId];
				int qtyTotalNonPro = tiragesSortedBytirage[tirId][0];
				int qtyTotalPro = tiragesSortedBytirage[tirId][1];

				Tirage fmt = App.ENVIRONNEMENT.Tirages.Find(t => t.Id == tirId);
				if (!fmt.FdpcIgnore)
					m_fdpcIgnore = false;

				int qtyTotal = qtyTotalNonPro + qtyTotalPro;

				// With packs, quantities become pack counts rounded up. Example: pack of 5, 12
				// prints with 7 non-pro: 3 packs in all, 2 non-pro, so 1 pro.
				if (fmt.PackQty != null)
					if (fmt.PackQty > 1)
						{
						qtyTotal = (qtyTotal + fmt.PackQty.Value - 1)/ fmt.PackQty.Value;
						qtyTotalNonPro = (qtyTotalNonPro + fmt.PackQty.Value - 1) / fmt.PackQty.Value;
						qtyTotalPro = qtyTotal - qtyTotalNonPro;
						}


				// Tier selection uses the combined quantity, so pro and non-pro images share the
				// same price tiers.
				List<Tarif> currTarifsApplique = PbUtil.GetTarifApplique(tarifs, qtyTotal);

				int qtyCurr = 0;
				int tarifOrder = -1;
				//GenererLigne
				foreach (Tarif tarifApplique in currTarifsApplique)
					{
					++tarifOrder;
					int price_qty_nonpro = qtyTotalNonPro;
					int price_qty_pro = qtyTotalPro;

					// Every tier but the last is capped at its QuantiteMaximale, filled with
					// non-pro quantity first and then pro; the last tier takes what is left.
					// Example: tier max 10, 8 non-pro and 5 pro: the first tier gets 8 + 2, the
					// last gets the remaining 3 pro.
					if (tarifApplique != currTarifsApplique[currTarifsApplique.Count - 1])
						{
						if ((price_qty_nonpro + qtyCurr) > tarifApplique.QuantiteMaximale)
							{
							price_qty_nonpro = tarifApplique.QuantiteMaximale - qtyCurr;
							}

						if ((price_qty_pro + price_qty_nonpro + qtyCurr) > tarifApplique.QuantiteMaximale)
							{
							price_qty_pro = tarifApplique.QuantiteMaximale - price_qty_nonpro - qtyCurr;
							}

						if (price_qty_nonpro < 0)
							price_qty_nonpro = 0;

						if (price_qty_pro < 0)
							price_qty_pro = 0;
						}

					// A zero quantity returns no line, so only non-empty parts are added and
					// counted.
					UserControlRecapCommande.InfoLigneCommande nonProLigne = GenererLigne(price_qty_nonpro, fmt, tarifApplique, tarifOrder);
					if (nonProLigne != null)
						{
						AjoutOuMiseAJourLigne(nonProLigne);
						qtyTotalNonPro -= price_qty_nonpro;
						qtyCurr += price_qty_nonpro;
						}

					UserControlRecapCommande.InfoLigneCommande proLigne = GenererLignePro(price_qty_pro, fmt, tarifApplique, tarifOrder, coeffPro);
					if (proLigne != null)
						{
						AjoutOuMiseAJourLigne(proLigne);

						qtyTotalPro -= price_qty_pro;
						qtyCurr += price_qty_pro;
						}
					}

				// Every print must be priced exactly once across the tiers; otherwise an exception
				// is thrown, which this method does not catch.
				if (qtyCurr != qtyTotal)
					throw new Exception("GererLignesProduit_Tirage: pb calc");
				}
			}

		/// <summary>
		/// Adds one line for the selected template format, priced from its single tier for the
		/// album count; exceptions are sent to the web-service log.
		/// </summary>
		private void GererLignesProduit_Template()
			{
			Tarif.TypeTarif typeTarif = App.ENVIRONNEMENT.Consommateur.TypeTarif;

			try
				{
				DataQteAlbum.Content = Convert.ToString(DataNbAlbum);

				int quantite = DataNbAlbum;

				List<Tarif> tarifs;
				Tarif tarifapplique = null;
				double ligneprix = 0.0;
				App.ENVIRONNEMENT.TarifsTemplates.TryGetValue(CommandeData.TirageSelectionne.Id, out tarifs);
				if (tarifs != null && tarifs.Count > 0)
					{
					// Chooses the one tier matching the quantity; it stays null if there are no
					// tariffs or none matches.
					tarifapplique = PbUtil.GetTarifAppliqueUnique(tarifs, DataNbAlbum);
					if (tarifapplique != null)
						{
						ligneprix = (App.ENVIRONNEMENT.Consommateur.TypeTarif == Tarif.TypeTarif.PACKS) ? tarifapplique.CoutEnPacks : tarifapplique.CoutEnPrix;
						}
					}

				UserControlRecapCommande.InfoLigneCommande ligne = GenererLigne(quantite, CommandeData.TirageSelectionne, tarifapplique, 0);
				if (ligne != null)
					AjoutOuMiseAJourLigne(ligne);

				if (!CommandeData.TirageSelectionne.FdpcIgnore)
					m_fdpcIgnore = false;
				}
			catch (Exception e1)
				{
				App.SendExceptionToWebServiceLog(e1);
				}
			}


		private UserControlRecapCommande.InfoLigneCommande GenererLigne(int quantite, Tirage tirage, Tarif tarifApplique, int tarifOrder)
			{
			return GenererLigne(quantite, tirage, tarifApplique, tarifOrder, false, 1);
			}

		private UserControlRecapCommande.InfoLigneCommande GenererLignePro(int quantite, Tirage tirage, Tarif tarifApplique, int tarifOrder, double coeffPro)
			{
			return GenererLigne(quantite, tirage, tarifApplique, tarifOrder, true, coeffPro);
			}

		/// <summary>
		/// Builds one recap line for a print format and tier, adding the PRO label and factor for
		/// professional lines. Returns null for a quantity of zero or less, which callers use to
		/// skip empty lines.
		/// </summary>
		private UserControlRecapCommande.InfoLigneCommande GenererLigne(int quantite, Tirage tirage, Tarif tarifApplique, int tarifOrder, bool lignePro, double coeffPro)
			{
			if (quantite <= 0)
				return null;

			String ligneTitre = PbUtil.FormatNomTirage(tirage.Prefixe, tirage.Largeur, tirage.Longueur, !tirage.MasquerFormatTirage);
			if (lignePro)
				ligneTitre = ligneTitre + " " + App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.TarifPRO");

			String ligneFormat;
			double prix;

			// Pack tariffs are counted in packs and never get the professional factor.
			if (tarifApplique.TypeDeTarif == Tarif.TypeTarif.PACKS)
				{
				ligneFormat = tarifApplique.CoutEnPacks.ToString("0");
				prix = tarifApplique.CoutEnPacks * quantite;
				}
			else
				if (lignePro == false)
					{
					ligneFormat = tarifApplique.CoutEnPrix.ToString("0.00");
					prix = tarifApplique.CoutEnPrix * quantite;
					}
				else
					{
					// The pro unit price is rounded to cents before multiplying: 0.35 × 1.2 =
					// 0.42, so 10 prints cost 4.20.
					ligneFormat = Math.Round(coeffPro * tarifApplique.CoutEnPrix, 2).ToString("0.00");
					prix = Math.Round(coeffPro * tarifApplique.CoutEnPrix, 2) * quantite;
					}

			String montantStr = FormaterMontant(prix);
			UserControlRecapCommande.InfoLigneCommande ligne = new UserControlRecapCommande.InfoLigneCommande(tirage.Id, tarifOrder, ligneTitre, ligneFormat, quantite.ToString("0"), montantStr, prix);

			return ligne;
			}




		/// <summary>
		/// Adds each optional line when its option is on and removes it otherwise, so calling this
		/// again after a choice changes keeps the recap in step.
		/// </summary>
		private void GererLigneCDIndex()
			{
			if (DataCD)
				{
				String prefix = App.TRANSLATOR.GetTranslation("RecapCommande.LigneCD");
				double montant = App.ENVIRONNEMENT.Photographe.PrixCd;
				String montantStr = FormaterMontant(montant);
				UserControlRecapCommande.InfoLigneCommande ligne
						= new UserControlRecapCommande.InfoLigneCommande(prefix, "", "", montantStr, montant, UserControlRecapCommande.InfoLigneCommande.TypeLigne.CD);
				AjoutOuMiseAJourLigne(ligne);
				}
			else
				{
				SuppressionLigne(UserControlRecapCommande.InfoLigneCommande.TypeLigne.CD);
				}

			if (DataIndex)
				{
				String prefix = App.TRANSLATOR.GetTranslation("RecapCommande.LigneIndex");
				double montant = App.ENVIRONNEMENT.Photographe.PrixIndex;
				String montantStr = FormaterMontant(montant);
				UserControlRecapCommande.InfoLigneCommande ligne
						= new UserControlRecapCommande.InfoLigneCommande(prefix, "","", montantStr, montant, UserControlRecapCommande.InfoLigneCommande.TypeLigne.Index);
				AjoutOuMiseAJourLigne(ligne);
				}
			else
				{
				SuppressionLigne(UserControlRecapCommande.InfoLigneCommande.TypeLigne.Index);
				}

			// The express line needs the option on and an express price that is set and not
			// negative; if not, any existing express line is removed.
			if (ExpressOn
				&& App.ENVIRONNEMENT.Photographe.PrixExpress.HasValue
				&& App.ENVIRONNEMENT.Photographe.PrixExpress.Value >= 0)
				{
				String prefix = App.TRANSLATOR.GetTranslation("RecapCommande.LigneExpress");
				double montant = App.ENVIRONNEMENT.Photographe.PrixExpress.Value;
				String montantStr = FormaterMontant(montant);
				UserControlRecapCommande.InfoLigneCommande ligne
						= new UserControlRecapCommande.InfoLigneCommande(prefix, "", "", montantStr, montant, UserControlRecapCommande.InfoLigneCommande.TypeLigne.Express);
				AjoutOuMiseAJourLigne(ligne);
				}
			else
				{
				SuppressionLigne(UserControlRecapCommande.InfoLigneCommande.TypeLigne.Express);
				}
			}
		}
    }
