using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using System.Windows.Forms;
using System.Management;

/*!
  * \file AdvancedSettings.xaml.cs
  * 
  * \brief AdvancedSettings C# file.
  * 
  * \details This file describes about Memory, DPI, FPS, Wi-Fi and Port Forwarding settings and contains all backend UI functionalities.
 */

namespace DuOS_Configuration_Tool
{
    /**
* \brief UserControl
* 
* Interaction logic for AdvancedSettings.xaml
*/
    public partial class AdvancedSettings : System.Windows.Controls.UserControl
    {
        public string selecteddpi = "160";                                             /*!< Default selected DPI */
        public const string ROOT_MODE_PATH = "duos.sumode.enabled.root";               //!< Ubus Root need to enable
        private System.Xml.XmlDocument _config;                                        //!< Xml config file.
        public double ram_ratio = 0.29296875;                                          //!< default byte size that Disp App uses for background.
        public string memorysize;                                                      //!< Memory value
        public uint duos_mem;                                                          //!< DuOS mem size
        private uint win_mem;                                                          //!< Win mem size
        public int sumodeValue;                                                        //!< Root enable/Diable value
        public int moderateResolutionValue;                                            //!< ModerateResolution enable/Diable value
        public bool isSystemModify;                                                    //!< SystemModify Appear/Disappear
        public string configuredFPS = "60";                                            //!< Configured FPS (can be between 15-60)
        public int portforwardingValue;                                                //!< portforwarding enable/Diable value
        private MainWindow MW;                                                         //!< MainWindow
        private libSysEvent.Ubus ubus = new libSysEvent.Ubus();                         //!< Ubus Instance
        private libSysEvent.DuOSDbg Dbg = libSysEvent.DuOSDbg.sDdbg;                    //!< Dbg class variable
        /**
* \brief AdvancedSettings
	 \n  public AdvancedSettings(MainWindow mainWindow, XmlNode resModeNode)
* 	 \n
*  Constructor
* 	 \n
* \param[in] MainWindow mainWindow ;MainWindow class object
	 \n  * \param[in] XmlNode resModeNode
* 	 \n
* \return No return value
*/
        public AdvancedSettings(MainWindow mainWindow, XmlNode resModeNode)
        {
            InitializeComponent();
            MW = mainWindow;
            // The root mode checkbox is only shown when a process named exactly "DuOS" is running
            // at construction time.
            foreach (Process process in Process.GetProcesses())
            {
                if (process.ProcessName.Equals("DuOS"))
                {
                    sumode.Visibility = System.Windows.Visibility.Visible;
                }
            }
            try
            {
                // The base DuOS share depends on installed RAM. From 2048 up to 3071 MB it is 512
                // MB when low resolution mode is on or no low resolution option node was passed,
                // otherwise 800 MB. Every other size uses 800 MB.
                if (MW.ram_size >= 2048 && MW.ram_size < 3072)
                {
                    if (MW.lowResModeValue == 1 || resModeNode == null)
                    {
                        duos_mem = 512;
                    }
                    else
                    {
                        duos_mem = 800;
                    }
                }
                 else
                 {
                    duos_mem = 800;
                 }
                // The slider only covers the extra memory above the DuOS base, capped at ram_ratio
                // of installed RAM. For example, 4096 MB gives 4096 * 0.29296875 = 1200, minus an
                // 800 MB base leaves a 400 MB slider range.
                memory.Maximum = ram_ratio * MW.ram_size - duos_mem;
                // On small machines the ratio share can be below the base (1024 * 0.29296875 = 300
                // < 800). The maximum is clamped to zero so the slider is pinned at the base
                // rather than given a negative range.
                if (memory.Maximum < 0)
                {
                    memory.Maximum = 0;
                }
                // The Windows share is computed before any slider movement, so the value handlers
                // can subtract the slider offset from it. ram_size is unsigned, so this wraps
                // around if ram_size is smaller than duos_mem.
                win_mem = MW.ram_size - duos_mem;

            }
            catch (Exception exc)
            {
                System.Windows.Forms.MessageBox.Show(exc.ToString(), (string)MW.Resources["error"],
                                                System.Windows.Forms.MessageBoxButtons.OK);
            }
        }

        /**
* \brief loadValues
	 \n  public void loadValues(XmlDocument doc) 
* 	 \n
*  To fetch values from UI
* 	 \n
* \param[in] void
	 \n  * \param[in] XmlDocument doc
* 	 \n
* \return void
*/
        public void loadValues(System.Xml.XmlDocument doc)
        {
            _config = doc;
            if (_config.SelectSingleNode("//memory") != null)
            {
                System.Xml.XmlNode node = doc.SelectSingleNode(MainWindow.MemorySize);

                // A stored size larger than ram_size wraps this unsigned subtraction instead of
                // going negative.
                uint win_val = (MW.ram_size - uint.Parse(node.InnerText));
                txtWinMemory.Text = " Windows" + "\n(" + win_val.ToString() + " MB)";
                txtAndMemory.Text = "   DuOS" + "\n(" + node.InnerText + " MB)";
                memorysize = node.InnerText;
                // The stored size is the total DuOS memory, but the slider holds only the offset
                // above the base, so the base is subtracted. For example, a stored 1000 with an
                // 800 base puts the slider at 200.
                memory.Value = Double.Parse(node.InnerText) - duos_mem;
            }
            else
            {
                uint win_mem = MW.ram_size - duos_mem;
                txtWinMemory.Text = " Windows" + "\n(" + win_mem.ToString() + " MB)";
                txtAndMemory.Text = "   DuOS" + "\n(" + duos_mem.ToString() + " MB)";
                memorysize = duos_mem.ToString();
            }

            //Root Permission
            System.Xml.XmlNode root_permission = doc.SelectSingleNode(MainWindow.RootPermission);
            // The root permission node must exist and hold an integer, or this throws. Only 0
            // means unchecked; any other number checks the box.
            if ((int.Parse(root_permission.InnerText)) == 0)
            {
                sumode.IsChecked = false;
            }
            else
            {
                sumode.IsChecked = true;
            }

            //Port Forwarding
            System.Xml.XmlNode port_forwarding = doc.SelectSingleNode(MainWindow.PortForward + "/enabled");
            // A config without this node gets it, off and first under portforwarding as the rules
            // window expects, so that saving and the rules window find it.
            if (port_forwarding == null)
            {
                System.Xml.XmlNode portForwardNode = doc.SelectSingleNode(MainWindow.PortForward) ?? doc.SelectSingleNode("duos").AppendChild(doc.CreateElement("portforwarding"));
                port_forwarding = portForwardNode.PrependChild(doc.CreateElement("enabled"));
                port_forwarding.InnerText = "0";
            }
            PortForwarding.IsChecked = (int.Parse(port_forwarding.InnerText) != 0);

            //Moderate Resolution
            System.Xml.XmlNode moderateResolutionNode = doc.SelectSingleNode(MainWindow.ModerateResolution);
            if(moderateResolutionNode != null)
            {
                if ((int.Parse(moderateResolutionNode.InnerText)) == 0)
                {
                    moderateResolution.IsChecked = false;
                }
                else
                {
                    moderateResolution.IsChecked = true;
                }
            }

            System.Xml.XmlNode dpiValue = _config.SelectSingleNode("duos/system/density/value");
            if (dpiValue != null)
                selecteddpi = dpiValue.InnerText;
            //DPI DropDown
            DPIDropDown.Items.Add("120");
            DPIDropDown.Items.Add("160");
            DPIDropDown.Items.Add("213");
            DPIDropDown.Items.Add("240");
            DPIDropDown.Items.Add("320");
            DPIDropDown.Items.Add("480");
            DPIDropDown.Items.Add("640");

            // Manual DPI is considered on exactly when a density element exists anywhere in the
            // config. Its value is not checked here.
            if (_config.SelectSingleNode("//density") == null)
            {
                manualDPI.IsChecked = false;
            }
            else if (_config.SelectSingleNode("//density") != null)
            {
                manualDPI.IsChecked = true;
                int index;
                
                for (index = 0; index < DPIDropDown.Items.Count; index++ )
                {
                    if (DPIDropDown.Items[index].ToString() == selecteddpi)
                    {
                        DPIDropDown.SelectedIndex = index;
                        break;
                    }
                }

                // The loop only runs to Items.Count when no entry matched, so this detects a
                // stored density that is not in the list. Both the field and the XML are reset to
                // 160, and the XML is saved at the end of this method.
                if( index == DPIDropDown.Items.Count) // Default value stored in conf file was invalid, then set default
                {
                    System.Xml.XmlNode dpivalue = _config.SelectSingleNode("duos/system/density/value");
                    selecteddpi = "160";
                    dpivalue.InnerText = "160";
                }
            }
                /***********************FPS***********************/

                //parse configured FPS
                System.Xml.XmlNode fpsVal = _config.SelectSingleNode("duos/system/fps/value");
                if (fpsVal != null)
                    configuredFPS = fpsVal.InnerText;

                //populate FPS DropDown
                FPSDropDown.Items.Add("60");
                FPSDropDown.Items.Add("55");
                FPSDropDown.Items.Add("50");
                FPSDropDown.Items.Add("45");
                FPSDropDown.Items.Add("40");
                FPSDropDown.Items.Add("35");
                FPSDropDown.Items.Add("30");
                FPSDropDown.Items.Add("25");
                FPSDropDown.Items.Add("20");
                FPSDropDown.Items.Add("15");


                // Like density, FPS is treated as enabled by the mere presence of an fps element.
                // The drop-down text is set directly, so a value missing from the list is still
                // shown.
                if (_config.SelectSingleNode("//fps") == null)
                {
                    fps.IsChecked = false;
                }
                else if (_config.SelectSingleNode("//fps") != null)
                {
                    fps.IsChecked = true;
                    FPSDropDown.Text = configuredFPS;
                }
                /***********************************************/

                System.Xml.XmlNode wifi = _config.SelectSingleNode("duos/devices/generic/wifi");
                // The wifi node is dereferenced without a null check, so the config must contain
                // duos/devices/generic/wifi. Any text other than "disabled" counts as enabled.
                if (wifi.InnerText == "disabled")
                {
                    genericWiFi.IsChecked = false;
                }
                else
                {
                    genericWiFi.IsChecked = true;
                }

                // Loading writes the config back at once, so any reset made above, such as the
                // density fallback, is persisted even if the user never saves.
                _config.Save(MW.getXmlFilePath() + "\\config.xml");
        }

        /**
* \brief updateChanges
	 \n  public void updateChanges() 
* 	 \n
*  To update ,modify the changes and system notify
* 	 \n
* \param[in] void
* 	 \n
* \return void
*/
        public void updateChanges()
        {
            // An existing memory node is always overwritten. A new node is only created when the
            // chosen size exceeds the base, so an unchanged default never adds a memory element.
            if (_config.SelectSingleNode("//memory") != null)
            {
                System.Xml.XmlNode memorySizeNode = _config.SelectSingleNode(MainWindow.MemorySize);
                memorySizeNode.InnerText = memorysize;
            }
            else if (Convert.ToInt32(memorysize) > duos_mem)
            {
                System.Xml.XmlNode systemNode = _config.SelectSingleNode("duos/system");
                System.Xml.XmlNode memoryNode = _config.CreateNode(System.Xml.XmlNodeType.Element, "memory", null);
                System.Xml.XmlNode sizeNode = _config.CreateNode(System.Xml.XmlNodeType.Element, "size", null);
                sizeNode.InnerText = memorysize;
                memoryNode.AppendChild(sizeNode);
                systemNode.AppendChild(memoryNode);
            }
            // SystemModify is only ever raised to 1 here, never cleared. It is set once the slider
            // has been moved after initial loading.
            if (isSystemModify)
            {
                System.Xml.XmlNode systemmodify = _config.SelectSingleNode(MainWindow.SystemModify);
                systemmodify.InnerText = "1";
            }

            //Port Forwarding
            _config.SelectSingleNode(MainWindow.PortForward + "/enabled").InnerText = portforwardingValue.ToString();

            /********* Ubus Applying root changes *********/
            byte[] ubus_buf = new byte[1024];

            int ubus_buflen = 0;
            int timeout_cnt = 3;
            bool status;
            // Up to four attempts are made, 100 ms apart. The post-decrement lets the loop run
            // once more after the count reaches zero: 3, 2, 1, 0 each allow another try.
            do
            {
                System.Threading.Thread.Sleep(100); // Wait until TPL is started
                status = ubus.connect();

            } while ((timeout_cnt-- > 0) && !status);

            // The root value is written to the XML before the bus call, so it is stored even when
            // the connection fails.
            System.Xml.XmlNode root = _config.SelectSingleNode(MainWindow.RootPermission);
            root.InnerText = sumodeValue.ToString();
            // connect is called again after the retry loop, and only this last result decides
            // whether the root message is sent.
            status = ubus.connect();
            if (status)
            {
                ubus_buflen = ubus.create_msg_header(ubus_buf, ROOT_MODE_PATH);
                // The root path message carries the string "1" or "0" appended after the header.
                // ubus_buflen accumulates the header length plus the string length.
                if (sumodeValue == 1)
                {
                    ubus_buflen += ubus.msg_add_string(ubus_buf, ubus_buflen, "1");
                }
                else
                {
                    ubus_buflen += ubus.msg_add_string(ubus_buf, ubus_buflen, "0");
                }
                ubus.execute_method(ubus_buf, ubus_buflen);
            }
            else
            {
                Dbg.DuOSLog(Dbg.DUOS_ERR, "Ubus connection failed\n" + System.Environment.NewLine);
            }
            /**********************************************/

            //Moderate Resolution
            System.Xml.XmlNode moderateResolutionNode = _config.SelectSingleNode(MainWindow.ModerateResolution);
            // When the moderateresolution element is missing, it is created directly under duos,
            // not under duos/system where density and fps are created.
            if (moderateResolutionNode == null)
            {
                System.Xml.XmlNode duosNode = _config.SelectSingleNode("duos");
                System.Xml.XmlNode moderateres = _config.CreateNode(System.Xml.XmlNodeType.Element, "moderateresolution", null);
                System.Xml.XmlNode enabled = _config.CreateNode(System.Xml.XmlNodeType.Element, "enabled", null);
                enabled.InnerText = moderateResolutionValue.ToString();
                moderateres.AppendChild(enabled);
                duosNode.AppendChild(moderateres);
            }
            else
            {
                moderateResolutionNode.InnerText = moderateResolutionValue.ToString();
            }
            // IsChecked is a nullable bool. Only explicit true or false changes the XML, and the
            // indeterminate state leaves it untouched.
            if ((manualDPI.IsChecked == true) && (manualDPI.IsChecked != null))
            {
                if (_config.SelectSingleNode("//density") == null)
                {
                    System.Xml.XmlNode systemNode = _config.SelectSingleNode("duos/system");
                    System.Xml.XmlNode densityNode = _config.CreateNode(System.Xml.XmlNodeType.Element, "density", null);

                    System.Xml.XmlNode valueNode = _config.CreateNode(System.Xml.XmlNodeType.Element, "value", null);
                    valueNode.InnerText = selecteddpi;

                    densityNode.AppendChild(valueNode);
                    systemNode.AppendChild(densityNode);
                }
                else
                {
                    System.Xml.XmlNode dpivalue = _config.SelectSingleNode("duos/system/density/value");
                    dpivalue.InnerText = selecteddpi;
                }
            }
            else if ((manualDPI.IsChecked == false) && (manualDPI.IsChecked != null))
            {
                if (_config.SelectSingleNode("//density") != null)
                {
                    // Unchecking removes the node selected by ManualDPI and resets the selection
                    // to index 1, which is the "160" entry in the list order filled in loadValues.
                    System.Xml.XmlNode densityNode = _config.SelectSingleNode(MainWindow.ManualDPI);
                    densityNode.ParentNode.RemoveChild(densityNode);
                    selecteddpi = "160";
                    DPIDropDown.SelectedIndex = 1;
                }
            }

            if ((fps.IsChecked == true) && (fps.IsChecked != null))
            {
                // Text that is empty or no integer, like a value outside 15 to 60, falls back to
                // 60, which also resets the shown text.
                int fpsVal;
                int.TryParse(FPSDropDown.Text, out fpsVal);
                if ((fpsVal >= 15) && (fpsVal <= 60))
                {
                    configuredFPS = fpsVal.ToString();
                }
                else
                {
                    configuredFPS = "60";
                    FPSDropDown.Text = "60";
                }
                if (_config.SelectSingleNode("//fps") == null)
                {
                    System.Xml.XmlNode systemNode = _config.SelectSingleNode("duos/system");
                    System.Xml.XmlNode fpsNode = _config.CreateNode(XmlNodeType.Element, "fps", null);

                    System.Xml.XmlNode fpsvalueNode = _config.CreateNode(XmlNodeType.Element, "value", null);
                    fpsvalueNode.InnerText = configuredFPS;

                    fpsNode.AppendChild(fpsvalueNode);
                    systemNode.AppendChild(fpsNode);
                }
                else
                {
                    System.Xml.XmlNode fpsvalue = _config.SelectSingleNode("duos/system/fps/value");
                    fpsvalue.InnerText  = configuredFPS;
                }
            }
            else if ((fps.IsChecked == false) && (fps.IsChecked != null))
            {
                if (_config.SelectSingleNode("//fps") != null)
                {
                    System.Xml.XmlNode fpsNode = _config.SelectSingleNode(MainWindow.FPS);
                    fpsNode.ParentNode.RemoveChild(fpsNode);
                    configuredFPS = "60";
                    // Index 0 is "60" in the FPS list order, matching the reset value above.
                    FPSDropDown.SelectedIndex = 0;
                }
            }

            // The wifi text is only changed when a generic element exists, which keeps it from
            // being dereferenced when that section is missing.
            System.Xml.XmlNode wifi = _config.SelectSingleNode("duos/devices/generic/wifi");


                if ((genericWiFi.IsChecked == true) && (genericWiFi.IsChecked != null))
                {
                    if (_config.SelectSingleNode("//generic") != null)
                    {
                        wifi.InnerText = "enabled";
                    }

                }
                else if ((genericWiFi.IsChecked == false) && (genericWiFi.IsChecked != null))
                {
                    if (_config.SelectSingleNode("//generic") != null)
                    {
                        wifi.InnerText = "disabled";
                    }
                }
        }
        /**
* \brief memory_ValueChanged
	 \n  private void memory_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
* 	 \n
*  Handles memory value change event
* 	 \n
* \param[in] object sender ;Object value
   \n  * \param[in] RoutedPropertyChangedEventArgs<double> e
* 	 \n
* \return void
*/
        private void memory_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {

                // While initial loading is flagged, the labels are updated but memorysize, the
                // save button and SystemModify are left alone. This keeps the loadValues
                // assignment of memory.Value from counting as a user change.
                if (MW.intialloadingCheck == 1)
                {
                    txtAndMemory.Text = "   DuOS" + "\n(" + (duos_mem + e.NewValue).ToString() + " MB)";
                    txtWinMemory.Text = " Windows" + "\n(" + (win_mem - e.NewValue).ToString() + " MB)";
                }
                else
                {
                    txtAndMemory.Text = "   DuOS" + "\n(" + (duos_mem + e.NewValue).ToString() + " MB)";
                    txtWinMemory.Text = " Windows" + "\n(" + (win_mem - e.NewValue).ToString() + " MB)";
                    MW.btnSave.IsEnabled = true;
                    isSystemModify = true;
                    // memorysize is stored as base plus slider offset, the same total that
                    // loadValues reads back.
                    memorysize = (duos_mem + e.NewValue).ToString();
                }
            }
            catch
            {
            }
        }


        /**
* \brief btnSumode_Click
	 \n  private void btnSumode_Click(object sender, RoutedEventArgs e)
* 	 \n
*  Event triggered when the Root Button is selected and enable Save Button.
* 	 \n
* \param[in] object sender ;Object value 
   \n  * \param[in] RoutedEventArgs e 
* 	 \n
* \return void
*/
        private void btnSumode_Click(object sender, RoutedEventArgs e)
        {
            // Unchecking always enables Save. Checking only does so once initial loading has
            // finished.
            if ((sumode.IsChecked == true) && (sumode.IsChecked != null))
            {
                sumodeValue = 1;
            }
            else
            {
                sumodeValue = 0;
                MW.btnSave.IsEnabled = true;
            }
            // The loading flag keeps Save disabled when loadValues sets the checkbox
            // programmatically.
            if (MW.intialloadingCheck == 0)
            {
                MW.btnSave.IsEnabled = true;
            }
        }


        /**
* \brief btnmoderateResolution_Click
	 \n  private void btnmoderateResolution_Click(object sender, RoutedEventArgs e)
* 	 \n
*  Event triggered when the Moderate Resolution Button is selected and enable Save Button.
* 	 \n
* \param[in] object sender ;Object value 
   \n  * \param[in] RoutedEventArgs e 
* 	 \n
* \return void
*/
        private void btnmoderateResolution_Click(object sender, RoutedEventArgs e)
        {
            if ((moderateResolution.IsChecked == true) && (moderateResolution.IsChecked != null))
            {
                moderateResolutionValue = 1;
            }
            else
            {
                moderateResolutionValue = 0;
                MW.btnSave.IsEnabled = true;
            }
            if (MW.intialloadingCheck == 0)
            {
                MW.btnSave.IsEnabled = true;
            }
        }
        /**
* \brief btnClearMemory_Click
	 \n   private void btnClearMemory_Click(object sender, RoutedEventArgs e)
* 	 \n
*  Event triggered when the Clear Memory Button is selected.
* 	 \n
* \param[in] object sender ;Object value
   \n  * \param[in] RoutedEventArgs e
* 	 \n
* \return void
*/
        private void btnClearMemory_Click(object sender, RoutedEventArgs e)
        {
            bool bProcess = false;
            // Clearing memory requires a running process named exactly "DuOS". Otherwise the
            // clear_mem_err resource message is shown.
            foreach (Process process in Process.GetProcesses())
            {
                if (process.ProcessName.Equals("DuOS"))
                {
                    bProcess = true;
                }

            }
            if (bProcess == true) //DuOS® will reboot..Do you want to clear your memory now?
            {
                {
                    DialogResult dlresult = System.Windows.Forms.MessageBox.Show("DuOS® will reboot..Do you want to clear your memory now?", 
                        "Compact Disk", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
                    // Only "Yes" sends the free memory request. "No" exits the whole application
                    // through the Windows Forms Application.Exit.
                    if (dlresult == System.Windows.Forms.DialogResult.Yes)
                    {

                        /********* Ubus free memory request *********/
                        byte[] ubus_buf = new byte[1024];

                        int ubus_buflen = 0;
                        int timeout_cnt = 3;
                        bool status;
                        do
                        {
                            System.Threading.Thread.Sleep(100); // Wait until TPL is started
                            status = ubus.connect();

                        } while ((timeout_cnt-- > 0) && !status);

                        if (status)
                        {
                            // The free memory request is a header-only message, with no payload
                            // appended.
                            ubus_buflen = ubus.create_msg_header(ubus_buf, "com.jalbevio.freememory");
                            ubus.execute_method(ubus_buf, ubus_buflen);
                        }
                        else
                        {
                            Dbg.DuOSLog(Dbg.DUOS_ERR, "Ubus connection failed\n" + System.Environment.NewLine);
                        }
                        /**********************************************/
                    }
                    else
                    {
                        System.Windows.Forms.Application.Exit();
                    }
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show((string)MW.Resources["clear_mem_err"], (string)MW.Resources["error"],
                                            System.Windows.Forms.MessageBoxButtons.OK);
            }

        }

        /**
* \brief manualDPI_Checked
	 \n  private void manualDPI_Checked(object sender, RoutedEventArgs e)
* 	 \n
*  Event triggered when the ManualDPI Button is selected and appear ManualDPI dropdown values.
* 	 \n
* \param[in] object sender ;Object value 
   \n  * \param[in] RoutedEventArgs e 
* 	 \n
* \return void
 */
        private void manualDPI_Checked(object sender, RoutedEventArgs e)
        {
            if ((manualDPI.IsChecked == true) && (manualDPI.IsChecked != null))
            {
                DPIDropDown.Visibility = System.Windows.Visibility.Visible;
            }
            else if ((manualDPI.IsChecked == false) && (manualDPI.IsChecked != null))
            {
                MW.btnSave.IsEnabled = true;
                DPIDropDown.Visibility = System.Windows.Visibility.Hidden;
            }
            if (MW.intialloadingCheck == 0)
            {
                MW.btnSave.IsEnabled = true;
            }
        }
        /**
* \brief DPIDropDown_SelectionChanged
	 \n  private void DPIDropDown_SelectionChanged(object sender, RoutedEventArgs e)
* 	 \n
*  Event triggered when the DPIDropDown value is changed/enable save button.
* 	 \n
* \param[in] object sender ;Object value
   \n  * \param[in] RoutedPropertyChangedEventArgs<object> e 
* 	 \n
* \return void
*/
        private void DPIDropDown_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // The selection is only copied into selecteddpi after initial loading. During
            // loadValues the field was already set from the XML.
            if (MW.intialloadingCheck == 0)
            {
                MW.btnSave.IsEnabled = true;
                // SelectedItem can be null if the selection is cleared, in which case ToString
                // would throw.
                selecteddpi = DPIDropDown.SelectedItem.ToString();
            }
        }
        /**
* \brief genericWiFi_Checked
	 \n  private void genericWiFi_Checked(object sender, RoutedEventArgs e)
* 	 \n
*  Event triggered when the genericWiFi Button is selected and enables save button
* 	 \n
* \param[in] object sender ;Object value 
	 \n  * \param[in] RoutedEventArgs e
* 	 \n
* \return void
*/
        private void genericWiFi_Checked(object sender, RoutedEventArgs e)
        {
            if ((genericWiFi.IsChecked == true) && (genericWiFi.IsChecked != null))
            {

            }
            else if ((genericWiFi.IsChecked == false) && (genericWiFi.IsChecked != null))
            {
                MW.btnSave.IsEnabled = true;
            }
            if (MW.intialloadingCheck == 0)
            {
                MW.btnSave.IsEnabled = true;
            }
        }
        /**
* \brief GetTotalMemoryInMB
	 \n  public static uint GetTotalMemoryInMB()
* 	 \n
*  For getting the value of TotalMemery
* 	 \n
* \param[in] void
* 	 \n
* \return uint
*/
        public static uint GetTotalMemoryInMB()
        {
            uint TotalMemory = 0;
            string Query = "SELECT Capacity FROM Win32_PhysicalMemory";
            ManagementObjectSearcher searcher =
                new ManagementObjectSearcher(Query);

            foreach (ManagementObject mo in searcher.Get())
            {
                // Each module's Capacity is in bytes and is divided by 1024*1024 per module, so
                // the total is the sum of whole megabytes per module.
                TotalMemory += System.Convert.ToUInt32(System.Convert.ToInt64(mo["Capacity"])/(1024*1024));
            }
            return TotalMemory;
        }

        /**
* \brief btnPortForwarding_Click
	 \n  private void btnPortForwarding_Click(object sender, RoutedEventArgs e)
* 	 \n
*  Function to create PortForwarding class variable
* 	 \n
* \param[in] object sender ;Object value
   \n  * \param[in] RoutedEventArgs e 
* 	 \n
* \return void
*/
        private void btnPortForwarding_Click(object sender, RoutedEventArgs e)
        {
            // The dialog receives the same XmlDocument instance, so edits it makes land in this
            // control's config.
            PortForwardingWindow pw = new PortForwardingWindow(_config);
            pw.ShowDialog();
        }
        /**
* \brief PortForwarding_Checked
	 \n  private void PortForwarding_Checked(object sender, RoutedEventArgs e)
* 	 \n
*  For event triggered when the portforwarding button is selected 
* 	 \n
* \param[in] object sender ;The object value 
	 \n  * \param[in] RoutedEventArgs e 
* 	 \n
* \return void
*/
        private void PortForwarding_Checked(object sender, RoutedEventArgs e)
        {
            // The indeterminate state of IsChecked matches neither branch and leaves
            // portforwardingValue unchanged.
            if ((PortForwarding.IsChecked == true))
            {
                portforwardingValue = 1;
                btnPortForwarding.Visibility = System.Windows.Visibility.Visible;
            }
            else if ((PortForwarding.IsChecked == false))
            {
                portforwardingValue = 0;
                MW.btnSave.IsEnabled = true;
                btnPortForwarding.Visibility = System.Windows.Visibility.Hidden;
            }
            if (MW.intialloadingCheck == 0)
            {
                MW.btnSave.IsEnabled = true;
            }
        }
        /**
* \brief fps_Checked
	 \n  private void fps_Checked(object sender, RoutedEventArgs e)
* 	 \n
*  Event triggered when the fps is checked and provides the value of FPSDropDown
* 	 \n
* \param[in] object sender ;Object value
    \n  * \param[in] RoutedEventArgs e 
* 	 \n
* \return void
*/
        private void fps_Checked(object sender, RoutedEventArgs e)
        {
            if ((fps.IsChecked == true) && (fps.IsChecked != null))
            {
                FPSDropDown.Visibility = System.Windows.Visibility.Visible;
            }
            else if ((fps.IsChecked == false) && (fps.IsChecked != null))
            {
                MW.btnSave.IsEnabled = true;
                FPSDropDown.Visibility = System.Windows.Visibility.Hidden;
            }

            if (MW.intialloadingCheck == 0)
            {
                MW.btnSave.IsEnabled = true;
            }
        }

        /**
* \brief FPSDropDown_SelectionChanged
	 \n  private void FPSDropDown_SelectionChanged(object sender, RoutedEventArgs e)
* 	 \n
*  Event triggered when the FPSDropDown value is changed that is FPS dropdown value
* 	 \n
* \param[in] object sender ;Object value
	 \n  * \param[in] RoutedEventArgs e
* 	 \n
* \return void
*/
        private void FPSDropDown_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Selecting an FPS only enables Save. The value itself is read from FPSDropDown.Text
            // in updateChanges.
            if (MW.intialloadingCheck == 0)
            {
                MW.btnSave.IsEnabled = true;
            }
        }
    }
}
