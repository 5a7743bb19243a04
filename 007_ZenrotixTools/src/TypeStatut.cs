namespace Zenrotix.Tools
{
    /// <summary>
    /// Status codes stored as strings in the COMMANDES and LOG_COMMANDES tables. Every order code
    /// here is three letters long.
    /// </summary>
    public class TypeStatut
    {
        /// <summary>
        /// Ci dessous les status des Commandes dans les tables :
        /// - COMMANDES
        /// - LOG_COMMANDES
        /// </summary>
        public const string EN_COURS_DE_CREATION = "ECC";
        public const string EN_COURS_DE_UPLOAD = "ECU";
        public const string COMMANDE_CREEE = "CRE";
        public const string EN_COURS_DE_RAPATRIEMENT = "RAP";
        public const string RAPATRIEMENT_TERMINE = "RAT";
        public const string ORDRES_CREES = "CRO";
        public const string EN_COURS_DE_TIRAGE = "ECT";
        public const string TIRAGE_TERMINE = "TIT";
        public const string SOLDE = "SLD";
        public const string ANNULE = "ANL";

        /// <summary>
        /// Ci dessous les status des Commandes de livrets dans les tables :
        /// - Commandes__Album
        /// - LOG_Commandes__Album
        /// </summary>
        public const string CMD_ALBUM__NON_VALIDEE = "NVAL";
        public const string CMD_ALBUM__CORRECTION_PJP_AUTO = "CAUTO";
        public const string CMD_ALBUM__CORRECTION_MANUELLE = "CMANU";
        public const string CMD_ALBUM__EN_COURS_DE_FUSION = "ECFU";
        public const string CMD_ALBUM__FUSION_TERMINEE = "FUST";
        public const string CMD_ALBUM__FUSION_ERREUR = "ERRF";

        /// <summary>
        /// Ci dessous les status des Templates dans les tables :
        /// - Templates
        /// - LOG_TEMPLATES
        /// </summary>
        public const string CMD_TEMPLATE__NON_VALIDEE = "NVAL";
        public const string CMD_TEMPLATE__CORRECTION_PJP_AUTO = "CAUTO";
        public const string CMD_TEMPLATE__CORRECTION_MANUELLE = "CMANU";
        public const string CMD_TEMPLATE__EN_COURS_DE_FUSION = "ECFU";
        public const string CMD_TEMPLATE__FUSION_TERMINEE = "FUST";
        public const string CMD_TEMPLATE__FUSION_ERREUR = "ERRF";
    }
}
