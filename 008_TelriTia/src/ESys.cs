using System;

namespace TelriTia
{
    /// <summary>
    /// Erreur système : l'application ne peut continuer (fichiers de langue absents...).
    /// </summary>
    public class ESys : Exception
    {
        public ESys(string message) : base(message) { }
    }

    /// <summary>
    /// Erreur destinée à l'utilisateur : son message est affiché tel quel, en avertissement
    /// (App_DispatcherUnhandledException).
    /// </summary>
    public class EUser : Exception
    {
        public EUser(string message) : base(message) { }
    }
}
