/*
 * Tests FarbwechselDoc without a device. It covers which parts each Standardparameter option
 * resets, defaults that depend on the firmware, saving and loading across file versions,
 * conversion of normalised values to display text and units, input limits, relay assignment and
 * linearisation tables. Each test starts from a document with every parameter at its standard
 * value, and the constructor fixes the invariant culture so formatted numbers use a dot.
 */
using System.Globalization;
using System.IO;
using System.Threading;
using Pelnenix.TransPara.TransParaDoc;
using Xunit;
using Doc = Pelnenix.TransPara.TransParaDoc.FarbwechselDoc;

namespace Pelnenix.TransPara.Tests
{
    public class FarbwechselDocTests
    {
        public FarbwechselDocTests()
        {
            // xUnit builds a new instance for each test, so every test runs with this culture.
            // Expected strings such as "50.0" depend on it.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        }

        private static Doc NewDoc()
        {
            Doc doc = new Doc();
            doc.Standardparameter(TransParaDocBasis.STANDARDPARAMETER_LIST.AlleParameter);
            return doc;
        }

        [Fact]
        public void StandardparameterResetsWhatTheOptionNames()
        {
            // Standard values: input type DE46, ADC point 3 at 3000, DAC current 155, switch-on
            // point 3000 and DAC upper limit 210, all on channel 0.
            Doc doc = NewDoc();
            Assert.Equal((int)Doc.GERÄTE_TYP_LIST.DE46, doc.InputTyp);
            Assert.Equal(3000, doc.GetADC(0, 3));
            Assert.Equal(155, doc.GetDAC_I(0));
            Assert.Equal(3000, doc.GetSchaltpunktEin(0));
            Assert.Equal(210, doc.GetDAC_GrenzMax(0));
            Assert.True(doc.Valid);

            doc.SetADC(0, 3, 1234);
            doc.SetDAC_I(0, 99);
            doc.InputTyp = (int)Doc.GERÄTE_TYP_LIST.DE39;
            doc.SetSchaltpunktEin(0, 42);
            // UserParameter resets only the user values: the switch point goes back to 3000, while
            // input type and ADC calibration keep their changed values.
            doc.Standardparameter(TransParaDocBasis.STANDARDPARAMETER_LIST.UserParameter);
            Assert.Equal((int)Doc.GERÄTE_TYP_LIST.DE39, doc.InputTyp);
            Assert.Equal(1234, doc.GetADC(0, 3));
            Assert.Equal(3000, doc.GetSchaltpunktEin(0));

            // AlleParameterOhneAbgleich resets the input type to DE46 but keeps the ADC and DAC
            // calibration values, 1234 and 99.
            doc.Standardparameter(TransParaDocBasis.STANDARDPARAMETER_LIST.AlleParameterOhneAbgleich);
            Assert.Equal((int)Doc.GERÄTE_TYP_LIST.DE46, doc.InputTyp);
            Assert.Equal(1234, doc.GetADC(0, 3));
            Assert.Equal(99, doc.GetDAC_I(0));
        }

        [Fact]
        public void StandardDeviceParameterFT61DependsOnTheFirmware()
        {
            Doc doc = NewDoc();
            // With the firmware a new document has, FT61 gets an SHT7x humidity sensor and a
            // channel 1 range ending at 1000 in °C.
            doc.StandardDeviceParameter(Doc.GERÄTE_TYP_LIST.FT61);
            Assert.Equal(Doc.FEUCHTE_SENSOR_LIST.Sensirion_SHT7x, doc.FeuchteSensor);
            Assert.Equal(1000, doc.GetMbEnde(1));
            Assert.Equal(Doc.EINHEITEN_LIST.GRAD_C, doc.GetUserEinheit(1));

            // Setting firmware 218 changes nothing until StandardDeviceParameter runs again; it
            // then picks an EE07 sensor and a range end of 800.
            doc.FwVersion = new VersionskontrolleFirmware(218);
            doc.StandardDeviceParameter(Doc.GERÄTE_TYP_LIST.FT61);
            Assert.Equal(Doc.FEUCHTE_SENSOR_LIST.E_E_EE07, doc.FeuchteSensor);
            Assert.Equal(800, doc.GetMbEnde(1));
        }

        [Fact]
        public void SaveAndLoadGiveTheSameParameters()
        {
            string file = Path.GetTempFileName();
            try
            {
                Doc doc = NewDoc();
                doc.SetMbEnde(1, 2500);
                doc.SetRelaisCounter(1, 77);
                doc.Beschreibung = "Kessel 3";
                doc.MenuLanguage = 2;
                doc.FeuchteSensor = Doc.FEUCHTE_SENSOR_LIST.E_E_EE07;
                doc.Seriennummer = "1234567890123456";     // longer than its 13 chars
                // 1004 is the file version written here and also the highest version this Load
                // accepts, as the refused 1003 load below shows.
                Assert.True(doc.Save(file, 1004));

                Doc loaded = new Doc();
                Assert.True(loaded.Load(file, 1004));
                Assert.Equal(2500, loaded.GetMbEnde(1));
                Assert.Equal(77ul, loaded.GetRelaisCounter(1));
                Assert.Equal(doc.Beschreibung, loaded.Beschreibung);
                Assert.Equal(doc.DeviceInfo, loaded.DeviceInfo);
                Assert.Equal(2, loaded.MenuLanguage);
                Assert.Equal(Doc.FEUCHTE_SENSOR_LIST.E_E_EE07, loaded.FeuchteSensor);
                // Only the first 13 of the 16 chars come back.
                Assert.Equal("1234567890123", loaded.Seriennummer);

                // a file newer than the program knows is refused
                Assert.False(new Doc().Load(file, 1003));

                // an older file version leaves out what came later
                doc.Save(file, 1002);
                loaded = new Doc();
                Assert.True(loaded.Load(file, 1004));
                // Sensor and menu language are not in a 1002 file, so the new document keeps its
                // own values for them, Pelnenix_IST and 0.
                Assert.Equal(Doc.FEUCHTE_SENSOR_LIST.Pelnenix_IST, loaded.FeuchteSensor);
                Assert.Equal(0, loaded.MenuLanguage);

                // version 1000 has no device info, so its data is not valid
                doc.Save(file, 1000);
                Assert.False(new Doc().Load(file, 1004));

                // 0x03E7 read little-endian is 999, one below the lowest version saved here. Two
                // bytes are too few to hold a version at all.
                File.WriteAllBytes(file, new byte[] { 0xE7, 0x03, 0, 0 });   // 999
                Assert.False(new Doc().Load(file, 1004));
                File.WriteAllBytes(file, new byte[] { 1, 2 });
                Assert.False(new Doc().Load(file, 1004));
            }
            finally
            {
                File.Delete(file);
            }
            // Once the file is gone, Load returns false instead of throwing.
            Assert.False(new Doc().Load(file, 1004));
        }

        [Fact]
        public void DisplayValuesFollowTheDisplayMode()
        {
            Doc doc = NewDoc();     // 0.0 ... 100.0 Pa
            // With the range 0.0 … 100.0, normalised 10000 is the range end, so 5000 shows as
            // 50.0, and Anzeige2Norm maps 50.0 back to 5000.
            Assert.Equal("50.0", doc.Norm2Anzeige(0, 5000));
            Assert.Equal(5000, (int)doc.Anzeige2Norm(0, 50.0));
            Assert.Equal("50.0", doc.Norm2Messwert(0, 5000));
            Assert.Equal(Doc.EINHEITEN_TAB[(int)Doc.EINHEITEN_LIST.Pa].text, doc.GetEinheitString(0));

            doc.SetUserEinheit(0, Doc.EINHEITEN_LIST.PROZENT);
            // In percent the display shows the share of the range: 2500 of 10000 is 25.0 %.
            Assert.Equal("25.0", doc.Norm2Anzeige(0, 2500));
            Assert.Equal("%", doc.GetEinheitString(0));

            doc.SetUserEinheit(0, Doc.EINHEITEN_LIST.Pa);
            // Function 1 makes channel 0 show the free range and its own unit instead of Pa, so
            // the same 5000 reads 10.0 in m3 here.
            doc.SetFunktion(0, 1);
            doc.FreierMessbereichAnfang = -100;
            doc.FreierMessbereichEnde = 300;
            doc.FreierMessbereichEinheit = "m3";
            Assert.Equal("10.0", doc.Norm2Anzeige(0, 5000));
            Assert.Equal("m3", doc.GetEinheitString(0).TrimEnd('\0'));
            Assert.Equal("-2.0", doc.GetFarbumschaltung(Doc.FARB_UMSCHALTUNG.GELB_GRUEN, 0));
        }

        [Fact]
        public void UnitsConvertBetweenDeviceAndUserUnit()
        {
            Doc doc = NewDoc();     // device unit Pa, 0.0 ... 100.0
            doc.SetUserEinheit(0, Doc.EINHEITEN_LIST.mbar);
            // Norm2Anzeige converts from the device unit to the user unit: 10000 is 100.0 Pa, and
            // since 100 Pa = 1 mbar it shows as 1.000 mbar.
            Assert.Equal("1.000", doc.Norm2Anzeige(0, 10000));
            // The unit can also be set by its four-char text padded with spaces, which selects the
            // matching list entry.
            doc.SetUserEinheit(0, "kPa ");
            Assert.Equal(Doc.EINHEITEN_LIST.kPa, doc.GetUserEinheit(0));
            doc.SetUserEinheit(0, Doc.EINHEITEN_LIST.l);
            Assert.Equal("l", doc.GetEinheitString(0).Trim());
            doc.SetUserEinheit(0, "V   ");
            Assert.Equal(Doc.EINHEITEN_LIST.V, doc.GetUserEinheit(0));

            doc.SetGrundEinheit(1, Doc.EINHEITEN_LIST.GRAD_C);
            doc.SetUserEinheit(1, Doc.EINHEITEN_LIST.GRAD_F);
            // Conversion with offset and factor: 0 is 0.0 °C, or 32.0 °F, and 10000 is 100.0 °C,
            // or 212.0 °F.
            Assert.Equal("32.0", doc.Norm2Anzeige(1, 0));
            Assert.Equal("212.0", doc.Norm2Anzeige(1, 10000));

            // different kinds of unit are not converted
            doc.SetUserEinheit(1, Doc.EINHEITEN_LIST.bar);
            Assert.Equal("100.0", doc.Norm2Anzeige(1, 10000));

            // a range far past 16 bits in the user unit: 0.0 ... 100.0 bar in Pa
            doc.SetGrundEinheit(1, Doc.EINHEITEN_LIST.bar);
            doc.SetUserEinheit(1, Doc.EINHEITEN_LIST.Pa);
            // 100 bar × 100 000 Pa/bar = 10 000 000 Pa, shown with no decimals.
            Assert.Equal("10000000", doc.Norm2Anzeige(1, 10000));

            // the end marker is no unit: it is taken as the last one
            doc.SetGrundEinheit(1, Doc.EINHEITEN_LIST.LAST_ENTRY);
            doc.SetUserEinheit(1, Doc.EINHEITEN_LIST.LAST_ENTRY);
            Assert.Equal(Doc.EINHEITEN_LIST.T_M3, doc.GetGrundEinheit(1));
            Assert.Equal("t/m3", doc.GetEinheitString(1));
        }

        [Fact]
        public void InputLimitsAndValuesFromText()
        {
            Doc doc = NewDoc();
            // For the 0 … 100 range, switch points may be entered half a range past each end, from
            // −50.0 to 150.0. Offset and zero corrections go up to 33.3, a third of the range, and
            // the analog output up to 21.
            Assert.Equal(-50.0, doc.GetSchaltpunktEingabeMin(0));
            Assert.Equal(150.0, doc.GetSchaltpunktEingabeMax(0));
            Assert.Equal(33.3, doc.GetOffsetkorrekturEingabe(0));
            Assert.Equal(33.3, doc.GetNullpunktEingabe(0));
            Assert.Equal(21, doc.GetAnalogausgangEingabeMax(0));

            // Text is parsed in display units and stored normalised, so "25.0" becomes 2500 and
            // "-10.0" becomes −1000. The _String getters give the same text back.
            doc.SetSchaltpunktEin(0, 0, "25.0");
            Assert.Equal(2500, doc.GetSchaltpunktEin(0));
            Assert.Equal("25.0", doc.GetSchaltpunktEin_String(0, 0));
            doc.SetOffsetkorrektur(0, "-10.0");
            Assert.Equal(-1000, doc.GetOffsetkorrektur(0));
            Assert.Equal("-10.0", doc.GetOffsetkorrektur_String(0));
            doc.SetSchaltpunktDelay(0, "1.5");
            Assert.Equal("1.5", doc.GetSchaltpunktDelay_String(0));
        }

        [Fact]
        public void RelaysFollowTheContactAssignment()
        {
            Doc doc = NewDoc();
            doc.SetUserEinheit(1, Doc.EINHEITEN_LIST.PROZENT);
            // KontaktZuordnung decides which channel drives each relay's switch point. With P1→R1
            // and P2→R2, relay 1 follows channel 1 and takes its % unit.
            doc.KontaktZuordnung = Doc.KONTAKT_ZUORDNUNG_LIST.P1_steuert_R1__P2_steuert_R2;
            Assert.Equal(0, doc.GetSchaltpunktZuordnung(0));
            Assert.Equal(1, doc.GetSchaltpunktZuordnung(1));
            Assert.Equal("%", doc.GetSchaltpunktEinheitString(1));
            Assert.Equal(1, doc.GetSchaltpunktKanal(1));

            // With P2 driving both relays, relay 0 also follows channel 1 and uses its unit.
            doc.KontaktZuordnung = Doc.KONTAKT_ZUORDNUNG_LIST.P2_steuert_R1_und_R2;
            Assert.Equal(1, doc.GetSchaltpunktZuordnung(0));
            Assert.Equal("%", doc.GetSchaltpunktEinheitString(0));
            Assert.Equal(1, doc.GetSchaltpunktKanal(0));

            // With P1 driving both relays, relay 1 follows channel 0.
            doc.KontaktZuordnung = Doc.KONTAKT_ZUORDNUNG_LIST.P1_steuert_R1_und_R2;
            Assert.Equal(0, doc.GetSchaltpunktZuordnung(1));
            Assert.Equal(0, doc.GetSchaltpunktKanal(1));
        }

        [Fact]
        public void FunktionSetsTheLinearisationTable()
        {
            Doc doc = NewDoc();
            int ist, soll;
            // Function 1 fills a full table of MAX_TAB_COUNT points; entry 4 maps 172 to 1311.
            doc.SetFunktion(0, 1);
            Assert.Equal(Doc.MAX_TAB_COUNT, doc.TabCount);
            doc.GetTabEntry(4, out ist, out soll);
            Assert.Equal(172, ist);
            Assert.Equal(1311, soll);

            doc.TabCount = 5;
            // Function 7 reads back as 2 and keeps the count of 5. Entry 3 is 7500 → 7500, which
            // fits evenly spaced points 3 × 10000 / 4 apart on a straight line.
            doc.SetFunktion(0, 7);
            Assert.Equal(2, doc.GetFunktion(0));
            Assert.Equal(5, doc.TabCount);
            doc.GetTabEntry(3, out ist, out soll);
            Assert.Equal(7500, ist);
            Assert.Equal(7500, soll);

            doc.TabCount = 1;
            doc.SetFunktion(0, 2);
            doc.GetTabEntry(0, out ist, out soll);
            Assert.Equal(0, soll);

            // Function 0 clears the table to a count of 0, and a read past it gives soll 0.
            doc.SetFunktion(0, 0);
            Assert.Equal(0, doc.TabCount);
            doc.GetTabEntry(3, out ist, out soll);
            Assert.Equal(0, soll);
        }
    }
}
