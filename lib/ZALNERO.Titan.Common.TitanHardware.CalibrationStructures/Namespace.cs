namespace ZALNERO.Titan.Common.TitanHardware.CalibrationStructures
{
}
