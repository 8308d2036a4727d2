namespace ZALNERO.Common.GeneralHardware.ViewModel
{
}
