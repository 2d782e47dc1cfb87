/*
 * Tests SvrManager by writing service keys straight into HKLM\SYSTEM\ControlSet001\Services rather
 * than installing real services. Each test uses its own BWMobileService name so the tests cannot
 * see each other's keys. Every test removes its keys in a finally block, so a failed assertion
 * leaves no key behind.
 */
using System.Collections.Generic;
using System.Threading;
using Microsoft.Win32;
using MILELOR.V9VIP.Install;
using Xunit;

namespace MobileHrm.Install.v9vip.Tests
{
    public class SvrManagerTests
    {
        private const string Services = @"SYSTEM\ControlSet001\Services\";

        /// <summary>
        /// ServiceName is written because the service listing takes the name from this value rather
        /// than from the key name. DisplayName, Description and ImagePath become SvrName,
        /// SvrDescription and SvrPath.
        /// </summary>
        private static void Register(string name, string path)
        {
            RegistryKey key = Registry.LocalMachine.CreateSubKey(Services + name);
            key.SetValue("ServiceName", name);
            key.SetValue("DisplayName", name + " display");
            key.SetValue("Description", "BW mobile HR service");
            key.SetValue("ImagePath", path);
            key.Flush();
            key.Close();
        }

        [Fact]
        public void GetSvrInfoListsOnlyBWMobileServices()
        {
            Register("BWMobileServiceList", @"C:\BW\list.exe");
            Register("OtherServiceList", @"C:\BW\other.exe");
            try
            {
                List<string> lines = new List<string>();
                foreach (SvrInfomation info in SvrManager.GetSvrInfo())
                {
                    lines.Add(info.SvrName + "|" + info.SvrState + "|" + info.SvrDescription + "|" + info.SvrPath);
                }
                // SvrName is the DisplayName, not the key name. SvrState is Stopped because that
                // is the only status the ServiceController in stubs reports.
                Assert.Contains(@"BWMobileServiceList display|Stopped|BW mobile HR service|C:\BW\list.exe", lines);
                // OtherServiceList has a valid ImagePath but is still left out, so the selection
                // is by service name.
                Assert.DoesNotContain(lines, delegate(string line) { return line.StartsWith("OtherServiceList"); });
            }
            finally
            {
                // Passing false means no exception when a key is missing, so cleanup also works
                // after the code under test has deleted it.
                Registry.LocalMachine.DeleteSubKeyTree(Services + "BWMobileServiceList", false);
                Registry.LocalMachine.DeleteSubKeyTree(Services + "OtherServiceList", false);
            }
        }

        [Fact]
        public void ExistsMatchesThePathInAnyCase()
        {
            Register("BWMobileServiceExists", @"C:\BW\Exists.exe");
            try
            {
                // Exists finds a service by its ImagePath and ignores case. GetServicePath gives
                // an empty string, not null, for an unknown service.
                Assert.True(SvrManager.Exists(@"c:\bw\EXISTS.EXE"));
                Assert.False(SvrManager.Exists(@"C:\BW\unknown.exe"));
                Assert.Equal("", SvrManager.GetServicePath("BWMobileServiceUnknown"));
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKeyTree(Services + "BWMobileServiceExists", false);
            }
        }

        [Fact]
        public void UninstallServiceRemovesTheService()
        {
            Register("BWMobileServiceUninstall", @"C:\BW\uninstall.exe");
            try
            {
                // The path is passed in double quotes here, while Exists gets it bare. Removal is
                // awaited for up to 100 tries of 200 ms, which is 20 s.
                SvrManager.UninstallService("\"C:\\BW\\uninstall.exe\"");
                for (int i = 0; i < 100 && SvrManager.Exists(@"C:\BW\uninstall.exe"); i++)
                {
                    Thread.Sleep(200);
                }
                Assert.False(SvrManager.Exists(@"C:\BW\uninstall.exe"));
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKeyTree(Services + "BWMobileServiceUninstall", false);
            }
        }
    }
}
