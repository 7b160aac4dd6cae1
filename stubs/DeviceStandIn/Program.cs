// Stand-in for a Pelnenix display transmitter ("Farbwechsel" device) on the other end of a
// serial line (a socat pty pair here). It speaks the frame protocol of SioFarbwechsel:
// STX len1 len2 cmd data... checksum ETX. Each request comes back as it came (the echo of a
// two-wire line), then the answer frame with the same cmd:
//   0x30 device info "FW2.24 " and the input type (factory entry 12) as 2 hex chars,
//   0x41 / 0x42 / 0x43 the stored factory, user and counter blocks,
//   0x51 / 0x52 / 0x53 store the data after its "00" prefix, answer an empty frame.
// All blocks start as "0" chars and keep what is sent while the program runs.
// Other commands get no answer. Run it under Mono with stubs/ptyshim.so preloaded.
using System;
using System.IO.Ports;
using System.Text;

namespace Pelnenix.TransPara.DeviceStandIn
{
    class Program
    {
        const byte STX = 0x02;
        const byte ETX = 0x03;
        const string Firmware = "2.24";

        static byte[][] Bloecke = { Block(256), Block(564), Block(24) };

        static byte[] Block(int length)
        {
            return Encoding.ASCII.GetBytes(new string('0', length));
        }

        static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: DeviceStandIn.exe <port>");
                return 1;
            }
            SerialPort port = new SerialPort(args[0], 9600, Parity.None, 8, StopBits.One);
            port.Open();
            Console.WriteLine("device on " + args[0]);
            while (true)
            {
                byte[] frame = ReadFrame(port);
                port.Write(frame, 0, frame.Length);
                byte[] answer = Answer(frame);
                if (answer != null)
                {
                    byte[] tx = BuildFrame(frame[3], answer);
                    port.Write(tx, 0, tx.Length);
                }
            }
        }

        static byte[] ReadFrame(SerialPort port)
        {
            while (port.ReadByte() != STX) { }
            byte[] head = { STX, (byte)port.ReadByte(), (byte)port.ReadByte() };
            int count = (head[1] & 0x7f) * 0x80 + (head[2] & 0x7f);
            byte[] frame = new byte[count + 3];
            Array.Copy(head, frame, 3);
            for (int i = 3; i < frame.Length; i++)
            {
                frame[i] = (byte)port.ReadByte();
            }
            return frame;
        }

        static byte[] Answer(byte[] frame)
        {
            byte cmd = frame[3];
            switch (cmd)
            {
                case 0x30:
                    string inputTyp = Encoding.ASCII.GetString(Bloecke[0], 12 * 4 + 2, 2);
                    return Encoding.ASCII.GetBytes("FW" + Firmware + " " + inputTyp);
                case 0x41:
                case 0x42:
                case 0x43:
                    return Bloecke[cmd - 0x41];
                case 0x51:
                case 0x52:
                case 0x53:
                    byte[] block = Bloecke[cmd - 0x51];
                    Array.Copy(frame, 4 + 2, block, 0, Math.Min(block.Length, frame.Length - 6 - 2));
                    return new byte[0];
            }
            return null;
        }

        // as SioFarbwechsel.BuildSioString builds a frame
        static byte[] BuildFrame(byte cmd, byte[] data)
        {
            byte[] tx = new byte[data.Length + 6];
            tx[0] = STX;
            tx[1] = (byte)(0x80 | (((data.Length + 3) / 0x80) & 0x7f));
            tx[2] = (byte)(0x80 | ((data.Length + 3) & 0x7f));
            tx[3] = cmd;
            data.CopyTo(tx, 4);
            int checksum = ETX;
            for (int i = 0; i < data.Length + 4; i++)
            {
                checksum += tx[i];
            }
            tx[data.Length + 4] = (byte)checksum;
            tx[data.Length + 5] = ETX;
            return tx;
        }
    }
}
