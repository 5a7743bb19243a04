using System;
using System.Windows.Forms;
using Zenrotix.Tools;

namespace NorroVel
{
    /// <summary>
    /// Permet de choisir l'épaisseur de l'album à l'aide d'une combobox
    /// </summary>
    public partial class UcGammeAlbumWizardStep4 : UserControl
    {
        FrmGammeAlbumWizard _WizardParent;
        Translator _Translator;
        /// <summary>
        /// This label stands for a thickness of 0, meaning variable. Items are later matched by
        /// their text, so it must differ from "" and from any number.
        /// </summary>
        string _LibelleEpaisseurVariable = ""; //texte servant à identifier des épaisseurs variables

      
        /// <summary>
        /// Constructeur par défaut
        /// </summary>
        public UcGammeAlbumWizardStep4(FrmGammeAlbumWizard wizardParent, Translator translator)
        {
            InitializeComponent();

            _WizardParent = wizardParent;
            _Translator = translator;
            _Translator.Translation(this);
            // This must be set before InitListeFormat, which uses it.
            _LibelleEpaisseurVariable = _Translator.GetTranslation("UcGammeAlbumWizardStep4.cboFiltreEpaisseur.Variable");
            // This is disabled before the list is filled. Restoring a saved thickness raises
            // SelectedIndexChanged, which enables Next again.
            btnSuivant.Enabled = false;

            InitListeFormat();
        }

        /// <summary>
        /// Chargement de la liste des epaisseurs disponibles à partir des données de la gamme
        /// </summary>
        private void InitListeFormat()
        {        
            // Clearing the list also removes the sample items set in the designer.
            cboFiltreEpaisseur.Items.Clear();
            // An empty first item means "nothing chosen" and keeps Next disabled.
            cboFiltreEpaisseur.Items.Add(""); //item par défaut

            //on créée la liste des epaisseurs
            if (_WizardParent.GammeAlbumData.EpaisseursProduit != null && _WizardParent.GammeAlbumData.EpaisseursProduit.Count > 0)
            {
                object item;
                foreach (int epaisseur in _WizardParent.GammeAlbumData.EpaisseursProduit)
                {
                    item = null;                    
                    // A thickness of 0 is shown as the variable label. Other values are added as
                    // ints, so 12 displays as "12".
                    if (epaisseur == 0)
                        item = _LibelleEpaisseurVariable;
                    else
                        item = epaisseur;
                    
                    cboFiltreEpaisseur.Items.Add(item);
                    // This restores the thickness saved earlier. A saved 0 selects the variable
                    // label.
                    if (_WizardParent.GammeAlbumData.EpaisseurSelectionnee == epaisseur)
                        cboFiltreEpaisseur.SelectedItem = item;
                }
            }
            else //sinon valeurs par défaut
            {
                // The fallback list offers variable, 3, 6, 9 and 12 mm, with no selection
                // restored.
                cboFiltreEpaisseur.Items.Add("");
                cboFiltreEpaisseur.Items.Add(_LibelleEpaisseurVariable);
                cboFiltreEpaisseur.Items.Add(3);
                cboFiltreEpaisseur.Items.Add(6);
                cboFiltreEpaisseur.Items.Add(9);
                cboFiltreEpaisseur.Items.Add(12);
            }
            
        }

        /// <summary>
        /// Méthode permettant de raffraichir l'affichage avec des nouvelles données.
        /// </summary>
        public void RefreshDisplay()
        {
            InitListeFormat();
        }
        #region Events

        /// <summary>
        /// Au chargement du composant, on traduit la page.
        /// </summary>
        private void UcGammeAlbumWizardStep4_Load(object sender, EventArgs e)
        {
            lblTitle.Text = String.Format(_Translator.GetTranslation("UcGammeAlbumWizardStep4.lblTitle.Text"), _WizardParent.CurrentStep(this), _WizardParent.StepCount);
        }

        /// <summary>
        /// Dès qu'une épaisseur est sélectionnée, on autorise le passage à l'étape suivante.
        /// </summary>
        private void cboFiltreFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cboFiltreEpaisseur.SelectedItem != null && cboFiltreEpaisseur.SelectedItem.ToString() != "")
                btnSuivant.Enabled = true;
            else
                btnSuivant.Enabled = false;
        }

        private void btnPrecedent_Click(object sender, EventArgs e)
        {
            _WizardParent.Previous(4);
        }

        private void btnSuivant_Click(object sender, EventArgs e)
        {
            if (cboFiltreEpaisseur.SelectedItem == null || cboFiltreEpaisseur.SelectedItem.ToString() == "")
                return;
            // The label maps back to 0. Other items are converted from their text, so 12 becomes
            // "12" and then 12. A value above 32767 would make Convert.ToInt16 throw.
            if (cboFiltreEpaisseur.SelectedItem.ToString() == _LibelleEpaisseurVariable)
                _WizardParent.GammeAlbumData.EpaisseurSelectionnee = 0;
            else
                _WizardParent.GammeAlbumData.EpaisseurSelectionnee = Convert.ToInt16(cboFiltreEpaisseur.SelectedItem.ToString());

            _WizardParent.Next(4);
        }

        private void txt_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                _WizardParent.SelectNextControl((Control)sender, true, true, true, false);
        } 
        #endregion
    }
}
