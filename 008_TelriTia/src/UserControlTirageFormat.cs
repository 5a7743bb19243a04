using Zenrotix.TelriTia.ServiceClient.Service;
using System.Windows.Controls;

namespace TelriTia
{
    /// <summary>
    /// Interaction logic for UserControlTirageFormat.xaml
    /// </summary>
    public partial class UserControlTirageFormat : UserControl
    {

    }
}
