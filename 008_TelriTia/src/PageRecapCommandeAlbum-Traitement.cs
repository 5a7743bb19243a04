/*
 * Names each order's output folder and runs the background work that turns a prepared order into
 * processed images, copies, an archive or a server order. Two naming schemes are chosen from the
 * photographer settings: the classical one is a five-digit counter, the machine name and the day,
 * and the printer one is the kiosk id, two zeros and a three-digit counter. InitNextNumCmd must
 * run first to seed the static _LastNumCommande from folders under Orders. Each GetLastNextNumCmd
 * call then advances it, and CurrentNumCmd caches one value per page. The thread methods fill a
 * ProgressionData's result flags step by step and then pass it to FinTraitementCommande.
 */
using Zenrotix.TelriTia.ServiceClient.Service;
using System;
using System.IO;
using System.Windows.Controls;
using System.Windows.Threading;
using Zenrotix.TelriTia.Tools;

namespace TelriTia
{
    public partial class PageRecapCommandeAlbum : Page, IMenuHandler
    {
        /// <summary>
        /// Any non-zero KioskOrderNaming on the photographer selects the printer scheme. A missing
        /// photographer or a zero value falls back to classical, so only these two values are ever
        /// returned.
        /// </summary>
        public static KioskOrderNaming KioskOrderNamingMode
        {
            get
            {
                if (App.ENVIRONNEMENT.Photographe == null || App.ENVIRONNEMENT.Photographe.KioskOrderNaming == 0)
                    return KioskOrderNaming.Classical;
                return KioskOrderNaming.PrinterOrder;
            }
        }

        /// <summary>
        /// Valid only for consumers of type 'B'. The kiosk number is read from the Prenom field and
        /// must parse to 1..99, or an exception is thrown. Its two-digit form fills the kiosk part
        /// of printer-scheme folder names.
        /// </summary>
        public static int KioskID
        {
            get
            {
                Consommateur cons = App.ENVIRONNEMENT.Consommateur;
                if (cons.TypeCons != 'B')
                    throw new Exception("Internal problem: Not in kiosk mode");

                int i = 0;
                if (!int.TryParse(cons.Prenom, out i) || i <= 0 || i > 99)
                    throw new Exception("Internal problem: Kiosk ID invalid (" + cons.Prenom + ")");
                return i;
            }
        }

        /// <summary>
        /// Builds a folder name from an order number. Printer scheme: numero must be 0..999 and the
        /// result has 8 characters, so kiosk 7 with numero 42 gives "o0700042". Classical: the
        /// number padded to five digits, the machine name and the day as yyMMdd, joined by '-'. For
        /// example, 12 on machine "POS-3" gives "00012-POS_3-" followed by the day.
        /// </summary>
        public static string FormaterNomRepertoire(int numero)
        {
            if (KioskOrderNamingMode == KioskOrderNaming.PrinterOrder)
            {
                if (numero < 0 || numero > 999)
                    throw new Exception("Internal problem: Order ID invalid (" + numero.ToString() + ")");

                string formatted = string.Format("o{0:00}{1:00}{2:000}", KioskID, 0, numero);
                return formatted;
            }
            else
            {
                // Hyphens in the machine name become underscores, so the machine part never adds a
                // '-' of its own to the split done in ExtraireElementsNomRepertoire.
                string machineName = System.Environment.MachineName.Replace("-", "_");
                string date = string.Format("{0:yyMMdd}", DateTime.Now);
                string formatted = string.Format("{0:00000}-{1}-{2}", numero, machineName, date);
                return formatted;
            }
        }


        /// <summary>
        /// Classical names only. Splitting on '-' gives [number, machine, day], and
        /// GetLastNextNumCmd_Classical reads these as elements[0] and elements[2].
        /// </summary>
        public static string[] ExtraireElementsNomRepertoire(string nomRepertoire)
        {
            if (KioskOrderNamingMode != KioskOrderNaming.Classical)
                throw new Exception("Internal problem: Naming convention: Bad call");

            string[] elements = nomRepertoire.Split(new string[] { "-" }, StringSplitOptions.None);

            return elements;
        }

        /// <summary>
        /// Seeds _LastNumCommande from the order folders already on disk. GetLastNextNumCmd and
        /// both of its variants read that field and need it set.
        /// </summary>
        public static void InitNextNumCmd()
        {
            // Note: Dans le mode printer order, il n'est pas possible d'attribuer un numéro unique pour tous les kiosk via les fichiers locaux seuls.
            // Et à vrai dire, il est difficile d'imaginer un moyen (raisonnable).
            if (KioskOrderNamingMode == KioskOrderNaming.PrinterOrder)
                InitNextNumCmd_PrintOrder();
            else if (KioskOrderNamingMode == KioskOrderNaming.Classical)
                InitNextNumCmd_Classical();
            else
                throw new Exception("Internal problem: Naming convention unknown");
        }

        static void InitNextNumCmd_Classical()
        {
            string date = string.Format("{0:yyMMdd}", DateTime.Now);

            // Orders is created when missing, because Directory.GetDirectories throws on a folder
            // that does not exist.
            if (!Directory.Exists("Orders"))
                Directory.CreateDirectory("Orders");

            // Recherche du numero d'ordre max
            string[] reps = Directory.GetDirectories("Orders", "*-" + date, SearchOption.AllDirectories);
            // When no folder exists for today, the counter is seeded with number 0, so the day's
            // first order gets 00001.
            if (reps.Length == 0)
            {
                _LastNumCommande = FormaterNomRepertoire(0);
                return;
            }
            // Extraction des noms de répertoire
            for (int i = 0; i < reps.Length; i++)
                reps[i] = Path.GetFileName(reps[i]);

            // Names start with the zero-padded counter, so the sort puts the highest number last.
            // Folders with the same day from other machines also match the mask and take part in
            // the maximum.
            Array.Sort(reps);

            string last = reps[reps.Length - 1];

            _LastNumCommande = last;
        }

        /// <summary>
        /// Finds the highest "o&lt;kiosk&gt;00nnn" folder for this kiosk anywhere under Orders.
        /// When none exists, it seeds "o&lt;kiosk&gt;00000", so the next order gets 001.
        /// </summary>
        static void InitNextNumCmd_PrintOrder()
        {
            if (!Directory.Exists("Orders"))
                Directory.CreateDirectory("Orders");

            // Recherche dans "Orders" des répertoires au nom "o<kiosk-id>00<num>"
            // et récupération du plus grand.

            string maskDir = string.Format("o{0:00}{1:00}*", KioskID, 0);
            string[] reps = Directory.GetDirectories("Orders", maskDir, SearchOption.AllDirectories);

            // Extraction des noms de répertoire
            string lastDirName = null;
            for (int i = 0; i < reps.Length; i++)
            {
                string dirName = Path.GetFileName(reps[i]);
                // Only names with the scheme's exact 8 characters are kept, so a plain string
                // comparison orders them by counter.
                if (dirName.Length != 8)
                    continue;
                if (lastDirName == null || lastDirName.CompareTo(dirName) < 0)
                    lastDirName = dirName;
            }
            if (lastDirName == null)
            {
                _LastNumCommande = FormaterNomRepertoire(0);
                return;
            }
            _LastNumCommande = lastDirName;
        }

        /// <summary>
        /// Returns the same number on every read until m_CurrentNumCmd is cleared; only the first
        /// read advances the shared counter through GetLastNextNumCmd. The lock keeps two threads
        /// from both advancing it for one page.
        /// </summary>
        public string CurrentNumCmd
        {
            get
            {
                // Une fonction getter
                // - Return the current numCmd, but if the caller just called InitNextNumCmd, current
                //   numCmd is not yet defined so:
                // - If _m_CurrentNumCmd is not set (meaning, InitNextNumCmd as been called and
                //   current num cmd has not yet been defined), then return result from GetLastNextNumCmd.
                lock (m_CurrentNumCmdLock)
                {
                    if (m_CurrentNumCmd != null)
                        return m_CurrentNumCmd;

                    return m_CurrentNumCmd = GetLastNextNumCmd();
                }
            }
        }

        public static string GetLastNextNumCmd()
        {
            // Une fonction getter
            // - Return the result from GetLastNextNumCmd.

            if (KioskOrderNamingMode == KioskOrderNaming.PrinterOrder)
                return GetLastNextNumCmd_PrintOrder();

            else if (KioskOrderNamingMode == KioskOrderNaming.Classical)
                return GetLastNextNumCmd_Classical();
            else
                throw new Exception("Internal problem: Naming convention unknown");
        }

        /// <summary>
        /// Requires _LastNumCommande in classical form. If its day is not today, the folders are
        /// rescanned for today first, so the counter restarts each day. Example:
        /// "00041-K_1-&lt;today&gt;" becomes "00042-&lt;this machine&gt;-&lt;today&gt;", because
        /// the machine part always comes from this machine's name.
        /// </summary>
        public static string GetLastNextNumCmd_Classical()
        {
            string[] elements = ExtraireElementsNomRepertoire(_LastNumCommande);

            // Recupère la date du jour pour comparer 
            string date = string.Format("{0:yyMMdd}", DateTime.Now);

            // Si la date du jour est supérieure à la date indiquée dans le répertoire courant alors On réinitialise le numéro de commande
            if (date != elements[2])
            {
                // Changement du jour : reset du numero d'ordre
                InitNextNumCmd();
                elements = ExtraireElementsNomRepertoire(_LastNumCommande);
            }
              
             // récupère le numéro de commande
            int iNum = int.Parse(elements[0]) + 1;
            _LastNumCommande = FormaterNomRepertoire(iNum);
            return _LastNumCommande;
        }

        /// <summary>
        /// Takes the last three digits of _LastNumCommande, adds one and wraps 999 back to 1. It
        /// skips any number whose folder already exists in Orders\Ready, Orders\Archive or
        /// Orders\Direct. Example: "o0700999" becomes "o0700001", or "o0700002" if Ready\o0700001
        /// exists. It throws after 1001 consecutive collisions, and _LastNumCommande always holds
        /// the last name tried.
        /// </summary>
        public static string GetLastNextNumCmd_PrintOrder()
        {
            //
            // Rules: At startup, if no order found, set first id (1)
            // - When success to save, if order_id > 999, then order_id = 1
            // - When error during save, leave order_id as is

            if (_LastNumCommande.Length != 8)
                throw new Exception("Internal problem: _LastNumCommande invalid");

            int num = 0;
            if (!int.TryParse(_LastNumCommande.Substring(5), out num))
                throw new Exception("Internal problem: _LastNumCommande/num order invalid");

            string countDirs = Path.Combine("Orders", "Ready");
            string archiveDirs = Path.Combine("Orders", "Archive");
            string directDirs = Path.Combine("Orders", "Direct");

            int tries = 0;
            while (true)
            {
                // Check that order id doesn't collide with printer folders.
                if (tries > 1000)
                    throw new Exception("Print number exceeded !!");
                num += 1;
                if (num > 999)
                    num = 1;

                _LastNumCommande = FormaterNomRepertoire(num);

                string dir1 = Path.Combine(countDirs, _LastNumCommande);
                string dir2 = Path.Combine(archiveDirs, _LastNumCommande);
                string dir3 = Path.Combine(directDirs, _LastNumCommande);

                if (!Directory.Exists(dir1) && !Directory.Exists(dir2) && !Directory.Exists(dir3))
                    return _LastNumCommande;

                tries++;
            }
        }

        /// <summary>
        /// Thread entry point; env must be a ProgressionData. The three result flags start at
        /// false, CmdForImprimanteBorne picks one pipeline, and FinTraitementCommande then receives
        /// the same object.
        /// </summary>
        private void ThreadTraitementCommande(object env)
        {
            ProgressionData prog = env as ProgressionData;

            prog.ResultatTraitementImages = false;
            prog.ResultatTransfertImages = false;
            prog.ResultatCreationCommande = false;

            if (prog.CmdForImprimanteBorne == true)
            {
                ThreadTraitementCommande_ImprimanteBorne(prog);
            }
            else
            {
                ThreadTraitementCommande_NorroVel(prog);
            }

            FinTraitementCommande(prog);
        }

        /// <summary>
        /// Lab pipeline: image preparation, then either a transfer to the server (outside a local
        /// kiosk) or a local copy followed by cleanup of the temp files (local kiosk). Offline
        /// kiosks are refused with an exception.
        /// </summary>
        private void ThreadTraitementCommande_NorroVel(ProgressionData prog)
        {
            bool kiosk = (App.MODE == ParamHelper.ApplicationTarget.BORNE) && App.KIOSK_TYPE == ParamHelper.KioskType.LOCAL;

            if (App.KIOSK_TYPE == ParamHelper.KioskType.OFFLINE)
            {
                throw new Exception("ThreadTraitementCommande_NorroVel: unexpected call in offline mode");
            }

            bool success = true;
            bool resultat = TraitementImages(prog, TraitementImage_NorroVel);
            if (resultat == false)
            {
                prog.ResultatTraitementImages = false;
                success = false;

                // These two fields record whether prepared images exist and where they are. A
                // failure clears both.
                _preparationImagesEffectuee = false;
                _pathPreparationImages = "";
            }
            else
            {
                _preparationImagesEffectuee = true;
                _pathPreparationImages = prog.PathTemp;
            }

            // Copy images to ALVIRIO lab
            if (success)
            {
                if (!kiosk)
                {
                    bool res = this.TransfertImages(prog);
                    if (res == false)
                    {
                        prog.ResultatTransfertImages = false;
                        success = false;
                    }
                }
                else
                {
                    bool res = CopieImages(prog, OutputMode.NorroVel);
                    if (res)
                        CleanTmp(prog);
                    else
                        success = false;
                }
            }

            // Backup files are sent whenever the app is not a local kiosk, even after an earlier
            // step failed. The order itself is sent only if every step before it succeeded.
            if (kiosk == false && TransfertBackUpFiles(prog) == false)
            {
                success = false;
            }

            if (success && kiosk == false) // No commande if in kiosk mode
            {
                bool res = this.EnvoiCommande(prog);
                if (res == false)
                {
                    prog.ResultatCreationCommande = false;
                    success = false;
                }
            }
        }

        /// <summary>
        /// Kiosk printer pipeline. Local and offline kiosks both count as kiosk here, so neither
        /// sends an order to the server. Printing runs last and only if every earlier step
        /// succeeded.
        /// </summary>
        private void ThreadTraitementCommande_ImprimanteBorne(ProgressionData prog)
        {
            bool kiosk = (App.MODE == ParamHelper.ApplicationTarget.BORNE) && (App.KIOSK_TYPE == ParamHelper.KioskType.LOCAL || App.KIOSK_TYPE == ParamHelper.KioskType.OFFLINE);

            bool success = true;
            bool resultat = TraitementImages(prog, TraitementImage_ImprimanteBorne);
            if (resultat == false)
            {
                prog.ResultatTraitementImages = false;
                success = false;

                _preparationImagesEffectuee = false;
                _pathPreparationImages = "";
            }
            else
            {
                _preparationImagesEffectuee = true;
                _pathPreparationImages = prog.PathTemp;
            }

            // Copy images to printer
            if (success)
            {
                // Any kiosk type other than LOCAL selects the offline output mode.
                OutputMode mde = App.KIOSK_TYPE == ParamHelper.KioskType.LOCAL ? OutputMode.BorneLocal : OutputMode.BorneOffline;
                bool res = CopieImages(prog, mde);
                if (res)
                    this.CleanTmp(prog);
                else
                    success = false;
            }

            if (success && !kiosk) // No commande if in kiosk or offline mode
            {
                bool res = this.EnvoiCommande(prog);
                if (res == false)
                {
                    prog.ResultatCreationCommande = false;
                    success = false;
                }
            }

            // A printing failure is reported through ResultatTraitementImages, the same flag used
            // for a failure in image preparation.
            if (success && (ImprimerImages(prog) == false))
            {
                prog.ResultatTraitementImages = false;
            }
        }

        /// <summary>
        /// Save-to-media pipeline: prepares the images, builds an archive, then copies it to the
        /// chosen media. Each step runs only if the one before it succeeded.
        /// </summary>
        private void ThreadTraitementCommandeSaveMedia(object env)
        {
            ProgressionData prog = env as ProgressionData;

            prog.ResultatTraitementImages = false;
            prog.ResultatGenerationArchive = false;
            prog.ResultatCopieArchive = false;

            bool success = true;

            // Traitement images
            bool resultat = TraitementImages(prog, TraitementImage_NorroVel);
            if (resultat == false)
            {
                prog.ResultatTraitementImages = false;
                success = false;

                this._preparationImagesEffectuee = false;
                this._pathPreparationImages = "";
            }
            else
            {
                this._preparationImagesEffectuee = true;
                this._pathPreparationImages = prog.PathTemp;
            }

            // Generation de l'archive tar.gz
            if (success)
            {
                TraitementGenerationArchive(prog);
                if (prog.ResultatGenerationArchive == false)
                {
                    prog.ResultatGenerationArchive = false;
                    success = false;
                }
            }

            // Copy l'archive au dispositif USB
            if (success)
            {
                string srcPathFilename = this._pathZipGenere;
                // A non-empty m_mediaSavePath wins. Otherwise the name of the drive selected in
                // _ucSaveMedia is the destination.
                string dstPath = String.IsNullOrEmpty(m_mediaSavePath) ? this._ucSaveMedia.MediaSelectionne.drive.Name : m_mediaSavePath;
                // Any exception from the copy is swallowed. ResultatCopieArchive keeps the false
                // set at the start unless the call had already changed it, and
                // FinTraitementCommande still runs.
                try
                {
                    TraitementCopieArchive(prog, srcPathFilename, dstPath);
                    if (prog.ResultatCopieArchive == false)
                    {
                        prog.ResultatCopieArchive = false;
                        success = false;
                    }
                }
                catch { }
            }

            FinTraitementCommande(prog);
        }
    }
}
