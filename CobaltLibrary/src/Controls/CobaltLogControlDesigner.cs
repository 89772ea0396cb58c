/*
 * A parent-control designer whose GetHitTest always returns false, so the control never takes
 * design-time mouse clicks.
 */
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace CobaltLibrary.Controls
{
    class CobaltLogControlDesigner : ParentControlDesigner
    {
        protected override bool GetHitTest(System.Drawing.Point point)
        {
            return false;
        }
    }
}
