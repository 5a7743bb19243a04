extern alias TelriTiaExe;
using System.Collections.Generic;
using System.IO;
using TelriTiaExe::TelriTia;
using Zenrotix.TelriTia.ServiceClient.Service;
using Xunit;

namespace Tests.TelriTia
{
    /// <summary>
    /// TelriTia's order rules that do not load WPF: the card data sent for a typed card payment,
    /// the tariff and album price rules, and the kiosk USB backup location. (order.xml goes
    /// through CommandSerial, whose XmlInclude of CadreAlbumData/PageAlbumData pulls in
    /// PresentationCore: XmlSerializer cannot reflect it under Mono.)
    /// </summary>
    public class TelriTiaOrderTests
    {
        [Fact]
        public void CardData_EncodedForTheServiceAndBackWithTheSameKey()
        {
            CommandePaymentVAD vad = new CommandePaymentVAD { NumeroCarte = "4970101234567890", FinValiditeCarte = "12/29", CryptogrammeCarte = "123", TypeCarte = "VISA" };

            PbUtil.CrytageInformationPaiementVAD(vad);
            Assert.NotEqual("4970101234567890", vad.NumeroCarte);
            Assert.NotEqual("12/29", vad.FinValiditeCarte);
            Assert.NotEqual("123", vad.CryptogrammeCarte);
            Assert.Equal("VISA", vad.TypeCarte);

            // The encoding is its own inverse: the receiving side applies the same key.
            PbUtil.CrytageInformationPaiementVAD(vad);
            Assert.Equal("4970101234567890", vad.NumeroCarte);
            Assert.Equal("12/29", vad.FinValiditeCarte);
            Assert.Equal("123", vad.CryptogrammeCarte);
        }

        private static Tarif T(int id, int min, int max, double prix)
        {
            return new Tarif { Id = id, QuantiteMinimale = min, QuantiteMaximale = max, CoutEnPrix = prix, CoutEnPacks = prix > 0 ? 1 : 0 };
        }

        [Theory]
        [InlineData(5, new[] { 1 })]        // inside the first tier
        [InlineData(30, new[] { 2 })]       // inside the second tier
        [InlineData(1000, new[] { 3 })]     // above every tier: the nearest one
        public void Tariff_TierMatchingTheQuantity(int quantite, int[] attendus)
        {
            List<Tarif> tarifs = new List<Tarif> { T(1, 1, 9, 0.5), T(2, 10, 49, 0.4), T(3, 50, 999, 0.3) };
            Assert.Equal(attendus, PbUtil.GetTarifApplique(tarifs, quantite).ConvertAll(t => t.Id));
        }

        [Theory]
        [InlineData(5, new[] { 9 })]        // covered by the free offer alone
        [InlineData(20, new[] { 9, 2 })]    // free offer first, then the paying tier
        public void Tariff_FreeOfferComesFirst(int quantite, int[] attendus)
        {
            List<Tarif> tarifs = new List<Tarif> { T(9, 1, 10, 0), T(1, 1, 9, 0.5), T(2, 10, 49, 0.4) };
            Assert.Equal(attendus, PbUtil.GetTarifApplique(tarifs, quantite).ConvertAll(t => t.Id));
            // A single tariff never takes the free offer.
            Assert.NotEqual(9, PbUtil.GetTarifAppliqueUnique(tarifs, quantite).Id);
        }

        [Theory]
        [InlineData(3, false, 20.0)]
        [InlineData(12, false, 15.0)]
        [InlineData(3, true, 1.5)]
        public void AlbumPrice_ByQuantityAndExtraPage(int quantite, bool pageSupplementaire, double cout)
        {
            List<PrixAlbum> prix = new List<PrixAlbum>
            {
                new PrixAlbum { QuantiteMinimale = 1, QuantiteMaximale = 9, Cout = 20.0 },
                new PrixAlbum { QuantiteMinimale = 10, QuantiteMaximale = 99, Cout = 15.0 },
                new PrixAlbum { QuantiteMinimale = 1, QuantiteMaximale = 99, Cout = 1.5, EstTarifPageSupplementaire = true },
            };
            Assert.Equal(cout, PbUtil.GetPrixAlbum(prix, quantite, pageSupplementaire).Cout);
        }

        [Fact]
        public void AlbumPrice_QuantityBetweenRanges_NearestRange()
        {
            List<PrixAlbum> prix = new List<PrixAlbum>
            {
                new PrixAlbum { QuantiteMinimale = 1, QuantiteMaximale = 9, Cout = 20.0 },
                new PrixAlbum { QuantiteMinimale = 20, QuantiteMaximale = 99, Cout = 15.0 },
            };
            // 12 is 3 above the first range and 8 below the second.
            Assert.Equal(20.0, PbUtil.GetPrixAlbum(prix, 12, false).Cout);
        }

        [Theory]
        [InlineData(Commande.TypeCommande.Album, "Album")]
        [InlineData(Commande.TypeCommande.Template, "Template")]
        [InlineData(Commande.TypeCommande.Tirage, "Print")]
        public void KioskUsbBackup_SavedAndFoundPerOrderType(Commande.TypeCommande type, string dossier)
        {
            string drive = Path.Combine(Path.GetTempPath(), "tta_usb_" + System.Guid.NewGuid().ToString("N"));
            try
            {
                string older = BackupHelper.KioskSavePath(drive, 5, type, new System.DateTime(2026, 1, 2));
                string newer = BackupHelper.KioskSavePath(drive, 5, type, new System.DateTime(2026, 3, 4));
                Assert.Equal(Path.Combine(drive, "TelriTia backup", "5", dossier, "2026-03-04.pbf"), newer);

                Directory.CreateDirectory(Path.GetDirectoryName(newer));
                File.WriteAllText(older, "");
                File.WriteAllText(newer, "");
                Assert.Equal(newer, BackupHelper.KioskSavePathDetect(drive, 5, type));
                Assert.Null(BackupHelper.KioskSavePathDetect(drive, 6, type));
            }
            finally
            {
                if (Directory.Exists(drive))
                    Directory.Delete(drive, true);
            }
        }
    }
}
