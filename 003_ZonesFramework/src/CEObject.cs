/*
 * Holds a named content entry with an id, description, content text and a media id. Constructors
 * without an id argument take a new one from ZGuid.NewGuid. The Guid overloads keep the id the
 * caller supplies, so an existing id can be reused.
 */
using System;

namespace ZonesFramework
{
	[Serializable]
	public class CEObject
	{
		private Guid id;
		private string name;
		private string description;
		private string content;
		/// <summary>
		/// Stays Guid.Empty until set, since no constructor assigns it.
		/// </summary>
		private Guid mediaId;
        
        #region Getter Setters
		public Guid Id
		{
			get
			{
				return id;
			}
			set
			{
				id = value;
			}
		}

		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		public string Description
		{
			get
			{
				return description;
			}
			set
			{
				description = value;
			}
		}

		public string Content
		{
			get
			{
				return content;
			}
			set
			{
				content = value;
			}
		}

		public Guid MediaId
		{
			get
			{
				return mediaId;
			}
			set
			{
				mediaId = value;
			}
		}
        #endregion

		public CEObject()
		{
			id = ZGuid.NewGuid();
		}

		public CEObject(string name)
		{
			id = ZGuid.NewGuid();
			this.name = name;
		}

		public CEObject(string name, string description)
		{
			id = ZGuid.NewGuid();
			this.name = name;
			this.description = description;
		}

		/// <summary>
		/// Uses the given id as is, with no check for Guid.Empty or duplicates.
		/// </summary>
		public CEObject(Guid id, string name)
		{
			this.id = id;
			this.name = name;
		}

		public CEObject(Guid id, string name, string description)
		{
			this.id = id;
			this.name = name;
			this.description = description;
		}
	}
}
