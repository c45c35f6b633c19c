/*
 * A two-step WinForms picker for cartridge objects. The caller fills the upper list with type
 * names through SetObjectTypes, and choosing a type fills the lower list from the cartridge held
 * by CartridgeData.Instance. Choosing an object stores it in SelectedObject and raises
 * ObjectSelected with that object as sender. Selecting ZGps hides the lower list and raises the
 * event at once with a new ZGps. FilterVariableType narrows the lower list to ZVariable objects of
 * one type. BindObjectType and BindObjectData only select entries already listed, so types must be
 * set first, and a type must be chosen before its object.
 */
namespace ZonesAuthor.usercontrols
{
    using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
	using ZonesFramework;

	/// <summary>
	/// Lets the user pick a cartridge object by its type.
	/// </summary>
	public class uObjectIdPicker : System.Windows.Forms.UserControl
	{
		public ZObject SelectedObject;
		public string  SelectedType;
		private string filterVariableType;
		public string FilterVariableType { get { return filterVariableType; } set { filterVariableType = value; } }

		public event System.EventHandler ObjectSelected;
		/// <summary>
		/// True while SetObjectTypes refills the type list, so the type-change handler ignores the
		/// index changes this causes.
		/// </summary>
		private bool loading;

		#region WinForms Designer Generated Code

		//This call is required by the Windows.Forms Designer.

		private System.Windows.Forms.ComboBox cboObject;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cboZObjects;
        private System.ComponentModel.Container components = null;
	
        /// <summary>
        /// uObjectIdPicker constructor
        /// </summary>
		public uObjectIdPicker()
		{
			InitializeComponent();
		}

		/// <summary>
        /// Cleanup any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
            }
		    base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() 
		{
            this.cboObject = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cboZObjects = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // cboObject
            // 
            this.cboObject.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboObject.Location = new System.Drawing.Point(8, 26);
            this.cboObject.Name = "cboObject";
            this.cboObject.Size = new System.Drawing.Size(208, 21);
            this.cboObject.TabIndex = 0;
            this.cboObject.SelectedIndexChanged += new System.EventHandler(this.cboObject_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(136, 16);
            this.label1.TabIndex = 1;
            this.label1.Text = "Pick an Object Type";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 56);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(136, 16);
            this.label2.TabIndex = 2;
            this.label2.Text = "Pick an Object";
            // 
            // cboZObjects
            // 
            this.cboZObjects.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboZObjects.Location = new System.Drawing.Point(8, 72);
            this.cboZObjects.Name = "cboZObjects";
            this.cboZObjects.Size = new System.Drawing.Size(208, 21);
            this.cboZObjects.TabIndex = 3;
            this.cboZObjects.SelectedIndexChanged += new System.EventHandler(this.cboZObjects_SelectedIndexChanged);
            // 
            // uObjectIdPicker
            // 
            this.Controls.Add(this.cboZObjects);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cboObject);
            this.Name = "uObjectIdPicker";
            this.Size = new System.Drawing.Size(224, 104);
            this.ResumeLayout(false);

        }
		#endregion
		#endregion

		private void cboObject_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(loading == true)
			{
				return;
			}
			if(cboObject.SelectedIndex == -1)
			{
				return;
			}
			SelectedType = cboObject.Text;
			BindSelectedObject();
		}

		private void BindSelectedObject()
		{
			// Nothing is bound while no cartridge is loaded.
			if(CartridgeData.Instance.Cartridge == null)
			{
				return;
			}
			if(SelectedType !="ZGps")
			{
				label2.Show	();
				cboZObjects.Show();
			} 
			else 
			{
				label2.Hide	();
				cboZObjects.Hide();
				SelectedObject = new ZGps( );
				if(ObjectSelected != null)
				{
					ObjectSelected(SelectedObject, EventArgs.Empty);
				}
				return;
			}
			// A type name not in this switch leaves the lower list holding its previous items.
			switch(SelectedType)
			{
				case "Cartridge":
					ArrayList cart = new ArrayList ();
					cart.Add(CartridgeData.Instance.Cartridge);
					BindCboCartridgeList(cart);
					break;
				case "Zone":
					BindCboCartridgeList(CartridgeData.Instance.Cartridge.Zones);
					break;
				case "Item":
					BindCboCartridgeList(CartridgeData.Instance.Cartridge.Items);
					break;
				case "Task":
					BindCboCartridgeList(CartridgeData.Instance.Cartridge.Tasks);
					break;
				case "Character":
					BindCboCartridgeList(CartridgeData.Instance.Cartridge.Characters);
					break;
				case "ZTimer":
					BindCboCartridgeList(CartridgeData.Instance.Cartridge.Timers);
					break;
				case "ZVariable":
					BindCboCartridgeList(CartridgeData.Instance.Cartridge.Variables);
					break;
				case "SystemVariable":
					// System variables are copied into a new ArrayList, with each element cast to
					// SystemVariable, and that list is bound.
					ArrayList _variableList = new ArrayList();
					foreach(SystemVariable sv in CartridgeData.Instance.Cartridge.SystemVariables)
					{
						_variableList.Add(sv);
					}
					BindCboCartridgeList(_variableList);
					break;
				case "ZMedia":
					BindCboCartridgeList(CartridgeData.Instance.Cartridge.Media);
					break;
				case "ZInput":
					BindCboCartridgeList(CartridgeData.Instance.Cartridge.ZInputs);
					break;
			}
		}
		
		private void BindCboCartridgeList(ArrayList objCollection)
		{
			cboZObjects.Items.Clear();
			cboZObjects.DisplayMember = "Name";
			cboZObjects.ValueMember = "ZObject";
			foreach(ZObject cObject in objCollection)
			{
				// A non-empty filter keeps only ZVariable objects whose Type text equals it, so
				// every other kind of object is left out.
				if(FilterVariableType != "" && FilterVariableType != null)
				{
					
					if(cObject is ZVariable && ((ZVariable)cObject).Type.ToString()== FilterVariableType)

					{
						cboZObjects.Items.Add(cObject);
					}
				} 
				else 
				{
					cboZObjects.Items.Add(cObject);
				}
			}
		}

		public void SetObjectTypes(ArrayList objectTypes)
		{
			loading = true;
			cboObject.Items.Clear();
			foreach(string objectType in objectTypes)
			{
				cboObject.Items.Add(objectType);
			}
			// Cleared before SelectedIndex is set, so setting it below also runs
			// cboObject_SelectedIndexChanged before the explicit bind.
			loading = false;
			if(cboObject.Items.Count > 0)
			{
				cboObject.SelectedIndex = 0;
				SelectedType = objectTypes[0].ToString();
				BindSelectedObject();
			} 
			else 
			{
				SelectedObject = null;
				SelectedType = string.Empty;
			}
		}

		private void cboZObjects_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(cboZObjects.SelectedIndex == -1)
			{
				return;
			}

			this.SelectedObject = ((ZObject)cboZObjects.SelectedItem);
			if(ObjectSelected != null)
			{
				ObjectSelected(SelectedObject, EventArgs.Empty);
			}
		}

		public void BindObjectType(string type)
		{
			int index = cboObject.Items.IndexOf(type);
			if(index != -1)
			{
				cboObject.SelectedIndex = index;
			}
		}

		public void BindObjectData(ZObject zObject)
		{
			int index = cboZObjects.Items.IndexOf(zObject);
			if(index != -1)
			{
				cboZObjects.SelectedIndex = index;
			}
		}
	}
}
