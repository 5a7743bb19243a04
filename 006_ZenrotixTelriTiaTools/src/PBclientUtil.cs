using System;
using System.IO;
using System.Xml;
using System.Xml.XPath;

namespace Zenrotix.TelriTia.Tools
{
    /// <summary>
    /// Every method reports failure through its return value (false, null or an empty string)
    /// instead of throwing.
    /// </summary>
    public static class PBclientUtil 
    {
        #region " GESTION DES PARAMETRES EN CLIENT "

        /// <summary>
        /// méthode permettant de modifier un paramètre dans le fichier d'exe comme: "xxxx.exe.config"
        /// </summary>
        /// <param name="configFile">chemin + nom du fichier comme: googleAuth1.exe.config</param>
        /// <param name="appId">clé principale du fichier</param>
        /// <param name="key">paramètre que l'on souhaite modofier </param>
        /// <param name="value">nouvelle valeur</param>
        public static bool SetApplicationSettings(string configFile, string appId, string key, string value)
        {
            try
            {
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                // External resources referenced by the config file are not fetched while loading.
                doc.XmlResolver = null;
                doc.Load(configFile);

                System.Xml.XmlElement root = doc.DocumentElement;
                // key is evaluated as an XPath relative to the root. The single match must be an
                // attribute or text node, e.g. "appSettings/add[@key='x']/@value", because
                // assigning Value on an element throws and ends in false. A plain setting name
                // usually matches nothing and falls through to the next scenarios.
                System.Xml.XmlNodeList nodeList = root.SelectNodes(key);

                //first scenario //for AppSettings
                if (nodeList.Count == 1)
                {
                    //key exists - so we just need to update Value
                    nodeList[0].Value = value;
                    //save updated document
                    doc.Save(configFile);
                    return true;
                }

                //2nd scenario ==> 2nd 'standard' approach <setting name='xxx' serializeAs="String">
                nodeList = root.SelectNodes("/configuration/applicationSettings/" + appId + ".Properties.Settings/setting");
                // Looks only in the section named "<appId>.Properties.Settings". The name
                // attribute is compared case-insensitively, and only the first matching setting is
                // changed.
                foreach (System.Xml.XmlNode nodeCur in nodeList)
                {
                    // A setting element without a name attribute throws here, and the method
                    // returns false.
                    if (nodeCur.Attributes["name"].Value.ToUpper() == key.ToUpper())
                    {
                        System.Xml.XmlNode nodeCurValue = null;
                        if (nodeCur.HasChildNodes)
                        {
                            System.Xml.XmlNodeList nodeListValue = nodeCur.SelectNodes("value");
                            if (nodeListValue.Count > 0)
                            {
                                nodeCurValue = nodeListValue[0];
                                if (nodeCurValue.HasChildNodes)
                                {
                                    nodeCurValue.FirstChild.Value = value;
                                }
                                else
                                {
                                    nodeCurValue.InnerText = value;
                                }
                                //save updated document
                                doc.Save(configFile);
                                return true;
                            }
                        }

                        // si on est ici c'est que le paramètre existe dans le section "application.properties" mais sans la sous-clé "<VALUE>"
                        System.Xml.XmlNode nodeNewvalue = doc.CreateElement("value");
                        nodeNewvalue.InnerText = value;
                        nodeCur.AppendChild(nodeNewvalue);
                        //save updated document
                        doc.Save(configFile);
                        return true;
                    }
                }

                //2nd scenario ==> 3rd 'standard' approach "<applicationSettings>"
                nodeList = root.SelectNodes("/configuration/applicationSettings/TelriTia.Properties.Settings");
                // A missing setting is always created in the TelriTia.Properties.Settings
                // section, whatever appId is. When that section is absent, nothing is saved and
                // false is returned.
                if (nodeList.Count > 0)
                {
                    //on crée le paramètre
                    System.Xml.XmlNode nodeNewsetting = doc.CreateElement("setting");
                    System.Xml.XmlAttribute attNameSetting = doc.CreateAttribute("name");
                    attNameSetting.Value = key;
                    nodeNewsetting.Attributes.Append(attNameSetting);	
                    attNameSetting = doc.CreateAttribute("serializeAs");
                    attNameSetting.Value = "String";
                    nodeNewsetting.Attributes.Append(attNameSetting);	
                    //on crée la sous-clé "<value>"
                    System.Xml.XmlNode nodeNewvalue = doc.CreateElement("value");
                    nodeNewvalue.InnerText = value;
                    nodeNewsetting.AppendChild(nodeNewvalue);	
                    //on ajoute le paramètre dans le document
                    nodeList[0].AppendChild(nodeNewsetting);	
                    //save updated document
                    doc.Save(configFile);
                    //return
                    return true;
                }
            }
            catch 
            {
            }

            // Reached both when nothing matched and after any failure, such as a missing file,
            // malformed XML or an invalid XPath key. The file is written only on the paths that
            // return true.
            return false;
        }


        /// <summary>
        /// retourne un paramètre spécifique de la section <appSettings>
        /// </summary>
        /// <param name="configFile">chemin + nom du fichier de configuration</param>
        /// <param name="key">clé du paramètre recherché</param>
        /// <returns>valeur demandée</returns>
        public static string GetApplicationSettings(string configFile, string key)
        {
            string  value = null;
            //on met en variables le nom du fichier à ouvrir et verfier
            string filepath = configFile;
            //on met en variable les différentes clés de recherche.
            string xKeyName = "key";
            // Reads only entries of the form <add key="..." value="..."/> under
            // /configuration/appSettings.
            string xKeyValue = "value";
            string xKeyRootName = "add";
            string xPathExpression = "/configuration/appSettings/" + xKeyRootName;

            try
            {
                //on charge le document xml
                XmlDocument document = new XmlDocument();
                document.XmlResolver = null;
                document.Load(filepath);
                //on déclare l'objet navigator
                XPathNavigator navigator = document.CreateNavigator();
                XPathNodeIterator navIterator;
                //on cherche toute la section appSettings
                XPathExpression xPathExpress = navigator.Compile(xPathExpression);
                //on crée un iterator
                navIterator = navigator.Select(xPathExpress);
                //on crée un état pour vérifier si la section a été trouvée.
                bool bFound = false;
                //on boucle sur l'ensemble de l'arbre.
                while (navIterator.MoveNext())
                {
                    //on récupère le nom
                    string nomtrouvé = navIterator.Current.GetAttribute(xKeyName, navigator.LookupNamespace(navigator.Prefix));
                    //si le nom est  a le bon on le tranforme en string
                    if (key.Equals(nomtrouvé.ToString()))
                    {
                        //on indique que l'on a trouvé la section désirée
                        bFound = true;
                        //on se déplace sur le premier attribut
                        navIterator.Current.MoveToFirstAttribute();
                        // Scans the attributes of the matched add element; the first one named
                        // "value" wins.
                        do
                        {
                            //dans la section on vérifie si la clé name correspond
                            if (navIterator.Current.Name.Equals(xKeyValue))
                            {
                                //on boucle sur le on récupère les info
                                value = navIterator.Current.Value;
                                //on sort
                                break;
                            }
                        } while (navIterator.Current.MoveToNextAttribute());
                    }
                    // Stops at the first add whose key matches exactly and case-sensitively, so
                    // later duplicates are ignored. When that entry has no value attribute, null
                    // is returned.
                    if (bFound) 
                        break;
                }
            }
            catch 
            {
                // A null key, an unreadable file or malformed XML all give null, the same result
                // as an absent key.
                return null;
            }
            return value;
        }

        /// <summary>
        /// retourne un nom de fichier vide dans le repertoire demandé
        /// </summary>
        /// <param name="sDirectory">nom du repertoire ou il faut crée le fichier</param>
        /// <param name="iNbTentatives">nb tentatives</param>
        /// <param name="bCreateFile">indique qu'il faut crée le fichier pour le réserver de suite</param>
        /// <returns></returns>
        public static string CreateTempFile(string sDirectory, int iNbTentatives, bool bCreateFile)
        {
            // The directory is created even when the file itself is not.
            try
            {
                //on verifie l'existence du répertoire
                if (!System.IO.Directory.Exists(sDirectory))
                        System.IO.Directory.CreateDirectory(sDirectory);

                //on boucle sur le nb de tentatives afin de trouver un nom de fichier
                for (int i=0; i<iNbTentatives; i++)
                {
                    //on rempli le nom du fichier afin de vérifier
                    string sFilePath = System.IO.Path.Combine(sDirectory, (System.DateTime.Now.Ticks + i).ToString() + ".tmp");
                    //on crée l'objet
                    System.IO.FileInfo oFic = new FileInfo(sFilePath);
                    //on vérifie que le fichier n'existe pas sinon ok
                    if (oFic.Exists == true)
                        continue;
                    //on indique qu'il faut creer le fichier          
                    if (bCreateFile == true)
                        oFic.Create().Dispose();
                    //on retourne le nom du fichier
                    return sFilePath;
                }
                // Also returned at once when iNbTentatives is 0 or less, because no attempt is
                // made.
                return "";
            }
            catch (System.Exception)
            {
                return "";
            }
            finally
            {
                GC.Collect();
            }
        }

        /// <summary>
        /// crée un fichier dans un repertoire donné avec des tentatives
        /// </summary>
        /// <param name="sDirectory">nom du repertiore cible</param>
        /// <returns>number of tentatives is 8 & the file is not created</returns>
        public static string CreateTempFile(string sDirectory)
        {
            // With false, only a free name is returned and nothing is reserved on disk.
            return PBclientUtil.CreateTempFile(sDirectory, 8, false);
        }

        /// <summary>
        /// supprime tous les fichiers du repertoire
        /// </summary>
        /// <param name="sDirectory"></param>
        /// <returns></returns>
        public static bool DeleteAllTempFile(string sDirectory)
        {
            try
            {
                System.IO.DirectoryInfo objRepertoire;

                objRepertoire = new System.IO.DirectoryInfo(sDirectory);
                // Deletes every file in the top-level directory whatever its extension;
                // subdirectories are left alone.
                foreach (System.IO.FileInfo objfichier in objRepertoire.GetFiles())
                {
                    objfichier.Delete();
                }

                return true;
            }
            catch (System.Exception)
            {
                // A missing directory, or a file that cannot be deleted (in use or read-only),
                // gives false. Files after the failing one are left in place.
                return false;
            }
        }
        #endregion
    }
}
