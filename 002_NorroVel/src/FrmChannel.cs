using System;
using System.ComponentModel;
using System.Windows.Forms;

using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.Tools;

using log4net;

namespace NorroVel
{
    /// <summary>
    /// Popup de creation/modification d'un channel
    /// </summary>
    public partial class FrmChannel : Form
    {
        /// <summary>
        /// Nom du log et categorie
        /// </summary>
        private static readonly ILog LOGGER = LogManager.GetLogger(typeof(FrmChannel));

        /// <summary>
        /// Pointeur sur service chargé d'enregistrer le channel
        /// </summary>
        private NorroVelServiceClient _Service = null;

        /// <summary>
        /// Demandeur de la requete
        /// </summary>
        private Demandeur _Demandeur = null;

        /// <summary>
        /// Gestionnaire de traductions
        /// </summary>
        private Translator _Translator = null;

        /// <summary>
        /// Channel à modifier sinon creation d'un nouveau channel
        /// </summary>
        private Channel _Channel = null;

        /// <summary>
        /// Etat du champ de saisie du numéro du channel
        /// </summary>
        private bool _Check_Numero = false;

        /// <summary>
        /// Etat du champ de saisie de la largeur du channel
        /// </summary>
        private bool _Check_Largeur = false;

        /// <summary>
        /// Etat du champ de saisie de la longueur du channel
        /// </summary>
        private bool _Check_Longueur = false;

        /// <summary>
        /// Etat du champ de saisie du taux de resize du channel
        /// </summary>
        private bool _Check_TxResize = false;

        /// <summary>
        /// Etat du champ de saisie du taux de compression du channel
        /// </summary>
        private bool _Check_TxCompression = false;

        /// <summary>
        /// Indication qu'au moins un champ a été modifié
        /// </summary>
        private bool _Presence_Modifications = false;

        /// <summary>
        /// Indication que fermeture du popup n'a pas d'importance
        /// </summary>
        private bool _CanClose = false;

        /// <summary>
        /// Constructeur créant un nouveau channel
        /// </summary>
        /// <param name="service">service chargé d'enregistrer le channel</param>
        /// <param name="translator">gestionnaire de traductions</param>
        public FrmChannel(NorroVelServiceClient service, Demandeur demandeur, Translator translator)
            : this(service, demandeur, translator, null)
        {
        }

        /// <summary>
        /// Constructeur modifiant un channel existant
        /// </summary>
        /// <param name="service">service chargé d'enregistrer le channel</param>
        /// <param name="translator">gestionnaire de traductions</param>
        /// <param name="channel">channel à modifier</param>
        public FrmChannel(NorroVelServiceClient service, Demandeur demandeur, Translator translator, Channel channel)
            : base()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            _Service = service;
            _Demandeur = demandeur;
            _Translator = translator;
            _Channel = channel;

            // Init sets this.Text afterwards, so its creation or modification title is the one
            // kept, whatever Translation applied.
            _Translator.Translation(this);

            Init();
        }

        /// <summary>
        /// Indication que tout est rempli pour permettre de sauver le channel
        /// </summary>
        /// <returns>vrai si on peut sauvegarder le channel</returns>
        private bool SaveChannelPossible()
        {
            return _Check_Numero && _Check_Largeur && _Check_Longueur && _Check_TxResize && _Check_TxCompression;
        }

        /// <summary>
        /// Initialisation des entrées à partir du channel
        /// </summary>
        private void Init()
        {
            Util.RemplirComboLargeurChannel(cboLargeurChannel);
            cboLargeurChannel.SelectedItem = null;

            if (_Channel == null)
            {
                _Channel = new Channel();
                // These defaults fall inside the accepted ranges: resize from 0 up to but not
                // including 1000, compression from 0 to 100.
                _Channel.TauxReduction = 120;
                _Channel.TauxCompression = 70;

                Photographe p = _Service.GetPhotographer(_Demandeur, _Demandeur.Login);
                _Channel.PhotographeId = p.Id;
            }

            txtNumChannel.Text = _Channel.Numero.ToString();
            // A width absent from the list leaves nothing selected, so the width check fails and
            // Validate stays disabled until one is picked.
            if (cboLargeurChannel.Items.Contains(_Channel.Largeur))
            {
                cboLargeurChannel.SelectedItem = _Channel.Largeur;
            }
            else
            {
                cboLargeurChannel.SelectedItem = null;
            }
            txtLongueurChannel.Text = _Channel.Longueur.ToString();
            txtTxResizeChannel.Text = _Channel.TauxReduction.ToString("0.00");
            txtTxCompressionChannel.Text = _Channel.TauxCompression.ToString("0.00");

            // An Id of zero or less means the channel has not been stored yet.
            if (_Channel.Id <= 0)
            {
                this.Text = _Translator.GetTranslation("FrmChannel.Text.Creation");
            }
            else
            {
                this.Text = _Translator.GetTranslation("FrmChannel.Text.Modification");
            }

            // Filling the fields above raised their TextChanged handlers. Those set the check
            // flags, and so the Validate button state, but they also marked the form as modified.
            // Resetting the flag here lets an untouched dialog close without the unsaved-changes
            // question.
            _Presence_Modifications = false;
        }

        /// <summary>
        /// Abandon de la saisie du channel
        /// </summary>
        /// <param name="sender">objet appelant</param>
        /// <param name="e">données de l'évenement</param>
        private void btnAnnuler_Click(object sender, EventArgs e)
        {
            // This must be set before Close(), which raises FormClosing; otherwise cancelling
            // would still ask about unsaved changes.
            _CanClose = true;
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Enregistre le channel dans la base à partir des données saisies
        /// </summary>
        /// <param name="sender">objet appelant</param>
        /// <param name="e">données de l'évenement</param>
        private void btnValider_Click(object sender, EventArgs e)
        {
            // In edit mode _Channel is the caller's object, so these values reach it even when the
            // save is refused or fails. The conversions sit outside the try because Validate is
            // only enabled once each field has passed the same parsing in its TextChanged handler.
            _Channel.Numero = Convert.ToInt32(txtNumChannel.Text);
            _Channel.Largeur = Convert.ToInt32(cboLargeurChannel.SelectedItem);
            _Channel.Longueur = Convert.ToInt32(txtLongueurChannel.Text);
            _Channel.TauxReduction = Convert.ToDouble(Util.FormaterTextBoxDecimal(txtTxResizeChannel.Text));
            _Channel.TauxCompression = Convert.ToDouble(Util.FormaterTextBoxDecimal(txtTxCompressionChannel.Text));

            bool bChannelModifiee = false;

            try
            {
                if (_Channel.Id <= 0)
                {
                    // Only a channel passed in with no Id and no photographer reaches this,
                    // because Init fills it in for the channel it creates itself.
                    if (_Channel.PhotographeId <= 0)
                    {
                        Photographe p = _Service.GetPhotographer(_Demandeur, _Demandeur.Login);
                        _Channel.PhotographeId = p.Id;
                    }

                    // Creation is refused when this photographer already has a stored channel with
                    // this number.
                    Channel c = _Service.GetChannel(_Demandeur, _Channel.PhotographeId, _Channel.Numero);
                    if ((c != null) && (c.Id > 0))
                    {
                        MessageBox.Show(
                            _Translator.GetTranslation("FrmChannel.Message.InfoCreationImpossibleChannelExistant"),
                            _Translator.GetTranslation("FrmChannel.Message.TitreCreationImpossibleChannelExistant"),
                            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }

                    int id = _Service.AddChannel(_Demandeur, _Channel);
                    _Channel.Id = id;

                    // An id of zero or less returned by AddChannel counts as a failed save.
                    bChannelModifiee = (_Channel.Id > 0);
                }
                else
                {
                    Channel c = _Service.GetChannel(_Demandeur, _Channel.PhotographeId, _Channel.Numero);
                    // On modification, the only stored channel allowed to hold this number is the
                    // one being edited.
                    if ((c != null) && (c.Id > 0) && (c.Id != _Channel.Id))
                    {
                        MessageBox.Show(
                            _Translator.GetTranslation("FrmChannel.Message.InfoModificationImpossibleChannelExistant"),
                            _Translator.GetTranslation("FrmChannel.Message.TitreModificationImpossibleChannelExistant"),
                            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }

                    bChannelModifiee = _Service.ModifyChannel(_Demandeur, _Channel);
                }
            }
            catch (Exception ex)
            {
                // Any service error is logged and reported to the user as a failed save instead of
                // being propagated.
                if (LOGGER.IsErrorEnabled) LOGGER.Error("ERRNO 7102", ex);
                bChannelModifiee = false;
            }

            if (!bChannelModifiee)
            {
                MessageBox.Show(
                    _Translator.GetTranslation("FrmChannel.Message.InfoEchecEnregistrementChannel"),
                    _Translator.GetTranslation("FrmChannel.Message.TitreEchecEnregistrementChannel"),
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // The form stays open after a failed save, and _CanClose stays cleared, so closing it
                // afterwards still asks about unsaved changes.
                _CanClose = false;
                return;
            }

            // As with cancel, _CanClose is set before Close() so that FormClosing does not prompt.
            _CanClose = true;
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// appelé quand le champ de saisie du numéro du channel est changé
        /// </summary>
        /// <param name="sender">objet appelant</param>
        /// <param name="e">données de l'évenement</param>
        private void txtNumChannel_TextChanged(object sender, EventArgs e)
        {
            int num = 0;
            // The number must be at least 1; with MaxLength 3 the accepted range is 1 to 999.
            _Check_Numero = (int.TryParse(txtNumChannel.Text, out num) && (num > 0));
            _Presence_Modifications = true;
            btnValider.Enabled = SaveChannelPossible();
        }

        /// <summary>
        /// appelé quand le champ de saisie de la largeur du channel est changé
        /// </summary>
        /// <param name="sender">objet appelant</param>
        /// <param name="e">données de l'évenement</param>
        private void cboLargeurChannel_SelectedValueChanged(object sender, EventArgs e)
        {
            _Check_Largeur = (cboLargeurChannel.SelectedItem != null);
            _Presence_Modifications = true;
            btnValider.Enabled = SaveChannelPossible();
        }

        /// <summary>
        /// appelé quand le champ de saisie de la longueur du channel est changé
        /// </summary>
        /// <param name="sender">objet appelant</param>
        /// <param name="e">données de l'évenement</param>
        private void txtLongueurChannel_TextChanged(object sender, EventArgs e)
        {
            int num = -1;
            // Zero is accepted for the length; MaxLength 4 caps it at 9999.
            _Check_Longueur = (int.TryParse(txtLongueurChannel.Text, out num) && (num >= 0));
            _Presence_Modifications = true;
            btnValider.Enabled = SaveChannelPossible();
        }

        /// <summary>
        /// appelé quand le champ de saisie du taux de resize est changé
        /// </summary>
        /// <param name="sender">objet appelant</param>
        /// <param name="e">données de l'évenement</param>
        private void txtTxResizeChannel_TextChanged(object sender, EventArgs e)
        {
            double num = -1.0;
            // The upper bound is exclusive: 999.99 passes, 1000 does not.
            _Check_TxResize = double.TryParse(Util.FormaterTextBoxDecimal(txtTxResizeChannel.Text), out num) && (num >= 0.0) && (num < 1000.0);
            _Presence_Modifications = true;
            btnValider.Enabled = SaveChannelPossible();
        }

        /// <summary>
        /// appelé quand le champ de saisie du taux de compression est changé
        /// </summary>
        /// <param name="sender">objet appelant</param>
        /// <param name="e">données de l'évenement</param>
        private void txtTxCompressionChannel_TextChanged(object sender, EventArgs e)
        {
            double num = -1.0;
            // Both bounds are inclusive, so 0 and 100 pass.
            _Check_TxCompression = double.TryParse(Util.FormaterTextBoxDecimal(txtTxCompressionChannel.Text), out num) && (num >= 0.0) && (num <= 100.0);
            _Presence_Modifications = true;
            btnValider.Enabled = SaveChannelPossible();
        }

        private void txtTxResizeChannel_Validating(object sender, CancelEventArgs e)
        {
        }

        private void txtTxCompressionChannel_Validating(object sender, CancelEventArgs e)
        {
        }

        /// <summary>
        /// appelé quand la saisie du numéro quitte le champ
        /// </summary>
        /// <param name="sender">objet appelant</param>
        /// <param name="e">données de l'évenement</param>
        private void txtNumChannel_Leave(object sender, EventArgs e)
        {
            // Only a value that passed its check is reformatted, so int.Parse cannot throw; "007"
            // becomes "7". Setting Text raises TextChanged again when the text differs, which
            // re-runs the check and marks the form as modified.
            if (_Check_Numero)
            {
                txtNumChannel.Text = int.Parse(txtNumChannel.Text).ToString("0");
            }
        }

        /// <summary>
        /// appelé quand la saisie de la longueur quitte le champ
        /// </summary>
        /// <param name="sender">objet appelant</param>
        /// <param name="e">données de l'évenement</param>
        private void txtLongueurChannel_Leave(object sender, EventArgs e)
        {
            if (_Check_Longueur)
            {
                txtLongueurChannel.Text = int.Parse(txtLongueurChannel.Text).ToString("0");
            }
        }

        /// <summary>
        /// appelé quand la saisie du taux de resize quitte le champ
        /// </summary>
        /// <param name="sender">objet appelant</param>
        /// <param name="e">données de l'évenement</param>
        private void txtTxResizeChannel_Leave(object sender, EventArgs e)
        {
            // The same rule applies with two decimals: 12.5 is shown as 12.50, using the current
            // culture's decimal separator.
            if (_Check_TxResize)
            {
                txtTxResizeChannel.Text = double.Parse(Util.FormaterTextBoxDecimal(txtTxResizeChannel.Text)).ToString("0.00");
            }
        }

        /// <summary>
        /// appelé quand la saisie du taux de compression quitte le champ
        /// </summary>
        /// <param name="sender">objet appelant</param>
        /// <param name="e">données de l'évenement</param>
        private void txtTxCompressionChannel_Leave(object sender, EventArgs e)
        {
            if (_Check_TxCompression)
            {
                txtTxCompressionChannel.Text = double.Parse(Util.FormaterTextBoxDecimal(txtTxCompressionChannel.Text)).ToString("0.00");
            }
        }

        /// <summary>
        /// Interdit fermeture par bouton X tant que modifications dans le formulaire
        /// </summary>
        /// <param name="sender">objet appelant</param>
        /// <param name="e">données de l'évenement</param>
        private void FrmChannel_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!_CanClose)
            {
                // Without edits the form closes with no question. With edits, No keeps it open and
                // Yes closes it with a Cancel result.
                if (_Presence_Modifications)
                {
                    if (MessageBox.Show(
                        _Translator.GetTranslation("FrmChannel.Message.InfoQuestionCreation"),
                        _Translator.GetTranslation("FrmChannel.Message.TitreQuestionCreation"),
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question) == DialogResult.No)
                    {
                        e.Cancel = true;
                        return;
                    }
                    DialogResult = DialogResult.Cancel;
                }
            }
        }

        /// <summary>
        /// permet d'activer la touche entrée pour passer au contrôle suivant
        /// </summary>
        /// <param name="sender">objet à l'origine de l'événement</param>
        /// <param name="e">données de l'événement</param>
        private void txt_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // permet de passer au contrôle suivant lors de la saisie avec la touche Entrée
                SelectNextControl((Control)sender, true, true, false, false);
                // Enter in the compression field, the last entry, also submits, but only when
                // Validate is enabled. The click handler uses neither its sender nor its
                // arguments, so null is passed for both.
                if (sender == txtTxCompressionChannel)
                {
                    if (btnValider.Enabled)
                    {
                        btnValider_Click(null, null);
                    }
                }
            }
        }
    }
}
