using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using libSysEvent;
using Xunit;

namespace DuOS.Tests
{
    /// <summary>
    /// The bus client library between two of its own clients, through the daemon stand-in.
    /// </summary>
    public class BusTests : IDisposable
    {
        private readonly int port = Programs.FreePort();
        private readonly Process daemon;

        public BusTests()
        {
            daemon = Programs.StartDaemon(port);
        }

        public void Dispose()
        {
            Programs.Stop(daemon);
        }

        private Ubus Sender()
        {
            Ubus sender = new Ubus();
            sender.port = port;
            Assert.True(sender.connect());
            return sender;
        }

        [Fact]
        public void A_method_reaches_the_handler_of_its_path_with_its_values()
        {
            BusClient receiver = new BusClient(port);
            receiver.Register("test.service");
            receiver.Listen("test.service");

            Ubus sender = Sender();
            byte[] buffer = new byte[1024];
            int length = sender.create_msg_header(buffer, "test.service");
            length += sender.msg_add_u32(buffer, length, 0xCAFE0042);
            length += sender.msg_add_string(buffer, length, "payload");
            sender.execute_method(buffer, length);

            byte[] method = receiver.Next();
            int offset = receiver.get_msg_hdr_size() + "test.service".Length + 1;
            Assert.Equal(0xCAFE0042u, receiver.msg_get_u32(method, offset));
            Assert.Equal("payload", receiver.msg_get_string(method, offset + 4));
        }

        [Fact]
        public void A_method_to_a_path_nobody_registered_reaches_no_handler()
        {
            BusClient receiver = new BusClient(port);
            receiver.Register("test.service");
            receiver.Listen("test.service");

            Ubus sender = Sender();
            BusClient.Send(sender, "test.nobody", "lost");
            BusClient.Send(sender, "test.service", "after");

            Assert.Equal("after", receiver.NextString("test.service"));
        }

        [Fact]
        public void Unregistering_a_path_stops_its_delivery()
        {
            BusClient receiver = new BusClient(port);
            receiver.Register("test.service");
            receiver.Register("test.other");
            Assert.True(receiver.Ubus.unregister_object_path("test.service"));
            receiver.Listen("test.other");

            Ubus sender = Sender();
            BusClient.Send(sender, "test.service", "lost");
            BusClient.Send(sender, "test.other", "after");

            Assert.Equal("after", receiver.NextString("test.other"));
        }

        [Fact]
        public void Dispatching_ends_with_false_when_the_daemon_closes_the_connection()
        {
            BusClient receiver = new BusClient(port);
            receiver.Register("test.service");
            receiver.Listen("test.service");

            Programs.Stop(daemon);

            for (int wait = 0; wait < 100 && receiver.DispatchResult == null; wait++)
                Thread.Sleep(100);
            Assert.False(receiver.DispatchResult);
        }
    }

    public class LoggingTests
    {
        [Fact]
        public void DuOSLog_writes_to_the_event_log_up_to_its_level()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + folder);
            DuOSDbg dbg = new DuOSDbg();

            dbg.DuOSLog(dbg.DUOS_WARN, "warning kept");
            dbg.DuOSLog(dbg.DUOS_INFO, "info dropped");
            dbg.DuOSLog_Level_Change(dbg.DUOS_INFO);
            dbg.DuOSLog(dbg.DUOS_INFO, "info kept");
            dbg.DuOSLog_Level_Change(dbg.DUOS_WARN);

            string[] entries = new EventLog("Application").Entries.Cast<EventLogEntry>()
                .Where(entry => entry.Source == GlobalVariables.productName)
                .Select(entry => entry.EntryType + ": " + entry.Message).ToArray();
            Assert.Equal(new[] { "Warning: warning kept", "Information: info kept" }, entries);
            Directory.Delete(folder, true);
        }
    }
}
