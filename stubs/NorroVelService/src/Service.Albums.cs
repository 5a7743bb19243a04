// The stand-in of the back-end service NorroVelService.svc: albums (the photographer's albums, their prices, his
// range of album models) and the reference catalogue they are built from (models, covers, bindings, materials,
// background ranges and backgrounds, page models, templates, calendars, thumbnails).
using System;
using System.Collections.Generic;
using System.Linq;
using Zenrotix.TelriTia.ServiceClient.Service;

namespace NorroVelService
{
    public partial class Service
    {
        // ---- the photographer's albums ----
        public int AddAlbum(Demandeur demandeur, AlbumPhotographe albumPhotographe) { return M.Ajouter(albumPhotographe); }

        public AlbumPhotographe GetAlbum(Demandeur demandeur, int id) { return M.Lire<AlbumPhotographe>(id); }

        public AlbumPhotographe[] GetAlbums(Demandeur demandeur, int id)
        {
            return M.Trouver<AlbumPhotographe>(a => a.PhotographeId == id).OrderBy(a => a.PositionAffichage ?? int.MaxValue).ToArray();
        }

        public bool ModifyAlbum(Demandeur demandeur, AlbumPhotographe albumPhotographe) { return M.Modifier(albumPhotographe); }

        /// <summary>An album ordered once is kept.</summary>
        public bool IsDeletableAlbum(Demandeur demandeur, int id)
        {
            return !M.Liste<Commande>().OfType<CommandeAlbum>().Any(c => c.AlbumPhotographeId == id);
        }

        public bool DeleteAlbum(Demandeur demandeur, int id)
        {
            if (!IsDeletableAlbum(demandeur, id)) return false;
            M.Supprimer<PrixAlbum>(p => p.AlbumId == id);
            M.Supprimer<Lien>(l => (l.Genre == "AssoAlbum" || l.Genre == "AssistantAlbum") && l.B == id);
            return M.Supprimer<AlbumPhotographe>(id);
        }

        public void SetAlbumPositionAffichage(Demandeur demandeur, PositionAffichage[] positionAffichages)
        {
            foreach (PositionAffichage p in positionAffichages ?? new PositionAffichage[0])
                M.Changer<AlbumPhotographe>(p.Id, a => a.PositionAffichage = p.newPosition);
        }

        public AlbumPhotographe[] GetConsumerAlbums(Demandeur demandeur, int id)
        {
            return Liens("AssoAlbum", id).Select(l => M.Lire<AlbumPhotographe>(l.B)).Where(a => a != null).ToArray();
        }

        /// <summary>Every consumer of the album's photographer, linked to the album or not.</summary>
        public AssociationAlbum[] GetAssociationAlbum(int albPhotId)
        {
            AlbumPhotographe a = M.Lire<AlbumPhotographe>(albPhotId);
            if (a == null) return new AssociationAlbum[0];
            return M.Trouver<Consommateur>(c => c.PhotographeId == a.PhotographeId).Select(c => new AssociationAlbum
            {
                IdAlbPhot = albPhotId, IdClient = c.Id, Nom = c.Nom, Prenom = c.Prenom,
                Associe = M.Existe<Lien>(l => l.Genre == "AssoAlbum" && l.A == c.Id && l.B == albPhotId),
            }).ToArray();
        }

        public bool SetAssociationAlbum(Demandeur demandeur, AssociationAlbum[] associationAlbums)
        {
            foreach (AssociationAlbum a in associationAlbums ?? new AssociationAlbum[0])
            {
                Delier("AssoAlbum", a.IdClient, a.IdAlbPhot);
                if (a.Associe) Lier("AssoAlbum", a.IdClient, a.IdAlbPhot);
            }
            return true;
        }

        // ---- album prices ----
        public int AddAlbumTarif(Demandeur demandeur, PrixAlbum prixAlbum) { return M.Ajouter(prixAlbum); }

        public bool AddAlbumsTarifs(Demandeur demandeur, PrixAlbum[] prixAlbums)
        {
            foreach (PrixAlbum p in prixAlbums) M.Ajouter(p);
            return true;
        }

        public PrixAlbum[] GetAlbumTarifs(Demandeur demandeur, int id) { return M.Trouver<PrixAlbum>(p => p.AlbumId == id).ToArray(); }

        public PrixAlbum[] GetAlbumsTarifs(Demandeur demandeur, int[] albumIds) { return M.Trouver<PrixAlbum>(p => Dans(albumIds, p.AlbumId)).ToArray(); }

        public PrixAlbum[] GetPhotographerAlbumsTarifs(Demandeur demandeur, int id)
        {
            int[] albums = M.Liste<AlbumPhotographe>().Where(a => a.PhotographeId == id).Select(a => a.AlbumPhotographeId).ToArray();
            return GetAlbumsTarifs(demandeur, albums);
        }

        public bool ModifyAlbumTarif(Demandeur demandeur, PrixAlbum prixAlbum) { return M.Modifier(prixAlbum); }

        public bool ModifyAlbumTarifs(Demandeur demandeur, PrixAlbum[] prixAlbums) { return prixAlbums.Select(p => M.Modifier(p)).ToList().All(b => b); }

        public bool DeleteAlbumTarif(Demandeur demandeur, int id) { return M.Supprimer<PrixAlbum>(id); }

        public bool DeleteAlbumsTarifs(Demandeur demandeur, int[] ids) { return M.Supprimer<PrixAlbum>(p => Dans(ids, p.PrixId)) == (ids ?? new int[0]).Length; }

        /// <summary>The album's tariff types that no album order uses.</summary>
        public Tarif.TypeTarif[] GetDeletableTypeTarifAlbums(Demandeur demandeur, int id)
        {
            var utilises = M.Liste<Commande>().OfType<CommandeAlbum>().Where(c => c.AlbumPhotographeId == id).Select(c => c.AlbumTypeTarif);
            AlbumPhotographe a = M.Lire<AlbumPhotographe>(id);
            var types = M.Liste<PrixAlbum>().Where(p => p.AlbumId == id).Select(p => p.TypeDeTarif)
                         .Concat(a == null || a.TypesDeTarif == null ? new Tarif.TypeTarif[0] : a.TypesDeTarif);
            return types.Distinct().Except(utilises).ToArray();
        }

        // ---- the photographer's range of album models ----
        public AlbumZenrotix[] GetAlbumsZenrotix(Demandeur demandeur) { return M.Trouver<AlbumZenrotix>().ToArray(); }

        public AlbumZenrotix[] GetPhotographerAlbumsZenrotix(Demandeur demandeur, int id)
        {
            return Liens("Gamme", id).Select(l => M.Lire<AlbumZenrotix>(l.B)).Where(a => a != null).ToArray();
        }

        public bool AddPhotographerAlbumZenrotix(Demandeur demandeur, int photographeId, int albumZenrotixId)
        {
            if (M.Lire<AlbumZenrotix>(albumZenrotixId) == null) return false;
            if (Liens("Gamme", photographeId).All(l => l.B != albumZenrotixId)) Lier("Gamme", photographeId, albumZenrotixId);
            return true;
        }

        /// <summary>A model stays in the range while an album of the photographer is built on it.</summary>
        public bool IsDeselectionnableAlbumZenrotix(Demandeur demandeur, int photographeId, int albumZenrotixId)
        {
            return !M.Existe<AlbumPhotographe>(a => a.PhotographeId == photographeId && a.AlbumZenrotixId == albumZenrotixId);
        }

        public bool DeletePhotographerAlbumZenrotix(Demandeur demandeur, int photographeId, int albumZenrotixId)
        {
            return IsDeselectionnableAlbumZenrotix(demandeur, photographeId, albumZenrotixId) && Delier("Gamme", photographeId, albumZenrotixId) > 0;
        }

        // ---- reference catalogue ----
        public Couverture[] GetCouverturesParListe(Demandeur demandeur, int[] ids, bool avecImages)
        {
            return Images(M.Trouver<Couverture>(x => Dans(ids, x.Id)), avecImages);
        }

        public Reliure[] GetReliuresParListe(Demandeur demandeur, int[] ids, bool avecImages)
        {
            return Images(M.Trouver<Reliure>(x => Dans(ids, x.Id)), avecImages);
        }

        public CouleurMatiere[] GetCouleurMatieresParListe(Demandeur demandeur, int[] ids, bool avecImages)
        {
            return Images(M.Trouver<CouleurMatiere>(x => Dans(ids, x.Id)), avecImages);
        }

        /// <summary>The album models of the photographer (his range and his albums), and of those he subcontracts for when sousTraites.</summary>
        private List<AlbumZenrotix> ModelesDu(int photographeId, bool sousTraites)
        {
            List<int> phots = new List<int> { photographeId };
            if (sousTraites) phots.AddRange(Liens("SousTraite", photographeId).Select(l => l.B));
            List<AlbumZenrotix> l = phots.SelectMany(p => GetPhotographerAlbumsZenrotix(null, p)).ToList();
            l.AddRange(M.Liste<AlbumPhotographe>().Where(a => phots.Contains(a.PhotographeId)));
            return l;
        }

        public CouleurMatiere[] GetCouleurMatieres(Demandeur demandeur, int photographeId, bool avecImages, bool flag2)
        {
            int[] ids = ModelesDu(photographeId, flag2).SelectMany(a => new[] { a.CouleurMatiereId, a.CouleurMatiereIdBack }).ToArray();
            return GetCouleurMatieresParListe(demandeur, ids, avecImages);
        }

        public FondAlbum[] GetFondsAlbumService(Demandeur demandeur, int photographeId, bool avecImages, bool flag2)
        {
            List<AlbumZenrotix> modeles = ModelesDu(photographeId, flag2);
            int[] ids = M.Liste<GammeFond>().Where(g => modeles.Any(a => a.FamilleFondId == g.FamilleFondId || (a is AlbumPhotographe && ((AlbumPhotographe)a).GammeFondId == g.Id)))
                         .SelectMany(g => g.FondAlbumIds ?? new int[0]).ToArray();
            return Images(M.Trouver<FondAlbum>(f => Dans(ids, f.Id)), avecImages);
        }

        /// <summary>The background ranges of a family, for a page size some model of that family has (0 x 0: any size).</summary>
        public GammeFond[] GetGammeFondsParFamille(Demandeur demandeur, int familleFondId, int largeur, int hauteur, bool avecImages)
        {
            return Images(M.Trouver<GammeFond>(g => g.FamilleFondId == familleFondId && FormatDeFamille(g.FamilleFondId, largeur, hauteur)), avecImages);
        }

        public GammeFond[] GetGammeFondsParFormat(Demandeur demandeur, int width, int height, bool avecImages)
        {
            return Images(M.Trouver<GammeFond>(g => FormatDeFamille(g.FamilleFondId, width, height) && (width > 0 || height > 0)), avecImages);
        }

        public FondAlbum[] GetFondsAlbumParFamille(Demandeur demandeur, int famille, int width, int height, bool avecImages)
        {
            int[] ids = GetGammeFondsParFamille(demandeur, famille, width, height, false).SelectMany(g => g.FondAlbumIds ?? new int[0]).ToArray();
            return Images(M.Trouver<FondAlbum>(f => Dans(ids, f.Id)), avecImages);
        }

        private bool FormatDeFamille(int famille, int largeur, int hauteur)
        {
            return (largeur <= 0 && hauteur <= 0)
                || M.Existe<AlbumZenrotix>(a => a.FamilleFondId == famille && a.LargeurPage == largeur && a.HauteurPage == hauteur);
        }

        public ModelePage[] GetModelesPage(Demandeur demandeur, int width, int height)
        {
            return M.Trouver<ModelePage>(m => m.Largeur == width && m.Hauteur == height).ToArray();
        }

        public int GetNombreCadresMaximumParFormat(Demandeur demandeur, int largeurPage, int hauteurPage)
        {
            return GetModelesPage(demandeur, largeurPage, hauteurPage).Select(m => m.Cadres == null ? 0 : m.Cadres.Length).DefaultIfEmpty(0).Max();
        }

        // ---- templates and calendars ----
        public TemplateZenrotix[] GetTemplatesZenrotix(Demandeur demandeur, bool avecImages) { return Images(M.Trouver<TemplateZenrotix>(), avecImages); }

        public TemplateZenrotix GetTemplateZenrotix(Demandeur demandeur, int id, bool avecImages) { return Images(M.Lire<TemplateZenrotix>(id), avecImages); }

        public TemplateCalendrier[] GetTemplatesCalendrier(Demandeur demandeur)
        {
            return Images(M.Trouver<TemplateCalendrier>(), false);
        }

        /// <summary>The grid of the calendar's page'th month counted from moisDepart (the calendar holds one grid per month, January first).</summary>
        public TemplateCalendrierImage GetGrilleCalendrier(Demandeur demandeur, int page, int templateCalendrierId, int anneeDepart, int moisDepart)
        {
            TemplateCalendrier t = M.Lire<TemplateCalendrier>(templateCalendrierId);
            if (t == null || t.Images == null || t.Images.Length == 0) return null;
            TemplateCalendrierImage i = t.Images[((moisDepart - 1 + page) % t.Images.Length + t.Images.Length) % t.Images.Length];
            return Images(i, true);
        }

        // ---- thumbnails ----
        public Vignette GetVignette(Demandeur demandeur, int id) { return M.Lire<Vignette>(id); }

        public Dictionary<int, string> GetVignettesMD5(Demandeur demandeur, int[] ids)
        {
            return M.Liste<Vignette>().Where(v => Dans(ids, v.VignetteId)).ToDictionary(v => v.VignetteId, v => v.MD5);
        }

        public VignetteDeco GetVignetteDeco(Demandeur demandeur, string nom) { return M.Trouver<VignetteDeco>(v => v.Nom == nom).FirstOrDefault(); }

        /// <summary>The checksums of the named decorations (all of them when noms is null).</summary>
        public Dictionary<string, string> GetVignettesDecoMD5(Demandeur demandeur, string[] noms)
        {
            return M.Liste<VignetteDeco>().Where(v => noms == null || noms.Contains(v.Nom)).ToDictionary(v => v.Nom, v => Magasin.MD5De(v.Image));
        }
    }
}
