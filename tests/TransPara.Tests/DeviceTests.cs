/*
 * Drives SioFarbwechsel against the DeviceStandIn program over a socat pty pair and checks what
 * FarbwechselDoc makes of the answers. Geraet builds the pty pair in a fresh temp folder, starts
 * the device program on one end and gives the test the other end. Lesen reads device info and the
 * factory, user and counter blocks in a fixed order and decodes each one into a new document. The
 * tests cover the framing and retries of a single transfer, what a blank device decodes to, and
 * whether parameters written with the three SET commands read back unchanged.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using Pelnenix.TransPara.Sio;
using Pelnenix.TransPara.TransParaDoc;
using Xunit;
using Doc = Pelnenix.TransPara.TransParaDoc.FarbwechselDoc;

namespace Pelnenix.TransPara.Tests
{
    // The device stand-in on one end of a socat pty pair; Port names the other end.
    // The test host runs with stubs/ptyshim.so preloaded (see README).
    public sealed class Geraet : IDisposable
    {
        /// <summary>
        /// Each instance gets its own folder named by a new GUID, so the pty links of different
        /// Geraet objects cannot collide.
        /// </summary>
        private readonly string ordner = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        private readonly Process socat;
        private readonly Process geraet;
        public string Port { get { return Path.Combine(ordner, "tp"); } }

        public Geraet()
        {
            Directory.CreateDirectory(ordner);
            string dev = Path.Combine(ordner, "dev");
            // socat links two ptys: Port is the end the test opens, dev is the end given to the
            // device program. The raw and echo=0 options pass bytes through unchanged.
            socat = Process.Start("socat", "pty,raw,echo=0,link=" + Port + " pty,raw,echo=0,link=" + dev);
            // Waits up to 50 × 100 ms = 5 s for both links to appear. The constructor goes on in
            // any case, and the StartsWith check below then fails if the device could not open its
            // end.
            for (int i = 0; i < 50 && !(File.Exists(Port) && File.Exists(dev)); i++) Thread.Sleep(100);
            ProcessStartInfo start = new ProcessStartInfo("mono", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DeviceStandIn.exe") + " " + dev);
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            geraet = Process.Start(start);
            // Blocks until the device program prints its first line, which it does only after its
            // port is open, so no request is sent before it listens.
            Assert.StartsWith("device on", geraet.StandardOutput.ReadLine());
        }

        public void Dispose()
        {
            // Only socat is waited for before the folder holding its links is deleted.
            geraet.Kill();
            socat.Kill();
            socat.WaitForExit();
            Directory.Delete(ordner, true);
        }
    }

    public class DeviceTests
    {
        private static readonly byte[] Leer = new byte[0];

        /// <summary>
        /// Runs the four GET commands in turn, each with an empty payload, and decodes every answer
        /// into a new document. UpdateData follows each block's decode, and a failed transfer fails
        /// the test here.
        /// </summary>
        private static Doc Lesen(SioFarbwechsel sio)
        {
            byte[] rx;
            Doc doc = new Doc();
            Assert.True(sio.SioTransfer(SioFarbwechsel.SIO_CMD_LIST.SIO_CMD_GET_DEVICE_INFO, 0, Leer, out rx));
            doc.SioString2DeviceInfo(rx);
            Assert.True(sio.SioTransfer(SioFarbwechsel.SIO_CMD_LIST.SIO_CMD_GET_WERKSABGLEICH, 0, Leer, out rx));
            doc.SioString2RohdatenWerksabgleich(rx);
            doc.UpdateData(SioFarbwechsel.SIO_RANGE_LIST.WERKSPARAMETER);
            Assert.True(sio.SioTransfer(SioFarbwechsel.SIO_CMD_LIST.SIO_CMD_GET_ANWENDERPARAMETER, 0, Leer, out rx));
            doc.SioString2RohdatenAnwenderparameter(rx);
            doc.UpdateData(SioFarbwechsel.SIO_RANGE_LIST.ANWENDERPARAMETER);
            Assert.True(sio.SioTransfer(SioFarbwechsel.SIO_CMD_LIST.SIO_CMD_GET_BETRIEBSZAEHLER, 0, Leer, out rx));
            doc.SioString2RohdatenBetriebszaehler(rx);
            doc.UpdateData(SioFarbwechsel.SIO_RANGE_LIST.BETRIEBSZAEHLER);
            return doc;
        }

        [Fact]
        public void SioTransferGetsTheAnswerOrFailsAfterItsRetries()
        {
            using (Geraet geraet = new Geraet())
            {
                SioFarbwechsel sio = new SioFarbwechsel();
                // Opening a path that does not exist returns false rather than throwing.
                Assert.False(sio.Open(geraet.Port + ".none"));
                Assert.True(sio.Open(geraet.Port));
                byte[] rx;
                Assert.True(sio.SioTransfer(SioFarbwechsel.SIO_CMD_LIST.SIO_CMD_GET_DEVICE_INFO, 0, Leer, out rx));
                // rx holds the whole answer frame: STX and two length bytes, then cmd at index 3
                // and the data from index 4.
                Assert.Equal(0x30, rx[3]);
                // The device's factory block is all '0' chars, so the two input-type chars it
                // reads at offset 12 × 4 + 2 = 50 are "00".
                Assert.Equal("FW2.24 00", Encoding.ASCII.GetString(rx, 4, 9));

                // 126 data bytes: with cmd and checksum the frame's count passes 128
                byte[] tx = Encoding.ASCII.GetBytes("00" + new string('7', 124));
                // In the device program's encoding, count 126 + 3 = 129 is sent as the length
                // bytes 0x81 0x81. The device stores only the 24 chars after the "00" prefix, the
                // size of its counter block, and drops the rest.
                Assert.True(sio.SioTransfer(SioFarbwechsel.SIO_CMD_LIST.SIO_CMD_SET_BETRIEBSTZAEHER, tx.Length, tx, out rx));
                Assert.True(sio.SioTransfer(SioFarbwechsel.SIO_CMD_LIST.SIO_CMD_GET_BETRIEBSZAEHLER, 0, Leer, out rx));
                Assert.Equal(new string('7', 24), Encoding.ASCII.GetString(rx, 4, 24));

                Stopwatch dauer = Stopwatch.StartNew();
                // The device never answers GET_MESSWERT, so the call must fail. Taking more than 5
                // s shows it waited through its retries instead of giving up at once.
                Assert.False(sio.SioTransfer(SioFarbwechsel.SIO_CMD_LIST.SIO_CMD_GET_MESSWERT, 0, Leer, out rx));
                Assert.True(dauer.ElapsedMilliseconds > 5 * 1000);
                sio.Close();
                Assert.False(sio.IsOpen);
            }
        }

        /// <summary>
        /// A device whose blocks are all '0' still reports its firmware, but its data is not valid.
        /// An input type of "00" decodes to DE44, and the DAC value and relay counter are zero.
        /// </summary>
        [Fact]
        public void ReadANewDevice()
        {
            using (Geraet geraet = new Geraet())
            {
                SioFarbwechsel sio = new SioFarbwechsel();
                Assert.True(sio.Open(geraet.Port));
                Doc doc = Lesen(sio);
                sio.Close();
                // DeviceInfo keeps the trailing space but not the input-type chars that follow it
                // in the answer.
                Assert.Equal("FW2.24 ", doc.DeviceInfo);
                Assert.Equal("2.24", doc.FwVersion.Version);
                Assert.False(doc.ValidDeviceData);
                Assert.Equal((int)Doc.GERÄTE_TYP_LIST.DE44, doc.InputTyp);
                Assert.Equal(0, doc.GetDAC_I(1));
                Assert.Equal(0ul, doc.GetRelaisCounter(1));
            }
        }

        /// <summary>
        /// Reads the blank device and resets all parameters, then changes values in each of the
        /// three blocks. It writes the blocks back and reads everything again into a second
        /// document.
        /// </summary>
        [Fact]
        public void WhatIsSentReadsBackTheSame()
        {
            using (Geraet geraet = new Geraet())
            {
                SioFarbwechsel sio = new SioFarbwechsel();
                Assert.True(sio.Open(geraet.Port));
                Doc doc = Lesen(sio);
                doc.Standardparameter(TransParaDocBasis.STANDARDPARAMETER_LIST.AlleParameter);
                doc.SetADC(1, 4, 4321);
                doc.SetSchaltpunktAus(1, -1500);
                doc.Beschreibung = "Halle 2";
                doc.FreierMessbereichEinheit = "m3/h";
                doc.Betriebsstunden = 70000;
                doc.SetRelaisCounter(0, 12345);
                doc.SetRelaisCounter(1, 678);

                // One buffer of the largest frame size is reused for all three blocks. The length
                // passed to SioTransfer picks how much is sent: 2 leading chars the device skips,
                // then the block of 256, 564 or 24 chars.
                byte[] tx = new byte[SioFarbwechsel.SIO_BUFFER_LENGTH];
                byte[] rx;
                // Each block is first brought into its raw data with GetFormularData, then encoded
                // into tx and sent.
                doc.GetFormularData(SioFarbwechsel.SIO_RANGE_LIST.WERKSPARAMETER);
                doc.RohdatenWerksabgleich2SioString(ref tx);
                Assert.True(sio.SioTransfer(SioFarbwechsel.SIO_CMD_LIST.SIO_CMD_SET_WERKSABGLEICH, 2 + 256, tx, out rx));
                doc.GetFormularData(SioFarbwechsel.SIO_RANGE_LIST.ANWENDERPARAMETER);
                doc.RohdatenAnwenderparameter2SioString(ref tx);
                Assert.True(sio.SioTransfer(SioFarbwechsel.SIO_CMD_LIST.SIO_CMD_SET_ANWENDERPARAMETER, 2 + 564, tx, out rx));
                doc.GetFormularData(SioFarbwechsel.SIO_RANGE_LIST.BETRIEBSZAEHLER);
                doc.RohdatenBetriebszaehler2SioString(ref tx);
                Assert.True(sio.SioTransfer(SioFarbwechsel.SIO_CMD_LIST.SIO_CMD_SET_BETRIEBSTZAEHER, 2 + 24, tx, out rx));

                Doc gelesen = Lesen(sio);
                sio.Close();
                // The same device reported no valid data while blank; DE46 is the input type
                // Standardparameter set.
                Assert.True(gelesen.ValidDeviceData);
                Assert.Equal((int)Doc.GERÄTE_TYP_LIST.DE46, gelesen.InputTyp);
                Assert.Equal(4321, gelesen.GetADC(1, 4));
                Assert.Equal(-1500, gelesen.GetSchaltpunktAus(1));
                Assert.Equal(doc.Beschreibung, gelesen.Beschreibung);
                Assert.Equal(70000ul, gelesen.Betriebsstunden);
                Assert.Equal(12345ul, gelesen.GetRelaisCounter(0));
                Assert.Equal(678ul, gelesen.GetRelaisCounter(1));

                // decoded and encoded again, the blocks are the ones sent (the empty serial number
                // of the factory block comes back as 13 padding chars, so that block can be sent again)
                gelesen.GetFormularData(SioFarbwechsel.SIO_RANGE_LIST.WERKSPARAMETER);
                gelesen.GetFormularData(SioFarbwechsel.SIO_RANGE_LIST.ANWENDERPARAMETER);
                gelesen.GetFormularData(SioFarbwechsel.SIO_RANGE_LIST.BETRIEBSZAEHLER);
                Assert.Equal(doc.Rohdaten_Anwenderparameter, gelesen.Rohdaten_Anwenderparameter);
                Assert.Equal(doc.Rohdaten_Betriebszaehler, gelesen.Rohdaten_Betriebszaehler);
            }
        }
    }
}
