/*
 * Wraps the Win32 private-profile functions to read and write the INI file at sysPath. WriterIni
 * records either an executable path or a service name in a numbered list: keys file1, file2… under
 * section Exe, or ServiceName1, ServiceName2… under section Srv. The scan stops at the first empty
 * or missing key, and a new entry takes that key. The written item's section also gets a
 * ServiceName value of "hasplms" if it has none. The lock serializes WriterIni only among callers
 * that share one instance.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using System.ServiceProcess;

namespace MILELOR.V9VIP.Install
{
    public class INIFile
    {
        //声明写INI文件的API函数
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        //声明读INI文件的API函数
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        //声明读INI文件的API函数
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string defVal, Byte[] retVal, int size, string filePath);

        /// <summary>
        /// Every profile call targets this path, which the constructor sets.
        /// </summary>
        public string sysPath;

        /// <summary>
        /// Exe makes WriterIni record the path argument, and Servcie makes it record the name
        /// argument.
        /// </summary>
        public enum SvrType { Servcie, Exe }

        private object fileLock = new object();

        //INIFile构造函数，传入参数为INI文件的物理路径（含文件名及后缀）
        public INIFile(string INIPath)
        {
            sysPath= INIPath;
        }

        //写INI文件
        private void IniWriteValue(string Section, string Key, string Value)
        {
            WritePrivateProfileString(Section, Key, Value, this.sysPath);
        }

        //读INI文件中指定字段的值
        private string IniReadValue(string Section, string Key)
        {
            StringBuilder stringBuilder = new StringBuilder(255);
            // The 255-character buffer includes the terminator, so longer values come back cut to
            // 254 characters, and a missing key gives the "" default.
            GetPrivateProfileString(Section, Key, "", stringBuilder, 255, this.sysPath);
            return stringBuilder.ToString();
        }

        //读INI文件中某字段的值
        private byte[] IniReadValues(string section, string key)
        {
            // The whole 255-byte buffer is returned without being trimmed to the length read, so
            // unused bytes stay zero.
            byte[] temp = new byte[255];
            GetPrivateProfileString(section, key, "", temp, 255, this.sysPath);
            return temp;
        }

        //刷新INI文件缓存
        public void ClearAllSection()
        {
            IniWriteValue(null, null, null);
        }

        //删除项节点
        public void ClearSection(string Section)
        {
            // A null key makes WritePrivateProfileString delete the whole section and every entry
            // in it.
            IniWriteValue(Section, null, null);
        }

        public void WriterIni(string name, SvrType type, string path)
        {
            string strvalue = string.Empty;//用于获取命名空间键值
            int i = 1;
            string keyName = string.Empty;
            List<string[]> nameList = new List<string[]>();
            List<string[]> exeList = new List<string[]>();
            lock (this.fileLock)
            {
                if (!System.IO.File.Exists(this.sysPath))
                {
                    // Close releases the handle that File.Create returns, which would otherwise
                    // keep the new empty file open.
                    System.IO.File.Create(this.sysPath).Close();
                }

                i = 1; //初始化目录节点文件
                if (type == SvrType.Exe)
                {
                    while (true)
                    {
                        // When the loop ends, keyName holds the first free key. For example, if
                        // file1 and file2 exist, keyName is "file3".
                        keyName = "file" + i;
                        strvalue = this.IniReadValue("Exe", keyName);
                        if (!string.IsNullOrEmpty(strvalue))
                        {
                            exeList.Add(new string[] { keyName, strvalue });
                        }
                        else
                        {
                            break;
                        }
                        i++;
                    }

                    if (!this.Exists(exeList, path))
                    {
                        this.IniWriteValue("Exe", keyName, path); 
                    }
                    // The section looked up here is named after the free key found by the scan,
                    // such as [file3], even when the path was already listed.
                    strvalue = this.IniReadValue(keyName, "ServiceName");
                    if (string.IsNullOrEmpty(strvalue))
                    {
                        this.IniWriteValue(keyName, "ServiceName", "hasplms");
                    }
                }
                else
                {
                    i = 1; //初始化目录节点文件
                    while (true)
                    {
                        keyName = "ServiceName" + i;
                        strvalue = this.IniReadValue("Srv", keyName);
                        if (!string.IsNullOrEmpty(strvalue))
                        {
                            nameList.Add(new string[] { keyName, strvalue });
                        }
                        else
                        {
                            break;
                        }
                        i++;
                    }

                    if (!this.Exists(nameList, name))
                    {
                        this.IniWriteValue("Srv", keyName, name);
                    }
                    // In this branch the section is named after the service name itself, not after
                    // its list key.
                    strvalue = this.IniReadValue(name, "ServiceName");
                    if (string.IsNullOrEmpty(strvalue))
                    {
                        this.IniWriteValue(name, "ServiceName", "hasplms");
                    }
                }
            }
        }

        private bool Exists(List<string[]> strList, string strValue)
        {
            bool result = false;
            foreach (string[] entry in strList)
            {
                // The match is an exact, case-sensitive comparison with the stored value, so "Svc"
                // and "svc" count as different entries.
                if (entry[1] == strValue)
                {
                    result = true;
                    break;
                }
            }
            return result;
        }

    }
}
