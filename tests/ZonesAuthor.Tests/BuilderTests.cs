/*
 * Opens the ZonesAuthor main window on a sample cartridge written to a temp folder, then drives
 * each builder from the Events menu. The builders open modal dialogs that block the test, so each
 * dialog gets a handler queued with Next before the click that opens it. A WinForms timer polls
 * for the new visible form and runs the handler on it, and handlers may queue further Next calls
 * for dialogs they open in turn. A failure inside a handler is kept, the dialogs are closed so the
 * blocked call can return, and Dispose rethrows the failure. The tests check the cartridge model
 * (Condition, Evaluate, ActionItem, ZMessageBox) and the builders' list views, and two call
 * private static translators by reflection.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using ZonesAuthor;
using ZonesAuthor.templatebuilder;
using ZonesFramework;

/// <summary>The trigger, Lua event, message box, dialog and scenario builders, copy events and the function list,
/// each opened from the main window's Events menu and driven through its dialogs.</summary>
public class BuilderTests : IDisposable
{
    readonly frmMain main;
    /// <summary>
    /// Each test gets a fresh temp folder holding the sample cartridge and its picture, and Dispose
    /// deletes it.
    /// </summary>
    readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
    /// <summary>
    /// The recent-files list as it stood before the constructor opens the sample; Dispose gives it
    /// back.
    /// </summary>
    readonly MRUFile[] recentFiles;
    readonly Cartridge cart;
    readonly string workingDirectory = Environment.CurrentDirectory;
    /// <summary>
    /// The first exception thrown inside a dialog handler. It is kept here because the handler runs
    /// from a timer inside a dialog's message loop, not on the test's own call path.
    /// </summary>
    Exception failure;

    public BuilderTests()
    {
        // The defaults and templates are loaded before the main form is made and the sample is
        // opened.
        ZIReg.WriteDefaults();
        ZonesAuthor.template20.wigTemplates.LoadData();
        recentFiles = ZIReg.GetMRUFiles();
        main = new frmMain();
        main.Show();
        string file = Path.Combine(dir, "walk.lua");
        // The sample cartridge is written as walk.lua, with a 240 by 100 JPEG beside it, and then
        // opened. cart is the model that the builders edit and the tests inspect.
        new LuaOutput(RoundTripTests.Sample(file)).WriteData();
        new System.Drawing.Bitmap(240, 100).Save(Path.Combine(dir, "square.jpg"), System.Drawing.Imaging.ImageFormat.Jpeg);
        main.OpenCartridge(file);
        cart = CartridgeData.Instance.Cartridge;
        // Lets messages queued while opening the cartridge run before a test starts.
        Application.DoEvents();
    }

    public void Dispose()
    {
        // Dialogs close before main, then the working directory, folder and recent files are
        // restored. A kept handler failure is thrown only after all of this cleanup.
        foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != main).ToList()) f.Close();
        main.Close();
        Environment.CurrentDirectory = workingDirectory;
        Directory.Delete(dir, true);
        RuleTests.RestoreRecentFiles(recentFiles);
        if (failure != null) throw failure;
    }

    internal static T F<T>(object o, string name)
    {
        // Walks up from the runtime type so that private fields of base forms are found. A name
        // found in no class throws MissingFieldException naming the type.
        for (Type t = o.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo fi = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
            if (fi != null) return (T)fi.GetValue(o);
        }
        throw new MissingFieldException(o.GetType().Name, name);
    }

    internal static void Click(object form, string button) { F<Button>(form, button).PerformClick(); }

    /// <summary>
    /// Selects the first item whose text matches exactly; First throws if there is none.
    /// </summary>
    internal static void Select(ListView lv, string text) { lv.Items.Cast<ListViewItem>().First(i => i.Text == text).Selected = true; }

    /// <summary>Clicks a link of a sentence box the way RichTextBoxEx reports it: shown text, '#', the link.</summary>
    internal static void Link(object form, string box, string link)
    {
        // OnLinkClicked is invoked directly with x#link#: the x is the shown text and the link
        // follows the first '#'. The links used below are a blank index and its kinds, such as
        // 0,messagebox or 1,item.
        typeof(RichTextBox).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(F<RichTextBox>(form, box), new object[] { new LinkClickedEventArgs("x#" + link + "#") });
    }

    /// <summary>Runs act on the next form the builder opens (a modal dialog), once it shows.</summary>
    void Next(Action<Form> act)
    {
        // The forms open now are remembered, so only a form that appears later counts as the
        // dialog.
        var before = Application.OpenForms.Cast<Form>().ToList();
        var timer = new Timer { Interval = 100 };
        timer.Tick += (s, e) =>
        {
            // Polled every 100 ms. The newest visible new form is taken, and if there is none yet
            // the next tick tries again.
            Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && !before.Contains(f));
            if (dialog == null) return;
            // The timer stops before act runs, so each Next call handles exactly one dialog.
            timer.Stop();
            try { act(dialog); }
            catch (Exception ex)
            {
                // Only the first failure is kept. Closing every form but main, newest first, ends
                // the modal loops so the blocked test code can go on to Dispose.
                failure = failure ?? ex;
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != main).Reverse().ToList()) f.Close();
            }
        };
        timer.Start();
    }

    ToolStripMenuItem Menu(string text)
    {
        // Searches the items one level below each top menu, with '&' mnemonics removed, by prefix.
        return main.MainMenuStrip.Items.OfType<ToolStripMenuItem>().SelectMany(m => m.DropDownItems.OfType<ToolStripMenuItem>())
            .First(i => i.Text.Replace("&", "").StartsWith(text));
    }

    /// <summary>In the object picker a link opens: the object of that type and name (or "Player").</summary>
    void PickObject(string type, string name)
    {
        // Queued before the link click that opens the picker. A null name leaves the list
        // untouched, as for Player, where only the type is chosen.
        Next(d =>
        {
            F<ComboBox>(d, "cboObjects").SelectedItem = type;
            if (name != null) Select(F<ListView>(d, "lvObjects"), name);
            Click(d, "btnOk");
        });
    }

    /// <summary>In a sentence dialog: chooses the sentence, lets fill its links, then Ok.</summary>
    void Sentence(string template, Action<Form> fillLinks)
    {
        // button1 is the sentence dialog's Ok. fillLinks queues the blanks' own dialogs and clicks
        // their links before that Ok.
        Next(d =>
        {
            Select(F<ListView>(d, "lstSentenceGroups"), template);
            fillLinks(d);
            Click(d, "button1");
        });
    }

    /// <summary>Opens the trigger builder on the item Key with a new "examined" trigger, and adds to it the action
    /// "Show a message box", whose message box builder fillMessage fills.</summary>
    frmTriggerBuilder MessageBoxAction(Action<Form> fillMessage)
    {
        // The order is: choose Item objects, queue the event dialog, and open it with New Trigger;
        // then queue the sentence dialog and open it with New Action. Inside the sentence dialog,
        // the message box builder's handler is queued before the link click that opens it.
        Menu("Trigger Builder").PerformClick();
        var builder = Application.OpenForms.OfType<frmTriggerBuilder>().Single();
        F<ComboBox>(builder, "cboObjects").SelectedItem = "Item";
        Next(d => { Select(F<ListView>(d, "lstEvents"), "When an item is examined"); Click(d, "button1"); });
        Click(builder, "btnNewTrigger");
        Sentence("Show a message box", d => { Next(m => { fillMessage(m); Click(m, "btnOk"); }); Link(d, "rtSentence", "0,messagebox"); });
        Click(builder, "btnNewAction");
        return builder;
    }

    [Fact]
    public void TriggerBuilderMakesAnItemTriggerWithConditionsAndActionsAndPastesItToAnotherItem()
    {
        var lamp = new Item("Lamp", "Gives light");
        // Lamp is added and the object table reloaded so that Lamp can later be chosen as the
        // paste target.
        cart.Items.Add(lamp);
        cart.LoadObjectTable(cart);
        Menu("Trigger Builder").PerformClick();
        var builder = Application.OpenForms.OfType<frmTriggerBuilder>().Single();
        F<ComboBox>(builder, "cboObjects").SelectedItem = "Item";
        Item key = cart.Items.Cast<Item>().First(i => i.Name == "Key");

        Next(d => { Select(F<ListView>(d, "lstEvents"), "When an item is examined"); Click(d, "button1"); });
        Click(builder, "btnNewTrigger");
        // Each blank's picker is queued just before its link is clicked: blank 0 takes Player and
        // blank 1 the item Key.
        Sentence("If an object has an item", d => { PickObject("Player", null); Link(d, "rtSentence", "0,player, item, character");
            PickObject("Item", "Key"); Link(d, "rtSentence", "1,item"); });
        Click(builder, "btnNewCondition");
        Sentence("If a variable compares with a value", d => { PickObject("Variable", "Score"); Link(d, "rtSentence", "0,variable");
            // In the property dialog, the Data property, GreaterThan and 5 are chosen. The value
            // goes in through the property bag's descriptor, and the condition's Parameter becomes
            // Data.5.
            Next(p => { Select(F<ListView>(p, "lvProperties"), "Data"); F<ComboBox>(p, "cboOp").SelectedItem = Enums.Operators.GreaterThan;
                TypeDescriptor.GetProperties(F<object>(p, "bag"))["Data"].SetValue(null, "5"); Click(p, "button1"); });
            Link(d, "rtSentence", "1,propertyoperandvalue"); });
        Click(builder, "btnNewCondition");
        // The dialog first switches to Show a screen and fills its blank, then goes back to Show a
        // status text. Only the last sentence is kept, so the true branch ends with one action
        // whose Parameter is Welcome.
        Sentence("Show a status text", d => {
            Select(F<ListView>(d, "lstSentenceGroups"), "Show a screen");
            Next(c => c.AcceptButton.PerformClick());
            Link(d, "rtSentence", "0,screen");
            Select(F<ListView>(d, "lstSentenceGroups"), "Show a status text");
            Next(t => { F<TextBox>(t, "txtMessage").Text = "Welcome"; t.AcceptButton.PerformClick(); });
            Link(d, "rtSentence", "0,text"); });
        Click(builder, "btnNewAction");
        // Tab 1 holds the else actions, so the next action lands in ActionListFalse.
        F<TabControl>(builder, "tabControl1").SelectedIndex = 1;
        Sentence("Make an object invisible", d => { PickObject("Character", "Guide"); Link(d, "rtSentence", "0,zone, item, character, task"); });
        Click(builder, "btnNewAction");
        // Modify is run on the first else action and on the first condition, each accepted
        // unchanged. The asserts below show that nothing was duplicated or lost.
        F<ListView>(builder, "lstActionsFalse").Items[0].Selected = true; Next(d => Click(d, "button1")); Click(builder, "btnModifyAction");
        F<ListView>(builder, "lstConditions").Items[0].Selected = true; Next(d => Click(d, "button1")); Click(builder, "btnModifyCondition");

        Condition trigger = key.Conditions.Cast<Condition>().Single();
        Assert.Equal("OnExamine", trigger.Name);
        Assert.Equal(new[] { "If Player has [Item]Key", "If [ZVariable]Score Data,GreaterThan,5" },
            F<ListView>(builder, "lstConditions").Items.Cast<ListViewItem>().Select(i => i.Text));
        // For Has, the Evaluate keeps the owner's name as Source and the item's Id as Parameter.
        Assert.Equal(new object[] { "Player", key.Id }, new[] { trigger.EvaluateList[0].Source, trigger.EvaluateList[0].Parameter });
        Assert.Equal("Data.5", trigger.EvaluateList[1].Parameter);
        Assert.Equal(Enums.Operators.GreaterThan, trigger.EvaluateList[1].Op);
        Assert.Equal("Welcome", trigger.ActionList.Cast<ActionItem>().Single().Parameter);
        ActionItem hide = trigger.ActionListFalse.Cast<ActionItem>().Single();
        Assert.Equal(new object[] { "Visible", "false", "Guide" }, new object[] { hide.EventName, hide.Parameter, hide.Source.Name });
        // The custom command sentence has no blanks. It adds a third Evaluate that points at the
        // Unlock command's Id.
        Sentence("If [Custom Command] Unlock occurs", d => { });
        Click(builder, "btnNewCondition");
        Assert.Equal(key.ZCommands.Cast<ZCommand>().Single(c => c.Text == "Unlock").Id, trigger.EvaluateList[2].CustomId);
        // Deselecting and reselecting the trigger reloads its conditions, where the custom one
        // reads When rather than If.
        var triggerRow = F<ListView>(builder, "lstTriggers").Items[0];
        triggerRow.Selected = false;
        triggerRow.Selected = true;
        Assert.Equal("When [Custom Command] Unlock occurs", F<ListView>(builder, "lstConditions").Items[2].Text);

        var triggers = F<ListView>(builder, "lstTriggers");
        // Copy and paste act on the focused list, so the list view gets focus and messages run
        // before each menu click.
        triggers.Focus();
        Application.DoEvents();
        F<ToolStripMenuItem>(builder, "copyToolStripMenuItem").PerformClick();
        F<ComboBox>(builder, "cboCartridgeObjects").SelectedItem = lamp;
        triggers.Focus();
        Application.DoEvents();
        F<ToolStripMenuItem>(builder, "pasteToolStripMenuItem").PerformClick();

        Condition pasted = lamp.Conditions.Cast<Condition>().Single();
        Assert.NotSame(trigger, pasted);
        // The paste is a new Condition with the same three conditions and one action in each
        // branch.
        Assert.Equal(new[] { 3, 1, 1 }, new[] { pasted.EvaluateList.Count, pasted.ActionList.Count, pasted.ActionListFalse.Count });
        Assert.Equal("When an item is examined", triggers.Items.Cast<ListViewItem>().Single().Text);
        builder.Close();
        Application.DoEvents();
        Assert.Null(F<Form>(main, "triggerBuilder"));
    }

    [Fact]
    public void MessageBoxBuilderMakesAMessageWithAPropertyLinkAPictureAndButtons()
    {
        Item key = cart.Items[0];
        var builder = MessageBoxAction(m =>
        {
            // charPos 9 is the length of "You hold ", so the property is inserted at the end of
            // that text.
            F<RichTextBox>(m, "txtMessage").Text = "You hold ";
            m.GetType().GetField("charPos", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(m, 9);
            Next(p =>
            {
                // The property picker is bound in order: type, then object, then property.
                var picker = F<ZonesAuthor.usercontrols.uPropertyPicker>(p, "uPropertyPicker1");
                picker.BindObjectType("Item");
                picker.BindObject(key);
                picker.BindProperty((object)"Name");
                Click(p, "btnOk");
            });
            F<ToolStripMenuItem>(m, "insertPropertyToolStripMenuItem").PerformClick();
            // Media index 1 gives cart.Media[0], the Photo record. The two buttons get the labels
            // Keep and Drop.
            F<ComboBox>(m, "cboMedia").SelectedIndex = 1;
            F<CheckBox>(m, "chkButtonTwo").Checked = true;
            F<TextBox>(m, "txtButtonOne").Text = "Keep";
            F<TextBox>(m, "txtButtonTwo").Text = "Drop";
        });

        ActionItem show = key.Conditions[0].ActionList.Cast<ActionItem>().Single();
        // The property link is written as %[Item.Key] Name#Item.<id>.Name%: the shown text, then
        // the path after the '#'.
        Assert.Equal("You hold %[Item.Key] Name#Item." + key.Id + ".Name%", show.Parameter);
        Assert.Same(cart.Media[0], show.Source);
        Assert.Equal(new[] { "button1 Keep", "button2 Drop" }, show.ParmVars.Cast<ActionItem.ActionItemParmVar>().Select(v => v.type + " " + v.displayValue));
        Assert.Contains("with the picture [ZMedia]Photo", F<ListView>(builder, "lstActionsTrue").Items[0].Text);

        // Edited again, Ok refused for a button without a label, then Cancel: the action is as it was.
        var again = new ZonesAuthor.conditionbuilder.frmMessageBoxBuilder(show);
        again.Show();
        F<RichTextBox>(again, "txtMessage").Text = "Changed";
        F<TextBox>(again, "txtButtonTwo").Text = "";
        Next(box => box.Close());
        Click(again, "btnOk");
        again.Close();
        Assert.Equal("You hold %[Item.Key] Name#Item." + key.Id + ".Name%", show.Parameter);
        Assert.Equal(new[] { "button1 Keep", "button2 Drop" }, show.ParmVars.Cast<ActionItem.ActionItemParmVar>().Select(v => v.type + " " + v.displayValue));
    }

    [Fact]
    public void LuaEventBuilderMakesAMessageBoxCallbackFromAnIfElseTree()
    {
        var builder = MessageBoxAction(m =>
        {
            F<RichTextBox>(m, "txtMessage").Text = "Open the gate?";
            // Only button one is used, so the callback tests for Button1 or for a close without
            // any button.
            F<CheckBox>(m, "chkButtonOne").Checked = true;
            F<TextBox>(m, "txtButtonOne").Text = "Yes";
            Next(e =>
            {
                var tree = F<TreeView>(e, "tvStatements");
                // With the root statement selected, btnConditions opens the condition dialog
                // queued here. The two sentences, joined by or, become one if.
                tree.SelectedNode = tree.Nodes[0];
                Next(i =>
                {
                    Sentence("If the first button of the message box was pressed", d => { });
                    Click(i, "btnAdd");
                    F<ComboBox>(i, "cboJoin").SelectedItem = "or";
                    Sentence("If the message box was closed without a button", d => { });
                    Click(i, "btnAdd");
                    i.AcceptButton.PerformClick();
                });
                Click(e, "btnConditions");
                // btnActions then adds the status text action under the if. With Nodes[1], the
                // else branch, selected, it adds the Guide visible action there.
                Sentence("Show a status text", d => { Next(t => { F<TextBox>(t, "txtMessage").Text = "Opening"; t.AcceptButton.PerformClick(); });
                    Link(d, "rtSentence", "0,text"); });
                Click(e, "btnActions");
                tree.SelectedNode = tree.Nodes[0].Nodes[1];
                Sentence("Make an object visible", d => { PickObject("Character", "Guide"); Link(d, "rtSentence", "0,zone, item, character, task"); });
                Click(e, "btnActions");
                Click(e, "btOk");
            });
            // btnMsgScript opens the Lua event builder. Its btOk writes the callback into a new
            // ZMessageBox, which the action targets.
            Click(m, "btnMsgScript");
        });

        var box = (ZMessageBox)CartridgeData.Instance.ZMessageBoxList.Cast<ZMessageBox>().Single();
        ActionItem show = cart.Items.Cast<Item>().First(i => i.Name == "Key").Conditions[0].ActionList.Cast<ActionItem>().Single();
        Assert.Same(box, show.Target);
        Assert.Equal(new[] { "Yes" }, box.Buttons);
        // The header stores the function under MsgBoxCB1 in the cartridge table's MsgBoxCBFuncs,
        // and cartTownWalk is the sample cartridge's Lua name.
        Assert.Equal("cartTownWalk.MsgBoxCBFuncs.MsgBoxCB1 = ", box.LuaScriptHeader);
        Assert.Equal("function MsgBoxCB1(action)\r\n    if ((action == \"Button1\")) or ((action == nil)) then\r\n        Wherigo.ShowStatusText(\"Opening\")\r\n"
            + "    else\r\n        zcharacterGuide.Visible = true\r\n    end\r\nend", box.LuaScript);
        Assert.Equal("Show the message box Open the gate? with the picture  messagebox media  and the text Open the gate?",
            F<ListView>(builder, "lstActionsTrue").Items[0].Text);
    }

    [Fact]
    public void DialogBuilderPutsAnOrderedListOfMessageBoxesIntoAZoneEvent()
    {
        string script = null;
        // The dialog builder is modal, so its handler is queued before the menu click. Welcome is
        // added first and Look around second; moving item 1 up puts Look around first, the order
        // the script shows.
        Next(d =>
        {
            F<ComboBox>(d, "cboObjectType").SelectedItem = "Zone";
            F<ComboBox>(d, "cboCartObj").SelectedIndex = 0;
            var events = F<ComboBox>(d, "cboEvents");
            events.SelectedItem = events.Items.Cast<TemplateData>().First(t => t.Key == "OnEnter");
            Next(m => { F<RichTextBox>(m, "txtMessage").Text = "Welcome"; Click(m, "btnOk"); });
            Click(d, "btnAddDialog");
            Next(m => { F<RichTextBox>(m, "txtMessage").Text = "Look around"; F<ComboBox>(m, "cboMedia").SelectedIndex = 1; Click(m, "btnOk"); });
            Click(d, "btnAddDialog");
            F<ListView>(d, "lvDialogs").Items[1].Selected = true;
            Click(d, "btnDialogUp");
            Click(d, "btnViewScript");
            script = F<RichTextBox>(d, "syntaxRichTextBox1").Text;
            Click(d, "btnDone");
        });
        Menu("Dialog Builder").PerformClick();

        // Media index 1 gives Media=zmediaPhoto, and the message without media has no Media field.
        Assert.Equal("Wherigo.Dialog{ {Text=[[Look around]], Media=zmediaPhoto},{Text=[[Welcome]]}, }", script);
        Condition enter = cart.Zones[0].Conditions.Cast<Condition>().Single();
        Assert.Equal("OnEnter", enter.Name);
        // The script becomes the body of zoneHome:OnEnter, between the function line and end.
        Assert.Equal("function zoneHome:OnEnter()\r\n" + script + "\r\nend", enter.LuaScript);
    }

    /// <summary>In an object dialog (uObjectIdPicker): the object of that type, then Ok.</summary>
    static void PickIn(Form dialog, string type, ZObject obj)
    {
        var picker = F<UserControl>(dialog, "uObjectIdPicker1");
        // The type is chosen before the object.
        F<ComboBox>(picker, "cboObject").SelectedItem = type;
        F<ComboBox>(picker, "cboZObjects").SelectedItem = obj;
        Click(dialog, "btnOk");
    }

    void PickInDialog(string type, ZObject obj) { Next(d => PickIn(d, type, obj)); }

    /// <summary>In the scenario picker: the scenario of that statement, then each blank filled in turn.</summary>
    void Scenario(string statement, params Action[] fillBlanks)
    {
        Next(p =>
        {
            var tree = F<TreeView>(p, "tvList");
            // The statement is searched for two levels below the first root node.
            tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().SelectMany(t => t.Nodes.Cast<TreeNode>()).First(n => n.Text == statement);
            // For each blank its handler is queued first, then the i-th link label is clicked, so
            // the blanks are filled from left to right.
            for (int i = 0; i < fillBlanks.Length; i++)
            {
                fillBlanks[i]();
                LinkLabel blank = F<Panel>(p, "pnlSentence").Controls.OfType<LinkLabel>().ElementAt(i);
                typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(blank, new object[] { new LinkLabelLinkClickedEventArgs(blank.Links[0]) });
            }
            var words = F<Panel>(p, "pnlSentence").Controls.Cast<Label>().ToList();
            // No two words of the sentence overlap: each label starts at or after the previous
            // label's left edge plus its preferred width.
            Assert.True(words.Zip(words.Skip(1), (a, b) => b.Left >= a.Left + a.PreferredWidth).All(apart => apart));
            Click(p, "btnOk");
        });
    }

    [Fact]
    public void ScenarioBuilderAddsTheWhenRulesOfAZoneAsItsEvents()
    {
        Zone home = cart.Zones[0];
        // The outer handler answers the first dialog, a zone picker, with Home. Before that it
        // queues the handler for the scenario builder that its Ok opens.
        Next(d => { Next(b =>
        {
            Scenario("When the player enters a zone", () => PickInDialog("Zone", home));
            // btnWhen adds the scenario to the when list, and btnDo adds it to the do list.
            Click(b, "btnWhen");
            Scenario("Move an object to a zone", () => PickInDialog("Item", cart.Items[0]), () => PickInDialog("Zone", home));
            Click(b, "btnDo");
            Scenario("Notify the player", () => Next(n => { F<TextBox>(n, "txtValue").Text = "Hurry"; n.AcceptButton.PerformClick(); }));
            Click(b, "btnDo");
            Assert.Equal(new[] { "When the player enters Home" }, F<ListView>(b, "lvWhen").Items.Cast<ListViewItem>().Select(i => i.Text));
            Assert.Equal(new[] { "Move Key to Home", "Notify the player: Hurry" }, F<ListView>(b, "lvDo").Items.Cast<ListViewItem>().Select(i => i.Text));
            Click(b, "btnOk");
        }); PickIn(d, "Zone", home); });
        Menu("Scenario Builder").PerformClick();

        // Ok turns the when rule on Home into Home's OnEnter event.
        Assert.Equal("OnEnter", home.Conditions.Cast<Condition>().Single().Name);
    }

    [Fact]
    public void CopyEventsAddsCopiesOfAnItemsEventsToAnother()
    {
        Item key = cart.Items[0], lamp = new Item("Lamp", "Gives light");
        cart.Items.Add(lamp);
        // A condition on Key with one status text action, added directly to the model.
        var examined = new Condition("OnExamine") { Target = key };
        examined.ActionList.Add(new ActionItem { EventName = "ShowStatusText", Parameter = "A key" });
        key.Conditions.Add(examined);
        Next(d =>
        {
            F<ComboBox>(d, "cboObjectTypes").SelectedItem = "Item";
            F<ComboBox>(d, "cboToObjects").SelectedItem = lamp;
            // Copy asks a question, answered Yes through DialogResult, and then shows a notice,
            // which is closed.
            Next(ask => { Next(told => told.Close()); ask.DialogResult = DialogResult.Yes; });
            Click(d, "btnCopy");
            d.Close();
        });
        Menu("Copy Events").PerformClick();

        Condition copy = lamp.Conditions.Cast<Condition>().Single();
        Assert.NotSame(examined, copy);
        // The copy is a distinct Condition with the same name and the same action parameter.
        Assert.Equal(new object[] { "OnExamine", "A key" }, new object[] { copy.Name, copy.ActionList[0].Parameter });
    }

    [Fact]
    public void FunctionListListsTheFilesFunctionsAndOpensOneInTheScriptEditor()
    {
        var examined = new Condition("OnExamine") { Target = cart.Items[0], LuaScript = "function zitemKey:OnExamine()\n    Wherigo.ShowStatusText(\"A key\")\nend" };
        cart.Items[0].Conditions.Add(examined);
        // The function list reads functions from the -- #...# -- markers in the cartridge file,
        // and lists the two appended here in file order.
        File.AppendAllText(cart.FileName, "-- #function zitemKey:OnExamine()# --\n-- #function zoneHome:OnEnter()# --\n");
        Menu("Function List").PerformClick();
        var list = Application.OpenForms.OfType<frmFunctionList>().Single();
        var functions = F<ListView>(list, "lvFunctions");
        Assert.Equal(new[] { "zitemKey:OnExamine()", "zoneHome:OnEnter()" }, functions.Items.Cast<ListViewItem>().Select(i => i.Text));

        string shown = null;
        // A double-click opens the script editor on the selected function. The handler records the
        // script shown, edits it and accepts.
        Next(editor =>
        {
            var script = F<RichTextBox>(editor, "syntaxRichTextBox");
            shown = script.Text;
            script.Text = script.Text.Replace("A key", "An old key");
            Click(editor, "btnOk");
        });
        functions.Items[0].Selected = true;
        typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(functions, new object[] { EventArgs.Empty });

        // The editor showed the condition's own script, and Ok wrote the edit back into it.
        Assert.Equal(examined.LuaScript.Replace("An old key", "A key"), shown);
        Assert.Contains("An old key", examined.LuaScript);
        list.Close();
        Assert.Null(F<Form>(main, "functionList"));
    }

    [Fact]
    public void EachBlankOfASentenceIsItsNextLink()
    {
        // The odd pieces of a split on braces are the blanks. For example, Move {item} to {zone}
        // splits into "Move ", item, " to ", zone and an empty piece, so item and zone must be the
        // template's links in that order, compared trimmed and lowercased.
        foreach (TemplateData td in CartridgeData.Instance.Template.TemplateList)
            Assert.Equal(td.Links.Select(l => l.Trim().ToLower()), td.Sentence.Split('{', '}').Where((piece, i) => i % 2 == 1).Select(b => b.Trim().ToLower()));
    }

    [Fact]
    public void WhatTheSentencesMakeFindsItsSentenceAgain()
    {
        Template t = CartridgeData.Instance.Template;
        Item key = cart.Items[0];
        ZCommand unlock = key.ZCommands.Cast<ZCommand>().First(c => c.Custom);
        // FindTemplateData maps a model object back to its sentence by the object's fields.
        Func<object, string> sentence = o => TemplateUtils.FindTemplateData(o, t).TemplateText;
        Assert.Equal("Make an object invisible", sentence(new ActionItem { EventName = "Visible", Parameter = "false" }));
        Assert.Equal("Make a task active", sentence(new ActionItem { EventName = "State", Parameter = "Active" }));
        // A Data. prefix on the Parameter picks the property sentence, and a bare value picks the
        // variable sentence.
        Assert.Equal("If a property of an object compares with a value", sentence(new Evaluate { Keyword = "Compare", Parameter = "Data.5" }));
        Assert.Equal("If a variable compares with a value", sentence(new Evaluate { Keyword = "Compare", Parameter = "5" }));
        // For OnExamine, the sentence is picked by the type of the Target.
        Assert.Equal("When a character is examined", sentence(new Condition("OnExamine") { Target = cart.Characters[0] }));
        Assert.Equal("When an item is examined", sentence(new Condition("OnExamine") { Target = key }));
        // A custom Evaluate is matched through the CustomId of its command.
        Assert.Equal("When [Custom Command] Unlock occurs", sentence(new Evaluate { Keyword = "Unlock", Custom = true, CustomId = unlock.Id, Source = key.Id }));
    }

    [Fact]
    public void LuaEventBuilderWritesEachTestAndActionAsLua()
    {
        MethodInfo test = typeof(frmLuaEventBuilder).GetMethod("GetLuaIfStatement", BindingFlags.NonPublic | BindingFlags.Static);
        MethodInfo action = typeof(frmLuaEventBuilder).GetMethod("TranslateActionToLua", BindingFlags.NonPublic | BindingFlags.Static);
        // GetLuaIfStatement takes the Evaluate, the cartridge and a third argument, passed null
        // here. Each test comes out wrapped in parentheses.
        Func<Evaluate, object> lua = e => test.Invoke(null, new object[] { e, cart, null });
        Item key = cart.Items[0];
        ZVariable score = cart.Variables.Cast<ZVariable>().First(v => v.Name == "Score"), answer = cart.Variables.Cast<ZVariable>().First(v => v.Name == "Answer");
        Assert.Equal("(Player.Contains(zitemKey))", lua(new Evaluate { Keyword = "Has", Source = "Player", Parameter = key.Id }));
        Assert.Equal("(not zoneHome.Contains(zitemKey))", lua(new Evaluate { Keyword = "NotInZone", Source = key.Id, Parameter = cart.Zones[0].Id }));
        // For Compare, the Data. prefix is stripped; a number is written bare and text is quoted,
        // as (Score >5) and (Answer =="Bob") show.
        Assert.Equal("(Score >5)", lua(new Evaluate { Keyword = "Compare", Source = score.Id, Parameter = "Data.5", Op = Enums.Operators.GreaterThan }));
        Assert.Equal("(Answer ==\"Bob\")", lua(new Evaluate { Keyword = "Compare", Source = answer.Id, Parameter = "Data.Bob", Op = Enums.Operators.Equal }));
        // Actions map to Lua statements: a screen name becomes the Wherigo constant, and
        // HideCommand sets the named command's Enabled to false.
        Assert.Equal("Wherigo.ShowScreen(Wherigo.INVENTORYSCREEN)", action.Invoke(null, new object[] { new ActionItem { EventName = "ShowScreen", Target = "inventoryscreen" }, cart }));
        Assert.Equal("zitemKey.Commands[\"Unlock\"].Enabled = false", action.Invoke(null, new object[] {
            new ActionItem { EventName = "HideCommand", Source = key, Target = key.ZCommands.Cast<ZCommand>().First().Id }, cart }));
    }
}
