/*
 * First wizard page, where the user picks one of three print kinds and the choice is written as
 * flags on the Tirage held by the parent wizard's TirageData. The constructor translates the
 * controls, loads the pictures and formats the title. It then sets the radio buttons from the
 * Tirage flags and the template option, and locks them for an existing Tirage. Radio
 * CheckedChanged handlers push flags back and refresh the Next button, and the picture boxes act
 * as larger click targets for their radios. Next hands control to the parent with this page's step
 * number.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.Tools;

namespace NorroVel
{
    public partial class UcTirageWizardStep0 : UserControl
    {
        #region Attributs
        private FrmTirageWizard _WizardParent;
        private Translator _Translator;
        /// <summary>
        /// Taken from the parent's TirageData in the constructor; every handler below writes its
        /// flag into it.
        /// </summary>
        private Tirage _Tirage;
        #endregion

        #region Propriétés
        public int Step
        {
            // Passed to FormaterTitreEtape and Next; this page reports 1, the format page reports
            // 2.
            get { return 1; }

        }
        #endregion

        #region Constructeur
        public UcTirageWizardStep0(FrmTirageWizard wizardParent, Translator translator)
        {
            InitializeComponent();
            
            _WizardParent = wizardParent;
            _Translator = translator;
            _Tirage = wizardParent.TirageData.Tirage;

            _Translator.Translation(this);
            ChargementImages();
            lblTitle.Text = _WizardParent.FormaterTitreEtape(Step, lblTitle.Text);
            // Template choices are disabled when no options are loaded or OptionTemplate is off;
            // the standard choice stays selectable.
            if (_WizardParent.TirageData.Options == null || !_WizardParent.TirageData.Options.OptionTemplate)
            {
                rdoTirageTemplate.Enabled = false;
                rdoTirageTemplateCM.Enabled = false;
            }
            // TemplateCalendrierMois is tested before Template, so a Tirage with both flags set
            // opens on the calendar choice. Setting Checked here also fires the CheckedChanged
            // handlers below, which write the flags back.
            if (_Tirage.TemplateCalendrierMois)
            {
                rdoTirageTemplateCM.Checked = true;
            }
            else if (_Tirage.Template)
            {
                rdoTirageTemplate.Checked = true;
            }
            else
            {
                rdoTirageStandard.Checked = true;
            }
            // An Id above zero means the Tirage already exists: all three choices are locked, and
            // the one checked above stays shown.
            if (_Tirage.Id > 0)
            {
                rdoTirageStandard.Enabled = false;
                rdoTirageTemplate.Enabled = false;
                rdoTirageTemplateCM.Enabled = false;
            }
            btnSuivant.Enabled = NextStepPossible();
        }
        #endregion

        #region Evènements

        private void UcTirageWizardStep0_Load(object sender, EventArgs e)
        {
            
        }

        private void rdoTirageStandard_CheckedChanged(object sender, EventArgs e)
        {
            // Template is the inverse of this radio, so it also becomes true when another choice
            // unchecks the standard radio.
            _Tirage.Template = !rdoTirageStandard.Checked;
            btnSuivant.Enabled = NextStepPossible();
        }

        private void rdoTirageTemplate_CheckedChanged(object sender, EventArgs e)
        {
            _Tirage.Template = rdoTirageTemplate.Checked;
            btnSuivant.Enabled = NextStepPossible();
        }

        private void rdoTirageTemplateCM_CheckedChanged(object sender, EventArgs e)
        {
            // Only the calendar flag is touched here; Template is set by the other two handlers.
            _Tirage.TemplateCalendrierMois = rdoTirageTemplateCM.Checked;
            btnSuivant.Enabled = NextStepPossible();
        }

        private void btnSuivant_Click(object sender, EventArgs e)
        {
            _WizardParent.Next(Step);
        }

        private void txt_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter moves focus forward through the parent form's SelectNextControl, wrapping
            // around and limited to tab stops.
            if (e.KeyCode == Keys.Return)
            {
                _WizardParent.SelectNextControl((Control)sender, true, true, true, false);
            }
        }

        
        /// <summary>
        /// A picture click selects its radio only when that radio is enabled and not yet checked,
        /// so locked pages and repeated clicks change nothing.
        /// </summary>
        private void pboTirageStandard_Click(object sender, EventArgs e)
        {
            if (rdoTirageStandard.Enabled && !rdoTirageStandard.Checked)
            {
                rdoTirageStandard.Checked = true;
            }
        }

        private void pboTirageTemplate_Click(object sender, EventArgs e)
        {
            if (rdoTirageTemplate.Enabled && !rdoTirageTemplate.Checked)
            {
                rdoTirageTemplate.Checked = true;
            }
        }

        private void pboTirageTemplateCM_Click(object sender, EventArgs e)
        {
            if (rdoTirageTemplateCM.Enabled && !rdoTirageTemplateCM.Checked)
            {
                rdoTirageTemplateCM.Checked = true;
            }
        }


        /// <summary>
        /// All three pictures test only the standard radio's Enabled state to decide on the hand
        /// cursor.
        /// </summary>
        private void pboTirage_MouseEnter(object sender, EventArgs e)
        {
            if (rdoTirageStandard.Enabled)
            {
                Cursor = Cursors.Hand;
            }
        }

        private void pboTirage_MouseLeave(object sender, EventArgs e)
        {
            if (rdoTirageStandard.Enabled)
            {
                Cursor = Cursors.Default;
            }
        }
        #endregion

        #region Méthodes
        /// <summary>
        /// An exception from any image lookup is swallowed; pictures assigned before it keep their
        /// images, and the later ones stay empty.
        /// </summary>
        private void ChargementImages()
        {
            try
            {
                pboTirageStandard.Image = _Translator.GetDataImage("PictureTirageStandard");
                pboTirageTemplate.Image = _Translator.GetDataImage("PictureTirageTemplate");
                pboTirageTemplateCM.Image = _Translator.GetDataImage("PictureTirageCalendar");
            }
            catch { }
        }
        /// <summary>
        /// The constructor always checks one radio, so Next normally starts enabled.
        /// </summary>
        private bool NextStepPossible()
        {
            return (rdoTirageStandard.Checked || rdoTirageTemplate.Checked || rdoTirageTemplateCM.Checked);
        }
        #endregion
    }
}
