/*
 * Lists the services SvrManager reports and uninstalls the program named by the third argument if
 * a service runs it. It then records the service name and program path in the INI file and prints
 * the file. After an uninstall it polls Exists until the service is gone or 50 tries of 200 ms (10
 * s) have passed.
 */
using System;
using System.IO;
using System.Threading;
using MILELOR.V9VIP.Install;

namespace Example
{
    //安装程序的一轮：列出服务，卸载已安装的程序，在INI文件中登记服务名和程序路径
    class Program
    {
        static int Main(string[] args)
        {
            // Wrong argument counts end with exit code 2 before any service or file is touched.
            if (args.Length != 3)
            {
                Console.WriteLine("usage: Example.exe <ini-file> <service-name> <program-path>");
                return 2;
            }
            foreach (SvrInfomation info in SvrManager.GetSvrInfo())
            {
                Console.WriteLine(info.SvrName + " | " + info.SvrState + " | " + info.SvrDescription + " | " + info.SvrPath);
            }
            // Exists and UninstallService take the program path, not the service name.
            if (SvrManager.Exists(args[2]))
            {
                SvrManager.UninstallService(args[2]);
                for (int i = 0; i < 50 && SvrManager.Exists(args[2]); i++)
                {
                    Thread.Sleep(200);
                }
                Console.WriteLine(SvrManager.Exists(args[2]) ? args[2] + " is still installed" : "Uninstalled " + args[2]);
            }
            else
            {
                Console.WriteLine(args[2] + " is not installed");
            }
            INIFile ini = new INIFile(args[0]);
            // The Servcie entry uses only the service name, and the Exe entry only the program
            // path, as INIFileTests show.
            ini.WriterIni(args[1], INIFile.SvrType.Servcie, args[2]);
            ini.WriterIni(args[1], INIFile.SvrType.Exe, args[2]);
            Console.WriteLine(File.ReadAllText(args[0]));
            return 0;
        }
    }
}
