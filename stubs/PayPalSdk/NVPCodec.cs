// A stand-in for the PayPal SDK's NVPCodec (com.paypal.sdk.util): the name=value pairs of an NVP
// request or response.
using System.Collections.Specialized;
using System.Text;
using System.Web;

namespace com.paypal.sdk.util
{
    /// <summary>
    /// A missing name reads as null. Encode gives url-encoded pairs joined by '&amp;', e.g.
    /// {METHOD:"SetExpressCheckout", DESC:"a b"} gives "METHOD=SetExpressCheckout&amp;DESC=a+b";
    /// Decode reads that form back.
    /// </summary>
    public class NVPCodec : NameValueCollection
    {
        public string Encode()
        {
            StringBuilder sb = new StringBuilder();

            foreach (string key in AllKeys)
            {
                if (sb.Length > 0) sb.Append('&');

                sb.Append(HttpUtility.UrlEncode(key)).Append('=').Append(HttpUtility.UrlEncode(this[key] ?? ""));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Adds the pairs of nvpstring; a name already present takes the new value. A pair with no
        /// '=' is a name with an empty value.
        /// </summary>
        public void Decode(string nvpstring)
        {
            if (string.IsNullOrEmpty(nvpstring)) return;

            foreach (string pair in nvpstring.Split('&'))
            {
                if (pair.Length == 0) continue;

                int i = pair.IndexOf('=');
                string name = (i < 0) ? pair : pair.Substring(0, i);
                string value = (i < 0) ? "" : pair.Substring(i + 1);

                this[HttpUtility.UrlDecode(name)] = HttpUtility.UrlDecode(value);
            }
        }
    }
}
