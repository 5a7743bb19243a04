/*
 * Opens a browser window on the payment page served beside the service endpoint and reacts to the
 * page's outcome. TestLaunch registers a WebBrowserObject as the page's scripting object,
 * navigates to the URL built by payboxUrl and shows the form modally. Script in the page then
 * calls one of the object's three methods, each of which forwards to the matching On handler on
 * the form. Every handler closes the form; the rejected and accepted ones first show the details
 * in a message box.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using log4net;
using Zenrotix.TelriTia.ServiceClient.Service;
using System.Runtime;
using System.Runtime.InteropServices;
using System.ServiceModel;

namespace NorroVel
{
    public class FrmPayboxTest : Form
    {
        private NorroVelServiceClient _Service;

        public FrmPayboxTest(NorroVelServiceClient srv)
        {
            _Service = srv;
            InitializeComponent();
        }

        public void TestLaunch(int photid, string site, string rang, string id )
        {
            // ObjectForScripting is set before navigating so the page's script can reach it
            // through window.external.
            webBr.ObjectForScripting = new WebBrowserObject(this);
            webBr.Navigate(payboxUrl(photid, site, rang, id));
            ShowDialog();
        }

        public string payboxUrl(int photid, string site, string rang, string id)
        {
            // Example: site "1", rang "2", id "3" and photid 5 give
            // "...ProcessPaymentPaybox.aspx?pbxsite=1&pbxrang=2&pbxid=3&photid=5&refcmd=test_"
            // followed by the current tick count, so each call gets a distinct order reference.
            // The values are appended exactly as given.
            return payboxUrl() + "?pbxsite=" + site + "&pbxrang=" + rang + "&pbxid=" + id + "&photid=" + photid + "&refcmd=test_" + DateTime.Now.Ticks.ToString();
        }

        /// <summary>
        /// The page sits beside the service endpoint, e.g. .../NorroVelService.svc becomes
        /// .../ProcessPaymentPaybox.aspx. An address without that name is returned unchanged.
        /// </summary>
        public string payboxUrl()
        {
            string  ret_str = "",
                    pbx_pathfile = "ProcessPaymentPaybox.aspx";
            string service_uri = _Service.Endpoint.Address.Uri.AbsoluteUri.ToString();
            ret_str = service_uri.Replace("NorroVelService.svc", pbx_pathfile);
            
            return ret_str;
        }

        #region Accessed from WebBrowserObject

        /// <summary>
        /// A cancellation closes the form without showing a message.
        /// </summary>
        public void OnPayboxUserCancelled(String photid, String refcmd)
        {
            Close();
        }

        public void OnPayboxRejected(String photid, String refcmd, String pbxerror)
        {
            string s_msg = string.Format("Payment rejected (photid:{0}, refcmd:{1})!\n"+
                "pbx returns: {2}", photid, refcmd, pbxerror);
            MessageBox.Show(this, s_msg,
                    this.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            Close();
        }

        public void OnPayboxAccepted(String photid, String refcmd, String pbxauto)
        {
            string s_msg = string.Format("Payment accepted (photid:{0}, refcmd:{1})!\n" +
                "pbx autorization: {2}", photid, refcmd, pbxauto);
            MessageBox.Show(this, s_msg,
                    this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            Close();
        }
        #endregion

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.webBr = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            // 
            // webBr
            // 
            this.webBr.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBr.Location = new System.Drawing.Point(0, 0);
            this.webBr.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBr.Name = "webBr";
            this.webBr.Size = new System.Drawing.Size(864, 550);
            this.webBr.TabIndex = 0;
            // 
            // FrmPayboxTest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(864, 550);
            this.Controls.Add(this.webBr);
            this.Name = "FrmPayboxTest";
            this.Text = "Paybox Test";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.WebBrowser webBr;
    }

    /// <summary>
    /// WebBrowser requires a COM-visible object for ObjectForScripting. Each public method here can
    /// be called from the page's script and forwards to the form the object was created with.
    /// </summary>
    [ComVisible(true)]
    public class WebBrowserObject
    {
        private FrmPayboxTest m_frm;

        public WebBrowserObject(FrmPayboxTest frm)
        {
            m_frm = frm;
        }

        public void PayboxUserCancelled(String photid, String refcmd)
        {
            m_frm.OnPayboxUserCancelled(photid, refcmd);
        }

        public void PayboxRejected(String photid, String refcmd, String pbxerror)
        {
            m_frm.OnPayboxRejected(photid, refcmd, pbxerror);
        }

        public void PayboxAccepted(String photid, String refcmd, String pbxauto)
        {
            m_frm.OnPayboxAccepted(photid, refcmd, pbxauto);
        }

    }
}
