/*
 * Lists every Operators value through frmGetEnum and returns the chosen one, typed as Operators,
 * through SelectedOp.
 */
using System;
using ZonesAuthor.scenariobuilder;
using static ZonesFramework.Enums;

namespace ZonesAuthor.templatebuilder
{
    /// <summary>
    /// Picks the operator of a comparison.
    /// </summary>
    public class frmCompareDialog : frmGetEnum
    {
        public frmCompareDialog() : base(Enum.GetValues(typeof(Operators)), "Pick a Comparison")
        {
        }

        public Operators SelectedOp
        {
            // Only meaningful after OK.
            get { return (Operators)SelectedValue; }
        }
    }
}
