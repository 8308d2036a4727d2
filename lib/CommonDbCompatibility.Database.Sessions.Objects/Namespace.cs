namespace CommonDbCompatibility.Database.Sessions.Objects
{
}
