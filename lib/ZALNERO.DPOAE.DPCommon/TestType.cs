namespace ZALNERO.DPOAE.DPCommon
{
    /// <summary>
    /// The kind of a DPOAE test. The DP-gram measures the DP at a list of F2 frequencies with one
    /// stimulus level; the DP I/O measures it at one F2 frequency with a list of levels; the probe
    /// check is the fit recorded before a test. The other names the parts use stand for the same
    /// kinds, except Types (also STS): the kind the settings screen gives the one frequency row of
    /// a test that is no DP-gram, no test's own kind. The numbers are what the protocol setup
    /// compares the test list's tags with (1 the DP-gram, 2 the I/O) and what the instrument gets
    /// as a test's id. The members are declared in ascending order of their numbers, each number's
    /// main name placed where Enum.ToString looks first, so ToString gives the main name whatever
    /// name a value was set under.
    /// </summary>
    public enum TestType
    {
        Common = 0,
        DPGram = DpGram,
        DPOAE = DpGram,
        DpGram = 1,
        Sweep = DpGram,
        InputOutput = DpGram,
        Dpio = DpIo,
        DpIo = 2,
        TEOAE = DpIo,
        Threshold = DpIo,
        Quick = DpIo,
        Distortion = DpIo,
        ProbeCheck = 3,
        Types = 4,
        STS = Types,
    }
}
