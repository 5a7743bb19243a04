/*
 * Holds the current selections for one print order as plain read-write properties: an order and
 * its path, a channel, a print format (Tirage), an order line, a laboratory name and a tariff
 * type. No property checks or derives anything, so every value, null included, is stored exactly
 * as given.
 */
using System;
using Zenrotix.Machine;
using Zenrotix.TelriTia.ServiceClient.Service;

namespace Zenrotix.Drawing
{   public class PrintOrder
    {
        #region Propriétés
        public Order OrderSel
        {
            get { return _OrderSel; }
            set { _OrderSel = value; }
        }
        public String OrderPath
        {
            get { return _OrderPath; }
            set { _OrderPath = value; }
        }
        public Channel ChannelSel
        {
            get { return _ChannelSel; }
            set { _ChannelSel = value; }
        }
        public Tirage TirageSel
        {
            get { return _TirageSel; }
            set { _TirageSel = value; }
        }
        public LigneDeCommande LigneSel
        {
            get { return _LigneSel; }
            set { _LigneSel = value; }
        }
        public string NomLaboratoire
        {
            get { return _NomLaboratoire; }
            set { _NomLaboratoire = value; }
        }
        public Tarif.TypeTarif TypeDeTarif
        {
            get { return _TypeTarif; }
            set { _TypeTarif = value; }
        }
        #endregion

        #region Variables
        private Order _OrderSel;
        private Channel _ChannelSel;
        private Tirage _TirageSel;
        private LigneDeCommande _LigneSel;
        private string _OrderPath;
        /// <summary>
        /// Starts as an empty string rather than null, so reading NomLaboratoire before it is set
        /// gives "".
        /// </summary>
        private string _NomLaboratoire = "";
        /// <summary>
        /// TARIF_TEXTE is the tariff type until a caller assigns another.
        /// </summary>
        private Tarif.TypeTarif _TypeTarif = Tarif.TypeTarif.TARIF_TEXTE;
        #endregion

        
    }
}
