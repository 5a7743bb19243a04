using System;
using System.Drawing;
using System.Windows.Forms;
using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.Tools;

namespace NorroVel
{
    /// <summary>
    /// Etape 1 de l'assistant CD : libellé de l'assistant et mode de paiement des commandes
    /// (packs, prix en magasin ou carte bancaire si le paiement en ligne est disponible). Les
    /// options albums et templates du photographe indiquent les produits proposables.
    /// </summary>
    public class UcAssistantWizardStep1 : UserControl
    {
        private FrmAssistantWizard _WizardParent;
        private Translator _Translator;
        private Assistant _Assistant;

        private System.ComponentModel.IContainer components = null;
        private Label lblTitle;
        private Label lblLibelle;
        private TextBox txtLibelle;
        private Label lblQuest;
        private RadioButton rdoPacks;
        private RadioButton rdoPrix;
        private RadioButton rdoCB;
        private CheckBox chkOptionAlbums;
        private CheckBox chkOptionTemplates;
        private Button btnSuivant;

        public UcAssistantWizardStep1(FrmAssistantWizard wizardParent, Translator translator, bool estPaiementEnLigneDisponible, bool optionAlbumsDisponible, bool optionTemplatesDisponible)
        {
            InitializeComponent();
            _WizardParent = wizardParent;
            _Translator = translator;
            _Assistant = wizardParent.AssistantData.Assistant;
            _Translator.Translation(this);

            rdoCB.Enabled = estPaiementEnLigneDisponible;
            chkOptionAlbums.Checked = optionAlbumsDisponible;
            chkOptionTemplates.Checked = optionTemplatesDisponible;

            txtLibelle.Text = _Assistant.Libelle;
            if (_Assistant.Id > 0)
            {
                rdoPacks.Checked = _Assistant.TypeTarif == Tarif.TypeTarif.Packs;
                rdoPrix.Checked = _Assistant.TypeTarif == Tarif.TypeTarif.Prix;
                rdoCB.Checked = _Assistant.TypeTarif == Tarif.TypeTarif.PaiementCarteBancaire;
                // Les codes d'un assistant existant ont été générés pour son mode de paiement : il ne change plus.
                rdoPacks.Enabled = rdoPrix.Enabled = rdoCB.Enabled = false;
            }
            btnSuivant.Enabled = NextStepPossible();
        }

        /// <summary>
        /// Vrai quand le paiement se fait en packs : l'étape du nombre de packs est alors affichée.
        /// </summary>
        public bool AchatEnPacks
        {
            get { return rdoPacks.Checked; }
        }

        /// <summary>
        /// Libellé renseigné et mode de paiement choisi.
        /// </summary>
        private bool NextStepPossible()
        {
            return txtLibelle.Text.Trim() != "" && (rdoPacks.Checked || rdoPrix.Checked || rdoCB.Checked);
        }

        private void txtLibelle_TextChanged(object sender, EventArgs e)
        {
            _Assistant.Libelle = txtLibelle.Text;
            btnSuivant.Enabled = NextStepPossible();
        }

        private void rdo_CheckedChanged(object sender, EventArgs e)
        {
            if (rdoPacks.Checked) _Assistant.TypeTarif = Tarif.TypeTarif.Packs;
            if (rdoPrix.Checked) _Assistant.TypeTarif = Tarif.TypeTarif.Prix;
            if (rdoCB.Checked) _Assistant.TypeTarif = Tarif.TypeTarif.PaiementCarteBancaire;
            if (!rdoPacks.Checked)
            {
                _Assistant.Packs = 0;
                _WizardParent.AssistantData.Packs = 0;
            }
            btnSuivant.Enabled = NextStepPossible();
        }

        private void btnSuivant_Click(object sender, EventArgs e)
        {
            _WizardParent.Next(1);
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
            lblTitle = new Label { AutoSize = true, Location = new Point(3, 0), Font = new Font("Trebuchet MS", 14.25F, FontStyle.Bold | FontStyle.Italic), ForeColor = SystemColors.ControlLight, Text = "#Etape 1 / 4 : Mode de paiement" };
            lblLibelle = new Label { AutoSize = true, Location = new Point(3, 50), Text = "#Libellé de l'assistant :" };
            txtLibelle = new TextBox { Location = new Point(250, 47), Size = new Size(348, 23), MaxLength = 200 };
            txtLibelle.TextChanged += new EventHandler(txtLibelle_TextChanged);
            lblQuest = new Label { AutoSize = true, Location = new Point(3, 95), Text = "#Comment les commandes sont-elles payées ?" };
            rdoPacks = new RadioButton { AutoSize = true, Location = new Point(30, 125), Text = "#En packs" };
            rdoPrix = new RadioButton { AutoSize = true, Location = new Point(30, 155), Text = "#En euros au magasin" };
            rdoCB = new RadioButton { AutoSize = true, Location = new Point(30, 185), Text = "#Par carte bancaire" };
            foreach (RadioButton r in new RadioButton[] { rdoPacks, rdoPrix, rdoCB })
            {
                r.CheckedChanged += new EventHandler(rdo_CheckedChanged);
            }
            chkOptionAlbums = new CheckBox { AutoSize = true, Location = new Point(30, 240), Enabled = false, Text = "#Albums proposables" };
            chkOptionTemplates = new CheckBox { AutoSize = true, Location = new Point(30, 270), Enabled = false, Text = "#Templates proposables" };
            btnSuivant = new Button { Font = new Font("Trebuchet MS", 8.25F), Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Location = new Point(706, 567), Size = new Size(87, 23), Text = "#Suivant", UseVisualStyleBackColor = true };
            btnSuivant.Click += new EventHandler(btnSuivant_Click);
            SuspendLayout();
            AutoScaleDimensions = new SizeF(7F, 18F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.Transparent;
            Font = new Font("Trebuchet MS", 9.75F);
            Controls.AddRange(new Control[] { lblTitle, lblLibelle, txtLibelle, lblQuest, rdoPacks, rdoPrix, rdoCB, chkOptionAlbums, chkOptionTemplates, btnSuivant });
            Name = "UcAssistantWizardStep1";
            Size = new Size(800, 600);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
