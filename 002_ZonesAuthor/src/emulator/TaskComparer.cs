using System.Collections.Generic;
using Player;

namespace ZonesAuthor.emulator
{
    /// <summary>
    /// Orders tasks by one column, the key: "nameasc" or "namedesc" by name, "iscomplete",
    /// "isactive" or "isvisible" with the tasks that are so first.
    /// </summary>
    public class TaskComparer : IComparer<WigUtils.ZTask>
    {
        private string key;

        public TaskComparer(string key)
        {
            this.key = key;
        }

        public int Compare(WigUtils.ZTask x, WigUtils.ZTask y)
        {
            switch (key)
            {
                case "namedesc":
                    return string.Compare(y.name, x.name);
                case "iscomplete":
                    return y.iscomplete.CompareTo(x.iscomplete);
                case "isactive":
                    return y.isactive.CompareTo(x.isactive);
                case "isvisible":
                    return y.isvisible.CompareTo(x.isvisible);
                default:
                    return string.Compare(x.name, y.name);
            }
        }
    }
}
