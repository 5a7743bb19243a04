using System.Collections.Generic;
using System.Text;
using System.Web;

namespace FacebookGraphAPI
{
    /// <summary>
    /// Name/value arguments of a Graph request (query string or form body).
    /// </summary>
    public class FacebookDico : Dictionary<string, string>
    {
        /// <summary>
        /// URL-encodes the pairs as name=value joined by '&amp;', e.g. {a:"1 2", b:"x"} gives "a=1+2&amp;b=x".
        /// A null dictionary gives "".
        /// </summary>
        public static string Encode(FacebookDico dico)
        {
            if (dico == null) return ("");

            StringBuilder sb = new StringBuilder();

            foreach (KeyValuePair<string, string> kvp in dico)
            {
                if (sb.Length > 0) sb.Append('&');

                sb.Append(HttpUtility.UrlEncode(kvp.Key));
                sb.Append('=');
                sb.Append(HttpUtility.UrlEncode(kvp.Value ?? ""));
            }

            return (sb.ToString());
        }
    }
}
