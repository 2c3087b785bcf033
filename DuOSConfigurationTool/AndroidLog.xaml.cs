/*
 * Keeps one checkbox and the Android log serial port flag in the shared config document in step.
 * loadValues stores the document and sets the box from "1" or "0". The click handler records the
 * choice in SerialPortChecked and enables MainWindow's Save button. updateChanges writes that
 * field back, creating androidlog/serialport under duos when the node is missing, so loadValues
 * must run first to set _config.
 */
using System.Xml;
using System.Windows.Controls;
using System.Windows;

namespace DuOS_Configuration_Tool
{
    public partial class AndroidLog :UserControl
    {
        /// <summary>
        /// 1 when the box was last clicked on, 0 otherwise; updateChanges writes this value, not
        /// the checkbox itself.
        /// </summary>
        public int SerialPortChecked = 0;
        private XmlDocument _config;
        MainWindow MW;
   
        public AndroidLog(MainWindow mainWindow)
        {
            InitializeComponent();
            MW = mainWindow;

        }

        private void androidlog_checkbox_clicked(object sender, RoutedEventArgs e)
        {
            if (androidlog_checkbox.IsChecked == true)
            {
                SerialPortChecked = 1;
                
            }
            else
            {
                SerialPortChecked = 0;
                MW.btnSave.IsEnabled = true;
            }


            // Checking enables Save only when MainWindow.intialloadingCheck is 0; unchecking has
            // already enabled it above either way.
            if (MW.intialloadingCheck == 0)
                MW.btnSave.IsEnabled = true;
        }

        public void loadValues(XmlDocument doc)
        {
            _config = doc;

            XmlNode node = _config.SelectSingleNode(MainWindow.AndroidLogSerialPort);
                
            if (node!= null)
            {
                // Text other than "1" or "0" leaves the checkbox as it was.
                if (node.InnerText.Equals("1"))
                {
                    androidlog_checkbox.IsChecked = true;
                }
                else if (node.InnerText.Equals("0"))
                {
                    androidlog_checkbox.IsChecked = false;
                    
                }
            }
        }

        public void updateChanges()
        {
            XmlNode node = _config.SelectSingleNode(MainWindow.AndroidLogSerialPort);

            if (node != null)
            {
                if (SerialPortChecked == 1)
                    node.InnerText = "1";
                else if (SerialPortChecked==0)
                    node.InnerText = "0";
            }
            else
            {
                XmlNode duosNode = _config.SelectSingleNode("duos");
                XmlNode androidLogNode = _config.CreateNode(XmlNodeType.Element, "androidlog", null);
                XmlNode serialstatus = _config.CreateNode(XmlNodeType.Element, "serialport", null);

                // Writes "0" or "1", the same values loadValues reads back.
                serialstatus.InnerText = SerialPortChecked.ToString();

                androidLogNode.AppendChild(serialstatus);

                duosNode.AppendChild(androidLogNode);
            }

           
        }


    }
}
