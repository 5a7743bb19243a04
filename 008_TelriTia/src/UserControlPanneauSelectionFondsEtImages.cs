using System.Windows.Controls;
using Zenrotix.Tools;
using Zenrotix.TelriTia.ServiceClient.Service;
using System.Windows;

namespace TelriTia
{
    /// <summary>
    /// Interaction logic for UserControlPanneauSelectionFondsEtImages.xaml
    /// </summary>
    public partial class UserControlPanneauSelectionFondsEtImages : UserControl
    {

    }
}
