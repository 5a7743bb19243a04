/*
 * Declares an empty serializable base class and a derived page separator, so both can be held as
 * ImageOrSeparator.
 */
using System;

using Zenrotix.Tools;

namespace TelriTia
{
	#region ClassImageOrSeparator
	[Serializable]
	public class ImageOrSeparator
	{
		#region Constructor
		public ImageOrSeparator()
		{
		}
		#endregion
	}
	#endregion

	#region PageSeparator
	public class PageSeparator : ImageOrSeparator
	{
		public PageSeparator()
			: base()
		{
		}
	}
	#endregion
}
