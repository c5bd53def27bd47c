/*
 * Wraps one Windows Forms tray icon for a WPF program. The constructor loads the icon from a
 * resource URI, sets the tooltip text, hooks a right mouse-up to open the current WPF ContextMenu
 * at the pointer, and then shows the icon.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace NotifyIcon
{
    /// <summary>
    /// The tray icon: a Windows Forms NotifyIcon with the given icon and tooltip that opens a WPF
    /// ContextMenu on a right click.
    /// </summary>
    public class NotifyIconEx : IDisposable
    {
        /// <summary>
        /// Owned by this wrapper and released by Dispose.
        /// </summary>
        readonly System.Windows.Forms.NotifyIcon icon = new System.Windows.Forms.NotifyIcon();

        public NotifyIconEx(Uri iconUri, string text, ContextMenu menu)
        {
            // iconUri must name a resource that GetResourceStream can find; the stream is closed
            // once the Icon has been built from it.
            using (var stream = Application.GetResourceStream(iconUri).Stream)
            {
                icon.Icon = new System.Drawing.Icon(stream);
            }
            icon.Text = text;
            ContextMenu = menu;
            icon.MouseUp += (sender, e) =>
            {
                // ContextMenu is read at click time, so a menu assigned later is the one used, and
                // a null menu makes a right click do nothing.
                if (e.Button == System.Windows.Forms.MouseButtons.Right && ContextMenu != null)
                {
                    ContextMenu.Placement = PlacementMode.MousePoint;
                    ContextMenu.IsOpen = true;
                }
            };
            icon.Visible = true;
        }

        public ContextMenu ContextMenu { get; set; }

        public bool Visible
        {
            get { return icon.Visible; }
            set { icon.Visible = value; }
        }

        public void ShowBalloonTip(int timeout, string title, string text, ToolTipIconEx iconKind)
        {
            // The enum is cast by its numeric value, so the ToolTipIconEx members must keep the
            // same numbers as ToolTipIcon.
            icon.ShowBalloonTip(timeout, title, text, (System.Windows.Forms.ToolTipIcon)iconKind);
        }

        public void Dispose()
        {
            icon.Dispose();
        }
    }
}
