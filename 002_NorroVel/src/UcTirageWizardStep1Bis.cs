/*
 * Lets the user choose which image presents a print, along with its name prefix and whether its
 * format is hidden. Reload re-reads the print from the wizard data and lists template or print
 * images as thumbnails, depending on the print's flags, preselecting the one matching
 * IdImageTirage. Selecting an image, editing the prefix or toggling the checkbox writes straight
 * into that print. Thumbnails fetched through AlbumsHelper are recorded so Unload can release
 * them. Unload runs at the start of each Reload and before either button navigates.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.Tools;

namespace NorroVel
{
    /// <summary>
    /// Etape 3 de l'assistant tirage : image présentée au consommateur (IdImageTirage), préfixe du
    /// nom et affichage du format. Les images proposées sont celles des tirages ou des templates
    /// selon le type du tirage.
    /// </summary>
    public class UcTirageWizardStep1Bis : UserControl
    {
        #region Attributs
        private FrmTirageWizard _WizardParent;
        private Translator _Translator;
        private Tirage _Tirage;
        /// <summary>
        /// Vignettes chargées pour la liste, déchargées par Unload
        /// </summary>
        private List<int> _VignettesChargees = new List<int>();

        private System.ComponentModel.IContainer components = null;
        private Label lblTitle;
        private Label lblQuestImage;
        private ListView lvwImages;
        private ImageList imlImages;
        private Label lblPrefixe;
        private TextBox txtPrefixe;
        private CheckBox chkMasquerFormat;
        private Button btnPrecedent;
        private Button btnSuivant;
        #endregion

        #region Propriétés
        /// <summary>
        /// Numéro de l'étape passé au formatage du titre, à Next et à Previous.
        /// </summary>
        public int Step
        {
            // The same value drives the title, Next and Previous, so changing it moves all three
            // together.
            get { return 3; }
        }

        /// <summary>
        /// Images proposées : celles des templates pour un template, sinon celles des tirages.
        /// </summary>
        private List<ImageTirage> Images
        {
            get
            {
                // Evaluated on every access against the current print, so a type change between
                // passes switches the list; either list may be null, which callers handle.
                return (_Tirage.Template || _Tirage.TemplateCalendrierMois) ? _WizardParent.TirageData.ImageTemplates : _WizardParent.TirageData.ImageTirages;
            }
        }
        #endregion

        #region Constructeur
        public UcTirageWizardStep1Bis(FrmTirageWizard wizardParent, Translator translator)
        {
            InitializeComponent();
            _WizardParent = wizardParent;
            _Translator = translator;
            _Translator.Translation(this);
            lblTitle.Text = _WizardParent.FormaterTitreEtape(Step, lblTitle.Text);
            Reload();
        }
        #endregion

        #region Méthodes publiques
        /// <summary>
        /// Recharge l'écran depuis les données du tirage (le type a pu changer depuis le premier passage).
        /// </summary>
        public void Reload()
        {
            _Tirage = _WizardParent.TirageData.Tirage;
            // Releases the previous pass's thumbnails before the list is rebuilt.
            Unload();
            AlbumsHelper.ChargerImages();

            lvwImages.BeginUpdate();
            lvwImages.Items.Clear();
            // Clearing the image list along with the items restarts indexes at zero, so Count - 1
            // below is the bitmap just added.
            imlImages.Images.Clear();
            ListViewItem selection = null;
            if (Images != null)
            {
                foreach (ImageTirage image in Images)
                {
                    ListViewItem item = new ListViewItem(image.Id.ToString());
                    item.Tag = image;
                    ImageAlbum vignette = AlbumsHelper.GetImageAlbum(image.ImageSD.VignetteId);
                    // An image without a thumbnail is still listed, just without a picture, and
                    // its id is not recorded for release.
                    if (vignette != null && vignette.Image != null)
                    {
                        _VignettesChargees.Add(image.ImageSD.VignetteId);
                        // The thumbnail is scaled to the image list's 96x96 size so every tile
                        // matches.
                        imlImages.Images.Add(new Bitmap(vignette.Image, imlImages.ImageSize));
                        item.ImageIndex = imlImages.Images.Count - 1;
                    }
                    lvwImages.Items.Add(item);
                    if (image.Id == _Tirage.IdImageTirage)
                    {
                        // If several images share the id, the last one is kept.
                        selection = item;
                    }
                }
            }
            lvwImages.EndUpdate();
            if (selection != null)
            {
                // Selecting after EndUpdate lets EnsureVisible scroll to the item; this raises
                // SelectedIndexChanged, which writes the same id back.
                selection.Selected = true;
                selection.EnsureVisible();
            }

            txtPrefixe.Text = _Tirage.Prefixe;
            chkMasquerFormat.Checked = _Tirage.MasquerFormatTirage;
            // Computed here as well because no selection event fires when nothing matches.
            btnSuivant.Enabled = NextStepPossible();
        }

        /// <summary>
        /// Libère les vignettes chargées pour la liste.
        /// </summary>
        public void Unload()
        {
            foreach (int id in _VignettesChargees)
            {
                AlbumsHelper.UnloadImageAlbum(id);
            }
            _VignettesChargees.Clear();
        }
        #endregion

        #region Méthodes privées
        /// <summary>
        /// Une image doit être choisie dès que le serveur en propose : sans image, le tirage n'est
        /// pas affiché au consommateur.
        /// </summary>
        private bool NextStepPossible()
        {
            // With no image offered (a null or empty list), Next is allowed; otherwise exactly one
            // must be selected, and MultiSelect is off so at most one can be.
            return (Images == null || Images.Count == 0 || lvwImages.SelectedItems.Count == 1);
        }
        #endregion

        #region Evènements
        private void lvwImages_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Deselecting also raises this event: the print keeps its previous image id, but Next
            // is disabled.
            if (lvwImages.SelectedItems.Count == 1)
            {
                _Tirage.IdImageTirage = ((ImageTirage)lvwImages.SelectedItems[0].Tag).Id;
            }
            btnSuivant.Enabled = NextStepPossible();
        }

        private void txtPrefixe_TextChanged(object sender, EventArgs e)
        {
            _Tirage.Prefixe = txtPrefixe.Text;
        }

        private void chkMasquerFormat_CheckedChanged(object sender, EventArgs e)
        {
            _Tirage.MasquerFormatTirage = chkMasquerFormat.Checked;
        }

        private void btnPrecedent_Click(object sender, EventArgs e)
        {
            // Released before leaving in both directions, so the list can only show thumbnails
            // again after a Reload.
            Unload();
            _WizardParent.Previous(Step);
        }

        private void btnSuivant_Click(object sender, EventArgs e)
        {
            Unload();
            _WizardParent.Next(Step);
        }
        #endregion

        #region Code généré par le Concepteur de composants
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            lblTitle = new Label { AutoSize = true, Location = new Point(3, 0), Font = new Font("Trebuchet MS", 14.25F, FontStyle.Bold | FontStyle.Italic), ForeColor = SystemColors.ControlLight, Text = "#Image et nom du tirage" };
            lblQuestImage = new Label { AutoSize = true, Location = new Point(3, 40), Text = "#Quelle image présente ce tirage ?" };
            imlImages = new ImageList(components) { ImageSize = new Size(96, 96), ColorDepth = ColorDepth.Depth24Bit };
            lvwImages = new ListView { Location = new Point(6, 65), Size = new Size(788, 380), LargeImageList = imlImages, MultiSelect = false, HideSelection = false };
            lvwImages.SelectedIndexChanged += new EventHandler(lvwImages_SelectedIndexChanged);
            lblPrefixe = new Label { AutoSize = true, Location = new Point(3, 462), Text = "#Préfixe du nom :" };
            txtPrefixe = new TextBox { Location = new Point(180, 459), Size = new Size(300, 23), MaxLength = 50 };
            txtPrefixe.TextChanged += new EventHandler(txtPrefixe_TextChanged);
            chkMasquerFormat = new CheckBox { AutoSize = true, Location = new Point(6, 495), Text = "#Masquer le format dans le nom du tirage" };
            chkMasquerFormat.CheckedChanged += new EventHandler(chkMasquerFormat_CheckedChanged);
            btnPrecedent = new Button { Font = new Font("Trebuchet MS", 8.25F), Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Location = new Point(613, 567), Size = new Size(87, 23), Text = "#Précédent", UseVisualStyleBackColor = true };
            btnPrecedent.Click += new EventHandler(btnPrecedent_Click);
            btnSuivant = new Button { Font = new Font("Trebuchet MS", 8.25F), Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Location = new Point(706, 567), Size = new Size(87, 23), Text = "#Suivant", UseVisualStyleBackColor = true };
            btnSuivant.Click += new EventHandler(btnSuivant_Click);

            SuspendLayout();
            AutoScaleDimensions = new SizeF(7F, 18F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.Transparent;
            Font = new Font("Trebuchet MS", 9.75F);
            Controls.AddRange(new Control[] { lblTitle, lblQuestImage, lvwImages, lblPrefixe, txtPrefixe, chkMasquerFormat, btnPrecedent, btnSuivant });
            Name = "UcTirageWizardStep1Bis";
            Size = new Size(800, 600);
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }
}
