/*
 * Runs the background work of the order-processing form. The kiosk monitor polls each local kiosk
 * over .NET Remoting. For each ready order it downloads the files into a temporary folder, checks
 * the files and DATA/order.xml, records the order through the web service, and archives it on the
 * kiosk. The FTP cleanup worker removes old order folders from the photographer's server and marks
 * them purged; its completion handler then starts the base, download, printer, album and kiosk
 * monitors, handing each the same new status list. Kiosk messages are queued in a shared locked
 * list and flushed to the board and log file. FTP cleanup messages pass through a single field,
 * one at a time, via ReportProgress. The file also covers the mail lock files used to confirm
 * finished jobs, and hiding the form instead of closing it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.Tools;
using NorroVel.Properties;
using Zenrotix.InterComm;
using System.Xml.Serialization;

using log4net;

using NorroVel.ProcessOrders;

namespace NorroVel
{
    public partial class FrmProcessCommand : Form
    {
        /// <summary>
        /// Resolves both paths to absolute form, which also resolves ".." segments, then does a
        /// case-insensitive prefix test against the base plus one trailing separator. With base
        /// C:\Temp\Loc, the path C:\Temp\LocX\a is rejected and C:\Temp\Loc\a is accepted. A path
        /// equal to the base itself returns false, because the prefix ends with a separator; an
        /// empty order folder name is therefore refused too.
        /// </summary>
        private static bool IsUnderDirectory(string path, string baseDir)
        {
            // Trimming first means a base given with or without a trailing separator ends with
            // exactly one.
            string fullBase = Path.GetFullPath(baseDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Queues an INFO message for the kiosk monitor and flushes it at once. It calls the
        /// progress handler directly rather than through ReportProgress, so the flush runs on the
        /// calling thread. The handler ignores both arguments, so passing nulls is fine.
        /// </summary>
        void AddLogBorneInfo(
            string message)
        {
            AddMessageSurveillanceBorne(
                new FrmProcessCommand.MessageThread(
                    message,
                    StatutMessage.INFO,
                    true));
            bgwSurveillanceBorne_ProgressChanged(null, null);
        }

        /// <summary>
        /// Same as the overload above, but queues an ERROR message that carries the exception, with
        /// an empty detail string.
        /// </summary>
        void AddLogBorneInfo(
            string message,
            Exception exc)
        {
            AddMessageSurveillanceBorne(
                new FrmProcessCommand.MessageThread(
                    message,
                    FrmProcessCommand.StatutMessage.ERROR,
                    exc,
                    "",
                    true));
            bgwSurveillanceBorne_ProgressChanged(null, null);
        }

        /// <summary>
        /// Polling loop of the kiosk worker: each pass refreshes the kiosk list if needed,
        /// processes every ready order of every active kiosk, then waits before the next pass.
        /// </summary>
        private void bgwSurveillanceBorne_DoWork(
            object sender, DoWorkEventArgs e)
        {
            // rien à faire si on a empêché la création de tâches sur les bornes.
            if (NorroVel.Properties.Settings.Default.ORDER_MANAGER_MERGE_ONLY)
            {
                // With merge-only set, the worker exits before logging anything, and no kiosk is
                // contacted.
                return;
            }

            AddLogBorneInfo(" LANCEMENT DU THREAD DE SURVEILLANCE DES BORNES ");

            // The list starts null, so the first pass always fetches it, whatever this timestamp
            // says.
            DateTime dtLastCall = DateTime.Now;

            List<Zenrotix.TelriTia.ServiceClient.Service.Consommateur> listBornes = null;

            // Maximum age, in seconds, of the cached kiosk list before it is fetched again.
            int getBornesInterval = 600;

            // The loop runs until cancellation is requested or the worker field is cleared.
            while (this.bgwSurveillanceBorne != null && !this.bgwSurveillanceBorne.CancellationPending)
            {
                // The setting is read again on every pass, so switching to merge-only while
                // running ends the worker at the next pass.
                if (NorroVel.Properties.Settings.Default.ORDER_MANAGER_MERGE_ONLY)
                {
                    // il n'y a pas de tâches à créer sur les bornes.
                    return;
                }



                AddLogBorneInfo(" Récupération liste des bornes à traiter ");

                // On récupère la liste des bornes à interroger
                try
                {
                    // If the service cannot be reached, the list loaded on an earlier pass is
                    // reused unchanged.
                    if (!ConnectToService())
                    {
                        AddLogBorneInfo(_Translator.GetTranslation("FrmProcessCommand.Message.ConnexionAuServiceWebPerdue"));
                    }
                    else
                    {
                        TimeSpan delai = DateTime.Now.Subtract(dtLastCall);

                        // Refetches when there is no list, when the list is empty, or when it is
                        // more than getBornesInterval seconds old. Example: fetched, then checked
                        // again 660 s later, 660 > 600 triggers a reload. An empty list is
                        // therefore requested again on every pass.
                        if (listBornes == null ||
                            listBornes.Count == 0 ||
                            delai.TotalSeconds > getBornesInterval)
                        {
                            listBornes = new List<Zenrotix.TelriTia.ServiceClient.Service.Consommateur>(_Service.GetBornesParModeComm(_Demandeur, _Photographe.Id, 'L'));
                            dtLastCall = DateTime.Now;

                        }
                    }
                }
                catch (Exception exc)
                {
                    AddLogBorneInfo(" Erreur lors du chargement de la liste des bornes locales. ", exc);
                    // After a load error the list is emptied, so this pass touches no kiosk and
                    // the next pass refetches because Count is 0.
                    listBornes = new List<Zenrotix.TelriTia.ServiceClient.Service.Consommateur>();
                }

                AddLogBorneInfo(" Nombre de bornes à traiter : " + listBornes.Count);

                // Boucle sur les bornes
                foreach (Zenrotix.TelriTia.ServiceClient.Service.Consommateur borne in listBornes)
                {
                    AddLogBorneInfo(" Début traitement de la borne : " + borne.BorneIP);

                    // Cancellation is checked before each kiosk, so a stop request takes effect
                    // without contacting the remaining kiosks.
                    if (bgwSurveillanceBorne.CancellationPending)
                        return;

                    // A single try covers the whole kiosk. Any exception, including the ones
                    // thrown on purpose below, ends the remaining orders of this kiosk for this
                    // pass. Processing then moves on to the next kiosk.
                    try
                    {
                        // On instancie l'objet qui permet de parler avec la borne
                        AddLogBorneInfo(" Connexion à la borne. ");
                        Zenrotix.InterComm.IRemoteOperation operationWithBorne = (Zenrotix.InterComm.IRemoteOperation)Activator.GetObject(
                                                    typeof(Zenrotix.InterComm.IRemoteOperation),
                                                    String.Format("tcp://{0}:{1}/{2}", borne.BorneIP,
                                                        Zenrotix.InterComm.Constantes.OPERATION_PORT,
                                                        Zenrotix.InterComm.Constantes.OPERATION_NAME));

                        // On contrôle si la borne est active
                        if (!operationWithBorne.isBorneActive())
                        {
                            AddLogBorneInfo(" La borne est INACTIVE. ");
                            // An inactive kiosk is skipped for this pass and is tried again on the
                            // next one.
                            continue;
                        }

                        AddLogBorneInfo(" La borne est active. ");

                        // On récupère la liste des commandes "reservées NorroVel"
                        List<Zenrotix.InterComm.OrderInfo> ordersReady = operationWithBorne.GetOrdersReady();
                        AddLogBorneInfo(" Nombre de commandes prêtes à être traitées : " + ((ordersReady != null) ? ordersReady.Count : 0));

                        // boucle sur les commandes prêtes à être traitées.
                        foreach (Zenrotix.InterComm.OrderInfo orderInfo in ordersReady)
                        {
                            if (bgwSurveillanceBorne.CancellationPending)
                                return;

                            AddLogBorneInfo(" Traitement de la commande : " + orderInfo.DirName);

                            // Est-ce que la commande a déjà été créée dans la base (impossible normalement)?
                            bool bCommandeDejaCree = _Service.IsOrderExistByLocalePath(_Demandeur, orderInfo.DirName, orderInfo.OrderDate);
                            if (bCommandeDejaCree)
                            {
                                AddLogBorneInfo(" La commande existe déjà dans la base ! Archivage ");

                                // on l'archive sur la borne.
                                operationWithBorne.ArchiveOrder(orderInfo.DirName);
                                continue;
                            }

                            // Le répertoire de destination pour les fichiers de la commande
                            // Est un répertoire temporaire (le répertoire temporaire est $(TEMP_DIR)/LocaleFiles/$DIRNAME_DE_LA_COMMANDE
                            string localeFilesDir = Path.Combine(Settings.Default.TEMP_DIR, _LOCALE_FILES_DIRECTORY);
                            // The folder name comes from the kiosk, so it is combined here and
                            // checked just below before anything is created on disk.
                            string destinationDir = Path.Combine(localeFilesDir, orderInfo.DirName);

                            // A name that resolves outside the LocaleFiles folder, such as one
                            // containing "..", aborts this kiosk's remaining orders for this pass.
                            if (!IsUnderDirectory(destinationDir, localeFilesDir))
                            {
                                throw new Exception("Invalid order directory name " + orderInfo.DirName);
                            }

                            // Création du répertoire de destination (répertoire temporaire) si non existant
                            if (!Directory.Exists(destinationDir))
                            {
                                AddLogBorneInfo(" Création du répertoire : " + destinationDir);
                                // CreateDirectory also creates any missing parent folders,
                                // including LocaleFiles itself.
                                Directory.CreateDirectory(destinationDir);
                            }

                            // LecturePhase : on vérifie que tous les fichiers sont copiés.
                            //
                            // En cas d'erreur une exception est levée pour
                            // 1) ne pas archiver la commande sur la borne, ni l'enregistrer dans la base
                            // 2) permettre à l'opérateur d'être au courant
                            foreach (OrderFileInfo fileInfo in orderInfo.FileInfoList)
                            {
                                // Files are checked in the kiosk's list order. A throw anywhere in
                                // this loop leaves the order unregistered and not archived, so the
                                // next pass downloads it again.
                                AddLogBorneInfo(" Récupération du fichier : " + fileInfo.FilePath);
                                if (bgwSurveillanceBorne.CancellationPending)
                                    return;

                                if (fileInfo == null)
                                {
                                    throw new Exception("null object in received files list for order " + orderInfo.DirName);
                                }

                                // On récupère le chemin complet du fichier ou du répertoire
                                string filePath = Path.Combine(destinationDir, fileInfo.FilePath);

                                // Each relative file path from the kiosk must stay inside this
                                // order's own folder, not just inside LocaleFiles.
                                if (!IsUnderDirectory(filePath, destinationDir))
                                {
                                    throw new Exception("Invalid file path " + fileInfo.FilePath + " in received files list for order " + orderInfo.DirName);
                                }

                                // Relative paths may contain subfolders such as DATA or IMAGE, so
                                // each file's parent folder is created on demand.
                                string dirPath = Path.GetDirectoryName(filePath);
                                if (!Directory.Exists(dirPath))
                                {
                                    AddLogBorneInfo(" Création du sous répertoire : " + dirPath);
                                    Directory.CreateDirectory(dirPath);
                                }

                                FileInfo fileInfo1 = new FileInfo(filePath);
                                // on vérifie l'existence du même fichieravec la même taille
                                // permet un debug plus facile
                                if (fileInfo1.Exists && fileInfo1.Length == fileInfo.FileSize)
                                {
                                    AddLogBorneInfo(" Le fichier existe déjà. ");
                                    // on saute les fichiers déjà existants.
                                    continue;
                                }

                                AddLogBorneInfo(" Début du transfert du fichier. ");
                                // On récupère les données du fichier image.
                                byte[] buff = operationWithBorne.GetOrderFileData(orderInfo.DirName, fileInfo.FilePath);

                                // A size mismatch throws before anything is written. Example:
                                // 1048000 bytes received for a declared 1048576 aborts the order,
                                // and the file is requested again next pass.
                                if ( buff.Length != fileInfo.FileSize )
                                {
                                    throw new Exception(
                                        "Received file " + orderInfo.DirName + "/" + fileInfo.FilePath + " has an unexpected length ("
                                         + buff.Length.ToString() + "!=" + fileInfo.FileSize.ToString() + ")");
                                }

                                AddLogBorneInfo(" Fin du transfert du fichier. ");

                                // On ouvre un fichier en écriture à l'endroit temporaire spécifié dans les réglages NorroVel
                                FileStream stream = new FileStream(filePath, FileMode.Create);

                                // On écrit l'intégralité de l'image dans le fichier
                                stream.Write(buff, 0, buff.Length);

                                // On ferme le fichier
                                stream.Close();

                                AddLogBorneInfo(" Fin de l'écriture du fichier. ");
                            } // end of the foreach on files in the order declared on the borne.

                            // On instancie le sérialiseur de classe pour lire le fichier DATA/order.xml
                            XmlSerializer serializer = new XmlSerializer(typeof(TelriTia.CommandSerial));

                            // On déserialize le fichier DATA/order.xml pour récupérer l'objet sérialisé
                            string dataDir = Path.Combine(destinationDir, "DATA");
                            // The order description is expected at DATA/order.xml inside the
                            // downloaded folder, so it must be part of the file list just
                            // transferred.
                            string orderXMLfile = Path.Combine(dataDir, "order.xml");

                            TelriTia.CommandSerial ser = null;
                            // Any failure while reading or checking order.xml is logged and ser is
                            // set to null. The order is then skipped without throwing, so the next
                            // order of this kiosk is still processed. The downloaded files stay in
                            // the temporary folder.
                            try
                            {
                                AddLogBorneInfo(" Chargement du fichier order xml. ");

                                TextReader reader = new StreamReader(orderXMLfile);
                                try
                                {
                                    ser = (TelriTia.CommandSerial)serializer.Deserialize(reader);

                                    // A null result from the serializer is turned into an
                                    // exception so that it follows the same logging path as a
                                    // parse error.
                                    if (ser == null)
                                    {
                                        throw new Exception("Chargement du fichier order xml, objet à null");
                                    }

                                    // contrôle du contenu du fichier order.xml par rapport à la présence des fichiers images référencés.
                                    if (ser.Commande == null ||
                                        !ser.Commande.CmdForImprimanteBorne) // ne pas contrôler les commandes pour borne, les images sont générées.
                                    {
                                        // Image files are checked only when there is no Commande
                                        // or it is not a kiosk-printer order. Each line with a
                                        // non-empty Image name must have that file under IMAGE,
                                        // and the first missing one rejects the whole order.
                                        string imgDir = Path.Combine(destinationDir, "IMAGE");

                                        foreach (Zenrotix.TelriTia.ServiceClient.Service.LigneDeCommande lig in ser.ListLigneDeCommande)
                                        {
                                            if (!String.IsNullOrEmpty(lig.Image))
                                            {
                                                string impathname = Path.Combine(imgDir, lig.Image);

                                                if (!File.Exists(impathname))
                                                {
                                                    throw new Exception("Chargement du fichier order xml, fichier image " + impathname + " inexistant !");
                                                }
                                            }
                                        }
                                    }
                                }
                                finally
                                {
                                    // The reader is released whether validation succeeds or
                                    // throws, so the folder can be rewritten on a later pass.
                                    if (reader != null)
                                    {
                                        reader.Dispose();
                                    }
                                }
                            }
                            catch (Exception exc)
                            {
                                AddLogBorneInfo(" Erreur lors du chargement du fichier order xml. ", exc);
                                ser = null;
                            }

                            if (ser != null)
                            {
                                AddLogBorneInfo(" Avant appel à la méthode de création de la commande dans la base de données ");

                                // on s'assure que le récap a un nom :
                                if ( String.IsNullOrEmpty(ser.ToCommande().CmdNomConso))
                                {
                                    // An empty CmdNomConso is filled from the consumer's name
                                    // before the order is sent to the service.
                                    ser.ToCommande().CmdNomConso = ser.Consommateur.Nom;
                                }

                                // On passe la commande!
                                bool resultatBoolPasserCommande = NorroVel.ProcessOrders.ProcessOrdersHelper.PasserCommande(_Service, _Demandeur, ser);
                                // The order is archived on the kiosk only after the service call
                                // reports success. On failure it stays on the kiosk and is offered
                                // again at the next pass.
                                if (resultatBoolPasserCommande)
                                {
                                    AddLogBorneInfo(" Archivage de la commande sur la borne ");

                                    // on archive la commande sur la borne
                                    operationWithBorne.ArchiveOrder(orderInfo.DirName);

                                    AddLogBorneInfo(" Archivage de la commande sur la borne effectuée ");
                                    // Called after each archived order, as MailToUnlock also does
                                    // after queuing a path.
                                    DONT_WAIT_LONGER();
                                }
                                else
                                {
                                    AddLogBorneInfo(" !!!! Création de la commande dans la base de données échouée !!!! ");
                                }
                            }
                        } // foreach (Zenrotix.InterComm.OrderInfo orderInfo in ordersReady)
                    }
                    catch (Exception excBorne)
                    {
                        // The error is logged and the foreach moves on to the next kiosk.
                        AddLogBorneInfo(" Exception ", excBorne);
                    }
                } // fin foreach ( Zenrotix.TelriTia.ServiceClient.Service.Consommateur borne in listBornes )

                // On attend 30 secondes pour laisser le temps aux bornes de préparer quelque chose
                DateTime dtDebutWait = DateTime.Now;
                // indiceAttente is set from the clock, not counted by loop turns, so the wait
                // lasts about _ATTENTE_RAP_COM_BORNES seconds however long each sleep really
                // takes. Cancellation is checked every 250 ms.
                for (int indiceAttente = 0; indiceAttente < _ATTENTE_RAP_COM_BORNES && !this.bgwSurveillanceBorne.CancellationPending; )
                {
                    Thread.Sleep(250);

                    TimeSpan temps = DateTime.Now.Subtract(dtDebutWait);
                    // The cast truncates to whole seconds; for example 1999 ms gives 1, and the
                    // loop ends once this reaches the limit.
                    indiceAttente = (Int32)(((Double)temps.TotalMilliseconds) / 1000.0);
                }
            }
        }


        /// <summary>
        /// Drains the kiosk message queue. Messages whose FichierLogSeulement is false are shown on
        /// the board, and every message is written to the log file when _LogToFile is set. The list
        /// is emptied inside the same lock, so code locking the same list cannot add between the
        /// loop and Clear.
        /// </summary>
        private void bgwSurveillanceBorne_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            lock (_LstMessageSurveillanceBorne)
            {
                foreach (MessageThread mes in _LstMessageSurveillanceBorne)
                {
                    if (!mes.FichierLogSeulement)
                    {
                        WriteMessageToBoard(mes);
                    }

                    if (_LogToFile)
                    {
                        mes.WriteToFileLog();
                    }
                }
                _LstMessageSurveillanceBorne.Clear();
            }
        }

        /// <summary>
        /// The kiosk worker's completion is handled in the same way as the two base monitors below.
        /// </summary>
        private void bgwSurveillanceBorne_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            onBgwClosed();
        }

        /// <summary>
        /// Result starts true and becomes false only when cancellation interrupts the purge loop.
        /// The completion handler reads it to decide whether to start the monitors.
        /// </summary>
        private void bgwNettoyageServeurFTP_DoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = true;

            // rien à faire si on a empêché la création de tâches sur les bornes.
            if (NorroVel.Properties.Settings.Default.ORDER_MANAGER_MERGE_ONLY)
            {
                // In merge-only mode, Result is already true, so the monitors are still started
                // when this worker completes.
                return;
            }

            // Each message is placed in the single field _MessageNettoyageFTP, and
            // ReportProgress(0) asks the progress handler to print it and clear the field.
            _MessageNettoyageFTP = new MessageThread(_Translator.GetTranslation("FrmProcessCommand.Message.DemarrageNettoyageAnciennesCommandes"), StatutMessage.INFO, false);
            bgwNettoyageServeurFTP.ReportProgress(0);

            // The FTP client is built from the photographer's protocol, server, login and
            // password, and is also given this worker.
            NetFileTransfer ftpClient = new SurveillanceBaseFTPClient(bgwNettoyageServeurFTP,
                                                _Photographe.ProtoFtp,
                                                _Photographe.ServeurFtpOrHttp,
                                                _Photographe.LoginFtp,
                                                _Photographe.PasswordFtp);

            // Records how far the FTP session got, so the catch below can tell a connection
            // failure from a later one.
            StatutFTP statutFTP = StatutFTP.NONE;

            List<CommandeIdNum> listeCommandes = new List<CommandeIdNum>();
            try
            {
                // If the service is down or the query fails, the list stays empty. The FTP
                // connection is still attempted, and the loop then has nothing to do.
                if (!ConnectToService())
                {
                    _MessageNettoyageFTP = new MessageThread(_Translator.GetTranslation("FrmProcessCommand.Message.ConnexionAuServiceWebPerdue"), StatutMessage.ERROR, null, "", false);
                    bgwNettoyageServeurFTP.ReportProgress(0);
                }
                else
                {
                    listeCommandes = new List<CommandeIdNum>(_Service.GetOrdersASupprimerDuFtpPhotographer(_Demandeur, _Photographe.Id));
                }
            }
            catch (Exception exc)
            {
                listeCommandes = new List<CommandeIdNum>();
                _MessageNettoyageFTP = new MessageThread(_Translator.GetTranslation("FrmProcessCommand.Message.ErreurChargementCommandesASupprimerDuFtp"), StatutMessage.ERROR, exc, "", true);
                bgwNettoyageServeurFTP.ReportProgress(0);
            }
            // Kept outside the loop so the error message in the catch can name the order being
            // processed when it failed.
            string numCmd = "";
            try
            {
                statutFTP = StatutFTP.INIT;
                ftpClient.TryConnection();

                statutFTP = StatutFTP.CONNECTE;
                foreach (CommandeIdNum cmd in listeCommandes)
                {
                    // Cancelling leaves Result false, which stops the completion handler from
                    // starting the monitors.
                    if (bgwNettoyageServeurFTP.CancellationPending)
                    {
                        e.Result = false;
                        break;
                    }
                    numCmd = cmd.Numero;

                    // A folder that is missing on the server is treated as already purged, and the
                    // order is marked as purged in the service.
                    if (!ftpClient.DirectoryExists(numCmd))
                    {
                        _MessageNettoyageFTP = new MessageThread(_Translator.GetTranslation("FrmProcessCommand.Message.CommandeAbsenteFTP"), StatutMessage.WARN, null, numCmd, true);
                        bgwNettoyageServeurFTP.ReportProgress(0);
                        _Service.ModifyOrderPurgeStatus(_Demandeur, _Photographe.Id, cmd.Id, true);
                    }
                    else
                    {
                        // On supprime le repertoire de la commande à traiter et son contenu
                        if (ftpClient.TryDirectoryRecursiveDelete(numCmd))
                        {
                            _MessageNettoyageFTP = new MessageThread(_Translator.GetTranslation("FrmProcessCommand.Message.CommandeSupprimeeDuFTP"), StatutMessage.INFO, null, numCmd, true);
                            bgwNettoyageServeurFTP.ReportProgress(0);
                            _Service.ModifyOrderPurgeStatus(_Demandeur, _Photographe.Id, cmd.Id, true);
                        }
                        else
                        {
                            _MessageNettoyageFTP = new MessageThread(_Translator.GetTranslation("FrmProcessCommand.Message.ErreurSuppressionCommandeDuFTP"), StatutMessage.INFO, null, numCmd, true);
                            bgwNettoyageServeurFTP.ReportProgress(0);
                        }
                    }
                    // Short pause between orders.
                    Thread.Sleep(200);
                }
                statutFTP = StatutFTP.DECONNECTE;
            }
            catch (Exception exc)
            {
                // The connection error message is shown only when the failure happened during
                // TryConnection; a failure later in the loop is not named here.
                if (statutFTP == StatutFTP.INIT)
                {
                    _MessageNettoyageFTP = new MessageThread(_Translator.GetTranslation("FrmProcessCommand.Message.ErreurConnexionServeurFTP"), StatutMessage.ERROR, exc, numCmd, true);
                    bgwNettoyageServeurFTP.ReportProgress(0);
                }

                try
                {
                    if (statutFTP == StatutFTP.CONNECTE)
                    {
                        statutFTP = StatutFTP.DECONNECTE;
                    }
                }
                catch (Exception exc2)
                {
                    _MessageNettoyageFTP = new MessageThread(_Translator.GetTranslation("FrmProcessCommand.Message.ErreurDeconnexionServeurFTP"), StatutMessage.ERROR, exc2, "", true);
                    bgwNettoyageServeurFTP.ReportProgress(0);
                }
            }
            // Shown whether the loop ended normally, was cancelled or failed; it is skipped only
            // by the merge-only early return.
            _MessageNettoyageFTP = new MessageThread(_Translator.GetTranslation("FrmProcessCommand.Message.ArretNettoyageAnciennesCommandes"), StatutMessage.INFO, false);
            bgwNettoyageServeurFTP.ReportProgress(0);
        }

        /// <summary>
        /// Runs on the UI thread; it prints the pending FTP message, if any, then clears the field
        /// so it is not printed twice.
        /// </summary>
        private void bgwNettoyageServeurFTP_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (_MessageNettoyageFTP != null)
            {
                if (!_MessageNettoyageFTP.FichierLogSeulement)
                {
                    WriteMessageToBoard(_MessageNettoyageFTP);
                }

                if (_LogToFile)
                {
                    _MessageNettoyageFTP.WriteToFileLog();
                }
                _MessageNettoyageFTP = null;
            }
        }

        /// <summary>
        /// Starts the monitors once the FTP cleanup finishes. A missing or non-bool Result counts
        /// as true; false means the run was cancelled and the form goes back to its stopped state.
        /// </summary>
        private void bgwNettoyageServeurFTP_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            bool lancerSurveillance = true;

            if (e.Result != null && e.Result is bool)
            {
                lancerSurveillance = (bool)e.Result;
            }

            if (!lancerSurveillance)
            {
                // Stopped path: the stop message is shown, only the start button is enabled again,
                // and PostTraitement runs.
                AddMessageBase(new MessageThread(_Translator.GetTranslation("FrmProcessCommand.Message.Arret"), FrmProcessCommand.StatutMessage.INFO));
                ProcessMessageBase();
                btnArreter.Enabled = false;
                btnDemarrer.Enabled = true;
                PostTraitement();
                return;
            }

            // A new status list is created for this run and passed as the argument to each monitor
            // started below.
            _ListStatutCommande = new SortedList<int, CmdStatuts>();

            // Démarrage du thread surveillance base
            if (bgwSurveillanceBase.IsBusy)
            {
                try
                {
                    bgwSurveillanceBase.CancelAsync();
                }
                catch (Exception exc)
                {
                    AddMessageBase(new MessageThread("FrmProcessCommand : bgwSurveillanceBase.CancelAsync : Exception ", StatutMessage.INFO, exc, "", true));
                    ProcessMessageBase();
                }
            }

            if (bgwSurveillanceBase.IsBusy)
            {
                AddMessageBase(new MessageThread("FrmProcessCommand : Could not start bgwSurveillanceBase ! ", StatutMessage.INFO, true));
                ProcessMessageBase();
                Stop(false);
                return;
            }

            m_bImagesFondsEtCouvInit = false;

            bgwSurveillanceBase.RunWorkerAsync(_ListStatutCommande);

            // Démarrage du thread surveillance base Cmd To Download (ordres pour la borne de reception de commandes (cmd status reserved NorroVel)
            if (bgwSurveillanceBaseCmdToDownload.IsBusy)
            {
                try
                {
                    bgwSurveillanceBaseCmdToDownload.CancelAsync();
                }
                catch (Exception exc)
                {
                    AddMessageBase(new MessageThread("FrmProcessCommand : bgwSurveillanceBaseCmdToDownload.CancelAsync : Exception ", StatutMessage.INFO, exc, "", true));
                    ProcessMessageBase();
                }
            }

            if (bgwSurveillanceBaseCmdToDownload.IsBusy)
            {
                AddMessageBase(new MessageThread("FrmProcessCommand : Could not start bgwSurveillanceBaseCmdToDownload ! ", StatutMessage.INFO, true));
                ProcessMessageBase();
                Stop(false);
                return;
            }

            bgwSurveillanceBaseCmdToDownload.RunWorkerAsync(_ListStatutCommande);


            // Démarrage du thread surveillance tireuse
            if (bgwSurveillanceTireuse.IsBusy)
            {
                try
                {
                    bgwSurveillanceTireuse.CancelAsync();
                }
                catch (Exception exc)
                {
                    AddMessageBase(new MessageThread("FrmProcessCommand : bgwSurveillanceTireuse.CancelAsync : Exception ", StatutMessage.INFO, exc, "", true));
                    ProcessMessageBase();
                }
            }

            if (bgwSurveillanceTireuse.IsBusy)
            {
                AddMessageBase(new MessageThread("FrmProcessCommand : Could not start bgwSurveillanceTireuse ! ", StatutMessage.INFO, true));
                ProcessMessageBase();
                Stop(false);
                return;
            }
            bgwSurveillanceTireuse.RunWorkerAsync(_ListStatutCommande);

            // Démarrage du thread surveillance fusion album
            if (bgwSurveillanceFusionAlbum.IsBusy)
            {
                try
                {
                    bgwSurveillanceFusionAlbum.CancelAsync();
                }
                catch (Exception exc)
                {
                    AddMessageBase(new MessageThread("FrmProcessCommand : bgwSurveillanceFusionAlbum.CancelAsync : Exception ", StatutMessage.INFO, exc, "", true));
                    ProcessMessageBase();
                }
            }

            if (bgwSurveillanceFusionAlbum.IsBusy)
            {
                AddMessageBase(new MessageThread("FrmProcessCommand : Could not start bgwSurveillanceFusionAlbum ! ", StatutMessage.INFO, true));
                ProcessMessageBase();
                Stop(false);
                return;
            }

            // The album worker is started only when options are loaded and the album option is on,
            // though the busy check above runs in every case.
            if (this._OptionsChargees && this._Options.OptionAlbum)
            {
                bgwSurveillanceFusionAlbum.RunWorkerAsync(_ListStatutCommande);
            }


            // Démarrage du thread surveillance Borne (pour la reception de commandes depuis des bornes borneZenrotix)
            if (bgwSurveillanceBorne.IsBusy)
            {
                try
                {
                    bgwSurveillanceBorne.CancelAsync();
                }
                catch (Exception exc)
                {
                    AddMessageBase(new MessageThread("FrmProcessCommand : bgwSurveillanceBorne.CancelAsync : Exception ", StatutMessage.INFO, exc, "", true));
                    ProcessMessageBase();
                }
            }

            if (bgwSurveillanceBorne.IsBusy)
            {
                AddMessageBase(new MessageThread("FrmProcessCommand : Could not start bgwSurveillanceBorne ! ", StatutMessage.INFO, true));
                ProcessMessageBase();
                Stop(false);
                return;
            }

            // The kiosk worker is not started in merge-only mode; its DoWork would return at once
            // anyway.
            if ( ! NorroVel.Properties.Settings.Default.ORDER_MANAGER_MERGE_ONLY )
            {
                bgwSurveillanceBorne.RunWorkerAsync(_ListStatutCommande);
            }
        }

        /// <summary>
        /// Every close request is cancelled and the form is only hidden, so the workers keep
        /// running.
        /// </summary>
        private void FrmProcessCommand_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = true;

            //Minimize to tray
            this.Hide();
        }

        /// <summary>
        /// Writes the order id as the only line of MAILLOCKFILE in the order folder, replacing any
        /// earlier file. MailToUnlockProcess reads that first line back as an Int32.
        /// </summary>
        private void CreateMailLockFile(string destCmdDir, Int32 cmdId)
        {
            using (System.IO.StreamWriter sw = new System.IO.StreamWriter(System.IO.Path.Combine(destCmdDir, MAILLOCKFILE), false))
            {
                sw.WriteLine(cmdId);
            }
        }

        /// <summary>
        /// Static, so any code can queue a folder on the shared g_mailToUnlockList. The queued
        /// paths are handled later by MailToUnlockProcess.
        /// </summary>
        static public void MailToUnlock(string path)
        {
            g_mailToUnlockList.pathPush(path);
            // on fait un signal pour que le mail puisse être envoyé de suite si tout va bien.
            DONT_WAIT_LONGER();
        }

        /// <summary>
        /// Pops queued folders until pathPop returns null or empty. For each lock file found, the
        /// stored id is sent to the service as a finished mail job, then the file is deleted.
        /// Folders without a lock file are dropped silently. If parsing, the service call or the
        /// delete fails, the error is logged, and the popped path is not queued again here.
        /// </summary>
        private void MailToUnlockProcess()
        {
            string path;

            while (!String.IsNullOrEmpty(path = g_mailToUnlockList.pathPop()))
            {
                string filepath = System.IO.Path.Combine(path, MAILLOCKFILE);
                if (System.IO.File.Exists(filepath))
                {
                    try
                    {
                        using (System.IO.StreamReader sr = new System.IO.StreamReader(filepath))
                        {
                            Int32 cmdid = Int32.Parse(sr.ReadLine());
                            _Service.MailJobOkForNorroVel(_Demandeur, cmdid, "TIT");

                        }
                        System.IO.File.Delete(filepath);
                    }
                    catch (Exception exc)
                    {
                        if (LOGGER.IsErrorEnabled)
                        {
                            LOGGER.Error("ERRNO 9000", exc);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Exceptions from the monitor are caught and reported through ReportProgress, so they
        /// reach the board instead of ending the worker with an error.
        /// </summary>
        void bgwSurveillanceBase_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Both base monitors run SurveillanceBaseCtx, each with its own worker, and differ
                // in the third constructor argument.
                SurveillanceBaseCtx loc = new SurveillanceBaseCtx(this, bgwSurveillanceBase, true);
                loc.DoWork(e);
            }
            catch (Exception exc)
            {
                AddMessageBase(new MessageThread("bgwSurveillanceBase error !", StatutMessage.ERROR, exc));
                bgwSurveillanceBase.ReportProgress(0);
            }
        }

        
        /// <summary>
        /// Flushes the base message queue on the UI thread.
        /// </summary>
        private void bgwSurveillanceBase_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            ProcessMessageBase();
        }

        private void bgwSurveillanceBase_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            onBgwClosed();
        }

        /// <summary>
        /// Same context class as the base monitor, driven by its own worker with false as the third
        /// argument. Its error message reuses the base monitor's text.
        /// </summary>
        private void bgwSurveillanceBaseCmdToDownload_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                SurveillanceBaseCtx loc = new SurveillanceBaseCtx(this, bgwSurveillanceBaseCmdToDownload, false);
                loc.DoWork(e);
            }
            catch (Exception exc)
            {
                AddMessageBase(new MessageThread("bgwSurveillanceBase error !", StatutMessage.ERROR, exc));
                bgwSurveillanceBaseCmdToDownload.ReportProgress(0);
            }
        }

        /// <summary>
        /// Uses the same message queue flush as the base monitor.
        /// </summary>
        private void bgwSurveillanceBaseCmdToDownload_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            ProcessMessageBase();
        }

        private void bgwSurveillanceBaseCmdToDownload_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            onBgwClosed();
        }

        /// <summary>
        /// Designer-style disposal: the components container is released only on explicit disposal,
        /// then the base form cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
