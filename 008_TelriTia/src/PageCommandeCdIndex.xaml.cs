/*
 * Shows a WPF page that asks whether the customer orders a CD or an index, with one page class
 * serving both questions depending on the type given to the constructor. The yes/no answers live
 * in static fields shared by every instance, so a new page for the same question shows the earlier
 * answer. Loading fills the translated texts and the price, then restores the radio buttons from
 * the stored answer. Checking a radio button writes the answer back and shows the next button, and
 * the navigation buttons raise routed step events for an ancestor to handle.
 */
#region USING
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Zenrotix.TelriTia.Tools;
using TelriTia;

using Zenrotix.TelriTia.ServiceClient;
#endregion

namespace TelriTia
{
    /// <summary>
    /// Logique d'interaction pour PageCommandeCdIndex.xaml
    /// </summary>
    public partial class PageCommandeCdIndex : Page
    {
        #region Membres

        /// <summary>
        /// Three-state answer, where UNDEF means not yet answered and leaves both radio buttons
        /// unchecked on load.
        /// </summary>
        public enum Choix { YES = 0, NO = 1, UNDEF = 2 };
        /// <summary>
        /// Static, so the CD answer outlives the page instance and stays readable through CD.
        /// </summary>
        static private Choix _CD = Choix.UNDEF;
        static public Choix CD
        {
            get
            {
                return _CD;
            }
            set { _CD = value; }
        }

        /// <summary>
        /// Works like _CD but for the index question, and the two answers are stored independently.
        /// </summary>
        static private Choix _Index = Choix.UNDEF;
        static public Choix Index
        {
            get
            {
                return _Index;
            }
            set { _Index = value; }
        }

        public enum TypeCommande { CD, INDEX, UNDEF };
        /// <summary>
        /// Set only by the typed constructor, so with the parameterless one it stays UNDEF: Loaded
        /// then sets no question text or radio state, and a checked button records nothing.
        /// </summary>
        TypeCommande _Type = TypeCommande.UNDEF;

        #endregion

        /// <summary>
        /// Constructeur
        /// </summary>
        public PageCommandeCdIndex()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Contructeur
        /// </summary>
        /// <param name="type">type du bouton cd/index</param>
        public PageCommandeCdIndex(TypeCommande type)
        {
            InitializeComponent();
            _Type = type;
        }
        #region Event

        /// <summary>
        /// Event chargement de la page
        /// </summary>
        private void PgCommandeCdIndex_Loaded(object sender, RoutedEventArgs e)
        {
            // Hides the logo and header and shrinks the banner row to 5 units so the page uses
            // nearly the whole height.
            imgLogo.Visibility = Visibility.Hidden;
            Header.Visibility = Visibility.Hidden;
            rowBandeau.Height = new GridLength(5);

            recBordure.Stroke = Brushes.DarkBlue;
            recBordure.StrokeThickness = 3;

            // Gestion multilingue textes interfaces graphiques
            this.lblNO.Content = App.TRANSLATOR.GetTranslation("PgCommandeCdIndex.lblNO.Content");
            this.lblYes.Content = App.TRANSLATOR.GetTranslation("PgCommandeCdIndex.lblYes.Content");

            this.btnPrecedent.Content = App.TRANSLATOR.GetTranslation("PgCommandeCdIndex.btnPrecedent");
            this.btnSuivant.Content = App.TRANSLATOR.GetTranslation("PgCommandeCdIndex.BtnSuivant");
            if (_Type == TypeCommande.CD)
            {
                labelSaisieTitre.Content = App.TRANSLATOR.GetTranslation("PgCommandeCdIndex.labelSaisieTitre.Content.CD");

                // The translated price text is a format string that receives the CD price, already
                // formatted as currency by the translator.
                lblPrix.Content = string.Format(App.TRANSLATOR.GetTranslation("PgCommandeCdIndex.lblPrix.Content"),
                                                App.TRANSLATOR.Format("{0:C}", App.ENVIRONNEMENT.Photographe.PrixCd));

                lblQuestion.Content = App.TRANSLATOR.GetTranslation("PgCommandeCdIndex.lblQuestion.Content.CD");

                // Restores the stored CD answer so a returning user sees the earlier choice; UNDEF
                // clears both buttons.
                if (_CD == Choix.YES)
                {
                    rbCommandeTrue.IsChecked = true;
                    rbCommandeFalse.IsChecked = false;
                }
                else if (_CD == Choix.NO)
                {
                    rbCommandeTrue.IsChecked = false;
                    rbCommandeFalse.IsChecked = true;
                }
                else
                {
                    rbCommandeTrue.IsChecked = false;
                    rbCommandeFalse.IsChecked = false;
                }
            }
            else if (_Type == TypeCommande.INDEX)
            {
                labelSaisieTitre.Content = App.TRANSLATOR.GetTranslation("PgCommandeCdIndex.labelSaisieTitre.Content.Index");

                lblQuestion.Content = App.TRANSLATOR.GetTranslation("PgCommandeCdIndex.lblQuestion.Content.Index");

                // Same price pattern as the CD branch, but with the index price.
                lblPrix.Content = string.Format(App.TRANSLATOR.GetTranslation("PgCommandeCdIndex.lblPrix.Content"),
                                                App.TRANSLATOR.Format("{0:C}", App.ENVIRONNEMENT.Photographe.PrixIndex));
                // Restores the stored index answer in the same way as the CD branch.
                if (_Index == Choix.YES)
                {
                    rbCommandeTrue.IsChecked = true;
                    rbCommandeFalse.IsChecked = false;
                }
                else if (_Index == Choix.NO)
                {
                    rbCommandeTrue.IsChecked = false;
                    rbCommandeFalse.IsChecked = true;
                }
                else
                {
                    rbCommandeTrue.IsChecked = false;
                    rbCommandeFalse.IsChecked = false;
                }
            }

        }

        /// <summary>
        /// Event bouton page suivante
        /// </summary>
        private void btnSuivant_Click(object sender, RoutedEventArgs e)
        {
            // Does not navigate itself; the routed event is raised from this page for an ancestor
            // controller to move forward.
            RaiseEvent(new RoutedEventArgs(ProcessController.AbstractProcessController.NextStepEvent));
        }

        /// <summary>
        /// Event bouton page précédente
        /// </summary>
        private void btnPrecedent_Click(object sender, RoutedEventArgs e)
        {
            RaiseEvent(new RoutedEventArgs(ProcessController.AbstractProcessController.PreviousStepEvent));
        }

        /// <summary>
        /// Event bouton cd/index
        /// </summary>
        private void rbCommande_Checked(object sender, RoutedEventArgs e)
        {
            // One handler serves both radio buttons, which it tells apart by Name; the null check
            // ignores senders that are not radio buttons.
            RadioButton rb = sender as RadioButton;
            if (rb == null)
            {
                return;
            }

            if (_Type == TypeCommande.CD)
            {
                // A button with any other name leaves the answer unchanged but still reaches the
                // line that shows the next button.
                if (rb.Name == "rbCommandeTrue")
                {
                    _CD = Choix.YES;
                }
                else if (rb.Name == "rbCommandeFalse")
                {
                    _CD = Choix.NO;
                }
            }
            else if (_Type == TypeCommande.INDEX)
            {
                if (rb.Name == "rbCommandeTrue")
                {
                    _Index = Choix.YES;
                }
                else if (rb.Name == "rbCommandeFalse")
                {
                    _Index = Choix.NO;
                }
            }

            // Runs after any checked radio button, so continuing becomes possible once an answer
            // is picked.
            btnSuivant.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Event déchargement de la page
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PgCommandeCdIndex_Unloaded(object sender, RoutedEventArgs e)
        {
            // Cleanup on unload touches only this page, so the static answers survive for the next
            // page instance.
            WpfUtil.WPFclean(this);
        }

        #endregion
    }
}
