using System.ComponentModel;
using System.Windows.Forms;

namespace NorroVel
{
    partial class FrmPrefetch
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmPrefetch));
            this.stsDescription = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabelDescription = new System.Windows.Forms.ToolStripStatusLabel();
            this.tbcParameter = new System.Windows.Forms.TabControl();
            this.tbpCompte = new System.Windows.Forms.TabPage();
            this.btnSaveCompte = new System.Windows.Forms.Button();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtLogin = new System.Windows.Forms.TextBox();
            this.lblLogin = new System.Windows.Forms.Label();
            this.tbpAdresse = new System.Windows.Forms.TabPage();
            this.txtEMail = new System.Windows.Forms.TextBox();
            this.txtNomPrenom = new System.Windows.Forms.TextBox();
            this.lblEMail = new System.Windows.Forms.Label();
            this.lblNomPrenom = new System.Windows.Forms.Label();
            this.txtCode = new System.Windows.Forms.TextBox();
            this.lblCode = new System.Windows.Forms.Label();
            this.txtAdrTelephone = new System.Windows.Forms.TextBox();
            this.lblAdrTelephone = new System.Windows.Forms.Label();
            this.txtAdrPays = new System.Windows.Forms.TextBox();
            this.lblAdrPays = new System.Windows.Forms.Label();
            this.txtAdrVille = new System.Windows.Forms.TextBox();
            this.txtAdrCP = new System.Windows.Forms.TextBox();
            this.lblAdrCPVille = new System.Windows.Forms.Label();
            this.txtAdrBP = new System.Windows.Forms.TextBox();
            this.lblAdrBP = new System.Windows.Forms.Label();
            this.txtAdrLig3 = new System.Windows.Forms.TextBox();
            this.lblAdrLig3 = new System.Windows.Forms.Label();
            this.txtAdrLig2 = new System.Windows.Forms.TextBox();
            this.lblAdrLig2 = new System.Windows.Forms.Label();
            this.txtAdrLig1 = new System.Windows.Forms.TextBox();
            this.lblAdrLig1 = new System.Windows.Forms.Label();
            this.txtAdrIdent = new System.Windows.Forms.TextBox();
            this.lblAdrIdentite = new System.Windows.Forms.Label();
            this.btnSaveAdresse = new System.Windows.Forms.Button();
            this.txtMagasin = new System.Windows.Forms.TextBox();
            this.lblMagasin = new System.Windows.Forms.Label();
            this.tbpServer = new System.Windows.Forms.TabPage();
            this.gpbSoftUpdateMode = new System.Windows.Forms.GroupBox();
            this.cbPBupdMode = new System.Windows.Forms.ComboBox();
            this.cbHTPupdMode = new System.Windows.Forms.ComboBox();
            this.lblPBupdMode = new System.Windows.Forms.Label();
            this.lblHPTupdMode = new System.Windows.Forms.Label();
            this.chkMagasinSecurise = new System.Windows.Forms.CheckBox();
            this.lblDomaine = new System.Windows.Forms.Label();
            this.txtNomPC = new System.Windows.Forms.TextBox();
            this.txtLoginWindows = new System.Windows.Forms.TextBox();
            this.lblLoginWindows = new System.Windows.Forms.Label();
            this.btnSaveServer = new System.Windows.Forms.Button();
            this.txtURL = new System.Windows.Forms.TextBox();
            this.lblURL = new System.Windows.Forms.Label();
            this.tbpProduction = new System.Windows.Forms.TabPage();
            this.gpbAlbums = new System.Windows.Forms.GroupBox();
            this.cbPrintPageOrderOnSheets = new System.Windows.Forms.CheckBox();
            this.buttonCreateOrCleanFolders = new System.Windows.Forms.Button();
            this.txtMargeSecu = new System.Windows.Forms.TextBox();
            this.lblPhotMargeSecu = new System.Windows.Forms.Label();
            this.btnSelectCheminCommandesAlbums = new System.Windows.Forms.Button();
            this.txtCheminCommandesAlbums = new System.Windows.Forms.TextBox();
            this.lblCheminCommandesAlbums = new System.Windows.Forms.Label();
            this.chkEZControler = new System.Windows.Forms.CheckBox();
            this.btnSelectCheminFusionAlbum = new System.Windows.Forms.Button();
            this.txtCheminFusionAlbum = new System.Windows.Forms.TextBox();
            this.lblCheminFusionAlbum = new System.Windows.Forms.Label();
            this.lblCheminCommandesAlbumsNonValidees = new System.Windows.Forms.Label();
            this.btnSelectCheminCommandesAlbumsNonValidees = new System.Windows.Forms.Button();
            this.txtCheminCommandesAlbumsNonValidees = new System.Windows.Forms.TextBox();
            this.btnSelectCheminEZControlerManuel = new System.Windows.Forms.Button();
            this.txtCheminEZControlerInput = new System.Windows.Forms.TextBox();
            this.lblCheminEZControlerInput = new System.Windows.Forms.Label();
            this.numCanalVisualisationImagesAlbums = new System.Windows.Forms.NumericUpDown();
            this.lblCanalVisualisationImagesAlbums = new System.Windows.Forms.Label();
            this.txtFeuillesDansUnCm = new System.Windows.Forms.TextBox();
            this.lblFeuillesDansUnCm = new System.Windows.Forms.Label();
            this.btnSelectCheminSortieEZControler = new System.Windows.Forms.Button();
            this.txtCheminSortieEZControler = new System.Windows.Forms.TextBox();
            this.lblCheminSortieEZControler = new System.Windows.Forms.Label();
            this.btnSelectCheminAPurgerEZControler = new System.Windows.Forms.Button();
            this.txtCheminAPurgerEZControler = new System.Windows.Forms.TextBox();
            this.lblCheminAPurgerEZControler = new System.Windows.Forms.Label();
            this.btnSaveProd = new System.Windows.Forms.Button();
            this.gpbRetourMagasin = new System.Windows.Forms.GroupBox();
            this.btnSelectCheminTemporaire = new System.Windows.Forms.Button();
            this.txtCheminTemporaire = new System.Windows.Forms.TextBox();
            this.lblCheminTemporaire = new System.Windows.Forms.Label();
            this.gpbRepProduction = new System.Windows.Forms.GroupBox();
            this.chkWaitingOrder = new System.Windows.Forms.CheckBox();
            this.lblNbJoursAvantPurge = new System.Windows.Forms.Label();
            this.btnSelectWaitingOrder = new System.Windows.Forms.Button();
            this.txtCheminWaitingOrder = new System.Windows.Forms.TextBox();
            this.numNbJoursAvantPurge = new System.Windows.Forms.NumericUpDown();
            this.lblNbDossiersMax = new System.Windows.Forms.Label();
            this.numNbDossiersMax = new System.Windows.Forms.NumericUpDown();
            this.btnSelectCheminCommandesTirees = new System.Windows.Forms.Button();
            this.txtCheminCommandesTirees = new System.Windows.Forms.TextBox();
            this.lblCheminCommandesTirees = new System.Windows.Forms.Label();
            this.lblCheminCommandes = new System.Windows.Forms.Label();
            this.txtCheminCommandes = new System.Windows.Forms.TextBox();
            this.numTpsAttenteSuppression = new System.Windows.Forms.NumericUpDown();
            this.btnSelectCheminArchives = new System.Windows.Forms.Button();
            this.numTpsAttenteLecture = new System.Windows.Forms.NumericUpDown();
            this.lblCheminArchives = new System.Windows.Forms.Label();
            this.lblTpsAttenteSuppression = new System.Windows.Forms.Label();
            this.btnSelectCheminCommandes = new System.Windows.Forms.Button();
            this.lblTpsAttenteLecture = new System.Windows.Forms.Label();
            this.txtCheminArchives = new System.Windows.Forms.TextBox();
            this.gpbDonneesTechniques = new System.Windows.Forms.GroupBox();
            this.chkOrderMergeOnly = new System.Windows.Forms.CheckBox();
            this.chkImpressionBordereauKioskExclude = new System.Windows.Forms.CheckBox();
            this.chkCommandeExpress = new System.Windows.Forms.CheckBox();
            this.chkImpressionImageCommande = new System.Windows.Forms.CheckBox();
            this.numResolution = new System.Windows.Forms.NumericUpDown();
            this.chkDemarrerServiceRapatriementCmds = new System.Windows.Forms.CheckBox();
            this.chkImpressionAutoBordereauCmd = new System.Windows.Forms.CheckBox();
            this.lblResolution = new System.Windows.Forms.Label();
            this.tbpBurn = new System.Windows.Forms.TabPage();
            this.ptbBandeau = new System.Windows.Forms.PictureBox();
            this.ptbCalibration = new System.Windows.Forms.PictureBox();
            this.btnSelectBandeau = new System.Windows.Forms.Button();
            this.btnSelectCalibration = new System.Windows.Forms.Button();
            this.btnSaveBurn = new System.Windows.Forms.Button();
            this.lblBandeau = new System.Windows.Forms.Label();
            this.lblCalibration = new System.Windows.Forms.Label();
            this.tbpOrderManager = new System.Windows.Forms.TabPage();
            this.btnSaveOrdersManager = new System.Windows.Forms.Button();
            this.tbpShop = new System.Windows.Forms.TabPage();
            this.btnSaveShop = new System.Windows.Forms.Button();
            this.tbpPayPal = new System.Windows.Forms.TabPage();
            this.gpbPaybox = new System.Windows.Forms.GroupBox();
            this.lblPayboxSite = new System.Windows.Forms.Label();
            this.txtPayboxSite = new System.Windows.Forms.TextBox();
            this.lblPayboxRang = new System.Windows.Forms.Label();
            this.btnTesterComptePaybox = new System.Windows.Forms.Button();
            this.lblPayboxId = new System.Windows.Forms.Label();
            this.txtPayboxId = new System.Windows.Forms.TextBox();
            this.txtPayboxRang = new System.Windows.Forms.TextBox();
            this.rdoPaiementPaybox = new System.Windows.Forms.RadioButton();
            this.btnSaveCB = new System.Windows.Forms.Button();
            this.gpbPayPal = new System.Windows.Forms.GroupBox();
            this.lblLoginPayPal = new System.Windows.Forms.Label();
            this.txtLoginPayPal = new System.Windows.Forms.TextBox();
            this.lblPasswordPayPal = new System.Windows.Forms.Label();
            this.btnTesterComptePayPal = new System.Windows.Forms.Button();
            this.lblSignaturePayPal = new System.Windows.Forms.Label();
            this.txtSignaturePayPal = new System.Windows.Forms.TextBox();
            this.txtPasswordPayPal = new System.Windows.Forms.TextBox();
            this.rdoPaiementVAD = new System.Windows.Forms.RadioButton();
            this.rdoPaiementPayPal = new System.Windows.Forms.RadioButton();
            this.tbpFrais = new System.Windows.Forms.TabPage();
            this.chkBurnOnKiosk = new System.Windows.Forms.CheckBox();
            this.txtPrixExpress = new System.Windows.Forms.TextBox();
            this.lblPrixExpress = new System.Windows.Forms.Label();
            this.chkRetourCmdPosteObligatoire = new System.Windows.Forms.CheckBox();
            this.txtPrixCd = new System.Windows.Forms.TextBox();
            this.txtPrixIndex = new System.Windows.Forms.TextBox();
            this.lblPrixCd = new System.Windows.Forms.Label();
            this.lblPrixIndex = new System.Windows.Forms.Label();
            this.gpbFraisPecCB = new System.Windows.Forms.GroupBox();
            this.txtPalierCommande = new System.Windows.Forms.TextBox();
            this.txtFraisPriseEnCharge = new System.Windows.Forms.TextBox();
            this.lblPalierCommande = new System.Windows.Forms.Label();
            this.lblFraisPriseEnCharge = new System.Windows.Forms.Label();
            this.chkFraisDePriseEnChargeCommandeEurosMagasin = new System.Windows.Forms.CheckBox();
            this.chkRetourCmdPoste = new System.Windows.Forms.CheckBox();
            this.txtFDPPacks = new System.Windows.Forms.TextBox();
            this.txtFDPEuros = new System.Windows.Forms.TextBox();
            this.lblFDPPacks = new System.Windows.Forms.Label();
            this.lblFDPEuros = new System.Windows.Forms.Label();
            this.btnSaveFrais = new System.Windows.Forms.Button();
            this.tbpMails = new System.Windows.Forms.TabPage();
            this.btnSaveMails = new System.Windows.Forms.Button();
            this.tbcMails = new System.Windows.Forms.TabControl();
            this.tbpMailOrderCreated = new System.Windows.Forms.TabPage();
            this.lblMailOrderCreatedBody = new System.Windows.Forms.Label();
            this.lblMailOrderCreatedSubject = new System.Windows.Forms.Label();
            this.txtMailOrderCreatedBody = new System.Windows.Forms.TextBox();
            this.txtMailOrderCreatedSubject = new System.Windows.Forms.TextBox();
            this.tbpMailOrderPrinted = new System.Windows.Forms.TabPage();
            this.lblMailOrderPrintedBody = new System.Windows.Forms.Label();
            this.lblMailOrderPrintedSubject = new System.Windows.Forms.Label();
            this.txtMailOrderPrintedBody = new System.Windows.Forms.TextBox();
            this.txtMailOrderPrintedSubject = new System.Windows.Forms.TextBox();
            this.cbMailOrderPrintedManualSend = new System.Windows.Forms.CheckBox();
            this.gbMailsMain = new System.Windows.Forms.GroupBox();
            this.cbMailOrderPrintedToSend = new System.Windows.Forms.CheckBox();
            this.cbMailOrderCreatedToSend = new System.Windows.Forms.CheckBox();
            this.tabPageCG = new System.Windows.Forms.TabPage();
            this.btnPriceListDel = new System.Windows.Forms.Button();
            this.btnPriceListBrowse = new System.Windows.Forms.Button();
            this.lnkLblPriceList = new System.Windows.Forms.LinkLabel();
            this.lblPriceList = new System.Windows.Forms.Label();
            this.btnCG = new System.Windows.Forms.Button();
            this.rtbCG = new System.Windows.Forms.RichTextBox();
            this.lblCG = new System.Windows.Forms.Label();
            this.tabPageConditionsVente = new System.Windows.Forms.TabPage();
            this.btnConditionsVente = new System.Windows.Forms.Button();
            this.rtbConditionsVente = new System.Windows.Forms.RichTextBox();
            this.lblConditionsVente = new System.Windows.Forms.Label();
            this.imageListOnglet = new System.Windows.Forms.ImageList(this.components);
            this.ofdImage = new System.Windows.Forms.OpenFileDialog();
            this.fbdRepertoire = new System.Windows.Forms.FolderBrowserDialog();
            this.ofdPriceList = new System.Windows.Forms.OpenFileDialog();
            this.chkFusionAuto = new System.Windows.Forms.CheckBox();
            this.stsDescription.SuspendLayout();
            this.tbcParameter.SuspendLayout();
            this.tbpCompte.SuspendLayout();
            this.tbpAdresse.SuspendLayout();
            this.tbpServer.SuspendLayout();
            this.gpbSoftUpdateMode.SuspendLayout();
            this.tbpProduction.SuspendLayout();
            this.gpbAlbums.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numCanalVisualisationImagesAlbums)).BeginInit();
            this.gpbRetourMagasin.SuspendLayout();
            this.gpbRepProduction.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numNbJoursAvantPurge)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numNbDossiersMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTpsAttenteSuppression)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTpsAttenteLecture)).BeginInit();
            this.gpbDonneesTechniques.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numResolution)).BeginInit();
            this.tbpBurn.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ptbBandeau)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbCalibration)).BeginInit();
            this.tbpOrderManager.SuspendLayout();
            this.tbpShop.SuspendLayout();
            this.tbpPayPal.SuspendLayout();
            this.gpbPaybox.SuspendLayout();
            this.gpbPayPal.SuspendLayout();
            this.tbpFrais.SuspendLayout();
            this.gpbFraisPecCB.SuspendLayout();
            this.tbpMails.SuspendLayout();
            this.tbcMails.SuspendLayout();
            this.tbpMailOrderCreated.SuspendLayout();
            this.tbpMailOrderPrinted.SuspendLayout();
            this.gbMailsMain.SuspendLayout();
            this.tabPageCG.SuspendLayout();
            this.tabPageConditionsVente.SuspendLayout();
            this.SuspendLayout();
            // 
            // stsDescription
            // 
            this.stsDescription.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelDescription});
            this.stsDescription.Location = new System.Drawing.Point(0, 766);
            this.stsDescription.Name = "stsDescription";
            this.stsDescription.Padding = new System.Windows.Forms.Padding(1, 0, 16, 0);
            this.stsDescription.Size = new System.Drawing.Size(895, 22);
            this.stsDescription.TabIndex = 0;
            this.stsDescription.Text = "statusStrip1";
            // 
            // toolStripStatusLabelDescription
            // 
            this.toolStripStatusLabelDescription.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripStatusLabelDescription.Name = "toolStripStatusLabelDescription";
            this.toolStripStatusLabelDescription.Size = new System.Drawing.Size(0, 17);
            // 
            // tbcParameter
            // 
            this.tbcParameter.Controls.Add(this.tbpCompte);
            this.tbcParameter.Controls.Add(this.tbpAdresse);
            this.tbcParameter.Controls.Add(this.tbpServer);
            this.tbcParameter.Controls.Add(this.tbpProduction);
            this.tbcParameter.Controls.Add(this.tbpBurn);
            this.tbcParameter.Controls.Add(this.tbpOrderManager);
            this.tbcParameter.Controls.Add(this.tbpShop);
            this.tbcParameter.Controls.Add(this.tbpPayPal);
            this.tbcParameter.Controls.Add(this.tbpFrais);
            this.tbcParameter.Controls.Add(this.tbpMails);
            this.tbcParameter.Controls.Add(this.tabPageCG);
            this.tbcParameter.Controls.Add(this.tabPageConditionsVente);
            this.tbcParameter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbcParameter.HotTrack = true;
            this.tbcParameter.ImageList = this.imageListOnglet;
            this.tbcParameter.Location = new System.Drawing.Point(0, 0);
            this.tbcParameter.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tbcParameter.Name = "tbcParameter";
            this.tbcParameter.SelectedIndex = 0;
            this.tbcParameter.Size = new System.Drawing.Size(895, 766);
            this.tbcParameter.TabIndex = 1;
            // 
            // tbpCompte
            // 
            this.tbpCompte.Controls.Add(this.btnSaveCompte);
            this.tbpCompte.Controls.Add(this.txtPassword);
            this.tbpCompte.Controls.Add(this.lblPassword);
            this.tbpCompte.Controls.Add(this.txtLogin);
            this.tbpCompte.Controls.Add(this.lblLogin);
            this.tbpCompte.ImageIndex = 0;
            this.tbpCompte.Location = new System.Drawing.Point(4, 39);
            this.tbpCompte.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tbpCompte.Name = "tbpCompte";
            this.tbpCompte.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tbpCompte.Size = new System.Drawing.Size(887, 700);
            this.tbpCompte.TabIndex = 0;
            this.tbpCompte.Text = "#Compte";
            this.tbpCompte.UseVisualStyleBackColor = true;
            // 
            // btnSaveCompte
            // 
            this.btnSaveCompte.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSaveCompte.Enabled = false;
            this.btnSaveCompte.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSaveCompte.Location = new System.Drawing.Point(800, 613);
            this.btnSaveCompte.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnSaveCompte.Name = "btnSaveCompte";
            this.btnSaveCompte.Size = new System.Drawing.Size(75, 23);
            this.btnSaveCompte.TabIndex = 4;
            this.btnSaveCompte.Text = "#Enregistrer";
            this.btnSaveCompte.UseVisualStyleBackColor = true;
            this.btnSaveCompte.Click += new System.EventHandler(this.btnSaveCompte_Click);
            // 
            // txtPassword
            // 
            this.txtPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPassword.Location = new System.Drawing.Point(225, 64);
            this.txtPassword.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtPassword.MaxLength = 50;
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new System.Drawing.Size(650, 23);
            this.txtPassword.TabIndex = 3;
            this.txtPassword.TextChanged += new System.EventHandler(this.txtPassword_TextChanged);
            this.txtPassword.Enter += new System.EventHandler(this.txtPassword_Enter);
            this.txtPassword.Leave += new System.EventHandler(this.txtLogin_Leave);
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPassword.Location = new System.Drawing.Point(8, 67);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(95, 18);
            this.lblPassword.TabIndex = 2;
            this.lblPassword.Text = "#Mot de passe";
            // 
            // txtLogin
            // 
            this.txtLogin.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLogin.Location = new System.Drawing.Point(225, 33);
            this.txtLogin.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtLogin.MaxLength = 50;
            this.txtLogin.Name = "txtLogin";
            this.txtLogin.Size = new System.Drawing.Size(650, 23);
            this.txtLogin.TabIndex = 2;
            this.txtLogin.TextChanged += new System.EventHandler(this.txtLogin_TextChanged);
            this.txtLogin.Enter += new System.EventHandler(this.txtLogin_Enter);
            this.txtLogin.Leave += new System.EventHandler(this.txtLogin_Leave);
            // 
            // lblLogin
            // 
            this.lblLogin.AutoSize = true;
            this.lblLogin.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLogin.Location = new System.Drawing.Point(8, 36);
            this.lblLogin.Name = "lblLogin";
            this.lblLogin.Size = new System.Drawing.Size(49, 18);
            this.lblLogin.TabIndex = 0;
            this.lblLogin.Text = "#Login";
            // 
            // tbpAdresse
            // 
            this.tbpAdresse.Controls.Add(this.txtEMail);
            this.tbpAdresse.Controls.Add(this.txtNomPrenom);
            this.tbpAdresse.Controls.Add(this.lblEMail);
            this.tbpAdresse.Controls.Add(this.lblNomPrenom);
            this.tbpAdresse.Controls.Add(this.txtCode);
            this.tbpAdresse.Controls.Add(this.lblCode);
            this.tbpAdresse.Controls.Add(this.txtAdrTelephone);
            this.tbpAdresse.Controls.Add(this.lblAdrTelephone);
            this.tbpAdresse.Controls.Add(this.txtAdrPays);
            this.tbpAdresse.Controls.Add(this.lblAdrPays);
            this.tbpAdresse.Controls.Add(this.txtAdrVille);
            this.tbpAdresse.Controls.Add(this.txtAdrCP);
            this.tbpAdresse.Controls.Add(this.lblAdrCPVille);
            this.tbpAdresse.Controls.Add(this.txtAdrBP);
            this.tbpAdresse.Controls.Add(this.lblAdrBP);
            this.tbpAdresse.Controls.Add(this.txtAdrLig3);
            this.tbpAdresse.Controls.Add(this.lblAdrLig3);
            this.tbpAdresse.Controls.Add(this.txtAdrLig2);
            this.tbpAdresse.Controls.Add(this.lblAdrLig2);
            this.tbpAdresse.Controls.Add(this.txtAdrLig1);
            this.tbpAdresse.Controls.Add(this.lblAdrLig1);
            this.tbpAdresse.Controls.Add(this.txtAdrIdent);
            this.tbpAdresse.Controls.Add(this.lblAdrIdentite);
            this.tbpAdresse.Controls.Add(this.btnSaveAdresse);
            this.tbpAdresse.Controls.Add(this.txtMagasin);
            this.tbpAdresse.Controls.Add(this.lblMagasin);
            this.tbpAdresse.ImageIndex = 6;
            this.tbpAdresse.Location = new System.Drawing.Point(4, 39);
            this.tbpAdresse.Name = "tbpAdresse";
            this.tbpAdresse.Padding = new System.Windows.Forms.Padding(3);
            this.tbpAdresse.Size = new System.Drawing.Size(887, 700);
            this.tbpAdresse.TabIndex = 6;
            this.tbpAdresse.Text = "#Adresse";
            this.tbpAdresse.UseVisualStyleBackColor = true;
            // 
            // txtEMail
            // 
            this.txtEMail.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtEMail.Location = new System.Drawing.Point(225, 79);
            this.txtEMail.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtEMail.MaxLength = 50;
            this.txtEMail.Name = "txtEMail";
            this.txtEMail.Size = new System.Drawing.Size(650, 23);
            this.txtEMail.TabIndex = 5;
            this.txtEMail.Enter += new System.EventHandler(this.txtEMail_Enter);
            this.txtEMail.Leave += new System.EventHandler(this.txtLogin_Leave);
            // 
            // txtNomPrenom
            // 
            this.txtNomPrenom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtNomPrenom.Location = new System.Drawing.Point(225, 48);
            this.txtNomPrenom.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtNomPrenom.MaxLength = 100;
            this.txtNomPrenom.Name = "txtNomPrenom";
            this.txtNomPrenom.Size = new System.Drawing.Size(650, 23);
            this.txtNomPrenom.TabIndex = 3;
            this.txtNomPrenom.Enter += new System.EventHandler(this.txtNomPrenom_Enter);
            this.txtNomPrenom.Leave += new System.EventHandler(this.txtLogin_Leave);
            // 
            // lblEMail
            // 
            this.lblEMail.AutoSize = true;
            this.lblEMail.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEMail.Location = new System.Drawing.Point(8, 82);
            this.lblEMail.Name = "lblEMail";
            this.lblEMail.Size = new System.Drawing.Size(49, 18);
            this.lblEMail.TabIndex = 4;
            this.lblEMail.Text = "#Email";
            // 
            // lblNomPrenom
            // 
            this.lblNomPrenom.AutoSize = true;
            this.lblNomPrenom.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNomPrenom.Location = new System.Drawing.Point(8, 51);
            this.lblNomPrenom.Name = "lblNomPrenom";
            this.lblNomPrenom.Size = new System.Drawing.Size(94, 18);
            this.lblNomPrenom.TabIndex = 2;
            this.lblNomPrenom.Text = "#Nom Prénom";
            // 
            // txtCode
            // 
            this.txtCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCode.Location = new System.Drawing.Point(225, 17);
            this.txtCode.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtCode.Name = "txtCode";
            this.txtCode.ReadOnly = true;
            this.txtCode.Size = new System.Drawing.Size(650, 23);
            this.txtCode.TabIndex = 1;
            this.txtCode.Enter += new System.EventHandler(this.txtCode_Enter);
            this.txtCode.Leave += new System.EventHandler(this.txtLogin_Leave);
            // 
            // lblCode
            // 
            this.lblCode.AutoSize = true;
            this.lblCode.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCode.Location = new System.Drawing.Point(8, 20);
            this.lblCode.Name = "lblCode";
            this.lblCode.Size = new System.Drawing.Size(46, 18);
            this.lblCode.TabIndex = 0;
            this.lblCode.Text = "#Code";
            // 
            // txtAdrTelephone
            // 
            this.txtAdrTelephone.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAdrTelephone.Location = new System.Drawing.Point(225, 150);
            this.txtAdrTelephone.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtAdrTelephone.MaxLength = 20;
            this.txtAdrTelephone.Name = "txtAdrTelephone";
            this.txtAdrTelephone.Size = new System.Drawing.Size(650, 23);
            this.txtAdrTelephone.TabIndex = 9;
            this.txtAdrTelephone.Enter += new System.EventHandler(this.txtAdrTelephone_Enter);
            this.txtAdrTelephone.Leave += new System.EventHandler(this.txtLogin_Leave);
            // 
            // lblAdrTelephone
            // 
            this.lblAdrTelephone.AutoSize = true;
            this.lblAdrTelephone.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAdrTelephone.Location = new System.Drawing.Point(8, 153);
            this.lblAdrTelephone.Name = "lblAdrTelephone";
            this.lblAdrTelephone.Size = new System.Drawing.Size(80, 18);
            this.lblAdrTelephone.TabIndex = 8;
            this.lblAdrTelephone.Text = "#Téléphone";
            // 
            // txtAdrPays
            // 
            this.txtAdrPays.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAdrPays.Location = new System.Drawing.Point(225, 369);
            this.txtAdrPays.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtAdrPays.MaxLength = 38;
            this.txtAdrPays.Name = "txtAdrPays";
            this.txtAdrPays.Size = new System.Drawing.Size(650, 23);
            this.txtAdrPays.TabIndex = 24;
            this.txtAdrPays.Enter += new System.EventHandler(this.txtAdrPays_Enter);
            this.txtAdrPays.Leave += new System.EventHandler(this.txtLogin_Leave);
            // 
            // lblAdrPays
            // 
            this.lblAdrPays.AutoSize = true;
            this.lblAdrPays.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAdrPays.Location = new System.Drawing.Point(8, 372);
            this.lblAdrPays.Name = "lblAdrPays";
            this.lblAdrPays.Size = new System.Drawing.Size(44, 18);
            this.lblAdrPays.TabIndex = 23;
            this.lblAdrPays.Text = "#Pays";
            // 
            // txtAdrVille
            // 
            this.txtAdrVille.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAdrVille.Location = new System.Drawing.Point(375, 338);
            this.txtAdrVille.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtAdrVille.MaxLength = 32;
            this.txtAdrVille.Name = "txtAdrVille";
            this.txtAdrVille.Size = new System.Drawing.Size(500, 23);
            this.txtAdrVille.TabIndex = 22;
            this.txtAdrVille.Enter += new System.EventHandler(this.txtAdrVille_Enter);
            this.txtAdrVille.Leave += new System.EventHandler(this.txtLogin_Leave);
            // 
            // txtAdrCP
            // 
            this.txtAdrCP.Location = new System.Drawing.Point(225, 338);
            this.txtAdrCP.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtAdrCP.MaxLength = 20;
            this.txtAdrCP.Name = "txtAdrCP";
            this.txtAdrCP.Size = new System.Drawing.Size(144, 23);
            this.txtAdrCP.TabIndex = 21;
            this.txtAdrCP.Enter += new System.EventHandler(this.txtAdrCP_Enter);
            this.txtAdrCP.Leave += new System.EventHandler(this.txtLogin_Leave);
            // 
            // lblAdrCPVille
            // 
            this.lblAdrCPVille.AutoSize = true;
            this.lblAdrCPVille.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAdrCPVille.Location = new System.Drawing.Point(8, 341);
            this.lblAdrCPVille.Name = "lblAdrCPVille";
            this.lblAdrCPVille.Size = new System.Drawing.Size(127, 18);
            this.lblAdrCPVille.TabIndex = 20;
            this.lblAdrCPVille.Text = "#Code postal - Ville";
            // 
            // txtAdrBP
            // 
            this.txtAdrBP.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAdrBP.Location = new System.Drawing.Point(225, 307);
            this.txtAdrBP.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtAdrBP.MaxLength = 38;
            this.txtAdrBP.Name = "txtAdrBP";
            this.txtAdrBP.Size = new System.Drawing.Size(650, 23);
            this.txtAdrBP.TabIndex = 19;
            this.txtAdrBP.Enter += new System.EventHandler(this.txtAdrBP_Enter);
            this.txtAdrBP.Leave += new System.EventHandler(this.txtLogin_Leave);
            // 
            // lblAdrBP
            // 
            this.lblAdrBP.AutoSize = true;
            this.lblAdrBP.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAdrBP.Location = new System.Drawing.Point(8, 310);
            this.lblAdrBP.Name = "lblAdrBP";
            this.lblAdrBP.Size = new System.Drawing.Size(32, 18);
            this.lblAdrBP.TabIndex = 18;
            this.lblAdrBP.Text = "#BP";
            // 
            // txtAdrLig3
            // 
            this.txtAdrLig3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAdrLig3.Location = new System.Drawing.Point(225, 276);
            this.txtAdrLig3.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtAdrLig3.MaxLength = 38;
            this.txtAdrLig3.Name = "txtAdrLig3";
            this.txtAdrLig3.Size = new System.Drawing.Size(650, 23);
            this.txtAdrLig3.TabIndex = 17;
            this.txtAdrLig3.Enter += new System.EventHandler(this.txtAdrLig3_Enter);
            this.txtAdrLig3.Leave += new System.EventHandler(this.txtLogin_Leave);
            // 
            // lblAdrLig3
            // 
            this.lblAdrLig3.AutoSize = true;
            this.lblAdrLig3.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAdrLig3.Location = new System.Drawing.Point(8, 279);
            this.lblAdrLig3.Name = "lblAdrLig3";
            this.lblAdrLig3.Size = new System.Drawing.Size(97, 18);
            this.lblAdrLig3.TabIndex = 16;
            this.lblAdrLig3.Text = "#Ligne 3 - Rue";
            // 
            // txtAdrLig2
            // 
            this.txtAdrLig2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAdrLig2.Location = new System.Drawing.Point(225, 245);
            this.txtAdrLig2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtAdrLig2.MaxLength = 38;
            this.txtAdrLig2.Name = "txtAdrLig2";
            this.txtAdrLig2.Size = new System.Drawing.Size(650, 23);
            this.txtAdrLig2.TabIndex = 15;
            this.txtAdrLig2.Enter += new System.EventHandler(this.txtAdrLig2_Enter);
            this.txtAdrLig2.Leave += new System.EventHandler(this.txtLogin_Leave);
            // 
            // lblAdrLig2
            // 
            this.lblAdrLig2.AutoSize = true;
            this.lblAdrLig2.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAdrLig2.Location = new System.Drawing.Point(8, 248);
            this.lblAdrLig2.Name = "lblAdrLig2";
            this.lblAdrLig2.Size = new System.Drawing.Size(162, 18);
            this.lblAdrLig2.TabIndex = 14;
            this.lblAdrLig2.Text = "#Ligne 2 - Complement 2";
            // 
            // txtAdrLig1
            // 
            this.txtAdrLig1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAdrLig1.Location = new System.Drawing.Point(225, 214);
            this.txtAdrLig1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtAdrLig1.MaxLength = 38;
            this.txtAdrLig1.Name = "txtAdrLig1";
            this.txtAdrLig1.Size = new System.Drawing.Size(650, 23);
            this.txtAdrLig1.TabIndex = 13;
            this.txtAdrLig1.Enter += new System.EventHandler(this.txtAdrLig1_Enter);
            this.txtAdrLig1.Leave += new System.EventHandler(this.txtLogin_Leave);
            // 
            // lblAdrLig1
            // 
            this.lblAdrLig1.AutoSize = true;
            this.lblAdrLig1.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAdrLig1.Location = new System.Drawing.Point(8, 217);
            this.lblAdrLig1.Name = "lblAdrLig1";
            this.lblAdrLig1.Size = new System.Drawing.Size(162, 18);
            this.lblAdrLig1.TabIndex = 12;
            this.lblAdrLig1.Text = "#Ligne 1 - Complement 1";
            // 
            // txtAdrIdent
            // 
            this.txtAdrIdent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAdrIdent.Location = new System.Drawing.Point(225, 183);
            this.txtAdrIdent.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtAdrIdent.MaxLength = 38;
            this.txtAdrIdent.Name = "txtAdrIdent";
            this.txtAdrIdent.Size = new System.Drawing.Size(650, 23);
            this.txtAdrIdent.TabIndex = 11;
            this.txtAdrIdent.Enter += new System.EventHandler(this.txtAdrIdent_Enter);
            this.txtAdrIdent.Leave += new System.EventHandler(this.txtLogin_Leave);
            // 
            // lblAdrIdentite
            // 
            this.lblAdrIdentite.AutoSize = true;
            this.lblAdrIdentite.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAdrIdentite.Location = new System.Drawing.Point(8, 186);
            this.lblAdrIdentite.Name = "lblAdrIdentite";
            this.lblAdrIdentite.Size = new System.Drawing.Size(94, 18);
            this.lblAdrIdentite.TabIndex = 10;
            this.lblAdrIdentite.Text = "#Nom Prénom";
            // 
            // btnSaveAdresse
            // 
            this.btnSaveAdresse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSaveAdresse.Enabled = false;
            this.btnSaveAdresse.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSaveAdresse.Location = new System.Drawing.Point(800, 613);
            this.btnSaveAdresse.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnSaveAdresse.Name = "btnSaveAdresse";
            this.btnSaveAdresse.Size = new System.Drawing.Size(75, 23);
            this.btnSaveAdresse.TabIndex = 25;
            this.btnSaveAdresse.Text = "#Enregistrer";
            this.btnSaveAdresse.UseVisualStyleBackColor = true;
            this.btnSaveAdresse.Click += new System.EventHandler(this.btnSaveAdresse_Click);
            // 
            // txtMagasin
            // 
            this.txtMagasin.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMagasin.Location = new System.Drawing.Point(225, 119);
            this.txtMagasin.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtMagasin.MaxLength = 30;
            this.txtMagasin.Name = "txtMagasin";
            this.txtMagasin.Size = new System.Drawing.Size(650, 23);
            this.txtMagasin.TabIndex = 7;
            this.txtMagasin.TextChanged += new System.EventHandler(this.txtMagasin_TextChanged);
            this.txtMagasin.Enter += new System.EventHandler(this.txtMagasin_Enter);
            this.txtMagasin.Leave += new System.EventHandler(this.txtLogin_Leave);
            // 
            // lblMagasin
            // 
            this.lblMagasin.AutoSize = true;
            this.lblMagasin.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMagasin.Location = new System.Drawing.Point(8, 122);
            this.lblMagasin.Name = "lblMagasin";
            this.lblMagasin.Size = new System.Drawing.Size(117, 18);
            this.lblMagasin.TabIndex = 6;
            this.lblMagasin.Text = "#Nom du magasin";
            // 
            // tbpServer
            // 
            this.tbpServer.Controls.Add(this.gpbSoftUpdateMode);
            this.tbpServer.Controls.Add(this.chkMagasinSecurise);
            this.tbpServer.Controls.Add(this.lblDomaine);
            this.tbpServer.Controls.Add(this.txtNomPC);
            this.tbpServer.Controls.Add(this.txtLoginWindows);
            this.tbpServer.Controls.Add(this.lblLoginWindows);
            this.tbpServer.Controls.Add(this.btnSaveServer);
            this.tbpServer.Controls.Add(this.txtURL);
            this.tbpServer.Controls.Add(this.lblURL);
            this.tbpServer.ImageIndex = 1;
            this.tbpServer.Location = new System.Drawing.Point(4, 39);
            this.tbpServer.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tbpServer.Name = "tbpServer";
            this.tbpServer.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tbpServer.Size = new System.Drawing.Size(887, 700);
            this.tbpServer.TabIndex = 1;
            this.tbpServer.Text = "#Serveur";
            this.tbpServer.UseVisualStyleBackColor = true;
            // 
            // gpbSoftUpdateMode
            // 
            this.gpbSoftUpdateMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.gpbSoftUpdateMode.Controls.Add(this.cbPBupdMode);
            this.gpbSoftUpdateMode.Controls.Add(this.cbHTPupdMode);
            this.gpbSoftUpdateMode.Controls.Add(this.lblPBupdMode);
            this.gpbSoftUpdateMode.Controls.Add(this.lblHPTupdMode);
            this.gpbSoftUpdateMode.Location = new System.Drawing.Point(24, 238);
            this.gpbSoftUpdateMode.Name = "gpbSoftUpdateMode";
            this.gpbSoftUpdateMode.Size = new System.Drawing.Size(850, 153);
            this.gpbSoftUpdateMode.TabIndex = 8;
            this.gpbSoftUpdateMode.TabStop = false;
            this.gpbSoftUpdateMode.Text = "#Préférences concernant les mises à jour logiciel :";
            // 
            // cbPBupdMode
            // 
            this.cbPBupdMode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbPBupdMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPBupdMode.FormattingEnabled = true;
            this.cbPBupdMode.Location = new System.Drawing.Point(345, 92);
            this.cbPBupdMode.Name = "cbPBupdMode";
            this.cbPBupdMode.Size = new System.Drawing.Size(478, 26);
            this.cbPBupdMode.TabIndex = 12;
            this.cbPBupdMode.SelectedIndexChanged += new System.EventHandler(this.cbPBupdMode_SelectedIndexChanged);
            this.cbPBupdMode.Enter += new System.EventHandler(this.txtLogin_Leave);
            this.cbPBupdMode.Leave += new System.EventHandler(this.txtLogin_Leave);
            // 
            // cbHTPupdMode
            // 
            this.cbHTPupdMode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbHTPupdMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbHTPupdMode.FormattingEnabled = true;
            this.cbHTPupdMode.Location = new System.Drawing.Point(345, 46);
            this.cbHTPupdMode.Name = "cbHTPupdMode";
            this.cbHTPupdMode.Size = new System.Drawing.Size(478, 26);
            this.cbHTPupdMode.TabIndex = 11;
            this.cbHTPupdMode.SelectedIndexChanged += new System.EventHandler(this.cbHTPupdMode_SelectedIndexChanged);
            this.cbHTPupdMode.Enter += new System.EventHandler(this.txtLogin_Leave);
            this.cbHTPupdMode.Leave += new System.EventHandler(this.txtLogin_Leave);
            // 
            // lblPBupdMode
            // 
            this.lblPBupdMode.AutoSize = true;
            this.lblPBupdMode.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPBupdMode.Location = new System.Drawing.Point(17, 95);
            this.lblPBupdMode.Name = "lblPBupdMode";
            this.lblPBupdMode.Size = new System.Drawing.Size(258, 18);
            this.lblPBupdMode.TabIndex = 10;
            this.lblPBupdMode.Text = "#Mode de mise à jour pour Photo && Book";
            // 
            // lblHPTupdMode
            // 
            this.lblHPTupdMode.AutoSize = true;
            this.lblHPTupdMode.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHPTupdMode.Location = new System.Drawing.Point(17, 49);
            this.lblHPTupdMode.Name = "lblHPTupdMode";
            this.lblHPTupdMode.Size = new System.Drawing.Size(221, 18);
            this.lblHPTupdMode.TabIndex = 9;
            this.lblHPTupdMode.Text = "#Mode de mise à jour pour NorroVel";
            // 
            // chkMagasinSecurise
            // 
            this.chkMagasinSecurise.AutoSize = true;
            this.chkMagasinSecurise.Location = new System.Drawing.Point(225, 90);
            this.chkMagasinSecurise.Name = "chkMagasinSecurise";
            this.chkMagasinSecurise.Size = new System.Drawing.Size(134, 22);
            this.chkMagasinSecurise.TabIndex = 2;
            this.chkMagasinSecurise.Text = "#Magasin sécurisé";
            this.chkMagasinSecurise.UseVisualStyleBackColor = true;
            this.chkMagasinSecurise.Enter += new System.EventHandler(this.chkMagasinSecurise_Enter);
            this.chkMagasinSecurise.Leave += new System.EventHandler(this.txtLogin_Leave);
            // 
            // lblDomaine
            // 
            this.lblDomaine.AutoSize = true;
            this.lblDomaine.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDomaine.Location = new System.Drawing.Point(8, 165);
            this.lblDomaine.Name = "lblDomaine";
            this.lblDomaine.Size = new System.Drawing.Size(113, 18);
            this.lblDomaine.TabIndex = 5;
            this.lblDomaine.Text = "#Nom ordinateur";
            this.lblDomaine.Visible = false;
            // 
            // txtNomPC
            // 
            this.txtNomPC.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtNomPC.Location = new System.Drawing.Point(225, 162);
            this.txtNomPC.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtNomPC.MaxLength = 100;
            this.txtNomPC.Name = "txtNomPC";
            this.txtNomPC.Size = new System.Drawing.Size(650, 23);
            this.txtNomPC.TabIndex = 6;
            this.txtNomPC.Visible = false;
            this.txtNomPC.TextChanged += new System.EventHandler(this.txtNomPC_TextChanged);
            this.txtNomPC.Enter += new System.EventHandler(this.txtNomPC_Enter);
            this.txtNomPC.Leave += new System.EventHandler(this.txtLogin_Leave);
            // 
            // txtLoginWindows
            // 
            this.txtLoginWindows.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLoginWindows.Location = new System.Drawing.Point(225, 131);
            this.txtLoginWindows.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtLoginWindows.MaxLength = 100;
            this.txtLoginWindows.Name = "txtLoginWindows";
            this.txtLoginWindows.Size = new System.Drawing.Size(650, 23);
            this.txtLoginWindows.TabIndex = 4;
            this.txtLoginWindows.Visible = false;
            this.txtLoginWindows.TextChanged += new System.EventHandler(this.txtLoginWindows_TextChanged);
            this.txtLoginWindows.Enter += new System.EventHandler(this.txtLoginWindows_Enter);
            this.txtLoginWindows.Leave += new System.EventHandler(this.txtLogin_Leave);
            // 
            // lblLoginWindows
            // 
            this.lblLoginWindows.AutoSize = true;
            this.lblLoginWindows.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLoginWindows.Location = new System.Drawing.Point(7, 134);
            this.lblLoginWindows.Name = "lblLoginWindows";
            this.lblLoginWindows.Size = new System.Drawing.Size(108, 18);
            this.lblLoginWindows.TabIndex = 3;
            this.lblLoginWindows.Text = "#Login Windows";
            this.lblLoginWindows.Visible = false;
            // 
            // btnSaveServer
            // 
            this.btnSaveServer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSaveServer.Enabled = false;
            this.btnSaveServer.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSaveServer.Location = new System.Drawing.Point(800, 613);
            this.btnSaveServer.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnSaveServer.Name = "btnSaveServer";
            this.btnSaveServer.Size = new System.Drawing.Size(75, 23);
            this.btnSaveServer.TabIndex = 7;
            this.btnSaveServer.Text = "#Enregistrer";
            this.btnSaveServer.UseVisualStyleBackColor = true;
            this.btnSaveServer.Click += new System.EventHandler(this.btnSaveServer_Click);
            // 
            // txtURL
            // 
            this.txtURL.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtURL.Location = new System.Drawing.Point(225, 60);
            this.txtURL.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtURL.MaxLength = 1000;
            this.txtURL.Name = "txtURL";
            this.txtURL.Size = new System.Drawing.Size(650, 23);
            this.txtURL.TabIndex = 1;
            this.txtURL.TextChanged += new System.EventHandler(this.txtURL_TextChanged);
            this.txtURL.Enter += new System.EventHandler(this.txtURL_Enter);
            this.txtURL.Leave += new System.EventHandler(this.txtLogin_Leave);
            // 
            // lblURL
            // 
            this.lblURL.AutoSize = true;
            this.lblURL.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblURL.Location = new System.Drawing.Point(8, 63);
            this.lblURL.Name = "lblURL";
            this.lblURL.Size = new System.Drawing.Size(190, 18);
            this.lblURL.TabIndex = 0;
            this.lblURL.Text = "#URL du service photographe";
            // 
            // tbpProduction
            // 
            this.tbpProduction.Controls.Add(this.gpbAlbums);
            this.tbpProduction.Controls.Add(this.btnSaveProd);
            this.tbpProduction.Controls.Add(this.gpbRetourMagasin);
            this.tbpProduction.Controls.Add(this.gpbRepProduction);
            this.tbpProduction.Controls.Add(this.gpbDonneesTechniques);
            this.tbpProduction.ImageIndex = 7;
            this.tbpProduction.Location = new System.Drawing.Point(4, 39);
            this.tbpProduction.Name = "tbpProduction";
            this.tbpProduction.Padding = new System.Windows.Forms.Padding(3);
            this.tbpProduction.Size = new System.Drawing.Size(887, 723);
            this.tbpProduction.TabIndex = 7;
            this.tbpProduction.Text = "#Production";
            this.tbpProduction.UseVisualStyleBackColor = true;
            // 
            // gpbAlbums
            // 
            this.gpbAlbums.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gpbAlbums.Controls.Add(this.chkFusionAuto);
            this.gpbAlbums.Controls.Add(this.cbPrintPageOrderOnSheets);
            this.gpbAlbums.Controls.Add(this.buttonCreateOrCleanFolders);
            this.gpbAlbums.Controls.Add(this.txtMargeSecu);
            this.gpbAlbums.Controls.Add(this.lblPhotMargeSecu);
            this.gpbAlbums.Controls.Add(this.btnSelectCheminCommandesAlbums);
            this.gpbAlbums.Controls.Add(this.txtCheminCommandesAlbums);
            this.gpbAlbums.Controls.Add(this.lblCheminCommandesAlbums);
            this.gpbAlbums.Controls.Add(this.chkEZControler);
            this.gpbAlbums.Controls.Add(this.btnSelectCheminFusionAlbum);
            this.gpbAlbums.Controls.Add(this.txtCheminFusionAlbum);
            this.gpbAlbums.Controls.Add(this.lblCheminFusionAlbum);
            this.gpbAlbums.Controls.Add(this.lblCheminCommandesAlbumsNonValidees);
            this.gpbAlbums.Controls.Add(this.btnSelectCheminCommandesAlbumsNonValidees);
            this.gpbAlbums.Controls.Add(this.txtCheminCommandesAlbumsNonValidees);
            this.gpbAlbums.Controls.Add(this.btnSelectCheminEZControlerManuel);
            this.gpbAlbums.Controls.Add(this.txtCheminEZControlerInput);
            this.gpbAlbums.Controls.Add(this.lblCheminEZControlerInput);
            this.gpbAlbums.Controls.Add(this.numCanalVisualisationImagesAlbums);
            this.gpbAlbums.Controls.Add(this.lblCanalVisualisationImagesAlbums);
            this.gpbAlbums.Controls.Add(this.txtFeuillesDansUnCm);
            this.gpbAlbums.Controls.Add(this.lblFeuillesDansUnCm);
            this.gpbAlbums.Controls.Add(this.btnSelectCheminSortieEZControler);
            this.gpbAlbums.Controls.Add(this.txtCheminSortieEZControler);
            this.gpbAlbums.Controls.Add(this.lblCheminSortieEZControler);
            this.gpbAlbums.Controls.Add(this.btnSelectCheminAPurgerEZControler);
            this.gpbAlbums.Controls.Add(this.txtCheminAPurgerEZControler);
            this.gpbAlbums.Controls.Add(this.lblCheminAPurgerEZControler);
            this.gpbAlbums.Location = new System.Drawing.Point(6, 376);
            this.gpbAlbums.Name = "gpbAlbums";
            this.gpbAlbums.Size = new System.Drawing.Size(873, 312);
            this.gpbAlbums.TabIndex = 0;
            this.gpbAlbums.TabStop = false;
            this.gpbAlbums.Text = "#Albums";
            // 
            // cbPrintPageOrderOnSheets
            // 
            this.cbPrintPageOrderOnSheets.AutoSize = true;
            this.cbPrintPageOrderOnSheets.Location = new System.Drawing.Point(315, 285);
            this.cbPrintPageOrderOnSheets.Name = "cbPrintPageOrderOnSheets";
            this.cbPrintPageOrderOnSheets.Size = new System.Drawing.Size(218, 22);
            this.cbPrintPageOrderOnSheets.TabIndex = 29;
            this.cbPrintPageOrderOnSheets.Text = "#Imprimer les numéros de pages";
            this.cbPrintPageOrderOnSheets.UseVisualStyleBackColor = true;
            this.cbPrintPageOrderOnSheets.Enter += new System.EventHandler(this.cbPrintPageOrderOnSheets_Enter);
            this.cbPrintPageOrderOnSheets.Leave += new System.EventHandler(this.txtLogin_Leave);
            // 
            // buttonCreateOrCleanFolders
            // 
            this.buttonCreateOrCleanFolders.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCreateOrCleanFolders.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCreateOrCleanFolders.Location = new System.Drawing.Point(633, 256);
            this.buttonCreateOrCleanFolders.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.buttonCreateOrCleanFolders.Name = "buttonCreateOrCleanFolders";
            this.buttonCreateOrCleanFolders.Size = new System.Drawing.Size(234, 50);
            this.buttonCreateOrCleanFolders.TabIndex = 30;
            this.buttonCreateOrCleanFolders.Text = "#Créer ou nettoyer l\'arboscence des dossiers";
            this.buttonCreateOrCleanFolders.UseVisualStyleBackColor = true;
            this.buttonCreateOrCleanFolders.Click += new System.EventHandler(this.buttonCreateOrCleanFolders_Click);
            // 
            // txtMargeSecu
            // 
            this.txtMargeSecu.AcceptsReturn = true;
            this.txtMargeSecu.Location = new System.Drawing.Point(251, 283);
            this.txtMargeSecu.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtMargeSecu.MaxLength = 6;
            this.txtMargeSecu.Name = "txtMargeSecu";
            this.txtMargeSecu.Size = new System.Drawing.Size(58, 23);
            this.txtMargeSecu.TabIndex = 27;
            this.txtMargeSecu.TextChanged += new System.EventHandler(this.txtMargeSecu_TextChanged);
            this.txtMargeSecu.Enter += new System.EventHandler(this.txtMargeSecu_Enter);
            this.txtMargeSecu.Leave += new System.EventHandler(this.txtLogin_Leave);
            // 
            // lblPhotMargeSecu
            // 
            this.lblPhotMargeSecu.AutoSize = true;
            this.lblPhotMargeSecu.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPhotMargeSecu.Location = new System.Drawing.Point(6, 286);
            this.lblPhotMargeSecu.Name = "lblPhotMargeSecu";
            this.lblPhotMargeSecu.Size = new System.Drawing.Size(126, 18);
            this.lblPhotMargeSecu.TabIndex = 26;
            this.lblPhotMargeSecu.Text = "#Marge de sécurité";
            // 
            // btnSelectCheminCommandesAlbums
            // 
            this.btnSelectCheminCommandesAlbums.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectCheminCommandesAlbums.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSelectCheminCommandesAlbums.Location = new System.Drawing.Point(746, 225);
            this.btnSelectCheminCommandesAlbums.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnSelectCheminCommandesAlbums.Name = "btnSelectCheminCommandesAlbums";
            this.btnSelectCheminCommandesAlbums.Size = new System.Drawing.Size(121, 23);
            this.btnSelectCheminCommandesAlbums.TabIndex = 25;
            this.btnSelectCheminCommandesAlbums.Text = "#Sélectionner";
            this.btnSelectCheminCommandesAlbums.UseVisualStyleBackColor = true;
            this.btnSelectCheminCommandesAlbums.Click += new System.EventHandler(this.btnSelectCheminCommandesAlbums_Click);
            // 
            // txtCheminCommandesAlbums
            // 
            this.txtCheminCommandesAlbums.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCheminCommandesAlbums.Location = new System.Drawing.Point(251, 225);
            this.txtCheminCommandesAlbums.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtCheminCommandesAlbums.Name = "txtCheminCommandesAlbums";
            this.txtCheminCommandesAlbums.Size = new System.Drawing.Size(489, 23);
            this.txtCheminCommandesAlbums.TabIndex = 24;
            this.txtCheminCommandesAlbums.TextChanged += new System.EventHandler(this.txtCheminCommandesAlbums_TextChanged);
            this.txtCheminCommandesAlbums.Enter += new System.EventHandler(this.txtCheminCommandesAlbums_Enter);
            this.txtCheminCommandesAlbums.Leave += new System.EventHandler(this.txtLogin_Leave);
            // 
            // lblCheminCommandesAlbums
            // 
            this.lblCheminCommandesAlbums.AutoSize = true;
            this.lblCheminCommandesAlbums.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCheminCommandesAlbums.Location = new System.Drawing.Point(6, 228);
            this.lblCheminCommandesAlbums.Name = "lblCheminCommandesAlbums";
            this.lblCheminCommandesAlbums.Size = new System.Drawing.Size(211, 18);
            this.lblCheminCommandesAlbums.TabIndex = 23;
            this.lblCheminCommandesAlbums.Text = "#Chemin des commandes albums";
            // 
            // chkEZControler
            // 
            this.chkEZControler.AutoSize = true;
            this.chkEZControler.Location = new System.Drawing.Point(315, 77);
            this.chkEZControler.Name = "chkEZControler";
            this.chkEZControler.Size = new System.Drawing.Size(257, 22);
            this.chkEZControler.TabIndex = 22;
            this.chkEZControler.Text = "#EZ Controler (correction automatique)";
            this.chkEZControler.UseVisualStyleBackColor = true;
            this.chkEZControler.CheckedChanged += new System.EventHandler(this.chkEZControler_CheckedChanged);
            this.chkEZControler.Enter += new System.EventHandler(this.chkEZControler_Enter);
            this.chkEZControler.Leave += new System.EventHandler(this.txtLogin_Leave);
            // 
            // btnSelectCheminFusionAlbum
            // 
            this.btnSelectCheminFusionAlbum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectCheminFusionAlbum.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSelectCheminFusionAlbum.Location = new System.Drawing.Point(746, 197);
            this.btnSelectCheminFusionAlbum.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnSelectCheminFusionAlbum.Name = "btnSelectCheminFusionAlbum";
            this.btnSelectCheminFusionAlbum.Size = new System.Drawing.Size(121, 23);
            this.btnSelectCheminFusionAlbum.TabIndex = 19;
            this.btnSelectCheminFusionAlbum.Text = "#Sélectionner";
            this.btnSelectCheminFusionAlbum.UseVisualStyleBackColor = true;
            this.btnSelectCheminFusionAlbum.Click += new System.EventHandler(this.btnSelectCheminFusionAlbum_Click);
            // 
            // txtCheminFusionAlbum
            // 
            this.txtCheminFusionAlbum.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCheminFusionAlbum.Location = new System.Drawing.Point(251, 197);
            this.txtCheminFusionAlbum.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtCheminFusionAlbum.Name = "txtCheminFusionAlbum";
            this.txtCheminFusionAlbum.Size = new System.Drawing.Size(489, 23);
            this.txtCheminFusionAlbum.TabIndex = 18;
            this.txtCheminFusionAlbum.TextChanged += new System.EventHandler(this.txtCheminFusionAlbum_TextChanged);
            this.txtCheminFusionAlbum.Enter += new System.EventHandler(this.txtCheminFusionAlbum_Enter);
            this.txtCheminFusionAlbum.Leave += new System.EventHandler(this.txtLogin_Leave);
            // 
            // lblCheminFusionAlbum
            // 
            this.lblCheminFusionAlbum.AutoSize = true;
            this.lblCheminFusionAlbum.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCheminFusionAlbum.Location = new System.Drawing.Point(6, 200);
            this.lblCheminFusionAlbum.Name = "lblCheminFusionAlbum";
            this.lblCheminFusionAlbum.Size = new System.Drawing.Size(224, 18);
            this.lblCheminFusionAlbum.TabIndex = 17;
            this.lblCheminFusionAlbum.Text = "#Chemin de fusion des commandes";
            // 
            // lblCheminCommandesAlbumsNonValidees
            // 
            this.lblCheminCommandesAlbumsNonValidees.AutoSize = true;
            this.lblCheminCommandesAlbumsNonValidees.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCheminCommandesAlbumsNonValidees.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblCheminCommandesAlbumsNonValidees.Location = new System.Drawing.Point(6, 49);
            this.lblCheminCommandesAlbumsNonValidees.Name = "lblCheminCommandesAlbumsNonValidees";
            this.lblCheminCommandesAlbumsNonValidees.Size = new System.Drawing.Size(219, 18);
            this.lblCheminCommandesAlbumsNonValidees.TabIndex = 2;
            this.lblCheminCommandesAlbumsNonValidees.Text = "#Chemin commandes non validées";
            // 
            // btnSelectCheminCommandesAlbumsNonValidees
            // 
            this.btnSelectCheminCommandesAlbumsNonValidees.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectCheminCommandesAlbumsNonValidees.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSelectCheminCommandesAlbumsNonValidees.Location = new System.Drawing.Point(746, 46);
            this.btnSelectCheminCommandesAlbumsNonValidees.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnSelectCheminCommandesAlbumsNonValidees.Name = "btnSelectCheminCommandesAlbumsNonValidees";
            this.btnSelectCheminCommandesAlbumsNonValidees.Size = new System.Drawing.Size(121, 23);
            this.btnSelectCheminCommandesAlbumsNonValidees.TabIndex = 4;
            this.btnSelectCheminCommandesAlbumsNonValidees.Text = "#Sélectionner";
            this.btnSelectCheminCommandesAlbumsNonValidees.UseVisualStyleBackColor = true;
            this.btnSelectCheminCommandesAlbumsNonValidees.Click += new System.EventHandler(this.btnSelectCheminCommandesAlbumsNonValidees_Click);
            // 
            // txtCheminCommandesAlbumsNonValidees
            // 
            this.txtCheminCommandesAlbumsNonValidees.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCheminCommandesAlbumsNonValidees.Location = new System.Drawing.Point(251, 46);
            this.txtCheminCommandesAlbumsNonValidees.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtCheminCommandesAlbumsNonValidees.Name = "txtCheminCommandesAlbumsNonValidees";
            this.txtCheminCommandesAlbumsNonValidees.Size = new System.Drawing.Size(489, 23);
            this.txtCheminCommandesAlbumsNonValidees.TabIndex = 3;
            this.txtCheminCommandesAlbumsNonValidees.TextChanged += new System.EventHandler(this.txtCheminCommandesAlbumsNonValidees_TextChanged);
            this.txtCheminCommandesAlbumsNonValidees.Enter += new System.EventHandler(this.txtCheminCommandesAlbumsNonValidees_Enter);
            this.txtCheminCommandesAlbumsNonValidees.Leave += new System.EventHandler(this.txtLogin_Leave);
            // 
            // btnSelectCheminEZControlerManuel
            // 
            this.btnSelectCheminEZControlerManuel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectCheminEZControlerManuel.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSelectCheminEZControlerManuel.Location = new System.Drawing.Point(746, 106);
            this.btnSelectCheminEZControlerManuel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnSelectCheminEZControlerManuel.Name = "btnSelectCheminEZControlerManuel";
            this.btnSelectCheminEZControlerManuel.Size = new System.Drawing.Size(121, 23);
            this.btnSelectCheminEZControlerManuel.TabIndex = 7;
            this.btnSelectCheminEZControlerManuel.Text = "#Sélectionner";
            this.btnSelectCheminEZControlerManuel.UseVisualStyleBackColor = true;
            this.btnSelectCheminEZControlerManuel.Click += new System.EventHandler(this.btnSelectCheminEZControlerManuel_Click);
            // 
            // txtCheminEZControlerInput
            // 
            this.txtCheminEZControlerInput.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCheminEZControlerInput.Location = new System.Drawing.Point(251, 106);
            this.txtCheminEZControlerInput.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtCheminEZControlerInput.Name = "txtCheminEZControlerInput";
            this.txtCheminEZControlerInput.Size = new System.Drawing.Size(489, 23);
            this.txtCheminEZControlerInput.TabIndex = 6;
            this.txtCheminEZControlerInput.TextChanged += new System.EventHandler(this.txtCheminEZControlerManuel_TextChanged);
            this.txtCheminEZControlerInput.Enter += new System.EventHandler(this.txtCheminEZControlerManuel_Enter);
            this.txtCheminEZControlerInput.Leave += new System.EventHandler(this.txtLogin_Leave);
            // 
            // lblCheminEZControlerInput
            // 
            this.lblCheminEZControlerInput.AutoSize = true;
            this.lblCheminEZControlerInput.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCheminEZControlerInput.Location = new System.Drawing.Point(6, 109);
            this.lblCheminEZControlerInput.Name = "lblCheminEZControlerInput";
            this.lblCheminEZControlerInput.Size = new System.Drawing.Size(316, 18);
            this.lblCheminEZControlerInput.TabIndex = 5;
            this.lblCheminEZControlerInput.Text = "#Chemin EZ Controler - Entrée (MANUEL ou AUTO)";
            // 
            // numCanalVisualisationImagesAlbums
            // 
            this.numCanalVisualisationImagesAlbums.Location = new System.Drawing.Point(251, 76);
            this.numCanalVisualisationImagesAlbums.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.numCanalVisualisationImagesAlbums.Name = "numCanalVisualisationImagesAlbums";
            this.numCanalVisualisationImagesAlbums.Size = new System.Drawing.Size(58, 23);
            this.numCanalVisualisationImagesAlbums.TabIndex = 1;
            this.numCanalVisualisationImagesAlbums.Enter += new System.EventHandler(this.numCanalVisualisationImagesAlbums_Enter);
            this.numCanalVisualisationImagesAlbums.Leave += new System.EventHandler(this.txtLogin_Leave);
            // 
            // lblCanalVisualisationImagesAlbums
            // 
            this.lblCanalVisualisationImagesAlbums.AutoSize = true;
            this.lblCanalVisualisationImagesAlbums.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCanalVisualisationImagesAlbums.Location = new System.Drawing.Point(6, 79);
            this.lblCanalVisualisationImagesAlbums.Name = "lblCanalVisualisationImagesAlbums";
            this.lblCanalVisualisationImagesAlbums.Size = new System.Drawing.Size(221, 18);
            this.lblCanalVisualisationImagesAlbums.TabIndex = 0;
            this.lblCanalVisualisationImagesAlbums.Text = "#Canal de visualisation des images";
            // 
            // txtFeuillesDansUnCm
            // 
            this.txtFeuillesDansUnCm.Location = new System.Drawing.Point(251, 253);
            this.txtFeuillesDansUnCm.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtFeuillesDansUnCm.MaxLength = 6;
            this.txtFeuillesDansUnCm.Name = "txtFeuillesDansUnCm";
            this.txtFeuillesDansUnCm.Size = new System.Drawing.Size(58, 23);
            this.txtFeuillesDansUnCm.TabIndex = 21;
            this.txtFeuillesDansUnCm.TextChanged += new System.EventHandler(this.txtFeuillesDansUnCm_TextChanged);
            this.txtFeuillesDansUnCm.Enter += new System.EventHandler(this.txtFeuillesDansUnCm_Enter);
            this.txtFeuillesDansUnCm.Leave += new System.EventHandler(this.txtLogin_Leave);
            // 
            // lblFeuillesDansUnCm
            // 
            this.lblFeuillesDansUnCm.AutoSize = true;
            this.lblFeuillesDansUnCm.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFeuillesDansUnCm.Location = new System.Drawing.Point(6, 256);
            this.lblFeuillesDansUnCm.Name = "lblFeuillesDansUnCm";
            this.lblFeuillesDansUnCm.Size = new System.Drawing.Size(199, 18);
            this.lblFeuillesDansUnCm.TabIndex = 20;
            this.lblFeuillesDansUnCm.Text = "#Nombre de feuilles dans 1 cm";
            // 
            // btnSelectCheminSortieEZControler
            // 
            this.btnSelectCheminSortieEZControler.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectCheminSortieEZControler.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSelectCheminSortieEZControler.Location = new System.Drawing.Point(746, 137);
            this.btnSelectCheminSortieEZControler.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnSelectCheminSortieEZControler.Name = "btnSelectCheminSortieEZControler";
            this.btnSelectCheminSortieEZControler.Size = new System.Drawing.Size(121, 23);
            this.btnSelectCheminSortieEZControler.TabIndex = 13;
            this.btnSelectCheminSortieEZControler.Text = "#Sélectionner";
            this.btnSelectCheminSortieEZControler.UseVisualStyleBackColor = true;
            this.btnSelectCheminSortieEZControler.Click += new System.EventHandler(this.btnSelectCheminSortieEZControler_Click);
            // 
            // txtCheminSortieEZControler
            // 
            this.txtCheminSortieEZControler.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCheminSortieEZControler.Location = new System.Drawing.Point(251, 137);
            this.txtCheminSortieEZControler.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtCheminSortieEZControler.Name = "txtCheminSortieEZControler";
            this.txtCheminSortieEZControler.Size = new System.Drawing.Size(489, 23);
            this.txtCheminSortieEZControler.TabIndex = 12;
            this.txtCheminSortieEZControler.TextChanged += new System.EventHandler(this.txtCheminSortieEZControler_TextChanged);
            this.txtCheminSortieEZControler.Enter += new System.EventHandler(this.txtCheminSortieEZControler_Enter);
            this.txtCheminSortieEZControler.Leave += new System.EventHandler(this.txtLogin_Leave);
            // 
            // lblCheminSortieEZControler
            // 
            this.lblCheminSortieEZControler.AutoSize = true;
            this.lblCheminSortieEZControler.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCheminSortieEZControler.Location = new System.Drawing.Point(6, 140);
            this.lblCheminSortieEZControler.Name = "lblCheminSortieEZControler";
            this.lblCheminSortieEZControler.Size = new System.Drawing.Size(181, 18);
            this.lblCheminSortieEZControler.TabIndex = 11;
            this.lblCheminSortieEZControler.Text = "#Chemin sortie EZ Controler";
            // 
            // btnSelectCheminAPurgerEZControler
            // 
            this.btnSelectCheminAPurgerEZControler.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectCheminAPurgerEZControler.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSelectCheminAPurgerEZControler.Location = new System.Drawing.Point(746, 168);
            this.btnSelectCheminAPurgerEZControler.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnSelectCheminAPurgerEZControler.Name = "btnSelectCheminAPurgerEZControler";
            this.btnSelectCheminAPurgerEZControler.Size = new System.Drawing.Size(121, 23);
            this.btnSelectCheminAPurgerEZControler.TabIndex = 16;
            this.btnSelectCheminAPurgerEZControler.Text = "#Sélectionner";
            this.btnSelectCheminAPurgerEZControler.UseVisualStyleBackColor = true;
            this.btnSelectCheminAPurgerEZControler.Click += new System.EventHandler(this.btnSelectCheminAPurgerEZControler_Click);
            // 
            // txtCheminAPurgerEZControler
            // 
            this.txtCheminAPurgerEZControler.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCheminAPurgerEZControler.Location = new System.Drawing.Point(251, 168);
            this.txtCheminAPurgerEZControler.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtCheminAPurgerEZControler.Name = "txtCheminAPurgerEZControler";
            this.txtCheminAPurgerEZControler.Size = new System.Drawing.Size(489, 23);
            this.txtCheminAPurgerEZControler.TabIndex = 15;
            this.txtCheminAPurgerEZControler.TextChanged += new System.EventHandler(this.txtCheminAPurgerEZControler_TextChanged);
            this.txtCheminAPurgerEZControler.Enter += new System.EventHandler(this.txtCheminAPurgerEZControler_Enter);
            this.txtCheminAPurgerEZControler.Leave += new System.EventHandler(this.txtLogin_Leave);
            // 
            // lblCheminAPurgerEZControler
            // 
            this.lblCheminAPurgerEZControler.AutoSize = true;
            this.lblCheminAPurgerEZControler.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCheminAPurgerEZControler.Location = new System.Drawing.Point(6, 171);
            this.lblCheminAPurgerEZControler.Name = "lblCheminAPurgerEZControler";
            this.lblCheminAPurgerEZControler.Size = new System.Drawing.Size(199, 18);
            this.lblCheminAPurgerEZControler.TabIndex = 14;
            this.lblCheminAPurgerEZControler.Text = "#Chemin EZ Controler à purger";
            // 
            // btnSaveProd
            // 
            this.btnSaveProd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSaveProd.Enabled = false;
            this.btnSaveProd.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSaveProd.Location = new System.Drawing.Point(803, 695);
            this.btnSaveProd.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnSaveProd.Name = "btnSaveProd";
            this.btnSaveProd.Size = new System.Drawing.Size(75, 23);
            this.btnSaveProd.TabIndex = 4;
            this.btnSaveProd.Text = "#Enregistrer";
            this.btnSaveProd.UseVisualStyleBackColor = true;
            this.btnSaveProd.Click += new System.EventHandler(this.btnSaveProd_Click);
            // 
            // gpbRetourMagasin
            // 
            this.gpbRetourMagasin.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gpbRetourMagasin.Controls.Add(this.btnSelectCheminTemporaire);
            this.gpbRetourMagasin.Controls.Add(this.txtCheminTemporaire);
            this.gpbRetourMagasin.Controls.Add(this.lblCheminTemporaire);
            this.gpbRetourMagasin.Location = new System.Drawing.Point(6, 320);
            this.gpbRetourMagasin.Name = "gpbRetourMagasin";
            this.gpbRetourMagasin.Size = new System.Drawing.Size(873, 53);
            this.gpbRetourMagasin.TabIndex = 2;
            this.gpbRetourMagasin.TabStop = false;
            this.gpbRetourMagasin.Text = "#Retour magasin";
            // 
            // btnSelectCheminTemporaire
            // 
            this.btnSelectCheminTemporaire.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectCheminTemporaire.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSelectCheminTemporaire.Location = new System.Drawing.Point(746, 20);
            this.btnSelectCheminTemporaire.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnSelectCheminTemporaire.Name = "btnSelectCheminTemporaire";
            this.btnSelectCheminTemporaire.Size = new System.Drawing.Size(121, 23);
            this.btnSelectCheminTemporaire.TabIndex = 2;
            this.btnSelectCheminTemporaire.Text = "#Sélectionner";
            this.btnSelectCheminTemporaire.UseVisualStyleBackColor = true;
            this.btnSelectCheminTemporaire.Click += new System.EventHandler(this.btnSelectCheminTemporaire_Click);
            // 
            // txtCheminTemporaire
            // 
            this.txtCheminTemporaire.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCheminTemporaire.Location = new System.Drawing.Point(210, 20);
            this.txtCheminTemporaire.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtCheminTemporaire.Name = "txtCheminTemporaire";
            this.txtCheminTemporaire.Size = new System.Drawing.Size(530, 23);
            this.txtCheminTemporaire.TabIndex = 1;
            this.txtCheminTemporaire.TextChanged += new System.EventHandler(this.txtCheminTemporaire_TextChanged);
            this.txtCheminTemporaire.Enter += new System.EventHandler(this.txtCheminTemporaire_Enter);
            this.txtCheminTemporaire.Leave += new System.EventHandler(this.txtLogin_Leave);
            // 
            // lblCheminTemporaire
            // 
            this.lblCheminTemporaire.AutoSize = true;
            this.lblCheminTemporaire.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCheminTemporaire.Location = new System.Drawing.Point(6, 23);
            this.lblCheminTemporaire.Name = "lblCheminTemporaire";
            this.lblCheminTemporaire.Size = new System.Drawing.Size(153, 18);
            this.lblCheminTemporaire.TabIndex = 0;
            this.lblCheminTemporaire.Text = "#Répertoire temporaire";
            // 
            // gpbRepProduction
            // 
            this.gpbRepProduction.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gpbRepProduction.Controls.Add(this.chkWaitingOrder);
            this.gpbRepProduction.Controls.Add(this.lblNbJoursAvantPurge);
            this.gpbRepProduction.Controls.Add(this.btnSelectWaitingOrder);
            this.gpbRepProduction.Controls.Add(this.txtCheminWaitingOrder);
            this.gpbRepProduction.Controls.Add(this.numNbJoursAvantPurge);
            this.gpbRepProduction.Controls.Add(this.lblNbDossiersMax);
            this.gpbRepProduction.Controls.Add(this.numNbDossiersMax);
            this.gpbRepProduction.Controls.Add(this.btnSelectCheminCommandesTirees);
            this.gpbRepProduction.Controls.Add(this.txtCheminCommandesTirees);
            this.gpbRepProduction.Controls.Add(this.lblCheminCommandesTirees);
            this.gpbRepProduction.Controls.Add(this.lblCheminCommandes);
            this.gpbRepProduction.Controls.Add(this.txtCheminCommandes);
            this.gpbRepProduction.Controls.Add(this.numTpsAttenteSuppression);
            this.gpbRepProduction.Controls.Add(this.btnSelectCheminArchives);
            this.gpbRepProduction.Controls.Add(this.numTpsAttenteLecture);
            this.gpbRepProduction.Controls.Add(this.lblCheminArchives);
            this.gpbRepProduction.Controls.Add(this.lblTpsAttenteSuppression);
            this.gpbRepProduction.Controls.Add(this.btnSelectCheminCommandes);
            this.gpbRepProduction.Controls.Add(this.lblTpsAttenteLecture);
            this.gpbRepProduction.Controls.Add(this.txtCheminArchives);
            this.gpbRepProduction.Location = new System.Drawing.Point(6, 116);
            this.gpbRepProduction.Name = "gpbRepProduction";
            this.gpbRepProduction.Size = new System.Drawing.Size(873, 204);
            this.gpbRepProduction.TabIndex = 1;
            this.gpbRepProduction.TabStop = false;
            this.gpbRepProduction.Text = "#Répertoire de production";
            // 
            // chkWaitingOrder
            // 
            this.chkWaitingOrder.AutoSize = true;
            this.chkWaitingOrder.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkWaitingOrder.Location = new System.Drawing.Point(9, 169);
            this.chkWaitingOrder.Name = "chkWaitingOrder";
            this.chkWaitingOrder.Size = new System.Drawing.Size(305, 22);
            this.chkWaitingOrder.TabIndex = 19;
            this.chkWaitingOrder.Text = "#Mise en attente des tirages dans le dossier :";
            this.chkWaitingOrder.UseVisualStyleBackColor = true;
            this.chkWaitingOrder.CheckedChanged += new System.EventHandler(this.chkWaitingOrder_CheckedChanged);
            this.chkWaitingOrder.Enter += new System.EventHandler(this.chkWaitingOrder_Enter);
            this.chkWaitingOrder.Leave += new System.EventHandler(this.txtLogin_Leave);
            // 
            // lblNbJoursAvantPurge
            // 
            this.lblNbJoursAvantPurge.AutoSize = true;
            this.lblNbJoursAvantPurge.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNbJoursAvantPurge.Location = new System.Drawing.Point(544, 139);
            this.lblNbJoursAvantPurge.Name = "lblNbJoursAvantPurge";
            this.lblNbJoursAvantPurge.Size = new System.Drawing.Size(197, 18);
            this.lblNbJoursAvantPurge.TabIndex = 18;
            this.lblNbJoursAvantPurge.Text = "#Nombre de jours avant purge";
            // 
            // btnSelectWaitingOrder
            // 
            this.btnSelectWaitingOrder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectWaitingOrder.Enabled = false;
            this.btnSelectWaitingOrder.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSelectWaitingOrder.Location = new System.Drawing.Point(748, 169);
            this.btnSelectWaitingOrder.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnSelectWaitingOrder.Name = "btnSelectWaitingOrder";
            this.btnSelectWaitingOrder.Size = new System.Drawing.Size(121, 23);
            this.btnSelectWaitingOrder.TabIndex = 21;
            this.btnSelectWaitingOrder.Text = "#Sélectionner";
            this.btnSelectWaitingOrder.UseVisualStyleBackColor = true;
            this.btnSelectWaitingOrder.Click += new System.EventHandler(this.btnSelectWaitingOrder_Click);
            // 
            // txtCheminWaitingOrder
            // 
            this.txtCheminWaitingOrder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCheminWaitingOrder.Enabled = false;
            this.txtCheminWaitingOrder.Location = new System.Drawing.Point(342, 169);
            this.txtCheminWaitingOrder.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtCheminWaitingOrder.Name = "txtCheminWaitingOrder";
            this.txtCheminWaitingOrder.Size = new System.Drawing.Size(400, 23);
            this.txtCheminWaitingOrder.TabIndex = 20;
            this.txtCheminWaitingOrder.TextChanged += new System.EventHandler(this.txtCheminWaitingOrder_TextChanged);
            this.txtCheminWaitingOrder.Enter += new System.EventHandler(this.txtCheminWaitingOrder_Enter);
            this.txtCheminWaitingOrder.Leave += new System.EventHandler(this.txtLogin_Leave);
            // 
            // numNbJoursAvantPurge
            // 
            this.numNbJoursAvantPurge.Location = new System.Drawing.Point(806, 137);
            this.numNbJoursAvantPurge.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numNbJoursAvantPurge.Name = "numNbJoursAvantPurge";
            this.numNbJoursAvantPurge.Size = new System.Drawing.Size(58, 23);
            this.numNbJoursAvantPurge.TabIndex = 15;
            this.numNbJoursAvantPurge.Enter += new System.EventHandler(this.numNbJoursAvantPurge_Enter);
            this.numNbJoursAvantPurge.Leave += new System.EventHandler(this.txtLogin_Leave);
            // 
            // lblNbDossiersMax
            // 
            this.lblNbDossiersMax.AutoSize = true;
            this.lblNbDossiersMax.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNbDossiersMax.Location = new System.Drawing.Point(544, 112);
            this.lblNbDossiersMax.Name = "lblNbDossiersMax";
            this.lblNbDossiersMax.Size = new System.Drawing.Size(253, 18);
            this.lblNbDossiersMax.TabIndex = 14;
            this.lblNbDossiersMax.Text = "#Nombre de dossiers maximum affichés";
            // 
            // numNbDossiersMax
            // 
            this.numNbDossiersMax.Location = new System.Drawing.Point(806, 110);
            this.numNbDossiersMax.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numNbDossiersMax.Name = "numNbDossiersMax";
            this.numNbDossiersMax.Size = new System.Drawing.Size(58, 23);
            this.numNbDossiersMax.TabIndex = 13;
            this.numNbDossiersMax.Enter += new System.EventHandler(this.numNbDossiersMax_Enter);
            this.numNbDossiersMax.Leave += new System.EventHandler(this.txtLogin_Leave);
            // 
            // btnSelectCheminCommandesTirees
            // 
            this.btnSelectCheminCommandesTirees.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectCheminCommandesTirees.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSelectCheminCommandesTirees.Location = new System.Drawing.Point(746, 49);
            this.btnSelectCheminCommandesTirees.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnSelectCheminCommandesTirees.Name = "btnSelectCheminCommandesTirees";
            this.btnSelectCheminCommandesTirees.Size = new System.Drawing.Size(121, 23);
            this.btnSelectCheminCommandesTirees.TabIndex = 5;
            this.btnSelectCheminCommandesTirees.Text = "#Sélectionner";
            this.btnSelectCheminCommandesTirees.UseVisualStyleBackColor = true;
            this.btnSelectCheminCommandesTirees.Click += new System.EventHandler(this.btnSelectCheminCommandesTirees_Click);
            // 
            // txtCheminCommandesTirees
            // 
            this.txtCheminCommandesTirees.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCheminCommandesTirees.Location = new System.Drawing.Point(210, 49);
            this.txtCheminCommandesTirees.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtCheminCommandesTirees.Name = "txtCheminCommandesTirees";
            this.txtCheminCommandesTirees.Size = new System.Drawing.Size(530, 23);
            this.txtCheminCommandesTirees.TabIndex = 4;
            this.txtCheminCommandesTirees.TextChanged += new System.EventHandler(this.txtCheminCommandesTirees_TextChanged);
            this.txtCheminCommandesTirees.Enter += new System.EventHandler(this.txtCheminCommandesTirees_Enter);
            this.txtCheminCommandesTirees.Leave += new System.EventHandler(this.txtLogin_Leave);
            // 
            // lblCheminCommandesTirees
            // 
            this.lblCheminCommandesTirees.AutoSize = true;
            this.lblCheminCommandesTirees.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCheminCommandesTirees.Location = new System.Drawing.Point(6, 50);
            this.lblCheminCommandesTirees.Name = "lblCheminCommandesTirees";
            this.lblCheminCommandesTirees.Size = new System.Drawing.Size(202, 18);
            this.lblCheminCommandesTirees.TabIndex = 3;
            this.lblCheminCommandesTirees.Text = "#Chemin des commandes tirées";
            // 
            // lblCheminCommandes
            // 
            this.lblCheminCommandes.AutoSize = true;
            this.lblCheminCommandes.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCheminCommandes.Location = new System.Drawing.Point(6, 24);
            this.lblCheminCommandes.Name = "lblCheminCommandes";
            this.lblCheminCommandes.Size = new System.Drawing.Size(163, 18);
            this.lblCheminCommandes.TabIndex = 0;
            this.lblCheminCommandes.Text = "#Chemin des commandes";
            // 
            // txtCheminCommandes
            // 
            this.txtCheminCommandes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCheminCommandes.Location = new System.Drawing.Point(210, 21);
            this.txtCheminCommandes.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtCheminCommandes.Name = "txtCheminCommandes";
            this.txtCheminCommandes.Size = new System.Drawing.Size(530, 23);
            this.txtCheminCommandes.TabIndex = 1;
            this.txtCheminCommandes.TextChanged += new System.EventHandler(this.txtCheminCommandes_TextChanged);
            this.txtCheminCommandes.Enter += new System.EventHandler(this.txtCheminCommandes_Enter);
            this.txtCheminCommandes.Leave += new System.EventHandler(this.txtLogin_Leave);
            // 
            // numTpsAttenteSuppression
            // 
            this.numTpsAttenteSuppression.Location = new System.Drawing.Point(464, 137);
            this.numTpsAttenteSuppression.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numTpsAttenteSuppression.Name = "numTpsAttenteSuppression";
            this.numTpsAttenteSuppression.Size = new System.Drawing.Size(58, 23);
            this.numTpsAttenteSuppression.TabIndex = 14;
            this.numTpsAttenteSuppression.Enter += new System.EventHandler(this.numTpsAttenteSuppression_Enter);
            this.numTpsAttenteSuppression.Leave += new System.EventHandler(this.txtLogin_Leave);
            // 
            // btnSelectCheminArchives
            // 
            this.btnSelectCheminArchives.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectCheminArchives.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSelectCheminArchives.Location = new System.Drawing.Point(746, 78);
            this.btnSelectCheminArchives.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnSelectCheminArchives.Name = "btnSelectCheminArchives";
            this.btnSelectCheminArchives.Size = new System.Drawing.Size(121, 23);
            this.btnSelectCheminArchives.TabIndex = 8;
            this.btnSelectCheminArchives.Text = "#Sélectionner";
            this.btnSelectCheminArchives.UseVisualStyleBackColor = true;
            this.btnSelectCheminArchives.Click += new System.EventHandler(this.btnSelectCheminArchives_Click);
            // 
            // numTpsAttenteLecture
            // 
            this.numTpsAttenteLecture.DecimalPlaces = 2;
            this.numTpsAttenteLecture.Increment = new decimal(new int[] {
            25,
            0,
            0,
            131072});
            this.numTpsAttenteLecture.Location = new System.Drawing.Point(464, 110);
            this.numTpsAttenteLecture.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numTpsAttenteLecture.Name = "numTpsAttenteLecture";
            this.numTpsAttenteLecture.Size = new System.Drawing.Size(58, 23);
            this.numTpsAttenteLecture.TabIndex = 11;
            this.numTpsAttenteLecture.Enter += new System.EventHandler(this.numTpsAttenteLecture_Enter);
            this.numTpsAttenteLecture.Leave += new System.EventHandler(this.txtLogin_Leave);
            // 
            // lblCheminArchives
            // 
            this.lblCheminArchives.AutoSize = true;
            this.lblCheminArchives.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCheminArchives.Location = new System.Drawing.Point(6, 79);
            this.lblCheminArchives.Name = "lblCheminArchives";
            this.lblCheminArchives.Size = new System.Drawing.Size(143, 18);
            this.lblCheminArchives.TabIndex = 6;
            this.lblCheminArchives.Text = "#Chemin des archives";
            // 
            // lblTpsAttenteSuppression
            // 
            this.lblTpsAttenteSuppression.AutoSize = true;
            this.lblTpsAttenteSuppression.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTpsAttenteSuppression.Location = new System.Drawing.Point(6, 139);
            this.lblTpsAttenteSuppression.Name = "lblTpsAttenteSuppression";
            this.lblTpsAttenteSuppression.Size = new System.Drawing.Size(405, 18);
            this.lblTpsAttenteSuppression.TabIndex = 10;
            this.lblTpsAttenteSuppression.Text = "#Temps d\'attente avant suppression des dossiers de commandes";
            // 
            // btnSelectCheminCommandes
            // 
            this.btnSelectCheminCommandes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectCheminCommandes.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSelectCheminCommandes.Location = new System.Drawing.Point(746, 21);
            this.btnSelectCheminCommandes.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnSelectCheminCommandes.Name = "btnSelectCheminCommandes";
            this.btnSelectCheminCommandes.Size = new System.Drawing.Size(121, 23);
            this.btnSelectCheminCommandes.TabIndex = 2;
            this.btnSelectCheminCommandes.Text = "#Sélectionner";
            this.btnSelectCheminCommandes.UseVisualStyleBackColor = true;
            this.btnSelectCheminCommandes.Click += new System.EventHandler(this.btnSelectCheminCommandes_Click);
            // 
            // lblTpsAttenteLecture
            // 
            this.lblTpsAttenteLecture.AutoSize = true;
            this.lblTpsAttenteLecture.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTpsAttenteLecture.Location = new System.Drawing.Point(6, 112);
            this.lblTpsAttenteLecture.Name = "lblTpsAttenteLecture";
            this.lblTpsAttenteLecture.Size = new System.Drawing.Size(417, 18);
            this.lblTpsAttenteLecture.TabIndex = 9;
            this.lblTpsAttenteLecture.Text = "#Temps d\'attente entre deux examens des dossiers de commandes";
            // 
            // txtCheminArchives
            // 
            this.txtCheminArchives.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCheminArchives.Location = new System.Drawing.Point(210, 78);
            this.txtCheminArchives.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtCheminArchives.Name = "txtCheminArchives";
            this.txtCheminArchives.Size = new System.Drawing.Size(530, 23);
            this.txtCheminArchives.TabIndex = 7;
            this.txtCheminArchives.TextChanged += new System.EventHandler(this.txtCheminArchives_TextChanged);
            this.txtCheminArchives.Enter += new System.EventHandler(this.txtCheminArchives_Enter);
            this.txtCheminArchives.Leave += new System.EventHandler(this.txtLogin_Leave);
            // 
            // gpbDonneesTechniques
            // 
            this.gpbDonneesTechniques.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gpbDonneesTechniques.Controls.Add(this.chkOrderMergeOnly);
            this.gpbDonneesTechniques.Controls.Add(this.chkImpressionBordereauKioskExclude);
            this.gpbDonneesTechniques.Controls.Add(this.chkCommandeExpress);
            this.gpbDonneesTechniques.Controls.Add(this.chkImpressionImageCommande);
            this.gpbDonneesTechniques.Controls.Add(this.numResolution);
            this.gpbDonneesTechniques.Controls.Add(this.chkDemarrerServiceRapatriementCmds);
            this.gpbDonneesTechniques.Controls.Add(this.chkImpressionAutoBordereauCmd);
            this.gpbDonneesTechniques.Controls.Add(this.lblResolution);
            this.gpbDonneesTechniques.Location = new System.Drawing.Point(6, 6);
            this.gpbDonneesTechniques.Name = "gpbDonneesTechniques";
            this.gpbDonneesTechniques.Size = new System.Drawing.Size(873, 108);
            this.gpbDonneesTechniques.TabIndex = 0;
            this.gpbDonneesTechniques.TabStop = false;
            this.gpbDonneesTechniques.Text = "#Données techniques";
            // 
            // chkOrderMergeOnly
            // 
            this.chkOrderMergeOnly.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chkOrderMergeOnly.AutoSize = true;
            this.chkOrderMergeOnly.Location = new System.Drawing.Point(644, 13);
            this.chkOrderMergeOnly.Name = "chkOrderMergeOnly";
            this.chkOrderMergeOnly.Size = new System.Drawing.Size(172, 22);
            this.chkOrderMergeOnly.TabIndex = 3;
            this.chkOrderMergeOnly.Text = "#Ne faire que les fusions";
            this.chkOrderMergeOnly.UseVisualStyleBackColor = true;
            this.chkOrderMergeOnly.Enter += new System.EventHandler(this.chkOrderMergeOnly_Enter);
            this.chkOrderMergeOnly.Leave += new System.EventHandler(this.txtLogin_Leave);
            // 
            // chkImpressionBordereauKioskExclude
            // 
            this.chkImpressionBordereauKioskExclude.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chkImpressionBordereauKioskExclude.AutoSize = true;
            this.chkImpressionBordereauKioskExclude.Location = new System.Drawing.Point(644, 36);
            this.chkImpressionBordereauKioskExclude.Name = "chkImpressionBordereauKioskExclude";
            this.chkImpressionBordereauKioskExclude.Size = new System.Drawing.Size(224, 22);
            this.chkImpressionBordereauKioskExclude.TabIndex = 5;
            this.chkImpressionBordereauKioskExclude.Text = "#Pas d\'impression pour les bornes";
            this.chkImpressionBordereauKioskExclude.UseVisualStyleBackColor = true;
            this.chkImpressionBordereauKioskExclude.Enter += new System.EventHandler(this.chkImpressionBordereauKioskExclude_Enter);
            this.chkImpressionBordereauKioskExclude.Leave += new System.EventHandler(this.txtLogin_Leave);
            // 
            // chkCommandeExpress
            // 
            this.chkCommandeExpress.AutoSize = true;
            this.chkCommandeExpress.Location = new System.Drawing.Point(210, 82);
            this.chkCommandeExpress.Name = "chkCommandeExpress";
            this.chkCommandeExpress.Size = new System.Drawing.Size(484, 22);
            this.chkCommandeExpress.TabIndex = 7;
            this.chkCommandeExpress.Text = "#Ajout du type de développement (Express 1h / Standard 24h) en mode borne";
            this.chkCommandeExpress.UseVisualStyleBackColor = true;
            this.chkCommandeExpress.Enter += new System.EventHandler(this.chkCommandeExpress_Enter);
            this.chkCommandeExpress.Leave += new System.EventHandler(this.txtLogin_Leave);
            // 
            // chkImpressionImageCommande
            // 
            this.chkImpressionImageCommande.AutoSize = true;
            this.chkImpressionImageCommande.Location = new System.Drawing.Point(210, 59);
            this.chkImpressionImageCommande.Name = "chkImpressionImageCommande";
            this.chkImpressionImageCommande.Size = new System.Drawing.Size(529, 22);
            this.chkImpressionImageCommande.TabIndex = 6;
            this.chkImpressionImageCommande.Text = "#Impression de la facture (Jpeg) pour les commandes de tirages (format maxi 15x21" +
                ")";
            this.chkImpressionImageCommande.UseVisualStyleBackColor = true;
            this.chkImpressionImageCommande.Enter += new System.EventHandler(this.chkImpressionImageCommande_Enter);
            this.chkImpressionImageCommande.Leave += new System.EventHandler(this.txtLogin_Leave);
            // 
            // numResolution
            // 
            this.numResolution.Location = new System.Drawing.Point(9, 42);
            this.numResolution.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numResolution.Name = "numResolution";
            this.numResolution.Size = new System.Drawing.Size(58, 23);
            this.numResolution.TabIndex = 1;
            this.numResolution.ValueChanged += new System.EventHandler(this.numResolution_ValueChanged);
            this.numResolution.Enter += new System.EventHandler(this.numResolution_Enter);
            this.numResolution.Leave += new System.EventHandler(this.txtLogin_Leave);
            // 
            // chkDemarrerServiceRapatriementCmds
            // 
            this.chkDemarrerServiceRapatriementCmds.AutoSize = true;
            this.chkDemarrerServiceRapatriementCmds.Location = new System.Drawing.Point(210, 13);
            this.chkDemarrerServiceRapatriementCmds.Name = "chkDemarrerServiceRapatriementCmds";
            this.chkDemarrerServiceRapatriementCmds.Size = new System.Drawing.Size(427, 22);
            this.chkDemarrerServiceRapatriementCmds.TabIndex = 2;
            this.chkDemarrerServiceRapatriementCmds.Text = "#Démarrer le service de rapatriement des commandes au lancement";
            this.chkDemarrerServiceRapatriementCmds.UseVisualStyleBackColor = true;
            this.chkDemarrerServiceRapatriementCmds.Enter += new System.EventHandler(this.chkDemarrerServiceRapatriementCmds_Enter);
            this.chkDemarrerServiceRapatriementCmds.Leave += new System.EventHandler(this.txtLogin_Leave);
            // 
            // chkImpressionAutoBordereauCmd
            // 
            this.chkImpressionAutoBordereauCmd.AutoSize = true;
            this.chkImpressionAutoBordereauCmd.Location = new System.Drawing.Point(210, 36);
            this.chkImpressionAutoBordereauCmd.Name = "chkImpressionAutoBordereauCmd";
            this.chkImpressionAutoBordereauCmd.Size = new System.Drawing.Size(361, 22);
            this.chkImpressionAutoBordereauCmd.TabIndex = 4;
            this.chkImpressionAutoBordereauCmd.Text = "#Impression automatique des bordereaux de commandes";
            this.chkImpressionAutoBordereauCmd.UseVisualStyleBackColor = true;
            this.chkImpressionAutoBordereauCmd.CheckedChanged += new System.EventHandler(this.chkImpressionAutoBordereauCmd_CheckedChanged);
            this.chkImpressionAutoBordereauCmd.Enter += new System.EventHandler(this.chkImpressionAutoBordereauCmd_Enter);
            this.chkImpressionAutoBordereauCmd.Leave += new System.EventHandler(this.txtLogin_Leave);
            // 
            // lblResolution
            // 
            this.lblResolution.AutoSize = true;
            this.lblResolution.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblResolution.Location = new System.Drawing.Point(6, 21);
            this.lblResolution.Name = "lblResolution";
            this.lblResolution.Size = new System.Drawing.Size(80, 18);
            this.lblResolution.TabIndex = 0;
            this.lblResolution.Text = "#Résolution";
            // 
            // tbpBurn
            // 
            this.tbpBurn.AllowDrop = true;
            this.tbpBurn.Controls.Add(this.ptbBandeau);
            this.tbpBurn.Controls.Add(this.ptbCalibration);
            this.tbpBurn.Controls.Add(this.btnSelectBandeau);
            this.tbpBurn.Controls.Add(this.btnSelectCalibration);
            this.tbpBurn.Controls.Add(this.btnSaveBurn);
            this.tbpBurn.Controls.Add(this.lblBandeau);
            this.tbpBurn.Controls.Add(this.lblCalibration);
            this.tbpBurn.ImageIndex = 2;
            this.tbpBurn.Location = new System.Drawing.Point(4, 39);
            this.tbpBurn.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tbpBurn.Name = "tbpBurn";
            this.tbpBurn.Size = new System.Drawing.Size(887, 700);
            this.tbpBurn.TabIndex = 2;
            this.tbpBurn.Text = "#Gravure";
            this.tbpBurn.UseVisualStyleBackColor = true;
            // 
            // ptbBandeau
            // 
            this.ptbBandeau.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.ptbBandeau.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ptbBandeau.Location = new System.Drawing.Point(259, 39);
            this.ptbBandeau.Name = "ptbBandeau";
            this.ptbBandeau.Size = new System.Drawing.Size(177, 132);
            this.ptbBandeau.TabIndex = 12;
            this.ptbBandeau.TabStop = false;
            this.ptbBandeau.BackgroundImageChanged += new System.EventHandler(this.ptbBandeau_BackgroundImageChanged);
            this.ptbBandeau.DoubleClick += new System.EventHandler(this.btnSelectBandeau_Click);
            // 
            // ptbCalibration
            // 
            this.ptbCalibration.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.ptbCalibration.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ptbCalibration.Location = new System.Drawing.Point(12, 39);
            this.ptbCalibration.Name = "ptbCalibration";
            this.ptbCalibration.Size = new System.Drawing.Size(177, 132);
            this.ptbCalibration.TabIndex = 11;
            this.ptbCalibration.TabStop = false;
            this.ptbCalibration.BackgroundImageChanged += new System.EventHandler(this.ptbCalibration_BackgroundImageChanged);
            this.ptbCalibration.DoubleClick += new System.EventHandler(this.btnSelectCalibration_Click);
            // 
            // btnSelectBandeau
            // 
            this.btnSelectBandeau.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSelectBandeau.Location = new System.Drawing.Point(346, 178);
            this.btnSelectBandeau.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnSelectBandeau.Name = "btnSelectBandeau";
            this.btnSelectBandeau.Size = new System.Drawing.Size(90, 23);
            this.btnSelectBandeau.TabIndex = 3;
            this.btnSelectBandeau.Text = "#Sélectionner";
            this.btnSelectBandeau.UseVisualStyleBackColor = true;
            this.btnSelectBandeau.Click += new System.EventHandler(this.btnSelectBandeau_Click);
            this.btnSelectBandeau.Enter += new System.EventHandler(this.txtBandeau_Enter);
            this.btnSelectBandeau.Leave += new System.EventHandler(this.txtLogin_Leave);
            // 
            // btnSelectCalibration
            // 
            this.btnSelectCalibration.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSelectCalibration.Location = new System.Drawing.Point(99, 178);
            this.btnSelectCalibration.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnSelectCalibration.Name = "btnSelectCalibration";
            this.btnSelectCalibration.Size = new System.Drawing.Size(90, 23);
            this.btnSelectCalibration.TabIndex = 1;
            this.btnSelectCalibration.Text = "#Sélectionner";
            this.btnSelectCalibration.UseVisualStyleBackColor = true;
            this.btnSelectCalibration.Click += new System.EventHandler(this.btnSelectCalibration_Click);
            this.btnSelectCalibration.Enter += new System.EventHandler(this.txtCalibration_Enter);
            this.btnSelectCalibration.Leave += new System.EventHandler(this.txtLogin_Leave);
            // 
            // btnSaveBurn
            // 
            this.btnSaveBurn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSaveBurn.Enabled = false;
            this.btnSaveBurn.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSaveBurn.Location = new System.Drawing.Point(803, 613);
            this.btnSaveBurn.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnSaveBurn.Name = "btnSaveBurn";
            this.btnSaveBurn.Size = new System.Drawing.Size(75, 23);
            this.btnSaveBurn.TabIndex = 4;
            this.btnSaveBurn.Text = "#Enregistrer";
            this.btnSaveBurn.UseVisualStyleBackColor = true;
            this.btnSaveBurn.Click += new System.EventHandler(this.btnSaveBurn_Click);
            // 
            // lblBandeau
            // 
            this.lblBandeau.AutoSize = true;
            this.lblBandeau.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBandeau.Location = new System.Drawing.Point(256, 18);
            this.lblBandeau.Name = "lblBandeau";
            this.lblBandeau.Size = new System.Drawing.Size(97, 18);
            this.lblBandeau.TabIndex = 2;
            this.lblBandeau.Text = "#Bandeau JPG";
            // 
            // lblCalibration
            // 
            this.lblCalibration.AutoSize = true;
            this.lblCalibration.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCalibration.Location = new System.Drawing.Point(9, 18);
            this.lblCalibration.Name = "lblCalibration";
            this.lblCalibration.Size = new System.Drawing.Size(142, 18);
            this.lblCalibration.TabIndex = 0;
            this.lblCalibration.Text = "#Image de calibration";
            // 
            // tbpOrderManager
            // 
            this.tbpOrderManager.Controls.Add(this.btnSaveOrdersManager);
            this.tbpOrderManager.ImageIndex = 3;
            this.tbpOrderManager.Location = new System.Drawing.Point(4, 39);
            this.tbpOrderManager.Name = "tbpOrderManager";
            this.tbpOrderManager.Size = new System.Drawing.Size(887, 700);
            this.tbpOrderManager.TabIndex = 3;
            this.tbpOrderManager.Text = "#Orders Manager";
            this.tbpOrderManager.UseVisualStyleBackColor = true;
            // 
            // btnSaveOrdersManager
            // 
            this.btnSaveOrdersManager.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSaveOrdersManager.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSaveOrdersManager.Location = new System.Drawing.Point(803, 613);
            this.btnSaveOrdersManager.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnSaveOrdersManager.Name = "btnSaveOrdersManager";
            this.btnSaveOrdersManager.Size = new System.Drawing.Size(75, 23);
            this.btnSaveOrdersManager.TabIndex = 9;
            this.btnSaveOrdersManager.Text = "#Enregistrer";
            this.btnSaveOrdersManager.UseVisualStyleBackColor = true;
            this.btnSaveOrdersManager.Click += new System.EventHandler(this.btnSaveOrdersManager_Click);
            // 
            // tbpShop
            // 
            this.tbpShop.Controls.Add(this.btnSaveShop);
            this.tbpShop.ImageIndex = 4;
            this.tbpShop.Location = new System.Drawing.Point(4, 39);
            this.tbpShop.Name = "tbpShop";
            this.tbpShop.Size = new System.Drawing.Size(887, 700);
            this.tbpShop.TabIndex = 4;
            this.tbpShop.Text = "#Shop";
            this.tbpShop.UseVisualStyleBackColor = true;
            // 
            // btnSaveShop
            // 
            this.btnSaveShop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSaveShop.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSaveShop.Location = new System.Drawing.Point(803, 613);
            this.btnSaveShop.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnSaveShop.Name = "btnSaveShop";
            this.btnSaveShop.Size = new System.Drawing.Size(75, 23);
            this.btnSaveShop.TabIndex = 5;
            this.btnSaveShop.Text = "#Enregistrer";
            this.btnSaveShop.UseVisualStyleBackColor = true;
            this.btnSaveShop.Click += new System.EventHandler(this.btnSaveShop_Click);
            // 
            // tbpPayPal
            // 
            this.tbpPayPal.Controls.Add(this.gpbPaybox);
            this.tbpPayPal.Controls.Add(this.rdoPaiementPaybox);
            this.tbpPayPal.Controls.Add(this.btnSaveCB);
            this.tbpPayPal.Controls.Add(this.gpbPayPal);
            this.tbpPayPal.Controls.Add(this.rdoPaiementVAD);
            this.tbpPayPal.Controls.Add(this.rdoPaiementPayPal);
            this.tbpPayPal.ImageIndex = 5;
            this.tbpPayPal.Location = new System.Drawing.Point(4, 39);
            this.tbpPayPal.Name = "tbpPayPal";
            this.tbpPayPal.Padding = new System.Windows.Forms.Padding(3);
            this.tbpPayPal.Size = new System.Drawing.Size(887, 700);
            this.tbpPayPal.TabIndex = 5;
            this.tbpPayPal.Text = "#CB PayPal";
            this.tbpPayPal.UseVisualStyleBackColor = true;
            // 
            // gpbPaybox
            // 
            this.gpbPaybox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gpbPaybox.Controls.Add(this.lblPayboxSite);
            this.gpbPaybox.Controls.Add(this.txtPayboxSite);
            this.gpbPaybox.Controls.Add(this.lblPayboxRang);
            this.gpbPaybox.Controls.Add(this.btnTesterComptePaybox);
            this.gpbPaybox.Controls.Add(this.lblPayboxId);
            this.gpbPaybox.Controls.Add(this.txtPayboxId);
            this.gpbPaybox.Controls.Add(this.txtPayboxRang);
            this.gpbPaybox.Enabled = false;
            this.gpbPaybox.Location = new System.Drawing.Point(85, 316);
            this.gpbPaybox.Name = "gpbPaybox";
            this.gpbPaybox.Size = new System.Drawing.Size(573, 139);
            this.gpbPaybox.TabIndex = 5;
            this.gpbPaybox.TabStop = false;
            // 
            // lblPayboxSite
            // 
            this.lblPayboxSite.AutoSize = true;
            this.lblPayboxSite.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPayboxSite.Location = new System.Drawing.Point(6, 19);
            this.lblPayboxSite.Name = "lblPayboxSite";
            this.lblPayboxSite.Size = new System.Drawing.Size(42, 18);
            this.lblPayboxSite.TabIndex = 0;
            this.lblPayboxSite.Text = "#SITE";
            // 
            // txtPayboxSite
            // 
            this.txtPayboxSite.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPayboxSite.Location = new System.Drawing.Point(200, 16);
            this.txtPayboxSite.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtPayboxSite.MaxLength = 40;
            this.txtPayboxSite.Name = "txtPayboxSite";
            this.txtPayboxSite.Size = new System.Drawing.Size(367, 23);
            this.txtPayboxSite.TabIndex = 1;
            this.txtPayboxSite.TextChanged += new System.EventHandler(this.txtPayboxField_TextChanged);
            // 
            // lblPayboxRang
            // 
            this.lblPayboxRang.AutoSize = true;
            this.lblPayboxRang.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPayboxRang.Location = new System.Drawing.Point(6, 50);
            this.lblPayboxRang.Name = "lblPayboxRang";
            this.lblPayboxRang.Size = new System.Drawing.Size(50, 18);
            this.lblPayboxRang.TabIndex = 2;
            this.lblPayboxRang.Text = "#RANG";
            // 
            // btnTesterComptePaybox
            // 
            this.btnTesterComptePaybox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTesterComptePaybox.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTesterComptePaybox.Location = new System.Drawing.Point(492, 109);
            this.btnTesterComptePaybox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnTesterComptePaybox.Name = "btnTesterComptePaybox";
            this.btnTesterComptePaybox.Size = new System.Drawing.Size(75, 23);
            this.btnTesterComptePaybox.TabIndex = 6;
            this.btnTesterComptePaybox.Text = "#Tester";
            this.btnTesterComptePaybox.UseVisualStyleBackColor = true;
            this.btnTesterComptePaybox.Click += new System.EventHandler(this.btnTesterComptePaybox_Click);
            // 
            // lblPayboxId
            // 
            this.lblPayboxId.AutoSize = true;
            this.lblPayboxId.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPayboxId.Location = new System.Drawing.Point(6, 81);
            this.lblPayboxId.Name = "lblPayboxId";
            this.lblPayboxId.Size = new System.Drawing.Size(93, 18);
            this.lblPayboxId.TabIndex = 4;
            this.lblPayboxId.Text = "#IDENTIFIANT";
            // 
            // txtPayboxId
            // 
            this.txtPayboxId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPayboxId.Location = new System.Drawing.Point(200, 78);
            this.txtPayboxId.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtPayboxId.MaxLength = 60;
            this.txtPayboxId.Name = "txtPayboxId";
            this.txtPayboxId.Size = new System.Drawing.Size(367, 23);
            this.txtPayboxId.TabIndex = 5;
            this.txtPayboxId.TextChanged += new System.EventHandler(this.txtPayboxField_TextChanged);
            // 
            // txtPayboxRang
            // 
            this.txtPayboxRang.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPayboxRang.Location = new System.Drawing.Point(200, 47);
            this.txtPayboxRang.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtPayboxRang.MaxLength = 20;
            this.txtPayboxRang.Name = "txtPayboxRang";
            this.txtPayboxRang.Size = new System.Drawing.Size(367, 23);
            this.txtPayboxRang.TabIndex = 3;
            this.txtPayboxRang.TextChanged += new System.EventHandler(this.txtPayboxField_TextChanged);
            // 
            // rdoPaiementPaybox
            // 
            this.rdoPaiementPaybox.AutoSize = true;
            this.rdoPaiementPaybox.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rdoPaiementPaybox.Location = new System.Drawing.Point(41, 288);
            this.rdoPaiementPaybox.Name = "rdoPaiementPaybox";
            this.rdoPaiementPaybox.Size = new System.Drawing.Size(139, 22);
            this.rdoPaiementPaybox.TabIndex = 4;
            this.rdoPaiementPaybox.Text = "#Paiement Paybox";
            this.rdoPaiementPaybox.UseVisualStyleBackColor = true;
            this.rdoPaiementPaybox.CheckedChanged += new System.EventHandler(this.rdoPaiement_CheckedChanged);
            // 
            // btnSaveCB
            // 
            this.btnSaveCB.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSaveCB.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSaveCB.Location = new System.Drawing.Point(803, 613);
            this.btnSaveCB.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnSaveCB.Name = "btnSaveCB";
            this.btnSaveCB.Size = new System.Drawing.Size(75, 23);
            this.btnSaveCB.TabIndex = 3;
            this.btnSaveCB.Text = "#Enregistrer";
            this.btnSaveCB.UseVisualStyleBackColor = true;
            this.btnSaveCB.Click += new System.EventHandler(this.btnSaveCB_Click);
            // 
            // gpbPayPal
            // 
            this.gpbPayPal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gpbPayPal.Controls.Add(this.lblLoginPayPal);
            this.gpbPayPal.Controls.Add(this.txtLoginPayPal);
            this.gpbPayPal.Controls.Add(this.lblPasswordPayPal);
            this.gpbPayPal.Controls.Add(this.btnTesterComptePayPal);
            this.gpbPayPal.Controls.Add(this.lblSignaturePayPal);
            this.gpbPayPal.Controls.Add(this.txtSignaturePayPal);
            this.gpbPayPal.Controls.Add(this.txtPasswordPayPal);
            this.gpbPayPal.Enabled = false;
            this.gpbPayPal.Location = new System.Drawing.Point(85, 66);
            this.gpbPayPal.Name = "gpbPayPal";
            this.gpbPayPal.Size = new System.Drawing.Size(573, 139);
            this.gpbPayPal.TabIndex = 1;
            this.gpbPayPal.TabStop = false;
            // 
            // lblLoginPayPal
            // 
            this.lblLoginPayPal.AutoSize = true;
            this.lblLoginPayPal.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLoginPayPal.Location = new System.Drawing.Point(6, 19);
            this.lblLoginPayPal.Name = "lblLoginPayPal";
            this.lblLoginPayPal.Size = new System.Drawing.Size(118, 18);
            this.lblLoginPayPal.TabIndex = 0;
            this.lblLoginPayPal.Text = "#Login du compte";
            // 
            // txtLoginPayPal
            // 
            this.txtLoginPayPal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLoginPayPal.Location = new System.Drawing.Point(200, 16);
            this.txtLoginPayPal.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtLoginPayPal.MaxLength = 40;
            this.txtLoginPayPal.Name = "txtLoginPayPal";
            this.txtLoginPayPal.Size = new System.Drawing.Size(367, 23);
            this.txtLoginPayPal.TabIndex = 1;
            this.txtLoginPayPal.TextChanged += new System.EventHandler(this.txtPayPalField_TextChanged);
            // 
            // lblPasswordPayPal
            // 
            this.lblPasswordPayPal.AutoSize = true;
            this.lblPasswordPayPal.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPasswordPayPal.Location = new System.Drawing.Point(6, 50);
            this.lblPasswordPayPal.Name = "lblPasswordPayPal";
            this.lblPasswordPayPal.Size = new System.Drawing.Size(164, 18);
            this.lblPasswordPayPal.TabIndex = 2;
            this.lblPasswordPayPal.Text = "#Mot de passe du compte";
            // 
            // btnTesterComptePayPal
            // 
            this.btnTesterComptePayPal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTesterComptePayPal.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTesterComptePayPal.Location = new System.Drawing.Point(492, 109);
            this.btnTesterComptePayPal.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnTesterComptePayPal.Name = "btnTesterComptePayPal";
            this.btnTesterComptePayPal.Size = new System.Drawing.Size(75, 23);
            this.btnTesterComptePayPal.TabIndex = 6;
            this.btnTesterComptePayPal.Text = "#Tester";
            this.btnTesterComptePayPal.UseVisualStyleBackColor = true;
            this.btnTesterComptePayPal.Click += new System.EventHandler(this.btnTesterComptePayPal_Click);
            // 
            // lblSignaturePayPal
            // 
            this.lblSignaturePayPal.AutoSize = true;
            this.lblSignaturePayPal.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSignaturePayPal.Location = new System.Drawing.Point(6, 81);
            this.lblSignaturePayPal.Name = "lblSignaturePayPal";
            this.lblSignaturePayPal.Size = new System.Drawing.Size(144, 18);
            this.lblSignaturePayPal.TabIndex = 4;
            this.lblSignaturePayPal.Text = "#Signature du compte";
            // 
            // txtSignaturePayPal
            // 
            this.txtSignaturePayPal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSignaturePayPal.Location = new System.Drawing.Point(200, 78);
            this.txtSignaturePayPal.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtSignaturePayPal.MaxLength = 60;
            this.txtSignaturePayPal.Name = "txtSignaturePayPal";
            this.txtSignaturePayPal.PasswordChar = 'X';
            this.txtSignaturePayPal.Size = new System.Drawing.Size(367, 23);
            this.txtSignaturePayPal.TabIndex = 5;
            this.txtSignaturePayPal.UseSystemPasswordChar = true;
            this.txtSignaturePayPal.TextChanged += new System.EventHandler(this.txtPayPalField_TextChanged);
            // 
            // txtPasswordPayPal
            // 
            this.txtPasswordPayPal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPasswordPayPal.Location = new System.Drawing.Point(200, 47);
            this.txtPasswordPayPal.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtPasswordPayPal.MaxLength = 20;
            this.txtPasswordPayPal.Name = "txtPasswordPayPal";
            this.txtPasswordPayPal.PasswordChar = 'X';
            this.txtPasswordPayPal.Size = new System.Drawing.Size(367, 23);
            this.txtPasswordPayPal.TabIndex = 3;
            this.txtPasswordPayPal.UseSystemPasswordChar = true;
            this.txtPasswordPayPal.TextChanged += new System.EventHandler(this.txtPayPalField_TextChanged);
            // 
            // rdoPaiementVAD
            // 
            this.rdoPaiementVAD.AutoSize = true;
            this.rdoPaiementVAD.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rdoPaiementVAD.Location = new System.Drawing.Point(41, 232);
            this.rdoPaiementVAD.Name = "rdoPaiementVAD";
            this.rdoPaiementVAD.Size = new System.Drawing.Size(119, 22);
            this.rdoPaiementVAD.TabIndex = 2;
            this.rdoPaiementVAD.Text = "#Paiement VAD";
            this.rdoPaiementVAD.UseVisualStyleBackColor = true;
            this.rdoPaiementVAD.CheckedChanged += new System.EventHandler(this.rdoPaiement_CheckedChanged);
            // 
            // rdoPaiementPayPal
            // 
            this.rdoPaiementPayPal.AutoSize = true;
            this.rdoPaiementPayPal.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rdoPaiementPayPal.Location = new System.Drawing.Point(41, 38);
            this.rdoPaiementPayPal.Name = "rdoPaiementPayPal";
            this.rdoPaiementPayPal.Size = new System.Drawing.Size(136, 22);
            this.rdoPaiementPayPal.TabIndex = 0;
            this.rdoPaiementPayPal.Text = "#Paiement PayPal";
            this.rdoPaiementPayPal.UseVisualStyleBackColor = true;
            this.rdoPaiementPayPal.CheckedChanged += new System.EventHandler(this.rdoPaiement_CheckedChanged);
            // 
            // tbpFrais
            // 
            this.tbpFrais.Controls.Add(this.chkBurnOnKiosk);
            this.tbpFrais.Controls.Add(this.txtPrixExpress);
            this.tbpFrais.Controls.Add(this.lblPrixExpress);
            this.tbpFrais.Controls.Add(this.chkRetourCmdPosteObligatoire);
            this.tbpFrais.Controls.Add(this.txtPrixCd);
            this.tbpFrais.Controls.Add(this.txtPrixIndex);
            this.tbpFrais.Controls.Add(this.lblPrixCd);
            this.tbpFrais.Controls.Add(this.lblPrixIndex);
            this.tbpFrais.Controls.Add(this.gpbFraisPecCB);
            this.tbpFrais.Controls.Add(this.chkRetourCmdPoste);
            this.tbpFrais.Controls.Add(this.txtFDPPacks);
            this.tbpFrais.Controls.Add(this.txtFDPEuros);
            this.tbpFrais.Controls.Add(this.lblFDPPacks);
            this.tbpFrais.Controls.Add(this.lblFDPEuros);
            this.tbpFrais.Controls.Add(this.btnSaveFrais);
            this.tbpFrais.ImageIndex = 8;
            this.tbpFrais.Location = new System.Drawing.Point(4, 39);
            this.tbpFrais.Name = "tbpFrais";
            this.tbpFrais.Padding = new System.Windows.Forms.Padding(3);
            this.tbpFrais.Size = new System.Drawing.Size(887, 700);
            this.tbpFrais.TabIndex = 8;
            this.tbpFrais.Text = "#Frais";
            this.tbpFrais.UseVisualStyleBackColor = true;
            // 
            // chkBurnOnKiosk
            // 
            this.chkBurnOnKiosk.AutoSize = true;
            this.chkBurnOnKiosk.Location = new System.Drawing.Point(224, 408);
            this.chkBurnOnKiosk.Name = "chkBurnOnKiosk";
            this.chkBurnOnKiosk.Size = new System.Drawing.Size(249, 22);
            this.chkBurnOnKiosk.TabIndex = 13;
            this.chkBurnOnKiosk.Text = "#Gravure CD directement sur la borne";
            this.chkBurnOnKiosk.UseVisualStyleBackColor = true;
            this.chkBurnOnKiosk.Enter += new System.EventHandler(this.chkBurnOnKiosk_Enter);
            this.chkBurnOnKiosk.Leave += new System.EventHandler(this.txtLogin_Leave);
            // 
            // txtPrixExpress
            // 
            this.txtPrixExpress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPrixExpress.Location = new System.Drawing.Point(240, 474);
            this.txtPrixExpress.Name = "txtPrixExpress";
            this.txtPrixExpress.Size = new System.Drawing.Size(638, 23);
            this.txtPrixExpress.TabIndex = 18;
            this.txtPrixExpress.TextChanged += new System.EventHandler(this.txtPrixExpress_TextChanged);
            this.txtPrixExpress.Enter += new System.EventHandler(this.txtPrixExpress_Enter);
            this.txtPrixExpress.Leave += new System.EventHandler(this.txtPrixCd_Leave);
            // 
            // lblPrixExpress
            // 
            this.lblPrixExpress.AutoSize = true;
            this.lblPrixExpress.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPrixExpress.Location = new System.Drawing.Point(24, 479);
            this.lblPrixExpress.Name = "lblPrixExpress";
            this.lblPrixExpress.Size = new System.Drawing.Size(208, 18);
            this.lblPrixExpress.TabIndex = 17;
            this.lblPrixExpress.Text = "#Frais de développement rapide";
            // 
            // chkRetourCmdPosteObligatoire
            // 
            this.chkRetourCmdPosteObligatoire.AutoSize = true;
            this.chkRetourCmdPosteObligatoire.Enabled = false;
            this.chkRetourCmdPosteObligatoire.Location = new System.Drawing.Point(527, 113);
            this.chkRetourCmdPosteObligatoire.Name = "chkRetourCmdPosteObligatoire";
            this.chkRetourCmdPosteObligatoire.Size = new System.Drawing.Size(213, 22);
            this.chkRetourCmdPosteObligatoire.TabIndex = 16;
            this.chkRetourCmdPosteObligatoire.Text = "#Retour par la poste obligatoire";
            this.chkRetourCmdPosteObligatoire.UseVisualStyleBackColor = true;
            this.chkRetourCmdPosteObligatoire.CheckedChanged += new System.EventHandler(this.chkRetourCmdPosteObligatoire_CheckedChanged);
            // 
            // txtPrixCd
            // 
            this.txtPrixCd.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPrixCd.Location = new System.Drawing.Point(241, 379);
            this.txtPrixCd.Name = "txtPrixCd";
            this.txtPrixCd.Size = new System.Drawing.Size(638, 23);
            this.txtPrixCd.TabIndex = 15;
            this.txtPrixCd.TextChanged += new System.EventHandler(this.txtPrixCd_TextChanged);
            this.txtPrixCd.Enter += new System.EventHandler(this.txtPrixCd_Enter);
            this.txtPrixCd.Leave += new System.EventHandler(this.txtPrixCd_Leave);
            // 
            // txtPrixIndex
            // 
            this.txtPrixIndex.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPrixIndex.Location = new System.Drawing.Point(241, 339);
            this.txtPrixIndex.Name = "txtPrixIndex";
            this.txtPrixIndex.Size = new System.Drawing.Size(638, 23);
            this.txtPrixIndex.TabIndex = 14;
            this.txtPrixIndex.TextChanged += new System.EventHandler(this.txtPrixIndex_TextChanged);
            this.txtPrixIndex.Enter += new System.EventHandler(this.txtPrixIndex_Enter);
            this.txtPrixIndex.Leave += new System.EventHandler(this.txtPrixIndex_Leave);
            // 
            // lblPrixCd
            // 
            this.lblPrixCd.AutoSize = true;
            this.lblPrixCd.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPrixCd.Location = new System.Drawing.Point(25, 384);
            this.lblPrixCd.Name = "lblPrixCd";
            this.lblPrixCd.Size = new System.Drawing.Size(92, 18);
            this.lblPrixCd.TabIndex = 13;
            this.lblPrixCd.Text = "#Prix d\'un CD";
            // 
            // lblPrixIndex
            // 
            this.lblPrixIndex.AutoSize = true;
            this.lblPrixIndex.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPrixIndex.Location = new System.Drawing.Point(24, 344);
            this.lblPrixIndex.Name = "lblPrixIndex";
            this.lblPrixIndex.Size = new System.Drawing.Size(110, 18);
            this.lblPrixIndex.TabIndex = 12;
            this.lblPrixIndex.Text = "#Prix d\'un index";
            // 
            // gpbFraisPecCB
            // 
            this.gpbFraisPecCB.Controls.Add(this.txtPalierCommande);
            this.gpbFraisPecCB.Controls.Add(this.txtFraisPriseEnCharge);
            this.gpbFraisPecCB.Controls.Add(this.lblPalierCommande);
            this.gpbFraisPecCB.Controls.Add(this.lblFraisPriseEnCharge);
            this.gpbFraisPecCB.Controls.Add(this.chkFraisDePriseEnChargeCommandeEurosMagasin);
            this.gpbFraisPecCB.Location = new System.Drawing.Point(8, 149);
            this.gpbFraisPecCB.Name = "gpbFraisPecCB";
            this.gpbFraisPecCB.Size = new System.Drawing.Size(867, 168);
            this.gpbFraisPecCB.TabIndex = 10;
            this.gpbFraisPecCB.TabStop = false;
            this.gpbFraisPecCB.Text = "#Frais de prise en charge CB";
            // 
            // txtPalierCommande
            // 
            this.txtPalierCommande.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPalierCommande.Location = new System.Drawing.Point(358, 85);
            this.txtPalierCommande.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtPalierCommande.MaxLength = 6;
            this.txtPalierCommande.Name = "txtPalierCommande";
            this.txtPalierCommande.Size = new System.Drawing.Size(493, 23);
            this.txtPalierCommande.TabIndex = 12;
            this.txtPalierCommande.TextChanged += new System.EventHandler(this.txtFraisPriseEnChargeOUtxtPalierCommande_TextChanged);
            this.txtPalierCommande.Enter += new System.EventHandler(this.txtPalierCommande_Enter);
            // 
            // txtFraisPriseEnCharge
            // 
            this.txtFraisPriseEnCharge.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFraisPriseEnCharge.Location = new System.Drawing.Point(358, 42);
            this.txtFraisPriseEnCharge.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtFraisPriseEnCharge.MaxLength = 6;
            this.txtFraisPriseEnCharge.Name = "txtFraisPriseEnCharge";
            this.txtFraisPriseEnCharge.Size = new System.Drawing.Size(493, 23);
            this.txtFraisPriseEnCharge.TabIndex = 10;
            this.txtFraisPriseEnCharge.TextChanged += new System.EventHandler(this.txtFraisPriseEnChargeOUtxtPalierCommande_TextChanged);
            this.txtFraisPriseEnCharge.Enter += new System.EventHandler(this.txtFraisPriseEnCharge_Enter);
            // 
            // lblPalierCommande
            // 
            this.lblPalierCommande.AutoSize = true;
            this.lblPalierCommande.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPalierCommande.Location = new System.Drawing.Point(16, 90);
            this.lblPalierCommande.Name = "lblPalierCommande";
            this.lblPalierCommande.Size = new System.Drawing.Size(324, 18);
            this.lblPalierCommande.TabIndex = 11;
            this.lblPalierCommande.Text = "#Palier à partir duquel la prise en charge disparait";
            // 
            // lblFraisPriseEnCharge
            // 
            this.lblFraisPriseEnCharge.AutoSize = true;
            this.lblFraisPriseEnCharge.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFraisPriseEnCharge.Location = new System.Drawing.Point(17, 47);
            this.lblFraisPriseEnCharge.Name = "lblFraisPriseEnCharge";
            this.lblFraisPriseEnCharge.Size = new System.Drawing.Size(200, 18);
            this.lblFraisPriseEnCharge.TabIndex = 9;
            this.lblFraisPriseEnCharge.Text = "#Montant de la prise en charge";
            // 
            // chkFraisDePriseEnChargeCommandeEurosMagasin
            // 
            this.chkFraisDePriseEnChargeCommandeEurosMagasin.AutoSize = true;
            this.chkFraisDePriseEnChargeCommandeEurosMagasin.Location = new System.Drawing.Point(216, 129);
            this.chkFraisDePriseEnChargeCommandeEurosMagasin.Name = "chkFraisDePriseEnChargeCommandeEurosMagasin";
            this.chkFraisDePriseEnChargeCommandeEurosMagasin.Size = new System.Drawing.Size(338, 22);
            this.chkFraisDePriseEnChargeCommandeEurosMagasin.TabIndex = 11;
            this.chkFraisDePriseEnChargeCommandeEurosMagasin.Text = "#Appliquer frais pour toutes les commandes en euros";
            this.chkFraisDePriseEnChargeCommandeEurosMagasin.UseVisualStyleBackColor = true;
            this.chkFraisDePriseEnChargeCommandeEurosMagasin.CheckedChanged += new System.EventHandler(this.chkFraisDePriseEnChargeCommandeEurosMagasin_CheckedChanged);
            this.chkFraisDePriseEnChargeCommandeEurosMagasin.Enter += new System.EventHandler(this.chkFraisDePriseEnChargeCommandeEurosMagasin_Enter);
            this.chkFraisDePriseEnChargeCommandeEurosMagasin.Leave += new System.EventHandler(this.txtLogin_Leave);
            // 
            // chkRetourCmdPoste
            // 
            this.chkRetourCmdPoste.AutoSize = true;
            this.chkRetourCmdPoste.Location = new System.Drawing.Point(224, 113);
            this.chkRetourCmdPoste.Name = "chkRetourCmdPoste";
            this.chkRetourCmdPoste.Size = new System.Drawing.Size(243, 22);
            this.chkRetourCmdPoste.TabIndex = 9;
            this.chkRetourCmdPoste.Text = "#Retour des commandes par la poste";
            this.chkRetourCmdPoste.UseVisualStyleBackColor = true;
            this.chkRetourCmdPoste.CheckedChanged += new System.EventHandler(this.chkRetourCmdPoste_CheckedChanged);
            this.chkRetourCmdPoste.Enter += new System.EventHandler(this.chkRetourCmdPoste_Enter);
            this.chkRetourCmdPoste.Leave += new System.EventHandler(this.txtLogin_Leave);
            // 
            // txtFDPPacks
            // 
            this.txtFDPPacks.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFDPPacks.Location = new System.Drawing.Point(240, 71);
            this.txtFDPPacks.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtFDPPacks.MaxLength = 5;
            this.txtFDPPacks.Name = "txtFDPPacks";
            this.txtFDPPacks.Size = new System.Drawing.Size(639, 23);
            this.txtFDPPacks.TabIndex = 3;
            this.txtFDPPacks.TextChanged += new System.EventHandler(this.txtFDPPacks_TextChanged);
            this.txtFDPPacks.Enter += new System.EventHandler(this.txtFDPPacks_Enter);
            this.txtFDPPacks.Leave += new System.EventHandler(this.txtLogin_Leave);
            // 
            // txtFDPEuros
            // 
            this.txtFDPEuros.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFDPEuros.Location = new System.Drawing.Point(240, 37);
            this.txtFDPEuros.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtFDPEuros.MaxLength = 6;
            this.txtFDPEuros.Name = "txtFDPEuros";
            this.txtFDPEuros.Size = new System.Drawing.Size(638, 23);
            this.txtFDPEuros.TabIndex = 1;
            this.txtFDPEuros.TextChanged += new System.EventHandler(this.txtFDPEuros_TextChanged);
            this.txtFDPEuros.Enter += new System.EventHandler(this.txtFDPEuros_Enter);
            this.txtFDPEuros.Leave += new System.EventHandler(this.txtLogin_Leave);
            // 
            // lblFDPPacks
            // 
            this.lblFDPPacks.AutoSize = true;
            this.lblFDPPacks.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFDPPacks.Location = new System.Drawing.Point(25, 74);
            this.lblFDPPacks.Name = "lblFDPPacks";
            this.lblFDPPacks.Size = new System.Drawing.Size(151, 18);
            this.lblFDPPacks.TabIndex = 2;
            this.lblFDPPacks.Text = "#Frais de ports (packs)";
            // 
            // lblFDPEuros
            // 
            this.lblFDPEuros.AutoSize = true;
            this.lblFDPEuros.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFDPEuros.Location = new System.Drawing.Point(24, 40);
            this.lblFDPEuros.Name = "lblFDPEuros";
            this.lblFDPEuros.Size = new System.Drawing.Size(150, 18);
            this.lblFDPEuros.TabIndex = 0;
            this.lblFDPEuros.Text = "#Frais de ports (euros)";
            // 
            // btnSaveFrais
            // 
            this.btnSaveFrais.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSaveFrais.Enabled = false;
            this.btnSaveFrais.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSaveFrais.Location = new System.Drawing.Point(803, 613);
            this.btnSaveFrais.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnSaveFrais.Name = "btnSaveFrais";
            this.btnSaveFrais.Size = new System.Drawing.Size(75, 23);
            this.btnSaveFrais.TabIndex = 4;
            this.btnSaveFrais.Text = "#Enregistrer";
            this.btnSaveFrais.UseVisualStyleBackColor = true;
            this.btnSaveFrais.Click += new System.EventHandler(this.btnSaveFrais_Click);
            // 
            // tbpMails
            // 
            this.tbpMails.Controls.Add(this.btnSaveMails);
            this.tbpMails.Controls.Add(this.tbcMails);
            this.tbpMails.Controls.Add(this.gbMailsMain);
            this.tbpMails.ImageIndex = 10;
            this.tbpMails.Location = new System.Drawing.Point(4, 39);
            this.tbpMails.Name = "tbpMails";
            this.tbpMails.Size = new System.Drawing.Size(887, 700);
            this.tbpMails.TabIndex = 10;
            this.tbpMails.Text = "#Mails";
            this.tbpMails.UseVisualStyleBackColor = true;
            // 
            // btnSaveMails
            // 
            this.btnSaveMails.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSaveMails.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnSaveMails.Location = new System.Drawing.Point(804, 674);
            this.btnSaveMails.Name = "btnSaveMails";
            this.btnSaveMails.Size = new System.Drawing.Size(75, 23);
            this.btnSaveMails.TabIndex = 4;
            this.btnSaveMails.Text = "#Enregistre";
            this.btnSaveMails.UseVisualStyleBackColor = true;
            this.btnSaveMails.Click += new System.EventHandler(this.btnMailsSave_Click);
            // 
            // tbcMails
            // 
            this.tbcMails.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbcMails.Controls.Add(this.tbpMailOrderCreated);
            this.tbcMails.Controls.Add(this.tbpMailOrderPrinted);
            this.tbcMails.Location = new System.Drawing.Point(8, 143);
            this.tbcMails.Name = "tbcMails";
            this.tbcMails.SelectedIndex = 0;
            this.tbcMails.Size = new System.Drawing.Size(871, 525);
            this.tbcMails.TabIndex = 1;
            // 
            // tbpMailOrderCreated
            // 
            this.tbpMailOrderCreated.Controls.Add(this.lblMailOrderCreatedBody);
            this.tbpMailOrderCreated.Controls.Add(this.lblMailOrderCreatedSubject);
            this.tbpMailOrderCreated.Controls.Add(this.txtMailOrderCreatedBody);
            this.tbpMailOrderCreated.Controls.Add(this.txtMailOrderCreatedSubject);
            this.tbpMailOrderCreated.Location = new System.Drawing.Point(4, 27);
            this.tbpMailOrderCreated.Name = "tbpMailOrderCreated";
            this.tbpMailOrderCreated.Padding = new System.Windows.Forms.Padding(3);
            this.tbpMailOrderCreated.Size = new System.Drawing.Size(863, 494);
            this.tbpMailOrderCreated.TabIndex = 0;
            this.tbpMailOrderCreated.Text = "#Mail commande créée";
            this.tbpMailOrderCreated.UseVisualStyleBackColor = true;
            // 
            // lblMailOrderCreatedBody
            // 
            this.lblMailOrderCreatedBody.AutoSize = true;
            this.lblMailOrderCreatedBody.Location = new System.Drawing.Point(19, 78);
            this.lblMailOrderCreatedBody.Name = "lblMailOrderCreatedBody";
            this.lblMailOrderCreatedBody.Size = new System.Drawing.Size(65, 18);
            this.lblMailOrderCreatedBody.TabIndex = 10;
            this.lblMailOrderCreatedBody.Text = "#Message";
            // 
            // lblMailOrderCreatedSubject
            // 
            this.lblMailOrderCreatedSubject.AutoSize = true;
            this.lblMailOrderCreatedSubject.Location = new System.Drawing.Point(19, 13);
            this.lblMailOrderCreatedSubject.Name = "lblMailOrderCreatedSubject";
            this.lblMailOrderCreatedSubject.Size = new System.Drawing.Size(46, 18);
            this.lblMailOrderCreatedSubject.TabIndex = 9;
            this.lblMailOrderCreatedSubject.Text = "#Sujet";
            // 
            // txtMailOrderCreatedBody
            // 
            this.txtMailOrderCreatedBody.AcceptsReturn = true;
            this.txtMailOrderCreatedBody.AcceptsTab = true;
            this.txtMailOrderCreatedBody.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMailOrderCreatedBody.Location = new System.Drawing.Point(22, 99);
            this.txtMailOrderCreatedBody.Multiline = true;
            this.txtMailOrderCreatedBody.Name = "txtMailOrderCreatedBody";
            this.txtMailOrderCreatedBody.ScrollBars = ((System.Windows.Forms.ScrollBars)((System.Windows.Forms.ScrollBars.Both | System.Windows.Forms.ScrollBars.Vertical)));
            this.txtMailOrderCreatedBody.Size = new System.Drawing.Size(823, 424);
            this.txtMailOrderCreatedBody.TabIndex = 8;
            // 
            // txtMailOrderCreatedSubject
            // 
            this.txtMailOrderCreatedSubject.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMailOrderCreatedSubject.Location = new System.Drawing.Point(20, 34);
            this.txtMailOrderCreatedSubject.Name = "txtMailOrderCreatedSubject";
            this.txtMailOrderCreatedSubject.Size = new System.Drawing.Size(825, 23);
            this.txtMailOrderCreatedSubject.TabIndex = 7;
            // 
            // tbpMailOrderPrinted
            // 
            this.tbpMailOrderPrinted.Controls.Add(this.lblMailOrderPrintedBody);
            this.tbpMailOrderPrinted.Controls.Add(this.lblMailOrderPrintedSubject);
            this.tbpMailOrderPrinted.Controls.Add(this.txtMailOrderPrintedBody);
            this.tbpMailOrderPrinted.Controls.Add(this.txtMailOrderPrintedSubject);
            this.tbpMailOrderPrinted.Controls.Add(this.cbMailOrderPrintedManualSend);
            this.tbpMailOrderPrinted.Location = new System.Drawing.Point(4, 27);
            this.tbpMailOrderPrinted.Name = "tbpMailOrderPrinted";
            this.tbpMailOrderPrinted.Padding = new System.Windows.Forms.Padding(3);
            this.tbpMailOrderPrinted.Size = new System.Drawing.Size(863, 494);
            this.tbpMailOrderPrinted.TabIndex = 1;
            this.tbpMailOrderPrinted.Text = "#Mail commande imprimée";
            this.tbpMailOrderPrinted.UseVisualStyleBackColor = true;
            // 
            // lblMailOrderPrintedBody
            // 
            this.lblMailOrderPrintedBody.AutoSize = true;
            this.lblMailOrderPrintedBody.Location = new System.Drawing.Point(18, 117);
            this.lblMailOrderPrintedBody.Name = "lblMailOrderPrintedBody";
            this.lblMailOrderPrintedBody.Size = new System.Drawing.Size(65, 18);
            this.lblMailOrderPrintedBody.TabIndex = 6;
            this.lblMailOrderPrintedBody.Text = "#Message";
            // 
            // lblMailOrderPrintedSubject
            // 
            this.lblMailOrderPrintedSubject.AutoSize = true;
            this.lblMailOrderPrintedSubject.Location = new System.Drawing.Point(18, 52);
            this.lblMailOrderPrintedSubject.Name = "lblMailOrderPrintedSubject";
            this.lblMailOrderPrintedSubject.Size = new System.Drawing.Size(46, 18);
            this.lblMailOrderPrintedSubject.TabIndex = 5;
            this.lblMailOrderPrintedSubject.Text = "#Sujet";
            // 
            // txtMailOrderPrintedBody
            // 
            this.txtMailOrderPrintedBody.AcceptsReturn = true;
            this.txtMailOrderPrintedBody.AcceptsTab = true;
            this.txtMailOrderPrintedBody.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMailOrderPrintedBody.Location = new System.Drawing.Point(21, 138);
            this.txtMailOrderPrintedBody.Multiline = true;
            this.txtMailOrderPrintedBody.Name = "txtMailOrderPrintedBody";
            this.txtMailOrderPrintedBody.ScrollBars = ((System.Windows.Forms.ScrollBars)((System.Windows.Forms.ScrollBars.Both | System.Windows.Forms.ScrollBars.Vertical)));
            this.txtMailOrderPrintedBody.Size = new System.Drawing.Size(823, 385);
            this.txtMailOrderPrintedBody.TabIndex = 4;
            // 
            // txtMailOrderPrintedSubject
            // 
            this.txtMailOrderPrintedSubject.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMailOrderPrintedSubject.Location = new System.Drawing.Point(19, 73);
            this.txtMailOrderPrintedSubject.Name = "txtMailOrderPrintedSubject";
            this.txtMailOrderPrintedSubject.Size = new System.Drawing.Size(825, 23);
            this.txtMailOrderPrintedSubject.TabIndex = 3;
            // 
            // cbMailOrderPrintedManualSend
            // 
            this.cbMailOrderPrintedManualSend.AutoSize = true;
            this.cbMailOrderPrintedManualSend.Location = new System.Drawing.Point(19, 20);
            this.cbMailOrderPrintedManualSend.Name = "cbMailOrderPrintedManualSend";
            this.cbMailOrderPrintedManualSend.Size = new System.Drawing.Size(522, 22);
            this.cbMailOrderPrintedManualSend.TabIndex = 2;
            this.cbMailOrderPrintedManualSend.Text = "#Envoi du mail manuel (Action requise depuis la fenêtre de gestion des commandes)";
            this.cbMailOrderPrintedManualSend.UseVisualStyleBackColor = true;
            // 
            // gbMailsMain
            // 
            this.gbMailsMain.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbMailsMain.Controls.Add(this.cbMailOrderPrintedToSend);
            this.gbMailsMain.Controls.Add(this.cbMailOrderCreatedToSend);
            this.gbMailsMain.Location = new System.Drawing.Point(8, 20);
            this.gbMailsMain.Name = "gbMailsMain";
            this.gbMailsMain.Size = new System.Drawing.Size(871, 108);
            this.gbMailsMain.TabIndex = 0;
            this.gbMailsMain.TabStop = false;
            this.gbMailsMain.Text = "#Mails à envoyer";
            // 
            // cbMailOrderPrintedToSend
            // 
            this.cbMailOrderPrintedToSend.AutoSize = true;
            this.cbMailOrderPrintedToSend.Location = new System.Drawing.Point(14, 67);
            this.cbMailOrderPrintedToSend.Name = "cbMailOrderPrintedToSend";
            this.cbMailOrderPrintedToSend.Size = new System.Drawing.Size(387, 22);
            this.cbMailOrderPrintedToSend.TabIndex = 1;
            this.cbMailOrderPrintedToSend.Text = "#Envoyer un mail au client après impression de sa commande";
            this.cbMailOrderPrintedToSend.UseVisualStyleBackColor = true;
            this.cbMailOrderPrintedToSend.CheckedChanged += new System.EventHandler(this.cbMailOrderPrintedToSend_CheckedChanged);
            // 
            // cbMailOrderCreatedToSend
            // 
            this.cbMailOrderCreatedToSend.AutoSize = true;
            this.cbMailOrderCreatedToSend.Location = new System.Drawing.Point(14, 27);
            this.cbMailOrderCreatedToSend.Name = "cbMailOrderCreatedToSend";
            this.cbMailOrderCreatedToSend.Size = new System.Drawing.Size(371, 22);
            this.cbMailOrderCreatedToSend.TabIndex = 0;
            this.cbMailOrderCreatedToSend.Text = "#Envoyer un mail au client après création de sa commande";
            this.cbMailOrderCreatedToSend.UseVisualStyleBackColor = true;
            this.cbMailOrderCreatedToSend.CheckedChanged += new System.EventHandler(this.cbMailOrderCreatedToSend_CheckedChanged);
            // 
            // tabPageCG
            // 
            this.tabPageCG.Controls.Add(this.btnPriceListDel);
            this.tabPageCG.Controls.Add(this.btnPriceListBrowse);
            this.tabPageCG.Controls.Add(this.lnkLblPriceList);
            this.tabPageCG.Controls.Add(this.lblPriceList);
            this.tabPageCG.Controls.Add(this.btnCG);
            this.tabPageCG.Controls.Add(this.rtbCG);
            this.tabPageCG.Controls.Add(this.lblCG);
            this.tabPageCG.ImageIndex = 9;
            this.tabPageCG.Location = new System.Drawing.Point(4, 39);
            this.tabPageCG.Name = "tabPageCG";
            this.tabPageCG.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageCG.Size = new System.Drawing.Size(887, 700);
            this.tabPageCG.TabIndex = 9;
            this.tabPageCG.Text = "#Conditions générales";
            this.tabPageCG.UseVisualStyleBackColor = true;
            // 
            // btnPriceListDel
            // 
            this.btnPriceListDel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPriceListDel.Location = new System.Drawing.Point(519, 670);
            this.btnPriceListDel.Name = "btnPriceListDel";
            this.btnPriceListDel.Size = new System.Drawing.Size(83, 23);
            this.btnPriceListDel.TabIndex = 7;
            this.btnPriceListDel.Text = "#Supprimer";
            this.btnPriceListDel.UseVisualStyleBackColor = true;
            this.btnPriceListDel.Click += new System.EventHandler(this.btnPriceListDel_Click);
            // 
            // btnPriceListBrowse
            // 
            this.btnPriceListBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPriceListBrowse.Location = new System.Drawing.Point(340, 670);
            this.btnPriceListBrowse.Name = "btnPriceListBrowse";
            this.btnPriceListBrowse.Size = new System.Drawing.Size(173, 23);
            this.btnPriceListBrowse.TabIndex = 6;
            this.btnPriceListBrowse.Text = "#Parcourir";
            this.btnPriceListBrowse.UseVisualStyleBackColor = true;
            this.btnPriceListBrowse.Click += new System.EventHandler(this.btnPriceListBrowse_Click);
            // 
            // lnkLblPriceList
            // 
            this.lnkLblPriceList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lnkLblPriceList.Location = new System.Drawing.Point(159, 672);
            this.lnkLblPriceList.Name = "lnkLblPriceList";
            this.lnkLblPriceList.Size = new System.Drawing.Size(175, 18);
            this.lnkLblPriceList.TabIndex = 5;
            this.lnkLblPriceList.TabStop = true;
            this.lnkLblPriceList.Text = "lnkLblPriceList";
            this.lnkLblPriceList.Click += new System.EventHandler(this.lnkLblPriceList_Click);
            // 
            // lblPriceList
            // 
            this.lblPriceList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblPriceList.AutoSize = true;
            this.lblPriceList.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPriceList.Location = new System.Drawing.Point(29, 672);
            this.lblPriceList.Name = "lblPriceList";
            this.lblPriceList.Size = new System.Drawing.Size(131, 18);
            this.lblPriceList.TabIndex = 4;
            this.lblPriceList.Text = "#Fichier des tarifs :";
            // 
            // btnCG
            // 
            this.btnCG.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCG.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnCG.Location = new System.Drawing.Point(804, 671);
            this.btnCG.Name = "btnCG";
            this.btnCG.Size = new System.Drawing.Size(75, 23);
            this.btnCG.TabIndex = 20;
            this.btnCG.Text = "#Enregistre";
            this.btnCG.UseVisualStyleBackColor = true;
            this.btnCG.Click += new System.EventHandler(this.btnCG_Click);
            // 
            // rtbCG
            // 
            this.rtbCG.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rtbCG.Location = new System.Drawing.Point(27, 39);
            this.rtbCG.MaxLength = 2000000;
            this.rtbCG.Name = "rtbCG";
            this.rtbCG.Size = new System.Drawing.Size(828, 613);
            this.rtbCG.TabIndex = 2;
            this.rtbCG.Text = "";
            this.rtbCG.Enter += new System.EventHandler(this.rtbCG_Enter);
            this.rtbCG.Leave += new System.EventHandler(this.rtbCG_Leave);
            // 
            // lblCG
            // 
            this.lblCG.AutoSize = true;
            this.lblCG.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCG.Location = new System.Drawing.Point(24, 18);
            this.lblCG.Name = "lblCG";
            this.lblCG.Size = new System.Drawing.Size(144, 18);
            this.lblCG.TabIndex = 0;
            this.lblCG.Text = "#Conditions générales";
            // 
            // tabPageConditionsVente
            // 
            this.tabPageConditionsVente.Controls.Add(this.btnConditionsVente);
            this.tabPageConditionsVente.Controls.Add(this.rtbConditionsVente);
            this.tabPageConditionsVente.Controls.Add(this.lblConditionsVente);
            this.tabPageConditionsVente.ImageIndex = 9;
            this.tabPageConditionsVente.Location = new System.Drawing.Point(4, 39);
            this.tabPageConditionsVente.Name = "tabPageConditionsVente";
            this.tabPageConditionsVente.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageConditionsVente.Size = new System.Drawing.Size(887, 700);
            this.tabPageConditionsVente.TabIndex = 11;
            this.tabPageConditionsVente.Text = "#Conditions de vente";
            this.tabPageConditionsVente.UseVisualStyleBackColor = true;
            // 
            // btnConditionsVente
            // 
            this.btnConditionsVente.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnConditionsVente.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnConditionsVente.Location = new System.Drawing.Point(804, 671);
            this.btnConditionsVente.Name = "btnConditionsVente";
            this.btnConditionsVente.Size = new System.Drawing.Size(75, 23);
            this.btnConditionsVente.TabIndex = 23;
            this.btnConditionsVente.Text = "#Enregistre";
            this.btnConditionsVente.UseVisualStyleBackColor = true;
            this.btnConditionsVente.Click += new System.EventHandler(this.btnConditionsVente_Click);
            // 
            // rtbConditionsVente
            // 
            this.rtbConditionsVente.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rtbConditionsVente.Location = new System.Drawing.Point(27, 39);
            this.rtbConditionsVente.MaxLength = 2000000;
            this.rtbConditionsVente.Name = "rtbConditionsVente";
            this.rtbConditionsVente.Size = new System.Drawing.Size(828, 613);
            this.rtbConditionsVente.TabIndex = 22;
            this.rtbConditionsVente.Text = "";
            this.rtbConditionsVente.Enter += new System.EventHandler(this.rbtConditionsVente_Enter);
            this.rtbConditionsVente.Leave += new System.EventHandler(this.rbtConditionsVente_Leave);
            // 
            // lblConditionsVente
            // 
            this.lblConditionsVente.AutoSize = true;
            this.lblConditionsVente.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblConditionsVente.Location = new System.Drawing.Point(24, 18);
            this.lblConditionsVente.Name = "lblConditionsVente";
            this.lblConditionsVente.Size = new System.Drawing.Size(138, 18);
            this.lblConditionsVente.TabIndex = 21;
            this.lblConditionsVente.Text = "#Conditions de vente";
            // 
            // imageListOnglet
            // 
            this.imageListOnglet.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListOnglet.ImageStream")));
            this.imageListOnglet.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(255)))), ((int)(((byte)(64)))));
            this.imageListOnglet.Images.SetKeyName(0, "");
            this.imageListOnglet.Images.SetKeyName(1, "");
            this.imageListOnglet.Images.SetKeyName(2, "");
            this.imageListOnglet.Images.SetKeyName(3, "");
            this.imageListOnglet.Images.SetKeyName(4, "Shop.ico");
            this.imageListOnglet.Images.SetKeyName(5, "tabcb.png");
            this.imageListOnglet.Images.SetKeyName(6, "IconConfigurationAccount.bmp");
            this.imageListOnglet.Images.SetKeyName(7, "prodtab.png");
            this.imageListOnglet.Images.SetKeyName(8, "feetab.png");
            this.imageListOnglet.Images.SetKeyName(9, "termstab.png");
            this.imageListOnglet.Images.SetKeyName(10, "mailstab.png");
            // 
            // ofdImage
            // 
            this.ofdImage.Filter = "JPG File|*.jpg";
            // 
            // ofdPriceList
            // 
            this.ofdPriceList.Title = "#Selectionnez le fichier des tarifs...";
            // 
            // chkFusionAuto
            // 
            this.chkFusionAuto.AutoSize = true;
            this.chkFusionAuto.Location = new System.Drawing.Point(251, 17);
            this.chkFusionAuto.Name = "chkFusionAuto";
            this.chkFusionAuto.Size = new System.Drawing.Size(340, 22);
            this.chkFusionAuto.TabIndex = 1;
            this.chkFusionAuto.Text = "#Automatic merge and print of albums and templates";
            this.chkFusionAuto.UseVisualStyleBackColor = true;
            this.chkFusionAuto.CheckedChanged += new System.EventHandler(this.chkFusionAuto_CheckedChanged);
            this.chkFusionAuto.Enter += new System.EventHandler(this.chkFusionAuto_Enter);
            this.chkFusionAuto.Leave += new System.EventHandler(this.txtLogin_Leave);
            // 
            // FrmPrefetch
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(895, 788);
            this.Controls.Add(this.tbcParameter);
            this.Controls.Add(this.stsDescription);
            this.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MinimumSize = new System.Drawing.Size(900, 740);
            this.Name = "FrmPrefetch";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "#Préférences";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmPrefetch_FormClosing);
            this.stsDescription.ResumeLayout(false);
            this.stsDescription.PerformLayout();
            this.tbcParameter.ResumeLayout(false);
            this.tbpCompte.ResumeLayout(false);
            this.tbpCompte.PerformLayout();
            this.tbpAdresse.ResumeLayout(false);
            this.tbpAdresse.PerformLayout();
            this.tbpServer.ResumeLayout(false);
            this.tbpServer.PerformLayout();
            this.gpbSoftUpdateMode.ResumeLayout(false);
            this.gpbSoftUpdateMode.PerformLayout();
            this.tbpProduction.ResumeLayout(false);
            this.gpbAlbums.ResumeLayout(false);
            this.gpbAlbums.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numCanalVisualisationImagesAlbums)).EndInit();
            this.gpbRetourMagasin.ResumeLayout(false);
            this.gpbRetourMagasin.PerformLayout();
            this.gpbRepProduction.ResumeLayout(false);
            this.gpbRepProduction.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numNbJoursAvantPurge)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numNbDossiersMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTpsAttenteSuppression)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTpsAttenteLecture)).EndInit();
            this.gpbDonneesTechniques.ResumeLayout(false);
            this.gpbDonneesTechniques.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numResolution)).EndInit();
            this.tbpBurn.ResumeLayout(false);
            this.tbpBurn.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ptbBandeau)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbCalibration)).EndInit();
            this.tbpOrderManager.ResumeLayout(false);
            this.tbpShop.ResumeLayout(false);
            this.tbpPayPal.ResumeLayout(false);
            this.tbpPayPal.PerformLayout();
            this.gpbPaybox.ResumeLayout(false);
            this.gpbPaybox.PerformLayout();
            this.gpbPayPal.ResumeLayout(false);
            this.gpbPayPal.PerformLayout();
            this.tbpFrais.ResumeLayout(false);
            this.tbpFrais.PerformLayout();
            this.gpbFraisPecCB.ResumeLayout(false);
            this.gpbFraisPecCB.PerformLayout();
            this.tbpMails.ResumeLayout(false);
            this.tbcMails.ResumeLayout(false);
            this.tbpMailOrderCreated.ResumeLayout(false);
            this.tbpMailOrderCreated.PerformLayout();
            this.tbpMailOrderPrinted.ResumeLayout(false);
            this.tbpMailOrderPrinted.PerformLayout();
            this.gbMailsMain.ResumeLayout(false);
            this.gbMailsMain.PerformLayout();
            this.tabPageCG.ResumeLayout(false);
            this.tabPageCG.PerformLayout();
            this.tabPageConditionsVente.ResumeLayout(false);
            this.tabPageConditionsVente.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.StatusStrip stsDescription;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelDescription;
        private System.Windows.Forms.TabControl tbcParameter;
        private System.Windows.Forms.TabPage tbpCompte;
        private System.Windows.Forms.Button btnSaveCompte;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox txtLogin;
        private System.Windows.Forms.Label lblLogin;
        private System.Windows.Forms.TabPage tbpAdresse;
        private System.Windows.Forms.TextBox txtEMail;
        private System.Windows.Forms.TextBox txtNomPrenom;
        private System.Windows.Forms.Label lblEMail;
        private System.Windows.Forms.Label lblNomPrenom;
        private System.Windows.Forms.TextBox txtCode;
        private System.Windows.Forms.Label lblCode;
        private System.Windows.Forms.TextBox txtAdrTelephone;
        private System.Windows.Forms.Label lblAdrTelephone;
        private System.Windows.Forms.TextBox txtAdrPays;
        private System.Windows.Forms.Label lblAdrPays;
        private System.Windows.Forms.TextBox txtAdrVille;
        private System.Windows.Forms.TextBox txtAdrCP;
        private System.Windows.Forms.Label lblAdrCPVille;
        private System.Windows.Forms.TextBox txtAdrBP;
        private System.Windows.Forms.Label lblAdrBP;
        private System.Windows.Forms.TextBox txtAdrLig3;
        private System.Windows.Forms.Label lblAdrLig3;
        private System.Windows.Forms.TextBox txtAdrLig2;
        private System.Windows.Forms.Label lblAdrLig2;
        private System.Windows.Forms.TextBox txtAdrLig1;
        private System.Windows.Forms.Label lblAdrLig1;
        private System.Windows.Forms.TextBox txtAdrIdent;
        private System.Windows.Forms.Label lblAdrIdentite;
        private System.Windows.Forms.Button btnSaveAdresse;
        private System.Windows.Forms.TextBox txtMagasin;
        private System.Windows.Forms.Label lblMagasin;
        private System.Windows.Forms.TabPage tbpServer;
        private System.Windows.Forms.GroupBox gpbSoftUpdateMode;
        private System.Windows.Forms.ComboBox cbPBupdMode;
        private System.Windows.Forms.ComboBox cbHTPupdMode;
        private System.Windows.Forms.Label lblPBupdMode;
        private System.Windows.Forms.Label lblHPTupdMode;
        private System.Windows.Forms.CheckBox chkMagasinSecurise;
        private System.Windows.Forms.Label lblDomaine;
        private System.Windows.Forms.TextBox txtNomPC;
        private System.Windows.Forms.TextBox txtLoginWindows;
        private System.Windows.Forms.Label lblLoginWindows;
        private System.Windows.Forms.Button btnSaveServer;
        private System.Windows.Forms.TextBox txtURL;
        private System.Windows.Forms.Label lblURL;
        private System.Windows.Forms.TabPage tbpProduction;
        private System.Windows.Forms.GroupBox gpbAlbums;
        private System.Windows.Forms.CheckBox cbPrintPageOrderOnSheets;
        private System.Windows.Forms.Button buttonCreateOrCleanFolders;
        private System.Windows.Forms.TextBox txtMargeSecu;
        private System.Windows.Forms.Label lblPhotMargeSecu;
        private System.Windows.Forms.Button btnSelectCheminCommandesAlbums;
        private System.Windows.Forms.TextBox txtCheminCommandesAlbums;
        private System.Windows.Forms.Label lblCheminCommandesAlbums;
        private System.Windows.Forms.CheckBox chkEZControler;
        private System.Windows.Forms.Button btnSelectCheminFusionAlbum;
        private System.Windows.Forms.TextBox txtCheminFusionAlbum;
        private System.Windows.Forms.Label lblCheminFusionAlbum;
        private System.Windows.Forms.Label lblCheminCommandesAlbumsNonValidees;
        private System.Windows.Forms.Button btnSelectCheminCommandesAlbumsNonValidees;
        private System.Windows.Forms.TextBox txtCheminCommandesAlbumsNonValidees;
        private System.Windows.Forms.Button btnSelectCheminEZControlerManuel;
        private System.Windows.Forms.TextBox txtCheminEZControlerInput;
        private System.Windows.Forms.Label lblCheminEZControlerInput;
        private System.Windows.Forms.NumericUpDown numCanalVisualisationImagesAlbums;
        private System.Windows.Forms.Label lblCanalVisualisationImagesAlbums;
        private System.Windows.Forms.TextBox txtFeuillesDansUnCm;
        private System.Windows.Forms.Label lblFeuillesDansUnCm;
        private System.Windows.Forms.Button btnSelectCheminSortieEZControler;
        private System.Windows.Forms.TextBox txtCheminSortieEZControler;
        private System.Windows.Forms.Label lblCheminSortieEZControler;
        private System.Windows.Forms.Button btnSelectCheminAPurgerEZControler;
        private System.Windows.Forms.TextBox txtCheminAPurgerEZControler;
        private System.Windows.Forms.Label lblCheminAPurgerEZControler;
        private System.Windows.Forms.Button btnSaveProd;
        private System.Windows.Forms.GroupBox gpbRetourMagasin;
        private System.Windows.Forms.Button btnSelectCheminTemporaire;
        private System.Windows.Forms.TextBox txtCheminTemporaire;
        private System.Windows.Forms.Label lblCheminTemporaire;
        private System.Windows.Forms.GroupBox gpbRepProduction;
        private System.Windows.Forms.CheckBox chkWaitingOrder;
        private System.Windows.Forms.Label lblNbJoursAvantPurge;
        private System.Windows.Forms.Button btnSelectWaitingOrder;
        private System.Windows.Forms.TextBox txtCheminWaitingOrder;
        private System.Windows.Forms.NumericUpDown numNbJoursAvantPurge;
        private System.Windows.Forms.Label lblNbDossiersMax;
        private System.Windows.Forms.NumericUpDown numNbDossiersMax;
        private System.Windows.Forms.Button btnSelectCheminCommandesTirees;
        private System.Windows.Forms.TextBox txtCheminCommandesTirees;
        private System.Windows.Forms.Label lblCheminCommandesTirees;
        private System.Windows.Forms.Label lblCheminCommandes;
        private System.Windows.Forms.TextBox txtCheminCommandes;
        private System.Windows.Forms.NumericUpDown numTpsAttenteSuppression;
        private System.Windows.Forms.Button btnSelectCheminArchives;
        private System.Windows.Forms.NumericUpDown numTpsAttenteLecture;
        private System.Windows.Forms.Label lblCheminArchives;
        private System.Windows.Forms.Label lblTpsAttenteSuppression;
        private System.Windows.Forms.Button btnSelectCheminCommandes;
        private System.Windows.Forms.Label lblTpsAttenteLecture;
        private System.Windows.Forms.TextBox txtCheminArchives;
        private System.Windows.Forms.GroupBox gpbDonneesTechniques;
        private System.Windows.Forms.CheckBox chkOrderMergeOnly;
        private System.Windows.Forms.CheckBox chkImpressionBordereauKioskExclude;
        private System.Windows.Forms.CheckBox chkCommandeExpress;
        private System.Windows.Forms.CheckBox chkImpressionImageCommande;
        private System.Windows.Forms.NumericUpDown numResolution;
        private System.Windows.Forms.CheckBox chkDemarrerServiceRapatriementCmds;
        private System.Windows.Forms.CheckBox chkImpressionAutoBordereauCmd;
        private System.Windows.Forms.Label lblResolution;
        private System.Windows.Forms.TabPage tbpBurn;
        private System.Windows.Forms.PictureBox ptbBandeau;
        private System.Windows.Forms.PictureBox ptbCalibration;
        private System.Windows.Forms.Button btnSelectBandeau;
        private System.Windows.Forms.Button btnSelectCalibration;
        private System.Windows.Forms.Button btnSaveBurn;
        private System.Windows.Forms.Label lblBandeau;
        private System.Windows.Forms.Label lblCalibration;
        private System.Windows.Forms.TabPage tbpOrderManager;
        private System.Windows.Forms.Button btnSaveOrdersManager;
        private System.Windows.Forms.TabPage tbpShop;
        private System.Windows.Forms.Button btnSaveShop;
        private System.Windows.Forms.TabPage tbpPayPal;
        private System.Windows.Forms.GroupBox gpbPaybox;
        private System.Windows.Forms.Label lblPayboxSite;
        private System.Windows.Forms.TextBox txtPayboxSite;
        private System.Windows.Forms.Label lblPayboxRang;
        private System.Windows.Forms.Button btnTesterComptePaybox;
        private System.Windows.Forms.Label lblPayboxId;
        private System.Windows.Forms.TextBox txtPayboxId;
        private System.Windows.Forms.TextBox txtPayboxRang;
        private System.Windows.Forms.RadioButton rdoPaiementPaybox;
        private System.Windows.Forms.Button btnSaveCB;
        private System.Windows.Forms.GroupBox gpbPayPal;
        private System.Windows.Forms.Label lblLoginPayPal;
        private System.Windows.Forms.TextBox txtLoginPayPal;
        private System.Windows.Forms.Label lblPasswordPayPal;
        private System.Windows.Forms.Button btnTesterComptePayPal;
        private System.Windows.Forms.Label lblSignaturePayPal;
        private System.Windows.Forms.TextBox txtSignaturePayPal;
        private System.Windows.Forms.TextBox txtPasswordPayPal;
        private System.Windows.Forms.RadioButton rdoPaiementVAD;
        private System.Windows.Forms.RadioButton rdoPaiementPayPal;
        private System.Windows.Forms.TabPage tbpFrais;
        private System.Windows.Forms.CheckBox chkBurnOnKiosk;
        private System.Windows.Forms.TextBox txtPrixExpress;
        private System.Windows.Forms.Label lblPrixExpress;
        private System.Windows.Forms.CheckBox chkRetourCmdPosteObligatoire;
        private System.Windows.Forms.TextBox txtPrixCd;
        private System.Windows.Forms.TextBox txtPrixIndex;
        private System.Windows.Forms.Label lblPrixCd;
        private System.Windows.Forms.Label lblPrixIndex;
        private System.Windows.Forms.GroupBox gpbFraisPecCB;
        private System.Windows.Forms.TextBox txtPalierCommande;
        private System.Windows.Forms.TextBox txtFraisPriseEnCharge;
        private System.Windows.Forms.Label lblPalierCommande;
        private System.Windows.Forms.Label lblFraisPriseEnCharge;
        private System.Windows.Forms.CheckBox chkFraisDePriseEnChargeCommandeEurosMagasin;
        private System.Windows.Forms.CheckBox chkRetourCmdPoste;
        private System.Windows.Forms.TextBox txtFDPPacks;
        private System.Windows.Forms.TextBox txtFDPEuros;
        private System.Windows.Forms.Label lblFDPPacks;
        private System.Windows.Forms.Label lblFDPEuros;
        private System.Windows.Forms.Button btnSaveFrais;
        private System.Windows.Forms.TabPage tbpMails;
        private System.Windows.Forms.Button btnSaveMails;
        private System.Windows.Forms.TabControl tbcMails;
        private System.Windows.Forms.TabPage tbpMailOrderCreated;
        private System.Windows.Forms.Label lblMailOrderCreatedBody;
        private System.Windows.Forms.Label lblMailOrderCreatedSubject;
        private System.Windows.Forms.TextBox txtMailOrderCreatedBody;
        private System.Windows.Forms.TextBox txtMailOrderCreatedSubject;
        private System.Windows.Forms.TabPage tbpMailOrderPrinted;
        private System.Windows.Forms.Label lblMailOrderPrintedBody;
        private System.Windows.Forms.Label lblMailOrderPrintedSubject;
        private System.Windows.Forms.TextBox txtMailOrderPrintedBody;
        private System.Windows.Forms.TextBox txtMailOrderPrintedSubject;
        private System.Windows.Forms.CheckBox cbMailOrderPrintedManualSend;
        private System.Windows.Forms.GroupBox gbMailsMain;
        private System.Windows.Forms.CheckBox cbMailOrderPrintedToSend;
        private System.Windows.Forms.CheckBox cbMailOrderCreatedToSend;
        private System.Windows.Forms.TabPage tabPageCG;
        private System.Windows.Forms.Button btnPriceListDel;
        private System.Windows.Forms.Button btnPriceListBrowse;
        private System.Windows.Forms.LinkLabel lnkLblPriceList;
        private System.Windows.Forms.Label lblPriceList;
        private System.Windows.Forms.Button btnCG;
        private System.Windows.Forms.RichTextBox rtbCG;
        private System.Windows.Forms.Label lblCG;
        private System.Windows.Forms.TabPage tabPageConditionsVente;
        private System.Windows.Forms.Button btnConditionsVente;
        private System.Windows.Forms.RichTextBox rtbConditionsVente;
        private System.Windows.Forms.Label lblConditionsVente;
        private System.Windows.Forms.ImageList imageListOnglet;
        private System.Windows.Forms.OpenFileDialog ofdImage;
        private System.Windows.Forms.FolderBrowserDialog fbdRepertoire;
        private System.Windows.Forms.OpenFileDialog ofdPriceList;
        private System.Windows.Forms.CheckBox chkFusionAuto;
    }
}
