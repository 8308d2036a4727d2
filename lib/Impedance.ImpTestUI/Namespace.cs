namespace Impedance.ImpTestUI
{
}
