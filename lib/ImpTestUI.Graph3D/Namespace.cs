namespace ImpTestUI.Graph3D
{
}
