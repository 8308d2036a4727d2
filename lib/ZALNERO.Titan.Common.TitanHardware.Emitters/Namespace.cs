namespace ZALNERO.Titan.Common.TitanHardware.Emitters
{
}
