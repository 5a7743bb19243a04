/*
 * Describes one image by path, description and a source object in fileInfo, and turns that source
 * into a local file and dates. The methods branch on the runtime type of fileInfo, handling a
 * Facebook photo, a portable-device file and a drive file, and throw for anything else. LoadThumb
 * resolves a path, decodes frames and applies size and DPI checks. LoadInfo resolves the same kind
 * of path but reads only the date, or nothing when bDateUsed is false. InfoImageFile adds the date
 * and preview size of the last scan, which FileIsUpTodate compares against a requested size.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;

namespace TelriTia
{
    public class InfoImageId
	{
		public string filePath;
		public string fileDesc;
		public object fileInfo;

		public InfoImageId()
		{
		}

		public InfoImageId(InfoImageId info)
		{
			filePath = info.filePath;
			fileDesc = info.fileDesc;
			fileInfo = info.fileInfo;
		}

		public bool LoadThumb(out string finalFilepath, out BitmapFrame bf, out DateTime dtTaken, out BitmapFrame bfThumb,
			out int pixelWidth, out int pixelHeight)
		{
			return LoadThumb(out finalFilepath, out bf, out dtTaken, out bfThumb, out pixelWidth, out pixelHeight, ImageFile.THUMB_WIDTH, false);
		}

		public bool LoadThumb(out string finalFilepath, out BitmapFrame bf, out DateTime dtTaken, out BitmapFrame bfThumb,
			out int pixelWidth, out int pixelHeight, int thumbSize, bool bFileToKeep)
		{
            finalFilepath = null;
			bf = null;
			bfThumb = null;
			pixelWidth = 0;
			pixelHeight = 0;
			// DateTime.MinValue marks that no date was taken; each branch below replaces it with
			// the source's own date only when the image metadata gave none.
			dtTaken = Convert.ToDateTime(null);

			if (fileInfo is FacebookGraphAPI.FacebookPhoto)
			{
				FacebookGraphAPI.FacebookPhoto fbPhoto = fileInfo as FacebookGraphAPI.FacebookPhoto;
				// Keeping the file requests -1 for both dimensions instead of the thumbnail size.
				FacebookGraphAPI.FacebookPhotoFile fbFile = fbPhoto.GetFile(bFileToKeep ? -1 : thumbSize, bFileToKeep ? -1 : thumbSize);

				if (fbFile == null)
					return false;
				if (bFileToKeep)
					fbFile.TempFileToKeep();
				if (!ImageFile.LoadBitmapFrames(fbFile.TempFilePath, out bf, out dtTaken, out bfThumb,
					out pixelWidth, out pixelHeight, thumbSize))
					return false;
				if (dtTaken == Convert.ToDateTime(null))
					dtTaken = fbPhoto.Date.ToLocalTime();
				finalFilepath = fbFile.TempFilePath;
			}
			else if (fileInfo is WPDcontentFile)
			{
				WPDcontentFile fileContent = fileInfo as WPDcontentFile;

				if (bFileToKeep)
					fileContent.TempFileToKeep();
				// The full temp file is decoded when it is to be kept or is already loaded;
				// otherwise only the device's thumbnail file is.
				finalFilepath = (bFileToKeep || fileContent.Loaded ? fileContent.TempFilePath : fileContent.ThumbFilePath);
				if (!ImageFile.LoadBitmapFrames(finalFilepath, out bf, out dtTaken, out bfThumb,
					out pixelWidth, out pixelHeight, thumbSize))
					return false;
				if (dtTaken == Convert.ToDateTime(null) && fileContent.date != Convert.ToDateTime(null))
					dtTaken = fileContent.date;
			}
			else if (fileInfo is MediaUtils.PBDriveFileInfo)
			{
				MediaUtils.PBDriveFileInfo driveFile = fileInfo as MediaUtils.PBDriveFileInfo;
				finalFilepath = driveFile.GetFinalFilePath(thumbSize, bFileToKeep);

				if (!ImageFile.LoadBitmapFrames(finalFilepath, out bf, out dtTaken, out bfThumb,
					out pixelWidth, out pixelHeight, thumbSize))
					return false;
				if (dtTaken == Convert.ToDateTime(null) && driveFile.HasDate)
					dtTaken = driveFile.LocalDate;
			}
			else
				throw new Exception("InfoImageId.LoadThumb unsupported fileInfo");
			// The result must have a thumbnail frame with equal horizontal and vertical DPI, fewer
			// than 8000 x 8320 pixels, and a minimum size. That minimum is 16 x 16 for a .png
			// path, matched case-insensitively, and 85 x 85 otherwise. Example: a 100 x 80 JPEG
			// fails on height, while a PNG of the same size passes.
			if (bfThumb == null || bfThumb.DpiX != bfThumb.DpiY)
				return false;
			if (pixelWidth * pixelHeight >= 8000 * 8320)
				return false;
			if (String.Compare(Path.GetExtension(finalFilepath), ".png", true) == 0)
				return pixelWidth >= 16 && pixelHeight >= 16;
			return pixelWidth >= 85 && pixelHeight >= 85;
		}

		public bool LoadInfo(out string finalFilepath, out DateTime dtTaken)
		{
			return LoadInfo(out finalFilepath, out dtTaken, ImageFile.THUMB_WIDTH, false);
		}

		/// <summary>
		/// Resolves a file as LoadThumb does but decodes no frames. For device files the full temp
		/// file is chosen when keeping it or when thumbSize is -1, which differs from LoadThumb's
		/// rule. With bDateUsed false, only a missing Facebook file makes it return false.
		/// </summary>
		public bool LoadInfo(out string finalFilepath, out DateTime dtTaken, int thumbSize, bool bFileToKeep, bool bDateUsed = true)
		{
			finalFilepath = null;
			dtTaken = Convert.ToDateTime(null);

			if (fileInfo is FacebookGraphAPI.FacebookPhoto)
			{
				FacebookGraphAPI.FacebookPhoto fbPhoto = fileInfo as FacebookGraphAPI.FacebookPhoto;
				FacebookGraphAPI.FacebookPhotoFile fbFile = fbPhoto.GetFile(bFileToKeep ? -1 : thumbSize, bFileToKeep ? -1 : thumbSize);

				if (fbFile == null)
					return false;
				if (bFileToKeep)
					fbFile.TempFileToKeep();
				if (bDateUsed)
				{
					if (!ImageFile.LoadBitmapInfo(fbFile.TempFilePath, out dtTaken))
						return false;
					if (dtTaken == Convert.ToDateTime(null))
						dtTaken = fbPhoto.Date.ToLocalTime();
				}
				finalFilepath = fbFile.TempFilePath;
			}
			else if (fileInfo is WPDcontentFile)
			{
				WPDcontentFile fileContent = fileInfo as WPDcontentFile;

				if (bFileToKeep)
					fileContent.TempFileToKeep();
				finalFilepath = (bFileToKeep || thumbSize == -1 ? fileContent.TempFilePath : fileContent.ThumbFilePath);
				if (bDateUsed)
				{
					if (!ImageFile.LoadBitmapInfo(finalFilepath, out dtTaken))
						return false;
					if (dtTaken == Convert.ToDateTime(null) && fileContent.date != Convert.ToDateTime(null))
						dtTaken = fileContent.date;
				}
			}
			else if (fileInfo is MediaUtils.PBDriveFileInfo)
			{
				MediaUtils.PBDriveFileInfo driveFile = fileInfo as MediaUtils.PBDriveFileInfo;
				finalFilepath = driveFile.GetFinalFilePath(thumbSize, bFileToKeep);

				if (bDateUsed)
				{
					if (!ImageFile.LoadBitmapInfo(finalFilepath, out dtTaken))
						return false;
					if (dtTaken == Convert.ToDateTime(null) && driveFile.HasDate)
						dtTaken = driveFile.LocalDate;
				}
			}
			else
				throw new Exception("InfoImageId.LoadInfo unsupported fileInfo");
			return true;
		}

		/// <summary>
		/// Asks for the full-size path (-1) without keeping the file or reading dates, and turns a
		/// false result into an exception.
		/// </summary>
		public string loadFinalFilePath()
		{
			string finalFilePath;
			DateTime dtTaken;

			if (!LoadInfo(out finalFilePath, out dtTaken, -1, false, false))
				throw new Exception("Internal error: Image not loadable");
			return finalFilePath;
        }

        /// <summary>
        /// Gives the source's date without reading the file: Facebook dates are converted to local
        /// time, while device and drive dates are returned as stored.
        /// </summary>
        public virtual DateTime FileDate
		{
			get
			{
				if (fileInfo is FacebookGraphAPI.FacebookPhoto)
				{
					FacebookGraphAPI.FacebookPhoto fbPhoto = fileInfo as FacebookGraphAPI.FacebookPhoto;
					return fbPhoto.Date.ToLocalTime();
				}
				else if (fileInfo is WPDcontentFile)
				{
					WPDcontentFile fileContent = fileInfo as WPDcontentFile;
					return fileContent.date;
				}
				else if (fileInfo is MediaUtils.PBDriveFileInfo)
				{
					MediaUtils.PBDriveFileInfo driveFile = fileInfo as MediaUtils.PBDriveFileInfo;
					return driveFile.LocalDate;
				}
				else
					throw new Exception("InfoImageId.FileDate unsupported fileInfo");
			}
		}

		public virtual String Filename
		{
			get
			{
				// Without a description, the name part of filePath is used.
				if (fileDesc != null)
					return fileDesc.Replace('\n', ' ').Replace("\r", "");
				return Path.GetFileName(filePath);
			}
		}
	}

	public class InfoImageFile : InfoImageId
	{
		// date of last time the image has been scanned
		protected DateTime _dt;

		// size of last preview scan
		protected int _thumbSize;

		public DateTime Date
		{
			get { return _dt; }
			set { _dt = value; }
		}

		public int ThumbnailSize
		{
			get { return _thumbSize; }
			set { _thumbSize = value; }
		}

		public InfoImageFile(InfoImageId info, int previewSize)
			: base(info)
		{
			// The source's current date is recorded so IsUpTodate can later tell whether it
			// changed.
			_dt = info.FileDate;
			_thumbSize = previewSize;
		}

		public InfoImageFile()
		{
			_dt = Convert.ToDateTime(null);
			_thumbSize = 0;
		}

		public bool IsUpTodate(InfoImageId imgFile)
		{
			// Up to date means some preview was made and the source date still equals the recorded
			// one.
			return _thumbSize > 0 && _dt == imgFile.FileDate;
		}

		public bool FileIsUpTodate(int thumbSize)
		{
			// A preview smaller than the requested size always needs reloading. Facebook photos
			// are never treated as current, device and drive files depend on their own loaded
			// flags, and any other source type counts as current.
			if (_thumbSize < thumbSize)
				return false;
			if (fileInfo is FacebookGraphAPI.FacebookPhoto)
				return false;
			else if (fileInfo is WPDcontentFile)
			{
				WPDcontentFile fileContent = fileInfo as WPDcontentFile;

				return fileContent.Loaded;
			}
			else if (fileInfo is MediaUtils.PBDriveFileInfo)
			{
				MediaUtils.PBDriveFileInfo driveFile = fileInfo as MediaUtils.PBDriveFileInfo;

				return driveFile.IsLoaded;
			}
			else
				return true;	// File already loaded
		}
	}
}
