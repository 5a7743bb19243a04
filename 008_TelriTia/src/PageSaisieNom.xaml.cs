/*
 * Collects either a consumer phone number or a consumer name plus a reference for the
 * CommandeContext held in DataContext, typed on the ucClavier on-screen keyboard. The TypeSaisie
 * given to the constructor picks the mode. On Loaded the page hides its header, pre-fills the
 * boxes from the context and binds the keyboard to the active box. Both navigation buttons first
 * copy the boxes back into the context through saisieRecup and then raise the process controller's
 * previous-step or next-step event, so edits are kept when going back too. The Next button stays
 * hidden until there is some input.
 */
using log4net;
using Zenrotix.TelriTia.Tools;
using TelriTia.ProcessController;
using System;
using System.Drawing.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace TelriTia
{
    /// <summary>
    /// Interaction logic for PageSaisieNom.xaml
    /// </summary>
    public partial class PageSaisieNom : Page
    {
        public enum TypeSaisie
        {
            TELEPHONE,
            NOMandREF,
            UNDEF
        }
        /// <summary>
        /// Stays UNDEF with the parameterless constructor, and PgSaisieNom_Loaded then throws, so
        /// the page must be built with TELEPHONE or NOMandREF before it loads.
        /// </summary>
        private TypeSaisie type = TypeSaisie.UNDEF;

        public PageSaisieNom()
        {
            InitializeComponent();
        }
        
        public PageSaisieNom(TypeSaisie type)
        {
            InitializeComponent();
            this.type = type;
        }
        #region MOUSE
        private void PgSaisieNom_Loaded(object sender, RoutedEventArgs e)
        {
            imgLogo.Visibility = Visibility.Hidden;
            Header.Visibility = Visibility.Hidden;
            // With the logo and header hidden, the banner row shrinks to a 5-pixel strip.
            rowBandeau.Height = new GridLength(5);
            recBordure.Stroke = Brushes.DarkBlue;
            recBordure.StrokeThickness = 3;
            btnPrecedent.Content = App.TRANSLATOR.GetTranslation("PgSaisieNom.btnPrecedent");
            btnSuivant.Content = App.TRANSLATOR.GetTranslation("PgSaisieNom.BtnSuivant");
            redirectcontrol.Translate();
            // The redirect control is shown only when the MODE_BORNE setting is on.
            if (!Properties.Settings.Default.MODE_BORNE)
            {
                redirectcontrol.Visibility = Visibility.Hidden;
            }
            if (type == TypeSaisie.TELEPHONE)
            {
                // DataContext must already be a CommandeContext at load time, or this cast throws.
                txtSaisie.Text = ((CommandeContext)DataContext).NumTelConsommateur;
                labelSaisieTitre.Content = App.TRANSLATOR.GetTranslation("PgSaisieNom.labelSaisieTitre.Content.Tel");
                // The numeric keyboard types into the single box, and txtSaisieChanged is called
                // directly so the Next button matches the pre-filled number.
                ucClavier.GetClavier(VirtualKeyBoard.CLEF_CLAVIER.NUMERIQUE, txtSaisie, false, false);
                txtSaisieChanged();
            }
            else if (type == TypeSaisie.NOMandREF)
            {
                // Swaps the single title and box for the two-part name and reference layout.
                GridTitre.Visibility = Visibility.Collapsed;

                GridTitre2a.Visibility = Visibility.Visible;
                GridTitre2b.Visibility = Visibility.Visible;

                borderSaisie.Visibility = Visibility.Collapsed;

                borderSaisie2a.Visibility = Visibility.Visible;
                borderSaisie2b.Visibility = Visibility.Visible;
                
                txtSaisie2a.Text = ((CommandeContext)DataContext).NomConsommateur;
                labelSaisieTitre2a.Content = App.TRANSLATOR.GetTranslation("PgSaisieNom.labelSaisieTitre.Content.Nom");

                txtSaisie2b.Text = ((CommandeContext)DataContext).Reference;
                labelSaisieTitre2b.Content = App.TRANSLATOR.GetTranslation("PgSaisieNom.labelSaisieTitre.Content.Reference");
                
                // Starts on the name box, which also points the alphanumeric keyboard at it.
                txtSaisie2aFocus();
                txtSaisieChanged();
            }
            else
            {
                throw new System.Exception("TypeSaisie invalide !");
            }
        }
        #endregion MOUSE
        #region Methodes Prives

        /// <summary>
        /// Writes only the fields of the current mode back to the context, and UNDEF writes
        /// nothing.
        /// </summary>
        private void saisieRecup()
        {
            switch (type)
            {
                case TypeSaisie.TELEPHONE:
                    ((CommandeContext)DataContext).NumTelConsommateur = txtSaisie.Text;
                    break;
                case TypeSaisie.NOMandREF:
                    ((CommandeContext)DataContext).NomConsommateur = txtSaisie2a.Text;
                    ((CommandeContext)DataContext).Reference = txtSaisie2b.Text;
                    break;
                default:
                    break;
            }
        }
        #endregion  Methodes Prives
        #region Events
        private void btnPrecedent_Click(object sender, RoutedEventArgs e)
        {
            saisieRecup();
            RaiseEvent(new RoutedEventArgs(AbstractProcessController.PreviousStepEvent));

        }
        private void btnSuivant_Click(object sender, RoutedEventArgs e)
        {
            saisieRecup();
            RaiseEvent(new RoutedEventArgs(AbstractProcessController.NextStepEvent));
        }
        private void txtSaisieChanged()
        {
            // Next shows when the phone box or the name box has text, and the reference box alone
            // does not count. In phone mode the name box is never filled, so only txtSaisie
            // matters there.
            if (txtSaisie.Text != "" || txtSaisie2a.Text != "")
                btnSuivant.Visibility = Visibility.Visible;
            else
                btnSuivant.Visibility = Visibility.Hidden;
        }
        private void txtSaisieNom_TextChanged(object sender, TextChangedEventArgs e)
        {
            txtSaisieChanged();
        }

        private void PgSaisieNom_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            ucClavier.Rezize();
        }
        #endregion Events

        private void txtSaisie2aFocus()
        {
            txtSaisie2a.Focus();
            ucClavier.GetClavier(VirtualKeyBoard.CLEF_CLAVIER.ALPHANUMERIQUE, txtSaisie2a, false, false);
        }
        private void txtSaisie2bFocus()
        {
            txtSaisie2b.Focus();
            ucClavier.GetClavier(VirtualKeyBoard.CLEF_CLAVIER.ALPHANUMERIQUE, txtSaisie2b, false, false);
        }

        /// <summary>
        /// Tapping a title area moves both focus and the keyboard target to the matching box.
        /// </summary>
        private void GridTitre2a_MouseDown(object sender, MouseButtonEventArgs e)
        {
            txtSaisie2aFocus();
        }

        private void GridTitre2b_MouseDown(object sender, MouseButtonEventArgs e)
        {
            txtSaisie2bFocus();
        }
        /// <summary>
        /// Hands the page to WpfUtil.WPFclean once it is unloaded.
        /// </summary>
        private void PgSaisieNom_Unloaded(object sender, RoutedEventArgs e)
        {
            Zenrotix.TelriTia.Tools.WpfUtil.WPFclean(this);
        }
    }
}
