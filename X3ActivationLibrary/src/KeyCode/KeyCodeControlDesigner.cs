using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace X3ActivationLibrary.KeyCode
{
    /// <summary>
    /// Designer for the KeyCodeControl.
    /// </summary>
    internal class KeyCodeControlDesigner : ParentControlDesigner
    {
        /// <summary>
        /// Gets a value indicating the rules that determine what
        /// operations the designer host allows for the control.
        /// </summary>
        /// <returns>The bitwise combination of <see cref="T:System.Windows.Forms.Design.SelectionRules"></see> values.</returns>
        public override System.Windows.Forms.Design.SelectionRules SelectionRules
        {
            get{ return SelectionRules.Moveable | SelectionRules.Visible; }
        }
        
        /// <summary>
        /// Indicates whether a mouse click at the specified point should be
        /// handled by the control.
        /// </summary>
        /// <param name="point">A <see cref="T:System.Drawing.Point"></see> indicating the position at which
        /// the mouse was clicked in screen coordinates.</param>
        /// <returns>true if a click at the specified point is to be handled by the control;
        /// otherwise, false.</returns>
        protected override bool GetHitTest(Point point)
        {
            return false;
        }
    }
}
