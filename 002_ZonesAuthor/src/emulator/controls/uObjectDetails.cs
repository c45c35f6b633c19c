/*
 * The Player's object detail screen with a soft-key bar. Both the action button and a sub-action
 * are reported to listeners as "action", and the keys by their own names. BindObject reads the
 * object's media, name and description from the engine. It loads the command list only when the
 * commands flag is set, which uNavigation turns off.
 */
using System;
using Jalletra.Wherigo.ZonesEngine;
using Player.Controls;

namespace ZonesAuthor.emulator.controls
{
    /// <summary>
    /// The Player's object detail bound by object index; its command button gives "action", the Back
    /// key "back".
    /// </summary>
    public class uObjectDetails : uObjectDetail
    {
        public delegate void ButtonEventHandler(string button);
        public event ButtonEventHandler OnButtonEvent;
        private readonly bool commands;

        public uObjectDetails() : this(true, "Back") { }

        protected uObjectDetails(bool commands, params string[] keys)
        {
            this.commands = commands;
            SoftKeys.Add(this, Raise, keys);
            OnActionButtonEvent += delegate { Raise("action"); };
            // Mapped to the same name as the action button, so a listener cannot tell the two
            // apart.
            OnSubActionEvent += delegate { Raise("action"); };
        }

        private void Raise(string button)
        {
            if (OnButtonEvent != null)
                OnButtonEvent(button);
        }

        public short ObjectIdx
        {
            get { return objIdx; }
        }

        public void BindObject(short idx)
        {
            ZonesEngineDll.ZObjectDetails d = ZonesEngineDll.GetZObjectDetails(idx);
            BindObject(idx, d.MediaObjectIdx, ZonesEngineDll.GetZObjectDescription(idx), ZonesEngineDll.GetZObjectName(idx), 0);
            // Only with commands set; uNavigation passes false, so its screen shows no commands.
            if (commands)
                GetCommands();
        }
    }
}
