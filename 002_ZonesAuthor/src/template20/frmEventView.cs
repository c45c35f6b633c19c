/*
 * Edits an event's condition groups as a tree of sentences and writes them back to the event only
 * on Ok. The constructor gives each group copy its own ScriptLines list, and btnOk_Click makes
 * these copies the event's WigConditions. Each button changes groups and then calls BindScript,
 * which rebuilds the whole tree and reselects a node. SelectedGroupIndex and SelectedLineIndex
 * read the position back from that node.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZonesFramework;

namespace ZonesAuthor.template20
{
	/// <summary>
	/// The event designer: the event's condition groups, each a run of script lines as LuaOutput
	/// writes them (conditions joined by and/or, actions, "else" and "end"), shown as sentences in
	/// a tree. Conditions and actions are added and edited through frmConditionSelect and
	/// frmActionSelect. The groups are edited as copies and put into the event on Ok. zObject is
	/// null for a message box callback.
	/// </summary>
	public class frmEventView : System.Windows.Forms.Form
	{
		private ZObject zObject;
		private wigEvent wigEvent;
		/// <summary>
		/// Working copies; top-level tree node i is groups[i].
		/// </summary>
		private List<wigConditions> groups = new List<wigConditions>();

		private System.Windows.Forms.Label lblEvent;
		private System.Windows.Forms.TreeView tvScript;
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.TextBox txtDescription;
		private System.Windows.Forms.Label lblComment;
		private System.Windows.Forms.TextBox txtComment;
		private System.Windows.Forms.Button btnAddGroup;
		private System.Windows.Forms.Button btnDeleteGroup;
		private System.Windows.Forms.Button btnAddCondition;
		private System.Windows.Forms.Button btnAddAction;
		private System.Windows.Forms.Button btnAddElse;
		private System.Windows.Forms.Button btnEdit;
		private System.Windows.Forms.Button btnDelete;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;

		public frmEventView(ZObject zObject, wigTEvent wigTEvent, wigEvent wigEvent)
		{
			InitializeComponent();
			this.zObject = zObject;
			this.wigEvent = wigEvent;
			foreach (wigConditions wigConditions in wigEvent.WigConditions)
			{
				wigConditions copy = new wigConditions();
				copy.Description = wigConditions.Description;
				copy.Comment = wigConditions.Comment;
				copy.ScriptLines = new ArrayList(wigConditions.ScriptLines);
				groups.Add(copy);
			}
			lblEvent.Text = (zObject == null ? "" : zObject.GetType().Name + " " + zObject.Name + ": ") + wigEvent.Name
				+ (wigTEvent.Statement == null ? "" : " - " + wigTEvent.Statement);
			// Selects group 0 when there is one. With no groups nothing is selected, and
			// SelectGroup leaves the group controls disabled.
			BindScript(0, -1);
		}

		/// <summary>
		/// One node per group (its description), under it one node per script line; the node of
		/// the group and line given is selected (line -1: the group's node).
		/// </summary>
		private void BindScript(int group, int line)
		{
			tvScript.BeginUpdate();
			tvScript.Nodes.Clear();
			foreach (wigConditions wigConditions in groups)
			{
				TreeNode groupNode = tvScript.Nodes.Add(wigConditions.Description);
				int depth = 0;
				foreach (object scriptLine in wigConditions.ScriptLines)
					groupNode.Nodes.Add(LineText(scriptLine, ref depth));
			}
			tvScript.ExpandAll();
			tvScript.EndUpdate();
			// The rebuild drops the old selection. A group out of range leaves nothing selected,
			// and a line past the group's end falls back to the group node.
			if (group < tvScript.Nodes.Count)
				tvScript.SelectedNode = line < 0 || line >= tvScript.Nodes[group].Nodes.Count ? tvScript.Nodes[group] : tvScript.Nodes[group].Nodes[line];
			SelectGroup();
		}

		/// <summary>
		/// The sentence of a line, indented by the ifs it stands in: "If" before a condition that
		/// opens an if, its join before the others.
		/// </summary>
		private static string LineText(object scriptLine, ref int depth)
		{
			// depth counts open ifs and is carried across a group's lines. For [c1, c2 with a
			// join, a, else, b, end]: c1 prints "If" at 0 and sets depth 1, c2 prints at 0, a at 4
			// spaces, Else at 0, b at 4, and end drops depth to 0 and prints at 0.
			string indent = new string(' ', 4 * Math.Max(depth, 0));
			if (scriptLine is wigCondition)
			{
				wigCondition wigCondition = (wigCondition)scriptLine;
				if (wigCondition.Join != null)
					return new string(' ', 4 * Math.Max(depth - 1, 0)) + wigCondition.GetTemplateWithData();
				depth++;
				return indent + "If " + wigCondition.GetTemplateWithData();
			}
			if (scriptLine is wigAction)
				return indent + (((wigAction)scriptLine).GetTemplateWithData() ?? ((wigAction)scriptLine).Name);
			if (scriptLine.ToString() == "else")
				return new string(' ', 4 * Math.Max(depth - 1, 0)) + "Else";
			if (scriptLine.ToString() == "end")
			{
				depth--;
				return new string(' ', 4 * Math.Max(depth, 0)) + "End";
			}
			return indent + scriptLine;
		}

		private int SelectedGroupIndex
		{
			// A top-level node is a group, and a child node's parent gives its group; lines are -1
			// unless a child node is selected.
			get { return tvScript.SelectedNode == null ? -1 : tvScript.SelectedNode.Parent == null ? tvScript.SelectedNode.Index : tvScript.SelectedNode.Parent.Index; }
		}

		private int SelectedLineIndex
		{
			get { return tvScript.SelectedNode == null || tvScript.SelectedNode.Parent == null ? -1 : tvScript.SelectedNode.Index; }
		}

		/// <summary>
		/// The selected group, or a new one when the event has none yet.
		/// </summary>
		private wigConditions Group()
		{
			// This also happens when groups exist but none is selected. BindScript then selects
			// the new group, so the index read next is that group's.
			if (SelectedGroupIndex == -1)
				btnAddGroup_Click(null, null);
			return groups[SelectedGroupIndex];
		}

		/// <summary>
		/// The number of conditions the group's lines begin with: the if that new conditions join.
		/// </summary>
		private static int LeadingConditions(ArrayList lines)
		{
			int n = 0;
			while (n < lines.Count && lines[n] is wigCondition)
				n++;
			return n;
		}

		private static bool EndsWithEnd(ArrayList lines)
		{
			return lines.Count > 0 && "end".Equals(lines[lines.Count - 1]);
		}

		private void SelectGroup()
		{
			int group = SelectedGroupIndex;
			txtDescription.Enabled = txtComment.Enabled = btnDeleteGroup.Enabled = group != -1;
			txtDescription.Text = group == -1 ? "" : groups[group].Description;
			txtComment.Text = group == -1 ? "" : groups[group].Comment;
			btnEdit.Enabled = btnDelete.Enabled = SelectedLineIndex != -1;
		}

		private void tvScript_AfterSelect(object sender, TreeViewEventArgs e)
		{
			SelectGroup();
		}

		private void txtDescription_TextChanged(object sender, EventArgs e)
		{
			int group = SelectedGroupIndex;
			// SelectGroup's filling of the box also fires this, writing back the group's own text.
			if (group == -1)
				return;
			groups[group].Description = txtDescription.Text;
			tvScript.Nodes[group].Text = txtDescription.Text;
		}

		private void txtComment_TextChanged(object sender, EventArgs e)
		{
			if (SelectedGroupIndex != -1)
				groups[SelectedGroupIndex].Comment = txtComment.Text;
		}

		private void btnAddGroup_Click(object sender, EventArgs e)
		{
			wigConditions wigConditions = new wigConditions();
			wigConditions.Description = "Condition Group " + (groups.Count + 1);
			wigConditions.Comment = "";
			groups.Add(wigConditions);
			BindScript(groups.Count - 1, -1);
		}

		private void btnDeleteGroup_Click(object sender, EventArgs e)
		{
			// The button is enabled only while a group is selected. The previous group, or the
			// first one, is selected afterwards.
			int group = SelectedGroupIndex;
			groups.RemoveAt(group);
			BindScript(Math.Max(group - 1, 0), -1);
		}

		/// <summary>
		/// A condition joins the if the group begins with (and or or), or opens it: then the
		/// group's lines become the if's actions and an "end" closes it.
		/// </summary>
		private void btnAddCondition_Click(object sender, EventArgs e)
		{
			ArrayList lines = Group().ScriptLines;
			// A group's leading run of conditions is its if. Lines [c1, a, end] give n = 1, and
			// the new condition goes in at 1. Lines [a] give n = 0, the condition goes first, and
			// "end" is appended, giving [c, a, end].
			int n = LeadingConditions(lines);
			frmConditionSelect frmCondition = new frmConditionSelect(n > 0);
			if (frmCondition.ShowDialog(this) != DialogResult.OK)
				return;
			lines.Insert(n, frmCondition.WigCondition);
			if (n == 0 && !EndsWithEnd(lines))
				lines.Add("end");
			BindScript(SelectedGroupIndex, n);
		}

		/// <summary>
		/// An action goes after the selected line (not among the leading conditions), or at the
		/// end of the group, inside its closing "end".
		/// </summary>
		private void btnAddAction_Click(object sender, EventArgs e)
		{
			ArrayList lines = Group().ScriptLines;
			frmActionSelect frmAction = new frmActionSelect(zObject);
			if (frmAction.ShowDialog(this) != DialogResult.OK)
				return;
			// With [c1, a, end] and no line selected, at is 3 and then drops to 2, before end. The
			// Max keeps an action out of the leading conditions.
			int at = SelectedLineIndex == -1 ? lines.Count : SelectedLineIndex + 1;
			if (at == lines.Count && EndsWithEnd(lines))
				at--;
			at = Math.Max(at, LeadingConditions(lines));
			lines.Insert(at, frmAction.WigAction);
			BindScript(SelectedGroupIndex, at);
		}

		/// <summary>
		/// The actions added after "else" run when the group's if is false.
		/// </summary>
		private void btnAddElse_Click(object sender, EventArgs e)
		{
			ArrayList lines = Group().ScriptLines;
			int at = lines.LastIndexOf("end");
			// No else is added without an if, and only one is added per group. It goes before the
			// last end.
			if (LeadingConditions(lines) == 0 || lines.Contains("else") || at == -1)
				return;
			lines.Insert(at, "else");
			BindScript(SelectedGroupIndex, at);
		}

		private void btnEdit_Click(object sender, EventArgs e)
		{
			// Also bound to the tree's double-click; on a group node the line is -1 and nothing
			// opens.
			int line = SelectedLineIndex;
			if (line == -1)
				return;
			ArrayList lines = groups[SelectedGroupIndex].ScriptLines;
			if (lines[line] is wigCondition)
			{
				wigCondition wigCondition = (wigCondition)lines[line];
				// The flag is true for a condition with a join other than "else", which LineText
				// shows as not opening the if.
				frmConditionSelect frmCondition = new frmConditionSelect(wigCondition, wigCondition.Join != null && wigCondition.Join != "else");
				if (frmCondition.ShowDialog(this) == DialogResult.OK)
					lines[line] = frmCondition.WigCondition;
			}
			else if (lines[line] is wigAction)
			{
				frmActionSelect frmAction = new frmActionSelect(zObject, (wigAction)lines[line]);
				if (frmAction.ShowDialog(this) == DialogResult.OK)
					lines[line] = frmAction.WigAction;
			}
			BindScript(SelectedGroupIndex, line);
		}

		/// <summary>
		/// The "end" of the group's if goes with its last condition; the condition after a deleted
		/// first one opens the if in its place.
		/// </summary>
		private void btnDelete_Click(object sender, EventArgs e)
		{
			ArrayList lines = groups[SelectedGroupIndex].ScriptLines;
			int line = SelectedLineIndex;
			// The end only goes, below, once the group's last condition is deleted.
			if ("end".Equals(lines[line]))
				return;
			wigCondition deleted = lines[line] as wigCondition;
			lines.RemoveAt(line);
			// When the deleted condition opened the if, clearing the next one's join makes it the
			// opener: [c1, c2 or, a, end] becomes [c2, a, end].
			if (deleted != null && deleted.Join == null && line < lines.Count && lines[line] is wigCondition)
				((wigCondition)lines[line]).Join = null;
			// With no condition left the lines are plain actions: [c1, a, end] minus c1 leaves
			// [a].
			if (!HasCondition(lines))
			{
				lines.Remove("else");
				lines.Remove("end");
			}
			// Selects the line that took the deleted one's place, or the new last line. An emptied
			// group gives -1, which selects the group node.
			BindScript(SelectedGroupIndex, Math.Min(line, lines.Count - 1));
		}

		private static bool HasCondition(ArrayList lines)
		{
			foreach (object scriptLine in lines)
			{
				if (scriptLine is wigCondition)
					return true;
			}
			return false;
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			wigEvent.WigConditions = groups;
			DialogResult = DialogResult.OK;
		}

		private void InitializeComponent()
		{
			this.lblEvent = new System.Windows.Forms.Label();
			this.tvScript = new System.Windows.Forms.TreeView();
			this.lblDescription = new System.Windows.Forms.Label();
			this.txtDescription = new System.Windows.Forms.TextBox();
			this.lblComment = new System.Windows.Forms.Label();
			this.txtComment = new System.Windows.Forms.TextBox();
			this.btnAddGroup = new System.Windows.Forms.Button();
			this.btnDeleteGroup = new System.Windows.Forms.Button();
			this.btnAddCondition = new System.Windows.Forms.Button();
			this.btnAddAction = new System.Windows.Forms.Button();
			this.btnAddElse = new System.Windows.Forms.Button();
			this.btnEdit = new System.Windows.Forms.Button();
			this.btnDelete = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.lblEvent.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
			this.lblEvent.Location = new System.Drawing.Point(12, 9);
			this.lblEvent.Size = new System.Drawing.Size(760, 20);
			this.tvScript.Font = new System.Drawing.Font("Courier New", 9.75F);
			this.tvScript.HideSelection = false;
			this.tvScript.Location = new System.Drawing.Point(12, 36);
			this.tvScript.Name = "tvScript";
			this.tvScript.Size = new System.Drawing.Size(600, 440);
			this.tvScript.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvScript_AfterSelect);
			this.tvScript.DoubleClick += new System.EventHandler(this.btnEdit_Click);
			this.lblDescription.Location = new System.Drawing.Point(12, 486);
			this.lblDescription.Size = new System.Drawing.Size(110, 20);
			this.lblDescription.Text = "Group description:";
			this.txtDescription.Location = new System.Drawing.Point(124, 484);
			this.txtDescription.Name = "txtDescription";
			this.txtDescription.Size = new System.Drawing.Size(488, 20);
			this.txtDescription.TextChanged += new System.EventHandler(this.txtDescription_TextChanged);
			this.lblComment.Location = new System.Drawing.Point(12, 512);
			this.lblComment.Size = new System.Drawing.Size(110, 20);
			this.lblComment.Text = "Group comment:";
			this.txtComment.Location = new System.Drawing.Point(124, 510);
			this.txtComment.Name = "txtComment";
			this.txtComment.Size = new System.Drawing.Size(488, 20);
			this.txtComment.TextChanged += new System.EventHandler(this.txtComment_TextChanged);
			int y = 36;
			foreach (Button button in new Button[] { btnAddGroup, btnDeleteGroup, btnAddCondition, btnAddAction, btnAddElse, btnEdit, btnDelete })
			{
				button.Location = new System.Drawing.Point(624, y);
				button.Size = new System.Drawing.Size(148, 26);
				y += button == btnDeleteGroup || button == btnAddElse ? 46 : 32;
			}
			this.btnAddGroup.Name = "btnAddGroup";
			this.btnAddGroup.Text = "Add Group";
			this.btnAddGroup.Click += new System.EventHandler(this.btnAddGroup_Click);
			this.btnDeleteGroup.Name = "btnDeleteGroup";
			this.btnDeleteGroup.Text = "Delete Group";
			this.btnDeleteGroup.Click += new System.EventHandler(this.btnDeleteGroup_Click);
			this.btnAddCondition.Name = "btnAddCondition";
			this.btnAddCondition.Text = "Add Condition...";
			this.btnAddCondition.Click += new System.EventHandler(this.btnAddCondition_Click);
			this.btnAddAction.Name = "btnAddAction";
			this.btnAddAction.Text = "Add Action...";
			this.btnAddAction.Click += new System.EventHandler(this.btnAddAction_Click);
			this.btnAddElse.Name = "btnAddElse";
			this.btnAddElse.Text = "Add Else";
			this.btnAddElse.Click += new System.EventHandler(this.btnAddElse_Click);
			this.btnEdit.Name = "btnEdit";
			this.btnEdit.Text = "Edit...";
			this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Text = "Delete";
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			this.btnOk.Location = new System.Drawing.Point(540, 546);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(112, 27);
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(660, 546);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(112, 27);
			this.btnCancel.Text = "Cancel";
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(784, 585);
			this.Controls.AddRange(new Control[] { lblEvent, tvScript, lblDescription, txtDescription, lblComment, txtComment,
				btnAddGroup, btnDeleteGroup, btnAddCondition, btnAddAction, btnAddElse, btnEdit, btnDelete, btnOk, btnCancel });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmEventView";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Event Designer";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
