using Jalletra.Wherigo.ZonesEngine;
using Player;
using Player.Controls;

namespace ZonesAuthor.emulator.controls
{
    /// <summary>
    /// The Player's cartridge details, bound from the open cartridge's header; Play gives "play".
    /// </summary>
    public class uCartridgeDetails : uCartridgeDetail
    {
        public delegate void ButtonEventHandler(string button);
        public new event ButtonEventHandler OnButtonEvent;

        public uCartridgeDetails()
        {
            base.OnButtonEvent += delegate { if (OnButtonEvent != null) OnButtonEvent("play"); };
        }

        /// <summary>
        /// Shows the header as the Player's list reads it, with no distance known ("?").
        /// </summary>
        public void BindCart(ZonesEngineDll.CartridgeHeader header)
        {
            BindObject(new uCartridgeList.CartHeaderData { cartName = header.CartridgeName, cartDescription = header.CartridgeDescription,
                activity = header.ActivityName, activityType = header.Activity, startingLocation = header.StartingLocation,
                username = header.PlayerName, targetdevice = header.TargetDevice, version = header.Version,
                pic = WigUtils.GetMedia(header.MediaRecordIdx), distFt = -1, dir = "?" });
        }
    }
}
