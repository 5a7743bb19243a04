using PortableDeviceApiLib;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace TelriTia
{
    // http://msdn.microsoft.com/en-us/library/windows/desktop/dd317908%28v=vs.85%29.aspx
    public abstract class WPDcontentBase : IDisposable
    {
        /**
         * Windows RT/7/8/10 propvariant structure.
         */
        [StructLayout(LayoutKind.Explicit, Size = 16)] // Union of CY, DATE, FILETIME and other types
        public struct PropVariant
        {
            /// <summary>
            /// 16-byte PROPVARIANT image: a 2-byte VARTYPE at offset 0 and the value union at
            /// offset 8. All value fields overlap, so reading doubleValue reinterprets the same 8
            /// bytes.
            /// </summary>
            [FieldOffset(0)]
            public short variantType;
            [FieldOffset(8)]
            public System.IntPtr pointerValue;
            [FieldOffset(8)]
            public byte byteValue;
            [FieldOffset(8)]
            public long longValue;
            [FieldOffset(8)]
            public double doubleValue;
        }

        /// <summary>
        /// The same RCW is handed to every child folder and file. After any Close releases it,
        /// calls through it throw InvalidComObjectException, which ctProperties and ctEnum answer
        /// with ctReopen.
        /// </summary>
        protected IPortableDeviceContent m_ct;
        /// <summary>
        /// Null means not browsed yet. browseObjects assigns both lists together, and the property
        /// getters rely on that.
        /// </summary>
        private List<WPDcontentFolder> m_arrFolders;
        private List<WPDcontentFile> m_arrFiles;
        /// <summary>
        /// Cached result of the one-item probe. Used only until a full browse has run.
        /// </summary>
        private bool? _hasDetectedContent = null;

        /// <summary>
        /// pour valeurs specif classes dérivées
        /// </summary>
        protected abstract string getEnumParentId();

        /// <summary>
        /// constructor
        /// </summary>
        public WPDcontentBase(IPortableDeviceContent ct)
        {
            m_ct = ct;
        }
        /// <summary>
        /// destructor
        /// </summary>
        ~WPDcontentBase()
        {
            // Dispose does not suppress the finalizer, so Close can run twice. It must stay
            // harmless on a second call.
            Close();
        }
        /// <summary>
        /// (IDisposable)
        /// </summary>
        public void Dispose()
        {
            Close();
        }

        /// <summary>
        /// libère les ref com
        /// peut être appellé avant destruction
        /// </summary>
        public virtual void Close()
        {
            // on détruit pas immédiatement car peut être intérrogé partiellement par un thread ?
            emptyObjects();
            // The null check and reset make a repeated Close a no-op for the handle.
            if (m_ct != null)
            {
                Marshal.FinalReleaseComObject(m_ct);
                m_ct = null;
            }
        }

        /// <summary>
        /// renvoie la liste des répertoires (brows lazy)
        /// </summary>
        public List<WPDcontentFolder> GetFolders()
        {
            if (m_arrFolders == null)
            {
                // The list returned is the internal one. It is disposed and dropped on Close or
                // emptyObjects.
                browseObjects();
            }
            if (m_arrFolders == null)
            {
                return new List<WPDcontentFolder>();
            }
            return m_arrFolders;
        }
        /// <summary>
        /// renvoie la liste des fichiers des répertoires (brows lazy)
        /// </summary>
        public List<WPDcontentFile> GetFiles()
        {
            if (m_arrFiles == null)
            {
                browseObjects();
            }
            if (m_arrFiles == null)
            {
                return new List<WPDcontentFile>();
            }
            return m_arrFiles;
        }
        /// <summary>
        /// détruit les objets, peut être appellé avant libération de l'objet wpd content
        /// permet la correcte interrogation du thread supérieur
        /// </summary>
        private void emptyObjects()
        {
            if (m_arrFolders != null)
            {
                foreach (WPDcontentFolder folder in m_arrFolders)
                {
                    // Disposing each child closes its loaded subtree recursively.
                    folder.Dispose();
                }
                m_arrFolders = null;
            }
            if (m_arrFiles != null)
            {
                foreach (WPDcontentFile file in m_arrFiles)
                {
                    file.Dispose();
                }
                m_arrFiles = null;
            }
        }

        /// <summary>
        /// reset du com calls : auto on com exceptions
        /// </summary>
        public void ctPropagate(IPortableDeviceContent ct)
        {
            // Pushes a reopened handle through the whole loaded tree so that no child keeps the
            // released one.
            m_ct = ct;
            if (m_arrFolders != null)
            {
                foreach (WPDcontentFolder folder in m_arrFolders)
                {
                    folder.ctPropagate(ct);
                }
            }
            if (m_arrFiles != null)
            {
                foreach (WPDcontentFile file in m_arrFiles)
                {
                    file.ctPropagate(ct);
                }
            }
        }
        /// <summary>
        /// reset du com calls : auto on com exceptions
        /// </summary>
        public abstract void ctReopen();

        public bool hasDetectedContent {
            get {
                lock (this)
                {
                    // After a browse, the answer comes from the lists, and m_arrFiles is always
                    // set together with m_arrFolders. Otherwise only one id is fetched, which
                    // avoids a full scan.
                    if (m_arrFolders != null) {
                        // test fichiers//dossiers si déjà exécutés
                        return m_arrFiles.Count > 0 || m_arrFolders.Count > 0;
                    } else if (_hasDetectedContent != null) {
                        // déjà fait value = non directory scan test
                        return (bool)_hasDetectedContent;
                    } else {
                        // parcours seul le 1er si jamais exécuté
                        IPortableDeviceProperties properties = null;
                        IEnumPortableDeviceObjectIDs objectIds = null;
                        try
                        {
                            ctProperties(out properties);
                            ctEnum(out objectIds);

                            uint numFetched = 0;
                            string objectId;
                            objectIds.Next(1, out objectId, ref numFetched);
                            if (numFetched <= 0)
                            {
                                _hasDetectedContent = false;
                                return false;
                            }
                        }
                        finally
                        {
                            if (properties != null)
                            {
                                Marshal.FinalReleaseComObject(properties);
                            }
                            if (objectIds != null)
                            {
                                Marshal.FinalReleaseComObject(objectIds);
                            }
                        }
                        _hasDetectedContent = true;
                        return true;
                    }
                }
            }
        }

        private void ctProperties(out IPortableDeviceProperties properties)
        {
            // On a stale RCW or a device COM error, reopen once and retry. A second failure
            // propagates. InvalidComObjectException is not a COMException, so both catches are
            // needed.
            try
            {
                m_ct.Properties(out properties);
            }
            catch (InvalidComObjectException)
            {
                ctReopen();
                m_ct.Properties(out properties);
            }
            catch (COMException)
            {
                ctReopen();
                m_ct.Properties(out properties);
            }
        }

        private void ctEnum(out IEnumPortableDeviceObjectIDs objectIds)
        {
            try
            {
                // Flags are 0 and the filter is null. The parent is "DEVICE" for the root or the
                // folder's object id.
                m_ct.EnumObjects(0, getEnumParentId(), null, out objectIds);
            }
            catch (InvalidComObjectException)
            {
                ctReopen();
                m_ct.EnumObjects(0, getEnumParentId(), null, out objectIds);
            }
            catch (COMException)
            {
                ctReopen();
                m_ct.EnumObjects(0, getEnumParentId(), null, out objectIds);
            }
        }

        /// <summary>
        /// exécute l'iteration des fichiers 
        /// </summary>
        private void browseObjects()
        {
            lock (this)
            {
                // The check runs under the lock, so concurrent callers browse once.
                if (m_arrFiles != null)
                {
                    return;
                }
                // Lists are built locally and published only at the end. An exception
                // mid-enumeration leaves the fields null, so the next call retries.
                List<WPDcontentFolder> arrFolders = new List<WPDcontentFolder>();
                List<WPDcontentFile> arrFiles = new List<WPDcontentFile>();
                IPortableDeviceProperties properties = null;
                IEnumPortableDeviceObjectIDs objectIds = null;
                try
                {
                    ctProperties(out properties);
                    ctEnum(out objectIds);

                    while (true)
                    {
                        uint numFetched = 0;
                        string objectId;
                        // Ids are fetched one at a time until Next returns none.
                        objectIds.Next(1, out objectId, ref numFetched);
                        if (numFetched <= 0)
                        {
                            break;
                        }
                        makeObject(properties, objectId, ref arrFolders, ref arrFiles);
                    }
                }
                finally
                {
                    if (properties != null)
                    {
                        Marshal.FinalReleaseComObject(properties);
                    }
                    if (objectIds != null)
                    {
                        Marshal.FinalReleaseComObject(objectIds);
                    }
                }
                m_arrFolders = arrFolders;
                m_arrFiles = arrFiles;
            }
        }

        /// <summary>
        /// The interop PROPVARIANT is opaque. It is copied to unmanaged memory and reread as
        /// PropVariant so the 8 bytes at offset 8 can be read as an OLE date. 0 is 30 Dec 1899
        /// midnight and 1.5 is 31 Dec 1899 noon. Out-of-range values make FromOADate throw, which
        /// the caller catches.
        /// </summary>
        private static System.DateTime IPortableDeviceValuesGetDate(IPortableDeviceValues values, _tagpropertykey key)
        {
            // récup d'un tableau 16 octets pour une structure avec double
            tag_inner_PROPVARIANT pv = new tag_inner_PROPVARIANT();
            values.GetValue(ref key, out pv);

            DateTime save;

            // convert manually pour les différents types & chopper les 8 octets
            IntPtr pNative = Marshal.AllocHGlobal(Marshal.SizeOf(pv));
            try
            {
                // fDeleteOld is false because the block was just allocated and holds nothing to
                // free.
                Marshal.StructureToPtr(pv, pNative, false);
                PropVariant pvm = (PropVariant)Marshal.PtrToStructure(pNative, typeof(PropVariant));
                save = DateTime.FromOADate(pvm.doubleValue);
            }
            finally
            {
                Marshal.FreeHGlobal(pNative);
            }
            return save;
        }


        /// <summary>
        /// dérive un fichier ou un répertoire depuis l'objet wpd
        /// appellé par enumObjects
        /// </summary>
        private void makeObject(IPortableDeviceProperties properties, string objectId
            , ref  List<WPDcontentFolder> arrFolders, ref List<WPDcontentFile> arrFiles)
        {
            IPortableDeviceKeyCollection keys = null;
            IPortableDeviceValues values = null;
            try
            {
                properties.GetSupportedProperties(objectId, out keys);
                properties.GetValues(objectId, keys, out values);
                // The name comes from WPD_OBJECT_NAME, then WPD_OBJECT_ORIGINAL_FILE_NAME, then
                // the object id. bIsOnlyOriginalName records that the first source gave nothing.
                string name = null;
                bool bIsOnlyOriginalName = false;
                try {
                    values.GetStringValue(ref PortableDeviceConstants.PortableDevicePKeys.WPD_OBJECT_NAME, out name);
                } catch {
                    // on ignore, idem samsung wpd_object_name inexistant
                }
                
                if (String.IsNullOrEmpty(name))
                {
                    bIsOnlyOriginalName = true;
                    try
                    {
                        values.GetStringValue(ref PortableDeviceConstants.PortableDevicePKeys.WPD_OBJECT_ORIGINAL_FILE_NAME, out name);
                    }
                    catch {
                        // on ignore, device sans wpd_object_original_file_name
                    }
                }
                if (String.IsNullOrEmpty(name))
                {
                    name = objectId;
                }
                System.Guid contentType;
                values.GetGuidValue(ref PortableDeviceConstants.PortableDevicePKeys.WPD_OBJECT_CONTENT_TYPE, out contentType);
                // Storages arrive as functional objects and are browsed like folders.
                if (contentType == PortableDeviceConstants.PortableDeviceGuids.WPD_CONTENT_TYPE_FOLDER
                        || contentType == PortableDeviceConstants.PortableDeviceGuids.WPD_CONTENT_TYPE_FUNCTIONAL_OBJECT)
                {
                    // répertoire
                    arrFolders.Add(new WPDcontentFolder(this, m_ct, objectId, name, contentType, Vpath));
                }
                else
                {
                    ArrayList arrExtsOk = App.AuthorizedExtensionList();

                    // Path.GetExtension keeps the dot, so the authorized list must hold upper-case
                    // entries such as ".JPG". The file is kept if the id, the name or, failing
                    // both, the original file name has an allowed extension.
                    string extId = Path.GetExtension(objectId).ToUpper();
                    if (!arrExtsOk.Contains(extId))
                    {
                        // ok  si 0001.JPG originalname = rep79.jpg
                        if (objectId == name || !arrExtsOk.Contains(Path.GetExtension(name).ToUpper()))
                        {
                            // 1) en 1er on regarde si on nous a donné pas 2 nom
                            // ..dans l'object original name (samsung ?)
                            if (!bIsOnlyOriginalName)
                            {
                                try
                                {
                                    // On success, name is replaced by the original file name, and
                                    // the file is listed under it.
                                    values.GetStringValue(ref PortableDeviceConstants.PortableDevicePKeys.WPD_OBJECT_ORIGINAL_FILE_NAME, out name);
                                    // si l'ext original est ok, on continue
                                    string extNameOri = Path.GetExtension(name).ToUpper();
                                    if (arrExtsOk.Contains(extNameOri))
                                    {
                                        // on continue
                                    }
                                    else
                                    {
                                        return;
                                    }
                                }
                                catch {
                                    // skip si pas de original (nom doit déclencher erreur file not exist)
                                    return;
                                }
                            } else
                            {
                                return;
                            }
                        }
                    }
                    // fichier image
                    // 200318 DateCreated plante sur le dernier device de test !
                    // une exception sur un seul device dans startup tronque la liste-> skip-> ko = open failed ..
                    // un device exclus -> ko à chaque fois -> unit failed
                    DateTime date_created;
                    try
                    {
                        date_created = IPortableDeviceValuesGetDate(values, PortableDeviceConstants.PortableDevicePKeys.WPD_OBJECT_DATE_CREATED);
                    } catch {
                        // si indisponible, on met la date à 0
                        date_created = Convert.ToDateTime(null);
                    }
                    arrFiles.Add(new WPDcontentFile(this, m_ct, objectId, name, contentType, Vpath, date_created));
                }
            }
            finally
            {
                // Released per object so a long enumeration does not pile up RCWs.
                if (keys != null)
                {
                    Marshal.FinalReleaseComObject(keys);
                }
                if (values != null)
                {
                    Marshal.FinalReleaseComObject(values);
                }
            }
        }

        /// <summary>
        /// renvoi true si le repertoire contient des images
        /// </summary>
        public bool hasImageFiles()
        {
            return true;
        }
        /// <summary>
        /// renvoi true si le repertoire contient des images
        /// </summary>
        public bool hasFiles
        {
            get
            {
                return hasImageFiles();
            }
        }
        /// <summary>
        /// renvoi true si l'objet ne contient rien
        /// !!! location sont des fichiers useless..donc hasFiles true si lock location !!!
        /// </summary>
        public bool hasFilesOrFolders
        {
            get
            {
                if (m_arrFiles == null)
                {
                    browseObjects();
                }
                if (m_arrFiles == null)
                {
                    return false;
                }
                // Safe from a null m_arrFolders because both lists are assigned together.
                return (m_arrFiles.Count > 0 || m_arrFolders.Count > 0);
            }
        }
        /// <summary>
        /// renvoi true si le repertoire contient des repertoire
        /// </summary>
        public bool hasFolders
        {
            get
            {
                if (m_arrFolders == null)
                {
                    browseObjects();
                }
                if (m_arrFolders == null)
                {
                    return false;
                }
                return m_arrFolders.Count > 0;
            }
        }
        /// <summary>
        /// Virtual path of this node. Folders append their id to their parent's path.
        /// </summary>
        public abstract string Vpath { get; }
    }
}
