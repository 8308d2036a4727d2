namespace ZALNERO.Titan.Common.TitanHardware.Auxiliary.Interchanger
{
}
