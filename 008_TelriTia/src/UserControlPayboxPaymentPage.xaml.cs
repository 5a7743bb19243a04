/*
 * Shows the payment site in a web browser and passes its outcome to the parent
 * UserControlPayboxPayment. The constructor installs a WebBrowserObject wrapping this page as the
 * browser's scripting object, then navigates to a URL built from the service client's endpoint.
 * The OnPaybox methods forward user cancellation and rejection to OnPaymentCancel, with the
 * rejection passing its error text, and acceptance to OnPaymentDone. Their id and code arguments
 * are not used.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using Zenrotix.TelriTia.Tools;
using System.Windows.Threading;

namespace TelriTia
{
    /// <summary>
    /// Logique d'interaction pour UserControlPayboxPaymentPage.xaml
    /// </summary>
    public partial class UserControlPayboxPaymentPage : Page
    {
        public UserControlPayboxPayment UCparent { get; set; }
        private PaymentCommande m_infoCmd;
        public UserControlPayboxPaymentPage(UserControlPayboxPayment parent, PaymentCommande infoCmd)
        {
            InitializeComponent();
            this.UCparent = parent;
            m_infoCmd = infoCmd;
            this.webBrowser.ObjectForScripting = new WebBrowserObject(this);
            this.webBrowser.Navigate(new Uri(this.payboxUrl(infoCmd.PhotographeId, infoCmd.CommandeId)));
        }

        ~UserControlPayboxPaymentPage()
        {
        }

        private void UserControlPayboxPaymentPage_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void btnPrecedent_Click(object sender, RoutedEventArgs e)
        {
            // The back button passes a null error, so it is recorded as a consumer cancellation.
            UCparent.OnPaymentCancel(this, null);
        }       

        private void UserControlPayboxPaymentPage_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }      

        private void UserControlPayboxPaymentPage_Unloaded(object sender, RoutedEventArgs e)
        {
            UCparent = null;
            m_infoCmd = null;
            // Detaches the scripting object built around this page before cleanup.
            webBrowser.ObjectForScripting = null;
            WpfUtil.WPFclean(this);
        }

        public void OnPayboxUserCancelled(string photid, string refcmd)
        {
            UCparent.OnPaymentCancel(this, null);
        }

        public void OnPayboxRejected(string photid, string refcmd, string pbxerror)
        {
            UCparent.OnPaymentCancel(this, pbxerror);
        }

        public void OnPayboxAccepted(string photid, string refcmd, string pbxauto)
        {
            UCparent.OnPaymentDone(this);
        }

        public string payboxUrl(int photid, int cmdid)
        {
            // For photid 12 and cmdid 345 this appends "?photid=12&refcmd=pb_345" to the base page
            // address.
            string urlstring = this.payboxUrl() + "?photid=" + photid.ToString() + "&refcmd=pb_" + cmdid.ToString();
 
            return urlstring;
        }

        public string payboxUrl()
        {
            string returnvalue = "";
            string urlextra = "ProcessPaymentPaybox.aspx";
            
            string url = App.SERVICE_CLIENT.Endpoint.Address.Uri.AbsoluteUri.ToString();
            // Swaps the service file name in the endpoint URI for the payment page, so the page
            // sits beside the service. If the endpoint does not contain that name, the URI comes
            // back unchanged.
            returnvalue = url.Replace("NorroVelService.svc", urlextra);
            return returnvalue;
        }
    }
}
