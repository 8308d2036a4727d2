namespace SELDAVEX.Common.CommonDbTools.HL7Settings
{
}
