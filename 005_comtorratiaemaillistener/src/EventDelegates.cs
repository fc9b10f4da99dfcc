#region


#endregion

namespace com.torratia.emaillistener
{
    /// <summary>
    /// Holds no state, so constructing it has no side effects.
    /// </summary>
    public class EventDelegates
    {
        public EventDelegates()
        {
        }
    }
}
