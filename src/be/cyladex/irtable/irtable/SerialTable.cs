/*
 * Builds the list of outputs for an interface type given as an integer. The AV type gets an RS232
 * output followed by eight IR_TDS14042 flashers, type 36 gets only the eight flashers, the IR type
 * gets IP outputs 1 and 2, and the cookie type gets one IR flasher. Any other value leaves the
 * list empty.
 */
using System.Collections.Generic;
using be.cyladex.nbtbase.constants;

namespace be.cyladex.irtable.irtable
{
    public class SerialTable
    {
        public int mIntType;
        public List<SerialOutput> mOutputs;

        public SerialTable(int type)
        {
            mOutputs = new List<SerialOutput>();
            mIntType = type;
            switch (mIntType)
            {
                // The AV interface has the RS232 output first, then eight flashers numbered 1 to 8,
                // so flasher n sits at list index n.
                case (int)Interfaces.CONFORTO_AV:
                    mOutputs.Add(new RS232());
                    for (int i = 1; i <= 8; i++)
                        mOutputs.Add(new Flasher(i, SerialOutputType.IR_TDS14042));
                    break;
                case 36:
                    // With no RS232 in front, flasher n sits at list index n-1 here, one less than
                    // in the AV case.
                    for (int i = 1; i <= 8; i++)
                        mOutputs.Add(new Flasher(i, SerialOutputType.IR_TDS14042));
                    break;
                case (int)Interfaces.CONFORTO_IR:
                    mOutputs.Add(new IPOutput(1));
                    mOutputs.Add(new IPOutput(2));
                    break;
                case (int)Interfaces.IR_COOKIE_AV:
                    mOutputs.Add(new Flasher(1, SerialOutputType.IR));
                    break;
            }
        }
    }
}
