/*
 * Subclasses the base consumer catalogue form and always passes the character 'C' as the last base
 * constructor argument; it otherwise mirrors the 'B' variant.
 */
using System.Windows.Forms;
using Zenrotix.TelriTia.ServiceClient.Service;

using Zenrotix.Tools;

namespace NorroVel
{
    public class FrmCatalogueConsommateursCons : FrmCatalogueConsommateurs
    {
        #region Le constructeur

        /// <summary>
        /// Forwards the caller's filter string unchanged, together with 'C', to the base
        /// constructor.
        /// </summary>
        public FrmCatalogueConsommateursCons(NorroVelServiceClient service, Demandeur demandeur,
            Translator translator, string filtreNomClient)
            : base(service, demandeur, translator, filtreNomClient, 'C')
        {
        }
        #endregion

        /// <summary>
        /// Passes an empty string as the filter argument, so callers need not supply one.
        /// </summary>
        public FrmCatalogueConsommateursCons(NorroVelServiceClient service, Demandeur demandeur, Translator translator)
            : base(service, demandeur, translator, "", 'C')
        {
        }
    }
}
