namespace NorroVel
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    using Zenrotix.TelriTia.ServiceClient.Service;
    using Zenrotix.Tools;

    public partial class UcAlbumWizardStep1 : UserControl
    {

        #region Attributs

        /// <summary>
        /// Référence sur la fenêtre.
        /// </summary>
        private FrmAlbumWizard _WizardParent;

        /// <summary>
        /// Le translator.
        /// </summary>
        private Translator _Translator;

        /// <summary>
        /// Liste des produits disponibles
        /// </summary>
        private List<AlbumZenrotix> _ProduitsSelectionnes;

        /// <summary>
        /// Liste contenant les ID des vignettes chargées
        /// </summary>
        private List<int> _VignettesId;

        /// <summary>
        ///     L'album.
        /// </summary>
        private AlbumPhotographe _Album;

        /// <summary>
        /// Ressources Images
        /// </summary>
        private System.Drawing.Image _ImgOrientationCarre;
        private System.Drawing.Image _ImgOrientationPaysage;
        private System.Drawing.Image _ImgOrientationPortrait;

        #endregion Attributs


        #region Constructeur

        public UcAlbumWizardStep1(FrmAlbumWizard wizardParent, Translator translator)
        {
            InitializeComponent();
            _WizardParent = wizardParent;
            _Translator = translator;
            _Translator.Translation(this);

            // Sauvegarde de la référence vers la liste des produits sélectionnés pour les trouver par ce biais à chaque ouverture
            // du wizard
            _ProduitsSelectionnes = _WizardParent.AlbumData.ProduitsSelectionnes;

            // Référence sur l'album
            _Album = _WizardParent.AlbumData.Album;

            InitRessourcesImages();
            InitGrilleProduits();

            // Si le produit n'est pas modifiable on "bloque" la grille qui n'est pas utile dans ce cas
            if (_Album.AlbumPhotographeId > 0)
            {
                dgvProduits.Enabled = false;
            }

            btnSuivant.Enabled = NextStepPossible();
        }

        private void InitRessourcesImages()
        {
            string key = "";

            try
            {
                key = _Translator.GetTranslation("FrmCatalogueGammeAlbum.dgvGammeAlbum.IconOrientationCarre");
                _ImgOrientationCarre = _Translator.GetDataImage(key);
                key = _Translator.GetTranslation("FrmCatalogueGammeAlbum.dgvGammeAlbum.IconOrientationPortrait");
                _ImgOrientationPortrait = _Translator.GetDataImage(key);
                key = _Translator.GetTranslation("FrmCatalogueGammeAlbum.dgvGammeAlbum.IconOrientationPaysage");
                _ImgOrientationPaysage = _Translator.GetDataImage(key);
            }
            catch { }
        }

        #endregion Constructeur


        #region Méthodes

        /// <summary>
        /// Ajoute un ID a la liste des vignettes chargées
        /// </summary>
        /// <param name="id">L'id de la vignette</param>
        private void AddVignetteId(int id)
        {
            if (_VignettesId == null)
            {
                _VignettesId = new List<int>();
            }

            // On ajoute l'id si il désigne une vignette et si il n'est pas déjà dans la liste
            if (id > 0 && !_VignettesId.Contains(id))
            {
                _VignettesId.Add(id);
            }
        }

        /// <summary>
        /// Initialise la grille des produits en ajoutant une ligne par produit.
        /// les vignettes seront chargées.
        /// </summary>
        private void InitGrilleProduits()
        {
            // On quitte aussitôt si aucun produit.
            if (_ProduitsSelectionnes == null || _ProduitsSelectionnes.Count == 0)
            {
                dgvProduits.Rows.Clear();
                return;
            }

            // Si la grille contient des éléments, on décharge les images pour libérer la mémoire
            if (dgvProduits.Rows.Count > 0)
            {
                Unload(false);
            }

            dgvProduits.Rows.Clear();

            // Variables temporaires permettant d'accélerer la lecture
            int couvId = -1;
            int coulMatId = -1;
            int relId = -1;

            // Ligne courante
            DataGridViewRow rowSelected = null;

            // Ajout des produits dans la grille
            foreach (AlbumZenrotix produit in _ProduitsSelectionnes)
            {
                // Id de vignette par défaut
                couvId = -1;
                coulMatId = -1;
                relId = -1;

                // Récupération des IDs des vignettes
                foreach (Couverture couv in _WizardParent.AlbumData.Couvertures)
                {
                    if (couv.Id == produit.CouvertureId)
                    {
                        couvId = couv.Image.VignetteId;
                        break;
                    }
                }

                foreach (CouleurMatiere coulMat in _WizardParent.AlbumData.CouleursMatieres)
                {
                    if (coulMat.Id == produit.CouleurMatiereId)
                    {
                        coulMatId = coulMat.Image.VignetteId;
                        break;
                    }
                }

                foreach (Reliure rel in _WizardParent.AlbumData.Reliures)
                {
                    if (rel.Id == produit.ReliureId)
                    {
                        relId = rel.Image.VignetteId;
                        break;
                    }
                }

                // Détermine si la ligne doit être sélectionnée (modifie la ligne de grille a mettre en surbrillance)
                bool selected = produit.AlbumZenrotixId == _Album.AlbumZenrotixId;

                // Créer une ligne selon le format de la grille
                DataGridViewRow row = new DataGridViewRow();
                row.CreateCells(dgvProduits);

                // Si c'est la ligne a selecitonner, on l'utilise pour mettre
                // ne surbrillance la bonne ligne de la grille
                if (selected)
                {
                    rowSelected = row;
                }

                // On stock l'item, ca permettra de le retrouver en sélectionnant la ligne
                row.Cells[colObject.Index].Value = produit;

                // Ajoute a la liste des vignettes chargées
                AddVignetteId(couvId);
                AddVignetteId(coulMatId);
                AddVignetteId(relId);

                // recupère les images courespondantes
                ImageAlbum imgCouv = AlbumsHelper.GetImageAlbum(couvId);
                ImageAlbum imgCoulMat = AlbumsHelper.GetImageAlbum(coulMatId);
                ImageAlbum imgRel = AlbumsHelper.GetImageAlbum(relId);

                // on ajuste l'image dans la ligne du DataGridView
                if (imgCouv != null)
                {
                    row.Cells[colApercuCouverture.Index].Value = imgCouv.Image;
                }

                if (imgCoulMat != null)
                {
                    row.Cells[colApercuCouleurMatiere.Index].Value = imgCoulMat.Image;
                }

                if (imgRel != null)
                {
                    row.Cells[colApercuReliure.Index].Value = imgRel.Image;
                }

                if (produit.HauteurPage == produit.LargeurPage)
                {
                    row.Cells[colOrientation.Index].Value = _ImgOrientationCarre;
                }
                else if (produit.HauteurPage > produit.LargeurPage)
                {
                    row.Cells[colOrientation.Index].Value = _ImgOrientationPortrait;
                }
                else
                {
                    row.Cells[colOrientation.Index].Value = _ImgOrientationPaysage;
                }

                row.Cells[colFormat.Index].Value = AlbumsHelper.FormatPageAlbum(produit, _Translator);

                // calcul du nombre de pages
                if (produit.EpaisseurDosTechnique > 0)
                {
                    if (_WizardParent.AlbumData.NombreFeuillesParCm > 0)
                    {
                        double nbFeuilles = (_WizardParent.AlbumData.NombreFeuillesParCm * produit.EpaisseurDosTechnique) / 10.0;
                        row.Cells[colNombrePage.Index].Value = nbFeuilles.ToString("0");
                    }
                    else
                    {
                        row.Cells[colNombrePage.Index].Value = "#ERR#";
                    }
                }
                else
                {
                    row.Cells[colNombrePage.Index].Value = "-";
                }

                // Taille ligne
                row.Height = 32;

                // on ajoute la ligne
                dgvProduits.Rows.Add(row);
            }

            // Met en surbrillance la ligne sélectionnée
            if (rowSelected != null)
            {
                rowSelected.Selected = true;
                dgvProduits.CurrentCell = rowSelected.Cells[colFormat.Index];
                if (rowSelected.Index >= dgvProduits.FirstDisplayedScrollingRowIndex + dgvProduits.DisplayedRowCount(false))
                {
                    dgvProduits.FirstDisplayedScrollingRowIndex = Math.Max(0, rowSelected.Index - (dgvProduits.DisplayedRowCount(false)/2));
                }
            }

            // Etire les colonnes d'images
            {
                List<DataGridViewColumn> listeGestionImage = new List<DataGridViewColumn>();
                listeGestionImage.Add(colApercuReliure);
                listeGestionImage.Add(colApercuCouverture);
                listeGestionImage.Add(colApercuCouleurMatiere);
                listeGestionImage.Add(colOrientation);
                Util.GererImagesDataGrid(dgvProduits, listeGestionImage);
            }

            // Etape suivante possible si il y a qq chose
            btnSuivant.Enabled = NextStepPossible();
        }

        /// <summary>
        /// Recharge la page
        /// </summary>
        public void Reload()
        {
            InitGrilleProduits();
        }

        /// <summary>
        /// Procédure à exécuter lorsque la page n'est plus nécessaire
        /// </summary>
        public void Unload()
        {
            Unload(true);
        }

        /// <summary>
        /// Procédure à exécuter lorsque la page n'est plus nécessaire
        /// </summary>
        /// <param name="unloadImageAlbum">Décharge aussi les images d'albums chargées en cache</param>
        private void Unload(bool unloadImageAlbum)
        {
            List<DataGridViewColumn> listeGestionImage = new List<DataGridViewColumn>();
            listeGestionImage.Add(colApercuReliure);
            listeGestionImage.Add(colApercuCouverture);
            listeGestionImage.Add(colApercuCouleurMatiere);
            listeGestionImage.Add(colOrientation);

            Util.NettoyerGestionImagesDataGrid(dgvProduits, listeGestionImage);
            Util.DechargerImagesDataGrid(dgvProduits, listeGestionImage);

            // Décharge aussi les images d'albums chargées dans le cache (valeur à false pour ne pas décharger
            // lors du wizard permet de reprendre l'album plus rapidement)
            if (unloadImageAlbum && _VignettesId != null)
            {
                foreach (int i in _VignettesId)
                {
                    AlbumsHelper.UnloadImageAlbum(i);
                }
            }

            GC.Collect();
        }

        /// <summary>
        /// Controle la possibilité d'aller à l'étape suivante
        /// </summary>
        /// <returns>True si on peut aller plus loin</returns>
        private bool NextStepPossible()
        {
            return dgvProduits.RowCount > 0 &&
                dgvProduits.SelectedRows.Count == 1 &&
                dgvProduits.SelectedRows[0].Index >= 0;
        }

        /// <summary>
        /// Rafraichi l'écran.
        /// </summary>
        public void RefreshScreen()
        {
            InitGrilleProduits();
        }

        #endregion Methodes


        #region Event Handler

        private void UcAlbumWizardStep1_Load(object sender, System.EventArgs e)
        {
            lblTitle.Text = string.Format(_Translator.GetTranslation("UcAlbumWizardStep1.lblTitle.Text"), _WizardParent.CurrentStep(this), _WizardParent.StepCount);
        }

        private void btnSuivant_Click(object sender, System.EventArgs e)
        {
            AlbumZenrotix produit = null;
            produit = (AlbumZenrotix)dgvProduits[colObject.Index, dgvProduits.SelectedRows[0].Index].Value;

            // On met a jour les infos de l'album avant de quitter
            _WizardParent.AlbumData.ProduitSource = produit;
            _Album.AlbumZenrotixId = produit.AlbumZenrotixId;
            _Album.FournisseurId = produit.FournisseurId;
            _Album.Fournisseur = produit.Fournisseur;
            _Album.CouvertureId = produit.CouvertureId;
            _Album.ReliureId = produit.ReliureId;
            _Album.CouleurMatiereId = produit.CouleurMatiereId;
            _Album.NomModeleZenrotix = produit.NomModeleZenrotix;
            _Album.CouvertureImprimee = produit.CouvertureImprimee;
            _Album.HauteurCouverture = produit.HauteurCouverture;
            _Album.LargeurCouverture = produit.LargeurCouverture;
            _Album.HauteurPage = produit.HauteurPage;
            _Album.LargeurPage = produit.LargeurPage;
            _Album.EpaisseurDos = produit.EpaisseurDos;
            _Album.EpaisseurDosTechnique = produit.EpaisseurDosTechnique;
            _Album.PhotoEn1erePage = produit.PhotoEn1erePage;
            _Album.AlbumSaisiParPhotographe = produit.AlbumSaisiParPhotographe;

            // Décharge les images chargées en cache
            Unload(true);

            // passage à la suite
            _WizardParent.Next(1);
        }

        /// <summary>
        /// Appelé lorsqu'on pointe un autre produit dans la grille
        /// </summary>
        private void dgvProduits_SelectionChanged(object sender, System.EventArgs e)
        {
            // Mono selects the first row again when Next removes this step from the wizard.
            if (Parent == null) return;
            if (dgvProduits.SelectedRows != null && dgvProduits.SelectedRows.Count == 1 && dgvProduits.SelectedRows[0].Index >= 0)
            {
                _WizardParent.AlbumData.ProduitSource = (AlbumZenrotix)dgvProduits.SelectedRows[0].Cells[colObject.Index].Value;
                btnSuivant.Enabled = true;
            }
            else
            {
                btnSuivant.Enabled = false;
            }
        }

        #endregion Event Handler


        #region Designer

        private void txt_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                _WizardParent.SelectNextControl((Control)sender, true, true, true, false);
            }
        }

        #endregion Designer

    }
}
