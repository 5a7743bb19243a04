namespace Zenrotix.Tools
{
    /// <summary>
    /// Print names given by the service carry markers for the words that depend on the language
    /// (with margins, borderless, pack); they are replaced by their translation before display.
    /// </summary>
    public static class MarqueurTraduction
    {
        public const string MARQUEUR_AVEC_MARGES = "#AVEC_MARGES#";
        public const string MARQUEUR_SANS_MARGE = "#SANS_MARGE#";
        public const string MARQUEUR_PACK = "#PACK#";

        public static string TraduireNomTirage(string nom, string avecMarges, string sansMarge, string pack)
        {
            if (nom == null)
                return null;
            return nom.Replace(MARQUEUR_AVEC_MARGES, avecMarges ?? "")
                      .Replace(MARQUEUR_SANS_MARGE, sansMarge ?? "")
                      .Replace(MARQUEUR_PACK, pack ?? "")
                      .Replace("  ", " ").Trim();
        }
    }
}
