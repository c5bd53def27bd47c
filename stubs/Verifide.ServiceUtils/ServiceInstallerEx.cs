/*
 * Stand-in for Verifide.ServiceUtils.ServiceInstallerEx, a library that is not served here.
 * The service's installer only sets the ServiceInstaller members on it, so it is a plain
 * ServiceInstaller.
 */
using System.ServiceProcess;

namespace Verifide.ServiceUtils
{
    public class ServiceInstallerEx : ServiceInstaller
    {
    }
}
