/*
 * Declares no members, so instances carry no state or behaviour.
 */
using System.Windows.Forms;

namespace X3ActivationLibrary.Activation
{
    public class RemoteActivation
    {
    }
}
