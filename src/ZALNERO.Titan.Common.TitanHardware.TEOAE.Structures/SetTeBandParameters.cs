/*
 * Eight private shorts in sequential, unpadded order, taking 16 bytes per band.
 * TeDataFileStruct.SetupBands embeds twelve of these inline, next to twelve TeBand results.
 */
using System.Runtime.InteropServices;

namespace ZALNERO.Titan.Common.TitanHardware.TEOAE.Structures
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct SetTeBandParameters
    {
        private short BandNo;              
        private short BandStartFreq;       
        private short BandStopFreq;        
        private short BandMandatory;        //Required                             
        private short SignalNoiseRatio;
        private short BandStartCalcFreq;   
        private short BandEndCalcFreq;
        private short BandCenterCalcFreq;        
    }
}
