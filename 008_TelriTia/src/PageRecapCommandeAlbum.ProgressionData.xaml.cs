/*
 * Declares the state object and callback types for a page's order-processing pipeline. The nested
 * ProgressionData class holds the temporary paths, the items to process (album frames with their
 * images, or print images), and the delegates each stage will call. Every stage delegate takes
 * that same ProgressionData, so the instance is what the stages share. Its anomaly enums record
 * failures in three areas: image preparation, upload, and order creation. Page-level enums list
 * the output modes, the naming styles and the copy steps.
 */
#region Usings

using System.Collections.ObjectModel;
using Zenrotix.Intercom;
using System.ServiceModel.Description;
using System.ServiceModel;
using System.Windows;
using System.Windows.Controls;
using Zenrotix.TelriTia.ServiceClient.Service;
using System.ServiceModel.Channels;

#endregion Usings

#region Using Alias

using Service = Zenrotix.TelriTia.ServiceClient.Service;
using System.Security;
using FacebookGraphAPI;

#endregion Using Alias

namespace TelriTia
{
    /// <summary>
    /// Logique d'interaction pour PageRecapCommandeAlbum.xaml
    /// </summary>
    public partial class PageRecapCommandeAlbum : Page, IMenuHandler
    {
        public partial class ProgressionData
        {
            /// <summary>
            /// Failure causes during local image preparation: a full disk, or failing to create the
            /// temp folder or to create or resize an image. UNDEF is the initial value of
            /// _codeErreurTraitementImages.
            /// </summary>
            public enum CodeAnomalieTraitement
            {
                DisquePlein,
                CreationRepertoireTemporaireImpossible,
                CreationImageImpossible,
                RedimensionnementImageImpossible,
                UNDEF
            }
            /// <summary>
            /// Failure causes while uploading the prepared files. UNDEF is the initial value of
            /// _codeErreurEnvoiImages.
            /// </summary>
            public enum CodeAnomalieEnvoi
            {
                ConnexionImpossible,
                ContenuRepertoireTemporaireIncorrect,
                ErreurTransfertFTP,
                UNDEF
            }

            /// <summary>
            /// Failure causes once files are sent: connecting, creating the order, renaming the FTP
            /// folder, recording or processing the payment, consumer cancellation, and updating the
            /// created order's status.
            /// </summary>
            public enum CodeAnomalieCreationCommande
            {
                ConnexionImpossible,
                CreationCommandeImpossible,
                RenommageRepertoireFTPImpossible,
                EnregistrementPaiementVADImpossible,
                ErreurSystemePaiement,
                PaiementAnnuleParConsommateur,
                ModificationStatutCommandeCreeeImpossible,
                UNDEF
            }

            /// <summary>
            /// Album constructor for the send path. It stores the send, order-file and backup-file
            /// delegates, and leaves both archive delegates unassigned. _nbElements counts frames,
            /// not images, so 12 frames with 40 images gives 12. Both indices start at 0, and
            /// cmdData is read only for CmdForImprimanteBorne.
            /// </summary>
            public ProgressionData(CommandeContext cmdData, Zenrotix.TelriTia.ServiceClient.Service.Channel channel, string pathTemp, string pathTempFTP, ObservableCollection<CadreAlbumData> listeCadres, ObservableCollection<ImageFile> listeImages, EnvoiCommandeDelegate envoiCommandeDelegate, MAJInfoProgressionDelegate majInfoProgression, FinTraitementDelegate finTraitementDelegate, GenerationFichierCommandeDelegate generationFichier, GenerationFichierSauvegardeDelegate generationSauvegarde)
            {
                _Channel = channel;
                _pathTemp = pathTemp;
                _pathTempFTP = pathTempFTP;
                _LstCadres = listeCadres;
                _LstImages = listeImages;
                _EnvoiCommandeDelegate = envoiCommandeDelegate;
                _MAJInfoProgressionDelegate = majInfoProgression;
                _FinTraitementDelegate = finTraitementDelegate;
                _GenerationFichierCommandeDelegate = generationFichier;
                _GenerationFichierSauvegardeDelegate = generationSauvegarde;
                _nbElements = listeCadres.Count;
                _indexCurrentFile = 0;
                _indexCurrentElement = 0;
                _cmdForImprimanteBorne = cmdData.CmdForImprimanteBorne;
            }

            /// <summary>
            /// Album constructor for the archive path. It stores the archive-generation and
            /// archive-copy delegates instead of the send and backup delegates, which stay
            /// unassigned. Callers must therefore pick the stage delegates that match the
            /// constructor they used.
            /// </summary>
            public ProgressionData(CommandeContext cmdData, Zenrotix.TelriTia.ServiceClient.Service.Channel channel, string pathTemp, string pathTempFTP, ObservableCollection<CadreAlbumData> listeCadres, ObservableCollection<ImageFile> listeImages, TraitementGenerationArchiveDelegate generationArchive, GenerationFichierCommandeDelegate generationFichier, TraitementCopieArchiveDelegate copieArchive, MAJInfoProgressionDelegate majInfoProgression, FinTraitementDelegate finTraitementDelegate)
            {
                _Channel = channel;
                _pathTemp = pathTemp;
                _pathTempFTP = pathTempFTP;
                _LstCadres = listeCadres;
                _LstImages = listeImages;
                _TraitementGenerationArchiveDelegate = generationArchive;
                _GenerationFichierCommandeDelegate = generationFichier;
                _TraitementCopieArchiveDelegate = copieArchive;
                _MAJInfoProgressionDelegate = majInfoProgression;
                _FinTraitementDelegate = finTraitementDelegate;
                _nbElements = listeCadres.Count;
                _indexCurrentFile = 0;
                _indexCurrentElement = 0;
                _cmdForImprimanteBorne = cmdData.CmdForImprimanteBorne;
            }

            /// <summary>
            /// Print-image constructor for the send path. _Channel is explicitly null and the album
            /// lists are not set. _nbElements is the print-image count. Unlike the album
            /// constructors, _indexCurrentFile is not reset here.
            /// </summary>
            public ProgressionData(CommandeContext cmdData, string pathTemp, string pathTempFTP, ObservableCollection<ImageTirageData> listeImageTirages, EnvoiCommandeDelegate envoiCommandeDelegate, MAJInfoProgressionDelegate majInfoProgression, FinTraitementDelegate finTraitementDelegate, GenerationFichierCommandeDelegate generationFichier, GenerationFichierSauvegardeDelegate generationSauvegarde)
            {
                _Channel = null;
                _pathTemp = pathTemp;
                _pathTempFTP = pathTempFTP;
                _LstImagesTirages = listeImageTirages;
                _EnvoiCommandeDelegate = envoiCommandeDelegate;
                _MAJInfoProgressionDelegate = majInfoProgression;
                _FinTraitementDelegate = finTraitementDelegate;
                _GenerationFichierCommandeDelegate = generationFichier;
                _GenerationFichierSauvegardeDelegate = generationSauvegarde;
                _nbElements = listeImageTirages.Count;
                _indexCurrentElement = 0;
                _cmdForImprimanteBorne = cmdData.CmdForImprimanteBorne;
            }

            /// <summary>
            /// Print-image constructor for the archive path. It combines the null channel of the
            /// print variant with the archive delegates of the album archive variant.
            /// </summary>
            public ProgressionData(CommandeContext cmdData, string pathTemp, string pathTempFTP, ObservableCollection<ImageTirageData> listeImageTirages, TraitementGenerationArchiveDelegate generationArchive, GenerationFichierCommandeDelegate generationFichier, TraitementCopieArchiveDelegate copieArchive, MAJInfoProgressionDelegate majInfoProgression, FinTraitementDelegate finTraitementDelegate)
            {
                _Channel = null;
                _pathTemp = pathTemp;
                _pathTempFTP = pathTempFTP;
                _LstImagesTirages = listeImageTirages;
                _TraitementGenerationArchiveDelegate = generationArchive;
                _GenerationFichierCommandeDelegate = generationFichier;
                _TraitementCopieArchiveDelegate = copieArchive;
                _MAJInfoProgressionDelegate = majInfoProgression;
                _FinTraitementDelegate = finTraitementDelegate;
                _nbElements = listeImageTirages.Count;
                _indexCurrentElement = 0;
                _cmdForImprimanteBorne = cmdData.CmdForImprimanteBorne;
            }

            /// <summary>
            /// Starts true in every instance; none of the constructors change it.
            /// </summary>
            private bool _clearPathTemp = true;
            /// <summary>
            /// The three error codes start at UNDEF in each new instance; no constructor sets them.
            /// </summary>
            private CodeAnomalieTraitement _codeErreurTraitementImages = CodeAnomalieTraitement.UNDEF;
            private CodeAnomalieEnvoi _codeErreurEnvoiImages = CodeAnomalieEnvoi.UNDEF;
            private CodeAnomalieCreationCommande _codeErreurCreationCommande = CodeAnomalieCreationCommande.UNDEF;

        }

        public enum KioskOrderNaming { Classical, PrinterOrder };

        public enum OutputMode { NorroVel, BorneLocal, BorneNet, BorneOffline }

        /// <summary>
        /// Because UNDEF is the first member, default(StepCopie) is UNDEF, so an unassigned step
        /// variable reads as no step yet. The rest appear in pipeline order: check the folder, copy
        /// files, generate order XML, generate Pbb, then copy order and Pbb files.
        /// </summary>
        private enum StepCopie { UNDEF, VerificationContenuRepertoire, CopieFichiers, GenerationOrderXml, GenerationPbb, CopieFichiersOrderPbb};


        /// <summary>
        /// Unlike the stage delegates, this one receives a ProgressionTraitement rather than the
        /// shared ProgressionData.
        /// </summary>
        public delegate void MAJInfoProgressionDelegate(ProgressionTraitement prog);
        public delegate void CopieFichiersImagesDelegate(ProgressionData d);
        public delegate void EnvoiCommandeDelegate(ProgressionData d);
        public delegate void TraitementImageDelegate(ProgressionData d);
        public delegate void TraitementGenerationArchiveDelegate(ProgressionData d);
        /// <summary>
        /// Along with the shared state it receives the order number, which the stage needs when
        /// writing the order file.
        /// </summary>
        public delegate void GenerationFichierCommandeDelegate(ProgressionData d, string commandeNum);
        public delegate void GenerationFichierSauvegardeDelegate(ProgressionData d);
        /// <summary>
        /// Receives the shared state plus the source and target zip names for the archive-copy
        /// stage.
        /// </summary>
        public delegate void TraitementCopieArchiveDelegate(ProgressionData d, string fileZipName, string fileZipCopieName);
        /// <summary>
        /// Final callback; it receives the same ProgressionData, so it can read the error codes
        /// recorded by earlier stages.
        /// </summary>
        public delegate void FinTraitementDelegate(ProgressionData d);
    }
}
