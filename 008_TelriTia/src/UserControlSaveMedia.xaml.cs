/*
 * Keeps a list of ready removable drives in step with the machine while the control is visible. A
 * one-second dispatcher timer reruns the scan, which drops entries whose drive name is gone and
 * appends new ones, each item carrying its PBDriveInfo in Tag. Becoming visible resets the list
 * and selection and restarts the timer, and hiding or unloading stops it. The selection sets
 * MediaSelectionne and enables Valider. Both buttons stop the timer before raising their bubbling
 * routed event, and Annuler clears the selection first.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Zenrotix.Tools;

namespace TelriTia
{
    /// <summary>
    /// Choice of the removable media (USB key, card) on which the order is saved (kiosk save of
    /// PageRecapCommandeAlbum). The list follows the media inserted and removed; Valider raises
    /// with MediaSelectionne set, Close when the user gives up.
    /// </summary>
    public partial class UserControlSaveMedia : UserControl
    {
        /// <summary>
        /// Bubbling routed events, so the hosting page can handle them without holding a reference
        /// to this control.
        /// </summary>
        public static readonly RoutedEvent CloseEvent = EventManager.RegisterRoutedEvent("Close", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UserControlSaveMedia));
        public static readonly RoutedEvent ValiderEvent = EventManager.RegisterRoutedEvent("Valider", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UserControlSaveMedia));

        public event RoutedEventHandler Close
        {
            add { AddHandler(CloseEvent, value); }
            remove { RemoveHandler(CloseEvent, value); }
        }

        public event RoutedEventHandler Valider
        {
            add { AddHandler(ValiderEvent, value); }
            remove { RemoveHandler(ValiderEvent, value); }
        }

        /// <summary>
        /// Ticks run on the UI thread through the dispatcher, so the scan may change lstMedias
        /// directly; the timer is created stopped and started only by Start.
        /// </summary>
        private readonly DispatcherTimer _TimerMedias;

        public UserControlSaveMedia()
        {
            InitializeComponent();

            _TimerMedias = new DispatcherTimer();
            _TimerMedias.Interval = TimeSpan.FromSeconds(1);
            _TimerMedias.Tick += new EventHandler(TimerMedias_Tick);
        }

        /// <summary>
        /// Media chosen by the user (null until a media is selected, or when reset by the page).
        /// </summary>
        public MediaUtils.PBDriveInfo MediaSelectionne { get; set; }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            txtTitre.Text = App.TRANSLATOR.GetTranslation("UserControlSaveMedia.Titre");
            txtInfo.Text = App.TRANSLATOR.GetTranslation("UserControlSaveMedia.Info");
            btnValider.Content = App.TRANSLATOR.GetTranslation("UserControlSaveMedia.Valider");
            btnAnnuler.Content = App.TRANSLATOR.GetTranslation("UserControlSaveMedia.Annuler");

            // Starts only if already visible at load; a control loaded hidden waits for
            // IsVisibleChanged.
            if (IsVisible)
                Start();
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            _TimerMedias.Stop();
        }

        /// <summary>
        /// The control is shown again (its host grid) for each save: the list is refreshed and
        /// followed while it is visible.
        /// </summary>
        private void UserControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (IsVisible)
                Start();
            else
                _TimerMedias.Stop();
        }

        private void Start()
        {
            // Each showing starts from an empty list and no choice, so a media picked for an
            // earlier save is not reused; the first scan runs at once rather than a second later.
            MediaSelectionne = null;
            lstMedias.Items.Clear();
            btnValider.IsEnabled = false;
            RefreshMedias();
            _TimerMedias.Start();
        }

        private void TimerMedias_Tick(object sender, EventArgs e)
        {
            RefreshMedias();
        }

        /// <summary>
        /// Adds the removable media just inserted and removes those taken out; the selection is
        /// kept while its media stays present.
        /// </summary>
        private void RefreshMedias()
        {
            List<MediaUtils.PBDriveInfo> medias;
            try
            {
                // A failing scan is logged and leaves the list as it was until the next tick.
                MediaUtils.GetMediaAmovibleToEject(out medias);
            }
            catch (Exception ex)
            {
                App.LOGGER.Error("UserControlSaveMedia : media list", ex);
                return;
            }
            if (medias == null)
                medias = new List<MediaUtils.PBDriveInfo>();

            // Drives are matched by drive Name only, and not-ready drives count as absent, so a
            // card still mounting appears on a later tick.
            List<string> present = new List<string>();
            foreach (MediaUtils.PBDriveInfo media in medias)
            {
                if (media.drive == null || !media.IsReady)
                    continue;
                present.Add(media.drive.Name);
            }

            // Walks backwards so RemoveAt does not shift items still to check; removing the
            // selected item fires SelectionChanged, which clears MediaSelectionne and disables
            // Valider.
            for (int i = lstMedias.Items.Count - 1; i >= 0; i--)
            {
                ListBoxItem item = (ListBoxItem)lstMedias.Items[i];
                if (!present.Contains(((MediaUtils.PBDriveInfo)item.Tag).drive.Name))
                    lstMedias.Items.RemoveAt(i);
            }

            foreach (MediaUtils.PBDriveInfo media in medias)
            {
                if (media.drive == null || !media.IsReady)
                    continue;
                bool found = false;
                foreach (ListBoxItem item in lstMedias.Items)
                {
                    if (((MediaUtils.PBDriveInfo)item.Tag).drive.Name == media.drive.Name)
                    {
                        found = true;
                        break;
                    }
                }
                if (found)
                    continue;

                ListBoxItem newItem = new ListBoxItem();
                newItem.Tag = media;
                // Shown as the label followed by the drive name in parentheses, or the bare drive
                // name when the volume has no label.
                newItem.Content = string.IsNullOrEmpty(media.Label) ? media.drive.Name : media.Label + " (" + media.drive.Name + ")";
                lstMedias.Items.Add(newItem);
            }

            // Selects automatically only when exactly one media is present and nothing is chosen;
            // with two or more the user must pick, and an existing choice is never replaced.
            if (lstMedias.SelectedItem == null && lstMedias.Items.Count == 1)
                lstMedias.SelectedIndex = 0;
        }

        private void lstMedias_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ListBoxItem item = lstMedias.SelectedItem as ListBoxItem;
            MediaSelectionne = (item != null) ? (MediaUtils.PBDriveInfo)item.Tag : null;
            btnValider.IsEnabled = (MediaSelectionne != null);
        }

        private void btnValider_Click(object sender, RoutedEventArgs e)
        {
            // Stopped before raising, so the list and MediaSelectionne cannot change while the
            // handler uses the choice.
            _TimerMedias.Stop();
            RaiseEvent(new RoutedEventArgs(ValiderEvent));
        }

        private void btnAnnuler_Click(object sender, RoutedEventArgs e)
        {
            _TimerMedias.Stop();
            MediaSelectionne = null;
            RaiseEvent(new RoutedEventArgs(CloseEvent));
        }
    }
}
