namespace ZonesAuthor.emulator.controls
{
    /// <summary>
    /// The way to an object: the object detail's finder arrow and distance, with no commands; keys
    /// Back and You See ("back", "yousee").
    /// </summary>
    public class uNavigation : uObjectDetails
    {
        public uNavigation() : base(false, "Back", "You See") { }

        public void SetNavArrow(double bearingDeg, double distMeters)
        {
            SetNavArrow(bearingDeg, distMeters, 0);
        }
    }
}
