/*
 * Lets the user pick the month and year a monthly calendar starts on, through the ucMoisAnnee
 * control and the CommandeContext held in the page's DataContext. On load, a month and year
 * already stored on the order are pushed into the control and the labels are translated. Next
 * copies the control's values back to the order, then raises NextStepEvent; Previous raises
 * PreviousStepEvent without saving anything.
 */
using System.Windows;
using System.Windows.Controls;
using TelriTia.ProcessController;
using Zenrotix.TelriTia.Tools;

namespace TelriTia
{
    /// <summary>
    /// Choix du mois et de l'année de départ d'un calendrier mensuel (entre la grille et la
    /// composition du calendrier). Le choix est gardé dans CmdTptCMMoisDepart/CmdTptCMAnneeDepart.
    /// </summary>
    public partial class PageSelectionMoisCalendrierDepart : Page
    {
        /// <summary>
        /// Null when the DataContext is unset or is not a CommandeContext; Page_Loaded checks for
        /// that case.
        /// </summary>
        public CommandeContext CommandeData
        {
            get { return this.DataContext as CommandeContext; }
        }

        public PageSelectionMoisCalendrierDepart()
        {
            InitializeComponent();
        }

        private void Translate()
        {
            txtTitre.Text = App.TRANSLATOR.GetTranslationDflt("PageSelectionMoisCalendrierDepart.Titre", "Starting month of the calendar");
            btnPrecedent.Content = App.TRANSLATOR.GetTranslationDflt("PageSelectionMoisCalendrierDepart.btnPrecedent", "Previous");
            btnSuivant.Content = App.TRANSLATOR.GetTranslationDflt("PageSelectionMoisCalendrierDepart.btnSuivant", "Next");
            redirectcontrol.Translate();
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // The redirect control stays visible only when the application runs in BORNE mode.
            if (App.MODE != ParamHelper.ApplicationTarget.BORNE)
                redirectcontrol.Visibility = Visibility.Collapsed;

            // Un choix déjà fait (retour arrière, commande restaurée) est repris ; sinon le
            // contrôle part du mois courant.
            if (CommandeData != null && CommandeData.CmdTptCMMoisDepart > 0 && CommandeData.CmdTptCMAnneeDepart > 0)
            {
                ucMoisAnnee.Annee = CommandeData.CmdTptCMAnneeDepart;
                ucMoisAnnee.Mois = CommandeData.CmdTptCMMoisDepart;
            }
            Translate();
        }

        private void btnPrecedent_Click(object sender, RoutedEventArgs e)
        {
            // Nothing is written back here, so a month changed on this page is not kept when going
            // back.
            RaiseEvent(new RoutedEventArgs(AbstractProcessController.PreviousStepEvent));
        }

        private void btnSuivant_Click(object sender, RoutedEventArgs e)
        {
            // The order is updated before the event is raised, so the next step already reads the
            // new month and year.
            CommandeData.CmdTptCMAnneeDepart = ucMoisAnnee.Annee;
            CommandeData.CmdTptCMMoisDepart = ucMoisAnnee.Mois;
            RaiseEvent(new RoutedEventArgs(AbstractProcessController.NextStepEvent));
        }

        private void Page_Unloaded(object sender, RoutedEventArgs e)
        {
            WpfUtil.WPFclean(this);
        }
    }
}
