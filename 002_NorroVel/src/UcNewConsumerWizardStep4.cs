/*
 * Shows three checklists of prints, templates and albums built from the wizard's shared data, with
 * the stored selections pre-checked. RefreshScreen clears and refills every list on each call, so
 * it can be run again whenever the data has changed. Next copies the checked items of all three
 * lists back into the data before advancing. Previous goes back without storing anything.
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
    /// Etape 4 de l'assistant compte : tirages, templates et albums que le compte peut commander,
    /// parmi ceux tarifés dans son mode de paiement.
    /// </summary>
    public class UcNewConsumerWizardStep4 : UserControl
    {
        private FrmNewConsumerWizard _WizardParent;
        private Translator _Translator;

        private System.ComponentModel.IContainer components = null;
        private Label lblTitle;
        private Label lblTirages;
        private CheckedListBox clbTirages;
        private Label lblTemplates;
        private CheckedListBox clbTemplates;
        private Label lblAlbums;
        private CheckedListBox clbAlbums;
        private Button btnPrecedent;
        private Button btnSuivant;

        public UcNewConsumerWizardStep4(FrmNewConsumerWizard wizardParent, Translator translator)
        {
            InitializeComponent();
            _WizardParent = wizardParent;
            _Translator = translator;
            _Translator.Translation(this);
            if (_WizardParent.ModeModification)
            {
                lblTitle.Text = _Translator.GetTranslationDflt("UcNewConsumerWizardStep4.lblTitle.TextModification", lblTitle.Text);
            }
            // En modification des seuls tirages, l'assistant s'ouvre sur cet écran et l'enregistre.
            btnPrecedent.Visible = _WizardParent.Ecran != FrmNewConsumerWizard.EcranModification.ETAPE_4_SELECTION_TIRAGES;
            if (!btnPrecedent.Visible)
            {
                // Only the caption changes: the same handler still stores the ticks and calls
                // Next(4).
                btnSuivant.Text = _Translator.GetTranslationDflt("UcNewConsumerWizardStep4.btnTerminer.Text", "#Terminer");
            }
            RefreshScreen();
        }

        /// <summary>
        /// Remplit les listes depuis les données (rechargées à chaque passage : le mode de paiement a pu changer).
        /// </summary>
        public void RefreshScreen()
        {
            FrmNewConsumerWizard.ConsumerWizardData data = _WizardParent.Data;
            // Contains relies on the element type's Equals; unless that is overridden, an entry is
            // pre-checked only when the selection holds the very same object as the source list.
            Remplir(clbTirages, data.Tirages, data.TiragesSelectionnes);
            Remplir(clbTemplates, data.Templates, data.TemplatesSelectionnes);
            // Albums are filled inline because Remplir is typed for prints and builds a different
            // label.
            clbAlbums.Items.Clear();
            foreach (AlbumPhotographe a in data.Albums)
            {
                clbAlbums.Items.Add(new ElementListe(a, a.NomAlbumPhotographe), data.AlbumsSelectionnes.Contains(a));
            }
        }

        private void Remplir(CheckedListBox clb, List<Tirage> tirages, List<Tirage> selection)
        {
            clb.Items.Clear();
            foreach (Tirage t in tirages)
            {
                // The label is the technical name cut at its first bracket, so "Mat 10x15
                // [brillant]" gives "Mat 10x15 " with the trailing space kept; a null name counts
                // as empty.
                string nom = t.NomTechnique ?? "";
                if (nom.Contains("["))
                {
                    nom = nom.Substring(0, nom.IndexOf("["));
                }
                // Only an exactly empty result falls back to the format label: Prefixe null,
                // Largeur 10 and Longueur 15 give " 10 x 15", trimmed to "10 x 15".
                if (nom == "")
                {
                    nom = string.Format("{0} {1} x {2}", t.Prefixe, t.Largeur, t.Longueur).Trim();
                }
                clb.Items.Add(new ElementListe(t, nom), selection.Contains(t));
            }
        }

        private void btnPrecedent_Click(object sender, EventArgs e)
        {
            // The ticks are not copied into the data here, so changes made on this screen are
            // replaced by the stored selection the next time the lists are refilled.
            _WizardParent.Previous(4);
        }

        private void btnSuivant_Click(object sender, EventArgs e)
        {
            FrmNewConsumerWizard.ConsumerWizardData data = _WizardParent.Data;
            // All three selections are replaced before Next(4) runs, so the wizard only sees this
            // screen's current ticks.
            data.TiragesSelectionnes = ElementListe.Coches<Tirage>(clbTirages);
            data.TemplatesSelectionnes = ElementListe.Coches<Tirage>(clbTemplates);
            data.AlbumsSelectionnes = ElementListe.Coches<AlbumPhotographe>(clbAlbums);
            _WizardParent.Next(4);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            lblTitle = new Label { AutoSize = true, Location = new Point(3, 0), Font = new Font("Trebuchet MS", 14.25F, FontStyle.Bold | FontStyle.Italic), ForeColor = SystemColors.ControlLight, Text = "#Produits proposés" };
            lblTirages = new Label { AutoSize = true, Location = new Point(3, 40), Text = "#Tirages :" };
            clbTirages = new CheckedListBox { Location = new Point(6, 62), Size = new Size(380, 270), CheckOnClick = true };
            lblTemplates = new Label { AutoSize = true, Location = new Point(405, 40), Text = "#Templates :" };
            clbTemplates = new CheckedListBox { Location = new Point(408, 62), Size = new Size(380, 270), CheckOnClick = true };
            lblAlbums = new Label { AutoSize = true, Location = new Point(3, 345), Text = "#Albums :" };
            clbAlbums = new CheckedListBox { Location = new Point(6, 367), Size = new Size(782, 185), CheckOnClick = true };
            btnPrecedent = new Button { Font = new Font("Trebuchet MS", 8.25F), Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Location = new Point(613, 567), Size = new Size(87, 23), Text = "#Précédent", UseVisualStyleBackColor = true };
            btnPrecedent.Click += new EventHandler(btnPrecedent_Click);
            btnSuivant = new Button { Font = new Font("Trebuchet MS", 8.25F), Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Location = new Point(706, 567), Size = new Size(87, 23), Text = "#Suivant", UseVisualStyleBackColor = true };
            btnSuivant.Click += new EventHandler(btnSuivant_Click);
            SuspendLayout();
            AutoScaleDimensions = new SizeF(7F, 18F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.Transparent;
            Font = new Font("Trebuchet MS", 9.75F);
            Controls.AddRange(new Control[] { lblTitle, lblTirages, clbTirages, lblTemplates, clbTemplates, lblAlbums, clbAlbums, btnPrecedent, btnSuivant });
            Name = "UcNewConsumerWizardStep4";
            Size = new Size(800, 600);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
