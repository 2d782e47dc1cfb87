// Stand-in for WMI's Win32_Service (System.Management), which this machine lacks:
// it reads a service's values from its key under HKLM\SYSTEM\ControlSet001\Services.
using Microsoft.Win32;

namespace System.Management
{
    public class ManagementObject
    {
        private string _path;
        private string _name;

        //path: Win32_Service.Name='<service name>'
        public ManagementObject(string path)
        {
            _path = path;
        }

        /// <summary>
        /// never checks the service, unlike WMI, which throws
        /// </summary>
        public void Get()
        {
            _name = _path.Substring(_path.IndexOf('\'') + 1).TrimEnd('\'');
        }

        public object this[string propertyName]
        {
            get
            {
                RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SYSTEM\ControlSet001\Services\" + _name);
                object value = key.GetValue(propertyName);
                key.Close();
                return value;
            }
        }
    }
}
