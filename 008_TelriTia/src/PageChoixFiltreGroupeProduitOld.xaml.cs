/*
 * A WPF page that lets the user pick one product group, either a format group or a paper-type
 * group, for prints or for templates, using up to twelve buttons. When the page loads, it collects
 * the candidate prints and builds their groups through PbUtil. If there are at most one group, it
 * skips the choice and requests the next step. Otherwise it fills the buttons. A click stores the
 * chosen group in the shared FilterContext and raises the next-step event, while cancel raises the
 * previous-step event. The group kind and filter must be supplied through the two-argument
 * constructor before Loaded fires, because Loaded reads both.
 */
using Zenrotix.TelriTia.ServiceClient.Service;
using static Zenrotix.TelriTia.ServiceClient.Service.GroupeProduitPhotographe;
using Zenrotix.TelriTia.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using TelriTia;
using TelriTia.ProcessController;
using TLabel = System.Windows.Controls.TextBlock;
using LibParam = TelriTia.ParamHelper;

namespace TelriTia
{
    /// <summary>
    /// Interaction logic for PageChoixFiltreGroupeProduitOld.xaml
    /// </summary>
    public partial class PageChoixFiltreGroupeProduitOld : Page
    {
        #region Définition
        #region Attributs
        /// <summary>
        /// Selects which branch of the Loaded and Click handlers runs: format or paper-type, for
        /// prints or templates.
        /// </summary>
        private TypeGroupe _TypeFiltre;
        /// <summary>
        /// Groups built on load; the first twelve are bound to buttons.
        /// </summary>
        private List<FiltreGroupeProduit> _Groupes;
        /// <summary>
        /// Shared selection state: the paper-type step reads GroupeFormat from it to narrow its
        /// prints.
        /// </summary>
        private FilterContext _Filtre;
        private static Color[] BUTTONS_TEXT_COLOR = new Color[]
        {
            Color.FromRgb(119, 50, 136),
            Color.FromRgb(212, 39, 133),
            Color.FromRgb(0, 123, 194),
            Color.FromRgb(176, 160, 152),
            Color.FromRgb(244, 154, 0),
            Color.FromRgb(221, 122, 26)
        };
        #endregion

        #region Propriétés
        public TypeGroupe TypeFiltre
        {
            get { return _TypeFiltre; }
            set { _TypeFiltre = value; }
        }

        public FilterContext Filtre
        {
            get { return _Filtre; }
        }

        /// <summary>
        /// Stored as the page DataContext; the getter returns null if the DataContext is not a
        /// CommandeContext.
        /// </summary>
        public CommandeContext CommandeData
        {
            get { return DataContext as CommandeContext; }
            set { DataContext = value; }
        }     
        #endregion
        #endregion


        #region Construction
        public PageChoixFiltreGroupeProduitOld()
        {
            InitializeComponent();
        }

        public PageChoixFiltreGroupeProduitOld( TypeGroupe type, FilterContext filtre ) : this()
        {
            InitializeComponent();
            _TypeFiltre = type;
            _Filtre = filtre;
        }

        #endregion

        #region Méthodes
        #region Initialiser
        /// <summary>
        /// Buttons are resolved by XAML name, so btnGroupe1 to btnGroupe12 must exist.
        /// </summary>
        private Button GetBoutonGroupe( int numeroBouton )
        {
            return ( Button )FindName( string.Format( "btnGroupe{0}", numeroBouton ) );
        }

        private Color GetBoutonTextColor( int numeroBouton )
        {
            // Colors cycle every six buttons; button 7 gives 7 % 6 = 1, the second color, and
            // button 6 gives index 0.
            return BUTTONS_TEXT_COLOR[ numeroBouton % 6 ];
        }

        private void InitialiserBoutonGroupe( int numeroBouton, FiltreGroupeProduit groupe )
        {
            Button bouton = GetBoutonGroupe( numeroBouton );
            // The click handler reads the group back from Tag.
            bouton.Tag = groupe;
            if( groupe != null )
            {
                // The picture index follows the same cycle shifted by one: button 1 uses
                // pictBtnGroupe2, and button 6 gives 0 + 1, so pictBtnGroupe1.
                Uri uriImage = new Uri( string.Format( "pack://application:,,,/TelriTia;component/Images/pictBtnGroupe{0}.png", ( ( numeroBouton % 6 ) + 1 ) ), UriKind.Absolute );
                BitmapImage image = new BitmapImage( uriImage );
                // Freezing makes the bitmap read-only, so WPF can share it without change
                // tracking.
                image.Freeze();
                Color textColor = GetBoutonTextColor( numeroBouton );
                ControlTemplate template = bouton.Template;
                // The image and text block are looked up inside this button's template instance,
                // not on the page.
                Image img = template.FindName( "imgBtnFiltreGroupeButton", bouton ) as Image;
                img.Source = image;
                TextBlock txt = template.FindName( "txtFiltreGroupeButton", bouton ) as TextBlock;
                txt.Foreground = new SolidColorBrush( textColor );

                bouton.Content = groupe.ToString();
                bouton.Visibility = Visibility.Visible;                
            } 
            else
            {
                // A null group clears the button and hides it while keeping its layout slot.
                bouton.Content = null;
                bouton.Visibility = Visibility.Hidden;
            }
        }

        #endregion

        #region Translate

        public void Translate()
        {
        }
        #endregion

        #endregion
        #region Events

        private void PageChoixFiltreGroupeProduitOld_Loaded( object sender, RoutedEventArgs e )
        {
            // When App.MODE is BORNE, the logo and header are hidden, the banner row shrinks to 5,
            // and a dark-blue border 3 units thick is drawn.
            if( App.MODE == LibParam.ApplicationTarget.BORNE )
            {
                imgLogo.Visibility = Visibility.Hidden;
                Header.Visibility = Visibility.Hidden;
                rowBandeau.Height = new GridLength( 5 );

                recBordure.Stroke = Brushes.DarkBlue;
                recBordure.StrokeThickness = 3;
            }
            else
            {
                App.ExeLogoLoad( imgLogo );
            }

            List<Tirage> tirages = null;

            if( _TypeFiltre == TypeGroupe.GROUPE_FORMAT || _TypeFiltre == TypeGroupe.GROUPE_TYPE_PAPIER )
            {
                // Print groups start from the environment's prints, as filtered by the current
                // order.
                tirages = CommandeData.FiltrerTirages( App.ENVIRONNEMENT.Tirages );
            }

            if( _TypeFiltre == TypeGroupe.GROUPE_FORMAT_TEMPLATE || _TypeFiltre == TypeGroupe.GROUPE_TYPE_PAPIER_TEMPLATE )
            {
                FilterTemplateContext context = (FilterTemplateContext) _Filtre;
                int groupeType = context.GroupeTypeTemplate;
				// Template group type 1 takes calendar templates for the order's month value; any
				// other type fetches templates by that type number.
				if( groupeType == 1 )
				{
                    tirages = PbUtil.GetTemplatesCalendrier(CommandeData.CmdTptCalendrierMois);					
				} else
				{
					tirages = PbUtil.GetTemplates( context.GroupeTypeTemplate );
				}
            }

            if( _TypeFiltre == TypeGroupe.GROUPE_FORMAT || _TypeFiltre == TypeGroupe.GROUPE_FORMAT_TEMPLATE )
            {
                if( _TypeFiltre == TypeGroupe.GROUPE_FORMAT )
                {
                    _Groupes = PbUtil.GetGroupesFormatsTirages( tirages );
                }
                if( _TypeFiltre == TypeGroupe.GROUPE_FORMAT_TEMPLATE )
                {
                    _Groupes = PbUtil.GetGroupesFormatsTemplates(tirages);
                }

                // The group count is recorded on the filter for later steps.
                _Filtre.NombreGroupeFormat = _Groupes.Count;

                // Zero or one group leaves nothing to choose: the selection becomes that single
                // group, or null, and the next step is requested. The rest of the handler still
                // runs afterwards.
                if( _Groupes.Count <= 1)
                {
                    _Filtre.GroupeFormat = _Groupes.Count == 1 ? _Groupes[ 0 ] : null;
                    RaiseEvent( new RoutedEventArgs( AbstractProcessController.NextStepEvent ) );
                }
            }

            if( _TypeFiltre == TypeGroupe.GROUPE_TYPE_PAPIER || _TypeFiltre == TypeGroupe.GROUPE_TYPE_PAPIER_TEMPLATE )
            {
                // Keeps only prints whose NumeroGroupeFormat equals the chosen format's
                // NumeroRessource. If no format was chosen, every print is kept.
                List<Tirage> tirages2 = tirages.FindAll( t => _Filtre.GroupeFormat == null || t.NumeroGroupeFormat == _Filtre.GroupeFormat.NumeroRessource );
                if( _TypeFiltre == TypeGroupe.GROUPE_TYPE_PAPIER )
                {
                    _Groupes = PbUtil.GetGroupesTypesPapierTirages( tirages2 );
                }
                if( _TypeFiltre == TypeGroupe.GROUPE_TYPE_PAPIER_TEMPLATE )
                {
                    _Groupes = PbUtil.GetGroupesTypesPapierTemplates(tirages2);
                }
                _Filtre.NombreGroupeTypePapier = _Groupes.Count;

                if( _Groupes.Count <= 1 )
                {
                    _Filtre.GroupeTypePapier = _Groupes.Count == 1 ? _Groupes[ 0 ] : null;
                    RaiseEvent( new RoutedEventArgs( AbstractProcessController.NextStepEvent ) );
                }
            }

            // Buttons are numbered from 1; the loop stops after button 12, so any groups beyond
            // the twelfth get no button.
            int numeroBouton = 1;
            foreach( FiltreGroupeProduit groupe in _Groupes )
            {
                InitialiserBoutonGroupe( numeroBouton, groupe );
                numeroBouton++;
                if( numeroBouton > 12 )
                {
                    break;
                }
            }

            // Hides the unused buttons; with 5 groups, numeroBouton ends at 6, so buttons 6 to 12
            // are hidden.
            for( ; numeroBouton <= 12; numeroBouton++ )
            {
                Button bouton = GetBoutonGroupe( numeroBouton );
                bouton.Visibility = Visibility.Hidden;                
            }

            this.Translate();
        }

        /// <summary>
        /// Shared by all group buttons; the group kind decides which filter property receives the
        /// button's Tag.
        /// </summary>
        private void btnSelectionGroupe_Click( object sender, RoutedEventArgs e )
        {
            Button source = ( Button )sender;
            if( _TypeFiltre == TypeGroupe.GROUPE_FORMAT || _TypeFiltre == TypeGroupe.GROUPE_FORMAT_TEMPLATE )
            {
                _Filtre.GroupeFormat = ( FiltreGroupeProduit )source.Tag;
            }

            if( _TypeFiltre == TypeGroupe.GROUPE_TYPE_PAPIER || _TypeFiltre == TypeGroupe.GROUPE_TYPE_PAPIER_TEMPLATE )
            {
                _Filtre.GroupeTypePapier = ( FiltreGroupeProduit )source.Tag;
            }

            RaiseEvent( new RoutedEventArgs( AbstractProcessController.NextStepEvent ) );
        }

        private void btnAnnuler_Click( object sender, RoutedEventArgs e )
        {
            // Goes back a step without changing the filter.
            RaiseEvent( new RoutedEventArgs( AbstractProcessController.PreviousStepEvent ) );
        }

        private void Page_Unloaded( object sender, RoutedEventArgs e )
        {
            // Runs WpfUtil.WPFclean on the page when it unloads.
            WpfUtil.WPFclean( this );
        }

        #endregion
    }
}
