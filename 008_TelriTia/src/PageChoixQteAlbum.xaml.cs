/*
 * Lets the user choose how many albums or templates to order with up and down buttons. The count
 * is kept in the DataNbAlbum dependency property and shown in a text block. On load, the page
 * seeds the count from the CommandeContext held in DataContext, using at least 1. The TypeCommande
 * decides whether QteAlbums or QteTemplates is read and written back. Both navigation buttons
 * store the count in the context before raising the process controller's previous or next step
 * event.
 */
using static Zenrotix.TelriTia.ServiceClient.Service.Commande;
using Zenrotix.TelriTia.Tools;
using TelriTia.ProcessController;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace TelriTia
{
    /// <summary>
    /// Interface graphique de saisie de la quantité d'albums à produire
    /// </summary>
    public partial class PageChoixQteAlbum : Page
    {
        /// <summary>
        /// Fixed at construction. It selects the title label and which CommandeContext quantity the
        /// page reads and writes. Values other than ALBUM and TEMPLATE leave the count at 1 and
        /// write nothing back.
        /// </summary>
        private TypeCommande _typeCommande;

        #region Constructeurs

        /// <summary>
        /// Defaults to an album quantity page.
        /// </summary>
        public PageChoixQteAlbum()
            : this(TypeCommande.ALBUM)
        {
        }


        public PageChoixQteAlbum(TypeCommande typeCommande)
        {
            _typeCommande = typeCommande;
            InitializeComponent();
        }
        #endregion

        #region Propriétés de bindings
        /// <summary>
        /// Registered with a default of 1, so the count reads 1 until the Loaded handler seeds it.
        /// </summary>
        public static DependencyProperty DataNbAlbumProperty = DependencyProperty.Register("DataNbAlbum", typeof(int), typeof(PageChoixQteAlbum), new UIPropertyMetadata(1, null));

        public int DataNbAlbum
        {
            get
            {

                return (int)GetValue(DataNbAlbumProperty);
            }
            // Only this class can change the count, and each assignment through this setter also
            // refreshes the displayed number.
            private set
            {
                SetValue(DataNbAlbumProperty, value);

                UpdateNumTextBlock();
            }
        }
        #endregion

        #region Méthodes privées
        /// <summary>
        /// Affiche DataNbAlbum dans le TextBloc DataNBAlbum
        /// </summary>
        private void UpdateNumTextBlock()
        {
            try
            {
                NumericBox.Visibility = Visibility.Visible;
                DataNBAlbum.Text = Convert.ToString(DataNbAlbum);
            }
            catch (Exception ex)
            {
                // Display failures are logged at debug level and otherwise ignored, leaving the
                // count itself unchanged.
                App.LOGGER.Debug(ex);
            }
            
        }

        /// <summary>
        /// Met à jour la quantité commandée
        /// </summary>
        private void UpdateQuantiteCommandee()
        {
            // The cast assumes DataContext is a CommandeContext; any other object makes it throw.
            if (_typeCommande == TypeCommande.ALBUM)
            {
                ((CommandeContext)DataContext).QteAlbums = DataNbAlbum;
            }
            if (_typeCommande == TypeCommande.TEMPLATE)
            {
                ((CommandeContext)DataContext).QteTemplates = DataNbAlbum;
            }
        }
 
        #endregion

        #region Gestionnaires d'événements

        /// <summary>
        /// Initialisation de la page de saisie de la quantité d'albums
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PgChoixQteAlbum_Loaded(object sender, RoutedEventArgs e)
        {
            // The logo and header are hidden and the banner row shrunk to 5 pixels on every load,
            // with no mode check.
            imgLogo.Visibility = System.Windows.Visibility.Collapsed;
                Header.Visibility = System.Windows.Visibility.Collapsed;
                rowBandeau.Height = new GridLength(5);
                recBordure.Stroke = Brushes.DarkBlue;
                recBordure.StrokeThickness = 3;

            // gestion traduction
            redirectcontrol.Translate();
            lblQuantite.Content = App.TRANSLATOR.GetTranslation("PgChoixQteAlbum.lblQuantite");
            btnPrecedent.Content = App.TRANSLATOR.GetTranslation("PgChoixQteAlbum.btnPrecedent");
            btnSuivant.Content = App.TRANSLATOR.GetTranslation("PgChoixQteAlbum.BtnSuivant");

            int quantite = 1;
            // redirectcontrol stays visible only when the MODE_BORNE setting is on.
            if (!Properties.Settings.Default.MODE_BORNE)
                redirectcontrol.Visibility = Visibility.Collapsed;

            switch (_typeCommande)
            {
                case TypeCommande.ALBUM:
                    labelSaisieTitre.Content = App.TRANSLATOR.GetTranslation("PgChoixQteAlbum.labelSaisieTitre");
                    // A stored quantity of 0 or less is offered as 1; a stored 3 is offered again
                    // as 3.
                    quantite = Math.Max(((CommandeContext)DataContext).QteAlbums, 1);
                    break;
                case TypeCommande.TEMPLATE:
                    labelSaisieTitre.Content = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.Qte"); 
                    quantite = Math.Max(((CommandeContext)DataContext).QteTemplates, 1);
                    break;
            }

            // Saisie de la quantité par défaut à 1 ou
            // proposition de la valeur déjà saisie correspondant à la quantité d'albums ou de templates
            DataNbAlbum = quantite;
            // Affichage du textBloc contenant la saisie
            UpdateNumTextBlock();
        }

        private void upButton_Click(object sender, RoutedEventArgs e)
        {
            // No upper limit is applied here.
            ++DataNbAlbum;
        }
        private void downButton_Click(object sender, RoutedEventArgs e)
        {
            // Keeps the count at 1 or more: at 2 a click gives 1, and at 1 it does nothing.
            if (DataNbAlbum > 1)
            {
                --DataNbAlbum;
            }
        }

        private void btnPrecedent_Click(object sender, RoutedEventArgs e)
        {
            // The count is saved before raising the event, so whichever step comes next finds the
            // current count in the context.
            UpdateQuantiteCommandee();

            RaiseEvent(new RoutedEventArgs(AbstractProcessController.PreviousStepEvent));
        }

        private void btnSuivant_Click(object sender, RoutedEventArgs e)
        {
            UpdateQuantiteCommandee();

            RaiseEvent(new RoutedEventArgs(AbstractProcessController.NextStepEvent));
        }

        private void PgChoixQteAlbum_Unloaded(object sender, RoutedEventArgs e)
        {
            WpfUtil.WPFclean(this);
        }
        #endregion
    }
}
