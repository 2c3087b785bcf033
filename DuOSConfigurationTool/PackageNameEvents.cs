using System;
using System.Threading;
using libSysEvent;

namespace DuOS_Configuration_Tool
{
    /// <summary>
    /// Listens on the bus for the Android package in front (com.ami.game.package_name, payload
    /// "packageName,appName") and for the DuOS window geometry that DuOS sends on
    /// com.jalbevio.configdetails in answer to com.jalbevio.configdetails.get.
    /// </summary>
    public class PackageNameEvents : UbusMethodHandler
    {
        public const string PACKAGE_NAME_OBJ_PATH = "com.ami.game.package_name";
        public const string CONFIGDETAILS_OBJ_PATH = "com.jalbevio.configdetails";
        public const int PACKAGE_NAME_UBUS_COOKIE = 1;
        public const int CONFIGDETAILS_UBUS_COOKIE = 2;

        public static string packageName = "";
        public static string appName = "";

        private MainWindow MW;
        private Ubus mUbus = new Ubus();

        public PackageNameEvents(MainWindow mainWindow)
        {
            MW = mainWindow;
        }

        public void start()
        {
            Thread listenerThread = new Thread(new ThreadStart(listen));
            listenerThread.IsBackground = true;
            listenerThread.Start();
        }

        private void listen()
        {
            // Retries every 100 ms with no limit until the bus connects.
            while (!mUbus.connect())
            {
                Thread.Sleep(100);
            }
            mUbus.register_object_path(PACKAGE_NAME_OBJ_PATH, PACKAGE_NAME_UBUS_COOKIE, this);
            mUbus.register_object_path(CONFIGDETAILS_OBJ_PATH, CONFIGDETAILS_UBUS_COOKIE, this);
            mUbus.handle_messages(-1);
        }

        /// <summary>
        /// The payload follows the header and the NUL-terminated object path.
        /// </summary>
        public override int handle_method(int cookie, byte[] method, int length)
        {
            string path = msg_get_string(method, get_msg_hdr_size());
            int offset = get_msg_hdr_size() + path.Length + 1;
            if (path == PACKAGE_NAME_OBJ_PATH)
            {
                string[] names = msg_get_string(method, offset).Split(new char[] { ',' }, 2);
                packageName = names[0];
                appName = (names.Length > 1) ? names[1] : "";
                MW.Dispatcher.BeginInvoke(new Action(() =>
                {
                    MW.inputMapperSettings.packageNameLbl.Content = packageName;
                    MW.inputMapperSettings.AppNamelabel.Content = appName;
                }));
            }
            else if (path == CONFIGDETAILS_OBJ_PATH)
            {
                // Set directly: the UI thread is the one waiting for width and height, so they
                // come last.
                MW._duos_top = (int)msg_get_u32(method, offset);
                MW._duos_left = (int)msg_get_u32(method, offset + 4);
                MW._duos_window_top = (int)msg_get_u32(method, offset + 8);
                MW._duos_window_left = (int)msg_get_u32(method, offset + 12);
                MW._duos_scroll_height_off = (int)msg_get_u32(method, offset + 16);
                MW._duos_opengl_rotation = (int)msg_get_u32(method, offset + 20);
                MW._duos_width = (int)msg_get_u32(method, offset + 24);
                MW._duos_height = (int)msg_get_u32(method, offset + 28);
            }
            return 0;
        }

        /// <summary>
        /// Sends one method on path with data as its string payload, on a bus connection of its
        /// own.
        /// </summary>
        public static void inputMapperToolClosed(string data, string path)
        {
            Ubus ubus = new Ubus();
            byte[] buff = new byte[1024];
            int offset = 0;
            if (ubus.connect())
            {
                offset = ubus.create_msg_header(buff, path);
                offset += ubus.msg_add_string(buff, offset, data);
                ubus.execute_method(buff, offset);
                ubus.disconnect();
            }
        }
    }
}
