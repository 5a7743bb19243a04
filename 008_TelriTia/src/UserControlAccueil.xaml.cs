/*
 * Implements the home screen user control. Its labels are filled from the translator and its
 * product buttons are shown or hidden according to which catalogues the environment holds. Each
 * click on a menu label raises a bubbling routed event for an ancestor to handle. A click on a
 * product button (album, photo, template) first passes through the sales-conditions check on the
 * main window, then resets the order process, installs a new order context and raises the
 * next-step event. The Album, Photos and Templates visibility properties share one change
 * callback, which re-lays out the product grid inside the control template.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Diagnostics;

using Zenrotix.TelriTia.Tools;

namespace TelriTia
{
    public partial class UserControlAccueil : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Registers a bubbling routed event owned by this control; the CLR event below only
        /// forwards to AddHandler/RemoveHandler, so handlers attached on any ancestor element also
        /// receive it.
        /// </summary>
        public static readonly RoutedEvent CommandAlbumEvent = EventManager.RegisterRoutedEvent(
            "CommandAlbum", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UserControlAccueil));
        public event RoutedEventHandler CommandAlbum
        {
            add { AddHandler(CommandAlbumEvent, value); }
            remove { RemoveHandler(CommandAlbumEvent, value); }
        }

        public static readonly RoutedEvent CommandPrintEvent = EventManager.RegisterRoutedEvent(
            "CommandPrint", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UserControlAccueil));
        public event RoutedEventHandler CommandPrint
        {
            add { AddHandler(CommandPrintEvent, value); }
            remove { RemoveHandler(CommandPrintEvent, value); }
        }

        /// <summary>
        /// Raised by lblAccueil_MouseUp; this and the events below follow the same
        /// register-then-wrap pattern, each tied to one label handler further down.
        /// </summary>
        public static readonly RoutedEvent HomeEvent = EventManager.RegisterRoutedEvent(
            "Home", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UserControlAccueil));
        public event RoutedEventHandler Home
        {
            add { AddHandler(HomeEvent, value); }
            remove { RemoveHandler(HomeEvent, value); }
        }

        public static readonly RoutedEvent ProductsPricesEvent = EventManager.RegisterRoutedEvent(
            "ProductsPrices", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UserControlAccueil));
        public event RoutedEventHandler ProductsPrices
        {
            add { AddHandler(ProductsPricesEvent, value); }
            remove { RemoveHandler(ProductsPricesEvent, value); }
        }

        public static readonly RoutedEvent RecordsEvent = EventManager.RegisterRoutedEvent(
            "Records", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UserControlAccueil));
        public event RoutedEventHandler Records
        {
            add { AddHandler(RecordsEvent, value); }
            remove { RemoveHandler(RecordsEvent, value); }
        }

        public static readonly RoutedEvent UpdateEvent = EventManager.RegisterRoutedEvent(
            "Update", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UserControlAccueil));
        public event RoutedEventHandler Update
        {
            add { AddHandler(UpdateEvent, value); }
            remove { RemoveHandler(UpdateEvent, value); }
        }

        public static readonly RoutedEvent TutorialEvent = EventManager.RegisterRoutedEvent(
            "Tutorial", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UserControlAccueil));
        public event RoutedEventHandler Tutorial
        {
            add { AddHandler(TutorialEvent, value); }
            remove { RemoveHandler(TutorialEvent, value); }
        }

        public static readonly RoutedEvent HelpEvent = EventManager.RegisterRoutedEvent(
            "Help", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UserControlAccueil));
        public event RoutedEventHandler Help
        {
            add { AddHandler(HelpEvent, value); }
            remove { RemoveHandler(HelpEvent, value); }
        }

        public static readonly RoutedEvent SelectionLangueEvent = EventManager.RegisterRoutedEvent(
            "SelectionLangue", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UserControlAccueil));
        public event RoutedEventHandler SelectionLangue
        {
            add { AddHandler(SelectionLangueEvent, value); }
            remove { RemoveHandler(SelectionLangueEvent, value); }
        }

        /// <summary>
        /// The registered name is "MediaHide" while the field is HideEvent; the CLR event keeps the
        /// registered name, which is the name a XAML handler attribute must use.
        /// </summary>
        public static readonly RoutedEvent HideEvent = EventManager.RegisterRoutedEvent(
            "MediaHide", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UserControlAccueil));
        public event RoutedEventHandler MediaHide
        {
            add { AddHandler(HideEvent, value); }
            remove { RemoveHandler(HideEvent, value); }
        }

        /// <summary>
        /// Same pattern as HideEvent: field ShowEvent, registered and exposed as "MediaShow".
        /// </summary>
        public static readonly RoutedEvent ShowEvent = EventManager.RegisterRoutedEvent(
            "MediaShow", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UserControlAccueil));
        public event RoutedEventHandler MediaShow
        {
            add { AddHandler(ShowEvent, value); }
            remove { RemoveHandler(ShowEvent, value); }
        }

        #region properties
        /// <summary>
        /// Label texts such as this one have private setters and a null default, so they stay empty
        /// until chargementData fills them from the translator on Loaded or on Retranslate.
        /// </summary>
        public static DependencyProperty AccueilProperty = DependencyProperty.Register("Accueil", typeof(string), typeof(UserControlAccueil), new UIPropertyMetadata(null));

        public string Accueil
        {
            get { return (string)GetValue(AccueilProperty); }
            private set { SetValue(AccueilProperty, value); }
        }

        /// <summary>
        /// The *Enabled booleans default to true and have public setters, so the hosting code can
        /// grey out a menu entry without touching its text.
        /// </summary>
        public static DependencyProperty AccueilEnabledProperty = DependencyProperty.Register("AccueilEnabled", typeof(bool), typeof(UserControlAccueil), new UIPropertyMetadata(true));

        public bool AccueilEnabled
        {
            get { return (bool)GetValue(AccueilEnabledProperty); }
            set { SetValue(AccueilEnabledProperty, value); }
        }

        public static DependencyProperty Tarifs_produitsProperty = DependencyProperty.Register("Tarifs_produits", typeof(string), typeof(UserControlAccueil), new UIPropertyMetadata(null));

        public string Tarifs_produits
        {
            get { return (string)GetValue(Tarifs_produitsProperty); }
            private set { SetValue(Tarifs_produitsProperty, value); }
        }

        public static DependencyProperty Tarifs_produitsEnabledProperty = DependencyProperty.Register("Tarifs_produitsEnabled", typeof(bool), typeof(UserControlAccueil), new UIPropertyMetadata(true));

        public bool Tarifs_produitsEnabled
        {
            get { return (bool)GetValue(Tarifs_produitsEnabledProperty); }
            set { SetValue(Tarifs_produitsEnabledProperty, value); }
        }

        /// <summary>
        /// Unlike ArchivesVisible and MAJVisible, which default to Visible, the products/prices
        /// entry starts Hidden and appears only if some outside code sets it.
        /// </summary>
        public static DependencyProperty Tarifs_produitsVisibleProperty = DependencyProperty.Register("Tarifs_produitsVisible", typeof(Visibility), typeof(UserControlAccueil), new UIPropertyMetadata(Visibility.Hidden));

        public Visibility Tarifs_produitsVisible
        {
            get { return (Visibility)GetValue(Tarifs_produitsVisibleProperty); }
            set { SetValue(Tarifs_produitsVisibleProperty, value); }
        }

        public static DependencyProperty ArchivesProperty = DependencyProperty.Register("Archives", typeof(string), typeof(UserControlAccueil), new UIPropertyMetadata(null));

        public string Archives
        {
            get { return (string)GetValue(ArchivesProperty); }
            private set { SetValue(ArchivesProperty, value); }
        }

        public static DependencyProperty ArchivesEnabledProperty = DependencyProperty.Register("ArchivesEnabled", typeof(bool), typeof(UserControlAccueil), new UIPropertyMetadata(true));

        public bool ArchivesEnabled
        {
            get { return (bool)GetValue(ArchivesEnabledProperty); }
            set { SetValue(ArchivesEnabledProperty, value); }
        }

        public static DependencyProperty ArchivesVisibleProperty = DependencyProperty.Register("ArchivesVisible", typeof(Visibility), typeof(UserControlAccueil), new UIPropertyMetadata(Visibility.Visible));

        public Visibility ArchivesVisible
        {
            get { return (Visibility)GetValue(ArchivesVisibleProperty); }
            set { SetValue(ArchivesVisibleProperty, value); }
        }

        public static DependencyProperty MAJProperty = DependencyProperty.Register("MAJ", typeof(string), typeof(UserControlAccueil), new UIPropertyMetadata(null));

        public string MAJ
        {
            get { return (string)GetValue(MAJProperty); }
            private set { SetValue(MAJProperty, value); }
        }

        public static DependencyProperty MAJEnabledProperty = DependencyProperty.Register("MAJEnabled", typeof(bool), typeof(UserControlAccueil), new UIPropertyMetadata(true));

        public bool MAJEnabled
        {
            get { return (bool)GetValue(MAJEnabledProperty); }
            set { SetValue(MAJEnabledProperty, value); }
        }

        public static DependencyProperty MAJVisibleProperty = DependencyProperty.Register("MAJVisible", typeof(Visibility), typeof(UserControlAccueil), new UIPropertyMetadata(Visibility.Visible));

        public Visibility MAJVisible
        {
            get { return (Visibility)GetValue(MAJVisibleProperty); }
            set { SetValue(MAJVisibleProperty, value); }
        }

        public static DependencyProperty VideoProperty = DependencyProperty.Register("Video", typeof(string), typeof(UserControlAccueil), new UIPropertyMetadata(null));

        public string Video
        {
            get { return (string)GetValue(VideoProperty); }
            private set { SetValue(VideoProperty, value); }
        }

        /// <summary>
        /// VideoEnabled is the one *Enabled flag that defaults to false, so the tutorial entry
        /// starts disabled until set from outside.
        /// </summary>
        public static DependencyProperty VideoEnabledProperty = DependencyProperty.Register("VideoEnabled", typeof(bool), typeof(UserControlAccueil), new UIPropertyMetadata(false));

        public bool VideoEnabled
        {
            get { return (bool)GetValue(VideoEnabledProperty); }
            set { SetValue(VideoEnabledProperty, value); }
        }

        public static DependencyProperty VideoVisibleProperty = DependencyProperty.Register("VideoVisible", typeof(Visibility), typeof(UserControlAccueil), new UIPropertyMetadata(Visibility.Visible));

        public Visibility VideoVisible
        {
            get { return (Visibility)GetValue(VideoVisibleProperty); }
            set { SetValue(VideoVisibleProperty, value); }
        }

        public static DependencyProperty AideProperty = DependencyProperty.Register("Aide", typeof(string), typeof(UserControlAccueil), new UIPropertyMetadata(null));

        public string Aide
        {
            get { return (string)GetValue(AideProperty); }
            private set { SetValue(AideProperty, value); }
        }

        public static DependencyProperty AideEnabledProperty = DependencyProperty.Register("AideEnabled", typeof(bool), typeof(UserControlAccueil), new UIPropertyMetadata(true));

        public bool AideEnabled
        {
            get { return (bool)GetValue(AideEnabledProperty); }
            set { SetValue(AideEnabledProperty, value); }
        }

        /// <summary>
        /// Holds the image of the language selector; nothing in this class assigns it, so it stays
        /// null unless set by its host.
        /// </summary>
        public static DependencyProperty SelectionLangueImageProperty = DependencyProperty.Register("SelectionLangueImage",
            typeof(BitmapFrame), typeof(UserControlAccueil), new UIPropertyMetadata(null));

        public BitmapFrame SelectionLangueImage
        {
            get { return (BitmapFrame)GetValue(SelectionLangueImageProperty); }
            set { SetValue(SelectionLangueImageProperty, value); }
        }

        public static DependencyProperty SelectionLangueEnabledProperty = DependencyProperty.Register("SelectionLangueEnabled", typeof(bool), typeof(UserControlAccueil), new UIPropertyMetadata(true));

        public bool SelectionLangueEnabled
        {
            get { return (bool)GetValue(SelectionLangueEnabledProperty); }
            set { SetValue(SelectionLangueEnabledProperty, value); }
        }

        public static DependencyProperty SelectionLangueVisibleProperty = DependencyProperty.Register("SelectionLangueVisible", typeof(Visibility), typeof(UserControlAccueil), new UIPropertyMetadata(Visibility.Visible));

        public Visibility SelectionLangueVisible
        {
            get { return (Visibility)GetValue(SelectionLangueVisibleProperty); }
            set { SetValue(SelectionLangueVisibleProperty, value); }
        }

        public static DependencyProperty AlbumProperty = DependencyProperty.Register("Album", typeof(string), typeof(UserControlAccueil), new UIPropertyMetadata(null));

        public string Album
        {
            get { return (string)GetValue(AlbumProperty); }
            private set { SetValue(AlbumProperty, value); }
        }

        /// <summary>
        /// The XAML template binds to Photos and PhotosEnabled: their fields must be named PhotosProperty and PhotosEnabledProperty.
        /// </summary>
        public static DependencyProperty PhotosProperty = DependencyProperty.Register("Photos", typeof(string), typeof(UserControlAccueil), new UIPropertyMetadata(null));

        public string Photos
        {
            get { return (string)GetValue(PhotosProperty); }
            private set { SetValue(PhotosProperty, value); }
        }

        public static DependencyProperty TemplatesProperty = DependencyProperty.Register("Templates", typeof(string), typeof(UserControlAccueil), new UIPropertyMetadata(null));

        public string Templates
        {
            get { return (string)GetValue(TemplatesProperty); }
            private set { SetValue(TemplatesProperty, value); }
        }

        /// <summary>
        /// Although named *Enabled, these three properties hold a Visibility. Each change calls
        /// ProduitsEnabledPropertyChanged, which re-lays out the product grid. WPF calls it only
        /// when the value actually changes, so setting Visible while the value is already Visible
        /// (the default) does not trigger a layout pass.
        /// </summary>
        public static DependencyProperty AlbumEnabledProperty = DependencyProperty.Register("AlbumEnabled", typeof(Visibility), typeof(UserControlAccueil), new UIPropertyMetadata(Visibility.Visible, ProduitsEnabledPropertyChanged));
        public Visibility AlbumEnabled
        {
            get { return (Visibility)GetValue(AlbumEnabledProperty); }
            private set { SetValue(AlbumEnabledProperty, value); }
        }

        public static DependencyProperty PhotosEnabledProperty = DependencyProperty.Register("PhotosEnabled", typeof(Visibility), typeof(UserControlAccueil), new UIPropertyMetadata(Visibility.Visible, ProduitsEnabledPropertyChanged));
        public Visibility PhotosEnabled
        {
            get { return (Visibility)GetValue(PhotosEnabledProperty); }
            private set { SetValue(PhotosEnabledProperty, value); }
        }

        public static DependencyProperty TemplatesEnabledProperty = DependencyProperty.Register("TemplatesEnabled", typeof(Visibility), typeof(UserControlAccueil), new UIPropertyMetadata(Visibility.Visible, ProduitsEnabledPropertyChanged));
        public Visibility TemplatesEnabled
        {
            get { return (Visibility)GetValue(TemplatesEnabledProperty); }
            private set { SetValue(TemplatesEnabledProperty, value); }
        }


        /// <summary>
        /// These star sizes give the command rows and the account/messaging column their share of
        /// the layout; chargementData sets all three to zero in kiosk mode, which removes those
        /// areas.
        /// </summary>
        public static DependencyProperty rowCmd1HeightProperty = DependencyProperty.Register("rowCmd1Height", typeof(GridLength), typeof(UserControlAccueil), new UIPropertyMetadata(WpfUtil.GridLengthFromString("0.105*")));
        public GridLength rowCmd1Height
        {
            get { return (GridLength)GetValue(rowCmd1HeightProperty); }
            set { SetValue(rowCmd1HeightProperty, value); }
        }

        public static DependencyProperty rowCmd2HeightProperty = DependencyProperty.Register("rowCmd2Height", typeof(GridLength), typeof(UserControlAccueil), new UIPropertyMetadata(WpfUtil.GridLengthFromString("0.190*")));
        public GridLength rowCmd2Height
        {
            get { return (GridLength)GetValue(rowCmd2HeightProperty); }
            set { SetValue(rowCmd2HeightProperty, value); }
        }

        public static DependencyProperty colCompteMessagerieWidthProperty = DependencyProperty.Register("colCompteMessagerieWidth", typeof(GridLength), typeof(UserControlAccueil), new UIPropertyMetadata(WpfUtil.GridLengthFromString("0.24*")));
        public GridLength colCompteMessagerieWidth
        {
            get { return (GridLength)GetValue(colCompteMessagerieWidthProperty); }
            set { SetValue(colCompteMessagerieWidthProperty, value); }
        }

        public static DependencyProperty CondGenProperty = DependencyProperty.Register("CondGen", typeof(string), typeof(UserControlAccueil), new UIPropertyMetadata(null));

        public string CondGen
        {
            get { return (string)GetValue(CondGenProperty); }
            private set { SetValue(CondGenProperty, value); }
        }

        public static DependencyProperty PriceListProperty = DependencyProperty.Register("PriceList", typeof(string), typeof(UserControlAccueil), new UIPropertyMetadata(null));

        public string PriceList
        {
            get { return (string)GetValue(PriceListProperty); }
            private set { SetValue(PriceListProperty, value); }
        }
        /// <summary>
        /// PriceListVisible, PriceListWidth and BtnTopMarginWidth are not dependency properties:
        /// each read asks App.PriceListExists again and returns a fixed value for each case.
        /// </summary>
        public Visibility PriceListVisible
        {
            get
            {
                if (!App.PriceListExists)
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }
        /// <summary>
        /// With no price list the column gets 0 pixels, otherwise one star share of the remaining
        /// width.
        /// </summary>
        public GridLength PriceListWidth
        {
            get
            {
                if (!App.PriceListExists)
                {
                    return new GridLength(0, GridUnitType.Pixel);
                }
                return new GridLength(1, GridUnitType.Star);
            }
        }
        /// <summary>
        /// The top margin is 240 pixels without a price list and 200 pixels with one.
        /// </summary>
        public GridLength BtnTopMarginWidth
        {
            get
            {
                if (!App.PriceListExists)
                {
                    return new GridLength(240, GridUnitType.Pixel);
                }
                return new GridLength(200, GridUnitType.Pixel);
            }
        }
        #endregion

        public UserControlAccueil()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Content may only be set while it is still null: any later change, including clearing it
        /// back to null, throws, so the control keeps the content it was first given.
        /// </summary>
        protected override void OnContentChanged(object oldContent, object newContent)
        {
            if (oldContent != null)
            {
                throw new InvalidOperationException("La propriété  Content ne peut pas etre modifiée!");
            }

            base.OnContentChanged(oldContent, newContent);
        }

        /// <summary>
        /// Single instance of the fullscreen sales-conditions viewer; it is non-null only while the
        /// viewer is attached to the main window's grid, and ucVisuFull_Close sets it back to null.
        /// </summary>
        private UserControlVisuFullscreenCondGen _ucVisuFullscreenCondGen = null;


        /// <summary>
        /// Reloads every label text and recomputes product and command-area visibility. Any
        /// exception, including one from the first call on the main window, skips all remaining
        /// steps and is only reported through App.SendExceptionToWebServiceLog.
        /// </summary>
        private void chargementData()
        {
            try
            {
                (Application.Current.MainWindow as WindowMain).condVenteReset();

                // GetTranslation is used for every label except PriceList, which goes through
                // GetTranslationDflt with an English fallback text.
                Accueil = App.TRANSLATOR.GetTranslation("UserControlAccueil.Accueil");
                Tarifs_produits = App.TRANSLATOR.GetTranslation("UserControlAccueil.Tarifs_produits");
                Archives = App.TRANSLATOR.GetTranslation("UserControlAccueil.Archives");
                MAJ = App.TRANSLATOR.GetTranslation("UserControlAccueil.MAJ");
                Video = App.TRANSLATOR.GetTranslation("UserControlAccueil.Video");
                Aide = App.TRANSLATOR.GetTranslation("UserControlAccueil.Aide");
                CondGen = App.TRANSLATOR.GetTranslation("UserControlCondGen.Title");
                PriceList = App.TRANSLATOR.GetTranslationDflt("UserControlAccueil.PriceList", "Price List");
                Album = App.TRANSLATOR.GetTranslation("UserControlAccueil.Album");
                Photos = App.TRANSLATOR.GetTranslation("UserControlAccueil.Photos");
                Templates = App.TRANSLATOR.GetTranslation("UserControlAccueil.Templates");
                // A null or empty album collection gives Hidden rather than Collapsed; a change
                // from the current value then fires ProduitsEnabledPropertyChanged, which moves
                // the remaining product grids into the free columns.
                if (App.ENVIRONNEMENT.Albums != null && App.ENVIRONNEMENT.Albums.Count > 0)
                {
                    AlbumEnabled = Visibility.Visible;
                }
                else
                {
                    AlbumEnabled = Visibility.Hidden;
                }
                if (App.ENVIRONNEMENT.Tirages != null && App.ENVIRONNEMENT.Tirages.Count > 0)
                {
                    PhotosEnabled = Visibility.Visible;
                }
                else
                {
                    PhotosEnabled = Visibility.Hidden;
                }
                if (App.ENVIRONNEMENT.Templates != null && App.ENVIRONNEMENT.Templates.Count > 0)
                {
                    TemplatesEnabled = Visibility.Visible;
                }
                else
                {
                    TemplatesEnabled = Visibility.Hidden;
                }

                // En borne, pas d'accès au compte / messagerie / mes commandes
                if (App.MODE == ParamHelper.ApplicationTarget.BORNE)
                {
                    // The rows and column are only ever set to zero here; in any other mode they
                    // keep whatever values they already had, which are the star defaults unless
                    // changed from outside.
                    rowCmd1Height = new GridLength(0);
                    rowCmd2Height = new GridLength(0);
                    colCompteMessagerieWidth = new GridLength(0);
                }

            }
            catch (Exception e)
            {
                App.SendExceptionToWebServiceLog(e);
            }
        }


        /// <summary>
        /// Must be called after the control template has been applied: the three named child
        /// controls are looked up in the template, and if one is missing or of another type the
        /// call on null throws, since, unlike chargementData, nothing here catches it.
        /// </summary>
        public void Retranslate()
        {
            chargementData();

            ControlTemplate ct = Template;
            UserControlMonCompte compte = (ct.FindName("Compte", this) as UserControlMonCompte);
            UserControlMaMessagerie messagerie = (ct.FindName("Messagerie", this) as UserControlMaMessagerie);
            UserControlMesCommandes commandes = (ct.FindName("Commandes", this) as UserControlMesCommandes);

            // The child controls are refreshed after this control's own labels have been reloaded.
            compte.Retranslate();
            messagerie.Retranslate();
            commandes.Retranslate();
        }

        /// <summary>
        /// Static callback shared by AlbumEnabled, PhotosEnabled and TemplatesEnabled. It gathers,
        /// in the fixed order album, photos, templates, the grids of the products that are Visible,
        /// sizes the columns of GrdProduits to match their count and places the kept grids left to
        /// right. Grids that are not Visible are left where they were. If the template is not yet
        /// applied or a named grid is missing, the exception is swallowed and the layout stays
        /// unchanged.
        /// </summary>
        private static void ProduitsEnabledPropertyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                UserControlAccueil ucac = (o as UserControlAccueil);
                ControlTemplate ct = ucac.Template;
                Grid grdProduits = (ct.FindName("GrdProduits", ucac) as Grid);
                List<Grid> lstGridToKeep = new List<Grid>();

                Grid grdAlbum = (ct.FindName("GrdAlbums", ucac) as Grid);
                Grid grdPhotos = (ct.FindName("GrdPhotos", ucac) as Grid);
                Grid grdTemplates = (ct.FindName("GrdTemplates", ucac) as Grid);

                // GridLengthConverter turns "1*" into one star share and "0" into a zero-pixel
                // length.
                GridLengthConverter glc = new GridLengthConverter();

                if (ucac.AlbumEnabled == Visibility.Visible)
                {
                    lstGridToKeep.Add(grdAlbum);
                }
                if (ucac.PhotosEnabled == Visibility.Visible)
                {
                    lstGridToKeep.Add(grdPhotos);
                }
                if (ucac.TemplatesEnabled == Visibility.Visible)
                {
                    lstGridToKeep.Add(grdTemplates);
                }

                // centerGrid is false here, so the third column gets a star share only when all
                // three products are shown and the second row always gets zero height. Example:
                // album hidden, photos and templates shown, nb = 2, so widths are 1*, 1*, 0 and
                // the photos grid goes to column 0, the templates grid to column 1.
                int nb = lstGridToKeep.Count;
                bool centerGrid = false;
                // Dimensionnement des colonnes
                string col1WidthString = "1*",
               col2WidthString = nb > 1 ? "1*" : "0",
                col3WidthString = centerGrid ? "0" : (nb > 2 ? "1*" : "0");

                // Dimensionnement des lignes
                string row1HeightString = "1*",
                row2HeightString = centerGrid ? (nb > 2 ? "1*" : "0") : "0";

                // The first two column definitions and the first row definition are assumed to
                // exist; only the third column and the second row are checked against the
                // definition counts.
                grdProduits.ColumnDefinitions[0].Width = (GridLength)glc.ConvertFromString(col1WidthString);
                grdProduits.ColumnDefinitions[1].Width = (GridLength)glc.ConvertFromString(col2WidthString);
                if (grdProduits.ColumnDefinitions.Count >= 3)
                    grdProduits.ColumnDefinitions[2].Width = (GridLength)glc.ConvertFromString(col3WidthString);

                grdProduits.RowDefinitions[0].Height = (GridLength)glc.ConvertFromString(row1HeightString);
                if (grdProduits.RowDefinitions.Count >= 2)
                    grdProduits.RowDefinitions[1].Height = (GridLength)glc.ConvertFromString(row2HeightString);

                // Positionnement des grids contenant les boutons des produits
                int i = 0;
                // Position i in the kept list picks the cell: 0 goes to column 0, 1 to column 1,
                // and 2 to column 2 on row 0. With centerGrid true, the third grid would instead
                // span both columns of row 1 and be centred.
                foreach (Grid g in lstGridToKeep)
                {
                    int row = 0, col = 0, colSpan = 1;
                    if (i == 1)
                    {
                        col = 1;
                    }
                    if (i == 2)
                    {
                        if (centerGrid)
                        {
                            row = 1;
                            col = 0;
                            colSpan = 2;
                        }
                        else
                        {
                            row = 0;
                            col = 2;
                        }
                    }
                    Grid.SetColumn(g, col);
                    Grid.SetRow(g, row);
                    Grid.SetColumnSpan(g, colSpan);
                    // Only a spanning grid is centred; a grid in a single cell stretches to fill
                    // its column.
                    g.HorizontalAlignment = (colSpan > 1 ? HorizontalAlignment.Center : HorizontalAlignment.Stretch);
                    i++;
                }
            }
            catch
            {

            }
        }

        #region events

        /// <summary>
        /// Loaded can fire again each time the control re-enters the visual tree, so texts are
        /// reloaded and the main window's condVenteReset is called again on each of those times.
        /// </summary>
        private void UserControlAccueil_Loaded(object sender, RoutedEventArgs e)
        {
            chargementData();
        }

        /// <summary>
        /// Menu label handlers such as this one only raise the matching routed event; navigation is
        /// left to whichever ancestor handles it.
        /// </summary>
        private void lblAccueil_MouseUp(object sender, MouseButtonEventArgs e)
        {
            RoutedEventArgs args = new RoutedEventArgs(HomeEvent);
            RaiseEvent(args);
        }

        private void lblTarifs_produits_MouseUp(object sender, MouseButtonEventArgs e)
        {
            RoutedEventArgs args = new RoutedEventArgs(ProductsPricesEvent);
            RaiseEvent(args);
        }

        private void lblArchives_MouseUp(object sender, MouseButtonEventArgs e)
        {
            RoutedEventArgs args = new RoutedEventArgs(RecordsEvent);
            RaiseEvent(args);
        }

        private void lblMAJ_MouseUp(object sender, MouseButtonEventArgs e)
        {
            RoutedEventArgs args = new RoutedEventArgs(UpdateEvent);
            RaiseEvent(args);
        }

        private void lblVideo_MouseUp(object sender, MouseButtonEventArgs e)
        {
            RoutedEventArgs args = new RoutedEventArgs(TutorialEvent);
            RaiseEvent(args);
        }

        private void lblAide_MouseUp(object sender, EventArgs e)
        {
            RoutedEventArgs args = new RoutedEventArgs(HelpEvent);
            RaiseEvent(args);
        }

        /// <summary>
        /// If the environment carries non-empty sales-conditions text (Cgs), it is shown in a
        /// fullscreen viewer inside the main window and the method returns without looking at the
        /// file. Otherwise the file named by App.CDG_FILE in the startup folder, if it exists, is
        /// opened through Windows Forms help at one fixed topic page.
        /// </summary>
        private void lblCondGen_MouseUp(object sender, EventArgs e)
        {
            String filePath = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, App.CDG_FILE);
            String cgs = App.ENVIRONNEMENT.Cgs;
            if (cgs != null && cgs.Length > 0)
            {
                WindowMain mw = Application.Current.MainWindow as WindowMain;
                // The viewer is created only when none is open, so a second click while it is
                // displayed does nothing. Its size is bound one-way to the host grid's actual
                // width and height, so it fills the grid and follows its resizing.
                if (_ucVisuFullscreenCondGen == null)
                {
                    Grid grd = mw.grdVisuFullscreenCondGen;
                    _ucVisuFullscreenCondGen = new UserControlVisuFullscreenCondGen();
                    _ucVisuFullscreenCondGen.Close += new RoutedEventHandler(ucVisuFull_Close);
                    grd.Children.Add(_ucVisuFullscreenCondGen);
                    Binding widthbinding = new Binding("ActualWidth");
                    widthbinding.Source = grd;
                    widthbinding.Mode = BindingMode.OneWay;
                    BindingOperations.SetBinding(_ucVisuFullscreenCondGen, UserControl.WidthProperty, widthbinding);
                    Binding heightbinding = new Binding("ActualHeight");
                    heightbinding.Source = grd;
                    heightbinding.Mode = BindingMode.OneWay;
                    BindingOperations.SetBinding(_ucVisuFullscreenCondGen, UserControl.HeightProperty, heightbinding);
                }
                return;
            }
            if(File.Exists(filePath))
                System.Windows.Forms.Help.ShowHelp(new System.Windows.Forms.Control(), filePath, System.Windows.Forms.HelpNavigator.Topic, "{EE46A182-EB5E-4473-99B8-71E79BDF651A}.htm");
        }

        /// <summary>
        /// App.priceListExists both checks for the price list and returns its path; when it returns
        /// false the click does nothing, otherwise a process is started for that path.
        /// </summary>
        private void lblPriceList_MouseUp(object sender, EventArgs e)
        {
            string priceListPath;
            if (! App.priceListExists(out priceListPath)) return;

            ProcessStartInfo psi = new ProcessStartInfo(priceListPath);
            System.Diagnostics.Process.Start(psi);
        }

        /// <summary>
        /// Detaches the viewer and clears the field so the next sales-conditions click builds a
        /// fresh one; the null check makes a repeated Close harmless.
        /// </summary>
        private void ucVisuFull_Close(object sender, RoutedEventArgs e)
        {
            if (_ucVisuFullscreenCondGen == null) return;
            WindowMain mw = Application.Current.MainWindow as WindowMain;
            Grid grd = mw.grdVisuFullscreenCondGen;
            grd.Children.Remove(_ucVisuFullscreenCondGen);
            _ucVisuFullscreenCondGen = null;
        }

        /// <summary>
        /// Starts an album order. When condVenteShow, given this handler, returns true, the click
        /// ends there. Otherwise the controller is reset, a new ALBUM order context is installed
        /// and the next-step event is raised; it runs in that order so handlers of the event
        /// already see the new context.
        /// </summary>
        private void Album_MouseUp(object sender, EventArgs e)
        {
            if (! (Application.Current.MainWindow is WindowMain)) return;
            WindowMain mw = Application.Current.MainWindow as WindowMain;
            if (mw.condVenteShow(Album_MouseUp, null)) return;
            mw.ResetController();
            mw.Context = new CommandeContext(Zenrotix.TelriTia.ServiceClient.Service.Commande.TypeCommande.ALBUM);
            RaiseEvent(new RoutedEventArgs(ProcessController.AbstractProcessController.NextStepEvent));
        }

        /// <summary>
        /// Same flow as Album_MouseUp for a PHOTO order, with one extra step: the product filters
        /// are replaced by a new FilterContext before moving on.
        /// </summary>
        private void Photo_MouseUp(object sender, EventArgs e)
        {
            if (! (Application.Current.MainWindow is WindowMain)) return;
            WindowMain mw = Application.Current.MainWindow as WindowMain;
            if (mw.condVenteShow(Photo_MouseUp, null)) return;
            mw.ResetController();
            mw.Context = new CommandeContext(Zenrotix.TelriTia.ServiceClient.Service.Commande.TypeCommande.PHOTO);
            mw.FiltresProduits = new FilterContext();
            RaiseEvent(new RoutedEventArgs(ProcessController.AbstractProcessController.NextStepEvent));
        }

        /// <summary>
        /// Same flow for a TEMPLATE order, replacing the template filters with a new
        /// FilterTemplateContext instead of the product filters.
        /// </summary>
        private void Templates_MouseUp(object sender, EventArgs e)
        {
            if (! (Application.Current.MainWindow is WindowMain)) return;
            WindowMain mw = Application.Current.MainWindow as WindowMain;
            if (mw.condVenteShow(Templates_MouseUp, null)) return;
            mw.ResetController();
            mw.Context = new CommandeContext(Zenrotix.TelriTia.ServiceClient.Service.Commande.TypeCommande.TEMPLATE);
            mw.FiltresTemplates = new FilterTemplateContext();
            RaiseEvent(new RoutedEventArgs(ProcessController.AbstractProcessController.NextStepEvent));
        }

        /// <summary>
        /// Raises SelectionLangue only; once a language is chosen, Retranslate is the method that
        /// reloads this control's texts.
        /// </summary>
        private void imgSelectionLangue_MouseUp(object sender, MouseButtonEventArgs e)
        {
            RoutedEventArgs args = new RoutedEventArgs(SelectionLangueEvent);
            RaiseEvent(args);
        }

        #endregion
    }
}
