using System;
using System.Drawing;
using System.Windows.Forms;
using Zenrotix.Tools;

namespace NorroVel
{
    /// <summary>
    /// Permet de choisir la présence d'une photo en première page à l'aide de deux radios
    /// </summary>
    public partial class UcGammeAlbumWizardStep3 : UserControl
    {
        FrmGammeAlbumWizard _WizardParent;
        Translator _Translator;
        
        /// <summary>
        /// Constructeur par défaut
        /// </summary>
        public UcGammeAlbumWizardStep3(FrmGammeAlbumWizard wizardParent, Translator translator)
        {
            InitializeComponent();

            _WizardParent = wizardParent;
            _Translator = translator;
            _Translator.Translation(this);
            btnSuivant.Enabled = false;

            ChargementImages();

            // Each option is enabled only when at least one product matches it. A disabled option
            // is also unchecked, so a choice that no product allows can never reach
            // PhotoEn1erePage.
            if (wizardParent.GammeAlbumData.NombreProduitsAvecPhotoEn1erePage > 0)
                rdoAvecPhotoEnPremierePage.Enabled = true;
            else //s'il n'y a aucun produit qui correspond à la règle "avec photo en première page", on désactive l'option et on refuse
            {                
                rdoAvecPhotoEnPremierePage.Enabled = false;
                rdoAvecPhotoEnPremierePage.Checked = false;
            }
            if (wizardParent.GammeAlbumData.NombreProduitsSansPhotoEn1erePage > 0)
                rdoSansPhotoEnPremierePage.Enabled = true;
            else //s'il n'y a aucun produit qui correspond à la règle "sans photo en première page", on désactive l'option et on refuse
            {                
                rdoSansPhotoEnPremierePage.Enabled = false;
                rdoSansPhotoEnPremierePage.Checked = false;
            }

            // When only one option is available it is checked here, so the user can go on without
            // clicking.
            if (rdoAvecPhotoEnPremierePage.Enabled && !rdoSansPhotoEnPremierePage.Enabled) //si il n'y a pas de produits sans photo en première page
                rdoAvecPhotoEnPremierePage.Checked = true;
            if (!rdoAvecPhotoEnPremierePage.Enabled && rdoSansPhotoEnPremierePage.Enabled) //si il n'y a pas de produits avec photo en première page
                rdoSansPhotoEnPremierePage.Checked = true;

            // When no product matches either option, both stay unchecked and Next stays disabled.
            if (!rdoAvecPhotoEnPremierePage.Enabled && !rdoSansPhotoEnPremierePage.Enabled) //pas de produit disponible : à ce nivel normalement l'option n'est même pas propos‚e !
            {                
                rdoAvecPhotoEnPremierePage.Checked = false;
                rdoSansPhotoEnPremierePage.Checked = false;
            }

            // Neither radio is checked by the designer. So when both options are available, Next
            // stays disabled until the user picks one.
            btnSuivant.Enabled = rdoAvecPhotoEnPremierePage.Checked || rdoSansPhotoEnPremierePage.Checked;
        }          

      
        /// <summary>
        /// Chargement des images avec ou sans photo en première page
        /// </summary>
        private void ChargementImages()
        {
            // If an image cannot be loaded, the exception is swallowed and that picture box stays
            // empty. The step still works through the radios.
            try
            {
                pboAvecPhotoEnPremierePage.Image = _Translator.GetDataImage("PictureWithPhotoFirstPage");
                pboSansPhotoEnPremierePage.Image = _Translator.GetDataImage("PictureWithoutPhotoFirstPage");
            }
            catch { }
        }
        
        /// <summary>
        /// Méthode permettant de raffraichir l'affichage avec des nouvelles données.
        /// </summary>
        public void RefreshDisplay()
        {
            // This applies the same rules as the constructor, with the new counts, so the two
            // blocks must be kept in step. When both options stay available, the earlier choice is
            // kept.
            if (_WizardParent.GammeAlbumData.NombreProduitsAvecPhotoEn1erePage > 0)
                rdoAvecPhotoEnPremierePage.Enabled = true;
            else //s'il n'y a aucun produit qui correspond à la règle "avec photo en première page", on désactive l'option et on refuse
            {
                rdoAvecPhotoEnPremierePage.Enabled = false;
                rdoAvecPhotoEnPremierePage.Checked = false;
            }
            if (_WizardParent.GammeAlbumData.NombreProduitsSansPhotoEn1erePage > 0)
                rdoSansPhotoEnPremierePage.Enabled = true;
            else //s'il n'y a aucun produit qui correspond à la règle "sans photo en première page", on désactive l'option et on refuse
            {
                rdoSansPhotoEnPremierePage.Enabled = false;
                rdoSansPhotoEnPremierePage.Checked = false;
            }

            if (rdoAvecPhotoEnPremierePage.Enabled && !rdoSansPhotoEnPremierePage.Enabled) //si il n'y a pas de produits sans photo en première page
                rdoAvecPhotoEnPremierePage.Checked = true;
            if (!rdoAvecPhotoEnPremierePage.Enabled && rdoSansPhotoEnPremierePage.Enabled) //si il n'y a pas de produits avec photo en première page
                rdoSansPhotoEnPremierePage.Checked = true;

            if (!rdoAvecPhotoEnPremierePage.Enabled && !rdoSansPhotoEnPremierePage.Enabled) //pas de produit disponible : à ce nivel normalement l'option n'est même pas propos‚e !
            {
                rdoAvecPhotoEnPremierePage.Checked = false;
                rdoSansPhotoEnPremierePage.Checked = false;
            }

            btnSuivant.Enabled = rdoAvecPhotoEnPremierePage.Checked || rdoSansPhotoEnPremierePage.Checked;
        }
        #region Events

        /// <summary>
        /// Au chargement du composant, on traduit la page.
        /// </summary>
        private void UcGammeAlbumWizardStep3_Load(object sender, EventArgs e)
        {
            // The translated title gets the current step as argument 0 and the step count as
            // argument 1.
            lblTitle.Text = String.Format(_Translator.GetTranslation("UcGammeAlbumWizardStep3.lblTitle.Text"), _WizardParent.CurrentStep(this), _WizardParent.StepCount);
        }

        private void btnPrecedent_Click(object sender, EventArgs e)
        {
            // Next gets the same number, so both must change together if this step is moved.
            _WizardParent.Previous(3);
        }

        private void btnSuivant_Click(object sender, EventArgs e)
        {
            if (rdoAvecPhotoEnPremierePage.Checked || rdoSansPhotoEnPremierePage.Checked)
            {
                // True means "with a photo on the first page" and false means "without". The guard
                // above ensures one of the two was chosen.
                _WizardParent.GammeAlbumData.PhotoEn1erePage = rdoAvecPhotoEnPremierePage.Checked;
                _WizardParent.Next(3);
            }
        }

        private void txt_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                _WizardParent.SelectNextControl((Control)sender, true, true, true, false);
        }

        //mémorise le choix de la présence d'une photo en première page
        private void pboAvecPhotoEnPremierePage_Click(object sender, EventArgs e)
        {
            // Clicking a picture selects its option only when that option is enabled. Checking it
            // unchecks the other radio, and CheckedChanged then updates Next.
            if (rdoAvecPhotoEnPremierePage.Enabled && !rdoAvecPhotoEnPremierePage.Checked)
                rdoAvecPhotoEnPremierePage.Checked = true;
        }

        //mémorise le choix de l'absence d'une photo en première page
        private void pboSansPhotoEnPremierePage_Click(object sender, EventArgs e)
        {
            if (rdoSansPhotoEnPremierePage.Enabled && !rdoSansPhotoEnPremierePage.Checked)
                rdoSansPhotoEnPremierePage.Checked = true;
        }

        private void rdoAvecPhotoEnPremierePage_CheckedChanged(object sender, EventArgs e)
        {
            btnSuivant.Enabled = rdoAvecPhotoEnPremierePage.Checked || rdoSansPhotoEnPremierePage.Checked;
        }

        private void rdoSansPhotoEnPremierePage_CheckedChanged(object sender, EventArgs e)
        {
            btnSuivant.Enabled = rdoAvecPhotoEnPremierePage.Checked || rdoSansPhotoEnPremierePage.Checked;
        }

        //affiche la petite main lorsque le pointeur passe au dessus d'une image
        private void pboAvecPhotoEnPremierePage_MouseEnter(object sender, EventArgs e)
        {
            // Both picture boxes share this handler and the MouseLeave one.
            this.Cursor = Cursors.Hand;
        }

        //ré-inialise le cusor lorsque le pointeur quitte une image
        private void pboAvecPhotoEnPremierePage_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;
        }
        #endregion

    }
}
