/*
 * Runs a payment page modally inside a popup. PaymentPopup opens the popup over the calling page,
 * disables that page, and pumps the dispatcher until the popup closes. It returns true only if
 * OnPaymentDone ran. The page reports through OnPaymentCancel or OnPaymentDone, which write the
 * outcome to the shared fields and to PaymentCommande.ResultatPaiement before closing. Both
 * popupClose and popup_Closed re-enable the calling page.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Threading;

namespace TelriTia
{
    /// <summary>
    /// Logique d'interaction pour UserControlPayboxPayment.xaml
    /// </summary>
    public partial class UserControlPayboxPayment : UserControl
    {
        private Page callingPage;
        private bool? m_bPaymentOk;
        private string m_paymentError;
        private PaymentCommande m_infoCmd;

        public UserControlPayboxPayment()
        {
            InitializeComponent();
        }    

        public void popupStart(PaymentCommande infoCmd, Page callingPage)
        {
            // The outcome is reset for each run. If the popup closes without either callback,
            // m_bPaymentOk stays null and PaymentPopup returns false.
            m_bPaymentOk = null;
            m_paymentError = null;
            m_infoCmd = infoCmd;
            UserControlPayboxPaymentPage page = new UserControlPayboxPaymentPage(this, infoCmd);
            // The page takes 72% of each dimension, so a 1000x800 calling page gives a 720x576
            // page.
            page.Width = callingPage.ActualWidth * 72 / 100;
            page.Height = callingPage.ActualHeight * 72 / 100;
            this.popupFrame.Content = page;
            this.popup.PlacementTarget = callingPage;
            this.popup.IsOpen = true;
            callingPage.IsEnabled = false;
            this.callingPage = callingPage;
        }

        public void popupClose()
        {
            if (this.popup.IsOpen)
            {
                this.popup.IsOpen = false;
            }
            if (this.callingPage != null)
            {
                this.callingPage.IsEnabled = true;
            }            
            this.popupFrame.Content = null;
            this.popup.PlacementTarget = null;            
            // m_infoCmd is cleared here, which is why both callbacks set ResultatPaiement before
            // calling popupClose.
            m_infoCmd = null;
        }       

        private void UserControlPayboxPayment_Unloaded(object sender, RoutedEventArgs e)
        {
            popupClose();
            callingPage = null;
            this.Content = null;
        }

        private void popup_Closed(object sender, EventArgs e)
        {            
            if (this.callingPage != null)
            {
                this.callingPage.IsEnabled = true;
            }
            this.popupFrame.Content = null;
            this.popup.PlacementTarget = null;
        }

        public void OnPaymentCancel(UserControlPayboxPaymentPage page, string serror)
        {
            m_bPaymentOk = false;
            m_paymentError = serror;
            // A null or empty error counts as the consumer cancelling. Any error text marks a
            // payment-system failure.
            if (string.IsNullOrEmpty(serror))
            {
                m_infoCmd.ResultatPaiement = PaymentCommande.ResultatPaymentCommande.PAIEMENT_ANNULE_PAR_CONSOMMATEUR;
            }
            else
            {
                m_infoCmd.ResultatPaiement = PaymentCommande.ResultatPaymentCommande.PAIEMENT_IMPOSSIBLE_ERREUR_SYSTEME_PAIEMENT;
            }
            popupClose();
        }

        public void OnPaymentDone(UserControlPayboxPaymentPage page)
        {            
            m_bPaymentOk = true;
            m_paymentError = null;
            m_infoCmd.ResultatPaiement = PaymentCommande.ResultatPaymentCommande.PAIEMENT_EFFECTUE;
            popupClose();
        }

        public bool PaymentPopup(PaymentCommande infoCmd, Page callingPage)
        {
            popupStart(infoCmd, callingPage);
            try
            {
                while (this.popup.IsOpen)
                {
                    // Stops pumping once the dispatcher is shutting down, since queued work would
                    // no longer run and the popup might never close.
                    if (this.Dispatcher.HasShutdownStarted || this.Dispatcher.HasShutdownFinished)
                    {
                        break;
                    }
                    // Invoking an empty delegate at Background priority lets higher-priority
                    // queued work run first, such as input, rendering and the page callbacks. That
                    // is how the popup can close while this loop holds the same thread.
                    this.Dispatcher.Invoke(DispatcherPriority.Background, new ThreadStart(delegate { }));
                    // Sleeps 20 ms between pumps so the loop does not spin at full speed.
                    System.Threading.Thread.Sleep(20);                    
                }
            }
            finally
            {
                try
                {
                    // A second close is harmless because popupClose checks IsOpen and callingPage.
                    // Its errors are swallowed so they cannot hide an exception from the loop.
                    popupClose();
                }
                catch
                {
                }
            }
            // Both null and false give false.
            return (m_bPaymentOk == true);
        }
    }
}
