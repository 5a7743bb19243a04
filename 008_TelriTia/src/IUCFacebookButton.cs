using System.Windows.Controls;
using FacebookGraphAPI;

namespace TelriTia
{
    /// <summary>
    /// Page that hosts a UserControlFacebookButton and receives the result of the Facebook
    /// import: start of the login, cancel (or failure), and the imported albums.
    /// </summary>
    public interface IUCFacebookButton
    {
        void OnFacebookStart();
        void OnFacebookCancel();
        /// <summary>graph and albums are null when no Facebook import took place.</summary>
        void OnFacebookImportOk(FacebookGraph graph, FacebookAlbums albums);
        Page FacebookCallingPage();
    }
}
