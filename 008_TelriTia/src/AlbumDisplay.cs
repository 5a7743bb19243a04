/*
 * Turns an album and two prices into display strings: the page size as text, three album
 * description fields copied as they are, and both prices with two decimals.
 */
using Zenrotix.TelriTia.ServiceClient.Service;

namespace TelriTia
{
    public class AlbumDisplay
    {
        private string _format;
        private string _description;
        private string _matiere;
        private string _reliure;
        private string _tarif;
        private string _pageSupp;
        #region accesseurs
        public string Format
        {
            get { return _format; }
            set { _format = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public string Matiere
        {
            get { return _matiere; }
            set { _matiere = value; }
        }

        public string Reliure
        {
            get { return _reliure; }
            set { _reliure = value; }
        }

        public string Tarif
        {
            get { return _tarif; }
            set { _tarif = value; }
        }

        public string PageSupp
        {
            get { return _pageSupp; }
            set { _pageSupp = value; }
        }
        #endregion

        /// <summary>
        /// Both prices are formatted with "0.00" in the current culture, so 12.5 becomes "12.50"
        /// and 3 becomes "3.00". The decimal separator follows the thread culture. The setters do
        /// no checks, so a caller can later overwrite any field with any text.
        /// </summary>
        public AlbumDisplay(AlbumPhotographe album, double tarif, double pageSupp)
        {
            // The album must actually be an AlbumZenrotix, or the cast throws
            // InvalidCastException. The separator has spaces: 30 and 20 give "30 x 20".
            _format     = ((AlbumZenrotix)album).LargeurPage + " x " + ((AlbumZenrotix)album).HauteurPage;
            _description = album.DescriptionAlbumPhotographe;
            _matiere    = album.CouleurMatierePhotographe;
            _reliure    = album.TypeReliurePhotographe;
            _tarif      = tarif.ToString("0.00");
            _pageSupp   = pageSupp.ToString("0.00");

        }
    }
}
