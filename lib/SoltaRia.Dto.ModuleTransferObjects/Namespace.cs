namespace SoltaRia.Dto.ModuleTransferObjects
{
}
