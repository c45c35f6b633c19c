using System;
using System.Collections;
using System.Linq;
using Player;

namespace ZonesAuthor.emulator.controls
{
    /// <summary>
    /// The game menu: the Player's, with the emulator's row numbers and a Menu key ("menu").
    /// </summary>
    public class uWigGame : Player.Controls.uWigGame
    {
        public delegate void ButtonEventHandler(string button);
        public event ButtonEventHandler OnButtonEvent;

        /// <summary>
        /// The Player's row of each emulator row: 0 You See, 1 Tasks, 2 Inventory, 3 Locations.
        /// </summary>
        static readonly int[] Rows = { 1, 3, 2, 0 };

        public uWigGame()
        {
            SoftKeys.Add(this, button => { if (OnButtonEvent != null) OnButtonEvent(button); }, "Menu");
        }

        /// <summary>
        /// Wraps as the emulator steps it: -1 is Locations, 4 is You See.
        /// </summary>
        public new int idx
        {
            get { return Array.IndexOf(Rows, base.idx); }
            set { base.idx = Rows[(value + 4) % 4]; }
        }

        /// <summary>
        /// Shows at most three of the names under a category of the emulator's rows, with count.
        /// </summary>
        public void SetCatInfo(int cat, int count, ArrayList names)
        {
            var items = names.Cast<string>().Select(n => new WigUtils.YouSeeItem { name = n }).ToList();
            switch (cat)
            {
                case 0: YouSeeList = items; YouSeeCount = count; break;
                case 1: Tasks = items.Select(i => new WigUtils.ZTask { name = i.name }).ToList(); TaskCount = count; break;
                case 2: Inventory = items.Select(i => new WigUtils.ZInventoryItem { name = i.name }).ToList(); InventoryCount = count; break;
                case 3: Locations = items; LocationsCount = count; break;
            }
        }

        public void SetMyLocation(string name) { MyLocation = name; }

        public void SetStatusText(string text) { StatusText = text; }
    }
}
