using System;
using System.IO;
using Pelnenix.TransPara.Sio;
using static Pelnenix.TransPara.Sio.SioFarbwechsel;

namespace Pelnenix.TransPara.TransParaDoc {
	/// <summary>
	/// Fills DeviceInfo, ValidDeviceData and Valid while parsing frames and loading files; the
	/// per-channel arrays below are indexed by kanal 0 or 1, and most accessors ignore kanal 2 or
	/// more.
	/// </summary>
	public class FarbwechselDoc : TransParaDocBasis {
		/// <summary>
		/// Device input types numbered from 100, with LAST_ENTRY as the exclusive bound that
		/// InputTyp and CheckInputTyp test. Member names matter at run time: SetupDeviceKennung
		/// builds the identifier from ToString of the value, so renaming a member changes the text
		/// written to the device.
		/// </summary>
		public enum GERÄTE_TYP_LIST {
			DE44			= 100,
			DE45			= 101,
			DE46			= 102,
			DE38			= 103,
			DE39			= 104,
			EA14D_0_20MA	= 105,
			EA14D_4_20MA	= 106,
			EA14D_0_10V		= 107,
			EA14M_0_20MA	= 108,
			EA14M_4_20MA	= 109,
			EA14M_0_10V		= 110,
			EA14F_0_20MA	= 111,
			EA14F_4_20MA	= 112,
			EA14F_0_10V		= 113,
			FT61			= 114,
			DE24			= 115,
			EA14Z_0_20MA	= 116,
			EA14Z_4_20MA	= 117,
			EA14Z_0_10V		= 118,
			LAST_ENTRY		= 119,
		}

		/// <summary>
		/// One row of EINHEITEN_TAB: a four-character display text, a factor relative to the
		/// factor-1 units, and a category. EinheitenUmrechnung only converts between rows of the
		/// same category and scales non-temperature values by the ratio of the two factors.
		/// </summary>
		public class EinheitenDefinition {
			public string text;
			public double Faktor;
			public EINHEITEN_TYP typ;

			public enum EINHEITEN_TYP {
				EINHEIT_TYP_DRUCK		= 0,
				EINHEIT_TYP_TEMPERATUR	= 1,
				EINHEIT_TYP_DURCHFLUSS	= 2,
				EINHEIT_TYP_PROZENT		= 3,
				EINHEIT_TYP_SONDER		= 4
			}

			public EinheitenDefinition( string mytext, double myfaktor, EINHEITEN_TYP mytyp ) {
				text = mytext;
				Faktor = myfaktor;
				typ = mytyp;
			}
		}

		public enum GRUNDTYPEN_LIST {
			Differenzdrucktransmitter				= 0,
			Differenzdruck_Auswerteerinheit			= 1,
			Druckauswerteeinheit					= 2,
			Füllstandauswerteeinheit				= 3,
			Digitales_Anzeigegerät					= 4,
			Feuchte_Temperatur_Messgerät			= 5 };
	
		/// <summary>
		/// Unit codes, stored as integers in the raw buffers and the file. Each value is also the
		/// row index into EINHEITEN_TAB, so both must stay in the same order (17 rows for codes 0
		/// to 16); LAST_ENTRY is the exclusive bound the unit setters clamp against.
		/// </summary>
		public enum EINHEITEN_LIST {
			OhneEinheit = 0,
			bar			= 1,
			mbar		= 2,
			Pa			= 3,
			kPa			= 4,
			MPa			= 5,
			psi			= 6,
			InWc		= 7,
			mmWs		= 8,
			mmHg		= 9,
			l			= 10,
			V			= 11,
			A			= 12,
			PROZENT		= 13,
			GRAD_C		= 14,
			GRAD_F		= 15,
			T_M3		= 16,
			LAST_ENTRY	= 17
		};

		/// <summary>
		/// Analog output modes per channel; SetOutput clamps into this range, IsOutputSpannung
		/// treats the three U_ members as voltage outputs, and SetDefaultDAGrenzen picks limits by
		/// mode.
		/// </summary>
		public enum OUTPUT_TYP_LIST {
			DEAKTIV			= 0,
			I_0_20MA		= 1,
			I_4_20MA		= 2,
			U_0_10V			= 3,
			U_1_5V			= 4,
			U_05_45V		= 5,
			LAST_ENTRY		= 6
		};

		/// <summary>
		/// Selects the threshold that SetFarbumschaltung and GetFarbumschaltung address. The four
		/// single transitions map onto two two-element arrays, while ROT_GRUEN and GRUEN_ROT write
		/// the same index in both arrays at once.
		/// </summary>
		public enum FARB_UMSCHALTUNG {
			ROT_GELB		= 0,
			GELB_GRUEN		= 1,
			GRUEN_GELB		= 2,
			GELB_ROT		= 3,
			ROT_GRUEN		= 4,
			GRUEN_ROT		= 5
		}

		public enum SCHALTPUNKT_LIST {
			Schaltpunkt1Ein		= 0,
			Schaltpunkt1Aus		= 1,
			Schaltpunkt2Ein		= 2,
			Schaltpunkt2Aus		= 3
		};

		/// <summary>
		/// Contact behaviour per channel; SetSchaltfunktion clamps any other integer into 0..1.
		/// </summary>
		public enum SCHALTFUNKTION_LIST {
			Öffner			= 0,
			Schliesser		= 1
		};

		/// <summary>
		/// Backlight setting, stored and transmitted as its integer value with no range check.
		/// </summary>
		public enum HINTERGRUNDFARBE_LIST {
			Off				= 0,
			Red				= 1,
			Green			= 2,
			Yellow			= 3,
			Blue			= 4,
			Pink			= 5,
			Turquoise		= 6,
			White			= 7,
			Auto1			= 8,
			Auto2			= 9
		};

		/// <summary>
		/// MAX_TAB_COUNT is the fixed number of table pairs held, transmitted and saved, whatever
		/// TabCount says; it also equals the length of SqrtTab.
		/// </summary>
		public const int MAX_TAB_COUNT = 30;
		public const int MAX_LCD_VALUE = 9999;
		public const int MIN_LCD_VALUE = -9999;
		/// <summary>
		/// GetMessbereich removes decimals while the larger range end is above MAX_LCD_MESSWERT.
		/// </summary>
		public const int MAX_LCD_MESSWERT = 4000;

		/// <summary>
		/// One point of the characteristic table as a pair of normalized values; SetTabEntry clamps
		/// both into NORM_MIN..NORM_MAX.
		/// </summary>
		public struct TabEntryTyp {
			public int norm_ist;	
			public int norm_soll;			
		}

		/// <summary>
		/// Which measuring channel drives the two relay contacts; GetSchaltpunktZuordnung,
		/// GetSchaltpunktKanal and GetSchaltpunktEinheitString turn it into a channel index.
		/// </summary>
		public enum KONTAKT_ZUORDNUNG_LIST {
			DEAKTIV						= 0,
			P1_steuert_R1_und_R2		= 1,
			P1_steuert_R1__P2_steuert_R2= 2,
			P2_steuert_R1_und_R2		= 3
		};

		/// <summary>
		/// Entry indices in the counter buffer. Each counter spans two entries with the high word
		/// first (see SioBytes2ULong): the operating hours use entries 0 and 1, and the relay
		/// counters start at 2 and 4. Six entries times four bytes give the 24 bytes sent by
		/// RohdatenBetriebszaehler2SioString.
		/// </summary>
		public enum BETRIEBSZAEHLER_LIST {
			BetriebsStunden				= 0,
			RelaisCounter				= 2,	// 2 Eintr{ge
			LastEntry					= 6	// = 4 + 2 Eintr{ge, 4 ist Anzahl der Eintr{ge im Zug:
		}									// ein 64 Bit double

		/// <summary>
		/// Entry indices in the factory buffer, where entry n starts at byte 4n. Multi-entry fields
		/// follow from the gaps: G_Kennung spans entries 0 to 4 (ten characters) and Seriennummer 5
		/// to 11 (fourteen characters). LastAbgleichEntry 64 gives the 256 bytes copied by
		/// RohdatenWerksabgleich2SioString.
		/// </summary>
		public enum WERKS_PARAMETER_LIST {
			G_Kennung					= 0,
			Seriennummer				= 5,
			InputTyp					= 12,
			ADC_ABGL_P1					= 13,	// 5 Eintr{ge
			ADC_ABGL_P2					= 18,	// 5 Eintr{ge
			DAC_I_ABGL					= 23,	// 2 Eintr{ge
			DAC_U_ABGL					= 25,	// 2 Eintr{ge
			DAC_2_ABGL					= 27,	// 2 Eintr{ge
			Nachkomma					= 29,	// 2 Eintr{ge
			MB_ANF						= 31,	// 2 Eintr{ge
			MB_END						= 33,	// 2 Eintr{ge
			GrundEinheit				= 35,	// 2 Eintr{ge
			TK_Offset					= 37,
			TK_Spanne					= 38,
			TK_OC2						= 39,
			OC2							= 40,
			Output						= 41,	// 2 Eintr{ge
			KontakteEnable				= 43,
			FeuchteTransmitterTyp		= 44,
			LastAbgleichEntry			= 64
			// vorherige Zeilen mit Anzahl der Eintr{ge in einem Zug: 
			// Eintr{ge bauen sich aus zwei Bytes auf
		}

		/// <summary>
		/// OFFSET makes the norm conversions skip adding or subtracting the range start, so a value
		/// is handled as an amount within the span rather than a position in the range; offset and
		/// zero-point corrections use it.
		/// </summary>
		public enum NORM2ANZ_OPTION_LIST {
			NO_OPTION			= 0,
			OFFSET				= 1
		};


		/// <summary>
		/// Entry indices in the user buffer, with the same four-bytes-per-entry layout. The
		/// characteristic table starts at TabEntry with ist and soll alternating, and its 30 pairs
		/// fill entries 81 to 140. LastEntry 141 gives the 564 bytes copied by
		/// RohdatenAnwenderparameter2SioString.
		/// </summary>
		public enum ANWENDER_PARAMETER_LIST {
			SchaltpunktEin				= 0,	// 2 Eintr{ge
			SchaltpunktAus				= 2,	// 2 Eintr{ge
			Schaltpunkt_Delay			= 4,	// 2 Eintr{ge
			Schaltfunktion				= 6,	// 2 Eintr{ge
			Gruen_Gelb_Umschaltung		= 8,	// 2 Eintr{ge
			Gelb_Rot_Umschaltung		= 10,	// 2 Eintr{ge
			Hintergrundfarbe			= 12,	// 1
			UserMessbereichAnfang		= 13,	// 2 Eintr{ge
			UserMessbereichEnde			= 15,	// 2 Eintr{ge
			UserEinheit					= 17,	// 2 Eintr{ge
			OffsetKorerektur			= 19,	// 2 Eintr{ge
			SpanneKorrektur				= 21,	// 2 Eintr{ge
			Damping						= 23,	// 2 Eintr{ge
			Password					= 25,	// 1
			DisplayTime					= 26,	// 1
			DAC_GrenzMin				= 27,	// 2 Eintr{ge
			DAC_GrenzMax				= 29,	// 2 Eintr{ge
			DAC_Error					= 31,	// 2 Eintr{ge
			Nullpunkt					= 33,	// 2 Eintr{ge
			Kontrast					= 35,	// 1
			Limit						= 36,	// 1
			LCD_Hysterese				= 37,	// 1
			LCD_Delay					= 38,	// 1
			DisplayMode					= 39,	// 1
			Channel2Show				= 40,	// 1
			Beschreibung				= 41,	// 10 Eintr{ge
			Funktion					= 51,	// 2 Eintr{ge
			FreierMessbereichAnfang		= 53,	// 1
			FreierMessbereichEnde		= 54,	// 1
			FreierMessbereichNachkomma	= 55,	// 1
			FreierMessbereichEinheit	= 56,	// 3 Eintr{ge
			ChannelDisplay				= 59,
			KontaktZuordnung			= 60,	// 1
			DichteKorrekturAnfang		= 61,
			DichteKorrekturEnde			= 62,
			DichteKorrekturTyp			= 63,
			ZuordnungAnalogausgang2		= 64,	// 1
			MenuLanguage				= 65,
			TabCount					= 80,
			TabEntry					= 81,	// 60 Eintr{ge
			LastEntry					= 141
		};

		public bool		ModifyFlag;

		public int[]	Local_ADC_Unused_Guard = null;
		/// <summary>
		/// Five calibration values per channel stored flat, so kanal 1 and index 2 land at 1 * 5 +
		/// 2 = 7.
		/// </summary>
		int[]	Local_ADC								= new int[2*5];
		/// <summary>
		/// Two calibration values each for the current, voltage and second analog output, indexed
		/// by the kanal argument of their accessors.
		/// </summary>
		int[]	Local_DAC_I								= new int[2];
		int[]	Local_DAC_U								= new int[2];
		int[]	Local_DAC2								= new int[2];
		/// <summary>
		/// Raw buffers holding ASCII-encoded device data in the entry layout of the *_LIST enums.
		/// The constructor and every SioString2* call allocate 1000 bytes, and the GetFormular*
		/// methods write into them by ref through these backing fields.
		/// </summary>
		private byte[]	Local_Rohdaten_Werksabgleich;
		private byte[]	Local_Rohdaten_Anwenderparameter;
		private byte[]	Local_Rohdaten_Betriebszaehler;

		public byte[]	Rohdaten_Werksabgleich			{ get { return Local_Rohdaten_Werksabgleich; }		set { Local_Rohdaten_Werksabgleich = value; } }
		public byte[]	Rohdaten_Anwenderparameter		{ get { return Local_Rohdaten_Anwenderparameter; }	set { Local_Rohdaten_Anwenderparameter = value; } }
		public byte[]	Rohdaten_Betriebszaehler		{ get { return Local_Rohdaten_Betriebszaehler; }	set { Local_Rohdaten_Betriebszaehler = value; } }

		/// <summary>
		/// UpdateWerksparameter and Load assign this identifier, but InputTyp's setter assigns it
		/// again through SetupDeviceKennung, so assignment order decides which text remains.
		/// </summary>
		public string		G_Kennung 		{ get { return Local_G_Kennung; }		set { if( value.Length > 9  ){ value.Substring(0, 9); } Local_G_Kennung = value; } }
		/// <summary>
		/// Cut to 13 characters; FormatSeriennummer then adds a '\0', so the text fills exactly the
		/// seven two-character entries.
		/// </summary>
		public string		Seriennummer	{ get { return Local_Seriennummer; }	set { if( value.Length > 13 ){ value = value.Substring(0, 13); } Local_Seriennummer = value; } }
		private string		Local_G_Kennung;
		private string		Local_Seriennummer;
		/// <summary>
		/// Builds the identifier in four steps: the enum name is cut or padded to five characters,
		/// the firmware version is appended, the text is padded to nine characters, and a '\0' ends
		/// it. For DE24 the name becomes "DE24 ", and a two-character version is followed by two
		/// spaces. A longer version is not cut, and String2SioBytes then writes only the first ten
		/// characters.
		/// </summary>
		private void SetupDeviceKennung( int typ ) {
			G_Kennung = ((GERÄTE_TYP_LIST)typ).ToString();
			if( G_Kennung.Length > 5 ) {
				G_Kennung = G_Kennung.Substring(0, 5);
			}
			// Space padding makes the version always start at the sixth character.
			for( ;G_Kennung.Length < 5 ;) { 
				G_Kennung += " ";
			}
			G_Kennung += FwVersion.Version;
			for (; G_Kennung.Length < 9 ;) {
				G_Kennung += " ";
			}
			G_Kennung += "\0";
		}

		private int			Local_InputTyp;
		/// <summary>
		/// Out-of-range codes are replaced: below 100 by DE44, and at or above LAST_ENTRY by DE46.
		/// Every code from 100 to 118 is a defined member, so ToString in SetupDeviceKennung always
		/// yields a name. Each assignment also rebuilds G_Kennung with the current FwVersion.
		/// </summary>
		public int			InputTyp					{	get { return Local_InputTyp; }
												 			set { 
																if( value < (int)GERÄTE_TYP_LIST.DE44 ) { value = (int)GERÄTE_TYP_LIST.DE44; }
																if( value >= (int)GERÄTE_TYP_LIST.LAST_ENTRY ) { value = (int)GERÄTE_TYP_LIST.DE46; }
																Local_InputTyp = value; 
																SetupDeviceKennung(value);
															}
														}
		/// <summary>
		/// Nothing is written when kanal is 2 or more or index is 5 or more; GetADC returns 0 for
		/// the same cases.
		/// </summary>
		public void SetADC( int kanal, int index, int value ) {
			if( kanal < 2  && index < 5 ) { Local_ADC[kanal * 5 + index] = value; }
		}

		public int	GetADC( int kanal, int index ) {
			if( kanal < 2  && index < 5 ) { return Local_ADC[kanal * 5 + index]; }
			return 0;
		}

		/// <summary>
		/// The DAC accessors share one pattern: kanal 2 or more is ignored on write and reads back
		/// as 0.
		/// </summary>
		public void SetDAC_I( int kanal, int value ) {
			if( kanal < 2) { Local_DAC_I[kanal] = value; }
		}

		public int	GetDAC_I( int kanal ) {
			if( kanal < 2 ) { return Local_DAC_I[kanal]; }
			return 0;
		}

		public void SetDAC_U( int kanal, int value ) {
			if( kanal < 2) { Local_DAC_U[kanal] = value; }
		}

		public int	GetDAC_U( int kanal ) {
			if( kanal < 2) { return Local_DAC_U[kanal]; }
			return 0;
		}

		public void SetDAC2( int kanal, int value ) {
			if( kanal < 2) { Local_DAC2[kanal] = value; }
		}

		public int	GetDAC2( int kanal ) {
			if( kanal < 2 ) { return Local_DAC2[kanal]; }
			return 0;
		}

		public void	SetNachkomma( int kanal, int value ) {
			// Decimal places are clamped into 0..6.
			if( kanal < 2) {
				if( value < 0 ) { value = 0; }
				if( value >= 6 ) { value = 6; }
			}
			Local_dp[kanal] = value;
		}

		public int	GetNachkomma( int kanal ) {
			if( kanal < 2 ) { return Local_dp[kanal]; }
			return 0;
		}

		/// <summary>
		/// Factory range ends in device units, as integers whose decimals GetNachkomma gives;
		/// GetMessbereich and EinheitenUmrechnung read them.
		/// </summary>
		public void	SetMbAnfang( int kanal, int value ) {
			if( kanal < 2) { Local_mb_anfang[kanal] = value; }
		}

		public int	GetMbAnfang( int kanal ) {
			if( kanal < 2 ) { return Local_mb_anfang[kanal]; }
			return 0;
		}

		public void	SetMbEnde( int kanal, int value ) {
			if( kanal < 2) { Local_mb_ende[kanal] = value; }
		}

		public int	GetMbEnde( int kanal ) {
			if( kanal < 2 ) { return Local_mb_ende[kanal]; }
			return 0;
		}

		/// <summary>
		/// Negative codes become OhneEinheit and codes from LAST_ENTRY upward become T_M3, so the
		/// stored code is always a valid EINHEITEN_TAB index.
		/// </summary>
		public void	SetGrundEinheit( int kanal, EINHEITEN_LIST value ) {
			if( kanal < 2) {
				if( (int)value < 0 ) { value = EINHEITEN_LIST.OhneEinheit; }
				if( (int)value >= (int)EINHEITEN_LIST.LAST_ENTRY ) { value = EINHEITEN_LIST.T_M3; }
				Local_GrundEinheit[kanal] = value;
			}
		}

		public EINHEITEN_LIST	GetGrundEinheit( int kanal ) {
			if( kanal < 2 ) { return Local_GrundEinheit[kanal]; }
			return EINHEITEN_LIST.OhneEinheit;
		}
		//--------------------------
public int 			TK_Offset	{ get { return Local_TK_Offset; }	set { Local_TK_Offset = value; }}
/// <summary>
/// These four values pass unchanged between buffer, file and fields, with no range check.
/// </summary>
public 	int 		TK_Spanne 	{ get { return Local_TK_Spanne; }	set { Local_TK_Spanne = value; }}
public 	int 		TK_OC2 		{ get { return Local_TK_OC2; }		set { Local_TK_OC2 = value; }}
public 	int 		OC2			{ get { return Local_OC2; }			set { Local_OC2 = value; }}

		private int Local_TK_Offset;
		private int Local_TK_Spanne;
		private int Local_TK_OC2;
		private int Local_OC2;

		//--------------------------
public		void	SetOutput( int kanal, OUTPUT_TYP_LIST value ) {
			// Out-of-range modes are clamped to DEAKTIV or U_05_45V.
			if( kanal < 2) {
				if( (int)value < 0 ) { value = OUTPUT_TYP_LIST.DEAKTIV; }
				if( (int)value >= (int)OUTPUT_TYP_LIST.LAST_ENTRY ) { value = OUTPUT_TYP_LIST.U_05_45V; }
			}
			Local_Output[kanal] = value;
		}

public		OUTPUT_TYP_LIST	GetOutput( int kanal ) {
			if( kanal < 2 ) { return Local_Output[kanal]; }
			return OUTPUT_TYP_LIST.DEAKTIV;
		}

		/// <summary>
		/// Text for the channel's output mode; a code matching no case gives an empty string.
		/// </summary>
		public string GetOutput_String( int kanal ) {
			string erg = "";
			switch( GetOutput(kanal) ) {
				case OUTPUT_TYP_LIST.DEAKTIV:		erg = "Inactive"; break;
				case OUTPUT_TYP_LIST.I_0_20MA:		erg = "0 ... 20 mA"; break;
				case OUTPUT_TYP_LIST.I_4_20MA:		erg = "4 ... 20 mA"; break;
				case OUTPUT_TYP_LIST.U_0_10V:		erg = "0 ... 10 V"; break;
				case OUTPUT_TYP_LIST.U_05_45V:		erg = "0,5 ... 4,5 V"; break;
				case OUTPUT_TYP_LIST.U_1_5V:		erg = "1 ... 5 V"; break;
			}
			return erg;
		}
		//--------------------------
public			bool			KontakteEnable	{ get { return Local_KontakteEnable; } set { Local_KontakteEnable = value; }}
		private bool			Local_KontakteEnable;
		//--------------------------
		public FEUCHTE_SENSOR_LIST FeuchteSensor { 
			get { 
				return LocalFeuchtesensor; 
			} 
			// Negative codes become code 0. The highest code, 2, is accepted only when the
			// firmware check allows it; otherwise code 2 and anything above are stored as code 1.
			set { 
				if( (int) value < 0 ) { value = FEUCHTE_SENSOR_LIST.Pelnenix_IST; }
				if( FwVersion.IsFT61SensirionEnable() ) {
					if( (int) value >= (int) FEUCHTE_SENSOR_LIST.LAST_ENTRY ) { value = FEUCHTE_SENSOR_LIST.Sensirion_SHT7x; }
				} else { 
					if( (int) value >= (int) FEUCHTE_SENSOR_LIST.LAST_ENTRY - 1 ) { value = FEUCHTE_SENSOR_LIST.E_E_EE07; }
				}
				LocalFeuchtesensor = value;
			}
		}

		//--------------------------
		
		public void	SetSchaltpunktEin( int index, int value ) {
			if( index < 2) { Local_sp_ein[index] = value; }
		}

		/// <summary>
		/// Parses the text as a display value of the channel kanal, converts it to a norm value and
		/// rounds it to an integer. value holds the stored setting before String2Double receives it
		/// by ref.
		/// </summary>
		public void SetSchaltpunktEin( int index, int kanal, string str_value ) {
			double value = GetSchaltpunktEin(index); 
			Utils.String2Double(str_value, ref value);
			SetSchaltpunktEin( index, (int)Utils.RoundDouble(Anzeige2Norm(kanal, value), 0) );
		}

		public int	GetSchaltpunktEin( int index ) {
			if( index < 2 ) { return Local_sp_ein[index]; }
			return 0;
		}

		/// <summary>
		/// Formats the stored switch point in the display units of kanal, which can differ from
		/// index when the contacts are assigned across channels.
		/// </summary>
		public string GetSchaltpunktEin_String( int index, int kanal ) {
			int value = GetSchaltpunktEin( index );
			return Norm2Anzeige(kanal, value);
		}

		//--------------------------
		public void	SetSchaltpunktAus( int index, int value ) {
			if( index < 2) { Local_sp_aus[index] = value; }
		}

		public string GetSchaltpunktAus_String( int index, int kanal ) {
			int norm = GetSchaltpunktAus( index );
			return Norm2Anzeige( kanal, norm );
		}

		public void SetSchaltpunktAus( int index, int kanal, string str_value ) {
			double value = GetSchaltpunktAus(index);
			Utils.String2Double(str_value, ref value);
			SetSchaltpunktAus( index, (int)Utils.RoundDouble(Anzeige2Norm(kanal, value), 0) );
		}

		public int	GetSchaltpunktAus( int index ) {
			if( index < 2 ) { return Local_sp_aus[index]; }
			return 0;
		}
		//--------------------------
		public void	SetSchaltpunktDelay( int kanal, int value ) {
			if( kanal < 2 ) { 
				if( value < 0 ) { value = 0; }
				Local_sp_delay[kanal] = value; }
		}

		/// <summary>
		/// The delay is kept in tenths: "1.5" becomes 15 after the multiply and the truncating
		/// cast, and negative results are stored as 0.
		/// </summary>
		public void	SetSchaltpunktDelay( int kanal, string str_value ) {
			double value = GetSchaltpunktDelay(kanal);
			Utils.String2Double(str_value, ref value);
			value *= 10;
			SetSchaltpunktDelay(kanal, (int)value);
		}

		public int	GetSchaltpunktDelay( int kanal ) {
			if( kanal < 2 ) { return Local_sp_delay[kanal]; }
			return 0;
		}
		
		/// <summary>
		/// Shows the tenths value with one decimal, so 15 appears as 1.5 with the current culture's
		/// separator.
		/// </summary>
		public string GetSchaltpunktDelay_String( int kanal ) {
			string erg = Convert.ToString( GetSchaltpunktDelay(kanal) / 10.0 );
			erg = string.Format("{0:0.0}", GetSchaltpunktDelay(kanal) / 10.0 );
			return erg;
		}
		//--------------------------
		public void	SetSchaltfunktion( int kanal, SCHALTFUNKTION_LIST value ) {
			// Values cast from the buffer can be any integer: below 0 they become Öffner, above 1
			// they become Schliesser.
			if( kanal < 2 ) {
				if( (int)value < 0 ) { value = SCHALTFUNKTION_LIST.Öffner; }
				if( (int)value > (int)SCHALTFUNKTION_LIST.Schliesser ) { value = SCHALTFUNKTION_LIST.Schliesser; }
				Local_sp_funktion[kanal] = value;
			}
		}

		public SCHALTFUNKTION_LIST	GetSchaltfunktion( int kanal ) {
			if( kanal < 2 ) { return Local_sp_funktion[kanal]; }
			return SCHALTFUNKTION_LIST.Öffner;
		}
		//--------------------------
		public void SetFarbumschaltung( FARB_UMSCHALTUNG typ, int value ) { 
			// ROT_GELB and GELB_ROT use index 0 and index 1 of Local_Gelb_Rot_Umschaltung, while
			// GELB_GRUEN and GRUEN_GELB use index 0 and index 1 of Local_Gruen_Gelb_Umschaltung.
			// ROT_GRUEN and GRUEN_ROT write the same index in both arrays.
			switch( typ) {
				case FarbwechselDoc.FARB_UMSCHALTUNG.ROT_GELB:
					Local_Gelb_Rot_Umschaltung[0] = value; break;
				case FarbwechselDoc.FARB_UMSCHALTUNG.GELB_GRUEN:
					Local_Gruen_Gelb_Umschaltung[0] = value; break;
				case FarbwechselDoc.FARB_UMSCHALTUNG.GRUEN_GELB:
					Local_Gruen_Gelb_Umschaltung[1] = value; break;
				case FarbwechselDoc.FARB_UMSCHALTUNG.GELB_ROT:
					Local_Gelb_Rot_Umschaltung[1] = value; break;
				case FarbwechselDoc.FARB_UMSCHALTUNG.ROT_GRUEN:
					Local_Gelb_Rot_Umschaltung[0] = value;
					Local_Gruen_Gelb_Umschaltung[0] = value; break;
				case FarbwechselDoc.FARB_UMSCHALTUNG.GRUEN_ROT:
					Local_Gelb_Rot_Umschaltung[1] = value;
					Local_Gruen_Gelb_Umschaltung[1] = value; break;
			}
		}

		public void SetFarbumschaltung( FARB_UMSCHALTUNG typ, int kanal, string str_value ) {
			try {
				double value = Convert.ToDouble( str_value );
				int   norm  = (int)Utils.RoundDouble(Anzeige2Norm( kanal, value), 0);
				SetFarbumschaltung( typ, norm );
			}
			catch( Exception ) {}
		}

		/// <summary>
		/// ROT_GRUEN and GRUEN_ROT read only the Gelb_Rot array; its entry equals the Gruen_Gelb
		/// one only while neither has been written separately.
		/// </summary>
		public int	GetFarbumschaltung( FARB_UMSCHALTUNG typ ) {
			switch( typ ) {
				case FarbwechselDoc.FARB_UMSCHALTUNG.ROT_GELB:		return Local_Gelb_Rot_Umschaltung[0];
				case FarbwechselDoc.FARB_UMSCHALTUNG.GELB_GRUEN:	return Local_Gruen_Gelb_Umschaltung[0];
				case FarbwechselDoc.FARB_UMSCHALTUNG.GRUEN_GELB:	return Local_Gruen_Gelb_Umschaltung[1];
				case FarbwechselDoc.FARB_UMSCHALTUNG.GELB_ROT:		return Local_Gelb_Rot_Umschaltung[1];
				case FarbwechselDoc.FARB_UMSCHALTUNG.ROT_GRUEN:		return Local_Gelb_Rot_Umschaltung[0];
				case FarbwechselDoc.FARB_UMSCHALTUNG.GRUEN_ROT:		return Local_Gelb_Rot_Umschaltung[1];
			}
			return 0;
		}

		/// <summary>
		/// Converts the stored norm threshold with GetNorm2Messwert and formats it. Channel 0 with
		/// a non-linear function uses the free range's decimals; every other case uses the decimals
		/// GetMessbereich returns for the channel.
		/// </summary>
		public string GetFarbumschaltung( FARB_UMSCHALTUNG typ, int kanal ) {
			int norm = GetFarbumschaltung( typ );
			double value = GetNorm2Messwert( NORM2ANZ_OPTION_LIST.NO_OPTION, kanal, norm );

			if( kanal == 0 && GetFunktion( kanal ) != (int)FarbwechselFunktion.Linear ) {
				return FormatMesswert( value, FreierMessbereichNachkomma );
			}
			else {
				int dp;
				double mbmiA, mbmaA;
				GetMessbereich( kanal, out mbmiA, out mbmaA, out dp );
				return FormatMesswert( value, dp );
			}
		}
		//--------------------------
		HINTERGRUNDFARBE_LIST	Local_Farbe;
		public HINTERGRUNDFARBE_LIST Hintergrundbeleuchtung			{ get { return Local_Farbe; }		  set { Local_Farbe = value; }}

		//--------------------------
		public void SetUserMessbereichAnfang( int kanal, int value ) {
			if( kanal < 2) { Local_mb_user_min[kanal] = value; }
		}

		/// <summary>
		/// The text is read in measuring units. The current norm is first turned into a measuring
		/// value, the parsed value goes back through Messwert2Norm, and that conversion truncates
		/// toward zero instead of rounding. Any exception leaves the stored start unchanged.
		/// </summary>
		public void SetUserMessbereichAnfang( int kanal, string str_value ) {
			try {
				int norm = GetUserMessbereichAnfang( kanal );
				int dp;
				double value = Norm2Messwert( kanal, norm, out dp );
				Utils.String2Double(str_value, ref value);
				norm = Messwert2Norm(kanal, value);
				SetUserMessbereichAnfang(kanal, norm);
			}
			catch( Exception ) {}
		}

		public int	GetUserMessbereichAnfang( int kanal ) {
			if( kanal < 2 ) { return Local_mb_user_min[kanal]; }
			return 0;
		}
		
		/// <summary>
		/// Uses the decimals from GetMessbereich, so the text follows the rescaled decimals of the
		/// user unit.
		/// </summary>
		public string GetUserMessbereichAnfang_String( int kanal ) {
			int dp;
			int norm = GetUserMessbereichAnfang( kanal );
			double value = Norm2Messwert( kanal, norm, out dp );
			string erg = FormatMesswert( value, dp );
			return erg;
		}

		public void SetUserMessbereichEnde( int kanal, int value ) {
			if( kanal < 2) { Local_mb_user_max[kanal] = value; }
		}

		/// <summary>
		/// Same path as the start setter, applied to the range end.
		/// </summary>
		public void SetUserMessbereichEnde( int kanal, string str_value ) {
			try {
				int norm = GetUserMessbereichEnde( kanal );
				int dp;
				double value = Norm2Messwert( kanal, norm, out dp );
				Utils.String2Double(str_value, ref value);
				norm = Messwert2Norm(kanal, value);
				SetUserMessbereichEnde(kanal, norm);
			}
			catch( Exception ) {}
		}

		public int	GetUserMessbereichEnde( int kanal ) {
			if( kanal < 2 ) { return Local_mb_user_max[kanal]; }
			return 0;
		}
		
		public string GetUserMessbereichEnde_String( int kanal ) {
			int dp;
			int norm = GetUserMessbereichEnde( kanal );
			double value = Norm2Messwert( kanal, norm, out dp );
			string erg = FormatMesswert( value, dp );
			return erg;
		}
		//--------------------------
		public void SetUserEinheit( int kanal, string einheitString ) {
			// Looks the unit up by exact text, so padding counts: "bar " matches but "bar" does
			// not. The row index becomes the unit code, and text with no match leaves the unit
			// unchanged. This overload has no bounds check, so kanal must be 0 or 1.
			int i = 0;
			foreach( EinheitenDefinition def in EINHEITEN_TAB ) {
				if( def.text == einheitString ) { 
					Local_U_Einheit[kanal] = (EINHEITEN_LIST)i; 
					break;
				}
				i++;
			}
		}

		/// <summary>
		/// Same clamping as SetGrundEinheit, so the code always indexes EINHEITEN_TAB.
		/// </summary>
		public void SetUserEinheit( int kanal, EINHEITEN_LIST value ) {
			if( kanal < 2) {
				if( (int)value < 0 ) { value = EINHEITEN_LIST.OhneEinheit; }
				if( (int)value >= (int)EINHEITEN_LIST.LAST_ENTRY ) { value = EINHEITEN_LIST.T_M3; }
				Local_U_Einheit[kanal] = value;
			}
		}

		public EINHEITEN_LIST	GetUserEinheit( int kanal ) {
			if( kanal < 2 ) { return Local_U_Einheit[kanal]; }
			return EINHEITEN_LIST.OhneEinheit;
		}
		//--------------------------
		public void SetOffsetkorrektur( int kanal, int value ) {
			if( kanal < 2) { Local_Offsetkorrektur[kanal] = value; }
		}

		/// <summary>
		/// Converted with OFFSET, so the text is a correction amount in display units, not an
		/// absolute reading; an amount of 0 maps to NORM_MIN before rounding.
		/// </summary>
		public void SetOffsetkorrektur( int kanal, string str_value ) {
			int dummy_nachkomma;
			double value = GetOffsetkorrektur(kanal); 
			Utils.String2Double(str_value, ref value);
			SetOffsetkorrektur( kanal, (int)Utils.RoundDouble(Anzeige2Norm(NORM2ANZ_OPTION_LIST.OFFSET, kanal, value, out dummy_nachkomma), 0) );
		}

		public int	GetOffsetkorrektur( int kanal ) {
			if( kanal < 2 ) { return Local_Offsetkorrektur[kanal]; }
			return 0;
		}

		/// <summary>
		/// Converted back with OFFSET, so the stored amount is shown as a span without the range
		/// start added.
		/// </summary>
		public string GetOffsetkorrektur_String( int kanal ) {
			string erg = Norm2Anzeige( NORM2ANZ_OPTION_LIST.OFFSET, kanal, GetOffsetkorrektur( kanal ) );
			return erg;
		}
		//--------------------------
		public void SetSpannekorrektur( int kanal, int value ) {
			if( kanal < 2) { Local_Spannekorrektur[kanal] = value;}
		}

		public int	GetSpannekorrektur( int kanal ) {
			if( kanal < 2 ) { return Local_Spannekorrektur[kanal]; }
			return 0;
		}

		//--------------------------
		public void SetDamping( int kanal, int value ) {
			if( kanal < 2) { Local_Damping[kanal] = value; }
		}

		public int	GetDamping( int kanal ) {
			if( kanal < 2 ) { return Local_Damping[kanal]; }
			return 0;
		}
		
		/// <summary>
		/// Damping is kept in tenths and shown with one decimal, so 25 appears as 2.5.
		/// </summary>
		public string GetDamping_String( int kanal ) {
			string erg = Convert.ToString( GetDamping(kanal) / 10.0 );
			erg = string.Format("{0:0.0}", GetDamping(kanal) / 10.0 );
			return erg;
		}
		//--------------------------
		int			Local_Password;
		public int			Password			{ get { return Local_Password; }	set { Local_Password = value; }}
		//--------------------------
		int			Local_DisplayTime;
		/// <summary>
		/// Stored internally in units of ten with rounding: setting 47 stores (47 + 5) / 10 = 5 and
		/// reads back 50, while setting 44 stores 4 and reads 40. Settings from 0 to 4 read back as
		/// 0. The buffer and the file carry the multiplied form.
		/// </summary>
		public int			DisplayTime	{ get { return Local_DisplayTime * 10; }	set { Local_DisplayTime = (value + 5) / 10; }}
		//--------------------------
		
		public string		DisplayTime_String	
							{ get { return Convert.ToString( DisplayTime );} 
							  // Unparsable text is ignored and the display time keeps its value.
							  set { try { DisplayTime = Convert.ToInt32(value);} catch(Exception){ } 
							}}
		//--------------------------

		public void SetDAC_GrenzMin( int kanal, int value ) {
			if( kanal < 2) { Local_DAC_GrenzMin[kanal] = value; }
		}

		/// <summary>
		/// Limits and error levels are kept in tenths: "20.5" becomes 205 after the multiply and
		/// the truncating cast.
		/// </summary>
		public void SetDAC_GrenzMin( int kanal, string str_value ) {
			double value = GetDAC_GrenzMin(kanal); 
			Utils.String2Double(str_value, ref value);
			value *= 10;
			SetDAC_GrenzMin(kanal, (int)value);
		}

		public int	GetDAC_GrenzMin( int kanal ) {
			if( kanal < 2 ) { return Local_DAC_GrenzMin[kanal]; }
			return 0;
		}

		/// <summary>
		/// Shown with one decimal, so 210 appears as 21.0; the maximum and error strings work the
		/// same way.
		/// </summary>
		public string GetDAC_GrenzMin_String( int kanal ) {
			string erg = Convert.ToString(GetDAC_GrenzMin(kanal) / 10.0 );
			erg = string.Format("{0:0.0}", GetDAC_GrenzMin(kanal) / 10.0 );
			return erg;
		}

		//--------------------------
		public void SetDAC_GrenzMax( int kanal, int value ) {
			if( kanal < 2) { Local_DAC_GrenzMax[kanal] = value; }
		}

		public void SetDAC_GrenzMax( int kanal, string str_value ) {
			double value = GetDAC_GrenzMax(kanal);
			Utils.String2Double(str_value, ref value);
			value *= 10;
			SetDAC_GrenzMax(kanal, (int)value);
		}

		public int	GetDAC_GrenzMax( int kanal ) {
			if( kanal < 2 ) { return Local_DAC_GrenzMax[kanal]; }
			return 0;
		}

		public string GetDAC_GrenzMax_String( int kanal ) {
			string erg = Convert.ToString(GetDAC_GrenzMax(kanal) / 10.0 );
			erg = string.Format("{0:0.0}", GetDAC_GrenzMax(kanal) / 10.0 );
			return erg;
		}

		//--------------------------
		public void SetDAC_Error( int kanal, int value ) {
			if( kanal < 2) { Local_DAC_Error[kanal] = value; }
		}

		public void SetDAC_Error( int kanal, string str_value ) {
			double value = GetDAC_Error(kanal);
			Utils.String2Double(str_value, ref value);
			value *= 10;
			SetDAC_Error(kanal, (int)value);
		}

		public int	GetDAC_Error( int kanal ) {
			if( kanal < 2 ) { return Local_DAC_Error[kanal]; }
			return 0;
		}

		public string GetDAC_Error_String( int kanal ) {
			string erg = Convert.ToString(GetDAC_Error(kanal) / 10.0 );
			erg = string.Format("{0:0.0}", GetDAC_Error(kanal) / 10.0 );
			return erg;
		}

		//--------------------------

		public void SetNullpunkt( int kanal, int value ) {
			if( kanal < 2) { Local_Nullpunkt[kanal] = value; }
		}

		/// <summary>
		/// Uses the OFFSET conversion like the offset correction, so the text is an amount within
		/// the span.
		/// </summary>
		public void SetNullpunkt( int kanal, string str_value ) {
			int dummy_nachkomma;
			double value = GetNullpunkt(kanal); 
			Utils.String2Double(str_value, ref value);
			SetNullpunkt( kanal, (int)Utils.RoundDouble(Anzeige2Norm(NORM2ANZ_OPTION_LIST.OFFSET, kanal, value, out dummy_nachkomma), 0) );
		}

		public int	GetNullpunkt( int kanal ) {
			if( kanal < 2 ) { return Local_Nullpunkt[kanal]; }
			return 0;
		}

		public string GetNullpunkt_String( int kanal ) {
			string erg = Norm2Anzeige( NORM2ANZ_OPTION_LIST.OFFSET, kanal, GetNullpunkt(kanal) );
			return erg;
		}

		//--------------------------
		int				Local_Contrast;
		public int		LCD_Kontrast						{ get { return Local_Contrast; }		set { Local_Contrast = value; }}
		
		/// <summary>
		/// Unparsable text is ignored and the contrast keeps its value.
		/// </summary>
		public string	LCD_Kontrast_String					{ get { return LCD_Kontrast.ToString(); } 
											  				  set { try { LCD_Kontrast = Convert.ToInt32(value);} catch(Exception){ } 
											}}

		//--------------------------
		bool				Local_Limit;
		public bool			Limit		{ get { return Local_Limit; }	set { Local_Limit = value; }}

		//--------------------------
		int					Local_LCD_Hyterese;
		public int			LCD_Hysterese			{ get { return Local_LCD_Hyterese; }	set { Local_LCD_Hyterese = value; }}
		public string		LCD_Hysterese_String	{ get { 
														string erg = string.Format("{0:0.0}", LCD_Hysterese / 100.0 );
														return erg;
													} 
													  set {
															LCD_Hysterese = (int)(Convert.ToDouble( value ) * 100); }}

		//--------------------------
		int					Local_LCD_Delay;
		public int			LCD_Delay				{ get { return Local_LCD_Delay; } 	set { Local_LCD_Delay = value; }}
		/// <summary>
		/// Convert.ToInt32 throws on text that is not a number, and this setter does not catch it.
		/// </summary>
		public string		LCD_Delay_String		{ get { return LCD_Delay.ToString(); } 
													  set { 
															LCD_Delay = Convert.ToInt32( value ); }}
		//--------------------------
		bool				Local_DispMode;
		public bool			DisplayMode				{ get { return Local_DispMode; }	set { Local_DispMode = value; }}
		//--------------------------
		int					Local_Channel2_Show;
		public int			Channel2_Show			{ get { return Local_Channel2_Show; }	set { Local_Channel2_Show = value; }}
		
		//--------------------------
		string				Local_Beschreibung;

		public string		Beschreibung			{ get { return Local_Beschreibung; }
													  // Always builds exactly 19 characters. Characters
													  // accepted by Utils.IsCharacter, and '\0', are kept;
													  // others become spaces, and positions past the input
													  // become '\0'. A null value throws inside the try
													  // and leaves an empty description. The ten buffer
													  // entries carry 20 characters, so String2SioBytes
													  // pads the last one and reading back cuts it again.
													  set { 
															try {
															Local_Beschreibung = "";
															for( int i = 0; i < 19 ; i++ ) {
																if( i < value.Length ) {
																	if( Utils.IsCharacter(value[i]) || value[i] == '\0' ) {
																		Local_Beschreibung += value[i];
																	} else {
																		Local_Beschreibung += ' ';
																	}
																}
																else {
																	Local_Beschreibung += '\0';
																}
															}
															} catch( Exception ){
																Local_Beschreibung = "";
															}
														}
													}
		//--------------------------
		public int MenuLanguage							{ get { return Local_MenuLanguage; }	set { Local_MenuLanguage = value; } }

		//--------------------------

		public void		SetFunktion( int kanal, int value ) { 
			// Values above Tabelle are clamped before use. The shared table is then reinitialised
			// for the new function and every entry is overwritten, so callers that also restore
			// table entries must do so after this call.
			if( kanal < 2) { Local_Funktion[kanal] = Math.Min(value, (int)FarbwechselFunktion.Tabelle); InitFunktion(Local_Funktion[kanal]); }
		}

		public int	GetFunktion( int kanal ) {
			if( kanal < 2 ) { return Local_Funktion[kanal]; }
			return 0;
		} 

		//--------------------------

		public int FreierMessbereichAnfang {
			get {
				return Local_FreierMessbereich_Anfang;
			}
			set {
				Local_FreierMessbereich_Anfang = value;
			}
		}

		public string FreierMessbereichAnfang_String {
			get {
				// Shows the stored integer divided by the divisor derived from
				// FreierMessbereichNachkomma. The setter multiplies back and truncates, so with a
				// divisor of 10 the text "12.5" stores 125. Changing the decimals later
				// reinterprets the same integer.
				double teiler = Utils.Nachkomma2Teiler( FreierMessbereichNachkomma );
				return (FreierMessbereichAnfang / teiler).ToString();
			}
			set {
				double temp = FreierMessbereichAnfang;
				double teiler = Utils.Nachkomma2Teiler( FreierMessbereichNachkomma );
				Utils.String2Double(value, ref temp);
				temp *= teiler;
				FreierMessbereichAnfang = (int)temp;
			}
		}

		public int FreierMessbereichEnde {
			get {
				return Local_FreierMessbereich_Ende;
			}
			set {
				Local_FreierMessbereich_Ende = value;
			}
		}

		public string FreierMessbereichEnde_String {
			get {
				double teiler = Utils.Nachkomma2Teiler( FreierMessbereichNachkomma );
				return (FreierMessbereichEnde / teiler).ToString();
			}
			set {
				double temp = FreierMessbereichEnde;
				double teiler = Utils.Nachkomma2Teiler( FreierMessbereichNachkomma );
				Utils.String2Double(value, ref temp);
				temp *= teiler;
				FreierMessbereichEnde = (int)temp;
			}
		}

		public int FreierMessbereichNachkomma {
			get {
				return Local_FreierMessbereich_Nachkomma;
			}
			set {
				Local_FreierMessbereich_Nachkomma = value;
			}
		}

		public string FreierMessbereichEinheit {
			// Returns the first four stored characters, with non-character positions replaced by
			// '\0', followed by two '\0', giving six characters that fill the three buffer
			// entries.
			get {
				try{
				string erg = "";
				for( int i = 0; i < 4 && i < Local_FreierMessbereich_Einheit.Length; i++ ) {
					if( Utils.IsCharacter(Local_FreierMessbereich_Einheit[i]) ) {
						erg += Local_FreierMessbereich_Einheit[i];
					} else {
						erg += '\0';
					}
				}
				erg += '\0';
				erg += '\0';
				return erg;
				} catch( Exception ) {
					return "";
				}
			}
			// Stores exactly six characters: four positions kept as characters or replaced by
			// spaces, '\0' past the end of the input, then two '\0'. "%" becomes '%' followed by
			// five '\0'.
			set {
				Local_FreierMessbereich_Einheit = "";
				for( int i = 0; i < 4 ; i++ ) {
					if( i < value.Length ) {
						if( Utils.IsCharacter(value[i]) ) {
							Local_FreierMessbereich_Einheit += value[i];
						} else {
							Local_FreierMessbereich_Einheit += ' ';
						}
					} else {
						Local_FreierMessbereich_Einheit += '\0';
					}
				}
				Local_FreierMessbereich_Einheit += '\0';
				Local_FreierMessbereich_Einheit += '\0';
			}
		}

		public int channelDisplay {
			get {
				return Local_ChannelDisplay;
			}
			set {
				Local_ChannelDisplay = value;
			}
		}

		public KONTAKT_ZUORDNUNG_LIST KontaktZuordnung {
			get {
				return Local_KontaktZuordnung;
			}
			set {
				Local_KontaktZuordnung = value;
			}
		}

		public int TabCount {
			get {
				return Local_TabCount;
			}
			set {
				Local_TabCount = value;
			}
		}

		/// <summary>
		/// Both values are clamped into NORM_MIN..NORM_MAX; an index of MAX_TAB_COUNT or more is
		/// ignored.
		/// </summary>
		public void SetTabEntry( int index, int ist, int soll ) {
			if( index < Local_TabEntry.Length ) {
				if( soll < NORM_MIN )	{ soll = (int)NORM_MIN; }
				if( soll > NORM_MAX )	{ soll = (int)NORM_MAX; }
				Local_TabEntry[index].norm_soll = soll;
				if( ist < NORM_MIN )	{ ist = (int)NORM_MIN; }
				if( ist > NORM_MAX )	{ ist = (int)NORM_MAX; }
				Local_TabEntry[index].norm_ist = ist;
			}
		}

		/// <summary>
		/// Returns 0 and 0 for an index at or beyond the table length.
		/// </summary>
		public void GetTabEntry( int index, out int ist, out int soll ) {
			ist = 0; soll = 0;
			if( index < Local_TabEntry.Length )  {
				soll = Local_TabEntry[index].norm_soll;
				ist = Local_TabEntry[index].norm_ist;
			}
		}

		public ulong Betriebsstunden {
			get {
				return Local_BetrStd;
			}
			set {
				Local_BetrStd = value;
			}
		}

		/// <summary>
		/// Indices 0 and 1 are the two relay counters; higher indices are ignored on write and read
		/// back as 0.
		/// </summary>
		public void SetRelaisCounter( int index, ulong value ) {
			if( index < Local_RelaisCounter.Length ) {
				Local_RelaisCounter[index] = value;
			}
		}
		public ulong GetRelaisCounter( int index ) {
			if( index < Local_RelaisCounter.Length ) {
				return Local_RelaisCounter[index];
			}
			return 0;
		}

		/// <summary>
		/// Density bounds are clamped into 1000..3000, so 500 is stored as 1000 and 4000 as 3000.
		/// </summary>
		public int DichteKorrekturAnfang	{ get { return LocalDichteKorrekturAnfang;}		set { value = Math.Min( 3000, value ); value = Math.Max( 1000, value); LocalDichteKorrekturAnfang = value; }}
		public int DichteKorrekturEnde		{ get { return LocalDichteKorrekturEnde; }		set { value = Math.Min( 3000, value ); value = Math.Max( 1000, value); LocalDichteKorrekturEnde = value; }}
		public DICHTE_KORREKTUR_TYP DichteKorrekturTyp { 
			get { 
				return (DICHTE_KORREKTUR_TYP)LocalDichteKorrekurTyp; 
			} 
			// Codes outside DEAKTIV..DIVISION fall back to DEAKTIV, not to the nearest member.
			set { 
				if( (int) value < 0 ) { value = DICHTE_KORREKTUR_TYP.DEAKTIV; }
				if( (int) value > (int)DICHTE_KORREKTUR_TYP.DIVISION ) { value = DICHTE_KORREKTUR_TYP.DEAKTIV; }
				LocalDichteKorrekurTyp = (int)value; 
			} 
		}
		/// <summary>
		/// No range check; the cast value is stored as it is.
		/// </summary>
		public ZUORDNUNG_AUSGANG2_LIST ZuordnungAnalogausgang2 { 
			get { 
				return (ZUORDNUNG_AUSGANG2_LIST)localZuordnungAnalogausgang2; 
			} 
			set { 
				localZuordnungAnalogausgang2 = (int)value; 
			} 
		}
		//--------------------------

		int				Local_MenuLanguage;

		

		int[]					Local_dp							= new int[2];
		int[]					Local_mb_anfang						= new int[2];
		int[]					Local_mb_ende						= new int[2];
		EINHEITEN_LIST[]		Local_GrundEinheit					= new EINHEITEN_LIST[2];
		OUTPUT_TYP_LIST[]		Local_Output						= new OUTPUT_TYP_LIST[2];

		int[]					Local_sp_ein						= new int[2];
		int[]					Local_sp_aus						= new int[2];
		int[]					Local_sp_delay						= new int[2];
		SCHALTFUNKTION_LIST[]	Local_sp_funktion					= new SCHALTFUNKTION_LIST[2];
		int[]					Local_Gruen_Gelb_Umschaltung		= new int[2];
		int[]					Local_Gelb_Rot_Umschaltung			= new int[2];

		int[]					Local_mb_user_min					= new int[2];
		int[]					Local_mb_user_max					= new int[2];
		EINHEITEN_LIST[]		Local_U_Einheit						= new EINHEITEN_LIST[2];
		int[]					Local_Offsetkorrektur				= new int[2];
		int[]					Local_Spannekorrektur				= new int[2];
		int[]					Local_Damping						= new int[2];

		int[]					Local_DAC_GrenzMin					= new int[2];
		int[]					Local_DAC_GrenzMax					= new int[2];
		int[]					Local_DAC_Error						= new int[2];
		int[]					Local_Nullpunkt						= new int[2];
		int[]					Local_Funktion						= new int[2];

		/// <summary>
		/// Always holds MAX_TAB_COUNT entries; TabCount only says how many are in use.
		/// </summary>
		TabEntryTyp[]			Local_TabEntry						= new TabEntryTyp[MAX_TAB_COUNT];
		ulong[]					Local_RelaisCounter					= new ulong[2];

		int						Local_FreierMessbereich_Anfang = 0;
		int						Local_FreierMessbereich_Ende = 0;
		int						Local_FreierMessbereich_Nachkomma = 0;
		/// <summary>
		/// Holds the six-character form produced by the FreierMessbereichEinheit setter.
		/// </summary>
		string					Local_FreierMessbereich_Einheit = "";

		int						Local_ChannelDisplay = 0;
		KONTAKT_ZUORDNUNG_LIST	Local_KontaktZuordnung;

		int						Local_TabCount;
		ulong					Local_BetrStd;

		/// <summary>
		/// Firmware capabilities decide which optional fields are read, written or accepted. The
		/// object is replaced whenever device info is parsed or loaded, so every gate check follows
		/// the most recent of those.
		/// </summary>
		public VersionskontrolleFirmware FwVersion; 

		int LocalDichteKorrekturAnfang;
		int LocalDichteKorrekturEnde;
		int LocalDichteKorrekurTyp;
		int localZuordnungAnalogausgang2;
		FEUCHTE_SENSOR_LIST LocalFeuchtesensor;

		#region Tabellen
		/// <summary>
		/// Texts in OUTPUT_TYP_LIST order, so the output code is the index.
		/// </summary>
		public static string[] OutputString		= {	"disable", "0 ... 20 mA", "4 ... 20 mA", "0 ... 10 V", "1 ... 5 V", "0,5 ..4,5 V" };
		/// <summary>
		/// The row index equals the EINHEITEN_LIST code. Texts are padded to four characters, and
		/// SetUserEinheit compares them exactly. Pressure factors are relative to bar = 1, so bar
		/// to mbar multiplies by 1000 / 1.
		/// </summary>
		public static EinheitenDefinition[]	EINHEITEN_TAB	= new EinheitenDefinition[] {
			new EinheitenDefinition( "    ", 1,  EinheitenDefinition.EINHEITEN_TYP.EINHEIT_TYP_SONDER),
			new EinheitenDefinition( "bar ", 1,  EinheitenDefinition.EINHEITEN_TYP.EINHEIT_TYP_DRUCK),
			new EinheitenDefinition( "mbar", 1000, EinheitenDefinition.EINHEITEN_TYP.EINHEIT_TYP_DRUCK),
			new EinheitenDefinition( "Pa  ", 100000, EinheitenDefinition.EINHEITEN_TYP.EINHEIT_TYP_DRUCK),
			new EinheitenDefinition( "kPa ", 100, EinheitenDefinition.EINHEITEN_TYP.EINHEIT_TYP_DRUCK),
			new EinheitenDefinition( "MPa ", 0.1, EinheitenDefinition.EINHEITEN_TYP.EINHEIT_TYP_DRUCK),
			new EinheitenDefinition( "psi ", 14.50377187,EinheitenDefinition.EINHEITEN_TYP.EINHEIT_TYP_DRUCK),
			new EinheitenDefinition( "InWc", 401.46307598,EinheitenDefinition.EINHEITEN_TYP.EINHEIT_TYP_DRUCK),
			new EinheitenDefinition( "mmWs", 10197.16213,EinheitenDefinition.EINHEITEN_TYP.EINHEIT_TYP_DRUCK),
			new EinheitenDefinition( "mmHg", 750.0616827,EinheitenDefinition.EINHEITEN_TYP.EINHEIT_TYP_DRUCK),
			new EinheitenDefinition( "l   ", 1,  EinheitenDefinition.EINHEITEN_TYP.EINHEIT_TYP_SONDER),
			new EinheitenDefinition( "V   ", 1,  EinheitenDefinition.EINHEITEN_TYP.EINHEIT_TYP_SONDER),
			new EinheitenDefinition( "mA  ", 1,  EinheitenDefinition.EINHEITEN_TYP.EINHEIT_TYP_SONDER),
			new EinheitenDefinition( "%   ", 1,  EinheitenDefinition.EINHEITEN_TYP.EINHEIT_TYP_PROZENT),
			new EinheitenDefinition( "°C  ", 1,  EinheitenDefinition.EINHEITEN_TYP.EINHEIT_TYP_TEMPERATUR),
			new EinheitenDefinition( "°F  ", 1,  EinheitenDefinition.EINHEITEN_TYP.EINHEIT_TYP_TEMPERATUR),
			new EinheitenDefinition( "t/m3", 1,  EinheitenDefinition.EINHEITEN_TYP.EINHEIT_TYP_SONDER)
		};

		/// <summary>
		/// Thirty ist/soll norm pairs loaded by InitRadizierung. Each soll is the rounded square
		/// root of ist × 10000: 1034 gives 3216 and 6897 gives 8305.
		/// </summary>
		public static SqrtTableEntry[] SqrtTab = new SqrtTableEntry[] { 
			new SqrtTableEntry(	0,       0),
			new SqrtTableEntry(	17,		 412 ),
			new SqrtTableEntry(	34,		 583 ),
			new SqrtTableEntry(	69,		 831 ),
			new SqrtTableEntry(	172,	 1311 ),
			new SqrtTableEntry(	344,	 1855 ),
			new SqrtTableEntry(	517,	 2274 ),
			new SqrtTableEntry(	689,	 2625 ),
			new SqrtTableEntry(	862,	 2936 ),
			new SqrtTableEntry(	1034,	 3216 ),
			new SqrtTableEntry(	1379,	 3713 ),
			new SqrtTableEntry(	1552,	 3938 ),
			new SqrtTableEntry(	1724,	 4152 ),
			new SqrtTableEntry(	2069,	 4549 ),
			new SqrtTableEntry(	2414,	 4913 ),
			new SqrtTableEntry(	2759,	 5253 ),
			new SqrtTableEntry(	3103,	 5570 ),
			new SqrtTableEntry(	3448,	 5872 ),
			new SqrtTableEntry(	3793,	 6159 ),
			new SqrtTableEntry(	4138,	 6433 ),
			new SqrtTableEntry(	4483,	 6696 ),
			new SqrtTableEntry(	4828,	 6948 ),
			new SqrtTableEntry(	5172,	 7192 ),
			new SqrtTableEntry(	5517,	 7428 ),
			new SqrtTableEntry(	5862,	 7656 ),
			new SqrtTableEntry(	6207,	 7878 ),
			new SqrtTableEntry(	6897,	 8305 ),
			new SqrtTableEntry(	7931,	 8906 ),
			new SqrtTableEntry(	8966,	 9469 ),
			new SqrtTableEntry(	10000,	 10000 )
		};
		#endregion

		#region Enums
		/// <summary>
		/// Characteristic function per channel. Anything other than Linear switches the display to
		/// the free measuring range in GetAnzeigeMode, and SetFunktion clamps values down to
		/// Tabelle.
		/// </summary>
		public enum FarbwechselFunktion {
			Linear					= 0,
			Radizierung				= 1,
			Tabelle					= 2
		};

		/// <summary>
		/// Chosen by GetAnzeigeMode: percent when the user unit is PROZENT, otherwise the free
		/// range for non-linear functions and the plain measuring value for linear ones.
		/// </summary>
		public enum ANZEIGE_MODE_LIST {
			MesswertAnzeige			= 0,
			ProzentAnzeige			= 1,
			FreierMessbereich		= 2
		};

		public enum ZUORDNUNG_AUSGANG2_LIST {
			DELTA_P_FEST			= 0,
			DELTA_P_FKT				= 1,
			P1_FEST					= 2,
			P2_FEST					= 3
		};

		public enum DICHTE_KORREKTUR_TYP {
			DEAKTIV = 0,
			MULTIPLIKATION = 1,
			DIVISION = 2
		};

		/// <summary>
		/// LAST_ENTRY bounds the FeuchteSensor setter; whether code 2 is accepted depends on the
		/// firmware.
		/// </summary>
		public enum FEUCHTE_SENSOR_LIST {
			Pelnenix_IST					= 0,
			E_E_EE07					= 1,
			Sensirion_SHT7x				= 2,
			LAST_ENTRY					= 3
		};
		#endregion

		/// <summary>
		/// Starts with 1000-byte raw buffers and a default firmware object. The fields keep their
		/// zero defaults until UpdateData, Load or Standardparameter fills them.
		/// </summary>
		public FarbwechselDoc() {
			Rohdaten_Werksabgleich = new byte[1000];
			Rohdaten_Anwenderparameter = new byte[1000];
			Rohdaten_Betriebszaehler = new byte[1000];
			ModifyFlag = false;
			FwVersion = new VersionskontrolleFirmware();
		}


		/// <summary>
		/// True only for codes 100 through 118.
		/// </summary>
		private bool CheckInputTyp( int typ ) {
			if( typ < (int)GERÄTE_TYP_LIST.DE44 ) { return false; }
			if( typ >= (int)GERÄTE_TYP_LIST.LAST_ENTRY ) { return false; }
			return true;
		}


		/// <summary>
		/// Reads seven characters from bytes 4 to 10 as device info and builds FwVersion from them.
		/// When the firmware reports an input type, bytes 11 and 12 are combined as high * 16 +
		/// low, so values 6 and 9 give 105, and the frame is valid only for a known type. Otherwise
		/// the frame is accepted without that check.
		/// </summary>
		public override void SioString2DeviceInfo( Byte[] rx_bytes ) {
			DeviceInfo = "";
			for( int i = 0; i < 7; i++ ) {
				DeviceInfo += Convert.ToChar(rx_bytes[ i + 4 ]);
			}

			FwVersion = new VersionskontrolleFirmware( DeviceInfo );

			if( FwVersion.IsEnableDeviceInfoWithInputTyp() ) {
				int typ = Utils.Hex2Byte( rx_bytes[ 11 ] ) * 16 + Utils.Hex2Byte( rx_bytes[ 12 ] );
				ValidDeviceData = CheckInputTyp( typ );
			} else {
				ValidDeviceData = true;
			}

		}
		
		/// <summary>
		/// Copies bytes from offset 4 while the byte after the current one is not ETX, so the byte
		/// right before ETX is not copied: with ETX at index 10, bytes 4 to 8 land at 0 to 4. The
		/// loop has no other stop, so the frame must contain an ETX.
		/// </summary>
		public override void SioString2RohdatenWerksabgleich( Byte[] rx_byte ) {
			Rohdaten_Werksabgleich = new byte[1000];

			for( int i = 0; rx_byte[i + 5] != ETX; i++ ) {
				Rohdaten_Werksabgleich[i] = rx_byte[i + 4];
			}
		}
		
		/// <summary>
		/// Same copy rule as the factory data.
		/// </summary>
		public override void SioString2RohdatenAnwenderparameter( Byte[] rx_byte ) {
			Rohdaten_Anwenderparameter = new byte[1000];
			
			for( int i = 0; rx_byte[i + 5] != ETX; i++ ) {
				Rohdaten_Anwenderparameter[i] = rx_byte[i + 4];
			}
		}
		
		/// <summary>
		/// Same copy rule as the factory data.
		/// </summary>
		public override void SioString2RohdatenBetriebszaehler( Byte[] rx_byte ) {
			Rohdaten_Betriebszaehler = new byte[1000];
			
			for( int i = 0; rx_byte[i + 5] != ETX; i++ ) {
				Rohdaten_Betriebszaehler[i] = rx_byte[i + 4];
			}
		}
		
		/// <summary>
		/// Decodes one raw buffer into the fields; call it after the matching SioString2Rohdaten*
		/// so the buffer holds fresh data.
		/// </summary>
		public void UpdateData( SIO_RANGE_LIST range ) {
			switch( range ) {
				case SIO_RANGE_LIST.WERKSPARAMETER	:	UpdateWerksparameter();		break;
				case SIO_RANGE_LIST.ANWENDERPARAMETER	:	UpdateAnwenderparameter();	break;
				case SIO_RANGE_LIST.BETRIEBSZAEHLER	:	UpdateBetriebszaehler();	break;
			}
		}

		/// <summary>
		/// Each entry holds two characters in four buffer bytes. The byte pair at offset +2 gives
		/// the first character and the pair at offset 0 the second. The two doublings put the first
		/// byte at start * 4, so entry 5 with length 7 reads bytes 20 to 47 and returns 14
		/// characters.
		/// </summary>
		private string SioBytes2String(byte[] sio_bytes, int start, int length) {
			string erg = "";
			start *= 2;
			for( int i = 0; i < length; i++) {
				int pos = start * 2 + i * 4;
				erg += (char)Utils.Ascii2Bin8Bit(sio_bytes[pos + 2], sio_bytes[pos + 3]);
				erg += (char)Utils.Ascii2Bin8Bit(sio_bytes[pos], sio_bytes[pos + 1]);
			}
			return erg;
		}


		/// <summary>
		/// Inverse of SioBytes2String with the same layout. Positions past the end of the string
		/// are filled with fixed ASCII digit pairs, so every entry in the span is overwritten.
		/// Convert.ToByte throws for characters above 255.
		/// </summary>
		private void String2SioBytes( string str,  ref byte[] sio_bytes, int start, int length) {
			start *= 2;
			for( int i = 0; i < length; i++) {
				int pos = start * 2 + i * 4;
				if( i * 2 < str.Length ) { Utils.Bin2Ascii8Bit( Convert.ToByte( str[i * 2] ), ref sio_bytes, pos + 2 );  } else { sio_bytes[pos + 2] = (byte)'0'; sio_bytes[pos + 3] = (byte)'0'; }
				if( i * 2 + 1< str.Length ) { Utils.Bin2Ascii8Bit( Convert.ToByte( str[i * 2 + 1] ), ref sio_bytes, pos ); } else { sio_bytes[pos + 1] = (byte)'2'; sio_bytes[pos] = (byte)'0';}
			}
		}

		/// <summary>
		/// Writes one entry: the high byte at byte start * 4 and the low byte two bytes later, each
		/// as two ASCII bytes. Negative values keep their two's-complement bytes, so -1 writes both
		/// bytes as 0xFF; int values outside the short range wrap in the callers' (short) casts.
		/// </summary>
		public void Short2Siobytes(short bin, ref byte[] sio_bytes, int start)  {
			start *= 4;
			Utils.Bin2Ascii8Bit( Convert.ToByte((bin >> 8) & 0xFF), ref sio_bytes, start );
			Utils.Bin2Ascii8Bit( Convert.ToByte((bin     ) & 0xFF), ref sio_bytes, start + 2 );
		}

		/// <summary>
		/// Writes the low 32 bits as four bytes across two entries, most significant first; higher
		/// bits are dropped.
		/// </summary>
		public void uLong2Siobytes(ulong bin, ref byte[] sio_bytes, int start)  {
			start *= 4;
			Utils.Bin2Ascii8Bit( Convert.ToByte((bin >> 24 ) & 0xFF), ref sio_bytes, start );
			Utils.Bin2Ascii8Bit( Convert.ToByte((bin >> 16 ) & 0xFF), ref sio_bytes, start + 2 );
			Utils.Bin2Ascii8Bit( Convert.ToByte((bin >>  8 ) & 0xFF), ref sio_bytes, start + 4 );
			Utils.Bin2Ascii8Bit( Convert.ToByte((bin      ) & 0xFF), ref sio_bytes, start + 6 );
		}

		/// <summary>
		/// The cast to short turns decoded values above 32767 negative, which matches how
		/// Short2Siobytes writes negatives.
		/// </summary>
		public short SioBytes2Short( byte[] sio_bytes, int index ) {
			index *= 4;
			return (short)(Utils.Ascii2Bin16Bit( sio_bytes[index], sio_bytes[index + 1], sio_bytes[index + 2], sio_bytes[index + 3] ));
		}

		/// <summary>
		/// Combines two entries with the first as the high word, so entries decoding to 1 and 2
		/// give 1 * 65536 + 2 = 65538.
		/// </summary>
		public ulong SioBytes2ULong( byte[] sio_bytes, int index ) {
			index *= 4;
			ulong erg = (ulong)Utils.Ascii2Bin16Bit( sio_bytes[index], sio_bytes[index + 1], sio_bytes[index + 2], sio_bytes[index + 3] ) * 65536;
			erg += (ulong)Utils.Ascii2Bin16Bit( sio_bytes[index + 4], sio_bytes[index + 5], sio_bytes[index + 6], sio_bytes[index + 7] );
			return erg;
		}

		/// <summary>
		/// At most 13 characters plus '\0', which is exactly the 14 characters of the seven
		/// Seriennummer entries.
		/// </summary>
		private string FormatSeriennummer( string src_str ) {
			string erg = src_str.Substring(0, Math.Min( 13, src_str.Length ));
			erg += '\0';
			return erg;
		}

		/// <summary>
		/// InputTyp is set after G_Kennung, and its setter rebuilds G_Kennung from the type and
		/// FwVersion, so the identifier read from the buffer is replaced. Every value passes
		/// through the clamping setters.
		/// </summary>
		private void UpdateWerksparameter() {
			G_Kennung = SioBytes2String( Rohdaten_Werksabgleich, (int)WERKS_PARAMETER_LIST.G_Kennung, 5 );
			Seriennummer = FormatSeriennummer(SioBytes2String( Rohdaten_Werksabgleich, (int)WERKS_PARAMETER_LIST.Seriennummer, 7 ) );
			InputTyp = SioBytes2Short( Rohdaten_Werksabgleich, (int)WERKS_PARAMETER_LIST.InputTyp );
			for( int i = 0; i < 5; i++) {
				SetADC( 0, i, SioBytes2Short( Rohdaten_Werksabgleich, (int)WERKS_PARAMETER_LIST.ADC_ABGL_P1 + i ) );
			}
			for( int i = 0; i < 5; i++) {
				SetADC( 1, i, SioBytes2Short( Rohdaten_Werksabgleich, (int)WERKS_PARAMETER_LIST.ADC_ABGL_P2 + i ) );
			}
			for( int i = 0; i < 2; i++ ) {
				SetDAC_I( i, SioBytes2Short( Rohdaten_Werksabgleich,	(int)WERKS_PARAMETER_LIST.DAC_I_ABGL + i ) );
				SetDAC_U( i, SioBytes2Short( Rohdaten_Werksabgleich,	(int)WERKS_PARAMETER_LIST.DAC_U_ABGL + i ) );
				SetDAC2( i,  SioBytes2Short( Rohdaten_Werksabgleich,	(int)WERKS_PARAMETER_LIST.DAC_2_ABGL + i ) );
				SetNachkomma( i,  SioBytes2Short( Rohdaten_Werksabgleich,	(int)WERKS_PARAMETER_LIST.Nachkomma + i ) );
				SetMbAnfang( i,  SioBytes2Short( Rohdaten_Werksabgleich,	(int)WERKS_PARAMETER_LIST.MB_ANF + i ) );
				SetMbEnde( i,  SioBytes2Short( Rohdaten_Werksabgleich,	(int)WERKS_PARAMETER_LIST.MB_END + i ) );
				SetGrundEinheit( i, (EINHEITEN_LIST)(SioBytes2Short( Rohdaten_Werksabgleich,	(int)WERKS_PARAMETER_LIST.GrundEinheit + i )) );
				SetOutput( i,  (OUTPUT_TYP_LIST) (SioBytes2Short( Rohdaten_Werksabgleich,	(int)WERKS_PARAMETER_LIST.Output + i )) );
			}
			TK_Offset = SioBytes2Short( Rohdaten_Werksabgleich, (int)WERKS_PARAMETER_LIST.TK_Offset );
			TK_Spanne = SioBytes2Short( Rohdaten_Werksabgleich, (int)WERKS_PARAMETER_LIST.TK_Spanne );
			TK_OC2 = SioBytes2Short( Rohdaten_Werksabgleich, (int)WERKS_PARAMETER_LIST.TK_OC2 );
			OC2 = SioBytes2Short( Rohdaten_Werksabgleich, (int)WERKS_PARAMETER_LIST.OC2 );
			// Any nonzero entry enables the contacts.
			KontakteEnable = (SioBytes2Short( Rohdaten_Werksabgleich, (int)WERKS_PARAMETER_LIST.KontakteEnable ) != 0);
			FeuchteSensor = (FEUCHTE_SENSOR_LIST)SioBytes2Short( Rohdaten_Werksabgleich, (int)WERKS_PARAMETER_LIST.FeuchteTransmitterTyp );
		}

		/// <summary>
		/// SetFunktion inside the loop reinitialises the table, so the table entries must be read
		/// afterwards, as they are at the end. Optional fields are read only when FwVersion enables
		/// them; otherwise they keep their previous values.
		/// </summary>
		private void UpdateAnwenderparameter() {
			for( int i = 0; i < 2; i++ ) {

				SetSchaltpunktEin( i, SioBytes2Short( Rohdaten_Anwenderparameter,	(int)ANWENDER_PARAMETER_LIST.SchaltpunktEin + i ) );
				SetSchaltpunktAus( i, SioBytes2Short( Rohdaten_Anwenderparameter,	(int)ANWENDER_PARAMETER_LIST.SchaltpunktAus + i ) );
				SetSchaltpunktDelay( i, SioBytes2Short( Rohdaten_Anwenderparameter,	(int)ANWENDER_PARAMETER_LIST.Schaltpunkt_Delay + i ) );
				SetSchaltfunktion( i, (SCHALTFUNKTION_LIST) SioBytes2Short( Rohdaten_Anwenderparameter,	(int)ANWENDER_PARAMETER_LIST.Schaltfunktion + i ) );

				SetUserMessbereichAnfang( i, SioBytes2Short( Rohdaten_Anwenderparameter,	(int)ANWENDER_PARAMETER_LIST.UserMessbereichAnfang + i ) );
				SetUserMessbereichEnde( i, SioBytes2Short( Rohdaten_Anwenderparameter,	(int)ANWENDER_PARAMETER_LIST.UserMessbereichEnde + i ) );
				SetUserEinheit( i,(EINHEITEN_LIST)SioBytes2Short( Rohdaten_Anwenderparameter,	(int)ANWENDER_PARAMETER_LIST.UserEinheit + i ) );
				SetOffsetkorrektur( i, SioBytes2Short( Rohdaten_Anwenderparameter,	(int)ANWENDER_PARAMETER_LIST.OffsetKorerektur + i ) );
				SetSpannekorrektur( i, SioBytes2Short( Rohdaten_Anwenderparameter,	(int)ANWENDER_PARAMETER_LIST.SpanneKorrektur + i ) );
				SetDamping( i, SioBytes2Short( Rohdaten_Anwenderparameter,	(int)ANWENDER_PARAMETER_LIST.Damping + i ) );

				SetDAC_GrenzMin( i, SioBytes2Short( Rohdaten_Anwenderparameter,	(int)ANWENDER_PARAMETER_LIST.DAC_GrenzMin + i ) );
				SetDAC_GrenzMax( i, SioBytes2Short( Rohdaten_Anwenderparameter,	(int)ANWENDER_PARAMETER_LIST.DAC_GrenzMax + i ) );
				SetDAC_Error( i, SioBytes2Short( Rohdaten_Anwenderparameter,	(int)ANWENDER_PARAMETER_LIST.DAC_Error + i ) );
				SetNullpunkt( i, SioBytes2Short( Rohdaten_Anwenderparameter,	(int)ANWENDER_PARAMETER_LIST.Nullpunkt + i ) );

				SetFunktion( i, SioBytes2Short( Rohdaten_Anwenderparameter,	(int)ANWENDER_PARAMETER_LIST.Funktion + i )); 
			}
			// The four thresholds come from two two-entry fields: index 0 of each array from a
			// field's first entry and index 1 from the entry after it.
			SetFarbumschaltung( FARB_UMSCHALTUNG.ROT_GELB, SioBytes2Short( Rohdaten_Anwenderparameter,	(int)ANWENDER_PARAMETER_LIST.Gelb_Rot_Umschaltung ) );
			SetFarbumschaltung( FARB_UMSCHALTUNG.GELB_GRUEN, SioBytes2Short( Rohdaten_Anwenderparameter,	(int)ANWENDER_PARAMETER_LIST.Gruen_Gelb_Umschaltung ) );
			SetFarbumschaltung( FARB_UMSCHALTUNG.GRUEN_GELB, SioBytes2Short( Rohdaten_Anwenderparameter,	(int)ANWENDER_PARAMETER_LIST.Gruen_Gelb_Umschaltung + 1 ) );
			SetFarbumschaltung( FARB_UMSCHALTUNG.GELB_ROT, SioBytes2Short( Rohdaten_Anwenderparameter,	(int)ANWENDER_PARAMETER_LIST.Gelb_Rot_Umschaltung + 1 ) );

			Hintergrundbeleuchtung = (HINTERGRUNDFARBE_LIST)SioBytes2Short( Rohdaten_Anwenderparameter,	(int)ANWENDER_PARAMETER_LIST.Hintergrundfarbe );

			Password = SioBytes2Short( Rohdaten_Anwenderparameter,	(int)ANWENDER_PARAMETER_LIST.Password );
			DisplayTime = SioBytes2Short( Rohdaten_Anwenderparameter,	(int)ANWENDER_PARAMETER_LIST.DisplayTime );

			LCD_Kontrast = SioBytes2Short( Rohdaten_Anwenderparameter,	(int)ANWENDER_PARAMETER_LIST.Kontrast );
			Limit = (SioBytes2Short( Rohdaten_Anwenderparameter,	(int)ANWENDER_PARAMETER_LIST.Limit ) != 0);
			LCD_Hysterese = SioBytes2Short( Rohdaten_Anwenderparameter,	(int)ANWENDER_PARAMETER_LIST.LCD_Hysterese );
			LCD_Delay = SioBytes2Short( Rohdaten_Anwenderparameter,	(int)ANWENDER_PARAMETER_LIST.LCD_Delay );
			DisplayMode = (SioBytes2Short( Rohdaten_Anwenderparameter,	(int)ANWENDER_PARAMETER_LIST.DisplayMode ) != 0);
			Channel2_Show = SioBytes2Short( Rohdaten_Anwenderparameter,	(int)ANWENDER_PARAMETER_LIST.Channel2Show );
			channelDisplay = SioBytes2Short( Rohdaten_Anwenderparameter,	(int)ANWENDER_PARAMETER_LIST.ChannelDisplay );

			// Ten entries give twenty characters, which the Beschreibung setter cuts to nineteen.
			Beschreibung = SioBytes2String( Rohdaten_Anwenderparameter,	(int)ANWENDER_PARAMETER_LIST.Beschreibung, 10 );
			FreierMessbereichAnfang = SioBytes2Short( Rohdaten_Anwenderparameter,	(int)ANWENDER_PARAMETER_LIST.FreierMessbereichAnfang );
			FreierMessbereichEnde = SioBytes2Short( Rohdaten_Anwenderparameter,	(int)ANWENDER_PARAMETER_LIST.FreierMessbereichEnde );
			FreierMessbereichNachkomma = SioBytes2Short( Rohdaten_Anwenderparameter,	(int)ANWENDER_PARAMETER_LIST.FreierMessbereichNachkomma );
			FreierMessbereichEinheit = SioBytes2String( Rohdaten_Anwenderparameter,	(int)ANWENDER_PARAMETER_LIST.FreierMessbereichEinheit, 3 );
			KontaktZuordnung = (KONTAKT_ZUORDNUNG_LIST)SioBytes2Short( Rohdaten_Anwenderparameter,	(int)ANWENDER_PARAMETER_LIST.KontaktZuordnung );

			// The setter always yields six characters, so this cut to four is padded back to six
			// by the setter.
			if( FreierMessbereichEinheit.Length > 4 ) {
				FreierMessbereichEinheit = FreierMessbereichEinheit.Substring(0,4);
			}

			if( FwVersion.IsEnableDichtekorrektur() ) {
				DichteKorrekturAnfang = SioBytes2Short( Rohdaten_Anwenderparameter,	(int)ANWENDER_PARAMETER_LIST.DichteKorrekturAnfang ); 
				DichteKorrekturEnde = SioBytes2Short( Rohdaten_Anwenderparameter,	(int)ANWENDER_PARAMETER_LIST.DichteKorrekturEnde );
				DichteKorrekturTyp = (DICHTE_KORREKTUR_TYP)SioBytes2Short( Rohdaten_Anwenderparameter,	(int)ANWENDER_PARAMETER_LIST.DichteKorrekturTyp );
				ZuordnungAnalogausgang2 = (ZUORDNUNG_AUSGANG2_LIST)SioBytes2Short( Rohdaten_Anwenderparameter,	(int)ANWENDER_PARAMETER_LIST.ZuordnungAnalogausgang2 );
			}

			// Without six-digit display support, the free range keeps at most four decimals.
			if( ! FwVersion.IsEnable6stelligeAnzeige() ) {
				FreierMessbereichNachkomma = Math.Min( 4, FreierMessbereichNachkomma );
			}

			// All MAX_TAB_COUNT pairs are read whatever TabCount says; pair i sits at entry
			// TabEntry + 2i for ist and TabEntry + 2i + 1 for soll.
			TabCount = SioBytes2Short( Rohdaten_Anwenderparameter,	(int)ANWENDER_PARAMETER_LIST.TabCount );
			for( int i = 0; i < MAX_TAB_COUNT; i++ ) {
				int ist =  SioBytes2Short( Rohdaten_Anwenderparameter, (int)ANWENDER_PARAMETER_LIST.TabEntry + i * 2 );
				int soll =  SioBytes2Short( Rohdaten_Anwenderparameter, (int)ANWENDER_PARAMETER_LIST.TabEntry + i * 2 + 1 );
				SetTabEntry(i, ist, soll);
			}
			if( FwVersion.IsEnableMenuLanguage() ) {
				MenuLanguage = SioBytes2Short( Rohdaten_Anwenderparameter,	(int)ANWENDER_PARAMETER_LIST.MenuLanguage ); 
			}
		}

		/// <summary>
		/// Reads three 32-bit counters from entries 0, 2 and 4.
		/// </summary>
		private void UpdateBetriebszaehler() {
			Betriebsstunden = SioBytes2ULong( Rohdaten_Betriebszaehler, (int)BETRIEBSZAEHLER_LIST.BetriebsStunden );
			SetRelaisCounter( 0, SioBytes2ULong( Rohdaten_Betriebszaehler, (int)BETRIEBSZAEHLER_LIST.RelaisCounter ) );
			SetRelaisCounter( 1, SioBytes2ULong( Rohdaten_Betriebszaehler, (int)BETRIEBSZAEHLER_LIST.RelaisCounter + 2 ) );
		}
		
		/// <summary>
		/// Encodes the fields into the chosen raw buffer, writing only the entries each field owns;
		/// other bytes keep what the last received frame put there.
		/// </summary>
		public void GetFormularData(SIO_RANGE_LIST range)
		{
			switch( range )
			{
				case SIO_RANGE_LIST.WERKSPARAMETER	:	GetFormularWerksparameter();	break;
				case SIO_RANGE_LIST.ANWENDERPARAMETER	:	GetFormularAnwenderparameter();	break;
				case SIO_RANGE_LIST.BETRIEBSZAEHLER	:	GetFormularBetriebszaehler();	break;
			}
		}

		/// <summary>
		/// Writes the same entry layout that UpdateWerksparameter reads, so a decode followed by an
		/// encode reproduces the fields that were clamped.
		/// </summary>
		private void GetFormularWerksparameter() {
			String2SioBytes( G_Kennung, ref Local_Rohdaten_Werksabgleich, (int)WERKS_PARAMETER_LIST.G_Kennung, 5 );
			string str = FormatSeriennummer(Seriennummer);
			String2SioBytes( str, ref Local_Rohdaten_Werksabgleich, (int)WERKS_PARAMETER_LIST.Seriennummer, 7 );
			Short2Siobytes( (short)InputTyp, ref Local_Rohdaten_Werksabgleich, (int)WERKS_PARAMETER_LIST.InputTyp );
			for( int i = 0; i < 5; i++) {
				Short2Siobytes( (short)GetADC( 0, i ), ref Local_Rohdaten_Werksabgleich, 	(int)WERKS_PARAMETER_LIST.ADC_ABGL_P1 + i );
			}
			for( int i = 0; i < 5; i++) {
				Short2Siobytes( (short)GetADC( 1, i ), ref Local_Rohdaten_Werksabgleich, 	(int)WERKS_PARAMETER_LIST.ADC_ABGL_P2 + i );
			}
			for( int i = 0; i < 2; i++ ) {
				Short2Siobytes( (short)GetDAC_I( i ), ref Local_Rohdaten_Werksabgleich, 	(int)WERKS_PARAMETER_LIST.DAC_I_ABGL + i );
				Short2Siobytes( (short)GetDAC_U( i ), ref Local_Rohdaten_Werksabgleich, 	(int)WERKS_PARAMETER_LIST.DAC_U_ABGL + i );
				Short2Siobytes( (short)GetDAC2( i ), ref Local_Rohdaten_Werksabgleich, 	(int)WERKS_PARAMETER_LIST.DAC_2_ABGL + i );
				Short2Siobytes( (short)GetNachkomma( i ), ref Local_Rohdaten_Werksabgleich,	(int)WERKS_PARAMETER_LIST.Nachkomma + i );
				Short2Siobytes( (short)GetMbAnfang( i ), ref Local_Rohdaten_Werksabgleich, 	(int)WERKS_PARAMETER_LIST.MB_ANF + i );
				Short2Siobytes( (short)GetMbEnde( i ), ref Local_Rohdaten_Werksabgleich, 	(int)WERKS_PARAMETER_LIST.MB_END + i );
				Short2Siobytes( (short)GetGrundEinheit( i ), ref Local_Rohdaten_Werksabgleich, 	(int)WERKS_PARAMETER_LIST.GrundEinheit + i );
				Short2Siobytes( (short)GetOutput( i ), ref Local_Rohdaten_Werksabgleich, 	(int)WERKS_PARAMETER_LIST.Output + i );
			}
			Short2Siobytes( (short)TK_Offset, ref Local_Rohdaten_Werksabgleich, 	(int)WERKS_PARAMETER_LIST.TK_Offset );
			Short2Siobytes( (short)TK_Spanne, ref Local_Rohdaten_Werksabgleich, 	(int)WERKS_PARAMETER_LIST.TK_Spanne );
			Short2Siobytes( (short)TK_OC2, ref Local_Rohdaten_Werksabgleich, 	(int)WERKS_PARAMETER_LIST.TK_OC2 );
			Short2Siobytes( (short)OC2, ref Local_Rohdaten_Werksabgleich, 	(int)WERKS_PARAMETER_LIST.OC2 );
			Short2Siobytes( (short)(KontakteEnable?1:0), ref Local_Rohdaten_Werksabgleich, 	(int)WERKS_PARAMETER_LIST.KontakteEnable );
			Short2Siobytes( (short)FeuchteSensor, ref Local_Rohdaten_Werksabgleich, 	(int)WERKS_PARAMETER_LIST.FeuchteTransmitterTyp );
		}

		/// <summary>
		/// Optional fields are written only when the firmware enables them; otherwise those entries
		/// stay as they were received.
		/// </summary>
		private void GetFormularAnwenderparameter() {
			for( int i = 0; i < 2; i++ ) {
				Short2Siobytes( (short)GetSchaltpunktEin(i), ref Local_Rohdaten_Anwenderparameter, 	(int)ANWENDER_PARAMETER_LIST.SchaltpunktEin + i );
				Short2Siobytes( (short)GetSchaltpunktAus(i), ref Local_Rohdaten_Anwenderparameter, 		(int)ANWENDER_PARAMETER_LIST.SchaltpunktAus + i );
				Short2Siobytes( (short)GetSchaltpunktDelay(i), ref Local_Rohdaten_Anwenderparameter, 	(int)ANWENDER_PARAMETER_LIST.Schaltpunkt_Delay + i );
				Short2Siobytes( (short)GetSchaltfunktion(i), ref Local_Rohdaten_Anwenderparameter, 	(int)ANWENDER_PARAMETER_LIST.Schaltfunktion + i );

				Short2Siobytes( (short)GetUserMessbereichAnfang(i), ref Local_Rohdaten_Anwenderparameter, 	(int)ANWENDER_PARAMETER_LIST.UserMessbereichAnfang + i );
				Short2Siobytes( (short)GetUserMessbereichEnde(i), ref Local_Rohdaten_Anwenderparameter, 	(int)ANWENDER_PARAMETER_LIST.UserMessbereichEnde + i );
				Short2Siobytes( (short)GetUserEinheit(i), ref Local_Rohdaten_Anwenderparameter, 	(int)ANWENDER_PARAMETER_LIST.UserEinheit + i );
				Short2Siobytes( (short)GetOffsetkorrektur(i), ref Local_Rohdaten_Anwenderparameter, 		(int)ANWENDER_PARAMETER_LIST.OffsetKorerektur + i );
				Short2Siobytes( (short)GetSpannekorrektur(i), ref Local_Rohdaten_Anwenderparameter, 		(int)ANWENDER_PARAMETER_LIST.SpanneKorrektur + i );
				Short2Siobytes( (short)GetDamping(i), ref Local_Rohdaten_Anwenderparameter, 	(int)ANWENDER_PARAMETER_LIST.Damping + i );

				Short2Siobytes( (short)GetDAC_GrenzMin(i), ref Local_Rohdaten_Anwenderparameter, 	(int)ANWENDER_PARAMETER_LIST.DAC_GrenzMin + i );
				Short2Siobytes( (short)GetDAC_GrenzMax(i), ref Local_Rohdaten_Anwenderparameter, 	(int)ANWENDER_PARAMETER_LIST.DAC_GrenzMax + i );
				Short2Siobytes( (short)GetDAC_Error(i), ref Local_Rohdaten_Anwenderparameter, 	(int)ANWENDER_PARAMETER_LIST.DAC_Error + i );
				Short2Siobytes( (short)GetNullpunkt(i), ref Local_Rohdaten_Anwenderparameter, 	(int)ANWENDER_PARAMETER_LIST.Nullpunkt + i );

				Short2Siobytes( (short)GetFunktion(i), ref Local_Rohdaten_Anwenderparameter, 	(int)ANWENDER_PARAMETER_LIST.Funktion + i );
			}
			
			// Each array index returns to the entry it was read from, so UpdateAnwenderparameter
			// and this method round-trip the four thresholds.
			Short2Siobytes( (short)GetFarbumschaltung( FarbwechselDoc.FARB_UMSCHALTUNG.ROT_GELB ), ref Local_Rohdaten_Anwenderparameter, 	(int)ANWENDER_PARAMETER_LIST.Gelb_Rot_Umschaltung );
			Short2Siobytes( (short)GetFarbumschaltung( FarbwechselDoc.FARB_UMSCHALTUNG.GELB_GRUEN ), ref Local_Rohdaten_Anwenderparameter, 	(int)ANWENDER_PARAMETER_LIST.Gruen_Gelb_Umschaltung );
			Short2Siobytes( (short)GetFarbumschaltung( FarbwechselDoc.FARB_UMSCHALTUNG.GRUEN_GELB ), ref Local_Rohdaten_Anwenderparameter, 	(int)ANWENDER_PARAMETER_LIST.Gruen_Gelb_Umschaltung + 1 );
			Short2Siobytes( (short)GetFarbumschaltung( FarbwechselDoc.FARB_UMSCHALTUNG.GELB_ROT ), ref Local_Rohdaten_Anwenderparameter, 	(int)ANWENDER_PARAMETER_LIST.Gelb_Rot_Umschaltung + 1 );

			Short2Siobytes( (short)Hintergrundbeleuchtung, ref Local_Rohdaten_Anwenderparameter, 	(int)ANWENDER_PARAMETER_LIST.Hintergrundfarbe );

			Short2Siobytes( (short)Password, ref Local_Rohdaten_Anwenderparameter, 	(int)ANWENDER_PARAMETER_LIST.Password );
			Short2Siobytes( (short)DisplayTime, ref Local_Rohdaten_Anwenderparameter, 	(int)ANWENDER_PARAMETER_LIST.DisplayTime );

			Short2Siobytes( (short)LCD_Kontrast, ref Local_Rohdaten_Anwenderparameter, 	(int)ANWENDER_PARAMETER_LIST.Kontrast );
			Short2Siobytes( (short)(Limit?1:0), ref Local_Rohdaten_Anwenderparameter, 	(int)ANWENDER_PARAMETER_LIST.Limit );
			Short2Siobytes( (short)LCD_Hysterese, ref Local_Rohdaten_Anwenderparameter, 	(int)ANWENDER_PARAMETER_LIST.LCD_Hysterese );
			Short2Siobytes( (short)LCD_Delay, ref Local_Rohdaten_Anwenderparameter, 	(int)ANWENDER_PARAMETER_LIST.LCD_Delay );
			Short2Siobytes( (short)(DisplayMode?1:0), ref Local_Rohdaten_Anwenderparameter, 	(int)ANWENDER_PARAMETER_LIST.DisplayMode );
			Short2Siobytes( (short)Channel2_Show, ref Local_Rohdaten_Anwenderparameter, 	(int)ANWENDER_PARAMETER_LIST.Channel2Show );
			Short2Siobytes( (short)channelDisplay, ref Local_Rohdaten_Anwenderparameter, 	(int)ANWENDER_PARAMETER_LIST.ChannelDisplay );

			String2SioBytes( Beschreibung, ref Local_Rohdaten_Anwenderparameter, 	(int)ANWENDER_PARAMETER_LIST.Beschreibung, 10 );
			Short2Siobytes( (short)FreierMessbereichAnfang, ref Local_Rohdaten_Anwenderparameter, 	(int)ANWENDER_PARAMETER_LIST.FreierMessbereichAnfang );
			Short2Siobytes( (short)FreierMessbereichEnde, ref Local_Rohdaten_Anwenderparameter, 	(int)ANWENDER_PARAMETER_LIST.FreierMessbereichEnde );
			Short2Siobytes( (short)FreierMessbereichNachkomma, ref Local_Rohdaten_Anwenderparameter, 	(int)ANWENDER_PARAMETER_LIST.FreierMessbereichNachkomma );
			String2SioBytes( FreierMessbereichEinheit, ref Local_Rohdaten_Anwenderparameter, 	(int)ANWENDER_PARAMETER_LIST.FreierMessbereichEinheit, 3 );
			Short2Siobytes( (short)KontaktZuordnung, ref Local_Rohdaten_Anwenderparameter, 	(int)ANWENDER_PARAMETER_LIST.KontaktZuordnung );

			if( FwVersion.IsEnableDichtekorrektur() ) {
				Short2Siobytes( (short)DichteKorrekturAnfang, ref Local_Rohdaten_Anwenderparameter, 	(int)ANWENDER_PARAMETER_LIST.DichteKorrekturAnfang );
				Short2Siobytes( (short)DichteKorrekturEnde, ref Local_Rohdaten_Anwenderparameter, 	(int)ANWENDER_PARAMETER_LIST.DichteKorrekturEnde );
				Short2Siobytes( (short)DichteKorrekturTyp, ref Local_Rohdaten_Anwenderparameter, 	(int)ANWENDER_PARAMETER_LIST.DichteKorrekturTyp );
				Short2Siobytes( (short)ZuordnungAnalogausgang2, ref Local_Rohdaten_Anwenderparameter, 	(int)ANWENDER_PARAMETER_LIST.ZuordnungAnalogausgang2 );
			}

			// Writes all MAX_TAB_COUNT pairs, including those beyond TabCount.
			Short2Siobytes( (short)TabCount, ref Local_Rohdaten_Anwenderparameter, 	(int)ANWENDER_PARAMETER_LIST.TabCount );
			for( int i = 0; i < MAX_TAB_COUNT; i++ ) {
				int soll, ist;
				GetTabEntry(i, out ist, out soll);
				Short2Siobytes( (short)ist, ref Local_Rohdaten_Anwenderparameter, 	(int)ANWENDER_PARAMETER_LIST.TabEntry + i * 2 );
				Short2Siobytes( (short)soll, ref Local_Rohdaten_Anwenderparameter, 	(int)ANWENDER_PARAMETER_LIST.TabEntry + i * 2 + 1 );
			}

			if( FwVersion.IsEnableMenuLanguage() ) {
				Short2Siobytes( (short)MenuLanguage, ref Local_Rohdaten_Anwenderparameter, 	(int)ANWENDER_PARAMETER_LIST.MenuLanguage );
			}
		}

		public void GetFormularBetriebszaehler() {
			uLong2Siobytes( Betriebsstunden, ref Local_Rohdaten_Betriebszaehler, (int)BETRIEBSZAEHLER_LIST.BetriebsStunden );
			uLong2Siobytes( GetRelaisCounter(0), ref Local_Rohdaten_Betriebszaehler, (int)BETRIEBSZAEHLER_LIST.RelaisCounter);
			uLong2Siobytes( GetRelaisCounter(1), ref Local_Rohdaten_Betriebszaehler, (int)BETRIEBSZAEHLER_LIST.RelaisCounter + 2 );
		}

		/// <summary>
		/// Puts two ASCII '0' bytes in front, then 256 buffer bytes, which are entries 0 to 63;
		/// tx_bytes must hold at least 258 bytes.
		/// </summary>
		public void	RohdatenWerksabgleich2SioString( ref byte[] tx_bytes ) {
			tx_bytes[0] = 0x30;
			tx_bytes[1] = 0x30;
			for( int i = 0; i != 256;  i++ ) {
				tx_bytes[i + 2] = Rohdaten_Werksabgleich[i];
			}
			return;
		}

		/// <summary>
		/// The 564 bytes are entries 0 to 140 of the user layout; tx_bytes must hold at least 566
		/// bytes.
		/// </summary>
		public void	RohdatenAnwenderparameter2SioString( ref byte[] tx_bytes ){
			tx_bytes[0] = 0x30;
			tx_bytes[1] = 0x30;
			for( int i = 0; i != 564;  i++ ){
				tx_bytes[i + 2] = Rohdaten_Anwenderparameter[i];
			}
			return;
		}

		/// <summary>
		/// The 24 bytes are the six counter entries; tx_bytes must hold at least 26 bytes.
		/// </summary>
		public void	RohdatenBetriebszaehler2SioString( ref byte[] tx_bytes ){
			tx_bytes[0] = 0x30;
			tx_bytes[1] = 0x30;
			for( int i = 0; i != 24;  i++ ){
				tx_bytes[i + 2] = Rohdaten_Betriebszaehler[i];
			}
			return;
		}


		//-----------------------------------------
		// Einheitenumrechnung  
		private ANZEIGE_MODE_LIST GetAnzeigeMode( int kanal ) {
			// A PROZENT user unit takes priority over the function, so a percent channel with a
			// non-linear function still uses percent mode.
			if( GetUserEinheit(kanal) == EINHEITEN_LIST.PROZENT ) {
				return ANZEIGE_MODE_LIST.ProzentAnzeige;
			} else {
				if( GetFunktion( kanal )!= (int)FarbwechselFunktion.Linear) {
					return ANZEIGE_MODE_LIST.FreierMessbereich;
				} else {
					return ANZEIGE_MODE_LIST.MesswertAnzeige;
				}
			}
		}

		/// <summary>
		/// Unit text for the channel's display mode: the table text for plain measuring values, "%"
		/// in percent mode, and up to four characters of the free unit, which can include '\0'
		/// padding.
		/// </summary>
		public string GetEinheitString( int index ) {
			string einheit_str = "";
			switch( GetAnzeigeMode( index ) ) {
				case ANZEIGE_MODE_LIST.MesswertAnzeige:	
					einheit_str = EINHEITEN_TAB[(int)GetUserEinheit(index)].text;	
					break;
				case ANZEIGE_MODE_LIST.ProzentAnzeige:	
					einheit_str = "%";	
					break;
				case ANZEIGE_MODE_LIST.FreierMessbereich :	
					einheit_str = FreierMessbereichEinheit.Substring(0, Math.Min( FreierMessbereichEinheit.Length, 4 ) );	
					break;

			}
			return einheit_str;
		}

		/// <summary>
		/// Always the table text of the user unit, whatever the display mode.
		/// </summary>
		public string GetDruckEinheitString( int index ) {
			return EINHEITEN_TAB[(int)GetUserEinheit(index)].text;
		}

		/// <summary>
		/// When the contacts are split and kanal is 1, or P2 drives both contacts, channel 1's unit
		/// is used; every other case uses channel 0's.
		/// </summary>
		public string GetSchaltpunktEinheitString( int kanal ) {
			if( (KontaktZuordnung == KONTAKT_ZUORDNUNG_LIST.P1_steuert_R1__P2_steuert_R2 && kanal == 1 ) 
				|| KontaktZuordnung == KONTAKT_ZUORDNUNG_LIST.P2_steuert_R1_und_R2 ) {
				return GetEinheitString(1);
			}
			return GetEinheitString(0);
		}

		/// <summary>
		/// Maps a norm value linearly as (norm - NORM_MIN) × span / (NORM_MAX - NORM_MIN), adds the
		/// range start unless OFFSET is given, then divides by the decimal divisor. The range comes
		/// from GetMessbereich, from 0..1000 with one decimal in percent mode, or from the free
		/// range. CalcNorm2Anz divides by NORM_MAX instead of the full norm span.
		/// </summary>
		public double GetNorm2Messwert( NORM2ANZ_OPTION_LIST option, int kanal, int normWert ) {
			double scale_min = 0;
			double scale_max = 100;
			int nachkomma = 0;
			switch( GetAnzeigeMode(kanal) ) {
				case ANZEIGE_MODE_LIST.MesswertAnzeige:
					scale_min = GetMbAnfang(kanal);
					scale_max = GetMbEnde( kanal );
					nachkomma = GetNachkomma( kanal );
					// Overwrites the three values assigned just before; only GetMessbereich's
					// results are used.
					GetMessbereich( kanal, out scale_min, out scale_max, out nachkomma );
					break;
				case ANZEIGE_MODE_LIST.ProzentAnzeige:
					scale_min = 0;
					scale_max = 1000;
					nachkomma = 1;
					break;

				case ANZEIGE_MODE_LIST.FreierMessbereich :
					scale_min = FreierMessbereichAnfang;
					scale_max = FreierMessbereichEnde;
					nachkomma = FreierMessbereichNachkomma;
					break;
			}
			double teiler = Utils.Nachkomma2Teiler(nachkomma );
			double val_temp;

			val_temp = (normWert - NORM_MIN);
			val_temp *= (scale_max - scale_min);
			val_temp /= (NORM_MAX - NORM_MIN);
			// Leaving out the range start makes the result a distance within the span.
			if( option != NORM2ANZ_OPTION_LIST.OFFSET )
			{
				val_temp += scale_min;
			}
			return val_temp / teiler;
		}
		//-----------------------------------------


		public bool IsOutputSpannung( int kanal )  {
			OUTPUT_TYP_LIST output = GetOutput(  kanal );
			if( output == OUTPUT_TYP_LIST.U_0_10V || 
				output == OUTPUT_TYP_LIST.U_05_45V ||
				output == OUTPUT_TYP_LIST.U_1_5V ) {
				return true;
			}
			return false;
		}

		public bool IsMessungDual( ) {
			if( InputTyp == (int)GERÄTE_TYP_LIST.EA14Z_0_10V || 
				InputTyp == (int)GERÄTE_TYP_LIST.EA14Z_0_20MA || 
				InputTyp == (int)GERÄTE_TYP_LIST.EA14Z_4_20MA || 
				InputTyp == (int)GERÄTE_TYP_LIST.FT61 ||
				InputTyp == (int)GERÄTE_TYP_LIST.DE44
				) {
				return true;
			}
			return false;
		}

		public bool IsInputDual( ) {
			if( InputTyp == (int)GERÄTE_TYP_LIST.DE39 || 
				InputTyp == (int)GERÄTE_TYP_LIST.EA14D_0_10V || 
				InputTyp == (int)GERÄTE_TYP_LIST.EA14D_0_20MA ||
				InputTyp == (int)GERÄTE_TYP_LIST.EA14D_4_20MA  ||
				InputTyp == (int)GERÄTE_TYP_LIST.FT61 ||
				InputTyp == (int)GERÄTE_TYP_LIST.EA14Z_0_10V || 
				InputTyp == (int)GERÄTE_TYP_LIST.EA14Z_0_20MA || 
				InputTyp == (int)GERÄTE_TYP_LIST.EA14Z_4_20MA ||
				InputTyp == (int)GERÄTE_TYP_LIST.DE44 ) { return true; }
			return false;
		}


		public bool IsInputTriple( ) {
			if(	InputTyp == (int)GERÄTE_TYP_LIST.DE39 || 
				InputTyp == (int)GERÄTE_TYP_LIST.EA14D_0_10V || 
				InputTyp == (int)GERÄTE_TYP_LIST.EA14D_0_20MA ||
				InputTyp == (int)GERÄTE_TYP_LIST.EA14D_4_20MA  ||
				InputTyp == (int)GERÄTE_TYP_LIST.EA14Z_0_10V || 
				InputTyp == (int)GERÄTE_TYP_LIST.EA14Z_0_20MA || 
				InputTyp == (int)GERÄTE_TYP_LIST.EA14Z_4_20MA
				) { return true; }
			return false;
		}

		public bool IsMessbereichBipolar() {
			if(	InputTyp == (int)GERÄTE_TYP_LIST.DE39 || 
				InputTyp == (int)GERÄTE_TYP_LIST.EA14D_0_10V || 
				InputTyp == (int)GERÄTE_TYP_LIST.EA14D_0_20MA ||
				InputTyp == (int)GERÄTE_TYP_LIST.EA14D_4_20MA ) { return true; }
			return false;
		}

		public bool IsInputSingleP( ) {
			if( InputTyp == (int)GERÄTE_TYP_LIST.EA14F_0_10V || 
				InputTyp == (int)GERÄTE_TYP_LIST.EA14F_0_20MA || 
				InputTyp == (int)GERÄTE_TYP_LIST.EA14F_4_20MA ||
				InputTyp == (int)GERÄTE_TYP_LIST.EA14M_0_10V || 
				InputTyp == (int)GERÄTE_TYP_LIST.EA14M_0_20MA || 
				InputTyp == (int)GERÄTE_TYP_LIST.EA14M_4_20MA ) { return true; }
			return false;
		}

		public bool IsInputFeuchte() {
			if( InputTyp == (int)GERÄTE_TYP_LIST.FT61 ) { return true; }
			return false;
		}

		public bool IsDichteKorrekturEnable() {
			return (InputTyp == (int)GERÄTE_TYP_LIST.EA14Z_0_10V || 
				InputTyp == (int)GERÄTE_TYP_LIST.EA14Z_0_20MA || 
				InputTyp == (int)GERÄTE_TYP_LIST.EA14Z_4_20MA) && FwVersion.IsEnableDichtekorrektur();
		}

		public bool IsZuordnungAusgangs2Enable( ) {
			return (InputTyp == (int)GERÄTE_TYP_LIST.DE39 ||
				InputTyp == (int)GERÄTE_TYP_LIST.EA14D_0_10V || 
				InputTyp == (int)GERÄTE_TYP_LIST.EA14D_0_20MA ||
				InputTyp == (int)GERÄTE_TYP_LIST.EA14D_4_20MA ) && FwVersion.IsEnableZuordnungAusgang2() ;
		}


		
		/// <summary>
		/// Maps a norm value onto the free measuring range as (value - NORM_MIN) × (Ende - Anfang)
		/// / (NORM_MAX - NORM_MIN) + Anfang, then divides by the free range's divisor.
		/// </summary>
		public double Norm2TabSollwert( int value ) {
			double temp = (value - NORM_MIN); 
			double teiler = Utils.Nachkomma2Teiler( FreierMessbereichNachkomma );
			temp *= FreierMessbereichEnde - FreierMessbereichAnfang;
			temp /= NORM_MAX - NORM_MIN;
			temp += FreierMessbereichAnfang;
			temp /= teiler;
			return temp;
		}


		/// <summary>
		/// With extended range the limits are the switch-point limits, which reach half a span
		/// beyond each end; otherwise they are the display values at NORM_MIN and NORM_MAX.
		/// </summary>
		public double GetFarbwechselEingabeGrenzeMin(int kanal) {
			if( FwVersion.IsEnableFarbwechselExtendedRange() )
			{
				return GetSchaltpunktEingabeMin(kanal);
			} else
			{
				int nachkomma;
				return Norm2Anzeige(kanal, (int)NORM_MIN, out nachkomma);
			}
		}

		public double GetFarbwechselEingabeGrenzeMax(int kanal) {
			if(	FwVersion.IsEnableFarbwechselExtendedRange() )
			{
				return GetSchaltpunktEingabeMax(kanal);
			} else
			{
				int nachkomma;
				return Norm2Anzeige(kanal, (int)NORM_MAX, out nachkomma);
			}
		}

		/// <summary>
		/// Converts between the two temperature codes with factor 1.8 and an additive 320: 250 in
		/// GRAD_C gives 250 × 1.8 + 320 = 770, and 770 in GRAD_F gives 250 back. Any other source
		/// code returns the input unchanged.
		/// </summary>
		private double Temperaturumrechnung( EINHEITEN_LIST einheitSource, EINHEITEN_LIST einheitDest, double fvalSource ) {
			double erg = fvalSource;
			if( einheitSource == einheitDest ) { return fvalSource; }
			if( einheitSource == EINHEITEN_LIST.GRAD_C ) {
				erg = fvalSource * 1.8 + 320; 
			}
			if( einheitSource == EINHEITEN_LIST.GRAD_F ) {
				erg = (fvalSource - 320) / 1.8; 
			}
			return erg;
		}

		/// <summary>
		/// Converts a device-unit value into the user unit. The input comes back unchanged when
		/// both units are equal, belong to different categories, or are special units. Temperatures
		/// go through Temperaturumrechnung and other categories through the factor ratio, so 2 bar
		/// shown in mbar becomes 2 × 1000 / 1 = 2000.
		/// </summary>
		private double EinheitenUmrechnung( int kanal, double fval ) {
			EINHEITEN_LIST	anzeigeUserEinheit		= GetUserEinheit(kanal);
			EINHEITEN_LIST	deviceGrundEinheit		= GetGrundEinheit(kanal);
			
			if( anzeigeUserEinheit == deviceGrundEinheit ) {
				return fval;
			}
			EinheitenDefinition def_user_einheit	= EINHEITEN_TAB[(int)anzeigeUserEinheit];
			EinheitenDefinition def_device_einheit	= EINHEITEN_TAB[(int)deviceGrundEinheit];

			if( def_user_einheit.typ != def_device_einheit.typ ) {
				return fval;
			}
			if( def_user_einheit.typ == EinheitenDefinition.EINHEITEN_TYP.EINHEIT_TYP_SONDER ) {
				return fval;
			}
			if( def_user_einheit.typ == EinheitenDefinition.EINHEITEN_TYP.EINHEIT_TYP_TEMPERATUR ) {
				fval = Temperaturumrechnung(deviceGrundEinheit, anzeigeUserEinheit, fval);
			}
			else {
				fval = fval * EINHEITEN_TAB[(int)GetUserEinheit(kanal)].Faktor;
				fval = fval / EINHEITEN_TAB[(int)GetGrundEinheit(kanal)].Faktor;
			}
			return fval;
		}

		/// <summary>
		/// With equal units the factory range and decimals are returned as stored. Otherwise both
		/// ends are converted, and the absolute value of the greater end steers the decimals toward
		/// the 400..4000 band. For example, 50000 with one decimal drops to no decimals and becomes
		/// 5000, while 25 with one decimal ends at three decimals with scale 100, giving 2500.
		/// </summary>
		public void GetMessbereich( int kanal, out double mb_min, out double mb_max, out int nachkomma ) {
			double temp1 = EinheitenUmrechnung( kanal, GetMbAnfang( kanal ) );
			double temp2 = EinheitenUmrechnung( kanal, GetMbEnde( kanal ) );
			double max;
			double teiler=1;
			int nachkomma_ = GetNachkomma(kanal);

			if( GetGrundEinheit(kanal) == GetUserEinheit(kanal ) ) {
				mb_min = GetMbAnfang( kanal );
				mb_max = GetMbEnde( kanal );
				nachkomma =  GetNachkomma( kanal );
				return;
			}
			
			if( temp1 < temp2 ) { max = temp2; } else { max = temp1; }

			// negative Messbereiche
			if( max < 0 ) { max = -max; } 

			// Each step drops one decimal and divides the scale by ten, while the magnitude is
			// above MAX_LCD_MESSWERT and decimals remain.
			for( /**/ ; (max > MAX_LCD_MESSWERT) && (nachkomma_ > 0); ) {
				nachkomma_--;
				max /= 10.0;
				teiler /= 10.0;
			}
			// Then decimals are added, up to three, while the magnitude is below 400.
			for( /**/ ; (max < 400) && (nachkomma_ < 3); ) {
				nachkomma_++;
				max *= 10.0;
				teiler *= 10.0;
			}
			
			temp1 *= teiler;
			temp2 *= teiler;

			// The (int) casts truncate toward zero, so 1234.9 becomes 1234.
			mb_min = (int)(temp1);
			mb_max = (int)(temp2);
			nachkomma = nachkomma_;
		}
		//-------------MessDok------
		public double Anzeige2Norm( NORM2ANZ_OPTION_LIST option, int kanal, double anzeige, out int nachkomma ) {
			// Display range by mode: GetMessbereich divided by its divisor, 0..100 in percent mode
			// (no decimals for FT61, one otherwise), or the free range. CalcAnz2Norm then maps the
			// display value onto the norm scale, and nachkomma is passed through
			// Utils.GetNachkommastellen.
			double scale_min = 0;
			double scale_max = 0;
			int nachkomma_ = 0;
			ANZEIGE_MODE_LIST mode = GetAnzeigeMode(kanal);
			double erg;
			
			if( mode == ANZEIGE_MODE_LIST.MesswertAnzeige ) { 
				GetMessbereich( kanal, out scale_min, out scale_max, out nachkomma_ );
				double teiler = Utils.Nachkomma2Teiler(nachkomma_);
				scale_min = scale_min / teiler;
				scale_max = scale_max / teiler;
			}
			if( mode == ANZEIGE_MODE_LIST.ProzentAnzeige ) {
				if( InputTyp == (int)GERÄTE_TYP_LIST.FT61 ) {
					scale_min = 0;
					scale_max = 100;
					nachkomma_ = 0;
				} else {
					scale_min = 0;
					scale_max = 100;
					nachkomma_ = 1;
				}
			}
			if( mode == ANZEIGE_MODE_LIST.FreierMessbereich ) {
				nachkomma_ = FreierMessbereichNachkomma;
				double teiler = Utils.Nachkomma2Teiler(nachkomma_);
				scale_min = FreierMessbereichAnfang / teiler;
				scale_max = FreierMessbereichEnde / teiler;
			}
			erg = CalcAnz2Norm(option, anzeige, scale_min, scale_max);
			nachkomma = Utils.GetNachkommastellen(nachkomma_);
			return erg;
		}

		public double Anzeige2Norm( int kanal, double anzWert ) {
			int dummy_nachkomma;
			return Anzeige2Norm(NORM2ANZ_OPTION_LIST.NO_OPTION, kanal, anzWert, out dummy_nachkomma);
		}


		public string AnzeigeNorm( int kanal, double anzWert ) {
			return Anzeige2Norm(NORM2ANZ_OPTION_LIST.NO_OPTION, kanal, anzWert);
		}


		public string Anzeige2Norm( NORM2ANZ_OPTION_LIST option, int kanal, double anzWert ) {
			int dummy_nachkomma;
			return Anzeige2Norm(option, kanal, anzWert, out dummy_nachkomma).ToString();
		}

		/// <summary>
		/// Inverse of Anzeige2Norm over the same per-mode display range, with the result rounded to
		/// the mode's decimals before it is returned.
		/// </summary>
		public double Norm2Anzeige( NORM2ANZ_OPTION_LIST option, int kanal, int norm, out int nachkomma ) {
			 double scale_min = 0;
			 double scale_max = 0;
			 int nachkomma_ = 0;

			 ANZEIGE_MODE_LIST mode = GetAnzeigeMode(kanal);
			 if( mode == ANZEIGE_MODE_LIST.MesswertAnzeige ) {  
				 GetMessbereich( kanal, out scale_min, out scale_max, out nachkomma_ );
				 double teiler = Utils.Nachkomma2Teiler(nachkomma_);
				 scale_min = scale_min / teiler;
				 scale_max = scale_max / teiler;
			 }
			 if( mode == ANZEIGE_MODE_LIST.ProzentAnzeige ) {
				if( InputTyp == (int)GERÄTE_TYP_LIST.FT61 ) {
					scale_min = 0;
					scale_max = 100;
					nachkomma_ = 0;
				} else {
					scale_min = 0;
					scale_max = 100;
					nachkomma_ = 1;
				}
			 }
			 if( mode == ANZEIGE_MODE_LIST.FreierMessbereich ) {
				nachkomma_ = FreierMessbereichNachkomma;
				double teiler = Utils.Nachkomma2Teiler(nachkomma_);
				scale_min = FreierMessbereichAnfang / teiler;
				scale_max = FreierMessbereichEnde / teiler;
			 }
			
			 double erg = CalcNorm2Anz(option, norm, scale_min, scale_max);
			 erg = Utils.RoundDouble(erg, nachkomma_);
			 nachkomma = Utils.GetNachkommastellen(nachkomma_); 
			 return erg;
		}

		public double Norm2Anzeige( int kanal, int norm, out int nachkomma ) {
			return Norm2Anzeige(NORM2ANZ_OPTION_LIST.NO_OPTION, kanal, norm, out nachkomma );
		}

		public string Norm2Anzeige( int kanal, int norm ) {
			return Norm2Anzeige(NORM2ANZ_OPTION_LIST.NO_OPTION, kanal, norm );
		}



		/// <summary>
		/// Formats with the decimals Norm2Anzeige reports, so the text matches the display mode.
		/// </summary>
		public string Norm2Anzeige( NORM2ANZ_OPTION_LIST option, int kanal, int norm ) {
			int nachkomma;
			double value = Norm2Anzeige(option, kanal, norm, out nachkomma );
			return FormatMesswert( value, nachkomma );
		}
		//-----------MessBereichDok-
		public double Norm2Messwert( NORM2ANZ_OPTION_LIST option, int kanal, int norm, out int nachkomma ) {

			// Always uses the measuring range from GetMessbereich and ignores percent and
			// free-range modes; nachkomma is the raw decimal count, not passed through
			// GetNachkommastellen.
			double scale_min, scale_max;
			int nachkomma_;
			
			GetMessbereich( kanal, out scale_min, out scale_max, out nachkomma_ );
			double teiler = Utils.Nachkomma2Teiler(nachkomma_);
			scale_min = scale_min / teiler;
			scale_max = scale_max / teiler;

			double erg = CalcNorm2Anz(option, norm, scale_min, scale_max);

			nachkomma = nachkomma_;
			return erg;
		}

		public double Norm2Messwert( int kanal, int norm, out int nachkomma ) {
			return Norm2Messwert(NORM2ANZ_OPTION_LIST.NO_OPTION, kanal, norm, out nachkomma);
		}

		public string Norm2Messwert( int kanal, int norm ) {
			int nachkomma;
			double mw = Norm2Messwert(kanal, norm, out nachkomma );
			return FormatMesswert(mw, nachkomma);
		}

		/// <summary>
		/// The user range ends are themselves norm values. They are converted to measuring values
		/// first, then the input norm is mapped between them, so NORM_MIN gives the start of the
		/// user range.
		/// </summary>
		public double Norm2UserMesswert( NORM2ANZ_OPTION_LIST option, int kanal, int norm, out int nachkomma ) {
			double user_min;
			double user_max;
			int nachkomma_;

			int anfang = GetUserMessbereichAnfang(kanal);
			int ende = GetUserMessbereichEnde(kanal);

			user_min = Norm2Messwert( kanal, anfang, out nachkomma_);
			user_max = Norm2Messwert( kanal, ende, out nachkomma_ );

			double erg = CalcNorm2Anz(option, norm, user_min, user_max);
			nachkomma = nachkomma_;
			return erg;
		}

		public double Norm2UserMesswert( int kanal, int norm, out int nachkomma ) {
			return Norm2UserMesswert(NORM2ANZ_OPTION_LIST.NO_OPTION, kanal, norm, out nachkomma );
		}


		public string Norm2UserMesswert( int kanal, int norm ) {
			int nachkomma;
			double value = Norm2UserMesswert(kanal, norm, out nachkomma);
			return FormatMesswert( value, nachkomma );
		}


		/// <summary>
		/// Inverse of Norm2Messwert over the same range.
		/// </summary>
		public double Messwert2Norm( NORM2ANZ_OPTION_LIST option, int kanal, double mw, out int nachkomma ) {
			double scale_min, scale_max;
			int nachkomma_;

			GetMessbereich( kanal, out scale_min, out scale_max, out nachkomma_ );
			double teiler = Utils.Nachkomma2Teiler(nachkomma_);
			scale_min = scale_min / teiler;
			scale_max = scale_max / teiler;
			double erg = CalcAnz2Norm(option, mw, scale_min, scale_max);
			nachkomma = nachkomma_;
			return erg;
		}

		/// <summary>
		/// Truncates toward zero, while UserMesswert2Norm rounds.
		/// </summary>
		public int Messwert2Norm( int kanal, double mw ) {
			double erg ;
			int nachkomma = 0;
			erg = Messwert2Norm(NORM2ANZ_OPTION_LIST.NO_OPTION, kanal, mw, out nachkomma);
			return (int)(erg);
		}

		/// <summary>
		/// Inverse of Norm2UserMesswert: the measuring value is placed within the user range
		/// converted from its norm ends.
		/// </summary>
		public double UserMesswert2Norm( NORM2ANZ_OPTION_LIST option, int kanal, double mw, out int nachkomma ) {

			double scale_min, scale_max;
			int nachkomma_;

			scale_min = Norm2Messwert( kanal, GetUserMessbereichAnfang(kanal), out nachkomma_ );
			scale_max = Norm2Messwert( kanal, GetUserMessbereichEnde(kanal), out nachkomma_ );

			double erg = CalcAnz2Norm(option, mw, scale_min, scale_max);
			nachkomma = nachkomma_;
			return erg;
		}

		public int UserMesswert2Norm( int kanal, double mw ) {
			double erg;
			int nachkomma = 0;
			erg = UserMesswert2Norm(NORM2ANZ_OPTION_LIST.NO_OPTION, kanal, mw, out nachkomma);
			return (int)(Utils.RoundDouble(erg, 0));
		}

		/// <summary>
		/// Linear map (norm - NORM_MIN) × (max - min) / NORM_MAX, plus min unless OFFSET is given.
		/// It is the exact inverse of CalcAnz2Norm, which multiplies by NORM_MAX and divides by the
		/// span, so a round trip returns the input up to rounding.
		/// </summary>
		private double CalcNorm2Anz(NORM2ANZ_OPTION_LIST option, double normWert, double scale_min, double scale_max)
		{
			double erg = 0;
			erg = (normWert - NORM_MIN);
			erg *= (scale_max - scale_min);
			erg /= NORM_MAX;
			if( option != NORM2ANZ_OPTION_LIST.OFFSET )
			{
				erg += scale_min;
			}
			return erg;
		}

		/// <summary>
		/// With OFFSET the start is not subtracted, so an amount of 0 maps to NORM_MIN and an
		/// amount equal to the span maps to NORM_MAX + NORM_MIN. Equal range ends divide by zero in
		/// double arithmetic and give an infinite or NaN result, not an exception.
		/// </summary>
		private double CalcAnz2Norm(NORM2ANZ_OPTION_LIST option, double anzWert, double scale_min, double scale_max)
		{
			double erg = 0;
			if( option != NORM2ANZ_OPTION_LIST.OFFSET )
			{
				anzWert -= scale_min;
			}
			erg =  anzWert * NORM_MAX;
			erg /= (scale_max - scale_min);
			erg += NORM_MIN;
			return erg;
		}


		private double CalcNorm2Anz(double normWert, double scale_min, double scale_max)
		{
			return CalcNorm2Anz(NORM2ANZ_OPTION_LIST.NO_OPTION, normWert, scale_min, scale_max);
		}



		/// <summary>
		/// Below four decimals, a custom format with dp zeros after the point is used, so dp 2
		/// shows 3.14159 as 3.14. From four decimals on, the value is divided by 10 once per
		/// decimal above three and rounded. The same number of zeros is appended unless the divided
		/// value is exactly 0, so 1234.56 with dp 5 becomes 12.3456, then 12, then "1200".
		/// </summary>
		public string FormatMesswert( double mw, int dp ) {
			string erg = "";
			if( dp < 4 ) {
				string format = "0.";
				for( int i = 0; i < dp; i++ ) {
					format += "0";
				}
				erg = string.Format("{0:" + format + "}", mw);
			} else {
				for( int i = 3; i < dp; i++) {
					mw /= 10.0;
				}
				erg = Math.Round(mw).ToString();
				for( int i = 3; i < dp && mw != 0; i++ ) {
					erg += "0";
				}
			}
			return erg;
		}

		//--------------------------

		public void	InitLinear() {
			// Linear sets every pair to 0, which SetTabEntry clamps into the norm range, and marks
			// the table unused.
			for( int i = 0; i < MAX_TAB_COUNT; i++ ) {
				SetTabEntry( i, 0, 0 );
			}
			TabCount = 0;
		}

		public void	InitRadizierung() {
			// Loads all thirty SqrtTab pairs.
			for( int i = 0; i < MAX_TAB_COUNT; i++ ) {
				SetTabEntry( i, SqrtTab[i].norm_ist, SqrtTab[i].norm_soll );
			}
			TabCount = MAX_TAB_COUNT;
		}

		/// <summary>
		/// Spreads tabCount points evenly over 0..NORM_MAX, with ist equal to soll. Counts above
		/// MAX_TAB_COUNT change nothing, one point lands at 0, and entries past the count keep
		/// their old values.
		/// </summary>
		public void	InitTabelle( int tabCount ) {
			if( tabCount > MAX_TAB_COUNT ) { return; }
			
			TabCount = tabCount;

			{
				int normwert;
				for( int i = 0; i < TabCount; i++ ) {
					normwert = (int)NORM_MAX * i;
					// Adding half the divisor before the integer division rounds to nearest: with
					// four points and i = 1, NORM_MAX + 1 is divided by 3.
					normwert += (TabCount - 1) / 2 ; // Rundung der Division
					normwert = normwert / Math.Max( TabCount - 1, 1 );
					SetTabEntry( i, normwert, normwert );
				}
			}
		}

		/// <summary>
		/// Unknown codes, including the negatives that SetFunktion does not clamp, leave the table
		/// untouched.
		/// </summary>
		public void InitFunktion( int fkt ) {
			if( fkt == (int)FarbwechselFunktion.Linear )		{ InitLinear(); }
			if( fkt == (int)FarbwechselFunktion.Radizierung )	{ InitRadizierung(); }
			if( fkt == (int)FarbwechselFunktion.Tabelle )		{ InitTabelle( TabCount ); }
		}


/// <summary>
/// Laden der Dateien
/// </summary>
/// <param name="fname">Filename</param>
/// <param name="fileVersion">Keine ältere Version als Version Nr</param>
		public bool Load( string fname, int fileVersion ) {
			// Returns false for a missing file, or for a version header below 1000 or above
			// fileVersion.
			if( ! File.Exists(fname) ) { 
				return false;
			}
			using( BinaryReader reader = new BinaryReader(File.Open(fname, FileMode.Open)) ) {
				int version;
				try {
					version = reader.ReadInt32();
					if( ( version < 1000 ) || ( version > fileVersion ) ) {
						reader.Close();
						return false;
					}
				} catch(Exception) {
					reader.Close();
					return false;
				}
				// Fields are read in exactly the order Save writes them and pass through the
				// clamping setters; InputTyp's setter replaces the G_Kennung just read.
				try {
					G_Kennung = reader.ReadString();
					Seriennummer = reader.ReadString();
					InputTyp = reader.ReadInt32();
					for( int i = 0; i < 5; i++) {
						SetADC( 0, i, reader.ReadInt32() );
					}
					for( int i = 0; i < 5; i++) {
						SetADC( 1, i, reader.ReadInt32() );
					}
					for( int i = 0; i < 2; i++ ) {
						SetDAC_I( i, reader.ReadInt32() );
						SetDAC_U( i, reader.ReadInt32() );
						SetDAC2( i,  reader.ReadInt32() );
						SetNachkomma( i,  reader.ReadInt32() );
						SetMbAnfang( i,  reader.ReadInt32() );
						SetMbEnde( i,  reader.ReadInt32() );
						SetGrundEinheit( i, (EINHEITEN_LIST)reader.ReadInt32() );
						SetOutput( i,  (OUTPUT_TYP_LIST)reader.ReadInt32() );
					}
					TK_Offset = reader.ReadInt32() ;
					TK_Spanne = reader.ReadInt32();
					TK_OC2 = reader.ReadInt32();
					OC2 = reader.ReadInt32();
					KontakteEnable = reader.ReadBoolean();

					for( int i = 0; i < 2; i++ ) {
						SetSchaltpunktEin( i, reader.ReadInt32() );
						SetSchaltpunktAus( i, reader.ReadInt32() );
						SetSchaltpunktDelay( i, reader.ReadInt32() );
						SetSchaltfunktion( i, (SCHALTFUNKTION_LIST)reader.ReadInt32() );
						SetUserMessbereichAnfang( i, reader.ReadInt32() );
						SetUserMessbereichEnde( i, reader.ReadInt32() );
						SetUserEinheit( i, (EINHEITEN_LIST)reader.ReadInt32() );
						SetOffsetkorrektur( i, reader.ReadInt32() );
						SetSpannekorrektur( i, reader.ReadInt32() );
						SetDamping( i, reader.ReadInt32() );
						SetDAC_GrenzMin( i, reader.ReadInt32() );
						SetDAC_GrenzMax( i, reader.ReadInt32() );
						SetDAC_Error( i, reader.ReadInt32() );
						SetNullpunkt( i, reader.ReadInt32() );
						SetFunktion( i, reader.ReadInt32() );
					}
					// ROT_GRUEN sets index 0 of both threshold arrays; the next read overwrites
					// the Gruen_Gelb one, so all four values land where Save took them from.
					SetFarbumschaltung( FARB_UMSCHALTUNG.ROT_GRUEN, reader.ReadInt32() );
					SetFarbumschaltung( FARB_UMSCHALTUNG.GELB_GRUEN, reader.ReadInt32() );
					SetFarbumschaltung( FARB_UMSCHALTUNG.GRUEN_GELB, reader.ReadInt32() );
					SetFarbumschaltung( FARB_UMSCHALTUNG.GELB_ROT, reader.ReadInt32() );

					Hintergrundbeleuchtung = (HINTERGRUNDFARBE_LIST)reader.ReadInt32();
					Password = reader.ReadInt32();
					DisplayTime = reader.ReadInt32();

					LCD_Kontrast = reader.ReadInt32();
					Limit = reader.ReadBoolean();
					LCD_Hysterese = reader.ReadInt32();
					LCD_Delay = reader.ReadInt32();
					DisplayMode = reader.ReadBoolean();
					Channel2_Show = reader.ReadInt32();

					Beschreibung = reader.ReadString();
					FreierMessbereichAnfang = reader.ReadInt32();
					FreierMessbereichEnde = reader.ReadInt32();
					FreierMessbereichNachkomma = reader.ReadInt32();
					FreierMessbereichEinheit = reader.ReadString();
					channelDisplay = reader.ReadInt32();
					KontaktZuordnung = (KONTAKT_ZUORDNUNG_LIST)reader.ReadInt32();

					TabCount = reader.ReadInt32();
					for( int i = 0; i < MAX_TAB_COUNT; i++ ) {
						int norm_ist =  reader.ReadInt32();
						int norm_soll =  reader.ReadInt32();
						SetTabEntry(i, norm_ist, norm_soll);
					}
					Betriebsstunden = reader.ReadUInt64();
					for( int i = 0; i < 2; i++ ) {
						SetRelaisCounter( i,  reader.ReadUInt64() );
					}

					// Version gates: 1001 adds device info and firmware, 1002 the density fields
					// and the output-2 assignment, 1003 the humidity sensor, and 1004 the menu
					// language. Older files get the defaults in the else branches. Save always
					// writes every field, so data beyond what a version reads stays unread.
					if( version >= 1001 ) {
						DeviceInfo = reader.ReadString(); 
						FwVersion = new VersionskontrolleFirmware( DeviceInfo );
					} 
					if( version >= 1002 ) {
						DichteKorrekturAnfang = reader.ReadInt32();
						DichteKorrekturEnde = reader.ReadInt32();
						DichteKorrekturTyp = (DICHTE_KORREKTUR_TYP)reader.ReadInt32();
						ZuordnungAnalogausgang2 = (ZUORDNUNG_AUSGANG2_LIST)reader.ReadInt32();
					} else {
						DichteKorrekturAnfang = 1000;
						DichteKorrekturEnde = 1000;
						DichteKorrekturTyp = DICHTE_KORREKTUR_TYP.DEAKTIV;
						ZuordnungAnalogausgang2 = ZUORDNUNG_AUSGANG2_LIST.DELTA_P_FEST;
					}
					if( version >= 1003 ) {
						FeuchteSensor = (FEUCHTE_SENSOR_LIST)reader.ReadInt32();
					} else {
						FeuchteSensor = FEUCHTE_SENSOR_LIST.Pelnenix_IST;
					}
					if( version >= 1004 ) {
						MenuLanguage = reader.ReadInt32();
					} else {
						MenuLanguage = 0;
					}
					// Valid follows the firmware built from the device info, or the constructor's
					// default firmware for files before 1001.
					if(! FwVersion.ValidData ) {
						Valid = false;
					} else {
						Valid = true;
					}
				} catch(Exception) {
					// A read failure in a version-1004 file still counts as valid, with language
					// 0. Any other version reports invalid. Fields read before the failure keep
					// their new values.
					if( version == 1004 ) {
						MenuLanguage = 0;
						Valid = true;
					} else {
						Valid = false;
					}
				} finally {
					reader.Close();
				}

			}
			return Valid;
		}

		public bool Save( string fname, int fileVersion ) {
			// FileMode.Create replaces an existing file. The header is fileVersion, but the body
			// always includes every field up to MenuLanguage. The method returns true whenever no
			// exception is thrown.
			using( BinaryWriter writer = new BinaryWriter(File.Open(fname, FileMode.Create) )) {
				writer.Write(fileVersion);
				writer.Write(G_Kennung);
				writer.Write(Seriennummer);
				writer.Write(InputTyp);
				for( int i = 0; i < 5; i++ ) {
					writer.Write(GetADC( 0, i ));
				}
				for( int i = 0; i < 5; i++) {
					writer.Write(GetADC( 1, i ) );
				}
				for( int i = 0; i < 2; i++ )
				{ 
					writer.Write(GetDAC_I( i ) );
					writer.Write(GetDAC_U( i ) );
					writer.Write(GetDAC2( i ) );
					writer.Write(GetNachkomma( i ) );
					writer.Write(GetMbAnfang( i ) );
					writer.Write(GetMbEnde( i ) );
					writer.Write((int)GetGrundEinheit( i ) );
					writer.Write((int)GetOutput( i ) );
				}
				writer.Write(TK_Offset);
				writer.Write(TK_Spanne);
				writer.Write(TK_OC2);
				writer.Write(OC2);
				writer.Write(KontakteEnable);
				for( int i = 0; i < 2; i++ ) {
					writer.Write(GetSchaltpunktEin( i ) );
					writer.Write(GetSchaltpunktAus( i ) );
					writer.Write(GetSchaltpunktDelay( i ) );
					writer.Write((int)GetSchaltfunktion( i ) );
					writer.Write(GetUserMessbereichAnfang( i ) );
					writer.Write(GetUserMessbereichEnde( i ) );
					writer.Write((int)GetUserEinheit( i ) );
					writer.Write(GetOffsetkorrektur( i ) );
					writer.Write(GetSpannekorrektur( i ) );
					writer.Write(GetDamping( i ) );
					writer.Write(GetDAC_GrenzMin( i ) );
					writer.Write(GetDAC_GrenzMax( i ) );
					writer.Write(GetDAC_Error( i ) );
					writer.Write(GetNullpunkt( i ) );
					writer.Write(GetFunktion( i ) );
				}
				writer.Write(GetFarbumschaltung( FarbwechselDoc.FARB_UMSCHALTUNG.ROT_GRUEN ));	
				writer.Write(GetFarbumschaltung( FarbwechselDoc.FARB_UMSCHALTUNG.GELB_GRUEN ));
				writer.Write(GetFarbumschaltung( FarbwechselDoc.FARB_UMSCHALTUNG.GRUEN_GELB ));
				writer.Write(GetFarbumschaltung( FarbwechselDoc.FARB_UMSCHALTUNG.GELB_ROT ));	

				writer.Write((int)Hintergrundbeleuchtung );
				writer.Write(Password);
				writer.Write(DisplayTime);
				writer.Write(LCD_Kontrast);
				writer.Write(Limit);
				writer.Write(LCD_Hysterese);
				writer.Write(LCD_Delay);
				writer.Write(DisplayMode);
				writer.Write(Channel2_Show);

				writer.Write(Beschreibung);
				writer.Write(FreierMessbereichAnfang);
				writer.Write(FreierMessbereichEnde);
				writer.Write(FreierMessbereichNachkomma );
				writer.Write(FreierMessbereichEinheit);
				writer.Write(channelDisplay);
				writer.Write((int)KontaktZuordnung);

				writer.Write(TabCount);
				for( int i = 0; i < MAX_TAB_COUNT; i++ ) {
					int norm_soll, norm_ist;
					GetTabEntry(i, out norm_ist, out norm_soll);
					writer.Write(norm_ist);
					writer.Write(norm_soll);
				}
				writer.Write(Betriebsstunden);
				for( int i = 0; i < 2; i++ ) {
					writer.Write(GetRelaisCounter(i));
				}
				writer.Write( DeviceInfo );

				writer.Write(DichteKorrekturAnfang);			// ab Version 1002
				writer.Write(DichteKorrekturEnde);			// ab Version 1002
				writer.Write((int)DichteKorrekturTyp);			// ab Version 1002
				writer.Write((int)ZuordnungAnalogausgang2);	    // ab Version 1002
				writer.Write((int)FeuchteSensor); // ab Version 1003
				writer.Write(MenuLanguage); // ab Version 1004

				writer.Flush();
				writer.Close();
			}
			return true;
		}

		/// <summary>
		/// Maps contact index 0 or 1 to its controlling channel. DEAKTIV leaves channel 0 for both
		/// contacts, and any index other than 0 is handled as 1.
		/// </summary>
		public int GetSchaltpunktZuordnung( int index ) {
			int kanal = 0;
			if( index == 0 ) {
				if(    KontaktZuordnung == KONTAKT_ZUORDNUNG_LIST.P1_steuert_R1_und_R2    		 ) { kanal = 0; }
				if(    KontaktZuordnung == KONTAKT_ZUORDNUNG_LIST.P1_steuert_R1__P2_steuert_R2  ) { kanal = 0; }
				if(    KontaktZuordnung == KONTAKT_ZUORDNUNG_LIST.P2_steuert_R1_und_R2   ) { kanal = 1; }
			} else { // index == 1
				if(    KontaktZuordnung == KONTAKT_ZUORDNUNG_LIST.P1_steuert_R1_und_R2 		) { kanal = 0; }
				if(    KontaktZuordnung == KONTAKT_ZUORDNUNG_LIST.P1_steuert_R1__P2_steuert_R2 ) { kanal = 1; }
				if(    KontaktZuordnung == KONTAKT_ZUORDNUNG_LIST.P2_steuert_R1_und_R2	) { kanal = 1; }
			}
			return kanal;
		}

		/// <summary>
		/// Extends the display range below its start by half the span, so 0..100 gives -50. Channel
		/// 0 with a non-linear function rounds with the free range's decimals; every other case
		/// rounds with the decimals Norm2Anzeige reports.
		/// </summary>
		public double GetSchaltpunktEingabeMin( int kanal ) {
			int nachkomma;
			double min = Norm2Anzeige( kanal, (int)NORM_MIN, out nachkomma );
			double max = Norm2Anzeige( kanal, (int)NORM_MAX, out nachkomma );
			min = min - ((max - min) / 2);
			if( kanal == 0 && GetFunktion( kanal ) != (int)FarbwechselFunktion.Linear ) {
				nachkomma = FreierMessbereichNachkomma;
			}
			min = Utils.RoundDouble(min, nachkomma );
			return min;
		}

		/// <summary>
		/// Same extension above the end, so 0..100 gives 150.
		/// </summary>
		public double GetSchaltpunktEingabeMax( int kanal ) {
			int nachkomma;
			double min = Norm2Anzeige( kanal, (int)NORM_MIN, out nachkomma );
			double max = Norm2Anzeige( kanal, (int)NORM_MAX, out nachkomma );
			max = max + ((max - min) / 2);
			if( kanal == 0 && GetFunktion( kanal ) != (int)FarbwechselFunktion.Linear ) {
				nachkomma = FreierMessbereichNachkomma;
			}
			max = Utils.RoundDouble(max, nachkomma );
			return max;
		}

		/// <summary>
		/// The input limit is a third of the span's magnitude, so 0..100 gives 33.33 before
		/// rounding to the chosen decimals.
		/// </summary>
		public double GetOffsetkorrekturEingabe( int kanal ) {
			int nachkomma;
			double min = Norm2Anzeige( kanal, (int)NORM_MIN, out nachkomma );
			double max = Norm2Anzeige( kanal, (int)NORM_MAX, out nachkomma );
			double erg =  Math.Abs((max - min) / 3) ;
			if( kanal == 0 && GetFunktion( kanal ) != (int)FarbwechselFunktion.Linear ) {
				nachkomma = FreierMessbereichNachkomma;
			}
			erg = Utils.RoundDouble(erg, nachkomma );
			return erg;
		}

		/// <summary>
		/// Same third-of-span limit as the offset correction.
		/// </summary>
		public double GetNullpunktEingabe( int kanal ) {
			int nachkomma;
			double min = Norm2Anzeige( kanal, (int)NORM_MIN, out nachkomma );
			double max = Norm2Anzeige( kanal, (int)NORM_MAX, out nachkomma );
			double erg =  Math.Abs((max - min) / 3) ;
			if( kanal == 0 && GetFunktion( kanal ) != (int)FarbwechselFunktion.Linear ) {
				nachkomma = FreierMessbereichNachkomma;
			}
			erg = Utils.RoundDouble(erg, nachkomma );
			return erg;

		}

		public double GetAnalogausgangEingabeMin( int kanal ) {
			return 0;
		}


		/// <summary>
		/// 21 for current outputs and 11 otherwise, matching the tenths defaults 210 and 110 that
		/// SetDefaultDAGrenzen sets and the strings show as 21.0 and 11.0.
		/// </summary>
		public double GetAnalogausgangEingabeMax( int kanal ) {
			if( IsOutputSpannung(kanal) ) {
				return 11;
			} else {
				return 21;
			}
		}

		/// <summary>
		/// Returns the channel whose values drive the switch points of kanal: kanal itself when
		/// contacts are off or split, and a fixed 0 or 1 when one channel drives both.
		/// </summary>
		public int GetSchaltpunktKanal( int kanal ) {
			switch( KontaktZuordnung ) {
				case KONTAKT_ZUORDNUNG_LIST.DEAKTIV:
					return kanal;
				case KONTAKT_ZUORDNUNG_LIST.P1_steuert_R1__P2_steuert_R2:
					return kanal;
				case KONTAKT_ZUORDNUNG_LIST.P1_steuert_R1_und_R2:
					return 0;
				case KONTAKT_ZUORDNUNG_LIST.P2_steuert_R1_und_R2:
					return 1;
			}
			return kanal;
		}

		public void SetInputTypDefault(GERÄTE_TYP_LIST device) {
		}

		/// <summary>
		/// FwVersion is replaced before InputTyp is set, so the rebuilt G_Kennung carries the
		/// newest firmware version. Both channels get the range 0..1000 with one decimal in Pa.
		/// </summary>
		private void SetDefaultWerksabgleich() {
			FwVersion = new VersionskontrolleFirmware( VersionskontrolleFirmware.LastFWVersion );
			DeviceInfo = "FW" + FwVersion.Version;
			InputTyp = (int)GERÄTE_TYP_LIST.DE46;
			Seriennummer = "";
			for( int i = 0; i < 2; i++ ) {
				SetNachkomma(i, 1);
				SetMbAnfang(i, 0);
				SetMbEnde(i, 1000); 
				SetGrundEinheit(i, EINHEITEN_LIST.Pa);
			}
			SetOutput(0, OUTPUT_TYP_LIST.I_4_20MA);
			SetOutput(1, OUTPUT_TYP_LIST.DEAKTIV);

			TK_Offset = 0;
			TK_Spanne = 0;
			TK_OC2 = 0;
			OC2 = 0;

			KontakteEnable = true;

			Betriebsstunden = 0;
			SetRelaisCounter(0, 0);
			SetRelaisCounter(1, 0);
		}

		/// <summary>
		/// Five ADC points per channel at 0, 1000, 2000, 3000 and 4000, plus fixed DAC pairs.
		/// </summary>
		private void SetDefaultAnalogabgleich()	{
			for( int i = 0; i < 5; i++ ) {
				SetADC( 0, i, i * 1000 );
				SetADC( 1, i, i * 1000 );
			}
			SetDAC_I(0, 155);
			SetDAC_I(1, 3015);
			SetDAC_U(0, 10);
			SetDAC_U(1, 3540);
			MenuLanguage = 0;
		}

		/// <summary>
		/// Limits in tenths depend on each channel's output mode, so call this after the outputs
		/// are set. 1-5 V and 0.5-4.5 V get a maximum of 60, and DAC_Error is not touched in that
		/// branch and keeps its earlier value. Current outputs get 210 for maximum and error, and
		/// every other mode gets 110.
		/// </summary>
		public void SetDefaultDAGrenzen() {
			for( int i = 0; i < 2; i++ ) {
				SetDAC_GrenzMin(i, 0);
				switch( GetOutput( i ) ) {
					case OUTPUT_TYP_LIST.U_1_5V:
					case OUTPUT_TYP_LIST.U_05_45V:
						SetDAC_GrenzMax(i, 60); 
						break;
					case OUTPUT_TYP_LIST.I_0_20MA:
					case OUTPUT_TYP_LIST.I_4_20MA:
						SetDAC_GrenzMax(i, 210); SetDAC_Error(i, 210); 
						break;
					default:
						SetDAC_GrenzMax(i, 110); SetDAC_Error(i, 110); 
						break;
				}
			}
		}

		/// <summary>
		/// Depends on factory values already being set: the user unit copies the base unit and the
		/// output limits follow the output modes. Switch points are 30000 × (i + 1) / 10, which
		/// gives 3000 for channel 0 and 6000 for channel 1. SetFunktion(Linear) clears the table,
		/// and InitTabelle(0) keeps the count at 0.
		/// </summary>
		private void SetDefaultUserDaten() {
			for( int i = 0; i < 2; i++ ) {
				SetSchaltpunktEin(i,(int)((30000.0 * (i + 1)) / 10.0));
				SetSchaltpunktAus(i,(int)((30000.0 * (i + 1)) / 10.0));

				SetSchaltpunktDelay(i, 0);
				SetSchaltfunktion(i, SCHALTFUNKTION_LIST.Schliesser);
				SetUserMessbereichAnfang(i, 0);
				SetUserMessbereichEnde(i, (int)NORM_MAX);
				SetUserEinheit(i, GetGrundEinheit(i));
				SetOffsetkorrektur(i, 0);
				SetSpannekorrektur(i, 0);
				SetFunktion(i, (int)FarbwechselFunktion.Linear); 
				SetDamping(i, 0);
			}
			SetFarbumschaltung(FarbwechselDoc.FARB_UMSCHALTUNG.ROT_GELB, 1000);	
			SetFarbumschaltung(FarbwechselDoc.FARB_UMSCHALTUNG.GELB_GRUEN, 2000);
			SetFarbumschaltung(FarbwechselDoc.FARB_UMSCHALTUNG.GRUEN_GELB, 8000);
			SetFarbumschaltung(FarbwechselDoc.FARB_UMSCHALTUNG.GELB_ROT, 9000);
			
			LCD_Delay = 1;
			LCD_Hysterese	= 200;
			DisplayMode = false;
			Channel2_Show	= 0;
			KontaktZuordnung = KONTAKT_ZUORDNUNG_LIST.P1_steuert_R1_und_R2;

			Hintergrundbeleuchtung = HINTERGRUNDFARBE_LIST.Auto1;
			DisplayTime = 0;

			SetNullpunkt(0, 0);
			SetNullpunkt(1, 0);

			LCD_Kontrast = 33;
			Password = 0;
			
			InitTabelle( 0 );
			Limit = false;

			SetDefaultDAGrenzen();

			FreierMessbereichAnfang = 0;
			FreierMessbereichEnde = 1000;
			FreierMessbereichNachkomma = 1;
			FreierMessbereichEinheit = "%";

			channelDisplay = 1;

			Beschreibung = "";

			DichteKorrekturAnfang = 1000;
			DichteKorrekturEnde = 1000;
			DichteKorrekturTyp = DICHTE_KORREKTUR_TYP.DEAKTIV;
			ZuordnungAnalogausgang2 = ZUORDNUNG_AUSGANG2_LIST.DELTA_P_FEST;

			Valid = true;
		} 

		/// <summary>
		/// AlleParameter resets factory, calibration and user data; AlleParameterOhneAbgleich keeps
		/// the calibration; any other option resets only user data. Factory defaults run first
		/// because the user defaults read them.
		/// </summary>
		public void Standardparameter( STANDARDPARAMETER_LIST option ) {
			if( option == STANDARDPARAMETER_LIST.AlleParameter || option == STANDARDPARAMETER_LIST.AlleParameterOhneAbgleich ) {
				SetDefaultWerksabgleich();
				
			}
			if( option == STANDARDPARAMETER_LIST.AlleParameter ) {
				SetDefaultAnalogabgleich();
			}
			SetDefaultUserDaten();
		}

		/// <summary>
		/// Only FT61 gets defaults here; other types change nothing. The sensor is set to code 2
		/// and the switch reads back the stored value, so when the firmware refuses code 2, the
		/// fallback to code 1 selects the -400..800 range for channel 1.
		/// </summary>
		public void StandardDeviceParameter( GERÄTE_TYP_LIST typ ) { 
			switch( typ ) {
				case FarbwechselDoc.GERÄTE_TYP_LIST.FT61:	
					SetNachkomma(0, 0);
					SetNachkomma(1, 1);
					SetMbAnfang(0, 0);
					SetMbEnde(0, 100);
					FeuchteSensor = FarbwechselDoc.FEUCHTE_SENSOR_LIST.Sensirion_SHT7x;
					switch( FeuchteSensor) {
						case FarbwechselDoc.FEUCHTE_SENSOR_LIST.E_E_EE07 :
							SetMbAnfang(1, -400);
							SetMbEnde(1, 800);
							break;
						case FarbwechselDoc.FEUCHTE_SENSOR_LIST.Pelnenix_IST :
							SetMbAnfang(1, -400);
							SetMbEnde(1, 1250);
							break;
						case FarbwechselDoc.FEUCHTE_SENSOR_LIST.Sensirion_SHT7x :
							SetMbAnfang(1, -400);
							SetMbEnde(1, 1000);
							break;
					}

					SetGrundEinheit(0, FarbwechselDoc.EINHEITEN_LIST.PROZENT);
					SetGrundEinheit(1, FarbwechselDoc.EINHEITEN_LIST.GRAD_C);

					SetOutput(0, OUTPUT_TYP_LIST.I_4_20MA);
					SetOutput(1, OUTPUT_TYP_LIST.I_4_20MA);

					KontakteEnable = true;
					KontaktZuordnung = FarbwechselDoc.KONTAKT_ZUORDNUNG_LIST.P1_steuert_R1_und_R2;

					SetUserEinheit(0, GetGrundEinheit(0));
					SetUserEinheit(1, GetGrundEinheit(1));
					SetUserMessbereichAnfang(0, 0);
					SetUserMessbereichAnfang(1, 0);
					SetUserMessbereichEnde(0, (int)NORM_MAX);
					SetUserMessbereichEnde(1, (int)NORM_MAX);
					SetFunktion(0, (int)FarbwechselFunktion.Linear); 
					SetFunktion(1, (int)FarbwechselFunktion.Linear); 
					SetDefaultDAGrenzen();
					break;
			}
		}
		/// <summary>
		/// True for DE39 and the EA14D types, the same set as IsMessbereichBipolar; a code that is
		/// no member falls through to false.
		/// </summary>
		public bool IsMB2Locked {
			get {
				switch( (GERÄTE_TYP_LIST)InputTyp ) {
					case GERÄTE_TYP_LIST.DE39:
					case GERÄTE_TYP_LIST.EA14D_0_20MA:
					case GERÄTE_TYP_LIST.EA14D_4_20MA:
					case GERÄTE_TYP_LIST.EA14D_0_10V: return true;
				}
				return false;
			}
		}
	}
}
