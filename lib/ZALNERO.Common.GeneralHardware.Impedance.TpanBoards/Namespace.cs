namespace ZALNERO.Common.GeneralHardware.Impedance.TpanBoards
{
}
