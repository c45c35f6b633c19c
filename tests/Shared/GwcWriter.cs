/*
 * Builds a cartridge file in three parts: a header of fixed-width numbers and zero-terminated
 * UTF-8 strings, a table giving each object's id and file offset, and then the objects themselves.
 * The header goes into its own stream first because its length must be known before any object
 * offset can be computed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// Test helper: writes a small .gwc cartridge (the layout the ZonesEngine stand-in reads) from Lua source, with an
/// optional picture as media record 1, the splash screen. Object 0 is the Lua chunk as source.
/// </summary>
public static class GwcWriter
{
    public static void Write(string path, string name, string lua, byte[] picture)
    {
        MemoryStream header = new MemoryStream();
        BinaryWriter h = new BinaryWriter(header);
        h.Write(51.5); h.Write(-0.1); h.Write(0.0);
        h.Write(new DateTimeOffset(2020, 5, 4, 3, 2, 1, TimeSpan.Zero).ToUnixTimeSeconds());
        // The first short is 1, pointing at the picture object, when a picture is given, and -1
        // when there is none; the second is always -1.
        h.Write((short)(picture == null ? -1 : 1)); h.Write((short)-1);
        Text(h, "TourGuide", "Tester");
        h.Write(0L);
        Text(h, name, Guid.NewGuid().ToString(), "A test cartridge", "Anywhere", "1.0", "Tester", "Zones", "Windows PPC");
        h.Write(0);

        List<byte[]> objects = new List<byte[]>();
        byte[] chunk = Encoding.UTF8.GetBytes(lua);
        objects.Add(Concat(BitConverter.GetBytes(chunk.Length), chunk));
        // The picture record is a byte 1, then an int 2 that Handset.Cart later overwrites as the
        // media type, then the length, then the bytes.
        if (picture != null)
            objects.Add(Concat(new byte[] { 1 }, BitConverter.GetBytes(2), BitConverter.GetBytes(picture.Length), picture));

        using (BinaryWriter w = new BinaryWriter(File.Create(path)))
        {
            w.Write(new byte[] { 2, 10, (byte)'C', (byte)'A', (byte)'R', (byte)'T', 0 });
            w.Write((ushort)objects.Count);
            // The first object starts after 7 signature bytes, the 2-byte count, 6 bytes per table
            // entry (a ushort id and an int offset), the 4-byte header length and the header
            // itself. With two objects and a 100-byte header, that is 7 + 2 + 12 + 4 + 100 = 125.
            int offset = 7 + 2 + 6 * objects.Count + 4 + (int)header.Length;
            for (int i = 0; i < objects.Count; i++)
            {
                w.Write((ushort)i);
                w.Write(offset);
                offset += objects[i].Length;
            }
            w.Write((int)header.Length);
            w.Write(header.ToArray());
            foreach (byte[] o in objects)
                w.Write(o);
        }
    }

    static void Text(BinaryWriter w, params string[] texts)
    {
        // Each string ends with a zero byte instead of the length prefix that
        // BinaryWriter.Write(string) would write.
        foreach (string s in texts)
            w.Write(Encoding.UTF8.GetBytes(s + "\0"));
    }

    static byte[] Concat(params byte[][] parts)
    {
        MemoryStream m = new MemoryStream();
        foreach (byte[] p in parts)
            m.Write(p, 0, p.Length);
        return m.ToArray();
    }
}
