using System;
using System.ComponentModel;
using System.IO;
using System.Threading;
using com.torratia.common.Properties;

namespace com.torratia.appupdaterclient.com.torratia.updateservice
{
    public delegate void NewVersionAvailableCompletedEventHandler(object sender, NewVersionAvailableCompletedEventArgs e);

    /// <summary>
    /// Result of UpdateService.NewVersionAvailable: Result is true when a newer version exists,
    /// newVersion and updatePath describe it. Reading them after an error throws, as in any
    /// asynchronous result, so Error is checked first.
    /// </summary>
    public class NewVersionAvailableCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal NewVersionAvailableCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public bool Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }

        public string newVersion
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[1]));
            }
        }

        public string updatePath
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[2]));
            }
        }
    }

    /// <summary>
    /// Client of the maker's update service. The call runs on a worker thread and the completed
    /// event comes back on the caller's synchronization context (the UI thread of a form).
    /// </summary>
    public class UpdateService
    {
        public event NewVersionAvailableCompletedEventHandler NewVersionAvailableCompleted;

        public UpdateService()
        {
            this.Url = Settings.Default.UpdateServiceUrl;
        }

        public string Url { get; set; }

        public void NewVersionAvailableAsync(string appGuid, string version)
        {
            AsyncOperation asyncOperation = AsyncOperationManager.CreateOperation(null);
            ThreadPool.QueueUserWorkItem(delegate(object state)
            {
                object[] results = new object[] { false, null, null };
                Exception error = null;
                try
                {
                    string newVersion;
                    string updatePath;
                    string url = Path.IsPathRooted(this.Url) || this.Url.Contains("://") ? this.Url : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, this.Url);
                    bool result = new global::com.torratia.updateservice.UpdateService(url).NewVersionAvailable(appGuid, version, out newVersion, out updatePath);
                    results = new object[] { result, newVersion, updatePath };
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                asyncOperation.PostOperationCompleted(delegate(object arg)
                {
                    NewVersionAvailableCompletedEventHandler handler = this.NewVersionAvailableCompleted;
                    if (handler != null)
                    {
                        handler(this, new NewVersionAvailableCompletedEventArgs(results, error, false, null));
                    }
                }, null);
            });
        }
    }
}
