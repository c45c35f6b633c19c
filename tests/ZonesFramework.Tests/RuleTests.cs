/*
 * Checks the framework rules the window jobs rely on: id-keyed collections, enum parsing, the
 * no-location point, and how item, zone, task and variable actions behave. Tests that touch static
 * state, such as the OnNoScript event and the EventQueue singleton, reset it so later tests start
 * clean.
 */
using System;
using System.Collections;
using System.Linq;
using Xunit;
using ZonesFramework;

/// <summary>The rules and error paths the jobs rest on.</summary>
public class RuleTests
{
    [Fact]
    public void IdCollectionsKeepOneEntryPerIdAndRefuseOtherTypes()
    {
        KeepsOneEntryPerId(new ItemCollection(), () => new Item("i"), i => i.Id);
        KeepsOneEntryPerId(new ZVariableCollection(), () => new SystemVariable("v"), v => v.Id);
        KeepsOneEntryPerId(new ConditionCollection(), () => new Condition("c"), c => c.Id);
    }

    /// <summary>
    /// Runs the same checks on any id-keyed collection, given a factory of fresh entries and a way
    /// to read an entry's id.
    /// </summary>
    static void KeepsOneEntryPerId<T>(IdCollection<T> collection, Func<T> make, Func<T, Guid> id) where T : class
    {
        T first = make(), second = make();
        // Adding the same object twice counts once, while second is a separate entry with its own
        // id, giving a count of 2.
        collection.Add(first); collection.Add(first); collection.Add(second);

        Assert.Equal(2, collection.Count);
        Assert.Same(first, collection[id(first)]);
        // After removal by id, the id lookup returns null rather than throwing, and the remaining
        // entry moves up to position 0.
        collection.Remove(id(first));
        Assert.Null(collection[id(first)]);
        Assert.Same(second, collection[0]);
        // The object overload of Add rejects anything that is not the collection's entry type.
        Assert.Throws<ApplicationException>(() => collection.Add((object)"not an entry"));
    }

    [Fact]
    public void ConditionsDeletedOrMovedByPlaceKeepTheIdTable()
    {
        var conditions = new ConditionCollection();
        Condition a = new Condition("a"), b = new Condition("b"), c = new Condition("c");
        conditions.Add(a); conditions.Add(b); conditions.Add(c);

        // Trace: [a,b,c], RemoveAt(0) gives [b,c], RemoveAt(1) gives [b], RemoveAt(0) gives [],
        // Insert(0,c) gives [c], Insert(1,b) gives [c,b].
        conditions.RemoveAt(0);
        conditions.RemoveAt(1); conditions.RemoveAt(0); conditions.Insert(0, c); conditions.Insert(1, b);
        // Inserting c again is ignored, which keeps [c,b] with no duplicate.
        conditions.Insert(0, c);

        Assert.Null(conditions[a.Id]);
        Assert.Equal(new[] { c, b }, conditions.Cast<Condition>());
        // b was removed and reinserted yet is still found by id, so the id table follows changes
        // made by position.
        Assert.Same(b, conditions[b.Id]);
    }

    [Fact]
    public void EveryEnumMemberParsesByNameIgnoringCaseAndNothingElseDoes()
    {
        // Every nested type of Enums is treated as an enum, and each name is lowercased to show
        // that case is ignored.
        foreach (Type enumType in typeof(Enums).GetNestedTypes())
            foreach (string name in Enum.GetNames(enumType))
                Assert.Equal(Enum.Parse(enumType, name), Data.EnumParse(enumType, name.ToLower(), true));

        // A numeric string parses as the member with that value, here 1.
        Assert.Equal(Enums.TimerTypes.Countdown, Data.EnumParse(typeof(Enums.TimerTypes), "1", true));
        // A name that is not a member of the type throws.
        Assert.Throws<ArgumentException>(() => Data.EnumParse(typeof(Enums.TimerTypes), "Repeating", true));
    }

    [Fact]
    public void OnlyTheThree360sMeanNoLocation()
    {
        // Only all three coordinates at 360 mean no location; two at 360, or the default point,
        // are real points.
        Assert.True(new ZonePoint(360, 360, 360).InvalidZonePoint);
        Assert.False(new ZonePoint(360, 360).InvalidZonePoint);
        Assert.False(new ZonePoint().InvalidZonePoint);
    }

    [Fact]
    public void ItemActionsRunTheScriptOrRefuseUnlessReciprocal()
    {
        var chest = new Item("Chest"); var player = new Character("Player");
        // Only OnOpen is scripted, so Open has a script to run and Lock has none.
        JobTests.Script(chest, "OnOpen", chest, "SetVisible");
        var refusals = new ArrayList(); int locks = 0;
        Item.UnableEventHandler refuse = (s, t, e, msg) => refusals.Add(msg);
        Item.OnNoScript += refuse; chest.OnLock += o => locks++;
        try
        {
            Assert.True(chest.Open(player, new QueueEntry(player, "Open", null)));
            Assert.False(chest.Lock(player, new QueueEntry(player, "Lock", null)));
            // A reciprocal Lock also fails but raises no second refusal, since only one message is
            // expected.
            Assert.False(chest.Lock(player, new QueueEntry(player, "Lock", null) { Reciprocal = true }));
        }
        finally { Item.OnNoScript -= refuse; EventQueue.Instance.Clear(); }

        Assert.Equal(new[] { "You can't lock this item." }, refusals.Cast<string>());
        // OnLock is expected twice, once per lock attempt, even though each attempt returned
        // false.
        Assert.Equal(2, locks);
    }

    [Fact]
    public void StateActionsSetWhatTheirValueNames()
    {
        // The task starts active and complete, so the later calls have something to clear.
        var zone = new Zone("Gate"); var task = new Task("T") { Active = true, Complete = true };
        var flag = new ZVariable("Text") { Type = Enums.VariableTypes.String, Data = "5" };

        zone.ZoneStateChanged(zone, Enums.ZoneState.Active, null);
        Assert.True(zone.Active);
        zone.ZoneStateChanged(zone, Enums.ZoneState.Inactive, null);
        task.SetState(task, Enums.TaskState.Inactive, null);
        task.Status(task, Enums.TaskStatus.Incomplete, null);
        // The variable is string-typed, so Increment leaves "5" as it is rather than making it 6.
        flag.Increment(flag, 1, null);

        Assert.False(zone.Active || task.Active || task.Complete);
        Assert.Equal("5", flag.Data);
    }

    [Fact]
    public void UseCountsOnlyAScriptedUse()
    {
        var lamp = new Item("Lamp"); var battery = new Item("Battery"); var qe = new QueueEntry(lamp, "UseWith", null);
        // This Use comes before any script exists, so UsedCount stays 0.
        lamp.Use(lamp, qe);
        JobTests.Script(lamp, "OnUseWith", lamp, "SetVisible");
        // The scripted UseWith counts on both sides: the lamp's UsedWithCount and the battery's
        // UsedCount each become 1.
        lamp.UseWith(battery, qe);
        EventQueue.Instance.Clear();

        Assert.Equal(1, lamp.UsedWithCount);
        Assert.Equal(1, battery.UsedCount);
        Assert.Equal(0, lamp.UsedCount);
    }
}
