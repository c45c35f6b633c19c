using System;
using System.Collections.Generic;
using System.Drawing;

namespace ZonesFramework
{
	/// <summary>
	/// One file of a ZMedia: a picture or a sound of the same thing. Filename is a bare file name,
	/// opened relative to the current directory.
	/// </summary>
	[Serializable]
	public class ZMediaObject
	{
		private Guid id;
		private string name;
		private string filename;
		private Enums.MediaTypes mediaType;
		private List<Enums.MediaDirectives> directives;

		/// <summary>
		/// A fresh Id for each object, as ZMediaObjectCollection drops a second one with the same Id.
		/// </summary>
		public ZMediaObject()
		{
			id = ZGuid.NewGuid();
			directives = new List<Enums.MediaDirectives>();
		}

		public Guid Id
		{
			get { return id; }
		}

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public string Filename
		{
			get { return filename; }
			set { filename = value; }
		}

		public Enums.MediaTypes MediaType
		{
			get { return mediaType; }
			set { mediaType = value; }
		}

		public List<Enums.MediaDirectives> Directives
		{
			get { return directives; }
		}

		/// <summary>
		/// The pixel size of the object's image file.
		/// </summary>
		public static System.Drawing.Size ImageSize(ZMediaObject zMediaObject)
		{
			using (Image image = Image.FromFile(zMediaObject.Filename))
				return image.Size;
		}

		/// <summary>
		/// The image size as text, width by height, e.g. "240 x 140".
		/// </summary>
		public static string Size(ZMediaObject zMediaObject)
		{
			System.Drawing.Size size = ImageSize(zMediaObject);
			return size.Width + " x " + size.Height;
		}
	}
}
