/*
 * Static helpers that convert between binary values and ASCII hex or decimal digit bytes, convert
 * pressures between bar, mbar, Pa and kPa, scale a 4..20 mA current to a temperature, and round or
 * scale values by a decimal-places count. No state is shared, and each method works only on its
 * arguments. The hex writers produce uppercase digit bytes that Hex2Byte and Ascii2Bin8Bit read
 * back. Pressure conversion always passes through bar as the common unit.
 */
using System;

namespace Pelnenix.TransPara.Sio
{
    public class Utils
    {
        public enum EinheitenList { keineEinheit = 0, bar = 1, mbar = 2, pa = 3, kpa = 4 };     // Befehl BAR PA, Enum muss identisch mit PD4..

        /// <summary>
        /// Maps an ASCII digit byte to its value by range: below 'A' (65) as '0'..'9', below 'a'
        /// (97) as an uppercase letter, else as a lowercase letter; e.g. 'C' (67) gives 67-65+10 =
        /// 12.
        /// </summary>
        public static byte Hex2Byte(byte hex)
        {
            if (hex < 65)
                return (byte)(hex - 48);       // 0..9
            else if (hex < 97)
                return (byte)((hex - 65) + 10);        // A..F     A->10
            else
                return (byte)((hex - 97) + 10);        // a..f     a->10
        }

        /// <summary>
        /// Inverse of Hex2Byte for 0..15, always producing uppercase letters, e.g. 11 gives
        /// 11+65-10 = 66, which is 'B'.
        /// </summary>
        public static byte Byte2Hex(byte b)
        {
            if (b < 10)
                return (byte)(b + 48);         // 0..9
            else
                return (byte)(b + 65 - 10);        // A..F     10->A
        }

        public static short HexAscii2Short(byte[] ba)
        {
            short val = 0;
            // Builds the value from four hex digit bytes, most significant first: "12AF" gives
            // 1*4096 + 2*256 + 10*16 + 15 = 4783.
            val = ((short)(Hex2Byte(ba[0]) * 4096));
            val += ((short)(Hex2Byte(ba[1]) * 256));
            val += ((short)(Hex2Byte(ba[2]) * 16));
            val += (short)(Hex2Byte(ba[3]));
            return val;
        }

        public static ushort Ascii2Short(byte[] ba)
        {
            ulong ret = 0;
            ulong n = 10000;
            // Reads five decimal digits from ba[1]..ba[5] with weights 10000 down to 1. ba[0] is
            // never read, so bytes "+01234" give 1234.
            for (int i = 1; i < 6; i++)
            {
                ret += (ulong)(ba[i] - 48) * n;
                n = n / 10;
            }
            return (ushort)ret;
        }

        public static double Ascii2Double(byte[] ba, byte nk)
        {
            double ret = 0;
            double n = 10000;
            // nk may arrive as the ASCII digit or as the number itself; values from 48 up are
            // shifted down, so '2' and 2 both mean two decimal places.
            if (nk >= 48)
                nk -= 48;
            for (int i = 1; i < 6; i++)
            {
                // ba[1]..ba[5] form a five-digit integer that is divided by 10^nk; e.g. "-12345"
                // with nk 2 gives 12345 / 100 = 123.45, negated to -123.45 because ba[0] is '-'.
                ret += Hex2Byte(ba[i]) * n;
                n = n / 10;
            }

            n = 1;
            for (int i = 0; i < nk; i++)
            {
                n *= 10;
            }

            ret = ret / n;
            if (ba[0] == (byte)'-')
                return -(ret);
            else
                return ret;
        }

        public static byte[] UnsignedBin2Hex(ushort b)
        {
            byte[] ba = new byte[4];                //Ergebnis

            // Highest nibble first, so 4783 gives "12AF", the reverse of HexAscii2Short.
            ba[0] = Byte2Hex((byte)((b >> 12) & 0x0F));
            ba[1] = Byte2Hex((byte)((b >> 8) & 0x0F));
            ba[2] = Byte2Hex((byte)((b >> 4) & 0x0F));
            ba[3] = Byte2Hex((byte)(b & 0x0F));
            return ba;
        }

        public static byte[] UnsignedBin2Hex(byte b)
        {
            byte[] ba = new byte[2];                //Ergebnis

            ba[0] = Byte2Hex((byte)((b / 16) & 0x0F));
            ba[1] = Byte2Hex((byte)(b & 0x0F));
            return ba;
        }

        /// <summary>
        /// Umrechnung des Messwertes in einen Temperaturwert. Grundlage: 4..20mA entspricht -30..Tmax°C am Analogausgang
        /// </summary>
        /// <param name="mw">Wert am Ausgang in A</param>
        /// <returns></returns>
        public static double CalcTemp(double mw)
        {
            double tmin = -30.0;                       // Temperatur bei 4mA
            double tmax = 100.0;                       // Temperatur bei 20mA
            // Linear map of the 0.016 A span onto tmin..tmax: 0.012 A is halfway, giving 0.5 * 130
            // - 30 = 35 °C. Currents outside 4..20 mA extrapolate without clamping.
            double t = (mw - 0.004) / 0.016 * (tmax - tmin) + tmin;      // 4..20mA + Skalierung
            return t;
        }

        public static double EinheitConvert(EinheitenList source, EinheitenList dest, double value)
        {
            double ret = 0;

            // Converts to bar first, then scales bar into the target unit; e.g. 2500 mbar to kPa
            // is 2500/1000 = 2.5 bar, times 100 = 250. keineEinheit counts as bar on both sides,
            // and a source outside the enum leaves ret at 0.
            switch (source)
            {
                case EinheitenList.keineEinheit:
                case EinheitenList.bar:
                    ret = value;
                    break;

                case EinheitenList.mbar:
                    ret = value / 1000;
                    break;

                case EinheitenList.pa:
                    ret = value / 100000;
                    break;

                case EinheitenList.kpa:
                    ret = value / 100;
                    break;
            }

            switch (dest)
            {
                case EinheitenList.mbar:
                    ret *= 1000;
                    break;

                case EinheitenList.pa:
                    ret *= 100000;
                    break;

                case EinheitenList.kpa:
                    ret *= 100;
                    break;
            }

            return ret;
        }

        public static double FromBar(int einheit, double pbar)
        {
            // einheit is cast straight to EinheitenList, so integer codes must match the enum
            // values 0..4.
            return EinheitConvert(EinheitenList.bar, (EinheitenList)einheit, pbar);
        }

        public static double ToBar(int einheit, double p)
        {
            return EinheitConvert((EinheitenList)einheit, EinheitenList.bar, p);
        }

        public static double RoundDouble(double x, int nk)
        {
            // nk is clamped to 0..10. Below 4 it rounds to nk decimals; from 4 up it rounds to a
            // multiple of 10^(nk-3): nk 5 turns 12345 into 123.45, then 123, then 12300. Midpoints
            // round away from zero.
            nk = Math.Max(0, nk);

            nk = Math.Min(10, nk);

            if (nk < 4)
            {
                x = Math.Round(x, nk, MidpointRounding.AwayFromZero);
            }
            else
            {
                for (int i = 3; i < nk; i++)
                    x /= 10.0;

                x = Math.Round(x, 0, MidpointRounding.AwayFromZero);

                for (int i = 3; i < nk; i++)
                    x *= 10.0;
            }
            return x;
        }

        public static void Bin2Ascii8Bit(byte bin, ref byte[] ascii_bytes, int index)
        {
            // Writes two hex digit bytes at index and index+1, so the array needs room for both;
            // 0x3C gives '3','C'.
            ascii_bytes[index] = Byte2Hex(Convert.ToByte(((bin >> 4) & 0x0f)));
            ascii_bytes[index + 1] = Byte2Hex(Convert.ToByte(((bin >> 0) & 0x0f)));
        }

        public static void Bin2Ascii16Bit(int bin, ref byte[] ascii_bytes, int index)
        {
            ascii_bytes[index] = Byte2Hex(Convert.ToByte(((bin >> 12) & 0x0f)));
            ascii_bytes[index + 1] = Byte2Hex(Convert.ToByte(((bin >> 8) & 0x0f)));
            ascii_bytes[index + 2] = Byte2Hex(Convert.ToByte(((bin >> 4) & 0x0f)));
            ascii_bytes[index + 3] = Byte2Hex(Convert.ToByte(((bin >> 0) & 0x0f)));
        }

        public static int Ascii2Bin8Bit(byte ascii_hsb, byte ascii_lsb)
        {
            int bin = 0;

            int tempAscii = Convert.ToInt32(ascii_hsb);

            for (int i = 0; i < 2; i++)
            {
                bin = bin * 16;
                // Bytes above '9' (57) are read as uppercase A..F. The first pass takes ascii_hsb
                // and the second ascii_lsb, e.g. '3','F' gives 3*16+15 = 63.
                if (tempAscii > 57)
                {
                    bin += tempAscii - 65 + 10;
                }
                else
                {
                    bin += tempAscii - 48;
                }
                tempAscii = Convert.ToInt32(ascii_lsb);
            }

            return bin;
        }

        public static int Ascii2Bin16Bit(byte ascii1_hsb, byte ascii2, byte ascii3, byte ascii4_lsb)
        {
            int bin;

            // The first digit pair forms the high byte, so "12AF" gives 0x12*256 + 0xAF = 4783.
            bin = Ascii2Bin8Bit(ascii1_hsb, ascii2) * 256;
            bin += Ascii2Bin8Bit(ascii3, ascii4_lsb);

            return bin;
        }

        public static double Nachkomma2Teiler(int nachkomma)
        {
            double teiler = 1;

            // Same scale as RoundDouble: 0..3 give 1, 10, 100, 1000, while 4 and up give
            // fractions, e.g. 5 gives 0.01. Negative input gives 1.
            if (nachkomma < 4)
            {
                for (int i = 0; i < nachkomma; i++)
                {
                    teiler *= 10;
                }
            }
            else
            {
                for (int i = 3; i < nachkomma; i++)
                {
                    teiler /= 10;
                }
            }

            return teiler;
        }

        public static void String2Double(string str, ref double dret)
        {
            try
            {
                dret = Convert.ToDouble(str);
            }
            catch
            {
            }
        }

        public static bool IsCharacter(char c)
        {
            // Accepts codes 32..127 inclusive.
            if (c < (char)32 || c > (char)127)
                return false;
            return true;
        }

        public static int GetNachkommastellen(int dp)
        {
            // Values above 3 give 0 places; 0..3 and negative values pass through unchanged.
            if (dp > 3)
                return 0;
            return dp;
        }
    }
}
