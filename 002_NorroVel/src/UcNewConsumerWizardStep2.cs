using System;
using System.Windows.Forms;
using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.Tools;

namespace NorroVel
{
    public partial class UcNewConsumerWizardStep2 : UserControl
    {
        /// <summary>
        /// Récupération de la case à cocher pour indiquer si l'adresse de facturation est différente pour le nouveau consommateur
        /// </summary>
        public bool AdresseDeFacturationDifferente { get { return rdoOui.Checked; } }

        private FrmNewConsumerWizard _WizardParent;
        private Translator _Translator;
        private Consommateur _Consommateur;
        private Adresse _Adresse;
        /// <summary>
        /// These flags track the five required fields: recipient, street, postcode, city and
        /// country. Next is enabled only when all five are true. Every handler of a required field
        /// must recompute btnSuivant.Enabled with the same expression.
        /// </summary>
        bool _CheckDestinataire;
        bool _CheckRue;
        bool _CheckCodePostal;
        bool _CheckVille;
        bool _CheckPays;

        /// <summary>
        /// Contructeur par défaut
        /// </summary>
        private UcNewConsumerWizardStep2()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initialisation de l'écran pour la création d'un nouveau consommateur
        /// </summary>
        /// <param name="wizardParent"></param>
        /// <param name="translator"></param>
        /// <param name="consommateur"></param>
        /// <param name="adresse"></param>
        public UcNewConsumerWizardStep2(FrmNewConsumerWizard wizardParent, Translator translator, Consommateur consommateur, Adresse adresse)
            : this()
        {
            _CheckCodePostal = false;
            _CheckDestinataire = false;
            _CheckPays = false;
            _CheckRue = false;
            _CheckVille = false;
            _WizardParent = wizardParent;
            _Consommateur = consommateur;
            _Adresse = adresse;
            _Translator = translator;
            // Init runs after the general translation so that the modification title it sets on
            // lblTitle is applied last.
            _Translator.Translation(this);
            Init();
            // Next stays disabled until the required fields have been checked at the end of the
            // constructor.
            btnSuivant.Enabled = false;
            // Every Text assignment below fires the matching TextChanged handler when the text
            // actually changes. That handler writes the value back into _Adresse and sets the
            // required-field flag, so _Adresse must be assigned before this point.
            if (_Adresse.Identite == null || _Adresse.Identite == "")
            {
                #region chargement du nom prenom consommateur en destinataire sur l'adresse courante
                // The recipient is built as "Nom Prenom": Nom "A" and Prenom "B" give "A B". If
                // Nom is empty, nothing is prefilled, even when Prenom is set. The prefilled name
                // is also copied into _Adresse.Identite through the TextChanged handler.
                if (_Consommateur.Nom != null && _Consommateur.Nom != "")
                {
                    txtDestinataire.Text = _Consommateur.Nom;
                    if (_Consommateur.Prenom != null && _Consommateur.Prenom != "")
                        txtDestinataire.Text += " " + _Consommateur.Prenom;
                }
                #endregion
            }
            else
            {
                txtDestinataire.Text = _Adresse.Identite;
            }
            // A null field leaves the box empty and raises no TextChanged, so its flag stays
            // false.
            txtBP.Text = _Adresse.BoitePostale;
            txtCodePostal.Text = _Adresse.CodePostal;
            txtCptAdr1.Text = _Adresse.ComplementAdresse1;
            txtCptAdr2.Text = _Adresse.ComplementAdresse2;
            txtPays.Text = _Adresse.Pays;
            txtRue.Text = _Adresse.Rue;
            txtVille.Text = _Adresse.Ville;
            txtTelephone.Text = _Adresse.Telephone;
            // The handlers above have set the flags by now. This line recomputes Next from them,
            // replacing the false set earlier.
            btnSuivant.Enabled = _CheckCodePostal && _CheckDestinataire && _CheckPays && _CheckRue && _CheckVille;
        }



        /// <summary>
        /// Initialisation du composant
        /// </summary>
        private void Init()
        {
            if (_WizardParent.ModeModification)
            {
                lblTitle.Text = _Translator.GetTranslation("UcNewConsumerWizardStep2.lblTitle.TextModification");
                // rdoNon is checked by default in the designer. Checking rdoOui here unchecks it,
                // and only an existing billing address with Id above zero does so.
                rdoOui.Checked = _WizardParent.AdresseFacturation != null && _WizardParent.AdresseFacturation.Id > 0;
            }
        }
        /// <summary>
        /// Retour au composant précédent
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPrecedent_Click(object sender, EventArgs e)
        {
            _WizardParent.Previous(2);
        }

        /// <summary>
        /// suivant composant
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSuivant_Click(object sender, EventArgs e)
        {
            _WizardParent.Next(2);
        }

        #region GESTION DES EVENEMENTS

        /// <summary>
        /// Evenement : Changement de contenu du composant txtDestinataire
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtDestinataire_TextChanged(object sender, EventArgs e)
        {
            _Adresse.Identite = txtDestinataire.Text;
            // Only an empty string counts as missing, so a value made only of spaces still enables
            // Next.
            _CheckDestinataire = txtDestinataire.Text != "";
            btnSuivant.Enabled = _CheckCodePostal && _CheckDestinataire && _CheckPays && _CheckRue && _CheckVille;
        }

        /// <summary>
        /// Evenement : Changement de contenu du composant txtCptAdr1
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtCptAdr1_TextChanged(object sender, EventArgs e)
        {
            // Optional fields only update _Adresse and never affect the Next button.
            _Adresse.ComplementAdresse1 = txtCptAdr1.Text;
        }

        /// <summary>
        /// Evenement : Changement de contenu du composant txtCptAdr2
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtCptAdr2_TextChanged(object sender, EventArgs e)
        {
            _Adresse.ComplementAdresse2 = txtCptAdr2.Text;
        }

        /// <summary>
        /// Evenement : Changement de contenu du composant txtRue
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtRue_TextChanged(object sender, EventArgs e)
        {
            _Adresse.Rue = txtRue.Text;
            _CheckRue = txtRue.Text != "";
            btnSuivant.Enabled = _CheckCodePostal && _CheckDestinataire && _CheckPays && _CheckRue && _CheckVille;
        }

        /// <summary>
        /// Evenement : Changement de contenu du composant txtBP
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtBP_TextChanged(object sender, EventArgs e)
        {
            _Adresse.BoitePostale = txtBP.Text;
        }

        /// <summary>
        /// Evenement : Changement de contenu du composant txtCodePostal
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtCodePostal_TextChanged(object sender, EventArgs e)
        {
            _Adresse.CodePostal = txtCodePostal.Text;
            _CheckCodePostal = txtCodePostal.Text != "";
            btnSuivant.Enabled = _CheckCodePostal && _CheckDestinataire && _CheckPays && _CheckRue && _CheckVille;
        }

        /// <summary>
        /// Evenement : Changement de contenu du composant txtVille
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtVille_TextChanged(object sender, EventArgs e)
        {
            _Adresse.Ville = txtVille.Text;
            _CheckVille = txtVille.Text != "";
            btnSuivant.Enabled = _CheckCodePostal && _CheckDestinataire && _CheckPays && _CheckRue && _CheckVille;
        }

        /// <summary>
        /// Evenement : Changement de contenu du composant txtPays
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtPays_TextChanged(object sender, EventArgs e)
        {
            _Adresse.Pays = txtPays.Text;
            _CheckPays = txtPays.Text != "";
            btnSuivant.Enabled = _CheckCodePostal && _CheckDestinataire && _CheckPays && _CheckRue && _CheckVille;
        }

        /// <summary>
        /// Telephone is optional and is not part of the rule that enables Next.
        /// </summary>
        private void txtTelephone_TextChanged(object sender, EventArgs e)
        {
            _Adresse.Telephone = txtTelephone.Text;
        }

        /// <summary>
        /// Evenement : Relachement d'une touche de clavier
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txt_KeyUp(object sender, KeyEventArgs e)
        {
            Util.txt_KeyUp(sender, e);
        }

        #endregion

    }
}
