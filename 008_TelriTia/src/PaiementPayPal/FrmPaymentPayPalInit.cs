/*
 * Shows a fixed wait dialog with no control box while a BackgroundWorker supplied by the caller
 * runs. The form starts that worker itself once it is on screen and closes itself when the worker
 * completes. The caller therefore creates the worker and hooks its DoWork, but must not start it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Zenrotix.Tools;

namespace TelriTia.PaiementPayPal
{
    /// <summary>
    /// Fenêtre d'attente pendant l'initialisation du paiement PayPal Express Checkout : elle
    /// lance le travail reçu (PaymentCommande.InitPaiementExpressCheckout) à son affichage et se
    /// ferme quand il est fini.
    /// </summary>
    public class FrmPaymentPayPalInit : Form
    {
        private BackgroundWorker _Worker;
        private Label lblMessage;

        public FrmPaymentPayPalInit(BackgroundWorker worker, Translator translator)
        {
            InitializeComponent();
            _Worker = worker;
            Text = translator.GetTranslation("PaymentCommande.Message.TtlPayPalAttente");
            lblMessage.Text = translator.GetTranslation("PageRecapCommandeAlbum.ProgressionCreationCommande.InitialisationPaiementCommande");
            // Subscribing in the constructor, before the form is shown, means even very quick work
            // is caught. The handler runs on the UI thread because RunWorkerAsync is called from
            // Shown, which fires on that thread.
            _Worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(Worker_RunWorkerCompleted);
            Shown += new EventHandler(FrmPaymentPayPalInit_Shown);
        }

        private void FrmPaymentPayPalInit_Shown(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            // Starting here rather than in the constructor lets the dialog appear before the work
            // begins. A second RunWorkerAsync while the worker is busy would throw
            // InvalidOperationException.
            _Worker.RunWorkerAsync();
        }

        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Cursor = Cursors.Default;
            // The form closes whether the work succeeded, failed or was cancelled. e.Error is not
            // read here, so the outcome must be checked through the caller's own handlers.
            Close();
        }

        private void InitializeComponent()
        {
            this.lblMessage = new Label();
            this.SuspendLayout();
            this.lblMessage.Dock = DockStyle.Fill;
            this.lblMessage.TextAlign = ContentAlignment.MiddleCenter;
            this.lblMessage.Name = "lblMessage";
            this.ClientSize = new Size(400, 120);
            this.Controls.Add(this.lblMessage);
            this.ControlBox = false;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "FrmPaymentPayPalInit";
            this.ResumeLayout(false);
        }
    }
}
