using System;
using System.Collections;
using System.Collections.Generic;
using ZonesFramework;
using ZonesAuthor.template20;

namespace ZonesAuthor
{
    /// <summary>
    /// The open cartridge and the builder's state that goes with it, shared by every form through
    /// Instance.
    /// </summary>
    public class CartridgeData
    {
        private static CartridgeData m_instance = new CartridgeData();

        public static CartridgeData Instance
        {
            get { return m_instance; }
        }

        public Cartridge Cartridge;
        public wigCartEvents WigCartEvents;
        public templatebuilder.Template Template;
        public ArrayList ObjectClipboard = new ArrayList();
        public string AuthorScripts;
        public string AuthorDirectives;
        public string CallbackScripts;
        public List<CallBackData> CallBackList;
        public int cblastused;
        public ArrayList ZMessageBoxList;

        private CartridgeData()
        {
            Template = new templatebuilder.Template();
            Clear();
        }

        /// <summary>
        /// Forgets what belongs to the cartridge (events, author scripts and directives, callbacks,
        /// message boxes) before another is opened or made; the template and the clipboard stay.
        /// </summary>
        public void Clear()
        {
            Cartridge = null;
            WigCartEvents = new wigCartEvents();
            AuthorScripts = null;
            AuthorDirectives = null;
            CallbackScripts = null;
            CallBackList = new List<CallBackData>();
            cblastused = 0;
            ZMessageBoxList = new ArrayList();
        }

        /// <summary>
        /// A message box callback function of the script: where its header stood, the header and
        /// the whole function.
        /// </summary>
        public class CallBackData
        {
            public int index;
            public string header;
            public string script;

            public override string ToString()
            {
                return header;
            }
        }

        /// <summary>
        /// One reference to an object: Obj holds it, Reference says how ("inventory", "media" or
        /// "event." and the event's name), and for an event the condition is ParentObject and
        /// RefObject.
        /// </summary>
        public class WhereUsedInfo
        {
            public ZObject Obj;
            public string Reference;
            public object ParentObject;
            public object RefObject;

            public WhereUsedInfo(ZObject obj, string reference, object parentObject, object refObject)
            {
                Obj = obj;
                Reference = reference;
                ParentObject = parentObject;
                RefObject = refObject;
            }
        }

        /// <summary>
        /// Every object of the cartridge that holds o in its inventory, shows it as media or icon,
        /// or names it in the script of one of its events.
        /// </summary>
        public static ArrayList WhereUsed(ZObject o, Cartridge c)
        {
            ArrayList result = new ArrayList();
            string luaName = LuaOutput.TranslateToLuaName(o) + LuaOutput.GetLuaName(o.Name);
            foreach (ZObject z in c.ZObjectTable.Values)
            {
                if (z.Inventory.Contains(o.Id))
                    result.Add(new WhereUsedInfo(z, "inventory", null, null));
                if (z.MediaId == o.Id || z.IconId == o.Id)
                    result.Add(new WhereUsedInfo(z, "media", null, null));
                foreach (Condition cond in z.Conditions)
                {
                    if (cond.LuaScript != null && cond.LuaScript.Contains(luaName))
                        result.Add(new WhereUsedInfo(z, "event." + cond.Name, cond, cond));
                }
            }
            return result;
        }

        /// <summary>
        /// True when an object whose lower case type name is typeNameLower already has this name.
        /// </summary>
        public static bool IsDuplicate(string name, string typeNameLower, Cartridge c)
        {
            foreach (ZObject z in c.ZObjectTable.Values)
            {
                if (z.GetType().Name.ToLower() == typeNameLower && z.Name == name)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The object whose Lua name (type prefix and name, as LuaOutput writes it) is luaName, or
        /// null; the first in table order wins.
        /// </summary>
        public static ZObject GetZObjectByLuaName(string luaName, Cartridge c)
        {
            foreach (ZObject z in c.ZObjectTable.Values)
            {
                if (LuaOutput.TranslateToLuaName(z) + LuaOutput.GetLuaName(z.Name) == luaName)
                    return z;
            }
            return null;
        }

        public static Utils.LatLonPoint[] GetPtsFromZonePoints(ZonePointCollection points)
        {
            Utils.LatLonPoint[] pts = new Utils.LatLonPoint[points.Count];
            for (int i = 0; i < points.Count; i++)
            {
                pts[i].lat = points[i].Latitude;
                pts[i].lon = points[i].Longitude;
            }
            return pts;
        }
    }
}
