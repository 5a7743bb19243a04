/*
 * Polls a list of kiosks and keeps a grid of their state and their photo folders in step, using
 * two timer-driven BackgroundWorker pairs. In the status path, timer_Tick starts bgWorker and
 * Guardian_CheckBornes probes each BorneRow on the worker thread, storing flags with uiInfoUpdate;
 * the completion handler then redraws rows through UpdateRow on the UI thread. In the image path,
 * timerImg_Tick starts bgWorkerImg, which compares local image files with each kiosk's remote list
 * over .NET remoting, deleting remote extras and uploading missing files. The two timestamps,
 * _BorneFolderEmpty and the static update counter are the state shared between the timers, workers
 * and handlers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using log4net;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels.Tcp;
using System.Net.Sockets;

using Zenrotix;
using Zenrotix.Tools;
using Zenrotix.Drawing;
using Zenrotix.Burn;
using Zenrotix.Machine;
using Zenrotix.InterComm;
using Zenrotix.TelriTia.ServiceClient.Service;

using NorroVel.Properties;

namespace NorroVel.BorneManager
{
    public partial class FrmMainBorneManager : Form
    {
        //--------------------------------------------------------
        private static readonly ILog _LOGGER = LogManager.GetLogger(typeof(FrmMainBorneManager));

        private Zenrotix.Tools.Translator _Translator;
        //---
        private BorneList _Bornes;
        //---
        private Image _IconFlagValid;
        /// <summary>
        /// The five flag images are loaded once in the constructor, and the same Image instances
        /// are assigned to the cells of every row.
        /// </summary>
        private Image _IconFlagInvalid;
        private Image _IconFlagOff;
        private Image _IconFlagLocked;
        private Image _IconFlagToUpdate;
        /// <summary>
        /// Convert.ToDateTime(null) gives DateTime.MinValue, which NeedRefresh treats as "never
        /// refreshed", so the first tick starts a run at once.
        /// </summary>
        private DateTime _LastRefresh = Convert.ToDateTime(null);
        //---
        private DateTime _LastRefreshImg = Convert.ToDateTime(null);
        /// <summary>
        /// Static and rebuilt by AuthorizedExtension on every construction; entries are upper-case
        /// with a leading dot so they match Path.GetExtension(...).ToUpper().
        /// </summary>
        private static ArrayList _FILE_EXT; 
        /// <summary>
        /// Written at the end of each image run: true unless some kiosk returned a non-empty remote
        /// photo list. CleanAndStopBgImgWorker loops on this value.
        /// </summary>
        private bool _BorneFolderEmpty;
        //---
        private Zenrotix.TelriTia.ServiceClient.Service.NorroVelServiceClient _Service;
        private Demandeur _Demandeur;

        /// <summary>
        /// InitializeComponent must run first so the timers and grid exist before their intervals
        /// are set and Translation walks the controls. The 5000 ms intervals replace the designer
        /// values; a tick only decides whether to start a run, and the real period comes from
        /// NeedRefresh and the settings delay.
        /// </summary>
        public FrmMainBorneManager(Translator translator, Consommateur[] bornes, Zenrotix.TelriTia.ServiceClient.Service.NorroVelServiceClient service, Demandeur demandeur)
        {
            InitializeComponent();
            AuthorizedExtension();
            _Translator = translator;
            _Bornes = new BorneList(bornes);
            _Service = service;
            _Demandeur = demandeur;

            //--- ICONES
            string iconName = _Translator.GetTranslation("FrmMDI.toolStripDiagnostics.IconDiagnosticOk");
            _IconFlagValid = _Translator.GetDataImage(iconName);
            iconName = _Translator.GetTranslation("FrmMDI.toolStripDiagnostics.IconDiagnosticKo");
            _IconFlagInvalid = _Translator.GetDataImage(iconName);
            iconName = _Translator.GetTranslation("FrmMDI.toolStripDiagnostics.IconDiagnosticOff");
            _IconFlagOff = _Translator.GetDataImage(iconName);
            iconName = _Translator.GetTranslation("FrmMainBorneManager.kioskIcon.locked");
            _IconFlagLocked = _Translator.GetDataImage(iconName);
            iconName = _Translator.GetTranslation("FrmMainBorneManager.kioskIcon.toUpdate");
            _IconFlagToUpdate = _Translator.GetDataImage(iconName);
            // TITLE
            Text = _Translator.GetTranslation("FrmMainBorneManager.Title");
            _Translator.Translation(this);
            //---
            timer.Interval = 5000;
            timerImg.Interval = 5000;

            ShowInTaskbar = false;
        }

        /// <summary>
        /// Static, so shared by every instance of the form; passed by value to softUpdateCheck and
        /// by ref to softUpdateUpload, which may change it.
        /// </summary>
        private static long s_cUpdateChg = 0;
        public static void UpdateChangeInc()
        {
            s_cUpdateChg++;
        }

        /// <summary>
        /// Grid rows line up with _Bornes by index. A missing row is built, filled and only then
        /// appended at the end of the grid, so a new row lands at ixRow only when ixRow equals the
        /// current row count.
        /// </summary>
        private void UpdateRow(int ixRow, BorneRow rowBorne)
        {
            DataGridViewRow row;
            bool cellsCreate = false;
            if (ixRow < dgvBornes.Rows.Count)
            {
                row = dgvBornes.Rows[ixRow];
            }
            else
            {
                row = new DataGridViewRow();
                row.CreateCells(dgvBornes);
                cellsCreate = true;
                row.Cells[clnNom.Index].ReadOnly = true;
                row.Cells[clnIP.Index].ReadOnly = true;
                ((DataGridViewImageCell)row.Cells[clnBorneOn.Index]).ValueIsIcon = false;
                ((DataGridViewImageCell)row.Cells[clnBorneOn.Index]).ReadOnly = true;
                ((DataGridViewImageCell)row.Cells[clnPBOn.Index]).ValueIsIcon = false;
                ((DataGridViewImageCell)row.Cells[clnPBOn.Index]).ReadOnly = true;
                ((DataGridViewImageCell)row.Cells[clnPBUsed.Index]).ValueIsIcon = false;
                ((DataGridViewImageCell)row.Cells[clnPBUsed.Index]).ReadOnly = true;

                for (int cell = 0; cell < row.Cells.Count; cell++)
                {
                    row.Cells[cell].Style.SelectionBackColor = Color.Blue;
                    row.Cells[cell].Style.SelectionForeColor = Color.White;
                }
            }

            // Reference comparison: name and IP are rewritten only when the row is bound to a
            // different BorneRow object, and Tag then keeps that binding for CellClick.
            if (row.Tag != rowBorne)
            {
                row.Cells[clnNom.Index].Value = rowBorne.BorneNom;
                row.Cells[clnIP.Index].Value = rowBorne.Ip;
                row.Tag = rowBorne;
            }

            bool ipOn, bornOn, cmdOn, waitingPwd, updateOn, toUpdate;
            string swVersion;
            // Reads the snapshot that Guardian_CheckBornes stored on the worker thread with
            // uiInfoUpdate.
            rowBorne.uiInfoGet(out ipOn, out bornOn, out cmdOn, out waitingPwd, out updateOn, out swVersion, out toUpdate);
            ((DataGridViewImageCell)row.Cells[clnBorneOn.Index]).Value = bornOn ? _IconFlagValid : _IconFlagInvalid;
            ((DataGridViewImageCell)row.Cells[clnPBOn.Index]).Value = ipOn ? _IconFlagValid : _IconFlagInvalid;
            // The version is appended on a new line to whichever tooltip is chosen below; for
            // version text v the default gives "\nSoft version: v", and nothing is appended when
            // it is empty.
            if (String.IsNullOrEmpty(swVersion))
            {
                swVersion = "";
            }
            else
            {
                swVersion = "\n" + _Translator.GetTranslationDflt("FrmMainBorneManager.cellPBinUsed.ToolTip.KioskVersion", "Soft version: {0}", new object[] { swVersion });
            }
            // --------
            DataGridViewImageCell cellInUse = ((DataGridViewImageCell)row.Cells[clnPBUsed.Index]);
            cellInUse.Style.BackColor = SystemColors.Window;
            cellInUse.Style.SelectionBackColor = Color.Blue;
            //---
            if (waitingPwd)
            {
                // Tag true marks the cell as clickable for unlocking; CellClick and the mouse
                // enter and leave handlers all test Tag.Equals(true). The order of checks sets
                // priority: waiting password, then order in progress, update running, update
                // pending, free.
                cellInUse.Tag = true;
                cellInUse.Value = _IconFlagLocked;
                cellInUse.ToolTipText = _Translator.GetTranslationDflt("FrmMainBorneManager.cellPBinUsed.ToolTip.WaitPwd", "Kiosk is waiting password...") + swVersion;
            }
            else
            {
                cellInUse.Tag = false;
                if (cmdOn)
                {
                    cellInUse.Value = _IconFlagValid;
                    cellInUse.ToolTipText = _Translator.GetTranslationDflt("FrmMainBorneManager.cellPBinUsed.ToolTip.InOrder", "Kiosk is busy. An order is in progress...") + swVersion;
                }
                else if (updateOn)
                {
                    cellInUse.Value = _IconFlagToUpdate;
                    cellInUse.ToolTipText = _Translator.GetTranslationDflt("FrmMainBorneManager.cellPBinUsed.ToolTip.InUpdate", "Kiosk is in update...") + swVersion;
                }
                else if (toUpdate)
                {
                    cellInUse.Value = _IconFlagToUpdate;
                    cellInUse.ToolTipText = _Translator.GetTranslationDflt("FrmMainBorneManager.cellPBinUsed.ToolTip.ToUpdate", "Kiosk is waiting update.") + swVersion;
                }
                else
                {
                    cellInUse.Value = _IconFlagOff;
                    cellInUse.ToolTipText = _Translator.GetTranslationDflt("FrmMainBorneManager.cellPBinUsed.ToolTip.Free", "Kiosk is free") + swVersion;
                }
            }
            // Restores the form's cursor in case a hover over a locked cell had set the hand
            // cursor.
            dgvBornes.Cursor= this.Cursor;
            // ---
            if (cellsCreate)
            {
                dgvBornes.Rows.Add(row);
            }
        }
        /// <summary>
        /// Calls the tick handler directly so the first sync does not wait a full interval; it
        /// still runs only if the worker is idle and NeedRefresh agrees.
        /// </summary>
        public void StartBgImgWorker()
        {
            timerImg.Start();
            timerImg_Tick(null, null);
        }
        /// <summary>
        /// CancelAsync only sets CancellationPending; the image worker checks it between files and
        /// between kiosks, so a remote call already under way finishes first.
        /// </summary>
        public void StopBgImgWorker()
        {
            if (timerImg.Enabled)
            {
                timerImg.Stop();
            }
            if (bgWorkerImg.IsBusy)
            {
                bgWorkerImg.CancelAsync();
            }
        }

        /// <summary>
        /// Stops the timer, then runs the image worker again and again, pumping messages with
        /// DoEvents while it is busy, until _BorneFolderEmpty reads true. The flag is cleared first
        /// so a value left by an earlier run cannot end the loop on entry.
        /// </summary>
        public void CleanAndStopBgImgWorker()
        {
            _BorneFolderEmpty = false;
            if (timerImg.Enabled)
                timerImg.Stop();
            do
            {
                while (bgWorkerImg.IsBusy)
                {
                    Application.DoEvents();
                }
                bgWorkerImg.RunWorkerAsync();
            } while (!_BorneFolderEmpty) ;
            if (bgWorkerImg.IsBusy)
            {
                bgWorkerImg.CancelAsync();
            }
        }
        /// <summary>
        /// Example: delaiSec 60 and dtLast 10:00:00 give false at 10:00:59 (59 s) and true at
        /// 10:01:00; DateTime.MinValue always gives true.
        /// </summary>
        private bool NeedRefresh(DateTime dtLast, int delaiSec)
        {
            bool bRefresh = false;
            if (dtLast == Convert.ToDateTime(null))
            {
                //---
                bRefresh = true;
            }
            else
            {
                TimeSpan elapsedSpan = DateTime.Now.Subtract(dtLast);
                if (elapsedSpan.TotalSeconds >= delaiSec)
                {
                    //---
                    bRefresh = true;
                }
            }
            return bRefresh;
        }
        /// <summary>
        /// Static but called from the constructor, so each new form replaces the shared list with a
        /// fresh one.
        /// </summary>
        static private void  AuthorizedExtension()
        {
            _FILE_EXT = new ArrayList();
            _FILE_EXT.Add(".JPG");
            _FILE_EXT.Add(".JPE");
            _FILE_EXT.Add(".JPEG");
            _FILE_EXT.Add(".JFIF");
            _FILE_EXT.Add(".BMP");
            _FILE_EXT.Add(".DIB");
            _FILE_EXT.Add(".TIF");
            _FILE_EXT.Add(".TIFF");
            _FILE_EXT.Add(".GIF");
            _FILE_EXT.Add(".PNG");
        }

        #region Gardien PB
        /// <summary>
        /// Only stops the timers and asks both workers to cancel; it does not wait for them to
        /// finish.
        /// </summary>
        private void FrmMainBorneManager_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (timer.Enabled)
            {
                timer.Stop();
            }
            if (bgWorker.IsBusy)
            {
                bgWorker.CancelAsync();
            }
            StopBgImgWorker();
        }          

        /// <summary>
        /// Runs on the worker thread and counts four steps per kiosk for progress: ping, server
        /// active, order in progress, waiting password. With 3 kiosks the total is 12, so after the
        /// first ping 1/12*100 = 8.33 reports 8. Cancellation is checked only before each kiosk,
        /// where false is returned. An empty list reports 0 and returns true.
        /// </summary>
        private bool Guardian_CheckBornes(BackgroundWorker worker, out Int64 iNbBornesOpTraitees)
        {
            iNbBornesOpTraitees = 0;
            Int64 iNbTotBornesOpTraitees = _Bornes.Count * 4;
            worker.ReportProgress(0);

            // One UpdateAvailable instance is shared by every kiosk in this pass.
            UpdateAvailable upAvails = new UpdateAvailable();

            
            bool ipOn, bornOn, cmdOn, waitingPassword;
            bool havingUpdate, updateToDo;
            String updateSwVersion;
            foreach (BorneRow borneRow in _Bornes)
            {
                if (worker.CancellationPending)
                {
                    return false;
                }

                // ping!
                ipOn = borneRow.isBornePingOk();
                iNbBornesOpTraitees++;
                worker.ReportProgress(Convert.ToInt32(((Double)(iNbBornesOpTraitees) / (Double)(iNbTotBornesOpTraitees)) * 100));
                if(ipOn)
                {
                    // serveur actif?
                    bornOn = borneRow.isBorneActive();
                    iNbBornesOpTraitees++;
                    worker.ReportProgress(Convert.ToInt32(((Double)(iNbBornesOpTraitees) / (Double)(iNbTotBornesOpTraitees)) * 100));
                    // Short-circuit: the order check runs only for an active server, and the
                    // password check only while an order is in progress.
                    cmdOn = bornOn && borneRow.isCmdEnCours();
                    iNbBornesOpTraitees++;
                    worker.ReportProgress(Convert.ToInt32(((Double)(iNbBornesOpTraitees) / (Double)(iNbTotBornesOpTraitees)) * 100));
                    waitingPassword = cmdOn && borneRow.isBorneWaitingPwd();
                    iNbBornesOpTraitees++;
                    worker.ReportProgress(Convert.ToInt32(((Double)(iNbBornesOpTraitees) / (Double)(iNbTotBornesOpTraitees)) * 100));

                    // Update checks happen only on an active kiosk with no order and no password
                    // wait.
                    if (bornOn && !cmdOn && !waitingPassword)
                    {
                        havingUpdate = borneRow.softUpdateCheck(upAvails, s_cUpdateChg, out updateSwVersion, out updateToDo);
                    }
                    else
                    {
                        havingUpdate = false;
                        updateSwVersion = null;
                        updateToDo = false;
                    }
                }
                else
                {
                    bornOn = false;
                    cmdOn = false;
                    waitingPassword = false;
                    havingUpdate = false;
                    updateSwVersion = null;
                    updateToDo = false;
                    // A failed ping skips three steps, so the counter still advances by four for
                    // each kiosk and reaches 100 at the end.
                    iNbBornesOpTraitees += 3;
                    worker.ReportProgress(Convert.ToInt32(((Double)(iNbBornesOpTraitees) / (Double)(iNbTotBornesOpTraitees)) * 100));
                }
                // Stored before any upload so the row can show the pending update; stored again
                // below with the state that softUpdateUpload returns.
                borneRow.uiInfoUpdate(bornOn, ipOn, cmdOn, waitingPassword, havingUpdate, updateSwVersion, updateToDo);
                if (havingUpdate)
                {
                    borneRow.softUpdateUpload(worker, upAvails, ref s_cUpdateChg, out havingUpdate, ref updateSwVersion, out updateToDo);
                    borneRow.uiInfoUpdate(bornOn, ipOn, cmdOn, waitingPassword, havingUpdate, updateSwVersion, updateToDo);
                }
            }
            return true;
        }

        /// <summary>
        /// RunWorkerAsync throws while the worker is busy, so the IsBusy test comes first; the
        /// settings delay is in seconds.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            if (!bgWorker.IsBusy)
            {
                // il y a eu assez de temps d'écoulé ?
                if (NeedRefresh(_LastRefresh, Settings.Default.DELAY_REFRESH_KIOSK_MANAGER))
                {
                    bgWorker.RunWorkerAsync();
                }
            }
        }
        private void timerImg_Tick(object sender, EventArgs e)
        {
            if (!bgWorkerImg.IsBusy)
            {
                // il y a eu assez de temps d'écoulé ?
                if (NeedRefresh(_LastRefreshImg, Settings.Default.DELAY_REFRESH_KIOSK_MANAGER_IMG))
                {
                    bgWorkerImg.RunWorkerAsync();
                }
            }
        }
        #endregion

        #region bgd worker
        /// <summary>
        /// Result holds the count of steps done; the completion handler never reads it.
        /// </summary>
        private void bgdWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            Int64 iNbOpTraitees;
            if (!Guardian_CheckBornes((BackgroundWorker)sender, out iNbOpTraitees))
            {
                e.Cancel = true;
            }
            e.Result = iNbOpTraitees;
        }

        /// <summary>
        /// Runs on the UI thread; reports that arrive after a cancel request are ignored.
        /// </summary>
        private void bgdWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (null != e)
            {
                if (bgWorker.CancellationPending)
                {
                    return;
                }
                tpgbTraitement.Value = e.ProgressPercentage;
            }
        }

        private void bgdWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // Set before the cancel test, so even a cancelled run pushes back the next refresh
                // by the full delay.
                _LastRefresh = DateTime.Now;
                if (e.Cancelled)
                {
                    return;
                }
                // ixRow ends on the last index of _Bornes and every grid row after it is removed.
                // Example: 3 kiosks and 5 rows leave ixRow at 2 and remove rows 4 then 3; an empty
                // list leaves -1, clears the grid and disables it.
                int ixRow = -1;
                foreach (BorneRow borneRow in _Bornes)
                {
                    ixRow++;
                    if (borneRow.uiInfoToUpdate)
                    {
                        UpdateRow(ixRow, borneRow);
                    }
                }
                for (int ixDelete = dgvBornes.Rows.Count - 1; ixDelete > ixRow; ixDelete--)
                {
                    dgvBornes.Rows.RemoveAt(ixDelete);
                }
                dgvBornes.Enabled = dgvBornes.Rows.Count > 0;

                //---
                tpgbTraitement.Value = 0;
                //---
                DateTime dtWorker = DateTime.Now;
                // The delay is in seconds, so dividing by 60 gives minutes; 90 s makes the next
                // time 1.5 minutes later.
                DateTime dtRefreshWorker = dtWorker.AddMinutes((((Double)(Settings.Default.DELAY_REFRESH_KIOSK_MANAGER)) / 60));

                tlblActionInProgress.Text = _Translator.GetTranslation("FrmMainOrdersManager.Tips.Msg2", new object[] { dtWorker.ToLongTimeString(), dtRefreshWorker.ToLongTimeString() });
                tlblActionInProgress.ToolTipText = tlblActionInProgress.Text;
            }
            catch (Exception ex)
            {
                // Errors here are logged at Info level and are not shown to the user.
                _LOGGER.Info("work complete", ex);
            }
        }
        #endregion

        #region Control Event
        /// <summary>
        /// Starts both timers and runs the first status check at once instead of after the first
        /// interval.
        /// </summary>
        private void FrmMainBorneManager_Load(object sender, EventArgs e)
        {
            timer.Start();
            timer_Tick(null, null);
            StartBgImgWorker();
        }

        private void FrmMainBorneManager_Resize(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// If SearchForm reports true for FrmPrefeBorne, no second window is created.
        /// </summary>
        private void btnBornesPreferences_Click(object sender, EventArgs e)
        {
            FrmMDI parentForm = (FrmMDI)ParentForm;
            if (parentForm.SearchForm(typeof(FrmPrefeBorne))) return;

            FrmPrefeBorne frm = new FrmPrefeBorne(this, _Translator, _Service, _Demandeur);
            frm.MdiParent = parentForm;
            frm.Show();
        }

        /// <summary>
        /// Builds the local photo list once, then for each kiosk deletes remote files absent
        /// locally and uploads local files absent remotely. A cancel request returns early and
        /// skips the closing writes, so _LastRefreshImg keeps its old value and the next tick may
        /// retry.
        /// </summary>
        private void bgWorkerImg_DoWork(object sender, DoWorkEventArgs e)
        {
            bool bFolderEmpty = true;
            try
            {
                String exPhRoot = Settings.Default.IMG_PH_ROOT_FOLDER;
                List<String> LstFiles = Util.GetFiles(exPhRoot, true);
                List<String> LstFilesFilter = new List<String>();
                // With no extension list the filtered list stays empty, and only the ticket logo
                // can be synced.
                if (_FILE_EXT != null)
                {
                    foreach (String pathFile in LstFiles)
                    {
                        if (bgWorkerImg.CancellationPending)
                        {
                            return;
                        }
                        // Upper-casing makes the match case-insensitive: "a.jpg" yields ".JPG",
                        // which is in the list.
                        if (_FILE_EXT.Contains(Path.GetExtension(pathFile).ToUpper()))
                        {
                            LstFilesFilter.Add(pathFile);
                        }
                    }
                }

                List<PhotoFileInfo> lstLocalPhoto = new List<PhotoFileInfo>();
                PhotoFileInfo pfi;
                foreach (String pathFile in LstFilesFilter)
                {
                    pfi = new PhotoFileInfo(pathFile, exPhRoot);
                    lstLocalPhoto.Add(pfi);
                }
                String exFile = Settings.Default.KIOSK_TICKET_LOGO;
                if (!String.IsNullOrEmpty(exFile) && File.Exists(exFile))
                {
                    // The logo gets the fixed relative path "??\ticketLogo.png" instead of a root;
                    // that prefix is recognised below to map it back to the settings path.
                    pfi = new PhotoFileInfo(exFile, @"??\ticketLogo.png");
                    lstLocalPhoto.Add(pfi);
                }


                IRemoteOperation ro;
                List<PhotoFileInfo> lstRemorsePhotos;
                List<PhotoFileInfo> lstPhotosToRemove;
                String sPathFile;
                FileTransfert ft;
                List<FileTransfert> list;
                foreach (BorneRow borneRow in _Bornes)
                {
                    if (bgWorkerImg.CancellationPending)
                    {
                        return;
                    }
                    // Each kiosk has its own try block, so one unreachable kiosk does not stop the
                    // others; SocketException is not even logged.
                    try
                    {
                        // connexion au serveur
                        ro = (IRemoteOperation)Activator.GetObject(typeof(IRemoteOperation), String.Format("tcp://{0}:{1}/{2}", borneRow.Ip, Zenrotix.InterComm.Constantes.OPERATION_PORT, Zenrotix.InterComm.Constantes.OPERATION_NAME));
                        //--- appel distant ---
                        lstRemorsePhotos = ro.GetPhotoFileInfos();

                        // Any kiosk that reports photos makes the whole run count as not empty.
                        if ((lstRemorsePhotos != null) && (0 != lstRemorsePhotos.Count))
                        {
                            bFolderEmpty = false;
                        }

                        lstPhotosToRemove = new List<PhotoFileInfo>();
                        // List.Contains uses PhotoFileInfo equality, so this is the set of remote
                        // entries with no local match.
                        foreach (PhotoFileInfo pfi2 in lstRemorsePhotos)
                        {
                            if (!lstLocalPhoto.Contains(pfi2))
                            {
                                lstPhotosToRemove.Add(pfi2);
                            }
                        }

                        // Deletion is skipped while the kiosk has an order in progress, but the
                        // uploads below still go ahead.
                        if (!ro.isCmdEnCours())
                            ro.SupprimerPhotoFile(lstPhotosToRemove);

                        foreach (PhotoFileInfo pfi2 in lstLocalPhoto)
                        {
                            if (!lstRemorsePhotos.Contains(pfi2))
                            {
                                // A normal file's full path is the root joined to its relative
                                // path by plain string concatenation, with no separator added.
                                sPathFile = pfi2.RelPathImg.StartsWith("??\\ticketLogo.png") ? exFile : exPhRoot + pfi2.RelPathImg;

                                // The destination argument is the marker path for the logo and the
                                // root folder otherwise; each missing file is sent in its own
                                // one-item list.
                                ft = new FileTransfert(sPathFile, pfi2.RelPathImg.StartsWith("??") ? pfi2.RelPathImg : exPhRoot);
                                list = new List<FileTransfert>();
                                list.Add(ft);
                                ro.AjouterPhotoFile(list);
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        if (!(exc is SocketException))
                        {
                            _LOGGER.Debug(exc);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                _LOGGER.Debug(exc);
            }
            // Also written after an exception caught by the outer handler, so a failed run still
            // counts as a refresh.
            _BorneFolderEmpty = bFolderEmpty;
            _LastRefreshImg = DateTime.Now;
        }        
        #endregion

        /// <summary>
        /// RunWorkerAsync throws if a check is already running; that exception is swallowed, so the
        /// click just does nothing.
        /// </summary>
        private void dgvBornes_StatusRefresh()
        {
            try
            {
                bgWorker.RunWorkerAsync();
            }
            catch
            {
            }
        }
        /// <summary>
        /// A click anywhere outside the in-use column, or on a header, only asks for a status
        /// refresh. A click on an in-use cell with Tag true unlocks that kiosk and then refreshes;
        /// any other in-use cell is ignored. A failure is logged and shown in a message box.
        /// </summary>
        private void dgvBornes_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if ((e.ColumnIndex != clnPBUsed.Index) || (e.RowIndex < 0))
                {
                    dgvBornes_StatusRefresh();
                    return;
                }
                int ixRow = e.RowIndex;
                DataGridViewRow row = dgvBornes.Rows[e.RowIndex];
                if(!((DataGridViewImageCell)row.Cells[clnPBUsed.Index]).Tag.Equals(true))
                {
                    return;
                }
                BorneRow borneRow = row.Tag as BorneRow;
                borneRow.BorneWaitingPwdUnlock();
                dgvBornes_StatusRefresh();
            }
            catch (Exception ex)
            {
                if (_LOGGER.IsErrorEnabled)
                    _LOGGER.Error("Kiosk click", ex);
                MessageBox.Show(_Translator.GetTranslationDflt("FrmMainBorneManager.Message.InfoEchecKioskUnlock", "Kiosk unlock has failed"),
                    Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Highlights only cells whose Tag marks them as locked, and shows a hand cursor to signal
        /// they can be clicked.
        /// </summary>
        private void dgvBornes_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            if ((e.ColumnIndex != clnPBUsed.Index) || (e.RowIndex < 0))
            {
                return;
            }
            int ixRow = e.RowIndex;
            DataGridViewRow row = dgvBornes.Rows[e.RowIndex];
            DataGridViewImageCell cellInUse = ((DataGridViewImageCell)row.Cells[clnPBUsed.Index]);
            if (!cellInUse.Tag.Equals(true))
            {
                return;
            }
            cellInUse.Style.BackColor = Color.LightBlue;
            cellInUse.Style.SelectionBackColor = Color.LightBlue;
            dgvBornes.Cursor = Cursors.Hand;
        }

        /// <summary>
        /// Restores the same colours UpdateRow sets, but only for locked cells, which match those
        /// highlighted on entry.
        /// </summary>
        private void dgvBornes_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            if ((e.ColumnIndex != clnPBUsed.Index) || (e.RowIndex < 0))
            {
                return;
            }
            int ixRow = e.RowIndex;
            DataGridViewRow row = dgvBornes.Rows[e.RowIndex];
            DataGridViewImageCell cellInUse = ((DataGridViewImageCell)row.Cells[clnPBUsed.Index]);
            if (!cellInUse.Tag.Equals(true))
            {
                return;
            }
            cellInUse.Style.BackColor = SystemColors.Window;
            cellInUse.Style.SelectionBackColor = Color.Blue;
            dgvBornes.Cursor = Cursor;
        }
    }
}
