namespace TelriTia
{
    /// <summary>
    /// Page qui traite elle-même les commandes du menu (accueil, tarifs, archives, mise à jour...)
    /// au lieu du traitement par défaut de WindowMain.
    /// </summary>
    public interface IMenuHandler
    {
        bool HasSpecificMenuHandler();
        MenuHandler GetSpecificMenuHandler();
    }
}
