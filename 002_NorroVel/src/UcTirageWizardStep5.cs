/*
 * Serves as the final wizard screen, which shows a read-only summary of the print and saves it on
 * a background worker. When built with choixInitial true, it instead asks whether to edit the
 * existing print or duplicate it. The constructor picks the visible controls and button texts for
 * the chosen mode. Only summary mode subscribes to VisibleChanged, so the summary is rebuilt from
 * TirageData each time it is shown. In summary mode the finish button disables the control and
 * starts bgWorker, which runs the wizard data's save and reports progress to the bar. Its boolean
 * result goes to creationCompleted, which either ends the wizard or shows the error. In choice
 * mode the same button clears identifiers for a duplicate and calls the wizard's Next with 0.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.Tools;

namespace NorroVel
{
    /// <summary>
    /// Dernière étape de l'assistant tirage : récapitulatif et enregistrement en tâche de fond.
    /// Construit avec choixInitial à true, c'est l'écran d'ouverture d'un tirage existant :
    /// modifier le tirage actuel ou en créer une copie (duplication).
    /// </summary>
    public class UcTirageWizardStep5 : UserControl
    {
        #region Attributs
        private FrmTirageWizard _WizardParent;
        private Translator _Translator;
        /// <summary>
        /// True for the edit-or-duplicate screen, false for the summary; set once in the
        /// constructor and read again by the finish button.
        /// </summary>
        private bool _ChoixInitial;

        private IContainer components = null;
        private Label lblTitle;
        private Label lblQuest;
        private RadioButton rdoModifier;
        private RadioButton rdoDupliquer;
        private TextBox txtRecap;
        private Label lblProgression;
        private ProgressBar pgbEnregistrement;
        private Button btnPrecedent;
        private Button btnTerminer;
        private BackgroundWorker bgWorker;
        #endregion

        #region Propriétés
        /// <summary>
        /// Step number reported to the wizard for the title and for Previous calls.
        /// </summary>
        public int Step
        {
            get { return 7; }
        }
        #endregion

        #region Constructeurs
        /// <summary>
        /// Summary-mode constructor; it delegates with choixInitial false.
        /// </summary>
        public UcTirageWizardStep5(FrmTirageWizard wizardParent, Translator translator)
            : this(wizardParent, translator, false)
        {
        }

        public UcTirageWizardStep5(FrmTirageWizard wizardParent, Translator translator, bool choixInitial)
        {
            InitializeComponent();
            _WizardParent = wizardParent;
            _Translator = translator;
            _ChoixInitial = choixInitial;
            _Translator.Translation(this);

            // Le même contrôle sert aux deux écrans : seuls les contrôles de l'écran courant sont visibles.
            rdoModifier.Visible = rdoDupliquer.Visible = _ChoixInitial;
            txtRecap.Visible = lblProgression.Visible = pgbEnregistrement.Visible = !_ChoixInitial;
            btnPrecedent.Visible = !_ChoixInitial;
            // Choice mode reuses lblTitle and lblQuest with their own translation keys and
            // relabels the finish button with the Suivant text.
            if (_ChoixInitial)
            {
                lblTitle.Text = _Translator.GetTranslationDflt("UcTirageWizardStep5.lblTitle.TextStep0", lblTitle.Text);
                lblQuest.Text = _Translator.GetTranslationDflt("UcTirageWizardStep5.lblQuest.TextStep0", "#Que souhaitez-vous faire ?");
                btnTerminer.Text = _Translator.GetTranslationDflt("UcTirageWizardStep5.btnSuivant.Text", "#Suivant");
                // Modifier starts checked, so the button always has a selected choice to act on.
                rdoModifier.Checked = true;
            }
            else
            {
                lblTitle.Text = _WizardParent.FormaterTitreEtape(Step, lblTitle.Text);
                // Only summary mode refreshes on show; the choice screen displays nothing taken
                // from TirageData.
                VisibleChanged += new EventHandler(UcTirageWizardStep5_VisibleChanged);
                ChargementDonnees();
            }
        }
        #endregion

        #region Méthodes
        /// <summary>
        /// Récapitulatif des données saisies dans les étapes précédentes.
        /// </summary>
        private void ChargementDonnees()
        {
            FrmTirageWizard.TirageWizardData data = _WizardParent.TirageData;
            Tirage t = data.Tirage;
            StringBuilder sb = new StringBuilder();

            // The monthly calendar flag is tested before the plain template flag; the key itself
            // is the fallback text when no translation exists.
            string type = t.TemplateCalendrierMois ? "UcTirageWizardStep0.rdoTirageTemplateCM.Text" : (t.Template ? "UcTirageWizardStep0.rdoTirageTemplate.Text" : "UcTirageWizardStep0.rdoTirageStandard.Text");
            sb.AppendLine(_Translator.GetTranslationDflt(type, type));
            // Size line, e.g. width 10 and length 15 give "10 x 15", followed by the translated
            // margin label in parentheses when AvecMarges is set.
            sb.AppendLine(string.Format("{0} x {1}{2}", t.Largeur, t.Longueur, t.AvecMarges ? " (" + _Translator.GetTranslationDflt("UcTirageWizardStep1.chkTirageAvecMarges.Text", "#avec marges") + ")" : ""));
            if (!string.IsNullOrEmpty(t.Prefixe))
            {
                sb.AppendLine(t.Prefixe);
            }
            // A printer takes precedence over a channel; with neither, no output line is written.
            if (data.Imprimante != null)
            {
                sb.AppendLine(new UcTirageWizardStep2.TirageWizardImpr(data.Imprimante).ToString());
            }
            else if (data.Channel != null)
            {
                sb.AppendLine("Channel " + new UcTirageWizardStep2.TirageWizardChannel(data.Channel).ToString());
            }
            // A negative pack count is left out, while zero is shown.
            if (data.Packs >= 0)
            {
                sb.AppendLine(_Translator.GetTranslationDflt("UcTirageWizardStep3.chkPaiementPacks.Text", "#Packs") + " : " + data.Packs);
            }
            // The counter tariffs come before the card tariffs, and each block is omitted when its
            // list is null or empty.
            AjouterTarifs(sb, "UcTirageWizardStep3.lblPaiementMagasin.Text", "#Paiement Comptoir", data.TarifsMagasin);
            AjouterTarifs(sb, "UcTirageWizardStep3.lblPaiementCB.Text", "#Paiement Carte Bleue", data.TarifsCB);
            txtRecap.Text = sb.ToString();
        }

        private void AjouterTarifs(StringBuilder sb, string cle, string dflt, System.Collections.Generic.List<Tarif> tarifs)
        {
            if (tarifs == null || tarifs.Count == 0)
            {
                return;
            }
            sb.AppendLine(_Translator.GetTranslationDflt(cle, dflt) + " :");
            foreach (Tarif tarif in tarifs)
            {
                // One line per tariff, with minimum and maximum quantity and the price formatted
                // with N, e.g. "   1 - 50 : 1,234.50" under an English culture.
                sb.AppendLine(string.Format("   {0} - {1} : {2}", tarif.QuantiteMinimale, tarif.QuantiteMaximale, tarif.CoutEnPrix.ToString("N")));
            }
        }

        /// <summary>
        /// Fin de l'enregistrement : réactive l'écran ; en cas de succès, termine l'assistant et le ferme.
        /// </summary>
        private void creationCompleted(bool result)
        {
            // The bar is reset and the screen re-enabled in both outcomes, so a failed save can be
            // retried with the same button.
            pgbEnregistrement.Value = 0;
            Enabled = true;
            if (result)
            {
                // After a successful save Précédent is disabled; TraiterTermine runs before the
                // success message and End after it.
                btnPrecedent.Enabled = false;
                _WizardParent.TraiterTermine();
                MessageBox.Show(_Translator.GetTranslation("UcTirageWizardStep5.Message.InfoEnregistrementReussi"),
                                _Translator.GetTranslation("UcTirageWizardStep5.Message.TitreEnregistrementReussi"),
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                _WizardParent.End();
            }
            else
            {
                // The wizard data's MessageErreurEnregistrement is appended on a new line after
                // the translated failure text.
                MessageBox.Show(_Translator.GetTranslation("UcTirageWizardStep5.Message.InfoEchecEnregistrement") + Environment.NewLine + _WizardParent.TirageData.MessageErreurEnregistrement,
                                _Translator.GetTranslation("UcTirageWizardStep5.Message.TitreEchecEnregistrement"),
                                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        #endregion

        #region Evènements
        private void UcTirageWizardStep5_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
            {
                ChargementDonnees();
            }
        }

        private void btnPrecedent_Click(object sender, EventArgs e)
        {
            _WizardParent.Previous(Step);
        }

        private void btnTerminer_Click(object sender, EventArgs e)
        {
            // In choice mode the button never saves.
            if (_ChoixInitial)
            {
                // La copie repart sans identifiants : l'enregistrement créera un nouveau tirage et ses tarifs.
                if (rdoDupliquer.Checked)
                {
                    _WizardParent.TirageData.RAZIdTiragesEtTarifs();
                    _WizardParent.Init();
                }
                // Both choices continue with Next(0); only duplication clears identifiers and
                // calls Init before it.
                _WizardParent.Next(0);
            }
            else
            {
                // Désactivé pendant l'enregistrement : la fermeture de l'assistant est refusée tant que l'écran est désactivé.
                Enabled = false;
                // RunWorkerAsync throws on a busy worker; the disabled control stops a second
                // click during a save.
                bgWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Runs off the UI thread; the worker is handed to the save, which lets it report progress
        /// to ProgressChanged.
        /// </summary>
        private void bgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                e.Result = _WizardParent.TirageData.EnregistrerDonneesTirage(bgWorker);
            }
            catch
            {
                // Any exception becomes false, so the completion handler always receives a result
                // and shows the failure message.
                e.Result = false;
            }
        }

        private void bgWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Runs on the UI thread; a percentage outside the bar's range, 0 to 100 by default,
            // makes this assignment throw.
            pgbEnregistrement.Value = e.ProgressPercentage;
        }

        private void bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Convert.ToBoolean turns a null Result into false.
            creationCompleted(Convert.ToBoolean(e.Result));
        }
        #endregion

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
        /// The radio buttons sit inside the area of txtRecap, which works because the constructor
        /// shows only one of the two sets.
        /// </summary>
        private void InitializeComponent()
        {
            lblTitle = new Label { AutoSize = true, Location = new Point(3, 0), Font = new Font("Trebuchet MS", 14.25F, FontStyle.Bold | FontStyle.Italic), ForeColor = SystemColors.ControlLight, Text = "#Récapitulatif" };
            lblQuest = new Label { AutoSize = true, Location = new Point(3, 40), Text = "#Vérifiez les informations puis cliquez sur Terminer" };
            rdoModifier = new RadioButton { AutoSize = true, Location = new Point(40, 90), Text = "#Modifier le tirage actuel" };
            rdoDupliquer = new RadioButton { AutoSize = true, Location = new Point(40, 125), Text = "#Dupliquer le tirage" };
            txtRecap = new TextBox { Location = new Point(6, 65), Size = new Size(788, 430), Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
            lblProgression = new Label { AutoSize = true, Location = new Point(3, 510), Text = "#Progression" };
            pgbEnregistrement = new ProgressBar { Location = new Point(6, 532), Size = new Size(788, 20) };
            btnPrecedent = new Button { Font = new Font("Trebuchet MS", 8.25F), Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Location = new Point(613, 567), Size = new Size(87, 23), Text = "#Précédent", UseVisualStyleBackColor = true };
            btnPrecedent.Click += new EventHandler(btnPrecedent_Click);
            btnTerminer = new Button { Font = new Font("Trebuchet MS", 8.25F), Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Location = new Point(706, 567), Size = new Size(87, 23), Text = "#Terminer", UseVisualStyleBackColor = true };
            btnTerminer.Click += new EventHandler(btnTerminer_Click);
            bgWorker = new BackgroundWorker { WorkerReportsProgress = true };
            bgWorker.DoWork += new DoWorkEventHandler(bgWorker_DoWork);
            bgWorker.ProgressChanged += new ProgressChangedEventHandler(bgWorker_ProgressChanged);
            bgWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgWorker_RunWorkerCompleted);

            SuspendLayout();
            AutoScaleDimensions = new SizeF(7F, 18F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.Transparent;
            Font = new Font("Trebuchet MS", 9.75F);
            Controls.AddRange(new Control[] { lblTitle, lblQuest, rdoModifier, rdoDupliquer, txtRecap, lblProgression, pgbEnregistrement, btnPrecedent, btnTerminer });
            Name = "UcTirageWizardStep5";
            Size = new Size(800, 600);
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }
}
