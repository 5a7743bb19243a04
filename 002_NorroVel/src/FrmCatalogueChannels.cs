/*
 * Lists the channels of the photographer whose login matches the requester in a read-only grid,
 * and opens FrmChannel dialogs to create, edit or duplicate them, or deletes them through the
 * service. The constructor resolves the photographer id once, then RafraichirChannels reloads both
 * service lists and rebuilds the grid. Cell 0 of each row carries its Channel object in Tag, and
 * the click, sort and duplicate handlers read that object rather than the displayed text. The
 * handlers store the id of the row to reselect in _IdChannelModifie before a refresh;
 * RemplirGrilleChannels consumes it and resets it to -1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using NorroVel.Properties;
using Zenrotix.TelriTia.ServiceClient.Service;

using log4net;
using Zenrotix.Tools;

namespace NorroVel
{
    public partial class FrmCatalogueChannels : Form
    {
        #region Attributs

        #region Statics

        /// <summary>
        /// Entries from this form are logged under the FrmChannel type's logger name.
        /// </summary>
        private static readonly ILog LOGGER = LogManager.GetLogger(typeof(FrmChannel));

        #endregion

        #region Privee

        /// <summary>
        /// These fields are set once in the constructor and passed on unchanged to every FrmChannel
        /// dialog opened from here.
        /// </summary>
        private NorroVelServiceClient _Service = null;

        private Demandeur _Demandeur = null;

        /// <summary>
        /// The photographer id, resolved from the requester's login, scopes both channel queries
        /// and is stamped on new channels.
        /// </summary>
        private int _PhotId;

        private Translator _Translator = null;

        /// <summary>
        /// The full channel list, replaced on each reload; RemplirGrilleChannels builds one row per
        /// entry.
        /// </summary>
        private List<Channel> _Channels = null;

        /// <summary>
        /// These are channel numbers, not ids: the delete check compares them with Channel.Numero.
        /// </summary>
        private List<int> _ChannelsAffectes = null;
        
        /// <summary>
        /// Id of the row to select after the next grid fill; -1, or any value not above 0, means no
        /// row is selected.
        /// </summary>
        private int _IdChannelModifie = -1;

        /// <summary>
        /// Each pair has a normal and a pressed image, which the mouse handlers swap in the edit
        /// and delete cells.
        /// </summary>
        private Image _ImgModifier, _ImgSupprimer, _ImgModifierDown, _ImgSupprimerDown;

        #endregion

        #endregion
        #region Constructeur

        /// <summary>
        /// Constructeur de FrmCatalogueChannels.
        /// </summary>
        /// <param name="service">Service de communication.</param>
        /// <param name="demandeur">Demandeur.</param>
        /// <param name="translator">Traducteur des messages.</param>
        public FrmCatalogueChannels(NorroVelServiceClient service, Demandeur demandeur, Translator translator)
        {
            // Controls must exist before the translator walks the form and before the grid is
            // filled.
            InitializeComponent();

            _Service = service; 
            _Demandeur = demandeur;
            _Translator = translator;

            // The translator is handed the form itself so it can translate the form's own text.
            _Translator.Translation(this);

            // The images must be loaded before the first fill, otherwise the edit and delete cells
            // would get null values.
            InitRessourcesImages();

            // Unlike the channel load, this call has no try block, so a service failure here
            // leaves the constructor with an exception.
            Photographe photographe = _Service.GetPhotographer(_Demandeur, _Demandeur.Login);
            _PhotId = photographe.Id;

            // The first load runs only after _PhotId is known, since both queries use it.
            RafraichirChannels();
        }

       /*
        * Creation des icones en rapport avec la traduction choisie
        */
        private void InitRessourcesImages()
        {
            string sImgModifier = ""; string sImgSupprimer = "";

            // Each icon goes through two steps: the translation key gives an image name, and
            // GetDataImage turns that name into the image.
            sImgModifier = _Translator.GetTranslation("FrmCatalogueChannels.dgvChannels.IconEditChannel");
            _ImgModifier = _Translator.GetDataImage(sImgModifier);
            sImgModifier = _Translator.GetTranslation("FrmCatalogueChannels.dgvChannels.IconEditChannelDown");
            _ImgModifierDown = _Translator.GetDataImage(sImgModifier);

            sImgSupprimer = _Translator.GetTranslation("FrmCatalogueChannels.dgvChannels.IconDeleteChannel");
            _ImgSupprimer = _Translator.GetDataImage(sImgSupprimer);
            sImgSupprimer = _Translator.GetTranslation("FrmCatalogueChannels.dgvChannels.IconDeleteChannelDown");
            _ImgSupprimerDown = _Translator.GetDataImage(sImgSupprimer);
        }
        #endregion

        #region Methodes

        #region Methodes Privees

        /// <summary>
        /// Met a jour la grille des channels
        /// </summary>
        private void RafraichirChannels()
        {
            // The load must run first, because the grid is built from the lists it replaces.
            using( new WaitCursor(this) )
            {
                // Chargement du catalogue des Channels
                ChargerCatalogueChannels();

                // Remplissage de la grille
                RemplirGrilleChannels();
            }
        }

        /// <summary>
        /// Remplissage du catalogue des channels
        /// </summary>
        private void ChargerCatalogueChannels()
        {
            // The two lists are always replaced together: if either call throws, the catch resets
            // both to empty lists.
            try
            {
                // Recuperation des numeros de channels
                _Channels = new List<Channel>(_Service.GetChannels(_Demandeur, _PhotId));
                _ChannelsAffectes = new List<int>(_Service.GetChannelsWithPrints(_Demandeur, _PhotId));
            }
            catch(Exception e)
            {
                // Initialisation a une liste vide
                _Channels = new List<Channel>();
                // With empty lists the grid shows no rows and no channel counts as in use for the
                // delete check.
                _ChannelsAffectes = new List<int>();

                if (LOGGER.IsErrorEnabled)
                {
                    LOGGER.Error("ERRNO 7101", e);
                }

                // The user is told of the failure, but the form stays open with an empty grid.
                MessageBox.Show(_Translator.GetTranslation("FrmCatalogueChannels.Message.InfoEchecChargementChannels"), _Translator.GetTranslation("FrmCatalogueChannels.Message.TitreEchecChargementChannels"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Remplissage de la grille
        /// </summary>
        private void RemplirGrilleChannels()
        {
            // Vidage de la grille
            dgvChannels.Rows.Clear();

            // Ajout des lignes
            DataGridViewRow LigneChannel;
            // Keeps the row matching _IdChannelModifie so it can be selected after sorting moves
            // the rows.
            DataGridViewRow LigneAAfficher = null;

            foreach (Channel Channel in _Channels)
            {
                LigneChannel = new DataGridViewRow();
                LigneChannel.CreateCells(dgvChannels);

                // Cell 0 is the edit image column, the first one added to the grid; its Tag holds
                // the Channel for the other handlers.
                LigneChannel.Cells[0].Tag = Channel;
                LigneChannel.Cells[colModifierChannel.Index].Value = _ImgModifier;
                // The number is padded to three digits, for example 7 becomes "007".
                LigneChannel.Cells[colNumChannel.Index].Value = Channel.Numero.ToString("000");
                LigneChannel.Cells[colLargeurChannel.Index].Value = Channel.Largeur.ToString();
                LigneChannel.Cells[colLongueurChannel.Index].Value = Channel.Longueur.ToString();
                // Rates show two decimals, for example 0.5 becomes "0.50"; the separator follows
                // the current culture.
                LigneChannel.Cells[colTxResizeChannel.Index].Value = Channel.TauxReduction.ToString("0.00");
                LigneChannel.Cells[colTxCompressionChannel.Index].Value = Channel.TauxCompression.ToString("0.00");
                LigneChannel.Cells[colSupprimerChannel.Index].Value = _ImgSupprimer;
                
                dgvChannels.Rows.Add(LigneChannel);

                // Only ids above 0 match, so the reset value -1 never selects a row.
                if (_IdChannelModifie > 0 && _IdChannelModifie == Channel.Id)
                    LigneAAfficher = LigneChannel;
            }

            // Restaurer le tri
            if (dgvChannels.SortedColumn != null)
            {
                // If a column was sorted before the refresh, the new rows are sorted again by the
                // same column and direction through dgvChannels_SortCompare. This must happen
                // before the selection step, because it reads the row's index after the sort.
                dgvChannels.Sort(dgvChannels.SortedColumn,
                    dgvChannels.SortOrder == SortOrder.Ascending ?
                    System.ComponentModel.ListSortDirection.Ascending : System.ComponentModel.ListSortDirection.Descending);
            }

            // Positionnement sur la ligne du channel
            if (LigneAAfficher != null)
            {
                // MultiSelect is false, so selecting this row clears any other selection.
                LigneAAfficher.Selected = true;
                // The grid scrolls only when the row lies below the visible rows. For example,
                // with row 10 first and 15 rows shown, row 30 passes the test (30 >= 25), and the
                // first shown row becomes max(0, 30 - 15/2) = 23, which places the row near the
                // middle.
                if (LigneAAfficher.Index >= dgvChannels.FirstDisplayedScrollingRowIndex + dgvChannels.DisplayedRowCount(false))
                {
                    dgvChannels.FirstDisplayedScrollingRowIndex = Math.Max(0,
                        LigneAAfficher.Index - dgvChannels.DisplayedRowCount(false) / 2);
                }
            }

            // Reinit push edit speciale
            _IdChannelModifie = -1;
        }

        #endregion

        #region 2/ Evenements

        /// <summary>
        /// Close raises FrmCatalogueChannels_FormClosing.
        /// </summary>
        private void btnValider_Click(object sender, EventArgs e)
        {
            // Fermeture de l'ecran
            Close();
        }

        #region Evenements grille out

        /// <summary>
        /// Gestion du clic sur une cellule
        /// </summary>
        private void dgvChannels_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            bool Refresh = false;

            // Header clicks arrive with RowIndex -1 and are ignored.
            if (e.RowIndex < 0)
            {
                return;
            }

            // Clic sur editer
            if(e.ColumnIndex == colModifierChannel.Index)
            {
                // If the row's Tag is not a Channel, the dialog gets a fresh Channel that carries
                // only the photographer id.
                Channel Channel = new Channel();

                // Recuperation du channel ?
                if (dgvChannels[0, e.RowIndex].Tag is Channel)
                {
                    Channel = (Channel)dgvChannels[0, e.RowIndex].Tag;
                    // The edited channel's id is kept so the refresh after the dialog reselects
                    // its row.
                    _IdChannelModifie = Channel.Id;
                }
                else
                {
                    Channel.PhotographeId = _PhotId;
                }

                // Ouverture de la boite de dialogue FrmChannel
                FrmChannel maBoite = new FrmChannel(_Service, _Demandeur, _Translator, Channel);                
                maBoite.MinimizeBox = false;
                // ShowDialog blocks until the dialog closes, so the refresh below always runs
                // after any change it made, whatever the dialog result.
                maBoite.ShowDialog(this);

                // A la fermeture, mise a jour des channels
                Refresh = true;
            }

            // Clic sur suppression
            if (e.ColumnIndex == colSupprimerChannel.Index && dgvChannels[0, e.RowIndex].Tag != null && dgvChannels[0, e.RowIndex].Tag is Channel)
            {
                // A channel whose number is in _ChannelsAffectes cannot be deleted; the user gets
                // a warning instead of a confirmation prompt.
                Channel channel = (Channel)dgvChannels[0, e.RowIndex].Tag;
                // Si le channel est utili, on ne le supprime pas
                bool canDelete = !_ChannelsAffectes.Contains(channel.Numero);

                if (canDelete)
                {
                    // Only Yes deletes; No and Cancel both leave the channel untouched and skip
                    // the refresh.
                    DialogResult dr = MessageBox.Show(_Translator.GetTranslation("FrmCatalogueChannels.Message.InfoConfirmationSuppressionChannel"), _Translator.GetTranslation("FrmCatalogueChannels.Message.TitreConfirmationSuppressionChannel"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    if (dr == DialogResult.Yes)
                    {
                        // res stays false if the service throws, so both a false return and an
                        // exception lead to the failure message.
                        bool res = false;
                        try
                        {
                            res = _Service.DeleteChannel(_Demandeur, channel.Id);
                            // Positionnement sur la ligne suivante ou precedente
                            if (dgvChannels.Rows.Count > 1)
                            {
                                // The neighbour is taken from the grid as it is before the
                                // refresh. For example, with 5 rows, deleting row 4, the last,
                                // selects row 3, and deleting row 1 selects row 2. The Count > 1
                                // test ensures a neighbour exists.
                                Channel chan = (Channel)dgvChannels[0, e.RowIndex + (e.RowIndex < dgvChannels.RowCount - 1 ? 1 : -1)].Tag;
                                _IdChannelModifie = chan.Id;
                            }
                        }
                        catch (Exception eeee)
                        {
                            if (LOGGER.IsErrorEnabled)
                            {
                                LOGGER.Error("ERRNO 7103", eeee);
                            }
                        }

                        // The refresh below still runs after a failure, so the grid shows the
                        // service's current state.
                        if (!res)
                        {
                            MessageBox.Show(_Translator.GetTranslation("FrmCatalogueChannels.Message.InfoEchecSuppressionChannel"), _Translator.GetTranslation("FrmCatalogueChannels.Message.TitreEchecSuppressionChannel"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }

                        // A la fermeture, mise a jour des channels
                        Refresh = true;
                    }
                }
                else
                {
                    MessageBox.Show(_Translator.GetTranslation("FrmCatalogueChannels.Message.InfoSuppressionImpossible"), _Translator.GetTranslation("FrmCatalogueChannels.Message.TitreSuppressionImpossible"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }

            // One refresh serves both the edit and the delete paths.
            if (Refresh)
            {
                RafraichirChannels();
            }
        }

        // Edition des informations du channel
        private void dgvChannels_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A double click on a data cell replays the edit path of dgvChannels_CellClick with
            // the edit column index. The image columns are left out because they already act on
            // CellClick. The null sender is fine, since that handler never reads it.
            if(e.RowIndex >= 0 &&
                (e.ColumnIndex != colSupprimerChannel.Index &&
                 e.ColumnIndex != colModifierChannel.Index))
            {
                // On simule un clic sur le bouton pour editer
                DataGridViewCellEventArgs ee = new DataGridViewCellEventArgs(colModifierChannel.Index, e.RowIndex);
                dgvChannels_CellClick(null, ee);
            }
        }

        // Gestion des mouse events
        private void dgvChannels_CellMouseEvent(DataGridView dgv, Boolean stateDown, int RowIndex, int ColumnIndex)
        {
            // Header rows have no Channel tag and are skipped.
            if (RowIndex < 0 )
                return;

            // Grille
            if (dgv[0, RowIndex].Tag != null && dgv[0, RowIndex].Tag is Channel)
            {
                // The pressed image is shown while the button is down or the pointer is over the
                // cell; the normal image is put back on release or leave.
                if (ColumnIndex == colModifierChannel.Index)
                {
                    // Images edition
                    dgv[colModifierChannel.Index, RowIndex].Value = (stateDown ? _ImgModifierDown : _ImgModifier);
                }
                if (ColumnIndex == colSupprimerChannel.Index && dgv[0, RowIndex].Tag != null && dgv[0, RowIndex].Tag is Channel)
                {
                    // Images suppression
                    dgv[colSupprimerChannel.Index, RowIndex].Value = (stateDown ? _ImgSupprimerDown : _ImgSupprimer);
                }
            }
        }
        
        /// <summary>
        /// Pressing shows the pressed image; CellMouseUp restores the normal one even if the
        /// pointer stays over the cell.
        /// </summary>
        private void dgvChannels_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            dgvChannels_CellMouseEvent(dgvChannels, true, e.RowIndex, e.ColumnIndex);
        }
        
        private void dgvChannels_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            dgvChannels_CellMouseEvent(dgvChannels, false, e.RowIndex, e.ColumnIndex);
        }
        
        private void dgvChannels_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            // The hand cursor marks only the two image columns on data rows.
            if (e.RowIndex >= 0)
            {
                if (e.ColumnIndex == colModifierChannel.Index ||
                    e.ColumnIndex == colSupprimerChannel.Index)
                    dgvChannels.Cursor = Cursors.Hand;
            }

            // Entering the cell also shows the pressed image, so it acts as a hover highlight.
            dgvChannels_CellMouseEvent(dgvChannels, true, e.RowIndex, e.ColumnIndex);
        }
        
        private void dgvChannels_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            // Gives the grid the form's own cursor again.
            dgvChannels.Cursor = Cursor;

            dgvChannels_CellMouseEvent(dgvChannels, false, e.RowIndex, e.ColumnIndex);
        }
                
        /// <summary>
        /// Sorting compares the Channel values instead of the cell text. With text, "100" would
        /// sort before "90"; compared as numbers, 90 comes first. Ties fall back to Numero, or to
        /// Largeur when sorting by number.
        /// </summary>
        private void dgvChannels_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            SortOrder order = dgvChannels.SortOrder;

            // Modifier les proprietes de e.SortResult
            Channel Channel1 = (Channel)dgvChannels[0, e.RowIndex1].Tag;
            // Both casts rely on every row having a Channel in cell 0's Tag, which
            // RemplirGrilleChannels sets for each row it adds.
            Channel Channel2 = (Channel)dgvChannels[0, e.RowIndex2].Tag;

            #region Analyse colonnes

            if (e.Column == colNumChannel)
            {
                // Channels that share a number are ordered by width.
                e.SortResult = Channel1.Numero.CompareTo(Channel2.Numero);
                if (e.SortResult == 0)
                {
                    e.SortResult = Channel1.Largeur.CompareTo(Channel2.Largeur);
                }
            }

            if (e.Column == colLargeurChannel)
            {
                e.SortResult = Channel1.Largeur.CompareTo(Channel2.Largeur);
                if (e.SortResult == 0)
                {
                    e.SortResult = Channel1.Numero.CompareTo(Channel2.Numero);
                }
            }

            if (e.Column == colLongueurChannel)
            {
                e.SortResult = Channel1.Longueur.CompareTo(Channel2.Longueur);
                if (e.SortResult == 0)
                {
                    e.SortResult = Channel1.Numero.CompareTo(Channel2.Numero);
                }
            }
            
            if (e.Column == colTxResizeChannel)
            {
                e.SortResult = Channel1.TauxReduction.CompareTo(Channel2.TauxReduction);
                if (e.SortResult == 0)
                {
                    e.SortResult = Channel1.Numero.CompareTo(Channel2.Numero);
                }
            }

            if (e.Column == colTxCompressionChannel)
            {
                e.SortResult = Channel1.TauxCompression.CompareTo(Channel2.TauxCompression);
                if (e.SortResult == 0)
                {
                    e.SortResult = Channel1.Numero.CompareTo(Channel2.Numero);
                }
            }
            #endregion

            // Le tri est realise
            e.Handled = true;
        }
        #endregion

        /// <summary>
        /// Gestion des touches du clavier
        /// </summary>
        private void FrmCatalogueChannels_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        /// <summary>
        /// Gestion des touches des fonctions
        /// </summary>
        private void FrmCatalogueChannels_KeyUp(object sender, KeyEventArgs e)
        {
            // Rafraichir
            if (e.KeyCode == Keys.F5)
                RafraichirChannels();
        }

        #endregion

        #region Evenements bouton

        /// <summary>
        /// Ajouter un nouveau channel
        /// </summary>
        private void btnNouveauChannel_Click(object sender, EventArgs e)
        {
            // Ouverture de la boite de dialogue FrmChannel
            FrmChannel maBoite = new FrmChannel(_Service, _Demandeur, _Translator);
            // No Channel is passed, and _IdChannelModifie stays -1, so the refresh selects no row.
            maBoite.MinimizeBox = false;
            maBoite.ShowDialog(this);

            // A la fermeture, mise a jour des channels
            RafraichirChannels();
        }

        /// <summary>
        /// Ajoute un channel, en prenant les valeurs du channel de la ligne selectionne
        /// </summary>
        private void btnDupliquerChannel_Click(object sender, EventArgs e)
        {
            Channel ChannelDeDepart;

            // Duplication needs exactly one selected row holding a Channel; otherwise the click
            // does nothing.
            if (dgvChannels.SelectedRows.Count == 1 && dgvChannels.SelectedRows[0].Cells[0].Tag is Channel)
            {
                ChannelDeDepart = (Channel)dgvChannels.SelectedRows[0].Cells[0].Tag;
            }
            else
            {
                return;
            }

            // On recupere la largeur et la longueur les deux tx
            Channel channel = new Channel();
            channel.PhotographeId = _PhotId;
            // Only the two dimensions and the two rates are copied; the number and the id are not.
            channel.Numero = 0; // a modifier
            channel.Longueur = ChannelDeDepart.Longueur;
            channel.Largeur = ChannelDeDepart.Largeur;
            channel.TauxReduction = ChannelDeDepart.TauxReduction;
            channel.TauxCompression = ChannelDeDepart.TauxCompression;

            // Ouverture de la boite de dialogue FrmChannel
            FrmChannel maBoite = new FrmChannel(_Service, _Demandeur, _Translator, channel);
            maBoite.MinimizeBox = false;
            DialogResult res = maBoite.ShowDialog(this);

            // On OK the row is looked up by channel.Id as it stands on the object passed to the
            // dialog. On cancel the source row is selected again.
            if (res == DialogResult.OK)
            {
                // La copie est OK est a ete ajoute dans la liste, on veut se positionner dessus
                _IdChannelModifie = channel.Id;
            }
            else
            {
                // Annulation
                _IdChannelModifie = ChannelDeDepart.Id;
            }

            // A la fermeture, mise a jour des channels
            RafraichirChannels();
        }
        #endregion

        #region Evenement Form

        private void FrmCatalogueChannels_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Get out of maximized mode
            if (!e.Cancel)
            {
                // The window is returned to the normal state only when the close is not cancelled.
                WindowState = FormWindowState.Normal;
            }
        }
        #endregion

        #endregion
    }
}
