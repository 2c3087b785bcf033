// Stand-in for the DuOS bus daemon, which ships with the DuOS runtime. It routes the messages
// that libSysEvent's Ubus sends: a client registers object paths over CONTROL messages, and a
// METHOD sent to a registered path is forwarded unchanged to the client that registered it.
// Signals and RETURN messages are not routed, since no caller sends them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace UbusDaemon
{
    class Program
    {
        const int HEADER_SIZE = 16;
        const int MT_MASK = 255;
        const int METHOD = 2;
        const int CONTROL = 3;
        const int REGISTER_OBJECT_PATH = 1;
        const int UNREGISTER_OBJECT_PATH = 2;

        static readonly Dictionary<string, NetworkStream> objectPaths = new Dictionary<string, NetworkStream>();

        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 3300;
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("ubus daemon listening on 127.0.0.1:" + port);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                Thread clientThread = new Thread(() => Serve(client));
                clientThread.IsBackground = true;
                clientThread.Start();
            }
        }

        static void Serve(TcpClient client)
        {
            NetworkStream stream = client.GetStream();
            try
            {
                while (true)
                {
                    byte[] header = ReadFully(stream, HEADER_SIZE);
                    if (header == null)
                        break;
                    int length = header[2] | header[3] << 8;
                    if (length < HEADER_SIZE)
                        break;
                    byte[] body = ReadFully(stream, length - HEADER_SIZE);
                    if (body == null)
                        break;
                    byte[] message = new byte[length];
                    Array.Copy(header, message, HEADER_SIZE);
                    Array.Copy(body, 0, message, HEADER_SIZE, body.Length);
                    int type = (header[0] | header[1] << 8) & MT_MASK;
                    if (type == CONTROL)
                        Control(stream, message);
                    else if (type == METHOD)
                        Forward(message);
                }
            }
            catch (IOException)
            {
            }
            lock (objectPaths)
            {
                foreach (string path in new List<string>(objectPaths.Keys))
                {
                    if (objectPaths[path] == stream)
                        objectPaths.Remove(path);
                }
            }
            client.Close();
        }

        static void Control(NetworkStream stream, byte[] message)
        {
            int command = message[HEADER_SIZE] | message[HEADER_SIZE + 1] << 8;
            string path = ReadPath(message, HEADER_SIZE + 2);
            lock (objectPaths)
            {
                if (command == REGISTER_OBJECT_PATH)
                    objectPaths[path] = stream;
                else if (command == UNREGISTER_OBJECT_PATH && objectPaths.ContainsKey(path) && objectPaths[path] == stream)
                    objectPaths.Remove(path);
            }
        }

        static void Forward(byte[] message)
        {
            string path = ReadPath(message, HEADER_SIZE);
            NetworkStream target;
            lock (objectPaths)
            {
                objectPaths.TryGetValue(path, out target);
            }
            if (target == null)
            {
                Console.WriteLine("no client serves " + path + ", method dropped");
                return;
            }
            try
            {
                lock (target)
                {
                    target.Write(message, 0, message.Length);
                }
            }
            catch (IOException)
            {
                Console.WriteLine("client of " + path + " is gone, method dropped");
            }
        }

        static string ReadPath(byte[] message, int offset)
        {
            int end = Array.IndexOf(message, (byte)0, offset);
            if (end < 0)
                end = message.Length;
            return Encoding.UTF8.GetString(message, offset, end - offset);
        }

        static byte[] ReadFully(NetworkStream stream, int count)
        {
            byte[] buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n == 0)
                    return null;
                read += n;
            }
            return buffer;
        }
    }
}
