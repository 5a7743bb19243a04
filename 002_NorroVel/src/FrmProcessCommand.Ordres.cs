/*
 * Turns a list of order lines into print-order folders, writes each one to disk and returns a
 * PrintOrder record for it. Lines go into one Order for each run that shares an effective channel
 * and book flag. Classical folder numbers come from GetNextOrderPathName, which scans the
 * configured order roots for the highest number and keeps the last value in the static
 * _LastOrderNum, so later calls keep climbing. The Printer_* methods print a slip for an album,
 * template or print order from those records. Order statuses are cached in a caller-supplied
 * SortedList, locked on the list itself, and can also be derived from the k, o and e prefixes of
 * order folder names. Start triggers the start-button handler, and Stop requests cancellation of
 * each busy background worker.
 */
#region Espace de noms

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.IO;
using System.Xml.Schema;

using System.Diagnostics;
using System.ServiceProcess;

using Zenrotix.Drawing;
using Zenrotix.Machine;

using Zenrotix.TelriTia.ServiceClient;
using Zenrotix.TelriTia.ServiceClient.Service;
using NorroVel.Properties;

using Zenrotix.Tools;

using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using NorroVel;
#endregion
namespace NorroVel
{
    public partial class FrmProcessCommand : Form
    {
        #region CreerOrdres

        /// <summary>
        /// Generation des ordres de fabrication (solo)
        /// </summary>
        private List<PrintOrder> CreerOrdres(Zenrotix.TelriTia.ServiceClient.Service.Commande.TypeCommande typeCommande, Demandeur demandeur, List<LigneDeCommande> listPhoto, string pathOrdres, string basePathDossierOrdres, int numeroCommande, string nomClient, string localePath, bool cmdExpress, string complementType)
        {
            // Defaults the tariff type to ZENROTIX and forwards to the overload that takes a
            // tariff type.
            return CreerOrdres(typeCommande, demandeur, Tarif.TypeTarif.ZENROTIX, listPhoto, pathOrdres, basePathDossierOrdres, numeroCommande, nomClient, localePath, cmdExpress, complementType);
        }

        /// <summary>
        /// Generation des ordres de fabrication (solo)
        /// </summary>
        private List<PrintOrder> CreerOrdres(Zenrotix.TelriTia.ServiceClient.Service.Commande.TypeCommande typeCommande, Demandeur demandeur, Tarif.TypeTarif typeTarif, List<LigneDeCommande> listPhoto, string pathOrdres, string basePathDossierOrdres, int numeroCommande, string nomClient, string localePath, bool cmdExpress, string complementType)
        {
            // Passes -1 as the channel, so each line keeps its own channel; only a channel above 0
            // overrides the lines.
            return CreerOrdres(typeCommande, demandeur, typeTarif, listPhoto, pathOrdres, basePathDossierOrdres, numeroCommande, nomClient, -1, localePath, cmdExpress, complementType);
        }

        /// <summary>
        /// Genration des ordres de fabrication (solo)
        /// </summary>
        private List<PrintOrder> CreerOrdres(Zenrotix.TelriTia.ServiceClient.Service.Commande.TypeCommande typeCommande, Demandeur demandeur, Tarif.TypeTarif typeTarif, List<LigneDeCommande> listPhoto, string pathOrdres, string basePathDossierOrdres, int numeroCommande, string nomClient, int numeroChannel, string localePath, bool cmdExpress, string complementType)
        {
            // Uses single-sided printing and a command quantity of 1 before forwarding to the full
            // overload.
            return CreerOrdres(typeCommande, demandeur, typeTarif, listPhoto, pathOrdres, basePathDossierOrdres, numeroCommande, nomClient, numeroChannel, false, 1, localePath, cmdExpress, complementType);
        }

        /// <summary>
        /// Chooses how order folder numbers are produced: Classical scans existing order folders,
        /// while PrinterOrder hands the local command path to its own numbering routine.
        /// </summary>
        public enum KioskOrderNaming { Classical, PrinterOrder}

        /// <summary>
        /// Returns PrinterOrder only for an 8-character path starting with a lowercase 'o', e.g.
        /// "o1234567"; "O1234567", "o123", null or empty all give Classical.
        /// </summary>
        public static KioskOrderNaming KioskOrderNamingMode(string cmdLocalPath)
        {
            if (string.IsNullOrEmpty(cmdLocalPath))
                return KioskOrderNaming.Classical;
            else if ((cmdLocalPath[0] != 'o') || (cmdLocalPath.Length != 8))
                return KioskOrderNaming.Classical;
            return KioskOrderNaming.PrinterOrder;
        }
        /// <summary>
        /// Generation des ordres de fabrication (solo)
        /// </summary>
        private List<PrintOrder> CreerOrdres(Zenrotix.TelriTia.ServiceClient.Service.Commande.TypeCommande typeCommande, Demandeur demandeur, Tarif.TypeTarif typeTarif, List<LigneDeCommande> listPhoto, string pathOrdres, string basePathDossierOrdres, int numeroCommande, string nomConsommateur, int numeroChannel, bool rectoVerso, int quantiteCommande, string localePath, bool cmdExpress, string complementType)
        {
            // One entry per order written to disk; stays empty when listPhoto is null or has no
            // lines.
            List<PrintOrder> retour = new List<PrintOrder>();

            // Every k and o folder path this call may have produced, so the catch block can remove
            // them if anything fails midway.
            List<string> allTryToCreate = new List<string>();
            // Set once the slip image has been added to an order, so at most one order per call
            // receives it.
            bool B_isCommandeBordereau = false;

            KioskOrderNaming knaming = KioskOrderNamingMode(localePath);
            // The body runs exactly once; i is not used inside it.
            for (int i = 0; i < 1; i++)
            {
                // commande is the order currently being filled, and channelSel with scanBook form
                // the key of its group; channelSel -1 means no order has been opened yet.
                Order commande = null;
                bool scanBook = false;
                int channelSel = -1;
                int pageToBePrinted = 0;
                int nbOrder = 1;
                // biggestID is the 152-wide channel with the largest total quantity, and it stays
                // 0 when there is none; it decides below which order gets the slip.
                int biggestID = 0;
                int biggestIDquantite = 0;
                List<int> channelIDList;
                channelIDList = new List<int>();

                string cmdIdString = "";
                string encodeLocalePath = "";
                if (listPhoto != null && listPhoto.Count > 0)
                {
                    try
                    {
                        LigneDeCommande l = listPhoto[0];
                        cmdIdString = l.CommandeId.ToString();

                        bool areGenericChannels = false;
                        int chNum = -1;
                        // Becomes true as soon as one line's channel differs from the first line's
                        // channel, and the scan stops there.
                        foreach (LigneDeCommande l2 in listPhoto)
                        {
                            if (chNum == -1)
                                chNum = l2.Channel;
                            else if (chNum != l2.Channel)
                            {
                                areGenericChannels = true;
                                break;
                            }
                        }


                        if (areGenericChannels)
                        {
                            // The counting below treats each change of channel between consecutive
                            // lines as a new order, so it relies on this sort keeping the lines of
                            // one channel together.
                            listPhoto.Sort(CompareByChannel);

                            int tempChannel = -1;
                            int bestKioskOrderChannel = -1;
                            List<int> channeltQuant;
                            channeltQuant = new List<int>();

                            foreach (LigneDeCommande l2 in listPhoto)
                            {
                                if (l2.Channel != tempChannel)
                                {
                                    // nbOrder starts at 1 and grows at each channel change after
                                    // the first: channels 3, 3, 5, 7 give 3.
                                    if (tempChannel >= 0) ++nbOrder;
                                    tempChannel = l2.Channel;
                                }

                                //to identify the orders with the biggest number of 6x9 prints
                                if ((typeCommande == Zenrotix.TelriTia.ServiceClient.Service.Commande.TypeCommande.ADN) && (Properties.Settings.Default.PRINT_ORDER_BORDEREAU_CMD))
                                {
                                    // One service call per line. Only channels whose Largeur is
                                    // exactly 152 are totalled, and each consecutive run of the
                                    // same channel sums into one slot.
                                    Channel _Channel = _Service.GetChannel(demandeur, _Photographe.Id, l2.Channel);

                                    if (_Channel.Largeur == 152)
                                        if (l2.Channel != bestKioskOrderChannel)
                                        {
                                            channelIDList.Add(l2.Channel);
                                            channeltQuant.Add(l2.Quantite);
                                            bestKioskOrderChannel = l2.Channel;

                                        }
                                        else channeltQuant[channelIDList.Count - 1] += l2.Quantite;
                                }
                            }

                            //identification the order with the biggest number of 6x9 prints
                            if (channelIDList.Count > 0)
                            {
                                // A strict > keeps the first channel on ties: totals of 6 for
                                // channel 3 and 10 for channel 5 give biggestID 5, while 8 and 8
                                // keep channel 3.
                                for (int p = 0; p < channelIDList.Count; p++)
                                {
                                    if (channeltQuant[p] > biggestIDquantite)
                                    {
                                        biggestIDquantite = channeltQuant[p];
                                        biggestID = channelIDList[p];
                                    }
                                }
                            }
                        }

                        // Multiplies by the copy count: 3 channel groups with quantiteCommande 2
                        // give nbOrder 6, which only feeds the encoded header name.
                        if (quantiteCommande > 1)
                            nbOrder *= quantiteCommande;

                        // Folder path of the order being filled, reported in its PrintOrder when
                        // that order is written.
                        string lastDEST = "";

                        foreach (LigneDeCommande l2 in listPhoto)
                        {
                            string filePath = Path.GetFileName(l2.Image);
                            // A positive numeroChannel forces every line onto that channel, so the
                            // whole list forms one group unless the book flag changes.
                            int chEff = (numeroChannel > 0 ? numeroChannel : l2.Channel);

                            // USB pages named page0000.* or page9999.* count as book pages and are
                            // kept in an order separate from the neighbouring pages.
                            bool isBook = (typeCommande == Zenrotix.TelriTia.ServiceClient.Service.Commande.TypeCommande.USB) && (filePath.StartsWith("page0000.") || filePath.StartsWith("page9999."));

                            PrintOrder poi = new PrintOrder();

                            // A new order starts whenever the effective channel or the book flag
                            // changes from the previous line; for the first line channelSel is
                            // still -1.
                            if ((channelSel != chEff) || (scanBook != isBook))
                            {
                                //ecriture de la commande precedente

                                if (channelSel != -1)
                                {
                                    // PRT SET carries the copy count in four digits (2 becomes
                                    // "0002"). It is set only for double-sided orders that are not
                                    // book pages and whose complement type is not "CM".
                                    if (rectoVerso && !scanBook && complementType != "CM")
                                    {
                                        commande.MRK.Header.SetString("PRT SET", quantiteCommande.ToString("0000"));
                                    }

                                    // The previous order is written before the variable is
                                    // replaced, then recorded with the folder path held in
                                    // lastDEST.
                                    commande.Write();

                                    poi.LigneSel = l2;
                                    poi.OrderSel = commande;
                                    poi.OrderPath = lastDEST;
                                    poi.NomLaboratoire = (_AdressePhotographe != null ? _AdressePhotographe.Libelle : _Photographe.RaisonSociale);
                                    poi.TypeDeTarif = typeTarif;
                                    retour.Add(poi);
                                }

                                pageToBePrinted++;
                                channelSel = (numeroChannel > 0 ? numeroChannel : l2.Channel);
                                scanBook = isBook;

                                // When options are loaded and album or template is enabled, the
                                // number scan also covers the album folders.
                                string newOrderNat = GetNextOrderPathName(knaming, localePath, _OptionsChargees && (_Options.OptionAlbum || _Options.OptionTemplate));
                                // Priority is set only when the photographer has express
                                // explicitly on: High for an express command, Low otherwise. An
                                // unset or false flag builds the order without the express flag.
                                if (_Photographe.ExpressOn.HasValue)
                                {
                                    if (_Photographe.ExpressOn.Value)
                                    {
                                        commande = new Order(_Photographe.PhotTireuseType, basePathDossierOrdres, "o" + newOrderNat, chEff, null, true);
                                        if (cmdExpress)
                                        {
                                            commande.MRK.Header.Priority = "High";
                                        }
                                        else
                                        {
                                            commande.MRK.Header.Priority = "Low";
                                        }
                                    }
                                    else
                                    {
                                        commande = new Order(_Photographe.PhotTireuseType, basePathDossierOrdres, "o" + newOrderNat, chEff, null, false);
                                    }
                                }
                                else
                                {
                                    commande = new Order(_Photographe.PhotTireuseType, basePathDossierOrdres, "o" + newOrderNat, chEff, null, false);
                                }

                                //optional order to intercept for print via paper
                                if (((!B_isCommandeBordereau) && (typeCommande == Zenrotix.TelriTia.ServiceClient.Service.Commande.TypeCommande.ADN)) && (Properties.Settings.Default.PRINT_ORDER_BORDEREAU_CMD))
                                {
                                    // The slip is produced at most once per call, only for ADN
                                    // orders with PRINT_ORDER_BORDEREAU_CMD enabled, and only on
                                    // channels of width up to 152.
                                    Channel _Channel = _Service.GetChannel(demandeur, _Photographe.Id, chEff);

                                    // The slip image is named after the command number in ten
                                    // digits, e.g. 4521 gives Order0000004521.jpg inside
                                    // pathOrdres.
                                    string pathRetourBordereauIntercepts = Path.Combine(pathOrdres, "Order" + numeroCommande.ToString("0000000000") + ".jpg");
                                    if (_Channel.Largeur <= 152)
                                    {
                                        // This order gets the slip in three cases: all lines share
                                        // one channel; several channels exist but none is 152
                                        // wide; or this channel is the biggest 152-wide one.
                                        if (((!areGenericChannels) || (areGenericChannels && (channelIDList.Count == 0) && (biggestID == 0))) || ((areGenericChannels && (channelIDList.Count > 0)) && (_Channel.Numero == biggestID)))
                                        {
                                            PrintOrderImage poi2 = new PrintOrderImage(_Service, demandeur, _Translator, l2.CommandeId, newOrderNat);

                                            // If Init fails the flag stays false, so a later order
                                            // in the same call may still receive the slip.
                                            if (poi2.Init())
                                            {
                                                poi2.GenererPageOrder(l2.CommandeId, commande.Number, chEff, pathRetourBordereauIntercepts);
                                                // Added with one copy before any photo of the group,
                                                // so the slip is the first image of its order.
                                                commande.AddImage(pathRetourBordereauIntercepts, 1);
                                                B_isCommandeBordereau = true;
                                            }
                                        }
                                    }
                                }

                                lastDEST = Path.Combine(basePathDossierOrdres, ('o' + newOrderNat));
                                // Both the k and o variants are remembered for cleanup, although
                                // only the o folder name is passed to the new Order.
                                allTryToCreate.Add(Path.Combine(basePathDossierOrdres, ('k' + newOrderNat)));
                                allTryToCreate.Add(Path.Combine(basePathDossierOrdres, ('o' + newOrderNat)));

                                // The header name packs the command number, effective channel,
                                // order count, consumer name, local path, type and complement into
                                // one string.
                                encodeLocalePath = ProcessCommandHelper.EncodeData(numeroCommande, chEff, nbOrder, nomConsommateur, localePath, typeCommande, complementType);
                                commande.MRK.Header.Name = encodeLocalePath;
                            }

                            // A qtePrint of -1 skips the file. Double-sided orders use the command
                            // quantity for every page, USB and BORNE use it only for files ending
                            // in jpg, and other types use each line's own quantity.
                            int qtePrint = -1;
                            if (rectoVerso)
                            {
                                qtePrint = quantiteCommande;
                            }
                            else if (typeCommande == Zenrotix.TelriTia.ServiceClient.Service.Commande.TypeCommande.USB || typeCommande == Zenrotix.TelriTia.ServiceClient.Service.Commande.TypeCommande.BORNE)
                            {
                                // The match has no dot and ignores case, so a name such as
                                // photo.JPG counts.
                                if (filePath.EndsWith("jpg", StringComparison.OrdinalIgnoreCase))
                                    qtePrint = quantiteCommande;
                                else
                                    qtePrint = -1; // DO NOT PRINT WHEN NO JPG
                            }
                            else
                            {
                                qtePrint = l2.Quantite;
                            }

                            // A quantity of zero is still added as an image; only negative values
                            // skip the file.
                            if (qtePrint >= 0)
                            {
                                commande.AddImage(Path.Combine(pathOrdres, filePath), qtePrint);

                                string filePrt = Path.GetFileNameWithoutExtension(filePath);
                                // The label keeps at most 15 characters of the base name:
                                // holiday_photo_number_12 becomes holiday_photo_n.
                                if (filePrt.Length > 15) filePrt = filePrt.Substring(0, 15);
                                // The CVP1 text goes on the job just added. It shows the local
                                // path, or the command id of the first line when there is no local
                                // path.
                                if (localePath != null && localePath.Length > 0)
                                    (commande.MRK.Jobs[commande.MRK.Jobs.Count - 1]).SetString("PRT CVP1", "1 -STR \"" + localePath + " <" + filePrt + "> \"");
                                else
                                    (commande.MRK.Jobs[commande.MRK.Jobs.Count - 1]).SetString("PRT CVP1", "1 -STR \"" + cmdIdString + " <" + filePrt + "> \"");
                            }
                        }

                        // The last order is never written inside the loop, so it gets the same PRT
                        // SET rule and the write here.
                        if (rectoVerso && !scanBook && complementType != "CM")
                        {
                            commande.MRK.Header.SetString("PRT SET", quantiteCommande.ToString("0000"));
                        }

                        commande.Write();

                        PrintOrder poi1 = new PrintOrder();
                        // Records the final order against the last line of the list.
                        poi1.LigneSel = listPhoto[listPhoto.Count - 1];
                        poi1.OrderSel = commande;
                        poi1.OrderPath = lastDEST;
                        poi1.NomLaboratoire = (_AdressePhotographe != null ? _AdressePhotographe.Libelle : _Photographe.RaisonSociale);
                        poi1.TypeDeTarif = typeTarif;
                        retour.Add(poi1);
                    }
                    catch (Exception ex1)
                    {
                        // Cleanup is best effort: each failure to delete is ignored, so the
                        // original exception still reaches the caller.
                        try
                        {
                            if (Directory.Exists(basePathDossierOrdres))
                            {
                                foreach (string ss in allTryToCreate)
                                {
                                    if (Directory.Exists(ss))
                                    {
                                        try
                                        {
                                            Directory.Delete(ss, true);
                                        }
                                        catch { }
                                    }
                                }
                            }
                        }
                        catch { }
                        // Rethrows the same exception object once the folders this call created
                        // have been removed.
                        throw ex1;
                    }
                }
            }
            return retour;
        }

        #endregion

        #region Printer_Book

        /// <summary>
        /// Impression d'une commade
        /// Partie Printer_Book
        /// </summary>
        private void Printer_Book(int cmdId, List<PrintOrder> listPrintOrders)
        {
            try
            {
                // A blank or whitespace-only PRINTER setting becomes null before it is handed to
                // the slip printer.
                _OptionalPrinter = Settings.Default.PRINTER;
                _OptionalPrinter = (_OptionalPrinter != null && _OptionalPrinter.Trim() == "" ? null : _OptionalPrinter);

                PrintBordereauCommande pbc = new PrintBordereauCommande(_Service, _Demandeur, _Translator, Settings.Default.ORDER_MANAGER_CANAL_VISUALISATION_IMAGES_ALBUMS);
                pbc.Tirages = _ListTirage;

                // The album's photographer id selects the company name printed on the slip.
                CommandeAlbum ca = _Service.GetOrderAlbum(_Demandeur, cmdId, false);
                string raisonSocialeAlbum = GetRaisonSocialeParAlbum(ca.AlbumPhotographeId);
                pbc.ImprimerBonAlbum(raisonSocialeAlbum, ca, listPrintOrders, _OptionalPrinter);
            }
            catch (Exception ex)
            {
                // Callers receive a plain Exception that carries only the original message.
                throw new Exception(ex.Message);
            }
        }

        #endregion

        #region Printer_Template

        /// <summary>
        /// Impression d'une commade
        /// Partie Printer_Template
        /// </summary>
        private void Printer_Template(int cmdId, List<PrintOrder> listPrintOrders)
        {
            try
            {
                _OptionalPrinter = Settings.Default.PRINTER;
                _OptionalPrinter = (_OptionalPrinter != null && _OptionalPrinter.Trim() == "" ? null : _OptionalPrinter);

                PrintBordereauCommande pbc = new PrintBordereauCommande(_Service, _Demandeur, _Translator, Settings.Default.ORDER_MANAGER_CANAL_VISUALISATION_IMAGES_ALBUMS);
                pbc.Tirages = _ListTirage;

                // The company name is resolved from the template's TirageId.
                CommandeTemplate ct = _Service.GetOrderTemplate(_Demandeur, cmdId, false);
                string raisonSocialeTemplate = GetRaisonSocialeParTemplate(ct.TirageId);
                pbc.ImprimerBonTemplate(raisonSocialeTemplate, ct, listPrintOrders, _OptionalPrinter);
            }
            catch (Exception ex)
            {
                // As in Printer_Book, only the message of the original exception is passed on.
                throw new Exception(ex.Message);
            }
        }

        #endregion

        #region Printer_Tirage

        /// <summary>
        /// Impression d'une commade
        /// Partie Printer_Tirage
        /// </summary>
        private void Printer_Tirage(int cmdId, List<PrintOrder> listPrintOrders)
        {
            try
            {
                List<LigneDeCommande> ligneDeCommandes = new List<LigneDeCommande>(_Service.GetOrderLines(_Demandeur, cmdId));

                _OptionalPrinter = Settings.Default.PRINTER;
                _OptionalPrinter = (_OptionalPrinter != null && _OptionalPrinter.Trim() == "" ? null : _OptionalPrinter);

                PrintBordereauCommande pbc = new PrintBordereauCommande(_Service, _Demandeur, _Translator, Settings.Default.ORDER_MANAGER_CANAL_VISUALISATION_IMAGES_ALBUMS);
                pbc.Tirages = _ListTirage;

                Commande commande = _Service.GetOrder(_Demandeur, cmdId);
                // The tariff type and company name come from the first line's TirageId, so an
                // order with no lines fails here and surfaces as a plain Exception.
                Tarif.TypeTarif typeTarifTirage = GetTypeTarifTirage(ligneDeCommandes[0].TirageId);
                string raisonSocialeTirage = GetRaisonSocialeParTirage(ligneDeCommandes[0].TirageId);
                pbc.Imprimer(raisonSocialeTirage, typeTarifTirage, commande, ligneDeCommandes, listPrintOrders, _OptionalPrinter);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        #endregion

        #region Statut de commande

        /// <summary>
        /// Adds an entry with an empty album status when the id is missing, otherwise overwrites
        /// only the base status; always returns true.
        /// </summary>
        private bool SetStatutCommande(SortedList<int, CmdStatuts> statutsCommande, int idCmd, string statut)
        {

            // Locking on the list instance serialises every thread that also locks this same list.
            lock(statutsCommande) {
                if (statutsCommande.ContainsKey(idCmd))
                {
                    statutsCommande[idCmd].statutCmdBase = statut;
                }
                else
                {
                    statutsCommande.Add(idCmd, new CmdStatuts(statut, ""));
                }
            }
            return true;
        }

        /// <summary>
        /// Mirror of SetStatutCommande: a missing entry gets an empty base status, otherwise only
        /// the album status changes.
        /// </summary>
        private bool SetStatutCommandeAlbum(SortedList<int, CmdStatuts> statutsCommande, int idCmd, string statut)
        {

            lock (statutsCommande)
            {
                if (statutsCommande.ContainsKey(idCmd))
                {
                    statutsCommande[idCmd].statutCmdAlbum = statut;
                }
                else
                {
                    statutsCommande.Add(idCmd, new CmdStatuts("", statut));
                }
            }
            return true;
        }

        private string GetStatutCommande(SortedList<int, CmdStatuts> statutsCommande, int idCmd)
        {
            // Lookup in the cache only: returns null when the id is unknown.
            return GetStatutCommande(statutsCommande, idCmd, false);
        }

        private string GetStatutCommande(SortedList<int, CmdStatuts> statutsCommande, int idCmd, bool chargementWebServiceSiManquant)
        {
            // Returns the cached base status, or null when the id is absent and loading is off.
            // With loading on, it asks the service and caches both codes when the first one is
            // non-empty.
            string retour = "";

            lock(statutsCommande) {
                if (statutsCommande.ContainsKey(idCmd))
                {
                    retour = statutsCommande[idCmd].statutCmdBase;
                }
                else
                {
                    retour = null;
                    if (chargementWebServiceSiManquant)
                    {
                        // The lock is held during this service call, so other threads using the
                        // list wait. rep[0] is the base code; rep[1] is the album code when
                        // present, else empty.
                        string[] rep = _Service.GetOrderStatus(_Demandeur, idCmd);
                        if (rep != null && rep.Length >= 1 && rep[0] != "")
                        {
                            string codeCmd = rep[0];
                            string codeCmdA = (rep.Length >= 2 ? rep[1] : "");
                            statutsCommande.Add(idCmd, new CmdStatuts(codeCmd, codeCmdA));
                            retour = codeCmd;
                        }
                    }
                }
            }
            return retour;
        }

        private string GetStatutCommandeAlbum(SortedList<int, CmdStatuts> statutsCommande, int idCmd)
        {
            // Lookup in the cache only: returns null when the id is unknown.
            return GetStatutCommandeAlbum(statutsCommande, idCmd, false);
        }

        private string GetStatutCommandeAlbum(SortedList<int, CmdStatuts> statutsCommande, int idCmd, bool chargementWebServiceSiManquant)
        {
            // Same lookup as GetStatutCommande but returns the album code; a freshly loaded entry
            // without a second code gives "" rather than null.
            string retour = "";

            lock (statutsCommande)
            {
                if (statutsCommande.ContainsKey(idCmd))
                {
                    retour = statutsCommande[idCmd].statutCmdAlbum;
                }
                else
                {
                    retour = null;
                    if (chargementWebServiceSiManquant)
                    {
                        string[] rep = _Service.GetOrderStatus(_Demandeur, idCmd);
                        if (rep != null && rep.Length >= 1 && rep[0] != "")
                        {
                            string codeCmd = rep[0];
                            string codeCmdA = (rep.Length >= 2 ? rep[1] : "");
                            statutsCommande.Add(idCmd, new CmdStatuts(codeCmd, codeCmdA));
                            retour = codeCmdA;
                        }
                    }
                }
            }
            return retour;
        }

        private bool DeleteStatutCommande(SortedList<int, CmdStatuts> statutsCommande, int idCmd)
        {
            // True only when an entry was actually removed; an unknown id leaves the list
            // unchanged.
            bool retour = false;

            lock (statutsCommande)
            {
                if (statutsCommande.ContainsKey(idCmd))
                {
                    statutsCommande.Remove(idCmd);
                    retour = true;
                }
            }
            return retour;
        }
        #endregion

        #region Surveillances

        private void PostTraitement()
        {
            // Shows the KO image on the service button when both exist, re-enables the log
            // checkbox, then empties the working folder under TEMP_DIR if it exists.
            if (_ToolStripButtonService != null && _ToolStripButtonKo != null)
                _ToolStripButtonService.Image = _ToolStripButtonKo;
            chkEnregistrerDansLog.Enabled = true;
            string tempWFDir = Path.Combine(Settings.Default.TEMP_DIR, _WORKING_FILES_DIRECTORY);
            if (Directory.Exists(tempWFDir))
                ClearTempDirectory(tempWFDir);
        }

        private string CalculStatutOrder(int id, string dir)
        {
            // Only the immediate subfolders of dir are examined, by the first character of their
            // names; the prefixes are case-sensitive.
            string[] l = Directory.GetDirectories(dir);
            bool eZenrotix = false;
            bool oZenrotix = false;
            bool kALVIRIO = false;
            foreach (string kp in l)
            {
                if (Path.GetFileName(kp).StartsWith("k"))
                    kALVIRIO = true;
                if (Path.GetFileName(kp).StartsWith("o"))
                    oZenrotix = true;
                if (Path.GetFileName(kp).StartsWith("e"))
                    eZenrotix = true;
            }

            // Any k folder gives null. Otherwise, o without e gives CRO, o with e gives ECT, e
            // alone gives TIT, and no matching folder gives null.
            if (kALVIRIO)
                return null;

            if (oZenrotix && !eZenrotix)
                return "CRO";
            else if (oZenrotix)
                if (eZenrotix) return "ECT";
            if (!oZenrotix)
                if (eZenrotix) return "TIT";
            return null;
        }
        private string CalculStatutOrder(int cmdId, List<ProcessCommandInfo> orders)
        {
            // Same rules as the folder-scanning overload, applied to the file name of each
            // ProcessCommandInfo.Path.
            bool eZenrotix = false;
            bool oZenrotix = false;
            bool kALVIRIO = false;
            foreach (ProcessCommandInfo pci in orders)
            {
                string kp = pci.Path;
                if (Path.GetFileName(kp).StartsWith("k"))
                    kALVIRIO = true;
                if (Path.GetFileName(kp).StartsWith("o"))
                    oZenrotix = true;
                if (Path.GetFileName(kp).StartsWith("e"))
                    eZenrotix = true;
            }
            if (kALVIRIO)
                return null;

            if (oZenrotix && !eZenrotix)
                return "CRO";
            else if (oZenrotix)
                if (eZenrotix) return "ECT";
            if (!oZenrotix)
                if (eZenrotix) return "TIT";
            return null;
        }
        #endregion

        public bool Start()
        {

            // Invokes the start-button handler with null sender and arguments; the result is
            // always true.
            btnDemarrer_Click(null, null);
            return true;
        }
        public bool Stop()
        {
            // Stops without asking the user for confirmation.
            return Stop(false);
        }
        public bool Stop(bool demandeUtilisateur)
        {
            // Answering No leaves every worker running and still returns true.
            if (demandeUtilisateur)
            {
                DialogResult dr = MessageBox.Show(_Translator.GetTranslation("FrmProcessCommand.Message.InfoConfirmationArretRapatriement"), _Translator.GetTranslation("FrmProcessCommand.Message.TitreConfirmationArretRapatriement"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dr == DialogResult.No)
                    return true;
            }

            try
            {
                // Each worker is cancelled in its own try block so a failure on one does not skip
                // the others; CancelAsync only requests cancellation and does not wait.
                if (bgwNettoyageServeurFTP.IsBusy)
                {
                    bgwNettoyageServeurFTP.CancelAsync();
                }
            }
            catch (Exception ex)
            {
                // Failures are queued as ServiceWebError messages and processed at once.
                AddMessageBase(new MessageThread(_Translator.GetTranslation("FrmProcessCommand.Message.ServiceWebError"), StatutMessage.ERROR, ex));
                ProcessMessageBase();
            }

            try
            {
                if (bgwSurveillanceBase.IsBusy)
                {
                    bgwSurveillanceBase.CancelAsync();
                }
            }
            catch (Exception ex)
            {
                AddMessageBase(new MessageThread(_Translator.GetTranslation("FrmProcessCommand.Message.ServiceWebError"), StatutMessage.ERROR, ex));
                ProcessMessageBase();
            }

            try
            {
                if (bgwSurveillanceBaseCmdToDownload.IsBusy)
                {
                    bgwSurveillanceBaseCmdToDownload.CancelAsync();
                }
            }
            catch (Exception ex)
            {
                AddMessageBase(new MessageThread(_Translator.GetTranslation("FrmProcessCommand.Message.ServiceWebError"), StatutMessage.ERROR, ex));
                ProcessMessageBase();
            }


            try
            {
                if (bgwSurveillanceTireuse.IsBusy)
                {
                    bgwSurveillanceTireuse.CancelAsync();
                }
            }
            catch (Exception ex)
            {
                AddMessageBase(new MessageThread(_Translator.GetTranslation("FrmProcessCommand.Message.ServiceWebError"), StatutMessage.ERROR, ex));
                ProcessMessageBase();
            }

            try
            {
                if (bgwSurveillanceFusionAlbum.IsBusy)
                {
                    bgwSurveillanceFusionAlbum.CancelAsync();
                }
            }
            catch (Exception ex)
            {
                AddMessageBase(new MessageThread(_Translator.GetTranslation("FrmProcessCommand.Message.ServiceWebError"), StatutMessage.ERROR, ex));
                ProcessMessageBase();
            }

            try
            {
                if (bgwSurveillanceBorne.IsBusy)
                {
                    bgwSurveillanceBorne.CancelAsync();
                }
            }
            catch (Exception ex)
            {
                AddMessageBase(new MessageThread(_Translator.GetTranslation("FrmProcessCommand.Message.ServiceWebError"), StatutMessage.ERROR, ex));
                ProcessMessageBase();
            }

            // Returns true whether or not any cancellation request failed.
            return true;

        }
        // next order aveugle fabrication
        public static string GetNextOrderPathName(KioskOrderNaming knaming, string cmdLocalPath, bool optionAlbum)
        {
            // Any enum value other than the two known ones throws.
            if (knaming==KioskOrderNaming.Classical)
                return GetNextOrderPathName_Classical(optionAlbum);
            else if (knaming == KioskOrderNaming.PrinterOrder)
                return GetNextOrderPathName_PrinterOrder(cmdLocalPath,optionAlbum);
            throw new Exception("Internal error: GetNextOrderPathName");
        }

        private static string GetNextOrderPathName_Classical(bool optionAlbum)
        {
            // allOrderPath holds the roots to search and allPath every order folder found. sl maps
            // each parsed number to the first folder seen with it.
            List<string> allPath = new List<string>();
            List<string> allOrderPath = new List<string>();
            SortedList<int, string> sl = new SortedList<int, string>();

            // QSS_PATH is always searched, and each subfolder of the wait path is searched as a
            // root when that path is set and exists.
            allOrderPath.Add(Properties.Settings.Default.QSS_PATH);
            if ((!string.IsNullOrEmpty(Properties.Settings.Default.ORDER_MANAGER_WAIT_PATH))&&(Directory.Exists(Properties.Settings.Default.ORDER_MANAGER_WAIT_PATH)))
            {
                allOrderPath.AddRange(Directory.GetDirectories(Properties.Settings.Default.ORDER_MANAGER_WAIT_PATH));
            }
            // Verification sur les dossiers temporaires des Albums
            if (optionAlbum)
            {
                allOrderPath.Add(Properties.Settings.Default.ORDER_MANAGER_CMD_ALBUMS_NON_VALIDEES_PATH);
                // Only one of the two PJP folders is searched, chosen by
                // ORDER_MANAGER_EZ_CONTROLER.
                if (!Properties.Settings.Default.ORDER_MANAGER_EZ_CONTROLER)
                {
                    allOrderPath.Add(Properties.Settings.Default.ORDER_MANAGER_EZ_CONTROLER_PJP_MANUEL_PATH);
                }
                else
                {
                    allOrderPath.Add(Properties.Settings.Default.ORDER_MANAGER_EZ_CONTROLER_PJP_AUTO_PATH);
                }
                allOrderPath.Add(Properties.Settings.Default.ORDER_MANAGER_CMD_ALBUMS_FUSION_PATH);
                allOrderPath.Add(Properties.Settings.Default.ORDER_MANAGER_CMD_ALBUMS_PATH);
            }

            foreach (String pp in allOrderPath)
            {
                if (Directory.Exists(pp))
                {
                    // The pattern ?00* matches any first character followed by two zeros, e.g.
                    // o0001234 or k0001234.
                    string[] allpp = Directory.GetDirectories(pp, "?00*");
                    allPath.AddRange(allpp);
                }
            }

            int min = 99999;
            // Starting from _LastOrderNum keeps numbers rising within the process even after
            // folders have been moved away.
            int max = Math.Max(_LastOrderNum, 0);
            int temp = -1;


            foreach (String s in allPath)
            {
                try
                {
                    string rootDir = Path.GetFileName(s);
                    int ndir = -1;

                    // Names of 7 characters or fewer are skipped.
                    if ((rootDir.Length <= 7))
                        continue;
                    else
                    {
                        int q;
                        // Finds the first digit, stopping at the last character, and parses the
                        // rest of the name from there: o0001234 gives 1234. A non-numeric tail
                        // throws, and the catch logs it and skips that folder.
                        for (q = 0; !Char.IsDigit(rootDir[q]) && q < rootDir.Length - 1; q++) ;
                        if (char.IsDigit(rootDir[q]))
                            ndir = Convert.ToInt32(rootDir.Substring(q));
                        else
                        {
                            Console.WriteLine("Directory : " + rootDir + " in " + Path.GetDirectoryName(s) + " is not an order path ! ");
                            continue;
                        }
                    }
                    if (!sl.ContainsKey(ndir))
                        sl.Add(ndir, s);

                    if (min > ndir)
                        min = ndir;
                    if (max < ndir)
                        max = ndir;
                }
                catch (Exception toto)
                {
                    Console.WriteLine(" FrmProcessCommand : GetNextOrderPathName : Exception : " + toto.Message + " - " + toto.StackTrace);
                }
            }
            if (_LastOrderNum > 0 && _LastOrderNum > max) max = _LastOrderNum;
            // The next number is one above the highest seen: a highest of 1233 gives 1234.
            temp = max + 1;
            // Past 65000, scans upward from _LastOrderNum (or from 1) for a number not already
            // taken, and throws once the scan passes 65000.
            if (temp > 65000)
            {
                int candidate = 1;
                if (_LastOrderNum > 0 && _LastOrderNum < 65000)
                    candidate = _LastOrderNum;
                while (sl.Keys.Contains(candidate)) candidate++;
                if (candidate > 65000)
                {
                    throw new Exception("No more order number available !!");
                }
            }
            // Stored in the static field before returning, so the next call in this process starts
            // above it; the result has seven digits, e.g. 1234 gives 0001234.
            _LastOrderNum = temp;
            return _LastOrderNum.ToString("0000000");
        }
        private static bool orderExists(List<string> basePath, string sorder) // sorder : 7 car number
        {
            // The 7-character number is used as a wildcard pattern across all the given roots.
            return dirExists(basePath, sorder);
        }

        private static bool dirExists(List<string> basePath, string searchPattern)
        {
            // Roots that do not exist are skipped; returns true at the first root holding a
            // matching subfolder.
            foreach (string dp in basePath)
            {
                if (Directory.Exists(dp))
                {
                    var l = Directory.GetDirectories(dp, searchPattern);
                    if (l.Length > 0)
                        return true;
                }
            }
            return false;
        }
        private static string orderNameMake(string sorder, int cChannel)
        {
            // Needs an 8-character name starting with 'o'. Keeps characters 1-2, inserts the
            // channel in two digits and keeps characters 5-7: o1234567 with channel 9 gives
            // 1209567, and a channel of 100 or more makes the result longer.
            if (sorder.Length != 8 || sorder[0] != 'o')
                throw new Exception("orderNameMake : internal pb");
            return sorder.Substring(1, 2) + cChannel.ToString("00") + sorder.Substring(5, 3);

        }
    }
}
