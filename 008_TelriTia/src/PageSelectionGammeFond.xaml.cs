/*
 * A WPF page in a step-by-step order flow where the user picks an album background and a photo
 * layout. On load it reads the CommandeContext from DataContext, fills a panel with radio buttons
 * tagged with either theme ranges (GammeFond) of the product's family or single backgrounds
 * (FondAlbum), shows prices and restores earlier choices from the context. Checking a button
 * stores its tag and refreshes the preview images. The previous and next buttons write the choices
 * back through UpdateContexte before raising the process controller's step events.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.TelriTia.Tools;
using TelriTia.ProcessController;
using System.ComponentModel;


namespace TelriTia
{
    /// <summary>
    /// Interaction logic for PageSelectionGammeFond.xaml
    /// </summary>
    public partial class PageSelectionGammeFond : System.Windows.Controls.Page, IMenuHandler
    {
        /// <summary>
        /// Theme ranges for the product size; only those whose FamilleFondId matches the selected
        /// product get a button.
        /// </summary>
        private List<GammeFond> _GammesFond;
        private List<FondAlbum> _Fonds;

        /// <summary>
        /// Typed as object because it holds either a GammeFond or a FondAlbum, set by LoadTheme; it
        /// stays null until a button is checked.
        /// </summary>
        private object _FondSelectionne;

        /// <summary>
        /// Created at the end of Loaded and cleared in Unloaded, so HasSpecificMenuHandler reports
        /// false before load and after unload.
        /// </summary>
        private MenuHandler _menuHandler = null;
        /// <summary>
        /// Assigned in Loaded; UpdateContexte and the navigation buttons depend on it being set
        /// first.
        /// </summary>
        private CommandeContext _Contexte = null;

        public PageSelectionGammeFond()
        {
            this.InitializeComponent();
        }
        //Pour implémenter l'interface IMenuHandler et propager vers le ProcessController
        private void HomeHandler(object sender, RoutedEventArgs e)
        {
            // Home passes the routed args and no cancel args; WindowClosing below does the
            // reverse.
            App.HandleMessageChangementPage(_menuHandler, false, false, e, null);
        }

        private void WindowClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            App.HandleMessageChangementPage(_menuHandler, false, true, null, e);
        }

        /// <summary>
        /// Copies the radio states into the context. An empty album keeps the product's minimum
        /// page count with zero photos per page and marks image selection as skipped. The 1 and 2
        /// photo layouts set NombrePages to 0 and leave AjusterRatioCadre at its earlier value.
        /// Both auto layouts use the minimum page count, and only the homothetic one sets
        /// AjusterRatioCadre.
        /// </summary>
        private void UpdateContexte()
        {
            if (RdoEmptyAlbum.IsChecked == true)
            {
                _Contexte.NombrePages = _Contexte.ProduitSelectionne.NombrePagesMini;
                _Contexte.NombrePhotosParPage = 0;
                _Contexte.AjusterRatioCadre = false;
                _Contexte.IsImagesSelectionSkipped = true;
            }
            else
            {
                _Contexte.IsImagesSelectionSkipped = false;

                if (Rdo1PhotoParPage.IsChecked == true)
                {
                    _Contexte.NombrePhotosParPage = 1;
                    _Contexte.NombrePages = 0;
                }
                else if (Rdo2PhotosParPage.IsChecked == true)
                {
                    _Contexte.NombrePhotosParPage = 2;
                    _Contexte.NombrePages = 0;
                }
                else if (RdoDispositionAuto.IsChecked == true || RdoDispositionAutoHomothetique.IsChecked == true)
                {
                    _Contexte.NombrePages = _Contexte.ProduitSelectionne.NombrePagesMini;
                    _Contexte.NombrePhotosParPage = 0;
                    _Contexte.AjusterRatioCadre = (RdoDispositionAutoHomothetique.IsChecked == true);
                }
                else
                {
                    // Loaded checks one layout option on every load, so this is reached only when
                    // none of the four is checked.
                    throw new Exception("PageSelectionGammeFond.UpdateContexte: unexpected radio buttons status");
                }
            }

            // Only the field matching the selection's type is written; the other keeps its earlier
            // value, and Loaded looks at GammeFondSelectionnee before FondSelectionne when
            // restoring.
            if (_FondSelectionne != null)
            {
                if (_FondSelectionne is GammeFond)
                    _Contexte.GammeFondSelectionnee = _FondSelectionne as GammeFond;
                else
                    _Contexte.FondSelectionne = _FondSelectionne as FondAlbum;

            }
        }

        #region IMenuHandler Members

        bool IMenuHandler.HasSpecificMenuHandler()
        {
            return (_menuHandler != null);
        }

        MenuHandler IMenuHandler.GetSpecificMenuHandler()
        {
            return _menuHandler;
        }

        #endregion

        private void BtnPrecedent_Click(object sender, RoutedEventArgs e)
        {
            // Saving before raising the event means choices made here survive a step back as well
            // as a step forward.
            UpdateContexte();
            this.RaiseEvent(new RoutedEventArgs(AbstractProcessController.PreviousStepEvent));
        }

        private void BtnSuivant_Click(object sender, RoutedEventArgs e)
        {
            UpdateContexte();
            this.RaiseEvent(new RoutedEventArgs(AbstractProcessController.NextStepEvent));
        }

        private void PageSelectionTheme_Loaded(object sender, RoutedEventArgs e)
        {
            // In BORNE mode the logo and header are hidden, the banner row shrinks to 5 and a dark
            // blue border is drawn; otherwise the redirect control is hidden and the logo is
            // loaded.
            if (App.MODE == ParamHelper.ApplicationTarget.BORNE)
            {
                imgLogo.Visibility = System.Windows.Visibility.Hidden;
                Header.Visibility = System.Windows.Visibility.Hidden;
                rowBandeau.Height = new GridLength(5);

                //Ajout du cadre autour
                recBordure.Stroke = System.Windows.Media.Brushes.DarkBlue;
                recBordure.StrokeThickness = 3;
            }
            else
            {
                redirectcontrol.Visibility = System.Windows.Visibility.Hidden;
                App.ExeLogoLoad(imgLogo);
            }

            redirectcontrol.Translate();
            // Pour traduire
            BtnSuivant.Content = App.TRANSLATOR.GetTranslation("PageSelectionGammeFond.BtnSuivant");
            BtnPrecedent.Content = App.TRANSLATOR.GetTranslation("PageSelectionGammeFond.BtnPrecedent");
            LabelTitreTheme.Text = App.TRANSLATOR.GetTranslation("PageSelectionGammeFond.LabelTitreTheme");
            LabelTitreListeTheme.Text = App.TRANSLATOR.GetTranslation("PageSelectionGammeFond.LabelTitreListeTheme");
            LabelTitrePagePartie1.Text = App.TRANSLATOR.GetTranslation("PageSelectionGammeFond.LabelTitrePagePartie1");
            LabelTitrePagePartie2.Text = App.TRANSLATOR.GetTranslation("PageSelectionGammeFond.LabelTitrePagePartie2");
            LabelTitreListeQtePhotos.Text = App.TRANSLATOR.GetTranslation("PageSelectionGammeFond.LabelTitreListeQtePhotos");
            Rdo1PhotoParPage.Content = App.TRANSLATOR.GetTranslation("PageSelectionGammeFond.Rdo1PhotoParPage");
            Rdo2PhotosParPage.Content = App.TRANSLATOR.GetTranslation("PageSelectionGammeFond.Rdo2PhotosParPage");
            RdoDispositionAuto.Content = App.TRANSLATOR.GetTranslation("PageSelectionGammeFond.RdoDispositionAuto");
            RdoDispositionAutoHomothetique.Content = App.TRANSLATOR.GetTranslation("PageSelectionGammeFond.RdoDispositionAutoHomothetique");
            RdoEmptyAlbum.Content = App.TRANSLATOR.GetTranslationDflt("PageSelectionGammeFond.RdoEmptyAlbum","#Create an empty album");

            // DataContext must be a CommandeContext. Otherwise the next line fails on a null
            // reference, and the cast at the family check fails unless the product is an
            // AlbumZenrotix.
            _Contexte = DataContext as CommandeContext;

            // Ranges are looked up by product size and then filtered by the product's family; the
            // cast requires the product to be an AlbumZenrotix.
            _GammesFond = App.ENVIRONNEMENT.GammesFond[_Contexte.TailleProduit];

            foreach (var gamme in _GammesFond)
            {
                if (gamme.FamilleFondId == ((AlbumZenrotix)_Contexte.ProduitSelectionne).FamilleFondId)
                {
                    RadioButton rb = new RadioButton();
                    rb.Content = gamme.Description;
                    rb.Tag = gamme;
                    rb.Checked += new RoutedEventHandler(item_Checked);
                    LstBoxListeThemes.Children.Add(rb);
                }
            }

            // Single backgrounds for the size are all added with no family filter, after the
            // ranges, so ranges come first in panel order and in the previous/next cycling.
            _Fonds = App.ENVIRONNEMENT.FondsUniques[_Contexte.TailleProduit];

            foreach (var fond in _Fonds)
            {
                RadioButton rb = new RadioButton();
                rb.Content = fond.Description;
                rb.Tag = fond;
                rb.Checked += new RoutedEventHandler(item_Checked);
                LstBoxListeThemes.Children.Add(rb);
            }

            //load label des couts
            PrixAlbum prixAlbum = App.ENVIRONNEMENT.PrixAlbums[_Contexte.ProduitSelectionne.AlbumPhotographeId].Find(pa => pa.EstTarifPageSupplementaire == false && pa.QuantiteMinimale == 1);
            if (prixAlbum != null)
            {
                string cout = "";
                if (prixAlbum.TypeDeTarif == Tarif.TypeTarif.EnPoint)
                {
                    int cc = System.Convert.ToInt32(prixAlbum.Cout);
                    cout = String.Format("{0}", String.Format(App.TRANSLATOR.GetTranslation("PageChoixAlbum.LabelPrixAlbum.CoutEnPacks"), cc));
                }
                else
                {
                    cout = App.TRANSLATOR.Format("{0:C}", prixAlbum.Cout);
                }
                // The template gets the minimum page count as its first argument and the formatted
                // cost as its second.
                LabelPrixAlbum.Content = String.Format(App.TRANSLATOR.GetTranslation("PageChoixAlbum.LabelPrixAlbum"), _Contexte.ProduitSelectionne.NombrePagesMini, cout);
            }
            else
            {
                LabelPrixAlbum.Content = null;
            }

            // Same lookup and formatting for the extra-page rate, which fills a separate label.
            prixAlbum = App.ENVIRONNEMENT.PrixAlbums[_Contexte.ProduitSelectionne.AlbumPhotographeId].Find(pa => pa.EstTarifPageSupplementaire == true && pa.QuantiteMinimale == 1);
            if (prixAlbum != null)
            {
                string cout = "";
                if (prixAlbum.TypeDeTarif == Tarif.TypeTarif.EnPoint)
                {
                    int cc = System.Convert.ToInt32(prixAlbum.Cout);
                    cout = String.Format("{0}", String.Format(App.TRANSLATOR.GetTranslation("PageChoixAlbum.LabelPrixAlbum.CoutEnPacks"), cc));
                }
                else
                {
                    cout = App.TRANSLATOR.Format("{0:C}", prixAlbum.Cout);
                }
                LabelPrixPage.Content = String.Format(App.TRANSLATOR.GetTranslation("PageChoixAlbum.LabelPrixPage"), cout);
            }
            else
            {
                LabelPrixPage.Content = null;
            }

            //Init des List Box des photos et theme                
            if (_Contexte.GammeFondSelectionnee != null)
            {
                // Restoring prefers a saved range, then a saved single background, then the
                // product's default range. Checking a button fires item_Checked, so LoadTheme sets
                // _FondSelectionne and the previews; if no Id matches, nothing is checked and
                // _FondSelectionne stays null.
                foreach (RadioButton rb in LstBoxListeThemes.Children)
                {
                    if (rb.Tag is GammeFond && ((GammeFond)rb.Tag).Id == _Contexte.GammeFondSelectionnee.Id)
                    {
                        rb.IsChecked = true;
                        break;
                    }
                }
            }
            else if (_Contexte.FondSelectionne != null)
            {
                foreach (RadioButton rb in LstBoxListeThemes.Children)
                {
                    if (rb.Tag is FondAlbum && ((FondAlbum)rb.Tag).Id == _Contexte.FondSelectionne.Id)
                    {
                        rb.IsChecked = true;
                        break;
                    }
                }
            }
            else
            {
                foreach (RadioButton rb in LstBoxListeThemes.Children)
                {
                    if (rb.Tag is GammeFond && ((GammeFond)rb.Tag).Id == _Contexte.ProduitSelectionne.GammeFondId)
                    {
                        rb.IsChecked = true;
                        break;
                    }
                }
            }

            // Choix des dispositions
            if (_Contexte.IsImagesSelectionSkipped)
                RdoEmptyAlbum.IsChecked = true;
            else
            {
                // Mirrors UpdateContexte: for example NombrePhotosParPage 0 with AjusterRatioCadre
                // true restores the homothetic auto layout. Skipped image selection overrides
                // everything else.
                if (_Contexte.NombrePhotosParPage == 1) Rdo1PhotoParPage.IsChecked = true;
                else
                    if (_Contexte.NombrePhotosParPage == 2) Rdo2PhotosParPage.IsChecked = true;
                    else
                        if (_Contexte.AjusterRatioCadre == false) RdoDispositionAuto.IsChecked = true;
                        else RdoDispositionAutoHomothetique.IsChecked = true;
            }

            /**********************
             * MenuHandler.Home
             *********************/
            this._menuHandler = new MenuHandler();
            // Installed last, after the rest of Loaded has run, so the menu hooks only exist once
            // the page is filled.
            _menuHandler.Home = new MenuHandler.MenuItemHandler(this.HomeHandler);
            _menuHandler.Closing = new MenuHandler.WindowClosingHandler(this.WindowClosing);
        }
        /// <summary>
        /// Permet de changer la main image à chaque sélection de theme
        /// </summary>
        /// <param name="fond"></param>
        private void LoadTheme(object fond)
        {
            // The selection is stored whatever its type, but the previews change only for the two
            // known types.
            _FondSelectionne = fond;

            if (fond != null)
            {
                if (fond is GammeFond)
                {
                    GammeFond gammeFond = fond as GammeFond;

                    imgGammeFond.Source = AlbumHelper.GetBitmapFrame(gammeFond.Image.VignetteId);
                    imgAlbumOpened.Source = AlbumHelper.GetBitmapFrame(gammeFond.ImageVisuAlbum.VignetteId);
                    LabelTitreGamme.Text = gammeFond.Description;
                }
                else
                    if (fond is FondAlbum)
                    {
                        FondAlbum fondAlbum = fond as FondAlbum;

                        imgGammeFond.Source = AlbumHelper.GetBitmapFrame(fondAlbum.Image.VignetteId);
                        // A single background has one image, used for both the cover preview and
                        // the opened-album preview.
                        imgAlbumOpened.Source = AlbumHelper.GetBitmapFrame(fondAlbum.Image.VignetteId);
                        LabelTitreGamme.Text = fondAlbum.Description;
                    }
            }
        }

        private void item_Checked(object sender, RoutedEventArgs e)
        {
            // The tag set when the button was built is the GammeFond or FondAlbum it represents.
            LoadTheme((sender as RadioButton).Tag);
        }

        private void BtnPreviousGamme_Click(object sender, RoutedEventArgs e)
        {
            // Starts from the last button so the choice wraps around, then walks forward keeping
            // the last unchecked button before the checked one. With four buttons and index 0
            // checked, the loop stops at once and index 3 is chosen; with index 2 checked, index 1
            // is chosen. If none is checked, the last button ends up selected.
            RadioButton prevRadioButton = LstBoxListeThemes.Children[LstBoxListeThemes.Children.Count - 1] as RadioButton;

            foreach (RadioButton rb in LstBoxListeThemes.Children)
            {
                if (rb.IsChecked == true)
                {
                    break;
                }

                prevRadioButton = rb;
            }

            prevRadioButton.IsChecked = true;
        }

        private void BtnNextGamme_Click(object sender, RoutedEventArgs e)
        {
            // Mirror of the previous button: starts from the first button and walks backward. With
            // four buttons and index 3 checked, index 0 is chosen; with index 1 checked, index 2
            // is chosen.
            RadioButton nextRadioButton = LstBoxListeThemes.Children[0] as RadioButton;

            for (int i = LstBoxListeThemes.Children.Count - 1; i >= 0; i--)
            {
                RadioButton rb = LstBoxListeThemes.Children[i] as RadioButton;

                if (rb.IsChecked == true)
                {
                    break;
                }

                nextRadioButton = rb;
            }

            nextRadioButton.IsChecked = true;
        }

        private void PageSelectionTheme_Unloaded(object sender, RoutedEventArgs e)
        {
            // Loaded rebuilds the buttons on every load, so clearing them here keeps a reload from
            // adding duplicates.
            LstBoxListeThemes.Children.Clear();
            _menuHandler = null;
            WpfUtil.WPFclean(this);
        }
    }
}
