/*
 * Lets the user pick a GPX file, lists all of its waypoints checked, and on OK returns the checked
 * ones through SelectedWpts. ReadGpx parses the whole file into wpt objects before the list is
 * filled. For each field it takes the cache-extension value first and falls back to the plain GPX
 * element. Select matches elements by local name, so the GPX and extension namespaces need not be
 * declared. OK keeps the form open until at least one cache is checked.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace ZonesAuthor.wizards.Geocaching
{
	/// <summary>
	/// Reads the waypoints of a GPX file of geocaches (GPX 1.0 or 1.1, with the cache details of
	/// its cache extension) and lets the user check those to use; the caller reads SelectedWpts
	/// after OK.
	/// </summary>
	public class frmImportGpx : frmOkCancel
	{
		/// <summary>
		/// One cache: its name, long description, cache type and country from the cache
		/// extension (the waypoint's own name, description and type when it has none), its
		/// position and its first five logs.
		/// </summary>
		public class wpt
		{
			public string name;
			public string longdesc;
			public string cachetype;
			public string country;
			public double lat;
			public double lon;
			public List<geocacheLogEntry> logs = new List<geocacheLogEntry>();

			public override string ToString()
			{
				return name + " (" + cachetype + ")";
			}
		}

		public class geocacheLogEntry
		{
			public DateTime date;
			public string type;
			public string text;
		}

		public List<wpt> SelectedWpts;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtFile;
		private System.Windows.Forms.Button btnBrowse;
		private System.Windows.Forms.CheckedListBox lstWpts;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;

		public frmImportGpx()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The file's waypoints, all checked; a file that can't be read leaves the list empty.
		/// </summary>
		private void btnBrowse_Click(object sender, EventArgs e)
		{
			// A cancelled dialog leaves the previous file name and list as they were.
			if (openFileDialog1.ShowDialog(this) != DialogResult.OK)
				return;
			txtFile.Text = openFileDialog1.FileName;
			lstWpts.Items.Clear();
			try
			{
				// ReadGpx returns only after the whole file has parsed, so a file that throws
				// partway adds none of its waypoints.
				foreach (wpt w in ReadGpx(openFileDialog1.FileName))
					lstWpts.Items.Add(w, true);
			}
			catch (Exception ex)
			{
				MessageBox.Show("Could not read " + openFileDialog1.FileName + ":\r\n" + ex.Message, "Import Caches", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		public static List<wpt> ReadGpx(string fileName)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(fileName);
			List<wpt> wpts = new List<wpt>();
			foreach (XmlNode node in Select(doc.DocumentElement, "wpt"))
			{
				wpt w = new wpt();
				// Null when neither element is present; ToString then shows only " (type)".
				w.name = ReadText(node, "cache/name") ?? ReadText(node, "name");
				w.longdesc = ReadText(node, "cache/long_description") ?? ReadText(node, "desc") ?? "";
				// A plain type such as "Geocache|Traditional Cache" keeps the part after the last
				// bar, "Traditional Cache"; with no type element at all it is "".
				w.cachetype = ReadText(node, "cache/type") ?? (ReadText(node, "type") ?? "").Split('|').Last();
				w.country = ReadText(node, "cache/country");
				// The invariant culture reads "52.08" the same under any locale; a waypoint
				// without lat or lon throws, and the whole file is rejected.
				w.lat = double.Parse(node.Attributes["lat"].Value, CultureInfo.InvariantCulture);
				w.lon = double.Parse(node.Attributes["lon"].Value, CultureInfo.InvariantCulture);
				// Only the first five logs in document order are kept.
				foreach (XmlNode log in Select(node, "cache/logs/log").Cast<XmlNode>().Take(5))
				{
					geocacheLogEntry entry = new geocacheLogEntry();
					// A log without a date gives Parse a null and fails the file.
					entry.date = DateTime.Parse(ReadText(log, "date"), CultureInfo.InvariantCulture);
					entry.type = ReadText(log, "type");
					entry.text = ReadText(log, "text");
					w.logs.Add(entry);
				}
				wpts.Add(w);
			}
			return wpts;
		}

		/// <summary>
		/// The elements down the path of local names, whatever their namespace.
		/// </summary>
		private static XmlNodeList Select(XmlNode node, string path)
		{
			return node.SelectNodes(String.Join("/", path.Split('/').Select(name => "*[local-name()='" + name + "']")));
		}

		private static string ReadText(XmlNode node, string path)
		{
			XmlNodeList found = Select(node, path);
			// Null means absent, so the ?? fallbacks apply only then; an empty cache/name gives ""
			// rather than the waypoint's own name.
			return found.Count == 0 ? null : found[0].InnerText.Trim();
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			// Checked caches in list order; the list is set even when empty.
			SelectedWpts = lstWpts.CheckedItems.Cast<wpt>().ToList();
			if (SelectedWpts.Count == 0)
			{
				MessageBox.Show("Check the caches to import.", "Import Caches", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// On a modal form this closes it with OK.
			this.DialogResult = DialogResult.OK;
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.txtFile = new System.Windows.Forms.TextBox();
			this.btnBrowse = new System.Windows.Forms.Button();
			this.lstWpts = new System.Windows.Forms.CheckedListBox();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.SuspendLayout();
			this.label1.Location = new System.Drawing.Point(12, 9);
			this.label1.Size = new System.Drawing.Size(360, 16);
			this.label1.Text = "GPX file of caches:";
			this.txtFile.Location = new System.Drawing.Point(12, 28);
			this.txtFile.Name = "txtFile";
			this.txtFile.ReadOnly = true;
			this.txtFile.Size = new System.Drawing.Size(300, 20);
			this.btnBrowse.Location = new System.Drawing.Point(318, 26);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new System.Drawing.Size(75, 23);
			this.btnBrowse.TabIndex = 0;
			this.btnBrowse.Text = "Browse...";
			this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			this.lstWpts.CheckOnClick = true;
			this.lstWpts.Location = new System.Drawing.Point(12, 58);
			this.lstWpts.Name = "lstWpts";
			this.lstWpts.Size = new System.Drawing.Size(381, 184);
			this.lstWpts.TabIndex = 1;
			this.openFileDialog1.Filter = "GPX files (*.gpx)|*.gpx|All files (*.*)|*.*";
			this.openFileDialog1.Title = "Import Caches from a GPX File";
			this.Controls.Add(this.label1);
			this.Controls.Add(this.txtFile);
			this.Controls.Add(this.btnBrowse);
			this.Controls.Add(this.lstWpts);
			this.Name = "frmImportGpx";
			AddButtons("Import Caches", new System.EventHandler(this.btnOk_Click));
			this.ResumeLayout(false);
		}
		#endregion
	}
}
