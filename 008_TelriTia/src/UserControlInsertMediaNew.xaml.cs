/*
 * Builds a kiosk panel of media-source buttons (card reader, Bluetooth, smartphone, Facebook, shop
 * photo gallery, backup loading) whose visibility depends on application settings and the product
 * type. The constructor checks the settings, the Facebook flag and the "Shop Pictures" folder once
 * to decide which buttons appear, and records whether the gallery is available. The TypeProduit
 * setter later adjusts the gallery and backup buttons using that recorded flag. Clicks either open
 * one shared tooltip popup with translated instructions, forward to the embedded Facebook button,
 * or call its Interface, while the close button raises a bubbling Close routed event.
 */
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using System.Windows.Threading;

namespace TelriTia
{
    /// <summary>
    /// Logique d'interaction pour UserControlInsertMediaNew.xaml
    /// </summary>
    public partial class UserControlInsertMediaNew : UserControl
    {
        /// <summary>
        /// Set only by the constructor, true when the "Shop Pictures" folder held at least one
        /// file, so the TypeProduit setter never reveals a gallery button for an empty or missing
        /// folder.
        /// </summary>
        private bool _photoGalleryOk = false;
        /// <summary>
        /// Assigning this field does not run the setter, so until TypeProduit is assigned, button
        /// visibility reflects only the constructor's checks.
        /// </summary>
        private PageChoixAlbum.TypeProduit _typeProduit = PageChoixAlbum.TypeProduit.PHOTOBOOK;
        public PageChoixAlbum.TypeProduit TypeProduit
        {
            get { return _typeProduit; }
            set
            {
                _typeProduit = value;

                // The gallery button is shown for any product other than PHOTOBOOK, but only when
                // the gallery exists; otherwise it stays hidden as the constructor left it.
                if (_photoGalleryOk) { 
                    if (_typeProduit == PageChoixAlbum.TypeProduit.PHOTOBOOK)
                    {
                        imgBtnPhotoGallery.Visibility = Visibility.Hidden;
                        lblBtnPhotoGallery.Visibility = Visibility.Hidden;
                    }
                    else
                    {
                        imgBtnPhotoGallery.Visibility = Visibility.Visible;
                        lblBtnPhotoGallery.Visibility = Visibility.Visible;
                    }
                }

                // This check ignores the gallery flag: the backup-loading button is hidden for
                // PRINTS and shown for every other product type.
                if (_typeProduit == PageChoixAlbum.TypeProduit.PRINTS)
                {
                    imgBtnLoadPbf.Visibility = Visibility.Hidden;
                }
                else
                {
                    imgBtnLoadPbf.Visibility = Visibility.Visible;
                }
            }
        }



        /// <summary>
        /// Passes straight through to the embedded Facebook button, which holds the reference; the
        /// photo gallery click also calls through it, so it must be set before that button is
        /// clicked.
        /// </summary>
        public IUCFacebookButton Interface
        {
            set
            {
                this.btnFacebook.Interface = value;
            }
            get
            {
                return this.btnFacebook.Interface;
            }
        }


        /// <summary>
        /// With the bubbling strategy, any ancestor element can handle Close, not only the direct
        /// parent.
        /// </summary>
        public static readonly RoutedEvent CloseEvent = EventManager.RegisterRoutedEvent("Close", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UserControlInsertMediaNew));
        public event RoutedEventHandler Close
        {
            add { AddHandler(CloseEvent, value); }
            remove { RemoveHandler(CloseEvent, value); }
        }


        public UserControlInsertMediaNew()
        {
            InitializeComponent();

            Translate();
            
            if (Properties.Settings.Default.BLUETOOTH_ON)
            {
                // The label joins name and passkey with " : ", e.g. name "Kiosk" and passkey
                // "1234" give "Kiosk : 1234".
                this.lblBtnBluetooth.Content = string.Format("{0} : {1}", Properties.Settings.Default.BLUETOOTH_NAME, Properties.Settings.Default.BLUETOOTH_PASSKEY);
                this.imgBtnBluetooth.Visibility = Visibility.Visible;
                this.lblBtnBluetooth.Visibility = Visibility.Visible;
            }
            else
            {
                this.imgBtnBluetooth.Visibility = Visibility.Hidden;
                this.lblBtnBluetooth.Visibility = Visibility.Hidden;
            }

            if (Properties.Settings.Default.IPHONE_ON)
            {
                this.imgBtnSmartphone.Visibility = Visibility.Visible;
            }
            else
            {
                this.imgBtnSmartphone.Visibility = Visibility.Hidden;
            }

            if (App.facebookOk)
            {
                this.imgBtnFacebook.Visibility = Visibility.Visible;
            }
            else
            {
                this.imgBtnFacebook.Visibility = Visibility.Hidden;
            }

            // Resolved against the process's current working directory; the search below is
            // recursive, so a single file in any subfolder, such as Shop Pictures/Events, is
            // enough to enable the gallery.
            string appPath = System.IO.Path.GetFullPath("Shop Pictures");
            if (Directory.Exists(appPath) && Directory.GetFiles(appPath, "*", SearchOption.AllDirectories).Length > 0)
            {
                this.imgBtnPhotoGallery.Visibility = Visibility.Visible;
                this.lblBtnPhotoGallery.Visibility = Visibility.Visible;
                this.lblBtnPhotoGallery.Text = App.TRANSLATOR.GetTranslationDflt("UserControlInsertMedia.lblBtnPhotoGallery", "Shop Photo Gallery");
                _photoGalleryOk = true;
            }
            else
            {
                this.imgBtnPhotoGallery.Visibility = Visibility.Hidden;
                this.lblBtnPhotoGallery.Visibility = Visibility.Hidden;
                _photoGalleryOk = false;
            }

            App.ExeImageLoad("pictCardReader", this.imgCardReader);

        }

        ~UserControlInsertMediaNew()
        {
            btnFacebook.Interface = null;
        }


        public void Translate()
        {
            // Without a translator the label keeps its XAML text, but the Facebook button is still
            // asked to translate itself.
            if (App.TRANSLATOR != null)
            {
                lbInsertMedia.Text = App.TRANSLATOR.GetTranslation("UserControlInsertMedia.lbInsertMedia");
            }

            this.btnFacebook.Translate();
        }

        public void Hide()
        {
            toolTipHide();
            // Closes both this control's tooltip and the Facebook button's popup before hiding, so
            // no popup stays on screen over a hidden panel.
            btnFacebook.popupClose();

            this.Visibility = Visibility.Hidden;
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            RoutedEventArgs newEventArgs = new RoutedEventArgs(UserControlInsertMediaNew.CloseEvent);
            RaiseEvent(newEventArgs);
        }

        private void Media_Unloaded(object sender, RoutedEventArgs e)
        {
            // Clearing the interface and Content releases references held by the child tree; a
            // later reload would show an empty control.
            btnFacebook.Interface = null;
            this.Content = null;
        }

        private void imgBtnBluetooth_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.toolTipShow(this.imgBtnBluetooth,
                App.TRANSLATOR.GetTranslationDflt("UserControlInsertMedia.toolTip.Bluetooth", "Please connect your device to {0} with password key {1}\nto start photos transfer via bluetooth to this kiosk.", new string[] { Properties.Settings.Default.BLUETOOTH_NAME, Properties.Settings.Default.BLUETOOTH_PASSKEY }));
        }

        private void imgBtnSmartphone_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.toolTipShow(this.imgBtnSmartphone,
                App.TRANSLATOR.GetTranslationDflt("UserControlInsertMedia.toolTip.Smartphone", "Please connect your Smartphone to this kiosk using an USB cable."));
        }

        private void imgBtnPhotoGallery_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Reuses the Facebook import-completion callback with null arguments for the local
            // gallery; what happens next depends on the Interface implementation.
            Interface.OnFacebookImportOk(null, null);
        }

        private void toolTipShow(UIElement btn, string txt)
        {
            // Closing first lets reopening take effect when the popup is already open over another
            // button, moving it to the new target with the new text.
            this.toolTipPopup.IsOpen = false;
            this.toolTipText.Text = txt;
            this.toolTipPopup.Placement = System.Windows.Controls.Primitives.PlacementMode.Top;
            this.toolTipPopup.PlacementTarget = btn;
            // With StaysOpen false, a click anywhere outside the popup dismisses it.
            this.toolTipPopup.StaysOpen = false;
            this.toolTipPopup.IsOpen = true;
        }

        private void toolTipHide()
        {
            this.toolTipPopup.IsOpen = false;
        }

        private void imgBtnBluetooth_MouseEnter(object sender, MouseEventArgs e)
        {
            // This override is process-wide, so the leave handler must restore the arrow or the
            // hand cursor would persist everywhere.
            Mouse.OverrideCursor = Cursors.Hand;
        }

        private void imgBtnBluetooth_MouseLeave(object sender, MouseEventArgs e)
        {
            Mouse.OverrideCursor = Cursors.Arrow;
        }

        private void imgBtnFacebook_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Forwards the click to the Facebook button's own import handler with the original
            // sender and event args.
            this.btnFacebook.btnImageFacebookImport_MouseLeftButtonUp(sender, e);
        }

        private void imgBtnLoadPbf_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // This button only shows instructions; it does not start loading a backup itself.
            this.toolTipShow(this.imgBtnLoadPbf,
                App.TRANSLATOR.GetTranslationDflt("UserControlInsertMedia.toolTip.LoadPbf", "Please connect the media containing your backup."));
        }
    }
}
