using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.Tools;

namespace NorroVel
{
    /// <summary>
    /// Etape 7 de l'assistant album : gamme de fonds proposée par défaut au consommateur
    /// (GammeFondId), parmi les gammes de la famille de fonds du modèle pour le format des pages.
    /// </summary>
    public class UcAlbumWizardStep7 : UserControl
    {
        private FrmAlbumWizard _WizardParent;
        private Translator _Translator;
        private List<int> _VignettesChargees = new List<int>();

        private System.ComponentModel.IContainer components = null;
        private Label lblTitle;
        private Label lblQuest;
        private ListView lvwGammes;
        private ImageList imlGammes;
        private Button btnPrecedent;
        private Button btnSuivant;

        public UcAlbumWizardStep7(FrmAlbumWizard wizardParent, Translator translator)
        {
            InitializeComponent();
            _WizardParent = wizardParent;
            _Translator = translator;
            _Translator.Translation(this);
            RefreshScreen();
        }

        /// <summary>
        /// Recharge la liste des gammes (rechargées par l'assistant avant chaque passage).
        /// </summary>
        public void RefreshScreen()
        {
            Unload();
            AlbumsHelper.ChargerImages();
            AlbumPhotographe album = _WizardParent.AlbumData.Album;
            List<GammeFond> gammes = _WizardParent.AlbumData.GammeFonds;

            lvwGammes.BeginUpdate();
            lvwGammes.Items.Clear();
            imlGammes.Images.Clear();
            ListViewItem selection = null;
            if (gammes != null)
            {
                foreach (GammeFond gamme in gammes)
                {
                    ListViewItem item = new ListViewItem(gamme.Description);
                    item.Tag = gamme;
                    ImageAlbum vignette = (gamme.Image != null) ? AlbumsHelper.GetImageAlbum(gamme.Image.VignetteId) : null;
                    if (vignette != null && vignette.Image != null)
                    {
                        _VignettesChargees.Add(gamme.Image.VignetteId);
                        imlGammes.Images.Add(new Bitmap(vignette.Image, imlGammes.ImageSize));
                        item.ImageIndex = imlGammes.Images.Count - 1;
                    }
                    lvwGammes.Items.Add(item);
                    if (gamme.Id == album.GammeFondId)
                    {
                        selection = item;
                    }
                }
            }
            lvwGammes.EndUpdate();
            if (selection != null)
            {
                selection.Selected = true;
                selection.EnsureVisible();
            }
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

        /// <summary>
        /// Une gamme doit être choisie dès que le serveur en propose.
        /// </summary>
        private bool NextStepPossible()
        {
            return lvwGammes.Items.Count == 0 || lvwGammes.SelectedItems.Count == 1;
        }

        private void UcAlbumWizardStep7_Load(object sender, EventArgs e)
        {
            lblTitle.Text = string.Format(_Translator.GetTranslationDflt("UcAlbumWizardStep7.lblTitle.Text", "#Etape {0} / {1} : Fonds"), _WizardParent.CurrentStep(this), _WizardParent.StepCount);
        }

        private void lvwGammes_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvwGammes.SelectedItems.Count == 1)
            {
                GammeFond gamme = (GammeFond)lvwGammes.SelectedItems[0].Tag;
                _WizardParent.AlbumData.Album.GammeFondId = gamme.Id;
            }
            btnSuivant.Enabled = NextStepPossible();
        }

        private void btnPrecedent_Click(object sender, EventArgs e)
        {
            Unload();
            _WizardParent.Previous(7);
        }

        private void btnSuivant_Click(object sender, EventArgs e)
        {
            Unload();
            _WizardParent.Next(7);
        }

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
            lblTitle = new Label { AutoSize = true, Location = new Point(3, 0), Font = new Font("Trebuchet MS", 14.25F, FontStyle.Bold | FontStyle.Italic), ForeColor = SystemColors.ControlLight, Text = "#Etape 7 / 9 : Fonds" };
            lblQuest = new Label { AutoSize = true, Location = new Point(3, 40), Text = "#Quelle gamme de fonds proposer par défaut ?" };
            imlGammes = new ImageList(components) { ImageSize = new Size(96, 96), ColorDepth = ColorDepth.Depth24Bit };
            lvwGammes = new ListView { Location = new Point(6, 65), Size = new Size(788, 480), LargeImageList = imlGammes, MultiSelect = false, HideSelection = false };
            lvwGammes.SelectedIndexChanged += new EventHandler(lvwGammes_SelectedIndexChanged);
            btnPrecedent = new Button { Font = new Font("Trebuchet MS", 8.25F), Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Location = new Point(613, 567), Size = new Size(87, 23), Text = "#Précédent", UseVisualStyleBackColor = true };
            btnPrecedent.Click += new EventHandler(btnPrecedent_Click);
            btnSuivant = new Button { Font = new Font("Trebuchet MS", 8.25F), Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Location = new Point(706, 567), Size = new Size(87, 23), Text = "#Suivant", UseVisualStyleBackColor = true };
            btnSuivant.Click += new EventHandler(btnSuivant_Click);

            SuspendLayout();
            AutoScaleDimensions = new SizeF(7F, 18F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.Transparent;
            Font = new Font("Trebuchet MS", 9.75F);
            Controls.AddRange(new Control[] { lblTitle, lblQuest, lvwGammes, btnPrecedent, btnSuivant });
            Name = "UcAlbumWizardStep7";
            Size = new Size(800, 600);
            Load += new EventHandler(UcAlbumWizardStep7_Load);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
