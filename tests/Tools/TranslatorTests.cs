/*
 * Writes a language resource file and a graphics resource file into a temp folder, points a
 * Translator at both, and checks its lookups. The checks cover plain and formatted text, falling
 * back to the graphics resources for what the language file lacks, defaults applied only to
 * missing keys, and a numbered list gathered from a key pattern.
 */
using System;
using System.Drawing;
using System.IO;
using System.Resources;
using Xunit;
using Zenrotix.Tools;

namespace Tests.Tools
{
    /// <summary>
    /// Every window's text comes from the language file "&lt;folder&gt;/&lt;base&gt;.resources";
    /// what it lacks (the pictures) comes from the graphic resources.
    /// </summary>
    public class TranslatorTests : IDisposable
    {
        private readonly string _Dir = Path.Combine(Path.GetTempPath(), "tr-" + Guid.NewGuid().ToString("N"));
        private readonly Translator _Translator;

        public TranslatorTests()
        {
            Directory.CreateDirectory(_Dir);
            // ResourceWriter saves the file when disposed, so it must be closed before the
            // Translator reads it.
            using (ResourceWriter w = new ResourceWriter(Path.Combine(_Dir, "NorroVel.resources")))
            {
                w.AddResource("FrmMain.Text", "Accueil");
                w.AddResource("Msg.Bonjour", "Bonjour {0}");
                w.AddResource("Grp.Format001", "10x15");
                w.AddResource("Grp.Format003", "13x18");
                // Not matched by the three-digit pattern used in List_NumberedByFormat.
                w.AddResource("Grp.Format3", "not in the list");
            }
            using (ResourceWriter w = new ResourceWriter(Path.Combine(_Dir, "Graph.resources")))
            {
                w.AddResource("Logo", new Bitmap(2, 2));
                w.AddResource("Only.Graph", "from graphics");
            }
            _Translator = new Translator(_Dir, "NorroVel");
            _Translator.SetResourceManagerGraphique(ResourceManager.CreateFileBasedResourceManager("Graph", _Dir, null));
        }

        public void Dispose()
        {
            // A file-based ResourceManager keeps its .resources files open, so they are released
            // before the folder is deleted.
            _Translator.TranslatorManager.ReleaseAllResources();
            Directory.Delete(_Dir, true);
        }

        [Fact]
        public void Lookup_FallsBackToGraphicResources()
        {
            Assert.Equal("Accueil", _Translator.GetTranslation("FrmMain.Text"));
            Assert.Equal("Bonjour Anne", _Translator.GetTranslation("Msg.Bonjour", "Anne"));
            Assert.Equal("from graphics", _Translator.GetTranslation("Only.Graph"));
            Assert.NotNull(_Translator.GetDataImage("Logo"));
            // A key found in neither file gives null rather than throwing.
            Assert.Null(_Translator.GetTranslation("Missing"));
            Assert.Null(_Translator.GetDataImage("Missing"));
        }

        [Fact]
        public void Dflt_UsedOnlyWhenMissing()
        {
            Assert.Equal("Accueil", _Translator.GetTranslationDflt("FrmMain.Text", "x"));
            Assert.Equal("Temps: 12", _Translator.GetTranslationDflt("Missing", "Temps: {0}", 12));
            // When the key exists, its own text is formatted and the default "x {0}" is ignored.
            Assert.Equal("Bonjour Paul", _Translator.GetTranslationDflt("Msg.Bonjour", "x {0}", "Paul"));
        }

        [Fact]
        public void List_NumberedByFormat()
        {
            var list = _Translator.GetTranslationList("Grp.Format{0:000}");
            // {0:000} pads numbers to "001", so "Format3" is skipped. Number 2 is absent, yet 3 is
            // still found.
            Assert.Equal(new[] { 1, 3 }, list.Keys);
            Assert.Equal("13x18", list[3]);
        }
    }
}
