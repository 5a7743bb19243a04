using TelriTia.Commandes;
using System.Windows.Controls;
using Zenrotix.Tools;
using Zenrotix.Tools.Effects;

namespace TelriTia
{
    /// <summary>
    /// Interaction logic for UserControlTirageEffects.xaml
    /// </summary>
    public partial class UserControlTirageEffects : UserControl
    {
    }
}
