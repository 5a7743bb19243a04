/*
 * Prints one bordered card per activation code, packing the cards into a grid on each printed
 * page. Imprimer resets the shared cursor _CodeSuivant and starts the print job. PrintPage is then
 * raised once per page: it sizes every card to the largest card of all codes using Lignes and
 * Mesurer, draws as many cards as fit from the cursor onward, and asks for another page while
 * codes remain. Lignes decides which text lines a card gets, with the code always last and in
 * bold.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;

namespace Zenrotix.Tools
{
    /// <summary>
    /// Prints the activation codes of an assistant as cut-out cards, as many per page as fit:
    /// assistant name, then the shop's details chosen by the Imprimer* flags, then the code.
    /// </summary>
    public class PrintAssistantCodesActivation
    {
        private const float MARGE = 10f; // inside a card, in points

        private readonly Translator _Translator;
        private readonly string _Libelle;
        private readonly string _NomPhotographe;
        private readonly string _InfoTirage;
        private readonly string _CodePostal;
        private readonly string _Ville;
        private readonly string _Telephone;
        private readonly List<string> _Codes;
        /// <summary>
        /// Index of the next code to print. It persists between PrintPage calls so that each page
        /// resumes where the previous one stopped.
        /// </summary>
        private int _CodeSuivant;

        public PrintAssistantCodesActivation(Translator translator, string libelle, string nomPhotographe, string infoTirage,
            string codePostal, string ville, string telephone, List<string> codes)
        {
            _Translator = translator;
            _Libelle = libelle;
            _NomPhotographe = nomPhotographe;
            _InfoTirage = infoTirage;
            _CodePostal = codePostal;
            _Ville = ville;
            _Telephone = telephone;
            _Codes = codes;
        }

        public bool ImprimerInfoTirage { get; set; }
        public bool ImprimerNomPhotographe { get; set; }
        public bool ImprimerCPVillePhotographe { get; set; }
        public bool ImprimerTelephonePhotographe { get; set; }
        /// <summary>Default printer when empty</summary>
        public string PrinterName { get; set; }

        /// <summary>
        /// Lines of the card of a code.
        /// </summary>
        private List<string> Lignes(string code)
        {
            List<string> lignes = new List<string>();
            lignes.Add(_Libelle);
            if (ImprimerNomPhotographe && !string.IsNullOrEmpty(_NomPhotographe))
                lignes.Add(_NomPhotographe);
            // Unlike the other optional lines, this one is added even when the postal code and
            // town are empty. Trim removes the joining space when one of them is empty.
            if (ImprimerCPVillePhotographe)
                lignes.Add((_CodePostal + " " + _Ville).Trim());
            if (ImprimerTelephonePhotographe && !string.IsNullOrEmpty(_Telephone))
                lignes.Add(_Telephone);
            if (ImprimerInfoTirage && !string.IsNullOrEmpty(_InfoTirage))
                lignes.Add(_InfoTirage);
            // The code line must stay last, because PrintPage and Mesurer give the last line the
            // bold 12 pt font.
            lignes.Add(_Translator.GetTranslationDflt("PrintAssistantCodesActivation.Code", "Code : {0}", code));
            return lignes;
        }

        public void Imprimer()
        {
            // Reset so that a second call to Imprimer starts again from the first code.
            _CodeSuivant = 0;
            using (PrintDocument doc = new PrintDocument())
            {
                if (!string.IsNullOrEmpty(PrinterName))
                    doc.PrinterSettings.PrinterName = PrinterName;
                doc.DocumentName = _Libelle;
                doc.PrintPage += PrintPage;
                doc.Print();
            }
        }

        private void PrintPage(object sender, PrintPageEventArgs e)
        {
            // Laid out in points (margins in 1/100 inch): under Mono text is placed in points whatever the page unit
            e.Graphics.PageUnit = GraphicsUnit.Point;
            using (Font font = new Font("Arial", 10f))
            using (Font fontCode = new Font("Arial", 12f, FontStyle.Bold))
            {
                // Card size: the widest and tallest card of all codes
                SizeF carte = SizeF.Empty;
                // All cards get the same size, the largest over all codes, so the grid stays
                // regular. With no codes the card is only 2 × MARGE = 20 points square, and
                // nothing is drawn.
                foreach (string code in _Codes)
                {
                    SizeF taille = Mesurer(e.Graphics, Lignes(code), font, fontCode);
                    carte = new SizeF(Math.Max(carte.Width, taille.Width), Math.Max(carte.Height, taille.Height));
                }
                carte = new SizeF(carte.Width + 2 * MARGE, carte.Height + 2 * MARGE);

                // MarginBounds is in hundredths of an inch, and multiplying by 0.72 converts it to
                // points (72 per inch). For example, a margin of 100 becomes 72 points.
                RectangleF page = new RectangleF(e.MarginBounds.X * 0.72F, e.MarginBounds.Y * 0.72F, e.MarginBounds.Width * 0.72F, e.MarginBounds.Height * 0.72F);
                // There is always at least one column and one row, even when a card is larger than
                // the printable area, so every page prints a code and printing ends. For example,
                // a page 540 points wide with 170-point cards gives 3 columns.
                int colonnes = Math.Max(1, (int)(page.Width / carte.Width));
                int rangees = Math.Max(1, (int)(page.Height / carte.Height));
                // Slots are filled row by row, and _CodeSuivant advances with i, so the loop stops
                // at page capacity or at the last code.
                for (int i = 0; i < colonnes * rangees && _CodeSuivant < _Codes.Count; i++, _CodeSuivant++)
                {
                    // With 3 columns, slot 4 lands in column 1, row 1.
                    float x = page.Left + (i % colonnes) * carte.Width;
                    float y = page.Top + (i / colonnes) * carte.Height;
                    e.Graphics.DrawRectangle(Pens.Gray, x, y, carte.Width, carte.Height);
                    List<string> lignes = Lignes(_Codes[_CodeSuivant]);
                    y += MARGE;
                    for (int l = 0; l < lignes.Count; l++)
                    {
                        Font f = (l == lignes.Count - 1) ? fontCode : font;
                        e.Graphics.DrawString(lignes[l], f, Brushes.Black, x + MARGE, y);
                        // Line spacing is the font height, the same value Mesurer sums.
                        y += f.GetHeight(e.Graphics);
                    }
                }
                // Setting this to true raises PrintPage again for the remaining codes.
                e.HasMorePages = _CodeSuivant < _Codes.Count;
            }
        }

        private static SizeF Mesurer(Graphics g, List<string> lignes, Font font, Font fontCode)
        {
            float largeur = 0, hauteur = 0;
            for (int l = 0; l < lignes.Count; l++)
            {
                Font f = (l == lignes.Count - 1) ? fontCode : font;
                // Width is the widest line, height is the sum of line heights, and the margins are
                // added by the caller.
                largeur = Math.Max(largeur, g.MeasureString(lignes[l] ?? "", f).Width);
                hauteur += f.GetHeight(g);
            }
            return new SizeF(largeur, hauteur);
        }
    }
}
