using System;
using System.IO;
using System.Reflection;
using System.Threading;
using Xunit;
using Zenrotix.Tools;

namespace Tests.Tools
{
    /// <summary>
    /// The update's install step: NetFileUpdate.UpdaterLaunch starts Update/Updater.exe beside the program, which
    /// copies the downloaded files over the program's folder.
    /// </summary>
    public class UpdaterTests : IDisposable
    {
        private readonly string _Dir = Path.Combine(Path.GetTempPath(), "updater-" + Guid.NewGuid().ToString("N"));

        // The program being updated, as UpdaterLaunch sees it: an assembly located in the test's program folder.
        private class ProgramAssembly : Assembly
        {
            public string Exe;
            public override string Location { get { return Exe; } }
        }

        public void Dispose()
        {
            Directory.Delete(_Dir, true);
        }

        [Fact]
        public void Install_CopiesTheDownloadOverTheProgram()
        {
            string app = Path.Combine(_Dir, "app"), download = Path.Combine(_Dir, "download");
            Directory.CreateDirectory(Path.Combine(app, "Update"));
            Directory.CreateDirectory(Path.Combine(download, "Translation"));
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Update", "Updater.exe"), Path.Combine(app, "Update", "Updater.exe"));
            File.WriteAllText(Path.Combine(app, "Prog.exe"), "old");
            File.WriteAllText(Path.Combine(download, "Prog.exe"), "new");
            File.WriteAllText(Path.Combine(download, "Translation", "Prog.resources"), "res");

            NetFileUpdate.UpdaterLaunch(NetFileUpdate.UpdaterMode.StopOnly, new ProgramAssembly() { Exe = Path.Combine(app, "Prog.exe") }, download);

            // the updater deletes the download folder once copied
            for (int i = 0; i < 200 && Directory.Exists(download); i++)
                Thread.Sleep(100);
            Assert.False(Directory.Exists(download));
            Assert.Equal("new", File.ReadAllText(Path.Combine(app, "Prog.exe")));
            Assert.Equal("res", File.ReadAllText(Path.Combine(app, "Translation", "Prog.resources")));
        }
    }
}
