namespace Framework.Common.Communication
{
}
