/*
 * Saves and reads objects in files. XMLSerializer reads an object of a given type from XML.
 * BinarySerializer writes and reads objects with BinaryFormatter, rewriting the assembly names
 * stored in the stream to chosen full names before types are resolved. LanguagePackager lists
 * language package folders.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

namespace Zenrotix.Tools
{
    public static class XMLSerializer
    {
        public static object Deserialize(string file, Type type)
        {
            using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read))
                return new XmlSerializer(type).Deserialize(fs);
        }
    }

    /// <summary>
    /// Objects saved to a file with the BinaryFormatter.
    /// </summary>
    public static class BinarySerializer
    {
        public static void Serialize(string file, object obj)
        {
            // FileMode.Create overwrites any existing file.
            using (FileStream fs = new FileStream(file, FileMode.Create, FileAccess.Write))
                new BinaryFormatter().Serialize(fs, obj);
        }

        public static object Deserialize(string file)
        {
            // With no assembly names, the binder rewrites nothing and types resolve by the names
            // stored in the file.
            return Deserialize(file, new string[0]);
        }

        /// <summary>
        /// The types of the assemblies named (full names) are read from these versions, whatever version wrote the file.
        /// </summary>
        public static object Deserialize(string file, params string[] assemblies)
        {
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Binder = new VersionBinder(assemblies);
            using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read))
                return formatter.Deserialize(fs);
        }

        private class VersionBinder : SerializationBinder
        {
            private readonly string[] m_assemblies;

            public VersionBinder(string[] assemblies)
            {
                m_assemblies = assemblies;
            }

            public override Type BindToType(string assemblyName, string typeName)
            {
                foreach (string asm in m_assemblies)
                {
                    // Only the simple name of each given full name is searched for in the stream's
                    // names.
                    string shortName = new System.Reflection.AssemblyName(asm).Name;
                    // The lookbehind keeps "Name" from matching inside a longer name such as
                    // "Other.Name". The [^,\]] classes keep each part within one assembly name,
                    // including those of generic arguments inside brackets.
                    Regex rgx = new Regex(@"(?<![\w.])" + Regex.Escape(shortName) + @", Version=[^,\]]+, Culture=[^,\]]+, PublicKeyToken=[^,\]]+");
                    // typeName is rewritten too, because it carries the assembly names of generic
                    // type arguments.
                    assemblyName = rgx.Replace(assemblyName, asm);
                    typeName = rgx.Replace(typeName, asm);
                }
                // Type.GetType returns null when the type cannot be resolved.
                return Type.GetType(typeName + ", " + assemblyName);
            }
        }
    }

    public static class LanguagePackager
    {
        /// <summary>
        /// Language packages: one sub-folder each, named by the language.
        /// </summary>
        public static System.Collections.Generic.List<Package> List(string dir)
        {
            System.Collections.Generic.List<Package> packages = new System.Collections.Generic.List<Package>();
            // A missing folder gives an empty list.
            if (Directory.Exists(dir))
                foreach (string sub in Directory.GetDirectories(dir))
                    packages.Add(new Package(Path.GetFileName(sub), sub));
            return packages;
        }
    }
}
