/*
 * Forwards Paybox payment results, meaning user cancel, rejection and acceptance, with their order
 * references, to the owning payment page. It is marked COM-visible so that COM callers can reach
 * these methods.
 */
using System.Runtime.InteropServices;

namespace TelriTia
{
    [ComVisibleAttribute(true)]
    public class WebBrowserObject
    {
        private UserControlPayboxPaymentPage m_frm;
        public WebBrowserObject(UserControlPayboxPaymentPage frm)
        {
            this.m_frm = frm;
        }
        public void PayboxUserCancelled(string photid, string refcmd)
        {
            m_frm.OnPayboxUserCancelled(photid, refcmd);
        }
        public void PayboxRejected(string photid, string refcmd, string pbxretour)
        {
            m_frm.OnPayboxRejected(photid, refcmd, pbxretour);
        }
        public void PayboxAccepted(string photid, string refcmd, string pbxretour)
        {
            m_frm.OnPayboxAccepted(photid, refcmd, pbxretour);
        }
    }
}
