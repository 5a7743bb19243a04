using System;

namespace Zenrotix.ALVIRIOShop
{
    /// <summary>
    /// Mode d'enregistrement d'une commande
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlType(Namespace = "http://zenrotix.fr")]
    #region Public Enum Area
    public enum DataWorkMode : int
    {
        /// <summary>
        /// XML serialization writes member names, so renaming a member changes the serialized form.
        /// </summary>
        MEMORING = 0,
        COMPUTING = 1
    }
    #endregion

    #region Public Enum Statut
    /// <summary>
    /// Différents statuts des commandes
    /// </summary>
    public enum Statut : int
    {
        /// <summary>
        /// Implicit values run from 0 to 3 in declaration order.
        /// </summary>
        Nouveau,
        EnAttente,
        EnPreparation,
        ATraiter
    }
    #endregion
}
