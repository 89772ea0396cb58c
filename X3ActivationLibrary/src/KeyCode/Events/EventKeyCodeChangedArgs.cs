/*
 * Carries a key code string and its validity flag as the payload of a key-code change event. Both
 * values are fixed at construction and exposed read-only.
 */
using System;
using System.Windows.Forms;

namespace X3ActivationLibrary.KeyCode.Events
{
    /// <summary>
    /// Event arguments for the <see cref="KeyCodeControl.EventKeyCodeChanged">OnChange Event</see>.
    /// </summary>
    public class EventKeyCodeChangedArgs : EventArgs
    {
        /// <summary>
        /// Returns the key code changed.
        /// </summary>
        public string KeyCode
        {
            get{return mKeyCode;}
        }
        /// <summary>
        /// Returns false if the license key is invalid.
        /// </summary>
        public bool Valid
        {
            get{return mValid;}
        }

        /// <summary>
        /// The empty default is always overwritten by the constructor, so this holds whatever
        /// string the caller passed, including null.
        /// </summary>
        private string mKeyCode = "";
        private bool mValid;

        /// <summary>
        /// Full constructor.
        /// </summary>
        /// <param name="pKeyCode">The full license key code changed.</param>
        /// <param name="pValid">License key validation state.</param>
        public EventKeyCodeChangedArgs(string pKeyCode, bool pValid)
        {
            mKeyCode = pKeyCode;
            mValid = pValid;
        }
    }
}
