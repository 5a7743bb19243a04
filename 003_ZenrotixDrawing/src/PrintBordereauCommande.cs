using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.Tools;

namespace Zenrotix.Drawing
{
    /// <summary>
    /// Bordereau de commande imprimé sur papier pour le laboratoire : en-tête (laboratoire, date,
    /// commande, client), les articles, les frais et le montant, puis les ordres minilab créés pour
    /// la commande, afin de rapprocher les tirages de leur commande.
    /// </summary>
    public class PrintBordereauCommande
    {
        #region Variables
        private NorroVelServiceClient _Service;
        private Demandeur _Demandeur;
        private Translator _Translate;
        private int _CanalVisualisationImagesAlbums;
        private List<Tirage> _Tirages;

        // Contenu de la page : lignes d'en-tête, puis lignes à 4 colonnes (libellé, quantité,
        // prix unitaire ou packs, total).
        private List<string> _Entete = new List<string>();
        private List<string[]> _Lignes = new List<string[]>();
        private int _LigneSuivante;
        #endregion

        #region Propriétés
        /// <summary>
        /// Formats du photographe, pour nommer les articles sans rappeler le service.
        /// </summary>
        public List<Tirage> Tirages
        {
            get { return _Tirages; }
            set { _Tirages = value; }
        }
        #endregion

        #region Constructeur
        public PrintBordereauCommande(NorroVelServiceClient service, Demandeur demandeur, Translator translate,
                                      int canalVisualisationImagesAlbums)
        {
            _Service = service;
            _Demandeur = demandeur;
            _Translate = translate;
            _CanalVisualisationImagesAlbums = canalVisualisationImagesAlbums;
        }
        #endregion

        #region Méthodes
        /// <summary>
        /// Bordereau d'une commande de tirages lue sur le service, au nom du photographe du client.
        /// Une ligne en packs fait compter la commande en packs.
        /// </summary>
        public void Imprimer(int cmdId, string printerName)
        {
            Commande commande = _Service.GetOrder(_Demandeur, cmdId);
            List<LigneDeCommande> lignes = new List<LigneDeCommande>(_Service.GetOrderLines(_Demandeur, cmdId));
            Consommateur consommateur = _Service.GetConsumer(_Demandeur, commande.ConsommateurId);
            Photographe photographe = _Service.GetPhotographerById(_Demandeur, consommateur.PhotographeId);
            Tarif.TypeTarif typeTarif = Tarif.TypeTarif.Undef;
            foreach (LigneDeCommande ligne in lignes)
            {
                if (ligne.UnitePacks > 0) typeTarif = Tarif.TypeTarif.EnPacks;
            }
            Imprimer(photographe.RaisonSociale, typeTarif, commande, lignes, null, printerName);
        }

        /// <summary>
        /// Bordereau d'une commande de tirages : une ligne par format et prix, en packs (quantité x
        /// packs) quand le tarif est en packs, sinon en prix ; puis les frais et le montant.
        /// </summary>
        public void Imprimer(string raisonSociale, Tarif.TypeTarif typeTarif, Commande commande,
                             List<LigneDeCommande> lignesCommande, List<PrintOrder> listPrintOrders, string printerName)
        {
            bool enPacks = (typeTarif == Tarif.TypeTarif.EnPacks);
            PreparerEntete(raisonSociale, commande);

            // Regroupement par format puis par prix unitaire, dans l'ordre des formats.
            SortedList<string, int[]> groupes = new SortedList<string, int[]>();
            SortedList<string, double> prixGroupes = new SortedList<string, double>();
            foreach (LigneDeCommande ligne in lignesCommande)
            {
                string cle = ligne.TirageId.ToString("0000000000") + "|" + ligne.UnitePrix.ToString("0000000.0000") + "|" + ligne.UnitePacks;
                if (!groupes.ContainsKey(cle))
                {
                    groupes.Add(cle, new int[] { ligne.TirageId, 0, ligne.UnitePacks });
                    prixGroupes.Add(cle, ligne.UnitePrix);
                }
                groupes[cle][1] += ligne.Quantite;
            }

            double totalPrix = 0;
            int totalPacks = 0;
            foreach (string cle in groupes.Keys)
            {
                int[] g = groupes[cle];
                string libelle = NomTirage(g[0]);
                if (enPacks)
                {
                    totalPacks += g[1] * g[2];
                    AjouterLigne(libelle, g[1].ToString(), g[2].ToString(), (g[1] * g[2]).ToString());
                }
                else
                {
                    totalPrix += g[1] * prixGroupes[cle];
                    AjouterLigne(libelle, g[1].ToString(), prixGroupes[cle].ToString("F"), (g[1] * prixGroupes[cle]).ToString("F"));
                }
            }

            if (commande.LivraisonPostale)
            {
                if (!enPacks && commande.FraisDePort > 0)
                {
                    totalPrix += commande.FraisDePort;
                    AjouterLigne(_Translate.GetTranslation("PrintOrderImage.FraisPort"), "", "", commande.FraisDePort.ToString("F"));
                }
                if (enPacks && commande.FraisDePortPacks > 0)
                {
                    totalPacks += commande.FraisDePortPacks;
                    AjouterLigne(_Translate.GetTranslation("PrintOrderImage.FraisPort"), "", "", commande.FraisDePortPacks.ToString());
                }
            }
            totalPrix += AjouterFrais("PrintOrderImage.FraisPriseEnChargeCB", commande.FraisDePriseEnCharge);
            totalPrix += AjouterFrais("PrintOrderImage.FraisCD", commande.FraisCD);
            totalPrix += AjouterFrais("PrintOrderImage.FraisIndex", commande.FraisIndex);
            if (commande.CmdExpressFrais != null)
            {
                totalPrix += commande.CmdExpressFrais.Value;
                AjouterLigne(_Translate.GetTranslation("PrintOrderImage.FraisExpress"), "", "", commande.CmdExpressFrais.Value.ToString("F"));
            }

            AjouterLigne("", "", "", "");
            AjouterLigne(_Translate.GetTranslation("PrintOrderImage.Montant"), "", "",
                         enPacks ? totalPacks.ToString() : Math.Round(totalPrix, 2).ToString("F"));

            AjouterOrdres(listPrintOrders, -1);
            Envoyer(printerName, commande);
        }

        /// <summary>
        /// Bordereau d'une commande d'album : quantité d'albums, nombre de pages et pages
        /// supplémentaires, puis les ordres minilab des pages (canal de visualisation des albums).
        /// </summary>
        public void ImprimerBonAlbum(string raisonSociale, CommandeAlbum commandeAlbum, List<PrintOrder> listPrintOrders, string printerName)
        {
            Commande commande = _Service.GetOrder(_Demandeur, commandeAlbum.Id);
            PreparerEntete(raisonSociale, commande);

            int nbPages = (commandeAlbum.AlbumPages != null ? commandeAlbum.AlbumPages.Length : 0);
            AjouterLigne(_Translate.GetTranslationDflt("PrintBordereauCommande.Album", "Album") + " (" + nbPages + " pages)",
                         commandeAlbum.AlbumQuantite.ToString(), "", "");
            if (commandeAlbum.AlbumQuantitePagesSupplementaires > 0)
            {
                AjouterLigne(_Translate.GetTranslationDflt("PrintBordereauCommande.PagesSupplementaires", "Pages supplémentaires"),
                             commandeAlbum.AlbumQuantitePagesSupplementaires.ToString(), "", "");
            }

            AjouterOrdres(listPrintOrders, _CanalVisualisationImagesAlbums);
            Envoyer(printerName, commande);
        }

        /// <summary>
        /// Bordereau d'une commande de template : format et quantité, puis les ordres minilab.
        /// </summary>
        public void ImprimerBonTemplate(string raisonSociale, CommandeTemplate commandeTemplate, List<PrintOrder> listPrintOrders, string printerName)
        {
            Commande commande = _Service.GetOrder(_Demandeur, commandeTemplate.Id);
            PreparerEntete(raisonSociale, commande);

            AjouterLigne(_Translate.GetTranslationDflt("PrintBordereauCommande.Template", "Template") + " - " + NomTirage(commandeTemplate.TirageId),
                         commandeTemplate.TemplateQuantite.ToString(), "", "");

            AjouterOrdres(listPrintOrders, _CanalVisualisationImagesAlbums);
            Envoyer(printerName, commande);
        }
        #endregion

        #region Fonctions privées
        private void PreparerEntete(string raisonSociale, Commande commande)
        {
            _Entete.Clear();
            _Lignes.Clear();
            _LigneSuivante = 0;

            _Entete.Add(raisonSociale ?? "");
            _Entete.Add(string.Format("{0:D}", commande.DatePassage));
            string client = (!string.IsNullOrEmpty(commande.CmdNomConso) ? commande.CmdNomConso + " - " + commande.CmdNumTelConso : commande.ConsommateurNom);
            _Entete.Add(_Translate.GetTranslation("PrintOrderImage.Commande") + " N° " + commande.Numero + " - " + client);
            if (commande.CmdLocale)
            {
                _Entete.Add(commande.CmdLocalePath ?? "");
            }
        }

        private void AjouterLigne(string libelle, string quantite, string unite, string total)
        {
            _Lignes.Add(new string[] { libelle ?? "", quantite, unite, total });
        }

        private double AjouterFrais(string cle, double frais)
        {
            if (frais <= 0) return 0;
            AjouterLigne(_Translate.GetTranslation(cle), "", "", frais.ToString("F"));
            return frais;
        }

        /// <summary>
        /// Les ordres minilab, nommés comme leur dossier ; avec le canal quand il est imposé.
        /// </summary>
        private void AjouterOrdres(List<PrintOrder> listPrintOrders, int canal)
        {
            if (listPrintOrders == null || listPrintOrders.Count == 0) return;

            AjouterLigne("", "", "", "");
            foreach (PrintOrder po in listPrintOrders)
            {
                string ordre = Path.GetFileName(po.OrderPath ?? "");
                AjouterLigne(_Translate.GetTranslationDflt("PrintBordereauCommande.Ordre", "Ordre") + " " + ordre
                             + (canal > 0 ? " - " + _Translate.GetTranslationDflt("PrintBordereauCommande.Canal", "Canal") + " " + canal : ""),
                             "", "", "");
            }
        }

        /// <summary>
        /// Nom du format : liste du photographe, sinon le service, sinon ses dimensions inconnues (0x0).
        /// </summary>
        private string NomTirage(int tirageId)
        {
            Tirage tirage = null;
            if (_Tirages != null)
            {
                tirage = _Tirages.Find(delegate(Tirage t) { return t.Id == tirageId; });
            }
            if (tirage == null)
            {
                try { tirage = _Service.GetTirage(_Demandeur, tirageId); }
                catch { }
            }
            if (tirage == null) tirage = new Tirage();
            if (!string.IsNullOrEmpty(tirage.NomSimple)) return tirage.NomSimple;
            return string.Format(_Translate.GetTranslation("PrintOrderImage.Tirage") + " {0}x{1} cm",
                                 Math.Min(tirage.Largeur, tirage.Longueur), Math.Max(tirage.Largeur, tirage.Longueur));
        }

        /// <summary>
        /// Imprime sur l'imprimante nommée, ou celle par défaut quand le nom est null.
        /// </summary>
        private void Envoyer(string printerName, Commande commande)
        {
            using (PrintDocument document = new PrintDocument())
            {
                if (printerName != null) document.PrinterSettings.PrinterName = printerName;
                document.DocumentName = "Order " + commande.Numero;
                document.PrintPage += Document_PrintPage;
                document.Print();
            }
        }

        /// <summary>
        /// L'en-tête en haut de la première page, puis autant de lignes que la page en contient ;
        /// la suite passe à la page suivante.
        /// </summary>
        private void Document_PrintPage(object sender, PrintPageEventArgs e)
        {
            Graphics g = e.Graphics;
            // Tracé en points (marges en centièmes de pouce) : sous Mono, le texte est placé en points quelle que soit l'unité.
            g.PageUnit = GraphicsUnit.Point;
            RectangleF zone = new RectangleF(e.MarginBounds.X * 0.72F, e.MarginBounds.Y * 0.72F, e.MarginBounds.Width * 0.72F, e.MarginBounds.Height * 0.72F);
            using (Font fontText = new Font("Arial", 10F))
            using (Font fontTitre = new Font("Arial", 12F, FontStyle.Bold))
            using (StringFormat sfDroite = new StringFormat())
            {
                sfDroite.Alignment = StringAlignment.Far;
                float y = zone.Top;

                if (_LigneSuivante == 0)
                {
                    foreach (string ligne in _Entete)
                    {
                        g.DrawString(ligne, fontTitre, Brushes.Black, zone.Left, y);
                        y += fontTitre.GetHeight(g);
                    }
                    y += fontTitre.GetHeight(g);
                }

                float hauteur = fontText.GetHeight(g);
                while (_LigneSuivante < _Lignes.Count && y + hauteur <= zone.Bottom)
                {
                    string[] l = _Lignes[_LigneSuivante++];
                    g.DrawString(l[0], fontText, Brushes.Black, zone.Left, y);
                    g.DrawString(l[1], fontText, Brushes.Black, zone.Left + zone.Width * 0.65F, y, sfDroite);
                    g.DrawString(l[2], fontText, Brushes.Black, zone.Left + zone.Width * 0.82F, y, sfDroite);
                    g.DrawString(l[3], fontText, Brushes.Black, zone.Right, y, sfDroite);
                    y += hauteur;
                }

                e.HasMorePages = (_LigneSuivante < _Lignes.Count);
            }
        }
        #endregion
    }
}
