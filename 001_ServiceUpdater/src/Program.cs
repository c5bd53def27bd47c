/*
 * Starts or stops one Windows service from the command line, with the second argument, ON or OFF
 * in any letter case, choosing the action.
 */
using System;
using System.ServiceProcess;

namespace ServiceUpdater
{
    class Program
    {
        static void Main(string[] args)
        {
            // Missing arguments or service errors throw, and the empty catch ends the program
            // silently.
            try
            {
                if (args[0] == "CTI_SmartConnectService")
                {
                    using (ServiceController sc = new ServiceController(args[0]))
                    {
                        sc.Refresh();
                        // Pending states match neither branch, so nothing happens; Stop and Start
                        // return without waiting for the new state.
                        if (sc.Status == ServiceControllerStatus.Running && args[1].ToUpper() == "OFF")
                        {
                            sc.Stop();
                        }
                        else if(sc.Status == ServiceControllerStatus.Stopped && args[1].ToUpper() == "ON")
                        {
                            sc.Start();
                        }
                    }
                }
            }
            catch
            {
            }
        }
    }
}
