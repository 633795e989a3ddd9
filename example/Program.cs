/*
 * Reads a slot, channel and mode from the command line, then drives pac8093W in a fixed sequence:
 * Init first, version queries, setting the channel mode and reading it back, the XOR register, the
 * encoder count before and after a reset, the line status and the index. Each value is printed
 * with the status code that came with it.
 */
using System;
using pac8093WNet;


namespace Example
{
    /// <summary>
    /// Shows a caller driving one channel of an i-8093W card through pac8093W.
    /// Arguments: slot, channel and mode (0 to 3), by default 1, 0 and 2.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            // A missing argument falls back to its default (no arguments gives slot 1, channel 0,
            // mode 2), while a non-numeric one makes Parse throw.
            int slot = args.Length > 0 ? int.Parse(args[0]) : 1;
            int channel = args.Length > 1 ? int.Parse(args[1]) : 0;
            Int16 mode = args.Length > 2 ? Int16.Parse(args[2]) : (Int16)2;

            Console.WriteLine("Init({0}): status {1}", slot, pac8093W.Init(slot));
            Console.WriteLine("FirmwareVersion: {0}", pac8093W.FirmwareVersion(slot));
            Console.WriteLine("LibVersion: {0}", pac8093W.LibVersion());
            // LibDate returns the whole fixed-size buffer padded with '\0' characters, so the trim
            // stops them from being printed.
            Console.WriteLine("LibDate: {0}", pac8093W.LibDate().TrimEnd('\0'));

            Console.WriteLine("SetChannelMode({0}): status {1}", mode, pac8093W.SetChannelMode(slot, channel, mode));
            Int16 readMode = 0;
            // The mode comes back through the ref parameter, and the return value is only the
            // status.
            Int16 status = pac8093W.ReadChannelMode(slot, channel, ref readMode);
            Console.WriteLine("ReadChannelMode: {0}, status {1}", readMode, status);

            Int16 xorReg = 0;
            status = pac8093W.ReadXor(slot, channel, ref xorReg);
            Console.WriteLine("ReadXor: {0}, status {1}", xorReg, status);

            Int32 encoderVal = 0;
            status = pac8093W.ReadEncoder(slot, channel, ref encoderVal);
            Console.WriteLine("ReadEncoder: {0}, status {1}", encoderVal, status);
            pac8093W.ResetEncoder(slot, channel);
            Console.WriteLine("ResetEncoder");
            // This read shows the count after ResetEncoder, whose own return value is not checked.
            status = pac8093W.ReadEncoder(slot, channel, ref encoderVal);
            Console.WriteLine("ReadEncoder: {0}, status {1}", encoderVal, status);

            Int32 a = 0, b = 0, c = 0;
            status = pac8093W.ReadLineStatus(slot, channel, ref a, ref b, ref c);
            Console.WriteLine("ReadLineStatus: A {0}, B {1}, C {2}, status {3}", a, b, c, status);

            Int16 index = 0;
            // Unlike the other reads, this call's return value is discarded, so no status is
            // printed.
            pac8093W.ReadIndex(slot, channel, ref index);
            Console.WriteLine("ReadIndex: {0}", index);
        }
    };
}
