/*
 * Lets the user pick a printer from those Windows reports through WMI, and stores the choice in
 * the application settings. On load, GetPrintersList queries Win32_Printer, wraps each printer in
 * a PrinterInfo and notes the system default. The combo box preselects that default, then switches
 * to the entry whose Location matches a printer saved earlier, if there is one. The validate
 * button writes the selected Location to Settings.PRINTER and saves it. Labels and messages come
 * from the Translator while it works, and otherwise from the French fallback strings passed to
 * GetMessageResourced.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Zenrotix.Tools;
using System.Management;
using NorroVel.Properties;

namespace NorroVel
{
	/// <summary>
	/// Description résumée de FrmMainPrintManager.
	/// </summary>
	public class FrmMainPrintManager : System.Windows.Forms.Form
	{
        /// <summary>
        /// The constructor sets this to null if any translation call throws, and from then on
        /// GetMessageResourced returns its fallback text.
        /// </summary>
        private Translator _Translator = null;
        /// <summary>
        /// Pairs the name shown in the list with the identifier that is saved in settings and
        /// matched on the next load.
        /// </summary>
        internal class PrinterInfo
        {
            public string PrinterName
            {
                get { return _printerName; }
            }

            public string Location
            {
                get { return _printerSysName; }
            }

            string _printerName = "";
            string _printerSysName = "";

            public PrinterInfo(string name, string sysname)
            {
                _printerName = name;
                _printerSysName = sysname;
            }

            /// <summary>
            /// The combo box displays items by their ToString, so this is the text the user sees.
            /// </summary>
            public override string ToString()
            {
                return _printerName;
            }
        }

        /// <summary>
        /// Walks each Win32_Printer instance once. The out parameter receives the last one whose
        /// Default property reads true, or null if none does.
        /// </summary>
        private System.Collections.ArrayList GetPrintersList(out PrinterInfo defaultPrinter)
        {
            ArrayList res = new ArrayList();
            defaultPrinter = null;
            string request = "SELECT * FROM Win32_Printer";
            ManagementObjectSearcher mos = new ManagementObjectSearcher(request);

            ManagementObjectCollection moc = mos.Get();

            
            foreach (ManagementObject mo in moc)
            {
                string propStr = mo.ToString();
                String pName = "";
                string plocation = "";
                string val = mo["Shared"].ToString().ToLower();
                // For a shared printer, the shown name is its share name and the saved identifier
                // is its DeviceId; otherwise both are the printer Name. The WMI values are
                // compared as lowercase strings, so "True" matches.
                if (mo["Shared"].ToString().ToLower() == "true")
                {
                    pName = mo["ShareName"].ToString();					//  To distinguish whether the name of printer is a shared printer or a normal printer.
                    plocation = mo["DeviceId"].ToString();
                }
                else
                {
                    pName = mo["Name"].ToString();
                    plocation = mo["Name"].ToString();
                }

                PrinterInfo info = new PrinterInfo(pName, plocation);
                if (mo["Default"].ToString().ToLower() == "true")
                {
                    defaultPrinter = info;
                }
                res.Add(info);
            }
            return res;
        }

        /// <summary>
        /// Returns the translation for key, or alt when there is no translator, when the
        /// translation is null or empty, or when the lookup throws.
        /// </summary>
        private string GetMessageResourced(string key, string alt)
        {
            if (this._Translator == null)
            {
                return alt;
            }

            try
            {
                string msg = this._Translator.GetTranslation(key);

                if (msg == null || msg=="")
                {
                    msg = alt;
                }
                return msg;
            }
            catch
            {
                return alt;
            }
            
        }

		/// <summary>
		/// Constructeur de FrmMainPrintManager.
		/// </summary>
		public FrmMainPrintManager(Translator translator)
		{
			//
			// Requis pour la prise en charge du Concepteur Windows Forms
			//
			InitializeComponent();

            // Any failure here, including a null translator argument, leaves the designer texts in
            // place for whatever was not yet set and turns off translation of later messages.
            try
            {

                _Translator = translator;

                this.Icon = _Translator.GetDataIcon("FrmMainPrintManager.Icon");
                this.Text = _Translator.GetTranslation("FrmMainPrintManager.Text");
                this.lblPrinter.Text = _Translator.GetTranslation("FrmMainPrintManager.lblPrinter.Text");
                this.btnValid.Text = _Translator.GetTranslation("FrmMainPrintManager.btnValid.Text");

            }
            catch(Exception ex)
            {
                _Translator = null;
            }
		}

		#region Code généré par le Concepteur Windows Forms
        private System.Windows.Forms.Label lblPrinter;
        private System.Windows.Forms.ComboBox cboPrinter;
        private System.Windows.Forms.Button btnValid;
		#endregion

        private void FrmMainPrintManager_Load(object sender, EventArgs e)
        {
            PrinterInfo defaultPrinter = null;
            cboPrinter.Items.AddRange(GetPrintersList(out defaultPrinter).ToArray());
            if (defaultPrinter != null)
            {
                cboPrinter.SelectedItem = defaultPrinter;
            }
            // Runs after the default is selected, so a saved printer takes precedence. Equals is
            // case-sensitive, and if no Location matches, the default stays selected.
            if (Properties.Settings.Default.PRINTER != null && Properties.Settings.Default.PRINTER.Length > 0)
            {
                for (int i = 0; i < cboPrinter.Items.Count; i++)
                {
                    if (((PrinterInfo)cboPrinter.Items[i]).Location.Equals(Properties.Settings.Default.PRINTER))
                    {
                        cboPrinter.SelectedIndex = i;
                        break;
                    }
                }
            }
        }

        private void btnValid_Click(object sender, EventArgs e)
        {
            // The list is a DropDownList, so SelectedItem is null only when nothing was chosen,
            // for example when no printer was found.
            if(cboPrinter.SelectedItem==null)
            {
                MessageBox.Show(GetMessageResourced("FrmMainPrintManager.Message01.Text", "Vous devez sélectionner une imprimante !"),
                                GetMessageResourced("FrmMainPrintManager.Message01.Title", "Aucune imprimante sélctionnée"),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Stop);
                return;
            }

            PrinterInfo pi = (PrinterInfo)cboPrinter.SelectedItem;

            // Settings.Save persists the value so the next load can find it again.
            Properties.Settings.Default.PRINTER = pi.Location;
            Properties.Settings.Default.Save();

            MessageBox.Show(GetMessageResourced("FrmMainPrintManager.Message05.Text", "La configuration de l'imprimante est terminée !"),
                            GetMessageResourced("FrmMainPrintManager.Message05.Title", "Configuration terminée"),
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblPrinter = new System.Windows.Forms.Label();
            this.cboPrinter = new System.Windows.Forms.ComboBox();
            this.btnValid = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblPrinter
            // 
            this.lblPrinter.Location = new System.Drawing.Point(8, 8);
            this.lblPrinter.Name = "lblPrinter";
            this.lblPrinter.Size = new System.Drawing.Size(176, 23);
            this.lblPrinter.TabIndex = 0;
            this.lblPrinter.Text = "#Imprimantes disponibles";
            this.lblPrinter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cboPrinter
            // 
            this.cboPrinter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPrinter.Location = new System.Drawing.Point(184, 8);
            this.cboPrinter.Name = "cboPrinter";
            this.cboPrinter.Size = new System.Drawing.Size(216, 21);
            this.cboPrinter.TabIndex = 1;
            // 
            // btnValid
            // 
            this.btnValid.Location = new System.Drawing.Point(325, 35);
            this.btnValid.Name = "btnValid";
            this.btnValid.Size = new System.Drawing.Size(75, 23);
            this.btnValid.TabIndex = 6;
            this.btnValid.Text = "#Valider";
            this.btnValid.Click += new System.EventHandler(this.btnValid_Click);
            // 
            // FrmMainPrintManager
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(408, 68);
            this.Controls.Add(this.btnValid);
            this.Controls.Add(this.cboPrinter);
            this.Controls.Add(this.lblPrinter);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FrmMainPrintManager";
            this.Text = "#Sélectionner une imprimante";
            this.Load += new System.EventHandler(this.FrmMainPrintManager_Load);
            this.ResumeLayout(false);

        }

	}
}
