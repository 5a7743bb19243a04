namespace NorroVel
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Zenrotix.TelriTia.ServiceClient.Service;
    using Properties;
    using Zenrotix.Tools;

    /// <summary>
    /// Assistant de création d'un tirage
    /// </summary>
    public partial class FrmTirageWizard : Form
    {
        /// <summary>
        /// Classe contenant les données utilisées par le wizard
        /// </summary>
        public class TirageWizardData
        {
            #region Variables d'instance

            /// <summary>
            /// Service de NorroVel
            /// </summary>
            private NorroVelServiceClient _Service = null;

            /// <summary>
            /// Demandeur du service
            /// </summary>
            private Zenrotix.TelriTia.ServiceClient.Service.Demandeur _Demandeur;

            /// <summary>
            /// List of Channels
            /// </summary>
            private List<Channel> _Channels;

            /// <summary>
            /// Liste des imprimantes
            /// </summary>
            private List<ImprimanteBorne> _Imprimantes;

            /// <summary>
            /// List of tirages as blank print with option
            /// </summary>
            private List<ImageTirage> _ImageTirages;

            /// <summary>
            /// List of templates as blank print with option
            /// </summary>
            private List<ImageTirage> _ImageTemplates;

            /// <summary>
            /// List of templates as blank print with option
            /// </summary>
            private List<TemplateZenrotix> _TemplateZenrotix;

            /// <summary>
            /// The tirage
            /// </summary>
            private Zenrotix.TelriTia.ServiceClient.Service.Tirage _Tirage;

            /// <summary>
            /// The channel
            /// </summary>
            private Channel _Channel;

            /// <summary>
            /// Liste des groupes de format de produits
            /// </summary>
            private List<GroupeProduitPhotographe> _LstGrpFormat;

            /// <summary>
            /// Liste des groupes de types de papier de produits
            /// </summary>
            private List<GroupeProduitPhotographe> _LstGrpTypePapier;

            /// <summary>
            /// Liste des groupes de format de produits des templates
            /// </summary>
            private List<GroupeProduitPhotographe> _LstGrpFormatTemplates;

            /// <summary>
            /// Liste des groupes de types de papier de produits des templates
            /// </summary>
            private List<GroupeProduitPhotographe> _LstGrpTypePapierTemplates;

            /// <summary>
            /// Identifiant du tirage de tarification au pack
            /// </summary>
            private int _TiragePackId = -1;

            /// <summary>
            /// Le tarif en pack
            /// </summary>
            private int _TarifPacks;

            /// <summary>
            /// Le tarif en packs de l'id de tirage -1
            /// </summary>
            private Tarif _TarifPack;

            /// <summary>
            /// La liste des tarifs en prix du tirage pour les magasins
            /// </summary>
            private List<Tarif> _TarifsMagasin;

            /// <summary>
            /// La liste des tarifs en prix du tirage pour la CB
            /// </summary>
            private List<Tarif> _TarifsCB;

            /// <summary>
            /// Identifiant du tirage de tarification pour les magasins
            /// </summary>
            private int _TirageMagasinId = -1;

            /// <summary>
            /// Identifiant du tirage de tarification pour la CB
            /// </summary>
            private int _TirageCBId = -1;

            /// <summary>
            /// La liste des tarifs magasins à supprimer lors de l'enregistrement
            /// </summary>
            private List<Tarif> _TarifsMagasinASupprimer;

            /// <summary>
            /// La liste des tarifs magasins à enregistrer lors de l'enregistrement
            /// </summary>
            private List<Tarif> _TarifsMagasinAEnregistrer;

            /// <summary>
            /// La liste des tarifs CB à supprimer lors de l'enregistrement
            /// </summary>
            private List<Tarif> _TarifsCBASupprimer;

            /// <summary>
            /// La liste des tarifs CB à enregistrer lors de l'enregistrement
            /// </summary>
            private List<Tarif> _TarifsCBAEnregistrer;

            /// <summary>
            /// Option de photographe
            /// </summary>
            private OptionsPhotographe _OptionsPhotographe;

            /// <summary>
            /// L'imprimante du tirage
            /// </summary>
            private ImprimanteBorne _Imprimante;

            /// <summary>
            /// Option Paiement En Ligne disponible sur la machine.
            /// </summary>
            private bool _EstPaiementEnLigneDisponible;

            /// <summary>
            /// Tirage Pack supprimable
            /// </summary>
            private bool _EstTarificationPacksSupprimable = true;

            /// <summary>
            /// Tirage Magaisn supprimable
            /// </summary>
            private bool _EstTarificationMagasinSupprimable = true;

            /// <summary>
            /// Tirage CB supprimable
            /// </summary>
            private bool _EstTarificationCBSupprimable = true;

            /// <summary>
            /// Message d'erreur lors d'un enregistrement, vide par défaut
            /// </summary>
            private string _MessageErreurEnregistrement = "";

            #endregion

            #region Constructeurs

            /// <summary>
            /// Constructor with NorroVel service instance, Demandeur instance
            /// </summary>
            /// <param name="service">NorroVel service instance</param>
            /// <param name="demandeur">Demandeur instance</param>
            public TirageWizardData(NorroVelServiceClient service, Demandeur demandeur)
                : this(service, demandeur, new Tirage(), null)
            {
            }

            /// <summary>
            /// Constructor with NorroVel service instance, Demandeur instance and Tirage instance and tirageIds
            /// </summary>
            /// <param name="service">NorroVel service instance</param>
            /// <param name="demandeur">Demandeur instance</param>
            /// <param name="tirage">Tirage instance</param>
            /// <param name="tirageIds">The tirage ids</param>
            public TirageWizardData(NorroVelServiceClient service, Demandeur demandeur, Tirage tirage, List<int> tirageIds)
            {
                // The Tirage passed in is kept by reference. Null Description and Prefixe are
                // replaced with empty strings on the caller's object, and every later edit in the
                // wizard lands on that same object.
                _Service = service;
                _Demandeur = demandeur;
                _Tirage = tirage;
                if (_Tirage.Description == null)
                {
                    _Tirage.Description = "";
                }
                if (_Tirage.Prefixe == null)
                {
                    _Tirage.Prefixe = "";
                }
                _Tirage = tirage;

                // Init does all the service loading, and any service failure is thrown out of this
                // constructor.
                Init(tirageIds);
            }

            #endregion

            #region Méthodes publiques
            /// <summary>
            /// RAZ des tirages et tarifs pour la duplication
            /// </summary>
            public void RAZIdTiragesEtTarifs()
            {
                // Used when duplicating. With every print and price id back at -1, the next save
                // adds a new print, new pricing prints and new price rows instead of changing the
                // existing ones.
                RAZIdTirages();
                RAZIdTarifs();
            }

            /// <summary>
            /// RAZ des tirages pour la duplication
            /// </summary>
            private void RAZIdTirages()
            {
                _Tirage.Id = -1;
                _TiragePackId = -1;
                _TirageMagasinId = -1;
                _TirageCBId = -1;
            }

            /// <summary>
            /// RAZ des tarifs pour la duplication
            /// </summary>
            private void RAZIdTarifs()
            {
                // The pack price keeps its amount and only loses its ids, so
                // GestionEnregistrementTarifs creates it again on the new pack print.
                _TarifPack.Id = -1;
                _TarifPack.TirageId = -1;
                // Each row goes through ModifierTarifMagasin so it lands on the to-save list,
                // which starts empty for rows loaded from the service. Rows that do not overlap
                // cut nothing when re-added, and the sort by minimum quantity puts each one back
                // at index i, so the index loop still visits every row once.
                for(int i = 0 ; i < TarifsMagasin.Count ; i++)
                {
                    Tarif t = TarifsMagasin[i];
                    t.Id = -1;
                    t.TirageId = -1;
                    ModifierTarifMagasin(t);
                }
                for (int i = 0; i < TarifsCB.Count; i++)
                {
                    Tarif t = TarifsCB[i];
                    t.Id = -1;
                    t.TirageId = -1;
                    ModifierTarifCB(t);
                }
            }

            /// <summary>
            /// Initialization
            /// </summary>
            /// <param name="tirageIds">liste des ids pour les tirages (utilisé pour les tarifs)</param>
            private void Init(List<int> tirageIds)
            {

                // Récupération des informations photographe
                Photographe p = _Service.GetPhotographer(_Demandeur, Settings.Default.LOGIN);

                // Récupération des channels
                _Channels = new List<Channel>(_Service.GetChannels(_Demandeur, p.Id));

                // Récupération des imprimantes
                _Imprimantes = new List<ImprimanteBorne>(_Service.GetImprimanteBorneList(_Demandeur));

                // Récupération des group de format produits
                _LstGrpFormat = new List<GroupeProduitPhotographe>(_Service.GetPhotographerProductGroups(_Demandeur, p.Id, GroupeProduitPhotographe.TypeGroupe.FORMAT));
                // Templates and ordinary prints use separate format and paper groups.
                // GroupesFormat and GroupesTypePapier choose between them from Tirage.Template at
                // read time.
                _LstGrpTypePapier = new List<GroupeProduitPhotographe>(_Service.GetPhotographerProductGroups(_Demandeur, p.Id, GroupeProduitPhotographe.TypeGroupe.TYPE_PAPIER));
                _LstGrpFormatTemplates = new List<GroupeProduitPhotographe>(_Service.GetPhotographerProductGroups(_Demandeur, p.Id, GroupeProduitPhotographe.TypeGroupe.TEMPLATE_FORMAT));
                _LstGrpTypePapierTemplates = new List<GroupeProduitPhotographe>(_Service.GetPhotographerProductGroups(_Demandeur, p.Id, GroupeProduitPhotographe.TypeGroupe.TEMPLATE_TYPE_PAPIER));

                _ImageTirages = new List<ImageTirage>(_Service.GetImageTirages(_Demandeur, false));
                _ImageTemplates = new List<ImageTirage>(_Service.GetImageTiragesTemplates(_Demandeur, false));
                _TemplateZenrotix = new List<TemplateZenrotix>(_Service.GetTemplatesZenrotix(_Demandeur, false));

                _OptionsPhotographe = new OptionsPhotographe(_Service, _Demandeur);
                // Options is null when the photographer's options cannot be loaded, so every
                // reader of Options must allow for null.
                if (!_OptionsPhotographe.ChargerOptions())
                {
                    _OptionsPhotographe = null;
                }

                // Thumbnails are collected by VignetteId, so each one is passed only once. When
                // two entries share an id, the first MD5 seen is kept. SortedList.Add throws on a
                // duplicate key, which is why every add is guarded.
                SortedList<int, string> listeImages = new SortedList<int, string>();
                foreach (ImageTirage imageTirage in _ImageTirages)
                {
                    if (listeImages.ContainsKey(imageTirage.ImageSD.VignetteId) == false)
                    {
                        listeImages.Add(imageTirage.ImageSD.VignetteId, imageTirage.ImageSD.MD5);
                    }
                    if (listeImages.ContainsKey(imageTirage.ImageHD.VignetteId) == false)
                    {
                        listeImages.Add(imageTirage.ImageHD.VignetteId, imageTirage.ImageHD.MD5);
                    }
                }
                if (_ImageTemplates != null)
                {
                    foreach (ImageTirage imageTemplate in _ImageTemplates)
                    {
                        if (listeImages.ContainsKey(imageTemplate.ImageSD.VignetteId) == false)
                        {
                            listeImages.Add(imageTemplate.ImageSD.VignetteId, imageTemplate.ImageSD.MD5);
                        }
                        if (listeImages.ContainsKey(imageTemplate.ImageHD.VignetteId) == false)
                        {
                            listeImages.Add(imageTemplate.ImageHD.VignetteId, imageTemplate.ImageHD.MD5);
                        }
                    }
                }
                AlbumsHelper.MettreAJourImages(_Demandeur, _Service, listeImages);

                // A new print is given the logged-in photographer; a print that already has one
                // keeps it.
                if (_Tirage.PhotographeId <= 0)
                {
                    _Tirage.PhotographeId = p.Id;
                }

                // Récupération de la liste des tarifs en prix
                _TarifsMagasin = new List<Tarif>();
                _TarifsCB = new List<Tarif>();

                // Récupération du tarif en packs
                _TarifPacks = -1;
                _TarifPack = new Tarif();
                _TarifPack.Id = -1;

                // Initialisation des deux listes de tarifs à enregistrer lors de l'enregistrement
                _TarifsMagasinAEnregistrer = new List<Tarif>();
                _TarifsMagasinASupprimer = new List<Tarif>();

                _EstPaiementEnLigneDisponible = p.OptionPaiementEnLigneDisponible;
                _TarifsCBAEnregistrer = new List<Tarif>();
                _TarifsCBASupprimer = new List<Tarif>();

                // Le tirage existe
                if (_Tirage.Id > 0)
                {
                    // Si la liste des ids tirages vaut null ou est vide
                    if(tirageIds == null) { tirageIds = new List<int>(); }
                    // Prices are looked up for every id in the list, which covers the print and
                    // its pricing copies. With no ids given, only the print's own id is used.
                    if (tirageIds.Count < 1)
                    {
                        tirageIds.Add(_Tirage.Id);
                    }
                    Tarif[] tarifs = _Service.GetPrintsTarifs(_Demandeur, tirageIds.ToArray());

                    // Parcours des tarifs associés aux tirages pour récupérer les tirages de tarification en packs/magasin/cb
                    foreach (Tarif t in tarifs)
                    {
                        // Tarif magasin
                        if (t.TypeDeTarif == Tarif.TypeTarif.MAGASIN)
                        {
                            // Each price kind lives on one pricing print. If rows of one kind come
                            // back with different print ids, the last one read wins. The pack kind
                            // likewise keeps only the last pack row read.
                            _TirageMagasinId = t.TirageId;
                            _TarifsMagasin.Add(t);
                        }

                        // Tarif CB
                        if (t.TypeDeTarif == Tarif.TypeTarif.CB)
                        {
                            _TirageCBId = t.TirageId;
                            _TarifsCB.Add(t);
                        }

                        // Tarif packs
                        if (t.TypeDeTarif == Tarif.TypeTarif.PACK)
                        {
                            _TiragePackId = t.TirageId;
                            Packs = t.CoutEnPacks;
                            _TarifPack = t;
                        }
                    }

                    // Tri des tarifs
                    TrierTarificationMagasin();
                    TrierTarificationCB();

                    // A pricing print id of -1 means none exists, so it counts as removable.
                    // Otherwise the server's list of deletable prints decides.
                    List<int> suppressiblePrints = new List<int>(_Service.GetDeletablePrints(_Demandeur, p.Id));
                    EstTarificationPacksSupprimable = (_TiragePackId == -1) || suppressiblePrints.Contains(_TiragePackId);
                    EstTarificationMagasinSupprimable = (_TirageMagasinId == -1) || suppressiblePrints.Contains(_TirageMagasinId);
                    EstTarificationCBSupprimable = (_TirageCBId == -1) || suppressiblePrints.Contains(_TirageCBId);
                }

                // Initialisation du channel
                _Channel = null;
                // The channel is matched on its number, not its id. When nothing matches, or the
                // print has no channel, an unsaved channel with id -1 is built from the print's
                // channel number. EnregistrerDonneesTirage adds it unless a printer is chosen.
                if (_Tirage.Channel > 0)
                {
                    foreach (Channel c in _Channels)
                    {
                        if (c.Numero == _Tirage.Channel)
                        {
                            _Channel = c;
                            break;
                        }
                    }
                }

                // Pas de channel ou pas trouvé
                if (_Channel == null)
                {
                    _Channel = new Channel();
                    _Channel.Id = -1;
                    _Channel.PhotographeId = p.Id;
                    _Channel.Numero = _Tirage.Channel;
                    _Channel.TauxReduction = 120;
                    _Channel.TauxCompression = 70;
                }

                _Imprimante = null;

                // The printer id is nullable, and null means no printer. _Imprimante also stays
                // null when the id matches no known printer.
                if (_Tirage.ImprimanteBorneId != null)
                {
                    foreach (ImprimanteBorne c in _Imprimantes)
                    {
                        if (c.Id == _Tirage.ImprimanteBorneId)
                        {
                            _Imprimante = c;
                            break;
                        }
                    }
                }
            }

            /// <summary>
            /// Méthode factorisant le code de gestion d'ajout de tarif en cas de découpe
            /// </summary>
            /// <param name="listeTarifs">Liste des tarifs</param>
            /// <param name="listeTarifsAEnregistrer">Liste desTarifs à enregistrer</param>
            /// <param name="listeTarifsASupprimer">Liste des Tarifs à supprimer</param>
            /// <param name="tarifAAjouter">Tarif à ajouter</param>
            private void GererAjoutTarif(List<Tarif> listeTarifs, List<Tarif> listeTarifsAEnregistrer, List<Tarif> listeTarifsASupprimer, Tarif tarifAAjouter)
            {
                // Out-of-range rows are dropped without a message: a negative price, a minimum
                // below 1 or a maximum above 9999. A minimum above the maximum is not checked
                // here.
                if (tarifAAjouter.CoutEnPrix < 0 || tarifAAjouter.QuantiteMinimale < 1 || tarifAAjouter.QuantiteMaximale > 9999)
                {
                    return;
                }

                // Three lists are kept in step. listeTarifs is the scale as shown, the to-save
                // list holds new or changed rows, and the to-delete list holds rows taken out of
                // the scale.
                if (!listeTarifsAEnregistrer.Contains(tarifAAjouter))
                {
                    listeTarifsAEnregistrer.Add(tarifAAjouter);
                }

                // Gestion découpe des tarifs de reproduction
                foreach (Tarif t in listeTarifs)
                {
                    // Si les quantités du tarif sont entièrement comprises dans les nouvelles quantités, il doit être supprimé
                    if (t.QuantiteMinimale >= tarifAAjouter.QuantiteMinimale && t.QuantiteMaximale <= tarifAAjouter.QuantiteMaximale)
                    {
                        // A row lying wholly inside the new range disappears. It goes to the
                        // to-delete list even if it was never saved; GestionSuppressionTarifs
                        // later skips rows without an id above zero.
                        if (listeTarifsAEnregistrer.Contains(t))
                        {
                            listeTarifsAEnregistrer.Remove(t);
                        }

                        listeTarifsASupprimer.Add(t);
                    }
                    // S'il y a une portion du tarif en commun avec le nouveau, il doit être modifié ou scindé en deux tarifs
                    else if (t.QuantiteMinimale <= tarifAAjouter.QuantiteMaximale && t.QuantiteMaximale >= tarifAAjouter.QuantiteMinimale)
                    {
                        if (!listeTarifsAEnregistrer.Contains(t))
                        {
                            listeTarifsAEnregistrer.Add(t);
                        }

                        // Si le tarif a une quantité supérieure à ajouter, diminuer quantité min du tarif
                        if (t.QuantiteMinimale < tarifAAjouter.QuantiteMinimale && t.QuantiteMaximale <= tarifAAjouter.QuantiteMaximale)
                        {
                            // Worked example: the scale is 1-20 and 21-9999, and 15-30 is added.
                            // The first row overlaps from below and becomes 1-14. The second
                            // overlaps from above and becomes 31-9999. The result is 1-14, 15-30,
                            // 31-9999.
                            t.QuantiteMaximale = tarifAAjouter.QuantiteMinimale - 1;
                        }
                        // Si le tarif a une quantité inférieure à ajouter, augmenter quantité max du tarif
                        else if (t.QuantiteMinimale >= tarifAAjouter.QuantiteMinimale && t.QuantiteMaximale > tarifAAjouter.QuantiteMaximale)
                        {
                            t.QuantiteMinimale = tarifAAjouter.QuantiteMaximale + 1;
                        }
                        // Si le nouveau tarif se situe à l'intérieur de celui en cours, on diminue la quantité min du tarif (qu'on clone) et on augmente la quantité max du second tarif (clone)
                        else if (t.QuantiteMinimale < tarifAAjouter.QuantiteMinimale && t.QuantiteMaximale > tarifAAjouter.QuantiteMaximale)
                        {
                            // Example: a single row 1-9999, and 10-49 is added. The row keeps 1-9,
                            // and a new row with the same type and price takes 50-9999, giving
                            // 1-9, 10-49, 50-9999. The new row has no print id yet; the save sets
                            // it.
                            Tarif tbis = new Tarif();
                            tbis.TypeDeTarif = t.TypeDeTarif;
                            tbis.QuantiteMinimale = tarifAAjouter.QuantiteMaximale + 1;
                            tbis.QuantiteMaximale = t.QuantiteMaximale;
                            tbis.CoutEnPrix = t.CoutEnPrix;

                            // The split row goes to the to-save list, not to listeTarifs, because
                            // listeTarifs is being enumerated and changing it here would throw.
                            // The loops below merge it in.
                            listeTarifsAEnregistrer.Add(tbis);
                            t.QuantiteMaximale = tarifAAjouter.QuantiteMinimale - 1;
                        }
                    }
                }

                // Ajout des tarifs qui ont été modifiés / créés
                foreach (Tarif t in listeTarifsAEnregistrer)
                {
                    if (!listeTarifs.Contains(t))
                    {
                        listeTarifs.Add(t);
                    }
                }

                // Suppression des tarifs issus de la découpe
                foreach (Tarif t in listeTarifsASupprimer)
                {
                    if (listeTarifs.Contains(t))
                    {
                        listeTarifs.Remove(t);
                    }
                }

                // Tri des tarifs
                Comparison<Tarif> comparison = new Comparison<Tarif>(tarifComparer);
                // The scale is sorted by minimum quantity after every change, and
                // EstTarificationCorrecte relies on that order.
                listeTarifs.Sort(comparison);
            }

            /// <summary>
            /// Compare les quantités minimum de deux tarifs
            /// </summary>
            /// <param name="t1">Premier tarif</param>
            /// <param name="t2">Deuxième tarif</param>
            /// <returns></returns>
            private int tarifComparer(Tarif t1, Tarif t2)
            {
                // Only the minimum quantity is compared, and List.Sort is not stable, so rows with
                // equal minimums keep no fixed order.
                return t1.QuantiteMinimale.CompareTo(t2.QuantiteMinimale);
            }

            /// <summary>
            /// Tri la tarification des CB
            /// </summary>
            public void TrierTarificationCB()
            {
                Comparison<Tarif> comparison = new Comparison<Tarif>(tarifComparer);

                if (_TarifsCB != null)
                {
                    _TarifsCB.Sort(comparison);
                }

                if (_TarifsCBAEnregistrer != null)
                {
                    _TarifsCBAEnregistrer.Sort(comparison);
                }
            }

            /// <summary>
            /// Tri la tarification des magasins
            /// </summary>
            public void TrierTarificationMagasin()
            {
                Comparison<Tarif> comparison = new Comparison<Tarif>(tarifComparer);

                if (_TarifsMagasin != null)
                {
                    _TarifsMagasin.Sort(comparison);
                }

                if (_TarifsMagasinAEnregistrer != null)
                {
                    _TarifsMagasinAEnregistrer.Sort(comparison);
                }
            }

            /// <summary>
            /// Ajoute un tarif à la liste des tarifs magasins en gérant les découpes le cas échéant
            /// </summary>
            /// <param name="t"></param>
            public void AjouterTarifMagasin(Tarif t)
            {
                GererAjoutTarif(_TarifsMagasin, _TarifsMagasinAEnregistrer, _TarifsMagasinASupprimer, t);
            }

            /// <summary>
            /// Ajoute un tarif à la liste des tarifs CB en gérant les découpes le cas échéant
            /// </summary>
            /// <param name="t"></param>
            public void AjouterTarifCB(Tarif t)
            {
                GererAjoutTarif(_TarifsCB, _TarifsCBAEnregistrer, _TarifsCBASupprimer, t);
            }

            /// <summary>
            /// Modifie un tarif dans la liste des tarifs magasin en le supprimant et en le rajoutant via la méthode AjouterTarifMagasin
            /// </summary>
            /// <param name="t"></param>
            public void ModifierTarifMagasin(Tarif t)
            {
                // The row is taken out of the scale first. If it stayed, it would lie wholly
                // inside its own range, and GererAjoutTarif would schedule it for deletion.
                _TarifsMagasin.Remove(t);
                AjouterTarifMagasin(t);
            }

            /// <summary>
            /// Modifie un tarif dans la liste des tarifs CB en le supprimant et en le rajoutant via la méthode AjouterTarifCB
            /// </summary>
            /// <param name="t"></param>
            public void ModifierTarifCB(Tarif t)
            {
                // Removed first for the same reason as in ModifierTarifMagasin.
                _TarifsCB.Remove(t);
                AjouterTarifCB(t);
            }

            /// <summary>
            /// Supprime un tarif dans la liste des tarifs magasin
            /// </summary>
            /// <param name="t"></param>
            public void SupprimerTarifMagasin(Tarif t)
            {
                // Only rows the service already knows (id above zero) need deleting on save; an
                // unsaved row is simply dropped.
                _TarifsMagasin.Remove(t);
                if (_TarifsMagasinAEnregistrer.Contains(t))
                {
                    _TarifsMagasinAEnregistrer.Remove(t);
                }
                if (t.Id > 0)
                {
                    _TarifsMagasinASupprimer.Add(t);
                }
            }

            /// <summary>
            /// Supprime un tarif dans la liste des tarifs CB
            /// </summary>
            /// <param name="t"></param>
            public void SupprimerTarifCB(Tarif t)
            {
                _TarifsCB.Remove(t);
                if (_TarifsCBAEnregistrer.Contains(t))
                {
                    _TarifsCBAEnregistrer.Remove(t);
                }
                if (t.Id > 0)
                {
                    _TarifsCBASupprimer.Add(t);
                }
            }

            /// <summary>
            /// Vérifie la correction des tarifs à enregistrer en base
            /// </summary>
            /// <returns></returns>
            public bool EstTarificationMagasinCorrecte()
            {
                return EstTarificationCorrecte(_TarifsMagasin);
            }

            /// <summary>
            /// Vérifie la correction des tarifs à enregistrer en base
            /// </summary>
            /// <returns></returns>
            public bool EstTarificationCBCorrecte()
            {
                return EstTarificationCorrecte(_TarifsCB);
            }

            /// <summary>
            /// Vérifie la correction des tarifs à enregistrer en base
            /// </summary>
            /// <returns></returns>
            private bool EstTarificationCorrecte(List<Tarif> tarifs)
            {

                // A missing or empty scale is never correct, so the save leaves that pricing print
                // unset.
                if (tarifs == null || tarifs.Count == 0)
                {
                    return false;
                }

                // The sorted scale must cover 1 to 9999 with no gap or overlap. Each row starts
                // one past the previous maximum and ends at or after its own start. Example: 1-9,
                // 10-49, 50-9999 passes, while 1-9, 11-9999 fails on the gap at 10.
                int min = 9999;
                int max = 1;
                int borneMin = -1;
                int borneMax = -1;
                foreach (Tarif t in tarifs)
                {
                    min = Math.Min(min, t.QuantiteMinimale);
                    max = Math.Max(max, t.QuantiteMaximale);

                    // Initialiser la borne du premier élément
                    if (borneMin == -1)
                    {
                        borneMin = t.QuantiteMinimale;
                        borneMax = t.QuantiteMaximale;

                        if (borneMin != 1 || borneMax < borneMin || borneMax > 9999)
                        {
                            return false;
                        }
                    }
                    else
                    {
                        // Les quantités min / max suivantes doivent se suivre
                        if (t.QuantiteMinimale != (borneMax + 1) || t.QuantiteMaximale < t.QuantiteMinimale || t.QuantiteMaximale > 9999)
                        {
                            return false;
                        }

                        borneMin = t.QuantiteMinimale;
                        borneMax = t.QuantiteMaximale;
                    }
                }

                // La première quantité doit être 1
                if (min != 1)
                {
                    return false;
                }
                // La denirère quantité doit être 9999
                if (max != 9999)
                {
                    return false;
                }

                // La dernière borne doit être 9999
                if (borneMax != 9999)
                {
                    return false;
                }

                return true;
            }

            /// <summary>
            /// Gestion de l'enregistrement du tirage et des pseudo-tirages associés
            /// </summary>
            /// <returns></returns>
            public bool GestionEnregistrementTirages()
            {
                // When a printer is chosen, the channel number is cleared before saving.
                if (_Tirage.ImprimanteBorneId != null)
                {
                    _Tirage.Channel = 0;
                }

                // Enregistrement/modification du tirage
                int result;
                bool success;
                // The main print is saved first so its id exists for the pricing copies below. The
                // new id is written back at once, so if a later step fails the print stays added
                // and a retry modifies it.
                if (_Tirage.Id <= 0)
                {
                    result = _Service.AddPrint(_Demandeur, _Tirage);
                    if (result <= 0)
                    {
                        MessageErreurEnregistrement = "Erreur lors de la création du tirage !";
                        return false;
                    }
                    _Tirage.Id = result;
                }
                else
                {
                    success = _Service.ModifyPrint(_Demandeur, _Tirage);
                    if (!success)
                    {
                        MessageErreurEnregistrement = "Erreur lors de la modification du tirage !";
                        return false;
                    }
                }

                // Tarification à la pack
                if (_TiragePackId <= 0 && _TarifPacks >= 0)
                {
                    // Le tirage actuel n'est pas le bon pour la tarification => Duplication
                    if (_TirageCBId == _Tirage.Id || _TirageMagasinId == _Tirage.Id)
                    {
                        // Each price kind needs a print of its own. Pack, shop and card are served
                        // in that order: the first takes the main print, and later ones get a
                        // copy. Example: a new print with a pack price and correct shop and card
                        // scales ends with the pack on the main print and shop and card on two
                        // copies.
                        _TiragePackId = _Service.DuplicatePrint(_Demandeur, _Tirage.Id);
                        if (_TiragePackId <= 0)
                        {
                            MessageErreurEnregistrement = "Erreur lors de la création du tirage - packs !";
                            return false;
                        }
                    }
                    // Le tirage actuel est déjà utilisé => Utilisation de l'id actuel de tirage
                    else
                    {
                        _TiragePackId = _Tirage.Id;
                    }
                }

                // Duplication des tirages magasins et CB
                if (_TirageMagasinId <= 0 && EstTarificationMagasinCorrecte() && TarifsMagasin.Count > 0)
                {
                    // Le tirage actuel n'est pas le bon pour la tarification => Duplication
                    if (_TiragePackId == _Tirage.Id || _TirageCBId == _Tirage.Id)
                    {
                        // An incorrect or empty shop scale leaves the shop pricing print unset
                        // rather than failing the save. The card scale below is handled the same
                        // way.
                        _TirageMagasinId = _Service.DuplicatePrint(_Demandeur, _Tirage.Id);
                        if (_TirageMagasinId <= 0)
                        {
                            MessageErreurEnregistrement = "Erreur lors de la création du tirage - magasin !";
                            return false;
                        }
                    }
                    // Le tirage actuel est déjà utilisé => Utilisation de l'id actuel de tirage
                    else
                    {
                        _TirageMagasinId = _Tirage.Id;
                    }
                }
                if (_TirageCBId <= 0 && EstTarificationCBCorrecte() && TarifsCB.Count > 0)
                {
                    // Le tirage actuel n'est pas le bon pour la tarification => Duplication
                    if (_TiragePackId == _Tirage.Id || _TirageMagasinId == _Tirage.Id)
                    {
                        _TirageCBId = _Service.DuplicatePrint(_Demandeur, _Tirage.Id);
                        if (_TirageCBId <= 0)
                        {
                            MessageErreurEnregistrement = "Erreur lors de la création du tirage - CB !";
                            return false;
                        }
                    }
                    // Le tirage actuel est déjà utilisé => Utilisation de l'id actuel de tirage
                    else
                    {
                        _TirageCBId = _Tirage.Id;
                    }
                }

                return true;
            }

            /// <summary>
            /// Gestion de l'enregistrement des tarifs : ajout ou modification
            /// </summary>
            /// <returns></returns>
            public bool GestionEnregistrementTarifs(List<Tarif> tarifs)
            {
                // Nothing to send counts as success.
                if (tarifs == null || tarifs.Count == 0)
                {
                    return true;
                }

                List<Tarif> tarifsInsert = new List<Tarif>();
                List<Tarif> tarifsUpdate = new List<Tarif>();

                // Tri des tarifs à insérer et à modifier
                foreach (Tarif t in tarifs)
                {
                    // Rows without an id above zero are inserted and the rest are updated. Inserts
                    // run first, and the first failure stops the rest.
                    if (t.Id <= 0)
                    {
                        tarifsInsert.Add(t);
                    }
                    else
                    {
                        tarifsUpdate.Add(t);
                    }
                }

                bool success;

                // Inserer les tarifs à insérer
                if (tarifsInsert.Count > 0)
                {
                    success = _Service.AddTarifs(_Demandeur, tarifsInsert.ToArray());
                    if (!success)
                    {
                        MessageErreurEnregistrement = "L'enregistrement de la tarification a échoué !";
                        return false;
                    }
                }

                // Modifier les tarifs existant
                if (tarifsUpdate.Count > 0)
                {
                    success = _Service.ModifyTarifs(_Demandeur, tarifsUpdate.ToArray());
                    if (!success)
                    {
                        MessageErreurEnregistrement = "La modification de la tarification a échoué !";
                        return false;
                    }
                }
                return true;
            }

            /// <summary>
            /// Gestion de la suppression des tarifs
            /// </summary>
            /// <returns></returns>
            public bool GestionSuppressionTarifs(List<Tarif> tarifs)
            {
                if (tarifs != null && tarifs.Count > 0)
                {
                    // Rows that were never saved are skipped. If none remain, no call is made and
                    // the result is success.
                    List<int> tarifIds = new List<int>();
                    for (int i = 0; i < tarifs.Count; i++)
                    {
                        if (tarifs[i].Id > 0)
                        {
                            tarifIds.Add(tarifs[i].Id);
                        }
                    }

                    // Supprimer les tarifs à supprimer
                    if (tarifIds.Count > 0)
                    {
                        bool success = _Service.DeleteTarifs(_Demandeur, tarifIds.ToArray());
                        if (!success)
                        {
                            MessageErreurEnregistrement = "La suppression de la tarification a échoué !";
                        }

                        return success;
                    }
                }
                return true;
            }

            /// <summary>
            /// Gestion des tarifs
            /// </summary>
            /// <returns></returns>
            public bool GestionEnregistrementTarifs()
            {
                try
                {
                    // Si le tarif est nul on instancie un tarif à enregistrer
                    if (_TarifPack == null && _TarifPacks >= 0)
                    {
                        _TarifPack = new Tarif();
                        _TarifPack.Id = -1;
                    }

                    // Enregistre le tarif en pack si nécessaire
                    if (_TarifPack.Id <= 0 && _TarifPacks >= 0)
                    {
                        // A pack price of zero or more means pack pricing is wanted. A new pack
                        // row always covers quantities 1 to 9999 and goes on _TiragePackId, which
                        // GestionEnregistrementTirages must have set before this runs.
                        _TarifPack.CoutEnPacks = _TarifPacks;
                        _TarifPack.TypeDeTarif = Tarif.TypeTarif.PACK;
                        _TarifPack.TirageId = _TiragePackId;
                        _TarifPack.QuantiteMinimale = 1;
                        _TarifPack.QuantiteMaximale = 9999;
                        _TarifPack.Id = _Service.AddTarif(_Demandeur, _TarifPack);
                        if (_TarifPack.Id <= 0)
                        {
                            MessageErreurEnregistrement = "Erreur lors de la création du tarif en pack du tirage !";
                            return false;
                        }
                    }

                    // Modifie le tarif en packs
                    if (_TarifPack.Id > 0 && _TarifPacks >= 0)
                    {
                        // Right after creation the amount already matches, so no second call is
                        // made. A saved row is updated only when its amount changed.
                        if (_TarifPack.CoutEnPacks != _TarifPacks)
                        {
                            _TarifPack.CoutEnPacks = _TarifPacks;
                            bool b = _Service.ModifyTarif(_Demandeur, _TarifPack);
                            if (!b)
                            {
                                MessageErreurEnregistrement = "Erreur lors de la modification du tarif en pack du tirage !";
                                return false;
                            }
                        }
                    }

                    // Supprime le tarif en packs
                    if (_TarifPack.Id > 0 && _TarifPacks < 0)
                    {
                        // A negative pack price means pack pricing was removed. Its row is deleted
                        // here, and the pack print is deleted in GestionSuppressionTirages.
                        bool b = _Service.DeleteTarif(_Demandeur, _TarifPack.Id);
                        if (!b)
                        {
                            MessageErreurEnregistrement = "Erreur lors de la suppression du tarif en pack du tirage !";
                            return false;
                        }
                    }

                    // Associer les tarifs à enregistrer au bon tirage
                    foreach (Tarif t in _TarifsMagasinAEnregistrer)
                    {
                        // Rows are attached to the shop pricing print only now, because that print
                        // may have just been created as a copy. This is also where split rows made
                        // by GererAjoutTarif get their print id.
                        t.TirageId = _TirageMagasinId;
                    }

                    // Enregistrement des tarifs du tirage magasins
                    bool success = GestionEnregistrementTarifs(_TarifsMagasinAEnregistrer);
                    if (!success)
                    {
                        return false;
                    }

                    // Suppression des tarifs
                    success = GestionSuppressionTarifs(_TarifsMagasinASupprimer);
                    if (!success)
                    {
                        return false;
                    }

                    // Associer les tarifs à enregistrer au bon tirage
                    foreach (Tarif t in _TarifsCBAEnregistrer)
                    {
                        t.TirageId = _TirageCBId;
                    }

                    // Enregistrement des tarifs du tirage CB
                    success = GestionEnregistrementTarifs(_TarifsCBAEnregistrer);
                    if (!success)
                    {
                        return false;
                    }

                    // Suppression des tarifs
                    success = GestionSuppressionTarifs(_TarifsCBASupprimer);
                    if (!success)
                    {
                        return false;
                    }

                    return true;
                }
                catch (Exception ex)
                {
                    // Any exception becomes a false result with a message; nothing is thrown to
                    // the caller.
                    MessageErreurEnregistrement = "Une erreur est survenue lors de l'enregistrement des tarifs ! \n Détails de l'erreur : " + ex.Message + " - " + ex.StackTrace;
                    return false;
                }
            }

            /// <summary>
            /// Gestion de la suppression des tirages
            /// </summary>
            /// <returns></returns>
            public bool GestionSuppressionTirages()
            {
                try
                {
                    // Supprimer le tirage détail à la pack si les champs ne sont pas renseignés
                    if (_TiragePackId > 0 && _TarifPacks < 0)
                    {
                        // A pricing print is removed once its kind is empty: a negative pack
                        // price, or no shop or card rows left. The service results are not
                        // checked, so this step fails only on an exception.
                        _Service.DeletePrint(_Demandeur, _TiragePackId);
                    }

                    // Supprimer le tirage détail magasins si les champs ne sont pas renseignés
                    if (_TirageMagasinId > 0 && _TarifsMagasin.Count == 0)
                    {
                        _Service.DeletePrint(_Demandeur, _TirageMagasinId);
                    }

                    // Supprimer le tirage détail CB si les champs ne sont pas renseignés
                    if (_TirageCBId > 0 && _TarifsCB.Count == 0)
                    {
                        _Service.DeletePrint(_Demandeur, _TirageCBId);
                    }

                    return true;
                }
                catch (Exception ex)
                {
                    MessageErreurEnregistrement = "Une erreur est survenue lors de la suppression des tirages ! \n Détails de l'erreur : " + ex.Message + " - " + ex.StackTrace;
                    return false;
                }
            }

            /// <summary>
            /// Gestion de l'enregistrement des données
            /// </summary>
            /// <returns></returns>
            public bool EnregistrerDonneesTirage()
            {
                // Without a worker, no progress is reported.
                return EnregistrerDonneesTirage(null);
            }

            /// <summary>
            /// Gestion de l'enregistrement des données
            /// </summary>
            /// <returns></returns>
            public bool EnregistrerDonneesTirage(BackgroundWorker bgWorker)
            {
                try
                {
                    // The worker must have WorkerReportsProgress set, or ReportProgress throws and
                    // the save is reported as failed. The steps run in a fixed order: channel,
                    // prints, prices, then print removal. Progress 5, 20, 50, 80 and 100 marks
                    // each step.
                    if (bgWorker != null)
                    {
                        bgWorker.ReportProgress(5);
                    }

                    if (_Imprimante == null)
                    {
                        // Ajout du channel s'il n'existe pas déjà
                        if (_Channel.Id <= 0)
                        {
                            // The channel is added only when no printer is chosen and it is not
                            // saved yet. Its new id is kept, so a second save does not add it
                            // again.
                            int result = _Service.AddChannel(_Demandeur, _Channel);
                            if (result < 0)
                            {
                                MessageErreurEnregistrement = "L'insertion du channel a échoué.";
                                return false;
                            }
                            _Channel.Id = result;
                        }
                    }

                    if (bgWorker != null)
                    {
                        bgWorker.ReportProgress(20);
                    }

                    // Gestion enregistrement des tirages tarification
                    bool success = GestionEnregistrementTirages();
                    if (!success)
                    {
                        return false;
                    }

                    if (bgWorker != null)
                    {
                        bgWorker.ReportProgress(50);
                    }

                    // Gestion enregistrement des tarifs des tirages
                    success = GestionEnregistrementTarifs();
                    if (!success)
                    {
                        return false;
                    }

                    if (bgWorker != null)
                    {
                        bgWorker.ReportProgress(80);
                    }

                    // Gestion suppression des tirages si besoin
                    success = GestionSuppressionTirages();
                    if (!success)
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
                    if (LOGGER.IsErrorEnabled)
                    {
                        LOGGER.Error("ERRNO 7204", ex);
                    }

                    MessageErreurEnregistrement = "Une erreur est survenue lors de l'enregistrement des données ! \n Détails de l'erreur : " + ex.Message + " - " + ex.StackTrace;

                    return false;
                }
            }

            #endregion

            #region Propriétés

            /// <summary>
            /// Channels
            /// </summary>
            public List<Channel> Channels
            {
                get
                {
                    return _Channels;
                }
            }

            /// <summary>
            /// Imprimantes de photographes
            /// </summary>
            public List<ImprimanteBorne> Imprimantes
            {
                get
                {
                    return _Imprimantes;
                }
            }

            /// <summary>
            /// ImageTirages
            /// </summary>
            public List<ImageTirage> ImageTirages
            {
                get
                {
                    return _ImageTirages;
                }
            }

            /// <summary>
            /// ImageTirages
            /// </summary>
            public List<ImageTirage> ImageTemplates
            {
                get
                {
                    return _ImageTemplates;
                }
            }

            /// <summary>
            /// Templates de tirages
            /// </summary>
            public List<TemplateZenrotix> Templates
            {
                get
                {
                    return _TemplateZenrotix;
                }
            }

            /// <summary>
            /// Le tirage
            /// </summary>
            public Tirage Tirage
            {
                get
                {
                    return _Tirage;
                }
            }

            /// <summary>
            /// Le channel
            /// </summary>
            public Channel Channel
            {
                get
                {
                    return _Channel;
                }
                set
                {
                    _Channel = value;
                }
            }

            /// <summary>
            /// L'imprimante
            /// </summary>
            public ImprimanteBorne Imprimante
            {
                get
                {
                    return _Imprimante;
                }
                set
                {
                    _Imprimante = value;
                }
            }

            /// <summary>
            /// Les groupes de formats de produits
            /// </summary>
            public List<GroupeProduitPhotographe> GroupesFormat
            {
                get
                {
                    // Read on every call, so changing Tirage.Template switches the list for later
                    // reads.
                    if (!_Tirage.Template)
                    {
                        return _LstGrpFormat;
                    }
                    else
                    {
                        return _LstGrpFormatTemplates;
                    }
                }
            }

            /// <summary>
            /// Les groupes de type de papier de produits
            /// </summary>
            public List<GroupeProduitPhotographe> GroupesTypePapier
            {
                get
                {
                    if (!_Tirage.Template)
                    {
                        return _LstGrpTypePapier;
                    }
                    else
                    {
                        return _LstGrpTypePapierTemplates;
                    }
                }
            }

            /// <summary>
            /// Packs
            /// </summary>
            public int Packs
            {
                get
                {
                    // -1 means no pack pricing. Init starts at -1 and takes the loaded pack row's
                    // amount when there is one.
                    return _TarifPacks;
                }
                set
                {
                    _TarifPacks = value;
                }
            }

            /// <summary>
            /// La tarification des prix magasin associée au tirage
            /// </summary>
            public List<Tarif> TarifsMagasin
            {
                get
                {
                    return _TarifsMagasin;
                }
            }

            /// <summary>
            /// La tarification des prix CB associée au tirage
            /// </summary>
            public List<Tarif> TarifsCB
            {
                get
                {
                    return _TarifsCB;
                }
            }

            /// <summary>
            /// Options du photographe
            /// </summary>
            public OptionsPhotographe Options
            {
                get
                {
                    return _OptionsPhotographe;
                }
            }


            /// <summary>
            /// Indique si l'onglet de tarification en packs peut-être supprimé
            /// </summary>
            public bool EstTarificationPacksSupprimable
            {
                get
                {
                    // A new print can always have its pack pricing removed, whatever flag was set.
                    return (_EstTarificationPacksSupprimable || _Tirage.Id <= 0);
                }
                set
                {
                    _EstTarificationPacksSupprimable = value;
                }
            }

            /// <summary>
            /// Indique si l'onglet de tarification magasin peut-être supprimé
            /// </summary>
            public bool EstTarificationMagasinSupprimable
            {
                get
                {
                    // The stored flag only matters for a saved print that already has a shop
                    // pricing print.
                    return (_EstTarificationMagasinSupprimable || _Tirage.Id <= 0 || _TirageMagasinId <= 0);
                }
                set
                {
                    _EstTarificationMagasinSupprimable = value;
                }
            }

            /// <summary>
            /// Indique si l'onglet de tarification CB peut-être supprimé
            /// </summary>
            public bool EstTarificationCBSupprimable
            {
                get
                {
                    // The stored flag only matters for a saved print that already has a card
                    // pricing print.
                    return (_EstTarificationCBSupprimable || _Tirage.Id <= 0 || _TirageCBId <= 0);
                }
                set
                {
                    _EstTarificationCBSupprimable = value;
                }
            }

            /// <summary>
            /// Indicate if Pay online option is disponible
            /// </summary>
            public bool EstPaiementEnLigneDisponible
            {
                get { return _EstPaiementEnLigneDisponible; }
            }

            /// <summary>
            /// Message d'erreur de l'enregistrement
            /// </summary>
            public string MessageErreurEnregistrement
            {
                get
                {
                    return _MessageErreurEnregistrement;
                }
                set
                {
                    _MessageErreurEnregistrement = value;
                }
            }

            /// <summary>
            /// Ecart justifié
            /// </summary>
            public bool FdpcIgnore
            {
                get
                {
                    // Reads and writes go straight to the print, so the value is saved with it.
                    return _Tirage.FdpcIgnore;
                }
                set
                {
                    _Tirage.FdpcIgnore = value;
                }
            }

            /// <summary>
            /// Nombre de tirages executés lors de la tarification à la pack
            /// </summary>
            public int? PackQty
            {
                get
                {
                    return _Tirage.PackQty;
                }
                set
                {
                    _Tirage.PackQty = value;
                }
            }
            #endregion
        }
    }
}
