using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.IO;
using log4net;

namespace TelriTia
{
    /// <summary>
    /// Interaction logic for UserControlDefileImages.xaml
    /// </summary>
    public partial class UserControlDefileImages : UserControl
    {
        /// <summary>
        /// Le logger pour log4net
        /// </summary>
        public static readonly ILog LOGGER = LogManager.GetLogger(typeof(UserControlDefileImages));

        /// <summary>
        /// Chemin vers les images
        /// </summary>
        private const string RESSOURCES_PATH = "Pictures";

        /// <summary>
        /// Intervalle entre 2 images en heures/minutes/secondes
        /// </summary>
        private const int INTERVAL_HOURS = 0;
        private const int INTERVAL_MIN = 0;
        /// <summary>
        /// The timer interval is built from these three values: 0 h 0 min 5 s gives one picture
        /// every five seconds.
        /// </summary>
        private const int INTERVAL_SEC = 5;
        /// <summary>
        /// Holds full paths of files whose extension passed App.IsAuthorizedExtension.
        /// </summary>
        private List<ImageFile> ListeImagesPath;
        private DispatcherTimer DispatcherTimerChange;

        /// <summary>
        /// Position actuelle dans le defilement
        /// </summary>
        private int CurrentPosition;

        public static readonly RoutedEvent CloseEvent = EventManager.RegisterRoutedEvent("Close", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UserControlDefileImages));
        public event RoutedEventHandler Close
        {
            add
            {
                this.AddHandler(UserControlDefileImages.CloseEvent, value);
            }
            remove
            {
                this.RemoveHandler(UserControlDefileImages.CloseEvent, value);
            }
        }

        public UserControlDefileImages()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Verifie si le dossier des images est vide
        /// </summary>
        /// <returns></returns>
        public bool IsFolderEmpty()
        {
            // Chargement des images
            int count = 0;
            // A missing folder counts as empty instead of throwing.
            if (!Directory.Exists(RESSOURCES_PATH))
            {
                return true;
            }
            var files = Directory.GetFiles(RESSOURCES_PATH);
            foreach (var file in files)
            {
                if (App.IsAuthorizedExtension(file))
                {
                    count++;
                }
            }
            return count == 0;
        }

        /// <summary>
        /// Lors du chargement du Usercontrol, charge la liste d'images
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Rebuilt with the position reset on each Loaded, so a reload starts again from
                // the first picture.
                ListeImagesPath = new List<ImageFile>();
                CurrentPosition = 0;
                // Chargement des images
                var files = Directory.GetFiles(RESSOURCES_PATH);
                foreach (var file in files)
                {
                    var info = new FileInfo(file);
                    if (App.IsAuthorizedExtension(info.Extension))
                    {
                        ListeImagesPath.Add(new ImageFile(System.IO.Path.GetFullPath(file)));
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached when the folder is missing or unreadable. The list then stays empty or
                // holds only the pictures added before the failure, and the slideshow shows just
                // those.
                UserControlDefileImages.LOGGER.Warn("Impossible de charger les images", ex);
            }
        }

        /// <summary>
        /// Passe a l'image soivant
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void afficherProchaineImage(object sender, EventArgs e)
        {
            // The list is null before the first Loaded and empty when no file qualifies. The tick
            // then does nothing and the previous image stays.
            if (ListeImagesPath != null && ListeImagesPath.Count > 0)
            {
                // Wraps the position before indexing, so the index stays in range while
                // CurrentPosition keeps growing. With 3 pictures, positions 0, 1 and 2 are shown,
                // then 3 becomes 0.
                CurrentPosition %= ListeImagesPath.Count;
                Uri imageSrc = new Uri(ListeImagesPath[CurrentPosition].Path, UriKind.Absolute);
                BitmapImage imgBitmap = new BitmapImage(imageSrc);
                // A frozen bitmap is immutable, so WPF can use it without tracking changes.
                imgBitmap.Freeze();

                img.Stretch = Stretch.Uniform;
                img.Source = imgBitmap;

                CurrentPosition++;
            }
        }


        /// <summary>
        /// Arrete tout mouvement dans le diaporama et revient a la methode d'affichage precedemment voulu
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Hidden before Close is raised, so the slideshow is already off screen when a handler
            // switches views.
            this.Visibility = Visibility.Hidden;
            // Stops further ticks; the next time the control becomes visible, a new timer is
            // created.
            DispatcherTimerChange.Stop();

            // Return to main
            RoutedEventArgs routedEventArgs = new RoutedEventArgs(UserControlDefileImages.CloseEvent);
            this.RaiseEvent(routedEventArgs);
        }

        /// <summary>
        /// Active la fonctionnalité de diaporama une fois le user control mis en visible
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (Visibility == Visibility.Visible)
            {
                if (DispatcherTimerChange != null)
                {
                    DispatcherTimerChange.Stop();
                    DispatcherTimerChange.Tick -= afficherProchaineImage;
                }
                DispatcherTimerChange = new DispatcherTimer();
                DispatcherTimerChange.Tick += afficherProchaineImage;
                DispatcherTimerChange.Interval = new TimeSpan(INTERVAL_HOURS, INTERVAL_MIN, INTERVAL_SEC);
                DispatcherTimerChange.Start();

                // Shows the first picture at once instead of waiting for the first five-second
                // tick.
                afficherProchaineImage(null, null);
            }
        }
    }
}
