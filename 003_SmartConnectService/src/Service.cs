/*
 * The Windows service CTI_SmartConnectService: on start it sets up logging, the data folder and
 * the database, then opens the WCF endpoints; on stop it closes them.
 */
using System;
using System.Data.Entity.Migrations;
using System.IO;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceProcess;
using log4net;
using log4net.Config;

namespace SmartConnectService
{
    public class Service : ServiceBase
    {
        public const string BaseAddress = "http://localhost:55963/CTI_SmartConnectService/";

        static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        ServiceHost restHost;
        ServiceHost duplexHost;
        System.Timers.Timer 生存確認タイマー;
        System.Timers.Timer バックアップタイマー;

        public Service()
        {
            ServiceName = "CTI_SmartConnectService";
        }

        /// <summary>共有データフォルダ (ProgramData) の下のサービスのデータフォルダ</summary>
        public static string DataFolder
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\EVNENIA.JP\光CTIスマートコネクトサービス"; }
        }

        /// <summary>
        /// データフォルダの cti_scs.db (このコンテキストが接続を閉じる)。The service uses no ambient
        /// transactions; Enlist=False keeps one that Mono's WCF leaves on a thread from holding the
        /// database's lock.
        /// </summary>
        public static Model_SCS OpenDatabase()
        {
            return new Model_SCS(new System.Data.SQLite.SQLiteConnection("DATA Source=" + DataFolder + @"\cti_scs.db;Enlist=False"));
        }

        protected override void OnStart(string[] args)
        {
            XmlConfigurator.ConfigureAndWatch(new FileInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log4net.config")));
            logger.Info("サービス開始");

            try
            {
                Directory.CreateDirectory(DataFolder);
                // DBをモデルの最新に合わせる
                new DbMigrator(new Migrations.Configuration()).Update();
                using (var db = OpenDatabase())
                {
                    RestService.初回起動を記録(db);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.ToString());
            }

            try
            {
                restHost = new ServiceHost(typeof(RestService), new Uri(BaseAddress));
                var rest = restHost.AddServiceEndpoint(typeof(IRestService), new WebHttpBinding(), "RestService/");
                rest.Behaviors.Add(new WebHttpBehavior());
                restHost.AddServiceEndpoint(typeof(ISCS_Service), SoapBinding(), "SCS_Service/");
                // .NET reads the [MyBehavior] attribute off RestService; Mono's ServiceHost doesn't.
                if (restHost.Description.Behaviors.Find<MyBehavior>() == null)
                {
                    restHost.Description.Behaviors.Add(new MyBehavior());
                }
                restHost.Open();
                logger.Info("RestService, SCS_Service 開始: " + BaseAddress);
            }
            catch (Exception ex)
            {
                logger.Error(ex.ToString());
            }

            OpenDuplex();

            バックアップタイマー = new System.Timers.Timer(15000);
            バックアップタイマー.Elapsed += (sender, e) => 自動バックアップ.確認();
            バックアップタイマー.Start();

            try
            {
                着信処理.開始();
            }
            catch (Exception ex)
            {
                logger.Error(ex.ToString());
            }
        }

        void OpenDuplex()
        {
            try
            {
                duplexHost = new ServiceHost(typeof(DuplexService), new Uri(BaseAddress + "DuplexService/"));
                duplexHost.AddServiceEndpoint(typeof(IDuplexService), new WSDualHttpBinding(WSDualHttpSecurityMode.None), "");
                duplexHost.Open();
                logger.Info("DuplexService 開始");
            }
            catch (Exception ex)
            {
                // Mono has no WSDualHttpBinding: Open throws NotImplementedException there.
                logger.Error("DuplexService を開けません: " + ex.ToString());
            }
            // クライアントの KeepAlive と同じ 5 分ごと
            生存確認タイマー = new System.Timers.Timer(300000);
            生存確認タイマー.Elapsed += (sender, e) => DuplexService.生存確認();
            生存確認タイマー.Start();
        }

        /// <summary>SOAP for the desktop client, with sizes that let the database file through.</summary>
        public static WSHttpBinding SoapBinding()
        {
            var binding = new WSHttpBinding(SecurityMode.None)
            {
                MaxReceivedMessageSize = int.MaxValue,
                MaxBufferPoolSize = int.MaxValue,
            };
            binding.ReaderQuotas = System.Xml.XmlDictionaryReaderQuotas.Max;
            return binding;
        }

        protected override void OnStop()
        {
            生存確認タイマー?.Stop();
            バックアップタイマー?.Stop();
            try
            {
                着信処理.停止();
            }
            catch (Exception ex)
            {
                logger.Error(ex.ToString());
            }
            Close(duplexHost);
            Close(restHost);
            logger.Info("サービス停止");
        }

        static void Close(ServiceHost host)
        {
            try
            {
                if (host != null && host.State == CommunicationState.Opened)
                {
                    host.Close();
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.ToString());
                host.Abort();
            }
        }
    }
}
