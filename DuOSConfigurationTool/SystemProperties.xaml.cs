/*
 * Edits the IMEI and model values in the config. loadValues fills the text boxes from the
 * document. updateChanges rejects a colon in either field or an IMEI that is not exactly 15
 * characters long. If the process checked by isDuOSRunning is up, it then sends "imei:model" over
 * libSysEvent's Ubus. Finally it updates the existing nodes, saves the file and disables Save.
 * Whether that process is running is checked again at load, on each focus of the model box and at
 * save.
 */
using System;
using System.Text;
using System.Xml;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using libSysEvent;
using System.Windows.Threading;
using System.Diagnostics;




namespace DuOS_Configuration_Tool
{
        public partial class SystemProperties : System.Windows.Controls.UserControl
        {

            private XmlDocument _config;
            libSysEvent.Ubus ubus = new libSysEvent.Ubus();
            MainWindow MW;
            public bool isDuOSRunning()
            {
                bool running = false;
                // Scans every process for an exact, case-sensitive name match.
                Process[] processes = Process.GetProcesses();
                foreach (Process process in processes)
                {
                    if (process.ProcessName.Equals("DuOS"))
                        running = true;
                }
                return running;

            }
            /// <summary>
            /// Method name given to the Ubus message header.
            /// </summary>
            public const string ANDROID_PROPERTIES = "com.jalbevio.imei.model";

            public SystemProperties(MainWindow mainWindow)
            {
                InitializeComponent();
                MW = mainWindow;
            }

            public void loadValues(XmlDocument doc)
            {
                _config = doc;
                // Checked at each load: the model box is writable only if DuOS is running then.
                txtModel.IsReadOnly = !isDuOSRunning();

                XmlNode imeiNode = _config.SelectSingleNode(MainWindow.PropertiesImei);
                if (imeiNode != null)
                {
                    txtImei.Text = imeiNode.InnerText;
                }
                XmlNode modelNode = _config.SelectSingleNode(MainWindow.PropertiesModel);
                if (modelNode != null)
                {
                    txtModel.Text = modelNode.InnerText;
                }

             
            }

    
            private void btnCreateImei_Click(object sender, RoutedEventArgs e)
            {
                MW.btnSave.IsEnabled = true;
                // Builds 15 random digits 0–9 (leading zeros allowed), enough to pass the length
                // check in updateChanges.
                Random rd = new Random();
                StringBuilder imeiNumber = new StringBuilder();
                for (int count = 0; count < 15; count++)
                {
                    imeiNumber.Append(rd.Next(0, 10));
                }
                txtImei.Text = imeiNumber.ToString();

            }

            public void updateChanges()
            {
                XmlNode imeiNode;
                byte[] buff = new byte[1024];
                int offset = 0;
                String imei;

                String model = txtModel.Text;
                imei = txtImei.Text;
                // The colon separates IMEI from model in the message, so either field holding one
                // is rejected and nothing is saved; e.g. model "A:B" would give "imei:A:B".
                if (model.Contains(":") || imei.Contains(":"))
                {
                    System.Windows.Forms.MessageBox.Show((string)MW.Resources["special_char_check"], (string)MW.Resources["error"], MessageBoxButtons.OK);
                    return;
                }
                    

               
                // Only the character count is checked.
                if (imei.Length != 15)
                {
                    System.Windows.Forms.MessageBox.Show((string)MW.Resources["imei_validate"], (string)MW.Resources["error"], MessageBoxButtons.OK);
                    return;
                }


                if (isDuOSRunning() == true)
                {
                   
                    string propsettings = imei + ":" + model;
      
                    // The message is built in buff: offset starts at the header's returned size
                    // and grows by the size the string call returns, and that total is passed to
                    // execute_method.
                    ubus.connect();
                    offset = ubus.create_msg_header(buff, ANDROID_PROPERTIES);
                    offset += ubus.msg_add_string(buff, offset, propsettings);
                    ubus.execute_method(buff, offset);

                }

                // Nodes that are missing are not created, so only values already in the config are
                // saved.
                imeiNode = _config.SelectSingleNode(MainWindow.PropertiesImei);
                if (imeiNode != null)
                {
                    imeiNode.InnerText = txtImei.Text;
                }

                XmlNode modelNode = _config.SelectSingleNode(MainWindow.PropertiesModel);
                if (modelNode != null)
                {
                    modelNode.InnerText = txtModel.Text;
                }

                // Saves straight to config.xml and turns Save off, without waiting for
                // MainWindow's save.
                _config.Save(MW.getXmlFilePath() + "\\config.xml");

                MW.btnSave.IsEnabled = false;
            }

            private void txtModel_GotFocus(object sender, RoutedEventArgs e)
            {
                // When the process is not running, the box is read-only (set in loadValues), so
                // focusing it only shows a warning.
                if (!isDuOSRunning())
                    textBlockWarning.Text = (string)MW.Resources["prop_launch_err"];
                else
                    MW.btnSave.IsEnabled = true;
            }

            private void txtModel_LostFocus(object sender, RoutedEventArgs e)
            {
                // Clears the warning set in txtModel_GotFocus.
                if (!isDuOSRunning())
                    textBlockWarning.Text = "";
            }

            private void txtImei_GotFocus(object sender, RoutedEventArgs e)
            {
                MW.btnSave.IsEnabled = true;
            }
        }

}
