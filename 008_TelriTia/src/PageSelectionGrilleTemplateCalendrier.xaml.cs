/*
 * Shows the monthly grid layouts available for the background template chosen on the previous
 * step, and stores the chosen grid in the order context. When the filter's group type is not
 * calendar or the order is not month-by-month, Loaded raises NextStepEvent at once and the step is
 * skipped. Otherwise it loads the grids whose thumbnail exists, binds them through the
 * "imagesList" provider and reselects the stored grid. Next stores the selected grid and its Id,
 * and Previous asks for confirmation when a grid was already stored. The nested PageTemplateShow
 * is the item type used here.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.TelriTia.Tools;
using System.IO;

namespace TelriTia
{
    /// <summary>
    /// Logique d'interaction pour PageSelectionGrilleTemplateCalendrier.xaml
    /// </summary>
    public partial class PageSelectionGrilleTemplateCalendrier : System.Windows.Controls.Page, IMenuHandler
    {
        /// <summary>
        /// Context associé à la commande
        /// </summary>
        public CommandeContext CommandeData
        {
            // Returns null rather than throwing on a foreign DataContext, but Loaded and the
            // buttons dereference it, so a CommandeContext must be set first.
            get { if (this.DataContext is CommandeContext) return this.DataContext as CommandeContext; else return null; }
            set { this.DataContext = value; }
        }

        private ObservableCollection<PageTemplateShow> currentImages;

        private PageTemplateShow _selectedItem;
        private MenuHandler _menuHandler;
        /// <summary>
        /// Set only by the filter constructor. Loaded reads _Filtre.GroupeTypeTemplate directly, so
        /// a page built with the parameterless constructor has a null filter here.
        /// </summary>
        private FilterTemplateContext _Filtre;

        /// <summary>
        /// Constructeur par défaut
        /// </summary>
        public PageSelectionGrilleTemplateCalendrier()
        {
            this.InitializeComponent();
            currentImages = new ObservableCollection<PageTemplateShow>();
        }

        /// <summary>
        /// Constructeur en passant les infos du filtre de selection des templates
        /// </summary>
        public PageSelectionGrilleTemplateCalendrier(FilterTemplateContext filtre)
            : this()
        {
            this._Filtre = filtre;
        }

        bool IMenuHandler.HasSpecificMenuHandler()
        {
            return _menuHandler != null;
        }

        MenuHandler IMenuHandler.GetSpecificMenuHandler()
        {
            return _menuHandler;
        }

        //effacement des elements pour eviter les erreurs format "Erreur dans la ligne Active sur DtaiSource" reste dans debug
        private void Clean()
        {
            // Only detaches the list and empties the provider; no collection is forced here. It is
            // called from Unloaded.
            BindingOperations.ClearAllBindings(lstView);
            ObjectDataProvider dataProvider = this.FindResource("imagesList") as ObjectDataProvider;
            dataProvider.ObjectInstance = null;
        }

        /// <summary>
        /// Traduction de la page courante
        /// </summary>
        private void Translate()
        {
            redirectcontrol.Translate();
            // The title key decides whether any label is translated; when it is null, all labels
            // keep their XAML text.
            if (App.TRANSLATOR.GetTranslation("PageSelectionGrilleTemplateCalendrier.Titre") != null)
            {
                this.Title = App.TRANSLATOR.GetTranslation("PageSelectionGrilleTemplateCalendrier.Titre");
                txtSelectionPhotosBig.Text = App.TRANSLATOR.GetTranslation("PageSelectionGrilleTemplateCalendrier.TitrePagePartie1");
                txtSelectionPhotosSmall.Text = App.TRANSLATOR.GetTranslation("PageSelectionGrilleTemplateCalendrier.TitrePagePartie2");
                lblInfoPhotoManquante.Content = App.TRANSLATOR.GetTranslation("PageSelectionGrilleTemplateCalendrier.ImageManquante");
                lblTaille.Content = App.TRANSLATOR.GetTranslation("PageSelectionImages.Taille");
                btnPrecedent.Content = App.TRANSLATOR.GetTranslation("PageSelectionGrilleTemplateCalendrier.Precedent");
                btnSuivant.Content = App.TRANSLATOR.GetTranslation("PageSelectionGrilleTemplateCalendrier.Suivant");
            }
        }

        /// <summary>
        /// Animation du texte grisé
        /// </summary>
        Storyboard myStoryboard;
        /// <summary>
        /// The same one-time storyboard as on the background page: opacity 0 to 1 in 2 s, reversed,
        /// played twice, for 8 s per click. Errors are logged only.
        /// </summary>
        private void AnimateTexteImageManquante()
        {
            try
            {
                if (myStoryboard == null)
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

        #region Evenements

        private void pageSelectionFondTemplate_Loaded(object sender, RoutedEventArgs e)
        {
            // Both buttons stay locked for the whole block, and the using statements dispose the
            // locks on every exit, including the early return for a skipped step.
            using (new DebounceButtonLock(btnSuivant))
            using (new DebounceButtonLock(btnPrecedent))
            {
                // Le template n'étant pas du type calendrier, on ne charge pas la page + on redirige vers la page suivante
                if (_Filtre.GroupeTypeTemplate != (int)BusinessLayer.TypeTemplate.CALENDRIER || !CommandeData.CmdTptCalendrierMois)
                {
                    // The step is skipped before _menuHandler is created, so a skipped page never
                    // reports a specific menu handler.
                    this.RaiseEvent(new RoutedEventArgs(ProcessController.AbstractProcessController.NextStepEvent));
                    return;
                }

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

                List<TemplateCalendrier> allTemplates;

                // The grids are derived from the background template stored in the order on the
                // previous page.
                allTemplates = PbUtil.GetTemplatesCalendrierMensuel(CommandeData.Template);

                PageTemplateShow pageImageSelected = null;

                currentImages.Clear();

                foreach (TemplateCalendrier templateCalendrier in allTemplates)
                {
                    // Grids whose thumbnail file is missing are left out without notice, so they
                    // can neither be shown nor reselected.
                    string path = AlbumHelper.GetBitmapPath(templateCalendrier.VisuelImage.VignetteId);
                    if (File.Exists(path))
                    {
                        PageTemplateShow pageImage = new PageTemplateShow(templateCalendrier, new Uri(path));

                        // The stored grid is matched by Id because the wrappers are rebuilt on
                        // every load.
                        if (CommandeData.TemplateCalendrier != null
                             && pageImage.Template.Id == CommandeData.TemplateCalendrier.Id)
                            pageImageSelected = pageImage;

                        currentImages.Add(pageImage);
                    }
                }

                ObjectDataProvider dataProvider = this.FindResource("imagesList") as ObjectDataProvider;
                dataProvider.ObjectInstance = currentImages;

                // The thumbnail size always starts at 512 here instead of being taken from the
                // order.
                sldTaille.Value = 512;

                // Setting this after the provider is filled raises SelectionChanged, which sets
                // _selectedItem.
                if (pageImageSelected != null)
                    lstView.SelectedItem = pageImageSelected;

                Translate();
                _menuHandler = new MenuHandler();
                _menuHandler.Home = new MenuHandler.MenuItemHandler(HomeHandler);
                _menuHandler.Closing = new MenuHandler.WindowClosingHandler(WindowClosing);
            }
        }

        private void HomeHandler(object sender, RoutedEventArgs e)
        {
            App.HandleMessageChangementPage(_menuHandler, false, false, e, null);
        }

        private void WindowClosing(object sender, CancelEventArgs e)
        {
            App.HandleMessageChangementPage(_menuHandler, false, true, null, e);
        }

        private void btnPrecedent_Click(object sender, RoutedEventArgs e)
        {
            // Confirmation is asked only when a grid is already stored; Cancel keeps the user on
            // this page with the grid unchanged.
            if ((this.DataContext as CommandeContext).TemplateCalendrier != null)
            {
                // Demande de confirmation si une getion calendrier à été faite
                MessageBoxResult result = MessageBox.Show(App.TRANSLATOR.GetTranslation("PageSelectionGrilleTemplateCalendrier.Message.InfoAvertissementRetourPagePrecedente")
                                                        , App.TRANSLATOR.GetTranslation("PageSelectionGrilleTemplateCalendrier.Message.TitreAvertissementRetourPagePrecedente"),
                                                        MessageBoxButton.OKCancel);
                if (result == MessageBoxResult.Cancel)
                    return;
            }

            RaiseEvent(new RoutedEventArgs(ProcessController.AbstractProcessController.PreviousStepEvent));
        }
        private void btnSuivant_Click(object sender, RoutedEventArgs e)
        {
            // With no selection, Next only plays the warning animation.
            if (_selectedItem == null)
            {
                AnimateTexteImageManquante();
                return;
            }

            // The regeneration flag is raised only when no grid was stored before; changing from
            // one stored grid to another leaves the flag as it was. Both the grid and its Id are
            // then written to the order.
            if ((this.DataContext as CommandeContext).TemplateCalendrier == null)
            {
                (this.DataContext as CommandeContext).GenerationTemplateNecessaire = true;
            }

            (this.DataContext as CommandeContext).TemplateCalendrier = this._selectedItem.Template;
            (this.DataContext as CommandeContext).TptCalId = _selectedItem.Template.Id;
            RaiseEvent(new RoutedEventArgs(ProcessController.AbstractProcessController.NextStepEvent));
        }

        private void lstView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only a single added item counts; for example, a deselect has zero added items and
            // clears the choice.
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
            // Unlike the background page, this handler does not set _menuHandler to null before
            // the generic cleanup.
            Clean();

            WpfUtil.WPFclean(this);
        }


        /// <summary>
        /// This nested class shadows the namespace-level PageTemplateShow inside this page, so the
        /// name here refers to the version that holds a TemplateCalendrier.
        /// </summary>
        class PageTemplateShow
        {
            private Uri _uri;
            private TemplateCalendrier _Template;

            public Uri uri
            {
                get { return _uri; }
            }
            public TemplateCalendrier Template
            {
                get { return _Template; }
            }

            public PageTemplateShow(TemplateCalendrier tpl, Uri uriTpl)
            {
                this._Template = tpl;
                this._uri = uriTpl;
            }

        }
        #endregion
    }
}
