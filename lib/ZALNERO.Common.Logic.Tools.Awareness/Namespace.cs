namespace ZALNERO.Common.Logic.Tools.Awareness
{
}
