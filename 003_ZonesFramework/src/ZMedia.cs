using System;
using System.ComponentModel;
using ZonesFramework.LuaClasses;

namespace ZonesFramework
{
	/// <summary>
	/// A container to store multiple media objects.
	/// For example: a Character and a Media Object are the same item in 
	/// the real world, but in the game they are represented differently.  
	/// A person in the real world could reasonably have two separate 
	/// media objects such as: Happy Neutral and Angry.  The characters 
	/// Media object would therefore be a container of all media types 
	/// relevant to a character (includes picture, audio, etc.).
	/// </summary>
    [Serializable]
	public partial class ZMedia : ZObject, IZMedia
	{
		private ZMediaObjectCollection zMediaObjectCollection;

		public ZMedia()
		{
			zMediaObjectCollection = new ZMediaObjectCollection();
		}

		public ZMedia(String name) : base(name)
		{
			zMediaObjectCollection = new ZMediaObjectCollection();
		}

		public ZMedia(String name, String description) : base(name, description)
		{
			zMediaObjectCollection = new ZMediaObjectCollection();
		}

		public ZMediaObjectCollection ZMediaObjects
		{
			get { return zMediaObjectCollection; }
			set { zMediaObjectCollection = value; }
		}
		
		public event ZObjectEventHandler OnPlayed;
		public event ZObjectEventHandler OnPictureShown;

		public void Play(ZObject obj, QueueEntry qe)
		{
			ProcessEvent("OnPlayed", qe);
			
			if (OnPlayed != null) OnPlayed(obj);
		}

		public void ShowPicture(ZObject obj, QueueEntry qe)
		{
			ProcessEvent("OnPictureShown", qe);

			if (OnPictureShown != null) OnPictureShown(obj);
		}

		/// <summary>
		/// Lists the ZProperties names first, then this type's own Properties. For example, 3
		/// shared names and 2 own names give an array of 5.
		/// </summary>
		public static global::System.Array PropertyValues()
		{
			String[] zoa = Data.GetNames(typeof(ZProperties));
            String[] mza = Data.GetNames(typeof(Properties));
            string[] na = new string[zoa.Length + mza.Length];
            global::System.Array.Copy(zoa, 0, na, 0, zoa.Length);
            global::System.Array.Copy(mza, 0, na, zoa.Length, mza.Length);
            return (na);
		}

		#region Nested type: Actions

		public enum Actions
		{
            [Description("Play a media object.")] Play,
			[Description("Show a media object's picture.")] ShowPicture
		}

		#endregion

		#region Nested type: Properties

		/// <summary>
		/// Names of public properties a script may set; AltText stands in for the media where it
		/// cannot be shown.
		/// </summary>
		public enum Properties
		{
			AltText
		}

		#endregion

		#region Nested type: Events

		public enum Events
		{
			OnPlayed,
			OnPictureShown
		}

		#endregion
	}
}
