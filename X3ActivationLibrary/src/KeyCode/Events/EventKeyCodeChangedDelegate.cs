/*
 * Signature for handlers that take one EventKeyCodeChangedArgs argument and return nothing.
 */
using X3ActivationLibrary.KeyCode.Events;


namespace X3ActivationLibrary.KeyCode.Events
{
    public delegate void EventKeyCodeChangedDelegate(EventKeyCodeChangedArgs Args);
}
