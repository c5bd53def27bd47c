/*
 * Application class: configures log4net from log4net.config beside the exe and writes a debug log
 * entry when the Windows session ends; the main window and this handler are wired from the XAML.
 */
using System.Windows;
using System.Reflection;

using log4net;
using log4net.Config;

namespace WpfSmartConnect
{
    /// <summary>
    /// App.xaml の相互作用ロジック
    /// </summary>
    public partial class App : Application
    {
        private log4net.ILog logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private void Application_SessionEnding(object sender, SessionEndingCancelEventArgs e)
        {
            logger.Debug("アプリケーション強制終了");
        }

        public App()
        {
            XmlConfigurator.ConfigureAndWatch(new System.IO.FileInfo(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "log4net.config")));
        }
    }
}
