/*
 * Settles payment for an order, either by recording a pack or euro settlement directly through the
 * web service or by sending the buyer to the photographer's online payment mode: a card-details
 * dialog, a Paybox popup, or PayPal Express Checkout. The PayPal path loops in
 * PaiementExpressCheckout. Each pass creates a checkout on a background worker, opens the default
 * browser on the PayPal page and stores the token, then shows queued waiting forms modally one
 * after another. Button clicks, form closing and browser exit all re-read the order's payment
 * status, queue a new form and close the current one. The loop ends only when _ResultatPaiement
 * becomes PAIEMENT_EFFECTUE or PAIEMENT_ANNULE_PAR_CONSOMMATEUR, so every handler communicates
 * through that field, the _FrmAAfficher queue and _FrmAffiche.
 */
using System;
using System.Diagnostics;
using System.ComponentModel;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using Microsoft.Win32;
using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.Tools;
using Zenrotix.PayPalNVPLibrary;
using log4net;
using TelriTia.PaiementPayPal;
using TelriTia.PaiementVAD;

namespace TelriTia
{
    /// <summary>
    /// One instance handles one payment attempt for one order; callers run EffectuerPaiement and
    /// then read ResultatPaiement to learn why it returned false.
    /// </summary>
    public class PaymentCommande
    {
        public static readonly ILog LOGGER = LogManager.GetLogger(typeof(PaymentCommande));

        /// <summary>
        /// Outcome of a payment attempt. UNDEF is the default value of the field, so a fresh
        /// instance keeps the Express Checkout loop running until a final state is set.
        /// </summary>
        public enum ResultatPaymentCommande
        {
            UNDEF,
            PAIEMENT_EFFECTUE,
            PAIEMENT_IMPOSSIBLE_TARIFICATION_INCONNUE,
            PAIEMENT_IMPOSSIBLE_DONNEES_PHOTOGRAPHES_INCORRECTES,
            PAIEMENT_IMPOSSIBLE_ERREUR_WEBSERVICE,
            PAIEMENT_IMPOSSIBLE_ERREUR_SYSTEME_PAIEMENT,
            VAD_ENREGISTREMENT_IMPOSSIBLE,
            PAIEMENT_ANNULE_PAR_CONSOMMATEUR,
        }

        #region Affichage Process des Fenetres
        /// <summary>
        /// Win32 calls used only by NavigateurWebAuPremierPlan to restore and raise the browser
        /// window.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool IsIconic(IntPtr hWnd);

        private const int SW_HIDE = 0;
        private const int SW_SHOWNORMAL = 1;
        private const int SW_SHOWMINIMIZED = 2;
        private const int SW_SHOWMAXIMIZED = 3;
        private const int SW_SHOWNOACTIVATE = 4;
        /// <summary>
        /// The only show command actually passed to ShowWindowAsync, used to un-minimise the
        /// browser.
        /// </summary>
        private const int SW_RESTORE = 9;
        /// <summary>
        /// Besides being a show command, this value (10) is also passed to Thread.Sleep as a 10 ms
        /// pause after each progress message.
        /// </summary>
        private const int SW_SHOWDEFAULT = 10;
        #endregion

        /// <summary>
        /// 60000, assigned as the Timeout of the PayPal API profile built in
        /// GetProfilePhotographePayPalAPI.
        /// </summary>
        private const int TIMEOUT_MS = 60000;

        /// <summary>
        /// Web service client used for every order status read and write; requests are sent with
        /// _Demandeur.
        /// </summary>
        private NorroVelServiceClient _Service = null;
        private Demandeur _Demandeur = null;
        private Translator _Translator = null;

        // PageRecapCommande
        private PageRecapCommandeAlbum _PageRecap;

        // info pour le service 'commande
        private Photographe _Photographe;
        private Consommateur _Consommateur;
        private Commande _Commande;
        /// <summary>
        /// Order cost in packs; any value above zero makes EffectuerPaiement settle the order with
        /// the "PAK" code.
        /// </summary>
        private int _CoutCommande = 0;
        private Decimal _MontantTotalCommande = 0;
        /// <summary>
        /// Set and cleared around InitPaiementExpressCheckout on the worker thread; _initResult
        /// keeps that call's last result.
        /// </summary>
        private bool _initEnCours = false;
        private bool _initResult = false;

        /// <summary>
        /// Shared by all handlers: the Express Checkout loop, FormClosing and
        /// TraiterFinalisationPaiementEnLigne all read or set it.
        /// </summary>
        private ResultatPaymentCommande _ResultatPaiement;

        public ResultatPaymentCommande ResultatPaiement
        {
            get { return _ResultatPaiement; }

            set { _ResultatPaiement = value; }
        }

        /// <summary>
        /// Whether a browser process with the same name was already running before launch;
        /// process_Exited uses it to ignore an immediate hand-off exit.
        /// </summary>
        private bool _ProcessusBrowserDejaDemarre = false;
        /// <summary>
        /// Set when the launched browser is considered closed. While it is false and a token
        /// exists, a missing status is shown as "payment in progress".
        /// </summary>
        private bool _ProcessusBrowserFerme = false;

        /// <summary>
        /// Convenience constructor that takes the service client, requester, translator, consumer
        /// and photographer from the App globals.
        /// </summary>
        public PaymentCommande(PageRecapCommandeAlbum page, Commande commande, int coutEnPacks, Decimal montantCommande)
            : this(page, App.SERVICE_CLIENT, App.SERVICE_ID, (Translator)App.TRANSLATOR, App.ENVIRONNEMENT.Consommateur, App.ENVIRONNEMENT.Photographe, commande, coutEnPacks, montantCommande)
        {
        }

        /// <summary>
        /// Only stores its arguments. A null photographer is tolerated by EffectuerPaiement, which
        /// then treats online payment as unavailable, but PhotographeId would fail.
        /// </summary>
        public PaymentCommande(PageRecapCommandeAlbum page, NorroVelServiceClient service, Demandeur demandeur, Translator translator,
                                        Consommateur conso, Photographe photographe, Commande commande,
                                        int coutEnPacks, Decimal montantCommande)
        {
            this._PageRecap = page;
            this._Service = service;
            this._Demandeur = demandeur;
            this._Translator = translator;

            this._Consommateur = conso;
            this._Photographe = photographe;
            this._Commande = commande;
            this._CoutCommande = coutEnPacks;
            this._MontantTotalCommande = montantCommande;
        }

        private string ExpressCheckoutReturnURLOk(int cmdId, int consId, string langCode)
        {
            return ExpressCheckoutReturnURL(cmdId, consId, langCode, true);
        }

        private string ExpressCheckoutReturnURLError(int cmdId, int consId, string langCode)
        {
            return ExpressCheckoutReturnURL(cmdId, consId, langCode, false);
        }

        /// <summary>
        /// Builds a PayPal return or cancel URL by replacing the service file name in the endpoint
        /// URI. For example, an endpoint ending in /NorroVelService.svc with cmdId 12, consId 5,
        /// lang "fr" and ok true ends in /ProcessPayment.aspx?cmdId=12&amp;consId=5&amp;lang=fr. A
        /// language code that is not exactly two characters is left out. If the endpoint lacks that
        /// file name, the URL is returned unchanged apart from the scheme.
        /// </summary>
        private string ExpressCheckoutReturnURL(int cmdId, int consId, string langCode, bool ok)
        {
            // ex : http://localhost/ProcessPayment.aspx?cmdId=1&consId=1

            string returnURL = "";

            string orcs = ok
                            ? "ProcessPayment.aspx"
                            : "ProcessPaymentCancel.aspx";

            // The endpoint address is the base for every URL handed to PayPal, so it must point at
            // the service's .svc file.
            string serviceURL = _Service.Endpoint.Address.Uri.AbsoluteUri.ToString();

            returnURL = serviceURL.Replace("NorroVelService.svc", orcs + "?cmdId=" + cmdId + "&consId=" + consId +
                                                               ((null == langCode || 2 != langCode.Length)
                                                               ? "" : "&lang=" + langCode));
            // paypal ne gere plus le https ???
            returnURL = returnURL.Replace("https://", "http://");

            return returnURL;
        }

        /// <summary>
        /// Header image URL for the PayPal page, derived from the service endpoint in the same way
        /// as the return URLs and also forced to http.
        /// </summary>
        private string ExpressCheckoutBandeauURL()
        {
            // ex : http://localhost/images/bandeau.jpg

            string returnURL = "";
            string serviceURL = _Service.Endpoint.Address.Uri.AbsoluteUri.ToString();

            returnURL = serviceURL.Replace("NorroVelService.svc", "images/bandeau.jpg");
            // paypal ne gere plus le https ???
            returnURL = returnURL.Replace("https://", "http://");

            return returnURL;
        }
        
        /// <summary>
        /// Returns true at once if the application-wide App.SERVICE_CLIENT is open. Otherwise it
        /// asks App to reconnect and returns its answer; an exception is logged and turns into
        /// false.
        /// </summary>
        private bool ReactiveConnexion()
        {
            if (App.SERVICE_CLIENT.State != System.ServiceModel.CommunicationState.Opened)
            {
                try
                {
                    return App.Current.ConnectToService(true);
                }
                catch (Exception e)
                {
                    LOGGER.Error("PaymentCommande : ReactiveConnexion", e);
                    return false;
                }
            }
            else
                return true;
        }

        /// <summary>
        /// Chooses how the order is settled. Pack or euro cases call ModifyOrderPaymentStatus with
        /// "PAK" or "EUR" and return its result. Otherwise the photographer's online mode decides
        /// between VAD, Paybox and PayPal. Each return path sets _ResultatPaiement first.
        /// </summary>
        public bool EffectuerPaiement()
        {
            string currencyCodeType = "";
            bool actionPayement = false;
            Tarif.TypeTarif commandePackOuFormule = _Consommateur.TypeTarif;

            // Packs cost 3 gives "PAK". A zero amount with tariff type F also gives "PAK",
            // although the next test can overwrite it with "EUR".
            if (_CoutCommande > 0 || (_MontantTotalCommande <= 0 && commandePackOuFormule == Tarif.TypeTarif.F))
            {
                currencyCodeType = "PAK";
                actionPayement = true;
            }
            // With no pack cost and a non-negative amount, tariff type E or a photographer without
            // online payment forces a euro settlement, replacing any "PAK" chosen above.
            if (_CoutCommande <= 0 && _MontantTotalCommande >= 0)
            {
                // tarification demandée en EUR
                if (commandePackOuFormule == Tarif.TypeTarif.E || _Photographe == null || !_Photographe.OptionPaiementEnLigneDisponible)
                {
                    currencyCodeType = "EUR";
                    actionPayement = true;
                }
            }
            // Tariff types other than G, E and F fall back to euro only when online payment is
            // unavailable; with online payment on, the order is refused as having an unknown
            // tariff.
            if (_CoutCommande <= 0 && _MontantTotalCommande >= 0 && commandePackOuFormule != Tarif.TypeTarif.G
                && commandePackOuFormule != Tarif.TypeTarif.E && commandePackOuFormule != Tarif.TypeTarif.F)
            {
                // tarification demandée ni en pack, ni en euro, ni en formule !?
                if (_Photographe == null || !_Photographe.OptionPaiementEnLigneDisponible)
                {
                    currencyCodeType = "EUR";
                    actionPayement = true;
                }
                else
                {
                    _ResultatPaiement = ResultatPaymentCommande.PAIEMENT_IMPOSSIBLE_TARIFICATION_INCONNUE;
                    return false;
                }
            }

            // Direct settlement: a false reply and an exception both end as
            // PAIEMENT_IMPOSSIBLE_ERREUR_WEBSERVICE, and the exception is also sent to the service
            // log.
            if (actionPayement)
            {
                try
                {
                    if (_Service.ModifyOrderPaymentStatus(_Demandeur, _Commande.Id, currencyCodeType))
                    {
                        _ResultatPaiement = ResultatPaymentCommande.PAIEMENT_EFFECTUE;
                        return true;
                    }
                }
                catch (Exception e)
                {
                    App.SendExceptionToWebServiceLog(e);
                    LOGGER.Error(e.Message + " -> " + e.StackTrace);
                }
                _ResultatPaiement = ResultatPaymentCommande.PAIEMENT_IMPOSSIBLE_ERREUR_WEBSERVICE;
                return false;
            }
            // Test si le mode de paiement du photographe est géré pour payer la différence 
            if (_Photographe != null && _Photographe.OptionPaiementEnLigneDisponible)
            {
                // Mode CIC-VAD

                // Mode PayPal Express checkout
                if (_Photographe.TypePaiementADistance == Photographe.TypePaiementEnLigne.VAD ||
                    (_Photographe.TypePaiementADistance == Photographe.TypePaiementEnLigne.PayPalExpress &&
                     !string.IsNullOrEmpty(_Photographe.LoginPayPalAPI) && !string.IsNullOrEmpty(_Photographe.PasswordPayPalAPI) && !string.IsNullOrEmpty(_Photographe.SignaturePayPalAPI)) ||
                    (_Photographe.TypePaiementADistance == Photographe.TypePaiementEnLigne.Paybox &&
                     !string.IsNullOrEmpty(_Photographe.PaymentParam1) && !string.IsNullOrEmpty(_Photographe.PaymentParam2) && !string.IsNullOrEmpty(_Photographe.PaymentParam3)))
                {
                    // Traitement spécifique pour le VAD
                    if (_Photographe.TypePaiementADistance == Photographe.TypePaiementEnLigne.VAD)
                    {
                        // The VAD path first updates the progress text on the summary page, then
                        // opens the card-details dialog modally over the main window.
                        string msgProgression = _Translator.GetTranslation("PageRecapCommandeAlbum.ProgressionCreationCommande.InitialisationPaiementCommande");
                        _PageRecap.MAJProgressionPaymentCommande(msgProgression);
                        System.Threading.Thread.Sleep(SW_SHOWDEFAULT);

                        // Affichage fenetre de collecte des coordonnées bancaire
                        FrmPaymentVAD dlgPaiementVAD = new FrmPaymentVAD(this._Commande.Id, this._MontantTotalCommande, _Translator);
                        System.Windows.Forms.WPFInteropExtensions.ShowDialog(dlgPaiementVAD, Application.Current.MainWindow);

                        // Only an explicit true from the dialog continues; anything else is
                        // treated as a cancellation by the consumer.
                        if (dlgPaiementVAD.InformationsPaiementSaisies == true)
                        {
                            // Affichage panel en attente
                            msgProgression = _Translator.GetTranslation("PageRecapCommandeAlbum.ProgressionCreationCommande.EnregistrementPaiementCommande");
                            _PageRecap.MAJProgressionPaymentCommande(msgProgression);
                            System.Threading.Thread.Sleep(SW_SHOWDEFAULT);

                            // The entered payment details go through
                            // PbUtil.CrytageInformationPaiementVAD before the same object is sent
                            // with SetOrderPaymentVAD.
                            CommandePaymentVAD infosCommandePaymentVAD = dlgPaiementVAD.PaymentVAD;
                            PbUtil.CrytageInformationPaiementVAD(infosCommandePaymentVAD);

                            bool ok = false;
                            try
                            {
                                ok = _Service.SetOrderPaymentVAD(_Demandeur, _Consommateur.Id, infosCommandePaymentVAD);
                            }
                            catch (Exception e)
                            {
                                App.SendExceptionToWebServiceLog(e);
                                LOGGER.Error(e.Message + " -> " + e.StackTrace);
                                ok = false;
                            }
                            // A failed or throwing save marks the order "CB_AN"; an error while
                            // doing so is only logged and does not change the outcome.
                            if (!ok)
                            {
                                try
                                {
                                    _Service.ModifyOrderPaymentStatus(_Demandeur, _Commande.Id, "CB_AN");
                                }
                                catch (Exception e)
                                {
                                    App.SendExceptionToWebServiceLog(e);
                                    LOGGER.Error("", e);
                                }
                            }

                            if (ok)
                            {
                                _ResultatPaiement = ResultatPaymentCommande.PAIEMENT_EFFECTUE;
                                // Success is confirmed to the user in a message box before
                                // returning true.
                                MessageBox.Show(Application.Current.MainWindow, App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.Message.MsgVADOK"), App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.Message.TtlVADOK"), MessageBoxButton.OK, MessageBoxImage.Asterisk);
                            }
                            else
                            {
                                // Afficher un message d'erreur en indiquant que l'enregistrement des coordonnées bancaire a échointé
                                _ResultatPaiement = ResultatPaymentCommande.VAD_ENREGISTREMENT_IMPOSSIBLE;
                            }

                            return ok;
                        }
                        else
                        {
                            // Saisie cordonnées bancaires annulée
                            _ResultatPaiement = ResultatPaymentCommande.PAIEMENT_ANNULE_PAR_CONSOMMATEUR;
                            return false;
                        }
                    }
                    else
                        if (_Photographe.TypePaiementADistance == Photographe.TypePaiementEnLigne.Paybox)
                        {
                            // Paybox and PayPal only reach here when the credentials or the three
                            // payment parameters checked above are all non-empty.
                            return PaiementPaybox();
                        }
                        // Traitement générique pour les autres traitements dont le mode PayPal ExpressCheckout
                        else
                        {
                            return PaiementExpressCheckout();
                        }
                }
            }
            // Reached when there is no photographer, online payment is off, or the selected mode
            // lacks its credentials or parameters.
            _ResultatPaiement = ResultatPaymentCommande.PAIEMENT_IMPOSSIBLE_DONNEES_PHOTOGRAPHES_INCORRECTES;
            return false;
        }

        /// <summary>
        /// Runs the PayPal session. Each outer pass queues one form through
        /// InitialisationPaiementExpressCheckout and shows queued forms until the queue is empty.
        /// Error outcomes are not final, so a new checkout is started on the next pass. Any
        /// exception ends the session with false.
        /// </summary>
        private bool PaiementExpressCheckout()
        {
            try
            {
                string msgProgression = _Translator.GetTranslation("PageRecapCommandeAlbum.ProgressionCreationCommande.InitialisationPaiementCommande");
                _PageRecap.MAJProgressionPaymentCommande(msgProgression);
                System.Threading.Thread.Sleep(SW_SHOWDEFAULT);

                // Only a paid or consumer-cancelled result leaves the loop; closing an error form
                // with its button leads to a fresh initialisation.
                while (_ResultatPaiement != ResultatPaymentCommande.PAIEMENT_EFFECTUE && _ResultatPaiement != ResultatPaymentCommande.PAIEMENT_ANNULE_PAR_CONSOMMATEUR)
                {
                    // permet des passages en boucle pour rester dans la gestion du processus externe
                    // si ok on sortira directement de la boucle
                    // si on est référainté à ne pas continuer (ex: paiement annulé, webservice lâché) on sortira de la boucle
                    InitialisationPaiementExpressCheckout();

                    // Handlers running while a form is shown can enqueue the next form and close
                    // the current one, which makes ShowDialog return and this loop pick the new
                    // form up.
                    while (_FrmAAfficher.Count > 0)
                    {
                        // The form is taken off the queue before it is shown, so _FrmAffiche
                        // always names the form that TraiterFinalisationPaiementEnLigne must
                        // close.
                        _FrmAffiche = _FrmAAfficher[0];
                        _FrmAAfficher.Remove(_FrmAffiche);
                        System.Windows.Forms.WPFInteropExtensions.ShowDialog(_FrmAffiche, Application.Current.MainWindow);
                    }

                    _FrmInit = null;
                    _FrmAffiche = null;
                }

                return (_ResultatPaiement == ResultatPaymentCommande.PAIEMENT_EFFECTUE);
            }
            catch (Exception e)
            {
                App.SendExceptionToWebServiceLog(e);
                LOGGER.Error(e.Message + " -> " + e.StackTrace);
            }
            return false;
        }

        /// <summary>
        /// Wraps InitPaiementExpressCheckout in a BackgroundWorker handed to FrmPaymentPayPalInit,
        /// which is shown modally. The worker is not started in this method; the returned
        /// _initResult is whatever bgw_DoWork last stored.
        /// </summary>
        private bool InitialisationPaiementExpressCheckout()
        {
            try
            {
                BackgroundWorker bgw = new BackgroundWorker();
                bgw.WorkerReportsProgress = true;
                bgw.DoWork += new DoWorkEventHandler(bgw_DoWork);

                _FrmInit = new FrmPaymentPayPalInit(bgw, _Translator);
                System.Windows.Forms.WPFInteropExtensions.ShowDialog(_FrmInit, Application.Current.MainWindow);
            }
            catch (Exception e)
            {
                App.SendExceptionToWebServiceLog(e);
                LOGGER.Error(e.Message + " -> " + e.StackTrace);
            }

            return _initResult;
        }

        /// <summary>
        /// Runs on the worker thread, so InitPaiementExpressCheckout communicates with the UI
        /// thread only through the forms it adds to _FrmAAfficher.
        /// </summary>
        void bgw_DoWork(object sender, DoWorkEventArgs e)
        {
            _initEnCours = true;
            _initResult = InitPaiementExpressCheckout(e.Argument);
            _initEnCours = false;
        }

        void bgw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        /// <summary>
        /// True only while this class closes a form itself, so FormClosing skips its cancel
        /// confirmation; every setter resets it right after the close.
        /// </summary>
        bool _FrmAfficheCanClose = false;
        // si on close ceci, on arrete le FrmAffiche... a réafficher avec nouveaux paramètres
        private void FermerFenetre_Click(object sender, EventArgs e)
        {
            // Closes the form owning the clicked button without asking. Since the result is still
            // not final, the session loop then starts a new checkout.
            if (sender is System.Windows.Forms.Button)
            {
                System.Windows.Forms.Button btn = (System.Windows.Forms.Button)sender;
                if (btn.Parent is System.Windows.Forms.Form)
                {
                    _FrmAfficheCanClose = true;
                    (btn.Parent as System.Windows.Forms.Form).Close();
                    _FrmAfficheCanClose = false;
                }
            }
        }

        /// <summary>
        /// Handles a close the class did not request, such as the window's close box. If the order
        /// is not yet paid, the user must confirm abandoning payment; Cancel keeps the form open.
        /// OK marks the order cancelled, but only when the payment record could be read. If the
        /// record shows the order paid, finalisation is run instead.
        /// </summary>
        private void FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            if (_FrmAfficheCanClose)
                return;

            if (_ResultatPaiement != ResultatPaymentCommande.PAIEMENT_EFFECTUE && _ResultatPaiement != ResultatPaymentCommande.PAIEMENT_ANNULE_PAR_CONSOMMATEUR)
            {
                CommandePaymentPayPal cmdPaiementData = null;
                try
                {
                    cmdPaiementData = _Service.GetOrderPaymentPayPal(_Commande.Id, _Consommateur.Id);
                }
                catch (Exception exc_GetOrderPaymentPayPal)
                {
                    cmdPaiementData = null;
                    LOGGER.Error(exc_GetOrderPaymentPayPal.Message + " -> " + exc_GetOrderPaymentPayPal.StackTrace);
                }

                if (cmdPaiementData == null || !EstCommandePayee(cmdPaiementData))
                {
                    System.Windows.Forms.DialogResult result;
                    result = System.Windows.Forms.MessageBox.Show(_Translator.GetTranslation("PaymentCommande.Message.MsgConfirmationAnnulationReglement")
                                                                , _Translator.GetTranslation("PaymentCommande.Message.TtlConfirmationAnnulationReglement")
                                                                , System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question);

                    if (result == System.Windows.Forms.DialogResult.OK)
                    {
                        if (cmdPaiementData != null)
                        {
                            try
                            {
                                // The result is set before the service call so the cancellation
                                // still ends the loop even if marking "CB_AN" fails.
                                _ResultatPaiement = ResultatPaymentCommande.PAIEMENT_ANNULE_PAR_CONSOMMATEUR;
                                _Service.ModifyOrderPaymentStatus(_Demandeur, _Commande.Id, "CB_AN");
                            }
                            catch (Exception exc_ModifyOrderPaymentStatus)
                            {
                                App.SendExceptionToWebServiceLog(exc_ModifyOrderPaymentStatus);
                                LOGGER.Error(exc_ModifyOrderPaymentStatus.Message + " -> " + exc_ModifyOrderPaymentStatus.StackTrace);
                            }
                        }
                    }
                    else
                    {
                        e.Cancel = true;
                        return;
                    }
                }
                else
                {
                    TraiterFinalisationPaiementEnLigne();
                }
            }
        }

        /// <summary>
        /// Init progress dialog, currently shown waiting form, and the queue of waiting forms still
        /// to show; written by handlers and read by PaiementExpressCheckout.
        /// </summary>
        FrmPaymentPayPalInit _FrmInit = null;
        FrmPaymentPayPalAttente _FrmAffiche = null;
        List<FrmPaymentPayPalAttente> _FrmAAfficher = new List<FrmPaymentPayPalAttente>();

        /// <summary>
        /// Shows a wait cursor on the form while the payment status is re-read. The IsDisposed
        /// check skips cursor changes on a form that is already disposed.
        /// </summary>
        private void TerminerPaiementExpressCheckout_Click(object sender, EventArgs e)
        {
            if (sender is System.Windows.Forms.Form && !((sender as System.Windows.Forms.Form).IsDisposed))
                (sender as System.Windows.Forms.Form).Cursor = System.Windows.Forms.Cursors.WaitCursor;

            TraiterFinalisationPaiementEnLigne();

            if (sender is System.Windows.Forms.Form && !((sender as System.Windows.Forms.Form).IsDisposed))
                (sender as System.Windows.Forms.Form).Cursor = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Same cursor handling as the finish button, around raising the browser window.
        /// </summary>
        private void NavigateurWebAuPremierPlan_Click(object sender, EventArgs e)
        {
            if (sender is System.Windows.Forms.Form && !((sender as System.Windows.Forms.Form).IsDisposed))
                (sender as System.Windows.Forms.Form).Cursor = System.Windows.Forms.Cursors.WaitCursor;

            NavigateurWebAuPremierPlan();

            if (sender is System.Windows.Forms.Form && !((sender as System.Windows.Forms.Form).IsDisposed))
                (sender as System.Windows.Forms.Form).Cursor = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Uses the photographer's PayPal API login, password and signature. The environment comes
        /// from the PAYPAL_ENVIRONNMENT setting: only "SANDBOX" or "LIVE" (any case) set it, and
        /// any other value or a failure reading the setting leaves the profile default.
        /// </summary>
        private com.paypal.sdk.profiles.SignatureAPIProfile GetProfilePhotographePayPalAPI()
        {
            com.paypal.sdk.profiles.SignatureAPIProfile apiProfile = new com.paypal.sdk.profiles.SignatureAPIProfile();
            apiProfile.APIUsername = _Photographe.LoginPayPalAPI;
            apiProfile.APIPassword = _Photographe.PasswordPayPalAPI;
            apiProfile.APISignature = _Photographe.SignaturePayPalAPI;
            apiProfile.Timeout = PaymentCommande.TIMEOUT_MS;

            try
            {
                String currentEnv = TelriTia.Properties.Settings.Default.PAYPAL_ENVIRONNMENT.ToUpper();
                if (currentEnv == "SANDBOX" || currentEnv == "LIVE")
                {
                    if (currentEnv.ToUpper() == "SANDBOX")
                    {
                        apiProfile.TypeEnvironment = com.paypal.sdk.profiles.EnvironmentPayPal.Sandbox;
                    }
                    if (currentEnv.ToUpper() == "LIVE")
                    {
                        apiProfile.TypeEnvironment = com.paypal.sdk.profiles.EnvironmentPayPal.Live;
                    }
                }
            }
            catch { }
            return apiProfile;
        }

        string _WebBrowserFileName = "";
        /// <summary>
        /// Finds the executable of the default http handler once and caches it. It reads the
        /// default value of HKCR\http\shell\open\command and falls back to "IExplore.exe" when the
        /// key is missing or the path is not an existing file.
        /// </summary>
        private string GetDefaultBrowser()
        {
            if (_WebBrowserFileName != "")
                return _WebBrowserFileName;

            string browser = "";
            try
            {
                browser = Registry.ClassesRoot.OpenSubKey("http").OpenSubKey("shell").OpenSubKey("open").OpenSubKey("command").GetValue("").ToString();
                if (browser.StartsWith("\""))
                {
                    // Quoted command: the path is the text between the first two quotes, e.g.
                    // "C:\x.exe" -url "%1" gives C:\x.exe.
                    browser = browser.Substring(1, browser.IndexOf("\"", 2) - 1);
                }
                else
                {
                    // Unquoted command: cut at the first quote or space, e.g. C:\x.exe "%1" has
                    // the space at 8 and the quote at 9, giving C:\x.exe. If either character is
                    // absent, Min returns -1 and the whole string is kept.
                    int il = System.Math.Min(browser.IndexOf("\""), browser.IndexOf(" "));
                    if (il > 0)
                        browser = browser.Substring(0, il);
                }
            }
            catch (Exception exc_Get_Nav)
            {
                LOGGER.Info(" Exception sur récupération du browser par défaut : " + exc_Get_Nav.Message + " - " + exc_Get_Nav.StackTrace);

                browser = "";
            }

            if (browser == "" || !File.Exists(browser))
            {
                browser = "IExplore.exe";
            }

            _WebBrowserFileName = browser;

            return browser;
        }

        /// <summary>
        /// Runs on the worker thread. It first checks that the order has a readable, unpaid PayPal
        /// record and clears any earlier token. It then creates a new Express Checkout, opens the
        /// browser on the PayPal page and stores the new token on the order. Whatever happens, it
        /// ends by queuing one waiting form: an error form whose button restarts the checkout, or a
        /// waiting form whose buttons finalise or raise the browser.
        /// </summary>
        private bool InitPaiementExpressCheckout(object obj)
        {
            bool paiementExpressCheckoutErreurSystemewebservice = false;
            bool paiementExpressCheckoutErreurConnexionService = false;
            bool paiementExpressCheckoutErreurGetAnomalie = false;
            bool paiementExpressCheckoutErreurCMDPayee = false;

            String strBoutonMessage = "";
            String strMessagePaiement = "";
            String strBoutonAction = "";
            String strBoutonMessage2 = "";
            System.EventHandler handlerBouton1Action = null;
            System.EventHandler handlerBouton2Action = null;

            strBoutonMessage = _Translator.GetTranslation("PaymentCommande.Message.TtlPayPalAttente");

            try
            {
                if (!ReactiveConnexion())
                {
                    paiementExpressCheckoutErreurSystemewebservice = true;
                    paiementExpressCheckoutErreurConnexionService = true;
                }
                else
                {
                    try
                    {
                        CommandePaymentPayPal cmdPaiementData = _Service.GetOrderPaymentPayPal(_Commande.Id, _Consommateur.Id);
                        if (null == cmdPaiementData)
                        {
                            paiementExpressCheckoutErreurSystemewebservice = true;
                            paiementExpressCheckoutErreurGetAnomalie = true;
                        }
                        else
                        {
                            if (EstCommandePayee(cmdPaiementData))
                            {
                                paiementExpressCheckoutErreurSystemewebservice = true;
                                paiementExpressCheckoutErreurCMDPayee = true;

                            }
                            else
                            {
                                // An earlier token is reset on the service, and the record is read
                                // again. It must now have no token and not be paid; otherwise the
                                // checkout stops as an anomaly.
                                if (!String.IsNullOrEmpty(cmdPaiementData.TokenPayPal))
                                {
                                    _Service.ResetOrderPaymentPayPal(_Demandeur, _Commande.Id, cmdPaiementData.TokenPayPal);

                                    CommandePaymentPayPal cmdPaiementData2 = _Service.GetOrderPaymentPayPal(_Commande.Id, _Consommateur.Id);
                                    if (null == cmdPaiementData2 || !String.IsNullOrEmpty(cmdPaiementData2.TokenPayPal) || EstCommandePayee(cmdPaiementData2))
                                    {
                                        paiementExpressCheckoutErreurSystemewebservice = true;
                                        paiementExpressCheckoutErreurGetAnomalie = true;
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception exc_ModifyOrderPaymentStatus)
                    {
                        paiementExpressCheckoutErreurSystemewebservice = true;
                        paiementExpressCheckoutErreurGetAnomalie = true;
                        LOGGER.Error(exc_ModifyOrderPaymentStatus.Message + " -> " + exc_ModifyOrderPaymentStatus.StackTrace);
                    }
                }

                if (!paiementExpressCheckoutErreurSystemewebservice)
                {
                    PayPalAPI paypalAPI = new PayPalAPI();
                    paypalAPI.Proxy = System.Net.WebProxy.GetDefaultProxy();
                    paypalAPI.Profile = GetProfilePhotographePayPalAPI();

                    // Two-letter language of the current culture, e.g. "fr"; it is used both as
                    // the PayPal locale and as the lang parameter of the return URLs.
                    String localeCode = System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
                    String returnURL = ExpressCheckoutReturnURLOk(this._Commande.Id, this._Consommateur.Id, localeCode);
                    String cancelURL = ExpressCheckoutReturnURLError(this._Commande.Id, this._Consommateur.Id, localeCode);
                    String hdrImgURL = ExpressCheckoutBandeauURL();

                    // The decimal total is converted to double for the PayPal request; the
                    // currency comes from the photographer's PhotDevise.
                    PayPalAPI.SetExpressCheckoutData setExpressCheckoutData = new PayPalAPI.SetExpressCheckoutData((double)this._MontantTotalCommande, returnURL, cancelURL);
                    if (this._Consommateur.Email != null && this._Consommateur.Email != "")
                    {
                        setExpressCheckoutData.Email = this._Consommateur.Email;
                    }
                    setExpressCheckoutData.CurrencyCode = this._Photographe.PhotDevise;
                    setExpressCheckoutData.LocaleCode = localeCode;
                    setExpressCheckoutData.HdrImg = hdrImgURL;
                    setExpressCheckoutData.HdrBorderColor = "7F9DB7";
                    setExpressCheckoutData.PayFlowColor = "7F9DB7";
                    setExpressCheckoutData.UserAction = "commit";

                    PayPalAPI.SetExpressCheckoutResult setExpressCheckoutResult = paypalAPI.SetExpressCheckout(setExpressCheckoutData);
                    if (setExpressCheckoutResult.Resultat == PayPalAPI.ResultatSetExpressCheckout.eFonctionEffectuee)
                    {
                        try
                        {
                            String strm_MessagePaiement = _Translator.GetTranslation("PaymentCommande.Message.MsgOuverturePagePayPal");
                            System.Threading.Thread.Sleep(200);

                            Process process = new System.Diagnostics.Process();
                            string nav = GetDefaultBrowser();
                            process.StartInfo.FileName = nav;
                            process.StartInfo.Arguments = setExpressCheckoutResult.RedirectURL;
                            // Pour être sur d'avoir une navigateur visible (NB : pose proleme avec Chrome, mais cela n'im¨pactera pas les tests)
                            process.StartInfo.CreateNoWindow = false;

                            // voir le traitement de "process_Exited"
                            Process[] procs = Process.GetProcessesByName(Path.GetFileNameWithoutExtension(process.StartInfo.FileName));
                            // Checked before the browser starts, because a browser already running
                            // may hand the URL to its existing instance and exit at once;
                            // process_Exited relies on this flag.
                            _ProcessusBrowserDejaDemarre = (procs.Length > 0);

                            try
                            {
                                // Exit notification lets finalisation run when the user closes the
                                // browser. A failure here is only logged, and the browser is still
                                // started.
                                process.EnableRaisingEvents = true;
                                process.Exited += new EventHandler(process_Exited);
                            }
                            catch (Exception exc_Process)
                            {
                                LOGGER.Info(" Exception sur EnableRaisingEvents, Exited... : " + exc_Process.Message + " - " + exc_Process.StackTrace);
                            }
                            process.Start();
                            try
                            {
                                // WaitForInputIdle throws InvalidOperationException for a process
                                // without a window loop or one that has already exited; that case
                                // is logged and ignored.
                                process.WaitForInputIdle();
                            }
                            catch (InvalidOperationException exc_WaitForInputIdle)
                            {
                                LOGGER.Info(" Exception sur WaitForInputIdle : " + exc_WaitForInputIdle.Message);
                            }
                            NavigateurWebAuPremierPlan();
                            // Reset after each launch so a browser exit from an earlier pass does
                            // not mark this one as closed.
                            _ProcessusBrowserFerme = false;

                            if (ReactiveConnexion())
                            {
                                // Saving the token lets later status reads tell "payment in
                                // progress" from "no payment".
                                _Service.SetOrderPaymentPayPal(_Demandeur, _Commande.Id, "", setExpressCheckoutResult.Token, "");
                            }
                            else
                            {
                                paiementExpressCheckoutErreurSystemewebservice = true;
                            }
                        }
                        catch (Exception e)
                        {
                            paiementExpressCheckoutErreurSystemewebservice = true;
                            LOGGER.Error(e.Message + " -> " + e.StackTrace);
                        }
                    }
                    else
                    {
                        paiementExpressCheckoutErreurSystemewebservice = true;
                    }
                }
            }
            catch (Exception e)
            {
                paiementExpressCheckoutErreurSystemewebservice = true;
                LOGGER.Error(e.Message + " -> " + e.StackTrace);
            }

            // Error outcome: the form's only button closes it, which makes the session loop try a
            // fresh checkout.
            if (paiementExpressCheckoutErreurSystemewebservice)
            {
                handlerBouton1Action = new EventHandler(FermerFenetre_Click);
                strBoutonAction = _Translator.GetTranslation("PaymentCommande.Message.BtnPaiementExpressCheckoutAnomalie");
                if (paiementExpressCheckoutErreurConnexionService || paiementExpressCheckoutErreurGetAnomalie)
                {
                    strMessagePaiement = _Translator.GetTranslation("PaymentCommande.Message.MsgPaiementExpressCheckoutConnexionPerdue");
                }
                else if (paiementExpressCheckoutErreurCMDPayee)
                {
                    // An order already paid gets the same generic error text as other failures.
                    strMessagePaiement = _Translator.GetTranslation("PaymentCommande.Message.MsgPaiementExpressCheckoutErreur");
                }
                else
                {
                    strMessagePaiement = _Translator.GetTranslation("PaymentCommande.Message.MsgPaiementExpressCheckoutErreur");
                }
            }
            else
            {
                // Success outcome: the first button re-reads the payment status and the second
                // brings the browser to the front.
                strMessagePaiement = _Translator.GetTranslation("PaymentCommande.Message.MsgPaiementExpressCheckout");
                strBoutonAction = _Translator.GetTranslation("PaymentCommande.Message.BtnPaiementExpressCheckout");
                handlerBouton1Action = new EventHandler(TerminerPaiementExpressCheckout_Click);
                strBoutonMessage2 = _Translator.GetTranslation("PaymentCommande.Message.Btn1erPlan");
                handlerBouton2Action = new EventHandler(NavigateurWebAuPremierPlan_Click);
            }

            // The form is only queued here; PaiementExpressCheckout shows it after the init dialog
            // returns.
            FrmPaymentPayPalAttente frmP2 = new FrmPaymentPayPalAttente(strBoutonMessage, strMessagePaiement, strBoutonAction
                                                                , handlerBouton1Action, strBoutonMessage2, handlerBouton2Action);
            frmP2.FormClosing += FormClosing;
            _FrmAAfficher.Add(frmP2);

            return !paiementExpressCheckoutErreurSystemewebservice;
        }

        // gestion affichage fenetre en attente PaypPal
        private void process_Exited(object sender, EventArgs e)
        {
            // si deja demarré et reuse -> l'event ne se déclanche pas; processus toujours présent
            // si deja demarré et nouveau -> l'event se déclanche au premier tir.. le processus bascule immmédiatement !!!! On ne veut pas tenir ce cas !!!
            // si pas deja demarré et nouveau -> l'event se déclanche au fermeture complête du processus
            if (_ProcessusBrowserDejaDemarre)
            {
                // When the browser was already running, an exit of the launched process with under
                // one second of CPU time while same-named processes remain is treated as a
                // hand-off to the running instance and ignored.
                Process[] procs = Process.GetProcessesByName(System.IO.Path.GetFileNameWithoutExtension(GetDefaultBrowser()));
                int procCount = procs.Length;
                var p = sender as Process;

                if (procCount > 0 && p != null)
                {
                    // basculement immédiat du proc ... attente si proc n'a pas presque pas consommé de CPU (proc pas encore actif)
                    if (p.TotalProcessorTime.TotalSeconds < 1)
                    {
                        return;
                    }
                }
            }

            // Process exit events arrive off the UI thread; TraiterFinalisationPaiementEnLigne
            // handles that through the dispatcher when closing the current form.
            _ProcessusBrowserFerme = true;
            TraiterFinalisationPaiementEnLigne(); // traite différent si navigateur fermé ou pas.. voir _ResultatPaiement != ResultatPaymentCommande.PAIEMENT_EFFECTUE
        }

        /// <summary>
        /// Re-reads the order's payment status and queues a form describing it: paid, still in
        /// progress, not completed, or connection lost. It then closes the form currently shown so
        /// the session loop displays the new one. It can run from a button, from FormClosing or
        /// from the browser exit event.
        /// </summary>
        private void TraiterFinalisationPaiementEnLigne()
        {
            bool paiementExpressCheckoutErreurSystemewebservice = false;
            bool paiementExpressCheckoutErreurConnexionService = false;

            String strBoutonMessage = "";
            String strMessagePaiement = "";
            String strBoutonAction = "";
            String strBoutonMessage2 = "";
            System.EventHandler handlerBouton1Action = new EventHandler(FermerFenetre_Click);
            System.EventHandler handlerBouton2Action = new EventHandler(NavigateurWebAuPremierPlan_Click);
            String strPaiementStatut = "";

            strBoutonMessage = _Translator.GetTranslation("PaymentCommande.Message.TtlPayPalAttente");

            if (!ReactiveConnexion())
            {
                paiementExpressCheckoutErreurSystemewebservice = true;
            }
            else
            {
                try
                {
                    CommandePaymentPayPal cmdPaiementData = _Service.GetOrderPaymentPayPal(_Commande.Id, _Consommateur.Id);
                    // A missing record or status leaves the status empty, which counts as not
                    // paid.
                    if (cmdPaiementData != null && cmdPaiementData.StatutReglement != null)
                        strPaiementStatut = cmdPaiementData.StatutReglement.ToUpper();

                    // Only CB_OK, CB_AT, EUR, CB_AD and PAK count as paid here. CB_AN, CB_ER, an empty status
                    // and any other value leave _ResultatPaiement unchanged.
                    switch (strPaiementStatut)
                    {
                        case "CB_OK":
                        case "CB_AT":
                        case "EUR":
                        case "CB_AD":
                        case "PAK":
                            {
                                strMessagePaiement = _Translator.GetTranslation("PaymentCommande.Message.MsgPaiementExpressCheckoutOk");
                                strBoutonAction = _Translator.GetTranslation("PaymentCommande.Message.BtnPaiementExpressCheckoutOkOuEnAttente");
                                _ResultatPaiement = ResultatPaymentCommande.PAIEMENT_EFFECTUE;
                            }
                            break;
                        case "CB_AN":
                            break;
                        case "CB_ER":
                            break;
                        case "":
                            break;
                    }

                    // Not paid: "in progress" needs the browser still open, no status yet and a
                    // saved token; any other case is reported as not completed.
                    if (_ResultatPaiement != ResultatPaymentCommande.PAIEMENT_EFFECTUE)
                    {
                        if (!_ProcessusBrowserFerme && strPaiementStatut == "" && cmdPaiementData != null && cmdPaiementData.TokenPayPal != null && cmdPaiementData.TokenPayPal.Length > 0)
                        {
                            strMessagePaiement = _Translator.GetTranslation("PaymentCommande.Message.MsgPaiementExpressCheckoutEnCours");
                            strBoutonAction = _Translator.GetTranslation("PaymentCommande.Message.BtnPaiementExpressCheckoutEnCours");
                            strBoutonMessage2 = _Translator.GetTranslation("PaymentCommande.Message.Btn1erPlan");
                        }
                        else
                        {
                            strMessagePaiement = _Translator.GetTranslation("PaymentCommande.Message.MsgPaiementExpressCheckoutNonAbouti");
                            strBoutonAction = _Translator.GetTranslation("PaymentCommande.Message.BtnPaiementExpressCheckoutAnomalie");
                        }
                    }
                }
                catch (Exception exc_ModifyOrderPaymentStatus)
                {
                    paiementExpressCheckoutErreurSystemewebservice = true;
                    paiementExpressCheckoutErreurConnexionService = true;
                    LOGGER.Error(exc_ModifyOrderPaymentStatus.Message + " -> " + exc_ModifyOrderPaymentStatus.StackTrace);
                }
            }

            // Only an exception during the status read is reported as a lost connection; a failed
            // reconnect leaves the message and button text empty.
            if (paiementExpressCheckoutErreurSystemewebservice)
            {
                if (paiementExpressCheckoutErreurConnexionService)
                {
                    strMessagePaiement = _Translator.GetTranslation("PaymentCommande.Message.MsgPaiementExpressCheckoutConnexionPerdue");
                    strBoutonAction = _Translator.GetTranslation("PaymentCommande.Message.BtnPaiementExpressCheckoutAnomalie");
                }
            }

            // The first button always closes the form, so after a not-paid status the loop starts
            // a fresh checkout, while a paid status ends it.
            FrmPaymentPayPalAttente frmP2 = new FrmPaymentPayPalAttente(strBoutonMessage, strMessagePaiement, strBoutonAction
                                                                    , handlerBouton1Action, strBoutonMessage2, handlerBouton2Action);
            frmP2.FormClosing += FormClosing;
            _FrmAAfficher.Add(frmP2);

            // fermer la fenetre en cours d'affichage si present...
            if (null != _FrmAffiche && !_FrmAffiche.IsDisposed)
            {
                // The flag lets FormClosing pass without prompting. Dispatcher.Invoke runs the
                // close on the UI thread and waits, so the flag is reset only after the close has
                // happened.
                _FrmAfficheCanClose = true;
                App.Current.Dispatcher.Invoke((Action)(() =>
                {
                    _FrmAffiche.Close(); // sortie du frm
                }));
                _FrmAfficheCanClose = false;
            }
        }

        /// <summary>
        /// Raises the first process named like the default browser that has a main window,
        /// restoring it first if it is minimised; the other processes are left alone.
        /// </summary>
        private void NavigateurWebAuPremierPlan()
        {
            Process[] procs = Process.GetProcessesByName(Path.GetFileNameWithoutExtension(GetDefaultBrowser()));
            foreach (Process proc in procs)
            {
                IntPtr hWnd = proc.MainWindowHandle;
                if (hWnd != IntPtr.Zero)
                {
                    if (IsIconic(hWnd))
                    {
                        ShowWindowAsync(hWnd, SW_RESTORE);
                    }

                    SetForegroundWindow(hWnd);

                    return;
                }
            }
        }

        /// <summary>
        /// Case-insensitive test for the five settled codes CB_AD, CB_OK, CB_AT, EUR and PAK; a
        /// null record or null status counts as unpaid.
        /// </summary>
        private bool EstCommandePayee(CommandePaymentPayPal cmdPaiementData)
        {
            return (cmdPaiementData != null && cmdPaiementData.StatutReglement != null && (cmdPaiementData.StatutReglement.ToUpper() == "CB_AD" || cmdPaiementData.StatutReglement.ToUpper() == "CB_OK" || cmdPaiementData.StatutReglement.ToUpper() == "CB_AT"
                                                || cmdPaiementData.StatutReglement.ToUpper() == "EUR" || cmdPaiementData.StatutReglement.ToUpper() == "PAK"));
        }


        //PAYBOX 
        private bool PaiementPaybox()
        {

            // Paybox path: after the progress message, the page's Paybox popup receives this
            // instance and the summary page.
            string msgProgression = _Translator.GetTranslation("PageRecapCommandeAlbum.ProgressionCreationCommande.InitialisationPaiementCommande");
            this._PageRecap.MAJProgressionPaymentCommande(msgProgression);
            System.Threading.Thread.Sleep(SW_SHOWDEFAULT);

            // A true answer is returned as is; this method itself leaves _ResultatPaiement
            // unchanged.
            if (_PageRecap.payboxPayment.PaymentPopup(this,_PageRecap)){
                return true;}
            else
            {
                try
                {
                    // Any other answer marks the order "CB_AN"; a failure doing so is logged and
                    // the method still returns false.
                    _Service.ModifyOrderPaymentStatus(_Demandeur, _Commande.Id, "CB_AN");
                }
                catch (Exception e)
                {
                    App.SendExceptionToWebServiceLog(e);
                    LOGGER.Error(e.Message + " -> " + e.StackTrace);
                }
                return false;
            }
        }

        /// <summary>
        /// Requires a non-null photographer, unlike EffectuerPaiement.
        /// </summary>
        public Int32 PhotographeId
        {
            get { return _Photographe.Id; }
        }

        public Int32 CommandeId
        {
            get { return _Commande.Id; }
        }
        /// <summary>
        /// Closes the current waiting form without setting _FrmAfficheCanClose, so FormClosing
        /// applies its normal confirmation.
        /// </summary>
        void db()
        {
            _FrmAffiche.Close();
            return;
        }
    }
}
