/*
 * Runs a background watch loop that scans order folders on disk, works out each order's status,
 * sends changed statuses to the web service and moves the folders once an order reaches a final
 * state. The worker thread keeps a status cache keyed by order number, seeded from the worker
 * argument, and skips service calls when a computed status matches the cached one. Each pass has
 * two phases, general order folders and then album and template folders, followed by a cancellable
 * wait. The worker queues messages through AddMessageTireuse and calls ReportProgress(0), which
 * makes the ProgressChanged handler write the queued messages to the board and the log.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using log4net;

using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.Tools;

namespace NorroVel
{
    public partial class FrmProcessCommand : Form
    {

        #region bgwSurveillanceTireuse

        /// <summary>
        /// Worker body; it loops until CancelAsync is requested. The status cache and the album
        /// date map live only for this run, and each pass reads and updates them.
        /// </summary>
        private void bgwSurveillanceTireuse_DoWork(object sender, DoWorkEventArgs e)
        {
            // Status cache keyed by order number. It starts empty when the worker argument is null
            // or of another type.
            SortedList<int, CmdStatuts> LstDernierStatutDConnusEtFixes = new SortedList<int, CmdStatuts>();
            if ((e.Argument != null) && (e.Argument is SortedList<int, CmdStatuts>))
            {
                // The 'as' cast keeps the caller's list reference, so every SetStatutCommande and
                // DeleteStatutCommande below changes the object that was passed to RunWorkerAsync.
                LstDernierStatutDConnusEtFixes = e.Argument as SortedList<int, CmdStatuts>;
            }
            // True only during the first pass; it is cleared after both phases. It widens the scan
            // of finished orders and is passed to every status lookup.
            bool FirstEntree = true;
            // Maps a validated album folder path to the last write time seen on the previous pass.
            // A folder is moved only when that time is unchanged between two passes.
            SortedList<string, DateTime> LstDateDernierModifAlbumChargeesParNumCommande = new SortedList<string, DateTime>();

            while (!bgwSurveillanceTireuse.CancellationPending)
            {
                // Vérification du statut commande


                #region Vidage des dossiers commandes a sorties triees

                if ( ! NorroVel.Properties.Settings.Default.ORDER_MANAGER_MERGE_ONLY)
                {
                    // Candidate folders for this pass: current orders under QSS_PATH, subfolders
                    // of finished orders, and album folders when that option is on.
                    List<string> LstDossiersCommandesATrier = new List<string>();

                    // dossiers racine
                    string[] DosCmdCourantes = Directory.GetDirectories(NorroVel.Properties.Settings.Default.QSS_PATH);
                    // Top-level folders of QSS_PATH are always candidates, whatever their cached
                    // status.
                    LstDossiersCommandesATrier.AddRange(DosCmdCourantes);

                    // sous dossiers des dossiers de commandes terminees
                    string[] DossiersCommandesTerminees = Directory.GetDirectories(NorroVel.Properties.Settings.Default.ORDER_MANAGER_CMD_TIREES_PATH);
                    // Each folder under the printed-orders path stands for one order. Its
                    // subfolders become candidates only when the test below passes.
                    foreach (string ResP in DossiersCommandesTerminees)
                    {
                        // Stays false when the folder has no readable info or its order number is
                        // zero or less, so such folders are never rescanned.
                        bool IntegrerLeContenuDuDossierDansLaListe = false;
                        ProcessCommandInfo ProCmdInfoDeP = ProcessCommandHelper.GetMRKInfo(ResP);
                        if ((ProCmdInfoDeP != null) && (ProCmdInfoDeP.NumeroCommande > 0))
                        {
                            // On the first pass every finished order with a valid number is
                            // rescanned. Later passes rescan only orders that GetStatutCommande
                            // still reports a status for.
                            if (FirstEntree)
                            {
                                // premiere entree, on prend tout
                                IntegrerLeContenuDuDossierDansLaListe = true; 
                            }

                            else
                            {

                                // A non-null status means the order is still tracked in the cache.
                                // Orders removed by DeleteStatutCommande after being moved stop
                                // being rescanned here.
                                string UltStatutConnuC = GetStatutCommande(LstDernierStatutDConnusEtFixes, ProCmdInfoDeP.NumeroCommande, FirstEntree);
                                if (UltStatutConnuC != null)
                                {
                                    // le statut est enregistré
                                    IntegrerLeContenuDuDossierDansLaListe = true; 
                                }
                            }
                        }
                        if (IntegrerLeContenuDuDossierDansLaListe)
                        {
                            // integration dans la liste
                            string[] SousDossiersCommandeTerminee = Directory.GetDirectories(ResP);
                            LstDossiersCommandesATrier.AddRange(SousDossiersCommandeTerminee);
                        }
                    }
                    // Album folders are added only when options are loaded, album or template
                    // handling is on, and the folder exists.
                    if (_OptionsChargees)
                    {
                        if (_Options.OptionAlbum || _Options.OptionTemplate)
                        {
                            if (Directory.Exists(NorroVel.Properties.Settings.Default.ORDER_MANAGER_CMD_ALBUMS_PATH))
                            {
                                string[] CmdAlteredAlbums = Directory.GetDirectories(NorroVel.Properties.Settings.Default.ORDER_MANAGER_CMD_ALBUMS_PATH);
                                LstDossiersCommandesATrier.AddRange(CmdAlteredAlbums);
                            }
                        }
                    }


                    // Groups folders by order number. SortedList processes orders in ascending
                    // number. Example: folders A and B for order 12 and C for order 7 give 7 → [C]
                    // and 12 → [A, B].
                    SortedList<int, List<ProcessCommandInfo>> LstDossiersCommandesATrierRegroupesParNumCommande = new SortedList<int, List<ProcessCommandInfo>>();
                    foreach (string CheminDossierActuel in LstDossiersCommandesATrier)
                    {
                        // Cancellation is checked for each folder, so a large scan stops promptly.
                        // Orders grouped so far are still handled by the next loop unless it also
                        // sees cancellation.
                        if (bgwSurveillanceTireuse.CancellationPending)
                        {
                            break;
                        }
                        // Reads the order info for the folder. Folders where this returns null are
                        // left out of the grouping.
                        ProcessCommandInfo ResProCmdInfo = ProcessCommandHelper.GetMRKInfo(CheminDossierActuel);
                        if (ResProCmdInfo != null)
                        {
                            // A second folder for the same order joins the existing list instead
                            // of starting a new group.
                            if (LstDossiersCommandesATrierRegroupesParNumCommande.ContainsKey(ResProCmdInfo.NumeroCommande))
                            {
                                LstDossiersCommandesATrierRegroupesParNumCommande[ResProCmdInfo.NumeroCommande].Add(ResProCmdInfo);
                            }
                            else
                            {
                                List<ProcessCommandInfo> NvLstDossiers = new List<ProcessCommandInfo>();
                                NvLstDossiers.Add(ResProCmdInfo);
                                LstDossiersCommandesATrierRegroupesParNumCommande.Add(ResProCmdInfo.NumeroCommande, NvLstDossiers);
                            }
                        }
                    }

                    // The keys are not changed inside this loop, so it is safe to enumerate them
                    // while reading the lists.
                    foreach (int NumCmdC in LstDossiersCommandesATrierRegroupesParNumCommande.Keys)
                    {
                        if (bgwSurveillanceTireuse.CancellationPending)
                        {
                            break;
                        }
                        List<ProcessCommandInfo> LstPCIDeLaCmdC = LstDossiersCommandesATrierRegroupesParNumCommande[NumCmdC];

                        // Ten-digit zero-padded order label used in messages. Example: 1234 gives
                        // "0001234" with three more leading zeros, i.e. "0000001234".
                        string NumCmdStr = NumCmdC.ToString("0000000000");

                        // The try wraps one order. An exception is logged at the catch below, and
                        // processing moves on to the next order number.
                        try
                        {
                            bool CommandeExiste = true;
                            // The status is derived from all folders of the order together. A null
                            // result means nothing is updated and nothing is moved for this order.
                            string StatutCalcule = CalculStatutOrder(NumCmdC, LstPCIDeLaCmdC);
                            // The previously stored status for comparison. When both are equal, no
                            // web service call is made.
                            string DernStatutConnu = GetStatutCommande(LstDernierStatutDConnusEtFixes, NumCmdC, FirstEntree);
                            if (StatutCalcule != null)
                            {
                                // Service calls happen only for an unknown or changed status,
                                // which keeps calls per pass limited to orders whose folders
                                // changed state.
                                if ((DernStatutConnu == null) || ((DernStatutConnu != null) && (StatutCalcule != DernStatutConnu)))
                                {
                                    // Statut inconnu ou statut ayant changé depuis la lecture du dossier 
                                    // on met a jour chez le client
                                    // on met a jour dans la liste des derniers statuts connus

                                    if ( ! ConnectToService())
                                    {
                                        // The connection failure is reported with the order label
                                        // that was being handled when it happened.
                                        AddMessageTireuse(new MessageThread(
                                            _Translator.GetTranslation("FrmProcessCommand.Message.ConnexionAuServiceWebPerdue"),
                                            StatutMessage.ERROR, null,
                                            NumCmdStr, false));
                                        // Flushes the queued message to the board before leaving
                                        // the loop.
                                        bgwSurveillanceTireuse.ReportProgress(0);                                        
                                        // Leaves the whole per-order loop, so the remaining orders
                                        // wait for the next pass. The album phase below still
                                        // runs.
                                        break;
                                    }
                                    // The existence check decides between updating the status and
                                    // archiving the folders.
                                    CommandeExiste = _Service.IsOrderExist(_Demandeur, NumCmdC);

                                    if (CommandeExiste)
                                    {

                                        // On a false result, the cache keeps the old value, so the
                                        // same change is attempted again on the next pass.
                                        bool ValRetWsMajStatutCmd = _Service.ModifyOrderStatus(_Demandeur, NumCmdC, StatutCalcule);
                                        if ( ! ValRetWsMajStatutCmd)
                                        {
                                            AddMessageTireuse(new MessageThread(
                                                _Translator.GetTranslation("FrmProcessCommand.Message.ErreurMiseAJourStatutCommande"),
                                                StatutMessage.ERROR, null,
                                                NumCmdStr, false));
                                            bgwSurveillanceTireuse.ReportProgress(0);
                                        }

                                        else
                                        {

                                            // on met a jour le de la commande en memoire
                                            SetStatutCommande(LstDernierStatutDConnusEtFixes, NumCmdC, StatutCalcule);

                                            // The cache is updated before this message, and only
                                            // after the service accepted the new status.
                                            AddMessageTireuse(new MessageThread(
                                                _Translator.GetTranslation("FrmProcessCommand.Message.MiseAJourStatutCommande"),
                                                StatutMessage.INFO, null,
                                                NumCmdStr, true));
                                            bgwSurveillanceTireuse.ReportProgress(0);

                                            // For status "TIT", every folder of the order is
                                            // regrouped under the printed-orders path, built from
                                            // the first folder's client name and locale path.
                                            if (StatutCalcule == "TIT")
                                            {
                                                // La commande est Tirée
                                                // on déplace le dossier dans le dossier des commandes tirées
                                                string ChemRelCommandeAImprimer = ProcessCommandHelper.GetPrintedCommandPath(LstPCIDeLaCmdC[0].NomClient, LstPCIDeLaCmdC[0].LocalePath, NumCmdC);
                                                // Absolute destination, which is the printed-orders
                                                // root plus the relative path returned by
                                                // GetPrintedCommandPath.
                                                string ChemCpltNvDossCommande = Path.Combine(NorroVel.Properties.Settings.Default.ORDER_MANAGER_CMD_TIREES_PATH, ChemRelCommandeAImprimer);

                                                //   on crée l'arborescence des dossiers
                                                if (!Directory.Exists(ChemCpltNvDossCommande))
                                                {
                                                    // Creates any missing parent levels of the
                                                    // destination in one call.
                                                    Directory.CreateDirectory(ChemCpltNvDossCommande);
                                                }

                                                //   on déplace les dossiers concernés dans cette arborescence
                                                foreach (ProcessCommandInfo ListPciC in LstPCIDeLaCmdC)
                                                {
                                                    // Each folder keeps its own name inside the
                                                    // destination.
                                                    string CheminCompletDestOrigin = Path.Combine(ChemCpltNvDossCommande, Path.GetFileName(ListPciC.Path));
                                                    // Case-insensitive comparison skips a folder that is
                                                    // already in place, such as a subfolder picked up
                                                    // from the printed-orders tree itself.
                                                    if (ListPciC.Path.ToUpper() != CheminCompletDestOrigin.ToUpper())
                                                    {
                                                        // Moves each folder that is not already at its
                                                        // destination.
                                                        MoveDirectory(ListPciC.Path, CheminCompletDestOrigin);
                                                    }
                                                }

                                                // on vérifie si le mail d'envoi est déjà passé par là.
                                                // sinon on créé le flag WaitingMails
                                                try
                                                {
                                                    // Checks with the service for a mail job waiting on
                                                    // this order with status "TIT".
                                                    bool KlikMiniBarExists = _Service.MailJobIsWaitingForNorroVel(_Demandeur, NumCmdC,"TIT");
                                                    if (KlikMiniBarExists)
                                                    {
                                                        // The lock file is written into the new
                                                        // printed-order folder only when the service reports
                                                        // a waiting job.
                                                        CreateMailLockFile(ChemCpltNvDossCommande, NumCmdC);
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    // A failure here is only logged; the cache removal
                                                    // and the final message below still run.
                                                    AddMessageTireuse(new MessageThread(
                                                                        _Translator.GetTranslation("FrmProcessCommand.Message.ErreurTraitementCommande"),
                                                                        StatutMessage.ERROR, ex, NumCmdStr));
                                                }


                                                DeleteStatutCommande(LstDernierStatutDConnusEtFixes, NumCmdC);
                                                // The success message for the moved order is queued
                                                // once the folders are in place.
                                                AddMessageTireuse(new MessageThread(
                                                    _Translator.GetTranslation("FrmProcessCommand.Message.CommandeTiree"),
                                                    StatutMessage.INFO, null,
                                                    NumCmdStr,true));
                                                // This call also flushes any mail-check error queued
                                                // above.
                                                bgwSurveillanceTireuse.ReportProgress(0);

                                            }
                                        }
                                    }

                                    else
                                    {
                                        // le numero de commande est plus connu du service web
                                        // on met le dossier dans le dossier des archives                                         
                                        string ChemRelCommandeAImprimer = ProcessCommandHelper.GetPrintedCommandPath(LstPCIDeLaCmdC[0].NomClient, LstPCIDeLaCmdC[0].LocalePath, NumCmdC);
                                        // Archive destination, built the same way as the printed
                                        // one but under the archive root. Here every folder is
                                        // moved with no same-path check.
                                        string ChemCpltNvDossCommande = Path.Combine(NorroVel.Properties.Settings.Default.ORDER_MANAGER_ARCH_PATH, ChemRelCommandeAImprimer);


                                        //   on crée l'arborescence des dossiers
                                        if (!Directory.Exists(ChemCpltNvDossCommande))
                                        {
                                            // Creates the archive path and its parents when they
                                            // are missing.
                                            Directory.CreateDirectory(ChemCpltNvDossCommande);
                                        }

                                        //   on déplace les dossiers concernés dans cette arborescence
                                        foreach (ProcessCommandInfo ListPciC in LstPCIDeLaCmdC)
                                        {
                                            // Each folder keeps its name under the archive path.
                                            MoveDirectory (ListPciC.Path, 
                                                Path.Combine(ChemCpltNvDossCommande, Path.GetFileName(ListPciC.Path)));
                                        }

                                        // Logged as a warning rather than an error.
                                        AddMessageTireuse(new MessageThread(
                                            _Translator.GetTranslation("FrmProcessCommand.Message.CommandeNExistePlus"),
                                            StatutMessage.WARN, null,
                                            NumCmdStr, true));
                                        // Flushes the warning to the board and the log.
                                        bgwSurveillanceTireuse.ReportProgress(0);
                                    }
                                }

                            }
                        }
                        catch (Exception ex)
                        {
                            // Includes the exception and the order label; the loop goes on with
                            // the next order number.
                            AddMessageTireuse(new MessageThread(
                                _Translator.GetTranslation("FrmProcessCommand.Message.ErreurTraitementCommande"), 
                                StatutMessage.ERROR, ex, NumCmdStr));
                            // Flushes the error so it shows before the next order is handled.
                            bgwSurveillanceTireuse.ReportProgress(0);
                        }
                    }
                }
                #endregion

                #region Automatisation de l'albums Controler


                #region Gestion des changements de statut des commandes albums et template

                // The album and template phase runs even in merge-only mode, but only when options
                // are loaded and album or template handling is on.
                if (_OptionsChargees)
                {
                    if (_Options.OptionAlbum || _Options.OptionTemplate)
                    {

                        try
                        {
                            // Listing de toutes les commandes dans le dossier CMD_ALBUM_ALTERED
                            string[] DossiersEnCoursDAlbums;
                            // In merge-only mode no non-validated folders are read, so no order is
                            // queued for "NVAL" this pass.
                            if (NorroVel.Properties.Settings.Default.ORDER_MANAGER_MERGE_ONLY)
                            {
                                DossiersEnCoursDAlbums = new string[0];
                            }
                            else
                            {
                                // Non-validated album and template orders are listed from their
                                // own path.
                                DossiersEnCoursDAlbums = Directory.GetDirectories(NorroVel.Properties.Settings.Default.ORDER_MANAGER_CMD_ALBUMS_NON_VALIDEES_PATH);
                            }

                            // Listing de toutes les commandes dans le dossier COMMANDES PJP SOUS CONTROLE
                            string[] DossiersCommandesSousControle = Directory.GetDirectories(
                                NorroVel.Properties.Settings.Default.ORDER_MANAGER_EZ_CONTROLER ? NorroVel.Properties.Settings.Default.ORDER_MANAGER_EZ_CONTROLER_PJP_AUTO_PATH : NorroVel.Properties.Settings.Default.ORDER_MANAGER_EZ_CONTROLER_PJP_MANUEL_PATH);

                            // Listing de toutes les commandes validees dans le dossier COMMANDES VALIDEES
                            // (uniquement pour hitachi)
                            //
                            string[] DossiersCommandesValidees = new string[0];                            
                            // Validated folders are collected only when EZ_CONTROLER is set;
                            // otherwise the move loop further down has nothing to do.
                            List<string>LstDossiersCommandesValidees = new List<string>();
                            // With EZ_CONTROLER on, the newest folder for each order number under
                            // the destination path is kept.
                            if (NorroVel.Properties.Settings.Default.ORDER_MANAGER_EZ_CONTROLER)
                            {
                                // on liste toutes les commandes dans le dossier DEST qui ont bien une commande frereMRK (dossier d'avant correct sur le serveur)
                                string[] DestCmdCourantes = Directory.GetDirectories(NorroVel.Properties.Settings.Default.ORDER_MANAGER_EZ_CONTROLER_DEST_PATH);

                                // Parallel lists keyed by order number. They keep the newest write
                                // time and the matching path, so duplicates resolve to the most
                                // recent folder.
                                SortedList<int, DateTime> LstDateDesCmdIntegreesDansLeDossier = new SortedList<int, DateTime>();
                                SortedList<int, string> LstPathCmdIntegreesDansLeDossier = new SortedList<int, string>();

                                // Each destination folder is opened one level down to find the
                                // order subfolders inside it.
                                foreach (string CheminDossierActuel in DestCmdCourantes)
                                {
                                    // on remonte d'un niveau et on liste les sous dossiers de chacune de ces commandes
                                    // afin de déterminer si elles posent probleme ou non (doublons dans le dossier de destination, on prend la plus recente)
                                    string[] SousDossiersCommandeSuppposeTermines = Directory.GetDirectories(CheminDossierActuel);

                                    // Example: two subfolders for order 55, last written at 10:00
                                    // and 10:05, leave only the 10:05 path.
                                    foreach (string CheminDossierSousOrdre in SousDossiersCommandeSuppposeTermines)
                                    {
                                        // A number of zero or less means the folder name holds no
                                        // order number, and the folder is ignored.
                                        int NumeroCommandeDuDossier = ProcessCommandHelper.ExtractOrderNum(CheminDossierSousOrdre);
                                        if (NumeroCommandeDuDossier > 0)
                                        {
                                            // The write time decides which of several folders for
                                            // one order is kept.
                                            DateTime DateDernModifDuDossierP = GetDirectoryLastWriteTime(CheminDossierSousOrdre, false);                                                
                                            if (LstDateDesCmdIntegreesDansLeDossier.ContainsKey(NumeroCommandeDuDossier))
                                            {
                                                // A strictly newer time replaces both entries. On
                                                // equal times the first folder found stays.
                                                if (LstDateDesCmdIntegreesDansLeDossier[NumeroCommandeDuDossier] < DateDernModifDuDossierP)
                                    
                                                { 
                                                    LstDateDesCmdIntegreesDansLeDossier[NumeroCommandeDuDossier] = DateDernModifDuDossierP;
                                                    LstPathCmdIntegreesDansLeDossier[NumeroCommandeDuDossier] = CheminDossierSousOrdre;
                                                }
                                            }
                                            else
                                            {
                                                // The first folder found for an order fills both
                                                // lists.
                                                LstDateDesCmdIntegreesDansLeDossier.Add(NumeroCommandeDuDossier, DateDernModifDuDossierP);
                                                LstPathCmdIntegreesDansLeDossier.Add(NumeroCommandeDuDossier, CheminDossierSousOrdre);                                                
                                            }

                                        }
                                    }                                    
                                }
                                // Values come out in ascending order number because both lists are
                                // sorted by key.
                                LstDossiersCommandesValidees.AddRange(LstPathCmdIntegreesDansLeDossier.Values);

                            }

                            // The validated paths are turned into an array for the move loop
                            // further down.
                            DossiersCommandesValidees = LstDossiersCommandesValidees.ToArray();

                            // on récupère les numéros de commande des commandes qui ne sont pas sous controle mais validées dans le dossier tampon
                            SortedList<int, Zenrotix.TelriTia.ServiceClient.Service.Commande.TypeCommande> LstCommandesValideesRestantesRegroupeParNumCmd = new SortedList<int, Zenrotix.TelriTia.ServiceClient.Service.Commande.TypeCommande>();
                            // Pending album or template statuses. A status is added only once per
                            // order, so targets found in the non-validated folders take
                            // precedence.
                            SortedList<int, string> LstFutursStatutsDCommandes = new SortedList<int, string>();
                            List<int> LstCommandesNonValidees = new List<int>();
                            
                            // Non-validated folders are read first so their "NVAL" target wins
                            // over any controlled target for the same order.
                            foreach (string ChemDosActuel in DossiersEnCoursDAlbums)
                            {
                                // Stops reading non-validated folders once cancellation is
                                // requested.
                                if (bgwSurveillanceTireuse.CancellationPending)
                                {
                                    break;
                                }
                                // Folders without readable info or with an order number of zero or
                                // less are skipped.
                                ProcessCommandInfo PciActuellement = ProcessCommandHelper.GetMRKInfo(ChemDosActuel);
                                if ((PciActuellement != null) && (PciActuellement.NumeroCommande > 0))
                                {
                                        // il s'agit d'une commande album ou template à l'envers
                                        int NumCmdActuel = PciActuellement.NumeroCommande;

                                        // Templates with options are recorded with that type;
                                        // every other order is recorded as an album.
                                        if (PciActuellement.TypeCommande == Zenrotix.TelriTia.ServiceClient.Service.Commande.TypeCommande.TemplateAvecOption)
                                        {                                        
                                            if ( ! LstCommandesValideesRestantesRegroupeParNumCmd.ContainsKey(NumCmdActuel))
                                            {
                                                LstCommandesValideesRestantesRegroupeParNumCmd.Add(NumCmdActuel, Zenrotix.TelriTia.ServiceClient.Service.Commande.TypeCommande.TemplateAvecOption);
                                            }
                                        }

                                        else if (! LstCommandesValideesRestantesRegroupeParNumCmd.ContainsKey(NumCmdActuel))
                                        {
                                           LstCommandesValideesRestantesRegroupeParNumCmd.Add(NumCmdActuel, Zenrotix.TelriTia.ServiceClient.Service.Commande.TypeCommande.Album);
                                        }


                                        // Reads the album-side status from the cache. It is
                                        // separate from the general status read by
                                        // GetStatutCommande.
                                        string StatutActuelDOrder = GetStatutCommandeAlbum(LstDernierStatutDConnusEtFixes, NumCmdActuel, FirstEntree);

                                        
                                        // Every non-validated order is recorded, even when its
                                        // status is already "NVAL".
                                        LstCommandesNonValidees.Add(NumCmdActuel);
                                        // The order is queued only when its cached album status
                                        // differs from "NVAL". Example: "CAUTO" in the cache
                                        // queues "NVAL", while "NVAL" queues nothing.
                                        if ((StatutActuelDOrder != "NVAL") && (!LstFutursStatutsDCommandes.ContainsKey(NumCmdActuel)))
                                        {
                                            // Le statut est faux!
                                            LstFutursStatutsDCommandes.Add(NumCmdActuel, "NVAL");
                                        }
                                }
                            }

                            // on récupère les numéros de commande des commandes "validées" automatiquement ou manuellement par les PJP
                            foreach (string CheminDosComCtrl in DossiersCommandesSousControle)
                            {
                                // Stops reading controlled folders once cancellation is requested.
                                if (bgwSurveillanceTireuse.CancellationPending)
                                {
                                    break;
                                }

                                // Controlled folders go through the same info and order number
                                // checks as the non-validated ones.
                                ProcessCommandInfo PciActuellement = ProcessCommandHelper.GetMRKInfo(CheminDosComCtrl);
                                if ((PciActuellement != null) && (PciActuellement.NumeroCommande > 0))
                                {

                                    // il s'agit d'une commande album
                                    int NumCmdActuel = PciActuellement.NumeroCommande;

                                    // An order type is added only if the number was not already
                                    // seen in the non-validated folders.
                                    if (PciActuellement.TypeCommande == Zenrotix.TelriTia.ServiceClient.Service.Commande.TypeCommande.TemplateAvecOption)
                                    {
                                        if (!LstCommandesValideesRestantesRegroupeParNumCmd.ContainsKey(NumCmdActuel))
                                        {
                                            LstCommandesValideesRestantesRegroupeParNumCmd.Add(NumCmdActuel, Zenrotix.TelriTia.ServiceClient.Service.Commande.TypeCommande.TemplateAvecOption);
                                        }
                                    }

                                    else if (!LstCommandesValideesRestantesRegroupeParNumCmd.ContainsKey(NumCmdActuel))
                                    {
                                        LstCommandesValideesRestantesRegroupeParNumCmd.Add(NumCmdActuel, Zenrotix.TelriTia.ServiceClient.Service.Commande.TypeCommande.Album);
                                    }

                                    // Reads the cached album status to compare it with the status
                                    // expected for controlled orders.
                                    string StatutActuelDOrder = GetStatutCommandeAlbum(LstDernierStatutDConnusEtFixes, NumCmdActuel, FirstEntree);
                                    // The expected status follows the same setting that chose the
                                    // controlled path.
                                    string StatutAttendu = NorroVel.Properties.Settings.Default.ORDER_MANAGER_EZ_CONTROLER ? "CAUTO" : "CMANU";
                                    // The change is queued only if the status differs, nothing is
                                    // queued yet, and the order is not also non-validated.
                                    if ((StatutActuelDOrder != StatutAttendu) && (!LstFutursStatutsDCommandes.ContainsKey(NumCmdActuel)) && (!LstCommandesNonValidees.Contains(NumCmdActuel)))
                                    {
                                        LstFutursStatutsDCommandes.Add(NumCmdActuel, StatutAttendu);
                                    }
                                }
                            }

                            // on traite tous les changements de statut gestion albums et template
                            if ( ! bgwSurveillanceTireuse.CancellationPending)
                            {
                                // Ascending order numbers; each queued change leads to at least
                                // one service call.
                                foreach (int NumCmdC in LstFutursStatutsDCommandes.Keys)
                                {
                                    // Ten-digit zero-padded order label for the messages below.
                                    string NumCmdCStr = NumCmdC.ToString("0000000000");
                                    // The target album or template status queued for this order.
                                    string FutStatutDOrder = LstFutursStatutsDCommandes[NumCmdC];

                                    // mise a jour du statut chez le client                                    
                                    if (LstCommandesValideesRestantesRegroupeParNumCmd[NumCmdC] == Zenrotix.TelriTia.ServiceClient.Service.Commande.TypeCommande.Album)
                                    {
                                        // The result of the album and template calls is not read.
                                        // The cache below is updated once the call returns, and an
                                        // exception goes to the outer catch, ending this phase for
                                        // the pass.
                                        _Service.ModifyOrderAlbumStatus(_Demandeur, NumCmdC, FutStatutDOrder);
                                    }
                                    else
                                    {
                                        // Orders stored as TemplateAvecOption use the
                                        // template-specific service call.
                                        _Service.ModifyOrderTemplateStatus(_Demandeur, NumCmdC, FutStatutDOrder);
                                    }

                                    // mise a jour du statut de notre base de données en mémoire
                                    SetStatutCommandeAlbum(LstDernierStatutDConnusEtFixes, NumCmdC, FutStatutDOrder);

                                    // A message is queued for every album or template status sent.
                                    AddMessageTireuse(new MessageThread(
                                                    _Translator.GetTranslation("FrmProcessCommand.Message.MiseAJourStatutCommande"),
                                                    StatutMessage.INFO, null,
                                                    NumCmdCStr, true));
                                    // Flushes the album or template update message to the board
                                    // and the log.
                                    bgwSurveillanceTireuse.ReportProgress(0);

                                    // An order sent back to "NVAL" also has its general status set
                                    // to "RAT", unless the cache already holds "RAT".
                                    if (FutStatutDOrder == "NVAL")
                                    {

                                        // mise a jour du statut du projet qui doit donc être repassé à RAT
                                        string NvStatutProDac = GetStatutCommande(LstDernierStatutDConnusEtFixes,NumCmdC, FirstEntree);
                                        if (NvStatutProDac != "RAT")
                                        {
                                            string NvStatutProAttendu = "RAT";
                                            // Unlike the album call above, this result is checked.
                                            // The cache changes only when the service returns
                                            // true.
                                            bool ValRetWsRepasserEnRAT = _Service.ModifyOrderStatus(_Demandeur, NumCmdC, NvStatutProAttendu);
                                            if ( ! ValRetWsRepasserEnRAT)
                                            {
                                                // A refused "RAT" update is logged as an error with
                                                // the order label.
                                                AddMessageTireuse(new MessageThread(
                                                _Translator.GetTranslation("FrmProcessCommand.Message.ErreurMiseAJourStatutCommande"),
                                                StatutMessage.ERROR, null,
                                                NumCmdCStr, false));
                                                // Flushes the error to the board.
                                                bgwSurveillanceTireuse.ReportProgress(0);
                                            }

                                            else
                                            {
                                                // mise a jour du statut du projet en mémoire
                                                SetStatutCommande(LstDernierStatutDConnusEtFixes, NumCmdC, NvStatutProAttendu);
                                                // Reports the general status change to "RAT".
                                                AddMessageTireuse(new MessageThread(
                                                                _Translator.GetTranslation("FrmProcessCommand.Message.MiseAJourStatutCommande"),
                                                                StatutMessage.INFO, null,
                                                                NumCmdCStr, true));
                                                // Flushes the "RAT" update message to the board.
                                                bgwSurveillanceTireuse.ReportProgress(0);
                                                
                                            }
                                        }

                                    }
                                }                            
                            }


                            // on déplace toutes les validées vers les commandes sous controle
                            // uniquement pour les Hitachi!!
                            foreach (string CheminComplet in DossiersCommandesValidees)
                            {

                                // Stops moving validated folders once cancellation is requested.
                                if (bgwSurveillanceTireuse.CancellationPending)
                                {
                                    break;
                                }


                                // The order number of the validated folder, taken from its path,
                                // is used to find its controlled counterpart.
                                int NumCmdTraitement = ProcessCommandHelper.ExtractOrderNum(CheminComplet);

                                // Stays null when no controlled folder matches; the validated
                                // folder is then left alone this pass.
                                ProcessCommandInfo ResPciInfo = null;

                   
                                // On va chercher son dossier avant de déplacement complet
                                if (NumCmdTraitement > 0)
                                {
                                    // on liste tous les dossiers presents dans le dossier EN CONTROLE
                                    // et on retient celui qui a un numéro qui correspond au notre
                                    foreach (string CheminDACtrl in DossiersCommandesSousControle)
                                    {
                                        // Controlled folders are matched by the number in their
                                        // folder name. The first match wins.
                                        int NumCAv = ProcessCommandHelper.ExtractOrderNum(Path.GetFileName(CheminDACtrl));
                                        if (NumCAv == NumCmdTraitement)
                                        {
                                            // The matching controlled folder supplies the order
                                            // info and the MRK file copied later.
                                            ResPciInfo = ProcessCommandHelper.GetMRKInfo(CheminDACtrl);
                                            break;
                                        }
                                    }
                                }
                                

                                // A validated folder with no matching controlled folder, or with
                                // an invalid number, waits for a later pass.
                                if ((ResPciInfo != null) && (ResPciInfo.NumeroCommande > 0))
                                {
                                    
                                    // Ten-digit order label taken from the controlled folder's
                                    // info.
                                    string NumCmdStr = ResPciInfo.NumeroCommande.ToString("0000000000");

                                    // Set to true only when the folder's write time is unchanged
                                    // since the previous pass.
                                    bool ValRetourCopy = false;
                                    try
                                    {
                                        // on contrôle que ça n'a pas déjà été déplacé
                                        DateTime DateDernModifDuDossierP = GetDirectoryLastWriteTime(CheminComplet, true);
                                        if (LstDateDernierModifAlbumChargeesParNumCommande.ContainsKey(CheminComplet))
                                        {
                                            if (LstDateDernierModifAlbumChargeesParNumCommande[CheminComplet] == DateDernModifDuDossierP)
                                            {
                                                // Rien ne bouge : on a déjà traité ce dossier
                                                ValRetourCopy = true;
                                            }
                                            else
                                            {
                                                // mise a jour du fichier à surveiller
                                                LstDateDernierModifAlbumChargeesParNumCommande[CheminComplet] = DateDernModifDuDossierP;
                                            }
                                        }

                                        else
                                        {
                                            // ajout du dossier à la liste des surveillés
                                            LstDateDernierModifAlbumChargeesParNumCommande.Add(CheminComplet, DateDernModifDuDossierP);
                                        }

                                        // The move runs only for a folder whose write time did not
                                        // change between two passes.
                                        if (ValRetourCopy)
                                        {


                                            // On purge préalablement le dossier qui peut s'avérer avoir déjà des fichiers
                                            string CheminTempsComplet = NorroVel.Properties.Settings.Default.ORDER_MANAGER_EZ_CONTROLER_A_PURGER_PATH;
                                            // The temp folder is cleared only when the setting is
                                            // non-empty and the folder exists.
                                            if ((CheminTempsComplet != null) && (CheminTempsComplet != "")
                                                && (Directory.Exists(CheminTempsComplet)))
                                            {
                                                ClearTempDirectory(CheminTempsComplet);
                                            }
                                            
                                            

                                            // Example: order 1234 gives "#0001234" as the temp
                                            // name and "0001234" as the final name under the
                                            // fusion path. The final name appears only after the
                                            // MRK copy.
                                            string NouvCheminCmdAlbumTemp = Path.Combine(NorroVel.Properties.Settings.Default.ORDER_MANAGER_CMD_ALBUMS_FUSION_PATH, "#" + NumCmdTraitement.ToString("0000000"));
                                            string NouvCheminCmdAlbumFinal = Path.Combine(NorroVel.Properties.Settings.Default.ORDER_MANAGER_CMD_ALBUMS_FUSION_PATH, NumCmdTraitement.ToString("0000000"));


                                            // The validated folder is moved under the temp name
                                            // first.
                                            MoveDirectory(CheminComplet, NouvCheminCmdAlbumTemp);

                                            // on remet le MRK dans le dossier déplacé
                                            string[] LstMrk = Directory.GetFiles(ResPciInfo.Path, "*.MRK", SearchOption.AllDirectories);
                                            if (LstMrk.Length > 0)
                                            {
                                                // File.Copy without overwrite throws when the temp
                                                // folder already holds a file of that name; the
                                                // catch below reports it.
                                                File.Copy(LstMrk[0], Path.Combine(NouvCheminCmdAlbumTemp, Path.GetFileName(LstMrk[0])));
                                            }

                                            // on déplace le dossier temp dans l'instance réelle
                                            MoveDirectory (NouvCheminCmdAlbumTemp, NouvCheminCmdAlbumFinal);

                                            // on supprime cette commande dans la liste des commandes pjp sous contrôle (sinon elle est re-trouvée en boucle...)                                       
                                            string NomComToutElseRAZ = "?" + Path.GetFileName(ResPciInfo.Path).Substring(1);
                                            string[] DossComATrouver = Directory.GetDirectories(NorroVel.Properties.Settings.Default.ORDER_MANAGER_EZ_CONTROLER_PJP_AUTO_PATH, NomComToutElseRAZ);
                                            if (DossComATrouver.Length == 1)
                                            {
                                                // On le retire du dossier à atteindre
                                                Directory.Delete(DossComATrouver[0], true);
                                            }

                                            // On retire la trace du dossier du fichier mis en cache
                                            LstDateDernierModifAlbumChargeesParNumCommande.Remove(CheminComplet);

                                            // The message wording depends on whether the order is
                                            // a template with options or an album.
                                            if (ResPciInfo.TypeCommande == Zenrotix.TelriTia.ServiceClient.Service.Commande.TypeCommande.TemplateAvecOption)
                                            {
                                                AddMessageTireuse(new MessageThread(
                                                _Translator.GetTranslation("FrmProcessCommand.Message.DeplacementCommandeTemplateCorrigeeAutomatiquement"),
                                                StatutMessage.INFO,
                                                null,
                                                NumCmdStr, false));
                                            }
                                            else
                                            {
                                                AddMessageTireuse(new MessageThread(
                                                    _Translator.GetTranslation("FrmProcessCommand.Message.DeplacementCommandeAlbumCorrigeeAutomatiquement"),
                                                    StatutMessage.INFO,
                                                    null,
                                                    NumCmdStr, false));                                            
                                            }
                                            // One flush covers whichever of the two move messages
                                            // was queued.
                                            bgwSurveillanceTireuse.ReportProgress(0);
                                        }

                                    }
                                    catch (Exception ex)
                                    {
                                        // Errors for one validated folder are logged with its
                                        // order label; the loop continues with the next folder.
                                        AddMessageTireuse(new MessageThread(
                                                                _Translator.GetTranslation("FrmProcessCommand.Message.ErreurTraitementCommande"),
                                                                StatutMessage.ERROR, ex, NumCmdStr));
                                        // Flushes the folder error to the board.
                                        bgwSurveillanceTireuse.ReportProgress(0);
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any exception in this phase, including album and template service
                            // calls, ends the phase for this pass and goes on to the wait.
                            AddMessageTireuse(new MessageThread("bgwSurveillanceTireuse_DoWork : Albums : Exception ", StatutMessage.ERROR, ex, "", true));
                            bgwSurveillanceTireuse.ReportProgress(0); 
                        }

                    }
                }


                #endregion

                #endregion
                // Cleared only after both phases, so every lookup during the first pass receives
                // true.
                FirstEntree = false;

                #region attente

                // Waits in 250 ms steps, so cancellation is noticed within about a quarter second.
                // Example: a setting of 30 ends the wait once 30 whole seconds have passed. A
                // value of zero or less skips the wait.
                DateTime DateDebut = DateTime.Now;
                int StopAt = 0;
                while (StopAt < _Photographe.TempsAttenteSurveillanceCommandesTireuseSec && !bgwSurveillanceTireuse.CancellationPending)
                {
                    System.Threading.Thread.Sleep(250);
                    TimeSpan Delta = DateTime.Now.Subtract(DateDebut);
                    // Truncating to whole seconds means the wait lasts at least the full
                    // configured number of seconds.
                    StopAt = (int)(Delta.TotalMilliseconds / 1000);
                }
                #endregion

            }   
        }

        /// <summary>
        /// Raised by each ReportProgress(0) call. The percentage is not used; the handler drains
        /// every queued message.
        /// </summary>
        private void bgwSurveillanceTireuse_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The queue is filled from the worker thread, so reading and clearing are done under
            // the same list lock.
            lock (_LstMessageTireuse)
            {
                foreach (MessageThread Msg in _LstMessageTireuse)
                {
                    // Messages flagged FichierLogSeulement skip the board but can still go to the
                    // file log.
                    if (!Msg.FichierLogSeulement)
                    {
                        WriteMessageToBoard(Msg);
                    }
                    // Every message, including those shown on the board, is written to the file
                    // when logging to file is on.
                    if (_LogToFile)
                    {
                        Msg.WriteToFileLog();
                    }                  
                }
                // Cleared after all messages are written, so a message reported twice before one
                // flush is still shown only once.
                _LstMessageTireuse.Clear();
            }
        }


        /// <summary>
        /// Runs when the watch loop ends, whether by cancellation or by an exception thrown from
        /// DoWork.
        /// </summary>
        private void bgwSurveillanceTireuse_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            onBgwClosed();
        }

        #region utils

        /// <summary>
        /// Retourne le nom formaté d'une ressource en fonction du type de commande demandé
        /// </summary>
        private string FormaterRessourceAlbumOuTemplate(string resName, Zenrotix.TelriTia.ServiceClient.Service.Commande.TypeCommande typeCommande)
        {            
            // Picks the word substituted into the resource text; any type other than
            // TemplateAvecOption gives "Album".
            string TypeCom = "Album";
            if (typeCommande == Zenrotix.TelriTia.ServiceClient.Service.Commande.TypeCommande.TemplateAvecOption)
            {
                TypeCom = "Template";
            }
            // Fills the {0} placeholder of resName. Example: "Commande {0}" becomes "Commande
            // Template" for a template order.
            return string.Format(resName, TypeCom);
        }
        #endregion

        #endregion
    }
}
