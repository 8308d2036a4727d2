namespace PrintAdmin
{
}
