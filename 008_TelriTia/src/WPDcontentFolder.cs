using PortableDeviceApiLib;
using System;

namespace TelriTia
{
    /// <summary>
    /// extension du content wpd au repertoire
    /// (root photos)
    /// </summary>
    public class WPDcontentFolder : WPDcontentBase
    {
        /// <summary>
        /// Kept so ctReopen can climb to the device root, which reopens and propagates the new
        /// handle down.
        /// </summary>
        private WPDcontentBase m_ctParent;
        private string m_id;
        private string m_name;
        private string m_parentPath;
        private Guid m_ctType;
        /// <summary>
        /// constructor
        /// </summary>
        public WPDcontentFolder(WPDcontentBase ctParent, IPortableDeviceContent ct, string id, string name, Guid ctType, string parentPath) : base(ct) {
            m_id = id;
            m_name = name;
            m_ctType = ctType;
            m_parentPath = parentPath;
            m_ctParent = ctParent;
        }
        /// <summary>
        /// destructor
        /// </summary>
        ~WPDcontentFolder()
        {
            Close();
        }
        /** (WPDcontentBase override) */
        public override void Close()
        {
            m_ctParent = null;
            base.Close();
        }

        /// <summary>
        /// renvoi l'identifiant du répertoire (ObjectId)
        /// </summary>
        public string id { get { return m_id; } }
        /// <summary>
        /// renvoi le nom du répertoire
        /// </summary>
        public string name { get { return m_name; } }
        /// <summary>
        /// renvoi le type de contenu du répertoire
        /// </summary>
        public Guid ctType { get { return m_ctType; } }

        /// <summary>
        /// Get enum parentId
        /// </summary>
        protected override string getEnumParentId()
        { 
            // Children are enumerated under this folder's object id.
            return m_id;
        }

        public override string Vpath
        {
            get
            {
                return m_parentPath + @"/" + m_id;
            }
        }

        public override void ctReopen()
        {
            m_ct = null;
            // After Close the parent is null, so a reopen then throws NullReferenceException.
            m_ctParent.ctReopen(); // va propager à tous si nécessaire
        }
    }
}
