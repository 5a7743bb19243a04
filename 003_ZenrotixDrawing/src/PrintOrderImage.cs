/*
 * Renders a one-page order summary as a 1500×1000 JPEG. Init must run first. It loads the order,
 * its lines sorted by channel and then format id, the billing or home address, and the order's
 * print formats with translated names. It also loads the laboratory name and address from the
 * consumer's photographer. Each of these is cached in a field, so a later call refetches only what
 * is still null or empty. GenererPageOrder then draws on a white bitmap and saves the page to the
 * given path. It draws the laboratory header, the order identification, one row per distinct
 * format and unit price, each applicable fee and a total. GetTirage serves formats from the cached
 * list and adds any that it fetches.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Drawing;
using System.Drawing.Drawing2D; 
using System.Text; 
using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.Tools;
using NorroVelServiceClient = Zenrotix.TelriTia.ServiceClient; // former name of the proxy namespace


namespace Zenrotix.Drawing
{
    public class PrintOrderImage
    {
        #region Constantes
        /// <summary>
        /// Page size in pixels. The drawing uses a left margin of 80, and its right-aligned columns
        /// end at x 1030, 1230 and 1430, inside this width.
        /// </summary>
        private const int HEIGHT = 1000;
        private const int WIDTH = 1500;
        /// <summary>
        /// JPEG Quality encoder value on its 0–100 scale; a higher value means less compression.
        /// </summary>
        private const long TAUX_COMPRESSION = 80;
        #endregion

        #region Variables
        private int _CmdId = -1;
        private NorroVelServiceClient.Service.NorroVelServiceClient _Service;
        private NorroVelServiceClient.Service.Demandeur _Demandeur;
        private Translator _Translate;
        private string _NumeroOrdre;
        private Commande _Commande;
        /// <summary>
        /// Init fills this field and the ones below it only while they are null, or, for the lists,
        /// also while they are empty, so a repeated Init reuses what is already loaded.
        /// </summary>
        private List<LigneDeCommande> _ListeLignesCmd=null;
        private List<Tirage> _Tirages;
        private string _NomLaboratoire=null;        
        /// <summary>
        /// Multi-line laboratory address built by Init, one part per line, with the phone line
        /// last. GenererPageOrder counts its non-empty lines to size the header.
        /// </summary>
        private string _CoordonnéesLaboratoire=null;
        /// <summary>
        /// City alone, printed before the order date on the right of the header. It stays null when
        /// the store address has no city.
        /// </summary>
        private string _VilleLaboratoire = null;
        private Bitmap _ImgPage;
        private Adresse _AdrDomicileOuFacturation=null;
        #endregion

        #region Constructeur
        /// <summary>
        /// Only stores its arguments; nothing is fetched until Init runs.
        /// </summary>
        public PrintOrderImage(NorroVelServiceClient.Service.NorroVelServiceClient service,
            NorroVelServiceClient.Service.Demandeur demandeur,Translator translate,int cmdId,string numeroOrdre)
        {
            _Service = service;
            _Demandeur = demandeur;
            _Translate = translate;
            _CmdId = cmdId;
            _NumeroOrdre = numeroOrdre;
        }
        #endregion

        #region Méthodes
        /// <summary>
        /// Loads everything GenererPageOrder reads. Call it first, because drawing uses _Commande
        /// and _ListeLignesCmd directly. Its only return statement returns true.
        /// </summary>
        public bool Init()
        {
            if (_Commande == null) 
            {
                _Commande = _Service.GetOrder(_Demandeur, _CmdId);
            }
            // The line list is refetched when it is empty as well as when it is null. It is then
            // re-sorted on every call.
            if (_ListeLignesCmd == null || _ListeLignesCmd.Count==0)
            {
                _ListeLignesCmd = new List<LigneDeCommande>(_Service.GetOrderLines(_Demandeur, _Commande.Id));
            }
            _ListeLignesCmd.Sort(CompareBychannel);
            if(_AdrDomicileOuFacturation==null)
            {
                _AdrDomicileOuFacturation = _Service.GetAddressFacturationOuDomicile(_Demandeur, _Commande.ConsommateurId);
            }
            if (_Tirages == null || _Tirages.Count == 0)
            {
                _Tirages = new List<Tirage>(_Service.GetPrintsByOrder(_Demandeur, _Commande.Id));
            }
            // Translated tags for the margin, borderless and pack markers. They are applied to
            // both names of every cached format each time Init runs.
            string tagAvecMarge = _Translate.GetTranslation("FrmNewConsumerWizard.Formats.AvecMarges");
            string tagSansMarge = _Translate.GetTranslation("FrmNewConsumerWizard.Formats.SansMarge");
            string tagPack = _Translate.GetTranslation("FrmNewConsumerWizard.Formats.Pack");
            if (_Tirages != null)
            {
                foreach (Tirage t in _Tirages)
                {
                    t.NomSimple = MarqueurTraduction.TraduireNomTirage(t.NomSimple, tagAvecMarge, tagSansMarge, tagPack);
                    t.NomTechnique = MarqueurTraduction.TraduireNomTirage(t.NomTechnique, tagAvecMarge, tagSansMarge, tagPack);
                }                
            }

            // The laboratory name and address come from the photographer linked to the order's
            // consumer. This block runs only while the name is null or empty, so an empty
            // RaisonSociale causes another fetch on the next Init.
            if(_NomLaboratoire==null || _NomLaboratoire=="")
            {
                
                Consommateur consommateur = _Service.GetConsumer(_Demandeur, _Commande.ConsommateurId);
                Photographe photographe = _Service.GetPhotographerById(_Demandeur, consommateur.PhotographeId);
                _NomLaboratoire = photographe.RaisonSociale;
                if (_CoordonnéesLaboratoire == null || _CoordonnéesLaboratoire == "")
                {
                    // No address is built unless the photographer's store address id is above
                    // zero; _CoordonnéesLaboratoire then stays null.
                    if (photographe.AdresseMagasinId > 0)
                    {
                        Adresse adressePhotographe = _Service.GetAddress(_Demandeur,photographe.AdresseMagasinId);
                        // Appending with += to a null string treats it as empty, so the first
                        // present part starts the text. Each present part ends with a newline,
                        // except the postal code.
                        if (ToNoNullString(adressePhotographe.ComplementAdresse1) != "")
                        {
                            _CoordonnéesLaboratoire += adressePhotographe.ComplementAdresse1 + Environment.NewLine;
                        }
                        if (ToNoNullString(adressePhotographe.ComplementAdresse2) != "")
                        {
                            _CoordonnéesLaboratoire += adressePhotographe.ComplementAdresse2 + Environment.NewLine;
                        }
                        if (ToNoNullString(adressePhotographe.Rue) != "")
                        {
                            _CoordonnéesLaboratoire += adressePhotographe.Rue + Environment.NewLine;
                        }
                        if (ToNoNullString(adressePhotographe.BoitePostale) != "")
                        {
                            _CoordonnéesLaboratoire += adressePhotographe.BoitePostale + Environment.NewLine;
                        }
                        if (ToNoNullString(adressePhotographe.CodePostal) != "")
                        {
                            // Three spaces keep the city on the postal code line: postal code
                            // "1000" and city "Town" give "1000   Town" followed by a newline.
                            _CoordonnéesLaboratoire += adressePhotographe.CodePostal + "   ";
                        }
                        if (ToNoNullString(adressePhotographe.Ville) != "")
                        {
                            _CoordonnéesLaboratoire += adressePhotographe.Ville + Environment.NewLine;
                            _VilleLaboratoire = adressePhotographe.Ville;
                        }
                        else
                        {
                            // When there is a postal code but no city, this adds the newline that
                            // the city would have added, closing the postal code line.
                            if (ToNoNullString(adressePhotographe.CodePostal) != "")
                            {
                                _CoordonnéesLaboratoire += Environment.NewLine;
                            }
                        }
                        // The phone line comes last, has no trailing newline and is prefixed by a
                        // translated label.
                        if (ToNoNullString(adressePhotographe.Telephone) != "")
                        {
                            string tagTel = _Translate.GetTranslation("PrintOrderImage.Tel");
                            _CoordonnéesLaboratoire += tagTel + " : " + adressePhotographe.Telephone;
                        }
                    }
                }
                }
            return true; 
        }
        /// <summary>
        /// Maps null to "" so the checks and concatenations around it can compare against an empty
        /// string.
        /// </summary>
        private string ToNoNullString(String str)
        {
            return (str != null ? str : "");
        }
        /// <summary>
        /// Sort order for order lines: null lines first, then ascending Channel, then ascending
        /// TirageId. Lines of one format within one channel therefore end up next to each other.
        /// </summary>
        private int CompareBychannel(LigneDeCommande x, LigneDeCommande y)
        {
            if (x == null)
            {
                if (y == null)
                { return 0; }
                else
                { return -1; }
            }
            else if (y == null)
            { return 1; }
            int value = 0;
            value = x.Channel.CompareTo(y.Channel);
            if (value != 0) return value;
            value = x.TirageId.CompareTo(y.TirageId);
            return value;
        }
        /// <summary>
        /// Returns the format with this id from the cache, or else asks the service and caches a
        /// non-null result. A null from the service is returned as is. If the service call throws,
        /// the exception is discarded and a new default Tirage is returned.
        /// </summary>
        private Tirage GetTirage(int tirId)
        {
            foreach (Tirage t in _Tirages)
            {
                if (t.Id == tirId)
                {
                    return t;
                }
            }
            try
            {
                Tirage t = _Service.GetTirage(_Demandeur, tirId);
                if (t != null)
                {
                    _Tirages.Add(t);
                }
                return t;
            }
            catch
            { }
            return new Tirage();
        }
        /// <summary>
        /// Draws the page and saves it as JPEG at location. Init must have run first. The vertical
        /// position y moves down one font height for each printed or blank line.
        /// </summary>
        public void GenererPageOrder(int commandeId, string numeroOrdre, int numChannel, String location)
        {
            commandeId = _Commande.Id;
            Rectangle rectangle = new Rectangle(0, 0, WIDTH, HEIGHT);
            _ImgPage = new System.Drawing.Bitmap(WIDTH, HEIGHT);
            Graphics g = Graphics.FromImage(_ImgPage);
            g.FillRectangle(new SolidBrush(System.Drawing.Color.White), 0, 0, _ImgPage.Width, _ImgPage.Height);
           int top = rectangle.Top + 80;
           int left = rectangle.Left + 80;


            int y = top;
             SolidBrush brush = new SolidBrush(System.Drawing.Color.Black);

            Font fontText = new Font("Arial", 20F);
            Font fontTextBold = fontText;
            // Far alignment with a point origin makes the text end at the given x, which
            // right-aligns the numeric columns.
            StringFormat sfFarRight = new StringFormat();
            sfFarRight.Alignment = StringAlignment.Far;
                       
            // Right side of the header at x 850: the city, a separator and the order's pass date
            // in long date format. When there is no city, only the date is shown.
            g.DrawString(string.Format(ToNoNullString(_VilleLaboratoire)+(ToNoNullString(_VilleLaboratoire)!=""?"  -  ":"")+"{0:D}", _Commande.DatePassage),
                fontTextBold, brush, 850, y);
            int nbLignesEnTetete=0;
            // Splitting on each character of a two-character newline leaves empty pieces between
            // them, so only non-empty pieces are counted. For a street line, a postal code and
            // town line and a phone line, the count is 3. y then moves down 5 lines: 3 for the
            // address and 2 blank.
            string[] lignesCoordonnées = ToNoNullString(_CoordonnéesLaboratoire).Split(Environment.NewLine.ToCharArray());
            foreach (string ligne in lignesCoordonnées)
            {
                if (ToNoNullString(ligne) != "") nbLignesEnTetete++;
            }
            g.DrawString(ToNoNullString(_NomLaboratoire), fontTextBold, brush, left, y);
            y += (int)fontTextBold.GetHeight(g);
            g.DrawString(ToNoNullString(_CoordonnéesLaboratoire), fontTextBold, brush, left, y);
            y += ((int)fontTextBold.GetHeight(g)*(nbLignesEnTetete+2));

            // The identification depends on whether the order is local and whether a consumer name
            // is set on it. The non-local branch without a name prints one line and skips two. The
            // other branches print two lines and skip one.
            if (!_Commande.CmdLocale)
            {
                
                if (String.IsNullOrEmpty(_Commande.CmdNomConso))
                {
                    // The identity from the billing or home address follows the order number only
                    // when it is non-empty.
                    g.DrawString(_Translate.GetTranslation("PrintOrderImage.Commande") + " N° " + ToNoNullString(_Commande.Numero) + (ToNoNullString(_AdrDomicileOuFacturation.Identite) != "" ? " - " + ToNoNullString(_AdrDomicileOuFacturation.Identite) : ""),
                    fontTextBold, brush, left, y);
                    y += ((int)fontTextBold.GetHeight(g)*3);
                }
                else
                {

                    g.DrawString(_Translate.GetTranslation("PrintOrderImage.Commande") + " N° " + ToNoNullString(_Commande.Numero) + " - " + _Commande.ConsommateurNom,
                   fontTextBold, brush, left, y);
                    y += ((int)fontTextBold.GetHeight(g));
                    g.DrawString(ToNoNullString(_Commande.CmdNomConso) + " - " + ToNoNullString(_Commande.CmdNumTelConso),
                   fontTextBold, brush, left, y);
                    y += ((int)fontTextBold.GetHeight(g)*2);
                }
            }
            else
            {

                g.DrawString(_Translate.GetTranslation("PrintOrderImage.Commande") + " N° " + ToNoNullString(_Commande.Numero) + " - " + _Commande.CmdLocalePath,
                   fontTextBold, brush, left, y);
                y += ((int)fontTextBold.GetHeight(g));
                g.DrawString(ToNoNullString(_Commande.CmdNomConso) + " - " + ToNoNullString(_Commande.CmdNumTelConso),
                   fontTextBold, brush, left, y);
                y += ((int)fontTextBold.GetHeight(g)*2);
            }
            //gestion
            int nombrePacks = 0;
            int totalQuantite = 0;
            decimal totalPrix = 0;
            double prixLigne = 0;
            _ListeLignesCmd.Sort(CompareBychannel);
            // Keyed by format id. SortedList enumerates keys in ascending order, which fixes the
            // order of the format rows.
            SortedList<int, int> numLignesArticle = new SortedList<int, int>(); //key = tirage id   value =quantité de ce tirage sur les lignes de commandes
            foreach (LigneDeCommande ligne in _ListeLignesCmd)
            {
                int temp = ligne.TirageId;
                if (numLignesArticle.ContainsKey(temp))
                {
                    numLignesArticle[temp] += ligne.Quantite;
                }
                else
                {
                    numLignesArticle.Add(ligne.TirageId, ligne.Quantite);
                }

            }
            // For each format, the do-while prints one row per distinct unit price. Pass one takes
            // the price of the first matching line, sums every line at that price and marks the
            // first line with another untreated price. Each later pass starts at the marked line,
            // takes its price, sums matching lines from there and marks the next untreated price.
            // Example: lines priced 10 (qty 2), 12 (qty 1) and 10 (qty 3) give the row 5 at 10,
            // then the row 1 at 12.
            foreach (int key in numLignesArticle.Keys)
            {
                bool nextLineBySelect = false;
                bool firstPassage = true;
                // Not reset between passes; it changes only at the marked line. Lines before the
                // marker are skipped, and later lines with the old price no longer match.
                double prixEncours = -1;
                // 1-based position, in the sorted line list, of the line marked by the previous
                // pass; -1 before any mark.
                int indexDernierePosition=-1;
                List<double> prixTraites = new List<double>();
                do
                {
                    int nCmd = 0;
                    int nbLignesArticle = 0;
                    int indexProchainePosition = -1;
                    prixLigne = 0;
                    nombrePacks = 0;
                     
                    foreach (LigneDeCommande ligne in _ListeLignesCmd)
                    {
                        // 1-based position of the line, compared with the marked positions.
                        nCmd++;
                        if (ligne.TirageId == key)
                        {
                            prixLigne = ligne.UnitePrix;
                            // Pass one examines every line of the format; later passes start at
                            // the marked line.
                            if (firstPassage||(nextLineBySelect&&nCmd>=indexDernierePosition))
                            {
                            if (prixEncours == prixLigne)
                            {
                                nbLignesArticle += ligne.Quantite;
                            }
                            else if (prixEncours == -1)
                            {

                                prixEncours = ligne.UnitePrix;
                                nbLignesArticle += ligne.Quantite;
                                // The pack count is taken only here, which happens on pass one
                                // alone. Later price rows of the same format therefore show prices
                                // rather than packs.
                                if(ligne.UnitePacks>0)
                                {
                                    nombrePacks = ligne.UnitePacks; 
                                }
                            }
                            else
                            {
                                // The first line with a price not yet printed only marks its position
                                // and asks for one more pass. That line is counted on the next
                                // pass, when nCmd reaches the marked index.
                                if (indexProchainePosition == -1 && indexDernierePosition != nCmd && !prixTraites.Contains(prixLigne))
                                {                                 
                                        indexProchainePosition = nCmd;
                                }
                                else
                                {
                                    // Switching prixEncours here lets later lines at this price
                                    // match the equality test above.
                                    if (indexDernierePosition == nCmd)
                                    {
                                        prixEncours = prixLigne;
                                        nbLignesArticle += ligne.Quantite;    
                                    }
                                }
                            }
                            }
                        }
                    }
                    // A pack row adds packs × quantity to totalQuantite: 3 packs per unit and
                    // quantity 4 add 12. The line after this still adds price × quantity to
                    // totalPrix for every row.
                    if(nombrePacks>0)
                    {
                        totalQuantite+=nombrePacks*nbLignesArticle;
                    }
                    totalPrix += Convert.ToDecimal(prixEncours * nbLignesArticle);
                    Tirage tirage = GetTirage(key);

                    // The smaller dimension prints first, so a format 15 wide and 10 long reads
                    // "10x15 cm".
                    g.DrawString(String.Format(_Translate.GetTranslation("PrintOrderImage.Tirage") + " {0}x{1} cm",
                                            Math.Min(tirage.Largeur, tirage.Longueur), Math.Max(tirage.Largeur, tirage.Longueur)),
                    fontText, brush, left, y);

                    // The quantity column ends at x 1030. The next two columns hold packs per unit
                    // and total packs, or the unit price and the row amount rounded to two
                    // decimals.
                    g.DrawString(String.Format(nbLignesArticle.ToString(), ""),
                                fontText, brush, left + 950, y, sfFarRight);
                    if (nombrePacks > 0)
                    {
                        g.DrawString(nombrePacks.ToString(),
                                  fontText, brush, left + 1150, y, sfFarRight);
                        g.DrawString((nbLignesArticle * nombrePacks).ToString(),
                                  fontText, brush, left + 1350, y, sfFarRight);
                    }
                    else
                    {
                        g.DrawString(String.Format(Math.Round(Convert.ToDecimal(prixEncours), 2).ToString("F"), ""),
                                fontText, brush, left + 1150, y, sfFarRight);
                        g.DrawString(String.Format(Math.Round(Convert.ToDecimal(nbLignesArticle * prixEncours), 2).ToString("F"), ""),
                                fontText, brush, left + 1350, y, sfFarRight);
                    }
                     y += ((int)fontText.GetHeight(g));

                    // Another pass runs while a line with a price not yet printed was marked, so
                    // every distinct price of a format gets its own row.
                    prixTraites.Add(prixEncours);
                    nextLineBySelect = indexProchainePosition != -1;
                    indexDernierePosition = indexProchainePosition;
                     if (firstPassage) firstPassage = false;

                   
                } while (nextLineBySelect);

            }
            // Each fee below is drawn and added to the total only when positive. The postage fee
            // in packs instead adds to totalQuantite and prints as a count.
            if (_Commande.LivraisonPostale)
            {
                if(_Commande.FraisDePort>0)
                {   totalPrix += Convert.ToDecimal(_Commande.FraisDePort);
                    g.DrawString(String.Format(_Translate.GetTranslation("PrintOrderImage.FraisPort")),
                                    fontText, brush, left, y);
                    g.DrawString(String.Format(_Commande.FraisDePort.ToString("F"), ""),
                                fontText, brush, left + 1350, y, sfFarRight);
                    y += ((int)fontText.GetHeight(g));
                }
                if(_Commande.FraisDePortPacks>0)
                {
                    totalQuantite += _Commande.FraisDePortPacks;
                    g.DrawString(String.Format(_Translate.GetTranslation("PrintOrderImage.FraisPort")),
                                    fontText, brush, left, y);
                    g.DrawString(String.Format(_Commande.FraisDePortPacks.ToString(), ""),
                                fontText, brush, left + 1350, y, sfFarRight);
                    y += ((int)fontText.GetHeight(g));
                }
            }
            if(_Commande.FraisDePriseEnCharge>0)
            {
                totalPrix += Convert.ToDecimal(_Commande.FraisDePriseEnCharge);
                g.DrawString(String.Format(_Translate.GetTranslation("PrintOrderImage.FraisPriseEnChargeCB")),
                                   fontText, brush, left, y);
                g.DrawString(String.Format(_Commande.FraisDePriseEnCharge.ToString("F"), ""),
                            fontText, brush, left + 1350, y, sfFarRight);
                y += ((int)fontText.GetHeight(g));
            }
            if(_Commande.FraisCD>0)
            {
                totalPrix += Convert.ToDecimal(_Commande.FraisCD);
                g.DrawString(String.Format(_Translate.GetTranslation("PrintOrderImage.FraisCD")),
                                   fontText, brush, left, y);
                g.DrawString(String.Format(_Commande.FraisCD.ToString("F"), ""),
                            fontText, brush, left + 1350, y, sfFarRight);
                y += ((int)fontText.GetHeight(g));
            }
            if(_Commande.FraisIndex>0)
            {
                totalPrix += Convert.ToDecimal(_Commande.FraisIndex);
                g.DrawString(String.Format(_Translate.GetTranslation("PrintOrderImage.FraisIndex")),
                                   fontText, brush, left, y);
                g.DrawString(String.Format(_Commande.FraisIndex.ToString("F"), ""),
                            fontText, brush, left + 1350, y, sfFarRight);
                y += ((int)fontText.GetHeight(g));
            }

            // The express fee is printed whenever it has a value, zero included, unlike the fees
            // above, which must be positive.
            if(_Commande.CmdExpressFrais!=null)
            {
                totalPrix += Convert.ToDecimal(_Commande.CmdExpressFrais.Value);
                g.DrawString(String.Format(_Translate.GetTranslation("PrintOrderImage.FraisExpress")),
                                   fontText, brush, left, y);
                g.DrawString(String.Format(_Commande.CmdExpressFrais.Value.ToString("F"), ""),
                            fontText, brush, left + 1350, y, sfFarRight);
                y += ((int)fontText.GetHeight(g));
            }

            // One blank line separates the rows from the total.
            y += ((int)fontText.GetHeight(g));
            g.DrawString(String.Format(_Translate.GetTranslation("PrintOrderImage.Montant")+" :", ""),
                             fontText, brush, left+950, y, sfFarRight);
            // Any pack count makes the total show packs instead of money. With 12 packs from pack
            // rows and a 4.50 price row, only 12 is printed, although totalPrix also summed the
            // price rows.
            if (totalQuantite > 0)
            {
                g.DrawString(totalQuantite.ToString(),
                          fontText, brush, left + 1350, y, sfFarRight);
            }
            else
            {
                g.DrawString(String.Format( Math.Round(totalPrix,2).ToString("F"), ""),
                          fontText, brush, left + 1350, y, sfFarRight);
            }
            y += ((int)fontText.GetHeight(g));


            //Pour sauver l'image en JPEG
            try
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.CompositingQuality = CompositingQuality.HighQuality;
                g.SmoothingMode = SmoothingMode.HighQuality;
                // The JPEG encoder is looked up by MIME type. Any exception while encoding or
                // saving, such as an unwritable path, is caught and discarded, so the caller gets
                // no error and no file.
                ImageCodecInfo jgpEncoder = GetEncoderInfo("image/jpeg");
                System.Drawing.Imaging.Encoder myEncoder = System.Drawing.Imaging.Encoder.Quality;

                // Quality is given as a long, the value type this EncoderParameter constructor
                // takes.
                EncoderParameter myEncoderParameter = new EncoderParameter(myEncoder, TAUX_COMPRESSION);
                EncoderParameters parameters = new EncoderParameters(1);
                parameters.Param[0] = myEncoderParameter;
                _ImgPage.Save(location, jgpEncoder, parameters);
            }
            catch { }					// Exporrtation JPEG


        }
        

        #endregion

        #region Fonctions privées
        /// <summary>
        /// Scans the installed image encoders for an exact MIME type match; returns null when none
        /// matches.
        /// </summary>
        private static ImageCodecInfo GetEncoderInfo(string mimeType)
        {
            int j;
            ImageCodecInfo[] encoders;
            encoders = ImageCodecInfo.GetImageEncoders();
            for (j = 0; j < encoders.Length; ++j)
            {
                if (encoders[j].MimeType == mimeType)
                    return encoders[j];
            }
            return null;
        }

        #endregion

    }
}
