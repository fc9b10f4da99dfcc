using System;

namespace com.torratia.eftp.server {
    /// <summary>
    /// Monitor raises these to its ActionCounter controls: Update adds args.Counter to the
    /// counter whose ActionID matches, Reset zeroes them all.
    /// </summary>
    public delegate void UpdateActionCounterEvent(object source, CounterArgs args);
    public delegate void ResetActionCounterEvent(object source, CounterArgs args);

    /// <summary>
    /// ActionRowItem's Add passes its button as source, Remove passes the row itself.
    /// </summary>
    public delegate void AddActionEvent(object source, ActionArgs args);
    public delegate void RemoveActionEvent(object source, ActionArgs args);

    /// <summary>
    /// MatchRowItem's Add passes its button as source, Remove passes the row itself.
    /// </summary>
    public delegate void AddFilterMatchEvent(object source, EventArgs args);
    public delegate void RemoveFilterMatchEvent(object source, FilterArgs args);

    public delegate void EnableDisableMatchRowItemEvent(object source, EnableArgs args);
    public delegate void FilterActionItemChangeEvent(object source, EventArgs args);
    public delegate void AddRuleEvent(object sender, EventArgs e);

    /// <summary>
    /// Raised when the user closes the trace window, which only hides it.
    /// </summary>
    public delegate void TraceWindowClosingEvent(object source, EventArgs args);
}
