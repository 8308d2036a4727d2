namespace SELDAVEX.RemotingInterface
{
}
