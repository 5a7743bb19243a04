/*
 * Semicolon delimiter, as both a string and a char, shared by the tools.
 */
namespace Zenrotix.Tools
{
    public static class Constantes
    {
        public const string DELIMITEUR_POINT_VIRGULE = ";";
        public const char DELIMITEUR_POINT_VIRGULE_CHAR = ';';
    }
}
