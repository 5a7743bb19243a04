/*
 * Shows the last wizard step: a grid of candidate albums taken from the parent wizard's shared
 * GammeAlbumData, each row with a tick box, cover and colour/material thumbnails, format, model
 * name and an orientation icon. The constructor and RefreshDisplay read the product lists from the
 * parent and rebuild the grid. The finish button's handler, btnSuivant_Click, writes the ticked
 * albums back into the shared data and starts the save on a BackgroundWorker. The worker reports
 * progress to the bar and ends in creationCompleted, which closes the parent form on success or
 * shows an error. Thumbnail ids gathered while building rows are released by Unload when the step
 * is left.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Zenrotix.Tools;
using Zenrotix.TelriTia.ServiceClient.Service;

namespace NorroVel
{
    public partial class UcGammeAlbumWizardStep5 : UserControl
    {
        #region Constantes
        /// <summary>
        /// Every row gets this fixed height in pixels so the zoomed image cells have room to show.
        /// </summary>
        private const int _RowHeight = 64;
        #endregion

        #region Attributs

        /// <summary>
        /// Formulaire parent
        /// </summary>
        private FrmGammeAlbumWizard _WizardParent;

        /// <summary>
        /// Composant de la traduction.
        /// </summary>
        private Translator _Translator;

        /// <summary>
        /// Albums listed in the grid; the reference comes from the parent's GammeAlbumData and is
        /// only reread by RefreshDisplay.
        /// </summary>
        private List<AlbumZenrotix> _Produits;
        /// <summary>
        /// Albums whose rows start ticked; matched against _Produits by AlbumZenrotixId.
        /// </summary>
        private List<AlbumZenrotix> _ProduitsSelectionnes;

        /// <summary>
        /// Image de l'orientation : carre.
        /// </summary>
        private Image _ImgOrientationCarre;

        /// <summary>
        /// Image de l'orientation : paysage.
        /// </summary>
        private Image _ImgOrientationPaysage;

        /// <summary>
        /// Image de l'orientation : portrait.
        /// </summary>
        private Image _ImgOrientationPortrait;

        /// <summary>
        /// Liste de l'ensemble des id des images chargées;
        /// </summary>
        private List<int> _VignettesId;

        #endregion

        #region Initialisation

        /// <summary>
        /// InitializeComponent must run first because translation and grid building touch the
        /// controls; InitImages must precede InitGrilleProduits because each row reads the
        /// orientation icons.
        /// </summary>
        public UcGammeAlbumWizardStep5(FrmGammeAlbumWizard wizardParent, Translator translator)
        {
            InitializeComponent();

            _WizardParent = wizardParent;
            _Translator = translator;
            _Translator.Translation(this);

            _Produits = _WizardParent.GammeAlbumData.Produits;
            _ProduitsSelectionnes = _WizardParent.GammeAlbumData.ProduitsSelectionnes;

            InitImages();
            InitGrilleProduits();
        }

        /// <summary>
        /// The icon locations are themselves translation entries, so each key is resolved to a path
        /// before the image is loaded from it.
        /// </summary>
        private void InitImages()
        {
            string path = "";

            path = _Translator.GetTranslation("FrmCatalogueGammeAlbum.dgvGammeAlbum.IconOrientationCarre");
            _ImgOrientationCarre = _Translator.GetDataImage(path);

            path = _Translator.GetTranslation("FrmCatalogueGammeAlbum.dgvGammeAlbum.IconOrientationPortrait");
            _ImgOrientationPortrait = _Translator.GetDataImage(path);

            path = _Translator.GetTranslation("FrmCatalogueGammeAlbum.dgvGammeAlbum.IconOrientationPaysage");
            _ImgOrientationPaysage = _Translator.GetDataImage(path);
        }

        private void InitGrilleProduits()
        {
            // With no products the grid is simply emptied and nothing else is done.
            if (_Produits == null || _Produits.Count == 0)
            {
                dgvProduits.Rows.Clear();
                return;
            }

            // On a rebuild, the images of the existing rows and the registered thumbnails are
            // released before the rows are cleared.
            if (dgvProduits.Rows.Count > 0)
            {
                Unload();
            }

            dgvProduits.Rows.Clear();

            foreach (AlbumZenrotix produit in _Produits)
            {
                bool choisiInit = false;

                int vignetteIdcouv = -1;
                int vignetteIdcoul = -1;

                // Matching is by AlbumZenrotixId, not by reference, so a reloaded instance of the
                // same album is still found ticked.
                foreach (AlbumZenrotix produitSelectionne in _ProduitsSelectionnes)
                {
                    if (produitSelectionne.AlbumZenrotixId == produit.AlbumZenrotixId)
                    {
                        choisiInit = true;
                        break;
                    }
                }


                // The scan has no break, so if several covers share the id the last one wins; with
                // no match the id stays -1.
                if (_WizardParent.GammeAlbumData.Couvertures != null)
                {
                    foreach (Couverture couverture in _WizardParent.GammeAlbumData.Couvertures)
                    {
                        if (couverture.Id == produit.CouvertureId)
                        {
                            vignetteIdcouv = couverture.Image.VignetteId;
                        }
                    }
                }

                // Same lookup as for covers: last match wins, -1 when none matches.
                if (_WizardParent.GammeAlbumData.CouleursMatieres != null)
                {
                    foreach (CouleurMatiere coulMat in _WizardParent.GammeAlbumData.CouleursMatieres)
                    {
                        if (coulMat.Id == produit.CouleurMatiereId)
                        {
                            vignetteIdcoul = coulMat.Image.VignetteId;
                        }
                    }
                }

                DataGridViewRow rowProduit = new DataGridViewRow();
                rowProduit.CreateCells(dgvProduits);

                // Création de la cellule de type texte qui contiendra l'object
                rowProduit.Cells[colObject.Index].Value = produit;

                // Création de la cellule de type booléen pour gérer la sélection des produits
                rowProduit.Cells[colChoix.Index].Value = choisiInit;

                // The -1 markers are dropped here, since AddVignetteId keeps only positive ids.
                AddVignetteId(vignetteIdcouv);
                AddVignetteId(vignetteIdcoul);

                // Création de la cellule de type image de la couverture
                ImageAlbum vignetteCouv = AlbumsHelper.GetImageAlbum(vignetteIdcouv);
                // A null result leaves the cell without a value; for the colour/material column
                // the designer's NullValue image is then shown.
                if (vignetteCouv != null)
                {
                    Image img = vignetteCouv.Image;
                    rowProduit.Cells[colApercuCouverture.Index].Value = img;
                } 
                
                // Création de la cellule de type image de la couleur matière
                ImageAlbum vignetteCoulMat = AlbumsHelper.GetImageAlbum(vignetteIdcoul);
                if (vignetteCoulMat != null)
                {
                    Image img = vignetteCoulMat.Image;
                    rowProduit.Cells[colApercuCouleurMatiere.Index].Value = img;
                }
                // Création de la cellule de type texte qui contiendra le format de l'album
                rowProduit.Cells[colFormat.Index].Value = AlbumsHelper.FormatPageAlbum(produit, _Translator);

                // Création de la cellule de type texte qui contiendra l'épaisseur de l'album (correspond à l'epaisseur de l'album conso)
                rowProduit.Cells[colEpaisseurConso.Index].Value = produit.NomModeleZenrotix;

                // Création de la cellule orientation
                Image imgOrientation = null;
                // Square when width equals height, landscape when wider, portrait otherwise; for
                // example 30×30 gives square, 40×30 landscape, 20×30 portrait.
                if (produit.LargeurCouverture == produit.HauteurCouverture)
                {
                    imgOrientation = this._ImgOrientationCarre;
                }
                else if (produit.LargeurCouverture > produit.HauteurCouverture)
                {
                    imgOrientation = this._ImgOrientationPaysage;

                }
                else
                {
                    imgOrientation = this._ImgOrientationPortrait;
                }
                rowProduit.Cells[colOrientation.Index].Value = imgOrientation;

                rowProduit.Height = _RowHeight;

                dgvProduits.Rows.Add(rowProduit);
            }

            // The same three image columns are later passed to the cleanup calls in Unload, so
            // both lists must be kept in step.
            List<DataGridViewColumn> colsImages = new List<DataGridViewColumn>();
            colsImages.Add(this.colApercuCouverture);
            colsImages.Add(this.colApercuCouleurMatiere);
            colsImages.Add(this.colOrientation);
            Util.GererImagesDataGrid(dgvProduits, colsImages);
        }

        /// <summary>
        /// Creates the list on first use and keeps each positive id once; adding 12, -1, 12 leaves
        /// just [12].
        /// </summary>
        private void AddVignetteId(int id)
        {
            if (_VignettesId == null)
            {
                _VignettesId = new List<int>();
            }
            if (id > 0 && !_VignettesId.Contains(id))
            {
                _VignettesId.Add(id);
            }
        }

        /// <summary>
        /// The public form always releases the album thumbnails as well as the grid images.
        /// </summary>
        public void Unload()
        {
            Unload(true);
        }

        /// <summary>
        /// Undoes the grid image handling for the three image columns, then, when asked, unloads
        /// every registered thumbnail id, and ends with a forced garbage collection to free the
        /// image memory.
        /// </summary>
        private void Unload(bool unloadImageAlbum)
        {
            // Nettoyage des images utilisées
            List<DataGridViewColumn> colsImages = new List<DataGridViewColumn>();
            colsImages.Add(this.colApercuCouverture);
            colsImages.Add(this.colApercuCouleurMatiere);
            colsImages.Add(this.colOrientation);
            Util.NettoyerGestionImagesDataGrid(dgvProduits, colsImages);
            Util.DechargerImagesDataGrid(dgvProduits, colsImages);

            if (unloadImageAlbum && _VignettesId != null)
            {
                foreach (int id in _VignettesId)
                {
                    AlbumsHelper.UnloadImageAlbum(id);
                }
            }

            GC.Collect();
        }
        #endregion

        #region Controls Events
        /// <summary>
        /// Runs on the UI thread from RunWorkerCompleted; the progress bar, label and control are
        /// reset in both cases so a failed save can be retried.
        /// </summary>
        private void creationCompleted(bool result)
        {
            // Initialisation les composants
            pgbSave.Value = 0;
            lblProgression.Text = _Translator.GetTranslation("UcGammeAlbumWizardStep5.lblProgression.Text");
            this.Enabled = true;

            if (result)
            {
                // Going back is blocked once the range is saved, and the parent is told the wizard
                // has finished before the form closes.
                btnPrecedent.Enabled = false;
                _WizardParent.TraiterTermine();

                // Affichage du message d'information
                MessageBox.Show(_Translator.GetTranslation("UcGammeAlbumWizardStep5.Message.InfoEnregistrementReussi"),
                    _Translator.GetTranslation("UcGammeAlbumWizardStep5.Message.TitreEnregistrementReussi"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                Unload(true);

                ParentForm.Close();
            }
            else
            {
                // Affichage du message d'erreur
                MessageBox.Show(_Translator.GetTranslation("UcGammeAlbumWizardStep5.Message.InfoEchecEnregistrement"),
                    _Translator.GetTranslation("UcGammeAlbumWizardStep5.Message.TitreEchecEnregistrement"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Walks every row in grid order, reading the album from the hidden colObject cell and the
        /// tick state; the bool cast relies on InitGrilleProduits having set every tick cell to a
        /// bool.
        /// </summary>
        private List<AlbumZenrotix> GetSelectionProduits()
        {
            List<AlbumZenrotix> list = new List<AlbumZenrotix>();

            for (int index = 0; index < dgvProduits.RowCount; index++)
            {
                AlbumZenrotix produit = (AlbumZenrotix)dgvProduits[colObject.Index, index].Value;
                bool choisi = (bool)dgvProduits[colChoix.Index, index].Value;
                if (choisi)
                {
                    list.Add(produit);
                }
            }
            return list;
        }

        /// <summary>
        /// True only when at least one row is ticked.
        /// </summary>
        private bool NextStepPossible()
        {
            return GetSelectionProduits().Count > 0;
        }

        public void RefreshDisplay()
        {
            // Both lists are reread because the parent's data may hold new list instances, as
            // btnSuivant_Click assigns a fresh ProduitsSelectionnes.
            _Produits = _WizardParent.GammeAlbumData.Produits;
            _ProduitsSelectionnes = _WizardParent.GammeAlbumData.ProduitsSelectionnes;

            InitGrilleProduits();
        }

        private void UcGammeAlbumWizardStep5_Load(object sender, EventArgs e)
        {
            // The translated title is a format string filled with this step's position and the
            // wizard's step count, replacing the designer text.
            lblTitle.Text = string.Format(_Translator.GetTranslation("UcGammeAlbumWizardStep5.lblTitle.Text"), _WizardParent.CurrentStep(this), _WizardParent.StepCount);
        }
        #endregion
        #region Button Events
        private void btnPrecedent_Click(object sender, EventArgs e)
        {
            // Images are released before leaving; 5 is this step's number passed to the parent.
            Unload(true);
            _WizardParent.Previous(5);

        }

        private void btnSuivant_Click(object sender, EventArgs e)
        {
            List<AlbumZenrotix> selectionProduits = GetSelectionProduits();
            // With nothing ticked the click does nothing and shows no message.
            if (selectionProduits.Count > 0)
            {
                // The selection must be stored before the worker starts, since DoWork saves from
                // GammeAlbumData.
                _WizardParent.GammeAlbumData.ProduitsSelectionnes = selectionProduits;

                // Disabling the whole control blocks edits and a second click while the save runs;
                // RunWorkerAsync throws if the worker is already busy.
                Enabled = false;
                bgWorker.RunWorkerAsync();
            }
        }
        #endregion

        #region BackGroundWorker Events


        /// <summary>
        /// Runs on the worker thread; the worker is handed to the save so it can report progress,
        /// and any exception is turned into a false result.
        /// </summary>
        private void bgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                bool result = _WizardParent.GammeAlbumData.EnregistrerProduitsSelectionnes(this.bgWorker);
                e.Result = result;
                // Forces the bar to full once the save returns, whatever the save reported.
                bgWorker.ReportProgress(100);
            }
            catch
            {
                e.Result = false;
            }
        }

        private void bgWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            pgbSave.Value = e.ProgressPercentage;
        }

        private void bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Convert.ToBoolean turns a null result into false, so a missing result counts as a
            // failure.
            bool result = Convert.ToBoolean(e.Result);
            creationCompleted(result);
        }
        #endregion

        #region KeyEvents

        private void txt_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Enter moves focus to the next control in the parent's tab order, wrapping around
                // and including nested controls.
                this._WizardParent.SelectNextControl((Control)sender, true, true, true, false);
            }
        }
        #endregion


        private void dgvProduits_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Header cells have a row index of -1 and are ignored.
            if (e.RowIndex >= 0)
            {
                // Nombre de produits sélectionnés
                int nombreProduitSelectionne = 0;
                for (int index = 0; index < dgvProduits.RowCount; index++)
                {
                    // Convert.ToBoolean treats a null tick cell as unticked, unlike the cast in
                    // GetSelectionProduits.
                    bool choisi = Convert.ToBoolean(dgvProduits[colChoix.Index, index].Value);
                    if (choisi)
                    {
                        nombreProduitSelectionne += 1;
                    }
                }
            }
        }
    }
}
