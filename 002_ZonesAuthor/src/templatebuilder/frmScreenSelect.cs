using System;
using ZonesAuthor.scenariobuilder;

namespace ZonesAuthor.templatebuilder
{
    /// <summary>
    /// Picks one of the player's screens by the name the Lua event builder translates
    /// (TranslateActionToLua, "showscreen").
    /// </summary>
    public class frmScreenSelect : frmGetEnum
    {
        public frmScreenSelect()
            : base(new string[] { "mainscreen", "inventoryscreen", "itemsscreen", "locationsscreen", "tasksscreen" }, "Pick a Screen")
        {
        }

        public frmScreenSelect(string screen) : this()
        {
            cboValues.SelectedItem = screen;
        }

        public object SelectedScreen
        {
            get { return SelectedValue; }
        }
    }
}
