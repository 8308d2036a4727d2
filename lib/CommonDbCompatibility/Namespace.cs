namespace CommonDbCompatibility
{
}
