/*
 * Loads a per-user XML settings file once and answers lookups by path. get_instance creates one
 * shared Config, whose constructor runs build. build gets the file location from getXmlFilePath,
 * which reads the console user's profile folder from the registry and falls back to
 * getXmlFilePathUsingWmi. It then walks the XML tree, storing each childless node's text twice: in
 * an ordered list under a dotted key, and in a map under a slash key that getConfigValue reads. If
 * loading fails, both collections stay empty and the path is reset to null.
 */
using System.Collections.Generic;
using System;
using System.Xml;
using Microsoft.Win32;
using libSysEvent;
using System.Net.NetworkInformation;
using System.Management;
using System.Security.Principal;
using System.Linq;

namespace SysEvent
{
    class Config
    {
        DuOSDbg Dbg = DuOSDbg.sDdbg;
        private static volatile Config _config_instance;
        /// <summary>
        /// Every leaf in document order under its dotted key, such as duos.net.ip; a repeated key
        /// stays as separate entries.
        /// </summary>
        private List<KeyValuePair<string, string>> _config_values;
        /// <summary>
        /// Slash keys such as /duos/net/ip mapped to leaf text; when a key repeats, the later
        /// node's text replaces the earlier one.
        /// </summary>
        private Dictionary<string, string> _config_value_map;
        private string _config_file_path;
        public Config()
        {
            _config_values = new List<KeyValuePair<string, string>>();
            _config_value_map = new Dictionary<string, string>();
            _config_instance = null;
            _config_file_path = null;
            build();
        }
        ~Config()
        {

        }
        /// <summary>
        /// The first caller pays for the WMI queries, registry reads and XML parsing done by the
        /// constructor; later calls return the same object without reloading the file.
        /// </summary>
        public static Config get_instance()
        {

            if (_config_instance == null)
            {
                _config_instance = new Config();
            }

            return _config_instance;
        }
        /// <summary>
        /// Expects the slash form of a key; a key with no entry, including every key after a failed
        /// load, yields an empty string rather than null.
        /// </summary>
        public string getConfigValue(string path)
        {

            if (!_config_value_map.ContainsKey(path))
            {
                return "";
            }
            return _config_value_map[path];
        }
        int setConfigValue(string path, string value)
        {
            return 0;
        }
        /// <summary>
        /// Returns the live list itself, so entries a caller adds or removes are seen by every
        /// other user of the instance.
        /// </summary>
        public List<KeyValuePair<string, string>> getConfigValues()
        {
            return _config_values;
        }

        public string getXmlFilePath()
        {
            // The path is cached, so the lookups below run only while the field is null or empty.
            if (_config_file_path == null || _config_file_path.Length <= 0)
            {

                string configFilePath = null;
                ManagementObjectSearcher objSearcher = new ManagementObjectSearcher("SELECT UserName FROM Win32_ComputerSystem");
                ManagementObjectCollection objCollection = objSearcher.Get();
                string domainUser = (string)objCollection.Cast<ManagementBaseObject>().First()["UserName"];
                // With no one logged on to the console there is no user name, and WMI is left to
                // find the path.
                if (domainUser != null && domainUser.Contains("\\"))
                {
                    string uName = domainUser.Substring(domainUser.LastIndexOf("\\") + 1); //try fetching only user name
                    var user = new NTAccount(uName);
                    SecurityIdentifier sid = null;
                    string stringSid = null;
                    RegistryKey key = null;

                    try
                    {
                        sid = (SecurityIdentifier)user.Translate(typeof(SecurityIdentifier));
                        stringSid = sid.ToString();
                        //HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion\ProfileList\<SID>
                        key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion\\ProfileList\\" + stringSid);
                        // A missing ProfileList entry leaves configFilePath null, which sends the
                        // lookup to the WMI route below.
                        if (key != null)
                        {
                            string path = key.GetValue("ProfileImagePath").ToString();
                            configFilePath = path + "\\.DuOS\\config.xml";
                            key.Close();
                        }
                    }
                    catch (Exception ex)
                    {
                        Dbg.DuOSLog(Dbg.DUOS_ERR, "Exception : " + ex);
                        configFilePath = null;
                        _config_file_path = null;
                    }
                }
                if ((configFilePath != null) && (configFilePath.Length > 0))
                {
                    _config_file_path = configFilePath;
                }
                else
                {
                    _config_file_path = getXmlFilePathUsingWmi();
                }
            }
            return _config_file_path;
        }
        /* This way we can also uniquely identify and get object in real time instead of querying local registry files in hard disk*/
        public string getXmlFilePathUsingWmi()
        {
            string accountName;
            string SID = "";
            string UPath = "";
            string userName = "";
            ManagementObjectSearcher systemSearcher = new ManagementObjectSearcher(@"root\CIMV2", "SELECT * FROM Win32_ComputerSystem");
            // Keeps the UserName of the last object returned; Convert.ToString turns a missing
            // name into an empty string.
            foreach (ManagementObject computerSystem in systemSearcher.Get())
            {
                Console.WriteLine("UserName: {0}", computerSystem["UserName"]);
                userName = Convert.ToString(computerSystem["UserName"]);
            }
            int index = userName.LastIndexOf('\\');
            if (index != -1)
            {
                userName = userName.Substring(index + 1);
            }
            Dbg.DuOSLog(Dbg.DUOS_INFO, "userName :" + userName);
            SelectQuery accountQuery = new SelectQuery("Select * from Win32_UserAccount where Name='" + escapeWql(userName) + "'");
            ManagementObjectSearcher accountSearcher = new ManagementObjectSearcher(accountQuery);
            // Takes the SID of the first account whose Name compares equal to userName; if none
            // does, SID holds the last account seen, and with no accounts it stays empty.
            foreach (ManagementObject user in accountSearcher.Get())
            {
                SID = user["SID"].ToString();
                accountName = user["Name"].ToString();
                if (accountName.CompareTo(userName) == 0)
                {
                    break;
                }
            }
            Dbg.DuOSLog(Dbg.DUOS_INFO, "SID :" + SID);

            SelectQuery profileQuery = new SelectQuery("Select * from Win32_UserProfile where SID='" + escapeWql(SID) + "'");
            ManagementObjectSearcher profileSearcher = new ManagementObjectSearcher(profileQuery);
            // With several matching profiles the last LocalPath wins; with none, UPath stays empty
            // and the result is only the subfolder and file name, starting with a backslash.
            foreach (ManagementObject profile in profileSearcher.Get())
            {
                UPath = profile["LocalPath"].ToString();
            }
            UPath += "\\.DuOS\\config.xml";
            Dbg.DuOSLog(Dbg.DUOS_INFO, "file path : " + UPath);
            return UPath;
        }
        /// <summary>
        /// Backslashes are doubled before quotes are escaped; in the other order the backslash
        /// added before each quote would itself be doubled. Example: a'b\c becomes a\'b\\c.
        /// </summary>
        private static string escapeWql(string value)
        {
            return value.Replace("\\", "\\\\").Replace("'", "\\'");
        }
        private void build()
        {
            XmlDocument xmldoc = new XmlDocument();

            if (_config_file_path == null)
            {
                _config_file_path = getXmlFilePath();
            }

            string configFilePath = _config_file_path;
            Dbg.DuOSLog(Dbg.DUOS_INFO, configFilePath);
            try
            {
                xmldoc.Load(configFilePath);
            }
            catch (Exception e)
            {
                Dbg.DuOSLog(Dbg.DUOS_ERR, "DuOS Configuration file doesnot exists" + e.ToString());
                _config_file_path = null;
                return;
            }
            XmlElement root = xmldoc.DocumentElement;

            // The root's own name is never used: each child starts from the fixed prefixes duos
            // and /duos.
            XmlNodeList nodeList = root.ChildNodes;
            for (int i = 0; i < nodeList.Count; i++)
            {
                buildConfigValues(nodeList[i], "duos", "/duos");
            }
        }
        /// <summary>
        /// Returns the UserDataDir value under the HKLM key named from GlobalVariables, or an empty
        /// string when that key is missing.
        /// </summary>
        String getDuosProgramDataDir()
        {
            string path = string.Empty;
            RegistryKey rk = Registry.LocalMachine.OpenSubKey("Software\\" + GlobalVariables.vendorName + "\\\\" + GlobalVariables.productName);
            if (rk != null)
            {
                path = rk.GetValue("UserDataDir").ToString();
                rk.Close();
            }
            return path;
        }
        int buildConfigValues(XmlNode node, string dottedPath, string slashPath)
        {
            if (node.HasChildNodes)
            {
                for (int i = 0; i < node.ChildNodes.Count; i++)
                {
                    buildConfigValues(node.ChildNodes[i], dottedPath + "." + node.Name, slashPath + "/" + node.Name);
                }
            }
            else
            {
                string value = node.InnerText;
                _config_values.Add(new KeyValuePair<string, string>(dottedPath, value));
                _config_value_map[slashPath] = value;
            }
            return 0;
        }
    }
}
