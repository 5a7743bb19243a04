/*
 * Finishes an order for this recap page and turns the outcome into what the user sees next.
 * FinalisationCommande runs on a worker thread. It stores a new postal delivery address if needed,
 * creates the order through the service according to its type, renames the FTP upload folder to
 * the order number, runs the payment, sets the order status and deletes the temporary folder,
 * writing every result and anomaly into the shared ProgressionData. FinTraitementCommande marshals
 * the callback held in that ProgressionData onto the page's dispatcher thread. FinThreadEnvoi
 * reads the result flags and anomaly code to pick a message; on success it writes the order file,
 * prints tickets and raises the next-step event, and on failure it shows the error and may restart
 * the application.
 */
#pragma warning disable 1591

namespace TelriTia
{
    using log4net;
    using Zenrotix.Intercom;
    using Zenrotix.PayPalNVPLibrary;
    using Zenrotix.TelriTia.ServiceClient;
    using Zenrotix.TelriTia.ServiceClient.Service;
    using Zenrotix.TelriTia.Tools;
    using Zenrotix.Tools;
    using TelriTia.Properties;
    using TelriTia.ProcessController;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Drawing.Printing;
    using System.IO;
    using System.Linq;
    using System.ServiceModel;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Documents;
    using System.Windows.Media;
    using System.Windows.Threading;
    using Tools = Zenrotix.Tools;

    /// <summary>
    /// Page de récapitulatif de la commande, lors de la création d'albums.
    /// </summary>
    public partial class PageRecapCommandeAlbum : Page, IMenuHandler
    {
        /// <summary>
        /// Méthode exécutée de manière exclusive dans la second Thread pour réaliser les traitements d'images, de compression de zip et de transfert de la commande.
        /// </summary>
        /// <param name="data">Objet pour le stockage des résultats des traitements d'enregistrement des images (actions les unes à la suite des autres)</param>
        public void FinalisationCommande(ProgressionData data)
        {
            // One progress object is created here and reused for every step: only its Details text
            // changes, and each change is pushed with MAJProgressionTraitement.
            string msgInfo = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.ProgressionCreationCommande.Initialisation");
            ProgressionTraitementCreationCommande progressData = new ProgressionTraitementCreationCommande(msgInfo);
            MAJProgressionTraitement(progressData);
            // Pauses the worker thread for 10 ms after the progress update; the same pause follows
            // every progress update in this method.
            Thread.Sleep(10);

            // Stays false on every early return; only the status change made after a successful
            // payment can set it to true.
            bool resultCreationCommande = false;
            string pathTemp = data.PathTemp;
            // The order and its lines are rebuilt from _lignesCommande and the temporary path
            // before any service call, so every branch below reads fresh CommandeData.
            CommandeData.InitializeCommande(_lignesCommande);
            CommandeData.InitializeLignesDeCommande(pathTemp);
            List<LigneDeCommande> listLignesCommande = CommandeData.LignesDeCommande;
            // Création de la commande
            progressData.Details = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.ProgressionCreationCommande.CreationCommande");
            MAJProgressionTraitement(progressData);
            Thread.Sleep(10);
            // Remains null if TypeCommande matches none of the three branches below; the status
            // check after the try then treats the order as not created.
            Zenrotix.TelriTia.ServiceClient.Service.Commande resultCommande = null;
            try
            {
                // Création de l'adresse de livraison si elle est de type postal et qu'elle n'existe pas déjà en base
                if (CommandeData.LivraisonPoste && CommandeData.AdrLivraison.Id <= 0)
                {
                    CommandeData.AdrLivraison.Id = -1;
                    CommandeData.AdrLivraison.Type = "LIVR";
                    int idAdresse = App.SERVICE_CLIENT.AddAddress(App.SERVICE_ID, CommandeData.AdrLivraison);

                    // A non-positive id stops the whole process before any order call is made, and
                    // records CreationCommandeImpossible.
                    if (idAdresse <= 0)
                    {
                        data.ResultatCreationCommande = false;
                        data.AnomalieCreationCommande = ProgressionData.CodeAnomalieCreationCommande.CreationCommandeImpossible;
                        App.SendExceptionToWebServiceLog(new Exception("FinalisationCommande : La méthode AddAddress a renvoyé un identifiant < 0 ! Création de la commande annulée. "));
                        return;
                    }
                    // A blank Adresse labelled with the translated new-address text is put at the
                    // top of the delivery combo, and the returned id is copied into AdrLivraison
                    // so the order branches below can fill AdresseLivraisonId from it.
                    comboDataAdresseLivraison.Items.Insert(0, new Zenrotix.TelriTia.ServiceClient.Service.Adresse());
                    ((Zenrotix.TelriTia.ServiceClient.Service.Adresse)comboDataAdresseLivraison.Items[0]).Libelle = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.NewAdresse");
                    CommandeData.AdrLivraison.Id = idAdresse;
                }
                // Appel méthode de création de commande suivant son type
                if (CommandeData.TypeCommande == Zenrotix.TelriTia.ServiceClient.Service.Commande.TypeCommande.Album)
                {
                    // Album order: the pages are converted, the delivery address is completed and
                    // the order is sent with its lines and pages.
                    CommandeAlbum cmdAlbum = CommandeData.CommandeAlbum;
                    // Pages and frames go out as the service's own contract types (PageAlbumData/CadreAlbumData are unknown to it).
                    cmdAlbum.AlbumPages = Array.ConvertAll(cmdAlbum.AlbumPages, p => { CommandeAlbumPage c = new CommandeAlbumPage(); App.ENVIRONNEMENT.Copy(p, c); return c; });
                    List<CommandeAlbumPage> listPages = new List<CommandeAlbumPage>(cmdAlbum.AlbumPages);

                    // Vérification de l'adresse de livraison si géré
                    if ((cmdAlbum as Zenrotix.TelriTia.ServiceClient.Service.Commande).LivraisonPostale && (cmdAlbum as Zenrotix.TelriTia.ServiceClient.Service.Commande).AdresseLivraisonId <= 0)
                    {
                        (cmdAlbum as Zenrotix.TelriTia.ServiceClient.Service.Commande).AdresseLivraisonId = CommandeData.AdrLivraison.Id;
                    }

                    // The returned Commande is not used until its Statut passes the check after
                    // the try block.
                    resultCommande = App.SERVICE_CLIENT.AddOrderAlbum(App.SERVICE_ID, cmdAlbum, CommandeData.LignesDeCommande.ToArray(), listPages.ToArray());
                }
                if (CommandeData.TypeCommande == Zenrotix.TelriTia.ServiceClient.Service.Commande.TypeCommande.Image)
                {
                    // Prints order, taken from CommandeTirages; the cmdAlbum name here holds that
                    // order and not an album.
                    Zenrotix.TelriTia.ServiceClient.Service.Commande cmdAlbum = CommandeData.CommandeTirages;

                    // Vérification de l'adresse de livraison si géré
                    if (cmdAlbum.LivraisonPostale && cmdAlbum.AdresseLivraisonId <= 0)
                    {
                        cmdAlbum.AdresseLivraisonId = CommandeData.AdrLivraison.Id;
                    }

                    // The same nullable flag decides below whether the returned status "TIT" is
                    // accepted in place of "ECC".
                    cmdAlbum.CmdForImprimanteBorne = CommandeData.CmdForImprimanteBorne.Value; // Utiliser pour indiqué si la commande est pour envoi à la borne.

                    resultCommande = App.SERVICE_CLIENT.PasserCommande(App.SERVICE_ID, cmdAlbum, CommandeData.LignesDeCommande.ToArray());
                }
                if (CommandeData.TypeCommande == Zenrotix.TelriTia.ServiceClient.Service.Commande.TypeCommande.Template)
                {
                    // Template order: month calendars are prepared first, then the delivery
                    // address is completed the same way as in the other branches.
                    CommandeTemplate cmdTpt = CommandeData.CommandeTemplate;

                    // For a month calendar, the template id and the starting year and month are
                    // copied from CommandeData before the frames are renumbered.
                    if (CommandeData.CmdTptCalendrierMois) // commande de type Calendrier Mois
                    {
                        //initialiser le template et l'anné/mois de départ
                        cmdTpt.TemplateCalendrierId = CommandeData.TptCalId;
                        cmdTpt.AnneeDepart = CommandeData.CmdTptCMAnneeDepart;
                        cmdTpt.MoisDepart = CommandeData.CmdTptCMMoisDepart;

                        // Renumerote les pages impaires des cadres (retransforme les pages 1-24 en 1-12)
                        foreach (CommandeTemplateCadre cadre in cmdTpt.TemplateCadres)
                        {
                            // Only odd-numbered frames are changed: the background is read from
                            // PagesAlbum at index NumeroPage - 1 before renumbering, then the page
                            // becomes (n + 1) / 2. Page 1 becomes 1, page 3 reads index 2 and
                            // becomes 2, and page 23 becomes 12; even-numbered frames keep their
                            // number.
                            if (cadre.NumeroPage % 2 != 0)
                            {
                                // set fond (on n'a pas de possibilité de choisr le fond en mode mois dans l'appli client donc le fond associé au mois et annee est toujours appliqué côté borne)
                                cadre.IdFond = CommandeData.PagesAlbum[cadre.NumeroPage - 1].FondAlbumId;

                                // re-number (1-12)
                                cadre.NumeroPage = (cadre.NumeroPage + 1) / 2;
                            }
                        }
                    }

                    // Vérification de l'adresse de livraison si géré
                    if ((cmdTpt as Zenrotix.TelriTia.ServiceClient.Service.Commande).LivraisonPostale && (cmdTpt as Zenrotix.TelriTia.ServiceClient.Service.Commande).AdresseLivraisonId <= 0)
                    {
                        (cmdTpt as Zenrotix.TelriTia.ServiceClient.Service.Commande).AdresseLivraisonId = CommandeData.AdrLivraison.Id;
                    }

                    // The template order is sent with its lines only; the frames travel inside
                    // cmdTpt.
                    resultCommande = App.SERVICE_CLIENT.AddOrderTemplate(App.SERVICE_ID, cmdTpt, CommandeData.LignesDeCommande.ToArray());
                }
            }
            catch (Exception e)
            {
                // Any exception while creating the address or the order is logged and ends the
                // process with CreationCommandeImpossible; the FTP step and the payment never run.
                App.SendExceptionToWebServiceLog(e);
                data.ResultatCreationCommande = false;
                data.AnomalieCreationCommande = ProgressionData.CodeAnomalieCreationCommande.CreationCommandeImpossible;
                return;
            }

            // "ECC" is always accepted, while "TIT" is accepted only when CmdForImprimanteBorne is
            // true. So "TIT" with the flag false or null is rejected, and so is a null result or
            // any other status.
            if (resultCommande == null || (resultCommande.Statut != "ECC" && (resultCommande.Statut != "TIT" || CommandeData.CmdForImprimanteBorne != true)))
            {
                App.SendExceptionToWebServiceLog(new Exception("FinalisationCommande : La méthode de création de la commande a renvoyé un objet NULL ou incorrect (statut de la commande <> ECC) ! Création de la commande annulée. "));
                data.ResultatCreationCommande = false;
                data.AnomalieCreationCommande = ProgressionData.CodeAnomalieCreationCommande.CreationCommandeImpossible;
                return;
            }

            // Mise à jour du point de montage FTP
            progressData.Details = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.ProgressionCreationCommande.MiseAJourCommandeFTP");
            MAJProgressionTraitement(progressData);
            Thread.Sleep(10);

            // Success flag and attempt counter for the rename loop below.
            bool resultRenommageFTP = false;
            int i_ftp_retry = 0;
            // The FTP client is built from the photographer's protocol, server and login settings
            // held in App.ENVIRONNEMENT.
            FTPCommande ftpCmd = new FTPCommande(App.ENVIRONNEMENT.Photographe.ProtoFtp, App.ENVIRONNEMENT.Photographe.ServeurFtpOrHttp,
                    App.ENVIRONNEMENT.Photographe.LoginFtp, App.ENVIRONNEMENT.Photographe.PasswordFtp, null, null);
            // At most five attempts (counter 0 to 4): each failure is logged with its attempt
            // number, and the loop stops at the first success.
            do
            {
                try
                {
                    // Renames the folder named by CommandeData.CreationFTP to the order number
                    // returned by the service.
                    ftpCmd.DirectoryRename(CommandeData.CreationFTP, resultCommande.Numero);
                    resultRenommageFTP = true;
                }
                catch (Exception MyError)
                {
                    resultRenommageFTP = false;
                    App.SendExceptionToWebServiceLog(new Exception("Renommage FTP, essai no " + i_ftp_retry, MyError));
                }
                i_ftp_retry = i_ftp_retry + 1;
            }
            while (resultRenommageFTP == false && i_ftp_retry < 5);
            // After five failures the process stops with RenommageRepertoireFTPImpossible; the
            // order already created by the service is not undone here, and the temporary folder is
            // not deleted.
            if (resultRenommageFTP == false)
            {
                data.ResultatCreationCommande = false;
                data.AnomalieCreationCommande = ProgressionData.CodeAnomalieCreationCommande.RenommageRepertoireFTPImpossible;
                return;
            }
            // If the payment fails below, this value is restored from _svgCreationFtp.
            CommandeData.CreationFTP = ""; // Pour l'envoi ultérieur du numéro FTP par le webservice PaiementPayPal (la contition du paiement PayPal est le success du rennomage FTP)

            #region Paypal process
            int montantTotalPointCommande = 0;
            decimal montantCommande = 0;
            if (App.ENVIRONNEMENT.Consommateur.TypeTarif == Tarif.TypeTarif.POINT)
            {
                montantTotalPointCommande = (int)MontantTotalGeneral;
            }
            else
            {
                montantCommande = (decimal)Convert.ToDouble(MontantTotalGeneral);
            }
            // PaymentCommande receives this page, the created order and both amounts; its
            // ResultatPaiement is read below when the payment fails.
            PaymentCommande paymentCmd = new PaymentCommande(this, resultCommande, montantTotalPointCommande, montantCommande);
            bool resultPayment = false;
            try
            {
                // An exception from the payment is logged and treated the same as a refused
                // payment.
                resultPayment = paymentCmd.EffectuerPaiement();
            }
            catch (Exception MyError)
            {
                App.SendExceptionToWebServiceLog(MyError);
                resultPayment = false;
            }

            // On payment failure CreationFTP is restored, and ResultatPaiement is mapped to an
            // anomaly. The three unavailability results all give ConnexionImpossible, and any
            // result not listed gives CreationCommandeImpossible.
            if (!resultPayment)
            {
                CommandeData.CreationFTP = _svgCreationFtp;
                switch (paymentCmd.ResultatPaiement)
                {
                    case PaymentCommande.ResultatPaymentCommande.PAIEMENT_IMPOSSIBLE_TARIFICATION_INCONNUE:
                    case PaymentCommande.ResultatPaymentCommande.PAIEMENT_IMPOSSIBLE_DONNEES_PHOTOGRAPHES_INCORRECTES:
                    case PaymentCommande.ResultatPaymentCommande.PAIEMENT_IMPOSSIBLE_ERREUR_WEBSERVICE:
                        data.AnomalieCreationCommande = ProgressionData.CodeAnomalieCreationCommande.ConnexionImpossible;
                        break;
                    case PaymentCommande.ResultatPaymentCommande.VAD_ENREGISTREMENT_IMPOSSIBLE:
                        data.AnomalieCreationCommande = ProgressionData.CodeAnomalieCreationCommande.EnregistrementPaiementVADImpossible;
                        break;
                    case PaymentCommande.ResultatPaymentCommande.PAIEMENT_IMPOSSIBLE_ERREUR_SYSTEME_PAIEMENT:
                        data.AnomalieCreationCommande = ProgressionData.CodeAnomalieCreationCommande.ErreurSystemePaiement;
                        break;
                    case PaymentCommande.ResultatPaymentCommande.PAIEMENT_ANNULE_PAR_CONSOMMATEUR:
                        data.AnomalieCreationCommande = ProgressionData.CodeAnomalieCreationCommande.PaiementAnnuleParConsommateur;
                        break;
                    default:
                        data.AnomalieCreationCommande = ProgressionData.CodeAnomalieCreationCommande.CreationCommandeImpossible;
                        break;
                }
                // Suppression du repertoire de travail temporaire sur le disque c:
                progressData.Details = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.ProgressionCreationCommande.SuppressionRepertoireTemporaire");
                MAJProgressionTraitement(progressData);
                Thread.Sleep(10);

                // The temporary folder is deleted even though the order failed; a deletion error
                // is only logged and does not change the anomaly already set.
                try
                {
                    Directory.Delete(data.PathTemp, true);
                }
                catch (Exception MyError)
                {
                    App.SendExceptionToWebServiceLog(MyError);
                }
                return;
            }
            #endregion Paypal process

            // Reset so that, after a successful payment, only a failed status change sets an
            // anomaly.
            data.AnomalieCreationCommande = ProgressionData.CodeAnomalieCreationCommande.UNDEF;
            bool resultModificationStatutCommandeCreee = false;
            if (resultPayment)
            {
                // Validation de la commande (en base) Actuellement programmé en attente
                progressData.Details = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.ProgressionCreationCommande.ValidationCommande");
                MAJProgressionTraitement(progressData);
                Thread.Sleep(10);

                // The order status is set to "CRE". On failure
                // ModificationStatutCommandeCreeeImpossible is recorded, which
                // getMessageForAnomalie has no case for, so the end screen falls back to the
                // result flags.
                resultModificationStatutCommandeCreee = App.SERVICE_CLIENT.ModifyOrderStatus(App.SERVICE_ID, resultCommande.Id, "CRE");
                if (resultModificationStatutCommandeCreee == false)
                {
                    data.AnomalieCreationCommande = ProgressionData.CodeAnomalieCreationCommande.ModificationStatutCommandeCreeeImpossible;
                }
                // The service id is copied onto the typed order object matching TypeCommande,
                // because FinThreadEnvoi reads it from there to name the order file.
                if (CommandeData.TypeCommande == Zenrotix.TelriTia.ServiceClient.Service.Commande.TypeCommande.Album)
                {
                    CommandeData.CommandeAlbum.Id = resultCommande.Id;
                }
                if (CommandeData.TypeCommande == Zenrotix.TelriTia.ServiceClient.Service.Commande.TypeCommande.Image)
                {
                    CommandeData.CommandeTirages.Id = resultCommande.Id;
                }
                if (CommandeData.TypeCommande == Zenrotix.TelriTia.ServiceClient.Service.Commande.TypeCommande.Template)
                {
                    CommandeData.CommandeTemplate.Id = resultCommande.Id;
                }
                // Overall success is exactly the result of the status change.
                resultCreationCommande = resultModificationStatutCommandeCreee;
            }

            // Suppression du repertoire de travail temporaire sur le disque c:
            progressData.Details = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.ProgressionCreationCommande.SuppressionRepertoireTemporaire");
            MAJProgressionTraitement(progressData);
            Thread.Sleep(10);

            try
            {
                // Unlike the payment-failure path, a deletion error is ignored here without
                // logging.
                Directory.Delete(data.PathTemp, true);
            }
            catch
            { }

            // Creation de la commande terminee !
            progressData.Details = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.ProgressionCreationCommande.CommandeCreee");
            // The final progress message is shown whether or not the status change succeeded.
            MAJProgressionTraitement(progressData);
            Thread.Sleep(10);

            // Written only at the end; each early return above sets the result itself, except the
            // payment-failure path.
            data.ResultatCreationCommande = resultCreationCommande;
        }

        /// <summary>
        /// Méthode exécutée dans le Thread principal pour lancer la méthode Callback de réception des données du Thread second.
        /// </summary>
        /// <param name="data">Objet pour le stockage des résultats des traitements d'enregistrement des images (actions les unes à la suite des autres)</param>
        public void FinTraitementCommande(PageRecapCommandeAlbum.ProgressionData data)
        {
            try
            {
                try
                {
                    // Runs data.FinTraitement synchronously on the page's dispatcher thread with
                    // data as its argument, so the worker thread waits until the callback has
                    // finished.
                    Dispatcher.Invoke(DispatcherPriority.Normal, data.FinTraitement, data);
                }
                catch (Exception error)
                {
                    // Test de l'annulation du Thread secondaire.
                    // ThreadAbortException est normal. Ce n'est pas une vraie exception mais un Handle de l'annulation du thread (voir MSDN)
                    // Il faut impérativement réemettre l'exception pour la propager.
                    if (!(error is ThreadAbortException))
                    {
                        // Envoi l'erreur au logger
                        App.SendExceptionToWebServiceLog(error);
                    }

                    // A ThreadAbortException is raised again by the runtime at the end of each
                    // catch block unless Thread.ResetAbort is called, so the empty outer catch
                    // does not stop the abort.
                    if (error is ThreadAbortException)
                        throw error;
                }
            }
            catch (ThreadAbortException)
            {
            }
            catch (Exception error)
            {
                // Catches anything else that escapes the inner handler, including an error thrown
                // while logging.
                App.SendExceptionToWebServiceLog(error);
            }
        }

        /// <summary>
        /// Donne les clés de traduction du titre et du message associés à une anomalie de création de commande.
        /// </summary>
        /// <param name="ano">Anomalie de création de commande</param>
        /// <param name="clefTitre">Clé de traduction du titre</param>
        /// <param name="clefMessage">Clé de traduction du message</param>
        private bool getMessageForAnomalie(ProgressionData.CodeAnomalieCreationCommande ano,
                                          out string clefTitre, out string clefMessage)
        {
            // Only these four codes give translation keys. Any other code, such as UNDEF,
            // CreationCommandeImpossible or RenommageRepertoireFTPImpossible, returns false with
            // null keys, and the caller then builds its message from the result flags.
            switch (ano)
            {
                case ProgressionData.CodeAnomalieCreationCommande.ConnexionImpossible:
                    clefTitre = "PageRecapCommandeAlbum.Message.TitreErreurConnexion";
                    clefMessage = "PageRecapCommandeAlbum.Message.InfoErreurConnexion";
                    return true;
                case ProgressionData.CodeAnomalieCreationCommande.EnregistrementPaiementVADImpossible:
                    clefTitre = "PageRecapCommandeAlbum.Message.TtlVADErr";
                    clefMessage = "PageRecapCommandeAlbum.Message.MsgVADErr";
                    return true;
                case ProgressionData.CodeAnomalieCreationCommande.ErreurSystemePaiement:
                    clefTitre = "PageRecapCommandeAlbum.Message.TitreErreurSystemePaiement";
                    clefMessage = "PageRecapCommandeAlbum.Message.InfoErreurSystemePaiement";
                    return true;
                case ProgressionData.CodeAnomalieCreationCommande.PaiementAnnuleParConsommateur:
                    clefTitre = "PageRecapCommandeAlbum.Message.TitrePaiementAnnuleParConsommateur";
                    clefMessage = "PageRecapCommandeAlbum.Message.InfoPaiementAnnuleParConsommateur";
                    return true;
            }

            clefTitre = null;
            clefMessage = null;
            return false;
        }

        /// <summary>
        /// Déclenchée lors de la fin de l'enregistrement de l'ensemble des images de la commande.
        /// </summary>
        /// <param name="data">Données Callback de fin de traitement.</param>
        public void FinThreadEnvoi(ProgressionData data)
        {
            // An empty contenuMessage means that no error has been found yet; each check below
            // fills it only while it is still empty.
            bool resultEnvoi = false;
            bool resultSauvegarde = false;
            string keyTitre = "";
            string keyMessage = "";
            string titreMessage = "";
            string contenuMessage = "";

            // Stops the indeterminate animation of the third progress step before the result is
            // shown.
            _ucInfoProgression.ucProgTroisiemeEtape.pgbProgression.IsIndeterminate = false;

            // Anomaly path: an empty translated title falls back to the connection-error title,
            // and an empty translated message falls back to the raw key.
            if (getMessageForAnomalie(data.AnomalieCreationCommande, out keyTitre, out keyMessage))
            {
                titreMessage = App.TRANSLATOR.GetTranslation(keyTitre);
                contenuMessage = App.TRANSLATOR.GetTranslation(keyMessage);
                if (string.IsNullOrEmpty(titreMessage))
                {
                    titreMessage = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.Message.TitreErreurConnexion");
                }
                if (string.IsNullOrEmpty(contenuMessage))
                {
                    contenuMessage = keyMessage;
                }
            }
            else
            {
                // identification du résultat suivant le mode d'envoi
                if (CommandeModeEnvoi)
                {
                    // In send mode an error is found when image processing failed, or when the
                    // transfer or the order creation failed and the image copy also failed.
                    // Transfer false with copy true passes, while creation false with copy false
                    // fails.
                    if ((data.ResultatTraitementImages == false) ||
                        ((data.ResultatTransfertImages == false || data.ResultatCreationCommande == false)
                            && data.ResultatCopieImages == false))
                    {
                        keyTitre = "PageRecapCommandeAlbum.Message.TitreErreurEnvoiCommande";
                        keyMessage = "PageRecapCommandeAlbum.Message.InfoErreurEnvoiCommande";
                        titreMessage = App.TRANSLATOR.GetTranslation(keyTitre);
                        contenuMessage = App.TRANSLATOR.GetTranslation(keyMessage);
                    }
                }
                if (!CommandeModeEnvoi)
                {
                    // In save mode, failed image processing, archive generation or archive copy is
                    // an error; the archive-copy message is shown as is when one is present.
                    if (data.ResultatTraitementImages == false || data.ResultatGenerationArchive == false || data.ResultatCopieArchive == false)
                    {
                        keyTitre = "PageRecapCommandeAlbum.Message.TitreErreurSauvegardeCommande";
                        titreMessage = App.TRANSLATOR.GetTranslation(keyTitre);
                        if (data.ResultatCopieArchive == false && !string.IsNullOrEmpty(data.ResultatCopieArchiveMsg))
                        {
                            contenuMessage = data.ResultatCopieArchiveMsg;
                        }
                        else
                        {
                            keyMessage = "PageRecapCommandeAlbum.Message.InfoErreurSauvegardeCommande";
                            contenuMessage = App.TRANSLATOR.GetTranslation(keyMessage);
                        }
                    }
                }
            }

            if (CommandeModeEnvoi)
            {
                // These checks run after the anomaly and flag checks above, and only fill a
                // message when none was found.
                if (contenuMessage == "" && data.ResultatTraitementImages == false)
                {
                    keyTitre = "PageRecapCommandeAlbum.Message.TitreErreurTraitementImages";
                    keyMessage = "PageRecapCommandeAlbum.Message.InfoErreurTraitementImages";
                    titreMessage = App.TRANSLATOR.GetTranslation(keyTitre);
                    contenuMessage = App.TRANSLATOR.GetTranslation(keyMessage);
                }
                if (contenuMessage == "" && data.ResultatTransfertImages == false && data.ResultatCopieImages == false)
                {
                    titreMessage = App.TRANSLATOR.GetTranslation(keyTitre);
                    contenuMessage = App.TRANSLATOR.GetTranslation(keyMessage);
                }
                // With no message set, the order counts as sent and the success texts are shown.
                if (contenuMessage == "")
                {
                    resultEnvoi = true;
                    titreMessage = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.Message.TitreCommandeEnvoyee");
                    contenuMessage = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.Message.InfoCommandeEnvoyee");
                }
            }
            else
            {
                // Save mode mirrors send mode: a failed archive generation is reported before a
                // failed archive copy, and no error means the order counts as saved.
                if (contenuMessage == "" && data.ResultatGenerationArchive == false)
                {
                    titreMessage = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.Message.TitreErreurGenerationZip");
                    contenuMessage = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.Message.InfoErreurGenerationZip");
                }
                if (contenuMessage == "" && data.ResultatCopieArchive == false)
                {
                    titreMessage = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.Message.TitreErreurCopieZip");
                    contenuMessage = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.Message.InfoErreurCopieZip");
                }
                if (contenuMessage == "")
                {
                    resultSauvegarde = true;
                    titreMessage = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.Message.TitreCommandeSauvegardee");
                    contenuMessage = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.Message.InfoCommandeSauvegardee");
                }
            }

            // Test du résultat du traitement
            if (resultEnvoi)
            {
                // Send success: the CD burn runs first, then the header is enabled and the inner
                // grid disabled.
                if (CDburnOnKiosk)
                {
                    CDburnOnKioskProcess();
                }
                Header.IsEnabled = true;
                grdInterne.IsEnabled = false;

                // The id is taken from the order object matching TypeCommande; it stays -1 if none
                // matches, and the order file is then skipped.
                int iIdCmd = -1;
                if (CommandeData.TypeCommande == Zenrotix.TelriTia.ServiceClient.Service.Commande.TypeCommande.Album)
                {
                    iIdCmd = CommandeData.CommandeAlbum.Id;
                }
                if (CommandeData.TypeCommande == Zenrotix.TelriTia.ServiceClient.Service.Commande.TypeCommande.Image)
                {
                    iIdCmd = CommandeData.CommandeTirages.Id;
                }
                if (CommandeData.TypeCommande == Zenrotix.TelriTia.ServiceClient.Service.Commande.TypeCommande.Template)
                {
                    iIdCmd = CommandeData.CommandeTemplate.Id;
                }

                // Bindings are cleared before the page is left.
                BindingOperations.ClearAllBindings(this);
                if (iIdCmd > 0)
                {
                    try
                    {
                        // Création d'un fichier PB pour l'envoi de la commande valide (protection de la sauvegarde manuelle du jour)
                        string cmdFilePb = BackupHelper.GetCommandFileName(iIdCmd);
                        // The order file is written only if its directory already exists, and any
                        // existing file is replaced. On error the failure is logged and a
                        // partially written file is removed.
                        if (Directory.Exists(Path.GetDirectoryName(cmdFilePb)))
                        {
                            if (File.Exists(cmdFilePb))
                            {
                                File.Delete(cmdFilePb);
                            }
                            BackupHelper.Save(CommandeData, cmdFilePb, BackupHelper.SaveFormat.PBfileOnly);
                        }
                    }
                    catch (Exception e)
                    {
                        App.SendExceptionToWebServiceLog(e);
                        if (File.Exists(BackupHelper.GetCommandFileName(iIdCmd)))
                        {
                            try
                            {
                                File.Delete(BackupHelper.GetCommandFileName(iIdCmd));
                            }
                            catch (Exception)
                            {
                                // aucun intéret
                            }
                        }
                    }
                }
                // The ticket is printed once and the flag cleared; at the end of this method the
                // flag is set again for the next order in BORNE mode.
                if (m_bTicketToPrint) // Impression du ticket retrait commande si mode Borne et impression auto des tickets commandes
                {
                    PrintTicketAutoDest();
                    m_bTicketToPrint = false;
                }

                App.Current.UpdateCommandesData(); // Actualisation du NB de commande qui n'est pas reçu par retour méthode de création commande avec v2_2
                // Global flag set after every successful send.
                App.PREMIERE_COMMANDE_COLOREE = true;
                if (comboDataAdresseLivraison.Items != null)
                {
                    comboDataAdresseLivraison.Items.Clear();
                }
                // commande effectuée on retire le backup temporaire
                BackupHelper.DeleteAutoSave();

                // Passage à l'étape suivante
                this.RaiseEvent(new RoutedEventArgs(TelriTia.ProcessController.AbstractProcessController.NextStepEvent));
            }

            if (resultSauvegarde)
            {
                // Save success follows the same steps as send success, except that the ticket is
                // printed before the order file is written and the global flags are not updated.
                if (CDburnOnKiosk)
                {
                    CDburnOnKioskProcess();
                }
                Header.IsEnabled = true;
                grdInterne.IsEnabled = false;

                if (m_bTicketToPrint) // Impression du ticket retrait commande si mode Borne et impression auto des tickets commandes
                {
                    PrintTicketAutoDest();
                    m_bTicketToPrint = false;
                }
                int iIdCmd = -1;
                if (CommandeData.TypeCommande == Zenrotix.TelriTia.ServiceClient.Service.Commande.TypeCommande.Album)
                {
                    iIdCmd = CommandeData.CommandeAlbum.Id;
                }
                if (CommandeData.TypeCommande == Zenrotix.TelriTia.ServiceClient.Service.Commande.TypeCommande.Image)
                {
                    iIdCmd = CommandeData.CommandeTirages.Id;
                }
                if (CommandeData.TypeCommande == Zenrotix.TelriTia.ServiceClient.Service.Commande.TypeCommande.Template)
                {
                    iIdCmd = CommandeData.CommandeTemplate.Id;
                }

                BindingOperations.ClearAllBindings(this);
                if (iIdCmd > 0)
                {
                    try
                    {
                        // Création d'un fichier PB pour l'envoi par services web de l'APP
                        string cmdFilePb = BackupHelper.GetCommandFileName(iIdCmd);
                        if (Directory.Exists(Path.GetDirectoryName(cmdFilePb)))
                        {
                            if (File.Exists(cmdFilePb))
                            {
                                File.Delete(cmdFilePb);
                            }
                            BackupHelper.Save(CommandeData, cmdFilePb, BackupHelper.SaveFormat.PBfileOnly);
                        }
                    }
                    catch (Exception e)
                    {
                        App.SendExceptionToWebServiceLog(e);
                        if (File.Exists(BackupHelper.GetCommandFileName(iIdCmd)))
                        {
                            try
                            {
                                File.Delete(BackupHelper.GetCommandFileName(iIdCmd));
                            }
                            catch (Exception)
                            {
                                // aucun intéret
                            }
                        }
                    }
                }

                if (comboDataAdresseLivraison.Items != null)
                {
                    comboDataAdresseLivraison.Items.Clear();
                }
                // commande effectuée on retire le backup temporaire
                BackupHelper.DeleteAutoSave();

                // Passage à l'étape suivante
                this.RaiseEvent(new RoutedEventArgs(TelriTia.ProcessController.AbstractProcessController.NextStepEvent));
            }

            // Reached when the expected result for the current mode is false. After an
            // out-of-memory flag the application is marked as stopped, the autosave is flagged as
            // failed, a restart message is shown and the application restarts. Otherwise the error
            // message is shown and the controls are unlocked.
            if ((CommandeModeEnvoi && !resultEnvoi)
                || (!CommandeModeEnvoi && !resultSauvegarde))
            {
                // Il y a eu un problème et il n'y a pas de plantage de toute l'application
                // Affichage à l'utilisateur
                if (App.EXCEPTION_OUTOFMEMORY || ToolMorph._OUT_OF_MEMORY_EXCEPTION)
                {
                    App.ARRET_SUITE_ERREUR = true;
                    BackupHelper.SetAutoBackupError();
                    contenuMessage = App.TRANSLATOR.GetTranslation("App.Message.InfoTraitementCommandeEchoueeRedemarrage");
                    titreMessage = App.TRANSLATOR.GetTranslation("App.Message.TitreTraitementCommandeEchoueeRedemarrage");
                    MessageBox.Show(contenuMessage, titreMessage, MessageBoxButton.OK, MessageBoxImage.Hand);

                    // Redémarrage de l'application si erreur rencontrée
                    App.Restart();
                }
                else
                {
                    MessageBox.Show(contenuMessage, titreMessage, MessageBoxButton.OK, MessageBoxImage.Hand);
                    UnlockControls();
                }
            }

            // The progress panel is hidden in every case, success or failure.
            _ucInfoProgression.Visibility = Visibility.Hidden;

            // m_bTicketToPrint is set again for the next order only in BORNE mode, and the current
            // order number is cleared.
            if (App.MODE == ParamHelper.ApplicationTarget.BORNE)
            {
                m_bTicketToPrint = true;
            }
            else
            {
                m_bTicketToPrint = false;
            }
            m_CurrentNumCmd = null;
        }

        /// <summary>
        /// Retour à la page d'accueil.
        /// </summary>
        /// <param name="sender">Contrôle Bouton</param>
        /// <param name="e">>Paramètres de l'événement</param>
        private void HomeHandler(object sender, RoutedEventArgs e)
        {
            // Delegates the return to the home page to App.HandleMessageChangementPage with the
            // routed event and no closing arguments.
            App.HandleMessageChangementPage(_menuHandler, false, false, e, null);
        }

        /// <summary>
        /// Handler pour le click sur le sous-menu Enregistrer sauvegarde
        /// </summary>
        /// <param name="sender">Contrôle Bouton</param>
        /// <param name="e">>Paramètres de l'événement</param>
        private void ArchivesHandler(object sender, RoutedEventArgs e)
        {
            // Saving happens only when the WinForms dialog returns OK; the order is then saved to
            // the chosen location and a success or error box is shown.
            System.Windows.Forms.SaveFileDialog saveDialog = BackupHelper.CreateSaveFileDialog();
            System.Windows.Forms.DialogResult result = saveDialog.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                PrepareForRecord();
                if (!BackupHelper.Save(CommandeData, saveDialog))
                {
                    MessageBox.Show(App.TRANSLATOR.GetTranslation("App.Message.InfoErreurEnregistrementSauvegarde"),
                                    App.TRANSLATOR.GetTranslation("App.Message.TitreErreurEnregistrementSauvegarde"),
                                    MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                else
                {
                    MessageBox.Show(App.TRANSLATOR.GetTranslation("App.Message.InfoEnregistrementCommandeEffectuee"),
                                    App.TRANSLATOR.GetTranslation("App.Message.TitreEnregistrementCommandeEffectuee"),
                                    MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
            }
            // The click is marked handled whether the dialog was confirmed or cancelled.
            e.Handled = true;
        }

        /// <summary>
        /// À la fermeture de la fenêtre.
        /// </summary>
        /// <param name="sender">Contrôle déclencheur</param>
        /// <param name="e">Arguments de l'événement</param>
        private void WindowClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Closing is refused while the header and the inner grid are both disabled; otherwise
            // the decision goes to App.HandleMessageChangementPage with the cancel arguments.
            if (grdInterne.IsEnabled == false && Header.IsEnabled == false)
            {
                e.Cancel = true;
                return;
            }

            // Empêche la borne de se fermer !
            App.HandleMessageChangementPage(_menuHandler, false, true, null, e);
        }

        /// <summary>
        /// Préparation du local et à l'appel du record
        /// </summary>
        private void PrepareForRecord()
        {
        }



        /// <summary>
        /// Série des méthodes d'impression automatique vers l'imprimante du magasin
        /// </summary>
        private void PrintTicketAutoDest()
        {
            // The number of copies comes from the PRINTER_BORNE_COPY_NUMBER setting; 0 or a
            // negative value prints nothing.
            int copyNumber = Properties.Settings.Default.PRINTER_BORNE_COPY_NUMBER;
            if (copyNumber > 0)
            {
                PrintTicketAutoDest(copyNumber);
            }
        }

        private void PrintTicketAutoDest(int cCopy)
        {
            try
            {
                // When any printer is installed in Windows the driver path is used; with none,
                // PrintTicketTM200 is used. Any error is logged and shown in a box owned by the
                // main window.
                if (System.Drawing.Printing.PrinterSettings.InstalledPrinters.Count > 0)
                {
                    PrintTicketWinDrv(cCopy);
                }
                else
                {
                    PrintTicketTM200(cCopy);
                }
            }
            catch (Exception MyError)
            {
                App.LOGGER.Error("PrintTicketAutoDest :", MyError);
                MessageBox.Show(App.Current.MainWindow, MyError.Message, this.Title, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        private void PrintTicketWinDrv(int nbExemplaires)
        {
            // Each copy is a separate print job with its own PrintDocument, so 3 copies give three
            // jobs, each named after the order number.
            while (nbExemplaires > 0)
            {
                PrintDocument pd = new PrintDocument();
                StandardPrintController controller = new StandardPrintController();
                pd.PrintController = controller; // Utilisation du contrôleur silencieux (impression sans afficher la boite de dialogue d'impression)
                pd.DocumentName = GetCommandeNum() + " - order";

                // PrintTicketWinDrvPage draws the ticket content for each page the job prints.
                pd.PrintPage += PrintTicketWinDrvPage;
                pd.Print();

                nbExemplaires--;
            }
        }
    }
}
