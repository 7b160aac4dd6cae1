// Example: does the TransPara main window's part with the libraries and the two dialogs.
// TransParaExample.exe <port> <parameter file>
using System;
using System.Windows.Forms;
using Pelnenix.TransPara.Sio;
using Pelnenix.TransPara.TransParaDoc;

namespace Pelnenix.TransPara.Example
{
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            Localisation.Localisation.UpdateLanguage("en", "en");
            SioFarbwechsel sio = new SioFarbwechsel();
            // The port name comes from the first argument; if it cannot be opened, the program
            // stops with exit code 1 before anything is read or sent.
            if (!sio.Open(args[0]))
            {
                Console.WriteLine("Cannot open " + args[0]);
                return 1;
            }
            // Holds the device's current contents. The dialogs below may overwrite them before
            // they are written back.
            FarbwechselDoc doc = Lesen(sio);
            Console.WriteLine("read from the device (input type {0}):", doc.ValidDeviceData ? "valid" : "not valid");
            Zeigen(doc);

            using (FormStandardparameter dialog = new FormStandardparameter(doc.ValidDeviceData))
            {
                // OK loads every default parameter, Retry loads every default except those named
                // as Abgleich, and Yes loads only the user defaults. Any other result, such as
                // Cancel, leaves the read values in place.
                switch (dialog.ShowDialog())
                {
                    case DialogResult.OK: doc.Standardparameter(TransParaDocBasis.STANDARDPARAMETER_LIST.AlleParameter); break;
                    case DialogResult.Retry: doc.Standardparameter(TransParaDocBasis.STANDARDPARAMETER_LIST.AlleParameterOhneAbgleich); break;
                    case DialogResult.Yes: doc.Standardparameter(TransParaDocBasis.STANDARDPARAMETER_LIST.UserParameter); break;
                }
            }
            using (FormSendeoptionen dialog = new FormSendeoptionen())
            {
                // Cancel skips sending entirely. OK sends the document as it stands, and every
                // other result first restores values from the device.
                DialogResult option = dialog.ShowDialog();
                if (option != DialogResult.Cancel)
                {
                    // Reads the device again, because doc may now hold default values rather than
                    // the device's own.
                    FarbwechselDoc geraet = Lesen(sio);
                    for (int i = 0; i < 2; i++)
                    {
                        // For any result other than OK, channels 0 and 1 get back the device's
                        // DAC_I, DAC_U and DAC2 values. Only Yes also copies ADC values 0 to 4 of
                        // each channel, so Yes keeps ten ADC values and six DAC values from the
                        // device.
                        if (option != DialogResult.OK)
                        {
                            doc.SetDAC_I(i, geraet.GetDAC_I(i));
                            doc.SetDAC_U(i, geraet.GetDAC_U(i));
                            doc.SetDAC2(i, geraet.GetDAC2(i));
                        }
                        for (int k = 0; k < 5 && option == DialogResult.Yes; k++)
                        {
                            doc.SetADC(i, k, geraet.GetADC(i, k));
                        }
                    }
                    Senden(sio, doc);
                }
            }
            // Reads the device a third time, so the output shows what the device actually stored
            // after sending.
            doc = Lesen(sio);
            Console.WriteLine("read back from the device:");
            Zeigen(doc);
            sio.Close();

            // Saves to the file named by the second argument. The same number 1004 is passed to
            // Load, and the result of Load is printed.
            doc.Save(args[1], 1004);
            FarbwechselDoc geladen = new FarbwechselDoc();
            Console.WriteLine("loaded from " + args[1] + ": " + geladen.Load(args[1], 1004));
            Zeigen(geladen);
            return 0;
        }

        /// <summary>
        /// Sends one command with count and tx, and returns the reply. A false result from
        /// SioTransfer becomes an exception that ends the program. Read commands pass count 0 and
        /// an empty array.
        /// </summary>
        static byte[] Transfer(SioFarbwechsel sio, SioFarbwechsel.SIO_CMD_LIST cmd, int count, byte[] tx)
        {
            byte[] rx;
            if (!sio.SioTransfer(cmd, count, tx, out rx))
            {
                throw new Exception("no answer to " + cmd);
            }
            return rx;
        }

        /// <summary>
        /// Builds a fresh document from the device info and three ranges. Each range's raw reply is
        /// parsed first and then applied with UpdateData for that same range.
        /// </summary>
        static FarbwechselDoc Lesen(SioFarbwechsel sio)
        {
            FarbwechselDoc doc = new FarbwechselDoc();
            doc.SioString2DeviceInfo(Transfer(sio, SioFarbwechsel.SIO_CMD_LIST.SIO_CMD_GET_DEVICE_INFO, 0, new byte[0]));
            doc.SioString2RohdatenWerksabgleich(Transfer(sio, SioFarbwechsel.SIO_CMD_LIST.SIO_CMD_GET_WERKSABGLEICH, 0, new byte[0]));
            doc.UpdateData(SioFarbwechsel.SIO_RANGE_LIST.WERKSPARAMETER);
            doc.SioString2RohdatenAnwenderparameter(Transfer(sio, SioFarbwechsel.SIO_CMD_LIST.SIO_CMD_GET_ANWENDERPARAMETER, 0, new byte[0]));
            doc.UpdateData(SioFarbwechsel.SIO_RANGE_LIST.ANWENDERPARAMETER);
            doc.SioString2RohdatenBetriebszaehler(Transfer(sio, SioFarbwechsel.SIO_CMD_LIST.SIO_CMD_GET_BETRIEBSZAEHLER, 0, new byte[0]));
            doc.UpdateData(SioFarbwechsel.SIO_RANGE_LIST.BETRIEBSZAEHLER);
            return doc;
        }

        /// <summary>
        /// Writes the three ranges in the same order Lesen reads them, using one shared buffer. For
        /// each range, GetFormularData runs before the raw-to-buffer conversion, and each command
        /// passes its own count.
        /// </summary>
        static void Senden(SioFarbwechsel sio, FarbwechselDoc doc)
        {
            byte[] tx = new byte[SioFarbwechsel.SIO_BUFFER_LENGTH];
            doc.GetFormularData(SioFarbwechsel.SIO_RANGE_LIST.WERKSPARAMETER);
            doc.RohdatenWerksabgleich2SioString(ref tx);
            Transfer(sio, SioFarbwechsel.SIO_CMD_LIST.SIO_CMD_SET_WERKSABGLEICH, 2 + 256, tx);
            doc.GetFormularData(SioFarbwechsel.SIO_RANGE_LIST.ANWENDERPARAMETER);
            doc.RohdatenAnwenderparameter2SioString(ref tx);
            Transfer(sio, SioFarbwechsel.SIO_CMD_LIST.SIO_CMD_SET_ANWENDERPARAMETER, 2 + 564, tx);
            doc.GetFormularData(SioFarbwechsel.SIO_RANGE_LIST.BETRIEBSZAEHLER);
            doc.RohdatenBetriebszaehler2SioString(ref tx);
            Transfer(sio, SioFarbwechsel.SIO_CMD_LIST.SIO_CMD_SET_BETRIEBSTZAEHER, 2 + 24, tx);
        }

        static void Zeigen(FarbwechselDoc doc)
        {
            // Shows only channel 0: the display values for normalised 0 and 10000, set point 0 and
            // the output.
            Console.WriteLine("  device info {0}, firmware {1}, input type {2}", doc.DeviceInfo.Trim(), doc.FwVersion.Version, (FarbwechselDoc.GERÄTE_TYP_LIST)doc.InputTyp);
            Console.WriteLine("  range {0} ... {1} {2}, set point 1 on {3}, output {4}",
                doc.Norm2Anzeige(0, 0), doc.Norm2Anzeige(0, 10000), doc.GetEinheitString(0).Trim(), doc.GetSchaltpunktEin_String(0, 0), doc.GetOutput_String(0));
            Console.WriteLine("  ADC {0} {1} {2} {3} {4}, DAC I {5} {6}, DAC U {7} {8}", doc.GetADC(0, 0), doc.GetADC(0, 1), doc.GetADC(0, 2), doc.GetADC(0, 3), doc.GetADC(0, 4),
                doc.GetDAC_I(0), doc.GetDAC_I(1), doc.GetDAC_U(0), doc.GetDAC_U(1));
            Console.WriteLine("  operating hours {0}, relay counters {1} {2}", doc.Betriebsstunden, doc.GetRelaisCounter(0), doc.GetRelaisCounter(1));
        }
    }
}
