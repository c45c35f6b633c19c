/*
 * A drop-down-only combo box lists the values of an enum array. SetList binds the array, and
 * SetValue or Bind picks an entry by object or by name. Each change of selection caches the item
 * and its text, then raises EnumSelected.
 */
using System;
using System.Windows.Forms;
using System.Data.Odbc;
using System.Drawing;


namespace ZonesAuthor.usercontrols {
	/// <summary>
	/// Summary description for myUserControls.
	/// </summary>

	public class uEnumList : System.Windows.Forms.UserControl {
		private string selectedValue;
		private object selectedObject;
		private System.Windows.Forms.ComboBox cbEnumList;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public string SelectedValue {
			get { return selectedValue; }
		}

		public object SelectedObject {
			get { return selectedObject; }
		}


		public event EventHandler EnumSelected;

		public uEnumList() {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public void SetList(Array enumValues, object val) {
			cbEnumList.DataSource = enumValues;
			if (val != null) {
				cbEnumList.SelectedIndex = cbEnumList.Items.IndexOf(val);
			}
		}

		/// <summary>
		/// If val is not in the list, IndexOf gives -1 and the selection is cleared. The cached
		/// SelectedValue keeps its old text, because the handler returns early on -1.
		/// </summary>
		public bool SetValue(object val) {
			cbEnumList.SelectedIndex = cbEnumList.Items.IndexOf(val);
			if (cbEnumList.SelectedIndex == -1) { return false; }
			return true;
		}

		public bool SetValue(string val) {
			int cnt = 0;
			bool found = false;
			// The cast to Enum assumes SetList was given an enum array. A name like "Zone" matches
			// the item whose ToString is "Zone".
			foreach (Enum s in cbEnumList.Items) {
				if (s.ToString() == val) {
					cbEnumList.SelectedIndex = cnt;
					found = true;
					break;
				}
				cnt++;
			}
			return found;
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.cbEnumList = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			this.cbEnumList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cbEnumList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbEnumList.Location = new System.Drawing.Point(0, 0);
			this.cbEnumList.Name = "cbEnumList";
			this.cbEnumList.Size = new System.Drawing.Size(248, 21);
			this.cbEnumList.TabIndex = 0;
			this.cbEnumList.SelectedIndexChanged += new System.EventHandler(this.cbEnumList_SelectedIndexChanged);
			this.Controls.Add(this.cbEnumList);
			this.Name = "uEnumList";
			this.Size = new System.Drawing.Size(248, 24);
			this.ResumeLayout(false);

		}
		#endregion

		private void cbEnumList_SelectedIndexChanged(object sender, System.EventArgs e) {
			if (cbEnumList.SelectedIndex == -1) { return; }
			selectedValue = cbEnumList.SelectedItem.ToString();
			selectedObject = cbEnumList.SelectedItem;
			if (EnumSelected != null) {
				// The sender is the selected text, not this control.
				EnumSelected(selectedValue, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Unlike SetValue(object), an unknown val leaves the current selection as it is.
		/// </summary>
		public void Bind(object val) {
			int i = cbEnumList.Items.IndexOf(val);
			if (i != -1) {
				cbEnumList.SelectedIndex = i;
			}
		}
	}
}
