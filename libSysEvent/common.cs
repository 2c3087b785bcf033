/*
 * Defines the wire constants of the bus protocol: control commands, message types, the masks and
 * flag bits of the header's type word, and the header size.
 */
using System;
namespace libSysEvent
{
    static class ControlCmds
    {
        public const UInt16 REGISTER_OBJECT_PATH = 1;
        public const UInt16 UNREGISTER_OBJECT_PATH = 2;
        public const UInt16 REGISTER_SIGNAL_HANDLER = 3;
        public const UInt16 UNREGISTER_SIGNAL_HANDLER = 4;
    }
    static class MessageType
    {
        public const UInt16 SIGNAL = 1;
        public const UInt16 METHOD = 2;
        public const UInt16 CONTROL = 3;
        public const UInt16 RETURN = 4;
    }
    /// <summary>
    /// MT = 0xFF selects the message type in the low byte; RESERVED_FOR_DAEMON = 0xF00 and
    /// DEST_DAEMON = 0x300 cover flag bits in the high byte.
    /// </summary>
    static class MessageFlagsMask
    {
        public const UInt16 MT = 255;
        public const UInt16 RESERVED_FOR_DAEMON = 3840;
        public const UInt16 DEST_DAEMON = 768;
    }
    /// <summary>
    /// RETURN_EXPECTED is bit 15 (0x8000), and the destination flags 0x100 and 0x200 both fall
    /// within DEST_DAEMON.
    /// </summary>
    static class MessageFlags
    {
        public const UInt16 RETURN_EXPECTED = 32768;
        public const UInt16 DEST_DAEMON_WINDOWS = 256;
        public const UInt16 DEST_DAEMON_ANDROID = 512;
    }
    static class MessageHdr
    {
        /// <summary>
        /// The id field starts at byte 4 and the payload at byte 16 of every message.
        /// </summary>
        public const int SIZE = 16;
    }
    }
