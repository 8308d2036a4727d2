namespace ZALNERO.CommonTools
{
}
