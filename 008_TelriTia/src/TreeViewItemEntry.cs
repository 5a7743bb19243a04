/*
 * A tree view node that records which kind of entry it stands for, an optional payload object and
 * an enabled flag kept in step with the control's own IsEnabled. Its kind decides whether file
 * updates are ignored.
 */
using System;
using System.Windows.Controls;

namespace TelriTia
{
	public class TreeViewItemEntry : TreeViewItem
	{
		#region ********************* Enum *********************
		public enum EntryType
		{
			SPECIAL_DIR_DESKTOP,
			SPECIAL_DIR_MY_PICT,
			SPECIAL_DIR_MY_DOCS,
			FLOPPY,
			HD,
			CDROM,
			NETWORK,
			USB,
			FOLDER,
			UNKNOWN,
			DUMMY_NODE,
			BLUETOOTH,
			FACEBOOK,
            WPD,
            WPDfolder
		};


		#endregion ***************** Enum *********************

		private EntryType _type = EntryType.UNKNOWN;

		private object _drvInfo;
		private bool _EnabledProp = true;

		public TreeViewItemEntry()
		{
		}

		public TreeViewItemEntry(EntryType type)
		{
			_type = type;
		}

		public TreeViewItemEntry(string header, string tag, EntryType type)
		{
			this.Header = header;
			this.Tag = tag;
			_type = type;
		}

		public EntryType Type
		{
			get { return _type; }
			set { _type = value; }
		}

		public object DrvInfo
		{
			get { return _drvInfo; }
			set { _drvInfo = value; }
		}

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
		}

		public bool FileUpdateToIgnore
		{
			// True for every entry type except FACEBOOK.
			get { return !(_type == EntryType.FACEBOOK); }
		}

		public bool EnabledProp
		{
			get 
			{ 
				return _EnabledProp;
			}
			set
			{
				// The chained assignment stores the value and applies it to IsEnabled, so the
				// getter returns the last value set here, not later direct changes to IsEnabled.
				this.IsEnabled = _EnabledProp = value;
			}
		}

	}
}
