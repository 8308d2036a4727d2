namespace Ia.Communication
{
}
