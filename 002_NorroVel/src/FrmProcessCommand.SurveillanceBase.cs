/*
 * Polls an order service in the background for orders whose images must be fetched, brings each
 * order's image files in over FTP or from a local folder, XOR-decodes them when needed, and turns
 * them into print orders in a waiting folder. DoWork repeats a fetch-then-sleep cycle until
 * doWork_toCancel is set, and passes each non-empty batch to doWork_traitementCommandes. Service,
 * translator and photographer data are shared through m_frmCmd. m_statFtp and a per-order stage
 * value record how far work got, so the catch block can log the failed step and remove partly
 * built folders. Remote order status moves through ANL, RAP, RAT, CRO or NVAL as steps succeed.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.Tools;
using Zenrotix.Drawing;
using System.IO;

namespace NorroVel
{
	public partial class FrmProcessCommand : Form
	{
		/// <summary>
		/// Severity levels for log messages, declared in alphabetical rather than severity order.
		/// </summary>
		public enum StatutMessage
		{
			DEBUG,
			ERROR,
			FATAL,
			INFO,
			WARN
		}

		#region Surveillance base de données

		/// <summary>
		/// Surveillance de la base de données (fond).
		/// </summary>
		private partial class SurveillanceBaseCtx
		{

			/// <summary>
			/// Runs the background loop: one-time setup, then a fetch, process and wait pass
			/// repeated until doWork_toCancel is set. Each pass ends with a wait before the next
			/// fetch, even when the fetch failed or returned nothing.
			/// </summary>
			public void DoWork(DoWorkEventArgs e)
			{
				this.doWork_init(e);
				this.doWork_chargementImagesFondsEtCouv(e);
				// Keeps the "loading disabled" message to one log line while the merge-only
				// setting stays on; it is reset once a real fetch happens.
				bool _printNotifMessAlreadyLoged = false;
				while (!doWork_toCancel)
				{
					// Called at the start of every pass, before any order is read.
					m_frmCmd.MailToUnlockProcess();
					Commande[] commandes = null;
					// Lecture des commandes dans la base des tirages contenant des images à rapatrier.
					try
					{
						// In merge-only mode no orders are requested, so commandes stays null and
						// the pass goes straight to the wait.
						if (NorroVel.Properties.Settings.Default.ORDER_MANAGER_MERGE_ONLY)
						{
							if (!_printNotifMessAlreadyLoged)
							{
								AddLogSurveillanceBaseInfo(m_frmCmd._Translator.GetTranslationDflt("FrmProcessCommand.Message.ChargementCommandesARapatrierDesactive", "New orders load disabled"), false);
								_printNotifMessAlreadyLoged = true;
							}					
						}
						else if (!m_frmCmd.ConnectToService())
						{
							// Ecriture dans la surveillance de base tout en affichant dans le label d'interface utilisateur.
							AddLogSurveillanceBaseError(m_frmCmd._Translator.GetTranslation("FrmProcessCommand.Message.ConnexionAuServiceWebPerdue"), false);
						}
						else
						{
							_printNotifMessAlreadyLoged = false;
							// Album and template orders are asked for only when options are loaded
							// and the matching option is on; m_bCmdLocale picks local or remote
							// orders.
							commandes = m_frmCmd._Service.GetAllTypesOrdersToRetrieveForPhotographer(m_frmCmd._Demandeur, m_frmCmd._Photographe.Id, m_bCmdLocale, m_frmCmd._OptionsChargees && m_frmCmd._Options.OptionAlbum, m_frmCmd._OptionsChargees && m_frmCmd._Options.OptionTemplate);
						}

					}
					catch (Exception exception)
					{
						// A failed fetch leaves commandes null, so nothing is processed and the
						// fetch is retried after the next wait.
						AddLogSurveillanceBaseError(m_frmCmd._Translator.GetTranslation("FrmProcessCommand.Message.ErreurChargementCommandesARapatrier"), exception, true);
					}

					// Traitement des commandes (s'il y en a).
					if (commandes != null && commandes.Length > 0)
					{
						this.doWork_traitementCommandes(e, commandes);
					}
					// Repos ...
					m_statFtp = StatutFTP.NONE;
					DateTime tStart = DateTime.Now;
					int sec = 0;
					// Waits in 250 ms steps, with elapsed seconds taken from the clock so long
					// sleeps do not stretch the wait; with a 30 s setting this is about 120 steps.
					// A zero or negative setting skips the wait. The wake flag checked is BGBASE1
					// for local and BGBASE2 for remote, and setting it ends the wait early.
					while (!(m_bCmdLocale? _DONT_WAIT_LONGER_BGBASE1 : _DONT_WAIT_LONGER_BGBASE2) && sec < m_frmCmd._Photographe.TempsAttenteRapatriementCommandesSec && !doWork_toCancel)
					{
						Thread.Sleep(250);
						TimeSpan deltaT = DateTime.Now.Subtract(tStart);
						sec = (int)(deltaT.TotalMilliseconds / 1000);
					}
					// Clears the wake flag after the wait, so one wake request shortens only one
					// wait.
					if (m_bCmdLocale)
					{
						_DONT_WAIT_LONGER_BGBASE1 = false;
					}
					else
					{
						_DONT_WAIT_LONGER_BGBASE2 = false;
					}
				}
			}

			/// <summary>
			/// Refreshes the photographer, the photographer's address, the subcontractor lists and
			/// the album map, then handles the orders one by one. Each order runs in its own try
			/// block, so one failure does not stop the others. A failed FTP connection does stop
			/// the rest of the batch.
			/// </summary>
			private void doWork_traitementCommandes(DoWorkEventArgs e, Commande[] listCommandes)
			{
				// Chargement du photographe et de son adresse.
				this.m_frmCmd._Photographe = this.m_frmCmd._Service.GetPhotographer(this.m_frmCmd._Demandeur, this.m_frmCmd._Demandeur.Login);
				// With no photographer, or a store address id of 0 or less, the address is cleared
				// instead of being fetched.
				if (this.m_frmCmd._Photographe != null && this.m_frmCmd._Photographe.AdresseMagasinId > 0)
				{
					this.m_frmCmd._AdressePhotographe = this.m_frmCmd._Service.GetAddress(this.m_frmCmd._Demandeur, this.m_frmCmd._Photographe.AdresseMagasinId);
				}
				else
				{
					this.m_frmCmd._AdressePhotographe = null;
				}
				// The subcontractor list is reloaded only when it already has entries. Their
				// addresses are reloaded only if the new list is not empty; otherwise the earlier
				// address list is kept.
				if (this.m_frmCmd._ListPhotographesSousTraites != null && this.m_frmCmd._ListPhotographesSousTraites.Count > 0)
				{
					this.m_frmCmd._ListPhotographesSousTraites = new List<Photographe>(this.m_frmCmd._Service.GetPhotographersSousTraites(this.m_frmCmd._Demandeur, this.m_frmCmd._Photographe.Id));
					if (this.m_frmCmd._ListPhotographesSousTraites != null && this.m_frmCmd._ListPhotographesSousTraites.Count > 0)
					{
						this.m_frmCmd._ListAdressesPhotographesSousTraites = new SortedList<int, Adresse>(this.m_frmCmd._Service.GetAddressPhotographesSousTraites(this.m_frmCmd._Demandeur, this.m_frmCmd._Photographe.Id));
					}
				}
				if (this.m_frmCmd._ListAlbumsPhotographe != null && this.m_frmCmd._ListAlbumsPhotographe.Count > 0)
				{
					// The service map of int arrays is copied into a SortedList of List<int>. It
					// replaces the current album list only when the service returns at least one
					// key.
					Dictionary<int, int[]> dictPhotographesAlbums = this.m_frmCmd._Service.GetAlbumsIdPhotographesSousTraites(this.m_frmCmd._Demandeur, this.m_frmCmd._Photographe.Id);
					if (dictPhotographesAlbums != null && dictPhotographesAlbums.Count >= 1)
					{
						SortedList<int, List<int>> listAlbums = new SortedList<int, List<int>>();
						foreach (int iKey in dictPhotographesAlbums.Keys)
						{
							listAlbums.Add(iKey, new List<int>(dictPhotographesAlbums[iKey]));
						}
						this.m_frmCmd._ListAlbumsPhotographe = listAlbums;
					}
				}

				// Traitement des commandes une par une.
				foreach (Commande commande in listCommandes)
				{
					// Holds the last stage finished for this order; the catch block uses it to
					// pick the error message.
					StatutTraitementCommande statut = StatutTraitementCommande.INIT;
					// Cancellation is checked before each order, and the remaining orders of the
					// batch are not handled.
					if (doWork_toCancel)
					{
						return;
					}
					// Both casts give null for a plain print order; at most one is set for an
					// album or template order.
					CommandeAlbum commandeAlbum = commande as CommandeAlbum;
					CommandeTemplate commandeTemplate = commande as CommandeTemplate;
					string sWaitPath = null;
					// Starts empty rather than null, so the cleanup checks in the catch block find
					// no folder if the failure comes early.
					string tempFileName = "";
					string localDirectory = "";
					string albumDirectory = "";
					List<string> ordersDirectories = new List<string>();
					List<LigneDeCommande> ignoredLignesCommande = new List<LigneDeCommande>();
					try
					{
						var lignesCommande = new List<LigneDeCommande>(this.m_frmCmd._Service.GetOrderLinesGrouped(this.m_frmCmd._Demandeur, commande.Id));

						//Commande Albums non valides
						if (commandeAlbum != null || commandeTemplate != null)
						{
							// Album and template orders go to the fusion folder when auto-merge is
							// on, otherwise to the non-validated folder. Print orders go to a
							// per-kiosk wait folder, created when missing, or to QSS_PATH.
							if (NorroVel.Properties.Settings.Default.ORDER_MANAGER_AUTO_MERGE)
							{
								sWaitPath = NorroVel.Properties.Settings.Default.ORDER_MANAGER_CMD_ALBUMS_FUSION_PATH;
							}
							else
							{
								sWaitPath = NorroVel.Properties.Settings.Default.ORDER_MANAGER_CMD_ALBUMS_NON_VALIDEES_PATH;
							}
						}
						else
						{
							if (NorroVel.Properties.Settings.Default.ORDER_MANAGER_WAIT_ENABLED)
							{
								sWaitPath = Path.Combine(NorroVel.Properties.Settings.Default.ORDER_MANAGER_WAIT_PATH, FrmProcessCommand.stringToFolderName(m_frmCmd.recupKioskName(commande)));
								if (!Directory.Exists(sWaitPath))
								{
									Directory.CreateDirectory(sWaitPath);
								}
							}
							else
							{
								sWaitPath = NorroVel.Properties.Settings.Default.QSS_PATH;
							}
						}
						// Rapatriment des ordres si disponibles.
						if (lignesCommande.Count <= 0)
						{
							AddLogSurveillanceBaseError(this.m_frmCmd._Translator.GetTranslation("FrmProcessCommand.Message.CommandeSansLigneDeCommande"), commande.Numero);
							commande.Statut = "ANL";
							this.m_frmCmd._Service.ModifyOrderStatus(this.m_frmCmd._Demandeur, commande.Id, commande.Statut);
							AddLogSurveillanceBaseWarn(this.m_frmCmd._Translator.GetTranslation("FrmProcessCommand.Message.AnnulationCommande"), commande.Numero);
							continue;
						}

						String defaultTempdir = Path.Combine(NorroVel.Properties.Settings.Default.TEMP_DIR, _WORKING_FILES_DIRECTORY);

						// Création d'un répertoire où stocker les images rapatriées.
						string fileName;
						// Draws random names until one is free, so two orders never share a work
						// folder.
						do
						{
							fileName = Path.Combine(defaultTempdir, Path.GetRandomFileName());
							tempFileName = fileName;
						} while (Directory.Exists(fileName));
						Directory.CreateDirectory(tempFileName);

						// Connexion au serveur FTP si la commande n'est pas locale.
						if (!commande.CmdLocale)
						{
							// INIT is set before TryConnection. If it throws, the state stays
							// INIT, so the catch block logs a connection error and the check after
							// the catch ends the batch.
							m_statFtp = StatutFTP.INIT;
							m_ftp.TryConnection();
							m_statFtp = StatutFTP.CONNECTE;
						}

						// test de l'existence d'un répertoire portant le nom de la commande.
						bool bCmdDirectoryExists = false;

						// Local orders are never looked up on FTP, so bCmdDirectoryExists stays
						// false for them and the local branch runs.
						if (!commande.CmdLocale)
						{
							bCmdDirectoryExists = m_ftp.DirectoryExists(commande.Numero);
						}

						// TRUE -> la commande existe sur le serveur FTP, FALSE -> non

						List<string> files = new List<string>();
						if (!bCmdDirectoryExists)
						{
							// La commande est peut-être locale.
							if (commande.CmdLocale)
							{

								AddLogSurveillanceBaseInfo("Order " + commande.Numero + ": local: processing starting", true);
								// files stays null unless the copy below runs. A null list later
								// logs the order as a failed download.
								files = null;

								if (!doWork_toCancel)
								{
									try
									{
										// La commande est locale.
										// 1) La commande est bien arrivée.
										// 2) La copie des fichiers de la commande se fait en série, il peut se passer un certain temps entre le début de la copie des fichiers et la fin de la copie.
										//    Pour s'assurer que la copie est bien terminée, on se base sur la sous-arborescence 'IMAGE', cela assure que la copie est terminée.


										// Début du répertoire de stockage de la commande non empaquetée par le client.
										string localDirBasePathname = Path.Combine(NorroVel.Properties.Settings.Default.TEMP_DIR, _LOCALE_FILES_DIRECTORY);

										// Both combined paths are resolved and must stay under
										// their base folders. A CmdLocalePath such as "..\other"
										// resolves beside the base, fails the check and throws,
										// which the catch below logs while files stays null.
										string localPath = Path.Combine(localDirBasePathname, commande.CmdLocalePath);
										string tempPath = Path.Combine(defaultTempdir, commande.CmdLocalePath);
										if (!IsInsideFolder(localDirBasePathname, localPath) || !IsInsideFolder(defaultTempdir, tempPath))
										{
											throw new InvalidOperationException("Order " + commande.Numero + ": invalid local path " + commande.CmdLocalePath);
										}
										localDirectory = localPath;
										// From here the images are written into a temp folder
										// named after the local path rather than the random one.
										tempFileName = tempPath;

										// The IMAGE subfolder is copied only when the source
										// exists and the target does not; otherwise files stays
										// null and the order is reported as not downloaded.
										if (Directory.Exists(localDirectory) && !Directory.Exists(tempFileName))
										{
											string sourceDir = Path.Combine(localDirectory, "IMAGE");
											CopyAll(sourceDir, tempFileName);
											files = m_frmCmd.ObtenirFichiers(tempFileName);
										}				
										AddLogSurveillanceBaseInfo(m_frmCmd._Translator.GetTranslationDflt("FrmProcessCommand.Message.TransfertCmdLocale", "TransfertCmdLocale", commande.CmdLocalePath), commande.Numero);
									}
									catch (Exception exception)
									{
										AddLogSurveillanceBaseError(m_frmCmd._Translator.GetTranslationDflt("FrmProcessCommand.Message.ErreurTransfertCmdLocale", "ErreurTransfertCmdLocale", commande.CmdLocalePath), commande.Numero);
										LOGGER.Warn(exception);
									}
								}
							}
							else
							{
								// Commande inexistante !
								AddLogSurveillanceBaseWarn(m_frmCmd._Translator.GetTranslation("FrmProcessCommand.Message.CommandeAbsenteFTP"), commande.Numero);
								// The order folder is missing on FTP, so the order is flagged for
								// purge. Neither condition of the later block holds, so no orders
								// are built.
								this.m_frmCmd._Service.ModifyOrderPurgeStatus(this.m_frmCmd._Demandeur, this.m_frmCmd._Photographe.Id, commande.Id, true);
							}
						}
						else
						{
							// RAP marks the download as in progress before the files are fetched.
							commande.Statut = "RAP";
							this.m_frmCmd._Service.ModifyOrderStatus(this.m_frmCmd._Demandeur, commande.Id, commande.Statut);
							AddLogSurveillanceBaseInfo(m_frmCmd._Translator.GetTranslation("FrmProcessCommand.Message.EnCoursRapatriementCommande"), commande.Numero);
							if (!doWork_toCancel)
							{
								files = this.m_ftp.RetrieveFiles(commande.Numero, tempFileName);
							}
						}
						if (!commande.CmdLocale)
						{
							// DECONNECTE lets the catch block log errors after this point by
							// processing stage.
							m_statFtp = StatutFTP.DECONNECTE;
						}
						if (doWork_toCancel)
						{
							break;
						}

						if (bCmdDirectoryExists || commande.CmdLocale)
						{
							if (files != null)
							{
								AddLogSurveillanceBaseInfo("Order " + commande.Numero + ": order ready: files downloaded=" + files.Count + ", photos expected=" + lignesCommande.Count, true);
								statut = StatutTraitementCommande.IMAGES_RAPATRIEES;

								// Décryptage des fichiers si nécessaire
								// dans le cas d'une commande généré par le contener Win10, les fichiers png génèrés sont en clair.
								if (!commande.CmdLocale
									|| CompareVersion(commande.NumeroVersion, "6.6.2") < 0
									|| string.IsNullOrEmpty(commande.CmdNomConso))
								{
									// Each file is XORed with m_key and rewritten in place. This
									// happens for remote orders, for local orders below version
									// 6.6.2, and for local orders with no CmdNomConso. Other local
									// orders are left as they are.
									foreach (string file in files)
									{
										Util.Write(file, Util.XOR(Util.Read(file), m_key));
									}
								}
								// The stage is set to IMAGES_DECRYPTEES even when decoding was
								// skipped.
								statut = StatutTraitementCommande.IMAGES_DECRYPTEES;
								// Modification du statut de la commande de 'A rapatrier' à 'Rapatrier' dans la base de données.
								commande.Statut = "RAT";
								this.m_frmCmd._Service.ModifyOrderStatus(this.m_frmCmd._Demandeur, commande.Id, commande.Statut);
								AddLogSurveillanceBaseInfo(m_frmCmd._Translator.GetTranslation("FrmProcessCommand.Message.FinRapatriementCommande"), commande.Numero);

								// Enregistrement des ordres contenus dans la commande dans un répertoire de fichiers.                       
								string extensionCmd = "";
								// MOYEN is the default tariff type. Album and template orders take
								// their own type; print orders take it from the first line's
								// TirageId when that id is positive.
								Zenrotix.TelriTia.ServiceClient.Service.Tarif.TypeTarif type = Zenrotix.TelriTia.ServiceClient.Service.Tarif.TypeTarif.MOYEN;
								if (commandeAlbum != null)
								{
									type = commandeAlbum.AlbumTypeTarif;
								}
								else if (commandeTemplate != null)
								{
									type = commandeTemplate.TemplateTypeTarif;
									if (commandeTemplate.TemplateCalendrierId > 0)
									{
										// A template with a calendar id adds "CM" to the extension
										// passed to CreerOrdres.
										extensionCmd = "CM";
									}
								}
								else
								{
									if (lignesCommande[0].TirageId > 0)
									{
										type = m_frmCmd.GetTypeTarifTirage(lignesCommande[0].TirageId);
									}
								}

								List<Zenrotix.Drawing.PrintOrder> listOrders = null;
								if (commandeAlbum != null || commandeTemplate != null)
								{
									AddLogSurveillanceBaseInfo("Order " + commande.Numero +
										": album or template processing starting", true);

									// Album and template orders use the display channel from
									// settings; print orders pass -1 instead.
									int mOutput = NorroVel.Properties.Settings.Default.ORDER_MANAGER_CANAL_VISUALISATION_IMAGES_ALBUMS;


									List<LigneDeCommande> OthersLignesCommande = new List<LigneDeCommande>();

									// Lines ending in jpg, and non-jpg lines not starting with
									// "text", go to ignoredLignesCommande, the list later given to
									// CreerOrdres. Every non-jpg line also goes to
									// OthersLignesCommande. Example: a.jpg, text1.png and p2.png
									// give ignored [a.jpg, p2.png] and others [text1.png, p2.png].
									foreach (LigneDeCommande ldc in lignesCommande)
									{
										if (ldc.Image.ToLower().EndsWith("jpg")) //p1 is  jpg -> not from windows store (yet !)
										{
											ignoredLignesCommande.Add(ldc);
										}
										else 
                                        {

											if (!ldc.Image.ToLower().StartsWith("text"))
											{
												ignoredLignesCommande.Add(ldc);
											}
											OthersLignesCommande.Add(ldc);
										}
									}
									// When every non-jpg line is a text image and there is no jpg,
									// the first one is used as a normal picture. Example:
									// text1.png and text2.png give ignored [text1.png] and others
									// [text2.png].
									if (ignoredLignesCommande.Count <= 0 && OthersLignesCommande.Count > 0) //p2 - Some commands are never translate from old Windows App !
									{
										AddLogSurveillanceBaseInfo("Order " + commande.Numero + ": only text frame -> take first png as a std picture", true);
										var ldc = OthersLignesCommande[0];
										ignoredLignesCommande.Add(ldc);
										OthersLignesCommande.Remove(ldc);
									}

									// Moves each other-line image from the work folder into the
									// album extra-data folder, deleting an older copy first. If
									// that delete fails, the move is skipped. A missing source
									// file throws and is logged as a PNG copy error.
									if (OthersLignesCommande.Count > 0) //p3 - jpg generation from raw Windows Store png with alpha 
									{
										albumDirectory = FrmProcessCommand.GetAlbumExtraDataDirectory(commande.Id);
										foreach (LigneDeCommande ldc in OthersLignesCommande)
										{
											var f1 = Path.Combine(tempFileName, Path.GetFileName(ldc.Image));
											var f2 = Path.Combine(albumDirectory, Path.GetFileName(ldc.Image));
											if (File.Exists(f2))
											{
												try { File.Delete(f2); } catch { }
											}
											if (!File.Exists(f2))
											{
												File.Move(f1, f2);
											}
										}
									}
									
									// With no usable line the order fails at stage
									// IMAGES_DECRYPTEES.
									if (ignoredLignesCommande.Count <= 0)
									{
										throw new Exception("Order " + commande.Numero + ": no valid photos !!");
									}

									statut = StatutTraitementCommande.IMAGES_PNG_DEPLACEES;									

									AddLogSurveillanceBaseInfo("Order " + commande.Numero + ": album or template : order creation", true);

									// The consumer name is CmdNomConso when set, otherwise
									// ConsommateurNom; the print branch makes the same choice.
									if (!string.IsNullOrEmpty(commande.CmdNomConso))
									{
										// Création des ordres à partir des fichiers rapatriés.
										listOrders = this.m_frmCmd.CreerOrdres(
											commande.Type,
											this.m_frmCmd._Demandeur,
											type,
											ignoredLignesCommande,
											tempFileName,
											sWaitPath,
											commande.Id,
											commande.CmdNomConso,
											mOutput,
											commande.CmdLocalePath,
											commande.CmdExpress,
											extensionCmd);
									}
									else
									{
										listOrders = this.m_frmCmd.CreerOrdres(
											commande.Type,
											this.m_frmCmd._Demandeur,
											type,
											
											ignoredLignesCommande,
											tempFileName,
											sWaitPath,
											commande.Id,
											commande.ConsommateurNom,
											mOutput,
											commande.CmdLocalePath,
											commande.CmdExpress,
											extensionCmd);
									}
								
									statut = StatutTraitementCommande.ORDRES_CREES;

									// Created order folders are recorded so the catch block can
									// delete them if a later step fails.
									foreach (Zenrotix.Drawing.PrintOrder order in listOrders)
									{
										ordersDirectories.Add(order.OrderPath);
									}



									// p4 30mars post processing copy massively spoiled by improper later deletions of temporary locale directory 
									try
									{
										// Creation d'un repertoire supplementaire avec tous les orders de l'album Book ou Template
										string strOrderDirectory = FrmProcessCommand.GetAlbumExtraDataDirectory(commande.Id);

										// Parcours des orders de commande album(1-xx)
										foreach (PrintOrder order in listOrders)
										{
											//use standard files
											// Copy images to secondary directory for extra processings as order.OrderPath was manualy removed after image files have been processed and moved.
											FrmProcessCommand.CopyAll(order.OrderPath, strOrderDirectory);
										}
									}
									catch (Exception exception)
									{
										// A failed copy to the extra-data folder is logged but
										// does not fail the order.
										AddLogSurveillanceBaseError(" CopyAll : EXCEPTION ! ", exception, commande.Numero);
									}


									// NVAL is written both to the service and to
									// m_statutsCommande. Template orders use the same
									// SetStatutCommandeAlbum call.
									if (commandeAlbum != null)
									{
										commandeAlbum.StatutAlbum = CommandeAlbum.StatutCommandeAlbum.NVAL;
										this.m_frmCmd._Service.ModifyOrderAlbumStatus(this.m_frmCmd._Demandeur, commande.Id, "NVAL");
										this.m_frmCmd.SetStatutCommandeAlbum(m_statutsCommande, commande.Id, "NVAL");
										statut = StatutTraitementCommande.STATUT_ORDRES_CREES;
										AddLogSurveillanceBaseInfo(m_frmCmd._Translator.GetTranslation("FrmProcessCommand.Message.CreationCommandeAlbum"), commande.Numero);
									}
									if (commandeTemplate != null)
									{
										commandeTemplate.TemplateStatut = CommandeTemplate.StatutCommandeTemplate.NVAL;
										this.m_frmCmd._Service.ModifyOrderTemplateStatus(this.m_frmCmd._Demandeur, commande.Id, "NVAL");
										this.m_frmCmd.SetStatutCommandeAlbum(m_statutsCommande, commande.Id, "NVAL");
										statut = StatutTraitementCommande.STATUT_ORDRES_CREES;
										AddLogSurveillanceBaseInfo(m_frmCmd._Translator.GetTranslation("FrmProcessCommand.Message.CreationCommandeTemplate"), commande.Numero);

									}

									// Impression du bon de commande si necessaire pour les albums et templates uniquement.
									if (this.m_frmCmd._Photographe.ImpressionBordereauAuto && (!NorroVel.Properties.Settings.Default.ORDER_DONT_PRINT_NOTE_FOR_KIOSK || !commande.CmdLocale))
									{
										// The note is printed only when auto-print is on and the
										// order is remote or the kiosk setting is off. A print
										// error is only a warning and does not undo the order.
										try
										{
											if (commandeAlbum != null)
											{
												this.m_frmCmd.Printer_Book(commandeAlbum.Id, listOrders);
											}
											if (commandeTemplate != null)
											{
												this.m_frmCmd.Printer_Template(commandeTemplate.Id, listOrders);
											}
										}
										catch (Exception exception)
										{
											AddLogSurveillanceBaseWarn(m_frmCmd._Translator.GetTranslation("FrmProcessCommand.Message.ErreurSurEditionBonCommande"), exception, commande.Numero);
										}
									}
								}
								else
								{
									AddLogSurveillanceBaseInfo("Order " + commande.Numero +
										": print : renaming images", true);

									// Modification du nom des fichiers des ordres pour inclure le numéro de commande.
									this.m_frmCmd.ModifierNomFichiers(lignesCommande, tempFileName);
									// Stage set after renaming, so a failure while creating orders
									// is reported as an order-creation error.
									statut = StatutTraitementCommande.IMAGES_RENOMMEES;
									
									AddLogSurveillanceBaseInfo("Order " + commande.Numero +
										": print : order creation", true);

									if (!string.IsNullOrEmpty(commande.CmdNomConso))
									{
										// Création des ordres à partir des fichiers rapatriés.
										listOrders = this.m_frmCmd.CreerOrdres(
											commande.Type,
											this.m_frmCmd._Demandeur,
											type,
											lignesCommande,
											tempFileName,
											sWaitPath,
											commande.Id,
											commande.CmdNomConso,
											-1, // tirage
											commande.CmdLocalePath,
											commande.CmdExpress,
											extensionCmd);
									}
									else
									{
										// Création des ordres à partir des fichiers rapatriés.
										listOrders = this.m_frmCmd.CreerOrdres(
											commande.Type,
											this.m_frmCmd._Demandeur,
											type,
											lignesCommande,
											tempFileName,
											sWaitPath,
											commande.Id,
											commande.ConsommateurNom,
											-1, // tirage
											commande.CmdLocalePath,
											commande.CmdExpress,
											extensionCmd);
									}
								
									statut = StatutTraitementCommande.ORDRES_CREES;

									foreach (Zenrotix.Drawing.PrintOrder order in listOrders)
									{
										ordersDirectories.Add(order.OrderPath);
									}

									// Modification du statut de la commande de 'Rapatrié' à 'Créé' dans la base de données.
									AddLogSurveillanceBaseInfo("Order " + commande.Numero + ": print : changing status", true);
									// CRO is set only after the print orders exist, both remotely
									// and in m_statutsCommande.
									commande.Statut = "CRO";
									this.m_frmCmd._Service.ModifyOrderStatus(this.m_frmCmd._Demandeur, commande.Id, commande.Statut);
									this.m_frmCmd.SetStatutCommande(m_statutsCommande, commande.Id, "CRO");
									statut = StatutTraitementCommande.STATUT_ORDRES_CREES;
									AddLogSurveillanceBaseInfo(m_frmCmd._Translator.GetTranslation("FrmProcessCommand.Message.CreationCommande"), commande.Numero);

									// Impression du bon de commande si necessaire pour les tirages uniquement.
									if (this.m_frmCmd._Photographe.ImpressionBordereauAuto)
									{
										// With the kiosk setting on, notes are skipped only for
										// local orders.
										if (!NorroVel.Properties.Settings.Default.ORDER_DONT_PRINT_NOTE_FOR_KIOSK || !commande.CmdLocale)
										{
											try
											{
												this.m_frmCmd.Printer_Tirage(commande.Id, listOrders);
											}
											catch (Exception exception)
											{
												AddLogSurveillanceBaseWarn(m_frmCmd._Translator.GetTranslation("FrmProcessCommand.Message.ErreurSurEditionBonCommande"), exception, commande.Numero);
											}
										}
									}
								}

								// Suppression du dossier local utilisé pour créer les ordres à partir des arobases.
								try
								{
									// The local source folder is removed only after orders were
									// built; localDirectory stays empty for remote orders.
									if (localDirectory != "" && Directory.Exists(localDirectory))
									{
										Directory.Delete(localDirectory, true);
									}
								}
								catch (Exception exception)
								{
									AddLogSurveillanceBaseError("Order " + commande.Numero +
										": print : deleting local folder", exception, true);
									LOGGER.Debug(exception);
								}
							} // Complet
							else
							{
								// Reached when the local copy did not run or failed, or when the
								// FTP retrieval gave null.
								AddLogSurveillanceBaseInfo("Order " + commande.Numero + ": download failed: files downloaded=null, photos expected=" + lignesCommande.Count + ", CmdForImprimanteBorne=" + commande.CmdForImprimanteBorne, true);

								AddLogSurveillanceBaseError(m_frmCmd._Translator.GetTranslation("FrmProcessCommand.Message.ErreurRapatriementCommande"), commande.Numero);
							}
						}

						// Suppression du dossier de transfert local.
						try
						{
							// The work folder is deleted whether or not orders were created, and
							// errors are ignored.
							if (Directory.Exists(tempFileName))
							{
								Directory.Delete(tempFileName, true);
							}
						}
						catch
						{
							// Pas de gestion.
						}
					}
					catch (Exception exception)
					{
						// Logs the failure, then adds FTP and stage messages, then deletes order
						// folders, the work folder and the album folder so no partial output stays
						// behind for this order.
						AddLogSurveillanceBaseError(m_frmCmd._Translator.GetTranslation("FrmProcessCommand.Message.ErreurRapatriementCommande"), exception, commande.Numero);

						if (m_statFtp == StatutFTP.INIT)
						{
							AddLogSurveillanceBaseError(m_frmCmd._Translator.GetTranslation("FrmProcessCommand.Message.ErreurConnexionServeurFTP"), exception, commande.Numero);
						}
						if (m_statFtp == StatutFTP.CONNECTE)
						{
							try
							{
								// Moving to DECONNECTE here lets the stage message below be logged
								// as well.
								m_statFtp = StatutFTP.DECONNECTE;
							}
							catch (Exception e1)
							{
								AddLogSurveillanceBaseError(m_frmCmd._Translator.GetTranslation("FrmProcessCommand.Message.ErreurDeconnexionServeurFTP"), e1, commande.Numero);
							}
						}
						if (m_statFtp == StatutFTP.DECONNECTE || commande.CmdLocale)
						{
							// Stage to message: INIT is a download error, IMAGES_RAPATRIEES a
							// decode error, IMAGES_DECRYPTEES a PNG copy or rename error, PNG
							// moved or images renamed an order-creation error, and ORDRES_CREES a
							// status-update error. STATUT_ORDRES_CREES adds no stage message.
							switch (statut)
							{
								case StatutTraitementCommande.INIT:
									AddLogSurveillanceBaseError(m_frmCmd._Translator.GetTranslation("FrmProcessCommand.Message.ErreurRapatriementCommande"), exception, commande.Numero);
									break;
								case StatutTraitementCommande.IMAGES_RAPATRIEES:
									AddLogSurveillanceBaseError(m_frmCmd._Translator.GetTranslation("FrmProcessCommand.Message.ErreurDecryptageCommande"), exception, commande.Numero);
									break;
								case StatutTraitementCommande.IMAGES_DECRYPTEES:
									if (commandeAlbum != null || commandeTemplate != null)
									{
										AddLogSurveillanceBaseError(m_frmCmd._Translator.GetTranslation("FrmProcessCommand.Message.ErreurCopieFichiersPNGCommande"), exception, commande.Numero);
									}
									else
									{
										AddLogSurveillanceBaseError(m_frmCmd._Translator.GetTranslation("FrmProcessCommand.Message.ErreurRenommageFichiersCommande"), exception, commande.Numero);
									}
									break;
								case StatutTraitementCommande.IMAGES_PNG_DEPLACEES:
									AddLogSurveillanceBaseError(m_frmCmd._Translator.GetTranslation("FrmProcessCommand.Message.ErreurCreationOrdresCommande"), exception, commande.Numero);
									break;
								case StatutTraitementCommande.IMAGES_RENOMMEES:
									AddLogSurveillanceBaseError(m_frmCmd._Translator.GetTranslation("FrmProcessCommand.Message.ErreurCreationOrdresCommande"), exception, commande.Numero);
									break;
								case StatutTraitementCommande.ORDRES_CREES:
									AddLogSurveillanceBaseError(m_frmCmd._Translator.GetTranslation("FrmProcessCommand.Message.ErreurMiseAJourStatutOrdresCreesCommande"), exception, commande.Numero);
									break;
							}
						}
						if (ordersDirectories != null && ordersDirectories.Count >= 1)
						{
							foreach (string dir in ordersDirectories)
							{
								if (dir != null && Directory.Exists(dir))
								{
									try
									{
										Directory.Delete(dir, true);
									}
									catch
									{
										// Pas de gestion.
									}
								}
							}
						}
						if (tempFileName != null && Directory.Exists(tempFileName))
						{
							try
							{
								Directory.Delete(tempFileName, true);
							}
							catch
							{
								// Pas de gestion.
							}							
						}
						if (albumDirectory != null && Directory.Exists(albumDirectory))
						{
							try
							{
								Directory.Delete(albumDirectory, true);
							}
							catch
							{
								// Pas de gestion.
							}
						}
					}
					// INIT here means TryConnection threw, so the rest of the batch waits for the
					// next pass.
					if (m_statFtp == StatutFTP.INIT)
					{
						return;
					}
				} // foreach (Commande commande in listCommandes)
			}

			/// <summary>
			/// When both strings parse as System.Version, they are compared field by field, so
			/// "6.10.0" ranks above "6.6.2". Otherwise it falls back to string.CompareTo, which
			/// would rank "6.10.0" first.
			/// </summary>
			private static int CompareVersion(string version, string reference)
			{
				Version v, r;
				if (Version.TryParse(version, out v) && Version.TryParse(reference, out r))
				{
					return v.CompareTo(r);
				}
				return version.CompareTo(reference);
			}

			/// <summary>
			/// Resolves both paths, which removes ".." parts, and gives the base exactly one
			/// trailing separator so that C:\t\loc does not match C:\t\locx\a. The test ignores
			/// case, and a path equal to the base itself returns false.
			/// </summary>
			private static bool IsInsideFolder(string baseFolder, string path)
			{
				string fullBase = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
				string fullPath = Path.GetFullPath(path);
				return fullPath.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase);
			}
		}

		#endregion

		/// <summary>
		/// FTP connection state for the current order; NONE is set between batches.
		/// </summary>
		private enum StatutFTP
		{
			NONE,
			INIT,
			CONNECTE,
			DECONNECTE
		}
		/// <summary>
		/// Processing stages of one order, in the order they are reached; the last one reached
		/// selects the error message.
		/// </summary>
		private enum StatutTraitementCommande
		{
			NONE,
			INIT,
			IMAGES_RAPATRIEES,
			IMAGES_DECRYPTEES,
			IMAGES_PNG_DEPLACEES,
			IMAGES_RENOMMEES,
			ORDRES_CREES,
			STATUT_ORDRES_CREES
		}
		/// <summary>
		/// Etape de la fusion d'albums
		/// </summary>
		private enum StepFusionAlbum
		{
			UNDEF,
			INIT,
			FUSION_DEBUTEE,
			FUSION_TERMINEE,
			GENERATION_MRK,
			GENERATION_MRK_TERMINEE,
			DEPLACEMENT_ORDRE
		}
	}
}
