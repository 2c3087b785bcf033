using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.IO;
using System.Text;


namespace libSysEvent
{
    /// <summary>
    /// Base for per-path callbacks; a subclass overrides handle_method to receive the cookie given
    /// at registration, the whole receive buffer and the message length.
    /// </summary>
    public class UbusMethodHandler
    {
        public UbusMethodHandler() { }
        ~UbusMethodHandler() { }

        public virtual int handle_method(int cookie, byte[] method, int length)
        {
            Console.WriteLine("Default method handler");
            return 0;
        }

        /// <summary>
        /// Reads two bytes at offset as a little-endian value, so bytes 0x34 then 0x12 give 0x1234.
        /// </summary>
        public UInt16 msg_get_u16(byte[] method, int offset)
        {
            UInt16 retVal = 0;
            retVal = method[offset];
            retVal |= (UInt16)(method[offset + 1] << 8);
            return retVal;
        }

        /// <summary>
        /// Same little-endian order over four bytes, lowest byte first.
        /// </summary>
        public UInt32 msg_get_u32(byte[] method, int offset)
        {
            UInt32 retVal = 0;
            retVal = method[offset];
            retVal |= (UInt32)method[offset + 1] << 8;
            retVal |= (UInt32)method[offset + 2] << 16;
            retVal |= (UInt32)method[offset + 3] << 24;
            return retVal;
        }

        /// <summary>
        /// Decodes UTF-8 from offset up to the first zero byte or the end of the array, not the
        /// message length; a zero byte at offset gives an empty string.
        /// </summary>
        public string msg_get_string(byte[] method, int offset)
        {
            int retLen = 0;
            int pos;
            for (pos = offset; pos < method.Length; pos++)
            {
                if (method[pos] != '\0')
                    retLen++;
                else
                    break;
            }
            if (retLen == 0)
                return "";
            return Encoding.UTF8.GetString(method, offset, retLen);
        }

        public int get_msg_hdr_size()
        {
            return MessageHdr.SIZE;
        }
    }

    public class Ubus
    {
        /// <summary>
        /// Receive buffer shared by read_message, the path lookup and the handlers; its 1024-byte
        /// size is also the largest message read_message accepts.
        /// </summary>
        public byte[] msg_buf;
        DuOSDbg Dbg = DuOSDbg.sDdbg;

        public TcpClient mClient = null;
        public BinaryWriter bwriter = null;
        public BinaryReader breader = null;
        public IPAddress ip = null;

        public int port = 0;
        public int msg_len = 0;
        public const UInt32 MSG_INVALID_ID = 0xFFFFFFFF;

        /// <summary>
        /// Maps each registered object path to its handler and cookie; an entry is stored only
        /// after the register message has been written.
        /// </summary>
        private Dictionary<String, KeyValuePair<UbusMethodHandler, int>> cookieMap = null;

        //constructor
        public Ubus()
        {
            mClient = new TcpClient();
            bwriter = null;
            port = 3300;
            msg_buf = new byte[1024];
            msg_len = 0;
            cookieMap = new Dictionary<String, KeyValuePair<UbusMethodHandler, int>>();
        }

        ~Ubus()
        {
            if (mClient != null)
            {
                mClient.Close();
            }
        }
        public Boolean connect()
        {
            // disconnect drops the client, so connecting again starts with a new one.
            if (mClient == null)
                mClient = new TcpClient();
            // An already connected client is left as it is and keeps its existing reader and
            // writer.
            if (mClient.Connected == false)
            {
                try
                {
                    mClient.Connect("127.0.0.1", port);
                    bwriter = new BinaryWriter(mClient.GetStream());
                    breader = new BinaryReader(mClient.GetStream());
                }
                catch (ArgumentNullException e)
                {
                    Console.WriteLine("ArgumentNullException: {0}", e);
                    return false;
                }
                catch (SocketException e)
                {
                    Console.WriteLine("SocketException: {0}", e);
                    return false;
                }
            }

            if (mClient.Connected == false)
            {
                return false;
            }

            return true;
        }

        /* Register object path */
        public Boolean register_object_path(String path, int cookie, UbusMethodHandler handler)
        {
            // Id, peer id and reserved are all sent as zero in control messages.
            UInt32 Id = 0;
            UInt32 PeerId = 0;
            UInt32 Reserved = 0;
            UInt16 Length = MessageHdr.SIZE; /* 16 */
            Length += 2;
            // Length is 16 header + 2 command + the path's UTF-8 bytes + terminator, for example
            // 16 + 2 + 4 + 1 = 23 for "test".
            byte[] pathBytes = Encoding.UTF8.GetBytes(path);
            Length += (UInt16)(pathBytes.Length + 1);

            // bwriter exists only after connect has succeeded, so registering needs a live
            // connection.
            try
            {
                // BinaryWriter writes the UInt16 and UInt32 values little-endian, which matches
                // the header layout read back in handle_messages.
                bwriter.Write(MessageType.CONTROL);
                bwriter.Write(Length);

                bwriter.Write(Id);
                bwriter.Write(PeerId);
                bwriter.Write(Reserved);

                bwriter.Write(ControlCmds.REGISTER_OBJECT_PATH);

                bwriter.Write(pathBytes);
                bwriter.Write((byte)0);
                bwriter.Flush();
                KeyValuePair<UbusMethodHandler, int> pair = new KeyValuePair<UbusMethodHandler, int>(handler, cookie);
                // Registering a path again hands it to the new handler, as the daemon does.
                cookieMap[path] = pair;
            }
            catch (SocketException e)
            {
                Dbg.DuOSLog(Dbg.DUOS_ERR, "WARN: Connection Failure." + e.ToString());
                return false;
            }
            catch (IOException e)
            {
                Dbg.DuOSLog(Dbg.DUOS_ERR, "WARN: Connection Failure." + e.ToString());
                return false;
            }
            return true;
        }

        /* Unregister Object path */
        public Boolean unregister_object_path(String path)
        {

            UInt32 id = 0;
            UInt32 peerid = 0;
            UInt32 reserved = 0;
            UInt16 length = MessageHdr.SIZE;
            length += 2;
            byte[] pathBytes = Encoding.UTF8.GetBytes(path);
            length += (UInt16)(pathBytes.Length + 1);
            try
            {
                bwriter.Write(MessageType.CONTROL);
                bwriter.Write(length);
                bwriter.Write(id);
                bwriter.Write(peerid);
                bwriter.Write(reserved);
                bwriter.Write(ControlCmds.UNREGISTER_OBJECT_PATH);
                bwriter.Write(pathBytes);
                bwriter.Write((byte)0);
                bwriter.Flush();
                // The path is removed from the map only after the unregister message was written,
                // so a failed write keeps its handler.
                cookieMap.Remove(path);
            }
            catch (SocketException e)
            {
                Dbg.DuOSLog(Dbg.DUOS_ERR, "WARN: Connection Failure." + e.ToString());
                return false;
            }
            catch (IOException e)
            {
                Dbg.DuOSLog(Dbg.DUOS_ERR, "WARN: Connection Failure." + e.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Each msg_add helper writes at offset and returns the number of bytes written, so callers
        /// add the result to a running index.
        /// </summary>
        public int msg_add_byte(byte[] method, int offset, byte value)
        {
            method[offset] = value;
            return 1;
        }

        public int msg_add_u16(byte[] method, int offset, UInt16 value)
        {
            method[offset] = (byte)(value & 0xff);
            method[offset + 1] = (byte)((value >> 8) & 0xff);
            return 2;
        }

        public int msg_add_u32(byte[] method, int offset, UInt32 value)
        {
            method[offset] = (byte)(value & 0xff);
            method[offset + 1] = (byte)((value >> 8) & 0xff);
            method[offset + 2] = (byte)((value >> 16) & 0xff);
            method[offset + 3] = (byte)((value >> 24) & 0xff);
            return 4;
        }

        /// <summary>
        /// Writes the UTF-8 bytes plus a zero terminator; the buffer needs room for both, for
        /// example 4 bytes for "abc".
        /// </summary>
        public int msg_add_string(byte[] method, int offset, String value)
        {
            Byte[] encodedBytes = Encoding.UTF8.GetBytes(value);
            Array.Copy(encodedBytes, 0, method, offset, encodedBytes.Length);
            method[offset + encodedBytes.Length] = (byte)'\0';
            return encodedBytes.Length + 1;
        }

        /// <summary>
        /// Clears the whole buffer, writes a METHOD header with zero ids and then the target path,
        /// and returns the next free offset, for example 16 + 3 + 1 = 20 for "obj"; arguments are
        /// appended from there.
        /// </summary>
        public int create_msg_header(byte[] method, String objectpath)
        {
            int index = 0;

            UInt16 length = MessageHdr.SIZE; /* 16 */
            length += (UInt16)(objectpath.Length + 1);
            for (index = 0; index < method.Length; index++)
            {
                method[index] = 0;
            }
            index = 0;
            index += msg_add_u16(method, index, MessageType.METHOD); //2
            index += msg_add_u16(method, index, length); // 2
            index += msg_add_u32(method, index, 0); //4
            index += msg_add_u32(method, index, 0); //4
            index += msg_add_u32(method, index, 0); //4
            index += msg_add_string(method, index, objectpath); //n
            return index; //16 + null terminated string + padding

        }

        public Boolean execute_method(byte[] method, int length)
        {
            // Overwrites header bytes 2 and 3 with the length given here, so the final total, for
            // example 20 plus any arguments, replaces the value create_msg_header wrote.
            method[2] = (byte)(length & 0xff);
            method[3] = (byte)((length >> 8) & 0xff);
            // Nothing is read here; a reply has to be waited for with handle_messages.
            bwriter.Write(method, 0, length);
            bwriter.Flush();
            return true;
        }

        /* Reads the object path from message buffer */
        public string get_object_path_from_msg()
        {
            int len = 0;
            int pos;

            // The path starts right after the 16-byte header and ends at a zero byte or at
            // msg_len; an empty path gives null.
            for (pos = MessageHdr.SIZE; pos < msg_len; pos++)
            {
                if (msg_buf[pos] != '\0')
                    len++;
                else
                    break;
            }
            if (len == 0)
                return null;
            // The path was sent as UTF-8, like the registered key it is compared with.
            return Encoding.UTF8.GetString(msg_buf, MessageHdr.SIZE, len);
        }

        /* handle method request */
        public int handle_method_cookie(int cookie)
        {
            Dbg.DuOSLog(Dbg.DUOS_INFO, "handle method with cookie " + cookie + System.Environment.NewLine);

            return 0;
        }

        /* handle method message */
        public int handle_method()
        {
            // A null path matches no key, so no handler runs; since dictionary keys are unique, at
            // most one handler is called per message.
            string path = get_object_path_from_msg();
            Dbg.DuOSLog(Dbg.DUOS_INFO, "handle method for " + path + "\n");
            foreach (KeyValuePair<string, KeyValuePair<UbusMethodHandler, int>> pair in cookieMap)
            {
                if (pair.Key.Equals(path))
                {
                    pair.Value.Key.handle_method(pair.Value.Value, msg_buf, msg_len);
                }
            }
            return 0;
        }

        /* handle subscribed signal */
        public int handle_signal()
        {

            return 0;
        }

        /// <summary>
        /// Reads messages until a RETURN arrives whose id equals id_match, returning true, or a
        /// read fails, returning false; method and signal messages received while waiting are
        /// dispatched on the way. Passing MSG_INVALID_ID never matches, so the loop then ends only
        /// when a read fails.
        /// </summary>
        public Boolean handle_messages(int id_match)
        {
            while (true)
            {
                UInt16 msg_type, length;
                UInt32 id;
                if (-1 == read_message())
                {
                    Dbg.DuOSLog(Dbg.DUOS_WARN, "Error reading messages\n");
                    return false;
                }

                Dbg.DuOSLog(Dbg.DUOS_INFO, "Received data\n");
                // Only the low byte is the message type and the high byte holds flags, so a type
                // word of 0x8002 masks to 2 and is handled as a method call.
                msg_type = (UInt16)((msg_buf[1] << 8) | msg_buf[0]);
                length = (UInt16)((msg_buf[3] << 8) | msg_buf[2]);
                // The id is read little-endian from bytes 4 to 7.
                id = (UInt32)((msg_buf[7] << 24) | (msg_buf[6] << 16) | (msg_buf[5] << 8) | msg_buf[4]);

                /* We only handle MT_TYPE_MESSAGE */
                if ((msg_type & MessageFlagsMask.MT) == MessageType.METHOD)
                {
                    handle_method();
                }
                else
                    if ((msg_type & MessageFlagsMask.MT) == MessageType.SIGNAL)
                {
                    handle_signal();
                }
                else
                        if ((msg_type & MessageFlagsMask.MT) == MessageType.RETURN) /* We expect only target response */
                {
                    // A RETURN with any other id is skipped and the loop keeps reading.
                    if (id != MSG_INVALID_ID && id == id_match)
                    {
                        /* for now ignore the return path */
                        return true;
                    }
                    Console.WriteLine("WARN: Ignore handle messgaes with invalid id");
                }
                else
                {
                    Console.WriteLine("WARN: Msg type unknown so ignoring.");
                }
            }

        }

        /// <summary>
        /// Fills msg_buf with one whole message and returns its length, or -1 on a short read, a
        /// length outside 17 to 1024, or a socket or IO error. For a header length of 40, 24 body
        /// bytes are read and msg_len becomes 40.
        /// </summary>
        public int read_message()
        {
            int length = 0;
            try
            {
                // ReadBytes keeps reading while the stream delivers the message in pieces, and
                // comes back short only when the connection ends.
                byte[] header = breader.ReadBytes(MessageHdr.SIZE);
                if (MessageHdr.SIZE != header.Length)
                {
                    return -1;
                }
                header.CopyTo(msg_buf, 0);
                length = msg_buf[3] << 8 | msg_buf[2];
                // A message must carry a body and fit msg_buf, so a header-only length of 16 is
                // refused as well.
                if (length <= MessageHdr.SIZE || length > msg_buf.Length)
                {
                    return -1;
                }
                length -= MessageHdr.SIZE;
                byte[] body = breader.ReadBytes(length);
                if (length != body.Length)
                {
                    return -1;
                }
                body.CopyTo(msg_buf, MessageHdr.SIZE);
            }
            catch (SocketException e)
            {
                Dbg.DuOSLog(Dbg.DUOS_ERR, "WARN: Connection Failure." + e.ToString());
                return -1;
            }
            catch (IOException e)
            {
                Dbg.DuOSLog(Dbg.DUOS_ERR, "WARN: Connection Failure." + e.ToString());
                return -1;
            }
            // length held only the body size, so the header size is added back to give the full
            // message length.
            msg_len = length + MessageHdr.SIZE;
            return (length + MessageHdr.SIZE);
        }


        /* Disconnect client */
        public void disconnect()
        {
            // After disconnect mClient is null, and connect makes a new one.
            if (mClient != null)
            {
                mClient.Close();
                mClient = null;
            }
        }
    }
}
