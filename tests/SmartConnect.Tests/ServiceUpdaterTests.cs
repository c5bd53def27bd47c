/*
 * Runs the built ServiceUpdater.exe under mono with given arguments; an unrelated service name and
 * an empty argument list must both end with exit code 0.
 */
using System.Diagnostics;
using System.IO;
using Xunit;

namespace SmartConnect.Tests
{
    public class ServiceUpdaterTests
    {
        static int Run(string args)
        {
            var exe = Path.Combine(RunningService.RepoRoot, "001_ServiceUpdater", "bin", "Release", "net48", "ServiceUpdater.exe");
            var process = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + args) { UseShellExecute = false });
            // Fails after 30 seconds if the updater is still running, before ExitCode is read.
            Assert.True(process.WaitForExit(30000));
            return process.ExitCode;
        }

        [Theory]
        [InlineData("OtherService OFF")]
        [InlineData("")]
        public void OtherNameOrNoArgumentsEndsQuietly(string args)
        {
            Assert.Equal(0, Run(args));
        }
    }
}
