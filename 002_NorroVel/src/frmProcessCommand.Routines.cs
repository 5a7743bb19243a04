/*
 * Routines behind the order-processing form: start-up checks run from the start button, choosing
 * an unused order folder name across several watched directories, finding the latest write time in
 * a directory tree, and small helpers for folder names, kiosk names and file lists.
 * btnDemarrer_Click checks or creates the printer, working, printed-orders and archive
 * directories, loads the photographer, tariffs, channels and options from the service, corrects
 * out-of-range wait times, prepares the album folders and then starts a new BackgroundWorker. Each
 * early return re-enables the log checkbox and the start button so the user can try again.
 * Messages are queued with AddMessageBase and shown by a following ProcessMessageBase call.
 * btnArreter_Click stops the workers, and onBgwClosed restores the buttons and runs PostTraitement
 * once all five monitoring workers are idle.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using NorroVel.Properties;
using Zenrotix.TelriTia.ServiceClient;
using Microsoft.Win32.SafeHandles;
using ICSharpCode.SharpZipLib.Zip;
using System.Net.Mail;
using Zenrotix.TelriTia.ServiceClient.Service;

namespace NorroVel
{
    public partial class FrmProcessCommand : Form
	{
		#region Méthode privées

		/// <summary>
		/// Gathers every directory where an order could already sit: the printer path, each direct
		/// subdirectory of the wait path, and with the album option the albums-to-validate, PJP,
		/// fusion and albums folders. It then tries numbers from 1 upward through orderNameMake and
		/// returns the first name that orderExists does not report. If the names for 1 and 2 are
		/// found, the name built for 3 is returned.
		/// </summary>
		private static string GetNextOrderPathName_PrinterOrder(string cmdLocalPath, bool optionAlbum)
		{
			List<string> containerDirs = new List<string>();
			List<string> ordersAlreadyExists = new List<string>();
			SortedList<int, string> sortedDir = new SortedList<int, string>();

			// Pour éviter le cannibalisme des répertoires d'orders, à mieux paramétrer 
			// en ajoutant le répertoire de traitement et celui d'archives
			containerDirs.Add(Properties.Settings.Default.QSS_PATH);
			// The wait path is used only when it is set and exists, and only its subdirectories
			// are added, not the folder itself.
			if (!String.IsNullOrEmpty(Properties.Settings.Default.ORDER_MANAGER_WAIT_PATH))
			{
				if (Directory.Exists(Properties.Settings.Default.ORDER_MANAGER_WAIT_PATH))
				{
					// Les répertoires des bornes
					containerDirs.AddRange(Directory.GetDirectories(Properties.Settings.Default.ORDER_MANAGER_WAIT_PATH));
				}
			}
			if (optionAlbum)
			{
				containerDirs.Add(Properties.Settings.Default.ORDER_MANAGER_CMD_ALBUMS_NON_VALIDEES_PATH);
				// Only one of the two PJP folders is searched, chosen by the EZ controller
				// setting.
				if (!Settings.Default.ORDER_MANAGER_EZ_CONTROLER)
				{
					containerDirs.Add(Settings.Default.ORDER_MANAGER_EZ_CONTROLER_PJP_MANUEL_PATH);
				}
				else
				{
					containerDirs.Add(Settings.Default.ORDER_MANAGER_EZ_CONTROLER_PJP_AUTO_PATH);
				}
				containerDirs.Add(Properties.Settings.Default.ORDER_MANAGER_CMD_ALBUMS_FUSION_PATH);
				containerDirs.Add(Settings.Default.ORDER_MANAGER_CMD_ALBUMS_PATH);
			}

			// Obtenir un numéro de commande jamais utilisé
			Int32 orderNum = 1;
			do
			{
				string extractPath = orderNameMake(cmdLocalPath, orderNum);
				// The candidate is passed to orderExists with a leading "*" as the pattern to look
				// for in the containers.
				if (orderExists(containerDirs, "*" + extractPath))
				{
					orderNum++;
				}
				else
				{
					return extractPath;
				}
			}
			while (orderNum < 100);
			throw new Exception("No more order number available !!");
		}
		/// <summary>
		/// Returns the directory's own LastWriteTime, or with recursive set, the latest of that
		/// date and the dates of every leaf directory below it. Only directory timestamps are read,
		/// never individual file times.
		/// </summary>
		private DateTime GetDirectoryLastWriteTime(string path, bool recursive)
		{
			// Lire la date du répertoire 
			DateTime currentDate = new DirectoryInfo(path).LastWriteTime;
			if (recursive)
			{
				// Appliquer la fonction récursive
				currentDate = GetDirectoryLastWriteTime(currentDate, path);
			}
			return currentDate;
		}
		/// <summary>
		/// Depth-first walk that threads the running maximum dt through the recursion. Only
		/// directories with no subdirectories compare their own date; intermediate levels just pass
		/// dt on. Example: root written at 10:00 with leaves A at 09:00 and B at 11:00 gives 11:00.
		/// </summary>
		private DateTime GetDirectoryLastWriteTime(DateTime dt, string path)
		{
			// Lire les sous-répertoires
			string[] dirs = Directory.GetDirectories(path);
			if (dirs.Length == 0)
			{
				// Lire la date du répertoire 
				DateTime dirDate = new DirectoryInfo(path).LastWriteTime;
				// Convert.ToDateTime(null) yields DateTime.MinValue, so a dt still at MinValue
				// counts as "no date yet" and is replaced by the first leaf date.
				if (dt == Convert.ToDateTime(null) || dirDate > dt)
				{
					// C'est le plus récent
					return dirDate;
				}
				return dt;
			}
			foreach (string dir in dirs)
			{
				dt = GetDirectoryLastWriteTime(dt, dir);
			}
			return dt;
		}
        /// <summary>
        /// Si les champs de répertoires des commandes d'albums ne sont pas disponibles,
        /// les initialiser dans le répertoire de la tireuse
        /// </summary>
        /// <returns>True si l'initialisation a eu lieu,
        /// false sinon</returns>
        public static bool CheckCommandeAlbumPath()
        {
            // Defaults are built under the parent of the command path. For C:\QSS\Orders,
            // qssCmdDir is C:\QSS, and an empty albums-to-validate setting becomes
            // C:\QSS\OrdersAlbumsAValider.
            string qssCmdDir = Path.GetDirectoryName(Properties.Settings.Default.ORDER_MANAGER_CMD_PATH);
            bool changed = false;
            // Null and empty settings are both treated as unset; a value already present is kept
            // even if the folder does not exist.
            if (Properties.Settings.Default.ORDER_MANAGER_CMD_ALBUMS_NON_VALIDEES_PATH == null
                || Properties.Settings.Default.ORDER_MANAGER_CMD_ALBUMS_NON_VALIDEES_PATH == "")
            {
                // Fixer le répertoire
                Settings.Default.ORDER_MANAGER_CMD_ALBUMS_NON_VALIDEES_PATH = Path.Combine(qssCmdDir, "OrdersAlbumsAValider");
                changed = true;
            }
            if (Properties.Settings.Default.ORDER_MANAGER_CMD_ALBUMS_FUSION_PATH == null
                || Properties.Settings.Default.ORDER_MANAGER_CMD_ALBUMS_FUSION_PATH == "")
            {
                // Fixer le répertoire
                Settings.Default.ORDER_MANAGER_CMD_ALBUMS_FUSION_PATH = Path.Combine(qssCmdDir, "OrdersAlbumsAFusionner");
                changed = true;
            }
            // Settings are written to disk only when at least one default was filled in.
            if (changed)
            {
                Properties.Settings.Default.Save();
            }
            // True is returned on every path, so the return value does not show whether a default
            // was written.
            return true;
        }
        /// <summary>
        /// Comparison for sorting orders: two nulls are equal, a null sorts before any non-null
        /// order, and two non-null orders are ordered by Numero.
        /// </summary>
        private static int CompareCommandeByNumero(Commande x, Commande y)
		{
            if (x == null)
            {
                if (y == null)
                {
                    return 0;
                }
                else // y != null
                {
                    return -1;
                }
            }
            else // x != null
            {
                if (y == null)
                {
                    return 1;
                }
                else // y != null
                {
                    return x.Numero.CompareTo(y.Numero);
                }
            }
		}

        /// <summary>
        /// Méthode appelée lors du click sur le bouton démarrer.
        /// Vérifie divers points, puis démarre le thread de nettoyage du serveur FTP.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void btnDemarrer_Click(object sender, EventArgs e)
		{
			// The working subfolder path is computed up front because it is used both when
			// creating TEMP_DIR and when clearing the folder just before the worker starts.
			string tmpWorkingPath = Path.Combine(Settings.Default.TEMP_DIR, _WORKING_FILES_DIRECTORY);
			// The log choice is read once and the checkbox is locked for the run. Every failure
			// branch below unlocks it again together with the start button.
			_LogToFile = chkEnregistrerDansLog.Checked;
			chkEnregistrerDansLog.Enabled = false;
            btnDemarrer.Enabled = false;
			// Utilisation métier
			AddMessageBase(new MessageThread(_Translator.GetTranslation("FrmProcessCommand.Message.Demarrage"), StatutMessage.INFO));
			ProcessMessageBase();
			// Vérifier l'existence du répertoire tireuse
			if (!Directory.Exists(Settings.Default.QSS_PATH))
			{
				// A missing printer directory is fatal and is not created, unlike the folders
				// checked after it.
				AddMessageBase(new MessageThread(_Translator.GetTranslation("FrmProcessCommand.Message.RepTireuseInexistant"), StatutMessage.FATAL));
				ProcessMessageBase();
				AddMessageBase(new MessageThread(_Translator.GetTranslation("FrmProcessCommand.Message.Arret"), StatutMessage.INFO));
				ProcessMessageBase();
				chkEnregistrerDansLog.Enabled = true;
				btnDemarrer.Enabled = true;
				return;
			}
			
			// Vérifier l'existence du répertoire de travail
			if (!Directory.Exists(Settings.Default.TEMP_DIR))
			{
				AddMessageBase(new MessageThread(_Translator.GetTranslation("FrmProcessCommand.Message.RepTravailInexistant"), StatutMessage.WARN));
				ProcessMessageBase();
				try
				{
					Directory.CreateDirectory(Settings.Default.TEMP_DIR);
					// The working subfolder is created only in this branch, when TEMP_DIR itself
					// was missing; an existing TEMP_DIR without the subfolder is not fixed here.
					if (!Directory.Exists(tmpWorkingPath))
					{
						Directory.CreateDirectory(tmpWorkingPath);
					}
				}
				catch (Exception exTempDir)
				{
					AddMessageBase(new MessageThread(_Translator.GetTranslation("FrmProcessCommand.Message.RepTravailErreurCreation"), StatutMessage.FATAL, exTempDir));
					ProcessMessageBase();
					AddMessageBase(new MessageThread(_Translator.GetTranslation("FrmProcessCommand.Message.Arret"), StatutMessage.INFO));
					ProcessMessageBase();
					chkEnregistrerDansLog.Enabled = true;
					btnDemarrer.Enabled = true;
					return;
				}
			}

			// Vérifier l'existence du répertoire des commandes tirées
			if (!Directory.Exists(Settings.Default.ORDER_MANAGER_CMD_TIREES_PATH))
			{
				// Missing printed-orders folder is only a warning and is created; a creation
				// failure stops the start.
				AddMessageBase(new MessageThread(_Translator.GetTranslation("FrmProcessCommand.Message.RepCmdTireesInexistant"), StatutMessage.WARN));
				ProcessMessageBase();
				try
				{
					Directory.CreateDirectory(Settings.Default.ORDER_MANAGER_CMD_TIREES_PATH);
				}
				catch (Exception exOrderManagerPath)
				{
					AddMessageBase(new MessageThread(_Translator.GetTranslation("FrmProcessCommand.Message.RepCmdTireesErreurCreation"), StatutMessage.FATAL, exOrderManagerPath));
					// In this branch the fatal and stop messages are both queued and then shown by
					// a single ProcessMessageBase call.
					AddMessageBase(new MessageThread(_Translator.GetTranslation("FrmProcessCommand.Message.Arret"), StatutMessage.INFO));
					ProcessMessageBase();
					chkEnregistrerDansLog.Enabled = true;
					btnDemarrer.Enabled = true;
					return;
				}
			}

			// Vérifier l'existence du répertoire des commandes archivées
			if (!Directory.Exists(Settings.Default.ORDER_MANAGER_ARCH_PATH))
			{
				AddMessageBase(new MessageThread(_Translator.GetTranslation("FrmProcessCommand.Message.RepArchivesInexistant"), StatutMessage.WARN));
				ProcessMessageBase();
				try
				{
					Directory.CreateDirectory(Settings.Default.ORDER_MANAGER_ARCH_PATH);
				}
				catch (Exception exOrderArchPath)
				{
					AddMessageBase(new MessageThread(_Translator.GetTranslation("FrmProcessCommand.Message.RepArchivesErreurCreation"), StatutMessage.FATAL, exOrderArchPath));
					AddMessageBase(new MessageThread(_Translator.GetTranslation("FrmProcessCommand.Message.Arret"), StatutMessage.INFO));
					ProcessMessageBase();
					chkEnregistrerDansLog.Enabled = true;
					btnDemarrer.Enabled = true;
					return;
				}
			}

		#region Etape de test de connexion service
			// An exception from any service call or option load in this block lands in the catch,
			// which reports a lost service connection and aborts the start.
			try
			{
				_Photographe = _Service.GetPhotographer(_Demandeur, _Demandeur.Login);
				// The store address is requested only for a photographer with a positive address
				// id; otherwise _AdressePhotographe keeps whatever value it had.
				if (_Photographe != null && _Photographe.AdresseMagasinId > 0)
				{
					_AdressePhotographe = _Service.GetAddress(_Demandeur, _Photographe.AdresseMagasinId);
				}
				_ListPhotographesSousTraites = new List<Photographe>(_Service.GetPhotographersSousTraites(_Demandeur, _Photographe.Id));
				// Subcontracted photographers' addresses are loaded only when at least one
				// subcontracted photographer is returned.
				if (_ListPhotographesSousTraites != null && _ListPhotographesSousTraites.Count > 0)
				{
					_ListAdressesPhotographesSousTraites = new SortedList<int, Adresse>(_Service.GetAddressPhotographesSousTraites(_Demandeur, _Photographe.Id));
				}
				// Tirages du photographe
				_ListTirage = new List<Tirage>(_Service.GetPrintsService(_Demandeur, _Photographe.Id, false));
				_ListChannel = new List<Channel>(_Service.GetChannels(_Demandeur, _Photographe.Id));
				// Paramétrage photographe
				_Options = new OptionsPhotographe(_Service, _Demandeur);
				// Album and template data are fetched only when the options loaded successfully
				// and the matching option is enabled.
				_OptionsChargees = _Options.ChargerOptions();
				if (_OptionsChargees && _Options.OptionAlbum)
				{
					AddMessageBase(new MessageThread(_Translator.GetTranslation("FrmProcessCommand.Message.InitialisationDonneesAlbum"), StatutMessage.INFO, false));
					ProcessMessageBase();
					// Liste des albums du photographe
					_ListAlbumsPhotographe = new SortedList<int, List<int>>();
					Dictionary<int, Int32[]> kvAlbums = _Service.GetAlbumsIdPhotographesSousTraites(_Demandeur, _Photographe.Id);
					// Each album id key is copied into a sorted list with its id array turned into
					// a List; a null or empty dictionary leaves the sorted list empty.
					if (kvAlbums != null && kvAlbums.Count >= 1)
					{
						foreach (Int32 id in kvAlbums.Keys)
						{
							_ListAlbumsPhotographe.Add(id, new List<int>(kvAlbums[id]));
						}
					}
					// Fonds d'albums du photographe
					_ListFondAlbum = new List<FondAlbum>(_Service.GetFondsAlbumService(_Demandeur, _Photographe.Id, false, true));
					// Couvertures du photographe
					_ListCouleurMatiere = new List<CouleurMatiere>(_Service.GetCouleurMatieres(_Demandeur, _Photographe.Id, false, true));
					AddMessageBase(new MessageThread(_Translator.GetTranslation("FrmProcessCommand.Message.FinInitialisationDonneesAlbum"), StatutMessage.INFO, false));
					ProcessMessageBase();
				}
				if (_OptionsChargees && _Options.OptionTemplate)
				{
					AddMessageBase(new MessageThread(_Translator.GetTranslation("FrmProcessCommand.Message.InitialisationDonneesTemplate"), StatutMessage.INFO, false));
					ProcessMessageBase();
					// Liste des templates du photographe
					_ListTemplates = new List<Tirage>(_Service.GetPrintsTemplatesService(_Demandeur, _Photographe.Id, false));
					// Liste des templates zenrotix
					_ListTemplatesZenrotix = new List<TemplateZenrotix>(_Service.GetTemplatesZenrotix(_Demandeur, false));
					AddMessageBase(new MessageThread(_Translator.GetTranslation("FrmProcessCommand.Message.FinInitialisationDonneesTemplate"), StatutMessage.INFO, false));
					ProcessMessageBase();
				}
			}
			catch (Exception exService)
			{
				AddMessageBase(new MessageThread(_Translator.GetTranslation("FrmProcessCommand.Message.ConnexionAuServiceWebPerdue"), StatutMessage.FATAL, exService));
				AddMessageBase(new MessageThread(_Translator.GetTranslation("FrmProcessCommand.Message.Arret"), StatutMessage.INFO));
				ProcessMessageBase();
				chkEnregistrerDansLog.Enabled = true;
				btnDemarrer.Enabled = true;
				return;
			}
		#endregion

			// A base wait time outside the WAIT_MIN to WAIT_MAX range is replaced by
			// DEFAULT_WAIT_TREATMENT_ORDER with a warning. The lower-bound check runs after the
			// upper one, on the possibly replaced value.
			if (_Photographe.TempsAttenteRapatriementCommandesSec > WAIT_MAX)
			{
				AddMessageBase(new MessageThread(_Translator.GetTranslation("FrmProcessCommand.Message.TempsAttenteBaseSuperieur"), StatutMessage.WARN, true));
				ProcessMessageBase();
				// Valeur raisonnable
				_Photographe.TempsAttenteRapatriementCommandesSec = DEFAULT_WAIT_TREATMENT_ORDER;
			}
			if (_Photographe.TempsAttenteRapatriementCommandesSec < WAIT_MIN)
			{
				AddMessageBase( new MessageThread(_Translator.GetTranslation("FrmProcessCommand.Message.TempsAttenteBaseInferieur"), StatutMessage.WARN, true));
				ProcessMessageBase();
				// Valeur raisonnable
				_Photographe.TempsAttenteRapatriementCommandesSec = DEFAULT_WAIT_TREATMENT_ORDER;
			}
			if (_Photographe.TempsAttenteSurveillanceCommandesTireuseSec > WAIT_MAX)
			{
				AddMessageTireuse(new MessageThread(_Translator.GetTranslation("FrmProcessCommand.Message.TempsAttenteTireuseSuperieur"), StatutMessage.WARN, true));
				// Printer warnings use the printer message queue and are displayed by calling the
				// printer worker's progress handler directly with null event data.
				bgwSurveillanceTireuse_ProgressChanged(sender, null);
				// Valeur raisonnable
				_Photographe.TempsAttenteSurveillanceCommandesTireuseSec = DEFAULT_WAIT_TREATMENT_PRINTER;
			}
			if (_Photographe.TempsAttenteSurveillanceCommandesTireuseSec < WAIT_MIN)
			{
				AddMessageTireuse(new MessageThread(_Translator.GetTranslation("FrmProcessCommand.Message.TempsAttenteTireuseInferieur"), StatutMessage.WARN, true));
				bgwSurveillanceTireuse_ProgressChanged(sender, null);
				// Valeur raisonnable
				_Photographe.TempsAttenteSurveillanceCommandesTireuseSec = DEFAULT_WAIT_TREATMENT_PRINTER;
			}
			if (_OptionsChargees)
			{
				#region Options Albums ou Templates
				if (_Options.OptionAlbum || _Options.OptionTemplate)
				{
					// Empty album folder settings are filled first so the existence checks below
					// test real paths.
					CheckCommandeAlbumPath();

					string testOrdersAlbumsAValiderPath = Settings.Default.ORDER_MANAGER_CMD_ALBUMS_NON_VALIDEES_PATH;
					if (!Directory.Exists(testOrdersAlbumsAValiderPath))
					{
						try
						{
                            Directory.CreateDirectory(Settings.Default.ORDER_MANAGER_CMD_ALBUMS_NON_VALIDEES_PATH);
						}
						catch (Exception ex)
						{
							AddMessageBase(new MessageThread(_Translator.GetTranslation("FrmProcessCommand.Message.RepAlbumsNonValidesErreurCreation"), StatutMessage.FATAL, ex));
							AddMessageBase(new MessageThread(_Translator.GetTranslation("FrmProcessCommand.Message.Arret"), StatutMessage.INFO));
							ProcessMessageBase();
							chkEnregistrerDansLog.Enabled = true;
							btnDemarrer.Enabled = true;
							return;
						}
					}

					string testOrdersAlbumsAFusionnerPath = Settings.Default.ORDER_MANAGER_CMD_ALBUMS_FUSION_PATH;
					if (!Directory.Exists(testOrdersAlbumsAFusionnerPath))
					{
						try
						{
                            Directory.CreateDirectory(Settings.Default.ORDER_MANAGER_CMD_ALBUMS_FUSION_PATH);
						}
						catch (Exception ex)
						{
							AddMessageBase(new MessageThread(_Translator.GetTranslation("FrmProcessCommand.Message.RepAlbumsFusionErreurCreation"), StatutMessage.FATAL, ex));
							AddMessageBase(new MessageThread(_Translator.GetTranslation("FrmProcessCommand.Message.Arret"), StatutMessage.INFO));
							ProcessMessageBase();
							chkEnregistrerDansLog.Enabled = true;
							btnDemarrer.Enabled = true;
							return;
						}
					}

					// Utilité pour la zone de texte
					// ORDER_MANAGER_CMD_ALBUMS_NON_VALIDEES_PATH : kiosk/ -> BooksExtraData
					string onlineSubDir = Path.Combine(Path.GetDirectoryName(Settings.Default.ORDER_MANAGER_CMD_ALBUMS_NON_VALIDEES_PATH), "BooksExtraData");
					_ZoneTextesCommandesAlbumPath = onlineSubDir;
					if (!Directory.Exists(_ZoneTextesCommandesAlbumPath))
					{
						try
						{
							Directory.CreateDirectory(_ZoneTextesCommandesAlbumPath);
						}
						catch (Exception)
						{
							// A failure here logs only the stop message, with no fatal message or
							// exception attached.
							AddMessageBase(new MessageThread(_Translator.GetTranslation("FrmProcessCommand.Message.Arret"), StatutMessage.INFO));
							ProcessMessageBase();
							chkEnregistrerDansLog.Enabled = true;
							btnDemarrer.Enabled = true;
							return;
						}
					}
				}
				#endregion
			}

			// Clear les Commandes Dépots du répertoire de travail
			ClearTempDirectory(tmpWorkingPath);

			// Changer l'image service
			if(_ToolStripButtonService!=null && _ToolStripButtonOk!=null)
				_ToolStripButtonService.Image = _ToolStripButtonOk;

			#region Thread rapatriement
			// A new worker is built on each start, and its three handlers are attached before
			// RunWorkerAsync so no event is missed. Progress reporting and cancellation are both
			// enabled.
			bgwNettoyageServeurFTP = new BackgroundWorker();
			bgwNettoyageServeurFTP.WorkerReportsProgress = true;
			bgwNettoyageServeurFTP.WorkerSupportsCancellation = true;
			bgwNettoyageServeurFTP.DoWork += new DoWorkEventHandler(bgwNettoyageServeurFTP_DoWork);
			bgwNettoyageServeurFTP.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgwNettoyageServeurFTP_RunWorkerCompleted);
			bgwNettoyageServeurFTP.ProgressChanged += new ProgressChangedEventHandler(bgwNettoyageServeurFTP_ProgressChanged);
			#endregion

			btnDemarrer.Enabled = false;
			btnArreter.Enabled = true;
			
			// The stop-by-user flag is cleared before the worker starts; btnArreter_Click sets it
			// back to true.
			this.ArretRapatriementParDemandeur = false;
			bgwNettoyageServeurFTP.RunWorkerAsync();
		}

        private void btnArreter_Click(object sender, EventArgs e)
        {
            // Stop(true) runs before the user-stop flag is set.
            Stop(true);
            this.ArretRapatriementParDemandeur = true;
        }

		/// <summary>
		/// Replaces each character found in c_stringToFolderNameInvalidChars with '_' and copies
		/// runs of valid characters in whole chunks. The input string itself is returned when
		/// nothing needs replacing, so an empty string comes back as is. A null argument throws
		/// when the foreach starts.
		/// </summary>
		public static string stringToFolderName(string str)
		{
			string result = null;
			Int32 lastCheckedIndex = -1;
			// iValid holds the start index of the current run of valid characters, or -1 while no
			// such run is open.
			Int32 iValid = -1;
			foreach (char c in str)
			{
				lastCheckedIndex++;
				// Mettre tous les caractères non imprimables
				if (c_stringToFolderNameInvalidChars.IndexOf(c) < 0)
				{
					if (iValid < 0)
					{
						// Le dernier caractère n'était pas à remplacer: on le met
						iValid = lastCheckedIndex;
					}
					continue;
				}

				// Le dernier caractère était à remplacer

				if (result == null)
				{
					result = "";
				}

				// Ajouter les caractères valides précédents
				if (iValid >= 0 && lastCheckedIndex > iValid)
				{
					result += str.Substring(iValid, lastCheckedIndex - iValid);
				}
				// Vérication sommaire de l'intégrité
				if (result.Length != lastCheckedIndex)
				{
					throw new Exception("stringToFolderName: internal pb");
				}

				// Ajouter une quille
				result += '_';
				iValid = -1;
			}
			if (result == null)
			{
				return str;
			}
			// Moving lastCheckedIndex one past the end lets the Substring below take the trailing
			// valid run up to the last character.
			lastCheckedIndex++;

			// Ajouter le reste des caractères valides
			if (iValid > 0 && lastCheckedIndex > iValid)
			{
				result += str.Substring(iValid, lastCheckedIndex - iValid);
			}
			return result;
		}
		

		/// <summary>
		/// Online orders, whose CmdLocale is false, all map to the shared online waiting folder
		/// name; local orders use the consumer's name.
		/// </summary>
		private string recupKioskName(Commande cmd)
		{
			if (cmd.CmdLocale == false)
			{
				return _WAITING_ORDERS_ONLINE_DIR;
			}
			else
			{
				return cmd.ConsommateurNom;
			}
		}

		private void onBgwClosed()
		{
			// Takes effect only when none of the five monitoring workers is busy, so only the last
			// one to finish restores the buttons and runs PostTraitement.
			if (!bgwSurveillanceBase.IsBusy && !bgwSurveillanceBaseCmdToDownload.IsBusy && !bgwSurveillanceTireuse.IsBusy && !bgwSurveillanceFusionAlbum.IsBusy && !bgwSurveillanceBorne.IsBusy)
			{
				AddMessageBase(new MessageThread(_Translator.GetTranslation("FrmProcessCommand.Message.Arret"), StatutMessage.INFO));
				ProcessMessageBase();
				btnArreter.Enabled = false;
				btnDemarrer.Enabled = true;
				PostTraitement();
			}
		}

		/// <summary>
		/// Obtenir la liste des paths de fichiers à partir d'un dossier
		/// </summary>
		/// <param name="dirName"></param>
		/// <returns></returns>
		private List<string> ObtenirFichiers(string dirName)
		{
			// Lists only the top-level files of dirName. Any path whose lowercase form contains
			// "thumbs.db" is skipped, and since the whole path is tested, a matching folder name
			// in dirName would exclude every file.
			List<string> fl = new List<string>();
			string[] files = Directory.GetFiles(dirName);
			foreach (string f in files)
			{
				if (f.ToLower().Contains("thumbs.db"))
				{
					// passer le fichier thumbs.db
					continue;
				}

				// AJouter le path du fichier dans la liste
				fl.Add(f);
			}

			return fl;
		}
        #endregion
    }
}
