/*
 * Tests the Graph album import against JSON pages the test supplies. A static constructor
 * registers GraphCreator for the Graph prefix, so every WebRequest the library makes there becomes
 * a GraphRequest. That request logs its URI in Requested and answers from Pages, keyed by URI
 * path. Each test fills Pages under a lock, calls FacebookGraphPhoto and checks the albums, photos
 * or FacebookException that come back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using FacebookGraphAPI;
using Xunit;

namespace Tests.Libs
{
    /// <summary>
    /// Photo-album import (001) on Graph JSON served by the test: https://graph.facebook.com/ is
    /// answered in process through WebRequest.RegisterPrefix, so nothing goes out.
    /// </summary>
    public class FacebookAlbumsTests
    {
        /// <summary>
        /// Answer body by URI path. A path that is present but maps to null stands for a server
        /// that does not answer.
        /// </summary>
        private static readonly Dictionary<string, string> Pages = new Dictionary<string, string>();
        /// <summary>
        /// Full URIs in request order, so a test can check the query string the library built.
        /// </summary>
        private static readonly List<string> Requested = new List<string>();

        static FacebookAlbumsTests()
        {
            // Registration is process-wide and happens once, before any test in this class runs.
            WebRequest.RegisterPrefix("https://graph.facebook.com/", new GraphCreator());
        }

        /// <summary>
        /// Turns single quotes into double quotes so the JSON can be written inside C# strings.
        /// </summary>
        private static string Json(string s) { return s.Replace('\'', '"'); }

        [Fact]
        public void GetAlbums_ReadsEveryPageOfAlbumsAndThePhotosOfAnAlbum()
        {
            // Pages and Requested are static and shared by every test, so each test holds this
            // lock while it sets them up and runs its calls.
            lock (Pages)
            {
                // The paging.next link sends the library to a second page, /me/albums2. The test
                // expects it to follow that link and append a2 after a1.
                Pages["/me/albums"] = Json("{'data':[{'id':'a1','name':'Vacances'}],'paging':{'next':'https://graph.facebook.com/me/albums2'}}");
                Pages["/me/albums2"] = Json("{'data':[{'id':'a2','name':''}]}");
                Pages["/a1/photos"] = Json("{'data':[{'id':'p1','name':'Plage','updated_time':'2010-08-17T18:46:27+0200','source':'https://cdn.test/p1.jpg?x=1'," +
                    "'images':[{'height':720,'width':960,'source':'https://cdn.test/p1_b.jpg'},{'height':240,'width':320,'source':'https://cdn.test/p1_s.jpg'}]}]}");
                // Cleared here so that Requested[0] is this test's first request.
                Requested.Clear();

                FacebookGraphPhoto graph = new FacebookGraphPhoto("tok|en");
                FacebookAlbums albums = graph.GetAlbums();

                Assert.Equal(new[] { "a1", "a2" }, new List<string>(albums.Keys).ToArray());
                Assert.Equal("Vacances", albums["a1"].Name);
                Assert.Equal("a2", albums["a2"].Name);           // no name: the id
                // The token's '|' is expected to be URL-encoded as %7c in the query string.
                Assert.Contains("access_token=tok%7cen", Requested[0]);

                FacebookPhoto photo = albums.RetrievePhotoFromFilePath(Path.Combine("t", "p1-2.jpg"));
                Assert.NotNull(photo);
                Assert.Equal("Plage", photo.Name);
                // 18:46:27 at +0200 is expected to come back as 16:46:27, the UTC time.
                Assert.Equal(new DateTime(2010, 8, 17, 16, 46, 27), photo.Date);
                Assert.Equal("facebook:p1.jpg", photo.Vpath);
                Assert.Equal(2, photo.Count);
                // Asks for 300 by 300 and expects the 320-wide image. With -1 by -1 it expects the
                // 960-wide one.
                Assert.Equal(320, photo.GetFile(300, 300).Width);
                Assert.Equal(960, photo.GetFile(-1, -1).Width);
            }
        }

        [Fact]
        public void GraphErrorObject_BecomesFacebookExceptionWithItsType()
        {
            lock (Pages)
            {
                Pages["/me/albums"] = Json("{'error':{'type':'OAuthException','message':'Invalid OAuth access token.'}}");

                FacebookException ex = Assert.Throws<FacebookException>(() => new FacebookGraphPhoto("bad").GetAlbums());

                Assert.Equal("OAuthException", ex.Type);
                Assert.Equal("Invalid OAuth access token.", ex.Message);
            }
        }

        [Fact]
        public void NoServerAnswer_BecomesAFacebookConnectionError()
        {
            lock (Pages)
            {
                // The key is present with a null value, unlike a missing key, so GetResponse
                // throws instead of answering an empty list.
                Pages["/me/albums"] = null;   // connection refused: no response at all

                FacebookException ex = Assert.Throws<FacebookException>(() => new FacebookGraphPhoto("tok").GetAlbums());

                Assert.Equal("RequestFailed", ex.Type);
                Assert.IsType<WebException>(ex.InnerException);
            }
        }

        private class GraphCreator : IWebRequestCreate
        {
            public WebRequest Create(Uri uri) { return new GraphRequest(uri); }
        }

        private class GraphRequest : WebRequest
        {
            private readonly Uri _uri;
            private WebHeaderCollection _headers = new WebHeaderCollection();

            public GraphRequest(Uri uri) { _uri = uri; }

            public override Uri RequestUri { get { return _uri; } }
            public override string Method { get; set; }
            public override WebHeaderCollection Headers { get { return _headers; } set { _headers = value; } }
            public override ICredentials Credentials { get; set; }
            public override IWebProxy Proxy { get; set; }
            public override string ContentType { get; set; }
            public override long ContentLength { get; set; }
            public override int Timeout { get; set; }
            public override bool PreAuthenticate { get; set; }

            public override WebResponse GetResponse()
            {
                Requested.Add(_uri.AbsoluteUri);
                string body;
                // A path with no entry answers an empty data list, so an album's photos page that
                // was never set reads as no photos.
                if (!Pages.TryGetValue(_uri.AbsolutePath, out body)) body = "{'data':[]}".Replace('\'', '"');
                // A ConnectFailure WebException, which the test expects to be wrapped in a
                // FacebookException of type RequestFailed.
                if (body == null) throw new WebException("Connection refused", WebExceptionStatus.ConnectFailure);
                return new GraphResponse(_uri, body);
            }
        }

        private class GraphResponse : WebResponse
        {
            private readonly Uri _uri;
            private readonly byte[] _body;

            public GraphResponse(Uri uri, string body) { _uri = uri; _body = Encoding.UTF8.GetBytes(body); }

            public override Uri ResponseUri { get { return _uri; } }
            public override long ContentLength { get { return _body.Length; } set { } }
            public override string ContentType { get { return "application/json; charset=UTF-8"; } set { } }
            public override WebHeaderCollection Headers { get { return new WebHeaderCollection(); } }
            /// <summary>
            /// A new stream on each call, so the body can be read more than once.
            /// </summary>
            public override Stream GetResponseStream() { return new MemoryStream(_body); }
            public override void Close() { }
        }
    }
}
