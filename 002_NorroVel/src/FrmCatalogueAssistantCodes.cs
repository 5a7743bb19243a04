/*
 * Shows the activation codes of one assistant in a grid, and lets the user filter them by label,
 * delete them, create new ones and print them as tickets. The constructor and every refresh go
 * through RafraichirCodes: it reloads labels and codes from the service into _LibelleCodes and
 * _AssistantCodes, rebuilds the filter combo, writes the assistant header, then rebuilds the grid
 * from the cached list. Each grid row carries its AssistantActivation in the Tag of cell 0 and,
 * for a used code, its AssistantActivationConso in the Tag of cell 1; sorting, deletion and
 * printing read these tags rather than the displayed text. _ChargementCodesEnCours keeps the
 * combo's change event from rebuilding the grid while the combo is being refilled, and
 * _IdAssistCodeModifie carries a row to reselect across one rebuild.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Zenrotix.TelriTia.ServiceClient.Service;

namespace NorroVel
{
    public class FrmCatalogueAssistantCodes : Form
    {
        /// <summary>
        /// Class-wide log4net logger; each catch block below logs to it under its own ERRNO label,
        /// and only when error level is enabled.
        /// </summary>
        private static readonly log4net.ILog LOGGER = log4net.LogManager.GetLogger(typeof(FrmCatalogueAssistantCodes));

        private NorroVelServiceClient _Service = null;
        private Demandeur _Demandeur = null;
        private int _PhotId = 0;

        /// <summary>
        /// Id of the activation whose row is reselected by the next RemplirGrilleCodes; -1 means
        /// none, and any value of 0 or less is ignored there. The delete handler sets it and
        /// RemplirGrilleCodes always resets it to -1.
        /// </summary>
        private int _IdAssistCodeModifie = -1;

        private Zenrotix.Tools.Translator _Translator;
        private Assistant _Assistant = null;
        private List<string> _LibelleCodes;
        private List<AssistantActivation> _AssistantCodes;
        /// <summary>
        /// True only while ChargerCatalogueCodes refills the filter combo, so the
        /// SelectedIndexChanged events raised by Items.Clear and by the reselection do nothing.
        /// </summary>
        private bool _ChargementCodesEnCours = false;
        /// <summary>
        /// Normal and pressed images of the delete cell, swapped by dgvCodes_CellMouseEvent; both
        /// must be loaded before the first grid fill, which puts _ImgSupprimer in every row.
        /// </summary>
        private Image _ImgSupprimer = null;
        private Image _ImgSupprimerDown = null;

        private System.ComponentModel.IContainer components = null;
        private DataGridView dgvCodes;
        private Button btnValider;
        private Button btnNouveau;
        private TextBox txtPacksAssistant;
        private TextBox txtLibelleAssistant;
        private Label lblLibelleAssistant;
        private Label lblPacks;
        private Label lblTypeTirages;
        private TextBox txtTypeTiragesAssistant;
        private GroupBox gpbFiltreCodes;
        private Label lblFiltreLibCode;
        private GroupBox gpbAssistant;
        private ComboBox cboFiltreLibCode;
        private Button btnImprimer;
        private TextBox txtNbCodesDisponibles;
        private TextBox txtNbCodesAffiches;
        private Label lblNbCodesDisponibles;
        private Label lblNbCodesAffiches;
        private DataGridViewImageColumn colModifierCode;
        private DataGridViewTextBoxColumn colLibCode;
        private DataGridViewTextBoxColumn colClefCode;
        private DataGridViewTextBoxColumn colDateCreaCode;
        private DataGridViewTextBoxColumn colDateUtilCode;
        private DataGridViewTextBoxColumn colUtilCode;
        private DataGridViewImageColumn colSupprimerCode;


        /// <summary>
        /// The controls must exist before the translator walks the form, and the images must be
        /// loaded before RafraichirCodes fills the grid, so these calls keep this order.
        /// </summary>
        public FrmCatalogueAssistantCodes(NorroVelServiceClient service, Demandeur demandeur, Zenrotix.Tools.Translator translator, Assistant assistant)
        {
            InitializeComponent();

            _Service = service;
            _Demandeur = demandeur;
            _Translator = translator;
            _Assistant = assistant;

            _Translator.Translation(this);

            InitRessourcesImages();
            Photographe photographe = _Service.GetPhotographer(_Demandeur, _Demandeur.Login);
            _PhotId = photographe.Id;

            RafraichirCodes();
        }

        // *********************************************************************
        // ******************* Méthodes privées        *************************
        // *********************************************************************
        #region Méthodes privées
        private void InitRessourcesImages()
        {
            // The translator maps each resource key to an image code, and GetDataImage turns that
            // code into the image.
            string code = "";

            // On récupère les images du bouton supprimer
            code = _Translator.GetTranslation("FrmCatalogueAssistantCodes.dgvCodes.IconDeleteCode");
            _ImgSupprimer = _Translator.GetDataImage(code);
            code = _Translator.GetTranslation("FrmCatalogueAssistantCodes.dgvCodes.IconDeleteCodeDown");
            _ImgSupprimerDown = _Translator.GetDataImage(code);
        }

        /// <summary>
        /// ChargerCatalogueCodes must run first because the grid fill reads both the refreshed
        /// _AssistantCodes list and the rebuilt filter combo; the wait cursor is restored when the
        /// using block ends.
        /// </summary>
        private void RafraichirCodes()
        {
            using (new Zenrotix.Tools.WaitCursor(this))
            {
                ChargerCatalogueCodes();
                RemplirInfoAssistant();
                RemplirGrilleCodes();
            }
        }
        /// <summary>
        /// Reloads labels and codes from the service and rebuilds the filter combo, keeping the
        /// previous filter when its label still exists. For example, with " - ", "A" and "B" in the
        /// combo and "B" selected, a reload that still returns "B" selects it again; if "B" is
        /// gone, index 0 is selected. On any exception both lists become empty, so the grid shows
        /// no rows, and a message is shown.
        /// </summary>
        private void ChargerCatalogueCodes()
        {
            _ChargementCodesEnCours = true;

            try
            {
                _LibelleCodes = new List<string>(_Service.GetAssistantLibellesCodes(_Demandeur, _Assistant.Id));
                _AssistantCodes = new List<AssistantActivation>(_Service.GetAssistantCodes(_Demandeur, _Assistant.Id, true));

                // The previous label is captured before Items.Clear, which drops the selection.
                string codeAvant = "";
                if (cboFiltreLibCode.SelectedItem != null)
                {
                    codeAvant = cboFiltreLibCode.Text;
                }

                cboFiltreLibCode.Items.Clear();
                // Index 0 is the " - " entry meaning no filter; RemplirGrilleCodes filters only
                // when SelectedIndex is above 0.
                cboFiltreLibCode.Items.Add(" - ");
                foreach (string libelle in _LibelleCodes)
                {
                    cboFiltreLibCode.Items.Add(libelle);

                    if (codeAvant != "" && codeAvant == libelle)
                    {
                        cboFiltreLibCode.SelectedItem = libelle;
                    }
                }
                // Covers both a first load and a previous label that no longer exists.
                if (cboFiltreLibCode.SelectedIndex < 0)
                {
                    cboFiltreLibCode.SelectedIndex = 0;
                }

            }
            catch (Exception exp)
            {
                _LibelleCodes = new List<string>();
                _AssistantCodes = new List<AssistantActivation>();

                if (LOGGER.IsErrorEnabled)
                {
                    LOGGER.Error("ERRNO 7800", exp);
                }
                MessageBox.Show(_Translator.GetTranslation("FrmCatalogueAssistantCodes.Message.InfoEchecChargementCodes")
                    , _Translator.GetTranslation("FrmCatalogueAssistantCodes.Message.TitreEchecChargementCodes")
                    , MessageBoxButtons.OK
                    , MessageBoxIcon.Asterisk);
            }
            // Reached after the catch as well, because the catch does not rethrow, so the flag
            // does not stay set after a failed load.
            _ChargementCodesEnCours = false;
        }
        /// <summary>
        /// Fills the read-only header from _Assistant. The counter label defaults to the euro
        /// wording, packs switch it to the pack wording, and Gratuit blanks both the tariff type
        /// and the label; a tariff type with no case here leaves the type empty with the euro
        /// wording.
        /// </summary>
        private void RemplirInfoAssistant()
        {
            txtLibelleAssistant.Text = _Assistant.Libelle;

            string code = "";
            string codeNbEuros = _Translator.GetTranslation("FrmCatalogueAssistantCodes.lblNbCodesAffiches.Euros");
            switch (_Assistant.TypeTarif)
            {
                case Tarif.TypeTarif.EnPacks:
                    code = _Translator.GetTranslation("FrmCatalogueAssistantCodes.TypeTirages.Packs");
                    codeNbEuros = _Translator.GetTranslation("FrmCatalogueAssistantCodes.lblNbCodesAffiches.Packs");
                    break;
                case Tarif.TypeTarif.EnEurosDansMagasin:
                    code = _Translator.GetTranslation("FrmCatalogueAssistantCodes.TypeTirages.EurosMagasin");
                    break;
                case Tarif.TypeTarif.EnEurosParCB:
                    code = _Translator.GetTranslation("FrmCatalogueAssistantCodes.TypeTirages.EurosCB");
                    break;
                case Tarif.TypeTarif.Gratuit:
                    code = "";
                    codeNbEuros = "";
                    break;
            }

            txtTypeTiragesAssistant.Text = code;
            lblNbCodesAffiches.Text = codeNbEuros;

            // On affiche les packs pour les assistants en packs
            bool affichePacks = _Assistant.TypeTarif == Tarif.TypeTarif.EnPacks;
            lblPacks.Visible = affichePacks;
            txtPacksAssistant.Visible = affichePacks;
            if (affichePacks)
            {
                txtPacksAssistant.Text = _Assistant.Packs.ToString("0");
            }
        }
        /// <summary>
        /// Splits a 16-character key into four dash-separated groups, so "ABCDEFGHIJKLMNOP" becomes
        /// "ABCD-EFGH-IJKL-MNOP"; keys of any other length are returned unchanged.
        /// </summary>
        private string FormatClef(string clef)
        {
            string clefFormatee = clef;
            if (clef.Length == 16)
            {
                clefFormatee = clef.Substring(0, 4) + "-" + clef.Substring(4, 4) + "-" + clef.Substring(8, 4) + "-" + clef.Substring(12, 4);
            }
            return clefFormatee;
        }
        /// <summary>
        /// Rebuilds the grid from the cached _AssistantCodes without calling the service, applying
        /// the label filter. An unused code gives one row with no consumption tag; a used code
        /// gives one row per consumption. Example: three unused codes plus one code used twice give
        /// five rows. In packs mode, displayed is 5 (row count) and available is 3; otherwise
        /// displayed is 2 (consumption rows) and available is 4, since a used code still counts as
        /// available there.
        /// </summary>
        private void RemplirGrilleCodes()
        {
            // On nettoie la grille des Codes
            dgvCodes.Rows.Clear();

            int nbCodesDisponibles = 0;
            int nbCodesAffiches = 0;
            DataGridViewRow row = null;
            DataGridViewRow rowSelection = null;

            foreach (AssistantActivation activation in _AssistantCodes)
            {
                // On vérifie si le code répond au filtre lié aux libellés de code
                bool bOk = true;

                // The filter compares the combo text with the code's label; index 0 (" - ") lets
                // every code through.
                if (cboFiltreLibCode.SelectedIndex > 0
                    && cboFiltreLibCode.Text != activation.Libelle)
                {
                    bOk = false;
                }
                if (bOk)
                {
                    // Code libre d'utilisation ?
                    if (activation.ListeUtilisationCode == null || activation.ListeUtilisationCode.Length == 0)
                    {
                        row = new DataGridViewRow();
                        row.CreateCells(dgvCodes);
                        // Cell 0 belongs to the hidden modify column; its Tag is what the sort,
                        // delete and print handlers read back. Cell 1 keeps a null Tag here, which
                        // marks the code as unused.
                        row.Cells[0].Tag = activation;
                        row.Cells[colLibCode.Index].Value = activation.Libelle;
                        row.Cells[colClefCode.Index].Value = FormatClef(activation.Clef);
                        row.Cells[colDateCreaCode.Index].Value = activation.DateCreation.ToShortDateString();
                        row.Cells[colSupprimerCode.Index].Value = _ImgSupprimer;

                        nbCodesDisponibles++;
                        dgvCodes.Rows.Add(row);
                    }
                    else
                    {
                        // Outside packs a code stays available after use, so it is counted once,
                        // however many consumptions it has; in packs a used code is not counted.
                        if (_Assistant.TypeTarif != Tarif.TypeTarif.EnPacks)
                        {
                            nbCodesDisponibles++;
                        }

                        foreach (AssistantActivationConso activationConso in activation.ListeUtilisationCode)
                        {
                            row = new DataGridViewRow();
                            row.CreateCells(dgvCodes);
                            row.Cells[0].Tag = activation;
                            // Cell 1 is the label column; its Tag holds the consumption, which the
                            // sort and the pack printing read.
                            row.Cells[1].Tag = activationConso;
                            row.Cells[colLibCode.Index].Value = activation.Libelle;
                            row.Cells[colClefCode.Index].Value = FormatClef(activation.Clef);
                            row.Cells[colDateCreaCode.Index].Value = activation.DateCreation.ToShortDateString();
                            row.Cells[colDateUtilCode.Index].Value = activationConso.DateUtilisation.ToShortDateString();
                            row.Cells[colUtilCode.Index].Value = activationConso.ConsPrenom + " " + activationConso.ConsNom;
                            row.Cells[colSupprimerCode.Index].Value = _ImgSupprimer;

                            dgvCodes.Rows.Add(row);

                            nbCodesAffiches++;
                        }
                    }

                    // on mémorise la ligne correspondant à l'enregistrement modifié
                    if (_IdAssistCodeModifie > 0 && _IdAssistCodeModifie == activation.Id)
                    {
                        rowSelection = row;
                    }
                }
            }

            // Rows.Clear and re-adding lose the visible order, so the last sort column and
            // direction are applied again, which runs dgvCodes_SortCompare.
            if (dgvCodes.SortedColumn != null)
            {
                dgvCodes.Sort(dgvCodes.SortedColumn, (dgvCodes.SortOrder == SortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending));
            }

            // on sélectionne la ligne correspondant à l'enregistrement modifié
            if (rowSelection != null)
            {
                rowSelection.Selected = true;
                // Scrolls only when the selected row is below the visible window, centring it. For
                // example, with the first visible row 0, 10 visible rows and the row at index 25,
                // 25 ≥ 10, so the first visible row becomes max(0, 25 − 5) = 20.
                if (rowSelection.Index >= dgvCodes.FirstDisplayedScrollingRowIndex + dgvCodes.DisplayedRowCount(false))
                {
                    dgvCodes.FirstDisplayedScrollingRowIndex = Math.Max(0, rowSelection.Index - dgvCodes.DisplayedRowCount(false) / 2);
                }
            }

            // on oublie l'enregistrement modifié
            _IdAssistCodeModifie = -1;

            int nbLignes = dgvCodes.Rows.Count;
            if (_Assistant.TypeTarif == Tarif.TypeTarif.EnPacks)
            {
                // Sinon, c'est le nb de codes créés, ce qui correspond au nb de lignes
                txtNbCodesAffiches.Text = nbLignes.ToString("0");
            }
            else
            {
                txtNbCodesAffiches.Text = nbCodesAffiches.ToString("0");
            }

            txtNbCodesDisponibles.Text = nbCodesDisponibles.ToString("0");
        }
        /// <summary>
        /// Closes the form; FrmCatalogueAssistantCodes_FormClosing then resets the window state.
        /// </summary>
        private void btnValider_Click(object sender, EventArgs e)
        {
            Close();
        }
        /// <summary>
        /// Acts only on the delete column of a data row whose cell 0 holds an AssistantActivation.
        /// The user must pass the authentication dialog, read the warning and answer Yes; after a
        /// Yes the codes are reloaded whether the deletion succeeded or not, so the grid matches
        /// the service again.
        /// </summary>
        private void dgvCodes_CellClick(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            bool bRafraichirCodes = false;

            if (e.RowIndex < 0)
            {
                return;
            }

            // si on a clique sur le bouton suppression
            if (e.ColumnIndex == colSupprimerCode.Index
                && dgvCodes[0, e.RowIndex].Tag != null && dgvCodes[0, e.RowIndex].Tag is AssistantActivation)
            {
                AssistantActivation activation = (AssistantActivation)dgvCodes[0, e.RowIndex].Tag;

                bool bPeutSupprimer = true;

                if (bPeutSupprimer)
                {
                    // on prompte l'authentification
                    FrmAuthentification frmAuth = new FrmAuthentification(_Translator);
                    frmAuth.ShowDialog();
                    if (!frmAuth.CanAccess)
                    {
                        return;
                    }

                    // on affiche une fenetre d'information
                    FrmInformation info = new FrmInformation(_Translator);
                    info.Titre = _Translator.GetTranslation("FrmCatalogueAssistantsCode.Message.TitreAvertissementSuppressionCode");
                    info.Message = _Translator.GetTranslation("FrmCatalogueAssistantsCode.Message.InfoAvertissementSuppressionCode");
                    info.ShowDialog();

                    // on prompte une confirmation
                    DialogResult result = MessageBox.Show(_Translator.GetTranslation("FrmCatalogueAssistantCodes.Message.InfoConfirmationSuppressionCode")
                        , _Translator.GetTranslation("FrmCatalogueAssistantCodes.Message.TitreConfirmationSuppressionCode")
                        , MessageBoxButtons.YesNo
                        , MessageBoxIcon.Question);
                    if (result == DialogResult.Yes)
                    {
                        // on supprime le code d'activation
                        bool bOk = false;
                        try
                        {
                            // A thrown exception leaves bOk false, so the failure message below is
                            // shown, after logging.
                            bOk = _Service.DeleteAssistantActivation(_Demandeur, activation.Id);

                            // on rafraichira la ligne sélectionnée en décalant d'une ligne
                            if (dgvCodes.Rows.Count > 1)
                            {
                                AssistantActivation assistantActivationSelect = (AssistantActivation)dgvCodes[0, e.RowIndex + (e.RowIndex < dgvCodes.RowCount - 1 ? 1 : -1)].Tag;
                                _IdAssistCodeModifie = assistantActivationSelect.Id;
                            }
                        }
                        catch (Exception exp)
                        {
                            if (LOGGER.IsErrorEnabled)
                            {
                                LOGGER.Error("ERRNO 7801", exp);
                            }
                        }

                        // et on informe l'utilisateur du résultat
                        if (!bOk)
                        {
                            MessageBox.Show(_Translator.GetTranslation("FrmCatalogueAssistantCodes.Message.InfoEchecSuppressionCode")
                                , _Translator.GetTranslation("FrmCatalogueAssistantCodes.Message.TitreEchecSuppressionCode")
                                , MessageBoxButtons.OK
                                , MessageBoxIcon.Asterisk);
                        }
                        bRafraichirCodes = true;
                    }
                }
                else
                {
                    MessageBox.Show(_Translator.GetTranslation("FrmCatalogueAssistantCodes.Message.InfoSuppressionImpossible"), _Translator.GetTranslation("FrmCatalogueAssistantCodes.Message.TitreSuppressionImpossible"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }

            if (bRafraichirCodes)
            {
                // On recharge la liste des clefs
                RafraichirCodes();
            }
        }
        private void dgvCodes_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A double-click outside the two image columns is replayed through dgvCodes_CellClick
            // as a click in the hidden modify column of the same row; the null sender is not read
            // there.
            if (e.RowIndex >= 0 && e.ColumnIndex != colSupprimerCode.Index && e.ColumnIndex != colModifierCode.Index)
            {
                DataGridViewCellEventArgs newEvent = new DataGridViewCellEventArgs(colModifierCode.Index, e.RowIndex);

                dgvCodes_CellClick(null, newEvent);
            }
        }
        /// <summary>
        /// Shows the pressed or normal delete image in the delete cell of a data row; header rows
        /// and other columns are left alone.
        /// </summary>
        private void dgvCodes_CellMouseEvent(DataGridView dgv, Boolean stateDown, int RowIndex, int ColumnIndex)
        {
            // si l'événement est sur la grille et sur une ligne
            if (RowIndex < 0)
            {
                return;
            }

            // on s'assure qu'à cette ligne est associée un objet de type AssistantActivation
            if (dgv[0, RowIndex].Tag != null
                && dgv[0, RowIndex].Tag is AssistantActivation
                && ColumnIndex == colSupprimerCode.Index
                && dgv[0, RowIndex].Tag != null
                && dgv[0, RowIndex].Tag is AssistantActivation)
            {
                dgv[colSupprimerCode.Index, RowIndex].Value = stateDown ? _ImgSupprimerDown : _ImgSupprimer;
            }
        }
        private void dgvCodes_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            dgvCodes_CellMouseEvent(dgvCodes, true, e.RowIndex, e.ColumnIndex);
        }
        private void dgvCodes_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            dgvCodes_CellMouseEvent(dgvCodes, false, e.RowIndex, e.ColumnIndex);
        }
        /// <summary>
        /// The hand cursor marks the clickable image columns. Entering a data row passes true, so
        /// the delete image shows as pressed while hovered and returns to normal on mouse up or
        /// leave.
        /// </summary>
        private void dgvCodes_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                if (e.ColumnIndex == colModifierCode.Index || e.ColumnIndex == colSupprimerCode.Index)
                {
                    dgvCodes.Cursor = Cursors.Hand;
                }
            }

            dgvCodes_CellMouseEvent(dgvCodes, (e.RowIndex >= 0), e.RowIndex, e.ColumnIndex);
        }
        /// <summary>
        /// Gives the grid the form's cursor back and restores the normal delete image of the cell
        /// being left.
        /// </summary>
        private void dgvCodes_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            dgvCodes.Cursor = this.Cursor;
            dgvCodes_CellMouseEvent(dgvCodes, false, e.RowIndex, e.ColumnIndex);
        }
        /// <summary>
        /// Compares rows by the objects in their Tags instead of by the displayed strings, so dates
        /// and keys sort by value rather than by their text. Ties on label fall back to creation
        /// date, ties on creation date to the key, and ties on usage date or consumer name to the
        /// label. Rows with no consumption come before used rows in ascending order. Columns with
        /// no branch keep a SortResult of 0.
        /// </summary>
        private void dgvCodes_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            // on recherche les objets fixés dans les cellules du haut des 2 lignes à comparer
            AssistantActivation assistCode1 = (AssistantActivation)dgvCodes[0, e.RowIndex1].Tag;
            // Null for rows of unused codes, which the usage date and consumer branches handle.
            AssistantActivationConso assistCodeConso1 = (AssistantActivationConso)dgvCodes[1, e.RowIndex1].Tag;
            AssistantActivation assistCode2 = (AssistantActivation)dgvCodes[0, e.RowIndex2].Tag;
            AssistantActivationConso assistCodeConso2 = (AssistantActivationConso)dgvCodes[1, e.RowIndex2].Tag;

            // Trie sur la colonne du libellé du code
            if (e.Column == colLibCode)
            {
                e.SortResult = assistCode1.Libelle.CompareTo(assistCode2.Libelle);

                if (e.SortResult == 0)
                {
                    e.SortResult = assistCode1.DateCreation.CompareTo(assistCode2.DateCreation);
                }
            }

            // Trie sur la colonne de la clef
            if (e.Column == colClefCode)
            {
                e.SortResult = assistCode1.Clef.CompareTo(assistCode2.Clef);
            }

            // Trie sur la colonne de la Date de création
            if (e.Column == colDateCreaCode)
            {
                e.SortResult = assistCode1.DateCreation.CompareTo(assistCode2.DateCreation);

                if (e.SortResult == 0)
                {
                    e.SortResult = assistCode1.Clef.CompareTo(assistCode2.Clef);
                }
            }

            // Trie sur la colonne de la Date d'utilisation
            if (e.Column == colDateUtilCode)
            {
                if (assistCodeConso1 != null && assistCodeConso2 != null)
                {
                    e.SortResult = assistCodeConso1.DateUtilisation.CompareTo(assistCodeConso2.DateUtilisation);
                }
                else if (assistCodeConso1 != null && assistCodeConso2 == null)
                {
                    e.SortResult = +1;
                }
                else if (assistCodeConso1 == null && assistCodeConso2 != null)
                {
                    e.SortResult = -1;
                }

                if (e.SortResult == 0)
                {
                    e.SortResult = assistCode1.Libelle.CompareTo(assistCode2.Libelle);
                }
            }

            if (e.Column == colUtilCode)
            {
                if (assistCodeConso1 != null && assistCodeConso2 != null)
                {
                    // Only the consumer's last name is compared, not the first name shown next to
                    // it.
                    e.SortResult = assistCodeConso1.ConsNom.CompareTo(assistCodeConso2.ConsNom);
                }
                else if (assistCodeConso1 != null && assistCodeConso2 == null)
                {
                    e.SortResult = +1;
                }
                else if (assistCodeConso1 == null && assistCodeConso2 != null)
                {
                    e.SortResult = -1;
                }

                if (e.SortResult == 0)
                {
                    e.SortResult = assistCode1.Libelle.CompareTo(assistCode2.Libelle);
                }
            }

            // on signifie que le tri est géré
            e.Handled = true;
        }

        private void FrmCatalogueAssistantsCode_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
        }

        /// <summary>
        /// F5 reloads everything from the service, as after a create or a delete.
        /// </summary>
        private void FrmCatalogueAssistantsCode_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F5)
            {
                RafraichirCodes();
            }
        }

        /// <summary>
        /// Opens the creation dialog for this assistant and its tariff type, owned by this form;
        /// the list is reloaded only when that dialog returns OK.
        /// </summary>
        private void btnNouveau_Click(object sender, System.EventArgs e)
        {
            FrmAssistantCodes frmCode = new FrmAssistantCodes(_Service, _Demandeur, _Translator, _Assistant.Id, _Assistant.TypeTarif);
            DialogResult dres = frmCode.ShowDialog(this);
            if (dres == DialogResult.OK)
            {
                RafraichirCodes();
            }
        }

        /// <summary>
        /// Ignored while ChargerCatalogueCodes is rebuilding the combo; otherwise only the grid is
        /// rebuilt from the cached list, with no service call.
        /// </summary>
        private void cboFiltreLibCode_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (_ChargementCodesEnCours)
            {
                return;
            }

            using (new Zenrotix.Tools.WaitCursor(this))
            {
                RemplirGrilleCodes();
            }
        }

        /// <summary>
        /// Prints activation tickets. Packs mode prints every unused key in the grid, ignoring the
        /// selection; other paid modes print the key of the single selected row, repeated the
        /// number of times asked for. Nothing happens for an empty grid or a free assistant. The
        /// store's photographer and address must load, or the user is told and nothing prints.
        /// </summary>
        private void btnImprimer_Click(object sender, System.EventArgs e)
        {
            // il faut qu'il y ait des lignes dans la grille
            if (dgvCodes.Rows.Count == 0)
            {
                return;
            }

            // les assistants gratuits à l'affichage ne rentrent pas dans le cadre de la demande
            if (_Assistant.TypeTarif == Tarif.TypeTarif.Gratuit)
            {
                return;
            }

            // Il faut une ligne sélectionné dans la liste si ce n'est pas un assistant en pack
            if (_Assistant.TypeTarif != Tarif.TypeTarif.EnPacks
                && dgvCodes.SelectedRows.Count != 1)
            {
                return;
            }

            List<string> codes = new List<string>();

            // Dans le cas des assistants en packs, on n'utilise pas la sélection de la grille pour imprimer
            // On n'imprime que les clefs disponibles

            if (_Assistant.TypeTarif == Tarif.TypeTarif.EnPacks)
            {
                foreach (DataGridViewRow ligne in dgvCodes.Rows)
                {
                    AssistantActivation assistantActivation = (AssistantActivation)ligne.Cells[0].Tag;
                    AssistantActivationConso assistantActivationConso = (AssistantActivationConso)ligne.Cells[1].Tag;

                    // on ne récupère que les assistants dont la clef
                    // n'est pas utilisée
                    if (assistantActivationConso == null)
                    {
                        codes.Add(FormatClef(assistantActivation.Clef));
                    }
                }
            }

            // Si le type de tarif est par pack, on cherche le définition du pack
            // et on inclu les informations dans le resultat final

            bool bTypeTarifEnPack = (_Assistant.TypeTarif == Tarif.TypeTarif.EnPacks);

            // on prompte les infos avant impression
            FrmAssistantCodesImpression frmInformation = new FrmAssistantCodesImpression(_Service, _Demandeur, _Translator, -1, bTypeTarifEnPack);
            frmInformation.ShowDialog(this);
            if (frmInformation.DialogResult != DialogResult.OK)
            {
                return;
            }

            string infoPack = "";

            // Pour les assistants qui ne sont pas en packs,
            // on ajoute le code de la ligne sélectionnée autant de fois que la quantité demandée
            if (_Assistant.TypeTarif != Tarif.TypeTarif.EnPacks)
            {
                // on utilise les informations fixées dans la ligne sélectionnée dans la grille de l'assistant à imprimer
                DataGridViewRow row = dgvCodes.SelectedRows[0];
                AssistantActivation assistCode = (AssistantActivation)dgvCodes[0, row.Index].Tag;

                string fmtCode = FormatClef(assistCode.Clef);
                int nb = frmInformation.Quantite;
                for (int i = 0; i < nb; i++)
                {
                    codes.Add(fmtCode);
                }
                infoPack = assistCode.Libelle;
            }

            try
            {
                using (Zenrotix.Tools.WaitCursor waitCursor = new Zenrotix.Tools.WaitCursor(this))
                {
                    // on récupère le magasin
                    Photographe photoMagasin = _Service.GetPhotographerById(_Demandeur, _Assistant.PhotId);
                    if (photoMagasin == null)
                    {
                        // Stopping the wait cursor first keeps the busy cursor off the message
                        // box.
                        waitCursor.Stop();
                        MessageBox.Show(_Translator.GetTranslation("FrmCatalogueAssistantCodes.Message.InfoEchecChargementPhotographe"), _Translator.GetTranslation("FrmCatalogueAssistantCodes.Message.TitreEchecChargementPhotographe"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }

                    Adresse adresseMagasin = null;
                    // An id of 0 or less skips the lookup and is reported the same way as an
                    // address that was not found.
                    if (photoMagasin.AdresseMagasinId > 0)
                    {
                        adresseMagasin = _Service.GetAddress(_Demandeur, photoMagasin.AdresseMagasinId);
                    }
                    if (adresseMagasin == null)
                    {
                        waitCursor.Stop();
                        MessageBox.Show(_Translator.GetTranslation("FrmCatalogueAssistantCodes.Message.InfoEchecChargementAdresse"), _Translator.GetTranslation("FrmCatalogueAssistantCodes.Message.TitreEchecChargementAdresse"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }

                    // Dans le cas des assistants en packs,
                    // les informations sont affichées une fois dans les CR et participent à la recherche de la taille du CR
                    if (_Assistant.TypeTarif == Tarif.TypeTarif.EnPacks)
                    {
                        // on va récupérer le tirage de l'activation
                        try
                        {
                            // Builds the pack info line from the assistant's first print and its
                            // tariff with a minimum quantity of 1: the number of prints the
                            // assistant's packs buy, plus the print size. For example, 100 packs
                            // at a cost of 3 packs per print give 33 prints.
                            List<Tirage> tirages = new List<Tirage>(_Service.GetAssistantPrints(_Demandeur, _Assistant.Id));

                            Tirage tirage = null;
                            if (tirages != null && tirages.Count > 0)
                            {
                                tirage = tirages[0];
                                List<Tarif> tarifs = new List<Tarif>(_Service.GetPrintTarifs(_Demandeur, tirage.Id));

                                Tarif tarif = null;
                                foreach (Tarif t in tarifs)
                                {
                                    if (t.QuantiteMinimale == 1)
                                    {
                                        tarif = t;
                                        break;
                                    }
                                }
                                if (tarif != null)
                                {
                                    int nbQty = 0;
                                    if (tarif != null && tarif.CoutEnPacks > 0)
                                    {
                                        nbQty = (int)Math.Truncate((decimal)(_Assistant.Packs / tarif.CoutEnPacks));
                                    }

                                    string info = _Translator.GetTranslation("FrmAssistantCodesImpression.Message.InfoPacks");

                                    infoPack = string.Format(info, nbQty.ToString("0"), tirage.Largeur.ToString("0") + " x " + tirage.Longueur.ToString("0"));
                                }
                            }
                        }
                        catch (Exception exp)
                        {
                            if (LOGGER.IsErrorEnabled)
                            {
                                LOGGER.Error("ERRNO 7802", exp);
                            }
                        }
                    }

                    // on instancie la classe qui affiche le "ticket"
                    // dans laquelle on fixe toutes les informations nécessaires
                    Zenrotix.Tools.PrintAssistantCodesActivation print = new Zenrotix.Tools.PrintAssistantCodesActivation(_Translator, _Assistant.Libelle, adresseMagasin.Libelle, infoPack, adresseMagasin.CodePostal, adresseMagasin.Ville, adresseMagasin.Telephone, codes);
                    print.ImprimerInfoTirage = frmInformation.ImprimerInfoTirage;
                    print.ImprimerNomPhotographe = frmInformation.ImprimerNomMagasin;
                    print.ImprimerCPVillePhotographe = frmInformation.ImprimerCPVilleMagasin;
                    print.ImprimerTelephonePhotographe = frmInformation.ImprimerTelephoneMagasin;

                    // The target printer comes from the application settings.
                    print.PrinterName = Properties.Settings.Default.PRINTER;

                    // on lance l'impression du resultat
                    print.Imprimer();
                }
            }
            catch (Exception exp)
            {
                if (LOGGER.IsErrorEnabled)
                {
                    LOGGER.Error("ERRNO 7803", exp);
                }

                MessageBox.Show(_Translator.GetTranslation("FrmCatalogueAssistantCodes.Message.InfoEchecImpression"), _Translator.GetTranslation("FrmCatalogueAssistantCodes.Message.TitreEchecImpression"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

        }

        /// <summary>
        /// When the assistant has no code, the creation dialog opens as soon as the form is shown;
        /// this also happens after a failed load, which leaves the list empty. Any exception from
        /// that dialog is swallowed.
        /// </summary>
        private void FrmCatalogueAssistantCodes_Shown(object sender, EventArgs e)
        {
            try
            {
                // S'il n'y a aucun code, on arrive sur la fenêtre de création d'un code
                if (_AssistantCodes != null && _AssistantCodes.Count == 0)
                {
                    btnNouveau_Click(null, null);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Puts the window back to normal size unless another handler cancelled the close.
        /// </summary>
        private void FrmCatalogueAssistantCodes_FormClosing(object sender, FormClosingEventArgs e)
        {
            // on réinitialise la fenêtre pour la prochaine ouverture
            if (!e.Cancel)
            {
                WindowState = FormWindowState.Normal;
            }
        }
        #endregion Méthodes privées

        /// <summary>
        /// Disposes the designer's component container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout and event wiring. Column order matters to the code above: index 0 is the
        /// hidden modify column and index 1 the label column, and these are the two cells whose
        /// Tags hold the activation and the consumption. The filter combo is a drop-down list, so
        /// its Text is always one of its items, and the grid allows one full-row selection, which
        /// printing relies on.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmCatalogueAssistantCodes));
            this.dgvCodes = new DataGridView();
            this.colModifierCode = new DataGridViewImageColumn();
            this.colLibCode = new DataGridViewTextBoxColumn();
            this.colClefCode = new DataGridViewTextBoxColumn();
            this.colDateCreaCode = new DataGridViewTextBoxColumn();
            this.colDateUtilCode = new DataGridViewTextBoxColumn();
            this.colUtilCode = new DataGridViewTextBoxColumn();
            this.colSupprimerCode = new DataGridViewImageColumn();
            this.btnValider = new Button();
            this.btnNouveau = new Button();
            this.txtPacksAssistant = new TextBox();
            this.txtLibelleAssistant = new TextBox();
            this.lblLibelleAssistant = new Label();
            this.lblPacks = new Label();
            this.lblTypeTirages = new Label();
            this.txtTypeTiragesAssistant = new TextBox();
            this.gpbFiltreCodes = new GroupBox();
            this.txtNbCodesDisponibles = new TextBox();
            this.txtNbCodesAffiches = new TextBox();
            this.lblNbCodesDisponibles = new Label();
            this.lblNbCodesAffiches = new Label();
            this.cboFiltreLibCode = new ComboBox();
            this.lblFiltreLibCode = new Label();
            this.gpbAssistant = new GroupBox();
            this.btnImprimer = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCodes)).BeginInit();
            this.gpbFiltreCodes.SuspendLayout();
            this.gpbAssistant.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvCodes
            // 
            this.dgvCodes.AllowUserToAddRows = false;
            this.dgvCodes.AllowUserToDeleteRows = false;
            this.dgvCodes.AllowUserToResizeRows = false;
            this.dgvCodes.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = SystemColors.Control;
            dataGridViewCellStyle1.Font = new Font("Trebuchet MS", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            this.dgvCodes.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvCodes.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvCodes.Columns.AddRange(new DataGridViewColumn[] {
            this.colModifierCode,
            this.colLibCode,
            this.colClefCode,
            this.colDateCreaCode,
            this.colDateUtilCode,
            this.colUtilCode,
            this.colSupprimerCode});
            this.dgvCodes.Location = new Point(12, 192);
            this.dgvCodes.Margin = new Padding(3, 4, 3, 4);
            this.dgvCodes.MultiSelect = false;
            this.dgvCodes.Name = "dgvCodes";
            this.dgvCodes.ReadOnly = true;
            this.dgvCodes.RowHeadersVisible = false;
            this.dgvCodes.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
            this.dgvCodes.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvCodes.Size = new Size(772, 370);
            this.dgvCodes.TabIndex = 0;
            this.dgvCodes.CellClick += new DataGridViewCellEventHandler(this.dgvCodes_CellClick);
            this.dgvCodes.CellDoubleClick += new DataGridViewCellEventHandler(this.dgvCodes_CellDoubleClick);
            this.dgvCodes.CellMouseDown += new DataGridViewCellMouseEventHandler(this.dgvCodes_CellMouseDown);
            this.dgvCodes.CellMouseEnter += new DataGridViewCellEventHandler(this.dgvCodes_CellMouseEnter);
            this.dgvCodes.CellMouseLeave += new DataGridViewCellEventHandler(this.dgvCodes_CellMouseLeave);
            this.dgvCodes.CellMouseUp += new DataGridViewCellMouseEventHandler(this.dgvCodes_CellMouseUp);
            this.dgvCodes.SortCompare += new DataGridViewSortCompareEventHandler(this.dgvCodes_SortCompare);
            // 
            // colModifierCode
            // 
            this.colModifierCode.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colModifierCode.HeaderText = "";
            this.colModifierCode.Image = global::NorroVel.Properties.ResourcesGraphiques.IconVide;
            this.colModifierCode.ImageLayout = DataGridViewImageCellLayout.Zoom;
            this.colModifierCode.MinimumWidth = 2;
            this.colModifierCode.Name = "colModifierCode";
            this.colModifierCode.ReadOnly = true;
            this.colModifierCode.Resizable = DataGridViewTriState.False;
            this.colModifierCode.Visible = false;
            // 
            // colLibCode
            // 
            this.colLibCode.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            this.colLibCode.DefaultCellStyle = dataGridViewCellStyle2;
            this.colLibCode.FillWeight = 6F;
            this.colLibCode.HeaderText = "#Libellé";
            this.colLibCode.MaxInputLength = 20;
            this.colLibCode.MinimumWidth = 75;
            this.colLibCode.Name = "colLibCode";
            this.colLibCode.ReadOnly = true;
            this.colLibCode.Width = 78;
            // 
            // colClefCode
            // 
            this.colClefCode.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            this.colClefCode.DefaultCellStyle = dataGridViewCellStyle3;
            this.colClefCode.FillWeight = 15F;
            this.colClefCode.HeaderText = "#Clef";
            this.colClefCode.MaxInputLength = 16;
            this.colClefCode.MinimumWidth = 75;
            this.colClefCode.Name = "colClefCode";
            this.colClefCode.ReadOnly = true;
            this.colClefCode.Width = 75;
            // 
            // colDateCreaCode
            // 
            this.colDateCreaCode.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleLeft;
            this.colDateCreaCode.DefaultCellStyle = dataGridViewCellStyle4;
            this.colDateCreaCode.FillWeight = 15F;
            this.colDateCreaCode.HeaderText = "#Date création";
            this.colDateCreaCode.MaxInputLength = 10;
            this.colDateCreaCode.MinimumWidth = 50;
            this.colDateCreaCode.Name = "colDateCreaCode";
            this.colDateCreaCode.ReadOnly = true;
            this.colDateCreaCode.Width = 119;
            // 
            // colDateUtilCode
            // 
            this.colDateUtilCode.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle5.Alignment = DataGridViewContentAlignment.MiddleLeft;
            this.colDateUtilCode.DefaultCellStyle = dataGridViewCellStyle5;
            this.colDateUtilCode.FillWeight = 28F;
            this.colDateUtilCode.HeaderText = "#Date utilisation";
            this.colDateUtilCode.MaxInputLength = 10;
            this.colDateUtilCode.MinimumWidth = 50;
            this.colDateUtilCode.Name = "colDateUtilCode";
            this.colDateUtilCode.ReadOnly = true;
            this.colDateUtilCode.Width = 130;
            // 
            // colUtilCode
            // 
            this.colUtilCode.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle6.Alignment = DataGridViewContentAlignment.MiddleLeft;
            this.colUtilCode.DefaultCellStyle = dataGridViewCellStyle6;
            this.colUtilCode.FillWeight = 32F;
            this.colUtilCode.HeaderText = "#Consommateur";
            this.colUtilCode.MaxInputLength = 100;
            this.colUtilCode.MinimumWidth = 75;
            this.colUtilCode.Name = "colUtilCode";
            this.colUtilCode.ReadOnly = true;
            // 
            // colSupprimerCode
            // 
            this.colSupprimerCode.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colSupprimerCode.HeaderText = "";
            this.colSupprimerCode.Image = global::NorroVel.Properties.ResourcesGraphiques.IconVide;
            this.colSupprimerCode.ImageLayout = DataGridViewImageCellLayout.Zoom;
            this.colSupprimerCode.MinimumWidth = 2;
            this.colSupprimerCode.Name = "colSupprimerCode";
            this.colSupprimerCode.ReadOnly = true;
            this.colSupprimerCode.Resizable = DataGridViewTriState.False;
            this.colSupprimerCode.Width = 3;
            // 
            // btnValider
            // 
            this.btnValider.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnValider.Font = new Font("Trebuchet MS", 8.25F);
            this.btnValider.Location = new Point(697, 570);
            this.btnValider.Margin = new Padding(3, 4, 3, 4);
            this.btnValider.Name = "btnValider";
            this.btnValider.Size = new Size(87, 23);
            this.btnValider.TabIndex = 3;
            this.btnValider.Text = "#Terminer";
            this.btnValider.UseVisualStyleBackColor = true;
            this.btnValider.Click += new EventHandler(this.btnValider_Click);
            // 
            // btnNouveau
            // 
            this.btnNouveau.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnNouveau.Font = new Font("Trebuchet MS", 8.25F);
            this.btnNouveau.ImeMode = ImeMode.NoControl;
            this.btnNouveau.Location = new Point(12, 570);
            this.btnNouveau.Margin = new Padding(3, 4, 3, 4);
            this.btnNouveau.Name = "btnNouveau";
            this.btnNouveau.Size = new Size(87, 23);
            this.btnNouveau.TabIndex = 1;
            this.btnNouveau.Text = "#Nouveau";
            this.btnNouveau.UseVisualStyleBackColor = true;
            this.btnNouveau.Click += new EventHandler(this.btnNouveau_Click);
            // 
            // txtPacksAssistant
            // 
            this.txtPacksAssistant.Location = new Point(665, 16);
            this.txtPacksAssistant.Margin = new Padding(3, 4, 3, 4);
            this.txtPacksAssistant.MaxLength = 5;
            this.txtPacksAssistant.Name = "txtPacksAssistant";
            this.txtPacksAssistant.ReadOnly = true;
            this.txtPacksAssistant.Size = new Size(67, 23);
            this.txtPacksAssistant.TabIndex = 61;
            this.txtPacksAssistant.Text = "100";
            this.txtPacksAssistant.TextAlign = HorizontalAlignment.Right;
            // 
            // txtLibelleAssistant
            // 
            this.txtLibelleAssistant.Location = new Point(183, 50);
            this.txtLibelleAssistant.Margin = new Padding(3, 4, 3, 4);
            this.txtLibelleAssistant.MaxLength = 200;
            this.txtLibelleAssistant.Name = "txtLibelleAssistant";
            this.txtLibelleAssistant.ReadOnly = true;
            this.txtLibelleAssistant.Size = new Size(263, 23);
            this.txtLibelleAssistant.TabIndex = 63;
            this.txtLibelleAssistant.Text = "Assistant en packs - 10x15 / 20x30";
            // 
            // lblLibelleAssistant
            // 
            this.lblLibelleAssistant.AutoSize = true;
            this.lblLibelleAssistant.Font = new Font("Trebuchet MS", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblLibelleAssistant.ImeMode = ImeMode.NoControl;
            this.lblLibelleAssistant.Location = new Point(21, 53);
            this.lblLibelleAssistant.Name = "lblLibelleAssistant";
            this.lblLibelleAssistant.Size = new Size(81, 18);
            this.lblLibelleAssistant.TabIndex = 62;
            this.lblLibelleAssistant.Text = "#Description";
            // 
            // lblPacks
            // 
            this.lblPacks.AutoSize = true;
            this.lblPacks.Font = new Font("Trebuchet MS", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblPacks.ImeMode = ImeMode.NoControl;
            this.lblPacks.Location = new Point(452, 19);
            this.lblPacks.Name = "lblPacks";
            this.lblPacks.Size = new Size(48, 18);
            this.lblPacks.TabIndex = 60;
            this.lblPacks.Text = "#Packs";
            // 
            // lblTypeTirages
            // 
            this.lblTypeTirages.AutoSize = true;
            this.lblTypeTirages.Font = new Font("Trebuchet MS", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblTypeTirages.ImeMode = ImeMode.NoControl;
            this.lblTypeTirages.Location = new Point(21, 19);
            this.lblTypeTirages.Name = "lblTypeTirages";
            this.lblTypeTirages.Size = new Size(112, 18);
            this.lblTypeTirages.TabIndex = 64;
            this.lblTypeTirages.Text = "#Type des tirages";
            // 
            // txtTypeTiragesAssistant
            // 
            this.txtTypeTiragesAssistant.Location = new Point(183, 16);
            this.txtTypeTiragesAssistant.Margin = new Padding(3, 4, 3, 4);
            this.txtTypeTiragesAssistant.MaxLength = 200;
            this.txtTypeTiragesAssistant.Name = "txtTypeTiragesAssistant";
            this.txtTypeTiragesAssistant.ReadOnly = true;
            this.txtTypeTiragesAssistant.Size = new Size(263, 23);
            this.txtTypeTiragesAssistant.TabIndex = 65;
            this.txtTypeTiragesAssistant.Text = "Packs";
            // 
            // gpbFiltreCodes
            // 
            this.gpbFiltreCodes.BackColor = Color.Transparent;
            this.gpbFiltreCodes.Controls.Add(this.txtNbCodesDisponibles);
            this.gpbFiltreCodes.Controls.Add(this.txtNbCodesAffiches);
            this.gpbFiltreCodes.Controls.Add(this.lblNbCodesDisponibles);
            this.gpbFiltreCodes.Controls.Add(this.lblNbCodesAffiches);
            this.gpbFiltreCodes.Controls.Add(this.cboFiltreLibCode);
            this.gpbFiltreCodes.Controls.Add(this.lblFiltreLibCode);
            this.gpbFiltreCodes.ForeColor = SystemColors.ControlText;
            this.gpbFiltreCodes.Location = new Point(12, 98);
            this.gpbFiltreCodes.Name = "gpbFiltreCodes";
            this.gpbFiltreCodes.Size = new Size(772, 87);
            this.gpbFiltreCodes.TabIndex = 66;
            this.gpbFiltreCodes.TabStop = false;
            this.gpbFiltreCodes.Text = "#Filtre";
            // 
            // txtNbCodesDisponibles
            // 
            this.txtNbCodesDisponibles.Location = new Point(665, 49);
            this.txtNbCodesDisponibles.Margin = new Padding(3, 4, 3, 4);
            this.txtNbCodesDisponibles.MaxLength = 5;
            this.txtNbCodesDisponibles.Name = "txtNbCodesDisponibles";
            this.txtNbCodesDisponibles.ReadOnly = true;
            this.txtNbCodesDisponibles.Size = new Size(67, 23);
            this.txtNbCodesDisponibles.TabIndex = 63;
            this.txtNbCodesDisponibles.Text = "0";
            this.txtNbCodesDisponibles.TextAlign = HorizontalAlignment.Right;
            // 
            // txtNbCodesAffiches
            // 
            this.txtNbCodesAffiches.Location = new Point(665, 18);
            this.txtNbCodesAffiches.Margin = new Padding(3, 4, 3, 4);
            this.txtNbCodesAffiches.MaxLength = 5;
            this.txtNbCodesAffiches.Name = "txtNbCodesAffiches";
            this.txtNbCodesAffiches.ReadOnly = true;
            this.txtNbCodesAffiches.Size = new Size(67, 23);
            this.txtNbCodesAffiches.TabIndex = 62;
            this.txtNbCodesAffiches.Text = "0";
            this.txtNbCodesAffiches.TextAlign = HorizontalAlignment.Right;
            // 
            // lblNbCodesDisponibles
            // 
            this.lblNbCodesDisponibles.AutoSize = true;
            this.lblNbCodesDisponibles.Font = new Font("Trebuchet MS", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblNbCodesDisponibles.Location = new Point(452, 54);
            this.lblNbCodesDisponibles.Name = "lblNbCodesDisponibles";
            this.lblNbCodesDisponibles.Size = new Size(139, 18);
            this.lblNbCodesDisponibles.TabIndex = 8;
            this.lblNbCodesDisponibles.Text = "#Code(s) disponible(s)";
            // 
            // lblNbCodesAffiches
            // 
            this.lblNbCodesAffiches.AutoSize = true;
            this.lblNbCodesAffiches.Font = new Font("Trebuchet MS", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblNbCodesAffiches.Location = new Point(452, 23);
            this.lblNbCodesAffiches.Name = "lblNbCodesAffiches";
            this.lblNbCodesAffiches.Size = new Size(121, 18);
            this.lblNbCodesAffiches.TabIndex = 7;
            this.lblNbCodesAffiches.Text = "#Code(s) affiché(s)";
            // 
            // cboFiltreLibCode
            // 
            this.cboFiltreLibCode.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboFiltreLibCode.FormattingEnabled = true;
            this.cboFiltreLibCode.Location = new Point(183, 22);
            this.cboFiltreLibCode.Name = "cboFiltreLibCode";
            this.cboFiltreLibCode.Size = new Size(190, 26);
            this.cboFiltreLibCode.TabIndex = 6;
            this.cboFiltreLibCode.SelectedIndexChanged += new EventHandler(this.cboFiltreLibCode_SelectedIndexChanged);
            // 
            // lblFiltreLibCode
            // 
            this.lblFiltreLibCode.AutoSize = true;
            this.lblFiltreLibCode.Font = new Font("Trebuchet MS", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblFiltreLibCode.Location = new Point(22, 25);
            this.lblFiltreLibCode.Name = "lblFiltreLibCode";
            this.lblFiltreLibCode.Size = new Size(53, 18);
            this.lblFiltreLibCode.TabIndex = 4;
            this.lblFiltreLibCode.Text = "#Libellé";
            // 
            // gpbAssistant
            // 
            this.gpbAssistant.BackColor = Color.Transparent;
            this.gpbAssistant.Controls.Add(this.lblTypeTirages);
            this.gpbAssistant.Controls.Add(this.lblPacks);
            this.gpbAssistant.Controls.Add(this.txtTypeTiragesAssistant);
            this.gpbAssistant.Controls.Add(this.lblLibelleAssistant);
            this.gpbAssistant.Controls.Add(this.txtLibelleAssistant);
            this.gpbAssistant.Controls.Add(this.txtPacksAssistant);
            this.gpbAssistant.ForeColor = SystemColors.ControlText;
            this.gpbAssistant.Location = new Point(12, 12);
            this.gpbAssistant.Name = "gpbAssistant";
            this.gpbAssistant.Size = new Size(772, 80);
            this.gpbAssistant.TabIndex = 67;
            this.gpbAssistant.TabStop = false;
            this.gpbAssistant.Text = "#Assistant";
            // 
            // btnImprimer
            // 
            this.btnImprimer.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnImprimer.Font = new Font("Trebuchet MS", 8.25F);
            this.btnImprimer.ImeMode = ImeMode.NoControl;
            this.btnImprimer.Location = new Point(105, 570);
            this.btnImprimer.Margin = new Padding(3, 4, 3, 4);
            this.btnImprimer.Name = "btnImprimer";
            this.btnImprimer.Size = new Size(87, 23);
            this.btnImprimer.TabIndex = 70;
            this.btnImprimer.Text = "#Imprimer";
            this.btnImprimer.UseVisualStyleBackColor = true;
            this.btnImprimer.Click += new EventHandler(this.btnImprimer_Click);
            // 
            // FrmCatalogueAssistantCodes
            // 
            this.AutoScaleDimensions = new SizeF(7F, 18F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(157)))), ((int)(((byte)(183)))));
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new Size(796, 606);
            this.Controls.Add(this.btnImprimer);
            this.Controls.Add(this.gpbAssistant);
            this.Controls.Add(this.gpbFiltreCodes);
            this.Controls.Add(this.btnValider);
            this.Controls.Add(this.btnNouveau);
            this.Controls.Add(this.dgvCodes);
            this.Font = new Font("Trebuchet MS", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new Padding(3, 4, 3, 4);
            this.MinimumSize = new Size(638, 288);
            this.Name = "FrmCatalogueAssistantCodes";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "#Catalogue des codes d'activation";
            this.FormClosing += new FormClosingEventHandler(this.FrmCatalogueAssistantCodes_FormClosing);
            this.Shown += new EventHandler(this.FrmCatalogueAssistantCodes_Shown);
            this.KeyPress += new KeyPressEventHandler(this.FrmCatalogueAssistantsCode_KeyPress);
            this.KeyUp += new KeyEventHandler(this.FrmCatalogueAssistantsCode_KeyUp);
            ((System.ComponentModel.ISupportInitialize)(this.dgvCodes)).EndInit();
            this.gpbFiltreCodes.ResumeLayout(false);
            this.gpbFiltreCodes.PerformLayout();
            this.gpbAssistant.ResumeLayout(false);
            this.gpbAssistant.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
