/*
 * Lists the Lua functions found in the current cartridge's file, grouped by the kind of object
 * each belongs to, and opens a condition's script editor when an entry is double-clicked.
 * BindFunctions reads the file, collects the header comments matched by regexFunctionBegin, sorts
 * them by text and fills lvFunctions. It uses GetFunctionObject to pick each entry's group and
 * icon, and stores a FunctionData in each item's Tag. Selecting an item copies that Tag into
 * selectedFd, which the double-click handler resolves back to a Condition on the cartridge or on
 * an object in its ZObjectTable. Closing the form raises FunctionListClosed with null sender and
 * arguments.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Drawing;
using System.Runtime.CompilerServices;
using ZonesAuthor.templatebuilder;
using ZonesFramework;

namespace ZonesAuthor
{
    public class frmFunctionList : Form
    {
        internal struct HeaderData
        {
            internal int index;
            internal String headerData;
        }
        /// <summary>
        /// Payload kept in each list item's Tag: the cleaned header, such as zoneFoo:OnEnter(), and
        /// the group name returned by GetFunctionObject.
        /// </summary>
        internal struct FunctionData
        {
            internal String headerData;
            internal String objType;
        }

        /// <summary>
        /// Matches headers of the form -- #function name# -- where the name holds letters, digits,
        /// colons and parentheses; the # signs are escaped because IgnorePatternWhitespace would
        /// otherwise treat them as the start of a pattern comment.
        /// </summary>
        private static Regex regexFunctionBegin = new Regex(@"--\s\#function\s[a-zA-Z0-9:a-zA-Z0-9()]+\#\s--", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);
        /// <summary>
        /// Backing delegate for FunctionListClosed; the Synchronized accessors lock the form
        /// instance while adding or removing a handler.
        /// </summary>
        private EventHandler el;
        
        private FunctionData selectedFd;
        private bool FunctionSelected = false;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Button button1;
        private ListView lvFunctions;
        private ColumnHeader columnHeader1;
        private ImageList imageList1;

        public event EventHandler FunctionListClosed
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                el += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                el -= value;
            }
        }

        public frmFunctionList()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Rebuilds the list from the cartridge file on disk, so only what has been written to that
        /// file appears. The list is cleared first, so the double-click handler can call this again
        /// after a script is edited.
        /// </summary>
        public void BindFunctions()
        {
            lvFunctions.BeginUpdate();
            lvFunctions.Items.Clear();
            String fileText;
            using (StreamReader sr = new StreamReader(CartridgeData.Instance.Cartridge.FileName))
            {
                fileText = sr.ReadToEnd();
            }

            String prevHeader = "";
            String nextHeader = "";
            int headerCounter = 0;
            Color cl = Color.Black;
            string currentObj = "";
            string prevObject = "";
            int imageIdx;
            int targetImageIdx = 0;
            MatchCollection mc = regexFunctionBegin.Matches(fileText);
            List<HeaderData> headerList = new List<HeaderData>();
            HeaderData hd;
            foreach (Match m in mc)
            {
                hd = new HeaderData();
                hd.index = m.Index;
                hd.headerData = m.Value;
                headerList.Add(hd);
            }
            // Sorting by header text places functions with the same name next to each other, which
            // the blue duplicate colouring below depends on.
            headerList.Sort(new HeaderDataComparer());
            FunctionData fd;
            foreach (HeaderData headerdata in headerList)
            {
                // Strips the markers, e.g. -- #function zoneFoo:OnEnter()# -- becomes
                // zoneFoo:OnEnter(); Replace removes every occurrence of function, including any
                // inside the name.
                nextHeader = headerdata.headerData.Trim();
                nextHeader = nextHeader.Replace("-- #", "");
                nextHeader = nextHeader.Replace("# --", "");
                nextHeader = nextHeader.Replace("function", "");
                nextHeader = nextHeader.Trim();
                currentObj = GetFunctionObject(nextHeader, out imageIdx);
                fd = new FunctionData();
                fd.headerData = nextHeader;
                fd.objType = currentObj;
                // The first header only opens the first group. Each later header is black when it
                // differs from the previous one and blue when it repeats it, so a second
                // zoneFoo:OnEnter() shows in blue.
                if (headerCounter == 0)
                {
                    prevHeader = nextHeader;
                    currentObj = GetFunctionObject(nextHeader, out imageIdx);
                    prevObject = currentObj;
                    targetImageIdx = lvFunctions.Groups.Add(new ListViewGroup(currentObj, currentObj));
                }
                else
                {
                    if (prevHeader != nextHeader)
                    {
                        prevHeader = nextHeader;
                        cl = Color.Black;
                    }
                    else
                    {
                        cl = Color.Blue;
                    }
                    // A group is added whenever the object kind differs from the previous entry's,
                    // so a kind that reappears after another kind gets a further group with the
                    // same name.
                    if (prevObject != currentObj)
                    {
                        targetImageIdx = lvFunctions.Groups.Add(new ListViewGroup(currentObj, currentObj));
                        prevObject = currentObj;
                    }
                }
                // targetImageIdx holds the index Groups.Add returned for the current group, which
                // is used to look that group up for the new item.
                lvFunctions.Items.Add(nextHeader, imageIdx);
                lvFunctions.Items[lvFunctions.Items.Count - 1].Group = lvFunctions.Groups[targetImageIdx];
                lvFunctions.Items[lvFunctions.Items.Count - 1].ForeColor = cl;
                lvFunctions.Items[lvFunctions.Items.Count - 1].Tag = fd;
                headerCounter++;
            }
            if (lvFunctions.Columns.Count > 0)
            {
                lvFunctions.Columns[0].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
            }
            lvFunctions.EndUpdate();
            Text = "Function List [" + lvFunctions.Items.Count.ToString() + "]";
        }
        private void button1_Click(object sender, EventArgs e)
        {
            Close();
        }
        /// <summary>
        /// Classifies a cleaned header by its case-insensitive prefix and returns the group name,
        /// with imageidx indexing imageList1 (0 cartridge, 1 characters, 2 zones, 3 input, 4 items,
        /// 6 tasks, 7 timer). Prefixes are tested in order and the first match wins; anything else
        /// becomes unknown with the cartridge icon.
        /// </summary>
        private String GetFunctionObject(String f, out int imageidx)
        {
            string fLower = f.ToLower();

            if (fLower.StartsWith("cart"))
            {
                imageidx = 0;
                return "cartridge";
            }
            else if (fLower.StartsWith("zone"))
            {
                imageidx = 2;
                return "zone";
            }
            else if (fLower.StartsWith("zitem"))
            {
                imageidx = 4;
                return "zitem";
            }
            else if (fLower.StartsWith("zcharacter"))
            {
                imageidx = 1;
                return "zcharacter";
            }
            else if (fLower.StartsWith("ztask"))
            {
                imageidx = 6;
                return "ztask";
            }
            else if (fLower.StartsWith("ztimer"))
            {
                imageidx = 7;
                return "ztimer";
            }
            else if (fLower.StartsWith("zinput"))
            {
                imageidx = 3;
                return "zinput";
            }
            else
            {
                imageidx = 0;
                return "unknown";
            }
        }

        private void frmFunctionList_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (el != null)
                el(null, null);
        }

        private void lvFunctions_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvFunctions.SelectedIndices.Count == 0)
            {
                FunctionSelected = false;
                return;

            }
            else
            {
                FunctionSelected = true;
                // Only the first selected index is read; the designer sets MultiSelect to false,
                // so at most one item can be selected.
                selectedFd = (FunctionData)lvFunctions.Items[lvFunctions.SelectedIndices[0]].Tag;
            }
        }

        private void lvFunctions_DoubleClick(object sender, EventArgs e)
        {
            if (lvFunctions.SelectedIndices.Count == 0)
                return;

            // For zoneFoo:OnEnter() with kind zone, the split gives zoneFoo and OnEnter(), and
            // removing the kind leaves Foo as the name part.
            String objType = selectedFd.objType;
            String headerData = selectedFd.headerData;
            String[] headerObjs = headerData.Split(':');
            headerObjs[0] = headerObjs[0].Replace(objType, "");

            ZonesAuthor.templatebuilder.frmLuaScriptEditor ndlg;
            // Cartridge functions are matched only against the cartridge's own conditions. A
            // condition is chosen when its lowercased name occurs within the part after the colon.
            if (objType == "cartridge")
            {
                foreach (Condition c in (ArrayList)((ZObject)CartridgeData.Instance.Cartridge).Conditions)
                {
                    if (headerObjs[1].ToLower().Contains(c.Name.ToLower()))
                    {
                        if (c.LuaScript != null)
                        {
                            ndlg = new ZonesAuthor.templatebuilder.frmLuaScriptEditor(CartridgeData.Instance.Cartridge, c, "");
                            // After OK the list is rebuilt and the search stops; after Cancel the
                            // loop goes on and may open the editor for the next matching
                            // condition.
                            if (ndlg.ShowDialog(this) == DialogResult.OK)
                            {
                                BindFunctions();
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                // Walks every object in the cartridge table and keeps those whose lowercased type
                // name occurs in the kind and whose Lua name from LuaOutput.GetLuaName equals the
                // header's name part, both compared in lower case.
                IDictionaryEnumerator ide = CartridgeData.Instance.Cartridge.ZObjectTable.GetEnumerator();
                while (ide.MoveNext())
                {
                    Guid key = (Guid)ide.Key;
                    ZObject zObject = (ZObject)ide.Value;
                    if (objType.Contains(zObject.GetType().Name.ToLower()))
                    {
                        if (LuaOutput.GetLuaName(zObject.Name.ToLower()) == headerObjs[0].ToLower())
                        {
                            foreach (Condition c in (ArrayList)zObject.Conditions)
                            {
                                if (headerObjs[1].ToLower().Contains(c.Name.ToLower()))
                                {
                                    if (c.LuaScript != null)
                                    {
                                        ndlg = new ZonesAuthor.templatebuilder.frmLuaScriptEditor(zObject, c, "");
                                        if (ndlg.ShowDialog(this) == DialogResult.OK)
                                        {
                                            BindFunctions();
                                            // This break leaves only the conditions loop; the scan
                                            // of the object table continues.
                                            break;
                                        }
                                    }
                                }
                            }
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFunctionList));
            this.button1 = new System.Windows.Forms.Button();
            this.lvFunctions = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button1.Location = new System.Drawing.Point(155, 577);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 0;
            this.button1.Text = "Close";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // lvFunctions
            // 
            this.lvFunctions.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.lvFunctions.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvFunctions.HideSelection = false;
            this.lvFunctions.Location = new System.Drawing.Point(12, 12);
            this.lvFunctions.MultiSelect = false;
            this.lvFunctions.Name = "lvFunctions";
            this.lvFunctions.Size = new System.Drawing.Size(375, 559);
            this.lvFunctions.SmallImageList = this.imageList1;
            this.lvFunctions.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvFunctions.TabIndex = 1;
            this.lvFunctions.UseCompatibleStateImageBehavior = false;
            this.lvFunctions.View = System.Windows.Forms.View.Details;
            this.lvFunctions.DoubleClick += new System.EventHandler(this.lvFunctions_DoubleClick);
            this.lvFunctions.SelectedIndexChanged += new System.EventHandler(this.lvFunctions_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Width = 200;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.White;
            this.imageList1.Images.SetKeyName(0, "cartridge_16.bmp");
            this.imageList1.Images.SetKeyName(1, "characters_16.bmp");
            this.imageList1.Images.SetKeyName(2, "zones_16.bmp");
            this.imageList1.Images.SetKeyName(3, "input_16.bmp");
            this.imageList1.Images.SetKeyName(4, "items_16.bmp");
            this.imageList1.Images.SetKeyName(5, "media_16.bmp");
            this.imageList1.Images.SetKeyName(6, "tasks_16.bmp");
            this.imageList1.Images.SetKeyName(7, "timer_16.bmp");
            this.imageList1.Images.SetKeyName(8, "variables_16.bmp");
            // 
            // frmFunctionList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(399, 612);
            this.Controls.Add(this.lvFunctions);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmFunctionList";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Function List";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmFunctionList_FormClosed);
            this.ResumeLayout(false);

        }
        #endregion
    }
    /// <summary>
    /// Orders headers by their full matched text using String.CompareTo, which is
    /// culture-sensitive; the file position stored in index is not used.
    /// </summary>
    class HeaderDataComparer : IComparer<frmFunctionList.HeaderData>
    {
        int IComparer<frmFunctionList.HeaderData>.Compare(frmFunctionList.HeaderData x, frmFunctionList.HeaderData y)
        {
            return x.headerData.CompareTo(y.headerData);
        }
    }
}
