/*
 * Lists background templates that fit the order's print size and template type, lets the user pick
 * one, and stores the choice in the order context before moving to the next step. On load, the
 * page fetches either the monthly-calendar list or the general list, and keeps only templates
 * whose thumbnail file exists on disk. It wraps each kept template in a PageTemplateShow, puts the
 * collection into the "imagesList" ObjectDataProvider, rebinds lstView and reselects the order's
 * current template. SelectionChanged keeps _selectedItem up to date for the Next button. Previous,
 * Home and Unloaded detach the list from its data, and the menu handler exists only between the
 * end of Page_Loaded and Unloaded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using TelriTia.Properties;
using Zenrotix.TelriTia.ServiceClient.Service;
using System.Collections.ObjectModel;
using System.Windows.Interop;
using Zenrotix.TelriTia.Tools;

namespace TelriTia
{
    /// <summary>
    /// Logique d'interaction pour PageSelectionFondTemplate.xaml
    /// </summary>
    public partial class PageSelectionFondTemplate : System.Windows.Controls.Page, IMenuHandler
    {
        /// <summary>
        /// Context associé à la commande
        /// </summary>
        public CommandeContext CommandeData
        {
            // Returns null instead of throwing when DataContext is another type, but Page_Loaded
            // and the buttons dereference it directly, so a CommandeContext must be set before the
            // page loads.
            get { if (this.DataContext is CommandeContext) return this.DataContext as CommandeContext; else return null; }
            set { this.DataContext = value; }
        }

        private ObservableCollection<PageTemplateShow> currentImages;

        /// <summary>
        /// Holds the single item chosen in lstView, or null when nothing or more than one item was
        /// added in the last selection change.
        /// </summary>
        private PageTemplateShow _selectedItem;
        /// <summary>
        /// Created at the end of Page_Loaded and set to null on Unloaded; the IMenuHandler members
        /// report on this field, so the menu sees no specific handler outside that window.
        /// </summary>
        private MenuHandler _menuHandler;

        /// <summary>
        /// Constructeur par défaut
        /// </summary>
        public PageSelectionFondTemplate() 
        {
            this.InitializeComponent();
            currentImages = new ObservableCollection<PageTemplateShow>();
        }

        private void HomeHandler(object sender, RoutedEventArgs e)
        {
            // The shared page-change handler may mark e as handled, which keeps the user on this
            // page; only when it does not is the list detached and memory reclaimed.
            App.HandleMessageChangementPage(_menuHandler, false, false, e, null);

            if (!e.Handled) Clean();
        }

        private void WindowClosing(object sender, CancelEventArgs e)
        {
            App.HandleMessageChangementPage(_menuHandler, false, true, null, e);
        }

        //effacement des elements pour eviter les erreurs format "Erreur dans la ligne Active sur DtaiSource" reste dans debug
        private void Clean()
        {
            // Detaches lstView and empties the provider so nothing still refers to currentImages.
            // The two collections, with pending finalizers run in between, also reclaim objects
            // that are freed only once their finalizers have run.
            BindingOperations.ClearAllBindings(lstView);
            ObjectDataProvider dataProvider = this.FindResource("imagesList") as ObjectDataProvider;
            dataProvider.ObjectInstance = null;
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();

        }

        /// <summary>
        /// Traduction de la page courante
        /// </summary>
        private void Translate()
        {
            redirectcontrol.Translate();
            // The title key is used as the test for whether this page has translations; when it is
            // null, every label keeps its XAML text. lblTaille reads a key from the
            // PageSelectionImages set.
            if (App.TRANSLATOR.GetTranslation("PageSelectionFondTemplate.Titre") != null)
            {
                this.Title = App.TRANSLATOR.GetTranslation("PageSelectionFondTemplate.Titre");
                txtSelectionPhotosBig.Text = App.TRANSLATOR.GetTranslation("PageSelectionFondTemplate.TitrePagePartie1");
                txtSelectionPhotosSmall.Text = App.TRANSLATOR.GetTranslation("PageSelectionFondTemplate.TitrePagePartie2");
                lblInfoPhotoManquante.Content = App.TRANSLATOR.GetTranslation("PageSelectionFondTemplate.ImageManquante");
                lblTaille.Content = App.TRANSLATOR.GetTranslation("PageSelectionImages.Taille");
                btnPrecedent.Content = App.TRANSLATOR.GetTranslation("PageSelectionFondTemplate.Precedent");
                btnSuivant.Content = App.TRANSLATOR.GetTranslation("PageSelectionFondTemplate.Suivant");
            }
        }

        /// <summary>
        /// Animation du texte grisé
        /// </summary>
        Storyboard myStoryboard;
        /// <summary>
        /// The storyboard is built on first use and reused after that. It fades the label's opacity
        /// from 0 to 1 over 2 s, reverses, and plays twice, so one call animates for 2 × (2 + 2) =
        /// 8 s. Begin(this) resolves the target name in the page's name scope, and any failure is
        /// logged, not rethrown.
        /// </summary>
        private void AnimateTexteImageManquante()
        {
            try
            {
                if(myStoryboard == null)
                {
                    myStoryboard = new Storyboard();
                    DoubleAnimation myDoubleAnimation = new DoubleAnimation();
                    myDoubleAnimation.From = 0.0;
                    myDoubleAnimation.To = 1.0;
                    myDoubleAnimation.Duration = new Duration(new TimeSpan(0, 0, 0, 2));
                    myDoubleAnimation.RepeatBehavior = new RepeatBehavior(2);
                    myDoubleAnimation.AutoReverse = true;
                    myStoryboard.Children.Add(myDoubleAnimation);
                    Storyboard.SetTargetName(myDoubleAnimation, lblInfoPhotoManquante.Name);
                    Storyboard.SetTargetProperty(myDoubleAnimation, new PropertyPath(Label.OpacityProperty));
                }
                myStoryboard.Begin(this);
            }
            catch (Exception ex)
            {
                App.SendExceptionToWebServiceLog(ex);
            }
        }

        bool IMenuHandler.HasSpecificMenuHandler()
        {
            return _menuHandler != null;
        }

        MenuHandler IMenuHandler.GetSpecificMenuHandler()
        {
            return _menuHandler;
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // In BORNE mode the logo is hidden, the banner row shrinks to 5 px and the border is
            // drawn dark blue at 3 px; otherwise redirectcontrol is hidden and the logo is loaded.
            if (App.MODE == ParamHelper.ApplicationTarget.BORNE)
            {
                imgLogo.Visibility = Visibility.Collapsed;
                this.rowBandeau.Height = new GridLength(5);
                recBordure.Stroke = System.Windows.Media.Brushes.DarkBlue;
                recBordure.StrokeThickness = 3;
            }
            else
            {
                this.redirectcontrol.Visibility = Visibility.Collapsed;
                App.ExeLogoLoad(imgLogo);
            }

            List<TemplateZenrotix> allTemplates = null;
            // Calendar templates are queried by the month flag and the print size only; all other
            // types also pass the type and the two-sided flag.
            if (CommandeData.TypeTemplate == (int)BusinessLayer.TypeTemplate.CALENDRIER)
            {
                allTemplates = PbUtil.GetTemplatesCalendrierZenrotix((CommandeData.CmdTptCalendrierMois), CommandeData.TirageSelectionne.TemplateLargeur, CommandeData.TirageSelectionne.TemplateHauteur);
            }
            else
            {
                allTemplates = PbUtil.GetTemplatesZenrotix(CommandeData.TypeTemplate, CommandeData.TirageSelectionne.TemplateLargeur, CommandeData.TirageSelectionne.TemplateHauteur, CommandeData.TirageSelectionne.TemplateRectoVerso);
            }


            PageTemplateShow pageImageSelected = null;

            currentImages.Clear();

            foreach (TemplateZenrotix templateZenrotix in allTemplates)
            {
                // A template whose thumbnail file is missing is skipped without notice, so the
                // list can be shorter than allTemplates, and a previously chosen template that was
                // skipped cannot be reselected.
                string path = AlbumHelper.GetBitmapPath(templateZenrotix.RectoSD.VignetteId);
                if (File.Exists(path))
                {
                    PageTemplateShow pageImage = new PageTemplateShow(templateZenrotix, new Uri(path));

                    // The match uses Id because the wrappers are rebuilt on every load and never
                    // equal the stored object by reference.
                    if (CommandeData.Template != null && pageImage.Template.Id == CommandeData.Template.Id)
                        pageImageSelected = pageImage;

                    currentImages.Add(pageImage);
                }
            }

            ObjectDataProvider dataProvider = this.FindResource("imagesList") as ObjectDataProvider;
            dataProvider.ObjectInstance = currentImages;
            // Unloaded clears the list view's bindings, so a page loaded again binds it anew.
            lstView.SetBinding(ListView.ItemsSourceProperty, new Binding { Source = dataProvider });

            sldTaille.Value = CommandeData.TailleApercus;

            // This is set after the binding so that the item is already in ItemsSource; the
            // resulting SelectionChanged fills _selectedItem.
            if (pageImageSelected != null)
                lstView.SelectedItem = pageImageSelected;

            Translate();
            _menuHandler = new MenuHandler();
            _menuHandler.Home = new MenuHandler.MenuItemHandler(HomeHandler);
            _menuHandler.Closing = new MenuHandler.WindowClosingHandler(WindowClosing);
        }




        #region Evenements

        private void btnPrecedent_Click(object sender, RoutedEventArgs e)
        {
            Clean();
            RaiseEvent(new RoutedEventArgs(ProcessController.AbstractProcessController.PreviousStepEvent));
        }

        private void btnSuivant_Click(object sender, RoutedEventArgs e)
        {
            // Next with no selection only plays the warning animation and stays on the page.
            if (_selectedItem == null)
            {
                AnimateTexteImageManquante();
                return;
            }

            // The regeneration flag is raised only when no template was stored or the Id differs;
            // choosing the same one again leaves the flag as it was. Any calendar grid is always
            // reset because it depends on the background.
            if ((this.DataContext as CommandeContext).Template == null || (this.DataContext as CommandeContext).Template.Id != _selectedItem.Template.Id)
            {
                (this.DataContext as CommandeContext).GenerationTemplateNecessaire = true;
            }
            (this.DataContext as CommandeContext).Template = this._selectedItem.Template;
            (this.DataContext as CommandeContext).TemplateCalendrier = null;
            RaiseEvent(new RoutedEventArgs(ProcessController.AbstractProcessController.NextStepEvent));
        }

        private void lstView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Example: a deselect gives zero added items, so _selectedItem becomes null and Next
            // will refuse.
            if (e.AddedItems.Count == 1)
            {
                _selectedItem = e.AddedItems[0] as PageTemplateShow;
            }
            else
            {
                _selectedItem = null;
            }
        }

        private void pageSelectionFondTemplate_Unloaded(object sender, RoutedEventArgs e)
        {

            // This repeats Clean's detaching without forcing a collection, and also drops the menu
            // handler before the generic cleanup.
            BindingOperations.ClearAllBindings(lstView);
            ObjectDataProvider dataProvider = this.FindResource("imagesList") as ObjectDataProvider;
            dataProvider.ObjectInstance = null;

            _menuHandler = null;

            WpfUtil.WPFclean(this);
        }


        #endregion
    }

    #region Classe PageTemplateShow

    /// <summary>
    /// An immutable pair of a template and the file URI of its thumbnail, used as the item type of
    /// the list on this page.
    /// </summary>
    class PageTemplateShow
    {
        private Uri _uri;
        private TemplateZenrotix _Template;

        public Uri uri
        {
            get { return _uri; }
        }
        public TemplateZenrotix Template
        {
            get { return _Template; }
        }

        public PageTemplateShow(TemplateZenrotix tpl, Uri uriTpl)
        {
            this._Template = tpl;
            this._uri = uriTpl;
        }

    }
    #endregion

}
