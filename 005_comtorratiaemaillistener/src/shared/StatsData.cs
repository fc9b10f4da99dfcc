using System.Collections.Generic;

namespace com.torratia.emaillistener.shared
{
    /// <summary>
    /// Server statistics handed to reply plug-ins (the host fills it through GetServerStatsEvent).
    /// </summary>
    public class StatsData
    {
        public List<KeyValuePair<string, int>> ActionCounterDataList = new List<KeyValuePair<string, int>>();
        public string LogPath;
        public int NumberOfEmails;
        public int NumberOfErrors;
    }
}
