/*
 * Shows the album name and description fields of the album wizard, fills blank ones from the
 * source product chosen earlier, and writes every edit straight back into the wizard's shared
 * album object. RefreshScreen takes the album and source from the parent's AlbumData and fills the
 * five text boxes while _InitEnCours is raised, then enables Next only when there is a name that
 * is not blank. Each change in any box copies all five boxes into the album and checks Next again.
 * The Previous and Next buttons hand control back to the parent with this step's number.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.Tools;

namespace NorroVel
{
    /// <summary>
    /// Etape 2 de l'assistant album : nom et descriptions que le consommateur verra pour l'album,
    /// avec le nombre maximum de cadres par page du format choisi à l'étape 1.
    /// </summary>
    public class UcAlbumWizardStep2 : UserControl
    {
        /// <summary>
        /// The wizard that owns the shared AlbumData and moves between steps.
        /// </summary>
        private FrmAlbumWizard _WizardParent;
        private Translator _Translator;
        /// <summary>
        /// The same object as the parent's AlbumData.Album, so edits made here reach the other
        /// steps without any copying; each RefreshScreen takes it again.
        /// </summary>
        private AlbumPhotographe _Album;
        /// <summary>
        /// Vrai pendant le remplissage des champs, pour que TextChanged n'écrase pas l'album avec des champs pas encore remplis
        /// </summary>
        private bool _InitEnCours;

        private System.ComponentModel.IContainer components = null;
        private Label lblTitle;
        private Label lblNbCadres;
        private Label lblNomAlbum;
        private TextBox txtNomAlbum;
        private Label lblDescriptionAlbum;
        private TextBox txtDescriptionAlbum;
        private Label lblCouleurMatiereAlbum;
        private TextBox txtCouleurMatiereAlbum;
        private Label lblTypeReliureAlbum;
        private TextBox txtTypeReliureAlbum;
        private Label lblDescriptionReliureAlbum;
        private TextBox txtDescriptionReliureAlbum;
        private Button btnPrecedent;
        private Button btnSuivant;

        public UcAlbumWizardStep2(FrmAlbumWizard wizardParent, Translator translator)
        {
            InitializeComponent();
            _WizardParent = wizardParent;
            _Translator = translator;
            _Translator.Translation(this);
            RefreshScreen();
        }

        /// <summary>
        /// Recharge l'écran : le modèle source a pu changer à l'étape 1. Les libellés vides sont
        /// proposés à partir du modèle.
        /// </summary>
        public void RefreshScreen()
        {
            _Album = _WizardParent.AlbumData.Album;
            AlbumZenrotix source = _WizardParent.AlbumData.ProduitSource;
            if (source != null)
            {
                // Only empty fields take the model's values, so a name typed earlier is kept when
                // the user goes back to step 1 and returns; the two description fields have no
                // source value and are left alone.
                if (string.IsNullOrEmpty(_Album.NomAlbumPhotographe)) _Album.NomAlbumPhotographe = source.NomModeleZenrotix;
                if (string.IsNullOrEmpty(_Album.CouleurMatierePhotographe)) _Album.CouleurMatierePhotographe = source.CouleurMatiereZenrotix;
                if (string.IsNullOrEmpty(_Album.TypeReliurePhotographe)) _Album.TypeReliurePhotographe = source.NomReliureZenrotix;
            }
            // Without the flag, setting txtNomAlbum would fire txt_TextChanged and copy the old
            // contents of the other boxes into the album, for example overwriting the description
            // before its box is filled.
            _InitEnCours = true;
            txtNomAlbum.Text = _Album.NomAlbumPhotographe;
            txtDescriptionAlbum.Text = _Album.DescriptionAlbumPhotographe;
            txtCouleurMatiereAlbum.Text = _Album.CouleurMatierePhotographe;
            txtTypeReliureAlbum.Text = _Album.TypeReliurePhotographe;
            txtDescriptionReliureAlbum.Text = _Album.DescriptionReliurePhotographe;
            _InitEnCours = false;
            lblNbCadres.Text = string.Format(_Translator.GetTranslationDflt("UcAlbumWizardStep2.lblNbCadres.Text", "#Nombre maximum de cadres par page : {0}"), _WizardParent.AlbumData.NbCadresMaxiParPage);
            btnSuivant.Enabled = NextStepPossible();
        }

        /// <summary>
        /// Le nom de l'album est obligatoire (des espaces seuls ne comptent pas).
        /// </summary>
        private bool NextStepPossible()
        {
            // For example, "   " is not empty but trims to "", so Next stays disabled.
            return !string.IsNullOrEmpty(txtNomAlbum.Text) && txtNomAlbum.Text.Trim() != "";
        }

        private void UcAlbumWizardStep2_Load(object sender, EventArgs e)
        {
            // The step position comes from the parent at load time and replaces the fixed "2 / 9"
            // placeholder text set in InitializeComponent.
            lblTitle.Text = string.Format(_Translator.GetTranslationDflt("UcAlbumWizardStep2.lblTitle.Text", "#Etape {0} / {1} : Nom de l'album"), _WizardParent.CurrentStep(this), _WizardParent.StepCount);
        }

        private void txt_TextChanged(object sender, EventArgs e)
        {
            if (_InitEnCours) return;
            // All five boxes are copied, whichever one changed, so the album always matches the
            // whole screen.
            _Album.NomAlbumPhotographe = txtNomAlbum.Text;
            _Album.DescriptionAlbumPhotographe = txtDescriptionAlbum.Text;
            _Album.CouleurMatierePhotographe = txtCouleurMatiereAlbum.Text;
            _Album.TypeReliurePhotographe = txtTypeReliureAlbum.Text;
            _Album.DescriptionReliurePhotographe = txtDescriptionReliureAlbum.Text;
            btnSuivant.Enabled = NextStepPossible();
        }

        private void btnPrecedent_Click(object sender, EventArgs e)
        {
            // The step passes its own number, 2, and the parent decides which step to show.
            _WizardParent.Previous(2);
        }

        private void btnSuivant_Click(object sender, EventArgs e)
        {
            _WizardParent.Next(2);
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
            lblTitle = new Label { AutoSize = true, Location = new Point(3, 0), Font = new Font("Trebuchet MS", 14.25F, FontStyle.Bold | FontStyle.Italic), ForeColor = SystemColors.ControlLight, Text = "#Etape 2 / 9 : Nom de l'album" };
            lblNbCadres = new Label { AutoSize = true, Location = new Point(3, 40) };
            lblNomAlbum = new Label { AutoSize = true, Location = new Point(3, 80), Text = "#Nom de l'album :" };
            txtNomAlbum = new TextBox { Location = new Point(250, 77), Size = new Size(400, 23), MaxLength = 100 };
            lblDescriptionAlbum = new Label { AutoSize = true, Location = new Point(3, 115), Text = "#Description :" };
            txtDescriptionAlbum = new TextBox { Location = new Point(250, 112), Size = new Size(400, 80), Multiline = true, MaxLength = 500 };
            lblCouleurMatiereAlbum = new Label { AutoSize = true, Location = new Point(3, 210), Text = "#Couleur / matière :" };
            txtCouleurMatiereAlbum = new TextBox { Location = new Point(250, 207), Size = new Size(400, 23), MaxLength = 100 };
            lblTypeReliureAlbum = new Label { AutoSize = true, Location = new Point(3, 245), Text = "#Type de reliure :" };
            txtTypeReliureAlbum = new TextBox { Location = new Point(250, 242), Size = new Size(400, 23), MaxLength = 100 };
            lblDescriptionReliureAlbum = new Label { AutoSize = true, Location = new Point(3, 280), Text = "#Description de la reliure :" };
            txtDescriptionReliureAlbum = new TextBox { Location = new Point(250, 277), Size = new Size(400, 80), Multiline = true, MaxLength = 500 };
            foreach (TextBox t in new TextBox[] { txtNomAlbum, txtDescriptionAlbum, txtCouleurMatiereAlbum, txtTypeReliureAlbum, txtDescriptionReliureAlbum })
            {
                t.TextChanged += new EventHandler(txt_TextChanged);
            }
            btnPrecedent = new Button { Font = new Font("Trebuchet MS", 8.25F), Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Location = new Point(613, 567), Size = new Size(87, 23), Text = "#Précédent", UseVisualStyleBackColor = true };
            btnPrecedent.Click += new EventHandler(btnPrecedent_Click);
            btnSuivant = new Button { Font = new Font("Trebuchet MS", 8.25F), Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Location = new Point(706, 567), Size = new Size(87, 23), Text = "#Suivant", UseVisualStyleBackColor = true };
            btnSuivant.Click += new EventHandler(btnSuivant_Click);

            SuspendLayout();
            AutoScaleDimensions = new SizeF(7F, 18F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.Transparent;
            Font = new Font("Trebuchet MS", 9.75F);
            Controls.AddRange(new Control[] { lblTitle, lblNbCadres, lblNomAlbum, txtNomAlbum, lblDescriptionAlbum, txtDescriptionAlbum, lblCouleurMatiereAlbum, txtCouleurMatiereAlbum,
                lblTypeReliureAlbum, txtTypeReliureAlbum, lblDescriptionReliureAlbum, txtDescriptionReliureAlbum, btnPrecedent, btnSuivant });
            Name = "UcAlbumWizardStep2";
            Size = new Size(800, 600);
            Load += new EventHandler(UcAlbumWizardStep2_Load);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
