/*
 * Sets up a two-tab form where the current photographer chooses product groups, one tab for
 * formats and one for paper types, either for prints or for templates depending on the TypeProduit
 * given. The constructor loads the translated candidate groups for each tab, looks up the
 * photographer from the requester's login, then fetches all of that photographer's stored groups
 * and sorts them into the two selected lists by group type. Each tab's UcGroupeProduit receives
 * this form, the translator, the photographer id, its group type and both lists before Init runs.
 * Record replaces the stored groups of one type through the service and reports the outcome in a
 * message box.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using log4net;
using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.Tools;

namespace NorroVel
{
	public partial class FrmCatalogueGroupeProduit : Form
	{
		private static readonly ILog LOGGER = LogManager.GetLogger(typeof(FrmCatalogueGroupeProduit));

		/// <summary>
		/// Resource key patterns passed to GetTranslationList; the {0:000} placeholder pads a
		/// number to three digits, so 7 formats as Format007.
		/// </summary>
		public static string FORMAT_RESSOURCES_TIRAGES_FORMATS = "Common.GroupeProduitPhotographe.Tirages.Format{0:000}";
		public static string FORMAT_RESSOURCES_TIRAGES_TYPES_PAPIER = "Common.GroupeProduitPhotographe.Tirages.TypePapier{0:000}";
		public static string FORMAT_RESSOURCES_TEMPLATES_FORMATS = "Common.GroupeProduitPhotographe.Templates.Format{0:000}";
		public static string FORMAT_RESSOURCES_TEMPLATES_TYPES_PAPIER = "Common.GroupeProduitPhotographe.Templates.TypePapier{0:000}";

		/// <summary>
		/// Chooses which pair of key patterns and which group types the form uses; the
		/// three-argument constructor defaults to Tirages.
		/// </summary>
		public enum TypeProduit
		{
			Tirages,
			Templates
		}

		private NorroVelServiceClient _Service;
		private Demandeur _Demandeur;
		private int _PhotId;
		private Translator _Translator;
		private TypeProduit _Type;

		/// <summary>
		/// Candidate groups keyed by int, taken from the translator for the current TypeProduit.
		/// </summary>
		private SortedList<int, String> _LstGrpFormat;
		/// <summary>
		/// Groups already stored for the photographer, filled in the constructor and handed to the
		/// format control.
		/// </summary>
		private List<GroupeProduitPhotographe> _LstGrpFormatSel;

		private SortedList<int, String> _LstGrpTypePapier;
		private List<GroupeProduitPhotographe> _LstGrpTypePapierSel;

		public Int32 PhotographeId
		{
			get { return _PhotId; }
		}
		/// <summary>
		/// Same as the four-argument constructor with TypeProduit.Tirages.
		/// </summary>
		public FrmCatalogueGroupeProduit(NorroVelServiceClient service, Demandeur demandeur, Translator translator) : this(service, demandeur, translator, TypeProduit.Tirages) { }
		public FrmCatalogueGroupeProduit(NorroVelServiceClient service, Demandeur demandeur, Translator translator, TypeProduit typePrd)
		{
			#region Initialisation
			this.InitializeComponent();
			this._Service = service;
			this._Demandeur = demandeur;
			this._Type = typePrd;

			this._LstGrpFormatSel = new List<GroupeProduitPhotographe>();
			this._LstGrpTypePapierSel = new List<GroupeProduitPhotographe>();

			this._Translator = translator;
			// Runs after InitializeComponent so the designer controls exist, and before the title
			// is replaced with the type-specific text.
			this._Translator.Translation(this);

			if (this._Type == TypeProduit.Tirages)
			{
				this.Text = this._Translator.GetTranslation("FrmCatalogueGroupeProduit.Text.Tirages");
			}
			if (this._Type == TypeProduit.Templates)
			{
				this.Text = this._Translator.GetTranslation("FrmCatalogueGroupeProduit.Text.Templates");
			}

			if (this._Type == TypeProduit.Tirages)
			{
				this._LstGrpFormat = this._Translator.GetTranslationList(FORMAT_RESSOURCES_TIRAGES_FORMATS);
				this._LstGrpTypePapier = this._Translator.GetTranslationList(FORMAT_RESSOURCES_TIRAGES_TYPES_PAPIER);
			}
			
			if ( this._Type == TypeProduit.Templates)
			{
				this._LstGrpFormat = this._Translator.GetTranslationList(FORMAT_RESSOURCES_TEMPLATES_FORMATS);
				this._LstGrpTypePapier = this._Translator.GetTranslationList(FORMAT_RESSOURCES_TEMPLATES_TYPES_PAPIER);
			}

			// The photographer id is resolved once here and reused for every later service call
			// and for both controls.
			Photographe photographe = this._Service.GetPhotographer(this._Demandeur, this._Demandeur.Login);
			this._PhotId = photographe.Id;

			// All group types are requested at once and split locally; a group that matches
			// neither branch below is dropped, e.g. in Templates mode a plain Format group lands
			// in neither list.
			List<GroupeProduitPhotographe> lstAll = new List<GroupeProduitPhotographe>(this._Service.GetPhotographerProductGroups(this._Demandeur, this._PhotId, (GroupeProduitPhotographe.TypeGroupe.All)));

			foreach (GroupeProduitPhotographe groupeProduit in lstAll)
			{
				if ((this._Type == TypeProduit.Tirages && groupeProduit.Type == GroupeProduitPhotographe.TypeGroupe.Format) ||
					(this._Type == TypeProduit.Templates && groupeProduit.Type == GroupeProduitPhotographe.TypeGroupe.Format_Template))
				{
					this._LstGrpFormatSel.Add(groupeProduit);
				}
				if ((this._Type == TypeProduit.Tirages && groupeProduit.Type == GroupeProduitPhotographe.TypeGroupe.TypePapier) ||
					(this._Type == TypeProduit.Templates && groupeProduit.Type == GroupeProduitPhotographe.TypeGroupe.TypePapier_Template))
				{
					this._LstGrpTypePapierSel.Add(groupeProduit);
				}
			}

			//Groupe format
			this.ucGroupeProduitFormat.FenetreParent = this;
			this.ucGroupeProduitFormat.Translator = this._Translator;
			this.ucGroupeProduitFormat.PhotId = this._PhotId;

			if (this._Type == TypeProduit.Tirages)
			{
				this.ucGroupeProduitFormat.TypeGroupe = GroupeProduitPhotographe.TypeGroupe.Format;
			}
			else
			{
				this.ucGroupeProduitFormat.TypeGroupe = GroupeProduitPhotographe.TypeGroupe.Format_Template;
			}
			this.ucGroupeProduitFormat.ListeGroupes = this._LstGrpFormat;
			this.ucGroupeProduitFormat.ListeGroupesSelectionnes = this._LstGrpFormatSel;
			// Every property above is assigned before Init is called.
			this.ucGroupeProduitFormat.Init();

			//Groupe type papier
			this.ucGroupeProduitTypePapier.FenetreParent = this;
			this.ucGroupeProduitTypePapier.Translator = this._Translator;
			this.ucGroupeProduitTypePapier.PhotId = this._PhotId;

			if (this._Type == TypeProduit.Tirages)
			{
				this.ucGroupeProduitTypePapier.TypeGroupe = GroupeProduitPhotographe.TypeGroupe.TypePapier;
			}
			else
			{
				this.ucGroupeProduitTypePapier.TypeGroupe = GroupeProduitPhotographe.TypeGroupe.TypePapier_Template;
			}
			this.ucGroupeProduitTypePapier.ListeGroupes = this._LstGrpTypePapier;
			this.ucGroupeProduitTypePapier.ListeGroupesSelectionnes = this._LstGrpTypePapierSel;
			this.ucGroupeProduitTypePapier.Init();
			#endregion Initialisation
		}
		/// <summary>
		/// Deletes all stored groups of typeGrp, then adds the given list only if the delete
		/// returned true; a null or empty list counts as success once the delete succeeds, so it
		/// simply clears that type.
		/// </summary>
		public void Record(GroupeProduitPhotographe.TypeGroupe typeGrp, List<GroupeProduitPhotographe> listeGroupesSelectionnes)
		{
			Boolean res = false;
			try
			{
				Boolean delGrp = this._Service.DeletePhotographerProductGroups(this._Demandeur, this._PhotId, typeGrp);
				// A false delete leaves res false and skips the add.
				if (delGrp == true)
				{
					if (listeGroupesSelectionnes != null && listeGroupesSelectionnes.Count > 0)
					{
						res = this._Service.AddPhotographerProductGroups(this._Demandeur, this._PhotId, listeGroupesSelectionnes.ToArray());
					}
					else
					{
						res = true;
					}
				}
			}
			catch (Exception ex)
			{
				FrmMDI.SendExceptionToWebServiceLog(this._Service, this._Demandeur, ex);
				res = false;
			}

			if (res)
			{
				MessageBox.Show(this._Translator.GetTranslation("FrmCatalogueGroupeProduit.Message.InfoEnregistrementReussi"), this._Translator.GetTranslation("FrmCatalogueGroupeProduit.Message.TitreEnregistrementReussi"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			else
			{
				// The failure message uses keys from UcTirageWizardStep5, not from this form.
				MessageBox.Show(this._Translator.GetTranslation("UcTirageWizardStep5.Message.InfoEchecEnregistrement"), this._Translator.GetTranslation("UcTirageWizardStep5.Message.TitreEchecEnregistrement"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		private void FrmCatalogueGroupeProduit_FormClosing(object sender, FormClosingEventArgs e)
		{
		}
	}
}
