/*
 * Lets the user choose the number of copies for the order and whether images are sent as RAW,
 * working on the CommandeContext in DataContext. On Loaded it sets the frame for kiosk or desktop
 * mode, translates labels, seeds every format that has no preset quantity with the order's copy
 * count, and shows the RAW option only when the order is not flagged for the kiosk printer and
 * some selected image is not RAW. The plus and minus buttons edit the number in textQte, and
 * controlButtons keeps the minus steps from taking it below 1. Next writes the count and the RAW
 * choice back, carries the new count over to formats not changed since their preset, and then
 * raises the next-step event.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using TelriTia.ProcessController;
using Zenrotix.TelriTia.Tools;

namespace TelriTia
{
    /// <summary>
    /// Logique d'interaction pour PageSelectionExemplaire.xaml
    /// </summary>
    public partial class PageSelectionExemplaire : Page, IMenuHandler
    {
        /// <summary>
        /// Exposed through IMenuHandler. HasSpecificMenuHandler is true only while this is
        /// non-null, and Unloaded sets it back to null.
        /// </summary>
        private MenuHandler _menuHandler = null;

        public PageSelectionExemplaire()
        {
            InitializeComponent();
        }

        #region IMenuHandler Members

        bool IMenuHandler.HasSpecificMenuHandler()
        {
            return _menuHandler != null;
        }

        MenuHandler IMenuHandler.GetSpecificMenuHandler()
        {
            return _menuHandler;
        }

        #endregion

        #region MOUSE
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {

            if (App.MODE == ParamHelper.ApplicationTarget.BORNE)
            {
                imgLogo.Visibility = Visibility.Hidden;
                Header.Visibility = Visibility.Hidden;
                rowBandeau.Height = new GridLength(5);
                recBordure.Stroke = Brushes.DarkBlue;
                recBordure.StrokeThickness = 3;
            }
            else
            {
                redirectcontrol.Visibility = Visibility.Hidden;
                App.ExeLogoLoad(imgLogo);
            }

            Translate();

            // Fails at once if the page is shown without a CommandeContext.
            CommandeContext cmdCtx = this.DataContext as CommandeContext;
            if (cmdCtx == null)
            {
                throw new Exception("PageSelectionExemplaire: CommandeContext not found");
            }

            // A copy count of zero or below starts the page at 1.
            int qty = cmdCtx.Exemplaire;
            bool imageNotRAW = false;
            if (qty <= 0)
                qty = 1;

            // verif si le transfert image brute est supporté par l'imprimante si pas specifié sur la commande (ex: BorneChooser_TM200)
            bool ret = (cmdCtx.CmdForImprimanteBorne == null || !cmdCtx.CmdForImprimanteBorne.Value) ? true : false;

            // ret is true unless CmdForImprimanteBorne is true. Only then can an image without a
            // RAW extension turn on the RAW option, and a single such image is enough.
            foreach (ImageTirageGroupData img in cmdCtx.ImagesSelectionneesTirage)
            {
                foreach (ImageTirageData data in img.LstFormats)
                {
                    // A QuantitePreset of 0 marks a format that has never been given a quantity.
                    // Setting both fields to qty lets btnSuivant_Click later see that the user has
                    // not changed it, and formats that already have a preset keep their values.
                    if (data.QuantitePreset == 0)
                    {
                        // first time asked
                        data.Quantite = qty;
                        data.QuantitePreset = qty;
                    }
                }
                if (ret && !imageNotRAW && !App.IsRawExtension(img.ImageLocation))
                    imageNotRAW = true;
            }
            textQte.Text = qty.ToString();
            checkTransferAsRaw.IsChecked = cmdCtx.TransferAsRAW;
            // With no such image, the RAW column gets zero width, which hides the checkbox.
            if (imageNotRAW)
                colTransferAsRaw.Width = new GridLength(1, GridUnitType.Star); //definit la largeur de la colonne a 1*
            else
                colTransferAsRaw.Width = new GridLength(0, GridUnitType.Pixel);
            // Enables or disables the minus buttons for the starting quantity.
            controlButtons();
        }
        private void Translate()
        {
            redirectcontrol.Translate();
            lblQuantite.Content = App.TRANSLATOR.GetTranslation("PageSelectionExemplaire.Quantite");

            // Each group is set only when its probe key translates to something non-null;
            // otherwise the text from the XAML stays.
            if (App.TRANSLATOR.GetTranslation("PageCadrageTirage.Title") != null)
            {
                btnQtePlus1.Content = App.TRANSLATOR.GetTranslation("PageCadrageTirage.QtePlus1");
                btnQtePlus10.Content = App.TRANSLATOR.GetTranslation("PageCadrageTirage.QtePlus10");
                btnQteMoins1.Content = App.TRANSLATOR.GetTranslation("PageCadrageTirage.QteMoins1");
                btnQteMoins10.Content = App.TRANSLATOR.GetTranslation("PageCadrageTirage.QteMoins10");
            }
            if (App.TRANSLATOR.GetTranslation("PageSelectionImages.Title") != null)
            {
                btnPrecedent.Content = App.TRANSLATOR.GetTranslation("PageSelectionImages.Precedent");
                btnSuivant.Content = App.TRANSLATOR.GetTranslation("PageSelectionImages.SuivantRetoucheTirages");
            }
            if (App.TRANSLATOR.GetTranslation("PageSelectionImages.lblTransferAsRawDesc") != null)
            {
                lblTransferAsRawDesc.Text = App.TRANSLATOR.GetTranslation("PageSelectionImages.lblTransferAsRawDesc");
                lblTransferAsRaw.Content = App.TRANSLATOR.GetTranslation("PageSelectionImages.lblTransferAsRaw");
            }
        }

        /// <summary>
        /// The plus buttons set no upper limit on the count.
        /// </summary>
        private void inc1_Click(object sender, RoutedEventArgs e)
        {
            int qty = int.Parse(this.textQte.Text) + 1;
            this.textQte.Text = qty.ToString();

            controlButtons();
        }

        private void dec1_Click(object sender, RoutedEventArgs e)
        {
            int qty = int.Parse(this.textQte.Text) - 1;
            this.textQte.Text = qty.ToString();

            controlButtons();
        }

        private void btnQtePlus10_Click(object sender, RoutedEventArgs e)
        {
            int qty = int.Parse(this.textQte.Text) + 10;
            this.textQte.Text = qty.ToString();

            this.controlButtons();
        }

        private void btnQteMoins10_Click(object sender, RoutedEventArgs e)
        {
            int qty = int.Parse(this.textQte.Text) - 10;
            this.textQte.Text = qty.ToString();

            this.controlButtons();
        }

        /// <summary>
        /// Disables -1 at a count of 1 or below and -10 at 10 or below, so no step goes under 1. At
        /// 10, -1 is enabled and gives 9 while -10 is disabled. At 11, -10 gives 1.
        /// </summary>
        void controlButtons()
        {
            int qty = int.Parse(this.textQte.Text);
            if (qty > 1)
            {
                this.btnQteMoins1.IsEnabled = true;
            }
            else
            {
                this.btnQteMoins1.IsEnabled = false;
            }

            if (qty > 10)
            {
                this.btnQteMoins10.IsEnabled = true;
            }
            else
            {
                this.btnQteMoins10.IsEnabled = false;
            }
        }
        #endregion MOUSE

        #region Events
        private void btnSuivant_Click(object sender, RoutedEventArgs e)
        {
            // A count of zero or below is rejected with an exception instead of being saved.
            int qty = int.Parse(this.textQte.Text);
            if (qty <= 0)
            {
                throw new Exception("PageSelectionExemplaire: Qantity invalid");
            }
            CommandeContext cmdCtx = this.DataContext as CommandeContext;
            if (cmdCtx == null)
            {
                throw new Exception("PageSelectionExemplaire: CommandeContext not found");
            }
            cmdCtx.Exemplaire = qty;
            cmdCtx.TransferAsRAW = checkTransferAsRaw.IsChecked.Value;

            foreach (ImageTirageGroupData img in cmdCtx.ImagesSelectionneesTirage)
            {
                foreach (ImageTirageData data in img.LstFormats)
                {
                    // Loaded presets every format, so a 0 here throws.
                    if (data.QuantitePreset == 0)
                    {
                        // unexpected
                        throw new Exception("PageSelectionExemplaire: data.QuantitePreset unexpected value");
                    }
                    // For formats that tirageDataJustDefined accepts, the new count replaces the
                    // old one only while Quantite still equals its preset. For example, preset 1,
                    // Quantite 1 and qty 3 become 3 and 3, while Quantite 2 is left as it is.
                    if (cmdCtx.tirageDataJustDefined(data))
                    {
                        if (data.QuantitePreset == data.Quantite)
                        {  // update to match preset
                            data.Quantite = qty;
                            data.QuantitePreset = qty;
                        }
                    }
                }
            }

            RaiseEvent(new RoutedEventArgs(AbstractProcessController.NextStepEvent));
        }

        /// <summary>
        /// Leaves without saving the count or the RAW choice.
        /// </summary>
        private void btnPrecedent_Click(object sender, RoutedEventArgs e)
        {
            RaiseEvent(new RoutedEventArgs(AbstractProcessController.PreviousStepEvent));
        }
        #endregion Events

        private void pgSelectionExemplaire_Unloaded(object sender, RoutedEventArgs e)
        {
            _menuHandler = null;
            Zenrotix.TelriTia.Tools.WpfUtil.WPFclean(this);
        }

        /// <summary>
        /// Clicking the description text toggles the checkbox, the same as clicking the box itself.
        /// </summary>
        private void lblTransferAsRawDesc_MouseUp(object sender, MouseButtonEventArgs e)
        {
            checkTransferAsRaw.IsChecked = !checkTransferAsRaw.IsChecked;
        }
    }
}
