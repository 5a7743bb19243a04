using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Zenrotix.TelriTia.ServiceClient.Service;

namespace NorroVel
{
	public partial class FrmCatalogueGroupeProduit
	{
		private IContainer components = null;

		private TabControl tbcGroupesProduits;
		private TabPage tbpGroupesFormats;
		private TabPage tbpGroupesTypesPapier;
		private UcGroupeProduit ucGroupeProduitTypePapier;
		private UcGroupeProduit ucGroupeProduitFormat;
		private ImageList imageListOnglet;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmCatalogueGroupeProduit));
			this.tbcGroupesProduits = new TabControl();
			this.tbpGroupesFormats = new TabPage();
			this.ucGroupeProduitFormat = new UcGroupeProduit();
			this.tbpGroupesTypesPapier = new TabPage();
			this.ucGroupeProduitTypePapier = new UcGroupeProduit();
			this.imageListOnglet = new ImageList(this.components);
			this.tbcGroupesProduits.SuspendLayout();
			this.tbpGroupesFormats.SuspendLayout();
			this.tbpGroupesTypesPapier.SuspendLayout();
			this.SuspendLayout();
			// 
			// tbcGroupesProduits
			// 
			this.tbcGroupesProduits.Controls.Add(this.tbpGroupesFormats);
			this.tbcGroupesProduits.Controls.Add(this.tbpGroupesTypesPapier);
			this.tbcGroupesProduits.Dock = DockStyle.Fill;
			this.tbcGroupesProduits.ImageList = this.imageListOnglet;
			this.tbcGroupesProduits.Location = new Point(0, 0);
			this.tbcGroupesProduits.Name = "tbcGroupesProduits";
			this.tbcGroupesProduits.SelectedIndex = 0;
			this.tbcGroupesProduits.Size = new Size(728, 575);
			this.tbcGroupesProduits.TabIndex = 0;
			// 
			// tbpGroupesFormats
			// 
			this.tbpGroupesFormats.Controls.Add(this.ucGroupeProduitFormat);
			this.tbpGroupesFormats.ImageIndex = 0;
			this.tbpGroupesFormats.Location = new Point(4, 39);
			this.tbpGroupesFormats.Name = "tbpGroupesFormats";
			this.tbpGroupesFormats.Padding = new Padding(3);
			this.tbpGroupesFormats.Size = new Size(720, 532);
			this.tbpGroupesFormats.TabIndex = 0;
			this.tbpGroupesFormats.Text = "#Groupes de formats";
			this.tbpGroupesFormats.UseVisualStyleBackColor = true;
			// 
			// ucGroupeProduitFormat
			// 
			this.ucGroupeProduitFormat.FenetreParent = null;
			this.ucGroupeProduitFormat.Font = new Font("Trebuchet MS", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.ucGroupeProduitFormat.ListeGroupes = null;
			this.ucGroupeProduitFormat.ListeGroupesSelectionnes = null;
			this.ucGroupeProduitFormat.Location = new Point(0, 0);
			this.ucGroupeProduitFormat.Margin = new Padding(3, 4, 3, 4);
			this.ucGroupeProduitFormat.Name = "ucGroupeProduitFormat";
			this.ucGroupeProduitFormat.PhotId = 0;
			this.ucGroupeProduitFormat.Size = new Size(715, 531);
			this.ucGroupeProduitFormat.TabIndex = 0;
			this.ucGroupeProduitFormat.Translator = null;
			this.ucGroupeProduitFormat.TypeGroupe = GroupeProduitPhotographe.TypeGroupe.All;
			// 
			// tbpGroupesTypesPapier
			// 
			this.tbpGroupesTypesPapier.Controls.Add(this.ucGroupeProduitTypePapier);
			this.tbpGroupesTypesPapier.ImageIndex = 1;
			this.tbpGroupesTypesPapier.Location = new Point(4, 39);
			this.tbpGroupesTypesPapier.Name = "tbpGroupesTypesPapier";
			this.tbpGroupesTypesPapier.Padding = new Padding(3);
			this.tbpGroupesTypesPapier.Size = new Size(720, 532);
			this.tbpGroupesTypesPapier.TabIndex = 1;
			this.tbpGroupesTypesPapier.Text = "#Groupes de types de papier";
			this.tbpGroupesTypesPapier.UseVisualStyleBackColor = true;
			// 
			// ucGroupeProduitTypePapier
			// 
			this.ucGroupeProduitTypePapier.FenetreParent = null;
			this.ucGroupeProduitTypePapier.Font = new Font("Trebuchet MS", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.ucGroupeProduitTypePapier.ListeGroupes = null;
			this.ucGroupeProduitTypePapier.ListeGroupesSelectionnes = null;
			this.ucGroupeProduitTypePapier.Location = new Point(0, 0);
			this.ucGroupeProduitTypePapier.Margin = new Padding(3, 4, 3, 4);
			this.ucGroupeProduitTypePapier.Name = "ucGroupeProduitTypePapier";
			this.ucGroupeProduitTypePapier.PhotId = 0;
			this.ucGroupeProduitTypePapier.Size = new Size(715, 531);
			this.ucGroupeProduitTypePapier.TabIndex = 0;
			this.ucGroupeProduitTypePapier.Translator = null;
			this.ucGroupeProduitTypePapier.TypeGroupe = GroupeProduitPhotographe.TypeGroupe.All;
			// 
			// imageListOnglet
			// 
			this.imageListOnglet.ImageStream = ((ImageListStreamer)(resources.GetObject("imageListOnglet.ImageStream")));
			this.imageListOnglet.TransparentColor = Color.FromArgb(64, 255, 64);
			this.imageListOnglet.Images.SetKeyName(0, "");
			this.imageListOnglet.Images.SetKeyName(1, "");
			// 
			// FrmCatalogueGroupeProduit
			// 
			this.AutoScaleDimensions = new SizeF(7F, 18F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(728, 575);
			this.Controls.Add(this.tbcGroupesProduits);
			this.Font = new Font("Trebuchet MS", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.Margin = new Padding(3, 4, 3, 4);
			this.MaximizeBox = false;
			this.Name = "FrmCatalogueGroupeProduit";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "#Catalogue des groupes de produits";
			this.FormClosing += new FormClosingEventHandler(this.FrmCatalogueGroupeProduit_FormClosing);
			this.tbcGroupesProduits.ResumeLayout(false);
			this.tbpGroupesFormats.ResumeLayout(false);
			this.tbpGroupesTypesPapier.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
