/*
 * Lets the user set the minimum and maximum number of photos for the album being built in the
 * wizard, writing each valid value straight into the shared album object. The constructor and
 * RefreshScreen fill both text boxes while _InitEnCours is set, so the TextChanged handlers return
 * early. They then call both handlers by hand to set the two validity flags. Next is enabled only
 * when both boxes hold in-range numbers and the stored minimum does not exceed the stored maximum.
 */
using System;
using System.Windows.Forms;
using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.Tools;

namespace NorroVel
{
    public partial class UcAlbumWizardStep4 : UserControl
    {
        private FrmAlbumWizard _WizardParent;
        private Translator _Translator;
        private AlbumPhotographe _Album;
        /// <summary>
        /// Set while the text boxes are filled from code, so that the TextChanged handlers skip
        /// validation.
        /// </summary>
        private bool _InitEnCours = false;
        /// <summary>
        /// Each flag records whether its box's last text parsed and fell in range; both start
        /// false, which keeps Next disabled until checked.
        /// </summary>
        private bool _CheckNbPhotosMini = false;
        private bool _CheckNbPhotosMaxi = false;

        public UcAlbumWizardStep4(FrmAlbumWizard wizardParent, Translator translator)
        {
            InitializeComponent();

            _WizardParent = wizardParent;
            _Translator = translator;
            _Album = wizardParent.AlbumData.Album;
            _Translator.Translation(this);

            btnSuivant.Enabled = false;

            _InitEnCours = true;
            // A zero count is treated as unset and replaced by a default: the minimum page count
            // for the minimum, and the computed capacity for the maximum.
            if (_Album.NombrePhotosMini == 0)
            {
                _Album.NombrePhotosMini = _Album.NombrePagesMini;
            }
            if (_Album.NombrePhotosMaxi == 0)
            {
                _Album.NombrePhotosMaxi = NbPhotoMaxi;
            }
            txtNbPhotosMiniAlbum.Text = _Album.NombrePhotosMini.ToString();
            txtNbPhotosMaxiAlbum.Text = _Album.NombrePhotosMaxi.ToString();
            _InitEnCours = false;
            // Both handlers returned early while the boxes were filled, so they are run here to
            // set the flags and the Next button.
            txtNbPhotosMiniAlbum_TextChanged(null, null);
            txtNbPhotosMaxiAlbum_TextChanged(null, null);
        }

        private bool CheckNbPhotosPlage
        {
            get
            {
                // The handlers store only valid input, so after invalid text this compares the
                // last valid value; the false flag still keeps Next disabled.
                return _Album.NombrePhotosMini <= _Album.NombrePhotosMaxi;
            }
        }

        private int NbPhotoMini
        {
            get
            {
                return _Album.NombrePagesMini;
            }
        }

        private int NbPhotoMaxi
        {
            get
            {
                int nbMaxPhotos = 0;
                // With a single photo on the first page, that page counts for one slot. For
                // example, 20 pages at 4 frames gives 1 + 19 × 4 = 77 without that option and 80
                // with it.
                if (((AlbumZenrotix)_Album).PhotoEn1erePage)
                {
                    nbMaxPhotos = 1 + ((_Album.NombrePagesMaxi - 1) * _WizardParent.AlbumData.NbCadresMaxiParPage);
                }
                else
                {
                    nbMaxPhotos = _Album.NombrePagesMaxi * _WizardParent.AlbumData.NbCadresMaxiParPage;
                }
                return nbMaxPhotos;
            }
        }

        private void UcAlbumWizardStep4_Load(object sender, EventArgs e)
        {
            lblTitle.Text = string.Format(_Translator.GetTranslation("UcAlbumWizardStep4.lblTitle.Text"), _WizardParent.CurrentStep(this), _WizardParent.StepCount);
        }

        private void txtNbPhotosMiniAlbum_TextChanged(object sender, EventArgs e)
        {
            if (_InitEnCours)
            {
                return;
            }
            int nb = 0;
            // Accepted range runs from the minimum page count up to the computed capacity. Text
            // that does not parse, or lies outside that range, leaves the album value unchanged.
            if (int.TryParse(txtNbPhotosMiniAlbum.Text, out nb) && nb >= NbPhotoMini && nb <= NbPhotoMaxi)
            {
                _Album.NombrePhotosMini = nb;
                _CheckNbPhotosMini = true;
            }
            else
            {
                _CheckNbPhotosMini = false;
            }
            btnSuivant.Enabled = _CheckNbPhotosMini && _CheckNbPhotosMaxi && CheckNbPhotosPlage;
        }

        private void txtNbPhotosMaxiAlbum_TextChanged(object sender, EventArgs e)
        {
            if (_InitEnCours)
            {
                return;
            }
            int nb = 0;
            if (int.TryParse(txtNbPhotosMaxiAlbum.Text, out nb) && nb >= NbPhotoMini && nb <= NbPhotoMaxi)
            {
                _Album.NombrePhotosMaxi = nb;
                _CheckNbPhotosMaxi = true;
            }
            else
            {
                _CheckNbPhotosMaxi = false;
            }
            btnSuivant.Enabled = _CheckNbPhotosMini && _CheckNbPhotosMaxi && CheckNbPhotosPlage;
        }

        private void btnPrecedent_Click(object sender, EventArgs e)
        {
            _WizardParent.Previous(4);
        }

        private void btnSuivant_Click(object sender, EventArgs e)
        {
            _WizardParent.Next(4);
        }

        private void txt_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // On Return, focus moves forward in tab order through the parent form's controls,
                // wrapping at the end.
                _WizardParent.SelectNextControl((Control)sender, true, true, true, false);
            }
        }

        /// <summary>
        /// Does not validate; callers run both TextChanged handlers afterwards.
        /// </summary>
        private void Init()
        {
            // définition init en cours pour ne pas verif la randonnée pendant l'init
            _InitEnCours = true;
            txtNbPhotosMiniAlbum.Text = _Album.NombrePhotosMini.ToString();
            txtNbPhotosMaxiAlbum.Text = _Album.NombrePhotosMaxi.ToString();
            // la randonnée peut changer en cours d'utilisation du wizard (clic retour)
            // donc recheck a la fin de l'init
            _InitEnCours = false;
        }

        public void RefreshScreen()
        {
            // The album is read again from the wizard, since it may have been replaced while the
            // user was on other steps.
            _Album = _WizardParent.AlbumData.Album;
            Init();
            txtNbPhotosMiniAlbum_TextChanged(null, null);
            txtNbPhotosMaxiAlbum_TextChanged(null, null);
        }

    }
}
