/*
 * Shows a prompt while removable media is still present, then closes itself once the media is
 * gone. Start checks for mass-storage drives and portable devices to eject, makes the control
 * visible and starts a one-second poll. Each tick rechecks the media; when none is left, onStop
 * hides the control and silences the sound, and a bubbling Close event is raised. While media
 * stays, a reminder sound starts after a set delay and repeats no more often than a second delay.
 * The timer's Tag and the player's Tag hold the start times those delays are measured from.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Media;
using System.Windows.Threading;
using TelriTia.Properties;

namespace TelriTia
{
    /// <summary>
    /// Interaction logic for UserControlRetirMediaNew.xaml
    /// </summary>
    public partial class UserControlRetirMediaNew : UserControl
    {
        /// <summary>
        /// Created once by Start and reused. Its Tag holds the DateTime of the last Start, which
        /// the tick handler casts back.
        /// </summary>
        private DispatcherTimer _TimerDetectionMedia;
        /// <summary>
        /// Null until the first reminder plays and again after onStop. Its Tag holds the DateTime
        /// of the last Play, used to space out repeats.
        /// </summary>
        private SoundPlayer m_sndPlayer;
        public UserControlRetirMediaNew()
        {
            InitializeComponent();
            App.ExeImageLoad("pictCardReader", imgCardReader);
        }
        /// <summary>
        /// Bubbling, so a parent element can handle Close without holding a reference to this
        /// control.
        /// </summary>
        public static readonly RoutedEvent CloseEvent = EventManager.RegisterRoutedEvent("Close", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UserControlRetirMediaNew));
        // Provide CLR accessors for the event
        public event RoutedEventHandler Close
        {
            add { AddHandler(CloseEvent, value); }
            remove { RemoveHandler(CloseEvent, value); }
        }
        //--------------------------------------------------------------------------------------
        public void Translate()
        {
            if (App.TRANSLATOR != null)
            {
                lblEjectionMedia.Text = App.TRANSLATOR.GetTranslation("UserControlRetirMedia.lbRetireMedia");
            }
        }

        //--------------------------------------------------------------------------------------
        /// <summary>
        /// Test la présence des devices à éjecter
        /// </summary>
        /// <returns></returns>
        public static bool HasMediaToEject()
        {

            // verifier MTP + MSC
            List<MediaUtils.PBDriveInfo> lstDrvEject ;
            // Pour les MSC, il faut tout ejecter
            int nbDeviceMsc = MediaUtils.GetMediaAmovibleToEject(out lstDrvEject).Count;
            // Any mass-storage drive is enough, so the portable-device query is skipped in that
            // case.
            if (nbDeviceMsc > 0)
            {
                return true;
            }

            // The drive list from the mass-storage query is passed to the portable-device query.
            int nbDeviceMtp = WPDutils.GetDevicesToEject(lstDrvEject).Length;
            if (nbDeviceMtp > 0)
            {
                return true;
            }
            return false;

        }
        //--------------------------------------------------------------------------------------
        public bool Start()
        {
            // Returning false lets the caller know there is nothing to wait for, and the control
            // stays hidden.
            if (!HasMediaToEject())
            {
                // rien à éjecter
                return false;
            }
            this.Visibility = Visibility.Visible;

            if (_TimerDetectionMedia == null)
            {
                _TimerDetectionMedia = new DispatcherTimer();
                _TimerDetectionMedia.Tag = null;  // Date Start
                _TimerDetectionMedia.Tick += TimerDetectionMedia_Tick;
                _TimerDetectionMedia.Interval = new TimeSpan(0, 0, 1);
            }

            // memoriser la date de début de la detection
            _TimerDetectionMedia.Tag = DateTime.Now;
            _TimerDetectionMedia.Start();
            return true;

        }
        //--------------------------------------------------------------------------------------
        public void Stop()
        {
            // Appele by caller
            onStop();
        }
        //--------------------------------------------------------------------------------------
        private void onStop()
        {
            this.Visibility = Visibility.Hidden;

            if (_TimerDetectionMedia != null)
            {
                _TimerDetectionMedia.Stop();
            }

            // Errors from stopping or disposing the player are swallowed, so hiding the control
            // and stopping the timer still take effect.
            try
            {
                if (m_sndPlayer != null)
                {
                    m_sndPlayer.Stop();
                    m_sndPlayer.Dispose();
                    // Clearing the player means the next reminder builds a new player and plays at
                    // once, with no spacing delay.
                    m_sndPlayer = null;
                }

            }
            catch
            {
            }

        }
        //--------------------------------------------------------------------------------------
        private void ucEjectionMedia_Loaded(object sender, RoutedEventArgs e)
        {
            Translate();
        }
        //--------------------------------------------------------------------------------------
        private void ucEjectionMedia_Unloaded(object sender, RoutedEventArgs e)
        {
            Stop();
            // Removing the content along with the timer handler below releases what the control
            // holds. A later Start then creates a fresh timer.
            this.Content = null;

            if (_TimerDetectionMedia != null)
            {
                _TimerDetectionMedia.Tick -= TimerDetectionMedia_Tick;
                _TimerDetectionMedia = null;
            }
        }
        //--------------------------------------------------------------------------------------
        private void TimerDetectionMedia_Tick(object sender, EventArgs e)
        {
            // pas de media : quitter
            if (!HasMediaToEject())
            {
                // The control is stopped before Close is raised, so handlers see it already hidden
                // and silent.
                onStop();

                RoutedEventArgs newEventArgs = new RoutedEventArgs(UserControlRetirMediaNew.CloseEvent);
                this.RaiseEvent(newEventArgs);
                return;
            }

            // Temporisation avant le son
            DateTime dateTimeStart = (DateTime)_TimerDetectionMedia.Tag;
            TimeSpan ts = DateTime.Now.Subtract(dateTimeStart);
            // With a delay of 10 s, every tick from 10 s after Start onward calls soundStart,
            // which does its own spacing.
            if (ts.TotalSeconds >= Properties.Settings.Default.DELAY_EJECT_MEDIA_S)
            {
                soundStart();
            }

        }
        //--------------------------------------------------------------------------------------
        private void soundStart()
        {
            // Temporisation avant le son
            if (m_sndPlayer != null)
            {
                // With a sound delay of 5 s and a play at 10 s, the ticks at 11–14 s return here
                // and the tick at 15 s plays again.
                DateTime dateTimeStart = (DateTime)m_sndPlayer.Tag;
                TimeSpan tsSnd = DateTime.Now.Subtract(dateTimeStart);
                if (tsSnd.TotalSeconds < Properties.Settings.Default.DELAY_EJECT_MEDIA_SOUND_S)
                {
                    return;
                }
            }

            // Boucle infinie tant que carte On Off pas enlevée
            try
            {
                if (m_sndPlayer == null)
                {
                    string sndPath = Properties.Settings.Default.PATH_EJECT_MEDIA_SOUND;
                    // With no configured path, or a file that does not exist, the embedded sound
                    // resource is used instead.
                    if (string.IsNullOrEmpty(sndPath) || !File.Exists(sndPath))
                    {
                        m_sndPlayer = new SoundPlayer(Properties.Resources.ejectYourMedia);
                    }
                    else
                    {
                        m_sndPlayer = new SoundPlayer(sndPath);
                    }
                }
                // The time is stamped before Play, so repeats are spaced from each play attempt.
                m_sndPlayer.Tag = DateTime.Now;
                m_sndPlayer.Play();
            }
            catch (Exception e)
            {
                // If building the player fails, the field stays null and the next tick tries
                // again.
                App.LOGGER.Error("soundStart", e);
            }

        }
    }
}
