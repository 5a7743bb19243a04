// The stand-in of the back-end service NorroVelService.svc: prints and print templates (Tirage), their price
// tables (Tarif), print groups (a print and its copies per payment mode, IdTirageParent), channels of the minilab,
// product groups, print images, kiosk printers, and which consumers see which print.
using System;
using System.Collections.Generic;
using System.Linq;
using Zenrotix.TelriTia.ServiceClient.Service;

namespace NorroVelService
{
    public partial class Service
    {
        // ---- prints ----
        public int AddPrint(Demandeur demandeur, Tirage tirage) { return M.Ajouter(tirage); }

        public Tirage GetTirage(Demandeur demandeur, int id) { return M.Lire<Tirage>(id); }

        /// <summary>The names read with the print are dropped, so they are built again from the new prefix.</summary>
        public bool ModifyPrint(Demandeur demandeur, Tirage tirage) { tirage.NomTechnique = tirage.NomSimple = null; return M.Modifier(tirage); }

        public void DeletePrint(Demandeur demandeur, int id)
        {
            M.Supprimer<Tarif>(t => t.TirageId == id);
            M.Supprimer<Lien>(l => (l.Genre == "AssoTirage" || l.Genre == "AssistantTirage") && l.B == id);
            M.Supprimer<Tirage>(id);
        }

        /// <summary>A copy of the print in its group (for another payment mode); returns the copy's id.</summary>
        public int DuplicatePrint(Demandeur demandeur, int id)
        {
            Tirage t = M.Lire<Tirage>(id);
            if (t == null) return -1;
            t.IdTirageParent = t.IdTirageParent > 0 ? t.IdTirageParent : t.Id;
            return M.Ajouter(t);
        }

        private static int Groupe(Tirage t) { return t.IdTirageParent > 0 ? t.IdTirageParent : t.Id; }

        private bool EnCommande(int tirageId) { return M.Existe<LigneDeCommande>(l => l.TirageId == tirageId); }

        /// <summary>A print group is kept while one of its prints is in an order.</summary>
        public bool IsDeletablePrintGroup(Demandeur demandeur, int id)
        {
            return !M.Liste<Tirage>().Where(t => Groupe(t) == id || t.Id == id).Any(t => EnCommande(t.Id));
        }

        public bool DeletePrintGroup(Demandeur demandeur, int id)
        {
            if (!IsDeletablePrintGroup(demandeur, id)) return false;
            foreach (Tirage t in M.Trouver<Tirage>(t => Groupe(t) == id || t.Id == id)) DeletePrint(demandeur, t.Id);
            return true;
        }

        /// <summary>The photographer's prints that no order uses.</summary>
        public int[] GetDeletablePrints(Demandeur demandeur, int id)
        {
            return M.Liste<Tirage>().Where(t => t.PhotographeId == id && !EnCommande(t.Id)).Select(t => t.Id).ToArray();
        }

        private Tirage[] Tirages(Func<Tirage, bool> p)
        {
            Tirage[] tirages = M.Trouver<Tirage>().Where(p).OrderBy(t => t.PositionAffichage ?? int.MaxValue).ToArray();
            // A print's payment mode is the one of its price rows (a pricing print holds one kind).
            // The service names a print from its prefix and format when the wizard gave no name.
            foreach (Tirage t in tirages)
            {
                t.TypeDeTarif = M.Liste<Tarif>().Where(r => r.TirageId == t.Id).Select(r => r.TypeDeTarif).FirstOrDefault();
                if (t.NomTechnique == null) t.NomTechnique = string.Format("{0} {1} x {2}", t.Prefixe, t.Largeur, t.Longueur).Trim();
                if (t.NomSimple == null) t.NomSimple = t.NomTechnique;
            }
            return tirages;
        }

        public Tirage[] GetPrints(Demandeur demandeur, int photographeId, bool avecImages) { return Tirages(t => t.PhotographeId == photographeId && !t.Template); }

        public Tirage[] GetPrintsTemplates(Demandeur demandeur, int photographeId, bool avecImages) { return Tirages(t => t.PhotographeId == photographeId && t.Template); }

        /// <summary>For order processing: the photographer's prints and those of the photographers he subcontracts for.</summary>
        private bool DuService(Tirage t, int photographeId)
        {
            return t.PhotographeId == photographeId || Liens("SousTraite", photographeId).Any(l => l.B == t.PhotographeId);
        }

        public Tirage[] GetPrintsService(Demandeur demandeur, int photographeId, bool avecImages) { return Tirages(t => DuService(t, photographeId) && !t.Template); }

        public Tirage[] GetPrintsTemplatesService(Demandeur demandeur, int photographeId, bool avecImages) { return Tirages(t => DuService(t, photographeId) && t.Template); }

        public Tirage[] GetPrintsWithoutImprimanteBorne(Demandeur demandeur, int photographeId, bool avecImages)
        {
            return Tirages(t => t.PhotographeId == photographeId && t.ImprimanteBorneId == null);
        }

        public Tirage[] GetPrintsByOrder(Demandeur demandeur, int id)
        {
            int[] ids = M.Liste<LigneDeCommande>().Where(l => l.CommandeId == id).Select(l => l.TirageId).ToArray();
            Commande c = M.Lire<Commande>(id);
            if (c is CommandeTemplate) ids = ids.Concat(new[] { ((CommandeTemplate)c).TirageId }).ToArray();
            return Tirages(t => ids.Contains(t.Id));
        }

        public void SetTiragePositionAffichage(Demandeur demandeur, PositionAffichage[] positionAffichages)
        {
            foreach (PositionAffichage p in positionAffichages ?? new PositionAffichage[0])
                M.Changer<Tirage>(p.Id, t => t.PositionAffichage = p.newPosition);
        }

        // ---- which consumers see which print (by print group) ----
        private Tirage[] TiragesDuConsommateur(int consommateurId, bool template)
        {
            int[] groupes = Liens("AssoTirage", consommateurId).Select(l => l.B).ToArray();
            return Tirages(t => t.Template == template && (groupes.Contains(t.Id) || groupes.Contains(Groupe(t))));
        }

        public Tirage[] GetConsumerPrints(Demandeur demandeur, int id) { return TiragesDuConsommateur(id, false); }

        public Tirage[] GetConsumerTemplates(Demandeur demandeur, int id) { return TiragesDuConsommateur(id, true); }

        public AssociationProduit[] GetAssociationProduitTirage(int tirageId, int photographeId)
        {
            return M.Trouver<Consommateur>(c => c.PhotographeId == photographeId).Select(c => new AssociationProduit
            {
                IdProduit = tirageId, IdClient = c.Id, Nom = c.Nom, Prenom = c.Prenom,
                Associe = M.Existe<Lien>(l => l.Genre == "AssoTirage" && l.A == c.Id && l.B == tirageId),
            }).ToArray();
        }

        public bool SetAssociationProduitTirage(Demandeur demandeur, AssociationProduit[] associationProduits)
        {
            foreach (AssociationProduit a in associationProduits ?? new AssociationProduit[0])
            {
                Delier("AssoTirage", a.IdClient, a.IdProduit);
                if (a.Associe) Lier("AssoTirage", a.IdClient, a.IdProduit);
            }
            return true;
        }

        // ---- price tables ----
        public int AddTarif(Demandeur demandeur, Tarif tarif) { return M.Ajouter(tarif); }

        public bool AddTarifs(Demandeur demandeur, Tarif[] tarifs)
        {
            foreach (Tarif t in tarifs) M.Ajouter(t);
            return true;
        }

        public bool ModifyTarif(Demandeur demandeur, Tarif tarif) { return M.Modifier(tarif); }

        public bool ModifyTarifs(Demandeur demandeur, Tarif[] tarifs) { return tarifs.Select(t => M.Modifier(t)).ToList().All(b => b); }

        public bool DeleteTarif(Demandeur demandeur, int id) { return M.Supprimer<Tarif>(id); }

        public bool DeleteTarifs(Demandeur demandeur, int[] tarifIds) { return M.Supprimer<Tarif>(t => Dans(tarifIds, t.Id)) == (tarifIds ?? new int[0]).Length; }

        public Tarif[] GetPrintTarifs(Demandeur demandeur, int id) { return M.Trouver<Tarif>(t => t.TirageId == id).OrderBy(t => t.QuantiteMinimale).ToArray(); }

        public Tarif[] GetPrintsTarifs(Demandeur demandeur, int[] tirageIds) { return M.Trouver<Tarif>(t => Dans(tirageIds, t.TirageId)).ToArray(); }

        // ---- channels ----
        public int AddChannel(Demandeur demandeur, Channel channel) { return M.Ajouter(channel); }

        public Channel GetChannel(Demandeur demandeur, int photographeId, int numero)
        {
            return M.Trouver<Channel>(c => c.PhotographeId == photographeId && c.Numero == numero).FirstOrDefault();
        }

        public Channel[] GetChannels(Demandeur demandeur, int id) { return M.Trouver<Channel>(c => c.PhotographeId == id).OrderBy(c => c.Numero).ToArray(); }

        public bool ModifyChannel(Demandeur demandeur, Channel channel) { return M.Modifier(channel); }

        /// <summary>The channel numbers the photographer's prints use.</summary>
        public int[] GetChannelsWithPrints(Demandeur demandeur, int id)
        {
            return M.Liste<Tirage>().Where(t => t.PhotographeId == id).Select(t => t.Channel).Distinct().ToArray();
        }

        /// <summary>A channel used by a print is kept.</summary>
        public bool DeleteChannel(Demandeur demandeur, int id)
        {
            Channel c = M.Lire<Channel>(id);
            if (c == null || GetChannelsWithPrints(demandeur, c.PhotographeId).Contains(c.Numero)) return false;
            return M.Supprimer<Channel>(id);
        }

        // ---- product groups ----
        public bool AddPhotographerProductGroups(Demandeur demandeur, int photographeId, GroupeProduitPhotographe[] groupeProduitPhotographes)
        {
            foreach (GroupeProduitPhotographe g in groupeProduitPhotographes ?? new GroupeProduitPhotographe[0])
            {
                M.Supprimer<Lien>(l => l.Genre == "Groupe" && l.A == photographeId && l.B == g.NumeroRessource && l.D == (int)g.Type);
                M.Ajouter(new Lien { Genre = "Groupe", A = photographeId, B = g.NumeroRessource, C = g.PositionAffichage, D = (int)g.Type });
            }
            return true;
        }

        public bool DeletePhotographerProductGroups(Demandeur demandeur, int photographeId, GroupeProduitPhotographe.TypeGroupe typeGrp)
        {
            M.Supprimer<Lien>(l => l.Genre == "Groupe" && l.A == photographeId && (typeGrp == GroupeProduitPhotographe.TypeGroupe.All || l.D == (int)typeGrp));
            return true;
        }

        public GroupeProduitPhotographe[] GetPhotographerProductGroups(Demandeur demandeur, int photographeId, GroupeProduitPhotographe.TypeGroupe type)
        {
            return Liens("Groupe", photographeId).Where(l => type == GroupeProduitPhotographe.TypeGroupe.All || l.D == (int)type)
                   .OrderBy(l => l.C).Select(l => new GroupeProduitPhotographe { NumeroRessource = l.B, PositionAffichage = l.C, Type = (GroupeProduitPhotographe.TypeGroupe)l.D })
                   .ToArray();
        }

        // ---- print images and kiosk printers ----
        /// <summary>The print images (ImageTemplate links mark the template ones).</summary>
        private ImageTirage[] ImagesTirage(bool templates, bool avecImages)
        {
            return Images(M.Trouver<ImageTirage>(i => M.Existe<Lien>(l => l.Genre == "ImageTemplate" && l.A == i.Id) == templates), avecImages);
        }

        public ImageTirage[] GetImageTirages(Demandeur demandeur, bool avecImages) { return ImagesTirage(false, avecImages); }

        public ImageTirage[] GetImageTiragesTemplates(Demandeur demandeur, bool avecImages) { return ImagesTirage(true, avecImages); }

        public ImprimanteBorne[] GetImprimanteBorneList(Demandeur demandeur) { return M.Trouver<ImprimanteBorne>().ToArray(); }
    }
}
