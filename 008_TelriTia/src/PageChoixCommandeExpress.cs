/*
 * Page where the user chooses express (HEURE_PLUS_1) or standard (HEURE_PLUS_24) development for
 * an order. It is built with either a print filter or an album filter. On Loaded it adapts the
 * header to the application mode, fills each button's template with its images and text colour,
 * and then translates the labels. A choice button writes the development type into whichever
 * filter was supplied and raises the next-step event, while cancel raises the previous-step event.
 * On Unloaded the references are dropped and WpfUtil.WPFclean is run on the page.
 */
using Zenrotix.TelriTia.Tools;
using TelriTia.ProcessController;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace TelriTia
{
    /// <summary>
    /// Logique d'interaction pour PageChoixCommandeExpress.xaml
    /// </summary>
    public partial class PageChoixCommandeExpress : Page
    {

        private List<TypeDeveloppement> _TypeDeveloppemnt;
        public List<TypeDeveloppement> TypeDeveloppemnt
        {
            get { return _TypeDeveloppemnt; }
            set { _TypeDeveloppemnt = value; }
        }

        /// <summary>
        /// Each constructor that takes a filter sets only one of these two fields. The
        /// parameterless constructor sets neither, and the remaining field stays null.
        /// </summary>
        private FilterContext _FiltreTirages;
        public FilterContext FiltreTirages { get { return _FiltreTirages; } }
        private FilterAlbumContext _FiltreAlbums;
        public FilterAlbumContext FiltreAlbums { get { return _FiltreAlbums; } }
        
        // Couleurs des textes des boutons
        private static Color EXPRESS_TEXT_COLOR     = Color.FromRgb(170, 199, 48);
        private static Color STANDARD_TEXT_COLOR    = Color.FromRgb(0, 158, 224);

        public PageChoixCommandeExpress()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Chains to the parameterless constructor so that InitializeComponent runs before the
        /// filter is stored.
        /// </summary>
        public PageChoixCommandeExpress(FilterContext filter)
            : this()
        {
            _FiltreTirages = filter;
        }
        public PageChoixCommandeExpress(FilterAlbumContext filter)
            : this()
        {
            _FiltreAlbums = filter;
        }

        /// <summary>
        /// Méthode de traduction de la page
        /// </summary>
        private void Translate()
        {
			btnCommandeExpress.Content = App.TRANSLATOR.GetTranslation("PageChoixCommandeExpress.CommandeExpress");
            // The fee text is shown only when an express price exists and is zero or more. In that
            // case the translated string, formatted with the price, goes into the express button's
            // Tag. A price of 0 still produces the fee text.
            if (App.ENVIRONNEMENT.Photographe.PrixExpress!=null && App.ENVIRONNEMENT.Photographe.PrixExpress >= 0)
            {
                
                btnCommandeExpress.Tag = App.TRANSLATOR.GetTranslation("PageChoixCommandeExpress.CommandeExpress.Frais", App.ENVIRONNEMENT.Photographe.PrixExpress);
            }
            else
            {
                
                btnCommandeStandard.Tag = "";
            }
			btnCommandeStandard.Content = App.TRANSLATOR.GetTranslation("PageChoixCommandeExpress.CommandeStandard");
            // The standard button's Tag is always emptied here, whichever branch ran above.
            btnCommandeStandard.Tag = "";
        }




        // INITIALISATION DES BOUTONS
        private void InitButton(Button btn, Uri uriBouton, Uri uriFond, Color textColor)
        {
            // On est obligé de modifier le control template du bouton pour changer l'image et la couleur du texte, on crée un uri qui pointe sur 
            // l'image qu'il faut changer, et on change la source
            var uriImageBoutton = uriBouton;
            // Freezing makes each bitmap immutable, so WPF does not track changes on it.
            BitmapImage bitmapBtn = new BitmapImage(uriImageBoutton);
            bitmapBtn.Freeze();
            var uriPictFond = uriFond;
            BitmapImage bitmapPictFond = new BitmapImage(uriPictFond);
            bitmapPictFond.Freeze();
            // FindName looks up the element inside this button's applied template. The template
            // must contain all four named elements; otherwise the "as" cast gives null and the
            // next assignment throws. This is why InitButton is called from Loaded, once the
            // templates are applied.
            ControlTemplate btnTemplate = btn.Template;
            var imgBtn = btnTemplate.FindName("imgBtnFiltreDeveloppementCommande", btn) as Image;
            imgBtn.Source = bitmapBtn;
            var imgPictFond = btnTemplate.FindName("imgPictFiltreDeveloppementCommande", btn) as Image;
            imgPictFond.Source = bitmapPictFond;
            var txt = btnTemplate.FindName("txtFiltreDeveloppementCommande", btn) as TextBlock;

            // Couleur du texte du bouton. On est obligé de créer un solidcolorbrush
            txt.Foreground = new SolidColorBrush(textColor);

            // The secondary text block gets its own brush in the same colour, so both texts of a
            // button match.
            var txt2 = btnTemplate.FindName("txtFiltreDeveloppementCommandeMoreInfo", btn) as TextBlock;
            txt2.Foreground = new SolidColorBrush(textColor);
        }


        private void PgChoixCommandeExpress_Loaded(object sender, RoutedEventArgs e)
        {
            // In BORNE mode the logo and header are shown, the banner row shrinks to 5 and a dark
            // blue border is drawn. In any other mode only the logo is loaded, through
            // App.ExeLogoLoad.
            if (App.MODE == ParamHelper.ApplicationTarget.BORNE)
            {
                imgLogo.Visibility = Visibility.Visible;
                Header.Visibility = Visibility.Visible;
                rowBandeau.Height = new GridLength(5); 
                recBordure.Stroke = Brushes.DarkBlue;
                recBordure.StrokeThickness = 3;          
            }
            else
            {
                App.ExeLogoLoad(imgLogo);
            }
            // Link uri pour les boutons

            var uriPictBtnExpress = new Uri("pack://application:,,,/TelriTia;component/Images/pictBtnCommandeExpress.png", UriKind.Absolute);
            var uriPictFondBtnExpress = new Uri("pack://application:,,,/TelriTia;component/Images/pictFondCommandeExpress.png", UriKind.Absolute);
            InitButton(btnCommandeExpress, uriPictBtnExpress, uriPictFondBtnExpress, EXPRESS_TEXT_COLOR);
            var uriPictBtnStandard = new Uri("pack://application:,,,/TelriTia;component/Images/pictBtnCommandeStandard.png", UriKind.Absolute);
            var uriPictFondBtnStandard = new Uri("pack://application:,,,/TelriTia;component/Images/pictFondCommandeStandard.png", UriKind.Absolute);
            InitButton(btnCommandeStandard, uriPictBtnStandard, uriPictFondBtnStandard, STANDARD_TEXT_COLOR);

            // Gestion des langues
            Translate();            
        }
        private void btnAnnuler_Click(object sender, RoutedEventArgs e)
        {
            // Going back is signalled with the routed PreviousStepEvent, not by navigating
            // directly.
            this.RaiseEvent(new RoutedEventArgs(AbstractProcessController.PreviousStepEvent));
        }

        private void BoutonCommandeExpress_MouseDown(object sender, RoutedEventArgs e)
        {
            BoutonCommande_MouseDown(sender, e, TypeDeveloppement.HEURE_PLUS_1);
        }
        private void BoutonCommandeStandard_MouseDown(object sender, RoutedEventArgs e)
        {
            BoutonCommande_MouseDown(sender, e, TypeDeveloppement.HEURE_PLUS_24);
        }

        /// <summary>
        /// Both filters are checked independently. If neither was supplied, no choice is recorded,
        /// but the next step is still raised.
        /// </summary>
        private void BoutonCommande_MouseDown(object sender, RoutedEventArgs e, TypeDeveloppement typeDev)
        {
            if (_FiltreTirages != null)
            {
                _FiltreTirages.Developpement = typeDev;
            }
            if (_FiltreAlbums != null)
            {
                _FiltreAlbums.Developpement = typeDev;
            }
            // The event is raised only after the filters are updated, so the development type is
            // already set when the next step runs.
            this.RaiseEvent(new RoutedEventArgs(AbstractProcessController.NextStepEvent));
        }

        /// <summary>
        /// Quand on quitte la page, on vide les listes pour libérer de la mémoire et on lance le nettoyage des objets WPF
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void pageChoixTypeDeveloppement_Unloaded(object sender, RoutedEventArgs e)
        {
            // Clearing the fields releases the filter objects held by this page before WPFclean
            // runs.
            _TypeDeveloppemnt = null;
            _FiltreTirages = null;
            _FiltreAlbums = null;
            WpfUtil.WPFclean(this);
        }

    }
}
