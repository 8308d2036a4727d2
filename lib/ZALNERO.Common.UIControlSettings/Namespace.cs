namespace ZALNERO.Common.UIControlSettings
{
}
