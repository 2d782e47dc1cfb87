/*
 * Lists Windows services whose service name contains "BWMobileService" and builds an SvrInfomation
 * for each one, holding its display name, status, WMI description and registry image path. Exists
 * runs that same scan to test whether any matching service's path contains a given path, ignoring
 * case. UninstallService starts InstallUtil with /u in a hidden window, and GetBaseServiceAddr
 * finds InstallUtil.exe beside the runtime assembly that defines System.String.
 */
using System;
using System.Collections.Generic;
using System.ServiceProcess;
using Microsoft.Win32;
using System.Management;

namespace MILELOR.V9VIP.Install
{
    /// <summary>
    /// 服务操作
    /// </summary>
    public class SvrManager
    {
        /// <summary>
        /// 获取所有服务
        /// </summary>
        /// <returns></returns>
        public static List<SvrInfomation> GetSvrInfo()
        {
            List<SvrInfomation> svrList = new List<SvrInfomation>();
            SvrInfomation svr;
            ServiceController[] services = ServiceController.GetServices();
            foreach (ServiceController controller in services)
            {
                // This is a case-sensitive substring test on the service name, not the display
                // name, so "BWMobileService_A" matches but "bwmobileservice" does not.
                if (controller.ServiceName.IndexOf("BWMobileService") >= 0)
                {
                    //实例化类
                    svr = new SvrInfomation();
                    //获取服务名
                    svr.SvrName = controller.DisplayName;
                    //获取服务状态
                    svr.SvrState = controller.Status.ToString();
                    //获取服务描述
                    ManagementObject service = new ManagementObject("Win32_Service.Name='" + controller.ServiceName + "'");
                    // Get loads the WMI instance whose key is built by splicing the service name
                    // into the object path, so Description can then be read.
                    service.Get();
                    svr.SvrDescription = service["Description"].ToString();
                    //获取服务路径
                    svr.SvrPath = GetServicePath(controller.ServiceName);
                    svrList.Add(svr);
                }
            }
            return svrList;
        }

        //获取服务路径
        public static string GetServicePath(string serviceName)
        {
            string imagePath = string.Empty;
            try
            {
                // The key is read from ControlSet001 rather than CurrentControlSet and is opened
                // writable. Any failure, including a missing ImagePath value, is swallowed, and
                // the method returns an empty string.
                RegistryKey serviceKey = Registry.LocalMachine.OpenSubKey(@"SYSTEM\ControlSet001\Services\" + serviceName, true);
                if (serviceKey != null)
                {
                    imagePath = serviceKey.GetValue("ImagePath").ToString();
                    serviceKey.Close();
                }
            }
            catch (Exception)
            {
            }
            return imagePath;
        }

        //获取InstallUtil路径
        public static string GetBaseServiceAddr()
        {
            string fileName = string.Empty;
            try
            {
                Uri executablePath = new Uri(typeof(System.String).Assembly.CodeBase);
                string path = System.IO.Path.GetDirectoryName(executablePath.LocalPath);
                // Every "64" after the first character is removed, so a folder path under
                // Framework64 becomes the same path under Framework. The 32-bit InstallUtil is
                // then the one used.
                if (path.IndexOf("64") > 0)
                {
                    path = path.Replace("64", "");
                }
                fileName = System.IO.Path.Combine(path, "InstallUtil.exe");
            }
            catch (Exception)
            {
            }
            return fileName;
        }

        public static void UninstallService(string programAddr)
        {
            // Quotes are stripped so the path can be wrapped in quotes as a single InstallUtil
            // argument, and a null path becomes empty.
            string safeAddr = (programAddr ?? string.Empty).Replace("\"", string.Empty);
            System.Diagnostics.ProcessStartInfo startInfo =
                         new System.Diagnostics.ProcessStartInfo(
                         GetBaseServiceAddr(), "/u \"" + safeAddr + "\"");
            startInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
            // Start does not wait, so the uninstall may still be running when this method returns,
            // and its exit code is never read.
            System.Diagnostics.Process.Start(startInfo);
        }

        public static bool Exists(string path)
        {
            bool result=false;
            try
            {
                List<SvrInfomation> infoList=GetSvrInfo();
                if (infoList != null)
                {
                    foreach (SvrInfomation info in infoList)
                    {
                        // This is a case-insensitive substring match. For example, "c:\app"
                        // matches an image path of "\"C:\App\svc.exe\"", and an empty path matches
                        // any listed service.
                        if (info.SvrPath.ToUpper().IndexOf(path.ToUpper()) >= 0)
                            return result=true;
                    }
                }
            }
            catch
            {
                // Any exception during the scan, such as a WMI error or a null path, makes the
                // result false.
                result = false;
            }
            return result;
        }
    }

    /// <summary>
    /// 服务信息
    /// </summary>
    public class SvrInfomation
    {
        public SvrInfomation()
        {
        }

        private string _SvrName;
        public string SvrName
        {
            get { return _SvrName; }
            set { _SvrName = value; }
        }

        private string _SvrDescription;
        public string SvrDescription
        {
            get { return _SvrDescription; }
            set { _SvrDescription = value; }
        }

        private string _SvrPath;
        public string SvrPath
        {
            get { return _SvrPath; }
            set { _SvrPath = value; }
        }

        private string _SvrState;
        public string SvrState
        {
            get { return _SvrState; }
            set { _SvrState = value; }
        }
    }
}
