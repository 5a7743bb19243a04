namespace TelriTia
{
    /// <summary>
    /// État de la sauvegarde automatique trouvée au démarrage (BackupHelper.AutoSaveExists) ;
    /// passé en OriginalSource de l'événement Records pour la recharger.
    /// </summary>
    public enum AutoSaveType
    {
        NONE,
        STANDARD,
        ERROR
    }
}
