/*
 * Part of the main order-manager form: it handles button, grid, keyboard and timer events that
 * delete or move order folders on disk, filter and sort the order grids, take barcode input, and
 * lay out the group boxes when the window is resized. Each grid row carries a RowOrder in its Tag,
 * and handlers read folder paths, names, dates and states from it. Actions that change folders run
 * inside a Working(this) scope and then call bgdWorkerRetry. Layout code shares the m_group*
 * arrays, which the first winResize call fills and later calls read.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ServiceProcess;
using System.ServiceModel; 
using log4net;
using Zenrotix.Intercom;
using Zenrotix.Tools;
using Zenrotix.Intercom.Type;

namespace NorroVel.OrdersManager
{
    public partial class FrmMainOrdersManager : Form
    {
        #region 24

        private void btnDelCmdARetoucher_Click(object sender, EventArgs e)
        {
            List<RowOrder> rowsDel;
            using (new Working(this))
            {
                rowsDel = new List<RowOrder>();
                // When the grid holds exactly one row, allRows is used so that row is taken
                // whether or not it is selected; otherwise only the selected rows are used.
                foreach (RowOrder row in dgvCmdARetoucher.RowCount == 1 ? allRows(dgvCmdARetoucher) : selectedRows(dgvCmdARetoucher))
                    rowsDel.Add(row);
                // An empty list shows an error and returns, so bgdWorkerRetry at the end is
                // skipped.
                if (rowsDel.Count == 0)
                {
                    MessageBox.Show(_Translator.GetTranslation("FrmMainOrdersManager.Info.Msg20",null),
                        _Translator.GetTranslation("FrmMainOrdersManager.Info.Ttl20",null),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // The row count is passed into the translated confirmation text; any answer other
                // than Yes leaves the method before anything is deleted.
                if (DialogResult.Yes != MessageBox.Show(_Translator.GetTranslation("FrmMainOrdersManager.Info.Msg19",new object[] { rowsDel.Count }),
                                    _Translator.GetTranslation("FrmMainOrdersManager.Info.Ttl19",null),
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                    return;
                // Folders are deleted recursively one after another; the first exception ends the
                // loop, so later folders stay, and the message shows exc.Message.
                try
                {
                    foreach (RowOrder row in rowsDel)
                        if (Directory.Exists(row.FullPath))
                            Directory.Delete(row.FullPath,true);
                }
                catch (Exception exc)
                { MessageBox.Show(_Translator.GetTranslation("FrmMainOrdersManager.Error.Msg6",new object[] { exc.Message }),
                                    _Translator.GetTranslation("FrmMainOrdersManager.Error.Ttl6",null), MessageBoxButtons.OK, MessageBoxIcon.Error); }
            }
            // This is reached after a deletion attempt, including one that failed, but not after
            // either early return inside the using block.
            bgdWorkerRetry();
        }
        #endregion
        
        #region main

        private void tbtnRefresh_Click(object sender, EventArgs e)
        {
            // Does nothing while either counter is nonzero or the worker is already running.
            if (_Loading != 0 || _Working != 0 || bgdWorker.IsBusy)
                return;
            using (new Working(this))
                if (!bgdWorker.IsBusy)
                {
                    tlblActionInProgress.Text = _Translator.GetTranslation("FrmMainOrdersManager.Tips.Msg3",null);
                    bgdWorker.RunWorkerAsync();
                }
        }
        #endregion

        #region 23

        private void btnDelCmdAlbumFusion_Click(object sender, EventArgs e)
        {
            List<RowOrder> rowsDel;
            using (new Working(this))
            {
                rowsDel = new List<RowOrder>();
                // This follows the same single-row rule as btnDelCmdARetoucher_Click, but it reads
                // dgvCmdRetoucheManu and uses the Msg22/Msg23 message keys.
                foreach (RowOrder row in dgvCmdRetoucheManu.RowCount == 1 ? allRows(dgvCmdRetoucheManu) : selectedRows(dgvCmdRetoucheManu))
                    rowsDel.Add(row);
                if (rowsDel.Count == 0)
                {
                    MessageBox.Show(_Translator.GetTranslation("FrmMainOrdersManager.Info.Msg23",null),
                        _Translator.GetTranslation("FrmMainOrdersManager.Info.Ttl23",null),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                if (DialogResult.Yes != MessageBox.Show(_Translator.GetTranslation("FrmMainOrdersManager.Info.Msg22",new object[] { rowsDel.Count }),
                                    _Translator.GetTranslation("FrmMainOrdersManager.Info.Ttl22",null),
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                    return;
                try
                {
                    foreach (RowOrder row in rowsDel)
                        if (Directory.Exists(row.FullPath))
                            Directory.Delete(row.FullPath,true);
                }
                catch (Exception exc)
                { MessageBox.Show(_Translator.GetTranslation("FrmMainOrdersManager.Error.Msg6",new object[] { exc.Message }),
                                    _Translator.GetTranslation("FrmMainOrdersManager.Error.Ttl6",null), MessageBoxButtons.OK, MessageBoxIcon.Error); }
            }
            bgdWorkerRetry();
        }
        #endregion
        
        #region tools

        /// <summary>
        /// Applies the grid's current sort column and direction again.
        /// </summary>
        void dgvSort(DataGridView dgv)
        {
            // With SortOrder.None there is no sorted column to pass to Sort, so the method
            // returns.
            if (dgv.SortOrder == SortOrder.None)
                return;
            System.ComponentModel.ListSortDirection dir = (dgv.SortOrder == SortOrder.Ascending) ?
                System.ComponentModel.ListSortDirection.Ascending :
                System.ComponentModel.ListSortDirection.Descending;
            dgv.Sort(dgv.SortedColumn, dir);
        }
        #endregion
        
        #region 03
        
        /// <summary>
        /// Form-level key handler; it sends barcode characters into textBoxBarCode, and
        /// timerBarCodeSearch ends the entry.
        /// </summary>
        private void FrmMainOrdersManager_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Each key press stops the search timer, so a search only starts after the terminating
            // key described below.
            timerBarCodeSearch.Stop();
            // A non-default background marks the box from an earlier state; the first key press
            // resets the colour and the tooltip.
            if (textBoxBarCode.BackColor != System.Drawing.SystemColors.Window)
            {
                textBoxBarCode.BackColor = System.Drawing.SystemColors.Window;
                tltTipsMaker.SetToolTip(textBoxBarCode, _Translator.GetTranslationDflt("FrmMainOrdersManager.Tips.textBoxBarCode", "#Enter here the order to find"));
            }

            if (textBoxBarCode.Focused)
            {
                // Backspace goes to the textbox so the entry can be edited.
                if (e.KeyChar == '\b')
                {
                    e.Handled = false; // limit to delete key in textbox
                    return;
                }
                // A character that is not valid for the NINETEEN_WITH_FORMAT order format is
                // dropped, except Tab, which passes on so focus can still move. A non-empty box
                // then starts the search timer, so such a key ends the code.
                if (!BarCodeForOrder.orderCharValid(e.KeyChar, BarCodeForOrderType.NINETEEN_WITH_FORMAT))
                {
                    e.Handled = e.KeyChar != '\t';
                    if (textBoxBarCode.Text.Length > 0)
                        timerBarCodeSearch.Start();
                    return;

                }

                e.Handled = false; // let it go in the textbox
                return;
            }
            // While the box is not focused, spaces and invalid characters go to the focused
            // control as usual.
            if (e.KeyChar == ' ' || !BarCodeForOrder.orderCharValid(e.KeyChar, BarCodeForOrderType.NINETEEN_WITH_FORMAT))
            {
                e.Handled = false; // let it go in the other
                return;
            }
            // A valid character typed elsewhere moves focus to the barcode box and replaces its
            // text with that character. The caret goes after it, and Handled stops the character
            // from being inserted a second time.
            textBoxBarCode.Focus();
            textBoxBarCode.Text = e.KeyChar.ToString();
            textBoxBarCode.SelectionStart = 1; 
            textBoxBarCode.SelectionLength = 0;
            e.Handled = true;
        }

        /// <summary>
        /// Runs once per terminated entry, because the timer is stopped first.
        /// </summary>
        private void timerBarCodeSearch_Tick(object sender, EventArgs e)
        {

            timerBarCodeSearch.Stop();
            // orderFromScanClean turns the raw text into an order string; null or empty clears the
            // box and cancels the search.
            string order = BarCodeForOrder.orderFromScanClean(textBoxBarCode.Text, BarCodeForOrderType.NINETEEN_WITH_FORMAT);
            if (string.IsNullOrEmpty(order))
            {
                textBoxBarCode.Text = "";
                return;
            }
            textBoxBarCode.Text = order;
            // The cleaned order is left fully selected, so the next scanned or typed code replaces
            // it.
            textBoxBarCode.SelectionStart = 0;
            textBoxBarCode.SelectionLength = order.Length;
            // timWatcher is stopped before the search fields are set, then its tick handler is
            // called at once with null arguments and the timer is started again.
            timWatcher.Stop();
            m_barCodeToSearch = order;
            // Combo index 1 sets m_barCodeFoundToPrint to 0; any other index sets it to null.
            if (comboBarCodeMode.SelectedIndex == 1)
                m_barCodeFoundToPrint = 0;
            else
                m_barCodeFoundToPrint = null;
            timWatcher_Tick(null, null);
            timWatcher.Start();
            
        }
        #endregion
        
        #region resize

        private void FrmMainOrdersManager_Load(object sender, EventArgs e)
        {
            winResize();
        }

        /// <summary>
        /// The first call stores the designer sizes and positions as a baseline; later calls scale
        /// from that baseline and do not build on the previous resize.
        /// </summary>
        private void winResize()
        {
            // While the form is minimized its size is neither stored as the baseline nor used for
            // scaling.
            if (WindowState == FormWindowState.Minimized)
                return;
            if (m_groupWidth == null)
            {
                m_groupWidth = new int[] { this.Width, grpCmdARetoucher.Width, grpCmdATirer.Width, grpCmdTiree.Width };
                // Slot 0 holds 0 so each group uses the same index as in m_groupWidth; slot 4
                // stores btnModSttCmdATirer's left edge.
                m_groupLeft = new int[] { 0, grpCmdARetoucher.Left, grpCmdATirer.Left, grpCmdTiree.Left, btnModSttCmdATirer.Left };

                m_groupHeight = new int[] { this.Height, grpCmdARetoucher.Height, grpCmdRetouche.Height };
                m_groupTop = new int[] { 0, grpCmdARetoucher.Top, grpCmdRetouche.Top };
            }
            else
            {
                // first column
                double d;

                // Example: baseline form width 1000 and grpCmdARetoucher width 300 at a form width
                // of 1200 give d = 1.2, a new width of 360 and a delta of 60.
                d = (double)this.Width / m_groupWidth[0];
                int delta = 0;
                grpCmdARetoucher.Width = grpCmdRetouche.Width = (int)(d * m_groupWidth[1]);
                delta += grpCmdARetoucher.Width - m_groupWidth[1];
                // second column
                grpCmdATirer.Left = m_groupLeft[2] + delta;
                grpCmdATirer.Width = (int)(d * m_groupWidth[2]);
                delta += grpCmdATirer.Width - m_groupWidth[2];
                // third column
                grpCmdTiree.Left = m_groupLeft[3] + delta;
                // The last column is not scaled; it fills the space up to the right margin it had
                // in the baseline layout, which avoids rounding gaps.
                grpCmdTiree.Width = this.Width - grpCmdTiree.Left - (m_groupWidth[0] - (m_groupWidth[3] + m_groupLeft[3]));

                btnModSttCmdATirer.Left = m_groupLeft[4] + delta;

                // first row
                double h;
                // Rows follow the column logic: the first row scales by h, and the second row
                // moves down by the height the first row gained and fills to its original bottom
                // margin.
                h = (double)this.Height / m_groupHeight[0];
                int deltah = 0;
                grpCmdARetoucher.Height = (int)(h * m_groupHeight[1]);
                deltah += grpCmdARetoucher.Height - m_groupHeight[1];
                // second row
                grpCmdRetouche.Top = m_groupTop[2] + deltah;
                grpCmdRetouche.Height = this.Height - grpCmdRetouche.Top - (m_groupHeight[0] - (m_groupHeight[2] + m_groupTop[2]));
                
                
            }
			// With waiting orders shown, grpCmdWait takes the first-row slot of the middle column
			// and grpCmdATirer moves to the second row. Otherwise grpCmdATirer spans from the top
			// of the first row to the bottom of the second.
			if (_waitingOrdersVisible)
			{
                grpCmdWait.Visible = true;
                grpCmdWait.Top = grpCmdARetoucher.Top;
                grpCmdWait.Height = grpCmdARetoucher.Height;
                grpCmdATirer.Top = grpCmdRetouche.Top;
                grpCmdATirer.Height = grpCmdRetouche.Height;
                grpCmdWait.Left = grpCmdATirer.Left;
                grpCmdWait.Width = grpCmdATirer.Width;
                // The picture is placed 5 pixels below its button and centred on it horizontally.
                // The group's Top and Left are added because the button's coordinates are relative
                // to the group.
                pictBtnTirerCmdWait.Top = btnTirerCmdWait.Height  + btnTirerCmdWait.Top +
                    grpCmdWait.Top + 5;
                pictBtnTirerCmdWait.Left = (btnTirerCmdWait.Width -
                    pictBtnTirerCmdWait.Width) / 2 + btnTirerCmdWait.Left + grpCmdWait.Left;
                pictBtnTirerCmdWait.Visible = true;
			}
			else
			{
                grpCmdWait.Visible = false;
                grpCmdATirer.Top = grpCmdARetoucher.Top;
                grpCmdATirer.Height = grpCmdRetouche.Top + grpCmdRetouche.Height - grpCmdARetoucher.Top;
                pictBtnTirerCmdWait.Visible = false;
			}
			
            // btnModSttCmdATirer is centred vertically on grpCmdATirer wherever that group ended
            // up.
            btnModSttCmdATirer.Top = (grpCmdATirer.Height - btnModSttCmdATirer.Height) / 2 + grpCmdATirer.Top;

            pictBtnAlbumPJP.Top = btnAlbumPJP.Height + btnAlbumPJP.Top +
                    grpCmdARetoucher.Top + 5;
            pictBtnAlbumPJP.Left = (btnAlbumPJP.Width -
                pictBtnAlbumPJP.Width) / 2 + btnAlbumPJP.Left + grpCmdARetoucher.Left;
            

        }
        #endregion
        
        #region Date sort
        /// <summary>
        /// Only the date column is compared here: first by RowOrder.Date, then by CmdName when the
        /// dates are equal. Other columns leave Handled false and keep the grid's default
        /// comparison.
        /// </summary>
        private void dgvCmdATirer_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            RowOrder r1 = (RowOrder)dgvCmdATirer.Rows[e.RowIndex1].Tag;
            RowOrder r2 = (RowOrder)dgvCmdATirer.Rows[e.RowIndex2].Tag;
            if (e.Column == clmDateCmdATirer)
            {
                e.SortResult = DateTime.Compare(r1.Date, r2.Date);
                if (e.SortResult == 0)
                {
                    e.SortResult = String.Compare(r1.CmdName, r2.CmdName);
                }
                e.Handled = true;
            }

        }


        /// <summary>
        /// Same date-then-CmdName ordering as dgvCmdATirer_SortCompare, applied to dgvCmdWait.
        /// </summary>
        private void dgvCmdWait_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            RowOrder r1 = (RowOrder)dgvCmdWait.Rows[e.RowIndex1].Tag;
            RowOrder r2 = (RowOrder)dgvCmdWait.Rows[e.RowIndex2].Tag;
            if (e.Column == clmDateCmdWait)
            {
                e.SortResult = DateTime.Compare(r1.Date, r2.Date);
                if (e.SortResult == 0)
                {
                    e.SortResult = String.Compare(r1.CmdName, r2.CmdName);
                }
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same date-then-CmdName ordering, applied to dgvCmdTiree.
        /// </summary>
        private void dgvCmdTiree_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            RowOrder r1 = (RowOrder)dgvCmdTiree.Rows[e.RowIndex1].Tag;
            RowOrder r2 = (RowOrder)dgvCmdTiree.Rows[e.RowIndex2].Tag;
            if (e.Column == clmDateCmdTiree)
            {
                e.SortResult = DateTime.Compare(r1.Date, r2.Date);
                if (e.SortResult == 0)
                {
                    e.SortResult = String.Compare(r1.CmdName, r2.CmdName);
                }
                e.Handled = true;
            }
        }
        #endregion

        #region Barcode search by scanner

        private void comboBarCodeMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The setting is written and saved only when the selected index differs from the
            // stored one.
            if (Properties.Settings.Default.ORDER_MANAGER_SEARCH_MODE != comboBarCodeMode.SelectedIndex)
            {
                Properties.Settings.Default.ORDER_MANAGER_SEARCH_MODE = comboBarCodeMode.SelectedIndex;
                Properties.Settings.Default.Save();
            }
        }
        #endregion

        #region waitingOrders
        private void comboCmdWaitFiltre_SelectedValueChanged(object sender, EventArgs e)
        {
            // Index 0 means no filter (null); any other item becomes the kiosk name in upper case.
            string kiosk = comboCmdWaitFiltre.SelectedIndex > 0 ? (comboCmdWaitFiltre.Items[comboCmdWaitFiltre.SelectedIndex]as string).ToUpper(): null;

            foreach (DataGridViewRow row in dgvCmdWait.Rows)
            {
                RowOrder r = (RowOrder)row.Tag;
                // Rows are hidden rather than removed, and both sides are upper-cased, so "north"
                // matches a KioskName of "North".
                row.Visible = kiosk == null || r.KioskName.ToUpper() == kiosk;
            }
        }

        private void btnDelCmdWait_Click(object sender, EventArgs e)
        {
            DeleteCmdWait();
        }
        private void DeleteCmdWait()
        {
            using (new Working(this))
            {

                List<RowOrder> rowsDel = new List<RowOrder>();
                // Only selected rows whose folder is INVALID and whose order is ORDER_WAITING can
                // be deleted.
                foreach (RowOrder row in selectedRows(dgvCmdWait))
                {
                    if (row.FolderState == State.INVALID && row.CmdState == ProcessState.ORDER_WAITING)
                        rowsDel.Add(row);
                }

                // The other rows of the same order are searched across the whole grid, not only
                // the selection.
                List<RowOrder> rowRead = allRowsAndReadOnly(dgvCmdWait);
                List<RowOrder> sync = new List<RowOrder>();
                // check if sync order.....
                foreach (RowOrder row in rowsDel)
                {
                    // For an order split over several rows, every other row with the same CmdName
                    // is added once, whatever its state. Example: selecting one of three rows of
                    // an order deletes all three, and the confirmation shows 3.
                    if (row.OrdersCount > 1)
                    {
                        foreach (RowOrder other in rowRead)
                        {
                            if (other != row && other.CmdName == row.CmdName && !rowsDel.Contains(other) &&
                                !sync.Contains(other))
                            {
                                sync.Add(other);
                            }
                        }

                    }

                }
                // The linked rows are added after the loop, so rowsDel does not change while it is
                // being enumerated.
                rowsDel.AddRange(sync);
                if (rowsDel.Count == 0)
                {
                    MessageBox.Show(_Translator.GetTranslation("FrmMainOrdersManager.Info.Msg1",null),
                        _Translator.GetTranslation("FrmMainOrdersManager.Info.Ttl1",null),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                if (DialogResult.Yes != MessageBox.Show(_Translator.GetTranslation("FrmMainOrdersManager.Info.MsgCmdWaitDel",new object[] { rowsDel.Count }),
                                    _Translator.GetTranslation("FrmMainOrdersManager.Info.TtlCmdWaitDel",null),
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                    return;
                // The first exception stops the remaining deletions and shows the Msg2 error;
                // bgdWorkerRetry still runs afterwards.
                try
                {
                    foreach (RowOrder row in rowsDel)
                        if (Directory.Exists(row.FullPath))
                            Directory.Delete(row.FullPath, true);
                }
                catch (Exception exc)
                { MessageBox.Show(_Translator.GetTranslation("FrmMainOrdersManager.Error.Msg2",new object[] { exc.Message }),
                                    _Translator.GetTranslation("FrmMainOrdersManager.Error.Ttl2",null), MessageBoxButtons.OK, MessageBoxIcon.Error); }
            }
            bgdWorkerRetry();


        }
        /// <summary>
        /// all selects every row of dgvCmdWait instead of only the selected ones; in both cases
        /// only rows with a VALID folder are moved, and no confirmation is asked.
        /// </summary>
        private void ChangeStatutCmdWait(bool all)
        {   
            using (new Working(this))
            {

                List<RowOrder> rowsChange = new List<RowOrder>();
                foreach (RowOrder row in all ? allRows(dgvCmdWait) : selectedRows(dgvCmdWait) )
                {
                    if (row.FolderState == State.VALID )
                        rowsChange.Add(row);
                }
                List<RowOrder> rowRead = allRowsAndReadOnly(dgvCmdWait);
                List<RowOrder> sync = new List<RowOrder>();
                // check if sync order.....
                foreach (RowOrder row in rowsChange)
                {
                    // Linked rows with the same CmdName are added only when their folder is also
                    // VALID.
                    if (row.OrdersCount > 1)
                    {
                        foreach (RowOrder other in rowRead)
                        {
                            if (other != row 
                                && other.CmdName == row.CmdName
                                && !rowsChange.Contains(other) 
                                && !sync.Contains(other)
                                && other.FolderState == State.VALID )
                            {
                                sync.Add(other);
                            }
                        }

                    }

                }
                rowsChange.AddRange(sync);

                if (rowsChange.Count == 0)
                {
                    MessageBox.Show(_Translator.GetTranslation("FrmMainOrdersManager.Info.MsgCmdWaitTirerNoop",null),
                        _Translator.GetTranslation("FrmMainOrdersManager.Info.TtlCmdWaitTirerNoop",null),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                try
                {
                    foreach (RowOrder row in rowsChange)
                    {
                        // Album rows move under _CmdAlbumsOuTemplatesPath and all other rows under
                        // _CmdPath.
                        string path = row.IsCmdAlbum ? _CmdAlbumsOuTemplatesPath: _CmdPath;
                        if ( Directory.Exists(row.FullPath))
                        {
                            string srcPath = row.FullPath;
                            // The folder name keeps everything after its first character and gets
                            // a new first letter. Example: a folder named w123 goes to path/k123
                            // and then path/o123.
                            string destPath = Path.Combine(path,"k" + Path.GetFileName(srcPath).Substring(1));
                            // '?' matches any single character, so every existing folder in path
                            // with the same name apart from its first letter is removed before the
                            // move.
                            string[] files = Directory.GetDirectories(path, "?" + Path.GetFileName(srcPath).Substring(1));
                            foreach (string file in files)
                            {
                                Directory.Delete(file,true); // remove old 'o'
                            }
                            if (Directory.Exists(destPath))
                                Directory.Delete(destPath, true);
                            // The folder is first moved to the k-prefixed name and then renamed to
                            // the o-prefixed name in the same directory.
                            MoveDirectory(srcPath , destPath);
                            Directory.Move(destPath, Path.Combine(Path.GetDirectoryName(destPath),"o" + Path.GetFileName(destPath).Substring(1)));
                        }
                    }
                }
                catch (Exception exc)
                { MessageBox.Show(_Translator.GetTranslation("FrmMainOrdersManager.Error.MsgCmdWaitTirer",new object[] { exc.Message }),
                                    _Translator.GetTranslation("FrmMainOrdersManager.Error.TtlCmdWaitTirer",null), MessageBoxButtons.OK, MessageBoxIcon.Error); }
            }
            // Reached after the move loop, even after an error, but not when no row qualified.
            bgdWorkerRetry();


        }

        private void btnTirerCmdWait_Click(object sender, EventArgs e)
        {
            ChangeStatutCmdWait(false);
        }

        private void btnMailCmdTiree_Click(object sender, EventArgs e)
        {
            // Calls MailToUnlock on the folder of each selected row that has a mail to send, then
            // hides the button until the selection changes again.
            foreach (RowOrder row in selectedRowsAndReadOnly(dgvCmdTiree))
            {
                if (row.IsMailToSend)
                    FrmProcessCommand.MailToUnlock(row.FullPath);
            }
            btnMailCmdTiree.Visible = false;
            bgdWorkerRetry();
           
        }

        private void dgvCmdTiree_SelectionChanged(object sender, EventArgs e)
        {
            // The mail button is shown as soon as one selected row has a mail to send; it is
            // hidden when none has.
            foreach (RowOrder row in selectedRowsAndReadOnly(dgvCmdTiree))
            {
                if (row.IsMailToSend)
                {
                    btnMailCmdTiree.Visible = true;
                    return;
                }
            }
            btnMailCmdTiree.Visible = false;
        }
        #endregion
        
        #region disp

        protected override void Dispose(bool disposing) 
        {
            // The components container is disposed only on an explicit Dispose, not when called
            // from a finalizer.
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }
        #endregion
    }
}
