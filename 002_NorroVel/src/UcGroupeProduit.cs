/*
 * Lets the user choose which groups, out of a full list keyed by resource number, are attached for
 * one group type, and in what order. Init splits the full list into available and selected entries
 * and fills the two grids. The add and remove buttons move entries between the grids, while up and
 * down go through ChangeOrder, which renumbers display positions from 1. _SelectedNum carries the
 * resource number of the row to highlight across grid rebuilds, and _InitEnCours mutes the
 * selection handlers during rebuilds. Save hands the selected list to the parent form's Record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Zenrotix.Tools;

namespace NorroVel
{
    using Service = Zenrotix.TelriTia.ServiceClient.Service;

    public partial class UcGroupeProduit : UserControl
    {
        #region Attributs

        /// <summary>
        /// Parent form that receives the selected list on save and supplies the photographer id.
        /// </summary>
        private FrmCatalogueGroupeProduit _Parent;
        private Translator _Translator;

        private int _PhotId;

        private Service.GroupeProduitPhotographe.TypeGroupe _TypeGrp;
        /// <summary>
        /// Full map of resource number to description. It is also the lookup for the descriptions
        /// of selected groups, so every selected NumeroRessource must be a key here.
        /// </summary>
        private SortedList<int, string> _ListeGroupes;
        /// <summary>
        /// Subset of _ListeGroupes not currently selected; rebuilt by Init and then kept in step by
        /// the add and remove handlers.
        /// </summary>
        private SortedList<int, string> _ListeGroupesDispo;
        /// <summary>
        /// Selected groups in display order. The caller's list reference is kept, so edits here
        /// change the caller's list directly.
        /// </summary>
        private System.Collections.Generic.List<Service.GroupeProduitPhotographe> _ListeGroupesSelectionnes;

        /// <summary>
        /// True while grids are being rebuilt, so SelectionChanged handlers ignore the selection
        /// changes caused by clearing and refilling rows.
        /// </summary>
        private bool _InitEnCours;

        #endregion Attributs

        /// <summary>
        /// Leaves the lists and translator unset; they must be assigned through the properties
        /// before Init is called.
        /// </summary>
        public UcGroupeProduit()
        {
            InitializeComponent();
        }

        public UcGroupeProduit(FrmCatalogueGroupeProduit parent, Translator translator, Service.GroupeProduitPhotographe.TypeGroupe typeGrp, SortedList<int, string> lstGrp, List<Service.GroupeProduitPhotographe> lstGrpSel)
        {
            InitializeComponent();

            _Parent = parent;
            _Translator = translator;

            // Read once here; later changes to the parent's PhotographeId are not seen.
            _PhotId = parent.PhotographeId;

            _TypeGrp = typeGrp;
            _ListeGroupes = lstGrp;
            _ListeGroupesSelectionnes = lstGrpSel;

            Init();
        }

        #region Propriétés

        public FrmCatalogueGroupeProduit FenetreParent { get { return _Parent; } set { _Parent = value; } }
        public Translator Translator { get { return _Translator; } set { _Translator = value; } }
        
        public int PhotId { get { return _PhotId; } set { _PhotId = value; } }

        public Service.GroupeProduitPhotographe.TypeGroupe TypeGroupe { get { return _TypeGrp; } set { _TypeGrp = value; } }
        public SortedList<int, string> ListeGroupes { get { return _ListeGroupes; } set { _ListeGroupes = value; } }
        public List<Service.GroupeProduitPhotographe> ListeGroupesSelectionnes { get { return _ListeGroupesSelectionnes; } set { _ListeGroupesSelectionnes = value; } }

        /// <summary>
        /// Resource number of the group to reselect after a rebuild; -1 means none.
        /// </summary>
        private int _SelectedNum = -1;
        #endregion Propriétés

        #region Méthodes
        
        /// <summary>
        /// Computes available groups as every key of _ListeGroupes whose number is absent from the
        /// selected list. For example, full {1:A, 2:B, 3:C} with group 2 selected gives available
        /// {1:A, 3:C}.
        /// </summary>
        public void Init()
        {
            _InitEnCours = true;

            if (_ListeGroupesSelectionnes == null)
            {
                _ListeGroupesSelectionnes = new List<Service.GroupeProduitPhotographe>();
            }

            _ListeGroupesDispo = new SortedList<int, string>();
            string currentGrp;
            bool trouve;

            foreach (int num in _ListeGroupes.Keys)
            {
                currentGrp = _ListeGroupes[num];
                trouve = false;
                if (_ListeGroupesSelectionnes != null)
                {
                    foreach (Service.GroupeProduitPhotographe groupe in _ListeGroupesSelectionnes)
                    {
                        if (groupe.NumeroRessource == num)
                        {
                            trouve = true;
                            break;
                        }
                    }
                }

                if (!trouve)
                {
                    _ListeGroupesDispo.Add(num, currentGrp);
                }
            }

            // Translates the control's texts before the grids are filled.
            _Translator.Translation(this);

            InitGrilles();
            UpdateButtonsState();

            _InitEnCours = false;
        }

        private void InitGrilles()
        {
            InitGrilleGroupesDisponibles();
            InitGrilleGroupesSelectionnes();
        }

        private void InitGrilleGroupesDisponibles()
        {
            dgvGroupes.Rows.Clear();

            string desc;
            DataGridViewRow row;

            foreach (int num in _ListeGroupesDispo.Keys)
            {
                desc = _ListeGroupesDispo[num];

                row = new DataGridViewRow();
                row.CreateCells(dgvGroupes);
                // The cell Tag holds the resource number, which the add handler reads back.
                row.Cells[colGroupesDescription.Index].Tag = num;
                row.Cells[colGroupesDescription.Index].Value = desc;

                dgvGroupes.Rows.Add(row);

                // Restores the highlight on the group last acted on.
                if (num == _SelectedNum)
                {
                    row.Selected = true;
                }
            }
        }

        private void InitGrilleGroupesSelectionnes()
        {
            if (_ListeGroupesSelectionnes != null)
            {
                dgvGroupesSelectionnes.Rows.Clear();

                string desc;
                DataGridViewRow row;

                foreach (Service.GroupeProduitPhotographe groupe in _ListeGroupesSelectionnes)
                {
                    // Throws KeyNotFoundException if a selected group's number is missing from
                    // _ListeGroupes.
                    desc = _ListeGroupes[groupe.NumeroRessource];

                    row = new DataGridViewRow();
                    row.CreateCells(dgvGroupesSelectionnes);
                    row.Cells[colGroupesSelectionnesPosition.Index].Tag = groupe;
                    // The displayed position is the list index plus one, not the stored
                    // PositionAffichage.
                    row.Cells[colGroupesSelectionnesPosition.Index].Value = _ListeGroupesSelectionnes.IndexOf(groupe) + 1;
                    row.Cells[colGroupesSelectionnesDescription.Index].Value = desc;

                    dgvGroupesSelectionnes.Rows.Add(row);

                    if (groupe.NumeroRessource == _SelectedNum)
                    {
                        row.Selected = true;
                    }
                }
            }
        }

        /// <summary>
        /// Only checks for a null list; after Init the list is never null, so saving stays enabled,
        /// even with no group selected.
        /// </summary>
        private bool SavePossible()
        {
            if (_ListeGroupesSelectionnes == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Moves one entry and renumbers all positions from 1. For [A,B,C], moving index 2 to 1
        /// gives [A,C,B] with positions 1,2,3. Out-of-range or equal indexes change nothing and
        /// return false.
        /// </summary>
        private bool ChangeOrder(int currentIndex, int newIndex)
        {
            if (currentIndex >= 0 && currentIndex < _ListeGroupesSelectionnes.Count &&
                newIndex >= 0 && newIndex < _ListeGroupesSelectionnes.Count &&
                currentIndex != newIndex)
            {
                Service.GroupeProduitPhotographe selectedFrame = _ListeGroupesSelectionnes[currentIndex];

                _ListeGroupesSelectionnes.RemoveAt(currentIndex);
                _ListeGroupesSelectionnes.Insert(newIndex, selectedFrame);

                int tmp = 1;
                foreach (Service.GroupeProduitPhotographe item in _ListeGroupesSelectionnes)
                {
                    item.PositionAffichage = tmp++;
                }

                // Keeps the moved group highlighted after the rebuild.
                _SelectedNum = selectedFrame.NumeroRessource;

                _InitEnCours = true;

                InitGrilleGroupesSelectionnes();
                UpdateButtonsState();

                _InitEnCours = false;

                return true;
            }
            return false;
        }

        private void UpdateButtonsState()
        {
            btnAjouterGroupe.Enabled = dgvGroupes.SelectedRows.Count == 1;
            btnEnleverGroupe.Enabled = _ListeGroupesSelectionnes.Count > 0 && dgvGroupesSelectionnes.SelectedRows.Count == 1;
            // Up is disabled on the first row and Down on the last, so ChangeOrder is never asked
            // to move past either end.
            btnMonterGroupe.Enabled = dgvGroupesSelectionnes.SelectedRows.Count == 1 && dgvGroupesSelectionnes.SelectedRows[0].Index > 0;
            btnDescendreGroupe.Enabled = dgvGroupesSelectionnes.SelectedRows.Count == 1 && dgvGroupesSelectionnes.SelectedRows[0].Index < (dgvGroupesSelectionnes.Rows.Count - 1);
            btnEnregistrer.Enabled = SavePossible();
        }
        #endregion Méthodes

        #region Evénements
        private void btnAjouterGroupe_Click(object sender, EventArgs e)
        {
            int num = (int)dgvGroupes.SelectedRows[0].Cells[colGroupesDescription.Index].Tag;

            Service.GroupeProduitPhotographe newGrpProd = new Service.GroupeProduitPhotographe();
            newGrpProd.Type = _TypeGrp;
            newGrpProd.NumeroRessource = num;
            // Appends at the end, so the new position is count plus one.
            newGrpProd.PositionAffichage = _ListeGroupesSelectionnes.Count + 1;

            _ListeGroupesSelectionnes.Add(newGrpProd);
            _ListeGroupesDispo.Remove(num);

            int rowIndexDispoOld = dgvGroupes.SelectedRows[0].Index;

            dgvGroupes.Rows.Remove(dgvGroupes.SelectedRows[0]);

            // Removing the selected row can leave no selection; the row now at the old index, or
            // the last row, is selected. With 3 rows and index 2 removed, min(2, 1) selects row 1.
            if (dgvGroupes.SelectedRows.Count == 0 && dgvGroupes.Rows.Count > 0)
            {
                dgvGroupes.Rows[Math.Min(rowIndexDispoOld, dgvGroupes.Rows.Count - 1)].Selected = true;
            }

            // The newly added group is highlighted in the selected grid.
            _SelectedNum = num;

            _InitEnCours = true;

            InitGrilleGroupesSelectionnes();

            UpdateButtonsState();

            _InitEnCours = false;
        }

        private void btnEnleverGroupe_Click(object sender, EventArgs e)
        {
            if (dgvGroupesSelectionnes.SelectedRows.Count != 1) return;

            Service.GroupeProduitPhotographe grpProd = (Service.GroupeProduitPhotographe)dgvGroupesSelectionnes.SelectedRows[0].Cells[colGroupesSelectionnesPosition.Index].Tag;

            int rowIndexSelOld = dgvGroupesSelectionnes.SelectedRows[0].Index;
            int num = grpProd.NumeroRessource;

            _ListeGroupesSelectionnes.Remove(grpProd);

            // Renumbering only changes something when the removed entry was not last. Removing
            // position 2 of [1,2,3] turns 3 into 2 and forces a rebuild, while removing position 3
            // needs none because its row is already gone.
            bool ordreModif = false;
            int tmp = 1;
            foreach (Service.GroupeProduitPhotographe item in _ListeGroupesSelectionnes)
            {
                if (item.PositionAffichage != tmp)
                {
                    item.PositionAffichage = tmp;
                    ordreModif = true;
                }
                tmp++;
            }

            dgvGroupesSelectionnes.Rows.Remove(dgvGroupesSelectionnes.SelectedRows[0]);

            // The number is free to add because Init kept selected numbers out of the available
            // list.
            _ListeGroupesDispo.Add(num, _ListeGroupes[num]);

            // Highlights the returned group in the available grid when it is rebuilt.
            _SelectedNum = num;

            InitGrilleGroupesDisponibles();

            if (ordreModif)
            {
                InitGrilleGroupesSelectionnes();
            }

            // Keeps a selection near the removed row, clamped to the last row.
            if (dgvGroupesSelectionnes.Rows.Count > 0)
            {
                dgvGroupesSelectionnes.Rows[Math.Min(rowIndexSelOld, dgvGroupesSelectionnes.Rows.Count - 1)].Selected = true;
            }

            UpdateButtonsState();
        }

        private void btnMonterGroupe_Click(object sender, EventArgs e)
        {
            int posActuelle = dgvGroupesSelectionnes.SelectedRows[0].Index;

            // Up moves the entry one index lower; ChangeOrder rejects -1 if the button was enabled
            // on the first row.
            ChangeOrder(posActuelle, posActuelle - 1);
        }

        private void btnDescendreGroupe_Click(object sender, EventArgs e)
        {
            int posActuelle = dgvGroupesSelectionnes.SelectedRows[0].Index;

            ChangeOrder(posActuelle, posActuelle + 1);
        }
        
        private void btnEnregistrer_Click(object sender, EventArgs e)
        {
            // Passes the live list, whose PositionAffichage values match the displayed order.
            _Parent.Record(_TypeGrp, _ListeGroupesSelectionnes);
        }

        private void dgvGroupesSelectionnes_SelectionChanged(object sender, EventArgs e)
        {
            if (_InitEnCours) return;

            if (dgvGroupesSelectionnes.SelectedRows.Count == 1)
            {
                // Remembers the chosen group by resource number, read from the Tag object stored
                // on the position cell.
                _SelectedNum = ((Service.GroupeProduitPhotographe)dgvGroupesSelectionnes.SelectedRows[0].Cells[colGroupesSelectionnesPosition.Index].Tag).NumeroRessource;
            }
            else
            {
                _SelectedNum = -1;
            }

            UpdateButtonsState();
        }

        private void dgvGroupes_SelectionChanged(object sender, EventArgs e)
        {
            // Only the button states depend on this grid's selection.
            if (_InitEnCours) return;

            UpdateButtonsState();
        }

        #endregion Evénements
    }
}
