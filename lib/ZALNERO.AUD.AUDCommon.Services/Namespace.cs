namespace ZALNERO.AUD.AUDCommon.Services
{
}
