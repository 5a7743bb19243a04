/*
 * Classifies an album size as landscape, square or portrait by comparing the width and length
 * passed to the constructor; only that orientation is exposed.
 */
using Zenrotix.TelriTia.Tools;
using System;

namespace TelriTia
{
    internal class FormatAlbum
    {
        private Int32 _LongueurAlbum;
        private Int32 _LargeurAlbum;
        private TypeFormatAlbum _TypeFormat;

        #region Accesseurs
        public TypeFormatAlbum TypeFormat
        {
            get { return _TypeFormat; }
        }
        #endregion

        #region Constructeurs

        public FormatAlbum(int longueur, int largeur)
        {
            _LargeurAlbum = largeur;
            _LongueurAlbum = longueur;
            // The three comparisons cover every pair of integers, so one type is always set. For
            // example, longueur 30 and largeur 20 gives PORTRAIT.
            if (_LargeurAlbum > _LongueurAlbum)
                _TypeFormat = TypeFormatAlbum.PAYSAGE;
            else if (_LargeurAlbum == _LongueurAlbum)
                _TypeFormat = TypeFormatAlbum.CARRE;
            else if (_LargeurAlbum < _LongueurAlbum)
                _TypeFormat = TypeFormatAlbum.PORTRAIT;
        }
        #endregion
    }
}
