namespace SoltaRia.Data.Himsa.Aud.Format200
{
    /// <summary>
    /// An audiogram record written by AkuWin, carried like any other but named as AkuWin's.
    /// </summary>
    internal class AudioSessionAkuWin : AudioSession
    {
        protected override string Origin
        {
            get { return "NoahAudioSession200AkuWin"; }
        }
    }
}
