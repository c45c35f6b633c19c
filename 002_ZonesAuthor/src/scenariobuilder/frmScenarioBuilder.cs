/*
 * Dialog that collects When and Do scenarios for one ZObject and, on Ok, turns the When scenarios
 * into Conditions on that object. Each add or edit opens frmScenarioPicker and stores a newly
 * built Scenario both in a list view item's Tag and in the matching ArrayList, Whens or Dos. These
 * lists must stay in the same order as lvWhen and lvDo. Bind rebuilds both views from the lists
 * after edits and deletes, and MoveRows swaps neighbouring Do rows in the view and the list
 * together.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZonesFramework;

namespace ZonesAuthor.scenariobuilder
{
	public class frmScenarioBuilder : Form
	{
		/// <summary>
		/// The object the scenarios are built for; the parameterless constructor leaves it unset.
		/// </summary>
		ZObject zObject;
		/// <summary>
		/// Scenario lists kept parallel to lvWhen and lvDo: entry n is the Scenario shown at row n,
		/// which the edit and move handlers rely on.
		/// </summary>
		ArrayList Whens;
		ArrayList Dos;
		private ColumnHeader columnHeader1;
		private ListView lvWhen;
		private Label label1;
		private Label label2;
		private ListView lvDo;
		private ColumnHeader columnHeader2;
		private Button btnWhen;
		private Button btnDo;
		private Button btnDeleteWhen;
		private Button btnEditWhen;
		private Button btnDeleteDo;
		private Button btnEditDo;
		private Button btnDownDo;
		private Button btnUpDo;
		private Button btnOk;
		private Button btnCancel;
		/// <summary>
		///		Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components=null;

		public frmScenarioBuilder()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			Whens = new ArrayList();
			Dos = new ArrayList();
		}
		public frmScenarioBuilder(ZObject zObject)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			Whens = new ArrayList();
			Dos = new ArrayList();

			this.zObject = zObject;
			this.Text = "Scenario Builder[" + zObject.GetType().Name + " " + zObject.Name + "]";
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ZonesAuthor.scenariobuilder.frmScenarioBuilder));
			this.lvWhen = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.lvDo = new System.Windows.Forms.ListView();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.btnWhen = new System.Windows.Forms.Button();
			this.btnDo = new System.Windows.Forms.Button();
			this.btnDeleteWhen = new System.Windows.Forms.Button();
			this.btnEditWhen = new System.Windows.Forms.Button();
			this.btnDeleteDo = new System.Windows.Forms.Button();
			this.btnEditDo = new System.Windows.Forms.Button();
			this.btnDownDo = new System.Windows.Forms.Button();
			this.btnUpDo = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lvWhen
			// 
			this.lvWhen.CheckBoxes = true;
			this.lvWhen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					 this.columnHeader1});
			this.lvWhen.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.lvWhen.Location = new System.Drawing.Point(16, 48);
			this.lvWhen.Name = "lvWhen";
			this.lvWhen.Size = new System.Drawing.Size(400, 112);
			this.lvWhen.TabIndex = 0;
			this.lvWhen.View = System.Windows.Forms.View.Details;
			this.lvWhen.SelectedIndexChanged += new System.EventHandler(this.lvWhen_SelectedIndexChanged);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Width = 200;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(18, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 16);
			this.label1.TabIndex = 1;
			this.label1.Text = "When";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 216);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(100, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "Do";
			// 
			// lvDo
			// 
			this.lvDo.CheckBoxes = true;
			this.lvDo.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																				   this.columnHeader2});
			this.lvDo.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.lvDo.Location = new System.Drawing.Point(16, 232);
			this.lvDo.Name = "lvDo";
			this.lvDo.Size = new System.Drawing.Size(400, 120);
			this.lvDo.TabIndex = 3;
			this.lvDo.View = System.Windows.Forms.View.Details;
			this.lvDo.SelectedIndexChanged += new System.EventHandler(this.lvDo_SelectedIndexChanged);
			// 
			// columnHeader2
			// 
			this.columnHeader2.Width = 200;
			// 
			// btnWhen
			// 
			this.btnWhen.Location = new System.Drawing.Point(80, 168);
			this.btnWhen.Name = "btnWhen";
			this.btnWhen.Size = new System.Drawing.Size(128, 23);
			this.btnWhen.TabIndex = 4;
			this.btnWhen.Text = "New When Statement";
			this.btnWhen.Click += new System.EventHandler(this.btnWhen_Click);
			// 
			// btnDo
			// 
			this.btnDo.Location = new System.Drawing.Point(80, 360);
			this.btnDo.Name = "btnDo";
			this.btnDo.Size = new System.Drawing.Size(112, 23);
			this.btnDo.TabIndex = 5;
			this.btnDo.Text = "New Do Statement";
			this.btnDo.Click += new System.EventHandler(this.btnDo_Click);
			// 
			// btnDeleteWhen
			// 
			this.btnDeleteWhen.Enabled = false;
			this.btnDeleteWhen.Location = new System.Drawing.Point(224, 168);
			this.btnDeleteWhen.Name = "btnDeleteWhen";
			this.btnDeleteWhen.TabIndex = 6;
			this.btnDeleteWhen.Text = "Delete";
			this.btnDeleteWhen.Click += new System.EventHandler(this.btnDeleteWhen_Click);
			// 
			// btnEditWhen
			// 
			this.btnEditWhen.Enabled = false;
			this.btnEditWhen.Location = new System.Drawing.Point(312, 168);
			this.btnEditWhen.Name = "btnEditWhen";
			this.btnEditWhen.TabIndex = 7;
			this.btnEditWhen.Text = "Edit";
			this.btnEditWhen.Click += new System.EventHandler(this.btnEditWhen_Click);
			// 
			// btnDeleteDo
			// 
			this.btnDeleteDo.Enabled = false;
			this.btnDeleteDo.Location = new System.Drawing.Point(224, 360);
			this.btnDeleteDo.Name = "btnDeleteDo";
			this.btnDeleteDo.TabIndex = 8;
			this.btnDeleteDo.Text = "Delete";
			this.btnDeleteDo.Click += new System.EventHandler(this.btnDeleteDo_Click);
			// 
			// btnEditDo
			// 
			this.btnEditDo.Enabled = false;
			this.btnEditDo.Location = new System.Drawing.Point(312, 360);
			this.btnEditDo.Name = "btnEditDo";
			this.btnEditDo.TabIndex = 9;
			this.btnEditDo.Text = "Edit";
			this.btnEditDo.Click += new System.EventHandler(this.btnEditDo_Click);
			// 
			// btnDownDo
			// 
			this.btnDownDo.Enabled = false;
			this.btnDownDo.Image = ((System.Drawing.Image)(resources.GetObject("btnDownDo.Image")));
			this.btnDownDo.Location = new System.Drawing.Point(424, 296);
			this.btnDownDo.Name = "btnDownDo";
			this.btnDownDo.Size = new System.Drawing.Size(24, 32);
			this.btnDownDo.TabIndex = 33;
			this.btnDownDo.Click += new System.EventHandler(this.btnDownDo_Click);
			// 
			// btnUpDo
			// 
			this.btnUpDo.Enabled = false;
			this.btnUpDo.Image = ((System.Drawing.Image)(resources.GetObject("btnUpDo.Image")));
			this.btnUpDo.Location = new System.Drawing.Point(424, 256);
			this.btnUpDo.Name = "btnUpDo";
			this.btnUpDo.Size = new System.Drawing.Size(24, 32);
			this.btnUpDo.TabIndex = 32;
			this.btnUpDo.Click += new System.EventHandler(this.btnUpDo_Click);
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(160, 424);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 34;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(248, 424);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 35;
			this.btnCancel.Text = "Cancel";
			// 
			// frmScenarioBuilder
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(464, 454);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnDownDo);
			this.Controls.Add(this.btnUpDo);
			this.Controls.Add(this.btnEditDo);
			this.Controls.Add(this.btnDeleteDo);
			this.Controls.Add(this.btnEditWhen);
			this.Controls.Add(this.btnDeleteWhen);
			this.Controls.Add(this.btnDo);
			this.Controls.Add(this.btnWhen);
			this.Controls.Add(this.lvDo);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lvWhen);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmScenarioBuilder";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Scenario Builder";
			this.ResumeLayout(false);

		}
		#endregion
		#region Event Handlers
		/// <summary>
		/// Opens the picker in Evaluate mode. On OK it builds a new Scenario from the selection,
		/// creating a new InputData for each entry and assigning its fields one by one. The row
		/// starts checked and is appended to both lvWhen and Whens, which keeps them aligned.
		/// </summary>
		private void btnWhen_Click(object sender, EventArgs e)
		{
			frmScenarioPicker frmBuild = new frmScenarioPicker("Evaluate");
			if (frmBuild.ShowDialog(this) == DialogResult.OK)
			{
				ListViewItem item = new ListViewItem(frmBuild.selectedScenario.ToString());

								
				Scenario s = new Scenario();
				s.Id = frmBuild.selectedScenario.Id;

				InputData i;
				foreach(InputData indata in frmBuild.selectedScenario.InputData)
				{
					i = new InputData();
					i.name = indata.name;
					i.obj = indata.obj;
					i.objects = indata.objects;
					i.objval = indata.objval;
					i.type = indata.type;
					i.val = indata.val;
					s.InputData.Add(i);
				}
				s.Sentence = frmBuild.selectedScenario.Sentence;
				s.Verb = frmBuild.selectedScenario.Verb;
				s.Keyword = frmBuild.selectedScenario.Keyword;

				item.Tag = s;
				item.Checked = true;
				lvWhen.Items.Add(item);
				Whens.Add(s);
			}
		}
		/// <summary>
		/// Works like the When case but uses Do mode and appends to lvDo and Dos.
		/// </summary>
		private void btnDo_Click(object sender, EventArgs e)
		{
			frmScenarioPicker frmBuild = new frmScenarioPicker("Do");
			if (frmBuild.ShowDialog(this) == DialogResult.OK)
			{
				ListViewItem item = new ListViewItem(frmBuild.selectedScenario.ToString());

				Scenario s = new Scenario();
				s.Id = frmBuild.selectedScenario.Id;

				InputData i;
				foreach(InputData indata in frmBuild.selectedScenario.InputData)
				{
					i = new InputData();
					i.name = indata.name;
					i.obj = indata.obj;
					i.objects = indata.objects;
					i.objval = indata.objval;
					i.type = indata.type;
					i.val = indata.val;
					s.InputData.Add(i);
				}
				s.Sentence = frmBuild.selectedScenario.Sentence;
				s.Verb = frmBuild.selectedScenario.Verb;
				s.Keyword = frmBuild.selectedScenario.Keyword;

				item.Tag = s;
				item.Checked = true;

				lvDo.Items.Add(item);
				Dos.Add(s);
			}
		}
		/// <summary>
		/// Enables Edit and Delete once a row is selected; clearing the selection does not disable
		/// them, and only the delete handler turns them off.
		/// </summary>
		private void lvWhen_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(lvWhen.SelectedIndices.Count > 0)
			{
				btnEditWhen.Enabled = true;
				btnDeleteWhen.Enabled = true;
			}
		}
		private void lvDo_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(lvDo.SelectedIndices.Count > 0)
			{
				btnEditDo.Enabled = true;
				btnDeleteDo.Enabled = true;
				btnUpDo.Enabled = true;
				btnDownDo.Enabled = true;
			}
		}
		/// <summary>
		/// Reopens the picker on the selected Scenario, then replaces the entry at the same index
		/// in Whens and calls Bind. Bind recreates every row, so the selection is lost while the
		/// buttons stay enabled.
		/// </summary>
		private void btnEditWhen_Click(object sender, EventArgs e)
		{
			if ( lvWhen.SelectedIndices.Count == 0 ) return;

			ListViewItem item = lvWhen.Items[lvWhen.SelectedIndices[0]];
			frmScenarioPicker frmBuild = new frmScenarioPicker("When",(Scenario)item.Tag);
			if (frmBuild.ShowDialog(this) == DialogResult.OK)
			{

				Scenario s = new Scenario();
				s.Id = frmBuild.selectedScenario.Id;

				InputData i;
				foreach(InputData indata in frmBuild.selectedScenario.InputData)
				{
					i = new InputData();
					i.name = indata.name;
					i.obj = indata.obj;
					i.objects = indata.objects;
					i.objval = indata.objval;
					i.type = indata.type;
					i.val = indata.val;
					s.InputData.Add(i);
				}
				s.Sentence = frmBuild.selectedScenario.Sentence;
				s.Verb = frmBuild.selectedScenario.Verb;
				s.Keyword = frmBuild.selectedScenario.Keyword;
				item.Tag = s;
				item.Checked = true;

				Whens[lvWhen.SelectedIndices[0]] = s;
				Bind();
			}
		}
		/// <summary>
		/// Removes from Whens the first entry equal to the row's Tag, which is the same Scenario
		/// object stored by add, edit and Bind. Bind then refills the view with nothing selected,
		/// so the buttons are disabled.
		/// </summary>
		private void btnDeleteWhen_Click(object sender, EventArgs e)
		{
			if(lvWhen.SelectedIndices.Count > 0)
			{
				if(MessageBox.Show("Delete selected statement?","Delete When Statement",MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button1) == DialogResult.Yes)
				{
					Whens.Remove(lvWhen.Items[lvWhen.SelectedIndices[0]].Tag);
					Bind();
					if(lvWhen.SelectedIndices.Count == 0)
					{
						btnEditWhen.Enabled = false;
						btnDeleteWhen.Enabled = false;
					}		
				}
			}
		}
		private void btnDeleteDo_Click(object sender, EventArgs e)
		{
			if(lvDo.SelectedIndices.Count > 0)
			{
				if(MessageBox.Show("Delete selected statement?","Delete Do Statement",MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button1) == DialogResult.Yes)
				{
					Dos.Remove(lvDo.Items[lvDo.SelectedIndices[0]].Tag);
					Bind();
					if(lvDo.SelectedIndices.Count == 0)
					{
						btnEditDo.Enabled = false;
						btnDeleteDo.Enabled = false;
						btnUpDo.Enabled = false;
						btnDownDo.Enabled = false;
					}		
				}
			}
		}

		private void btnEditDo_Click(object sender, EventArgs e)
		{
			if ( lvDo.SelectedIndices.Count == 0 ) return;

			ListViewItem item = lvDo.Items[lvDo.SelectedIndices[0]];
			frmScenarioPicker frmBuild = new frmScenarioPicker("Do",(Scenario)item.Tag);
			if (frmBuild.ShowDialog(this) == DialogResult.OK)
			{

				Scenario s = new Scenario();
				s.Id = frmBuild.selectedScenario.Id;

				InputData i;
				foreach(InputData indata in frmBuild.selectedScenario.InputData)
				{
					i = new InputData();
					i.name = indata.name;
					i.obj = indata.obj;
					i.objects = indata.objects;
					i.objval = indata.objval;
					i.type = indata.type;
					i.val = indata.val;
					s.InputData.Add(i);
				}
				s.Sentence = frmBuild.selectedScenario.Sentence;
				s.Verb = frmBuild.selectedScenario.Verb;
				s.Keyword = frmBuild.selectedScenario.Keyword;

				item.Tag = s;
				item.Checked = true;

				Dos[lvDo.SelectedIndices[0]] = s;
				Bind();
			}
		}
		/// <summary>
		/// Recreates every row from Whens and Dos in list order; every row comes back checked,
		/// whatever its previous check state was.
		/// </summary>
		private void Bind()
		{
			lvWhen.Items.Clear();
			lvDo.Items.Clear();

			ListViewItem item;
			foreach(Scenario s in Whens)
			{
				item = new ListViewItem(s.ToString());
				item.Tag = s;
				item.Checked = true;
				lvWhen.Items.Add(item);
			}
			foreach(Scenario s in Dos)
			{
				item = new ListViewItem(s.ToString());
				item.Tag = s;
				item.Checked = true;
				lvDo.Items.Add(item);
			}
		}
		/// <summary>
		/// Moves the selected Do row up by swapping it with the row above: with Dos [A, B, C] and B
		/// selected, MoveRows(1) gives [B, A, C]. The top row and a single-row list are left
		/// unchanged.
		/// </summary>
		private void btnUpDo_Click(object sender, EventArgs e)
		{
			// make sure we've actually got something selected
			if ( lvDo.SelectedIndices.Count == 0 ) return;

			// make sure we've got more than a single row
			if ( lvDo.Items.Count == 1 ) return;

			//make sure this row isn't already at the top
			if ( lvDo.SelectedIndices[0] == 0 ) return;

			int iStartPosition = lvDo.SelectedIndices[0];

			int iNewPosition = (iStartPosition == 0 ? 0 : iStartPosition );
			if ( iNewPosition == 0 ) return;
			MoveRows( lvDo,Dos, iNewPosition );
		}

		/// <summary>
		/// Moves the selected row down by passing the index of the row below: with [A, B, C] and B
		/// selected, MoveRows(2) gives [A, C, B]. For the last row the incremented index equals the
		/// count, so nothing moves.
		/// </summary>
		private void btnDownDo_Click(object sender, EventArgs e)
		{
			if ( lvDo.SelectedIndices.Count == 0 ) return;

			if ( lvDo.Items.Count == 1 ) return;

			int iStartPosition = lvDo.SelectedIndices[0];
			int iMaxRow = lvDo.Items.Count;
			++iStartPosition;

			if (iStartPosition > 0 && iStartPosition < iMaxRow)
				MoveRows( lvDo, Dos, iStartPosition);
		}

		/// <summary>
		/// Swaps the entries at idx-1 and idx in both the view and scenarioList, so idx must be at
		/// least 1 and below the count. The higher index is removed first so that idx-1 still
		/// points at its entry, and then both entries are reinserted in swapped positions.
		/// </summary>
		private void MoveRows( ListView lv, ArrayList scenarioList, int idx)
		{
			lv.BeginUpdate();

			ListViewItem item1 = lv.Items[idx];
			ListViewItem item2 = lv.Items[idx-1];

			Scenario scene1 = (Scenario)scenarioList[idx];
			Scenario scene2 = (Scenario)scenarioList[idx-1];

			lv.Items.RemoveAt( idx );
			scenarioList.RemoveAt(idx);

			lv.Items.RemoveAt(idx-1);
			scenarioList.RemoveAt(idx-1);

			lv.Items.Insert( idx-1, item1 );
			scenarioList.Insert(idx-1, scene1);

			lv.Items.Insert( idx, item2 );
			scenarioList.Insert(idx, scene2);

			lv.Focus();
			lv.EndUpdate();
		}

		/// <summary>
		/// Adds one Condition to zObject for each When scenario, named by its Keyword or, when
		/// Keyword is null, by its Verb, with zObject as the target. The button's OK DialogResult
		/// closes the dialog after this runs.
		/// </summary>
		private void btnOk_Click(object sender, EventArgs e)
		{
			foreach(Scenario s in Whens)
			{
				Condition c = new Condition();
				if(s.Keyword != null)
					c.Name = s.Keyword;
				else
					c.Name = s.Verb;
				
				c.Target = zObject;
				zObject.Conditions.Add(c);
			}
		}
		#endregion
	}
}
