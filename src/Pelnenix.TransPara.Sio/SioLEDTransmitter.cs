/*
 * Serial class that adds nothing to SioBasis and uses its behavior unchanged.
 */
namespace Pelnenix.TransPara.Sio {
    public class SioLEDTransmitter : SioBasis {
                 
    }

}
