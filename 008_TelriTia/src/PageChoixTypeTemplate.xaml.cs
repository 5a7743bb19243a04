using TelriTia.ProcessController;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Zenrotix.TelriTia.Tools;

namespace TelriTia
{
    public partial class PageChoixTypeTemplate : Page
    {
        #region Variables membres
        /// <summary>
        /// Six colours cycled by button number modulo 6, matching the background image index.
        /// Button 1 uses entry 1 and pictBtnGroupe2; button 6 uses entry 0 and pictBtnGroupe1.
        /// </summary>
        private static Color[] BUTTONS_TEXT_COLOR = new Color[] {
            Color.FromRgb(119, 50, 136),
            Color.FromRgb(212, 39, 133),
            Color.FromRgb(0, 123, 194),
            Color.FromRgb(176, 160, 152),
            Color.FromRgb(244, 154, 0),
            Color.FromRgb(221, 122, 26) };

        private List<FiltreTypeTemplate> _Groupes;
        private FilterTemplateContext _Filtre;
        #endregion

        #region Propriétés publiques
        public FilterTemplateContext Filtre
        {
            get { return _Filtre; }
        }
        #endregion

        #region Constructeurs
        public PageChoixTypeTemplate() { InitializeComponent(); }

        public PageChoixTypeTemplate(FilterTemplateContext filtre)
            : this()
        {
            InitializeComponent();

            _Filtre = filtre;
        }
        #endregion

        #region Méthodes privées

        /// <summary>
        /// Only btnGroupe1 to btnGroupe12 exist in the XAML; any other number gives null.
        /// </summary>
        private Button GetBoutonGroupe(int numeroBouton)
        {
            return (Button)FindName(string.Format("btnGroupe{0}", numeroBouton));
        }

        private Color GetBoutonTextColor(int numeroBouton)
        {
            return BUTTONS_TEXT_COLOR[(numeroBouton % 6)];
        }

        /// <summary>
        /// A null group clears and collapses the button; otherwise the button gets its image,
        /// colour and text, and the group is kept in Tag.
        /// </summary>
        private void InitialiserBoutonGroupe(int numeroBouton, FiltreTypeTemplate groupe)
        {

            //récupération du bouton à initialiser
            Button btn = GetBoutonGroupe(numeroBouton);
            btn.Tag = groupe;

            if (groupe != null)
            {
                //récupération des information sur le fond des bouton
                Uri uriPictFondGroupe = new Uri(String.Format("pack://application:,,,/TelriTia;component/Images/pictBtnGroupe{0}.png", (numeroBouton % 6) + 1), UriKind.Absolute);
                BitmapImage imgFond = new BitmapImage(uriPictFondGroupe);
                imgFond.Freeze();

                //récupération des informations sur la couleur du text du bouton
                Color textColor = GetBoutonTextColor(numeroBouton);

                //recherche du template du bouton ainsi que de ses éléments internes
                var template = btn.Template;
                var img = template.FindName("imgBtnFiltreGroupeButton", btn) as Image;
                //affiche l'image du bouton
                img.Source = imgFond;

                //recherche du textblock se trouvant sur le bouton
                var txt = template.FindName("txtFiltreGroupeButton", btn) as TextBlock;
                //modifie la couleur de celui-ci
                txt.Foreground = new SolidColorBrush(textColor);

                //assigne un texte au bouton
                btn.Content = groupe.ToString();
                btn.Visibility = Visibility.Visible;
            }
            else
            {
                btn.Content = null;
                btn.Visibility = Visibility.Collapsed;
            }
        }

        #endregion

        /// <summary>
        ///  traduction des libelles
        /// </summary>
        public void Translate()
        {
        }
        #region Gestionnaires d'événements
        /// <summary>
        /// page chargée de demander à l'utilisateur de choisir le type de template
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PageChoixTypeTemplate_Loaded(object sender, RoutedEventArgs e)
        {
            if (App.MODE == ParamHelper.ApplicationTarget.BORNE)
            {
                imgLogo.Visibility = Header.Visibility = Visibility.Collapsed;
                rowBandeau.Height = new GridLength(5);
                recBordure.Stroke = Brushes.DarkBlue;
                recBordure.StrokeThickness = 3;
            }
            else
            {
                App.ExeLogoLoad(imgLogo);
            }

            //filtrage des types de templates en fonction des paramètres de l'historique
            _Groupes = PbUtil.GetTypeTemplate();
            // The group count is stored in the filter before the skip check, so it is set even
            // when the page skips itself.
            _Filtre.NombreGroupeTypeTemplate = _Groupes.Count;

            //si on a qu'un seul type de template on le sauvegarde dans le filtre
            //et on passe à l'étape suivante
            if (_Groupes.Count <= 1)
            {
                // -1 marks that no group exists. In both cases the buttons below are still
                // initialised.
                _Filtre.GroupeTypeTemplate = (_Groupes.Count == 1 ) ? _Groupes[0].NumeroRessource : -1;
                RaiseEvent(new RoutedEventArgs(AbstractProcessController.NextStepEvent));
            }

            //initialisation des boutons de l'interface
            Int32 numeroTemplate = 1;

            // Buttons are numbered from 1 and at most 12 groups are shown. With 15 groups, groups
            // 13 to 15 get no button.
            foreach (FiltreTypeTemplate groupe in _Groupes)
            {
                InitialiserBoutonGroupe(numeroTemplate, groupe);
                ++numeroTemplate;

                if (numeroTemplate > 12)
                {
                    break;
                }
            }

            // Hides the unused buttons; with 5 groups, buttons 6 to 12 are collapsed.
            while (numeroTemplate <= 12)
            {
                GetBoutonGroupe(numeroTemplate).Visibility = Visibility.Collapsed;
                ++numeroTemplate;
            }

            Translate();
        }

        /// <summary>
        /// Sauvegarde du type de template sélectionné et passage à l'étape suivante
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSelectionGroupe_Click(object sender, RoutedEventArgs e)
        {
            Button btn = (Button)sender;
            // Only buttons given a group in Loaded are visible, so Tag holds a FiltreTypeTemplate
            // here.
            _Filtre.GroupeTypeTemplate = ((FiltreTypeTemplate)btn.Tag).NumeroRessource;

            RaiseEvent(new RoutedEventArgs(AbstractProcessController.NextStepEvent));
        }

        /// <summary>
        /// retour à l'étape précédente
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAnnuler_Click(object sender, RoutedEventArgs e)
        {
            RaiseEvent(new RoutedEventArgs(AbstractProcessController.PreviousStepEvent));
        }



        private void Page_Unloaded(object sender, RoutedEventArgs e)
        {
            // Drops the reference to the caller's filter when the page leaves.
            _Filtre = null;
            WpfUtil.WPFclean(this);
        }
        #endregion

    }
}
