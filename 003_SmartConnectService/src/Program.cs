/*
 * Holds the service process entry point and the duplex WCF contract through which desktop clients
 * register for call alerts and then receive pushed messages and incoming-call details.
 */
using System.ServiceProcess;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Windows.Forms;
using System.Linq;
using System.Timers;
using System.Data.Entity;
using log4net;
using log4net.Config;
using MimeKit;
using MailKit.Net.Smtp;
using MailKit.Net.Imap;
using MailKit.Security;
using MailKit.Search;
using Newtonsoft.Json;
using MailKit.Net.Pop3;
using System.Management;
using System.Data.Entity.Migrations;
using System.Data.SqlClient;

namespace SmartConnectService
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        static void Main(string[] args)
        {
            ServiceBase[] ServicesToRun = new ServiceBase[]
            {
                new Service()
            };
            // Run blocks until the Service Control Manager stops the services in the array.
            ServiceBase.Run(ServicesToRun);
        }
    }

    /// <summary>
    /// SessionMode.Required gives each client its own session, so a callback goes back over the
    /// channel of the client that opened it; the binding must therefore support sessions.
    /// </summary>
    [ServiceContract(Namespace = "http://localhost:55963/CTI_SmartConnectService/DuplexService/", SessionMode = SessionMode.Required, CallbackContract = typeof(IDuplexService_Callback))]
    public interface IDuplexService
    {
        /// <summary>
        /// Every operation here is one-way: the client does not wait for a reply, and a fault in
        /// the service is not reported back to the caller.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void Regist(string name);

        [OperationContract(IsOneWay = true)]
        void UnRegist(string name);

        [OperationContract(IsOneWay = true)]
        void KeepAlive(string name);
    }

    /// <summary>
    /// The client implements these one-way methods, and the service calls them to push text
    /// messages and the details of an incoming call.
    /// </summary>
    public interface IDuplexService_Callback
    {
        [OperationContract(IsOneWay = true)]
        void SendData(string title, string msg);

        [OperationContract(IsOneWay = true)]
        void Notify_CommandCall(string tyakusin_nichiji, string from, string to, long kokyaku_id, string kokyaku_name, string tantou_name, string syubetsu);

        [OperationContract(IsOneWay = true)]
        void Notify_URLCall(string tyakusin_nichiji, string from, string to, long kokyaku_id, string kokyaku_name, string tantou_name, string syubetsu);
    }
}
