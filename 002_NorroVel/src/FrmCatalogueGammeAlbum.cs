/*
 * Shows the photographer's chosen album ranges in a grid. Each row holds cover, colour-material
 * and binding thumbnails, a page format, an orientation icon, a page count and a button to
 * deselect the album. The constructor looks up the photographer, then RefreshGammeAlbums calls
 * ChargerGammeAlbums to fetch the albums and their cover, binding and colour-material records from
 * the service and update the thumbnail cache, and RemplirGrilleGammeAlbums rebuilds the rows from
 * those lists. Each row keeps its album object in the Tag of cell 0, which the click, sort and
 * selection code read back. Thumbnail ids gathered while filling are released from the cache by
 * Unload when the form closes, and ComparerAlbumZenrotix orders three of the columns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Zenrotix.Tools;
using Zenrotix.TelriTia.ServiceClient.Service;

using log4net;

namespace NorroVel
{
    /// <summary>
    /// Formulaire de gestion du catalogue des gammes d'albums
    /// </summary>
    public class FrmCatalogueGammeAlbum : Form
    {
        /// <summary>
        /// Hauteur de ligne par défaut dans le data grid
        /// </summary>
        public const int _RowHeight = 32;

        private static readonly ILog LOGGER = LogManager.GetLogger(typeof(FrmCatalogueGammeAlbum));

        /// <summary>
        /// Set once in the constructor; every data call in the form passes _Demandeur along with
        /// it.
        /// </summary>
        private Zenrotix.TelriTia.ServiceClient.Service.NorroVelServiceClient _Service;
        private Demandeur _Demandeur;
        /// <summary>
        /// Stays -1 until the constructor reads the photographer; every album query and deletion is
        /// made with this id.
        /// </summary>
        private int _PhotId = -1;
        /// <summary>
        /// Read from the photographer record. The -1 default, or any value not above zero, makes
        /// the page-count column show a dash.
        /// </summary>
        private double _NombreFeuillesParCm = -1;
        private Translator _Translator;
        /// <summary>
        /// Replaced on each load. If the load fails it becomes an empty list, so the grid fills
        /// with no rows.
        /// </summary>
        private List<AlbumZenrotix> _GammeAlbums;
        /// <summary>
        /// Records fetched only for the ids used by the loaded albums; RemplirGrilleGammeAlbums
        /// scans them to map each album to its thumbnail ids.
        /// </summary>
        private List<Couverture> _Couvertures;
        private List<CouleurMatiere> _CouleursMatieres;
        private List<Reliure> _Reliures;
        /// <summary>
        /// Thumbnail ids shown in the grid since the form opened. AddVignetteId creates the list on
        /// first use, and Unload(true) releases each id from the album image cache.
        /// </summary>
        private List<int> _VignettesId;
        /// <summary>
        /// Album id to reselect after the next grid fill; -1 means none. The fill resets it to -1
        /// once it has been used.
        /// </summary>
        private int _IdAlbumSelectionne = -1;

        /// <summary>
        /// Normal and pressed images for the edit and delete button cells, swapped by
        /// dgvGammeAlbum_CellMouseEvent, followed by one icon per page orientation.
        /// </summary>
        private System.Drawing.Image _ImgModifier;
        private System.Drawing.Image _ImgSupprimer;
        private System.Drawing.Image _ImgModifierDown;
        private System.Drawing.Image _ImgSupprimerDown;
        private System.Drawing.Image _ImgOrientationCarre;
        private System.Drawing.Image _ImgOrientationPaysage;
        private System.Drawing.Image _ImgOrientationPortrait;

        /// <summary>
        /// Constructeur
        /// </summary>
        /// <param name="service">Service Zenrotix</param>
        /// <param name="demandeur">Demandeur</param>
        /// <param name="translator">Translator correspondant à la Language utilisée</param>
        public FrmCatalogueGammeAlbum(Zenrotix.TelriTia.ServiceClient.Service.NorroVelServiceClient service, Demandeur demandeur, Translator translator)
        {
            // The components must exist before the translator walks the form, and the translator
            // must be stored before InitRessourcesImages reads keys through it.
            this.InitializeComponent();

            _Service = service;
            _Demandeur = demandeur;
            _Translator = translator;
            _Translator.Translation(this);

            InitRessourcesImages();

            // The photographer is looked up by the requester's own login. Its id and
            // sheets-per-centimetre value must be set before the first refresh, because that
            // refresh queries albums by the id and computes page counts from the ratio.
            Photographe photographer = _Service.GetPhotographer(_Demandeur, _Demandeur.Login);
            _PhotId = photographer.Id;
            _NombreFeuillesParCm = photographer.NombreFeuillesParCm;

            RefreshGammeAlbums();
        }

        #region Ressources image

        /// <summary>
        /// Initialisation des ressources images
        /// </summary>
        private void InitRessourcesImages()
        {
            // Each image is fetched in two steps: the translator resolves a resource key for the
            // current language, and GetDataImage turns the result into an image. The two edit
            // images use keys under the FrmCatalogueTirages prefix.
            string key = "";

            key = _Translator.GetTranslation("FrmCatalogueTirages.dgvTirages.IconEditTirage");
            _ImgModifier = _Translator.GetDataImage(key);

            key = _Translator.GetTranslation("FrmCatalogueTirages.dgvTirages.IconEditTirageDown");
            _ImgModifierDown = _Translator.GetDataImage(key);

            key = _Translator.GetTranslation("FrmCatalogueGammeAlbum.dgvGammeAlbum.IconUnselect");
            _ImgSupprimer = _Translator.GetDataImage(key);

            key = _Translator.GetTranslation("FrmCatalogueGammeAlbum.dgvGammeAlbum.IconUnselectDown");
            _ImgSupprimerDown = _Translator.GetDataImage(key);

            key = _Translator.GetTranslation("FrmCatalogueGammeAlbum.dgvGammeAlbum.IconOrientationCarre");
            _ImgOrientationCarre = _Translator.GetDataImage(key);

            key = _Translator.GetTranslation("FrmCatalogueGammeAlbum.dgvGammeAlbum.IconOrientationPortrait");
            _ImgOrientationPortrait = _Translator.GetDataImage(key);

            key = _Translator.GetTranslation("FrmCatalogueGammeAlbum.dgvGammeAlbum.IconOrientationPaysage");
            _ImgOrientationPaysage = _Translator.GetDataImage(key);            
        }

        #endregion      
               
        #region Méthodes
                
        /// <summary>
        /// Recharger la grille des gammes d'albums
        /// </summary>
        private void RefreshGammeAlbums()
        {
            // The wait cursor covers both the service round trips and the rebuild. Loading must
            // come first because the fill reads the lists it sets.
            using (new WaitCursor(this))
            {
                ChargerGammeAlbums();

                RemplirGrilleGammeAlbums();
            }
        }

        /// <summary>
        /// Charger les gammes d'albums
        /// </summary>
        private void ChargerGammeAlbums()
        {   
            try
            {   
                _GammeAlbums = new List<AlbumZenrotix>(_Service.GetPhotographerAlbumsZenrotix(_Demandeur, _PhotId));
                                
                // These lists collect the distinct cover, binding and colour-material ids across
                // all albums, so each record is requested once. For example, three albums sharing
                // cover 5 give idCouvs = [5].
                List<int> idCouvs = new List<int>();
                List<int> idRelius = new List<int>();
                List<int> idColMats = new List<int>();

                foreach (AlbumZenrotix album in _GammeAlbums)
                {
                    if (!idCouvs.Contains(album.CouvertureId))
                    {
                        idCouvs.Add(album.CouvertureId);
                    }
                    if (!idRelius.Contains(album.ReliureId))
                    {
                        idRelius.Add(album.ReliureId);
                    }
                    if (!idColMats.Contains(album.CouleurMatiereId))
                    {
                        idColMats.Add(album.CouleurMatiereId);
                    }
                }

                // Records fetched here are matched back to each album by Id during the fill. An id
                // with no returned record leaves that album's thumbnail cell empty.
                _Couvertures = new List<Couverture>(_Service.GetCouverturesParListe(_Demandeur, idCouvs.ToArray(), false));

                _Reliures = new List<Reliure>(_Service.GetReliuresParListe(_Demandeur, idRelius.ToArray(), false));

                _CouleursMatieres = new List<CouleurMatiere>(_Service.GetCouleurMatieresParListe(_Demandeur, idColMats.ToArray(), false));
                
                // Creation du cache des images
                AlbumsHelper.ChargerImages();

                // Préparation de la liste des vignettes
                List<Vignette> vignettes = new List<Vignette>();
                
                {
                    // Maps each thumbnail id to its MD5 so AlbumsHelper.MettreAJourImages can
                    // update the cache for exactly these thumbnails. Each cover contributes both
                    // its normal and HD image, while each binding and colour material contributes
                    // one.
                    SortedList<int, string> idxVMD5 = new SortedList<int, string>();

                    foreach (Couverture couv in _Couvertures)
                    {
                        vignettes.Add(couv.Image);
                        vignettes.Add(couv.ImageHD);
                    }

                    foreach (Reliure relius in _Reliures)
                    {
                        vignettes.Add(relius.Image);
                    }

                    foreach (CouleurMatiere colMat in _CouleursMatieres)
                    {
                        vignettes.Add(colMat.Image);
                    }
                    
                    foreach (Vignette vign in vignettes)
                    {
                        // When two records share a thumbnail id, only the first MD5 seen is kept,
                        // since SortedList.Add throws on a duplicate key.
                        if (!idxVMD5.ContainsKey(vign.VignetteId))
                        {
                            idxVMD5.Add(vign.VignetteId, vign.MD5);
                        }
                    }

                    AlbumsHelper.MettreAJourImages(_Demandeur, _Service, idxVMD5);
                }                                                                                              
            }
            catch (Exception ex)
            {
                // Any failure in the lookups or the cache update lands here. Resetting the album
                // list lets RemplirGrilleGammeAlbums run afterwards and build an empty grid
                // instead of iterating a null list.
                _GammeAlbums = new List<AlbumZenrotix>();

                if (LOGGER.IsErrorEnabled)
                {
                    LOGGER.Error("ERRNO XXXX", ex);
                }

                MessageBox.Show(_Translator.GetTranslation("FrmCatalogueGammeAlbum.Message.InfoEchecChargementGammeAlbum"),
                                _Translator.GetTranslation("FrmCatalogueGammeAlbum.Message.TitreEchecChargementGammeAlbum"),
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);                
            }
        }
        
        /// <summary>
        /// Ajoute l'id aux vignettes à libérer à la fin
        /// </summary>
        /// <param name="id">Id de la vignette</param>
        private void AddVignetteId(int id)
        {
            // The list is created on first use, so it stays null if no row was ever filled, and
            // Unload then skips the release loop.
            if (_VignettesId == null)
            {
                _VignettesId = new List<int>();
            }

            // Ids of zero or less are dropped, which covers the -1 used when an album has no
            // matching record. Duplicates are dropped because many albums share the same cover,
            // binding or colour image.
            if (id > 0 && !_VignettesId.Contains(id))
            {
                _VignettesId.Add(id);
            }            
        }

        /// <summary>
        /// Remplir la grille des gammes d'albums proposées
        /// </summary>
        private void RemplirGrilleGammeAlbums()
        {
            // Grid images are unloaded before the rows are cleared. Passing false keeps the album
            // image cache entries, which the new rows read again.
            if (dgvGammeAlbum.Rows.Count > 0)
            {
                Unload(false);
            }

            dgvGammeAlbum.Rows.Clear();                        

            // row ends up as the last row built; rowSel is the row whose album matches
            // _IdAlbumSelectionne, if there is one.
            DataGridViewRow row = null;
            DataGridViewRow rowSel = null;

            foreach (AlbumZenrotix album in _GammeAlbums)
            {
                 // Each album is matched by linear search to its cover, colour material and
                 // binding to get a thumbnail id. The value stays -1 when a list is null or holds
                 // no record with that id.
                 int idxCouv  = -1;
                 int idxRelius = -1;
                 int idxColMat = -1;

                 if (_Couvertures != null)
                 {
                     foreach (Couverture couv in _Couvertures)
                     {
                         if (couv.Id == album.CouvertureId)
                         {
                             idxCouv = couv.Image.VignetteId;
                             break;
                         }
                     }
                 }

                 if (_CouleursMatieres != null)
                 {
                     foreach (CouleurMatiere colMat in _CouleursMatieres)
                     {
                         if (colMat.Id == album.CouleurMatiereId)
                         {
                             idxColMat = colMat.Image.VignetteId;
                             break;
                         }
                     }
                 }

                 if (_Reliures != null)
                 {
                     foreach (Reliure relius in _Reliures)
                     {
                         if (relius.Id == album.ReliureId)
                         {
                             idxRelius = relius.Image.VignetteId;
                             break;
                         }
                     }
                 }

                row = new DataGridViewRow();
                row.CreateCells(dgvGammeAlbum);

                // Every row starts with the same shared edit and delete images; the mouse handlers
                // swap them cell by cell.
                row.Cells[colModifier.Index].Value = _ImgModifier;
                row.Cells[colSupprimer.Index].Value = _ImgSupprimer;                

                // Cell 0 belongs to the hidden edit column. Its Tag carries the album that the
                // click, sort and new-album handlers cast back.
                row.Cells[0].Tag = album;

                // Registering the ids marks these cache entries for release when the form closes;
                // AddVignetteId ignores ids below 1.
                AddVignetteId(idxCouv);
                AddVignetteId(idxColMat);
                AddVignetteId(idxRelius);

                // A null result leaves that preview cell at its default value.
                ImageAlbum imgCouv = AlbumsHelper.GetImageAlbum(idxCouv);
                ImageAlbum imgColMat = AlbumsHelper.GetImageAlbum(idxColMat);
                ImageAlbum imgReliure = AlbumsHelper.GetImageAlbum(idxRelius);
                
                if (imgCouv != null)
                {
                    row.Cells[colApercuCouverture.Index].Value = imgCouv.Image;
                }
                if (imgColMat != null)
                {
                    row.Cells[colApercuCouleurMatiere.Index].Value = imgColMat.Image;
                }
                if (imgReliure != null)
                {
                    row.Cells[colApercuReliure.Index].Value = imgReliure.Image;
                }
                
                row.Cells[colFormat.Index].Value = AlbumsHelper.FormatPageAlbum(album, _Translator);

                // Orientation

                if (album.HauteurPage == album.LargeurPage)
                {
                    // Equal height and width gives the square icon, a height greater than the
                    // width gives the portrait icon, and anything else gives the landscape icon.
                    // For example, height 30 and width 20 gives portrait.
                    row.Cells[colOrientation.Index].Value = _ImgOrientationCarre;
                }
                else if (album.HauteurPage > album.LargeurPage)
                {
                    row.Cells[colOrientation.Index].Value = _ImgOrientationPortrait;
                }
                else
                {
                    row.Cells[colOrientation.Index].Value = _ImgOrientationPaysage;
                }

                // Nombre de pages
                if (album.EpaisseurDosTechnique > 0 && _NombreFeuillesParCm > 0)
                {
                    // Page count is floor(sheets per cm × spine thickness / 10). For example, 40
                    // and 25 give floor(1000 / 10) = 100, and 33 and 17 give floor(561 / 10) = 56.
                    // The guard above shows a dash when either value is zero or negative,
                    // including the -1 default.
                    double nbPg = Math.Floor( ((_NombreFeuillesParCm * album.EpaisseurDosTechnique) / 10.0) );

                    row.Cells[colNbPages.Index].Value = nbPg.ToString("0");
                }
                else
                {
                    row.Cells[colNbPages.Index].Value = "-";
                }

                row.Height = _RowHeight;

                dgvGammeAlbum.Rows.Add(row);
                
                // Est-ce que c'est l'album précédement sélectionné
                if (_IdAlbumSelectionne > 0 && _IdAlbumSelectionne == album.AlbumZenrotixId)
                {
                    // The match is by album id rather than row position, because rows are rebuilt
                    // and may be re-sorted below.
                    rowSel = row;
                }
            }
            
            // Restaurer le tri courant
            if (dgvGammeAlbum.SortedColumn != null)
            {
                // The grid's remembered column and direction are applied again to the freshly
                // added rows. Format, orientation and page-count columns go through
                // dgvGammeAlbum_SortCompare.
                dgvGammeAlbum.Sort(dgvGammeAlbum.SortedColumn, dgvGammeAlbum.SortOrder == SortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending);
            } 
            
            // Selection de l'album
            if (rowSel != null)
            {
                // rowSel.Index is read after sorting, so it is the row's final position. The grid
                // scrolls only when that row lies past the last displayed row, and it then puts
                // the row about mid-view. For example, with 15 rows displayed from row 0 and the
                // row at index 30, the first displayed row becomes max(0, 30 - 7) = 23.
                rowSel.Selected = true;

                if (rowSel.Index >= dgvGammeAlbum.FirstDisplayedScrollingRowIndex + dgvGammeAlbum.DisplayedRowCount(false))
                {
                    dgvGammeAlbum.FirstDisplayedScrollingRowIndex = Math.Max(0, rowSel.Index - (dgvGammeAlbum.DisplayedRowCount(false) / 2));
                }
            }
            
            // The remembered id serves one fill only, so a later fill does not reselect it unless
            // a handler sets it again.
            _IdAlbumSelectionne = -1;

            // Gestion des thumbnails
            {
                // This column list must match the one in Unload(bool), which cleans up the same
                // columns' image handling before the next fill.
                List<DataGridViewColumn> cols = new List<DataGridViewColumn>();
                cols.Add(colApercuReliure);
                cols.Add(colApercuCouverture);
                cols.Add(colApercuCouleurMatiere);
                cols.Add(colOrientation);
                Util.GererImagesDataGrid(dgvGammeAlbum, cols);
            }
        }                

        /// <summary>
        /// Recharger le formulaire
        /// </summary>
        public void Reload()
        {
            // Rebuilds the rows from the lists already in memory without calling the service;
            // RefreshGammeAlbums is the path that reloads data.
            RemplirGrilleGammeAlbums();
        }

        /// <summary>
        /// Décharger les informations pour libérer de la mémoire
        /// </summary>
        private void Unload()
        {
            // Full release, used when the form closes: it covers the grid images and every
            // recorded thumbnail in the album cache.
            Unload(true);
        }

        /// <summary>
        /// Décharger les informations pour libérer de la mémoire
        /// </summary>
        /// <param name="unloadImageAlbum">Décharger aussi les objets album (possible si libération total)</param>
        private void Unload(bool unloadImageAlbum)
        {
            // These are the same four image columns as in the fill. Their image handling is
            // cleaned up before their images are unloaded.
            List<DataGridViewColumn> cols = new List<DataGridViewColumn>();
            cols.Add(colApercuReliure);
            cols.Add(colApercuCouverture);
            cols.Add(colApercuCouleurMatiere);
            cols.Add(colOrientation);            
            Util.NettoyerGestionImagesDataGrid(dgvGammeAlbum, cols);

            Util.DechargerImagesDataGrid(dgvGammeAlbum, cols);

            // Cache entries are released only on a full unload, because a refill reuses them.
            if (unloadImageAlbum && _VignettesId != null)
            {
                foreach (int vUID in _VignettesId)
                {
                    AlbumsHelper.UnloadImageAlbum(vUID);
                }
            }
            
            // Forces a collection so the images just released are reclaimed now rather than
            // whenever the runtime chooses.
            GC.Collect();
        }

        #endregion

        #region Evenements

        /// <summary>
        /// Evenement lorsque l'utilisateur clique dans le grille des gammes d'albums
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvGammeAlbum_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Set only when the user confirms a deletion; it triggers a full reload after the try
            // block.
            bool refreshGrille = false;

            // A negative row index is the header row.
            if (e.RowIndex < 0)
            {
                return;
            }

            // Supprimer un album de la page d'accueil
            if ((e.ColumnIndex == colSupprimer.Index)
               && dgvGammeAlbum[0, e.RowIndex].Tag != null
               && dgvGammeAlbum[0, e.RowIndex].Tag is AlbumZenrotix)
            {
                // Deletion takes two service calls. The first asks whether this photographer may
                // deselect the album, and the second removes it after the user answers Yes; No and
                // Cancel change nothing.
                AlbumZenrotix album = (AlbumZenrotix)dgvGammeAlbum[0, e.RowIndex].Tag;

                bool success = true;

                try
                {
                    bool deselectionnable = _Service.IsDeselectionnableAlbumZenrotix(_Demandeur, _PhotId, album.AlbumZenrotixId);

                    if (deselectionnable)
                    {
                        DialogResult result =
                            MessageBox.Show(_Translator.GetTranslation("FrmCatalogueGammeAlbum.Message.InfoConfirmationDeselectionAlbum"),
                                            _Translator.GetTranslation("FrmCatalogueGammeAlbum.Message.TitreConfirmationDeselectionAlbum"),
                                            MessageBoxButtons.YesNoCancel,
                                            MessageBoxIcon.Question);

                        if (result == DialogResult.Yes)
                        {
                            // success holds the service result. The grid is refreshed after Yes
                            // whether or not the call succeeded, and a false result also shows the
                            // failure message.
                            success = _Service.DeletePhotographerAlbumZenrotix(_Demandeur, _PhotId, album.AlbumZenrotixId);

                            // Charger la prochaine ligne comme ligne sélectionné au prochain affichage de la liste
                            if (dgvGammeAlbum.Rows.Count > 1)
                            {
                                // The neighbour is chosen before the refresh removes this row: it
                                // is the next row, or the previous one when the clicked row is
                                // last. With three rows and row 2 clicked, RowCount - 1 is 2, so
                                // row 1's album is reselected. A single row leaves nothing to
                                // reselect.
                                AlbumZenrotix nextAlbum = (AlbumZenrotix)dgvGammeAlbum[0, e.RowIndex + (e.RowIndex < dgvGammeAlbum.RowCount - 1 ? 1 : -1)].Tag;
                                _IdAlbumSelectionne = nextAlbum.AlbumZenrotixId;
                            }

                            refreshGrille = true;
                        }
                    }
                    else
                    {
                        // Shown when the service refuses deselection. success stays true here, so
                        // the failure box below is not shown as well.
                        MessageBox.Show(_Translator.GetTranslation("FrmCatalogueGammeAlbum.Message.InfoDeselectionImpossible"),
                                        _Translator.GetTranslation("FrmCatalogueGammeAlbum.Message.TitreDeselectionImpossible"),
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning);                      
                    }
                }
                catch (Exception ex)
                {
                    // A failure in either service call is logged and then reported through the
                    // failure box below.
                    success = false;

                    if (LOGGER.IsErrorEnabled)
                    {
                        LOGGER.Error("ERRNO XXXX", ex);
                    }
                }

                if (!success)
                {
                    MessageBox.Show(_Translator.GetTranslation("FrmCatalogueGammeAlbum.Message.InfoEchecDeselectionAlbum"),
                                    _Translator.GetTranslation("FrmCatalogueGammeAlbum.Message.TitreEchecDeselectionAlbum"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);                    
                }                
            }

            if (refreshGrille)
            {
                RefreshGammeAlbums();
            }
        }

        /// <summary>
        /// Evenement lorsque l'utilisateur double-cliquant dans le grille des gammes d'albums
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvGammeAlbum_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }

            // A double click outside the two button columns is passed on as a click in the edit
            // column of the same row, with a null sender.
            if (e.ColumnIndex != colSupprimer.Index
                && e.ColumnIndex != colModifier.Index)
            {
                // On modifie la valeur à partir du moment où le double clic n'est pas sur les boutons
                var args = new DataGridViewCellEventArgs(colModifier.Index, e.RowIndex);
                dgvGammeAlbum_CellClick(null, args);              
            }            
        }

        /// <summary>
        /// Traitement envent lorsqu'il a changement d'état sur la grille des tirages
        /// </summary>
        /// <param name="dgv"></param>
        /// <param name="stateDown"></param>
        /// <param name="RowIndex"></param>
        /// <param name="ColumnIndex"></param>
        private void dgvGammeAlbum_CellMouseEvent(DataGridView dgv, bool stateDown, int RowIndex, int ColumnIndex)
        {
            // Enter and mouse-down pass true, while leave and mouse-up pass false, so a button
            // cell shows its pressed image while the pointer is over it or pressing it.
            if (RowIndex < 0)
            {
                return;
            }

            // Modification
            if (ColumnIndex == colModifier.Index)
            {
                dgv[colModifier.Index, RowIndex].Value = stateDown ? _ImgModifierDown : _ImgModifier;
            }

            // Suppression d'un album
            if (ColumnIndex == colSupprimer.Index
                && RowIndex <= dgv.Rows.Count-1
                && dgv[0, RowIndex].Tag != null
                && dgv[0, RowIndex].Tag is AlbumZenrotix)
            {
                // The delete image is swapped only when the row index is within the row count and
                // cell 0's Tag holds an album.
                dgv[colSupprimer.Index, RowIndex].Value = stateDown ? _ImgSupprimerDown : _ImgSupprimer;
            }
        }

        /// <summary>
        /// Evenement lorsque le pointeur est sur une cellule de la liste des gammes d'albums
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvGammeAlbum_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            // The hand cursor appears only over the two button columns; CellMouseLeave restores
            // the form's cursor.
            if (e.RowIndex >= 0)
            {
                if (e.ColumnIndex == colModifier.Index
                    || e.ColumnIndex == colSupprimer.Index)
                {
                    dgvGammeAlbum.Cursor = Cursors.Hand;
                }
            }

            dgvGammeAlbum_CellMouseEvent(dgvGammeAlbum, true, e.RowIndex, e.ColumnIndex);
        }

        /// <summary>
        /// Evenement lorsqu'une cellule est sélectionné
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvGammeAlbum_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {            
            dgvGammeAlbum_CellMouseEvent(dgvGammeAlbum, true, e.RowIndex, e.ColumnIndex);
        }

        /// <summary>
        /// Evenement lorsque la souris n'est plus sur la cellule de la liste des albums
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvGammeAlbum_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {  
            // Restoring the form's cursor undoes the hand cursor set in CellMouseEnter.
            dgvGammeAlbum.Cursor = this.Cursor;            
            dgvGammeAlbum_CellMouseEvent(dgvGammeAlbum, false, e.RowIndex, e.ColumnIndex);
        }

        /// <summary>
        /// Evenement lorsqu'on a pus la cellule de la liste des albums
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvGammeAlbum_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {            
            dgvGammeAlbum_CellMouseEvent(dgvGammeAlbum, false, e.RowIndex, e.ColumnIndex);
        }

        /// <summary>
        /// Evenement lors du tri d'une colonne
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvGammeAlbum_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            // Only the format, orientation and page-count columns get a comparer. For any other
            // column, e.Handled stays false and the grid compares the cell values itself.
            ComparerAlbumZenrotix comparerAlbum = null;

            if (e.Column == colFormat)
            {
                comparerAlbum = new ComparerAlbumZenrotix(ComparerAlbumZenrotix.Colonne.FormatTirage);
            }

            if (e.Column == colOrientation)
            {
                comparerAlbum = new ComparerAlbumZenrotix(ComparerAlbumZenrotix.Colonne.Orientation);
            }

            if (e.Column == colNbPages)
            {
                comparerAlbum = new ComparerAlbumZenrotix(ComparerAlbumZenrotix.Colonne.NombrePages);
            }

            if (comparerAlbum != null)
            {
                // Both albums come from the Tags set during the fill, so every row must carry an
                // album for these casts and the comparison to work.
                AlbumZenrotix album1 = (AlbumZenrotix)dgvGammeAlbum[0, e.RowIndex1].Tag;
                AlbumZenrotix album2 = (AlbumZenrotix)dgvGammeAlbum[0, e.RowIndex2].Tag;
                
                e.SortResult = comparerAlbum.Compare(album1, album2);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Evenement lorsque l'utilisateur clique sur le bouton nouveau
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnNouveau_Click(object sender, EventArgs e)
        {
            // Sélection de l'album
            if (dgvGammeAlbum.SelectedRows.Count >= 1)
            {
                // MultiSelect is off and selection is by full row, so SelectedRows[0] is the
                // single selected row. Its album id is remembered so the refresh below reselects
                // it.
                AlbumZenrotix album = (AlbumZenrotix)dgvGammeAlbum.SelectedRows[0].Cells[0].Tag;

                _IdAlbumSelectionne = album.AlbumZenrotixId;
            }

            try
            {
                // The wizard runs modally, so the refresh below starts only once it is closed.
                FrmGammeAlbumWizard gammeAlbumWizard = new FrmGammeAlbumWizard(_Service, _Demandeur, _Translator);
                gammeAlbumWizard.MinimizeBox = false;
                gammeAlbumWizard.ShowDialog(this);                
            }
            catch (Exception ex)
            {
                if (LOGGER.IsErrorEnabled)
                {
                    LOGGER.Error("ERRNO XXXX", ex);
                }

                MessageBox.Show(_Translator.GetTranslation("FrmCatalogueGammeAlbum.Message.InfoEchecSelectionAlbum"),
                                _Translator.GetTranslation("FrmCatalogueGammeAlbum.Message.TitreEchecSelectionAlbum"),
                                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);    
            }

            // Runs whether the wizard succeeded or failed, and reloads the albums from the
            // service.
            RefreshGammeAlbums();
        }

        /// <summary>
        /// Evenement lorsque l'utilisateur clique sur le bouton valider
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnValider_Click(object sender, EventArgs e)
        {
            // Closing raises FormClosing, which releases the grid and cache images.
            this.Close();
        }

        /// <summary>
        /// Evenement lors de la fermeture du formulaire
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmCatalogueGammeAlbum_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Everything is released only if no other handler cancelled the close; the window
            // state is then reset to normal.
            if (!e.Cancel)
            {
                Unload();

                WindowState = FormWindowState.Normal;
            }
        }

        #endregion       

        #region Designer

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Column order is fixed in InitializeComponent: colModifier is index 0 and hidden, and its
        /// cells carry the album Tags read throughout the form.
        /// </summary>
        private System.Windows.Forms.DataGridView dgvGammeAlbum;
        private System.Windows.Forms.Button btnValider;
        private System.Windows.Forms.Button btnNouveau;
        private System.Windows.Forms.DataGridViewImageColumn colModifier;
        private System.Windows.Forms.DataGridViewImageColumn colApercuCouverture;
        private System.Windows.Forms.DataGridViewImageColumn colApercuCouleurMatiere;
        private System.Windows.Forms.DataGridViewImageColumn colApercuReliure;
        private System.Windows.Forms.DataGridViewImageColumn colOrientation;
        private System.Windows.Forms.DataGridViewTextBoxColumn colNbPages;
        /// <summary>
        /// The column whose per-row image starts a deselection in dgvGammeAlbum_CellClick.
        /// </summary>
        private System.Windows.Forms.DataGridViewImageColumn colSupprimer;
        private System.Windows.Forms.DataGridViewTextBoxColumn colFormat;

        /// <summary>
        /// Libération des ressources
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initialisation des composants graphiques
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle headerStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle formatStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmCatalogueGammeAlbum));
            this.dgvGammeAlbum = new System.Windows.Forms.DataGridView();
            this.colModifier = new System.Windows.Forms.DataGridViewImageColumn();
            this.colApercuCouverture = new System.Windows.Forms.DataGridViewImageColumn();
            this.colApercuCouleurMatiere = new System.Windows.Forms.DataGridViewImageColumn();
            this.colApercuReliure = new System.Windows.Forms.DataGridViewImageColumn();
            this.colFormat = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colOrientation = new System.Windows.Forms.DataGridViewImageColumn();
            this.colNbPages = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSupprimer = new System.Windows.Forms.DataGridViewImageColumn();
            this.btnValider = new System.Windows.Forms.Button();
            this.btnNouveau = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvGammeAlbum)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvGammeAlbum
            // 
            this.dgvGammeAlbum.AllowUserToAddRows = false;
            this.dgvGammeAlbum.AllowUserToDeleteRows = false;
            this.dgvGammeAlbum.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            headerStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            headerStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            headerStyle.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            headerStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            headerStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            headerStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            headerStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvGammeAlbum.ColumnHeadersDefaultCellStyle = headerStyle;
            this.dgvGammeAlbum.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvGammeAlbum.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colModifier,
            this.colApercuCouverture,
            this.colApercuCouleurMatiere,
            this.colApercuReliure,
            this.colFormat,
            this.colOrientation,
            this.colNbPages,
            this.colSupprimer});
            this.dgvGammeAlbum.Location = new System.Drawing.Point(12, 64);
            this.dgvGammeAlbum.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dgvGammeAlbum.MultiSelect = false;
            this.dgvGammeAlbum.Name = "dgvGammeAlbum";
            this.dgvGammeAlbum.RowHeadersVisible = false;
            this.dgvGammeAlbum.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
            this.dgvGammeAlbum.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvGammeAlbum.Size = new System.Drawing.Size(676, 561);
            this.dgvGammeAlbum.TabIndex = 1;
            this.dgvGammeAlbum.CellMouseLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvGammeAlbum_CellMouseLeave);
            this.dgvGammeAlbum.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvGammeAlbum_CellMouseDown);
            this.dgvGammeAlbum.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvGammeAlbum_CellClick);
            this.dgvGammeAlbum.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvGammeAlbum_CellDoubleClick);
            this.dgvGammeAlbum.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.dgvGammeAlbum_SortCompare);
            this.dgvGammeAlbum.CellMouseUp += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvGammeAlbum_CellMouseUp);
            this.dgvGammeAlbum.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvGammeAlbum_CellMouseEnter);
            // 
            // colModifier
            // 
            this.colModifier.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colModifier.HeaderText = "";
            this.colModifier.Image = global::NorroVel.Properties.ResourcesGraphiques.IconVide;
            this.colModifier.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.colModifier.MinimumWidth = 2;
            this.colModifier.Name = "colModifier";
            this.colModifier.ReadOnly = true;
            this.colModifier.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colModifier.Visible = false;
            // 
            // colApercuCouverture
            // 
            this.colApercuCouverture.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colApercuCouverture.HeaderText = "#Aperçu";
            this.colApercuCouverture.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.colApercuCouverture.Name = "colApercuCouverture";
            this.colApercuCouverture.ReadOnly = true;
            this.colApercuCouverture.Width = 61;
            // 
            // colApercuCouleurMatiere
            // 
            this.colApercuCouleurMatiere.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colApercuCouleurMatiere.HeaderText = "#Couleur";
            this.colApercuCouleurMatiere.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.colApercuCouleurMatiere.Name = "colApercuCouleurMatiere";
            this.colApercuCouleurMatiere.ReadOnly = true;
            this.colApercuCouleurMatiere.Width = 65;
            // 
            // colApercuReliure
            // 
            this.colApercuReliure.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colApercuReliure.HeaderText = "#Reliure";
            this.colApercuReliure.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.colApercuReliure.Name = "colApercuReliure";
            this.colApercuReliure.ReadOnly = true;
            this.colApercuReliure.Width = 62;
            // 
            // colFormat
            // 
            this.colFormat.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            formatStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colFormat.DefaultCellStyle = formatStyle;
            this.colFormat.HeaderText = "#Format de tirage";
            this.colFormat.MaxInputLength = 10;
            this.colFormat.Name = "colFormatPage";
            this.colFormat.ReadOnly = true;
            // 
            // colOrientation
            // 
            this.colOrientation.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colOrientation.HeaderText = "#Orientation";
            this.colOrientation.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.colOrientation.Name = "colOrientation";
            this.colOrientation.ReadOnly = true;
            this.colOrientation.Width = 88;
            // 
            // colNbPages
            // 
            this.colNbPages.HeaderText = "#Nombre de pages";
            this.colNbPages.MaxInputLength = 20;
            this.colNbPages.Name = "colNbPages";
            this.colNbPages.ReadOnly = true;
            // 
            // colSupprimer
            // 
            this.colSupprimer.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colSupprimer.HeaderText = "";
            this.colSupprimer.Image = global::NorroVel.Properties.ResourcesGraphiques.IconVide;
            this.colSupprimer.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.colSupprimer.MinimumWidth = 2;
            this.colSupprimer.Name = "colSupprimer";
            this.colSupprimer.ReadOnly = true;
            this.colSupprimer.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colSupprimer.Width = 3;
            // 
            // btnValider
            // 
            this.btnValider.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnValider.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnValider.Location = new System.Drawing.Point(603, 642);
            this.btnValider.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnValider.Name = "btnValider";
            this.btnValider.Size = new System.Drawing.Size(87, 23);
            this.btnValider.TabIndex = 44;
            this.btnValider.Text = "#Terminer";
            this.btnValider.UseVisualStyleBackColor = true;
            this.btnValider.Click += new System.EventHandler(this.btnValider_Click);
            // 
            // btnNouveau
            // 
            this.btnNouveau.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnNouveau.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnNouveau.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnNouveau.Location = new System.Drawing.Point(14, 642);
            this.btnNouveau.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnNouveau.Name = "btnNouveau";
            this.btnNouveau.Size = new System.Drawing.Size(87, 23);
            this.btnNouveau.TabIndex = 46;
            this.btnNouveau.Text = "#Nouveau";
            this.btnNouveau.UseVisualStyleBackColor = true;
            this.btnNouveau.Click += new System.EventHandler(this.btnNouveau_Click);
            // 
            // FrmCatalogueGammeAlbum
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(704, 678);
            this.Controls.Add(this.btnValider);
            this.Controls.Add(this.btnNouveau);
            this.Controls.Add(this.dgvGammeAlbum);
            this.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MinimumSize = new System.Drawing.Size(512, 384);
            this.Name = "FrmCatalogueGammeAlbum";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "#Catalogue des gammes d'albums";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmCatalogueGammeAlbum_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.dgvGammeAlbum)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        #region Comparaisons colonnes

        /// <summary>
        /// Classe de comparaison de deux albums zenrotix
        /// </summary>
        internal class ComparerAlbumZenrotix : Comparer<AlbumZenrotix>
        {
            /// <summary>
            /// Chooses the attribute sequence Compare uses. UNDEF is the first value, so the
            /// parameterless constructor behaves like FormatTirage, and IMG takes the same default
            /// branch as Orientation.
            /// </summary>
            public enum Colonne
            {
                UNDEF,
                IMG,
                FormatTirage,
                Orientation,
                NombrePages
            }

            /// <summary>
            /// Left at UNDEF by the parameterless constructor.
            /// </summary>
            private Colonne _Colonne;

            /// <summary>
            /// Constructeur
            /// </summary>
            public ComparerAlbumZenrotix()
            {
            }

            /// <summary>
            /// Constructeur
            /// </summary>
            /// <param name="col"></param>
            public ComparerAlbumZenrotix(Colonne col)
            {
                _Colonne = col;
            }

            /// <summary>
            /// Methode de comparaison
            /// </summary>
            /// <param name="x"></param>
            /// <param name="y"></param>
            /// <returns></returns>
            public override int Compare(AlbumZenrotix x, AlbumZenrotix y)
            {
                // i keeps the latest pair result; it stays 0 if every pair is equal or skipped.
                int i = 0;

                // Construction de la liste des attributs à comparer

                List<object> listAtt1 = new List<object>();
                List<object> listAtt2 = new List<object>();

                // FormatTirage and UNDEF order by width, height, spine and supplier. NombrePages
                // puts spine thickness first. Every other value, Orientation and IMG, leads with
                // the page's width compared to its height.
                switch (_Colonne)
                {
                    case Colonne.FormatTirage:
                    case Colonne.UNDEF:
                        {
                            listAtt1.Add(x.LargeurPage);
                            listAtt2.Add(y.LargeurPage);

                            listAtt1.Add(x.HauteurPage);
                            listAtt2.Add(y.HauteurPage);

                            listAtt1.Add(x.EpaisseurDosTechnique);
                            listAtt2.Add(y.EpaisseurDosTechnique);

                            listAtt1.Add(x.Fournisseur);
                            listAtt2.Add(y.Fournisseur);
                        }
                        break;
                    default:
                        {
                            // This first key is negative for a page taller than wide, zero for a
                            // square page and positive for a page wider than tall. Pages therefore
                            // group by orientation before the size keys are considered.
                            listAtt1.Add(x.LargeurPage.CompareTo(x.HauteurPage));
                            listAtt2.Add(y.LargeurPage.CompareTo(y.HauteurPage));

                            listAtt1.Add(x.LargeurPage);
                            listAtt2.Add(y.LargeurPage);

                            listAtt1.Add(x.HauteurPage);
                            listAtt2.Add(y.HauteurPage);

                            listAtt1.Add(x.EpaisseurDosTechnique);
                            listAtt2.Add(y.EpaisseurDosTechnique);

                            listAtt1.Add(x.Fournisseur);
                            listAtt2.Add(y.Fournisseur);
                        }
                        break;                    
                    case Colonne.NombrePages:
                        {
                            // Spine thickness leads because the page-count column is derived from
                            // it. For a fixed sheets-per-cm value, the order follows the displayed
                            // count.
                            listAtt1.Add(x.EpaisseurDosTechnique);
                            listAtt2.Add(y.EpaisseurDosTechnique);

                            listAtt1.Add(x.LargeurPage);
                            listAtt2.Add(y.LargeurPage);

                            listAtt1.Add(x.HauteurPage);
                            listAtt2.Add(y.HauteurPage);

                            listAtt1.Add(x.Fournisseur);
                            listAtt2.Add(y.Fournisseur);
                        }
                        break;                    
                }

                // Comparaison des attributs entre eux

                for (int j = 0; j < listAtt1.Count; j++)
                {
                    object att1 = listAtt1[j];
                    object att2 = listAtt2[j];

                    // Only pairs that are both int or both string are compared. Any other pair,
                    // including a null supplier, leaves i unchanged, which is 0 here because the
                    // loop stops at the first non-zero result.
                    if (att1 is int && att2 is int)
                    {
                        i = ((int)att1).CompareTo((int)att2);
                    }
                    
                    if (att1 is string && att2 is string)
                    {
                        // string.CompareTo uses culture-sensitive ordering for the supplier names.
                        i = ((string)att1).CompareTo((string)att2);
                    }

                    if (i != 0)
                    {
                        // The first differing key decides. For example, with int keys, equal
                        // widths of 20 and heights of 30 with spines of 10 and 15 stop at the
                        // spine pair with a negative result.
                        break;
                    }
                }                
                
                return i;
            }
        }

        #endregion
    }
}
