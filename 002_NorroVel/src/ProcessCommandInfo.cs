using Zenrotix.TelriTia.ServiceClient.Service;

namespace NorroVel
{
    /// <summary>
    /// Order details carried by the "USR NAM" line of a print-job marker file (*.MRK), as read and
    /// written by ProcessCommandHelper.
    /// </summary>
    public class ProcessCommandInfo
    {
        /// <summary>Order folder (or marker file) the details were read from</summary>
        public string Path { get; set; }
        public int NumeroCommande { get; set; }
        public int NumeroChannel { get; set; }
        /// <summary>Number of order folders the order was split into</summary>
        public int CountOrders { get; set; }
        public string NomClient { get; set; }
        /// <summary>Kiosk local path of the order, empty for online orders</summary>
        public string LocalePath { get; set; }
        public Commande.TypeCommande TypeCommande { get; set; }
        public string ComplementType { get; set; }

        public ProcessCommandInfo()
        {
            NumeroCommande = -1;
            NumeroChannel = -1;
            CountOrders = -1;
            NomClient = "";
            LocalePath = "";
            TypeCommande = Commande.TypeCommande.Inconnu;
            ComplementType = "";
        }
    }
}
