namespace CommonDb
{
}
