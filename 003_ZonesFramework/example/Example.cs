// The framework library in a few steps: a cartridge built, looked up, saved as .bz and reopened; zones imported
// from a zone-walker file; an action queued and taken back. Usage: Example.exe [folder for the .bz] [zones file]
using System;
using System.IO;
using System.Xml;
using ZonesFramework;

class Example
{
    static void Main(string[] args)
    {
        // Both defaults are relative to the program's folder, not the current directory.
        string here = Path.GetDirectoryName(typeof(Example).Assembly.Location);
        string folder = args.Length > 0 ? args[0] : here;
        string zonesFile = args.Length > 1 ? args[1] : Path.Combine(here, "zones.xml");

        // The reopen below looks for ParkWalk.bz in this same folder, so this name and that path
        // must change together.
        var cart = new Cartridge("Park Walk", "A walk through the park") { FileName = Path.Combine(folder, "ParkWalk.lua") };
        var fountain = new Zone("Fountain");
        fountain.ZonePointCollection.Add(new ZonePoint(52.0801, 4.3098));
        fountain.ZonePointCollection.Add(new ZonePoint(52.0801, 4.3104));
        fountain.ZonePointCollection.Add(new ZonePoint(52.0797, 4.3101));
        var coin = new Item("Coin", "An old coin");
        cart.Zones.Add(fountain);
        cart.Items.Add(coin);
        // Runs after the zone and item are added and before the lookup by Id below.
        cart.LoadObjectTable(cart);
        Console.WriteLine("Looked up " + coin.Id + ": " + cart.LookupZObject(coin.Id).Name);

        Data.SaveSerial(cart);
        Cartridge back = Data.OpenSerial(Path.Combine(folder, "ParkWalk.bz"));
        // Index 0 is used because the saved cartridge held one zone and one item.
        Console.WriteLine("Reopened " + back.Name + ": " + back.Zones.Count + " zone " + back.Zones[0].Name + " (" + back.Zones[0].ZonePointCollection.Count
            + " points), " + back.Items.Count + " item " + back.Items[0].Name);

        var doc = new XmlDocument();
        doc.Load(zonesFile);
        foreach (Zone zone in Data.ImportZoneWalkerFile(doc))
            Console.WriteLine("Imported zone " + zone.Name + ": " + zone.ZonePointCollection.Count + " points");

        // The handler prints the count at the moment the event fires.
        EventQueue.Instance.OnQueue += (sender, e) => Console.WriteLine("Queued: " + EventQueue.Instance.Count + " entry");
        // The coin is the source, "MoveTo" the method and the fountain the target.
        EventQueue.Instance.Add(new QueueEntry(coin, "MoveTo", null, fountain));
        QueueEntry entry = EventQueue.Instance.GetNextEntry();
        // Target[0] is the fountain passed above; the count after GetNextEntry shows what remains.
        Console.WriteLine("Taken back: " + entry.Source.Name + " " + entry.Method + " " + ((ZObject)entry.Target[0]).Name + ", " + EventQueue.Instance.Count + " left");
    }
}
