/*
 * Defines the base for order-process controllers: each subclass keeps the main window, the order
 * type it serves and a flag against registering its handlers twice. Subclasses react to three
 * bubbling routed events owned by WindowMain, for previous step, next step and restore.
 */
using System.Windows;
using static Zenrotix.TelriTia.ServiceClient.Service.Commande;

namespace TelriTia.ProcessController
{
    public abstract class AbstractProcessController : IProcessController
    {
        #region Fields
        /// <summary>
        /// Starts false in the constructor and is set by a subclass once its class handlers are
        /// attached.
        /// </summary>
        protected bool _IsHandlersRegistered;
        protected WindowMain _MainHandle;
        protected TypeCommande _CommandeType;
        #endregion


        #region Method
        public abstract void RegisterEventManager();
        public abstract bool IsProcessRunning();
        #endregion

        #region Constructor
        protected AbstractProcessController(WindowMain mainHandle, TypeCommande commandType)
        {
            _IsHandlersRegistered = false;
            _MainHandle = mainHandle;
            _CommandeType = commandType;
        }
        #endregion

        #region Commande PArtagee
        /// <summary>
        /// Static, so it is registered once for the whole application; subclasses attach class
        /// handlers on WindowMain for it.
        /// </summary>
        public static readonly RoutedEvent PreviousStepEvent = EventManager.RegisterRoutedEvent(
            "AbstractProcessController.PreviousEvent", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(WindowMain));

        public static readonly RoutedEvent NextStepEvent = EventManager.RegisterRoutedEvent(
            "AbstractProcessController.NextEvent", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(WindowMain));
        #endregion

        #region Restauration
        public static readonly RoutedEvent RestoreEvent = EventManager.RegisterRoutedEvent(
            "AbstractProcessController.RestoreEvent", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(WindowMain));
        #endregion
    }
}
