/*
 * Lets the user pick how the account's orders are paid, writing the choice straight into the
 * wizard's shared consumer as soon as a radio button changes. Every radio and text change runs
 * MiseAJour, which updates the tariff type and shows the initial pack count only for an unsaved
 * account in pack mode. It also stores that count in the wizard data and enables Next. The
 * navigation buttons therefore only move the wizard, as nothing is left to copy.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.Tools;

namespace NorroVel
{
    /// <summary>
    /// Etape 5 de l'assistant compte : mode de paiement des commandes du compte (packs, prix payé
    /// au magasin, carte bancaire si le paiement en ligne est disponible) et, à la création d'un
    /// compte en packs, packs crédités.
    /// </summary>
    public class UcNewConsumerWizardStep5 : UserControl
    {
        private FrmNewConsumerWizard _WizardParent;
        private Translator _Translator;
        private Consommateur _Consommateur;

        private System.ComponentModel.IContainer components = null;
        private Label lblTitle;
        private Label lblQuest;
        private RadioButton rdoPacks;
        private RadioButton rdoPrix;
        private RadioButton rdoCB;
        private Label lblPacks;
        private TextBox txtPacks;
        private Button btnPrecedent;
        private Button btnSuivant;

        public UcNewConsumerWizardStep5(FrmNewConsumerWizard wizardParent, Translator translator)
        {
            InitializeComponent();
            _WizardParent = wizardParent;
            _Translator = translator;
            _Consommateur = wizardParent.Consommateur;
            _Translator.Translation(this);
            if (_WizardParent.ModeModification)
            {
                lblTitle.Text = _Translator.GetTranslationDflt("UcNewConsumerWizardStep5.lblTitle.TextModification", lblTitle.Text);
            }
            // An account already on card payment keeps that option selectable even when online
            // payment is not offered.
            rdoCB.Enabled = _WizardParent.Data.PaiementEnLigneDisponible || _Consommateur.TypeTarif == Tarif.TypeTarif.CB;
            // An Id of zero or less marks an unsaved account, which starts with no mode checked,
            // so Next stays disabled until one is picked.
            bool nouveau = _Consommateur.Id <= 0;
            rdoPacks.Checked = !nouveau && _Consommateur.TypeTarif == Tarif.TypeTarif.Pack;
            rdoPrix.Checked = !nouveau && _Consommateur.TypeTarif == Tarif.TypeTarif.Prix;
            rdoCB.Checked = !nouveau && _Consommateur.TypeTarif == Tarif.TypeTarif.CB;
            // Called explicitly because leaving every button unchecked raises no CheckedChanged,
            // so the pack field and Next would otherwise keep their designer state.
            MiseAJour();
        }

        /// <summary>
        /// Un mode choisi ; pour des packs initiaux, un nombre entier positif ou zéro (vide = 0).
        /// </summary>
        private bool NextStepPossible()
        {
            int packs;
            // A hidden or blank field passes; otherwise the text must parse to a value from 0 to
            // 99999, so "abc" or "-3" disables Next.
            bool packsOk = !txtPacks.Visible || txtPacks.Text.Trim() == "" || (int.TryParse(txtPacks.Text, out packs) && packs >= 0 && packs <= 99999);
            return (rdoPacks.Checked || rdoPrix.Checked || rdoCB.Checked) && packsOk;
        }

        private void MiseAJour()
        {
            // With no radio checked, the consumer's previous tariff type is left unchanged.
            if (rdoPacks.Checked) _Consommateur.TypeTarif = Tarif.TypeTarif.Pack;
            if (rdoPrix.Checked) _Consommateur.TypeTarif = Tarif.TypeTarif.Prix;
            if (rdoCB.Checked) _Consommateur.TypeTarif = Tarif.TypeTarif.CB;
            lblPacks.Visible = txtPacks.Visible = rdoPacks.Checked && _Consommateur.Id <= 0;
            int packs;
            // Blank, zero, invalid or hidden input all store 0, while "12" in a visible field
            // stores 12.
            _WizardParent.Data.PacksInitiaux = (txtPacks.Visible && int.TryParse(txtPacks.Text, out packs) && packs > 0) ? packs : 0;
            // Must come after the visibility update, since the check reads txtPacks.Visible.
            btnSuivant.Enabled = NextStepPossible();
        }

        private void control_Changed(object sender, EventArgs e)
        {
            MiseAJour();
        }

        private void btnPrecedent_Click(object sender, EventArgs e)
        {
            _WizardParent.Previous(5);
        }

        private void btnSuivant_Click(object sender, EventArgs e)
        {
            _WizardParent.Next(5);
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
            lblTitle = new Label { AutoSize = true, Location = new Point(3, 0), Font = new Font("Trebuchet MS", 14.25F, FontStyle.Bold | FontStyle.Italic), ForeColor = SystemColors.ControlLight, Text = "#Mode de paiement" };
            lblQuest = new Label { AutoSize = true, Location = new Point(3, 40), Text = "#Comment les commandes du compte sont-elles payées ?" };
            rdoPacks = new RadioButton { AutoSize = true, Location = new Point(30, 75), Text = "#En packs" };
            rdoPrix = new RadioButton { AutoSize = true, Location = new Point(30, 105), Text = "#En euros au magasin" };
            rdoCB = new RadioButton { AutoSize = true, Location = new Point(30, 135), Text = "#Par carte bancaire" };
            lblPacks = new Label { AutoSize = true, Location = new Point(3, 180), Text = "#Packs crédités à la création :" };
            txtPacks = new TextBox { Location = new Point(250, 177), Size = new Size(100, 23), MaxLength = 5 };
            rdoPacks.CheckedChanged += new EventHandler(control_Changed);
            rdoPrix.CheckedChanged += new EventHandler(control_Changed);
            rdoCB.CheckedChanged += new EventHandler(control_Changed);
            txtPacks.TextChanged += new EventHandler(control_Changed);
            btnPrecedent = new Button { Font = new Font("Trebuchet MS", 8.25F), Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Location = new Point(613, 567), Size = new Size(87, 23), Text = "#Précédent", UseVisualStyleBackColor = true };
            btnPrecedent.Click += new EventHandler(btnPrecedent_Click);
            btnSuivant = new Button { Font = new Font("Trebuchet MS", 8.25F), Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Location = new Point(706, 567), Size = new Size(87, 23), Text = "#Suivant", UseVisualStyleBackColor = true };
            btnSuivant.Click += new EventHandler(btnSuivant_Click);
            SuspendLayout();
            AutoScaleDimensions = new SizeF(7F, 18F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.Transparent;
            Font = new Font("Trebuchet MS", 9.75F);
            Controls.AddRange(new Control[] { lblTitle, lblQuest, rdoPacks, rdoPrix, rdoCB, lblPacks, txtPacks, btnPrecedent, btnSuivant });
            Name = "UcNewConsumerWizardStep5";
            Size = new Size(800, 600);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
