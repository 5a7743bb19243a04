/*
 * A wizard step page for a borne-type consumer that collects its name, a number from 1 to 99, a
 * communication mode and an address, and writes each entry straight back into the shared
 * Consommateur object as the user edits it. Each change handler updates one of four check flags
 * and then calls btnSuivantUpdate, which enables the Next button only when all four flags are
 * true. The constructor fills the controls from the Consommateur. Setting those controls fires the
 * same handlers, so the flags start in line with any data already stored. In Offline mode the
 * address box is reformatted through MacAddress as the user types.
 */
using System;
using System.Windows.Forms;
using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.Tools;

namespace NorroVel
{
    public class UcNewBorneWizardStep1 : UserControl
    {
        #region Private constants

        /// <summary>
        /// Mode codes compared with and stored in Consommateur.BorneModeCommunication.
        /// </summary>
        private const char MODEINTERNET = 'I';
        private const char MODELOCAL = 'L';
        private const char MODEOFFLINE = 'O';

        #endregion

        #region Attributs

        private FrmNewConsumerWizard _WizardParent;
        private Translator _Translator;
        private Consommateur _Consommateur;

        /// <summary>
        /// Validity flags, one per field; all four must be true before Next is enabled.
        /// </summary>
        private bool _CheckNom = false;
        private bool _CheckModeCom = false;
        private bool _CheckIP = false;
        private bool _CheckNumUnic = false;

        #endregion

        #region Les Controles

        #region ControlBox

        private Label lblTitle;
        private Label lblQuestNom;
        private TextBox txtNom;
        private Label lblQuestModeCom;
        private RadioButton radioButtonBorneModeInternet;
        private RadioButton radioButtonBorneModeLocal;
        private Label lblQuestIP;
        private TextBox txtBorneIP;
        private Button btnSuivant;
        private TextBox txtNumUnic;
        private Label lblQuestionNum;
        private RadioButton radioButtonBorneModeOffLine;

        #endregion

        #region Specific variables

        private System.ComponentModel.IContainer components = null;

        #endregion

        #endregion

        #region Constructeur

        public UcNewBorneWizardStep1()
        {
            InitializeComponent();
        }

        public UcNewBorneWizardStep1(FrmNewConsumerWizard wizardParent, Translator translator, Consommateur consommateur)
            : this()
        {
            // The translation runs before Init, so the modification title that Init sets is not
            // overwritten by the default translated title.
            _WizardParent = wizardParent;
            _Consommateur = consommateur;
            _Translator = translator;
            _Translator.Translation(this);
            Init();

            // Disabled first; the assignments below raise the change handlers, which can enable it
            // again through btnSuivantUpdate.
            btnSuivant.Enabled = false;

            txtNom.Text = _Consommateur.Nom;
            _Consommateur.TypeCons = 'B';

            // The stored mode is read before any radio handler runs, so the checked button matches
            // the saved mode. Checking it also sets _CheckModeCom. A mode code that matches none
            // of the cases leaves every button unchecked.
            switch (_Consommateur.BorneModeCommunication)
            {
                case MODEINTERNET:
                    radioButtonBorneModeInternet.Checked = true;
                    break;
                case MODELOCAL:
                    radioButtonBorneModeLocal.Checked = true;
                    break;
                case MODEOFFLINE:
                    radioButtonBorneModeOffLine.Checked = true;
                    break;
            }

            // Offline values are stored in the form MacFromStr returns, so they are converted back
            // with MacToStr for display. The other modes are stored as typed.
            if (_Consommateur.BorneModeCommunication == MODEOFFLINE)
            {
                txtBorneIP.Text = MacAddress.MacToStr(_Consommateur.BorneIP);
            }
            else
            {
                txtBorneIP.Text = _Consommateur.BorneIP;
            }

            txtNumUnic.Text = _Consommateur.Prenom;
        }

        #endregion

        #region Private methods

        #region Init

        /// <summary>
        /// In modification mode the title is swapped for a translated modification title.
        /// </summary>
        private void Init()
        {
            if (_WizardParent.ModeModification)
            {
                lblTitle.Text = _Translator.GetTranslation("UcNewBorneWizardStep1.lblTitle.TextModification.Borne");
            }
        }

        #endregion

        /// <summary>
        /// Runs after every field change. It relabels the address question for the current mode,
        /// because the same box holds either an IP or a MAC value.
        /// </summary>
        private void btnSuivantUpdate()
        {
            if (_Consommateur.BorneModeCommunication == MODEOFFLINE)
            {
                lblQuestIP.Text = _Translator.GetTranslationDflt("UcNewBorneWizardStep1.lblQuestMAC.Text", "Address MAC ?");
            }
            else
            {
                lblQuestIP.Text = _Translator.GetTranslation("UcNewBorneWizardStep1.lblQuestIP.Text");
            }

            btnSuivant.Enabled = _CheckIP && _CheckModeCom && _CheckNom && _CheckNumUnic;
        }

        #endregion

        #region Events

        /// <summary>
        /// Passes 11 to the parent wizard's Next method.
        /// </summary>
        private void btnSuivant_Click(object sender, EventArgs e)
        {
            _WizardParent.Next(11);
        }

        private void txtNom_TextChanged(object sender, EventArgs e)
        {
            _Consommateur.Nom = txtNom.Text;
            _CheckNom = (txtNom.Text != "");
            btnSuivantUpdate();
        }

        /// <summary>
        /// CheckedChanged also fires when this button is cleared. The mode is written in that case
        /// too, and _CheckModeCom follows this button's Checked state.
        /// </summary>
        private void radioButtonBorneModeInternet_CheckedChanged(object sender, EventArgs e)
        {
            _Consommateur.BorneModeCommunication = MODEINTERNET;
            _CheckModeCom = radioButtonBorneModeInternet.Checked;
            btnSuivantUpdate();
        }

        private void radioButtonBorneModeLocal_CheckedChanged(object sender, EventArgs e)
        {
            _Consommateur.BorneModeCommunication = MODELOCAL;
            _CheckModeCom = radioButtonBorneModeLocal.Checked;
            btnSuivantUpdate();
        }

        private void radioButtonBorneModeOffLine_CheckedChanged(object sender, EventArgs e)
        {
            _Consommateur.BorneModeCommunication = MODEOFFLINE;
            _CheckModeCom = radioButtonBorneModeOffLine.Checked;
            btnSuivantUpdate();
        }

        private void txtBorneIP_TextChanged(object sender, EventArgs e)
        {
            if (_Consommateur.BorneModeCommunication != MODEOFFLINE)
            {
                _Consommateur.BorneIP = txtBorneIP.Text;
            }
            else
            {
                // Offline input is normalised on each keystroke with MacFromStr and shown again
                // with MacToStr.
                bool endsWith_ = false;
                int selectionStart = txtBorneIP.SelectionStart;
                string oldtext = txtBorneIP.Text;
                string newval = MacAddress.MacFromStr(oldtext, true);

                // For example, with the text "AB:" and the caret at 3, the last character is ':'.
                // The separator is added back after formatting so that the one just typed is kept.
                if ((selectionStart == oldtext.Length) && (selectionStart > 0) && (oldtext[selectionStart - 1] == ':'))
                {
                    endsWith_ = true;
                }

                _Consommateur.BorneIP = newval;

                string newtext = MacAddress.MacToStr(newval);

                if (endsWith_)
                {
                    newtext += ':';
                }

                // Assigning Text runs this handler again; the comparison stops a new assignment
                // once the formatted text already matches.
                if (newtext != oldtext)
                {
                    txtBorneIP.Text = newtext;

                    // A caret that was at the end, or is now out of range, moves to the end of the
                    // new text. Otherwise it keeps its old offset.
                    if ((selectionStart < 0) || (selectionStart > newtext.Length) || (selectionStart == oldtext.Length))
                    {
                        selectionStart = newtext.Length;
                    }

                    if (selectionStart != txtBorneIP.SelectionStart)
                    {
                        txtBorneIP.SelectionStart = selectionStart;
                        txtBorneIP.SelectionLength = 0;
                    }
                }
            }

            // The flag is based on the text in the box, not on the stored value.
            _CheckIP = (txtBorneIP.Text != "");
            btnSuivantUpdate();
        }

        private void txtNumUnic_TextChanged(object sender, EventArgs e)
        {
            int monNumero;

            // Text that does not parse, such as "abc" or "", fails the check and leaves Prenom
            // unchanged.
            if (!Int32.TryParse(txtNumUnic.Text, out monNumero))
            {
                _CheckNumUnic = false;
                btnSuivantUpdate();
                return;
            }

            // Only 1 to 99 is accepted. "12" is stored as "12", while "0" or "100" fails and keeps
            // the previous Prenom.
            _CheckNumUnic = ((monNumero > 0) && (monNumero <= 99));

            if (_CheckNumUnic)
            {
                _Consommateur.Prenom = monNumero.ToString();
            }

            btnSuivantUpdate();
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// The components container is disposed only when disposing is true and the container was
        /// created.
        /// </summary>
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
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblQuestNom = new System.Windows.Forms.Label();
            this.txtNom = new System.Windows.Forms.TextBox();
            this.lblQuestModeCom = new System.Windows.Forms.Label();
            this.radioButtonBorneModeInternet = new System.Windows.Forms.RadioButton();
            this.radioButtonBorneModeLocal = new System.Windows.Forms.RadioButton();
            this.lblQuestIP = new System.Windows.Forms.Label();
            this.txtBorneIP = new System.Windows.Forms.TextBox();
            this.btnSuivant = new System.Windows.Forms.Button();
            this.txtNumUnic = new System.Windows.Forms.TextBox();
            this.lblQuestionNum = new System.Windows.Forms.Label();
            this.radioButtonBorneModeOffLine = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Trebuchet MS", 14.25F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
            this.lblTitle.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.lblTitle.Location = new System.Drawing.Point(3, 0);
            this.lblTitle.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(346, 24);
            this.lblTitle.TabIndex = 1;
            this.lblTitle.Text = "#Etape 1 / 7 : Informations générales";
            // 
            // lblQuestNom
            // 
            this.lblQuestNom.AutoSize = true;
            this.lblQuestNom.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblQuestNom.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblQuestNom.Location = new System.Drawing.Point(3, 114);
            this.lblQuestNom.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblQuestNom.Name = "lblQuestNom";
            this.lblQuestNom.Size = new System.Drawing.Size(195, 18);
            this.lblQuestNom.TabIndex = 5;
            this.lblQuestNom.Text = "#Quel est le nom de la borne ?";
            // 
            // txtNom
            // 
            this.txtNom.Location = new System.Drawing.Point(67, 152);
            this.txtNom.Margin = new System.Windows.Forms.Padding(4);
            this.txtNom.MaxLength = 50;
            this.txtNom.Name = "txtNom";
            this.txtNom.Size = new System.Drawing.Size(532, 22);
            this.txtNom.TabIndex = 6;
            this.txtNom.TextChanged += new System.EventHandler(this.txtNom_TextChanged);
            // 
            // lblQuestModeCom
            // 
            this.lblQuestModeCom.AutoSize = true;
            this.lblQuestModeCom.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblQuestModeCom.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblQuestModeCom.Location = new System.Drawing.Point(3, 282);
            this.lblQuestModeCom.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblQuestModeCom.Name = "lblQuestModeCom";
            this.lblQuestModeCom.Size = new System.Drawing.Size(245, 18);
            this.lblQuestModeCom.TabIndex = 18;
            this.lblQuestModeCom.Text = "#Quel est le mode de communication ?";
            // 
            // radioButtonBorneModeInternet
            // 
            this.radioButtonBorneModeInternet.AutoSize = true;
            this.radioButtonBorneModeInternet.Location = new System.Drawing.Point(67, 324);
            this.radioButtonBorneModeInternet.Margin = new System.Windows.Forms.Padding(4);
            this.radioButtonBorneModeInternet.Name = "radioButtonBorneModeInternet";
            this.radioButtonBorneModeInternet.Size = new System.Drawing.Size(79, 20);
            this.radioButtonBorneModeInternet.TabIndex = 8;
            this.radioButtonBorneModeInternet.TabStop = true;
            this.radioButtonBorneModeInternet.Text = "# Internet";
            this.radioButtonBorneModeInternet.UseVisualStyleBackColor = true;
            this.radioButtonBorneModeInternet.CheckedChanged += new System.EventHandler(this.radioButtonBorneModeInternet_CheckedChanged);
            // 
            // radioButtonBorneModeLocal
            // 
            this.radioButtonBorneModeLocal.AutoSize = true;
            this.radioButtonBorneModeLocal.Location = new System.Drawing.Point(218, 324);
            this.radioButtonBorneModeLocal.Margin = new System.Windows.Forms.Padding(4);
            this.radioButtonBorneModeLocal.Name = "radioButtonBorneModeLocal";
            this.radioButtonBorneModeLocal.Size = new System.Drawing.Size(66, 20);
            this.radioButtonBorneModeLocal.TabIndex = 9;
            this.radioButtonBorneModeLocal.TabStop = true;
            this.radioButtonBorneModeLocal.Text = "#Local";
            this.radioButtonBorneModeLocal.UseVisualStyleBackColor = true;
            this.radioButtonBorneModeLocal.CheckedChanged += new System.EventHandler(this.radioButtonBorneModeLocal_CheckedChanged);
            // 
            // lblQuestIP
            // 
            this.lblQuestIP.AutoSize = true;
            this.lblQuestIP.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblQuestIP.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblQuestIP.Location = new System.Drawing.Point(3, 367);
            this.lblQuestIP.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblQuestIP.Name = "lblQuestIP";
            this.lblQuestIP.Size = new System.Drawing.Size(99, 18);
            this.lblQuestIP.TabIndex = 10;
            this.lblQuestIP.Text = "#Quel est l'IP ?";
            // 
            // txtBorneIP
            // 
            this.txtBorneIP.Location = new System.Drawing.Point(67, 407);
            this.txtBorneIP.Margin = new System.Windows.Forms.Padding(4);
            this.txtBorneIP.MaxLength = 50;
            this.txtBorneIP.Name = "txtBorneIP";
            this.txtBorneIP.Size = new System.Drawing.Size(532, 22);
            this.txtBorneIP.TabIndex = 11;
            this.txtBorneIP.TextChanged += new System.EventHandler(this.txtBorneIP_TextChanged);
            // 
            // btnSuivant
            // 
            this.btnSuivant.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSuivant.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.btnSuivant.Location = new System.Drawing.Point(722, 574);
            this.btnSuivant.Margin = new System.Windows.Forms.Padding(4);
            this.btnSuivant.Name = "btnSuivant";
            this.btnSuivant.Size = new System.Drawing.Size(75, 23);
            this.btnSuivant.TabIndex = 16;
            this.btnSuivant.Text = "#Suivant";
            this.btnSuivant.UseVisualStyleBackColor = true;
            this.btnSuivant.Click += new System.EventHandler(this.btnSuivant_Click);
            // 
            // txtNumUnic
            // 
            this.txtNumUnic.Location = new System.Drawing.Point(67, 237);
            this.txtNumUnic.Margin = new System.Windows.Forms.Padding(4);
            this.txtNumUnic.MaxLength = 50;
            this.txtNumUnic.Name = "txtNumUnic";
            this.txtNumUnic.Size = new System.Drawing.Size(532, 22);
            this.txtNumUnic.TabIndex = 7;
            this.txtNumUnic.TextChanged += new System.EventHandler(this.txtNumUnic_TextChanged);
            // 
            // lblQuestionNum
            // 
            this.lblQuestionNum.AutoSize = true;
            this.lblQuestionNum.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblQuestionNum.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblQuestionNum.Location = new System.Drawing.Point(3, 199);
            this.lblQuestionNum.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblQuestionNum.Name = "lblQuestionNum";
            this.lblQuestionNum.Size = new System.Drawing.Size(263, 18);
            this.lblQuestionNum.TabIndex = 17;
            this.lblQuestionNum.Text = "#Quel est le numéro unique de la borne ?";
            // 
            // radioButtonBorneModeOffLine
            // 
            this.radioButtonBorneModeOffLine.AutoSize = true;
            this.radioButtonBorneModeOffLine.Location = new System.Drawing.Point(371, 324);
            this.radioButtonBorneModeOffLine.Margin = new System.Windows.Forms.Padding(4);
            this.radioButtonBorneModeOffLine.Name = "radioButtonBorneModeOffLine";
            this.radioButtonBorneModeOffLine.Size = new System.Drawing.Size(70, 20);
            this.radioButtonBorneModeOffLine.TabIndex = 10;
            this.radioButtonBorneModeOffLine.TabStop = true;
            this.radioButtonBorneModeOffLine.Text = "#Offline";
            this.radioButtonBorneModeOffLine.UseVisualStyleBackColor = true;
            this.radioButtonBorneModeOffLine.CheckedChanged += new System.EventHandler(this.radioButtonBorneModeOffLine_CheckedChanged);
            // 
            // UcNewBorneWizardStep1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.radioButtonBorneModeOffLine);
            this.Controls.Add(this.txtNumUnic);
            this.Controls.Add(this.lblQuestionNum);
            this.Controls.Add(this.btnSuivant);
            this.Controls.Add(this.txtBorneIP);
            this.Controls.Add(this.lblQuestIP);
            this.Controls.Add(this.radioButtonBorneModeLocal);
            this.Controls.Add(this.radioButtonBorneModeInternet);
            this.Controls.Add(this.lblQuestModeCom);
            this.Controls.Add(this.txtNom);
            this.Controls.Add(this.lblQuestNom);
            this.Controls.Add(this.lblTitle);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "UcNewBorneWizardStep1";
            this.Size = new System.Drawing.Size(800, 600);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
