/*
 * Converts shop data objects into the service-client types for consumers, orders, order lines,
 * print formats and channels. Each static method builds a new client object, copying scalar values
 * and replacing each referenced object with its ID. The methods keep no shared state and can be
 * called in any order. The array overload calls the single-line converter once per element.
 */
using Zenrotix.TelriTia.ServiceClient.Service;

namespace Zenrotix.ALVIRIOShop
{
    public class ConversionData
    {
        /// <summary>
        /// Dereferences the home address, billing address, company and photographer directly to
        /// take their IDs. IsEntreprise feeds CompteComiteEntreprise and SoldePointsEquivalence
        /// feeds SoldePacks.
        /// </summary>
        public static Consommateur getConsumer(ConsommateurData consumer)
        {
            Consommateur c = new Consommateur()
            {
                AdresseCouranteId = consumer.AdresseDuDomicile.ID,
                AdresseFacturationId = consumer.AdresseDeFacturation.ID,
                ComiteEntrepriseId = consumer.Entreprise.ID,
                CompteActif = consumer.IsActif,
                CompteComiteEntreprise = consumer.IsEntreprise,
                Email = consumer.EMail,
                Id = consumer.ID,
                Login = consumer.Login,
                Nom = consumer.Nom,
                Numero = consumer.Numero,
                Password = consumer.Password,
                PhotographeId = consumer.Photographe.ID,
                Prenom = consumer.Prenom,
                SoldePacks = consumer.SoldePointsEquivalence
            };

            return c;
        }

        /// <summary>
        /// Libelle becomes Reference, Date becomes DateCommande and DateDeLivraison becomes
        /// DatePassage. The delivery address and consumer are dereferenced without a null check.
        /// </summary>
        public static Zenrotix.TelriTia.ServiceClient.Service.Commande getOrder(CommandeData order)
        {
            Zenrotix.TelriTia.ServiceClient.Service.Commande c = new Zenrotix.TelriTia.ServiceClient.Service.Commande()
            {
                Id = order.ID,
                AdresseLivraisonId = order.AdresseDeLivraison.ID,
                Commentaire = order.Commentaire,
                ConsommateurId = order.Consommateur.ID,
                DateCommande = order.Date,
                DatePassage = order.DateDeLivraison,
                LivraisonPostale = order.LivraisonParLaPoste,
                Numero = order.Numero,
                Reference = order.Libelle,
                SoldePacks = order.SoldePoints,
                Statut = order.Statut
            };

            return c;
        }

        /// <summary>
        /// Commande is the only reference here checked for null; Tirage is dereferenced directly.
        /// </summary>
        public static LigneDeCommande getOrderLine(CommandeLignesData line)
        {
            LigneDeCommande c = new LigneDeCommande();
            c.Id = line.ID;

            // An order line with no parent order gets CommandeId -1 instead of failing.
            if(line.Commande != null)
                c.CommandeId = line.Commande.ID;
            else
                c.CommandeId = -1;

            c.Image = line.Photo;
            c.Quantite = line.Quantite;
            // Taille and PrixUnitaire are cast explicitly to the client's long and double fields.
            c.TailleImage = (long)line.Taille;
            c.TirageId = line.Tirage.ID;
            c.UnitePacks = line.PointsEquivalence;
            c.UnitePrix = (double)line.PrixUnitaire;

            return c;
        }

        public static LigneDeCommande[] getOrderLine(CommandeLignesData[] lines)
        {
            // The result keeps the input's length and order, so an empty input returns an empty
            // array and a null array throws on Length.
            LigneDeCommande[] c = new LigneDeCommande[lines.Length];

            for (int i = 0; i < lines.Length; i ++)
            {
                c[i] = getOrderLine(lines[i]);
            }

            return c;
        }

        /// <summary>
        /// Copies the print format's dimensions and prefix and keeps only the photographer's ID.
        /// </summary>
        public static Tirage getTirage(TirageData tirage)
        {
            Tirage t = new Tirage()
            {
                Id = tirage.ID,
                Channel = tirage.Channel,
                Largeur = tirage.Largeur,
                Longueur = tirage.Longueur,
                PhotographeId = tirage.Photographe.ID,
                Prefixe = tirage.Prefixe
            };

            return t;
        }

        public static Channel getChannel(ChannelsData channel)
        {
            Channel c = new Channel()
            {
                Id = channel.ID,
                Largeur = channel.Largeur,
                Libelle = channel.Libelle,
                Longueur = channel.Longueur,
                Marge = channel.Marge,
                Numero = channel.Numero,
                PhotographeId = channel.Photographe.ID,
                TauxCompression = (double)channel.TauxCompression,
                TauxReduction = (double)channel.TauxReduction,
                TypePapier = channel.TypeDePapier
            }; 

            return c;
        }
    }
}
