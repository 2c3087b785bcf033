/*
 * Builds the settings window around one XmlDocument. The constructor loads config.xml from the
 * folder PortForwardingWindow reports and creates the six screens. It fills five of them from that
 * document while intialloadingCheck is 1, then starts the bus listener that updates the input
 * mapper labels and the DuOS window geometry. On Save, the screens' updateChanges calls run
 * against that shared document and it is written back to the path it came from. Closing with Save
 * still enabled shows ConfirmationWindow, then acts on the last code given to GetResult.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Xml;
using Microsoft.Win32;

namespace DuOS_Configuration_Tool
{
    /// <summary>
    /// Loads the user's config.xml into one tab per settings screen. The screens enable Save on a
    /// change; Save writes their changes back to the same file.
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Paths to nodes of config.xml, evaluated from the document root with SelectSingleNode, as
        /// ResolutionModeSelection is in the constructor.
        /// </summary>
        public const string MemorySize = "duos/system/memory/size";
        public const string RootPermission = "duos/sumode/enabled";
        public const string ModerateResolution = "duos/moderateresolution/enabled";
        public const string ManualDPI = "duos/system/density";
        public const string FPS = "duos/system/fps";
        public const string SystemModify = "duos/system/modify";
        public const string ResolutionModeSelection = "duos/resolution/selection";
        public const string MusicFolderPath = "duos/sharedfolders/music/path";
        public const string MusicFoldername = "duos/sharedfolders/music/name";
        public const string PictureFolderPath = "duos/sharedfolders/pictures/path";
        public const string PictureFoldername = "duos/sharedfolders/pictures/name";
        public const string VideoFolderPath = "duos/sharedfolders/videos/path";
        public const string VideoFoldername = "duos/sharedfolders/videos/name";
        public const string DocumentFolderPath = "duos/sharedfolders/documents/path";
        public const string DocumentFolderName = "duos/sharedfolders/documents/name";
        public const string FolderNames = "duos/sharedfolders/foldernames";
        public const string TmpFolderPath = "duos/sharedfolders/tmp/path";
        public const string SharedFolderModify = "duos/sharedfolders/modify";
        public const string SwapCamera = "duos/swapcamera/enabled";
        public const string GamepadStatus = "duos/gamepad/enabled";
        public const string HwGPSStatus = "duos/devices/hwgps/status";
        public const string HwGPSComPort = "duos/devices/hwgps/comport";
        public const string SerialPortStatus = "duos/devices/serialport/status";
        public const string SerialComPort = "duos/devices/serialport/serialcomport";
        public const string AndroidLogSerialPort = "duos/androidlog/serialport";
        public const string PortForward = "duos/portforwarding";
        public const string PropertiesImei = "duos/properties/imei";
        public const string PropertiesModel = "duos/properties/model";

        public static string DefaultString;
        public static string serialPort;
        public static string hwGPSPort;

        /// <summary>
        /// 1 while the screens load their values, so that their handlers do not count the loading
        /// as a change.
        /// </summary>
        public int intialloadingCheck;
        /// <summary>
        /// 0 normal, 1 small, 2 full screen; 3 automatic.
        /// </summary>
        public int lowResModeValue;
        /// <summary>
        /// Filled from AdvancedSettings.GetTotalMemoryInMB before any screen is created.
        /// </summary>
        public uint ram_size;
        public bool _isClosing;

        /// <summary>
        /// Geometry of the DuOS window, set by PackageNameEvents when DuOS answers
        /// com.jalbevio.configdetails.get.
        /// </summary>
        public int _duos_width;
        public int _duos_height;
        public int _duos_top;
        public int _duos_left;
        public int _duos_window_top;
        public int _duos_window_left;
        public int _duos_scroll_height_off;
        public int _duos_opengl_rotation;

        public InputMapperSettings inputMapperSettings;
        private GeneralSettings generalSettings;
        private AdvancedSettings advancedSettings;
        private DevicesSettings devicesSettings;
        private AndroidLog androidLog;
        private SystemProperties systemProperties;
        /// <summary>
        /// The document every screen's loadValues reads; saveChanges saves it to the same path it
        /// was loaded from.
        /// </summary>
        private XmlDocument _config;
        /// <summary>
        /// The last code ConfirmationWindow passed to GetResult.
        /// </summary>
        private int closeResult;

        public MainWindow()
        {
            InitializeComponent();
            Resources.MergedDictionaries.Add(loadStringResources());

            ram_size = AdvancedSettings.GetTotalMemoryInMB();
            _config = new XmlDocument();
            // XmlDocument.Load throws if config.xml is missing or is not well-formed XML, so the
            // exception leaves the constructor before any screen exists.
            _config.Load(getXmlFilePath() + "\\config.xml");

            XmlNode resModeNode = _config.SelectSingleNode(ResolutionModeSelection);
            // Without the selection node the mode defaults to 3, automatic; text that is not an
            // integer makes int.Parse throw. AdvancedSettings receives the node itself, which may
            // be null.
            lowResModeValue = (resModeNode != null) ? int.Parse(resModeNode.InnerText) : 3;

            generalSettings = new GeneralSettings(this);
            advancedSettings = new AdvancedSettings(this, resModeNode);
            devicesSettings = new DevicesSettings(this);
            inputMapperSettings = new InputMapperSettings(this);
            androidLog = new AndroidLog(this);
            systemProperties = new SystemProperties(this);
            tabGeneral.Content = generalSettings;
            tabAdvanced.Content = advancedSettings;
            tabDevices.Content = devicesSettings;
            tabInputMapper.Content = inputMapperSettings;
            tabAndroidLog.Content = androidLog;
            tabSystemProperties.Content = systemProperties;

            // The flag brackets only the loadValues calls, so handlers that fire while the screens
            // set their controls see 1 and do not count it as a change. InputMapperSettings is not
            // loaded from the file.
            intialloadingCheck = 1;
            generalSettings.loadValues(_config);
            advancedSettings.loadValues(_config);
            devicesSettings.loadValues(_config);
            androidLog.loadValues(_config);
            systemProperties.loadValues(_config);
            intialloadingCheck = 0;
            // Disabled after loading so the window always opens with nothing to save.
            btnSave.IsEnabled = false;

            // Started last, once inputMapperSettings exists, because the listener thread sets its
            // labels through this window's Dispatcher and writes the _duos geometry fields
            // directly.
            new PackageNameEvents(this).start();
        }

        /// <summary>
        /// Chooses StringResources/StringResources.&lt;culture&gt;.xaml, with the culture name's
        /// hyphen replaced by an underscore; for example, en-GB gives
        /// StringResources/StringResources.en_GB.xaml. Setting Source loads the dictionary at once,
        /// so a culture without such a file throws inside the try, and the catch loads en_US
        /// instead.
        /// </summary>
        public static ResourceDictionary loadStringResources()
        {
            string Resource = "StringResources/StringResources";
            string currentculture = System.Windows.Forms.Application.CurrentCulture.Name;
            currentculture = currentculture.Replace("-", "_");
            ResourceDictionary resource = new ResourceDictionary();
            string path;

            try
            {
                path = Resource + "." + currentculture + ".xaml";
                Console.WriteLine(path);
                resource.Source = new Uri(path, UriKind.Relative);
            }
            catch
            {
                Console.WriteLine("User Selected language is not supported.Enabling the english language by default");
                path = Resource + "." + "en_US.xaml";
                resource.Source = new Uri(path, UriKind.Relative);
            }
            return resource;
        }

        /// <summary>
        /// The folder of the user's config.xml, as PortForwardingWindow finds it.
        /// </summary>
        public string getXmlFilePath()
        {
            return PortForwardingWindow.getXmlFilePath();
        }

        /// <summary>
        /// The DuOS data folder from the registry; it ends with a backslash.
        /// </summary>
        public string getDataDir()
        {
            // Registry.GetValue gives null when the key does not exist or the value is absent, so
            // callers can get null here. A value that is not a string makes the cast throw.
            return (string)Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\JALBEVIO\\DuOS", "UserDataDir", null);
        }

        /// <summary>
        /// Codes from ConfirmationWindow: 1 save, 2 don't save, 3 cancel. Window_Closing acts on
        /// the last one once the dialog has closed.
        /// </summary>
        public void GetResult(int result)
        {
            closeResult = result;
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            saveChanges();
        }

        /// <summary>
        /// SystemProperties checks its values, saves the file and disables Save; a failed check
        /// leaves Save enabled.
        /// </summary>
        private void saveChanges()
        {
            // The four screens write into _config, and the file is saved before SystemProperties
            // runs its own check and save. If that check fails, these four screens' changes are
            // already on disk.
            generalSettings.updateChanges();
            advancedSettings.updateChanges();
            devicesSettings.updateChanges();
            androidLog.updateChanges();
            _config.Save(getXmlFilePath() + "\\config.xml");
            systemProperties.updateChanges();
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // An enabled Save marks unsaved changes; without them the window closes with no
            // prompt.
            if (btnSave.IsEnabled)
            {
                ConfirmationWindow confirmation = new ConfirmationWindow(this);
                confirmation.Owner = this;
                // ShowDialog blocks until the dialog closes, and closeResult then holds the last
                // code passed to GetResult. That code can be left over from an earlier close
                // attempt if the dialog never called GetResult, and it starts at 0. Codes 2 and 0
                // fall through, so the window closes without saving.
                confirmation.ShowDialog();
                if (closeResult == 1)
                {
                    saveChanges();
                }
                else if (closeResult == 3)
                {
                    // The window stays open with Save still enabled, so the next close asks again.
                    e.Cancel = true;
                }
            }
        }
    }
}
