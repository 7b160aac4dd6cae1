/*
 * Frames device commands as STX, two length bytes, a command byte, the data, a checksum and ETX.
 * For each attempt, SioTransfer clears stale input, builds the frame, sends it through the
 * overridden Transmit and reads replies with the inherited Receive, retrying on failure.
 */
using System.Threading;

namespace Pelnenix.TransPara.Sio {
    public class SioFarbwechsel : SioBasis {
        public enum SIO_CMD_LIST : int {
            SIO_CMD_GET_DEVICE_INFO     = 0x30,
            SIO_CMD_GET_MESSWERT        = 0x40,
            SIO_CMD_GET_WERKSABGLEICH   = 0x41,
            SIO_CMD_GET_ANWENDERPARAMETER = 0x42,
            SIO_CMD_GET_BETRIEBSZAEHLER = 0x43,
            SIO_CMD_SHOW_PARAMETER      = 0x44,
            SIO_CMD_GET_ALL_PARAMETER   = 0x45,
            SIO_CMD_GET_ADC             = 0x48,

            SIO_CMD_SET_WERKSABGLEICH   = 0x51,
            SIO_CMD_SET_ANWENDERPARAMETER = 0x52,
            SIO_CMD_SET_BETRIEBSTZAEHER = 0x53,
            SIO_CMD_SET_KONFIGURATION   = 0x54,
            SIO_CMD_SET_SET_DEFAULT     = 0x60,
            SIO_CMD_SET_RESET           = 0x61,

        }
        public enum SIO_RANGE_LIST : int {
            WERKSPARAMETER = 0x31,
            ANWENDERPARAMETER = 0x32,
            BETRIEBSZAEHLER = 0x33
            
        }
        public const int SIO_BUFFER_LENGTH = 1000;

        public override bool Open(string port) {
                 return base.Open(port);
        }
        public override void Close() {
             base.Close();
        }

        public override bool Transmit(byte[] tx) {
            try {
                int data_count = GetSioLen(tx);
                // The length field holds data count plus 3, so data_count + 3 covers the whole
                // frame: for 2 data bytes the field is 5, and 8 bytes are written.
                MyPort.Write(tx, 0, data_count + 3);
                return true;
            } catch {
                return false;
            }
        }

        /// <summary>
        /// Encodes data_count + 3 as two 7-bit halves with the top bit set: 200 gives 203, so len1
        /// is 0x81 and len2 is 0xCB, and GetSioLen turns these back into 203.
        /// </summary>
        private void CalcLenBytes(int data_count , out byte len1 , out byte len2) {
            len1 = (byte)(0x80 | (((data_count + 3) / 0x80) & 0x7f));
            len2 = (byte)(0x80 | ((data_count + 3) & 0x7f));
        }

        private int GetSioLen(byte[] sio_bytes) {
            int data_count = (sio_bytes[1] & 0x7f) * 0x80;
            data_count += (sio_bytes[2] & 0x7f);
            return data_count;
        }

        private byte CalcChecksumme(byte[] sio_bytes) {
            int checksumme = (int)STEUERZEICHEN_LISTE.ETX;
            int data_count = GetSioLen(sio_bytes);
            // Sums from STX through the last data byte, because the length field value plus 1 is
            // the index just past it, starting from the ETX value and keeping only the low byte.
            for (int i = 0; i < data_count + 1; i++) {
                checksumme += sio_bytes[i];
            }
            return (byte)(checksumme & 0xff);
        }

        private bool BuildSioString(SIO_CMD_LIST cmd, int tx_count, byte[] data_bytes , out byte[] sio_bytes) {
            sio_bytes = new byte[SIO_BUFFER_LENGTH];

            byte len_1, len_2;
            CalcLenBytes(tx_count, out len_1, out len_2);

            sio_bytes[0] = (byte)STEUERZEICHEN_LISTE.STX;
            sio_bytes[1] = len_1;
            sio_bytes[2] = len_2;
            sio_bytes[3] = (byte)cmd;

            for (int i = 0; i < tx_count; i++) {
                sio_bytes[i + 4] = data_bytes[i];
            }
            // The checksum does not include its own byte or ETX, and data_bytes needs at least
            // tx_count entries.
            sio_bytes[tx_count + 4] = CalcChecksumme(sio_bytes);
            sio_bytes[tx_count + 5] = (byte)STEUERZEICHEN_LISTE.ETX;

            return true;
        } 

    public bool SioTransfer(SIO_CMD_LIST cmd, int dat_count, byte[] data_bytes , out byte[] out_rx_bytes) {
            byte[] TempTxBuffer  = new byte[SIO_BUFFER_LENGTH];
            byte[] TempRxBuffer = new byte[SIO_BUFFER_LENGTH];

            bool retValue = true;
            int retries = 5;
            do {

                EraseRxBuffer();
                  retValue = BuildSioString(cmd, dat_count, data_bytes , out TempTxBuffer);
                if (retValue) retValue = Transmit(TempTxBuffer);
                if (retValue) retValue = Receive(SIO_BUFFER_LENGTH, out TempRxBuffer);
                // The buffer from this second Receive replaces the first, so out_rx_bytes holds
                // the second terminated frame.
                if (retValue) retValue = Receive(SIO_BUFFER_LENGTH, out TempRxBuffer);
                out_rx_bytes = TempRxBuffer;
                // Each attempt waits 300 ms, or 600 ms after a failure. At most five attempts run,
                // and the last attempt's result is returned.
                Thread.Sleep(300);
                if (!retValue) Thread.Sleep(300);
                retries--;
            } while ((!retValue) && (retries > 0));
            return retValue;
        }

    }
}
