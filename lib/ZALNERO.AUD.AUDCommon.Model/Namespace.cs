namespace ZALNERO.AUD.AUDCommon.Model
{
}
