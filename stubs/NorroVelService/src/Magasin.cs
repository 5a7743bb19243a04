// The stand-in of the back-end service NorroVelService.svc: its data store. One list per entity type, kept in the
// data folder as <Type>.xml (DataContractSerializer), so that what one run saves the next run reads. The data
// folder takes from the seed folder each file it lacks (all of them when new). Entities are found by their id property (Id, or the names below).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using Zenrotix.TelriTia.ServiceClient.Service;

namespace NorroVelService
{
    public class Magasin
    {
        private static readonly Dictionary<Type, string> NomsId = new Dictionary<Type, string>
        {
            { typeof(AlbumPhotographe), "AlbumPhotographeId" },
            { typeof(AlbumZenrotix), "AlbumZenrotixId" },
            { typeof(PrixAlbum), "PrixId" },
            { typeof(Vignette), "VignetteId" },
            { typeof(PhotographeConfig), "PhotId" },
        };

        private readonly string _Dossier;
        private readonly Dictionary<Type, IList> _Tables = new Dictionary<Type, IList>();

        public Magasin(string dossier, string dossierSeed)
        {
            _Dossier = dossier;
            Directory.CreateDirectory(dossier);
            if (Directory.Exists(dossierSeed))
                foreach (string f in Directory.GetFiles(dossierSeed, "*.xml"))
                    if (!File.Exists(Path.Combine(dossier, Path.GetFileName(f))))
                        File.Copy(f, Path.Combine(dossier, Path.GetFileName(f)));
        }

        public List<T> Liste<T>()
        {
            IList l;
            if (!_Tables.TryGetValue(typeof(T), out l))
            {
                string f = Fichier(typeof(T));
                if (File.Exists(f))
                    using (XmlReader r = XmlReader.Create(f))
                        l = (List<T>)new DataContractSerializer(typeof(List<T>)).ReadObject(r);
                _Tables[typeof(T)] = l = l ?? new List<T>();
            }
            return (List<T>)l;
        }

        public void Enregistrer<T>()
        {
            string tmp = Fichier(typeof(T)) + ".tmp";
            using (XmlWriter w = XmlWriter.Create(tmp, new XmlWriterSettings { Indent = true }))
                new DataContractSerializer(typeof(List<T>)).WriteObject(w, Liste<T>());
            File.Copy(tmp, Fichier(typeof(T)), true);
            File.Delete(tmp);
        }

        private string Fichier(Type t) { return Path.Combine(_Dossier, t.Name + ".xml"); }

        private static PropertyInfo ProprieteId(Type t)
        {
            for (Type b = t; b != null; b = b.BaseType)
                if (NomsId.ContainsKey(b)) return t.GetProperty(NomsId[b]);
            return t.GetProperty("Id");
        }

        public static int IdDe(object o)
        {
            object v = ProprieteId(o.GetType()).GetValue(o, null);
            return v == null ? 0 : Convert.ToInt32(v);
        }

        public static void FixerId(object o, int id) { ProprieteId(o.GetType()).SetValue(o, id, null); }

        public static T Copie<T>(T o)
        {
            if (o == null) return o;
            DataContractSerializer s = new DataContractSerializer(o.GetType());
            using (MemoryStream m = new MemoryStream())
            {
                s.WriteObject(m, o);
                m.Position = 0;
                return (T)s.ReadObject(m);
            }
        }

        /// <summary>The copies of the entities that match (all when p is null).</summary>
        public List<T> Trouver<T>(Predicate<T> p = null)
        {
            return Liste<T>().FindAll(p ?? (x => true)).ConvertAll(Copie);
        }

        public T Lire<T>(int id) { return Copie(Liste<T>().Find(x => IdDe(x) == id)); }

        public bool Existe<T>(Predicate<T> p) { return Liste<T>().Exists(p); }

        public int NouvelId<T>()
        {
            int max = 0;
            foreach (T x in Liste<T>()) max = Math.Max(max, IdDe(x));
            return max + 1;
        }

        /// <summary>Stores a copy of o under a new id, sets that id on o and returns it.</summary>
        public int Ajouter<T>(T o)
        {
            int id = NouvelId<T>();
            FixerId(o, id);
            Liste<T>().Add(Copie(o));
            Enregistrer<T>();
            return id;
        }

        /// <summary>Stores a copy of o as it is (for the types without an id).</summary>
        public void Inserer<T>(T o)
        {
            Liste<T>().Add(Copie(o));
            Enregistrer<T>();
        }

        /// <summary>Replaces the entity of o's id by o; false when there is none.</summary>
        public bool Modifier<T>(T o)
        {
            if (o == null) return false;
            int i = Liste<T>().FindIndex(x => IdDe(x) == IdDe(o));
            if (i < 0) return false;
            Liste<T>()[i] = Copie(o);
            Enregistrer<T>();
            return true;
        }

        /// <summary>Changes in place the entities that match; returns how many.</summary>
        public int Changer<T>(Predicate<T> p, Action<T> a)
        {
            List<T> l = Liste<T>().FindAll(p);
            l.ForEach(a);
            if (l.Count > 0) Enregistrer<T>();
            return l.Count;
        }

        public bool Changer<T>(int id, Action<T> a) { return Changer<T>(x => IdDe(x) == id, a) > 0; }

        public int Supprimer<T>(Predicate<T> p)
        {
            int n = Liste<T>().RemoveAll(p);
            if (n > 0) Enregistrer<T>();
            return n;
        }

        public bool Supprimer<T>(int id) { return Supprimer<T>(x => IdDe(x) == id) > 0; }

        public static string MD5De(byte[] data)
        {
            if (data == null) return null;
            StringBuilder sb = new StringBuilder();
            using (MD5 md5 = MD5.Create())
                foreach (byte b in md5.ComputeHash(data)) sb.Append(b.ToString("x2"));
            return sb.ToString();
        }
    }
}
