namespace IA.ConverterCommon.NoahConvertExtensions
{
}
