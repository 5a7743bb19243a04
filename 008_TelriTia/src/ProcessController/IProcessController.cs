namespace TelriTia.ProcessController
{
    /// <summary>
    /// Contrôleur d'un processus de commande (album, tirages, templates) : il s'abonne aux
    /// événements d'étape de WindowMain et dit si une commande de son type est en cours.
    /// </summary>
    public interface IProcessController
    {
        void RegisterEventManager();
        bool IsProcessRunning();
    }
}
