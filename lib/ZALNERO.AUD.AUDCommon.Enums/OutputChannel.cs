namespace ZALNERO.AUD.AUDCommon.Enums
{
    /// <summary>
    /// The audiometer's outputs (transducers and channels) a signal is routed to. Stored by name.
    /// </summary>
    public enum OutputChannel
    {
        RightPhones,
        LeftPhones,
        RightInsert,
        LeftInsert,
        HlsInSitu,
        Ch1Min70,
        HlsInEar,
        HItone,
        HlsBoneOnly,
        BoneConducator,
        Ch2Min70,
        PatientRemote2,
        HeadsetL,
        InsertEartone,
        PatientRemote1,
        Left587,
        Right587,
        Channel_1,
        Channel_15,
    }
}
