namespace NoahDatabaseNext
{
}
