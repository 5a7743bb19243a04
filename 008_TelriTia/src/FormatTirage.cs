using System;

namespace TelriTia
{
    /// <summary>
    /// Classe qui gère les informations des formats d'impression
    /// </summary>
    public class FormatTirage : System.IComparable
    {
        #region "Variables privées"
        /// <summary>
        /// Largeur du format en mm
        /// </summary>
        private int _Largeur;

        /// <summary>
        /// Longueur du format en mm
        /// </summary>
        private int _Longueur;
        #endregion

        #region "Propriétés accessible en lecture/écriture"
        /// <summary>
        /// Largeur du format en mm
        /// </summary>
        public int Largeur
        {
            get
            {
                return _Largeur;
            }
        }

        /// <summary>
        /// Longueur du format en mm
        /// </summary>
        public int Longueur
        {
            get
            {
                return _Longueur;
            }
        }
        #endregion

        #region "Constructeurs"
        /// <summary>
        /// Constructeur par défaut
        /// </summary>
        /// <param name="largeur">Largeur du format en mm</param>
        /// <param name="longueur">Longueur du format en mm</param>
        public FormatTirage(int largeur, int longueur)
        {
            // Sides are stored as given. Orientation is only evened out in ToString and CompareTo,
            // so 150x100 keeps Largeur 150.
            _Largeur = largeur;
            _Longueur = longueur;
        }
        #endregion

        #region "Méthodes publiques"
        /// <summary>
        /// Permet de recupérer la chaine représentant la taillre du format du tirage
        /// ex : 100x150 représentera des formats comme 10x15, 101,6x152,4...
        /// </summary>
        /// <returns>Chaine</returns>
        public override string ToString()
        {
            // The smaller side always comes first, so 150x100 and 100x150 both give "100x150".
            int maxi = this._Largeur;
            int mini = this._Longueur;
            if (maxi < mini)
            {
                mini = this._Largeur;
                maxi = this._Longueur;
            }
            return string.Format("{0}x{1}", mini, maxi);
        }
        #endregion

        #region "Interface IComparable"
        public int CompareTo(object obj)
        {
            // A null argument also fails this test, so comparing with null throws rather than
            // sorting null first.
            if (!(obj is FormatTirage))
                throw new Exception("Type d'objet non pris en charge");
            FormatTirage objetAComparer = obj as FormatTirage;

            int largeurAComparer = this._Largeur;
            int longueurAComparer = this._Longueur;
            int largeur = objetAComparer.Largeur;
            int longueur = objetAComparer.Longueur;

            // Both formats are reduced to (short side, long side) before comparing, so a portrait
            // and a landscape of the same size compare equal.
            if (largeurAComparer > longueurAComparer)
            {
                longueurAComparer = this._Largeur;
                largeurAComparer = this._Longueur;
            }

            if (largeur > longueur)
            {
                longueur = objetAComparer.Largeur;
                largeur = objetAComparer.Longueur;
            }

            // Ordering is by the short side, then by the long side. 100x150 sorts before 130x180
            // on the short side, and before 100x200 on the long side.
            int retLargeur = largeurAComparer.CompareTo(largeur);
            int retLongueur = longueurAComparer.CompareTo(longueur);

            if (retLargeur == 0 && retLongueur == 0)
                return 0;

            if (retLargeur == 0 && retLongueur != 0)
                return retLongueur;

            return retLargeur;
        }
        #endregion
    }
}
