/*
 * Holds an observable list of ImageFilePtr that can be sorted in place or kept sorted on insert,
 * plus a list of image ids and a comparer for them. Sort runs a recursive quicksort with any
 * InfoImageId comparer, swapping items through the indexer, and raises one Reset only when
 * something moved. Add finds the insert position with the SortFind binary search, which assumes
 * the list is already ordered by the same comparer.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Collections.Specialized;

namespace TelriTia
{
	public class ImageFilePtrList : ObservableCollection<ImageFilePtr>
	{
		/// <summary>
		/// Both sides are upper-cased, so paths that differ only in letter case match; a null path
		/// throws.
		/// </summary>
		public bool Contains(string path)
		{
			String upPath = path.ToUpper();

			foreach (ImageFilePtr file in this)
			{
				if (file.filePath.ToUpper() == upPath)
					return true;
			}
			return false;
		}

		public ImageFilePtr Find(string path)
		{
			String upPath = path.ToUpper();

			foreach (ImageFilePtr file in this)
			{
				if (file.filePath.ToUpper() == upPath)
					return file;
			}
			return null;
		}

		public ObservableCollection<ImageFile> ToImageList()
		{
			ObservableCollection<ImageFile> list = new ObservableCollection<ImageFile>();

			foreach (ImageFilePtr img in this)
			{
				list.Add(img.image);
			}
			return list;
		}

		/// <summary>
		/// Returns true when any swap happened; listeners then get a Reset on top of the Replace
		/// notifications the indexer raises for each swap.
		/// </summary>
		public bool Sort(IComparer<InfoImageId> sortCl)
		{
			bool bChg = qsort(sortCl, 0, Count - 1);
			if (bChg)
				OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
			return bChg;
		}

		protected void SwapItems(int pos1, int pos2)
		{
			ImageFilePtr save = this[pos1];

			this[pos1] = this[pos2];
			this[pos2] = save;
		}

		// sort some values of the list view
		// partitioning routine of quicksort.  
		// inserts list and numelen into the proper place in the array.  Based on Sedgewick 
		protected int qsort_partition(IComparer<InfoImageId> sortCl, int lo, int hi, out bool bChg)
		{
			bChg = false;

			int i = lo;
			int j = hi;

			int mid = (lo + hi) / 2;
			int n = this.Count;
			// The pivot is the value at the middle index, held by reference, so swaps that move
			// that item do not change what the others are compared against.
			InfoImageId temp = this[mid];

			while (true)
			{
				// i stops at the first item not below the pivot and j at the first item not above
				// it, and swapping them keeps smaller values on the left. Two items that both
				// equal the pivot are still swapped and count as a change.
				while (i < n && sortCl.Compare(this[i], temp) < 0)
					++i;
				while (j > 0 && sortCl.Compare(this[j], temp) > 0)
					--j;
				if (i > j) break;
				if (i < j)
				{
					SwapItems(i, j);
					bChg = true;
				}
				++i;
				--j;
			}
			// After the loop, items left of i are not above the pivot and items from i on are not
			// below it, so [lo, i-1] and [i, hi] can be sorted separately.
			return i;
		}
		// sort some values of the list view
		// recursive routine for quicksort
		protected bool qsort(IComparer<InfoImageId> sortCl, int lo, int hi)
		{
			// Ranges of zero or one item are already sorted; on an empty list hi is -1 and the
			// call ends here.
			if (lo >= hi)
				return false;

			bool bChg;

			// Divide list into two parts.
			int split = qsort_partition(sortCl, lo, hi, out bChg);

			// And sort them.
			if (lo < split - 1 && qsort(sortCl, lo, split - 1))
				bChg = true;
			if (split < hi && qsort(sortCl, split, hi))
				bChg = true;
			return bChg;
		}

		/// <summary>
		/// Inserts at the position SortFind reports and returns it; an item that compares equal
		/// goes in front of the equal item the search landed on.
		/// </summary>
		public int Add(IComparer<InfoImageId> sortCl, ImageFilePtr img)
		{
			int pos;

			this.SortFind(img, sortCl, out pos);
			InsertItem(pos, img);
			return pos;
		}

		// SortFind: find an image in an ordered list, using only SortItemString
		// return true if the image has been found, false if it has not been found
		// in this last case, the position value correspond to the the place where
		// it must be inserted.
		public bool SortFind(InfoImageId item2, IComparer<InfoImageId> sortCl, out int pos)
		{
			int lo = 0;
			int hi = Count - 1;

			// pos starts at Count, so a key above every item is appended, and each step to the
			// left records mid as the latest candidate. Example: for items A, C, E and key D, mid
			// 1 (C) is below so lo becomes 2. Then mid 2 (E) is above, so pos becomes 2. The loop
			// ends returning false with pos 2.
			pos = hi + 1;

			while (lo <= hi)
			{
				int iComparResult;
				int mid = (hi + lo) / 2;
				InfoImageId info1 = this[mid] as InfoImageId;

				iComparResult = sortCl.Compare(info1, item2);
				if (iComparResult == 0)
				{
					pos = mid;
					return true;
				}
				else if (iComparResult < 0)
					lo = mid + 1;
				else
				{
					hi = mid - 1;
					pos = mid;
				}
			}
			return false;
		}
    }

	public class InfoImageFileList : SortedList<String, InfoImageFile>
	{
	}

	public class InfoImageIdList : List<InfoImageId>
	{
		public bool Contains(string path)
		{
			foreach (InfoImageId file in this)
			{
				if (file.filePath == path)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Hides List.Sort() so the parameterless call orders by name, then date.
		/// </summary>
		public new void Sort()
		{
			base.Sort(new InfoImageSort(InfoImageSort.Mode.ByNameAsc));
        }
	}

	class InfoImageSort : IComparer<InfoImageId>
	{
		public enum Mode { ByNameAsc, ByNameDesc, ByDateAsc, ByDateDesc };

		private Mode sortMode;

		public InfoImageSort(Mode sortMode)
		{
			this.sortMode = sortMode;
		}

		/// <summary>
		/// Descending modes negate both the main result and the tie-break result, reversing the
		/// whole order; an undefined Mode value throws.
		/// </summary>
		public int Compare(InfoImageId img1, InfoImageId img2)
		{
			int iResult;

			switch (sortMode)
			{
				case Mode.ByNameAsc:
					iResult = String.Compare(img1.Filename, img2.Filename, System.Globalization.CultureInfo.CurrentCulture,
													System.Globalization.CompareOptions.IgnoreNonSpace);
					if (iResult == 0)
						iResult = DateTime.Compare(img1.FileDate, img2.FileDate);
					break;
				case Mode.ByNameDesc:
					iResult = -String.Compare(img1.Filename, img2.Filename, System.Globalization.CultureInfo.CurrentCulture,
													System.Globalization.CompareOptions.IgnoreNonSpace);
					if (iResult == 0)
						iResult = -DateTime.Compare(img1.FileDate, img2.FileDate);
					break;
				case Mode.ByDateAsc:
					iResult = DateTime.Compare(img1.FileDate, img2.FileDate);
					if (iResult == 0)
						iResult = String.Compare(img1.Filename, img2.Filename, System.Globalization.CultureInfo.CurrentCulture,
														System.Globalization.CompareOptions.IgnoreNonSpace);
					break;
				case Mode.ByDateDesc:
					iResult = -DateTime.Compare(img1.FileDate, img2.FileDate);
					if (iResult == 0)
						iResult = -String.Compare(img1.Filename, img2.Filename, System.Globalization.CultureInfo.CurrentCulture,
														System.Globalization.CompareOptions.IgnoreNonSpace);
					break;
				default:
					throw new Exception("sortComparer: invalid sort");
			}
			return iResult;
		}
	}
}
