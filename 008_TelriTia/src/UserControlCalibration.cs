using Zenrotix.Tools;
using System.Windows;
using System.Windows.Controls;
using Zenrotix.TelriTia.ServiceClient.Service;

namespace TelriTia
{
    /// <summary>
    /// Interaction logic for UserControlCalibration.xaml
    /// </summary>
    public partial class UserControlCalibration : UserControl
    {

    }
}
