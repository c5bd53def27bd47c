/*
 * Clicks a WPF Button from code through its UI Automation invoke pattern, as a user click would.
 */
using System;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;

namespace WpfSmartConnect
{
    public static class ButtonExtensions
    {
        public static void PerformClick(this Button button)
        {
            if (button == null) throw new ArgumentNullException(nameof(button));
            // Typed as IInvokeProvider because the peer implements Invoke explicitly, so the call
            // must go through the interface.
            IInvokeProvider invokeProvider = new ButtonAutomationPeer(button);
            invokeProvider.Invoke();
        }
    }
}
