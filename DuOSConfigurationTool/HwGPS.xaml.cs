/*
 * A WPF user control that edits the hardware GPS section of an XML configuration document, under
 * duos/devices/hwgps. loadValues fills the port and serial-setting lists, sets the check boxes,
 * radio buttons and list selections from the document's nodes, then saves the file. updateChanges
 * later writes the control's state back into the same document, creating or removing child nodes
 * depending on whether GPS is on, whether auto or manual mode is chosen and whether auto baud is
 * set. Event handlers keep visibility and the group box height in step with these choices, enable
 * the main window's save button and raise GpsSelectionChanged once MW.intialloadingCheck is zero.
 * SerialSelectionChanged rebuilds the port list while the static flag holds off the port selection
 * handler.
 */
using System;
using System.IO.Ports;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using System.Xml;
using libSysEvent;

namespace DuOS_Configuration_Tool
{
    /// <summary>
    /// Interaction logic for HwGPS.xaml
    /// </summary>
    public partial class HwGPS : UserControl
    {
        /// <summary>
        /// Static, so it is shared by every instance: 1 lets COMPortList_SelectionChanged run, 0
        /// makes it do nothing. SerialSelectionChanged sets it to 0 and puts it back to 1 around
        /// its list rebuild.
        /// </summary>
        public static int selectionHandlerEnabled = 1;
        /// <summary>
        /// Assigned only in loadValues, and read and changed by updateChanges and the node helpers,
        /// so loadValues must run before any of them.
        /// </summary>
        private XmlDocument _config;
        private MainWindow MW;
        /// <summary>
        /// Set to "on" or "off" by GPS_Checked, and copied into the status node by updateChanges;
        /// it stays null until GPS_Checked has run.
        /// </summary>
        public string gpsstatus;
        /// <summary>
        /// Raised by the GPS, auto, manual and port handlers only when MW.intialloadingCheck is
        /// zero, so nothing fires while values are being loaded.
        /// </summary>
        public event SendGPSNotification GpsSelectionChanged;
        public HwGPS(MainWindow mainWindow)
        {
            InitializeComponent();
            // The main window supplies the save button, the "select" resource string, the XML
            // folder and the loading flag used throughout.
            MW = mainWindow;
        }
        public void loadValues(XmlDocument doc)
        {
            int index = 0;
            _config = doc;

            // The lists must be filled before the lookups below, or every index loop would find no
            // items and no selection would be made.
            LoadPortConfiguration();

            XmlNode HwGPSStatus = doc.SelectSingleNode(MainWindow.HwGPSStatus);

            if (HwGPSStatus != null)
            {
                // Only the exact texts "off" and "on" are handled; any other status text leaves
                // the controls as they were, and the file is still saved at the end.
                if (HwGPSStatus.InnerText == "off")
                {
                    GPS.IsChecked = false;
                    COMPortList.SelectedIndex = 0;
                    HideGPSSettings();
                }
                else if (HwGPSStatus.InnerText == "on")
                {
                    GPS.IsChecked = true;
                    autoBtn.Visibility = Visibility.Visible;
                    manualBtn.Visibility = Visibility.Visible;
                    // 120 is the height that shows only the auto and manual radio buttons, the
                    // same value GPS_Checked and autoBtn_Checked use.
                    GPSgroupBox.Height = 120; 
                    if (_config.SelectSingleNode("duos/devices/hwgps/configuration") != null)
                    {
                        XmlNode HwGPSConfiguration = _config.SelectSingleNode("duos/devices/hwgps/configuration");

                        if (HwGPSConfiguration.InnerText == "auto")
                        {
                            autoBtn.IsChecked = true;
                        }
                        else if (HwGPSConfiguration.InnerText == "manual")
                        {
                            manualBtn.IsChecked = true;

                            // With an autobaudrate node, only an "on" value checks AutoBaud and
                            // the stored serial settings are not read; without the node the serial
                            // fields are shown and filled from the document.
                            if (_config.SelectSingleNode("duos/devices/hwgps/autobaudrate") != null)
                            {
                                XmlNode autoBaudRate = _config.SelectSingleNode("duos/devices/hwgps/autobaudrate");
                                if (autoBaudRate.InnerText == "on")
                                {
                                    AutoBaud.IsChecked = true;
                                }
                            }
                            else
                            {
                                AutoBaud.IsChecked = false;
                                ShowConfiguration();
                                  GPSgroupBox.Height = 330; 

                                if (_config.SelectSingleNode("duos/devices/hwgps/bps") != null)
                                {
                                    // If no list item matches the stored text, the loop ends with
                                    // index equal to Items.Count and the node is reset to a
                                    // default. For example, bps "4801" matches none of the 13
                                    // rates, index ends at 13, and the node becomes "4800" while
                                    // the list selection is left unchanged.
                                    XmlNode BpsNode = _config.SelectSingleNode("duos/devices/hwgps/bps");
                                    // index is reused for every lookup below,
                                    // so each loop must reset it to zero before use.
                                    for (index = 0; index < BPSList.Items.Count; index++)
                                    {
                                        if (BPSList.Items[index].ToString() == BpsNode.InnerText)
                                        {
                                            BPSList.SelectedIndex = index;
                                            break;
                                        }
                                    }
                                    if (index == BPSList.Items.Count)
                                    {
                                        // The default written here is saved to disk by the Save
                                        // call at the end of loadValues, even if the user never
                                        // presses save.
                                        BpsNode.InnerText = "4800";
                                    }
                                }
                                if (_config.SelectSingleNode("duos/devices/hwgps/databits") != null)
                                {
                                    XmlNode dataBits = _config.SelectSingleNode("duos/devices/hwgps/databits");
                                    for (index = 0; index < DataBitList.Items.Count; index++)
                                    {
                                        if (DataBitList.Items[index].ToString() == dataBits.InnerText)
                                        {
                                            DataBitList.SelectedIndex = index;
                                            break;
                                        }
                                    }
                                    if (index == DataBitList.Items.Count)
                                    {
                                        dataBits.InnerText = "8";
                                    }
                                }
                                if (_config.SelectSingleNode("duos/devices/hwgps/parity") != null)
                                {
                                    XmlNode parity = _config.SelectSingleNode("duos/devices/hwgps/parity");

                                    // Parity is stored as a code, but ParityList is ordered Even,
                                    // Odd, None, Mask, Space, so the codes map to indexes 0→2
                                    // (None), 1→1 (Odd), 2→0 (Even), 3→3, 4→4. Unknown codes leave
                                    // the selection as it is and, unlike the other fields, the
                                    // node is not reset.
                                    if (parity.InnerText == "0")
                                    {
                                        ParityList.SelectedIndex = 2;
                                    }
                                    if (parity.InnerText == "1")
                                    {
                                        ParityList.SelectedIndex = 1;
                                    }
                                    if (parity.InnerText == "2")
                                    {
                                        ParityList.SelectedIndex = 0;
                                    }
                                    if (parity.InnerText == "3")
                                    {
                                        ParityList.SelectedIndex = 3;
                                    }
                                    if (parity.InnerText == "4")
                                    {
                                        ParityList.SelectedIndex = 4;
                                    }
                                }
                                if (_config.SelectSingleNode("duos/devices/hwgps/stopbits") != null)
                                {
                                    XmlNode StopBit = _config.SelectSingleNode("duos/devices/hwgps/stopbits");
                                    for (index = 0; index < StopBitList.Items.Count; index++)
                                    {
                                        if (StopBitList.Items[index].ToString() == StopBit.InnerText)
                                        {
                                            StopBitList.SelectedIndex = index;
                                            break;
                                        }
                                    }
                                    if (index == StopBitList.Items.Count)
                                    {
                                        StopBit.InnerText = "1";
                                    }
                                }
                            }
                            // Read in manual mode whether or not auto baud was set above.
                            XmlNode HwGPSComPort = _config.SelectSingleNode(MainWindow.HwGPSComPort);
                            if (HwGPSComPort != null)
                            {
                                for (index = 0; index < COMPortList.Items.Count; index++)
                                {
                                    if (COMPortList.Items[index].ToString() == HwGPSComPort.InnerText)
                                    {
                                        COMPortList.SelectedIndex = index;
                                        break;
                                    }
                                }

                                // Copies the chosen port into the static MainWindow.hwGPSPort,
                                // which the handlers below also update.
                                MainWindow.hwGPSPort = COMPortList.SelectedItem.ToString();

                                // Index 0 is the "select" placeholder added first by
                                // LoadPortConfiguration; when it is still selected, auto baud is
                                // checked and the serial fields are hidden.
                                if (COMPortList.SelectedIndex == 0)
                                {
                                    AutoBaud.IsChecked = true;
                                    HideConfiguration();
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                HideGPSSettings();
            }
            // Runs on every path, writing config.xml in the folder given by MW.getXmlFilePath(),
            // including any default values written back above.
            _config.Save(MW.getXmlFilePath() + "\\config.xml");
        }

        /// <summary>
        /// Writes the control's state into _config. It does not save the file, and nodes not
        /// written here are left unchanged.
        /// </summary>
        public void updateChanges()
        {
         
            if ((bool)GPS.IsChecked)
            {
                XmlNode HwGPSStatus = _config.SelectSingleNode(MainWindow.HwGPSStatus);
                if (HwGPSStatus != null)
                {
                    HwGPSStatus.InnerText = gpsstatus;
                }
                else
                {
                    // When hwgps has no status node, a new hwgps element holding only status is
                    // appended under duos/devices, which is assumed to exist.
                    XmlNode devicesNode = _config.SelectSingleNode("duos/devices", null);
                    XmlNode tempNode = _config.CreateNode(XmlNodeType.Element, "hwgps", null);
                    XmlNode HwGPSStatusNode = _config.CreateNode(XmlNodeType.Element, "status", null);
                    HwGPSStatusNode.InnerText = gpsstatus;
                    tempNode.AppendChild(HwGPSStatusNode);
                    devicesNode.AppendChild(tempNode);
                }

                // Ensures the configuration element exists so configNode below is not null.
                if (_config.SelectSingleNode("duos/devices/hwgps/configuration") == null)
                {
                    XmlNode hwgpsParent = _config.SelectSingleNode("duos/devices/hwgps", null);
                    XmlNode hwConfig = _config.CreateNode(XmlNodeType.Element, "configuration", null);
                    hwConfig.InnerText = "";
                    hwgpsParent.AppendChild(hwConfig);
                }

                XmlNode configNode = _config.SelectSingleNode("duos/devices/hwgps/configuration");
                // Auto mode keeps only status and configuration: comport, autobaudrate and the
                // four serial nodes are all removed.
                if ((bool)autoBtn.IsChecked)
                {
                    configNode.InnerText = "auto";
                    XmlNode GPSNode = _config.SelectSingleNode(MainWindow.HwGPSComPort);
                    if (GPSNode != null)
                    {
                        GPSNode.ParentNode.RemoveChild(GPSNode);
                    }

                    GPSNode = _config.SelectSingleNode("duos/devices/hwgps/autobaudrate");
                    if (GPSNode != null)
                    {
                        GPSNode.ParentNode.RemoveChild(GPSNode);
                    }

                    removeConfigurationNodes();
                }
                else if ((bool)manualBtn.IsChecked)
                {
                    configNode.InnerText = "manual";
                    // Manual mode with the placeholder selected means no port was chosen, so the
                    // comport and serial nodes are removed.
                    if (COMPortList.SelectedIndex == 0)
                    {
                        XmlNode HwGPSComPort = _config.SelectSingleNode(MainWindow.HwGPSComPort);

                        if (HwGPSComPort != null)
                        {
                            HwGPSComPort.ParentNode.RemoveChild(HwGPSComPort);
                        }
                        removeConfigurationNodes();
                    }
                    else
                    {
                        // A real port is chosen: the comport node is updated if present, otherwise
                        // created under hwgps.
                        var selectedCOMPort = COMPortList.SelectedItem;
                        XmlNode HwGPSComPort = _config.SelectSingleNode(MainWindow.HwGPSComPort);

                        if (HwGPSComPort != null)
                        {
                            HwGPSComPort.InnerText = selectedCOMPort.ToString();
                        }
                        else if (HwGPSComPort == null)
                        {
                            XmlNode hwgpsNode = _config.SelectSingleNode("duos/devices/hwgps", null);
                            XmlNode tempNode = _config.CreateNode(XmlNodeType.Element, "comport", null);
                            tempNode.InnerText = selectedCOMPort.ToString();
                            hwgpsNode.AppendChild(tempNode);
                        }
                    }
                    // With auto baud off, autobaudrate is removed, and serial nodes are written
                    // only when a comport node exists, so the placeholder case above leaves none.
                    if((bool)!AutoBaud.IsChecked) 
                    {
                         XmlNode GPSNode = _config.SelectSingleNode("duos/devices/hwgps/autobaudrate");
                         if (GPSNode != null)
                         {
                             GPSNode.ParentNode.RemoveChild(GPSNode);
                         }

                         if (_config.SelectSingleNode(MainWindow.HwGPSComPort) != null)
                         {
                             addConfigurationNodes();
                         }
                                              	
                    }
                    else if ((bool)AutoBaud.IsChecked)
                    {
                        // With auto baud on, autobaudrate is set to "on" (created if needed) and
                        // the serial settings are dropped, since auto baud replaces them.
                        XmlNode autobaudNode = _config.SelectSingleNode("duos/devices/hwgps/autobaudrate");

                       if (autobaudNode != null)
                       {
                            autobaudNode.InnerText = "on";
                       }
                       else
                       {
                           XmlNode hwgpsNode = _config.SelectSingleNode("duos/devices/hwgps", null);
                           XmlNode tempNode = _config.CreateNode(XmlNodeType.Element, "autobaudrate", null);
                           tempNode.InnerText = "on";
                           hwgpsNode.AppendChild(tempNode);
                       }
                      removeConfigurationNodes();
                	}      
                }
            }
            else
            {
                // Turning GPS off removes the whole hwgps element, status included; loadValues
                // then finds no status and hides the GPS settings.
                XmlNode HWGPSDevice = _config.SelectSingleNode("duos/devices/hwgps", null);
                if (HWGPSDevice != null)
                {
                    HWGPSDevice.ParentNode.RemoveChild(HWGPSDevice);
                }
            }
        }

        /// <summary>
        /// Removes bps, databits, parity and stopbits, each only if present, so it is harmless to
        /// call when some or all are missing.
        /// </summary>
        private void removeConfigurationNodes()
        {
            XmlNode GPSNode = _config.SelectSingleNode("duos/devices/hwgps/bps");
            if (GPSNode != null)
            {
                GPSNode.ParentNode.RemoveChild(GPSNode);
            }
            GPSNode = _config.SelectSingleNode("duos/devices/hwgps/databits");
            if (GPSNode != null)
            {
                GPSNode.ParentNode.RemoveChild(GPSNode);
            }
            GPSNode = _config.SelectSingleNode("duos/devices/hwgps/parity");
            if (GPSNode != null)
            {
                GPSNode.ParentNode.RemoveChild(GPSNode);
            }
            GPSNode = _config.SelectSingleNode("duos/devices/hwgps/stopbits");
            if (GPSNode != null)
            {
                GPSNode.ParentNode.RemoveChild(GPSNode);
            }
        }

        /// <summary>
        /// Each value is read from the current SelectedItem; a list with no selection makes
        /// ToString throw.
        /// </summary>
        private void addConfigurationNodes()
        {
            // Each of the four settings updates its node if present, otherwise appends a new node
            // under hwgps, so calling it twice gives no duplicates.
            var selectedBPSItem = BPSList.SelectedItem;
            if (_config.SelectSingleNode("//duos/devices/hwgps/bps") != null)
            {
                XmlNode bpsNode = _config.SelectSingleNode("//duos/devices/hwgps/bps");
                bpsNode.InnerText = selectedBPSItem.ToString();
            }
            else
            {
                XmlNode hwgpsNode = _config.SelectSingleNode("duos/devices/hwgps", null);
                XmlNode tempNode = _config.CreateNode(XmlNodeType.Element, "bps", null);
                tempNode.InnerText = selectedBPSItem.ToString();
                hwgpsNode.AppendChild(tempNode); 
            }

            var selectedDataBitsItem = DataBitList.SelectedItem;
            if (_config.SelectSingleNode("//duos/devices/hwgps/databits") != null)
            {
                XmlNode dataBitsNode = _config.SelectSingleNode("//duos/devices/hwgps/databits");
                dataBitsNode.InnerText = selectedDataBitsItem.ToString();
            }
            else
            {
                XmlNode hwgpsNode = _config.SelectSingleNode("duos/devices/hwgps", null);
                XmlNode tempNode = _config.CreateNode(XmlNodeType.Element, "databits", null);
                tempNode.InnerText = selectedDataBitsItem.ToString();
                hwgpsNode.AppendChild(tempNode);
            }

            var selectedParityItem = ParityList.SelectedItem;
            if (_config.SelectSingleNode("//duos/devices/hwgps/parity") != null)
            {
                XmlNode parityNode = _config.SelectSingleNode("//duos/devices/hwgps/parity");
                // The reverse of the parity mapping in loadValues, e.g. "Even" is written as "2",
                // which loads back as index 0, Even. A selection matching none of the five names
                // leaves an existing node's text unchanged or a new node empty.
                if (selectedParityItem.ToString() == "None")
                {
                    parityNode.InnerText = "0";
                }
                if (selectedParityItem.ToString() == "Odd")
                {
                    parityNode.InnerText = "1";
                }
                if (selectedParityItem.ToString() == "Even")
                {
                    parityNode.InnerText = "2";
                }
                if (selectedParityItem.ToString() == "Mask")
                {
                    parityNode.InnerText = "3";
                }
                if (selectedParityItem.ToString() == "Space")
                {
                    parityNode.InnerText = "4";
                }
            }
            else
            {
                XmlNode hwgpsNode = _config.SelectSingleNode("duos/devices/hwgps", null);
                XmlNode tempNode = _config.CreateNode(XmlNodeType.Element, "parity", null);
                if (selectedParityItem.ToString() == "None")
                {
                    tempNode.InnerText = "0";
                }
                if (selectedParityItem.ToString() == "Odd")
                {
                    tempNode.InnerText = "1";
                }
                if (selectedParityItem.ToString() == "Even")
                {
                    tempNode.InnerText = "2";
                }
                if (selectedParityItem.ToString() == "Mask")
                {
                    tempNode.InnerText = "3";
                }
                if (selectedParityItem.ToString() == "Space")
                {
                    tempNode.InnerText = "4";
                }
                hwgpsNode.AppendChild(tempNode);
            }

            var selectedStopBitItem = StopBitList.SelectedItem;
            if (_config.SelectSingleNode("//duos/devices/hwgps/stopbits") != null)
            {
                XmlNode stopbitsNode = _config.SelectSingleNode("//duos/devices/hwgps/stopbits");
                stopbitsNode.InnerText = selectedStopBitItem.ToString();
            }
            else
            {
                XmlNode hwgpsNode = _config.SelectSingleNode("duos/devices/hwgps", null);
                XmlNode tempNode = _config.CreateNode(XmlNodeType.Element, "stopbits", null);
                tempNode.InnerText = selectedStopBitItem.ToString();
                hwgpsNode.AppendChild(tempNode);
            }
        }

        /// <summary>
        /// Handles both states: on shows the auto and manual radios and selects auto; off collapses
        /// the settings and clears the static port.
        /// </summary>
        private void GPS_Checked(object sender, RoutedEventArgs e)
        {
            if ((bool)GPS.IsChecked)
            {
                gpsstatus = "on";
                GPSgroupBox.Height = 120;
                autoBtn.IsChecked = true;
                autoBtn.Visibility = Visibility.Visible;
                manualBtn.Visibility = Visibility.Visible;
            }
            else if ((bool)!GPS.IsChecked)
            {
                gpsstatus = "off";
                // Enabled here even during initial loading, unlike the guarded block below.
                MW.btnSave.IsEnabled = true;
                HideGPSSettings();
                MainWindow.hwGPSPort = "";
            }
            
            // intialloadingCheck is zero only after loading, so check changes made by loadValues
            // do not enable save or raise the event.
            if (MW.intialloadingCheck == 0)
            {
                MW.btnSave.IsEnabled = true;
                  GpsSelectionChanged();
            }
        }

        private void COMPortList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // selectionHandlerEnabled is cleared by SerialSelectionChanged while it rebuilds the
            // list, so the Clear and re-add there do not run this handler.
            if (selectionHandlerEnabled == 1)
            {
                // Skips the port copy when the list is empty, leaving hwGPSPort unchanged.
                if (COMPortList.Items.Count != 0)
                {
                    MainWindow.hwGPSPort = COMPortList.SelectedItem.ToString();
                }

                if (MW.intialloadingCheck == 0)
                {
                    MW.btnSave.IsEnabled = true;
                      GpsSelectionChanged();
                }

                // Height 150 shows the radios and the port row; a real port with auto baud off
                // grows to 330 to show the serial fields, but only after loading.
                if (COMPortList.SelectedIndex == 0)
                {
                    GPSgroupBox.Height = 150;
                }
                else if (COMPortList.SelectedIndex != 0 && MW.intialloadingCheck == 0)
                {
                    if ((bool)!AutoBaud.IsChecked)
                    {
                        ShowConfiguration();
                        GPSgroupBox.Height = 330; 	
                    }
                }
            }
        }

        /// <summary>
        /// The "select" placeholder goes first, so real ports start at index 1, and the port named
        /// in the document's SerialComPort node is left out so GPS and serial cannot share it.
        /// </summary>
        private void LoadPortConfiguration()
        {
            XmlNode serialComPort = _config.SelectSingleNode(MainWindow.SerialComPort);

            COMPortList.Items.Add((string)MW.Resources["select"]);
            string[] portNames = SerialPort.GetPortNames();
            foreach (string portName in portNames)
            {
                if (serialComPort != null && portName == serialComPort.InnerText)
                { 
                }
                else
                {
                    COMPortList.Items.Add(portName);
                }
            }

            // btnRestore relies on this order: indexes 4, 3, 2 and 0 select 4800, 8, None and 1,
            // the same defaults loadValues writes back.
            BPSList.Items.Add("120");
            BPSList.Items.Add("300");
            BPSList.Items.Add("1200");
            BPSList.Items.Add("2400");
            BPSList.Items.Add("4800");
            BPSList.Items.Add("9600");
            BPSList.Items.Add("19200");
            BPSList.Items.Add("38400");
            BPSList.Items.Add("57600");
            BPSList.Items.Add("115200");
            BPSList.Items.Add("230400");
            BPSList.Items.Add("460800");
            BPSList.Items.Add("921600");

            DataBitList.Items.Add("5");
            DataBitList.Items.Add("6");
            DataBitList.Items.Add("7");
            DataBitList.Items.Add("8");

            // loadValues and addConfigurationNodes depend on this order for the parity code
            // mapping.
            ParityList.Items.Add("Even");
            ParityList.Items.Add("Odd");
            ParityList.Items.Add("None");
            ParityList.Items.Add("Mask");
            ParityList.Items.Add("Space");

            StopBitList.Items.Add("1");
            StopBitList.Items.Add("1.5");
            StopBitList.Items.Add("2");
        }

        /// <summary>
        /// Height 80 leaves only the GPS check box visible; everything else is hidden, including
        /// the serial fields via HideConfiguration.
        /// </summary>
        private void HideGPSSettings()
        {
            GPSgroupBox.Height = 80;
            COMPortList.Visibility = Visibility.Hidden;
            textBlockCOM.Visibility = Visibility.Hidden;
            autoBtn.Visibility = Visibility.Hidden;
            manualBtn.Visibility = Visibility.Hidden;
            AutoBaud.Visibility = Visibility.Hidden;
            HideConfiguration();
        }

        /// <summary>
        /// Also hides the flow control row, which ShowConfiguration never shows again, so it stays
        /// hidden.
        /// </summary>
        private void HideConfiguration()
        {
            textBlockBR.Visibility = Visibility.Hidden;
            textBlockDB.Visibility = Visibility.Hidden;
            textBlockP.Visibility = Visibility.Hidden;
            textBlockSB.Visibility = Visibility.Hidden;
            textBlockFC.Visibility = Visibility.Hidden;
            BPSList.Visibility = Visibility.Hidden;
            DataBitList.Visibility = Visibility.Hidden;
            ParityList.Visibility = Visibility.Hidden;
            StopBitList.Visibility = Visibility.Hidden;
            FlowControlList.Visibility = Visibility.Hidden;
            btnRestore.Visibility = Visibility.Hidden;
        }

        private void ShowConfiguration()
        {
            textBlockBR.Visibility = Visibility.Visible;
            textBlockDB.Visibility = Visibility.Visible;
            textBlockP.Visibility = Visibility.Visible;
            textBlockSB.Visibility = Visibility.Visible;
            BPSList.Visibility = Visibility.Visible;
            DataBitList.Visibility = Visibility.Visible;
            ParityList.Visibility = Visibility.Visible;
            StopBitList.Visibility = Visibility.Visible;
            btnRestore.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Only enables save once loading is over; the chosen values are read later by
        /// addConfigurationNodes.
        /// </summary>
        private void SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (MW.intialloadingCheck == 0)
            {
                MW.btnSave.IsEnabled = true;
            }
        }

        /// <summary>
        /// Restores 4800 baud, 8 data bits, None parity and 1 stop bit by index, using the order
        /// set in LoadPortConfiguration.
        /// </summary>
        private void btnRestore_Click(object sender, RoutedEventArgs e)
        {
            MW.btnSave.IsEnabled = true;
            BPSList.SelectedIndex = 4;
            DataBitList.SelectedIndex = 3;
            ParityList.SelectedIndex = 2;
            StopBitList.SelectedIndex = 0;
        }

        /// <summary>
        /// Auto mode hides the port and serial controls and clears the static port, matching
        /// updateChanges removing the comport node.
        /// </summary>
        private void autoBtn_Checked(object sender, RoutedEventArgs e) 
        {
            if ((bool)autoBtn.IsChecked)
            {
                COMPortList.Visibility = Visibility.Hidden;
                textBlockCOM.Visibility = Visibility.Hidden;
                AutoBaud.Visibility = Visibility.Hidden;
                GPSgroupBox.Height = 120;
                HideConfiguration();
                MainWindow.hwGPSPort = "";
            }

            if (MW.intialloadingCheck == 0)
            {
                MW.btnSave.IsEnabled = true;
                  GpsSelectionChanged();
            }
        }

        /// <summary>
        /// Save is enabled in both states; the serial fields are shown only when auto baud is off
        /// and a real port (index above 0) is selected.
        /// </summary>
        private void AutoBaud_Checked(object sender, RoutedEventArgs e)
        {
            if (MW.intialloadingCheck == 0)
            {
                MW.btnSave.IsEnabled = true;
            }

            if ((bool)AutoBaud.IsChecked)
            {
                HideConfiguration();
                GPSgroupBox.Height = 150; 
            }
            else if ((bool)!AutoBaud.IsChecked && COMPortList.SelectedIndex != 0)
            {
                GPSgroupBox.Height = 330; 
                ShowConfiguration();
            }
        }

        private void manualBtn_Checked(object sender, RoutedEventArgs e)
        {
            // With no selection, rebuilding the list selects the placeholder, so SelectedItem is
            // not null for the ToString below.
            if (COMPortList.SelectedItem == null)
            {
                reload_comportlist();
            }

            MainWindow.hwGPSPort = COMPortList.SelectedItem.ToString();

            if (MW.intialloadingCheck == 0)
            {
                MW.btnSave.IsEnabled = true;
                // A user switch to manual starts with auto baud on, so the serial fields stay
                // hidden until auto baud is cleared.
                AutoBaud.IsChecked = true;
                GpsSelectionChanged();
            }

            COMPortList.Visibility = Visibility.Visible;
            textBlockCOM.Visibility = Visibility.Visible;
            AutoBaud.Visibility = Visibility.Visible;
            GPSgroupBox.Height = 150;
        }

        /// <summary>
        /// Rebuilds the list like LoadPortConfiguration but leaves out the port in the static
        /// MainWindow.serialPort rather than the XML node, and ends with the placeholder selected.
        /// </summary>
        public void reload_comportlist()
        {
            COMPortList.Items.Clear();
            COMPortList.Items.Add((string)MW.Resources["select"]);
            string[] portNames = SerialPort.GetPortNames();
            foreach (string portName in portNames)
            {
                if (!(String.IsNullOrEmpty(MainWindow.serialPort)) && portName == MainWindow.serialPort)
                {
                }
                else
                {
                    COMPortList.Items.Add(portName);
                }
            }
            COMPortList.SelectedItem = (string)MW.Resources["select"];
        }

        /// <summary>
        /// Called when the serial port choice changes: it remembers the current GPS port, rebuilds
        /// the list without the serial port, and selects the remembered port again when the list
        /// holds any real port.
        /// </summary>
        public void SerialSelectionChanged()
        {
            selectionHandlerEnabled = 0;
            try
            {
                string selectedPort;
                if (COMPortList.SelectedItem == null)
                {
                    // A null selection is treated as the placeholder, so the rebuilt list ends on
                    // "select".
                    selectedPort = (string)MW.Resources["select"];
                }
                else
                {
                    selectedPort = COMPortList.SelectedItem.ToString();
                }

                if (COMPortList.Items != null)
                {
                    reload_comportlist();
                    if (COMPortList.Items.Count > 1)
                    {
                        COMPortList.SelectedItem = selectedPort;
                    }
                }
            }
            catch (Exception)
            {
            }
            // Set after the try/catch, so the port handler is enabled again even when the rebuild
            // throws and the exception is discarded.
            selectionHandlerEnabled = 1;
        }
    }
}
