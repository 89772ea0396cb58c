/*
 * Signature for handlers that receive trial-monitor results as EventTrialMonitorArgs.
 */
using System.Windows.Forms;


using X3ActivationLibrary.Activation.Events;


namespace X3ActivationLibrary.Activation.Events
{
    public delegate void EventTrialMonitorDelegate(EventTrialMonitorArgs Args);
}
