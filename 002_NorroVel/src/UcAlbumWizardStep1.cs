/*
 * Lays out the product-selection step: a title, a question label, a Next button and a full-row,
 * single-select grid whose hidden first column carries each row's product object.
 * InitializeComponent wires the Next click, the grid's selection change and the control's Load to
 * their handlers, and Dispose releases the designer container.
 */
namespace NorroVel
{
    using System.Collections.Generic;
    using System.Windows.Forms;

    using Zenrotix.TelriTia.ServiceClient.Service;
    using Zenrotix.Tools;

    partial class UcAlbumWizardStep1
    {
        /// <summary>
        /// Disposes the specified disposing.
        /// </summary>
        /// <param name="disposing">if set to <c>true</c> [disposing].</param>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit dispose, and only when one exists.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur de composants

        /// <summary>
        /// Inits the component.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            this.btnSuivant = new System.Windows.Forms.Button();
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblQuest = new System.Windows.Forms.Label();
            this.dgvProduits = new System.Windows.Forms.DataGridView();
            this.colObject = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colApercuCouverture = new System.Windows.Forms.DataGridViewImageColumn();
            this.colApercuCouleurMatiere = new System.Windows.Forms.DataGridViewImageColumn();
            this.colApercuReliure = new System.Windows.Forms.DataGridViewImageColumn();
            this.colFormat = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colOrientation = new System.Windows.Forms.DataGridViewImageColumn();
            this.colNombrePage = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvProduits)).BeginInit();
            this.SuspendLayout();
            // 
            // btnSuivant
            // 
            this.btnSuivant.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSuivant.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnSuivant.Location = new System.Drawing.Point(710, 573);
            this.btnSuivant.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnSuivant.Name = "btnSuivant";
            this.btnSuivant.Size = new System.Drawing.Size(87, 23);
            this.btnSuivant.TabIndex = 3;
            this.btnSuivant.Text = "#Suivant";
            this.btnSuivant.UseVisualStyleBackColor = true;
            this.btnSuivant.Click += new System.EventHandler(this.btnSuivant_Click);
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Trebuchet MS", 14.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
            this.lblTitle.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.lblTitle.Location = new System.Drawing.Point(3, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(320, 24);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "#Etape 1 / 9 : Sélection du produit";
            // 
            // lblQuest
            // 
            this.lblQuest.AutoSize = true;
            this.lblQuest.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblQuest.Location = new System.Drawing.Point(3, 40);
            this.lblQuest.Name = "lblQuest";
            this.lblQuest.Size = new System.Drawing.Size(258, 18);
            this.lblQuest.TabIndex = 1;
            this.lblQuest.Text = "#Quel produit souhaitez-vous paramétrer ?";
            // 
            // dgvProduits
            // 
            this.dgvProduits.AllowUserToAddRows = false;
            this.dgvProduits.AllowUserToDeleteRows = false;
            this.dgvProduits.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle9.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle9.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle9.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle9.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle9.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle9.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvProduits.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle9;
            this.dgvProduits.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvProduits.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colObject,
            this.colApercuCouverture,
            this.colApercuCouleurMatiere,
            this.colApercuReliure,
            this.colFormat,
            this.colOrientation,
            this.colNombrePage});
            this.dgvProduits.Location = new System.Drawing.Point(3, 84);
            this.dgvProduits.MultiSelect = false;
            this.dgvProduits.Name = "dgvProduits";
            this.dgvProduits.RowTemplate.DefaultCellStyle.BackColor = System.Drawing.SystemColors.Window;
            this.dgvProduits.RowTemplate.DefaultCellStyle.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dgvProduits.RowTemplate.DefaultCellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dgvProduits.RowTemplate.DefaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            this.dgvProduits.RowTemplate.DefaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.dgvProduits.RowTemplate.DefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvProduits.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvProduits.ShowEditingIcon = false;
            this.dgvProduits.Size = new System.Drawing.Size(794, 467);
            this.dgvProduits.TabIndex = 2;
            this.dgvProduits.SelectionChanged += new System.EventHandler(this.dgvProduits_SelectionChanged);
            // 
            // colObject
            // 
            this.colObject.HeaderText = "Object";
            this.colObject.MaxInputLength = 0;
            this.colObject.Name = "colObject";
            this.colObject.ReadOnly = true;
            this.colObject.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colObject.Visible = false;
            this.colObject.Width = 5;
            // 
            // colApercuCouverture
            // 
            this.colApercuCouverture.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colApercuCouverture.HeaderText = "#Aperçu";
            this.colApercuCouverture.Image = global::NorroVel.Properties.ResourcesGraphiques.IconVide;
            this.colApercuCouverture.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.colApercuCouverture.Name = "colApercuCouverture";
            this.colApercuCouverture.ReadOnly = true;
            this.colApercuCouverture.Width = 61;
            // 
            // colApercuCouleurMatiere
            // 
            this.colApercuCouleurMatiere.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colApercuCouleurMatiere.HeaderText = "#Couleur";
            this.colApercuCouleurMatiere.Image = global::NorroVel.Properties.ResourcesGraphiques.IconVide;
            this.colApercuCouleurMatiere.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.colApercuCouleurMatiere.Name = "colApercuCouleurMatiere";
            this.colApercuCouleurMatiere.ReadOnly = true;
            this.colApercuCouleurMatiere.Width = 65;
            // 
            // colApercuReliure
            // 
            this.colApercuReliure.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colApercuReliure.HeaderText = "#Reliure";
            this.colApercuReliure.Image = global::NorroVel.Properties.ResourcesGraphiques.IconVide;
            this.colApercuReliure.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.colApercuReliure.Name = "colApercuReliure";
            this.colApercuReliure.ReadOnly = true;
            this.colApercuReliure.Width = 62;
            // 
            // colFormat
            // 
            this.colFormat.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colFormat.HeaderText = "#Format de tirage";
            this.colFormat.MaxInputLength = 100;
            this.colFormat.Name = "colFormat";
            this.colFormat.ReadOnly = true;
            // 
            // colOrientation
            // 
            this.colOrientation.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colOrientation.HeaderText = "#Orientation";
            this.colOrientation.Image = global::NorroVel.Properties.ResourcesGraphiques.IconVide;
            this.colOrientation.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.colOrientation.Name = "colOrientation";
            this.colOrientation.ReadOnly = true;
            this.colOrientation.Width = 88;
            // 
            // colNombrePage
            // 
            this.colNombrePage.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colNombrePage.HeaderText = "#Nombre de pages";
            this.colNombrePage.MaxInputLength = 100;
            this.colNombrePage.Name = "colNombrePage";
            this.colNombrePage.ReadOnly = true;
            // 
            // UcAlbumWizardStep1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.dgvProduits);
            this.Controls.Add(this.lblQuest);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.btnSuivant);
            this.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "UcAlbumWizardStep1";
            this.Size = new System.Drawing.Size(800, 600);
            this.Load += new System.EventHandler(this.UcAlbumWizardStep1_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvProduits)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Componsants

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Button btnSuivant;

        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblQuest;
        private System.Windows.Forms.DataGridView dgvProduits;

        /// <summary>
        /// Hidden column holding each row's AlbumZenrotix; the Next button and the selection handler
        /// cast its value back, so it must keep that type.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn colObject;
        /// <summary>
        /// Preview columns zoom their image and show the empty icon until the grid fill sets a
        /// value.
        /// </summary>
        private System.Windows.Forms.DataGridViewImageColumn colApercuCouverture;
        private System.Windows.Forms.DataGridViewImageColumn colApercuCouleurMatiere;
        private System.Windows.Forms.DataGridViewImageColumn colApercuReliure;
        private System.Windows.Forms.DataGridViewTextBoxColumn colFormat;
        private System.Windows.Forms.DataGridViewImageColumn colOrientation;
        /// <summary>
        /// Holds text, not a number: a rounded sheet count, "-" or "#ERR#".
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn colNombrePage;

        #endregion
    }
}
