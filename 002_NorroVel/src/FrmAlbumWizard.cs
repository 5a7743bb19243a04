/*
 * Runs a multi-screen wizard that creates or edits a photographer's album, together with its
 * channel and its quantity-based prices. The form shows one user control at a time in its client
 * area. Next and Previous take the number of the screen being left, and they add the target screen
 * and remove the current one. The nested AlbumWizardData holds the shared state behind all
 * screens. It loads reference data and existing prices from the service when it is constructed,
 * keeps sorted price lists plus queues of prices to save and to delete, and writes everything back
 * in EnregistrerDonneesAlbum in the order channel, album, prices. Closing the form asks for
 * confirmation once step 1 has been shown, unless the process finished or failed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using log4net;

using Zenrotix.TelriTia.ServiceClient.Service;
using static Zenrotix.TelriTia.ServiceClient.Service.Tarif;
using System.ComponentModel;
using Zenrotix.Tools;
using Zenrotix.TelriTia.ServiceClient;

namespace NorroVel
{
    /// <summary>
    /// Hosts the wizard screens. Only the current screen is kept in Controls, while the step
    /// controls stay cached in fields, so going back and forth reuses the same instances.
    /// </summary>
    public class FrmAlbumWizard : Form
    {
        /// <summary>
        /// Shared logger that records exceptions caught in Next and in the save path.
        /// </summary>
        private static readonly ILog LOGGER = LogManager.GetLogger(typeof(FrmAlbumWizard));
        
        /// <summary>
        /// Opening screen for an existing album: a recap control built with true as its third
        /// argument. Next(-1) shows it and Next(0) removes it. CurrentStep does not list it, so it
        /// gives -1 for this control.
        /// </summary>
        private UcAlbumWizardRecap _Step0;
        /// <summary>
        /// Screens 1 to 8. Each is created on its first visit in Next and refreshed on later visits
        /// (step 1 is reloaded instead), so a null field means that screen was never reached.
        /// </summary>
        private UcAlbumWizardStep1 _Step1;
        private UcAlbumWizardStep2 _Step2;
        private UcAlbumWizardStep3 _Step3;
        private UcAlbumWizardStep4 _Step4;
        private UcAlbumWizardStep5 _Step5;
        /// <summary>
        /// Shown only when the album's page count can vary (NombrePagesMini &lt; NombrePagesMaxi).
        /// Otherwise Next and Previous go directly between steps 5 and 7, and this field may stay
        /// null.
        /// </summary>
        private UcAlbumWizardStep6 _Step6;
        private UcAlbumWizardStep7 _Step7;
        private UcAlbumWizardStep8 _Step8;
        /// <summary>
        /// Final recap, built with false as its third argument. While it is displayed and disabled,
        /// FrmAlbumWizard_FormClosing refuses to close the form.
        /// </summary>
        private UcAlbumWizardRecap _Step9;

        /// <summary>
        /// Wizard state shared by all screens and exposed through the AlbumData property.
        /// </summary>
        private AlbumWizardData _AlbumData;

        private NorroVelServiceClient _Service;
        private Demandeur _Demandeur;
        private Translator _Translator;
        /// <summary>
        /// Set by TraiterTermine. Once it is true, closing the form no longer asks for
        /// confirmation.
        /// </summary>
        private bool _ProcessusTermine;
        /// <summary>
        /// Set when Next catches an exception and shows the error screen. It also suppresses the
        /// closing confirmation.
        /// </summary>
        private bool _EchecCreation;

        /// <summary>
        /// Designer component container, released in Dispose.
        /// </summary>
        private IContainer components;

        public AlbumWizardData AlbumData { get { return _AlbumData; } }

        /// <summary>
        /// Numéros d'étape passés à Next et Previous par l'écran récapitulatif : Initial quitte
        /// l'écran d'ouverture vers l'étape 1, Recap revient de l'écran final vers l'étape 8.
        /// </summary>
        public static class Step
        {
            public const int Initial = 0;
            public const int Recap = 9;
        }

        /// <summary>
        /// Builds only the designer layout. The other constructors chain to it and then set the
        /// service, translator and data, which Init and Next need.
        /// </summary>
        public FrmAlbumWizard()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Starts a blank wizard by delegating to the AlbumPhotographe overload with a new album
        /// object. The first screen is then chosen from that object's AlbumPhotographeId.
        /// </summary>
        public FrmAlbumWizard(NorroVelServiceClient service, Demandeur demandeur, Translator translator)
            : this(service, demandeur, translator, new AlbumPhotographe())
        {
        }

        /// <summary>
        /// Reuses a prepared AlbumWizardData when one is given, otherwise builds a new one, which
        /// already queries the service in its constructor. The data must exist before Init, because
        /// Init reads the album id to choose the title.
        /// </summary>
        public FrmAlbumWizard(NorroVelServiceClient service, Demandeur demandeur, Translator translator, AlbumWizardData albumData)
            : this()
        {
            _Service = service;
            _Demandeur = demandeur;
            if (albumData != null)
            {
                _AlbumData = albumData;
            }
            else
            {
                _AlbumData = new AlbumWizardData(service, demandeur);
            }
            _Translator = translator;
            _ProcessusTermine = false;
            _EchecCreation = false;

            _Translator.Translation(this);

            Init();

            // An album that already has an id opens on the recap screen through Next(-1). A new
            // album opens directly on step 1 through Next(0).
            if (_AlbumData.Album.AlbumPhotographeId > 0)
            {
                Next(-1);
            }
            else
            {
                Next(0);
            }
        }

        /// <summary>
        /// Same flow as the AlbumWizardData overload, but it wraps the given album in a new
        /// AlbumWizardData, which also loads the album's saved prices when its id is positive.
        /// </summary>
        public FrmAlbumWizard(NorroVelServiceClient service, Demandeur demandeur, Translator translator, AlbumPhotographe album)
            : this()
        {
            _Service = service;
            _Demandeur = demandeur;
            if (album != null)
            {
                _AlbumData = new AlbumWizardData(service, demandeur, album);
            }
            else
            {
                _AlbumData = new AlbumWizardData(service, demandeur);
            }
            _Translator = translator;
            _ProcessusTermine = false;
            _EchecCreation = false;

            _Translator.Translation(this);

            Init();

            if (_AlbumData.Album.AlbumPhotographeId > 0)
            {
                Next(-1);
            }
            else
            {
                Next(0);
            }
        }

        /// <summary>
        /// Sets the window title and icon from translation keys, chosen by whether the album is
        /// already saved (an id above 0 means modification). The icon key is itself read from the
        /// translations and then resolved by GetDataIcon. This replaces the title and icon set by
        /// InitializeComponent.
        /// </summary>
        public void Init()
        {
            string text = "";
            string iconKey = "";

            if (_AlbumData.Album.AlbumPhotographeId <= 0)
            {
                text = _Translator.GetTranslation("FrmAlbumWizard.Text.Creation");
                iconKey = _Translator.GetTranslation("FrmAlbumWizard.Icon.Creation");
            }
            else
            {
                text = _Translator.GetTranslation("FrmAlbumWizard.Text.Modification");
                iconKey = _Translator.GetTranslation("FrmAlbumWizard.Icon.Modification");
            }

            Text = text;
            Icon = _Translator.GetDataIcon(iconKey);
        }

        /// <summary>
        /// Maps a step control to its 1-based position in _Step1.._Step9 by reference comparison.
        /// For example, _Step3 gives 3 and _Step9 gives 9. Null slots are skipped but still
        /// counted. Any other object, including the opening recap _Step0, gives -1.
        /// </summary>
        public int CurrentStep(object currentStep)
        {
            object[] allSteps = new object[] { _Step1, _Step2, _Step3, _Step4, _Step5, _Step6, _Step7, _Step8, _Step9 };
            int pos = 1;
            foreach (object obj in allSteps)
            {
                if (obj != null && currentStep == obj)
                    return pos;
                pos++;
            }
            return -1;
        }

        /// <summary>
        /// Fixed at 9, which matches the highest position CurrentStep can return.
        /// </summary>
        public int StepCount
        {
            get { return 9; }
        }

        /// <summary>
        /// Goes back one screen. The argument is the number of the screen being left, so case 2
        /// shows step 1 again. The target is added and docked before the current screen is removed,
        /// with layout suspended during the swap. Unlike Next, this method creates nothing: it
        /// relies on the target having been built on the way forward. Numbers outside 2..9 do
        /// nothing.
        /// </summary>
        public void Previous(int currentStep)
        {
            SuspendLayout();
            switch (currentStep)
            {
                case 2:
                    // Step 1 is reloaded when the wizard returns to it, as Next(0) does when it
                    // shows step 1 again.
                    _Step1.Reload();
                    Controls.Add(_Step1);
                    _Step1.Dock = DockStyle.Fill;
                    Controls.Remove(_Step2);
                    break;
                case 3:
                    Controls.Add(_Step2);
                    _Step2.Dock = DockStyle.Fill;
                    Controls.Remove(_Step3);
                    break;
                case 4:
                    Controls.Add(_Step3);
                    _Step3.Dock = DockStyle.Fill;
                    Controls.Remove(_Step4);
                    break;
                case 5:
                    Controls.Add(_Step4);
                    _Step4.Dock = DockStyle.Fill;
                    Controls.Remove(_Step5);
                    break;
                case 6:
                    Controls.Add(_Step5);
                    _Step5.Dock = DockStyle.Fill;
                    Controls.Remove(_Step6);
                    break;
                case 7:
                    // Mirrors Next(5). When the page count is fixed (mini not below maxi), step 6
                    // was skipped, so going back from step 7 lands on step 5.
                    if (_AlbumData.Album.NombrePagesMini < _AlbumData.Album.NombrePagesMaxi)
                    {
                        Controls.Add(_Step6);
                        _Step6.Dock = DockStyle.Fill;
                    }
                    else
                    {
                        Controls.Add(_Step5);
                        _Step5.Dock = DockStyle.Fill;
                    }
                    Controls.Remove(_Step7);
                    break;
                case 8:
                    Controls.Add(_Step7);
                    _Step7.Dock = DockStyle.Fill;
                    Controls.Remove(_Step8);
                    break;
                case 9:
                    Controls.Add(_Step8);
                    _Step8.Dock = DockStyle.Fill;
                    Controls.Remove(_Step9);
                    break;
            }
            ResumeLayout(false);
        }

        /// <summary>
        /// Moves forward from the given step number. -1 shows the opening recap, 0 shows step 1,
        /// and n from 1 to 8 shows screen n+1 and removes screen n. Each target is created on its
        /// first visit and refreshed on later ones. An exception does not propagate: it switches
        /// the wizard to an error screen.
        /// </summary>
        public void Next(int currentStep)
        {
            try
            {
                SuspendLayout();
                switch (currentStep)
                {
                    // Opening recap for an existing album. Nothing is removed, because this is the
                    // first screen added.
                    case -1:
                        if (_Step0 == null)
                        {
                            _Step0 = new UcAlbumWizardRecap(this, _Translator, true);
                        }
                        Controls.Add(_Step0);
                        _Step0.Dock = DockStyle.Fill;
                        break;
                    case 0:
                        if (_Step1 == null)
                        {
                            _Step1 = new UcAlbumWizardStep1(this, _Translator);
                        }
                        else
                        {
                            _Step1.Reload();
                        }
                        Controls.Add(_Step1);
                        _Step1.Dock = DockStyle.Fill;
                        // Step 1 can follow the opening recap or be the first screen for a new
                        // album, so the recap is removed only when it is present.
                        if (_Step0 != null && Controls.Contains(_Step0))
                        {
                            Controls.Remove(_Step0);
                        }
                        break;
                    case 1:
                        // Computed before step 2 is built or refreshed, so that screen sees the
                        // current NbCadresMaxiParPage. If the computation fails, the value falls
                        // back to 7 and the wizard continues.
                        _AlbumData.DeterminerNombreCadresMaximum();
                        if (_Step2 == null)
                        {
                            _Step2 = new UcAlbumWizardStep2(this, _Translator);
                        }
                        else
                        {
                            _Step2.RefreshScreen();
                        }
                        Controls.Add(_Step2);
                        _Step2.Dock = DockStyle.Fill;
                        Controls.Remove(_Step1);
                        break;
                    case 2:
                        if (_Step3 == null)
                        {
                            _Step3 = new UcAlbumWizardStep3(this, _Translator);
                        }
                        else
                        {
                            _Step3.RefreshScreen();
                        }
                        Controls.Add(_Step3);
                        _Step3.Dock = DockStyle.Fill;
                        Controls.Remove(_Step2);
                        break;
                    case 3:
                        if (_Step4 == null)
                        {
                            _Step4 = new UcAlbumWizardStep4(this, _Translator);
                        }
                        else
                        {
                            _Step4.RefreshScreen();
                        }
                        Controls.Add(_Step4);
                        _Step4.Dock = DockStyle.Fill;
                        Controls.Remove(_Step3);
                        break;
                    case 4:
                        if (_Step5 == null)
                        {
                            _Step5 = new UcAlbumWizardStep5(this, _Translator);
                        }
                        else
                        {
                            _Step5.RefreshScreen();
                        }
                        Controls.Add(_Step5);
                        _Step5.Dock = DockStyle.Fill;
                        Controls.Remove(_Step4);
                        break;
                    case 5:
                        // Step 6 is offered only when the album allows a range of page counts. For
                        // example, mini 20 and maxi 20 go straight to step 7, while mini 20 and
                        // maxi 60 show step 6.
                        if (_AlbumData.Album.NombrePagesMini < _AlbumData.Album.NombrePagesMaxi)
                        {
                            if (_Step6 == null)
                            {
                                _Step6 = new UcAlbumWizardStep6(this, _Translator);
                            }
                            else
                            {
                                _Step6.RefreshScreen();
                            }
                            Controls.Add(_Step6);
                            _Step6.Dock = DockStyle.Fill;
                        }
                        else
                        {
                            // The background range depends on the selected source product and page
                            // size. It is reloaded each time step 7 is entered, whether from step
                            // 5 or from step 6, and its bool result is ignored.
                            _AlbumData.ChargerGammeFonds();
                            if (_Step7 == null)
                            {
                                _Step7 = new UcAlbumWizardStep7(this, _Translator);
                            }
                            else
                            {
                                _Step7.RefreshScreen();
                            }
                            Controls.Add(_Step7);
                            _Step7.Dock = DockStyle.Fill;
                        }
                        Controls.Remove(_Step5);
                        break;
                    case 6:
                        _AlbumData.ChargerGammeFonds();
                        if (_Step7 == null)
                        {
                            _Step7 = new UcAlbumWizardStep7(this, _Translator);
                        }
                        else
                        {
                            _Step7.RefreshScreen();
                        }
                        Controls.Add(_Step7);
                        _Step7.Dock = DockStyle.Fill;
                        Controls.Remove(_Step6);
                        break;
                    case 7:
                        if (_Step8 == null)
                        {
                            _Step8 = new UcAlbumWizardStep8(this, _Translator);
                        }
                        else
                        {
                            _Step8.RefreshScreen();
                        }
                        Controls.Add(_Step8);
                        _Step8.Dock = DockStyle.Fill;
                        Controls.Remove(_Step7);
                        break;
                    case 8:
                        // Final recap, built with false as its third argument, unlike the opening
                        // one.
                        if (_Step9 == null)
                        {
                            _Step9 = new UcAlbumWizardRecap(this, _Translator, false);
                        }
                        else
                        {
                            _Step9.RefreshScreen();
                        }
                        Controls.Add(_Step9);
                        _Step9.Dock = DockStyle.Fill;
                        Controls.Remove(_Step8);
                        break;
                }
                ResumeLayout(false);
            }
            catch (Exception ex)
            {
                // Records the failure so that FrmAlbumWizard_FormClosing lets the user close
                // without the abandon question.
                _EchecCreation = true;
                if (LOGGER.IsErrorEnabled)
                {
                    LOGGER.Error("ERRNO XXXX", ex);
                }
                // Every screen is dropped and replaced by a single error screen. Its message is
                // the creation or modification text (chosen by album id), followed by the
                // exception message. The cached step fields keep their controls.
                Controls.Clear();
                UcAlbumWizardError errorScreen = new UcAlbumWizardError(this, _Translator);
                if (_AlbumData.Album.AlbumPhotographeId <= 0)
                {
                    errorScreen.ErrorMessage = _Translator.GetTranslation("FrmAlbumWizard.Message.EchecCreation") + Environment.NewLine + ex.Message;
                }
                else
                {
                    errorScreen.ErrorMessage = _Translator.GetTranslation("FrmAlbumWizard.Message.EchecModification") + Environment.NewLine + ex.Message;
                }
                Controls.Add(errorScreen);
                errorScreen.Dock = DockStyle.Fill;
                // Balances the SuspendLayout from the try block, whose own ResumeLayout was
                // skipped by the exception.
                ResumeLayout(false);
            }
        }

        /// <summary>
        /// Called when the process completes. The flag turns off the closing question, and setting
        /// DialogResult closes the form when it was shown with ShowDialog.
        /// </summary>
        public void TraiterTermine()
        {
            _ProcessusTermine = true;
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Plain close. FrmAlbumWizard_FormClosing still applies its checks, so the close can be
        /// cancelled.
        /// </summary>
        public void End()
        {
            Close();
        }

        /// <summary>
        /// Decides whether a close may proceed, checking in order. A disabled final recap blocks
        /// the close. Next, an unfinished, non-failed wizard that has reached step 1 asks a Yes/No
        /// question. Only a close that is not cancelled then unloads step 1 or step 7 if either is
        /// displayed.
        /// </summary>
        private void FrmAlbumWizard_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Returns at once, so no question is shown and no screen is unloaded while the close
            // is refused.
            if (_Step9 != null && Controls.Contains(_Step9) && !_Step9.Enabled)
            {
                //Si un enregistrement a lieu alors la fenêtre reste ouverte
                e.Cancel = true;
                return;
            }

            // No question is asked when step 1 was never created (for example, an existing album
            // closed from the opening recap), after TraiterTermine, or after Next has failed.
            if (_Step1 != null && !_ProcessusTermine && !_EchecCreation)
            {
                string titre = "";
                string question = "";

                if (_AlbumData.Album.AlbumPhotographeId <= 0)
                {
                    titre = _Translator.GetTranslation("FrmAlbumWizard.Message.TitreQuestionCreation");
                    question = _Translator.GetTranslation("FrmAlbumWizard.Message.InfoQuestionCreation");
                }
                else
                {
                    titre = _Translator.GetTranslation("FrmAlbumWizard.Message.TitreQuestionModification");
                    question = _Translator.GetTranslation("FrmAlbumWizard.Message.InfoQuestionModification");
                }
                if (System.Windows.Forms.MessageBox.Show(question,
                    titre,
                    System.Windows.Forms.MessageBoxButtons.YesNo,
                    System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                {
                    e.Cancel = true;
                }
                else
                {
                    // Yes confirms abandoning, and Cancel becomes the result returned to the
                    // caller.
                    DialogResult = DialogResult.Cancel;
                }
            }

            if (e.Cancel == false)
            {
                // Only the screen currently displayed is unloaded. Exceptions here are swallowed
                // so they cannot stop the form from closing.
                try
                {
                    if (_Step1 != null && Controls.Contains(_Step1))
                    {
                        _Step1.Unload();
                    }

                    if (_Step7 != null && Controls.Contains(_Step7))
                    {
                        _Step7.Unload();
                    } 
                }
                catch { }

                this.WindowState = FormWindowState.Normal;
            }
            
        }

        private void FrmAlbumWizard_FormClosed(object sender, FormClosedEventArgs e)
        {

        }

        /// <summary>
        /// Releases the designer components, then the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The title and icon set here are replaced by Init, which runs after this
        /// in the data constructors.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmAlbumWizard));
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightSteelBlue;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.Name = "FrmAlbumWizard";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "#Assistant création d'un tirage";
            this.FormClosed += new FormClosedEventHandler(this.FrmAlbumWizard_FormClosed);
            this.FormClosing += new FormClosingEventHandler(this.FrmAlbumWizard_FormClosing);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Holds everything the wizard edits: reference lists loaded from the service, the album
        /// and its channels, and the quantity-based prices. Shop and card prices live in sorted
        /// lists, split into normal and extra-page prices. _TarifsAEnregistrer and
        /// _TarifsASupprimer collect the changes that GestionEnregistrementTarifs later sends to
        /// the service.
        /// </summary>
        public class AlbumWizardData
        {
            public List<Channel> Channels { get { return _Channels; } }
            /// <summary>
            /// Exposes the source products loaded in Init.
            /// </summary>
            public List<AlbumZenrotix> ProduitsSelectionnes { get { return _AlbumsSources; } }
            public List<Couverture> Couvertures { get { return _Couvertures; } }
            public List<CouleurMatiere> CouleursMatieres { get { return _CouleursMatieres; } }
            public List<Reliure> Reliures { get { return _Reliures; } }
            public List<GammeFond> GammeFonds { get { return _GammeFonds; } }

            // Produit source sélectionné
            public AlbumZenrotix ProduitSource { get { return _AlbumSource; } set { _AlbumSource = value; } }
            /// <summary>
            /// Set by DeterminerNombreCadresMaximum from the service, or to 7 when that call fails.
            /// </summary>
            public int NbCadresMaxiParPage { get { return _NbCadresParPageMaxis; } set { _NbCadresParPageMaxis = value; } }
            public AlbumPhotographe Album { get { return _Album; } }
            public Channel Channel { get { return _Channel; } set { _Channel = value; } }
            /// <summary>
            /// Null when no loaded channel has the album's ChannelCouvertureImprimee number. Unlike
            /// Channel, no placeholder is created for it.
            /// </summary>
            public Channel ChannelCouvertureImprimee { get { return _ChannelCouvertureImprimee; } set { _ChannelCouvertureImprimee = value; } }

            //Tarifs
            public Int32 Packs { get { return _Packs; } set { _Packs = value; } }
            /// <summary>
            /// Like Packs, an integer pack price where -1 means none. GestionEnregistrementTarifs
            /// then skips creating the pack price or deletes an existing one.
            /// </summary>
            public Int32 PacksPageSupplementaire { get { return _PacksPageSuppl; } set { _PacksPageSuppl = value; } }
            /// <summary>
            /// Pack price records behind Packs and PacksPageSupplementaire. Their PrixId tells
            /// GestionEnregistrementTarifs whether to add, modify or delete.
            /// </summary>
            public PrixAlbum TarifsPacks { get { return _TarifPack; } }
            public PrixAlbum TarifsPacksPageSupplementaire { get { return _TarifPackPageSuppl; } }
            public List<PrixAlbum> TarifsMagasin { get { return _TarifsMagasin; } }
            public List<PrixAlbum> TarifsMagasinPageSupplementaire { get { return _TarifsMagasinPageSuppl; } }
            public List<PrixAlbum> TarifsCB { get { return _TarifsCB; } }
            public List<PrixAlbum> TarifsCBPageSupplementaire { get { return _TarifsCBPageSuppl; } }
            private bool _EstTarificationPacksSupprimable = true;
            /// <summary>
            /// For an album not yet saved (id &lt;= 0), the getter reports true whatever the field
            /// holds. For a saved album, Init sets the field to false when pack prices exist,
            /// unless the service lists the pack type as deletable.
            /// </summary>
            public bool EstTarificationPacksSupprimable 
            { 
                get 
                {
                    return (_EstTarificationPacksSupprimable || (_Album.AlbumPhotographeId <= 0)); 
                }
                set
                {
                    _EstTarificationPacksSupprimable = value;
                }
            }

            private bool _EstTarificationMagasinSupprimable = true;
            /// <summary>
            /// Same rule as EstTarificationPacksSupprimable, applied to shop prices.
            /// </summary>
            public bool EstTarificationMagasinSupprimable 
            {
                get
                {
                    return (_EstTarificationMagasinSupprimable || (_Album.AlbumPhotographeId <= 0)); 
                }
                set
                {
                    _EstTarificationMagasinSupprimable = value;
                }
            }

            private bool _EstTarificationCBSupprimable = true;
            /// <summary>
            /// Same rule as EstTarificationPacksSupprimable, applied to card prices.
            /// </summary>
            public bool EstTarificationCBSupprimable
            {
                get
                {
                    return (_EstTarificationCBSupprimable || (_Album.AlbumPhotographeId <= 0));
                }
                set
                {
                    _EstTarificationCBSupprimable = value;
                }
            }

            public bool EstPaiementEnLigneDisponible { get { return _EstPaiementEnLigneDisponible; } }

            /// <summary>
            /// Reads and writes straight through to the album object, so the value is sent with the
            /// album by GestionEnregistrementAlbum.
            /// </summary>
            public bool FdpcIgnore { 
                get 
                { 
                    return _Album.FdpcIgnore; 
                } 
                set 
                { 
                    _Album.FdpcIgnore = value; 
                } 
            }

            public double NombreFeuillesParCm { get { return _NbFeuillesParCm; } }

            /// <summary>
            /// Set by the save methods to a French user message on each failure. It is not cleared
            /// on success, so it only means something after a false return.
            /// </summary>
            private string _MessageErreurEnregistrement = "";
            public string MessageErreurEnregistrement { get { return _MessageErreurEnregistrement; } set { _MessageErreurEnregistrement = value; } }


            /// <summary>
            /// Data for a new album: delegates with a new AlbumPhotographe.
            /// </summary>
            public AlbumWizardData(NorroVelServiceClient service, Demandeur demandeur)
                : this(service, demandeur, new AlbumPhotographe())
            {
            }

            /// <summary>
            /// Construction runs Init immediately, which makes several service calls. Any exception
            /// from them propagates to the caller.
            /// </summary>
            public AlbumWizardData(NorroVelServiceClient service, Demandeur demandeur, AlbumPhotographe album)
            {
                _Service = service;
                _Demandeur = demandeur;
                _Album = album;

                Init();
            }

            /// <summary>
            /// Turns the loaded data into an unsaved copy. The album id and each price's AlbumId
            /// and PrixId become -1, so the next EnregistrerDonneesAlbum adds the album and prices
            /// as new records instead of modifying them. Each shop or card price goes through
            /// ModifierTarifMagasin or ModifierTarifCB, which puts it into _TarifsAEnregistrer. The
            /// pack prices are recreated by GestionEnregistrementTarifs because their PrixId is now
            /// -1.
            /// </summary>
            public void RAZIdAlbumEtTarifs()
            {
                _Album.AlbumPhotographeId = -1;
                if (_TarifPack != null)
                {
                    _TarifPack.AlbumId = -1;
                    _TarifPack.PrixId = -1;
                }
                if (_TarifPackPageSuppl != null)
                {
                    _TarifPackPageSuppl.AlbumId = -1;
                    _TarifPackPageSuppl.PrixId = -1;
                }
                // An index loop is used because each Modifier call removes the price and adds it
                // back into the same list. A foreach over that list would throw once the list
                // changed.
                for (int i = 0; i < _TarifsMagasin.Count; i++)
                {
                    PrixAlbum p = _TarifsMagasin[i];
                    p.AlbumId = -1;
                    p.PrixId = -1;
                    ModifierTarifMagasin(p);
                }
                for (int i = 0; i < _TarifsMagasinPageSuppl.Count; i++)
                {
                    PrixAlbum p = _TarifsMagasinPageSuppl[i];
                    p.AlbumId = -1;
                    p.PrixId = -1;
                    ModifierTarifMagasin(p);
                }
                for (int i = 0; i < _TarifsCB.Count; i++)
                {
                    PrixAlbum p = _TarifsCB[i];
                    p.AlbumId = -1;
                    p.PrixId = -1;
                    ModifierTarifCB(p);
                }
                for (int i = 0; i < _TarifsCBPageSuppl.Count; i++)
                {
                    PrixAlbum p = _TarifsCBPageSuppl[i];
                    p.AlbumId = -1;
                    p.PrixId = -1;
                    ModifierTarifCB(p);
                }
            }

            #region Private Methods

            /// <summary>
            /// Loads the reference data for the photographer named by the LOGIN setting. That means
            /// their source products, then only the covers, colours and bindings those products
            /// use, then the thumbnails of all of these. For a saved album it also loads and sorts
            /// the prices and works out which price types may be deleted. Finally it resolves the
            /// album's channel numbers against the photographer's channels.
            /// </summary>
            private void Init()
            {
                Photographe photographer = _Service.GetPhotographer(_Demandeur, Properties.Settings.Default.LOGIN);
                _AlbumsSources = new List<AlbumZenrotix>(_Service.GetPhotographerAlbumsZenrotix(_Demandeur, photographer.Id));
                //Charger les images des albums
                List<int> couverturesId = new List<int>();
                List<int> couleurMatieresId = new List<int>();
                List<int> reliureId = new List<int>();
                // Distinct ids are collected with List.Contains, so each cover, colour or binding
                // is requested once, even when several products share it.
                foreach (AlbumZenrotix a in _AlbumsSources)
                {
                    if (!couverturesId.Contains(a.CouvertureId))
                    {
                        couverturesId.Add(a.CouvertureId);
                    }
                    if (!couleurMatieresId.Contains(a.CouleurMatiereId))
                    {
                        couleurMatieresId.Add(a.CouleurMatiereId);
                    }
                    if (!reliureId.Contains(a.ReliureId))
                    {
                        reliureId.Add(a.ReliureId);
                    }
                }
                _Couvertures = new List<Couverture>(_Service.GetCouverturesParListe(_Demandeur, couverturesId.ToArray(), false));
                _CouleursMatieres = new List<CouleurMatiere>(_Service.GetCouleurMatieresParListe(_Demandeur, couleurMatieresId.ToArray(), false));
                _Reliures = new List<Reliure>(_Service.GetReliuresParListe(_Demandeur, reliureId.ToArray(), false));

                List<Vignette> vignettes = new List<Vignette>();
                // Each cover contributes two thumbnails (Image and ImageHD), and each colour and
                // binding one. Duplicate ids are removed just below.
                foreach (Couverture c in _Couvertures)
                {
                    vignettes.Add(c.Image);
                    vignettes.Add(c.ImageHD);
                }
                foreach (CouleurMatiere cm in _CouleursMatieres)
                {
                    vignettes.Add(cm.Image);
                }
                foreach (Reliure r in _Reliures)
                {
                    vignettes.Add(r.Image);
                }
                List<int> imagesAMettreAJour = new List<int>();
                foreach (Vignette v in vignettes)
                {
                    if (!imagesAMettreAJour.Contains(v.VignetteId))
                    {
                        imagesAMettreAJour.Add(v.VignetteId);
                    }
                }
                SortedList<int, string> imagesMD5 = new SortedList<int, string>();
                // The MD5 call is skipped when there are no thumbnails. AlbumsHelper then still
                // runs, with an empty map.
                if (imagesAMettreAJour.Count > 0)
                {
                    imagesMD5 = new SortedList<int, string>(_Service.GetVignettesMD5(_Demandeur, imagesAMettreAJour.ToArray()));
                }
                AlbumsHelper.ChargerImages();
                AlbumsHelper.MettreAJourImages(_Demandeur, _Service, imagesMD5);

                //Récupérer les channels connus pour le photographe
                _Channels = new List<Channel>(_Service.GetChannels(_Demandeur, photographer.Id));
                // A new album is attached to the current photographer. An existing PhotographeId
                // is kept.
                if (_Album.PhotographeId <= 0)
                {
                    _Album.PhotographeId = photographer.Id;
                }

                // Defaults set before any saved prices are read: empty lists, empty pack records,
                // and -1 pack values, meaning no pack price.
                _TarifsMagasin = new List<PrixAlbum>();
                _TarifsMagasinPageSuppl = new List<PrixAlbum>();
                _TarifsCB = new List<PrixAlbum>();
                _TarifsCBPageSuppl = new List<PrixAlbum>();
                _TarifPack = new PrixAlbum();
                _TarifPackPageSuppl = new PrixAlbum();
                _Packs = -1;
                _PacksPageSuppl = -1;
                _TarifsAEnregistrer = new List<PrixAlbum>();
                _TarifsASupprimer = new List<PrixAlbum>();
                _NbFeuillesParCm = photographer.NombreFeuillesParCm;

                _EstPaiementEnLigneDisponible = photographer.OptionPaiementEnLigneDisponible;

                // Saved prices are distributed into the six holders by TypeDeTarif and
                // EstTarifPageSupplementaire. A pack price's cost is cast to Int32 for Packs or
                // PacksPageSupplementaire.
                if (_Album.AlbumPhotographeId > 0)
                {
                    PrixAlbum[] tarifs = _Service.GetAlbumTarifs(_Demandeur, _Album.AlbumPhotographeId);
                    foreach (PrixAlbum t in tarifs)
                    {
                        #region REMPLISSAGE DES TARIFS
                        if (t.TypeDeTarif == TypeTarif.AlbumMagasin)
                        {
                            if (!t.EstTarifPageSupplementaire)
                            {
                                _TarifsMagasin.Add(t);
                            }
                            else
                            {
                                _TarifsMagasinPageSuppl.Add(t);
                            }
                        }
                        if (t.TypeDeTarif == TypeTarif.AlbumCarteDeCredit)
                        {
                            if (!t.EstTarifPageSupplementaire)
                            {
                                _TarifsCB.Add(t);
                            }
                            else
                            {
                                _TarifsCBPageSuppl.Add(t);
                            }
                        }
                        if (t.TypeDeTarif == TypeTarif.AlbumPack)
                        {
                            if (!t.EstTarifPageSupplementaire)
                            {
                                _TarifPack = t;
                                _Packs = (Int32)t.Cout;
                            }
                            else
                            {
                                _TarifPackPageSuppl = t;
                                _PacksPageSuppl = (Int32)t.Cout;
                            }
                        }
                        #endregion
                    }
                    TrierTarificationMagasin();
                    TrierTarificationCB();
                    //Vérification des suppressions de tarifs
                    if (_TarifPack.PrixId > 0)
                    {
                        // A type becomes non-deletable once this album has a saved price of that
                        // type (for packs, a PrixId above 0). The loop over the service's list
                        // below then re-enables each type it reports, so the service's answer
                        // takes precedence.
                        _EstTarificationPacksSupprimable = false;
                    }
                    if (_TarifsMagasin.Count > 0)
                    {
                        _EstTarificationMagasinSupprimable = false;
                    }
                    if (_TarifsCB.Count > 0)
                    {
                        _EstTarificationCBSupprimable = false;
                    }

                    TypeTarif[] typesDeTarifsSupprimables = _Service.GetDeletableTypeTarifAlbums(_Demandeur, _Album.AlbumPhotographeId);
                    foreach (TypeTarif t in typesDeTarifsSupprimables)
                    {
                        if (t == TypeTarif.AlbumPack)
                        {
                            _EstTarificationPacksSupprimable = true;
                        }
                        if (t == TypeTarif.AlbumMagasin)
                        {
                            _EstTarificationMagasinSupprimable = true;
                        }
                        if (t == TypeTarif.AlbumCarteDeCredit)
                        {
                            _EstTarificationCBSupprimable = true;
                        }
                    }
                }
                // The first channel whose Numero matches is used. The same search is done for the
                // printed-cover channel.
                foreach (Channel c in _Channels)
                {
                    if (c.Numero == _Album.Channel)
                    {
                        _Channel = c;
                        break;
                    }
                }
                foreach (Channel c in _Channels)
                {
                    if (c.Numero == _Album.ChannelCouvertureImprimee)
                    {
                        _ChannelCouvertureImprimee = c;
                        break;
                    }
                }
                // No known channel matched, so a new unsaved channel (Id -1) is built with the
                // album's number and fixed default rates. EnregistrerDonneesAlbum adds it to the
                // service before saving the album.
                if (_Channel == null)
                {
                    _Channel = new Channel();
                    _Channel.Id = -1;
                    _Channel.PhotographeId = photographer.Id;
                    _Channel.Numero = _Album.Channel;
                    _Channel.TauxReduction = 120.0;
                    _Channel.TauxCompression = 70.0;
                }
            }

            /// <summary>
            /// Asks the service for the maximum number of frames per page for the page size of the
            /// selected source product. It needs ProduitSource to be set. Any failure, including a
            /// null source, sets the value to 7 and returns false instead of throwing.
            /// </summary>
            public bool DeterminerNombreCadresMaximum()
            {
                try
                {
                    int nbCadres;
                    nbCadres = _Service.GetNombreCadresMaximumParFormat(_Demandeur, _AlbumSource.LargeurPage, _AlbumSource.HauteurPage);

                    NbCadresMaxiParPage = nbCadres;
                }
                catch
                {
                    NbCadresMaxiParPage = 7;
                    return false;
                }
                return true;
            }

            /// <summary>
            /// Loads the backgrounds for the source product's background family and the album's
            /// page size, then passes their thumbnail MD5s to AlbumsHelper. GammeFonds is replaced
            /// only after the service call succeeds. Any exception returns false, and the earlier
            /// list stays in place if the fetch itself failed.
            /// </summary>
            public bool ChargerGammeFonds()
            {
                try
                {
                    //Charger la liste des fonds sélectionnables pour cet album
                    List<GammeFond> newGammeFonds = new List<GammeFond>(_Service.GetGammeFondsParFamille(_Demandeur, _AlbumSource.FamilleFondId, ((AlbumZenrotix)_Album).LargeurPage, ((AlbumZenrotix)_Album).HauteurPage, false));
                    _GammeFonds = newGammeFonds;
                    SortedList<int, string> imagesMD5 = new SortedList<int, string>();
                    foreach (GammeFond gf in newGammeFonds)
                    {
                        // Only the first MD5 for each thumbnail id is kept, because SortedList.Add
                        // throws on a duplicate key.
                        if (!imagesMD5.ContainsKey(gf.Image.VignetteId))
                        {
                            imagesMD5.Add(gf.Image.VignetteId, gf.Image.MD5);
                        }
                    }
                    AlbumsHelper.MettreAJourImages(_Demandeur, _Service, imagesMD5);
                }
                catch
                {
                    return false;
                }
                return true;
            }

            /// <summary>
            /// Inserts a price into one of the range lists and reshapes existing ranges so they do
            /// not overlap the new one. Ranges are inclusive quantities within 1 to 9999. A price
            /// with a negative cost, a minimum below 1 or a maximum above 9999 is silently ignored.
            /// Changes go into the shared save and delete queues, and the list is re-sorted by
            /// minimum quantity at the end.
            /// </summary>
            private void GererAjoutTarif(List<PrixAlbum> listeTarifs, List<PrixAlbum> listeTarifsAEnregistrer, List<PrixAlbum> listeTarifsASupprimer, PrixAlbum tarifAAjouter)
            {
                //On s'assure qu'on ne met pas n'importe quoi en tarification - donc on sort de la méthode
                if ((tarifAAjouter.Cout < 0) || (tarifAAjouter.QuantiteMinimale < 1) || (tarifAAjouter.QuantiteMaximale > 9999 ))
                {
                    return;
                }
                //On met déjà le tarif dans la liste de ceux à enregistrer
                if (!listeTarifsAEnregistrer.Contains(tarifAAjouter))
                {
                    listeTarifsAEnregistrer.Add(tarifAAjouter);
                }
                // Example with existing [1-10] and [11-9999] and new [5-20]. [1-10] overlaps from
                // the left and becomes [1-4]. [11-9999] starts inside the new range and extends
                // beyond it, so it becomes [21-9999]. The list ends as [1-4], [5-20], [21-9999].
                foreach (PrixAlbum t in listeTarifs)
                {
                    //Cas où le nouveau tarif remplace l'ancien (pré existant).
                    if ((t.QuantiteMinimale >= tarifAAjouter.QuantiteMinimale) && (t.QuantiteMaximale <= tarifAAjouter.QuantiteMaximale))
                    {
                        // An existing range entirely inside the new one, equal ranges included, is
                        // dropped. It leaves the save queue and goes into the delete queue, where
                        // GestionSuppressionTarifs ignores it if it was never saved (PrixId <= 0).
                        if (listeTarifsAEnregistrer.Contains(t))
                        {
                            listeTarifsAEnregistrer.Remove(t);
                        }
                        listeTarifsASupprimer.Add(t);
                    }
                    else if ((t.QuantiteMinimale <= tarifAAjouter.QuantiteMaximale) && (t.QuantiteMaximale >= tarifAAjouter.QuantiteMinimale))
                    {
                        //Les plages se chevauchent, il va falloir gérer
                        if (!listeTarifsAEnregistrer.Contains(t))
                        {
                            listeTarifsAEnregistrer.Add(t);
                        }

                        // Partial overlaps are trimmed at the edges of the new range. An existing
                        // range that extends past the new one on both sides is split. For example,
                        // [1-9999] with a new [10-20] keeps [1-9] and gains a new record [21-9999]
                        // with the same type and cost.
                        if ((t.QuantiteMinimale < tarifAAjouter.QuantiteMinimale) && (t.QuantiteMaximale <= tarifAAjouter.QuantiteMaximale))
                        {
                            t.QuantiteMaximale = tarifAAjouter.QuantiteMinimale - 1;
                        }
                        else if ((t.QuantiteMinimale >= tarifAAjouter.QuantiteMinimale) && (t.QuantiteMaximale > tarifAAjouter.QuantiteMaximale))
                        {
                            t.QuantiteMinimale = tarifAAjouter.QuantiteMaximale + 1;
                        }
                        else if ((t.QuantiteMinimale < tarifAAjouter.QuantiteMinimale) && (t.QuantiteMaximale > tarifAAjouter.QuantiteMaximale))
                        {
                            PrixAlbum temp = new PrixAlbum();
                            temp.TypeDeTarif = t.TypeDeTarif;
                            temp.QuantiteMinimale = tarifAAjouter.QuantiteMaximale + 1;
                            temp.QuantiteMaximale = t.QuantiteMaximale;
                            temp.Cout = t.Cout;

                            // The upper part is a new record with no PrixId set. It goes only into
                            // the save queue and can reach the list only through the copy-back
                            // loop below, which filters on type and extra-page flag.
                            listeTarifsAEnregistrer.Add(temp);

                            t.QuantiteMaximale = tarifAAjouter.QuantiteMinimale - 1;
                        }
                    }
                }

                //Listage de ce qu'il reste à ajouter à la liste temporaire
                foreach (PrixAlbum t in listeTarifsAEnregistrer)
                {
                    // The save queue is shared by all four lists, so only entries with the same
                    // type and extra-page flag as the new price are copied into this list.
                    if ((t.EstTarifPageSupplementaire == tarifAAjouter.EstTarifPageSupplementaire) && (t.TypeDeTarif == tarifAAjouter.TypeDeTarif) && (!listeTarifs.Contains(t)))
                    {
                        listeTarifs.Add(t);
                    }
                }
                // Prices queued for deletion are taken out of this list, including the covered
                // ranges dropped just above.
                foreach (PrixAlbum t in listeTarifsASupprimer)
                {
                    if (listeTarifs.Contains(t))
                    {
                        listeTarifs.Remove(t);
                    }
                }
                // Re-sorts by minimum quantity so that EstTarificationCorrecte can check for gaps
                // and overlaps in list order.
                listeTarifs.Sort(delegate(PrixAlbum t1, PrixAlbum t2)
                {
                    return t1.QuantiteMinimale.CompareTo(t2.QuantiteMinimale);
                });
            }

	        /// <summary>
	        /// Orders prices by ascending QuantiteMinimale, for the Trier methods.
	        /// </summary>
	        int tarifComparer(PrixAlbum t1, PrixAlbum t2){
                return t1.QuantiteMinimale.CompareTo(t2.QuantiteMinimale);
	        }

            /// <summary>
            /// Sorts both card lists and the shared save queue by minimum quantity. Null lists are
            /// skipped.
            /// </summary>
            public void TrierTarificationCB()
            {
                Comparison<PrixAlbum> comp = new Comparison<PrixAlbum>(tarifComparer);
                if (_TarifsCB != null)
                {
                    _TarifsCB.Sort(comp);
                }
                if (_TarifsCBPageSuppl != null)
                {
                    _TarifsCBPageSuppl.Sort(comp);
                }
                if (_TarifsAEnregistrer != null)
                {
                    _TarifsAEnregistrer.Sort(comp);
                }
            }

            /// <summary>
            /// Same as TrierTarificationCB, applied to the shop lists.
            /// </summary>
            public void TrierTarificationMagasin()
            {
                Comparison<PrixAlbum> comp = new Comparison<PrixAlbum>(tarifComparer);
                if (_TarifsMagasin != null)
                {
                    _TarifsMagasin.Sort(comp);
                }
                if (_TarifsMagasinPageSuppl != null)
                {
                    _TarifsMagasinPageSuppl.Sort(comp);
                }
                if (_TarifsAEnregistrer != null)
                {
                    _TarifsAEnregistrer.Sort(comp);
                }
            }

            /// <summary>
            /// Sends a shop price to the normal or the extra-page list according to its flag. The
            /// price must not already be in that list; see ModifierTarifMagasin.
            /// </summary>
            public void AjouterTarifMagasin(PrixAlbum t)
            {
                if (!t.EstTarifPageSupplementaire)
                {
                    GererAjoutTarif(_TarifsMagasin, _TarifsAEnregistrer, _TarifsASupprimer, t);
                }
                else
                {
                    GererAjoutTarif(_TarifsMagasinPageSuppl, _TarifsAEnregistrer, _TarifsASupprimer, t);
                }
            }

            public void AjouterTarifCB(PrixAlbum t)
            {
                if (!t.EstTarifPageSupplementaire)
                {
                    GererAjoutTarif(_TarifsCB, _TarifsAEnregistrer, _TarifsASupprimer, t);
                }
                else
                {
                    GererAjoutTarif(_TarifsCBPageSuppl, _TarifsAEnregistrer, _TarifsASupprimer, t);
                }
            }

            /// <summary>
            /// The price must be removed first: a price still in the list would match its own range
            /// in GererAjoutTarif as a covered range and be queued for deletion. Adding it back
            /// then reapplies the overlap rules with the edited quantities.
            /// </summary>
            public void ModifierTarifMagasin(PrixAlbum t)
            {
                if (!t.EstTarifPageSupplementaire)
                {
                    _TarifsMagasin.Remove(t);
                }
                else
                {
                    _TarifsMagasinPageSuppl.Remove(t);
                }
                AjouterTarifMagasin(t);
            }

            /// <summary>
            /// Same remove-then-add rule as ModifierTarifMagasin, applied to card prices.
            /// </summary>
            public void ModifierTarifCB(PrixAlbum t)
            {
                if (!t.EstTarifPageSupplementaire)
                {
                    _TarifsCB.Remove(t);
                }
                else
                {
                    _TarifsCBPageSuppl.Remove(t);
                }
                AjouterTarifCB(t);
            }

            /// <summary>
            /// Takes the price out of its list and out of the save queue. Only a saved price
            /// (PrixId &gt; 0) is queued for deletion. The neighbouring ranges are not extended, so
            /// a gap left behind makes EstTarificationMagasinCorrecte return false until something
            /// covers it.
            /// </summary>
            public void SupprimerTarifMagasin(PrixAlbum t)
            {
                if (!t.EstTarifPageSupplementaire)
                {
                    _TarifsMagasin.Remove(t);
                }
                else
                {
                    _TarifsMagasinPageSuppl.Remove(t);
                }
                if (_TarifsAEnregistrer.Contains(t))
                {
                    _TarifsAEnregistrer.Remove(t);
                }
                if (t.PrixId > 0)
                {
                    _TarifsASupprimer.Add(t);
                }
            }

            /// <summary>
            /// Same as SupprimerTarifMagasin, applied to card prices.
            /// </summary>
            public void SupprimerTarifCB(PrixAlbum t)
            {
                if (!t.EstTarifPageSupplementaire)
                {
                    _TarifsCB.Remove(t);
                }
                else
                {
                    _TarifsCBPageSuppl.Remove(t);
                }
                if (_TarifsAEnregistrer.Contains(t))
                {
                    _TarifsAEnregistrer.Remove(t);
                }
                if (t.PrixId > 0)
                {
                    _TarifsASupprimer.Add(t);
                }
            }

            public bool EstTarificationMagasinCorrecte()
            {
                return EstTarificationCorrecte(_TarifsMagasin);
            }

            /// <summary>
            /// Extra-page pricing must be a single range; see EstTarificationCorrecte.
            /// </summary>
            public bool EstTarificationMagasinPageSupplementaireCorrecte()
            {
                return EstTarificationCorrecte(_TarifsMagasinPageSuppl, true);
            }

            public bool EstTarificationCBCorrecte()
            {
                return EstTarificationCorrecte(_TarifsCB);
            }

            public bool EstTarificationCBPageSupplementaireCorrecte()
            {
                return EstTarificationCorrecte(_TarifsCBPageSuppl, true);
            }
            /// <summary>
            /// Overload for the normal lists, which may hold several ranges.
            /// </summary>
            private bool EstTarificationCorrecte(List<PrixAlbum> tarifs)
            {
                return EstTarificationCorrecte(tarifs, false);
            }

            /// <summary>
            /// Valid means the list is non-empty, extra-page lists hold exactly one entry, and the
            /// ranges cover 1 to 9999 in list order with no gap or overlap. For example, [1-4],
            /// [5-20], [21-9999] passes, while [1-4], [6-9999] fails because 6 is not 4 + 1. An
            /// extra-page list passes only as the single range [1-9999]. The list must already be
            /// sorted, as GererAjoutTarif and the Trier methods leave it.
            /// </summary>
            private bool EstTarificationCorrecte(List<PrixAlbum> tarifs, bool tarificationPageSupplementaire)
            {
                if ((tarifs == null) || (tarifs.Count == 0))
                {
                    return false;
                }
                if (tarificationPageSupplementaire && (tarifs.Count != 1))
                {
                    return false;
                }
                int minGlobal = 9999;
                int maxGlobal = 1;
                int previousMin = -1;
                int previousMax = -1;
                foreach (PrixAlbum tarif in tarifs)
                {
                    minGlobal = Math.Min(minGlobal, tarif.QuantiteMinimale);
                    maxGlobal = Math.Max(maxGlobal, tarif.QuantiteMaximale);
                    // -1 in previousMin marks that no entry has been seen yet. The first entry
                    // must start at 1.
                    if (previousMin == -1)
                    {
                        previousMin = tarif.QuantiteMinimale;
                        previousMax = tarif.QuantiteMaximale;
                        if ((previousMin != 1) || (previousMax < previousMin) || (previousMax > 9999))
                        {
                            return false;
                        }
                        continue;
                    }
                    if ((tarif.QuantiteMinimale != previousMax + 1) || (tarif.QuantiteMaximale < tarif.QuantiteMinimale) || (tarif.QuantiteMaximale > 9999))
                    {
                        return false;
                    }
                    previousMin = tarif.QuantiteMinimale;
                    previousMax = tarif.QuantiteMaximale;
                }
                // Confirms that the covered span reaches both ends, 1 and 9999.
                if ((minGlobal != 1) || (maxGlobal != 9999))
                {
                    return false;
                }
                if (previousMax != 9999)
                {
                    return false;
                }
                return true;
            }

            /// <summary>
            /// Adds the album when it has no id and stores the returned id; otherwise it modifies
            /// the album. Storing the id matters because GestionEnregistrementTarifs stamps it on
            /// the pack and range prices straight afterwards.
            /// </summary>
            public bool GestionEnregistrementAlbum()
            {
                if (_Album.AlbumPhotographeId <= 0)
                {
                    int result = _Service.AddAlbum(_Demandeur, _Album);
                    if (result <= 0)
                    {
                        MessageErreurEnregistrement = "Erreur lors de la création de l'album !";
                        return false;
                    }
                    _Album.AlbumPhotographeId = result;
                }
                else
                {
                    bool result = _Service.ModifyAlbum(_Demandeur, _Album);
                    if (!result)
                    {
                        MessageErreurEnregistrement = "Erreur lors de la modification de l'album !";
                        return false;
                    }
                }
                return true;
            }

            /// <summary>
            /// Sends the given prices in two batches: those without a PrixId are added, and the
            /// others are modified. Additions go first, and a failure there stops before the
            /// modifications. Null or empty input counts as success.
            /// </summary>
            public bool GestionEnregistrementTarifs(List<PrixAlbum> tarifs)
            {
                if ((tarifs == null) || (tarifs.Count == 0))
                {
                    return true;
                }
                List<PrixAlbum> aAjouter = new List<PrixAlbum>();
                List<PrixAlbum> aModifier = new List<PrixAlbum>();
                foreach (PrixAlbum p in tarifs)
                {
                    if (p.PrixId <= 0)
                    {
                        aAjouter.Add(p);
                    }
                    else
                    {
                        aModifier.Add(p);
                    }
                }
                if (aAjouter.Count > 0)
                {
                    bool result = _Service.AddAlbumsTarifs(_Demandeur, aAjouter.ToArray());
                    if (!result)
                    {
                        MessageErreurEnregistrement = "L'enregistrement de la tarification a échoué !";
                        return false;
                    }
                }
                if (aModifier.Count > 0)
                {
                    bool result = _Service.ModifyAlbumTarifs(_Demandeur, aModifier.ToArray());
                    if (!result)
                    {
                        MessageErreurEnregistrement = "La modification de la tarification a échoué !";
                        return false;
                    }
                }
                return true;
            }

            /// <summary>
            /// Deletes only saved prices (PrixId &gt; 0), in a single call. Input with none of
            /// them, or null or empty input, counts as success.
            /// </summary>
            public bool GestionSuppressionTarifs(List<PrixAlbum> tarifs)
            {
                if ((tarifs != null) && (tarifs.Count > 0))
                {
                    List<int> aSupprimer = new List<int>();
                    for (int i = 0; i < tarifs.Count; i++)
                    {
                        if (tarifs[i].PrixId > 0)
                        {
                            aSupprimer.Add(tarifs[i].PrixId);
                        }
                    }
                    if (aSupprimer.Count > 0)
                    {
                        bool result = _Service.DeleteAlbumsTarifs(_Demandeur, aSupprimer.ToArray());
                        if (!result)
                        {
                            MessageErreurEnregistrement = "La suppression de la tarification a échoué !";
                        }
                        return result;
                    }
                }
                return true;
            }

            /// <summary>
            /// Saves the two pack prices, then the queued range prices, then the queued deletions,
            /// stopping at the first failure. For each pack record: if unsaved with a value &gt;=
            /// 0, it creates a 1-9999 price; if saved with a value &gt;= 0, it modifies it only
            /// when the cost changed; if saved with a value &lt; 0, it deletes it. An unsaved
            /// record with a negative value causes nothing. Exceptions become a detailed message
            /// and false.
            /// </summary>
            public bool GestionEnregistrementTarifs()
            {
                try
                {

                    if (_TarifPack == null && _Packs >= 0)
                    {
                        _TarifPack = new PrixAlbum();
                        _TarifPack.PrixId = -1;
                    }
                    // Example: a new album with Packs set to 15 gets a pack price of cost 15 for
                    // quantities 1 to 9999. Setting Packs to -1 later deletes that price on the
                    // next save.
                    if (_TarifPack.PrixId <= 0) //Pas encore enregistré
                    {
                        //Créer le tarif pack en fonction de la valeur passée à Packs
                        if (_Packs >= 0)
                        {
                            _TarifPack.Cout = _Packs;
                            _TarifPack.TypeDeTarif = TypeTarif.AlbumPack;
                            _TarifPack.AlbumId = _Album.AlbumPhotographeId;
                            _TarifPack.QuantiteMinimale = 1;
                            _TarifPack.QuantiteMaximale = 9999;
                            _TarifPack.EstTarifPageSupplementaire = false;
                            _TarifPack.PrixId = _Service.AddAlbumTarif(_Demandeur, _TarifPack);
                            if (_TarifPack.PrixId <= 0)
                            {
                                MessageErreurEnregistrement = "Erreur lors de la création du tarif en pack de l'album !";
                                return false;
                            }
                        }
                    }
                    else if (_TarifPack.PrixId > 0 && _Packs >= 0)
                    {
                        //Modifier le tarif si nécessaire en fonction de la valeur de _Packs
                        if (_TarifPack.Cout != _Packs)
                        {
                            _TarifPack.Cout = _Packs;
                            bool result = _Service.ModifyAlbumTarif(_Demandeur, _TarifPack);
                            if (!result)
                            {
                                MessageErreurEnregistrement = "Erreur lors de la modification du tarif en pack de l'album  !";
                                return false;
                            }
                        }
                    }
                    else if (_TarifPack.PrixId > 0 && _Packs < 0) 
                    {
                        //Supprimer si nécessaire en fonction de la valeur de _Packs
                        bool result = _Service.DeleteAlbumTarif(_Demandeur, _TarifPack.PrixId);
                        if (!result)
                        {
                            MessageErreurEnregistrement = "Erreur lors de la suppression du tarif en pack de l'album !";
                            return false;
                        }
                    }

                    if (_TarifPackPageSuppl == null && _PacksPageSuppl >= 0)
                    {
                        _TarifPackPageSuppl = new PrixAlbum();
                        _TarifPackPageSuppl.PrixId = -1;
                    }
                    if (_TarifPackPageSuppl.PrixId <= 0) //Pas encore enregistré
                    {
                        //Créer le tarif pack en fonction de la valeur passée à Packs
                        if (_PacksPageSuppl >= 0)
                        {
                            _TarifPackPageSuppl.Cout = _PacksPageSuppl;
                            _TarifPackPageSuppl.TypeDeTarif = TypeTarif.AlbumPack;
                            _TarifPackPageSuppl.AlbumId = _Album.AlbumPhotographeId;
                            _TarifPackPageSuppl.QuantiteMinimale = 1;
                            _TarifPackPageSuppl.QuantiteMaximale = 9999;
                            _TarifPackPageSuppl.EstTarifPageSupplementaire = true;
                            _TarifPackPageSuppl.PrixId = _Service.AddAlbumTarif(_Demandeur, _TarifPackPageSuppl);
                            if (_TarifPackPageSuppl.PrixId <= 0)
                            {
                                MessageErreurEnregistrement = "Erreur lors de la création du tarif en pack de l'album - page supplémentaire !";
                                return false;
                            }
                        }
                    }
                    else if (_TarifPackPageSuppl.PrixId > 0 && _PacksPageSuppl >= 0)
                    {
                        //Modifier le tarif si nécessaire en fonction de la valeur de _Packs
                        if (_TarifPackPageSuppl.Cout != _PacksPageSuppl)
                        {
                            _TarifPackPageSuppl.Cout = _PacksPageSuppl;
                            bool result = _Service.ModifyAlbumTarif(_Demandeur, _TarifPackPageSuppl);
                            if (!result)
                            {
                                MessageErreurEnregistrement = "Erreur lors de la modification du tarif en pack de l'album - page supplémentaire !";
                                return false;
                            }
                        }
                    }
                    else if (_TarifPackPageSuppl.PrixId > 0 && _PacksPageSuppl < 0)
                    {
                        //Supprimer si nécessaire en fonction de la valeur de _Packs
                        bool result = _Service.DeleteAlbumTarif(_Demandeur, _TarifPackPageSuppl.PrixId);
                        if (!result)
                        {
                            MessageErreurEnregistrement = "Erreur lors de la suppression du tarif en pack de l'album - page supplémentaire !";
                            return false;
                        }
                    }

                    // Range prices may have been queued before the album had an id, so the current
                    // id is stamped on each before saving.
                    foreach (PrixAlbum pa in _TarifsAEnregistrer)
                    {
                        pa.AlbumId = _Album.AlbumPhotographeId;
                    }

                    // Saves run before deletions, so a failed save leaves the deletions unsent.
                    bool resultEnregistrement = GestionEnregistrementTarifs(_TarifsAEnregistrer);
                    if (!resultEnregistrement)
                    {
                        return false;
                    }
                    bool resultSuppression = GestionSuppressionTarifs(_TarifsASupprimer);
                    if (!resultSuppression)
                    {
                        return false;
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    MessageErreurEnregistrement = "Une erreur est survenue lors de l'enregistrement des tarifs ! \n Détails de l'erreur : " + ex.Message + " - " + ex.StackTrace;
                    return false;
                }
            }

            public bool EnregistrerDonneesAlbum()
            {
                return EnregistrerDonneesAlbum(null);
            }

            /// <summary>
            /// Full save, optionally run on a BackgroundWorker that reports progress 15, 30, 60 and
            /// 100. The order is channel, album, prices, since the prices need the album id set by
            /// GestionEnregistrementAlbum. ReportProgress throws unless the worker has
            /// WorkerReportsProgress set, and the catch below would turn that into a failed save.
            /// </summary>
            public bool EnregistrerDonneesAlbum(BackgroundWorker bgWorker)
            {
                try
                {
                    if (bgWorker != null)
                    {
                        bgWorker.ReportProgress(15);
                    }

                    // A placeholder channel from Init (Id -1) is added first and receives its new
                    // id. A result of 0 is accepted; only a negative result fails.
                    if (_Channel.Id <= 0)
                    {
                        int result = _Service.AddChannel(_Demandeur, _Channel);
                        if (result < 0)
                        {
                            MessageErreurEnregistrement = "L'insertion du channel a échoué.";
                            return false;
                        }
                        _Channel.Id = result;
                    }

                    if (bgWorker != null)
                    {
                        bgWorker.ReportProgress(30);
                    }

                    if (!GestionEnregistrementAlbum())
                    {
                        return false;
                    }

                    if (bgWorker != null)
                    {
                        bgWorker.ReportProgress(60);
                    }

                    if (!GestionEnregistrementTarifs())
                    {
                        return false;
                    }

                    if (bgWorker != null)
                    {
                        bgWorker.ReportProgress(100);
                    }

                    return true;
                }
                catch (Exception ex)
                {
                    // Unexpected errors are logged and turned into a message with the exception
                    // text and stack trace, and false is returned.
                    if (LOGGER.IsErrorEnabled)
                    {
                        LOGGER.Error("ERRNO XXXX", ex);
                    }
                    MessageErreurEnregistrement = "Une erreur est survenue lors de l'enregistrement des données ! \n Détails de l'erreur : " + ex.Message + " - " + ex.StackTrace;
                    return false;
                }
            }
            #endregion

            #region Private Fields
            /// <summary>
            /// Service and requester passed to every service call in this class.
            /// </summary>
            private NorroVelServiceClient _Service;
            private Demandeur _Demandeur;

            //Données sur la provenance des tirages
            private List<Channel> _Channels;

            //Données sur le produit à tirer
            private List<AlbumZenrotix> _AlbumsSources;
            private List<Couverture> _Couvertures;
            private List<CouleurMatiere> _CouleursMatieres;
            private List<Reliure> _Reliures;
            /// <summary>
            /// Background range for the current source product and page size, set by
            /// ChargerGammeFonds. It is null until that method first succeeds.
            /// </summary>
            private List<GammeFond> _GammeFonds;

            //Données sur l'album selectionné
            private AlbumZenrotix _AlbumSource;
            /// <summary>
            /// The album being created or edited. Init and the save methods read and update it in
            /// place.
            /// </summary>
            private AlbumPhotographe _Album;
            private Channel _Channel;
            private Channel _ChannelCouvertureImprimee;
            private int _NbCadresParPageMaxis;

            //Données de tarification de l'album
            private Int32 _Packs;
            /// <summary>
            /// Like _Packs, an integer pack value where -1 means none. Both are copied into the
            /// pack records only when GestionEnregistrementTarifs runs.
            /// </summary>
            private Int32 _PacksPageSuppl;
            private PrixAlbum _TarifPack;
            private PrixAlbum _TarifPackPageSuppl;
            private List<PrixAlbum> _TarifsMagasin;
            private List<PrixAlbum> _TarifsMagasinPageSuppl;
            private List<PrixAlbum> _TarifsCB;
            private List<PrixAlbum> _TarifsCBPageSuppl;
            /// <summary>
            /// Shared by all four range lists: prices to delete on save. Some of them may never
            /// have been saved and are filtered out by PrixId.
            /// </summary>
            private List<PrixAlbum> _TarifsASupprimer;
            /// <summary>
            /// Shared queue of new or changed range prices, kept in step with the lists by
            /// GererAjoutTarif and the Supprimer methods.
            /// </summary>
            private List<PrixAlbum> _TarifsAEnregistrer;

            private bool _EstPaiementEnLigneDisponible;

            private double _NbFeuillesParCm;
            #endregion
        }
    }
}
