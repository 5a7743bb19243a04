/*
 * Shows a dialog listing the consumers linked to one photo album, lets the user tick which ones
 * are associated, and saves the ticks back through the service. The constructor stores the
 * service, requester, translator and album id, translates the form, then loads the associations
 * and fills the grid under a wait cursor. Each grid row keeps its AssociationAlbum in the first
 * cell's Tag, so that OK can rebuild the full list with Nom and Prenom. OK sends every row, ticked
 * or not, in one SetAssociationAlbum call and closes only when that call returns true; Cancel
 * closes without saving.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using log4net;
using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.Tools;

namespace NorroVel
{
    public class FrmCatalogueAlbumConsommateurs : Form
    {

        #region MEMBRES

        private static readonly ILog LOGGER = LogManager.GetLogger(typeof(FrmChannel));

        private NorroVelServiceClient _Service;
        private Demandeur _Demandeur;
        private Translator _Translator;
        /// <summary>
        /// Album whose associations are loaded and saved; OK copies it into IdAlbPhot of every
        /// association it sends.
        /// </summary>
        private int _AlbPhotId;

        /// <summary>
        /// Filled by ChargerCatalogueConsommateurs, or set to an empty list when loading fails, so
        /// RemplirGrilleConsommateurs can loop over it without a null check.
        /// </summary>
        private List<AssociationAlbum> _AssociationAlbum;
        /// <summary>
        /// Reads and writes _MessageErreurEnregistrement, which starts as an empty string.
        /// </summary>
        public string MessageErreurEnregistrement
        {
            get { return _MessageErreurEnregistrement; }
            set { _MessageErreurEnregistrement = value; }
        }

        private string _MessageErreurEnregistrement = "";

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnAnnuler;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCocher;
        /// <summary>
        /// One row per association, in three columns: the colActif check box, the hidden colIdConso
        /// and the read-only colNomConso.
        /// </summary>
        public System.Windows.Forms.DataGridView dgvConsommateurs;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colActif;
        private System.Windows.Forms.DataGridViewTextBoxColumn colIdConso;
        private System.Windows.Forms.DataGridViewTextBoxColumn colNomConso;

	    #endregion MEMBRES


        #region Constructeur&Destructeur

        public FrmCatalogueAlbumConsommateurs(NorroVelServiceClient service, Demandeur demandeur, Translator translator, int albPhotId)
        {
            // Must run first, because the translation and grid fill below use the controls it
            // creates.
            InitializeComponent();

            _Service = service;
            _Demandeur = demandeur;
            _Translator = translator;
            _AlbPhotId = albPhotId;

            // Changement de langue si besoin
            _Translator.Translation(this);

            // Loading runs inside the constructor, so the service is called before the form is
            // shown, and a loading failure shows its message box at that point.
            RafraichirConsommateurs();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Constructeur&Destructeur


        #region METHODES

        private void RafraichirConsommateurs()
        {
            // The using block disposes the wait cursor object at its end, even when loading or
            // filling throws.
            using (new WaitCursor(this))
            {
                ChargerCatalogueConsommateurs();
                RemplirGrilleConsommateurs();
            }
        }

        private void ChargerCatalogueConsommateurs()
        {
            try
            {  
                // Wraps the service result in a new List that the grid fill then iterates.
                _AssociationAlbum = new List<AssociationAlbum>(_Service.GetAssociationAlbum(_AlbPhotId));
            }
            catch (Exception ex)
            {
                // Any exception leaves an empty list, so the grid shows no rows. The error is
                // logged under ERRNO 7101 when error logging is on, and a translated message is
                // shown.
                _AssociationAlbum = new List<AssociationAlbum>();
                if (LOGGER.IsErrorEnabled) LOGGER.Error("ERRNO 7101", ex);
                MessageBox.Show(_Translator.GetTranslation("FrmCatalogueAlbumConsommateurs.Message.InfoEchecChargementConsommateurs"), _Translator.GetTranslation("FrmCatalogueAlbumConsommateurs.Message.TitreEchecChargementConsommateurs"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void RemplirGrilleConsommateurs()
        {
            // Clears the grid first, so a repeated call does not duplicate rows.
            dgvConsommateurs.Rows.Clear();
            DataGridViewRow row;
            DataGridViewRow selection = null;

            foreach (AssociationAlbum aa in _AssociationAlbum)
            {
                row = new DataGridViewRow();
                row.CreateCells(dgvConsommateurs);
                // The first cell keeps the source association in its Tag; saving reads Nom and
                // Prenom back from it.
                row.Cells[0].Tag = aa;
                // The hidden id column is read back on OK as IdClient, and the check box as
                // Associe.
                row.Cells[colIdConso.Index].Value = aa.IdClient;
                row.Cells[colActif.Index].Value = aa.Associe;
                // The name is shown as Nom and Prenom joined by one space.
                row.Cells[colNomConso.Index].Value = (aa.Nom.ToString() + " " + aa.Prenom.ToString());

                dgvConsommateurs.Rows.Add(row);
            }

            // restaure l'état du tri de la liste
            if (dgvConsommateurs.SortedColumn != null)
            {
                // Reapplies the column and direction that the grid reports as sorted, so the
                // refilled rows follow that order.
                dgvConsommateurs.Sort(dgvConsommateurs.SortedColumn, (dgvConsommateurs.SortOrder == SortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending));
            }

            // restaure la sélection et l'ascenceur si besoin
            if (selection != null)
            {
                selection.Selected = true;
                // Example: first shown row 10 and 8 rows visible; a selection at index 25 is at or
                // past 18, so the first shown row becomes Max(0, 25 - 4) = 21 and the selection is
                // near the middle.
                if (selection.Index >= (dgvConsommateurs.FirstDisplayedScrollingRowIndex + dgvConsommateurs.DisplayedRowCount(false)))
                {
                    // L'element sélectionné n'est pas visible, on déplace l'ascenseur
                    dgvConsommateurs.FirstDisplayedScrollingRowIndex = Math.Max(0, selection.Index - (dgvConsommateurs.DisplayedRowCount(false) / 2));
                }
            }
        }
                

        #endregion METHODES


        #region EVENEMENTS

        private void btnCocher_Click(object sender, EventArgs e)
        {
            if (dgvConsommateurs.Rows.Count > 0)
            {
                for (int i = 0; i < dgvConsommateurs.Rows.Count; i++)
                {
                    // Only changes the grid; nothing is saved until OK.
                    dgvConsommateurs.Rows[i].Cells[colActif.Index].Value = true;
                }
            }
        }

        private void btnAnnuler_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            List<AssociationAlbum> lstAss = new List<AssociationAlbum>();
            bool result = false;
            AssociationAlbum association;

            try
            {
                if (dgvConsommateurs.Rows.Count > 0)
                {
                    for (int i = 0; i < dgvConsommateurs.Rows.Count; i++)
                    {
                        // A new object is built for each row instead of editing the one in the
                        // Tag.
                        association = new AssociationAlbum();

                        // Nom and Prenom are taken from the association kept in the first cell's Tag.
                        AssociationAlbum source = (AssociationAlbum)dgvConsommateurs.Rows[i].Cells[0].Tag;

                        // A value that cannot be converted throws into the catch below, which ends
                        // in the save failure message.
                        association.IdClient = Convert.ToInt32(dgvConsommateurs.Rows[i].Cells[colIdConso.Index].Value);
                        association.IdAlbPhot = _AlbPhotId;
                        association.Nom = source.Nom;
                        association.Prenom = source.Prenom;
                        association.Associe = Convert.ToBoolean(dgvConsommateurs.Rows[i].Cells[colActif.Index].Value);

                        lstAss.Add(association);
                    }

                    if (lstAss.Count > 0)
                    {
                        // Sends ticked and unticked rows alike, so the service receives the whole
                        // state of the album; result is whatever the service returns.
                        result = _Service.SetAssociationAlbum(_Demandeur, lstAss.ToArray());
                    }
                }
                else
                {
                    // With an empty grid this shows the loading message, and result stays false,
                    // so the save failure message follows.
                    MessageBox.Show(_Translator.GetTranslation("FrmCatalogueAlbumConsommateurs.Message.InfoEchecChargementConsommateurs"), _Translator.GetTranslation("FrmCatalogueAlbumConsommateurs.Message.TitreEchecChargementConsommateurs"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception ex)
            {
                // Logged under ERRNO 7102 when error logging is on.
                if (LOGGER.IsErrorEnabled) LOGGER.Error("ERRNO 7102", ex);
                result = false;
            }

            // On failure the form stays open, so the user can try again or cancel.
            if (!result)
            {
                MessageBox.Show(_Translator.GetTranslation("FrmCatalogueAlbumConsommateurs.Message.InfoEchecEnregistrementConsommateurs"), _Translator.GetTranslation("FrmCatalogueAlbumConsommateurs.Message.TitreEchecEnregistrementConsommateurs"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                Close();
            }            
        }

	    #endregion EVENEMENTS


        #region Designer

        /// <summary>
        /// The order of the AddRange below sets the cell indexes, and cell 0, where
        /// RemplirGrilleConsommateurs stores the Tag, belongs to colActif.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmCatalogueAlbumConsommateurs));
            this.dgvConsommateurs = new System.Windows.Forms.DataGridView();
            this.colActif = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colIdConso = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colNomConso = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnAnnuler = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCocher = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvConsommateurs)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvConsommateurs
            // 
            this.dgvConsommateurs.AllowUserToAddRows = false;
            this.dgvConsommateurs.AllowUserToDeleteRows = false;
            this.dgvConsommateurs.AllowUserToResizeRows = false;
            this.dgvConsommateurs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvConsommateurs.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvConsommateurs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvConsommateurs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colActif,
            this.colIdConso,
            this.colNomConso});
            this.dgvConsommateurs.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvConsommateurs.Location = new System.Drawing.Point(12, 55);
            this.dgvConsommateurs.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dgvConsommateurs.MultiSelect = false;
            this.dgvConsommateurs.Name = "dgvConsommateurs";
            this.dgvConsommateurs.RowHeadersVisible = false;
            this.dgvConsommateurs.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
            this.dgvConsommateurs.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvConsommateurs.Size = new System.Drawing.Size(418, 429);
            this.dgvConsommateurs.TabIndex = 1;
            // 
            // colActif
            // 
            this.colActif.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colActif.FillWeight = 6F;
            this.colActif.HeaderText = "";
            this.colActif.MinimumWidth = 30;
            this.colActif.Name = "colActif";
            this.colActif.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colActif.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.colActif.Width = 85;
            // 
            // colIdConso
            // 
            this.colIdConso.HeaderText = "IdConso";
            this.colIdConso.Name = "colIdConso";
            this.colIdConso.Visible = false;
            // 
            // colNomConso
            // 
            this.colNomConso.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.colNomConso.DefaultCellStyle = dataGridViewCellStyle2;
            this.colNomConso.FillWeight = 15F;
            this.colNomConso.HeaderText = "#Nom";
            this.colNomConso.MaxInputLength = 10;
            this.colNomConso.Name = "colNomConso";
            this.colNomConso.ReadOnly = true;
            this.colNomConso.Width = 310;
            // 
            // btnAnnuler
            // 
            this.btnAnnuler.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAnnuler.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnAnnuler.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnAnnuler.Location = new System.Drawing.Point(232, 502);
            this.btnAnnuler.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnAnnuler.Name = "btnAnnuler";
            this.btnAnnuler.Size = new System.Drawing.Size(87, 23);
            this.btnAnnuler.TabIndex = 49;
            this.btnAnnuler.Text = "#Annuler";
            this.btnAnnuler.UseVisualStyleBackColor = true;
            this.btnAnnuler.Click += new System.EventHandler(this.btnAnnuler_Click);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnOk.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnOk.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnOk.Location = new System.Drawing.Point(120, 502);
            this.btnOk.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(87, 23);
            this.btnOk.TabIndex = 48;
            this.btnOk.Text = "#OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCocher
            // 
            this.btnCocher.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnCocher.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnCocher.Location = new System.Drawing.Point(12, 24);
            this.btnCocher.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnCocher.Name = "btnCocher";
            this.btnCocher.Size = new System.Drawing.Size(87, 23);
            this.btnCocher.TabIndex = 50;
            this.btnCocher.Text = "#Tout cocher";
            this.btnCocher.UseVisualStyleBackColor = true;
            this.btnCocher.Click += new System.EventHandler(this.btnCocher_Click);
            // 
            // FrmCatalogueAlbumConsommateurs
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(442, 538);
            this.Controls.Add(this.btnCocher);
            this.Controls.Add(this.btnAnnuler);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.dgvConsommateurs);
            this.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MinimumSize = new System.Drawing.Size(380, 543);
            this.Name = "FrmCatalogueAlbumConsommateurs";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "#Listes des consommateurs de l'album";
            ((System.ComponentModel.ISupportInitialize)(this.dgvConsommateurs)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion Designer
    }
}
