using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using NorroVel.Properties;
using Zenrotix.Tools;

namespace NorroVel.OrdersManager
{
    /// <summary>
    /// Order manager: the order folders of the production chain in five grids (albums to
    /// retouch, albums being merged, orders to print, waiting orders, printed orders), read again
    /// from disk on a timer.
    /// </summary>
    public partial class FrmMainOrdersManager : Form
    {
        private Translator _Translator;
        /// <summary>Non-zero while the window is loading</summary>
        private int _Loading = 0;
        /// <summary>Non-zero while an action runs (see Working)</summary>
        private int _Working = 0;
        private bool _RetryRequested = false;
        /// <summary>Printer queue that waiting orders are released to</summary>
        private string _CmdPath;
        private string _CmdAlbumsOuTemplatesPath;
        private bool _waitingOrdersVisible;

        private int[] m_groupWidth;
        private int[] m_groupLeft;
        private int[] m_groupHeight;
        private int[] m_groupTop;

        /// <summary>Order number searched by the barcode scanner, null when none</summary>
        private string m_barCodeToSearch;
        /// <summary>Set (to 0) in "search and print" mode: waiting rows found are released</summary>
        private int? m_barCodeFoundToPrint;

        public FrmMainOrdersManager(Translator translator)
        {
            _Loading++;
            InitializeComponent();
            _Translator = translator;
            _Translator.Translation(this);

            _CmdPath = Settings.Default.QSS_PATH;
            _CmdAlbumsOuTemplatesPath = Settings.Default.ORDER_MANAGER_CMD_ALBUMS_PATH;
            _waitingOrdersVisible = Settings.Default.ORDER_MANAGER_WAIT_ENABLED;

            comboBarCodeMode.Items.Add(_Translator.GetTranslationDflt("FrmMainOrdersManager.comboBarCodeMode.Search", "Search"));
            comboBarCodeMode.Items.Add(_Translator.GetTranslationDflt("FrmMainOrdersManager.comboBarCodeMode.SearchPrint", "Search and print"));
            comboBarCodeMode.SelectedIndex = Settings.Default.ORDER_MANAGER_SEARCH_MODE == 1 ? 1 : 0;
            tltTipsMaker.SetToolTip(textBoxBarCode, _Translator.GetTranslationDflt("FrmMainOrdersManager.Tips.textBoxBarCode", "#Enter here the order to find"));

            timWatcher.Interval = (int)Math.Max(1, Settings.Default.ORDER_MANAGER_TIME_WAIT_READ) * 1000;
            _Loading--;
            timWatcher.Start();
            bgdWorkerRetry();
        }

        /// <summary>
        /// Marks the window busy (wait cursor) for the time of an action.
        /// </summary>
        private class Working : IDisposable
        {
            private FrmMainOrdersManager _Form;

            public Working(Form form)
            {
                _Form = (FrmMainOrdersManager)form;
                _Form._Working++;
                _Form.Cursor = Cursors.WaitCursor;
            }

            public void Dispose()
            {
                _Form._Working--;
                if (_Form._Working == 0)
                    _Form.Cursor = Cursors.Default;
            }
        }

        #region rows

        private static List<RowOrder> rows(DataGridView dgv, bool selectedOnly, bool withReadOnly)
        {
            List<RowOrder> result = new List<RowOrder>();
            foreach (DataGridViewRow row in dgv.Rows)
            {
                RowOrder r = row.Tag as RowOrder;
                if (r == null || !row.Visible || (selectedOnly && !row.Selected) || (!withReadOnly && r.ReadOnly))
                    continue;
                result.Add(r);
            }
            return result;
        }

        private static List<RowOrder> allRows(DataGridView dgv) { return rows(dgv, false, false); }
        private static List<RowOrder> selectedRows(DataGridView dgv) { return rows(dgv, true, false); }
        private static List<RowOrder> allRowsAndReadOnly(DataGridView dgv) { return rows(dgv, false, true); }
        private static List<RowOrder> selectedRowsAndReadOnly(DataGridView dgv) { return rows(dgv, true, true); }

        #endregion

        /// <summary>
        /// Copies the folder then deletes the source, so it also works from one drive to another.
        /// </summary>
        private static void MoveDirectory(string srcPath, string destPath)
        {
            Directory.CreateDirectory(destPath);
            foreach (string file in Directory.GetFiles(srcPath))
                File.Copy(file, Path.Combine(destPath, Path.GetFileName(file)), true);
            foreach (string dir in Directory.GetDirectories(srcPath))
                MoveDirectory(dir, Path.Combine(destPath, Path.GetFileName(dir)));
            Directory.Delete(srcPath, true);
        }

        #region reading the folders

        private void timWatcher_Tick(object sender, EventArgs e)
        {
            if (_Loading != 0 || _Working != 0)
                return;
            bgdWorkerRetry();
        }

        /// <summary>Reads the folders again now, or as soon as the current reading ends</summary>
        private void bgdWorkerRetry()
        {
            if (bgdWorker.IsBusy)
            {
                _RetryRequested = true;
                return;
            }
            tlblActionInProgress.Text = _Translator.GetTranslation("FrmMainOrdersManager.Tips.Msg3", null);
            bgdWorker.RunWorkerAsync();
        }

        private static void AddRows(List<RowOrder> list, string path, ProcessState state, bool isAlbum, string kiosk)
        {
            if (string.IsNullOrEmpty(path) || !Directory.Exists(path))
                return;
            foreach (string dir in Directory.GetDirectories(path))
                list.Add(new RowOrder(dir, state, isAlbum, kiosk));
        }

        private void bgdWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            Settings s = Settings.Default;
            List<RowOrder> aRetoucher = new List<RowOrder>();
            List<RowOrder> retouche = new List<RowOrder>();
            List<RowOrder> aTirer = new List<RowOrder>();
            List<RowOrder> wait = new List<RowOrder>();
            List<RowOrder> tiree = new List<RowOrder>();

            AddRows(aRetoucher, s.ORDER_MANAGER_CMD_ALBUMS_NON_VALIDEES_PATH, ProcessState.BOOK_TO_DISPLAY, true, null);
            if (s.ORDER_MANAGER_EZ_CONTROLER)
                AddRows(aRetoucher, s.ORDER_MANAGER_EZ_CONTROLER_PJP_AUTO_PATH, ProcessState.BOOK_CONTROL_AUTO, true, null);
            else
                AddRows(aRetoucher, s.ORDER_MANAGER_EZ_CONTROLER_PJP_MANUEL_PATH, ProcessState.BOOK_CONTROL_MANUAL, true, null);
            AddRows(retouche, s.ORDER_MANAGER_CMD_ALBUMS_FUSION_PATH, ProcessState.BOOK_CONTROL_FUSION, true, null);
            AddRows(aTirer, _CmdPath, ProcessState.ORDER_TO_PRINT_ORDER, false, null);
            AddRows(aTirer, _CmdAlbumsOuTemplatesPath, ProcessState.ORDER_TO_PRINT_BOOKORDER, true, null);
            if (_waitingOrdersVisible && !string.IsNullOrEmpty(s.ORDER_MANAGER_WAIT_PATH) && Directory.Exists(s.ORDER_MANAGER_WAIT_PATH))
            {
                // one folder per kiosk (or "Online")
                foreach (string kioskDir in Directory.GetDirectories(s.ORDER_MANAGER_WAIT_PATH))
                    AddRows(wait, kioskDir, ProcessState.ORDER_WAITING, false, Path.GetFileName(kioskDir));
            }
            AddRows(tiree, s.ORDER_MANAGER_CMD_TIREES_PATH, ProcessState.ORDER_PRINTED, false, null);

            e.Result = new List<RowOrder>[] { aRetoucher, retouche, aTirer, wait, tiree };
        }

        private void bgdWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            tlblActionInProgress.Text = "";
            if (e.Error != null)
            {
                tlblActionInProgress.Text = e.Error.Message;
            }
            else if (!IsDisposed)
            {
                List<RowOrder>[] result = (List<RowOrder>[])e.Result;
                FillGrid(dgvCmdARetoucher, result[0]);
                FillGrid(dgvCmdRetoucheManu, result[1]);
                FillGrid(dgvCmdATirer, result[2]);
                FillGrid(dgvCmdWait, result[3]);
                FillGrid(dgvCmdTiree, result[4]);
                FillKioskFilter(result[3]);
                comboCmdWaitFiltre_SelectedValueChanged(null, null);
                BarCodeSearch();
            }
            if (_RetryRequested)
            {
                _RetryRequested = false;
                bgdWorkerRetry();
            }
        }

        /// <summary>Refills a grid, keeping the selected orders selected and the sort</summary>
        private void FillGrid(DataGridView dgv, List<RowOrder> list)
        {
            List<string> selected = new List<string>();
            foreach (RowOrder r in selectedRowsAndReadOnly(dgv))
                selected.Add(r.FullPath);

            dgv.Rows.Clear();
            foreach (RowOrder r in list)
            {
                int i = dgv.Rows.Add(r.CmdName, r.NomClient, r.Date.ToString("g"));
                DataGridViewRow row = dgv.Rows[i];
                row.Tag = r;
                if (r.FolderState != State.VALID)
                    row.DefaultCellStyle.ForeColor = System.Drawing.Color.Gray;
                if (r.IsMailToSend)
                    row.DefaultCellStyle.ForeColor = System.Drawing.Color.DarkBlue;
                row.Selected = selected.Contains(r.FullPath);
            }
            dgvSort(dgv);
        }

        private void FillKioskFilter(List<RowOrder> wait)
        {
            string current = comboCmdWaitFiltre.SelectedIndex > 0 ? comboCmdWaitFiltre.SelectedItem as string : null;
            comboCmdWaitFiltre.Items.Clear();
            comboCmdWaitFiltre.Items.Add(_Translator.GetTranslationDflt("FrmMainOrdersManager.comboCmdWaitFiltre.All", "All"));
            foreach (RowOrder r in wait)
                if (!comboCmdWaitFiltre.Items.Contains(r.KioskName))
                    comboCmdWaitFiltre.Items.Add(r.KioskName);
            int idx = current == null ? 0 : comboCmdWaitFiltre.Items.IndexOf(current);
            comboCmdWaitFiltre.SelectedIndex = idx < 0 ? 0 : idx;
        }

        /// <summary>
        /// Selects the rows of the scanned order in every grid; in "search and print" mode the
        /// waiting rows found are released to the printer queue.
        /// </summary>
        private void BarCodeSearch()
        {
            if (string.IsNullOrEmpty(m_barCodeToSearch))
                return;
            int searched;
            bool numeric = int.TryParse(m_barCodeToSearch, out searched);
            int found = 0;
            foreach (DataGridView dgv in new DataGridView[] { dgvCmdARetoucher, dgvCmdRetoucheManu, dgvCmdATirer, dgvCmdWait, dgvCmdTiree })
            {
                dgv.ClearSelection();
                foreach (DataGridViewRow row in dgv.Rows)
                {
                    RowOrder r = (RowOrder)row.Tag;
                    int num;
                    bool match = r.CmdName == m_barCodeToSearch || (numeric && int.TryParse(r.CmdName, out num) && num == searched);
                    if (match)
                    {
                        row.Selected = true;
                        found++;
                        if (dgv == dgvCmdWait && m_barCodeFoundToPrint.HasValue)
                            m_barCodeFoundToPrint++;
                    }
                }
            }
            textBoxBarCode.BackColor = found > 0 ? System.Drawing.Color.LightGreen : System.Drawing.Color.LightPink;
            m_barCodeToSearch = null;
            if (m_barCodeFoundToPrint.HasValue && m_barCodeFoundToPrint.Value > 0)
            {
                m_barCodeFoundToPrint = null;
                ChangeStatutCmdWait(false);
            }
            m_barCodeFoundToPrint = null;
        }

        #endregion
    }
}
