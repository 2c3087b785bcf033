/*
 * Starts the built executables as child processes for the tests and talks to them over loopback
 * TCP and the bus library. Programs launches and stops processes, and retries connects until a
 * port accepts. It starts the daemon and returns once the daemon is listening. BusClient connects
 * its own Ubus to a port and registers paths before its dispatch thread starts. It queues each
 * method that reaches it so a test thread can block on it with a timeout and check its path and
 * string payload.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using libSysEvent;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DuOS.Tests
{
    /// <summary>
    /// Starts the built programs (the bus daemon stand-in, SysEvent) as their users do: under Mono
    /// here, directly on Windows.
    /// </summary>
    static class Programs
    {
        /// <summary>
        /// On Unix the child is mono, with the quoted exe path put before the arguments so a path
        /// with spaces stays one argument; elsewhere the exe runs directly. Either way the exe is
        /// taken from beside the test assembly.
        /// </summary>
        public static Process Start(string exe, string arguments, Dictionary<string, string> environment = null)
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, exe);
            bool mono = Environment.OSVersion.Platform == PlatformID.Unix;
            ProcessStartInfo info = new ProcessStartInfo(mono ? "mono" : path, mono ? "\"" + path + "\" " + arguments : arguments);
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            if (environment != null)
            {
                foreach (KeyValuePair<string, string> variable in environment)
                    info.EnvironmentVariables[variable.Key] = variable.Value;
            }
            Process process = Process.Start(info);
            // Reading starts at once so the child's output pipe keeps draining, even though
            // nothing here looks at the lines.
            process.BeginOutputReadLine();
            return process;
        }

        public static void Stop(Process process)
        {
            if (!process.HasExited)
                process.Kill();
            process.WaitForExit();
        }

        public static int FreePort()
        {
            // Port 0 lets the system pick a free loopback port; the listener is stopped before
            // returning, leaving the port for the caller.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public static TcpClient Connect(int port)
        {
            // Attempts 0 to 100 make 101 tries with 100 ms sleeps between, about ten seconds,
            // before the last SocketException is rethrown; each failed client is closed before the
            // next try.
            for (int attempt = 0; ; attempt++)
            {
                TcpClient client = new TcpClient();
                try
                {
                    client.Connect(IPAddress.Loopback, port);
                    return client;
                }
                catch (SocketException)
                {
                    client.Close();
                    if (attempt == 100)
                        throw;
                    Thread.Sleep(100);
                }
            }
        }

        public static Process StartDaemon(int port)
        {
            Process daemon = Start("UbusDaemon.exe", port.ToString());
            // Returns only once the daemon accepts a connection, and the probe connection is
            // closed at once.
            Connect(port).Close();
            return daemon;
        }
    }

    /// <summary>
    /// A bus client: its own Ubus dispatching on a background thread, recording each method that
    /// reaches its handler.
    /// </summary>
    class BusClient : UbusMethodHandler
    {
        public readonly Ubus Ubus = new Ubus();
        public readonly BlockingCollection<byte[]> Received = new BlockingCollection<byte[]>();
        /// <summary>
        /// Null until handle_messages returns on the dispatch thread, then its result.
        /// </summary>
        public bool? DispatchResult;
        private readonly Thread dispatcher;

        public BusClient(int port)
        {
            Ubus.port = port;
            Assert.True(Ubus.connect());
            // Created here but started only by Dispatch, so paths can be registered first.
            dispatcher = new Thread(() => DispatchResult = Ubus.handle_messages(-1));
            dispatcher.IsBackground = true;
        }

        public override int handle_method(int cookie, byte[] method, int length)
        {
            // Keeps just the first length bytes in a fresh array, so the queued method does not
            // share the handler's buffer.
            byte[] copy = new byte[length];
            Array.Copy(method, copy, length);
            Received.Add(copy);
            return 0;
        }

        public void Register(string path)
        {
            Assert.True(Ubus.register_object_path(path, 7, this));
        }

        /// <summary>
        /// Starts dispatching, once every path is registered, and waits for a method sent to path
        /// on this same connection: the daemon handles a connection's messages in order, so the
        /// registrations are then in force.
        /// </summary>
        public void Listen(string path)
        {
            Dispatch();
            Send(Ubus, path, "ready");
            Assert.Equal("ready", NextString(path));
        }

        public void Dispatch()
        {
            dispatcher.Start();
        }

        public byte[] Next(int timeoutMs = 15000)
        {
            byte[] method;
            // TryTake returns false once the timeout passes, which fails the test instead of
            // blocking forever.
            Assert.True(Received.TryTake(out method, timeoutMs), "no method arrived");
            return method;
        }

        public string NextString(string path)
        {
            return Payload(path, Next());
        }

        public string Payload(string path, byte[] method)
        {
            Assert.Equal(path, msg_get_string(method, get_msg_hdr_size()));
            // The method is laid out as a header of get_msg_hdr_size bytes, then the path, then
            // one more byte, then the payload string. For welsania.gps, 12 UTF-8 bytes, the
            // payload therefore starts at the header size plus 13.
            return msg_get_string(method, get_msg_hdr_size() + Encoding.UTF8.GetByteCount(path) + 1);
        }

        public static void Send(Ubus ubus, string path, string value)
        {
            byte[] buffer = new byte[1024];
            int length = ubus.create_msg_header(buffer, path);
            length += ubus.msg_add_string(buffer, length, value);
            Assert.True(ubus.execute_method(buffer, length));
        }
    }
}
