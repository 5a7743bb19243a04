/*
 * Orders ImageFile objects by date, by name or by ratio, using the mode fixed at construction. In
 * each mode a tie on the first key falls back to a second key, so two items compare as 0 only when
 * both keys match.
 */
using System.Security.Permissions;
using System.Collections.Generic;
using System;
using System.Globalization;

namespace TelriTia
{
	[Serializable]
	public class ImageFileComparer : IComparer<ImageFile>
	{
		public enum Tri { TriParDate, TriParNom, TriParRatio };

		private Tri _tri;

		public ImageFileComparer(Tri tri)
		{
			_tri = tri;
		}

		public int Compare(ImageFile x, ImageFile y)
		{
			int iComparResult;

			// A null x compares equal to anything, while a null y with a non-null x puts x after
			// it.
			if (x == null)
				return 0;
			if (y == null)
				return 1;
			if (_tri == Tri.TriParDate)
			{
				iComparResult = DateTime.Compare(x.FileDate, y.FileDate);
				if (iComparResult == 0)
					iComparResult = String.Compare(x.Filename, y.Filename, CultureInfo.CurrentCulture, CompareOptions.IgnoreNonSpace);
				return iComparResult;
			}
			else if (_tri == Tri.TriParNom)
			{
				iComparResult = String.Compare(x.Filename, y.Filename, CultureInfo.CurrentCulture, CompareOptions.IgnoreNonSpace);
				if (iComparResult == 0)
					iComparResult = DateTime.Compare(x.FileDate, y.FileDate);
				return iComparResult;
			}
			else if (_tri == Tri.TriParRatio)
			{
				iComparResult = x.Ratio.CompareTo(y.Ratio);
				if (iComparResult == 0)
					iComparResult = String.Compare(x.Filename, y.Filename, CultureInfo.CurrentCulture, CompareOptions.IgnoreNonSpace);
				return iComparResult;
			}
			return 0;
		}
	}
}
