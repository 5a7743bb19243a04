/*
 * Shows a three-step progress display whose step titles are filled with translated text when the
 * control loads. The first step always gets the image-processing title. The second and third steps
 * get either image-transfer and order-creation titles or archive-generation and archive-copy
 * titles, chosen by ModeEnvoi. ModeEnvoi must therefore be set before Loaded fires, or Translate
 * called again afterwards.
 */
using System.Windows;
using System.Windows.Controls;

namespace TelriTia
{
    /// <summary>
    /// Interaction logic for UserControlInfoProgressionEnvoiCommande.xaml
    /// </summary>
    public partial class UserControlInfoProgressionEnvoiCommande : UserControl
    {
        /// <summary>
        /// Defaults to false, so the parameterless constructor gives the archive titles.
        /// </summary>
        private bool _ModeEnvoi;
        public bool ModeEnvoi
        {
            get { return _ModeEnvoi; }
            set { _ModeEnvoi = value; }
        }

        public UserControlInfoProgressionEnvoiCommande()
        {
            InitializeComponent();
        }

        public UserControlInfoProgressionEnvoiCommande(bool modeEnvoi)
        {
            InitializeComponent();

            _ModeEnvoi = modeEnvoi;
        }

        /// <summary>
        /// Reads ModeEnvoi at call time, so changing the property later leaves the shown titles
        /// stale until this runs again.
        /// </summary>
        public void Translate()
        {
            ucProgPremiereEtape.Titre = App.TRANSLATOR.GetTranslation("UserControlInfoProgressionEnvoiCommande.TitreTraitementImages");

            if (this.ModeEnvoi)
            {
                ucProgDeuxiemeEtape.Titre = App.TRANSLATOR.GetTranslation("UserControlInfoProgressionEnvoiCommande.TitreTransfertImages");
                ucProgTroisiemeEtape.Titre = App.TRANSLATOR.GetTranslation("UserControlInfoProgressionEnvoiCommande.TitreCreationCommande");
            }
            else
            {
                ucProgDeuxiemeEtape.Titre = App.TRANSLATOR.GetTranslation("UserControlInfoProgressionEnvoiCommande.TitreGenerationArchive");
                ucProgTroisiemeEtape.Titre = App.TRANSLATOR.GetTranslation("UserControlInfoProgressionEnvoiCommande.TitreCopieArchive");
            }
        }

        public void InitInfoProgressionTraitement()
        {
        }

      

        /// <summary>
        /// Runs on each Loaded event, so the titles are re-applied whenever the control is loaded
        /// again.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            Translate();
        }

      
    }
}
