namespace ZALNERO.Common.Logic.UserSettings
{
}
