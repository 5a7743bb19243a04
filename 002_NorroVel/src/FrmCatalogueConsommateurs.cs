/*
 * Shows the photographer's consumer accounts, or the accounts of type TYPEBORNE, in a grid, and
 * lets the user filter, edit, delete, activate and export them through the service client. The
 * constructor resolves the photographer id once, and every later service call reuses it. Loading
 * works in two steps: ChargerCatalogueConsommateurs replaces _Clients from the service, then
 * RemplirGrilleConsommateurs rebuilds every row from _Clients and stores each InfoClient in the
 * Tag of the row's first cell. After an edit or delete, RafraichirGrilleConsommateurs patches just
 * that one entry of _Clients and refills the grid. _IdConsommateurModifie is shared state: a click
 * sets it, a refill uses it to reselect the row and then clears it, and the Shift+F2/F4 shortcut
 * uses it to pick the account for config generation.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.XPath;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using Zenrotix.Tools;
using Zenrotix.TelriTia.ServiceClient.Service;
using System.ServiceModel;
using log4net;

namespace NorroVel
{
    public partial class FrmCatalogueConsommateurs : Form
    {
        /// <summary>
        /// Type codes compared with _TypeCons and Consommateur.TypeCons. TYPEBORNE hides the
        /// first-name filter, retitles the form and adds two CSV columns. TYPECONSOMMATEUR adds the
        /// billing-address block to the export.
        /// </summary>
        public const char TYPEBORNE = 'B';
        public const char TYPECONSOMMATEUR = 'C';

        /// <summary>
        /// One logger for the form; each catch block logs under its own ERRNO tag so log entries
        /// can be traced back to their call site.
        /// </summary>
        static readonly ILog LOGGER = LogManager.GetLogger(typeof(FrmCatalogueConsommateurs));

        /// <summary>
        /// The same client instance is passed to every child dialog opened from this form, so they
        /// all talk to the same endpoint with the same caller.
        /// </summary>
        private NorroVelServiceClient _Service;
        private Demandeur _Demandeur;
        /// <summary>
        /// Set once in the constructor from the caller's login and passed to every count, list and
        /// export call; it is not refreshed afterwards.
        /// </summary>
        private int _PhotId;
        private Translator _Translator;
        /// <summary>
        /// Copy of the constructor's typeClient. It selects which accounts the service returns and
        /// which labels and CSV columns are used.
        /// </summary>
        private char _TypeCons;
        /// <summary>
        /// -1 means no account is remembered. CellClick sets it to the clicked row's id, or to a
        /// neighbour's id after a delete. RemplirGrilleConsommateurs selects that row and resets it
        /// to -1, so after any refill the Shift+F2/F4 shortcut does nothing until the next click.
        /// </summary>
        int _IdConsommateurModifie = -1;
        /// <summary>
        /// Null until the first load. It holds the currently loaded rows and is the only source
        /// used to rebuild the grid; single-row refreshes patch it in place.
        /// </summary>
        List<InfoClient> _Clients;

        /// <summary>
        /// Normal and pressed images for the four action columns, loaded once.
        /// dgvConsommateurs_CellMouseEvent swaps between them, and RemplirGrilleConsommateurs puts
        /// the normal ones in new rows.
        /// </summary>
        private Image _ImgModifier;
        private Image _ImgModifierDown;
        private Image _ImgSupprimer;
        private Image _ImgSupprimerDown;
        private Image _ImgTirages;
        private Image _ImgTiragesDown;
        private Image _ImgPacks;
        private Image _ImgPacksDown;
        
        // Formulaire d'affichage du catalogue des consommateurs
        public FrmCatalogueConsommateurs(NorroVelServiceClient service, Demandeur demandeur, Translator translator, string filtreNomClient, char typeClient)
        {
            // Must run first: everything below touches controls that only exist once the designer
            // code has created them.
            InitializeComponent();

            // Enregistrement du client Service
            _Service = service;
            // Caller identity, passed unchanged as the first argument of every service call made
            // by this form.
            _Demandeur = demandeur;
            _Translator = translator;
            _TypeCons = typeClient;

            // Applies the translated texts before the TYPEBORNE branch below, so the branch's own
            // Text and HeaderText assignments come later and take precedence.
            _Translator.Translation(this, "FrmCatalogueConsommateurs");

            // Chargement ressources
            this.InitRessourcesImages();

            // Récupération des infos sur le photographe
            Photographe infoPhoto =
                _Service.GetPhotographer(_Demandeur, _Demandeur.Login);
            // A blocking service call inside the constructor; there is no try here, so a failure
            // propagates to whoever creates the form.
            _PhotId = infoPhoto.Id;

            // For TYPEBORNE, the first-name filter is hidden and the Prénom column is relabelled,
            // because that column holds a different value for these accounts.
            if (typeClient == TYPEBORNE)
            {
                //Masquer le prenom
                lblFiltrePrenomClient.Visible = false;
                txtFiltrePrenomClient.Visible = false;
                // Looks the column up by the designer Name "colPrenom", so renaming that column in
                // the designer would break this lookup.
                dgvConsommateurs.Columns["colPrenom"].HeaderText = _Translator.GetTranslation("FrmCatalogueConsommateurs.numunic.borne");

                //Renommer le titre de la form
                this.Text = _Translator.GetTranslation("FrmCatalogueConsommateurs.title.borne");
                // The name filter label gets its TYPEBORNE wording; the text box itself is
                // unchanged and still filters on the name.
                lblFiltreNomClient.Text = _Translator.GetTranslation("FrmCatalogueConsommateurs.lblFiltreNomBorne.Text"); 
            }
          

            // A load happens at construction only when a non-empty filter is supplied; otherwise
            // the grid stays empty until the user presses Filtrer or F5.
            if ((filtreNomClient != null) && (filtreNomClient != ""))
            {
                txtFiltreNomClient.Text = filtreNomClient;
                // Goes through the wait-cursor path, so the prompt for large result counts can
                // appear before the form is shown.
                this.RafraichirConsommateurs();
            }

            // Force KeyPreview
            this.dgvConsommateurs.KeyUp += new KeyEventHandler(FrmCatalogueConsommateurs_KeyUp);
        }

        // Initialisation des ressources
        private void InitRessourcesImages()
        {
            // Each image is resolved in two steps: a translation key gives a resource name, then
            // GetDataImage loads the image for that name. Changing an icon therefore only means
            // changing the translated value.
            string sNomResource = "";

            // Chargement des images des boutons pour grilles consommateurs

            // Modifier consommateur
            sNomResource = _Translator.GetTranslation("FrmCatalogueConsommateurs.dgvConsommateurs.IconEditConsommateur");
            // The normal image is placed in every new row; the "Down" variant loaded next is shown
            // while the mouse hovers over or presses the cell.
            this._ImgModifier = _Translator.GetDataImage(sNomResource);

            // Modifier consommateur
            sNomResource = _Translator.GetTranslation("FrmCatalogueConsommateurs.dgvConsommateurs.IconEditConsommateurDown");
            this._ImgModifierDown = _Translator.GetDataImage(sNomResource);

            // Managers tirages
            sNomResource = _Translator.GetTranslation("FrmCatalogueConsommateurs.dgvConsommateurs.IconEditTiragesConsommateur");
            this._ImgTirages = _Translator.GetDataImage(sNomResource);

            // Managers tirages
            sNomResource = _Translator.GetTranslation("FrmCatalogueConsommateurs.dgvConsommateurs.IconEditTiragesConsommateurDown");
            this._ImgTiragesDown = _Translator.GetDataImage(sNomResource);

            // Managers Packs
            sNomResource = _Translator.GetTranslation("FrmCatalogueConsommateurs.dgvConsommateurs.IconEditPacksConsommateur");
            this._ImgPacks = _Translator.GetDataImage(sNomResource);

            // Managers Packs
            sNomResource = _Translator.GetTranslation("FrmCatalogueConsommateurs.dgvConsommateurs.IconEditPacksConsommateurDown");
            this._ImgPacksDown = _Translator.GetDataImage(sNomResource);
            
            // Supprimer consommateurs
            sNomResource = _Translator.GetTranslation("FrmCatalogueConsommateurs.dgvConsommateurs.IconDeleteConsommateur");
            this._ImgSupprimer = _Translator.GetDataImage(sNomResource);

            // Supprimer consommateurs
            sNomResource = _Translator.GetTranslation("FrmCatalogueConsommateurs.dgvConsommateurs.IconDeleteConsommateurDown");
            this._ImgSupprimerDown = _Translator.GetDataImage(sNomResource);
        }

        // Chargement catalogue consommateurs via Service (lance le sablier)
        private void RafraichirConsommateurs()
        {
            // WaitCursor is disposed when the block exits, so the cursor is restored even if
            // loading or filling throws.
            using (new WaitCursor(this))
            {
                // If the load returns early because the user declined a large load, _Clients keeps
                // its previous contents and the next line redraws that older list, or an empty
                // grid if nothing was ever loaded.
                this.ChargerCatalogueConsommateurs();
                this.RemplirGrilleConsommateurs();
            }
        }

        // Chargement catalogue consommateurs via Service (gestion optimisée pour précharger les infos des uniques clients modifiés)
        private void RafraichirGrilleConsommateurs(int idConsommateurModifie, int idConsommateurSupprime)
        {
            // Si un consommateur est modifié, il suffit de recharger ses infos
            if (idConsommateurModifie > 0)
            {
                // Only one service call is made for the edited account instead of reloading the
                // whole filtered list. Example: editing id 42 replaces the entry with Id 42 in
                // _Clients.
                InfoClient consoClient = _Service.GetInfoConsumer(_Demandeur, idConsommateurModifie);

                // FindIndex uses InfoClientFinder's predicate to match on Id; it returns -1 when
                // the account is not in the current list.
                int indexCli = _Clients.FindIndex(new InfoClientFinder(idConsommateurModifie).isInfoClient);
                if (indexCli >= 0)
                {
                    _Clients[indexCli] = consoClient;

                }
                else
                {
                    // An account missing from the current list, for example one excluded by the
                    // filter, is appended, so it becomes visible even if it does not match the
                    // filter.
                    _Clients.Add(consoClient);
                }
                // Rebuilds all rows; _IdConsommateurModifie, set earlier by the click, makes the
                // refill select and scroll to the edited row.
                RemplirGrilleConsommateurs();
            }

            // Si un consommateur a été supprimé il faut enlever le consommateur du tableau 
            if (idConsommateurSupprime > 0)
            {
                // Handled after the edit branch, so a call carrying both ids updates one entry and
                // then removes the other. Callers pass -1 for the id that does not apply.
                int indexCli = _Clients.FindIndex(new InfoClientFinder(idConsommateurSupprime).isInfoClient);
                if (indexCli >= 0)
                {
                    // Only the local list changes here; the server-side delete has already
                    // succeeded by the time this method is called.
                    _Clients.RemoveAt(indexCli);
                    RemplirGrilleConsommateurs();
                }
                // When the id is not in the list, nothing is removed and the grid is not redrawn.
                return;
            }
        }

        // Chargement catalogue consommateurs via Service
        private void ChargerCatalogueConsommateurs()
        {
            // One try covers both the count call and the list call; any failure lands in the catch
            // and leaves an empty list.
            try
            {
                // Récupération des infos sur le filtre
                string nomClient = txtFiltreNomClient.Text;
                string prenomClient = txtFiltrePrenomClient.Text;
                // The count uses the same filter values as the list call below, so the number
                // shown in the prompt matches what will be loaded.
                int nbConsommateurs = _Service.GetInfoNbConsumers(_Demandeur, _PhotId, nomClient, prenomClient, _TypeCons);
                
                // Above 50 matches the user is asked first. Example: with 120 matches, the count
                // is inserted into the translated message through string.Format.
                if(nbConsommateurs > 50)
                {
                    DialogResult drtResultat = MessageBox.Show(string.Format(_Translator.GetTranslation("FrmCatalogueConsommateurs.Message.InfoChargementNombreuxConsommateurs"), nbConsommateurs), 
                        _Translator.GetTranslation("FrmCatalogueConsommateurs.Message.TitreChargementNombreuxConsommateurs"),
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question);
                    // Declining leaves _Clients unchanged, which means the grid is redrawn with
                    // whatever was loaded before.
                    if( drtResultat== DialogResult.No)
                    { return; }
                }

                // A zero count skips the list call and sets an empty list, so the grid is cleared.
                if (nbConsommateurs>0)
                {
                    // The service result is copied into a new List so it can be patched later by
                    // RafraichirGrilleConsommateurs.
                    _Clients = new List<InfoClient>(_Service.GetInfoConsumers(_Demandeur, _PhotId, nomClient, prenomClient, _TypeCons));
                }
                else
                {
                    _Clients = new List<InfoClient>();
                }
            }
            catch (Exception ex)
            {
                // On failure the list is emptied rather than left null, so the grid shows nothing
                // instead of stale rows.
                _Clients = new List<InfoClient>();
                if (LOGGER.IsErrorEnabled) { LOGGER.Error("ERRNO 8000", ex); }
                MessageBox.Show(_Translator.GetTranslation("FrmCatalogueConsommateurs.Message.InfoEchecChargementConsommateurs"), _Translator.GetTranslation("FrmCatalogueConsommateurs.Message.TitreEchecChargementConsommateurs"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        // Remplissage de la grille des consommateurs avec les infos
        private void RemplirGrilleConsommateurs()
        {
            // Rows are always rebuilt from scratch from _Clients; no row object survives a refill.
            this.dgvConsommateurs.Rows.Clear();

            // Reused for each new row in the loop below.
            DataGridViewRow ligne;

            // Stays null unless a row matches _IdConsommateurModifie.
            DataGridViewRow ligneAVoir = null;

            // _Clients is null before the first load, or after a load the user declined when
            // nothing had been loaded yet.
            if ((_Clients != null) && (_Clients.Count > 0))
            {
                foreach (InfoClient ligneConso in _Clients)
                {
                    ligne = new DataGridViewRow();
                    // CreateCells gives the row one cell per grid column, of that column's cell
                    // type, before values are assigned by index.
                    ligne.CreateCells(dgvConsommateurs);

                    // Cell 0 is colModifier, the first column added by the designer. Its Tag
                    // carries the InfoClient that the click, sort and value-changed handlers read
                    // back.
                    ligne.Cells[0].Tag = ligneConso;
                    ligne.Cells[this.colModifier.Index].Value = _ImgModifier;
                    // The checkbox shows the stored active flag; user toggles of this cell are
                    // handled in dgvConsommateurs_CellValueChanged.
                    ligne.Cells[this.colActif.Index].Value = ligneConso.CompteActif;
                    ligne.Cells[this.colTirages.Index].Value = _ImgTirages;
                    ligne.Cells[this.colPacks.Index].Value = _ImgPacks;
                    ligne.Cells[this.colNom.Index].Value = ligneConso.Nom;
                    ligne.Cells[this.colPrenom.Index].Value = ligneConso.Prenom;
                    ligne.Cells[this.colTelephone.Index].Value = ligneConso.Telephone;
                    ligne.Cells[this.colVille.Index].Value = ligneConso.Ville;
                    // The raw SoldePacks value goes into the cell; sorting on this column uses the
                    // value in the Tag, not the cell text.
                    ligne.Cells[this.colSolde.Index].Value = ligneConso.SoldePacks;
                    ligne.Cells[this.colDateCrea.Index].Value = ligneConso.CompteDateCrea;
                    ligne.Cells[this.colSupprimer.Index].Value = _ImgSupprimer;

                    // The row is added only after all its values are set.
                    this.dgvConsommateurs.Rows.Add(ligne);

                    // Remembers the row of the last clicked or edited account so it can be
                    // selected again after the rebuild.
                    if ((_IdConsommateurModifie > 0) && (_IdConsommateurModifie == ligneConso.Id))
                    {
                        ligneAVoir = ligne;
                    }
                }
            }

            // Rows.Clear and re-adding lose the visible order, so the column and direction that
            // were active are applied again; the custom columns go through
            // dgvConsommateurs_SortCompare.
            if (dgvConsommateurs.SortedColumn != null)
            {
                // Tri si besoin
                dgvConsommateurs.Sort(dgvConsommateurs.SortedColumn, (dgvConsommateurs.SortOrder == SortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending));
            }

            // Selection is applied after sorting, because sorting changes row indexes.
            if (ligneAVoir != null)
            {
                // Scroll pour voir le consommateur modifié
                ligneAVoir.Selected = true;
                // Scrolls only when the row is below the visible window. Example: first displayed
                // row 0, 20 rows visible, target row 35: 35 >= 20, so the first displayed row
                // becomes max(0, 35 - 10) = 25, which centres the row. A target row above the
                // window is not scrolled to.
                if (ligneAVoir.Index >= dgvConsommateurs.FirstDisplayedScrollingRowIndex + dgvConsommateurs.DisplayedRowCount(false))
                {
                    dgvConsommateurs.FirstDisplayedScrollingRowIndex = Math.Max(0, (ligneAVoir.Index - (dgvConsommateurs.DisplayedRowCount(false) / 2)));
                }
            }

            // Cleared so a later refill does not reselect the same row; Shift+F2/F4 needs a new
            // click after this.
            _IdConsommateurModifie = -1;
        }

        // Chargement infos d'un consommateur via Service

        private Consommateur ChargerConsommateur(int idConso)
        {
            // Default overload: shows the translated error box on failure.
            return ChargerConsommateur(idConso, true);
        }

        /// <summary>
        /// Returns null on any service error, and every caller checks for null before use. The flag
        /// only controls whether the user sees the message; the error is logged either way.
        /// </summary>
        private Consommateur ChargerConsommateur(int idConso, bool afficherMessageErreur)
        {
            Consommateur resultat = null;

            try
            {
                // Fetches the full Consommateur, which the dialogs and config generation need and
                // which InfoClient alone does not provide.
                resultat = _Service.GetConsumer(_Demandeur, idConso);
            }
            catch (Exception ex)
            {
                resultat = null;
                if (LOGGER.IsErrorEnabled) { LOGGER.Error("ERRNO 8001", ex); }
                if (afficherMessageErreur)
                {
                    MessageBox.Show(_Translator.GetTranslation("FrmCatalogueConsommateurs.Message.InfoEchecChargementConsommateur"), _Translator.GetTranslation("FrmCatalogueConsommateurs.Message.TitreEchecChargementConsommateur"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }

            return resultat;
        }

        // Fermer le catalogue
        private void btnValider_Click(object sender, EventArgs e)
        {
            // The same button is the form's CancelButton, so Escape also reaches this close path.
            this.Close();
        }

        // Traiter clic sur une grille
        private void dgvConsommateurs_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // These three values are collected across the column branches below and decide
            // whether, and how, the list is patched at the end.
            bool modifie = false;
            int idModifie = -1;
            int idSuppr = -1;

            // Garde fou
            if (e.RowIndex < 0) return;

            // Affectation de l'id
            InfoClient consoClient = new InfoClient();

            // Rows without an InfoClient tag are ignored. For any tagged row, whichever column was
            // clicked, the id is remembered so a later refill reselects it and Shift+F2/F4 can use
            // it.
            if (dgvConsommateurs[0, e.RowIndex].Tag is InfoClient)
            {
                consoClient = (InfoClient)(dgvConsommateurs[0, e.RowIndex].Tag);
                _IdConsommateurModifie = consoClient.Id;
            }
            else
            {
                return;
            }

            // Modifier consommateur (tous les écrans)
            if (e.ColumnIndex == colModifier.Index)
            {
                // Reloads the full account; if it fails, the message has already been shown and
                // nothing else happens.
                Consommateur conso = this.ChargerConsommateur(consoClient.Id);

                if (conso != null)
                {

                    // The wizard opens modally, so execution resumes here only after it closes.
                    // The row is marked as modified whatever the user did in the wizard, so it is
                    // always reloaded from the service.
                    FrmNewConsumerWizard frm = new FrmNewConsumerWizard(_Service, _Demandeur, _Translator, conso);
                    frm.MinimizeBox = false;
                    frm.ShowDialog(this);

                    idModifie = consoClient.Id;
                    modifie = true;
                }
            }
            // Modifier consommateur (Tirages uniquement)
            if (e.ColumnIndex == colTirages.Index)
            {
                Consommateur conso = this.ChargerConsommateur(consoClient.Id);

                if (conso != null)
                {
                    // Same wizard as the full edit, but started directly at the print-selection
                    // step.
                    FrmNewConsumerWizard frm = new FrmNewConsumerWizard(_Service, _Demandeur, _Translator, conso, FrmNewConsumerWizard.EcranModification.ETAPE_4_SELECTION_TIRAGES);
                    frm.MinimizeBox = false;
                    frm.ShowDialog(this);

                    idModifie = consoClient.Id;
                    modifie = true;
                }
            }
            // Modifier consommateur (Packs uniquement)
            if (e.ColumnIndex == colPacks.Index)
            {
                Consommateur conso = this.ChargerConsommateur(consoClient.Id);

                if (conso != null)
                {
                    // The packs dialog receives the full account; afterwards the row is reloaded
                    // so a changed balance appears in colSolde.
                    FrmCatalogueConsommateurPacks frm = new FrmCatalogueConsommateurPacks(_Service, _Demandeur, _Translator, conso);
                    frm.ShowDialog(this);

                    idModifie = consoClient.Id;
                    modifie = true;
                }
            }
            // Supprimer consommateur
            if (e.ColumnIndex == colSupprimer.Index)
            {
                // Only Yes deletes; No and Cancel both leave the account untouched.
                DialogResult drtSupp = MessageBox.Show(_Translator.GetTranslation("FrmCatalogueConsommateurs.Message.InfoConfirmationSuppressionConsommateur"), _Translator.GetTranslation("FrmCatalogueConsommateurs.Message.TitreConfirmationSuppressionConsommateur"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (drtSupp == DialogResult.Yes)
                {
                    bool suppOk = false;

                    try
                    {
                        // A false result and an exception both leave suppOk false, which leads to
                        // the failure message below.
                        suppOk = _Service.DeleteConsumer(_Demandeur, consoClient.Id);

                        // Picks the next row as the one to select after the refill, or the
                        // previous row when the deleted row is last. Example: 5 rows, deleting
                        // index 4 gives 4 < 4 false, so index 3; deleting index 2 gives index 3.
                        // With a single row no neighbour is chosen.
                        if (this.dgvConsommateurs.Rows.Count > 1)
                        {
                            InfoClient consoVoisin = (InfoClient)(dgvConsommateurs[0, e.RowIndex + ((e.RowIndex < this.dgvConsommateurs.RowCount - 1) ? 1 : -1)].Tag);
                            _IdConsommateurModifie = consoVoisin.Id;
                        }
                    }
                    catch (Exception ex)
                    {
                        if (LOGGER.IsErrorEnabled) { LOGGER.Error("ERRNO 8002", ex); }
                    }

                    if (!suppOk)
                    {
                        MessageBox.Show(_Translator.GetTranslation("FrmCatalogueConsommateurs.Message.InfoEchecSuppressionConsommateur"), _Translator.GetTranslation("FrmCatalogueConsommateurs.Message.TitreEchecSuppressionConsommateur"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        // Only a confirmed delete removes the row from _Clients; a failed delete
                        // leaves the grid as it is.
                        idSuppr = consoClient.Id;
                        modifie = true;
                    }
                }
            }

            // Si modif on recharge les consommateurs
            if (modifie)
            {
                // Patches a single entry and refills the grid, instead of reloading the whole
                // list.
                this.RafraichirGrilleConsommateurs(idModifie, idSuppr);
            }
        }

        /// <summary>
        /// A double-click on a data row, in any column except edit and delete, is turned into a
        /// click on colModifier and opens the full edit wizard. Header rows (RowIndex -1) are
        /// skipped.
        /// </summary>
        private void dgvConsommateurs_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if ((e.RowIndex >= 0) && (e.ColumnIndex != colSupprimer.Index) && (e.ColumnIndex != colModifier.Index))
            {
                // Ingone les lignes d'entête
                DataGridViewCellEventArgs evtArg = new DataGridViewCellEventArgs(colModifier.Index, e.RowIndex);
                // Sender is null here, which is harmless because dgvConsommateurs_CellClick never
                // reads it.
                this.dgvConsommateurs_CellClick(null, evtArg);
            }
        }

        // Traiter évènement générique pour imager les bouttons de DGV
        private void dgvConsommateurs_CellMouseEvent(DataGridView dgv, bool stateDown, int RowIndex, int ColumnIndex)
        {
            // Garde fou
            if (RowIndex < 0) return;

            // Uniquement sur les lignes de consommateurs
            if ((dgv[0, RowIndex].Tag != null) && (dgv[0, RowIndex].Tag is InfoClient))
            {
                // Only the four image columns react, each swapping to its pressed or normal image;
                // clicks on text and checkbox columns are ignored here.
                if (ColumnIndex == colModifier.Index)
                {
                    dgv[this.colModifier.Index, RowIndex].Value = (stateDown ? this._ImgModifierDown : this._ImgModifier);
                }
                if (ColumnIndex == colTirages.Index && (dgv[0, RowIndex].Tag != null) && (dgv[0, RowIndex].Tag is InfoClient))
                {
                    dgv[this.colTirages.Index, RowIndex].Value = (stateDown ? this._ImgTiragesDown : this._ImgTirages);
                }
                if (ColumnIndex == colPacks.Index && (dgv[0, RowIndex].Tag != null) && (dgv[0, RowIndex].Tag is InfoClient))
                {
                    dgv[this.colPacks.Index, RowIndex].Value = (stateDown ? this._ImgPacksDown : this._ImgPacks);
                }
                if (ColumnIndex == colSupprimer.Index && (dgv[0, RowIndex].Tag != null) && (dgv[0, RowIndex].Tag is InfoClient))
                {
                    dgv[this.colSupprimer.Index, RowIndex].Value = (stateDown ? this._ImgSupprimerDown : this._ImgSupprimer);
                }
            }
        }

        // Traiter appui de la souris sur la grille
        private void dgvConsommateurs_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Pressed state: shows the "Down" image of the cell under the mouse.
            dgvConsommateurs_CellMouseEvent(this.dgvConsommateurs, true, e.RowIndex, e.ColumnIndex);
        }

        // Traiter relâchement de la souris sur la grille
        private void dgvConsommateurs_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Released state: restores the normal image.
            dgvConsommateurs_CellMouseEvent(this.dgvConsommateurs, false, e.RowIndex, e.ColumnIndex);
        }

        // Traiter entrée de la souris sur la zone de la grille (utilisation pour gérer le curseur)
        private void dgvConsommateurs_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            // Changement du curseur uniquement hors entête
            if (e.RowIndex >= 0)
            {
                // The hand cursor marks the clickable columns, including the checkbox. It is reset
                // on every leave, so moving to a text column goes back to the form cursor.
                if ((e.ColumnIndex == colModifier.Index)
                    || (e.ColumnIndex == colTirages.Index)
                    || (e.ColumnIndex == colPacks.Index)
                    || (e.ColumnIndex == colActif.Index)
                    || (e.ColumnIndex == colSupprimer.Index))
                {
                    dgvConsommateurs.Cursor = Cursors.Hand;
                }
            }

            // Entering passes stateDown true, so hovering shows the same "Down" image as pressing;
            // leaving the cell restores the normal one.
            dgvConsommateurs_CellMouseEvent(this.dgvConsommateurs, true, e.RowIndex, e.ColumnIndex);
        }

        // Traiter sortie de la sourisde la zone de la grille (utilisation pour gérer le curseur)
        private void dgvConsommateurs_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            // Restores the form's cursor, which is also the wait cursor while a WaitCursor block
            // is active.
            dgvConsommateurs.Cursor = this.Cursor;

            dgvConsommateurs_CellMouseEvent(this.dgvConsommateurs, false, e.RowIndex, e.ColumnIndex);
        }

        // Traiter la comparaison pour le tri sur la grille des consommateurs
        private void dgvConsommateurs_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            // Sorting compares the InfoClient values from the Tags rather than the displayed
            // cells. Columns not handled below (colDateCrea and the image columns) leave Handled
            // false, so the grid falls back to its own comparison of cell values.
            InfoClient conso1 = (InfoClient)(dgvConsommateurs[0, e.RowIndex1].Tag);
            InfoClient conso2 = (InfoClient)(dgvConsommateurs[0, e.RowIndex2].Tag);

            if (e.Column == this.colActif)
            {
                // Ties are broken by Nom. Example: two rows with the same active state are ordered
                // by name.
                e.SortResult = conso1.CompteActif.CompareTo(conso2.CompteActif);
                if (e.SortResult == 0)
                {
                    e.SortResult = conso1.Nom.CompareTo(conso2.Nom);
                }
                e.Handled = true;
            }
            else if (e.Column == this.colNom)
            {
                // Same name breaks ties on first name, so homonyms sort by Prénom.
                e.SortResult = conso1.Nom.CompareTo(conso2.Nom);
                if (e.SortResult == 0)
                {
                    e.SortResult = conso1.Prenom.CompareTo(conso2.Prenom);
                }
                e.Handled = true;
            }
            else if (e.Column == this.colPrenom)
            {
                e.SortResult = conso1.Prenom.CompareTo(conso2.Prenom);
                if (e.SortResult == 0)
                {
                    e.SortResult = conso1.Nom.CompareTo(conso2.Nom);
                }
                e.Handled = true;
            }
            else if (e.Column == this.colTelephone)
            {
                // The phone number is compared as stored, with Nom as the tiebreaker.
                e.SortResult = conso1.Telephone.CompareTo(conso2.Telephone);
                if (e.SortResult == 0)
                {
                    e.SortResult = conso1.Nom.CompareTo(conso2.Nom);
                }
                e.Handled = true;
            }
            else if (e.Column == this.colVille)
            {
                e.SortResult = conso1.Ville.CompareTo(conso2.Ville);
                if (e.SortResult == 0)
                {
                    e.SortResult = conso1.Nom.CompareTo(conso2.Nom);
                }
                e.Handled = true;
            }
            else if (e.Column == this.colSolde)
            {
                // Compares SoldePacks with its own CompareTo rather than the cell text, with Nom
                // as the tiebreaker.
                e.SortResult = conso1.SoldePacks.CompareTo(conso2.SoldePacks);
                if (e.SortResult == 0)
                {
                    e.SortResult = conso1.Nom.CompareTo(conso2.Nom);
                }
                e.Handled = true;
            }
        }

        /// <summary>
        /// Wired by the designer; it has no body.
        /// </summary>
        private void FrmCatalogueConsommateurs_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        /// <summary>
        /// Attached both to the form and to the grid's KeyUp in the constructor, so the keys work
        /// while the grid has focus.
        /// </summary>
        private void FrmCatalogueConsommateurs_KeyUp(object sender, KeyEventArgs e)
        {
            // F5 reloads with the current filter text, exactly like the Filtrer button.
            if (e.KeyCode == Keys.F5)
            {
                this.RafraichirConsommateurs();
            }

            // Shift+F2 or Shift+F4 generates a config file for the last clicked account; this
            // needs a click since the last refill, because a refill resets the id.
            if (e.KeyCode == Keys.F4 || e.KeyCode == Keys.F2)
            {
                if (e.Shift && _IdConsommateurModifie > 0)
                {
                    // Any exception on this path is caught without a message or a log entry.
                    try
                    {

                        // Shows the standard error box if the load fails, then skips generation
                        // because conso is null.
                        Consommateur conso = this.ChargerConsommateur(_IdConsommateurModifie);

                        string path = "";
                        string configFile = "";

                        // The service endpoint's absolute URI is written into the generated file.
                        string url = _Service.Endpoint.Address.Uri.AbsoluteUri;
                        // Fixed relative language path passed to the generator.
                        string telriTiaLanguagePath = "Languages\\French";

                        if (conso != null)
                        {
                            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
                            // The folder browser starts at the user's documents folder.
                            folderBrowserDialog.RootFolder = System.Environment.SpecialFolder.Personal;
                            folderBrowserDialog.Description = "Select the directory to create the config file";

                            if (folderBrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                            {
                                path = folderBrowserDialog.SelectedPath;
                                // Creates the chosen folder if it does not exist yet, before a
                                // file is written into it.
                                if (!Directory.Exists(path)) Directory.CreateDirectory(path);

                                // Finds a free file name. Example with a setting of "name.ext":
                                // i=0 tries path\name.ext; if that exists, i=1 tries name1.ext,
                                // then name2.ext, and so on. The base name is rebuilt from the
                                // setting on each pass, so suffixes never pile up.
                                int i = 0;
                                do
                                {
                                    configFile = System.IO.Path.Combine(path, Properties.Settings.Default.CONFIG_FILE_TELRITIA);
                                    if (i > 0)
                                    {
                                        configFile = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(configFile), System.IO.Path.GetFileNameWithoutExtension(configFile) + i + System.IO.Path.GetExtension(configFile));
                                    }
                                    i++;
                                } while (System.IO.File.Exists(configFile));

                                // Returns true on success. Passes the account's login and
                                // password, whether the account is TYPEBORNE, and GALLERY_COEFF
                                // formatted with the invariant culture, so the decimal separator
                                // is '.' whatever the machine's locale.
                                if (Zenrotix.Tools.TelriTiaConfigGenerator.CreateConfigFile(configFile, url, conso.Login, conso.Password, (conso.TypeCons == TYPEBORNE), telriTiaLanguagePath, Properties.Settings.Default.GALLERY_COEFF.ToString(System.Globalization.CultureInfo.InvariantCulture)))
                                {

                                    MessageBox.Show("The config file has been generated : " + configFile);
                                    // Opens the target folder through the shell so the user sees
                                    // the new file.
                                    System.Diagnostics.Process.Start(path);
                                }
                                else
                                {
                                    // This message is fixed English text, not a translated one.
                                    MessageBox.Show("An error occured during the generation of the config file ! ");
                                }
                            }
                        }

                    }
                    catch
                    { }
                }
            }
        }

        // Traiter sélection nouveau client
        private void btnNouvelConsommateur_Click(object sender, EventArgs e)
        {
            // For TYPEBORNE, the parent FrmMDI must approve creating a new account first. This
            // relies on the form being hosted as a child of FrmMDI.
            if (_TypeCons == TYPEBORNE && !(this.ParentForm as FrmMDI).newKioskOkMsg(this))
            {
                // A refusal stops here: no wizard is shown and the list is not reloaded.
                return;
            }

            // Constructor overload that takes a type code instead of an existing account, used for
            // creating a new one.
            FrmNewConsumerWizard frm = new FrmNewConsumerWizard(_Service, _Demandeur, _Translator, _TypeCons);
            frm.MinimizeBox = false;
            // Modal; the full reload below runs only after the wizard closes, whatever the
            // outcome, because the new account's id is not known here.
            frm.ShowDialog(this);

            // Rafraichir le catalogue consommateurs (lance le sablier)
            this.RafraichirConsommateurs();
        }
        // Traiter filtrage des consommateurs
        private void btnFiltrer_Click(object sender, EventArgs e)
        {
            // The Filtrer button is also the form's AcceptButton, so pressing Enter in a filter
            // box runs the same reload.
            this.RafraichirConsommateurs();
        }

        /// <summary>
        /// Reentrancy guard: this handler writes back into the same cell when it reverts, and that
        /// write raises CellValueChanged again. The nested call sees the flag and returns, and the
        /// finally block always clears it.
        /// </summary>
        bool m_bInDgvConsommateurs_CellValueChanged = false;
        private void dgvConsommateurs_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (m_bInDgvConsommateurs_CellValueChanged)
                return;

            m_bInDgvConsommateurs_CellValueChanged = true;
            try
            {
                // Changes to header cells (RowIndex -1) are ignored; the finally block still
                // clears the guard.
                if (e.RowIndex < 0)
                    return;

                // The row's InfoClient, used for the id and for the stored active state to restore
                // if needed.
                InfoClient consoClient = (InfoClient)(this.dgvConsommateurs.Rows[e.RowIndex].Cells[0].Tag);

                // Only the checkbox column is editable; every other data column is read-only in
                // the designer.
                if (e.ColumnIndex == this.colActif.Index) // cas de modif d'état d'un consommateur
                {
                    // The new state is read from the cell value, which has already changed by the
                    // time this event fires.
                    bool bNouvelEtatActif = Convert.ToBoolean(this.dgvConsommateurs.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
                    try
                    {
                        // Only switching a TYPEBORNE account on needs the parent's approval;
                        // deactivating is never blocked. A refusal puts the stored value back into
                        // the cell.
                        if (bNouvelEtatActif && _TypeCons == TYPEBORNE && !(this.ParentForm as FrmMDI).newKioskOkMsg(this))
                        {
                            this.dgvConsommateurs.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = consoClient.CompteActif;
                            return;
                        }

                        // Sends the change to the server, then reloads just this account so the
                        // grid shows what the server stored.
                        _Service.ModifyConsumerActif(_Demandeur, consoClient.Id, bNouvelEtatActif);
                        RafraichirGrilleConsommateurs(consoClient.Id, -1);
                    }
                    catch (Exception ex)
                    {
                        if (LOGGER.IsErrorEnabled) { LOGGER.Error("ERRNO 8003", ex); }
                        // On failure the user is told, then the cell is reset to the last known
                        // state. This is wrapped again so an error during the reset is ignored.
                        MessageBox.Show(_Translator.GetTranslation("FrmCatalogueConsommateurs.Message.InfoEchecModificationConsommateur"), _Translator.GetTranslation("FrmCatalogueConsommateurs.Message.TitreEchecModificationConsommateur"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        try
                        {

                            this.dgvConsommateurs.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = consoClient.CompteActif;
                        }
                        catch { }
                    }
                }
            }
            finally
            { m_bInDgvConsommateurs_CellValueChanged = false; }


        }

        //traiter l'ajout des quotes pour éviter les caches hexdecimaux avec excel
        private string AddQuote(object value)
        {
            // Null and empty values both give "", so empty fields stay empty instead of getting a
            // lone apostrophe.
            string strRes = "";
            if (value != null)
            {
                strRes = value.ToString();
            }
            if (strRes != "")
            {
                // A leading apostrophe makes a spreadsheet treat the field as text. Example:
                // "01234" becomes "'01234" and keeps its leading zero.
                strRes = "'" + strRes;
            }
            return strRes;
        }

        // Traiter export catalogue
        private void btnExporter_Click(object sender, EventArgs e)
        {
            // Paging cursor: 0 for the first batch, then the Id of the last exported account.
            int id = 0;
            // Used only as the progress bar maximum.
            int nbConso = 0;
            string exportCSVFile = "";
            string chemin = "";
            string fichier = "";

            // Récupération répertoire Mes documents pour stocker le fichier
            chemin = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);

            // Kept in a variable so the wait cursor can be stopped before a message box is shown.
            using (WaitCursor waitCursor = new WaitCursor(this))
            {
                // Entête CSV
                exportCSVFile += _Translator.GetTranslation("FrmCatalogueConsommateurs.Export.ColNumero") + ";";
                exportCSVFile += _Translator.GetTranslation("FrmCatalogueConsommateurs.Export.ColNom") + ";";
                if (_TypeCons == TYPECONSOMMATEUR)
                {
                    exportCSVFile += _Translator.GetTranslation("FrmCatalogueConsommateurs.Export.ColPrenom") + ";";
                }
                else
                {
                    exportCSVFile += _Translator.GetTranslation("FrmCatalogueConsommateurs.Export.ColBorneId") + ";";
                }
                exportCSVFile += _Translator.GetTranslation("FrmCatalogueConsommateurs.Export.ColActif") + ";";
                exportCSVFile += _Translator.GetTranslation("FrmCatalogueConsommateurs.Export.ColEmail") + ";";
                exportCSVFile += _Translator.GetTranslation("FrmCatalogueConsommateurs.Export.ColCE") + ";";
                exportCSVFile += _Translator.GetTranslation("FrmCatalogueConsommateurs.Export.ColLogin") + ";";
                if (_TypeCons == TYPEBORNE)
                {
                    exportCSVFile += _Translator.GetTranslation("FrmCatalogueConsommateurs.Export.ColBorneModeComm") + ";";
                    exportCSVFile += _Translator.GetTranslation("FrmCatalogueConsommateurs.Export.ColBorneIp") + ";";
                }
                exportCSVFile += _Translator.GetTranslation("FrmCatalogueConsommateurs.Export.ColOrigine") + ";";
                exportCSVFile += _Translator.GetTranslation("FrmCatalogueConsommateurs.Export.ColSolde") + ";";
                exportCSVFile += _Translator.GetTranslation("FrmCatalogueConsommateurs.Export.ColNombreCommandes") + ";";
                exportCSVFile += _Translator.GetTranslation("FrmCatalogueConsommateurs.Export.ColTypeTirages") + ";";
                exportCSVFile += _Translator.GetTranslation("FrmCatalogueConsommateurs.Export.ColDateDerniereCommande") + ";";
                exportCSVFile += _Translator.GetTranslation("FrmCatalogueConsommateurs.Export.ColNombreFichiers") + ";";
                exportCSVFile += _Translator.GetTranslation("FrmCatalogueConsommateurs.Export.ColTailleFichiers") + ";";
                exportCSVFile += _Translator.GetTranslation("FrmCatalogueConsommateurs.Export.ColMontantTotalPacks") + ";";
                exportCSVFile += _Translator.GetTranslation("FrmCatalogueConsommateurs.Export.ColMontantTotalEuros") + ";";

                exportCSVFile += _Translator.GetTranslation("FrmCatalogueConsommateurs.Export.ColTypeAdresse") + ";";
                exportCSVFile += _Translator.GetTranslation("FrmCatalogueConsommateurs.Export.ColDestinataire") + ";";
                exportCSVFile += _Translator.GetTranslation("FrmCatalogueConsommateurs.Export.ColComplement1") + ";";
                exportCSVFile += _Translator.GetTranslation("FrmCatalogueConsommateurs.Export.ColComplement2") + ";";
                exportCSVFile += _Translator.GetTranslation("FrmCatalogueConsommateurs.Export.ColRue") + ";";
                exportCSVFile += _Translator.GetTranslation("FrmCatalogueConsommateurs.Export.ColBP") + ";";
                exportCSVFile += _Translator.GetTranslation("FrmCatalogueConsommateurs.Export.ColCP") + ";";
                exportCSVFile += _Translator.GetTranslation("FrmCatalogueConsommateurs.Export.ColVille") + ";";
                exportCSVFile += _Translator.GetTranslation("FrmCatalogueConsommateurs.Export.ColPays") + ";";
                exportCSVFile += _Translator.GetTranslation("FrmCatalogueConsommateurs.Export.ColTelephone") + ";";
                if (_TypeCons == TYPECONSOMMATEUR)
                {
                    exportCSVFile += _Translator.GetTranslation("FrmCatalogueConsommateurs.Export.ColTypeAdresse") + ";";
                    exportCSVFile += _Translator.GetTranslation("FrmCatalogueConsommateurs.Export.ColDestinataire2") + ";";
                    exportCSVFile += _Translator.GetTranslation("FrmCatalogueConsommateurs.Export.ColComplement21") + ";";
                    exportCSVFile += _Translator.GetTranslation("FrmCatalogueConsommateurs.Export.ColComplement22") + ";";
                    exportCSVFile += _Translator.GetTranslation("FrmCatalogueConsommateurs.Export.ColRue2") + ";";
                    exportCSVFile += _Translator.GetTranslation("FrmCatalogueConsommateurs.Export.ColBP2") + ";";
                    exportCSVFile += _Translator.GetTranslation("FrmCatalogueConsommateurs.Export.ColCP2") + ";";
                    exportCSVFile += _Translator.GetTranslation("FrmCatalogueConsommateurs.Export.ColVille2") + ";";
                    exportCSVFile += _Translator.GetTranslation("FrmCatalogueConsommateurs.Export.ColPays2") + ";";
                    // The last billing heading has no trailing ';', which matches the row loop,
                    // where the last billing field also has none.
                    exportCSVFile += _Translator.GetTranslation("FrmCatalogueConsommateurs.Export.ColTelephone2");
                }
                // Rows end with "\n" only, not "\r\n".
                exportCSVFile += "\n";

                try
                {
                    // Ajout les barres de progression
                    pbExport.Left = this.btnExporter.Left;
                    // The progress bar takes the export button's place while the export runs,
                    // which also stops a second click.
                    pbExport.Visible = true;
                    btnExporter.Visible = false;

                    // Liste des infos sur les consommateurs à exporter
                    List<InfoExportClient> listeConso = new List<InfoExportClient>(_Service.GetInfoExportConsumers(_Demandeur, _PhotId, id, _TypeCons));

                    // Nombre de consommateurs à exporter
                    nbConso = _Service.GetInfoNbConsumers(_Demandeur, _PhotId, "", "", _TypeCons);

                    // Affichage de la barre de progression
                    pbExport.Maximum = nbConso;
                    // Starts empty; each exported account adds one step.
                    pbExport.Value = 0;

                    // Les réponses possibles oui et non
                    string reponseOui = _Translator.GetTranslation("UcNewConsumerWizardStep2.rdoOui.Text");
                    // Yes/No and the other answer labels reuse the wizards' translations, so the
                    // export uses the same wording as the screens.
                    string reponseNon = _Translator.GetTranslation("UcNewConsumerWizardStep2.rdoNon.Text");
                    string reponseCB = _Translator.GetTranslation("UcAssistantWizardStep1.rdoCB.Text");
                    string reponsePrix = _Translator.GetTranslation("UcAssistantWizardStep1.rdoPrix.Text");
                    string reponsePacks = _Translator.GetTranslation("UcAssistantWizardStep1.rdoPacks.Text");
                    string reponseAdrCourante = _Translator.GetTranslation("UcNewConsumerWizardStep2.TypeAdresse.Courante");
                    string reponseAdrFacturation = _Translator.GetTranslation("UcNewConsumerWizardStep2.TypeAdresse.Facturation");
                    // Used when an account has no origin.
                    string reponseOriginesInconnues = _Translator.GetTranslation("FrmCatalogueConsommateurs.Export.OrigineMagasin");

                    // Transformation de liste de consommateurs en string CSV
                    while (listeConso.Count > 0)
                    {
                        // Parcours des consommateurs
                        foreach (InfoExportClient conso in listeConso)
                        {
                            // On met à jour la barre de progression
                            pbExport.Value += 1;

                            // On ajoute les infos du consommateur
                            exportCSVFile += conso.Numero + ";";
                            // For TYPEBORNE accounts, the borne-id column holds the Prenom value,
                            // as in the grid.
                            exportCSVFile += conso.Nom + ";";
                            exportCSVFile += conso.Prenom + ";";
                            // Boolean flags are written as the translated yes/no words rather than
                            // true/false.
                            exportCSVFile += (conso.CompteActif ? reponseOui : reponseNon) + ";";
                            exportCSVFile += conso.Email + ";";
                            exportCSVFile += (conso.CompteComiteEntreprise ? reponseOui : reponseNon) + ";";
                            exportCSVFile += conso.Login + ";";
                            if (_TypeCons == TYPEBORNE)
                            {
                                exportCSVFile += conso.BorneModeComm + ";";
                                exportCSVFile += conso.BorneIp + ";";
                            }
                            // Both a null and an empty origin are written as the translated
                            // default.
                            if (conso.Origine != null && conso.Origine != "")
                            {
                                exportCSVFile += conso.Origine + ";";
                            }
                            else
                            {
                                exportCSVFile += reponseOriginesInconnues + ";";
                            }
                            exportCSVFile += conso.SoldePacks + ";";
                            exportCSVFile += conso.NombreCommandes + ";";
                            switch (conso.TypeTirages)
                            {
                                // Maps the print type to its translated label; aucun writes an
                                // empty field.
                                case Tarif.TypeTarif.monnaie: exportCSVFile += reponseCB + ";"; break;
                                case Tarif.TypeTarif.prix: exportCSVFile += reponsePrix + ";"; break;
                                case Tarif.TypeTarif.packs: exportCSVFile += reponsePacks + ";"; break;
                                case Tarif.TypeTarif.aucun: exportCSVFile += ";"; break;
                            }
                            // Year 1 is DateTime's default value, written as an empty field. Other
                            // dates are formatted with the current culture through string
                            // concatenation.
                            if (conso.DateDerniereCommande.Year != 1) exportCSVFile += conso.DateDerniereCommande + ";";
                            else exportCSVFile += ";";
                            exportCSVFile += conso.NombreFichiers + ";";
                            // Divides by 1024 and rounds to 3 decimals. Example: 2049 becomes
                            // 2.0009765625, which is written as 2.001; 1536 becomes 1.5.
                            exportCSVFile += Math.Round(((decimal)conso.TailleFichiers / 1024), 3) + ";";
                            exportCSVFile += conso.MontantTotalPacks + ";";
                            exportCSVFile += conso.MontantTotalEuros + ";";
                            exportCSVFile += reponseAdrCourante + ";";
                            exportCSVFile += conso.AdresseCouranteIdentite + ";";
                            exportCSVFile += conso.AdresseCouranteComplementAdresse1 + ";";
                            exportCSVFile += conso.AdresseCouranteComplementAdresse2 + ";";
                            exportCSVFile += conso.AdresseCouranteRue + ";";
                            exportCSVFile += conso.AdresseCouranteBoitePostale + ";";
                            // Postal codes and phone numbers go through AddQuote so leading zeros
                            // survive in a spreadsheet.
                            exportCSVFile += AddQuote(conso.AdresseCouranteCodePostal) + ";";
                            exportCSVFile += conso.AdresseCouranteVille + ";";
                            exportCSVFile += conso.AdresseCourantePays + ";";
                            exportCSVFile += AddQuote(conso.AdresseCouranteTelephone) + ";";
                            if (_TypeCons == TYPECONSOMMATEUR)
                            {
                                exportCSVFile += reponseAdrFacturation + ";";
                                exportCSVFile += conso.AdresseFacturationIdentite + ";";
                                exportCSVFile += conso.AdresseFacturationComplementAdresse1 + ";";
                                exportCSVFile += conso.AdresseFacturationComplementAdresse2 + ";";
                                exportCSVFile += conso.AdresseFacturationRue + ";";
                                exportCSVFile += conso.AdresseFacturationBoitePostale + ";";
                                exportCSVFile += AddQuote(conso.AdresseFacturationCodePostal) + ";";
                                exportCSVFile += conso.AdresseFacturationVille + ";";
                                exportCSVFile += conso.AdresseFacturationPays + ";";
                                exportCSVFile += AddQuote(conso.AdresseFacturationTelephone);
                            }
                            // Each account becomes one line of the file.
                            exportCSVFile += "\n";

                            // On mémorise le dernier identifiant,
                            // pour prochaine requête
                            id = conso.Id;
                        }

                        // On recherche la prochaine liste de consommateurs
                        listeConso = new List<InfoExportClient>(_Service.GetInfoExportConsumers(_Demandeur, _PhotId, id, _TypeCons));
                    }

                    // Récupération du path
                    fichier = Path.Combine(chemin, _Translator.GetTranslation("FrmCatalogueConsommateurs.Export.NomFichier"));
                    // The file name comes from a translation, so ".csv" is appended when it is
                    // missing; the check ignores case.
                    if (!fichier.ToLower().EndsWith(".csv"))
                        fichier += ".csv";

                    // Création du fichier csv
                    bool fichierSauvegarde = false;
                    // At most two attempts: the first uses the translated name, the second a
                    // numbered name chosen in the catch.
                    for (int j = 0; !fichierSauvegarde && j < 2; j++)
                    {
                        try
                        {
                            // Overwrites any existing file and writes with the platform default
                            // encoding.
                            StreamWriter csvFile = new StreamWriter(fichier, false, Encoding.Default);
                            csvFile.Write(exportCSVFile);
                            csvFile.Close();
                            fichierSauvegarde = true;
                        }
                        catch (Exception ex)
                        {
                            if (LOGGER.IsErrorEnabled) { LOGGER.Error("ERRNO 8004", ex); }
                            // Strips the ".csv" guaranteed above and looks for the first free
                            // number. Example: export.csv is locked and export1.csv exists, so the
                            // next try is export2.csv.
                            fichier = fichier.Substring(0, fichier.Length - 4);
                            int i = 1;
                            while (File.Exists(fichier + i.ToString() + ".csv")) i++;
                            fichier = fichier + i.ToString() + ".csv";
                        }
                    }

                    // On masque la barre de progression
                    pbExport.Visible = false;
                    // The button is shown again before any message appears.
                    btnExporter.Visible = true;

                    // Both attempts failed: the message box appears after the wait cursor is
                    // stopped.
                    if (!fichierSauvegarde)
                    {
                        // Echec de l'écriture
                        waitCursor.Stop();
                        MessageBox.Show(_Translator.GetTranslation("FrmCatalogueConsommateurs.Message.InfoEchecExport"), _Translator.GetTranslation("FrmCatalogueConsommateurs.Message.TitreEchecExport"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }

                    // Générer un process pour ouvrir le fichier dans Excel
                    System.Diagnostics.Process proc = new System.Diagnostics.Process();
                    // The process is given the CSV path itself as its file name, so it relies on
                    // the file being opened through its association.
                    proc.StartInfo.FileName = fichier;
                    try
                    {
                        proc.StartInfo.CreateNoWindow = false;
                        // Setting EnableRaisingEvents is wrapped on its own, so a failure there
                        // does not stop the start.
                        try { proc.EnableRaisingEvents = true; }
                        catch { }
                        proc.Start();
                    }
                    catch (Exception ex)
                    {
                        // Opening failed, but the file was written, so the user gets its path
                        // instead of an error.
                        LOGGER.Error("ERRNO 8005", ex);
                        // Le fichier est créé, on indique son emplacement
                        waitCursor.Stop();
                        MessageBox.Show(string.Format(_Translator.GetTranslation("FrmCatalogueConsommateurs.Message.InfoReussiteExport"), fichier), _Translator.GetTranslation("FrmCatalogueConsommateurs.Message.TitreReussiteExport"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    // On masque la barre de progression
                    pbExport.Visible = false;
                    // Any failure during the header, the paging or the service calls ends here;
                    // nothing has been written to disk at that point, because the file is written
                    // only after all pages are collected.
                    btnExporter.Visible = true;
                    if (LOGGER.IsErrorEnabled) { LOGGER.Error("ERRNO 8006", ex); }
                    // Echec de l'écriture
                    waitCursor.Stop();
                    MessageBox.Show(_Translator.GetTranslation("FrmCatalogueConsommateurs.Message.InfoEchecExport"), _Translator.GetTranslation("FrmCatalogueConsommateurs.Message.TitreEchecExport"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
        }

        private void FrmCatalogueConsommateurs_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Unless another handler cancelled the close, the window is set back to Normal state
            // before it closes.
            if (!e.Cancel)
            {
                WindowState = FormWindowState.Normal;
            }
        }

        // Comparaison pour la recherche de la liste des consommateurs
        internal class InfoClientFinder
        {
            /// <summary>
            /// The id to match, fixed by the constructor; isInfoClient is passed to List.FindIndex
            /// as the predicate.
            /// </summary>
            public int id;
            public InfoClientFinder(int idConso)
            {
                id = idConso;
            }

            public bool isInfoClient(InfoClient ic)
            {
                // Matches on Id only, so an entry loaded earlier is still found after the
                // account's other fields change.
                return (ic.Id == id);
            }
        }
    }
}
