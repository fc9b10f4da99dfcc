/*
 * Registers the program as a Windows service that runs as LocalSystem, using the localized name
 * for both service and display names; RunInstaller(true) lets install tooling find it.
 */
#region

using System.Resources;
using System.Configuration.Install;
using System.ServiceProcess;
using System.ComponentModel;

#endregion

namespace com.torratia.emaillistener
{
    [RunInstaller(true)]
    public class ProjectInstaller : Installer
    {
        private IContainer components;
        private ServiceProcessInstaller serviceProcessInstaller1;
        private ServiceInstaller serviceInstaller1;

        public ProjectInstaller()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both installers are added to Installers, so the process account and the service entry
        /// install together.
        /// </summary>
        private void InitializeComponent()
        {
            serviceProcessInstaller1 = new ServiceProcessInstaller();
            serviceInstaller1 = new ServiceInstaller();

            serviceProcessInstaller1.Account = ServiceAccount.LocalSystem;
            serviceProcessInstaller1.Password = null;
            serviceProcessInstaller1.Username = null;
            serviceInstaller1.ServiceName = Localizer.Data.MailListenerEmailService;
            serviceInstaller1.DisplayName = Localizer.Data.MailListenerEmailService;
            this.Installers.AddRange(new Installer[]
            {this.serviceProcessInstaller1, this.serviceInstaller1});
        }
    }
}
