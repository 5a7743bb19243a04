/*
 * Lets the user choose how an album can be paid for (a pack count, counter price tiers, card price
 * tiers) and edit both tier lists in two grids. Every edit goes into the wizard's album data, read
 * from the parent in the constructor. The grids are never edited in place; RemplirGrilleTarif
 * rebuilds them from that data after each change. Four boolean flags decide together whether Next
 * is enabled, and the checkbox, text and grid handlers recompute them. InitListes loads the
 * controls from the data and then replays the three checkbox handlers so that flags, panels and
 * grids match what was loaded.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Zenrotix.Tools;
using Zenrotix.TelriTia.ServiceClient.Service;
using System.Drawing;

namespace NorroVel
{
    public class UcAlbumWizardStep5 : UserControl
    {
        /// <summary>
        /// Parent wizard: gives the album data, the step numbers for the title and the
        /// Previous/Next navigation.
        /// </summary>
        private FrmAlbumWizard _WizardParent;
        private Translator _Translator;
        /// <summary>
        /// Album data taken from the parent at construction; every handler reads and writes through
        /// this field.
        /// </summary>
        private FrmAlbumWizard.AlbumWizardData _AlbumData;
        /// <summary>
        /// Normal and pressed variants of the add, edit and delete icons; dgvTarif_CellMouseEvent
        /// swaps between them.
        /// </summary>
        private Image _ImgAjouterTarif = null;
        private Image _ImgAjouterTarifDown = null;
        private Image _ImgModifierTarif = null;
        private Image _ImgModifierTarifDown = null;
        private Image _ImgSupprimerTarif = null;
        private Image _ImgSupprimerTarifDown = null;
        /// <summary>
        /// Next is enabled only when all four flags are true: at least one mode checked, a valid
        /// pack entry or packs off, and valid counter and card tiers (or those modes off).
        /// </summary>
        private bool _ChkCasesTarif = false;
        private bool _ChkPacks = false;
        private bool _ChkTarifsMagasin = false;
        private bool _ChkTarifsCB = false;

        public UcAlbumWizardStep5(FrmAlbumWizard wizardParent, Translator translator)
        {
            // Designer controls must exist before translation and InitListes touch them.
            InitializeComponent();
            _WizardParent = wizardParent;
            _Translator = translator;
            _AlbumData = wizardParent.AlbumData;

            _Translator.Translation(this);
            // Images must be loaded before InitListes, because RemplirGrilleTarif puts them into
            // the grid cells.
            InitRessourcesImages();

            InitListes();
        }

        #region Méthodes privées

        /// <summary>
        /// Chargement des images des cellules d'action des grilles de tarifs.
        /// </summary>
        private void InitRessourcesImages()
        {
            _ImgAjouterTarif = _Translator.GetDataImage("IconAdd");
            _ImgAjouterTarifDown = _Translator.GetDataImage("IconAddDown");
            _ImgModifierTarif = _Translator.GetDataImage("IconEdit");
            _ImgModifierTarifDown = _Translator.GetDataImage("IconEditDown");
            _ImgSupprimerTarif = _Translator.GetDataImage("IconDelete");
            _ImgSupprimerTarifDown = _Translator.GetDataImage("IconDeleteDown");
        }

        /// <summary>
        /// Initialisation des listes déroulantes.
        /// </summary>
        private void InitListes()
        {
            //Paiement Packs
            chkPaiementPacks.Checked = _AlbumData.Packs >= 0;
            // The pack box is locked only when packs are on, a pack price with a positive id
            // exists, and the data says pack pricing cannot be removed; the tooltip gives the
            // reason.
            if (_AlbumData.Packs >= 0 && _AlbumData.TarifsPacks.PrixId > 0 && !_AlbumData.EstTarificationPacksSupprimable)
            {
                chkPaiementPacks.Enabled = false;
                toolTip.SetToolTip(lblPaiementPacks, _Translator.GetTranslation("UcAlbumWizardStep5.lblPaiementPacks.ToolTip"));
            }
            // A negative Packs value means packs are off, shown as an empty box; setting this text
            // raises txtPacks_TextChanged.
            txtPacks.Text = (_AlbumData.Packs >= 0) ? _AlbumData.Packs.ToString() : "";

            //Paiement Comptoir
            chkPaiementMagasin.Checked = _AlbumData.TarifsMagasin != null && _AlbumData.TarifsMagasin.Count > 0;
            // A checked counter mode is locked when the data forbids removing counter pricing, so
            // the user cannot uncheck it and wipe the list.
            if (chkPaiementMagasin.Checked && !_AlbumData.EstTarificationMagasinSupprimable)
            {
                chkPaiementMagasin.Enabled = false;
                toolTip.SetToolTip(lblPaiementMagasin, _Translator.GetTranslation("UcAlbumWizardStep5.lblPaiementMagasin.ToolTip"));
            }
            RemplirGrilleTarif(_AlbumData.TarifsMagasin, dgvTarifMagasin);

            //Paiement Carte Bleue
            chkPaiementCB.Checked = _AlbumData.TarifsCB != null && _AlbumData.TarifsCB.Count > 0;
            if (chkPaiementCB.Checked && !_AlbumData.EstTarificationCBSupprimable)
            {
                chkPaiementCB.Enabled = false;
                toolTip.SetToolTip(lblPaiementCB, _Translator.GetTranslation("UcAlbumWizardStep5.lblPaiementCB.ToolTip"));
            }
            RemplirGrilleTarif(_AlbumData.TarifsCB, dgvTarifCB);

            //Option optCB
            if (!_AlbumData.EstPaiementEnLigneDisponible)
            {
                // Without online payment the card box and grid are disabled whatever their state,
                // and this tooltip replaces any lock tooltip set just above.
                chkPaiementCB.Enabled = false;
                toolTip.SetToolTip(lblPaiementCB, _Translator.GetTranslation("UcAlbumWizardStep5.lblPaiementCB.ToolTip.OptionCBNonSouscrite"));
                dgvTarifCB.Enabled = false;
            }

            // Setting Checked raises chkFdpcIgnore_CheckedChanged only when the value changes, and
            // that handler writes back the same value.
            chkFdpcIgnore.Checked = _AlbumData.FdpcIgnore;

            // Handlers called directly with null arguments to recompute flags and panels. This
            // also restores _ChkPacks when packs are off: the empty text set above made
            // txtPacks_TextChanged set it to false. The card handler runs last, so it sets the
            // final Duplicate visibility.
            chkPaiementPacks_CheckedChanged(null, null);
            chkPaiementMagasin_CheckedChanged(null, null);
            chkPaiementCB_CheckedChanged(null, null);
            btnSuivant.Enabled = NextStepEnabled();
        }

        /// <summary>
        /// Test si le bouton "Suivant" doit être activé.
        /// </summary>
        /// <returns>True si on peut passer a l'etape suivante, false sinon</returns>
        private bool NextStepEnabled()
        {
            return _ChkCasesTarif && _ChkPacks && _ChkTarifsMagasin && _ChkTarifsCB;
        }

        /// <summary>
        /// Vérification en cours de saisie que tous les tarifs magasins sont corrects.
        /// Pas de trou dans les sauts de quantité (min-max) et pas de tarifsMagasin à 0.
        /// </summary>
        /// <returns>Statut de la vérification.</returns>
        private bool CheckTarificationMagasinCorrecte()
        {
            // An unchecked mode counts as valid whatever its list holds; the tier rules themselves
            // are in EstTarificationMagasinCorrecte.
            if (!chkPaiementMagasin.Checked)
            {
                return true;
            }
            return _AlbumData.EstTarificationMagasinCorrecte();
        }

        /// <summary>
        /// Vérification en cours de saisie que tous les tarifs CB sont corrects.
        /// </summary>
        /// <returns>Statut de la vérification.</returns>
        private bool CheckTarificationCBCorrecte()
        {
            if (!chkPaiementCB.Checked)
            {
                return true;
            }
            return _AlbumData.EstTarificationCBCorrecte();
        }

        /// <summary>
        /// Détermine si la duplication des tarifsMagasins vers les tarifsCB est possible.
        /// </summary>
        /// <returns>Statut des conditions.</returns>
        private bool CheckCopieTarifsPossible()
        {
            // Copying is offered only when both modes are checked, online payment is available and
            // the counter tiers are valid.
            return chkPaiementMagasin.Checked && chkPaiementCB.Checked && _AlbumData.EstPaiementEnLigneDisponible && _ChkTarifsMagasin;
        }


        /// <summary>
        /// Met à jour les tarifs dans la grille appelante
        /// </summary>
        /// <param name="tarifs">Liste des tarifs.</param>
        /// <param name="dgvTarifs">Grille ou afficher les tarifs.</param>
        private void RemplirGrilleTarif(List<PrixAlbum> tarifs, DataGridView dgvTarifs)
        {
            // Clearing first makes every call a full rebuild. A null list leaves the grid with no
            // rows at all, not even the add row.
            dgvTarifs.Rows.Clear();
            if (tarifs == null)
            {
                return;
            }
            DataGridViewRow r = null;
            // Each row is compared only to the row before it, and the start value of 9999 keeps
            // the first row plain. Example: costs 5.00, 4.50, 4.80 make only the third row salmon,
            // because 4.80 > 4.50.
            double dernierPrix = 9999;
            foreach (PrixAlbum tarif in tarifs)
            {
                r = new DataGridViewRow();
                r.CreateCells(dgvTarifs);
                // Cell 0's Tag holds the PrixAlbum object. The click handlers read it back, and a
                // missing Tag marks the add row.
                r.Cells[0].Tag = tarif;
                // Column indices come from the counter grid. Both grids are built with the same
                // four columns in the same order, so the indices also fit the card grid.
                r.Cells[colModifierTarifMagasin.Index].Value = _ImgModifierTarif;
                r.Cells[colPlageTarifMagasin.Index].Value = tarif.QuantiteMinimale.ToString() + " - " + tarif.QuantiteMaximale.ToString();
                // "N" formats the cost with the current culture's group separator and decimal
                // digits.
                r.Cells[colMontantTarifMagasin.Index].Value = tarif.Cout.ToString("N");
                r.Cells[colSupprimerTarifMagasin.Index].Value = _ImgSupprimerTarif;

                // Détecter une augmentation du prix : affichage en rouge de toute la ligne
                if (tarif.Cout > dernierPrix)
                    r.DefaultCellStyle.BackColor = Color.Salmon;

                dernierPrix = tarif.Cout;

                dgvTarifs.Rows.Add(r);
            }

            //Ajout de la ligne pour ajouter un nouveau tarif
            r = new DataGridViewRow();
            // The add row always comes last and has no Tag; dgvTarif_CellClick treats the last row
            // as the add action.
            r.CreateCells(dgvTarifs);
            r.Cells[colModifierTarifMagasin.Index].Value = _ImgAjouterTarif;
            r.Cells[colPlageTarifMagasin.Index].Value = _Translator.GetTranslation("UcAlbumWizardStep5.Message.CelluleAjouterTarif");
            r.Cells[colPlageTarifMagasin.Index].Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
            r.Cells[colSupprimerTarifMagasin.Index].Value = null;
            dgvTarifs.Rows.Add(r);
        }

        #endregion

        #region Méthodes publiques

        /// <summary>
        /// Reruns the whole load, including the locks, the tooltips and the replay of the handlers.
        /// </summary>
        public void RefreshScreen()
        {
            InitListes();
        }

        #endregion

        #region Gestion des événements

        private void UcTirageWizardStep5_Load(object sender, EventArgs e)
        {
            // The title format receives this step's index and the wizard's step count from the
            // parent.
            lblTitle.Text = string.Format(_Translator.GetTranslation("UcAlbumWizardStep5.lblTitle.Text"), _WizardParent.CurrentStep(this), _WizardParent.StepCount);
        }
        
        /// <summary>
        /// Flags are computed before clearing; the order does not matter here, because an unchecked
        /// mode is valid either way.
        /// </summary>
        private void chkPaiementMagasin_CheckedChanged(object sender, EventArgs e)
        {
            pnlPaiementMagasin.Enabled = chkPaiementMagasin.Checked;
            _ChkCasesTarif = chkPaiementPacks.Checked || chkPaiementCB.Checked || chkPaiementMagasin.Checked;
            _ChkTarifsMagasin = CheckTarificationMagasinCorrecte();
            btnSuivant.Enabled = (_ChkCasesTarif && _ChkTarifsCB && _ChkTarifsMagasin && _ChkPacks);
            btnDupliquer.Visible = CheckCopieTarifsPossible();

            if (!chkPaiementMagasin.Checked)
            {
                // Unchecking deletes every counter tier from the data, one at a time from index 0,
                // so checking again starts from an empty list. The loop ends only if
                // SupprimerTarifMagasin removes the item from TarifsMagasin.
                while (_AlbumData.TarifsMagasin.Count > 0)
                {
                    _AlbumData.SupprimerTarifMagasin(_AlbumData.TarifsMagasin[0]);
                }
            }
            RemplirGrilleTarif(_AlbumData.TarifsMagasin, dgvTarifMagasin);
        }

        /// <summary>
        /// Unchecking stores -1 in Packs and counts as valid. Checking parses the current text
        /// again, so "12" sets Packs to 12, while "" or "-3" leaves Next disabled.
        /// </summary>
        private void chkPaiementPacks_CheckedChanged(object sender, EventArgs e)
        {
            txtPacks.Enabled = chkPaiementPacks.Checked;
            _ChkCasesTarif = chkPaiementPacks.Checked  || chkPaiementCB.Checked || chkPaiementMagasin.Checked;

            if (!chkPaiementPacks.Checked)
            {
                _AlbumData.Packs = -1;
                _ChkPacks = true;
            }
            else
            {
                int Packs = -1;
                if (int.TryParse(txtPacks.Text, out Packs) && Packs >= 0)
                {
                    _AlbumData.Packs = Packs;
                    _ChkPacks = true;
                }
                else
                {
                    _ChkPacks = false;
                }
            }
            btnSuivant.Enabled = (_ChkCasesTarif && _ChkTarifsCB && _ChkTarifsMagasin && _ChkPacks);
        }

        private void chkPaiementCB_CheckedChanged(object sender, EventArgs e)
        {
            pnlPaiementCB.Enabled = chkPaiementCB.Checked;
            _ChkCasesTarif = chkPaiementPacks.Checked || chkPaiementCB.Checked || chkPaiementMagasin.Checked;
            _ChkTarifsCB = CheckTarificationCBCorrecte();
            btnSuivant.Enabled = (_ChkCasesTarif && _ChkTarifsCB && _ChkTarifsMagasin && _ChkPacks);
            btnDupliquer.Visible = CheckCopieTarifsPossible();

            if (!chkPaiementCB.Checked)
            {
                // Same clearing loop as the counter handler, relying on SupprimerTarifCB to shrink
                // TarifsCB.
                while (_AlbumData.TarifsCB.Count > 0)
                {
                    _AlbumData.SupprimerTarifCB(_AlbumData.TarifsCB[0]);
                }
            }
            RemplirGrilleTarif(_AlbumData.TarifsCB, dgvTarifCB);
        }

        private void lblPaiementPacks_Click(object sender, EventArgs e)
        {
            // Labels act as the checkbox captions. Checking Enabled keeps a locked box from being
            // toggled through its label.
            if (chkPaiementPacks.Enabled)
                chkPaiementPacks.Checked = !chkPaiementPacks.Checked;
        }

        private void lblPaiementMagasin_Click(object sender, EventArgs e)
        {
            if (chkPaiementMagasin.Enabled)
                chkPaiementMagasin.Checked = !chkPaiementMagasin.Checked;
        }

        private void lblPaiementCB_Click(object sender, EventArgs e)
        {
            if (chkPaiementCB.Enabled)
                chkPaiementCB.Checked = !chkPaiementCB.Checked;
        }

        private void btnPrecedent_Click(object sender, EventArgs e)
        {
            // The step number is passed so the parent knows which step is leaving.
            _WizardParent.Previous(5);
        }

        private void btnSuivant_Click(object sender, EventArgs e)
        {
            // When packs are off, the extra-page pack value is also set to -1 before moving on.
            if (_AlbumData.Packs < 0)
            {
                _AlbumData.PacksPageSupplementaire = -1;
            }
            _WizardParent.Next(5);
        }

        private void txtPacks_TextChanged(object sender, EventArgs e)
        {
            // Written on every keystroke. MaxLength 4 keeps accepted values between 0 and 9999;
            // any text that does not parse, or is negative, blocks Next.
            int Packs = 0;
            _ChkPacks = false;
            if (int.TryParse(txtPacks.Text, out Packs) && Packs >= 0)
            {
                _AlbumData.Packs = Packs;
                _ChkPacks = true;
            }
            btnSuivant.Enabled = (_ChkCasesTarif && _ChkTarifsCB && _ChkTarifsMagasin && _ChkPacks);
        }

        /// <summary>
        /// Shared by both grids: tarifMagasin chooses the counter or card list, columns and
        /// methods. RowIndex is negative for header clicks, which are ignored.
        /// </summary>
        private void dgvTarif_CellClick(DataGridView dgv, bool tarifMagasin, int RowIndex, int ColumnIndex)
        {
            if (RowIndex < 0)
            {
                return;
            }

            // Modifier/Ajouter un tarif magasin
            if (ColumnIndex == (tarifMagasin ? colModifierTarifMagasin : colModifierTarifCB).Index)
            {
                // A click on the last row's edit cell starts an add instead of an edit.
                if (RowIndex == dgv.Rows.Count - 1)
                {
                    //Ajout d'un tarif magasin
                    Tarif t = new Tarif();
                    // Defaults for a first tier are 1 to 9999 at cost 0. If a tier exists above,
                    // the new one starts right after it: a previous 1 to 10 gives 11 to 9999. If
                    // the previous tier already reaches 9999, its own range is proposed again; its
                    // cost is always copied.
                    int QuantiteMinimale = 1;
                    int QuantiteMaximale = 9999;
                    double Cout = 0;
                    if (dgv.Rows.Count > 1)
                    {
                        PrixAlbum pp = (PrixAlbum)dgv[0, RowIndex - 1].Tag;
                        if (pp.QuantiteMaximale < 9999)
                        {
                            QuantiteMinimale = pp.QuantiteMaximale + 1;
                            QuantiteMaximale = 9999;
                        }
                        else
                        {
                            QuantiteMinimale = pp.QuantiteMinimale;
                            QuantiteMaximale = pp.QuantiteMaximale;
                        }
                        Cout = pp.Cout;
                    }

                    t.QuantiteMinimale = QuantiteMinimale;
                    t.QuantiteMaximale = QuantiteMaximale;
                    t.CoutEnPrix = Cout;
                    t.TypeDeTarif = (tarifMagasin) ? Tarif.TypeTarif.Magasin : Tarif.TypeTarif.CB;
                    // FrmTarif edits t, and only OK turns it into a new PrixAlbum. New prices get
                    // PrixId -1, as the copies made by btnDupliquer do.
                    FrmTarif f = new FrmTarif(_Translator, t);
                    if (f.ShowDialog(this.Parent) == DialogResult.OK)
                    {
                        PrixAlbum p = new PrixAlbum();
                        p.PrixId = -1;
                        p.TypeDeTarif = t.TypeDeTarif;
                        p.Cout = t.CoutEnPrix;
                        p.QuantiteMinimale = t.QuantiteMinimale;
                        p.QuantiteMaximale = t.QuantiteMaximale;
                        p.EstTarifPageSupplementaire = false;
                        if (tarifMagasin)
                        {
                            _AlbumData.AjouterTarifMagasin(p);
                            RemplirGrilleTarif(_AlbumData.TarifsMagasin, dgv);
                        }
                        else
                        {
                            _AlbumData.AjouterTarifCB(p);
                            RemplirGrilleTarif(_AlbumData.TarifsCB, dgv);
                        }
                    }
                }
                else
                {
                    //Modification d'un tarif magasin
                    PrixAlbum p = (PrixAlbum)dgv[0, RowIndex].Tag;
                    // The values are copied into a Tarif so that Cancel leaves the PrixAlbum
                    // untouched. On OK, the same object taken from the Tag is updated and passed
                    // to the Modifier method.
                    Tarif t = new Tarif();
                    t.QuantiteMinimale = p.QuantiteMinimale;
                    t.QuantiteMaximale = p.QuantiteMaximale;
                    t.CoutEnPrix = p.Cout;
                    FrmTarif f = new FrmTarif(_Translator, t);
                    if (f.ShowDialog(this.Parent) == DialogResult.OK)
                    {
                        p.QuantiteMinimale = t.QuantiteMinimale;
                        p.QuantiteMaximale = t.QuantiteMaximale;
                        p.Cout = t.CoutEnPrix;
                        if (tarifMagasin)
                        {
                            _AlbumData.ModifierTarifMagasin(p);
                            RemplirGrilleTarif(_AlbumData.TarifsMagasin, dgv);
                        }
                        else
                        {
                            _AlbumData.ModifierTarifCB(p);
                            RemplirGrilleTarif(_AlbumData.TarifsCB, dgv);
                        }
                    }
                }
            }

            // Suppression d'un tarif magasin
            if (ColumnIndex == (tarifMagasin ? colSupprimerTarifMagasin : colSupprimerTarifCB).Index && RowIndex < dgv.Rows.Count - 1 && dgv[0, RowIndex].Tag != null && dgv[0, RowIndex].Tag is PrixAlbum)
            {
                // Deleting applies only to data rows, never to the add row. Only Yes deletes; No
                // and Cancel change nothing.
                PrixAlbum p = (PrixAlbum)dgv[0, RowIndex].Tag;
                DialogResult rep = MessageBox.Show(_Translator.GetTranslation("UcAlbumWizardStep5.Message.InfoConfirmationSuppressionTarif"),
                    _Translator.GetTranslation("UcAlbumWizardStep5.Message.TitreConfirmationSuppressionTarif"),
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (rep == DialogResult.Yes)
                {
                    if (tarifMagasin)
                    {
                        _AlbumData.SupprimerTarifMagasin(p);
                        RemplirGrilleTarif(_AlbumData.TarifsMagasin, dgv);
                    }
                    else
                    {
                        _AlbumData.SupprimerTarifCB(p);
                        RemplirGrilleTarif(_AlbumData.TarifsCB, dgv);
                    }
                }
            }

            //Rafraichissement de l'Etat du bouton "Suivant"
            if (tarifMagasin)
                _ChkTarifsMagasin = CheckTarificationMagasinCorrecte();
            else
                _ChkTarifsCB = CheckTarificationCBCorrecte();
            // Runs after every click, even when nothing changed; only the flag of the clicked grid
            // is recomputed.
            btnSuivant.Enabled = NextStepEnabled();
            btnDupliquer.Visible = CheckCopieTarifsPossible();
        }

        /// <summary>
        /// Pointer enter and button down pass true, leave and up pass false, so the pressed icon
        /// shows while hovering. Header rows are skipped.
        /// </summary>
        private void dgvTarif_CellMouseEvent(DataGridView dgv, bool stateDown, int RowIndex, int ColumnIndex)
        {
            if (RowIndex < 0)
            {
                return;
            }

            // Modifier/Ajouter un tarif magasin
            if (ColumnIndex == colModifierTarifMagasin.Index)
            {
                if (RowIndex == dgv.Rows.Count - 1)
                {
                    // The add row gets the add icon and data rows the edit icon; the counter
                    // column index also fits the card grid, since both grids have the same column
                    // order.
                    dgv[colModifierTarifMagasin.Index, RowIndex].Value = (stateDown) ? _ImgAjouterTarifDown : _ImgAjouterTarif;
                }
                else
                {
                    dgv[colModifierTarifMagasin.Index, RowIndex].Value = (stateDown) ? _ImgModifierTarifDown : _ImgModifierTarif;
                }
            }

            // Suppression d'un tarif magasin
            if (ColumnIndex == ((dgv == dgvTarifCB) ? colSupprimerTarifCB : colSupprimerTarifMagasin).Index && dgv[0, RowIndex].Tag is PrixAlbum)
            {
                // Only rows tagged with a PrixAlbum get a delete icon, so the add row's empty
                // delete cell stays empty.
                dgv[((dgv == dgvTarifCB) ? colSupprimerTarifCB : colSupprimerTarifMagasin).Index, RowIndex].Value = (stateDown) ? _ImgSupprimerTarifDown : _ImgSupprimerTarif;
            }
        }

        private void dgvTarifMagasin_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            dgvTarif_CellClick(dgvTarifMagasin, true, e.RowIndex, e.ColumnIndex);
        }
        private void dgvTarifCB_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            dgvTarif_CellClick(dgvTarifCB, false, e.RowIndex, e.ColumnIndex);
        }

        private void dgvTarifMagasin_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A double-click on the range or amount acts like a click on the edit icon of that
            // row, or on the add icon if it is the last row.
            if (e.RowIndex >= 0 && e.ColumnIndex == colMontantTarifMagasin.Index || e.ColumnIndex == colPlageTarifMagasin.Index)
                dgvTarif_CellClick(dgvTarifMagasin, true, e.RowIndex, colModifierTarifMagasin.Index);
        }
        private void dgvTarifCB_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex == colMontantTarifCB.Index || e.ColumnIndex == colPlageTarifCB.Index)
                dgvTarif_CellClick(dgvTarifCB, false, e.RowIndex, colModifierTarifCB.Index);
        }

        private void dgvTarifMagasin_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            dgvTarif_CellMouseEvent(dgvTarifMagasin, true, e.RowIndex, e.ColumnIndex);
        }

        private void dgvTarifMagasin_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            dgvTarif_CellMouseEvent(dgvTarifMagasin, true, e.RowIndex, e.ColumnIndex);
        }

        private void dgvTarifMagasin_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            dgvTarif_CellMouseEvent(dgvTarifMagasin, false, e.RowIndex, e.ColumnIndex);
        }

        private void dgvTarifMagasin_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            dgvTarif_CellMouseEvent(dgvTarifMagasin, false, e.RowIndex, e.ColumnIndex);
        }

        private void dgvTarifCB_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            dgvTarif_CellMouseEvent(dgvTarifCB, true, e.RowIndex, e.ColumnIndex);
        }

        private void dgvTarifCB_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            dgvTarif_CellMouseEvent(dgvTarifCB, true, e.RowIndex, e.ColumnIndex);
        }

        private void dgvTarifCB_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            dgvTarif_CellMouseEvent(dgvTarifCB, false, e.RowIndex, e.ColumnIndex);
        }

        private void dgvTarifCB_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            dgvTarif_CellMouseEvent(dgvTarifCB, false, e.RowIndex, e.ColumnIndex);
        }

        /// <summary>
        /// Duplique la liste des tarifMagasins dans la liste des tarifsCB.
        /// </summary>
        /// <param name="sender">Emetteur de l'évènement.</param>
        /// <param name="e">Paramètres de l'évènement.</param>
        private void btnDupliquer_Click(object sender, EventArgs e)
        {
            // Repeats part of CheckCopieTarifsPossible, because the button's visibility may be out
            // of date when it is clicked.
            if (!_ChkTarifsMagasin)
            {
                //On ne peut pas faire le traitement des tarifsMagasins
                return;
            }

            if (!chkPaiementCB.Checked)
            {
                return;
            }

            // Replaces the card tiers: every existing one is deleted, then each counter tier is
            // copied with PrixId -1 and the card type. Example: counter tiers 1 to 10 at 5.00 and
            // 11 to 9999 at 4.00 give the same two card tiers.
            while (_AlbumData.TarifsCB.Count > 0)
            {
                _AlbumData.SupprimerTarifCB(_AlbumData.TarifsCB[0]);
            }

            PrixAlbum p = null;
            foreach (PrixAlbum tarifIdem in _AlbumData.TarifsMagasin)
            {
                p = new PrixAlbum();
                p.PrixId = -1;
                p.AlbumId = tarifIdem.AlbumId;
                p.QuantiteMinimale = tarifIdem.QuantiteMinimale;
                p.QuantiteMaximale = tarifIdem.QuantiteMaximale;
                p.Cout = tarifIdem.Cout;
                p.TypeDeTarif = Tarif.TypeTarif.CB;
                _AlbumData.AjouterTarifCB(p);
            }
            RemplirGrilleTarif(_AlbumData.TarifsCB, dgvTarifCB);

            // Only the card flag is recomputed, because the counter list is unchanged.
            _ChkTarifsCB = CheckTarificationCBCorrecte();
            btnSuivant.Enabled = NextStepEnabled();
        }

        private void lblFdpcIgnore_Click(object sender, EventArgs e)
        {
            if (chkFdpcIgnore.Enabled)
            {
                // Like the other labels, the caption toggles the box only while it is enabled.
                chkFdpcIgnore.Checked = !chkFdpcIgnore.Checked;
            }
        }

        private void chkFdpcIgnore_CheckedChanged(object sender, EventArgs e)
        {
            // Written on every change, so the data always follows the box.
            _AlbumData.FdpcIgnore = chkFdpcIgnore.Checked;
        }

        #endregion

        #region Code généré par le Concepteur de composants

        /// <summary>
        /// Owns the tooltip, and Dispose releases it through this container.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblQuest;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Button btnPrecedent;
        private System.Windows.Forms.Button btnSuivant;
        private System.Windows.Forms.CheckBox chkPaiementPacks;
        private System.Windows.Forms.CheckBox chkPaiementMagasin;
        private System.Windows.Forms.CheckBox chkPaiementCB;
        private System.Windows.Forms.DataGridView dgvTarifMagasin;
        private System.Windows.Forms.DataGridView dgvTarifCB;
        private System.Windows.Forms.Label lblPacks;
        private System.Windows.Forms.TextBox txtPacks;
        private System.Windows.Forms.Panel pnlPaiementMagasin;
        private System.Windows.Forms.Panel pnlPaiementCB;
        private System.Windows.Forms.Button btnDupliquer;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.DataGridViewImageColumn colModifierTarifMagasin;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPlageTarifMagasin;
        private System.Windows.Forms.DataGridViewTextBoxColumn colMontantTarifMagasin;
        private System.Windows.Forms.DataGridViewImageColumn colSupprimerTarifMagasin;
        private System.Windows.Forms.DataGridViewImageColumn colModifierTarifCB;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPlageTarifCB;
        private System.Windows.Forms.DataGridViewTextBoxColumn colMontantTarifCB;
        private System.Windows.Forms.DataGridViewImageColumn colSupprimerTarifCB;
        private System.Windows.Forms.Label lblPaiementPacks;
        private System.Windows.Forms.Label lblPaiementMagasin;
        private System.Windows.Forms.Label lblPaiementCB;
        private System.Windows.Forms.CheckBox chkFdpcIgnore;
        private System.Windows.Forms.Label lblFdpcIgnore;

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are disposed only on an explicit Dispose, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires every handler used above. Both grids are read-only, and
        /// users cannot add or delete rows in them, so the icon cells and double-clicks are the
        /// only way to edit tiers. Their columns are edit, range, amount, delete in this order,
        /// which the index lookups depend on. Texts starting with '#' are design-time values, and
        /// the title is replaced in the Load handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle styleEnteteMagasin = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle styleModifierMagasin = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle stylePlageMagasin = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle styleMontantMagasin = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle styleSupprimerMagasin = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle styleEnteteCB = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle styleModifierCB = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle stylePlageCB = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle styleMontantCB = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle styleSupprimerCB = new System.Windows.Forms.DataGridViewCellStyle();
            this.lblQuest = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.btnPrecedent = new System.Windows.Forms.Button();
            this.btnSuivant = new System.Windows.Forms.Button();
            this.chkPaiementPacks = new System.Windows.Forms.CheckBox();
            this.chkPaiementMagasin = new System.Windows.Forms.CheckBox();
            this.chkPaiementCB = new System.Windows.Forms.CheckBox();
            this.dgvTarifMagasin = new System.Windows.Forms.DataGridView();
            this.colModifierTarifMagasin = new System.Windows.Forms.DataGridViewImageColumn();
            this.colPlageTarifMagasin = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colMontantTarifMagasin = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSupprimerTarifMagasin = new System.Windows.Forms.DataGridViewImageColumn();
            this.dgvTarifCB = new System.Windows.Forms.DataGridView();
            this.colModifierTarifCB = new System.Windows.Forms.DataGridViewImageColumn();
            this.colPlageTarifCB = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colMontantTarifCB = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSupprimerTarifCB = new System.Windows.Forms.DataGridViewImageColumn();
            this.lblPacks = new System.Windows.Forms.Label();
            this.txtPacks = new System.Windows.Forms.TextBox();
            this.pnlPaiementMagasin = new System.Windows.Forms.Panel();
            this.pnlPaiementCB = new System.Windows.Forms.Panel();
            this.btnDupliquer = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.lblPaiementPacks = new System.Windows.Forms.Label();
            this.lblPaiementMagasin = new System.Windows.Forms.Label();
            this.lblPaiementCB = new System.Windows.Forms.Label();
            this.chkFdpcIgnore = new System.Windows.Forms.CheckBox();
            this.lblFdpcIgnore = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTarifMagasin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTarifCB)).BeginInit();
            this.pnlPaiementMagasin.SuspendLayout();
            this.pnlPaiementCB.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblQuest
            // 
            this.lblQuest.AutoSize = true;
            this.lblQuest.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblQuest.Location = new System.Drawing.Point(3, 40);
            this.lblQuest.Name = "lblQuest";
            this.lblQuest.Size = new System.Drawing.Size(339, 18);
            this.lblQuest.TabIndex = 1;
            this.lblQuest.Text = "#Quelles sont les tarifications possibles pour cet album ?";
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Trebuchet MS", 14.25F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
            this.lblTitle.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.lblTitle.Location = new System.Drawing.Point(3, 3);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(347, 24);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "#Etape 5 / 9 : Tarification de l'album";
            // 
            // btnPrecedent
            // 
            this.btnPrecedent.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnPrecedent.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnPrecedent.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnPrecedent.Location = new System.Drawing.Point(617, 573);
            this.btnPrecedent.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnPrecedent.Name = "btnPrecedent";
            this.btnPrecedent.Size = new System.Drawing.Size(87, 23);
            this.btnPrecedent.TabIndex = 14;
            this.btnPrecedent.Text = "#Précédent";
            this.btnPrecedent.UseVisualStyleBackColor = true;
            this.btnPrecedent.Click += new System.EventHandler(this.btnPrecedent_Click);
            // 
            // btnSuivant
            // 
            this.btnSuivant.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnSuivant.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnSuivant.Location = new System.Drawing.Point(710, 573);
            this.btnSuivant.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnSuivant.Name = "btnSuivant";
            this.btnSuivant.Size = new System.Drawing.Size(87, 23);
            this.btnSuivant.TabIndex = 15;
            this.btnSuivant.Text = "#Suivant";
            this.btnSuivant.UseVisualStyleBackColor = true;
            this.btnSuivant.Click += new System.EventHandler(this.btnSuivant_Click);
            // 
            // chkPaiementPacks
            // 
            this.chkPaiementPacks.AutoSize = true;
            this.chkPaiementPacks.Location = new System.Drawing.Point(72, 211);
            this.chkPaiementPacks.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.chkPaiementPacks.Name = "chkPaiementPacks";
            this.chkPaiementPacks.Size = new System.Drawing.Size(15, 14);
            this.chkPaiementPacks.TabIndex = 2;
            this.chkPaiementPacks.UseVisualStyleBackColor = true;
            this.chkPaiementPacks.CheckedChanged += new System.EventHandler(this.chkPaiementPacks_CheckedChanged);
            // 
            // chkPaiementMagasin
            // 
            this.chkPaiementMagasin.AutoSize = true;
            this.chkPaiementMagasin.Location = new System.Drawing.Point(72, 275);
            this.chkPaiementMagasin.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.chkPaiementMagasin.Name = "chkPaiementMagasin";
            this.chkPaiementMagasin.Size = new System.Drawing.Size(15, 14);
            this.chkPaiementMagasin.TabIndex = 6;
            this.chkPaiementMagasin.UseVisualStyleBackColor = true;
            this.chkPaiementMagasin.CheckedChanged += new System.EventHandler(this.chkPaiementMagasin_CheckedChanged);
            // 
            // chkPaiementCB
            // 
            this.chkPaiementCB.AutoSize = true;
            this.chkPaiementCB.Location = new System.Drawing.Point(444, 275);
            this.chkPaiementCB.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.chkPaiementCB.Name = "chkPaiementCB";
            this.chkPaiementCB.Size = new System.Drawing.Size(15, 14);
            this.chkPaiementCB.TabIndex = 9;
            this.chkPaiementCB.UseVisualStyleBackColor = true;
            this.chkPaiementCB.CheckedChanged += new System.EventHandler(this.chkPaiementCB_CheckedChanged);
            // 
            // dgvTarifMagasin
            // 
            this.dgvTarifMagasin.AllowUserToAddRows = false;
            this.dgvTarifMagasin.AllowUserToDeleteRows = false;
            this.dgvTarifMagasin.AllowUserToResizeRows = false;
            styleEnteteMagasin.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            styleEnteteMagasin.BackColor = System.Drawing.SystemColors.Control;
            styleEnteteMagasin.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            styleEnteteMagasin.ForeColor = System.Drawing.SystemColors.WindowText;
            styleEnteteMagasin.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            styleEnteteMagasin.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            styleEnteteMagasin.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvTarifMagasin.ColumnHeadersDefaultCellStyle = styleEnteteMagasin;
            this.dgvTarifMagasin.ColumnHeadersHeight = 26;
            this.dgvTarifMagasin.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvTarifMagasin.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colModifierTarifMagasin,
            this.colPlageTarifMagasin,
            this.colMontantTarifMagasin,
            this.colSupprimerTarifMagasin});
            this.dgvTarifMagasin.Location = new System.Drawing.Point(3, 4);
            this.dgvTarifMagasin.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dgvTarifMagasin.MultiSelect = false;
            this.dgvTarifMagasin.Name = "dgvTarifMagasin";
            this.dgvTarifMagasin.ReadOnly = true;
            this.dgvTarifMagasin.RowHeadersVisible = false;
            this.dgvTarifMagasin.RowHeadersWidth = 5;
            this.dgvTarifMagasin.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvTarifMagasin.Size = new System.Drawing.Size(287, 206);
            this.dgvTarifMagasin.TabIndex = 10;
            this.dgvTarifMagasin.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvTarifMagasin_CellClick);
            this.dgvTarifMagasin.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvTarifMagasin_CellDoubleClick);
            this.dgvTarifMagasin.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvTarifMagasin_CellMouseDown);
            this.dgvTarifMagasin.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvTarifMagasin_CellMouseEnter);
            this.dgvTarifMagasin.CellMouseLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvTarifMagasin_CellMouseLeave);
            this.dgvTarifMagasin.CellMouseUp += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvTarifMagasin_CellMouseUp);
            // 
            // colModifierTarifMagasin
            // 
            this.colModifierTarifMagasin.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            styleModifierMagasin.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            styleModifierMagasin.NullValue = "System.Drawing.Bitmap";
            this.colModifierTarifMagasin.DefaultCellStyle = styleModifierMagasin;
            this.colModifierTarifMagasin.HeaderText = "";
            this.colModifierTarifMagasin.Image = global::NorroVel.Properties.ResourcesGraphiques.IconVide;
            this.colModifierTarifMagasin.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.colModifierTarifMagasin.MinimumWidth = 2;
            this.colModifierTarifMagasin.Name = "colModifierTarifMagasin";
            this.colModifierTarifMagasin.ReadOnly = true;
            this.colModifierTarifMagasin.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colModifierTarifMagasin.Width = 3;
            // 
            // colPlageTarifMagasin
            // 
            this.colPlageTarifMagasin.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            stylePlageMagasin.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colPlageTarifMagasin.DefaultCellStyle = stylePlageMagasin;
            this.colPlageTarifMagasin.HeaderText = "#intervalle";
            this.colPlageTarifMagasin.MaxInputLength = 10;
            this.colPlageTarifMagasin.MinimumWidth = 75;
            this.colPlageTarifMagasin.Name = "colPlageTarifMagasin";
            this.colPlageTarifMagasin.ReadOnly = true;
            this.colPlageTarifMagasin.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colPlageTarifMagasin.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colMontantTarifMagasin
            // 
            this.colMontantTarifMagasin.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            styleMontantMagasin.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colMontantTarifMagasin.DefaultCellStyle = styleMontantMagasin;
            this.colMontantTarifMagasin.HeaderText = "#montant";
            this.colMontantTarifMagasin.MaxInputLength = 10;
            this.colMontantTarifMagasin.MinimumWidth = 75;
            this.colMontantTarifMagasin.Name = "colMontantTarifMagasin";
            this.colMontantTarifMagasin.ReadOnly = true;
            this.colMontantTarifMagasin.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colMontantTarifMagasin.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colMontantTarifMagasin.Width = 75;
            // 
            // colSupprimerTarifMagasin
            // 
            this.colSupprimerTarifMagasin.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            styleSupprimerMagasin.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            styleSupprimerMagasin.NullValue = "System.Drawing.Bitmap";
            this.colSupprimerTarifMagasin.DefaultCellStyle = styleSupprimerMagasin;
            this.colSupprimerTarifMagasin.HeaderText = "";
            this.colSupprimerTarifMagasin.Image = global::NorroVel.Properties.ResourcesGraphiques.IconVide;
            this.colSupprimerTarifMagasin.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.colSupprimerTarifMagasin.MinimumWidth = 2;
            this.colSupprimerTarifMagasin.Name = "colSupprimerTarifMagasin";
            this.colSupprimerTarifMagasin.ReadOnly = true;
            this.colSupprimerTarifMagasin.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colSupprimerTarifMagasin.Width = 3;
            // 
            // dgvTarifCB
            // 
            this.dgvTarifCB.AllowUserToAddRows = false;
            this.dgvTarifCB.AllowUserToDeleteRows = false;
            this.dgvTarifCB.AllowUserToResizeRows = false;
            styleEnteteCB.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            styleEnteteCB.BackColor = System.Drawing.SystemColors.Control;
            styleEnteteCB.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            styleEnteteCB.ForeColor = System.Drawing.SystemColors.WindowText;
            styleEnteteCB.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            styleEnteteCB.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            styleEnteteCB.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvTarifCB.ColumnHeadersDefaultCellStyle = styleEnteteCB;
            this.dgvTarifCB.ColumnHeadersHeight = 26;
            this.dgvTarifCB.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvTarifCB.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colModifierTarifCB,
            this.colPlageTarifCB,
            this.colMontantTarifCB,
            this.colSupprimerTarifCB});
            this.dgvTarifCB.Location = new System.Drawing.Point(3, 4);
            this.dgvTarifCB.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dgvTarifCB.MultiSelect = false;
            this.dgvTarifCB.Name = "dgvTarifCB";
            this.dgvTarifCB.ReadOnly = true;
            this.dgvTarifCB.RowHeadersVisible = false;
            this.dgvTarifCB.RowHeadersWidth = 5;
            this.dgvTarifCB.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvTarifCB.Size = new System.Drawing.Size(276, 206);
            this.dgvTarifCB.TabIndex = 12;
            this.dgvTarifCB.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvTarifCB_CellClick);
            this.dgvTarifCB.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvTarifCB_CellDoubleClick);
            this.dgvTarifCB.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvTarifCB_CellMouseDown);
            this.dgvTarifCB.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvTarifCB_CellMouseEnter);
            this.dgvTarifCB.CellMouseLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvTarifCB_CellMouseLeave);
            this.dgvTarifCB.CellMouseUp += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvTarifCB_CellMouseUp);
            // 
            // colModifierTarifCB
            // 
            this.colModifierTarifCB.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            styleModifierCB.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            styleModifierCB.NullValue = "System.Drawing.Bitmap";
            this.colModifierTarifCB.DefaultCellStyle = styleModifierCB;
            this.colModifierTarifCB.HeaderText = "";
            this.colModifierTarifCB.Image = global::NorroVel.Properties.ResourcesGraphiques.IconVide;
            this.colModifierTarifCB.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.colModifierTarifCB.MinimumWidth = 2;
            this.colModifierTarifCB.Name = "colModifierTarifCB";
            this.colModifierTarifCB.ReadOnly = true;
            this.colModifierTarifCB.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colModifierTarifCB.Width = 3;
            // 
            // colPlageTarifCB
            // 
            this.colPlageTarifCB.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            stylePlageCB.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colPlageTarifCB.DefaultCellStyle = stylePlageCB;
            this.colPlageTarifCB.HeaderText = "#intervalle";
            this.colPlageTarifCB.MaxInputLength = 10;
            this.colPlageTarifCB.MinimumWidth = 75;
            this.colPlageTarifCB.Name = "colPlageTarifCB";
            this.colPlageTarifCB.ReadOnly = true;
            this.colPlageTarifCB.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colPlageTarifCB.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colMontantTarifCB
            // 
            this.colMontantTarifCB.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            styleMontantCB.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colMontantTarifCB.DefaultCellStyle = styleMontantCB;
            this.colMontantTarifCB.HeaderText = "#montant";
            this.colMontantTarifCB.MaxInputLength = 10;
            this.colMontantTarifCB.MinimumWidth = 75;
            this.colMontantTarifCB.Name = "colMontantTarifCB";
            this.colMontantTarifCB.ReadOnly = true;
            this.colMontantTarifCB.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colMontantTarifCB.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colMontantTarifCB.Width = 75;
            // 
            // colSupprimerTarifCB
            // 
            this.colSupprimerTarifCB.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            styleSupprimerCB.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            styleSupprimerCB.NullValue = "System.Drawing.Bitmap";
            this.colSupprimerTarifCB.DefaultCellStyle = styleSupprimerCB;
            this.colSupprimerTarifCB.HeaderText = "";
            this.colSupprimerTarifCB.Image = global::NorroVel.Properties.ResourcesGraphiques.IconVide;
            this.colSupprimerTarifCB.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.colSupprimerTarifCB.MinimumWidth = 2;
            this.colSupprimerTarifCB.Name = "colSupprimerTarifCB";
            this.colSupprimerTarifCB.ReadOnly = true;
            this.colSupprimerTarifCB.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colSupprimerTarifCB.Width = 3;
            // 
            // lblPacks
            // 
            this.lblPacks.AutoSize = true;
            this.lblPacks.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblPacks.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblPacks.Location = new System.Drawing.Point(224, 208);
            this.lblPacks.Name = "lblPacks";
            this.lblPacks.Size = new System.Drawing.Size(51, 18);
            this.lblPacks.TabIndex = 4;
            this.lblPacks.Text = "#Packs";
            // 
            // txtPacks
            // 
            this.txtPacks.Location = new System.Drawing.Point(296, 205);
            this.txtPacks.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtPacks.MaxLength = 4;
            this.txtPacks.Name = "txtPacks";
            this.txtPacks.Size = new System.Drawing.Size(67, 23);
            this.txtPacks.TabIndex = 5;
            this.txtPacks.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtPacks.TextChanged += new System.EventHandler(this.txtPacks_TextChanged);
            // 
            // pnlPaiementMagasin
            // 
            this.pnlPaiementMagasin.Controls.Add(this.dgvTarifMagasin);
            this.pnlPaiementMagasin.Location = new System.Drawing.Point(69, 297);
            this.pnlPaiementMagasin.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pnlPaiementMagasin.Name = "pnlPaiementMagasin";
            this.pnlPaiementMagasin.Size = new System.Drawing.Size(294, 214);
            this.pnlPaiementMagasin.TabIndex = 8;
            // 
            // pnlPaiementCB
            // 
            this.pnlPaiementCB.Controls.Add(this.dgvTarifCB);
            this.pnlPaiementCB.Location = new System.Drawing.Point(441, 297);
            this.pnlPaiementCB.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pnlPaiementCB.Name = "pnlPaiementCB";
            this.pnlPaiementCB.Size = new System.Drawing.Size(284, 214);
            this.pnlPaiementCB.TabIndex = 11;
            // 
            // btnDupliquer
            // 
            this.btnDupliquer.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnDupliquer.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnDupliquer.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnDupliquer.Location = new System.Drawing.Point(384, 378);
            this.btnDupliquer.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnDupliquer.Name = "btnDupliquer";
            this.btnDupliquer.Size = new System.Drawing.Size(36, 36);
            this.btnDupliquer.TabIndex = 11;
            this.btnDupliquer.Text = "#=>";
            this.btnDupliquer.UseVisualStyleBackColor = true;
            this.btnDupliquer.Click += new System.EventHandler(this.btnDupliquer_Click);
            // 
            // toolTip
            // 
            this.toolTip.IsBalloon = true;
            // 
            // lblPaiementPacks
            // 
            this.lblPaiementPacks.AutoSize = true;
            this.lblPaiementPacks.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPaiementPacks.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblPaiementPacks.Location = new System.Drawing.Point(93, 208);
            this.lblPaiementPacks.Name = "lblPaiementPacks";
            this.lblPaiementPacks.Size = new System.Drawing.Size(101, 18);
            this.lblPaiementPacks.TabIndex = 3;
            this.lblPaiementPacks.Text = "#Paiement pack";
            this.lblPaiementPacks.Click += new System.EventHandler(this.lblPaiementPacks_Click);
            // 
            // lblPaiementMagasin
            // 
            this.lblPaiementMagasin.AutoSize = true;
            this.lblPaiementMagasin.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPaiementMagasin.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblPaiementMagasin.Location = new System.Drawing.Point(93, 272);
            this.lblPaiementMagasin.Name = "lblPaiementMagasin";
            this.lblPaiementMagasin.Size = new System.Drawing.Size(128, 18);
            this.lblPaiementMagasin.TabIndex = 7;
            this.lblPaiementMagasin.Text = "#Paiement Comptoir";
            this.lblPaiementMagasin.Click += new System.EventHandler(this.lblPaiementMagasin_Click);
            // 
            // lblPaiementCB
            // 
            this.lblPaiementCB.AutoSize = true;
            this.lblPaiementCB.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPaiementCB.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblPaiementCB.Location = new System.Drawing.Point(465, 272);
            this.lblPaiementCB.Name = "lblPaiementCB";
            this.lblPaiementCB.Size = new System.Drawing.Size(141, 18);
            this.lblPaiementCB.TabIndex = 10;
            this.lblPaiementCB.Text = "#Paiement Carte Bleue";
            this.lblPaiementCB.Click += new System.EventHandler(this.lblPaiementCB_Click);
            // 
            // chkFdpcIgnore
            // 
            this.chkFdpcIgnore.AutoSize = true;
            this.chkFdpcIgnore.Location = new System.Drawing.Point(72, 152);
            this.chkFdpcIgnore.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.chkFdpcIgnore.Name = "chkFdpcIgnore";
            this.chkFdpcIgnore.Size = new System.Drawing.Size(15, 14);
            this.chkFdpcIgnore.TabIndex = 15;
            this.chkFdpcIgnore.UseVisualStyleBackColor = true;
            this.chkFdpcIgnore.CheckedChanged += new System.EventHandler(this.chkFdpcIgnore_CheckedChanged);
            // 
            // lblFdpcIgnore
            // 
            this.lblFdpcIgnore.AutoSize = true;
            this.lblFdpcIgnore.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFdpcIgnore.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblFdpcIgnore.Location = new System.Drawing.Point(93, 149);
            this.lblFdpcIgnore.Name = "lblFdpcIgnore";
            this.lblFdpcIgnore.Size = new System.Drawing.Size(289, 18);
            this.lblFdpcIgnore.TabIndex = 16;
            this.lblFdpcIgnore.Text = "#Pas de frais de prise en charge pour ce produit";
            this.lblFdpcIgnore.Click += new System.EventHandler(this.lblFdpcIgnore_Click);
            // 
            // UcAlbumWizardStep5
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.lblFdpcIgnore);
            this.Controls.Add(this.chkFdpcIgnore);
            this.Controls.Add(this.lblPaiementCB);
            this.Controls.Add(this.lblPaiementMagasin);
            this.Controls.Add(this.lblPaiementPacks);
            this.Controls.Add(this.btnDupliquer);
            this.Controls.Add(this.pnlPaiementCB);
            this.Controls.Add(this.pnlPaiementMagasin);
            this.Controls.Add(this.txtPacks);
            this.Controls.Add(this.lblPacks);
            this.Controls.Add(this.chkPaiementCB);
            this.Controls.Add(this.chkPaiementMagasin);
            this.Controls.Add(this.chkPaiementPacks);
            this.Controls.Add(this.lblQuest);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.btnPrecedent);
            this.Controls.Add(this.btnSuivant);
            this.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "UcAlbumWizardStep5";
            this.Size = new System.Drawing.Size(800, 600);
            this.Load += new System.EventHandler(this.UcTirageWizardStep5_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvTarifMagasin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTarifCB)).EndInit();
            this.pnlPaiementMagasin.ResumeLayout(false);
            this.pnlPaiementCB.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
