using Zenrotix.TelriTia.ServiceClient.Service;
using System.Windows;
using Zenrotix.Tools;
using Xceed.Wpf.Toolkit.Zoombox;
using TelriTia.Commandes.Tools;
using System.Windows.Threading;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Windows.Controls;
using Zenrotix.TelriTia.ServiceClient;
using PhotoBookConstants;
using TelriTia;
using System.Runtime.Serialization.Xml;
using System.Windows.Controls.Primitives;
using Zenrotix.WPFTools.BindableAdorners;
using ListeVignettesUC;
using Zenrotix.WPFTools.AnimableCanvasLib;
using TelriTia.ObjetsBookLib;
using System.Windows.Ink;
using System.IdentityModel.Tokens;

namespace TelriTia
{
    public partial class UserControlZoomEtPositionCadre : UCCanvasPanZoom
    {
    }
}
