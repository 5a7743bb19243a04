using Zenrotix.TelriTia.ServiceClient.Service;
using System.Windows;
using Zenrotix.Tools;
using System.Windows.Threading;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Windows.Controls;
using Zenrotix.TelriTia.ServiceClient;
using TelriTia;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;

namespace TelriTia
{
    public partial class UserControlZoomEtPositionCadre : UserControl
    {
    }
}
