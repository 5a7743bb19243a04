/*
 * Lists the language packages found under the program's folder in a checked list. After a yes/no
 * confirmation, it deletes the folders of the ticked packages. The button is enabled only while at
 * least one package is ticked and at least one is left unticked, so ticking every package by mouse
 * or keyboard disables it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Zenrotix.Tools;
using log4net;

namespace NorroVel
{
    public class FrmUninstallLangue : Form
    {
        private static readonly ILog LOGGER = LogManager.GetLogger(typeof(FrmUninstallLangue));

        private Translator _Translator;

        private IContainer components;
        private Label lblSelection;
        private Button btnUninstall;
        private CheckedListBox lstPackages;

        /// <summary>
        /// The public constructor chains here, so lstPackages exists before ListPackages fills it.
        /// </summary>
        private FrmUninstallLangue()
        {
            InitializeComponent();
        }

        public FrmUninstallLangue(Translator translator)
            : this()
        {
            _Translator = translator;
            _Translator.Translation(this);
            ListPackages();
        }

        private void ListPackages()
        {
            // Clearing first keeps each refresh from duplicating entries; the list's Sorted flag
            // orders what is added.
            lstPackages.Items.Clear();

            //Packages de langues
            string dir = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), Properties.Settings.Default.REP_RESX_GRAVURE);
            List<Package> packDesc = LanguagePackager.List(dir);
            lstPackages.Items.AddRange(packDesc.ToArray());
        }

        private void btnUninstall_Click(object sender, EventArgs e)
        {
            if (DialogResult.Yes == MessageBox.Show(_Translator.GetTranslation("FrmUninstallLangue.Message.InfoQuestion"),
                _Translator.GetTranslation("FrmUninstallLangue.Message.TitreQuestion"),
                MessageBoxButtons.YesNo, MessageBoxIcon.Question))
            {
                try
                {
                    foreach (Package item in lstPackages.CheckedItems)
                    {
                        // Deletes the whole folder recursively. If one deletion fails, the folders
                        // removed before it stay gone.
                        Directory.Delete(item.Path, true);
                    }
                    MessageBox.Show(_Translator.GetTranslation("FrmUninstallLangue.Message.InfoSuppressionReussi"),
                        _Translator.GetTranslation("FrmUninstallLangue.Message.TitreSuppressionReussi"),
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                catch (Exception ex)
                {
                    if (LOGGER.IsErrorEnabled) LOGGER.Error("ERRNO 7009", ex);
                    MessageBox.Show(_Translator.GetTranslation("FrmUninstallLangue.Message.InfoEchecSuppression"),
                        _Translator.GetTranslation("FrmUninstallLangue.Message.TitreEchecSuppression"),
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                finally
                {
                    // Runs on both success and failure, so the list matches the disk after a
                    // partial deletion; refilling also clears every tick.
                    ListPackages();
                }
            }
            // After a refresh nothing is ticked, so this disables the button. If the user answered
            // No, only the ticked count is tested here.
            btnUninstall.Enabled = (lstPackages.CheckedItems.Count > 0);
        }

        private void lstPackages_MouseUp(object sender, MouseEventArgs e)
        {
            // With three packages, ticking one or two enables the button; ticking all three
            // disables it.
            btnUninstall.Enabled = (lstPackages.CheckedItems.Count > 0 && lstPackages.CheckedItems.Count != lstPackages.Items.Count);
        }

        private void lstPackages_KeyUp(object sender, KeyEventArgs e)
        {
            // Same rule as for the mouse, for ticks made with the keyboard.
            btnUninstall.Enabled = (lstPackages.CheckedItems.Count > 0 && lstPackages.CheckedItems.Count != lstPackages.Items.Count);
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmUninstallLangue));
            this.lblSelection = new Label();
            this.btnUninstall = new Button();
            this.lstPackages = new CheckedListBox();
            this.SuspendLayout();
            // 
            // lblSelection
            // 
            this.lblSelection.AutoSize = true;
            this.lblSelection.BackColor = Color.Transparent;
            this.lblSelection.Font = new Font("Trebuchet MS", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblSelection.Location = new Point(12, 9);
            this.lblSelection.Name = "lblSelection";
            this.lblSelection.Size = new Size(435, 18);
            this.lblSelection.TabIndex = 1;
            this.lblSelection.Text = "Sélectionnez les packages de langues que vous souhaitez désinstaller";
            // 
            // btnUninstall
            // 
            this.btnUninstall.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnUninstall.BackColor = Color.Transparent;
            this.btnUninstall.Enabled = false;
            this.btnUninstall.Font = new Font("Trebuchet MS", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnUninstall.Location = new Point(359, 238);
            this.btnUninstall.Name = "btnUninstall";
            this.btnUninstall.Size = new Size(96, 23);
            this.btnUninstall.TabIndex = 2;
            this.btnUninstall.Text = "Désinstaller";
            this.btnUninstall.UseVisualStyleBackColor = false;
            this.btnUninstall.Click += new EventHandler(this.btnUninstall_Click);
            // 
            // lstPackages
            // 
            this.lstPackages.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lstPackages.BackColor = Color.FromArgb(92, 146, 187);
            this.lstPackages.FormattingEnabled = true;
            this.lstPackages.HorizontalScrollbar = true;
            this.lstPackages.Location = new Point(238, 49);
            this.lstPackages.Name = "lstPackages";
            this.lstPackages.Size = new Size(217, 166);
            this.lstPackages.Sorted = true;
            this.lstPackages.TabIndex = 3;
            this.lstPackages.MouseUp += new MouseEventHandler(this.lstPackages_MouseUp);
            this.lstPackages.KeyUp += new KeyEventHandler(this.lstPackages_KeyUp);
            // 
            // FrmUninstallLangue
            // 
            this.AutoScaleDimensions = new SizeF(7F, 18F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new Size(467, 273);
            this.Controls.Add(this.lstPackages);
            this.Controls.Add(this.btnUninstall);
            this.Controls.Add(this.lblSelection);
            this.Font = new Font("Trebuchet MS", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.Name = "FrmUninstallLangue";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Désinstaller des packages de langues";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
