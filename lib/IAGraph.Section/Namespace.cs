namespace IAGraph.Section
{
}
