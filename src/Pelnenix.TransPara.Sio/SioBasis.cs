/*
 * Wraps a System.IO.Ports serial port for raw byte exchange. Open creates a 9600 baud, 8N1 port,
 * Transmit writes bytes as given, and Receive reads one byte at a time until the end character
 * arrives. Derived classes reuse MyPort and override these virtual methods to add framing.
 */
using System.IO.Ports;

namespace Pelnenix.TransPara.Sio {
    public class SioBasis  {
        public enum STEUERZEICHEN_LISTE : int {
            STX = 0x02,
            ETX = 0x03,
        }


        protected int SioPortNr = 0;        
        protected SerialPort MyPort = null;

        /// <summary>
        /// False before any Open and after Close, so callers can test it without a null check.
        /// </summary>
        public bool IsOpen { get {  return (MyPort != null) && (MyPort.IsOpen);  } }

        public bool RTS {
            get { return MyPort.RtsEnable; } 
            set {MyPort.RtsEnable = value; }
        }


        /// <summary>
        /// Receive stops on this value, which defaults to ETX; it is compared against a byte, so
        /// only 0 to 255 can match.
        /// </summary>
        protected int SioEndezeichen = (int)STEUERZEICHEN_LISTE.ETX;
        public int EndeZeichen {
            get { return SioEndezeichen; }
            set { SioEndezeichen = value; }
        }

        public SioBasis() {

        }

        public virtual bool Open(string port) {
            try {
                if (MyPort != null) Close();
                MyPort = new SerialPort(port , 9600,Parity.None, 8, StopBits.One);
                MyPort.Open();
                // A read that waits longer than 500 ms throws, and Receive reports that as false.
                MyPort.ReadTimeout = 500;
                return MyPort.IsOpen;
            }
            catch { return false; }
        }

        public virtual void Close() {
            if (MyPort != null) MyPort.Close();
        }

        public virtual bool Transmit(byte[] tx) {
            try {
                MyPort.Write(tx, 0, tx.Length);
                return true;
            }
            catch  {
                return false;
            }
        }

        public virtual bool Receive( int maxCount , out byte[] rx_buffer) {
            byte rx = 0;
            int count = 0;

            rx_buffer = new byte[maxCount];

            while ((rx != EndeZeichen) && (count < maxCount)) {
                try {
                    rx = (byte)MyPort.ReadByte();                   
                }
                catch {
                    return false;
                }
                 rx_buffer[count++] = rx;

            }

            // True only when the end character is read with room left: with maxCount 4 and the end
            // character as the fourth byte, count reaches 4 and the result is false.
            return (count < maxCount);

        }


        public virtual void EraseRxBuffer() {
            if (!MyPort.IsOpen) return;
            while (MyPort.BytesToRead > 0) MyPort.ReadByte();
        }

        public virtual bool SioTransfer() {
            return false;
        }

        public virtual bool Empfangen(string port) {
            return false;
        }

    }
}
