namespace IaGraph
{
}
