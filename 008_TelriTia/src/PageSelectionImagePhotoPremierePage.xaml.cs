/*
 * Lets the user pick the photos for either an album's first page or its cover, and edit the frames
 * on that single page before moving on. On load it asks AlbumHelper for page previews, picks the
 * page to edit (preview index 2 when the product puts a photo on the first page, index 0 for the
 * cover), selects that page's first frame and wires page, frame and toolbar events to handlers.
 * Those handlers all act on the one frame held in cadreSelectionne. After each selection or
 * geometry change, UpdateControlsEffectsPosition moves the floating tool panels next to that
 * frame. The Next button writes the chosen images and frame data back into the order, then starts
 * a worker thread that computes a photos-per-page layout. The worker hands its result to a
 * completion callback on the UI thread, which raises the next-step event. Unloading detaches
 * handlers and bindings and drops every reference.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Threading;
using System.Windows.Threading;
using System.Windows.Media.Effects;
using Zenrotix.TelriTia.Tools;
using Zenrotix.Tools;
using TelriTia.ProcessController;

namespace TelriTia
{
    public partial class PageSelectionImagePhotoPremierePage : System.Windows.Controls.Page, IMenuHandler
    {
        #region "Déclarations"

        /// <summary>
        /// Drapeau flaguant le nouveau cadre texte ajouté.
        /// </summary>
        private static bool _FlagNewCadreText = false;
        /// <summary>
        /// Derniere police utilisée
        /// </summary>
        private static System.Windows.Media.FontFamily _LastTextFont = null;
        /// <summary>
        /// Derniere taille utilisée
        /// </summary>
        private static double _LastTextFontSize = 0;
        /// <summary>
        /// Derniere style utilisée
        /// </summary>
        private static FontStyle _LastTextFontStyle;
        /// <summary>
        /// Dernier Weight utilisée
        /// </summary>
        private static FontWeight _LastTextFontWeight;
        /// <summary>
        /// Derniere alignement utilisée
        /// </summary>
        private static TextAlignment _LastTextAlignment;
        /// <summary>
        /// Derniere couleur utilisée
        /// </summary>
        private static System.Windows.Media.Color _LastTextColor;
        /// <summary>
        /// Derniere couleur de background utilisée
        /// </summary>
        private static System.Windows.Media.Color _LastTextBackgroundColor;

        /// <summary>
        /// Images sélectionnées.
        /// </summary>
        ObservableCollection<ImageFile> selectedImages = null;
        /// <summary>
        /// Pages de l'album à afficher.
        /// </summary>
        ObservableCollection<UserControl> apercuPagesAlbums = null;
        /// <summary>
        /// Page en cours de modification.
        /// </summary>
        UCPageAlbum pgModifiee = null;
        /// <summary>
        /// Cadre en cours de sélection.
        /// </summary>
        UCCadrePageAlbum cadreSelectionne = null;

        /// <summary>
        /// Checked by ucPageEffects_AddCadreImage: while it is false, a request to add an image
        /// frame returns without doing anything. It starts false and none of the handlers here
        /// assign it.
        /// </summary>
        private bool _ajoutCadreImagePossible = false;

        /// <summary>
        /// Created as the last step of Window_Loaded, with the Home and Closing hooks. The
        /// IMenuHandler members report a page-specific handler only while this is non-null, and
        /// unloading sets it back to null.
        /// </summary>
        private MenuHandler _menuHandler = null;

        /// <summary>
        /// Set by image changes, image deletion and frame deletion. Window_Loaded resets it at its
        /// very end, so the selection it performs itself does not count. btnSuivant_Click uses it
        /// to force layout regeneration even when the photo count matches the current model.
        /// </summary>
        private bool _modifications = false;

        /// <summary>
        /// Typed view of DataContext: the getter returns null when the context is some other type,
        /// and the setter simply replaces DataContext.
        /// </summary>
        public CommandeContext CommandeAlbumData
        {
            get
            {
                if (this.DataContext is CommandeContext)
                {
                    return this.DataContext as CommandeContext;
                }
                return null;
            }
            set { this.DataContext = value; }
        }

        /// <summary>
        /// Read-only access to the page being edited, which Window_Loaded chooses once; handlers
        /// that add or delete frames always work on this page.
        /// </summary>
        public UCPageAlbum PageModifiee
        {
            get { return pgModifiee; }
        }

        delegate void voidDelegate();

        /// <summary>
        /// Holds the worker thread started by btnSuivant_Click; unloading only drops the reference.
        /// </summary>
        Thread currentThread = null;

        /// <summary>
        /// Shared by btnSuivant_Click, the worker thread and the completion callback. The worker
        /// writes NbPhotosParPage into it, and BackgroundWorkerRefreshNbPhotosParPageEnd reads it
        /// back on the UI thread.
        /// </summary>
        PageSelectionImages.BackgroundWorkerData bgwData = null;

        #endregion "Déclarations"

        /// <summary>
        /// Constructeur.
        /// </summary>
        public PageSelectionImagePhotoPremierePage()
        {
            // Builds the XAML tree; the named controls used throughout (lstView, myBook, the tool
            // panels, sldTaille) exist only after this call.
            InitializeComponent();
        }

        /// <summary>
        /// Gestionnaire de l'action Home
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HomeHandler(object sender, RoutedEventArgs e)
        {
            // Hands the page change to shared application logic with the routed event args and no
            // cancel args; WindowClosing makes the same call with the third argument true and its
            // CancelEventArgs instead.
            App.HandleMessageChangementPage(_menuHandler, false, false, e, null);
        }

        /// <summary>
        /// Gestionnaire de l'action de fermeture de la fenêtre
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WindowClosing(object sender, CancelEventArgs e)
        {
            // Passing the CancelEventArgs lets the shared handler cancel the window close if it
            // decides to.
            App.HandleMessageChangementPage(_menuHandler, false, true, null, e);
        }

        /// <summary>
        /// Traduction des contrôles de la fenêtre.
        /// </summary>
        private void Translate()
        {
            // The title lookup decides whether the page labels are translated at all: if it
            // returns null, every label keeps its XAML text. The tool panels below are translated
            // in either case.
            if (App.TRANSLATOR.GetTranslation("PageSelectionImagePhotoPremierePage.Title") != null)
            {
                Title = App.TRANSLATOR.GetTranslation("PageSelectionImagePhotoPremierePage.Title");

                // The cast assumes the selected product is the album product type; any other
                // product type throws here. The flag chooses between the first-page prompt keys
                // and the Couverture prompt keys.
                if (((Zenrotix.TelriTia.ServiceClient.Service.AlbumZenrotix)this.CommandeAlbumData.ProduitSelectionne).PhotoEn1erePage)
                {
                    lblSelectionBig.Text = App.TRANSLATOR.GetTranslation("PageSelectionImagePhotoPremierePage.SelectionnezPartie1");
                    lblSelectionSmall.Text = App.TRANSLATOR.GetTranslation("PageSelectionImagePhotoPremierePage.SelectionnezPartie2");
                }
                else
                {
                    lblSelectionBig.Text = App.TRANSLATOR.GetTranslation("PageSelectionImagePhotoPremierePage.CouvertureSelectionnezPartie1");
                    lblSelectionSmall.Text = App.TRANSLATOR.GetTranslation("PageSelectionImagePhotoPremierePage.CouvertureSelectionnezPartie2");
                }

                txtMesPhotos.Text = App.TRANSLATOR.GetTranslation("PageSelectionImagePhotoPremierePage.MesPhotos");
                lblTaille.Content = App.TRANSLATOR.GetTranslation("PageSelectionImagePhotoPremierePage.Taille");

                btnPrecedent.Content = App.TRANSLATOR.GetTranslation("PageSelectionImagePhotoPremierePage.Precedent");
                btnSuivant.Content = App.TRANSLATOR.GetTranslation("PageSelectionImagePhotoPremierePage.Suivant");
            }

            // The tool panels and the redirect control are translated whether or not the title key
            // above resolved.
            Zenrotix.TelriTia.Tools.WpfUtil.Translate(ucToolsCadre, App.TRANSLATOR);
            Zenrotix.TelriTia.Tools.WpfUtil.Translate(ucToolsImage, App.TRANSLATOR);
            Zenrotix.TelriTia.Tools.WpfUtil.Translate(ucTextArea, App.TRANSLATOR);
            PbUtil.Translate(ucZoom, App.TRANSLATOR);
            Zenrotix.TelriTia.Tools.WpfUtil.Translate(ucPageEffects, App.TRANSLATOR);

            redirectcontrol.Translate();
        }

        /// <summary>
        /// The source is captured when the binding is built, so a binding made for one frame keeps
        /// writing to that frame until it is cleared; InitializeTextEffect clears all bindings
        /// before it makes new ones.
        /// </summary>
        private Binding GetBindingCadre(string propertyName)
        {
            return new Binding(propertyName) { Source = cadreSelectionne, Mode = BindingMode.TwoWay };
        }

        /// <summary>
        /// Binds the slider bounds to the frame's MinimumZoom and MaximumZoom, so the range follows
        /// the frame. The value itself is copied once, not bound. Callers must make sure
        /// cadreSelectionne is non-null.
        /// </summary>
        private void UpdateUserControlZoom(UserControlZoomEtPositionCadre ucPositionZoom)
        {
            if (ucPositionZoom == null)
            {
                return;
            }
            Binding minBinding = new Binding("MinimumZoom");
            minBinding.Source = cadreSelectionne;
            Binding maxBinding = new Binding("MaximumZoom");
            maxBinding.Source = cadreSelectionne;

            ucPositionZoom.sldZoom.SetBinding(Slider.MinimumProperty, minBinding);
            ucPositionZoom.sldZoom.SetBinding(Slider.MaximumProperty, maxBinding);
            // The value is assigned after both bounds are bound, so WPF's coercion of Slider.Value
            // is checked against the frame's range rather than the previous frame's range.
            ucPositionZoom.sldZoom.Value = cadreSelectionne.ActualZoom;
        }

        /// <summary>
        /// Slider-to-frame direction of the zoom link; cadre_CadreChanged does the reverse by
        /// copying ActualZoom into the slider. Events that arrive while no frame is selected are
        /// ignored.
        /// </summary>
        private void ZoomChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (cadreSelectionne != null)
            {
                cadreSelectionne.AdjustZoom(e.NewValue);
            }

        }

        #region Mémorisation - Init - TextEffects

        /// <summary>
        /// Copies the text panel's current values into the static fields before the panel is
        /// rebound. Because it runs at the start of InitializeTextEffect, it captures the style the
        /// panel held for the previous frame. Since the fields are static, they carry over to later
        /// instances of this page.
        /// </summary>
        private void MemoriseCadreText()
        {
            _LastTextFont = ucTextArea.TextFont;
            _LastTextFontSize = ucTextArea.TextFontSize;
            _LastTextFontStyle = ucTextArea.TextFontStyle;
            _LastTextFontWeight = ucTextArea.TextFontWeight;
            _LastTextAlignment = ucTextArea.TextAlignment;
            _LastTextColor = ucTextArea.TextColor;
            _LastTextBackgroundColor = ucTextArea.TextBackgroundColor;
        }

        // 20200317 : Gestion d'une valeur par défaut pour le nouveau cadre texte
        private void InitializeNewCadreText()
        {
            // Copies remembered values to both the panel and the new frame, so the two already
            // agree before the two-way bindings attach. A null font or a zero size means nothing
            // has been remembered yet, and the panel's defaults are kept.
            if (_LastTextFont != null)
            {
                ucTextArea.TextFont = _LastTextFont;
                cadreSelectionne.TextFont = _LastTextFont;

            }
            if (_LastTextFontSize != 0)
            {
                ucTextArea.TextFontSize = _LastTextFontSize;
                cadreSelectionne.TextSize = _LastTextFontSize;
            }

            if (_LastTextFontStyle != null)
            {
                ucTextArea.TextFontStyle = _LastTextFontStyle;
                cadreSelectionne.TextStyle = _LastTextFontStyle;

            }
            if (_LastTextFontWeight != null)
            {
                ucTextArea.TextFontWeight = _LastTextFontWeight;
                cadreSelectionne.TextWeight = _LastTextFontWeight;

            }

            // Alignment has no "nothing remembered" value: before the first memorisation the enum
            // default, TextAlignment.Left, is applied.
            ucTextArea.TextAlignment = _LastTextAlignment;
            cadreSelectionne.TextHorizontalAlignment = _LastTextAlignment;

            if (_LastTextColor != null)
            {
                ucTextArea.TextColor = _LastTextColor;
                cadreSelectionne.TextForeground = _LastTextColor;
            }

            if (_LastTextBackgroundColor != null)
            {
                ucTextArea.TextBackgroundColor = _LastTextBackgroundColor;
                cadreSelectionne.TextBackground = _LastTextBackgroundColor;
            }
        }

        /// <summary>
        /// Order matters here. First the previous style is memorised and all bindings are cleared,
        /// so panel edits stop writing to the old frame. Then the panel is filled and bound two-way
        /// to the selected frame. For a frame that is not text, the panel is left unbound.
        /// </summary>
        private void InitializeTextEffect()
        {
            // Récupération du Text effect et suppression des abonnements
            UCEffectTextArea ucTextEffects = ucTextArea;
            MemoriseCadreText();
            BindingOperations.ClearAllBindings(ucTextEffects);
            // Initialisation des effects.
            if (cadreSelectionne.ContentType == UCCadrePageAlbum.CadreType.Text)
            {
                // _FlagNewCadreText is true only while ucPageEffects_AddCadreTexte sets IsSelected
                // on a freshly created text frame. This branch is reached only when that selection
                // synchronously leads here; a new frame then takes the last used style instead of
                // its own defaults.
                if (_FlagNewCadreText == false)
                {
                    ucTextEffects.TextFont = cadreSelectionne.TextFont;
                    ucTextEffects.TextFontSize = cadreSelectionne.TextSize;
                    ucTextEffects.TextFontStyle = cadreSelectionne.TextStyle;
                    ucTextEffects.TextFontWeight = cadreSelectionne.TextWeight;
                    ucTextEffects.TextAlignment = cadreSelectionne.TextHorizontalAlignment;
                    ucTextEffects.TextColor = cadreSelectionne.TextForeground;
                    ucTextEffects.TextBackgroundColor = cadreSelectionne.TextBackground;
                }
                else
                {
                    InitializeNewCadreText();
                }

                // Abonnement aux modifications des effets.
                ucTextEffects.SetBinding(UCEffectTextArea.TextFontProperty, GetBindingCadre("TextFont"));
                // Each binding is two-way, so later changes in the panel update the frame's
                // matching property directly.
                ucTextEffects.SetBinding(UCEffectTextArea.TextFontSizeProperty, GetBindingCadre("TextSize"));
                ucTextEffects.SetBinding(UCEffectTextArea.TextFontStyleProperty, GetBindingCadre("TextStyle"));
                ucTextEffects.SetBinding(UCEffectTextArea.TextFontWeightProperty, GetBindingCadre("TextWeight"));
                ucTextEffects.SetBinding(UCEffectTextArea.TextAlignmentProperty, GetBindingCadre("TextHorizontalAlignment"));
                ucTextEffects.SetBinding(UCEffectTextArea.TextColorProperty, GetBindingCadre("TextForeground"));
                ucTextEffects.SetBinding(UCEffectTextArea.TextBackgroundColorProperty, GetBindingCadre("TextBackground"));
            }
        }

        #endregion Mémorisation - Init - TextEffects

        /// <summary>
        /// Does nothing without a selected frame. Otherwise it refreshes the text panel's bindings
        /// before repositioning, because the position depends on the frame's content type.
        /// </summary>
        public void ShowControlsEffects()
        {
            if (cadreSelectionne == null)
            {
                return;
            }

            InitializeTextEffect();
            UpdateControlsEffectsPosition();
        }

        /// <summary>
        /// Picks which floating panels are visible and where they sit. A text frame gets the text
        /// panel under the bottom-left of its page. An image frame gets the zoom control under the
        /// frame. With no frame, only the image tools stay visible.
        /// </summary>
        public void UpdateControlsEffectsPosition()
        {
            // Adaption des positionnements.
            if (cadreSelectionne == null)
            {
                ucZoom.Visibility = Visibility.Hidden;
                ucTextArea.Visibility = Visibility.Hidden;
                ucToolsImage.Visibility = Visibility.Visible;
            }
            else if (cadreSelectionne.ContentType == UCCadrePageAlbum.CadreType.Text)
            {
                // Maps the bottom-left corner of the page into canvas coordinates; the panel is
                // placed 5 units right of it and 5 units below it.
                UCPageAlbum pgAlbum = GetPageAlbum(cadreSelectionne);
                Point origin = pgAlbum.TranslatePoint(new Point(0, pgAlbum.Height), canvasAlbum);

                Canvas.SetLeft(ucTextArea, origin.X + 5);
                Canvas.SetTop(ucTextArea, origin.Y + 5);
                ucTextArea.Visibility = Visibility.Visible;
                ucZoom.Visibility = Visibility.Hidden;
                ucToolsImage.Visibility = Visibility.Hidden;
            }
            else
            {
                UCPageAlbum pgAlbum = GetPageAlbum(cadreSelectionne);
                // All four corners of the frame rectangle are mapped to canvas coordinates, so a
                // rotated frame is measured by its on-screen bounding box.
                Point origin1 = cadreSelectionne.rectCadre.TranslatePoint(new Point(0, 0), canvasAlbum);
                Point origin2 = cadreSelectionne.rectCadre.TranslatePoint(new Point(cadreSelectionne.LargeurCadre, 0), canvasAlbum);
                Point origin3 = cadreSelectionne.rectCadre.TranslatePoint(new Point(cadreSelectionne.LargeurCadre, cadreSelectionne.HauteurCadre), canvasAlbum);
                Point origin4 = cadreSelectionne.rectCadre.TranslatePoint(new Point(0, cadreSelectionne.HauteurCadre), canvasAlbum);
                double minx = Math.Min(Math.Min(origin1.X, origin2.X), Math.Min(origin4.X, origin3.X));
                double maxx = Math.Max(Math.Max(origin1.X, origin2.X), Math.Max(origin4.X, origin3.X));
                double maxy = Math.Max(Math.Max(origin1.Y, origin2.Y), Math.Max(origin4.Y, origin3.Y));

                // Centres the zoom control horizontally under that box. Example: corners spanning
                // x 100 to 300 with a control 120 wide gives left = 100 + (200 - 120) / 2 = 140,
                // and top = lowest corner + 5.
                Canvas.SetLeft(ucZoom, minx + ((maxx - minx) - ucZoom.ActualWidth) / 2);
                Canvas.SetTop(ucZoom, maxy + 5);
                ucTextArea.Visibility = Visibility.Hidden;
                ucZoom.Visibility = Visibility.Visible;
                ucToolsImage.Visibility = Visibility.Visible;
            }

            if (pgModifiee != null)
            {
                // The UpdateLayout calls make ActualWidth and ActualHeight current before they are
                // used for the placement below.
                pgModifiee.UpdateLayout();
                this.canvasAlbum.UpdateLayout();
                this.ucToolsImage.UpdateLayout();
                this.ucPageEffects.UpdateLayout();

                // Positionnement horizontal.
                Point origin1 = pgModifiee.TranslatePoint(new Point(pgModifiee.Width, pgModifiee.Height), canvasAlbum);
                Point pointToolsImage = this.ucToolsImage.TranslatePoint(new Point(this.ucToolsImage.ActualWidth, 0), this.canvasAlbum);
                // Right-aligns the page panel to the page's bottom-right corner. Example: page
                // right edge at 800 with a panel 200 wide gives x = 595. If the image tools end at
                // 650, x is pushed to 655 so the two panels do not overlap.
                double x = origin1.X - (ucPageEffects.ActualWidth + 5);
                if (ucToolsImage.Visibility == Visibility.Visible)
                {
                    x = Math.Max(x, pointToolsImage.X + 5);
                }
                Canvas.SetLeft(ucPageEffects, x);

                // Positionnement vertical.
                Point pgToolsCadre = this.ucToolsCadre.TranslatePoint(new Point(0, 0), this.canvasAlbum);
                // Centres the page panel vertically on the frame tools. Example: frame tools top
                // 40 and height 60, with a panel 30 high, gives top = 40 + (60 - 30) / 2 = 55.
                Canvas.SetTop(ucPageEffects, pgToolsCadre.Y + (ucToolsCadre.ActualHeight - ucPageEffects.ActualHeight) / 2);
            }

        }

        #region "Implémentation IMenuHandler"

        /// <summary>
        /// The explicit IMenuHandler implementation; it reports a handler only after Window_Loaded
        /// has created one.
        /// </summary>
        bool IMenuHandler.HasSpecificMenuHandler() { return (_menuHandler != null); }

        MenuHandler IMenuHandler.GetSpecificMenuHandler() { return _menuHandler; }
        #endregion "Implémentation IMenuHandler"

        /// <summary>
        /// Writes each frame's on-screen state back into its CadreAlbumData before the order is
        /// saved. Frames that are not empty are written and inserted into the page's data list.
        /// Empty frames are taken out of that list. PageModifiee must be set.
        /// </summary>
        private void RefreshCommandeAlbumPageEtCadres()
        {
            UCPageAlbum pageAlbum = PageModifiee as UCPageAlbum;
            PageAlbumData pageAlbumData = null;
            if (pageAlbum.PageData != null)
            {
                pageAlbumData = pageAlbum.PageData;
                if (pageAlbumData.CadresPageAlbum == null)
                {
                    pageAlbumData.CadresPageAlbum = new List<CadreAlbumData>();
                }
            }
            else
            {
                pageAlbumData = new PageAlbumData();
                pageAlbumData.CadresPageAlbum = new List<CadreAlbumData>();
            }
            if (pageAlbum.Cadres != null && pageAlbum.Cadres.Count > 0)
            {
                // i counts only frames that are not empty, so an insert position matches a frame's
                // rank among them. Example: frames [A empty, B, C] with an empty list give B at 0
                // and C at 1; A is removed if it was present.
                int i = 0;
                foreach (UCCadrePageAlbum ucCadre in pageAlbum.Cadres)
                {
                    CadreAlbumData cadreAlbumData = ucCadre.CadreData;
                    if (ucCadre.IsEmpty == false)
                    {
                        cadreAlbumData.X = ucCadre.PosXCadre;
                        cadreAlbumData.Y = ucCadre.PosYCadre;
                        cadreAlbumData.Largeur = ucCadre.LargeurCadre;
                        cadreAlbumData.Hauteur = ucCadre.HauteurCadre;
                        cadreAlbumData.AngleRotation = ucCadre.AngleRotationCadre;

                        cadreAlbumData.LisereVisibility = ucCadre.LisereVisibility;
                        cadreAlbumData.Couleur_Lisere = ucCadre.CouleurLisere;
                        cadreAlbumData.LargeurLisere = ucCadre.EpaisseurLisere;
                        // The border colour is stored twice, once as a Color value and once as its
                        // hex string form.
                        cadreAlbumData.CouleurLisere = AlbumHelper.ColorToHexString(ucCadre.CouleurLisere);

                        if (ucCadre.ContentType == UCCadrePageAlbum.CadreType.Image)
                        {
                            cadreAlbumData.ContentType = CadreAlbumData.CadreType.Image;
                            cadreAlbumData.ImageFileLocation = ucCadre.ImageSource.Path;

                            cadreAlbumData.ImageFileEffects = ucCadre.ImageSource.ImageMorphee.ListeEffetsString;
                            cadreAlbumData.ViewBox = ucCadre.ViewBox;
                            cadreAlbumData.AngleRotationImage = ucCadre.AngleRotationImage;
                            if (ucCadre.ImageSource != null)
                            {
                                // Position of the image in the order's selected-image list;
                                // IndexOf gives -1 when the image is not in that list.
                                cadreAlbumData.ImageFileIndex = CommandeAlbumData.ImagesSelectionnees.IndexOf(ucCadre.ImageSource);
                            }
                            else
                            {
                                cadreAlbumData.ImageFileIndex = -1;
                            }
                        }
                        if (ucCadre.ContentType == UCCadrePageAlbum.CadreType.Text)
                        {
                            cadreAlbumData.ContentType = CadreAlbumData.CadreType.Text;
                            cadreAlbumData.ZoneTexte = true;
                            cadreAlbumData.TextText = ucCadre.TextCurrentText;
                            cadreAlbumData.TextFont = ucCadre.TextFont;
                            cadreAlbumData.TextSize = ucCadre.TextSize;
                            cadreAlbumData.TextStyle = ucCadre.TextStyle;
                            cadreAlbumData.TextWeight = ucCadre.TextWeight;
                            cadreAlbumData.TextHorizontalAlignment = ucCadre.TextHorizontalAlignment;
                            cadreAlbumData.TextForeground = ucCadre.TextForeground;
                            cadreAlbumData.TextBackground = ucCadre.TextBackground;
                        }

                        // Mise à jour de l'image en cadre
                        if (ucCadre.ImageSource != null)
                        {
                            // Copies the frame's pixel viewbox, zoom, rotation and scale onto the
                            // ImageFile, so the image object carries its framing along with the
                            // frame data.
                            ucCadre.ImageSource.ViewBox = ucCadre.ViewBoxPixel;
                            ucCadre.ImageSource.Zoom = ucCadre.ActualZoom;
                            ucCadre.ImageSource.AngleRotation = ucCadre.AngleRotationImage;
                            ucCadre.ImageSource.Scale = ucCadre.ScaleImage;
                        }

                        // The Contains check keeps a data object from being added twice; entries
                        // already present keep their current position.
                        if (!pageAlbumData.CadresPageAlbum.Contains(cadreAlbumData))
                        {
                            pageAlbumData.CadresPageAlbum.Insert(i, cadreAlbumData);
                        }
                        i += 1;
                    }
                    else
                    {
                        if (pageAlbumData.CadresPageAlbum.Contains(cadreAlbumData))
                        {
                            pageAlbumData.CadresPageAlbum.Remove(cadreAlbumData);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Chargement du composant.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Gestion du logo / redirect.
            if (App.MODE == ParamHelper.ApplicationTarget.BORNE)
            {
                // In the BORNE target the logo and header are hidden, the banner row shrinks to 5
                // and the border turns dark blue. In the other targets the redirect control is
                // hidden instead and the logo is loaded.
                imgLogo.Visibility = Visibility.Hidden;
                Header.Visibility = Visibility.Hidden;
                rowBandeau.Height = new GridLength(5);
                recBordure.Stroke = System.Windows.Media.Brushes.DarkBlue;
                recBordure.StrokeThickness = 3;
            }
            else
            {
                redirectcontrol.Visibility = Visibility.Hidden;
                App.ExeLogoLoad(imgLogo);
            }

            // Everything below assumes a CommandeContext data context with at least one selected
            // image; the first image is passed when the previews are built.
            CommandeContext commandeAlbumData = this.DataContext as CommandeContext;

            AlbumHelper.ChargerImages();
            selectedImages = new ObservableCollection<ImageFile>();
            apercuPagesAlbums = new ObservableCollection<System.Windows.Controls.UserControl>();
            // The order is filled for the first-photo layout before the preview pages are built
            // from it.
            commandeAlbumData.FillAlbumFirstPhoto();
            apercuPagesAlbums = AlbumHelper.CreateAlbumPagesSelectionFirstPhoto(commandeAlbumData, ((global::Zenrotix.TelriTia.ServiceClient.Service.AlbumZenrotix)(commandeAlbumData.ProduitSelectionne)).LargeurPage, ((global::Zenrotix.TelriTia.ServiceClient.Service.AlbumZenrotix)(commandeAlbumData.ProduitSelectionne)).HauteurPage, App.ENVIRONNEMENT.Photographe.MargeSecu, commandeAlbumData.ImagesSelectionnees[0]);

            // First-photo mode edits preview page 2 and lists every selected image. Cover mode
            // edits page 0, gives an empty cover one image frame, and lists each image only once.
            if (((global::Zenrotix.TelriTia.ServiceClient.Service.AlbumZenrotix)(commandeAlbumData.ProduitSelectionne)).PhotoEn1erePage)
            {
                // Si on fait la première photo, la modification se fait sur la première page
                // et on applique les images sélectionnées.
                pgModifiee = apercuPagesAlbums[2] as UCPageAlbum;
                // Registering happens before the frame is selected, so any selection event the
                // page raises already reaches ucPage_SelectionChanged.
                pageEventRegister(pgModifiee);
                // Sélectionner le cadre
                pgModifiee.Cadres[0].IsSelected = true;
                // Also assigned directly, so the current frame does not depend on whether the
                // selection raised an event.
                cadreSelectionne = pgModifiee.Cadres[0];

                foreach (ImageFile img in commandeAlbumData.ImagesSelectionnees)
                {
                    selectedImages.Add(img);
                }
            }
            else
            {
                // Si on fait la couverture, la modification se fait sur la page externe.
                pgModifiee = apercuPagesAlbums[0] as UCPageAlbum;
                pageEventRegister(pgModifiee);
                // 20200214 : si c'est une couverture vide, on ajoute un cadre image
                if (pgModifiee.Cadres.Count == 0)
                {
                    pgModifiee.AddEmptyCadre();
                }

                if (pgModifiee.Cadres.Count > 0)
                {
                    // Sélectionner le cadre
                    pgModifiee.Cadres[0].IsSelected = true;
                    cadreSelectionne = pgModifiee.Cadres[0];
                }

                foreach (ImageFile img in commandeAlbumData.ImagesSelectionnees)
                {
                    if (!selectedImages.Contains(img))
                    {
                        selectedImages.Add(img);
                    }
                }
            }

            // Layout is brought up to date first, so the adorner is placed on current positions.
            myBook.UpdateLayout();

            pgModifiee.UpdateLayout();
            UserControlPagePointer.showAdornerLayer(this.pgModifiee, cadreSelectionne);
            // After a sheet change, this handler deselects a frame that is no longer on a visible
            // page.
            myBook.CurrentSheetIndexChanged += new RoutedEventHandler(myBook_CurrentSheetIndexChanged);

            // Initialiser binding de la liste a droite avec le resources XMAL
            {
                ObjectDataProvider imagesSelectionneesList = this.FindResource("imagesSelectionneesList") as ObjectDataProvider;
                // The list is bound through the ObjectDataProvider resource; setting
                // ObjectInstance hands it the page's own collection.
                imagesSelectionneesList.ObjectInstance = selectedImages;

                lstView.ItemContainerStyle = null; //force le refresh du style de la listView (qui est déclenché une seule fois pendant le chargement de la data... trop tot...) dans le cas d'un acces ulterieur.

                // Taille du composant aperçu.
                sldTaille.Value = commandeAlbumData.TailleApercus;

                // Preselects the order's previous first-page image if it is still listed, and the
                // first image otherwise. The selection handler is then called directly, with null
                // arguments it never reads, so that image goes into the selected frame.
                if (((global::Zenrotix.TelriTia.ServiceClient.Service.AlbumZenrotix)(commandeAlbumData.ProduitSelectionne)).PhotoEn1erePage)
                {
                    if (commandeAlbumData.ImagePremierePage != null && selectedImages.Contains(commandeAlbumData.ImagePremierePage))
                    {
                        lstView.SelectedItem = commandeAlbumData.ImagePremierePage;
                    }
                    else
                    {
                        lstView.SelectedItem = selectedImages[0];
                    }
                    lstView_SelectionChanged(null, null);
                }
                ObjectDataProvider pagesAlbum = this.FindResource("pagesAlbum") as ObjectDataProvider;
                pagesAlbum.ObjectInstance = apercuPagesAlbums;

                if (((global::Zenrotix.TelriTia.ServiceClient.Service.AlbumZenrotix)(commandeAlbumData.ProduitSelectionne)).PhotoEn1erePage)
                {
                    // Sheet n shows preview pages 2n-1 and 2n. Sheet 1 therefore shows pages 1 and
                    // 2, including the edited page 2. Sheet 0 shows only page 0, so cover mode
                    // hides the page navigation to keep the cover in view.
                    myBook.CurrentSheetIndex = 1;
                }
                else
                {
                    myBook.CurrentSheetIndex = 0;
                    BtnPreviousPage.Visibility = Visibility.Hidden;
                    BtnPreviousPage.IsEnabled = false;
                    BtnNextPage.Visibility = Visibility.Hidden;
                    BtnNextPage.IsEnabled = false;
                }

                // Translation and preview sizing run after both providers have their data, so the
                // labels and the list containers exist.
                Translate();
                SetPreviewSize(sldTaille.Value);

                // si on est en mode premiere photo, on désactive la suppression de cadre
                if (((global::Zenrotix.TelriTia.ServiceClient.Service.AlbumZenrotix)(commandeAlbumData.ProduitSelectionne)).PhotoEn1erePage)
                {
                    ucToolsCadre.SuppressionCadrePossible = false;
                }
                else
                {
                    ucToolsCadre.SuppressionCadrePossible = true;
                }

                // Toolbar events are hooked only after all the initial state above is in place.
                InitEvents();

                if (cadreSelectionne != null)
                {
                    // Force la mise à jour graphique du panneau 
                    cadreSelectionne.UpdateLayout();
                }

                // Recomputes the image-effect availability and the four frame-tool flags from the
                // current frame. After this call, deletion availability depends on IsCadreFixed.
                UpdateUserControlEffects();
                UpdateControlsEffectsPosition();
                // The menu handler is created last, so IMenuHandler reports no specific handler
                // until loading has completed.
                this._menuHandler = new MenuHandler();
                _menuHandler.Home = new MenuHandler.MenuItemHandler(HomeHandler);
                _menuHandler.Closing = new MenuHandler.WindowClosingHandler(WindowClosing);
                // Reset because the direct call to lstView_SelectionChanged above sets the flag
                // during setup.
                _modifications = false;
            }
        }

        /// <summary>
        /// Initialisation de la fenêtre.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pageSelectionImagePhotoPremierePage_Initialized(object sender, EventArgs e)
        {
        }

        private void sldTaille_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The slider can fire while the XAML is still loading, before lstView has been
            // assigned.
            if (lstView != null)
            {
                SetPreviewSize(e.NewValue);
            }
        }

        #region Gestion des événements.

        private void InitEvents()
        {
            // ClearEvents mirrors this list, so each += added to an overload here needs a matching
            // -= there.
            InitEvents(this.ucPageEffects);
            InitEvents(this.ucToolsCadre);
            InitEvents(this.ucToolsImage);
            InitEvents(this.ucZoom);
        }

        private void InitEvents(UCCadreEffects ucCadreEffects)
        {
            if (ucCadreEffects == null)
            {
                return;
            }

            // Each handler is wrapped in a new delegate. The later -= with another new delegate
            // still works, because delegates compare equal by target and method.
            ucCadreEffects.PushToBackground += new System.Windows.RoutedEventHandler(ucTools_Background);
            ucCadreEffects.PushToForeground += new System.Windows.RoutedEventHandler(ucTools_Foreground);
            ucCadreEffects.RotateCadreLeft += new System.Windows.RoutedEventHandler(ucTools_RotateCadreLeft);
            ucCadreEffects.RotateCadreRight += new System.Windows.RoutedEventHandler(ucTools_RotateCadreRight);
            ucCadreEffects.RotateCadreLeft90 += new System.Windows.RoutedEventHandler(ucTools_RotateCadreLeft90);
            ucCadreEffects.RotateCadreRight90 += new System.Windows.RoutedEventHandler(ucTools_RotateCadreRight90);
            ucCadreEffects.StartRotateCadre += new System.Windows.RoutedEventHandler(ucTools_StartRotateCadre);
            ucCadreEffects.EndRotateCadre += new System.Windows.RoutedEventHandler(ucTools_EndRotateCadre);
            ucCadreEffects.CancelEffetCadre += new System.Windows.RoutedEventHandler(ucTools_CancelEffetCadre);
            ucCadreEffects.DeleteCadre += new System.Windows.RoutedEventHandler(ucTools_DeleteCadre);
        }

        private void InitEvents(UCImageEffects ucImageEffects)
        {
            if (ucImageEffects == null)
            {
                return;
            }
            // The lightness control is hidden on this page.
            ucImageEffects.LightnessVisible = false;
            ucImageEffects.RotationDone += new System.Windows.RoutedEventHandler(ucTools_RotationDone);
            ucImageEffects.RotateImageLeft90 += new System.Windows.RoutedEventHandler(this.ucTools_RotateImageLeft90);
            ucImageEffects.RotateImageRight90 += new System.Windows.RoutedEventHandler(this.ucTools_RotateImageRight90);
            ucImageEffects.RotateImageLeft += new System.Windows.RoutedEventHandler(this.ucTools_RotateImageLeft);
            ucImageEffects.RotateImageRight += new System.Windows.RoutedEventHandler(this.ucTools_RotateImageRight);
            ucImageEffects.NoirEtBlanc += new System.Windows.RoutedEventHandler(this.ucTools_NoirEtBlanc);
            ucImageEffects.Sepia += new System.Windows.RoutedEventHandler(this.ucTools_Sepia);
            ucImageEffects.CancelEffetImage += new System.Windows.RoutedEventHandler(this.ucTools_CancelEffetImage);
            ucImageEffects.DeleteImage += new System.Windows.RoutedEventHandler(this.ucTools_DeleteImage);
        }

        private void InitEvents(UCPageAlbumEffects ucPageEffects)
        {
            if (ucPageEffects == null)
            {
                return;
            }

            ucPageEffects.AddCadreImage += new RoutedEventHandler(ucPageEffects_AddCadreImage);
            ucPageEffects.AddCadreTexte += new RoutedEventHandler(ucPageEffects_AddCadreTexte);
        }

        private void InitEvents(UserControlZoomEtPositionCadre ucZoom)
        {
            if (ucZoom == null)
            {
                return;
            }

            ucZoom.ZoomChanged += new System.Windows.RoutedPropertyChangedEventHandler<double>(ZoomChanged);
        }

        private void UpdateUserControlEffects()
        {
            if (cadreSelectionne != null && cadreSelectionne.ImageSource != null)
            {
                // Image effects are offered only when the selected frame actually holds an image;
                // the effect panel is given that image's ToolMorph.
                ucToolsImage.SetEffectsPossible(true, cadreSelectionne.ImageSource.ImageMorphee);
            }
            else
            {
                ucToolsImage.SetEffectsPossible(false, null);
            }

            ucToolsCadre.ForegroundPossible = (cadreSelectionne != null);
            // Undo for frame operations is offered only when the frame's history has entries.
            // Rotation and deletion are offered only for frames that are not fixed.
            ucToolsCadre.AnnulerEffetCadrePossible = (cadreSelectionne != null && !cadreSelectionne.HistoriqueEstVide);
            ucToolsCadre.RotationCadrePossible = (cadreSelectionne != null && cadreSelectionne.IsCadreFixed == false);
            ucToolsCadre.SuppressionCadrePossible = (cadreSelectionne != null && cadreSelectionne.IsCadreFixed == false);
        }

        private void ClearEvents()
        {
            // Désabonnement des évenement.
            if (apercuPagesAlbums != null)
            {
                // Unregisters every preview page, not just the edited one. Removing a handler that
                // was never added is a no-op, so pages that were never registered are unaffected.
                foreach (object page in apercuPagesAlbums)
                {
                    if (page is UCPageAlbum)
                    {
                        pageEventUnregister(page as UCPageAlbum);
                    }
                }
            }

            ClearEvents(this.ucPageEffects);
            ClearEvents(this.ucToolsCadre);
            ClearEvents(this.ucToolsImage);
            ClearEvents(this.ucZoom);
        }

        private void ClearEvents(UCCadreEffects ucCadreEffects)
        {
            if (ucCadreEffects == null)
            {
                return;
            }

            // Detaches exactly the ten handlers that InitEvents attached to this panel.
            ucCadreEffects.PushToBackground -= new System.Windows.RoutedEventHandler(ucTools_Background);
            ucCadreEffects.PushToForeground -= new System.Windows.RoutedEventHandler(ucTools_Foreground);
            ucCadreEffects.RotateCadreLeft -= new System.Windows.RoutedEventHandler(ucTools_RotateCadreLeft);
            ucCadreEffects.RotateCadreRight -= new System.Windows.RoutedEventHandler(ucTools_RotateCadreRight);
            ucCadreEffects.RotateCadreLeft90 -= new System.Windows.RoutedEventHandler(ucTools_RotateCadreLeft90);
            ucCadreEffects.RotateCadreRight90 -= new System.Windows.RoutedEventHandler(ucTools_RotateCadreRight90);
            ucCadreEffects.StartRotateCadre -= new System.Windows.RoutedEventHandler(ucTools_StartRotateCadre);
            ucCadreEffects.EndRotateCadre -= new System.Windows.RoutedEventHandler(ucTools_EndRotateCadre);
            ucCadreEffects.CancelEffetCadre -= new System.Windows.RoutedEventHandler(ucTools_CancelEffetCadre);
            ucCadreEffects.DeleteCadre -= new System.Windows.RoutedEventHandler(ucTools_DeleteCadre);
        }

        private void ClearEvents(UCImageEffects ucImageEffects)
        {
            if (ucImageEffects == null)
            {
                return;
            }
            ucImageEffects.RotationDone -= new System.Windows.RoutedEventHandler(ucTools_RotationDone);
            ucImageEffects.RotateImageLeft90 -= new System.Windows.RoutedEventHandler(ucTools_RotateImageLeft90);
            ucImageEffects.RotateImageRight90 -= new System.Windows.RoutedEventHandler(ucTools_RotateImageRight90);
            ucImageEffects.RotateImageLeft -= new System.Windows.RoutedEventHandler(ucTools_RotateImageLeft);
            ucImageEffects.RotateImageRight -= new System.Windows.RoutedEventHandler(ucTools_RotateImageRight);
            ucImageEffects.NoirEtBlanc -= new System.Windows.RoutedEventHandler(ucTools_NoirEtBlanc);
            ucImageEffects.Sepia -= new System.Windows.RoutedEventHandler(ucTools_Sepia);
            ucImageEffects.CancelEffetImage -= new System.Windows.RoutedEventHandler(ucTools_CancelEffetImage);
            ucImageEffects.DeleteImage -= new System.Windows.RoutedEventHandler(ucTools_DeleteImage);
        }

        private void ClearEvents(UCPageAlbumEffects ucPageEffects)
        {
            if (ucPageEffects == null)
            {
                return;
            }

            ucPageEffects.AddCadreImage -= new RoutedEventHandler(ucPageEffects_AddCadreImage);
            ucPageEffects.AddCadreTexte -= new RoutedEventHandler(ucPageEffects_AddCadreTexte);
        }

        private void ClearEvents(UserControlZoomEtPositionCadre ucZoom)
        {
            if (ucZoom == null)
            {
                return;
            }

            ucZoom.ZoomChanged -= new System.Windows.RoutedPropertyChangedEventHandler<double>(ZoomChanged);
        }

        #endregion Gestion des événements.

        /// <summary>
        /// Modification de la taille de l'aperçu.
        /// </summary>
        /// <param name="size"></param>
        private void SetPreviewSize(double size)
        {
            // Only containers that have been realised are touched; null containers from
            // virtualisation are skipped. A container not yet loaded gets a Loaded hook, which
            // reads the slider later. Any exception is swallowed, which leaves the sizes as they
            // were.
            try
            {
                if (lstView != null)
                {
                    if (lstView.ItemTemplate != null)
                    {
                        for (int i = 0; i < lstView.Items.Count; i++)
                        {
                            ListViewItem lvi = (ListViewItem)this.lstView.ItemContainerGenerator.ContainerFromIndex(i);
                            if (lvi == null)
                                continue;
                            if (lvi.IsLoaded == false)
                            {
                                lvi.Loaded += new System.Windows.RoutedEventHandler(lvi_Loaded);
                            }
                            else
                            {
                                // The container is already loaded, so a pending Loaded hook is
                                // removed and the sizes are applied now.
                                lvi.Loaded -= new System.Windows.RoutedEventHandler(lvi_Loaded);
                                ContentPresenter cp = WpfUtil.FindVisualChild<ContentPresenter>(lvi);
                                DataTemplate myDataTempl = cp.ContentTemplate;

                                // The row, column and image are named parts of the item template,
                                // looked up in the instance that the ContentPresenter holds.
                                RowDefinition row1 = (RowDefinition)myDataTempl.FindName("row1", cp);
                                row1.MaxHeight = size;
                                ColumnDefinition column1 = (ColumnDefinition)myDataTempl.FindName("column1", cp);
                                column1.MaxWidth = size;
                                Image imgImg = (Image)myDataTempl.FindName("imgImg", cp);
                                imgImg.MaxWidth = size;
                                imgImg.MaxHeight = size;
                            }
                        }
                    }
                }
            }
            catch { }
        }

        private void lvi_Loaded(object sender, RoutedEventArgs e)
        {
            // Applies the same limits as SetPreviewSize, but from the slider's current value,
            // since the size may have changed while the container was loading.
            ListViewItem lvi = sender as ListViewItem;
            if (lvi != null)
            {
                ContentPresenter cp = WpfUtil.FindVisualChild<ContentPresenter>(lvi);
                DataTemplate myDataTempl = cp.ContentTemplate;

                RowDefinition row1 = (RowDefinition)myDataTempl.FindName("row1", cp);
                row1.MaxHeight = sldTaille.Value;
                ColumnDefinition column1 = (ColumnDefinition)myDataTempl.FindName("column1", cp);
                column1.MaxWidth = sldTaille.Value;
                Image imgImg = (Image)myDataTempl.FindName("imgImg", cp);
                imgImg.MaxWidth = sldTaille.Value;
                imgImg.MaxHeight = sldTaille.Value;
            }
        }

        /// <summary>
        /// Supprimer l'image du cadre prend le pas sur l'effet "Supprimer l'image" dans changeable.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ucTools_DeleteImage(object sender, RoutedEventArgs e)
        {
            // Only image frames have an image to remove; in all other cases nothing happens.
            if (cadreSelectionne == null ||
                cadreSelectionne.ContentType != UCCadrePageAlbum.CadreType.Image)
            {
                return;
            }

            ImageFile selectedImage = this.lstView.SelectedItem as ImageFile;

            // The binding is cleared first, so the placeholder is not tied to the old image's
            // ImageTraitee.
            BindingOperations.ClearBinding(cadreSelectionne, UCCadrePageAlbum.ImageCadreProperty);
            cadreSelectionne.ImageCadre = ImageFile.LoadingInProgress;

            cadreSelectionne.ImageSource = null;

            BindingOperations.ClearBinding(ucZoom.sldZoom, Slider.MinimumProperty);
            BindingOperations.ClearBinding(ucZoom.sldZoom, Slider.MaximumProperty);

            // The list item is disposed, not just the frame's reference, and it is then removed
            // from the page's list below.
            if (selectedImage != null)
            {
                selectedImage.Dispose();
            }

            // Moves the list selection to a neighbour before removal. Example: index 3 selects
            // item 2, and index 0 with 4 items selects item 1. The selection change makes
            // lstView_SelectionChanged put that neighbour into the frame. With a single item, the
            // selection is left as is.
            if (lstView.SelectedIndex > 0)
            {
                lstView.SelectedItem = selectedImages[lstView.SelectedIndex - 1];
            }
            else if (lstView.SelectedIndex + 1 < selectedImages.Count)
            {
                lstView.SelectedItem = selectedImages[lstView.SelectedIndex + 1];
            }
            selectedImages.Remove(selectedImage);

            _modifications = true;
        }

        /// <summary>
        /// Rotation pas géré.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ucTools_RotationDone(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Keeps the CadreChanged subscriptions in step with Add and Remove. Move, which the
        /// foreground and background actions use, keeps the same frames, so no change is needed for
        /// it.
        /// </summary>
        private void ucPage_CadresCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Abonnements.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (object cadre in e.NewItems)
                {
                    UCCadrePageAlbum ucCadre = cadre as UCCadrePageAlbum;
                    if (ucCadre != null)
                    {
                        ucCadre.CadreChanged += new RoutedEventHandler(cadre_CadreChanged);
                    }
                }
            }

            // Désabonnement.
            if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                foreach (object cadre in e.OldItems)
                {
                    UCCadrePageAlbum ucCadre = cadre as UCCadrePageAlbum;
                    if (ucCadre != null)
                    {
                        ucCadre.CadreChanged -= new RoutedEventHandler(cadre_CadreChanged);
                    }
                }
            }
        }

        /// <summary>
        /// Mettre à jour le slider de zoom sur le changement d'image et d'incrustation du cadre.
        /// </summary>
        /// <remarks>
        /// On passe par là a chaque démarage de glissé d'image.
        /// </remarks>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cadre_CadreChanged(object sender, RoutedEventArgs e)
        {
            // Les cadres ne sont pas réallignés sur leur bords pendant les
            //  modifications via IsMoveOrResizeContainerInProcess (boolean)
            //  Ce qui signifie que l'on passe pas par la avec le padding... :
            if (cadreSelectionne == null || cadreSelectionne.IsMoveOrResizeContainerInProcess == true)
            {
                UpdateControlsEffectsPosition();
                return;
            }

            // Copies the frame's zoom into the slider; this is the reverse direction of
            // ZoomChanged.
            ucZoom.sldZoom.Value = cadreSelectionne.ActualZoom;
            ShowControlsEffects();
        }

        private void myBook_CurrentSheetIndexChanged(object sender, RoutedEventArgs e)
        {
            if (cadreSelectionne != null && cadreSelectionne.IsSelected == true)
            {
                // Visible page indices for the current sheet. Example: sheet 2 shows pages 3 and
                // 4, while sheet 0 gives -1 and 0, and -1 is skipped by the bounds check.
                int idxLeft = myBook.CurrentSheetIndex * 2 - 1;
                int idxRight = myBook.CurrentSheetIndex * 2;

                UCPageAlbum pageLeft = null;
                UCPageAlbum pageRight = null;
                if (idxLeft >= 0 && idxLeft < this.apercuPagesAlbums.Count)
                {
                    pageLeft = apercuPagesAlbums[idxLeft] as UCPageAlbum;
                }
                if (idxRight >= 0 && idxRight < this.apercuPagesAlbums.Count)
                {
                    pageRight = apercuPagesAlbums[idxRight] as UCPageAlbum;
                }

                if (pageLeft != null && pageLeft.Cadres != null && pageLeft.Cadres.Contains(cadreSelectionne))
                {
                    return;
                }
                if (pageRight != null && pageRight.Cadres != null && pageRight.Cadres.Contains(cadreSelectionne))
                {
                    return;
                }

                // The frame is only deselected; cadreSelectionne still refers to it.
                cadreSelectionne.IsSelected = false;
            }
        }

        private void ucPage_SelectionChanged(object sender, RoutedEventArgs e)
        {
            UCPageAlbum page = sender as UCPageAlbum;

            // In the BORNE target, every selection change first hides the on-screen keyboard.
            if (App.MODE == ParamHelper.ApplicationTarget.BORNE)
            {
                // si le clavier est visible on le cache
                if (ucClavierGauche.IsVisible)
                {
                    ucClavierGauche.HideClavier();
                }
            }
            // An empty selection on the page that holds the current frame clears the current
            // frame. An empty selection on another page leaves it alone.
            if (page != null && page.Selection.Count == 0)
            {
                if (cadreSelectionne != null && page.Cadres.Contains(cadreSelectionne))
                {
                    cadreSelectionne = null;
                    UpdateUserControlEffects();
                    UpdateControlsEffectsPosition();
                }
            }
            // A single selection becomes the current frame, and the previous frame is deselected
            // if it differs. A selection of more than one frame is ignored.
            if (page != null && page.Selection.Count == 1)
            {
                if (cadreSelectionne != null
                    && cadreSelectionne.IsSelected
                    && cadreSelectionne != page.Selection[0])
                {
                    cadreSelectionne.IsSelected = false;
                }
                cadreSelectionne = page.Selection[0];


                if (App.MODE == ParamHelper.ApplicationTarget.BORNE)
                {
                    if (cadreSelectionne.CadreData.ContentType == CadreAlbumData.CadreType.Text)
                    {
                        // In the BORNE target, selecting a text frame opens the alphanumeric
                        // keyboard on that frame's txt element.
                        ucClavierGauche.GetClavier(VirtualKeyBoard.CLEF_CLAVIER.ALPHANUMERIQUE, cadreSelectionne.txt);
                    }
                }
                UpdateUserControlEffects();
                ShowControlsEffects();

            }
        }

        private UCPageAlbum GetPageAlbum(UCCadrePageAlbum cadre)
        {
            // Linear search over the previews; it returns null when no page holds the frame, and
            // callers use the result without checking it.
            foreach (UserControl uci in apercuPagesAlbums)
            {
                if (uci is UCPageAlbum)
                {
                    UCPageAlbum pg = uci as UCPageAlbum;
                    if (pg.Cadres.Contains(cadre))
                    {
                        return pg;
                    }
                }
            }
            return null;
        }

        private void ucTools_StartRotateCadre(object sender, RoutedEventArgs e)
        {
            if (cadreSelectionne != null && cadreSelectionne.IsCadreFixed == false)
            {
                // Opens a rotation step; ucTools_EndRotateCadre closes it and refreshes the undo
                // flag.
                cadreSelectionne.StartRotateCadre();
            }
        }

        private void ucTools_EndRotateCadre(object sender, RoutedEventArgs e)
        {
            if (cadreSelectionne != null && cadreSelectionne.IsCadreFixed == false)
            {
                cadreSelectionne.EndRotateCadre();

                ucToolsCadre.AnnulerEffetCadrePossible = !cadreSelectionne.HistoriqueEstVide;
            }
        }

        private void ucTools_RotateCadreLeft90(object sender, RoutedEventArgs e)
        {
            if (cadreSelectionne != null && cadreSelectionne.IsCadreFixed == false)
            {
                // The 90-degree turn is wrapped in the same start and end calls as a dragged
                // rotation. C# % keeps the sign: 30 becomes -60, and -300 becomes -390 % 360 =
                // -30.
                cadreSelectionne.StartRotateCadre();
                cadreSelectionne.Rotate_Container((cadreSelectionne.AngleRotationCadre - 90) % 360);
                cadreSelectionne.EndRotateCadre();

                ucToolsCadre.AnnulerEffetCadrePossible = !cadreSelectionne.HistoriqueEstVide;
            }
        }

        private void ucTools_RotateCadreRight90(object sender, RoutedEventArgs e)
        {
            if (cadreSelectionne != null && cadreSelectionne.IsCadreFixed == false)
            {
                cadreSelectionne.StartRotateCadre();
                // Example: 300 + 90 = 390, and 390 % 360 = 30.
                cadreSelectionne.Rotate_Container((cadreSelectionne.AngleRotationCadre + 90) % 360);
                cadreSelectionne.EndRotateCadre();

                ucToolsCadre.AnnulerEffetCadrePossible = !cadreSelectionne.HistoriqueEstVide;
            }
        }

        private void ucTools_RotateCadreLeft(object sender, RoutedEventArgs e)
        {
            if (cadreSelectionne != null && cadreSelectionne.IsCadreFixed == false)
            {
                // One-degree steps are applied directly, without the start and end calls.
                cadreSelectionne.Rotate_Container((cadreSelectionne.AngleRotationCadre - 1) % 360);
            }
        }

        private void ucTools_RotateCadreRight(object sender, RoutedEventArgs e)
        {
            if (cadreSelectionne != null && cadreSelectionne.IsCadreFixed == false)
            {
                cadreSelectionne.Rotate_Container((cadreSelectionne.AngleRotationCadre + 1) % 360);

                ucToolsCadre.AnnulerEffetCadrePossible = !cadreSelectionne.HistoriqueEstVide;
            }
        }

        private void ucTools_CancelEffetCadre(object sender, RoutedEventArgs e)
        {
            if (cadreSelectionne != null && cadreSelectionne.IsCadreFixed == false)
            {
                // Reverts the frame's last recorded operation; undo stays available while history
                // remains.
                cadreSelectionne.AnnulerDerniereOperation();

                ucToolsCadre.AnnulerEffetCadrePossible = !cadreSelectionne.HistoriqueEstVide;
            }
        }

        /// <summary>
        /// Supprimer le cadre actif.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ucTools_DeleteCadre(object sender, RoutedEventArgs e)
        {
            if (cadreSelectionne == null || cadreSelectionne.IsCadreFixed == true)
            {
                return;
            }

            UCCadrePageAlbum ucCadre = cadreSelectionne;
            UCPageAlbum pageDest = GetPageAlbum(ucCadre);
            // Nothing changes unless the user confirms the deletion.
            MessageBoxResult res = MessageBox.Show(App.TRANSLATOR.GetTranslation("App.Message.InfoConfirmationSuppressionCadre"),
                App.TRANSLATOR.GetTranslation("App.Message.TitreConfirmationSuppressionCadre"), MessageBoxButton.YesNo, MessageBoxImage.Question);

            if (res == MessageBoxResult.No)
            {
                return;
            }

            // Supprimer la référence en CadresPageAlbum.
            if (pageDest.DataContext is PageAlbumData && ucCadre.DataContext is CadreAlbumData)
            {
                PageAlbumData pgAlbumData = pageDest.DataContext as PageAlbumData;
                CadreAlbumData cadreData = ucCadre.DataContext as CadreAlbumData;
                CommandeAlbumData.RemoveCadreImage(pgAlbumData, cadreData, ucCadre.ImageSource);
            }

            if (ucCadre.IsSelected)
            {
                ucCadre.IsSelected = false;

            }
            // The frame is removed from the edited page. The collection's Remove notification then
            // detaches its CadreChanged handler.
            PageModifiee.Cadres.Remove(ucCadre);

            _modifications = true;
        }

        private void ucTools_RotateImageLeft(object sender, RoutedEventArgs e)
        {
            if (cadreSelectionne != null)
            {
                // Rotates the image inside the frame by one degree; % keeps negative angles, so 0
                // becomes -1.
                this.cadreSelectionne.AngleRotationImage = (cadreSelectionne.AngleRotationImage - 1) % 360;
            }
        }

        private void ucTools_RotateImageRight(object sender, RoutedEventArgs e)
        {
            if (cadreSelectionne != null)
            {
                this.cadreSelectionne.AngleRotationImage = (cadreSelectionne.AngleRotationImage + 1) % 360;
            }
        }

        private void ucTools_Background(object sender, RoutedEventArgs e)
        {
            if (cadreSelectionne != null)
            {
                UCPageAlbum pg = this.GetPageAlbum(cadreSelectionne);
                int idx = pg.Cadres.IndexOf(cadreSelectionne);
                // Moving the frame to index 0 puts it first in the page's collection; the
                // foreground action moves it to the last index instead.
                pg.Cadres.Move(idx, 0);
            }
        }

        private void ucTools_Foreground(object sender, RoutedEventArgs e)
        {
            if (cadreSelectionne != null)
            {
                UCPageAlbum pg = this.GetPageAlbum(cadreSelectionne);
                int idx = pg.Cadres.IndexOf(cadreSelectionne);
                // Example: with 4 frames and the selected one at index 2, this is Move(2, 3).
                pg.Cadres.Move(idx, pg.Cadres.Count - 1);
            }
        }

        private void ucPageEffects_AddCadreTexte(object sender, RoutedEventArgs e)
        {
            UCPageAlbum ucPage = PageModifiee;

            // Fixed pages accept no new frames.
            if (ucPage == null || ucPage.IsPageFixed == true)
            {
                return;
            }

            UCCadrePageAlbum cadre = ucPage.AddEmptyCadreText();
            cadre.CadreChanged += new RoutedEventHandler(cadre_CadreChanged);
            if (cadreSelectionne != null)
            {
                cadreSelectionne.IsSelected = false;
            }
            // The flag is set only for the duration of the selection, so InitializeTextEffect
            // gives the new frame the last used text style instead of reading the frame's own
            // values.
            _FlagNewCadreText = true;

            cadre.IsSelected = true;
            _FlagNewCadreText = false;
            if (App.MODE == ParamHelper.ApplicationTarget.BORNE)
            {
                // Reads cadreSelectionne, which refers to the new frame only if the selection
                // above raised the page's SelectionChanged.
                ucClavierGauche.GetClavier(VirtualKeyBoard.CLEF_CLAVIER.ALPHANUMERIQUE, cadreSelectionne.txt);
            }
            UpdateUserControlEffects();

            UserControlPagePointer.showAdornerLayer(ucPage as UserControl, cadre);
        }

        /// <summary>
        /// Désactiver l'ajout de cadre image si aucun cadre source avec image, et aucune image dans la liste des photos non utilisées.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ucPageEffects_AddCadreImage(object sender, RoutedEventArgs e)
        {
            UCPageAlbum ucPage = PageModifiee;

            // Also refused while _ajoutCadreImagePossible is false.
            if (ucPage == null || ucPage.IsPageFixed == true || this._ajoutCadreImagePossible == false)
            {
                return;
            }

            // Nouveau cadre
            UCCadrePageAlbum cadre = ucPage.AddEmptyCadre();
            cadre.CadreChanged += new RoutedEventHandler(cadre_CadreChanged);
            if (cadreSelectionne != null)
            {
                cadreSelectionne.IsSelected = false;
            }

            cadre.IsSelected = true;

            UpdateUserControlEffects();
            UserControlPagePointer.showAdornerLayer(ucPage as UserControl, cadre);
        }

        private void ucTools_RotateImageLeft90(object sender, RoutedEventArgs e)
        {
            if (cadreSelectionne != null && cadreSelectionne.ImageSource != null)
            {
                ToolMorph toolMorph = cadreSelectionne.ImageSource.ImageMorphee;
                if (toolMorph == null || toolMorph.ImageActuelle == null)
                {
                    return;
                }

                // A 270-degree clockwise turn is used for the left quarter turn.
                toolMorph.Rotation270();

                // Undo is enabled only when the ToolMorph keeps a history.
                if (toolMorph.Historique)
                {
                    ucToolsImage.AnnulerEffetImagePossible = true;
                }

                // Marked handled so the routed event stops here. RotationDone is then raised on
                // the image toolbar, where ucTools_RotationDone receives it.
                e.Handled = true;

                RoutedEventArgs newEventArgs = new RoutedEventArgs(UCImageEffects.RotationDoneEvent);
                ucToolsImage.RaiseEvent(newEventArgs);
            }
        }

        private void ucTools_RotateImageRight90(object sender, RoutedEventArgs e)
        {
            if (cadreSelectionne != null && cadreSelectionne.ImageSource != null)
            {
                ToolMorph toolMorph = cadreSelectionne.ImageSource.ImageMorphee;
                if (toolMorph == null || toolMorph.ImageActuelle == null)
                {
                    return;
                }

                toolMorph.Rotation90();

                if (toolMorph.Historique)
                {
                    ucToolsImage.AnnulerEffetImagePossible = true;
                }

                e.Handled = true;

                RoutedEventArgs newEventArgs = new RoutedEventArgs(UCImageEffects.RotationDoneEvent);
                ucToolsImage.RaiseEvent(newEventArgs);
            }
        }

        private void ucTools_NoirEtBlanc(object sender, RoutedEventArgs e)
        {
            if (cadreSelectionne != null && cadreSelectionne.ImageSource != null)
            {
                ToolMorph toolMorph = cadreSelectionne.ImageSource.ImageMorphee;

                if (toolMorph == null || toolMorph.ImageActuelle == null)
                {
                    return;
                }

                toolMorph.AppliquerNoirEtBlanc();

                if (toolMorph.Historique)
                {
                    ucToolsImage.AnnulerEffetImagePossible = true;
                }
                // Once black and white has been applied, its button is disabled until an undo
                // removes it.
                ucToolsImage.NoirEtBlancPossible = !toolMorph.NoirEtBlanc;

                e.Handled = true;
            }
        }

        private void ucTools_Sepia(object sender, RoutedEventArgs e)
        {
            if (cadreSelectionne != null && cadreSelectionne.ImageSource != null)
            {
                ToolMorph toolMorph = cadreSelectionne.ImageSource.ImageMorphee;
                if (toolMorph == null || toolMorph.ImageActuelle == null)
                {
                    return;
                }

                toolMorph.AppliquerSepia();

                if (toolMorph.Historique)
                {
                    ucToolsImage.AnnulerEffetImagePossible = true;
                }
                // Same rule as black and white: once sepia has been applied, its button is
                // disabled.
                ucToolsImage.SepiaPossible = !toolMorph.Sepia;

                e.Handled = true;
            }
        }

        private void ucTools_CancelEffetImage(object sender, RoutedEventArgs e)
        {
            if (cadreSelectionne != null && cadreSelectionne.ImageSource != null)
            {
                ToolMorph toolMorph = cadreSelectionne.ImageSource.ImageMorphee;
                if (toolMorph == null || toolMorph.ImageActuelle == null)
                {
                    ucToolsImage.AnnulerEffetImagePossible = false;
                    return;
                }

                // Without a history, or with an empty one, there is nothing to revert, and undo is
                // disabled.
                if (!toolMorph.Historique || toolMorph.HistoriqueEstVide)
                {
                    ucToolsImage.AnnulerEffetImagePossible = false;
                    return;
                }

                toolMorph.AnnulerDernierEffet();

                // After reverting, all three buttons are resynced from the ToolMorph state.
                ucToolsImage.AnnulerEffetImagePossible = !toolMorph.HistoriqueEstVide;
                ucToolsImage.NoirEtBlancPossible = !toolMorph.NoirEtBlanc;
                ucToolsImage.SepiaPossible = !toolMorph.Sepia;

                e.Handled = true;
            }
        }

        /// <summary>
        /// Gestion du click sur le bouton précédent.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPrecedent_Click(object sender, RoutedEventArgs e)
        {
            // Raises the routed step event for an enclosing process controller; nothing on this
            // page is written back.
            this.RaiseEvent(new RoutedEventArgs(AbstractProcessController.PreviousStepEvent));
        }

        /// <summary>
        /// Gestion du click sur le bouton suivant.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSuivant_Click(object sender, RoutedEventArgs e)
        {
            // The page is disabled and the progress bar shown until the completion callback undoes
            // both.
            this.IsEnabled = false;
            this.pgbLoading.Visibility = System.Windows.Visibility.Visible;

            CommandeContext commandeAlbumData = this.CommandeAlbumData;

            // Sélection de l'image en première photo
            if (((global::Zenrotix.TelriTia.ServiceClient.Service.AlbumZenrotix)(commandeAlbumData.ProduitSelectionne)).PhotoEn1erePage)
            {
                // The list selection becomes the first-page image. Page 2 of the order then
                // receives the edited page's frame data, which matches preview index 2.
                commandeAlbumData.ImagePremierePage = this.lstView.SelectedItem as ImageFile;

                // Récupérer les cadres de la première photo
                List<CadreAlbumData> listCadres = new List<CadreAlbumData>();
                foreach (UCCadrePageAlbum cadre in this.PageModifiee.Cadres)
                {
                    listCadres.Add(cadre.CadreData);
                }
                commandeAlbumData.PagesAlbum[2].CadresPageAlbum = listCadres;
            }
            // Taille des aperçus.
            commandeAlbumData.TailleApercus = sldTaille.Value;

            // Images sélectionnées.
            commandeAlbumData.ImagesSelectionnees.Clear();
            // The order's list is replaced by the page's list, so deletions made here carry over.
            commandeAlbumData.ImagesSelectionnees.AddRange(selectedImages);
            // La première image utilisée doit etre celle en premiere page
            if (((global::Zenrotix.TelriTia.ServiceClient.Service.AlbumZenrotix)(commandeAlbumData.ProduitSelectionne)).PhotoEn1erePage)
            {
                // Moves the first-page image to the front. Example: [A, B, C] with C chosen gives
                // [C, A, B].
                if (commandeAlbumData.ImagesSelectionnees.IndexOf(commandeAlbumData.ImagePremierePage) != 0)
                {
                    commandeAlbumData.ImagesSelectionnees.Remove(commandeAlbumData.ImagePremierePage);
                    commandeAlbumData.ImagesSelectionnees.Insert(0, commandeAlbumData.ImagePremierePage);
                }
            }
            else
            {
                // Il faut recupérer les images qui viennent de la page couverture et les mettre en début de liste
                List<ImageFile> listeImageCouverture =  new List<ImageFile>();
                // Collects the cover images in frame order and moves them to the front in that
                // order. Example: [A, B, C, D] with cover frames holding C then A gives [C, A, B,
                // D].
                foreach (UCCadrePageAlbum cadre in this.PageModifiee.Cadres)
                {
                    if (cadre.ContentType == UCCadrePageAlbum.CadreType.Image && cadre.ImageSource != null)
                    {
                        listeImageCouverture.Add(cadre.ImageSource);
                    }
                }
                int i = 0;
                foreach(ImageFile img in listeImageCouverture)
                {
                    if (commandeAlbumData.ImagesSelectionnees.IndexOf(img) != i)
                    {
                        commandeAlbumData.ImagesSelectionnees.Remove(img);
                        commandeAlbumData.ImagesSelectionnees.Insert(i, img);
                    }
                    i += 1;
                }

            }

            // Mettre en jour la commande pour l'enregistrement
            RefreshCommandeAlbumPageEtCadres();

            // Refresh de la commande.
            int nbPhotosModele = 0;
            // Total photos in the current model. Example: [2, 3, 1] gives 6.
            if (commandeAlbumData.ModelePages != null)
            {
                commandeAlbumData.ModelePages.ForEach(modPag => nbPhotosModele += modPag);
            }

            //  Test si le modèle actuellement sélectionné diffère du nombre de photos sélectionnées :
            //  (ou que l'on est passé par un changement de photo dans la page d'édition.)

            bgwData = new PageSelectionImages.BackgroundWorkerData(1, BackgroundWorkerRefreshNbPhotosParPageEnd);
            // Regeneration is needed after user changes, or when the model total differs from the
            // selected count, for example 6 against 7.
            bgwData.GenerationNecessaire = (this._modifications || nbPhotosModele != commandeAlbumData.ImagesSelectionnees.Count);

            //20200314 : Generation si modif OU NombrePages > 0
            bgwData.GenerationNbPages = (CommandeAlbumData.NombrePages > 0);
            
            // The worker reads every input from bgwData, so it needs nothing from the page's
            // controls.
            bgwData.RectoVerso = CommandeAlbumData.ProduitSelectionne.RectoVerso;
            bgwData.PhotoEnPremierePage = ((global::Zenrotix.TelriTia.ServiceClient.Service.AlbumZenrotix)(CommandeAlbumData.ProduitSelectionne)).PhotoEn1erePage;
            if (((global::Zenrotix.TelriTia.ServiceClient.Service.AlbumZenrotix)(CommandeAlbumData.ProduitSelectionne)).PhotoEn1erePage)
            {
                // The first-page photo count is set only in first-photo mode.
                bgwData.NbPhotosPremierePage = this.PageModifiee.NbCadresImages;
            }
            bgwData.NbPagesMini = CommandeAlbumData.ProduitSelectionne.NombrePagesMini;
            bgwData.NbPagesMaxi = CommandeAlbumData.ProduitSelectionne.NombrePagesMaxi;
            bgwData.NbPages = CommandeAlbumData.NombrePages;
            bgwData.PrefNbPhotosParPage = CommandeAlbumData.NombrePhotosParPage;
            bgwData.NbMaxPhotosParPage = App.ENVIRONNEMENT.NombreMaximumPhotosParPageModele(CommandeAlbumData.TailleProduit);
            // With a printed cover, the images in the cover frames are left out of the count.
            // Example: 12 selected with 2 cover image frames gives 10.
            int s = 0;
            if (((global::Zenrotix.TelriTia.ServiceClient.Service.AlbumZenrotix)(commandeAlbumData.ProduitSelectionne)).CouvertureImprimee)
                s = this.PageModifiee.NbCadresImages;
            bgwData.NbPhotos = commandeAlbumData.ImagesSelectionnees.Count - s;

            // A plain Thread, which is a foreground thread by default, so the layout computation
            // runs outside the UI thread.
            currentThread = new Thread(RefreshNbPhotosParPage);
            currentThread.Start(bgwData);
        }

        void RefreshNbPhotosParPage(object env)
        {
            // Runs on the worker thread and uses only argData and static CommandeContext methods.
            // A computed layout is kept only if its total equals NbPhotos; otherwise
            // NbPhotosParPage keeps its previous value.
            PageSelectionImages.BackgroundWorkerData argData = env as PageSelectionImages.BackgroundWorkerData;
            try
            {
                if ((argData.StopRunning == false))
                {
                    try
                    {
                        // déclencher le calcul du nombre de photo par page dans un thread a part.
                        // INPUT : NbPages ; bgwData.GenerationNecessaire ; bgwData.NbPagesMini ; bgwData.NbPagesMaxi ; commandeAlbumData.ImagesSelectionnees.Count ; bgwData.RectoVerso ; bgwData.NbMaxPhotosParPage
                        // OUTPUT : NbPhotosParPage (List<int>)
                        List<int> nouvelleConfig = new List<int>();
                        if (argData.StopRunning == true)
                        {
                            Console.WriteLine(" PageSelectionImagePhotoPremierePage : RefreshNbPhotosParPage : arret via StopRunning ... " + DateTime.Now.ToLongTimeString() + " - " + DateTime.Now.Millisecond.ToString());
                        }
                        else
                            if (argData.GenerationNecessaire == true)
                        {
                            // Chooses between keeping the preferred page count and keeping the
                            // preferred number of photos per page.
                            if (argData.GenerationNbPages == true)
                            {
                                // creer une config pour bgwData.NbPages + si ca match, elle fait foi (sinon on conserve l'ancienne Liste)
                                nouvelleConfig = CommandeContext.CreateListeNbPhotosParPage_PreferenceNbPages(argData,
                                argData.RectoVerso, argData.PhotoEnPremierePage, argData.NbPhotosPremierePage, argData.NbPhotos, argData.NbPagesMini, argData.NbPagesMaxi, argData.NbMaxPhotosParPage, argData.NbPages);

                                int nbtotph = 0;

                                if (nouvelleConfig != null)
                                {
                                    nouvelleConfig.ForEach(nbph => nbtotph += nbph);
                                }
                                // Example: NbPhotos 10 with [4, 3, 3] is accepted, while [4, 4]
                                // totals 8 and is rejected.
                                if (nbtotph == argData.NbPhotos)
                                {
                                    argData.NbPhotosParPage = nouvelleConfig;
                                }
                            }
                            else
                            {
                                // creer une config pour bgwData.PrefNbPhotosParPage var choisissant parmi les options suivantes par ordre de preference : (mode moins perfectionné)
                                // nbPhotosParPage == NbPhotosPage
                                // NbPhotosParPage + melange(NbPhotosParPage-1; NbPhotosParPage+1) -> en ne tolérant qu'un nbrePage différent de la valeur max... 
                                // NbPhotosParPage-1
                                // NbPhotosParPage+1
                                // autre
                                nouvelleConfig = CommandeContext.CreateListeNbPhotosParPage_PreferenceNbPhotosParPage(
                                    argData.RectoVerso, argData.PhotoEnPremierePage, argData.NbPhotosPremierePage, argData.NbPhotos, argData.NbPagesMini, argData.NbPagesMaxi, argData.PrefNbPhotosParPage);

                                int nbtotph = 0;
                                if (nouvelleConfig != null)
                                {
                                    nouvelleConfig.ForEach(nbph => nbtotph += nbph);
                                }
                                if (nbtotph == argData.NbPhotos)
                                {
                                    argData.NbPhotosParPage = nouvelleConfig;
                                }
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        // Failures are logged and swallowed, so the completion callback still
                        // runs.
                        App.SendExceptionToWebServiceLog(exc);
                        App.LOGGER.Debug(("PageSelectionImages : LoadSelectedImages : Détermination nombre de photos / pages : Exception !! "), exc);
                    }
                }
            }
            catch (ThreadAbortException) { }
            finally
            {
                // Runs in every case: Dispatcher.Invoke blocks until the completion callback has
                // run on the UI thread at Background priority.
                Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, argData.BgwEnd, argData.ThreadNum);
            }
        }
        private void BackgroundWorkerRefreshNbPhotosParPageEnd(int threadNum)
        {
            CommandeContext commandeAlbumData = this.CommandeAlbumData;

            // The new layout is applied and marked for generation only when regeneration was
            // needed and the worker produced a non-empty list.
            if (bgwData.NbPhotosParPage != null && bgwData.NbPhotosParPage.Count > 0 && bgwData.GenerationNecessaire == true)
            {
                commandeAlbumData.GenerationNecessaire = true;
                commandeAlbumData.ModelePages = bgwData.NbPhotosParPage;
            }

            pgbLoading.Visibility = Visibility.Hidden;
            this.IsEnabled = true;
            // The page is re-enabled before the step advances.
            this.RaiseEvent(new RoutedEventArgs(AbstractProcessController.NextStepEvent));
        }

        /// <summary>
        /// Choix de l'image sélectionnée.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lstView_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Acts only when an image is picked while an image frame is current; text frames
            // ignore the list.
            if (lstView.SelectedItem is ImageFile
                && cadreSelectionne != null
                && cadreSelectionne.ContentType == UCCadrePageAlbum.CadreType.Image)
            {
                ImageFile imageData = lstView.SelectedItem as ImageFile;
                // Mise à jour des cadres de pages avec l'image selectionnée.
                System.Windows.Data.Binding imgBinding = new System.Windows.Data.Binding("ImageTraitee");
                imgBinding.Source = imageData;
                // Bound rather than copied, so effects applied to the image appear in the frame.
                cadreSelectionne.SetBinding(UCCadrePageAlbum.ImageCadreProperty, imgBinding);

                cadreSelectionne.ImageSource = imageData;

                // Ajustement de l'image aux bordures
                cadreSelectionne.AutoAdjustImage();

                // Tool flags, zoom bounds and panel positions are refreshed after the new image
                // has been fitted.
                UpdateUserControlEffects();

                UserControlZoomEtPositionCadre ucZoom = FindName("ucZoom") as UserControlZoomEtPositionCadre;
                UpdateUserControlZoom(ucZoom);
                UpdateControlsEffectsPosition();

                _modifications = true;
            }
        }

        /// <summary>
        /// Changement de taille de la page.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pageSelectionImagePhotoPremierePage_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Layout is refreshed first, so the translated points reflect the new size.
            UpdateLayout();
            UpdateControlsEffectsPosition();
        }

        /// <summary>
        /// Gestion du click sur le bouton suivant.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnNextPage_Click(object sender, RoutedEventArgs e)
        {
            // If the current sheet changes, myBook_CurrentSheetIndexChanged deselects a frame that
            // is no longer in view.
            this.myBook.AnimateToNextPage(true, 500);
        }

        /// <summary>
        /// Gestion du click sur le bouton précédent.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnPreviousPage_Click(object sender, RoutedEventArgs e)
        {
            this.myBook.AnimateToPreviousPage(true, 500);
        }

        private void pageSelectionImagePhotoPremierePage_Unloaded(object sender, RoutedEventArgs e)
        {
            WpfUtil.WPFclean(this);
            // Releases everything Window_Loaded set up, in an order where ClearEvents still has
            // the preview list available.
            myBook.CurrentSheetIndexChanged -= new RoutedEventHandler(myBook_CurrentSheetIndexChanged);
            BindingOperations.ClearAllBindings(lstView);
            lstView.ItemsSource = null;

            ObjectDataProvider imagesSelectionneesList = this.FindResource("imagesSelectionneesList") as ObjectDataProvider;
            // Emptying both providers detaches the page's collections from the XAML resources.
            imagesSelectionneesList.ObjectInstance = null;

            ObjectDataProvider pagesAlbum = this.FindResource("pagesAlbum") as ObjectDataProvider;
            pagesAlbum.ObjectInstance = null;

            selectedImages.Clear();

            // Désabonnement des évenement.
            ClearEvents();

            if (this.cadreSelectionne != null)
            {
                // Removes the frame's image and zoom bindings and the text panel's two-way
                // bindings before the frame reference is dropped.
                BindingOperations.ClearAllBindings(this.cadreSelectionne);
                BindingOperations.ClearAllBindings(this.ucTextArea);
                cadreSelectionne = null;
            }
            if (ucZoom != null)
            {
                BindingOperations.ClearAllBindings(ucZoom.sldZoom);
            }

            bgwData = null;
            currentThread = null;

            selectedImages = null;
            // The preview list is dropped only after ClearEvents has used it to unregister each
            // page.
            apercuPagesAlbums = null;

            pgModifiee = null;

            _menuHandler = null;

            WpfUtil.WPFclean(this);

        }
        private void pageEventRegister(UCPageAlbum ucPage)
        {
            // Subscribes to the page and to the frames it already has; frames added later are
            // picked up by ucPage_CadresCollectionChanged.
            ucPage.OnPageEventRegister(this);
            ucPage.SelectionChanged += new System.Windows.RoutedEventHandler(ucPage_SelectionChanged);
            ucPage.Cadres.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(ucPage_CadresCollectionChanged);
            foreach (UCCadrePageAlbum cadre in ucPage.Cadres)
            {
                cadre.CadreChanged += new System.Windows.RoutedEventHandler(cadre_CadreChanged);
            }
        }

        private void pageEventUnregister(UCPageAlbum ucPage)
        {
            ucPage.SelectionChanged -= new System.Windows.RoutedEventHandler(ucPage_SelectionChanged);
            if (ucPage.Cadres != null)
            {
                ucPage.Cadres.CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(ucPage_CadresCollectionChanged);

                foreach (UCCadrePageAlbum cadre in ucPage.Cadres)
                {
                    cadre.CadreChanged -= new System.Windows.RoutedEventHandler(cadre_CadreChanged);
                }
            }
            // Mirror of pageEventRegister, with the page told last.
            ucPage.OnPageEventUnregister(this);
        }
    }
}
