/*
 * Lists the parse errors collected in wigCartEvents.ErrorObjects, one row per error, and opens the
 * matching event viewer when a row is double-clicked. The list is filled once in the constructor,
 * so errors added later appear only in a new instance of the form.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZonesAuthor.map;
using ZonesFramework;
namespace ZonesAuthor.template20
{
	public class frmLuaParseErrors : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListView lvErrors;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmLuaParseErrors()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			BindErrors();
		}

		/// <summary>
		/// Clean up any resources being used.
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lvErrors = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// lvErrors
			// 
			this.lvErrors.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						this.columnHeader1});
			this.lvErrors.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lvErrors.FullRowSelect = true;
			this.lvErrors.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.lvErrors.Location = new System.Drawing.Point(12, 12);
			this.lvErrors.Name = "lvErrors";
			this.lvErrors.Size = new System.Drawing.Size(789, 575);
			this.lvErrors.TabIndex = 0;
			this.lvErrors.UseCompatibleStateImageBehavior = false;
			this.lvErrors.View = System.Windows.Forms.View.Details;
			this.lvErrors.DoubleClick += new System.EventHandler(this.lvErrors_DoubleClick);
			// 
			// frmLuaParseErrors
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(813, 599);
			this.Controls.Add(this.lvErrors);
			this.Name = "frmLuaParseErrors";
			this.Text = "Lua Parsing Errors";
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Each row's Tag keeps its error object so the double-click handler can recover it; the
		/// column is sized to its content only when there are rows.
		/// </summary>
		private void BindErrors()
		{
			lvErrors.BeginUpdate();
			lvErrors.Items.Clear();
			foreach(wigErrorObject w in wigCartEvents.ErrorObjects)
			{
				lvErrors.Items.Add(w.Errorline);
				lvErrors.Items[lvErrors.Items.Count-1].Tag = w;
			}
			lvErrors.EndUpdate();
			if(lvErrors.Items.Count>0)
				lvErrors.Columns[0].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
		}

		/// <summary>
		/// Only the first selected row is used. A wig event needs its owning ZObject, found by Lua
		/// name, and the handler does nothing if that object is missing; a callback event is shown
		/// with no object. Either kind opens the Lua script view when the event carries a script,
		/// or the event view otherwise; other event types do nothing.
		/// </summary>
		private void lvErrors_DoubleClick(object sender, System.EventArgs e)
		{
			if(lvErrors.SelectedIndices.Count==0)
				return;
			wigErrorObject w = (wigErrorObject)lvErrors.Items[lvErrors.SelectedIndices[0]].Tag;
			if(w.WigErrEvent.EventType==wigCartEvents.EventTypes.WigEvent)
			{
				ZObject z = CartridgeData.GetZObjectByLuaName(w.WigErrEvent.ObjectName, CartridgeData.Instance.Cartridge);
				if(z==null)
					return;
				wigTEvent we = new wigTEvent();
				we.Name = w.WigErrEvent.Name;
				we.Statement = "When " + we.Name +" occurs";
				if(w.WigErrEvent.LuaScript!=null)
				{
					frmLuaScriptView fl = new frmLuaScriptView(z,we,w.WigErrEvent);
					fl.ShowDialog(this);
					return;
				}
				frmEventView fe = new frmEventView(z,we,w.WigErrEvent);
				fe.ShowDialog(this);
			}
			else if(w.WigErrEvent.EventType==wigCartEvents.EventTypes.CallbackEvent)
			{
				wigTEvent we = new wigTEvent();
				we.Name = "OnMessageBoxCallback";
				we.Statement = "When a Message Box is Closed via a button or cancel";
				we.EventType = wigTEvent.WigEventTypes.Callback;
				if(w.WigErrEvent.LuaScript!=null)
				{
					frmLuaScriptView fz = new frmLuaScriptView(null,we,w.WigErrEvent);
					fz.ShowDialog(this);
					return;
				}
				frmEventView fs = new frmEventView(null,we,w.WigErrEvent);
				fs.ShowDialog(this);
			}
		}
		/// <summary>
		/// Returns the first ZObject, in table enumeration order, for which TranslateToLuaName(z)
		/// joined with GetLuaName(z.Name) equals luaname; returns null if none matches.
		/// </summary>
		private ZObject LookupZObjectByLuaName(string luaname)
		{
			IDictionaryEnumerator e = CartridgeData.Instance.Cartridge.ZObjectTable.GetEnumerator();
			while(e.MoveNext())
			{
				ZObject z = (ZObject)e.Value;
				if(LuaOutput.TranslateToLuaName(z) + LuaOutput.GetLuaName(z.Name)==luaname)
					return z;
			}
			return null;
		}
	}
}
