namespace ZALNERO.Titan.Common.TitanHardware.Oae.Structures
{
}
