/*
 * Provides a settings panel for input mapping. One button finds a running DuOS process and asks
 * it, over a Ubus message, for its display size. Once the main window's size fields are filled in,
 * it brings DuOS forward and replaces the main window with an InputMapperWindow. Another button
 * opens the current package's text file, or its folder when the file is absent. The size fields on
 * the main window are shared state: this code clears and polls them while they are filled
 * elsewhere.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using System.Threading;
using libSysEvent;
using System.Runtime.InteropServices;
using System.Diagnostics;


namespace DuOS_Configuration_Tool
{
    /// <summary>
    /// Interaction logic for InputMapperSettings.xaml
    /// </summary>
    public partial class InputMapperSettings : UserControl
    {
        /// <summary>
        /// These Win32 imports raise a window by handle and restore or maximize it.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("User32.dll")] 
        static extern bool ShowWindow(IntPtr handle, int nCmdShow); 
        [DllImport("User32.dll")] 
        static extern bool IsIconic(IntPtr handle); 
        /// <summary>
        /// These are ShowWindow command values: 3 maximizes a window and 9 restores a minimized
        /// window to its earlier size.
        /// </summary>
        private const Int32 SW_SHOWMAXIMIZED = 3; 
        private const Int32 SW_RESTORE = 9;
        /// <summary>
        /// This is the host window. Its _duos_width and _duos_height fields carry the reply, and it
        /// is hidden while the mapper window is open.
        /// </summary>
        private MainWindow MW;

        public const string GET_CONFIGDETAILS_OBJ_PATH = "com.jalbevio.configdetails.get";

        public InputMapperSettings(MainWindow mainWindow)
        {
            InitializeComponent();
            MW = mainWindow;
        }

        /// <summary>
        /// The header for the given object path is written into a 1 KB buffer, and its returned
        /// length tells execute_method how many bytes to send. Nothing is sent when mUbus is null.
        /// </summary>
        public void requestcoordinates(Ubus mUbus, string data, string path)
        {
            if (null != mUbus)
            {
                byte[] buf = new byte[1024];
                int nlen = 0;
                nlen = mUbus.create_msg_header(buf, path);
                mUbus.execute_method(buf, nlen);
            }
        }


        private void On_Cptrbtnclick(object sender, RoutedEventArgs e) 
        { 
            Ubus mUbus;
            // Only the first process named exactly "DuOS" is used, and the method returns after
            // it; with none found, or no answer from it, the message below is shown.
            foreach (Process process in Process.GetProcesses()) 
            { 
                if (process.ProcessName.Equals("DuOS"))
                { 
                    mUbus = new Ubus();
                    mUbus.connect();

                    // Zeroing both sizes first means the wait loop below only accepts values from
                    // this request, not an earlier reply.
                    MW._duos_height = 0;

                    MW._duos_width = 0;
                    requestcoordinates(mUbus, "get", GET_CONFIGDETAILS_OBJ_PATH);

                    // Waits up to 5 s for both sizes, which PackageNameEvents sets when DuOS
                    // answers; without an answer the message below is shown.
                    for (int wait = 0; wait < 50 && ( MW._duos_width == 0 || MW._duos_height == 0 ); wait++)
                    {
                        Thread.Sleep(100);
                    }
                    if (MW._duos_width == 0 || MW._duos_height == 0)
                    {
                        mUbus.disconnect();
                        // The break leaves the process loop, so control falls through to the
                        // launch message even though DuOS is running.
                        break;
                    }

                    // DuOS is restored first, then this process's main window is raised and
                    // maximized on top of it.
                    IntPtr handle = process.MainWindowHandle;
                    SetForegroundWindow(handle);
                    ShowWindow(handle, SW_RESTORE);

                    InputMapperWindow capture = new InputMapperWindow(MW);

                    MW.Hide();
                    capture.Show(); 
                    IntPtr MyHandle = Process.GetCurrentProcess().MainWindowHandle; 
                    SetForegroundWindow(MyHandle); 
                    ShowWindow(MyHandle, SW_SHOWMAXIMIZED);

                    // The connection is kept only for the size request and is closed once the
                    // mapper window is shown.
                    mUbus.disconnect();

                    return; 
                } 
 
            } 
            System.Windows.MessageBox.Show("Please Launch DuOS to configure Input."); 
        }

        private void On_Loadbtnclick(object sender, RoutedEventArgs e)
        {

            // With USERPROFILE set to C:\Users\me and packageName set to app, this opens
            // C:\Users\me\.DuOS\app.txt with its default program, or else the .DuOS folder.
            string dirPath = Environment.GetEnvironmentVariable("USERPROFILE") + "\\.DuOS\\";
            string filepath = Environment.GetEnvironmentVariable("USERPROFILE") + "\\.DuOS\\" + PackageNameEvents.packageName + ".txt";

            if (File.Exists(filepath))
            {
                Process.Start(filepath);
            }
            else
            {
                Process.Start(dirPath);
            }
            

        }
    }

   
}
