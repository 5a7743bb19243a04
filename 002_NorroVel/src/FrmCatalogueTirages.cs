/*
 * Shows a photographer's prints and print templates in a grid, with one row per master item, and
 * lets the user edit, duplicate, delete, reorder and assign consumers to them. The constructor
 * translates the form, loads the icons, resolves the photographer id from the session login and
 * calls RefreshTirages. RefreshTirages always reloads `_Tirages` from the service first and then
 * rebuilds the grid from it. `_IdTirageModifie` is shared state: handlers set it before a dialog
 * or a reload, the grid fill selects that row, and the fill then resets it. Moving rows only
 * changes the grid order and tags rows with their old positions; btnSavePositions sends the
 * changed positions and then reloads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.Tools;

namespace NorroVel
{
    /// <summary>
    /// Formulaire de gestion des tirages.
    /// </summary>
    public partial class FrmCatalogueTirages : Form
    {
        private static readonly log4net.ILog LOGGER = log4net.LogManager.GetLogger(typeof(FrmCatalogueTirages));

        NorroVelServiceClient _Service;                                                  //!< Interface avec le service.
        Demandeur _Demandeur;                                                              //!< Jeton de session.
        Translator _Translator;                                                        //!< Traducteur de textes.

        /// <summary>
        /// Prints are followed by templates, and child items whose IdTirageParent points to a
        /// master are included. The list is replaced on every load and is set to an empty list when
        /// loading fails.
        /// </summary>
        List<Tirage> _Tirages;                                                         //!< Liste des catalogues de tirages.
        /// <summary>
        /// Stays -1 until the constructor resolves it. Every catalogue load uses it, and new items
        /// get it as their PhotographeId.
        /// </summary>
        int _PhotId = -1;                                                              //!< Identifiant du photographe.

        /// <summary>
        /// Id of the row to select after the next grid fill. A value of 0 or less selects nothing.
        /// RemplirGrilleTirages sets it back to -1 at the end of every fill, so each handler must
        /// set it again before each refresh.
        /// </summary>
        int _IdTirageModifie = -1;

        /// <summary>
        /// Les différentes images.
        /// </summary>
        Image _ImgModifier, _ImgSupprimer, _ImgModifierDown, _ImgSupprimerDown;
        /// <summary>
        /// Icons for the consumer column, normal and pressed. They are read through keys that
        /// belong to the consumer catalogue form.
        /// </summary>
        Image _ImgTirages, _ImgTiragesDown;
        /// <summary>
        /// Arrow icons for the two move columns. The `_Down` variants are shown while the pointer
        /// is over a cell or pressing it.
        /// </summary>
        Image _ImgMoveUp, _ImgMoveDown, _ImgMoveUp_Down, _ImgMoveDown_Down;
        /// <summary>
        /// Icons for the type column: a plain print, a template, and a month-calendar template.
        /// </summary>
        Image _ImgTirage, _ImgTemplate, _ImgTemplateCM;

        /// <summary>
        /// Constructeur de l'interface de gestion des catalogues de tirages.
        /// </summary>
        /// <param name="service">Interface du service.</param>
        /// <param name="demandeur">Jeton de session.</param>
        /// <param name="translator">Translateur de textes.</param>
        public FrmCatalogueTirages(NorroVelServiceClient service, Demandeur demandeur, Translator translator)
        {
            // The grid and its columns have to exist before RefreshTirages adds rows to them.
            InitializeComponent();

            _Service = service;
            _Demandeur = demandeur;
            _Translator = translator;
            _Translator.Translation(this);

            InitRessourcesImages();

            // The photographer is looked up by the session's login. Nothing catches errors in this
            // constructor, so a service failure here propagates out of it.
            Photographe lPhoto = _Service.GetPhotographer(_Demandeur, _Demandeur.Login);
            _PhotId = lPhoto.Id;

            // The first load. It also sets the initial sort on the position column, in
            // ChargerCatalogueTirages.
            RefreshTirages();
        }
        /// <summary>
        /// Chargements des ressources images
        /// </summary>
        private void InitRessourcesImages()
        {
            // Each icon takes two steps: GetTranslation turns a fixed key into a resource name,
            // and GetDataImage turns that name into an image.
            string key = "";

            key = _Translator.GetTranslation("FrmCatalogueTirages.dgvTirages.IconEditTirage");
            _ImgModifier = _Translator.GetDataImage(key);
            key = _Translator.GetTranslation("FrmCatalogueTirages.dgvTirages.IconEditTirageDown");
            _ImgModifierDown = _Translator.GetDataImage(key);
            
            key = _Translator.GetTranslation("FrmCatalogueTirages.dgvTirages.IconDeleteTirage");
            _ImgSupprimer = _Translator.GetDataImage(key);
            key = _Translator.GetTranslation("FrmCatalogueTirages.dgvTirages.IconDeleteTirageDown");
            _ImgSupprimerDown = _Translator.GetDataImage(key);

            key = _Translator.GetTranslation("FrmCatalogueConsommateurs.dgvConsommateurs.IconEditTiragesConsommateur");
            _ImgTirages = _Translator.GetDataImage(key);
            key = _Translator.GetTranslation("FrmCatalogueConsommateurs.dgvConsommateurs.IconEditTiragesConsommateurDown");
            _ImgTiragesDown = _Translator.GetDataImage(key);
            
            key = _Translator.GetTranslation("FrmHistoriqueCommandes.dgvHistoCmds.IconCmdTirages");
            _ImgTirage = _Translator.GetDataImage(key);
            key = _Translator.GetTranslation("FrmHistoriqueCommandes.dgvHistoCmds.IconCmdTemplates");
            _ImgTemplate = _Translator.GetDataImage(key);
            key = _Translator.GetTranslation("FrmHistoriqueCommandes.dgvHistoCmds.IconCmdTemplatesCM");
            _ImgTemplateCM = _Translator.GetDataImage(key);

            key = _Translator.GetTranslation("FrmCatalogueTirages.dgvTirages.IconEditMoveUp");
            _ImgMoveUp = _Translator.GetDataImage(key);
            key = _Translator.GetTranslation("FrmCatalogueTirages.dgvTirages.IconEditMoveUpDown");
            _ImgMoveUp_Down = _Translator.GetDataImage(key);
            key = _Translator.GetTranslation("FrmCatalogueTirages.dgvTirages.IconEditMoveDown");
            _ImgMoveDown = _Translator.GetDataImage(key);
            key = _Translator.GetTranslation("FrmCatalogueTirages.dgvTirages.IconEditMoveDownDown");
            _ImgMoveDown_Down = _Translator.GetDataImage(key);
        }

        /// <summary>
        /// Rafraichit les données affichées.
        /// </summary>
        private void RefreshTirages()
        {
            // The reload and the refill run inside one WaitCursor scope, which ends after both
            // have finished or when one of them throws.
            using (new WaitCursor(this))
            {
                // The order matters here: RemplirGrilleTirages reads `_Tirages`, and
                // ChargerCatalogueTirages replaces that list.
                ChargerCatalogueTirages();
                RemplirGrilleTirages();
            }
        }

        /// <summary>
        /// Chargement du catalogue des tirages.
        /// </summary>
        private void ChargerCatalogueTirages()
        {
            // One catch covers both service calls. If either fails, the form shows an empty grid
            // and a message instead of keeping any partial data.
            try
            {
                // Chargement du catalogue des produits.
                List<Tirage> tirPrints = new List<Tirage>(_Service.GetPrints(_Demandeur, _PhotId, false));
                // Templates are fetched separately and appended after the prints, so both kinds
                // share one list and one grid.
                List<Tirage> tirPrintsTmp = new List<Tirage>(_Service.GetPrintsTemplates(_Demandeur, _PhotId, false));

                _Tirages = new List<Tirage>();
                _Tirages.AddRange(tirPrints);
                _Tirages.AddRange(tirPrintsTmp);

                // A ComparerTirage built without a column uses UNDEF, which orders by
                // PositionAffichage and then by channel, width, length and prefix. The grid is
                // then sorted on colMoveDown, which SortCompare maps to the same order. That sort
                // records colMoveDown as the sorted column, which RemplirGrilleTirages reapplies
                // after adding rows.
                _Tirages.Sort(new ComparerTirage());

                // Ordre initial d'affichage
                dgvTirages.Sort(colMoveDown, ListSortDirection.Ascending);
            }
            catch (Exception err)
            {
                // An empty list, not null, so the grid fill still runs and simply shows no rows.
                _Tirages = new List<Tirage>();

                if (LOGGER.IsErrorEnabled)
                    LOGGER.Error("ERRNO 7201", err);
                
                MessageBox.Show(_Translator.GetTranslation("FrmCatalogueTirages.Message.InfoEchecChargementTirages"),
                                _Translator.GetTranslation("FrmCatalogueTirages.Message.TitreEchecChargementTirages"),
                                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Holds the tariff types found across one master item and its children. These flags fill
        /// the three payment checkbox columns of the master's row.
        /// </summary>
        internal class TirageTarification
        {
            /// <summary>
            /// The master id: IdTirageParent when it is positive, otherwise the item's own Id.
            /// </summary>
            public int _tirId;
            public bool _pack;
            public bool _eurosmag;
            public bool _euroscb;
        
            /// <summary>
            /// All flags start false. Each item of the group can only turn a flag on.
            /// </summary>
            public TirageTarification(int tirid)
            {
                _tirId = tirid;
                _pack = false;
                _eurosmag = false;
                _euroscb = false;
            }
        }

        /// <summary>
        /// Remplissage de la grille concernant les tirages.
        /// </summary>
        private void RemplirGrilleTirages()
        {
            // Hidden because rebuilding the rows drops any unsaved move order and the position
            // tags that were stored on the old rows.
            btnSavePositions.Visible = false;

            dgvTirages.Rows.Clear();
            DataGridViewRow row = null;
            DataGridViewRow rowToSelect = null;

            // Init tarifications
            SortedList<int, TirageTarification> tarifs = new SortedList<int, TirageTarification>();

            // First pass: group every item under its master id and OR its TypeDeTarif into that
            // group's flags. Example: master 10 with Pack and child 11 (parent 10) with
            // CarteBancaire give tarifs[10] = pack true, cb true, eurosmag false.
            foreach (Tirage t in _Tirages)
            {
                TirageTarification tarif = null;
                // The same master-id expression is used for the lookup, for the new entry and,
                // through `_tirId`, for the insertion, so they all match.
                if (tarifs.ContainsKey((t.IdTirageParent > 0 ? t.IdTirageParent : t.Id)))
                {
                    tarif = tarifs[(t.IdTirageParent > 0 ? t.IdTirageParent : t.Id)];
                }
                else
                {
                    tarif = new TirageTarification((t.IdTirageParent > 0 ? t.IdTirageParent : t.Id));
                }

                tarif._pack = tarif._pack || (t.TypeDeTarif == Tarif.TypeTarif.Pack);
                tarif._eurosmag = tarif._eurosmag || (t.TypeDeTarif == Tarif.TypeTarif.ComptoirEuros);
                tarif._euroscb = tarif._euroscb || (t.TypeDeTarif == Tarif.TypeTarif.CarteBancaire);

                // Only new entries are added. An existing entry has already been updated in place
                // through the reference taken from the list.
                if (!tarifs.ContainsKey(tarif._tirId)) tarifs.Add(tarif._tirId, tarif);
            }

            // Remplissage grille tirages

            foreach (Tirage t in _Tirages)
            {
                // Second pass: children are skipped, so only masters get a row. An item whose
                // parent id equals its own id still gets a row.
                if (t.IdTirageParent > 0 && t.IdTirageParent != t.Id) continue;
                
                row = new DataGridViewRow();
                row.CreateCells(dgvTirages);
                // Cell 0 is the colModifier cell, and its Tag holds the Tirage. Every handler, the
                // sort comparison and the position saving read the item back from this Tag.
                row.Cells[colModifier.Index].Value = _ImgModifier;
                row.Cells[colCons.Index].Value = _ImgTirages;
                row.Cells[colSupprimer.Index].Value = _ImgSupprimer;
                row.Cells[colMoveUp.Index].Value = _ImgMoveUp;
                row.Cells[colMoveDown.Index].Value = _ImgMoveDown;
                row.Cells[0].Tag = t;
                row.Cells[colLargeur.Index].Value = t.Largeur.ToString();
                row.Cells[colLongueur.Index].Value = t.Longueur.ToString();
                // Without ImprimanteBorneId the channel is padded to three digits, so 7 shows as
                // "007". With it, ImprimanteBorneLib is shown instead.
                if (!t.ImprimanteBorneId.HasValue) row.Cells[colChannel.Index].Value = t.Channel.ToString("000");
                else row.Cells[colChannel.Index].Value = t.ImprimanteBorneLib;
                row.Cells[colPrefixe.Index].Value = t.Prefixe;
                t.TemplateCalendrierMois.ToString();

                // This lookup always finds an entry: the row's item is a master, so its own Id was
                // the key used for it in the first pass.
                TirageTarification tarif = tarifs[t.Id];
                row.Cells[colPaiementEnPack.Index].Value = tarif._pack;
                row.Cells[colPaiementEnEurosMagasin.Index].Value = tarif._eurosmag;
                row.Cells[colPaiementEnEurosCB.Index].Value = tarif._euroscb;

                // The month-calendar template icon takes priority over the template icon, which
                // takes priority over the print icon.
                if (t.TemplateCalendrierMois) row.Cells[colType.Index].Value = _ImgTemplateCM;
                else if (t.Template && !t.TemplateCalendrierMois) row.Cells[colType.Index].Value = _ImgTemplate;
                else row.Cells[colType.Index].Value = _ImgTirage;

                dgvTirages.Rows.Add(row);

                // The target row is only remembered here. Rows are added in `_Tirages` order, and
                // the grid is re-sorted afterwards, so the selection is applied after that sort.
                if (_IdTirageModifie > 0 && _IdTirageModifie == t.Id)
                    rowToSelect = row;
            }

            // Preserve sort options
            if (dgvTirages.SortedColumn != null) 
                dgvTirages.Sort(dgvTirages.SortedColumn, (dgvTirages.SortOrder == SortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending));
            
            // Restore selection
            if (rowToSelect != null)
            {
                // The grid has just been re-sorted on its current column and direction. When that
                // column is not colMoveDown, the Sorted handler tags the rows and shows
                // btnSavePositions again.
                rowToSelect.Selected = true;

                // Scroll the row into view
                if (rowToSelect.Index >= dgvTirages.FirstDisplayedScrollingRowIndex + dgvTirages.DisplayedRowCount(false))
                {
                    // Scrolls only when the row is below the visible window, and then centres it.
                    // Example: 10 rows visible, first shown row 0, target index 25: 25 >= 10, so
                    // the first shown row becomes 25 - 5 = 20.
                    dgvTirages.FirstDisplayedScrollingRowIndex = Math.Max(0, rowToSelect.Index - dgvTirages.DisplayedRowCount(false) / 2);
                }
            }

            // Reset so that a later refresh does not reselect an old row.
            _IdTirageModifie = -1;
        }
        /// <summary>
        /// Recupereles tirages liés à un modèle directeur nommé modèle maitre
        /// </summary>
        private List<int> ListeTiragesID(int tirId)
        {
            // Puts the master id first, then the ids of the items whose IdTirageParent equals it.
            // Example: master 10 with children 11 and 12 gives [10, 11, 12].
            List<int> tirages = new List<int>();
            tirages.Add(tirId);
            foreach(Tirage t in _Tirages)
            {
                if (t.IdTirageParent == tirId) 
                    tirages.Add(t.Id);
            }
            return tirages;
        }
        /// <summary>
        /// Methode appelee sur le clique d'une cellule de la grille.
        /// </summary>
        private void dgvTirages_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Set by the edit, consumer and delete actions that need the data reloaded afterwards.
            // The move actions leave it false so the new order stays on screen.
            bool sollicitationService = false;

            // Clicks on the header row (index -1) are ignored. Header clicks are left to the
            // grid's own sorting.
            if (e.RowIndex < 0) return;

            // Without a Tirage tag, a new item owned by the photographer is passed with a null id
            // list. The refresh happens after the dialog closes, even if opening it failed.
            if (e.ColumnIndex == colModifier.Index)
            {
                Tirage tirage = new Tirage();
                List<int> tirages = null;
                if (dgvTirages[0, e.RowIndex].Tag != null && dgvTirages[0, e.RowIndex].Tag is Tirage)
                {
                    tirage = (Tirage)dgvTirages[0, e.RowIndex].Tag;
                    // Remembered so that the edited row is selected again after the reload.
                    _IdTirageModifie = tirage.Id;

                    tirages = ListeTiragesID(tirage.Id);
                }
                else
                {
                    tirage.PhotographeId = _PhotId;
                }

                try
                {
                    FrmTirageWizard wz = new FrmTirageWizard(_Service, _Demandeur, _Translator, tirage, tirages);
                    wz.MinimizeBox = false;
                    wz.ShowDialog(this);
                }
                catch(Exception err)
                {
                    if (LOGGER.IsErrorEnabled)
                        LOGGER.Error("ERRNO 7206", err);
                    
                    MessageBox.Show(_Translator.GetTranslation("FrmCatalogueTirages.Message.InfoEchecModificationTirage"),
                                    _Translator.GetTranslation("FrmCatalogueTirages.Message.TitreEchecModificationTirage"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }

                sollicitationService = true;
            }

            // Deletion asks the service first, and only a deletable group leads to the
            // confirmation. `errService` starts true, so the failure message appears only if the
            // service throws or DeletePrintGroup returns false.
            if (e.ColumnIndex == colSupprimer.Index)
            {
                if (dgvTirages[0, e.RowIndex].Tag != null && dgvTirages[0, e.RowIndex].Tag is Tirage)
                {
                    Tirage tirage = (Tirage)dgvTirages[0, e.RowIndex].Tag;
                    bool errService = true;
                    try
                    {
                        bool check = _Service.IsDeletablePrintGroup(_Demandeur, tirage.Id);
                        if (check)
                        {
                            DialogResult rep = MessageBox.Show(_Translator.GetTranslation("FrmCatalogueTirages.Message.InfoConfirmationSuppressionTirage"),
                                        _Translator.GetTranslation("FrmCatalogueTirages.Message.TitreConfirmationSuppressionTirage"),
                                        MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                            if (rep == DialogResult.Yes)
                            {
                                errService = _Service.DeletePrintGroup(_Demandeur, tirage.Id);
                                
                                // Chooses the neighbour to select after the reload: the next row,
                                // or the previous one when deleting the last row. Example with 5
                                // rows: deleting index 2 selects index 3's item, and deleting
                                // index 4 selects index 3's item. With a single row nothing is
                                // selected.
                                if (dgvTirages.Rows.Count > 1)
                                {
                                    Tirage t2 = (Tirage)dgvTirages[0, e.RowIndex + (e.RowIndex < dgvTirages.RowCount - 1 ? 1 : -1)].Tag;

                                    _IdTirageModifie = t2.Id;
                                }
                                // Only a "Yes" reloads. "No", "Cancel" and the not-deletable case
                                // leave the grid as it is.
                                sollicitationService = true;
                            }
                        }
                        else
                        {
                            MessageBox.Show(_Translator.GetTranslation("FrmCatalogueTirages.Message.InfoSuppressionImpossible"),
                                    _Translator.GetTranslation("FrmCatalogueTirages.Message.TitreSuppressionImpossible"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                    }
                    catch (Exception err)
                    {
                        errService = false;

                        if (LOGGER.IsErrorEnabled)
                            LOGGER.Error("ERRNO 7205", err);
                    }

                    if (!errService)
                    {
                        MessageBox.Show(_Translator.GetTranslation("FrmCatalogueTirages.Message.InfoEchecSuppressionTirages"),
                            _Translator.GetTranslation("FrmCatalogueTirages.Message.TitreEchecSuppressionTirages"),
                            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }

            // The consumer form gets `_IdTirageModifie`. When the row has no Tirage tag, that
            // field keeps its current value, which is -1 after any grid fill.
            if (e.ColumnIndex == colCons.Index)
            {
                Tirage tirage = new Tirage();
                List<int> tirages = null;
                if (dgvTirages[0, e.RowIndex].Tag != null && dgvTirages[0, e.RowIndex].Tag is Tirage)
                {
                    tirage = (Tirage)dgvTirages[0, e.RowIndex].Tag;
                    _IdTirageModifie = tirage.Id;

                    tirages = ListeTiragesID(tirage.Id);

                }

                try
                {
                    FrmCatalogueTiragesConsommateurs frm = new FrmCatalogueTiragesConsommateurs(_Service, _Demandeur, _Translator, _IdTirageModifie, tirages);
                    frm.MinimizeBox = false;
                    frm.ShowDialog(this);
                }
                catch(Exception err)
                {
                    if (LOGGER.IsErrorEnabled)
                        LOGGER.Error("ERRNO 7206", err);
                    
                    MessageBox.Show(_Translator.GetTranslation("FrmCatalogueTirages.Message.InfoEchecModificationTirage"),
                                    _Translator.GetTranslation("FrmCatalogueTirages.Message.TitreEchecModificationTirage"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }

                sollicitationService = true;
            }

            // Moves change only the grid order. Nothing is sent to the service and no reload
            // happens until btnSavePositions is clicked.
            if (e.ColumnIndex == colMoveUp.Index || e.ColumnIndex == colMoveDown.Index)
            {
                if (dgvTirages[0, e.RowIndex].Tag != null && dgvTirages[0, e.RowIndex].Tag is Tirage)
                {
                    // move row ...
                    bool moved;
                    if (e.ColumnIndex == colMoveUp.Index)
                    {
                        moved = this.moveRowUp(e.RowIndex);
                    }
                    else
                    {
                        moved = this.moveRowDown(e.RowIndex);
                    }

                    if (moved)
                    {
                        // After a move, the pointer is placed on the same arrow in the row's new
                        // position, so repeated clicks keep moving the same item.
                        // GetCellDisplayRectangle returns an empty rectangle for a cell that is
                        // not displayed, and `r.Top > 0` then skips moving the pointer.
                        Rectangle r = dgvTirages.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex + (e.ColumnIndex == colMoveUp.Index ? -1 : 1), true);
                        if (r.Top > 0)
                        {
                            Point p = dgvTirages.PointToScreen(new Point(r.Left + r.Width/2, r.Top + r.Height/2));
                            Cursor.Position = p;
                        }
                    }
                }
            }

            // A single reload covers whichever action above asked for one.
            if (sollicitationService)
            {
                RefreshTirages();
            }
        }

        /// <summary>
        /// Methode appelee lors d'un dblclick sur une cellule de la gride.
        /// </summary>
        private void dgvTirages_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A double-click on any column other than the button columns opens the editor for that
            // row. Those are excluded because their single click already acted.
            if (e.RowIndex >= 0 && e.ColumnIndex != colSupprimer.Index && e.ColumnIndex != colModifier.Index
                && e.ColumnIndex != colCons.Index && e.ColumnIndex != colMoveUp.Index && e.ColumnIndex != colMoveDown.Index)
            {
                // On ne traite pas les interactions avec les boutons cellule.
                DataGridViewCellEventArgs ev = new DataGridViewCellEventArgs(colModifier.Index, e.RowIndex);
                // The edit branch reads only the row and column indexes, so the null sender is
                // never used.
                dgvTirages_CellClick(null, ev);
            }
        }

        /// <summary>
        /// Méthode appelée lors du survol d'une cellule de la grille.
        /// </summary>
        private void dgvTirages_CellMouseEvent(DataGridView dgv, bool stateDown, int RowIndex, int ColumnIndex)
        {
            // Swaps a button column's icon between its normal and pressed image. The same method
            // serves hover (enter/leave) and press (down/up).
            if (RowIndex < 0) return;

            if (ColumnIndex == colModifier.Index)
                dgv[colModifier.Index, RowIndex].Value = stateDown ? _ImgModifierDown : _ImgModifier;

            if (ColumnIndex == colCons.Index)
                dgv[colCons.Index, RowIndex].Value = stateDown ? _ImgTiragesDown : _ImgTirages;

            // si image vide, pas de traitement
            if (ColumnIndex == colSupprimer.Index && RowIndex <= dgv.Rows.Count - 1 && dgv[0, RowIndex].Tag != null && dgv[0, RowIndex].Tag is Tirage)
                dgv[colSupprimer.Index, RowIndex].Value = stateDown ? _ImgSupprimerDown : _ImgSupprimer;

            if (ColumnIndex == colMoveUp.Index)
                dgv[colMoveUp.Index, RowIndex].Value = stateDown ? _ImgMoveUp_Down : _ImgMoveUp;
            if (ColumnIndex == colMoveDown.Index)
                dgv[colMoveDown.Index, RowIndex].Value = stateDown ? _ImgMoveDown_Down : _ImgMoveDown;
        }

        /// <summary>
        /// Méthode appelée lors d'un click souris sur la grille.
        /// </summary>
        /// <param name="sender">Objet appelant.</param>
        /// <param name="e">Arguments.</param>
        private void dgvTirages_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Pressed image on mouse down, restored on mouse up.
            dgvTirages_CellMouseEvent(dgvTirages, true, e.RowIndex, e.ColumnIndex);
        }

        /// <summary>
        /// Méthode appelée lors de l'entrée de la souris sur la grille.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvTirages_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                // The hand cursor is set for the edit, delete and consumer columns but not for the
                // move arrows.
                if (e.ColumnIndex == colModifier.Index || e.ColumnIndex == colSupprimer.Index || e.ColumnIndex == colCons.Index)
                {
                    dgvTirages.Cursor = Cursors.Hand;
                }
            }

            // Entering a cell shows the pressed image as a hover effect.
            dgvTirages_CellMouseEvent(dgvTirages, true, e.RowIndex, e.ColumnIndex);
        }

        /// <summary>
        /// Méthode appelée lors du départ de la souris hors de la grille.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvTirages_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            // Restores the form's cursor, which undoes the hand cursor set on enter.
            dgvTirages.Cursor = this.Cursor;
            dgvTirages_CellMouseEvent(dgvTirages, false, e.RowIndex, e.ColumnIndex);
        }

        /// <summary>
        /// Méthode appelée lors du click souris en fin de cellule.
        /// </summary>
        /// <param name="sender">Objet appelant.</param>
        /// <param name="e">Arguments.</param>
        private void dgvTirages_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Restores the normal image. CellMouseLeave does the same if the pointer leaves before
            // release.
            dgvTirages_CellMouseEvent(dgvTirages, false, e.RowIndex, e.ColumnIndex);
        }

        /// <summary>
        /// Comparaison personnalisée des lignes lors du tri de la grille.
        /// </summary>
        private void dgvTirages_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            // Compares the Tirage objects in the rows' tags rather than the displayed text.
            // Columns without a comparer here, such as the type and payment columns, leave
            // `Handled` false and use the grid's default comparison.
            Tirage t1 = (Tirage)dgvTirages[0, e.RowIndex1].Tag;
            Tirage t2 = (Tirage)dgvTirages[0, e.RowIndex2].Tag;

            Comparer<Tirage> comparer = null;
            if (e.Column == colChannel) comparer = new ComparerTirage(ComparerTirage.Colonne.Channel);
            if (e.Column == colLargeur) comparer = new ComparerTirage(ComparerTirage.Colonne.Largeur);
            if (e.Column == colLongueur) comparer = new ComparerTirage(ComparerTirage.Colonne.Longueur);
            if (e.Column == colPrefixe) comparer = new ComparerTirage(ComparerTirage.Colonne.Prefixe);
            // Sorting on the down-arrow column means sorting by PositionAffichage.
            // ChargerCatalogueTirages relies on this for the initial display order.
            if (e.Column == colMoveDown) comparer = new ComparerTirage(ComparerTirage.Colonne.PositionAffichage);

            if (comparer != null)
            {
                e.SortResult = comparer.Compare(t1, t2);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Outils de tri custom
        /// </summary>
        internal class ComparerTirage : Comparer<Tirage>
        {
            public enum Colonne
            {
                UNDEF = 0
                , Channel = 1
                , Largeur = 2
                , Longueur = 3
                , Prefixe = 4
                , PaiementEurosCB = 5
                , PaiementEurosMagasin = 6
                , PaiementPack = 7
                , PositionAffichage = 8
            };

            /// <summary>
            /// Left at UNDEF by the parameterless constructor, which sorts like PositionAffichage.
            /// </summary>
            private Colonne _Colonne;

            public ComparerTirage() { }

            public ComparerTirage(Colonne col) { _Colonne = col;  }

            /// <summary>
            /// Compares the chosen field first and breaks ties with the others. Example with
            /// Largeur: widths 10 and 10 tie, then lengths 15 and 13 give a positive result, so the
            /// 10x15 item comes after the 10x13 one.
            /// </summary>
            public override int Compare(Tirage x, Tirage y)
            {
                int ret = 0;
                switch (_Colonne)
                {
                    case Colonne.Channel:
                    case Colonne.PaiementEurosCB:
                    case Colonne.PaiementEurosMagasin:
                    case Colonne.PaiementPack:
                        ret = x.Channel.CompareTo(y.Channel);
                        if (ret == 0) ret = x.Largeur.CompareTo(y.Largeur);
                        if (ret == 0) ret = x.Longueur.CompareTo(y.Longueur);
                        if (ret == 0) ret = x.Prefixe.CompareTo(y.Prefixe);
                        break;
                    case Colonne.Largeur:
                        ret = x.Largeur.CompareTo(y.Largeur);
                        if (ret == 0) ret = x.Longueur.CompareTo(y.Longueur);
                        if (ret == 0) ret = x.Channel.CompareTo(y.Channel);
                        if (ret == 0) ret = x.Prefixe.CompareTo(y.Prefixe);
                        break;
                    case Colonne.Longueur:
                        ret = x.Longueur.CompareTo(y.Longueur);
                        if (ret == 0) ret = x.Largeur.CompareTo(y.Largeur);
                        if (ret == 0) ret = x.Channel.CompareTo(y.Channel);
                        if (ret == 0) ret = x.Prefixe.CompareTo(y.Prefixe);
                        break;
                    case Colonne.Prefixe:
                        ret = x.Prefixe.CompareTo(y.Prefixe);
                        if (ret == 0) ret = x.Channel.CompareTo(y.Channel);
                        if (ret == 0) ret = x.Largeur.CompareTo(y.Largeur);
                        if (ret == 0) ret = x.Longueur.CompareTo(y.Longueur);
                        break;
                    // Use default sorting
                    case Colonne.UNDEF:
                    case Colonne.PositionAffichage :
                        // Items with no position come before items that have one.
                        ret = intiCompare(x.PositionAffichage, y.PositionAffichage);
                        if (ret == 0) ret = x.Channel.CompareTo(y.Channel);
                        if (ret == 0) ret = x.Largeur.CompareTo(y.Largeur);
                        if (ret == 0) ret = x.Longueur.CompareTo(y.Longueur);
                        if (ret == 0) ret = x.Prefixe.CompareTo(y.Prefixe);
                        break;
                }

                return ret;
            }

            /// <summary>
            /// Null equals null. Null comes before any value, and two values compare numerically.
            /// Example: (null, 3) gives -1, (2, 5) gives -1, and (5, 2) gives 1.
            /// </summary>
            private int intiCompare(int? pos1, int? pos2)
            {
                if (pos1 == pos2) return 0;
                
                if (!pos1.HasValue) return -1;

                if (!pos2.HasValue) return 1;

                if ((pos1 < pos2) && pos1.HasValue && pos2.HasValue) return -1;

                return 1;
            }
        }//class ComparerTirage

        /// <summary>
        /// Gestion du click sur le btn pour nouveau Tirage
        /// </summary>
        private void btnNouveauTirage_Click(object sender, EventArgs e)
        {
            // The selected row is remembered so it is selected again after the reload, whether or
            // not the wizard creates anything.
            if (dgvTirages.SelectedRows.Count >= 1)
            {
                Tirage t0 = (Tirage)dgvTirages.SelectedRows[0].Cells[0].Tag;
                _IdTirageModifie = t0.Id;
            }

            Tirage tirage = new Tirage();
            tirage.PhotographeId = _PhotId;
            
            try
            {
                // A null id list, because a new item has no group.
                FrmTirageWizard wz = new FrmTirageWizard(_Service, _Demandeur, _Translator, tirage, null);
                wz.MinimizeBox = false;
                wz.ShowDialog(this);
            }
            catch (Exception err)
            {
                if (LOGGER.IsErrorEnabled)
                    LOGGER.Error("ERRNO 7207", err);
                
                MessageBox.Show(_Translator.GetTranslation("FrmCatalogueTirages.Message.InfoEchecCreationTirage"),
                                 _Translator.GetTranslation("FrmCatalogueTirages.Message.TitreEchecCreationTirage"),
                                 MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            // Reloads even after a failure, so the grid matches the service's current data.
            RefreshTirages();
        }
        
        /// <summary>
        /// Gestion du click sur le btn de duplication Tirage
        /// </summary>
        private void btnDupliquerTirage_Click(object sender, EventArgs e)
        {
            // Needs exactly one selected row to copy.
            if (dgvTirages.SelectedRows.Count != 1 || dgvTirages.Rows.Count < 1) return;
            
            Tirage t0 = (Tirage)dgvTirages.SelectedRows[0].Cells[0].Tag;
            _IdTirageModifie = t0.Id;
            
            List<int> tirages = ListeTiragesID(t0.Id);

            try
            {
                // The wizard data is built from the selected master and all the ids of its group.
                FrmTirageWizard.TirageWizardData data = new FrmTirageWizard.TirageWizardData(_Service, _Demandeur, t0, tirages);
                // Creer un template duplicata sans lien avec l'element maitre 
                data.RAZIdTiragesEtTarifs();

                FrmTirageWizard wz = new FrmTirageWizard(_Service, _Demandeur, _Translator, data);
                wz.MinimizeBox = false;
                DialogResult res = wz.ShowDialog(this);

                if (res == DialogResult.OK)
                {
                    // After OK, the copy's new id is selected. After Cancel, the source row stays
                    // selected.
                    _IdTirageModifie = data.Tirage.Id;
                }
            }
            catch (Exception err)
            {
                if (LOGGER.IsErrorEnabled)
                    LOGGER.Error("ERRNO 7208", err);

                MessageBox.Show(_Translator.GetTranslation("FrmCatalogueTirages.Message.InfoEchecDuplicationTirage"),
                                _Translator.GetTranslation("FrmCatalogueTirages.Message.TitreEchecDuplicationTirage"),
                                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            RefreshTirages();
        }

        /// <summary>
        /// Gestion du click sur le btn Termine
        /// </summary>
        private void btnValider_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Appelé lorsque l'interface est fermée.
        /// </summary>
        /// <param name="sender">Objet appelant.</param>
        /// <param name="e">Arguments.</param>
        private void FrmCatalogueTirages_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Resets the window state only when no earlier handler has cancelled the close.
            if (!e.Cancel)
            {
                this.WindowState = FormWindowState.Normal;
            }
        }
        /// <summary>
        /// Deplace un enregistrement 
        /// </summary>
        /// <param name="rowIndex">Index réel, en effet le tri permet à la grille d'afficher les élements dans un ordre différent de l'index</param>
        private bool moveRowUp(int rowIndex)
        {
            DataGridView dgv = this.dgvTirages;
            int count = dgv.Rows.Count;

            // The top row cannot move up. Returning false tells the click handler not to move the
            // pointer.
            if (rowIndex <= 0) return false;
            if (dgv[0, rowIndex].Tag == null || !(dgv[0, rowIndex].Tag is Tirage)) return false;

            DataGridViewRowCollection rows = dgv.Rows;
            DataGridViewRow row = rows[rowIndex];
            // Removing the row and inserting it one index higher swaps it with the row above.
            // Example: the row at index 3 moves to 2, and the former row 2 becomes 3.
            rows.Remove(row);
            rows.Insert(rowIndex - 1, row);

            dgv.ClearSelection();

            // Restore selection
            dgv.Rows[rowIndex - 1].Selected = true;
            // Scrolls up one row when the moved row has left the top of the visible window.
            if (dgv.FirstDisplayedScrollingRowIndex >= rowIndex)
            {
                dgv.FirstDisplayedScrollingRowIndex = rowIndex - 1;
            }

            // Records the original positions and shows the save button.
            this.moveRowReposition();

            return true;
        }
        /// <summary>
        /// Deplace un enregistrement 
        /// </summary>
        /// <param name="rowIndex">Index réel, en effet le tri permet à la grille d'afficher les élements dans un ordre différent de l'index</param>
        private bool moveRowDown(int rowIndex)
        {
            DataGridView dgv = this.dgvTirages;
            int count = dgv.Rows.Count;

            // The last row cannot move down.
            if (rowIndex >= count-1) return false;
            if (dgv[0, rowIndex].Tag == null || !(dgv[0, rowIndex].Tag is Tirage)) return false;

            DataGridViewRowCollection rows = dgv.Rows;
            DataGridViewRow row = rows[rowIndex];
            rows.Remove(row);
            rows.Insert(rowIndex + 1, row);
            
            dgv.ClearSelection();

            // Restore selection
            dgv.Rows[rowIndex+1].Selected = true;
            if (rowIndex + 1 >= dgv.FirstDisplayedScrollingRowIndex + dgv.DisplayedRowCount(false)) 
            {
                // Scrolls so the moved row becomes the last visible one. Example: 10 rows visible,
                // first shown 0, moving row 9 to 10: 10 >= 10, so the first shown row becomes 9 +
                // 2 - 10 = 1, showing rows 1 to 10.
                dgv.FirstDisplayedScrollingRowIndex = rowIndex + 2 - dgv.DisplayedRowCount(false);
            }
            
            this.moveRowReposition();

            return true;
        }
        /// <summary>
        /// Deplace un enregistrement 
        /// </summary>
        private void moveRowReposition()
        {
            // Each item's position from the load is stored in the colMoveDown cell's Tag, and only
            // once per row, so repeated moves keep the original value as oldPosition. The tags are
            // lost when the grid rows are cleared on the next fill.
            foreach (DataGridViewRow r in dgvTirages.Rows)
            {
                if (r.Cells[0].Tag == null || !(r.Cells[0].Tag is Tirage)) continue;

                Tirage entry = r.Cells[0].Tag as Tirage;

                if (r.Cells[colMoveDown.Index].Tag == null)
                {
                    PositionAffichage pos = new PositionAffichage();
                    pos.Id = entry.Id;
                    pos.oldPosition = entry.PositionAffichage;
                    r.Cells[colMoveDown.Index].Tag = pos;
                }
            }
            
            // The button becomes visible only after every item row has a position tag, which the
            // save handler relies on.
            btnSavePositions.Visible = true;
        }

        private void btnSavePositions_Click(object sender, EventArgs e)
        {
            try
            {
                // set new position for all rows
                int index = 0;
                // New positions are 0, 1, 2 and so on in the current grid order. Example: items A,
                // B and C at 0, 1, 2; moving C up gives the order A, C, B, so C gets 1 and B gets
                // 2. Only C and B are added, because A kept 0.
                List<PositionAffichage> ordering = new List<PositionAffichage>();
                foreach (DataGridViewRow r in dgvTirages.Rows)
                {
                    if (r.Cells[0].Tag == null || !(r.Cells[0].Tag is Tirage)) continue;

                    PositionAffichage pos = r.Cells[colMoveDown.Index].Tag as PositionAffichage;
                    pos.newPosition = index++;

                    if (pos.newPosition != pos.oldPosition) ordering.Add(pos);
                }

                // save new ordering
                if (ordering.Count > 0)
                {
                    // When no position changed, nothing is sent.
                    _Service.SetTiragePositionAffichage(_Demandeur, ordering.ToArray());
                }

            }
            catch(Exception err)
            {
                if (LOGGER.IsErrorEnabled)
                    LOGGER.Error("ERRNO XXXX", err);

                MessageBox.Show(_Translator.GetTranslationDflt("FrmCatalogueTirages.Message.InfoEchecSavePosition", "Positions store failed"),
                                _Translator.GetTranslationDflt("FrmCatalogueTirages.Message.TitreEchecSavePosition", this.Text),
                                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            // Reloads in every case, so the grid shows the server's order and the save button is
            // hidden again.
            RefreshTirages();
        }

        private void dgvTirages_Sorted(object sender, EventArgs e)
        {
            // Sorting by the position column is not a reorder. Any other sort tags the rows and
            // shows the save button, and saving then stores the sorted order as the new positions.
            if (dgvTirages.SortedColumn == colMoveDown) return;

            // repositionner les entries en cas de changement de tri
            this.moveRowReposition();
        }
    }
}
