using Zenrotix.TelriTia.ServiceClient.Service;

namespace TelriTia
{
    /// <summary>
    /// classe utilisée dans le dg qui contient la liste des tirages
    /// </summary>
    public class TirageDisplay
    {
        #region Attributs
        /// <summary>
        /// Display row for the prints grid; every value is computed once in the constructor, so
        /// later changes to the Tirage are not reflected.
        /// </summary>
        private Tirage _tirage;
        private string _libelle;
        private string _format;
        private string _prefixe;
        private string _tarif;
        #endregion

        #region Accesseurs
        ///<summary>
        /// Permet de récupérer ou d'attribuer le tirage
        ///</summary>
        public Tirage Tirage
        {
            get { return _tirage; }
            set { _tirage = value; }
        }

        ///<summary>
        /// Permet de récupérer ou d'attribuer le format du tirage (exemple 15x20)
        ///</summary>
        public string Format
        {
            get
            {
                return _format;
            }
            set
            {
                _format = value;
            }
        }

        ///<summary>
        /// Permet de récupérer ou d'attribuer le prefixe du tirage
        ///</summary>
        public string Prefixe
        {
            get
            {
                return _prefixe;
            }
            set
            {
                _prefixe = value;
            }
        }

        ///<summary>
        /// Permet de récupérer ou d'attribuer le tarif du tirage
        ///</summary>
        public string Tarif
        {
            get
            {
                return _tarif;
            }
            set
            {
                _tarif = value;
            }
        }

        ///<summary>
        /// Permet de récupérer ou d'attribuer le libellé du tirage
        ///</summary>
        public string Libelle
        {
            get
            {
                return _libelle;
            }
            set
            {
                _libelle = value;
            }
        }
        #endregion

        /// <summary>
        /// Row of the format list of the cropping page, where no price is shown.
        /// </summary>
        public TirageDisplay(Tirage tirage) : this(tirage, 0.0)
        {
        }

        /// <summary>
        /// constructeur
        /// </summary>
        /// <param name="tirage">instance de Tirage</param>
        /// <param name="cout">coût unitaire du tirage</param>
        public TirageDisplay(Tirage tirage, double cout)
        {
            // tirage must not be null; its fields are read straight away.
            _tirage = tirage;
            // Width, then length, with no spaces: Largeur 15 and Longueur 20 give "15x20".
            _format = (tirage.Largeur + "x" + tirage.Longueur);
            _prefixe = tirage.Prefixe;
            // MasquerFormatTirage is negated, so the dimensions appear in the label unless the
            // print asks to hide them.
            _libelle = PbUtil.FormatNomTirage(tirage.Prefixe, tirage.Largeur, tirage.Longueur, !tirage.MasquerFormatTirage);
            // Two decimals in the current culture: 2.5 gives "2.50", or "2,50" under a French
            // culture.
            _tarif = cout.ToString("0.00");
        }
    }
}
