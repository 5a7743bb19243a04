/*
 * Looks up strings and objects in a primary ResourceManager and falls back to an optional second
 * manager when a key is missing. Lookup failures are logged through log4net and come back as null,
 * so callers test for null rather than catch. Translation builds keys as
 * formName.fieldName.Property, walks the instance fields of the form's runtime type, and sets the
 * matching properties through SetPropertyValue. For most images the translated string is itself a
 * second key, which is passed to GetDataImage or GetDataIcon. GetTranslationList collects numbered
 * keys into a sorted list.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;

using System.Resources;

using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Drawing.Drawing2D;

using log4net;

namespace Zenrotix.Tools
{
    public class Translator
    {
        private static readonly ILog LOGGER = LogManager.GetLogger(typeof(Translator));

        /// <summary>
        /// The primary source; every lookup tries it first.
        /// </summary>
        private ResourceManager _TranslatorManager;
        public ResourceManager TranslatorManager { get { return _TranslatorManager; } }

        // Images and strings not found in the translation files are looked up here.
        private ResourceManager _ResourceManagerGraphique;

        /// <summary>
        /// Can be set or replaced at any time; null turns the fallback off.
        /// </summary>
        public void SetResourceManagerGraphique(ResourceManager resourceManagerGraphique)
        {
            _ResourceManagerGraphique = resourceManagerGraphique;
        }

        public Translator(string ressourcesDirectory, string baseName)
        {
            // Looks for files with the root name baseName and the .resources extension, plus
            // culture variants, in the directory; null keeps the default resource set type.
            _TranslatorManager = ResourceManager.CreateFileBasedResourceManager(baseName, ressourcesDirectory, null);
        }

        public Translator(ResourceManager translatorManager)
        {
            _TranslatorManager = translatorManager;
        }

        public Translator(byte[] buffer)
        {
            string tempFile = "";
            // Draws random names until one does not exist in the temp directory, so Append below
            // never extends an existing file.
            do
            {
                tempFile = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(Path.GetRandomFileName()) + ".resources");
            }
            while (File.Exists(tempFile));

            // Append creates the file when it is absent, which the loop above makes sure of.
            FileStream fs = new FileStream(tempFile, FileMode.Append);
            fs.Write(buffer, 0, buffer.Length);
            fs.Close();

            // The random name without its extension is the base name, so the manager finds the
            // file just written.
            _TranslatorManager = ResourceManager.CreateFileBasedResourceManager(Path.GetFileNameWithoutExtension(tempFile), Path.GetTempPath(), typeof(ResXResourceSet));
        }

        /// <summary>
        /// Finds a public or non-public instance property by name and ignores a name that has no
        /// property. Any exception from the lookup or the setter is logged as ERRNO 6029, so one
        /// failing control does not stop a Translation pass.
        /// </summary>
        private void SetPropertyValue(object obj, string name, object val)
        {
            try
            {
                PropertyInfo propInfo = obj.GetType().GetProperty(name,
                                                                  BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                if (propInfo != null)
                {
                    propInfo.SetValue(obj, val, null);
                }
            }
            catch (Exception exc)
            {
                if (LOGGER.IsErrorEnabled) { LOGGER.Error("ERRNO 6029", exc); }
            }
        }

        /// <summary>
        /// Récupère la chaîne de caractère correspondant à l'id passé en paramètre
        /// </summary>
        /// <param name="name">Identifiant de la chaîne de caractère à recherche</param>
        /// <returns>Chaîne de caractère trouvée ou null</returns>
        public virtual string GetTranslation(string name)
        {
            string obj = null;
            try
            {
                // ResourceManager throws when no resource file exists for the culture; the
                // exception is logged and the fallback is still tried.
                obj = _TranslatorManager.GetString(name);
            }
            catch (Exception exc)
            {
                if (LOGGER.IsErrorEnabled) { LOGGER.Error("ERRNO 6030 : " + name, exc); }
            }
            // The fallback is consulted whenever the primary gave null, whether from a missing key
            // or from a logged exception.
            if (obj == null && _ResourceManagerGraphique != null)
            {
                try
                {
                    obj = _ResourceManagerGraphique.GetString(name);
                }
                catch (Exception exc)
                {
                    if (LOGGER.IsErrorEnabled) { LOGGER.Error("ERRNO 6030 : " + name, exc); }
                }
            }
            return obj;
        }

        /// <summary>
        /// Chaîne traduite formatée avec les arguments, ou null si l'id n'existe pas
        /// </summary>
        public virtual string GetTranslation(string name, params object[] args)
        {
            string val = GetTranslation(name);
            // A null args array returns the raw string; a call with only a name binds to the
            // single-parameter overload instead. Exceptions from string.Format, such as a
            // placeholder index beyond args, are not caught here.
            if (val == null || args == null)
                return val;
            return string.Format(val, args);
        }

        /// <summary>
        /// Chaîne traduite, ou la valeur par défaut si l'id n'existe pas
        /// </summary>
        public virtual string GetTranslationDflt(string name, string devDflt)
        {
            return GetTranslation(name) ?? devDflt;
        }

        public virtual string GetTranslationDflt(string name, string devDflt, params object[] args)
        {
            // The default also goes through string.Format, so its placeholders are filled from
            // args just like those of a found string.
            string val = GetTranslation(name) ?? devDflt;
            if (val == null || args == null)
                return val;
            return string.Format(val, args);
        }

        /// <summary>
        /// Liste des chaînes dont l'id suit le format donné (ex: "Prefixe{0:000}"), indexées par leur numéro
        /// </summary>
        public SortedList<int, string> GetTranslationList(string format)
        {
            SortedList<int, string> list = new SortedList<int, string>();
            // The prefix is everything before the first {0. A format without {0 keeps its whole
            // text as the prefix, and then no key can pass the reformat check below, so the list
            // comes back empty.
            int pos = format.IndexOf("{0");
            string prefix = (pos < 0) ? format : format.Substring(0, pos);
            try
            {
                // Keys come from the one set returned for CurrentUICulture (created if needed,
                // with parent cultures tried); keys that exist only in the fallback manager are
                // not listed.
                ResourceSet set = _TranslatorManager.GetResourceSet(System.Globalization.CultureInfo.CurrentUICulture, true, true);
                foreach (System.Collections.DictionaryEntry entry in set)
                {
                    string key = entry.Key as string;
                    int num;
                    // Reformatting rejects keys whose number is written another way: with
                    // Err{0:000}, Err007 becomes entry 7 but Err7 is skipped, because 7 reformats
                    // to Err007. The stored value is looked up again through GetTranslation rather
                    // than taken from the entry.
                    if (key != null && entry.Value is string && key.StartsWith(prefix) && int.TryParse(key.Substring(prefix.Length), out num)
                        && string.Format(format, num) == key)
                        list[num] = GetTranslation(key);
                }
            }
            catch (Exception exc)
            {
                if (LOGGER.IsErrorEnabled) { LOGGER.Error("ERRNO 6030 : " + format, exc); }
            }
            return list;
        }

        /// <summary>
        /// Récupère l'objet correspondant à l'id passé en paramètre
        /// </summary>
        /// <param name="name">Identifiant de l'objet à rechercher</param>
        /// <returns>Objet trouvé ou null</returns>
        public object GetData(string name)
        {
            object obj = null;

            // Returns null at once for a null name, for which ResourceManager.GetObject would
            // throw ArgumentNullException.
            if(name == null)
            {
                return obj;
            }

            try
            {
                obj = _TranslatorManager.GetObject(name);
            }
            catch (Exception exc)
            {
                if (LOGGER.IsErrorEnabled) { LOGGER.Error("ERRNO 6031", exc); }
            }
            if (obj == null && _ResourceManagerGraphique != null)
            {
                try
                {
                    obj = _ResourceManagerGraphique.GetObject(name);
                }
                catch (Exception exc)
                {
                    if (LOGGER.IsErrorEnabled) { LOGGER.Error("ERRNO 6031", exc); }
                }
            }
            return obj;
        }

        /// <summary>
        /// Récupère l'image correspondant à l'id passé en paramètre
        /// </summary>
        /// <param name="name">Identifiant de l'image à rechercher</param>
        /// <returns>Image trouvée ou null</returns>
        public Image GetDataImage(string name)
        {
            object obj = GetData(name);
            // An Icon is converted to a new Bitmap; any other object type gives null.
            if (obj is Image)
            {
                return (Image)obj;
            }
            else if (obj is Icon)
            {
                return ((Icon)obj).ToBitmap();
            }
            return null;
        }
        
        /// <summary>
        /// Récupère l'icône correspondant à l'id passé en paramètre
        /// </summary>
        /// <param name="name">Identifiant de l'icône à rechercher</param>
        /// <returns>Icône trouvée ou null</returns>
        public Icon GetDataIcon(string name)
        {
            object val = GetData(name);
            if (val == null)
            {
                return null;
            }

            if (val is Icon)
            {
                return (Icon)val;
            }
            
            // Any other value is converted only if IconConverter reports that it can; exceptions
            // from the conversion are not caught here.
            IconConverter ic = new IconConverter();
            if(ic.CanConvertFrom(val.GetType()))
            {
                return (Icon)ic.ConvertFrom(val);
            }
            return null;
        }

        public void Translation(object winForm)
        {
            // Uses the simple name of the runtime type, so a derived form looks up keys under its
            // own name.
            Translation(winForm, winForm.GetType().Name);
        }

        /// <summary>
        /// Traduit le formulaire avec les ids préfixés par formName (un formulaire dérivé peut reprendre les traductions de sa base)
        /// </summary>
        public void Translation(object winForm, string formName)
        {
            string Name_Text = "Text";
            string Name_Icon = "Icon";
            string Name_Image = "Image";
            string Name_ImageTransparentColor = "ImageTransparentColor";
            string Name_BackgroundImage = "BackgroundImage";
            string Name_ImageOver = "ImageOver";
            string Name_ImageOut = "ImageOut";
            string Name_ToolTipText = "ToolTipText";
            string Name_HeaderText = "HeaderText";
            

            Type formType = winForm.GetType();
            string sData = null;
            object oData = null;
                        
            // FORM
            if(winForm is Form)
            {
                // Form-level keys: Text is applied directly, while BackgroundImage and Icon hold
                // another resource name, which GetDataImage or GetDataIcon then resolves.
                if ((sData = GetTranslation(formName + "." + Name_Text)) != null)
                {
                    SetPropertyValue(winForm, Name_Text, sData);
                }
                if ((sData = GetTranslation(formName + "." + Name_BackgroundImage)) != null)
                {
                    Image image = GetDataImage(sData);
                    if (image != null)
                    {
                        SetPropertyValue(winForm, Name_BackgroundImage, image);
                    }
                }
                if ((sData = GetTranslation(formName + "." + Name_Icon)) != null)
                {
                    Icon icon = GetDataIcon(sData);
                    if (icon != null)
                    {
                        SetPropertyValue(winForm, Name_Icon, icon);
                    }
                }
            }

            // LOOPER FIELDS
            foreach (FieldInfo fieldInfo in formType.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
            {
                // GetFields returns the private fields declared on the runtime type itself, not
                // those declared in its base classes.
                object val = fieldInfo.GetValue(winForm);
                if (val != null)
                {
                    // Matching uses the exact full type name, so subclasses of these controls are
                    // not handled by these cases.
                    string sTypeName = val.GetType().ToString();
                    switch (sTypeName)
                    {
                        case "System.Windows.Forms.Label":
                        case "System.Windows.Forms.Button":
                        case "System.Windows.Forms.CheckBox":
                        case "System.Windows.Forms.TabPage":
                        case "System.Windows.Forms.RadioButton":
                        case "System.Windows.Forms.GroupBox":
                        case "System.Windows.Forms.RichTextBox":
                        case "System.Windows.Forms.ToolStripStatusLabel":
                        case "System.Windows.Forms.ToolStripLabel":
                            if ((sData = GetTranslation(formName + "." + fieldInfo.Name + "." + Name_Text)) != null)
                            {
                                SetPropertyValue(val, Name_Text, sData);
                            }
                            break;

                        case "System.Windows.Forms.ToolStripMenuItem":
                        case "System.Windows.Forms.ToolStripButton":
                            if ((sData = GetTranslation(formName + "." + fieldInfo.Name + "." + Name_Text)) != null)
                            {
                                SetPropertyValue(val, Name_Text, sData);
                            }
                            if ((sData = GetTranslation(formName + "." + fieldInfo.Name + "." + Name_ToolTipText)) != null)
                            {
                                SetPropertyValue(val, Name_ToolTipText, sData);
                            }
                            if ((sData = GetTranslation(formName + "." + fieldInfo.Name + "." + Name_Image)) != null)
                            {
                                Image image = GetDataImage(sData);
                                if (image != null)
                                {
                                    // The transparent colour is set before the image; a
                                    // ToolStripItem treats that colour in its image as
                                    // transparent.
                                    SetPropertyValue(val, Name_ImageTransparentColor, Color.FromArgb(64, 255, 64));
                                    SetPropertyValue(val, Name_Image, image);
                                }
                            }
                            break;

                        case "System.Windows.Forms.PictureBox":
                            if ((sData = GetTranslation(formName + "." + fieldInfo.Name + "." + Name_Image)) != null)
                            {
                                Image image = GetDataImage(sData);
                                if (image != null)
                                {
                                    SetPropertyValue(val, Name_Image, image);
                                }
                            }
                            if ((sData = GetTranslation(formName + "." + fieldInfo.Name + "." + Name_BackgroundImage)) != null)
                            {
                                Image image = GetDataImage(sData);
                                if (image != null)
                                {
                                    SetPropertyValue(val, Name_BackgroundImage, image);
                                }
                            }
                            break;

                        case "System.Windows.Forms.UserControl":
                            if ((sData = GetTranslation(formName + "." + fieldInfo.Name + "." + Name_BackgroundImage)) != null)
                            {
                                Image image = GetDataImage(sData);
                                if (image != null)
                                {
                                    SetPropertyValue(val, Name_BackgroundImage, image);
                                }
                            }
                            break;

                        case "System.Windows.Forms.ImageList":
                            // Images are numbered from 001. The list is cleared only if Image001
                            // exists, and loading stops at the first missing number, so Image001
                            // and Image002 followed by no Image003 loads two images. A name that
                            // resolves to no image is skipped without ending the loop.
                            if ((sData = GetTranslation(formName + "." + fieldInfo.Name + "." + Name_Image + "001")) != null)
                            {
                                ImageList ilist = (ImageList)val;
                                ilist.Images.Clear();
                                int iCpt = 1;
                                do
                                {
                                    Image image = GetDataImage(sData);
                                    if (image != null)
                                    {
                                        ilist.Images.Add(image, Color.FromArgb(64, 255, 64));
                                    }
                                    iCpt++;
                                }
                                while ((sData = GetTranslation(formName + "." + fieldInfo.Name + "." + Name_Image + iCpt.ToString("000"))) != null);
                            }
                            break;
                        case "System.Windows.Forms.DataGridViewTextBoxColumn":
                        case "System.Windows.Forms.DataGridViewCheckBoxColumn":
                        case "System.Windows.Forms.DataGridViewImageColumn":
                        case "System.Windows.Forms.DataGridViewButtonColumn":
                            // DataGridView columns only take a header text.
                            if ((sData = GetTranslation(formName + "." + fieldInfo.Name + "." + Name_HeaderText)) != null)
                            {
                                SetPropertyValue(val, Name_HeaderText, sData);
                            }
                            break;
                        case "Zenrotix.Drawing.CustomButton":
                            // Unlike the other image keys, ImageOver and ImageOut are read with
                            // GetData from the composed key itself, and the object is set without
                            // any type check.
                            if ((oData = GetData(formName + "." + fieldInfo.Name + "." + Name_ImageOver)) != null)
                            {
                                SetPropertyValue(val, Name_ImageOver, oData);
                            }
                            if ((oData = GetData(formName + "." + fieldInfo.Name + "." + Name_ImageOut)) != null)
                            {
                                SetPropertyValue(val, Name_ImageOut, oData);
                            }
                            if ((sData = GetTranslation(formName + "." + fieldInfo.Name + "." + Name_ToolTipText)) != null)
                            {
                                SetPropertyValue(val, Name_ToolTipText, sData);
                            }
                            break;
                    }
                }
            }
        }
    }
}
