/*
 * Streams GPS positions to TCP clients on port 60000. init starts a 10-second timer and a
 * background listener thread that gives each accepted client its own thread. A client sends 32-bit
 * commands to start or stop delivery, which add or remove its BinaryWriter in the shared
 * clientlist. start_gpslistener and stop_gpslistener keep a reference count so that two
 * GeoCoordinateWatchers run while any start is outstanding. Position events and the timer write
 * "longitude latitude" strings to every writer in clientlist, holding the list's lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Device.Location;

using System.Net.Sockets;
using System.Threading;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Timers;

namespace SysEvent
{
    class LocationService
    {
        /// <summary>
        /// Commands arrive as 4-byte little-endian integers read by BinaryReader.ReadInt32: 1
        /// starts delivery, 2 stops it, 0 ends the session. GPS_IDLE, also 0, is only the initial
        /// value of gps_currentstate.
        /// </summary>
        static Int32 GPS_IDLE = 0;
        static Int32 CMD_START = 1;
        static Int32 CMD_STOP = 2;
        static Int32 CMD_QUIT = 0;
        static GeoCoordinateWatcher watcherSync = null;
        static GeoCoordinateWatcher watcher = null;
        static Int32 gps_currentstate = GPS_IDLE;
        /// <summary>
        /// Outstanding starts across all clients; the watchers and timer run only while it is above
        /// zero.
        /// </summary>
        static Int32 gps_startref = 0;
        static TcpListener tcpListener;
        static Thread listenThread;
        static List<Object> clientlist;
        /// <summary>
        /// Latest position from watcherSync, repeated by the timer; stopping does not clear it, so
        /// after a restart the timer can resend an older position.
        /// </summary>
        static String lastGPSLocation = "";
        static System.Timers.Timer tmr;
        ~LocationService()
        {
            if (watcher != null)
            {
                watcher.Stop();
            }
            if (watcherSync != null)
            {
                watcherSync.Stop();
            }
            listenThread.Abort();
            listenThread.Join();
        }

        public void init()
        {
            Console.WriteLine("Starting DuOS Location Service");            
            tmr = new System.Timers.Timer();
            // 10000 ms, so the last position repeats every 10 seconds; TimerCB checks the
            // reference count, so the timer may run from here on.
            tmr.Interval = 10000;
            tmr.Elapsed += new ElapsedEventHandler(TimerCB);
            tmr.Enabled = true;
            clientlist = new List<Object>();
            IPAddress bindAddress = IPAddress.Loopback;
            // Binds to the IPv4 address of the interface with exactly this name; if it has
            // several, the last wins, and without that interface the listener stays on loopback.
            foreach (var ni in NetworkInterface.GetAllNetworkInterfaces())
            {
                // find the specific interface
                if (ni.Name.Equals("VirtualBox Host-Only Network"))
                {
                    var ipProps = ni.GetIPProperties();
                    foreach (var ip in ipProps.UnicastAddresses)
                    {
                        // look for IPv4 address
                        if (ip.Address.AddressFamily == AddressFamily.InterNetwork)
                        {
                            bindAddress = ip.Address;
                            Console.WriteLine("Found Virtualbox IP " + ip.Address);
                        }
                    }
                }
            }
             
            try
            {
                // If the listener cannot be created, no listener thread starts and no client can
                // connect.
                tcpListener = new TcpListener(bindAddress, 60000);
            }
            catch (Exception e)
            {
                Console.WriteLine("Unable to Open TCP port " + e + "\n");
                return;
            }

            // Set before Start, which binds the socket in ListenForClients; the option only takes
            // effect if set before binding.
            tcpListener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            listenThread = new Thread(new ThreadStart(ListenForClients));
            listenThread.IsBackground = true;
            listenThread.Start();
        }
        static void GeoPositionChangedInit(object sender, GeoPositionChangedEventArgs<GeoCoordinate> e)
        {
            Console.WriteLine("location: lat "+e.Position.Location.Latitude+" long "+ e.Position.Location.Longitude + "\n");
            // Longitude comes first, each formatted with the current culture: latitude 12.5 and
            // longitude 77.25 give "77.25 12.5". BinaryWriter.Write(string) sends a length prefix
            // and then UTF-8 bytes, so a client reads it with a matching ReadString.
            String data = e.Position.Location.Longitude + " " + e.Position.Location.Latitude;
            lastGPSLocation = data;
            Console.WriteLine("send: "+data+"\n");
            // The list's lock keeps each string whole and the list intact while client threads
            // change it; the copy lets a failed writer be removed while the others are served.
            lock (clientlist) clientlist.ToList().ForEach((writer) => {
                try
                {
                    BinaryWriter bw = (BinaryWriter)writer;
                    bw.Write(data);
                    bw.Flush();
                }
                catch (Exception e1)
                {
                    Console.WriteLine("stream write failed : " + e1 + "\n");
                    // Remove drops only the first copy of a writer added more than once; the
                    // owning session still undoes its own starts when it ends.
                    clientlist.Remove(writer);
                }
            });
        }
        static void TimerCB(Object sender, ElapsedEventArgs e)
        {
            // Sends nothing until some client has started delivery and watcherSync has reported at
            // least one position.
            if (gps_startref != 0 && lastGPSLocation.Length!=0)
            {
                lock (clientlist) clientlist.ToList().ForEach((writer) => {
                    Console.WriteLine("send from tmrcb: " + lastGPSLocation + "\n");
                    try
                    {
                        BinaryWriter bw = (BinaryWriter)writer;
                        bw.Write(lastGPSLocation);
                        bw.Flush();
                    }
                    catch (Exception e1)
                    {
                        Console.WriteLine("stream write failed : " + lastGPSLocation + e1);
                        clientlist.Remove(writer);
                    }
                });
            }
        }
        /// <summary>
        /// Every call re-attaches the handler to watcherSync (removing it first so it is attached
        /// once) and tries TryStart up to five times with a 3-second timeout, so a call can block
        /// about 15 seconds. Only a call made while the count is zero starts the main watcher and
        /// the timer; later calls just raise the count.
        /// </summary>
        static void start_gpslistener()
        {
            TimeSpan howLong = new TimeSpan(0, 0, 3);
            if (watcherSync == null)
            {
                watcherSync = new GeoCoordinateWatcher();
            }
            watcherSync.PositionChanged -= GeoPositionChangedInit;
            watcherSync.PositionChanged += GeoPositionChangedInit;
            int i = 0;
            for (; i < 5; i++)
            {
                if (watcherSync.TryStart(true, howLong) == true)
                {
                    break;
                }
            }
            if (i == 5)
            {
                Console.WriteLine("TryStart failed retries \n");
            }
            Console.WriteLine("start_gpslistener " + gps_startref + "\n");
            if (gps_startref != 0)
            {
                gps_startref++;
                return;
            }
            
            if (watcher == null)
            {
                watcher = new GeoCoordinateWatcher();
            }
            watcher.PositionChanged -= GeoPositionChanged;
            watcher.PositionChanged += GeoPositionChanged;

            watcher.Start();
            tmr.Start();            
            gps_startref++;
        }
        /// <summary>
        /// Each call lowers the count; only the call that brings it to zero stops both watchers,
        /// detaches their handlers and stops the timer.
        /// </summary>
        static void stop_gpslistener()
        {
            Console.WriteLine("stop_gpslistener " + gps_startref + "\n");
            gps_startref--;
            if (gps_startref != 0)
            {
                return;
            }
            watcher.Stop();
            watcher.PositionChanged -= GeoPositionChanged;

            watcherSync.Stop();
            watcherSync.PositionChanged -= GeoPositionChangedInit;

            tmr.Stop();
            
        }
        /// <summary>
        /// Sends the same string as GeoPositionChangedInit but from the main watcher, and leaves
        /// lastGPSLocation unchanged.
        /// </summary>
        static void GeoPositionChanged(object sender, GeoPositionChangedEventArgs<GeoCoordinate> e)
        {


            Console.WriteLine("location: lat " + e.Position.Location.Latitude + " long " + e.Position.Location.Longitude + "\n");
            String data = e.Position.Location.Longitude + " " + e.Position.Location.Latitude;

            Console.WriteLine("send: " + data + "\n");
            lock (clientlist) clientlist.ToList().ForEach((writer) =>
            {
                try
                {
                    BinaryWriter bw = (BinaryWriter)writer;
                    bw.Write(data);
                    bw.Flush();
                }
                catch (Exception e1)
                {
                    Console.WriteLine("stream write failed : " + data + e1);
                    clientlist.Remove(writer);
                }
            });
        }

        //----------TCP related--
        static void ListenForClients()
        {
            // Runs for the life of the process on its background thread, starting one background
            // thread per accepted client.
            tcpListener.Start();

            while (true)
            {
                //blocks until a client has connected to the server
                TcpClient client = tcpListener.AcceptTcpClient();
                
                //create a thread to handle communication  with connected client
                Thread clientThread = new Thread(new ParameterizedThreadStart(HandleClientComm));
               
                clientThread.IsBackground = true;
                clientThread.Start(client);
            }
        }

        static void HandleClientComm(Object client)
        {
            TcpClient tcpClient = (TcpClient)client;
            // Disables Nagle's algorithm so each short position string goes out at once.
            tcpClient.NoDelay = true;
            Console.WriteLine("HandleClientComm\n");
            NetworkStream clientStream = tcpClient.GetStream();
            BinaryReader br = new BinaryReader(clientStream);
            // Reader and writer share one NetworkStream; other threads use this writer to push
            // positions to the client.
            BinaryWriter bw = new BinaryWriter(clientStream);
            // This session's CMD_STARTs not yet undone by a CMD_STOP.
            int starts = 0;
            while (true)
            {
                Int32 cmd = 0;
                try
                {
                    // Any read failure or disconnect ends the session.
                    cmd = br.ReadInt32();
                }
                catch
                {
                    Console.WriteLine("client disconnected from the server or Socket error\n");
                    break;
                }

                // A client that sends CMD_START twice has its writer in the list twice and
                // receives each position twice.
                if (cmd == CMD_START)
                {
                    Console.WriteLine("start gps data sending to client\n");
                    // Each CMD_START adds this writer once more, and each CMD_STOP removes one
                    // copy; a CMD_STOP with no start of this session left is ignored.
                    lock (clientlist)
                    {
                        clientlist.Add(bw);
                        start_gpslistener();
                        starts++;
                    }
                }
                else if (cmd == CMD_STOP)
                {
                    Console.WriteLine("stop gps data sending to client\n");
                    lock (clientlist)
                    {
                        if (starts > 0)
                        {
                            starts--;
                            clientlist.Remove(bw);
                            stop_gpslistener();
                        }
                    }
                }
                else if (cmd == CMD_QUIT)
                {
                    Console.WriteLine("quit thread\n");
                    break;
                }
                else
                {
                    // An unknown command is logged and the session keeps reading.
                    Console.WriteLine("read invalid cmd  " + cmd+" \n");
                }
            }
            // Quitting or leaving undoes the session's outstanding starts, dropping this writer's
            // copies from the list, so the watchers and timer stop with the last client.
            lock (clientlist)
            {
                for (; starts > 0; starts--)
                {
                    clientlist.Remove(bw);
                    stop_gpslistener();
                }
            }
            tcpClient.Close();
            Console.WriteLine("thread exited\n");
           
        }
    }
}
