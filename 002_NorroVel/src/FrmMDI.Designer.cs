using System;
using System.Windows.Forms;

namespace NorroVel
{
    partial class FrmMDI
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private static ToolStripMenuItem MenuItem(string name, string text, EventHandler click)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(text);
            item.Name = name;
            if (click != null)
                item.Click += click;
            return item;
        }

        private static ToolStripButton Button(string name, string text, EventHandler click)
        {
            ToolStripButton button = new ToolStripButton(text);
            button.Name = name;
            button.DisplayStyle = ToolStripItemDisplayStyle.Image;
            button.ToolTipText = text;
            button.Click += click;
            return button;
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();

            // File menu
            this.newToolStripMenuItem = MenuItem("newToolStripMenuItem", "&New customer...", this.newToolStripMenuItem_Click);
            this.newBorneToolStripMenuItem = MenuItem("newBorneToolStripMenuItem", "New &kiosk...", this.newBorneToolStripMenuItem_Click);
            this.nouveauTirageToolStripMenuItem = MenuItem("nouveauTirageToolStripMenuItem", "New &print...", this.nouveauTirageToolStripMenuItem_Click);
            this.nouvelAlbumToolStripMenuItem = MenuItem("nouvelAlbumToolStripMenuItem", "New &album...", this.nouvelAlbumToolStripMenuItem_Click);
            this.nouveauCanalToolStripMenuItem = MenuItem("nouveauCanalToolStripMenuItem", "New &channel...", this.nouveauCanalToolStripMenuItem_Click);
            this.nouvelAssistantCDToolStripMenuItem = MenuItem("nouvelAssistantCDToolStripMenuItem", "New assistant &CD...", this.nouvelAssistantCDToolStripMenuItem_Click);
            this.optionsToolStripMenuItem = MenuItem("optionsToolStripMenuItem", "&Options...", this.optionsToolStripMenuItem_Click);
            this.exitToolStripMenuItem = MenuItem("exitToolStripMenuItem", "E&xit", this.exitToolStripMenuItem_Click);
            this.fileMenu = MenuItem("fileMenu", "&File", null);
            this.fileMenu.DropDownItems.AddRange(new ToolStripItem[] {
                this.newToolStripMenuItem, this.newBorneToolStripMenuItem, this.nouveauTirageToolStripMenuItem,
                this.nouvelAlbumToolStripMenuItem, this.nouveauCanalToolStripMenuItem, this.nouvelAssistantCDToolStripMenuItem,
                new ToolStripSeparator(), this.optionsToolStripMenuItem, new ToolStripSeparator(), this.exitToolStripMenuItem });

            // Catalogues menu
            this.catalogueTiragesToolStripMenuItem = MenuItem("catalogueTiragesToolStripMenuItem", "&Prints", this.catalogueTiragesToolStripMenuItem_Click);
            this.catalogueAlbumsToolStripMenuItem = MenuItem("catalogueAlbumsToolStripMenuItem", "&Albums", this.catalogueAlbumsToolStripMenuItem_Click);
            this.catalogueGammeAlbumsToolStripMenuItem = MenuItem("catalogueGammeAlbumsToolStripMenuItem", "Album &range", this.catalogueGammeAlbumsToolStripMenuItem_Click);
            this.selectionGammeAlbumToolStripMenuItem = MenuItem("selectionGammeAlbumToolStripMenuItem", "Album range &selection...", this.selectionGammeAlbumToolStripMenuItem_Click);
            this.catalogueCanauxToolStripMenuItem = MenuItem("catalogueCanauxToolStripMenuItem", "C&hannels", this.catalogueCanauxToolStripMenuItem_Click);
            this.catalogueClientsToolStripMenuItem = MenuItem("catalogueClientsToolStripMenuItem", "&Customers", this.catalogueClientsToolStripMenuItem_Click);
            this.catalogueBornesToolStripMenuItem = MenuItem("catalogueBornesToolStripMenuItem", "&Kiosks", this.catalogueBornesToolStripMenuItem_Click);
            this.catalogueAssistantsCDMenuItem = MenuItem("catalogueAssistantsCDMenuItem", "Assistant C&Ds", this.catalogueAssistantsCDMenuItem_Click);
            this.catalogueGroupesProduitsToolStripMenuItem = MenuItem("catalogueGroupesProduitsToolStripMenuItem", "Product &groups (prints)...", this.catalogueGroupesProduitsToolStripMenuItem_Click);
            this.catalogueGroupesProduitsTemplateToolStripMenuItem = MenuItem("catalogueGroupesProduitsTemplateToolStripMenuItem", "Product groups (&templates)...", this.catalogueGroupesProduitsTemplateToolStripMenuItem_Click);
            this.tiragesToolStripMenuItem = MenuItem("tiragesToolStripMenuItem", "&Catalogues", null);
            this.tiragesToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.catalogueTiragesToolStripMenuItem, this.catalogueAlbumsToolStripMenuItem, this.catalogueGammeAlbumsToolStripMenuItem,
                this.selectionGammeAlbumToolStripMenuItem, this.catalogueCanauxToolStripMenuItem, new ToolStripSeparator(),
                this.catalogueClientsToolStripMenuItem, this.catalogueBornesToolStripMenuItem, this.catalogueAssistantsCDMenuItem, new ToolStripSeparator(),
                this.catalogueGroupesProduitsToolStripMenuItem, this.catalogueGroupesProduitsTemplateToolStripMenuItem });

            // Orders menu
            this.serviceDeTraitementsDesCommandesToolStripMenuItem = MenuItem("serviceDeTraitementsDesCommandesToolStripMenuItem", "Order &retrieval service", this.serviceDeTraitementsDesCommandesToolStripMenuItem_Click);
            this.ALVIRIOOrderManagerToolStripMenuItem = MenuItem("ALVIRIOOrderManagerToolStripMenuItem", "Order &manager", this.ALVIRIOOrderManagerToolStripMenuItem_Click);
            this.ALVIRIOShopToolStripMenuItem = MenuItem("ALVIRIOShopToolStripMenuItem", "&Shop import", this.ALVIRIOShopToolStripMenuItem_Click);
            this.GestionBornesToolStripMenuItem = MenuItem("GestionBornesToolStripMenuItem", "&Kiosk manager", this.GestionBornesToolStripMenuItem_Click);
            this.PrintManagerToolStripMenuItem = MenuItem("PrintManagerToolStripMenuItem", "Slip &printer...", this.PrintManagerToolStripMenuItem_Click);
            this.messageGeneralToolStripMenuItem = MenuItem("messageGeneralToolStripMenuItem", "&General message...", this.messageGeneralToolStripMenuItem_Click);
            this.commandesToolStripMenuItem = MenuItem("commandesToolStripMenuItem", "&Orders", null);
            this.commandesToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.serviceDeTraitementsDesCommandesToolStripMenuItem, this.ALVIRIOOrderManagerToolStripMenuItem, this.ALVIRIOShopToolStripMenuItem,
                this.GestionBornesToolStripMenuItem, new ToolStripSeparator(), this.PrintManagerToolStripMenuItem, this.messageGeneralToolStripMenuItem });

            // Tools menu
            this.uninstallPackageToolStripMenuItem = MenuItem("uninstallPackageToolStripMenuItem", "&Uninstall a language pack...", this.uninstallPackageToolStripMenuItem_Click);
            this.packagesToolStripMenuItem = MenuItem("packagesToolStripMenuItem", "&Tools", null);
            this.packagesToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.uninstallPackageToolStripMenuItem });

            // View menu
            this.toolBarToolStripMenuItem = MenuItem("toolBarToolStripMenuItem", "&Toolbar", this.toolBarToolStripMenuItem_Click);
            this.toolBarToolStripMenuItem.CheckOnClick = true;
            this.toolBarToolStripMenuItem.Checked = true;
            this.statusBarToolStripMenuItem = MenuItem("statusBarToolStripMenuItem", "&Status bar", this.statusBarToolStripMenuItem_Click);
            this.statusBarToolStripMenuItem.CheckOnClick = true;
            this.statusBarToolStripMenuItem.Checked = true;
            this.bigIconsToolStripMenuItem = MenuItem("bigIconsToolStripMenuItem", "&Large icons", this.bigIconsToolStripMenuItem_Click);
            this.smallIconsToolStripMenuItem = MenuItem("smallIconsToolStripMenuItem", "S&mall icons", this.smallIconsToolStripMenuItem_Click);
            this.bigIconsToolStripMenuItem.Checked = true;
            this.iconsToolStripMenuItem = MenuItem("iconsToolStripMenuItem", "&Icons", null);
            this.iconsToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.bigIconsToolStripMenuItem, this.smallIconsToolStripMenuItem });
            this.viewMenu = MenuItem("viewMenu", "&View", null);
            this.viewMenu.DropDownItems.AddRange(new ToolStripItem[] { this.toolBarToolStripMenuItem, this.statusBarToolStripMenuItem, this.iconsToolStripMenuItem });

            // Windows menu
            this.cascadeToolStripMenuItem = MenuItem("cascadeToolStripMenuItem", "&Cascade", this.cascadeToolStripMenuItem_Click);
            this.tileVerticalToolStripMenuItem = MenuItem("tileVerticalToolStripMenuItem", "Tile &vertical", this.tileVerticalToolStripMenuItem_Click);
            this.tileHorizontalToolStripMenuItem = MenuItem("tileHorizontalToolStripMenuItem", "Tile &horizontal", this.tileHorizontalToolStripMenuItem_Click);
            this.arrangeIconsToolStripMenuItem = MenuItem("arrangeIconsToolStripMenuItem", "&Arrange icons", this.arrangeIconsToolStripMenuItem_Click);
            this.closeAllToolStripMenuItem = MenuItem("closeAllToolStripMenuItem", "C&lose all", this.closeAllToolStripMenuItem_Click);
            this.windowsMenu = MenuItem("windowsMenu", "&Windows", null);
            this.windowsMenu.DropDownItems.AddRange(new ToolStripItem[] {
                this.cascadeToolStripMenuItem, this.tileVerticalToolStripMenuItem, this.tileHorizontalToolStripMenuItem,
                this.arrangeIconsToolStripMenuItem, this.closeAllToolStripMenuItem });

            // Help menu
            this.updateToolStripMenuItem = MenuItem("updateToolStripMenuItem", "Check for &updates...", this.updateToolStripMenuItem_Click);
            this.helpMenu = MenuItem("helpMenu", "&Help", null);
            this.helpMenu.DropDownItems.AddRange(new ToolStripItem[] { this.updateToolStripMenuItem });

            this.menuStrip = new MenuStrip();
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.MdiWindowListItem = this.windowsMenu;
            this.menuStrip.Items.AddRange(new ToolStripItem[] {
                this.fileMenu, this.tiragesToolStripMenuItem, this.commandesToolStripMenuItem, this.packagesToolStripMenuItem,
                this.viewMenu, this.windowsMenu, this.helpMenu });

            // Toolbar
            this.newToolStripButton = Button("newToolStripButton", "New customer", this.newToolStripMenuItem_Click);
            this.catalogueClientsToolStripButton = Button("catalogueClientsToolStripButton", "Customers", this.catalogueClientsToolStripMenuItem_Click);
            this.nouvelAssistantCDToolStripButton = Button("nouvelAssistantCDToolStripButton", "New assistant CD", this.nouvelAssistantCDToolStripMenuItem_Click);
            this.ALVIRIOOrderManagerToolStripButton = Button("ALVIRIOOrderManagerToolStripButton", "Order manager", this.ALVIRIOOrderManagerToolStripMenuItem_Click);
            this.ALVIRIOBorneManagerToolStripButton = Button("ALVIRIOBorneManagerToolStripButton", "Kiosk manager", this.GestionBornesToolStripMenuItem_Click);
            this.ServiceRapatriementCmdsToolStripButton = Button("ServiceRapatriementCmdsToolStripButton", "Start / stop order retrieval", this.ServiceRapatriementCmdsToolStripButton_Click);
            this.toolStrip = new ToolStrip();
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip.Items.AddRange(new ToolStripItem[] {
                this.newToolStripButton, this.catalogueClientsToolStripButton, this.nouvelAssistantCDToolStripButton, new ToolStripSeparator(),
                this.ALVIRIOOrderManagerToolStripButton, this.ALVIRIOBorneManagerToolStripButton, new ToolStripSeparator(),
                this.ServiceRapatriementCmdsToolStripButton });

            // Status bar with the diagnostics icon
            this.toolStripDiagnostics = new ToolStripStatusLabel();
            this.toolStripDiagnostics.Name = "toolStripDiagnostics";
            this.toolStripDiagnostics.Text = "Diagnostics";
            this.toolStripDiagnostics.Click += new EventHandler(this.toolStripDiagnostics_Click);
            this.statusStrip = new StatusStrip();
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Items.Add(this.toolStripDiagnostics);

            this.timerDiagnostics = new Timer(this.components);
            this.timerDiagnostics.Tick += new EventHandler(this.timerDiagnostics_Tick);
            this.bgwDiagnostics = new System.ComponentModel.BackgroundWorker();
            this.bgwDiagnostics.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwDiagnostics_DoWork);
            this.bgwDiagnostics.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwDiagnostics_RunWorkerCompleted);

            // FrmMDI
            this.SuspendLayout();
            this.ClientSize = new System.Drawing.Size(1024, 700);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.menuStrip);
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStrip;
            this.Name = "FrmMDI";
            this.Text = "NorroVel";
            this.WindowState = FormWindowState.Maximized;
            this.Load += new EventHandler(this.FrmMDI_Load);
            this.FormClosing += new FormClosingEventHandler(this.FrmMDI_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private MenuStrip menuStrip;
        private ToolStrip toolStrip;
        private StatusStrip statusStrip;
        private ToolStripMenuItem fileMenu;
        private ToolStripMenuItem newToolStripMenuItem;
        private ToolStripMenuItem newBorneToolStripMenuItem;
        private ToolStripMenuItem nouveauTirageToolStripMenuItem;
        private ToolStripMenuItem nouvelAlbumToolStripMenuItem;
        private ToolStripMenuItem nouveauCanalToolStripMenuItem;
        private ToolStripMenuItem nouvelAssistantCDToolStripMenuItem;
        private ToolStripMenuItem optionsToolStripMenuItem;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem tiragesToolStripMenuItem;
        private ToolStripMenuItem catalogueTiragesToolStripMenuItem;
        private ToolStripMenuItem catalogueAlbumsToolStripMenuItem;
        private ToolStripMenuItem catalogueGammeAlbumsToolStripMenuItem;
        private ToolStripMenuItem selectionGammeAlbumToolStripMenuItem;
        private ToolStripMenuItem catalogueCanauxToolStripMenuItem;
        private ToolStripMenuItem catalogueClientsToolStripMenuItem;
        private ToolStripMenuItem catalogueBornesToolStripMenuItem;
        private ToolStripMenuItem catalogueAssistantsCDMenuItem;
        private ToolStripMenuItem catalogueGroupesProduitsToolStripMenuItem;
        private ToolStripMenuItem catalogueGroupesProduitsTemplateToolStripMenuItem;
        private ToolStripMenuItem commandesToolStripMenuItem;
        private ToolStripMenuItem serviceDeTraitementsDesCommandesToolStripMenuItem;
        private ToolStripMenuItem ALVIRIOOrderManagerToolStripMenuItem;
        private ToolStripMenuItem ALVIRIOShopToolStripMenuItem;
        private ToolStripMenuItem GestionBornesToolStripMenuItem;
        private ToolStripMenuItem PrintManagerToolStripMenuItem;
        private ToolStripMenuItem messageGeneralToolStripMenuItem;
        private ToolStripMenuItem packagesToolStripMenuItem;
        private ToolStripMenuItem uninstallPackageToolStripMenuItem;
        private ToolStripMenuItem viewMenu;
        private ToolStripMenuItem toolBarToolStripMenuItem;
        private ToolStripMenuItem statusBarToolStripMenuItem;
        private ToolStripMenuItem iconsToolStripMenuItem;
        private ToolStripMenuItem bigIconsToolStripMenuItem;
        private ToolStripMenuItem smallIconsToolStripMenuItem;
        private ToolStripMenuItem windowsMenu;
        private ToolStripMenuItem cascadeToolStripMenuItem;
        private ToolStripMenuItem tileVerticalToolStripMenuItem;
        private ToolStripMenuItem tileHorizontalToolStripMenuItem;
        private ToolStripMenuItem arrangeIconsToolStripMenuItem;
        private ToolStripMenuItem closeAllToolStripMenuItem;
        private ToolStripMenuItem helpMenu;
        private ToolStripMenuItem updateToolStripMenuItem;
        private ToolStripButton newToolStripButton;
        private ToolStripButton catalogueClientsToolStripButton;
        private ToolStripButton nouvelAssistantCDToolStripButton;
        private ToolStripButton ALVIRIOOrderManagerToolStripButton;
        private ToolStripButton ALVIRIOBorneManagerToolStripButton;
        private ToolStripButton ServiceRapatriementCmdsToolStripButton;
        private ToolStripStatusLabel toolStripDiagnostics;
        private Timer timerDiagnostics;
        private System.ComponentModel.BackgroundWorker bgwDiagnostics;
    }
}
