using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Management;
using System.Globalization;
using log4net;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;


namespace Zenrotix.Tools
{
    /// <summary>
    /// Utilitaire divers offrant des services de manipulation de chaine, nombre ...
    /// </summary>
    public class Util
    {
        #region Commun

        private static readonly ILog LOGGER = LogManager.GetLogger(typeof(Util));

        private static Random random = null;

        // Constantes de prévisualisation
        public const int PAGE_COVER_FIRST_EXT = 0;
        public const int PAGE_COVER_LAST_EXT = 9999;

        #region Constructors

        public Util()
        {
        }

        #endregion

        #endregion

        #region Require Methods

        /// <summary>
        /// Checks a required condition.
        /// </summary>
        /// <param name="truth">Condition.</param>
        /// <exception cref="System.InvalidOperationException">Thrown when a required
        /// condition is not met.</exception>
        [System.Diagnostics.DebuggerStepThrough()]
        public static void Require(bool truth)
        {
            if (!truth)
            {
                throw new InvalidOperationException(string.Empty);
            }
        }

        /// <summary>
        /// Checks a required condition.
        /// </summary>
        /// <param name="truth">Condition.</param>
        /// <param name="message">Message.</param>
        /// <exception cref="System.InvalidOperationException">Thrown when a required
        /// condition is not met.</exception>
        [System.Diagnostics.DebuggerStepThrough()]
        public static void Require(bool truth, string message)
        {
            Util.RequireNotNullOrEmpty(message, "message");

            if (!truth)
            {
                throw new InvalidOperationException(message);
            }
        }

        /// <summary>
        /// Checks a required condition.
        /// </summary>
        /// <param name="truth">Condition.</param>
        /// <param name="exception">Exception.</param>
        /// <exception cref="System.Exception">Thrown when a required condition is
        /// not met.</exception>
        [System.Diagnostics.DebuggerStepThrough()]
        public static void Require(bool truth, Exception exception)
        {
            Util.RequireNotNull(exception, "exception");

            if (!truth)
            {
                throw exception;
            }
        }

        /// <summary>
        /// Checks that a specific string parameter is not null or empty.
        /// </summary>
        /// <param name="stringParameter">String parameter being validated.</param>
        /// <param name="parameterName">Name of the parameter being validated.</param>
        /// <exception cref="System.ArgumentNullException">Thrown when the specified
        /// string parameter is null.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">Thrown when the
        /// specified string parameter is empty.</exception>
        [System.Diagnostics.DebuggerStepThrough()]
        public static void RequireNotNullOrEmpty(string stringParameter, string parameterName)
        {
            if (stringParameter == null)
            {
                throw new ArgumentNullException(parameterName);
            }

            if (stringParameter.Length == 0)
            {
                throw new ArgumentOutOfRangeException(parameterName);
            }
        }

        /// <summary>
        /// Checks that a specific object parameter is not null.
        /// </summary>
        /// <param name="obj">Parameter being validated.</param>
        /// <param name="parameterName">Name of the parameter being validated.</param>
        /// <exception cref="System.ArgumentNullException">Thrown when the specified
        /// object parameter is null.</exception>
        [System.Diagnostics.DebuggerStepThrough()]
        public static void RequireNotNull(object obj, string parameterName)
        {
            if (obj == null)
            {
                throw new ArgumentNullException(parameterName);
            }
        }
      

        /// <summary>
        /// Checks a required method argument.
        /// </summary>
        /// <param name="truth">Condition.</param>
        /// <param name="parameterName">Parameter name.</param>
        /// <exception cref="System.ArgumentException">Thrown when a required method
        /// argument's condition is not met.</exception>
        [System.Diagnostics.DebuggerStepThrough()]
        public static void RequireArgument(bool truth, string parameterName)
        {
            RequireNotNullOrEmpty(parameterName, "parameterName");

            if (!truth)
            {
                throw new ArgumentException(parameterName);
            }
        }

        /// <summary>
        /// Checks a required method argument.
        /// </summary>
        /// <param name="truth">Condition.</param>
        /// <param name="paramName">Parameter name.</param>
        /// <param name="message">Argument exception message.</param>
        /// <exception cref="System.ArgumentException">Thrown when a required method
        /// argument's condition is not met.</exception>
        [System.Diagnostics.DebuggerStepThrough()]
        public static void RequireArgument(bool truth, string paramName, string message)
        {
            RequireNotNullOrEmpty(paramName, "paramName");
            RequireNotNullOrEmpty(message, "message");

            if (!truth)
            {
                throw new ArgumentException(message, paramName);
            }
        }

        /// <summary>
        /// Checks a required method argument range.
        /// </summary>
        /// <param name="truth">Condition.</param>
        /// <param name="parameterName">Parameter name.</param>
        /// <exception cref="System.ArgumentOutOfRangeException">Thrown when a method
        /// argument's required range condition is not met.</exception>
        [System.Diagnostics.DebuggerStepThrough()]
        public static void RequireArgumentRange(bool truth, string parameterName)
        {
            RequireNotNullOrEmpty(parameterName, "parameterName");

            if (!truth)
            {
                throw new ArgumentOutOfRangeException(parameterName);
            }
        }

        /// <summary>
        /// Checks a required method argument range.
        /// </summary>
        /// <param name="truth">Condition.</param>
        /// <param name="paramName">Parameter name.</param>
        /// <param name="message">Argument exception message.</param>
        /// <exception cref="System.ArgumentOutOfRangeException">Thrown when a method
        /// argument's required range condition is not met.</exception>
        [System.Diagnostics.DebuggerStepThrough()]
        public static void RequireArgumentRange(bool truth, string paramName, string message)
        {
            RequireNotNullOrEmpty(paramName, "paramName");
            RequireNotNullOrEmpty(message, "message");

            if (!truth)
            {
                throw new ArgumentOutOfRangeException(message, paramName);
            }
        }
        #endregion

        #region Helper Methods

        /// <summary>
        /// Sets a component to a specified value if that value is not null and not
        /// already set.
        /// </summary>
        /// <param name="location">Location.</param>
        /// <param name="value">Value.</param>
        /// <returns>True if the value is changed.</returns>
        public static bool InterlockedSetIfNotNull<T>(ref T location, T value)
            where T : class
        {
            // A null value throws ArgumentNullException even when location is already set.
            RequireNotNull((object) value, "value");

            // This plain read skips CompareExchange when location is already set. CompareExchange
            // still guards the race: it stores value only if location is still null. It returns
            // the previous content, so null means this call made the change. Returns false when
            // location was already set or another thread set it first.
            if (null == (object) location)
            {
                T result = System.Threading.Interlocked.CompareExchange(
                    ref location, value, default(T));

                return (null == (object) result);
            }

            return false;
        }

        /// <summary>
        /// Génération aléatoire d'un identifiant
        /// </summary>
        /// <param name="longueurMin">Longueur minimale de l'identifiant</param>
        /// <param name="longueurMax">Longueur maximale (exclue) de l'identifiant</param>
        /// <returns>Identifiant généré</returns>
        public static string GenererIdentifiant(int longueurMin, int longueurMax)
        {
            string identifiant = "";

            if (random == null)
            {
                // The modulo keeps the tick count within int range, so the cast cannot overflow.
                // The generator is created once and reused, so later calls continue the same
                // sequence instead of reseeding from the clock.
                random = new Random((int)(DateTime.Now.Ticks % Int32.MaxValue));
            }

            // longueurMax is exclusive: (8, 12) gives 8 to 11 characters. Equal bounds give
            // exactly that length. A minimum above the maximum makes Random.Next throw
            // ArgumentOutOfRangeException.
            int longueur = random.Next(longueurMin, longueurMax);
            for (int i = 0; i < longueur; i++)
            {
                // Each character is a lowercase letter, an uppercase letter or a digit, with equal
                // chance. Next(3) only returns 0 to 2, so default only shares case 2's code.
                switch (random.Next(3))
                {
                    case 0: // Caractère minuscule
                        // 97 to 122 are the ASCII codes 'a' to 'z'. Likewise 65 to 90 give 'A' to
                        // 'Z', and 48 to 57 give '0' to '9'.
                        int codeMin = random.Next(26) + 97;
                        identifiant += Convert.ToString(Convert.ToChar(codeMin));
                        break;

                    case 1: // Caractère Majuscule
                        int codeMax = random.Next(26) + 65;
                        identifiant += Convert.ToString(Convert.ToChar(codeMax));
                        break;


                    case 2: // Chiffre
                    default:
                        int chiffre = random.Next(10) + 48;
                        identifiant += Convert.ToString(Convert.ToChar(chiffre));
                        break;
                }


            }

            return identifiant;
        }

        /// <summary>
        /// XORs text with key repeated to text's length; a longer key is cut to that length.
        /// Example: a 5-byte text with key {k0, k1} uses k0 k1 k0 k1 k0. The result always has
        /// text's length. A non-empty text needs a non-empty key, otherwise key[0] throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static Byte[] XOR(Byte[] text, Byte[] key)
        {
            Byte[] keyComplete = new Byte[text.Length];

            Byte[] result = new Byte[text.Length];

            if (key.Length > text.Length)
            {
                for (int i = 0; i < text.Length; i++)
                {
                    keyComplete[i] = key[i];
                }
            }
            else
            {
                // On complete la cle
                for (int i = 0; i < key.Length; i++)
                {
                    keyComplete[i] = key[i];
                }

                // Puis on répète cle
                int newInd = 0;
                // newInd wraps back to 0, so keyComplete[i] equals key[i % key.Length]. When the
                // two lengths are equal this loop does not run.
                for (int i = key.Length; i < keyComplete.Length; i++)
                {
                    keyComplete[i] = key[newInd];
                    newInd++;
                    if (newInd >= key.Length)
                    {
                        newInd = 0;
                    }
                }
            }

            for (int i = 0; i < text.Length; i++)
            {
                int textInt = Convert.ToInt32(text[i]);
                int keyInt = Convert.ToInt32(keyComplete[i]);
                int resultInt = textInt ^ keyInt;
                // XOR of two values in 0 to 255 stays in that range, so Convert.ToByte cannot
                // overflow.
                result[i] = Convert.ToByte(resultInt);
            }

            return result;
        }

        /// <summary>
        /// Both strings become UTF-16 little-endian bytes, two per character. The key therefore
        /// repeats byte by byte, and the result is decoded back as UTF-16.
        /// </summary>
        public static String XOR(String text, String key)
        {
            Byte[] textBytes = Encoding.Unicode.GetBytes(text);
            Byte[] keyBytes = Encoding.Unicode.GetBytes(key);
            Byte[] resultBytes = XOR(textBytes, keyBytes);

            String result = Encoding.Unicode.GetString(resultBytes);

            return result;
        }

        /// <summary>
        /// Encrypting and decrypting are the same XOR with a key that depends only on the login. A
        /// value produced under one login is decoded with a different key under another login.
        /// </summary>
        public static string CrypterMotDePasse(string login, string password)
        {
            return XOR(password, Hash.Generer(login, HashTypes.SHA512));
        }

        public static string DecrypterMotDePasse(string login, string password)
        {
            return XOR(password, Hash.Generer(login, HashTypes.SHA512));
        }

        private const String PREFIXE_APPEL_SERVICE_PASSWORD = "V1_";
        private const String SUFFIXE_APPEL_SERVICE_PASSWORD = "_V1";

        public static String CrypterMotDePasseAppelService(String login, String password)
        {
            // Attention modifications correspondantes à effectuer dans ConnexionMgmt
            if (password != null)
            {
                // The wrapping must match DecrypterMotDePasseAppelService and ConnexionMgmt.
                // Example: "abc" becomes "V1_abc_V1". A null password gives null.
                return PREFIXE_APPEL_SERVICE_PASSWORD + password + SUFFIXE_APPEL_SERVICE_PASSWORD;
            }
            return null;
        }

        public static String DecrypterMotDePasseAppelService(String login, String password)
        {
            // Attention modifications correspondantes à effectuer dans ConnexionMgmt
            int lenPrefix = PREFIXE_APPEL_SERVICE_PASSWORD.Length;
            int lenSufix = SUFFIXE_APPEL_SERVICE_PASSWORD.Length;
            // The length test requires at least one character between prefix and suffix. So
            // "V1__V1", an unwrapped value and null all give "" rather than null. Example:
            // "V1_abc_V1" has length 9, giving Substring(3, 9 - 6) = "abc".
            if (password != null && password.Length > lenPrefix + lenSufix && password.StartsWith(PREFIXE_APPEL_SERVICE_PASSWORD) && password.EndsWith(SUFFIXE_APPEL_SERVICE_PASSWORD))
            {
                password = password.Substring(PREFIXE_APPEL_SERVICE_PASSWORD.Length, password.Length-(PREFIXE_APPEL_SERVICE_PASSWORD.Length+ SUFFIXE_APPEL_SERVICE_PASSWORD.Length));
                return password;
            }
            return "";
        }

        /// <summary>
        /// permet de supprimer les accents d'une chaine de caractère
        /// </summary>
        /// <param name="chaine">La chaine à formater</param>
        /// <returns></returns>
        public static string SupprimerCaracteresAccentues(string chaine)
        {
            // The two strings are paired by position: each character of accents becomes the
            // character at the same index in sansAccents. They must stay the same length and in
            // step. Punctuation and symbols, including '-' and '_', all become 'X'.
            string accents = "ÀÁÂÃÄÅàáâãäåÒÓÔÕÖØòóôõöøÈÉÊËèéêëÌÍÎÏìíîïÙÚÛÜùúûüÿÑñÇç@°&~#\"'{([|`\\/)]=}+<>?,.;:§!%¨^*µ£$¤²-_€";
            string sansAccents = "AAAAAAaaaaaaOOOOOOooooooEEEEeeeeIIIIiiiiUUUUuuuuyNnCcXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX";

            char[] sAccents = sansAccents.ToCharArray();
            char[] tabAccents = accents.ToCharArray();


            // No replacement character appears in accents, so the order of replacements does not
            // change the result. A null chaine throws NullReferenceException.
            for (int i = 0; i < accents.Length; i++)
            {
                chaine = chaine.Replace(tabAccents[i].ToString(), sAccents[i].ToString());
            }
            return chaine;
        }

        public static string FormaterTextBoxDecimal(string chaine)
        {
            // Both '.' and ',' become the current culture's decimal separator, so a thousands
            // separator is turned into a decimal one too. Under fr-FR, "3.14" gives "3,14" and
            // "1,234.5" gives "1,234,5".
            string result = chaine.Replace(".", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
            result = result.Replace(",", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
            return result;
        }

        /// <summary>
        /// Meant as a KeyUp handler: Enter moves focus forward to the next tab-stop control of the
        /// parent. Nested controls are included, and there is no wrap past the last one. sender
        /// must be a Control with a parent.
        /// </summary>
        public static void txt_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                ((Control)sender).Parent.SelectNextControl((Control)sender, true, true, true, false);
            }
        }

        /// <summary>
        /// Applique un XOR avec la clé sur les premiers octets d'un fichier.
        /// Occupe le stream le temps de la manipulation.
        /// </summary>
        /// <param name="path">Chemin</param>
        /// <param name="key">Clé</param>
        public static bool SpeedXOR(String path, Byte[] key)
        {
            try
            {
                // Only the first 165 bytes are XORed in place, or the whole file if it is shorter.
                // A 100-byte file gives count 100, and an empty file gives 0, which still returns
                // true. Running it again with the same key restores the bytes, because XOR is its
                // own inverse. Any failure is logged and returns false.
                Int32 count = (Int32)Math.Min(165L, new FileInfo(path).Length);
                Byte[] text = Read(path, 0, count);  // Attention hack

                Byte[] result = XOR(text, key);

                Write(path, result, 0, count);  // Attention hack
            }
            catch (Exception e)
            {
                if (LOGGER.IsErrorEnabled) LOGGER.Error("ERRNO 6032", e);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Lit un fichier et renvoi le contenu en string.
        /// Occupe le stream le temps de la manipulation.
        /// </summary>
        /// <param name="path">Chemin du fichier</param>
        /// <returns>Le contenu retourne par le fichier</returns>
        public static Byte[] Read(String path)
        {
            // FileShare.ReadWrite lets other processes keep the file open for reading or writing
            // while it is read. Exactly the length seen at open is read, one byte at a time.
            FileStream f = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);

            Byte[] dataReturn = new Byte[f.Length];

            for (int i = 0; i < f.Length; i++)
            {
                dataReturn[i] = Convert.ToByte(f.ReadByte());
            }

            f.Close();
            return dataReturn;
        }

        /// <summary>
        /// Lit un fichier et renvoi le contenu en string.
        /// Occupe le stream le temps de la manipulation.
        /// </summary>
        /// <param name="path">Chemin du fichier</param>
        /// <returns>Le contenu retourne par le fichier</returns>
        public static Byte[] Read(String path, Int32 offset, Int32 count)
        {
            Byte[] dataReturn = new Byte[count];

            using (FileStream f = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                // offset is an index into the returned buffer, not a file position, so reading
                // always starts at byte 0 of the file. The buffer holds exactly count bytes, so
                // any offset other than 0 makes Read throw ArgumentException.
                f.Read(dataReturn, offset, count);
                f.Close();
            }

            return dataReturn;
        }

        /// <summary>
        /// Lit un fichier et renvoi le contenu en string.
        /// Occupe le stream le temps de la manipulation.
        /// </summary>
        /// <param name="path">Chemin du fichier</param>
        /// <returns>Le contenu retourne par le fichier</returns>
        public static Byte[] Read(Stream f)
        {
            // Reads f.Length bytes from the current position. The stream must support Length and
            // be positioned at the start; otherwise ReadByte returns -1 and Convert.ToByte throws
            // OverflowException. The caller keeps ownership of the stream; it is not closed here.
            Byte[] dataReturn = new Byte[f.Length];

            for (int i = 0; i < f.Length; i++)
            {
                dataReturn[i] = Convert.ToByte(f.ReadByte());
            }

            return dataReturn;
        }

        public static Byte[] Truncate(Byte[] array, Int32 start, Int32 length)
        {
            // Returns a copy of a slice, or null when the range falls outside the array. Example:
            // length 10, start 2, length 3 gives bytes 2, 3 and 4. start equal to the array length
            // with length 0 gives an empty array.
            if (array == null || array.Length < length || array.Length < start || start < 0 || length < 0 || start + length > array.Length)
            {
                return null;
            }
            Byte[] arrayReturned = new Byte[length];
            for (int i = start; i < start + length; i++)
            {

                arrayReturned[i - start] = array[i];
            }
            return arrayReturned;
        }

        /// <summary>
        /// array1's bytes come first, then array2's. Either argument being null throws
        /// NullReferenceException.
        /// </summary>
        public static Byte[] Merge(Byte[] array1, Byte[] array2)
        {
            Byte[] arrayReturned = new Byte[array1.Length + array2.Length];
            int i = 0;
            foreach (Byte b in array1)
            {
                arrayReturned[i] = b;
                i++;
            }
            foreach (Byte b in array2)
            {
                arrayReturned[i] = b;
                i++;
            }

            return arrayReturned;
        }

        /// <summary>
        /// Ecrit un fichier avec le contenu text.
        /// Occupe le stream le temps de la manipulation.
        /// </summary>
        /// <param name="path">Chemin</param>
        /// <param name="text">Texte a ecrire</param>
        public static void Write(String path, Byte[] text)
        {
            // FileMode.Create truncates an existing file, and FileShare.None blocks other access
            // until the finally closes it, even when a write fails.
            FileStream f = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None);

            try
            {
                for (int i = 0; i < text.Length; i++)
                {
                    f.WriteByte(text[i]);
                }
            }
            finally
            {
                f.Close();
            }
        }

        /// <summary>
        /// Ecrit un fichier avec le contenu text.
        /// Occupe le stream le temps de la manipulation.
        /// </summary>
        /// <param name="path">Chemin</param>
        /// <param name="text">Texte a ecrire</param>
        public static void Write(String path, Byte[] text, Int32 offset, int count)
        {
            // FileMode.Open requires an existing file and keeps its length. The write starts at
            // file position 0 and takes bytes from text[offset], so bytes after count are left
            // untouched. SpeedXOR relies on this to change only the head of the file.
            using (FileStream f = new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            {
                f.Write(text, offset, count);

                f.Close();
            }
        }

        /// <summary>
        /// permet de récupérer le nom UNC d'un chemin passé en paramètre
        /// </summary>
        /// <param name="path">le chemin dont on veut le nom UNC</param>
        /// <returns></returns>
        public static string GetUNCName(string path)
        {
            // Null, empty and all-space paths return null without querying WMI.
            if (path == null || path == "" || path.Replace(" ", "") == "")
            {
                return null;
            }
            // The root's separators become spaces and are trimmed, so "Z:\docs\a.pdf" gives "Z:".
            // A UNC input such as "\\server\share\x" gives "server share", which matches no disk,
            // so the method returns null.
            string diskRoot = Path.GetPathRoot(path).Replace(Path.DirectorySeparatorChar, ' ').Trim();
            string UNCReturned = null;
            try
            {
                // Backslashes and quotes are escaped because the root is placed inside a quoted
                // WQL string literal.
                string diskRootQuery = diskRoot.Replace("\\", "\\\\").Replace("'", "\\'");
                using (ManagementObjectSearcher mos =
                    new ManagementObjectSearcher("SELECT * FROM Win32_LogicalDisk WHERE Name = '" + diskRootQuery + "' AND DriveType = 4"))
                {
                    foreach (ManagementObject queryObj in mos.Get())
                    {
                        PropertyDataCollection pdc = queryObj.Properties;
                        String providedName = Convert.ToString(pdc["ProviderName"].Value);
                        if (providedName != null && providedName != "")
                        {
                            // Every occurrence of the root in the path is replaced by the provider
                            // name. For example, "Z:\docs\a.pdf" with provider "\\server\share"
                            // gives "\\server\share\docs\a.pdf". With no matching disk the result
                            // stays null, and any failure is logged and returns null.
                            UNCReturned = path.Replace(diskRoot, providedName);
                        }
                    }
                    mos.Dispose();
                }
            }
            catch (Exception e)
            {
                if (LOGGER.IsErrorEnabled) LOGGER.Error("ERRNO 6033", e);
                return null;
            }
            return UNCReturned;
        }

        /// <summary>
        /// Méthode permettant de récupérer la liste des
        /// fichiers contenus dans un répertoire
        /// </summary>
        /// <param name="path">Répertoire pour lequel on souhaite
        /// avoir la liste des fichiers contenus dans son arborscence</param>
        /// <param name="recusive">Indique si l'on souhaite faire
        /// une recherche récursive</param>
        public static List<string> GetFiles(string path, bool recusive)
        {
            List<string> lstFiles = new List<string>();

            // A null or missing directory yields an empty list instead of an exception. Access
            // errors while listing still propagate.
            if (path == null || !Directory.Exists(path))
            {
                return lstFiles;
            }

            // on récupère la liste de fichiers du répertoire spécifié
            string[] dirFiles = Directory.GetFiles(path);

            foreach (string dirFile in dirFiles)
            {
                lstFiles.Add(dirFile);
            }

            // on effectue la même opération dans les sous répertoires
            // d'une manière récursive si cela a été spécifié
            if (recusive)
            {
                string[] dirsDir = Directory.GetDirectories(path);

                foreach (string dirDir in dirsDir)
                {
                    // Depth-first: a directory's own files come before those of its
                    // subdirectories.
                    lstFiles.AddRange(GetFiles(dirDir, recusive).ToArray());
                }
            }

            return lstFiles;
        }

        /// <summary>
        /// Méthode permettant de copier la totalité d'un répertoire 
        /// </summary>
        /// <param name="Src">le répertoire à copier</param>
        /// <param name="Dst">le nouveau répertoire à créer</param>
        /// <param name="Recursive">indique la récursivité</param>
        public static void CopyDirectory(string Src, string Dst, bool Recursive)
        {
            // si dst ne se termine pas par un /, on le rajoute
            if (Dst[Dst.Length - 1] != Path.DirectorySeparatorChar)
                Dst += Path.DirectorySeparatorChar;

            // si le répertoire de destination n'existe pas, on le crée
            if (!Directory.Exists(Dst))
                Directory.CreateDirectory(Dst);

            // on récupère la liste des fichiers ou dossiers du répertoire 
            string[] FileSystemEntries = Directory.GetFileSystemEntries(Src);

            // pour chaque fichier ou sous répertoire ...
            foreach (string Element in FileSystemEntries)
            {
                if (Directory.Exists(Element) && Recursive != false)
                    // c'est un sous répertoire, s'il faut copier récursivement, 
                    // on fait appel à la même fonction
                    CopyDirectory(Element, Dst + Path.GetFileName(Element), Recursive);
                else if (!Directory.Exists(Element))
                    // c'est un fichier, on le copie tout simplement
                    File.Copy(Element, Dst + Path.GetFileName(Element), true);

            }
        }

        /// <summary>
        /// Méthode permettant de remplir un combobox
        /// avec la liste des imprimantes installées sur
        /// le poste de l'utilisateur
        /// </summary>
        /// <param name="cboImprimante"></param>
        public static bool RemplirComboImprimante(ComboBox cboImprimante)
        {
            try
            {
                // Cleared first, so a failure partway leaves only the printers added so far.
                cboImprimante.Items.Clear();

                // traitement pour récupérer la liste des
                // imprimantes installées sur le poste de l'utilisateur
                using (ManagementObjectSearcher mos = new ManagementObjectSearcher("SELECT * FROM Win32_Printer"))
                {
                    string imprDefaut = null;

                    foreach (ManagementObject queryObj in mos.Get())
                    {
                        PropertyDataCollection pdc = queryObj.Properties;

                        string isShared = null;
                        // A printer's share name is preferred over its local name; a printer with
                        // neither is left out.
                        if (pdc["ShareName"].Value != null)
                        {
                            isShared = Convert.ToString(pdc["ShareName"].Value);
                        }
                        else if (pdc["Name"].Value != null)
                        {
                            isShared = Convert.ToString(pdc["Name"].Value);
                        }


                        if (isShared != null)
                        {
                            cboImprimante.Items.Add(isShared);

                            // The code treats the bit with value 4 in Attributes as marking the
                            // default printer, and that entry is selected afterwards. If several
                            // are flagged, the last one wins.
                            if (Convert.ToInt32(Convert.ToUInt32(pdc["Attributes"].Value) & 4) == 4)
                            {
                                imprDefaut = isShared;
                            }
                        }
                    }

                    // sélection de l'imprimante par défaut sur le combobox
                    if (imprDefaut != null)
                    {
                        cboImprimante.SelectedItem = imprDefaut;
                    }

                    mos.Dispose();
                }

                // Returns false both when no printer is found and on any error, which is logged.
                if (cboImprimante.Items.Count == 0)
                {
                    // aucune imprimante trouvée, on ne peut pas lancer l'impression
                    return false;
                }
            }
            catch (Exception e)
            {
                if (LOGGER.IsErrorEnabled) LOGGER.Error("ERRNO 6034", e);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Méthode permettant de retourner le nom d'un format décrit à partir des informations
        /// de largeur et longueur, cette méthode permet l'inversion des valeurs
        /// en fonction de celles qui sont passées en paramètres
        /// </summary>
        /// <param name="prefix">informations préfixe du format (si on veut l'afficher)</param>
        /// <param name="largeur">information sur la largeur à afficher</param>
        /// <param name="longueur">information sur la longueur à afficher</param>
        /// <returns>le nom du format</returns>
        public static string NomFormatTirageSimple(string prefix, int largeur, int longueur)
        {
            string libAffichageFormat = "";

            // Premier affichage : Format XX
            libAffichageFormat = libAffichageFormat + (largeur < longueur ? largeur + "x" + longueur : longueur + "x" + largeur) + " ";

            // Deuxième affichage : prefix
            libAffichageFormat = libAffichageFormat + (prefix != "" && prefix != null ? prefix + " " : "");

            return libAffichageFormat;
        }

        /// <summary>
        /// Méthode permettant de retourner le nom d'un format décrit à partir des informations
        /// de largeur et longueur, cette méthode permet l'inversion des valeurs
        /// en fonction de celles qui sont passées en paramètres
        /// </summary>
        /// <param name="prefix">informations préfixe du format (si on veut l'afficher)</param>
        /// <param name="largeur">information sur la largeur à afficher</param>
        /// <param name="longueur">information sur la longueur à afficher</param>
        /// <returns>le nom du format</returns>
        public static string NomFormatTirageSimple(string prefix, int largeur, int longueur, string typePapier)
        {
            string libAffichageFormat = "";

            // Premier affichage : Format XX
            libAffichageFormat = libAffichageFormat + (largeur < longueur ? largeur + "x" + longueur : longueur + "x" + largeur) + " ";

            // Deuxième affichage : prefix
            libAffichageFormat = libAffichageFormat + (prefix != "" && prefix != null ? prefix + " " : "");

            // Affichage du typePapier
            libAffichageFormat = libAffichageFormat + (typePapier != null ? " " + typePapier : "");

            return libAffichageFormat;
        }

        /// <summary>
        /// Méthode permettant de retourner le nom d'un format décrit à partir de
        /// ses caractéristiques techniques, ainsi que les tarifs associés en fonction de leurs paliers
        /// les informations passées en paramètres s'affichent telles quelles sans annexe particulière,
        /// l'inversion des largeurs et longueurs doit être effectuée avant de faire appel à cette méthode
        /// </summary>
        /// <param name="channel">numéro de channel</param>
        /// <param name="libelle">libellé du format</param>
        /// <param name="prefixe">préfixe du format</param>
        /// <param name="largeur">largeur dans l'unité de mesure de la zone</param>
        /// <param name="longueur">longueur dans l'unité de mesure de la zone</param>
        /// <param name="txReduc">taux de réduction</param>
        /// <param name="txComp">taux de compression</param>
        /// <param name="typePapier">type du papier</param>
        /// <param name="packs">nombre du pack</param>
        /// <param name="lstPrix">liste des tarifs pour les paliers</param>
        /// <param name="palierMin">liste des paliers mini</param>
        /// <param name="palierMax">lsite des paliers maxi</param>
        /// <param name="libPack">libellé du mot pack</param>
        /// <returns></returns>
        public static string NomFormatTirageTechnique(int channel, string libelle, string prefixe, int largeur,
            int longueur, double txReduc, double txComp, string typePapier, int packs, double[] lstPrix,
            int[] palierMin, int[] palierMax, string libPack)
        {
            string libAffichageFormat = "";

            // Premier affichage : Channel
            if (channel != 0) libAffichageFormat = libAffichageFormat + channel + " ";

            // Deuxième affichage : libellé
            libAffichageFormat = libAffichageFormat + libelle + " ";

            // Troisième affichage : Largeur - longueur
            libAffichageFormat = libAffichageFormat + (largeur < longueur ? largeur + "x" + longueur : longueur + "x" + largeur) + " ";

            // Quatrième affichage : préfixe
            libAffichageFormat = libAffichageFormat + (prefixe != "" && prefixe != null ? prefixe + " " : "");

            // Cinquième affichage : taux de réduction et taux de compression
            if (channel != 0) libAffichageFormat = libAffichageFormat + txReduc.ToString("0.##") + "/" + txComp.ToString("0.##") + "(%)";

            // Sixième affichage : type du papier
            libAffichageFormat = libAffichageFormat + (typePapier != null ? " " + typePapier : "");

            if (lstPrix.Length != 0)
            {
                // Septièmes affichages : lecture des tarifs pour chaque palier
                for (int i = 0; i < lstPrix.Length; i++)
                {
                    double tarif = lstPrix[i];
                    int palMin = palierMin[i];
                    int palMax = palierMax[i];

                    // "C" formats the price in the current culture's currency.
                    libAffichageFormat = libAffichageFormat + " [" + tarif.ToString("C") + " : " + palMin + "-" + palMax + "]";
                }
            }
            else
            {
                libAffichageFormat = libAffichageFormat + " " + libPack + " " + packs;
            }

            return libAffichageFormat;
        }

        /// <summary>
        /// Méthode permettant de retourner le nom d'un channel d'un format agrandissement décrit à partir de
        /// ses caractéristiques techniques, les informations passées en paramètres
        /// s'affichent telles quelles sans annexe particulière,
        /// </summary>
        /// <param name="numero">numéro de channel</param>
        /// <param name="libelle">libellé du format</param>
        /// <param name="largeur">largeur dans l'unité de mesure de la zone</param>
        /// <param name="longueur">longueur dans l'unité de mesure de la zone</param>
        /// <param name="txReduc">taux de réduction</param>
        /// <param name="txComp">taux de compression</param>
        /// <param name="typePapier">type du papier</param>
        /// <param name="libMarge">libellé pour la marge inversée pour le pdv</param>
        /// <returns></returns>
        public static string NomChannelTechnique(int numero, string libelle, int largeur, int longueur,
            double txReduc, double txComp, bool marges, string typePapier, string libMarge)
        {
            string libAffichageChannel = "";

            // Premier affichage : numéro de channel
            libAffichageChannel = libAffichageChannel + numero.ToString() + " ";

            // Deuxième affichage : libellé
            libAffichageChannel = libAffichageChannel + libelle + " ";

            // Troisième affichage : Largeur - longueur
            libAffichageChannel = libAffichageChannel + (largeur > longueur ? longueur + "x" + largeur : largeur + "x" + longueur) + " ";

            // Quatrième affichage : taux de réduction
            libAffichageChannel = libAffichageChannel + txReduc.ToString("F") + "% ";

            // Cinquième affichage : taux de compression
            libAffichageChannel = libAffichageChannel + txComp.ToString("F") + "% ";

            // Sixième affichage : marges
            libAffichageChannel = libAffichageChannel + (marges ? libMarge : "") + " ";

            // Septième affichage : type du papier
            libAffichageChannel = libAffichageChannel + (typePapier != null ? typePapier : "");

            return libAffichageChannel;
        }

        /// <summary>
        /// Méthode permettant de remplir la liste des formats préétablis pour la valeur des
        /// largeurs de channels
        /// </summary>
        /// <param name="cboLargeur"></param>
        public static void RemplirComboLargeurChannel(ComboBox cboLargeur)
        {
            // A null combo is ignored.
            if (cboLargeur == null)
            {
                return;
            }

            // The items are boxed ints, so SelectedItem is an int, not a string.
            cboLargeur.Items.Clear();
            cboLargeur.Items.Add(82);
            cboLargeur.Items.Add(89);
            cboLargeur.Items.Add(102);
            cboLargeur.Items.Add(114);
            cboLargeur.Items.Add(117);
            cboLargeur.Items.Add(120);
            cboLargeur.Items.Add(127);
            cboLargeur.Items.Add(130);
            cboLargeur.Items.Add(152);
            cboLargeur.Items.Add(165);
            cboLargeur.Items.Add(178);
            cboLargeur.Items.Add(203);
            cboLargeur.Items.Add(210);
            cboLargeur.Items.Add(216);
            cboLargeur.Items.Add(240);
            cboLargeur.Items.Add(254);
            cboLargeur.Items.Add(279);
            cboLargeur.Items.Add(305);
        }

        /// <summary>
        /// Méthode permettant de convertir un array de byte en une string encodée en UTF8
        /// </summary>
        /// <param name="characters">la suite de byte que l'on souhaite convertir</param>
        /// <returns></returns>
        public static string UTF8ByteArrayToString(byte[] characters)
        {
            // A default UTF8Encoding replaces invalid bytes with U+FFFD instead of throwing, and a
            // leading byte order mark is kept as the character U+FEFF.
            UTF8Encoding encoding = new UTF8Encoding();
            string constructedString = encoding.GetString(characters);
            return constructedString;
        }

        /// <summary>
        /// Méthode permettant de convertir une string en array de byte encodé en UTF8
        /// </summary>
        /// <param name="pXmlString">la chaine que l'on souhaite convertir</param>
        /// <returns></returns>
        public static byte[] StringToUTF8ByteArray(string pXmlString)
        {
            // GetBytes emits no byte order mark.
            UTF8Encoding encoding = new UTF8Encoding();
            byte[] byteArray = encoding.GetBytes(pXmlString);
            return byteArray;
        }

        /// <summary>
        /// Méthode permettant de récupérer le nom de fichier d'un fichier à partir de
        /// son chemin complet et du chemin de base à retirer
        /// </summary>
        /// <param name="fullFileName">le nom complet du fichier (avec le chemin)</param>
        /// <param name="pathRoot">le chemin de base à supprimer</param>
        /// <returns>le chemin relatif du fichier</returns>
        public static string GetRelativeFileName(string fullFileName, string pathRoot)
        {
            // on récupère le nom du fichier
            string filename = Path.GetFileName(fullFileName);

            // on récupère le nom du chemin du fichier
            string pathDir = Path.GetDirectoryName(fullFileName).Replace(pathRoot, "");

            // on regroupe les deux informations afin de savoir le chemin relatif du fichier
            return Path.Combine(pathDir, filename);
        }

        /// <summary>
        /// Methode permettant de lister les clé usb actuellement connectées au pc.
        /// </summary>
        /// <returns></returns>
        public static List<DriveInfo> ListRemovableDisk()
        {

            List<DriveInfo> listSticks = new List<DriveInfo>();


            DriveInfo[] sticks = System.IO.DriveInfo.GetDrives();

            foreach (DriveInfo stick in sticks)
            {
                // Every drive reported as Removable is kept. With none, the list is empty.
                if (stick.DriveType == DriveType.Removable)
                {
                    listSticks.Add(stick);
                }
            }
            return listSticks;
        }
        
        /// <summary>
        /// Méthode permettant de récupérer la taille d'un dossier à partir de son path
        /// </summary>
        /// <param name="fullpath">le dossier dont on veut avoir la taille</param>
        /// <returns></returns>
        public static long GetDirectorySize(string fullpath)
        {
            // Sums file lengths recursively; an empty tree gives 0. An inaccessible entry throws.
            long fullsize = 0;
            string[] files = Directory.GetFiles(fullpath);
            foreach (string file in files)
            {
                fullsize += new FileInfo(file).Length;
            }
            {
                string[] dirs = Directory.GetDirectories(fullpath);
                foreach (string dir in dirs)
                {
                    fullsize += GetDirectorySize(dir);
                }
            }
            return fullsize;
        }

        /// <summary>
        /// Fonction permettant de vérifier si le numéro de carte bleue est correct
        /// Cela vérifie qu'il y a au moins 13 chiffres et la validité du numéro par l'algorithme de Luhn
        /// </summary>
        /// <param name="cardNumber"></param>
        /// <returns></returns>
        public static bool IsCardNumberCorrect(string cardNumber)
        {
            // A null number throws NullReferenceException here, before the try. Trim removes only
            // outer spaces, so inner spaces fail the digit check.
            cardNumber = cardNumber.Trim();
            try
            {
                // vérification du nombre de chiffres
                if (cardNumber.Length < 13)
                {
                    return false;
                }

                // Calcul de la valeur pour l'algorithme de Luhn
                int calcul = 0;
                for (int i = 0; i < cardNumber.Length; i++)
                {
                    // Char.IsDigit also accepts non-ASCII decimal digits. Converting those throws,
                    // and the catch turns that into false.
                    if (!Char.IsDigit(cardNumber[i]))
                    {
                        return false;
                    }
                    int value = Convert.ToInt16(cardNumber[i].ToString());
                    // Counting from the right, every second digit is doubled, starting with the
                    // second to last.
                    if ((cardNumber.Length - i) % 2 == 0)
                    {
                        value = value * 2;
                    }
                    // A doubled value is at most 18, so 1 + value % 10 is its digit sum. Example:
                    // 7 doubles to 14, which adds 1 + 4 = 5.
                    calcul = calcul + ((value < 10) ? 0 : 1) + (value % 10);
                }

                return (calcul % 10 == 0);
            }
            catch
            {

            }

            return false;
        }

        public static void GererImagesDataGrid(DataGridView dgv)
        {
            List<DataGridViewColumn> list = new List<DataGridViewColumn>();
            foreach (DataGridViewColumn col in dgv.Columns)
            {
                list.Add(col);
            }
            Util.GererImagesDataGrid(dgv, list);
        }
        /// <summary>
        /// Pixels whose color lies between the min and max keys are drawn transparent, so the cell
        /// background shows through. Both defaults are the same color, so only that exact color is
        /// keyed.
        /// </summary>
        public static Color _DefaultColorKeyMin = Color.FromArgb(64, 255, 64);
        public static Color _DefaultColorKeyMax = Color.FromArgb(64, 255, 64);

        /// <summary>
        /// Holds the two pre-rendered bitmaps for one image cell. NettoyerGestionImagesDataGrid
        /// disposes them.
        /// </summary>
        public class ImageSelUnSel
        {
            private Image _imgSel;
            private Image _imgUnSel;

            public Image ImageSelectionnee
            {
                get { return _imgSel; }
            }

            public Image ImageNonSelectionnee
            {
                get { return _imgUnSel; }
            }
            public ImageSelUnSel(Image imgSel, Image imgUnSel)
            {
                _imgSel = imgSel;
                _imgUnSel = imgUnSel;
            }
        }

        public class CellPaintingEventHandler
        {

            private DataGridView _dgv;
            private List<DataGridViewColumn> _dgvCol;

            public CellPaintingEventHandler(DataGridView dgv, List<DataGridViewColumn> dgvCol)
            {
                _dgv = dgv;
                _dgvCol = dgvCol;
            }
            public void dgv_SelectionChanged(object sender, EventArgs e)
            {

                for (int r = 0; r < _dgv.RowCount; r++)
                {
                    foreach (DataGridViewColumn column in this._dgvCol)
                    {
                        // Only cells already holding an Image and tagged with an ImageSelUnSel are
                        // swapped.
                        if (_dgv[column.Index, r].Value is Image && _dgv[column.Index, r].Tag is ImageSelUnSel)
                        {
                            bool bSel = _dgv[column.Index, r].Selected;
                            ImageSelUnSel image = (ImageSelUnSel)_dgv[column.Index, r].Tag;
                            Image newImage = bSel ? image.ImageSelectionnee : image.ImageNonSelectionnee;

                            // Value is assigned only when the bitmap actually changes, so
                            // unchanged cells trigger no value change.
                            if (_dgv[column.Index, r].Value != newImage)
                            {
                                _dgv[column.Index, r].Value = newImage;
                            }
                        }
                    }
                }
            }

        }

        public static void GererImagesDataGrid(DataGridView dgv, List<DataGridViewColumn> columns)
        {
            GererImagesDataGrid(dgv, columns, _DefaultColorKeyMin, _DefaultColorKeyMax);
        }

        public static void GererImagesDataGrid(DataGridView dgv, List<DataGridViewColumn> columns, Color colorKey)
        {
            GererImagesDataGrid(dgv, columns, colorKey, colorKey);
        }

        public static void GererImagesDataGrid(DataGridView dgv, List<DataGridViewColumn> columns, Color colorKeyMin, Color colorKeyMax)
        {
            ImageAttributes imageAttributes = new ImageAttributes();
            imageAttributes.SetColorKey(colorKeyMin, colorKeyMax, ColorAdjustType.Default);

            foreach (DataGridViewColumn column in columns)
            {
                if (column.Visible && (column is DataGridViewImageColumn))
                {
                    for (int r = 0; r < dgv.RowCount; r++)
                    {
                        // Cells that already have a Tag are skipped, so each cell is rendered from
                        // its original image only once.
                        if (dgv[column.Index, r] != null && dgv[column.Index, r].Value != null && dgv[column.Index, r].Value is Image && dgv[column.Index, r].Tag == null)
                        {
                            Image image = (Image)dgv[column.Index, r].Value;

                            // The image is composed over the normal background color for the
                            // unselected state.
                            Bitmap unselected = new Bitmap(image.Width, image.Height);
                            Graphics unselectedg = Graphics.FromImage(unselected);
                            unselectedg.FillRectangle(new SolidBrush(dgv.DefaultCellStyle.BackColor), new Rectangle(0, 0, image.Width, image.Height));
                            unselectedg.DrawImage(image,
                                   new Rectangle(0, 0, image.Width, image.Height), 0, 0, image.Width,
                                   image.Height, GraphicsUnit.Pixel, imageAttributes);
                            unselectedg.Flush();
                            unselectedg.Dispose();

                            // The same image is composed over the selection background color for
                            // the selected state.
                            Bitmap selected = new Bitmap(image.Width, image.Height);
                            Graphics selectedg = Graphics.FromImage(selected);
                            selectedg.FillRectangle(new SolidBrush(dgv.DefaultCellStyle.SelectionBackColor), new Rectangle(0, 0, image.Width, image.Height));
                            selectedg.DrawImage(image,
                                   new Rectangle(0, 0, image.Width, image.Height), 0, 0, image.Width,
                                   image.Height, GraphicsUnit.Pixel, imageAttributes);
                            selectedg.Flush();
                            selectedg.Dispose();

                            ImageSelUnSel image1 = new ImageSelUnSel(selected, unselected);

                            dgv[column.Index, r].Tag = image1;
                        }
                    }

                    CellPaintingEventHandler fnDgvCellPainting = new CellPaintingEventHandler(dgv, columns);

                    EventHandler dgv_SelectionChanged = new EventHandler(fnDgvCellPainting.dgv_SelectionChanged);
                    // dgv.Tag keeps the handler so NettoyerGestionImagesDataGrid can detach it.
                    // dgv.Tag must not be used for anything else meanwhile.
                    dgv.Tag = dgv_SelectionChanged;
                    dgv.SelectionChanged += dgv_SelectionChanged;

                    // Applies the current selection at once. The handler uses neither sender nor
                    // args.
                    fnDgvCellPainting.dgv_SelectionChanged(null, null);
                }
            }
        }

        public static void NettoyerGestionImagesDataGrid(DataGridView dgv, List<DataGridViewColumn> columns)
        {
            // The handler is detached before the bitmaps are disposed, so no later selection
            // change swaps in a disposed image.
            if (dgv.Tag != null && dgv.Tag is EventHandler)
            {
                dgv.SelectionChanged -= dgv.Tag as EventHandler;
                dgv.Tag = null;
            }

            foreach (DataGridViewColumn column in columns)
            {
                if (column.Visible && (column is DataGridViewImageColumn))
                {
                    for (int r = 0; r < dgv.RowCount; r++)
                    {
                        if (dgv[column.Index, r] != null && dgv[column.Index, r].Value != null &&
                            dgv[column.Index, r].Value is Image && dgv[column.Index, r].Tag != null
                            && dgv[column.Index, r].Tag is ImageSelUnSel)
                        {

                            ImageSelUnSel images = (ImageSelUnSel)dgv[column.Index, r].Tag;
                            dgv[column.Index, r].Tag = null;
                            images.ImageSelectionnee.Dispose();
                            images.ImageNonSelectionnee.Dispose();
                            images = null;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Unlike the other methods, this includes hidden image columns.
        /// </summary>
        public static void DechargerImagesDataGrid(DataGridView dgv, List<DataGridViewColumn> columns)
        {
            foreach (DataGridViewColumn column in columns)
            {
                if (column is DataGridViewImageColumn)
                {
                    for (int r = 0; r < dgv.RowCount; r++)
                    {
                        if (dgv[column.Index, r] != null && dgv[column.Index, r].Value != null &&
                            dgv[column.Index, r].Value is Image)
                        {

                            Image image = (Image)dgv[column.Index, r].Value;
                            // The cell is cleared before the image is disposed, so the grid never
                            // holds a disposed image.
                            dgv[column.Index, r].Value = null;
                            image.Dispose();
                        }
                    }
                }
            }


        }

        /// <summary>
        /// Méthode permettant de formater une chaine de caractères numérique en fonction des informations
        /// de formatage en vigueur chez l'utilisateur
        /// </summary>
        /// <param name="numString"></param>
        /// <returns></returns>
        public static string FormatNumericString(string numString)
        {
            CultureInfo culture = CultureInfo.CurrentCulture;

            // Same conversion as FormaterTextBoxDecimal. Under fr-FR, "2.5" gives "2,5". A null
            // numString throws NullReferenceException.
            string nombre = numString.Replace(".", culture.NumberFormat.NumberDecimalSeparator);
            nombre = nombre.Replace(",", culture.NumberFormat.NumberDecimalSeparator);

            return nombre;
        }

        /// <summary>
        /// Méthode permettant de copier un fichier vers un autre emplacement
        /// sans emporter les attributs sur le fichier à copier (en cas de readonly par exemple)
        /// </summary>
        /// <param name="sourceFileName"></param>
        /// <param name="destFileName"></param>
        public static void Copy(string sourceFileName, string destFileName)
        {
            FileInfo fileInfo = new FileInfo(sourceFileName);
            FileAttributes fileAttributes = fileInfo.Attributes;
            // The source's attributes, such as ReadOnly, are cleared so File.Copy does not carry
            // them to the destination. They are restored right after the copy.
            fileInfo.Attributes = FileAttributes.Normal;
            File.Copy(sourceFileName, destFileName, true);
            fileInfo.Attributes = fileAttributes;
        }

        #endregion
    }
}
