/*
 * Lets the user pick a format group and a paper-type group for the print being edited, and writes
 * each choice straight into the wizard's shared Tirage. Remplir builds both combo boxes from the
 * group lists held in the wizard data. Each entry is labelled from a translation list whose
 * resource key depends on whether the print is a template. The lists are filled at construction
 * and again each time the control becomes visible. The selection handlers copy the chosen number
 * back into the Tirage and recompute whether Suivant is enabled, while both buttons hand this
 * screen's step number to the wizard.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.Tools;

namespace NorroVel
{
    /// <summary>
    /// Etape 6 de l'assistant tirage : groupe de format et groupe de type de papier sous lesquels
    /// le consommateur trouve le tirage (NumeroGroupeFormat, NumeroGroupePapier). Les groupes
    /// proposés sont ceux que le photographe a retenus (catalogue des groupes de produits).
    /// </summary>
    public class UcTirageWizardStep4 : UserControl
    {
        #region Attributs
        /// <summary>
        /// Owner of TirageData, which is read on each refill and written by the selection handlers.
        /// </summary>
        private FrmTirageWizard _WizardParent;
        private Translator _Translator;

        private System.ComponentModel.IContainer components = null;
        private Label lblTitle;
        private Label lblGroupeFormat;
        private ComboBox cboGroupeFormat;
        private Label lblGroupePapier;
        private ComboBox cboGroupePapier;
        private Button btnPrecedent;
        private Button btnSuivant;
        #endregion

        #region Propriétés
        /// <summary>
        /// Number this screen reports to the wizard for its title and for Previous/Next calls.
        /// </summary>
        public int Step
        {
            get { return 6; }
        }
        #endregion

        #region Constructeur
        public UcTirageWizardStep4(FrmTirageWizard wizardParent, Translator translator)
        {
            InitializeComponent();
            _WizardParent = wizardParent;
            _Translator = translator;
            _Translator.Translation(this);
            // Formats the already translated title, so Translation must run before this line.
            lblTitle.Text = _WizardParent.FormaterTitreEtape(Step, lblTitle.Text);
            // Subscribed before the first fill so every later show rebuilds the lists from the
            // current TirageData.
            VisibleChanged += new EventHandler(UcTirageWizardStep4_VisibleChanged);
            Remplir();
        }
        #endregion

        #region Méthodes
        /// <summary>
        /// Remplit les deux listes. Les libellés viennent des ressources de traduction, comme dans
        /// le catalogue des groupes de produits ; les listes changent avec le type du tirage.
        /// </summary>
        private void Remplir()
        {
            Tirage tirage = _WizardParent.TirageData.Tirage;
            // A monthly calendar template uses the same template label resources as a plain
            // template; any other print uses the print resources.
            bool template = tirage.Template || tirage.TemplateCalendrierMois;
            RemplirCombo(cboGroupeFormat, _WizardParent.TirageData.GroupesFormat,
                template ? FrmCatalogueGroupeProduit.FORMAT_RESSOURCES_TEMPLATES_FORMATS : FrmCatalogueGroupeProduit.FORMAT_RESSOURCES_TIRAGES_FORMATS,
                tirage.NumeroGroupeFormat);
            RemplirCombo(cboGroupePapier, _WizardParent.TirageData.GroupesTypePapier,
                template ? FrmCatalogueGroupeProduit.FORMAT_RESSOURCES_TEMPLATES_TYPES_PAPIER : FrmCatalogueGroupeProduit.FORMAT_RESSOURCES_TIRAGES_TYPES_PAPIER,
                tirage.NumeroGroupePapier);
            // Recomputed after the refill, because clearing the items can leave a list with no
            // selection.
            btnSuivant.Enabled = NextStepPossible();
        }

        private void RemplirCombo(ComboBox cbo, List<GroupeProduitPhotographe> groupes, string formatRessource, int numeroCourant)
        {
            // Labels keyed by resource number; a group whose number is absent here still gets an
            // entry.
            SortedList<int, string> libelles = _Translator.GetTranslationList(formatRessource);
            // The selection handlers skip a null SelectedItem, so clearing here never resets the
            // stored group number.
            cbo.Items.Clear();
            cbo.SelectedItem = null;
            // With no group list the combo stays empty, which NextStepPossible treats as nothing
            // to choose.
            if (groupes == null)
            {
                return;
            }
            foreach (GroupeProduitPhotographe groupe in groupes)
            {
                // An untranslated group shows its resource number on three digits, e.g. 7 becomes
                // "007".
                GroupeItem item = new GroupeItem(groupe.NumeroRessource, libelles.ContainsKey(groupe.NumeroRessource) ? libelles[groupe.NumeroRessource] : groupe.NumeroRessource.ToString("000"));
                cbo.Items.Add(item);
                // Setting SelectedItem raises the handler, which writes the same number back; if
                // several groups share the number, the last one stays selected.
                if (groupe.NumeroRessource == numeroCourant)
                {
                    cbo.SelectedItem = item;
                }
            }
        }

        /// <summary>
        /// Un groupe doit être choisi dans chaque liste qui en propose.
        /// </summary>
        private bool NextStepPossible()
        {
            // An empty list never blocks, and a non-empty list needs a selection. Example: three
            // format groups with none selected and an empty paper list give false.
            return (cboGroupeFormat.Items.Count == 0 || cboGroupeFormat.SelectedItem != null)
                && (cboGroupePapier.Items.Count == 0 || cboGroupePapier.SelectedItem != null);
        }
        #endregion

        #region Evènements
        private void UcTirageWizardStep4_VisibleChanged(object sender, EventArgs e)
        {
            // Hiding the screen does nothing; only showing it refills.
            if (Visible)
            {
                Remplir();
            }
        }

        private void cboGroupeFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A null selection leaves the stored number unchanged.
            if (cboGroupeFormat.SelectedItem != null)
            {
                _WizardParent.TirageData.Tirage.NumeroGroupeFormat = ((GroupeItem)cboGroupeFormat.SelectedItem).Numero;
            }
            btnSuivant.Enabled = NextStepPossible();
        }

        private void cboGroupePapier_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cboGroupePapier.SelectedItem != null)
            {
                _WizardParent.TirageData.Tirage.NumeroGroupePapier = ((GroupeItem)cboGroupePapier.SelectedItem).Numero;
            }
            btnSuivant.Enabled = NextStepPossible();
        }

        private void btnPrecedent_Click(object sender, EventArgs e)
        {
            _WizardParent.Previous(Step);
        }

        private void btnSuivant_Click(object sender, EventArgs e)
        {
            _WizardParent.Next(Step);
        }
        #endregion

        /// <summary>
        /// Elément de liste : numéro de ressource du groupe et son libellé traduit.
        /// </summary>
        private class GroupeItem
        {
            /// <summary>
            /// Group resource number written into the Tirage when this entry is picked.
            /// </summary>
            public int Numero;
            private string _Libelle;

            public GroupeItem(int numero, string libelle)
            {
                Numero = numero;
                _Libelle = libelle;
            }

            /// <summary>
            /// The ComboBox displays items through ToString, so this is the text the user sees.
            /// </summary>
            public override string ToString()
            {
                return _Libelle;
            }
        }

        #region Code généré par le Concepteur de composants
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both combos are DropDownList, so only listed groups can be chosen; their handlers are
        /// wired here, before Remplir first runs.
        /// </summary>
        private void InitializeComponent()
        {
            lblTitle = new Label { AutoSize = true, Location = new Point(3, 0), Font = new Font("Trebuchet MS", 14.25F, FontStyle.Bold | FontStyle.Italic), ForeColor = SystemColors.ControlLight, Text = "#Groupes de produits" };
            lblGroupeFormat = new Label { AutoSize = true, Location = new Point(3, 60), Text = "#Groupe de format :" };
            cboGroupeFormat = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(250, 57), Size = new Size(300, 26) };
            cboGroupeFormat.SelectedIndexChanged += new EventHandler(cboGroupeFormat_SelectedIndexChanged);
            lblGroupePapier = new Label { AutoSize = true, Location = new Point(3, 100), Text = "#Groupe de type de papier :" };
            cboGroupePapier = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(250, 97), Size = new Size(300, 26) };
            cboGroupePapier.SelectedIndexChanged += new EventHandler(cboGroupePapier_SelectedIndexChanged);
            btnPrecedent = new Button { Font = new Font("Trebuchet MS", 8.25F), Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Location = new Point(613, 567), Size = new Size(87, 23), Text = "#Précédent", UseVisualStyleBackColor = true };
            btnPrecedent.Click += new EventHandler(btnPrecedent_Click);
            btnSuivant = new Button { Font = new Font("Trebuchet MS", 8.25F), Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Location = new Point(706, 567), Size = new Size(87, 23), Text = "#Suivant", UseVisualStyleBackColor = true };
            btnSuivant.Click += new EventHandler(btnSuivant_Click);

            SuspendLayout();
            AutoScaleDimensions = new SizeF(7F, 18F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.Transparent;
            Font = new Font("Trebuchet MS", 9.75F);
            Controls.AddRange(new Control[] { lblTitle, lblGroupeFormat, cboGroupeFormat, lblGroupePapier, cboGroupePapier, btnPrecedent, btnSuivant });
            Name = "UcTirageWizardStep4";
            Size = new Size(800, 600);
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }
}
