/*
 * Builds one wizard step where the user picks how a print is paid: by pack, at the counter
 * (Magasin) or by card (CB), each with its own tariff grid, plus two options for handling fees and
 * sale in packages. The constructor translates the controls, loads the images, fills the controls
 * from the wizard's shared TirageWizardData, then applies the limits for a print tied to a
 * terminal printer. Every handler writes changes straight into that shared data and updates one of
 * five validity flags. Next is enabled only while all five flags are true. The two grids share one
 * set of fill, click and hover routines, told apart by a DataGridView argument and a bool.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zenrotix.Tools;
using Zenrotix.TelriTia.ServiceClient;
using Zenrotix.TelriTia.ServiceClient.Service;

namespace NorroVel
{
    public partial class UcTirageWizardStep3 : UserControl
    {
        #region Membres

        /// <summary>
        /// Owning wizard: it gives access to the shared data and the title formatting, and it
        /// handles Previous and Next.
        /// </summary>
        private FrmTirageWizard _WizardParent;
        private Translator _Translator;
        /// <summary>
        /// Read once in the constructor; every tariff, pack and option change on this step is
        /// written into this object.
        /// </summary>
        private FrmTirageWizard.TirageWizardData _TirageData;

        // Ressources images.
        private Image _ImgAjouterTarif;
        /// <summary>
        /// Each icon has a normal image and a "Down" image; the hover and press handlers swap
        /// between the two.
        /// </summary>
        private Image _ImgAjouterTarifDown;
        private Image _ImgModifierTarif;
        private Image _ImgModifierTarifDown;
        private Image _ImgSupprimerTarif;
        private Image _ImgSupprimerTarifDown;

        // Gestion de la validité des informations
        private bool _ChkCasesTarif = false;
        /// <summary>
        /// Each flag is kept by one handler. _ChkPacks and _ChkSoldInPackageQty are also true when
        /// their option is off, so an unused option never blocks Next.
        /// </summary>
        private bool _ChkPacks = false;
        private bool _ChkTarifsMagasin = false;
        private bool _ChkTarifsCB = false;
        private bool _ChkSoldInPackageQty = false;

        #endregion

        #region Accesseurs

        /// <summary>
        /// Reads the parent's current TirageData on every access, unlike _TirageData, which is
        /// captured once.
        /// </summary>
        private Zenrotix.TelriTia.ServiceClient.Service.Tirage Tirage
        {
            get { return _WizardParent.TirageData.Tirage; }
        }

        // True if the tirage is a template
        private bool TemplateMode
        {
            // Either template flag counts as template mode, and that mode hides the
            // sold-in-package option in InitListes.
            get
            {
                Zenrotix.TelriTia.ServiceClient.Service.Tirage tirage = this.Tirage;
                return tirage.Template || tirage.TemplateCalendrierMois;
            }
        }

        #endregion

        #region Constructeur

        public int Step
        {
            // This value is passed to FormaterTitreEtape, Previous and Next to identify this step
            // to the wizard.
            get
            {
                return 5;
            }
        }

        public UcTirageWizardStep3(FrmTirageWizard wizardParent, Zenrotix.Tools.Translator translator)
        {
            // Order matters: translation must run before FormaterTitreEtape, which reuses the
            // translated title text. Images must load before InitListes, because
            // RemplirGrilleTarif puts them into the cells.
            this.InitializeComponent();

            _WizardParent = wizardParent;
            _Translator = translator;
            _TirageData = wizardParent.TirageData;

            _Translator.Translation(this);
            lblTitle.Text = _WizardParent.FormaterTitreEtape(Step, lblTitle.Text);

            InitRessourcesImages();

            InitListes();

            // Runs after InitListes so the terminal-printer limits override the states that
            // InitListes restored from the data.
            this.DisplayRestart(wizardParent, translator, true);
        }

        public void DisplayRestart(FrmTirageWizard wizardParent, Zenrotix.Tools.Translator translator)
        {
            // Entry point for the wizard when the step is shown again; it passes bFirst false so
            // the pack and CB states are rebuilt from the current data.
            this.DisplayRestart(wizardParent, translator, false);
        }

        //apply borne order limitations if needed
        private void DisplayRestart(FrmTirageWizard wizardParent, Zenrotix.Tools.Translator translator, bool bFirst)
        {
            // A print tied to a terminal printer can use neither card nor pack payment, so both
            // are forced off and locked.
            if (this.Tirage.ImprimanteBorneId.HasValue)
            {
                this.chkPaiementCB.Checked = false;
                // Called directly because setting Checked raises CheckedChanged only when the
                // value changes; this way the CB tariffs are cleared and the flags recomputed even
                // when the box was already unchecked.
                this.chkPaiementCB_CheckedChanged(null, null);
                this.chkPaiementCB.Enabled = false;

                // Clearing the text first makes txtPacks_TextChanged set _ChkPacks to false. The
                // uncheck below then sets Packs to -1 and _ChkPacks back to true, so this order
                // leaves the flag valid.
                this.txtPacks.Text = "";
                this.txtPacks.Enabled = false;
                this.chkPaiementPacks.Checked = false;
                this.chkPaiementPacks_CheckedChanged(null, null);
                this.chkPaiementPacks.Enabled = false;
            }
            else
            {
                // On the first call InitListes has already restored these states, so only later
                // calls rebuild them from the data.
                if (!bFirst)
                {
                    chkPaiementCB.Enabled = true;
                    // Setting Checked raises chkPaiementCB_CheckedChanged, which enables the
                    // panel, refills the grid and recomputes _ChkTarifsCB.
                    chkPaiementCB.Checked = _TirageData.TarifsCB != null && _TirageData.TarifsCB.Count > 0;
                    if (chkPaiementCB.Checked && !_TirageData.EstTarificationCBSupprimable)
                    {
                        chkPaiementCB.Enabled = false;
                        toolTip.SetToolTip(lblPaiementCB, _Translator.GetTranslation("UcTirageWizardStep3.lblPaiementCB.ToolTip"));
                    }

                    chkPaiementPacks.Enabled = true;
                    // Packs of -1 stands for "no pack payment"; any value of 0 or more turns the
                    // option on, 0 included.
                    chkPaiementPacks.Checked = _TirageData.Packs >= 0;
                    if (_TirageData.Packs >= 0 && !_TirageData.EstTarificationPacksSupprimable)
                    {
                        chkPaiementPacks.Enabled = false;
                        toolTip.SetToolTip(lblPaiementPacks, _Translator.GetTranslation("UcTirageWizardStep3.lblPaiementPacks.ToolTip"));
                    }
                    txtPacks.Text = _TirageData.Packs >= 0 ? _TirageData.Packs.ToString() : "";
                }
            }
        }

        #endregion

        #region Initialisation

        // Initialisation des ressources pour les images.
        private void InitRessourcesImages()
        {
            // Images come from the translator's data images by key, not from the project resources
            // that the designer uses for the placeholder icon.
            _ImgAjouterTarif = _Translator.GetDataImage("IconAdd");
            _ImgAjouterTarifDown = _Translator.GetDataImage("IconAddDown");
            _ImgModifierTarif = _Translator.GetDataImage("IconEdit");
            _ImgModifierTarifDown = _Translator.GetDataImage("IconEditDown");
            _ImgSupprimerTarif = _Translator.GetDataImage("IconDelete");
            _ImgSupprimerTarifDown = _Translator.GetDataImage("IconDeleteDown");
        }

        // Initialisation des listes
        private void InitListes()
        {
            // Chargement des infos du tirage (pour vérifier les informations de copie de tarification)
            chkPaiementPacks.Checked = _TirageData.Packs >= 0;
            // An active pack tariff that the data marks as not removable keeps the box checked,
            // disables it and explains why in a tooltip.
            if (_TirageData.Packs >= 0 && !_TirageData.EstTarificationPacksSupprimable)
            {
                chkPaiementPacks.Enabled = false;
                toolTip.SetToolTip(lblPaiementPacks, _Translator.GetTranslation("UcTirageWizardStep3.lblPaiementPacks.ToolTip"));
            }
            // Setting Checked above raised chkPaiementPacks_CheckedChanged while this box was
            // still empty, so _ChkPacks went to false. Setting the text here raises
            // txtPacks_TextChanged, which makes it true again for a valid number.
            txtPacks.Text = _TirageData.Packs >= 0 ? _TirageData.Packs.ToString() : "";

            // Counter payment counts as on when at least one counter tariff exists; a null list
            // counts as off.
            chkPaiementMagasin.Checked = _TirageData.TarifsMagasin != null && _TirageData.TarifsMagasin.Count > 0;
            if (chkPaiementMagasin.Checked && !_TirageData.EstTarificationMagasinSupprimable)
            {
                chkPaiementMagasin.Enabled = false;
                toolTip.SetToolTip(lblPaiementMagasin, _Translator.GetTranslation("UcTirageWizardStep3.lblPaiementMagasin.ToolTip"));
            }
            // Fills the grid even when the option is off; the panel's Enabled state, not the rows,
            // shows whether the grid can be used.
            RemplirGrilleTarif(_TirageData.TarifsMagasin, dgvTarifMagasin);

            chkPaiementCB.Checked = _TirageData.TarifsCB != null && _TirageData.TarifsCB.Count > 0;
            if (chkPaiementCB.Checked && !_TirageData.EstTarificationCBSupprimable)
            {
                chkPaiementCB.Enabled = false;
                toolTip.SetToolTip(lblPaiementCB, _Translator.GetTranslation("UcTirageWizardStep3.lblPaiementCB.ToolTip"));
            }
            RemplirGrilleTarif(_TirageData.TarifsCB, dgvTarifCB);
            // Without online payment the card option is locked whatever its checked state. This
            // tooltip replaces the one that may have been set just above.
            if (!_TirageData.EstPaiementEnLigneDisponible)
            {
                chkPaiementCB.Enabled = false;
                toolTip.SetToolTip(lblPaiementCB, _Translator.GetTranslation("UcTirageWizardStep3.lblPaiementCB.ToolTip.OptionCBNonSouscrite"));
                dgvTarifCB.Enabled = false;
            }


            // gestion options d'impression
            chkFdpcIgnore.Checked = _TirageData.FdpcIgnore;
            // In template mode the package checkbox is forced off and hidden along with its box
            // and labels.
            if (TemplateMode)
            { // template mode : Pack order is not allowed
                chkSoldInPackage.Checked = false;
                chkSoldInPackage.Visible = false;
                txtSoldInPackageQty.Visible = false;
                lblSoldInPackage.Visible = false;
                lblPrints.Visible = false;
            }
            else
            {
                // PackQty counts as "sold in package" only above 1; null, 0 or 1 leave the box
                // unchecked and the quantity empty.
                chkSoldInPackage.Checked = _TirageData.PackQty.HasValue && _TirageData.PackQty.Value > 1;
                if (chkSoldInPackage.Checked)
                {
                    txtSoldInPackageQty.Text = _TirageData.PackQty.ToString();
                }
                chkSoldInPackage.Visible = true;
                txtSoldInPackageQty.Visible = true;
                lblSoldInPackage.Visible = true;
                lblPrints.Visible = true;
            }

            // Mise à jour des zones actives
            chkPaiementPacks_CheckedChanged(null, null);
            chkPaiementMagasin_CheckedChanged(null, null);
            chkPaiementCB_CheckedChanged(null, null);
            chkSoldInPackage_CheckedChanged(null, null);
            // Must come after chkSoldInPackage_CheckedChanged, which sets _ChkSoldInPackageQty to
            // false whenever the box is checked. This call then re-validates the restored
            // quantity, so a PackQty of 6 makes the flag true again.
            txtSoldInPackageQty_TextChanged(null, null);

            chkFdpcIgnore.Focus();


            // Vérification du paiement pour l'activation du bouton suivant.
            btnSuivant.Enabled = NextStepEnabled();
        }

        #endregion

        #region Fonctions utilitaires

        // Activation du bouton suivant
        private bool NextStepEnabled()
        {
            // Needs at least one payment mode and valid packs, counter tariffs, card tariffs and
            // package quantity; one false flag disables Next.
            return _ChkCasesTarif && _ChkPacks && _ChkTarifsMagasin && _ChkTarifsCB && _ChkSoldInPackageQty;
        }

        // Vérification que la tarification magasin est possible.
        private bool CheckTarificationMagasinCorrecte()
        {
            // An unchecked mode always counts as correct, so only active modes are checked for
            // valid tariffs.
            if (!chkPaiementMagasin.Checked)
                return true;
            return _TirageData.EstTarificationMagasinCorrecte();
        }

        // Vérification que la tarification CB est possible.
        private bool CheckTarificationCBCorrecte()
        {
            if (!chkPaiementCB.Checked)
                return true;
            return _TirageData.EstTarificationCBCorrecte();
        }

        // Vérification que la copie de tarifs est possible.
        private bool CheckCopieTarifsPossible()
        {
            // The copy button shows only when both grids are active, online payment exists and the
            // counter tariffs are themselves valid, so it never copies an invalid tariff list.
            return chkPaiementMagasin.Checked && chkPaiementCB.Checked && _TirageData.EstPaiementEnLigneDisponible && _ChkTarifsMagasin;
        }

        // Remplissage de la grille des tarifs
        private void RemplirGrilleTarif(List<Zenrotix.TelriTia.ServiceClient.Service.Tarif> tarifs, DataGridView dgvTarifs)
        {
            // With a null list the grid stays empty and gets no add row.
            dgvTarifs.Rows.Clear();
            if (tarifs == null)
                return;

            DataGridViewRow rowTarif = null;
            // Starts high so the first row is never highlighted unless its price exceeds 9999.
            double coutPrecedent = 9999;
            foreach (Tarif tarif in tarifs)
            {
                rowTarif = new DataGridViewRow();
                rowTarif.CreateCells(dgvTarifs);
                // Cell 0's Tag holds the Tarif object. The click and hover handlers use it to tell
                // real tariff rows from the add row, whose Tag is left empty.
                rowTarif.Cells[0].Tag = tarif;
                // The counter grid's column indexes are used for both grids; this relies on both
                // grids declaring their four columns in the same order.
                rowTarif.Cells[colModifierTarifMagasin.Index].Value = _ImgModifierTarif;
                rowTarif.Cells[colPlageTarifMagasin.Index].Value = tarif.QuantiteMinimale.ToString() + " - " + tarif.QuantiteMaximale.ToString();
                // "N" formats the price as a number in the current culture, with group separators
                // and, by default, two decimals.
                rowTarif.Cells[colMontantTarifMagasin.Index].Value = tarif.CoutEnPrix.ToString("N");
                rowTarif.Cells[colSupprimerTarifMagasin.Index].Value = _ImgSupprimerTarif;
                // A row costing more than the row above it turns salmon. Example: prices 0.50,
                // 0.40, 0.45 highlight only the third row.
                if (tarif.CoutEnPrix > coutPrecedent)
                    rowTarif.DefaultCellStyle.BackColor = Color.Salmon;
                coutPrecedent = tarif.CoutEnPrix;
                dgvTarifs.Rows.Add(rowTarif);
            }

            // Ajout d'un élément spécial pour permettre emplacement de cliquer afin d'ajouter d'autres tarifs.
            rowTarif = new DataGridViewRow();
            rowTarif.CreateCells(dgvTarifs);
            rowTarif.Cells[colModifierTarifMagasin.Index].Value = _ImgAjouterTarif;
            rowTarif.Cells[colPlageTarifMagasin.Index].Value = _Translator.GetTranslation("UcTirageWizardStep3.Message.CelluleAjouterTarif");
            rowTarif.Cells[colPlageTarifMagasin.Index].Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
            rowTarif.Cells[colSupprimerTarifMagasin.Index].Value = null;
            dgvTarifs.Rows.Add(rowTarif);
        }

        #endregion

        #region Evènements

        private void UcTirageWizardStep3_Load(object sender, EventArgs e)
        {
        }

        // Evènement de changement d'état de sélection des cases à cocher de paiement.
        private void chkPaiementMagasin_CheckedChanged(object sender, EventArgs e)
        {
            pnlPaiementMagasin.Enabled = chkPaiementMagasin.Checked;
            _ChkCasesTarif = chkPaiementPacks.Checked || chkPaiementCB.Checked || chkPaiementMagasin.Checked;
            _ChkTarifsMagasin = CheckTarificationMagasinCorrecte();
            btnSuivant.Enabled = NextStepEnabled();
            btnDupliquer.Visible = CheckCopieTarifsPossible();
            if(!chkPaiementMagasin.Checked)
            {
                while(_TirageData.TarifsMagasin.Count > 0)
                    _TirageData.SupprimerTarifMagasin(_TirageData.TarifsMagasin[0]);
            }
            RemplirGrilleTarif(_TirageData.TarifsMagasin, dgvTarifMagasin);
        }

        // Evènement de changement d'état de sélection des cases à cocher de paiement.
        private void chkPaiementPacks_CheckedChanged(object sender, EventArgs e)
        {
            txtPacks.Enabled = chkPaiementPacks.Checked;
            _ChkCasesTarif = chkPaiementPacks.Checked || chkPaiementCB.Checked || chkPaiementMagasin.Checked;
            if (!chkPaiementPacks.Checked)
            {
                _TirageData.Packs = -1;
                _ChkPacks = true;
            }
            else
            {
                int packs= -1;
                // This validates the text already typed and stores it in Packs, since rechecking
                // does not raise txtPacks_TextChanged.
                if (Int32.TryParse(txtPacks.Text, out packs) && packs >= 0)
                {
                    _TirageData.Packs = packs;
                    _ChkPacks = true;
                }
                else
                {
                    _ChkPacks = false;
                }
            }
            btnSuivant.Enabled = NextStepEnabled();
        }

        // Evènement de changement d'état de sélection des cases à cocher de paiement.
        private void chkPaiementCB_CheckedChanged(object sender, EventArgs e)
        {
            pnlPaiementCB.Enabled = chkPaiementCB.Checked;
            _ChkCasesTarif = chkPaiementPacks.Checked || chkPaiementCB.Checked || chkPaiementMagasin.Checked;
            _ChkTarifsCB = CheckTarificationCBCorrecte();
            btnSuivant.Enabled = NextStepEnabled();
            btnDupliquer.Visible = CheckCopieTarifsPossible();
            if (!chkPaiementCB.Checked)
            {
                while (_TirageData.TarifsCB.Count > 0)
                    _TirageData.SupprimerTarifCB(_TirageData.TarifsCB[0]);
            }
            RemplirGrilleTarif(_TirageData.TarifsCB, dgvTarifCB);

        }
        private void lblPaiementPacks_Click(object sender, EventArgs e)
        {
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

        // Gestion du clic sur le bouton précédent pour revenir à l'étape précédente.
        private void btnPrecedent_Click(object sender, EventArgs e)
        {
            _WizardParent.Previous(Step);
        }

        // Gestion du clic sur le bouton suivant pour valider les informations renseignées et passer à l'étape suivante
        private void btnSuivant_Click(object sender, EventArgs e)
        {
            _WizardParent.Next(Step);
        }



        // Evènement de changement du nombre de packs renseigné 
        private void txtPacks_TextChanged(object sender, EventArgs e)
        {
            int packs;

            _ChkPacks = false;
            if (Int32.TryParse(txtPacks.Text, out packs) && packs >= 0)
            {
                _TirageData.Packs = packs;
                _ChkPacks = true;
            }
            btnSuivant.Enabled = NextStepEnabled();
        }



        // Evènement de click du tableau de tarifs.
        private void dgvTarif_CellClick(DataGridView dgv, bool tarifMagasin, int RowIndex, int ColumnIndex)
        {
            // A negative row index is a header click, which has no tariff, so it is ignored.
            if (RowIndex < 0)
                return;

            if (ColumnIndex == (tarifMagasin ? colModifierTarifMagasin.Index : colModifierTarifCB.Index))
            {
                // Cellule pour ajout d'un nouveau tarif.
                if (RowIndex == dgv.Rows.Count - 1)
                {
                    // Defaults for a new tariff: with an empty grid, quantities 1 to 9999 at price
                    // 0. After a row of 1 to 49 at 0.30, the new tariff starts at 50 to 9999 at
                    // 0.30. After a row ending at 9999, the new tariff copies that row's range.
                    Tarif nouvelleTarif = new Tarif();
                    int minimum = 1;
                    int maximum = 9999;
                    double dernierCout = 0;
                    if (dgv.Rows.Count  > 1)
                    {
                        Tarif dernierTarif = (Tarif)dgv[0, RowIndex - 1].Tag;
                        if (dernierTarif.QuantiteMaximale < 9999)
                        {
                            minimum = dernierTarif.QuantiteMaximale + 1;
                            maximum = 9999;
                        }
                        else
                        {
                            minimum = dernierTarif.QuantiteMinimale;
                            maximum = dernierTarif.QuantiteMaximale;
                        }
                        dernierCout = dernierTarif.CoutEnPrix;
                    }
                    nouvelleTarif.QuantiteMinimale = minimum;
                    nouvelleTarif.QuantiteMaximale = maximum;
                    nouvelleTarif.CoutEnPrix = dernierCout;
                    nouvelleTarif.TypeDeTarif = tarifMagasin ? Tarif.TypeTarif.MAGASIN : Tarif.TypeTarif.CB;
                    // FrmTarif gets the new Tarif object, and the tariff is added to the data only
                    // when the dialog returns OK.
                    FrmTarif frmTarif = new FrmTarif(_Translator, nouvelleTarif);
                    if (frmTarif.ShowDialog(this.Parent) == DialogResult.OK)
                    {
                        if (tarifMagasin)
                        {
                            _TirageData.AjouterTarifMagasin(nouvelleTarif);
                            RemplirGrilleTarif(_TirageData.TarifsMagasin, dgv);
                        }
                        else
                        {
                            _TirageData.AjouterTarifCB(nouvelleTarif);
                            RemplirGrilleTarif(_TirageData.TarifsCB, dgv);
                        }
                    }
                }
                // Cellule représentative d'un tarif.
                else
                {
                    // The same Tarif object held in the row's Tag is passed to FrmTarif and then
                    // to the Modifier methods, and the grid is refilled from the data afterwards.
                    Tarif Tarif = (Tarif)dgv[0, RowIndex].Tag;
                    FrmTarif frmTarif = new FrmTarif(_Translator, Tarif);
                    if (frmTarif.ShowDialog(this.Parent) == DialogResult.OK)
                    {
                        if (tarifMagasin)
                        {
                            _TirageData.ModifierTarifMagasin(Tarif);
                            RemplirGrilleTarif(_TirageData.TarifsMagasin, dgv);
                        }
                        else
                        {
                            _TirageData.ModifierTarifCB(Tarif);
                            RemplirGrilleTarif(_TirageData.TarifsCB, dgv);
                        }
                    }
                }
            }
            // The delete column acts only on real tariff rows above the add row, which the Tag
            // check confirms.
            if (ColumnIndex == (tarifMagasin ? colSupprimerTarifMagasin.Index : colSupprimerTarifCB.Index) && RowIndex < dgv.Rows.Count - 1 && dgv[0, RowIndex].Tag != null && dgv[0, RowIndex].Tag is Tarif)
            {
                Tarif Tarif = (Tarif)dgv[0, RowIndex].Tag;
                DialogResult result = MessageBox.Show(_Translator.GetTranslation("UcTirageWizardStep3.Message.InfoConfirmationSuppressionTarif"),
                                                      _Translator.GetTranslation("UcTirageWizardStep3.Message.TitreConfirmationSuppressionTarif"),
                                                      MessageBoxButtons.YesNoCancel,
                                                      MessageBoxIcon.Question);
                // Only Yes deletes; No and Cancel leave the tariff in place.
                if (result == DialogResult.Yes)
                {
                    if (tarifMagasin)
                    {
                        _TirageData.SupprimerTarifMagasin(Tarif);
                        RemplirGrilleTarif(_TirageData.TarifsMagasin, dgv);
                    }
                    else
                    {
                        _TirageData.SupprimerTarifCB(Tarif);
                        RemplirGrilleTarif(_TirageData.TarifsCB, dgv);
                    }
                }
            }

            // Runs after every click, whatever the action, so the flag for the grid that was
            // clicked and the copy button always match the data.
            if (tarifMagasin)
                _ChkTarifsMagasin = CheckTarificationMagasinCorrecte();
            else
                _ChkTarifsCB = CheckTarificationCBCorrecte();
            btnSuivant.Enabled = NextStepEnabled();
            btnDupliquer.Visible = CheckCopieTarifsPossible();
        }

        // Mise à jour des images des cellules du tableau des tarifs selon l'état de la souris.
        private void dgvTarif_CellMouseEvent(DataGridView dgv, bool stateDown, int RowIndex, int ColumnIndex)
        {
            // Header cells are skipped because their row index is negative.
            if (RowIndex < 0)
                return;

            // Modification du tarif courant ou ajout car dernière ligne
            if (ColumnIndex == colModifierTarifMagasin.Index)
            {
                // The add row and the tariff rows use different icon pairs in the same column.
                if (RowIndex == dgv.Rows.Count - 1)
                    dgv[colModifierTarifMagasin.Index, RowIndex].Value = stateDown ? _ImgAjouterTarifDown : _ImgAjouterTarif;
                else
                    dgv[colModifierTarifMagasin.Index, RowIndex].Value = stateDown ? _ImgModifierTarifDown : _ImgModifierTarif;
            }

            // Suppression du tarif courant (sauf derniere ligne non représentative d'un vrai tarif.
            if (ColumnIndex == (dgv == dgvTarifCB ? colSupprimerTarifCB.Index : colSupprimerTarifMagasin.Index) && dgv[0, RowIndex].Tag is Tarif)
                dgv[dgv == dgvTarifCB ? colSupprimerTarifCB.Index : colSupprimerTarifMagasin.Index, RowIndex].Value = stateDown ? _ImgSupprimerTarifDown : _ImgSupprimerTarif;

        }

        private void dgvTarifMagasin_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            dgvTarif_CellClick( dgvTarifMagasin, true, e.RowIndex, e.ColumnIndex);
        }
        private void dgvTarifCB_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            dgvTarif_CellClick(dgvTarifCB, false, e.RowIndex, e.ColumnIndex);
        }

        // Permet de gérer un double-clic alors qu'il serait sur la même colonne pour le premier clic.
        private void dgvTarifMagasin_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A double-click on the range or amount column is sent to the edit column, so it opens
            // the same tariff dialog as the edit icon.
            if (e.RowIndex >= 0 && e.ColumnIndex == colMontantTarifMagasin.Index || e.ColumnIndex == colPlageTarifMagasin.Index)
                dgvTarif_CellClick(dgvTarifMagasin, true, e.RowIndex, colModifierTarifMagasin.Index);
        }
        private void dgvTarifCB_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex == colMontantTarifCB.Index || e.ColumnIndex == colPlageTarifCB.Index)
                dgvTarif_CellClick(dgvTarifCB, false, e.RowIndex, colModifierTarifCB.Index);
        }

        /// <summary>
        /// Each of these hover and press handlers forwards to dgvTarif_CellMouseEvent with its own
        /// grid and a pressed or released state.
        /// </summary>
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

        private void btnDupliquer_Click(object sender, EventArgs e)
        {
            // Copies only when the counter tariffs are valid and card payment is on, matching the
            // visibility rule of CheckCopieTarifsPossible.
            if (!_ChkTarifsMagasin)
                return;
            if (!chkPaiementCB.Checked)
                return;

            // Suppression des tarifs CB actuels
            while (_TirageData.TarifsCB.Count > 0)
                _TirageData.SupprimerTarifCB(_TirageData.TarifsCB[0]);

            // Copie de la tarification envisagée en comptoir
            foreach (Tarif tarif in _TirageData.TarifsMagasin)
            {
                Tarif nouveauTarif = new Tarif();
                // Each copy is a new Tarif with Id -1 and type CB; only the quantities and price
                // are taken from the counter tariff.
                nouveauTarif.Id = -1;
                nouveauTarif.QuantiteMinimale = tarif.QuantiteMinimale;
                nouveauTarif.QuantiteMaximale = tarif.QuantiteMaximale;
                nouveauTarif.CoutEnPrix = tarif.CoutEnPrix;
                nouveauTarif.TypeDeTarif = Tarif.TypeTarif.CB;
                _TirageData.AjouterTarifCB(nouveauTarif);
            }
            RemplirGrilleTarif(_TirageData.TarifsCB, dgvTarifCB);
            // Only the card flag changes here, since the counter tariffs are left as they were.
            _ChkTarifsCB = CheckTarificationCBCorrecte();
            btnSuivant.Enabled = NextStepEnabled();
        }

        private void lblFdpcIgnore_Click(object sender, EventArgs e)
        {
            // Clicking the label toggles the box only while it is enabled, so a locked option
            // cannot be changed through its label. The other label handlers follow the same rule.
            if (chkFdpcIgnore.Enabled)
                chkFdpcIgnore.Checked = !chkFdpcIgnore.Checked;
        }

        private void chkFdpcIgnore_CheckedChanged(object sender, EventArgs e)
        {
            // Written straight into the shared data; this option has no validity flag because both
            // states are valid.
            _TirageData.FdpcIgnore = chkFdpcIgnore.Checked;
        }

        private void lblSoldInPackage_Click(object sender, EventArgs e)
        {
            if (chkSoldInPackage.Enabled)
                chkSoldInPackage.Checked = !chkSoldInPackage.Checked;
        }

        private void chkSoldInPackage_CheckedChanged(object sender, EventArgs e)
        {
            // The assignment sets the box's Enabled state and tests it in one step. Because the
            // box is disabled before its text is cleared, the TextChanged handler returns early
            // and does not mark the empty text invalid.
            if (!(txtSoldInPackageQty.Enabled = chkSoldInPackage.Checked))
            {
                txtSoldInPackageQty.Text = "";
                _ChkSoldInPackageQty = true;
                _TirageData.PackQty = null;
            }
            else
            {
                txtSoldInPackageQty.Focus();
                // A checked box starts out invalid until txtSoldInPackageQty_TextChanged accepts a
                // quantity.
                _ChkSoldInPackageQty = false;
            }
            btnSuivant.Enabled = NextStepEnabled();
        }

        private void txtSoldInPackageQty_TextChanged(object sender, EventArgs e)
        {
            // Ignored while the box is disabled, which covers the clearing done when the package
            // option is unchecked.
            if (!txtSoldInPackageQty.Enabled)
                return;

            int packQty;

            _ChkSoldInPackageQty = false;
            // The quantity must be a whole number of at least 2. "1" or "abc" leave the flag false
            // and PackQty unchanged; "12" sets PackQty to 12.
            if (!string.IsNullOrEmpty(txtSoldInPackageQty.Text) && Int32.TryParse(txtSoldInPackageQty.Text, out packQty) && packQty >= 2)
            {
                _TirageData.PackQty = packQty;
                _ChkSoldInPackageQty = true;
            }

            btnSuivant.Enabled = NextStepEnabled();
        }

        #endregion

        /// <summary>
        /// Wired to the quantity box's Leave event and does nothing; the quantity is validated in
        /// TextChanged instead.
        /// </summary>
        private void txtSoldInPackageQty_Leave(object sender, EventArgs e)
        {
            
        }
    }
}
