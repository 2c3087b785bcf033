/*
 * Runs SysEvent.exe end to end against a daemon that the whole collection shares on port 3300, and
 * checks its Config type through reflection. Each SysEventTests instance connects a BusClient that
 * registers the status path and confirms dispatch with Listen. It then writes a fixes file and
 * starts SysEvent with DUOS_GPS_FIXES naming that file; Dispose stops the process, disconnects and
 * deletes the file. The position tests write ints as commands to port 60000 and read positions
 * back as strings. ConfigTests point USERPROFILE at a fresh temporary directory for each test and
 * restore it afterwards.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace DuOS.Tests
{
    /// <summary>
    /// The bus daemon stand-in on its default port, which SysEvent connects to.
    /// </summary>
    public class DefaultBus : IDisposable
    {
        /// <summary>
        /// Built when xUnit creates the collection fixture, once for all tests in the collection,
        /// and stopped when the fixture is disposed after them.
        /// </summary>
        public readonly Process Daemon = Programs.StartDaemon(3300);

        public void Dispose()
        {
            Programs.Stop(Daemon);
        }
    }

    [CollectionDefinition("SysEvent")]
    public class SysEventCollection : ICollectionFixture<DefaultBus>
    {
    }

    /// <summary>
    /// The built SysEvent.exe with a fixes file of the test's own, watched from a bus client that
    /// registered welsania.gps and from a TCP client of the position stream.
    /// </summary>
    [Collection("SysEvent")]
    public class SysEventTests : IDisposable
    {
        private const string GPS_STATUS = "welsania.gps";
        private const string GPS_GET_STATUS = "welsania.gps.get";
        private readonly string fixesFile = Path.GetTempFileName();
        /// <summary>
        /// Connects during field initialization, before the constructor body runs, so the fixture's
        /// daemon must already be up.
        /// </summary>
        private readonly BusClient client = new BusClient(3300);
        private Process sysEvent;

        public SysEventTests()
        {
            // Registration comes before Listen, because Listen starts the dispatch thread.
            client.Register(GPS_STATUS);
            client.Listen(GPS_STATUS);
        }

        public void Dispose()
        {
            // Null when a test never called StartSysEvent.
            if (sysEvent != null)
                Programs.Stop(sysEvent);
            client.Ubus.disconnect();
            File.Delete(fixesFile);
        }

        private static double Latitude(int fix)
        {
            // Fix 0 gives latitude 12.5 and longitude 77.25; fix 2 gives 13 and 77.75.
            return 12.5 + fix / 4.0;
        }

        private static double Longitude(int fix)
        {
            return 77.25 + fix / 4.0;
        }

        /// <summary>
        /// SysEvent sends positions as "longitude latitude".
        /// </summary>
        private static string Position(int fix)
        {
            return Longitude(fix) + " " + Latitude(fix);
        }

        private void StartSysEvent(int fixes)
        {
            // One line per fix, latitude first and in invariant culture; fix 2 is written as "13
            // 77.75", while Position(2) is "77.75 13". The assertions therefore check that the two
            // values are swapped on the way out.
            File.WriteAllLines(fixesFile, Enumerable.Range(0, fixes).Select(fix =>
                Latitude(fix).ToString(System.Globalization.CultureInfo.InvariantCulture) + " " +
                Longitude(fix).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            sysEvent = Programs.Start("SysEvent.exe", "",
                new Dictionary<string, string> { { "DUOS_GPS_FIXES", fixesFile } });
        }

        [Fact]
        public void The_GPS_status_is_pushed_on_when_ready_and_off_when_the_fixes_run_out()
        {
            StartSysEvent(3);

            // Status pushes to the registered path land in the same queue, so on and off must
            // arrive in this order.
            Assert.Equal("on", client.NextString(GPS_STATUS));
            Assert.Equal("off", client.NextString(GPS_STATUS));
        }

        [Fact]
        public void Asking_welsania_gps_get_answers_the_current_status()
        {
            StartSysEvent(3);

            Assert.Equal("on", client.NextString(GPS_STATUS));
            // The answer to the get request comes back on the status path, which NextString checks
            // before returning the payload.
            BusClient.Send(client.Ubus, GPS_GET_STATUS, "");
            Assert.Equal("on", client.NextString(GPS_STATUS));

            Assert.Equal("off", client.NextString(GPS_STATUS));
            BusClient.Send(client.Ubus, GPS_GET_STATUS, "");
            Assert.Equal("off", client.NextString(GPS_STATUS));
        }

        [Fact]
        public void The_position_stream_sends_fixes_from_start_until_quit()
        {
            StartSysEvent(8);

            // Connect retries while SysEvent is still opening port 60000.
            using (TcpClient tcp = Programs.Connect(60000))
            {
                // Makes ReadString throw instead of hanging when no fix arrives.
                tcp.ReceiveTimeout = 15000;
                NetworkStream stream = tcp.GetStream();
                BinaryReader reader = new BinaryReader(stream);
                BinaryWriter writer = new BinaryWriter(stream);

                // BinaryWriter sends the int as four bytes; ReadString expects a length prefix
                // followed by UTF-8 text.
                writer.Write(1);
                Assert.Equal(Position(0), reader.ReadString());

                // An unknown command is ignored and the fixes keep coming.
                writer.Write(5);
                // Skips fix 1 and waits for fix 2, showing the stream keeps going after command 5.
                while (reader.ReadString() != Position(2))
                {
                }

                writer.Write(0);
                // The first pause drains fixes already in flight after the quit; the later check
                // requires that nothing new arrived during the next 2.5 seconds.
                Thread.Sleep(1500);
                while (stream.DataAvailable)
                    reader.ReadString();
                Thread.Sleep(2500);
                Assert.False(stream.DataAvailable);
            }
        }

        [Fact]
        public void After_the_last_client_quits_the_next_one_gets_the_fixes_from_the_start()
        {
            StartSysEvent(8);

            using (TcpClient first = Programs.Connect(60000))
            {
                first.ReceiveTimeout = 15000;
                BinaryWriter writer = new BinaryWriter(first.GetStream());
                // Two start commands on one connection; only the first reply is read before
                // quitting.
                writer.Write(1);
                writer.Write(1);
                Assert.Equal(Position(0), new BinaryReader(first.GetStream()).ReadString());
                writer.Write(0);
                Thread.Sleep(500);
            }

            // Both watchers start again, each giving the first fix.
            using (TcpClient next = Programs.Connect(60000))
            {
                next.ReceiveTimeout = 15000;
                new BinaryWriter(next.GetStream()).Write(1);
                BinaryReader reader = new BinaryReader(next.GetStream());
                Assert.Equal(Position(0), reader.ReadString());
                Assert.Equal(Position(0), reader.ReadString());
            }
        }
    }

    /// <summary>
    /// SysEvent's reader of the user's config.xml, found through the profile that WMI names.
    /// </summary>
    public class ConfigTests : IDisposable
    {
        private readonly string profile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly string userProfile = Environment.GetEnvironmentVariable("USERPROFILE");

        public ConfigTests()
        {
            Directory.CreateDirectory(profile);
            // Changes the variable for this whole test process, so the Config created here
            // in-process sees the temporary profile.
            Environment.SetEnvironmentVariable("USERPROFILE", profile);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("USERPROFILE", userProfile);
            Directory.Delete(profile, true);
        }

        private static object Call(object config, string method, params object[] arguments)
        {
            return config.GetType().GetMethod(method).Invoke(config, arguments);
        }

        private static object NewConfig()
        {
            // throwOnError true makes a missing type fail the test with an exception rather than a
            // null.
            return Activator.CreateInstance(Type.GetType("SysEvent.Config, SysEvent", true));
        }

        [Fact]
        public void Config_reads_the_config_xml_of_the_users_profile()
        {
            Directory.CreateDirectory(Path.Combine(profile, ".DuOS"));
            File.WriteAllText(Path.Combine(profile, ".DuOS", "config.xml"),
                "<duos><version>3</version><gps><port>COM4</port><baud>4800</baud></gps></duos>");

            object config = NewConfig();

            Assert.Equal("COM4", Call(config, "getConfigValue", "/duos/gps/port"));
            // A path not present in the file reads as an empty string.
            Assert.Equal("", Call(config, "getConfigValue", "/duos/gps/parity"));
            IEnumerable<string> values = ((List<KeyValuePair<string, string>>)Call(config, "getConfigValues"))
                .Select(pair => pair.Key + "=" + pair.Value);
            // Keys are the leaf elements' paths joined with dots, in document order; the gps
            // element itself gets no entry.
            Assert.Equal(new[] { "duos.version=3", "duos.gps.port=COM4", "duos.gps.baud=4800" }, values);
        }

        [Fact]
        public void Config_without_a_config_xml_stays_empty()
        {
            object config = NewConfig();

            Assert.Empty((List<KeyValuePair<string, string>>)Call(config, "getConfigValues"));
            Assert.Equal("", Call(config, "getConfigValue", "/duos/version"));
        }
    }
}
