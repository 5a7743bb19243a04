/*
 * Wraps calls to the Graph API over HTTP. The getters and posters build a relative path plus query
 * or form arguments and pass them to the private Request, which adds the stored access token,
 * sends a GET or a form POST with WebClient, and returns the body as a JObject or throws
 * FacebookException; RequestToFile is the one download that bypasses it. The token comes from a
 * constructor, AppAccess, or the browser login: WebBrowserLoginAccess resets state, opens the
 * OAuth dialog with a cached random state value, and gives page script a WebBrowserObject whose
 * callbacks lead to OnFacebookLoginCodeSend or OnFacebookLoginErrorSend. Those exchange the code
 * for a token, load "me" and raise loginReady, loginError or loginCancel, so the URL and the
 * callbacks must use the same instance with no CloseAccess in between.
 */
using System;
using System.Windows.Forms;
using System.Net;
using System.IO;
using System.Text;
using System.Web;
using System.Security.Cryptography;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace FacebookGraphAPI
{
    public class FacebookGraph
    {
        /// <summary>
        /// Null means no token. When set, Request adds it to every call on a relative path, and
        /// PutObject refuses to run without it.
        /// </summary>
        private string m_accessToken;
        /// <summary>
        /// Lazily created by facebookState and cleared only by CloseAccess, so one value spans a
        /// login URL and its callback.
        /// </summary>
        private string m_facebookStateMake;
        /// <summary>
        /// The "me" object loaded after a successful browser login; it stays null until then, which
        /// is what loggedUser reports.
        /// </summary>
        private JObject m_loginObj;

        public delegate void loginReadyEvent(FacebookGraph graph);

        public delegate void loginErrorEvent(FacebookGraph graph, Exception ex,
                                             string errorCode, string errorReasonCode, string errorMsg);

        public delegate void loginCancelEvent(FacebookGraph graph);

        public FacebookGraph()
        {
        }
        public FacebookGraph(string accessToken)
        {
            m_accessToken = accessToken;
        }
        public FacebookGraph(string appId, string appSecret)
        {
            // Stores an app token of the form appId|appSecret instead of going through a browser
            // login.
            AppAccess(appId, appSecret);
        }

        // returns raw JSON

        public JObject GetObject(string id, FacebookDico args)
        {
            return Request(id, args, null);
        }

        /// <summary>
        /// Follows the paging.next link of an earlier result. It returns false with jobjRes null
        /// when there is no paging or next entry. The link is an absolute https URL, so Request
        /// sends it as given and adds no token.
        /// </summary>
        public bool GetObjectNext(JObject jobj, out JObject jobjRes)
        {
            jobjRes = null;

            JObject paging = jobj["paging"] as JObject;

            if (paging == null) return (false);

            JToken nextTk = paging["next"];

            if (nextTk == null) return (false);

            string next = nextTk.Value<string>();

            jobjRes = Request(next, null, null);

            return ((jobjRes != null));
        }

        public JObject GetObjects(FacebookDico args, params string[] ids)
        {
            // Joins the ids with commas, e.g. "1", "2", "3" gives "1,2,3"; no ids gives an empty
            // string.
            string sids = "";

            for (int i = 0; i < ids.Length; i++)
            {
                if (i == 0) sids += ids[i];
                else sids += "," + ids[i];
            }

            // A dictionary the caller passes in is changed, because the ids entry is written into
            // it.
            if (args == null) args = new FacebookDico();

            args["ids"] = sids;

            // The empty path makes the URL the API root with the ids in the query.
            return Request("", args, null);
        }

        // returns raw JSON

        public JObject GetConnections(string id, string connectionName, FacebookDico args)
        {
            return Request(id + "/" + connectionName, args, null);
        }

        // returns raw JSON

        public JObject PutObject(string parentObject, string connectionName, FacebookDico data)
        {
            // Posting needs a user or app token; without one no request is sent.
            if (m_accessToken == null)
                throw new FacebookException("Authentication", "Access Token Required");

            return Request(parentObject + "/" + connectionName, null, data);
        }

        // returns raw JSON

        //    A user can publish updates to his/her own stream.
        //    An app can also publish to the stream of a user, a page that is owned by the user, or a group that the user belongs to.
        //    The user must have granted the app the publish_actions permission, or that a page must have also granted the app the
        //    publish_actions permission. An app can also publish a post to a group on behalf of a user (see the Publishing to
        //    Groups page for info about group publishing with Graph API).

        public JObject PutWallPost(string message, FacebookDico attachment)
        {
            // A null attachment becomes an empty one, so the post can carry only the message.
            if (attachment == null)
                attachment = new FacebookDico();

            attachment.Add("message", message);

            return PutObject("me", "feed", attachment);
        }

        // returns raw JSON

        public JObject PutWallPost(string message, FacebookDico attachment, string profileId)
        {
            if (attachment == null)
                attachment = new FacebookDico();

            attachment.Add("message", message);

            return PutObject(profileId, "feed", attachment);
        }

        // returns raw JSON

        public JObject PutComment(string objectId, string message)
        {
            FacebookDico attachment = new FacebookDico();

            attachment.Add("message", message);

            return PutObject(objectId, "comments", attachment);
        }

        // returns raw JSON

        public JObject PutLike(string objectId)
        {
            // The empty data still makes Request send a POST instead of a GET; the token is then
            // put into this data.
            return PutObject(objectId, "likes", new FacebookDico());
        }

        public JObject DeleteObject(string id)
        {
            FacebookDico data = new FacebookDico();
            // The delete is sent as a POST carrying method=delete, not as an HTTP DELETE.
            data.Add("method", "delete");
            return Request(id, null, data);
        }

        private JObject Request(string path, FacebookDico args, FacebookDico postArgs)
        {
            return Request(path, args, postArgs, ResponseType.JSON);
        }

        /// <summary>
        /// Chooses how the response body is parsed; URLENCODED is passed only by the OAuth code
        /// exchange.
        /// </summary>
        private enum ResponseType : int
        {
            JSON = 0,
            URLENCODED = 1
        }

        // returns JSON

        private JObject Request(string path, FacebookDico args,
                                FacebookDico postArgs, ResponseType respType)
        {
            bool bIsFullPath = path != null && path.Length > 8 && path.Substring(0, 8) == "https://";

            // When posting, the token goes into the form body; otherwise it goes into the query,
            // and args is created when null so a GET still carries it.
            if ((!bIsFullPath) && (m_accessToken != null))
            {
                if (postArgs != null) postArgs["access_token"] = m_accessToken;
                else
                {
                    if (args == null) args = new FacebookDico();

                    args["access_token"] = m_accessToken;
                }
            }

            // Kept so that a body that can't be parsed after an HTTP error is reported through the
            // web error rather than the parse error.
            WebException wex = null;
            string result = "";

            using (WebClient wc = new WebClient())
            {
                wc.Encoding = System.Text.Encoding.UTF8;

                try
                {
                    string url;

                    // For full URLs, extra args are joined with "?" or "&", depending on whether a
                    // query is already present; relative paths always get the API base and a "?".
                    if (bIsFullPath)  // signed url ?
                    {
                        url = path;

                        if (args != null)
                        {
                            if (url.IndexOf('?') < 0)
                                url += "?";
                            else
                                url += "&";

                            url += FacebookDico.Encode(args);
                        }
                    }
                    else
                        url = "https://graph.facebook.com/" + path + "?" + FacebookDico.Encode(args);

                    // No post arguments means GET; otherwise the encoded arguments go as a
                    // form-urlencoded POST body.
                    if (postArgs == null) result = wc.DownloadString(url);
                    else
                    {
                        string postArgsStr = FacebookDico.Encode(postArgs);
                        wc.Headers.Add("Content-Type", "application/x-www-form-urlencoded");
                        result = wc.UploadString(url, "POST", postArgsStr);
                    }
                }

                catch (WebException ex)
                {   // error contents always returned

                    // The error body is read so that an API error object in it can be turned into
                    // a FacebookException below.
                    if (ex.Response != null)
                    {
                        StreamReader strm = new StreamReader(ex.Response.GetResponseStream(), wc.Encoding);

                        result = strm.ReadToEnd();
                    }

                    // Forced to JSON because error bodies are parsed as JSON even for a
                    // URL-encoded call.
                    respType = ResponseType.JSON;

                    wex = ex; // save WebException for later
                }
            } // using wc

            JObject apiResult = null;

            // Splits the body on '&' and '=' and keeps the values raw, not URL-decoded. For
            // "access_token=abc&expires=5", the '&' at index 16 yields "access_token=abc" and j
            // becomes 17; after the loop, "expires=5" is added as the last pair.
            if (respType == ResponseType.URLENCODED)
            {
                apiResult = new JObject();

                int i = 0, j = 0;

                while ((i = result.IndexOf('&', i + 1)) >= 0)
                {
                    string prop = result.Substring(j, i - j);

                    j = i + 1;

                    // Empty segments, such as those from "&&", are skipped.
                    if (prop == "") continue;

                    int k = prop.IndexOf('=');

                    // A segment with no '=' or with an empty key rejects the whole response.
                    if (k <= 0) throw new FacebookException("RequestRespInvalid", "Invalid request response");

                    apiResult.Add(prop.Substring(0, k), new JValue(prop.Substring(k + 1)));
                }

                string lastProp = result.Substring(j);
                int lastK = lastProp.IndexOf('=');

                // The final segment is added only when it has a non-empty key.
                if (lastK > 0) apiResult.Add(lastProp.Substring(0, lastK), new JValue(lastProp.Substring(lastK + 1)));
            }
            else
            {
                try
                {
                    // can return an error if this is not valid JSON

                    // Dates stay strings (Json.NET would make them DateTime values), as
                    // facebookDateParse reads updated_time in Facebook's own format.
                    apiResult = JObject.Load(new JsonTextReader(new StringReader(result)) { DateParseHandling = DateParseHandling.None });

                    // this COULD be an error message - check for and throw as exception

                    JToken error = apiResult["error"];

                    // A parsed body with an "error" object becomes a FacebookException built from
                    // its type and message.
                    if (error != null)
                    {
                        throw new FacebookException(error["type"].Value<string>(),
                                                    error["message"].Value<string>());
                    }
                }

                catch (FacebookException)
                {
                    // Rethrown as is, so the general catch below doesn't treat it as a parse
                    // failure.
                    throw;
                }

                catch // cannot parse to JSON object
                {
                    // Without an HTTP error the parse exception propagates; with one, control
                    // falls through to the RequestFailed exception below.
                    if (wex == null) throw;
                    // since wex is usually a better error to base things on
                }

                // After an HTTP failure this always throws, even when the body parsed without an
                // "error" object, and the WebException is kept as the inner exception.
                if (wex != null)
                {
                    // need to produce an error message

                    throw new FacebookException("RequestFailed", "Facebook connection error", wex);
                }
            }

            return apiResult;
        }

        /// <summary>
        /// Downloads straight to a file, with no token added and no JSON handling. Args are joined
        /// with "?" or "&amp;" as in Request.
        /// </summary>
        public void RequestToFile(string url, FacebookDico args, string sfile)
        {
            using (WebClient wc = new WebClient())
            {
                wc.Encoding = System.Text.Encoding.UTF8;

                if (args != null)
                {
                    if (url.IndexOf('?') >= 0)
                        wc.DownloadFile(url + "&" + FacebookDico.Encode(args), sfile);
                    else
                        wc.DownloadFile(url + "?" + FacebookDico.Encode(args), sfile);
                }
                else
                {
                    wc.DownloadFile(url, sfile);
                }
            } // using wc
        }

        // access without web browser login

        public void AppAccess(string appId, string appSecret)
        {
            m_accessToken = appId + '|' + appSecret;
        }

        // reset access - and cached tokens

        public void CloseAccess()
        {
            // Clearing the state makes the next facebookState read generate a new value.
            m_accessToken = null;
            m_facebookStateMake = null;
            m_loginObj = null;
        }

        // clear browser web cache

        public static void WebBrowserCacheClear()
        {
            WebBrowserCache.DeleteAll();
        }

        // generate facebook unique state

        public string facebookState
        {
            // 16 random bytes become 32 uppercase hex characters: BitConverter gives "0A-FF-...",
            // and removing the dashes gives "0AFF...". The value is cached until CloseAccess.
            get
            {
                if (m_facebookStateMake != null) return (m_facebookStateMake);

                byte[] stateBytes = new byte[16];

                using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
                {
                    rng.GetBytes(stateBytes);
                }

                return (m_facebookStateMake = BitConverter.ToString(stateBytes).Replace("-", ""));
            }
        }

        // external javascript/C# interface

        [System.Runtime.InteropServices.ComVisible(true)]
        public class WebBrowserObject
        {
            /// <summary>
            /// The object set as ObjectForScripting. Page script calls it with the login result,
            /// and it forwards the call together with the login parameters to m_graph.
            /// </summary>
            private FacebookGraph m_graph;
            private string m_appId;
            private string m_appSecret;
            private string m_redirectUri;

            public string appId
            {
                get { return (m_appId); }
            }
            /// <summary>
            /// Hidden from COM, so script in the page can't read it, while OnFacebookLoginCodeSend
            /// still reads it from C#.
            /// </summary>
            [System.Runtime.InteropServices.ComVisible(false)]
            public string appSecret
            {
                get { return (m_appSecret); }
            }
            public string redirectUri
            {
                get { return (m_redirectUri); }
            }

            public WebBrowserObject(FacebookGraph graph, string appId, string appSecret, string redirectUri)
            {
                m_graph = graph;
                m_appId = appId;
                m_appSecret = appSecret;
                m_redirectUri = redirectUri;
            }

            public void FacebookLoginCodeSend(string code, string state)
            {
                m_graph.OnFacebookLoginCodeSend(this, code, state);
            }

            public void FacebookLoginErrorSend(string errorCode, string errorReasonCode, string errorMsg, string state)
            {
                // The null exception tells the handler that this came from script, so the state
                // check applies.
                m_graph.OnFacebookLoginErrorSend(this, null, errorCode, errorReasonCode, errorMsg, state);
            }
        }

        // build the login url lqunch from web browser

        public string WebBrowserLoginUrl(string appId, string appSecret, string redirectUri, string scope)
        {
            // Only redirectUri is URL-encoded; appId and scope are inserted as given, and
            // appSecret is not used. Reading facebookState here creates the value that the
            // callbacks compare against.
            string url =
                "https://www.facebook.com/dialog/oauth/?" +
                 "client_id=" + appId +
                 "&redirect_uri=" + HttpUtility.UrlEncode(redirectUri) +
                 "&state=" + facebookState +
                 "&scope=" + scope +
                 "&response_type=code" +
                 "&display=popup";

            return (url);
        }

        // luanch login web browser

        public void WebBrowserLoginAccess(WebBrowser webBrowser,
                                          string appId, string appSecret, string redirectUri,
                                          string scope)
        {
            // Drops any earlier token, user object and state, so this login gets a fresh state
            // value.
            CloseAccess();

            string url = WebBrowserLoginUrl(appId, appSecret, redirectUri, scope);

            // The WinForms browser requires a ComVisible object here, which WebBrowserObject is.
            webBrowser.ObjectForScripting = new WebBrowserObject(this, appId, appSecret, redirectUri);

            webBrowser.Navigate(url);
        }

        /// <summary>
        /// Same steps as the WinForms overload, for the WPF browser, whose Navigate takes a Uri.
        /// </summary>
        public void WebBrowserLoginAccess(System.Windows.Controls.WebBrowser webBrowser,
                                          string appId, string appSecret, string redirectUri,
                                          string scope)
        {
            CloseAccess();

            string url = WebBrowserLoginUrl(appId, appSecret, redirectUri, scope);

            webBrowser.ObjectForScripting = new WebBrowserObject(this, appId, appSecret, redirectUri);

            webBrowser.Navigate(new Uri(url));
        }

        // informations about user connected

        public string loggedUserName
        {
            // Requires loggedUser to be true and a "username" field in the "me" object; otherwise
            // the indexer result is null and ToString throws.
            get { return (m_loginObj["username"].ToString()); }
        }

        public JObject loggedUserObject
        {
            get { return (m_loginObj); }
        }

        public bool loggedUser
        {
            get { return (m_loginObj != null); }
        }

        // other thread

        protected void OnFacebookLoginCodeSend(WebBrowserObject webBr, string code, string state)
        {
            // Any failure here, including one thrown by a loginReady handler, is routed to
            // loginError with the exception attached.
            try
            {
                // check for attacks

                if (state != facebookState)
                {
                    // The state returned must equal the one put in the login URL.
                    throw new FacebookException("InvalidLoginRet",
                                                "Invalid login state !\n" + state + " != " + facebookState);
                }

                // get token

                FacebookDico args = new FacebookDico();

                // These go in the POST body. After CloseAccess there is no token yet, so Request
                // adds none.
                args.Add("grant_type", "authorization_code");
                args.Add("client_id", webBr.appId);
                args.Add("client_secret", webBr.appSecret);
                args.Add("code", code);
                args.Add("redirect_uri", webBr.redirectUri);

                // The body is parsed as key=value pairs; if the server answers with an HTTP error,
                // Request parses it as JSON instead.
                JObject token = Request("oauth/access_token", null, args, ResponseType.URLENCODED);

                JToken access_token = token["access_token"];

                if (access_token == null)
                {
                    throw new FacebookException("InvalidLoginRet",
                                                "Invalid login response !\n" + token.ToString());
                }

                // Stored before the "me" request so that request is authenticated.
                m_accessToken = access_token.Value<string>();

                // get informations about user connected

                m_loginObj = GetObject("me", null);

                loginReady(this);
            }

            catch (Exception ex)
            {
                OnFacebookLoginErrorSend(webBr, ex, null, null, null, null);
            }
        }

        // other thread

        protected void OnFacebookLoginErrorSend(WebBrowserObject webBr, Exception ex,
                                                string errorCode, string errorReasonCode, string errorMsg,
                                                string state)
        {
            // check for attacks

            if ((ex == null) && (state != "") && (state != facebookState))
            {
                // This runs only for errors reported by script, and an empty state skips it. The
                // exception is not caught here, so it goes back to the script's call.
                throw new FacebookException("InvalidLoginRet",
                                            "Invalid login state !\n" + state + " != " + facebookState);
            }

            // check for user denied
            // errorReason=user_denied&
            // error=access_denied&
            // error_description=The+user+denied+your+request.

            if ((errorCode == "access_denied") && (errorReasonCode == "user_denied"))
            {
                // A user denial raises loginCancel instead of loginError.
                OnFacebookLoginCancel(webBr);
                return;
            }

            // A missing message falls back to the exception's message, or to a fixed text.
            if (string.IsNullOrEmpty(errorMsg))
            {
                if (ex != null) errorMsg = ex.Message;
                else errorMsg = "Unknown facebook error";
            }

            if (string.IsNullOrEmpty(errorCode))
            {
                // A missing code falls back to the exception's full type name, or to "Unknown".
                if (ex != null) errorCode = ex.GetType().ToString();
                else errorCode = "Unknown";
            }

            loginError(this, ex, errorCode, errorReasonCode, errorMsg);
        }

        // other thread

        protected void OnFacebookLoginCancel(WebBrowserObject webBr)
        {
            loginCancel(this);
        }

        public event loginReadyEvent loginReady;            // access is ready

        public event loginErrorEvent loginError;            // error occured

        public event loginCancelEvent loginCancel;          // user canceled

        // Convert a Facebook Date String to a .NET DateTime
        // Facebook returns dates in the format (for en-us):
        // 2010-08-17T18:46:27+0000
        // Note: Facebook Documetation says that these should
        // be in ISO-8601, but they are not.
        public static DateTime facebookDateParse(string photoDate)
        {
            // must be 24 chars long
            if (photoDate.Length != 24) throw new Exception("Invalid facebook date string");

            // break out the pieces
            int year = int.Parse(photoDate.Substring(0, 4));
            // Digits are read at fixed offsets of the 24-character form yyyy-MM-ddTHH:mm:ss+hhmm;
            // for "2010-08-17T18:46:27+0000", month is "08", hour is "18" and the offset parts are
            // "00" and "00".
            int month = int.Parse(photoDate.Substring(5, 2));
            int day = int.Parse(photoDate.Substring(8, 2));
            int hour = int.Parse(photoDate.Substring(11, 2));
            int minute = int.Parse(photoDate.Substring(14, 2));
            int second = int.Parse(photoDate.Substring(17, 2));
            int tzHour = int.Parse(photoDate.Substring(20, 2));
            int tzMin = int.Parse(photoDate.Substring(22, 2));

            // Built with Unspecified kind from the local fields.
            DateTime Utime =
                new DateTime(year, month, day, hour, minute, second);

            // The offset is subtracted to reach UTC, e.g. 18:46:27 with "+0200" becomes 16:46:27.
            Utime = Utime.AddHours(-tzHour);
            Utime = Utime.AddMinutes(-tzMin);

            return Utime;
        }
    }
}
