namespace SELDAVEX.Server.Interfaces
{
}
