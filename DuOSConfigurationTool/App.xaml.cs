/*
 * Makes this the only running copy of the tool through a global named mutex, then makes sure the
 * user's own config file exists. On first run it copies the installed config template into a
 * hidden .DuOS folder under the user's profile, with the user folder name filled in. On later runs
 * it compares version numbers and, when the installed template is newer, copies the user's
 * existing values into it through parse_node and saves the result over the user's file. The mutex
 * stays held until OnExit releases it.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;
using System.IO;
using System.Threading;

namespace DuOS_Configuration_Tool
{
  /**
  * \file App.xaml.cs
  * 
  * \brief App C# file.
  * 
  * \details This file describes about Startup() event while starting DuOS - config.
  */

/**
  * \brief System
  * 
  * App - to display the welcome page once the application is started.This is the main entry file for the application.
  */
    public partial class App : System.Windows.Application
    {
        /// <summary>
        /// Set only when startup arguments are given; otherwise it stays null.
        /// </summary>
        public static string[] mArgs;

        /**
  * \brief OnExit
	 \n  protected override void OnExit(System.Windows.ExitEventArgs e)
  * 	 \n
  *  OnExit initializes when the application is closed.
  * 	 \n
  * \param[in] System.Windows.ExitEventArgs e ;To proceed while closing the application.
  * 	 \n
  * \return void
 */
        private Mutex _instanceMutex = null;

        /// <summary>
        /// Only a process that created the mutex owns it, so the second-instance path sets the
        /// field to null to keep this from releasing a mutex it never owned, which would throw.
        /// </summary>
        protected override void OnExit(System.Windows.ExitEventArgs e)
        {
            if (_instanceMutex != null)
                _instanceMutex.ReleaseMutex();
            base.OnExit(e);
        }
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        internal static extern bool SetForegroundWindow(IntPtr hWnd);

        /**
* \brief Application_Startup
	 \n  private void Application_Startup(object sender, System.Windows.StartupEventArgs e)
* 	 \n
*  For Initializing the system startup events.
* 	 \n
* \param[in] object sender ;off sender 
   \n  * \param[in] System.Windows.StartupEventArgs e 
* 	 \n
* \return void
*/
        private void Application_Startup(object sender, System.Windows.StartupEventArgs e)
        {
            bool createdNew = false;

            try
            {
                // The initial ownership asked for here only applies when the mutex is newly
                // created; createdNew false means another process already holds it. Opening a
                // Global mutex held from another user's session can fail with the access exception
                // handled below.
                _instanceMutex = new Mutex(true, @"Global\ControlPanel", out createdNew);
            }
            catch (System.UnauthorizedAccessException ex)
            {
                System.Windows.MessageBox.Show("DuOS® Configuration Tool is already running in another user. \n" +
                    "Please close DuOS® Configuration Tool in another user and start DuOS® Configuration Tool.",
                    "ERROR", System.Windows.MessageBoxButton.OK);
                Console.WriteLine("Exception", ex);

                System.Environment.Exit(0); 
            }

            if (!createdNew)
            {
                _instanceMutex = null;
                String currentProcName = Process.GetCurrentProcess().ProcessName;
                Process[] list = Process.GetProcessesByName(currentProcName);
                if (list.Length > 1)
                {
                    Process current = Process.GetCurrentProcess();
                    IntPtr hWnd = IntPtr.Zero;
                    int index = 0;
                    // At least two processes share this name here; the entry that is not this
                    // process is chosen, index 1 when the first entry is this process.
                    if (list[0].Id == current.Id) index = 1;
                    hWnd = list[index].MainWindowHandle;
                    if (hWnd != IntPtr.Zero)
                    {
                        SetForegroundWindow(hWnd);
                    }
                    // The second instance exits after bringing the first one's window forward.
                    System.Windows.Application.Current.Shutdown();
                    return;
                }

            }
            // A process that found the mutex already taken skips the config setup below.
            if (createdNew == true)
            {

                if (e.Args.Length > 0)
                {
                    mArgs = e.Args; 
                }

                string sysdrv = Environment.GetEnvironmentVariable("SystemDrive");
                String path = System.Environment.GetEnvironmentVariable("USERPROFILE");

                path = path.Substring(path.LastIndexOf('\\') + 1);

                string systemConfigFolder = sysdrv + "\\Users\\" + path + "\\.DuOS";


                string systemconfigFileName = systemConfigFolder + "\\config.xml";
                // The registry value is joined directly to "config\\config.xml", so it needs a
                // trailing backslash.
                string projectconfigFile = (string)Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\JALBEVIO\\DuOS", "UserDataDir", null);
                projectconfigFile = projectconfigFile + "config\\config.xml";

                if (!File.Exists(systemconfigFileName))
                {
                    if (!Directory.Exists(systemConfigFolder))
                    {
                        DirectoryInfo directoryInfo = Directory.CreateDirectory(systemConfigFolder);
                        directoryInfo.Attributes = FileAttributes.Hidden | FileAttributes.Directory;
                    }
                    // Update the UserProfile Path 
                    string configText = File.ReadAllText(projectconfigFile).Replace("%USER_PROFILE%", path);
                    // The copied template is written as UTF-16.
                    File.WriteAllText(systemconfigFileName, configText, Encoding.Unicode);
                }
                else
                {   
                    XmlDocument new_config_file = new XmlDocument();
                    new_config_file.Load(projectconfigFile);

                    XmlDocument old_config_file = new XmlDocument();
                    old_config_file.Load(systemconfigFileName);

                    string versionpath = "/duos/version";
                    string duospath = "/duos";
                    XmlNode node = new_config_file.SelectSingleNode(versionpath);
                    // Both version elements must hold integer text, or Convert.ToInt32 throws;
                    // only a strictly older user file is merged, so an equal or newer one is left
                    // untouched.
                    int new_version = Convert.ToInt32(node.InnerText);
                    XmlNode nodeversion = old_config_file.SelectSingleNode(versionpath);
                    int old_version = Convert.ToInt32(nodeversion.InnerText);

                    if (old_version < new_version)
                    {
                        node = new_config_file.SelectSingleNode(duospath);
                        nodeversion = old_config_file.SelectSingleNode(duospath);

                        // The new template's structure wins: old values fill in matching paths,
                        // and elements found only in the old file are dropped.
                        parse_node(node, duospath, old_config_file, new_config_file);
                        new_config_file.Save(systemconfigFileName);
                    }


                }




            }

        }

        /// <summary>
        /// Walks the new document recursively, building a slash path from element names, and copies
        /// the old file's text into each matching leaf. Paths use names only, so repeated sibling
        /// elements all resolve to the first match in each document.
        /// </summary>
        void parse_node(XmlNode node, String path, XmlDocument old_config_file, XmlDocument new_config_file)
        {
            if (node.HasChildNodes)
            {
                // An element whose first child is text counts as a leaf value rather than a
                // container.
                if (node.FirstChild.NodeType != XmlNodeType.Text)
                {
                    for (XmlNode childnode = node.FirstChild; (childnode != null); childnode = childnode.NextSibling)
                    {
                        // Skipping "version" keeps the template's newer number, so the merge is
                        // not repeated on the next start.
                        if (childnode.Name != "version")
                        {
                            parse_node(childnode, path + "/" + childnode.Name, old_config_file, new_config_file);
                        }

                    }
                }
                else
                {

                    XmlNode oldNode = old_config_file.SelectSingleNode(path);
                    if (oldNode != null)
                    {
                        XmlNode newNode = new_config_file.SelectSingleNode(path);
                        newNode.InnerText = oldNode.InnerText;
                    }
                }
            }
            else
            {
                // An empty element still takes the old text, so a value the user filled in is
                // kept; non-element nodes with no children, such as comments, are ignored.
                if (node.NodeType == XmlNodeType.Element)
                {
                    XmlNode oldNode = old_config_file.SelectSingleNode(path);
                    if (oldNode != null)
                    {
                        XmlNode newNode = new_config_file.SelectSingleNode(path);
                        newNode.InnerText = oldNode.InnerText;
                    }
                }
            }

        }
    }
}
