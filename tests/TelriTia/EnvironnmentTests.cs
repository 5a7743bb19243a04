/*
 * Round-trips a kiosk environment and three order objects through BinarySerializer in one
 * temporary file, then checks that a nested value in each survives. The graph mixes a sorted list
 * keyed by tier id, arrays of pages and frames, and a list of order lines, so every one of these
 * types must be resolvable again when the file is read.
 */
extern alias TelriTiaExe;
using System.Collections.Generic;
using System.IO;
using TelriTiaExe::TelriTia;
using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.Tools;
using Xunit;

namespace Tests.TelriTia
{
    /// <summary>
    /// env.bin (offline kiosk) and the order backups (.pbf/.pbb, auto-save, the send's backup.pbb) are
    /// 005's contract types written by BinarySerializer. Environnment.Save/Load and BackupHelper.Save/Load
    /// call it around App's logging (WPF), so the test calls BinarySerializer on the same graph, and reads
    /// back as Environnment.Load does.
    /// </summary>
    public class EnvironnmentTests
    {
        [Fact]
        public void KioskDataAndOrder_WrittenAndReadBack()
        {
            Environnment env = new Environnment();
            env.Consommateur = new Consommateur { Login = "borne", BorneModeCommunication = 'N' };
            env.Photographe = new Photographe { Nom = "Studio" };
            env.TarifsTirages = new SortedList<int, List<Tarif>> { { 1, new List<Tarif> { new Tarif { CoutEnPrix = 0.5 } } } };
            env.Albums = new List<AlbumPhotographe> { new AlbumPhotographe { TypesDeTarif = new[] { Tarif.TypeTarif.CB } } };
            CommandeAlbum album = new CommandeAlbum { AlbumPages = new[] { new CommandeAlbumPage { Cadres = new[] { new CommandeAlbumCadre { X = 2 } } } } };
            CommandeTemplate template = new CommandeTemplate { TemplateCadres = new[] { new CommandeTemplateCadre { IdFond = 4 } } };

            string file = Path.GetTempFileName();
            try
            {
                BinarySerializer.Serialize(file, new object[] { env, album, template, new List<LigneDeCommande> { new LigneDeCommande { Quantite = 3 } } });
                // Deserialize is given the full names of Environnment's and Adresse's assemblies.
                // The array keeps the order it was written in: index 0 is the environment, and 1
                // to 3 are the album, the template and the order lines.
                object[] lu = (object[])BinarySerializer.Deserialize(file, typeof(Environnment).Assembly.FullName, typeof(Adresse).Assembly.FullName);

                Environnment envLu = (Environnment)lu[0];
                Assert.Equal("borne", envLu.Consommateur.Login);
                Assert.Equal("Studio", envLu.Photographe.Nom);
                // TarifsTirages[1][0] reads the list stored under key 1, then its first tariff.
                // 0.5 is exactly representable, so the double comparison is exact.
                Assert.Equal(0.5, envLu.TarifsTirages[1][0].CoutEnPrix);
                Assert.Equal(Tarif.TypeTarif.CB, envLu.Albums[0].TypesDeTarif[0]);
                Assert.Equal(2, ((CommandeAlbum)lu[1]).AlbumPages[0].Cadres[0].X);
                Assert.Equal(4, ((CommandeTemplate)lu[2]).TemplateCadres[0].IdFond);
                Assert.Equal(3, ((List<LigneDeCommande>)lu[3])[0].Quantite);
            }
            finally
            {
                // The file made by GetTempFileName is removed even when an assertion above fails.
                File.Delete(file);
            }
        }
    }
}
