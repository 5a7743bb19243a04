/*
 * Holds the outcome of a check as two independent flags, one for blocking and one for non-blocking
 * anomalies, each paired with its own text, plus three lists for products not found, missing
 * images and missing folders.
 */
using System.Collections.Generic;

namespace TelriTia
{
    public class CheckCommandeResult
    {
        public bool AnomalieBloquante { get; set; }
        public bool AnomalieNonBloquante { get; set; }
        public string TexteAnomalieBloquante { get; set; }
        public string TexteAnomalieNonBloquante { get; set; }
        public List<object> ProduitsNonRetrouves { get; set; }
        public List<string> ListeImagesManquantes { get; set; }
        public List<string> ListeRepertoiresManquants { get; set; }

        /// <summary>
        /// Both flags start false, while both texts and all three lists stay null until a caller
        /// assigns them.
        /// </summary>
        public CheckCommandeResult()
        {
            AnomalieBloquante= false;
            AnomalieNonBloquante = false;
        }

        /// <summary>
        /// Only the flags and texts are set here, so the three lists are still null afterwards.
        /// </summary>
        public CheckCommandeResult(bool anomalieBloquante, string detailAnomalieBloquante, 
            bool anomalieNonBloquante, string detailAnomalieNonBloquante)
        {
            AnomalieBloquante = anomalieBloquante;
            TexteAnomalieBloquante = detailAnomalieBloquante;
            AnomalieNonBloquante = anomalieNonBloquante;
            TexteAnomalieNonBloquante = detailAnomalieNonBloquante;
        }
    }
}
