// The stand-in of the back-end service NorroVelService.svc: orders (prints, albums, templates) with their lines,
// statuses, payment state and the mails about them. The stand-in takes no payment: a card payment (VAD) is refused
// and PayPal states are only those the callers set.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using Zenrotix.TelriTia.ServiceClient.Service;

namespace NorroVelService
{
    public partial class Service
    {
        // ---- creating orders ----
        /// <summary>Stores the order and its lines; returns the order with its id, number and date.</summary>
        private T Creer<T>(T commande) where T : Commande
        {
            if (string.IsNullOrEmpty(commande.Numero)) commande.Numero = M.NouvelId<Commande>().ToString();
            if (commande.DateCommande == default(DateTime)) commande.DateCommande = DateTime.Now;
            if (string.IsNullOrEmpty(commande.Statut)) commande.Statut = "ECC";
            M.Ajouter<Commande>(commande);
            return commande;
        }

        /// <summary>Stores the lines of an order; returns their new ids in the order given.</summary>
        private List<int> AjouterLignes(int commandeId, LigneDeCommande[] lignes)
        {
            List<int> ids = new List<int>();
            foreach (LigneDeCommande l in lignes ?? new LigneDeCommande[0])
            {
                l.CommandeId = commandeId;
                ids.Add(M.Ajouter(l));
            }
            return ids;
        }

        /// <summary>The frames name their line by its place in the lines sent (0, 1, 2...): they get its id.</summary>
        private static int IdLigne(List<int> ids, int place) { return place >= 0 && place < ids.Count ? ids[place] : place; }

        public Commande PasserCommande(Demandeur demandeur, Commande commande, LigneDeCommande[] ligneDeCommandes)
        {
            Creer(commande);
            AjouterLignes(commande.Id, ligneDeCommandes);
            return commande;
        }

        public CommandeAlbum AddOrderAlbum(Demandeur demandeur, CommandeAlbum commandeAlbum, LigneDeCommande[] ligneDeCommandes, CommandeAlbumPage[] commandeAlbumPages)
        {
            if (commandeAlbum.Type == Commande.TypeCommande.Undefined) commandeAlbum.Type = Commande.TypeCommande.Album;
            int id = M.NouvelId<Commande>();
            List<int> lignes = AjouterLignes(id, ligneDeCommandes);
            int idPage = 0, idCadre = 0;
            commandeAlbum.AlbumPages = commandeAlbumPages;
            foreach (CommandeAlbumPage p in commandeAlbumPages ?? new CommandeAlbumPage[0])
            {
                p.Id = ++idPage;
                p.CommandeId = id;
                foreach (CommandeAlbumCadre c in p.Cadres ?? new CommandeAlbumCadre[0])
                {
                    c.Id = ++idCadre;
                    c.CommandeAlbumPageId = p.Id;
                    c.CmdLignId = IdLigne(lignes, c.CmdLignId);
                }
            }
            return Creer(commandeAlbum);
        }

        public CommandeTemplate AddOrderTemplate(Demandeur demandeur, CommandeTemplate commandeTemplate, LigneDeCommande[] ligneDeCommandes)
        {
            if (commandeTemplate.Type == Commande.TypeCommande.Undefined) commandeTemplate.Type = Commande.TypeCommande.Template;
            int id = M.NouvelId<Commande>();
            List<int> lignes = AjouterLignes(id, ligneDeCommandes);
            int idCadre = 0;
            foreach (CommandeTemplateCadre c in commandeTemplate.TemplateCadres ?? new CommandeTemplateCadre[0])
            {
                c.Id = ++idCadre;
                c.CmdLignId = IdLigne(lignes, c.CmdLignId);
            }
            return Creer(commandeTemplate);
        }

        // ---- reading orders ----
        public Commande GetOrder(Demandeur demandeur, int id) { return M.Lire<Commande>(id); }

        public CommandeAlbum GetOrderAlbum(Demandeur demandeur, int commandeId, bool avecDetail)
        {
            CommandeAlbum c = M.Lire<Commande>(commandeId) as CommandeAlbum;
            if (c != null && !avecDetail) c.AlbumPages = null;
            return c;
        }

        public CommandeTemplate GetOrderTemplate(Demandeur demandeur, int commandeId, bool avecDetail)
        {
            CommandeTemplate c = M.Lire<Commande>(commandeId) as CommandeTemplate;
            if (c != null && !avecDetail) c.TemplateCadres = null;
            return c;
        }

        public LigneDeCommande[] GetOrderLines(Demandeur demandeur, int id) { return M.Trouver<LigneDeCommande>(l => l.CommandeId == id).ToArray(); }

        /// <summary>One line per file and product: the lines of the same image, print and channel, quantities added.</summary>
        public LigneDeCommande[] GetOrderLinesGrouped(Demandeur demandeur, int id)
        {
            return GetOrderLines(demandeur, id).GroupBy(l => new { l.Image, l.NomFichier, l.TirageId, l.Channel }).Select(g =>
            {
                LigneDeCommande l = g.First();
                l.Quantite = g.Sum(x => x.Quantite);
                return l;
            }).ToArray();
        }

        public bool IsOrderExist(Demandeur demandeur, int id) { return M.Existe<Commande>(c => c.Id == id); }

        /// <summary>An order made from that kiosk folder on the order's day.</summary>
        public bool IsOrderExistByLocalePath(Demandeur demandeur, string localePath, DateTime orderDate)
        {
            return M.Existe<Commande>(c => c.CmdLocalePath == localePath && c.DateCommande.Date == orderDate.Date);
        }

        /// <summary>The new orders ("CRE") of the photographer's consumers (and of those he subcontracts for), local or not as asked, album and template orders only with their option.</summary>
        public Commande[] GetAllTypesOrdersToRetrieveForPhotographer(Demandeur demandeur, int photographeId, bool cmdLocale, bool optionAlbum, bool optionTemplate)
        {
            List<int> phots = new List<int> { photographeId };
            phots.AddRange(Liens("SousTraite", photographeId).Select(l => l.B));
            return M.Trouver<Commande>(c => c.Statut == "CRE" && c.CmdLocale == cmdLocale && phots.Contains(PhotographeDeConsommateur(c.ConsommateurId))
                                            && (optionAlbum || !(c is CommandeAlbum)) && (optionTemplate || !(c is CommandeTemplate)))
                    .OrderBy(c => c.DateCommande).ToArray();
        }

        /// <summary>The photographer's retrieved orders whose folder on the FTP server is not purged yet.</summary>
        public CommandeIdNum[] GetOrdersASupprimerDuFtpPhotographer(Demandeur demandeur, int id)
        {
            string[] avantRapatriement = { null, "", "ECC", "CRE", "RAP", "TIT" };
            return CommandesDuPhotographe(id).Where(c => !c.CmdLocale && !avantRapatriement.Contains(c.Statut) && !Etat(c.Id).Purge)
                   .Select(c => new CommandeIdNum { Id = c.Id, Numero = c.Numero }).ToArray();
        }

        public HistoConsoCommande[] GetConsumerLastOrders(Demandeur demandeur, int consommateurId, int nombre)
        {
            return M.Trouver<Commande>(c => c.ConsommateurId == consommateurId).OrderByDescending(c => c.DateCommande).Take(nombre).Select(c =>
            {
                LigneDeCommande[] l = GetOrderLines(demandeur, c.Id);
                return new HistoConsoCommande
                {
                    Id = c.Id, ConsommateurId = c.ConsommateurId, Numero = c.Numero, Reference = c.Reference, DateCommande = c.DateCommande,
                    CoutEnPacks = l.Sum(x => x.UnitePacks * x.Quantite), Montant = l.Sum(x => x.UnitePrix * x.Quantite),
                    FraisDePortEuros = c.FraisDePort, FraisDePortPack = c.FraisDePortPacks, FraisDePriseEnCharge = c.FraisDePriseEnCharge,
                    Statut = StatutHisto(c.Statut), StatutPaiement = Etat(c.Id).TypeReglement,
                };
            }).ToArray();
        }

        private static HistoConsoCommande.StatutCommande StatutHisto(string statut)
        {
            switch (statut)
            {
                case "ANL": return HistoConsoCommande.StatutCommande.Annulee;
                case "RAP": case "RAT": return HistoConsoCommande.StatutCommande.Recue;
                case "CRO": case "TIT": return HistoConsoCommande.StatutCommande.TirageDebute;
                case null: case "": case "ECC": case "CRE": return HistoConsoCommande.StatutCommande.Creee;
                default: return HistoConsoCommande.StatutCommande.TirageFini;
            }
        }

        // ---- statuses ----
        /// <summary>The order's status and the status of its album / template production.</summary>
        public string[] GetOrderStatus(Demandeur demandeur, int id)
        {
            Commande c = M.Lire<Commande>(id);
            return c == null ? new string[0] : new[] { c.Statut ?? "", Etat(id).StatutProduit ?? "" };
        }

        public bool ModifyOrderStatus(Demandeur demandeur, int commandeId, string statut)
        {
            return M.Changer<Commande>(commandeId, c => c.Statut = statut);
        }

        private void StatutProduit(int commandeId, string statut)
        {
            if (!IsOrderExist(null, commandeId)) return;
            ChangerEtat(commandeId, e => e.StatutProduit = statut);
            M.Changer<Commande>(commandeId, c =>
            {
                if (c is CommandeAlbum) ((CommandeAlbum)c).StatutAlbum = statut == "NVAL" ? CommandeAlbum.StatutCommandeAlbum.NVAL : CommandeAlbum.StatutCommandeAlbum.Undef;
                if (c is CommandeTemplate) ((CommandeTemplate)c).TemplateStatut = statut == "NVAL" ? CommandeTemplate.StatutCommandeTemplate.NVAL : CommandeTemplate.StatutCommandeTemplate.Undef;
            });
        }

        public void ModifyOrderAlbumStatus(Demandeur demandeur, int commandeId, string statut) { StatutProduit(commandeId, statut); }

        public void ModifyOrderTemplateStatus(Demandeur demandeur, int commandeId, string statut) { StatutProduit(commandeId, statut); }

        public void ModifyOrderPurgeStatus(Demandeur demandeur, int photographeId, int cmdId, bool purge)
        {
            if (IsOrderExist(demandeur, cmdId)) ChangerEtat(cmdId, e => e.Purge = purge);
        }

        // ---- payment ----
        /// <summary>How the order is settled (PAK packs, EUR euros, CB_AN card cancelled...).</summary>
        public bool ModifyOrderPaymentStatus(Demandeur demandeur, int commandeId, string typeReglement)
        {
            if (!IsOrderExist(demandeur, commandeId)) return false;
            ChangerEtat(commandeId, e => e.TypeReglement = typeReglement);
            return true;
        }

        public CommandePaymentPayPal GetOrderPaymentPayPal(int commandeId, int consommateurId)
        {
            Commande c = M.Lire<Commande>(commandeId);
            Consommateur cons = M.Lire<Consommateur>(consommateurId);
            if (c == null || cons == null || c.ConsommateurId != consommateurId) return null;
            Photographe p = M.Lire<Photographe>(cons.PhotographeId) ?? new Photographe();
            EtatCommande e = Etat(commandeId);
            return new CommandePaymentPayPal
            {
                Id = commandeId, ConsId = cons.Id, ConsNom = cons.Nom, ConsPrenom = cons.Prenom, ConsEmail = cons.Email,
                PhotId = p.Id, PhotNom = p.RaisonSociale ?? p.Nom, PhotEMail = p.Email, Devise = p.PhotDevise,
                Montant = GetOrderLines(null, commandeId).Sum(l => l.UnitePrix * l.Quantite),
                FraisDePort = c.FraisDePort, FraisDePriseEnCharge = c.FraisDePriseEnCharge,
                StatutReglement = e.StatutPayPal, TokenPayPal = e.TokenPayPal, IDTransactionPayPal = e.PayerIdPayPal,
                adresse = M.Lire<Adresse>(c.AdresseLivraisonId > 0 ? c.AdresseLivraisonId : cons.AdresseFacturationId > 0 ? cons.AdresseFacturationId : cons.AdresseCouranteId),
            };
        }

        public void SetOrderPaymentPayPal(Demandeur demandeur, int commandeId, string statut, string token, string payerId)
        {
            if (IsOrderExist(demandeur, commandeId)) ChangerEtat(commandeId, e => { e.StatutPayPal = statut; e.TokenPayPal = token; e.PayerIdPayPal = payerId; });
        }

        public void ResetOrderPaymentPayPal(Demandeur demandeur, int commandeId, string tokenPayPal)
        {
            if (Etat(commandeId).TokenPayPal == tokenPayPal) ChangerEtat(commandeId, e => { e.StatutPayPal = null; e.TokenPayPal = null; e.PayerIdPayPal = null; });
        }

        /// <summary>A card payment at a distance: the stand-in takes no payment, it is refused.</summary>
        public bool SetOrderPaymentVAD(Demandeur demandeur, int consommateurId, CommandePaymentVAD commandePaymentVAD)
        {
            if (commandePaymentVAD != null && IsOrderExist(demandeur, commandePaymentVAD.Id))
                ChangerEtat(commandePaymentVAD.Id, e => e.TypeReglement = "CB_AN");
            return false;
        }

        // ---- mails about orders ----
        /// <summary>A mail of kind code waits for the order while the photographer sends that mail and it is not done yet.</summary>
        public bool MailJobIsWaitingForNorroVel(Demandeur demandeur, int commandeId, string code)
        {
            Commande c = M.Lire<Commande>(commandeId);
            if (c == null) return false;
            PhotographeConfig cfg = M.Lire<PhotographeConfig>(PhotographeDeConsommateur(c.ConsommateurId));
            return cfg != null && cfg.MailOrderPrintedToSend && !(Etat(commandeId).MailsFaits ?? "").Contains(";" + code + ";");
        }

        public void MailJobOkForNorroVel(Demandeur demandeur, int commandeId, string code)
        {
            if (IsOrderExist(demandeur, commandeId))
                ChangerEtat(commandeId, e => e.MailsFaits = (string.IsNullOrEmpty(e.MailsFaits) ? ";" : e.MailsFaits) + code + ";");
        }

        private static readonly string[] VariablesMail = { "storeName", "orderId", "orderReference", "orderComment", "orderDetail", "orderFileCount", "consumerFirstName", "consumerLastName" };

        /// <summary>The order a mail job is about: its int property CommandeId / OrderId / Id when the contract gives it one.</summary>
        private Commande CommandeDuJob(MailJob job)
        {
            if (job == null) return null;
            foreach (string n in new[] { "CommandeId", "CmdId", "OrderId", "Id" })
            {
                var p = job.GetType().GetProperty(n);
                if (p != null && p.PropertyType == typeof(int)) return M.Lire<Commande>((int)p.GetValue(job, null));
            }
            return null;
        }

        private Dictionary<string, string> ValeursMail(Commande c, bool html)
        {
            Consommateur cons = M.Lire<Consommateur>(c.ConsommateurId) ?? new Consommateur();
            Photographe p = M.Lire<Photographe>(cons.PhotographeId) ?? new Photographe();
            LigneDeCommande[] lignes = GetOrderLinesGrouped(null, c.Id);
            Func<string, string> enc = s => html ? WebUtility.HtmlEncode(s ?? "") : (s ?? "");
            string detail = string.Join(html ? "<br/>" : "\r\n", lignes.Select(l =>
            {
                Tirage t = M.Lire<Tirage>(l.TirageId);
                return enc(l.Quantite + " x " + (t == null ? l.NomFichier : t.NomSimple));
            }));
            return new Dictionary<string, string>
            {
                { "storeName", enc(p.RaisonSociale ?? p.Nom) }, { "orderId", enc(c.Numero) }, { "orderReference", enc(c.Reference) },
                { "orderComment", enc(c.Commentaire) }, { "orderDetail", detail }, { "orderFileCount", lignes.Select(l => l.Image ?? l.NomFichier).Distinct().Count().ToString() },
                { "consumerFirstName", enc(cons.Prenom) }, { "consumerLastName", enc(cons.Nom ?? c.CmdNomConso) },
            };
        }

        /// <summary>
        /// Replaces the ${name} variables of a mail template (fmt "text" or "html") by the values of the mail job's order.
        /// Without an order the template is only checked. A variable left open or unknown gives ParseErrorCode, the
        /// zero-based line (Y) and column (X) of its "${" and ParseArg.
        /// </summary>
        public MailSubstResult SubstMailVariables(Demandeur demandeur, string txt, string fmt, MailJob mailJob, string options)
        {
            MailSubstResult r = new MailSubstResult { ParseLocationX = -1, ParseLocationY = -1 };
            Commande c = CommandeDuJob(mailJob);
            Dictionary<string, string> valeurs = c == null ? null : ValeursMail(c, string.Equals(fmt, "html", StringComparison.OrdinalIgnoreCase));
            StringBuilder sb = new StringBuilder();
            txt = txt ?? "";
            int i = 0;
            while (i < txt.Length)
            {
                int d = txt.IndexOf("${", i, StringComparison.Ordinal);
                if (d < 0) { sb.Append(txt, i, txt.Length - i); break; }
                sb.Append(txt, i, d - i);
                int f = txt.IndexOf('}', d);
                string nom = f < 0 ? txt.Substring(d + 2) : txt.Substring(d + 2, f - d - 2);
                if (f < 0 || !VariablesMail.Contains(nom))
                {
                    string avant = txt.Substring(0, d);
                    r.ParseLocationY = avant.Count(ch => ch == '\n');
                    r.ParseLocationX = d - (avant.LastIndexOf('\n') + 1);
                    r.ParseErrorCode = f < 0 ? "UnterminatedVariable" : "UnknownVariable";
                    r.ParseArg = nom;
                    return r;
                }
                sb.Append(valeurs == null ? txt.Substring(d, f - d + 1) : valeurs[nom]);
                i = f + 1;
            }
            r.ParseResult = sb.ToString();
            return r;
        }
    }
}
