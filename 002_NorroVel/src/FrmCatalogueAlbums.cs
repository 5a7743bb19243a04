/*
 * Shows the albums of the photographer found by the requester's login in a grid, and lets the user
 * edit, delete, duplicate, create and reorder them. The constructor resolves the photographer id.
 * ChargerCatalogueAlbums fetches the albums with their cover, colour/material and binding records
 * and fills AlbumsHelper's image cache. RemplirGrilleAlbums then builds one row per album and tags
 * the album object on cell 0, which every handler reads back. Actions open modal wizards or call
 * the service, then RefreshAlbums reloads and refills, with _IdAlbumModifie naming the row to
 * reselect. Move buttons only reorder grid rows until btnSavePositions_Click sends the changed
 * positions.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Media;
using System.Windows.Forms;
using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.Tools;
using LogSeverity = log4net.Core.Level;

#endregion

namespace NorroVel
{
    public partial class FrmCatalogueAlbums : Form
    {
        #region Constructeurs

        public FrmCatalogueAlbums(NorroVelServiceClient service, Demandeur demandeur, Translator translator)
        {
            // Must run first so the grid, its columns and the buttons exist before translation,
            // icon loading and filling touch them.
            InitializeComponent();
            _Service = service;
            _Demandeur = demandeur;
            _Translator = translator;
            // Applies the translator to the form's controls before any data is shown.
            _Translator.Translation(this);


            // Icons must be loaded before RemplirGrilleAlbums puts them into the action cells of
            // each row.
            InitRessourcesImages();

            // The photographer is fetched by the requester's own login. Its id scopes the album
            // query and is given to every new album, so it must be set before the first load.
            var _Photographe = _Service.GetPhotographer(_Demandeur, _Demandeur.Login); 
            _PhotId = _Photographe.Id;

            // The catalogue is loaded here, and RefreshAlbums loads it once more before filling
            // the grid.
            ChargerCatalogueAlbums();
            RefreshAlbums();

        }
        #endregion Constructeurs

        #region Methodes

        /// <summary>
        /// Each icon is resolved in two steps: a translation key yields an image id, and
        /// GetDataImage turns that id into an image. Every action column gets a normal image and a
        /// pressed image, which dgvAlbums_CellMouseEvent swaps.
        /// </summary>
        void InitRessourcesImages()
        {
            //Visible ORIG Non enfoncées
            var imageId = "";

            imageId = _Translator.GetTranslation("FrmCatalogueAlbums.dgvAlbums.IconEditAlbum");
            _ImgModifier = _Translator.GetDataImage(imageId);

            imageId = _Translator.GetTranslation("FrmCatalogueAlbums.dgvAlbums.IconEditAlbumDown");
            _ImgModifierDown = _Translator.GetDataImage(imageId);


            imageId = _Translator.GetTranslation("FrmCatalogueAlbums.dgvAlbums.IconDeleteAlbum");
            _ImgSupprimer = _Translator.GetDataImage(imageId);

            imageId = _Translator.GetTranslation("FrmCatalogueAlbums.dgvAlbums.IconDeleteAlbumDown");
            _ImgSupprimerDown = _Translator.GetDataImage(imageId);

            imageId = _Translator.GetTranslation("FrmCatalogueAlbums.dgvAlbums.IconEditAlbumsConsommateur");
            _ImgAlbumCons = _Translator.GetDataImage(imageId);

            imageId = _Translator.GetTranslation("FrmCatalogueAlbums.dgvAlbums.IconEditAlbumsConsommateurDown");
            _ImgAlbumConsDown = _Translator.GetDataImage(imageId);

            imageId = _Translator.GetTranslation("FrmCatalogueAlbums.dgvAlbums.IconEditMoveUp");
            _ImgMoveUp = _Translator.GetDataImage(imageId);

            imageId = _Translator.GetTranslation("FrmCatalogueAlbums.dgvAlbums.IconEditMoveUpDown");
            _ImgMoveUp_Down = _Translator.GetDataImage(imageId);

            imageId = _Translator.GetTranslation("FrmCatalogueAlbums.dgvAlbums.IconEditMoveDown");
            _ImgMoveDown = _Translator.GetDataImage(imageId);

            imageId = _Translator.GetTranslation("FrmCatalogueAlbums.dgvAlbums.IconEditMoveDownDown");
            _ImgMoveDown_Down = _Translator.GetDataImage(imageId);
         }

          /// <summary>
         /// Rafraichi le catalogue des albums
         /// </summary>
         private void RefreshAlbums()
         {
             // The WaitCursor object lives for the whole using block, which covers both the
             // service load and the grid fill.
             using (new WaitCursor(this))
             {
                 ChargerCatalogueAlbums();
                 RemplirGrilleAlbums();
             }
         }

        /// <summary>
        /// ChargerCatalogueAlbums
        /// - charge les listes : 
        ///     _Couvertures
        ///     _CouleursMatieres
        ///     _Reliures
        ///     
        /// - construit la liste des id de vignettes
        /// - alimente les images - > AlbumsHelper
        /// </summary>
        private void ChargerCatalogueAlbums()
        {
            // Any failure while loading is caught below, so the form still opens, with an empty
            // album list.
            try
            {
                //Récupération des albums
                _Albums = new List<AlbumPhotographe>(_Service.GetAlbums(_Demandeur, _PhotId));

                //récupération de la liste des clés étrangères uniques utilisées
                var couvertures = new List<int>();
                // Ids are collected per album with duplicates kept, then sent to the service as
                // arrays.
                var couleursMatieres = new List<int>();
                var reliures = new List<int>();
                foreach(var album in _Albums)
                {
                    couvertures.Add(album.CouvertureId);
                    couleursMatieres.Add(album.CouleurMatiereId);
                    reliures.Add(album.ReliureId);
                }

                //Récupération des listes
                _Couvertures = new List<Couverture>(_Service.GetCouverturesParListe(_Demandeur, couvertures.ToArray(), false));
                // Lookups are fetched by id list, so only records used by at least one album are
                // loaded. RemplirGrilleAlbums later searches these lists by Id.
                _CouleursMatieres = new List<CouleurMatiere>(_Service.GetCouleurMatieresParListe(_Demandeur, couleursMatieres.ToArray(), false));
                _Reliures = new List<Reliure>(_Service.GetReliuresParListe(_Demandeur, reliures.ToArray(), false));
                {

                    //Construction de la liste des vignettes des albums
                    var laListeVignettes = new List<Vignette>();
                    // Each cover contributes two thumbnails, Image and ImageHD. Colour/materials
                    // and bindings contribute one each.
                    foreach (var couv in _Couvertures)
                    {
                        laListeVignettes.Add(couv.Image);
                        laListeVignettes.Add(couv.ImageHD);
                    }
                    foreach (var couv in _CouleursMatieres)
                    {
                        laListeVignettes.Add(couv.Image);
                    }
                    foreach (var couv in _Reliures)
                    {
                        laListeVignettes.Add(couv.Image);
                    }

                    //extraction des id de vignettes
                    var VignettesId = new List<int>();
                    foreach (Vignette vign in laListeVignettes)
                    {
                        // Deduplicates the ids. If two covers share thumbnail 7, then 7 is sent
                        // once.
                        if (!VignettesId.Contains(vign.VignetteId))
                        {
                            VignettesId.Add(vign.VignetteId);
                        }
                    }

                    //récupération des signatures MD5
                    var md5 = new SortedList<int, string>();
                    // The MD5 call is skipped when there are no thumbnails, for example with no
                    // albums, and the map stays empty.
                    if(VignettesId.Count > 0)
                    {
                        md5 = new SortedList<int, string>(_Service.GetVignettesMD5(_Demandeur, VignettesId.ToArray()));
                    }

                    //alimentation des images
                    AlbumsHelper.ChargerImages();
                    // Runs after ChargerImages and receives the map from thumbnail id to MD5
                    // signature.
                    AlbumsHelper.MettreAJourImages(_Demandeur, _Service, md5);
                    // The parameterless comparer has column UNDEF, which orders by display
                    // position with unset positions first, so rows are added in saved order.
                    _Albums.Sort(new ComparerAlbum());
                    // Sorting on colMoveDown goes through dgvAlbums_SortCompare to the position
                    // comparer. It also makes colMoveDown the SortedColumn that
                    // RemplirGrilleAlbums sorts by again, and dgvAlbums_Sorted ignores this
                    // column.
                    dgvAlbums.Sort(colMoveDown, ListSortDirection.Ascending);
                }
            }
            catch (Exception exc)
            {
                // On failure the album list is emptied, so the next fill shows no rows. The lookup
                // lists are not reset here.
                _Albums = new List<AlbumPhotographe>();

				if (LOGGER.IsErrorEnabled)
					LOGGER.Error("ERRNO XXXX", exc);
				
				// Only a warning is shown, and the caller carries on.
				MessageBox.Show(
                                        _Translator.GetTranslation("FrmCatalogueAlbums.Message.InfoEchecChargementAlbums"),
                                        _Translator.GetTranslation("FrmCatalogueAlbums.Message.TitreEchecChargementAlbums"),
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Records the thumbnail ids shown in the grid so Unload(true) can release them from
        /// AlbumsHelper. The list is created on first use. Ids of zero or below, such as the -1
        /// used for a lookup not found, are ignored, as are repeats. The list accumulates across
        /// refills.
        /// </summary>
        private void AddVignetteId(int id)
        {
            if(_VignettesId == null)
            {
                _VignettesId = new List<int>();
            }
            if(id > 0 && !_VignettesId.Contains(id))
            {
                _VignettesId.Add(id);
            }
        }
        /// <summary>
        /// Cette méthode va remplir la grille en affichant pour chaque ligne les 3 éléments
        /// (Couverture, Couleur/Matière, Reliure)
        /// </summary>
        private void RemplirGrilleAlbums()
        {
            // Rebuilt rows lose the position snapshots kept in colMoveDown tags, so the save
            // button is hidden and unsaved reordering is dropped. A sort on another column at the
            // end of this method shows it again through dgvAlbums_Sorted.
            btnSavePositions.Visible = false;
            if (dgvAlbums.Rows.Count > 0)
            {
                // Unload(false) releases the preview images of the current rows but keeps
                // AlbumsHelper's cached album images for the rows about to be built.
                Unload(false);
            }
            dgvAlbums.Rows.Clear();

            DataGridViewRow row = null;
            // Receives the row whose album id equals _IdAlbumModifie, so it can be selected after
            // the loop.
            DataGridViewRow rowRestore = null;
            foreach (AlbumPhotographe album in _Albums)
            {
                //Préparation de la ligne
                row = new DataGridViewRow();
                // Creates one cell per grid column, so the designer columns' Index values address
                // the right cells. Cell 0, in the hidden colObject, then carries the album tag.
                row.CreateCells(dgvAlbums);
                // Action cells start with the normal, not pressed, icons.
                row.Cells[colModifier.Index].Value = _ImgModifier;
                row.Cells[colSupprimer.Index].Value = _ImgSupprimer;
                row.Cells[colCons.Index].Value = _ImgAlbumCons;
                row.Cells[colMoveUp.Index].Value = _ImgMoveUp;
                row.Cells[colMoveDown.Index].Value = _ImgMoveDown;

                //Attachement de l'objet au premier élément
                row.Cells[0].Tag = album;


                ImageAlbum imgAlbumCouverture = null;
                ImageAlbum imgAlbumCouleurMatiere = null;
                ImageAlbum imgAlbumReliure = null;

                // -1 marks a lookup with no match. AddVignetteId ignores it, and a preview cell is
                // filled only when GetImageAlbum returns an image.
                int boitierVignetteId = -1;
                int couleurMatiereVignetteId = -1;
                int reliureVignetteId = -1;

                //Recherche des images des vignettes = IDs
                foreach (var couv in _Couvertures)
                {
                    // Linear search in which the first record with the matching Id wins.
                    if (couv.Id == album.CouvertureId)
                    {
                        boitierVignetteId = couv.Image.VignetteId;
                        break;
                    }

                }
                foreach (var couv in _CouleursMatieres)
                {
                    if (couv.Id == album.CouleurMatiereId)
                    {
                        couleurMatiereVignetteId = couv.Image.VignetteId;
                        break;
                    }
                }
                foreach (var couv in _Reliures)
                {
                    if (couv.Id == album.ReliureId)
                    {
                        reliureVignetteId = couv.Image.VignetteId;
                        break;
                    }
                }

                // Recorded so the full Unload on closing can release these images from the cache.
                AddVignetteId(boitierVignetteId);
                AddVignetteId(couleurMatiereVignetteId);
                AddVignetteId(reliureVignetteId);


                //Recherche des ressources
                imgAlbumCouverture = AlbumsHelper.GetImageAlbum(boitierVignetteId);
                imgAlbumCouleurMatiere = AlbumsHelper.GetImageAlbum(couleurMatiereVignetteId);
                imgAlbumReliure = AlbumsHelper.GetImageAlbum(reliureVignetteId);

                //Insertion des ressources si trouvée
                if (imgAlbumCouverture != null)
                {
                    row.Cells[colApercuCouverture.Index].Value = imgAlbumCouverture.Image;
                }
                if (imgAlbumCouleurMatiere != null)
                {
                    row.Cells[colApercuCouleurMatiere.Index].Value = imgAlbumCouleurMatiere.Image;
                }
                if (imgAlbumReliure != null)
                {
                    row.Cells[colApercuReliure.Index].Value = imgAlbumReliure.Image;
                }

                // Les info propre à l'album
                row.Cells[colFormat.Index].Value = AlbumsHelper.FormatCouvertureAlbum(album, _Translator);
                // Format and thickness texts are built by AlbumsHelper with the translator.
                row.Cells[colEpaisseur.Index].Value = AlbumsHelper.EpaisseurDosAlbum(album, _Translator);
                // The channel is padded to three digits: 7 becomes "007", and 1234 stays "1234".
                row.Cells[colChannel.Index].Value = album.Channel.ToString("000");
                row.Cells[colDescription.Index].Value = album.NomAlbumPhotographe;

                var paimentPack = false;
                var paimentEuro = false;
                var paimentCB = false;

                // A null tariff list means every payment type is allowed, so all three boxes are
                // ticked. Otherwise a box is ticked only if its type is in the list: [PackPhoto]
                // ticks only Pack, and an empty list ticks nothing.
                if(album.TypesDeTarif != null)
                {
                    foreach (var typeTarif in album.TypesDeTarif)
                    {
                        paimentPack = paimentPack || typeTarif == Tarif.TypeTarif.PackPhoto;
                        paimentEuro = paimentEuro || typeTarif == Tarif.TypeTarif.EuroCaissierEnObjet;
                        paimentCB = paimentCB || typeTarif == Tarif.TypeTarif.EuroCaissierEnCB;
                    }
                }
                else
                {
                    paimentPack = true;
                    paimentEuro = true;
                    paimentCB = true;
                }

                row.Cells[colPaiementEnPack.Index].Value = paimentPack;
                row.Cells[colPaiementEnEurosMagasin.Index].Value = paimentEuro;
                row.Cells[colPaiementEnEurosCB.Index].Value = paimentCB;

                // Fixed row height in pixels, so the thumbnail columns have room.
                row.Height = _RowHeight;

                dgvAlbums.Rows.Add(row);

                // Only positive ids are matched, because -1 means there is nothing to reselect.
                if(_IdAlbumModifie > 0 && (_IdAlbumModifie == album.AlbumPhotographeId))
                {
                    rowRestore = row;
                }
            }
            // Rows were added in _Albums order. If the grid has a sorted column, it is sorted
            // again by that column in the same direction, which also raises dgvAlbums_Sorted.
            if(dgvAlbums.SortedColumn != null)
            {
                dgvAlbums.Sort(dgvAlbums.SortedColumn, (dgvAlbums.SortOrder == SortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending));

            }
            if(rowRestore != null)
            {
                rowRestore.Selected = true;
                // Scrolls only when the row lies below the visible window, and then brings it near
                // the middle. With 10 displayed rows, first displayed row 0 and the row at 30, the
                // first displayed row becomes max(0, 30 - 5) = 25. A row above the window causes
                // no scroll.
                if (rowRestore.Index >= dgvAlbums.FirstDisplayedScrollingRowIndex + dgvAlbums.DisplayedRowCount(false))
                {
                    dgvAlbums.FirstDisplayedScrollingRowIndex = Math.Max(0, (rowRestore.Index - dgvAlbums.DisplayedRowCount(false) / 2));
                }
            }
            // Reset so that a later refill does not reselect the same album.
            _IdAlbumModifie = -1;

            //on nettoye la gestion des images
            var liste1 = new List<DataGridViewColumn>()
                         {
                                colApercuReliure ,
                                colApercuCouverture ,
                                colApercuCouleurMatiere
                         };
            // The same three preview columns are passed by Unload to
            // Util.NettoyerGestionImagesDataGrid and Util.DechargerImagesDataGrid.
            Util.GererImagesDataGrid(dgvAlbums, liste1);
        }

        /// <summary>
        /// Permet de raffréchir la grille des albums sans recharger les données en base
        /// </summary>
        public void Reload()
        {
            // Rebuilds the rows from the lists already loaded and the AlbumsHelper cache, without
            // any service call.
            RemplirGrilleAlbums();
        }

        /// <summary>
        /// Cette methode va vider la grille
        /// Il faut appeler cette méthode lors de la fermeture de l'object
        /// Cela va agir sur les images d'aperçus
        /// et Sur les objets associés aux cellules
        /// </summary>
        private void Unload()
        {
            // Used on closing. Unlike the refill path, it also unloads the cached album images
            // listed in _VignettesId.
            Unload(true);
        }
        /// <summary>
        /// The flag chooses whether AlbumsHelper's album images go too. RemplirGrilleAlbums passes
        /// false, and closing passes true.
        /// </summary>
        private void Unload(bool unloadImageAlbum)
        {
            // Désolidarisation
            var liste = new List<DataGridViewColumn>()
                        {
                                colApercuReliure ,
                                colApercuCouverture , 
                                colApercuCouleurMatiere 
                        };

            // Both Util calls act on the three preview columns only. The cleanup runs before the
            // unload.
            Util.NettoyerGestionImagesDataGrid(dgvAlbums, liste);
            Util.DechargerImagesDataGrid(dgvAlbums, liste);

            if(unloadImageAlbum && _VignettesId != null)
            {
                // Releases every thumbnail id recorded by AddVignetteId since the form opened.
                foreach (var vignetteId in _VignettesId)
                {
                    AlbumsHelper.UnloadImageAlbum(vignetteId);
                }
            }

            // Forces a full garbage collection after the images are released, both on each refill
            // that had rows and on closing.
            GC.Collect();
        }

        #endregion

        #region Events
        #region Gestion des evenements de la grille dgvAlbums
        /// <summary>
        /// Dispatches on the clicked column. Modify, delete and consumer actions set changed, which
        /// triggers a full refresh at the end. Move actions only reorder grid rows and never
        /// refresh.
        /// </summary>
        private void dgvAlbums_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            bool changed = false;
            // Header clicks arrive with row -1 and are ignored.
            if (e.RowIndex < 0)
                return;
            if (e.ColumnIndex == colModifier.Index)
            {
                //tag object de la celule[1] et null sur [0]
                var album = new AlbumPhotographe();
                // Rows built by RemplirGrilleAlbums always carry an album. In the else branch the
                // wizard instead receives a new album that carries only the photographer id.
                if (dgvAlbums[0, e.RowIndex].Tag != null && dgvAlbums[0, e.RowIndex].Tag is AlbumPhotographe)
                {
                    album = (AlbumPhotographe)dgvAlbums[0, e.RowIndex].Tag;
                    // Remembered so the same row is reselected after the refresh.
                    _IdAlbumModifie = album.AlbumPhotographeId;
                }
                else
                {
                    album.PhotographeId = _PhotId;
                }

                try
                {
                    // Shown modally. Any exception from building or running the wizard is logged
                    // and reported here.
                    var wizard = new FrmAlbumWizard(_Service, _Demandeur, _Translator, album) {MinimizeBox = false};
                    wizard.ShowDialog(this);
                }
                catch (Exception ex)
                {
					if (LOGGER.IsErrorEnabled)
						LOGGER.Error("ERRNO XXXX", ex);

					MessageBox.Show(
                                            _Translator.GetTranslation("FrmCatalogueAlbums.Message.InfoEchecModificationTirage"),
                                            _Translator.GetTranslation("FrmCatalogueAlbums.Message.TitreEchecModificationTirage"),
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Information);
                }

                // Set even when the wizard failed or was cancelled, so the grid reloads in every
                // case.
                changed = true;
            }
            if (e.ColumnIndex == colSupprimer.Index
                && dgvAlbums[0, e.RowIndex].Tag != null && dgvAlbums[0, e.RowIndex].Tag is AlbumPhotographe
                )
            {
                var album = (AlbumPhotographe)dgvAlbums[0, e.RowIndex].Tag;
                var result = true;
                try
                {
                    //Si il n'est pas utilisé on peut supprimer 
                    if (_Service.IsDeletableAlbum(_Demandeur, album.AlbumPhotographeId))
                    {
                        // Deletion happens only on Yes. No, Cancel or closing the box leaves the
                        // album in place and skips the refresh.
                        DialogResult r = MessageBox.Show(
                                                            _Translator.GetTranslation("FrmCatalogueAlbums.Message.InfoConfirmationSuppressionAlbum"),
                                                            _Translator.GetTranslation("FrmCatalogueAlbums.Message.TitreConfirmationSuppressionAlbum"),
                                                            MessageBoxButtons.YesNoCancel,
                                                            MessageBoxIcon.Question);
                        if (r == DialogResult.Yes)
                        {
                            // A false result from the service leads to the failure message below.
                            result = _Service.DeleteAlbum(_Demandeur, album.AlbumPhotographeId);
                            // Picks a neighbour to select after the refresh: the next row, or the
                            // previous one if the deleted row was last. With 5 rows, deleting
                            // index 2 selects the album at 3, and deleting index 4 selects the one
                            // at 3. With a single row, nothing is reselected.
                            if(dgvAlbums.Rows.Count > 1)
                            {
                                var albumSelection = (AlbumPhotographe)dgvAlbums[0, e.RowIndex + ((e.RowIndex < (dgvAlbums.RowCount - 1)) ? 1 : -1)].Tag;
                                _IdAlbumModifie = albumSelection.AlbumPhotographeId;
                            }
                            changed = true;
                        }
                    }
                    else
                    {
                        // A blocked deletion only informs. result stays true, so the failure
                        // message below is not added.
                        MessageBox.Show(
                                                _Translator.GetTranslation("FrmCatalogueAlbums.Message.InfoSuppressionImpossible"),
                                                _Translator.GetTranslation("FrmCatalogueAlbums.Message.TitreSuppressionImpossible"),
                                                MessageBoxButtons.OK,
                                                MessageBoxIcon.Warning);
                    }

                }
                catch(Exception ex)
                {
                    // Any exception, from the check or from the deletion, ends in the failure
                    // message below.
                    result = false;
					if (LOGGER.IsErrorEnabled)
						LOGGER.Error("ERRNO XXXX", ex);
				}
                if (!result)
                {
                    MessageBox.Show(
                                        _Translator.GetTranslation("FrmCatalogueAlbums.Message.InfoEchecSuppressionAlbums"),
                                        _Translator.GetTranslation("FrmCatalogueAlbums.Message.TitreEchecSuppressionAlbums"),
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Information);
                }

            }

            if (e.ColumnIndex == colCons.Index
                && dgvAlbums[0, e.RowIndex].Tag != null && dgvAlbums[0, e.RowIndex].Tag is AlbumPhotographe
                )
            {
                var album = (AlbumPhotographe)dgvAlbums[0, e.RowIndex].Tag;
                try
                {
                    // The consumer catalogue receives only the album id.
                    var f = new FrmCatalogueAlbumConsommateurs(_Service, _Demandeur, _Translator, album.AlbumPhotographeId) { MinimizeBox = false };
                    f.ShowDialog(this);
                }
                catch (Exception ex)
                {
					if (LOGGER.IsErrorEnabled)
						LOGGER.Error("ERRNO 7206", ex);
					
					MessageBox.Show(
                                            _Translator.GetTranslation("FrmCatalogueTirages.Message.InfoEchecModificationTirage"),
                                            _Translator.GetTranslation("FrmCatalogueTirages.Message.TitreEchecModificationTirage"),
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Information);
                }

                // The grid is reloaded after the consumer dialog closes, even after an error.
                changed = true;
            }

            if (e.ColumnIndex == colMoveUp.Index || e.ColumnIndex == colMoveDown.Index )
            {
                if (dgvAlbums[0, e.RowIndex].Tag != null && dgvAlbums[0, e.RowIndex].Tag is AlbumPhotographe)
                {
                    // Returns false for the first row moved up or the last row moved down, and
                    // then nothing else happens.
                    var moveOk = (e.ColumnIndex == colMoveUp.Index) ? moveRowUp(e.RowIndex) : moveRowDown(e.RowIndex);

                    if (moveOk)
                    {
                        // Reads the same button's cell in the row's new position. A cell that is
                        // not displayed gives an empty rectangle whose Top is 0, so the cursor is
                        // then left where it is.
                        var rect = dgvAlbums.GetCellDisplayRectangle(e.ColumnIndex,
                                                                     e.RowIndex +
                                                                     ((e.ColumnIndex == colMoveUp.Index) ? -1 : 1), true);
                        if (rect.Top > 0)
                        {
                            var point = dgvAlbums.PointToScreen(new Point(rect.Left + rect.Width / 2,
                                                                          rect.Top + rect.Height / 2));
                            // Keeps the pointer on the moved row's button, so repeated clicks keep
                            // moving the same album.
                            Cursor.Position = point;
                        }
                    }
                }
            }

            if (changed)
            {
                RefreshAlbums();
            }
        }

        /// <summary>
        /// Swaps the row with the one above it by removing and reinserting the same row object, so
        /// its tags and album travel with it.
        /// </summary>
        private bool moveRowUp(int rowIndex)
        {
            var dgv = dgvAlbums;
            int rowCount = dgv.Rows.Count;
            // Row 0 cannot move up, and rows without an album tag are refused.
            if (rowIndex <= 0)
                return false;
            if (dgv[0, rowIndex].Tag == null || !(dgv[0, rowIndex].Tag is AlbumPhotographe))
                return false;
            DataGridViewRowCollection rows = dgv.Rows;
            DataGridViewRow row = rows[rowIndex];
            rows.Remove(row);
            rows.Insert(rowIndex - 1, row);
            dgv.ClearSelection();
            dgv.Rows[rowIndex-1].Selected = true;
            // Scrolls when the row lands above the window. If row 5 is the first displayed and
            // moves to 4, row 4 becomes the first displayed.
            if (dgv.FirstDisplayedScrollingRowIndex >= rowIndex)
            {
                dgv.FirstDisplayedScrollingRowIndex = rowIndex - 1;
            }
            // Snapshots the positions before the new order can be saved, and shows the save
            // button.
            moveRowReposition();
            return true;

        }
        /// <summary>
        /// Mirror of moveRowUp that moves the row one place down.
        /// </summary>
        private bool moveRowDown(int rowIndex)
        {
            var dgv = dgvAlbums;
            int rowCount = dgv.Rows.Count;
            // The last row cannot move down.
            if (rowIndex >= (rowCount - 1))
                return false;
            if (dgv[0, rowIndex].Tag == null || !(dgv[0, rowIndex].Tag is AlbumPhotographe))
                return false;
            DataGridViewRowCollection rows = dgv.Rows;
            DataGridViewRow row = rows[rowIndex];
            rows.Remove(row);
            rows.Insert(rowIndex + 1, row);
            dgv.ClearSelection();
            dgv.Rows[rowIndex + 1].Selected = true;
            // Scrolls when the new index falls past the window. With first displayed 0 and 10
            // displayed rows, row 9 moves to 10, and 10 >= 10 sets the first displayed row to 9 +
            // 2 - 10 = 1, making row 10 the last visible.
            if ((rowIndex+1) >= (dgv.FirstDisplayedScrollingRowIndex + dgv.DisplayedRowCount(false)))
            {
                dgv.FirstDisplayedScrollingRowIndex = rowIndex + 2 - dgv.DisplayedRowCount(false);
            }
            moveRowReposition();
            return true;

        }
        /// <summary>
        /// Attaches to each album row's colMoveDown cell a PositionAffichage holding the album id
        /// and its stored position. This gives btnSavePositions_Click an old value to compare with.
        /// </summary>
        private void moveRowReposition()
        {
            foreach (DataGridViewRow row in dgvAlbums.Rows)
            {
                if (row.Cells[0].Tag != null && row.Cells[0].Tag is AlbumPhotographe)
                {
                    var album = (row.Cells[0].Tag as AlbumPhotographe);
                    // An existing snapshot is kept. Only the first call after a fill creates
                    // snapshots, and they hold the album's stored PositionAffichage.
                    if (row.Cells[colMoveDown.Index].Tag == null)
                    {
                        var position = new PositionAffichage();
                        position.Id = album.AlbumPhotographeId;
                        position.oldPosition = album.PositionAffichage;
                        row.Cells[colMoveDown.Index].Tag = position;
                    }
                }
            }
            // The button appears only after every album row has a snapshot, and
            // btnSavePositions_Click depends on that.
            btnSavePositions.Visible = true;

        }
        /// <summary>
        /// Numbers the album rows 0, 1, 2 in the order they are shown and sends only the albums
        /// whose number differs from their stored position.
        /// </summary>
        private void btnSavePositions_Click(object sender, EventArgs e)
        {
            try
            {
                var index = 0;
                var liste = new List<PositionAffichage>();
                PositionAffichage position;
                foreach (DataGridViewRow row in dgvAlbums.Rows)
                {
                    if (row.Cells[0].Tag != null && row.Cells[0].Tag is AlbumPhotographe)
                    {
                        // Reads the snapshot attached by moveRowReposition.
                        position = (row.Cells[colMoveDown.Index].Tag as PositionAffichage);
                        position.newPosition = index++;
                        // With A, B and C stored at 0, 1 and 2, and C moved up to give A, C, B,
                        // only C (1 vs 2) and B (2 vs 1) are sent.
                        if (position.newPosition != position.oldPosition)
                        {
                            liste.Add(position);
                        }
                    }
                }
                // Nothing is sent when no position changed.
                if (liste.Count > 0) _Service.SetAlbumPositionAffichage(_Demandeur, liste.ToArray());
            }
            catch (Exception exc)
            {
				if (LOGGER.IsErrorEnabled)
					LOGGER.Error("ERRNO XXXX", exc);

				// Default texts are supplied in case the keys have no translation, with the form
				// title as the default caption.
				MessageBox.Show(
                                    _Translator.GetTranslationDflt("FrmCatalogueAlbums.Message.InfoEchecSavePosition", "Positions store failed"),
                                    _Translator.GetTranslationDflt("FrmCatalogueAlbums.Message.TitreEchecSavePosition", this.Text),
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Information);
            }
            // Reloads after a save or a failure. The rebuilt rows drop the snapshots and hide the
            // button.
            RefreshAlbums();
        }
        private void dgvAlbums_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // The button columns are excluded because the first click of the double click already
            // ran them. Any other cell opens the modify wizard for that row.
            if (e.RowIndex >= 0 && e.ColumnIndex != colSupprimer.Index && e.ColumnIndex != colModifier.Index
                && e.ColumnIndex != colCons.Index && e.ColumnIndex != colMoveUp.Index && e.ColumnIndex != colMoveDown.Index)
            {
                // Reuses the modify path by faking a click on the modify column of the same row.
                // CellClick does not read its sender, so null is passed.
                DataGridViewCellEventArgs cellArgs = new DataGridViewCellEventArgs(colModifier.Index, e.RowIndex);
                dgvAlbums_CellClick(null, cellArgs);
            }
        }

        /// <summary>
        /// Methode utilitaire pour agir sur les affichages d'images en "arrière-plan" de la grille des Tirages et des cellules
        /// </summary>
        /// <param name="dgv">Objet de la Grille</param>
        /// <param name="stateDown">La souris est enfoncé (true) ou relaché(false)</param>
        /// <param name="RowIndex">Ligne (-1) si en dehors de la grille</param>
        /// <param name="ColumnIndex">Colonne (-1) si en dehors de la grille</param>
        private void dgvAlbums_CellMouseEvent(DataGridView dgv, bool stateDown, int RowIndex, int ColumnIndex)
        {
            //Lors de l'action sur la ligne d'entête sortie direct
            if (RowIndex < 0)
                return;


            // Swaps between the pressed and normal icon according to stateDown.
            if (ColumnIndex == colModifier.Index)
            {
                dgv[colModifier.Index, RowIndex].Value = (stateDown) ? _ImgModifierDown : _ImgModifier;
            }

            // The delete icon is also swapped only for rows in range that carry an album.
            if (ColumnIndex == colSupprimer.Index 
                && ( RowIndex <= dgv.Rows.Count - 1 )
                && dgv[0, RowIndex].Tag != null && dgv[0, RowIndex].Tag is AlbumPhotographe)
            {
                dgv[colSupprimer.Index, RowIndex].Value = (stateDown) ? _ImgSupprimerDown : _ImgSupprimer;
            }
            if (ColumnIndex == colCons.Index)
            {
                dgv[colCons.Index, RowIndex].Value = (stateDown) ? _ImgAlbumConsDown : _ImgAlbumCons;
            }
            if (ColumnIndex == colMoveUp.Index)
            {
                dgv[colMoveUp.Index, RowIndex].Value = (stateDown) ? _ImgMoveUp_Down : _ImgMoveUp;
            }
            if (ColumnIndex == colMoveDown.Index)
            {
                dgv[colMoveDown.Index, RowIndex].Value = (stateDown) ? _ImgMoveDown_Down : _ImgMoveDown;
            }
        }

        /// <summary>
        /// A press shows the pressed icon in action cells.
        /// </summary>
        private void dgvAlbums_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            dgvAlbums_CellMouseEvent(dgvAlbums, true, e.RowIndex, e.ColumnIndex);
        }

        /// <summary>
        /// Shows the hand cursor only over the modify, delete and consumer columns. The move
        /// columns keep the normal cursor.
        /// </summary>
        private void dgvAlbums_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            //Lors de l'action sur la ligne d'entête sortie direct
            if (e.RowIndex >= 0)
            {
                if (e.ColumnIndex == colModifier.Index
                    || e.ColumnIndex == colSupprimer.Index
                    || e.ColumnIndex == colCons.Index)
                {
                    dgvAlbums.Cursor = Cursors.Hand;
                }
            }

            // Passes true, so hovering over an action cell already shows its pressed icon.
            dgvAlbums_CellMouseEvent(dgvAlbums, true, e.RowIndex, e.ColumnIndex);
        }


        private void dgvAlbums_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            // Cursor here is the form's own cursor, so the grid goes back to the form's cursor.
            dgvAlbums.Cursor = Cursor;
            dgvAlbums_CellMouseEvent(dgvAlbums, false, e.RowIndex, e.ColumnIndex);
        }

        private void dgvAlbums_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            // On release the normal icon returns, even if the click then runs an action.
            dgvAlbums_CellMouseEvent(dgvAlbums, false, e.RowIndex, e.ColumnIndex);
        }

        #endregion
        /// <summary>
        /// Sorts rows by their album tags rather than by cell text for the channel, format,
        /// description and colMoveDown columns.
        /// </summary>
        private void dgvAlbums_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            // Both casts assume every row carries an album in cell 0.
            var x = (AlbumPhotographe)dgvAlbums[0, e.RowIndex1].Tag;
            var y = (AlbumPhotographe)dgvAlbums[0, e.RowIndex2].Tag;

            ComparerAlbum comparer = null;

            if (e.Column == colChannel)
            {
                comparer = new ComparerAlbum(ComparerAlbum.Colonne.Channel);
            }
            if (e.Column == colFormat)
            {
                comparer = new ComparerAlbum(ComparerAlbum.Colonne.Format);
            }
            if (e.Column == colDescription)
            {
                comparer = new ComparerAlbum(ComparerAlbum.Colonne.Description);
            }
            if (e.Column == colMoveDown )
            {
                comparer = new ComparerAlbum(ComparerAlbum.Colonne.PositionAffichage);
            }

            // Other sortable columns, such as the payment check boxes or the thickness, get no
            // comparer. Handled stays false and the grid compares their cell values itself.
            if (comparer != null)
            {
                e.SortResult = comparer.Compare(x, y);
                e.Handled = true;
            }
        }

        private void btnNouvelAlbum_Click(object sender, EventArgs e)
        {
            // Remembers the selected album so it is reselected after the refresh. The new album
            // itself is not selected. With no selected row nothing is reselected.
            if (dgvAlbums.SelectedRows.Count >= 1)
            {
                var album = (AlbumPhotographe)dgvAlbums.SelectedRows[0].Cells[0].Tag;
                _IdAlbumModifie = album.AlbumPhotographeId;
            }
            // The new album carries only the photographer id. The refresh below runs whether the
            // wizard succeeds, is cancelled or fails.
            var album2 = new AlbumPhotographe();
            album2.PhotographeId = _PhotId;
            try
            {
                var wizard = new FrmAlbumWizard(_Service, _Demandeur, _Translator, album2) {MinimizeBox = false};
                wizard.ShowDialog(this);
            }
            catch (Exception ex)
            {
				if (LOGGER.IsErrorEnabled)
					LOGGER.Error("ERRNO XXXX", ex);
				
				MessageBox.Show(
                                        _Translator.GetTranslation("FrmCatalogueAlbums.Message.InfoEchecCreationTirage"),
                                        _Translator.GetTranslation("FrmCatalogueAlbums.Message.TitreEchecCreationTirage"),
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Information);
            }
            RefreshAlbums();
        }

        private void btnDupliquerAlbum_Click(object sender, EventArgs e)
        {
            // Needs exactly one selected row. The grid does not allow multiple selection, so this
            // usually means a row is selected.
            if(dgvAlbums.SelectedRows.Count != 1 || dgvAlbums.Rows.Count < 1)
            {
                return;
            }

            var album = (AlbumPhotographe)dgvAlbums.SelectedRows[0].Cells[0].Tag;
            // By default the source album is reselected after the refresh.
            _IdAlbumModifie = album.AlbumPhotographeId;
            try
            {
                var albumWizardData = new FrmAlbumWizard.AlbumWizardData(_Service, _Demandeur, album);
                // Called on the wizard data built from the source album before the wizard opens.
                albumWizardData.RAZIdAlbumEtTarifs();
                var wizard = new FrmAlbumWizard(_Service, _Demandeur, _Translator, albumWizardData) { MinimizeBox = false };
                var  dialogResult = wizard.ShowDialog(this);
                // Only an OK result switches the selection to the copy, whose id is read from the
                // wizard data after the dialog closes.
                if (dialogResult == DialogResult.OK)
                {
                    _IdAlbumModifie = albumWizardData.Album.AlbumPhotographeId;
                }
            }
            catch (Exception ex)
            {
                if (LOGGER.IsErrorEnabled)
                    LOGGER.Error("ERRNO XXXX", ex);

                MessageBox.Show(
                                        _Translator.GetTranslation("FrmCatalogueAlbums.Message.InfoEchecDuplicationAlbum"),
                                        _Translator.GetTranslation("FrmCatalogueAlbums.Message.TitreEchecDuplicationAlbum"),
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Information);
            }
            RefreshAlbums();

        }

        private void btnValider_Click(object sender, EventArgs e)
        {
            // Closing raises FrmCatalogueAlbums_FormClosing, which unloads the images.
            Close();
        }

        private void FrmCatalogueAlbums_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cleanup runs only if no earlier handler cancelled the close.
            if (!e.Cancel)
            {
                Unload();
                // Sets the window state back to Normal as the form closes.
                WindowState = FormWindowState.Normal;
            }
        }

        /// <summary>
        /// Any sort on a column other than colMoveDown changes the row order, so positions are
        /// snapshotted and the save button is shown. Saving then stores the order on screen as the
        /// new display positions.
        /// </summary>
        private void dgvAlbums_Sorted(object sender, EventArgs e)
        {
            //re placement des positions dans la grille pour visu client
            if (dgvAlbums.SortedColumn == colMoveDown)
            {
                //on ne fait rien : déjà dans le bon ordre
                return;
            }
            moveRowReposition();

        }
        #endregion

        #region Champs et Proprietes

        /// <summary>
        /// One logger shared by all instances of the form, used for every caught exception.
        /// </summary>
        private static readonly log4net.ILog LOGGER = log4net.LogManager.GetLogger(typeof (FrmCatalogueAlbums));

        /// <summary>
        /// Row height in pixels for every album row.
        /// </summary>
        const int _RowHeight = 48;

        private NorroVelServiceClient _Service;
        private Demandeur _Demandeur;
        private Translator _Translator;
        /// <summary>
        /// Albums in stored position order, replaced on each load and emptied when loading fails.
        /// </summary>
        private List<AlbumPhotographe> _Albums;

        /// <summary>
        /// Lookup lists for the current albums only, searched by Id when the rows are built.
        /// </summary>
        private List<Couverture> _Couvertures;
        private List<CouleurMatiere> _CouleursMatieres;
        private List<Reliure> _Reliures;

        /// <summary>
        /// Stays -1 until the constructor resolves the photographer.
        /// </summary>
        private int _PhotId = -1;

        /// <summary>
        /// Id of the album to reselect on the next fill. -1 means none, and RemplirGrilleAlbums
        /// resets it after every fill.
        /// </summary>
        private int _IdAlbumModifie = -1;
        /// <summary>
        /// Thumbnail ids shown so far, filled by AddVignetteId and released by Unload(true).
        /// </summary>
        private List<Int32> _VignettesId;

        #region Icones
        //visible ORIG
        private Image _ImgModifier;
        private Image _ImgSupprimer;
        private Image _ImgAlbumCons;
        private Image _ImgMoveUp;
        private Image _ImgMoveDown;

        //Visible DOWN
        private Image _ImgModifierDown;
        private Image _ImgSupprimerDown;
        private Image _ImgAlbumConsDown;
        private Image _ImgMoveUp_Down;
        private Image _ImgMoveDown_Down;
        #endregion
        #endregion

        /// <summary>
        /// Orders albums for the grid sort and for _Albums. The column chosen at construction picks
        /// the sequence of fields compared. Name, channel, width and height serve as tie breakers.
        /// </summary>
        internal class ComparerAlbum : Comparer<AlbumPhotographe>
        {
            /// <summary>
            /// Format, Description, UNDEF and PositionAffichage have their own cases. IMG and the
            /// payment members fall into the default ordering.
            /// </summary>
            public enum Colonne
            {
                UNDEF,
                IMG,

                Format,
                Channel,
                Description,
                PaiementEurosCB,
                PaiementEurosMagasin,
                PaiementPack,
                PositionAffichage
            }

            private Colonne _Colonne;

            /// <summary>
            /// Leaves _Colonne at UNDEF, its first member, which compares by display position.
            /// </summary>
            public ComparerAlbum() : base()
            {
            }

            public ComparerAlbum(Colonne col)
                : base()
            {
                _Colonne = col;
            }
            public override int Compare(AlbumPhotographe x, AlbumPhotographe y)
            {
                var compare = 0;

                switch (_Colonne)
                {
                    // Format compares the album name first, then the channel, width and height, in
                    // the same order as Description.
                    case Colonne.Format:
                        compare = x.NomAlbumPhotographe.CompareTo(y.NomAlbumPhotographe);
                        if (compare == 0)
                        {
                            compare = x.Channel.CompareTo(y.Channel);
                        }
                        if (compare == 0)
                        {
                            compare = x.LargeurCouverture.CompareTo(y.LargeurCouverture);
                        }
                        if (compare == 0)
                        {
                            compare = x.HauteurCouverture.CompareTo(y.HauteurCouverture);
                        }
                        break;

                    case Colonne.Description:
                        compare = x.NomAlbumPhotographe.CompareTo(y.NomAlbumPhotographe);
                        if (compare == 0)
                        {
                            compare = x.Channel.CompareTo(y.Channel);
                        }
                        if (compare == 0)
                        {
                            compare = x.LargeurCouverture.CompareTo(y.LargeurCouverture);
                        }
                        if (compare == 0)
                        {
                            compare = x.HauteurCouverture.CompareTo(y.HauteurCouverture);
                        }
                        break;
                     // UNDEF and PositionAffichage compare the position first, then the name,
                     // channel, width and height.
                     case Colonne.UNDEF:
                     case Colonne.PositionAffichage :
                        compare = this.intiCompare(x.PositionAffichage, y.PositionAffichage);
                        if (compare == 0)
                        {
                            compare = x.NomAlbumPhotographe.CompareTo(y.NomAlbumPhotographe);
                        }
                        if (compare == 0)
                        {
                            compare = x.Channel.CompareTo(y.Channel);
                        }
                        if (compare == 0)
                        {
                            compare = x.LargeurCouverture.CompareTo(y.LargeurCouverture);
                        }
                        if (compare == 0)
                        {
                            compare = x.HauteurCouverture.CompareTo(y.HauteurCouverture);
                        }
                        break;
                    // The default case starts with the channel and puts the name last.
                    default:
                        compare = x.Channel.CompareTo(y.Channel);
                        if (compare == 0)
                        {
                            compare = x.LargeurCouverture.CompareTo(y.LargeurCouverture);
                        }
                        if (compare == 0)
                        {
                            compare = x.HauteurCouverture.CompareTo(y.HauteurCouverture);
                        }
                        if (compare == 0)
                        {
                            compare = x.NomAlbumPhotographe.CompareTo(y.NomAlbumPhotographe);
                        }
                        break;
                }

                return compare;
            }

            /// <summary>
            /// Orders nullable positions with an unset value first. (null, 3) gives -1, (5, 2)
            /// gives 1, (2, 5) gives -1, and two nulls or two equal values give 0.
            /// </summary>
            private int intiCompare(int? pos1, int? pos2)
            {
                if (pos1 == pos2)
                {
                    return 0;
                }
                else
                {
                    if (!pos1.HasValue)
                    {
                        return -1;
                    }
                    else
                    {
                        if (!pos2.HasValue)
                        {
                            return 1;
                        }
                        else
                        {
                            if ((pos1 < pos2) && pos1.HasValue && pos2.HasValue)
                            {
                                return -1;
                            }
                            else
                            {
                                return 1;
                            }
                        }
                    }
                }
            }
        }
    }
}
