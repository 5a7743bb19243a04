using Zenrotix.TelriTia.Tools;
using TelriTia.ProcessController;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace TelriTia
{
    /// <summary>
    /// Logique d'interaction pour PageChoixFiltreCalendrier.xaml
    /// </summary>
    public partial class PageChoixFiltreCalendrier : Page
    {
        private FilterTemplateContext _Filtre;
        public FilterTemplateContext Filtre { get { return _Filtre; } }

        public CommandeContext CommandeData
        {
            get
            {
                // This is null whenever DataContext is anything other than a CommandeContext,
                // including when it is unset.
                if (this.DataContext is CommandeContext)
                    return this.DataContext as CommandeContext;
                return null;
            }
            set { this.DataContext = value; }
        }

        // Couleurs des textes des boutons
        private static Color ANNUEL_TEXT_COLOR = Color.FromRgb(0, 158, 224);
        private static Color MENSUEL_TEXT_COLOR = Color.FromRgb(170, 199, 48);

        public PageChoixFiltreCalendrier()
        {
            InitializeComponent();
        }
        
        public PageChoixFiltreCalendrier(FilterTemplateContext filtre)
            : this()
        {
            _Filtre = filtre;
        }

        /// <summary>
        /// Méthode de traduction de la page
        /// </summary>
        public void Translate()
        {
            btnCalendrierAnnuel.Content = App.TRANSLATOR.GetTranslation("PageChoixFiltreCalendrier.CalendrierAnnuel");
            btnCalendrierMensuel.Content = App.TRANSLATOR.GetTranslation("PageChoixFiltreCalendrier.CalendrierMensuel");
        }




        // INITIALISATION DES BOUTONS
        private void InitButton(Button btn, Uri uriBouton, Uri uriFond, Color textColor, bool state)
        {
            // On est obligé de modifier le control template du bouton pour changer l'image et la couleur du texte, on crée un uri qui pointe sur 
            // l'image qu'il faut changer, et on change la source
            var uriImageBoutton = uriBouton;
            BitmapImage bitmapBtn = new BitmapImage(uriImageBoutton);
            bitmapBtn.Freeze();
            var uriPictFond = uriFond;
            BitmapImage bitmapPictFond = new BitmapImage(uriPictFond);
            bitmapPictFond.Freeze();
            ControlTemplate btnTemplate = btn.Template;
            // These names must match templateFiltrePictureAndButton. A mismatch leaves null and
            // the following line throws.
            var imgBtn = btnTemplate.FindName("imgBtnFiltrePictureAndButton", btn) as Image;
            imgBtn.Source = bitmapBtn;
            var imgPictFond = btnTemplate.FindName("imgPictFiltrePictureAndButton", btn) as Image;
            imgPictFond.Source = bitmapPictFond;
            // The template image has no Height in the XAML, so the picture height is fixed here.
            imgPictFond.Height = 200;
            var txt = btnTemplate.FindName("txtFiltrePictureAndButton", btn) as TextBlock;

            // Couleur du texte du bouton. On est obligé de créer un solidcolorbrush
            txt.Foreground = new SolidColorBrush(textColor);

            // On stocke dans le tag du bouton s'il s'agit du calendrier mensuel
            btn.Tag = state;
        }



        private void PageChoixFiltreCalendrier_Loaded(object sender, RoutedEventArgs e)
        {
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

            // Si il n'y a pas 2 calendriers possibles on skip l'écran
            if (_Filtre.GroupeTypeTemplate == 1)
            {
                // On compte le nombre de calendriers
                _Filtre.NombreCalendrierAnnuel = 0;
                // Both counters are reset before counting so a second load does not add to the
                // counts left by the first.
                _Filtre.NombreCalendrierMensuel = 0;

                // On regarde les templates de calendriers disponibles et on distingue entre les calendriers annuels et mensuels
                var availtemplates = PbUtil.GetAvailableTemplatesZenrotixs();
                foreach (var templt in availtemplates)
                {
                    // Only templates with Type 1 are counted. CalendrierMois splits them into
                    // monthly and annual.
                    if (templt.Type == 1)
                    {
                        if (templt.CalendrierMois)
                        {
                            _Filtre.NombreCalendrierMensuel++;
                        }
                        else
                        {
                            _Filtre.NombreCalendrierAnnuel++;
                        }
                    }
                }

                // Si il n'y a pas 2 types de calendriers différents on skip l'étape du choix du calendrier.
                if (_Filtre.NombreCalendrierMensuel <= 0 || _Filtre.NombreCalendrierAnnuel <= 0)
                {
                    // Only one kind, or none, is available. Monthly is chosen when there is any
                    // monthly template, so with none of either the choice is annual.
                    CommandeData.CmdTptCalendrierMois = (_Filtre.NombreCalendrierMensuel > 0);
                    // RaiseEvent returns here, so the rest of this method, including the button
                    // setup, still runs.
                    this.RaiseEvent(new RoutedEventArgs(AbstractProcessController.NextStepEvent));
                }
            }
            else
            {
                // Any GroupeTypeTemplate other than 1 moves on without counting and without
                // setting CmdTptCalendrierMois.
                this.RaiseEvent(new RoutedEventArgs(AbstractProcessController.NextStepEvent));
            }

            // Link uri pour les boutons
            var uriPictBtn = new Uri("pack://application:,,,/TelriTia;component/Images/pictBtnCalAnnuel.png", UriKind.Absolute);
            var uriPictFondBtn = new Uri("pack://application:,,,/TelriTia;component/Images/pictFondCalAnnuel.png", UriKind.Absolute);
            InitButton(btnCalendrierAnnuel, uriPictBtn, uriPictFondBtn, ANNUEL_TEXT_COLOR, false);
            var uriPictBtnStdt = new Uri("pack://application:,,,/TelriTia;component/Images/pictBtnCalMensuel.png", UriKind.Absolute);
            var uriPictFondBtnStdt = new Uri("pack://application:,,,/TelriTia;component/Images/pictFondCalMensuel.png", UriKind.Absolute);
            // The last argument is the value stored in Tag and later written to
            // CmdTptCalendrierMois.
            InitButton(btnCalendrierMensuel, uriPictBtnStdt, uriPictFondBtnStdt, MENSUEL_TEXT_COLOR, true);

            // Gestion des langues
            Translate();
        }
        private void btnCalendrier_Click(object sender, RoutedEventArgs e)
        {
            Button b = (Button)sender;

            // The unboxing cast needs Tag to hold a bool, as set by InitButton: false for the
            // annual button, true for the monthly one.
            CommandeData.CmdTptCalendrierMois = ((bool)b.Tag);
            this.RaiseEvent(new RoutedEventArgs(AbstractProcessController.NextStepEvent));
        }

        private void btnAnnuler_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseEvent(new RoutedEventArgs(AbstractProcessController.PreviousStepEvent));
        }

        private void PgChoixFiltreCalendrier_Unloaded(object sender, RoutedEventArgs e)
        {
            _Filtre = null;
            WpfUtil.WPFclean(this);
        }

    }
}
