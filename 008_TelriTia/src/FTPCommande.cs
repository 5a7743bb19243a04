using System.IO;
using Zenrotix.Tools;

namespace TelriTia
{
    public class FTPCommande : NetFileTransfer
    {
        /// <summary>
        /// Abstraction d'une méthode permettant d'achanger avec le thread en cours pour afficher une information sur la progression d'un transfert FTP
        /// </summary>
        /// <param name="sender">FTPCommande qui signal un nouvel état pour la progression</param>
        /// <param name="state">Nouvelle progression</param>
        public delegate void ProgressionDelegate(FTPCommande sender, ProgressionTraitement prog, ProgressionState state);

        /// <summary>
        /// Méthode de signalisation de progression
        /// </summary>
        private ProgressionDelegate _MajInfoProgression;
        /// <summary>
        /// This object is handed back unchanged, together with this instance, with every progress
        /// notification.
        /// </summary>
        private ProgressionTraitement _MajInfoProgressionObj;


        /// <summary>
        /// Progression d'un transfert FTP
        /// </summary>
        public enum ProgressionState
        {
            UploadStart,
            UploadEnd,
            Uploading
        }

        /// <summary>
        /// Constructeur par défaut
        /// </summary>
        /// <param name="proto">Protocol utilisé pour le transfert</param>
        /// <param name="host">Adresse du serveur FTP</param>
        /// <param name="login">login d'accès au serceur</param>
        /// <param name="password">Mot de passe</param>
        public FTPCommande(string proto, string host, string login, string password, ProgressionDelegate majInfoProgression, ProgressionTraitement majInfoProgressionObj)
            : base(proto, host, null, login, password)
        {
            this._MajInfoProgression = majInfoProgression;
            this._MajInfoProgressionObj = majInfoProgressionObj;
            // The setting is treated as seconds and TimeOut takes milliseconds, so a setting of 30
            // gives 30000.
            this.TimeOut = (int)Properties.Settings.Default.FTP_TIMEOUT * 1000;
        }

        /// <summary>
        /// Méthode permettant de télécharger un fichier sur le serveur FTP
        /// </summary>
        /// <param name="pathFile">Chemin du fichier en local</param>
        public void UploadFile(string pathFile, string ftpDir)
        {
            // The callback is optional. When none was given, every notification is skipped.
            if (this._MajInfoProgression!=null)
                this._MajInfoProgression(this,this._MajInfoProgressionObj, ProgressionState.UploadStart);
            // The local folder is dropped from the path, and the file is placed directly in ftpDir
            // under its own name.
            base.Upload(pathFile, Path.Combine(ftpDir, Path.GetFileName(pathFile)));
            // If Upload throws, UploadEnd is never reported, so a receiver can get UploadStart
            // with no matching end.
            if (this._MajInfoProgression != null)
                this._MajInfoProgression(this,this._MajInfoProgressionObj, ProgressionState.UploadEnd);
        }

        /// <summary>
        /// Méthode surchagée qui permet de gérer la progression du transfert du fichier
        /// </summary>
        /// <param name="sFileLocal">Fichier en local</param>
        /// <param name="sFileServeur">Fichier sur le serveur</param>
        /// <param name="bgw">Thread en cours</param>
        /// <returns>True</returns>
        protected override bool onDnUpProgress(string sFileLocal, string sFileServeur, object bgw)
        {
            // Uploading carries no byte counts. The receiver only learns that the transfer is
            // still under way.
            if (this._MajInfoProgression != null)
                this._MajInfoProgression(this,this._MajInfoProgressionObj, ProgressionState.Uploading);
            // Returns true whether or not a callback is set.
            return true;
        }

    }
}
