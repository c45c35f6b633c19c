using System;
using System.IO;
using Jalletra.Wherigo.ZonesEngine;
using ZonesFramework;
using static ZonesFramework.Enums;

namespace ZonesAuthor
{
    /// <summary>
    /// Reads a cartridge script through the Lua engine into a Cartridge. Each Get method loads its
    /// type into a Lua global (allZones, item, char and so on), reads fields by path string, and
    /// returns the number of keys it saw.
    /// </summary>
    class LuaFunctions
    {
        /// <summary>
        /// Subscribers receive the fraction of the load reported so far.
        /// </summary>
        public delegate void ReadHandler(double percentRead);
        public static event ReadHandler OnRead;

        /// <summary>
        /// This class will take a cartridge and read all the data from it and put it into 
        /// the Cartridge object.
        /// THIS CODE WORKS ONLY ON THE OUTPUT OF THE 2.0 VERSION OF THE CONVERTER!!!!!!
        /// </summary>
        /// <returns></returns>
        public static Cartridge ReadLuaCartridge(string luaFileName)
        {
            //now add the engine
            ZonesEngineDll.InitializeEngine("Builder", "");
            // Starts a fresh Lua environment so that globals from a previously loaded script do
            // not leak into this one.
            ZonesEngineDll.LuaNewEnvironment();
            ZonesEngineDll.LuaDoFile(luaFileName);
            // The script file is expected to leave its cartridge as the first entry of LuaResult;
            // every later lookup in this class goes through the global name "cart".
            ZonesEngineDll.LuaDoString("cart = LuaResult[1]");

            string[] allObjs = ZonesEngineDll.LuaGetTableKeys("cart.AllZObjects");
            // Every entry in AllZObjects counts toward the progress denominator, media are added
            // on top, and each category's key list length (empty keys included) is added to
            // cntRead.
            double totalCnt = allObjs.Length;

            ZonesEngineDll.LuaDoString("allZMedia = cart:GetAllOfType('ZMedia')");
            string[] allMedia = ZonesEngineDll.LuaGetTableKeys("allZMedia");
            totalCnt += allMedia.Length;

            int cntRead = 0;
            Cartridge cart = new Cartridge();
            // Media are read before everything else, and progress is reported after each category.
            // Each category's count is added to cntRead only after the whole category has loaded.
            cntRead += LuaFunctions.GetCartridgeMedia(cart);
            if (OnRead != null)
                OnRead(cntRead / 2d / totalCnt);
            LuaFunctions.GetCartridge(cart);
            cntRead++;
            if (OnRead != null)
                OnRead(cntRead / 2d / totalCnt);
            cntRead += LuaFunctions.GetZones(cart);
            if (OnRead != null)
                OnRead(cntRead / 2d / totalCnt);
            cntRead += LuaFunctions.GetItems(cart);
            if (OnRead != null)
                OnRead(cntRead / 2d / totalCnt);
            cntRead += LuaFunctions.GetCharacters(cart);
            if (OnRead != null)
                OnRead(cntRead / 2d / totalCnt);
            cntRead += LuaFunctions.GetVariables(cart);
            if (OnRead != null)
                OnRead(cntRead / 2d / totalCnt);
            cntRead += LuaFunctions.GetTimers(cart);
            if (OnRead != null)
                OnRead(cntRead / 2d / totalCnt);
            cntRead += LuaFunctions.GetInputs(cart);
            if (OnRead != null)
                OnRead(cntRead / 2d / totalCnt);
            cntRead += LuaFunctions.GetTasks(cart);
            if (OnRead != null)
                OnRead(cntRead / 2d / totalCnt);
            
            // build up the cart's objTable.
            cart.LoadObjectTable(cart);

            // now we can regenerate the things.
            System.IO.StreamReader sr = new System.IO.StreamReader(luaFileName);
            // The whole script is read a second time as plain text, because the function parser
            // and the event parser work on the source rather than on the Lua state.
            string str = sr.ReadToEnd();
            sr.Close();
            LuaFunctionParser parser = new LuaFunctionParser(str, cart, "cart");
            // now try to parse for any regenerated functions
            int start = str.IndexOf("-- #Author Functions Go Here# --");
            // When the author-functions marker is present, the character just before it is dropped
            // along with everything after; a script without it is parsed whole.
            if (start > 0)
                str = str.Substring(0, start - 1);
            // now parse LUA functions
            template20.wigCartEvents.ParseLuaFunctions(str);

            return cart;
        }

        /// <summary>
        /// fill up the caregorie of the cart including credits/intro/
        /// </summary>
        /// <param name="cart"></param>
        private static void GetCartridge(Cartridge cart)
        {
            System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo("en-US");
            cart.Name = ZonesEngineDll.LuaGetString("cart.Name");
            // Id, Visible and the dates, enums and numbers below have no try/catch, so a missing
            // or malformed value aborts the whole load.
            cart.Id = new Guid(ZonesEngineDll.LuaGetString("cart.Id"));
            cart.Description = ZonesEngineDll.LuaGetString("cart.Description");
            cart.Visible = ZonesEngineDll.LuaGetBoolean("cart.Visible");
            try
            {
                cart.AltText = ZonesEngineDll.LuaGetString("cart.AltText");
            }
            catch { }

            cart.MediaId = GetMediaIdFromMedia("cart.Media.Id");
            cart.IconId = GetMediaIdFromMedia("cart.Icon.Id");
            cart.StartingLocation = LuaFunctions.GetZonePoint("cart.StartingLocation");
            cart.StartingLocationDescription = GetQuoteString(ZonesEngineDll.LuaGetString("cart.StartingLocationDescription"));

            cart.Version = ZonesEngineDll.LuaGetString("cart.Version");
            cart.Activity = (Activities)Enum.Parse(typeof(Activities), ZonesEngineDll.LuaGetString("cart.Activity"));
            cart.Company = ZonesEngineDll.LuaGetString("cart.Company");
            cart.Author = ZonesEngineDll.LuaGetString("cart.Author");
            cart.BuilderVersion = ZonesEngineDll.LuaGetString("cart.BuilderVersion");
            
            // Dates and the version number are parsed with the en-US format regardless of the
            // machine's culture, so files read the same on every system.
            cart.CreateDate = Convert.ToDateTime(ZonesEngineDll.LuaGetString("cart.CreateDate"), culture.DateTimeFormat);
            cart.PublishDate = Convert.ToDateTime(ZonesEngineDll.LuaGetString("cart.PublishDate"), culture.DateTimeFormat);
            cart.UpdateDate = Convert.ToDateTime(ZonesEngineDll.LuaGetString("cart.UpdateDate"), culture.DateTimeFormat);

            cart.TargetDevice = (ZonesFramework.Enums.TargetDevices)Enum.Parse(typeof(ZonesFramework.Enums.TargetDevices),
                                 ZonesEngineDll.LuaGetString("cart.TargetDevice"));

            cart.TargetDeviceVersion = Convert.ToDouble(ZonesEngineDll.LuaGetString("cart.TargetDeviceVersion"), culture);
            cart.StateId = Convert.ToInt32(ZonesEngineDll.LuaGetString("cart.StateId"));
            cart.CountryId = Convert.ToInt32(ZonesEngineDll.LuaGetString("cart.CountryId"));
            cart.Complete = ZonesEngineDll.LuaGetBoolean("cart.Complete");
            try
            {
                cart.UseLogging = ZonesEngineDll.LuaGetBoolean("cart.UseLogging");
            }
            catch { }
            
            // now comes our fun with intro/credit object
            string intro = null;
            // The intro block is optional. A failed read leaves intro null and IntroData unset.
            try { intro = ZonesEngineDll.LuaGetString("cart.introObjId"); }
            catch
            {
                intro = null;
            }
            if (intro != null)
            {
                cart.IntroData = new IntroCreditData();
                cart.IntroData.objId = new Guid(intro);
                cart.IntroData.objContent = GetQuoteString(ZonesEngineDll.LuaGetString("cart.introObjContent"));
                cart.IntroData.objDescription = GetQuoteString(ZonesEngineDll.LuaGetString("cart.introObjDescription"));
                cart.IntroData.objMediaId = LuaFunctions.GetMediaIdFromMedia("cart.introObjMedia.Id");
            }

            // intro is reused for the credit object id and reset first, so a leftover intro id
            // cannot create CreditData.
            intro = null;
            try { intro = ZonesEngineDll.LuaGetString("cart.creditObjId"); }
            catch
            {
                intro = null;
            }
            if (intro != null)
            {
                cart.CreditData = new IntroCreditData();
                cart.CreditData.objId = new Guid(intro);
                cart.CreditData.objContent = GetQuoteString(ZonesEngineDll.LuaGetString("cart.creditObjContent"));
                cart.CreditData.objDescription = GetQuoteString(ZonesEngineDll.LuaGetString("cart.creditObjDescription"));
                cart.CreditData.objMediaId = LuaFunctions.GetMediaIdFromMedia("cart.creditObjMedia.Id");
            }

        }

        /// <summary>
        /// gets the zonepoint from the cartridge and returns it to the calling program
        /// </summary>
        /// <param name="col"></param>
        /// <returns></returns>
        private static ZonePoint GetZonePoint(string col)
        {
            // Builds a point from latitude, longitude and altitude.value under the given path.
            ZonePoint zp = new ZonePoint();
            try
            {
                zp.Latitude = ZonesEngineDll.LuaGetNumber(col + ".latitude");
                zp.Longitude = ZonesEngineDll.LuaGetNumber(col + ".longitude");
                zp.Altitude = ZonesEngineDll.LuaGetNumber(col + ".altitude.value");
            }
            catch
            {
                // cartridge creator did not provide a point.
                zp.Latitude = 360d;
                zp.Longitude = 360d;
                zp.Altitude = 360d;
            }
            return zp;
        }

        /// <summary>
        /// fetches out a mediaId from a colName.
        /// colName should map to a media object.
        /// </summary>
        /// <param name="colName"></param>
        /// <returns></returns>
        private static Guid GetMediaIdFromMedia(string colName)
        {
            // Returns Guid.Empty when the path is missing or does not hold a valid Guid, so an
            // absent media or icon reference never throws.
            Guid guid = Guid.Empty;
            try { guid = new Guid(ZonesEngineDll.LuaGetString(colName)); }
            catch { }
            return guid;    
        }

        /// <summary>
        /// Gets the Zone object information from the cartridge class and returns the total number of Zones.
        /// </summary>
        /// <param name="?"></param>
        /// <returns></returns>
        private static int GetZones(Cartridge cart)
        {
            ZonesEngineDll.LuaDoString("allZones = cart:GetAllOfType(\"Zone\")");
            string[] allZones = ZonesEngineDll.LuaGetTableKeys("allZones");

            foreach (string key in allZones)
            {
                // The count returned below still includes skipped empty keys, so progress counts
                // them as read.
                if (key.Length < 1) continue; // seen an empty key in the key list before.
                
                // The key is inserted as raw Lua text, so it must be a valid index expression such
                // as a number.
                ZonesEngineDll.LuaDoString(string.Format("zone = allZones[{0}]", key));
                Zone zone = new Zone(ZonesEngineDll.LuaGetString("zone.Name"));
                zone.Id = new Guid(ZonesEngineDll.LuaGetString("zone.Id"));
                zone.Description = GetQuoteString(ZonesEngineDll.LuaGetString("zone.Description"));
                zone.Visible = ZonesEngineDll.LuaGetBoolean("zone.Visible");
                try
                {
                    zone.AltText = ZonesEngineDll.LuaGetString("zone.AltText");
                }
                catch { }
                zone.MediaId = GetMediaIdFromMedia("zone.Media.Id");
                zone.IconId = GetMediaIdFromMedia("zone.Icon.Id");

                // for now, just grab the outer rim
                string[] pts = ZonesEngineDll.LuaGetTableKeys("zone.Points");
                foreach (string key2 in pts)
                {
                    string colName = string.Format("zone.Points[{0}]", key2);
                    ZonePoint zp = LuaFunctions.GetZonePoint(colName);
                    zone.ZonePointCollection.Add(zp);
                }


                zone.DistanceRangeUom = (DistanceUom)Enum.Parse(typeof(DistanceUom), ZonesEngineDll.LuaGetString("zone.DistanceRangeUOM"));
                // Both ranges are in the zone's own units, as LuaOutput writes them.
                zone.DistanceRange = ZonesEngineDll.LuaGetNumber("zone.DistanceRange.value");

                zone.OnProximityRangeUom = (DistanceUom)Enum.Parse(typeof(DistanceUom), ZonesEngineDll.LuaGetString("zone.ProximityRangeUOM"));
                zone.OnProximityRange = ZonesEngineDll.LuaGetNumber("zone.ProximityRange.value");

                zone.ShowContainedObjects = (ShowObjectTypes)Enum.Parse(typeof(ShowObjectTypes), ZonesEngineDll.LuaGetString("zone.ShowObjects"));
                zone.SetPositionTo = ZonesEngineDll.LuaGetBoolean("zone.AllowSetPositionTo");
                zone.Active = ZonesEngineDll.LuaGetBoolean("zone.Active");
                zone.OriginalPoint = LuaFunctions.GetZonePoint("zone.OriginalPoint");
                GetCommands(zone, "zone");
                
                string[] allIds = ZonesEngineDll.LuaGetTableKeys("zone.Inventory");
                foreach (string key2 in allIds)
                {
                    string colName = string.Format("zone.Inventory[{0}]", key2);
                    // just add the Guid to allItems, we'll fix that up later
                    Guid guid = new Guid(ZonesEngineDll.LuaGetString(colName + ".Id"));
                    zone.Inventory.Add(guid);
                }

                cart.Zones.Add(zone);
            }
            return allZones.Length;
        }

        /// <summary>
        /// Gets the Item object information from the cartridge class and returns the total number of Items.
        /// </summary>
        /// <param name="?"></param>
        /// <returns></returns>
        private static int GetItems(Cartridge cart)
        {
            ZonesEngineDll.LuaDoString("allItems = cart:GetAllOfType(\"ZItem\")");
            string[] allItems = ZonesEngineDll.LuaGetTableKeys("allItems");
            foreach (string key in allItems)
            {
                if (key.Length < 1) continue; // seen an empty key in the key list before.
                
                ZonesEngineDll.LuaDoString(string.Format("item = allItems[{0}]", key));
                Item item = new Item(ZonesEngineDll.LuaGetString("item.Name"));
                item.Id = new Guid(ZonesEngineDll.LuaGetString("item.Id"));
                item.Description = GetQuoteString(ZonesEngineDll.LuaGetString("item.Description"));
                item.Visible = ZonesEngineDll.LuaGetBoolean("item.Visible");
                try
                {
                    item.AltText = ZonesEngineDll.LuaGetString("item.AltText");
                }
                catch { }
                item.MediaId = GetMediaIdFromMedia("item.Media.Id");
                item.IconId = GetMediaIdFromMedia("item.Icon.Id");
                item.ObjectLocation = LuaFunctions.GetZonePoint("item.ObjectLocation");
                item.Opened = ZonesEngineDll.LuaGetBoolean("item.Opened");
                item.Locked = ZonesEngineDll.LuaGetBoolean("item.Locked");
                GetCommands(item, "item");

                string[] allIds = ZonesEngineDll.LuaGetTableKeys("item.Inventory");
                foreach (string key2 in allIds)
                {
                    string colName = string.Format("item.Inventory[{0}]", key2);
                    // just add the Guid to allItems, we'll fix that up later
                    Guid guid = new Guid(ZonesEngineDll.LuaGetString(colName + ".Id"));
                    item.Inventory.Add(guid);
                }

                cart.Items.Add(item);
            }
            return allItems.Length;
        }

        /// <summary>
        /// default commands are added in InitializeEngine.
        /// this routine handles both default commands and custom commands.
        /// Custom commands don't have an "Id" unlike default commands.
        /// </summary>
        /// <param name="zo"></param>
        /// <param name="luaType"></param>
        private static void GetCommands(ZonesFramework.ZObject zo, string luaType)
        {
            // Each command is read in its own try, so one malformed command is skipped without
            // losing the others. If the Commands table itself is missing, the object simply gets
            // no commands.
            try
            {
                // now add the custom commands

                string[] allIds = ZonesEngineDll.LuaGetTableKeys(luaType + ".Commands");
                foreach (string key in allIds)
                {
                    // Commands are addressed by field name with dot syntax, unlike the bracket
                    // indexing used for the other lists.
                    string colName = string.Format(luaType + ".Commands.{0}", key);
                    try
                    {
                        ZCommand zcmd = new ZCommand();
                        zcmd.Text = ZonesEngineDll.LuaGetString(colName + ".Text");
                        zcmd.CmdWith = ZonesEngineDll.LuaGetBoolean(colName + ".CmdWith");
                        zcmd.Enabled = ZonesEngineDll.LuaGetBoolean(colName + ".Enabled");
                        try
                        {
                            zcmd.EmptyTargetListText = ZonesEngineDll.LuaGetString(colName + ".EmptyTargetListText");
                        }
                        catch
                        {
                            zcmd.EmptyTargetListText = "";
                        }

                        try
                        {
                            // A missing Custom flag defaults to true, and a missing Id to
                            // Guid.Empty.
                            zcmd.Custom = ZonesEngineDll.LuaGetBoolean(colName + ".Custom");
                        }
                        catch
                        {
                            zcmd.Custom = true;
                        }
                        try
                        {
                            zcmd.Id = new Guid(ZonesEngineDll.LuaGetString(colName + ".Id"));
                        }
                        catch
                        {
                            zcmd.Id = Guid.Empty;
                        }

                        try
                        {
                            // If WorksWithAll is missing, the command is treated as applying to
                            // every object.
                            zcmd.WorksWithAll = ZonesEngineDll.LuaGetBoolean(colName + ".WorksWithAll");
                        } catch { zcmd.WorksWithAll = true; }
                        try
                        {
                            zcmd.WorksWithList = new System.Collections.Generic.List<System.Guid>();
                            string[] itemIds = ZonesEngineDll.LuaGetTableKeys(colName + ".WorksWithListIds");
                            foreach (string key2 in itemIds)
                            {
                                string colName2 = string.Format(colName + ".WorksWithListIds[{0}]", key2);
                                string guidStr = ZonesEngineDll.LuaGetString(colName2);
                                zcmd.WorksWithList.Add(new Guid(guidStr));
                            }
                        } catch { zcmd.WorksWithList = new System.Collections.Generic.List<System.Guid>(); }
                        // Commands are attached only to Item, Character or Zone; any other ZObject
                        // reads them but keeps none.
                        if (zo is Item)
                        {
                            ((Item)zo).ZCommands.Add(zcmd);
                        }
                        else if (zo is Character)
                        {
                            ((Character)zo).ZCommands.Add(zcmd);
                        }
                        else if (zo is Zone)
                        {
                            ((Zone)zo).ZCommands.Add(zcmd);
                        }

                    }
                    catch(Exception exp) { string msg = exp.Message; }
                }
            }
            catch { }
        }

        /// <summary>
        /// Gets the ZTask object information from the cartridge class and returns the total number of ZTasks.
        /// </summary>
        /// <param name="?"></param>
        /// <returns></returns>
        private static int GetTasks(Cartridge cart)
        {
            ZonesEngineDll.LuaDoString("allTasks = cart:GetAllOfType(\"ZTask\")");
            string[] allTasks = ZonesEngineDll.LuaGetTableKeys("allTasks");
            foreach (string key in allTasks)
            {
                if (key.Length < 1) continue; // seen an empty key in the key list before.
                
                ZonesEngineDll.LuaDoString(string.Format("task = allTasks[{0}]", key));
                Task task = new Task(ZonesEngineDll.LuaGetString("task.Name"));

                task.Id = new Guid(ZonesEngineDll.LuaGetString("task.Id"));
                task.Description = GetQuoteString(ZonesEngineDll.LuaGetString("task.Description"));
                task.Visible = ZonesEngineDll.LuaGetBoolean("task.Visible");
                try
                {
                    task.AltText = ZonesEngineDll.LuaGetString("task.AltText");
                }
                catch { }
                task.MediaId = GetMediaIdFromMedia("task.Media.Id");
                task.IconId = GetMediaIdFromMedia("task.Icon.Id");
                task.ObjectLocation = LuaFunctions.GetZonePoint("task.ObjectLocation");
                task.CorrectState = (ZonesFramework.Enums.CorrectStates)Enum.Parse(typeof(ZonesFramework.Enums.CorrectStates),
                                                                 ZonesEngineDll.LuaGetString("task.CorrectState"));
                task.Active = ZonesEngineDll.LuaGetBoolean("task.Active");
                task.Complete = ZonesEngineDll.LuaGetBoolean("task.Complete");

                cart.Tasks.Add(task); // add the task found
            }
            return allTasks.Length;
        }

        /// <summary>
        /// Gets the ZTimer object information from the cartridge class and returns the total number of ZTimers.
        /// </summary>
        /// <param name="?"></param>
        /// <returns></returns>
        private static int GetTimers(Cartridge cart)
        {
            ZonesEngineDll.LuaDoString("allTimers = cart:GetAllOfType(\"ZTimer\")");
            string[] allTimers = ZonesEngineDll.LuaGetTableKeys("allTimers");
            foreach (string key in allTimers)
            {
                if (key.Length < 1) continue; // seen an empty key in the key list before.
                
                ZonesEngineDll.LuaDoString(string.Format("timer = allTimers[{0}]", key));
                ZTimer ztimer = new ZTimer(ZonesEngineDll.LuaGetString("timer.Name"));
                ztimer.Id = new Guid(ZonesEngineDll.LuaGetString("timer.Id"));
                ztimer.Description = GetQuoteString(ZonesEngineDll.LuaGetString("timer.Description"));
                ztimer.Visible = ZonesEngineDll.LuaGetBoolean("timer.Visible");
                try
                {
                    ztimer.AltText = ZonesEngineDll.LuaGetString("timer.AltText");
                }
                catch { }
                ztimer.MediaId = GetMediaIdFromMedia("timer.Media.Id");
                ztimer.IconId = GetMediaIdFromMedia("timer.Icon.Id");

                ztimer.TimerType = (TimerTypes)Enum.Parse(typeof(TimerTypes),
                                    ZonesEngineDll.LuaGetString("timer.Type"));

                try 
                {
                    double p = ZonesEngineDll.LuaGetNumber("timer.Duration");
                    // The script holds seconds and the model holds whole milliseconds, truncated.
                    // For example, 2.5 s becomes 2500. Other timer types leave both fields unset.
                    if (ztimer.TimerType == TimerTypes.Countdown)
                    {
                        // for Countdown, it expects an int32 in ms
                        ztimer.Duration = (int)(p*1000);
                    }
                    else if (ztimer.TimerType == TimerTypes.Interval)
                    {
                        // for Interval timer, it expects an int32 in ms
                        ztimer.Interval = (int)(p * 1000);
                    }
                }
                catch
                {
                    // no duration or not supported by player, whatever.
                }
                cart.Timers.Add(ztimer);
            }
            return allTimers.Length;
        }
        
        /// <summary>
        /// Gets the ZInput object information from the cartridge class and 
        /// returns the total number of ZInputs.
        /// </summary>
        /// <param name="?"></param>
        /// <returns></returns>
        private static int GetInputs(Cartridge cart)
        {
            // first get the ZInputs in an array
            ZonesEngineDll.LuaDoString("allInputs = cart:GetAllOfType(\"ZInput\")");
            string[] allInputs = ZonesEngineDll.LuaGetTableKeys("allInputs");
            foreach (string key in allInputs)
            {
                if (key.Length < 1) continue; // seen an empty key in the key list before.
                
                ZonesEngineDll.LuaDoString(string.Format("input = allInputs[{0}]", key));
                ZInput zinput = new ZInput(ZonesEngineDll.LuaGetString("input.Name"));
                zinput.Id = new Guid(ZonesEngineDll.LuaGetString("input.Id"));
                zinput.Description = GetQuoteString(ZonesEngineDll.LuaGetString("input.Description"));
                zinput.Visible = ZonesEngineDll.LuaGetBoolean("input.Visible");
                zinput.MediaId = GetMediaIdFromMedia("input.Media.Id");
                zinput.IconId = GetMediaIdFromMedia("input.Icon.Id");

                zinput.InputType = (InputTypes)Enum.Parse(typeof(InputTypes),
                                    ZonesEngineDll.LuaGetString("input.InputType"));
                // An input without a valid InputVariableId throws and aborts the load.
                zinput.InputVariableId = new Guid(ZonesEngineDll.LuaGetString("input.InputVariableId"));

                try { zinput.Text = ZonesEngineDll.LuaGetString("input.Text"); }
                catch { zinput.Text = ""; }
                string[] itemIds = ZonesEngineDll.LuaGetTableKeys("input.Choices");
                foreach (string key2 in itemIds)
                {
                    string colName = string.Format("input.Choices[{0}]", key2);
                    string guidStr = ZonesEngineDll.LuaGetString(colName);
                    // Choices are stored as the plain strings read from the script.
                    zinput.Choices.Add(guidStr);
                }
                cart.ZInputs.Add(zinput);
            }
            return allInputs.Length;
        }

        /// <summary>
        /// Gets the variable object information from the cartridge class and returns 
        /// the total number of Variables.
        /// </summary>
        /// <param name="?"></param>
        /// <returns></returns>
        private static int GetVariables(Cartridge cart)
        {
            int cnt = 0;
            try
            {
                // Variables are read from the global buildervar table rather than from the
                // cartridge. Any failure discards the count and returns 0, while variables already
                // added stay in the cart.
                string[] allVariables = ZonesEngineDll.LuaGetTableKeys("buildervar");
                foreach (string key in allVariables)
                {
                    if (key.Length < 1) continue; // seen an empty key in the key list before.

                    string colName = "buildervar." + key;
                    ZVariable zvar = new ZVariable(ZonesEngineDll.LuaGetString(colName + ".Name"));
                    zvar.Id = new Guid(ZonesEngineDll.LuaGetString(colName + ".Id"));
                    zvar.Description = GetQuoteString(ZonesEngineDll.LuaGetString(colName + ".Description"));
                    zvar.Type = (VariableTypes)Enum.Parse(typeof(VariableTypes),
                                    ZonesEngineDll.LuaGetString(colName + ".Type"));
                    // Data is always stored as a string, whatever the declared Type.
                    zvar.Data = ((object)ZonesEngineDll.LuaGetString(colName + ".Data"));
                    cart.Variables.Add(zvar);
                }
                cnt = allVariables.Length;
            }
            catch { cnt = 0; }
            return cnt;
        }

        /// <summary>
        /// Gets the ZCharacter object information from the cartridge class and returns
        /// the total number of ZCharacters.
        /// </summary>
        /// <param name="?"></param>
        /// <returns></returns>
        private static int GetCharacters(Cartridge cart)
        {
            ZonesEngineDll.LuaDoString("allChars = cart:GetAllOfType(\"ZCharacter\")");
            string[] allChars = ZonesEngineDll.LuaGetTableKeys("allChars");
            foreach (string key in allChars)
            {
                if (key.Length < 1) continue; // seen an empty key in the key list before.
                
                ZonesEngineDll.LuaDoString(string.Format("char = allChars[{0}]", key));
                Character character = new Character(ZonesEngineDll.LuaGetString("char.Name"));
                character.Id = new Guid(ZonesEngineDll.LuaGetString("char.Id"));
                // Unlike the other object types, character descriptions are not passed through
                // GetQuoteString, so any [[ ]] markers stay in the text.
                character.Description = ZonesEngineDll.LuaGetString("char.Description");
                character.Visible = ZonesEngineDll.LuaGetBoolean("char.Visible");
                try
                {
                    character.AltText = ZonesEngineDll.LuaGetString("char.AltText");
                }
                catch { }
                character.MediaId = GetMediaIdFromMedia("char.Media.Id");
                character.IconId = GetMediaIdFromMedia("char.Icon.Id");
                character.ObjectLocation = LuaFunctions.GetZonePoint("char.ObjectLocation");
                character.Gender = (Gender)Enum.Parse(typeof(Gender),
                                    ZonesEngineDll.LuaGetString("char.Gender"));
                character.Type = (CharacterTypes)Enum.Parse(typeof(CharacterTypes),
                                    ZonesEngineDll.LuaGetString("char.Type"));
                GetCommands(character, "char");

                string[] allIds = ZonesEngineDll.LuaGetTableKeys("char.Inventory");
                foreach (string key2 in allIds)
                {
                    string colName = string.Format("char.Inventory[{0}]", key2);
                    // just add the Guid to allItems, we'll fix that up later
                    Guid guid = new Guid(ZonesEngineDll.LuaGetString(colName + ".Id"));
                    character.Inventory.Add(guid);
                }

                cart.Characters.Add(character);
            }
            return allChars.Length;
        }

        /// <summary>
        /// Gets the ZMedia object information from the cartridge class and returns the total number of ZMedia.
        /// </summary>
        /// <param name="?"></param>
        /// <returns></returns>
        private static int GetCartridgeMedia(Cartridge cart)
        {
            ZonesEngineDll.LuaDoString("allZMedia = cart:GetAllOfType('ZMedia')");
            string[] allMedia = ZonesEngineDll.LuaGetTableKeys("allZMedia");
            
            // If the first key is empty, nothing is added for it. Because the media variable is
            // reused, a later entry that is not a table re-adds the previous ZMedia object, or an
            // empty one if there was none.
            ZMedia media = new ZMedia();
            foreach (string key in allMedia)
            {
                if (key.Length < 1) continue; // seen an empty key in the key list before.
                
                ZonesEngineDll.LuaDoString(string.Format("media = allZMedia[{0}]", key));
                if (ZonesEngineDll.LuaGetType("media") == ZonesEngineDll.LuaVarType.Table)
                {
                    media = new ZMedia(ZonesEngineDll.LuaGetString("media.Name"));
                    try
                    {
                        media.Id = new Guid(ZonesEngineDll.LuaGetString("media.Id"));
                    }
                    catch
                    {
                        // A missing or invalid media Id gets a new random Guid, so any reference
                        // to the old id will not match.
                        media.Id = Guid.NewGuid();
                    }
                    media.Description = ZonesEngineDll.LuaGetString("media.Description");

                    media.AltText = ZonesEngineDll.LuaGetString("media.AltText");

                    // now add all of the resources into our media object
                    string[] allIds = ZonesEngineDll.LuaGetTableKeys("media.Resources");
                    foreach (string key2 in allIds)
                    {
                        string colName = string.Format("media.Resources[{0}]", key2);
                        ZMediaObject zmo = new ZMediaObject();
                        string mtype = ZonesEngineDll.LuaGetString(colName + ".Type");
                        // An unknown resource type throws out of the whole load, because this loop
                        // has no try/catch.
                        zmo.MediaType = (MediaTypes)Enum.Parse(typeof(MediaTypes),
                                                                mtype);
                        zmo.Filename = ZonesEngineDll.LuaGetString(colName + ".Filename");
                        media.ZMediaObjects.Add(zmo);
                    }
                    
                }
                cart.Media.Add(media);
            }
            return allMedia.Length;
        }

        /// <summary>
        /// used to strip off the "[[" and "]]" off the quoted string
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private static string GetQuoteString(string data)
        {
            string retString = data;
            // Every occurrence of [[ or ]] is removed, including ones inside the text. Newlines
            // become CRLF for Windows controls; for example "[[a\nb]]" becomes "a\r\nb".
            retString = retString.Replace("[[", "");
            retString = retString.Replace("]]", "");
            retString = retString.Replace("\n", "\r\n");
            return LuaFunctions.GetEncodedString(retString);
        }

        /// <summary>
        /// This function does nothing at the time.
        /// This function was inserted only to "do the right thing" in the future.
        /// If the ZonesEngine decides in the future to do fancy things, this is the function
        /// that needs modification.
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static string GetEncodedString(string s)
        {
            // Returns the input unchanged; GetQuoteString routes everything through here.
            string ret_string = s;
            return ret_string;
        }
    }
}
