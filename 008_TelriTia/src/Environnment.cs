/*
 * Holds the locally cached state of a session as one serializable object: the consumer and their
 * addresses, photographer data and messages, print and template products with their price tables,
 * album options, backgrounds and page layouts keyed by size, recent orders and sales terms. Load
 * reads it back from env.bin, falling back to an empty instance on a missing file or any error.
 * Save writes it to a temporary file before replacing env.bin. Assigning Consommateur runs Check,
 * which can throw MacAddressException when the machine's MAC address does not match the expected
 * one. The Copy overloads transfer service-client objects property by property, rebuilding the
 * nested page and frame arrays of album orders.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows;
using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.TelriTia.Tools;

namespace TelriTia {
    /// <summary>
    /// The attribute lets the runtime serialize every instance field, including the nested lists
    /// and sorted lists. Save and Load rely on this to persist the whole environment in a single
    /// file, so any type added as a field must be serializable too.
    /// </summary>
    [Serializable]
    public class Environnment {
        /// <summary>
        /// Thrown only by checkMacAddress, so it also escapes from Check and from the Consommateur
        /// setter; the message is already translated for display.
        /// </summary>
        public class MacAddressException : Exception {
            public MacAddressException(String message) : base(message) {}
        }

        /// <summary>
        /// Static, so it is shared by all instances and is not written to env.bin by Save, which
        /// serializes instance state only.
        /// </summary>
        public static ComparerSize ComparerSizeInstance = new ComparerSize();

        /// <summary>
        /// Relative file name, so it resolves against the process's current directory rather than
        /// the executable's folder.
        /// </summary>
        public const string SERIAL_ENV_FILE = "env.bin";
        /// <summary>
        /// Save serializes into this file first and only then swaps it in, so a failure while
        /// serializing leaves the previous env.bin untouched.
        /// </summary>
        public const string SERIAL_ENV_FILE_TMP = "env_tmp.bin";
        private Consommateur _Consommateur;
        private Adresse _AdresseConsommateurDomicile;
        private Adresse _AdresseConsommateurFacturation;
        private List<Adresse> _AdressesLivraison;
        private List<MessagePhotographe> _Messages;
        private Photographe _Photographe;
        private Adresse _AdressePhotographe;

        private List<Tirage> _Tirages;
        /// <summary>
        /// Price lists grouped under an integer key; the SortedList keeps the keys in ascending
        /// order when enumerated.
        /// </summary>
        private SortedList<int, List<Tarif>> _TarifsTirages;
        private List<Tirage> _Templates;
        SortedList<int, List<Tarif>> _TarifsTemplates;
        List<TemplateZenrotix> _TemplatesZenrotix;
        List<TemplateCalendrier> _TemplatesCalendrier;
        private List<ImageTirage> _ImgTir;
        private List<ImageTirage> _ImgTpt;

        private List<AlbumPhotographe> _Albums;
        private SortedList<int, List<PrixAlbum>> _PrixAlbums;
        private List<Channel> _Channels;
        private List<Couverture> _Couvertures;
        private List<Reliure> _Reliures;
        private List<CouleurMatiere> _CouleursMatieres;

        /// <summary>
        /// Backgrounds grouped by page size; a SortedList with Size keys needs a comparer to order
        /// them.
        /// </summary>
        private SortedList<Size, List<FondAlbum>> _Fonds;
        private SortedList<Size, List<FondAlbum>> _FondsUniques;
        private SortedList<Size, List<GammeFond>> _GammesFond;
        /// <summary>
        /// Read by NombreMaximumPhotosParPageModele, which looks up the layouts for one size and
        /// scans their frames.
        /// </summary>
        private SortedList<Size, List<ModelePage>> _ModelesPage;

        List<HistoConsoCommande> _Cmds;

        private String _Cgs;
        private String _ConditionsVente;

        public Consommateur Consommateur {
            get { return _Consommateur; }
            // The field is assigned before Check runs, so if Check throws MacAddressException the
            // new consumer stays stored and the exception reaches the caller of the setter.
            set {
                _Consommateur = value;
                Check();
            }
        }
        public Adresse AdresseDomicile {
            get { return _AdresseConsommateurDomicile; }
            set { _AdresseConsommateurDomicile = value; }
        }
        public Adresse AdresseFacturation {
            get { return _AdresseConsommateurFacturation; }
            set { _AdresseConsommateurFacturation = value; }
        }
        public List<Adresse> AdressesLivraison {
            get { return _AdressesLivraison; }
            set { _AdressesLivraison = value; }
        }
        public List<MessagePhotographe> Messages
        {
            get { return _Messages; }
            set { _Messages = value; }
        }
        /// <summary>
        /// Read-only shortcut to the first message; yields null both when the list was never set
        /// and when it is empty.
        /// </summary>
        public MessagePhotographe Message
        {
            get {
                if (_Messages != null && _Messages.Count >= 1)
                {
                    return _Messages[0];
                }
                return null; 
            }
        }
        public Photographe Photographe {
            get { return _Photographe; }
            set { _Photographe = value; }
        }
        public Adresse AdressePhotographe {
            get { return _AdressePhotographe; }
            set { _AdressePhotographe = value; }
        }

        public List<Tirage> Tirages
        {
            get { return _Tirages; }
            set { _Tirages = value; }
        }
        public SortedList<int, List<Tarif>> TarifsTirages
        {
            get { return _TarifsTirages; }
            set { _TarifsTirages = value; }
        }
        public List<Tirage> Templates
        {
            get { return _Templates; }
            set { _Templates = value; }
        }
        public SortedList<int, List<Tarif>> TarifsTemplates
        {
            get { return _TarifsTemplates; }
            set { _TarifsTemplates = value; }
        }
        public List<TemplateZenrotix> TemplatesZenrotix
        {
            get { return _TemplatesZenrotix; }
            set { _TemplatesZenrotix = value; }
        }
        public List<TemplateCalendrier> TemplatesCalendrier
        {
            get { return _TemplatesCalendrier; }
            set { _TemplatesCalendrier = value; }
        }
        public List<ImageTirage> ImageTirages
        {
            get { return _ImgTir; }
            set { _ImgTir = value; }
        }
        public List<ImageTirage> ImageTemplates
        {
            get { return _ImgTpt; }
            set { _ImgTpt = value; }
        }
        
        public List<AlbumPhotographe> Albums
        {
            get { return _Albums; }
            set {
                _Albums = value;
            }
        }
        public SortedList<int, List<PrixAlbum>> PrixAlbums
        {
            get { return _PrixAlbums; }
            set { _PrixAlbums = value; }
        }
        public List<Channel> Channels
        {
            get { return _Channels; }
            set { _Channels = value; }
        }
        public List<Couverture> Couvertures
        {
            get { return _Couvertures; }
            set { _Couvertures = value; }
        }
        public List<Reliure> Reliures
        {
            get { return _Reliures; }
            set { _Reliures = value; }
        }
        public List<CouleurMatiere> CouleursMatieres
        {
            get { return _CouleursMatieres; }
            set { _CouleursMatieres = value; }
        }
        
        public SortedList<Size, List<FondAlbum>> Fonds
        {
            get { return _Fonds; }
            set { _Fonds = value; }
        }
        public SortedList<Size, List<FondAlbum>> FondsUniques
        {
            get { return _FondsUniques; }
            set { _FondsUniques = value; }
        }
        public SortedList<Size, List<GammeFond>> GammesFond
        {
            get { return _GammesFond; }
            set { _GammesFond = value; }
        }
        public SortedList<Size, List<ModelePage>> ModelesPage
        {
            get { return _ModelesPage; }
            set { _ModelesPage = value; }
        }

        public List<HistoConsoCommande> DernieresCommandes
        {
            get { return _Cmds; }
            set { _Cmds = value; }
        }

        public String Cgs
        {
            get { return _Cgs; }
            set { _Cgs = value; }
        }
        public String ConditionsVente
        {
            get { return _ConditionsVente; }
            set { _ConditionsVente = value; }
        }

        /// <summary>
        /// Unlike the other collections, which stay null until assigned, these four grouping lists
        /// start out empty.
        /// </summary>
        List<GroupeProduitPhotographe> _LstGrpTiragesFormats = new List<GroupeProduitPhotographe>();
        List<GroupeProduitPhotographe> _LstGrpTiragesTypePapier = new List<GroupeProduitPhotographe>();
        List<GroupeProduitPhotographe> _LstGrpTemplatesFormats = new List<GroupeProduitPhotographe>();
        List<GroupeProduitPhotographe> _LstGrpTemplatesTypePapier = new List<GroupeProduitPhotographe>();
        
        public List<GroupeProduitPhotographe> GroupeTirages_Formats
        {
            set { _LstGrpTiragesFormats = value; }
            get { return _LstGrpTiragesFormats; }
        }
        public List<GroupeProduitPhotographe> GroupeTirages_TypePapier
        {
            set { _LstGrpTiragesTypePapier = value; }
            get { return _LstGrpTiragesTypePapier; }
        }
        public List<GroupeProduitPhotographe> GroupeTemplates_Formats
        {
            set { _LstGrpTemplatesFormats = value; }
            get { return _LstGrpTemplatesFormats; }
        }
        public List<GroupeProduitPhotographe> GroupeTemplates_TypePapier
        {
            set { _LstGrpTemplatesTypePapier = value; }
            get { return _LstGrpTemplatesTypePapier; }
        }
        
        public Environnment() { }

        /// <summary>
        /// Returns the deserialized environment when env.bin exists and a new, empty instance
        /// otherwise. Any exception during reading is reported to the web-service log and the local
        /// logger and also ends in an empty instance, so callers get an object back rather than an
        /// exception.
        /// </summary>
        public static Environnment Load() {
            try {
                // Charge l'environnement avec le fichier
                if (File.Exists(SERIAL_ENV_FILE)) {
                    // Full names of the assembly defining the service-client Adresse type and of
                    // the running assembly are handed to the deserializer along with the file
                    // name.
                    String assemblyWS = Assembly.GetAssembly(typeof(Adresse)).FullName;
                    String assemblyTelriTia = Assembly.GetExecutingAssembly().FullName;

                    // The result is cast straight to Environnment, so content of another type
                    // raises an InvalidCastException, which the catch below turns into an empty
                    // instance.
                    Environnment env = (Environnment) Zenrotix.Tools.BinarySerializer.Deserialize(SERIAL_ENV_FILE, assemblyTelriTia, assemblyWS);

                    return env;
                }

                return new Environnment();

            } catch (Exception ex) {

                App.SendExceptionToWebServiceLog(ex);

                if (App.LOGGER.IsErrorEnabled) {
                    App.LOGGER.Info("ERROR : Environnment : Load", ex);
                }
                return new Environnment();
            }
        }
        /// <summary>
        /// Runs only for a consumer whose BorneModeCommunication is 'O', which the comment below
        /// describes as offline kiosk mode. It passes the consumer's BorneIP as the expected
        /// address, and any mismatch surfaces as MacAddressException. With no consumer set it does
        /// nothing.
        /// </summary>
        public void Check()
        {
            //si on est une borne en mode offline, on vérifie que l'adresse mac des cartes est la même que celle de la borne.
            if (_Consommateur != null 
                && _Consommateur.BorneModeCommunication == 'O')
            {
                checkMacAddress(Consommateur.BorneIP);
            }
        }

        /// <summary>
        /// Returns true once env.bin has been replaced by the new content and false on any error.
        /// The order matters: serialize to the temporary file, delete the old file, then rename,
        /// because File.Move throws if the target already exists.
        /// </summary>
        public bool Save() {
            try {
                Zenrotix.Tools.BinarySerializer.Serialize(SERIAL_ENV_FILE_TMP, this);
                if (File.Exists(SERIAL_ENV_FILE)) {
                    File.Delete(SERIAL_ENV_FILE);
                }
                File.Move(SERIAL_ENV_FILE_TMP, SERIAL_ENV_FILE);
                return true;

            } catch (Exception ex) {

                App.SendExceptionToWebServiceLog(ex);

                if (App.LOGGER.IsErrorEnabled) {
                    App.LOGGER.Info("ERROR : Environnment : Save", ex);
                }
                // Removes a partly written temporary file so the next Save starts clean; an error
                // here is swallowed so that Save still returns false instead of throwing.
                try {
                    if (File.Exists(SERIAL_ENV_FILE_TMP)) {
                        File.Delete(SERIAL_ENV_FILE_TMP);
                    }
                }
                catch (Exception) { }
                return false;
            }
        }

        /// <summary>
        /// Retourne le nombre maximum de cadres photo existant sur tous les modeles de page de cette dimension.
        /// </summary>
        /// <param name="s">Dimension du modele de page</param>
        /// <returns>Le nb maximum de cadres photos trouvé.</returns>
        public int NombreMaximumPhotosParPageModele(Size s) {
            // Starts at zero so that a size whose layout list is empty also yields 0.
            int maxPhotos = 0;
            // Without this guard the SortedList indexer would throw KeyNotFoundException for a
            // size that has no layouts.
            if (_ModelesPage == null || !_ModelesPage.ContainsKey(s)) {
                return 0;
            }
            foreach (ModelePage model in _ModelesPage[s]) {
                // Keeps the largest frame count seen so far; for layouts with 2, 4 and 3 frames
                // the running maximum goes 2, 4, 4 and the method returns 4.
                maxPhotos = Math.Max(maxPhotos, model.Cadres.Length);
            }
            return maxPhotos;
        }

        /// <summary>
        /// Copies each address property from source to destination in turn; errors, such as a null
        /// source, are logged and swallowed and the method returns nothing.
        /// </summary>
        public void Copy(Zenrotix.TelriTia.ServiceClient.Service.Adresse adrSource, Zenrotix.TelriTia.ServiceClient.Service.Adresse adrDest) {
            try {
                if (adrDest == null) {
                    adrDest = new Adresse();
                }
                // A property added to Adresse later is carried over only if it is listed here as
                // well.
                adrDest.BoitePostale = adrSource.BoitePostale;
                adrDest.CodePostal = adrSource.CodePostal;
                adrDest.ComplementAdresse1 = adrSource.ComplementAdresse1;
                adrDest.ComplementAdresse2 = adrSource.ComplementAdresse2;
                adrDest.Id = adrSource.Id;
                adrDest.Identite = adrSource.Identite;
                adrDest.Libelle = adrSource.Libelle;
                adrDest.Pays = adrSource.Pays;
                adrDest.Rue = adrSource.Rue;
                adrDest.Telephone = adrSource.Telephone;
                adrDest.Type = adrSource.Type;
                adrDest.Ville = adrSource.Ville;
            } catch (Exception ex) {
                App.SendExceptionToWebServiceLog(ex);

                App.LOGGER.Debug("Environnment : Copy (Adresse, Adresse ) ", ex);
            }
        }

        /// <summary>
        /// Field-by-field copy of consumer data, password included, into an existing object; a null
        /// argument raises an exception that is logged and swallowed, leaving the destination
        /// partly updated.
        /// </summary>
        public void Copy(Zenrotix.TelriTia.ServiceClient.Service.Consommateur consoSource, Zenrotix.TelriTia.ServiceClient.Service.Consommateur consoDest) {
            try {
                consoDest.AdresseCouranteId = consoSource.AdresseCouranteId;
                consoDest.AdresseFacturationId = consoSource.AdresseFacturationId;
                consoDest.ComiteEntrepriseId = consoSource.ComiteEntrepriseId;
                consoDest.CompteActif = consoSource.CompteActif;
                consoDest.CompteComiteEntreprise = consoSource.CompteComiteEntreprise;
                consoDest.Email = consoSource.Email;
                consoDest.Id = consoSource.Id;
                consoDest.Login = consoSource.Login;
                consoDest.Civilite = consoSource.Civilite;
                consoDest.Nom = consoSource.Nom;
                consoDest.Numero = consoSource.Numero;
                consoDest.Password = consoSource.Password;
                consoDest.PhotographeId = consoSource.PhotographeId;
                consoDest.Prenom = consoSource.Prenom;
                consoDest.SoldePacks = consoSource.SoldePacks;
                consoDest.TypeCons = consoSource.TypeCons;
                consoDest.TypeTarif = consoSource.TypeTarif;                
            } catch (Exception ex) {
                App.SendExceptionToWebServiceLog(ex);

                App.LOGGER.Debug("Environnment : Copy (Consommateur, Consommateur ) ", ex);
            }
        }

        /// <summary>
        /// Returns false if anything fails, including any page copy. The delivery address is
        /// assigned before the pages are copied, and assignments already made are not undone, so a
        /// false result can leave the destination partly updated.
        /// </summary>
        public bool Copy(CommandeAlbum cmdAlbumSource, CommandeAlbum cmdAlbumDest) {
            try {
                cmdAlbumDest.AdresseLivraisonId = cmdAlbumSource.AdresseLivraisonId;
                List<CommandeAlbumPage> pagesList = new List<CommandeAlbumPage>();
                // Each page is rebuilt as a new CommandeAlbumPage through the page overload, which
                // in turn rebuilds its frames, so the destination never shares page or frame
                // objects with the source.
                foreach (CommandeAlbumPage srcPage in cmdAlbumSource.AlbumPages)
                {
                    CommandeAlbumPage pageCopy = new CommandeAlbumPage();
                    if (!Copy(srcPage, pageCopy))
                    {
                        return false;
                    }
                    pagesList.Add(pageCopy);
                }
                // The list is converted to a fresh array, so an album with zero pages gets an
                // empty array rather than null.
                cmdAlbumDest.AlbumPages = pagesList.ToArray();
                cmdAlbumDest.AlbumPhotographeId = cmdAlbumSource.AlbumPhotographeId;
                cmdAlbumDest.AlbumPU = cmdAlbumSource.AlbumPU;
                cmdAlbumDest.AlbumPUPageSupplementaire = cmdAlbumSource.AlbumPUPageSupplementaire;
                cmdAlbumDest.AlbumQuantite = cmdAlbumSource.AlbumQuantite;
                cmdAlbumDest.AlbumQuantitePagesSupplementaires = cmdAlbumSource.AlbumQuantitePagesSupplementaires;
                cmdAlbumDest.AlbumTypeTarif = cmdAlbumSource.AlbumTypeTarif;
                cmdAlbumDest.Channel = cmdAlbumSource.Channel;
                cmdAlbumDest.ChannelCouvertureImprimee = cmdAlbumSource.ChannelCouvertureImprimee;
                cmdAlbumDest.CmdLocale = cmdAlbumSource.CmdLocale;
                cmdAlbumDest.CmdLocalePath = cmdAlbumSource.CmdLocalePath;
                cmdAlbumDest.CmdNomConso = cmdAlbumSource.CmdNomConso;
                cmdAlbumDest.CmdNumTelConso = cmdAlbumSource.CmdNumTelConso;
                cmdAlbumDest.CmdTirCalib = cmdAlbumSource.CmdTirCalib;
                cmdAlbumDest.Commentaire = cmdAlbumSource.Commentaire;
                cmdAlbumDest.ConsommateurId = cmdAlbumSource.ConsommateurId;
                cmdAlbumDest.ConsommateurNom = cmdAlbumSource.ConsommateurNom;
                cmdAlbumDest.DateCommande = cmdAlbumSource.DateCommande;
                cmdAlbumDest.DatePassage = cmdAlbumSource.DatePassage;
                // Reference-typed properties such as ExtensionData are assigned as references, so
                // source and destination share those objects.
                cmdAlbumDest.ExtensionData = cmdAlbumSource.ExtensionData;
                cmdAlbumDest.FraisCD = cmdAlbumSource.FraisCD;
                cmdAlbumDest.FraisDePort = cmdAlbumSource.FraisDePort;
                cmdAlbumDest.FraisDePortPacks = cmdAlbumSource.FraisDePortPacks;
                cmdAlbumDest.FraisDePriseEnCharge = cmdAlbumSource.FraisDePriseEnCharge;
                cmdAlbumDest.FraisIndex = cmdAlbumSource.FraisIndex;
                cmdAlbumDest.HauteurPage = cmdAlbumSource.HauteurPage;
                cmdAlbumDest.Id = cmdAlbumSource.Id;
                cmdAlbumDest.LargeurPage = cmdAlbumSource.LargeurPage;
                cmdAlbumDest.LivraisonPostale = cmdAlbumSource.LivraisonPostale;
                cmdAlbumDest.MargeInfoTechnique = cmdAlbumSource.MargeInfoTechnique;
                cmdAlbumDest.Numero = cmdAlbumSource.Numero;
                cmdAlbumDest.NumeroVersion = cmdAlbumSource.NumeroVersion;
                cmdAlbumDest.RectoVerso = cmdAlbumSource.RectoVerso;
                cmdAlbumDest.Reference = cmdAlbumSource.Reference;
                cmdAlbumDest.SoldePacks = cmdAlbumSource.SoldePacks;
                cmdAlbumDest.Statut = cmdAlbumSource.Statut;
                cmdAlbumDest.StatutAlbum = cmdAlbumSource.StatutAlbum;
                cmdAlbumDest.Type = cmdAlbumSource.Type;
                cmdAlbumDest.CmdExpress = cmdAlbumSource.CmdExpress;
            } catch (Exception ex) {
                App.SendExceptionToWebServiceLog(ex);

                App.LOGGER.Debug("Environnment : Copy (CommandeAlbum, CommandeAlbum) ", ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Rebuilds the frame array first, stopping with false at the first frame that fails to
        /// copy, and then copies the page's own identifiers. A null Cadres array makes the foreach
        /// throw, which the catch turns into false.
        /// </summary>
        public bool Copy(CommandeAlbumPage cmdAlbumPageSource, CommandeAlbumPage pageDest) {
            try {
                List<CommandeAlbumCadre> pagesList = new List<CommandeAlbumCadre>();
                foreach (CommandeAlbumCadre srcPage in cmdAlbumPageSource.Cadres)
                {
                    CommandeAlbumCadre pageCopy = new CommandeAlbumCadre();
                    if (!Copy(srcPage, pageCopy))
                    {
                        return false;
                    }
                    pagesList.Add(pageCopy);
                }
                pageDest.Cadres = pagesList.ToArray();

                pageDest.CommandeId = cmdAlbumPageSource.CommandeId;
                pageDest.ExtensionData = cmdAlbumPageSource.ExtensionData;
                pageDest.FondAlbumId = cmdAlbumPageSource.FondAlbumId;
                pageDest.Id = cmdAlbumPageSource.Id;
                pageDest.NumeroPage = cmdAlbumPageSource.NumeroPage;
            } catch (Exception ex) {
                App.SendExceptionToWebServiceLog(ex);

                App.LOGGER.Debug("Environnment : Copy (CommandeAlbumPage, CommandeAlbumPage) ", ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Copies geometry, rotation and identifiers, then chooses where the border settings come
        /// from: a CadreAlbumData source supplies them from its display state, and any other source
        /// supplies its stored values.
        /// </summary>
        public bool Copy(CommandeAlbumCadre cmdAlbumCadreSource, CommandeAlbumCadre cadreDest)
        {
            try {
                cadreDest.AngleRotation = cmdAlbumCadreSource.AngleRotation;
                cadreDest.CmdLignId = cmdAlbumCadreSource.CmdLignId;
                cadreDest.CommandeAlbumPageId = cmdAlbumCadreSource.CommandeAlbumPageId;
                cadreDest.ExtensionData = cmdAlbumCadreSource.ExtensionData;
                cadreDest.Hauteur = cmdAlbumCadreSource.Hauteur;
                cadreDest.Id = cmdAlbumCadreSource.Id;
                cadreDest.Largeur = cmdAlbumCadreSource.Largeur;
                cadreDest.X = cmdAlbumCadreSource.X;
                cadreDest.Y = cmdAlbumCadreSource.Y;
                cadreDest.ZoneTexte = cmdAlbumCadreSource.ZoneTexte;

                // For a CadreAlbumData source the border is written only when it is shown. A
                // visible border has its colour turned into a hex string by
                // AlbumHelper.ColorToHexString and keeps its width; a hidden one is stored as an
                // empty colour string and a width of 0, whatever values the frame still holds.
                if (cmdAlbumCadreSource is CadreAlbumData) {
                    CadreAlbumData cadreSrc = cmdAlbumCadreSource as CadreAlbumData;
                    if (cadreSrc.LisereVisibility == Visibility.Visible) {
                        cadreDest.CouleurLisere = AlbumHelper.ColorToHexString(cadreSrc.Couleur_Lisere);
                        cadreDest.LargeurLisere = cadreSrc.LargeurLisere;
                    } else {
                        cadreDest.CouleurLisere = "";
                        cadreDest.LargeurLisere = 0;
                    }
                } else {
                    cadreDest.CouleurLisere = cmdAlbumCadreSource.CouleurLisere;
                    cadreDest.LargeurLisere = cmdAlbumCadreSource.LargeurLisere;
                }

                return true;
            } catch (Exception ex) {
                App.SendExceptionToWebServiceLog(ex);

                App.LOGGER.Debug("Environnment : Copy (CommandeAlbumCadre, CommandeAlbumCadre) ", ex);
                return false;
            }
        }
        /// <summary>
        /// Same mapping as the album-frame overload but into a template frame, which has no page
        /// identifier to copy; the border rules for CadreAlbumData sources are the same.
        /// </summary>
        public bool Copy(CommandeAlbumCadre cmdAlbumCadreSource, CommandeTemplateCadre cadreDest) {
            try {
                cadreDest.AngleRotation = cmdAlbumCadreSource.AngleRotation;
                cadreDest.CmdLignId = cmdAlbumCadreSource.CmdLignId;
                cadreDest.ExtensionData = cmdAlbumCadreSource.ExtensionData;
                cadreDest.Hauteur = cmdAlbumCadreSource.Hauteur;
                cadreDest.Id = cmdAlbumCadreSource.Id;
                cadreDest.Largeur = cmdAlbumCadreSource.Largeur;
                cadreDest.X = cmdAlbumCadreSource.X;
                cadreDest.Y = cmdAlbumCadreSource.Y;
                cadreDest.ZoneTexte = cmdAlbumCadreSource.ZoneTexte;

                if (cmdAlbumCadreSource is CadreAlbumData) {
                    CadreAlbumData cadreSrc = cmdAlbumCadreSource as CadreAlbumData;
                    if (cadreSrc.LisereVisibility == Visibility.Visible) {
                        cadreDest.CouleurLisere = AlbumHelper.ColorToHexString(cadreSrc.Couleur_Lisere);
                        cadreDest.LargeurLisere = cadreSrc.LargeurLisere;
                    } else {
                        cadreDest.CouleurLisere = "";
                        cadreDest.LargeurLisere = 0;
                    }
                } else {
                    cadreDest.CouleurLisere = cmdAlbumCadreSource.CouleurLisere;
                    cadreDest.LargeurLisere = cmdAlbumCadreSource.LargeurLisere;
                }
                return true;
            } catch (Exception ex) {
                App.SendExceptionToWebServiceLog(ex);

                App.LOGGER.Debug("Environnment : Copy (CommandeAlbumCadre, CommandeAlbumCadre) ", ex);
                return false;
            }
        }
        /// <summary>
        /// Verifie si l'adresse Mac actuelle est la même que l'adresse mac expected. Si ce n'est pas le cas, la méthode lance une exception.
        /// </summary>
        /// <param name="mac">adresse mac attendue sous la forme 'AABBCCDDEEFF'</param>
        public static void checkMacAddress(String mac)
        {
            String macCurrent = null;
            List<String> l = Zenrotix.Tools.MacAddress.getMacAddresses();
            if (l.Count > 0)
            {
                int c = Zenrotix.Tools.MacAddress.MacCmp(l[0], mac);
                if (c == 0) return;
                // The current address is formatted only on mismatch, so it can be shown beside the
                // expected one in the error text.
                macCurrent = Zenrotix.Tools.MacAddress.MacToStr(l[0]);
            }
            // When no adapter address was found the message shows the placeholder text in place of
            // a current address.
            if (macCurrent == null) macCurrent = "none !";
            // The translator looks up the message key and falls back to the English default;
            // placeholder {0} receives the formatted expected address and {1} the current one.
            throw new MacAddressException(TelriTia.App.TRANSLATOR.GetTranslationDflt(
                "App.Message.ErrorOfflineKioskMacAddress",
                "This Offline kiosk has an invalid MAC address !\n\nExpected MAC: {0}\nKiosk MAC: {1}",
                new object[]{Zenrotix.Tools.MacAddress.MacToStr(mac), macCurrent}));
        }
    }
    
}
