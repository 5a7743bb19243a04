extern alias TelriTiaExe;
using System;
using System.IO;
using TelriTiaExe::TelriTia;
using Xunit;

namespace Tests.TelriTia
{
    /// <summary>
    /// The language pack built beside TelriTia.exe (Languages/English), read by the translator
    /// App.InitLanguages makes from it.
    /// </summary>
    public class LanguagePackTests
    {
        [Fact]
        public void EnglishPack_GivesTheSendsProgressTextWithItsFileName()
        {
            string pack = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../008_TelriTia/bin/Release/net48/Languages/English");
            TelriTiaTranslator translator = new TelriTiaTranslator(pack);

            // PageRecapCommandeAlbum formats this text with the name of each image sent.
            Assert.Contains("IMG_0001.jpg", translator.GetTranslation("PageRecapCommandeAlbum.ProgressionTransfertImage.Message", new object[] { "IMG_0001.jpg" }));
        }

        [Fact]
        public void EnglishPack_TextWithDefaultAndNoArguments_GivesTheText()
        {
            string pack = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../008_TelriTia/bin/Release/net48/Languages/English");
            TelriTiaTranslator translator = new TelriTiaTranslator(pack);
            string key = "PageRecapCommandeAlbum.ProgressionTransfertImage.Message";

            Assert.Equal(translator.GetTranslation(key), translator.GetTranslationDflt(key, "default", null));
        }
    }
}
