using System.Windows.Controls;
using Zenrotix.Tools;
using Zenrotix.TelriTia.ServiceClient.Service;
using TelriTia.PageEcranTriImagesMaitresseLib;
using SplashScreenUC;
using System.Windows;
using PhotoBookConstants;
using PhotoBookConstants.Tools;
using Zenrotix.WPFTools.BindableAdorners;
using Zenrotix.Tools.Effects;

namespace TelriTia
{
    /// <summary>
    /// Interaction logic for UserControlPanneauSelectionFondsEtImages.xaml
    /// </summary>
    public partial class UserControlPanneauSelectionFondsEtImages : UserControl
    {

    }
}
