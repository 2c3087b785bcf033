/*
 * Mirrors a single gamepad on/off checkbox to and from an XML settings document that the main
 * window owns. loadValues must run first, because it stores the document that updateChanges later
 * edits. In between, the click handler records the choice in GamepadChecked and turns on the main
 * window's Save button.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using System.Xml.XPath;

namespace DuOS_Configuration_Tool
{
    /// <summary>
    /// Interaction logic for GamepadWindow.xaml
    /// </summary>
    public partial class GamepadWindow : UserControl
    {
        /// <summary>
        /// Holds 1 for checked and 0 for unchecked, and updateChanges writes it out as text. It is
        /// changed only by Gmpd_click, not when loadValues sets the checkbox.
        /// </summary>
        public int GamepadChecked;
        private XmlDocument _config;
        private MainWindow MW;
        public GamepadWindow(MainWindow mainWindow)
        {
            InitializeComponent();
            MW = mainWindow;
        }

        private void Gmpd_click(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool, so comparing it to true treats the indeterminate null
            // state as unchecked.
            if (Gmpad_checkbox.IsChecked == true)
                GamepadChecked = 1;
            else
            {
                GamepadChecked = 0;
                // Unchecking turns Save on even while the main window is still loading. Checking
                // turns it on only through the test below.
                MW.btnSave.IsEnabled = true;
            }
            if (MW.intialloadingCheck == 0)
                MW.btnSave.IsEnabled = true;

        }
        public void loadValues(XmlDocument doc)
        {
            _config = doc;
            XmlNode gmpdnode = _config.SelectSingleNode(MainWindow.GamepadStatus);
            // Only the exact texts "1" and "0" change the checkbox. A missing node or any other
            // text leaves it as it is.
            if (gmpdnode != null && gmpdnode.InnerText.Equals("1"))
                Gmpad_checkbox.IsChecked = true;
            else if(gmpdnode != null && gmpdnode.InnerText.Equals("0"))
                Gmpad_checkbox.IsChecked = false;
        }
        public void updateChanges()
        {
            XmlNode gamepadNode = _config.SelectSingleNode(MainWindow.GamepadStatus);
            // An existing node is only updated. A value other than 0 or 1 leaves its text
            // unchanged.
            if (gamepadNode != null)
            {
                if (GamepadChecked == 1)
                    gamepadNode.InnerText = "1";
                else if (GamepadChecked == 0)
                    gamepadNode.InnerText = "0";
            }
            else
            {
                // With no existing node, a gamepad element holding an enabled child is appended
                // under the root "duos" element, which must exist.
                XmlNode duosNode = _config.SelectSingleNode("duos");
                XmlNode gamepadSettings = _config.CreateNode(XmlNodeType.Element, "gamepad", null);
                XmlNode gmpdEnabled = _config.CreateNode(XmlNodeType.Element, "enabled", null);
                gmpdEnabled.InnerText = GamepadChecked.ToString();
                gamepadSettings.AppendChild(gmpdEnabled);
                duosNode.AppendChild(gamepadSettings);
            }
        }
    }
}
