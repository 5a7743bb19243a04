/*
 * Runs the output steps of an album, print or template order. Each step takes a ProgressionData
 * that carries the temp folder, the expected file count and the file lists, and each step writes
 * its result back onto that object. CopieImages sorts the images into Orders folders by output
 * mode. It has order.xml and the backup file generated through data's delegates, then copies both.
 * TransfertImages uploads the same filtered file set over FTP and renames the remote folder.
 * TraitementGenerationArchive zips order.xml with the images, and TraitementCopieArchive copies a
 * zip to the chosen media. Progress always reaches the screen through data.MAJInfoProgression,
 * invoked on the page Dispatcher.
 */
namespace TelriTia
{
    using Zenrotix.TelriTia.ServiceClient.Service;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Xml.Serialization;
    using Zenrotix.TelriTia.Tools;
    using Zenrotix.Tools;
    using static UserControlRecapCommande;

    /// <summary>
    /// Logique d'interaction pour PageRecapCommandeAlbum.xaml
    /// </summary>
    public partial class PageRecapCommandeAlbum : Page, IMenuHandler
    {
        #region PrivateMethods

        /// <summary>
        /// Recopie des images présentes dans le répertoire temporaire vers les répertoires préparation
        /// de commande (Orders\Ready ou Orders\Direct).
        /// </summary>
        /// <param name="data">Données de progression individuelle</param>
        /// <returns>Retour à true en cas de réussite, false en cas d'échec</returns>
        public bool CopieImages(ProgressionData data, OutputMode outmode)
        {
            // Tracks the phase that ran last so the catch below can log a phase-specific message.
            // The step is set before each phase, so an error during folder creation or mode
            // selection is reported under UNDEF.
            StepCopie currentStep = StepCopie.UNDEF;

            try
            {
                // création des répertoires impératifs de copie nécessaire à la création des commandes sur la borne
                if (!Directory.Exists("Orders"))
                {
                    Directory.CreateDirectory("Orders");
                }

                //le répertoire d'envoi locale est prioritaire sur le répertoire d'envoi FTP
                string userOrderFolder = null;
                string ftpOrderFolder = null;
                // Folders by mode, before the order number is appended. NorroVel puts images and
                // order files under Orders\Ready. BorneLocal puts images under Orders\Direct and
                // order files under Orders\Ready. BorneOffline puts both under Orders\Direct.
                // BorneNet has only Orders\Direct and leaves ftpOrderFolder null, so no order.xml
                // or backup copy is made for it.
                switch (outmode)
                {
                    case OutputMode.NorroVel:
                        userOrderFolder = Path.Combine("Orders", "Ready");
                        ftpOrderFolder = userOrderFolder;
                        break;
                    case OutputMode.BorneLocal:
                        ftpOrderFolder = Path.Combine("Orders", "Ready");
                        userOrderFolder = Path.Combine("Orders", "Direct");
                        break;
                    case OutputMode.BorneNet:
                        userOrderFolder = Path.Combine("Orders", "Direct");
                        break;
                    case OutputMode.BorneOffline:
                        userOrderFolder = Path.Combine("Orders", "Direct");
                        ftpOrderFolder = userOrderFolder;
                        break;
                    default:
                        // An unknown mode throws into the generic catch with the step still UNDEF.
                        // The caller therefore gets a logged error and a false result rather than
                        // an exception.
                        throw new Exception("CopieImages: invalid output mode");
                }

                // CreateDirectory also builds any missing parents. Orders is created first anyway,
                // and each Exists check only avoids a redundant call.
                if (!Directory.Exists(userOrderFolder))
                {
                    Directory.CreateDirectory(userOrderFolder);
                }
                if (ftpOrderFolder != null && !Directory.Exists(ftpOrderFolder))
                {
                    Directory.CreateDirectory(ftpOrderFolder);
                }

                // vérification de l'existence du répertoire temporaire source
                if ((data.PathTemp == null) || (!Directory.Exists(data.PathTemp)))
                {
                    App.LOGGER.Debug(" Copie des images : le répertoire temporaire est indéfini ou n'existe pas ! ");
                    App.SendExceptionToWebServiceLog(new System.Exception("Copie des images : le répertoire temporaire est indéfini ou n'existe pas !"));

                    data.AnomalieEnvoiImages = ProgressionData.CodeAnomalieEnvoi.ContenuRepertoireTemporaireIncorrect;
                    return false;
                }

                // vérification du nombre de fichiers présents dans le répertoire temporaire
                currentStep = StepCopie.VerificationContenuRepertoire;
                // Reads the raw folder listing, which may also hold the backup file or other
                // leftovers.
                string[] toSendFiles = Directory.GetFiles(data.PathTemp);

                // A cheap lower bound: if there are fewer files than NbElements, filtering can
                // never reach the expected count. For example, NbElements 5 with 4 files fails
                // here before any list is built.
                if (toSendFiles.Length < data.NbElements)
                {
                    App.LOGGER.Debug(" Copie des images : le nombre de fichiers dans le répertoire temporaire est incorrect ! ");
                    App.LOGGER.Debug("  -> " + toSendFiles.Length + " fichier(s) dans le répertoire temporaire ");
                    App.LOGGER.Debug("  -> " + data.NbElements + " fichier(s) attendus ! ");
                    App.SendExceptionToWebServiceLog(new System.Exception("Copie des images : le nombre de fichiers dans le répertoire temporaire est incorrect ( " + toSendFiles.Length + " / " + data.NbElements + " ) !"));

                    data.AnomalieEnvoiImages = ProgressionData.CodeAnomalieEnvoi.ContenuRepertoireTemporaireIncorrect;
                    data.ResultatCopieImages = false;
                    return false;
                }

                // strategie : on autorise plus de fichiers dans le repertoire temporaire que necessaire
                // toutefois on filtre pour ne garder que les fichiers correspondant aux images, et non les fichiers de sauvegarde par exemple
                List<string> listFilesExpectedForJob = new List<string>();
                // ListeImageTirages takes precedence when it is not null, and its names are added
                // as they are. Otherwise the names come from ListeImages and then ListeCadres,
                // with null names and repeats skipped.
                if (data.ListeImageTirages != null)
                {
                    foreach (ImageTirageData tirageData in data.ListeImageTirages)
                    {
                        listFilesExpectedForJob.Add(tirageData.FTPFilename);
                    }
                }
                else
                {
                    foreach (var p in data.ListeImages)
                    {
                        if (p.FTPFilename != null && !listFilesExpectedForJob.Contains(p.FTPFilename))
                        {
                            listFilesExpectedForJob.Add(p.FTPFilename);
                        }
                    }

                    foreach (var c in data.ListeCadres)
                    {
                        if (c.FTPFilename != null && !listFilesExpectedForJob.Contains(c.FTPFilename))
                        {
                            listFilesExpectedForJob.Add(c.FTPFilename);
                        }
                    }
                }

                // Keeps the full paths whose bare file name is expected. List.Contains compares
                // strings exactly, so a name that differs only in case is dropped.
                List<string> listFilesActuallyInJobDir = new List<string>();
                foreach (string file in toSendFiles)
                {
                    if (listFilesExpectedForJob.Contains(Path.GetFileName(file)))
                    {
                        listFilesActuallyInJobDir.Add(file);
                    }
                }
                toSendFiles = listFilesActuallyInJobDir.ToArray();

                // After filtering, the count must match exactly. For example, 7 files with 5
                // expected passes when the 5 images are present and the other 2 are filtered out.
                // If only 4 names match, it fails. This failure is logged only locally, not sent
                // to the web service.
                if (toSendFiles.Length != data.NbElements)
                {
                    App.LOGGER.Debug(" Copie des images : le nombre de fichiers dans le répertoire temporaire est incorrect ! ");
                    App.LOGGER.Debug("  -> " + toSendFiles.Length + " fichier(s) dans le répertoire temporaire ");
                    App.LOGGER.Debug("  -> " + data.NbElements + " fichier(s) attendus ! ");

                    data.AnomalieEnvoiImages = ProgressionData.CodeAnomalieEnvoi.ContenuRepertoireTemporaireIncorrect;
                    data.ResultatCopieImages = false;
                    return false;
                }

                // copie des images dans le répertoire Ready ou Direct
                currentStep = StepCopie.CopieFichiers;

                // création des répertoires HOTFOLDER
                // récupération du numéro de commande à utiliser
                string numCmdA = CurrentNumCmd;

                // on mémorise le numéro de commande attribué à la commande (surtout en cas de commandes multiples !)
                data.CmdNumOrder = numCmdA;

                // création du répertoire de prépa de commande
                userOrderFolder = Path.Combine(userOrderFolder, numCmdA);
                if (!Directory.Exists(userOrderFolder))
                {
                    Directory.CreateDirectory(userOrderFolder);
                }

                if (ftpOrderFolder != null)
                {
                    ftpOrderFolder = Path.Combine(ftpOrderFolder, numCmdA);
                    if (!Directory.Exists(ftpOrderFolder))
                    {
                        Directory.CreateDirectory(ftpOrderFolder);
                    }
                }

                // Final layouts for order number N. NorroVel puts images in Orders\Ready\N\IMAGE
                // and order files in Orders\Ready\N\_FTP_DIRECTORY_BACKUP_FILES. BorneLocal puts
                // images in Orders\Direct\N and order files in
                // Orders\Ready\N\_FTP_DIRECTORY_BACKUP_FILES.
                switch (outmode)
                {
                    case OutputMode.NorroVel:
                        userOrderFolder = Path.Combine(userOrderFolder, "IMAGE");
                        if (!Directory.Exists(userOrderFolder))
                        {
                            Directory.CreateDirectory(userOrderFolder);
                        }
                        // For NorroVel the images go into an IMAGE subfolder, and execution then
                        // falls through to the BorneLocal case. So order.xml and the backup file
                        // land in the _FTP_DIRECTORY_BACKUP_FILES subfolder of the same order
                        // folder, the same layout TraitementGenerationArchive builds inside the
                        // zip. BorneNet and BorneOffline match no case and keep a flat order
                        // folder.
                        goto case OutputMode.BorneLocal;
                    case OutputMode.BorneLocal:
                        // Reached only for NorroVel and BorneLocal, where ftpOrderFolder is set.
                        ftpOrderFolder = Path.Combine(ftpOrderFolder, _FTP_DIRECTORY_BACKUP_FILES);
                        if (!Directory.Exists(ftpOrderFolder))
                        {
                            Directory.CreateDirectory(ftpOrderFolder);
                        }
                        break;
                }

                if (data.ListeImageTirages != null)
                {
                    foreach (ImageTirageData tirageData in data.ListeImageTirages)
                    {
                        // Recorded before the copy, and includes the IMAGE subfolder in NorroVel
                        // mode.
                        tirageData.FinalImageFileLocation = Path.Combine(userOrderFolder, tirageData.FTPFilename);
                    }
                }

                // recopie des images proprement dites
                int fCount = 1;
                // File.Copy is called without overwrite, so it throws if the destination already
                // holds a file of that name. That error is reported under the CopieFichiers step.
                // The counter starts at 1 and is post-incremented, so the nth copied file reports
                // n of the total.
                foreach (string toSend in toSendFiles)
                {
                    string sDest = Path.Combine(userOrderFolder, Path.GetFileName(toSend));
                    File.Copy(toSend, sDest);
                    ProgressionTraitementTransfertImages progress = new ProgressionTraitementTransfertImages(toSendFiles.Length, fCount++, String.Empty);
                    // Dispatcher.Invoke runs the progress delegate on the UI thread and waits for
                    // it to finish before the next file is copied.
                    this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Render, data.MAJInfoProgression, progress);
                }

                // generation du fichier de demande de commande 
                currentStep = StepCopie.GenerationOrderXml;
                // Passed as the params array, so the delegate receives data and the order number
                // as two separate arguments. A non-empty second argument is what makes
                // TraitementGenerationFichierCommande mark an order as local.
                object[] param1 = new object[] { data, numCmdA };

                // The copy below reads order.xml and the backup file from PathTemp, so the
                // generation delegates must write them there. TraitementGenerationFichierCommande
                // and TraitementGenerationFichierSauvegarde both write there.
                this.Dispatcher.Invoke(data.GenerationFichierCommande, System.Windows.Threading.DispatcherPriority.Normal, param1);

                // generation du fichier de sauvegarde ( pb )
                currentStep = StepCopie.GenerationPbb;
                this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, data.GenerationFichierSauvegarde, data);

                // copie du fichier de sauvegarde ( pb ) et du fichier généré vers le répertoire pour FTP Hotfolder (VCC)
                currentStep = StepCopie.CopieFichiersOrderPbb;
                // Skipped for BorneNet, whose ftpOrderFolder stays null. The copies overwrite, so
                // rerunning into an existing order folder replaces both files.
                if (ftpOrderFolder != null)
                {
                    string sourceBackupFilePath = Path.Combine(data.PathTemp, _BACKUP_FILE_NAME);
                    string destinBackupFilePath = Path.Combine(ftpOrderFolder, _BACKUP_FILE_NAME);
                    File.Copy(sourceBackupFilePath, destinBackupFilePath, true);

                    string sourceOrderXmlFilePath = Path.Combine(data.PathTemp, "order.xml");
                    string destinOrderXmlFilePath = Path.Combine(ftpOrderFolder, "order.xml");
                    File.Copy(sourceOrderXmlFilePath, destinOrderXmlFilePath, true);
                }

                data.ResultatCopieImages = true;
            }
            catch (ThreadAbortException)
            {
                // The result is marked false so that data shows a failure. On the .NET Framework
                // the abort is raised again at the end of this catch unless it is reset.
                data.ResultatCopieImages = false;
            }
            catch (Exception e)
            {
                // The message names the phase recorded in currentStep. The exception is logged
                // locally and also sent to the web service log.
                switch (currentStep)
                {
                    case StepCopie.UNDEF:
                        App.LOGGER.Debug(" Erreur survenue AVANT la vérification du contenu du répertoire temporaire ! ", e);
                        App.SendExceptionToWebServiceLog(new System.Exception(" Erreur survenue AVANT la vérification du contenu du répertoire temporaire !", e));
                        break;
                    case StepCopie.VerificationContenuRepertoire:
                        App.LOGGER.Debug(" Erreur lors de la vérification du contenu du répertoire temporaire ! ", e);
                        App.SendExceptionToWebServiceLog(new System.Exception(" Erreur lors de la vérification du contenu du répertoire temporaire ! ", e));
                        break;
                    case StepCopie.CopieFichiers:
                        App.LOGGER.Debug(" Erreur lors de la copie des fichiers du répertoire temporaire vers le répertoire Orders Ready ! ", e);
                        App.SendExceptionToWebServiceLog(new System.Exception(" Erreur lors de la copie des fichiers du répertoire temporaire vers le répertoire Orders Ready ! ", e));
                        break;
                    case StepCopie.GenerationOrderXml:
                        App.LOGGER.Debug(" Erreur lors de la génération du fichier Order.xml ! ", e);
                        App.SendExceptionToWebServiceLog(new System.Exception(" Erreur lors de la génération du fichier Order.xml ! ", e));
                        break;
                    case StepCopie.GenerationPbb:
                        App.LOGGER.Debug(" Erreur lors de la génération du fichier de sauvegarde (pbb) ! ", e);
                        App.SendExceptionToWebServiceLog(new System.Exception(" Erreur lors de la génération du fichier de sauvegarde (pbb) ! ", e));
                        break;
                    case StepCopie.CopieFichiersOrderPbb:
                        App.LOGGER.Debug(" Erreur lors de la copie des fichiers order.xml et sauvegarde ! ", e);
                        App.SendExceptionToWebServiceLog(new System.Exception(" Erreur lors de la copie des fichiers order.xml et sauvegarde ! ", e));
                        break;
                }

                data.ResultatCopieImages = false;
            }
            // Only the assignment at the end of the try sets this to true. Every failure path that
            // reaches here returns false.
            return data.ResultatCopieImages;
        }

        /// <summary>
        /// Envoi des images sur le FTP.
        /// </summary>
        /// <param name="data">Données de progression individuelle</param>
        /// <returns>Retour à true en cas de réussite, false en cas d'échec</returns>
        public bool TransfertImages( ProgressionData data )
        {
            // retour is copied into ResultatTransfertImages (plural) in the finally block,
            // including on the early returns. ResultatTransfertImage (singular) is the running
            // flag that stops the loops below.
            bool retour = false;
            try
            {
                // vérification de l'existence du répertoire temporaire source
                if( ( data.PathTemp == null ) || ( !Directory.Exists( data.PathTemp ) ) )
                {
                    data.AnomalieEnvoiImages = ProgressionData.CodeAnomalieEnvoi.ContenuRepertoireTemporaireIncorrect;
                    return false;
                }

                // vérification du nombre de fichiers présent dans le répertoire temporaire
                string[] aTransferer = Directory.GetFiles( data.PathTemp );

                // Same two-stage check as CopieImages: first a lower bound on the raw listing,
                // then an exact count after filtering to expected names.
                if( aTransferer.Length < data.NbElements )
                {
                    data.AnomalieEnvoiImages = ProgressionData.CodeAnomalieEnvoi.ContenuRepertoireTemporaireIncorrect;
                    return false;
                }

                // strategie : on autorise plus de fichiers dans le repertoire temporaire que necessaire
                // toutefois on filtre pour ne garder que les fichiers correspondant aux images, et non les fichiers de sauvegarde par exemple
                List<string> lExpectedForJob = new List<string>();
                if( data.ListeImageTirages != null )
                {
                    foreach( ImageTirageData tirageData in data.ListeImageTirages )
                    {
                        lExpectedForJob.Add( tirageData.FTPFilename );
                    }
                }
                else
                {
                    foreach( var p in data.ListeImages )
                    {
                        if( p.FTPFilename != null && !lExpectedForJob.Contains( p.FTPFilename ) )
                        {
                            lExpectedForJob.Add( p.FTPFilename );
                        }
                    }

                    foreach( var c in data.ListeCadres )
                    {
                        if( c.FTPFilename != null && !lExpectedForJob.Contains( c.FTPFilename ) )
                        {
                            lExpectedForJob.Add( c.FTPFilename );
                        }
                    }
                }

                List<string> lElementsToSend = new List<string>();
                foreach( string file in aTransferer )
                {
                    if( lExpectedForJob.Contains( Path.GetFileName( file ) ) )
                    {
                        lElementsToSend.Add( file );
                    }
                }
                aTransferer = lElementsToSend.ToArray();

                if( aTransferer.Length != data.NbElements )
                {
                    App.LOGGER.Debug( " Transfert des images : le nombre de fichiers dans le répertoire temporaire est incorrect ! " );
                    App.LOGGER.Debug( "  -> " + aTransferer.Length + " fichier(s) dans le répertoire temporaire " );
                    App.LOGGER.Debug( "  -> " + data.NbElements + " fichier(s) attendus ! " );

                    data.AnomalieEnvoiImages = ProgressionData.CodeAnomalieEnvoi.ContenuRepertoireTemporaireIncorrect;
                    return false;
                }

                // transfert des images
                data.ResultatTransfertImage = true;
                // Counts steps in files, and fine steps in total bytes summed below. Data is set
                // so that FTPinfoProgression can reach data.MAJInfoProgression through prog.Data.
                ProgressionTraitementTransfertImages stepProgression = new ProgressionTraitementTransfertImages( data.NbElements, 0, String.Empty );
                stepProgression.StepFineCurrent = 0;
                stepProgression.StepFineCount = 0;
                stepProgression.Data = data;
                // Sums the file sizes into StepFineCount for byte-level overall progress. If one
                // size can't be read, the failure is recorded, both loops stop and no upload
                // starts. An abort is passed on to the outer catch.
                for( int sizeIndex = 0 ; sizeIndex < data.NbElements && data.ResultatTransfertImage ; sizeIndex++ )
                {
                    try
                    {
                        stepProgression.StepFineCount += new FileInfo( aTransferer[ sizeIndex ] ).Length;
                    }
                    catch( Exception ex )
                    {
                        if( !( ex is ThreadAbortException ) )
                        {
                            App.SendExceptionToWebServiceLog( ex );
                        }
                        data.ResultatTransfertImage = false;
                        if( ex is ThreadAbortException )
                        {
                            throw;
                        }
                    }
                }

                // on va commencer finallement l'envoi FTP
                FTPCommande ft = new FTPCommande( App.ENVIRONNEMENT.Photographe.ProtoFtp, App.ENVIRONNEMENT.Photographe.ServeurFtpOrHttp, App.ENVIRONNEMENT.Photographe.LoginFtp, App.ENVIRONNEMENT.Photographe.PasswordFtp, new FTPCommande.ProgressionDelegate( FTPinfoProgression ), stepProgression );

                // The remote work folder is created if it is missing, so every upload targets
                // data.PathTempFTP.
                if( !ft.DirectoryExists( data.PathTempFTP ) )
                {
                    ft.DirectoryCreate( data.PathTempFTP );
                }

                for( int fileIndex = 0 ; fileIndex < data.NbElements && data.ResultatTransfertImage ; fileIndex++ )
                {
                    try
                    {
                        // CurrentElementIndex records the last file attempted. The rename below
                        // uses it to confirm that the loop reached the final file.
                        data.CurrentElementIndex = fileIndex;
                        string msg = string.Format( App.TRANSLATOR.GetTranslation( "PageRecapCommandeAlbum.ProgressionTransfertImage.Message" ), Path.GetFileName( aTransferer[ fileIndex ] ) );
                        // Resets the per-file counters and shows a 1-based step number, so the
                        // first file shows as step 1.
                        stepProgression.SubStepReset();
                        stepProgression.Details = msg;
                        stepProgression.StepCurrent = fileIndex + 1;

                        this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Render, data.MAJInfoProgression, stepProgression);

                        // SubStepCount is the size of the current file. FTPinfoProgression
                        // measures SubStepCurrent against it during the upload.
                        stepProgression.SubStepCount = (int)new FileInfo(aTransferer[fileIndex]).Length;
                        ft.UploadFile(aTransferer[fileIndex], data.PathTempFTP);
                    }
                    catch (Exception ex)
                    {
                        // A failed upload is logged and clears the flag, which ends the loop after
                        // this file. An abort is passed on to the outer catch instead.
                        if (!(ex is ThreadAbortException))
                        {
                            App.SendExceptionToWebServiceLog(ex);
                        }
                        data.ResultatTransfertImage = false;
                        if (ex is ThreadAbortException)
                        {
                            throw;
                        }
                    }
                }

                // renomme le repertoire pour que la commande soit prise en compte par le VCC
                if (data.CurrentElementIndex == data.NbElements - 1 && data.ResultatTransfertImage)
                {
                    try
                    {
                        // le nom de répertoire final ne doit pas permettre d'assembler le pathTempFTP et fichier
                        string destPathTempFTP = "_" + data.PathTempFTP.Substring(1);
                        ft.DirectoryRename(data.PathTempFTP, destPathTempFTP);
                        // notification progression avec anonce du fichier de "finalisation" ( répertoire vide )
                        stepProgression.SubStepReset();
                        stepProgression.Details = destPathTempFTP;
                        // StepCurrent NbElements + 1 reports one extra step beyond the file count
                        // for the rename.
                        stepProgression.StepCurrent = data.NbElements + 1;
                        // mémorisation du nouveau nom de repertoire à partir de maintenant !
                        data.PathTempFTP = destPathTempFTP;

                        this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Render, data.MAJInfoProgression, stepProgression);
                    }
                    catch (Exception ex)
                    {
                        // A rename error is logged but leaves ResultatTransfertImage true. The
                        // method then still returns true, and PathTempFTP keeps its old name.
                        if (!(ex is ThreadAbortException))
                        {
                            App.SendExceptionToWebServiceLog(ex);
                        }

                        if (ex is ThreadAbortException)
                        {
                            throw;
                        }
                    }

                }
                retour = data.ResultatTransfertImage;
            }
            catch (ThreadAbortException)
            {
                retour = false;
            }
            catch (Exception e)
            {
                retour = false;
                App.SendExceptionToWebServiceLog(e);
            }
            finally
            {
                data.ResultatTransfertImages = retour;
            }

            return retour;
        }

        /// <summary>
        /// Recueil de la progression du transfert FTP
        /// </summary>
        /// <param name="sender">FTPCommande</param>
        /// <param name="prog">Structure ProgressionTraitement</param>
        /// <param name="state">Etat de la progression</param>
        public void FTPinfoProgression(FTPCommande sender, ProgressionTraitement prog, FTPCommande.ProgressionState state)
        {
            // At upload start, the current length is stored as an offset. Later calls compute the
            // per-file progress from it. For example, an offset of 1000 and a current length of
            // 1500 give SubStepCurrent 500 and StepFineCurrent 1500.
            if (state == FTPCommande.ProgressionState.UploadStart)
            {
                prog.StepOffsetCurrent = sender.FileCurrentLength;
            }
            else
            {
                prog.StepFineCurrent = sender.FileCurrentLength;
                prog.SubStepCurrent = (int)(sender.FileCurrentLength - prog.StepOffsetCurrent);
                double? dnUpBytePerSec = sender.DnUpByteTransfertPerSec;
                double? dnUpByteRealPerSec = sender.DnUpByteRealPerSec;

                // on ne doit pas utiliser le marqueur (prog.Details.length == 0) pour prendre en compte la vitesse de transfert
                // car des logs de l'ordre de WRITE sont envoyées par le FTPCommande pendant un upload (, par exemple pour la fin de transfert)
                // dans le doute, il n'est pas forcement souhaitable de prendre ces valeur périférique en compte.

                if (dnUpBytePerSec != null && dnUpByteRealPerSec != null)
                {
                    prog.RateForTimeEstimation = (double)dnUpByteRealPerSec;
                    prog.RateForDisplay = (double)dnUpBytePerSec;
                    prog.RateUnit = StepRateUnit.BytePerSec;
                }
            }

            // Requires prog.Data to hold a ProgressionData; otherwise the as-cast yields null and
            // the call throws. TransfertImages sets it before creating FTPCommande.
            Dispatcher.Invoke( System.Windows.Threading.DispatcherPriority.Render, ( prog.Data as ProgressionData ).MAJInfoProgression, prog );
        }

        /// <summary>
        /// Génération d'une archive des images présentes dans le répertoire temporaire de préparation de commande.
        /// </summary>
        /// <param name="data">Données de progression individuelle</param>
        public void TraitementGenerationArchive(ProgressionData data)
        {
            // retour becomes the final ResultatGenerationArchive in the finally block. The early
            // true set at 525 is only visible while the method runs.
            bool retour = true;

            string descStep = "";
            int countStep = 0;

            try
            {
                data.ResultatGenerationArchive = true;

                // génération du fichier commande pour l'envoi HTTP - l'order.xml est intégré dans le fichier zip
                object[] param1 = new object[] { data, String.Empty };

                this.Dispatcher.Invoke(data.GenerationFichierCommande, System.Windows.Threading.DispatcherPriority.Normal, param1);

                // ResultatGenerationFichierCommande is set by the generation method. If it is
                // false, no zip is created and the archive result is false.
                if (!data.ResultatGenerationFichierCommande)
                {
                    retour = false;
                }
                else
                {
                    // The archive is named Order followed by the current date in yyyyMMdd form,
                    // with a .bzp extension. It is created inside PathTemp itself.
                    string zipName = "Order" + DateTime.Now.ToString("yyyyMMdd") + ".bzp";
                    string pathZip = Path.Combine(data.PathTemp, zipName);
                    // Files are stored uncompressed with an empty comment.
                    ZipStorer currentZip = ZipStorer.Create(pathZip, string.Empty);

                    // insertion du fichier order.xml
                    string pathXml = Path.Combine(data.PathTemp, "order.xml");
                    // order.xml goes under _FTP_DIRECTORY_BACKUP_FILES and images under IMAGE, the
                    // same layout CopieImages gives an NorroVel order folder.
                    currentZip.AddFile(ZipStorer.Compression.Store, pathXml, Path.Combine(_FTP_DIRECTORY_BACKUP_FILES, Path.GetFileName(pathXml)), string.Empty);

                    // insertion des images
                    string[] fichiers = Directory.GetFiles(data.PathTemp);
                    // Only .jpg and .png files are added, compared in lower case. The backup file,
                    // order.xml and the zip being built are skipped. countStep counts the added
                    // images, and progress is reported against NbElements.
                    foreach (string file in fichiers)
                    {
                        string ext = Path.GetExtension(file).ToLower();
                        if (ext == ".jpg" || ext == ".png")
                        {
                            countStep++;
                            currentZip.AddFile(ZipStorer.Compression.Store, file, Path.Combine("IMAGE", Path.GetFileName(file)), string.Empty);

                            descStep = string.Format( App.TRANSLATOR.GetTranslation( "PageRecapCommandeAlbum.ProgressionGenerationArchive.Message" ), Path.GetFileName( file ) );
                            ProgressionTraitementGenerationArchive prog = new ProgressionTraitementGenerationArchive( data.NbElements, countStep, descStep );

                            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Render, data.MAJInfoProgression, prog);
                        }
                    }
                    // Closing finishes the archive. Only after that is its path stored in
                    // _pathZipGenere, so a failure leaves any earlier path in place.
                    currentZip.Close();
                    this._pathZipGenere = pathZip;
                }
            }
            catch (ThreadAbortException)
            {
                retour = false;
            }
            catch (Exception e)
            {
                retour = false;
                App.SendExceptionToWebServiceLog(e);
            }
            finally
            {
                data.ResultatGenerationArchive = retour;
            }
        }

        /// <summary>
        /// Generation du fichier de save (.pb) à partir de la structure CommandeContext.
        /// </summary>
        /// <param name="data">Données de progression individuelle</param>
        public void TraitementGenerationFichierSauvegarde( ProgressionData data )
        {
            // Writes _BACKUP_FILE_NAME into PathTemp, the location CopieImages copies it from.
            // There is no try block, so an exception from Save reaches the caller, which in
            // CopieImages is logged under the GenerationPbb step.
            string fileName = Path.Combine( data.PathTemp, _BACKUP_FILE_NAME );
            data.ResultatGenerationFichierSauvegarde = BackupHelper.Save( this.CommandeData, fileName, BackupHelper.SaveFormat.PBfileOnly );
        }

        /// <summary>
        /// Creation du fichier commande order.xml
        /// </summary>
        /// <param name="data">Données de progression individuelle</param>
        /// <param name="pathLocale">Numero de commande</param>
        public void TraitementGenerationFichierCommande(ProgressionData data, string pathLocale)
        {
            // These fresh objects are serialized for any sub-order that exists on CommandeData but
            // does not match TypeCommande. Only the branch for the current type replaces its
            // object with CommandeData's.
            bool retour = true;
            CommandeAlbum cmdAlbum = new CommandeAlbum();
            Commande cmdTirages = new Commande();
            CommandeTemplate cmdTemplate = new CommandeTemplate();

            try
            {
                data.ResultatGenerationFichierCommande = true;
                // recuperation de toutes les donnees necessaires pour generer la commande
                string repTemp = data.PathTemp;

                // Order lines are rebuilt from _lignesCommande and the temp folder before anything
                // is read from CommandeData.
                this.CommandeData.InitializeCommande(this._lignesCommande);
                this.CommandeData.InitializeLignesDeCommande( repTemp );

                List<LigneDeCommande> listeLignesDeCommande = this.CommandeData.LignesDeCommande;

                // cas d'un envoi ou le client ne souhaite pas de livraison a domicile
                if ((CommandeData.LivraisonPoste == true) && (CommandeData.AdrLivraison.Id <= 0))
                {
                    CommandeData.AdrLivraison.Id = -1;
                    CommandeData.AdrLivraison.Type = "LIVR";
                }

                if (CommandeData.TypeCommande == Zenrotix.TelriTia.ServiceClient.Service.Commande.TypeCommande.ALBUM)
                {
                    cmdAlbum = this.CommandeData.CommandeAlbum;

                    // liste des pages de l'album
                    List<CommandeAlbumPage> listePagesAlbum = new List<CommandeAlbumPage>(cmdAlbum.AlbumPages);
                    CommandeAlbumPage[] cPages = listePagesAlbum.ToArray();

                    // s'il y a une adresse d'envoi
                    if (cmdAlbum.LivraisonPostale == true && cmdAlbum.AdresseLivraisonId <= 0)
                    {
                        cmdAlbum.AdresseLivraisonId = this.CommandeData.AdrLivraison.Id;
                    }

                    // A non-empty pathLocale marks the order as local and stores that path. Null
                    // or an empty string clears CmdLocale.
                    if ((pathLocale != null) && (pathLocale != ""))
                    {
                        cmdAlbum.CmdLocale = true;
                        cmdAlbum.CmdLocalePath = pathLocale;
                    }
                    else
                    {
                        cmdAlbum.CmdLocale = false;
                    }
                }

                if (CommandeData.TypeCommande == Zenrotix.TelriTia.ServiceClient.Service.Commande.TypeCommande.TIRAGES)
                {
                    cmdTirages = this.CommandeData.CommandeTirages;
                    // Value throws if CmdForImprimanteBorne has no value. The generic catch then
                    // makes the result false and no order.xml is written.
                    cmdTirages.CmdForImprimanteBorne = this.CommandeData.CmdForImprimanteBorne.Value;

                    // s'il y a une adresse d'envoi
                    if (cmdTirages.LivraisonPostale == true && cmdTirages.AdresseLivraisonId <= 0)
                    {
                        cmdTirages.AdresseLivraisonId = this.CommandeData.AdrLivraison.Id;
                    }

                    if ((pathLocale != null) && (pathLocale != ""))
                    {
                        cmdTirages.CmdLocale = true;
                        cmdTirages.CmdLocalePath = pathLocale;
                    }
                    else
                    {
                        cmdTirages.CmdLocale = false;
                    }
                }

                if (CommandeData.TypeCommande == Zenrotix.TelriTia.ServiceClient.Service.Commande.TypeCommande.TEMPLATE)
                {
                    cmdTemplate = this.CommandeData.CommandeTemplate;

                    // For monthly calendars, odd-numbered cadres take the background of
                    // PagesAlbum[page - 1] and are renumbered to (page + 1) / 2. Page 3 takes
                    // PagesAlbum[2] and becomes page 2, and page 1 stays page 1. Even pages are
                    // not changed.
                    if (CommandeData.CmdTptCalendrierMois)
                    {
                        cmdTemplate.TemplateCalendrierId = CommandeData.TptCalId;
                        cmdTemplate.AnneeDepart = CommandeData.CmdTptCMAnneeDepart;
                        cmdTemplate.MoisDepart = CommandeData.CmdTptCMMoisDepart;

                        // on retransforme les cadres des pages impaires en fond pour les imprimeries
                        foreach (CommandeTemplateCadre cadre in cmdTemplate.TemplateCadres)
                        {
                            if (cadre.NumeroPage % 2 != 0)
                            {
                                cadre.IdFond = CommandeData.PagesAlbum[cadre.NumeroPage - 1].FondAlbumId;
                                cadre.NumeroPage = (cadre.NumeroPage + 1) / 2;
                            }
                        }
                    }

                    // s'il y a une adresse d'envoi
                    if (cmdTemplate.LivraisonPostale == true && cmdTemplate.AdresseLivraisonId <= 0)
                    {
                        cmdTemplate.AdresseLivraisonId = CommandeData.AdrLivraison.Id;
                    }

                    if ((pathLocale != null) && (pathLocale != ""))
                    {
                        cmdTemplate.CmdLocale = true;
                        cmdTemplate.CmdLocalePath = pathLocale;
                    }
                    else
                    {
                        cmdTemplate.CmdLocale = false;
                    }
                }

                global::TelriTia.CommandSerial commandSerial = new global::TelriTia.CommandSerial();

                commandSerial.TypeCommande = CommandeData.TypeCommande;

                commandSerial.AdresseLivraison = CommandeData.AdrLivraison;
                commandSerial.Consommateur = App.ENVIRONNEMENT.Consommateur;
                commandSerial.TypeTarif = App.ENVIRONNEMENT.Consommateur.TypeTarif;
                // The order total is taken from MontantTotalGeneral and converted to decimal for
                // serialization.
                commandSerial.PrixTotalCommande = (decimal)this.MontantTotalGeneral;

                Zenrotix.TelriTia.ServiceClient.Service.CommandeAlbum deepCopy;
                // The album goes through App.ENVIRONNEMENT.Copy into a new CommandeAlbum. The
                // print and template objects are assigned as they are.
                if (CommandeData.CommandeAlbum != null)
                {
                    deepCopy = new CommandeAlbum();
                    App.ENVIRONNEMENT.Copy(cmdAlbum, deepCopy);
                    commandSerial.CommandeAlbum = deepCopy;
                }
                if (CommandeData.CommandeTirages != null)
                {
                    commandSerial.Commande = cmdTirages;
                }
                if (CommandeData.CommandeTemplate != null)
                {
                    commandSerial.CommandeTemplate = cmdTemplate;
                }

                commandSerial.ListLigneDeCommande = CommandeData.LignesDeCommande;

                // Writes order.xml into PathTemp. StreamWriter(path) replaces any earlier file, so
                // each call leaves only the latest order.
                XmlSerializer xmlS = new XmlSerializer(typeof(global::TelriTia.CommandSerial));
                string fileName = Path.Combine(data.PathTemp, "order.xml");
                TextWriter tw = new StreamWriter(fileName);
                xmlS.Serialize(tw, commandSerial);
                tw.Close();
            }
            catch (ThreadAbortException)
            {
                retour = false;
            }
            catch (Exception e)
            {
                App.SendExceptionToWebServiceLog(e);
                retour = false;
            }
            finally
            {
                data.ResultatGenerationFichierCommande = retour;
            }
        }

        private string TraitementCopieArchive_FullDiskMsg(long mediaFreeSpace, long spaceRequired)
        {
            // Converts bytes to MB by dividing by 1024 twice, with 1.0d forcing double division.
            // For example, 5,242,880 bytes shows as 5.00 MB.
            return App.TRANSLATOR.GetTranslationDflt("PageRecapCommandeAlbum.Message.InfoErreurMediaFull", "Your order can't be saved on this media, please free space on it or use another media with more space.\n\nFree space on media : {0:0.00} MB\nRequired space for your order : {1:0.00} MB", 1.0d * mediaFreeSpace / 1024 / 1024, 1.0d * spaceRequired / 1024 / 1024);
        }

        /// <summary>
        /// Sauvegarde de l'archive generee sur le media choisi.
        /// </summary>
        /// <param name="fileZipName">Nom du fichier d'archive</param>
        /// <param name="fileZipCopieName">Nom du fichier de copie d'archive</param>
        public void TraitementCopieArchive(ProgressionData data, string fileZipName, string fileZipCopieName)
        {
            // The finally block stores both retour and resultMsg, so the full-disk return still
            // publishes false together with its message.
            bool retour = false;
            string resultMsg = null;

            int lu;
            int buff_size = 1024 * 8;
            byte[] buffer = new byte[buff_size];
            string descStep = string.Format( App.TRANSLATOR.GetTranslation( "PageRecapCommandeAlbum.ProgressionCopieArchive.Message" ) );
            BinaryReader reader = null;
            BinaryWriter writer = null;

            try
            {
                FileInfo archiveInfo = new FileInfo(fileZipName);
                // The free-space check runs only when m_mediaSavePath is empty and uses the
                // selected media's drive. The comparison is <=, so 10 MB free for a 10 MB archive
                // is refused.
                if (String.IsNullOrEmpty(this.m_mediaSavePath) && this._ucSaveMedia.MediaSelectionne.drive.AvailableFreeSpace <= archiveInfo.Length)
                {
                    resultMsg = TraitementCopieArchive_FullDiskMsg(this._ucSaveMedia.MediaSelectionne.drive.AvailableFreeSpace, archiveInfo.Length);
                    return;
                }

                int fileIndex = 1;
                string fileName = "";
                // fileZipCopieName arrives as a folder. The loop tries Order plus the date with a
                // .pbz extension, then (2), (3) and so on until a name is free. The full path then
                // replaces the folder, so the cleanup below deletes the copy and not the folder.
                do
                {
                    fileName = Path.Combine(fileZipCopieName, "Order" + DateTime.Now.ToString("yyyyMMdd") + ((fileIndex>1)?"("+fileIndex+")":"") + ".pbz");
                    fileIndex++;
                }
                while (File.Exists(fileName));
                fileZipCopieName = fileName;

                FileStream inputStream = new FileStream(fileZipName, FileMode.Open);
                reader = new BinaryReader(inputStream);
                FileStream outputStream = new FileStream(fileZipCopieName, FileMode.Create);
                writer = new BinaryWriter(outputStream);
                int fTmpTemp = 0;
                int fTmpLast = 0;
                double fTmpLength = inputStream.Length;
                double fTmpPos = inputStream.Position;
                // The percentage is the stream position after each read divided by the length,
                // truncated. For example, 8192 of 51200 bytes gives 16. Progress is sent only when
                // the value changes, so there are at most about 100 calls. An empty archive skips
                // the loop and still succeeds.
                while ((lu = reader.Read(buffer, 0, buff_size)) > 0)
                {
                    fTmpPos = inputStream.Position;
                    writer.Write(buffer, 0, lu);
                    fTmpTemp = (int)((fTmpPos / fTmpLength) * 100);
                    if (fTmpTemp != fTmpLast)
                    {
                        ProgressionTraitementCopieArchiveSurMedia prog = new ProgressionTraitementCopieArchiveSurMedia(100, fTmpTemp, descStep);

                        this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Render, data.MAJInfoProgression, prog);

                        fTmpLast = fTmpTemp;
                    }
                }
                reader.Close();
                writer.Close();
                retour = true;
            }
            catch( Exception except )
            {
                try
                {
                    if( reader != null )
                    {
                        reader.Close();
                    }
                }
                catch
                {
                }
                try
                {
                    if( writer != null )
                    {
                        writer.Close();
                    }
                }
                catch
                {
                }
                try
                {
                    if( File.Exists( fileZipCopieName ) )
                    {
                        File.Delete( fileZipCopieName );
                    }
                }
                catch
                {
                }

                retour = false;
                App.SendExceptionToWebServiceLog( except );
            }
            finally
            {
                data.ResultatCopieArchive = retour;
                data.ResultatCopieArchiveMsg = resultMsg;
            }
        }

        /// <summary>
        /// Envoi de la commande de production.
        /// </summary>
        /// <param name="data">Données de progression individuelle</param>
        /// <returns>Retour à true en cas de réussite, false en cas d'échec</returns>
        public bool EnvoiCommande(ProgressionData data)
        {
            bool retour = false;
            try
            {
                // Invoke is synchronous, so ResultatCreationCommande is read after
                // data.EnvoiCommande has finished on the UI thread. Other errors are logged and
                // swallowed, leaving retour false.
                try
                {
                    // appel de la méthode d'envoi de la commande 
                    this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, data.EnvoiCommande, data);

                    // récupération du résultat
                    retour = data.ResultatCreationCommande;
                }
                catch( Exception e )
                {
                    if (!(e is ThreadAbortException))
                    {
                        App.SendExceptionToWebServiceLog(e);
                    }
                    if (e is ThreadAbortException)
                    {
                        throw;
                    }
                }
            }
            catch (ThreadAbortException)
            {
                // On an abort, the method returns whatever ResultatCreationCommande holds at that
                // moment instead of a fixed false.
                retour = data.ResultatCreationCommande;
            }

            return retour;
        }

        #endregion PrivateMethods
    }
}
