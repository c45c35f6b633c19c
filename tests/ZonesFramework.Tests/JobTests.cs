/*
 * Exercises the framework model directly. It builds a cartridge and looks objects up, and attaches
 * scripts made of conditions, evaluations, actions and nodes. It also sets properties by name,
 * saves and reopens a binary .bz copy, imports zones from XML, queues the actions of an entered
 * zone, runs object actions and picks the best image of a media. Script is the shared helper that
 * wires one action onto a condition and registers it on its target. Dispose deletes the instance's
 * temp folder and clears the singleton EventQueue so queued entries do not reach another test.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Xml;
using Xunit;
using ZonesFramework;

/// <summary>One test per job of the framework, through its own code.</summary>
public class JobTests : IDisposable
{
    readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
    public void Dispose() { Directory.Delete(dir, true); EventQueue.Instance.Clear(); }

    /// <summary>
    /// The action takes actionSource as its source and target as its target. AddCondition registers
    /// the condition, so ConditionsExist and GetConditionForEvent can find it under eventName.
    /// </summary>
    internal static Condition Script(ZObject target, string eventName, ZObject actionSource, string action)
    {
        var condition = new Condition(eventName) { Target = target };
        condition.ActionList.Add(new ActionItem(actionSource, action, target));
        target.AddCondition(condition);
        return condition;
    }

    [Fact]
    public void CartridgeModelFindsObjectsByIdAndName()
    {
        var cart = new Cartridge("Quest", "A walk");
        var zone = new Zone("Park"); var item = new Item("Key"); var task = new Task("Find it");
        var guide = new Character("Guide"); var timer = new ZTimer("Clock"); var score = new ZVariable("Score");
        var media = new ZMedia("Photo"); var input = new ZInput("Ask"); var system = new SystemVariable("Player");
        cart.Zones.Add(zone); cart.Items.Add(item); cart.Tasks.Add(task); cart.Characters.Add(guide); cart.Timers.Add(timer);
        cart.Variables.Add(score); cart.Media.Add(media); cart.ZInputs.Add(input); cart.SystemVariables.Add(system);

        // Fills the lookup table from the lists; LookupZObject and LookupZObjectType below use it.
        cart.LoadObjectTable(cart);

        Assert.Same(item, cart.LookupZObject(item.Id));
        Assert.Same(score, cart.Variables[score.Id]);
        Assert.Equal("Item", cart.LookupZObjectType(item.Id));
        Assert.Equal("SystemVariable", cart.LookupZObjectType(system.Id));
        Assert.Equal("Score", Cartridge.GetObjectName(cart, score.Id, "Variable"));
        Assert.Equal("Player", Cartridge.GetObjectName(cart, system.Id, "SystemVariable"));
        // The static list of Item's property names, expected in exactly this order.
        Assert.Equal(new[] { "Name", "Visible", "Description", "Type", "Representation", "State", "Status", "OpenState" }, Item.PropertyValues());
        // An unknown id gives null rather than throwing.
        Assert.Null(cart.LookupZObject(Guid.NewGuid()));
    }

    [Fact]
    public void ScriptModelHoldsConditionsEvaluatesActionsAndNodes()
    {
        var lamp = new Item("Lamp");
        var condition = Script(lamp, "OnUse", lamp, "SetVisible");
        var evaluate = new Evaluate { Keyword = "Use", Op = Enums.Operators.Equal, Source = lamp.Id, SourceType = "Item", ParentJoinOperand = "and" };
        condition.EvaluateList.Add(evaluate);
        // Nodes form a tree: the evaluate at index 0 holds the action at index 1 as its child.
        var node = new ZNode { NodeObject = evaluate, NodeIndex = 0 };
        node.zNodes.Add(new ZNode { NodeObject = condition.ActionList[0], NodeIndex = 1 });
        condition.zNodes.Add(node);

        Assert.True(ZObject.ConditionsExist("OnUse", lamp));
        Assert.Same(condition, lamp.Conditions[condition.Id]);
        Assert.Same(condition, lamp.GetConditionForEvent("OnUse", lamp)[0]);
        Assert.Same(evaluate, condition.EvaluateList[evaluate.Id]);
        // Expected text: the action name, then the source and target names, ending in a space.
        Assert.Equal("SetVisible Lamp Lamp ", ActionItem.ActionSentence(condition.ActionList[0]));
    }

    [Fact]
    public void SetPropertyByNameAsAScriptDoes()
    {
        var box = new Item("Box"); string told = null;
        box.OnPropertySet += (o, name, value) => told = name;

        // Values are converted to each property's type: "opened" to the open-state enum, the
        // number 42 to the text "42", and "5" to the number 5.
        box.SetProperty(box, "OpenState", "opened", true, false, null);
        box.SetProperty(box, "Description", 42, true, false, null);
        var timer = new ZTimer("Clock");
        timer.SetProperty(timer, "Interval", "5", true, false, null);

        Assert.Equal(Enums.ItemOpenStates.Opened, box.OpenState);
        Assert.Equal("42", box.Description);
        Assert.Equal(5, timer.Interval);
        // told keeps only the last name reported by the box; the timer has no handler, so
        // Description, the box's last set, remains.
        Assert.Equal("Description", told);
    }

    [Fact]
    public void SavedCartridgeReopensWhole()
    {
        var cart = new Cartridge("Trip") { FileName = Path.Combine(dir, "Trip.lua"), IntroData = new IntroCreditData { objName = "Intro" } };
        var zone = new Zone("Square") { OriginalPoint = new ZonePoint(52.1, 4.3, 0) };
        zone.ZonePointCollection.Add(new ZonePoint(52.0, 4.2));
        var item = new Item("Map"); item.ZCommands.Add(new ZCommand("Read"));
        var condition = Script(item, "OnOpen", item, "SetVisible");
        condition.EvaluateList.Add(new Evaluate { Op = Enums.Operators.Contains });
        condition.zNodes.Add(new ZNode { NodeObject = condition.ActionList[0] });
        condition.ActionList[0].ParmVars.Add(new ActionItem.ActionItemParmVar { id = item.Id, type = "Item" });
        var media = new ZMedia("Photo"); media.ZMediaObjects.Add(new ZMediaObject { Filename = "a.png" });
        cart.Zones.Add(zone); cart.Items.Add(item); cart.Media.Add(media); cart.Tasks.Add(new Task("Go"));
        cart.ZInputs.Add(new ZInput("Ask")); cart.SystemVariables.Add(new SystemVariable("Player"));

        // The .bz path opened next shows that the save lands beside FileName, with Trip.lua giving
        // Trip.bz.
        Data.SaveSerial(cart);
        Cartridge back = Data.OpenSerial(Path.Combine(dir, "Trip.bz"));

        Assert.Equal("Intro", back.IntroData.objName);
        Assert.Equal(52.0, back.Zones[zone.Id].ZonePointCollection[0].Latitude);
        Item map = back.Items[item.Id];
        Assert.Equal("Read", ((ZCommand)map.ZCommands[0]).Text);
        Assert.Equal(Enums.Operators.Contains, map.Conditions[condition.Id].EvaluateList[0].Op);
        // The reopened action's Source is the reopened Item instance itself, so references inside
        // the object graph survive the save.
        Assert.Same(map, map.Conditions[0].ActionList[0].Source);
        Assert.Equal("a.png", back.Media[media.Id].ZMediaObjects[0].Filename);

        // A .bz holding anything but what a cartridge holds is refused before it is made.
        string other = Path.Combine(dir, "Other.bz");
        using (FileStream fs = File.Create(other))
            new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(fs, new System.Text.StringBuilder("not a cartridge"));
        Assert.Throws<System.Runtime.Serialization.SerializationException>(() => Data.OpenSerial(other));
    }

    [Fact]
    public void ImportsZonesFromZoneWalkerFile()
    {
        var doc = new XmlDocument();
        // The first zone has a timestamp, description, centre and two points; the second has only
        // a name and a centre, so it shows the defaults.
        doc.LoadXml("<zones><zone name='Gate' timestamp='2008-05-01' description='Way in' lat='52.5' lon='4.25' Type='Radial' DistanceUOM='meters'>" +
                    "<pts><pt lat='52.4' lon='4.2'/><pt lat='52.6' lon='4.3'/></pts></zone><zone name='Hill' lat='1' lon='2'/></zones>");

        ZoneCollection zones = Data.ImportZoneWalkerFile(doc);

        Assert.Equal(2, zones.Count);
        Assert.Equal("Gate", zones[0].Name);
        // The timestamp, then UTC, a CR LF line break and the description.
        Assert.Equal("2008-05-01 UTC\r\nWay in", zones[0].Description);
        Assert.Equal(52.5, zones[0].OriginalPoint.Latitude);
        Assert.Equal(new[] { 4.2, 4.3 }, zones[0].ZonePointCollection.ConvertAll(p => p.Longitude));
        // A zone without range attributes gets DistanceRange 1500 and an empty description.
        Assert.Equal(1500, zones[1].DistanceRange);
        Assert.Equal("", zones[1].Description);
    }

    [Fact]
    public void EventQueueReceivesTheActionsOfAnEvaluatedCondition()
    {
        var gate = new Zone("Gate"); var player = new Character("Player");
        var condition = Script(gate, "OnEnter", player, "Talk");
        condition.ActionListFalse.Add(new ActionItem(player, "Examine", gate));
        int queued = 0; EventHandler onQueue = (s, e) => queued++;
        // Returns true only for this condition with the player as source. The first Enter
        // therefore queues the true list (Talk), and the second, with the gate as source, queues
        // the false list (Examine).
        ZObject.QueueEvaluateEventHandler evaluate = (qe, c) => c == condition && qe.Source == player;
        // OnQueueEvaluate is static and EventQueue a singleton, so both handlers are removed in
        // finally to keep them from firing in other tests.
        EventQueue.Instance.OnQueue += onQueue; ZObject.OnQueueEvaluate += evaluate;
        try
        {
            gate.Enter(player, new QueueEntry(player, "Enter", null));
            gate.Enter(gate, new QueueEntry(gate, "Enter", null));
        }
        finally { EventQueue.Instance.OnQueue -= onQueue; ZObject.OnQueueEvaluate -= evaluate; }

        // Entries come out in the order they were queued, and the queue is empty afterwards.
        QueueEntry first = EventQueue.Instance.GetNextEntry(), second = EventQueue.Instance.GetNextEntry();
        Assert.Equal(2, queued);
        Assert.Equal("Talk", first.Method); Assert.Same(player, first.Source); Assert.Same(gate, first.Target[0]);
        Assert.Equal("Examine", second.Method);
        Assert.Null(EventQueue.Instance.GetNextEntry());
    }

    [Fact]
    public void ObjectActionsChangeTheModel()
    {
        var cart = new Cartridge("C"); var player = new Character("Player"); var key = new Item("Key");
        var north = new Zone("North"); var south = new Zone("South"); var timer = new ZTimer("Clock");
        var score = new ZVariable("Score") { Type = Enums.VariableTypes.Number }; var task = new Task("Open the door");
        // Only the key is in the table, which is enough for GetInventoryItem to find it by id.
        cart.Items.Add(key); cart.LoadObjectTable(cart);
        var qe = new QueueEntry(player, "Action", null);
        string stops = "";
        timer.OnStop += o => stops += "stop;"; timer.OnExpire += o => stops += "expire;";

        player.AddInv(key, qe);
        Assert.Same(key, player.GetInventoryItem(cart, key.Id));
        player.RemoveInv(key, qe);
        Assert.Null(player.GetInventoryItem(cart, key.Id));
        north.Inventory.Add(key.Id);
        // Move takes the key id out of north's inventory and adds it to south's.
        key.Move(key, north, south, qe);
        Assert.Equal(new object[] { key.Id }, south.Inventory.ToArray());
        Assert.Empty(north.Inventory);
        Assert.False(key.Give(player, qe));
        timer.Expire(player, qe);
        // Expire raises OnStop before OnExpire.
        Assert.Equal("stop;expire;", stops);
        score.Set(player, 5, qe); score.Increment(player, 3, qe);
        // Set then Increment: 5 + 3 gives 8.
        Assert.Equal(8, score.Data);
        task.SetState(player, Enums.TaskState.Active, qe); task.Status(player, Enums.TaskStatus.Complete, qe);
        Assert.True(task.Active && task.Complete);
    }

    [Fact]
    public void BestFitPicksAnImageOfTheMedia()
    {
        var media = new ZMedia("Portrait");
        media.ZMediaObjects.Add(new ZMediaObject { MediaType = Enums.MediaTypes.wav, Filename = Path.Combine(dir, "voice.wav") });
        // Three PNGs of 60x30, 20x10 and 40x20 join a sound file; against a 240x140 box the pick
        // is the 20 x 10 image.
        foreach (int side in new[] { 60, 20, 40 })
        {
            string file = Path.Combine(dir, side + ".png");
            using (var bitmap = new Bitmap(side, side / 2)) bitmap.Save(file, ImageFormat.Png);
            media.ZMediaObjects.Add(new ZMediaObject { MediaType = Enums.MediaTypes.png, Filename = file });
        }

        ZMediaObject best = ZMediaObjectCollection.FindBestObjectFit(media.ZMediaObjects, new Size(240, 140));

        Assert.Equal("20 x 10", ZMediaObject.Size(best));
        // An empty collection gives null.
        Assert.Null(ZMediaObjectCollection.FindBestObjectFit(new ZMediaObjectCollection(), new Size(240, 140)));
    }
}
