/*
 * Submits a serialized order to the NorroVel service. CommandSerial carries a photo, album and
 * template order, and its TypeCommande selects which one is used. For the selected order,
 * PasserCommande registers a delivery address if one is needed, creates the order, sets its
 * payment status through ModifyOrderRegl, and then sets its order status. Each step runs only if
 * the previous one succeeded, so a false result can come after the order already exists on the
 * service.
 */
using System;

using Zenrotix.TelriTia.ServiceClient.Service;
using TelriTia;


namespace NorroVel.ProcessOrders
{
    public static class ProcessOrdersHelper
    {
        /// <summary>
        /// Returns the order object that matches TypeCommande. Any type other than Photo, Album or
        /// Template, including Inconnu, throws.
        /// </summary>
        public static Commande ToCommande(this CommandSerial comSerial)
        {
            if (comSerial.TypeCommande == Commande.TypeCommande.Photo)
            {
                return comSerial.Commande;
            }
            else if (comSerial.TypeCommande == Commande.TypeCommande.Album)
            {
                return comSerial.CommandeAlbum;
            }
            else if (comSerial.TypeCommande == Commande.TypeCommande.Template)
            {
                return comSerial.CommandeTemplate;
            }
            else
            {
                throw new Exception("ProcessOrdersHelper.ToCommande: invalid TypeCommande");
            }
        }

        /// <summary>
        /// For callers that do not need the new order id.
        /// </summary>
        public static bool PasserCommande(NorroVelServiceClient service, Demandeur demandeur, CommandSerial comSerial)
        {
            int cdeId = -1;
            return PasserCommande(service, demandeur, comSerial, ref cdeId);
        }
        /// <summary>
        /// cdeId is set as soon as the order is created, before the payment and status calls, so
        /// the caller gets the id even if those later steps fail. For a TypeCommande outside the
        /// three handled ones, nothing is sent and the method returns true. Exceptions from service
        /// calls other than the payment call are not caught here.
        /// </summary>
        public static bool PasserCommande(NorroVelServiceClient service, Demandeur demandeur, CommandSerial comSerial, ref int cdeId)
        {
            bool retour = true;
            if (comSerial.TypeCommande == Commande.TypeCommande.Photo)
            {
                Commande cde = comSerial.Commande;
                // An address is added only for postal delivery without an existing id. The new id
                // is stored on the serialized order, so a second call reuses it instead of adding
                // the address again.
                if (cde.LivraisonPostale && cde.AdresseLivraisonId <= 0)
                {
                    cde.AdresseLivraisonId = service.AddAddress(demandeur, comSerial.AdresseLivraison);
                    if (cde.AdresseLivraisonId <= 0)
                        return false;
                }
                Commande newcde = service.PasserCommande(demandeur, cde, comSerial.ListLigneDeCommande.ToArray());
                // An id of 0 or less from the service counts as failure, and later steps are
                // skipped.
                if (newcde.Id <= 0)
                    retour = false;
                else
                {
                    cdeId = newcde.Id;
                    retour = ModifyOrderRegl(service, demandeur, newcde.Id, comSerial.Consommateur);
                    if (retour)
                    {
                        // The kiosk-printer flag chooses "TIT" instead of "CRE" as the starting
                        // status.
                        if (cde.CmdForImprimanteBorne)
                            retour = service.ModifyOrderStatus(demandeur, newcde.Id, "TIT"); // au client de demarrer la production
                        else
                            retour = service.ModifyOrderStatus(demandeur, newcde.Id, "CRE");
                    }
                }
            }
            else if (comSerial.TypeCommande == Commande.TypeCommande.Album)
            {
                CommandeAlbum album = comSerial.CommandeAlbum;
                if (album.LivraisonPostale && album.AdresseLivraisonId <= 0)
                {
                    album.AdresseLivraisonId = service.AddAddress(demandeur, comSerial.AdresseLivraison);
                    if (album.AdresseLivraisonId <= 0)
                        return false;
                }
                // Album orders also send their pages.
                CommandeAlbum newalbum = service.AddOrderAlbum(demandeur, album, comSerial.ListLigneDeCommande.ToArray(), album.AlbumPages);
                if (newalbum.Id <= 0)
                    retour = false;
                else
                {
                    cdeId = newalbum.Id;
                    retour = ModifyOrderRegl(service, demandeur, newalbum.Id, comSerial.Consommateur);
                    if (retour)
                        retour = service.ModifyOrderStatus(demandeur, newalbum.Id, "CRE");
                }
            }
            else if (comSerial.TypeCommande == Commande.TypeCommande.Template)
            {
                CommandeTemplate template = comSerial.CommandeTemplate;
                if (template.LivraisonPostale && template.AdresseLivraisonId <= 0)
                {
                    template.AdresseLivraisonId = service.AddAddress(demandeur, comSerial.AdresseLivraison);
                    if (template.AdresseLivraisonId <= 0)
                        return false;
                }
                // Template orders use their own creation call but follow the same payment and
                // status steps.
                CommandeTemplate newtemplate = service.AddOrderTemplate(demandeur, template, comSerial.ListLigneDeCommande.ToArray());
                if (newtemplate.Id <= 0)
                    retour = false;
                else
                {
                    cdeId = newtemplate.Id;
                    retour = ModifyOrderRegl(service, demandeur, newtemplate.Id, comSerial.Consommateur);
                    if (retour)
                        retour = service.ModifyOrderStatus(demandeur, newtemplate.Id, "CRE");
                }
            }
            return retour;
        }

        /// <summary>
        /// Maps the consumer's tariff to a payment code: Kiosque gives "PAK", and EcommPhoto or
        /// EcommAlb gives "EUR". Any other tariff returns false without calling the service, so
        /// PasserCommande never sets the order status for it. An exception from the payment call is
        /// turned into false.
        /// </summary>
        private static bool ModifyOrderRegl(NorroVelServiceClient service, Demandeur demandeur, int commndeId, Consommateur cons)
        {
            string strTypeReg = "";
            if (cons.TypeTarif == Tarif.TypeTarif.Kiosque)
                strTypeReg = "PAK";
            if (cons.TypeTarif == Tarif.TypeTarif.EcommPhoto || cons.TypeTarif == Tarif.TypeTarif.EcommAlb)
                strTypeReg = "EUR";
            bool retour;
            if (strTypeReg != "")
            {
                try
                {
                    retour = service.ModifyOrderPaymentStatus(demandeur, commndeId, strTypeReg);
                }
                catch (Exception)
                {
                    retour = false;
                }
                return retour;
            }
            return false;
        }
    }
}
