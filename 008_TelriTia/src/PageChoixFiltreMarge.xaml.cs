/*
 * Lets the user choose between prints with margins and prints without, within the format and paper
 * type groups already stored in the shared FilterContext. On load, the order's prints are narrowed
 * by those groups and PbUtil returns the distinct margin options, whose count is written back to
 * the filter; a single option is chosen automatically and NextStepEvent is raised. InitButton
 * stores true or false in each button's Tag, and a click copies that value into the filter before
 * moving on. Loaded needs the FilterContext passed to the second constructor and a CommandeContext
 * in DataContext.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.TelriTia.Tools;

#endregion

namespace TelriTia
{
    /// <summary>
    /// Logique d'interaction pour PageChoixFiltreMarge.xaml
    /// </summary>
    // OSE-25496: Ajouter un écran de filtrage en fonction des marges.
    public partial class PageChoixFiltreMarge : Page
    {
        #region Members

        /// <summary>
        /// Couleur pour le texte du bouton de filtre 'Avec marges'.
        /// </summary>
        static Color WITH_BORDERS_TEXT_COLOR =
            Color.FromRgb(0, 158, 224);

        /// <summary>
        /// Couleur pour le texte du bouton de filtre 'Sans marges'.
        /// </summary>
        static Color WITHOUT_BORDER_TEXT_COLOR =
            Color.FromRgb(170, 199, 48);

        /// <summary>
        /// Shared with the other filter pages: this page reads GroupeFormat and GroupeTypePapier
        /// and writes NombreGroupeMarges and Marges.
        /// </summary>
        private FilterContext _Filtre;

        /// <summary>
        /// Get filtrage
        /// </summary>
        public FilterContext Filtre
        {
            get { return _Filtre; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public PageChoixFiltreMarge()
        {
            InitializeComponent();
        }



        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="filtre">Filtrage</param>
        public PageChoixFiltreMarge(FilterContext filtre)
            : this()
        {
            InitializeComponent();
            _Filtre = filtre;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Translate
        /// </summary>
        public void Translate()
        {
            btnAvecMarges.Content = App.TRANSLATOR.GetTranslation("PageChoixFiltreMarge.AvecMarges");
            btnSansMarge.Content = App.TRANSLATOR.GetTranslation("PageChoixFiltreMarge.SansMarge");
        }

        /// <summary>
        /// Sets the picture, background and text colour inside the button's template and stores the
        /// margin option it stands for in Tag.
        /// </summary>
        private void InitButton(System.Windows.Controls.Button btn, Uri uriBouton, Uri uriFond, System.Windows.Media.Color textColor, bool state)
        {
            var btnSrc = new System.Windows.Media.Imaging.BitmapImage(uriBouton);
            btnSrc.Freeze(); //obligatoire sinon le BitmapImage n'est pas cross-thread

            var cuiSrcBackground = new System.Windows.Media.Imaging.BitmapImage(uriFond);
            cuiSrcBackground.Freeze(); //obligatoire sinon le BitmapImage n'est pas cross-thread

            //redéfinit l'image du bouton et le fond dans le template.
            ControlTemplate controlTemplate = (ControlTemplate)btn.Template;
            // FindName searches the template instance applied to btn, so these names must match
            // the elements declared in the button's style.
            Image imgBouton =
                controlTemplate.FindName("imgBtnFiltrePictureAndButton", btn) as Image;
            imgBouton.Source = btnSrc;

            Image imgFond =
                controlTemplate.FindName("imgPictFiltrePictureAndButton", btn) as Image;
            imgFond.Source = cuiSrcBackground;

            TextBlock cuiTextBlock =
                controlTemplate.FindName("txtFiltrePictureAndButton", btn) as TextBlock;
            cuiTextBlock.Foreground = new SolidColorBrush(textColor);

            // The boxed bool is unboxed in btnFiltreMarge_MouseDown, so Tag must hold only a bool
            // here.
            btn.Tag = (System.Boolean)state;
        }

        #endregion
        #region Events

        /// <summary>
        /// Page loaded event
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Args</param>
        private void PageChoixFiltreMarge_Loaded(object sender, RoutedEventArgs e)
        {
            // Definit le style en fonction du mode de l'environnement
            if (App.MODE == ParamHelper.ApplicationTarget.BORNE)
            {
                imgLogo.Visibility = Visibility.Hidden;
                Header.Visibility = Visibility.Hidden;
                rowBandeau.Height = new GridLength(5);
                recBordure.Stroke = Brushes.DarkBlue;
                recBordure.StrokeThickness = 3;
            }
            else
            {
                App.ExeLogoLoad(imgLogo);
            }


            // A null group means no restriction on that criterion: with GroupeFormat null and
            // GroupeTypePapier set, only the paper type test removes prints.
            List<Tirage> groupePhotoAUtiliserAuDepart =
                (DataContext as CommandeContext).FiltrerTirages(App.ENVIRONNEMENT.Tirages).FindAll(t =>
                    (_Filtre.GroupeFormat == null || t.NumeroGroupeFormat == _Filtre.GroupeFormat.NumeroRessource) &&
                    (_Filtre.GroupeTypePapier == null || t.NumeroGroupePapier == _Filtre.GroupeTypePapier.NumeroRessource)
                    );

            // Each entry is one margin option found among the remaining prints, so the count tells
            // how many choices the user actually has.
            List<bool> groupesMarges = PbUtil.GetOptionAvecMargeTirages(groupePhotoAUtiliserAuDepart);

            _Filtre.NombreGroupeMarges = groupesMarges.Count;

            // **ajustements pour les multi-formats,  OSE-28536
            if (groupesMarges.Count == 1)
            {
                _Filtre.NombreGroupeMarges = 1;
                _Filtre.Marges = groupesMarges[0];
                RaiseEvent(new RoutedEventArgs(TelriTia.ProcessController.AbstractProcessController.NextStepEvent));
            }

            // Bouton tirages avec marges.
            var uriAvecMarges = new Uri("pack://application:,,,/TelriTia;component/Images/pictBtnAvecMarges.png", UriKind.Absolute);
            var uriFondAvecMarges = new Uri("pack://application:,,,/TelriTia;component/Images/pictFondAvecMarges.png", UriKind.Absolute);

            // true marks the with-margins button; the same value later becomes _Filtre.Marges.
            InitButton(btnAvecMarges, uriAvecMarges, uriFondAvecMarges, WITH_BORDERS_TEXT_COLOR, true);

            // Bouton tirages sans marge.
            var uriSansMarge = new Uri("pack://application:,,,/TelriTia;component/Images/pictBtnSansMarge.png", UriKind.Absolute);
            var uriFondSansMarge = new Uri("pack://application:,,,/TelriTia;component/Images/pictFondSansMarge.png", UriKind.Absolute);

            // false marks the without-margin button.
            InitButton(btnSansMarge, uriSansMarge, uriFondSansMarge, WITHOUT_BORDER_TEXT_COLOR, false);

            // Button texts come from the translator, so this runs after the template setup, which
            // does not touch Content.
            this.Translate();
        }

        /// <summary>
        /// The clicked button's Tag, set by InitButton, decides the margin option, so one handler
        /// serves both buttons.
        /// </summary>
        private void btnFiltreMarge_MouseDown(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.Button btn = (System.Windows.Controls.Button)sender;

            _Filtre.Marges = (bool)btn.Tag;

            RaiseEvent(new RoutedEventArgs(TelriTia.ProcessController.AbstractProcessController.NextStepEvent));
        }

        private void btnAnnuler_Click(object sender, RoutedEventArgs e)
        {
            // Goes back a step without changing the filter.
            RaiseEvent(new RoutedEventArgs(TelriTia.ProcessController.AbstractProcessController.PreviousStepEvent));
        }

        #endregion

        private void PgChoixFiltreMarge_Unloaded(object sender, RoutedEventArgs e)
        {
            WpfUtil.WPFclean(this);
        }
    }
}
