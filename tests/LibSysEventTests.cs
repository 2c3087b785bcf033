/*
 * Tests libSysEvent's bus client and its logger. xUnit builds a new BusTests instance for each
 * test and disposes it afterwards, so every bus test gets its own daemon process on a free port.
 * Each test then sends methods over one Ubus connection to a receiving client and checks what
 * arrives. LoggingTests points Mono's event log at a temporary folder and checks which DuOSLog
 * calls pass the level filter.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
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
            // Points the connection at this test's daemon port, so that parallel test classes
            // don't share a daemon.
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
            // The payload starts after the header and the NUL-terminated path, the same offset
            // handle_method computes. String length equals byte length here only because the path
            // is ASCII.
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
            // Both methods go over one connection in this order. If the first were delivered, it
            // would reach the receiver ahead of "after", so the assertion fails on any stray
            // delivery.
            BusClient.Send(sender, "test.service", "after");

            Assert.Equal("after", receiver.NextString("test.service"));
        }

        [Fact]
        public void Unregistering_a_path_stops_its_delivery()
        {
            // The paths go out as UTF-8, longer than their characters: the messages after them
            // stay in step only if their lengths count bytes.
            BusClient receiver = new BusClient(port);
            receiver.Register("test.café");
            receiver.Register("test.naïve");
            Assert.True(receiver.Ubus.unregister_object_path("test.café"));
            receiver.Listen("test.naïve");

            Ubus sender = Sender();
            // The daemon dropped this path at unregistering, so only the second path's message
            // should come through.
            BusClient.Send(sender, "test.café", "lost");
            BusClient.Send(sender, "test.naïve", "after");

            Assert.Equal("after", receiver.NextString("test.naïve"));
        }

        [Fact]
        public void A_client_connects_again_after_disconnecting()
        {
            BusClient receiver = new BusClient(port);
            receiver.Register("test.service");
            receiver.Listen("test.service");

            Ubus sender = Sender();
            sender.disconnect();
            // Checks that disconnect leaves the object able to open a fresh connection.
            Assert.True(sender.connect());
            BusClient.Send(sender, "test.service", "again");

            Assert.Equal("again", receiver.NextString("test.service"));
        }

        [Fact]
        public void A_message_that_arrives_in_pieces_is_read_whole()
        {
            // A peer of the test's own in the daemon's place, writing one method in three pieces.
            TcpListener peer = new TcpListener(IPAddress.Loopback, 0);
            peer.Start();
            BusClient receiver = new BusClient(((IPEndPoint)peer.LocalEndpoint).Port);
            receiver.Register("test.service");
            receiver.Dispatch();
            using (TcpClient daemonSide = peer.AcceptTcpClient())
            {
                // Disables Nagle's algorithm so that each piece goes out as soon as it is written
                // rather than being merged with the next one.
                daemonSide.NoDelay = true;
                byte[] method = new byte[64];
                int length = receiver.Ubus.create_msg_header(method, "test.service");
                length += receiver.Ubus.msg_add_string(method, length, "in pieces");
                method[2] = (byte)length;
                NetworkStream stream = daemonSide.GetStream();
                foreach (int[] piece in new[] { new[] { 0, 10 }, new[] { 10, 12 }, new[] { 22, length - 22 } })
                {
                    stream.Write(method, piece[0], piece[1]);
                    // The pause gives the receiver time to read each piece on its own before the
                    // next one arrives.
                    Thread.Sleep(200);
                }

                Assert.Equal("in pieces", receiver.NextString("test.service"));
            }
            peer.Stop();
        }

        [Fact]
        public void Dispatching_ends_with_false_when_the_daemon_closes_the_connection()
        {
            BusClient receiver = new BusClient(port);
            receiver.Register("test.service");
            receiver.Listen("test.service");

            Programs.Stop(daemon);

            // Polls for up to 100 × 100 ms = 10 s. A null result means dispatching has not
            // returned yet, and Assert.False also fails on null.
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
            // Mono's "local:" event log type keeps entries as files under the given folder, so the
            // test reads back only its own entries.
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + folder);
            DuOSDbg dbg = new DuOSDbg();

            dbg.DuOSLog(dbg.DUOS_WARN, "warning kept");
            // Dropped because the logger starts at DUOS_WARN: the warning was written and this
            // info message was not.
            dbg.DuOSLog(dbg.DUOS_INFO, "info dropped");
            dbg.DuOSLog_Level_Change(dbg.DUOS_INFO);
            dbg.DuOSLog(dbg.DUOS_INFO, "info kept");
            // Restores DUOS_WARN, the level the first two calls ran at.
            dbg.DuOSLog_Level_Change(dbg.DUOS_WARN);

            string[] entries = new EventLog("Application").Entries.Cast<EventLogEntry>()
                .Where(entry => entry.Source == GlobalVariables.productName)
                .Select(entry => entry.EntryType + ": " + entry.Message).ToArray();
            // The warning level is written as a Warning entry and the info level as an Information
            // entry, in call order.
            Assert.Equal(new[] { "Warning: warning kept", "Information: info kept" }, entries);
            Directory.Delete(folder, true);
        }
    }
}
