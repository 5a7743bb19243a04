using System;
using Zenrotix.TelriTia.ServiceClient.Service;

namespace TelriTia
{
    /// <summary>
    /// Développement (délai de tirage) choisi sur la page express : express = HEURE_PLUS_1,
    /// standard = HEURE_PLUS_24 (valeur par défaut).
    /// </summary>
    public enum TypeDeveloppement
    {
        HEURE_PLUS_24,
        HEURE_PLUS_1
    }

    /// <summary>
    /// Orientation d'un album, déduite de la taille de ses pages (FormatAlbum).
    /// </summary>
    public enum TypeFormatAlbum
    {
        PORTRAIT,
        PAYSAGE,
        CARRE
    }

    /// <summary>
    /// Couverture d'un album. STANDARD est la couverture rigide.
    /// </summary>
    public enum Textures
    {
        RIGIDE,
        SOUPLE,
        STANDARD = RIGIDE
    }

    namespace BusinessLayer
    {
        /// <summary>
        /// Type de template (TemplateZenrotix.Type) ; 1 = calendrier.
        /// </summary>
        public enum TypeTemplate
        {
            UNDEF = 0,
            CALENDRIER = 1
        }
    }

    /// <summary>
    /// Filtres choisis pour les tirages : groupe de format, groupe de type de papier, marges,
    /// et le nombre de choix trouvés à chaque étape (une étape à un seul choix est sautée).
    /// </summary>
    public class FilterContext
    {
        public FiltreGroupeProduit GroupeFormat { get; set; }
        public FiltreGroupeProduit GroupeTypePapier { get; set; }
        public bool Marges { get; set; }
        public TypeDeveloppement Developpement { get; set; }

        public int NombreGroupeFormat { get; set; }
        public int NombreGroupeTypePapier { get; set; }
        public int NombreGroupeMarges { get; set; }
    }

    /// <summary>
    /// Filtres des templates : en plus des groupes de produits, le type de template choisi
    /// (-1 = aucun) et les nombres de calendriers annuels et mensuels offerts.
    /// </summary>
    public class FilterTemplateContext : FilterContext
    {
        public FilterTemplateContext()
        {
            GroupeTypeTemplate = -1;
        }

        public int GroupeTypeTemplate { get; set; }
        public int NombreGroupeTypeTemplate { get; set; }
        public int NombreCalendrierAnnuel { get; set; }
        public int NombreCalendrierMensuel { get; set; }
    }

    /// <summary>
    /// Filtres des albums : format (orientation), couverture et développement.
    /// </summary>
    public class FilterAlbumContext
    {
        public TypeFormatAlbum FormatAlbum { get; set; }
        public Textures Texture { get; set; }
        public TypeDeveloppement Developpement { get; set; }
    }

    /// <summary>
    /// Un groupe de produits (format ou type de papier) proposé comme bouton de filtre.
    /// </summary>
    public class FiltreGroupeProduit : IComparable<FiltreGroupeProduit>
    {
        private readonly GroupeProduitPhotographe _Groupe;
        private readonly string _Libelle;

        /// <summary>Numéro du bouton qui montre ce groupe (choisit son image et sa couleur).</summary>
        public int btnNumber;

        public FiltreGroupeProduit(GroupeProduitPhotographe groupe, string libelle)
        {
            _Groupe = groupe;
            _Libelle = libelle;
        }

        public GroupeProduitPhotographe Groupe { get { return _Groupe; } }
        public int NumeroRessource { get { return _Groupe.NumeroRessource; } }
        public string Libelle { get { return _Libelle; } }

        /// <summary>
        /// Libellé traduit d'un groupe : les ressources sont nommées par type de groupe et numéro
        /// (ex. Common.GroupeProduitPhotographe.Tirages.Format003).
        /// </summary>
        public static string GetTranslationGroupeProduit(GroupeProduitPhotographe.TypeGroupe type, int numeroRessource)
        {
            string format;
            if (type == GroupeProduitPhotographe.TypeGroupe.FORMAT_TEMPLATE)
                format = "Common.GroupeProduitPhotographe.Templates.Format{0:000}";
            else if (type == GroupeProduitPhotographe.TypeGroupe.TYPE_PAPIER_TIRAGE || type == GroupeProduitPhotographe.TypeGroupe.TYPE_PAPIER_TEMPLATE)
                format = "Common.GroupeProduitPhotographe.Tirages.TypePapier{0:000}";
            else
                format = "Common.GroupeProduitPhotographe.Tirages.Format{0:000}";
            return App.TRANSLATOR.GetTranslation(string.Format(format, numeroRessource));
        }

        public int CompareTo(FiltreGroupeProduit other)
        {
            return NumeroRessource.CompareTo(other.NumeroRessource);
        }

        public override string ToString()
        {
            return _Libelle;
        }
    }

    /// <summary>
    /// Un type de template (TemplateZenrotix.Type) proposé comme bouton de filtre.
    /// </summary>
    public class FiltreTypeTemplate : IComparable<FiltreTypeTemplate>
    {
        private readonly int _NumeroRessource;

        public FiltreTypeTemplate(int numeroRessource)
        {
            _NumeroRessource = numeroRessource;
        }

        public int NumeroRessource { get { return _NumeroRessource; } }

        public int CompareTo(FiltreTypeTemplate other)
        {
            return _NumeroRessource.CompareTo(other._NumeroRessource);
        }

        public override string ToString()
        {
            return App.TRANSLATOR.GetTranslation(string.Format("Common.TemplateZenrotix.Type{0:000}", _NumeroRessource));
        }
    }
}
