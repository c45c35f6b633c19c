/*
 * The Player's object list, fed from four lists held here. Setting any list, or calling SetItems,
 * rebuilds only the list named by listType. Locations come as finished YouSeeItem rows. The other
 * three come as object indices, and each call reads their details from the engine. objIdx turns
 * the selected row back into an engine index for the soft-key handlers.
 */
using System.Collections.Generic;
using Jalletra.Wherigo.ZonesEngine;
using Player;

namespace ZonesAuthor.emulator.controls
{
    /// <summary>
    /// The Player's object list fed with the emulator's object indices; keys Back, Action and Go To
    /// ("back", "action", "goto").
    /// </summary>
    public class uObjectList : Player.Controls.uObjectList
    {
        public enum ListType { YouSee, Tasks, Inventory, Locations }
        public delegate void ButtonEventHandler(string button);
        public event ButtonEventHandler OnButtonEvent;

        private ListType m_listType;
        /// <summary>
        /// Holds ready-made rows, unlike the three lists below, which hold indices looked up in
        /// SetItems.
        /// </summary>
        private List<WigUtils.YouSeeItem> m_locationItems = new List<WigUtils.YouSeeItem>();
        private List<short> m_youSeeItems = new List<short>();
        private List<short> m_inventoryItems = new List<short>();
        private List<short> m_taskItems = new List<short>();

        public uObjectList()
        {
            SoftKeys.Add(this, button => { if (OnButtonEvent != null) OnButtonEvent(button); }, "Back", "Action", "Go To");
        }

        public ListType listType
        {
            get { return m_listType; }
            // CatType gets the lower-case enum name, so Locations gives "locations". Setting the
            // type does not rebuild the list; a list setter or SetItems must follow.
            set { m_listType = value; CatType = value.ToString().ToLower(); }
        }

        public string heading
        {
            get { return lblHeading.Text; }
            set { lblHeading.Text = value; }
        }

        // Each list is kept whatever the type shown, and shown at once when it is the one.
        public List<WigUtils.YouSeeItem> LocationItems { set { m_locationItems = value; SetItems(); } }
        public List<short> YouSeeItems { set { m_youSeeItems = value; SetItems(); } }
        public List<short> InventoryItems { set { m_inventoryItems = value; SetItems(); } }
        public List<short> TaskItems { set { m_taskItems = value; SetItems(); } }

        /// <summary>
        /// The index of the object on the selected row, -1 with none.
        /// </summary>
        public short objIdx
        {
            get
            {
                // A disabled row counts as no selection, so the caller gets -1 just as with
                // nothing selected.
                if (SelectedPanel == null || !SelectedPanel.Enabled)
                    return -1;
                object o = SelectedPanel.Tag;
                // The tag is tried as YouSeeItem, then ZTask, and anything else is read as
                // ZInventoryItem. These are the three row types SetItems builds.
                return o is WigUtils.YouSeeItem ? ((WigUtils.YouSeeItem)o).idx : o is WigUtils.ZTask ? ((WigUtils.ZTask)o).idx : ((WigUtils.ZInventoryItem)o).idx;
            }
        }

        /// <summary>
        /// Shows the list of the type, reading name, description, icon and place of each object.
        /// </summary>
        public void SetItems()
        {
            switch (m_listType)
            {
                case ListType.Locations:
                    // Passed on as given, with no engine lookups.
                    Locations = m_locationItems;
                    break;
                case ListType.YouSee:
                    // Each index is looked up at this call, so distance and bearing are as of this
                    // rebuild and grow stale until SetItems runs again.
                    YouSeeList = m_youSeeItems.ConvertAll(i =>
                    {
                        ZonesEngineDll.ZObjectDetails d = ZonesEngineDll.GetZObjectDetails(i);
                        return new WigUtils.YouSeeItem { idx = i, name = ZonesEngineDll.GetZObjectName(i), desc = ZonesEngineDll.GetZObjectDescription(i),
                            distmeters = d.CurrentDistanceInMeters, bearingdegrees = d.CurrentBearingInDegrees, iconObjIdx = d.IconObjectIdx,
                            mediaIdx = d.MediaObjectIdx, type = ZonesEngineDll.GetZonesObjectType(i).ToString() };
                    });
                    break;
                case ListType.Inventory:
                    // Only the icon comes from the object details here; distance and bearing are
                    // not read for inventory.
                    Inventory = m_inventoryItems.ConvertAll(i => new WigUtils.ZInventoryItem { idx = i, name = ZonesEngineDll.GetZObjectName(i),
                        desc = ZonesEngineDll.GetZObjectDescription(i), iconIdx = ZonesEngineDll.GetZObjectDetails(i).IconObjectIdx });
                    break;
                case ListType.Tasks:
                    Tasks = m_taskItems.ConvertAll(i =>
                    {
                        // Completion, active and visible flags come from the task details, not the
                        // object details used for the other lists.
                        ZonesEngineDll.ZTaskDetails t = ZonesEngineDll.GetTaskDetails(i);
                        return new WigUtils.ZTask { idx = i, name = ZonesEngineDll.GetZObjectName(i), desc = ZonesEngineDll.GetZObjectDescription(i),
                            iscomplete = t.IsComplete, isactive = t.IsActive, isvisible = t.IsVisible };
                    });
                    break;
            }
        }

        /// <summary>
        /// Sets the base control's StatusText, unlike the other screens, which write to the Label
        /// returned by SoftKeys.Add.
        /// </summary>
        public void SetStatusText(string text) { StatusText = text; }
    }
}
