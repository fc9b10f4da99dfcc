using global::com.torratia.appupdaterclient.com.torratia.updateservice;

namespace com.torratia.appupdaterclient
{
    /// <summary>
    /// Asks the update service whether a newer version of an application exists and passes the
    /// answer on through NewVersionAvailableEvent.
    /// </summary>
    public class UpdateCheckerClient
    {
        public event NewVersionAvailableCompletedEventHandler NewVersionAvailableEvent;

        public void NewVersionAvailableAsync(string appGuid, string version)
        {
            UpdateService updateService = new UpdateService();
            updateService.NewVersionAvailableCompleted += new NewVersionAvailableCompletedEventHandler(updateService_NewVersionAvailableCompleted);
            updateService.NewVersionAvailableAsync(appGuid, version);
        }

        private void updateService_NewVersionAvailableCompleted(object sender, NewVersionAvailableCompletedEventArgs e)
        {
            NewVersionAvailableCompletedEventHandler handler = NewVersionAvailableEvent;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
