/*
 * Runs PBclientUtil's config reader and writer against a throwaway .exe.config that holds LOGIN
 * both as an appSettings entry and as an applicationSettings setting. The constructor writes a
 * fresh file for each test and Dispose deletes it. The private Setting helper parses the file
 * again with XPath to see what the writer left.
 */
using System;
using System.IO;
using System.Xml;
using Xunit;
using Zenrotix.TelriTia.Tools;

namespace Tests.TelriTiaTools
{
    /// <summary>
    /// The kiosk keeps its account in TelriTia.exe.config: the login found in an old config's
    /// appSettings is written into the applicationSettings of the local one (App startup, new
    /// account wizard).
    /// </summary>
    public class PBclientUtilTests : IDisposable
    {
        private readonly string _File = Path.Combine(Path.GetTempPath(), "pbc-" + Guid.NewGuid().ToString("N") + ".exe.config");

        public PBclientUtilTests()
        {
            File.WriteAllText(_File,
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration>" +
                "<appSettings><add key=\"LOGIN\" value=\"old-login\" /></appSettings>" +
                "<applicationSettings><TelriTia.Properties.Settings>" +
                "<setting name=\"LOGIN\" serializeAs=\"String\"><value>demo</value></setting>" +
                "</TelriTia.Properties.Settings></applicationSettings></configuration>");
        }

        public void Dispose()
        {
            File.Delete(_File);
        }

        private string Setting(string name)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(_File);
            // The path goes through the TelriTia.Properties.Settings section, where the "TelriTia"
            // prefix passed to SetApplicationSettings lands, as the asserts show. A setting that
            // is missing gives null.
            XmlNode node = doc.SelectSingleNode("/configuration/applicationSettings/TelriTia.Properties.Settings/setting[@name='" + name + "']/value");
            return node == null ? null : node.InnerText;
        }

        [Fact]
        public void SetApplicationSettings_UpdatesOrCreatesTheSetting()
        {
            // The name is passed in lower case, yet the existing LOGIN value "demo" is the one
            // replaced. A name absent from the file is added, and a file that does not exist gives
            // false.
            Assert.True(PBclientUtil.SetApplicationSettings(_File, "TelriTia", "login", "alice"));
            Assert.True(PBclientUtil.SetApplicationSettings(_File, "TelriTia", "CREATE_NEW_ACCOUNT", "False"));

            Assert.Equal("alice", Setting("LOGIN"));
            Assert.Equal("False", Setting("CREATE_NEW_ACCOUNT"));
            Assert.False(PBclientUtil.SetApplicationSettings(_File + ".missing", "TelriTia", "LOGIN", "x"));
        }

        [Fact]
        public void GetApplicationSettings_ReadsAppSettings()
        {
            Assert.Equal("old-login", PBclientUtil.GetApplicationSettings(_File, "LOGIN"));
            Assert.Null(PBclientUtil.GetApplicationSettings(_File, "PASSWORD"));
        }
    }
}
