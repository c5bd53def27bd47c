namespace SmartConnectService
{
    partial class ProjectInstaller
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.serviceProcessInstaller = new System.ServiceProcess.ServiceProcessInstaller();
            this.serviceInstaller = new Verifide.ServiceUtils.ServiceInstallerEx();
            // 
            // serviceProcessInstaller
            // 
            this.serviceProcessInstaller.Account = System.ServiceProcess.ServiceAccount.LocalSystem;
            this.serviceProcessInstaller.Password = null;
            this.serviceProcessInstaller.Username = null;
            // 
            // serviceInstaller
            // 
            ((System.ServiceProcess.ServiceInstaller)this.serviceInstaller).DelayedAutoStart = true;
            ((System.ServiceProcess.ServiceInstaller)this.serviceInstaller).ServiceName = "CTI_SmartConnectService";
            ((System.ServiceProcess.ServiceInstaller)this.serviceInstaller).StartType = System.ServiceProcess.ServiceStartMode.Automatic;
            // 
            // ProjectInstaller
            // 
            this.Installers.AddRange(new System.Configuration.Install.Installer[] {
            this.serviceProcessInstaller,
            this.serviceInstaller});
        }

        private System.ServiceProcess.ServiceProcessInstaller serviceProcessInstaller;
        private Verifide.ServiceUtils.ServiceInstallerEx serviceInstaller;
    }
}
