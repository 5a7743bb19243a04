/*
 * Step of the tirage-creation wizard that picks a template paper format, the recto/verso option
 * and the tirage width and length. The constructor fills the format list from the parent's
 * templates, keeping only month-calendar templates or only standard ones depending on the tirage.
 * It then restores the tirage's saved values. Each handler writes its control's value straight
 * into the shared Tirage object and recomputes whether the Next button is enabled. Choosing a
 * format also pre-fills both size boxes. The _Init flag stops that pre-fill while saved values are
 * being restored.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.Tools;

namespace NorroVel
{
    /// <summary>
    /// Usercontrol Step 1ter du wizard de création d'un tirage
    /// </summary>
    public partial class UcTirageWizardStep1Template : UserControl
    {
        // Parent
        private FrmTirageWizard _WizardParent;
        
        // systeme de traduction
        private Translator _Translator;

        // le tirage à renseigner
        private Tirage _Tirage;

        /// <summary>
        /// True only while the matching text box holds an integer from 1 to 9999; both must be true
        /// before the user can go to the next step.
        /// </summary>
        private bool _CheckLargeur;
        private bool _CheckLongueur;

        /// <summary>
        /// Set only while the constructor restores saved values, so the format selection does not
        /// overwrite the restored width and length.
        /// </summary>
        private bool _Init;

        /// <summary>
        /// Step number passed to the parent wizard for title formatting and for Previous/Next
        /// navigation.
        /// </summary>
        public int Step
        {
            get
            {
                return 2;
            }
        }

        public UcTirageWizardStep1Template(FrmTirageWizard wizardParent, Translator translator)
        {
            InitializeComponent();
            _WizardParent = wizardParent;
            _Translator = translator;
            _Tirage = wizardParent.TirageData.Tirage;
            _Translator.Translation(this);

            // The recto/verso choice is offered only for standard templates.
            if (_Tirage.TemplateCalendrierMois)
            {
                chkTemplateRectoVerso.Visible = false;
            }
            else
            {
                chkTemplateRectoVerso.Visible = true;
            }

            lblTitle.Text = _WizardParent.FormaterTitreEtape(Step, lblTitle.Text);           
            lblLargeurTirage.Text = _Translator.GetTranslation("UcTirageWizardStep1.lblLargeurTirage.Text");
            lblLongueurTirage.Text = _Translator.GetTranslation("UcTirageWizardStep1.lblLongueurTirage.Text");
            if (_Tirage.Id > 0)
            {
                lblQuestTirage.Text = _Translator.GetTranslation("UcTirageWizardStep1Template.lblQuestTirage.TextModification");
            }

            // Uniquement les templates standards
            if (!_Tirage.TemplateCalendrierMois)
            {
                List<string> templates = new List<string>();
                foreach (TemplateZenrotix t in _WizardParent.TirageData.Templates)
                {
                    // Uniquement les templates standards
                    if (!t.CalendrierMois)
                    {
                        // Formats are keyed smaller side first, so portrait and landscape
                        // templates of the same paper give one entry; for example 297 by 210 and
                        // 210 by 297 both become "210x297".
                        int largeur = Math.Min(t.LargeurPapier, t.HauteurPapier);
                        int longueur = Math.Max(t.LargeurPapier, t.HauteurPapier);
                        string template = largeur + "x" + longueur;
                        if (!templates.Contains(template))
                        {
                            templates.Add(template);
                        }
                    }
                }

                // This is a plain string sort, not a numeric one, so "20x30" comes before "9x13".
                templates.Sort();
                cboFormatTemplate.Items.Clear();
                // Index 0 is a placeholder, so any SelectedIndex greater than 0 means a real
                // format.
                cboFormatTemplate.Items.Add(" - ");
                foreach (string t in templates)
                {
                    cboFormatTemplate.Items.Add(t);
                }
            }
            else
            {
                List<string> templates = new List<string>();
                foreach (TemplateZenrotix t in _WizardParent.TirageData.Templates)
                {

                   if (t.CalendrierMois)
                    {
                        int largeur = Math.Min(t.LargeurPapier, t.HauteurPapier);
                        int longueur = Math.Max(t.LargeurPapier, t.HauteurPapier);
                        string template = largeur + "x" + longueur;
                        if (!templates.Contains(template))
                        {
                            templates.Add(template);
                        }
                       
                    }
                }

                templates.Sort();
                cboFormatTemplate.Items.Clear();
                cboFormatTemplate.Items.Add(" - ");
                foreach (string t in templates)
                {
                    cboFormatTemplate.Items.Add(t);
                }
            }

            if (_Tirage != null)
            {
                _Init = true;
                // Assigning these properties fires the CheckedChanged and TextChanged handlers,
                // which set the validity flags. A size of 0 leaves its box empty, so its flag
                // stays false.
                chkTemplateRectoVerso.Checked = _Tirage.TemplateRectoVerso;
                if (_Tirage.Largeur > 0)
                {
                    this.txtLargeurTirage.Text = _Tirage.Largeur.ToString();
                }
                if (_Tirage.Longueur > 0)
                {
                    this.txtLongueurTirage.Text = _Tirage.Longueur.ToString();
                }

                // The saved template size is rebuilt with the same smaller-side-first key as the
                // list entries. If no entry matches, nothing is selected and Next stays disabled.
                string format = Math.Min(_Tirage.TemplateLargeur, _Tirage.TemplateHauteur)
                    + "x"
                    + Math.Max(_Tirage.TemplateLargeur, _Tirage.TemplateHauteur);
                if (cboFormatTemplate.Items.Contains(format))
                {
                    cboFormatTemplate.SelectedItem = format;
                }
                _Init = false;
            }

            btnSuivant.Enabled = NextStepPossible();
        }

        private void UcTirageWizardStep1Template_Load(object sender, EventArgs e)
        {

        }

        private void txtLargeurTirage_TextChanged(object sender, EventArgs e)
        {
            int largeur;
            // Invalid text only clears the flag; the value previously stored in _Tirage.Largeur is
            // left as it was.
            if (int.TryParse(txtLargeurTirage.Text, out largeur) && largeur > 0 && largeur <= 9999)
            {
                _Tirage.Largeur = largeur;
                _CheckLargeur = true;
            }
            else
            {
                _CheckLargeur = false;
            }
            btnSuivant.Enabled = NextStepPossible();
        }

        private void txtLongueurTirage_TextChanged(object sender, EventArgs e)
        {
            int longueur;
            if (int.TryParse(txtLongueurTirage.Text, out longueur) && longueur > 0 && longueur <= 9999)
            {
                _Tirage.Longueur = longueur;
                _CheckLongueur = true;
            }
            else
            {
                _CheckLongueur = false;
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

        private void txt_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Enter moves focus to the next tab stop after the sender, searching nested
                // controls but not wrapping past the last one.
                this._WizardParent.SelectNextControl((Control)sender, true, true, true, false);
            }
        }

        private void chkTemplateRectoVerso_CheckedChanged(object sender, EventArgs e)
        {
            _Tirage.TemplateRectoVerso = chkTemplateRectoVerso.Checked;
            btnSuivant.Enabled = NextStepPossible();
        }

        private void cboFormatTemplate_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The placeholder at index 0 leaves the tirage's template size unchanged and only
            // refreshes the Next button.
            if (cboFormatTemplate.SelectedIndex > 0)
            {
                string formatTemplate = (string)cboFormatTemplate.SelectedItem;
                // Splits an entry such as "210x297" into 210 and 297; because entries are built
                // smaller side first, TemplateLargeur always gets the smaller value.
                string[] tmp = formatTemplate.Split("x".ToCharArray());
                int largeur = Convert.ToInt32(tmp[0]);
                int longueur = Convert.ToInt32(tmp[1]);
                _Tirage.TemplateLargeur = largeur;
                _Tirage.TemplateHauteur = longueur;
                if (!_Init)
                {
                    // Integer division truncates each side, so "210x297" fills the boxes with 21
                    // and 29. Setting the boxes fires their TextChanged handlers, which store
                    // these values in the tirage and set the validity flags.
                    int min = Math.Min(largeur / 10, longueur / 10);
                    int max = Math.Max(largeur / 10, longueur / 10);

                    this.txtLargeurTirage.Text = min.ToString();
                    this.txtLongueurTirage.Text = max.ToString();
                }
            }

            btnSuivant.Enabled = NextStepPossible();
        }

        private bool NextStepPossible()
        {
            // Next is allowed only when a real format is selected and both size boxes hold valid
            // values.
            return cboFormatTemplate.SelectedIndex > 0 && _CheckLargeur && _CheckLongueur;
        }
    }
}
