using System;
using System.Drawing;
using System.Windows.Forms;
using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.Tools;

namespace NorroVel
{
    /// <summary>
    /// Etape 8 de l'assistant album : channel du laboratoire qui imprime les pages (existant ou
    /// nouveau, ajouté à l'enregistrement) et, pour une couverture imprimée, channel existant de
    /// la couverture.
    /// </summary>
    public class UcAlbumWizardStep8 : UserControl
    {
        private FrmAlbumWizard _WizardParent;
        private Translator _Translator;
        private bool _InitEnCours;

        private System.ComponentModel.IContainer components = null;
        private Label lblTitle;
        private RadioButton rdoCanalExistant;
        private ComboBox cboChannels;
        private RadioButton rdoNouveauCanal;
        private Panel pnlCreationChannel;
        private Label lblNumChannel;
        private TextBox txtNumChannel;
        private Label lblFormatChannel;
        private ComboBox cboLargeurChannel;
        private TextBox txtLongueurChannel;
        private Label lblTxResizeChannel;
        private TextBox txtTxResizeChannel;
        private Label lblTxCompressionChannel;
        private TextBox txtTxCompressionChannel;
        private Label lblChannelCouverture;
        private ComboBox cboChannelCouverture;
        private Button btnPrecedent;
        private Button btnSuivant;

        public UcAlbumWizardStep8(FrmAlbumWizard wizardParent, Translator translator)
        {
            InitializeComponent();
            _WizardParent = wizardParent;
            _Translator = translator;
            _Translator.Translation(this);
            Util.RemplirComboLargeurChannel(cboLargeurChannel);
            RefreshScreen();
        }

        /// <summary>
        /// Recharge l'écran depuis les données de l'album.
        /// </summary>
        public void RefreshScreen()
        {
            _InitEnCours = true;
            FrmAlbumWizard.AlbumWizardData data = _WizardParent.AlbumData;
            cboChannels.Items.Clear();
            cboChannelCouverture.Items.Clear();
            foreach (Channel c in data.Channels)
            {
                UcTirageWizardStep2.TirageWizardChannel item = new UcTirageWizardStep2.TirageWizardChannel(c);
                cboChannels.Items.Add(item);
                UcTirageWizardStep2.TirageWizardChannel itemCouverture = new UcTirageWizardStep2.TirageWizardChannel(c);
                cboChannelCouverture.Items.Add(itemCouverture);
                if (data.Channel != null && data.Channel.Id > 0 && data.Channel.Id == c.Id) cboChannels.SelectedItem = item;
                if (data.ChannelCouvertureImprimee != null && data.ChannelCouvertureImprimee.Id == c.Id) cboChannelCouverture.SelectedItem = itemCouverture;
            }
            bool nouveau = data.Channel == null || data.Channel.Id <= 0;
            rdoNouveauCanal.Checked = nouveau;
            rdoCanalExistant.Checked = !nouveau;
            if (nouveau && data.Channel != null)
            {
                txtNumChannel.Text = data.Channel.Numero > 0 ? data.Channel.Numero.ToString() : "";
                cboLargeurChannel.SelectedItem = data.Channel.Largeur;
                txtLongueurChannel.Text = data.Channel.Longueur.ToString();
                txtTxResizeChannel.Text = data.Channel.TauxReduction.ToString("0.00");
                txtTxCompressionChannel.Text = data.Channel.TauxCompression.ToString("0.00");
            }
            lblChannelCouverture.Visible = cboChannelCouverture.Visible = data.Album.CouvertureImprimee;
            _InitEnCours = false;
            GererAffichage();
        }

        /// <summary>
        /// Channel existant choisi, ou nouveau channel dont tous les champs sont valides et le numéro
        /// libre ; channel de couverture choisi si la couverture est imprimée.
        /// </summary>
        private bool NextStepPossible()
        {
            bool channelOk;
            if (rdoCanalExistant.Checked)
            {
                channelOk = cboChannels.SelectedItem != null;
            }
            else
            {
                int numero, longueur;
                double taux;
                channelOk = int.TryParse(txtNumChannel.Text, out numero) && numero >= 1 && numero <= 999
                    && !_WizardParent.AlbumData.Channels.Exists(c => c.Numero == numero)
                    && cboLargeurChannel.SelectedItem != null
                    && int.TryParse(txtLongueurChannel.Text, out longueur) && longueur >= 0 && longueur <= 9999
                    && double.TryParse(Util.FormaterTextBoxDecimal(txtTxResizeChannel.Text), out taux) && taux >= 0 && taux <= 999.99
                    && double.TryParse(Util.FormaterTextBoxDecimal(txtTxCompressionChannel.Text), out taux) && taux >= 0 && taux <= 999.99;
            }
            return channelOk && (!_WizardParent.AlbumData.Album.CouvertureImprimee || cboChannelCouverture.SelectedItem != null);
        }

        /// <summary>
        /// Reporte la saisie dans les données de l'album et met à jour l'état des contrôles.
        /// </summary>
        private void GererAffichage()
        {
            if (_InitEnCours) return;
            cboChannels.Enabled = rdoCanalExistant.Checked;
            pnlCreationChannel.Enabled = rdoNouveauCanal.Checked;
            bool possible = NextStepPossible();
            if (possible)
            {
                FrmAlbumWizard.AlbumWizardData data = _WizardParent.AlbumData;
                if (rdoCanalExistant.Checked)
                {
                    data.Channel = ((UcTirageWizardStep2.TirageWizardChannel)cboChannels.SelectedItem).Channel;
                }
                else
                {
                    // Un nouveau channel garde l'identifiant -1 : EnregistrerDonneesAlbum l'ajoute avant l'album.
                    Channel c = (data.Channel != null && data.Channel.Id <= 0) ? data.Channel : new Channel();
                    c.Id = -1;
                    c.PhotographeId = data.Album.PhotographeId;
                    c.Numero = int.Parse(txtNumChannel.Text);
                    c.Largeur = Convert.ToInt32(cboLargeurChannel.SelectedItem);
                    c.Longueur = int.Parse(txtLongueurChannel.Text);
                    c.TauxReduction = double.Parse(Util.FormaterTextBoxDecimal(txtTxResizeChannel.Text));
                    c.TauxCompression = double.Parse(Util.FormaterTextBoxDecimal(txtTxCompressionChannel.Text));
                    data.Channel = c;
                }
                data.Album.Channel = data.Channel.Numero;
                if (data.Album.CouvertureImprimee)
                {
                    data.ChannelCouvertureImprimee = ((UcTirageWizardStep2.TirageWizardChannel)cboChannelCouverture.SelectedItem).Channel;
                    data.Album.ChannelCouvertureImprimee = data.ChannelCouvertureImprimee.Numero;
                }
            }
            btnSuivant.Enabled = possible;
        }

        private void UcAlbumWizardStep8_Load(object sender, EventArgs e)
        {
            lblTitle.Text = string.Format(_Translator.GetTranslationDflt("UcAlbumWizardStep8.lblTitle.Text", "#Etape {0} / {1} : Channel"), _WizardParent.CurrentStep(this), _WizardParent.StepCount);
        }

        private void control_Changed(object sender, EventArgs e)
        {
            GererAffichage();
        }

        private void btnPrecedent_Click(object sender, EventArgs e)
        {
            _WizardParent.Previous(8);
        }

        private void btnSuivant_Click(object sender, EventArgs e)
        {
            _WizardParent.Next(8);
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
            lblTitle = new Label { AutoSize = true, Location = new Point(3, 0), Font = new Font("Trebuchet MS", 14.25F, FontStyle.Bold | FontStyle.Italic), ForeColor = SystemColors.ControlLight, Text = "#Etape 8 / 9 : Channel" };
            rdoCanalExistant = new RadioButton { AutoSize = true, Location = new Point(6, 50), Text = "#Channel existant :" };
            cboChannels = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(250, 48), Size = new Size(400, 26), Sorted = true };
            rdoNouveauCanal = new RadioButton { AutoSize = true, Location = new Point(6, 95), Text = "#Nouveau channel :" };
            pnlCreationChannel = new Panel { Location = new Point(30, 125), Size = new Size(700, 160) };
            lblNumChannel = new Label { AutoSize = true, Location = new Point(0, 5), Text = "#Numéro :" };
            txtNumChannel = new TextBox { Location = new Point(220, 2), Size = new Size(60, 23), MaxLength = 3 };
            lblFormatChannel = new Label { AutoSize = true, Location = new Point(0, 40), Text = "#Largeur x longueur (mm) :" };
            cboLargeurChannel = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(220, 37), Size = new Size(80, 26) };
            txtLongueurChannel = new TextBox { Location = new Point(310, 37), Size = new Size(60, 23), MaxLength = 4 };
            lblTxResizeChannel = new Label { AutoSize = true, Location = new Point(0, 75), Text = "#Taux de redimensionnement (%) :" };
            txtTxResizeChannel = new TextBox { Location = new Point(220, 72), Size = new Size(80, 23) };
            lblTxCompressionChannel = new Label { AutoSize = true, Location = new Point(0, 110), Text = "#Taux de compression (%) :" };
            txtTxCompressionChannel = new TextBox { Location = new Point(220, 107), Size = new Size(80, 23) };
            pnlCreationChannel.Controls.AddRange(new Control[] { lblNumChannel, txtNumChannel, lblFormatChannel, cboLargeurChannel, txtLongueurChannel, lblTxResizeChannel, txtTxResizeChannel, lblTxCompressionChannel, txtTxCompressionChannel });
            lblChannelCouverture = new Label { AutoSize = true, Location = new Point(6, 310), Text = "#Channel de la couverture :" };
            cboChannelCouverture = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(250, 307), Size = new Size(400, 26), Sorted = true };
            rdoCanalExistant.CheckedChanged += new EventHandler(control_Changed);
            rdoNouveauCanal.CheckedChanged += new EventHandler(control_Changed);
            cboChannels.SelectedIndexChanged += new EventHandler(control_Changed);
            cboLargeurChannel.SelectedIndexChanged += new EventHandler(control_Changed);
            cboChannelCouverture.SelectedIndexChanged += new EventHandler(control_Changed);
            foreach (TextBox t in new TextBox[] { txtNumChannel, txtLongueurChannel, txtTxResizeChannel, txtTxCompressionChannel })
            {
                t.TextChanged += new EventHandler(control_Changed);
            }
            btnPrecedent = new Button { Font = new Font("Trebuchet MS", 8.25F), Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Location = new Point(613, 567), Size = new Size(87, 23), Text = "#Précédent", UseVisualStyleBackColor = true };
            btnPrecedent.Click += new EventHandler(btnPrecedent_Click);
            btnSuivant = new Button { Font = new Font("Trebuchet MS", 8.25F), Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Location = new Point(706, 567), Size = new Size(87, 23), Text = "#Suivant", UseVisualStyleBackColor = true };
            btnSuivant.Click += new EventHandler(btnSuivant_Click);

            SuspendLayout();
            AutoScaleDimensions = new SizeF(7F, 18F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.Transparent;
            Font = new Font("Trebuchet MS", 9.75F);
            Controls.AddRange(new Control[] { lblTitle, rdoCanalExistant, cboChannels, rdoNouveauCanal, pnlCreationChannel, lblChannelCouverture, cboChannelCouverture, btnPrecedent, btnSuivant });
            Name = "UcAlbumWizardStep8";
            Size = new Size(800, 600);
            Load += new EventHandler(UcAlbumWizardStep8_Load);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
