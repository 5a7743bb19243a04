/*
 * Groups one source image with the print-format entries made from it, one ImageTirageData per
 * Tirage added. The path constructor loads the ImageFile and starts an empty list. AddFormat
 * builds each entry from the group's already loaded frames. DeleteFormat and ModifyQuantite find
 * an entry by Tirage Id, and ApplyEffectsFrom copies one entry's effects to its siblings. Dispose
 * releases the image and every entry. ImageVpathUpper caches a derived key that the ImageLocation
 * setter clears.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media.Imaging;
using Zenrotix.TelriTia.ServiceClient.Service;
using System.IO;
using System.Windows.Media.Effects;
using System.ComponentModel;
using System.Xml.Serialization;

namespace TelriTia
{
	[Serializable]
	public class ImageTirageGroupData : INotifyPropertyChanged
	{
		string _imageLocation;
		ImageFile _image;
		List<ImageTirageData> _lstFormats;

		[XmlIgnore]
		string m_ImageVpathUpper;

		public string ImageLocation
		{
			get { return _imageLocation; }
			// Clearing the cache makes the next ImageVpathUpper read recompute from the new
			// location instead of returning the old key.
			set { _imageLocation = value; m_ImageVpathUpper = null; }
		}

		[XmlIgnore]
		public string ImageVpathUpper
		{
			get
			{
				// An empty cached value counts as not computed, so an empty result is recomputed
				// on every read.
				if ( !string.IsNullOrEmpty( m_ImageVpathUpper ) )
					return m_ImageVpathUpper;

				// Returns "" without caching when no location is set.
				if ( string.IsNullOrEmpty( _imageLocation ) )
					return "";

				m_ImageVpathUpper = MediaUtils.RetrieveMediaVpath( _imageLocation ).ToUpper();
				return m_ImageVpathUpper;
			}
		}

		public string Filename
		{
			get { return Path.GetFileName( _imageLocation ); }
		}

		public ImageFile Image 
		{
			get { return _image; }
			set { _image = value; }
		}

		/// <summary>
		/// field:NonSerialized keeps subscribers out of binary serialization of the group.
		/// </summary>
		[field:NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged( string propertyName )
		{
			PropertyChangedEventHandler handler = PropertyChanged;
			if ( handler != null )
			{
				handler( this, new PropertyChangedEventArgs( propertyName ) );
			}
		}

		protected void OnPropertyChanged( PropertyChangedEventArgs e )
		{
			PropertyChangedEventHandler handler = PropertyChanged;
			if ( handler != null )
			{
				handler( this, e );
			}
		}

		public BitmapFrame BitmapImage
		{
			get
			{
				// Null when no image is set, as after the parameterless constructor, or when its
				// thumbnail is not loaded.
				if ( _image != null && _image.Thumbnail != null )
					return _image.Thumbnail;
				return null;
			}
		}

		// Appeler par XmlSerializer pour savoir si l'on doit serializer la propriete
		public bool ShouldSerializeBitmapImage()
		{
			// XmlSerializer calls ShouldSerializeBitmapImage and skips BitmapImage when it returns
			// false.
			return false;
		}

		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public List<ImageTirageData> LstFormats
		{
			get { return _lstFormats; }
			set { _lstFormats = value; }
		}

		/// <summary>
		/// Leaves _image and _lstFormats null, so Image and LstFormats must be set before
		/// UpdateDefinition, AddFormat or Dispose.
		/// </summary>
		public ImageTirageGroupData()
		{

		}


		public ImageTirageGroupData( string imageFileLocation )
		{
			_imageLocation = imageFileLocation;
			_image = new ImageFile( imageFileLocation );
			_lstFormats = new List<ImageTirageData>();
		}

		/// <summary>
		/// Reloads the image only if the file changed on disk or the thumbnail is smaller than def
		/// on both sides. For def 1000 and an 800x1200 thumbnail, the height is not below 1000, so
		/// there is no reload unless the file changed. Every format is updated either way.
		/// </summary>
		public void UpdateDefinition( int def)
		{
			// On ne charge le fichier que s'il a été modifié /!\ c'est uniquement pour les tirages, la page et l'animation on s'en fiche
			if ( Image.FileLastWriteTime != new FileInfo( ImageLocation ).LastWriteTime
				|| ( Image.Thumbnail.PixelWidth < def && Image.Thumbnail.PixelHeight < def ) )
			{
				ImageTirageData.ModifyQualiteImage( _image, def );
			}
			foreach ( ImageTirageData itd in LstFormats )
			{
				itd.UpdateDefinition( def );
			}
		}

		public ImageTirageData AddFormat( Tirage tirage, int quantite, bool bManuallyAdded )
		{
			ImageTirageData itd = new ImageTirageData();
			itd.ImageFileLocation = ImageLocation;
			itd.Tirage = tirage;
			itd.Quantite = quantite;
			// -1 marks a manually added entry.
			if ( bManuallyAdded )
				itd.QuantitePreset = -1;
			itd.Format = PbUtil.FormatNomTirage( tirage.Prefixe, tirage.Largeur, tirage.Longueur, !tirage.MasquerFormatTirage );
			int width = Image.Exif_PixelWidth;
			int height = Image.Exif_PixelHeight;
			// A negative Exif size means unknown; each axis falls back to the decoded pixel size
			// on its own.
			if ( width < 0 )
				width = Image.PixelWidth;
			if ( height < 0 )
				height = Image.PixelHeight;
			itd.Qualite = PbUtil.GetQualite( App.ENVIRONNEMENT.Photographe, tirage, width, height );

			itd.ImageFile = new ImageFile( ImageLocation );
			// The entry gets its own ImageFile but is initialized from the group's loaded frames
			// and the resolved width and height.
			itd.ImageFile.InitBitmapFrames( Image.FullsizeImage, Image.MetaData, Image.Thumbnail, width, height );
			itd.ImageFile.InitToolMorph();
			_lstFormats.Add( itd );
			return itd;
		}

		public void DeleteFormat( Tirage tirage )
		{
			ImageTirageData itd = null;
			// Only the first entry with that Id is removed; a missing Id does nothing.
			foreach ( ImageTirageData itdd in _lstFormats )
			{
				if ( itdd.Tirage.Id == tirage.Id )
				{
					itd = itdd;
					break;
				}
			}
			if ( itd != null )
			{
				_lstFormats.Remove( itd );
				// Removed from the list before being disposed.
				itd.Dispose();
			}
		}

		public void ModifyQuantite( Tirage tirage, int newQuantite )
		{
			ImageTirageData itd = null;
			foreach ( ImageTirageData itdd in _lstFormats )
			{
				if ( itdd.Tirage.Id == tirage.Id )
				{
					itd = itdd;
					break;
				}
			}
			// An unknown Tirage Id is silently ignored.
			if ( itd != null )
				itd.Quantite = newQuantite;
		}

		public void Dispose()
		{
			Image.Dispose();
			foreach ( ImageTirageData itd in LstFormats )
			{
				itd.Dispose();
			}
			LstFormats.Clear();
		}

		public void ApplyEffectsFrom( ImageTirageData itdSrc, ImageTirageData.DefaultParams paramsSrc )
		{
			foreach ( ImageTirageData itd in LstFormats )
			{
				// Only entries of the same Tirage, never the source entry itself.
				if ( itd.TirageId == itdSrc.TirageId && itd != itdSrc )
					itd.ApplyEffectsFrom( itdSrc, paramsSrc );
			}
		}
	}
}
