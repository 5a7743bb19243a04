/*
 * Drives the catalogue and wizard data classes and several dialogs against a fresh
 * CatalogueService double, then reads the double's lists to see what was saved. xUnit builds a new
 * instance for each test, so the constructor hosts a new double and Dispose aborts the client and
 * closes the host; no state carries from one test to the next. Dialog tests reach private controls
 * through reflection by field name. They set those controls, click a button with PerformClick, and
 * check both the dialog's result and the stored data.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.ServiceModel;
using System.Windows.Forms;
using NorroVel;
using Xunit;
using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.Tools;

namespace Tests.NorroVel
{
    /// <summary>
    /// Catalogue and wizard jobs through the wizard data classes the forms save with (and one
    /// dialog), against the in-memory double of the service.
    /// </summary>
    public class CatalogueTests : IDisposable
    {
        /// <summary>
        /// Seeded by tests before a run and read afterwards.
        /// </summary>
        private readonly CatalogueService _Data = new CatalogueService();
        private readonly ServiceHost _Host;
        private readonly NorroVelServiceClient _Service;
        /// <summary>
        /// Login only; the double ignores who is asking.
        /// </summary>
        private readonly Demandeur _Demandeur = new Demandeur { Login = "photographe" };

        public CatalogueTests()
        {
            // Opens the host before any test code runs, so each test gets its own port.
            _Host = CatalogueService.Host(_Data, out _Service);
        }

        public void Dispose()
        {
            // The client is aborted before the host closes, so it has nothing left to wait on.
            _Service.Abort();
            _Host.Close();
        }

        /// <summary>
        /// A shop tariff row from min to max at prix; the Id of -1 is replaced by the double's
        /// counter when AddTarifs stores the row.
        /// </summary>
        private static Tarif Ligne(int min, int max, double prix)
        {
            return new Tarif { Id = -1, TypeDeTarif = Tarif.TypeTarif.MAGASIN, QuantiteMinimale = min, QuantiteMaximale = max, CoutEnPrix = prix };
        }

        private FrmTirageWizard.TirageWizardData NouveauTirage()
        {
            // A 10x15 print with Id -1 on channel 7, with null as the last argument.
            return new FrmTirageWizard.TirageWizardData(_Service, _Demandeur, new Tirage { Id = -1, Largeur = 10, Longueur = 15, Channel = 7 }, null);
        }

        [Fact]
        public void PrintWizard_SavesPrintChannelAndShopScale()
        {
            FrmTirageWizard.TirageWizardData data = NouveauTirage();
            // The second row starts inside the first, so the first is cut at 49: the saved scale
            // is 1-49 at 0.30 and 50-9999 at 0.20.
            data.AjouterTarifMagasin(Ligne(1, 9999, 0.30));
            data.AjouterTarifMagasin(Ligne(50, 9999, 0.20));

            // The error message is shown only when saving fails.
            Assert.True(data.EnregistrerDonneesTirage(), data.MessageErreurEnregistrement);

            Tirage tirage = Assert.Single(_Data.Tirages);
            Assert.Equal(10, tirage.Largeur);
            // No channel 7 existed before, so saving also created one.
            Assert.Equal(7, Assert.Single(_Data.Channels).Numero);
            List<Tarif> echelle = _Data.Tarifs.FindAll(t => t.TirageId == tirage.Id);
            // Sorted by lower bound so the check does not depend on storage order;
            // InvariantCulture writes 0.3 with a dot under any culture.
            echelle.Sort((a, b) => a.QuantiteMinimale.CompareTo(b.QuantiteMinimale));
            Assert.Equal(new[] { "1-49:0.3", "50-9999:0.2" }, echelle.ConvertAll(t => string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}-{1}:{2}", t.QuantiteMinimale, t.QuantiteMaximale, t.CoutEnPrix)).ToArray());
        }

        [Fact]
        public void PrintWizard_NewChannelAfterAnExistingOne_LeavesThatOneAlone()
        {
            // An existing channel, id 3, already carries number 7, the channel of the new print.
            _Data.Channels.Add(new Channel { Id = 3, PhotographeId = CatalogueService.PHOTOGRAPHE, Numero = 7, Largeur = 102, Longueur = 152 });
            FrmTirageWizard.TirageWizardData data = NouveauTirage();
            Translator translator = new Translator(AppDomain.CurrentDomain.BaseDirectory, "NorroVel");
            using (FrmTirageWizard wizard = new FrmTirageWizard(_Service, _Demandeur, translator, data))
            using (UcTirageWizardStep2 step = new UcTirageWizardStep2(wizard, translator))
            {
                // Private fields are looked up by name: renaming a control makes GetField return
                // null and the test throw.
                Func<string, Control> champ = nom => (Control)typeof(UcTirageWizardStep2).GetField(nom, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(step);
                ((RadioButton)champ("rdoNouveauCanal")).Checked = true;
                // The values set here must reach data, since saving happens after both forms are
                // disposed.
                champ("txtNumChannel").Text = "12";
                ((ComboBox)champ("cboLargeurChannel")).SelectedIndex = 0;
                champ("txtLongueurChannel").Text = "150";
                champ("txtTxResizeChannel").Text = "100";
                champ("txtTxCompressionChannel").Text = "90";
            }

            Assert.True(data.EnregistrerDonneesTirage(), data.MessageErreurEnregistrement);
            // Channel 3 must keep its id, number and size exactly: 3:7:102:152.
            Channel existant = Assert.Single(data.Channels);
            Assert.Equal("3:7:102:152", existant.Id + ":" + existant.Numero + ":" + existant.Largeur + ":" + existant.Longueur);
            // The new channel 12 was stored for photographer 1.
            Assert.Equal(CatalogueService.PHOTOGRAPHE, _Data.Channels.Find(c => c.Numero == 12).PhotographeId);
        }

        /// <summary>
        /// Cases are from-to pairs. A single 1-9999 row passes, and so do 1-9 with 10-9999. Using
        /// 1-9 with 11-9999 leaves 10 uncovered, 2-9999 misses 1, 1-500 stops short of 9999, and no
        /// rows cover nothing.
        /// </summary>
        [Theory]
        [InlineData(new[] { 1, 9999 }, true)]
        [InlineData(new[] { 1, 9, 10, 9999 }, true)]
        [InlineData(new[] { 1, 9, 11, 9999 }, false)]
        [InlineData(new[] { 2, 9999 }, false)]
        [InlineData(new[] { 1, 500 }, false)]
        [InlineData(new int[0], false)]
        public void PriceScale_MustCoverOneTo9999WithoutGap(int[] bornes, bool correcte)
        {
            FrmTirageWizard.TirageWizardData data = NouveauTirage();
            // Reads bornes two at a time; every row has the same price, 1.
            for (int i = 0; i < bornes.Length; i += 2)
                data.AjouterTarifMagasin(Ligne(bornes[i], bornes[i + 1], 1));

            Assert.Equal(correcte, data.EstTarificationMagasinCorrecte());
        }

        [Fact]
        public void PriceScale_RowAddedInsideARangeSplitsIt()
        {
            FrmTirageWizard.TirageWizardData data = NouveauTirage();
            data.AjouterTarifMagasin(Ligne(1, 9999, 1));
            // A 10-49 row inside 1-9999 splits it into three rows: 1-9, 10-49 and 50-9999.
            data.AjouterTarifMagasin(Ligne(10, 49, 2));

            Assert.Equal(new[] { "1-9", "10-49", "50-9999" }, data.TarifsMagasin.ConvertAll(t => t.QuantiteMinimale + "-" + t.QuantiteMaximale).ToArray());
        }

        [Theory]
        [InlineData(false, false)]
        [InlineData(true, true)]
        public void SavedPrint_ShopPricingRemovableOnlyWhenTheServerSaysSo(bool deletable, bool supprimable)
        {
            // A stored print, 20, with one full-range shop tariff, 21.
            _Data.Tirages.Add(new Tirage { Id = 20, PhotographeId = CatalogueService.PHOTOGRAPHE, Largeur = 10, Longueur = 15 });
            _Data.Tarifs.Add(new Tarif { Id = 21, TirageId = 20, TypeDeTarif = Tarif.TypeTarif.MAGASIN, QuantiteMinimale = 1, QuantiteMaximale = 9999, CoutEnPrix = 1 });
            // The server's deletable list is the only difference between the two cases.
            if (deletable) _Data.DeletablePrints.Add(20);

            // Built from the stored print object itself.
            FrmTirageWizard.TirageWizardData data = new FrmTirageWizard.TirageWizardData(_Service, _Demandeur, _Data.Tirages[0], new List<int> { 20 });

            Assert.Equal(supprimable, data.EstTarificationMagasinSupprimable);
        }

        [Fact]
        public void ConsumerWizard_SavesAccountAddressPacksAndPrints()
        {
            // Print 30 is sold in packs; print 31 has 30 as its parent and is sold by price, and
            // both are named 10x15.
            Tirage tirage = new Tirage { Id = 30, PhotographeId = CatalogueService.PHOTOGRAPHE, TypeDeTarif = Tarif.TypeTarif.Pack, NomTechnique = "10x15" };
            _Data.Tirages.Add(tirage);
            _Data.Tirages.Add(new Tirage { Id = 31, IdTirageParent = 30, TypeDeTarif = Tarif.TypeTarif.Prix, NomTechnique = "10x15" });
            FrmNewConsumerWizard.ConsumerWizardData data = new FrmNewConsumerWizard.ConsumerWizardData(_Service, _Demandeur, new Consommateur { TypeCons = 'C', Nom = "Martin", Prenom = "Paul" });
            data.AdresseCourante.Rue = "1 rue des Lilas";
            data.Consommateur.TypeTarif = Tarif.TypeTarif.Pack;
            data.Consommateur.Login = "pmartin";
            data.PacksInitiaux = 40;
            // ChargerProduits runs after TypeTarif is set; exactly one print is offered, and that
            // one is selected.
            data.ChargerProduits();
            Tirage propose = Assert.Single(data.Tirages);
            data.TiragesSelectionnes = new List<Tirage> { propose };

            Assert.True(data.Enregistrer(), data.MessageErreurEnregistrement);

            Consommateur saved = Assert.Single(_Data.Consommateurs);
            // The current address was saved as its own record and linked by id.
            Assert.Equal("1 rue des Lilas", _Data.GetAddress(null, saved.AdresseCouranteId).Rue);
            // No billing address was set, so its id stays 0.
            Assert.Equal(0, saved.AdresseFacturationId);
            // The 40 initial packs reach the balance through AddPack on the stored consumer: 0
            // plus 40.
            Assert.Equal(40, saved.SoldePacks);
            // One association links the new consumer to print 30.
            AssociationProduit asso = Assert.Single(_Data.AssociationsTirages);
            Assert.Equal(saved.Id, asso.IdClient);
            Assert.Equal(30, asso.IdProduit);
        }

        [Fact]
        public void PrintConsumers_NameWithSpaces_IsSavedAsLoaded()
        {
            // A stored link for print 20 whose names contain spaces.
            _Data.AssociationsTirages.Add(new AssociationProduit { IdClient = 5, IdProduit = 20, Nom = "Le Gall", Prenom = "Anne Marie", Associe = true });
            using (FrmCatalogueTiragesConsommateurs frm = new FrmCatalogueTiragesConsommateurs(_Service, _Demandeur, new Translator(AppDomain.CurrentDomain.BaseDirectory, "NorroVel"), 20, null))
            {
                // Shown so the form loads its data before OK is clicked.
                frm.Show();
                ((Button)typeof(FrmCatalogueTiragesConsommateurs).GetField("btnOk", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(frm)).PerformClick();
            }

            // The double replaces links by client and print pair, so a single row with identical
            // names shows the names went back exactly as they were loaded.
            AssociationProduit saved = Assert.Single(_Data.AssociationsTirages);
            Assert.Equal("Le Gall", saved.Nom);
            Assert.Equal("Anne Marie", saved.Prenom);
        }

        [Fact]
        public void AlbumRange_AddsTickedModelsAndKeepsOnesInUse()
        {
            // Supplier 5, named F, has albums 1 to 3, each with a photo on page 1 and a spine of
            // 10; supplier 6, named G, has album 4.
            _Data.Catalogue.Add(new AlbumZenrotix { AlbumZenrotixId = 1, FournisseurId = 5, Fournisseur = "F", PhotoEn1erePage = true, EpaisseurDos = 10 });
            _Data.Catalogue.Add(new AlbumZenrotix { AlbumZenrotixId = 2, FournisseurId = 5, Fournisseur = "F", PhotoEn1erePage = true, EpaisseurDos = 10 });
            _Data.Catalogue.Add(new AlbumZenrotix { AlbumZenrotixId = 3, FournisseurId = 5, Fournisseur = "F", PhotoEn1erePage = true, EpaisseurDos = 10 });
            _Data.Catalogue.Add(new AlbumZenrotix { AlbumZenrotixId = 4, FournisseurId = 6, Fournisseur = "G", PhotoEn1erePage = false, EpaisseurDos = 0 });
            // Albums 2 and 3 are already in range, and 3 is used by one of the photographer's
            // albums.
            _Data.Gamme.AddRange(new[] { 2, 3 });
            _Data.ModelesUtilises.Add(3);

            FrmGammeAlbumWizard.GammeAlbumWizardData data = new FrmGammeAlbumWizard.GammeAlbumWizardData(_Service, _Demandeur);
            // One entry per supplier, in this order.
            Assert.Equal(new[] { "F", "G" }, data.Fournisseurs.ConvertAll(f => f.Nom).ToArray());
            data.FournisseurSelectionne = data.Fournisseurs[0];
            data.FiltrerParFournisseur();
            // All three of F's albums have a photo on page 1.
            Assert.Equal(3, data.NombreProduitsAvecPhotoEn1erePage);
            data.PhotoEn1erePage = true;
            data.FiltrerParPhotoEn1erePage();
            // After both filters only one thickness remains.
            data.EpaisseurSelectionnee = Assert.Single(data.EpaisseursProduit);
            data.FiltrerParEpaisseur();
            // Only album 1 is ticked: 1 joins the range, 2 can be deselected and leaves, and 3 is
            // in use and stays.
            data.ProduitsSelectionnes = data.Produits.FindAll(p => p.AlbumZenrotixId == 1);

            Assert.True(data.EnregistrerProduitsSelectionnes(null), data.MessageErreurEnregistrement);
            // Sorted because Gamme keeps insertion order: removing 2 and adding 1 leaves 3, 1.
            _Data.Gamme.Sort();
            Assert.Equal(new[] { 1, 3 }, _Data.Gamme.ToArray());
        }

        [Fact]
        public void ActivationCodes_NeedALabelThenAreCreated()
        {
            // Assistant 9 with pack pricing.
            using (FrmAssistantCodes frm = new FrmAssistantCodes(_Service, _Demandeur, new Translator(AppDomain.CurrentDomain.BaseDirectory, "NorroVel"), 9, Tarif.TypeTarif.EnPacks))
            {
                Func<string, Control> champ = nom => (Control)typeof(FrmAssistantCodes).GetField(nom, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(frm);
                frm.Show();
                // OK stays disabled until both the label and the number are filled in.
                Assert.False(champ("btnOk").Enabled);
                champ("txtLibelle").Text = "Salon";
                champ("txtNombre").Text = "3";
                Assert.True(champ("btnOk").Enabled);

                ((Button)champ("btnOk")).PerformClick();

                // Clicking OK stored three codes for assistant 9 labelled Salon.
                Assert.Equal(DialogResult.OK, frm.DialogResult);
                Assert.Equal(new[] { "9/Salon", "9/Salon", "9/Salon" }, _Data.Codes.ToArray());
            }
        }

        [Fact]
        public void Channel_SavedInItsDialog_ClosesWithoutTheAbandonQuestion()
        {
            using (FrmChannel frm = new FrmChannel(_Service, _Demandeur, new Translator(AppDomain.CurrentDomain.BaseDirectory, "NorroVel")))
            {
                Func<string, Control> champ = nom => (Control)typeof(FrmChannel).GetField(nom, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(frm);
                int questions = 0;
                // A WinForms timer ticks on the UI thread even inside the modal loop; every 200 ms
                // it closes any other modal form and counts it as a question.
                Timer timer = new Timer { Interval = 200 };
                timer.Tick += delegate
                {
                    // Walked backwards because closing a form removes it from OpenForms.
                    for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
                        if (Application.OpenForms[i] != frm && Application.OpenForms[i].Modal) { questions++; Application.OpenForms[i].Close(); }
                };
                // The fields are filled once the dialog shows, and Valider is clicked from inside
                // its modal loop.
                frm.Shown += delegate
                {
                    champ("txtNumChannel").Text = "7";
                    ((ComboBox)champ("cboLargeurChannel")).SelectedIndex = 0;
                    champ("txtLongueurChannel").Text = "150";
                    ((Button)champ("btnValider")).PerformClick();
                };
                timer.Start();

                // ShowDialog returns only when the dialog closes, and OK means Valider saved the
                // channel and closed it.
                Assert.Equal(DialogResult.OK, frm.ShowDialog());
                timer.Stop();
                // Zero means no other modal box appeared before the dialog closed.
                Assert.Equal(0, questions);
                Assert.Equal(7, Assert.Single(_Data.Channels).Numero);
            }
        }

        [Fact]
        public void ProductGroups_TranslatedGroupsAreOffered_OneAloneCanBeSaved()
        {
            // The built English translations supply the groups offered, so that build must exist.
            Translator translator = new Translator(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../002_NorroVel/bin/Release/net48/Translation/English"), "NorroVel");
            using (FrmCatalogueGroupeProduit frm = new FrmCatalogueGroupeProduit(_Service, _Demandeur, translator))
            {
                frm.Show();
                UcGroupeProduit uc = (UcGroupeProduit)typeof(FrmCatalogueGroupeProduit).GetField("ucGroupeProduitFormat", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(frm);
                Func<string, Control> champ = nom => (Control)typeof(UcGroupeProduit).GetField(nom, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(uc);
                // Three groups are offered before any is added.
                DataGridView disponibles = (DataGridView)champ("dgvGroupes");
                Assert.Equal(3, disponibles.Rows.Count);
                // The top available row is selected and added twice, and saving becomes possible
                // after each add.
                for (int i = 1; i <= 2; i++)
                {
                    disponibles.Rows[0].Selected = true;
                    ((Button)champ("btnAjouterGroupe")).PerformClick();
                    Assert.True(champ("btnEnregistrer").Enabled);
                }
                // the confirmation box is closed as soon as it shows
                using (StartRunner.CloseOthers(frm))
                    ((Button)champ("btnEnregistrer")).PerformClick();
            }
            // Two groups were saved, with resource numbers 1 and 2 in that order, each of type
            // Format.
            Assert.Equal(new[] { 1, 2 }, _Data.Groupes.ConvertAll(g => g.NumeroRessource).ToArray());
            Assert.All(_Data.Groupes, g => Assert.Equal(GroupeProduitPhotographe.TypeGroupe.Format, g.Type));
        }
    }
}
