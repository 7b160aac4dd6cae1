using System;

namespace Pelnenix.TransPara.TransParaDoc
{
    public class VersionskontrolleFirmware
    {
        private int LocalVersionInt = 0;
        /// <summary>
        /// Static and writable, so a change affects every instance. Versions above it fail
        /// ValidData and CheckValidVersion.
        /// </summary>
        public static int LastFWVersion = 224;     // Die letzte bekannte Firmware Version.

        public VersionskontrolleFirmware()
        {
            VersionInt = 0;
        }

        public VersionskontrolleFirmware(int index)
        {
            VersionInt = index;
        }

        public VersionskontrolleFirmware(string deviceInfo)
        {
            string temp = "";
            try
            {
                // Characters 2, 4 and 5 of deviceInfo form a three-digit number, e.g. '2', '0',
                // '9' give 209. A string that is too short, null or not numeric falls into the
                // catch and leaves 0, which ValidData rejects.
                temp += deviceInfo[2];
                temp += deviceInfo[4];
                temp += deviceInfo[5];
                VersionInt = Convert.ToInt32(temp);
            }
            catch
            {
                VersionInt = 0;
            }
        }

        /// <summary>
        /// Überprüft die aktuelle Firmware Version ob sie auf den TP1500 passt.
        /// </summary>
        public bool ValidData
        {
            get
            {
                if (VersionInt < 200) return false;     // TP1500 benötigt mindestens die Version 2.0 der Firmware.
                if (VersionInt > LastFWVersion) return false;  // Version ist höher als "bekannt": es können neue Befehle hinzugekommen sein,
                // und ein Überschreiben des alten Programms führt dann zu falschen bzw. fehlenden Funktionen in TransParaComm.
                return true;
            }
        }

        /// <summary>
        /// Speichern Version
        /// </summary>
        private int VersionInt
        {
            get { return LocalVersionInt; }
            set { LocalVersionInt = value; }
        }

        public string Version
        {
            get
            {
                // Only the hundreds digit becomes the major part, e.g. 209 gives "2.09" and 224
                // gives "2.24".
                return (VersionInt / 100 % 10) + "." + (VersionInt % 100).ToString("00");
            }
        }

        /// <summary>
        /// Applies the same bounds as ValidData to the given number, independent of this instance's
        /// version.
        /// </summary>
        public bool CheckValidVersion(int version)
        {
            if (version < 200) return false;          // TP1500 benötigt mindestens die Version 2.0 der Firmware.
            if (version > LastFWVersion) return false;         // bei neue FW Versionen evtl. abändert.
            return true;
        }

        /// <summary>
        /// Von der Firmware V2.09 wird der Offset der Kennlinie unterstützt.
        /// </summary>
        public int GetFreierMessbereichMin()
        {
            // Unlike the other feature checks, this one also requires ValidData, so an unknown
            // newer version gets 0 here.
            if (ValidData && VersionInt >= 209) return -9999;        // beliebiger negativer Wert
            else return 0;
        }

        /// <summary>
        /// Von der Firmware V2.12 wird die Dichtekorrektur unterstützt. 
        /// </summary>
        /// <returns></returns>
        public bool IsEnableDichtekorrektur()
        {
            // The feature checks test only the lower bound, so a version above LastFWVersion still
            // enables every feature.
            return VersionInt >= 212;
        }

        /// <summary>
        /// Von der Firmware V2.12 wird die Zuordnung des Grenzwertes bzw Analogausgen auf den 2. Sensor unterstützt.
        /// </summary>
        public bool IsEnableZuordnungAusgang2()
        {
            return VersionInt >= 212;
        }

        /// <summary>
        /// Von der Firmware V2.14 wird die 6-stellige Anzeige unterstützt.
        /// </summary>
        public bool IsEnable6stelligeAnzeige()
        {
            return VersionInt >= 214;
        }

        /// <summary>
        /// Von der Firmware ab V2.15 werden die maximalen Schaltpunkte auf -1800 bis 1800 angehoben.
        /// </summary>
        public bool IsEnableFarbwechselExtendedRange()
        {
            return VersionInt >= 215;
        }

        /// <summary>
        /// Von der Firmware V2.11 wird die Alternate Anzeige unterstützt.
        /// </summary>
        public bool IsEnableAlternateDisplay()
        {
            return VersionInt >= 211;
        }

        /// <summary>
        /// Von der Firmware V2.16 wird das Schaltverzögerungszeitbereich wird von 900s auf 1800s erweitert.
        /// </summary>
        public bool IsEnable1800sSwitchingDelay()
        {
            return VersionInt >= 216;
        }

        /// <summary>
        /// Von der Firmware V2.18 werden ADC Abgleichsschritte angesteuert
        /// </summary>
        public bool IsEnableADCAbgleich()
        {
            return VersionInt >= 218;
        }

        /// <summary>
        /// Von der Firmware V2.18 ist die Anzeige der InputTyp in DeviceInfo aktiv.
        /// </summary>
        public bool IsEnableDeviceInfoWithInputTyp()
        {
            return VersionInt >= 218;
        }

        /// <summary>
        /// Von der Firmware V2.20 ist Inputtype 7 (216 Bit) aktiv.
        /// </summary>
        public bool IsOC216Bit()
        {
            return VersionInt >= 220;
        }

        /// <summary>
        /// Von der Firmware V2.22 ist Inputtype 8 (M90T266) aktiv.
        /// </summary>
        public bool IsFT61SensirionEnable()
        {
            return VersionInt >= 222;
        }

        /// <summary>
        /// Von der Firmware V2.24 ist Multi-Language fähig.
        /// </summary>
        /// <returns></returns>
        public bool IsEnableMenuLanguage()
        {
            // LastFWVersion must stay at least 224, otherwise a version that enables this feature
            // fails ValidData.
            return VersionInt >= 224;
        }
    }
}
