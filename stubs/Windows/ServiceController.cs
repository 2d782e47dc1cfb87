// Stand-in for the service control manager (System.ServiceProcess), which this machine lacks:
// it lists the services that the registry keeps under HKLM\SYSTEM\ControlSet001\Services.
using System.Collections.Generic;
using Microsoft.Win32;

namespace System.ServiceProcess
{
    public enum ServiceControllerStatus { Stopped = 1 }

    public class ServiceController
    {
        private string _serviceName;
        public string ServiceName
        {
            get { return _serviceName; }
        }

        private string _displayName;
        public string DisplayName
        {
            get { return _displayName; }
        }

        //nothing here starts the services that it lists
        public ServiceControllerStatus Status
        {
            // always Stopped, unlike ServiceController, which reports the current state
            get { return ServiceControllerStatus.Stopped; }
        }

        public static ServiceController[] GetServices()
        {
            List<ServiceController> services = new List<ServiceController>();
            RegistryKey root = Registry.LocalMachine.CreateSubKey(@"SYSTEM\ControlSet001\Services");
            foreach (string name in root.GetSubKeyNames())
            {
                //Mono folds key names to lower case: the name comes from the value ServiceName
                RegistryKey key = root.OpenSubKey(name);
                ServiceController controller = new ServiceController();
                controller._serviceName = (string)key.GetValue("ServiceName", name);
                controller._displayName = (string)key.GetValue("DisplayName", controller._serviceName);
                key.Close();
                services.Add(controller);
            }
            root.Close();
            return services.ToArray();
        }
    }
}
