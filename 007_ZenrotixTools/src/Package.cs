/*
 * Holds a name and path pair set once in the constructor; ToString returns the name, so list
 * displays show it.
 */
namespace Zenrotix.Tools
{
    public class Package
    {
        private string _Nom;
        private string _Path;

        public string Nom { get { return _Nom; } }
        public string Path { get { return _Path; } }

        public Package(string nom, string path)
        {
            _Nom = nom;
            _Path = path;
        }

        override public string ToString()
        {
            return _Nom;
        }
    }
}
