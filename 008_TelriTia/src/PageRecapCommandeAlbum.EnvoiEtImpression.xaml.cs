/*
 * Resolves the current order by its type, prints print-order images directly to Windows printers
 * with a retry prompt, and starts the background thread that saves or sends an order.
 * mediaSaveStart and BtnEnvoyer_Click follow the same path. They pick a temp preparation folder,
 * gather images, frames or print items according to CommandeData.TypeCommande, and wrap them with
 * callbacks in a ProgressionData. That object is then handed to a new thread, and the two methods
 * differ mainly in the thread method and callbacks they pass. Any exception raised before the
 * thread starts is logged and the controls are unlocked. ImprimerImages reports progress back
 * through the page's Dispatcher after each image.
 */
using System;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Collections.ObjectModel;
using System.Windows.Threading;

using Zenrotix.TelriTia.Tools;
using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.TelriTia.ServiceClient;


namespace TelriTia
{
    /// <summary>
    /// Logique d'interaction pour PageRecapCommandeAlbum.xaml
    /// </summary>
    public partial class PageRecapCommandeAlbum : Page, IMenuHandler
    {
        #region Members

        /// <summary>
        /// Returns the order object that matches CommandeData.TypeCommande. It throws for an
        /// unknown type or when the matching order is still null, so callers get either a non-null
        /// Commande or an exception.
        /// </summary>
        private Commande GetCommande()
        {
            Commande cmd = null;
            switch (CommandeData.TypeCommande)
            {
                case Commande.TypeCommande.Tirage:
                    cmd = CommandeData.CommandeTirages;
                    break;
                case Commande.TypeCommande.Album:
                    cmd = CommandeData.CommandeAlbum;
                    break;
                case Commande.TypeCommande.Template:
                    cmd = CommandeData.CommandeTemplate;
                    break;
                default:
                    throw new Exception("PageRecapCommandeAlbum: Invalid order mode !");
            }
            if (cmd == null)
                throw new Exception("PageRecapCommandeAlbum: Order not yet created !");
            return cmd;
        }

        private string GetCommandeNum()
        {
            // A print order (Tirage) whose order object does not exist yet falls back to
            // CurrentNumCmd instead of letting GetCommande throw.
            if (CommandeData.TypeCommande == Commande.TypeCommande.Tirage && CommandeData.CommandeTirages == null)
                return this.CurrentNumCmd;
            return GetCommandeNum(GetCommande());
        }

        private string GetCommandeNum(Commande cmd)
        {
            // Kiosks that are not ONLINE identify an order by its local path (CmdLocalePath),
            // while online kiosks use its number (Numero).
            if (App.KIOSK_TYPE != ParamHelper.KioskType.ONLINE)
                return cmd.CmdLocalePath;
            return cmd.Numero;
        }

        /// <summary>
        /// Never throws: if GetCommande fails because the type is unknown or the order is not
        /// created, the error is logged and the current time is returned, as for a print order
        /// without an order object.
        /// </summary>
        private DateTime GetCommandeDate()
        {
            try
            {
                if (CommandeData.TypeCommande == Commande.TypeCommande.Tirage && CommandeData.CommandeTirages == null)
                    return DateTime.Now;
                return GetCommande().DateCommande;
            }
            catch (Exception error)
            {
                App.LOGGER.Error("GetCommandeDate :", error);
            }
            return DateTime.Now;
        }
        #endregion

        #region Printer Functions

        /// <summary>
        /// Imprime les images sélectionnées
        /// </summary>
        private bool ImprimerImages(ProgressionData data)
        {
            // On affiche la fenetre de progression du traitement                
            try
            {
                // Only print orders fill ListeImageTirages. A null or empty list raises an
                // exception that the catch below turns into a false result.
                if (data.ListeImageTirages == null || data.ListeImageTirages.Count <= 0)
                    throw new Exception(string.Format("ImprimerImages: supporté seulement pour les tirages"));

                // i starts at 1 because it is read after the image is printed, so the first update
                // reports 1 of total and the last reports total of total.
                int i = 1;
                int total = data.ListeImageTirages.Count;
                foreach (ImageTirageData tirage in data.ListeImageTirages)
                {
                    ImprimerImage(data, tirage);
                    ProgressionTraitementImpression prog = new ProgressionTraitementImpression(total, i++, "");
                    // Invoke is synchronous, so the loop waits until the UI thread has run
                    // MAJInfoProgression for this image before printing the next one.
                    this.Dispatcher.Invoke(DispatcherPriority.Render, data.MAJInfoProgression, prog);
                }
            }
            catch (Exception ex)
            {
                // A thread abort is not logged but rethrown so the abort continues. Any other
                // failure, including a printer error the user chose not to retry in ImprimerImage,
                // is logged and makes the method return false.
                if (ex is ThreadAbortException == false)
                    App.SendExceptionToWebServiceLog(ex);
                if (ex is ThreadAbortException)
                    throw ex;
                return false;
            }
            return true;
        }
        /// <summary>
        /// Print a single image with error confirmation
        /// </summary>
        /// <param name="itd"></param>
        private void ImprimerImage(ProgressionData data, ImageTirageData itd)
        {
            // Loops until one print succeeds (break) or the user declines to retry (throw). Each
            // attempt builds a fresh PrintDocument, so a failed attempt leaves no state behind.
            do
            {
                try
                {
                    PrintDocument pdoc = new PrintDocument();
                    // StandardPrintController prints without the default print-status dialog.
                    StandardPrintController stdctrl = new StandardPrintController();
                    pdoc.PrintController = stdctrl;
                    // FindPrinter returns null when the configured printer is not found. That case
                    // is thrown here so it goes through the same retry prompt as any other print
                    // error.
                    string printerName = App.FindPrinter(itd.Tirage.ImprimanteBorneNomWindows);
                    if (printerName == null)
                        throw new Exception(
                            string.Format(App.TRANSLATOR.GetTranslationDflt("PageRecapCommandeAlbum.PrintDirectPrinterNotFoundMessage", "Printer '{0}' not found !"),
                            itd.Tirage.ImprimanteBorneNomWindows));
                    pdoc.PrinterSettings.PrinterName = printerName;
                    // The quantity is passed as the printer's copy count, so one print job
                    // produces every copy of this image.
                    pdoc.PrinterSettings.Copies = (short)itd.Quantite;
                    // Builds the spooler document name, e.g. order "C12" and file "a.jpg" give
                    // "C12 - a.jpg"; with neither set the name is "unknown image".
                    string docName = "";
                    if (string.IsNullOrEmpty(data.CmdNumOrder) == false)
                        docName += data.CmdNumOrder + " - ";
                    if (string.IsNullOrEmpty(itd.FTPFilename))
                        docName += "unknown image";
                    else
                        docName += itd.FTPFilename;
                    pdoc.DocumentName = docName;
                    // The page content is drawn by the print item's own ImprimerImage handler.
                    pdoc.PrintPage += new PrintPageEventHandler(itd.ImprimerImage);
                    pdoc.Print();
                    break;
                }
                catch (Exception ex)
                {
                    // A thread abort skips the prompt and propagates at once.
                    if (ex is System.Threading.ThreadAbortException)
                        throw;
                    // Yes restarts the loop with a new document; No rethrows, so ImprimerImages
                    // logs the error and returns false.
                    if (MessageBox.Show(string.Format(
                        App.TRANSLATOR.GetTranslationDflt("PageRecapCommandeAlbum.PrintDirectErrorMessage", "A printer error occured for file '{0}' !\nDo you want to retry ?\n\nError details:\n{1}"),
                        itd.FTPFilename,
                        ex.Message),
                        App.TRANSLATOR.GetTranslationDflt("PageRecapCommandeAlbum.PrintDirectErrorTitle", "Photo&Book printer error"),
                        MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                        continue;
                    throw;
                }
            }
            while (true);

        }
        #endregion

        #region Méthodes prive

        /// <summary>
        /// Lancement de la sauvegarde de la commande pour le cas des os sans clé USB = comme enregister mais la sauvegarde est faites automatiquement
        /// </summary>
        private void mediaSaveStart()
        {
            // Préparation selon si une pré-préparation a été faite ou non
            string pathPreparationImages;
            // A folder left by an earlier preparation is reused only if it still exists on disk.
            // Otherwise the flag is reset and a new folder is named under the temp path from the
            // user name and a sortable timestamp. That timestamp's colons are replaced because
            // Windows paths cannot contain them.
            if (_preparationImagesEffectuee && Directory.Exists(_pathPreparationImages))
                pathPreparationImages = _pathPreparationImages;
            else
            {
                _preparationImagesEffectuee = false;
                pathPreparationImages = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Environment.UserName + "_" + System.DateTime.Now.ToString("s").Replace(":", "_"));
            }
            try
            {
                // PreparationCommande and InitialisationControleProgression run on the calling
                // thread, so their exceptions land in the catch below and the thread is never
                // started.
                PreparationCommande();
                InitialisationControleProgression();
                // The worker runs ThreadTraitementCommandeSaveMedia, whereas BtnEnvoyer_Click uses
                // ThreadTraitementCommande.
                Thread threadTraitement = new Thread(ThreadTraitementCommandeSaveMedia);//<-- seul changement a faire pour faire des commande backup

                // Stockage du FTP si appliquable
                Channel channel = null;
                // Album orders take the selected product's channel and template orders the
                // selected format's. The channel stays null for print orders, and also when Find
                // matches no channel number.
                if (CommandeData.TypeCommande == Commande.TypeCommande.Album)
                    channel = App.ENVIRONNEMENT.Channels.Find(ch => ch.Numero == CommandeData.ProduitSelectionne.Channel);
                if (CommandeData.TypeCommande == Commande.TypeCommande.Template)
                    channel = App.ENVIRONNEMENT.Channels.Find(ch => ch.Numero == CommandeData.TirageSelectionne.Channel);

                // Récupération des images dans le cas d'un album ou d'un template
                ObservableCollection<ImageFile> lstImages = new ObservableCollection<ImageFile>();
                if (CommandeData.TypeCommande == Commande.TypeCommande.Album ||
                    CommandeData.TypeCommande == Commande.TypeCommande.Template)
                {
                    foreach (ImageFile img in CommandeData.ImagesSelectionnees)
                    {
                        lstImages.Add(img);
                    }
                }
                ObservableCollection<CadreAlbumData> lstCadres = new ObservableCollection<CadreAlbumData>();
                // Récupération des pages d'albums
                if (CommandeData.TypeCommande == Commande.TypeCommande.Album)
                {
                    foreach (PageAlbumData page in CommandeData.PagesAlbum)
                    {
                        foreach (CadreAlbumData cad in page.CadresPageAlbum)
                        {
                            // Frames whose width and height round to the same two-decimal value
                            // have their width reduced by 0.01, so no frame stays exactly square.
                            // For example, 10.004 by 9.996 both round to 10.00 and the width
                            // becomes 9.99. The frame objects in CommandeData are changed in
                            // place.
                            if (System.Math.Round(cad.Largeur, 2) == System.Math.Round(cad.Hauteur, 2))
                                cad.Largeur = System.Math.Round(cad.Largeur, 2) - 0.01;
                            lstCadres.Add(cad);
                        }
                    }
                }
                if (CommandeData.TypeCommande == Commande.TypeCommande.Template)
                {
                    // Template frames come from CadresTemplate, grouped by page number, and all
                    // pages go into one flat list.
                    foreach (Int32 numPage in CommandeData.CadresTemplate.Keys)
                    {
                        foreach (CadreAlbumData cad in CommandeData.CadresTemplate[numPage])
                        {
                            // Dans le cas d'un template, il peut avoir des frame sandwich qui n'ont pas d'images et qui ne sont pas voué a en avoir, ainsi, ont ne vas pas les buffer
                            if (cad.ContentType == CadreAlbumData.CadreType.Image && cad.ImageFileIndex < 0)
                                continue;
                            if (System.Math.Round(cad.Largeur, 2) == System.Math.Round(cad.Hauteur, 2))
                                cad.Largeur = System.Math.Round(cad.Largeur, 2) - 0.01;
                            lstCadres.Add(cad);
                        }
                    }
                }
                // Dans le cas d'un tirage, récupération des images tirages
                ObservableCollection<ImageTirageData> lstImagesTirages = null;
                if (CommandeData.TypeCommande == Commande.TypeCommande.Tirage)
                {
                    // lstImagesTirages stays null for album and template orders. Each selected
                    // group adds one entry per format, so a photo ordered in two sizes appears
                    // twice.
                    lstImagesTirages = new ObservableCollection<ImageTirageData>();
                    foreach (ImageTirageGroupData grpTirage in CommandeData.ImagesSelectionneesTirage)
                    {
                        foreach (ImageTirageData tirage in grpTirage.LstFormats)
                        {
                            lstImagesTirages.Add(tirage);
                        }
                    }
                }
                // On affiche la fenetre de progression du traitement
                ProgressionData dataThreadTraitement = null;
                if (CommandeData.TypeCommande == Commande.TypeCommande.Album ||
                    CommandeData.TypeCommande == Commande.TypeCommande.Template)
                {
                    // Album and template orders use the constructor that takes channel, frames and
                    // images. Here the callbacks are archive generation, order-file generation and
                    // archive copy.
                    dataThreadTraitement = new ProgressionData(this.CommandeData, channel, pathPreparationImages, CommandeData.CreationFTP, lstCadres, lstImages, TraitementGenerationArchive, TraitementGenerationFichierCommande, TraitementCopieArchive, MAJProgressionTraitement, FinThreadEnvoi);
                    // ClearPathTemp is true only when the folder was newly named above rather than
                    // reused from an earlier preparation.
                    dataThreadTraitement.ClearPathTemp = !_preparationImagesEffectuee;
                }
                if (CommandeData.TypeCommande == Commande.TypeCommande.Tirage)
                {
                    // Print orders use the constructor without channel, frames or images, passing
                    // the flat print-item list instead.
                    dataThreadTraitement = new ProgressionData(this.CommandeData, pathPreparationImages, CommandeData.CreationFTP, lstImagesTirages, TraitementGenerationArchive, TraitementGenerationFichierCommande, TraitementCopieArchive, MAJProgressionTraitement, FinThreadEnvoi);
                    dataThreadTraitement.ClearPathTemp = !_preparationImagesEffectuee;
                }
                threadTraitement.Start(dataThreadTraitement);
            }
            catch (Exception ex)
            {
                // Only failures before the thread starts are caught here; they are logged and the
                // controls are unlocked.
                App.SendExceptionToWebServiceLog(ex);
                UnlockControls();
            }
        }

        private void BtnEnvoyer_Click(object sender, RoutedEventArgs e)
        {
            // Set before any check, so it stays true even when a check below returns early.
            CommandeModeEnvoi = true;
            // The terms-of-sale box must be ticked; an indeterminate (null) state counts as
            // unticked.
            if (cbxCDGVente.IsChecked == null || (bool)cbxCDGVente.IsChecked == false)
            {
                MessageBox.Show(Application.Current.MainWindow, App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.Message.InfoErreurConditionsGenerales"), App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.Message.TitreErreurConditionsGenerales"), MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            // Vérification acceptation donné et adresses saisies
            if (cbxDataLivraisonPostal.IsChecked != null && ((bool)cbxDataLivraisonPostal.IsChecked) && CheckAdresse() == false)//CD data to deliver
                return;

            // Orders printed at the kiosk, or orders with a CD burned on the kiosk, print any
            // pending ticket once and then require the password popup. A false result from the
            // popup stops the send.
            if (((bool)(CommandeData.CmdForImprimanteBorne ?? false)) || CDburnOnKiosk)//CD burn on Kiosk
            {
                if(m_bTicketToPrint)
                {
                    PrintTicketAutoDest();
                    // The flag is cleared so a second click after a failed password does not print
                    // the ticket again.
                    m_bTicketToPrint = false;
                }

                if ( !imprBorneLock.PwdPopup(this) )
                    return;
            }

            // On offline kiosks, orders not printed at the kiosk never reach the send thread. If
            // storeKioskOffLineOrder returns true the handler ends; otherwise the save path runs
            // as a normal, non-backup save.
            if (App.KIOSK_TYPE == ParamHelper.KioskType.OFFLINE && (((bool)(CommandeData.CmdForImprimanteBorne ?? false)) == false) )
               {
                  if (storeKioskOffLineOrder())
  	               return;
               //skip the open 'enregister page' in kiosk offline
               CommandeModeEnregBackup = false;//NOT a backup
               BtnEnregistrer_ClickAction();
               return;
               }

            // Verrouillage des UI
            LockControls();

            try
            {
                // Same preparation as mediaSaveStart, except that the controls are locked first
                // and the temp folder is chosen after the thread object is created.
                PreparationCommande();
                InitialisationControleProgression();
                // ThreadTraitementCommande drives sending, in contrast to the media-save thread
                // method.
                Thread threadTraitement = new Thread(ThreadTraitementCommande);

                // Stockage du FTP si appliquable
                Channel channel = null;
                if (CommandeData.TypeCommande == Commande.TypeCommande.Album)
                    channel = App.ENVIRONNEMENT.Channels.Find(ch => ch.Numero == CommandeData.ProduitSelectionne.Channel);
                if (CommandeData.TypeCommande == Commande.TypeCommande.Template)
                    channel = App.ENVIRONNEMENT.Channels.Find(ch => ch.Numero == CommandeData.TirageSelectionne.Channel);

                // Préparation sélon si une pré-préparation a été faite ou non
                string pathPreparationImages;
                if (_preparationImagesEffectuee && Directory.Exists(_pathPreparationImages))
                    pathPreparationImages = _pathPreparationImages;
                else
                {
                    _preparationImagesEffectuee = false;
                    pathPreparationImages = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Environment.UserName + "_" + System.DateTime.Now.ToString("s").Replace(":", "_"));
                }

                // Récupération des images dans le cas d'un album ou d'un template
                ObservableCollection<ImageFile> lstImages = new ObservableCollection<ImageFile>();
                if (CommandeData.TypeCommande == Commande.TypeCommande.Album ||
                    CommandeData.TypeCommande == Commande.TypeCommande.Template)
                {
                    foreach (ImageFile img in CommandeData.ImagesSelectionnees)
                    {
                        lstImages.Add(img);
                    }
                }
                ObservableCollection<CadreAlbumData> lstCadres = new ObservableCollection<CadreAlbumData>();
                // Récupération des pages d'albums
                if (CommandeData.TypeCommande == Commande.TypeCommande.Album)
                {
                    foreach (PageAlbumData page in CommandeData.PagesAlbum)
                    {
                        foreach (CadreAlbumData cad in page.CadresPageAlbum)
                        {
                            // Une image presque carrée est rendue légèrement rectangulaire pour éviter une dimension déformée
                            if (System.Math.Round(cad.Largeur, 2) == System.Math.Round(cad.Hauteur, 2))
                                cad.Largeur = System.Math.Round(cad.Largeur, 2) - 0.01;
                            lstCadres.Add(cad);
                        }
                    }
                }
                // Pour le format Template, les images se retrouve sur les cadre par indexation des images dans le fichier
                if (CommandeData.TypeCommande == Commande.TypeCommande.Template)
                {
                    foreach (Int32 numPage in CommandeData.CadresTemplate.Keys)
                    {
                        foreach (CadreAlbumData cad in CommandeData.CadresTemplate[numPage])
                        {
                            // Template image frames with no image index are skipped, as in
                            // mediaSaveStart.
                            if (cad.ContentType == CadreAlbumData.CadreType.Image && cad.ImageFileIndex < 0)
                                continue;
                            if (System.Math.Round(cad.Largeur, 2) == System.Math.Round(cad.Hauteur, 2))
                                cad.Largeur = System.Math.Round(cad.Largeur, 2) - 0.01;
                            lstCadres.Add(cad);
                        }
                    }
                }

                // Each format of each selected group becomes one print item, as in mediaSaveStart.
                ObservableCollection<ImageTirageData> lstImagesTirages = null;
                if (CommandeData.TypeCommande == Commande.TypeCommande.Tirage)
                {
                    lstImagesTirages = new ObservableCollection<ImageTirageData>();
                    foreach (ImageTirageGroupData grp in CommandeData.ImagesSelectionneesTirage)
                    {
                        foreach (ImageTirageData img in grp.LstFormats)
                        {
                            lstImagesTirages.Add(img);
                        }
                    }
                }

                // On affiche la fenetre de progression du traitement
                ProgressionData dataThreadTraitement = null;
                if (CommandeData.TypeCommande == Commande.TypeCommande.Album ||
                    CommandeData.TypeCommande == Commande.TypeCommande.Template)
                {
                    // For sending, the callbacks finalize the order and generate both the order
                    // file and the backup file, instead of the archive and copy callbacks used for
                    // media saving.
                    dataThreadTraitement = new ProgressionData(this.CommandeData, channel, pathPreparationImages, CommandeData.CreationFTP, lstCadres, lstImages, FinalisationCommande, MAJProgressionTraitement, FinThreadEnvoi, TraitementGenerationFichierCommande, TraitementGenerationFichierSauvegarde);
                    dataThreadTraitement.ClearPathTemp = !_preparationImagesEffectuee;
                }
                if (CommandeData.TypeCommande == Commande.TypeCommande.Tirage)
                {
                    dataThreadTraitement = new ProgressionData(this.CommandeData, pathPreparationImages, CommandeData.CreationFTP, lstImagesTirages, FinalisationCommande, MAJProgressionTraitement, FinThreadEnvoi, TraitementGenerationFichierCommande, TraitementGenerationFichierSauvegarde);
                    // As in mediaSaveStart, a reused preparation folder is flagged so it is not
                    // treated as newly created.
                    dataThreadTraitement.ClearPathTemp = !_preparationImagesEffectuee;
                }
                // The handler returns as soon as the thread starts. Controls locked above are
                // unlocked here only by the catch block.
                threadTraitement.Start(dataThreadTraitement);
            }
            catch (Exception ex)
            {
                App.SendExceptionToWebServiceLog(ex);
                UnlockControls();
            }
        }

        private void pageRecap_Unloaded(object sender, RoutedEventArgs e)
        {
            // Page resources are released through WpfUtil.WPFclean every time the page is
            // unloaded.
            WpfUtil.WPFclean(this);
        }

        #region CD/DVD support

        /// <summary>
        /// True only when the order includes a data CD (DataCD) and CD burning on the kiosk is
        /// enabled application-wide.
        /// </summary>
        public bool CDburnOnKiosk
        {
            get 
            {
              if(DataCD == false)  
                return false;
              return App.CDburnOnKiosk;
            }
        }

        private void CDburnOnKioskProcess()
        {
            // Burning is delegated to imprBorneLock, which receives this page and the current
            // order data.
            imprBorneLock.BurnProcess(this, CommandeData);
        }
        #endregion
        #endregion
    }
}
