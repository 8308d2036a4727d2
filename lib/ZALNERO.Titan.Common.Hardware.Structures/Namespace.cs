namespace ZALNERO.Titan.Common.Hardware.Structures
{
}
