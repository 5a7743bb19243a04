// The stand-in of the back-end service NorroVelService.svc: accounts (photographer, consumers, kiosks), addresses,
// messages, packs, the photographer's options, settings, conditions, logo and price list, subcontracting, and the
// service's own calls (version, date, error log).
using System;
using System.Collections.Generic;
using System.Linq;
using Zenrotix.TelriTia.ServiceClient.Service;

namespace NorroVelService
{
    public partial class Service
    {
        // ---- sign-in ----
        /// <summary>The callers send the login and the plain password (the Demandeur carries the "V1_..._V1" form).</summary>
        public bool Login(Demandeur demandeur, string login, string password)
        {
            return M.Existe<Compte>(c => c.Login == login && c.Password == password)
                || M.Existe<Consommateur>(c => c.Login == login && c.Password == password && c.CompteActif);
        }

        public bool ExistLogin(Demandeur demandeur, string login)
        {
            return M.Existe<Compte>(c => string.Equals(c.Login, login, StringComparison.OrdinalIgnoreCase))
                || M.Existe<Consommateur>(c => string.Equals(c.Login, login, StringComparison.OrdinalIgnoreCase));
        }

        public string GetVersion() { return typeof(Service).Assembly.GetName().Name + " " + typeof(Service).Assembly.GetName().Version; }

        public DateTime GetDateDB() { return DateTime.Now; }

        public void AddErrorLogInfo(Demandeur demandeur, string modulename, string version, string message, string stackTrace, int level)
        {
            M.Ajouter(new Erreur { Date = DateTime.Now, Login = demandeur == null ? null : demandeur.Login, Module = modulename, Version = version, Message = message, Pile = stackTrace, Niveau = level });
        }

        // ---- photographer ----
        public Photographe GetPhotographer(Demandeur demandeur, string login)
        {
            Compte c = M.Liste<Compte>().Find(x => x.Login == login);
            return c == null ? null : M.Lire<Photographe>(c.PhotographeId);
        }

        public Photographe GetPhotographerById(Demandeur demandeur, int id) { return M.Lire<Photographe>(id); }

        public bool ModifyPhotographer(Demandeur demandeur, Photographe photographe) { return M.Modifier(photographe); }

        public void ModifyPhotographerAddressId(Demandeur demandeur, int photographeId, int adresseId)
        {
            M.Changer<Photographe>(photographeId, p => p.AdresseMagasinId = adresseId);
        }

        public bool ModifyPhotographerPaymentParameters3(Demandeur demandeur, int photographeId, Photographe.TypePaiementEnLigne paiementEnLigne, string identifiant, string motDePasse, string signature)
        {
            return M.Changer<Photographe>(photographeId, p =>
            {
                p.TypePaiementADistance = paiementEnLigne;
                p.PaymentParam1 = identifiant;
                p.PaymentParam2 = motDePasse;
                p.PaymentParam3 = signature;
                if (paiementEnLigne == Photographe.TypePaiementEnLigne.PayPal)
                {
                    p.LoginPayPalAPI = identifiant;
                    p.PasswordPayPalAPI = motDePasse;
                    p.SignaturePayPalAPI = signature;
                }
            });
        }

        public string GetConditionsGeneralesById(Demandeur demandeur, int id) { return Liens("CG", id).Select(l => l.Texte).FirstOrDefault(); }

        public string GetConditionsVenteById(Demandeur demandeur, int id) { return Liens("CV", id).Select(l => l.Texte).FirstOrDefault(); }

        public bool ModifyPhotographerCGId(Demandeur demandeur, int photographeId, string conditionsGenerales)
        {
            if (M.Lire<Photographe>(photographeId) == null) return false;
            Remplacer("CG", photographeId, 0, conditionsGenerales);
            return true;
        }

        public bool ModifyPhotographerConditionsVenteId(Demandeur demandeur, int photographeId, string conditionsVente)
        {
            if (M.Lire<Photographe>(photographeId) == null) return false;
            Remplacer("CV", photographeId, 0, conditionsVente);
            return true;
        }

        /// <summary>The purchased option modules (PAYPAL, BOOK, TEMPLATE, ASSISTANT, MAIL, SUB CONT...) of the photographer.</summary>
        public Module[] GetOptionsPhotographe(Demandeur demandeur, int id)
        {
            return M.Trouver<ModuleAchete>(m => m.PhotographeId == id).Select(m => new Module { Code = m.Code }).ToArray();
        }

        public PhotographeConfig GetPhotographerConfig(Demandeur demandeur, int id)
        {
            return M.Lire<PhotographeConfig>(id) ?? new PhotographeConfig { PhotId = id };
        }

        public void SetPhotographerConfig(Demandeur demandeur, PhotographeConfig photographeConfig)
        {
            M.Supprimer<PhotographeConfig>(photographeConfig.PhotId);
            M.Inserer(photographeConfig);
        }

        /// <summary>
        /// A stored image of the photographer (logo, price list) against the caller's copy (md5): null when the caller's
        /// copy is current (or both have none), an empty image when the photographer has none any more.
        /// </summary>
        private Vignette VignettePhotographe(string genre, int photographeId, string md5)
        {
            Lien l = Liens(genre, photographeId).FirstOrDefault();
            Vignette v = l == null ? null : M.Lire<Vignette>(l.B);
            if (v == null)
                return md5 == null || md5 == "DELETED" ? null : new Vignette { Image = new byte[0], MD5 = "DELETED" };
            return v.MD5 == md5 ? null : v;
        }

        public Vignette GetPhotographerLogo(Demandeur demandeur, int photographeId, string md5) { return VignettePhotographe("Logo", photographeId, md5); }

        public Vignette GetPhotographerPriceList(Demandeur demandeur, int photographeId, string md5) { return VignettePhotographe("Tarifs", photographeId, md5); }

        public void SetPhotographerPriceList(Demandeur demandeur, int photographeId, Vignette vignette)
        {
            foreach (Lien l in Liens("Tarifs", photographeId)) M.Supprimer<Vignette>(l.B);
            Delier("Tarifs", photographeId);
            if (vignette == null || vignette.Image == null || vignette.Image.Length == 0) return;
            vignette.MD5 = Magasin.MD5De(vignette.Image);
            Lier("Tarifs", photographeId, M.Ajouter(vignette));
        }

        // ---- subcontracting ----
        public Photographe[] GetPhotographersSousTraites(Demandeur demandeur, int id)
        {
            return Liens("SousTraite", id).Select(l => M.Lire<Photographe>(l.B)).Where(p => p != null).ToArray();
        }

        public Dictionary<int, Adresse> GetAddressPhotographesSousTraites(Demandeur demandeur, int id)
        {
            return GetPhotographersSousTraites(demandeur, id).ToDictionary(p => p.Id, p => M.Lire<Adresse>(p.AdresseMagasinId));
        }

        public Dictionary<int, int[]> GetAlbumsIdPhotographesSousTraites(Demandeur demandeur, int id)
        {
            return GetPhotographersSousTraites(demandeur, id).ToDictionary(p => p.Id,
                p => M.Liste<AlbumPhotographe>().Where(a => a.PhotographeId == p.Id).Select(a => a.AlbumPhotographeId).ToArray());
        }

        // ---- addresses ----
        public int AddAddress(Demandeur demandeur, Adresse adresse) { return M.Ajouter(adresse); }

        public Adresse GetAddress(Demandeur demandeur, int id) { return M.Lire<Adresse>(id); }

        public bool ModifyAddress(Demandeur demandeur, Adresse adresse) { return M.Modifier(adresse); }

        public void DeleteAddress(Demandeur demandeur, int id) { M.Supprimer<Adresse>(id); }

        /// <summary>The consumer's billing address, or his home address when he has none.</summary>
        public Adresse GetAddressFacturationOuDomicile(Demandeur demandeur, int id)
        {
            Consommateur c = M.Lire<Consommateur>(id);
            if (c == null) return null;
            return M.Lire<Adresse>(c.AdresseFacturationId > 0 ? c.AdresseFacturationId : c.AdresseCouranteId);
        }

        /// <summary>The consumer's home address and the delivery addresses of his orders.</summary>
        public Adresse[] GetConsumerShippingAddresses(Demandeur demandeur, int id)
        {
            Consommateur c = M.Lire<Consommateur>(id);
            if (c == null) return new Adresse[0];
            IEnumerable<int> ids = new[] { c.AdresseCouranteId }.Concat(M.Liste<Commande>().Where(x => x.ConsommateurId == id).Select(x => x.AdresseLivraisonId));
            return ids.Where(i => i > 0).Distinct().Select(i => M.Lire<Adresse>(i)).Where(a => a != null).ToArray();
        }

        // ---- consumers and kiosks ----
        public int AddConsumer(Demandeur demandeur, Consommateur consommateur)
        {
            if (!string.IsNullOrEmpty(consommateur.Login) && ExistLogin(demandeur, consommateur.Login)) return -1;
            // The account belongs to the signed-in photographer (the back office sends no photographer id).
            Photographe p = consommateur.PhotographeId > 0 || demandeur == null ? null : GetPhotographer(demandeur, demandeur.Login);
            if (p != null) consommateur.PhotographeId = p.Id;
            int id = M.Ajouter(consommateur);
            M.Inserer(new CreationCompte { Id = id, Date = DateTime.Now });
            return id;
        }

        public Consommateur GetConsumer(Demandeur demandeur, int id) { return M.Lire<Consommateur>(id); }

        public Consommateur GetConsumerByLogin(Demandeur demandeur, string login)
        {
            return M.Trouver<Consommateur>(c => c.Login == login).FirstOrDefault();
        }

        public void ModifyConsumer(Demandeur demandeur, Consommateur consommateur) { M.Modifier(consommateur); }

        public void ModifyConsumerActif(Demandeur demandeur, int consommateurId, bool actif)
        {
            M.Changer<Consommateur>(consommateurId, c => c.CompteActif = actif);
        }

        public bool DeleteConsumer(Demandeur demandeur, int id)
        {
            M.Supprimer<Lien>(l => (l.Genre == "AssoAlbum" || l.Genre == "AssoTirage" || l.Genre == "Pack") && l.A == id);
            M.Supprimer<CreationCompte>(id);
            return M.Supprimer<Consommateur>(id);
        }

        public Consommateur[] GetBornesParModeComm(Demandeur demandeur, int photographeId, char type)
        {
            return M.Trouver<Consommateur>(c => c.PhotographeId == photographeId && c.BorneModeCommunication == type).ToArray();
        }

        public bool BorneActiveCheck(Demandeur demandeur, int id)
        {
            return M.Existe<Consommateur>(c => c.Id == id && c.CompteActif);
        }

        private IEnumerable<Consommateur> Consommateurs(int photographeId, string nom, string prenom, char typeCons)
        {
            Func<string, string, bool> commence = (v, f) => string.IsNullOrEmpty(f) || (v ?? "").StartsWith(f, StringComparison.OrdinalIgnoreCase);
            return M.Trouver<Consommateur>(c => c.PhotographeId == photographeId && (typeCons == '\0' || typeCons == ' ' || c.TypeCons == typeCons)
                                                && commence(c.Nom, nom) && commence(c.Prenom, prenom));
        }

        private InfoClient Info(Consommateur c)
        {
            Adresse a = M.Lire<Adresse>(c.AdresseCouranteId) ?? new Adresse();
            CreationCompte cc = M.Lire<CreationCompte>(c.Id);
            return new InfoClient
            {
                Id = c.Id, Nom = c.Nom, Prenom = c.Prenom, CompteActif = c.CompteActif, SoldePacks = c.SoldePacks,
                Telephone = a.Telephone, Ville = a.Ville, CompteDateCrea = cc == null ? DateTime.MinValue : cc.Date,
            };
        }

        public InfoClient GetInfoConsumer(Demandeur demandeur, int id)
        {
            Consommateur c = M.Lire<Consommateur>(id);
            return c == null ? null : Info(c);
        }

        public InfoClient[] GetInfoConsumers(Demandeur demandeur, int photographeId, string nomClient, string prenomClient, char typeCons)
        {
            return Consommateurs(photographeId, nomClient, prenomClient, typeCons).Select(Info).ToArray();
        }

        public int GetInfoNbConsumers(Demandeur demandeur, int photographeId, string nomClient, string prenomClient, char typeCons)
        {
            return Consommateurs(photographeId, nomClient, prenomClient, typeCons).Count();
        }

        /// <summary>The export rows of the photographer's consumers, by pages: the next ones after the consumer id given (0 first).</summary>
        public InfoExportClient[] GetInfoExportConsumers(Demandeur demandeur, int photographeId, int consommateurId, char typeCons)
        {
            return Consommateurs(photographeId, null, null, typeCons).Where(c => c.Id > consommateurId).OrderBy(c => c.Id).Take(100).Select(c =>
            {
                Adresse a = M.Lire<Adresse>(c.AdresseCouranteId) ?? new Adresse();
                Adresse f = M.Lire<Adresse>(c.AdresseFacturationId) ?? new Adresse();
                List<Commande> cmds = M.Trouver<Commande>(x => x.ConsommateurId == c.Id);
                List<LigneDeCommande> lignes = M.Trouver<LigneDeCommande>(l => cmds.Exists(x => x.Id == l.CommandeId));
                return new InfoExportClient
                {
                    Id = c.Id, Login = c.Login, Nom = c.Nom, Prenom = c.Prenom, Numero = c.Numero, Email = c.Email,
                    CompteActif = c.CompteActif, CompteComiteEntreprise = c.CompteComiteEntreprise, SoldePacks = c.SoldePacks,
                    BorneIp = c.BorneIP, BorneModeComm = c.BorneModeCommunication.ToString(), TypeTirages = c.TypeTarif,
                    AdresseCouranteIdentite = a.Identite, AdresseCouranteRue = a.Rue, AdresseCouranteCodePostal = a.CodePostal,
                    AdresseCouranteVille = a.Ville, AdresseCourantePays = a.Pays, AdresseCouranteTelephone = a.Telephone, AdresseCouranteBoitePostale = a.BoitePostale,
                    AdresseFacturationIdentite = f.Identite, AdresseFacturationRue = f.Rue, AdresseFacturationCodePostal = f.CodePostal,
                    AdresseFacturationVille = f.Ville, AdresseFacturationPays = f.Pays, AdresseFacturationTelephone = f.Telephone, AdresseFacturationBoitePostale = f.BoitePostale,
                    NombreCommandes = cmds.Count,
                    DateDerniereCommande = cmds.Count == 0 ? DateTime.MinValue : cmds.Max(x => x.DateCommande),
                    NombreFichiers = lignes.Count,
                    TailleFichiers = lignes.Sum(l => l.TailleImage),
                    MontantTotalEuros = lignes.Sum(l => l.UnitePrix * l.Quantite),
                    MontantTotalPacks = lignes.Sum(l => l.UnitePacks * l.Quantite),
                };
            }).ToArray();
        }

        // ---- packs ----
        public int AddPack(Demandeur demandeur, int consommateurId, int packs)
        {
            if (!M.Changer<Consommateur>(consommateurId, c => c.SoldePacks += packs)) return -1;
            int id = M.Ajouter(new Pack { Date = DateTime.Now, Packs = packs });
            Lier("Pack", consommateurId, id);
            return id;
        }

        public Pack[] GetPacks(Demandeur demandeur, int id)
        {
            return Liens("Pack", id).Select(l => M.Lire<Pack>(l.B)).Where(p => p != null).ToArray();
        }

        public bool DeletePack(Demandeur demandeur, int id)
        {
            Pack p = M.Lire<Pack>(id);
            Lien l = M.Liste<Lien>().Find(x => x.Genre == "Pack" && x.B == id);
            if (p == null || l == null) return false;
            M.Changer<Consommateur>(l.A, c => c.SoldePacks -= p.Packs);
            M.Supprimer<Lien>(l.Id);
            return M.Supprimer<Pack>(id);
        }

        // ---- messages ----
        public int AddMessage(Demandeur demandeur, MessagePhotographe messagePhotographe) { return M.Ajouter(messagePhotographe); }

        public bool ModifyMessage(Demandeur demandeur, MessagePhotographe messagePhotographe) { return M.Modifier(messagePhotographe); }

        public MessagePhotographe[] GetPhotographerMessages(Demandeur demandeur, int id)
        {
            return M.Trouver<MessagePhotographe>(m => m.PhotographeId == id).ToArray();
        }

        /// <summary>The messages to the consumer and those of his photographer to all his consumers (ConsommateurId 0).</summary>
        public MessagePhotographe[] GetConsumerMessages(Demandeur demandeur, int id)
        {
            int phot = PhotographeDeConsommateur(id);
            return M.Trouver<MessagePhotographe>(m => m.ConsommateurId == id || (m.ConsommateurId <= 0 && m.PhotographeId == phot)).ToArray();
        }
    }
}
