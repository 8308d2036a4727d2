namespace CommonDB
{
}
