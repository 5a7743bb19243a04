// The stand-in of the back-end service NorroVelService.svc: the service class that implements 005's contract
// IHPTLabService on the stand-in's data (Magasin). One instance serves every call, one call at a time.
// The operations are in the Service.*.cs files by subject.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Zenrotix.TelriTia.ServiceClient.Service;

namespace NorroVelService
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single,
                     IncludeExceptionDetailInFaults = true, AddressFilterMode = AddressFilterMode.Any)]
    public partial class Service : IHPTLabService
    {
        private readonly Magasin M;

        public Service(Magasin magasin) { M = magasin; }

        // ---- links (Lien) ----
        private List<Lien> Liens(string genre, int a) { return M.Trouver<Lien>(l => l.Genre == genre && l.A == a); }

        private void Lier(string genre, int a, int b, int c = 0, string texte = null)
        {
            M.Ajouter(new Lien { Genre = genre, A = a, B = b, C = c, Texte = texte });
        }

        private int Delier(string genre, int a, int? b = null)
        {
            return M.Supprimer<Lien>(l => l.Genre == genre && l.A == a && (b == null || l.B == b));
        }

        /// <summary>The one link of a kind for a (a photographer's text, logo...), replaced.</summary>
        private void Remplacer(string genre, int a, int b, string texte)
        {
            Delier(genre, a);
            Lier(genre, a, b, 0, texte);
        }

        // ---- orders ----
        private EtatCommande Etat(int commandeId)
        {
            return M.Lire<EtatCommande>(commandeId) ?? new EtatCommande { Id = commandeId };
        }

        private void ChangerEtat(int commandeId, Action<EtatCommande> a)
        {
            if (!M.Changer(commandeId, a))
            {
                EtatCommande e = new EtatCommande { Id = commandeId };
                a(e);
                M.Inserer(e);
            }
        }

        private int PhotographeDeConsommateur(int consommateurId)
        {
            Consommateur c = M.Liste<Consommateur>().Find(x => x.Id == consommateurId);
            return c == null ? 0 : c.PhotographeId;
        }

        private List<Commande> CommandesDuPhotographe(int photographeId)
        {
            return M.Trouver<Commande>(c => PhotographeDeConsommateur(c.ConsommateurId) == photographeId);
        }

        // ---- images ----
        /// <summary>Fills (avecImages) or empties the bytes of every Vignette property of o, from the Vignette table.</summary>
        private T Images<T>(T o, bool avecImages)
        {
            if (o == null) return o;
            foreach (var p in o.GetType().GetProperties().Where(p => p.PropertyType == typeof(Vignette)))
            {
                Vignette v = (Vignette)p.GetValue(o, null);
                if (v == null) continue;
                Vignette stockee = M.Liste<Vignette>().Find(x => x.VignetteId == v.VignetteId);
                v.Image = avecImages ? (stockee != null ? stockee.Image : v.Image) : null;
                if (stockee != null) v.MD5 = stockee.MD5;
            }
            return o;
        }

        private T[] Images<T>(List<T> l, bool avecImages) { return l.Select(x => Images(x, avecImages)).ToArray(); }

        private static bool Dans(int[] ids, int id) { return ids != null && ids.Contains(id); }
    }
}
