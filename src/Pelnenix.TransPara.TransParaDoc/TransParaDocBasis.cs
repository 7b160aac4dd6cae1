/*
 * Defines base types for device documents: the virtual methods that take received byte arrays do
 * nothing here until overridden, alongside validity flags, normalization bounds and a square-root
 * table entry.
 */
using Pelnenix.TransPara.Sio;

namespace Pelnenix.TransPara.TransParaDoc
{
    public class TransParaDocBasis
    {
        
        // Device-Info:
        public string DeviceInfo;
        
        public enum STANDARDPARAMETER_LIST { AlleParameter, AlleParameterOhneAbgleich, UserParameter }

        public const double NORM_MIN = 0.0;
        /// <summary>
        /// Normalized values span 0 to 10000.
        /// </summary>
        public const double NORM_MAX = +10000.0;

        /// <summary>
        /// Casts the serial layer's ETX control character to a byte so received bytes can be
        /// compared with it directly.
        /// </summary>
        public const byte ETX = (byte)SioBasis.STEUERZEICHEN_LISTE.ETX;

        public virtual void SioString2DeviceInfo(byte[] rx_bytes)
        {
        }

        public virtual void SioString2RohdatenWerksabgleich(byte[] rx_byte)
        {
        }

        public virtual void SioString2RohdatenAnwenderparameter(byte[] rx_byte)
        {
        }

        public virtual void SioString2RohdatenBetriebszaehler(byte[] rx_byte)
        {
        }

        // Valid flags
        public bool Valid;
        public bool ValidDeviceData;
    }

    // Entry of a sqrt-Linearization Table
    public class SqrtTableEntry
    {

        /// <summary>
        /// Each entry pairs two integer points, norm_ist and norm_soll, unlike the double NORM
        /// bounds.
        /// </summary>
        public int norm_ist;
        public int norm_soll;

        public SqrtTableEntry(int ist, int soll)
        {
            norm_ist = ist;
            norm_soll = soll;
        }
    }

}
