/*
 * Unit tests for firmware-version parsing and feature flags, hex and ASCII number conversion,
 * pressure unit conversion, and rounding helpers. Each test builds values straight from literals
 * and shares no state with the others.
 */
using Pelnenix.TransPara.Sio;
using Pelnenix.TransPara.TransParaDoc;
using Xunit;

namespace Pelnenix.TransPara.Tests
{
    public class UtilsTests
    {
        [Fact]
        public void FirmwareVersionEnablesFeatures()
        {
            // The "FW" prefix and trailing space are stripped, so Version reads "2.18".
            VersionskontrolleFirmware fw = new VersionskontrolleFirmware("FW2.18 ");
            Assert.Equal("2.18", fw.Version);
            Assert.True(fw.ValidData);
            Assert.True(fw.IsEnableDeviceInfoWithInputTyp());
            Assert.True(fw.IsEnableDichtekorrektur());
            // Version 2.18 turns some features on and others off, so this one version covers both
            // outcomes.
            Assert.False(fw.IsOC216Bit());
            Assert.False(fw.IsEnableMenuLanguage());
            Assert.Equal(-9999, fw.GetFreierMessbereichMin());

            // Versions below 2.x and beyond LastFWVersion are expected to be invalid.
            Assert.False(new VersionskontrolleFirmware("FW1.99").ValidData);
            Assert.False(new VersionskontrolleFirmware(VersionskontrolleFirmware.LastFWVersion + 1).ValidData);
            // A bare "FW" with no number gives 0 instead of the -9999 minimum seen for 2.18.
            Assert.Equal(0, new VersionskontrolleFirmware("FW").GetFreierMessbereichMin());
            Assert.True(new VersionskontrolleFirmware(VersionskontrolleFirmware.LastFWVersion).CheckValidVersion(200));
        }

        [Fact]
        public void HexAndAsciiConversions()
        {
            // Hex digit parsing accepts both upper and lower case.
            Assert.Equal(11, Utils.Hex2Byte((byte)'B'));
            Assert.Equal(11, Utils.Hex2Byte((byte)'b'));
            Assert.Equal((byte)'F', Utils.Byte2Hex(15));
            byte[] ascii = new byte[4];
            Utils.Bin2Ascii16Bit(0x1A2F, ref ascii, 0);
            Assert.Equal("1A2F", System.Text.Encoding.ASCII.GetString(ascii));
            Assert.Equal(0x1A2F, Utils.Ascii2Bin16Bit(ascii[0], ascii[1], ascii[2], ascii[3]));
            Assert.Equal(0x1A2F, Utils.HexAscii2Short(ascii));
            // Writes at offset 2, so it overwrites the last two characters of "1A2F".
            Utils.Bin2Ascii8Bit(0xC3, ref ascii, 2);
            Assert.Equal(0xC3, Utils.Ascii2Bin8Bit(ascii[2], ascii[3]));
            Assert.Equal(new byte[] { (byte)'0', (byte)'0', (byte)'F', (byte)'F' }, Utils.UnsignedBin2Hex((ushort)255));
            Assert.Equal(12345, Utils.Ascii2Short(System.Text.Encoding.ASCII.GetBytes("+12345")));
            // The second argument is the number of decimal places as an ASCII digit, so "-12345"
            // with '2' gives -123.45.
            Assert.Equal(-123.45, Utils.Ascii2Double(System.Text.Encoding.ASCII.GetBytes("-12345"), (byte)'2'));
            Assert.True(Utils.IsCharacter('a'));
            Assert.False(Utils.IsCharacter('\0'));
        }

        [Fact]
        public void UnitsAndRounding()
        {
            // 1 mbar is 100 Pa, so 2.5 mbar gives 250 Pa.
            Assert.Equal(250.0, Utils.EinheitConvert(Utils.EinheitenList.mbar, Utils.EinheitenList.pa, 2.5), 6);
            Assert.Equal(1.5, Utils.ToBar((int)Utils.EinheitenList.kpa, 150), 6);
            Assert.Equal(1500.0, Utils.FromBar((int)Utils.EinheitenList.mbar, 1.5), 6);
            Assert.Equal(100.0, Utils.CalcTemp(0.020), 6);

            Assert.Equal(2.5, Utils.RoundDouble(2.45, 1));
            // Halves round away from zero, not to even.
            Assert.Equal(-3.0, Utils.RoundDouble(-2.5, 0));
            // For 12345 the second argument does not act as a decimal-place count, since the
            // result is 12350.
            Assert.Equal(12350.0, Utils.RoundDouble(12345.0, 4));
            Assert.Equal(100.0, Utils.Nachkomma2Teiler(2));
            Assert.Equal(0.1, Utils.Nachkomma2Teiler(4));
            Assert.Equal(0, Utils.GetNachkommastellen(5));

            double value = 7;
            // Unparsable text leaves the ref value unchanged.
            Utils.String2Double("abc", ref value);
            Assert.Equal(7, value);
            Utils.String2Double("8", ref value);
            Assert.Equal(8, value);
        }
    }
}
