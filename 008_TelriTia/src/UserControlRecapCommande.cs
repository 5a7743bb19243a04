/*
 * A WPF control that shows an order summary: a title, four column header texts and a list of order
 * lines held in an ObservableCollection dependency property. The header texts are string
 * dependency properties whose defaults begin with '#' and are shown until a caller sets them. When
 * LignesCommande receives a new collection, the property callback points the ObjectDataProvider
 * resource lignesCommande at it. It also moves the CollectionChanged subscription from the old
 * collection to the new one and refreshes the list view. After that, every change inside the
 * collection refreshes the view again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace TelriTia
{
    /// <summary>
    /// Logique d'interaction pour UserControlRecapCommande.xaml
    /// </summary>
    public partial class UserControlRecapCommande : UserControl
    {
        public static DependencyProperty TitreProperty = DependencyProperty.Register("Titre", typeof(string), typeof(UserControlRecapCommande), new UIPropertyMetadata("#Detail of your order"));
        public string Titre
        {
            get { return (string)GetValue(TitreProperty); }
            set { SetValue(TitreProperty, value);
                  }
        }

        #region Textes colonnes
        public static DependencyProperty TexteColonneDescriptionProperty = DependencyProperty.Register("TexteColonneDescription", typeof(string), typeof(UserControlRecapCommande), new UIPropertyMetadata("#Description"));
        public string TexteColonneDescription
        {
            get { return (string)GetValue(TexteColonneDescriptionProperty); }
            set
            {
                SetValue(TexteColonneDescriptionProperty, value);
            }
        }

        public static DependencyProperty TexteColonnePUProperty = DependencyProperty.Register("TexteColonnePU", typeof(string), typeof(UserControlRecapCommande), new UIPropertyMetadata("#Unit Price"));
        public string TexteColonnePU
        {
            get { return (string)GetValue(TexteColonnePUProperty); }
            set
            {
                SetValue(TexteColonnePUProperty, value);
            }
        }

        public static DependencyProperty TexteColonneQuantiteProperty = DependencyProperty.Register("TexteColonneQuantite", typeof(string), typeof(UserControlRecapCommande), new UIPropertyMetadata("#Qty"));
        public string TexteColonneQuantite
        {
            get { return (string)GetValue(TexteColonneQuantiteProperty); }
            set { SetValue(TexteColonneQuantiteProperty, value); }
        }

        public static DependencyProperty TexteColonnePrixTotalProperty = DependencyProperty.Register("TexteColonnePrixTotal", typeof(string), typeof(UserControlRecapCommande), new UIPropertyMetadata("#Total price"));
        public string TexteColonnePrixTotal
        {
            get { return (string)GetValue(TexteColonnePrixTotalProperty); }
            set { SetValue(TexteColonnePrixTotalProperty, value); }
        }
        #endregion

        #region Lignes de commande
        // Lignes de commande à afficher
        public class InfoLigneCommande
        {
            /// <summary>
            /// Kind of line; the short constructors default it to Produit, so fee, express or TOTAL
            /// lines must pass their type explicitly.
            /// </summary>
            public enum TypeLigne
            {
                Produit,
                CD,
                Index,
                Express,
                FraisPriseEnCharge,
                FraisPort,
                TOTAL
            }

            /// <summary>
            /// Holds the tirageId argument; both it and tarifOrder are -1 when a constructor
            /// without them is used.
            /// </summary>
            public int ID { get; set; }
            public int tarifOrder { get; set; }
            public string PU { get; set; }
            public string Quantite { get; set; }
            public string PrixTotal { get; set; }
            /// <summary>
            /// Numeric amount stored beside the formatted PrixTotal text; the constructors do not
            /// check that the two agree.
            /// </summary>
            public double PrixTotalNum { get; set; }
            public string Description { get; set; }
            public TypeLigne Type { get; set; }
            public InfoLigneCommande(string description, string PU, string Quantite, string PrixTotal, double PrixTotalNum)
                : this(-1, -1, description, PU, Quantite, PrixTotal, PrixTotalNum, TypeLigne.Produit) { }

            public InfoLigneCommande(int tirageId, int tarifOrder, string description, string PU, string Quantite, string PrixTotal, double PrixTotalNum)
                : this(tirageId, tarifOrder, description, PU, Quantite, PrixTotal, PrixTotalNum, TypeLigne.Produit) { }

            public InfoLigneCommande(string description, string PU, string Quantite, string PrixTotal, double PrixTotalNum, TypeLigne type)
                : this(-1, -1, description, PU, Quantite, PrixTotal, PrixTotalNum, type) { }

            /// <summary>
            /// Every other constructor chains here; it copies its arguments unchanged, with no
            /// checks on the strings or numbers.
            /// </summary>
            public InfoLigneCommande(int tirageId, int tarifOrder, string description, string PU, string Quantite, string PrixTotal, double PrixTotalNum, TypeLigne type)
            {
                this.ID = tirageId;
                this.tarifOrder = tarifOrder;
                this.Description = description;
                this.PU = PU;
                this.Quantite = Quantite;
                this.PrixTotal = PrixTotal;
                this.PrixTotalNum = PrixTotalNum;
                this.Type = type;
            }
        }

        /// <summary>
        /// The default collection is created once at registration and shared by every instance that
        /// never assigns LignesCommande. The change callback does not fire for that default, so the
        /// provider is wired up only after an assignment.
        /// </summary>
        public static DependencyProperty LignesCommandeProperty = DependencyProperty.Register("LignesCommande",
            typeof(ObservableCollection<InfoLigneCommande>), typeof(UserControlRecapCommande),
            new UIPropertyMetadata(new ObservableCollection<InfoLigneCommande>(), OnLignesCommandeChanged));

        public ObservableCollection<InfoLigneCommande> LignesCommande
        {
            get { return (ObservableCollection<InfoLigneCommande>)GetValue(LignesCommandeProperty); }
            set
            {
                SetValue(LignesCommandeProperty, value);

            }
        }
        #endregion

        public UserControlRecapCommande()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The resource lignesCommande must resolve to an ObjectDataProvider: FindResource throws
        /// when the key is missing, and any other type leaves objProvider null. Detaching from the
        /// previous collection first keeps the old collection from refreshing this view and from
        /// holding a reference to the control.
        /// </summary>
        private void RefreshLignesCommandeBinding()
        {
            var objProvider = FindResource("lignesCommande") as ObjectDataProvider;

            if (objProvider.ObjectInstance != null && objProvider.ObjectInstance is ObservableCollection<InfoLigneCommande>)
            {
                //Unregisters Event Handler
                (objProvider.ObjectInstance as ObservableCollection<InfoLigneCommande>).CollectionChanged -= LignesCommande_CollectionChanged;
            }

            objProvider.ObjectInstance = LignesCommande;
            // Throws if LignesCommande was set to null, since the callback still runs for that
            // assignment.
            LignesCommande.CollectionChanged += new NotifyCollectionChangedEventHandler(LignesCommande_CollectionChanged);

            // Takes the default view of whatever the list is bound to and rebuilds it, so any sort
            // or filter on that view is reapplied to the new lines.
            ICollectionView contents = CollectionViewSource.GetDefaultView(lstViewLignesCommande.ItemsSource);
            contents.Refresh();
        }

        /// <summary>
        /// Every change kind, whether add, remove, move or reset, triggers a full refresh of the
        /// view rather than an incremental update.
        /// </summary>
        private void LignesCommande_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            ICollectionView contents = CollectionViewSource.GetDefaultView(lstViewLignesCommande.ItemsSource);
            contents.Refresh();
        }

        /// <summary>
        /// Runs only when the property value itself is replaced, not when items change inside the
        /// current collection; the cast skips objects of any other type.
        /// </summary>
        private static void OnLignesCommandeChanged(DependencyObject o, DependencyPropertyChangedEventArgs args)
        {
            UserControlRecapCommande ucc = o as UserControlRecapCommande;
            if (ucc != null)
                ucc.RefreshLignesCommandeBinding();
        }
    }
}
