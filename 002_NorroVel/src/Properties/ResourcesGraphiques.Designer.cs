namespace NorroVel.Properties {
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis exécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class ResourcesGraphiques {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ResourcesGraphiques() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("NorroVel.Properties.ResourcesGraphiques", typeof(ResourcesGraphiques).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string _DateHeure {
            get {
                return ResourceManager.GetString("_DateHeure", resourceCulture);
            }
        }
        
        internal static string _DernierIntervenant {
            get {
                return ResourceManager.GetString("_DernierIntervenant", resourceCulture);
            }
        }
        
        internal static string _VersionProduit {
            get {
                return ResourceManager.GetString("_VersionProduit", resourceCulture);
            }
        }
        
        internal static string _VersionRessources {
            get {
                return ResourceManager.GetString("_VersionRessources", resourceCulture);
            }
        }
        
        internal static string AboNorroVel_Icon {
            get {
                return ResourceManager.GetString("AboNorroVel.Icon", resourceCulture);
            }
        }
        
        internal static string AboNorroVel_logoPictureBox_Image {
            get {
                return ResourceManager.GetString("AboNorroVel.logoPictureBox.Image", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap BackgroundAbout {
            get {
                object obj = ResourceManager.GetObject("BackgroundAbout", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap BackgroundAssistantAlbum {
            get {
                object obj = ResourceManager.GetObject("BackgroundAssistantAlbum", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap BackgroundAssistantCodes {
            get {
                object obj = ResourceManager.GetObject("BackgroundAssistantCodes", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap BackgroundAssistantCodesImpression {
            get {
                object obj = ResourceManager.GetObject("BackgroundAssistantCodesImpression", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap BackgroundAssistantWizard {
            get {
                object obj = ResourceManager.GetObject("BackgroundAssistantWizard", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap BackgroundAuthentification {
            get {
                object obj = ResourceManager.GetObject("BackgroundAuthentification", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap BackgroundCatalogueAlbums {
            get {
                object obj = ResourceManager.GetObject("BackgroundCatalogueAlbums", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap BackgroundCatalogueAssistantCodes {
            get {
                object obj = ResourceManager.GetObject("BackgroundCatalogueAssistantCodes", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap BackgroundCatalogueAssistants {
            get {
                object obj = ResourceManager.GetObject("BackgroundCatalogueAssistants", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap BackgroundCatalogueChannels {
            get {
                object obj = ResourceManager.GetObject("BackgroundCatalogueChannels", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap BackgroundCatalogueConsommateurPacks {
            get {
                object obj = ResourceManager.GetObject("BackgroundCatalogueConsommateurPacks", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap BackgroundCatalogueConsommateurs {
            get {
                object obj = ResourceManager.GetObject("BackgroundCatalogueConsommateurs", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap BackgroundCatalogueGammeAlbum {
            get {
                object obj = ResourceManager.GetObject("BackgroundCatalogueGammeAlbum", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap BackgroundCatalogueTirages {
            get {
                object obj = ResourceManager.GetObject("BackgroundCatalogueTirages", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap BackgroundChannel {
            get {
                object obj = ResourceManager.GetObject("BackgroundChannel", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap BackgroundDeletePackage {
            get {
                object obj = ResourceManager.GetObject("BackgroundDeletePackage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap BackgroundDeployPackage {
            get {
                object obj = ResourceManager.GetObject("BackgroundDeployPackage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap BackgroundGammeAlbum {
            get {
                object obj = ResourceManager.GetObject("BackgroundGammeAlbum", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap BackgroundHistoCommands {
            get {
                object obj = ResourceManager.GetObject("BackgroundHistoCommands", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap BackgroundMediaUSB {
            get {
                object obj = ResourceManager.GetObject("BackgroundMediaUSB", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap BackgroundMessage {
            get {
                object obj = ResourceManager.GetObject("BackgroundMessage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap BackgroundNewAccount {
            get {
                object obj = ResourceManager.GetObject("BackgroundNewAccount", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap BackgroundSuiviServRap {
            get {
                object obj = ResourceManager.GetObject("BackgroundSuiviServRap", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap BackgroundTarif {
            get {
                object obj = ResourceManager.GetObject("BackgroundTarif", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap BackgroundTirageWizard {
            get {
                object obj = ResourceManager.GetObject("BackgroundTirageWizard", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap BackgroundVAD {
            get {
                object obj = ResourceManager.GetObject("BackgroundVAD", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string FrmAlbumWizard_BackgroundImage {
            get {
                return ResourceManager.GetString("FrmAlbumWizard.BackgroundImage", resourceCulture);
            }
        }
        
        internal static string FrmAlbumWizard_Icon {
            get {
                return ResourceManager.GetString("FrmAlbumWizard.Icon", resourceCulture);
            }
        }
        
        internal static string FrmAlbumWizard_Icon_Creation {
            get {
                return ResourceManager.GetString("FrmAlbumWizard.Icon.Creation", resourceCulture);
            }
        }
        
        internal static string FrmAlbumWizard_Icon_Modification {
            get {
                return ResourceManager.GetString("FrmAlbumWizard.Icon.Modification", resourceCulture);
            }
        }
        
        internal static string FrmAssistantCodes_BackgroundImage {
            get {
                return ResourceManager.GetString("FrmAssistantCodes.BackgroundImage", resourceCulture);
            }
        }
        
        internal static string FrmAssistantCodes_Icon {
            get {
                return ResourceManager.GetString("FrmAssistantCodes.Icon", resourceCulture);
            }
        }
        
        internal static string FrmAssistantCodesImpression_BackgroundImage {
            get {
                return ResourceManager.GetString("FrmAssistantCodesImpression.BackgroundImage", resourceCulture);
            }
        }
        
        internal static string FrmAssistantCodesImpression_Icon {
            get {
                return ResourceManager.GetString("FrmAssistantCodesImpression.Icon", resourceCulture);
            }
        }
        
        internal static string FrmAssistantWizard_BackgroundImage {
            get {
                return ResourceManager.GetString("FrmAssistantWizard.BackgroundImage", resourceCulture);
            }
        }
        
        internal static string FrmAssistantWizard_Icon {
            get {
                return ResourceManager.GetString("FrmAssistantWizard.Icon", resourceCulture);
            }
        }
        
        internal static string FrmAuthentification_BackgroundImage {
            get {
                return ResourceManager.GetString("FrmAuthentification.BackgroundImage", resourceCulture);
            }
        }
        
        internal static string FrmAuthentification_Icon {
            get {
                return ResourceManager.GetString("FrmAuthentification.Icon", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueAlbumConsommateurs_BackgroundImage {
            get {
                return ResourceManager.GetString("FrmCatalogueAlbumConsommateurs.BackgroundImage", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueAlbums_BackgroundImage {
            get {
                return ResourceManager.GetString("FrmCatalogueAlbums.BackgroundImage", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueAlbums_dgvAlbums_IconDeleteAlbum {
            get {
                return ResourceManager.GetString("FrmCatalogueAlbums.dgvAlbums.IconDeleteAlbum", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueAlbums_dgvAlbums_IconDeleteAlbumDown {
            get {
                return ResourceManager.GetString("FrmCatalogueAlbums.dgvAlbums.IconDeleteAlbumDown", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueAlbums_dgvAlbums_IconEditAlbum {
            get {
                return ResourceManager.GetString("FrmCatalogueAlbums.dgvAlbums.IconEditAlbum", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueAlbums_dgvAlbums_IconEditAlbumDown {
            get {
                return ResourceManager.GetString("FrmCatalogueAlbums.dgvAlbums.IconEditAlbumDown", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueAlbums_dgvAlbums_IconEditAlbumsConsommateur {
            get {
                return ResourceManager.GetString("FrmCatalogueAlbums.dgvAlbums.IconEditAlbumsConsommateur", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueAlbums_dgvAlbums_IconEditAlbumsConsommateurDown {
            get {
                return ResourceManager.GetString("FrmCatalogueAlbums.dgvAlbums.IconEditAlbumsConsommateurDown", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueAlbums_dgvAlbums_IconEditMoveDown {
            get {
                return ResourceManager.GetString("FrmCatalogueAlbums.dgvAlbums.IconEditMoveDown", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueAlbums_dgvAlbums_IconEditMoveDownDown {
            get {
                return ResourceManager.GetString("FrmCatalogueAlbums.dgvAlbums.IconEditMoveDownDown", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueAlbums_dgvAlbums_IconEditMoveUp {
            get {
                return ResourceManager.GetString("FrmCatalogueAlbums.dgvAlbums.IconEditMoveUp", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueAlbums_dgvAlbums_IconEditMoveUpDown {
            get {
                return ResourceManager.GetString("FrmCatalogueAlbums.dgvAlbums.IconEditMoveUpDown", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueAlbums_Icon {
            get {
                return ResourceManager.GetString("FrmCatalogueAlbums.Icon", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueAssistantCodes_BackgroundImage {
            get {
                return ResourceManager.GetString("FrmCatalogueAssistantCodes.BackgroundImage", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueAssistantCodes_dgvCodes_IconDeleteCode {
            get {
                return ResourceManager.GetString("FrmCatalogueAssistantCodes.dgvCodes.IconDeleteCode", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueAssistantCodes_dgvCodes_IconDeleteCodeDown {
            get {
                return ResourceManager.GetString("FrmCatalogueAssistantCodes.dgvCodes.IconDeleteCodeDown", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueAssistantCodes_Icon {
            get {
                return ResourceManager.GetString("FrmCatalogueAssistantCodes.Icon", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueAssistants_BackgroundImage {
            get {
                return ResourceManager.GetString("FrmCatalogueAssistants.BackgroundImage", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueAssistants_dgvAssistants_IconAddAssistant {
            get {
                return ResourceManager.GetString("FrmCatalogueAssistants.dgvAssistants.IconAddAssistant", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueAssistants_dgvAssistants_IconAddAssistantDown {
            get {
                return ResourceManager.GetString("FrmCatalogueAssistants.dgvAssistants.IconAddAssistantDown", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueAssistants_dgvAssistants_IconDeleteAssistant {
            get {
                return ResourceManager.GetString("FrmCatalogueAssistants.dgvAssistants.IconDeleteAssistant", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueAssistants_dgvAssistants_IconDeleteAssistantDown {
            get {
                return ResourceManager.GetString("FrmCatalogueAssistants.dgvAssistants.IconDeleteAssistantDown", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueAssistants_dgvAssistants_IconEditAssistant {
            get {
                return ResourceManager.GetString("FrmCatalogueAssistants.dgvAssistants.IconEditAssistant", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueAssistants_dgvAssistants_IconEditAssistantDown {
            get {
                return ResourceManager.GetString("FrmCatalogueAssistants.dgvAssistants.IconEditAssistantDown", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueAssistants_Icon {
            get {
                return ResourceManager.GetString("FrmCatalogueAssistants.Icon", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueChannels_BackgroundImage {
            get {
                return ResourceManager.GetString("FrmCatalogueChannels.BackgroundImage", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueChannels_dgvChannels_IconAddChannel {
            get {
                return ResourceManager.GetString("FrmCatalogueChannels.dgvChannels.IconAddChannel", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueChannels_dgvChannels_IconAddChannelDown {
            get {
                return ResourceManager.GetString("FrmCatalogueChannels.dgvChannels.IconAddChannelDown", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueChannels_dgvChannels_IconDeleteChannel {
            get {
                return ResourceManager.GetString("FrmCatalogueChannels.dgvChannels.IconDeleteChannel", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueChannels_dgvChannels_IconDeleteChannelDown {
            get {
                return ResourceManager.GetString("FrmCatalogueChannels.dgvChannels.IconDeleteChannelDown", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueChannels_dgvChannels_IconEditChannel {
            get {
                return ResourceManager.GetString("FrmCatalogueChannels.dgvChannels.IconEditChannel", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueChannels_dgvChannels_IconEditChannelDown {
            get {
                return ResourceManager.GetString("FrmCatalogueChannels.dgvChannels.IconEditChannelDown", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueChannels_Icon {
            get {
                return ResourceManager.GetString("FrmCatalogueChannels.Icon", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueConsommateurPacks_BackgroundImage {
            get {
                return ResourceManager.GetString("FrmCatalogueConsommateurPacks.BackgroundImage", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueConsommateurPacks_dgvPacks_IconDeleteCode {
            get {
                return ResourceManager.GetString("FrmCatalogueConsommateurPacks.dgvPacks.IconDeleteCode", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueConsommateurPacks_dgvPacks_IconDeleteCodeDown {
            get {
                return ResourceManager.GetString("FrmCatalogueConsommateurPacks.dgvPacks.IconDeleteCodeDown", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueConsommateurPacks_Icon {
            get {
                return ResourceManager.GetString("FrmCatalogueConsommateurPacks.Icon", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueConsommateurs_BackgroundImage {
            get {
                return ResourceManager.GetString("FrmCatalogueConsommateurs.BackgroundImage", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueConsommateurs_dgvConsommateurs_IconDeleteConsommateur {
            get {
                return ResourceManager.GetString("FrmCatalogueConsommateurs.dgvConsommateurs.IconDeleteConsommateur", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueConsommateurs_dgvConsommateurs_IconDeleteConsommateurDown {
            get {
                return ResourceManager.GetString("FrmCatalogueConsommateurs.dgvConsommateurs.IconDeleteConsommateurDown", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueConsommateurs_dgvConsommateurs_IconEditConsommateur {
            get {
                return ResourceManager.GetString("FrmCatalogueConsommateurs.dgvConsommateurs.IconEditConsommateur", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueConsommateurs_dgvConsommateurs_IconEditConsommateurDown {
            get {
                return ResourceManager.GetString("FrmCatalogueConsommateurs.dgvConsommateurs.IconEditConsommateurDown", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueConsommateurs_dgvConsommateurs_IconEditPacksConsommateur {
            get {
                return ResourceManager.GetString("FrmCatalogueConsommateurs.dgvConsommateurs.IconEditPacksConsommateur", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueConsommateurs_dgvConsommateurs_IconEditPacksConsommateurDown {
            get {
                return ResourceManager.GetString("FrmCatalogueConsommateurs.dgvConsommateurs.IconEditPacksConsommateurDown", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueConsommateurs_dgvConsommateurs_IconEditTiragesConsommateur {
            get {
                return ResourceManager.GetString("FrmCatalogueConsommateurs.dgvConsommateurs.IconEditTiragesConsommateur", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueConsommateurs_dgvConsommateurs_IconEditTiragesConsommateurDown {
            get {
                return ResourceManager.GetString("FrmCatalogueConsommateurs.dgvConsommateurs.IconEditTiragesConsommateurDown", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueConsommateurs_Icon {
            get {
                return ResourceManager.GetString("FrmCatalogueConsommateurs.Icon", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap FrmCatalogueGammeAlbum {
            get {
                object obj = ResourceManager.GetObject("FrmCatalogueGammeAlbum", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string FrmCatalogueGammeAlbum_BackgroundImage {
            get {
                return ResourceManager.GetString("FrmCatalogueGammeAlbum.BackgroundImage", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueGammeAlbum_dgvGammeAlbum_IconOrientationCarre {
            get {
                return ResourceManager.GetString("FrmCatalogueGammeAlbum.dgvGammeAlbum.IconOrientationCarre", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueGammeAlbum_dgvGammeAlbum_IconOrientationPaysage {
            get {
                return ResourceManager.GetString("FrmCatalogueGammeAlbum.dgvGammeAlbum.IconOrientationPaysage", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueGammeAlbum_dgvGammeAlbum_IconOrientationPortrait {
            get {
                return ResourceManager.GetString("FrmCatalogueGammeAlbum.dgvGammeAlbum.IconOrientationPortrait", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueGammeAlbum_dgvGammeAlbum_IconUnselect {
            get {
                return ResourceManager.GetString("FrmCatalogueGammeAlbum.dgvGammeAlbum.IconUnselect", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueGammeAlbum_dgvGammeAlbum_IconUnselectDown {
            get {
                return ResourceManager.GetString("FrmCatalogueGammeAlbum.dgvGammeAlbum.IconUnselectDown", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueGammeAlbum_Icon {
            get {
                return ResourceManager.GetString("FrmCatalogueGammeAlbum.Icon", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueGroupeProduit_BackgroundImage {
            get {
                return ResourceManager.GetString("FrmCatalogueGroupeProduit.BackgroundImage", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueGroupeProduit_Icon {
            get {
                return ResourceManager.GetString("FrmCatalogueGroupeProduit.Icon", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueGroupeProduit_imageListOnglet_Image001 {
            get {
                return ResourceManager.GetString("FrmCatalogueGroupeProduit.imageListOnglet.Image001", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueGroupeProduit_imageListOnglet_Image002 {
            get {
                return ResourceManager.GetString("FrmCatalogueGroupeProduit.imageListOnglet.Image002", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueTirages_BackgroundImage {
            get {
                return ResourceManager.GetString("FrmCatalogueTirages.BackgroundImage", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueTirages_dgvTirages_IconAddTirage {
            get {
                return ResourceManager.GetString("FrmCatalogueTirages.dgvTirages.IconAddTirage", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueTirages_dgvTirages_IconAddTirageDown {
            get {
                return ResourceManager.GetString("FrmCatalogueTirages.dgvTirages.IconAddTirageDown", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueTirages_dgvTirages_IconDeleteTirage {
            get {
                return ResourceManager.GetString("FrmCatalogueTirages.dgvTirages.IconDeleteTirage", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueTirages_dgvTirages_IconDeleteTirageDown {
            get {
                return ResourceManager.GetString("FrmCatalogueTirages.dgvTirages.IconDeleteTirageDown", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueTirages_dgvTirages_IconEditMoveDown {
            get {
                return ResourceManager.GetString("FrmCatalogueTirages.dgvTirages.IconEditMoveDown", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueTirages_dgvTirages_IconEditMoveDownDown {
            get {
                return ResourceManager.GetString("FrmCatalogueTirages.dgvTirages.IconEditMoveDownDown", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueTirages_dgvTirages_IconEditMoveUp {
            get {
                return ResourceManager.GetString("FrmCatalogueTirages.dgvTirages.IconEditMoveUp", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueTirages_dgvTirages_IconEditMoveUpDown {
            get {
                return ResourceManager.GetString("FrmCatalogueTirages.dgvTirages.IconEditMoveUpDown", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueTirages_dgvTirages_IconEditTirage {
            get {
                return ResourceManager.GetString("FrmCatalogueTirages.dgvTirages.IconEditTirage", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueTirages_dgvTirages_IconEditTirageDown {
            get {
                return ResourceManager.GetString("FrmCatalogueTirages.dgvTirages.IconEditTirageDown", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueTirages_Icon {
            get {
                return ResourceManager.GetString("FrmCatalogueTirages.Icon", resourceCulture);
            }
        }
        
        internal static string FrmCatalogueTiragesConsommateurs_BackgroundImage {
            get {
                return ResourceManager.GetString("FrmCatalogueTiragesConsommateurs.BackgroundImage", resourceCulture);
            }
        }
        
        internal static string FrmChannel_BackgroundImage {
            get {
                return ResourceManager.GetString("FrmChannel.BackgroundImage", resourceCulture);
            }
        }
        
        internal static string FrmChannel_Icon {
            get {
                return ResourceManager.GetString("FrmChannel.Icon", resourceCulture);
            }
        }
        
        internal static string FrmGammeAlbumWizard_BackgroundImage {
            get {
                return ResourceManager.GetString("FrmGammeAlbumWizard.BackgroundImage", resourceCulture);
            }
        }
        
        internal static string FrmGammeAlbumWizard_Icon {
            get {
                return ResourceManager.GetString("FrmGammeAlbumWizard.Icon", resourceCulture);
            }
        }
        
        internal static string FrmHistoriqueCommandes_BackgroundImage {
            get {
                return ResourceManager.GetString("FrmHistoriqueCommandes.BackgroundImage", resourceCulture);
            }
        }
        
        internal static string FrmHistoriqueCommandes_dgvHistoCmds_IconCmdAlbums {
            get {
                return ResourceManager.GetString("FrmHistoriqueCommandes.dgvHistoCmds.IconCmdAlbums", resourceCulture);
            }
        }
        
        internal static string FrmHistoriqueCommandes_dgvHistoCmds_IconCmdTemplates {
            get {
                return ResourceManager.GetString("FrmHistoriqueCommandes.dgvHistoCmds.IconCmdTemplates", resourceCulture);
            }
        }
        
        internal static string FrmHistoriqueCommandes_dgvHistoCmds_IconCmdTemplatesCM {
            get {
                return ResourceManager.GetString("FrmHistoriqueCommandes.dgvHistoCmds.IconCmdTemplatesCM", resourceCulture);
            }
        }
        
        internal static string FrmHistoriqueCommandes_dgvHistoCmds_IconCmdTirages {
            get {
                return ResourceManager.GetString("FrmHistoriqueCommandes.dgvHistoCmds.IconCmdTirages", resourceCulture);
            }
        }
        
        internal static string FrmHistoriqueCommandes_Icon {
            get {
                return ResourceManager.GetString("FrmHistoriqueCommandes.Icon", resourceCulture);
            }
        }
        
        internal static string FrmImportLangue_BackgroundImage {
            get {
                return ResourceManager.GetString("FrmImportLangue.BackgroundImage", resourceCulture);
            }
        }
        
        internal static string FrmImportLangue_Icon {
            get {
                return ResourceManager.GetString("FrmImportLangue.Icon", resourceCulture);
            }
        }
        
        internal static string FrmInformation_pcbIcone_Image {
            get {
                return ResourceManager.GetString("FrmInformation.pcbIcone.Image", resourceCulture);
            }
        }
        
        internal static string FrmMainBorneManager_BackgroundImage {
            get {
                return ResourceManager.GetString("FrmMainBorneManager.BackgroundImage", resourceCulture);
            }
        }
        
        internal static string FrmMainBorneManager_Icon {
            get {
                return ResourceManager.GetString("FrmMainBorneManager.Icon", resourceCulture);
            }
        }
        
        internal static string FrmMainBorneManager_kioskIcon_inUpdate {
            get {
                return ResourceManager.GetString("FrmMainBorneManager.kioskIcon.inUpdate", resourceCulture);
            }
        }
        
        internal static string FrmMainBorneManager_kioskIcon_locked {
            get {
                return ResourceManager.GetString("FrmMainBorneManager.kioskIcon.locked", resourceCulture);
            }
        }
        
        internal static string FrmMainBorneManager_kioskIcon_toUpdate {
            get {
                return ResourceManager.GetString("FrmMainBorneManager.kioskIcon.toUpdate", resourceCulture);
            }
        }
        
        internal static string FrmMainOrdersManager_BackgroundImage {
            get {
                return ResourceManager.GetString("FrmMainOrdersManager.BackgroundImage", resourceCulture);
            }
        }
        
        internal static System.Drawing.Icon FrmMainOrdersManager_Icon {
            get {
                object obj = ResourceManager.GetObject("FrmMainOrdersManager.Icon", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon FrmMainOrdersManager_Icon_FlagKo {
            get {
                object obj = ResourceManager.GetObject("FrmMainOrdersManager.Icon.FlagKo", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon FrmMainOrdersManager_Icon_FlagOk {
            get {
                object obj = ResourceManager.GetObject("FrmMainOrdersManager.Icon.FlagOk", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon FrmMainPrintManager_Icon {
            get {
                object obj = ResourceManager.GetObject("FrmMainPrintManager.Icon", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static string FrmMainShop_Icon {
            get {
                return ResourceManager.GetString("FrmMainShop.Icon", resourceCulture);
            }
        }
        
        internal static string FrmMDI_aboutToolStripMenuItem_Image {
            get {
                return ResourceManager.GetString("FrmMDI.aboutToolStripMenuItem.Image", resourceCulture);
            }
        }
        
        internal static string FrmMDI_arrangeIconsToolStripMenuItem_Image {
            get {
                return ResourceManager.GetString("FrmMDI.arrangeIconsToolStripMenuItem.Image", resourceCulture);
            }
        }
        
        internal static string FrmMDI_bigIconsToolStripMenuItem_Image {
            get {
                return ResourceManager.GetString("FrmMDI.bigIconsToolStripMenuItem.Image", resourceCulture);
            }
        }
        
        internal static string FrmMDI_cascadeToolStripMenuItem_Image {
            get {
                return ResourceManager.GetString("FrmMDI.cascadeToolStripMenuItem.Image", resourceCulture);
            }
        }
        
        internal static string FrmMDI_catalogueAlbumsToolStripMenuItem_Image {
            get {
                return ResourceManager.GetString("FrmMDI.catalogueAlbumsToolStripMenuItem.Image", resourceCulture);
            }
        }
        
        internal static string FrmMDI_catalogueAssistantsCDMenuItem_Image {
            get {
                return ResourceManager.GetString("FrmMDI.catalogueAssistantsCDMenuItem.Image", resourceCulture);
            }
        }
        
        internal static string FrmMDI_catalogueBornesToolStripMenuItem_Image {
            get {
                return ResourceManager.GetString("FrmMDI.catalogueBornesToolStripMenuItem.Image", resourceCulture);
            }
        }
        
        internal static string FrmMDI_catalogueCanauxToolStripMenuItem_Image {
            get {
                return ResourceManager.GetString("FrmMDI.catalogueCanauxToolStripMenuItem.Image", resourceCulture);
            }
        }
        
        internal static string FrmMDI_catalogueClientsToolStripButton_Image {
            get {
                return ResourceManager.GetString("FrmMDI.catalogueClientsToolStripButton.Image", resourceCulture);
            }
        }
        
        internal static string FrmMDI_catalogueClientsToolStripMenuItem_Image {
            get {
                return ResourceManager.GetString("FrmMDI.catalogueClientsToolStripMenuItem.Image", resourceCulture);
            }
        }
        
        internal static string FrmMDI_catalogueGammeAlbumsToolStripMenuItem_Image {
            get {
                return ResourceManager.GetString("FrmMDI.catalogueGammeAlbumsToolStripMenuItem.Image", resourceCulture);
            }
        }
        
        internal static string FrmMDI_catalogueGroupesProduitsTemplateToolStripMenuItem_Image {
            get {
                return ResourceManager.GetString("FrmMDI.catalogueGroupesProduitsTemplateToolStripMenuItem.Image", resourceCulture);
            }
        }
        
        internal static string FrmMDI_catalogueGroupesProduitsToolStripMenuItem_Image {
            get {
                return ResourceManager.GetString("FrmMDI.catalogueGroupesProduitsToolStripMenuItem.Image", resourceCulture);
            }
        }
        
        internal static string FrmMDI_catalogueTiragesToolStripMenuItem_Image {
            get {
                return ResourceManager.GetString("FrmMDI.catalogueTiragesToolStripMenuItem.Image", resourceCulture);
            }
        }
        
        internal static string FrmMDI_closeAllToolStripMenuItem_Image {
            get {
                return ResourceManager.GetString("FrmMDI.closeAllToolStripMenuItem.Image", resourceCulture);
            }
        }
        
        internal static string FrmMDI_commandesToolStripMenuItem_Image {
            get {
                return ResourceManager.GetString("FrmMDI.commandesToolStripMenuItem.Image", resourceCulture);
            }
        }
        
        internal static string FrmMDI_deployPackageToolStripMenuItem_Image {
            get {
                return ResourceManager.GetString("FrmMDI.deployPackageToolStripMenuItem.Image", resourceCulture);
            }
        }
        
        internal static string FrmMDI_exitToolStripMenuItem_Image {
            get {
                return ResourceManager.GetString("FrmMDI.exitToolStripMenuItem.Image", resourceCulture);
            }
        }
        
        internal static string FrmMDI_GestionBornesToolStripMenuItem_Image {
            get {
                return ResourceManager.GetString("FrmMDI.GestionBornesToolStripMenuItem.Image", resourceCulture);
            }
        }
        
        internal static string FrmMDI_helpToolStripButton_Image {
            get {
                return ResourceManager.GetString("FrmMDI.helpToolStripButton.Image", resourceCulture);
            }
        }
        
        internal static string FrmMDI_historiqueCommandesToolStripButton_Image {
            get {
                return ResourceManager.GetString("FrmMDI.historiqueCommandesToolStripButton.Image", resourceCulture);
            }
        }
        
        internal static string FrmMDI_historiqueCommandesToolStripMenuItem_Image {
            get {
                return ResourceManager.GetString("FrmMDI.historiqueCommandesToolStripMenuItem.Image", resourceCulture);
            }
        }
        
        internal static string FrmMDI_ALVIRIOBorneManagerToolStripButton_Image {
            get {
                return ResourceManager.GetString("FrmMDI.ALVIRIOBorneManagerToolStripButton.Image", resourceCulture);
            }
        }
        
        internal static string FrmMDI_ALVIRIOOrderManagerToolStripButton_Image {
            get {
                return ResourceManager.GetString("FrmMDI.ALVIRIOOrderManagerToolStripButton.Image", resourceCulture);
            }
        }
        
        internal static string FrmMDI_ALVIRIOOrderManagerToolStripMenuItem_Image {
            get {
                return ResourceManager.GetString("FrmMDI.ALVIRIOOrderManagerToolStripMenuItem.Image", resourceCulture);
            }
        }
        
        internal static string FrmMDI_ALVIRIOShopToolStripMenuItem_Image {
            get {
                return ResourceManager.GetString("FrmMDI.ALVIRIOShopToolStripMenuItem.Image", resourceCulture);
            }
        }
        
        internal static string FrmMDI_Icon {
            get {
                return ResourceManager.GetString("FrmMDI.Icon", resourceCulture);
            }
        }
        
        internal static string FrmMDI_iconsToolStripMenuItem_Image {
            get {
                return ResourceManager.GetString("FrmMDI.iconsToolStripMenuItem.Image", resourceCulture);
            }
        }
        
        internal static string FrmMDI_indexToolStripMenuItem_Image {
            get {
                return ResourceManager.GetString("FrmMDI.indexToolStripMenuItem.Image", resourceCulture);
            }
        }
        
        internal static string FrmMDI_messageGeneralToolStripMenuItem_Image {
            get {
                return ResourceManager.GetString("FrmMDI.messageGeneralToolStripMenuItem.Image", resourceCulture);
            }
        }
        
        internal static string FrmMDI_newBorneToolStripMenuItem_Image {
            get {
                return ResourceManager.GetString("FrmMDI.newBorneToolStripMenuItem.Image", resourceCulture);
            }
        }
        
        internal static string FrmMDI_newToolStripButton_Image {
            get {
                return ResourceManager.GetString("FrmMDI.newToolStripButton.Image", resourceCulture);
            }
        }
        
        internal static string FrmMDI_newToolStripMenuItem_Image {
            get {
                return ResourceManager.GetString("FrmMDI.newToolStripMenuItem.Image", resourceCulture);
            }
        }
        
        internal static string FrmMDI_nouveauCanalToolStripMenuItem_Image {
            get {
                return ResourceManager.GetString("FrmMDI.nouveauCanalToolStripMenuItem.Image", resourceCulture);
            }
        }
        
        internal static string FrmMDI_nouveauTirageToolStripMenuItem_Image {
            get {
                return ResourceManager.GetString("FrmMDI.nouveauTirageToolStripMenuItem.Image", resourceCulture);
            }
        }
        
        internal static string FrmMDI_nouvelAlbumToolStripMenuItem_Image {
            get {
                return ResourceManager.GetString("FrmMDI.nouvelAlbumToolStripMenuItem.Image", resourceCulture);
            }
        }
        
        internal static string FrmMDI_nouvelAssistantCDToolStripButton_Image {
            get {
                return ResourceManager.GetString("FrmMDI.nouvelAssistantCDToolStripButton.Image", resourceCulture);
            }
        }
        
        internal static string FrmMDI_nouvelAssistantCDToolStripMenuItem_Image {
            get {
                return ResourceManager.GetString("FrmMDI.nouvelAssistantCDToolStripMenuItem.Image", resourceCulture);
            }
        }
        
        internal static string FrmMDI_optionsToolStripMenuItem_Image {
            get {
                return ResourceManager.GetString("FrmMDI.optionsToolStripMenuItem.Image", resourceCulture);
            }
        }
        
        internal static string FrmMDI_packagesToolStripMenuItem_Image {
            get {
                return ResourceManager.GetString("FrmMDI.packagesToolStripMenuItem.Image", resourceCulture);
            }
        }
        
        internal static string FrmMDI_PrintManagerToolStripMenuItem_Image {
            get {
                return ResourceManager.GetString("FrmMDI.PrintManagerToolStripMenuItem.Image", resourceCulture);
            }
        }
        
        internal static string FrmMDI_rapatriementManuelCommandeToolStripMenuItem_Image {
            get {
                return ResourceManager.GetString("FrmMDI.rapatriementManuelCommandeToolStripMenuItem.Image", resourceCulture);
            }
        }
        
        internal static string FrmMDI_selectionGammeAlbumToolStripMenuItem_Image {
            get {
                return ResourceManager.GetString("FrmMDI.selectionGammeAlbumToolStripMenuItem.Image", resourceCulture);
            }
        }
        
        internal static string FrmMDI_serviceDeTraitementsDesCommandesToolStripMenuItem_Image {
            get {
                return ResourceManager.GetString("FrmMDI.serviceDeTraitementsDesCommandesToolStripMenuItem.Image", resourceCulture);
            }
        }
        
        internal static string FrmMDI_ServiceRapatriementCmdsToolStripButton_IconKo {
            get {
                return ResourceManager.GetString("FrmMDI.ServiceRapatriementCmdsToolStripButton.IconKo", resourceCulture);
            }
        }
        
        internal static string FrmMDI_ServiceRapatriementCmdsToolStripButton_IconOk {
            get {
                return ResourceManager.GetString("FrmMDI.ServiceRapatriementCmdsToolStripButton.IconOk", resourceCulture);
            }
        }
        
        internal static string FrmMDI_smallIconsToolStripMenuItem_Image {
            get {
                return ResourceManager.GetString("FrmMDI.smallIconsToolStripMenuItem.Image", resourceCulture);
            }
        }
        
        internal static string FrmMDI_statusBarToolStripMenuItem_Image {
            get {
                return ResourceManager.GetString("FrmMDI.statusBarToolStripMenuItem.Image", resourceCulture);
            }
        }
        
        internal static string FrmMDI_tileHorizontalToolStripMenuItem_Image {
            get {
                return ResourceManager.GetString("FrmMDI.tileHorizontalToolStripMenuItem.Image", resourceCulture);
            }
        }
        
        internal static string FrmMDI_tileVerticalToolStripMenuItem_Image {
            get {
                return ResourceManager.GetString("FrmMDI.tileVerticalToolStripMenuItem.Image", resourceCulture);
            }
        }
        
        internal static string FrmMDI_tiragesToolStripMenuItem_Image {
            get {
                return ResourceManager.GetString("FrmMDI.tiragesToolStripMenuItem.Image", resourceCulture);
            }
        }
        
        internal static string FrmMDI_toolBarToolStripMenuItem_Image {
            get {
                return ResourceManager.GetString("FrmMDI.toolBarToolStripMenuItem.Image", resourceCulture);
            }
        }
        
        internal static string FrmMDI_toolStripDiagnostics_IconDiagnosticKo {
            get {
                return ResourceManager.GetString("FrmMDI.toolStripDiagnostics.IconDiagnosticKo", resourceCulture);
            }
        }
        
        internal static string FrmMDI_toolStripDiagnostics_IconDiagnosticOff {
            get {
                return ResourceManager.GetString("FrmMDI.toolStripDiagnostics.IconDiagnosticOff", resourceCulture);
            }
        }
        
        internal static string FrmMDI_toolStripDiagnostics_IconDiagnosticOk {
            get {
                return ResourceManager.GetString("FrmMDI.toolStripDiagnostics.IconDiagnosticOk", resourceCulture);
            }
        }
        
        internal static string FrmMDI_uninstallPackageToolStripMenuItem_Image {
            get {
                return ResourceManager.GetString("FrmMDI.uninstallPackageToolStripMenuItem.Image", resourceCulture);
            }
        }
        
        internal static string FrmMessage_BackgroundImage {
            get {
                return ResourceManager.GetString("FrmMessage.BackgroundImage", resourceCulture);
            }
        }
        
        internal static string FrmMessage_Icon {
            get {
                return ResourceManager.GetString("FrmMessage.Icon", resourceCulture);
            }
        }
        
        internal static string FrmNewConsumerWizard_BackgroundImage {
            get {
                return ResourceManager.GetString("FrmNewConsumerWizard.BackgroundImage", resourceCulture);
            }
        }
        
        internal static string FrmNewConsumerWizard_Icon {
            get {
                return ResourceManager.GetString("FrmNewConsumerWizard.Icon", resourceCulture);
            }
        }
        
        internal static string FrmPaymentVAD_BackgroundImage {
            get {
                return ResourceManager.GetString("FrmPaymentVAD.BackgroundImage", resourceCulture);
            }
        }
        
        internal static string FrmPrefeBorne_Icon {
            get {
                return ResourceManager.GetString("FrmPrefeBorne.Icon", resourceCulture);
            }
        }
        
        internal static string FrmPrefeBorne_imageListOnglet_Image001 {
            get {
                return ResourceManager.GetString("FrmPrefeBorne.imageListOnglet.Image001", resourceCulture);
            }
        }
        
        internal static string FrmPrefetch_Icon {
            get {
                return ResourceManager.GetString("FrmPrefetch.Icon", resourceCulture);
            }
        }
        
        internal static string FrmPrefetch_imageListOnglet_Image001 {
            get {
                return ResourceManager.GetString("FrmPrefetch.imageListOnglet.Image001", resourceCulture);
            }
        }
        
        internal static string FrmPrefetch_imageListOnglet_Image002 {
            get {
                return ResourceManager.GetString("FrmPrefetch.imageListOnglet.Image002", resourceCulture);
            }
        }
        
        internal static string FrmPrefetch_imageListOnglet_Image003 {
            get {
                return ResourceManager.GetString("FrmPrefetch.imageListOnglet.Image003", resourceCulture);
            }
        }
        
        internal static string FrmPrefetch_imageListOnglet_Image004 {
            get {
                return ResourceManager.GetString("FrmPrefetch.imageListOnglet.Image004", resourceCulture);
            }
        }
        
        internal static string FrmPrefetch_imageListOnglet_Image005 {
            get {
                return ResourceManager.GetString("FrmPrefetch.imageListOnglet.Image005", resourceCulture);
            }
        }
        
        internal static string FrmPrefetch_imageListOnglet_Image006 {
            get {
                return ResourceManager.GetString("FrmPrefetch.imageListOnglet.Image006", resourceCulture);
            }
        }
        
        internal static string FrmPrefetch_imageListOnglet_Image007 {
            get {
                return ResourceManager.GetString("FrmPrefetch.imageListOnglet.Image007", resourceCulture);
            }
        }
        
        internal static string FrmPrefetch_imageListOnglet_Image008 {
            get {
                return ResourceManager.GetString("FrmPrefetch.imageListOnglet.Image008", resourceCulture);
            }
        }
        
        internal static string FrmPrefetch_imageListOnglet_Image009 {
            get {
                return ResourceManager.GetString("FrmPrefetch.imageListOnglet.Image009", resourceCulture);
            }
        }
        
        internal static string FrmPrefetch_imageListOnglet_Image010 {
            get {
                return ResourceManager.GetString("FrmPrefetch.imageListOnglet.Image010", resourceCulture);
            }
        }
        
        internal static string FrmPrefetch_imageListOnglet_Image011 {
            get {
                return ResourceManager.GetString("FrmPrefetch.imageListOnglet.Image011", resourceCulture);
            }
        }
        
        internal static string FrmProcessCommand_BackgroundImage {
            get {
                return ResourceManager.GetString("FrmProcessCommand.BackgroundImage", resourceCulture);
            }
        }
        
        internal static string FrmProcessCommand_dgvLogProcess_IconDebug {
            get {
                return ResourceManager.GetString("FrmProcessCommand.dgvLogProcess.IconDebug", resourceCulture);
            }
        }
        
        internal static string FrmProcessCommand_dgvLogProcess_IconError {
            get {
                return ResourceManager.GetString("FrmProcessCommand.dgvLogProcess.IconError", resourceCulture);
            }
        }
        
        internal static string FrmProcessCommand_dgvLogProcess_IconFatal {
            get {
                return ResourceManager.GetString("FrmProcessCommand.dgvLogProcess.IconFatal", resourceCulture);
            }
        }
        
        internal static string FrmProcessCommand_dgvLogProcess_IconInfo {
            get {
                return ResourceManager.GetString("FrmProcessCommand.dgvLogProcess.IconInfo", resourceCulture);
            }
        }
        
        internal static string FrmProcessCommand_dgvLogProcess_IconOk {
            get {
                return ResourceManager.GetString("FrmProcessCommand.dgvLogProcess.IconOk", resourceCulture);
            }
        }
        
        internal static string FrmProcessCommand_dgvLogProcess_IconWarning {
            get {
                return ResourceManager.GetString("FrmProcessCommand.dgvLogProcess.IconWarning", resourceCulture);
            }
        }
        
        internal static string FrmProcessCommand_Icon {
            get {
                return ResourceManager.GetString("FrmProcessCommand.Icon", resourceCulture);
            }
        }
        
        internal static string FrmRapatriementManuelCommande_BackgroundImage {
            get {
                return ResourceManager.GetString("FrmRapatriementManuelCommande.BackgroundImage", resourceCulture);
            }
        }
        
        internal static string FrmRapatriementManuelCommande_Icon {
            get {
                return ResourceManager.GetString("FrmRapatriementManuelCommande.Icon", resourceCulture);
            }
        }
        
        internal static string FrmSelectMedia_BackgroundImage {
            get {
                return ResourceManager.GetString("FrmSelectMedia.BackgroundImage", resourceCulture);
            }
        }
        
        internal static string FrmSelectMedia_Icon {
            get {
                return ResourceManager.GetString("FrmSelectMedia.Icon", resourceCulture);
            }
        }
        
        internal static string FrmTarif_BackgroundImage {
            get {
                return ResourceManager.GetString("FrmTarif.BackgroundImage", resourceCulture);
            }
        }
        
        internal static string FrmTarif_Icon {
            get {
                return ResourceManager.GetString("FrmTarif.Icon", resourceCulture);
            }
        }
        
        internal static string FrmTirageWizard_BackgroundImage {
            get {
                return ResourceManager.GetString("FrmTirageWizard.BackgroundImage", resourceCulture);
            }
        }
        
        internal static string FrmTirageWizard_Icon {
            get {
                return ResourceManager.GetString("FrmTirageWizard.Icon", resourceCulture);
            }
        }
        
        internal static string FrmUninstallLangue_BackgroundImage {
            get {
                return ResourceManager.GetString("FrmUninstallLangue.BackgroundImage", resourceCulture);
            }
        }
        
        internal static string FrmUninstallLangue_Icon {
            get {
                return ResourceManager.GetString("FrmUninstallLangue.Icon", resourceCulture);
            }
        }
        
        internal static string FrmUpdater_BackgroundImage {
            get {
                return ResourceManager.GetString("FrmUpdater.BackgroundImage", resourceCulture);
            }
        }
        
        internal static string FrmUpdater_Icon {
            get {
                return ResourceManager.GetString("FrmUpdater.Icon", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap IconAdd {
            get {
                object obj = ResourceManager.GetObject("IconAdd", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Icon IconAddAlbum {
            get {
                object obj = ResourceManager.GetObject("IconAddAlbum", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon IconAddAssistant {
            get {
                object obj = ResourceManager.GetObject("IconAddAssistant", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon IconAddChannel {
            get {
                object obj = ResourceManager.GetObject("IconAddChannel", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap IconAddDown {
            get {
                object obj = ResourceManager.GetObject("IconAddDown", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Icon IconAddTirage {
            get {
                object obj = ResourceManager.GetObject("IconAddTirage", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon IconAuthentification {
            get {
                object obj = ResourceManager.GetObject("IconAuthentification", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon IconBorneManager {
            get {
                object obj = ResourceManager.GetObject("IconBorneManager", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon IconCatalogueAlbums {
            get {
                object obj = ResourceManager.GetObject("IconCatalogueAlbums", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon IconCatalogueGammeAlbum {
            get {
                object obj = ResourceManager.GetObject("IconCatalogueGammeAlbum", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap IconClose {
            get {
                object obj = ResourceManager.GetObject("IconClose", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Icon IconCmdAlbums {
            get {
                object obj = ResourceManager.GetObject("IconCmdAlbums", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon IconCmdTemplates {
            get {
                object obj = ResourceManager.GetObject("IconCmdTemplates", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap IconCmdTemplatesCM {
            get {
                object obj = ResourceManager.GetObject("IconCmdTemplatesCM", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Icon IconCmdTirages {
            get {
                object obj = ResourceManager.GetObject("IconCmdTirages", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon IconConfiguration {
            get {
                object obj = ResourceManager.GetObject("IconConfiguration", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap IconConfigurationAccount {
            get {
                object obj = ResourceManager.GetObject("IconConfigurationAccount", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Icon IconConfigurationAddress {
            get {
                object obj = ResourceManager.GetObject("IconConfigurationAddress", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap IconConfigurationBornePhoto {
            get {
                object obj = ResourceManager.GetObject("IconConfigurationBornePhoto", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap IconConfigurationBurn {
            get {
                object obj = ResourceManager.GetObject("IconConfigurationBurn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap IconConfigurationConditionsGenerales {
            get {
                object obj = ResourceManager.GetObject("IconConfigurationConditionsGenerales", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Icon IconConfigurationFrais {
            get {
                object obj = ResourceManager.GetObject("IconConfigurationFrais", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap IconConfigurationMails {
            get {
                object obj = ResourceManager.GetObject("IconConfigurationMails", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Icon IconConfigurationPayPal {
            get {
                object obj = ResourceManager.GetObject("IconConfigurationPayPal", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon IconConfigurationProduction {
            get {
                object obj = ResourceManager.GetObject("IconConfigurationProduction", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap IconConfigurationServer {
            get {
                object obj = ResourceManager.GetObject("IconConfigurationServer", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Icon IconCopyTarifs {
            get {
                object obj = ResourceManager.GetObject("IconCopyTarifs", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap IconDelete {
            get {
                object obj = ResourceManager.GetObject("IconDelete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap IconDelete48 {
            get {
                object obj = ResourceManager.GetObject("IconDelete48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap IconDeleteDown {
            get {
                object obj = ResourceManager.GetObject("IconDeleteDown", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap IconDeleteDown48 {
            get {
                object obj = ResourceManager.GetObject("IconDeleteDown48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Icon IconDeletePackage {
            get {
                object obj = ResourceManager.GetObject("IconDeletePackage", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon IconDeployPackage {
            get {
                object obj = ResourceManager.GetObject("IconDeployPackage", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap IconEdit {
            get {
                object obj = ResourceManager.GetObject("IconEdit", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap IconEdit48 {
            get {
                object obj = ResourceManager.GetObject("IconEdit48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap IconEditAccountAlbums {
            get {
                object obj = ResourceManager.GetObject("IconEditAccountAlbums", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap IconEditAccountAlbumsDown {
            get {
                object obj = ResourceManager.GetObject("IconEditAccountAlbumsDown", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Icon IconEditAccountPacks {
            get {
                object obj = ResourceManager.GetObject("IconEditAccountPacks", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon IconEditAccountPacksDown {
            get {
                object obj = ResourceManager.GetObject("IconEditAccountPacksDown", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon IconEditAccountTirages {
            get {
                object obj = ResourceManager.GetObject("IconEditAccountTirages", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon IconEditAccountTiragesDown {
            get {
                object obj = ResourceManager.GetObject("IconEditAccountTiragesDown", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon IconEditAlbum {
            get {
                object obj = ResourceManager.GetObject("IconEditAlbum", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap IconEditDown {
            get {
                object obj = ResourceManager.GetObject("IconEditDown", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap IconEditDown48 {
            get {
                object obj = ResourceManager.GetObject("IconEditDown48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Icon IconFrmMainShop {
            get {
                object obj = ResourceManager.GetObject("IconFrmMainShop", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon IconGammeAlbum {
            get {
                object obj = ResourceManager.GetObject("IconGammeAlbum", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon IconGenCodes {
            get {
                object obj = ResourceManager.GetObject("IconGenCodes", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap IconGroupeFiltreFormat {
            get {
                object obj = ResourceManager.GetObject("IconGroupeFiltreFormat", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap IconGroupeFiltrePapier {
            get {
                object obj = ResourceManager.GetObject("IconGroupeFiltrePapier", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap IconHelp {
            get {
                object obj = ResourceManager.GetObject("IconHelp", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Icon IconHistoCommands {
            get {
                object obj = ResourceManager.GetObject("IconHistoCommands", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon IconHistoPacks {
            get {
                object obj = ResourceManager.GetObject("IconHistoPacks", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon IconNorroVel {
            get {
                object obj = ResourceManager.GetObject("IconNorroVel", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon IconNorroVel_ {
            get {
                object obj = ResourceManager.GetObject("IconNorroVel_", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon IconInfo {
            get {
                object obj = ResourceManager.GetObject("IconInfo", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap IconInformation {
            get {
                object obj = ResourceManager.GetObject("IconInformation", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Icon IconKo {
            get {
                object obj = ResourceManager.GetObject("IconKo", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap IconLanguage {
            get {
                object obj = ResourceManager.GetObject("IconLanguage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Icon IconLstAccounts {
            get {
                object obj = ResourceManager.GetObject("IconLstAccounts", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon IconLstAssistants {
            get {
                object obj = ResourceManager.GetObject("IconLstAssistants", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon IconLstChannels {
            get {
                object obj = ResourceManager.GetObject("IconLstChannels", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon IconLstCodes {
            get {
                object obj = ResourceManager.GetObject("IconLstCodes", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon IconLstTirages {
            get {
                object obj = ResourceManager.GetObject("IconLstTirages", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon IconMediaUSB {
            get {
                object obj = ResourceManager.GetObject("IconMediaUSB", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon IconMessage {
            get {
                object obj = ResourceManager.GetObject("IconMessage", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap IconMoveDown32 {
            get {
                object obj = ResourceManager.GetObject("IconMoveDown32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap IconMoveDown48 {
            get {
                object obj = ResourceManager.GetObject("IconMoveDown48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap IconMoveDownDown32 {
            get {
                object obj = ResourceManager.GetObject("IconMoveDownDown32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap IconMoveDownDown48 {
            get {
                object obj = ResourceManager.GetObject("IconMoveDownDown48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap IconMoveUp32 {
            get {
                object obj = ResourceManager.GetObject("IconMoveUp32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap IconMoveUp48 {
            get {
                object obj = ResourceManager.GetObject("IconMoveUp48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap IconMoveUpDown32 {
            get {
                object obj = ResourceManager.GetObject("IconMoveUpDown32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap IconMoveUpDown48 {
            get {
                object obj = ResourceManager.GetObject("IconMoveUpDown48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Icon IconNewAccount {
            get {
                object obj = ResourceManager.GetObject("IconNewAccount", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon IconNewKiosk {
            get {
                object obj = ResourceManager.GetObject("IconNewKiosk", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon IconOff {
            get {
                object obj = ResourceManager.GetObject("IconOff", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon IconOk {
            get {
                object obj = ResourceManager.GetObject("IconOk", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon IconProcessCmd {
            get {
                object obj = ResourceManager.GetObject("IconProcessCmd", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon IconRapManuelCmd {
            get {
                object obj = ResourceManager.GetObject("IconRapManuelCmd", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap IconSetup {
            get {
                object obj = ResourceManager.GetObject("IconSetup", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap IconStateBar {
            get {
                object obj = ResourceManager.GetObject("IconStateBar", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap IconStop {
            get {
                object obj = ResourceManager.GetObject("IconStop", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Icon IconTarif {
            get {
                object obj = ResourceManager.GetObject("IconTarif", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon IconToolBar {
            get {
                object obj = ResourceManager.GetObject("IconToolBar", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon IconUnselect {
            get {
                object obj = ResourceManager.GetObject("IconUnselect", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon IconUnselectDown {
            get {
                object obj = ResourceManager.GetObject("IconUnselectDown", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap IconUseBigIcon {
            get {
                object obj = ResourceManager.GetObject("IconUseBigIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap IconUseSmallIcon {
            get {
                object obj = ResourceManager.GetObject("IconUseSmallIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap IconVide {
            get {
                object obj = ResourceManager.GetObject("IconVide", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Icon IconWarning {
            get {
                object obj = ResourceManager.GetObject("IconWarning", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap IconWinArrange {
            get {
                object obj = ResourceManager.GetObject("IconWinArrange", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap IconWinCascade {
            get {
                object obj = ResourceManager.GetObject("IconWinCascade", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap IconWinCloseAll {
            get {
                object obj = ResourceManager.GetObject("IconWinCloseAll", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap IconWinHorizontal {
            get {
                object obj = ResourceManager.GetObject("IconWinHorizontal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap IconWinVertical {
            get {
                object obj = ResourceManager.GetObject("IconWinVertical", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap PictureInformation {
            get {
                object obj = ResourceManager.GetObject("PictureInformation", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap PictureOrientationLandScape {
            get {
                object obj = ResourceManager.GetObject("PictureOrientationLandScape", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap PictureOrientationPortrait {
            get {
                object obj = ResourceManager.GetObject("PictureOrientationPortrait", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap PictureOrientationSquare {
            get {
                object obj = ResourceManager.GetObject("PictureOrientationSquare", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap PictureTirageCalendar {
            get {
                object obj = ResourceManager.GetObject("PictureTirageCalendar", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap PictureTirageStandard {
            get {
                object obj = ResourceManager.GetObject("PictureTirageStandard", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap PictureTirageTemplate {
            get {
                object obj = ResourceManager.GetObject("PictureTirageTemplate", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap PictureWithoutPhotoFirstPage {
            get {
                object obj = ResourceManager.GetObject("PictureWithoutPhotoFirstPage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap PictureWithPhotoFirstPage {
            get {
                object obj = ResourceManager.GetObject("PictureWithPhotoFirstPage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string UcAlbumWizardRecap_BackgroundImage {
            get {
                return ResourceManager.GetString("UcAlbumWizardRecap.BackgroundImage", resourceCulture);
            }
        }
        
        internal static string UcAlbumWizardStep1_BackgroundImage {
            get {
                return ResourceManager.GetString("UcAlbumWizardStep1.BackgroundImage", resourceCulture);
            }
        }
        
        internal static string UcAlbumWizardStep2_BackgroundImage {
            get {
                return ResourceManager.GetString("UcAlbumWizardStep2.BackgroundImage", resourceCulture);
            }
        }
        
        internal static string UcAlbumWizardStep3_BackgroundImage {
            get {
                return ResourceManager.GetString("UcAlbumWizardStep3.BackgroundImage", resourceCulture);
            }
        }
        
        internal static string UcAlbumWizardStep4_BackgroundImage {
            get {
                return ResourceManager.GetString("UcAlbumWizardStep4.BackgroundImage", resourceCulture);
            }
        }
        
        internal static string UcAlbumWizardStep5_BackgroundImage {
            get {
                return ResourceManager.GetString("UcAlbumWizardStep5.BackgroundImage", resourceCulture);
            }
        }
        
        internal static string UcAlbumWizardStep6_BackgroundImage {
            get {
                return ResourceManager.GetString("UcAlbumWizardStep6.BackgroundImage", resourceCulture);
            }
        }
        
        internal static string UcAlbumWizardStep7_BackgroundImage {
            get {
                return ResourceManager.GetString("UcAlbumWizardStep7.BackgroundImage", resourceCulture);
            }
        }
        
        internal static string UcAlbumWizardStep8_BackgroundImage {
            get {
                return ResourceManager.GetString("UcAlbumWizardStep8.BackgroundImage", resourceCulture);
            }
        }
        
        internal static string UcAssistantWizardStep1_BackgroundImage {
            get {
                return ResourceManager.GetString("UcAssistantWizardStep1.BackgroundImage", resourceCulture);
            }
        }
        
        internal static string UcAssistantWizardStep4_BackgroundImage {
            get {
                return ResourceManager.GetString("UcAssistantWizardStep4.BackgroundImage", resourceCulture);
            }
        }
        
        internal static string UcAssistantWizardStep4_dgvTirages_IconCmdAlbums {
            get {
                return ResourceManager.GetString("UcAssistantWizardStep4.dgvTirages.IconCmdAlbums", resourceCulture);
            }
        }
        
        internal static string UcAssistantWizardStep4_dgvTirages_IconCmdTemplates {
            get {
                return ResourceManager.GetString("UcAssistantWizardStep4.dgvTirages.IconCmdTemplates", resourceCulture);
            }
        }
        
        internal static string UcAssistantWizardStep4_dgvTirages_IconCmdTirages {
            get {
                return ResourceManager.GetString("UcAssistantWizardStep4.dgvTirages.IconCmdTirages", resourceCulture);
            }
        }
        
        internal static string UcGammeAlbumWizardStep1_BackgroundImage {
            get {
                return ResourceManager.GetString("UcGammeAlbumWizardStep1.BackgroundImage", resourceCulture);
            }
        }
        
        internal static string UcGammeAlbumWizardStep2_BackgroundImage {
            get {
                return ResourceManager.GetString("UcGammeAlbumWizardStep2.BackgroundImage", resourceCulture);
            }
        }
        
        internal static string UcGammeAlbumWizardStep3_BackgroundImage {
            get {
                return ResourceManager.GetString("UcGammeAlbumWizardStep3.BackgroundImage", resourceCulture);
            }
        }
        
        internal static string UcGammeAlbumWizardStep4_BackgroundImage {
            get {
                return ResourceManager.GetString("UcGammeAlbumWizardStep4.BackgroundImage", resourceCulture);
            }
        }
        
        internal static string UcGammeAlbumWizardStep5_BackgroundImage {
            get {
                return ResourceManager.GetString("UcGammeAlbumWizardStep5.BackgroundImage", resourceCulture);
            }
        }
        
        internal static string UcNewConsumerWizardRecap_dgvTirages_IconCmdAlbums {
            get {
                return ResourceManager.GetString("UcNewConsumerWizardRecap.dgvTirages.IconCmdAlbums", resourceCulture);
            }
        }
        
        internal static string UcNewConsumerWizardRecap_dgvTirages_IconCmdTirages {
            get {
                return ResourceManager.GetString("UcNewConsumerWizardRecap.dgvTirages.IconCmdTirages", resourceCulture);
            }
        }
        
        internal static string UcNewConsumerWizardStep1_BackgroundImage {
            get {
                return ResourceManager.GetString("UcNewConsumerWizardStep1.BackgroundImage", resourceCulture);
            }
        }
        
        internal static string UcNewConsumerWizardStep2_BackgroundImage {
            get {
                return ResourceManager.GetString("UcNewConsumerWizardStep2.BackgroundImage", resourceCulture);
            }
        }
        
        internal static string UcNewConsumerWizardStep3_BackgroundImage {
            get {
                return ResourceManager.GetString("UcNewConsumerWizardStep3.BackgroundImage", resourceCulture);
            }
        }
        
        internal static string UcNewConsumerWizardStep4_BackgroundImage {
            get {
                return ResourceManager.GetString("UcNewConsumerWizardStep4.BackgroundImage", resourceCulture);
            }
        }
        
        internal static string UcNewConsumerWizardStep5_BackgroundImage {
            get {
                return ResourceManager.GetString("UcNewConsumerWizardStep5.BackgroundImage", resourceCulture);
            }
        }
        
        internal static string UcNewConsumerWizardStep6_BackgroundImage {
            get {
                return ResourceManager.GetString("UcNewConsumerWizardStep6.BackgroundImage", resourceCulture);
            }
        }
        
        internal static string UcNewConsumerWizardStep7_BackgroundImage {
            get {
                return ResourceManager.GetString("UcNewConsumerWizardStep7.BackgroundImage", resourceCulture);
            }
        }
    }
}
