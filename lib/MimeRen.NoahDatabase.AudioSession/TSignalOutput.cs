namespace MimeRen.NoahDatabase.AudioSession
{
    /// <summary>
    /// Where an audio record's signal is given (stored as a 16-bit number).
    /// </summary>
    public enum TSignalOutput : short
    {
        Receiver_Left = 0,
        Receiver_Right,
        Receiver_Common,
        Receiver_One,
        Receiver_Two,
        Receiver_Oth,
        Mask_Left,
        Mask_Right,
        Mask_Common,
        Bone_Left,
        Bone_Right,
        Bone_Common,
        BoneMask_Left,
        BoneMask_Right,
        BoneMask_Common,
        UserDef,
    }
}
