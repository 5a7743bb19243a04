using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("TelriTia")]
[assembly: AssemblyProduct("TelriTia")]
[assembly: ComVisible(false)]
// The version is sent to the service with every call (PageAccueil.GetVersion).
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
// log4net reads its section from TelriTia.exe.config.
[assembly: log4net.Config.XmlConfigurator(Watch = true)]
