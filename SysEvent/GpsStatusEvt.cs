/*
 * Reports over ubus whether a location fix is available. Program builds it with a connected Ubus,
 * registerUbus attaches it to the .get path, and start launches a background thread that creates a
 * GeoCoordinateWatcher. Status events from that watcher update gpsStatus and call sendUbusEvent.
 * Each incoming method call through handle_method calls sendUbusEvent as well, so both routes
 * publish the same on or off message to the status path.
 */
using System;
using System.Linq;
using libSysEvent;
using System.Device.Location;
using System.Threading;
using System.Windows;

namespace SysEvent
{
    /// <summary>
    /// Answers ubus requests on welsania.gps.get, and publishes "on" or "off" on welsania.gps when
    /// the sensor status changes.
    /// </summary>
    class GpsStatusEvt : UbusMethodHandler
    {
        public const string GPS_OBJ_PATH_STATUS = "welsania.gps";
        public const string GPS_OBJ_PATH_GET_STATUS = "welsania.gps.get";
        public const int GPS_UBUS_COOKIE = 262;
        public Ubus mUbus;
        /// <summary>
        /// Starts false, so a request before the watcher first reports Ready answers off.
        /// </summary>
        private bool gpsStatus;
        public Thread workerThread;

        public GpsStatusEvt(Ubus ubus)
        {
            mUbus = ubus;
        }
        ~GpsStatusEvt()
        {
            workerThread.Abort();

            workerThread.Join();
        }
        /// <summary>
        /// Only the .get path is registered; the status path is just the destination of messages
        /// built in sendUbusEvent. Returns -1 if registration fails, else 0.
        /// </summary>
        public int registerUbus(Ubus ubus)
        {
            Console.WriteLine("registerUbus()");
            // Register for getting status
            if (!ubus.register_object_path(GPS_OBJ_PATH_GET_STATUS, GPS_UBUS_COOKIE, this))
            {
                return -1;
            }

            return 0;
        }

        public int unregisterUbus(Ubus ubus)
        {
            // Unregister gps status path
            if (!ubus.unregister_object_path(GPS_OBJ_PATH_GET_STATUS))
            {
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// The cookie, method bytes and length are not inspected, so any call on the registered
        /// path republishes the current status.
        /// </summary>
        public override int handle_method(int cookie, byte[] method, int length)
        {
            Console.WriteLine("handle_method()");
            sendUbusEvent();
            return 0;
        }

        /// <summary>
        /// Builds the message in a 1024-byte buffer: the header's returned size is the offset for
        /// the string, and the sum of both returns is the length passed to execute_method. With no
        /// Ubus nothing is sent.
        /// </summary>
        public void sendUbusEvent()
        {
            Console.WriteLine("sendUbusEvent()");
            if (mUbus != null)
            {
                // Create new Ubus buffer
                Byte[] buffer = new Byte[1024];
                int length = 0;

                // Create ubus message header
                length = mUbus.create_msg_header(buffer, GPS_OBJ_PATH_STATUS);

                if (gpsStatus == true)
                {
                    length += mUbus.msg_add_string(buffer, length, "on");
                }
                else
                {
                    length += mUbus.msg_add_string(buffer, length, "off");
                }

                mUbus.execute_method(buffer, length);
            }
        }

        /// <summary>
        /// Returns 0 even when starting the thread throws; being a background thread, it does not
        /// keep the process alive.
        /// </summary>
        public int start()
        {
            Console.WriteLine("Register for gps Status event");

            // init the thread, but don't start
            workerThread =
                new Thread(new ThreadStart(ShowStatusUpdates));

            // make it a background thread
            workerThread.IsBackground = true;
            try
            {
                Console.WriteLine("Starting gpsEvt  thread");
                workerThread.Start();
            }
            catch (ThreadStateException)
            {
                Console.Write("ThreadStateException for event listener. ");
            }

            return 0;
        }


        private void ShowStatusUpdates()
        {
            // Create the change event watcher.
            GeoCoordinateWatcher watcher = new GeoCoordinateWatcher();

            // Catch the StatusChanged event, from before Start so that no early status is missed.
            watcher.StatusChanged += new EventHandler<GeoPositionStatusChangedEventArgs>(watcher_StatusChanged);
            watcher.Start();

            Console.WriteLine("Enter any key to quit.");
        }

        void watcher_StatusChanged(object sender, GeoPositionStatusChangedEventArgs e)
        {
            // Only Ready and NoData change gpsStatus and publish it; Initializing and Disabled are
            // only logged.
            switch (e.Status)
            {
                case GeoPositionStatus.Initializing:
                    Console.WriteLine("Working on location fix");
                    // Working on location fix
                    break;
                case GeoPositionStatus.Ready:
                    Console.WriteLine("Have location");
                    // Have location
                    gpsStatus = true;
                    sendUbusEvent();
                    break;
                case GeoPositionStatus.NoData:
                    Console.WriteLine("No data");
                    // No data
                    gpsStatus = false;
                    sendUbusEvent();
                    break;
                case GeoPositionStatus.Disabled:
                    Console.WriteLine("Disabled");
                    // Disabled
                    break;
            }
        }
    }
}
