/*
 * Runs a Facebook photo import from a click. A new FacebookGraphPhoto is created and its three
 * login events are hooked, then a popup holding a WebBrowser shows the login. When login succeeds,
 * the albums are read in a BackgroundWorker and handed to the hosting page. On error or cancel,
 * the popup closes and the page gets OnFacebookCancel. The shared state is _Graph: every callback
 * compares its graph with _Graph, and popupClose or a new click resets it, so late events from an
 * abandoned login are dropped.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using FacebookGraphAPI;

namespace TelriTia
{
    /// <summary>
    /// Facebook photo import: opens the Facebook login (OAuth in a WebBrowser popup) with the
    /// photographer's Facebook application, then loads the user's albums and hands them to the
    /// hosting page through IUCFacebookButton.
    /// </summary>
    public partial class UserControlFacebookButton : UserControl
    {
        /// <summary>Permission asked to the user: read his photos.</summary>
        private const string FACEBOOK_SCOPE = "user_photos";

        /// <summary>Page of the service site that the login redirects to; its script hands the
        /// code back through window.external.</summary>
        private const string FACEBOOK_REDIRECT_PAGE = "FacebookLogin.aspx";

        private IUCFacebookButton _Interface = null;
        /// <summary>
        /// The login in progress, or null when there is none. Each callback ignores any graph that
        /// is not this object.
        /// </summary>
        private FacebookGraphPhoto _Graph = null;

        public UserControlFacebookButton()
        {
            InitializeComponent();
            // The translator exists once the application has started (not in the designer).
            if (App.TRANSLATOR != null)
                Translate();
        }

        /// <summary>
        /// Page receiving the import events (null = none, the button does nothing).
        /// </summary>
        public IUCFacebookButton Interface
        {
            get { return _Interface; }
            set { _Interface = value; }
        }

        public void Translate()
        {
            lblFacebookImport.Text = App.TRANSLATOR.GetTranslation("UserControlFacebookButton.Import");
            txtTitre.Text = App.TRANSLATOR.GetTranslation("UserControlFacebookButton.Titre");
            txtEnCours.Text = App.TRANSLATOR.GetTranslation("UserControlFacebookButton.ChargementAlbums");
            btnAnnuler.Content = App.TRANSLATOR.GetTranslation("UserControlFacebookButton.Annuler");
        }

        /// <summary>
        /// URL the Facebook login redirects to: a page next to the web service.
        /// </summary>
        private static string RedirectUri()
        {
            string url = App.SERVICE_CLIENT.Endpoint.Address.Uri.AbsoluteUri.ToString();
            // For example, an endpoint URL ending in /NorroVelService.svc becomes the same URL
            // ending in /FacebookLogin.aspx. If that name is absent from the endpoint URL, the URL
            // is returned unchanged.
            return url.Replace("NorroVelService.svc", FACEBOOK_REDIRECT_PAGE);
        }

        public void btnImageFacebookImport_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The click does nothing when there is no page, when App.facebookOk is false, or while
            // a login popup is already open. A second click therefore cannot start a parallel
            // login.
            if (_Interface == null || !App.facebookOk || popupLogin.IsOpen)
                return;

            // The page is told of the start before the try block. A failure inside the try then
            // reaches importFailed, which sends the matching OnFacebookCancel.
            _Interface.OnFacebookStart();

            try
            {
                // Any earlier graph is unhooked first, so its late events no longer reach this
                // control's handlers.
                graphRelease();
                _Graph = new FacebookGraphPhoto();
                _Graph.loginReady += new FacebookGraph.loginReadyEvent(graph_loginReady);
                _Graph.loginError += new FacebookGraph.loginErrorEvent(graph_loginError);
                _Graph.loginCancel += new FacebookGraph.loginCancelEvent(graph_loginCancel);

                txtEnCours.Visibility = Visibility.Collapsed;
                webBrowserLogin.Visibility = Visibility.Visible;
                popupLogin.PlacementTarget = App.Current.MainWindow;
                popupLogin.IsOpen = true;

                // The login result does not come back as a return value but through the
                // loginReady, loginError or loginCancel events.
                _Graph.WebBrowserLoginAccess(webBrowserLogin,
                                             App.ENVIRONNEMENT.Photographe.FacebookAppID,
                                             App.ENVIRONNEMENT.Photographe.FacebookAppSecret,
                                             RedirectUri(), FACEBOOK_SCOPE);
            }
            catch (Exception ex)
            {
                App.LOGGER.Error("UserControlFacebookButton : login", ex);
                importFailed(ex.Message);
            }
        }

        private void graph_loginReady(FacebookGraph graph)
        {
            // BeginInvoke queues the work on the control's dispatcher thread, where the WPF
            // controls can be touched and _Graph compared.
            Dispatcher.BeginInvoke(new Action(delegate
            {
                // If the popup was closed or a new login started before this runs, _Graph is null
                // or a different object, and the event is dropped.
                if (!object.ReferenceEquals(graph, _Graph))
                    return;

                // Albums are read in the background; the popup shows the wait text meanwhile.
                webBrowserLogin.Visibility = Visibility.Collapsed;
                txtEnCours.Visibility = Visibility.Visible;

                // This local copy is captured by the worker, so GetAlbums and the completion test
                // both use this login's graph even after _Graph changes.
                FacebookGraphPhoto graphPhoto = _Graph;
                BackgroundWorker bgw = new BackgroundWorker();
                bgw.DoWork += delegate (object s, DoWorkEventArgs args) { args.Result = graphPhoto.GetAlbums(); };
                bgw.RunWorkerCompleted += delegate (object s, RunWorkerCompletedEventArgs args)
                {
                    // If the user cancelled while the albums were loading, popupClose has already
                    // nulled _Graph. The result is then discarded, and the page, which has already
                    // been sent OnFacebookCancel, gets nothing more.
                    if (!object.ReferenceEquals(graphPhoto, _Graph))
                        return;
                    if (args.Error != null)
                    {
                        App.LOGGER.Error("UserControlFacebookButton : albums", args.Error);
                        importFailed(args.Error.Message);
                        return;
                    }
                    // Closing the popup releases _Graph, but the page receives graphPhoto itself
                    // and can keep using it.
                    popupClose();
                    // _Interface is read once, so the null check and the call see the same value.
                    IUCFacebookButton itf = _Interface;
                    if (itf != null)
                        itf.OnFacebookImportOk(graphPhoto, (FacebookAlbums)args.Result);
                };
                bgw.RunWorkerAsync();
            }));
        }

        private void graph_loginError(FacebookGraph graph, Exception ex, string errorCode, string errorReasonCode, string errorMsg)
        {
            Dispatcher.BeginInvoke(new Action(delegate
            {
                if (!object.ReferenceEquals(graph, _Graph))
                    return;
                App.LOGGER.Error("UserControlFacebookButton : login error " + errorCode + " " + errorReasonCode + " " + errorMsg, ex);
                importFailed(errorMsg);
            }));
        }

        private void graph_loginCancel(FacebookGraph graph)
        {
            Dispatcher.BeginInvoke(new Action(delegate
            {
                if (!object.ReferenceEquals(graph, _Graph))
                    return;
                importCancel();
            }));
        }

        private void btnAnnuler_Click(object sender, RoutedEventArgs e)
        {
            importCancel();
        }

        private void importFailed(string msg)
        {
            // On failure the popup is closed, an error box is shown over the main window, and then
            // the page gets OnFacebookCancel exactly as it would on a cancel.
            popupClose();
            MessageBox.Show(App.Current.MainWindow,
                            App.TRANSLATOR.GetTranslation("UserControlFacebookButton.Message.InfoErreurImport") + Environment.NewLine + msg,
                            App.TRANSLATOR.GetTranslation("UserControlFacebookButton.Message.TitreErreurImport"),
                            MessageBoxButton.OK, MessageBoxImage.Error);
            IUCFacebookButton itf = _Interface;
            if (itf != null)
                itf.OnFacebookCancel();
        }

        private void importCancel()
        {
            popupClose();
            IUCFacebookButton itf = _Interface;
            if (itf != null)
                itf.OnFacebookCancel();
        }

        /// <summary>
        /// Closes the login popup and drops the login in progress (the albums already handed
        /// to the page stay valid).
        /// </summary>
        public void popupClose()
        {
            if (popupLogin.IsOpen)
            {
                popupLogin.IsOpen = false;
                // Navigating to null clears the login page. Any exception is ignored because the
                // popup is already closed.
                try { webBrowserLogin.Navigate((Uri)null); }
                catch (Exception) { }
            }
            // graphRelease runs even when the popup was not open, for example when called from
            // Unloaded.
            graphRelease();
        }

        private void graphRelease()
        {
            if (_Graph == null)
                return;
            // Removing with new delegate instances works because delegate equality compares the
            // target and method, not the instance.
            _Graph.loginReady -= new FacebookGraph.loginReadyEvent(graph_loginReady);
            _Graph.loginError -= new FacebookGraph.loginErrorEvent(graph_loginError);
            _Graph.loginCancel -= new FacebookGraph.loginCancelEvent(graph_loginCancel);
            _Graph = null;
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Unloading closes the popup and drops the login, so no late callback acts on a
            // control that has left the tree.
            popupClose();
        }
    }
}
