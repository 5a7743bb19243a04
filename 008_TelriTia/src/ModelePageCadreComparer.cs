using System;
using System.Collections.Generic;

namespace TelriTia
{
    /// <summary>
    /// Permet de comparer les ModelePageCadre
    /// </summary>
	public class ModelePageCadreComparer:IComparer<Zenrotix.TelriTia.ServiceClient.Service.ModelePageCadre>
	{
		#region Tri

		public enum Tri
		{
			/// <summary>
			/// Tri par ratio
			/// </summary>
			TriParRatio = 0,
		}

		#endregion

		private Tri _tri;

		#region Constructeur

		/// <summary>
		/// Constructeur
		/// </summary>
		/// <param name="tri">Tri à effectue lors de la comparaison</param>
		public ModelePageCadreComparer(Tri tri)
		{
			_tri = tri;
		}

		#endregion

		#region IComparer<ModelePageCadre> Membres

		public int Compare(Zenrotix.TelriTia.ServiceClient.Service.ModelePageCadre x, Zenrotix.TelriTia.ServiceClient.Service.ModelePageCadre y)
		{
			if (x == null) return 0;
			// A null y sorts before any non-null x.
			if (y == null) return 1;

			if (_tri == Tri.TriParRatio)
			{
				// Casting to double avoids integer division, so 1200/800 gives 1.5 rather than 1.
				// A zero Hauteur yields infinity or NaN instead of throwing.
				double ratiox = (double)x.Largeur / x.Hauteur;
				double ratioy = (double)y.Largeur / y.Hauteur;

				return ratiox.CompareTo(ratioy);
			}

			// Any other Tri value treats both templates as equal.
			return 0;
		}

		#endregion
	}
}
