using System;
using System.Drawing;
using System.Windows.Forms;

namespace TelriTia.PaiementPayPal
{
    /// <summary>
    /// Fenêtre affichée pendant que le client règle sur la page PayPal de son navigateur : un
    /// message et un ou deux boutons dont PaymentCommande fournit le texte et l'action (terminer,
    /// navigateur au premier plan, fermer). Les boutons sont posés directement sur la fenêtre :
    /// l'action « fermer » retrouve la fenêtre par le parent du bouton.
    /// </summary>
    public class FrmPaymentPayPalAttente : Form
    {
        private Label lblMessage;
        private Button btnAction;
        private Button btnAction2;

        public FrmPaymentPayPalAttente(string titre, string message, string texteBouton, EventHandler actionBouton,
            string texteBouton2, EventHandler actionBouton2)
        {
            InitializeComponent();
            Text = titre;
            lblMessage.Text = message;
            btnAction.Text = texteBouton;
            if (actionBouton != null)
                btnAction.Click += actionBouton;
            // Le second bouton n'existe que si PaymentCommande lui a donné une action.
            btnAction2.Visible = actionBouton2 != null;
            btnAction2.Text = texteBouton2;
            if (actionBouton2 != null)
                btnAction2.Click += actionBouton2;
        }

        private void InitializeComponent()
        {
            this.lblMessage = new Label();
            this.btnAction = new Button();
            this.btnAction2 = new Button();
            this.SuspendLayout();
            this.lblMessage.Location = new Point(12, 12);
            this.lblMessage.Size = new Size(456, 110);
            this.lblMessage.Name = "lblMessage";
            this.btnAction.Location = new Point(318, 132);
            this.btnAction.Size = new Size(150, 28);
            this.btnAction.Name = "btnAction";
            this.btnAction2.Location = new Point(12, 132);
            this.btnAction2.Size = new Size(150, 28);
            this.btnAction2.Name = "btnAction2";
            this.ClientSize = new Size(480, 172);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btnAction);
            this.Controls.Add(this.btnAction2);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.TopMost = true;
            this.Name = "FrmPaymentPayPalAttente";
            this.ResumeLayout(false);
        }
    }
}
