/*
 * Subclasses the base consumer catalogue form and always passes the character 'B' as the last base
 * constructor argument; the two constructors differ only in where the filter string comes from.
 */
using System.Windows.Forms;
using Zenrotix.TelriTia.ServiceClient.Service;

using Zenrotix.Tools;

namespace NorroVel
{
    public class FrmCatalogueConsommateursBorne : FrmCatalogueConsommateurs
    {
        #region Le constructeur

        /// <summary>
        /// Forwards the caller's filter string unchanged, together with 'B', to the base
        /// constructor.
        /// </summary>
        public FrmCatalogueConsommateursBorne(NorroVelServiceClient service, Demandeur demandeur,
            Translator translator, string filtreNomClient)
            : base(service, demandeur, translator, filtreNomClient, 'B')
        {
        }
        #endregion

        /// <summary>
        /// Passes an empty string as the filter argument, so callers need not supply one.
        /// </summary>
        public FrmCatalogueConsommateursBorne(NorroVelServiceClient service, Demandeur demandeur, Translator translator)
            : base(service, demandeur, translator, "", 'B')
        {
        }
    }
}
