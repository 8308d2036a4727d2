namespace ZALNERO.AUD.AUDCommon.Enums
{
    /// <summary>
    /// Where the frequency jumps to when a tone test changes output. Read and written by name
    /// only; the first commit names none of its members.
    /// </summary>
    public enum JumpStrategy
    {
    }
}
