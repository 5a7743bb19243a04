/*
 * Drives the sixth wizard step, where the extra-page tariffs of an album are set for three payment
 * modes: a pack count, an in-store price list and a card price list. Every value is read from and
 * written straight to the wizard's shared AlbumWizardData, so other steps and the wizard see each
 * change at once. Checkbox, text box and grid events each update their part of that data, redraw
 * the matching grid from the data's list, and recompute four validity flags. Together those flags
 * decide whether Next is enabled and whether the copy button is shown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.Tools;

namespace NorroVel
{
    public partial class UcAlbumWizardStep6 : UserControl
    {
        /// <summary>
        /// Owning wizard, used for step navigation and to get the step number and step count for
        /// the title.
        /// </summary>
        private FrmAlbumWizard _WizardParent;
        private Translator _Translator;
        /// <summary>
        /// Shared album data taken from the wizard; all tariff lists and the pack value below are
        /// read from and written to this object.
        /// </summary>
        private FrmAlbumWizard.AlbumWizardData _AlbumData;
        /// <summary>
        /// Icons for the add, edit and delete cells, each with a pressed variant that is swapped in
        /// while the mouse is over or down on a cell.
        /// </summary>
        private Image _ImgAjouterTarif;
        private Image _ImgAjouterTarifDown;
        private Image _ImgModifierTarif;
        private Image _ImgModifierTarifDown;
        private Image _ImgSupprimerTarif;
        private Image _ImgSupprimerTarifDown;
        /// <summary>
        /// True when at least one of the three payment checkboxes is ticked; Next stays disabled if
        /// none is.
        /// </summary>
        private bool _ChkCasesTarif;
        /// <summary>
        /// Pack input flag. It is true when packs are unchecked, or when the box holds an integer
        /// of zero or more.
        /// </summary>
        private bool _ChkPacks;
        private bool _ChkTarifsMagasin;
        private bool _ChkTarifsCB;

        /// <summary>
        /// Constructeur
        /// </summary>
        public UcAlbumWizardStep6(FrmAlbumWizard wizardParent, Translator translator)
        {
            // Controls must exist before the fields below are read or the translator walks this
            // control.
            InitializeComponent();
            _WizardParent = wizardParent;
            _Translator = translator;
            _AlbumData = wizardParent.AlbumData;
            _Translator.Translation(this);
            // Images are loaded before InitListes because RemplirGrilleTarif puts them into grid
            // cells; in the other order the icon cells would hold null.
            InitRessourcesImages();
            // Fills the screen from the album data and sets every validity flag from it.
            InitListes();
        }


        #region Réappropriation des données


        /// <summary>
        /// Initialisation des ressources images
        /// </summary>
        private void InitRessourcesImages()
        {
            // Icons come from the translator by key rather than from project resources, so a
            // missing key only affects that one icon.
            _ImgAjouterTarif = _Translator.GetDataImage("IconAdd");
            _ImgAjouterTarifDown = _Translator.GetDataImage("IconAddDown");
            _ImgModifierTarif = _Translator.GetDataImage("IconEdit");
            _ImgModifierTarifDown = _Translator.GetDataImage("IconEditDown");
            _ImgSupprimerTarif = _Translator.GetDataImage("IconDelete");
            _ImgSupprimerTarifDown = _Translator.GetDataImage("IconDeleteDown");
        }


        /// <summary>
        /// Initialisation des listes
        /// </summary>
        private void InitListes()
        {
            // The checkbox is ticked when the album's Packs value is zero or more, since -1 is
            // used below for "not used".
            chkPaiementPacks.Checked = (_AlbumData.Packs >= 0);
            // A negative value shows as an empty box instead of -1.
            txtPacks.Text = _AlbumData.PacksPageSupplementaire >= 0 ? _AlbumData.PacksPageSupplementaire.ToString() : "";
            chkPaiementMagasin.Checked = (_AlbumData.TarifsMagasin != null) && (_AlbumData.TarifsMagasin.Count > 0);
            RemplirGrilleTarif(_AlbumData.TarifsMagasinPageSupplementaire, dgvTarifMagasin);
            chkPaiementCB.Checked = (_AlbumData.TarifsCB != null) && (_AlbumData.TarifsCB.Count > 0);
            RemplirGrilleTarif(_AlbumData.TarifsCBPageSupplementaire, dgvTarifCB);
            // Checked only raises CheckedChanged when its value changes, so the handlers are
            // called directly so every flag is set even when a box keeps its default state. The
            // order matters: the magasin handler builds its Next state from _ChkTarifsCB before
            // the CB handler has set it.
            chkPaiementPacks_CheckedChanged(null, null);
            chkPaiementMagasin_CheckedChanged(null, null);
            chkPaiementCB_CheckedChanged(null, null);
            // Final recompute once all four flags are set, which corrects any Next state worked
            // out mid-sequence by the handlers above.
            btnSuivant.Enabled = NextStepEnabled();
        }


        /// <summary>
        /// Vérifie si l'étape suivante peut être active
        /// </summary>
        private bool NextStepEnabled()
        {
            // Same four-flag test the event handlers inline; keep the two in step if a condition
            // is added.
            return _ChkCasesTarif && _ChkPacks && _ChkTarifsMagasin && _ChkTarifsCB;
        }


        /// <summary>
        /// Vérifie la cohérence des tarification magasin
        /// </summary>
        private bool CheckTarificationMagasinCorrecte()
        {
            // An unticked mode counts as valid, so an unused price list never blocks Next.
            if (!chkPaiementMagasin.Checked) { return true; }
            return _AlbumData.EstTarificationMagasinPageSupplementaireCorrecte();
        }


        /// <summary>
        /// Vérifie la cohérence des tarification CB
        /// </summary>
        private bool CheckTarificationCBCorrecte()
        {
            if (!chkPaiementCB.Checked) { return true; }
            return _AlbumData.EstTarificationCBPageSupplementaireCorrecte();
        }


        /// <summary>
        /// Vérifie si une copie des tarifs magasin est possible
        /// </summary>
        private bool CheckCopieTarifsPossible()
        {
            // Copying store prices onto card prices is offered only when both modes are ticked,
            // online payment is available for the album, and the store list itself passes its
            // check.
            return (chkPaiementMagasin.Checked && chkPaiementCB.Checked && _AlbumData.EstPaiementEnLigneDisponible && _ChkTarifsMagasin);
        }


        /// <summary>
        /// Remplit la grille de tarifs
        /// </summary>
        private void RemplirGrilleTarif(List<PrixAlbum> tarifs, DataGridView dgvTarifs)
        {
            // Rebuilds the grid from scratch, so any earlier row colouring or pressed icon is
            // lost. A null list leaves an empty grid without even the add row.
            dgvTarifs.Rows.Clear();
            if (tarifs == null) { return; }
            DataGridViewRow row = null;
            // Start value for the price comparison below; each row is compared with the cost of
            // the row just before it.
            double MaxCost = 9999;
            foreach (PrixAlbum itemPrix in tarifs)
            {
                row = new DataGridViewRow();
                row.CreateCells(dgvTarifs);
                // The PrixAlbum is kept in the Tag of column 0; the click, copy and mouse handlers
                // read it back from there, and the add row has no Tag.
                row.Cells[0].Tag = itemPrix;  // Stockage du tarif dans la cellule
                // The magasin column indices are used for both grids because both grids have the
                // same four columns in the same order.
                row.Cells[colModifierTarifMagasin.Index].Value = _ImgModifierTarif;
                row.Cells[colPlageTarifMagasin.Index].Value = itemPrix.QuantiteMinimale.ToString() + " - " + itemPrix.QuantiteMaximale.ToString();
                row.Cells[colMontantTarifMagasin.Index].Value = itemPrix.Cout.ToString("N");
                row.Cells[colSupprimerTarifMagasin.Index].Value = _ImgSupprimerTarif;
                // Rows whose cost is higher than the row above are shown in salmon. For example,
                // costs 2.00, 1.50 and 1.80 give a salmon third row, since 1.80 > 1.50.
                if (itemPrix.Cout > MaxCost) { row.DefaultCellStyle.BackColor = Color.Salmon; }
                MaxCost = itemPrix.Cout;
                dgvTarifs.Rows.Add(row);
            }
            // Rajout de la ligne "Ajouter un nouveau tarif"
            row = new DataGridViewRow();
            // The last row is always the add row. Its edit cell shows the add icon and its delete
            // cell is empty, and the click handlers find it as Rows.Count - 1.
            row.CreateCells(dgvTarifs);
            row.Cells[colModifierTarifMagasin.Index].Value = _ImgAjouterTarif;
            row.Cells[colPlageTarifMagasin.Index].Value = _Translator.GetTranslation("UcAlbumWizardStep6.Message.CelluleAjouterTarif");
            row.Cells[colPlageTarifMagasin.Index].Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
            row.Cells[colSupprimerTarifMagasin.Index].Value = null;
            dgvTarifs.Rows.Add(row);
        }


        /// <summary>
        /// Remet à jour l'écran
        /// </summary>
        public void RefreshScreen()
        {
            // Rebuilds everything from the current album data, as InitListes does at construction.
            InitListes();
        }
        #endregion


        #region Evénements du USERCONTROL


        /// <summary>
        /// Initialisation du USERCONTROL
        /// </summary>
        private void UcAlbumWizardStep6_Load(object sender, EventArgs e)
        {
            // Appliquer les traductions
            lblTitle.Text = String.Format(_Translator.GetTranslation("UcAlbumWizardStep6.lblTitle.Text"), _WizardParent.CurrentStep(this), _WizardParent.StepCount);
        }


        /// <summary>
        /// Capture de l'évènement CheckedChanged du checkbox chkPaiementMagasin
        /// </summary>
        private void chkPaiementMagasin_CheckedChanged(object sender, EventArgs e)
        {
            pnlPaiementMagasin.Enabled = chkPaiementMagasin.Checked;
            // Each checkbox handler recomputes this flag from all three boxes, because any one of
            // them can change the result.
            _ChkCasesTarif = (chkPaiementPacks.Checked || chkPaiementCB.Checked || chkPaiementMagasin.Checked);
            _ChkTarifsMagasin = CheckTarificationMagasinCorrecte();
            btnSuivant.Enabled = _ChkCasesTarif && _ChkTarifsCB && _ChkTarifsMagasin && _ChkPacks;
            btnDupliquer.Visible = CheckCopieTarifsPossible();
            // Unticking removes every magasin extra-page tariff from the album data one at a time
            // through SupprimerTarifMagasin. Ticking the box again does not bring them back.
            if (!chkPaiementMagasin.Checked)
            {   // Suppression de tous les tarifs
                while (_AlbumData.TarifsMagasinPageSupplementaire.Count > 0)
                {
                    _AlbumData.SupprimerTarifMagasin(_AlbumData.TarifsMagasinPageSupplementaire[0]);
                }
            }
            // The grid is redrawn even when nothing was removed, which also restores the add row.
            RemplirGrilleTarif(_AlbumData.TarifsMagasinPageSupplementaire, dgvTarifMagasin);
        }


        /// <summary>
        /// Capture de l'évènement CheckedChanged du checkbox chkPaiementPacks
        /// </summary>
        private void chkPaiementPacks_CheckedChanged(object sender, EventArgs e)
        {
            txtPacks.Enabled = chkPaiementPacks.Checked;
            _ChkCasesTarif = (chkPaiementPacks.Checked || chkPaiementCB.Checked || chkPaiementMagasin.Checked);
            // The pack handler, unlike the two grid handlers, does not refresh the copy button, as
            // pack state has no effect on it.
            if (!chkPaiementPacks.Checked)
            {   // Non utilisable, donc on renvoi une donnée "Valide"
                _AlbumData.PacksPageSupplementaire = -1;
                _ChkPacks = true;
            }
            else
            {
                // When ticked, the current text is checked here because the box may already hold
                // text from before it was enabled. For example, "12" sets 12 and makes the flag
                // true, while "", "abc" or "-3" make it false and leave the stored value
                // unchanged.
                int value = -1;
                if (int.TryParse(txtPacks.Text, out value) && (value >= 0))
                {
                    _ChkPacks = true;
                    _AlbumData.PacksPageSupplementaire = value;
                }
                else
                {
                    _ChkPacks = false;
                }
            }
            btnSuivant.Enabled = _ChkCasesTarif && _ChkTarifsCB && _ChkTarifsMagasin && _ChkPacks;
        }


        /// <summary>
        /// Capture de l'évènement CheckedChanged du checkbox chkPaiementCB
        /// </summary>
        private void chkPaiementCB_CheckedChanged(object sender, EventArgs e)
        {
            pnlPaiementCB.Enabled = chkPaiementCB.Checked;
            _ChkCasesTarif = (chkPaiementPacks.Checked || chkPaiementCB.Checked || chkPaiementMagasin.Checked);
            _ChkTarifsCB = CheckTarificationCBCorrecte();
            btnSuivant.Enabled = _ChkCasesTarif && _ChkTarifsCB && _ChkTarifsMagasin && _ChkPacks;
            btnDupliquer.Visible = CheckCopieTarifsPossible();
            // Unlike the magasin handler, this one checks the CB list for null before emptying it.
            if (!chkPaiementCB.Checked && _AlbumData.TarifsCBPageSupplementaire != null)
            {   // Suppression de tous les tarifs
                while (_AlbumData.TarifsCBPageSupplementaire.Count > 0)
                {
                    _AlbumData.SupprimerTarifCB(_AlbumData.TarifsCBPageSupplementaire[0]);
                }
            }
            RemplirGrilleTarif(_AlbumData.TarifsCBPageSupplementaire, dgvTarifCB);
        }


        /// <summary>
        /// Capture de l'évènement Click du label lblPaiementPacks
        /// </summary>
        private void lblPaiementPacks_Click(object sender, EventArgs e)
        {
            // The label works as a click target for its checkbox, but only while the checkbox is
            // enabled; the designer starts all three disabled.
            if (chkPaiementPacks.Enabled)
            {
                chkPaiementPacks.Checked = !chkPaiementPacks.Checked;
            }
        }


        /// <summary>
        /// Capture de l'évènement Click du label lblPaiementMagasin
        /// </summary>
        private void lblPaiementMagasin_Click(object sender, EventArgs e)
        {
            if (chkPaiementMagasin.Enabled)
            {
                chkPaiementMagasin.Checked = !chkPaiementMagasin.Checked;
            }
        }


        /// <summary>
        /// Capture de l'évènement Click du label lblPaiementCB
        /// </summary>
        private void lblPaiementCB_Click(object sender, EventArgs e)
        {
            if (chkPaiementCB.Enabled)
            {
                chkPaiementCB.Checked = !chkPaiementCB.Checked;
            }
        }


        /// <summary>
        /// Capture l'évènement Click du bouton btnPrecedent
        /// </summary>
        private void btnPrecedent_Click(object sender, EventArgs e)
        {
            // The step number is passed as the literal 6, not taken from CurrentStep as the title
            // is.
            _WizardParent.Previous(6);
        }


        /// <summary>
        /// Capture l'évènement Click du bouton btnSuivant
        /// </summary>
        private void btnSuivant_Click(object sender, EventArgs e)
        {
            _WizardParent.Next(6);
        }


        /// <summary>
        /// Capture l'évènement TextChanged de la zone de texte des packs
        /// </summary>
        private void txtPacks_TextChanged(object sender, EventArgs e)
        {
            int value = 0;
            // The flag starts false, so any text that fails to parse, or is negative, disables
            // Next. MaxLength 4 in the designer limits values to at most 9999.
            _ChkPacks = false;
            if (int.TryParse(txtPacks.Text, out value) && (value >= 0))
            {
                _AlbumData.PacksPageSupplementaire = value;
                _ChkPacks = true;
            }
            btnSuivant.Enabled = _ChkCasesTarif && _ChkTarifsCB && _ChkTarifsMagasin && _ChkPacks;
        }


        /// <summary>
        /// Clique dans une grille
        /// </summary>
        private void dgvTarif_CellClick(DataGridView dgv, bool tarifMagasin, int RowIndex, int ColumnIndex)
        {
            // Negative row indices are header clicks and are ignored.
            if (RowIndex < 0) { return; }

            // Modification tarif
            if (ColumnIndex == (tarifMagasin ? colModifierTarifMagasin.Index : colModifierTarifCB.Index))
            {
                // Changement ou ajout de tarif
                if (RowIndex == dgv.Rows.Count - 1)
                { // Nouveau tarif
                    Tarif newTarif = new Tarif();
                    int minQuantity = 1;
                    int maxQuantity = 9999;
                    double cout = 0;
                    // More than one row means at least one real tariff sits above the add row, so
                    // a start value is taken from the last one.
                    if (dgv.Rows.Count > 1)
                    {  // Il faut proposer une suggestion
                        PrixAlbum lastTarif = (PrixAlbum)dgv[0, RowIndex - 1].Tag;
                        // For example, if the last tariff covers 1 to 10 at 0.50, the proposal is
                        // 11 to 9999 at 0.50. If the last one already reaches 9999, say 20 to
                        // 9999, the same range is proposed again.
                        if (lastTarif.QuantiteMaximale < 9999)
                        {  // Le dernier tarif n'est pas "de grande quantité"
                            minQuantity = lastTarif.QuantiteMaximale + 1;
                            maxQuantity = 9999;
                        }
                        else
                        {  // Le derreir tarif est de "grande quantité"
                            minQuantity = lastTarif.QuantiteMinimale;
                            maxQuantity = lastTarif.QuantiteMaximale;
                        }
                        cout = lastTarif.Cout;
                    }
                    newTarif.QuantiteMinimale = minQuantity;
                    newTarif.QuantiteMaximale = maxQuantity;
                    newTarif.CoutEnPrix = cout;
                    newTarif.TypeDeTarif = tarifMagasin ? Tarif.TypeTarif.PageSupplementaireTarifMagasin : Tarif.TypeTarif.PageSupplementaireTarifCB;
                    // The dialog gets newTarif and its fields are read back after OK, so whatever
                    // values the dialog leaves in that object become the new price.
                    // MinMaxVerrouille is set on both the add and edit dialogs.
                    FrmTarif frmtarif = new FrmTarif(_Translator, newTarif) { MinMaxVerrouille = true };
                    if (frmtarif.ShowDialog(Parent) == DialogResult.OK)
                    {
                        PrixAlbum prix = new PrixAlbum();
                        // A new PrixAlbum is built from the dialog result and added through
                        // AjouterTarifMagasin or AjouterTarifCB, rather than storing the Tarif
                        // itself.
                        prix.PrixId = -1;
                        prix.TypeDeTarif = newTarif.TypeDeTarif;
                        prix.Cout = newTarif.CoutEnPrix;
                        prix.QuantiteMinimale = newTarif.QuantiteMinimale;
                        prix.QuantiteMaximale = newTarif.QuantiteMaximale;
                        prix.EstTarifPageSupplementaire = true;
                        if (tarifMagasin)
                        {
                            _AlbumData.AjouterTarifMagasin(prix);
                            RemplirGrilleTarif(_AlbumData.TarifsMagasinPageSupplementaire, dgv);
                        }
                        else
                        {
                            _AlbumData.AjouterTarifCB(prix);
                            RemplirGrilleTarif(_AlbumData.TarifsCBPageSupplementaire, dgv);
                        }
                    }
                }
                else
                { // Modification d'un tarif existant
                    // Editing changes the PrixAlbum held in the row Tag in place, then passes that
                    // same object to ModifierTarifMagasin or ModifierTarifCB. On Cancel nothing is
                    // changed.
                    PrixAlbum PrixData = (PrixAlbum)dgv[0, RowIndex].Tag;
                    Tarif ancienTarif = new Tarif();
                    ancienTarif.QuantiteMinimale = PrixData.QuantiteMinimale;
                    ancienTarif.QuantiteMaximale = PrixData.QuantiteMaximale;
                    ancienTarif.CoutEnPrix = PrixData.Cout;
                    FrmTarif frmtarif = new FrmTarif(_Translator, ancienTarif) { MinMaxVerrouille = true };
                    // A copy of the range and cost is passed to the dialog, so cancelling leaves
                    // PrixData untouched.
                    if (frmtarif.ShowDialog(Parent) == DialogResult.OK)
                    {
                        PrixData.QuantiteMinimale = ancienTarif.QuantiteMinimale;
                        PrixData.QuantiteMaximale = ancienTarif.QuantiteMaximale;
                        PrixData.Cout = ancienTarif.CoutEnPrix;
                        PrixData.EstTarifPageSupplementaire = true;
                        if (tarifMagasin)
                        {
                            _AlbumData.ModifierTarifMagasin(PrixData);
                            RemplirGrilleTarif(_AlbumData.TarifsMagasinPageSupplementaire, dgv);
                        }
                        else
                        {
                            _AlbumData.ModifierTarifCB(PrixData);
                            RemplirGrilleTarif(_AlbumData.TarifsCBPageSupplementaire, dgv);
                        }
                    }
                }
            }

            // Suppression tarif
            if (ColumnIndex == (tarifMagasin ? colSupprimerTarifMagasin.Index : colSupprimerTarifCB.Index) && (RowIndex < dgv.Rows.Count - 1) && (dgv[0, RowIndex].Tag != null) && (dgv[0, RowIndex].Tag is PrixAlbum))
            {
                // The delete branch skips the add row both by its index and by the PrixAlbum type
                // test on its Tag.
                PrixAlbum PrixData = (PrixAlbum)dgv[0, RowIndex].Tag;
                DialogResult reponse = MessageBox.Show(_Translator.GetTranslation("UcAlbumWizardStep6.Message.InfoConfirmationSuppressionTarif"), _Translator.GetTranslation("UcAlbumWizardStep6.Message.TitreConfirmationSuppressionTarif"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                // Only Yes deletes; No and Cancel both leave the list as it is.
                if (reponse == DialogResult.Yes)
                {
                    if (tarifMagasin)
                    {
                        _AlbumData.SupprimerTarifMagasin(PrixData);
                        RemplirGrilleTarif(_AlbumData.TarifsMagasinPageSupplementaire, dgv);
                    }
                    else
                    {
                        _AlbumData.SupprimerTarifCB(PrixData);
                        RemplirGrilleTarif(_AlbumData.TarifsCBPageSupplementaire, dgv);
                    }
                }
            }

            // Quelque soit le bouton cliqué, mettre à jour l'intégrité globale des tarifs puis indiquer si la validation est possible
            if (tarifMagasin)
            {
                // Only the clicked grid's flag is re-evaluated, since a click in one grid cannot
                // change the other list.
                _ChkTarifsMagasin = CheckTarificationMagasinCorrecte();
            }
            else
            {
                _ChkTarifsCB = CheckTarificationCBCorrecte();
            }
            // Runs after every click, even one that changed nothing, so Next and the copy button
            // always match the current lists.
            btnSuivant.Enabled = NextStepEnabled();
            btnDupliquer.Visible = CheckCopieTarifsPossible();
        }


        /// <summary>
        /// Evènements souris des grilles de tarifs
        /// </summary>
        private void dgvTarif_CellMouseEvent(DataGridView dgv, bool stateDown, int RowIndex, int ColumnIndex)
        {
            // Swaps an icon between its normal and pressed image. Enter and Down pass true, while
            // Leave and Up pass false.
            if (RowIndex < 0) { return; }
            //Modification
            if (ColumnIndex == colModifierTarifMagasin.Index)
            {
                // The add row gets the add icon pair, and every other row gets the edit pair; the
                // magasin edit index is valid for both grids because the edit column comes first
                // in each.
                if (RowIndex == dgv.Rows.Count - 1)
                {
                    dgv[colModifierTarifMagasin.Index, RowIndex].Value = stateDown ? _ImgAjouterTarifDown : _ImgAjouterTarif;
                }
                else
                {
                    dgv[colModifierTarifMagasin.Index, RowIndex].Value = stateDown ? _ImgModifierTarifDown : _ImgModifierTarif;
                }
            }
            //Suppression
            if (ColumnIndex == (dgv == dgvTarifCB ? colSupprimerTarifCB.Index : colSupprimerTarifMagasin.Index) && dgv[0, RowIndex].Tag is PrixAlbum)
            {
                // The delete icon changes only on rows with a PrixAlbum Tag, so the empty delete
                // cell of the add row stays empty.
                dgv[dgv == dgvTarifCB ? colSupprimerTarifCB.Index : colSupprimerTarifMagasin.Index, RowIndex].Value = stateDown ? _ImgSupprimerTarifDown : _ImgSupprimerTarif;
            }
        }


        /// <summary>
        /// Evènement CellClick de la grille des tarifs du magasin
        /// </summary>
        private void dgvTarifMagasin_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            dgvTarif_CellClick(dgvTarifMagasin, true, e.RowIndex, e.ColumnIndex);
        }


        /// <summary>
        /// Evènement CellClick de la grille des tarifs CB
        /// </summary>
        private void dgvTarifCB_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            dgvTarif_CellClick(dgvTarifCB, false, e.RowIndex, e.ColumnIndex);
        }


        /// <summary>
        /// Evènement CellDoubleClick de la grille des tarifs du magasin
        /// </summary>
        private void dgvTarifMagasin_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0) { return; }
            // Double-clicking the range or amount acts like a click on the edit icon. On the add
            // row this opens the add dialog.
            if ((e.ColumnIndex == colMontantTarifMagasin.Index) || (e.ColumnIndex == colPlageTarifMagasin.Index))
            {
                dgvTarif_CellClick(dgvTarifMagasin, true, e.RowIndex, colModifierTarifMagasin.Index);
            }
        }


        /// <summary>
        /// Evènement CellDoubleClick de la grille des tarifs CB
        /// </summary>
        private void dgvTarifCB_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0) { return; }
            if ((e.ColumnIndex == colMontantTarifCB.Index) || (e.ColumnIndex == colPlageTarifCB.Index))
            {
                dgvTarif_CellClick(dgvTarifCB, false, e.RowIndex, colModifierTarifCB.Index);
            }
        }


        /// <summary>
        /// Evènement CellMouseDown de la grille des tarifs magasin
        /// </summary>
        private void dgvTarifMagasin_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Mouse down and mouse enter both show the pressed image, so an icon looks pressed
            // whenever the pointer is over it.
            dgvTarif_CellMouseEvent(dgvTarifMagasin, true, e.RowIndex, e.ColumnIndex);
        }


        /// <summary>
        /// Evènement CellMouseUp de la grille des tarifs magasin
        /// </summary>
        private void dgvTarifMagasin_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            dgvTarif_CellMouseEvent(dgvTarifMagasin, false, e.RowIndex, e.ColumnIndex);
        }


        /// <summary>
        /// Evènement CellMouseEnter de la grille des tarifs magasin
        /// </summary>
        private void dgvTarifMagasin_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            // Enter uses the pressed state too, which gives a hover effect.
            dgvTarif_CellMouseEvent(dgvTarifMagasin, true, e.RowIndex, e.ColumnIndex);
        }


        /// <summary>
        /// Evènement CellMouseLeave de la grille des tarifs magasin
        /// </summary>
        private void dgvTarifMagasin_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            // Leaving a cell restores the normal image; without this the pressed image would stay
            // until the grid is rebuilt.
            dgvTarif_CellMouseEvent(dgvTarifMagasin, false, e.RowIndex, e.ColumnIndex);
        }


        /// <summary>
        /// Evènement CellMouseDown de la grille des tarifs CB
        /// </summary>
        private void dgvTarifCB_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            dgvTarif_CellMouseEvent(dgvTarifCB, true, e.RowIndex, e.ColumnIndex);
        }


        /// <summary>
        /// Evènement CellMouseEnter de la grille des tarifs CB
        /// </summary>
        private void dgvTarifCB_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            dgvTarif_CellMouseEvent(dgvTarifCB, true, e.RowIndex, e.ColumnIndex);
        }


        /// <summary>
        /// Evènement CellMouseLeave de la grille des tarifs CB
        /// </summary>
        private void dgvTarifCB_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            dgvTarif_CellMouseEvent(dgvTarifCB, false, e.RowIndex, e.ColumnIndex);
        }


        /// <summary>
        /// Evènement CellMouseUp de la grille des tarifs CB
        /// </summary>
        private void dgvTarifCB_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Card grid handlers mirror the magasin ones, passing dgvTarifCB so the delete column
            // lookup picks the card index.
            dgvTarif_CellMouseEvent(dgvTarifCB, false, e.RowIndex, e.ColumnIndex);
        }


        /// <summary>
        /// Capture l'évènement Click du bouton btnDupliquer
        /// </summary>
        private void btnDupliquer_Click(object sender, EventArgs e)
        {
            // Vérification de l'intégrité des tarifs magasin
            if (!_ChkTarifsMagasin) { return; }
            // Suppression des tarifs CB
            if (!chkPaiementCB.Checked) { return; }
            // All card extra-page tariffs are removed before copying, so the copy replaces the
            // card list instead of adding to it.
            while (_AlbumData.TarifsCBPageSupplementaire.Count > 0)
            {
                _AlbumData.SupprimerTarifCB(_AlbumData.TarifsCBPageSupplementaire[0]);
            }
            // Dupliquer les tarifs magasins sur les tarifs CB
            foreach (PrixAlbum tarifMagasin in _AlbumData.TarifsMagasinPageSupplementaire)
            {
                // Each store tariff is added as a new card tariff with PrixId -1, as in the add
                // path, and the card type. The store objects themselves are not shared with the
                // card list.
                PrixAlbum tarifCB = new PrixAlbum();
                tarifCB.PrixId = -1;
                tarifCB.AlbumId = tarifMagasin.AlbumId;
                tarifCB.QuantiteMinimale = tarifMagasin.QuantiteMinimale;
                tarifCB.QuantiteMaximale = tarifMagasin.QuantiteMaximale;
                tarifCB.Cout = tarifMagasin.Cout;
                tarifCB.TypeDeTarif = Tarif.TypeTarif.PageSupplementaireTarifCB;
                tarifCB.EstTarifPageSupplementaire = true;
                _AlbumData.AjouterTarifCB(tarifCB);
            }
            // Only the card grid and its flag change here, since the store list is left as it was.
            RemplirGrilleTarif(_AlbumData.TarifsCBPageSupplementaire, dgvTarifCB);
            _ChkTarifsCB = CheckTarificationCBCorrecte();
            btnSuivant.Enabled = NextStepEnabled();
        }
        #endregion
    }
}
