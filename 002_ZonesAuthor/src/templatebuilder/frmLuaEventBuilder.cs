/*
 * Builds the Lua handler for one event of a cartridge object as an editable tree, then saves the
 * generated function on the matching Condition. Top-level nodes are events tagged with a
 * TemplateData. conditionIdTree holds, at the same index, the Id of that event's Condition, so
 * handlers go node, GetRoot, Index, Guid, Condition. Toolbar and menu handlers open sub-dialogs,
 * then change the tree and the Condition's ActionList and evaluateExList together. On Ok,
 * ParseNode walks the event's subtree and static helpers translate each node's Tag into Lua text
 * stored in Condition.LuaScript.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using ZonesFramework;
using System.Collections;
using System.Reflection;

namespace ZonesAuthor.templatebuilder
{
    public class frmLuaEventBuilder : Form
    {
        #region Members

        /// <summary>
        /// Starts as a detached node. The constructors, BindEvents and GetEvent replace it with the
        /// top-level event node they add, and BindEvents resets it to the first top-level node
        /// after adding a template root.
        /// </summary>
        TreeNode mainNode = new TreeNode();
        /// <summary>
        /// Starts as a detached placeholder rather than null, so the null checks in the menu
        /// handlers pass before anything is selected. btOk_Click tells the placeholder apart by its
        /// TreeView being null. tvStatements_AfterSelect replaces it with the clicked node.
        /// </summary>
        TreeNode selectedNode = new TreeNode();

        /// <summary>
        /// The object whose events are edited. Every Condition read or written here lives in its
        /// Conditions collection, and its runtime class name decides selectedElementType and the
        /// Lua name prefix.
        /// </summary>
        ZObject selectedObject;
        Condition selectedCondition;
        /// <summary>
        /// Filled by GetSelectedElementType. BindEvents uses it to filter trigger templates, and
        /// GetEvent passes it to frmTriggerSelect so the selector lists that kind of element.
        /// </summary>
        Template.elementType selectedElementType;

        // Controls the Message Box Special
        TemplateData selectedTemplate;

        /// <summary>
        /// Lua table segment placed between the cartridge name and the box name in a message box
        /// Callback, giving cart&lt;Cartridge&gt;.MsgBoxCBFuncs.&lt;Box&gt;.
        /// </summary>
        const string constMsgBoxFn = "MsgBoxCBFuncs";

        /// <summary>
        /// Output buffer that ParseNode and its helpers append to. btOk_Click replaces it with a
        /// fresh builder before writing the function header, so text from an earlier Ok is not
        /// carried over.
        /// </summary>
        StringBuilder sb = new StringBuilder();

        /// <summary>
        /// Position i holds the Id of the Condition that top-level node i stands for, or Guid.Empty
        /// while that event has no Condition yet. It needs one entry per top-level node, added in
        /// the same order as the nodes, because handlers index it with GetRoot(node).Index and then
        /// look up selectedObject.Conditions by the Guid.
        /// </summary>
        List<Guid> conditionIdTree;
        List<Guid> leventIdTree;

        #endregion

        /// <summary>
        /// Opens the builder on one event of obj, where td selects the single trigger template or
        /// custom command shown as the tree root. InitializeComponent must run first so the
        /// controls exist. GetSelectedElementType must run before BindEvents because BindEvents
        /// filters templates by selectedElementType.
        /// </summary>
        public frmLuaEventBuilder(ZonesFramework.ZObject obj, ZonesFramework.Condition c, TemplateData td)
        {

            InitializeComponent();
            selectedObject = obj;
            selectedCondition = c;
            selectedTemplate = td;

            lblHeading.Text = "Build Events for " + obj.GetType().Name + " " + obj.Name + " " + td.TemplateText + "    ";

            LoadObjectPicture();
            GetSelectedElementType();
            BindEvents();

        }

        /// <summary>
        /// Works like the first constructor but takes no template. Since selectedTemplate stays
        /// null here, BindEvents adds no root nodes and the tree starts empty.
        /// </summary>
        public frmLuaEventBuilder(ZonesFramework.ZObject obj)
        {

            InitializeComponent();
            selectedObject = obj;

            lblHeading.Text = "Build Events for " + obj.GetType().Name + " " + obj.Name + "    ";

            LoadObjectPicture();
            GetSelectedElementType();
            BindEvents();

        }

        /// <summary>
        /// Builds the tree for a message box's button callback instead of a trigger. One synthetic
        /// template keyed "ZMessageBox" becomes the only root, and conditionIdTree is filled here.
        /// BindEvents is not called, so no picture is loaded, no keyword highlighting is set up and
        /// no stored Condition is bound to the root at construction.
        /// </summary>
        public frmLuaEventBuilder(ZonesFramework.ZMessageBox zMessageBox)
        {

            // For Message Box Action Selected

            InitializeComponent();
            conditionIdTree = new List<Guid>();
            leventIdTree = new List<Guid>();

            selectedObject = zMessageBox;

            TemplateData td = new TemplateData();
            td.Key = "ZMessageBox";
            td.CustomId = zMessageBox.Id;
            td.InternalKey = "ZMessageBox";
            td.Sentence = "When a button is selected on a Message Box";
            td.TemplateText = "When a button is selected on a Message Box";

            // This root is index 0, matching the Guid.Empty slot added below. Selecting any node
            // later copies its root's Tag into selectedTemplate.
            mainNode = tvStatements.Nodes.Add(td.TemplateText);
            mainNode.NodeFont = new Font(tvStatements.Font.FontFamily, tvStatements.Font.Size, FontStyle.Regular);
            mainNode.Tag = td;
            mainNode.Name = "event";
            conditionIdTree.Add(Guid.Empty);

            lblHeading.Text = "Build Events for Message Box Button Selection: " + selectedObject.Name + "    ";
        }

        /// <summary>
        /// Builds the root nodes and conditionIdTree in two passes. First come the trigger
        /// templates for this element type, then the custom commands of an Item or Character,
        /// keeping only the entry whose key matches selectedTemplate. Each stored Condition is then
        /// matched to a root by name and its Id written into that root's slot. Finally the method
        /// sets up Lua keyword highlighting for the script box.
        /// </summary>
        void BindEvents()
        {
            // Both lists are recreated, so any slots from an earlier call are dropped together
            // with the tree positions they described.
            conditionIdTree = new List<Guid>();
            leventIdTree = new List<Guid>();

            foreach (TemplateData td in CartridgeData.Instance.Template.TemplateList)
            {

                // Only trigger templates of the same element kind as the selected object are
                // candidates.
                if (td.TType == Template.templateType.Triggers && td.EType == selectedElementType)
                {
                    // Keys are compared in lower case. With selectedTemplate null, no template
                    // root is added.
                    if (selectedTemplate != null && selectedTemplate.Key.ToLower() == td.Key.ToLower())
                    {
                        mainNode = tvStatements.Nodes.Add(td.TemplateText);
                        mainNode.Tag = td;
                        mainNode.Name = "event";
                        mainNode.NodeFont = new Font(tvStatements.Font.FontFamily, tvStatements.Font.Size, FontStyle.Regular);

                        // Root only exists for event node
                        mainNode = tvStatements.Nodes[0];
                        // One Guid.Empty slot per added root keeps conditionIdTree aligned by
                        // index with tvStatements.Nodes.
                        conditionIdTree.Add(Guid.Empty);
                    }

                }
            }

            // Do Commands
            if (selectedObject is ZonesFramework.Item)
            {
                // Custom commands become pseudo trigger templates, so a command handler can be
                // built in the same tree. Non-custom commands are skipped.
                foreach (ZCommand cmd in ((Item)selectedObject).ZCommands)
                {
                    if (cmd.Custom)
                    {
                        TemplateData td = new TemplateData();

                        // The key is the command text reduced by GetLuaName, with "On" put in
                        // front unless the case-sensitive text "On" already occurs anywhere in it.
                        // "Open Box" becomes "OpenBox" and then "OnOpenBox". "Turn On" becomes
                        // "TurnOn" and stays that way because "On" occurs at its end.
                        td.Key = GetLuaName(cmd.Text);
                        if (td.Key.IndexOf("On") == -1)
                            td.Key = "On" + td.Key;

                        td.CustomId = cmd.Id;
                        td.zc = cmd;

                        // A command used with another object gets InternalKey "CommandWith" and
                        // two link slots, item then character, matching the order of the {item,
                        // character} placeholders in its Sentence. btOk_Click later gives such
                        // handlers a target parameter.
                        if (!cmd.CmdWith)
                        {
                            td.InternalKey = "Command";
                            td.Sentence = "When [Custom Command] " + cmd.Text + " occurs";
                            td.TemplateText = "When [Custom Command] " + cmd.Text + " occurs";
                        }
                        else
                        {
                            td.InternalKey = "CommandWith";
                            td.Sentence = "When [Custom CommandWith] " + cmd.Text + " occurs with {item, character}";
                            td.TemplateText = "When [Custom CommandWith] " + cmd.Text + " occurs with another item or character";

                            td.LinkData.Add("item");
                            td.LinkObjectType.Add("Item");
                            td.LinkPropertyOnly.Add(false);

                            td.LinkData.Add("character");
                            td.LinkObjectType.Add("Character");
                            td.LinkPropertyOnly.Add(false);
                        }

                        // A matching command becomes the root. The break stops at the first match,
                        // so at most one command root is added per object.
                        if (selectedTemplate != null && selectedTemplate.Key.ToLower() == td.Key.ToLower())
                        {
                            mainNode = tvStatements.Nodes.Add(td.TemplateText);
                            mainNode.NodeFont = new Font(tvStatements.Font.FontFamily, tvStatements.Font.Size, FontStyle.Regular);
                            mainNode.Tag = td;
                            mainNode.Name = "event";
                            conditionIdTree.Add(Guid.Empty);
                            break;
                        }
                    }
                }
            }
            else if (selectedObject is ZonesFramework.Character)
            {

                // Same construction as the Item branch, applied to a Character's commands.
                foreach (ZCommand cmd in ((Character)selectedObject).ZCommands)
                {
                    if (cmd.Custom)
                    {
                        TemplateData td = new TemplateData();


                        td.Key = GetLuaName(cmd.Text);
                        if (td.Key.IndexOf("On") == -1)
                            td.Key = "On" + td.Key;

                        td.CustomId = cmd.Id;
                        td.zc = cmd;

                        if (!cmd.CmdWith)
                        {
                            td.InternalKey = "Command";
                            td.Sentence = "When [Custom Command] " + cmd.Text + " occurs";
                            td.TemplateText = "When [Custom Command] " + cmd.Text + " occurs";
                        }
                        else
                        {
                            td.InternalKey = "CommandWith";
                            td.Sentence = "When [Custom CommandWith] " + cmd.Text + " occurs with {item, character}";
                            td.TemplateText = "When [Custom CommandWith] " + cmd.Text + " occurs with another item or character";

                            td.LinkData.Add("item");
                            td.LinkObjectType.Add("Item");
                            td.LinkPropertyOnly.Add(false);

                            td.LinkData.Add("character");
                            td.LinkObjectType.Add("Character");
                            td.LinkPropertyOnly.Add(false);
                        }

                        if (selectedTemplate != null && selectedTemplate.Key.ToLower() == td.Key.ToLower())
                        {
                            mainNode = tvStatements.Nodes.Add(td.TemplateText);
                            mainNode.NodeFont = new Font(tvStatements.Font.FontFamily, tvStatements.Font.Size, FontStyle.Regular);
                            mainNode.Tag = td;
                            mainNode.Name = "event";
                            conditionIdTree.Add(Guid.Empty);
                            break;
                        }
                    }
                }
            }

            // Do Evaluates and Make Nodes
            foreach (Condition c in (ArrayList)selectedObject.Conditions)
            {
                TreeNode tn = GetNodeFromCondition(c);
                if (tn != null)
                {
                    // tn comes from tvStatements.Nodes, so its Index is a position in
                    // conditionIdTree as long as each root was added together with its slot.
                    conditionIdTree[tn.Index] = c.Id;
                }
            }

            // Add Lua Syntax highlight words
            m_syntaxRichTextBox.Settings.Keywords.Add("function");
            m_syntaxRichTextBox.Settings.Keywords.Add("if");
            m_syntaxRichTextBox.Settings.Keywords.Add("then");
            m_syntaxRichTextBox.Settings.Keywords.Add("else");
            m_syntaxRichTextBox.Settings.Keywords.Add("elseif");
            m_syntaxRichTextBox.Settings.Keywords.Add("end");
            m_syntaxRichTextBox.Settings.Keywords.Add("true");
            m_syntaxRichTextBox.Settings.Keywords.Add("false");
            m_syntaxRichTextBox.Settings.Keywords.Add("Wherigo");

            m_syntaxRichTextBox.Settings.Comment = "--";
            m_syntaxRichTextBox.Settings.KeywordColor = Color.Blue;
            m_syntaxRichTextBox.Settings.CommentColor = Color.Green;
            m_syntaxRichTextBox.Settings.StringColor = Color.DarkRed;
            m_syntaxRichTextBox.Settings.IntegerColor = Color.Red;
            m_syntaxRichTextBox.Settings.EnableStrings = true;
            m_syntaxRichTextBox.Settings.EnableIntegers = false;
            m_syntaxRichTextBox.CompileKeywords();

        }

        /// <summary>
        /// Maps the selected object's runtime class name to the template element kind. Timers and
        /// variables are accepted with or without a Z prefix. Any other class name leaves
        /// selectedElementType at its default enum value, and BindEvents then filters templates by
        /// that value.
        /// </summary>
        void GetSelectedElementType()
        {
            switch (selectedObject.GetType().Name)
            {
                case "Cartridge":
                    selectedElementType = Template.elementType.Cartridge;
                    break;
                case "Zone":
                    selectedElementType = Template.elementType.Zone;
                    break;
                case "Item":
                    selectedElementType = Template.elementType.Item;
                    break;
                case "Task":
                    selectedElementType = Template.elementType.Task;
                    break;
                case "Character":
                    selectedElementType = Template.elementType.Character;
                    break;
                case "Timer":
                case "ZTimer":
                    selectedElementType = Template.elementType.Timer;
                    break;
                case "Variable":
                case "ZVariable":
                    selectedElementType = Template.elementType.Variable;
                    break;
                case "ZInput":
                    selectedElementType = Template.elementType.ZInput;
                    break;
            }
        }

        void LoadObjectPicture()
        {
            // Changes the process-wide working directory to the cartridge file's folder, so a
            // relative media Filename below resolves against it. The change also holds for any
            // later relative path used in the process.
            Directory.SetCurrentDirectory(Path.GetDirectoryName(CartridgeData.Instance.Cartridge.FileName));

            // Objects with an empty media id show no picture. Otherwise the default media object
            // supplies the image file.
            if (selectedObject.MediaId != Guid.Empty)
            {
                // Load Picture with Default Media Object
                ZMediaObject m = ZObject.GetDefaultMediaObject(CartridgeData.Instance.Cartridge, selectedObject);
                if (m != null && m.Filename != null)
                {
                    try
                    {
                        // A file that can't be read or isn't an image makes Image.FromFile throw.
                        // The exception is caught and the picture box is left empty instead of the
                        // form failing.
                        pbObject.Image = Image.FromFile(m.Filename);
                    }
                    catch
                    {
                        pbObject.Image = null;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first top-level node whose template Key equals the condition name or is
        /// contained in it, both in lower case. For example, a root keyed "OnEnter" matches a
        /// condition named "OnEnterZone", so root order decides ties. Null means no root fits.
        /// Every top-level Tag is cast to TemplateData, so a root with another Tag type would throw
        /// InvalidCastException.
        /// </summary>
        TreeNode GetNodeFromCondition(Condition c)
        {

            foreach (TreeNode tn in tvStatements.Nodes)
            {
                TemplateData td = (TemplateData)tn.Tag;

                if (td.Key.ToLower() == c.Name.ToLower() || c.Name.ToLower().Contains(td.Key.ToLower()))
                {

                    return tn;
                }
            }

            return null;
        }

        /// <summary>
        /// Rebuilds tree nodes under parent from a flat list of model objects. BuildExListFromNodes
        /// first folds the leading Evaluate objects into one list entry. Each entry is then turned
        /// into an if, action or else/end node, and objects with NodeIndex 0 start a new branch
        /// under parent.
        /// </summary>
        void BindConditions(ArrayList Nodes, TreeNode parent, Condition c)
        {

            // Bind Condition Links here
            BuildExListFromNodes(Nodes, c);

            string n = "";
            TreeNode at = null;
            TreeNode eat = null;

            #region Do Action Items

            // build tree with the else if ability
            foreach (object o in Nodes)
            {
                // The switch dispatches on the lower-cased class name. A List<EvaluateExList>
                // reports a generic type name containing "list", which is normalised here to the
                // evaluateexlist case.
                n = o.GetType().Name.ToLower();

                if (n.Contains("list"))
                {
                    n = "evaluateexlist";
                }

                switch (n)
                {

                    case "evaluateexlist":

                        List<EvaluateExList> exList = (List<ZonesFramework.EvaluateExList>)o;
                        eat = CreateEvaluateListExTreeNode(exList, parent);
                        at = eat;
                        break;
                    case "actionitem":

                        // NodeIndex 0 starts a new node under parent and makes it the current
                        // branch. Any other index attaches under that branch, so such an item must
                        // come after one with index 0.
                        if (((ActionItem)o).NodeIndex == 0)
                        {
                            at = CreateActionTreeNode((ActionItem)o, parent);
                        }
                        else
                        {
                            CreateActionTreeNode((ActionItem)o, at);                        // Must have a root node already
                        }
                        break;
                    case "znode":

                        // ZNode entries carry else or end text in NodeObject and follow the same
                        // NodeIndex rule as actions.
                        if (((ZNode)o).NodeIndex == 0)
                        {
                            at = CreateElseEndTreeNode(((ZNode)o).NodeObject.ToString(), parent);
                        }
                        else
                        {
                            CreateElseEndTreeNode(((ZNode)o).NodeObject.ToString(), at);
                        }

                        break;
                }
            }

            #endregion

            tvStatements.ExpandAll();
        }


        /// <summary>
        /// Builds the if node for a stored condition from the first EvaluateExList only, ignoring
        /// later lists in exList. Returns null, adding nothing, when that list holds no EvaluateEx
        /// entries.
        /// </summary>
        TreeNode CreateEvaluateListExTreeNode(List<EvaluateExList> exList, TreeNode n)
        {
            string evdata = "";
            EvaluateExList eex = exList[0];

            // Join ex Evaluates into data
            foreach (object el in eex.arrEvaluateEx)
            {
                if (el is EvaluateEx)
                {
                    EvaluateEx ex = (EvaluateEx)el;

                    if (ex.Join != null)
                    {
                        // A join such as "and" is written before the clause it links, so the first
                        // clause normally has none.
                        evdata += " " + ex.Join;
                    }

                    TemplateData td = TemplateUtils.FindTemplateData(ex.evaluate, CartridgeData.Instance.Template);
                    // Each clause renders its template sentence without its first three
                    // characters, wrapped in brackets. evdata accumulates, and each EvaluateEx
                    // receives the text built so far. With clauses A and B joined by "and", A's
                    // data is " (A)" and B's is " (A) and (B)".
                    evdata += " (" + LoadTemplateWithData("evaluate", ex.evaluate, td).Remove(0, 3) + ")";
                    ex.EvaluateSentenceData = evdata;
                }
            }

            #region Do Evaluate
            if (evdata.Length > 0)
            {
                // The key "if" becomes the node Name, which tvStatements_AfterSelect, the context
                // menu and deletion branch on. The Tag holds the whole list for editing and for
                // ParseNode.
                TreeNode at = n.Nodes.Add("if", "if " + evdata + " then ");
                at.Tag = exList;
                at.NodeFont = new Font(tvStatements.Font.FontFamily, tvStatements.Font.Size, FontStyle.Regular);
                tvStatements.ExpandAll();

                return at;
            }

            #endregion
            return null;
        }

        /// <summary>
        /// Adds one action under n, with its rendered template sentence as text and the ActionItem
        /// as Tag. The edit, delete and script code reads that Tag back. Only the text is set, so
        /// the node's Name is empty.
        /// </summary>
        TreeNode CreateActionTreeNode(ActionItem ai, TreeNode n)
        {

            // Add the action node.

            TemplateData td = TemplateUtils.FindTemplateData(ai, CartridgeData.Instance.Template);

            TreeNode at = n.Nodes.Add(LoadTemplateWithData("action", ai, td));
            at.Tag = ai;
            at.NodeFont = new Font(tvStatements.Font.FontFamily, tvStatements.Font.Size, FontStyle.Regular);

            return at;

        }

        /// <summary>
        /// Else and end nodes use their text as both Name and Tag. A string Tag makes ParseNode
        /// write the text as one Lua line.
        /// </summary>
        TreeNode CreateElseEndTreeNode(string data, TreeNode n)
        {
            TreeNode at = n.Nodes.Add(data, data);
            at.Tag = data;
            at.NodeFont = new Font(tvStatements.Font.FontFamily, tvStatements.Font.Size, FontStyle.Regular);

            return at;
        }

        /// <summary>
        /// Collects the run of Evaluate objects at the start of Nodes into one EvaluateExList and
        /// stores it as the only list of c. The run in Nodes is then replaced with
        /// c.evaluateExList. Nodes and c are both changed in place, and an empty Nodes returns
        /// before c is cleared.
        /// </summary>
        void BuildExListFromNodes(ArrayList Nodes, Condition c)
        {
            EvaluateExList evList = new EvaluateExList();

            if (Nodes.Count == 0)
            {
                return;
            }



            int nodeIdx = 0;
            int arrListIndex = -1;
            ArrayList arrELIDX = new ArrayList();
            c.evaluateExList.Clear();
            ArrayList arrEvaluates = new ArrayList();

            IEnumerator ie = Nodes.GetEnumerator();
            // Moves the enumerator onto the first element before the loop reads Current.
            ie.MoveNext();

            // Each Evaluate is collected, and its index is recorded in arrELIDX only when the next
            // element is also an Evaluate. With Nodes = [E0, E1, A], E0 is added and, since E1
            // follows, arrELIDX becomes [0]. E1 is then added, A follows and the loop stops,
            // leaving arrEvaluates as [E0, E1].
            while (ie.Current is Evaluate)
            {
                Evaluate ev = (Evaluate)ie.Current;
                arrListIndex = ev.NodeIndex;
                arrEvaluates.Add(ie.Current);
                ie.MoveNext();

                if (!(ie.Current is Evaluate))
                {
                    break;
                }

                arrELIDX.Add(nodeIdx);
                nodeIdx++;

            }

            // The list takes the NodeIndex of the last Evaluate read, or -1 when the first element
            // is not an Evaluate.
            evList.NodeIndex = arrListIndex;

            foreach (Evaluate ev in arrEvaluates)
            {
                EvaluateEx evex = new EvaluateEx();

                evex.evaluate = ev;
                evex.Join = ev.ParentJoinOperand;
                evex.ParentId = ev.Id;
                // Sentence data starts as the keyword. CreateEvaluateListExTreeNode later
                // overwrites it with rendered text.
                evex.EvaluateSentenceData = evex.evaluate.Keyword;

                evList.arrEvaluateEx.Add(evex);

                nodeIdx++;
            }

            c.evaluateExList.Add(evList);

            #region Make List

            if (arrELIDX.Count > 0)
            {
                // The first slot is replaced by the list itself, and the following slots are
                // removed counting down from arrELIDX.Count to 1. In the [E0, E1, A] example,
                // Nodes[0] becomes the list and index 1 (E1) is removed, giving [list, A]. With a
                // single Evaluate, arrELIDX is empty and Nodes stays as it was.
                Nodes[(int)arrELIDX[0]] = c.evaluateExList;

                for (int x = arrELIDX.Count; x > 0; x--)
                {
                    Nodes.RemoveAt(x);
                }
            }

            #endregion

        }

        /// <summary>
        /// Rebuilds the tree from selectedObject's stored Conditions. Each Condition's slot is
        /// found in conditionIdTree. Either an if/else/end block with its actions or a flat list of
        /// actions is added under that root. The actions get ParentType and ParentId rewritten to
        /// match where they are placed.
        /// </summary>
        void BindConditions()
        {

            int ind = -1;
            TreeNode at = new TreeNode();
            TreeNode eat = new TreeNode();

            #region Do Conditions

            foreach (Condition c in (ArrayList)selectedObject.Conditions)
            {

                int x = 0;
                // Finds the root index whose slot holds this condition's Id.
                foreach (Guid g in conditionIdTree)
                {
                    if (g == c.Id)
                    {
                        ind = x;
                        break;
                    }
                    x++;
                }

                // A condition without a slot ends the method, so conditions after it in the
                // collection are not bound either.
                if (ind == -1)
                {
                    return;
                }

                #region Do Evaluate

                string evdata = "";
                foreach (EvaluateExList exList in c.evaluateExList)
                {
                    foreach (object el in exList.arrEvaluateEx)
                    {
                        if (el is EvaluateEx)
                        {
                            EvaluateEx ex = (EvaluateEx)el;

                            if (ex.Join != null)
                            {
                                evdata += " " + ex.Join;
                            }

                            TemplateData td = TemplateUtils.FindTemplateData(ex.evaluate, CartridgeData.Instance.Template);
                            evdata += " (" + LoadTemplateWithData("evaluate", ex.evaluate, td).Remove(0, 3) + ")";
                            ex.EvaluateSentenceData = evdata;
                        }
                    }
                }

                // With evaluates present, the root gets if, else and end nodes in that order,
                // which is also the order ParseNode writes them.
                if (evdata.Length > 0)
                {
                    at = tvStatements.Nodes[ind];
                    eat = at.Nodes.Add("if", "if " + evdata + " then ");
                    eat.Tag = c.evaluateExList[0];                                                                              // We only support one EvalList at this time
                    eat.NodeFont = new Font(tvStatements.Font.FontFamily, tvStatements.Font.Size, FontStyle.Regular);

                    foreach (ActionItem ai in (ArrayList)c.ActionList)
                    {
                        // The if branch takes every action not marked "else" and re-parents it to
                        // the first evaluate list. The else loop runs afterwards and only sees
                        // actions still marked "else".
                        if (ai.ParentType != "else")
                        {
                            TemplateData td = TemplateUtils.FindTemplateData(ai, CartridgeData.Instance.Template);

                            TreeNode statNode = eat.Nodes.Add(LoadTemplateWithData("action", ai, td));
                            ai.ParentType = "evaluate";
                            ai.ParentId = c.evaluateExList[0].Id;
                            statNode.Tag = ai;
                            statNode.NodeFont = new Font(tvStatements.Font.FontFamily, tvStatements.Font.Size, FontStyle.Regular);
                        }
                    }

                    eat = at.Nodes.Add("else", "else");
                    eat.Tag = "else";
                    eat.NodeFont = new Font(tvStatements.Font.FontFamily, tvStatements.Font.Size, FontStyle.Regular);

                    foreach (ActionItem ai in (ArrayList)c.ActionList)
                    {
                        if (ai.ParentType == "else")
                        {
                            TemplateData td = TemplateUtils.FindTemplateData(ai, CartridgeData.Instance.Template);

                            TreeNode statNode = eat.Nodes.Add(LoadTemplateWithData("action", ai, td));
                            ai.ParentType = "evaluate";
                            ai.ParentId = c.evaluateExList[0].Id;
                            statNode.Tag = ai;
                            statNode.NodeFont = new Font(tvStatements.Font.FontFamily, tvStatements.Font.Size, FontStyle.Regular);
                        }
                    }

                    eat = at.Nodes.Add("end", "end");
                    eat.Tag = "end";
                    eat.NodeFont = new Font(tvStatements.Font.FontFamily, tvStatements.Font.Size, FontStyle.Regular);

                }
                else
                {
                    #region Do Actions

                    // Without evaluates, every action hangs directly from the root and is marked
                    // as belonging to the condition itself.
                    foreach (ActionItem ai in (ArrayList)c.ActionList)
                    {
                        at = tvStatements.Nodes[ind];
                        TemplateData td = TemplateUtils.FindTemplateData(ai, CartridgeData.Instance.Template);

                        TreeNode statNode = at.Nodes.Add(LoadTemplateWithData("action", ai, td));
                        ai.ParentType = "condition";
                        ai.ParentId = c.Id;
                        statNode.Tag = ai;
                        statNode.NodeFont = new Font(tvStatements.Font.FontFamily, tvStatements.Font.Size, FontStyle.Regular);
                    }
                    #endregion
                }

                #endregion
            }

            #endregion

            tvStatements.ExpandAll();
        }


        #region Toolbar

        /// <summary>
        /// The Events button is hidden in the designer settings, so this runs only once the button
        /// is made visible.
        /// </summary>
        private void btnEvents_Click(object sender, EventArgs e)
        {
            GetEvent();
        }

        /// <summary>
        /// Lets the user pick a trigger and adds a new Condition for it to selectedObject. Items
        /// and Characters pass the object so their custom commands can be offered. For them the
        /// chosen template also becomes a new top-level node, which is selected. Other objects only
        /// get the Condition, with no tree node.
        /// </summary>
        void GetEvent()
        {
            frmTriggerSelect frm = null;

            if (selectedObject is Item || selectedObject is Character)
            {
                frm = new frmTriggerSelect(CartridgeData.Instance.Template.TemplateList, selectedElementType, selectedObject);
                if (frm.ShowDialog(this) == DialogResult.OK)
                {

                    Condition c = new Condition(frm.selectedTemplate.Key);
                    c.Target = selectedObject;

                    // A chosen custom command marks the condition Custom and links it to the
                    // command through CustomId.
                    if (frm.selectedTemplate.InternalKey == "Command" || frm.selectedTemplate.InternalKey == "CommandWith")
                    {
                        c.Custom = true;
                        c.CustomId = frm.selectedTemplate.CustomId;
                    }

                    selectedObject.Conditions.Add(c);

                    mainNode = tvStatements.Nodes.Add(frm.selectedTemplate.TemplateText);
                    mainNode.Tag = frm.selectedTemplate;
                    tvStatements.SelectedNode = mainNode;
                }
            }
            else
            {
                frm = new frmTriggerSelect(CartridgeData.Instance.Template.TemplateList, selectedElementType);
                if (frm.ShowDialog(this) == DialogResult.OK)
                {

                    Condition c = new Condition(frm.selectedTemplate.Key);
                    c.Target = selectedObject;

                    selectedObject.Conditions.Add(c);
                }
            }
        }

        /// <summary>
        /// Adds an if/else/end block built in frmLuaIfBuilder under the selected node and records
        /// its evaluate list on the event's Condition. When no Condition with the same name exists
        /// yet, one is created and its Id stored in the root's slot. Otherwise the list is appended
        /// to the Condition the slot already points to.
        /// </summary>
        private void btnConditions_Click(object sender, EventArgs e)
        {
            frmLuaIfBuilder frm = new frmLuaIfBuilder(selectedObject);
            if (frm.ShowDialog(this) == DialogResult.OK)
            {
                string evdata = "";

                EvaluateExList eel = frm.arrEvaluates;

                foreach (object el in eel.arrEvaluateEx)
                {
                    if (el is EvaluateEx)
                    {
                        EvaluateEx ex = (EvaluateEx)el;

                        if (ex.Join != null)
                        {
                            evdata += " " + ex.Join;
                        }

                        // As in CreateEvaluateListExTreeNode, each clause's sentence loses its
                        // first three characters and is bracketed, with its join placed before it.
                        evdata += " (" + ((EvaluateEx)el).EvaluateSentenceData.Remove(0, 3) + ")";

                    }
                }
                #region Add to Tree


                // The three nodes are siblings under the selected node, not nested. The if's
                // actions become its children, and the else's actions become the else node's
                // children.
                TreeNode newNode = selectedNode.Nodes.Add("if", "if " + evdata + " then ");                             // Relationship with condition
                newNode.Tag = frm.arrEvaluates;                                                                         // Only one evaluate list
                newNode.NodeFont = new Font(tvStatements.Font.FontFamily, tvStatements.Font.Size, FontStyle.Regular);

                TreeNode endNode = selectedNode.Nodes.Add("else", "else");                                              // Relationship with condition
                endNode.Tag = "else";
                endNode.NodeFont = new Font(tvStatements.Font.FontFamily, tvStatements.Font.Size, FontStyle.Regular);

                endNode = selectedNode.Nodes.Add("end", "end");                                                         // Relationship with condition   
                endNode.Tag = "end";
                endNode.NodeFont = new Font(tvStatements.Font.FontFamily, tvStatements.Font.Size, FontStyle.Regular);

                selectedNode.NodeFont = newNode.NodeFont;

                tvStatements.ExpandAll();
                tvStatements.SelectedNode = newNode;
                #endregion

                #region Update Zonesframework Object
                // The root's index is the conditionIdTree slot of the event this block belongs to.
                TreeNode root = GetRoot(newNode);
                int x = root.Index;

                // selectedTemplate is set by the constructor or by the last tree selection.
                // Without it the block stays in the tree only.
                if (selectedTemplate != null)
                {

                    // For new conditions we need to create the condition if it doesn't already exist.  We need to 
                    // also capture its id.

                    Condition c = new Condition(selectedTemplate.Key);
                    c.Target = selectedObject;
                    c.evaluateExList.Add(frm.arrEvaluates);

                    if (selectedTemplate.InternalKey == "Command" || selectedTemplate.InternalKey == "CommandWith")
                    {
                        c.Custom = true;
                        c.CustomId = selectedTemplate.CustomId;
                    }

                    // Whether the condition exists is decided by name alone, through
                    // ConditionExists.
                    if (!ConditionExists(c))
                    {
                        selectedObject.Conditions.Add(c);
                        conditionIdTree[x] = c.Id;
                    }
                    else
                    {
                        // The existing condition is looked up through the Guid already stored in
                        // the slot, not through the name match that ConditionExists found.
                        Condition c2 = selectedObject.Conditions[conditionIdTree[x]];

                        c2.evaluateExList.Add(frm.arrEvaluates);
                        conditionIdTree[x] = c2.Id;

                    }
                }

                #endregion


            }
        }

        /// <summary>
        /// Returns true when any condition of selectedObject has the same name, ignoring case. Id
        /// and Target are not compared.
        /// </summary>
        bool ConditionExists(Condition condition)
        {
            foreach (Condition c in (ArrayList)selectedObject.Conditions)
            {
                if (c.Name.ToLower() == condition.Name.ToLower())
                {
                    return true;
                }
            }
            return false;
        }



        /// <summary>
        /// Adds an action chosen in frmConditionActionSelect as a child of the selected node and
        /// mirrors it into the model. The selected node's Tag decides the parent. An EvaluateExList
        /// Tag ties the action to that if block by the list's Id, and a TemplateData Tag ties it to
        /// the event's Condition directly.
        /// </summary>
        private void btnActions_Click(object sender, EventArgs e)
        {

            frmConditionActionSelect frmac = new frmConditionActionSelect(CartridgeData.Instance.Template.TemplateList, Template.templateType.Actions, "Build Actions");
            if (frmac.ShowDialog(this) == DialogResult.OK)
            {
                // Root and parent node are captured before the new node is added and selected.
                // Setting SelectedNode raises AfterSelect, which replaces selectedNode.
                TreeNode root = GetRoot(selectedNode);
                TreeNode cNode = selectedNode;
                int x = root.Index;

                #region Add to Tree

                // The key "action" names the node, so selecting it later disables the Actions and
                // Conditions buttons.
                TreeNode newNode = selectedNode.Nodes.Add("action", frmac.actionSentenceData);
                newNode.NodeFont = new Font(tvStatements.Font.FontFamily, tvStatements.Font.Size, FontStyle.Regular);

                tvStatements.ExpandAll();
                tvStatements.SelectedNode = newNode;
                newNode.Tag = frmac.actionItem;
                #endregion

                #region Update Zonesframework Object
                // Update the zonesframework object and create a conditoin

                ActionItem ai = frmac.actionItem;

                if (selectedTemplate != null)
                {

                    Condition c = new Condition(selectedTemplate.Key);
                    c.Target = selectedObject;
                    c.ActionList.Add(ai);

                    if (selectedTemplate.InternalKey == "Command" || selectedTemplate.InternalKey == "CommandWith")
                    {
                        c.Custom = true;
                        c.CustomId = selectedTemplate.CustomId;
                    }

                    // A new condition is filled in and then added to selectedObject. When a
                    // same-named condition exists, the action goes to the first such condition
                    // instead, and the loop stops there in every branch.
                    if (!ConditionExists(c))
                    {
                        // Add condition first
                        if (cNode.Tag.GetType().Name.ToLower() == "evaluateexlist")
                        {
                            ai.ParentType = "evaluate";
                            ai.ParentId = ((EvaluateExList)cNode.Tag).Id;
                            c.ActionList.Add(ai);
                        }
                        else if (cNode.Tag.GetType().Name.ToLower() == "templatedata")
                        {
                            ai.ParentId = c.Id;
                            ai.ParentType = "condition";
                            c.ActionList.Add(ai);
                            conditionIdTree[x] = c.Id;
                        }

                        selectedObject.Conditions.Add(c);
                    }
                    else
                    {
                        //Add Action to existing condition
                        foreach (Condition ic in (ArrayList)selectedObject.Conditions)
                        {
                            if (ic.Name.ToLower() == c.Name.ToLower())
                            {
                                if (cNode.Tag == null)
                                {
                                    break; // break from looking for existing conditions and create new one with this action.
                                }
                                else if (cNode.Tag.GetType().Name.ToLower() == "evaluateexlist")
                                {
                                    ai.ParentType = "evaluate";
                                    ai.ParentId = ((EvaluateExList)cNode.Tag).Id;
                                    ic.ActionList.Add(ai);
                                    // The matched condition's Target is set to selectedObject.
                                    ic.Target = c.Target;
                                    break;
                                }
                                else if (cNode.Tag.GetType().Name.ToLower() == "templatedata")
                                {
                                    ai.ParentId = ic.Id;
                                    ai.ParentType = "condition";
                                    ic.Target = c.Target;
                                    ic.ActionList.Add(ai);
                                    conditionIdTree[x] = ic.Id;

                                    break;
                                }
                                else
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
                #endregion
            }

        }

        /// <summary>
        /// Edits the selected node in its dialog. For an action, the tree text and Tag take the
        /// dialog's result, and the stored action with the same Id in the event's Condition has its
        /// fields copied over. For an if node, the header text is rebuilt and the stored list's
        /// clauses are replaced.
        /// </summary>
        private void editToolStripMenuItem_Click(object sender, EventArgs e)
        {

            if (selectedNode == null)
            {
                return;
            }

            Object t = selectedNode.Tag;
            if (t == null) { return; }


            if (t is ActionItem)
            {
                frmConditionActionSelect frm = new frmConditionActionSelect(t, CartridgeData.Instance.Template.TemplateList, Template.templateType.Actions, "Edit Action", selectedObject);
                if (frm.ShowDialog(this) == DialogResult.OK)
                {
                    selectedNode.Text = frm.actionSentenceData;

                    selectedNode.Tag = frm.actionItem;
                    TreeNode root = GetRoot(selectedNode);
                    ActionItem ai = frm.actionItem;

                    // Update object
                    if (selectedNode.Parent != root)
                    {
                        #region Evaluate
                        // A parent other than the root means the action sits under an if or else
                        // node, so it is marked as belonging to an evaluate.
                        Condition c = selectedObject.Conditions[conditionIdTree[root.Index]];

                        // The stored action is updated field by field rather than replaced, so its
                        // position in the list, its Id and, in this branch, its ParentId stay as
                        // they were.
                        foreach (ActionItem act in (ArrayList)c.ActionList)
                        {
                            if (act.Id == ai.Id)
                            {
                                act.ParentType = "evaluate";
                                act.EventName = ai.EventName;
                                act.Keyword = ai.Keyword;
                                act.MenuText = ai.MenuText;
                                act.Parameter = ai.Parameter;
                                act.ParmVars = ai.ParmVars;
                                act.Reciprocal = ai.Reciprocal;
                                act.SentenceWithData = ai.SentenceWithData;
                                act.Source = ai.Source;
                                act.Target = ai.Target;

                                break;
                            }
                        }
                        #endregion
                    }
                    else if (root.Tag.GetType().Name.ToLower() == "templatedata")
                    {
                        #region Condition
                        // An action directly under a root whose Tag is a template belongs to the
                        // condition itself, so its ParentId is set to the condition's Id.
                        Condition c = selectedObject.Conditions[conditionIdTree[root.Index]];

                        foreach (ActionItem act in (ArrayList)c.ActionList)
                        {
                            if (act.Id == ai.Id)
                            {
                                act.ParentId = c.Id;
                                act.ParentType = "condition";
                                act.EventName = ai.EventName;
                                act.Keyword = ai.Keyword;
                                act.MenuText = ai.MenuText;
                                act.Parameter = ai.Parameter;
                                act.ParmVars = ai.ParmVars;
                                act.Reciprocal = ai.Reciprocal;
                                act.SentenceWithData = ai.SentenceWithData;
                                act.Source = ai.Source;
                                act.Target = ai.Target;

                                break;
                            }
                        }

                        #endregion
                    }
                }
            }
            else if (t is EvaluateExList)
            {
                // Change the list setup if anything - create an id because this is passed by ref
                frmLuaIfBuilder frm = new frmLuaIfBuilder(selectedObject, (EvaluateExList)t);
                if (frm.ShowDialog(this) == DialogResult.OK)
                {
                    string evdata = "";

                    EvaluateExList eel = frm.arrEvaluates;

                    foreach (object el in eel.arrEvaluateEx)
                    {
                        if (el is EvaluateEx)
                        {
                            EvaluateEx ex = (EvaluateEx)el;

                            if (ex.Join != null)
                            {
                                evdata += " " + ex.Join;
                            }

                            evdata += " (" + ((EvaluateEx)el).EvaluateSentenceData.Remove(0, 3) + ")";

                        }
                    }
                    // The header text is built the same way as in btnConditions_Click.
                    selectedNode.Text = "if " + evdata + " then ";                                              // Relationship with condition
                    selectedNode.Tag = eel;                                                                     // Only one evaluate list


                    int x = GetRoot(selectedNode).Index;
                    Condition c = selectedObject.Conditions[conditionIdTree[x]];

                    // List<T>.IndexOf compares with Equals. If eel is not among the condition's
                    // lists, the result is -1 and the indexer throws ArgumentOutOfRangeException.
                    int ix = c.evaluateExList.IndexOf(eel);

                    c.evaluateExList[ix].arrEvaluateEx = eel.arrEvaluateEx;

                }


            }

        }

        /// <summary>
        /// Deletes the selected node and what it stands for in the model. Deleting an if also drops
        /// the two siblings after it, normally its else and end. A Condition left with no actions
        /// and no evaluate lists is removed from selectedObject.
        /// </summary>
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {

            if (selectedNode == null)
            {
                return;
            }

            // An end closes its if block in the script and an event root stands for the whole
            // handler, so neither is deleted on its own.
            if (selectedNode.Name == "end" || selectedNode.Name == "event")
            {
                return;
            }

            TreeNode root = GetRoot(selectedNode);

            // The else's children are removed from the condition while it is still attached,
            // and the else is detached afterwards.
            if (selectedNode.Name.ToLower() == "else")
            {
                // GetRoot of a child under a detached else would return the else itself, whose
                // Index is not an event slot. The children are therefore handled while the else is
                // still in the tree.
                foreach (TreeNode t_node in selectedNode.Nodes)
                {
                    RemoveChildElements(t_node);
                }

                root.Nodes.Remove(selectedNode);

                ResetTree();
                return;
            }

            // Removes the selected node's own model object: either an action, or an evaluate list
            // together with the actions parented to it.
            RemoveChildElements(selectedNode);

            // Remove Condition?
            Condition cc = selectedObject.Conditions[conditionIdTree[root.Index]];
            // The condition is removed only when it has no actions and no evaluate lists left. Its
            // slot in conditionIdTree keeps the old Id.
            if (((ArrayList)cc.ActionList).Count == 0 && cc.evaluateExList.Count == 0)
            {
                selectedObject.Conditions.Remove(cc);
            }



            // Remove Corresponding Tree Nodes.  If its major parent element, remove everything.
            // Let condition hold "no action" - blank.

            if (selectedNode.Name == "if")
            {
                // The node after the if and the node after that are collected, normally its else
                // and end. A missing one gives null and is skipped.
                ArrayList arrNodes = new ArrayList();
                TreeNode t_node = selectedNode.NextNode;
                arrNodes.Add(selectedNode.NextNode);
                arrNodes.Add(t_node.NextNode);

                foreach (TreeNode t in arrNodes)
                {
                    if (t != null)
                    {
                        tvStatements.Nodes.Remove(t);
                    }
                }

                tvStatements.Nodes.Remove(selectedNode);

            }
            else if (selectedNode.Name == "else")
            {
                tvStatements.Nodes.Remove(selectedNode);
            }
            else
            {
                tvStatements.Nodes.Remove(selectedNode);
            }

            ResetTree();

        }

        /// <summary>
        /// Removes the model object behind one node from the event's Condition. Nodes without a
        /// Tag, such as an else inserted from the context menu, have nothing to remove.
        /// </summary>
        void RemoveChildElements(TreeNode n)
        {

            if (n.Tag == null) { return; }

            // Get Node Root
            TreeNode root = GetRoot(n);
            Condition cc = selectedObject.Conditions[conditionIdTree[root.Index]];

            // Remove from Zonesframework object

            if (n.Tag.GetType().Name.ToLower() == "actionitem")
            {
                ActionItem ai = (ActionItem)n.Tag;
                cc.ActionList.Remove(ai);

            }
            else if (n.Tag.GetType().Name.ToLower() == "evaluateexlist")
            {
                cc.evaluateExList.Remove((EvaluateExList)n.Tag);

                // Matching actions are collected first and removed afterwards, because removing
                // from an ArrayList while a foreach walks it throws InvalidOperationException.
                ArrayList arRemove = new ArrayList();
                foreach (ActionItem act in (ArrayList)cc.ActionList)
                {
                    // Deleting an if drops only the actions inside that if.
                    if (act.ParentId == ((EvaluateExList)n.Tag).Id)
                    {
                        arRemove.Add(act);
                    }
                }
                foreach (ActionItem remArAi in arRemove)
                {
                    cc.ActionList.Remove(remArAi);
                }
            }
        }

        /// <summary>
        /// Sets the regular font on each top-level event node that has no children left, for
        /// example after its last block is deleted.
        /// </summary>
        void ResetTree()
        {
            // Reset Tree Looks
            foreach (TreeNode eText in tvStatements.Nodes)
            {
                if (eText.Name == "event" && eText.Nodes.Count == 0)
                {
                    eText.NodeFont = new Font(tvStatements.Font.FontFamily, tvStatements.Font.Size, FontStyle.Regular);
                }
            }
        }


        #endregion


        #region TreeHandlers
        /// <summary>
        /// Caches the clicked node and enables the toolbar buttons by its Name, and an event root
        /// also loads its stored Lua script. selectedTemplate is then taken from the node's root,
        /// so later conditions and actions are built for the event being worked on.
        /// </summary>
        private void tvStatements_AfterSelect(object sender, TreeViewEventArgs e)
        {
            selectedNode = e.Node;

            if (selectedNode.Name == "action")
            {
                btnActions.Enabled = false;
                btnConditions.Enabled = false;
                btnLuaScript.Enabled = false;
            }
            else if (selectedNode.Name == "if")
            {
                btnActions.Enabled = true;
                btnConditions.Enabled = false;
            }
            else if (selectedNode.Name == "else")
            {
                btnActions.Enabled = true;
                btnConditions.Enabled = true;
            }
            else if (selectedNode.Name == "end")
            {
                btnActions.Enabled = false;
                btnConditions.Enabled = false;
                btnLuaScript.Enabled = false;
            }
            else if (selectedNode.Name == "event")
            {
                btnActions.Enabled = true;
                btnConditions.Enabled = true;
                btnLuaScript.Enabled = true;
              
                m_syntaxRichTextBox.Text = "";

                LoadScriptForCondition(selectedNode);
            }

            // GetRoot returns the node itself for a top-level node, so root is set here and its
            // Tag is the event's TemplateData.
            TreeNode root = GetRoot(selectedNode);

            // We need to cache these selections
            if (root != null)
            {
                selectedTemplate = (TemplateData)root.Tag;
                // The script button is enabled only for an event that has at least one child.
                if (root.Nodes.Count > 0)
                {
                    btnLuaScript.Enabled = true;
                }
                else
                {
                    btnLuaScript.Enabled = false;
                }

            }

        }

        /// <summary>
        /// Shows the stored Lua of the event's Condition, found through the root's slot. When the
        /// lookup yields null, the box is cleared instead.
        /// </summary>
        void LoadScriptForCondition(TreeNode selectedNode)
        {
            int x = GetRoot(selectedNode).Index;

            // Find Condition using ids
            Condition c = selectedObject.Conditions[conditionIdTree[x]];

            if (c == null)
            {
                m_syntaxRichTextBox.Text = "";
                return;
            }

			m_syntaxRichTextBox.Text = c.LuaScript;
			m_syntaxRichTextBox.ProcessAllLines();
        }


        /// <summary>
        /// Adjusts the context menu to the selected node. The else item appears only for an if
        /// whose next sibling is not already an else. Event roots and nodes with an empty Name,
        /// such as actions added by CreateActionTreeNode, get edit and delete disabled.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {

            if (selectedNode == null)
            {
                elseToolStripMenuItem.Visible = false;
                return;
            }

            if (selectedNode.Name.ToLower() == "event" || selectedNode.Name.ToLower() == "")
            {
                elseToolStripMenuItem.Visible = false;
                deleteToolStripMenuItem.Enabled = false;
                editToolStripMenuItem.Enabled = false;
            }
            else if (selectedNode.Name.ToLower() == "if")
            {
                editToolStripMenuItem.Enabled = true;

                // Context Else
                if (selectedNode.NextNode.Name.ToLower() != "else")
                {
                    elseToolStripMenuItem.Visible = true;
                    elseToolStripMenuItem.Enabled = true;
                }
                else
                {
                    elseToolStripMenuItem.Visible = false;
                    elseToolStripMenuItem.Enabled = false;
                }

            }
            else if (selectedNode.Name.ToLower() == "else" || selectedNode.Name.ToLower() == "end")
            {
                editToolStripMenuItem.Enabled = false;
                elseToolStripMenuItem.Enabled = false;
            }

        }

        /// <summary>
        /// Walks Parent links up to the top-level node, whose Index is the conditionIdTree slot.
        /// For an action under an if under an event, node starts at the if; tn becomes the if and
        /// node the event. Then tn becomes the event and node null, so the event is returned. A
        /// node outside any tree returns its topmost ancestor.
        /// </summary>
        TreeNode GetRoot(TreeNode n)
        {

            if (n.Parent == null){return n;}

            bool found = false;
            TreeNode tn = null;
            TreeNode node = n.Parent;

            do
            {
                if (node != null)
                {
                    tn = node;
                }
                else
                {
                    found = true;
                    break;
                }
                node = tn.Parent;
            } while (!found);
            return tn;
        }
        #endregion

        #region FormButtons
        /// <summary>
        /// The Delete key reuses the menu handler. That handler reads selectedNode and ignores its
        /// arguments, so passing null is enough.
        /// </summary>
        private void tvStatements_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                deleteToolStripMenuItem_Click(null, null);
            }
        }

        private void btnLuaScript_Click(object sender, EventArgs e)
        {
            
        }
        #endregion

        #region Private Change To Utility Class Eventually


        /// <summary>
        /// Writes the Lua body for the children of tn into sb, depth first, with each node written
        /// before its own children. An if header therefore precedes its actions, and else and end,
        /// being siblings of the if, come after them. The root itself is not written; btOk_Click
        /// supplies the function header and the final end.
        /// </summary>
        void ParseNode(TreeNode tn)
        {


            IEnumerator ict = tn.Nodes.GetEnumerator();

            while (ict.MoveNext())
            {
                TreeNode t = (TreeNode)ict.Current;
                // A node inserted without a Tag, such as an else from the context menu, takes its
                // Name as Tag and is written as a plain line.
                if (t.Tag == null) { t.Tag = t.Name; }
                string root = t.Tag.GetType().Name.ToLower();

                // The indent is four spaces per tree level. An if directly under the root is level
                // 1 and gets four spaces, and an action inside it is level 2 and gets eight.
                // Action lines receive the indent through GetActionScript.
                int nodeLevel = t.Level * 4;
                string indent = new string(' ', nodeLevel);

                switch (root)
                {
                    case "evaluateexlist":
                        sb.Append(indent + GetLuaIfScript((EvaluateExList)t.Tag));
                        break;
                    case "actionitem":
                        sb.Append(GetActionScript((ActionItem)t.Tag, indent));
                        break;
                    case "string":
                        sb.Append(indent + t.Tag.ToString() + "\r\n");
                        break;
                }

                // Parse Child nodes
                if (t.GetNodeCount(true) > 0)
                {
                    ParseNode(t);
                }
            }

        }

        /// <summary>
        /// Turns one evaluate list into an if header line. Each EvaluateEx adds its join, with
        /// spaces on both sides, and its bracketed Lua test; any other element is added through
        /// ToString. For clauses A and B joined by "and" the result is "if (A) and (B) then" plus
        /// CRLF. Message box tests come back double bracketed, as in "((action == "Button1"))".
        /// </summary>
        string GetLuaIfScript(EvaluateExList    evList)
        {
            // Build statement from ands and ors		
            string ifstatement = "";

            // Parse the Lua Script
            foreach (object el in evList.arrEvaluateEx)
            {
                if (el is EvaluateEx)
                {
                    if (((EvaluateEx)el).Join != null)
                    {
                        ifstatement += " " + ((EvaluateEx)el).Join + " ";
                    }

                    ifstatement += GetLuaIfStatement(((EvaluateEx)el).evaluate, CartridgeData.Instance.Cartridge, selectedTemplate);
                }
                else
                {
                    ifstatement += " " + el.ToString() + " ";
                }
            }

            string ret = "if " + ifstatement + " then";

            ret += "\r\n";
            return ret;

        }

        /// <summary>
        /// Returns the indent, the action's Lua and CRLF. An action that translates to null, such
        /// as removeinventory, yields only the indent with no line break.
        /// </summary>
        string GetActionScript(ActionItem ai, string indent)
        {

            // Build statement from ands and ors		
            string actstatement = indent;

            string t = "";

            t = TranslateActionToLua(ai, CartridgeData.Instance.Cartridge);
            if (t != null)
            {
                actstatement = actstatement + t + "\r\n";
            }

            return actstatement;
        }

        /// <summary>
        /// Makes a Lua identifier part from a display name. GetLuaString turns each non-ASCII
        /// character into a space, then spaces and the listed punctuation and operator characters
        /// are deleted. "Open the Box!" becomes "OpentheBox", and "Café Door" becomes "Caf  Door"
        /// and then "CafDoor". A null name gives an empty string, and two names that differ only in
        /// deleted characters give the same result.
        /// </summary>
        static string GetLuaName(string name)
        {
            // The name must be converted to Ascii with no spaces or other strange chars
            if (name == null)
            {
                return "";
            }

            string s = GetLuaString(name);


            s = s.Replace(" ", "");
            s = s.Replace("-", "");
            s = s.Replace("'", "");
            s = s.Replace("!", "");
            s = s.Replace(".", "");
            s = s.Replace(":", "");
            s = s.Replace("(", "");
            s = s.Replace(")", "");
            s = s.Replace(",", "");
            s = s.Replace("+", "");
            s = s.Replace("*", "");
            s = s.Replace("/", "");
            s = s.Replace("%", "");
            s = s.Replace("^", "");
            s = s.Replace("#", "");
            s = s.Replace("==", "");
            s = s.Replace("~=", "");
            s = s.Replace("<=", "");
            s = s.Replace(">=", "");
            s = s.Replace("<", "");
            s = s.Replace(">", "");
            s = s.Replace("=", "");
            s = s.Replace("{", "");
            s = s.Replace("}", "");
            s = s.Replace("[", "");
            s = s.Replace("]", "");
            s = s.Replace(";", "");
            s = s.Replace("..", "");
            s = s.Replace("...", "");

            return s;
        }

        /// <summary>
        /// Copies s with each character above 127 replaced by a space, while ASCII characters pass
        /// through unchanged. Null stays null.
        /// </summary>
        static string GetLuaString(string s)
        {
            if (s == null)
            {
                return null;
            }

            string parse = s;

            // Parse to ascii and convert to underscores


            string[] chars = new string[parse.Length];

            for (int x = 0; x < parse.Length; x++)
            {
                if (parse[x] > 127)
                {
                    chars[x] = (" ");
                }
                else
                {
                    chars[x] = Convert.ToString(parse[x]);

                }
            }

            string ret = "";

            for (int x = 0; x < chars.Length; x++)
            {
                ret += chars[x];
            }

            return ret;
        }

        /// <summary>
        /// Translates one Evaluate into a bracketed Lua test, dispatching on its keyword. flag
        /// marks keywords the switch handles. For any other keyword, one containing "with" becomes
        /// a target test, and under a CommandWith template GetCommandWith builds the test;
        /// otherwise the result is "()". The message box cases leave flag false, but their keywords
        /// contain no "with" and the "ZMessageBox" template is not CommandWith, so their result is
        /// kept.
        /// </summary>
        static string GetLuaIfStatement(Evaluate ev, Cartridge cartridge, TemplateData selectedTemplate)
        {

            bool flag = false;
            string ret = "";

            switch (ev.Keyword.ToLower())
            {
                case "has":
                case "nothas":
                case "contains":
                case "notcontains":
                    flag = true;
                    ret = GetContains(ev, cartridge);
                    break;
                case "inzone":
                case "notinzone":
                    flag = true;
                    ret = GetZoneContains(ev, cartridge);
                    break;
                case "inproximity":
                case "indistance":
                    flag = true;
                    ret = ":ZoneState";
                    break;
                case "use":
                case "giveobject":
                case "useobject":
                case "giveobjectto":
                case "takeobject":
                case "useobjectwith":
                    flag = true;
                    ret = GetUIAction(ev, cartridge);
                    break;
                case "compare":
                    ret = GetCompare(ev, cartridge);
                    flag = true;
                    break;
                case "msgboxaction1":
                    ret = GetMessageBoxActionTest("Button1");
                    break;
                case "msgboxaction2":
                    ret = GetMessageBoxActionTest("Button2");
                    break;
                case "msgboxaction3":
                    ret = GetMessageBoxActionTest("Button3");
                    break;
            }

            if (!flag)
            {
                if (ev.Keyword.ToLower().Contains("with"))
                {
                    ret = GetUIAction(ev, cartridge);
                }
                else if (selectedTemplate.InternalKey.ToLower() == "commandwith")
                {
                    ret = GetCommandWith(ev, cartridge);
                }
            }

            return "(" + ret + ")";
        }

        /// <summary>
        /// Button3 is tested as a nil action and the other buttons by name, so "Button1" gives
        /// (action == "Button1").
        /// </summary>
        static string GetMessageBoxActionTest(string action)
        {

            if (action.ToLower() == "button3")
            {
                return "(action == nil)";
            }

            return "(action == \"" + action + "\")";
        }

        /// <summary>
        /// Builds a Contains test, with Source as the container and Parameter as the contained
        /// object. Source "player", in any case, becomes Player. Otherwise Source and Parameter
        /// must be Guid strings, or new Guid throws FormatException. For Source player, keyword
        /// "nothas" and an Item named "Gold Key", the result is "not
        /// Player.Contains(zitemGoldKey)".
        /// </summary>
        static string GetContains(Evaluate ev, Cartridge cartridge)
        {
            string ret = "";
            string notj = "";
            string tName = "";
            string oName = "";

            if (ev.Keyword.ToLower().Contains("not"))
            {
                notj = "not";
            }

            if (ev.Source.ToString().ToLower() == "player")
            {
                tName = "Player";
            }
            else
            {
                ZObject zo = cartridge.LookupZObject(new Guid(ev.Source.ToString()));
                tName = TranslateToLuaName(zo) + GetLuaName(zo.Name);
            }

            ZObject zo2 = cartridge.LookupZObject(new Guid(ev.Parameter.ToString()));
            oName = TranslateToLuaName(zo2) + GetLuaName(zo2.Name);

            if (notj.Length > 0)
            {
                ret = notj + " ";
            }

            ret = ret + tName + ".Contains(" + oName + ")";
            return ret;
        }

        /// <summary>
        /// Same pattern with the roles swapped: Parameter is the zone that contains and Source the
        /// object tested. With Source player and a Zone named "Park Gate" this gives
        /// "zoneParkGate.Contains(Player)", with "not " in front for notinzone.
        /// </summary>
        static string GetZoneContains(Evaluate ev, Cartridge cartridge)
        {
            string ret = "";
            string notj = "";
            string tName = "";
            string oName = "";

            if (ev.Keyword.ToLower().Contains("not"))
            {
                notj = "not";
            }

            if (ev.Source.ToString().ToLower() == "player")
            {
                oName = "Player";
            }
            else
            {
                ZObject zo = cartridge.LookupZObject(new Guid(ev.Source.ToString()));
                oName = TranslateToLuaName(zo) + GetLuaName(zo.Name);
            }

            ZObject zo2 = cartridge.LookupZObject(new Guid(ev.Parameter.ToString()));
            tName = TranslateToLuaName(zo2) + GetLuaName(zo2.Name);

            if (notj.Length > 0)
            {
                ret = notj + " ";
            }

            ret = ret + tName + ".Contains(" + oName + ")";

            return ret;
        }

        /// <summary>
        /// Tests the target passed to a use or give handler against the object in Parameter, for
        /// example "target == zitemRope" for an Item named Rope.
        /// </summary>
        static string GetUIAction(Evaluate ev, Cartridge cartridge)
        {
            string ret = "";
            string oName = "";
            ZObject zo = cartridge.LookupZObject(new Guid(ev.Parameter.ToString()));
            oName = TranslateToLuaName(zo) + GetLuaName(zo.Name);

            ret = "target == " + oName;

            return ret;
        }

        /// <summary>
        /// Tests a command's target. Parameter is tried first as the item, and if parsing or lookup
        /// throws, Source is used as the character instead. A found item wins; a Character named
        /// Guide found through Source gives "target == zcharacterGuide".
        /// </summary>
        static string GetCommandWith(Evaluate ev, Cartridge cartridge)
        {

            string ret = "";
            string oName = "";
            string tName = "";
            ZObject zo = null;
            try
            {
                zo = cartridge.LookupZObject(new Guid(ev.Parameter.ToString()));                  // "with" item
                oName = TranslateToLuaName(zo) + GetLuaName(zo.Name);
            }
            catch
            {
                zo = cartridge.LookupZObject(new Guid(ev.Source.ToString()));                     // "with" character
                tName = TranslateToLuaName(zo) + GetLuaName(zo.Name);
            }

            if (oName.Length == 0)
            {
                ret = "target == " + tName;
            }
            else
            {
                ret = "target == " + oName;
            }
            return ret;
        }

        /// <summary>
        /// Builds a comparison from Op and Parameter, where Parameter holds "Property.Value". The
        /// source object's Lua name forms the left side, followed by the property unless it is
        /// Data. Op "contains" returns null, which GetLuaIfStatement turns into "()". An Op not
        /// listed leaves the operator empty.
        /// </summary>
        static string GetCompare(Evaluate ev, Cartridge cartridge)
        {
            string ret = "";
            string op = "";
            string exOperand = "";

            switch (ev.Op.ToString().ToLower())
            { 
                case "equal":
                    op = "==";
                    break;
                case "notequal":
                    op = "~=";
                    break;
                case "lessthan":
                    op = "<";
                    break;
                case "greaterthan":
                    op = ">";
                    break;
                case "lessthanequalto":
                    op = "<=";
                    break;
                case "greaterthanequalto":
                    op = ">=";
                    break;
                case "contains":
                    //not support in lua for this - syntax uses contains - not able to comp
                    return null;
            }

            ZObject zo = cartridge.LookupZObject(new Guid(ev.Source.ToString()));
            exOperand = TranslateToLuaName(zo) + GetLuaName(zo.Name);

            // Dots split Parameter into property and value, dropping empty pieces. A Parameter
            // without a value part leaves one element, and reading index 1 below then throws
            // IndexOutOfRangeException.
            string[] destringParm = ev.Parameter.ToString().Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);

            // Task status compares use the Complete property
            if (zo is Task && destringParm[0].ToLower() == "taskstatus")
            {
                destringParm[0] = "Complete";
            }

            // Data means the object's own value, as for a variable, so no property name is
            // written.
            if (destringParm[0].ToLower() == "data")
            {
                ret = exOperand + " " + op;
            }
            else
            {
                ret = exOperand + "." + destringParm[0] + " " + op;
            }

            string st = "";

            // String variables get their value in double quotes. A Task value becomes true when it
            // reads complete and false otherwise, with a leading space. A Task named "Find Key"
            // with Parameter "TaskStatus.Complete" and Op equal gives "ztaskFindKey.Complete ==
            // true". Other values follow the operator directly, as in ==5, which Lua accepts.
            if (zo is ZVariable)
            {
                if (((ZVariable)zo).Type == ZonesFramework.Enums.VariableTypes.String)
                {
                    st = "\"";
                }
            }
            else if (zo is Task)
            {
                if (destringParm[1].ToLower() == "complete")
                {
                    destringParm[1] = " true";
                }
                else
                {
                    destringParm[1] = " false";
                }
            }

            ret = ret + st + destringParm[1] + st;


            return ret;

        }

        /// <summary>
        /// Chooses the prefix for an object's Lua name by its runtime class name.
        /// </summary>
        static string TranslateToLuaName(ZObject zo)
        {
            return TranslateToLuaName(zo.GetType().Name);
        }

        /// <summary>
        /// Maps a class name to the prefix put before GetLuaName of the object's name, ignoring
        /// case. "Item" gives zitem, so an Item named Lamp becomes zitemLamp. A name not listed
        /// gives an empty prefix.
        /// </summary>
        static string TranslateToLuaName(string name)
        {
            string ret = "";
            switch (name.ToLower())
            {
                case "cartridge":
                    ret = "cart";
                    break;
                case "zone":
                    ret = "zone";
                    break;
                case "item":
                    ret = "zitem";
                    break;
                case "character":
                    ret = "zcharacter";
                    break;
                case "task":
                    ret = "ztask";
                    break;
                case "variable":
                case "systemvariable":
                    ret = "zvariable";
                    break;
                case "zinput":
                    ret = "zinput";
                    break;
                case "media":
                case "zmedia":
                    ret = "zmedia";
                    break;
                case "ztimer":
                    ret = "ztimer";
                    break;
                    
            }
            return ret;
        }

  

        /// <summary>
        /// Translates one action into a Lua statement by its lower-cased EventName. Most cases
        /// build the statement on the source object's Lua name. removeinventory yields null, and an
        /// unknown event yields a Lua comment line such as "-- Foo--".
        /// </summary>
        static string TranslateActionToLua(ActionItem a, Cartridge cartridge)
        {
            string ret = "";

            switch (a.EventName.ToLower())
            { 
                case "messagebox":
                    // Add msg box functions

                    string t1 = a.Parameter.ToString();
                    // The text goes into a Lua long-bracket string after GetLuaEncodedString.
                    // Optional Media, Buttons and Callback fields are appended before the closing
                    // brace.
                    ret = "Wherigo.MessageBox{Text=[[" + GetLuaEncodedString(t1) + "]]";

                    if (a.Source != null && (a.Source is ZMedia))
                    {
                        ret = ret + ", Media=zmedia" + GetLuaName(((ZMedia)a.Source).Name);
                    }

                    string strButtons = "";
                    // Each ParmVar's displayValue becomes a quoted button label with a trailing
                    // comma, which Lua table constructors allow; labels Yes and No give
                    // {"Yes","No",}. With no ParmVars there is no Buttons field.
                    if (a.ParmVars != null && a.ParmVars.Count > 0)
                    {
                        strButtons = "{";
                        foreach (ActionItem.ActionItemParmVar exParam in a.ParmVars)
                        {
                            strButtons += "\"" + exParam.displayValue + "\",";
                        }

                        strButtons += "}";
                    }

                    if (strButtons.Length > 0)
                    {
                        ret = ret + ", Buttons=" + strButtons;
                    }

                    // A message box Target adds a callback path built from the cartridge name,
                    // constMsgBoxFn and the box name, for example cartMyCart.MsgBoxCBFuncs.AskBox.
                    if (a.Target != null && a.Target is ZMessageBox)
                    {
                        ret = ret + ", Callback=cart" + GetLuaName(CartridgeData.Instance.Cartridge.Name) + "." + constMsgBoxFn + ".";
                        ret = ret + GetLuaName(((ZMessageBox)a.Target).Name);
                    }

                    ret = ret + "}";

                    break;
                case "showstatustext":

                    ret = "Wherigo.ShowStatusText(\"" + GetLuaEncodedString(a.Parameter.ToString()) + "\")";
                    break;
                case "showscreen":
                    string scr = "";
                    // Screen names from Target are matched exactly, in lower case, to the screen
                    // constants.
                    switch (a.Target.ToString())
                    { 
                        case "mainscreen":
                            scr = "MAINSCREEN";
                            break;
                        case "itemsscreen":
                            scr = "ITEMSCREEN";
                            break;
                        case "locationsscreen":
                            scr = "LOCATIONSCREEN";
                            break;
                        case "inventoryscreen":
                            scr = "INVENTORYSCREEN";
                            break;
                        case "tasksscreen":
                            scr = "TASKSCREEN";
                            break;
                    }
                    ret = "Wherigo.ShowScreen(Wherigo." + scr + ")";
                    break;
                case "showdetailscreen":

                    // The detail screen, change media and the helpers below all use the same Lua
                    // naming: TranslateToLuaName's prefix followed by GetLuaName of the object's
                    // name.
                    ret = "Wherigo.ShowScreen(Wherigo.DETAILSCREEN, " + TranslateToLuaName(a.Source) + GetLuaName(a.Source.Name) + ")";

                    break;
                case "play":
                    ret = "Wherigo.PlayAudio(zmedia" + GetLuaName(((ZMedia)a.Source).Name) + ")";
                    break;
                case "getinput":
                    ret = "Wherigo.GetInput(zinput" + GetLuaName(((ZInput)a.Source).Name) + ")";
                    break;
                case "changemedia":

                    ret = TranslateToLuaName(a.Source) + GetLuaName(a.Source.Name) + ".Media=zmedia" + GetLuaName(((ZMedia)a.Target).Name);
                    break;
                case "addinventory":
                case "moveto":
                    ret = CreateAddRemoveInventoryStatement(a);
                    break;

                case "hidecommand":
                case "showcommand":
                    ret = CreateHideShowCommand(a);
                    break;


                case "removeinventory":
                    ret = null;
                    break;
                case "setproperty":
                case "set":
                    ret = CreateSetPropertyStatement(a);
                    break;
                case "visible":
                    ret = SetVisible(a);
                    break;
                case "setcartridgecomplete":
                    ret = "cart" + GetLuaName(cartridge.Name) + ".CartridgeComplete = true";
                    break;
                case "increment":
                case "decrement":
                    ret = CreateIncrementDecrement(a);
                    break;
                case "zonestate":
                    ret = CreateZoneState(a);
                    break;
                case "status":
                case "state":
                    ret = CreateStatusState(a);
                    break;
                case "playintro":
                case "playcredits":
                    ret = CreateIntroCredits(a, cartridge);
                    break;
                case "setflag":
                    ret = CreateSetFlag(a);
                    break;
                case "stoptimer":
                case "starttimer":
                case "tick":
                    ret = CreateTimerAction(a);
                    break;
                case "sync":
                    ret = "cart" + GetLuaName(cartridge.Name) + ":RequestSync()";
                    break;
                default:
                    ret = "-- " + a.EventName + "--";
                    break;

            }

            return ret;
        }

        /// <summary>
        /// Moves Source to the player when Parameter is "Player", and otherwise to the object in
        /// Target. In the player case only Item and Character sources get a prefix, so an item Lamp
        /// gives "zitemLamp:MoveTo(Player)". In the other cases Target must be a ZObject, or the
        /// cast throws InvalidCastException.
        /// </summary>
        static string CreateAddRemoveInventoryStatement(ActionItem a)
        {
            // ztask45:MoveTo( ztask46 )
            // ztask45:MoveTo( Player )
            string sToken = "";

            if (a.Parameter != null)
            {
                if (a.Parameter.ToString() == "Player")
                {
                    if (a.Source is Item)
                    {
                        sToken = "zitem";
                    }
                    else if (a.Source is Character)
                    {
                        sToken = "zcharacter";
                    }

                    sToken = sToken + GetLuaName(a.Source.Name) + ":MoveTo(Player)";
                }
                else
                {
                    sToken = TranslateToLuaName(a.Source);
                    string s2 = TranslateToLuaName((ZObject)a.Target);

                    sToken = sToken + GetLuaName(a.Source.Name) + ":MoveTo(" + s2 + GetLuaName(((ZObject)a.Target).Name) + ")";
                }
            }
            else
            {
                sToken = TranslateToLuaName(a.Source);
                string s2 = TranslateToLuaName((ZObject)a.Target);
                sToken = sToken + GetLuaName(a.Source.Name) + ":MoveTo(" + s2 + GetLuaName(((ZObject)a.Target).Name) + ")";
            }

            return sToken;
        }

        /// <summary>
        /// Enables or disables one of Source's commands: hidecommand gives false, every other event
        /// true, lower-cased for Lua. Target is read as the command's Guid and matched against the
        /// Item's or Character's commands. A Target that is not a Guid string makes new Guid throw,
        /// and its text is then used as the command name. A Lamp item with command "Turn On" gives
        /// zitemLamp.Commands["TurnOn"].Enabled = false.
        /// </summary>
        static string CreateHideShowCommand(ActionItem a)
        {
            string sToken = "";
            bool enabled = false;

            if (a.EventName.ToLower() == "hidecommand")
            {
                enabled = false;
            }
            else
            {
                enabled = true;
            }

            string commandName = "";

            string t = TranslateToLuaName(a.Source);

            PlayerCommand pc = new PlayerCommand();

            Guid id = Guid.Empty;

            try
            {
                id = new Guid(a.Target.ToString());

                if (a.Source is Item)
                {
                    foreach (ZCommand c in ((Item)a.Source).ZCommands)
                    {
                        if (c.Id == id)
                        {
                            commandName = GetLuaName(c.Text);
                            break;
                        }
                    }
                }
                else if (a.Source is Character)
                {
                    foreach (ZCommand c in ((Character)a.Source).ZCommands)
                    {
                        if (c.Id == id)
                        {
                            commandName = GetLuaName(c.Text);
                            break;
                        }
                    }
                }
            }
            catch
            {
                commandName = a.Target.ToString();

            }
            sToken = t + GetLuaName(a.Source.Name) + ".Commands[\"" + commandName + "\"].Enabled = " + enabled.ToString().ToLower();

            return sToken;

        }

        /// <summary>
        /// Visible becomes true only when Parameter reads "true" in any case; any other value gives
        /// false.
        /// </summary>
        static string SetVisible(ActionItem a)
        {
            string ret = "";
            bool b = false;
            if (a.Parameter.ToString().ToLower() == "true")
            {
                b = true;
            }

            ret = TranslateToLuaName(a.Source) + GetLuaName(a.Source.Name) + ".Visible = " + b.ToString().ToLower();

            return ret;
        }

        /// <summary>
        /// With no Target, a variable Source is assigned directly, quoting the value for string
        /// variables; a non-variable Source then yields an empty statement. With a Target, the
        /// Target names a property of Source, and the property's .NET type, found by reflection,
        /// decides quoting. A String property gets its value quoted and lower-cased, so property P
        /// on item Lamp set to "Red Door" gives zitemLamp.P = "red door".
        /// </summary>
        static string CreateSetPropertyStatement(ActionItem a)
        {
            string sToken = "";

            string paramValue = a.Parameter.ToString();
            string sourceName = TranslateToLuaName(a.Source) + GetLuaName(a.Source.Name);

            string targetName = "";

            if (a.Target != null)
            {
                targetName = a.Target.ToString();
            }


            if (targetName.Length == 0)
            {

                if (a.Source is ZVariable)
                {
                    if (((ZVariable)a.Source).Type == ZonesFramework.Enums.VariableTypes.String)
                    {
                        sToken = sourceName + " =\"" + paramValue + "\"";
                    }
                    else
                    {
                        sToken = sourceName + " = " + paramValue;
                    }
                }

            }
            else if (a.Source != null)
            {
                string propType = GetPropertyType(a.Source, targetName);

                if (propType != "String")
                {
                    
                    sToken = sourceName + "." + targetName + " = " + paramValue;
                }
                else
                {
                    sToken = sourceName + "." + targetName + " = \"" + paramValue.ToLower() + "\"";
                }

            }
            else
            {
                sToken = sourceName + "." + targetName + " = \"" + paramValue + "\"";
            }

            return sToken;
        }

        /// <summary>
        /// Type.GetProperty returns null for a name that Source's class doesn't have, and reading
        /// PropertyType then throws NullReferenceException.
        /// </summary>
        static string GetPropertyType(ZObject source, string propName)
        {
            Type type = source.GetType();
            PropertyInfo pi = type.GetProperty(propName);

            return pi.PropertyType.Name;
        }

        /// <summary>
        /// Parameter is lower-cased, turning True into Lua's true.
        /// </summary>
        static string CreateSetFlag(ActionItem a)
        {

            string ret = TranslateToLuaName(a.Source) + GetLuaName(a.Source.Name) + " = " + a.Parameter.ToString().ToLower();

            return ret;

        }

        /// <summary>
        /// Emits a comment line naming the intro or credits, then a message box on the next line
        /// with the cartridge's intro or credit text and optional media. The second line carries
        /// its own two-space indent, because the tree indent from GetActionScript only reaches the
        /// first line. Any event other than playintro is treated as playcredits.
        /// </summary>
        static string CreateIntroCredits(ActionItem a, Cartridge cartridge)
        {

            string ret = "";
            string strText = "";
            string strMedia = "";
            bool isSet = false;

            if (a.EventName.ToLower() == "playintro")
            {
                strText = GetLuaEncodedString(cartridge.IntroData.objContent);

                if (cartridge.IntroData.objMediaId != Guid.Empty)
                {
                    // A non-empty media id is looked up in the cartridge's Media collection and
                    // cast to ZMedia.
                    ZMedia m = (ZMedia)cartridge.Media[cartridge.IntroData.objMediaId];
                    strMedia = GetLuaName(m.Name);
                }

                ret = "-- PlayIntro --\r\n";
                isSet = true;
            }
            else
            {
                strText = GetLuaEncodedString(cartridge.CreditData.objContent);

                if (cartridge.CreditData.objMediaId != Guid.Empty)
                {
                    ZMedia m = (ZMedia)cartridge.Media[cartridge.CreditData.objMediaId];
                    strMedia = GetLuaName(m.Name);
                }

                ret = "-- PlayCredits --\r\n";
                isSet = true;
            }

            if (isSet)
            {
                ret = ret + "  Wherigo.MessageBox{Text=[[" + strText + "]]";

                if (strMedia.Length > 0)
                {
                    ret = ret + ", Media=zmedia" + strMedia;
                }

                ret = ret + "}";

            }

            return ret;

        }

        /// <summary>
        /// Recognises four Parameter values, ignoring case. complete and imcomplete set Complete to
        /// true or false, and active and inactive set Active the same way.
        /// </summary>
        static string CreateStatusState(ActionItem a)
        {
            string ret = "";
            bool state = false;

            string sType = "";

            if (a.Parameter.ToString().ToLower() == "complete")
            {
                state = true;
                sType = "Complete";
            }
            else if (a.Parameter.ToString().ToLower() == "imcomplete")
            {
                state = false;
                sType = "Complete";
            }
            else if (a.Parameter.ToString().ToLower() == "active")
            {
                state = true;
                sType = "Active";
            }
            else if (a.Parameter.ToString().ToLower() == "inactive")
            {
                state = false;
                sType = "Active";
            }

            ret = TranslateToLuaName(a.Source) + GetLuaName(a.Source.Name) + "." + sType + " = " + state.ToString().ToLower();

            return ret;

        }

        /// <summary>
        /// Parameter is written unquoted, so it must already be a valid Lua value for ZoneState.
        /// </summary>
        static string CreateZoneState(ActionItem a)
        {

            string ret = TranslateToLuaName(a.Source) + GetLuaName(a.Source.Name) + ".ZoneState = " + a.Parameter.ToString();

            return ret;

        }

        /// <summary>
        /// Removes "timer" from the event name and capitalises what is left to get the method name.
        /// starttimer becomes Start, stoptimer becomes Stop and tick becomes Tick, so a timer named
        /// Egg gives ztimerEgg:Start().
        /// </summary>
        static string CreateTimerAction(ActionItem a)
        {
            // Timer is based other way.  
            // Wherigo.Dialog{MediaId = 5281e697-3959-4f5c-aee1-a13b31a18e81, Text = "Real Time Expired", TextContent = "Text", Buttons = {"Ok" }}

            string ret = "";

            ret = a.EventName.ToLower().Replace("timer", "");

            ret = ret.Substring(0, 1).ToUpper() + ret.Substring(1);

            ret = TranslateToLuaName(a.Source) + GetLuaName(a.Source.Name) + ":" + ret + "()";
            return ret;

        }

        /// <summary>
        /// Writes x = x + n or x = x - n, with Parameter as n, unquoted. Decrementing a variable by
        /// 2 gives "&lt;name&gt; = &lt;name&gt; - 2", where name is the variable's Lua name.
        /// </summary>
        static string CreateIncrementDecrement(ActionItem a)
        {
            string ret = "";

            string test = "";
            if (a.EventName.ToLower() == "increment")
            {
                test = "+";
            }
            else
            {
                test = "-";
            }

            string source = TranslateToLuaName(a.Source) + GetLuaName(a.Source.Name);

            ret = source + " = " + source + " " + test + " " + a.Parameter.ToString();
            return ret;

        }

        /// <summary>
        /// Message box, status, intro and credit texts pass through LuaOutput.GetLuaString here
        /// before being placed in the Lua literals.
        /// </summary>
        static string GetLuaEncodedString(string s)
        {

            string ret = ZonesAuthor.LuaOutput.GetLuaString(s);

            return ret;
        }

        #endregion

        /// <summary>
        /// Inserts a bare else directly after the selected if among its siblings. The node gets key
        /// and text "else" but no Tag, so ParseNode later uses its Name as a string Tag and writes
        /// "else". The context menu shows this item only for an if not already followed by an else.
        /// </summary>
        private void elseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Else tree node can only exist on the same parent as an if 
            if (selectedNode == null)
            {
                return;
            }

            selectedNode.Parent.Nodes.Insert(selectedNode.Index + 1, "else", "else");
            tvStatements.Refresh();

        }





        /// <summary>
        /// Renders a template sentence with its link values filled in, as plain text for a tree
        /// node. TemplateUtils.GetTemplateWithData first fills selectedTemplateData, passed by ref,
        /// for the action or evaluate. The Sentence is then split on braces, so "Move {object} to
        /// {place}" gives Move , object, to , place. Pieces equal to one of the Links become links
        /// in a RichTextBoxEx that is never added to the form; other pieces are appended.
        /// </summary>
        private string LoadTemplateWithData(string tag, object obj, TemplateData selectedTemplateData)
        {
            string r = string.Empty;

            // We need to point to the guilinkdata

            if (obj is ActionItem)
            {
                TemplateUtils.GetTemplateWithData(tag, (ActionItem)obj, ref selectedTemplateData);
            }
            else
            {
                TemplateUtils.GetTemplateWithData(tag, (Evaluate)obj, ref selectedTemplateData);
            }

            #region guts - need to add symbol

            ZonesAuthor.usercontrols.RichTextBoxLinks.RichTextBoxEx b = new ZonesAuthor.usercontrols.RichTextBoxLinks.RichTextBoxEx();

            int lastindex = 0;
            bool foundLink = false;
            int linkIndex = 0;
            string[] arSentence = selectedTemplateData.Sentence.Split(new string[] { "{", "}" }, StringSplitOptions.RemoveEmptyEntries);

            foreach (string s1 in arSentence)
            {
                foundLink = false;

                foreach (string s2 in selectedTemplateData.Links)
                {
                    if (s1.ToLower().Trim() == s2.ToLower().Trim())
                    {
                        #region Link
                        // linkIndex counts matched placeholders, so the n-th placeholder reads
                        // LinkData[n]. ZObject values are shown with their class name in brackets.
                        // A null value, or an empty LinkData, shows the placeholder name itself.
                        if (selectedTemplateData.LinkData.Count > 0)
                        {
                            if (selectedTemplateData.LinkData[linkIndex] != null)
                            {
                                if (selectedTemplateData.LinkData[linkIndex] is ZObject)
                                {
                                    b.InsertLink("[" + selectedTemplateData.LinkData[linkIndex].GetType().Name + "]" + selectedTemplateData.LinkData[linkIndex].ToString() + "", (linkIndex).ToString() + "," + s2.Trim().ToLower() + "#", lastindex);
                                }
                                else
                                {
                                    b.InsertLink(selectedTemplateData.LinkData[linkIndex].ToString() + "", (linkIndex).ToString() + "," + s2.Trim().ToLower() + "#", lastindex);
                                }
                            }
                            else
                            {
                                b.InsertLink(" " + s2.Trim().ToLower() + " ", linkIndex.ToString() + "," + s2.Trim().ToLower() + "#", lastindex);
                            }

                        }
                        else
                        {
                            b.InsertLink(" " + s2.Trim().ToLower() + " ", linkIndex.ToString() + "," + s2.Trim().ToLower() + "#", lastindex);
                        }

                        foundLink = true;
                        linkIndex++;
                        break;

                        #endregion
                    }
                }

                // last
                if (!foundLink)
                {
                    b.AppendText(s1);
                    // lastindex is the text length after the last plain piece, which is where the
                    // next link is inserted.
                    lastindex = b.Text.Length;
                }
            }

            b.Tag = selectedTemplateData;

            #endregion

            // Each link's second argument to InsertLink ends in "#". The box text is split on "#",
            // and the pieces at even positions are joined into the result. Both tag values take
            // the same path.
            if (tag == "action")
            {
                string[] items = b.Text.Split(new string[] { "#" }, StringSplitOptions.RemoveEmptyEntries);
                string val = string.Empty;

                for (int x = 0; x < items.Length; x++)
                {
                    if (x % 2 == 0)
                    {
                        val = val + items[x];
                    }
                }
                r = val;

            }
            else
            {
                string[] items = b.Text.Split(new string[] { "#" }, StringSplitOptions.RemoveEmptyEntries);

                string val = string.Empty;
                for (int x = 0; x < items.Length; x++)
                {
                    if (x % 2 == 0)
                    {
                        val = val + items[x];
                    }
                }

                r = val;

            }

            return r;
        }

        /// <summary>
        /// Writes the Lua function for the selected node's event into its Condition and closes the
        /// dialog. PreParseTree first cleans the tree under that root. The header depends on the
        /// object: a message box callback takes action, an input handler takes input and stores it
        /// in the input's variable, and a CommandWith handler takes target. ParseNode then writes
        /// the body, and "end" closes it.
        /// </summary>
        private void btOk_Click(object sender, EventArgs e)
        {
            // With no node of the tree selected there is no tree to write, so the stored script
            // stays.
            if (selectedNode.TreeView == null)
            {
                DialogResult = DialogResult.OK;
                return;
            }
            // The root index is read before PreParseTree. That call only removes nodes below the
            // root, so the index stays valid.
            int x = GetRoot(selectedNode).Index;

            TreeNode root = GetRoot(selectedNode);
            PreParseTree(root);

            Condition c = selectedObject.Conditions[conditionIdTree[x]];

            // Append to selected condition
            if (c != null)
            {
                sb = new StringBuilder();
                // The handler name gets "On" in front unless the condition name already starts
                // with on, in any case: Click gives OnClick, while OnEnter stays. For an Item
                // named Lamp this yields "function zitemLamp:OnClick()".
                string onOff = "";

                if (!c.Name.ToLower().StartsWith("on"))
                {
                    onOff = "On";
                }

                if (selectedObject is ZMessageBox)
                {
                    sb.Append("function " + TranslateToLuaName(c.Target.GetType().Name) + GetLuaName(selectedObject.Name) + "(action)\r\n");
                }
                else if (selectedObject is ZInput)
                {
                    sb.Append("function " + TranslateToLuaName(c.Target.GetType().Name) + GetLuaName(selectedObject.Name) + ":" + onOff + c.Name + "(input)\r\n");

                    // The input's variable receives the entered text, and a Number variable
                    // converts it with tonumber first. The cast to ZVariable throws
                    // InvalidCastException if the id names another kind of object.
                    ZObject zx = CartridgeData.Instance.Cartridge.LookupZObject(((ZInput)selectedObject).InputVariableId);

                    if (((ZVariable)zx).Type == ZonesFramework.Enums.VariableTypes.Number)
                    {
                        sb.Append("    " + GetLuaName(zx.Name) + " = tonumber(input)\r\n");
                    }
                    else
                    {
                        sb.Append("    " + GetLuaName(zx.Name) + " = input\r\n");
                    }
                }
                else
                {
                    if (selectedTemplate.InternalKey != null)
                    {
                        if (selectedTemplate.InternalKey.ToLower() == "commandwith")
                        {
                            sb.Append("function " + TranslateToLuaName(c.Target.GetType().Name) + GetLuaName(selectedObject.Name) + ":" + onOff + c.Name + "(target)\r\n");
                        }
                        else
                        {
                            sb.Append("function " + TranslateToLuaName(c.Target.GetType().Name) + GetLuaName(selectedObject.Name) + ":" + onOff + c.Name + "()\r\n");
                        }
                    }
                    else
                    {
                        sb.Append("function " + TranslateToLuaName(c.Target.GetType().Name) + GetLuaName(selectedObject.Name) + ":" + onOff + c.Name + "()\r\n");
                    }
                }

                ParseNode(root);

                sb.Append("end");

                // The script is saved on the Condition, and for a message box also on the box
                // itself.
                c.LuaScript = sb.ToString();

                if (selectedObject is ZMessageBox)
                {
                    ((ZMessageBox)selectedObject).LuaScript = c.LuaScript;
                }
            }





            // Setting DialogResult on a modal form closes it with that result.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Deletes else nodes that have no actions and are followed directly by an end, so they
        /// don't appear in the script. Nodes are collected first and removed after the walk, so no
        /// collection changes while it is being enumerated.
        /// </summary>
        void PreParseTree(TreeNode root)
        {
            // remove any blank node situations
            List<TreeNode> removeNodes = new List<TreeNode>();
            CheckNode(root, removeNodes);
            foreach (TreeNode node in removeNodes)
            {
                tvStatements.Nodes.Remove(node);
            }
        }

        void CheckNode(TreeNode tn, List<TreeNode> removeNodes)
        {
            IEnumerator ict = tn.Nodes.GetEnumerator();

            while (ict.MoveNext())
            {
                TreeNode t = (TreeNode)ict.Current;

                // Checks in order that the node is an else, that its next sibling is an end, and
                // that it has no children.
                if (t.Name.ToLower() == "else" && t.NextNode.Name.ToLower() == "end" && t.Nodes.Count == 0)
                {
                    removeNodes.Add(t);
                }

                // Parse Child nodes
                if (t.GetNodeCount(true) > 0)
                {
                    CheckNode(t, removeNodes);
                }
            }

        }

        #region Designer

        /// <summary>
        /// Owns components created with it, here the context menu, and is disposed with the form.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The statement tree: top-level nodes are events, and their children are the if, else, end
        /// and action nodes. Its bold font shows on any node not given a NodeFont of its own.
        /// </summary>
        private TreeView tvStatements;
        private Label lblHeading;
        private Button btnEvents;
        private Button btnConditions;
        private Button btnActions;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem editToolStripMenuItem;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private Label label1;
        private Button btnLuaScript;
        private ToolStripMenuItem elseToolStripMenuItem;
        private PictureBox pbObject;
        /// <summary>
        /// Script box filled by LoadScriptForCondition. It is hidden by the designer settings, so
        /// the loaded text is not shown to the user.
        /// </summary>
        private ZonesAuthor.usercontrols.SyntaxRichTextBox m_syntaxRichTextBox;
        /// <summary>
        /// Runs btOk_Click, which writes the script and sets DialogResult to OK.
        /// </summary>
        private Button btOk;
        /// <summary>
        /// Cancel button whose DialogResult closes the modal form without writing any script.
        /// Changes that the handlers already made to selectedObject's Conditions are kept.
        /// </summary>
        private Button button2;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls and wires their events, which is why the constructors
        /// call it first. The Events button, Lua script button, its label and the script box are
        /// created hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tvStatements = new System.Windows.Forms.TreeView();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.elseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lblHeading = new System.Windows.Forms.Label();
            this.btnEvents = new System.Windows.Forms.Button();
            this.btnConditions = new System.Windows.Forms.Button();
            this.btnActions = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.btnLuaScript = new System.Windows.Forms.Button();
            this.pbObject = new System.Windows.Forms.PictureBox();
            this.m_syntaxRichTextBox = new ZonesAuthor.usercontrols.SyntaxRichTextBox();
            this.btOk = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbObject)).BeginInit();
            this.SuspendLayout();
            // 
            // tvStatements
            // 
            this.tvStatements.ContextMenuStrip = this.contextMenuStrip1;
            this.tvStatements.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tvStatements.FullRowSelect = true;
            this.tvStatements.HideSelection = false;
            this.tvStatements.Location = new System.Drawing.Point(101, 117);
            this.tvStatements.Name = "tvStatements";
            this.tvStatements.ShowPlusMinus = false;
            this.tvStatements.Size = new System.Drawing.Size(439, 397);
            this.tvStatements.TabIndex = 0;
            this.tvStatements.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvStatements_AfterSelect);
            this.tvStatements.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tvStatements_KeyUp);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editToolStripMenuItem,
            this.deleteToolStripMenuItem,
            this.elseToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(129, 70);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(128, 22);
            this.editToolStripMenuItem.Text = "Edit...";
            this.editToolStripMenuItem.Click += new System.EventHandler(this.editToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(128, 22);
            this.deleteToolStripMenuItem.Text = "Delete...";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // elseToolStripMenuItem
            // 
            this.elseToolStripMenuItem.Name = "elseToolStripMenuItem";
            this.elseToolStripMenuItem.Size = new System.Drawing.Size(128, 22);
            this.elseToolStripMenuItem.Text = "else";
            this.elseToolStripMenuItem.Visible = false;
            this.elseToolStripMenuItem.Click += new System.EventHandler(this.elseToolStripMenuItem_Click);
            // 
            // lblHeading
            // 
            this.lblHeading.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeading.Location = new System.Drawing.Point(12, 9);
            this.lblHeading.Name = "lblHeading";
            this.lblHeading.Size = new System.Drawing.Size(519, 39);
            this.lblHeading.TabIndex = 1;
            this.lblHeading.Text = "Build Script for Object:";
            // 
            // btnEvents
            // 
            this.btnEvents.Location = new System.Drawing.Point(12, 295);
            this.btnEvents.Name = "btnEvents";
            this.btnEvents.Size = new System.Drawing.Size(80, 23);
            this.btnEvents.TabIndex = 2;
            this.btnEvents.Text = "Events...";
            this.btnEvents.UseVisualStyleBackColor = true;
            this.btnEvents.Visible = false;
            this.btnEvents.Click += new System.EventHandler(this.btnEvents_Click);
            // 
            // btnConditions
            // 
            this.btnConditions.Location = new System.Drawing.Point(15, 135);
            this.btnConditions.Name = "btnConditions";
            this.btnConditions.Size = new System.Drawing.Size(80, 23);
            this.btnConditions.TabIndex = 3;
            this.btnConditions.Text = "Conditions...";
            this.btnConditions.UseVisualStyleBackColor = true;
            this.btnConditions.Click += new System.EventHandler(this.btnConditions_Click);
            // 
            // btnActions
            // 
            this.btnActions.Location = new System.Drawing.Point(15, 170);
            this.btnActions.Name = "btnActions";
            this.btnActions.Size = new System.Drawing.Size(80, 23);
            this.btnActions.TabIndex = 4;
            this.btnActions.Text = "Actions...";
            this.btnActions.UseVisualStyleBackColor = true;
            this.btnActions.Click += new System.EventHandler(this.btnActions_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(599, 74);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(58, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "Lua Script:";
            this.label1.Visible = false;
            // 
            // btnLuaScript
            // 
            this.btnLuaScript.Enabled = false;
            this.btnLuaScript.Location = new System.Drawing.Point(546, 133);
            this.btnLuaScript.Name = "btnLuaScript";
            this.btnLuaScript.Size = new System.Drawing.Size(33, 23);
            this.btnLuaScript.TabIndex = 7;
            this.btnLuaScript.Text = "==>";
            this.btnLuaScript.UseVisualStyleBackColor = true;
            this.btnLuaScript.Visible = false;
            this.btnLuaScript.Click += new System.EventHandler(this.btnLuaScript_Click);
            // 
            // pbObject
            // 
            this.pbObject.Location = new System.Drawing.Point(15, 51);
            this.pbObject.Name = "pbObject";
            this.pbObject.Size = new System.Drawing.Size(60, 60);
            this.pbObject.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbObject.TabIndex = 8;
            this.pbObject.TabStop = false;
            // 
            // m_syntaxRichTextBox
            // 
            this.m_syntaxRichTextBox.AcceptsTab = true;
            this.m_syntaxRichTextBox.Location = new System.Drawing.Point(602, 93);
            this.m_syntaxRichTextBox.Name = "m_syntaxRichTextBox";
            this.m_syntaxRichTextBox.Size = new System.Drawing.Size(383, 277);
            this.m_syntaxRichTextBox.TabIndex = 9;
            this.m_syntaxRichTextBox.Text = "";
            this.m_syntaxRichTextBox.Visible = false;
            // 
            // btOk
            // 
            this.btOk.Location = new System.Drawing.Point(173, 536);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(75, 23);
            this.btOk.TabIndex = 10;
            this.btOk.Text = "Ok";
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new System.EventHandler(this.btOk_Click);
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(254, 536);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 11;
            this.button2.Text = "Cancel";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // frmLuaEventBuilder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(547, 576);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.m_syntaxRichTextBox);
            this.Controls.Add(this.btOk);
            this.Controls.Add(this.pbObject);
            this.Controls.Add(this.btnLuaScript);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnActions);
            this.Controls.Add(this.btnConditions);
            this.Controls.Add(this.btnEvents);
            this.Controls.Add(this.lblHeading);
            this.Controls.Add(this.tvStatements);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLuaEventBuilder";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Build Events for Objects";
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbObject)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
