using Zenrotix.Tools;
using System.Windows;
using System.Windows.Controls;
using Zenrotix.TelriTia.ServiceClient.Service;
using TelriTia.PageEcranTriImagesMaitresseLib;
using PhotoBookEntity;
using Zenrotix.WPFTools.BindableAdorners;

namespace TelriTia
{
    /// <summary>
    /// Interaction logic for UserControlCalibration.xaml
    /// </summary>
    public partial class UserControlCalibration : UserControl
    {

    }
}
