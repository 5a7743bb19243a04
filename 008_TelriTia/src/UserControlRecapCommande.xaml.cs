using Zenrotix.TelriTia.ServiceClient.Service;
using System.Windows.Controls;

namespace TelriTia
{
    /// <summary>
    /// Interaction logic for UserControlRecapCommande.xaml
    /// </summary>
    public partial class UserControlRecapCommande : UserControl
    {
    }
}
