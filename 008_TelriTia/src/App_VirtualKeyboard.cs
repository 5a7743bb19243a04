/*
 * Loads an on-screen keyboard layout from a delimited text file into a VirtualKeyBoard that holds
 * a list of VirtualKey entries. GetVirtualKeyBoard is the entry point: it hands the requested
 * layout key to LectureFichier and rereads the file on every call. The reader looks for a
 * start-flag line followed by a header that names a layout. It parses only the first block whose
 * key matches, building one VirtualKey per line until the end flag. Any failure while reading or
 * parsing is logged and returns an empty keyboard instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.IO;
using log4net;

namespace TelriTia
{
    /// <summary>
    /// Définition d'une touche du clavier virtuel
    /// </summary>
    public class VirtualKey
    {
        /// <summary>
        /// Their values 0, 1 and 2 line up with the dictionary indexes that LectureFichier gives a
        /// key's values in column order: the first value goes to 0, the second to 1, and so on.
        /// </summary>
        public const int NON_FONCTION = 0;
        public const int FONCTION_MAJ = 1;
        public const int FONCTION_ALT = 2;

        //Coordonnées de la touche sure le clavier virtuel
        int  _PosX;
        int _PosY;

        //Dimension
        int _Width;
        int _Height;

        //Valeur de la touche selon les combinaisons possibles
        Dictionary<int, string> _Touches;

        //Fonction de la touche (MAJUSCULE, ALT,…)
        bool _IsFonctionTouche;
        /// <summary>
        /// Set only when IsFonctionTouche is true; for other keys it keeps its default value and
        /// Touches carries the characters instead.
        /// </summary>
        EnumClavierFonction _Fonction;

        public int PosX
        {
            get { return _PosX; }
            set { _PosX = value; }
        }
        public int PosY
        {
            get { return _PosY; }
            set { _PosY = value; }
        }

        public int Width
        {
            get { return _Width; }
            set { _Width = value; }
        }
        public int Height
        {
            get { return _Height; }
            set { _Height = value; }
        }
        public Dictionary<int, string> Touches
        {
            get { return _Touches; }
            set { _Touches = value; }
        }
        public bool IsFonctionTouche
        {
            get { return _IsFonctionTouche; }
            set { _IsFonctionTouche = value; }
        }
        public EnumClavierFonction Fonction
        {
            get { return _Fonction; }
            set { _Fonction = value; }
        }

        /// <summary>
        /// Touches starts empty, so the reader can assign entries by index without creating the
        /// dictionary first; a function key keeps it empty.
        /// </summary>
        public VirtualKey()
        {
            _Touches = new Dictionary<int, string>();
        }
    }

    /// <summary>
    /// Définition d'un clavier virtuel
    /// </summary>
    public class VirtualKeyBoard
    {
        /// <summary>
        /// Header lines must spell these names in exactly this case, because the reader parses them
        /// with ignoreCase set to false.
        /// </summary>
        public enum CLEF_CLAVIER
        {
            ALPHANUMERIQUE,
            NUMERIQUE,
            UNDEF
        }

        public const string NOM_FICH_CSV_CLAVIERS = "keyboard.csv";
        /// <summary>
        /// Marker lines are compared after being upper-cased and stripped of the delimiter, so a
        /// line such as "vkb_start;;;" also counts as a start marker.
        /// </summary>
        public const string FLAG_DEBUT_CLAVIER = "VKB_START";
        public const string FLAG_FIN_CLAVIER = "VKB_END";

        //Position des différentes valeurs dans les lignes
        public const int POS_LG_CODE = 0;
        /// <summary>
        /// Column indexes within the header line that follows a start marker.
        /// </summary>
        public const int POS_KW_WIDTH = 1;
        public const int POS_KW_HEIGHT = 2;
        public const int POS_CLEF = 3;

        /// <summary>
        /// Column indexes within each key line of a block.
        /// </summary>
        public const int POS_KEY_X = 0;
        public const int POS_KEY_Y = 1;
        public const int POS_KEY_WIDTH = 2;
        public const int POS_KEY_HEIGHT = 3;
        public const int POS_KEY_FONCTION = 4;
        /// <summary>
        /// Every column from here to the end of the line is a key value, so a key can have any
        /// number of values.
        /// </summary>
        public const int POS_KEY_START_VALUE = 5;

        //Langue du clavier
        string _LgCode;

        //Clef du clavier (.e.g: alpha, numerique)
        string _Clef;

        //Dimension des touches du clavier
        int _Width;
        int _Height;

        //Collection des touches du clavier
        List<VirtualKey> _Keys;

        public string LgCode
        {
            get { return _LgCode; }
            set { _LgCode = value; }
        }
        public string Clef
        {
            get { return _Clef; }
            set { _Clef = value; }
        }
        public int Width
        {
            get { return _Width; }
            set { _Width = value; }
        }
        public int Height
        {
            get { return _Height; }
            set { _Height = value; }
        }
        public List<VirtualKey> Keys
        {
            get { return _Keys; }
            set { _Keys = value; }
        }

        public VirtualKeyBoard()
        {
            _Keys = new List<VirtualKey>();
        }

        /// <summary>
        /// Lecture du fichier contenant la description du clavier virtuel
        /// </summary>
        private static VirtualKeyBoard LectureFichier(string nomFichier, VirtualKeyBoard.CLEF_CLAVIER clef)
        {
            // This instance is returned if no block matches the requested key: it has no keys, a
            // null LgCode and zero dimensions.
            VirtualKeyBoard virKBoard = new VirtualKeyBoard();

            try
            {
                string file = "";

                // The file comes from the current language's resource folder when both the
                // language and its path are set; otherwise it is taken from the application
                // startup folder.
                if (App.LANGUE_COURANTE != null && App.LANGUE_COURANTE.PathResourcesFile != null)
                {
                    file = System.IO.Path.Combine(App.LANGUE_COURANTE.PathResourcesFile, nomFichier);
                }
                else
                {
                    file = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, nomFichier);
                }

                StreamReader sr = new StreamReader(file);

                //Ligne courante
                string ligne = sr.ReadLine();

                // Lines of blocks that do not match, including their end markers, are read and
                // passed over one at a time by this outer loop.
                while (ligne != null)
                {
                    //Détection flag debut clavier
                    if (ligne.ToUpper().Replace(Zenrotix.Tools.Constantes.DELIMITEUR_POINT_VIRGULE, "") == FLAG_DEBUT_CLAVIER)
                    {
                        //Lecture de la ligne 
                        ligne = sr.ReadLine();

                        // If the start marker is the last line, ligne is null here, and the call
                        // throws into the catch below.
                        string[] valeurs = ligne.Split(Zenrotix.Tools.Constantes.DELIMITEUR_POINT_VIRGULE_CHAR);

                        // A header with fewer than four fields, or an unknown key name, throws and
                        // ends the whole load through the catch.
                        VirtualKeyBoard.CLEF_CLAVIER clefDansLeFichier = (VirtualKeyBoard.CLEF_CLAVIER)Enum.Parse(typeof(VirtualKeyBoard.CLEF_CLAVIER), valeurs[POS_CLEF], false);

                        //On charge que le clavier qui nous intéresse
                        if (clefDansLeFichier == clef)
                        {
                            virKBoard._LgCode = valeurs[POS_LG_CODE];
                            // Stores the raw text of the field, not the parsed enum value.
                            virKBoard._Clef = valeurs[POS_CLEF];
                            virKBoard._Width = int.Parse(valeurs[POS_KW_WIDTH]);
                            virKBoard._Height = int.Parse(valeurs[POS_KW_HEIGHT]);

                            //Ligne suivante
                            ligne = sr.ReadLine();

                            //Lecture de la description des touches
                            while (ligne != null)
                            {
                                //Détection flag fin clavier
                                if (ligne.ToUpper().Replace(Zenrotix.Tools.Constantes.DELIMITEUR_POINT_VIRGULE, "") == FLAG_FIN_CLAVIER)
                                {
                                    // Returns as soon as the end marker of the first matching
                                    // block is reached, so later blocks with the same key are
                                    // never read.
                                    sr.Close();
                                    return virKBoard;
                                }
                                else
                                {
                                    // Only lines that are exactly empty are skipped; a line of
                                    // whitespace still goes through parsing and will fail on
                                    // int.Parse.
                                    if (ligne != "")
                                    {
                                        string[] keyValues = ligne.Split(Zenrotix.Tools.Constantes.DELIMITEUR_POINT_VIRGULE_CHAR);

                                        VirtualKey vKey = new VirtualKey();

                                        vKey.PosX = int.Parse(keyValues[POS_KEY_X]);
                                        vKey.PosY = int.Parse(keyValues[POS_KEY_Y]);

                                        vKey.Width = int.Parse(keyValues[POS_KEY_WIDTH]);
                                        vKey.Height = int.Parse(keyValues[POS_KEY_HEIGHT]);

                                        // Any value other than "0", for example "1" or "2", marks
                                        // the key as a function key.
                                        vKey.IsFonctionTouche = (keyValues[POS_KEY_FONCTION] == "0" ? false : true);

                                        //Lecture des valeurs de la touche selon les modes (Normal,MAJ, ALT, …)
                                        if (!vKey.IsFonctionTouche)
                                        {
                                            int valeur = 0;
                                            // For the line "10;20;40;40;0;a;A;@", this loop gives
                                            // Touches {0:"a", 1:"A", 2:"@"}.
                                            for (int i = POS_KEY_START_VALUE; i < keyValues.Length; i++)
                                            {
                                                // A field that is exactly "59" is stored as the
                                                // delimiter string rather than as the text "59";
                                                // every other field is stored as it is.
                                                vKey.Touches[valeur] = (keyValues[i] != "59" ? keyValues[i] : Zenrotix.Tools.Constantes.DELIMITEUR_POINT_VIRGULE);
                                                valeur++;
                                            }
                                        }
                                        //Sinon, c'est le code de la fonction
                                        else
                                        {
                                            // Only column 5 is read for a function key; any
                                            // further columns are ignored.
                                            vKey.Fonction = (EnumClavierFonction)Enum.Parse(typeof(EnumClavierFonction), keyValues[POS_KEY_START_VALUE], false);
                                        }

                                        virKBoard.Keys.Add(vKey);
                                    }

                                    ligne = sr.ReadLine();
                                }
                            }
                        }
                    }

                    // If the file ends inside a matching block with no end marker, this read also
                    // returns null, so the method returns the keys read so far.
                    ligne = sr.ReadLine();
                }

                sr.Close();

                return virKBoard;
            }
            catch (Exception Fex)
            {
                // Reports the failure both remotely and to the logger, then returns an empty
                // keyboard, so the caller gets no keys and zero dimensions rather than an
                // exception.
                App.SendExceptionToWebServiceLog(Fex);
                if (App.LOGGER.IsErrorEnabled)
                {
                    App.LOGGER.Error("Error : VirtualKeyBoard: load", Fex);
                }
                return new VirtualKeyBoard();
            }
        }

        /// <summary>
        /// Accéder au clavier virtuel correspondant à la clef passé en paramètre
        /// </summary>
        public static VirtualKeyBoard GetVirtualKeyBoard(VirtualKeyBoard.CLEF_CLAVIER clefClavier)
        {
            // There is no caching: each call opens and scans the file again.
            return VirtualKeyBoard.LectureFichier(VirtualKeyBoard.NOM_FICH_CSV_CLAVIERS, clefClavier);
        }
    }
}
