/*
 * Offers an on/off toggle and a port list for the devices/serialport section of the config
 * document. loadValues fills the list with a placeholder and the system's ports, minus the GPS
 * port, then applies the saved status and port and saves the file. The handlers record the status,
 * update the static MainWindow.serialPort and raise SerialSelectionChanged so the GPS panel
 * rebuilds its list. GpsSelectionChanged works the other way, rebuilding this list from
 * MainWindow.hwGPSPort. updateChanges writes the status and port, or removes the whole section.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.IO.Ports;
using System.Xml;

namespace DuOS_Configuration_Tool
{
    public partial class SerialComPort : UserControl
    {
        private XmlDocument _config;
        private MainWindow MW;
        /// <summary>
        /// Becomes "on" or "off" only in SerialComPort_Checked; loadValues does not set it, and
        /// updateChanges writes whatever it holds.
        /// </summary>
        public string serialportstatus;
        /// <summary>
        /// Private backing field, invoked directly by both handlers; DevicesSettings adds
        /// HwGPS.SerialSelectionChanged to it.
        /// </summary>
        private event SendSerialNotification listenersForSerialSelectionChange;
        public event SendSerialNotification SerialSelectionChanged
        {
            add
            {
                listenersForSerialSelectionChange += value;
            }
            remove
            {
                listenersForSerialSelectionChange -= value;
            }
        }

        public SerialComPort(MainWindow mainWindow)
        {
            InitializeComponent();
            MW = mainWindow;

        }


        public void loadValues(XmlDocument doc)
        {
            _config = doc;
            XmlNode node = _config.SelectSingleNode(MainWindow.HwGPSComPort);

            // The placeholder sits at index 0, which updateChanges treats as "no port".
            SerialPortList.Items.Add((string)MW.Resources["select"]);


            String[] portNames = SerialPort.GetPortNames();
            foreach (string portName in portNames)
            {
                // Skips the port saved for GPS; e.g. system ports COM1 and COM3 with GPS on COM3
                // give [placeholder, COM1].
                if ((node == null) || (portName != node.InnerText))
                    SerialPortList.Items.Add(portName);


            }
            {
                XmlNode statusNode = doc.SelectSingleNode(MainWindow.SerialPortStatus);
                {
                    {
                        // Status text other than "on" or "off" leaves the box and list visibility
                        // unchanged.
                        if (statusNode != null)
                        {
                            if (statusNode.InnerText == "off")
                            {
                                serialport.IsChecked = false;
                                SerialPortList.Visibility = Visibility.Hidden;

                            }
                            else if (statusNode.InnerText == "on")
                            {
                                serialport.IsChecked = true;
                                SerialPortList.Visibility = Visibility.Visible;
                                XmlNode serialportNode = _config.SelectSingleNode(MainWindow.SerialComPort);
                                if (serialportNode != null)
                                {
                                    // Matches by text; a saved port missing from the list, such as
                                    // an unplugged one, selects nothing and leaves
                                    // MainWindow.serialPort unset.
                                    for (int i = 0; i < SerialPortList.Items.Count; i++)
                                    {
                                        if (SerialPortList.Items[i].ToString() == serialportNode.InnerText)
                                        {
                                          SerialPortList.SelectedIndex=i;
                                           break;
                                        }
                                    }
                                    if (SerialPortList.SelectedItem != null)
                                        MainWindow.serialPort = SerialPortList.SelectedItem.ToString();
                                 }
                                
                            }

                        }
                        else
                        {
                            SerialPortList.Visibility = Visibility.Hidden;

                        }

                        // Each load writes the document to config.xml in the folder from
                        // MW.getXmlFilePath.
                        _config.Save(MW.getXmlFilePath() + "\\config.xml");
                    }
                }
            }
        }

        public void updateChanges()
        {


            if (serialport.IsChecked == true)
            {
                // When the status node is missing, serialport/status is created under
                // duos/devices, which lets the port branch below find serialport.
                XmlNode statusNode = _config.SelectSingleNode(MainWindow.SerialPortStatus);

                if (statusNode != null)
                    statusNode.InnerText = serialportstatus;
                else
                {
                    XmlNode deviceNode = _config.SelectSingleNode("duos/devices");
                    XmlNode serialPortNode = _config.CreateNode(XmlNodeType.Element, "serialport", null);
                    XmlNode serialstatus = _config.CreateNode(XmlNodeType.Element, "status", null);
                    serialstatus.InnerText = serialportstatus;

                    serialPortNode.AppendChild(serialstatus);
                    deviceNode.AppendChild(serialPortNode);
                }

                // Index 0 is the placeholder, so choosing it removes the saved port; with no
                // choice at all the saved port is kept.
                if (SerialPortList.SelectedIndex == 0)
                {
                    XmlNode node = _config.SelectSingleNode(MainWindow.SerialComPort);
                    if (node != null)
                    {
                        node.ParentNode.RemoveChild(node);
                    }
                }
                else if (SerialPortList.SelectedIndex > 0)
                {
                    // The selected port text is written into the existing serialcomport node, or
                    // into a new one placed under the serialport element found or made above.
                    object selectedPort = SerialPortList.SelectedItem;
                    XmlNode node = _config.SelectSingleNode(MainWindow.SerialComPort);
                    if (node != null)
                    {
                        node.InnerText = selectedPort.ToString();
                     }
                    else if (node == null)
                    {
                        XmlNode serialPNode = _config.SelectSingleNode("duos/devices/serialport");
                        XmlNode serialCNode = _config.CreateNode(XmlNodeType.Element, "serialcomport", null);

                        serialCNode.InnerText = selectedPort.ToString();

                        serialPNode.AppendChild(serialCNode);
                    }

                }

            }
            else
            {
                // Unchecked removes the whole serialport element, so the saved port goes with the
                // status.
                XmlNode comNode = _config.SelectSingleNode("duos/devices/serialport");
                if (comNode != null)
                {
                    comNode.ParentNode.RemoveChild(comNode);
                }
 
            }

        }

        
        private void SerialComPort_Checked(object sender, RoutedEventArgs e)
        {

            // A null IsChecked, as on a three-state box, matches neither branch and keeps the
            // previous status.
            if (serialport.IsChecked == true)
            {
                serialportstatus = "on";
                SerialPortList.Visibility = Visibility.Visible;
                
            }
            else if (serialport.IsChecked == false)
            {
                serialportstatus = "off";

                SerialPortList.Visibility = Visibility.Hidden;
                MainWindow.serialPort = "";
            }
           
            // During initial loading neither Save nor the GPS panel is notified.
            if (MW.intialloadingCheck == 0)
            {
                MW.btnSave.IsEnabled = true;
                listenersForSerialSelectionChange();
            }

        }

        /// <summary>
        /// Static, so shared by every instance. GpsSelectionChanged sets it to 0 while rebuilding
        /// the list, so the rebuild's selection changes do not notify the GPS panel back and start
        /// another round.
        /// </summary>
        public static int selectionHandlerEnabled = 1;
        private void SerialPortList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (selectionHandlerEnabled == 0)
                return;

            // Skipped when the list is empty, for example right after Items.Clear.
            if (SerialPortList.Items.Count != 0)
                MainWindow.serialPort = SerialPortList.SelectedItem.ToString();

            if (MW.intialloadingCheck == 0)
            {
                MW.btnSave.IsEnabled = true;
                listenersForSerialSelectionChange();
            }
        }


        public void reload_serialportlist()
        {
            // Rebuilds from scratch, leaving out MainWindow.hwGPSPort, and ends with the
            // placeholder selected.
            SerialPortList.Items.Clear();
            SerialPortList.Items.Add((string)MW.Resources["select"]);


            String[] portNames = SerialPort.GetPortNames();

            foreach (string portName in portNames)
            {
                if (MainWindow.hwGPSPort == null)
                    SerialPortList.Items.Add(portName);
                else if (portName != MainWindow.hwGPSPort)
                    SerialPortList.Items.Add(portName);


                
            }

                SerialPortList.SelectedItem = (string)MW.Resources["select"];

        }

        public void GpsSelectionChanged()
        {
            selectionHandlerEnabled = 0;
            // Any exception is swallowed, so selectionHandlerEnabled is always set back to 1
            // afterwards.
            try
            {
                string selectedPort;
                // Remembers the current choice so it can be reselected after the rebuild; with
                // nothing chosen the placeholder is used.
                if (SerialPortList.SelectedItem == null)
                    selectedPort = (string)MW.Resources["select"];
                else
                    selectedPort = SerialPortList.SelectedItem.ToString();
                if (SerialPortList.Items != null)
                {
                    reload_serialportlist();
                    // A count above 1 means at least one real port is listed besides the
                    // placeholder.
                    if (SerialPortList.Items.Count > 1)
                        SerialPortList.SelectedItem = selectedPort;
                }


            }
            catch (Exception)
            {
            }
            selectionHandlerEnabled = 1;


        }
    }
}
