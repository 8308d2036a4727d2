namespace Ia.GraphLibrary
{
}
