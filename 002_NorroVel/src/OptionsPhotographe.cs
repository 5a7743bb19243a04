using System;
using System.Collections.Generic;
using log4net;
using Zenrotix.TelriTia.ServiceClient.Service;

namespace NorroVel
{
    /// <summary>
    /// Classe permettant de prendre en compte les options management actives pour un photographe donné
    /// </summary>
    public class OptionsPhotographe
    {
        #region Constantes

        /// <summary>
        /// Logger
        /// </summary>
        private static readonly ILog LOGGER =
           LogManager.GetLogger(typeof(OptionsPhotographe));

        /// <summary>
        /// Clef d'option management PayPal
        /// </summary>
        private const string _clefOptionPayPal = "PAYPAL";

        /// <summary>
        /// Clef d'option management assistant
        /// </summary>
        private const string _clefOptionAssistant = "ASSISTANT";

        /// <summary>
        /// Clef d'option management album
        /// </summary>
        private const string _clefOptionAlbum = "BOOK";

        /// <summary>
        /// Clef d'option management messages
        /// </summary>
        private const string _clefOptionMessage = "MAIL";

        /// <summary>
        /// Clef d'option management sous-traitant
        /// </summary>
        private const string _clefOptionSousTraitant = "SUB CONT";

        /// <summary>
        /// Clef d'option management template
        /// </summary>
        private const string _clefOptionTemplate = "TEMPLATE";

        #endregion

        #region Attributs

        /// <summary>
        /// Service web ALVIRIO permettant d'accéder au serveur distant
        /// </summary>
        private NorroVelServiceClient _Service;

        /// <summary>
        /// Login et mot de passe du photographe courant
        /// </summary>
        private Demandeur _Demandeur;

        /// <summary>
        /// Flag indiquant si l'option management PayPal est active pour le photographe courant
        /// </summary>
        private bool _optionPayPal;

        /// <summary>
        /// Flag indiquant si l'option management assistant est active pour le photographe courant
        /// </summary>
        private bool _optionAssistant;

        /// <summary>
        /// Flag indiquant si l'option management album est active pour le photographe courant
        /// </summary>
        private bool _optionAlbum;

        /// <summary>
        /// Flag indiquant si l'option management messages est active pour le photographe courant
        /// </summary>
        private bool _optionMessage;

        /// <summary>
        /// Flag indiquant si l'option management sous-traitant est active pour le photographe courant
        /// </summary>
        private bool _optionSousTraitant;

        /// <summary>
        /// Flag indiquant si l'option management template est active pour le photographe courant
        /// </summary>
        private bool _optionTemplate;

        #endregion

        #region Propriétés

        /// <summary>
        /// Flag indiquant si l'option management assistant est active pour le photographe courant
        /// </summary>
        public bool OptionAssistant
        {
            get { return _optionAssistant; }
        }

        /// <summary>
        /// Flag indiquant si l'option management PayPal est active pour le photographe courant
        /// </summary>
        public bool OptionPaiementEnLigne
        {
            get { return _optionPayPal; }
        }

        /// <summary>
        /// Flag indiquant si l'option management album est active pour le photographe courant
        /// </summary>
        public bool OptionAlbum
        {
            get { return _optionAlbum; }
        }

        /// <summary>
        /// Flag indiquant si l'option management messages est active pour le photographe courant
        /// </summary>
        public bool OptionMessage
        {
            get { return _optionMessage; }
        }

        /// <summary>
        /// Flag indiquant si l'option management sous-traitant est active pour le photographe courant
        /// </summary>
        public bool OptionSousTraitant
        {
            get { return _optionSousTraitant; }
        }

        /// <summary>
        /// Flag indiquant si l'option management template est active pour le photographe courant
        /// </summary>
        public bool OptionTemplate
        {
            get { return _optionTemplate; }
        }


        #endregion

        #region Constructeur

        /// <summary>
        /// Constructeur de la classe OptionsPhotographe
        /// </summary>
        /// <param name="service">Service web client</param>
        /// <param name="demandeur">Informations d'accès du demandeur du service</param>
        public OptionsPhotographe(NorroVelServiceClient service, Demandeur demandeur)
        {
            _Service = service;
            _Demandeur = demandeur;
        }

        #endregion

        #region Méthodes

        /// <summary>
        /// Charge les options management disponibles et actives pour le photographe courant
        /// </summary>
        /// <returns>Flag de résultat de chargement des options du photographe courant</returns>
        public bool ChargerOptions()
        {
            try
            {
                //-- Récupération des informations sur le photographe actuellement connecté
                Photographe oCurrentPhot = _Service.GetPhotographer(_Demandeur, _Demandeur.Login);
                // -1 marks the photographer as unknown. Only an id greater than zero is treated as
                // a valid photographer.
                int photographerId = -1;

                if (oCurrentPhot != null)
                {
                    photographerId = oCurrentPhot.Id;
                }

                //-- Si le photographe est connu
                if (photographerId > 0)
                {
                    // The service result is copied into a list; a null result throws, and the
                    // catch below turns that into false.
                    List<Module> lstModulePhotographer =
                       new List<Module>(_Service.GetOptionsPhotographe(_Demandeur, photographerId));

                    foreach (Module oModule in lstModulePhotographer)
                    {
                        // Codes are compared exactly and are case-sensitive. Unknown codes are
                        // ignored, and duplicates just set the same flag again.
                        if (oModule.Code == _clefOptionAssistant)
                        {
                            // Flags are only ever set to true, never cleared. Calling this again
                            // on the same instance keeps options enabled by an earlier call.
                            _optionAssistant = true;
                        }
                        if (oModule.Code == _clefOptionPayPal)
                        {
                            _optionPayPal = true;
                        }
                        if (oModule.Code == _clefOptionAlbum)
                        {
                            _optionAlbum = true;
                        }
                        if (oModule.Code == _clefOptionMessage)
                        {
                            _optionMessage = true;
                        }
                        if (oModule.Code == _clefOptionSousTraitant)
                        {
                            _optionSousTraitant = true;
                        }
                        if (oModule.Code == _clefOptionTemplate)
                        {
                            _optionTemplate = true;
                        }
                    }

                    // True means the photographer was found, even if no options are enabled.
                    return true;
                }
                
                return false;
            }
            catch (Exception ex)
            {
                if (LOGGER.IsErrorEnabled)
                    LOGGER.Error("ERRNO 9000", ex);
            }

            return false;
        }

        #endregion
    }
}
