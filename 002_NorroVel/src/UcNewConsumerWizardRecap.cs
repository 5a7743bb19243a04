/*
 * Shows a read-only summary of the new consumer's wizard data and lets the user burn the card, go
 * back to edit, or cancel. The public constructor takes the consumer, addresses, selected prints,
 * albums and templates, and their price lists from the parent wizard's properties. It then
 * translates the control, loads the row icons and fills the fields and the grid once. The summary
 * therefore reflects the parent's state when the control was built. Each button hands control back
 * to the parent wizard, which decides what comes next.
 */
using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.Tools;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace NorroVel
{
    public partial class UcNewConsumerWizardRecap : UserControl
    {
        /// <summary>
        /// Parent wizard. The button handlers use it for navigation and the constructor reads all
        /// displayed data from it.
        /// </summary>
        private FrmNewConsumerWizard _WizardParent = null;
        /// <summary>
        /// Supplies the control's translated texts, the lookup labels used in Init, and the
        /// resource names of the grid icons.
        /// </summary>
        private Translator _Translator;

        private Consommateur _Consommateur;
        private Adresse _AdresseCourante;
        private Adresse _AdresseFacturation;
        /// <summary>
        /// Paired with _TarifsTirages by matching Tarif.TirageId to Tirage.Id when the grid is
        /// filled.
        /// </summary>
        private List<Tirage> _TiragesSelectionnes;
        private List<Tarif> _TarifsTirages;
        /// <summary>
        /// Template lines are also Tirage objects, but their prices come from _TarifsTemplates
        /// rather than _TarifsTirages.
        /// </summary>
        private List<Tirage> _TemplatesSelectionnes;
        private List<Tarif> _TarifsTemplates;
        /// <summary>
        /// Paired with _PrixAlbumsSelectionnes by matching PrixAlbum.AlbumId to AlbumPhotographeId.
        /// </summary>
        private List<AlbumPhotographe> _AlbumsSelectionnes;
        private List<PrixAlbum> _PrixAlbumsSelectionnes;

        /// <summary>
        /// Loaded once by InitRessourcesImages and assigned to the type cell of every matching grid
        /// row.
        /// </summary>
        private Image _ImgTypeTirages;
        private Image _ImgTypeAlbums;
        private Image _ImgTypeTemplates;
        private Image _ImgTypeTemplatesCM;

        /// <summary>
        /// Only builds the designer controls. The public constructor chains to it so the controls
        /// exist before any field or text is set.
        /// </summary>
        private UcNewConsumerWizardRecap()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Order matters here: InitRessourcesImages must run before Init. Otherwise
        /// RemplirGrilleTiragesAlbums would put null icons into the type cells.
        /// </summary>
        public UcNewConsumerWizardRecap(FrmNewConsumerWizard wizardParent,
                                        Translator translator) : this()
        {
            _WizardParent = wizardParent;

            _Consommateur = wizardParent.Consommateur;
            _AdresseCourante = wizardParent.AdresseCourante;
            _AdresseFacturation = wizardParent.AdresseFacturation;
            _TiragesSelectionnes = wizardParent.TiragesSelectionnes;
            _TemplatesSelectionnes = wizardParent.TemplatesSelectionnes;
            _TarifsTirages = wizardParent.TarifsTiragesSelectionnes;
            _TarifsTemplates = wizardParent.TarifsTemplatesSelectionnes;
            _AlbumsSelectionnes = wizardParent.AlbumsSelectionnes;
            _PrixAlbumsSelectionnes = wizardParent.PrixAlbumsSelectionnes;

            _Translator = translator;
            _Translator.Translation(this);

            InitRessourcesImages();

            Init();
        }

        /// <summary>
        /// A translation key is resolved to a resource name, which GetDataImage turns into an
        /// image. The two template icons reuse keys belonging to FrmHistoriqueCommandes.
        /// </summary>
        private void InitRessourcesImages()
        {
            string nomRessource = "";

            // Récupère l'icône des Tirages
            nomRessource = _Translator.GetTranslation("UcNewConsumerWizardRecap.dgvTirages.IconCmdTirages");
            _ImgTypeTirages = _Translator.GetDataImage(nomRessource);

            // Récupère l'icône des Albums
            nomRessource = _Translator.GetTranslation("UcNewConsumerWizardRecap.dgvTirages.IconCmdAlbums");
            _ImgTypeAlbums = _Translator.GetDataImage(nomRessource);

            // Récupère l'icône des Templates
            nomRessource = _Translator.GetTranslation("FrmHistoriqueCommandes.dgvHistoCmds.IconCmdTemplates");
            _ImgTypeTemplates = _Translator.GetDataImage(nomRessource);

            // Récupère l'icône des Templates Calendriers
            nomRessource = _Translator.GetTranslation("FrmHistoriqueCommandes.dgvHistoCmds.IconCmdTemplatesCM");
            _ImgTypeTemplatesCM = _Translator.GetDataImage(nomRessource);
        }

        // Retourne l'adresse formatée sur plusieurs lignes
        private string FormatAdresse(Adresse adresse)
        {
            // A missing address, or one with a non-positive Id, yields an empty string, so the
            // text box is simply left blank.
            if (adresse == null || adresse.Id <= 0)
                return "";

            string s = "";

            // Identity is always the first line and postcode plus city are always present. The
            // optional lines are skipped when null or empty. Example: Identite "A", Rue "1 rue X",
            // CodePostal "75000", Ville "Paris" gives "A\r\n1 rue X\r\n75000 Paris". The CRLF
            // separators are what a multiline TextBox needs to break lines.
            s = adresse.Identite;
            if (adresse.ComplementAdresse1 != null && adresse.ComplementAdresse1 != "")
            {
                s += "\r\n" + adresse.ComplementAdresse1;
            }

            if (adresse.ComplementAdresse2 != null && adresse.ComplementAdresse2 != "")
            {
                s += "\r\n" + adresse.ComplementAdresse2;
            }

            if (adresse.Rue != null && adresse.Rue != "")
            {
                s += "\r\n" + adresse.Rue;
            }

            if (adresse.BoitePostale != null && adresse.BoitePostale != "")
            {
                s += "\r\n" + adresse.BoitePostale;
            }

            s += "\r\n" + adresse.CodePostal + " " + adresse.Ville;

            if (adresse.Pays != null && adresse.Pays != "")
            {
                s += "\r\n" + adresse.Pays;
            }

            return s;
        }

        private void Init()
        {
            // Reuses the step-1 radio button labels, so the account type reads the same as it did
            // when it was chosen.
            if (_Consommateur.CompteComiteEntreprise)
            {
                txtTypeCompte.Text = _Translator.GetTranslation("UcNewConsumerWizardStep1.rdoCompteCE.Text");
            }
            else
            {
                txtTypeCompte.Text = _Translator.GetTranslation("UcNewConsumerWizardStep1.rdoCompteParticulier.Text");
            }

            txtNomPrenom.Text = _Consommateur.Nom + " " + _Consommateur.Prenom;
            txtEmail.Text = _Consommateur.Email;

            txtAdrCourante.Text = FormatAdresse(_AdresseCourante);
            txtTelephoneCourante.Text = _AdresseCourante.Telephone;
            // With no billing address, the whole billing block is hidden instead of being shown
            // empty.
            if (_AdresseFacturation != null)
            {
                txtAdrFacturation.Text = FormatAdresse(_AdresseFacturation);
                txtTelephoneFacturation.Text = _AdresseFacturation.Telephone;
            }
            else
            {
                lblAdrFacturation.Visible = false;
                txtAdrFacturation.Visible = false;
                txtTelephoneFacturation.Visible = false;
            }

            Tarif.TypeTarif typeTarif = _Consommateur.TypeTarif;
            string strTypeTirage = "";
            // The pricing type selects the label key of the matching step-5 radio button, which is
            // then translated.
            switch (typeTarif)
            {
                case Tarif.TypeTarif.Pack:
                    strTypeTirage = "UcNewConsumerWizardStep5.rdoPacks.Text";
                    break;
                case Tarif.TypeTarif.Prix:
                    strTypeTirage = "UcNewConsumerWizardStep5.rdoPrix.Text";
                    break;
                case Tarif.TypeTarif.CB:
                    strTypeTirage = "UcNewConsumerWizardStep5.rdoCB.Text";
                    break;
            }
            txtTypeTirage.Text = _Translator.GetTranslation(strTypeTirage);

            // Filled after the text fields and before the pack balance. Its contents depend only
            // on the lists captured in the constructor.
            RemplirGrilleTiragesAlbums();

            // Pack
            if (typeTarif == Tarif.TypeTarif.Pack)
            {
                txtSoldePacks.Text = _Consommateur.SoldePacks.ToString("0");
            }
            else
            {
                // Caché par défaut
                lblSoldePacks.Visible = false;
                txtSoldePacks.Visible = false;
            }
        }

        private void RemplirGrilleTiragesAlbums()
        {
            // Cleared first so that a repeated call does not duplicate rows. Rows are added in a
            // fixed order: prints, then albums, then templates.
            dgvTirages.Rows.Clear();

            // TIRAGES
            if (_TiragesSelectionnes != null && _TiragesSelectionnes.Count > 0)
            {
                foreach (Tirage tirage in _TiragesSelectionnes)
                {
                    DataGridViewRow row = new DataGridViewRow();

                    row.CreateCells(dgvTirages);

                    // The hidden colObject cell keeps the source object on each row. The hidden
                    // colChoix cell is always set to true.
                    row.Cells[colObject.Index].Value = tirage;
                    row.Cells[colType.Index].Value = _ImgTypeTirages;
                    row.Cells[colChoix.Index].Value = true;

                    // Everything from the first "[" onward is dropped. For example, "10x15 [abc]"
                    // becomes "10x15 " with its trailing space kept, because Substring stops just
                    // before the bracket.
                    string formatTechnique = tirage.NomTechnique;
                    // Coupe tout ce qui est après le crochet " [" du nom (contient le format technique pour Laserpro 8 bits).
                    if (formatTechnique.Contains("["))
                    {
                        formatTechnique = formatTechnique.Substring(0, formatTechnique.IndexOf("["));
                    }
                    row.Cells[colTirage.Index].Value = formatTechnique;

                    // Only prices whose minimum quantity is 1 are considered. If several match,
                    // the last one in the list wins. If none match, the cell shows "-".
                    Tarif tarifSelectionne = null;
                    foreach (var tarif in _TarifsTirages)
                    {
                        if (tarif.TirageId == tirage.Id)
                        {
                            if (tarif.QuantiteMinimale == 1)
                            {
                                tarifSelectionne = tarif;
                            }
                        }
                    }

                    if (tarifSelectionne != null)
                    {
                        // Pack prices show a pack count, for example "1-50 : 2". Other prices are
                        // formatted as currency in the current culture, for example "1-50 : 0,15
                        // €" under a French culture.
                        if (tarifSelectionne.TypeDeTarif == Tarif.TypeTarif.Pack)
                        {
                            row.Cells[colTarif.Index].Value = string.Format("{0}-{1} : {2}",
                                tarifSelectionne.QuantiteMinimale,
                                tarifSelectionne.QuantiteMaximale,
                                tarifSelectionne.CoutEnPacks);
                        }
                        else
                        {
                            row.Cells[colTarif.Index].Value = string.Format("{0}-{1} : {2}",
                                tarifSelectionne.QuantiteMinimale,
                                tarifSelectionne.QuantiteMaximale,
                                tarifSelectionne.CoutEnPrix.ToString("C"));
                        }
                    }
                    else
                    {
                        row.Cells[colTarif.Index].Value = "-";
                    }

                    dgvTirages.Rows.Add(row);
                }
            }

            //ALBUMS
            if (_AlbumsSelectionnes != null && _AlbumsSelectionnes.Count > 0)
            {
                foreach (AlbumPhotographe album in _AlbumsSelectionnes)
                {
                    DataGridViewRow row = new DataGridViewRow();

                    row.CreateCells(dgvTirages);

                    row.Cells[colObject.Index].Value = album;
                    row.Cells[colType.Index].Value = _ImgTypeAlbums;
                    row.Cells[colChoix.Index].Value = true;

                    row.Cells[colTirage.Index].Value = album.NomAlbumPhotographe;

                    // Extra-page prices are excluded, so only the base price with minimum quantity
                    // 1 is shown. The last match wins.
                    PrixAlbum prixSelectionne = null;
                    foreach (var prix in _PrixAlbumsSelectionnes)
                    {
                        if (prix.AlbumId == album.AlbumPhotographeId)
                        {
                            if (prix.QuantiteMinimale == 1 && !prix.EstTarifPageSupplementaire)
                            {
                                prixSelectionne = prix;
                            }
                        }
                    }

                    if (prixSelectionne != null)
                    {
                        // Unlike print prices, Cout is written with its default ToString and no
                        // currency format.
                        row.Cells[colTarif.Index].Value = string.Format("{0}-{1} : {2}",
                            prixSelectionne.QuantiteMinimale,
                            prixSelectionne.QuantiteMaximale,
                            prixSelectionne.Cout);
                    }
                    else
                    {
                        row.Cells[colTarif.Index].Value = "-";
                    }

                    dgvTirages.Rows.Add(row);
                }
            }

            // TEMPLATES
            if (_TemplatesSelectionnes != null && _TemplatesSelectionnes.Count > 0)
            {
                foreach (Tirage tirage in _TemplatesSelectionnes)
                {
                    DataGridViewRow row = new DataGridViewRow();

                    row.CreateCells(dgvTirages);

                    row.Cells[colObject.Index].Value = tirage;
                    // A monthly-calendar template takes priority over an album template. When
                    // neither flag is set, the cell value stays unset and the column's designer
                    // default image is displayed.
                    if (tirage.TemplateCalendrierMois) // Template calendrier mois
                    {
                        row.Cells[colType.Index].Value = _ImgTypeTemplatesCM;
                    }
                    else if (tirage.Template && !tirage.TemplateCalendrierMois) // Template album
                    {
                        row.Cells[colType.Index].Value = _ImgTypeTemplates;
                    }
                    row.Cells[colChoix.Index].Value = true;

                    string formatTechnique = tirage.NomTechnique;
                    // Coupe tout ce qui est après le crochet " [" du nom (contient le format technique pour Laserpro 8 bits).
                    if (formatTechnique.Contains("["))
                    {
                        formatTechnique = formatTechnique.Substring(0, formatTechnique.IndexOf("["));
                    }
                    row.Cells[colTirage.Index].Value = formatTechnique;

                    Tarif tarifSelectionne = null;
                    // Same rule as for prints, but searched in the template price list.
                    foreach (var tarif in _TarifsTemplates)
                    {
                        if (tarif.TirageId == tirage.Id)
                        {
                            if (tarif.QuantiteMinimale == 1)
                            {
                                tarifSelectionne = tarif;
                            }
                        }
                    }

                    if (tarifSelectionne != null)
                    {
                        if (tarifSelectionne.TypeDeTarif == Tarif.TypeTarif.Pack)
                        {
                            row.Cells[colTarif.Index].Value = string.Format("{0}-{1} : {2}",
                                tarifSelectionne.QuantiteMinimale,
                                tarifSelectionne.QuantiteMaximale,
                                tarifSelectionne.CoutEnPacks);
                        }
                        else
                        {
                            row.Cells[colTarif.Index].Value = string.Format("{0}-{1} : {2}",
                                tarifSelectionne.QuantiteMinimale,
                                tarifSelectionne.QuantiteMaximale,
                                tarifSelectionne.CoutEnPrix.ToString("C"));
                        }
                    }
                    else
                    {
                        row.Cells[colTarif.Index].Value = "-";
                    }

                    dgvTirages.Rows.Add(row);
                }
            }
        }

        /// <summary>
        /// Asks the parent wizard to move on to the card-burning step.
        /// </summary>
        private void btnGraver_Click(object sender, EventArgs e)
        {
            _WizardParent.Next((int)FrmNewConsumerWizard.EtapeSuivante.GraverCarte);
        }

        /// <summary>
        /// Sends the user back to the account step so the entered data can be edited.
        /// </summary>
        private void btnModifier_Click(object sender, EventArgs e)
        {
            _WizardParent.Next((int)FrmNewConsumerWizard.EtapeSuivante.Compte);
        }

        /// <summary>
        /// TraiterTermine is called before End, so the parent wizard handles completion while it is
        /// still open.
        /// </summary>
        private void btnAnnuler_Click(object sender, EventArgs e)
        {
            _WizardParent.TraiterTermine();
            _WizardParent.End();
        }
    }
}
