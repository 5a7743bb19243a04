/*
 * Lets the user pick an album format (portrait, landscape or square) and writes the choice into a
 * shared filter context before raising the next-step event. On load it reads the available formats
 * from the application's album list. With exactly one format it stores that format and moves on
 * without user input; otherwise it hides the buttons for formats that are absent. Each button is
 * then given its images, text color and a Tag holding its format, which the click handler reads
 * back. Cancel raises the previous-step event, and the page passes itself to a cleanup helper when
 * unloaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Zenrotix.TelriTia.Tools;
using TelriTia.ProcessController;

namespace TelriTia
{
    /// <summary>
    /// Choix du format de l'album (si plusieurs formats sont disponibles)
    /// Interaction logic for PageChoixFormatAlbum.xaml
    /// </summary>
    public partial class PageChoixFormatAlbum : Page
    {
        //Couleur du Texte selon le format d'album
        private static System.Windows.Media.Color SQUARE_TEXT_COLOR = System.Windows.Media.Color.FromRgb(0, 0x9e, 0xe0);
        private static System.Windows.Media.Color LANDSCAPE_TEXT_COLOR = System.Windows.Media.Color.FromRgb(0xaa, 0xc7, 0x30);
        private static System.Windows.Media.Color PORTRAIT_TEXT_COLOR = System.Windows.Media.Color.FromRgb(0xdd, 0x7a, 0x1a);

        #region routed events

        /// <summary>
        /// Bubbling routed events registered with this page as owner type, so ancestor elements can
        /// attach handlers for them by name.
        /// </summary>
        public static readonly RoutedEvent ProductsChoiceEvent = EventManager.RegisterRoutedEvent("ProductsChoice", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(PageChoixFormatAlbum));
        public static readonly RoutedEvent TextureChoiceEvent = EventManager.RegisterRoutedEvent("TextureChoice", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(PageChoixFormatAlbum));

        #endregion routed events

        #region variables privées

        /// <summary>
        /// Formats found for the current albums. Loaded replaces this list, so any value assigned
        /// through FormatAlbum before loading is overwritten.
        /// </summary>
        private List<TypeFormatAlbum> _FormatAlbum = new List<TypeFormatAlbum>();
        /// <summary>
        /// Receives the chosen format. It must be set, through the constructor or FilterAlbum,
        /// before the page loads with a single format or a button is clicked, because both paths
        /// write to it.
        /// </summary>
        private FilterAlbumContext _FilterAlbum;

        #endregion variables privées

        #region propriétés publiques

        public List<TypeFormatAlbum> FormatAlbum
        {
            get
            {
                return _FormatAlbum;
            }

            set
            {
                _FormatAlbum = value;
            }
        }

        public FilterAlbumContext FilterAlbum
        {
            get
            {
                return _FilterAlbum;
            }

            set
            {
                _FilterAlbum = value;
            }
        }

        #endregion propriétés publiques

        /// <summary>
        /// Constructeur
        /// </summary>
        public PageChoixFormatAlbum()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chains to the default constructor so the XAML is built first, then keeps the filter
        /// context that the page writes the chosen format into.
        /// </summary>
        public PageChoixFormatAlbum(FilterAlbumContext filter)
            : this()
        {
            _FilterAlbum = filter;
        }

        /// <summary>
        /// Traduit les Labels
        /// </summary>
        private void Translate()
        {
            // Button captions come from translation keys. This runs last in Loaded, after
            // InitButton has styled the same buttons.
            this.btnFormatPortrait.Content = App.TRANSLATOR.GetTranslation("PageChoixFormatAlbum.FormatPortrait");
            this.btnFormatPaysage.Content = App.TRANSLATOR.GetTranslation("PageChoixFormatAlbum.FormatPaysage");
            this.btnFormatCarre.Content = App.TRANSLATOR.GetTranslation("PageChoixFormatAlbum.FormatCarre");
        }

        /// <summary>
        /// Finds three named parts inside the button's applied control template: the button image,
        /// the background image and the caption text block. It sets their image sources and text
        /// brush, then stores the format in Tag for BoutonFormat_MouseDown. FindName on a template
        /// only returns parts once the template has been applied to the button, which is why this
        /// is called from Loaded. The template must contain all three names.
        /// </summary>
        private void InitButton(System.Windows.Controls.Button btn, Uri uriBouton, Uri uriFond, Color textColor, TypeFormatAlbum format)
        {
            BitmapImage bouton = new BitmapImage(uriBouton);
            // A frozen bitmap is read-only, so WPF can share it between threads and skip change
            // notifications.
            bouton.Freeze();
            BitmapImage fond = new BitmapImage(uriFond);
            fond.Freeze();
            System.Windows.Controls.ControlTemplate template = btn.Template;
            System.Windows.Controls.Image btnImage = template.FindName("imgBtnFiltrePictureAndButton", btn) as System.Windows.Controls.Image;
            btnImage.Source = bouton;
            System.Windows.Controls.Image btnBackgroundImage = template.FindName("imgPictFiltrePictureAndButton", btn) as System.Windows.Controls.Image;
            btnBackgroundImage.Source = fond;
            System.Windows.Controls.TextBlock btnTextBlock = template.FindName("txtFiltrePictureAndButton", btn) as System.Windows.Controls.TextBlock;
            btnTextBlock.Foreground = new SolidColorBrush(textColor);
            btn.Tag = format;
        }

        private void PageChoixFormatAlbum_Loaded(object sender, RoutedEventArgs e)
        {
            //Récupération des formats d'album disponibles 
            this._FormatAlbum = PbUtil.GetFormatAlbum(App.ENVIRONNEMENT.Albums);
            // With a single format, the user has no choice to make. The format is stored and
            // NextStepEvent is raised at once. An empty list takes the else branch, which
            // collapses all three buttons.
            if (this._FormatAlbum.Count == 1)
            {
                //Format album unique -> On passe à l'étape suivante ; la PageSelectionTaillesBoitiers
                _FilterAlbum.FormatAlbum = _FormatAlbum[0];
                App.NBFormatAlbum = 1;
                this.RaiseEvent(new RoutedEventArgs(AbstractProcessController.NextStepEvent));
            }
            else
            {
                //Masquage de certains bouton en fonction des formats d'albums disponibles.
                App.NBFormatAlbum = this._FormatAlbum.Count;
                // Each button stays visible only if its format is in the list. For example, the
                // list {PORTRAIT, CARRE} collapses only btnFormatPaysage. Collapsed also removes
                // the button from layout, so the remaining buttons close up.
                if (!_FormatAlbum.Contains(TypeFormatAlbum.PORTRAIT))
                {
                    this.btnFormatPortrait.Visibility = Visibility.Collapsed;
                }
                if (!_FormatAlbum.Contains(TypeFormatAlbum.PAYSAGE))
                {
                    this.btnFormatPaysage.Visibility = Visibility.Collapsed;
                }
                if (!_FormatAlbum.Contains(TypeFormatAlbum.CARRE))
                {
                    this.btnFormatCarre.Visibility = Visibility.Collapsed;
                }
            }
            //Affichage du logo en fonction de l'exe
            if (App.MODE == ParamHelper.ApplicationTarget.BORNE)
            {
                // In BORNE mode, the logo and header are hidden, the banner row shrinks to 5 units
                // and the border is drawn dark blue at thickness 3. Other targets load their own
                // logo instead.
                this.imgLogo.Visibility = Visibility.Hidden;
                this.Header.Visibility = Visibility.Hidden;
                this.rowBandeau.Height = new GridLength(5);
                this.recBordure.Stroke = System.Windows.Media.Brushes.DarkBlue;
                this.recBordure.StrokeThickness = 3.0;
            }
            else
            {
                App.ExeLogoLoad(this.imgLogo);
            }

            //Modif des images d'album
            Uri SquareBtnImageUri = new Uri("pack://application:,,,/TelriTia;component/Images/pictBtnAlbumCarre.png", UriKind.Absolute);
            Uri SquareFiltreImageUri = new Uri("pack://application:,,,/TelriTia;component/Images/pictFondAlbumCarre.png", UriKind.Absolute);
            // Buttons are styled in every case, including after the single-format jump and for
            // buttons already collapsed.
            InitButton(btnFormatCarre, SquareBtnImageUri, SquareFiltreImageUri, SQUARE_TEXT_COLOR, TypeFormatAlbum.CARRE);

            Uri LandscapeBtnImageUri = new Uri("pack://application:,,,/TelriTia;component/Images/pictBtnAlbumPaysage.png", UriKind.Absolute);
            Uri LandscapeFiltreImageUri = new Uri("pack://application:,,,/TelriTia;component/Images/pictFondAlbumPaysage.png", UriKind.Absolute);
            InitButton(btnFormatPaysage, LandscapeBtnImageUri, LandscapeFiltreImageUri, LANDSCAPE_TEXT_COLOR, TypeFormatAlbum.PAYSAGE);

            Uri PortraitBtnImageUri = new Uri("pack://application:,,,/TelriTia;component/Images/pictBtnAlbumPortrait.png", UriKind.Absolute);
            Uri PortraitFiltreImageUri = new Uri("pack://application:,,,/TelriTia;component/Images/pictFondAlbumPortrait.png", UriKind.Absolute);
            InitButton(btnFormatPortrait, PortraitBtnImageUri, PortraitFiltreImageUri, PORTRAIT_TEXT_COLOR, TypeFormatAlbum.PORTRAIT);

            //Traduction
            this.Translate();
        }

        private void btnAnnuler_Click(object sender, RoutedEventArgs e)
        {
            //Retour à l'étape précédente
            this.RaiseEvent(new RoutedEventArgs(AbstractProcessController.PreviousStepEvent));
        }

        private void BoutonFormat_MouseDown(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.Button button = (System.Windows.Controls.Button)sender;
            // The format comes from the Tag set by InitButton, so this handler depends on Loaded
            // having run first.
            _FilterAlbum.FormatAlbum = (TypeFormatAlbum)button.Tag;
            this.RaiseEvent(new RoutedEventArgs(AbstractProcessController.NextStepEvent));
        }

        private void pgChoixFormatAbum_Unloaded(object sender, RoutedEventArgs e)
        {
            // Runs when the page leaves the visual tree and hands it to WpfUtil.WPFclean.
            WpfUtil.WPFclean(this);
        }
    }
}
