using System.Windows.Controls;
using Zenrotix.Tools;

namespace TelriTia
{
    /// <summary>
    /// Interaction logic for UserControlTirageEffects.xaml
    /// </summary>
    public partial class UserControlTirageEffects : UserControl
    {
    }
}
