namespace DataStructures
{
}
