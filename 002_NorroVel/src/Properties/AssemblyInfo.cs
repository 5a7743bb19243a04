using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("NorroVel")]
[assembly: AssemblyProduct("NorroVel")]
[assembly: ComVisible(false)]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]

// log4net reads its configuration from NorroVel.exe.config.
[assembly: log4net.Config.XmlConfigurator(Watch = true)]

// The tests set the program's settings (Properties.Settings is internal).
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]
