/*
 * Starts the service: retries the ubus connection every 100 ms until it succeeds, registers the
 * GPS status handler and starts its watcher thread, then starts the TCP location service before
 * handing the main thread to ubus message handling.
 */
using System;
using System.Net.NetworkInformation;
using System.Threading;
using libSysEvent;
using System.Device.Location;

namespace SysEvent
{
    class Program
    {


        static void Main(string[] args)
        {
            DuOSDbg Dbg = DuOSDbg.sDdbg;
            Dbg.DuOSLog(Dbg.DUOS_INFO,"Started System Event Service\n" + System.Environment.NewLine);
            Ubus ubus = new Ubus();
            while (!ubus.connect())
            {
                Dbg.DuOSLog(Dbg.DUOS_WARN, "Ubus connection failed\n" + System.Environment.NewLine);
                Thread.Sleep(100);
            }
           
            GpsStatusEvt gpsStatusEvt = new GpsStatusEvt(ubus);
            gpsStatusEvt.registerUbus(ubus);
            gpsStatusEvt.start();
            LocationService locationService = new LocationService();
            locationService.init();
            // handle_messages does the work; the empty loop lets Main finish once it returns
            // false.
            while (ubus.handle_messages(-1))
            {
            }
            // The location service's finalizer stops its watchers and listener, so it must stay
            // reachable for as long as Main runs.
            GC.KeepAlive(locationService);
        }
    }
}
