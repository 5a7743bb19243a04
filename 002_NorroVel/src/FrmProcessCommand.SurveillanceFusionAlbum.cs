/*
 * Runs a polling loop on a BackgroundWorker that turns album and template order folders into
 * rendered page images and print orders. Each pass lists the order folders under the fusion path,
 * reads each folder's MRK info, checks the order statuses against a cache, asks the service for
 * the order data and renders every page into an IMGPAGES subfolder. On success the page images
 * become order lines through CreerOrdres, the statuses move to FUST and CRO, and the folder is
 * removed. On failure the error is logged, and some failures rename the folder with a leading "!"
 * so later passes skip it. The worker thread queues messages through AddMessageFusionAlbum and
 * calls ReportProgress, and the ProgressChanged handler drains that shared queue under a lock.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.Tools;

namespace NorroVel
{
	public partial class FrmProcessCommand : Form
	{
		#region Fusion des fichiers c√¥t√© ORDER MANAGER

		/// <summary>
		/// Loops until cancellation is requested. Each pass handles every folder once and then
		/// waits for the photographer's configured delay. A folder that throws is reported and the
		/// loop goes on to the next folder. A lost connection or an incoherent status ends the
		/// whole pass, and the remaining folders wait for the next pass.
		/// </summary>
		private void bgwSurveillanceFusionAlbum_DoWork(object sender, DoWorkEventArgs e)
		{
      // pour les statuts de commandes, au premier passage on va chercher r√©ellement sur le service les statuts
      // ensuite on utilise le cache pour le statut de la commandes
			SortedList<int, CmdStatuts> lStatuts = new SortedList<int, CmdStatuts>();

			// The worker's start argument can supply an existing status cache keyed by order
			// number. Any other argument, or null, leaves the cache empty, so statuses are fetched
			// from the service.
			if (e.Argument != null && e.Argument is SortedList<int, CmdStatuts>)
				lStatuts = e.Argument as SortedList<int, CmdStatuts>;

			bool preMiereFois = true;

			while (!bgwSurveillanceFusionAlbum.CancellationPending)
			{
				//Recupe des commandes album presentes dans le dossier de supervision des fichiers
				string[] lstCmdAlbums = Directory.GetDirectories(Properties.Settings.Default.ORDER_MANAGER_CMD_ALBUMS_FUSION_PATH);

				foreach (string cmd in lstCmdAlbums)
				{
					// Cancellation is checked before each folder, so a stop request takes effect
					// between orders and never in the middle of a render.
					if (bgwSurveillanceFusionAlbum.CancellationPending)
						break;

					// On saute les dossiers commen√ßant par # ou par !
					if (Path.GetFileName(cmd).StartsWith("#") || Path.GetFileName(cmd).StartsWith("!"))
						continue;

					// These keep their defaults when the MRK info is missing or has no positive
					// number. The folder is then skipped silently and left in place, and the error
					// message in the outer catch shows an empty order number.
					int numCmd = -1;
					string sNumCmd = "";

					// Stays Undefined until a valid order number is read, so an early exception is
					// reported with the Undefined type.
					Commande.TypeCommande typeCommande = Commande.TypeCommande.Undefined;

					try
					{
            // Without a service connection nothing in the folder can be processed, so the whole
            // pass stops and the check runs again after the wait.
            if (!ConnectToService())
            {
              AddMessageFusionAlbum(new MessageThread(_Translator.GetTranslation("FrmProcessCommand.Message.ConnexionAuServiceWebPerdue"), StatutMessage.ERROR, null, "", false));
              bgwSurveillanceFusionAlbum.ReportProgress(0);
              break;
            }

						ProcessCommandInfo info = ProcessCommandHelper.GetMRKInfo(cmd);

						if (info != null && info.NumeroCommande > 0)
						{
							numCmd = info.NumeroCommande;
							// Pads the number to ten digits for messages, e.g. 1234 becomes
							// "0000001234".
							sNumCmd = info.NumeroCommande.ToString("0000000000");
						}

						if (numCmd > 0)
						{
							string statutCommande = GetStatutCommande(lStatuts, numCmd, preMiereFois);
							string statutCommandeAlbum = GetStatutCommandeAlbum(lStatuts, numCmd, preMiereFois);

							// An MRK without a type is treated as an album.
							typeCommande = (info.TypeCommande != Commande.TypeCommande.Undefined) ? info.TypeCommande : Commande.TypeCommande.Album;

							//S√©curit√© suppl√©mentaire si jamais le statut n'est pas coh√©rent on sors, cela permet d'√©viter les boucles infinies
							if (statutCommande != "RAT" && statutCommandeAlbum != "NVAL" && statutCommandeAlbum != "CMANU" && statutCommandeAlbum != "CAUTO" && statutCommandeAlbum != "ECFU")
							{
								// The break leaves the folder loop, not only this folder, so every
								// later folder in the listing waits for the next pass.
								AddMessageFusionAlbum(new MessageThread(_Translator.GetTranslation("FrmProcessCommand.Message.FusionAnnuleeIncoherenceStatutCommandeAlbum"), StatutMessage.WARN, null, sNumCmd, false));
								bgwSurveillanceFusionAlbum.ReportProgress(0);
								break;
							}

							//Modification du state CommandeAlbum = Encours Fusion
							if (statutCommandeAlbum != "ECFU")
							{
								// ECFU is written to the service and to the cache before any
								// rendering. A folder resumed after a crash already has ECFU and
								// skips this write.
								if (typeCommande == Commande.TypeCommande.Album)
									_Service.ModifyOrderAlbumStatus(_Demandeur, numCmd, "ECFU");

								if (typeCommande == Commande.TypeCommande.Template)
									_Service.ModifyOrderTemplateStatus(_Demandeur, numCmd, "ECFU");

								SetStatutCommandeAlbum(lStatuts, numCmd, "ECFU");
							}
							Commande commande = null;
							CommandeAlbum commandeAlbum = null;
							CommandeTemplate commandeTemplate = null;
							TemplateZenrotix templateZenrotix = null;

							if (typeCommande == Commande.TypeCommande.Album)
							{
								// Only one of commandeAlbum and commandeTemplate is set, and
								// commande points to whichever was loaded. The later code relies
								// on these null checks to choose between the album and template
								// branches.
								commandeAlbum = _Service.GetOrderAlbum(_Demandeur, numCmd, true);
								commande = commandeAlbum;
							}

							if (typeCommande == Commande.TypeCommande.Template)
							{
								commandeTemplate = _Service.GetOrderTemplate(_Demandeur, numCmd, true);
								commande = commandeTemplate;
							}

							//pour avoir les donn√©es du nom du consommateur rapidement
							List<LigneDeCommande> lignesCmd = new List<LigneDeCommande>(_Service.GetOrderLines(_Demandeur, commande.Id));

							// By default the orders go to the album orders path. When waiting is
							// enabled they go to a per-kiosk subfolder of the wait path, which is
							// created if missing.
							string strOutputPath = Properties.Settings.Default.ORDER_MANAGER_CMD_ALBUMS_PATH;

							if (Properties.Settings.Default.ORDER_MANAGER_WAIT_ENABLED)
							{
								strOutputPath = Path.Combine(Properties.Settings.Default.ORDER_MANAGER_WAIT_PATH, stringToFolderName(recupKioskName(commande)));

								if (!Directory.Exists(strOutputPath))
									Directory.CreateDirectory(strOutputPath);
							}

							bool fusionOk = true;

							List<LigneDeCommande> couvertureListLigneDeCommande = new List<LigneDeCommande>();


							Channel chanPhoto = null;
							Channel chanCouv = null;

							// A channel lookup that throws only clears the channel, and the
							// compression then falls back to its default.
							try
							{
								if (commandeTemplate != null)
									chanPhoto = _Service.GetChannel(_Demandeur, _Photographe.Id, commandeTemplate.Channel);

								if (commandeAlbum != null)
									chanPhoto = _Service.GetChannel(_Demandeur, _Photographe.Id, commandeAlbum.Channel);
							}
							catch
							{
								chanPhoto = null;
							}

							try
							{
								if (commandeAlbum != null && commandeAlbum.ChannelCouvertureImprimee >= 0)
									chanCouv = _Service.GetChannel(_Demandeur, _Photographe.Id, commandeAlbum.ChannelCouvertureImprimee);
							}
							catch
							{
								chanCouv = null;
							}

							// Uses the channel's compression rate only if it lies between 60 and
							// 120 inclusive, and otherwise uses 85. A rate of 100 is kept, while
							// 50, 130 or a missing channel give 85.
							long compressionPhoto = (long)((chanPhoto != null && chanPhoto.TauxCompression >= 60 && chanPhoto.TauxCompression <= 120) ? chanPhoto.TauxCompression : 85);
							long compressionCouv = (long)((chanCouv != null && chanCouv.TauxCompression >= 60 && chanCouv.TauxCompression <= 120) ? chanCouv.TauxCompression : 85);

							string strMsgDebutFusion = FormaterRessourceAlbumOuTemplate("FrmProcessCommand.Message.FusionCommande{0}", typeCommande);
							AddMessageFusionAlbum(new MessageThread(_Translator.GetTranslation(strMsgDebutFusion), StatutMessage.INFO, null, commande.Numero));
							bgwSurveillanceFusionAlbum.ReportProgress(0);

							// IMGPAGES holds the rendered pages. The fusionOk.tmp marker inside it
							// shows that a previous run rendered every page completely.
							string strRepImg = Path.Combine(cmd, "IMGPAGES");
							bool partialGen = false;

							if (Directory.Exists(strRepImg))
							{
								string[] flock = Directory.GetFiles(strRepImg, "fusionOk.tmp", SearchOption.TopDirectoryOnly);

								// Without the marker, any existing pages come from an incomplete
								// run, so the folder is wiped and every page is rendered again.
								// With the marker, partialGen makes the loops below only check
								// that each expected page file exists.
								if (flock.Length == 0)
								{
									try
									{
										Directory.Delete(strRepImg, true);
									}
									catch
									{
									}
								}
								else
									partialGen = true;
							}

							// Creation errors are swallowed here and surface later when a page is
							// written or read.
							try
							{
								if (!Directory.Exists(strRepImg))
									Directory.CreateDirectory(strRepImg);
							}
							catch
							{
							}

							#region Fusion de l'album
							//Copie des fichiers PNG contenus dans le r√©pertoire des fichiers m√©ta de la commande dans le r√©pertoire d'extraction
							string strPathFichiersMetaCmd = GetAlbumExtraDataDirectory(commande.Id);
							// Copies every PNG from the order's extra-data directory into the
							// order folder, overwriting existing files, before any page is
							// rendered.
							string[] ListeFichiersMetaTotaux = Directory.GetFiles(strPathFichiersMetaCmd, "*.png");

							if (ListeFichiersMetaTotaux.Length > 0)
							{
								foreach (string strFichierMeta in ListeFichiersMetaTotaux)
								{
									string strDestFichierMeta = Path.Combine(cmd, Path.GetFileName(strFichierMeta));
									System.IO.File.Copy(strFichierMeta, strDestFichierMeta, true);
								}
							}

							AlbumsHelper.GenererImagePageAlbumResponse resp = new AlbumsHelper.GenererImagePageAlbumResponse();

							if (commandeAlbum != null)
							{
								//V√©rification de la couleur et des pages candidates (1ere, derni√©re et interne) pour les couvertures
								//Pour gerer les types de couvertures different en recto et verso

								bool faireFRONT = false;
								// Cover choice: faireFRONT renders page 0 as a half cover,
								// faireCOUV renders page 9999 as a half back cover, and faireBACK
								// renders a full wrap cover from page 0 and the last page
								// together. All three stay false when the album has no printed
								// cover.
								bool faireCOUV = false;

								bool faireBACK = false;

								var areglage = _Service.GetAlbum(_Demandeur, commandeAlbum.AlbumPhotographeId);

								if (areglage.CouvertureImprimee)
								{
									//pour couverture ET dos...
									if (areglage.CouvertureFrontCustomizable != areglage.CouvertureBackCustomizable)
									{
										// When only one side is customizable, only that side is
										// rendered, as a half cover.
										faireBACK = false;
										faireCOUV = areglage.CouvertureBackCustomizable;
										faireFRONT = areglage.CouvertureFrontCustomizable;
									}
									else
									{
										CouleurMatiere matCoulBC = _ListCouleurMatiere.Find(cm => cm.Id == areglage.CouleurMatiereIdBack);
										// When both sides match, a full wrap is rendered unless
										// the back colour material has its own HD cover image
										// (VignetteId above 0). In that case the front and back
										// are rendered as two halves.
										faireBACK = matCoulBC == null || matCoulBC.ImageCouvHD == null || matCoulBC.ImageCouvHD.VignetteId <= 0;
										faireCOUV = true;
										faireFRONT = true;
									}
								}

								double marge = 0;
								double frontOffset = 3;
								double minRatioVert = 0;
								double blocMilieu = 3;
								double blocCouv = 6;

								foreach (CommandeAlbumPage ap in commandeAlbum.AlbumPages)
								{
									// The page file name comes from the page number, e.g. page 12
									// gives page0012.jpg and the back cover 9999 gives
									// page9999.jpg.
									string finalAttUp = Path.Combine(strRepImg, "page" + ap.NumeroPage.ToString("0000") + ".jpg");
									if (!partialGen)
									{
										//pour la premi√®re page (d√©but de la couverture), format HALF ou FULL, en fonction du param amont
										if (ap.NumeroPage == 0)
										{
											if (faireBACK)
											{
												//front veto, back done
												CommandeAlbumPage ap2 = commandeAlbum.AlbumPages[commandeAlbum.AlbumPages.Length - 1];
												// The back half of the wrap is taken only if the
												// last page really is page 9999. Otherwise the wrap
												// gets null for its back.
												if (ap2.NumeroPage != 9999) ap2 = null;

												resp = AlbumsHelper.GenererImageCouvertureAlbum(ap, ap2, _ListCouleurMatiere, areglage.CouleurMatiereId, _ListFondAlbum, lignesCmd,
													blocCouv, marge, frontOffset, minRatioVert, blocMilieu, areglage.LargeurPage, areglage.HauteurPage,
													_Photographe.ResolutionDpi, compressionCouv, cmd, finalAttUp);
											}
											else if (faireFRONT)
											{
												//front
												resp = AlbumsHelper.GenererImageCouvertureAlbumHalf(ap, _ListCouleurMatiere, areglage.CouleurMatiereId, _ListFondAlbum, lignesCmd,
													marge, frontOffset, minRatioVert, blocMilieu, areglage.LargeurPage, areglage.HauteurPage,
													_Photographe.ResolutionDpi, compressionCouv, cmd, finalAttUp);
											}
											else
											{
												// A skipped cover page produces no file and no order
												// line.
												continue;
											}
										}
										//pour la derni√®re page (fin de la couverture), format HALF ou FULL, en fonction du param amont
										else if (ap.NumeroPage == 9999)
										{
											// With a full wrap, page 9999 is already part of
											// page0000.jpg, so it gets neither its own file nor
											// its own order line.
											if (faireBACK)
											{
												//fait plus haut, ne rien faire
												continue;
											}
											else if (faireCOUV)
											{
												//back, end of front done, fait plus haut
												resp = AlbumsHelper.GenererImageCouvertureAlbumHalf(ap, _ListCouleurMatiere, areglage.CouleurMatiereIdBack, _ListFondAlbum, lignesCmd,
													marge, frontOffset, minRatioVert, blocMilieu, areglage.LargeurPage, areglage.HauteurPage,
													_Photographe.ResolutionDpi, compressionCouv, cmd, finalAttUp);
											}
											else
											{
												continue;
											}
										}
										else
										{
											resp = AlbumsHelper.GenererImagePageAlbum(ap, _ListFondAlbum, lignesCmd, commandeAlbum.MargeInfoTechnique,
												commandeAlbum.Numero, commandeAlbum.RectoVerso, commandeAlbum.LargeurPage, commandeAlbum.HauteurPage,
												_Photographe.ResolutionDpi, compressionPhoto, cmd, finalAttUp);
										}

										// Forces a full collection after each rendered page so
										// memory held by the image just generated is reclaimed
										// before the next one.
										System.GC.Collect();

										// The first failed page stops the album loop. resp keeps
										// that page's return code, which the failure branch below
										// turns into a message.
										if (resp.CodeRetour != AlbumsHelper.GenererImagePageAlbumResponse.CodeRetourGeneration.OK)
										{
											fusionOk = false;
											break;
										}
									}
									else
									{
										//pour la premi√®re page (d√©but de la couverture), format HALF ou FULL, en fonction du param amont
										if (ap.NumeroPage == 0)
										{
											// Partial mode applies the same skip rules as
											// rendering so that it expects exactly the files a
											// full render would have written.
											if (!faireBACK && !faireFRONT)
												continue;
										}
										else if (ap.NumeroPage == 9999)
										{
											if (faireBACK || !faireCOUV)
												continue;
										}

										if (!File.Exists(finalAttUp))
										{
											// A missing page in partial mode is reported with the
											// UNDEF code, which falls to the generic error
											// message.
											resp = new AlbumsHelper.GenererImagePageAlbumResponse(AlbumsHelper.GenererImagePageAlbumResponse.CodeRetourGeneration.UNDEF);
											fusionOk = false;
											break;
										}
									}

									LigneDeCommande ligneCommande = new LigneDeCommande();

									// Cover pages are billed on the printed-cover channel, and
									// inner pages are billed on the album's channel.
									if (ap.NumeroPage == 0 || ap.NumeroPage == 9999)
										ligneCommande.Channel = commandeAlbum.ChannelCouvertureImprimee;
									else
										ligneCommande.Channel = commandeAlbum.Channel;

									ligneCommande.CommandeId = commandeAlbum.Id;
									ligneCommande.Image = Path.GetFileName(finalAttUp);
									ligneCommande.Quantite = 1;

									FileInfo fi = new FileInfo(finalAttUp);

									// Size in whole kilobytes by integer division, e.g. 1500 bytes
									// gives 1.
									ligneCommande.TailleImage = fi.Length / 1024;
									// Each line carries one copy of one page image, with no print
									// format id and zero price fields.
									ligneCommande.TirageId = -1;
									ligneCommande.UnitePacks = 0;
									ligneCommande.UnitePrix = 0;

									couvertureListLigneDeCommande.Add(ligneCommande);
								}
							}
							#endregion

							#region Fusion du template
							string suffResult = "";
							if (commandeTemplate != null)
							{
								List<CommandeTemplateCadre> lTemplateCadreAll = new List<CommandeTemplateCadre>(commandeTemplate.TemplateCadres);

								SortedList<int, List<CommandeTemplateCadre>> lTemplateCadre = new SortedList<int, List<CommandeTemplateCadre>>();

								// pour les calendriers on regarde les pages du calendrier
								if (commandeTemplate.TemplateCalendrierId > 0)
								{
									// A calendar always gets thirteen pages, keys 1 to 13. A page
									// without frames still gets an empty list, so its background
									// and grid are rendered anyway. The "CM" suffix is passed on
									// to CreerOrdres.
									for (int i = 1; i <= 13; i++)
									{
										List<CommandeTemplateCadre> lTempl = lTemplateCadreAll.FindAll(c => { return c.NumeroPage == i; });
										if (lTempl == null) lTempl = new List<CommandeTemplateCadre>();
										lTemplateCadre.Add(i, lTempl);
									}
									suffResult = "CM";
								}
								else
								{
									List<CommandeTemplateCadre> templatePageRecto = lTemplateCadreAll.FindAll(c => c.NumeroPage == 1);
									List<CommandeTemplateCadre> templatePageVerso = lTemplateCadreAll.FindAll(c => c.NumeroPage == 2);
									// A plain template always has a recto page. The verso page is
									// added only when a verso HD picture id is set, so a one-sided
									// template gives a single page.
									lTemplateCadre.Add(1, templatePageRecto);

									// verso existe
									if (commandeTemplate.TemplatePictIdVersoHD > 0)
									{
										if (templatePageVerso == null)
											templatePageVerso = new List<CommandeTemplateCadre>();

										lTemplateCadre.Add(2, templatePageVerso);
									}
								}

								foreach (int key in lTemplateCadre.Keys)
								{
									var templCadre = lTemplateCadre[key];

									string finalAttUp = Path.Combine(strRepImg, "page" + key.ToString("0000") + ".jpg");
									if (!partialGen)
									{
										int calGridPictId = 0;
										int backgroundPictId = 0;

										if (commandeTemplate.TemplateCalendrierId > 0)
										{
											// Calendar keys 2 to 13 get the month grid for their
											// page, which depends on the starting year and month.
											// Key 1 gets no grid.
											if (key >= 2)
											{
												TemplateCalendrierImage templateCalendrierImage = _Service.GetGrilleCalendrier(_Demandeur, key,
													commandeTemplate.TemplateCalendrierId, commandeTemplate.AnneeDepart, commandeTemplate.MoisDepart);

												calGridPictId = Convert.ToInt32(templateCalendrierImage.PictIdHD.VignetteId);

												// on met √† jour le tout de suite pour gagner du temps plus tard,
												// ici il suffira de mettre √† jour la fond et l'image si unique pour le cadre
												AlbumsHelper.MettreAJourImages(_Demandeur, _Service, calGridPictId);
											}

											// recupere le template pour avoir la photo de fond
											foreach (CommandeTemplateCadre c in lTemplateCadreAll)
											{
												// Loads the background template for each frame on
												// this page, and the last matching frame wins.
												if (c.NumeroPage == key)
													templateZenrotix = _Service.GetTemplateZenrotix(_Demandeur, c.IdFond, true);
											}

											if (templateZenrotix != null)
												backgroundPictId = Convert.ToInt32(templateZenrotix.RectoHD.VignetteId);
											// met √† jour en cas d'image unique
											AlbumsHelper.MettreAJourImages(_Demandeur, _Service, backgroundPictId);
										}
										else
										{
											// Key 1 uses the recto background and key 2 uses the
											// verso background.
											backgroundPictId = (key == 1) ?
												commandeTemplate.TemplatePictIdRectoHD :
												commandeTemplate.TemplatePictIdVersoHD;

											AlbumsHelper.MettreAJourImages(_Demandeur, _Service, backgroundPictId);
										}

										// Template pages use the same return codes as album pages,
										// so the failure handling below serves both branches.
										resp = AlbumsHelper.GenererImagePageTemplate(templCadre, backgroundPictId, lignesCmd, commandeTemplate.TemplateLargeur,
											commandeTemplate.TemplateHauteur, _Photographe.ResolutionDpi, compressionPhoto, cmd,
											finalAttUp, calGridPictId);

										System.GC.Collect();

										if (resp.CodeRetour != AlbumsHelper.GenererImagePageAlbumResponse.CodeRetourGeneration.OK)
										{
											fusionOk = false;
											break;
										}
									}
									else
									{
										// As for albums, partial mode only checks that the page
										// file from the earlier complete run is still there.
										if (!File.Exists(finalAttUp))
										{
											resp = new AlbumsHelper.GenererImagePageAlbumResponse(AlbumsHelper.GenererImagePageAlbumResponse.CodeRetourGeneration.UNDEF);
											fusionOk = false;
											break;
										}
									}

									LigneDeCommande ligneCommande = new LigneDeCommande();
									ligneCommande.Channel = commandeTemplate.Channel;
									ligneCommande.CommandeId = commandeTemplate.Id;
									ligneCommande.Image = Path.GetFileName(finalAttUp);
									ligneCommande.Quantite = 1;

									FileInfo fi = new FileInfo(finalAttUp);

									ligneCommande.TailleImage = fi.Length / 1024;
									ligneCommande.TirageId = -1;
									ligneCommande.UnitePacks = 0;
									ligneCommande.UnitePrix = 0;

									couvertureListLigneDeCommande.Add(ligneCommande);
								}
							}
							#endregion

							// The marker is written before the cleanup and the order creation. If
							// a later step throws, the next pass finds the marker and reuses the
							// pages instead of rendering them again.
							if (fusionOk)
							{
								//Cr√©ation du fichier de verrouillage de r√©pertoire IMGPAGES pour bloquer temporairement la lecture de ce r√©pertoire
								//On attend 50ms le temps que le systeme libere le fichier (lock process)

								string fimgok = Path.Combine(strRepImg, "fusionOk.tmp");
								var fs = System.IO.File.Create(fimgok, 1, FileOptions.None);
								fs.Close();

								// Sleeps for 50 ms so the system can release the newly created
								// marker file before the folder is cleaned.
								System.Threading.Thread.Sleep(50);

								// On est bon pour un nettoyage du repertoire, on vire tout excepté le repertoire des images et MISC
								try
								{
									string[] files = Directory.GetDirectories(cmd);

									foreach (string folder in files)
									{
										// Keeps IMGPAGES and a MISC folder in any letter case, and
										// empties and removes every other subfolder. Any error
										// stops the cleanup silently.
										if ((folder != strRepImg) && (System.IO.Path.GetFileName(folder).ToUpper() != "MISC"))
										{
											ClearTempDirectory(folder); //delete files
											Directory.Delete(folder);   //delete folder
										}
									}
								}
								catch
								{
								}

								// Suppression des fichiers du dossier, sauf AUTPRINT.MRK
								try
								{
									string[] files = Directory.GetFiles(cmd);

									foreach (string file in files)
									{
										// AUTPRINT.MRK is kept, and every other file directly in
										// the order folder is deleted, including the copied PNG
										// files.
										if (Path.GetFileName(file).ToUpper() != "AUTPRINT.MRK")
										{
											File.Delete(file);
										}
									}
								}
								catch
								{
								}

								if (typeCommande == Commande.TypeCommande.Album)
								{
									// The customer name passed on is the order's CmdNomConso when
									// it is non-empty, and otherwise the consumer's name.
									if (!String.IsNullOrEmpty(commande.CmdNomConso))
										CreerOrdres(
											Commande.TypeCommande.Album,
											_Demandeur,
											commandeAlbum.AlbumTypeTarif,
											couvertureListLigneDeCommande,
											strRepImg,
											strOutputPath,
											commandeAlbum.Id,
											commandeAlbum.CmdNomConso,
											-1,
											commandeAlbum.RectoVerso,
											commandeAlbum.AlbumQuantite,
											commandeAlbum.CmdLocalePath,
											commandeAlbum.CmdExpress,
											suffResult);
									else
										CreerOrdres(
											Commande.TypeCommande.Album,
											_Demandeur,
											commandeAlbum.AlbumTypeTarif,
											couvertureListLigneDeCommande,
											strRepImg,
											strOutputPath,
											commandeAlbum.Id,
											commandeAlbum.ConsommateurNom,
											-1,
											commandeAlbum.RectoVerso,
											commandeAlbum.AlbumQuantite,
											commandeAlbum.CmdLocalePath,
											commandeAlbum.CmdExpress,
											suffResult);
								}

								// For templates the recto-verso flag is derived from the page
								// count, so more than one generated page counts as two-sided.
								if (typeCommande == Commande.TypeCommande.Template)
								{
									if (!String.IsNullOrEmpty(commande.CmdNomConso))
										CreerOrdres(
											Commande.TypeCommande.Template,
											_Demandeur,
											commandeTemplate.TemplateTypeTarif,
											couvertureListLigneDeCommande,
											strRepImg,
											strOutputPath,
											commandeTemplate.Id,
											commandeTemplate.CmdNomConso,
											-1,
											couvertureListLigneDeCommande.Count > 1,
											commandeTemplate.TemplateQuantite,
											commandeTemplate.CmdLocalePath,
											commandeTemplate.CmdExpress,
											suffResult);
									else
										CreerOrdres(
											Commande.TypeCommande.Template,
											_Demandeur,
											commandeTemplate.TemplateTypeTarif,
											couvertureListLigneDeCommande,
											strRepImg,
											strOutputPath,
											commandeTemplate.Id,
											commandeTemplate.ConsommateurNom,
											-1,
											couvertureListLigneDeCommande.Count > 1,
											commandeTemplate.TemplateQuantite,
											commandeTemplate.CmdLocalePath,
											commandeTemplate.CmdExpress,
											suffResult);
								}

								//Modification du state CommandeAlbum ou CommandeTemplate = Fusion termin√©e
								if (typeCommande == Commande.TypeCommande.Album)
									_Service.ModifyOrderAlbumStatus(_Demandeur, numCmd, "FUST");

								// The status changes follow the orders: the album or template
								// status becomes FUST, then the order itself becomes CRO. Each
								// change is mirrored in the cache so later passes read it without
								// calling the service.
								if (typeCommande == Commande.TypeCommande.Template)
									_Service.ModifyOrderTemplateStatus(_Demandeur, numCmd, "FUST");

								SetStatutCommandeAlbum(lStatuts, numCmd, "FUST");

								//Modification de la commande = au statut "CRO" (pas de level 1)
								_Service.ModifyOrderStatus(_Demandeur, numCmd, "CRO");
								SetStatutCommande(lStatuts, numCmd, "CRO");

								//Suppression du dossier de la commande
								try
								{
									// A folder that cannot be deleted is reported as a warning.
									// Its statuses are already FUST and CRO, so the next pass
									// stops at the coherence check instead of rendering it again.
									Directory.Delete(cmd, true);
								}
								catch (Exception ex)
								{
									// Si le r√©pertoire n'est pas effac√© on fait une remont√© et un affichage
									AddMessageFusionAlbum(new MessageThread(_Translator.GetTranslation(FormaterRessourceAlbumOuTemplate("FrmProcessCommand.Message.FinFusionCommande{0}", typeCommande)), StatutMessage.WARN, ex, commande.Numero));
									bgwSurveillanceFusionAlbum.ReportProgress(0);
								}

								//Envoi d'un message de fin de fusion
								AddMessageFusionAlbum(new MessageThread(_Translator.GetTranslation(FormaterRessourceAlbumOuTemplate("FrmProcessCommand.Message.FinFusionCommande{0}", typeCommande)), StatutMessage.INFO, null, commande.Numero));
								bgwSurveillanceFusionAlbum.ReportProgress(0);
							}
							else
							{
								//Envoi d'un message d'erreur de fusion
								switch (resp.CodeRetour)
								{
									// Each failure code gets its own translated message, and the
									// name of the image at fault fills the message's placeholder.
									case AlbumsHelper.GenererImagePageAlbumResponse.CodeRetourGeneration.ERREUR_IMAGE_FOND:
										AddMessageFusionAlbum(new MessageThread(String.Format(_Translator.GetTranslation(FormaterRessourceAlbumOuTemplate("FrmProcessCommand.Message.ErreurFusionCommande{0}_ChargementImageFond", Commande.TypeCommande.Album)), resp.NomImageErreur), StatutMessage.ERROR, null, commande.Numero));
										break;
									case AlbumsHelper.GenererImagePageAlbumResponse.CodeRetourGeneration.ERREUR_IMAGE_MANQUANTE:
										AddMessageFusionAlbum(new MessageThread(String.Format(_Translator.GetTranslation(FormaterRessourceAlbumOuTemplate("FrmProcessCommand.Message.ErreurFusionCommande{0}_ImageManquante", typeCommande)), resp.NomImageErreur), StatutMessage.ERROR, null, commande.Numero));
										break;
									case AlbumsHelper.GenererImagePageAlbumResponse.CodeRetourGeneration.ERREUR_PLUSIEURS_IMAGES_POSSIBLES:
										AddMessageFusionAlbum(new MessageThread(String.Format(_Translator.GetTranslation(FormaterRessourceAlbumOuTemplate("FrmProcessCommand.Message.ErreurFusionCommande{0}_PlusieursImagesTrouvees", typeCommande)), resp.NomImageErreur), StatutMessage.ERROR, null, commande.Numero));
										break;
									case AlbumsHelper.GenererImagePageAlbumResponse.CodeRetourGeneration.EXCEPTION:
										AddMessageFusionAlbum(new MessageThread(_Translator.GetTranslation(FormaterRessourceAlbumOuTemplate("FrmProcessCommand.Message.ErreurFusionCommande{0}_Exception", typeCommande)), StatutMessage.ERROR, resp.Exception, commande.Numero));
										break;
									default:
										AddMessageFusionAlbum(new MessageThread(_Translator.GetTranslation(FormaterRessourceAlbumOuTemplate("FrmProcessCommand.Message.ErreurFusionCommande{0}", typeCommande)), StatutMessage.ERROR, null, commande.Numero));
										break;
								}
								bgwSurveillanceFusionAlbum.ReportProgress(0);

								//Si l'image manque on renomme le dossier en cours pour bloquer l'execution de la commande (deplace le dossier en cours avec un signe !)
								if (resp.CodeRetour == AlbumsHelper.GenererImagePageAlbumResponse.CodeRetourGeneration.ERREUR_IMAGE_MANQUANTE ||
										resp.CodeRetour == AlbumsHelper.GenererImagePageAlbumResponse.CodeRetourGeneration.ERREUR_PLUSIEURS_IMAGES_POSSIBLES)
								{
									try
									{
										// Only a missing image or several matching images park the
										// folder. The "!" prefix makes later passes skip it, the
										// status becomes ERRF and the partial pages are deleted.
										// Other failures leave the folder and its ECFU status, so
										// it is tried again on the next pass.
										MoveDirectory(cmd, Path.Combine(Path.GetDirectoryName(cmd), "!" + Path.GetFileName(cmd)));
									}
									catch
									{
									}

									//Modification du statut de la commande (Echec de la fusion)
									if (typeCommande == Commande.TypeCommande.Album)
										_Service.ModifyOrderAlbumStatus(_Demandeur, numCmd, "ERRF");

									if (typeCommande == Commande.TypeCommande.Template)
										_Service.ModifyOrderTemplateStatus(_Demandeur, numCmd, "ERRF");

									SetStatutCommandeAlbum(lStatuts, numCmd, "ERRF");

									try
									{
										Directory.Delete(strRepImg, true);
									}
									catch
									{
									}
								}
							}

						}
					}
					catch (Exception ex)
					{
						//Envoi d'un message d'erreur de fusion pour exception non pr√©vue
						AddMessageFusionAlbum(new MessageThread(_Translator.GetTranslation(FormaterRessourceAlbumOuTemplate("FrmProcessCommand.Message.ErreurFusionCommande{0}_Exception", typeCommande)), StatutMessage.ERROR, ex, sNumCmd));
						// The exception is reported with the order number, or with an empty number
						// when the MRK could not be read, and the pass goes on to the next folder.
						bgwSurveillanceFusionAlbum.ReportProgress(0);
					}
				}

				// premier passage OK, on passe en mode normal apres 
				// (donc seule la premiere commande fera l'objet d'un appel au service quant a son statut, la suite sera calculée a partir du cache)
				preMiereFois = false;

				// pour eviter de surcharger CPU et disque dur, on attend TempsAttenteFusionCommandesAlbumSec sec
				DateTime now = DateTime.Now;

				// Elapsed time is counted in whole seconds, e.g. 1900 ms counts as 1. A delay of
				// zero or less skips the wait entirely.
				int ellapsedSec = 0;

				while (ellapsedSec < (int)_Photographe.TempsAttenteFusionCommandesAlbumSec && !bgwSurveillanceFusionAlbum.CancellationPending)
				{
					// Sleeping in 250 ms steps lets a cancellation request end the wait within
					// about a quarter of a second.
					System.Threading.Thread.Sleep(250);

					TimeSpan tsEllapsed = DateTime.Now.Subtract(now);
					ellapsedSec = (int)(tsEllapsed.TotalMilliseconds / 1000);
				}
			}
		}

		/// <summary>
		/// Drains the message queue shared with the worker thread under a lock. Each message goes
		/// to the board unless it is marked log-only, and to the log file when file logging is on.
		/// The queue is then cleared, so a message is shown only once.
		/// </summary>
		private void bgwSurveillanceFusionAlbum_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			lock (_LstMessageFusionAlbum)
			{
				foreach (MessageThread m in _LstMessageFusionAlbum)
				{
					if (!m.FichierLogSeulement)
						WriteMessageToBoard(m);

					if (_LogToFile)
						m.WriteToFileLog();
				}

				_LstMessageFusionAlbum.Clear();
			}
		}

		/// <summary>
		/// Runs once DoWork has returned, after cancellation or an uncaught exception, and hands
		/// over to onBgwClosed.
		/// </summary>
		private void bgwSurveillanceFusionAlbum_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			onBgwClosed();
		}

		#endregion
	}
}
