using System.Drawing;
using System.Windows.Forms;

namespace NorroVel.OrdersManager
{
    partial class FrmMainOrdersManager
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>Grid with order, customer and date columns; the date column is returned</summary>
        private static DataGridView Grid(string name, out DataGridViewTextBoxColumn clmDate)
        {
            DataGridView dgv = new DataGridView();
            dgv.Name = name;
            dgv.AllowUserToAddRows = false;
            dgv.AllowUserToDeleteRows = false;
            dgv.ReadOnly = true;
            dgv.RowHeadersVisible = false;
            dgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dgv.Dock = DockStyle.Fill;
            DataGridViewTextBoxColumn clmCmd = new DataGridViewTextBoxColumn();
            clmCmd.Name = "clmCmd";
            clmCmd.HeaderText = "Order";
            DataGridViewTextBoxColumn clmClient = new DataGridViewTextBoxColumn();
            clmClient.Name = "clmClient";
            clmClient.HeaderText = "Customer";
            clmDate = new DataGridViewTextBoxColumn();
            clmDate.Name = "clmDate";
            clmDate.HeaderText = "Date";
            dgv.Columns.AddRange(new DataGridViewColumn[] { clmCmd, clmClient, clmDate });
            return dgv;
        }

        private static GroupBox Group(string name, string text, Rectangle bounds, Control grid, params Control[] bottom)
        {
            GroupBox grp = new GroupBox();
            grp.Name = name;
            grp.Text = text;
            grp.Bounds = bounds;
            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.Dock = DockStyle.Bottom;
            buttons.Height = 32;
            buttons.Controls.AddRange(bottom);
            grp.Controls.Add(grid);
            grp.Controls.Add(buttons);
            return grp;
        }

        private static Button Btn(string name, string text, System.EventHandler click)
        {
            Button btn = new Button();
            btn.Name = name;
            btn.Text = text;
            btn.AutoSize = true;
            if (click != null)
                btn.Click += click;
            return btn;
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DataGridViewTextBoxColumn unused;
            this.dgvCmdARetoucher = Grid("dgvCmdARetoucher", out unused);
            this.dgvCmdRetoucheManu = Grid("dgvCmdRetoucheManu", out unused);
            this.dgvCmdATirer = Grid("dgvCmdATirer", out this.clmDateCmdATirer);
            this.dgvCmdWait = Grid("dgvCmdWait", out this.clmDateCmdWait);
            this.dgvCmdTiree = Grid("dgvCmdTiree", out this.clmDateCmdTiree);
            this.dgvCmdATirer.SortCompare += new DataGridViewSortCompareEventHandler(this.dgvCmdATirer_SortCompare);
            this.dgvCmdWait.SortCompare += new DataGridViewSortCompareEventHandler(this.dgvCmdWait_SortCompare);
            this.dgvCmdTiree.SortCompare += new DataGridViewSortCompareEventHandler(this.dgvCmdTiree_SortCompare);
            this.dgvCmdTiree.SelectionChanged += new System.EventHandler(this.dgvCmdTiree_SelectionChanged);

            this.btnDelCmdARetoucher = Btn("btnDelCmdARetoucher", "Delete", this.btnDelCmdARetoucher_Click);
            this.btnAlbumPJP = Btn("btnAlbumPJP", "PJP", null);
            this.btnAlbumPJP.Enabled = false;
            this.btnDelCmdAlbumFusion = Btn("btnDelCmdAlbumFusion", "Delete", this.btnDelCmdAlbumFusion_Click);
            this.btnTirerCmdWait = Btn("btnTirerCmdWait", "Print", this.btnTirerCmdWait_Click);
            this.btnDelCmdWait = Btn("btnDelCmdWait", "Delete", this.btnDelCmdWait_Click);
            this.btnMailCmdTiree = Btn("btnMailCmdTiree", "Send mail", this.btnMailCmdTiree_Click);
            this.btnMailCmdTiree.Visible = false;
            this.comboCmdWaitFiltre = new ComboBox();
            this.comboCmdWaitFiltre.Name = "comboCmdWaitFiltre";
            this.comboCmdWaitFiltre.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboCmdWaitFiltre.SelectedValueChanged += new System.EventHandler(this.comboCmdWaitFiltre_SelectedValueChanged);

            this.grpCmdARetoucher = Group("grpCmdARetoucher", "Albums to retouch", new Rectangle(10, 60, 300, 300), this.dgvCmdARetoucher, this.btnDelCmdARetoucher, this.btnAlbumPJP);
            this.grpCmdRetouche = Group("grpCmdRetouche", "Albums retouched", new Rectangle(10, 370, 300, 300), this.dgvCmdRetoucheManu, this.btnDelCmdAlbumFusion);
            this.grpCmdATirer = Group("grpCmdATirer", "Orders to print", new Rectangle(320, 60, 330, 610), this.dgvCmdATirer);
            this.grpCmdWait = Group("grpCmdWait", "Waiting orders", new Rectangle(320, 60, 330, 300), this.dgvCmdWait, this.comboCmdWaitFiltre, this.btnTirerCmdWait, this.btnDelCmdWait);
            this.grpCmdTiree = Group("grpCmdTiree", "Printed orders", new Rectangle(700, 60, 290, 610), this.dgvCmdTiree, this.btnMailCmdTiree);

            this.btnModSttCmdATirer = Btn("btnModSttCmdATirer", ">", null);
            this.btnModSttCmdATirer.AutoSize = false;
            this.btnModSttCmdATirer.Bounds = new Rectangle(655, 340, 40, 30);
            this.btnModSttCmdATirer.Enabled = false;
            this.pictBtnTirerCmdWait = new PictureBox();
            this.pictBtnTirerCmdWait.Name = "pictBtnTirerCmdWait";
            this.pictBtnTirerCmdWait.Size = new Size(16, 16);
            this.pictBtnAlbumPJP = new PictureBox();
            this.pictBtnAlbumPJP.Name = "pictBtnAlbumPJP";
            this.pictBtnAlbumPJP.Size = new Size(16, 16);

            this.tbtnRefresh = new ToolStripButton("Refresh");
            this.tbtnRefresh.Name = "tbtnRefresh";
            this.tbtnRefresh.Click += new System.EventHandler(this.tbtnRefresh_Click);
            this.tlblActionInProgress = new ToolStripLabel();
            this.tlblActionInProgress.Name = "tlblActionInProgress";
            this.toolStrip = new ToolStrip(new ToolStripItem[] { this.tbtnRefresh, this.tlblActionInProgress });
            this.toolStrip.Name = "toolStrip";

            this.textBoxBarCode = new TextBox();
            this.textBoxBarCode.Name = "textBoxBarCode";
            this.textBoxBarCode.Bounds = new Rectangle(10, 30, 200, 20);
            this.comboBarCodeMode = new ComboBox();
            this.comboBarCodeMode.Name = "comboBarCodeMode";
            this.comboBarCodeMode.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBarCodeMode.Bounds = new Rectangle(220, 30, 160, 20);
            this.comboBarCodeMode.SelectedIndexChanged += new System.EventHandler(this.comboBarCodeMode_SelectedIndexChanged);
            this.tltTipsMaker = new ToolTip(this.components);

            this.timWatcher = new Timer(this.components);
            this.timWatcher.Tick += new System.EventHandler(this.timWatcher_Tick);
            this.timerBarCodeSearch = new Timer(this.components);
            this.timerBarCodeSearch.Interval = 300;
            this.timerBarCodeSearch.Tick += new System.EventHandler(this.timerBarCodeSearch_Tick);
            this.bgdWorker = new System.ComponentModel.BackgroundWorker();
            this.bgdWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgdWorker_DoWork);
            this.bgdWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgdWorker_RunWorkerCompleted);

            this.SuspendLayout();
            this.ClientSize = new Size(1000, 680);
            this.Controls.Add(this.grpCmdARetoucher);
            this.Controls.Add(this.grpCmdRetouche);
            this.Controls.Add(this.grpCmdWait);
            this.Controls.Add(this.grpCmdATirer);
            this.Controls.Add(this.grpCmdTiree);
            this.Controls.Add(this.btnModSttCmdATirer);
            this.Controls.Add(this.pictBtnTirerCmdWait);
            this.Controls.Add(this.pictBtnAlbumPJP);
            this.Controls.Add(this.textBoxBarCode);
            this.Controls.Add(this.comboBarCodeMode);
            this.Controls.Add(this.toolStrip);
            this.pictBtnTirerCmdWait.BringToFront();
            this.pictBtnAlbumPJP.BringToFront();
            this.KeyPreview = true;
            this.Name = "FrmMainOrdersManager";
            this.Text = "Order manager";
            this.KeyPress += new KeyPressEventHandler(this.FrmMainOrdersManager_KeyPress);
            this.Load += new System.EventHandler(this.FrmMainOrdersManager_Load);
            this.Resize += new System.EventHandler(delegate { winResize(); });
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DataGridView dgvCmdARetoucher;
        private DataGridView dgvCmdRetoucheManu;
        private DataGridView dgvCmdATirer;
        private DataGridView dgvCmdWait;
        private DataGridView dgvCmdTiree;
        private DataGridViewTextBoxColumn clmDateCmdATirer;
        private DataGridViewTextBoxColumn clmDateCmdWait;
        private DataGridViewTextBoxColumn clmDateCmdTiree;
        private GroupBox grpCmdARetoucher;
        private GroupBox grpCmdRetouche;
        private GroupBox grpCmdATirer;
        private GroupBox grpCmdWait;
        private GroupBox grpCmdTiree;
        private Button btnDelCmdARetoucher;
        private Button btnAlbumPJP;
        private Button btnDelCmdAlbumFusion;
        private Button btnTirerCmdWait;
        private Button btnDelCmdWait;
        private Button btnMailCmdTiree;
        private Button btnModSttCmdATirer;
        private PictureBox pictBtnTirerCmdWait;
        private PictureBox pictBtnAlbumPJP;
        private ComboBox comboCmdWaitFiltre;
        private ComboBox comboBarCodeMode;
        private TextBox textBoxBarCode;
        private ToolTip tltTipsMaker;
        private ToolStrip toolStrip;
        private ToolStripButton tbtnRefresh;
        private ToolStripLabel tlblActionInProgress;
        private Timer timWatcher;
        private Timer timerBarCodeSearch;
        private System.ComponentModel.BackgroundWorker bgdWorker;
    }
}
