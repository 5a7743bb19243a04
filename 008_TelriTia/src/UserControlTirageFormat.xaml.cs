/*
 * Shows the ordered print formats (ImageTirageData rows) in a ListView and exposes its header,
 * column and quality texts as dependency properties that a host can set. Two collection properties
 * feed ObjectDataProvider resources declared in the XAML. UpdateBinding points those providers at
 * the current collections; it runs in the constructor and again whenever ListeTiragesCommandes is
 * replaced. User actions leave the control only as events: a selection raises
 * EventFormatSelectionChanged, a row's delete button raises EventDeleteFormat, and the add button
 * raises the routed AddPrintFormatEvent. The EventArgs classes below carry both the Tirage and its
 * ImageTirageData row to the handlers.
 */
using log4net;
using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.TelriTia.Tools;
using TelriTia.ProcessController;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace TelriTia
{
    /// <summary>
    /// Logique d'interaction pour UserControlTirageFormat.xaml
    /// </summary>
    public partial class UserControlTirageFormat : UserControl
    {
        /// <summary>
        /// Display texts registered with default metadata, so each one shows its default string
        /// until a host assigns another value through the CLR wrapper or a binding.
        /// </summary>
        public static DependencyProperty TitreProperty = DependencyProperty.Register("Titre", typeof(string), typeof(UserControlTirageFormat), new UIPropertyMetadata("#Formats demandés"));
        public static DependencyProperty TexteColonneQualiteProperty = DependencyProperty.Register("TexteColonneQualite", typeof(string), typeof(UserControlTirageFormat), new UIPropertyMetadata("#Qualité"));
        public static DependencyProperty TexteColonneQuantiteProperty = DependencyProperty.Register("TexteColonneQuantite", typeof(string), typeof(UserControlTirageFormat), new UIPropertyMetadata("#Qté"));
        public static DependencyProperty TexteColonneFormatProperty = DependencyProperty.Register("TexteColonneFormat", typeof(string), typeof(UserControlTirageFormat), new UIPropertyMetadata("#Format de tirage"));
        public static DependencyProperty TexteColonneSupprimerProperty = DependencyProperty.Register("TexteColonneSupprimer", typeof(string), typeof(UserControlTirageFormat), new UIPropertyMetadata("#Sup"));
        public static DependencyProperty TexteAjouterFormatProperty = DependencyProperty.Register("TexteAjouterFormat", typeof(string), typeof(UserControlTirageFormat), new UIPropertyMetadata("#Ajouter un format"));

        /// <summary>
        /// Labels for the quality levels, kept as properties so the host supplies the wording
        /// instead of the control.
        /// </summary>
        public static DependencyProperty TexteQualiteFaibleProperty = DependencyProperty.Register("TexteQualiteFaible", typeof(string), typeof(UserControlTirageFormat), new UIPropertyMetadata("#Qualité insuffisante"));
        public static DependencyProperty TexteQualiteMoyenneProperty = DependencyProperty.Register("TexteQualiteMoyenne", typeof(string), typeof(UserControlTirageFormat), new UIPropertyMetadata("#Qualité correcte"));
        public static DependencyProperty TexteQualiteEleveeProperty = DependencyProperty.Register("TexteQualiteElevee", typeof(string), typeof(UserControlTirageFormat), new UIPropertyMetadata("#Qualité élevée"));
        public static DependencyProperty TexteQualiteExcellenteProperty = DependencyProperty.Register("TexteQualiteExcellente", typeof(string), typeof(UserControlTirageFormat), new UIPropertyMetadata("#Qualité excellente"));

        /// <summary>
        /// The collection in the default metadata is one instance, shared by every control that
        /// never sets this property. It has no change callback, so a new ListeTirages collection
        /// reaches its data provider only on the next UpdateBinding call.
        /// </summary>
        public static DependencyProperty ListeTiragesProperty = DependencyProperty.Register("ListeTirages", typeof(ObservableCollection<TirageDisplay>), typeof(UserControlTirageFormat), new UIPropertyMetadata(new ObservableCollection<TirageDisplay>()));
        /// <summary>
        /// Replacing this collection runs OnListeTiragesCommandesChanged, which re-points the
        /// ListeTiragesCommandes data provider at the new instance.
        /// </summary>
        public static DependencyProperty ListeTiragesCommandesProperty = DependencyProperty.Register("ListeTiragesCommandes", typeof(ObservableCollection<ImageTirageData>), typeof(UserControlTirageFormat), new UIPropertyMetadata(new ObservableCollection<ImageTirageData>(), OnListeTiragesCommandesChanged));

        /// <summary>
        /// Both events stay unraised when nobody subscribes, because every raise site checks for
        /// null first.
        /// </summary>
        public event EventHandler<FormatSelectionEventArgs> EventFormatSelectionChanged;
        public event EventHandler<DeleteFormatEventArgs> EventDeleteFormat;

        public string Titre
        {
            get { return (string)GetValue(TitreProperty); }
            set { SetValue(TitreProperty, value); }
        }

        public string TexteColonneQualite
        {
            get { return (string)GetValue(TexteColonneQualiteProperty); }
            set { SetValue(TexteColonneQualiteProperty, value); }
        }

        public string TexteColonneQuantite
        {
            get { return (string)GetValue(TexteColonneQuantiteProperty); }
            set { SetValue(TexteColonneQuantiteProperty, value); }
        }

        public string TexteColonneFormat
        {
            get { return (string)GetValue(TexteColonneFormatProperty); }
            set { SetValue(TexteColonneFormatProperty, value); }
        }

        public string TexteColonneSupprimer
        {
            get { return (string)GetValue(TexteColonneSupprimerProperty); }
            set { SetValue(TexteColonneSupprimerProperty, value); }
        }

        public string TexteAjouterFormat
        {
            get { return (string)GetValue(TexteAjouterFormatProperty); }
            set { SetValue(TexteAjouterFormatProperty, value); }
        }

        public string TexteQualiteFaible
        {
            get { return (string)GetValue(TexteQualiteFaibleProperty); }
            set { SetValue(TexteQualiteFaibleProperty, value); }
        }

        public string TexteQualiteMoyenne
        {
            get { return (string)GetValue(TexteQualiteMoyenneProperty); }
            set { SetValue(TexteQualiteMoyenneProperty, value); }
        }

        public string TexteQualiteElevee
        {
            get { return (string)GetValue(TexteQualiteEleveeProperty); }
            set { SetValue(TexteQualiteEleveeProperty, value); }
        }

        public string TexteQualiteExcellente
        {
            get { return (string)GetValue(TexteQualiteExcellenteProperty); }
            set { SetValue(TexteQualiteExcellenteProperty, value); }
        }

        public ObservableCollection<TirageDisplay> ListeTirages
        {
            get { return (ObservableCollection<TirageDisplay>)GetValue(ListeTiragesProperty); }
            set { SetValue(ListeTiragesProperty, value); }
        }

        public ObservableCollection<ImageTirageData> ListeTiragesCommandes
        {
            get { return (ObservableCollection<ImageTirageData>)GetValue(ListeTiragesCommandesProperty); }
            set { SetValue(ListeTiragesCommandesProperty, value); }
        }

        /// <summary>
        /// Format du tirage actuellement sélectionné
        /// </summary>
        public ImageTirageData SelectedRow
        {
            // Returns null when nothing is selected or when the selected item is not an
            // ImageTirageData.
            get
            {
                return lstFormatsTirages.SelectedItem as ImageTirageData;
            }
            set
            {
                // The null check covers calls made before InitializeComponent has created the
                // list. A value that is not among the list items is ignored and the current
                // selection stays. A selection that does change fires ListView_SelectionChanged,
                // so setting this property also raises EventFormatSelectionChanged.
                if (lstFormatsTirages != null && lstFormatsTirages.Items.Contains(value))
                {
                    lstFormatsTirages.SelectedItem = value;
                }
            }
        }

        /// <summary>
        /// Format du tirage actuellement sélectionné
        /// </summary>
        public Tirage SelectedFormat
        {
            get
            {
                // Read once into a local so the null check and the Tirage access use the same row.
                var selected = SelectedRow;
                if (selected != null)
                {
                    return selected.Tirage;
                }
                return null;
            }
        }

        /// <summary>
        /// UserControl constructor.
        /// </summary>
        public UserControlTirageFormat()
        {
            // InitializeComponent must run first, because UpdateBinding looks up resources defined
            // in the XAML, and FindResource throws if a key is missing.
            InitializeComponent();
            UpdateBinding();

            // In BORNE mode the add button gets a fixed height of 25.
            if (App.MODE == ParamHelper.ApplicationTarget.BORNE)
            {
                this.btnAjouterFormat.Height = 25;
            }
        }

        /// <summary>
        /// Mise à jour des bindings
        /// </summary>
        public void UpdateBinding()
        {
            // Assigning ObjectInstance makes the provider hand the new collection to the elements
            // bound to it. Without this step they would keep showing the collection that was in
            // place before.
            ObjectDataProvider odp = (ObjectDataProvider)this.FindResource("ListeTiragesCommandes");
            odp.ObjectInstance = this.ListeTiragesCommandes;

            ObjectDataProvider odp1 = (ObjectDataProvider)this.FindResource("ListeTirages");
            odp1.ObjectInstance = this.ListeTirages;
        }

        /// <summary>
        /// Recherche du tirage correspondant à un contrôle
        /// </summary>
        /// <param name="sender">Contrôle à partir duquel il est nécessaire de trouver le tirage</param>
        /// <returns>Tirage trouvé, null si non trouvé</returns>
        private ImageTirageData FindFormat(object sender)
        {
            try
            {
                // Buttons inside a row do not know their item, so the code walks up the visual
                // tree from the clicked element to its ListViewItem and takes the row from that
                // item's DataContext.
                var item = WpfUtil.FindVisualParent<ListViewItem>(sender as DependencyObject);
                if (item != null && item.DataContext != null && item.DataContext is ImageTirageData)
                {
                    return item.DataContext as ImageTirageData;
                }
            }
            catch (Exception e) { App.LOGGER.Debug("Format not found", e); }
            return null;
        }

        /// <summary>
        /// Supprimer la sélection du formats
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            ImageTirageData format = FindFormat(sender);
            // The control removes nothing itself. It only reports the row, and a subscriber must
            // delete it from the collection.
            if (format != null && EventDeleteFormat != null)
            {
                EventDeleteFormat(this, new DeleteFormatEventArgs(format));
            }
        }

        /// <summary>
        /// Sélection du tirage change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var selectedFormat = this.SelectedRow;
            // A selection change that leaves nothing selected, such as clearing or emptying the
            // list, raises no event.
            if (selectedFormat != null && EventFormatSelectionChanged != null)
            {
                EventFormatSelectionChanged(this, new FormatSelectionEventArgs(selectedFormat));
            }
        }

        /// <summary>
        /// Appel du choix des formats
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAjouterFormat_Click(object sender, RoutedEventArgs e)
        {
            // No CLR event is used here. The routed event starts at this control, so handlers
            // registered for AddPrintFormatEvent along its route decide how a format is added.
            RaiseEvent(new RoutedEventArgs(PrintProcessController.AddPrintFormatEvent));
        }

        /// <summary>
        /// Mise à jour du data binding de la sélection de format
        /// </summary>
        /// <param name="o"></param>
        /// <param name="args"></param>
        private static void OnListeTiragesCommandesChanged(
        DependencyObject o, DependencyPropertyChangedEventArgs args)
        {
            // The callback is static and shared by all instances, so the type test picks out the
            // control whose property changed before rebinding it.
            if (o is UserControlTirageFormat)
            {
                var userControl = o as UserControlTirageFormat;
                userControl.UpdateBinding();
            }
        }
    }

    /// <summary>
    /// Evenement levé lors de la sélection d'un tirage
    /// </summary>
    public class FormatSelectionEventArgs : EventArgs
    {
        /// <summary>
        /// Format du tirage sélectionné
        /// </summary>
        public Tirage SelectedFormat { get; set; }

        /// <summary>
        /// Tirage sélectionné
        /// </summary>
        public ImageTirageData SelectedTirage { get; set; }

        /// <summary>
        /// Leaves both properties null, and the sender is expected to fill them in.
        /// </summary>
        public FormatSelectionEventArgs()
            : base()
        { }

        /// <summary>
        /// Constructeur permettant de connaître le format sélectionné lors de l'event
        /// </summary>
        /// <param name="format">Format sélectionné</param>
        public FormatSelectionEventArgs(ImageTirageData format)
            : base()
        {
            // The row must be non-null, since reading format.Tirage on null throws
            // NullReferenceException. The Tirage is copied out so handlers can reach the format
            // without going through the row.
            SelectedFormat = format.Tirage;
            SelectedTirage = format;
        }
    }

    /// <summary>
    /// Evenement levé lors d'un ajout de format
    /// </summary>
    public class AddFormatEventArgs : EventArgs
    {
        /// <summary>
        /// Format du tirage à ajouter
        /// </summary>
        public Tirage NewFormat { get; set; }

        /// <summary>
        /// Leaves NewFormat null until it is assigned.
        /// </summary>
        public AddFormatEventArgs() : base()
        { }

        /// <summary>
        /// Constructeur permettant de connaître le format sélectionné lors de l'evenement
        /// </summary>
        /// <param name="format">Format sélectionné</param>
        public AddFormatEventArgs(Tirage format) : base()
        {
            // Only the Tirage is carried, because a format being added has no order row yet.
            NewFormat = format;
        }
    }

    /// <summary>
    /// Evenement levé lors d'une suppression de format
    /// </summary>
    public class DeleteFormatEventArgs : EventArgs
    {
        /// <summary>
        /// Format du tirage à supprimer
        /// </summary>
        public Tirage FormatToDelete { get; set; }

        /// <summary>
        /// Format du tirage à supprimer
        /// </summary>
        public ImageTirageData FormatCommandeToDelete { get; set; }

        /// <summary>
        /// Leaves both properties null.
        /// </summary>
        public DeleteFormatEventArgs() : base()
        { }

        /// <summary>
        /// Constructeur permettant de connaître le format sélectionné lors de l'evenement
        /// </summary>
        /// <param name="format">Format sélectionné</param>
        public DeleteFormatEventArgs(ImageTirageData format)
            : base()
        {
            // As in FormatSelectionEventArgs, a null row throws here. The event carries the Tirage
            // and the row itself, so a handler can remove that exact row from
            // ListeTiragesCommandes.
            FormatToDelete = format.Tirage;
            FormatCommandeToDelete = format;
        }
    }
}
