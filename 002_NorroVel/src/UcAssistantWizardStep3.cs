using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.Tools;

namespace NorroVel
{
    /// <summary>
    /// Etape 3 de l'assistant CD : tirages, templates et albums proposés par l'assistant, avec le
    /// tirage et le template par défaut. Seuls les tirages tarifés dans le mode de paiement de
    /// l'assistant sont proposés ; templates et albums seulement si l'option est disponible.
    /// </summary>
    public class UcAssistantWizardStep3 : UserControl
    {
        private FrmAssistantWizard _WizardParent;
        private Translator _Translator;
        private FrmAssistantWizard.AssistantWizardData _Data;

        private System.ComponentModel.IContainer components = null;
        private Label lblTitle;
        private Label lblTirages;
        private CheckedListBox clbTirages;
        private Label lblTirageDefaut;
        private ComboBox cboTirageDefaut;
        private Label lblTemplates;
        private CheckedListBox clbTemplates;
        private Label lblTemplateDefaut;
        private ComboBox cboTemplateDefaut;
        private Label lblAlbums;
        private CheckedListBox clbAlbums;
        private Button btnPrecedent;
        private Button btnSuivant;

        public UcAssistantWizardStep3(FrmAssistantWizard wizardParent, Translator translator)
        {
            InitializeComponent();
            _WizardParent = wizardParent;
            _Translator = translator;
            _Data = wizardParent.AssistantData;
            _Translator.Translation(this);
            VisibleChanged += new EventHandler(UcAssistantWizardStep3_VisibleChanged);

            // Hidden lists are still filled by Remplir and count in NextStepPossible.
            lblTemplates.Visible = clbTemplates.Visible = lblTemplateDefaut.Visible = cboTemplateDefaut.Visible = _Data.OptionTemplatesDisponible;
            lblAlbums.Visible = clbAlbums.Visible = _Data.OptionAlbumsDisponible;
            Remplir();
        }

        /// <summary>
        /// Tirages de l'assistant selon son mode de paiement.
        /// </summary>
        private List<Tirage> TiragesDuMode
        {
            get
            {
                if (_Data.Assistant.TypeTarif == Tarif.TypeTarif.Packs) return _Data.TiragesEnPacks;
                if (_Data.Assistant.TypeTarif == Tarif.TypeTarif.PaiementCarteBancaire) return _Data.TiragesEnEurosCB;
                // Any mode other than packs or card falls back to the in-store euro prices.
                return _Data.TiragesEnEurosMagasin;
            }
        }

        /// <summary>
        /// Remplit les listes ; la sélection enregistrée est recochée. Le mode de paiement a pu
        /// changer depuis le dernier passage, d'où le remplissage à chaque affichage.
        /// </summary>
        private void Remplir()
        {
            // The lists are filled before RemplirDefaut because the default combos are built from
            // their checked items.
            RemplirListe(clbTirages, TiragesDuMode, _Data.TiragesSelectionnes);
            List<Tirage> templates = null;
            if (_Data.Templates != null)
            {
                // Only templates priced in the assistant's current mode are offered. When
                // Templates is null, the list stays empty.
                templates = _Data.Templates.FindAll(t => t.TypeDeTarif == _Data.Assistant.TypeTarif);
            }
            RemplirListe(clbTemplates, templates, _Data.TemplatesSelectionnes);
            clbAlbums.Items.Clear();
            if (_Data.Albums != null)
            {
                foreach (AlbumPhotographe album in _Data.Albums)
                {
                    // Matching is by id, so a saved album still rechecks when Albums holds a
                    // different instance of it.
                    bool choisi = _Data.AlbumsSelectionnes != null && _Data.AlbumsSelectionnes.Exists(a => a.AlbumPhotographeId == album.AlbumPhotographeId);
                    clbAlbums.Items.Add(new ElementListe(album, album.NomAlbumPhotographe), choisi);
                }
            }
            RemplirDefaut(cboTirageDefaut, clbTirages, _Data.TirageDefaut);
            RemplirDefaut(cboTemplateDefaut, clbTemplates, _Data.TemplateDefaut);
            btnSuivant.Enabled = NextStepPossible();
        }

        private void RemplirListe(CheckedListBox clb, List<Tirage> tirages, List<Tirage> selection)
        {
            clb.Items.Clear();
            if (tirages == null)
            {
                return;
            }
            foreach (Tirage t in tirages)
            {
                string nom = t.NomTechnique ?? "";
                // The technical name is cut at its first '['. For example, "10x15[brillant]" shows
                // as "10x15".
                if (nom.Contains("["))
                {
                    nom = nom.Substring(0, nom.IndexOf("["));
                }
                // Matching is by Id, as for albums.
                bool choisi = selection != null && selection.Exists(s => s.Id == t.Id);
                clb.Items.Add(new ElementListe(t, nom), choisi);
            }
        }

        /// <summary>
        /// La liste du défaut reprend les éléments cochés ; le défaut enregistré reste choisi s'il est
        /// toujours coché, sinon le premier coché le devient.
        /// </summary>
        private void RemplirDefaut(ComboBox cbo, CheckedListBox clb, Tirage defaut)
        {
            // The combo's current choice comes before the saved default, so a pick made on this
            // screen survives a recheck. -1 stands for no default.
            int idDefaut = (cbo.SelectedItem != null) ? ((Tirage)((ElementListe)cbo.SelectedItem).Objet).Id : (defaut != null ? defaut.Id : -1);
            cbo.Items.Clear();
            foreach (ElementListe e in clb.CheckedItems)
            {
                cbo.Items.Add(e);
                if (((Tirage)e.Objet).Id == idDefaut)
                {
                    cbo.SelectedItem = e;
                }
            }
            // When the previous default is no longer checked, the first checked item takes its
            // place. With nothing checked, the combo stays empty and SelectedItem is null.
            if (cbo.SelectedItem == null && cbo.Items.Count > 0)
            {
                cbo.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Au moins un produit choisi.
        /// </summary>
        private bool NextStepPossible()
        {
            // Counts checked items across all three lists, hidden or not.
            return clbTirages.CheckedItems.Count + clbTemplates.CheckedItems.Count + clbAlbums.CheckedItems.Count > 0;
        }

        private void UcAssistantWizardStep3_VisibleChanged(object sender, EventArgs e)
        {
            // Only showing the control refills it. Hiding it saves nothing.
            if (Visible)
            {
                Remplir();
            }
        }

        private void clb_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck précède la mise à jour de CheckedItems : le recalcul est différé. Pendant le
            // remplissage (contrôle pas encore affiché), Remplir fait lui-même le recalcul.
            if (!IsHandleCreated) return;
            BeginInvoke(new MethodInvoker(delegate
            {
                RemplirDefaut(cboTirageDefaut, clbTirages, _Data.TirageDefaut);
                RemplirDefaut(cboTemplateDefaut, clbTemplates, _Data.TemplateDefaut);
                btnSuivant.Enabled = NextStepPossible();
            }));
        }

        private void btnPrecedent_Click(object sender, EventArgs e)
        {
            // Going back does not store the checks. On return, Remplir rechecks the last saved
            // selection.
            _WizardParent.Previous(3);
        }

        private void btnSuivant_Click(object sender, EventArgs e)
        {
            // Affecter les listes recharge leurs tarifs depuis le serveur.
            _Data.TiragesSelectionnes = ElementListe.Coches<Tirage>(clbTirages);
            // This is null when no tirage is checked, because the combo is then empty.
            _Data.TirageDefaut = cboTirageDefaut.SelectedItem != null ? (Tirage)((ElementListe)cboTirageDefaut.SelectedItem).Objet : null;
            _Data.TemplatesSelectionnes = ElementListe.Coches<Tirage>(clbTemplates);
            _Data.TemplateDefaut = cboTemplateDefaut.SelectedItem != null ? (Tirage)((ElementListe)cboTemplateDefaut.SelectedItem).Objet : null;
            _Data.AlbumsSelectionnes = ElementListe.Coches<AlbumPhotographe>(clbAlbums);
            // The data is assigned before Next so that the following step reads the new selection.
            _WizardParent.Next(3);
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
            lblTitle = new Label { AutoSize = true, Location = new Point(3, 0), Font = new Font("Trebuchet MS", 14.25F, FontStyle.Bold | FontStyle.Italic), ForeColor = SystemColors.ControlLight, Text = "#Etape 3 / 4 : Produits proposés" };
            lblTirages = new Label { AutoSize = true, Location = new Point(3, 40), Text = "#Tirages :" };
            clbTirages = new CheckedListBox { Location = new Point(6, 62), Size = new Size(380, 250), CheckOnClick = true };
            lblTirageDefaut = new Label { AutoSize = true, Location = new Point(3, 322), Text = "#Tirage par défaut :" };
            cboTirageDefaut = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(150, 319), Size = new Size(236, 26) };
            lblTemplates = new Label { AutoSize = true, Location = new Point(405, 40), Text = "#Templates :" };
            clbTemplates = new CheckedListBox { Location = new Point(408, 62), Size = new Size(380, 250), CheckOnClick = true };
            lblTemplateDefaut = new Label { AutoSize = true, Location = new Point(405, 322), Text = "#Template par défaut :" };
            cboTemplateDefaut = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(552, 319), Size = new Size(236, 26) };
            lblAlbums = new Label { AutoSize = true, Location = new Point(3, 360), Text = "#Albums :" };
            clbAlbums = new CheckedListBox { Location = new Point(6, 382), Size = new Size(782, 170), CheckOnClick = true };
            foreach (CheckedListBox c in new CheckedListBox[] { clbTirages, clbTemplates, clbAlbums })
            {
                c.ItemCheck += new ItemCheckEventHandler(clb_ItemCheck);
            }
            btnPrecedent = new Button { Font = new Font("Trebuchet MS", 8.25F), Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Location = new Point(613, 567), Size = new Size(87, 23), Text = "#Précédent", UseVisualStyleBackColor = true };
            btnPrecedent.Click += new EventHandler(btnPrecedent_Click);
            btnSuivant = new Button { Font = new Font("Trebuchet MS", 8.25F), Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Location = new Point(706, 567), Size = new Size(87, 23), Text = "#Suivant", UseVisualStyleBackColor = true };
            btnSuivant.Click += new EventHandler(btnSuivant_Click);
            SuspendLayout();
            AutoScaleDimensions = new SizeF(7F, 18F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.Transparent;
            Font = new Font("Trebuchet MS", 9.75F);
            Controls.AddRange(new Control[] { lblTitle, lblTirages, clbTirages, lblTirageDefaut, cboTirageDefaut, lblTemplates, clbTemplates, lblTemplateDefaut, cboTemplateDefaut, lblAlbums, clbAlbums, btnPrecedent, btnSuivant });
            Name = "UcAssistantWizardStep3";
            Size = new Size(800, 600);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
