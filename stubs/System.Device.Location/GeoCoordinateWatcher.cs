// Stand-in for the GPS device behind System.Device.Location, which only the Windows location
// platform provides. Its fixes come from the text file named by the environment variable
// DUOS_GPS_FIXES, one "latitude longitude" line per fix in invariant culture. A started watcher
// reports Initializing, then gives one fix a second, reporting Ready with the first fix and
// NoData after the last. Without the file it reports Disabled and TryStart returns false.
// All watchers stand for one GPS device, so its reports reach them one at a time: one lock,
// shared by every watcher, is held while a report (PositionChanged or StatusChanged) is raised.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;

namespace System.Device.Location
{
    public enum GeoPositionStatus
    {
        Ready,
        Initializing,
        NoData,
        Disabled
    }

    public class GeoCoordinate
    {
        internal GeoCoordinate(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; private set; }
        public double Longitude { get; private set; }
    }

    public class GeoPosition<T>
    {
        internal GeoPosition(T location)
        {
            Location = location;
        }

        public T Location { get; private set; }
    }

    public class GeoPositionChangedEventArgs<T> : EventArgs
    {
        internal GeoPositionChangedEventArgs(GeoPosition<T> position)
        {
            Position = position;
        }

        public GeoPosition<T> Position { get; private set; }
    }

    public class GeoPositionStatusChangedEventArgs : EventArgs
    {
        internal GeoPositionStatusChangedEventArgs(GeoPositionStatus status)
        {
            Status = status;
        }

        public GeoPositionStatus Status { get; private set; }
    }

    public class GeoCoordinateWatcher
    {
        const string FIXES_VARIABLE = "DUOS_GPS_FIXES";
        static readonly TimeSpan FIX_INTERVAL = TimeSpan.FromSeconds(1);
        static readonly object device = new object();

        /// <summary>
        /// Start and Stop each begin a new run; a feeding thread stops reporting once its run is
        /// no longer the current one.
        /// </summary>
        private int run;

        public event EventHandler<GeoPositionStatusChangedEventArgs> StatusChanged;
        public event EventHandler<GeoPositionChangedEventArgs<GeoCoordinate>> PositionChanged;

        public void Start()
        {
            TryStart(false, TimeSpan.Zero);
        }

        public bool TryStart(bool suppressPermissionPrompt, TimeSpan timeout)
        {
            List<GeoCoordinate> fixes = ReadFixes();
            int thisRun = Interlocked.Increment(ref run);
            Thread feeder = new Thread(() => Feed(thisRun, fixes));
            feeder.IsBackground = true;
            feeder.Start();
            return fixes != null;
        }

        public void Stop()
        {
            Interlocked.Increment(ref run);
        }

        static List<GeoCoordinate> ReadFixes()
        {
            string path = Environment.GetEnvironmentVariable(FIXES_VARIABLE);
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
                return null;
            List<GeoCoordinate> fixes = new List<GeoCoordinate>();
            foreach (string line in File.ReadAllLines(path))
            {
                string[] parts = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length < 2)
                    continue;
                fixes.Add(new GeoCoordinate(double.Parse(parts[0], CultureInfo.InvariantCulture),
                                            double.Parse(parts[1], CultureInfo.InvariantCulture)));
            }
            return fixes;
        }

        /// <summary>
        /// The first report waits one interval, so it comes after Start has returned and its
        /// caller has subscribed.
        /// </summary>
        void Feed(int thisRun, List<GeoCoordinate> fixes)
        {
            Thread.Sleep(FIX_INTERVAL);
            if (fixes == null)
            {
                ReportStatus(thisRun, GeoPositionStatus.Disabled);
                return;
            }
            ReportStatus(thisRun, GeoPositionStatus.Initializing);
            for (int i = 0; i < fixes.Count; i++)
            {
                if (i > 0)
                    Thread.Sleep(FIX_INTERVAL);
                if (thisRun != run)
                    return;
                lock (device)
                    PositionChanged?.Invoke(this, new GeoPositionChangedEventArgs<GeoCoordinate>(new GeoPosition<GeoCoordinate>(fixes[i])));
                if (i == 0)
                    ReportStatus(thisRun, GeoPositionStatus.Ready);
            }
            Thread.Sleep(FIX_INTERVAL);
            ReportStatus(thisRun, GeoPositionStatus.NoData);
        }

        void ReportStatus(int thisRun, GeoPositionStatus status)
        {
            lock (device)
            {
                if (thisRun == run)
                    StatusChanged?.Invoke(this, new GeoPositionStatusChangedEventArgs(status));
            }
        }
    }
}
