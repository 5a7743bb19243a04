using System;
using System.Windows.Forms;
using Zenrotix.Tools;
using System.IO;
using System.Diagnostics;
using NorroVel.Properties;

namespace NorroVel
{
    static class Program
    {
        /// <summary>
        /// Point d'entrée principal de l'application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Only another process with the same name and the same executable path counts as a
            // running copy; a copy from another folder may still start.
            Process[] processes = Process.GetProcessesByName("NorroVel");
            if (processes.Length > 1)
            {
                string mainModule = Process.GetCurrentProcess().MainModule.FileName;
                foreach (var item in processes)
                {
                    if (item.Id != Process.GetCurrentProcess().Id && mainModule == item.MainModule.FileName) //if the processes as the same name, they can be different !! on ne peut pas utiliser item.MainModule.FileName seul car currentProcess seul resembles pour item actuel
                    {
                        // Exits quietly when a copy is already running.
                        return;
                    }
                }
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Copies settings from the previous version once, then clears the flag and saves so
            // later runs skip it.
            if (Settings.Default.CALL_UPGRADE)
            {
                Settings.Default.Upgrade();
                Settings.Default.CALL_UPGRADE = false;
                Settings.Default.Save();
            }

            if (Settings.Default.CONFIG_VALID)
            {
                // With a valid configuration the main window opens without sign-in.
                Application.Run(new FrmMDI());
            }
            else
            {
                string resxPath = GetRessourcePath();

                //check for a translation file
                bool translationFounded = false;
                try
                {
                    string[] files = Directory.GetFiles(resxPath, Settings.Default.RESX_BASE_NAME + "*.resources");
                    translationFounded = (files.Length > 0);
                }
                catch
                {
                }
                if (!translationFounded)
                {
                    //on a pas trouvé de translation on essaye de tomber sur l'anglais
                    string enPath = Path.Combine(resxPath, "English");
                    // The English subfolder is used only if it exists; otherwise the path stays as
                    // it was.
                    if (Directory.Exists(enPath))
                    {
                        resxPath = enPath;
                    }
                }

                Translator translator = new Translator(resxPath, Settings.Default.RESX_BASE_NAME);

                translator.SetResourceManagerGraphique(NorroVel.Properties.ResourcesGraphiques.ResourceManager);

                if (args.Length > 0)
                {
                    // Only these exact two arguments open setup; any other argument ends the
                    // program without a window.
                    if (args.Length == 2 && args[0].Equals("-config") && args[1].Equals("2260"))
                    {
                        FrmAuthentification frmAuthentificationConfig = new FrmAuthentification(translator);
                        frmAuthentificationConfig.ShowDialog();
                        if (frmAuthentificationConfig.CanAccess)
                        {
                            Application.Run(new FrmPrefetch(translator));
                        }
                    }
                }
                else
                {
                    FrmAuthentification frmAuthentification = new FrmAuthentification(translator);
                    frmAuthentification.ShowDialog();
                    if (frmAuthentification.CanAccess)
                    {
                        // If sign-in fails, Main returns and the program ends.
                        Application.Run(new FrmPrefetch(translator));
                    }
                }

            }
        }

        public static string GetRessourcePath()
        {
            string resx = "";
            // A null or empty setting falls through to the base resource folder under the
            // executable.
            if (Settings.Default.REP_RESX_CURRENT_LANGAGE != null && Settings.Default.REP_RESX_CURRENT_LANGAGE != "")
            {
                if (Directory.Exists(Settings.Default.REP_RESX_CURRENT_LANGAGE))
                {
                    resx = Settings.Default.REP_RESX_CURRENT_LANGAGE;
                }
                else //dans les settings on a un chemin qui peut etre obsolète c est handler ici
                {
                    //On sait que la destination est Resx/ (Équivalent Path.GetDirectoryName(Application.ExecutablePath)
                    string notran = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), Settings.Default.REP_RESX);

                    //on suppose que dans les settings on trouvera localement un chemin torturé qui pointent vers un point communs : Ces repertoires se termine tous par "TRANSLATION"
                    int indtran = Settings.Default.REP_RESX_CURRENT_LANGAGE.ToUpper().IndexOf("TRANSLATION");
                    // The match must come after the start of the string. For
                    // "D:\Old\Translation\French", indtran is 7, which gives "<exe
                    // folder>\Translation\French". A value that starts with "Translation" goes to
                    // the else branch instead.
                    if (indtran > 0)
                    {
                        resx = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), Settings.Default.REP_RESX_CURRENT_LANGAGE.Substring(indtran));
                    }
                    else
                    {
                        resx = Path.Combine(notran, Settings.Default.REP_RESX_CURRENT_LANGAGE);
                    }
                    //si indtran est tortueux et l'on ne trouve pas avec resx c'est le repertoire principal que l'on essayera
                    if (!Directory.Exists(resx))
                    {
                        resx = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), Settings.Default.REP_RESX);
                    }
                }
            }
            else
            {
                resx = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), Settings.Default.REP_RESX);
            }
            return resx;
        }
    }
}
