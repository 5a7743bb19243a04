using System;
using System.Drawing;
using System.Windows.Forms;
using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.Tools;

namespace NorroVel
{
    /// <summary>
    /// Etape 2 de l'assistant CD (paiement en packs) : nombre de packs crédités au consommateur qui
    /// active un code de l'assistant.
    /// </summary>
    public class UcAssistantWizardStep2 : UserControl
    {
        private FrmAssistantWizard _WizardParent;
        private Translator _Translator;
        private Assistant _Assistant;

        private System.ComponentModel.IContainer components = null;
        private Label lblTitle;
        private Label lblPacks;
        private TextBox txtPacks;
        private Button btnPrecedent;
        private Button btnSuivant;

        public UcAssistantWizardStep2(FrmAssistantWizard wizardParent, Translator translator)
        {
            InitializeComponent();
            _WizardParent = wizardParent;
            _Translator = translator;
            _Assistant = wizardParent.AssistantData.Assistant;
            _Translator.Translation(this);
            // A zero or negative count shows as an empty box, so Next stays disabled until a count
            // is typed.
            txtPacks.Text = _Assistant.Packs > 0 ? _Assistant.Packs.ToString() : "";
            btnSuivant.Enabled = NextStepPossible();
        }

        /// <summary>
        /// Un nombre entier de packs de 1 à 99999.
        /// </summary>
        private bool NextStepPossible()
        {
            int packs;
            // Accepts 1 to 99999. A sign such as "-3" parses but fails the range test. MaxLength 5
            // already stops longer input at the keyboard.
            return int.TryParse(txtPacks.Text, out packs) && packs > 0 && packs <= 99999;
        }

        private void txtPacks_TextChanged(object sender, EventArgs e)
        {
            // Only a valid count is written back. Empty or invalid text keeps the last valid count
            // in both places.
            if (NextStepPossible())
            {
                _Assistant.Packs = int.Parse(txtPacks.Text);
                // The wizard data and the assistant carry the same count.
                _WizardParent.AssistantData.Packs = _Assistant.Packs;
            }
            btnSuivant.Enabled = NextStepPossible();
        }

        private void btnPrecedent_Click(object sender, EventArgs e)
        {
            _WizardParent.Previous(2);
        }

        private void btnSuivant_Click(object sender, EventArgs e)
        {
            _WizardParent.Next(2);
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
            lblTitle = new Label { AutoSize = true, Location = new Point(3, 0), Font = new Font("Trebuchet MS", 14.25F, FontStyle.Bold | FontStyle.Italic), ForeColor = SystemColors.ControlLight, Text = "#Etape 2 / 4 : Packs" };
            lblPacks = new Label { AutoSize = true, Location = new Point(3, 50), Text = "#Nombre de packs crédités par code :" };
            txtPacks = new TextBox { Location = new Point(300, 47), Size = new Size(100, 23), MaxLength = 5 };
            txtPacks.TextChanged += new EventHandler(txtPacks_TextChanged);
            btnPrecedent = new Button { Font = new Font("Trebuchet MS", 8.25F), Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Location = new Point(613, 567), Size = new Size(87, 23), Text = "#Précédent", UseVisualStyleBackColor = true };
            btnPrecedent.Click += new EventHandler(btnPrecedent_Click);
            btnSuivant = new Button { Font = new Font("Trebuchet MS", 8.25F), Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Location = new Point(706, 567), Size = new Size(87, 23), Text = "#Suivant", UseVisualStyleBackColor = true };
            btnSuivant.Click += new EventHandler(btnSuivant_Click);
            SuspendLayout();
            AutoScaleDimensions = new SizeF(7F, 18F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.Transparent;
            Font = new Font("Trebuchet MS", 9.75F);
            Controls.AddRange(new Control[] { lblTitle, lblPacks, txtPacks, btnPrecedent, btnSuivant });
            Name = "UcAssistantWizardStep2";
            Size = new Size(800, 600);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
