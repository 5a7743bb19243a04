/*
 * Shows the assistants of the photographer tied to the current requester in a read-only grid, and
 * lets the user create, edit or delete them or open their codes. The constructor resolves the
 * photographer id through the service, loads the button images, then calls RafraichirAssistants,
 * which reloads the list from the service and rebuilds every row. Each row keeps its Assistant
 * object in the Tag of cell 0, and the click, sort and mouse handlers read it from there.
 * _IdAssistantModifie carries the id of the assistant to reselect across a refresh. Every edit,
 * deletion, creation or codes dialog ends with a full reload.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.Tools;

namespace NorroVel
{
    public partial class FrmCatalogueAssistants : Form
    {
        // logger
        private static readonly log4net.ILog LOGGER = log4net.LogManager.GetLogger(typeof(FrmCatalogueAssistants));

        /// <summary>
        /// Service client used for every remote call; _Demandeur is passed as the first argument to
        /// each of them.
        /// </summary>
        private NorroVelServiceClient _Service;
        private Demandeur _Demandeur;
        /// <summary>
        /// Photographer id resolved once in the constructor; it scopes GetAssistants and becomes
        /// the PhotId of an assistant created from an empty row.
        /// </summary>
        private int _PhotId;
        private Translator _Translator;
        /// <summary>
        /// Replaced on each load and empty after a failed load; btnGererCodes_Click searches it by
        /// id.
        /// </summary>
        private List<Assistant> _Assistants;

        /// <summary>
        /// Image pairs for the edit and delete columns: the plain image is put in the cells and the
        /// Down image is shown while the mouse is over or pressed on the cell.
        /// </summary>
        private Image _ImgModifier;
        private Image _ImgModifierDown;
        private Image _ImgSupprimer;
        private Image _ImgSupprimerDown;

        /// <summary>
        /// Id of the assistant to reselect after the next grid fill; values of zero or less mean no
        /// reselection, and each fill resets it to -1.
        /// </summary>
        private int _IdAssistantModifie = -1;

        public FrmCatalogueAssistants(NorroVelServiceClient service,
                                        Demandeur demandeur,
                                        Translator translator
                                         )
        {
            // Controls are created first because the translator, the image loading and the grid
            // fill all work on them.
            InitializeComponent();

            _Service = service;
            _Demandeur = demandeur;
            _Translator = translator;
            _Translator.Translation(this);

            // Must run before RafraichirAssistants, since the fill puts _ImgModifier and
            // _ImgSupprimer into the cells.
            InitRessourcesImages();

            // The photographer is looked up by the requester's login; an exception from this call
            // is not caught here and leaves the constructor.
            Photographe phot = _Service.GetPhotographer(_Demandeur, _Demandeur.Login);
            _PhotId = phot.Id;

            RafraichirAssistants();
        }

        /// <summary>
        /// Each image name is itself read from a translation key and then passed to GetDataImage,
        /// so the icons are chosen through the translator.
        /// </summary>
        private void InitRessourcesImages()
        {
            // Modifier.
            {
                String nomRessource = "";

                nomRessource = _Translator.GetTranslation("FrmCatalogueAssistants.dgvAssistants.IconEditAssistant");
                _ImgModifier = _Translator.GetDataImage(nomRessource);

                nomRessource = _Translator.GetTranslation("FrmCatalogueAssistants.dgvAssistants.IconEditAssistantDown");
                _ImgModifierDown = _Translator.GetDataImage(nomRessource);
            }

            // Supprimer.
            {
                String nomRessource = "";

                nomRessource = _Translator.GetTranslation("FrmCatalogueAssistants.dgvAssistants.IconDeleteAssistant");
                _ImgSupprimer = _Translator.GetDataImage(nomRessource);

                nomRessource = _Translator.GetTranslation("FrmCatalogueAssistants.dgvAssistants.IconDeleteAssistantDown");
                _ImgSupprimerDown = _Translator.GetDataImage(nomRessource);
            }
        }

        private void RafraichirAssistants()
        {
            // The wait cursor covers both the service call and the grid rebuild, and is disposed
            // when the block exits.
            using (new WaitCursor(this))
            {
                ChargerCatalogueAssistants();
                RemplirGrilleAssistants();
            }
        }

        /// <summary>
        /// On any exception the list becomes empty, so the grid fill shows no rows instead of
        /// failing on a null list; the error is logged as ERRNO 7700 and a message box is shown.
        /// </summary>
        private void ChargerCatalogueAssistants()
        {
            try
            {
                _Assistants = new List<Assistant>(_Service.GetAssistants(_Demandeur, _PhotId));
            }
            catch (Exception exc)
            {
                _Assistants = new List<Assistant>();

                if (LOGGER.IsErrorEnabled)
                {
                    LOGGER.Error("ERRNO 7700", exc);
                }

                MessageBox.Show(_Translator.GetTranslation("FrmCatalogueAssistants.Message.InfoEchecChargementAssistants"),
                                 _Translator.GetTranslation("FrmCatalogueAssistants.Message.TitreEchecChargementAssistants"),
                                 MessageBoxButtons.OK,
                                 MessageBoxIcon.Asterisk);
            }
        }

        private void RemplirGrilleAssistants()
        {
            // Every refresh rebuilds the rows from scratch, so any image left in its Down state is
            // reset.
            dgvAssistants.Rows.Clear();

            DataGridViewRow row;
            DataGridViewRow rowSelectionne = null;
            foreach (Assistant a in _Assistants)
            {
                row = new DataGridViewRow();
                row.CreateCells(dgvAssistants);
                // Cell 0 is the edit image column; its Tag holds the Assistant for the click
                // handlers, the mouse handlers and SortCompare.
                row.Cells[0].Tag = a;

                // Prepare les visuels.
                {
                    row.Cells[colModifierAssistant.Index].Value = _ImgModifier;
                }

                // Libelle.
                {
                    row.Cells[colDescAssistant.Index].Value = a.Libelle;
                }

                // Type.
                {
                    string val = "";
                    // Tariff types without a translated label here leave the cell empty.
                    switch (a.TypeTarif)
                    {
                        case Tarif.TypeTarif.PACK:
                            val = _Translator.GetTranslation(
                                "FrmCatalogueAssistants.TypeTirages.Packs");
                            break;
                        case Tarif.TypeTarif.EUROS:
                            val = _Translator.GetTranslation(
                                "FrmCatalogueAssistants.TypeTirages.EurosMagasin");
                            break;
                        case Tarif.TypeTarif.EUROSCB:
                            val = _Translator.GetTranslation(
                                "FrmCatalogueAssistants.TypeTirages.EurosCB");
                            break;
                        default:
                            val = "";
                            break;
                    }
                    row.Cells[colTypeAssistant.Index].Value = val;
                }

                // Packs.
                {
                    // Zero or a negative pack count leaves the cell blank; otherwise the value is
                    // written with the format "0", e.g. 3 gives "3".
                    row.Cells[colPacksAssistant.Index].Value = a.Packs > 0 ? a.Packs.ToString("0") : "";
                }
                // Codes générés.
                {
                    // The generated count is shown only for PACK assistants; other types show " -
                    // ", while sorting on this column still uses the raw NbCodesGeneres.
                    if (a.TypeTarif == Tarif.TypeTarif.PACK)
                    {
                        row.Cells[colCodesGeneresAssistant.Index].Value = a.NbCodesGeneres;
                    }
                    else
                    {
                        row.Cells[colCodesGeneresAssistant.Index].Value = " - ";
                    }
                }
                // Codes utilisés.
                {
                    row.Cells[colCodesUtilisesAssistant.Index].Value = a.NbCodesUtilises;
                }

                // Supprimer.
                {
                    row.Cells[colSupprimerAssistant.Index].Value = _ImgSupprimer;
                }

                dgvAssistants.Rows.Add(row);

                // The check for a positive id keeps the default -1 from matching any assistant.
                if (_IdAssistantModifie > 0 && _IdAssistantModifie == a.Id)
                {
                    rowSelectionne = row;
                }
            }

            // Trier si besoin (pour conserver le tri sur la colonne sur laquelle on a cliqué).
            if (dgvAssistants.SortedColumn != null)
            {
                // Rows are added in service order after Clear, so the grid is sorted again on the
                // column and direction last chosen, which calls dgvAssistants_SortCompare for each
                // comparison.
                dgvAssistants.Sort(dgvAssistants.SortedColumn,
                                   dgvAssistants.SortOrder == SortOrder.Ascending ?
                                        System.ComponentModel.ListSortDirection.Ascending :
                                        System.ComponentModel.ListSortDirection.Descending);
            }

            // Sélectionner le row de l'assistant l'assistant si nécessaire.
            if (rowSelectionne != null)
            {
                // Selection happens after the sort so that rowSelectionne.Index is the row's
                // sorted position.
                rowSelectionne.Selected = true;

                // Rendre la ligne visible.
                if (rowSelectionne.Index >= dgvAssistants.FirstDisplayedScrollingRowIndex + dgvAssistants.DisplayedRowCount(false))
                {
                    // Only rows below the visible range cause scrolling, and the row is then
                    // placed near mid-view: index 40 with 20 displayed rows makes row 30 the first
                    // shown; Math.Max keeps the value at 0 or more.
                    dgvAssistants.FirstDisplayedScrollingRowIndex = Math.Max(0, rowSelectionne.Index - dgvAssistants.DisplayedRowCount(false) / 2);
                }
            }

            // Reset so the reselection applies to this fill only.
            _IdAssistantModifie = -1;
        }

        private void btnValider_Click(object sender, EventArgs e)
        {
            // Fermer le formulaire.
            Close();
        }

        /// <summary>
        /// Clicks on the edit or delete image column of a data row start the matching action;
        /// clicks on the other columns do nothing here.
        /// </summary>
        private void dgvAssistants_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            bool demandeRafraichirListe = false;

            if (e.RowIndex < 0)
            {
                return; // Nous sommes en en-tête.
            }

            // Modifier un assistant.
            if (e.ColumnIndex == colModifierAssistant.Index)
            {
                // A row whose Tag is not an Assistant opens the wizard with a new Assistant of Id
                // -1 bound to this photographer.
                Assistant assistant = new Assistant();
                if (dgvAssistants[0, e.RowIndex].Tag is Assistant)
                {
                    assistant = (Assistant)dgvAssistants[0, e.RowIndex].Tag;
                    _IdAssistantModifie = assistant.Id;
                }
                else
                {
                    assistant.Id = -1;
                    assistant.PhotId = _PhotId;
                }

                // The wizard is modal and owned by this form; the list is reloaded after it
                // closes, whatever the dialog result.
                FrmAssistantWizard frm = new FrmAssistantWizard(_Service, _Demandeur, _Translator, this.MdiParent, assistant);
                frm.MinimizeBox = false;
                frm.ShowDialog((IWin32Window)this);

                demandeRafraichirListe = true;
            }

            // Supprimer un assistant.
            if (e.ColumnIndex == colSupprimerAssistant.Index)
            {
                if (dgvAssistants[0, e.RowIndex].Tag != null && dgvAssistants[0, e.RowIndex].Tag is Assistant)
                {
                    Assistant supp = (Assistant)dgvAssistants[0, e.RowIndex].Tag;

                    bool AbsenceCodes = true;

                    if (AbsenceCodes)
                    {
                        // The user must pass the authentication dialog before the confirmation is
                        // shown; if CanAccess is false nothing is deleted and no reload happens.
                        FrmAuthentification frmAtnt = new FrmAuthentification(_Translator);
                        frmAtnt.ShowDialog();

                        if (frmAtnt.CanAccess)
                        {
                            DialogResult dr = MessageBox.Show(_Translator.GetTranslation("FrmCatalogueAssistants.Message.InfoConfirmationSuppressionAssistant"),
                                                _Translator.GetTranslation("FrmCatalogueAssistants.Message.TitreConfirmationSuppressionAssistant"),
                                                MessageBoxButtons.YesNoCancel,
                                                MessageBoxIcon.Question);

                            // Only Yes deletes; No and Cancel leave the assistant and the grid
                            // untouched.
                            if (dr == DialogResult.Yes)
                            {
                                bool success = false;
                                try
                                {
                                    // success stays false if the call throws, so a thrown error
                                    // and a false return show the same failure message.
                                    success = _Service.DeleteAssistant(_Demandeur, supp.Id);

                                    // On selectionne à la sortie les autres lignes.
                                    if (dgvAssistants.Rows.Count > 1)
                                    {
                                        // Before the reload, the neighbouring assistant is chosen
                                        // for reselection: the next row, or the previous one when
                                        // the deleted row is last. With 5 rows, deleting index 4
                                        // picks index 3 and deleting index 2 picks index 3.
                                        Assistant a = (Assistant)dgvAssistants[0, e.RowIndex + (e.RowIndex < dgvAssistants.RowCount - 1 ? 1 : -1)].Tag;
                                        _IdAssistantModifie = a.Id;
                                    }
                                }
                                catch (Exception exc)
                                {
                                    if (LOGGER.IsErrorEnabled)
                                    {
                                        LOGGER.Error("ERRNO 7701", exc);
                                    }
                                }

                                if (!success)
                                {
                                    MessageBox.Show(_Translator.GetTranslation("FrmCatalogueAssistants.Message.InfoEchecSuppressionAssistant"),
                                                     _Translator.GetTranslation("FrmCatalogueAssistants.Message.TitreEchecSuppressionAssistant"),
                                                     MessageBoxButtons.OK,
                                                     MessageBoxIcon.Asterisk);
                                }

                                // The list is reloaded whether or not the deletion succeeded.
                                demandeRafraichirListe = true;
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show(_Translator.GetTranslation("FrmCatalogueAssistants.Message.InfoSuppressionImpossible"),
                                         _Translator.GetTranslation("FrmCatalogueAssistants.Message.TitreSuppressionImpossible"),
                                         MessageBoxButtons.OK,
                                         MessageBoxIcon.Exclamation);
                    }
                }
            }

            // Rafraichir la liste complète si besoin.
            if (demandeRafraichirListe)
            {
                // Both the edit and delete branches share this single reload at the end of the
                // handler.
                RafraichirAssistants();
            }
        }

        private void dgvAssistants_CellDoubleClick(object sender,
                                                   DataGridViewCellEventArgs e)
        {
            // A double-click on any data cell outside the two image columns is routed to the edit
            // action; the image columns are left out because their click already acts.
            if (e.RowIndex >= 0 &&
                e.ColumnIndex != colSupprimerAssistant.Index &&
                e.ColumnIndex != colModifierAssistant.Index)
            {
                // Emuler un click sur l'option de modification de l'assistant.
                DataGridViewCellEventArgs e2 = new DataGridViewCellEventArgs(
                    colModifierAssistant.Index,
                    e.RowIndex
                    );

                // sender is null here, which CellClick accepts since it does not read it.
                dgvAssistants_CellClick(null, e2);
            }
        }

        /// <summary>
        /// Swaps the image of the edit or delete cell between its plain and Down versions; header
        /// rows, rows without an Assistant in their Tag, and other columns are left unchanged.
        /// </summary>
        private void dgvAssistants_CellMouseEvent(DataGridView dgv, bool stateDown,
                                                  int RowIndex, int ColumnIndex)
        {
            if (RowIndex < 0)
            {
                return; // Nous sommes en en-tête.
            }

            if (dgv[0, RowIndex].Tag != null && dgv[0, RowIndex].Tag is Assistant)
            {
                // Modifier
                {
                    if (ColumnIndex == colModifierAssistant.Index)
                    {
                        dgv[colModifierAssistant.Index, RowIndex].Value =
                            (stateDown ? _ImgModifierDown : _ImgModifier);
                    }
                }

                // Supprimer
                {
                    if (ColumnIndex == colSupprimerAssistant.Index &&
                        dgv[0, RowIndex].Tag != null && dgv[0, RowIndex].Tag is Assistant)
                    {
                        dgv[colSupprimerAssistant.Index, RowIndex].Value =
                            (stateDown ? _ImgSupprimerDown : _ImgSupprimer);
                    }
                }
            }
        }

        private void dgvAssistants_CellMouseDown(object sender,
                                                 DataGridViewCellMouseEventArgs e)
        {
            // Mouse down and mouse enter both pass true, so the Down image shows on hover as well
            // as on press.
            dgvAssistants_CellMouseEvent(
                (DataGridView)sender,
                true,
                e.RowIndex,
                e.ColumnIndex
                );
        }

        private void dgvAssistants_CellMouseUp(object sender,
                                               DataGridViewCellMouseEventArgs e)
        {
            // Mouse up and mouse leave pass false and restore the plain image.
            dgvAssistants_CellMouseEvent(
                (DataGridView)sender,
                false,
                e.RowIndex,
                e.ColumnIndex
                );
        }

        private void dgvAssistants_CellMouseEnter(object sender,
                                                  DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                if (e.ColumnIndex == colModifierAssistant.Index || e.ColumnIndex == colSupprimerAssistant.Index)
                {
                    // The hand cursor appears only over the image cells of data rows; mouse leave
                    // restores the form's cursor.
                    dgvAssistants.Cursor = Cursors.Hand;
                }
            }

            dgvAssistants_CellMouseEvent(
                (DataGridView)sender,
                true,
                e.RowIndex,
                e.ColumnIndex
                );
        }

        private void dgvAssistants_CellMouseLeave(object sender,
                                                  DataGridViewCellEventArgs e)
        {
            dgvAssistants.Cursor = this.Cursor;

            dgvAssistants_CellMouseEvent(
                (DataGridView)sender,
                false,
                e.RowIndex,
                e.ColumnIndex
                );
        }

        /// <summary>
        /// Compares the Assistant fields held in each row's Tag, not the cell text. Ties fall back
        /// to Libelle, or to TypeTarif for the description column. For example two rows with 5
        /// packs each are ordered by label, so "A" comes before "B" in ascending order.
        /// </summary>
        private void dgvAssistants_SortCompare(object sender,
                                               DataGridViewSortCompareEventArgs e)
        {
            Assistant vs1 = (Assistant)dgvAssistants[0, e.RowIndex1].Tag;
            Assistant vs2 = (Assistant)dgvAssistants[0, e.RowIndex2].Tag;

            // Libellé.
            if (e.Column == colDescAssistant)
            {
                e.SortResult = vs1.Libelle.CompareTo(vs2.Libelle);
                if (e.SortResult == 0) { e.SortResult = ((int)vs1.TypeTarif).CompareTo(((int)vs2.TypeTarif)); }
            }

            // Type.
            if (e.Column == colTypeAssistant)
            {
                // Types are ordered by their enum integer value, not by the translated label shown
                // in the cell.
                e.SortResult = ((int)vs1.TypeTarif).CompareTo(((int)vs2.TypeTarif));
                if (e.SortResult == 0) { e.SortResult = vs1.Libelle.CompareTo(vs2.Libelle); }
            }

            // Packs.
            if (e.Column == colPacksAssistant)
            {
                e.SortResult = vs1.Packs.CompareTo(vs2.Packs);
                if (e.SortResult == 0) { e.SortResult = vs1.Libelle.CompareTo(vs2.Libelle); }
            }

            // Codes générés.
            if (e.Column == colCodesGeneresAssistant)
            {
                e.SortResult = vs1.NbCodesGeneres.CompareTo(vs2.NbCodesGeneres);
                if (e.SortResult == 0) { e.SortResult = vs1.Libelle.CompareTo(vs2.Libelle); }
            }

            // Codes utilisés.
            if (e.Column == colCodesUtilisesAssistant)
            {
                e.SortResult = vs1.NbCodesUtilises.CompareTo(vs2.NbCodesUtilises);
                if (e.SortResult == 0) { e.SortResult = vs1.Libelle.CompareTo(vs2.Libelle); }
            }

            // Handled tells the grid to use SortResult instead of its own comparison of cell
            // values.
            e.Handled = true;
        }

        private void FrmCatalogueAssistants_KeyPress(object sender,
                                                    KeyPressEventArgs e)
        {
        }

        private void FrmCatalogueAssistants_KeyUp(object sender,
                                                 KeyEventArgs e)
        {
            // F5 reloads the list from the service and rebuilds the grid.
            if (e.KeyCode == Keys.F5)
            {
                RafraichirAssistants();
            }
        }

        private void btnNouvelAssistant_Click(object sender, EventArgs e)
        {
            // The wizard is built without an assistant argument; the list is reloaded after it
            // closes.
            FrmAssistantWizard frm = new FrmAssistantWizard(_Service, _Demandeur, _Translator, this.MdiParent);
            frm.ShowDialog((IWin32Window)this);
            RafraichirAssistants();
        }

        private void btnGererCodes_Click(object sender, EventArgs e)
        {
            // With no rows there is no assistant whose codes could be shown.
            if (dgvAssistants.Rows.Count < 1)
            {
                return;
            }

            Assistant ass = null;

            // The pending id takes priority and is looked up in _Assistants; otherwise the single
            // selected row is used, and if neither gives an assistant nothing opens.
            if (_IdAssistantModifie > 0)
            {
                foreach (Assistant a in _Assistants)
                {
                    if (a.Id == _IdAssistantModifie)
                    {
                        ass = a;
                        break;
                    }
                }
            }
            else if (dgvAssistants.SelectedRows.Count == 1)
            {
                ass = (Assistant)dgvAssistants.SelectedRows[0].Cells[0].Tag;
            }

            if (ass != null)
            {
                FrmCatalogueAssistantCodes frm = new FrmCatalogueAssistantCodes(_Service, _Demandeur, _Translator, ass);
                frm.ShowDialog((IWin32Window)this);
                // Reloaded after the codes dialog so the code counts in the grid are refreshed.
                RafraichirAssistants();
            }
        }

        private void FrmCatalogueAssistants_FormClosing(object sender,
                                                        FormClosingEventArgs e)
        {
            // When closing is not cancelled by another handler, the window state is set back to
            // Normal before the form closes.
            if (!e.Cancel)
            {
                this.WindowState = FormWindowState.Normal;
            }
        }
    }
}
