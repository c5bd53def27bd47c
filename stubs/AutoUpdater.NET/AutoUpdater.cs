/*
 * Stand-in for Autoupdater.NET (not served here): Start(url) reads the update XML at the URL
 * (<item><version>…</version><url>…</url></item>) and, when it names a newer version than the
 * running program, offers to open its download. It never installs anything itself.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Linq;

namespace AutoUpdaterDotNET
{
    public static class AutoUpdater
    {
        public static void Start(string appCastUrl)
        {
            Task.Run(() =>
            {
                try
                {
                    string xml;
                    using (var web = new WebClient())
                    {
                        xml = web.DownloadString(appCastUrl);
                    }
                    var item = XDocument.Parse(xml).Root;
                    var offered = Version.Parse(item.Element("version").Value.Trim());
                    var running = (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Version;
                    var download = item.Element("url")?.Value.Trim();
                    if (offered > running && !string.IsNullOrEmpty(download)
                        && MessageBox.Show("新しいバージョン " + offered + " があります (現在 " + running + ")。\r\nダウンロードしますか？", "更新", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        Process.Start(download);
                    }
                }
                catch (Exception)
                {
                    // no update information reachable: nothing to offer
                }
            });
        }
    }
}
