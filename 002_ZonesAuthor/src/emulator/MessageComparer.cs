/*
 * Orders emulator engine messages by id, highest first, because y's id is compared against x's.
 */
using System;
using System.Collections;

namespace ZonesAuthor.emulator
{
    public class MessageComparer : IComparer
    {

        #region IComparer Members

        public int Compare(object x, object y)
        {
            frmEmulator.EngineMessage xx = (frmEmulator.EngineMessage)x;
            frmEmulator.EngineMessage yy = (frmEmulator.EngineMessage)y;
            return yy.id.CompareTo(xx.id);
        }

        #endregion IComparer Members     
    }
}
