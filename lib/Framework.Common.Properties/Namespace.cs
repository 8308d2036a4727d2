namespace Framework.Common.Properties
{
}
