/*
 * Registers the service with Windows at install time and starts it as soon as installation
 * commits.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;
using Verifide.ServiceUtils;

namespace SmartConnectService
{
    [RunInstaller(true)]
    public partial class ProjectInstaller : Installer
    {
        public ProjectInstaller()
        {
            InitializeComponent();
            // Set after InitializeComponent, since serviceInstaller only exists once that call has
            // run.
            serviceInstaller.Description = "光CTIスマートコネクトサービス（daltezo　EVNENIA.JP）";
        }

        public override void Commit(IDictionary mySavedState)
        {
            base.Commit(mySavedState);

            // インストールが終わると同時にサービスを開始させる
            ServiceController sc = new ServiceController();
            // Must match the ServiceName set in InitializeComponent, or Start targets a missing
            // service.
            sc.ServiceName = "CTI_SmartConnectService";
            // If Start throws, Close is skipped and the exception leaves Commit.
            sc.Start();
            sc.Close();
        }
    }
}
