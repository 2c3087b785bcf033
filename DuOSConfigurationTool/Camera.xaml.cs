/*
 * Ties one checkbox to the swapcamera/enabled flag in the config document. loadValues keeps the
 * document and sets the box, and the Checked and Unchecked handlers then edit the document at
 * once. Because of this the class has no updateChanges, and DevicesSettings.updateChanges does not
 * call into it. Checking creates duos/swapcamera/enabled when it is absent.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Xml;

namespace DuOS_Configuration_Tool
{
    public partial class Camera : UserControl
    {
 
        private XmlDocument _config;
        MainWindow MW;

        public Camera(MainWindow mainWindow)
        {
            InitializeComponent();
            MW = mainWindow;
        }

        /// <summary>
        /// "1" checks the box; any other text, or no swapcamera/enabled element, clears it. Setting
        /// IsChecked here fires the checkbox handlers, which write into the document.
        /// </summary>
        public void loadValues(XmlDocument doc)
        {
            _config = doc;

            XmlNode node = doc.SelectSingleNode(MainWindow.SwapCamera);

            if (node != null)
            {

                string cameraswapStatus = node.InnerText;
                int swapStatus;

                // TryParse also accepts forms such as "01" or " 1 ", which parse to 1 and check
                // the box; "2" or "yes" clear it.
                if (int.TryParse(cameraswapStatus, out swapStatus) && swapStatus == 1)
                {
                    inbox.IsChecked = true;
                }
                else
                {
                    inbox.IsChecked = false;
                }
            }
            else
            {
                inbox.IsChecked = false;
            }

        }

        private void facing_Checked(object sender, RoutedEventArgs e)
        {
           
            if (_config.SelectSingleNode("duos/swapcamera/enabled") == null)
            {
                XmlNode duosNode = _config.SelectSingleNode("duos");
                // An existing swapcamera element is reused, so only the missing enabled child is
                // added.
                XmlNode swapCameraNode = _config.SelectSingleNode("duos/swapcamera") ?? _config.CreateNode(XmlNodeType.Element, "swapcamera", null);
                XmlNode enabledNode = _config.CreateNode(XmlNodeType.Element, "enabled", null);
                enabledNode.InnerText = "1";
                swapCameraNode.AppendChild(enabledNode);

                // If swapcamera already existed, AppendChild moves it to be the last child of duos
                // instead of duplicating it.
                duosNode.AppendChild(swapCameraNode);
            }
            // Queried again so both the existing-node and created-node paths end up set to "1".
            XmlNode swapCameraEnabled = _config.SelectSingleNode("duos/swapcamera/enabled");
                swapCameraEnabled.InnerText = "1";

            if (MW.intialloadingCheck == 0)
            {
                MW.btnSave.IsEnabled = true;
            }

            
        }

        private void facing_Unchecked(object sender, RoutedEventArgs e)
        {
           
            XmlNode camswapnode = _config.SelectSingleNode("duos/swapcamera/enabled");
            // Without the element the camera is not swapped, so there is nothing to clear.
            if (camswapnode != null)
                camswapnode.InnerText = "0";
             // Unlike facing_Checked, this enables Save even while MainWindow.intialloadingCheck
             // is nonzero.
             MW.btnSave.IsEnabled = true;
           
            
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {

        }
    }
}
