namespace ZALNERO.Common.TELogic
{
}
