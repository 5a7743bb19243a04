using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using log4net;
using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.Tools;

namespace NorroVel
{
    /// <summary>
    /// Assistant de sélection de la gamme d'albums du photographe : fournisseur, photo en première
    /// page, épaisseur du dos, puis choix des modèles du catalogue de référence à ajouter à la
    /// gamme (ou à en retirer).
    /// </summary>
    public class FrmGammeAlbumWizard : Form
    {
        private static readonly ILog LOGGER = LogManager.GetLogger(typeof(FrmGammeAlbumWizard));

        private UcGammeAlbumWizardStep1 _Step1;
        private UcGammeAlbumWizardStep3 _Step3;
        private UcGammeAlbumWizardStep4 _Step4;
        private UcGammeAlbumWizardStep5 _Step5;
        private GammeAlbumWizardData _GammeAlbumData;
        private Translator _Translator;
        private bool _ProcessusTermine;
        private bool _Echec;
        private IContainer components = null;

        public FrmGammeAlbumWizard(NorroVelServiceClient service, Demandeur demandeur, Translator translator)
        {
            InitializeComponent();
            _Translator = translator;
            // Le chargement du catalogue appelle le service : une erreur sort du constructeur (l'appelant l'affiche).
            _GammeAlbumData = new GammeAlbumWizardData(service, demandeur);
            _Translator.Translation(this);
            Next(0);
        }

        public GammeAlbumWizardData GammeAlbumData
        {
            get { return _GammeAlbumData; }
        }

        /// <summary>
        /// Position de l'écran dans l'assistant (1 à StepCount), -1 s'il n'en fait pas partie.
        /// </summary>
        public int CurrentStep(object currentStep)
        {
            object[] steps = new object[] { _Step1, _Step3, _Step4, _Step5 };
            for (int i = 0; i < steps.Length; i++)
            {
                if (steps[i] != null && steps[i] == currentStep) return i + 1;
            }
            return -1;
        }

        public int StepCount
        {
            get { return 4; }
        }

        /// <summary>
        /// Etape suivante ; currentStep est l'étape quittée (0 à l'ouverture). Chaque choix filtre
        /// les modèles proposés à l'étape d'après.
        /// </summary>
        public void Next(int currentStep)
        {
            try
            {
                SuspendLayout();
                switch (currentStep)
                {
                    case 0:
                        if (_Step1 == null) _Step1 = new UcGammeAlbumWizardStep1(this, _Translator);
                        Afficher(_Step1, null);
                        break;
                    case 1:
                        _GammeAlbumData.FiltrerParFournisseur();
                        if (_Step3 == null) _Step3 = new UcGammeAlbumWizardStep3(this, _Translator);
                        else _Step3.RefreshDisplay();
                        Afficher(_Step3, _Step1);
                        break;
                    case 3:
                        _GammeAlbumData.FiltrerParPhotoEn1erePage();
                        if (_Step4 == null) _Step4 = new UcGammeAlbumWizardStep4(this, _Translator);
                        else _Step4.RefreshDisplay();
                        Afficher(_Step4, _Step3);
                        break;
                    case 4:
                        _GammeAlbumData.FiltrerParEpaisseur();
                        if (_Step5 == null) _Step5 = new UcGammeAlbumWizardStep5(this, _Translator);
                        else _Step5.RefreshDisplay();
                        Afficher(_Step5, _Step4);
                        break;
                }
                ResumeLayout(false);
            }
            catch (Exception ex)
            {
                _Echec = true;
                if (LOGGER.IsErrorEnabled) { LOGGER.Error("ERRNO 7402", ex); }
                Controls.Clear();
                UcGammeAlbumWizardError ucError = new UcGammeAlbumWizardError(this, _Translator);
                ucError.ErrorMessage = _Translator.GetTranslation("FrmGammeAlbumWizard.Message.Echec") + Environment.NewLine + ex.Message;
                Controls.Add(ucError);
                ucError.Dock = DockStyle.Fill;
                ResumeLayout(false);
            }
        }

        /// <summary>
        /// Etape précédente ; currentStep est l'étape quittée.
        /// </summary>
        public void Previous(int currentStep)
        {
            SuspendLayout();
            switch (currentStep)
            {
                case 3: Afficher(_Step1, _Step3); break;
                case 4: Afficher(_Step3, _Step4); break;
                case 5: Afficher(_Step4, _Step5); break;
            }
            ResumeLayout(false);
        }

        private void Afficher(Control affiche, Control retire)
        {
            Controls.Add(affiche);
            affiche.Dock = DockStyle.Fill;
            if (retire != null && Controls.Contains(retire))
            {
                Controls.Remove(retire);
            }
        }

        public void TraiterTermine()
        {
            _ProcessusTermine = true;
            DialogResult = DialogResult.OK;
        }

        public void End()
        {
            Close();
        }

        private void FrmGammeAlbumWizard_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Pas de fermeture pendant l'enregistrement (écran désactivé)
            if (_Step5 != null && Controls.Contains(_Step5) && !_Step5.Enabled)
            {
                e.Cancel = true;
                return;
            }
            if (_Step3 != null && !_ProcessusTermine && !_Echec)
            {
                if (MessageBox.Show(_Translator.GetTranslation("FrmGammeAlbumWizard.Message.InfoQuestion"),
                                    _Translator.GetTranslation("FrmGammeAlbumWizard.Message.TitreQuestion"),
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    e.Cancel = true;
                    return;
                }
                DialogResult = DialogResult.Cancel;
            }
            try
            {
                if (_Step5 != null) _Step5.Unload();
            }
            catch { }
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
            SuspendLayout();
            AutoScaleDimensions = new SizeF(7F, 18F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.LightSteelBlue;
            ClientSize = new Size(800, 600);
            Font = new Font("Trebuchet MS", 9.75F);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            Name = "FrmGammeAlbumWizard";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "#Sélection de la gamme d'albums";
            FormClosing += new FormClosingEventHandler(FrmGammeAlbumWizard_FormClosing);
            ResumeLayout(false);
        }

        /// <summary>
        /// Données de l'assistant : catalogue de référence, gamme actuelle du photographe et filtres choisis.
        /// </summary>
        public class GammeAlbumWizardData
        {
            private NorroVelServiceClient _Service;
            private Demandeur _Demandeur;
            private int _PhotId;
            /// <summary>Catalogue de référence complet</summary>
            private List<AlbumZenrotix> _Catalogue;
            /// <summary>Modèles de la gamme du photographe (état enregistré)</summary>
            private List<AlbumZenrotix> _Gamme;
            /// <summary>Modèles du fournisseur choisi</summary>
            private List<AlbumZenrotix> _ProduitsFournisseur = new List<AlbumZenrotix>();
            /// <summary>Modèles du fournisseur avec le choix de photo en première page</summary>
            private List<AlbumZenrotix> _ProduitsPhoto = new List<AlbumZenrotix>();

            public List<Fournisseur> Fournisseurs { get; private set; }
            public Fournisseur FournisseurSelectionne { get; set; }
            public bool PhotoEn1erePage { get; set; }
            public int NombreProduitsAvecPhotoEn1erePage { get; private set; }
            public int NombreProduitsSansPhotoEn1erePage { get; private set; }
            /// <summary>Epaisseurs de dos proposées, 0 pour une épaisseur variable</summary>
            public List<int> EpaisseursProduit { get; private set; }
            public int EpaisseurSelectionnee { get; set; }
            /// <summary>Modèles proposés à la dernière étape</summary>
            public List<AlbumZenrotix> Produits { get; private set; }
            /// <summary>Modèles cochés (au départ : la gamme enregistrée)</summary>
            public List<AlbumZenrotix> ProduitsSelectionnes { get; set; }
            public List<Couverture> Couvertures { get; private set; }
            public List<CouleurMatiere> CouleursMatieres { get; private set; }
            public string MessageErreurEnregistrement { get; set; }

            public GammeAlbumWizardData(NorroVelServiceClient service, Demandeur demandeur)
            {
                _Service = service;
                _Demandeur = demandeur;
                EpaisseurSelectionnee = -1;
                Produits = new List<AlbumZenrotix>();
                EpaisseursProduit = new List<int>();
                MessageErreurEnregistrement = "";
                Init();
            }

            private void Init()
            {
                Photographe photographe = _Service.GetPhotographer(_Demandeur, Properties.Settings.Default.LOGIN);
                _PhotId = photographe.Id;
                _Catalogue = new List<AlbumZenrotix>(_Service.GetAlbumsZenrotix(_Demandeur));
                _Gamme = new List<AlbumZenrotix>(_Service.GetPhotographerAlbumsZenrotix(_Demandeur, _PhotId));
                ProduitsSelectionnes = new List<AlbumZenrotix>(_Gamme);

                // Les fournisseurs sont ceux du catalogue, dans l'ordre de leur premier modèle.
                Fournisseurs = new List<Fournisseur>();
                foreach (AlbumZenrotix a in _Catalogue)
                {
                    if (!Fournisseurs.Exists(f => f.Id == a.FournisseurId))
                    {
                        Fournisseur f = new Fournisseur();
                        f.Id = a.FournisseurId;
                        f.Nom = a.Fournisseur;
                        Fournisseurs.Add(f);
                    }
                }
            }

            /// <summary>
            /// Modèles du fournisseur choisi et comptes avec / sans photo en première page.
            /// </summary>
            public void FiltrerParFournisseur()
            {
                int id = (FournisseurSelectionne != null) ? FournisseurSelectionne.Id : -1;
                _ProduitsFournisseur = _Catalogue.FindAll(a => a.FournisseurId == id);
                NombreProduitsAvecPhotoEn1erePage = _ProduitsFournisseur.FindAll(a => a.PhotoEn1erePage).Count;
                NombreProduitsSansPhotoEn1erePage = _ProduitsFournisseur.Count - NombreProduitsAvecPhotoEn1erePage;
            }

            /// <summary>
            /// Epaisseurs de dos des modèles retenus, triées ; le choix précédent est oublié s'il n'est plus proposé.
            /// </summary>
            public void FiltrerParPhotoEn1erePage()
            {
                _ProduitsPhoto = _ProduitsFournisseur.FindAll(a => a.PhotoEn1erePage == PhotoEn1erePage);
                EpaisseursProduit = new List<int>();
                foreach (AlbumZenrotix a in _ProduitsPhoto)
                {
                    if (!EpaisseursProduit.Contains(a.EpaisseurDos)) EpaisseursProduit.Add(a.EpaisseurDos);
                }
                EpaisseursProduit.Sort();
                if (!EpaisseursProduit.Contains(EpaisseurSelectionnee)) EpaisseurSelectionnee = -1;
            }

            /// <summary>
            /// Modèles proposés et vignettes de leurs couvertures et matières.
            /// </summary>
            public void FiltrerParEpaisseur()
            {
                Produits = _ProduitsPhoto.FindAll(a => a.EpaisseurDos == EpaisseurSelectionnee);
                List<int> idCouvertures = new List<int>();
                List<int> idCouleurs = new List<int>();
                foreach (AlbumZenrotix a in Produits)
                {
                    if (!idCouvertures.Contains(a.CouvertureId)) idCouvertures.Add(a.CouvertureId);
                    if (!idCouleurs.Contains(a.CouleurMatiereId)) idCouleurs.Add(a.CouleurMatiereId);
                }
                Couvertures = new List<Couverture>(_Service.GetCouverturesParListe(_Demandeur, idCouvertures.ToArray(), false));
                CouleursMatieres = new List<CouleurMatiere>(_Service.GetCouleurMatieresParListe(_Demandeur, idCouleurs.ToArray(), false));
                SortedList<int, string> images = new SortedList<int, string>();
                foreach (Couverture c in Couvertures)
                {
                    if (c.Image != null && !images.ContainsKey(c.Image.VignetteId)) images.Add(c.Image.VignetteId, c.Image.MD5);
                }
                foreach (CouleurMatiere c in CouleursMatieres)
                {
                    if (c.Image != null && !images.ContainsKey(c.Image.VignetteId)) images.Add(c.Image.VignetteId, c.Image.MD5);
                }
                AlbumsHelper.ChargerImages();
                AlbumsHelper.MettreAJourImages(_Demandeur, _Service, images);
            }

            /// <summary>
            /// Enregistre la sélection pour les modèles proposés : les modèles cochés absents de la
            /// gamme y sont ajoutés, les modèles décochés en sont retirés s'ils peuvent l'être (un
            /// modèle utilisé par un album du photographe reste dans la gamme).
            /// </summary>
            public bool EnregistrerProduitsSelectionnes(BackgroundWorker bgWorker)
            {
                try
                {
                    int n = 0;
                    foreach (AlbumZenrotix produit in Produits)
                    {
                        bool choisi = ProduitsSelectionnes.Exists(a => a.AlbumZenrotixId == produit.AlbumZenrotixId);
                        bool dansGamme = _Gamme.Exists(a => a.AlbumZenrotixId == produit.AlbumZenrotixId);
                        if (choisi && !dansGamme)
                        {
                            if (!_Service.AddPhotographerAlbumZenrotix(_Demandeur, _PhotId, produit.AlbumZenrotixId))
                            {
                                MessageErreurEnregistrement = "L'ajout du modèle " + produit.NomModeleZenrotix + " à la gamme a échoué !";
                                return false;
                            }
                            _Gamme.Add(produit);
                        }
                        else if (!choisi && dansGamme && _Service.IsDeselectionnableAlbumZenrotix(_Demandeur, _PhotId, produit.AlbumZenrotixId))
                        {
                            if (!_Service.DeletePhotographerAlbumZenrotix(_Demandeur, _PhotId, produit.AlbumZenrotixId))
                            {
                                MessageErreurEnregistrement = "Le retrait du modèle " + produit.NomModeleZenrotix + " de la gamme a échoué !";
                                return false;
                            }
                            _Gamme.RemoveAll(a => a.AlbumZenrotixId == produit.AlbumZenrotixId);
                        }
                        n++;
                        if (bgWorker != null) bgWorker.ReportProgress(n * 100 / Produits.Count);
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    if (LOGGER.IsErrorEnabled) { LOGGER.Error("ERRNO 7403", ex); }
                    MessageErreurEnregistrement = ex.Message;
                    return false;
                }
            }
        }
    }
}
