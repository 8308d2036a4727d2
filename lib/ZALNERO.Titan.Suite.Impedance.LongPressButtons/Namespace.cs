namespace ZALNERO.Titan.Suite.Impedance.LongPressButtons
{
}
