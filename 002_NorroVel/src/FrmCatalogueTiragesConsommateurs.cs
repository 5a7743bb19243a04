using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.Tools;
using log4net;
using NorroVel.Properties;

namespace NorroVel
{
    /// <summary>   
    /// Formulaire de saisie des consommateurs associés au tirage. 
    /// </summary>   
    public partial class FrmCatalogueTiragesConsommateurs : Form
    {
        /// <summary>
        /// Logger log4net
        /// </summary> 
        private static readonly ILog LOGGER = LogManager.GetLogger(typeof(FrmChannel));
        /// <summary>
        /// Référence du service pour appel des méthodes webServices 
        /// </summary> 
        Zenrotix.TelriTia.ServiceClient.Service.NorroVelServiceClient _Service = null;
        /// <summary>
        /// Identifiant du demandeur 
        /// </summary> 
        Demandeur _Demandeur;
        /// <summary>
        /// Identifiant du photographe 
        /// </summary> 
        private int _PhotId;
        /// <summary>
        /// Interface pour fonction de traduction 
        /// </summary> 
        private Translator _Translator = null;
        /// <summary>
        /// identifiant du tirage sélectionnés  
        /// </summary> 
        private int _Tirage;
        /// <summary>
        /// Liste des consommateurs 
        /// </summary> 
        private List<AssociationProduit> _AssociationProduit;
        /// <summary>
        /// liste des identifiants de tirage intiaux 
        /// </summary> 
        List<int> _tirids;

        public string MessageErreurEnregistrement
        {
            get { return _MessageErreurEnregistrement; }
            set { _MessageErreurEnregistrement = value; }
        }
        private string _MessageErreurEnregistrement = "";



        /// <summary>
        /// Construction de la fenêtre pour la gestion des consommateurs
        /// </summary>
        /// <param name="service">Service, pour accès aux Web services</param>
        /// <param name="demandeur">Demandeur : login code appareil</param>
        /// <param name="translator">traduction</param>
        /// <param name="tirage">Identifiant du tirage</param>
        /// <param name="tirids">Liste des identifiants des tirages</param>
        public FrmCatalogueTiragesConsommateurs(Zenrotix.TelriTia.ServiceClient.Service.NorroVelServiceClient service, Demandeur demandeur, Translator translator, int tirage,List<int> tirids)
        {
            // Appel de la méthode générée par le concepteur.
            InitializeComponent();

            // Renseignement des attributs
            _Service = service;
            _Demandeur = demandeur;
            _Translator = translator;
            _Tirage = tirage;
            // _Translator is used just below, and again in the load-failure message, so it must be
            // assigned before either runs.
            _tirids = tirids;

            // Traduction du formulaire
            _Translator.Translation(this);

            // récupération idphotographe
            Photographe photographe = _Service.GetPhotographer(_Demandeur, _Demandeur.Login);
            // _PhotId must be set before RafraichirConsommateurs, because the load passes it to
            // the service.
            _PhotId = photographe.Id;

            // Rafraichissement de la grille
            RafraichirConsommateurs();
        }

        /// <summary>
        /// Rafraichissement de la fenêtre
        /// </summary>
        private void RafraichirConsommateurs()
        {
            // The using block restores the cursor even if loading or filling throws.
            using (WaitCursor wc = new WaitCursor(this))
            {
                ChargerCatalogueConsommateurs();
                RemplirGrilleConsommateurs();
            }
        }


        /// <summary>
        /// Chargement du catalogue des consommateurs
        /// </summary>
        private void ChargerCatalogueConsommateurs()
        {
            try
            {
                _AssociationProduit = new List<AssociationProduit>(_Service.GetAssociationProduitTirage(_Tirage, _PhotId));
            }
            catch(Exception ex)
            {
                // An empty list lets RemplirGrilleConsommateurs run without a null check after a
                // load failure.
                _AssociationProduit = new List<AssociationProduit>();
                if (LOGGER.IsErrorEnabled)
                {
                    LOGGER.Error("ERRNO 7101", ex);
                }
                MessageBox.Show(_Translator.GetTranslation("FrmCatalogueTiragesConsommateurs.Message.InfoEchecChargementConsommateurs"),
                                _Translator.GetTranslation("FrmCatalogueTiragesConsommateurs.Message.TitreEchecChargementConsommateurs"),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Remplir la grille des consommateurs
        /// </summary>
        private void RemplirGrilleConsommateurs()
        {
            // Clearing first stops a reload from adding the same customers a second time.
            dgvConsommateurs.Rows.Clear();
            DataGridViewRow row;

            // Ajout de toutes les consommateurs
            foreach (AssociationProduit consommateurs in _AssociationProduit)
            {
                row = new DataGridViewRow();
                row.CreateCells(dgvConsommateurs);
                // Cells[0] is colActif, the first column added in InitializeComponent. Its Tag
                // holds the loaded AssociationProduit for the row.
                row.Cells[0].Tag = consommateurs;
                row.Cells[colIdConso.Index].Value = consommateurs.IdClient;
                row.Cells[colIdTirage.Index].Value = consommateurs.IdProduit;
                row.Cells[colActif.Index].Value = consommateurs.Associe;
                row.Cells[colNomConso.Index].Value = consommateurs.Nom.ToString() + " " + consommateurs.Prenom.ToString();
                dgvConsommateurs.Rows.Add(row);

            }
            //re trier les colonnes de la datagrid nouvellement remplies selon le besoin
            if (dgvConsommateurs.SortedColumn != null)
            {
                // Refilling the rows does not reapply the grid's sort, so the previous column and
                // direction are applied again by hand.
                dgvConsommateurs.Sort(dgvConsommateurs.SortedColumn, dgvConsommateurs.SortOrder == SortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending);
            }


        }


        /// <summary>
        /// Action pour le bouton cocher tout
        /// </summary>
        /// <param name="sender">Le bouton</param>
        /// <param name="e">Evénement</param>
        private void btnCocher_Click(object sender, EventArgs e)
        {
            if (dgvConsommateurs.Rows.Count > 0)
            {
                // Only the cell values change. Nothing is saved until OK is clicked.
                for (int i = 0; i < dgvConsommateurs.Rows.Count; i++)
                {
                    // Active le produit
                    dgvConsommateurs.Rows[i].Cells[colActif.Index].Value = true;
                }
            }
        }


        /// <summary>
        /// Action pour le bouton annuler
        /// </summary>
        /// <param name="sender">Le bouton</param>
        /// <param name="e">Evénement</param>
        private void btnAnnuler_Click(object sender, EventArgs e)
        {
            // Closing here saves nothing, so checkbox changes made since loading are dropped.
            Close();
        }

        /// <summary>
        /// Action pour le bouton ok
        /// Enregistrement du produit choisi
        /// </summary>
        /// <param name="sender">Le bouton</param>
        /// <param name="e">Evénement</param>
        private void btnOk_Click(object sender, EventArgs e)
        {
            int i;
            List<AssociationProduit> listeConso = new List<AssociationProduit>(); ;
            AssociationProduit Asso;
            Boolean IsSaved = false;

            try
            {
                if(dgvConsommateurs.Rows.Count > 0)
                {
                    for(i = 0; i < dgvConsommateurs.Rows.Count;i++)
                    {
                        Asso = new AssociationProduit();

                        // Split du nom
                        string[] nom = Convert.ToString(dgvConsommateurs.Rows[i].Cells[colNomConso.Index].Value).Split(' ');

                        // Convert.ToInt32 turns a null cell into 0, so an empty hidden id column
                        // would be sent as id 0.
                        Asso.IdClient           = Convert.ToInt32(dgvConsommateurs.Rows[i].Cells[colIdConso.Index].Value);    // Id du consommateur
                        Asso.IdProduit          = Convert.ToInt32(dgvConsommateurs.Rows[i].Cells[colIdTirage.Index].Value);    // Id du tirage
                        // Nom and Prenom come from the AssociationProduit held in the row's Tag.
                        // Without a Tag, they come from splitting the cell built in
                        // RemplirGrilleConsommateurs as Nom + " " + Prenom. For example, "Martin
                        // Paul" gives nom[0] = "Martin" and nom[1] = "Paul". A cell with no space
                        // makes nom[1] throw; the catch below then reports a save failure.
                        AssociationProduit origine = dgvConsommateurs.Rows[i].Cells[0].Tag as AssociationProduit;
                        Asso.Nom                = origine != null ? origine.Nom : nom[0];                                      // Nom du consommateur
                        Asso.Prenom             = origine != null ? origine.Prenom : nom[1];                                   // Prénom du consommateur
                        // Convert.ToBoolean turns a null checkbox cell into false, so an untouched
                        // box is saved as not associated.
                        Asso.Associe            = Convert.ToBoolean(dgvConsommateurs.Rows[i].Cells[colActif.Index].Value);     // Choix associé ou non

                        // Ajoute l'association client - produit à la liste
                        listeConso.Add(Asso);
                    }

                    // Each grid row adds one entry, so the service is called only when at least
                    // one row was read.
                    if(listeConso.Count > 0)
                    {
                        // Sauvegarde l'association client/ produit
                        IsSaved = _Service.SetAssociationProduitTirage(_Demandeur, listeConso.ToArray());
                    }
                }
                else
                {
                    // With no rows, IsSaved stays false, so the save-failure message appears after
                    // this one and the form stays open.
                    MessageBox.Show(_Translator.GetTranslation("FrmCatalogueTiragesConsommateurs.Message.InfoEchecChargementConsommateurs"),
                                _Translator.GetTranslation("FrmCatalogueTiragesConsommateurs.Message.TitreEchecChargementConsommateurs"),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
                }

                
            }
            catch (Exception exc)
            {
                if (LOGGER.IsErrorEnabled)
                {
                    LOGGER.Error("ERRNO 7102", exc);
                }
                // This keeps the save-failure message even when the exception came after the
                // service had answered.
                IsSaved = false;
            }

            // Envoi message de fin ok ou non
            if (!IsSaved)
            {
                // Si l'enregistrement de l'achat n'a pas eu lieu on informe le cuientqu'il n'a pas pu comfirmer son achat
                MessageBox.Show(_Translator.GetTranslation("FrmCatalogueTiragesConsommateurs.Message.InfoEchecEnregistrementConsommateurs"),
                                _Translator.GetTranslation("FrmCatalogueTiragesConsommateurs.Message.TitreEchecEnregistrementConsommateurs"),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
                
            }
            else
            {
                // The form closes only after the service confirms the save. On failure it stays
                // open with the user's choices so the user can try OK again.
                Close();
            }
        }
    }
}
