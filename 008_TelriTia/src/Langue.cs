/*
 * Holds one language's label, its image and the path of its resources file; PathResourcesFile
 * derives the folder of that file.
 */
using System.Windows.Media.Imaging;
using System;
using System.IO;

namespace TelriTia
{
	public class Langue
	{
		private string _libelleLangue = "";
		public string LibelleLangue
		{
			get { return _libelleLangue; }
			set { _libelleLangue = value; }
		}

		[NonSerialized]
		private BitmapFrame _imageLangue;
		public BitmapFrame ImageLangue
		{
			get { return _imageLangue; }
			set { _imageLangue = value; }
		}

		private string _pathResourcesFile;
		public string ResourcesFile
		{
			get { return _pathResourcesFile; }
			set { _pathResourcesFile= value; }
		}

		public string PathResourcesFile
		{
			// For ResourcesFile "Lang\fr\strings.xml" this gives "Lang\fr"; a null ResourcesFile
			// gives null.
			get { return Path.GetDirectoryName( _pathResourcesFile ); }
		}

		public Langue( string libelle, BitmapFrame image, string pathResources )
		{
			LibelleLangue = libelle;
			ImageLangue = image;
			ResourcesFile = pathResources;
		}
	}
}
