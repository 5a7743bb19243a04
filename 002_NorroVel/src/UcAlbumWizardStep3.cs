/*
 * Collects the album's minimum and maximum number of sheets, plus a double-sided option, as one
 * step of the album wizard, and stores them as page counts on the album object held by the wizard.
 * The text boxes show sheets while the album stores pages, so every handler converts between them,
 * doubling when double-sided is checked. When the source product has a fixed spine thickness, the
 * sheet count is derived from it and locked. Init sets a flag that silences the change handlers
 * while it fills the controls. MiseAJourInformation reads the Next button's enabled state, so it
 * must run after each update of that state.
 */
using System;
using System.Windows.Forms;
using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.Tools;

namespace NorroVel
{
    /// <summary>
    /// Contrôl d'une étape du guide de création/modification d'un album
    /// Le but de cette étape est de demander le nombre de pages souhaité
    /// </summary>
    public class UcAlbumWizardStep3 : UserControl
    {
        #region attributs

        /// <summary>
        /// Owning wizard: supplies AlbumData, step position and navigation.
        /// </summary>
        private FrmAlbumWizard _WizardParent;

        private Translator _Translator;

        /// <summary>
        /// Refers to the object held by the wizard's AlbumData.Album, so edits here are seen by
        /// later steps; RefreshScreen re-reads it.
        /// </summary>
        private AlbumPhotographe _Album;

        /// <summary>
        /// True only while Init runs, so the Text and Checked assignments there do not fire
        /// handlers that write back to the album.
        /// </summary>
        private bool _InitEnCours = false;

        private bool _CheckNbPagesMini = false;
        private bool _CheckNbPagesMaxi = false;

        /// <summary>
        /// Computed from the album on each read, so it reflects the latest stored pages; for
        /// example min 40 and max 30 keep Next disabled.
        /// </summary>
        private bool CheckNbPagesPlage { get { return _Album.NombrePagesMini <= _Album.NombrePagesMaxi; } }
        #endregion

        #region Constructeur

        public UcAlbumWizardStep3(FrmAlbumWizard wizardParent, Translator translator)
        {
            InitializeComponent();

            _WizardParent = wizardParent;
            _Translator = translator;
            _Album = wizardParent.AlbumData.Album;

            _Translator.Translation(this);
            // Keeps Next disabled while Init runs; the state is recomputed from the album just
            // below.
            btnSuivant.Enabled = false;

            Init();

            // Flags start from the stored pages rather than the text: min must be above zero and
            // max at least min, e.g. 20 and 40 enable Next.
            _CheckNbPagesMini = _Album.NombrePagesMini > 0;
            _CheckNbPagesMaxi = _Album.NombrePagesMaxi >= _Album.NombrePagesMini;
            btnSuivant.Enabled = _CheckNbPagesMini && _CheckNbPagesMaxi && CheckNbPagesPlage;

            MiseAJourInformation();
        }

        #endregion


        #region Gestion des souris

        /// <summary>
        /// Lorsque l'on clique sur le bouton de suite, on passe à l'étape suivante
        /// </summary>
        private void btnSuivant_Click(object sender, EventArgs e)
        {
            // Passes this step's number so the wizard knows which step it leaves.
            _WizardParent.Next(3);
        }

        /// <summary>
        /// Lorsque l'on clique sur le bouton de retour, on retourne à l'étape précédente
        /// </summary>
        private void btnPrecedent_Click(object sender, EventArgs e)
        {
            _WizardParent.Previous(3);
        }
        #endregion

        #region Gestion du clavier
        /// <summary>
        /// Permet de simuler le passage sur l'élément suivant lors d'un appui 
        /// sur la touche entrée
        /// </summary>
        private void txt_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Moves focus forward to the next tab-stop control, including nested ones, without
                // wrapping back to the first.
                _WizardParent.SelectNextControl((Control)sender, true, true, true, false);
            }
        }
        #endregion

        #region Gestion des évènements

        /// <summary>
        /// Méthode appelée lors du changement d'état du contrôle. On récupère la 
        /// valeur inscrite dans le contrôle et on la met dans l'objet album. Ainsi
        /// l'information sera passée en étape suivante.
        /// </summary>
        private void txtNbFeuillesMiniAlbum_TextChanged(object sender, EventArgs e)
        {
            if (_InitEnCours) return;

            int nbFeuilles = 0;
            // Accepts 0 to 999 sheets; MaxLength 4 lets "1000" be typed, which fails here. On
            // failure the album keeps its previous value and only the flag drops.
            if (int.TryParse(txtNbFeuillesMiniAlbum.Text, out nbFeuilles) && 0 <= nbFeuilles && nbFeuilles <= 999)
            {
                // Sheets to pages: 15 sheets are 30 pages when double-sided.
                int nbPages = nbFeuilles * (chkRectoVerso.Checked ? 2 : 1);
                _Album.NombrePagesMini = nbPages;
                _CheckNbPagesMini = chkRectoVerso.Checked ? nbPages % 2 == 0 : true;
            }
            else
            {
                _CheckNbPagesMini = false;
            }

            btnSuivant.Enabled = _CheckNbPagesMini && _CheckNbPagesMaxi && CheckNbPagesPlage;

            MiseAJourInformation();
        }

        /// <summary>
        /// Lors du click sur le bouton recto/verso, on change le nombre de pages
        /// correspondant au produit. L'objet album reçoit l'information
        /// </summary>
        private void chkRectoVerso_CheckedChanged(object sender, EventArgs e)
        {
            if (_InitEnCours) return;

            // Stored at once, so the flag is current even when neither entry is valid and no
            // rescale happens.
            _Album.RectoVerso = chkRectoVerso.Checked;

            // Pages are only rescaled for each valid entry, so the shown sheet counts still
            // match. For example, 20 sheets are 20 pages single-sided and 40 pages double-sided.
            if (_CheckNbPagesMini || _CheckNbPagesMaxi)
            {
                if (chkRectoVerso.Checked)
                {
                    if (_CheckNbPagesMini) _Album.NombrePagesMini *= 2;
                    if (_CheckNbPagesMaxi) _Album.NombrePagesMaxi *= 2;
                }
                else
                {
                    // Integer division; halving a count this control doubled gives back the sheet
                    // count.
                    if (_CheckNbPagesMini) _Album.NombrePagesMini /= 2;
                    if (_CheckNbPagesMaxi) _Album.NombrePagesMaxi /= 2;
                }
            }

            MiseAJourInformation();
        }

        /// <summary>
        /// On affiche le titre de l'étape lors du chargement du Control.
        /// </summary>
        private void UcAlbumWizardStep3_Load(object sender, EventArgs e)
        {
            // Fills the translated title with this step's position and the total step count from
            // the wizard.
            lblTitle.Text = string.Format(_Translator.GetTranslation("UcAlbumWizardStep3.lblTitle.Text"), _WizardParent.CurrentStep(this), _WizardParent.StepCount);
        }

        private void txtNbFeuillesMaxiAlbum_TextChanged(object sender, EventArgs e)
        {
            if (_InitEnCours) return;
            int nbFeuilles = 0;
            // Unlike the minimum, the maximum must be at least 1 sheet.
            if (int.TryParse(txtNbFeuillesMaxiAlbum.Text, out nbFeuilles) && 0 < nbFeuilles && nbFeuilles <= 999)
            {
                int nbPages = nbFeuilles * (chkRectoVerso.Checked ? 2 : 1);
                _Album.NombrePagesMaxi = nbPages;
                _CheckNbPagesMaxi = chkRectoVerso.Checked ? nbPages % 2 == 0 : true;
            }
            else
            {
                _CheckNbPagesMaxi = false;
            }
            btnSuivant.Enabled = _CheckNbPagesMini && _CheckNbPagesMaxi && CheckNbPagesPlage;
            MiseAJourInformation();
        }

        #endregion

        #region Méthodes privées

        /// <summary>
        /// Méthode d'initialisation
        /// </summary>
        private void Init()
        {
            _InitEnCours = true;
            chkRectoVerso.Checked = _Album.RectoVerso;
            // A thickness of zero or less means the user enters sheet counts; otherwise they are
            // derived and locked.
            if (_WizardParent.AlbumData.ProduitSource.EpaisseurDosTechnique <= 0)
            {
                // Pages to sheets by integer division, e.g. 40 double-sided pages show as 20
                // sheets.
                int nbMini = _Album.NombrePagesMini / (_Album.RectoVerso ? 2 : 1);
                int nbMaxi = _Album.NombrePagesMaxi / (_Album.RectoVerso ? 2 : 1);
                txtNbFeuillesMiniAlbum.Text = nbMini.ToString();
                txtNbFeuillesMaxiAlbum.Text = nbMaxi.ToString();
                txtNbFeuillesMiniAlbum.Enabled = true;
                txtNbFeuillesMaxiAlbum.Enabled = true;
                lblNbFeuillesMiniAlbum.Text = _Translator.GetTranslation("UcAlbumWizardStep3.lblNbFeuillesMiniAlbum.Text");
                pnlNbFeuilMaxi.Visible = true;
            }
            else
            {
                double epaisseurAlbum = _WizardParent.AlbumData.ProduitSource.EpaisseurDosTechnique;
                double feuillesCm = _WizardParent.AlbumData.NombreFeuillesParCm;
                // Thickness divided by 10 times sheets per unit, floored: 3.5 and 32 give 11.2, so
                // 11 sheets, or 22 pages double-sided.
                int nbFeuilles = ((int)(Math.Floor(feuillesCm * epaisseurAlbum / 10)));
                txtNbFeuillesMiniAlbum.Text = nbFeuilles.ToString("0");
                txtNbFeuillesMaxiAlbum.Text = nbFeuilles.ToString("0");
                int nbPages = nbFeuilles * (_Album.RectoVerso ? 2 : 1);
                // Written directly because the handlers are silenced; min and max are equal, so
                // the max panel is hidden.
                _Album.NombrePagesMini = _Album.NombrePagesMaxi = nbPages;
                lblNbFeuillesMiniAlbum.Text = _Translator.GetTranslation("UcAlbumWizardStep3.lblNbFeuillesMiniAlbum.Text.Fixe");
                txtNbFeuillesMiniAlbum.Enabled = false;
                txtNbFeuillesMaxiAlbum.Enabled = false;
                pnlNbFeuilMaxi.Visible = false;

            }
            MiseAJourInformation();
            _InitEnCours = false;
        }

        public void RefreshScreen()
        {
            // The wizard may hold a different album object by now, so the reference is taken again
            // before refilling.
            _Album = _WizardParent.AlbumData.Album;
            Init();
            // Init suppressed the handlers, so they are run by hand to recompute both flags and
            // the Next button from the refilled text; they use neither argument.
            txtNbFeuillesMiniAlbum_TextChanged(null, null);
            txtNbFeuillesMaxiAlbum_TextChanged(null, null);
            MiseAJourInformation();
        }

        #endregion

        /// <summary>
        /// Chooses the info message from the Next button state and the album's thickness; the cast
        /// throws if the album is not an AlbumZenrotix.
        /// </summary>
        private void MiseAJourInformation()
        {
            string sMsg = "";
            string sMsgLabel = "";
            object[] oValue = null;
            if (btnSuivant.Enabled)
            {
                // On calcule le nombre de feuilles
                if (((AlbumZenrotix)_Album).EpaisseurDosTechnique > 0)
                {
                    double epaisseurAlbum = ((AlbumZenrotix)_Album).EpaisseurDosTechnique;
                    double feuillesCm = _WizardParent.AlbumData.NombreFeuillesParCm;
                    sMsgLabel = "UcAlbumWizardStep3.lblInfosNbPages.Fixe";
                    int nbPages = _Album.NombrePagesMini;
                    int nbFeuillesTechnique = nbPages / (_Album.RectoVerso ? 2 : 1);
                    // Order must match the placeholders of the translated text: thickness, sheets
                    // per unit, sheets, pages.
                    oValue = new object[] { epaisseurAlbum, feuillesCm, nbFeuillesTechnique, nbPages };
                }
                else
                {
                    sMsgLabel = "UcAlbumWizardStep3.lblInfosNbPages.Variable";
                    int nbPagesMini = _Album.NombrePagesMini;
                    int nbPagesMaxi = _Album.NombrePagesMaxi;
                    int nbFeuillesMini = nbPagesMini / (_Album.RectoVerso ? 2 : 1);
                    int nbFeuillesMaxi = nbPagesMaxi / (_Album.RectoVerso ? 2 : 1);
                    // Order is min sheets, max sheets, min pages, max pages, matching the
                    // translated text.
                    oValue = new object[] { nbFeuillesMini, nbFeuillesMaxi, nbPagesMini, nbPagesMaxi };
                }
            }
            else
            {
                // When input is invalid, the message depends only on the mode and takes no values.
                if (((AlbumZenrotix)_Album).EpaisseurDosTechnique > 0)
                    sMsgLabel = "UcAlbumWizardStep3.lblInfosNbPages.NbFeuillesParCmManquant";
                else
                    sMsgLabel = "UcAlbumWizardStep3.lblInfosNbPages.SaisieIncorrecteVariable";

            }
            if (oValue != null)
                sMsg = string.Format(_Translator.GetTranslation(sMsgLabel), oValue);
            else
                sMsg = _Translator.GetTranslation(sMsgLabel);

            lblInfosNbPages.Text = sMsg;
        }

        #region Code généré par le Concepteur de composants

        private System.ComponentModel.IContainer components = null;

        private TextBox txtNbFeuillesMaxiAlbum;
        private TextBox txtNbFeuillesMiniAlbum;
        private Label lblNbFeuillesMaxiAlbum;
        private Label lblNbFeuillesMiniAlbum;
        private Button btnSuivant;
        private Label lblTitle;
        private Label lblQuest;
        private Button btnPrecedent;
        private CheckBox chkRectoVerso;
        private Label lblInfosNbPages;
        private Panel pnlNbFeuilMaxi;

        /// <summary>
        /// Disposes the designer container; base.Dispose handles the child controls.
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
        /// Creates the controls and wires their handlers; the constructor calls the translator on
        /// this control after this runs, so it must come first.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtNbFeuillesMaxiAlbum = new System.Windows.Forms.TextBox();
            this.txtNbFeuillesMiniAlbum = new System.Windows.Forms.TextBox();
            this.lblNbFeuillesMaxiAlbum = new System.Windows.Forms.Label();
            this.lblNbFeuillesMiniAlbum = new System.Windows.Forms.Label();
            this.btnSuivant = new System.Windows.Forms.Button();
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblQuest = new System.Windows.Forms.Label();
            this.btnPrecedent = new System.Windows.Forms.Button();
            this.chkRectoVerso = new System.Windows.Forms.CheckBox();
            this.lblInfosNbPages = new System.Windows.Forms.Label();
            this.pnlNbFeuilMaxi = new System.Windows.Forms.Panel();
            this.pnlNbFeuilMaxi.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtNbFeuillesMaxiAlbum
            // 
            this.txtNbFeuillesMaxiAlbum.Location = new System.Drawing.Point(242, 15);
            this.txtNbFeuillesMaxiAlbum.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtNbFeuillesMaxiAlbum.MaxLength = 4;
            this.txtNbFeuillesMaxiAlbum.Name = "txtNbFeuillesMaxiAlbum";
            this.txtNbFeuillesMaxiAlbum.Size = new System.Drawing.Size(67, 23);
            this.txtNbFeuillesMaxiAlbum.TabIndex = 1;
            this.txtNbFeuillesMaxiAlbum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtNbFeuillesMaxiAlbum.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txt_KeyUp);
            this.txtNbFeuillesMaxiAlbum.TextChanged += new System.EventHandler(this.txtNbFeuillesMaxiAlbum_TextChanged);
            // 
            // txtNbFeuillesMiniAlbum
            // 
            this.txtNbFeuillesMiniAlbum.Location = new System.Drawing.Point(446, 253);
            this.txtNbFeuillesMiniAlbum.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtNbFeuillesMiniAlbum.MaxLength = 4;
            this.txtNbFeuillesMiniAlbum.Name = "txtNbFeuillesMiniAlbum";
            this.txtNbFeuillesMiniAlbum.Size = new System.Drawing.Size(67, 23);
            this.txtNbFeuillesMiniAlbum.TabIndex = 4;
            this.txtNbFeuillesMiniAlbum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtNbFeuillesMiniAlbum.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txt_KeyUp);
            this.txtNbFeuillesMiniAlbum.TextChanged += new System.EventHandler(this.txtNbFeuillesMiniAlbum_TextChanged);
            // 
            // lblNbFeuillesMaxiAlbum
            // 
            this.lblNbFeuillesMaxiAlbum.AutoSize = true;
            this.lblNbFeuillesMaxiAlbum.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblNbFeuillesMaxiAlbum.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblNbFeuillesMaxiAlbum.Location = new System.Drawing.Point(34, 15);
            this.lblNbFeuillesMaxiAlbum.Name = "lblNbFeuillesMaxiAlbum";
            this.lblNbFeuillesMaxiAlbum.Size = new System.Drawing.Size(74, 18);
            this.lblNbFeuillesMaxiAlbum.TabIndex = 0;
            this.lblNbFeuillesMaxiAlbum.Text = "#Maximum";
            // 
            // lblNbFeuillesMiniAlbum
            // 
            this.lblNbFeuillesMiniAlbum.AutoSize = true;
            this.lblNbFeuillesMiniAlbum.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblNbFeuillesMiniAlbum.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblNbFeuillesMiniAlbum.Location = new System.Drawing.Point(238, 253);
            this.lblNbFeuillesMiniAlbum.Name = "lblNbFeuillesMiniAlbum";
            this.lblNbFeuillesMiniAlbum.Size = new System.Drawing.Size(72, 18);
            this.lblNbFeuillesMiniAlbum.TabIndex = 3;
            this.lblNbFeuillesMiniAlbum.Text = "#Minimum";
            // 
            // btnSuivant
            // 
            this.btnSuivant.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSuivant.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnSuivant.Location = new System.Drawing.Point(710, 573);
            this.btnSuivant.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnSuivant.Name = "btnSuivant";
            this.btnSuivant.Size = new System.Drawing.Size(87, 23);
            this.btnSuivant.TabIndex = 7;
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
            this.lblTitle.Size = new System.Drawing.Size(307, 24);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "#Etape 3 / 9 : Nombre de feuilles";
            // 
            // lblQuest
            // 
            this.lblQuest.AutoSize = true;
            this.lblQuest.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblQuest.Location = new System.Drawing.Point(3, 40);
            this.lblQuest.Name = "lblQuest";
            this.lblQuest.Size = new System.Drawing.Size(277, 18);
            this.lblQuest.TabIndex = 1;
            this.lblQuest.Text = "#Combien de feuilles l'album pourra contenir ?";
            // 
            // btnPrecedent
            // 
            this.btnPrecedent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPrecedent.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnPrecedent.Location = new System.Drawing.Point(617, 573);
            this.btnPrecedent.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnPrecedent.Name = "btnPrecedent";
            this.btnPrecedent.Size = new System.Drawing.Size(87, 23);
            this.btnPrecedent.TabIndex = 8;
            this.btnPrecedent.Text = "#Précédent";
            this.btnPrecedent.UseVisualStyleBackColor = true;
            this.btnPrecedent.Click += new System.EventHandler(this.btnPrecedent_Click);
            // 
            // chkRectoVerso
            // 
            this.chkRectoVerso.AutoSize = true;
            this.chkRectoVerso.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold);
            this.chkRectoVerso.Location = new System.Drawing.Point(241, 171);
            this.chkRectoVerso.Name = "chkRectoVerso";
            this.chkRectoVerso.Size = new System.Drawing.Size(115, 22);
            this.chkRectoVerso.TabIndex = 2;
            this.chkRectoVerso.Text = "#Recto / verso";
            this.chkRectoVerso.UseVisualStyleBackColor = true;
            this.chkRectoVerso.CheckedChanged += new System.EventHandler(this.chkRectoVerso_CheckedChanged);
            // 
            // lblInfosNbPages
            // 
            this.lblInfosNbPages.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInfosNbPages.Location = new System.Drawing.Point(73, 430);
            this.lblInfosNbPages.Name = "lblInfosNbPages";
            this.lblInfosNbPages.Size = new System.Drawing.Size(654, 93);
            this.lblInfosNbPages.TabIndex = 6;
            this.lblInfosNbPages.Text = "#L'épaisseur de l'album est fixé à 32 mm et vous avez indiqué que 3,5 feuilles correspondaient à 10 mm d'épaisseur. L'album pourra donc contenir 11 feuilles, soit 11 pages.";
            // 
            // pnlNbFeuilMaxi
            // 
            this.pnlNbFeuilMaxi.Controls.Add(this.txtNbFeuillesMaxiAlbum);
            this.pnlNbFeuilMaxi.Controls.Add(this.lblNbFeuillesMaxiAlbum);
            this.pnlNbFeuilMaxi.Location = new System.Drawing.Point(204, 314);
            this.pnlNbFeuilMaxi.Name = "pnlNbFeuilMaxi";
            this.pnlNbFeuilMaxi.Size = new System.Drawing.Size(361, 59);
            this.pnlNbFeuilMaxi.TabIndex = 5;
            // 
            // UcAlbumWizardStep3
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.pnlNbFeuilMaxi);
            this.Controls.Add(this.lblInfosNbPages);
            this.Controls.Add(this.chkRectoVerso);
            this.Controls.Add(this.btnPrecedent);
            this.Controls.Add(this.lblQuest);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.btnSuivant);
            this.Controls.Add(this.txtNbFeuillesMiniAlbum);
            this.Controls.Add(this.lblNbFeuillesMiniAlbum);
            this.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "UcAlbumWizardStep3";
            this.Size = new System.Drawing.Size(800, 600);
            this.Load += new System.EventHandler(this.UcAlbumWizardStep3_Load);
            this.pnlNbFeuilMaxi.ResumeLayout(false);
            this.pnlNbFeuilMaxi.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

    }
}
