// Stand-in for the .NET Framework's InstallUtil.exe, which this machine lacks:
// "InstallUtil /u <program>" deletes the service keys whose ImagePath names that program.
using System;
using Microsoft.Win32;

namespace InstallUtil
{
    public class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 2 || args[0] != "/u")
            {
                Console.Error.WriteLine("usage: InstallUtil /u <program>");
                return 2;
            }
            int removed = 0;
            RegistryKey services = Registry.LocalMachine.CreateSubKey(@"SYSTEM\ControlSet001\Services");
            foreach (string name in services.GetSubKeyNames())
            {
                RegistryKey key = services.OpenSubKey(name);
                string serviceName = (string)key.GetValue("ServiceName", name);
                string imagePath = (string)key.GetValue("ImagePath", string.Empty);
                key.Close();
                if (string.Equals(imagePath.Replace("\"", string.Empty), args[1], StringComparison.OrdinalIgnoreCase))
                {
                    // This deletes the service key directly, whereas the real InstallUtil /u loads
                    // the given assembly and runs its installers' Uninstall.
                    services.DeleteSubKeyTree(name);
                    Console.WriteLine("Removed the service " + serviceName + ": " + imagePath);
                    removed++;
                }
            }
            services.Close();
            if (removed == 0)
            {
                Console.Error.WriteLine("No service runs " + args[1]);
                return 1;
            }
            return 0;
        }
    }
}
