namespace IA.Col2D
{
}
