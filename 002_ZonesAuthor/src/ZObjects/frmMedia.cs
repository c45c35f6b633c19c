/*
 * Edits a media object in a dialog: its name, description and alternate text through the shared
 * attributes panel, and its list of files. Each constructor fills the panel and copies the
 * object's current files into a working list. Add and Remove change only that list and redraw the
 * list box. On Ok the input is validated; a new object is then added to the cartridge and the
 * object table is reloaded. The fields are written and the file collection is rebuilt from the
 * list, and a rename is also applied to the event script.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using ZonesAuthor.usercontrols;
using ZonesFramework;
using static ZonesFramework.Enums;

namespace ZonesAuthor.ZObjects
{
	/// <summary>
	/// Creates a media object (parameterless constructor) or edits one: its name, description
	/// and alternate text, and its files, one per variant of the picture or sound, each typed by
	/// its extension. The first file is the one shown by default.
	/// </summary>
	public class frmMedia : System.Windows.Forms.Form
	{
		/// <summary>
		/// The media being edited; when adding, a new ZMedia that joins the cartridge only on Ok.
		/// </summary>
		private ZObject zObject;
		/// <summary>
		/// True only from the parameterless constructor; it forces the duplicate-name check, adds
		/// the object to the cartridge and skips the script rename.
		/// </summary>
		private bool adding;
		/// <summary>
		/// The name when the form opened, or "" when adding; Ok compares it with the new name to
		/// detect a rename.
		/// </summary>
		private string oldname = "";
		/// <summary>
		/// Working copy of the ZMediaObject entries, in display order; the list box is rebuilt from
		/// it, so a list index is also an index here.
		/// </summary>
		private ArrayList files = new ArrayList();
		private uBaseAttributes uBaseAttributes1;
		private System.Windows.Forms.GroupBox grpFiles;
		private System.Windows.Forms.ListBox lstFiles;
		private System.Windows.Forms.Button btnAddFile;
		private System.Windows.Forms.Button btnRemoveFile;
		private ZImageSelect zImageSelect1;
		private System.Windows.Forms.Button btnOk;

		public frmMedia()
		{
			InitializeComponent();
			adding = true;
			zObject = new ZMedia();
			BindData();
		}

		public frmMedia(ZObject zObject)
		{
			InitializeComponent();
			this.zObject = zObject;
			oldname = zObject.Name;
			BindData();
		}

		private void BindData()
		{
			uBaseAttributes1.SetOverrides(new bool[] { false, false, false, false });
			uBaseAttributes1.SetTabOverrides(new bool[] { false, false });
			uBaseAttributes1.SetVisibleOverride(false);
			uBaseAttributes1.SetMediaOverride(false);
			uBaseAttributes1.SetZObject(zObject);
			// Copying the entries lets files be added or removed without touching the object's
			// collection until Ok.
			files.AddRange(((ZMedia)zObject).ZMediaObjects);
			BindFiles();
		}

		private void BindFiles()
		{
			// Rebuilding the list clears the selection; DisplayMember "Filename" shows each path.
			lstFiles.Items.Clear();
			lstFiles.Items.AddRange(files.ToArray());
		}

		/// <summary>
		/// Adds the file chosen in the picture box below; its extension must name a media type.
		/// </summary>
		private void btnAddFile_Click(object sender, EventArgs e)
		{
			string fileName = zImageSelect1.FileName;
			if (fileName == null || !File.Exists(fileName))
			{
				MessageBox.Show("Choose an existing file first.", "Add a File", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			ZMediaObject zmo = new ZMediaObject();
			try
			{
				// The extension without its dot is matched case-insensitively to a MediaTypes
				// name, e.g. "photo.JPG" gives "JPG". A file with no extension gives "", which
				// Enum.Parse rejects with ArgumentException just like an unknown extension.
				zmo.MediaType = (MediaTypes)Enum.Parse(typeof(MediaTypes), Path.GetExtension(fileName).TrimStart('.'), true);
			}
			catch (ArgumentException)
			{
				MessageBox.Show("'" + Path.GetExtension(fileName) + "' files are not a media type.", "Add a File", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// The entry is named after the file without its extension and keeps the full path as
			// chosen.
			zmo.Name = Path.GetFileNameWithoutExtension(fileName);
			zmo.Filename = fileName;
			files.Add(zmo);
			BindFiles();
		}

		private void btnRemoveFile_Click(object sender, EventArgs e)
		{
			if (lstFiles.SelectedIndex == -1)
				return;
			// The selected index is valid for files because BindFiles adds one row per entry in
			// list order.
			files.RemoveAt(lstFiles.SelectedIndex);
			BindFiles();
		}

		private void lstFiles_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (lstFiles.SelectedIndex != -1)
				zImageSelect1.FileName = ((ZMediaObject)lstFiles.SelectedItem).Filename;
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			string error = null;
			// Only the first failing check is reported. The duplicate check is skipped when an
			// edited object keeps its name, so it never clashes with itself.
			if (uBaseAttributes1.ObjName.Length == 0)
				error = "Name Required.";
			else if ((adding || uBaseAttributes1.ObjName != oldname) && CartridgeData.IsDuplicate(uBaseAttributes1.ObjName, zObject.GetType().Name.ToLower(), CartridgeData.Instance.Cartridge))
				error = "Duplicate name found for this object type.";
			else if (files.Count == 0)
				error = "Add at least one file.";
			else if (!LuaOutput.IsValidLuaString(uBaseAttributes1.Description) || !LuaOutput.IsValidLuaString(uBaseAttributes1.Alt))
				error = "Invalid text in the description or alternate text field.";
			if (error != null)
			{
				MessageBox.Show(error, "Media", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
				// The name field takes focus whatever the error was.
				uBaseAttributes1.SetFocus("txtName");
				return;
			}
			ZMedia media = (ZMedia)zObject;
			if (adding)
			{
				// A new object is added and the object table reloaded before its name and other
				// fields are set below.
				CartridgeData.Instance.Cartridge.Media.Add(media);
				CartridgeData.Instance.Cartridge.LoadObjectTable(CartridgeData.Instance.Cartridge);
			}
			media.Name = uBaseAttributes1.ObjName;
			media.Description = uBaseAttributes1.Description;
			media.AltText = uBaseAttributes1.Alt;
			// A fresh collection built from the list drops removed files and keeps the list's
			// order, so the first row stays the default file.
			media.ZMediaObjects = new ZMediaObjectCollection();
			foreach (ZMediaObject zmo in files)
				media.ZMediaObjects.Add(zmo);

			if (!adding && oldname != media.Name)
			{
				// Both Lua names share the type prefix from TranslateToLuaName, so only the name
				// part differs between them.
				string oldLuaName = LuaOutput.TranslateToLuaName(media) + LuaOutput.GetLuaName(oldname);
				string newLuaName = LuaOutput.TranslateToLuaName(media) + LuaOutput.GetLuaName(media.Name);
				CartridgeData.Instance.WigCartEvents.RenameObjectInScript(oldLuaName, newLuaName);
			}
			// Setting DialogResult closes the modal dialog and reports OK to the caller.
			this.DialogResult = DialogResult.OK;
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.uBaseAttributes1 = new ZonesAuthor.usercontrols.uBaseAttributes();
			this.grpFiles = new System.Windows.Forms.GroupBox();
			this.lstFiles = new System.Windows.Forms.ListBox();
			this.btnAddFile = new System.Windows.Forms.Button();
			this.btnRemoveFile = new System.Windows.Forms.Button();
			this.zImageSelect1 = new ZonesAuthor.usercontrols.ZImageSelect();
			this.btnOk = new System.Windows.Forms.Button();
			this.grpFiles.SuspendLayout();
			this.SuspendLayout();
			this.uBaseAttributes1.Location = new System.Drawing.Point(16, 16);
			this.uBaseAttributes1.Name = "uBaseAttributes1";
			this.uBaseAttributes1.Size = new System.Drawing.Size(300, 166);
			this.uBaseAttributes1.TabIndex = 0;
			this.lstFiles.DisplayMember = "Filename";
			this.lstFiles.HorizontalScrollbar = true;
			this.lstFiles.Location = new System.Drawing.Point(10, 20);
			this.lstFiles.Name = "lstFiles";
			this.lstFiles.Size = new System.Drawing.Size(170, 199);
			this.lstFiles.SelectedIndexChanged += new System.EventHandler(this.lstFiles_SelectedIndexChanged);
			this.btnAddFile.Location = new System.Drawing.Point(10, 226);
			this.btnAddFile.Size = new System.Drawing.Size(80, 23);
			this.btnAddFile.Text = "Add";
			this.btnAddFile.Click += new System.EventHandler(this.btnAddFile_Click);
			this.btnRemoveFile.Location = new System.Drawing.Point(100, 226);
			this.btnRemoveFile.Size = new System.Drawing.Size(80, 23);
			this.btnRemoveFile.Text = "Remove";
			this.btnRemoveFile.Click += new System.EventHandler(this.btnRemoveFile_Click);
			this.zImageSelect1.fileFilter = "Media files|*.bmp;*.png;*.jpg;*.jpeg;*.gif;*.wav;*.mp3;*.ogg;*.swf;*.fdl;*.txt|All files (*.*)|*.*";
			this.zImageSelect1.Location = new System.Drawing.Point(188, 16);
			this.zImageSelect1.Name = "zImageSelect1";
			this.zImageSelect1.Size = new System.Drawing.Size(432, 232);
			this.grpFiles.Controls.Add(this.lstFiles);
			this.grpFiles.Controls.Add(this.btnAddFile);
			this.grpFiles.Controls.Add(this.btnRemoveFile);
			this.grpFiles.Controls.Add(this.zImageSelect1);
			this.grpFiles.Location = new System.Drawing.Point(16, 188);
			this.grpFiles.Size = new System.Drawing.Size(630, 258);
			this.grpFiles.TabIndex = 1;
			this.grpFiles.Text = "Files";
			this.btnOk.Location = new System.Drawing.Point(293, 456);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 2;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			this.AcceptButton = this.btnOk;
			this.ClientSize = new System.Drawing.Size(662, 490);
			this.Controls.Add(this.uBaseAttributes1);
			this.Controls.Add(this.grpFiles);
			this.Controls.Add(this.btnOk);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmMedia";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Media";
			this.grpFiles.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
