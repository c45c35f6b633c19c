namespace ZonesAuthor.templatebuilder {
	/// <summary>
	/// Summary description for TemplateData.
	/// </summary>
	public class TemplateData {
		
		Template.elementType eType;			// starter templates like SetFor, etc
		Template.templateType tType;		// wherigo elements templates like Character, Item, etc
		string templateArea;				// place the DatasetID, Playerobj really?
		string sentence;
		System.Collections.Generic.List<string> links;			// places in the sentence that have hyperlinks for manual entry
		System.Collections.Generic.List<object> linkData;	// surrounding data needed to write the link
		System.Collections.Generic.List<string> linkObjectType;
		System.Collections.Generic.List<bool> linkPropertyOnly;
		bool group;

		/// <summary>
		/// Key and SubKey are filled from a match, and together they name both the property and the
		/// object.
		/// </summary>
		string key;										// combined key from info collected from match. Subkey+key combines property and object name
		string internalkey;
		string subkey;
		string templateText;
		System.Guid customId;

		ZonesFramework.ZCommand m_zc;

		/// <summary>
		/// For exmaple, SetProperty, Cartridge, Event, Character etc
		/// </summary>
		public Template.elementType EType {
			get { return eType; }
			set { eType = value; }
		}

		/// <summary>
		/// Based on Hsql matches, this is the type of template this is
		/// Derived from  the first two parts of a Wherigo Template ($ED$ParmFor$er$Event)
		/// A Wherigo, Character, LocalTimer, Cartridge, etc type
		/// </summary>
		public Template.templateType TType {
			get { return tType; }
			set { tType = value; }
		}

		/// <summary>
		/// Is this template added to the cartridge/takscript or a personal tasks/cartridge?
		/// </summary>
		public string TemplateArea {
			get { return templateArea; }
			set { templateArea = value; }
		}

		public string Sentence {
			get { return sentence; }
			set { sentence = value; }
		}

		public System.Collections.Generic.List<string> Links {
			get { return links; }
			set { links = value; }
		}
		public System.Collections.Generic.List<object> LinkData {
			get { return linkData; }
			set { linkData = value; }
		}

		public System.Collections.Generic.List<string> LinkObjectType {
			get { return linkObjectType; }
			set { linkObjectType = value; }
		}

		public System.Collections.Generic.List<bool> LinkPropertyOnly {
			get { return linkPropertyOnly; }
			set { linkPropertyOnly = value; }
		}

		/// <summary>
		/// Key used in zntemplateinstruction table
		/// </summary>
		public string Key {
			get { return key; }
			set { key = value; }
		}

		/// <summary>
		/// Internal key to link manually mined itemds.  This is the key cross references the zntemplateobjectinstance
		/// Different from the zntemplateinstruction key
		/// </summary>
		public string InternalKey {
			get { return internalkey; }
			set { internalkey = value; }
		}

		/// <summary>
		/// Subkey used in zntemplateinstruction table
		/// </summary>
		public string SubKey {
			get { return subkey; }
			set { subkey = value; }
		}

		public bool Group {
			get { return group; }
			set { group = value; }
		}

		public string TemplateText {
			get { return templateText; }
			set { templateText = value; }
		}

		/// <summary>
		/// Holds whichever command was assigned; nothing here creates or disposes it.
		/// </summary>
		public ZonesFramework.ZCommand zc {
			get { return m_zc; }
			set { m_zc = value; }
		}


		/// <summary>
		/// Each instance of this needs a custom ID that can't change and can be referenced
		/// within the templates (parameter replacement)  If set to Guid.Empty, then things
		/// are ignored
		/// </summary>
		public System.Guid CustomId {
			get { return customId; }
			set { customId = value; }
		}

		/// <summary>
		/// Needed for the listview in Instruction to have values!
		/// </summary>
		public override string ToString() {
			return TemplateText;
		}

		/// <summary>
		/// The four link lists are created empty so callers can Add without a null check; they are
		/// parallel, so entry i of Links pairs with entry i of LinkData, LinkObjectType and
		/// LinkPropertyOnly, and all four should grow together.
		/// </summary>
		public TemplateData() {
			links = new System.Collections.Generic.List<string> ();
			linkData = new System.Collections.Generic.List<object> ();
			LinkObjectType = new System.Collections.Generic.List<string> ();
			LinkPropertyOnly = new System.Collections.Generic.List<bool> ();
		}
	}
}
