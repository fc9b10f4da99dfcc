namespace com.torratia.eftp.server {
    /// <summary>
    /// While the monitor is not Running, each message handled is cancelled.
    /// </summary>
    public enum ServiceStatusType {
        Stopped,
        Running,
        Paused
    }

    public enum ServiceCommandType {
        Start,
        Stop,
        Pause
    }

    /// <summary>
    /// Expanded shows the email log beside the counters; Collapsed shows the counters only.
    /// </summary>
    public enum WindowFormStateType {
        Expanded,
        Collapsed
    }

    public enum FilterRulesModeType {
        New,
        Edit
    }

    public enum EmailActionType {
        Print,
        Save,
        Run
    }
}
