namespace ZALNERO.Connect.Interface
{
}
