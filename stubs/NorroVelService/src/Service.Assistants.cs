// The stand-in of the back-end service NorroVelService.svc: the photographer's CD assistants (the albums, prints and
// templates they offer), their activation codes, and the consumer accounts opened with a code.
using System;
using System.Collections.Generic;
using System.Linq;
using Zenrotix.TelriTia.ServiceClient.Service;

namespace NorroVelService
{
    public partial class Service
    {
        private static readonly Random Hasard = new Random();

        public int AddAssistant(Demandeur demandeur, Assistant assistant) { return M.Ajouter(assistant); }

        public bool ModifyAssistant(Demandeur demandeur, Assistant assistant) { return M.Modifier(assistant); }

        /// <summary>The photographer's assistants, with how many codes they have and how many were used.</summary>
        public Assistant[] GetAssistants(Demandeur demandeur, int id)
        {
            return M.Trouver<Assistant>(a => a.PhotId == id).Select(a =>
            {
                List<AssistantActivation> codes = M.Trouver<AssistantActivation>(c => c.AssistId == a.Id);
                a.NbCodesGeneres = codes.Count;
                a.NbCodesUtilises = codes.Count(c => M.Existe<AssistantActivationConso>(u => u.AssistantActivationId == c.Id));
                return a;
            }).ToArray();
        }

        public bool DeleteAssistant(Demandeur demandeur, int id)
        {
            M.Supprimer<Lien>(l => (l.Genre == "AssistantAlbum" || l.Genre == "AssistantTirage") && l.A == id);
            M.Supprimer<AssistantActivation>(c => c.AssistId == id);
            return M.Supprimer<Assistant>(id);
        }

        // ---- what an assistant offers ----
        public bool AddAssistantAlbum(Demandeur demandeur, int[] albumIds, int assistantId)
        {
            foreach (int a in albumIds ?? new int[0]) Lier("AssistantAlbum", assistantId, a);
            return true;
        }

        public bool DeleteAllAssistantAlbum(Demandeur demandeur, int id) { Delier("AssistantAlbum", id); return true; }

        public AlbumPhotographe[] GetAssistantAlbums(Demandeur demandeur, int id)
        {
            return Liens("AssistantAlbum", id).Select(l => M.Lire<AlbumPhotographe>(l.B)).Where(a => a != null).ToArray();
        }

        /// <summary>Links the prints (or templates) to the assistant; tirageDefautId is its default print.</summary>
        public bool AddAssistantPrint(Demandeur demandeur, int[] tirageIds, int tirageDefautId, int assistantId)
        {
            foreach (int t in tirageIds ?? new int[0]) Lier("AssistantTirage", assistantId, t, t == tirageDefautId ? 1 : 0);
            return true;
        }

        private Tirage[] TiragesAssistant(int id, bool template)
        {
            int[] ids = Liens("AssistantTirage", id).Select(l => l.B).ToArray();
            return Tirages(t => ids.Contains(t.Id) && t.Template == template);
        }

        public Tirage[] GetAssistantPrints(Demandeur demandeur, int id) { return TiragesAssistant(id, false); }

        public Tirage[] GetAssistantTemplates(Demandeur demandeur, int id) { return TiragesAssistant(id, true); }

        private bool DeleteAssistantTirages(int id, bool template)
        {
            int[] ids = TiragesAssistant(id, template).Select(t => t.Id).ToArray();
            M.Supprimer<Lien>(l => l.Genre == "AssistantTirage" && l.A == id && ids.Contains(l.B));
            return true;
        }

        public bool DeleteAllAssistantPrint(Demandeur demandeur, int id) { return DeleteAssistantTirages(id, false); }

        public bool DeleteAllAssistantTemplate(Demandeur demandeur, int id) { return DeleteAssistantTirages(id, true); }

        // ---- activation codes ----
        /// <summary>Makes nombre new codes for the assistant under one label; returns how many were made.</summary>
        public int AddAssistantActivation(Demandeur demandeur, int assistantId, string libelle, int nombre)
        {
            if (M.Lire<Assistant>(assistantId) == null) return 0;
            const string lettres = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";
            for (int n = 0; n < nombre; n++)
            {
                string clef;
                do clef = new string(Enumerable.Range(0, 16).Select(i => lettres[Hasard.Next(lettres.Length)]).ToArray());
                while (M.Existe<AssistantActivation>(c => c.Clef == clef));
                M.Ajouter(new AssistantActivation { AssistId = assistantId, Clef = clef, Libelle = libelle, DateCreation = DateTime.Now });
            }
            return nombre;
        }

        public AssistantActivation[] GetAssistantCodes(Demandeur demandeur, int assistantId, bool avecUtilisations)
        {
            return M.Trouver<AssistantActivation>(c => c.AssistId == assistantId).Select(c =>
            {
                c.ListeUtilisationCodeChargee = avecUtilisations;
                c.ListeUtilisationCode = avecUtilisations ? M.Trouver<AssistantActivationConso>(u => u.AssistantActivationId == c.Id).ToArray() : null;
                return c;
            }).ToArray();
        }

        public string[] GetAssistantLibellesCodes(Demandeur demandeur, int id)
        {
            return M.Liste<AssistantActivation>().Where(c => c.AssistId == id).Select(c => c.Libelle).Distinct().ToArray();
        }

        public bool DeleteAssistantActivation(Demandeur demandeur, int id)
        {
            M.Supprimer<AssistantActivationConso>(u => u.AssistantActivationId == id);
            return M.Supprimer<AssistantActivation>(id);
        }

        private AssistantActivation Code(string clef) { return M.Trouver<AssistantActivation>(c => c.Clef == clef).FirstOrDefault(); }

        /// <summary>A code of an existing assistant; a code of an assistant selling packs serves once.</summary>
        public bool IsCodeAssistantCDValid(Demandeur demandeur, string clefActivation)
        {
            AssistantActivation c = Code(clefActivation);
            Assistant a = c == null ? null : M.Lire<Assistant>(c.AssistId);
            return a != null && (a.TypeTarif != Tarif.TypeTarif.Pack || !M.Existe<AssistantActivationConso>(u => u.AssistantActivationId == c.Id));
        }

        public Photographe GetPhotographerByCodeAssistantCD(Demandeur demandeur, string clefActivation)
        {
            AssistantActivation c = Code(clefActivation);
            Assistant a = c == null ? null : M.Lire<Assistant>(c.AssistId);
            return a == null ? null : M.Lire<Photographe>(a.PhotId);
        }

        /// <summary>Opens the consumer's account with the code: the assistant's photographer, tariff, packs, albums and prints.</summary>
        public int AddConsumerByCodeAssistantCD(Demandeur demandeur, string clefActivation, Consommateur consommateur, Adresse adresseCourante, Adresse adresseFacturation)
        {
            if (!IsCodeAssistantCDValid(demandeur, clefActivation)) return -1;
            AssistantActivation code = Code(clefActivation);
            Assistant a = M.Lire<Assistant>(code.AssistId);
            if (adresseCourante != null) consommateur.AdresseCouranteId = M.Ajouter(adresseCourante);
            if (adresseFacturation != null) consommateur.AdresseFacturationId = M.Ajouter(adresseFacturation);
            consommateur.PhotographeId = a.PhotId;
            consommateur.TypeTarif = a.TypeTarif;
            consommateur.SoldePacks = a.Packs;
            int id = AddConsumer(demandeur, consommateur);
            if (id <= 0) return id;
            M.Inserer(new AssistantActivationConso { AssistantActivationId = code.Id, ConsID = id, ConsNom = consommateur.Nom, ConsPrenom = consommateur.Prenom, DateUtilisation = DateTime.Now });
            foreach (Lien l in Liens("AssistantAlbum", a.Id)) Lier("AssoAlbum", id, l.B);
            foreach (Lien l in Liens("AssistantTirage", a.Id)) Lier("AssoTirage", id, l.B);
            return id;
        }
    }
}
