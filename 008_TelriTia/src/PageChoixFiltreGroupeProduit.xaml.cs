#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.TelriTia.Tools;
using static Zenrotix.TelriTia.ServiceClient.Service.GroupeProduitPhotographe;
using Zenrotix.TelriTia.Tools;
using System.Windows.Media.Imaging;

#endregion

namespace TelriTia
{
    /// <summary>
    /// Logique d'interaction pour PageChoixFiltreGroupeProduit.xaml
    /// </summary>

    // OSE-25496: Ajouter un écran de filtrage en fonction du "groupe format".
    public partial class PageChoixFiltreGroupeProduit : Page
    {
        #region Members

        private TypeGroupe _TypeFiltre;

        /// <summary>
        /// Get/Set type de filtrage
        /// </summary>
        public TypeGroupe TypeFiltre
        {
            get { return _TypeFiltre; }
            set { _TypeFiltre = value; }
        }

        private List<FiltreGroupeProduit> _Groupes;
        private FilterContext _Filtre;

        /// <summary>
        /// Get filtrage
        /// </summary>
        public FilterContext Filtre
        {
            get { return _Filtre; }
        }

        /// <summary>
        /// Get/Set context commande
        /// </summary>
        public CommandeContext CommandeData
        {
            get
            {
                if (DataContext is CommandeContext)
                {
                    return DataContext as CommandeContext;
                }
                return null;
            }
            set { DataContext = value; }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public PageChoixFiltreGroupeProduit()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="type">Type de filtrage</param>
        /// <param name="filtre">Filtrage</param>
        public PageChoixFiltreGroupeProduit(TypeGroupe type, FilterContext filtre)
            : this()
        {
            InitializeComponent();
            _TypeFiltre = type;
            _Filtre = filtre;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Nouveau bouton par groupe.
        /// </summary>
        /// <param name="numeroBouton">Numero sequenciel du bouton dans le menu actuel.</param>
        /// <param name="groupe">Filtre qui represente le bouton.</param>
        /// <param name="arrRow">Reference aux lignes de groupe ou ajouter le bouton.</param>
        private void InitialiserBoutonGroupe(
            int numeroBouton,
            FiltreGroupeProduit groupe,
            List<StackPanel> arrRow)
        {
            // Buttons 1-3 go to row 0, 4-6 to row 1, 7-9 to row 2 and 10-12 to row 3. Button 13
            // wraps back to row 0, so every 12 buttons form one 3x4 page that lies beside the
            // previous page. Example: button 14 gives ((14-1)%12)/3 = 0, so it goes in row 0.
            // Numbering must start at 1 for this mapping.
            StackPanel currentStackPanel = arrRow[((numeroBouton - 1) % 12) / 3];

            System.Windows.Controls.Button btn = new System.Windows.Controls.Button();
            btn.Style = FindResource("FiltreGroupeButtonStyle") as Style;
            btn.VerticalAlignment = VerticalAlignment.Center;
            btn.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            btn.Margin = new Thickness(0, 0, 0, 0);
            btn.Tag = groupe;
            btn.Click += new RoutedEventHandler(btnSelectionGroupe_Click);
            btn.Loaded += new RoutedEventHandler(btnSelectionGroupe_Load);
            // The size is taken from one cell of the 3x4 reference grid, so one page of 12 buttons
            // fills the viewport. ActualWidth and ActualHeight are only set after layout, which is
            // why this runs from the page's Loaded handler.
            btn.Width = btnRefWidth.ActualWidth;
            btn.Height = btnRefHeight.ActualHeight;
            currentStackPanel.Height = btnRefHeight.ActualHeight;

            // The sequence number is kept on the group so the button's Loaded handler can pick a
            // matching image and text colour.
            groupe.btnNumber = numeroBouton;

            currentStackPanel.Children.Add(btn);
        }

        private void btnSelectionGroupe_Load(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.Button btn = (System.Windows.Controls.Button)sender;
            FiltreGroupeProduit groupe = btn.Tag as FiltreGroupeProduit;

            //Image du bouton formatée
            Uri uriImgBouton = new Uri(
                string.Format("pack://application:,,,/TelriTia;component/Images/pictBtnGroupe{0}.png", (groupe.btnNumber % 6) + 1),
                UriKind.Absolute);
            BitmapImage cuiBtnSrc = new BitmapImage(uriImgBouton);
            cuiBtnSrc.Freeze(); //obligatoire sinon le BitmapImage n'est pas cross-thread

            Color textColor = GetBoutonTextColor(groupe.btnNumber);

            // Template parts can only be found once the template has been applied. That is why
            // this work is done in the button's Loaded handler and not when the button is created.
            ControlTemplate controlTemplate = btn.Template;
            Image imgBouton =
                controlTemplate.FindName("imgBtnFiltreGroupeButton", btn) as Image;
            imgBouton.Source = cuiBtnSrc;

            TextBlock cuiTextBlock =
                controlTemplate.FindName("txtFiltreGroupeButton", btn) as TextBlock;
            cuiTextBlock.Foreground = new SolidColorBrush(textColor);
            btn.Content = groupe.ToString();

            // Each loaded button widens the scroll extent, so the paging buttons are re-evaluated.
            // The handler never reads its arguments.
            btnScroll_ScrollChanged(null, null);
        }

        /// <summary>
        /// Six colours, picked cyclically by button number through GetBoutonTextColor.
        /// </summary>
        private static Color[] BUTTONS_TEXT_COLOR = new Color[]
                                                    {
                                                        // Couleurs pour textes des boutons modèles:
                                                        Color.FromRgb(119, 50, 136), // Violet Fonce
                                                        Color.FromRgb(212, 39, 133), // Rose
                                                        Color.FromRgb(0, 123, 194), // Bleu
                                                        Color.FromRgb(176, 160, 152), // Brun
                                                        Color.FromRgb(244, 154, 0), // Orange
                                                        Color.FromRgb(221, 122, 26), // Ocre
                                                    };

        /// <summary>
        /// Retourne une couleur pour le texte du menu.
        /// Couleurs dans la liste 'BUTTONS_TEXT_COLOR' sont uttilisées en cyclique.
        /// </summary>
        /// <param name="numeroBouton">Numero sequentiel du bouton dans le menu.</param>
        /// <returns>Couleur à uttiliser pour le texte du bouton.</returns>
        private Color GetBoutonTextColor(int numeroBouton)
        {
            // For a button number of zero or more, the index is always in 0..5. Button 1 gets
            // index 1 (Rose) and button 6 gets index 0.
            return BUTTONS_TEXT_COLOR[(numeroBouton % 6)];
        }

        /// <summary>
        /// Translate
        /// </summary>
        public void Translate()
        {

        }
        #endregion

        #region Events

        /// <summary>
        /// Page loaded event
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Args</param>
        private void PageChoixFiltreGroupeProduit_Loaded(object sender, RoutedEventArgs e)
        {
            // Definit le style en fonction du mode de l'environnement
            if (App.MODE == ParamHelper.ApplicationTarget.BORNE)
            {
                imgLogo.Visibility = Visibility.Hidden;
                Header.Visibility = Visibility.Hidden;
                // In BORNE mode the header and logo are hidden and the banner row shrinks to a
                // 5-pixel strip.
                rowBandeau.Height = new GridLength(5);
                recBordure.Stroke = Brushes.DarkBlue;
                recBordure.StrokeThickness = 3;
            }
            else
            {
                App.ExeLogoLoad(imgLogo);
            }

            // Filled only for the four known filter types below.
            List<Tirage> groupePhotoAUtiliserAuDepart = null;

            // Filtrage de tirages.
            if (_TypeFiltre == TypeGroupe.FORMAT_TIRAGE ||
                _TypeFiltre == TypeGroupe.TYPE_PAPIER_TIRAGE)
            {
                // CommandeData is null unless the DataContext is a CommandeContext. This call
                // needs that context to be set first.
                groupePhotoAUtiliserAuDepart = CommandeData.FiltrerTirages(App.ENVIRONNEMENT.Tirages);
            }
            // Filtrage des templates.
            if (_TypeFiltre == TypeGroupe.FORMAT_TEMPLATE ||
                _TypeFiltre == TypeGroupe.TYPE_PAPIER_TEMPLATE)
            {
                // For template filters, the filter passed to the constructor must be a
                // FilterTemplateContext, otherwise this cast throws.
                var filtreTemplate = (FilterTemplateContext)_Filtre;
                switch (filtreTemplate.GroupeTypeTemplate)
                {
                    // Calendar templates depend on the month count chosen in the order.
                    case 1: // calendrier
                        groupePhotoAUtiliserAuDepart = PbUtil.GetTemplatesCalendrier(CommandeData.CmdTptCalendrierMois);
                        break;

                    default:
                        groupePhotoAUtiliserAuDepart = PbUtil.GetTemplates(filtreTemplate.GroupeTypeTemplate);
                        break;
                }

            }

            // Initialiser la liste des filtres ou le filtre sélectionné s'il est unique
            // Pour la liste des filtres commandes par format, groupe par format
            // Pour la liste des filtres commandes par type papier, groupe par type papier
            if (_TypeFiltre == TypeGroupe.FORMAT_TIRAGE ||
                _TypeFiltre == TypeGroupe.FORMAT_TEMPLATE)
            {
                if (_TypeFiltre == TypeGroupe.FORMAT_TIRAGE)
                    _Groupes = PbUtil.GetGroupesFormatsTirages(groupePhotoAUtiliserAuDepart);
                if (_TypeFiltre == TypeGroupe.FORMAT_TEMPLATE)
                    _Groupes = PbUtil.GetGroupesFormatsTemplates(groupePhotoAUtiliserAuDepart);
                // The group count is stored on the shared filter for the steps that follow.
                _Filtre.NombreGroupeFormat = _Groupes.Count;

                // **ajustements pour les multi-formats,  OSE-28536
                if (_Groupes.Count <= 1)
                {
                    // With no group, GroupeFormat is set to null, which the paper-type step treats
                    // as "no format restriction". In both cases this step is skipped, but the
                    // buttons below are still built.
                    _Filtre.GroupeFormat = (_Groupes.Count == 1) ? _Groupes[0] : null;
                    RaiseEvent(new RoutedEventArgs(TelriTia.ProcessController.AbstractProcessController.NextStepEvent));
                }
            }

            if (_TypeFiltre == TypeGroupe.TYPE_PAPIER_TEMPLATE ||
                _TypeFiltre == TypeGroupe.TYPE_PAPIER_TIRAGE)
            {
                // A null format selection keeps every item, so a skipped or empty format step does
                // not narrow the paper types.
                List<Tirage> groupePhotoFiltres = groupePhotoAUtiliserAuDepart.FindAll(t =>
                    (_Filtre.GroupeFormat == null || t.NumeroGroupeFormat == _Filtre.GroupeFormat.NumeroRessource)
                    );

                if (_TypeFiltre == TypeGroupe.TYPE_PAPIER_TIRAGE)
                    _Groupes = PbUtil.GetGroupesTypesPapierTirages(groupePhotoFiltres);
                if (_TypeFiltre == TypeGroupe.TYPE_PAPIER_TEMPLATE)
                    _Groupes = PbUtil.GetGroupesTypesPapierTemplates(groupePhotoFiltres);
                _Filtre.NombreGroupeTypePapier = _Groupes.Count;

                // **ajustements pour les multi-formats,  OSE-28536
                if (_Groupes.Count <= 1)
                {
                    // As with the format step, null here means no paper-type restriction for the
                    // later steps.
                    _Filtre.GroupeTypePapier = (_Groupes.Count == 1) ? _Groupes[0] : null;
                    RaiseEvent(new RoutedEventArgs(TelriTia.ProcessController.AbstractProcessController.NextStepEvent));
                }
            }

            // Affichage des boutons de groupe.
            List<StackPanel> rows = new List<StackPanel>();
            // The rows hold placeholder buttons from the XAML. They are cleared so that only the
            // generated group buttons remain.
            rows.Add(btnPanelRow0);
            btnPanelRow0.Children.Clear();
            rows.Add(btnPanelRow1);
            btnPanelRow1.Children.Clear();
            rows.Add(btnPanelRow2);
            btnPanelRow2.Children.Clear();
            rows.Add(btnPanelRow3);
            btnPanelRow3.Children.Clear();
            // Starts at 1 because the row mapping in InitialiserBoutonGroupe assumes 1-based
            // numbers.
            int btnNumber = 1;
            foreach (var groupe in _Groupes)
            {
                InitialiserBoutonGroupe(btnNumber, groupe, rows);
                ++btnNumber;
            }

            this.Translate();
        }

        /// <summary>
        /// Button selection groupe click event
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Args</param>
        private void btnSelectionGroupe_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.Button btn = (System.Windows.Controls.Button)sender;

            if (_TypeFiltre == TypeGroupe.FORMAT_TIRAGE ||
                _TypeFiltre == TypeGroupe.FORMAT_TEMPLATE)
            {
                // Tag holds the FiltreGroupeProduit assigned when the button was created.
                _Filtre.GroupeFormat = (FiltreGroupeProduit)btn.Tag;
            }
            if (_TypeFiltre == TypeGroupe.TYPE_PAPIER_TIRAGE ||
                _TypeFiltre == TypeGroupe.TYPE_PAPIER_TEMPLATE)
            {
                _Filtre.GroupeTypePapier = (FiltreGroupeProduit)btn.Tag;
            }

            RaiseEvent(new RoutedEventArgs(TelriTia.ProcessController.AbstractProcessController.NextStepEvent));
        }

        private void btnAnnuler_Click(object sender, RoutedEventArgs e)
        {
            RaiseEvent(new RoutedEventArgs(TelriTia.ProcessController.AbstractProcessController.PreviousStepEvent));
        }

        private void Page_Unloaded(object sender, RoutedEventArgs e)
        {
            WpfUtil.WPFclean(this);
        }

        #endregion

        /// <summary>
        /// Button firt page click event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Arguments.</param>
        private void BtnFirstPage_Click(object sender, RoutedEventArgs e)
        {
            btnScroll.ScrollToHome();
        }

        /// <summary>
        /// Button previous page click event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Arguments.</param>
        private void BtnPreviousPage_Click(object sender, RoutedEventArgs e)
        {
            // Moves back by two column widths. ScrollViewer clamps the offset, so it never goes
            // below 0.
            btnScroll.ScrollToHorizontalOffset(btnScroll.HorizontalOffset - (btnRefWidth.ActualWidth * 2));
        }

        /// <summary>
        /// Button next page click event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Arguments.</param>
        private void BtnNextPage_Click(object sender, RoutedEventArgs e)
        {
            // Moves forward by two column widths. ScrollViewer clamps the offset at
            // ScrollableWidth.
            btnScroll.ScrollToHorizontalOffset(btnScroll.HorizontalOffset + (btnRefWidth.ActualWidth * 2));
        }

        /// <summary>
        /// Button last page click event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Arguments.</param>
        private void BtnLastPage_Click(object sender, RoutedEventArgs e)
        {
            btnScroll.ScrollToRightEnd();
        }

        /// <summary>
        /// Button scroll scroll changed event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Arguments.</param>
        private void btnScroll_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Do we need pagination buttons?
            if (btnScroll.ScrollableWidth <= 0)
            {
                // Everything fits, so the offset is reset to 0 and all paging buttons are hidden.
                // Hidden, not collapsed, keeps the bottom bar's layout fixed.
                btnScroll.ScrollToHorizontalOffset(0);

                BtnFirstPage.Visibility = Visibility.Hidden;
                BtnPreviousPage.Visibility = Visibility.Hidden;
                BtnNextPage.Visibility = Visibility.Hidden;
                BtnLastPage.Visibility = Visibility.Hidden;
            }
            else
            {
                // At first page?
                BtnFirstPage.IsEnabled = (btnScroll.HorizontalOffset > 0);
                BtnPreviousPage.IsEnabled = (btnScroll.HorizontalOffset > 0);
                // At last page?
                BtnNextPage.IsEnabled =
                    ((btnScroll.HorizontalOffset + btnScroll.ViewportWidth) < btnScroll.ExtentWidth);
                BtnLastPage.IsEnabled = BtnNextPage.IsEnabled;

                BtnFirstPage.Visibility = Visibility.Visible;
                BtnPreviousPage.Visibility = Visibility.Visible;
                BtnNextPage.Visibility = Visibility.Visible;
                BtnLastPage.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Resize page container event handler.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event.</param>
        private void btnScroll_SizeChanged(object sender, SizeChangedEventArgs e)
        {

            // A resize changes the viewport width and therefore ScrollableWidth, so paging
            // visibility must be recomputed.
            btnScroll_ScrollChanged(null, null);
        }
    }
}
