/*
 * Imports one or more customer order archives and turns each one into an order on the remote
 * service. Each selected file gets its own numbered temp folder, which is deleted once that file
 * has been handled. A .zip archive is extracted, its XML files are read and the order is
 * registered with the service. Its photos are then grouped by print channel into order folders
 * under the printer path, and the status, payment mode and optional slip are set. A .pbz archive
 * is extracted and its DATA/order.xml is checked against the kiosk. The folder is copied under the
 * local commands directory and the order is submitted through ProcessOrdersHelper. Every service
 * call uses the client and Demandeur set up by ConnectToService in the constructor, and every file
 * step relies on _tempShopDirectory having been set by ShopTempCreate.
 */
namespace Zenrotix.ALVIRIOShop
{
    using NorroVel.ProcessOrders;
    using Zenrotix.TelriTia.ServiceClient.Service;
    using Zenrotix.Machine;
    using ICSharpCode.SharpZipLib.Zip;
    using log4net;
    using Zenrotix.Drawing;
    using Zenrotix.Tools;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Resources;
    using System.Threading;
    using System.Windows.Forms;
    using System.Xml;
    using System.Xml.Serialization;
    using NorroVel;

    public class FrmMainShop : Form
    {
        private Button btn_Envoi;
        private Button btn_Parcourir;
        private TextBox txt_Parcourir;
        private OpenFileDialog ofdCmd;
        /// <summary>
        /// Parent folder in which ShopTempCreate makes one TMPn working folder per archive.
        /// </summary>
        private string _tempDirectory;
        /// <summary>
        /// Working folder for the archive being processed, or null when none exists; set by
        /// ShopTempCreate and cleared by ShopTempDelete.
        /// </summary>
        private string _tempShopDirectory;
        /// <summary>
        /// Root folder under which each .pbz order is copied into its own date-and-name subfolder.
        /// </summary>
        private string _LocalesCmdDir;
        private string _User;
        private string _Pwd;
        /// <summary>
        /// Root folder in which CreateOrder_Tireuse creates one folder per imported .zip order.
        /// </summary>
        private string _PathTireuse;
        /// <summary>
        /// Service client used for every remote call; ConnectToService may replace it with a new
        /// instance.
        /// </summary>
        private NorroVelServiceClient _AlvirioP;
        /// <summary>
        /// Credentials passed to every service call; ConnectToService rebuilds it from the login
        /// and password.
        /// </summary>
        private Demandeur _Demandeur;
        /// <summary>
        /// Printer name handed to the order slip printing when automatic printing is on.
        /// </summary>
        private string _OptionalPrinter;
        private Translator _Translate;
        private ResourceManager _ResourceManager;
        /// <summary>
        /// Loaded once in the constructor; supplies the printer type for new print orders and the
        /// automatic slip printing flag.
        /// </summary>
        private Photographe _Photographe;
        private ProgressBar progressBar;
        private IContainer components;

        public FrmMainShop(Translator translator, 
            NorroVelServiceClient service, 
            Demandeur demandeur, 
            string pathTireuse, 
            string tempDirectory, 
            string localesCmdDirectory, 
            string login, 
            string pwd, 
            string printer,
            string keyConfig)
        {
            // Must run first because ofdCmd is created here, and its filter is replaced at the end
            // of the constructor.
            InitializeComponent();
            _Translate = translator;
            _ResourceManager = translator.TranslatorManager;
            _AlvirioP = service;
            _Demandeur = demandeur;
            // Replaces _Demandeur, and possibly _AlvirioP, with freshly built ones, so the values
            // assigned just above are overwritten. A failure is shown in a message box inside
            // ConnectToService, and construction goes on.
            ConnectToService(login, pwd, keyConfig);
            _PathTireuse = pathTireuse;
            _tempDirectory = tempDirectory;
            _LocalesCmdDir = localesCmdDirectory;
            _User = login;
            _Pwd = pwd;
            _OptionalPrinter = printer;
            _Translate.Translation(this);
            // Uses the Demandeur built by ConnectToService, so it must come after that call.
            _Photographe = _AlvirioP.GetPhotographer(_Demandeur, _User);
            // Builds the dialog filter as label|pattern pairs from translated labels, with English
            // fallbacks when a translation is empty. The result lists .pbz first, then .zip, then
            // all files, and it replaces the filter set in InitializeComponent.
            String filt = "";
            String txtPBZ = _Translate.GetTranslation("FrmMainShop.OpenFileDialog.FilterTextPBZ");
            if (String.IsNullOrEmpty(txtPBZ))
            {
                txtPBZ = "PBZ files (TelriTia)";
            }
            filt = txtPBZ + "|*.pbz";
            String txtZip = _Translate.GetTranslation("FrmMainShop.OpenFileDialog.FilterTextZip");
            if (String.IsNullOrEmpty(txtZip))
            {
                txtZip = "Zip files (ALVIRIO Consumer Order Print)";
            }
            filt += "|" + txtZip + "|*.zip";
            String txtAll = _Translate.GetTranslation("FrmMainShop.OpenFileDialog.FilterTextAll");
            if (String.IsNullOrEmpty(txtAll))
            {
                txtAll = "All files";
            }
            filt += "|" + txtAll + "|*.*";
            ofdCmd.Filter = filt;
        }

        /// <summary>
        /// Probes TMP0, TMP1 and so on under _tempDirectory and creates the first name that does
        /// not exist yet. For example, if TMP0 and TMP1 exist, TMP2 is created and becomes
        /// _tempShopDirectory.
        /// </summary>
        private void ShopTempCreate()
        {
            int nIndex = 0;
            string txtTmp = Path.Combine(_tempDirectory, "TMP" + nIndex.ToString());
            while (Directory.Exists(txtTmp))
            {
                nIndex++;
                txtTmp = Path.Combine(_tempDirectory, "TMP" + nIndex.ToString());
            }
            Directory.CreateDirectory(txtTmp);
            _tempShopDirectory = txtTmp;
        }

        /// <summary>
        /// Can be called more than once: after the first call the field is null and later calls
        /// return at once. Deletion errors are swallowed, and the field is cleared either way so
        /// the next archive gets a new folder.
        /// </summary>
        private void ShopTempDelete()
        {
            if (_tempShopDirectory == null)
            {
                return;
            }
            try
            {
                Directory.Delete(_tempShopDirectory, true);
            }
            catch
            {
            }
            _tempShopDirectory = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(FrmMainShop));
            this.btn_Envoi = new Button();
            this.ofdCmd = new OpenFileDialog();
            this.txt_Parcourir = new TextBox();
            this.btn_Parcourir = new Button();
            progressBar = new ProgressBar();
            base.SuspendLayout();
            this.btn_Envoi.Location = new Point(0x130, 40);
            this.btn_Envoi.Name = "btn_Envoi";
            this.btn_Envoi.Size = new Size(0x4b, 0x17);
            this.btn_Envoi.TabIndex = 0;
            this.btn_Envoi.Text = "Envoi";
            this.btn_Envoi.Click += new EventHandler(this.btn_Envoi_Click);
            this.ofdCmd.Filter = "Archives Zip|*.zip|Archives PBZ|*.pbz|Tous les fichiers|*.*";
            this.ofdCmd.Multiselect = true;
            this.ofdCmd.FileOk += new CancelEventHandler(this.ofdCmd_FileOk);
            this.txt_Parcourir.Location = new Point(8, 8);
            this.txt_Parcourir.Name = "txt_Parcourir";
            this.txt_Parcourir.Size = new Size(0x120, 20);
            this.txt_Parcourir.TabIndex = 1;
            this.btn_Parcourir.Location = new Point(0x130, 8);
            this.btn_Parcourir.Name = "btn_Parcourir";
            this.btn_Parcourir.Size = new Size(0x4b, 0x17);
            this.btn_Parcourir.TabIndex = 2;
            this.btn_Parcourir.Text = "Parcourir...";
            this.btn_Parcourir.Click += new EventHandler(this.btn_Parcourir_Click);
            this.progressBar.Location = new Point(12, 40);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new Size(284, 23);
            this.progressBar.TabIndex = 3;
            this.progressBar.Visible = false;
            base.AutoScaleBaseSize = new Size(5, 13);
            base.ClientSize = new Size(0x182, 0x48);
            base.Controls.Add(this.progressBar);
            base.Controls.Add(this.btn_Parcourir);
            base.Controls.Add(this.txt_Parcourir);
            base.Controls.Add(this.btn_Envoi);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.Icon = (Icon) manager.GetObject("$this.Icon");
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "FrmMainShop";
            this.Text = "ALVIRIO Magasin (Beta 2)";
            base.Load += new EventHandler(this.FrmMainALVIRIODepot_Load);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Returns the result of the service Login call, or false if any step throws, in which case
        /// the exception message is shown to the user.
        /// </summary>
        public bool ConnectToService(string login, string password, string keyConfig)
        {
            bool b = false;
            try
            {
                if (_AlvirioP == null)
                {
                    _AlvirioP = new NorroVelServiceClient();
                }
                // An open client is reused and a just-created one is opened. A client in any other
                // state (for example closed or faulted) is replaced by a new instance before
                // opening.
                if (_AlvirioP.State != System.ServiceModel.CommunicationState.Opened)
                {
                    if (_AlvirioP.State != System.ServiceModel.CommunicationState.Created)
                    {
                        _AlvirioP = new NorroVelServiceClient();
                    }
                    _AlvirioP.Open();
                }
                _Demandeur = new Demandeur();
                _Demandeur.Login = login;
                // The stored password is derived from the login and the XOR of the plain password
                // with keyConfig. Login itself receives that XOR result directly.
                _Demandeur.Password = Util.CrypterMotDePasseAppelService(_Demandeur.Login, Util.XOR(password, keyConfig));
                _Demandeur.TypeDemandeur = Demandeur.Profil.PPS;
                b = _AlvirioP.Login(_Demandeur, login, Util.XOR(password, keyConfig));
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
            return b;
        }

        /// <summary>
        /// Copies the archive into the temp folder and resets its attributes (such as read-only
        /// inherited from the source) so the copy can later be deleted with the folder. It then
        /// runs the whole .zip pipeline through UnzipFile.
        /// </summary>
        private void Copy_Zip(string adr)
        {
            File.Copy(adr, Path.Combine(_tempShopDirectory, Path.GetFileName(adr)), true);
            FileInfo info = new FileInfo(Path.Combine(_tempShopDirectory, Path.GetFileName(adr)));
            info.Attributes = FileAttributes.Normal;
            UnzipFile(Path.Combine(_tempShopDirectory, Path.GetFileName(adr)));
        }

        /// <summary>
        /// Processes a .pbz archive: it extracts the archive, reads and checks the order, copies
        /// the folder to the local commands directory, marks the order as local and submits it. Any
        /// failure throws back to the caller.
        /// </summary>
        private void Handle_PhotoBookZip(string adr)
        {
            string testPath = Path.Combine(_tempShopDirectory, Path.GetFileName(adr));
            File.Copy(adr, testPath, true);
            FileInfo info = new FileInfo(testPath);
            info.Attributes = FileAttributes.Normal;
            ZipStorer storer = ZipStorer.Open(testPath, FileAccess.Read);
            // Each entry path goes through CombineInsideFolder, so an entry whose name resolves
            // outside the temp folder throws an IOException before anything is written.
            foreach (ZipStorer.ZipFileEntry entry in storer.ReadCentralDir())
            {
                string entryPath = CombineInsideFolder(_tempShopDirectory, entry.FilenameInZip);
                storer.ExtractStoredFile(entry, entryPath);
                Application.DoEvents();
            }
            storer.Close();
            try
            {
                // Removes the archive copy so it is not carried into the local command folder
                // copied further down.
                File.Delete(testPath);
            }
            catch
            {
            }
            {
                string shopPath = _tempShopDirectory;
                // The order description is expected at DATA/order.xml inside the extracted tree.
                testPath = Path.Combine(shopPath, "DATA");
                testPath = Path.Combine(testPath, "order.xml");
                XmlSerializer serializer = new XmlSerializer(typeof(global::TelriTia.CommandSerial));
                global::TelriTia.CommandSerial comSerial = null;
                TextReader reader = null;
                try
                {
                    try
                    {
                        reader = new StreamReader(testPath);
                        XmlReaderSettings settings = new XmlReaderSettings();
                        // DTDs are prohibited and no resolver is set, so the document cannot pull
                        // in external entities while it is deserialized.
                        settings.DtdProcessing = DtdProcessing.Prohibit;
                        settings.XmlResolver = null;
                        comSerial = (global::TelriTia.CommandSerial)serializer.Deserialize(XmlReader.Create(reader, settings));
                    }
                    catch (Exception)
                    {
                        // Any read or parse failure, including a missing order.xml, leaves
                        // comSerial null, which the next block reports with the translated Msg4
                        // text.
                        comSerial = null;
                    }
                }
                finally
                {
                    if (reader != null)
                    {
                        reader.Close();
                    }
                }
                Application.DoEvents();
                string dstPath = null;
                {
                    try
                    {
                        if (comSerial == null)
                        {
                            throw new Exception(_Translate.GetTranslation("FrmMainShop.MessageBox.Msg4"));
                        }
                        // Throws when the service does not report the consumer's kiosk as active,
                        // which aborts the import before any folder is copied.
                        OrderCheck(comSerial);
                        Application.DoEvents();
                        DateTime minValue;
                        // The order date comes from whichever sub-order matches the type, and any
                        // other type is rejected.
                        if (comSerial.TypeCommande == Zenrotix.TelriTia.ServiceClient.Service.Commande.TypeCommande.Template)
                        {
                            minValue = comSerial.CommandeTemplate.DateCommande;
                        }
                        else if (comSerial.TypeCommande == Zenrotix.TelriTia.ServiceClient.Service.Commande.TypeCommande.Album)
                        {
                            minValue = comSerial.CommandeAlbum.DateCommande;
                        }
                        else if (comSerial.TypeCommande == Zenrotix.TelriTia.ServiceClient.Service.Commande.TypeCommande.Photo)
                        {
                            minValue = comSerial.Commande.DateCommande;
                        }
                        else
                        {
                            throw new Exception("Invalid order type !");
                        }
                        // The folder name is the 15-character timestamp, a dash and the consumer
                        // name, cut to 40 characters, so at most 24 characters of the name are
                        // kept.
                        string localePath = minValue.ToString("yyyyMMdd-HHmmss") + "-" + comSerial.Consommateur.Nom;
                        if (localePath.Length > 40)
                        {
                            localePath = localePath.Substring(0, 40);
                        }
                        // CombineInsideFolder stops a consumer name containing separators or ".."
                        // from placing the folder outside _LocalesCmdDir.
                        dstPath = CombineInsideFolder(_LocalesCmdDir, localePath);
                        // Refusing an existing folder keeps two orders with the same second and
                        // name prefix from being merged into one folder.
                        if (Directory.Exists(dstPath))
                        {
                            throw new Exception("Folder '" + dstPath + "' already exists !");
                        }
                        Util.CopyDirectory(shopPath, dstPath, true);
                        // Marks the sub-order as stored locally, recording the folder name
                        // relative to _LocalesCmdDir rather than the full path.
                        if (comSerial.TypeCommande == Zenrotix.TelriTia.ServiceClient.Service.Commande.TypeCommande.Photo)
                        {
                            comSerial.Commande.CmdLocale = true;
                            comSerial.Commande.CmdLocalePath = localePath;
                        }
                        if (comSerial.TypeCommande == Zenrotix.TelriTia.ServiceClient.Service.Commande.TypeCommande.Album)
                        {
                            comSerial.CommandeAlbum.CmdLocale = true;
                            comSerial.CommandeAlbum.CmdLocalePath = localePath;
                        }
                        if (comSerial.TypeCommande == Zenrotix.TelriTia.ServiceClient.Service.Commande.TypeCommande.Template)
                        {
                            comSerial.CommandeTemplate.CmdLocale = true;
                            comSerial.CommandeTemplate.CmdLocalePath = localePath;
                        }
                    }
                    catch
                    {
                        // On any failure the extracted subfolders are removed and the exception is
                        // rethrown. Top-level files are left for ShopTempDelete in envoiCommande.
                        // The exception reaches btn_Envoi_Click, which reports it and stops
                        // processing the remaining files.
                        try
                        {
                            string[] directories = Directory.GetDirectories(shopPath);
                            for (int i = 0; i < directories.Length; i++)
                            {
                                Directory.Delete(directories[i],true);
                                Application.DoEvents();
                            }
                        }
                        catch
                        {
                        }
                        throw;
                    }
                    
                    int id = -1;
                    // Submits the order through the helper; id starts at -1 and is passed by
                    // reference.
                    bool val = ProcessOrdersHelper.PasserCommande(_AlvirioP, _Demandeur, comSerial, ref id);
                    if (!val)
                    {
                        // When the submission is refused, it tries to remove the copied folder,
                        // ignoring errors, then raises the translated Msg5 message.
                        try
                        {
                            Directory.Delete(dstPath);
                        }
                        catch
                        {
                        }
                        throw new Exception(_Translate.GetTranslation("FrmMainShop.MessageBox.Msg5"));
                    }
                    FrmProcessCommand.DONT_WAIT_LONGER();
                    return;
                }
            }
        }

        /// <summary>
        /// Streams each entry with SharpZipLib's ZipInputStream into the folder that holds the
        /// archive. Once every entry is written, Deserialize_Order runs.
        /// </summary>
        private void UnzipFile(string filename)
        {
            string path;
            int size = 0x1000;
            byte[] buffer = new byte[0x1000];
            ZipInputStream stream = new ZipInputStream(File.OpenRead(filename));
            for (ZipEntry nextEntry = stream.GetNextEntry(); nextEntry != null; nextEntry = stream.GetNextEntry())
            {
                path = CombineInsideFolder(Path.GetDirectoryName(filename), nextEntry.Name);
                FileStream fileStream = new FileStream(path, FileMode.Create);
                // The request size is reset for every entry because the previous Read result is
                // reused as the next request length. A 100-byte read would otherwise shrink every
                // later read to 100 bytes, and the final zero would stop the next entry at once.
                size = 0x1000;
                while (true)
                {
                    size = stream.Read(buffer, 0, size);
                    if (size > 0)
                    {
                        fileStream.Write(buffer, 0, size);
                    }
                    else
                    {
                        fileStream.Close();
                        Application.DoEvents();
                        break;
                    }
                }
            }
            stream.Close();
            Application.DoEvents();
            Deserialize_Order();
        }

        /// <summary>
        /// Resolves entryName against baseDirectory and throws an IOException unless the result
        /// stays under it. This guards every extraction and the local order folder name.
        /// </summary>
        private static string CombineInsideFolder(string baseDirectory, string entryName)
        {
            string basePath = Path.GetFullPath(baseDirectory);
            // The trailing separator makes the prefix test match whole folder names only:
            // C:\t\TMP1\ does not prefix C:\t\TMP10\a.
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                basePath += Path.DirectorySeparatorChar;
            }
            // An entry such as "..\a.txt" resolves to the parent folder and fails the check. A
            // rooted entry name makes Path.Combine return that name as it is, which also fails
            // unless it lies inside the base.
            string fullPath = Path.GetFullPath(Path.Combine(basePath, entryName));
            if (!fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
            {
                throw new IOException("Entry '" + entryName + "' lies outside the extraction folder.");
            }
            return fullPath;
        }

        /// <summary>
        /// Transforms five fixed-name XML files in place with Util.XOR and the buffer key, then
        /// deserializes them. It sends the order and its lines to the service and copies the
        /// service's values back into orderData. Each line's photo is transformed in place with the
        /// bytes of an embedded resource. It ends by setting the status and building the print
        /// orders.
        /// </summary>
        private void Deserialize_Order()
        {
            SerialEnv env = new SerialEnv();
            byte[] buffer = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
            string consumerPath = Path.Combine(_tempShopDirectory, "0x004.xml");
            string printsPath = Path.Combine(_tempShopDirectory, "0x001.xml");
            string linesPath = Path.Combine(_tempShopDirectory, "0x005.xml");
            string channelsPath = Path.Combine(_tempShopDirectory, "0x002.xml");
            string orderPath = Path.Combine(_tempShopDirectory, "0x003.xml");
            // Each file is read, transformed and written back before deserialization, so
            // XMLSerializer reads the transformed content.
            byte[] bytes = Util.XOR(Util.Read(consumerPath), buffer);
            Util.Write(consumerPath, bytes);
            bytes = Util.XOR(Util.Read(printsPath), buffer);
            Util.Write(printsPath, bytes);
            bytes = Util.XOR(Util.Read(linesPath), buffer);
            Util.Write(linesPath, bytes);
            bytes = Util.XOR(Util.Read(channelsPath), buffer);
            Util.Write(channelsPath, bytes);
            bytes = Util.XOR(Util.Read(orderPath), buffer);
            Util.Write(orderPath, bytes);
            ConsommateurData consumer = (ConsommateurData)XMLSerializer.Deserialize(consumerPath, typeof(ConsommateurData));
            TirageData[] prints = (TirageData[])XMLSerializer.Deserialize(printsPath, typeof(TirageData[]));
            CommandeLignesData[] orderLines = (CommandeLignesData[])XMLSerializer.Deserialize(linesPath, typeof(CommandeLignesData[]));
            ChannelsData[] channels = (ChannelsData[])XMLSerializer.Deserialize(channelsPath, typeof(ChannelsData[]));
            CommandeData orderData = (CommandeData)XMLSerializer.Deserialize(orderPath, typeof(CommandeData));
            // The map is keyed by the source file names; CreateOrder_Tireuse and FindChannelWidth
            // read it back with the same keys.
            env.Map["0x001.xml"] = prints;
            env.Map["0x005.xml"] = orderLines;
            env.Map["0x002.xml"] = channels;
            env.Map["0x004.xml"] = consumer;
            Zenrotix.TelriTia.ServiceClient.Service.Commande commande = ConversionData.getOrder(orderData);
            LigneDeCommande[] serviceLines = ConversionData.getOrderLine(orderLines);
            // The order returned by the service replaces the local one, so its Id and Numero are
            // the ones copied into orderData below.
            commande = _AlvirioP.PasserCommande(_Demandeur, commande, serviceLines);
            orderData.ID = commande.Id;
            orderData.AdresseDeLivraison.ID = commande.AdresseLivraisonId;
            orderData.Commentaire = commande.Commentaire;
            orderData.Consommateur.ID = commande.ConsommateurId;
            orderData.Date = commande.DateCommande;
            orderData.DateDeLivraison = commande.DatePassage;
            orderData.LivraisonParLaPoste = commande.LivraisonPostale;
            orderData.Numero = commande.Numero;
            orderData.Libelle = commande.Reference;
            orderData.SoldePoints = commande.SoldePacks;
            orderData.Statut = commande.Statut;
            env.Map["0x003.xml"] = orderData;
            Stream manifestResourceStream = Assembly.Load("NorroVel").GetManifestResourceStream("NorroVel.mycard.jpg");
            // From here on, buffer holds the resource bytes and serves as the key for the photo
            // files.
            buffer = Util.Read(manifestResourceStream);
            manifestResourceStream.Close();
            foreach (CommandeLignesData line in orderLines)
            {
                // Only the file name of each line's photo is kept, so photos are taken from the
                // top of the temp folder.
                string photoPath = Path.Combine(_tempShopDirectory, Path.GetFileName(line.Photo));
                bytes = Util.XOR(Util.Read(photoPath), buffer);
                Util.Write(photoPath, bytes);
            }
            // The status code is set before any print order is written; CreateOrder_Tireuse sets
            // the next code when it finishes.
            _AlvirioP.ModifyOrderStatus(_Demandeur, commande.Id, "RAT");
            CreateOrder_Tireuse(env);
        }

        /// <summary>
        /// Groups the order lines by channel. The first line on a channel creates a new print Order
        /// in a per-order folder under _PathTireuse, and later lines on that channel are added to
        /// it. A parallel Commande keeps one Ordre per print order with its size, quantity, packs
        /// cost and price. Once every line is handled, it sets the order status, the payment mode
        /// and optionally prints the slip.
        /// </summary>
        private void CreateOrder_Tireuse(SerialEnv env)
        {
            int channelWidth;
            int channel = 0;
            int orderIndex = 0;
            string commandNumber = "";
            bool found = false;
            int width = 0;
            int length = 0;
            int quantity = 0;
            int packsCost = 0;
            decimal price = 0M;
            int ordreChannel = 0;
            string photoName = "";
            ConsommateurData consumer = (ConsommateurData)env.Map["0x004.xml"];
            CommandeData orderData = (CommandeData)env.Map["0x003.xml"];
            Commande commande = new Commande();
            // Names of three characters or fewer are used whole; "Abcdef" with order number 123
            // gives the folder "Abc_123".
            string namePrefix = (consumer.Nom.Length <= 3) ? consumer.Nom : consumer.Nom.Substring(0, 3);
            string orderNumber = orderData.Numero;
            string orderDirectory = namePrefix + "_" + orderNumber;
            orderDirectory = Path.Combine(_PathTireuse, orderDirectory);
            Directory.CreateDirectory(orderDirectory);
            OrderCollection demande = new OrderCollection(_tempShopDirectory);
            object[] orderLines = (object[])env.Map["0x005.xml"];
            object[] channels = (object[])env.Map["0x002.xml"];
            bool hasTarifBordereau = false;
            foreach (object lineObj in orderLines)
            {
                photoName = Path.GetFileName(((CommandeLignesData)lineObj).Photo);
                ((CommandeLignesData)lineObj).Photo = Path.Combine(_tempShopDirectory, photoName);
                channel = ((CommandeLignesData)lineObj).Tirage.Channel;
                channelWidth = FindChannelWidth(channel, env);
                found = false;
                // Photos whose names start with YR_, in any case, are also recorded in the
                // Commande.
                if (photoName.ToUpper().StartsWith("YR_"))
                {
                    commande.YRFilesNames.Add(photoName);
                }
                // When no print order exists yet, the else branch below creates the first one
                // directly.
                if (demande.Count != 0)
                {
                    foreach (Order order in demande)
                    {
                        // A new Order is only created when no existing one has the line's channel,
                        // so at most one Order matches here.
                        if (order.MRK.Header.Channel == channel)
                        {
                            // Renames the order folder by replacing every "o" in its number with
                            // "k"; "o1520001" becomes "k1520001".
                            Directory.Move(order.AbsolutePath,
                                Path.Combine(Path.GetDirectoryName(order.AbsolutePath),
                                order.Number.Replace("o", "k")));
                            order.AddImage(((CommandeLignesData)lineObj).Photo, ((CommandeLignesData)lineObj).Quantite);
                            order.Write();
                            found = true;
                            // Finds the Ordre entry recorded under this print order's number so
                            // its totals can be recomputed.
                            Ordre ordre = null;
                            foreach (Ordre existingOrdre in commande.Ordres)
                            {
                                if (existingOrdre.Numero == order.Number)
                                {
                                    ordre = existingOrdre;
                                    break;
                                }
                            }
                            if (ordre != null)
                            {
                                // Width and length are taken from the existing Ordre, which
                                // already holds the divided values, so they are not divided again.
                                width = ordre.Largeur;
                                length = ordre.Longueur;
                                quantity = ordre.Quantite + ((CommandeLignesData)lineObj).Quantite;
                                ordreChannel = ordre.Channel;
                                packsCost = 0;
                                price = 0M;
                                Tarif[] printTarifs = _AlvirioP.GetPrintTarifs(_Demandeur, ((CommandeLignesData)lineObj).Tirage.ID);
                                // The first tariff whose [QuantiteMinimale, QuantiteMaximale]
                                // range holds the combined quantity sets the totals. For example,
                                // 3 existing plus 2 new prints gives 5, and a 1–10 tier at 0.25
                                // gives a price of 1.25.
                                foreach (Tarif tarif in printTarifs)
                                {
                                    // The header tariff flag is checked before the range test, but
                                    // the loop stops at the first matching tier, so tariffs after
                                    // it are not inspected.
                                    if (tarif.TypeDeTarif == Tarif.TypeTarif.HEADER_TARIF)
                                    {
                                        hasTarifBordereau = true;
                                    }
                                    if ((quantity >= tarif.QuantiteMinimale) && (quantity <= tarif.QuantiteMaximale))
                                    {
                                        if (tarif.CoutEnPacks != 0)
                                        {
                                            packsCost = tarif.CoutEnPacks * quantity;
                                        }
                                        if (tarif.CoutEnPrix != 0.0)
                                        {
                                            price = ((decimal)tarif.CoutEnPrix) * quantity;
                                        }
                                        break;
                                    }
                                }
                                // Removes the old entry and adds it back with the new totals,
                                // keeping a single entry per order number.
                                commande.Ordres.Remove(ordre);
                                commande.AjouterOrdre(order.Number, width, length, quantity, packsCost, ordreChannel, price);
                            }
                        }
                    }
                    if (!found)
                    {
                        orderIndex++;
                        // The number is "o", then the channel width, then a four-digit counter;
                        // width 152 on the third new order gives "o1520003".
                        commandNumber = "o" + channelWidth.ToString() + orderIndex.ToString("0000");
                        Order newOrder = new Order(_Photographe.PhotTireuseType, orderDirectory, commandNumber, channel, (Terminal)null);
                        demande.Add(newOrder);
                        newOrder.AddImage(((CommandeLignesData)lineObj).Photo, ((CommandeLignesData)lineObj).Quantite);
                        newOrder.Write();
                        // Unlike the first-line branch, this scan has no break, so the last
                        // channel with a matching number sets the size.
                        foreach (object channelObj in channels)
                        {
                            if (((ChannelsData)channelObj).Numero == channel)
                            {
                                length = ((ChannelsData)channelObj).Longueur;
                                width = ((ChannelsData)channelObj).Largeur;
                            }
                        }
                        Tarif[] printTarifs = _AlvirioP.GetPrintTarifs(_Demandeur, ((CommandeLignesData)lineObj).Tirage.ID);
                        packsCost = 0;
                        price = 0M;
                        quantity = ((CommandeLignesData)lineObj).Quantite;
                        foreach (Tarif tarif in printTarifs)
                        {
                            if (tarif.TypeDeTarif == Tarif.TypeTarif.HEADER_TARIF)
                            {
                                hasTarifBordereau = true;
                            }
                            if ((quantity >= tarif.QuantiteMinimale) && (quantity <= tarif.QuantiteMaximale))
                            {
                                if (tarif.CoutEnPacks != 0)
                                {
                                    packsCost = tarif.CoutEnPacks * quantity;
                                }
                                if (tarif.CoutEnPrix != 0.0)
                                {
                                    price = ((decimal)tarif.CoutEnPrix) * quantity;
                                }
                                break;
                            }
                        }
                        // Channel sizes are divided by 10 with integer division, so 1525 becomes
                        // 152.
                        commande.AjouterOrdre(newOrder.Number, width / 10, length / 10, quantity, packsCost, channel, price);
                    }
                }
                else
                {
                    orderIndex++;
                    commandNumber = "o" + channelWidth.ToString() + orderIndex.ToString("0000");
                    Order order = new Order(_Photographe.PhotTireuseType, orderDirectory, commandNumber, channel, (Terminal)null);
                    demande.Add(order);
                    order.AddImage(((CommandeLignesData)lineObj).Photo, ((CommandeLignesData)lineObj).Quantite);
                    order.Write();
                    foreach (object channelObj in channels)
                    {
                        if (((ChannelsData)channelObj).Numero == channel)
                        {
                            length = ((ChannelsData)channelObj).Longueur;
                            width = ((ChannelsData)channelObj).Largeur;
                            break;
                        }
                    }
                    Tarif[] printTarifs = _AlvirioP.GetPrintTarifs(_Demandeur, ((CommandeLignesData)lineObj).Tirage.ID);
                    packsCost = 0;
                    price = 0M;
                    quantity = ((CommandeLignesData)lineObj).Quantite;
                    foreach (Tarif tarif2 in printTarifs)
                    {
                        if (tarif2.TypeDeTarif == Tarif.TypeTarif.HEADER_TARIF)
                        {
                            hasTarifBordereau = true;
                        }
                        if ((quantity >= tarif2.QuantiteMinimale) && (quantity <= tarif2.QuantiteMaximale))
                        {
                            if (tarif2.CoutEnPacks != 0)
                            {
                                packsCost = tarif2.CoutEnPacks * quantity;
                            }
                            if (tarif2.CoutEnPrix != 0.0)
                            {
                                price = ((decimal)tarif2.CoutEnPrix) * quantity;
                            }
                            break;
                        }
                    }
                    commande.AjouterOrdre(order.Number, width / 10, length / 10, quantity, packsCost, channel, price);
                }
            }
            // The status is set only after every line has been written to a print order.
            _AlvirioP.ModifyOrderStatus(_Demandeur, orderData.ID, "CRO");
            string reglementEffectue = "";
            // If any tariff seen for any line was a header tariff, payment is recorded as "PAK";
            // otherwise it is recorded as "EUR".
            if (hasTarifBordereau)
            {
                reglementEffectue = "PAK";
            }
            else
            {
                reglementEffectue = "EUR";
            }
            _AlvirioP.ModifyOrderPaymentStatus(_Demandeur, orderData.ID,reglementEffectue);

            // The slip is printed only when the photographer's automatic printing flag is set, on
            // the optional printer if one was given.
            if (_Photographe.ImpressionBordereauAuto)
            {
                PrintBordereauCommande bordereau = new PrintBordereauCommande(_AlvirioP, _Demandeur, _Translate, NorroVel.Properties.Settings.Default.ORDER_MANAGER_CANAL_VISUALISATION_IMAGES_ALBUMS);
                bordereau.Imprimer(orderData.ID, _OptionalPrinter);
            }
        }

        /// <summary>
        /// Returns the undivided Largeur of the first channel whose Numero matches, or 0 when none
        /// does; 0 makes order numbers such as "o00001".
        /// </summary>
        private int FindChannelWidth(int ch, SerialEnv env)
        {
            foreach (object channel in (object[])env.Map["0x002.xml"])
            {
                if (((ChannelsData)channel).Numero == ch)
                {
                    return ((ChannelsData)channel).Largeur;
                }
            }
            return 0;
        }

        private void EnabledForm(bool enabled)
        {
            txt_Parcourir.Enabled = enabled;
            btn_Envoi.Enabled = enabled;
            btn_Parcourir.Enabled = enabled;
        }

        /// <summary>
        /// Sends each '|'-separated path in the text box, one after another. An empty box gives a
        /// single empty name, which envoiCommande rejects. The first exception stops the loop, is
        /// reported, and leaves the remaining files listed.
        /// </summary>
        private void btn_Envoi_Click(object sender, EventArgs e)
        {
            string[] fileNames = txt_Parcourir.Text.Split(new char[] { '|' });
            if (fileNames == null || (fileNames.Length <= 0))
            {
                return;
            }
            try
            {
                EnabledForm(false);
                progressBar.Value = 0;
                progressBar.Maximum = fileNames.Length;
                progressBar.Visible = true;

                // Tracks the files not yet sent. After a file succeeds, the box is refilled with
                // the rest, so sending the first of a|b|c leaves b|c.
                List<string> list = new List<string>(fileNames);
                string commands = null;
                using (new WaitCursor(this))
                {
                    foreach (string adr in fileNames)
                    {
                        // Each file takes at least one second: after processing, the loop keeps
                        // pumping messages in 50 ms sleeps until 1000 ms have passed.
                        Stopwatch timeToWeiteManager = new Stopwatch();
                        timeToWeiteManager.Start();
                        if (this.envoiCommande(adr))
                        {
                            if (commands == null)
                            {
                                commands = Path.GetFileNameWithoutExtension(adr);
                            }
                            else
                            {
                                commands = commands + ", " + Path.GetFileNameWithoutExtension(adr);
                            }
                            if (list.Remove(adr))
                            {
                                txt_Parcourir_Feed(list.ToArray());
                            }
                        }
                        progressBar.Value++;
                        Application.DoEvents();
                        while (timeToWeiteManager.ElapsedMilliseconds < 1000)
                        {
                            Application.DoEvents();
                            Thread.Sleep(50);
                        }
                        timeToWeiteManager.Stop();
                    }
                }
                // The confirmation lists the successfully sent file names without extensions,
                // separated by commas.
                if (!String.IsNullOrEmpty(commands))
                {
                    MessageBox.Show(_ResourceManager.GetString("FrmMainShop.MessageBox.Msg2") + "\r\n(" + commands + ")", _ResourceManager.GetString("FrmMainShop.MessageBox.Ttl2"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(_ResourceManager.GetString("FrmMainShop.MessageBox.Msg3") + ex.Message, _ResourceManager.GetString("FrmMainShop.MessageBox.Ttl2"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                // Clears any temp folder still set; after envoiCommande's own cleanup this returns
                // at the null check.
                ShopTempDelete();
                progressBar.Visible = false;
                EnabledForm(true);
            }
        }

        /// <summary>
        /// Returns false for a missing file without creating a folder, and false for an unknown
        /// extension. It returns true when the .zip or .pbz pipeline finishes without throwing. The
        /// extension test ignores case, so ".ZIP" is accepted.
        /// </summary>
        private bool envoiCommande(string archivefile)
        {
            if (!File.Exists(archivefile))
            {
                return false;
            }
            string extension = Path.GetExtension(archivefile).ToLower();
            ShopTempCreate();
            try
            {
                if (extension == ".zip")
                {
                    Copy_Zip(archivefile);
                    return true;
                }
                else if (extension == ".pbz")
                {
                    Handle_PhotoBookZip(archivefile);
                    return true;
                }
                return false;
            }
            finally
            {
                // Removes the temp folder whether the pipeline succeeded, returned false or threw.
                ShopTempDelete();
            }
        }

        private void btn_Parcourir_Click(object sender, EventArgs e)
        {
            ofdCmd.ShowDialog(this);
        }

        private void ofdCmd_FileOk(object sender, CancelEventArgs e)
        {
            txt_Parcourir_Feed(ofdCmd.FileNames);
        }

        /// <summary>
        /// Joins the names with '|', which Windows forbids in file names, so the split in
        /// btn_Envoi_Click gives the same list back.
        /// </summary>
        private void txt_Parcourir_Feed(String[] fileNames)
        {
            String str = "";
            foreach (String name in fileNames)
            {
                if (String.IsNullOrEmpty(str))
                {
                    str = name;
                }
                else
                {
                    str = str + "|" + name;
                }
            }
            txt_Parcourir.Text = str;
        }

        private void FrmMainALVIRIODepot_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Asks the service whether the kiosk linked to the order's consumer Id is active, and
        /// throws with a translated message (English default) when it is not.
        /// </summary>
        private void OrderCheck(global::TelriTia.CommandSerial comSerial)
        {
            if (!_AlvirioP.BorneActiveCheck(_Demandeur,comSerial.Consommateur.Id))
            {
                throw new Exception(_Translate.GetTranslationDflt("FrmMainShop.Message.ErrorOfflineKioskNotFound", "This order comes from an unknown or an inactive kiosk, it can't be processed !"));
            }
        }
    }
}
