using System.Windows;

namespace TelriTia
{
    /// <summary>
    /// Fenêtre d'attente affichée pendant le démarrage (App) : logo du photographe et avancement.
    /// </summary>
    public partial class WindowStartup : Window
    {
        public WindowStartup()
        {
            InitializeComponent();
            App.ExeLogoLoad(imgLogo);
        }

        /// <summary>
        /// Avancement du démarrage en pourcentage (0 à 100), affiché aussitôt.
        /// </summary>
        public void Progression(int pourcentage)
        {
            pbProgression.Value = pourcentage;
            this.Refresh();
        }

        /// <summary>
        /// Libère le logo affiché, avant que son fichier ne soit remplacé.
        /// </summary>
        public void LogoReset()
        {
            imgLogo.Source = null;
        }

        /// <summary>
        /// Recharge le logo depuis le dossier de l'exécutable.
        /// </summary>
        public void LogoUpdate()
        {
            App.ExeLogoLoad(imgLogo);
        }
    }
}
