namespace ZALNERO.Common.Logic.Exstensions
{
}
