/*
 * Transducer, protocol-origin, probe-status and electrode-image codes, several of them with alias
 * members that share a value.
 */
namespace ZALNERO.ABRIS.ABRISCommon
{
    public enum TransducerType
    {
        /// <summary>
        /// Implicit numbering runs on from 101: ABRIsLtp is 102 up to CMITripleEarclip at 112, just
        /// above DD45 at 100.
        /// </summary>
        Unspecified = 101, ABRIsLtp, Boneclick, Air, TDH49, TDH50, EarClipType2, TripleEarClipType2, TripleHeadphones,
        BoneConductionForehead, TripleFlexibleBCHP, CMITripleEarclip,
        Unknown = -1,
        TDH39 = 1,
        /// <summary>
        /// These aliases reuse existing values, for example NotSet is -1, Headphones is 1 and BPHN
        /// is 14.
        /// </summary>
        NotSet = Unknown, Headphones = TDH39, EarBud = EARABR, BoneConduction = B71, BPHN = BERAPhone,
        EARABR = 2,
        B71 = 3,
        BERAPhone = 14,
        IOW = 50,
        EarMuffin = 51,
        CIR55 = 52,
        OwaProbe = 53,
        IowaProbe = 54,

        IP30ABR = 55,
        EarCupSanibelIP30 = 56,

        DD45 = 100
    }

    public enum ProtocolType : int
    {
        Undefined = 0,
        /// <summary>
        /// Custom equals USER (1) and Default equals FACTORY (2).
        /// </summary>
        Custom = USER, Default = FACTORY,
        USER = 1,
        FACTORY = 2
    }

    public enum ABRISProbeStatus
    {
        UNKNOWN = 0,
        LEFT = 1,
        RIGHT = 2,
        OK = 3,
        LEAKING = 4,
        BLOCKED = 5,
        EAR_WAX = 6,
        FAIL = 10
    }

    public enum ImageType : int
    {
        Undefined = 0,
        Default = Mastoid, Montage = Nape,
        Mastoid = 1,
        Nape = 2
    }
}
