/*
 * Carries a TrialActivation object and a failed-check flag to subscribers; both are set once in
 * the constructor and exposed read-only, so handlers cannot change them.
 */
using System;


namespace X3ActivationLibrary.Activation.Events
{
    public class EventTrialMonitorArgs : EventArgs
    {
        public TrialActivation TrialActivationObject
        {
            get { return mTrialActivationObject; }
        }
        public bool FailedCheck
        {
            get { return mFailedCheck; }
        }

        private TrialActivation mTrialActivationObject;
        private bool mFailedCheck;
        public EventTrialMonitorArgs(TrialActivation pObject, bool pFailedCheck)
        {
            mTrialActivationObject = pObject;
            mFailedCheck = pFailedCheck;
        }
    }

}
